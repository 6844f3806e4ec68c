using System;
using System.Windows.Forms; 
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using TalraBex.DataModel.Objects;
using TalraBex.Utils;
using TalraBex.Common;
using TalraBex.ConfigLibrary;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Grid.Editors.Contact
{
	#region Class ContactEditAreaUIElement

    /// <summary>
    /// UI element for contact editing area 
    /// </summary>
    public class ContactEditAreaUIElement : UIElement
    {
		#region Fields

        /// <summary>
        /// Reference to the contact visible ui element
        /// </summary>
        ContactEmbeddableUIElement mContactEmbeddableUIElement = null;

		#endregion //Fields

		#region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xiContactEmbeddableUIElement"></param>
        public ContactEditAreaUIElement(ContactEmbeddableUIElement xiContactEmbeddableUIElement) : base()            
        {
			Trace.Write(eTraceLevel.VERBOSE, "Entry: ContactEditAreaUIElement");

            Initialise(xiContactEmbeddableUIElement);

			Trace.Write(eTraceLevel.VERBOSE, "Exit:  ContactEditAreaUIElement");
		}

        /// <summary>
        /// Initialise
        /// </summary>
        /// <param name="xiContactEmbeddableUIElement"></param>
        public void Initialise(ContactEmbeddableUIElement xiContactEmbeddableUIElement)
        {
			Trace.Write(eTraceLevel.VERBOSE, "Entry: ContactEditAreaUIElement.Initialise()");

            mContactEmbeddableUIElement = xiContactEmbeddableUIElement;

			Trace.Write(eTraceLevel.VERBOSE, "Exit:  ContactEditAreaUIElement.Initialise()");
		}

		#endregion //Constructors

		#region Properties

		#region Public

        /// <summary>
        /// Return the context
        /// </summary>
        public UIElement Context
        {
            get
            {
                // Null is returned when there is no owning embeddable element or it has no owner
                // context; a context that is not a UIElement also gives null.
                if (mContactEmbeddableUIElement != null && 
                    mContactEmbeddableUIElement.OwnerContext != null)
                {
                    return mContactEmbeddableUIElement.OwnerContext as UIElement;
                }
                
                return null;
            }
        }
		
		#endregion //Public
		
		#region Private And Protected

		#endregion //Private And Protected

		#endregion //Properties

		#region Methods
		
		#region Public

		#endregion //Public
		
		#region Private And Protected

        /// <summary>
        /// Handles the mouse down event.
        /// </summary>
        /// <param name="e"></param>
        /// <param name="adjustableArea"></param>
        /// <param name="captureMouseForElement"></param>
        /// <returns></returns>        
		protected override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, bool xiAdjustableArea, ref UIElement xiCaptureMouseForElement)
		{
			// Mouse down handling is passed on to the owning embeddable element; the element
			// passed in at construction must not be null.
			Trace.Write(eTraceLevel.VERBOSE, "Entry: ContactEditAreaUIElement.OnMouseDown()");

			Trace.Write(eTraceLevel.VERBOSE, "Exit : ContactEditAreaUIElement.OnMouseDown()");

            // Delegate to parent embeddable ui element
            return mContactEmbeddableUIElement.InternalOnMouseDown(e, xiAdjustableArea, ref xiCaptureMouseForElement);
		}

        /// <summary>
        /// Invoked when this piece of the embeddable element needs to draw itself.
        /// </summary>
        /// <param name="xiDrawParams">UIElementDrawParams containing the UI Element draw related variables</param>
        protected override void DrawForeground(ref UIElementDrawParams xiDrawParams)
        {
            Trace.Write(eTraceLevel.VERBOSE, "Entry: ContactEditAreaUIElement.DrawForeground()");

            // Get the contact UI Element
            ContactEmbeddableUIElement embeddable = mContactEmbeddableUIElement;

            // While the cell is in edit mode the live combo editor paints the cell, so nothing is
            // drawn here; the trace exit line is skipped on this early return.
            if (embeddable.IsInEditMode)
            {
                return;
            }

            Rectangle drawArea = this.RectInsideBorders;
            ContactComboEditor comboRenderer = embeddable.ContactEditor.ContactRenderer;
            ContactComboEditor comboEditor = embeddable.ContactEditor.ContactComboEditor;

            // The renderer combo is sized to the area inside the borders on every paint so its
            // background fills the cell exactly, and it takes the live editor's font so display
            // and edit mode match.
            comboRenderer.Size = new Size(drawArea.Width, drawArea.Height);
            comboRenderer.Font = comboEditor.Font;

            // The cell value is read through the owner for the current context; it may be null or
            // DBNull when the cell holds no contact.
            object cacheitem = embeddable.Owner.GetValue(embeddable.OwnerContext);

            // The renderer's list is populated only for a real value, so empty cells never
            // populate it.
            if (cacheitem != null && cacheitem != System.DBNull.Value)
            {
                comboRenderer.PopulateComboBox();
            }

            // The combo background is painted before the contact text so the text lands on top of
            // it.
            comboRenderer.InternalInvokePaintBackground(xiDrawParams.Graphics, drawArea);

            UltraGridCell cell = (UltraGridCell)embeddable.GetContext(typeof(UltraGridCell));
            UltraGrid grid = (UltraGrid)embeddable.GetContext(typeof(UltraGrid));

            Font drawFont; 

            // The grid's layout font is used when a grid is found, so the contact text matches the
            // other cells; otherwise the configured default font name and size apply.
            if (grid != null)
            {
                FontData fd = grid.DisplayLayout.Appearance.FontData;
                drawFont = FontHelper.FontFromProperties(fd.Name, fd.SizeInPoints, fd.Bold == DefaultableBoolean.True, fd.Italic == DefaultableBoolean.True, fd.Underline == DefaultableBoolean.True, fd.Strikeout == DefaultableBoolean.True);
            }
            else
            {
                drawFont = new System.Drawing.Font(CustomSettings.Font.DefaultFontName, CustomSettings.Font.DefaultFontSize);
            }

            // Only Contact values are rendered; any other non-null value leaves just the combo
            // background painted.
            if (cacheitem is TalraBex.DataModel.Objects.Contact)
            {
                ContactRenderer renderer;
              
                // A selected row takes the grid's selected-row colours instead of the cell's own,
                // so the contact stays in step with the row highlight; with no grid found the
                // cell's own colours apply. The cell is dereferenced here without a null check, so
                // a Contact value means a cell context is assumed.
                if (grid != null && cell.Row.Selected)
                {
                    renderer = new ContactRenderer((TalraBex.DataModel.Objects.Contact)cacheitem, drawFont, grid.DisplayLayout.Override.SelectedRowAppearance.BackColor, grid.DisplayLayout.Override.SelectedRowAppearance.ForeColor, embeddable.IsToolTip);
                }
                else
                {
                    renderer = new ContactRenderer((TalraBex.DataModel.Objects.Contact)cacheitem, drawFont, cell.Appearance.BackColor, cell.Appearance.ForeColor, embeddable.IsToolTip);
                }

                Rectangle bounds = drawArea;              
                
                // The contact is drawn in the full area inside the borders, the same rectangle
                // used to size the renderer combo.
                renderer.Render(xiDrawParams.Graphics, bounds);
            }

            Trace.Write(eTraceLevel.VERBOSE, "Exit:  ContactEditAreaUIElement.DrawForeground()");
        }

        /// <summary>
        /// Override not to draw backcolor, use the backcolor of the control.
        /// </summary>
        /// <param name="drawParams"></param>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            // The base back colour is deliberately not drawn, so the hosting control's back colour
            // shows through.
            Trace.Write(eTraceLevel.VERBOSE, "Entry: ContactEditAreaUIElement.DrawBackColor()");

            Trace.Write(eTraceLevel.VERBOSE, "Exit : ContactEditAreaUIElement.DrawBackColor()");
        }

		#endregion //Private And Protected	
	
		#endregion //Methods
	}

	#endregion //Class ContactEditAreaUIElement
}
