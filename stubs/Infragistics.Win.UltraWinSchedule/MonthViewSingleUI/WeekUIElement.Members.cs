// Stand-in for the missing part of UltraWinSchedule's MonthViewSingle.WeekUIElement (src/MonthViewSingle/WeekUIElement.cs):
// the members its own code uses but no file declares.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	public partial class WeekUIElement
	{
		/// <summary>The element the week sits in (its accessible parent).</summary>
		internal UIElement parentElement
		{
			get { return this.Parent; }
		}

		/// <summary>
		/// Lays the days out before any child is drawn: a day places its notes in the week, which must
		/// not happen while the week's children are being drawn.
		/// </summary>
		protected override void DrawChildElements( ref UIElementDrawParams drawParams )
		{
			for ( int i = 0; i < this.ChildElements.Count; i++ )
				this.ChildElements[i].VerifyChildElements();

			base.DrawChildElements( ref drawParams );
		}

		/// <summary>
		/// Keeps a multi-day activity bar inside the week row: an end the activity has inside the
		/// week keeps the horizontal padding from the row's edge; in the Office 2007 style a continued
		/// end may run to the edge.
		/// </summary>
		internal void AdjustActivityRect( ref Rectangle rect, int horizontalPadding, bool officeViewStyle, bool hasStartDate, bool hasEndDate )
		{
			Rectangle bounds = this.RectInsideBorders;

			int minLeft = bounds.Left + ( !officeViewStyle || hasStartDate ? horizontalPadding : 0 );
			int maxRight = bounds.Right - ( !officeViewStyle || hasEndDate ? horizontalPadding : 0 );

			int left = Math.Max( rect.Left, minLeft );
			int right = Math.Min( rect.Right, maxRight );

			rect = new Rectangle( left, rect.Top, Math.Max( 0, right - left ), rect.Height );
		}

		/// <summary>
		/// Accessible navigation among the sibling elements of the type: next/right/down gives the
		/// following one, previous/left/up the one before; null when there is none.
		/// </summary>
		internal AccessibleObject Navigate( AccessibleNavigation navdir, Type type )
		{
			UIElement parent = this.Parent;
			if ( parent == null )
				return null;

			UIElementsCollection siblings = parent.ChildElements;
			int index = siblings.IndexOf( this );
			int step;

			switch ( navdir )
			{
				case AccessibleNavigation.Next:
				case AccessibleNavigation.Right:
				case AccessibleNavigation.Down:
					step = 1;
					break;
				case AccessibleNavigation.Previous:
				case AccessibleNavigation.Left:
				case AccessibleNavigation.Up:
					step = -1;
					break;
				default:
					return null;
			}

			for ( int i = index + step; i >= 0 && i < siblings.Count; i += step )
			{
				if ( type.IsInstanceOfType( siblings[i] ) )
					return siblings[i].AccessibilityInstance;
			}

			return null;
		}
	}
}
