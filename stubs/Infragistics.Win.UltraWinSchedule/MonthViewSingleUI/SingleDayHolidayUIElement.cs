// Stand-in (the schedule's missing MonthViewSingle.SingleDayHolidayUIElement): a holiday shown inside one
// day of the month view; written from its callers in 017 (DayUIElement, UltraMonthViewSingleBase).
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
			get
			{
				if ( this.accessibleObject == null )
				{
					UltraMonthViewSingleBase control = this.Control as UltraMonthViewSingleBase;
					this.accessibleObject = control != null
						? control.CreateAccessibilityInstance( this )
						: new SingleDayHolidayAccessibleObject( this ).AccessibleObject;
				}
				return this.accessibleObject;
			}
		}

		/// <summary>
		/// The accessible object of a holiday in a day: named by the holiday's name.
		/// </summary>
		public class SingleDayHolidayAccessibleObject : UIElementAccessibleObject
		{
			private SingleDayHolidayUIElement holidayUIElement;

			public SingleDayHolidayAccessibleObject( SingleDayHolidayUIElement holidayUIElement ) : base( holidayUIElement, AccessibleRole.Cell )
			{
				if ( holidayUIElement == null )
					throw new ArgumentNullException( "holidayUIElement" );

				this.holidayUIElement = holidayUIElement;
			}

			public override string Name
			{
				get { return this.holidayUIElement.Holiday != null ? this.holidayUIElement.Holiday.Name : base.Name; }
				set { base.Name = value; }
			}
		}
	}
}
