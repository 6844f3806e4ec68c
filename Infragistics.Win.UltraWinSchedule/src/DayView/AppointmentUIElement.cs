using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Drawing.Drawing2D;
using System.Globalization;

// Infragistics namespaces
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Shared;
using System.Drawing.Design;

namespace Infragistics.Win.UltraWinSchedule.DayView
{
	/// <summary>
	/// Represents the area that a given appointment occupies in the Day view.
	/// </summary>
	public partial class AppointmentUIElement : UIElement
	{
		internal static readonly string FONT_NAME = "Tahoma";
		internal static readonly int FONT_SIZE = 8;
		internal static readonly DefaultableBoolean FONT_BOLD = DefaultableBoolean.False;
		internal static readonly DefaultableBoolean FONT_ITALIC = DefaultableBoolean.False;
		internal static readonly DefaultableBoolean FONT_UNDERLINE = DefaultableBoolean.False;
		internal static readonly DefaultableBoolean FONT_STRIKEOUT = DefaultableBoolean.False;
		internal static readonly int LEFT_MARGIN = TimeSlotUIElement.COLOR_BAR_WIDTH + 2;

		private Rectangle appointmentTextRect = new Rectangle();
		private bool appointmentTextFits = false;
		private MouseButtons lastMouseDownButton = MouseButtons.None;
		private bool operationIsResize = false;
		private bool resizingFromBottom = false;
		private EmbeddableUIElementBase lastApptTextElement = null;
		private bool wasTextMeasured = false;

		AppointmentUIElementAccessibleObject accessibleInstance = null;

		#region Construction

		/// <summary>
		/// Initializes a new <see cref="AppointmentUIElement"/>
		/// </summary>
		/// <param name="parent">The parent element</param>
		/// <param name="appointment">The appointment</param>
		public AppointmentUIElement(UIElement parent, Appointment appointment) : base(parent)
		{
			this.PrimaryContext = appointment;
		}

		/// <summary>
		///  Initializes the control with the appointment
		/// </summary>
		/// <param name="appointment">The appointment</param>
		public void Initialize(Appointment appointment)
		{
			// The cached accessible object is cleared, because its name and description were built
			// from the previous appointment.
			this.accessibleInstance = null;
			this.Appointment = appointment;
		}
		#endregion //Construction

		#region CustomMethods
		#region PositionChildElements
		/// <summary>
		/// Positions the child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			// The measurement cache and the last text element are reset, so AppointmentTextFits
			// measures again against the new layout.
			wasTextMeasured = false;
			this.lastApptTextElement = null;

			// The old children are kept so their elements can be reused below. Clearing the
			// collection makes the layout start from empty.
			UIElementsCollection oldElements = this.ChildElements;
			this.childElementsCollection = null;

			UltraDayView dayView = this.DayView;
			Appointment appt = this.Appointment;

			bool office2007 = this.DayView.ViewStyleResolved == ViewStyle.Office2007;

			if ( office2007 )
			{
				PositionChildElementsOffice2007( oldElements );
				return;
			}

			// The date being laid out is stored on the day view before editor elements are
			// created.
			dayView.childElementsPositioningDate = (DateTime)base.Parent.GetContext(typeof(DateTime));

			#region Get the items
			Rectangle insideBorders = this.RectInsideBorders;
			// When printing, the content is limited to the clip area so that an appointment spread
			// across pages lays out only its visible part.
			if (dayView.IsPrint)
				insideBorders.Intersect(base.ClipRect);

			#region Symbol Glyphs

			SymbolCharactersUIElement symbolGlyphs = new SymbolCharactersUIElement(this, appt);

			Size glyphSize = symbolGlyphs.GetSize(insideBorders.Height);

			// An empty glyph size means there is no reminder or recurrence symbol, so the text
			// starts right after the margin.
			if (glyphSize != Size.Empty)
			{
				symbolGlyphs.Rect = new Rectangle(insideBorders.Left + LEFT_MARGIN,
					insideBorders.Top + 4, glyphSize.Width, glyphSize.Height);

				this.ChildElements.Add(symbolGlyphs);
			}
			else
				symbolGlyphs = null;
			#endregion // Symbol Glyphs

			#region Text

			IEditableActivity activity = appt;
			EmbeddableEditorBase editor = dayView.EditorInfoProvider.GetEditor(activity);
			EmbeddableUIElementBase oldTextElement = UIElement.ExtractExistingElement(oldElements, editor.GetEmbeddableElementType(), true, appt) as EmbeddableUIElementBase;
			bool inEditMode = dayView.ShouldIncludeEditElements(activity);
			EmbeddableUIElementBase textElement = dayView.EditorInfoProvider.GetEditor(activity).
				GetEmbeddableElement(this, dayView.EmbeddableEditorOwner, appt, inEditMode, false, false, false, oldTextElement);
			#endregion //Text

			#endregion Get the items

			#region Position the items
			int spacing = 2;	// pixels between images & glyphs and appointment text

			#region Calc Remaining Text Area
			Rectangle textRect = insideBorders;
			textRect.X += LEFT_MARGIN;
			textRect.Width -= LEFT_MARGIN;

			if (!office2007)
			{
				textRect.Y += spacing;
				textRect.Height -= spacing;
			}

			if (symbolGlyphs != null)
			{
				textRect.X = textRect.X + symbolGlyphs.Rect.Width + spacing;
				textRect.Width = textRect.Width - (symbolGlyphs.Rect.Width + spacing);
			}
			#endregion Calc Remaining Text Area

			#region Appearance, Image
			AppearanceData appearance = new AppearanceData();
			AppearancePropFlags requestedProps = AppearancePropFlags.ImageHAlign |
				AppearancePropFlags.ImageVAlign | AppearancePropFlags.Image;

			this.InitAppearance(ref appearance, ref requestedProps);

			// Image
			if (appearance.Image != null &&
				appearance.Image is Image)
			{
				Image image = appearance.Image as Image;
				ImageUIElement imageElement = new ImageUIElement(this, image);
				Size imageSize = new Size(Math.Min(image.Width, textRect.Width),
					Math.Min(image.Height, textRect.Height));
				Rectangle imageRect = UltraMonthViewSingleBase.GetAlignedRectangle(imageSize,
					AppearanceData.ContentAlignmentFromHVAlign(appearance.ImageHAlign,
					appearance.ImageVAlign), textRect);

				if (appearance.ImageHAlign == HAlign.Right)
					imageRect.X -= spacing;

				if (appearance.ImageVAlign == VAlign.Bottom)
					imageRect.Y -= spacing;

				imageElement.Rect = imageRect;
				// A centred image overlaps the text. Left or right images take their width from
				// the text area.
				if (appearance.ImageHAlign != HAlign.Center)
				{
					textRect.Width -= imageRect.Width;
					if (appearance.ImageHAlign == HAlign.Left ||
						appearance.ImageHAlign == HAlign.Default)
						textRect.X += imageRect.Width;
				}
				this.ChildElements.Add(imageElement);
			}
			#endregion Appearance, Image

			#region Text
			textElement.Rect = textRect;
			this.lastApptTextElement = textElement;
			this.ChildElements.Add(textElement);
			#endregion Text
			#endregion Position the items
		}
		#endregion // PositionChildElements

