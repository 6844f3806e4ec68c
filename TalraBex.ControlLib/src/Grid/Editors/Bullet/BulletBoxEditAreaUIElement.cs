/*
 * Paints the bullets held in a grid cell when the cell is not being edited, and hands mouse-down
 * on to the owning embeddable element. DrawForeground reads the owner's value and loads it into a
 * renderer box shared through the editor. It then picks back and text colours from the row's
 * selection state and the grid layout. Last, it hands that box to a new BulletBoxRenderer to draw
 * within the cell rectangle. The owning element must be set, through the constructor or
 * Initialise, before any drawing or mouse call, since both use it without a null check.
 */
using System;

using System.Windows.Forms;

using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using System.Drawing;
using TalraBex.Utils.Trace;
using TalraBex.DataModel.Collections;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;

namespace TalraBex.ControlLib.Grid.Editors.Bullet
{
    public class BulletBoxEditAreaUIElement : UIElement
    {
        #region Member Variables
        /// <summary>
        /// Owner that supplies the edit state, the cell value, the contexts and the shared renderer
        /// and editor boxes.
        /// </summary>
        private BulletEditorEmbeddableUIElement mBulletEditorEmbeddableUIElement = null;
        private bool mCrossOutForCompletedEvents = false;
        /// <summary>
        /// When set, bullet text is painted in the grid's fore colour (selected or default) through
        /// OverrideFontColour.
        /// </summary>
        private bool mIgnoreBulletColour = false;
        #endregion

        #region Constructors
        public BulletBoxEditAreaUIElement(BulletEditorEmbeddableUIElement xiBulletEditorEmbeddableUIElement, bool xiIgnoreBulletColour)
        {
            Utils.Trace.Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: BulletBoxEditAreaUIElement");
            Initialise(xiBulletEditorEmbeddableUIElement);
            mIgnoreBulletColour = xiIgnoreBulletColour;
            Utils.Trace.Trace.Write(eTraceLevel.METHOD_ENTRY, "Exit:  BulletBoxEditAreaUIElement");
        }

        public void Initialise(BulletEditorEmbeddableUIElement xiBulletEditorEmbeddableUIElement)
        {
            Utils.Trace.Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: BulletBoxEditAreaUIElement.Initialise()");
            mBulletEditorEmbeddableUIElement = xiBulletEditorEmbeddableUIElement;
            Utils.Trace.Trace.Write(eTraceLevel.METHOD_ENTRY, "Exit:  BulletBoxEditAreaUIElement.Initialise()");
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gives null when there is no owner, no owner context, or a context that is not a
        /// UIElement.
        /// </summary>
        public UIElement Context
        {
            get
            {
                if (mBulletEditorEmbeddableUIElement != null && mBulletEditorEmbeddableUIElement.OwnerContext != null)
                {
                    return mBulletEditorEmbeddableUIElement.OwnerContext as UIElement;
                }

                return null;
            }
        }
        #endregion

        #region Mouse functions
        /// <summary>
        /// Mouse-down is delegated entirely to the owner, which decides mouse capture and the
        /// result.
        /// </summary>
        protected override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, bool xiAdjustableArea, ref Infragistics.Win.UIElement xiCaptureMouseForElement)
        {
            Utils.Trace.Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: BulletBoxEditAreaUIElement.OnMouseDown()");
            Utils.Trace.Trace.Write(eTraceLevel.METHOD_ENTRY, "Exit : BulletBoxEditAreaUIElement.OnMouseDown()");
            return mBulletEditorEmbeddableUIElement.InternalOnMouseDown(e, xiAdjustableArea, ref xiCaptureMouseForElement);
        }
        #endregion

        #region Properties
        public bool CrossOutForCompletedEvents
        {
            get { return mCrossOutForCompletedEvents; }
            set { mCrossOutForCompletedEvents = value; }
        }
        #endregion

