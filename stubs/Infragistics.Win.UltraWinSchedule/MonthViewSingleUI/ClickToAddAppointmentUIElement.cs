// Stand-in (the schedule's missing ClickToAddAppointmentUIElement): the "click to add" prompt that the
// month view and day view place in an empty day or time slot; written from its callers in the UltraWinSchedule source.
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// The prompt shown where a click adds a new appointment; a click hands it to the control.
	/// </summary>
	public partial class ClickToAddAppointmentUIElement : UIElement
	{
		/// <summary>The alpha level the prompt's appearance is drawn with.</summary>
		internal const short ALPHA_LEVEL = 128;

		public ClickToAddAppointmentUIElement( UIElement parent ) : base( parent )
		{
		}

		/// <summary>True when the element holds the prompt among its child elements.</summary>
		internal static bool IsParent( UIElement element )
		{
			if ( element == null || !element.HasChildElements )
				return false;

			foreach ( UIElement child in element.ChildElements )
			{
				if ( child is ClickToAddAppointmentUIElement )
					return true;
			}

			return false;
		}

		/// <summary>The prompt is drawn as a plain outlined box.</summary>
		public override UIElementBorderStyle BorderStyle
		{
			get { return UIElementBorderStyle.Solid; }
		}

		/// <summary>A click on the prompt goes to the control.</summary>
		protected override void OnClick()
		{
			UltraScheduleControlBase control = this.Control as UltraScheduleControlBase;
			if ( control != null )
				control.OnClickToAddAppointmentUIElementClick( this );
		}
	}
}
