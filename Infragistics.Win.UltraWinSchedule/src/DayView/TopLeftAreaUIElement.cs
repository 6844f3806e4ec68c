/*
 * Fills the top-left area element of the day view with an optional image and up to two time zone
 * captions. Its appearance comes from the day view's time slot descriptor resolver.
 * PositionChildElements uses that same resolved result to decide whether an image child is needed
 * and where it goes. Caption children from the previous layout are reused when found, otherwise
 * created, and are set side by side when an additional time zone is shown. Borders and the
 * background image are not drawn.
 */
namespace Infragistics.Win.UltraWinSchedule.DayView
{
	using Infragistics.Win;
	using Infragistics.Win.UltraWinSchedule.Internal.UIElements;


	public class TopLeftAreaUIElement : UIElement
	{
		#region Constructor
		public TopLeftAreaUIElement( UIElement parent ) : base ( parent )
		{
		}
		#endregion //Constructor

        #region Base Overrides
        protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
        {
            // Do nothing. We don't want an image that may be associated with the row selector
            // appearance to be drawn to overwrite timeslot and/or appointment images.
        }
        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
            // Borders are not drawn.
        }

        /// <summary>
        /// Callback to resolve element's appearance.
        /// </summary>
        /// <param name="appearance">Appearance data structure to set the resolved apperance into.</param>
        /// <param name="requestedProps"></param>
        protected override void InitAppearance(
            ref AppearanceData          appearance,
            ref AppearancePropFlags     requestedProps
        )
        {
			// Uses the time slot descriptor appearance, so this area matches it.
			this.DayView.ResolveTimeSlotDescriptorAppearance( ref appearance, ref requestedProps );
        }

        #endregion Base Overrides
        
        #region Properties
        internal UltraDayView DayView
        {
            get
            {
                return (UltraDayView)this.Control;
            }
        }
        #endregion properties

        protected override void PositionChildElements ()
		{
            UltraDayView dayView = this.DayView;
			// Old children are detached so the layout starts empty; caption elements are then
			// pulled back out of this list for reuse instead of being recreated.
			UIElementsCollection oldElements = base.childElementsCollection;
			base.childElementsCollection = null;

            AppearanceData appData = new AppearanceData();
			AppearancePropFlags apppropflags = AppearancePropFlags.FontData 
				| AppearancePropFlags.ForeColor
				| AppearancePropFlags.Image
				| AppearancePropFlags.ImageHAlign
				| AppearancePropFlags.ImageVAlign;

			// Only font, fore color and image properties are requested; the image and its
			// alignments drive the placement below.
			this.InitAppearance( ref appData, ref apppropflags);

            // Check if the appdata has the image property set
            if (appData.Image != null && appData.Image is System.Drawing.Image)
            {
                System.Drawing.Image image = (System.Drawing.Image)appData.Image;
				HAlign hAlign = 0;
				VAlign vAlign = 0;

				ImageUIElement imageElem = new ImageUIElement( this, image );
                
				// Unset alignments default to centered horizontally and middle vertically.
				if ( HAlign.Default == appData.ImageHAlign )
					hAlign = HAlign.Center;
				else
					hAlign = appData.ImageHAlign;

				if ( VAlign.Default == appData.ImageVAlign )
					vAlign = VAlign.Middle;
				else
					vAlign = appData.ImageVAlign;


				// Shrinks the area by 2 pixels on each side. Example: a 50x40 area at (0,0)
				// becomes X=2, Y=2, W=46, H=36.
				System.Drawing.Rectangle rect = this.RectInsideBorders;
				// Add padding
				//
				rect.X += 2;
				rect.Width -= 2;
				rect.Width -= 2;
				rect.Y += 2;
				rect.Height -= 2;
				rect.Height -= 2;
				switch ( hAlign )
				{
					case HAlign.Default:
					case HAlign.Left: 
						if ( image.Width < rect.Width )
							rect.Width = image.Width;
						break;
					// Centers only when the image is narrower than the padded area; a 16 pixel
					// image in 46 moves X by (46-16)/2=15, to 17.
					case HAlign.Center: 
						if ( image.Width < rect.Width )
						{
							rect.X += (rect.Width - image.Width)/2;
							rect.Width = image.Width;
						}
						break;
					case HAlign.Right: 
						if ( image.Width < rect.Width )
						{
							rect.X = rect.Right - image.Width ;
							rect.Width = image.Width;
						}
						break;
				}
				// Vertical placement mirrors the horizontal; an image taller than the area keeps
				// the full padded height.
				switch( vAlign )
				{
					case VAlign.Top : 
						if ( image.Height < rect.Height ) 
							rect.Height = image.Height;
						break;
					case VAlign.Default :
					case VAlign.Middle :
						if ( image.Height < rect.Height )
						{
							rect.Y += (rect.Height - image.Height)/2;
							rect.Height = image.Height;
						}
						break;
					case VAlign.Bottom :
						if ( image.Height < rect.Height )
						{
							rect.Y = rect.Bottom - image.Height;
							rect.Height = image.Height;
						}
						break;
				}

				imageElem.Rect = rect;
                this.ChildElements.Add(imageElem);
            }

			string currentTimeZoneLabel  = dayView.CurrentTimeZoneLabel;
			// Add padding
			//
			System.Drawing.Rectangle textRect = this.RectInsideBorders;
			int padding = 2;

			if ( this.DayView.AdditionalTimeZoneVisible )
			{
				string additionalTimeZoneLabel = this.DayView.AdditionalTimeZoneLabel;
				if ( null != additionalTimeZoneLabel && additionalTimeZoneLabel.Length > 0 )
				{
					// An existing caption from the previous layout is reused and given the new
					// text; a new one is created only when none is found.
					TimeZoneLabelUIElement additionalTZ = UIElement.ExtractExistingElement(oldElements, typeof(TimeZoneLabelUIElement), true) as TimeZoneLabelUIElement;
					if ( null == additionalTZ )
						additionalTZ = new TimeZoneLabelUIElement( this, additionalTimeZoneLabel );
					else
						additionalTZ.Text = additionalTimeZoneLabel;

					System.Drawing.Rectangle timeZoneRect = textRect;

					timeZoneRect.X     = textRect.X + padding;
					// The additional caption takes the left half. Example: a 100 pixel wide text
					// area gives it X+2 with width 50, while the current caption starts at X+50.
					timeZoneRect.Width = textRect.Width/2;
      
					additionalTZ.Rect = timeZoneRect;
					this.ChildElements.Add( additionalTZ );
				}
			}

			// only display the time zone label is we have one to display
			//
			if ( null != currentTimeZoneLabel && currentTimeZoneLabel.Length > 0 )
			{
				TimeZoneLabelUIElement currentTZ = UIElement.ExtractExistingElement(oldElements, typeof(TimeZoneLabelUIElement), true) as TimeZoneLabelUIElement;
				if ( null == currentTZ )
					currentTZ = new TimeZoneLabelUIElement( this, currentTimeZoneLabel );
				else
					currentTZ.Text = currentTimeZoneLabel;
      
				System.Drawing.Rectangle timeZoneRect = textRect;
				if (this.DayView.AdditionalTimeZoneVisible)
				{
					timeZoneRect.X     = textRect.X + textRect.Width/2;
					timeZoneRect.Width = textRect.Width/2;
				}
				else
				{
					// Alone, the current caption keeps the full width and is only shifted right by
					// the padding.
					timeZoneRect.X     = textRect.X + padding;
				}
      
				currentTZ.Rect = timeZoneRect;
				this.ChildElements.Add( currentTZ );
			}
		}
	}
}
