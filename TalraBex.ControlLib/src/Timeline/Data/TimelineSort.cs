using System;
using System.Collections;

using TalraBex.Common;
using TalraBex.Common.Exceptions;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Timeline.Data
{
	/// <summary>
	/// Comparer for sorting timeline rows - takes into account the types of rows too to ensure
	/// that NULL valued label rows are sorted in correctly.
	/// </summary>
	/// <remarks>
	/// Unfortunately, due to the quite insane design of the ILOGTimeline software, this class needs
	/// to know how the rows in the timeline are constructed. Essentially we have ActivityGroup rows,
	/// Label rows and items; ActivityGroup rows and items which are grouped by category; and
	/// 'special' (ie Document) rows and items.
	///
	/// Items need to come between the rows they are 'linked to' and should not be affected by sort
	/// based on NULLS or actual columns themselves.
	/// </remarks>
	public class TimelineSort : IComparer
	{
		private bool mAscending = true;

		public TimelineSort(bool xiAscending)
		{
            Trace.Write(eTraceLevel.INFORMATION, "Entry: TimelineSort.TimelineSort()");
			mAscending = xiAscending;
            Trace.Write(eTraceLevel.INFORMATION, "Exit : TimelineSort.TimelineSort()");
		}

		#region IComparer Members

		/// <summary>
		/// Rows are ordered by SortOrder, with ties broken by row type. Ascending order puts Gutter
		/// and other rows first, then Normal rows, then Label rows; descending order reverses this.
		/// </summary>
		public int Compare(object x, object y)
		{
            Trace.Write(eTraceLevel.INFORMATION, "Entry: TimelineSort.Compare()");

			// Basic checks
			if(!(x is ILOGTimelineRow) && !(x is ILOGTimelineLabelRow))
				throw new InvalidParameterException(eExceptionSeverity.BUG, "Invalid row type passed to TimelineSort.Compare");
            
			// The checks allow ILOGTimelineLabelRow, but the cast below requires ILOGTimelineRow,
			// so a label row that doesn't derive from it would throw InvalidCastException there.
			if(!(y is ILOGTimelineRow) && !(y is ILOGTimelineLabelRow))
				throw new InvalidParameterException(eExceptionSeverity.BUG, "Invalid row type passed to TimelineSort.Compare");
			
			// Cast to the correct type to avoid the ILOG subclasses who I can't get a hold of easily :-(
			ILOGTimelineRow lRowX = (ILOGTimelineRow) x;
			ILOGTimelineRow lRowY = (ILOGTimelineRow) y;

			// Now do the comparison
			int lResult;
			if(mAscending)
			{
				int x1 = lRowX.SortOrder;
				lResult = x1.CompareTo(lRowY.SortOrder);
			}
			else
			{
				// Descending order swaps the operands instead of negating the result.
				lResult = lRowY.SortOrder.CompareTo(lRowX.SortOrder);
			}

			//
			// Did the column compare return equality? If so then it is impossible to determine the correct
			// sort order based on the actual column.
			// Equality could be caused by:
			// 1) one or both rows are NULL valued and so the columns equate to zero (string.empty)
			// 2) both rows are non-null and the values are the same
			//
			// The following rules order the data correctly, such that the LabelRows always come before
			// any rows linked to them:-
			if(lResult == 0)
			{
				// The tie-break tests are checked in order: Label first, then Normal, then Gutter.
				// Two rows of the same type still compare as 0.
				if(lRowX.RowType == eILOGTimelineRowType.LabelRow && lRowY.RowType != eILOGTimelineRowType.LabelRow)
				{
					// X is a label row but Y is not
					lResult = (mAscending ? 1 : -1);
				}
				else if(lRowY.RowType == eILOGTimelineRowType.LabelRow && lRowX.RowType != eILOGTimelineRowType.LabelRow)
				{
					// Y is a label row but X is not
					lResult = (mAscending ? -1 : 1);
				}
				else if(lRowX.RowType == eILOGTimelineRowType.NormalRow && lRowY.RowType != eILOGTimelineRowType.NormalRow)
				{
					// X is a normal (ie ActivityGroup) row but Y is not
					lResult = (mAscending ? 1 : -1);
				}
				else if(lRowY.RowType == eILOGTimelineRowType.NormalRow && lRowX.RowType != eILOGTimelineRowType.NormalRow)
				{
					// Y is a normal (ie ActivityGroup) row but X is not
					lResult = (mAscending ? -1 : 1);
				}
				else if(lRowX.RowType == eILOGTimelineRowType.GutterRow && lRowY.RowType != eILOGTimelineRowType.GutterRow)
				{
					// X is a gutter row but Y is not
					lResult = (mAscending ? 1 : -1);
				}
				else if(lRowY.RowType == eILOGTimelineRowType.GutterRow && lRowX.RowType != eILOGTimelineRowType.GutterRow)
				{
					// Y is a gutter row but X is not
					lResult = (mAscending ? -1 : 1);
				}
			}

            Trace.Write(eTraceLevel.INFORMATION, "Exit : TimelineSort.Compare()");
			return lResult;
		}

		#endregion
	}
}
