/*
 * Text element showing a time zone caption, with its look taken from the owning day view.
 */
namespace Infragistics.Win.UltraWinSchedule.DayView
{
	using System.Windows.Forms;
	using Infragistics.Win;
	using Infragistics.Win.UltraWinSchedule.Internal;

	public class TimeZoneLabelUIElement : TextUIElement
	{
		public TimeZoneLabelUIElement( UIElement parent, string text ) : base( parent, text )
		{
		}

		protected override void InitAppearance( ref AppearanceData			appearance, 
												ref AppearancePropFlags		requestedProps )
		{
			// Only the day view's resolver fills the appearance; the base implementation is not
			// called.
			this.DayView.ResolveTimeZoneLabelElementAppearance( ref appearance, ref requestedProps );
		}


		#region Properties

		internal UltraDayView DayView
		{
			get
			{
                return (UltraDayView)this.Control;
			}
		}

		#endregion properties
	}
}
