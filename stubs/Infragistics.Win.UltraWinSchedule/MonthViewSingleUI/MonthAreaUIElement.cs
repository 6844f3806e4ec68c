// Stand-in (the schedule's missing MonthViewSingle.MonthAreaUIElement): the area of an owner column that
// holds the month view's visible weeks; written from its callers in the UltraWinSchedule source.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// Lays out one WeekUIElement per visible week, top to bottom; each week starts 7 days after the one above.
	/// </summary>
	public partial class MonthAreaUIElement : UIElement
	{
		public MonthAreaUIElement( UIElement parent ) : base( parent )
		{
		}

		protected override void PositionChildElements()
		{
			UIElementsCollection oldElements = this.childElementsCollection;
			this.childElementsCollection = null;

			UltraMonthViewSingle control = this.Control as UltraMonthViewSingle;
			if ( control == null )
				return;

			int numWeeks = control.VisibleWeeks;
			if ( numWeeks < 1 )
				return;

			Rectangle rect = this.RectInsideBorders;
			int height = rect.Height / numWeeks;
			int top = rect.Top;
			DateTime date = control.GetFirstVisibleDayAsDateTime();

			for ( int index = 0; index < numWeeks; index++ )
			{
				WeekUIElement week = UIElement.ExtractExistingElement( oldElements, typeof( WeekUIElement ), true ) as WeekUIElement;
				if ( week == null )
					week = new WeekUIElement( this, index, date );
				else
					week.InitElement( index, date );

				// the last row takes what the division left over
				int rowHeight = index == numWeeks - 1 ? rect.Bottom - top : height;
				week.Rect = new Rectangle( rect.Left, top, rect.Width, rowHeight );
				this.ChildElements.Add( week );

				top += rowHeight;
				date = date.AddDays( 7 );
			}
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
		/// The accessible object of the month area: its children are the weeks.
		/// </summary>
		public class MonthAreaAccessibleObject : UIElementAccessibleObject
		{
			private MonthAreaUIElement monthAreaUIElement;

			public MonthAreaAccessibleObject( MonthAreaUIElement monthAreaUIElement ) : base( monthAreaUIElement, AccessibleRole.Table )
			{
				if ( monthAreaUIElement == null )
					throw new ArgumentNullException( "monthAreaUIElement" );

				this.monthAreaUIElement = monthAreaUIElement;
			}

			public override string Name
			{
				get { return base.Name != null && base.Name.Length > 0 ? base.Name : "Month"; }
				set { base.Name = value; }
			}

			public override int GetChildCount()
			{
				return this.monthAreaUIElement.ChildElements.Count;
			}

			public override AccessibleObject GetChild( int index )
			{
				UIElementsCollection children = this.monthAreaUIElement.ChildElements;
				return index >= 0 && index < children.Count ? children[index].AccessibilityInstance : null;
			}
		}
	}
}