		#region PositionChildElementsOffice2007
		private void PositionChildElementsOffice2007( UIElementsCollection oldElements )
		{
			UltraDayView dayView = this.DayView;
			Rectangle rectInsideBorders = this.RectInsideBorders;
			Appointment appt = this.Appointment;

			bool hasReminder = appt.GetHasReminder( true );
			bool isChild     = null != appt.RecurringAppointmentRoot;
			bool showSymbol  = hasReminder || isChild;
			bool apptIsVisuallyTall = UltraDayView.SpansMultipleTimeSlots( appt, dayView.TimeSlotInterval );

			IEmbeddableEditorOwner editOwner = dayView;
			bool showAsEditor = editOwner.IsActivityInEditMode( appt ) ||
				dayView.activityEnteringEditMode == appt;

			Rectangle glyphRect   = Rectangle.Empty;
			Rectangle remainingRect = rectInsideBorders;

			AppearanceData appearance = new AppearanceData();
			AppearancePropFlags requestedProps = AppearancePropFlags.AllRenderAndCursor;

			this.InitAppearance(ref appearance, ref requestedProps);

			#region Image

			Image image = appearance.Image as Image;

			// may only have an image when we're not showing the editor
			if ( false == showAsEditor && null != image )
			{
				glyphRect = remainingRect;

				// The image is kept 2 pixels shorter than the inner height on both axes, so it
				// never touches the borders.
				glyphRect.Size = new Size
					( Math.Min( remainingRect.Height - 2, image.Width )
					, Math.Min( remainingRect.Height - 2, image.Height ) );

				// Determine the rect to display the image in
				if (appearance.ImageHAlign == HAlign.Right)
				{
					glyphRect.X = remainingRect.Right - glyphRect.Size.Width - 1;
				}
				else if (appearance.ImageHAlign == HAlign.Center)
				{
					// Center it
					glyphRect.X = rectInsideBorders.Left + remainingRect.Width / 2 - ( glyphRect.Width / 2);
				}

				if ( appearance.ImageHAlign == HAlign.Left ||
					 appearance.ImageHAlign == HAlign.Right )
				{
					if ( appearance.ImageHAlign == HAlign.Left )
						remainingRect.X += glyphRect.Width;

					remainingRect.Width -= glyphRect.Width;
				}

				// even though we only support center if the appointment spans a time slot table
				if ( false == apptIsVisuallyTall )
					appearance.ImageVAlign = VAlign.Middle;

				if (appearance.ImageVAlign == VAlign.Middle)
				{
					// Center it
					glyphRect.Y = remainingRect.Top + remainingRect.Height / 2 - ( glyphRect.Height / 2);
				}
				else if (appearance.ImageVAlign == VAlign.Bottom)
				{
					glyphRect.Y = remainingRect.Bottom - glyphRect.Height - 1;
				}

				// shrink the remaining area
				if ( appearance.ImageVAlign == VAlign.Top ||
					 appearance.ImageVAlign == VAlign.Bottom )
				{
					if ( appearance.ImageVAlign == VAlign.Top )
						remainingRect.Y += glyphRect.Height;

					remainingRect.Height -= glyphRect.Height;
				}                
                
				ImageUIElement imageElement = (ImageUIElement)UIElement.ExtractExistingElement( oldElements, typeof(ImageUIElement), true );
                
				if ( null == imageElement )
					imageElement = new ImageUIElement( this, image );
				else
					imageElement.Image = image;

				// The image is scaled only when it had to be shrunk to fit.
				imageElement.Scaled = ( glyphRect.Width < image.Width || glyphRect.Height < image.Height );

				imageElement.Rect = glyphRect;
				this.ChildElements.Add( imageElement );
			}

			#endregion Image

			#region Symbol

			if ( false == showAsEditor && remainingRect.Width > 0 )
			{
				if ( true == showSymbol )
				{
					SymbolCharactersUIElement glyphUIElement = (SymbolCharactersUIElement)UIElement.ExtractExistingElement( oldElements, typeof(SymbolCharactersUIElement), true );
				
					if ( null == glyphUIElement )
						glyphUIElement = new SymbolCharactersUIElement( this, appt );
					else
						glyphUIElement.Initialize( appt, null );
				
					Size symbolSize = glyphUIElement.GetSize( rectInsideBorders.Height );

					glyphRect = remainingRect;
					// The symbol is placed on the right edge, 1 pixel in. Tall appointments put it
					// at the bottom, short ones centre it vertically.
					glyphRect.X = remainingRect.Right - symbolSize.Width - 1;
					glyphRect.Width = symbolSize.Width;
					glyphRect.Height = symbolSize.Height;

					if ( true == apptIsVisuallyTall )
					{
						glyphRect.Y = remainingRect.Bottom - symbolSize.Height - 1;
					}
					else
					{
						glyphRect.Y = remainingRect.Top + remainingRect.Height / 2 - symbolSize.Height / 2;
					}

					glyphUIElement.Rect = glyphRect;
					this.ChildElements.Add( glyphUIElement );

					remainingRect.Width -= symbolSize.Width;
				}
			}

			#endregion Symbol

			#region Location

			String locationText = ( !showAsEditor ) ? appt.Location : string.Empty;
			bool insertLocationElement = null != locationText && 0 < locationText.Length;

			Size locationSize = insertLocationElement ? dayView.MeasureString( appearance, null, locationText ) : Size.Empty;

			AppointmentLocationTextUIElement locationElement = null;
			Rectangle locationRect = Rectangle.Empty;

			if ( insertLocationElement )
			{
				locationElement =
					(AppointmentLocationTextUIElement)UIElement.ExtractExistingElement(
					oldElements, typeof(AppointmentLocationTextUIElement), true );

				if ( null == locationElement )
					locationElement = new AppointmentLocationTextUIElement( this, locationText );
				else
					locationElement.Text = locationText;

				locationElement.TextHAlign = HAlign.Left;
				locationElement.TextVAlign = VAlign.Middle;
			}

			#endregion Location

			IEditableActivity activity = appt;
			EmbeddableEditorBase editor = dayView.EditorInfoProvider.GetEditor(activity);
			EmbeddableUIElementBase oldTextElement = (EmbeddableUIElementBase)UIElement.ExtractExistingElement( oldElements, editor.GetEmbeddableElementType(), true );

			bool inEditMode = dayView.ShouldIncludeEditElements(activity);
			EmbeddableEditorOwnerBase owner = dayView.EmbeddableEditorOwner;
			EmbeddableUIElementBase textElement = editor.GetEmbeddableElement(this, owner, appt, inEditMode, false, false, false, oldTextElement);

			if ( showAsEditor )
			{
				// there is no location in edit mode
				textElement.Rect = rectInsideBorders;
				this.ChildElements.Add( textElement );
				return;
			}

			// A width of 0 is passed for single-slot appointments, so the editor measures without
			// a width limit for wrapping.
			int apptDisplayWidth = apptIsVisuallyTall ? rectInsideBorders.Width : 0; 

			Size minTextSize = editor.GetSize( owner, appt, !inEditMode, true, false, apptDisplayWidth );
			Size maxTextSize = editor.GetSize( owner, appt, false, false, false, apptDisplayWidth );

			// The text is given at least 4 pixels of width.
			minTextSize.Width = Math.Max( minTextSize.Width, 4 );
			// make sure the element is tall enough to accommodate the content
			minTextSize.Height = Math.Max( minTextSize.Height, maxTextSize.Height );

			Rectangle parentRect = remainingRect;
            
			if ( apptIsVisuallyTall )
			{
				// when the appointment is too small for the inplace editor center the editor element
				// horizontally and position the location element below the text element.
				if ( insertLocationElement )
				{
					int locationHeight = remainingRect.Height - minTextSize.Height;

					// When the space left below the text cannot fit the whole location, the text
					// is shortened so the location fits. Otherwise the location wraps within the
					// spare height.
					if ( locationHeight <= locationSize.Height )
						minTextSize.Height = remainingRect.Height - locationSize.Height;
					else
					{
						locationElement.WrapText = true;
						locationSize.Height = Math.Min( locationSize.Height, locationHeight );
					}

					locationSize.Width = Math.Min( locationSize.Width, rectInsideBorders.Width );

					locationRect = remainingRect;
					locationRect.X += 2; // small padding on the left
					locationRect.Y += minTextSize.Height;
					locationRect.Size = locationSize;
					locationElement.Rect = locationRect;
					this.ChildElements.Add( locationElement );
				}

				parentRect = new Rectangle( remainingRect.Location, minTextSize );

				textElement.Rect = parentRect;
				this.ChildElements.Add( textElement );
				return;
			}

			// set the width of the parent we position the child elements in.
			// the minimum for the editor and/or location elements is 4
			int width = Math.Min( minTextSize.Width, remainingRect.Width );

			parentRect.Width = width;

			// When the text uses the full width, there is no room left for the location, so it is
			// dropped.
			if ( width >= remainingRect.Width )
				locationElement = null;
			else
			{
				// position the location rect after the text element
				locationRect = remainingRect;
				locationRect.X += width;
				locationRect.Width = remainingRect.Width - width;
			}

			// force the total unallocated space at this point to 0
			int horizOffset = 0;

			// account for all our content
			int allocatedWidth = 0;
			allocatedWidth += null != textElement ? parentRect.Width : 0;
			allocatedWidth += null != locationElement ? locationRect.Width : 0; 
            
			// if we haven't reached the max width, center the parent rect within the remaining space
			if ( allocatedWidth < remainingRect.Width )
			{
				int remainingWidth = remainingRect.Width - allocatedWidth;

				switch ( appearance.TextHAlign )
				{
					case HAlign.Center:
						horizOffset = remainingWidth / 2;
						break;
					case HAlign.Right:                        
						// Right alignment leaves a 1-pixel gap on the right.
						horizOffset = remainingWidth - 1;
						break;
				}
			}

			if ( null != textElement )
			{
				parentRect.Offset( horizOffset, 0 );
				textElement.Rect = parentRect;
				this.ChildElements.Add( textElement );
			}

			if ( null != locationElement )
			{
				locationRect.Offset( horizOffset, 0 );
				locationElement.Rect = locationRect;
				this.ChildElements.Add( locationElement );
			}
		}
		#endregion // PositionChildElementsOffice2007

