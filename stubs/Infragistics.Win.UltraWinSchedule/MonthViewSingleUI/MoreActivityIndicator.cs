// Stand-in (the schedule's missing MoreActivityIndicator): the small arrow image the month view draws in
// a day that holds more activities than fit; written from its callers (WeekUIElement, UltraMonthViewSingleBase.AccessibilityAndToolTips.cs).
using System.Drawing;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Draws the "more activities" arrow image.
	/// </summary>
	internal static class MoreActivityIndicator
	{
		/// <summary>The size of the indicator image.</summary>
		internal static readonly Size imageSize = new Size( 11, 11 );

		/// <summary>
		/// Returns a new image of a black arrow pointing down (or up).
		/// </summary>
		internal static Image GetMoreActivityIndicator( ComponentRole role, bool down )
		{
			Bitmap image = new Bitmap( imageSize.Width, imageSize.Height );
			using ( Graphics g = Graphics.FromImage( image ) )
			{
				g.Clear( Color.Transparent );
				int w = imageSize.Width, h = imageSize.Height;
				Point[] arrow = down
					? new Point[] { new Point( 1, 3 ), new Point( w - 2, 3 ), new Point( w / 2, h - 3 ) }
					: new Point[] { new Point( 1, h - 4 ), new Point( w - 2, h - 4 ), new Point( w / 2, 2 ) };
				g.FillPolygon( Brushes.Black, arrow );
			}
			return image;
		}
	}
}
