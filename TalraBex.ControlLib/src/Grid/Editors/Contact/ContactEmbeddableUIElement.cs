using System.Drawing;

using System.ComponentModel;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;


using System.Windows.Forms;
namespace TalraBex.ControlLib.Grid.Editors.Contact
{
    /// <summary>
    /// Grid cell element for the contact editor: places an edit area in the cell, with an optional
    /// image beside it, and turns left clicks into entering edit mode.
    /// </summary>
    public class ContactEmbeddableUIElement : EmbeddableUIElementBase
    {
        // !!!! CONSTRUCTORS !!! //

        //__________________________________________________________________________________
        public ContactEmbeddableUIElement(UIElement parentElement,
                                   EmbeddableEditorOwnerBase owner,
                                   EmbeddableEditorBase editor,
                                   object ownerContext,
                                   bool includeEditElements,
                                   bool reserveSpaceForEditElements,
                                   bool drawOuterBorders,
                                   bool isToolTip)
            : base(parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip)
        {

            Utils.Trace.Trace.Write(TalraBex.Utils.Trace.eTraceLevel.eEntry, "Entry: ContactEmbeddableUIElement.ContactEmbeddableUIElement()");

            Utils.Trace.Trace.Write(TalraBex.Utils.Trace.eTraceLevel.eEntry, "Exit : ContactEmbeddableUIElement.ContactEmbeddableUIElement()");
        }

        // !!! PROTECTED METHODS !!! //

        //__________________________________________________________________________________
        protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            Utils.Trace.Trace.Write(TalraBex.Utils.Trace.eTraceLevel.eEntry, "Entry: ContactEmbeddableUIElement.OnMouseDown()");

            // grab the position of the user's mouse.
            EmbeddableMouseDownEventArgs mouseDownArgs = new EmbeddableMouseDownEventArgs(this, false, e, false, false);

            // find out if the control is disabled.
            bool isDisabled = ((Owner != null) && (!Owner.IsEnabled(OwnerContext)));
            bool isDesignMode = ((Owner != null) && Owner.DesignMode);

            // Disallow any mouse activity out if the control is disabled, or in the designer.
            if (isDisabled || isDesignMode)
            {
                // pop-out.
                return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
            }

            // check if the user has parsed an event out to check for MouseDown.
            this.RaiseMouseDownEvent(mouseDownArgs);

            // Captured straight after the event is raised, so handlers get their say before any
            // edit-mode logic runs; it is the value returned for non-left buttons.
            bool handled = mouseDownArgs.EatMessage;

            //check if the user has pressed left click.
            if (e.Button == MouseButtons.Left)
            {
                // Cast without a null check; the left-click path assumes the editor is always a
                // ContactEditor and will throw on the first dereference otherwise.
                ContactEditor editor = Editor as ContactEditor;

                // give the user the option to enter edit mode.
                if ((!IsInEditMode) && Owner.EnterEditModeOnClick(OwnerContext))
                {
                    // public void EnterEditMode(EmbeddableUIElementBase uiElement)
                    // activate the edit mode.
                    // - sets the state to enter edit mode and opens a cell (a ui element) for edit. (moves from display mode to edit mode)
                    editor.EnterEditMode(this);

                    // if the editor is now in edit mode, but the component list doesn't have the focus, then we need to shift to the ComboEditor.
                    // (Focused means an object has the focus: The control needs the (logical) focus and the window that contains it also needs the input
                    // focus (it's a window parent is also focused).
                    // check if Editor (embedded), ContactComboEditor (Infragistics.Win.UtlraWinEditors.UltraComboEditor) has focus.
                    if (IsInEditMode && !editor.ContactComboEditor.Focused)
                    {
                        // current the editor has an "edit" mode embedded as a seperate element.  This "edit" mode does not have the focus. (although it may appear to)
                        // the "edit" mode should be brought into focus.
                        Control activeControl = Owner.GetControl(OwnerContext);

                        // If focus cannot be moved to the owning control, edit mode is left again,
                        // so the cell never stays in edit mode without focus.
                        if (activeControl != null)
                        {
                            // bring the control containing the editor into focus. (bring the "edit" mode into focus).
                            if (activeControl.Focus() == false)
                            {
                                // exit edit mode
                                editor.ExitEditMode(true, true);
                            }
                        }
                    }
                } // end if

                // Reached whether or not edit mode was just entered; the result is EatMessage
                // either way, the check only ends early while editing.
                if (mouseDownArgs.EmbeddableElement.IsInEditMode)
                {
                    return mouseDownArgs.EatMessage;
                }
            }
            else
            {
                Utils.Trace.Trace.Write(TalraBex.Utils.Trace.eTraceLevel.eEntry, "Exit : ContactEmbeddableUIElement.OnMouseDown()");
                return handled;
            }