		#endregion  //CustomMethods
		#region Properties

		#region ClipChildren
		/// <summary>
		/// Gets a value indicating whether child elements should be clipped.
		/// Infrastructure.
		/// </summary>
		protected override bool ClipChildren
		{
			get { return true; }
		}
		#endregion //ClipChildren

		#region Region

		/// <summary>
		/// Returns the region that the element should use for clipping and hit testing. The default implementation returns
		/// the rectangular region created from the element's rect. Infrastructure.
		/// </summary>
		public override Region Region
		{
			get
			{
				if ( this.DayView.ViewStyleResolved == ViewStyle.Office2007 )
				{
					if ( this.DurationSpansLessThanOneTimeSlot )
					{
						// we need to draw a symbol when the duration of the appointment is so 
						// small that it spans less than one time slot
						if ( this.Rect.Width > IrregularRegionIndentation * 2 )
							return this.GetIrregularRegion( this.DurationRatio );
					}

					Rectangle rect = this.Rect;

					Corners roundingCorners = Corners.All;
					bool top;
					bool bottom;
					GetRoundedCornerInfo(out top, out bottom);
					// Corners are rounded only on the ends where the appointment begins or ends on
					// this day.
					if (!top)
						roundingCorners &= ~Corners.TopLeft & ~Corners.TopRight;
					if (!bottom)
						roundingCorners &= ~Corners.BottomLeft & ~Corners.BottomRight;
                        
					return DrawUtility.CreateRoundedRegion( rect, 4, roundingCorners );
				}

				return base.Region; 
			}
		}
        
        private void GetRoundedCornerInfo(out bool top, out bool bottom)
        {
            top = true;
			bottom = true;

            DayUIElement dayUIElement = this.GetAncestor(typeof(DayUIElement)) as DayUIElement;
			if (dayUIElement != null)
			{
				GetRoundedCornerInfo(this.Appointment, dayUIElement.Date, out top, out bottom);
			}
        }

        /// <summary>
        /// Reports whether the appointment starts (top) and ends (bottom) within the given day.
        /// Region and BorderSides use this to square off corners and drop borders on the side where
        /// the appointment continues into another day.
        /// </summary>
        internal static void GetRoundedCornerInfo(
            Appointment appointment,
            DateTime date,
            out bool top,
            out bool bottom)
        {
            top = true;
			bottom = true;

			// A null appointment keeps the default of rounding both ends.
			if (appointment == null)
				return;
			// These calendar-day bounds are used only when the appointment has no calendar info.
			DateTime start = UltraCalendarInfo.ForceEarliestTimeOfDay( date );
			DateTime end = UltraCalendarInfo.ForceLatestTimeOfDay( date );

			UltraCalendarInfo ci = appointment.CalendarInfo;
			if (ci != null)
			{
				// The logical day extent replaces the calendar-day bounds when a calendar info is
				// present, so days that do not run from midnight to midnight are measured
				// correctly.
				ci.GetLogicalDayExtent(date, out start, out end);
			}

			// An appointment that starts before this day's logical start continues from the
			// previous day, so its top corners and top border are left square and open.
			if (appointment.StartDateTime < start)
				top = false;

			// EndDateTime is exclusive, so one second is taken off before comparing; an
			// appointment ending exactly at the end of the logical day still gets a rounded
			// bottom. For example, an end of midnight becomes 23:59:59 of the day before.
			DateTime endTime = appointment.EndDateTime.Subtract(new TimeSpan(0,0,1));
			if (endTime > end)
				bottom = false;
		}

		/// <summary>
		/// Returns a region for elements whose time spans less than one time slot.
		/// </summary>
		/// <param name="durationRatio">The ratio of the appointment's duration to the duration of its time slot.</param>
		/// <returns></returns>
		private Region GetIrregularRegion(float durationRatio)
		{
			// the rectangle used to create a rounded corner courving inward on itself
			Rectangle indentedRectUpper = Rectangle.Empty;
			
			// the rectangle used to create a rounded corner courving outward on itself
			Rectangle indentedRectLower = Rectangle.Empty;

			// the rectangle encompassing the rect above the symbol character
			Rectangle upperRect = Rectangle.Empty;

			// the rectangle encompassing the rect below the symbol character
			Rectangle lowerRect = Rectangle.Empty;

			this.GetIrregularRegionInfo( durationRatio, out indentedRectUpper, out lowerRect, out upperRect, out indentedRectLower );

			// build the first region with rounded corners on the right side only
			Corners roundingCorners = Corners.All;
			// Only the right-hand corners of the upper part are rounded. The left side follows the
			// indentation.
			roundingCorners &= ~Corners.TopLeft & ~Corners.BottomLeft;
            
			Region region = DrawUtility.CreateRoundedRegion( indentedRectUpper, 4, roundingCorners );

			// now build a region out of just the outer corner below the line
			using ( GraphicsPath outerCornerPath = new GraphicsPath() )
			{
				outerCornerPath.AddEllipse( indentedRectLower );

				// union the two regions
				region.Union( outerCornerPath );
			}

			region.Union( lowerRect );
			region.Union( upperRect );
            
			return region;
		}

		internal static int IrregularRegionIndentation
		{
			get
			{
				return AppointmentShadowUIElement.SHADOW_DEPTH;
			}
		}

		internal float DurationRatio
		{
			get
			{
				int slotMinutes;
				int apptMinutes;
				this.GetVisibleApptAndSlotMinutes( out slotMinutes, out apptMinutes );

				// The ratio is below 1 only when the appointment is shorter than the slot minutes.
				// RectInsideBorders indents the element for any ratio below 1. A zero slot-minute
				// value would divide by zero, so TimeSlotInterval must be positive.
				float apptMap = (float)apptMinutes / (float)slotMinutes;

				return apptMap;
			}
		}

		internal bool DurationSpansLessThanOneTimeSlot
		{
			get
			{
				// we need to draw a glyph when the duration of the appointment is so 
				// small that it spans less than one time slot
				if ( (int)this.DayView.TimeSlotInterval < 2 )
					return false;

				Appointment appt = this.Appointment;

				TimeSpan duration = appt.EndDateTime - appt.StartDateTime;

				// Duration is truncated to whole minutes, so a 29.9-minute appointment counts as
				// 29 and still falls below a 30-minute interval.
				int durationMinutes = (int)duration.TotalMinutes;

				return durationMinutes < (int)this.DayView.TimeSlotInterval;
			}
		}


