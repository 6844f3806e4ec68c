#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using System.Diagnostics;
#endregion // Using directives

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// Displays the selected state for an Activity
	/// </summary>
	public class AppointmentSelectedUIElement : UIElement
	{
		#region Private Members

		#region Private member variables

		/// <summary>
		/// The appointment whose appearance supplies the outline colors. It is set through
		/// Initialize so an existing element can be pointed at another appointment.
		/// </summary>
		private Appointment						appointment = null;
		/// <summary>
		/// Filled lazily by the ScheduleControl property.
		/// </summary>
		private UltraMonthViewSingleBase		scheduleControl = null;

		#endregion Private member variables

		#endregion Private Members

		#region Constructor

		/// <summary>
		/// Creates a new instance of an <see cref="AppointmentSelectedUIElement"/>.
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="appointment"></param>

		public AppointmentSelectedUIElement(	UIElement	parent,
											Appointment	appointment) : base(parent)
		{
			this.Initialize(appointment);
		}

		/// <summary>
		/// Initialize
		/// </summary>
		/// <param name="appointment"></param>
		public void Initialize(Appointment	appointment)
		{
			this.appointment = appointment;
		}

		#endregion Constructor

		#region Methods

		#region DrawImageBackground
		
		/// <summary>
		/// Draws the background image.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
		{
			// in this case we don't want to draw the background image
		}
		#endregion // DrawImageBackground

		#region BorderStyle
		
		/// <summary>
		/// Gets the resolved border style for this UIElement.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				return UIElementBorderStyle.Solid;
			}
		}
		#endregion // BorderStyle

		#region BorderSides
		
		/// <summary>
		/// Gets the resolved border side.
		/// </summary>
		public override Border3DSide BorderSides
		{
			get
			{
				return Border3DSide.All;
			}
		}
		#endregion // BorderSides
	
		#region InitAppearance

		/// <summary>
		/// Called to allow the element to intialize the appearance structure.
		/// </summary>
		/// <param name="appearance">Appearance structure to initialize.</param>
		/// <param name="requestedProps">Flags indicating specific property values required.</param>
		protected override void InitAppearance(ref AppearanceData appearance,
			ref AppearancePropFlags requestedProps)
		{
			// assign a default back color
			appearance.BackColor = Color.White;

			// DO NOT request back colors , we are overriding the entire background here
			requestedProps &= ~AppearancePropFlags.BackColor;

			// only request border colors
			requestedProps &= ( AppearancePropFlags.BorderColor | AppearancePropFlags.BorderColor2);

			// allow the schedule to resolve the appropriate appearance 
			ScheduleControl.ResolveAppointmentAppearance( this.appointment,	ref appearance, ref requestedProps);

			// if the border color is still not set, default it
			if (0 != ( requestedProps & AppearancePropFlags.BorderColor) && !(appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor)))
			{
				// Fall back to the window frame color only when the border color was still
				// requested and nothing resolved it. Clearing the flag stops the base call below
				// from resolving it again.
				appearance.BorderColor =  SystemColors.WindowFrame;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}

			// The base resolves whatever requested properties remain after the schedule control
			// has had its turn.
			base.InitAppearance( ref appearance, ref requestedProps);
		}

		#endregion // InitAppearance
	
		#region Contains

		/// <summary>
		/// determines if the point is contained within the element
		/// </summary>
		/// <param name="point"></param>
		/// <param name="ignoreClipping"></param>
		/// <returns></returns>
		public override bool Contains(Point point, bool ignoreClipping)
		{
			// our border is outside our rect so we always return false on this one.  
			return false;
		}
		#endregion // Contains
		
		#endregion Methods

		#region Properties
		
		#region ScheduleControl
		
		/// <summary>
		/// Gets the UltraMonthViewSingleBase control associated with this element.
		/// </summary>
		protected UltraMonthViewSingleBase ScheduleControl
		{
			get
			{
				if (this.scheduleControl == null)
				{
					// The cast is cached. If the hosting control is not an
					// UltraMonthViewSingleBase, the cache stays null and the cast is retried on
					// every call.
					this.scheduleControl = this.Control as UltraMonthViewSingleBase;
				}

				return this.scheduleControl;
			}
		}
		#endregion // ScheduleControl
		
		#endregion Properties
		
		#region Static Methods

		/// <summary>
		/// Returns a square grab handle centred on the left or right edge of the appointment and
		/// centred vertically. For example, with a handle size of 6 (half is 3) and an appointment
		/// rect with Left 100, Right 200, Top 10 and Height 20: the left handle X is 97, the right
		/// handle X is 196 (Right is exclusive, hence the extra -1), and Y is 10 + 10 - 3 = 17.
		/// </summary>
		internal static Rectangle GetRect(AppointmentUIElement appointmentElement, bool leftSide)
		{
			int distance = ScheduleDrawUtility.OFFICE2007_APPOINTMENT_GRAB_HANDLE_SIZE;
			int halfDistance = distance / 2;

			Rectangle apptRect = appointmentElement.Rect;

			Rectangle grabHandleRect = new Rectangle( Point.Empty, new Size( distance, distance ) ) 
			{ 
				X = leftSide ? apptRect.Left - halfDistance : apptRect.Right - halfDistance - 1,
				Y = apptRect.Top + apptRect.Height / 2 - halfDistance
			};
			
			return grabHandleRect;
		}

		#endregion
	}
}
