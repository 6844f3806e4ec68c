// Stand-in for the missing part of UltraWinSchedule's MonthViewSingle.DayUIElement (src/MonthViewSingle/DayUIElement.cs):
// the constructor and the note-rect check that its callers use but no file declares.
using System;
using System.Drawing;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	public partial class DayUIElement
	{
		/// <summary>
		/// Creates the element for the day at the visible position.
		/// </summary>
		public DayUIElement( UIElement parent, int visiblePosition, DateTime date ) : base( parent )
		{
			this.InitDate( visiblePosition, date );
		}

		/// <summary>
		/// A note in edit mode may be larger than its day: moves the rect left/up so that it stays
		/// inside the month area (it keeps its size unless it is larger than the area).
		/// </summary>
		internal void VerifyNoteUIElementRect( ref Rectangle rect )
		{
			UIElement area = this.GetAncestor( typeof( MonthAreaUIElement ) );
			if ( area == null )
				area = this.Parent;
			if ( area == null )
				return;

			Rectangle bounds = area.RectInsideBorders;

			if ( rect.Right > bounds.Right )
				rect.X = bounds.Right - rect.Width;
			if ( rect.Bottom > bounds.Bottom )
				rect.Y = bounds.Bottom - rect.Height;
			if ( rect.X < bounds.X )
				rect.X = bounds.X;
			if ( rect.Y < bounds.Y )
				rect.Y = bounds.Y;

			rect.Width = Math.Min( rect.Width, bounds.Right - rect.X );
			rect.Height = Math.Min( rect.Height, bounds.Bottom - rect.Y );
		}
	}
}
