/*
 * Draws the value of an activity-group grid cell and forwards mouse-down clicks to the embeddable
 * element that owns it. All of its work goes through that one element, so Initialise must run
 * before any mouse or paint call. When the cell is not being edited, DrawForeground sizes the
 * renderer combo to the area and gives it the editor's font. It fills the combo only when there is
 * a value, then paints the combo's background. If the value is a SubActivityGroup, it then draws
 * it with an ActivityGroupRenderer, using the grid's font and either the selected-row colours or
 * the cell's own colours.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Infragistics;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

using TalraBex.Utils.Trace;
using TalraBex.Common;
using TalraBex.DataModel.Objects;
using TalraBex.ConfigLibrary;

namespace TalraBex.ControlLib.Grid.Editors.ActivityGroup
{
    public class ActivityGroupEditAreaUIElement : UIElement
    {
        /// <summary>
        /// The owning embeddable element, which supplies the cell value, edit state, context
        /// lookups and mouse handling; it stays null until Initialise sets it.
        /// </summary>
        ActivityGroupEmbeddableUIElement mActivityGroupEmbeddableUIElement;
		
        public ActivityGroupEditAreaUIElement(ActivityGroupEmbeddableUIElement xiActivityGroupEmbeddableUIElement) : base()
		{
            Trace.Write(eTraceLevel.FUNCTIONAL, "Entry: ActivityGroupEditAreaUIElement");
			
            // Initialise our variables
			//
			Initialise(xiActivityGroupEmbeddableUIElement);

            Trace.Write(eTraceLevel.FUNCTIONAL, "Exit:  ActivityGroupEditAreaUIElement");
		}
		
		/// <summary>
		/// Only replaces the stored reference, so it can be called again to point this element at a
		/// different embeddable element.
		/// </summary>
		public void Initialise(ActivityGroupEmbeddableUIElement xiActivityGroupEmbeddableUIElement)
		{
            Trace.Write(eTraceLevel.FUNCTIONAL, "Entry: ActivityGroupEditAreaUIElement.Initialise()");

            mActivityGroupEmbeddableUIElement = xiActivityGroupEmbeddableUIElement;

            Trace.Write(eTraceLevel.FUNCTIONAL, "Exit:  ActivityGroupEditAreaUIElement.Initialise()");
		}
		
		public UIElement Context 
		{
			// Null when no embeddable element is set, or when its owner context is not a
			// UIElement.
			get { return mActivityGroupEmbeddableUIElement != null ? mActivityGroupEmbeddableUIElement.OwnerContext as UIElement : null; }
		}
                
        /// <summary>
        /// The embeddable element's result decides whether the click counts as handled, and the
        /// capture reference is passed through so it can choose which element captures the mouse.
        /// </summary>
        protected override bool OnMouseDown(MouseEventArgs e, bool xiAdjustableArea, ref UIElement xiCaptureMouseForElement)
		{
			Trace.Write(eTraceLevel.FUNCTIONAL, "Entry: ActivityGroupEditAreaUIElement.OnMouseDown()");

			Trace.Write(eTraceLevel.FUNCTIONAL, "Exit : ActivityGroupEditAreaUIElement.OnMouseDown()");

            // Call the embeddable element
            return mActivityGroupEmbeddableUIElement.InternalOnMouseDown(e, xiAdjustableArea, ref xiCaptureMouseForElement);
		}

        protected override void DrawForeground(ref UIElementDrawParams xiDrawParams)
		{
            Trace.Write(eTraceLevel.FUNCTIONAL, "Entry: ActivityGroupEditAreaUIElement.DrawForeground()");

            ActivityGroupEmbeddableUIElement lElement = (ActivityGroupEmbeddableUIElement)this.mActivityGroupEmbeddableUIElement;

            // Nothing is painted while the embeddable element reports edit mode; in that case the
            // method returns before the exit trace is written.
            if (lElement.IsInEditMode)
            {
                return;
            }

			Rectangle lRectInsideBorders = RectInsideBorders;
			Rectangle lClipRect = this.ClipRect;

            ActivityGroupComboEditor lActivityGroupDisplay = lElement.ActivityGroupEditor.ActivityGroupRenderer as ActivityGroupComboEditor;
            ActivityGroupComboEditor lActivityGroupEditor = lElement.ActivityGroupEditor.ActivityGroupComboEditor as ActivityGroupComboEditor;

            lActivityGroupDisplay.Size = new Size(lRectInsideBorders.Width, lRectInsideBorders.Height);

            // Reset the fonts
            //
            lActivityGroupDisplay.Font = lActivityGroupEditor.Font;

            // Null and DBNull are both treated as no value: the combo is not populated, and
            // because neither is a SubActivityGroup only the background gets painted.
            object lValue = lElement.Owner.GetValue(lElement.OwnerContext);

            if (lValue != null && lValue != System.DBNull.Value)
            {
                lActivityGroupDisplay.PopulateComboBox();
            }

            lActivityGroupDisplay.InternalInvokePaintBackground(xiDrawParams.Graphics, lRectInsideBorders);

            // Looked up through the embeddable element's context; the cell gives the row's
            // selection state and the unselected colours.
            UltraGridCell lContext = (UltraGridCell)lElement.GetContext(typeof(UltraGridCell));
            UltraGrid lGrid = (UltraGrid)lElement.GetContext(typeof(UltraGrid));

            Font lFont;

            // With a grid, its layout font is rebuilt from FontData; each style flag counts only
            // when it is exactly DefaultableBoolean.True. For example, Bold = Default and Italic =
            // True give a non-bold italic font.
            if (lGrid != null)
            {
                FontData lFontData = lGrid.DisplayLayout.Appearance.FontData;

                // Get the font for the object
                //
                lFont = FontHelper.FontFromProperties(lFontData.Name, lFontData.SizeInPoints,
                                                      lFontData.Bold == DefaultableBoolean.True,
                                                      lFontData.Italic == DefaultableBoolean.True,
                                                      lFontData.Underline == DefaultableBoolean.True,
                                                      lFontData.Strikeout == DefaultableBoolean.True);
            }
            else
            {
                // Without a grid, the configured default font name and size are used and no style
                // flags are set.
                lFont = new Font(CustomSettings.Font.DefaultFontName, CustomSettings.Font.DefaultFontSize);
            }

            if (lValue is SubActivityGroup)
            {
                ActivityGroupRenderer lRenderer;
                
                // Override the colours if the object is selected
                //
                if (lGrid != null && lContext.Row.Selected)
                {
                    lRenderer = new ActivityGroupRenderer((SubActivityGroup)lValue,
                                                          lFont,
                                                          lGrid.DisplayLayout.Override.SelectedRowAppearance.BackColor,
                                                          lGrid.DisplayLayout.Override.SelectedRowAppearance.ForeColor,
                                                          lElement.IsToolTip);
                }
                else
                {
                    lRenderer = new ActivityGroupRenderer((SubActivityGroup)lValue,
                                                          lFont,
                                                          lContext.Appearance.BackColor,
                                                          lContext.Appearance.ForeColor,
                                                          lElement.IsToolTip);
                }

                Rectangle lRectInItem = lRectInsideBorders;
                lRenderer.Render(xiDrawParams.Graphics, lRectInItem);
            }


            Trace.Write(eTraceLevel.FUNCTIONAL, "Exit:  ActivityGroupEditAreaUIElement.DrawForeground()");
        }

        /// <summary>
        /// Overridden without calling the base, so the base back-colour fill never runs; the
        /// background comes from the combo paint in DrawForeground.
        /// </summary>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			Trace.Write(eTraceLevel.FUNCTIONAL, "Entry: ActivityGroupEditAreaUIElement.DrawBackColor()");

			Trace.Write(eTraceLevel.FUNCTIONAL, "Exit : ActivityGroupEditAreaUIElement.DrawBackColor()");
		}
    }
}
