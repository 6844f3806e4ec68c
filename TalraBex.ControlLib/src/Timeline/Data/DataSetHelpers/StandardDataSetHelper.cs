using TalraBex.DataModel;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Timeline.Data.DataSetHelpers
{
	/// <summary>
	/// Helper component for interfacing between MainTimeline and TimelineDataProvider that handles Actions
	/// </summary>
	public class StandardDataSetHelper : DataSetHelperBase
	{

		/// <summary>
		/// Adds nothing to DataSetHelperBase; all the work for actions is done by the base class
		/// with the given data set.
		/// </summary>
		public StandardDataSetHelper(TimelineDataSet xiDataSet)
			: base(xiDataSet)
		{
			Trace.Write(eTraceLevel.STACK1, "Entry: StandardDataSetHelper.StandardDataSetHelper()" );

			Trace.Write(eTraceLevel.STACK1, "Exit : StandardDataSetHelper.StandardDataSetHelper()" );
		}
	}
}
