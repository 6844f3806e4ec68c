using System;

using Infragistics.Shared;
using Infragistics.Win;
using System.Drawing;
using System.Windows.Forms;


namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	#region SingleDayAppointmentTimeRangeUIElement Class
	
	/// <summary>
	/// Represents the UIElement that displays the time range on a MonthViewSingle
	/// </summary>
	public class SingleDayAppointmentTimeRangeUIElement : UIElement 
	{
		/// <summary>
		/// Set while the children are built, then read through NeedsTooltip.
		/// </summary>
		bool needsTooltip = false;

		// Constructor
		/// <summary>
		/// Creates a new instance of <see cref="SingleDayAppointmentTimeRangeUIElement"/>.
		/// </summary>
		/// <param name="parent">The parent element.</param>
		public SingleDayAppointmentTimeRangeUIElement( UIElement parent ) : base( parent )
		{
			// The constructor reads the parent's rect, so the parent must be a
			// SingleDayAppointmentUIElement whose rect is already laid out.
			UltraMonthViewSingleBase control = (UltraMonthViewSingleBase)this.Control;

			// calcuate the width of the timerange element.  If the style is clock, then this is easy, we just use the predefined width
			int clockImageSize = control.GetClockImageSizeConst();
			int padding = control.AppointmentPadding;

			SingleDayAppointmentUIElement childElement = (SingleDayAppointmentUIElement)this.Parent;
			int timeRangeElementWidth = 0;
			
			// measure the get time string length, so we can determine how big the time range element should be
			if ( control.TimeDisplayStyle != TimeDisplayStyleEnum.Clock )
			{
				Size measureSize = control.MeasureString ( childElement.GetTimeRangeDisplayString(false), this.Parent );
				timeRangeElementWidth = measureSize.Width;
			}
			else
			{
				// we need to determine an end time and a start time by checking BOTH start and end time.
				if ( control.AppointmentEndTimeVisible )
				{
					// Room for an end clock is given only when the parent is wider than four
					// clocks. For example, with clock size 16 and padding 4: a width above 64
					// gives 34, otherwise 18. AddChildUIElements uses the same test.
					if ( childElement.RectInsideBorders.Width > clockImageSize * 4 )
						timeRangeElementWidth = clockImageSize * 2 + padding / 2;
					else
						timeRangeElementWidth = clockImageSize + (padding / 2);
				}
				else
					timeRangeElementWidth = clockImageSize + (padding / 2);
			}

			// resize my rect to fit and sit snugly next to the left edge of the UIElement
			// Using RectInsideBorders here since the borders are being drawn by this element's parent
			this.Rect = new Rectangle( childElement.RectInsideBorders.Left , childElement.RectInsideBorders.Top, timeRangeElementWidth, childElement.RectInsideBorders.Height );
		}
	
		#region Overridden Members

		/// <summary>
		/// Draws the background
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			// don't draw do nothing
		}

		/// <summary>
		/// Gets the resolved border style for this UIElement.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				return UIElementBorderStyle.None;
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether child elements will be clipped to the element's Rect
		/// </summary>
		protected override bool ClipChildren
		{
			get
			{
				return true;
			}
		}
		
		/// <summary>
		/// Adjusts the position of the child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			if ( null != childElementsCollection )
			{
				// Children are rebuilt from scratch on every pass; nothing is reused.
				this.childElementsCollection.Clear();
			}
		
			
			// add the child elements
			this.AddChildUIElements();
		}

		/// <summary>
		/// Gets the cursor that should be used when the mouse is over this element.
		/// </summary>
		public override Cursor Cursor
		{
		
			get
			{
				UltraMonthViewSingleBase control = (UltraMonthViewSingleBase)this.Control;
				SingleDayAppointmentUIElement parent = (SingleDayAppointmentUIElement)this.Parent;

				AppearanceData appearance = new AppearanceData();
				AppearancePropFlags requestedProps = AppearancePropFlags.Cursor;

				// this will resolve both the deault if specified on control and then
				// if specified in appointment for the day, appointment, or owner this will be resolved
				control.ResolveAppointmentAppearance(parent.Appointment, ref appearance, ref requestedProps);

				// With no cursor resolved from the appearance, SizeAll is used as the move cursor.
				if (appearance.Cursor != null)
					return appearance.Cursor;
				else
					return Cursors.SizeAll;
			}
		}
		#endregion // Overridden Members

		#region Private Members

		#region AddChildUIElements
		private void AddChildUIElements()
		{
			UltraMonthViewSingleBase control = (UltraMonthViewSingleBase)this.Control;
			SingleDayAppointmentUIElement parent = (SingleDayAppointmentUIElement)this.Parent;

			// get the appearance of the appointment, so that we can draw the image
			AppearanceData appData = new AppearanceData();
			AppearancePropFlags requestedProps = AppearancePropFlags.ForeColor | AppearancePropFlags.TextHAlign | 
				AppearancePropFlags.TextVAlign | AppearancePropFlags.FontData;

			control.ResolveAppointmentAppearance( parent.Appointment, ref appData, ref requestedProps );

			// resolve the font 
			Font fontToUse = control.Font;
			Font fontToDispose = null;
			if ( appData.HasFontData )
			{
				fontToDispose = appData.CreateFont( control.Font );

				if ( fontToDispose != null )
					fontToUse = fontToDispose;
			}
				
			// the the style is text, just draw the start and end time of appointments
			if ( control.TimeDisplayStyle != TimeDisplayStyleEnum.Clock )
			{
				Rectangle rectInsideBorders = this.RectInsideBorders;

				string startTimeString = string.Empty;
				string endTimeString = string.Empty;
				string toUse = string.Empty;
				
				// Both the full range string and its start and end parts are needed, so that the
				// text can fall back to the start time alone.
				string timeDisplayString = parent.GetTimeRangeDisplayString(false, out startTimeString, out endTimeString);
				
				// make sure the string to use can actually fit
				int timeRangeLength = (int)Math.Ceiling( (double)control.MeasureString( timeDisplayString, this.Parent).Width);

				// it didn't fit so we'll just use the start time string.  
				if( rectInsideBorders.Width < timeRangeLength  || control.AppointmentEndTimeVisible == false )
					toUse = startTimeString;
				else
					// otherwise, what we'll use is the timeDisplayString
					toUse = timeDisplayString;

				// The text is the start time only when the full range doesn't fit or end times are
				// hidden.
				TextUIElement textElement = new TextUIElement(this, toUse);
				this.ChildElements.Add(textElement);
				
				// The measured string includes the end time only when the control shows end times.
				// It is compared with the aligned text rect to decide on a tooltip.
				Size timeRangeSize = control.MeasureString( parent.GetTimeRangeDisplayString(false), this.Parent);
				
				control.AlignTextUIElement(
					textElement, 
					fontToUse,
					control.ConvertHAlignVAlignToContentAlignment(
						appData.TextHAlign,
						appData.TextVAlign) );
						
				// Determine if the control needs a tool tip
				needsTooltip = !control.AppointmentEndTimeVisible;

				// A tooltip is needed when the end time is hidden or the text is clipped in either
				// direction.
				Rectangle textRectInsideBorders = textElement.RectInsideBorders;
				if ( timeRangeSize.Width > textRectInsideBorders.Width || 
					timeRangeSize.Height > textRectInsideBorders.Height )
				{
					needsTooltip = true;
				}
			}
				// othwerwise if they desire clocks, show clocks
			else
			{
				int imageSize = control.GetClockImageSizeConst();
				SingleDayAppointmentUIElement parentElement = (SingleDayAppointmentUIElement)this.Parent;

				Appointment appointment = parentElement.Appointment;

                // AppearanceData is a struct, so changing localAppearance below does not alter
                // appData.
                AppearanceData localAppearance = appData;

                if ( localAppearance.BackColor == Color.Transparent )
                { 
                    // resolve the day's appearance
                    if ( appointment.StartDateTime.Hour >= 12 )
                    {
                        AppearancePropFlags dayRequestedProps = AppearancePropFlags.BackColor; 
                       
                        // clear the back color so that it doesn't use the value which was transparent
                        localAppearance.BackColor = System.Drawing.Color.Empty;
                        
                        // Only for a transparent back color and a start hour of 12 or later is the
                        // day's back color resolved for the clock image.
                        control.ResolveDayAppearance( appointment.StartDateTime.Date, ref localAppearance, ref dayRequestedProps, appointment.Owner );
                    }
                }


				// Create the new image
				ImageUIElement imageElement = new ImageUIElement(this, Clock.GetClockImage( appointment.StartDateTime, localAppearance ) );
				
				// add it and position it
				this.ChildElements.Add(imageElement);

				ImageUIElement imageElementEnd = null;
				// The end clock needs end times to be visible and the parent to be wider than four
				// clocks, the same test the constructor used to size this element.
				if ( control.AppointmentEndTimeVisible )
				{
					// if the new UIElement is larger than the Appointments Rect #inside the borders# (because we haven't drawn the border
					// yet), or resize to accommodate
					if ( parentElement.RectInsideBorders.Width > imageSize * 4 )
					{
						// Create the new image
						imageElementEnd = new ImageUIElement(this, Clock.GetClockImage( appointment.EndDateTime, localAppearance ) );
						
						this.ChildElements.Add(imageElementEnd);
					}
				}

				System.Drawing.Rectangle aRectInsideBorders = this.RectInsideBorders;

				// The first clock is inset by half the padding.
				int imageLeft = (aRectInsideBorders.Left) + control.AppointmentPadding / 2;

				// for odd numbered height, need to shift the image down 1 pixel so it doesn't clip
				int imageTop = ( aRectInsideBorders.Top + (int)(Math.Ceiling((double)(aRectInsideBorders.Height / 2)) - Math.Ceiling((double)(imageSize / 2))) + 1);

				imageElement.Rect = new Rectangle( imageLeft, imageTop, imageSize, imageSize );

				if ( imageElementEnd != null )
				{
					// The end clock sits 1 pixel to the right of the start clock, at the same top.
					int end = imageElement.Rect.Right + 1;
					imageElementEnd.Rect = new Rectangle( end, imageTop, imageSize, imageSize );
				}
			}

			// Only a font created here is disposed.
			if ( fontToDispose != null )
				fontToDispose.Dispose();
		}
		#endregion // AddChildUIElements
		
		#endregion Private Members

		#region Internal Methods

		internal bool NeedsTooltip
		{
			get
			{
				return needsTooltip;
			}
		}

		#endregion
	}
	#endregion // SingleDayAppointmentTimeRangeUIElement Class
}
