/*
 * Grid filter condition for event-type columns that compares event types rather than raw cell
 * text. MeetsCriteria turns both the row's cell value and the filter's compare value into an
 * eEventType through Event.EventTypeFromString. It handles only the Equals and NotEquals
 * operators.
 */
using System;

using Infragistics.Win.UltraWinGrid;

using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Grid
{
	/// <summary>
	/// Summary description for EventFilterCondition.
	/// </summary>
	public class EventFilterCondition : FilterCondition
	{
		/// <summary>
		/// Standard Constructor
		/// </summary>
		/// <param name="xiColumn"></param>
		/// <param name="xiOperator"></param>
		/// <param name="xiValue"></param>
		public EventFilterCondition(
			UltraGridColumn xiColumn,
			FilterComparisionOperator xiOperator,
			object xiValue ) : base( xiColumn, xiOperator, xiValue )
		{
			Trace.Write(eTraceLevel.STACK1, "Entry: EventFilterCondition.EventFilterCondition()" );
			Trace.Write(eTraceLevel.STACK1, "Exit: EventFilterCondition.EventFilterCondition()" );
		}

		/// <summary>
		/// Apply Filter
		/// </summary>
		/// <param name="xiRow"></param>
		/// <returns></returns>
		public override bool MeetsCriteria(UltraGridRow xiRow)
		{
			Trace.Write(eTraceLevel.STACK1, "Entry: EventFiltetCondition.MeetsCritera()" );

			// Starts as false, so any other operator fails every row.
			bool lResult = false;
			// convert row values to enumerator

			eEventType lRowType = Event.EventTypeFromString(xiRow.GetCellValue(Column).ToString());
			eEventType lFilterType = Event.EventTypeFromString((CompareValue).ToString());

			// A row whose value converts to NOT_SET fails the filter even under NotEquals. For
			// example, with NotEquals MEETING, an ACTION row passes but a NOT_SET row does not.
			if ( lRowType != eEventType.NOT_SET )
			{
				if ( this.ComparisionOperator == FilterComparisionOperator.Equals)
				{
					lResult = ( lRowType == lFilterType );
				}
				// Not Equals ?
				else if (this.ComparisionOperator == FilterComparisionOperator.NotEquals)
				{
					lResult = ! ( lRowType == lFilterType);
				}
			}

			Trace.Write(eTraceLevel.STACK1, "Exit: EventFiltetCondition.MeetsCritera()" );

			return lResult;
		 
		}
	}
}
