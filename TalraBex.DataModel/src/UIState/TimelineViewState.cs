using System;

using TalraBex.Common;
using TalraBex.ConfigLibrary;
using static TalraBex.ConfigLibrary.CustomSettings;
using TalraBex.DataModel.Objects;
using TalraBex.Utils.Trace;
using System.Xml.Serialization;
using TalraBex.DataModel;

namespace TalraBex.DataModel.UIState
{
	/// <summary>
	/// This is a context for all those state objects that are required for all forms that 
	/// manipulate and work in TimelineView mode.
	/// </summary>
	[Serializable()]
	[XmlType("TimelineViewState")]
	public class TimelineViewState : ViewState
	{
		/// <summary>
		/// Creator
		/// </summary>
		/// <param name="xiGuid">Guid of this ViewState</param>
		public TimelineViewState( System.Guid xiGuid ) : base( xiGuid )
		{
			Trace.Write( eTraceLevel.DEBUG, "Entering TimelineViewState.TimelineViewState" );
			// No value types to initialise
			Trace.Write( eTraceLevel.DEBUG, "Exiting TimelineViewState.TimelineViewState" );

		}
		
		/// <summary>
		/// Another Constructor depending on parameters passed in
		/// </summary>
		/// <param name="xiGuid">Guid of this ViewState</param>
		/// <param name="xiType">ItemType for this ViewState</param>
		/// <param name="xiName">Name for this ViewState</param>
		public TimelineViewState( System.Guid xiGuid, eViewType xiType, string xiName ) : base( xiGuid, xiType, xiName )
		{
			Trace.Write( eTraceLevel.DEBUG, "Entering TimelineViewState.TimelineViewState" );
			// No value types to initialise
			Trace.Write( eTraceLevel.DEBUG, "Exiting TimelineViewState.TimelineViewState" );

		}

		/// <summary>
		/// Called when serialised file fails to deserialise into control states
		/// Do NOT trace as control states are not initialised yet!!!
		/// </summary>
		public override void InitialiseEmptyControlStates()
		{
			// always needs the standard header state
			
			if(!mControlStates.ContainsKey( eControlType.PageHeader ))
			{
				AddControlState( GetStandardHeaderControlState() );
			}

			if(!mControlStates.ContainsKey( eControlType.TimelineViewTimeline ))
			{
				TimelineControlState state = new TimelineControlState( eControlType.TimelineViewTimeline );
			
				// Although we have a start and end date record that was 
				// possibly stored in a saved file, these are the startup
				// defaults in use
				state.UseDefaultTimescale = true;
						
				// This screen doesn't have a header or load chart so make this one big
				state.HeightRatio = 0.83f;
				state.WidthRatio = 1f;
				state.LeftRatio = 0f;
				state.TopRatio = 0f;

				// These will give us consistent defaults
				state.ShowTimelineLegend = true;
				state.LegendData = new LegendData();
				state.HighlightNonWorkingDays = true;
				state.ShadeTodayColour = CustomSettings.Colours.TimelineTodayShading;
				state.VerticalGridLineStyle = eTimelineGridLineStyle.Dashed;
				state.HorizontalGridLineStyle = eTimelineGridLineStyle.Dashed;
				state.VerticalGridLineColour = CustomSettings.Colours.TimelineRowLine;
				state.HorizontalGridLineColour = CustomSettings.Colours.TimelineRowLine;
				state.ShowBaselineAGText = true;
				state.ShowBaselineEventText = true;
				state.GutterRowHeight = 0.15f;
				state.TimescaleDayDateFormat = DateFormat.GetDefaultFormat( eDateFormatConsumer.SAG_DAY_DATE_FORMAT);
				state.TimescaleDayDatePrefix = DateFormat.GetDefaultPrefix( eDateFormatConsumer.SAG_DAY_DATE_FORMAT);
				state.TimescaleWeekDateFormat = DateFormat.GetDefaultFormat(eDateFormatConsumer.SAG_WEEK_DATE_FORMAT);
				state.TimescaleWeekDatePrefix = DateFormat.GetDefaultPrefix( eDateFormatConsumer.SAG_WEEK_DATE_FORMAT);
				state.TimescaleMonthDateFormat = DateFormat.GetDefaultFormat( eDateFormatConsumer.SAG_MONTH_DATE_FORMAT);
				state.TimescaleMonthDatePrefix = DateFormat.GetDefaultPrefix( eDateFormatConsumer.SAG_MONTH_DATE_FORMAT);
				state.TimescaleQuarterDateFormat = DateFormat.GetDefaultFormat( eDateFormatConsumer.SAG_QUARTER_DATE_FORMAT);
				state.TimescaleQuarterDatePrefix = DateFormat.GetDefaultPrefix( eDateFormatConsumer.SAG_QUARTER_DATE_FORMAT);
				state.TimescaleYearDateFormat =  DateFormat.GetDefaultFormat( eDateFormatConsumer.SAG_YEAR_DATE_FORMAT);
				state.TimescaleYearDatePrefix =  DateFormat.GetDefaultPrefix( eDateFormatConsumer.SAG_YEAR_DATE_FORMAT);

				AddControlState( state );
			}
			
		}

		/// <summary>
		/// To deal with changes to header sizes, we should also change the timeline
		/// height to fill up the space left.
		/// Action:
		/// 1. Only deal with change if there is a timeline too!
		/// 2. Add the size ratio taken away by the old value to the timeline
		/// 3. Then deduct the new value from the timeline
		/// </summary>
		/// <param name="xiOldValue"></param>
		/// <param name="xiNewValue"></param>
		protected override void HeaderSizeUpdated( float xiOldValue, float xiNewValue )
		{
			TimelineControlState state = this.GetControlState( eControlType.TimelineViewTimeline ) as TimelineControlState;
			
			if ( state != null )
			{
				state.HeightRatio += xiOldValue - xiNewValue;
			}
		}


		/// <summary>
		/// Get the event duration in days based on the current state of the data
		/// </summary>
		/// <param name="xiState"></param>
		/// <returns></returns>
		public static float CalculateEventDuration( TimelineControlState xiState )
		{
			Trace.Write( eTraceLevel.DEBUG, "Entering CalculateEventDuration" );

			// Entered in days - for a week, enter 5 (not 7, because there are only 5 working days!)
			float lvDuration = 0.0f;
			float lvVisible; // a percentage of the timeline that is visible between start and end date
			float lvTimelineDuration = 0f;

			// This is the width of the timeline - =0.8 for GT row in AG screen
			// We need to know this so we can calculate over 5 days when there is only 4 days of use
			if ( xiState.ControlType == eControlType.ActivityGroupDetail )
			{
				lvTimelineDuration = 0.8f;
			}
			else
			{
				lvTimelineDuration = 1f;
			}	
	
			// Calculate the total duration
			float lvTotalDuration = (float)xiState.EndDate.Subtract( xiState.StartDate ).TotalDays;
			lvVisible = lvTotalDuration;
			if ( lvTimelineDuration != 0f )
			{
				lvVisible = lvVisible / lvTimelineDuration;
			}

			// Duration in days 
			lvDuration = lvVisible * xiState.EventWidthRatio;

			Trace.Write( eTraceLevel.DEBUG, "Exiting CalculateEventDuration" );
			return lvDuration;
		}
	}
}