        #region Drawing Functions
        protected override void DrawForeground(ref Infragistics.Win.UIElementDrawParams xiDrawParams)
        {
            Utils.Trace.Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: BulletBoxEditAreaUIElement.DrawForeground()");

            BulletEditorEmbeddableUIElement lElement = mBulletEditorEmbeddableUIElement;
            // In edit mode nothing is painted here, and this early return also skips the exit
            // trace.
            if (lElement.IsInEditMode)
            {
                return;
            }

            Rectangle lRect = this.RectInsideBorders;

            //Set width as per cell width, accounting for borders
            CellUIElement lCellUIElement = this.Context as CellUIElement;
            if (lCellUIElement != null)
            {
                // Width is taken from the whole cell minus one pixel per side, e.g. a 120-pixel
                // cell gives 118.
                lRect.Width = lCellUIElement.Cell.Width - 2;
            }

            Rectangle lCliRect = this.ClipRect;

            EmbeddableBulletBox lRenderer = lElement.BulletEditor.BulletBoxRenderer;
            EmbeddableBulletBox lEditor = lElement.BulletEditor.BulletBoxEditor;

            // The renderer box is shared by every cell the editor paints, so its size and font are
            // reset on each draw.
            lRenderer.Size = new Size(lRect.Width, lRect.Height);
            lRenderer.Font = lEditor.Font;

            object lGetContextUsingType;
            lGetContextUsingType = lElement.GetContext(typeof(UltraGridCell));
            // The element is expected to sit within a grid cell and a grid; both contexts are read
            // below.
            UltraGridCell lCell = (UltraGridCell)lGetContextUsingType;
            // Selected rows take the grid's selected-row back colour, and also its fore colour
            // when bullet colours are ignored.
            if (lCell.Row.Selected)
            {
                lGetContextUsingType = lElement.GetContext(typeof(UltraGrid));
                UltraGrid lGrid = (UltraGrid)lGetContextUsingType;
                lRenderer.BackColor = lGrid.DisplayLayout.Override.SelectedRowAppearance.BackColor;
                if (mIgnoreBulletColour)
                {
                    lRenderer.OverrideFontColour = lGrid.DisplayLayout.Override.SelectedRowAppearance.ForeColor;
                }
            }
            else
            {
                // Unselected rows keep the cell's own back colour, and ignored bullet colours fall
                // back to the grid's default fore colour.
                lRenderer.BackColor = lCell.Appearance.BackColor;
                lGetContextUsingType = lElement.GetContext(typeof(UltraGrid));
                UltraGrid lGrid = (UltraGrid)lGetContextUsingType;
                if (mIgnoreBulletColour)
                {
                    lRenderer.OverrideFontColour = lGrid.DisplayLayout.Appearance.ForeColor;
                }
            }

            // A BulletCollection adds each bullet in order, a single Bullet adds one, and any
            // other non-null value leaves the renderer empty but still laid out.
            object lValue = lElement.Owner.GetValue(lElement.OwnerContext);
            // A null or DBNull value clears the shared renderer to empty.
            if (lValue != null && lValue != System.DBNull.Value)
            {
                // Clearing first stops bullets from the previously painted cell from staying in
                // the shared renderer.
                lRenderer.ClearBulletData();
                if (lValue is BulletCollection)
                {
                    foreach (IBulletRO lBullet in (BulletCollection)lValue)
                    {
                        lRenderer.AddBulletData(lBullet);
                    }
                }
                else if (lValue is TalraBex.DataModel.Objects.Bullet)
                {
                    lRenderer.AddBulletData((TalraBex.DataModel.Objects.Bullet)lValue);
                }

                // Layout is rebuilt after the data changes and before any painting.
                lRenderer.CreateLayout();
            }
            else
            {
                lRenderer.ClearBulletData();
                lRenderer.CreateLayout();
            }

            // The background is painted first so the bullets drawn next sit on top of it.
            lRenderer.InternalInvokePaintBackground(xiDrawParams.Graphics, lRect);
            {
                // A new BulletBoxRenderer is made on each paint and takes the cross-out flag
                // current at that moment.
                BulletBoxRenderer lBulletBoxRenderer = new BulletBoxRenderer(lRenderer);
                lBulletBoxRenderer.CrossOutForCompletedEvents = mCrossOutForCompletedEvents;

                Rectangle lDrawRect = lRect;
                lBulletBoxRenderer.Render(xiDrawParams.Graphics, lDrawRect);
                Utils.Trace.Trace.Write(eTraceLevel.METHOD_ENTRY, "Exit:  BulletBoxEditAreaUIElement.DrawForeground()");
            }
        }

        /// <summary>
        /// Draws nothing, leaving the background to the renderer call in DrawForeground.
        /// </summary>
        protected override void DrawBackColor(ref Infragistics.Win.UIElementDrawParams drawParams)
        {
            Utils.Trace.Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: BulletBoxEditAreaUIElement.DrawBackColor()");
            Utils.Trace.Trace.Write(eTraceLevel.METHOD_ENTRY, "Exit : BulletBoxEditAreaUIElement.DrawBackColor()");
        }
        #endregion
    }
}
