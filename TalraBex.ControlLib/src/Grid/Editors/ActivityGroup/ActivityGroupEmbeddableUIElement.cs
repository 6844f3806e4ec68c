/// <summary>
/// Embeddable ElementUI for the ActivityGroup Editor 
/// </summary>
#region Using Statements

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using TalraBex.Utils.Trace;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.Controller;
using TalraBex.Common.Exceptions;
using TalraBex.Common;


#endregion

namespace TalraBex.ControlLib.Grid.Editors.ActivityGroup
{
	/// <summary>
	/// Embeddable UI element for the ActivityGroup Editor Control
	/// </summary>
	public class ActivityGroupEmbeddableUIElement : Infragistics.Win.EmbeddableUIElementBase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ActivityGroupEmbeddableUIElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip)
			:
			base(parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip)
		{
			Trace.Write(eTraceLevel.INFORMATION, "Entry: ActivityGroupEmbeddableUIElement.ActivityGroupEmbeddableUIElement()");
			Trace.Write(eTraceLevel.INFORMATION, "Exit : ActivityGroupEmbeddableUIElement.ActivityGroupEmbeddableUIElement()");
		}


		/// <summary>
		/// Invoked when the mouse is depressed.
		/// </summary>
		/// <param name="e">MouseEventArgs</param>
		/// <param name="adjustableArea">A boolean that indicates whether the mouse is over a border that will resize</param>
		/// <param name="captureMouseForElement">A reference to a UIElement that should receive the captured mouse notifications.</param>
		/// <returns>Whether the message should not be processed anymore or not</returns>
		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			Trace.Write(eTraceLevel.INFORMATION, "Entry: ActivityGroupEmbeddableUIElement.OnMouseDown()");

			// A disabled or design-time owner returns before the event below is raised.
			bool eatMessage = false;

			// Raise Mouse Down event
			EmbeddableMouseDownEventArgs mouseEventArgs =
				new EmbeddableMouseDownEventArgs(this, false, (MouseEventArgs)e, false, false);

			// Are we enabled? or Designing?
			if (
				(Owner != null && Owner.IsEnabled(OwnerContext) == false) ||
				(Owner != null && Owner.DesignMode == true))
			{
				// No.
				return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
			}

			// Raise mouse down event
			RaiseMouseDownEvent(mouseEventArgs);

			// Remember whether the message has been handled
			eatMessage = mouseEventArgs.EatMessage;

			// Check if this is a left click
			if (e.Button == MouseButtons.Left)
			{
				ActivityGroupEditor editor = (ActivityGroupEditor)Editor;

				// Enter edit mode?
				if (IsInEditMode == false && Owner.EnterEditModeOnClick(OwnerContext))
				{
					// EnterEditMode can be declined, so IsInEditMode is checked again afterwards.
					editor.EnterEditMode(this);

					// Check if we actually entered edit mode and if we are not already focused on the editor
					if ((IsInEditMode) && (editor.ActivityGroupComboEditor.Focused == false))
					{
						// Get owner control
						Control control = Owner.GetControl(OwnerContext);

						// Attempt to give editor focus
						if ((control != null) && (control.Focus() == false))
						{
							// Private combo cant get focus - just exit edit mode !!!
							editor.ExitEditMode(true, true);
						}
					}
				}

				// The left-click path returns the event's flag directly and skips the exit trace.
				return mouseEventArgs.EatMessage;
			}
			Trace.Write(eTraceLevel.INFORMATION, "Exit : ActivityGroupEmbeddableUIElement.OnMouseDown()");

			return eatMessage;
		}

		/// <summary>
		/// Calls the OnMouseDown method. This is provided so that the editor can convert the coordinates for sub elements when it
		/// is in edit mode.
		/// </summary>
		/// <param name="e">MouseEventArgs</param>
		/// <param name="adjustableArea">Boolean whether the area is resizable</param>
		/// <param name="captureMouseForElement">UIelement that should receive all mouse events.</param>
		/// <returns></returns>
		internal bool InternalOnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			// This skips the override above, so no event is raised and no edit mode is entered.
			return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
		}

		/// <summary>
		/// Sets the rectangles for child elements
		/// </summary>
		protected override void PositionChildElements()
		{
			Trace.Write(eTraceLevel.INFORMATION, "Entry: ActivityGroupEmbeddableUIElement.PositionChildElements()");

			// Get rid of old elements
			UIElementsCollection lastChildElements = this.childElementsCollection;
			// The old children are detached first so ExtractExistingElement can reuse the edit
			// area from them.
			this.childElementsCollection = null;

			// Get area of element
			Rectangle remainingRect = this.RectInsideBorders;

			// Get edit area - try to recycle old element
			ActivityGroupEditAreaUIElement editElement =
				(ActivityGroupEditAreaUIElement)ActivityGroupEmbeddableUIElement.ExtractExistingElement(lastChildElements, typeof(ActivityGroupEditAreaUIElement), true);

			// Ensure editor points to correct element
			if (editElement != null)
			{
				// A recycled edit area is re-pointed at this element, since it may belong to an
				// earlier layout.
				editElement.Initialise(this);
			}
			else
			{
				// Create a new one
				editElement = new ActivityGroupEditAreaUIElement(this);
			}

			// Check for an image
			AppearanceData imgAppearanceData = new AppearanceData();
			AppearancePropFlags imgFlags =
				AppearancePropFlags.Image |
				AppearancePropFlags.ImageHAlign |
				AppearancePropFlags.ImageVAlign;

			// Fill in appearance properties needed to determine alignment for the image
			this.Owner.ResolveAppearance(this.OwnerContext, ref imgAppearanceData, ref imgFlags);

			// Default no image
			ImageUIElement imgElement = null;

			// If the user has specified an image see if we need to add it - GetImage returns null if not
			if (imgAppearanceData.Image != null)
			{
				System.Windows.Forms.ImageList imageList = this.Owner.GetImageList(this.OwnerContext);

				System.Drawing.Image image = imgAppearanceData.GetImage(imageList);

				Size imgSize = System.Drawing.Size.Empty;

				// If we have an image list then we want the size of the images in it
				if (this.Owner.GetSizeOfImages(this.OwnerContext, out imgSize) == false)
				{
					// With no image-list size from the owner, a 16 by 16 image box is assumed.
					imgSize = new Size(16, 16);
				}

				// Store where the rect should be - will be reduced by image size later
				Rectangle rect = remainingRect;

				rect.Width = imgSize.Width;
				rect.Height = imgSize.Height;

				bool bCenter = imgAppearanceData.ImageHAlign == HAlign.Center;

				switch (imgAppearanceData.ImageHAlign)
				{
					case HAlign.Default:
					case HAlign.Left:
						// A left or default image shifts the edit area right by the image width,
						// e.g. a 100-wide cell with a 16-wide image leaves 84 starting at X+16.
						remainingRect.X += imgSize.Width;
						remainingRect.Width -= imgSize.Width;
						break;

					case HAlign.Right:
						// A right image shrinks the edit area and sits just past its new right
						// edge.
						remainingRect.Width -= imgSize.Width;
						rect.X = remainingRect.Right;
						break;

					case HAlign.Center:
						// A centred image overlaps the edit area horizontally, e.g. width 100 and
						// image 16 give X+42.
						rect.X += remainingRect.Width / 2;
						rect.X -= rect.Width / 2;
						break;
				}
				switch (imgAppearanceData.ImageVAlign)
				{
					case VAlign.Default:
					case VAlign.Top:
						// Only a horizontally centred image takes vertical space; a left or right
						// image shares the edit area's height.
						if (bCenter)
						{
							remainingRect.Y += imgSize.Height;
							remainingRect.Height -= imgSize.Height;
						}
						break;

					case VAlign.Bottom:
						// A bottom image is aligned to the bottom edge before any height is
						// removed.
						rect.Y = remainingRect.Bottom - imgSize.Height;
						if (bCenter)
						{
							remainingRect.Height -= imgSize.Height;
						}
						break;

					case VAlign.Middle:
						// A middle image is centred vertically and takes no space from the edit
						// area.
						rect.Y += remainingRect.Height / 2;
						rect.Y -= rect.Height / 2;
						break;
				}

				// Create a new element with the image
				imgElement = new ImageUIElement(this, image);

				// Add position info to the element
				imgElement.Rect = rect;
			}

			// Add edit area to element
			editElement.Rect = remainingRect;
			// The edit area is added before the image, so the image is the later child in the
			// collection.
			this.ChildElements.Add(editElement);

			// Add image to element if it exists
			if (imgElement != null)
			{
				this.ChildElements.Add(imgElement);
			}

			Trace.Write(eTraceLevel.INFORMATION, "Exit : ActivityGroupEmbeddableUIElement.PositionChildElements()");
		}

		/// <summary>
		/// ActivityGroup editor that generated this element
		/// </summary>
		internal ActivityGroupEditor ActivityGroupEditor
		{
			get
			{
				return this.Editor as ActivityGroupEditor;
			}
		}

		/// <summary>
		/// Returns the current editing Area
		/// </summary>
		internal Rectangle EditArea
		{
			get
			{
				ActivityGroupEditAreaUIElement editArea = this.GetDescendant(typeof(ActivityGroupEditAreaUIElement)) as ActivityGroupEditAreaUIElement;

				if (editArea == null)
				{
					// An empty rectangle means the layout has not yet created an edit area.
					return Rectangle.Empty;
				}

				return editArea.Rect;
			}
		}
	}
}
