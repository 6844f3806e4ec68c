using Infragistics.Shared;
using Infragistics.Win;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.Text;
namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	#region SingleDayAppointmentSubjectUIElement Class 

	/// <summary>
	/// Represents an UltraMonthViewSingle <see cref="Appointment"/> Subject UIElement.
	/// </summary>
	/// <remarks>
	/// <p class="body">
	/// An Activity UIElement contains a ScheduleActivitySubjectUIElement that contains UIElements for drawing the subject, location, 
	/// respective images and edit controls.
	/// </p>
	/// </remarks>
	public class SingleDayAppointmentSubjectUIElement : UIElement 
	{
		// Constructor
		/// <summary>
		/// Creates a new instance of SingleDayAppointmentSubjectUIElement.
		/// </summary>
		/// <param name="parent">The parent element.</param>
		public SingleDayAppointmentSubjectUIElement( UIElement parent ) : base( parent )
		{
			
		}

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
			// get the old elements list before we erase the list
			UIElementsCollection oldElements = this.ChildElements;

			// erase the previous child element collection
			if ( null != childElementsCollection )
			{
				// The collection is dropped rather than cleared, so the old children stay in
				// oldElements and the editor element can be pulled back out and reused.
				this.childElementsCollection = null;
			}
		
			
			// add the child elements
			this.AddChildUIElements( oldElements );
		}		

		#region OnMouseEnter 
			

		/// <summary>
		/// Called when the mouse enters this element.
		/// </summary>
		protected override void OnMouseEnter()
		{
			// This element must sit under a SingleDayAppointmentUIElement.
			SingleDayAppointmentUIElement element = this.GetAncestor(typeof(SingleDayAppointmentUIElement)) as SingleDayAppointmentUIElement;
			if ( element.ShouldDisplayTooltip )
			{
				UltraMonthViewSingleBase control = this.Control as UltraMonthViewSingleBase;
            
				// The Office2007 view style never shows this tooltip.
				if ( control.ViewStyleResolved != Infragistics.Win.UltraWinSchedule.ViewStyle.Office2007 )
				{
					StringBuilder toolTipText = new StringBuilder (256);
					toolTipText.Append( element.GetTimeRangeDisplayString(true));
					toolTipText.Append(" ");
					toolTipText.Append(UltraScheduleControlBase.GetAppointmentToolTipText(element.Appointment, false));
					control.toolTip.ToolTipText = toolTipText.ToString();

					Rectangle rect = element.Rect;
					// The tooltip is positioned in screen coordinates, so the element's client
					// position is converted first. Only the width is widened to the minimum
					// tooltip width.
					Point location = control.PointToScreen(new Point(rect.X, rect.Y));
					rect.Width = UltraScheduleControlBase.MINIMUM_ACTIVITY_TOOLTIP_WIDTH;
					rect.X = location.X;
					rect.Y = location.Y;
					control.toolTip.Show(rect);
				}
			}

			base.OnMouseEnter();
		}

		#endregion // OnMouseEnter 

		#region OnMouseLeave 

		/// <summary>
		/// Called when the mouse leaves this element.
		/// </summary>
		protected override void OnMouseLeave()
		{
			// The tooltip is hidden on every leave, whichever element showed it.
			UltraMonthViewSingleBase control = this.Control as UltraMonthViewSingleBase;
			
			if ( control != null )
			{
				if (control.toolTip != null)
				{
					control.toolTip.Hide();
				}
			}
			
			base.OnMouseLeave();
		}

		#endregion // OnMouseLeave 

		#region AddChildUIElements
		
		/// <summary>
		/// Adds and Draws all the child elements for this ui element.
		/// </summary>
		/// <param name="oldElements">The UIElements collection that contains old elements.</param>
		private void AddChildUIElements( UIElementsCollection oldElements )
		{
			// These are direct casts, so the control must be an UltraMonthViewSingleBase and the
			// parent a SingleDayAppointmentUIElement.
			UltraMonthViewSingleBase scheduleControl = (UltraMonthViewSingleBase)this.Control;

			SingleDayAppointmentUIElement element = (SingleDayAppointmentUIElement)this.Parent;

			// subject and location
			string locationString = "";
			// Only the first line of each field is used. For example, subject "Lunch" with
			// location "Cafe" gives "Lunch (Cafe)". An empty location adds nothing.
			if ( element.Appointment.Location.Length > 0 )
				locationString = " (" + UltraScheduleControlBase.GetFirstLineOfString( element.Appointment.Location) + ")";
			string subjectAndLocation = UltraScheduleControlBase.GetFirstLineOfString( element.Appointment.Subject) + locationString;
			
			// get the appearance of the appointment, so that we can draw the image
			AppearanceData appData = new AppearanceData();
			// The resolve call may clear flags as it satisfies them, so requestedProps is not
			// reused after it.
			AppearancePropFlags requestedProps = AppearancePropFlags.ForeColor | AppearancePropFlags.Image | 
				AppearancePropFlags.ImageHAlign | AppearancePropFlags.ImageVAlign | AppearancePropFlags.FontData;

			scheduleControl.ResolveAppointmentAppearance( element.Appointment, ref appData, ref requestedProps );

			ImageUIElement imageElement = null;

			// if the image was set on the schedule, draw the image to the left of the appointment.
			if( appData.HasPropertyBeenSet( AppearancePropFlags.Image ) )
			{
				Image image = (Image)appData.Image;
				if( image != null )
					imageElement = new ImageUIElement( this, image );
				
				// add the image element first.
				this.ChildElements.Add( imageElement );

				scheduleControl.AlignImageUIElement(
					imageElement,
					scheduleControl.ConvertHAlignVAlignToContentAlignment( 
					appData.ImageHAlign,
					appData.ImageVAlign ) );
			}
			
			// resolve the font 
			Font fontToUse = scheduleControl.Font;
			Font fontToDispose = null;
			if ( appData.HasFontData )
			{
				fontToDispose = appData.CreateFont( scheduleControl.Font );

				if ( fontToDispose != null )
					fontToUse = fontToDispose;
			}

			Appointment appointment = element.Appointment;

			IEditableActivity activity = (IEditableActivity)appointment;
			EmbeddableEditorBase editor = scheduleControl.EditorInfoProvider.GetEditor( activity );
			// An existing embeddable element of the editor's type is reused from the old children,
			// so the editor keeps its state across layout passes.
			EmbeddableUIElementBase editorElement = (EmbeddableUIElementBase)UIElement.ExtractExistingElement( 
				oldElements, editor.GetEmbeddableElementType(), true );

			bool includeEditElements = scheduleControl.ShouldIncludeEditElements(appointment);
			
			EmbeddableUIElementBase newEditorElement = scheduleControl.EditorInfoProvider.GetEditor( appointment ).GetEmbeddableElement( this,
				scheduleControl.EmbeddableEditorOwner, appointment, includeEditElements, false, false, false, editorElement );
			
			// set the text UI element rect
			// use the RectInsideBorders since border UI elements are pushed down 
			//			to the individual activity elements
			Rectangle textSizingRect = this.RectInsideBorders;

			// Without an image the editor fills the whole area. With an image, the image's width
			// is removed from the side it is aligned to. A centred image leaves the text rect
			// unchanged.
			if ( imageElement == null )
				newEditorElement.Rect = textSizingRect;
			else
			{
				int textLeft = textSizingRect.Left;
				int textTop = textSizingRect.Top;
				int width = textSizingRect.Width;
				int height = textSizingRect.Height;

				if ( appData.ImageHAlign == HAlign.Left )
				{
					textLeft += imageElement.Rect.Width;
					width -= imageElement.Rect.Width;
				}
				else if ( appData.ImageHAlign == HAlign.Right )
					width -= imageElement.Rect.Width;

				newEditorElement.Rect = new Rectangle( textLeft, textTop, width, height );
			}

			// A 1 pixel inset at top and bottom. For example, Top 10 and Height 20 become Top 11
			// and Height 18.
			newEditorElement.Rect = new Rectangle( newEditorElement.Rect.Left, newEditorElement.Rect.Top + 1, newEditorElement.Rect.Width, newEditorElement.Rect.Height - 2 );

			// The editor's rect has just changed, so its children are rebuilt against the new
			// size.
			newEditorElement.DirtyChildElements(true);
			newEditorElement.VerifyChildElements(true);

			this.ChildElements.Add( newEditorElement );

            if (scheduleControl.ShowSymbolCharacters)
            {
                SymbolCharactersUIElement symbolCharactersElement = new SymbolCharactersUIElement(this, appointment);
                Size symbolCharactersSize = symbolCharactersElement.GetSize();
                if (!symbolCharactersSize.IsEmpty)
                {
                    // This centres the symbols vertically. For example, Top 10, Height 20 and
                    // symbol height 12 give 10 + 10 - 6 = 14.
                    int top = (textSizingRect.Top + (textSizingRect.Height / 2)) - (symbolCharactersSize.Height / 2);

                    symbolCharactersElement.Rect = new Rectangle(textSizingRect.Left, top, symbolCharactersSize.Width, symbolCharactersSize.Height);
                    this.ChildElements.Add(symbolCharactersElement);
                }
                // The editor is shifted right by the symbol width. When the size is empty the
                // width is 0 and nothing moves.
                newEditorElement.Rect = new Rectangle(newEditorElement.Rect.Left + symbolCharactersSize.Width, newEditorElement.Rect.Top, newEditorElement.Rect.Width - symbolCharactersSize.Width, newEditorElement.Rect.Height);
            }
			// Only a font created here is disposed. The control's own font is never disposed.
			if (null != fontToDispose)
				fontToDispose.Dispose();
		}
		#endregion // AddChildUIElements
	}
	#endregion // SingleDayAppointmentSubjectUIElement Class
}
