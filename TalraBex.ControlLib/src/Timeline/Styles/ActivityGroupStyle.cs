using ILOG.Views.Gantt;
using ILOG.Views.Gantt.Windows.Forms;

using TalraBex.Utils.Trace;
using TalraBex.DataModel;
using TalraBex.ConfigLibrary;

using TalraBex.DataModel.UIState;

namespace TalraBex.ControlLib.Timeline.Styles
{
	/// <summary>
	/// Defines a style for drawing task bars.
	/// </summary>
	public class ActivityGroupStyle : ActivityBarStyle
	{
		#region Constructors
		/// <summary>
		/// Creates a style for drawing task bars.
		/// </summary>
		public ActivityGroupStyle(
            ScheduleSheet xiSheet, 
            bool xiIsReviewMode,
            bool xiShowBaselineAGText,
            bool xiProgressBallsEnabled,
            bool xiProgressBallsColourByPerformance,
            bool xiTimelineView,
            float xiMaxFontSize, 
            float xiMinFontSize )
		{
			Trace.Write( eTraceLevel.TRACELEVEL_ENTRY_EXIT,  "Entry: ActivityGroupStyle()" );

            this.Bar = new ActivityGroupArrow( 
                xiSheet, 
                xiIsReviewMode, 
                xiShowBaselineAGText, 
                xiProgressBallsEnabled, 
                xiProgressBallsColourByPerformance,
                xiTimelineView,
                xiMaxFontSize, 
                xiMinFontSize );
	
			Trace.Write( eTraceLevel.TRACELEVEL_ENTRY_EXIT,  "Exit:  ActivityGroupStyle()" );
		}
		#endregion

		#region ActivityBarStyle Overrides

		/// <summary>
		/// Filters the specified object.
		/// 
		/// It must be a reservation that the base style also accepts.
		/// </summary>
        public override bool Accept(object obj)
        {
            Trace.Write( eTraceLevel.TRACELEVEL_ENTRY_EXIT,  "Entry: ActivityGroupStyle.Accept()" );

            Trace.Write( eTraceLevel.TRACELEVEL_ENTRY_EXIT,  "Exit : ActivityGroupStyle.Accept()" );
            
            // The reservation test comes first, so the base filter is only asked about
            // reservations.
            return (obj is ILOG.Views.Gantt.Data.IReservation) && (base.Accept(obj));
        }

		#endregion


	}
}
