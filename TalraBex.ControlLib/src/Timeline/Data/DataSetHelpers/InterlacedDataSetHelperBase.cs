/*
 * Adds interlacing to the base activity group row. CreateActivityGroupRow first runs the base
 * steps (header, row lookup or creation, activity groups, gutter). It then hands the finished row
 * to CreateInterlacingRows, which each concrete subclass supplies to add its extra rows and
 * events.
 */
using ILOG.Views.Gantt;
using ILOG.Views.Gantt.Data;

using TalraBex.Common;
using TalraBex.DataModel;
using TalraBex.DataModel.UIState;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.Pagination;
using TalraBex.Utils.Trace;

using TalraBex.DataModel.Comparers;

namespace TalraBex.ControlLib.Timeline.Data.DataSetHelpers
{
    public abstract class InterlacedDataSetHelperBase : DataSetHelperBase
	{

		#region Public Methods

		/// <summary>
		/// Called after the base row exists, with that row passed as xiTimelineRow.
		/// </summary>
		public abstract void CreateInterlacingRows(TimelineControlItemAssignment xiCIA, ILOGTimelineRow xiTimelineRow);

		#endregion

		#region Constructor

		public InterlacedDataSetHelperBase(TimelineDataSet xiDataSet) : base (xiDataSet)
		{
			Trace.Write(eTraceLevel.DEBUG, "Entry: InterlacedDataSetHelperBase.InterlacedDataSetHelperBase()");

			Trace.Write(eTraceLevel.DEBUG, "Exit : InterlacedDataSetHelperBase.InterlacedDataSetHelperBase()");
		}

		#endregion

		#region Overridden base methods

		public override ILOGTimelineRow CreateActivityGroupRow(TimelineControlItemAssignment xiCIA, float xiHeightRatio, bool xiFirstAGRow, int xiRowPage)
		{
			Trace.Write(eTraceLevel.DEBUG, "Entry: InterlacedDataSetHelperBase.CreateActivityGroupRow()");
				
			// Lets create init like a basic AG
			ILOGTimelineRow xiRow = base.CreateActivityGroupRow(xiCIA, xiHeightRatio, xiFirstAGRow, xiRowPage);
	
			// And add its interlaced rows
			this.CreateInterlacingRows(xiCIA, xiRow);

			Trace.Write(eTraceLevel.DEBUG, "Exit : InterlacedDataSetHelperBase.CreateActivityGroupRow()");

			return xiRow;
		}

		#endregion
	}
}