            return mouseDownArgs.EatMessage;
        } // end OnMouseDown

        //__________________________________________________________________________________
        internal bool InternalOnMouseDown(MouseEventArgs e,
                                          bool adjustableArea,
                                          ref UIElement captureMouseForElement)
        {
            // Gives other classes in the assembly the base mouse-down behaviour, bypassing the
            // edit-mode handling above.
            return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
        } // end InternalOnMouseDown

        //__________________________________________________________________________________
        protected override void PositionChildElements()
        {
            // The edit area is reused from the previous layout when present, so its state survives
            // a repositioning; the collection is rebuilt on every call.
            Utils.Trace.Trace.Write(TalraBex.Utils.Trace.eTraceLevel.eEntry, "Entry: ContactEmbeddableUIElement.PositionChildElements()");

            // declare a temporary child element collection, preserving the existing collection until we are finished with it.. and i quote from msdn!! 
            UIElementsCollection oldElements = childElementsCollection;

            // clear out the existing element collection, in order to create a new collection of elements.. and i quote again!! 
            childElementsCollection = null;

            // retrieve a rectangle that is inside the boundaries of the embeddable user interface.
            System.Drawing.Rectangle workRect = this.RectInsideBorders;

            // at this point we need to set our "edit area" for the display of the edit screen.
            // - remember!!! EDIT AREA DOES NOT TAKE INTO ACCOUNT BORDERS!
            // - find the EditAreaUIElement from the oldChildElements collection.
            ContactEditAreaUIElement editAreaElement = UIElement.ExtractExistingElement(oldElements,
                                                                                typeof(ContactEditAreaUIElement),
                                                                                true) as ContactEditAreaUIElement;
            // check the EditAreaUIElement that has been returned.
            if (editAreaElement != null)
            {
                // public void Initialise( UIElement parent ) 
                // if pre-existing element, then call Initialise override.
                // this is a function of the element to reinitialise after its parent has been repositioned.
                editAreaElement.Initialise(this);
            }
            else
            {
                // this is the original creation of the EditAreaUIElement; constructor takes a parent UIElement; this being the embedded area.
                editAreaElement = new ContactEditAreaUIElement(this);
            }

            // obtain the ImageUIElement.
            AppearanceData imageAppData = new AppearanceData();
            // Only image and alignment are resolved, since those are all the layout needs.
            AppearancePropFlags imageAppFlags = AppearancePropFlags.Image |
                                                AppearancePropFlags.ImageHAlign |
                                                AppearancePropFlags.ImageVAlign;

            // appearance data for the image in the combo
            Owner.ResolveAppearance(OwnerContext, ref imageAppData, ref imageAppFlags);
            // setup the image, if appropriate (if relevant appearance data was returned).
            ImageUIElement imageElement = null;

            // With no image, the edit area takes the whole inner rectangle and no image element is
            // added.
            if (imageAppData.Image != null)
            {
                // retrieves the current ImageList used.
                ImageList imageList = Owner.GetImageList(OwnerContext);

                //  return the image as specified by the appearance.. uses the previously retrieved ImageList.
                Image image = imageAppData.GetImage(imageList);

                // obtain the size of the image.. in case we need to remove it from the text area for display.
                // virtual bool GetSizeOfImages( object context, out System.Drawing.Size images );
                // returns the size of the image as specified in the SizeOfImages that is setable in the grids ImageList.
                System.Drawing.Size imageSize = System.Drawing.Size.Empty;
                // When the owner reports no image size, 16 by 16 is assumed, so layout still
                // reserves space.
                if (!Owner.GetSizeOfImages(OwnerContext, out imageSize))
                {
                    imageSize = new Size(16, 16);   // default size;
                }

                // the image size is required to reserve space on the rows in grid.input array.
                // Simply a rectangle representing the width and height of the image around 0,0
                System.Drawing.Rectangle imageRect = workRect;
                // The image rectangle starts at the work area's top-left corner; width and height
                // come from the image size, not the image itself.
                imageRect.Width = imageSize.Width;
                imageRect.Height = imageSize.Height;

                // Despite the name, this is true for a horizontally centred image. Only then does
                // vertical alignment take height from the edit area, since a centred image would
                // otherwise overlap the text.
                bool isImageValignCenter = (imageAppData.ImageHAlign == Infragistics.Win.HAlign.Center);
                VAlign valign = imageAppData.ImageVAlign;

                // set the position of the image.
                switch (imageAppData.ImageHAlign)       // there are only four options (local, both hand sides, center).
                {       // allow for the image taking the left most portion of the display.
                    // Left and Default put the image at the left edge; the edit area shifts right
                    // by its width. For a 100-wide work area and a 16-wide image, the edit area is
                    // X+16, width 84.
                    case HAlign.Default:
                    case HAlign.Left:
                        // make sure the workRect represents the available room without the image!!!
                        workRect.X += imageSize.Width;  // skip over the image.
                        workRect.Width -= imageSize.Width;
                        break;

                    // allow for the image on the rhs of the display.
                    case HAlign.Right:
                        // remember the workRect needs to represent the working area!!
                        // make sure the workRect represents the available room without the image!!!
                        workRect.Width -= imageSize.Width;
                        // adjust the rectangle to the bounds of the parent edit button
                        imageRect.X = workRect.Right;
                        break;

                    // Centred horizontally but width is not taken from the edit area; vertical
                    // alignment below handles the space. E.g. width 100, image 16: X += 50 - 8 =
                    // 42.
                    case HAlign.Center:

                        imageRect.X += workRect.Width / 2;
                        imageRect.X -= imageRect.Width / 2;
                        break;

                } // end switch image absolute

                // set the relative values accordingly. adjust the work area and the image rect. accordingly.
                switch (imageAppData.ImageVAlign)
                {
                    // if the image is above or below veritcally whilst also centered align (the veritcal center wouldn't be syncronised with the edit area), then we should adjust.
                    case VAlign.Default:
                    // Top keeps the image's starting Y; only a centred image pushes the edit area
                    // down beneath it.
                    case VAlign.Top:
                        if (isImageValignCenter)
                        {
                            // remember the workRect needs to represent the working area!!
                            // make sure the workRect represents the available room without the image!!!
                            workRect.Y += imageSize.Height;
                            workRect.Height -= imageSize.Height;
                        }
                        break;

                    // The image sits on the bottom edge; the edit area only shrinks when the image
                    // is centred.
                    case VAlign.Bottom:
                        imageRect.Y = workRect.Bottom - imageSize.Height;
                        if (isImageValignCenter)
                        {
                            // remember the workRect needs to represent the working area!!
                            // make sure the workRect represents the available room without the image!!!
                            workRect.Height -= imageSize.Height;
                        }
                        break;

                    // Middle never shrinks the edit area, so a centred, middle image draws over
                    // it.
                    case VAlign.Middle:
                        imageRect.Y += workRect.Height / 2;
                        imageRect.Y -= imageRect.Height / 2;
                        break;
                } // end switch image absolute

                // create the ImageUIElement.
                // public ImageUIElement(UIElement parentElement, Image image)
                imageElement = new ImageUIElement(this, image);

                // set the image rectangle.
                imageElement.Rect = imageRect;

            } // end if imageAppData.Image != null

            // initialise the displayable area for the element.. i.e. the editable area.
            editAreaElement.Rect = workRect;

            // add the element to the element collection.   
            // editAreaElement will become the embedded are.. the editable area.
            ChildElements.Add(editAreaElement);

            // also add the image ui element where appropriate
            if (imageElement != null)
            {
                // Added after the edit area, so it comes later in the child collection.
                ChildElements.Add(imageElement);
            }

            // finished, report the operation is complete.
            Utils.Trace.Trace.Write(TalraBex.Utils.Trace.eTraceLevel.eEntry, "Exit : ContactEmbeddableUIElement.PositionChildElements()");

        } // end PositionChildElements

        //!!! PROPERTIES !!! //
        //__________________________________________________________________________________
        internal ContactEditor ContactEditor
        {
            get
            {
                return Editor as ContactEditor;
            }
        }
        //__________________________________________________________________________________
        internal System.Drawing.Rectangle EditArea
        {
            get
            {
                // Searches all descendants; empty when no layout has created the edit area yet.
                ContactEditAreaUIElement childElement = GetDescendant(typeof(ContactEditAreaUIElement)) as ContactEditAreaUIElement;

                if (childElement == null)
                {
                    return System.Drawing.Rectangle.Empty;
                }

                return childElement.Rect;
            } // end Get
        } // end EditArea
    } // end class ContactEmbeddableUIElement
} // end namespace