		/// <summary>
		/// Returns whether the painting of the element should be clipped to its rect.
		/// </summary>
		protected override bool ClipSelf
		{
			get
			{
				return this.DayView.ViewStyleResolved == ViewStyle.Office2007;
			}
		}
		#endregion //Region

		#region BorderStyle
		/// <summary>
		/// Defines the appearance of an element's border.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get 
			{
			
				if ( this.DayView.ViewStyleResolved == ViewStyle.Office2007 )
				{
					return this.Appointment.Selected ? UIElementBorderStyle.Rounded4Thick : UIElementBorderStyle.Rounded4;
				}

				return UIElementBorderStyle.Solid;
			}
		}
		#endregion // BorderStyle

		#region BorderSides
		/// <summary>
		/// Defines which sides of the border will be dispayed
		/// </summary>
		public override System.Windows.Forms.Border3DSide BorderSides
		{
			get 
			{
				UltraDayView view = this.DayView;
				if (view == null || view.ViewStyleResolved != ViewStyle.Office2007)
					return Border3DSide.All;

			    Border3DSide sides = Border3DSide.All;

				if ( this.DurationSpansLessThanOneTimeSlot )
				{
					// we need to draw a glyph when the duration of the appointment is so 
					// small that it spans less than one time slot
					if ( this.Rect.Width > IrregularRegionIndentation * 2 )
						sides &= ~Border3DSide.Left;
				}

				bool top;
				bool bottom;
				GetRoundedCornerInfo(out top, out bottom);
				if (!top)
					sides &= ~Border3DSide.Top;
				if (!bottom)
					sides &= ~Border3DSide.Bottom;
                

				return sides;
			}
		}
		#endregion // BorderSides

		#region InitAppearance
		/// <summary>
		/// Infrastructure.
		/// Initializes the UIElements appearance.
		/// </summary>
		/// <param name="appearance"> A reference to an AppearanceData object that will be populated</param>
		/// <param name="requestedProps"> A reference to an AppearancePropFlags enumeration containing the required properties</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.DayView.ResolveAppointmentAppearance(Appointment, ref appearance, ref requestedProps);
		
			base.InitAppearance(ref appearance, ref requestedProps);
		}
		#endregion // InitAppearance

		#region DrawForeground
		/// <summary>
		/// Draws the foreground of the element.
		/// </summary>
		/// <param name="drawParams">Contains all pertinent data needed for drawing.</param>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			UltraDayView dayView = this.DayView;

			// The 2007 appointment should be drawn with the base implementation, because it draws
			// a circular symbol inside the appointment.
			if ( dayView.ViewStyleResolved == ViewStyle.Office2007 )
			{
				base.DrawForeground( ref drawParams );
				return;
			}
            
			Rectangle insideBorders = this.RectInsideBorders;
			Pen pen = drawParams.GetPen(DrawCache.PenType.Border, drawParams.AppearanceData.BorderColor);
			// This separator line sits just right of the colour bar, which is COLOR_BAR_WIDTH - 2
			// pixels wide.
			drawParams.Graphics.DrawLine(pen,
				new Point(insideBorders.Left+TimeSlotUIElement.COLOR_BAR_WIDTH-2, insideBorders.Top),
				new Point(insideBorders.Left+TimeSlotUIElement.COLOR_BAR_WIDTH-2, insideBorders.Bottom));

			Rectangle colorBarRect = insideBorders;
			colorBarRect.Width = TimeSlotUIElement.COLOR_BAR_WIDTH-2;
			Rectangle fillRect = colorBarRect;
			fillRect.Y = fillRect.Y + 1;
			fillRect.Height = fillRect.Height - 1;

			// draw the idle time color bar in the apppointment's color bar to indicate
			// that no appointment exists at this time
			SolidBrush brush = drawParams.CreateSolidBrush(dayView.IdleTimeBarColor);
			
			drawParams.Graphics.FillRectangle(brush, fillRect);							

			brush.Dispose();
	
			int slotMinutes;
			int apptMinutes;
			GetVisibleApptAndSlotMinutes(out slotMinutes, out apptMinutes);
			
			// A zero-minute appointment has no duration to show as a bar, so a small triangular
			// pointer is drawn in the bar colour instead.
			if(apptMinutes == 0)
			{
				// draw the pointer starting from the top, not the offset
				Point[] points = {new Point(colorBarRect.X-1,colorBarRect.Y),
									 new Point(colorBarRect.Right,colorBarRect.Y),
									 new Point(colorBarRect.Right,colorBarRect.Y+6)};

				SolidBrush symbolBrush = drawParams.CreateSolidBrush(this.Appointment.BarColor);
				Pen outlinePen = drawParams.GetPen(DrawCache.PenType.WindowText, SystemColors.ControlDarkDark);

				// draw the pointer
				drawParams.Graphics.FillPolygon(symbolBrush, points);
				drawParams.Graphics.DrawPolygon(outlinePen, points);

				symbolBrush.Dispose();
				return;
			}
			else if ( slotMinutes != apptMinutes )
			{
				// Determine the ratio of the ApptMinutes..SlotMinutes
				// so we can make shorter than TimeSlot appts 
				// proportionally shorter, and longer...
				float apptMap = 0;

				// Appointments longer than their slots get a ratio capped at 1, so the bar never
				// grows past the full slot height.
				if ( apptMinutes > slotMinutes )
				{
					apptMap = 1;
				}
				else
				{
					apptMap = (float)apptMinutes / (float)slotMinutes;
				}

				// The bar starts at the appointment's start within its first slot, not at the top
				// of that slot.
				int offset = this.GetPixelOffsetIntoTimeSlot();
				colorBarRect.Y += offset;

				// The slot count times the slot height gives the pixel height of the slots the
				// appointment spans. For example, 90 slot minutes at a 30-minute interval with
				// 20-pixel slots gives 3 * 20 = 60 pixels.
				int fullHeight = (slotMinutes / (int)dayView.TimeSlotInterval) * dayView.TimeSlotHeight;
				int proportionalHeight = Convert.ToInt32(fullHeight * apptMap);

				colorBarRect.Height = Math.Min(insideBorders.Height,
					proportionalHeight);

				// now see if we need to move it up a few pixels because
				// its overflowing the visible area
				int newY = colorBarRect.Y + colorBarRect.Height;

				// The bar is trimmed so it never paints below the bottom inside the borders.
				if (newY > insideBorders.Bottom)
					colorBarRect.Height -= newY - insideBorders.Bottom;
			}

			// Now draw the appointment's color bar in the appropriate proportions
			brush = drawParams.CreateSolidBrush(this.Appointment.BarColor);
			drawParams.Graphics.FillRectangle(brush, colorBarRect);							

			brush.Dispose();
		}
		#endregion // DrawForeground
        
		#region OnMouseEnter
		/// <summary>
		/// Processes the MouseEnter action
		/// </summary>
		protected override void OnMouseEnter()
		{
			base.OnMouseEnter();
			UltraDayView dayView = this.DayView;

			// Only display the tooltip on mouse hover
			if ( dayView.ViewStyleResolved == ViewStyle.Office2007 )
				return;

			// Only display tooltip if the text doesn't fit
			if ( false == this.AppointmentTextFits && false == dayView.AppointmentResizeData.Resizing )
			{
				// The tooltip rectangle is clipped to the visible area when the text rectangle
				// extends past it.
				Rectangle rect = appointmentTextRect;
				Rectangle rectInsideBorders = this.ClipRect;

				if ( !rectInsideBorders.Contains( rect ) )
					rect = rectInsideBorders;

				dayView.DisplayAppointmentToolTip( this.Appointment, rect );
			}
		}

		#endregion //OnMouseEnter

		#region OnMouseLeave
		/// <summary>
		/// Processes the MouseLeave action
		/// </summary>
		protected override void OnMouseLeave()
		{
			base.OnMouseLeave();

			bool office2007 = this.DayView.ViewStyleResolved == ViewStyle.Office2007;

			// The tooltip is hidden whenever one may have been shown: on hover in Office2007, or
			// on enter when the text did not fit.
			if ( office2007 || false == this.AppointmentTextFits )
				this.DayView.HideAppointmentToolTip();
		}
		#endregion // OnMouseLeave

		#region OnMouseHover
		/// <summary>
		/// Processes the MouseHover action
		/// </summary>
		protected override void OnMouseHover()
		{
			base.OnMouseHover();

			UltraDayView dayView = this.DayView;

			if ( dayView.ViewStyleResolved != ViewStyle.Office2007 )
				return;

			Appointment appt = this.Appointment;
			Rectangle ttRect = new Rectangle( dayView.PointToClient(Control.MousePosition), Size.Empty );
			// The tooltip is placed one cursor height below the pointer, so the cursor does not
			// cover it.
			ttRect.Offset( 0, SystemInformation.CursorSize.Height );

			AppearanceData toolTipAppearanceData = new AppearanceData();
			AppearancePropFlags flags = AppearanceConstants.NoDataOrImageFlags;

			dayView.ResolveControlAppearanceHelper( ref toolTipAppearanceData, ref flags, dayView.ComponentRole as UltraDayViewRole );
			string toolTipText =  dayView.GetActivityToolTipTextOffice2007( appt, ref toolTipAppearanceData, ref ttRect );

			dayView.DisplayAppointmentToolTip( appt, toolTipText, ttRect );
		}

		/// <summary>
		/// Returns whether the element wants to receive a notification when the mouse hovers over it.
		/// </summary>
		protected override bool WantsMouseHoverNotification
		{
			get { return this.DayView.ViewStyleResolved == ViewStyle.Office2007; }
		}
		#endregion // OnMouseHover

		#region OnDoubleClick
		/// <summary>
		/// Called when the user clicks on this element with the mouse.
		/// Infrastructure.
		/// </summary>
		protected override void OnDoubleClick(bool adjustableArea)
		{
			OnDoubleClickHelper(adjustableArea, true);
		}

		internal void OnDoubleClickHelper(bool adjustableArea, bool verifyLastMouseButtonDown)
		{
			base.OnDoubleClick(adjustableArea);
			UltraDayView dayView = this.DayView;

			// When called from the accessibility default action, the button check is skipped.
			bool lastMouseDownButWasLeft = this.lastMouseDownButton == MouseButtons.Left || !verifyLastMouseButtonDown;

			// if enabled, display the appointment dialog
			if(dayView.AutoAppointmentDialog)
			{
				// Only display the dialog if the mouse down was with the left button
				if ( lastMouseDownButWasLeft )
				{
					// Any in-place edit is committed first. If it is still in progress afterwards,
					// the dialog is not opened.
					dayView.InPlaceApptEditManager.EndCurrentEdit( false, true );
					
					// Don't enter the dialog if an inplace edit is still in progress.
					if ( dayView.InPlaceApptEditManager.EditInProgress )
						return;

					// Don't display the dialog for the appointment that is being added
					// by clicking in the day view.
					if(this.Appointment == dayView.clickToAddAppointment)
						return;

					// Display the appointment dialog
					dayView.CalendarInfo.DisplayAppointmentDialog( this.Appointment );
				}
			}
		}
		#endregion // OnDoubleClick

		#region OnMouseDown
		/// <summary>
		/// Called when the user presses the mouse over this element
		/// </summary>
		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{			
			Appointment appt = this.Appointment;			

			if ( appt.Selected )
				this.DayView.LastSelectedActivityToReceiveMouseDown = appt;
			else
				this.DayView.LastSelectedActivityToReceiveMouseDown = null;

			// Determine if this element is being resized or moved
			if(this.PointInAdjustableArea(new Point(e.X, e.Y), out this.resizingFromBottom))
				this.operationIsResize = true;
			else
				this.operationIsResize = false;

			bool bRetVal = base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
			// The button is recorded after the base call. The double-click check reads it, so that
			// only left-button double-clicks open the dialog.
			this.lastMouseDownButton = e.Button;
			return bRetVal;
		}
		#endregion // OnMouseDown

		#region DrawBorders
		/// <summary>
		/// Draws an elements Border
		/// </summary>
		/// <param name="drawParams">Contains all pertinent data needed for drawing.</param>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			base.DrawBorders( ref drawParams );

			UltraDayView dayView = this.DayView;

			if ( dayView.ViewStyleResolved != ViewStyle.Office2007 )
				return;

			if ( this.DurationSpansLessThanOneTimeSlot )
			{
				Rectangle rect = this.Rect;

				// the process of drawing the borders is drawing the region
				if ( rect.Width > IrregularRegionIndentation * 2 )
				{
					float durationRatio = this.DurationRatio;

					AppearancePropFlags flags = AppearancePropFlags.BorderColor | AppearancePropFlags.BorderAlpha |
						AppearancePropFlags.AlphaLevel;
					AppearanceData appearance = new AppearanceData();

					this.InitAppearance( ref appearance, ref flags );

					if (appearance.BorderAlpha != Alpha.Transparent)
					{
						// An opaque border uses full alpha. Otherwise the appearance's AlphaLevel
						// is used, falling back to 255 when that is zero or less.
						short alphaLevel = appearance.BorderAlpha == Alpha.Opaque ? (short)255 : appearance.AlphaLevel > 0 ? appearance.AlphaLevel : (short)255;
						// brighten the 2007 border
						Color borderColor = DrawUtility.GetAlphaBlendColor( appearance.BorderColor, alphaLevel );

						// make sure the border pen gets disposed of.
						using ( Pen borderPen = new Pen( borderColor, this.Appointment.Selected ? 2 : 1 ) )
						{
							Rectangle upperRect = Rectangle.Empty;
							Rectangle lowerRectPrint = Rectangle.Empty;
							Rectangle indentedRectUpper = Rectangle.Empty;
							Rectangle indentedRectLower = Rectangle.Empty;

							// The out arguments here are in a different order from the call in
							// GetIrregularRegion, so the rectangle names at each call site refer
							// to different rectangles.
							GetIrregularRegionInfo( durationRatio, out indentedRectUpper, out upperRect, out lowerRectPrint, out indentedRectLower );

							Graphics graphics = drawParams.Graphics;

							Point upperLeft = Point.Empty;
							Point lowerRight = Point.Empty;


							// DRAW THE TOP LINE OF THE APPOINTMENT
							upperLeft = new Point( upperRect.Left, rect.Top );
							lowerRight = upperLeft;
							lowerRight.Offset( 0, upperRect.Height );
							graphics.DrawLine( borderPen, lowerRight, upperLeft );

							// DRAW THE LINE APPENDING THE TOP TO THE UPPER PORTION OF THE DEEP-SET CURVE
							upperLeft = new Point( upperRect.Left, upperRect.Bottom - 1 );
							lowerRight = upperLeft;
							lowerRight.Offset( IrregularRegionIndentation, 0 );
							graphics.DrawLine( borderPen, upperLeft, lowerRight );


							// DRAW THE BOTTOM LINE OF THE APPOINTMENT
							upperLeft = new Point( lowerRectPrint.Left, lowerRectPrint.Top );
							lowerRight = upperLeft;
							lowerRight.Offset( 0, lowerRectPrint.Height );
							graphics.DrawLine( borderPen, lowerRight, upperLeft );

							// When the lower indent rectangle is taller than one pixel, its outer
							// corner is drawn as a 90-degree arc starting at 90 degrees. Otherwise
							// a straight bottom line closes the shape.
							if ( indentedRectLower.Height > 1 )
							{
								// The smoothing mode is restored in finally so that anti-aliasing
								// does not carry over to other drawing that uses this Graphics.
								SmoothingMode oldSmoothingMode = graphics.SmoothingMode;

								try
								{
									graphics.SmoothingMode = SmoothingMode.AntiAlias;

									graphics.DrawArc( borderPen, indentedRectLower, 0x5A, 0x5A );
								}
								finally
								{
									graphics.SmoothingMode = oldSmoothingMode;
								}
							}
							else
							{
								// DRAW THE LINE APPENDING THE BOTTOM TO THE LOWER PORTION OF THE DEEP-SET CURVE
								upperLeft = new Point( lowerRectPrint.Left, lowerRectPrint.Bottom-1 );
								lowerRight = upperLeft;
								lowerRight.Offset( lowerRectPrint.Width, 0 );
								graphics.DrawLine( borderPen, lowerRight, upperLeft );
							}
						}
					}
				}
			}
		}
		#endregion //DrawBorders

		#region Cursor
		/// <summary>
		/// Gets or sets the cursor that will be displayed when the mouse pointer is over this UIElement and there are
		/// no other cursor-specific elements in between. May be null in which case the form's cursor will be used. Defaults to null.
		/// </summary>
		public override Cursor Cursor
		{
			get
			{
				// Return the default cursor depending on where the mouse is
				UltraDayView dayView = this.DayView;

				if(this.Appointment.LockedResolved)
					return base.Cursor;

				// Get the mouse position relative to the appointment
				Point mouseLoc = dayView.PointToClient(Cursor.Position);
				bool ignored = false;

				// Determine if the mouse is within the resize area of the appointment
				if(this.PointInAdjustableArea(mouseLoc, out ignored))
				{
					return Cursors.SizeNS;
				}

				// The colour-bar move cursor is not shown in Office2007, which has no colour bar.
				if ( PointInColorBar( mouseLoc ) && dayView.ViewStyleResolved != ViewStyle.Office2007 )
				{
					return Cursors.SizeAll;
				}

				// Return the default behavior
				return base.Cursor;
			}
		}
		#endregion //Cursor
		#region SelectableItem
		/// <summary>
		/// Returns the selectable item that this element represents.
		/// </summary>
		public override ISelectableItem SelectableItem
		{
			get
			{
				// During a resize, the selectable item is the time slot at the edge being dragged,
				// not the appointment. Probing 3 pixels inside the edge keeps the point within the
				// appointment's own slot.
				if(operationIsResize)
				{
					TimeSlotUIElement closestTimeSlot;
					UltraDayView dayView = this.DayView;

					// Get the time slot that the element is up against
					Rectangle rectInsideBorders = this.RectInsideBorders;

					if (this.resizingFromBottom)
						closestTimeSlot = dayView.TimeSlotNearestPoint(
							new Point(rectInsideBorders.X+3, rectInsideBorders.Bottom - 3), true);
					else
						closestTimeSlot = dayView.TimeSlotNearestPoint(
							new Point(rectInsideBorders.X+3, rectInsideBorders.Y + 3), true);

					// When no slot is near the edge, nothing is selected and the resize does not
					// start.
					if (closestTimeSlot == null)
						return null;

					dayView.AppointmentResizeData.StartResize(this.resizingFromBottom, 
						this.Appointment,
						closestTimeSlot.OverallPosition);

					// Write Day and DayUIElement for the selected appointment.
					//
					DayUIElement dayUIElement = this.GetAncestor(typeof(DayUIElement)) as DayUIElement;
					VisibleDay visibleDay = null == dayUIElement ? null : dayUIElement.VisibleDay;

					// create a new selectable time slot item
					return new SelectableTimeSlot(dayView, 
						closestTimeSlot.StartDateTime, 
						closestTimeSlot.EndDateTime,
						SelectableTimeSlotType.AppointmentResizing,
						closestTimeSlot.OverallPosition,
						this.Appointment.Owner,
						visibleDay);
				}
				
				return this.Appointment;
			}
		}
		#endregion //SelectableItem

		#region HelperFunctions

		#region GetVisibleApptAndSlotMinutes
		/// <summary>
		/// Works out, for the date of the parent element, the appointment's visible minutes and the
		/// minutes of the time slots it falls in. DurationRatio and DrawForeground use these
		/// values.
		/// </summary>
		private void GetVisibleApptAndSlotMinutes(out int slotMinutes, out int apptMinutes)
		{
			UltraDayView dayView = this.DayView;
			Appointment appt = this.Appointment;
			DateTime date = (DateTime)this.Parent.GetContext(typeof(DateTime));

			int startingTimeSlot = dayView.GetStartingTimeSlotIndexForAppointmentOnDate(appt, date);
		
			int endingTimeSlot = dayView.GetEndingTimeSlotIndexForAppointmentOnDate(appt, date);

			DateTime startDateTime = dayView.GetStartingDateTimeForAppointmentOnDay(appt, date);

			DateTime endDateTime = dayView.GetEndingDateTimeForAppointmentOnDay(appt, date);

			TimeSpan diff = endDateTime-startDateTime; 

			// Minutes are rounded to the nearest whole minute, so a zero-length appointment gives
			// 0, which DrawForeground draws as a pointer instead of a bar.
			apptMinutes = Convert.ToInt32(diff.TotalMinutes);
			// Slot minutes cover every slot the appointment touches on this date, inclusive at
			// both ends. For example, slots 4 to 6 at 30 minutes each give (6 - 4 + 1) * 30 = 90.
			slotMinutes = (endingTimeSlot - startingTimeSlot+1)*(int)dayView.TimeSlotInterval;

			// Appointments no longer than one interval are measured against a single slot, so the
			// ratio stays appointment minutes over interval minutes. For example, a 10-minute
			// appointment with a 30-minute interval gives a ratio of 10/30 = 0.33, whatever the
			// slot indexes say.
			if ( apptMinutes <= (int)dayView.TimeSlotInterval )
				slotMinutes = (int)dayView.TimeSlotInterval;

		}
		#endregion //GetVisibleApptAndSlotMinutes

		#region GetPixelOffsetIntoTimeSlot
		private int GetPixelOffsetIntoTimeSlot()
		{
			UltraDayView dayView = this.DayView;
			Appointment appt = this.Appointment;

			int slotIndex = dayView.TimeSlots.GetTimeSlotFromTime(appt.StartDateTime);

			// This rebuilds the slot's start time on the appointment's own date, so the
			// subtraction below gives only the minutes into the slot.
			DateTime TS = new DateTime(appt.StartDateTime.Year,
										appt.StartDateTime.Month,
										appt.StartDateTime.Day,
										dayView.TimeSlots[slotIndex].StartTime.Hour,
										dayView.TimeSlots[slotIndex].StartTime.Minute,
										0);

			TimeSpan offset = new TimeSpan(0);

			// The offset applies only on the day the appointment starts. On any later day the bar
			// starts at the top of the element.
			if (appt.StartDateTime.Date == (DateTime)this.Parent.GetContext(typeof(DateTime)))
				offset = appt.StartDateTime - TS;

			// The offset is converted to a fraction of one slot and then to pixels. For example,
			// an appointment starting 10 minutes into a 30-minute slot with a 24-pixel slot height
			// gives 10/30 * 24 = 8 pixels.
			float positionIntoSlot = (float)offset.TotalMinutes / (int)dayView.TimeSlotInterval;

			return Convert.ToInt32( positionIntoSlot * dayView.TimeSlotHeight);
		}
		#endregion //GetPixelOffsetIntoTimeSlot

		#region PointInAdjustableArea
		/// <summary>
		/// Returns false if the point is not within an area that can be adusted
		/// by mouse dragging.
		/// </summary>
		/// <param name="point">The location to check</param>
		/// <returns>False if the point is not within an area that can be adusted
		/// by mouse dragging</returns>
		public override bool PointInAdjustableArea(Point point)
		{
			bool pointInLowerAdjustableArea=false;
			return this.PointInAdjustableArea(point, out pointInLowerAdjustableArea);

		}

		private bool PointInAdjustableArea(Point mouseLoc, out bool pointInLowerAdjustableArea)
		{			
			// Locked appointments cannot be resized, and the out flag is cleared.
			if(this.Appointment == null || this.Appointment.LockedResolved)
			{
				pointInLowerAdjustableArea = false;
				return false;
			}

			Rectangle rectInsideBorders;

			rectInsideBorders = this.RectInsideBorders;
			Rectangle upperRect = rectInsideBorders;

			upperRect.X += TimeSlotUIElement.COLOR_BAR_WIDTH;
			upperRect.Width -= TimeSlotUIElement.COLOR_BAR_WIDTH;
			// Each resize band is 8 pixels high, centred on the top or bottom inner edge, from 4
			// pixels outside to 4 pixels inside. The colour bar column is left out.
			upperRect.Offset(0, -4);
			upperRect.Height = 8;

			Rectangle lowerRect = rectInsideBorders;
			lowerRect.X += TimeSlotUIElement.COLOR_BAR_WIDTH;
			lowerRect.Width -= TimeSlotUIElement.COLOR_BAR_WIDTH;
			lowerRect.Offset(0, lowerRect.Height - 4);

			lowerRect.Height = 8;

			pointInLowerAdjustableArea = lowerRect.Contains(mouseLoc);

			UltraDayView dv = this.DayView;

			// In Office2007, an edge only allows resizing if its border is drawn. This stops
			// resizing from a side that continues into another day.
			if ( null != dv && dv.ViewStyleResolved == ViewStyle.Office2007 )
			{
				Border3DSide renderedBorderSides = this.BorderSides;

				bool pointInUpperArea = upperRect.Contains( mouseLoc ) && 
					0 != ( (int)renderedBorderSides & (int)Border3DSide.Top );
				bool pointInLowerBorder = lowerRect.Contains( mouseLoc ) &&
					0 != ( (int)renderedBorderSides & (int)Border3DSide.Bottom );
				
				pointInLowerAdjustableArea = pointInLowerBorder;
				
				if ( !pointInUpperArea )
					return pointInLowerBorder;

				return true;
			}

			return upperRect.Contains(mouseLoc) || lowerRect.Contains(mouseLoc);
		}
		#endregion //PointInAdjustableArea

		#region GetAppointmentDisplayText
		/// <summary>
		/// Gets the string that will be displayed in the appointment.
		/// Either the Subject or the HeaderText
		/// </summary>
		/// <returns>The string that will be displayed in the appointment</returns>
		private string GetAppointmentDisplayText()
		{
			EmbeddableUIElementBase textElement = this.lastApptTextElement;
			
			if ( null == textElement )
				return string.Empty;

			object newValue = textElement.Owner.GetValue( textElement.OwnerContext ); 

			string appointmentDisplayText = string.Empty;

			if (null != textElement.Editor.DataFilter)
			{
				textElement.Editor.GetDataFilteredDestinationValue(newValue, ConversionDirection.DataTypeToEditor, textElement.Owner, textElement.OwnerContext);
				appointmentDisplayText = textElement.Editor.GetDataFilteredDestinationValue(newValue, ConversionDirection.EditorToDataType, textElement.Owner, textElement.OwnerContext) as string;
			}
			else
				appointmentDisplayText = textElement.Editor.DataValueToText( newValue, textElement.Owner, textElement.OwnerContext);

			return appointmentDisplayText;
		}
		#endregion // GetAppointmentDisplayText

		#region GetAppointmentTextRect
		/// <summary>
		/// Gets the last text rect that the element drew its subject on.
		/// </summary>
		private Rectangle GetAppointmentTextRect()
		{
			if ( null != this.lastApptTextElement )
				return this.lastApptTextElement.Rect;

			return Rectangle.Empty;
		}
		#endregion // GetAppointmentTextRect

		#region PointInColorBar

		internal bool PointInColorBar(Point point)
		{
			Rectangle rect = this.RectInsideBorders;
			rect.Width = LEFT_MARGIN;

			return rect.Contains(point);
		}

		#endregion // PointInColorBar

		#region PointInBodyArea

		internal bool PointInBodyArea(Point point)
		{
			Rectangle rect = this.RectInsideBorders;
			rect.X += LEFT_MARGIN;
			rect.Width -= LEFT_MARGIN;

			return rect.Contains(point);
		}

		#endregion // PointInBodyArea
		
		#endregion //HelperFunctions
		#endregion //Properties

		#region Internal Properties

		internal UltraDayView DayView
		{
			get	{ return (UltraDayView)this.Control; }
		}

		#region Appointment
		internal Appointment Appointment 
		{
			get	{ return (Appointment)this.PrimaryContext; } 
			set	{ this.PrimaryContext = value; } 
		}
		#endregion // Appointment

		#region AppointmentTextFits
		internal bool AppointmentTextFits
		{
			get
			{
				// The text is measured lazily, on the first request after each layout.
				if ( !this.wasTextMeasured )
				{
					string text = this.GetAppointmentDisplayText();
					this.MeasureAppointmentText( text, this.GetAppointmentTextRect() );
				}

				return this.appointmentTextFits;
			}
		}
		#endregion // AppointmentTextFits

        #region InPlaceEditorBounds

		internal Rectangle InPlaceEditorBounds
		{
			get
			{
				Point location = this.InPlaceEditorLocation;
				Size size = this.InPlaceEditorSize;
				
				return new Rectangle( location.X, location.Y, size.Width, size.Height );
			}
		}

        #endregion // InPlaceEditorBounds

        #region InPlaceEditorLocation

		internal Point InPlaceEditorLocation
		{
			get
			{
				Rectangle rectInsideBorders = this.RectInsideBorders;

				return new Point( rectInsideBorders.Left + TimeSlotUIElement.COLOR_BAR_WIDTH + 2,
								  rectInsideBorders.Y + 1 );
			}
		}

        #endregion // InPlaceEditorLocation

        #region InPlaceEditorSize

		internal Size InPlaceEditorSize
		{
			get
			{
				Rectangle rectInsideBorders = this.RectInsideBorders;

				return new Size( rectInsideBorders.Width - (TimeSlotUIElement.COLOR_BAR_WIDTH + 2),  
								 rectInsideBorders.Height - 1 );
			}
		}

        #endregion // InPlaceEditorSize
		#endregion // Internal Properties

		#region Public Overrides
        #region UIRole

		/// <summary>
		/// Overridden. Returns the <see cref="Infragistics.Win.AppStyling.UIRole"/> used by this element to provide appearance values.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				UltraScheduleControlBase control = this.Control as UltraScheduleControlBase;
				UltraScheduleControlRoleBase role = control != null ? control.ScheduleControlRole : null;

				return role.GetRole( ScheduleControlBaseApplicationStylingRole.ScheduleAppointment);
			}
		}

        #endregion // UIRole
		#region RectInsideBorders

		/// <summary>
		/// Gets the 'active' area of the element.
		/// </summary>
		public override Rectangle RectInsideBorders
		{
			get
			{
				UltraDayView dayView = this.DayView;
                
				if ( dayView.ViewStyleResolved == ViewStyle.Office2007 )
				{
					// we want the border to appear around the rounded region
					Rectangle baseRect = this.Rect;
					baseRect.Inflate( ScheduleDrawUtility.OFFICE2007_ROUNDED_CORNER_PADDING );

					// Appointments taller than one slot lose 2 pixels at the top and bottom.
					if ( UltraDayView.SpansMultipleTimeSlots( this.Appointment, dayView.TimeSlotInterval ) )
						baseRect.Inflate( 0, -2 );

					// A ratio below 1 moves the content right by the indentation, making room for
					// the indented left edge.
					if ( this.DurationRatio < 1 )
					{
						int indentation = IrregularRegionIndentation;

						baseRect.X += indentation;
						baseRect.Width -= indentation;
					}

					return baseRect;
				}

				return base.RectInsideBorders;
			}
		}

		#endregion // RectInsideBorders

        #region AccessibilityInstance

		/// <summary>
		/// The AccessibilityObject assigned to this element
		/// </summary>
		public override System.Windows.Forms.AccessibleObject AccessibilityInstance
		{
			get 
			{ 
				// The accessible object is built once and cached. Initialize clears it so that a
				// reused element describes its new appointment.
				if ( this.accessibleInstance == null )
				{
					AccessibleRole role = UltraDayView.DayViewAccessibleObject.AccessibleRole_AppointmentUIElement;

					Appointment appt = this.Appointment;
					Owner owner = appt.Owner;
					string details = owner != null ? string.Format(" [{0}]", owner.NameResolved) : string.Empty;
					string subject = appt.Subject;

					// Truncate subject to 64 characters.
					// 
					if ( subject.Length > 64 )
						subject = string.Format( "{0}...", subject.Substring( 0, 64 ) );

					DateTime start = appt.StartDateTime;
					DateTime end = appt.EndDateTime;

					// The date is shown only when the appointment spans more than one calendar
					// date. Otherwise the description shows times only.
					string dateTimeFormatString = start.Date != end.Date
						? string.Format("{0} {1}", System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern, AppointmentDialog.TimeFormatString)
						: AppointmentDialog.TimeFormatString;

					string text = Shared.SR.GetString( "AppointmentUIElementAccessibleObject_DisplayName" );
					string description = string.Format( "{0} '{1}': ({2} - {3}) {4}",
						text, subject,
						appt.StartDateTime.ToString(dateTimeFormatString),
						appt.EndDateTime.ToString(dateTimeFormatString),
						details );

					text = string.Format( "{0} '{1}'", Shared.SR.GetString( "AppointmentUIElementAccessibleObject_DisplayName" ), subject );

					this.accessibleInstance = new AppointmentUIElementAccessibleObject( this, role, text, description );
				}

				return this.accessibleInstance.AccessibleObject;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the element can provide its own accessibility instance.
		/// </summary>
		/// <seealso cref="AccessibilityInstance"/>
		/// <seealso cref="DefaultAccessibilityObject"/>
		public override bool IsAccessibleElement
		{
			get { return true; }
		}

        #endregion // AccessibilityInstance
		#endregion // Public Overrides

		#region AppointmentUIElementAccessibleObject Class
		internal class AppointmentUIElementAccessibleObject : UIElementAccessibleObject
		{
			private AppointmentUIElement appointmentElement = null;
		
			public AppointmentUIElementAccessibleObject( AppointmentUIElement appointmentElement, AccessibleRole role, string name, string description )
				: base( appointmentElement, role, name, description )
			{
				if ( appointmentElement == null )
					throw new ArgumentNullException("appointmentElement");

				this.appointmentElement = appointmentElement;
			}


			public override AccessibleObject GetChild( int index )
			{
				return null;
			}

			public override int GetChildCount()
			{
				return 0;
			}


			public override AccessibleObject GetFocused()
			{
				if ( ( this.State & AccessibleStates.Focused ) != AccessibleStates.Focused )
					return null;

				return this.AccessibleObject;
			}

			public override AccessibleObject GetSelected()
			{
				if ( ( this.State & AccessibleStates.Selected ) != AccessibleStates.Selected )
					return null;

				return this.AccessibleObject;
			}

			public override AccessibleObject Parent
			{
				get 
				{ 

					DayUIElement element = this.appointmentElement.GetAncestor( typeof( DayUIElement ) ) as DayUIElement;

					if ( element == null || element.AccessibilityInstance == null )
						return null;

					return element.AccessibilityInstance;
				}
			}

			public override void Select( AccessibleSelection flags )
			{
				UltraDayView view = this.appointmentElement.DayView;

				if ( view == null )
					return;

				UltraDayView.DayViewAccessibleObject.ProcessSelection( view, this.appointmentElement.Appointment, flags );
			}

			public override AccessibleStates State
			{
				get
				{
					AccessibleStates accState = AccessibleStates.None;
					UltraDayView view = this.appointmentElement.DayView;

					if ( view == null )
						return accState;

					Appointment appointment = this.appointmentElement.Appointment;
					bool locked = appointment.LockedResolved;
					
					accState |= AccessibleStates.Selectable;
					accState |= AccessibleStates.Focusable;

					if ( locked )
						accState |= AccessibleStates.Unavailable;
					else
						accState |= AccessibleStates.Moveable;

					if ( !appointment.VisibleResolved )
						accState |= AccessibleStates.Invisible;

					if ( appointment.Selected )
						accState |= AccessibleStates.Selected;

					Appointment focusableItem = view.GetFocusableItem( DayViewFocusableItem.Appointment ) as Appointment;
					if ( null != focusableItem && focusableItem == appointment )
					{
						accState |= AccessibleStates.Focused;
					}

					// An element with empty bounds is reported as offscreen.
					if ( this.Bounds.IsEmpty )
						accState |= AccessibleStates.Offscreen;

					return accState;
				}
			}

			public override AccessibleObject Navigate( AccessibleNavigation navdir )
			{
				UltraDayView view = this.appointmentElement.DayView;

				if ( view == null || view.UIElement == null )
					return null;

				UIElement dayElement = this.appointmentElement.GetAncestor( typeof( DayAreaUIElement ) ) as DayAreaUIElement;
				ArrayList appts = new ArrayList();
				UltraDayView.DayViewAccessibleObject.GetDescendantUIElements( 
					dayElement, typeof( AppointmentUIElement ), ref appts, true );

				UIElement targetElement = null;
				int apptIndex = -1;

				switch ( navdir )
				{
					case AccessibleNavigation.FirstChild:
					case AccessibleNavigation.LastChild:
						if ( appts != null )
						{
							// If the list is empty, Count - 1 is -1 and the index lookup throws.
							apptIndex = navdir == AccessibleNavigation.FirstChild ? 0 : appts.Count - 1;
							targetElement = appts[apptIndex] as AppointmentUIElement;
						}

						break;
					case AccessibleNavigation.Previous:
					case AccessibleNavigation.Next:
					case AccessibleNavigation.Left:
					case AccessibleNavigation.Right:
					case AccessibleNavigation.Up:
					case AccessibleNavigation.Down:
						if ( null != dayElement )
						{
							// Navigation moves through appointment elements in the order they are
							// found under the day area. It returns null at either end.
							int apptElementIndex = appts.IndexOf( this.appointmentElement );
							bool decrement = navdir == AccessibleNavigation.Previous ||
								navdir == AccessibleNavigation.Left || navdir == AccessibleNavigation.Up;

							apptIndex = decrement ? apptElementIndex-1 : apptElementIndex+1;

							if ( apptIndex >= 0 && apptIndex < appts.Count )
								targetElement = appts[apptIndex] as AppointmentUIElement;
						}

						break;
				}

				if ( null == targetElement )
					return null;

				return targetElement.AccessibilityInstance;
			}

			public override string DefaultAction
			{
				get
				{
					UltraDayView dayView = this.appointmentElement.DayView;

					if ( dayView != null && dayView.AutoAppointmentDialog )
					{
						// Return the "Double-click to open the Appointment dialog" if the DayView
						// auto appointment dialog is on.
						return Shared.SR.GetString( "WinScheduleAccessibleObject_DefaultAction_DoubleClick" );
					}

					// Otherwise return the default behavior
					return base.DefaultAction;
				}
			}

			public override void DoDefaultAction()
			{
				UltraDayView dayView = this.appointmentElement.DayView;

				if ( dayView != null && dayView.AutoAppointmentDialog )
				{
					// if the DayView has the AutoAppointmentDialog feature enabled, opent it when the default action is executed
					this.Select( AccessibleSelection.TakeSelection | AccessibleSelection.TakeFocus );
					this.appointmentElement.OnDoubleClickHelper( false, false );
				}
			}
		}
		#endregion //AppointmentUIElementAccessibleObject Class
	}
}
