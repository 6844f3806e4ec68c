using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSchedule.DayView
{
	/// <summary>
	/// Represents the selected state of an ultraDayView appointment.
	/// <seealso cref="AppointmentUIElement"/>
	/// <seealso cref="UltraDayView"/>
	/// </summary>
	public class AppointmentSelectedUIElement : UIElement
	{
		#region Private Members

		private Appointment appointment = null;

		#endregion  Private Members

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent"></param>
		public AppointmentSelectedUIElement(UIElement parent, Appointment appointment)
			: base(parent)
		{
			this.appointment = appointment;		
		}

		#endregion  Constructors

		#region Methods


		#region DrawImageBackground
	    
		/// <summary>
		/// UIElement's DrawImageBackground method overridden. Does not draw anything.
		/// </summary>
		/// <param name="drawParams"></param>
        protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
        {
        }

		#endregion  DrawImageBackground

		#endregion  Methods

		#region Properties

		#region BorderStyle
		/// <summary>
		/// Returns the BorderStyle for the element.
		/// </summary>
		/// <value>BorderStyle value of UIElementBorderStyle.Solid</value>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				return UIElementBorderStyle.Solid;
			}
		}
		#endregion  BorderStyle

		#region BorderSides
		/// <summary>
		/// Returns a border sides value of Border3DSide.All so that all sides of the element are
		/// drawn with a border.
		/// </summary>
		public override Border3DSide BorderSides
		{
			get
			{
				return Border3DSide.All;
			}
		}
		#endregion BorderSides
		
		#region InitAppearance
		/// <summary>
		/// Initalized the appearance for the element.
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
		    // In the Office 2007 style the base back color is white rather than the appointment's
		    // bar color.
		    bool isOfc2007 = ( this.DayView.ViewStyleResolved == ViewStyle.Office2007 );

			// we're going to base the background color on this, but not set the background color directly
		    appearance.BackColor = isOfc2007 ? Color.White : this.appointment.BarColor;
		    // BackColor is cleared from the request so the resolved appointment appearance cannot
		    // replace the color seeded above.
		    requestedProps &= ~AppearancePropFlags.BackColor;

		    // In the Office 2007 style only the border color and one further flag stay requested;
		    // every other request is dropped before resolving.
		    if ( isOfc2007 )
				requestedProps &= AppearancePropFlags.BorderColor | (AppearancePropFlags)0x40000;
            
            // get the appearance for the appointment
			this.DayView.ResolveAppointmentAppearance(this.appointment, ref appearance, ref requestedProps );

			// we need the selected appointment's border to be Color.WindowFrame if the specific (merged)
			// appointment wasn't configured with a specific value for the border
			if ( (requestedProps & AppearancePropFlags.BorderColor) != 0 && 
			     !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
			{
				// This fallback applies only when a border color was still requested and the
				// resolved appearance left it unset.
				appearance.BorderColor = SystemColors.WindowFrame;
				// Clearing the flag stops the base from overwriting the WindowFrame border.
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}

			// let the base continure
			base.InitAppearance (ref appearance, ref requestedProps);
		}
		#endregion InitAppearance

		#region Contains
		/// <summary>
		/// Indicates if the element contains the specified point.
		/// </summary>
		/// <param name="point">The point to test.</param>
		/// <param name="ignoreClipping">True to determine whether the element contains the position as if the destination area of the element was not clipped</param>
		/// <returns></returns>
		public override bool Contains(Point point, bool ignoreClipping)
		{
			// for the Office 2007 style we shouldn't participate in the hittest (consistent
			// with our color bar)
			return this.DayView.ViewStyleResolved != ViewStyle.Office2007 &&
				base.Contains (point, ignoreClipping);
		}
		#endregion //Contains

		#region DayView
		/// <summary>
		/// Returns a strongly typed reference to the UltraDayView instance.
		/// </summary>
		internal UltraDayView DayView
		{
			get{ return (UltraDayView)this.Control; }
		}
		#endregion DayView

		#region Appointment
		/// <summary>
		/// Gets or sets the appointment represented by the element.
		/// </summary>
		internal Appointment Appointment
		{
			get { return this.appointment; }
			set { this.appointment = value; }
		}
		#endregion Appointment

		#endregion Properties
	}
}
