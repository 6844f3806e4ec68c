// Stand-in (the schedule's missing MonthViewSingle.SingleDayHolidayUIElement): a holiday shown inside one
// day of the month view; written from its callers in the UltraWinSchedule source (DayUIElement, UltraMonthViewSingleBase).
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// Element that shows a holiday's name inside one day of the month view.
	/// </summary>
	public partial class SingleDayHolidayUIElement : HolidayUIElement
	{
		public SingleDayHolidayUIElement( UIElement parent, Holiday holiday ) : base( parent, holiday )
		{
		}

		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			if ( this.Holiday != null )
				drawParams.DrawString( this.Holiday.Name, this.RectInsideBorders );
		}

		public override bool IsAccessibleElement
		{
			get { return true; }
		}

		private AccessibleObject accessibleObject;

		public override AccessibleObject AccessibilityInstance
		{
			get { return UltraMonthViewSingleBase.GetElementAccessibilityInstance( this, ref this.accessibleObject ); }
		}

		/// <summary>
		/// The accessible object of a holiday in a day: named by the holiday's name.
		/// </summary>
		public class SingleDayHolidayAccessibleObject : ActivityTextAccessibleObject
		{
			private SingleDayHolidayUIElement holidayUIElement;

			public SingleDayHolidayAccessibleObject( SingleDayHolidayUIElement holidayUIElement ) : base( holidayUIElement )
			{
				this.holidayUIElement = holidayUIElement;
			}

			protected override string ActivityText
			{
				get { return this.holidayUIElement.Holiday != null ? this.holidayUIElement.Holiday.Name : null; }
			}
		}
	}
}
