using Infragistics.Win;
using Infragistics.Win.UltraWinSchedule.MonthViewMulti;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// Displays a reminder icon at the upper-right corner of Appointment UIElements
	/// </summary>
	public class AppointmentReminderUIElement : UIElement
	{
		#region Private Variables

		private Appointment appointment = null;

		#endregion Private Variables

		#region Constructor

		/// <summary>
		/// Initializes a new instance of this class
		/// </summary>
		/// <param name="parent">The UIElement's parent</param>
		/// <param name="appointment">The underlying appointment object</param>
		public AppointmentReminderUIElement( UIElement parent, Appointment appointment ) : base( parent )
		{
			// Store the appointment for later retrieval
			//
			this.appointment = appointment;
		}

		#endregion //Constructor

		#region Overrides

		/// <summary>
		/// Initializes the appearance of this UIElement
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// The cast ties this element to UltraMonthViewSingleBase hosts; any other host throws
			// an InvalidCastException.
			UltraMonthViewSingleBase mv = (UltraMonthViewSingleBase)this.Control;

			// Retrieve the resolved appearance
			//
			mv.ResolveAppointmentAppearance( this.appointment, ref appearance, ref requestedProps );

			// Set the FontName to MS Outlook
			//
			appearance.FontData.Name = "MS Outlook";

			// Don't let parent set back color.
			//
			requestedProps &= ~AppearancePropFlags.BackColor;
		}


		/// <summary>
		/// Return the border style to draw for this element.
		/// </summary>
		public override UIElementBorderStyle BorderStyle 
		{
			get 
			{ 
				return UIElementBorderStyle.Solid; 
			}
		}
		
		/// <summary>
		/// Overridden to return true
		/// </summary>
		protected override bool ClipChildren
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Allows each element to position its child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			//Postion our 'MS Outlook' text child element
			//
			if ( this.childElementsCollection != null )
				this.childElementsCollection = null;

			// The text child is rebuilt on every layout pass and covers the element's full rect,
			// so it inherits the font set in InitAppearance.
			TextUIElement text = new TextUIElement( this, "A" );

			// The 'MS Outlook' font has a character that outputs a reminder icon
			//
			text.Rect = this.Rect;

			this.ChildElements.Add( text );
		}

		#endregion //Overrides
	}
}
