// Stand-in for Infragistics' UltraWinSchedule: the proxies that stand for a Day or a Month in the
// calendar info's alternate selected date ranges, as UltraWinSchedule's WeekSelectableItemProxy (Week.cs) does for
// a Week. Written from the callers (UltraMonthViewSingleBase.SelectionAndEditors.cs and .OwnersAndScrolling.cs unwrap them; Day hands out one).
using System;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	public partial class DaySelectableItemProxy : ISelectableItem
	{
		private Day day = null;

		internal DaySelectableItemProxy( Day day )
		{
			this.day = day;
		}

		/// <summary>Returns the Day object that belongs to this selectable item proxy.</summary>
		public Day Day
		{
			get { return this.day; }
		}

		bool ISelectableItem.IsTabStop { get { return ( (ISelectableItem)this.day ).IsTabStop; } }

		bool ISelectableItem.IsDraggable { get { return ( (ISelectableItem)this.day ).IsDraggable; } }

		bool ISelectableItem.IsSelectable { get { return ( (ISelectableItem)this.day ).IsSelectable; } }

		/// <summary>Same rule as the Day, checked against the alternate selected date ranges.</summary>
		bool ISelectableItem.IsSelected
		{
			get
			{
				if ( !( (ISelectableItem)this.day ).IsSelectable )
					return false;

				return this.day.CalendarInfo.AlternateSelectedDateRanges.Exists( this.day.Date );
			}
		}
	}

	public partial class MonthSelectableItemProxy : ISelectableItem
	{
		private Month month = null;

		internal MonthSelectableItemProxy( Month month )
		{
			this.month = month;
		}

		/// <summary>Returns the Month object that belongs to this selectable item proxy.</summary>
		public Month Month
		{
			get { return this.month; }
		}

		bool ISelectableItem.IsTabStop { get { return ( (ISelectableItem)this.month ).IsTabStop; } }

		bool ISelectableItem.IsDraggable { get { return ( (ISelectableItem)this.month ).IsDraggable; } }

		bool ISelectableItem.IsSelectable { get { return ( (ISelectableItem)this.month ).IsSelectable; } }

		/// <summary>True when every day of the month is in the alternate selected date ranges.</summary>
		bool ISelectableItem.IsSelected
		{
			get
			{
				SelectedDateRanges ranges = this.month.Year.CalendarInfo.AlternateSelectedDateRanges;
				for ( DateTime date = this.month.FirstDate; date <= this.month.LastDate; date = date.AddDays( 1 ) )
				{
					if ( !ranges.Exists( date ) )
						return false;
				}
				return true;
			}
		}
	}
}
