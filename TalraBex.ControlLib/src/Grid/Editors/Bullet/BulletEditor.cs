using System;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using TalraBex.ControlLib.BulletBox;
using TalraBex.ControlLib.Events;
using TalraBex.Controller;
using TalraBex.DataModel;

using TalraBex.DataModel.Objects;
using TalraBex.Common;
using TalraBex.Common.Exceptions;     
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.Utils.Trace;
using Font = System.Drawing.Font;        
using TalraBex.ConfigLibrary;
using Color = System.Drawing.Color;
using FontStyle = System.Drawing.FontStyle;
using Rectangle = System.Drawing.Rectangle;
using Point = System.Drawing.Point;

namespace TalraBex.ControlLib.Grid.Editors.Bullet
{
    using Bullet = TalraBex.DataModel.Objects.Bullet;

    /// <summary>
    /// Provides edit and display capability for bullet objects for the UltraGrid
    /// </summary>
    public class BulletEditor : EmbeddableEditorBase
    {
        /// <summary>
        /// The BulletControl object used to edit the Bullet data type
        /// </summary>
        private EmbeddableBulletBox mBulletBoxEditor;

        /// <summary>
        /// The Bullet Control object used to draw the cell for a bullet data type when not being edited
        /// </summary>
        private EmbeddableBulletBox mBulletBoxRenderer;

        /// <summary>
        /// The current Bullet in the ultragrid cell
        /// </summary>
        private Bullet mBulletData;

        /// <summary>
        /// An over-ride for the bullet font e.g. BulletGanttRow may want to change the text size
        /// </summary>
        protected Font mOverrideFont;
        
        /// <summary>
        /// The bulletbox should draw without certain indicators e.g. Actual/Plan for row or change
        /// </summary>
        protected bool mPaginationMode;

        /// <summary>
        /// Whether the bullet colour is ignored when drawing
        /// </summary>
        private bool mIgnoreBulletColour;

        /// <summary>
        /// Creates a bullet editor
        /// </summary>
        /// <param name="xiIgnoreBulletColour"></param>
        public BulletEditor(bool xiIgnoreBulletColour)
        {
            // The colour flag is fixed at construction and passed on to every element and clone.
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: BulletEditor.BulletEditor()");           
            mIgnoreBulletColour = xiIgnoreBulletColour;
            Trace.Write(eTraceLevel.METHOD_EXIT, "Exit : BulletEditor.BulletEditor()");
        }

        /// <param name="xiDefaultOwner"></param>
        /// <param name="xiIgnoreBulletColour"></param>
        public BulletEditor(EmbeddableEditorOwnerBase xiDefaultOwner, bool xiIgnoreBulletColour)
            : base(xiDefaultOwner)
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: BulletEditor.BulletEditor()");
            mIgnoreBulletColour = xiIgnoreBulletColour;
            Trace.Write(eTraceLevel.METHOD_EXIT, "Exit : BulletEditor.BulletEditor()");
        }

        /// <summary>
        /// The CompleteItem button can be clicked while the bullet editor is running,
        /// so this event allows external objects to react to it.
        /// </summary>
        public EventHandler OnCompleteItem;
        /// <summary>
        /// The event is raised only when a handler is attached. Its sender is this editor.
        /// </summary>
        public void RaiseCompleteItem()
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: RaiseCompleteItem .BulletEditor()");
            if (OnCompleteItem != null)
                OnCompleteItem(this, new EventArgs());
            Trace.Write(eTraceLevel.METHOD_EXIT, "Exit: RaiseCompleteItem .BulletEditor()");
        }

        /// <summary>
        /// The BulletEditor allows focus.
        /// </summary>
        public override bool CanFocus
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Does the Bullet Editor have focus?
        /// </summary>
        public override bool Focused
        {
            get
            {
                // Outside edit mode the editor box is not shown, so the editor never reports
                // focus.
                if(!IsInEditMode)
                    return false;

                return BulletBoxEditor.Focused;
            }
        }

        /// <summary>
        /// The BulletEditor allows focus.
        /// </summary>
        public override bool Focus()
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: BulletEditor.Focus()");

            // Focus fails, returning false, when not editing or when the box cannot take focus.
            if (!IsInEditMode || !BulletBoxEditor.CanFocus)
                return false;

            // A hidden control cannot take focus in Windows Forms, so the box is shown first.
            if (!BulletBoxEditor.Visible)
                BulletBoxEditor.Show();

            Trace.Write(eTraceLevel.METHOD_EXIT, "Exit : BulletEditor.Focus()");
            return BulletBoxEditor.Focus();
        }

        /// <summary>
        /// This BulletEditor can edit only bullet objects.
        /// </summary>
        /// <param name="xiType">The type we're asking if we can edit</param>
        /// <returns></returns>
        public override bool CanEditType(Type xiType)
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: BulletEditor.CanEditType()");
            Trace.Write(eTraceLevel.METHOD_EXIT, "Exit : BulletEditor.CanEditType()");

            return xiType == typeof(Bullet);
        }


        /// <summary>
        /// This BulletEditor can render only bullet objects.
        /// </summary>
        /// <param name="xiType">The type we're asking if we can render</param>
        /// <returns></returns>
        public override bool CanRenderType(Type xiType)
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: BulletEditor.CanRenderType()");
            Trace.Write(eTraceLevel.METHOD_EXIT, "Exit : BulletEditor.CanRenderType()");

            return xiType == typeof(Bullet);
        }

        /// <summary>
        /// returns a new BulletEditorEmbeddableUIElement
        /// </summary>
        /// <param name="xiParentElement"></param>
        /// <param name="xiOwner"></param>
        /// <param name="xiOwnerContext"></param>
        /// <param name="xiIncludeEditElements"></param>
        /// <param name="xiReserveSpaceForEditElements"></param>
        /// <param name="xiDrawOuterBorders"></param>
        /// <param name="xiIsToolTip"></param>
        /// <param name="xiPreviousElement"></param>
        /// <returns></returns>
        public override EmbeddableUIElementBase GetEmbeddableElement(UIElement xiParentElement, EmbeddableEditorOwnerBase xiOwner, object xiOwnerContext, bool xiIncludeEditElements, bool xiReserveSpaceForEditElements, bool xiDrawOuterBorders, bool xiIsToolTip, EmbeddableUIElementBase xiPreviousElement)
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: BulletEditor.GetEmbeddableElement()");

            BulletEditorEmbeddableUIElement lo_UIElement = null;
            // A previous element is reused only if it is exactly this element type. Subclasses do
            // not match.
            if (xiPreviousElement != null && xiPreviousElement.GetType() == typeof(BulletEditorEmbeddableUIElement))
            {
                lo_UIElement = xiPreviousElement as BulletEditorEmbeddableUIElement;
            }


            //If the cell is in edit mode the element is not recreated.
            if (xiPreviousElement != null && ElementBeingEdited == xiPreviousElement)
            {
                xiPreviousElement.Initialize(xiOwner, this, xiOwnerContext, xiIncludeEditElements, xiReserveSpaceForEditElements, xiDrawOuterBorders, xiIsToolTip);
                Trace.Write(eTraceLevel.METHOD_EXIT, "Exit:  BulletEditor.GetEmbeddableElement()");
                if (xiPreviousElement is BulletEditorEmbeddableUIElement)
                    ((BulletEditorEmbeddableUIElement) xiPreviousElement).CrossOutForCompletedEvents = mCrossOutForCompletedEvents;
                return xiPreviousElement;
            }

            //Re-use the BulletEditorEmbeddableUIElement as it is in the right parent and is of the correct type
            if (lo_UIElement != null && lo_UIElement.Parent == xiParentElement)
            {
                if (xiPreviousElement is BulletEditorEmbeddableUIElement)
                {
                    xiPreviousElement.Initialize(xiOwner, this, xiOwnerContext, xiIncludeEditElements, xiReserveSpaceForEditElements, xiDrawOuterBorders, xiIsToolTip);
                    ((BulletEditorEmbeddableUIElement)xiPreviousElement).CrossOutForCompletedEvents = mCrossOutForCompletedEvents;

                    Trace.Write(eTraceLevel.METHOD_EXIT, "Exit:  BulletEditor.GetEmbeddableElement()");
                    return xiPreviousElement;
                }
            }
            Trace.Write(eTraceLevel.METHOD_EXIT, "Exit:  BulletEditor.GetEmbeddableElement()");
            return new BulletEditorEmbeddableUIElement(xiParentElement, xiOwner, this, xiOwnerContext, xiIncludeEditElements, xiReserveSpaceForEditElements, xiDrawOuterBorders, xiIsToolTip, mIgnoreBulletColour)
                {
                    CrossOutForCompletedEvents = mCrossOutForCompletedEvents
                };
        }

        /// <summary>
        /// Identifies the element used by this editor.
        /// </summary>
        /// <returns></returns>
        public override Type GetEmbeddableElementType()
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: BulletEditor.GetEmbeddableElementType()");
            Trace.Write(eTraceLevel.METHOD_EXIT, "Exit : BulletEditor.GetEmbeddableElementType()");
            return typeof(BulletEditorEmbeddableUIElement);
        }

        /// <summary>
        /// Creates a new copy of this editor.
        /// </summary>
        /// <param name="defaultOwner"></param>
        /// <returns></returns>
        public override EmbeddableEditorBase Clone(EmbeddableEditorOwnerBase defaultOwner)
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: BulletEditor.Clone()");
            // A clone keeps the colour flag. InitializeFrom copies base settings but not the
            // cross-out or pagination flags held here.
            BulletEditor lo_Clone = new BulletEditor(defaultOwner, mIgnoreBulletColour);
            lo_Clone.InitializeFrom(this);
            Trace.Write(eTraceLevel.METHOD_EXIT, "Exit : BulletEditor.Clone()");
            return lo_Clone;                                     
        }

        /// <summary>
        /// mIgnoreBulletColour
        /// </summary>
        protected bool IgnoreBulletColour
        {
            get
            {
                return mIgnoreBulletColour;
            }
        }

        /// <summary>
        /// Returns a string that represents the current bullet
        /// </summary>
        public override string CurrentEditText
        {
            get
            {
                if (!IsInEditMode)
                    throw new InvalidOperationException("CurrentEditText called when BulletEditor not in edit mode");
                // This reads the box's selected bullet. That is the only bullet, because the
                // editor box allows just one.
                return BulletBoxEditor.GetSelectedBullet().Text;
            }
        }

        /// <summary>
        /// Turns on or off drawing of indicators
        /// </summary>
        public bool PaginationMode
        {
            get
            {
                return mPaginationMode;
            }
            set
            {
                mPaginationMode = value;
            }
        }

        /// <summary>
        /// is this a valid key to be used in the grid?
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        public override bool IsInputKey(Keys keyData)
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: BulletEditor.IsInputKey()");

            Trace.Write(eTraceLevel.METHOD_EXIT, "Exit : BulletEditor.IsInputKey()");
            // Returning false leaves every key to the grid's own handling instead of claiming it
            // for the editor.
            return false;
        }

        /// <summary>
        /// Gets or sets the Value of the ElementBeingEdited.  
        /// Throws an exception if we are not in edit mode or we're not set to a Bullet
        /// </summary>
        public override object Value
        {
            get
            {                                 
                // Both checks throw instead of returning null, so callers must be in edit mode and
                // hold valid text.
                if (!IsInEditMode)
                    throw new InvalidOperationException("get_Value called when BulletEditor not in edit mode");
                if (!IsValid)
                    throw new InvalidOperationException("CurrentEditText called when BulletEditor is not valid");

                return mBulletData;

            }
            set
            {
                // During exit the assignment is silently dropped, as described in
                // OnBeforeExitEditMode.
                if (Leaving)
                    return;

                if (!IsInEditMode)
                    throw new InvalidOperationException("set_Value called when BulletEditor not in edit mode");

                var valueBullet = value as Bullet; 
                // Anything that is not a Bullet, including null, is rejected with an exception
                // before the box is cleared.
                if (valueBullet == null)
                    throw new InvalidParameterException(eExceptionSeverity.EXCEPTION, "Tried to set the Value of BulletEditor to be a non-bullet");
                BulletBoxEditor.ClearBulletData();
                BulletBoxEditor.AddBulletData(valueBullet);
                BulletBoxEditor.CreateLayout();
                // The editor works on a clone, so edits change mBulletData and not the owner's
                // bullet until the grid reads the value back. The clone stops listening to its own
                // value-changed notification, so changes to the working copy raise no model change
                // of their own.
                mBulletData = (Bullet)valueBullet.Clone();
                mBulletData.ValueChangedHandlerRemove(mBulletData.OnValueChanged);
            }
        }

        /// <summary>
        /// Indicates if the current display value is valid.  
        /// Throws an exception if we are not in edit mode
        /// </summary>
        public override bool IsValid
        {
            get
            {
                if (!IsInEditMode)
                    throw new InvalidOperationException("IsValid called when BulletEditor not in edit mode");

                bool nullable = ElementBeingEdited.Owner.IsNullable(ElementBeingEdited.OwnerContext);
                // Empty text is invalid only when the owner says the column is not nullable.
                // CurrentEditText reads the text from the editor box, not from mBulletData.
                if (!nullable && (CurrentEditText.Length == 0))
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Gets the size required for the specified string using the specified settings.
        /// </summary>
        /// <param name="sizeInfo"></param>
        /// <returns></returns>
        protected override System.Drawing.Size GetSize(ref EditorSizeInfo sizeInfo)
        {
            return GetEditorSize(sizeInfo.Owner, sizeInfo.OwnerContext, sizeInfo.ValueOnly, sizeInfo.Full, sizeInfo.IncludeBorders, sizeInfo.MaxTextWidth);
        }

        protected System.Drawing.Size GetEditorSize(EmbeddableEditorOwnerBase xiOwner, object xiOwnerContext, bool xiValueOnly, bool xiFull, bool xiIncludeBorders, int xiMaxTextWidth)
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: BulletEditor.GetSize()");

            Bullet valueBullet = xiOwner.GetValue(xiOwnerContext) as Bullet;
            int width = xiMaxTextWidth;
            if (valueBullet == null)
            {
                // With no bullet value the height is a fixed 5, whatever the width.
                return new System.Drawing.Size(width, 5);
            }

            UltraGridCell lo_cell = xiOwner.GetExternalContext(xiOwnerContext) as UltraGridCell;
            if (lo_cell != null)
            {
                // When the owner is a grid cell, the layout width is the cell width less 2.
                // Otherwise the caller's maximum text width is used.
                width = lo_cell.Width - 2;
            }

            // Pagination mode and the override font change the measured height, so they must be
            // set before sizing.
            float height = BulletBoxControl.GetIdealSize(new IBulletRO[]{valueBullet}, width, mOverrideFont, mPaginationMode);

            Control control = xiOwner.GetControl(xiOwnerContext);
            if(control != null && control is UltraGrid)
            {
                UltraGrid grid = (UltraGrid)control;
                // The ideal height is capped at the hosting GridBase's MaxRowHeight, so a long
                // bullet never makes a row taller than that.
                if(grid.Parent is GridBase && ((GridBase)grid.Parent).MaxRowHeight < height)
                    height = ((GridBase)grid.Parent).MaxRowHeight;
            }

            Trace.Write(eTraceLevel.METHOD_EXIT, "Exit : BulletEditor.GetSize()");

            return new System.Drawing.Size(xiMaxTextWidth, (int) height);
        }

        /// <summary>
        /// Responsible for displaying the edit control in its edit state when we go into edit mode.
        /// </summary>
        /// <param name="cancel"></param>
        protected override void OnBeforeEnterEditMode(ref bool cancel)
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: BulletEditor.OnBeforeEnterEditMode()");

            // The flag is set before the base call and before any cancel check, and
            // OnBeforeExitEditMode is what clears it.
            ApplicationStateManager.Instance.ControlAcceptsString = true;     
            base.OnBeforeEnterEditMode(ref cancel);

            // When entry is cancelled, or there is no element, the bullet box is neither filled
            // nor positioned.
            if (!cancel && ElementBeingEdited != null)                            
            {
                Bullet bullet = ElementBeingEdited.Owner.GetValue(ElementBeingEdited.OwnerContext) as Bullet;
                
                BulletBoxEditor.ClearBulletData();
                BulletEditorEmbeddableUIElement editorElement = ElementBeingEdited as BulletEditorEmbeddableUIElement;
                // editorElement is taken with "as", so this line relies on the element being
                // edited always being a BulletEditorEmbeddableUIElement, which
                // GetEmbeddableElement creates.
                object contextObject = editorElement.GetContext(typeof(UltraGridCell));
                if(bullet != null)
                {
                    object rowContext = editorElement.GetContext(typeof(UltraGridRow));
                    if (contextObject is UltraGridCell)
                    {
                        // The editor takes the cell's back colour so the in-place box blends with
                        // the cell it covers.
                        BulletBoxEditor.BackColor = ((UltraGridCell)contextObject).Appearance.BackColor;
                        BulletBoxEditor.EditModeBackColour = ((UltraGridCell)contextObject).Appearance.BackColor;
                    }

                    BulletBoxEditor.AddBulletData(bullet);
                    BulletBoxEditor.CreateLayout();
                    // This uses the same clone-and-detach rule as the Value setter. When the cell
                    // holds no bullet, mBulletData is cleared.
                    mBulletData = bullet.Clone() as Bullet;
                    mBulletData.ValueChangedHandlerRemove(mBulletData.OnValueChanged);
                }
                else
                {
                    mBulletData = null;
                }
                // Bounds are set after the layout is created, because the height comes from
                // TotalBulletHeight of the loaded bullet.
                SetEditorBounds();

                BulletBoxEditor.EnterEditMode(ElementBeingEdited as BulletEditorEmbeddableUIElement);
            }
            
            Trace.Write(eTraceLevel.METHOD_EXIT, "Exit : BulletEditor.OnBeforeEnterEditMode()");
        }


        /// <summary>
        /// Responsible for updating the object we are editing when edit mode is done.
        /// </summary>
        /// <param name="cancel"></param>
        /// <param name="forceExit"></param>
        /// <param name="applyChanges"></param>
        protected override void OnBeforeExitEditMode(ref bool cancel, bool forceExit, bool applyChanges)
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: BulletEditor.OnBeforeExitEditMode()");
            // Leaving is raised for the whole exit so that any Value assignment made during the
            // base exit logic is ignored instead of throwing. It is lowered at the end on every
            // path, because exceptions from the base call are swallowed.
            Leaving = true;
            if (IsInEditMode)
            {
                try
                {
                    // Any exception here is discarded, so ControlAcceptsString and Leaving are
                    // still reset below even if the base exit fails.
                    base.OnBeforeExitEditMode(ref cancel, forceExit, applyChanges);
                }
                catch
                {
                }

                // IsInEditMode is checked again because the base call may already have left edit
                // mode. The bullet box is only told to exit when the exit was not cancelled and
                // the editor is still editing.
                if (!cancel && IsInEditMode)
                {
                    BulletBoxEditor.ExitEditMode();
                }
            }
            // This runs even when not in edit mode, which undoes the flag that
            // OnBeforeEnterEditMode sets.
            ApplicationStateManager.Instance.ControlAcceptsString = false;
            Leaving = false;
            Trace.Write(eTraceLevel.METHOD_EXIT, "Exit : BulletEditor.OnBeforeExitEditMode()");
        }

        protected bool Leaving
        {
            get
            {
                return mLeaving;
            }
            set
            {
                mLeaving = value;
            }
        }
        protected override string GetDisplayValue()
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: BulletEditor.GetDisplayValue()");
            Trace.Write(eTraceLevel.METHOD_EXIT, "Exit : BulletEditor.GetDisplayValue()");
            return mBulletData.Text;
        }

        protected override object GetEditorValue()
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: BulletEditor.GetEditorValue()");
            Trace.Write(eTraceLevel.METHOD_EXIT, "Exit : BulletEditor.GetEditorValue()");
            return mBulletData;
        }

        private bool mLeaving;

        /// <summary>
        /// The colour of a bullet can change when displayed in a bullet box that is on a Gantt chart.
        /// So the same bullet box must appear different when on the chart than on its own.
        /// </summary>
        private bool mCrossOutForCompletedEvents;
        public bool CrossOutForCompletedEvents
        {
            get
            {
                return mCrossOutForCompletedEvents;
            }
            set
            {
                mCrossOutForCompletedEvents = value;

                // The renderer is updated only if it already exists. If it is created later, it
                // reads the current flag.
                if (mBulletBoxRenderer != null)
                    mBulletBoxRenderer.CrossOutForCompletedEvents = value;
            }

        }

        // Helpful items
        private static readonly System.Drawing.Size IDEAL_SIZE = new System.Drawing.Size(100, 13);


        // Objects
        internal virtual EmbeddableBulletBox BulletBoxEditor
        {
            get
            {
                // The editor box is created lazily on first use and its handlers are attached
                // once. The override font is copied on every access, so a later change to
                // mOverrideFont is picked up the next time the box is used.
                if (mBulletBoxEditor == null)
                {
                    mBulletBoxEditor = new EmbeddableBulletBox();
                    mBulletBoxEditor.DisplayRenderingPanel = true;
                    // Only one bullet is allowed, which matches this editor holding a single
                    // Bullet value.
                    mBulletBoxEditor.AllowMultipleBullets = false;
                    mBulletBoxEditor.OnBulletIndentChanged += BulletBoxEditor_OnBulletIndentChanged;
                    mBulletBoxEditor.OnEmbeddedBulletTextHasChanged += BulletBoxEditor_OnEmbeddedBulletTextHasChanged;
                    mBulletBoxEditor.SelectedTextChanged += BulletBoxEditor_SelectedTextChanged;
                }
                mBulletBoxEditor.OverrideFont = mOverrideFont;
                return mBulletBoxEditor;
            }
        }

        private void BulletBoxEditor_SelectedTextChanged(object sender, EventArgs e)
        {
            if(sender is EmbeddableBulletBox)
            {
                // Any non-empty selection adds EDIT_SELECTED to the application's current
                // selection. An empty selection removes it only if it was present.
                if(((EmbeddableBulletBox)sender).SelectedText.Length > 0)
                    ApplicationStateManager.Instance.SetCurrentSelection(ApplicationStateManager.Instance.CurrentSelection | eDataModelItemType.EDIT_SELECTED, Guid.Empty);
                else if(((int) ApplicationStateManager.Instance.CurrentSelection & (int) eDataModelItemType.EDIT_SELECTED) > 0)
                {
                    eDataModelItemType selectionItemType = ApplicationStateManager.Instance.CurrentSelection;
                    // The flag is only subtracted after the test above confirms it is set, so the
                    // subtraction clears just that bit and cannot underflow into other bits.
                    selectionItemType -= eDataModelItemType.EDIT_SELECTED;
                    ApplicationStateManager.Instance.SetCurrentSelection(selectionItemType, Guid.Empty);
                }
            }
        }

        internal EmbeddableBulletBox BulletBoxRenderer
        {
            get
            {
                if (mBulletBoxRenderer == null)
                {
                    // The renderer always shows bullet colour. The cross-out flag is copied in at
                    // creation and kept in step by the CrossOutForCompletedEvents setter.
                    mBulletBoxRenderer = new EmbeddableBulletBox();
                    mBulletBoxRenderer.ShowBulletColour = true;
                    mBulletBoxRenderer.CrossOutForCompletedEvents = mCrossOutForCompletedEvents;
                }
                mBulletBoxRenderer.OverrideFont = mOverrideFont;
                return mBulletBoxRenderer;
            }
        }

        private void RefreshEditorBullet()
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: BulletEditor.RefreshEditorBullet()");
            int bulletId = -1;
            int charPosition = -1;
            // Rebuilding the layout resets the caret, so its bullet and character position are
            // saved first and restored afterwards.
            BulletBoxEditor.GetCursorPosition(out bulletId, out charPosition);

            BulletBoxEditor.ClearBulletData();
            BulletBoxEditor.AddBulletData(mBulletData);
            BulletBoxEditor.CreateLayout();

            BulletBoxEditor.SetCursorPosition(bulletId, charPosition);
            Trace.Write(eTraceLevel.METHOD_EXIT, "Exit : BulletEditor.RefreshEditorBullet()");
        }

        /// <summary>
        /// Change the selection text formatting
        /// </summary>
        /// <param name="xiNewFont"></param>
        /// <param name="xiNewColour"></param>
        public void FontChangeSelection(Font xiNewFont, Color xiNewColour)
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: BulletEditor.FontChangeSelection()");
            if (!IsInEditMode)
                return;
           
            if (mBulletData != null)
            {
                // The font and colour are applied to the whole bullet, not to a text range.
                // Outside edit mode, or with no bullet, the call does nothing.
                mBulletData.Font = xiNewFont;
                mBulletData.Colour = xiNewColour;
                RaiseValueChangedEvent();
                RefreshEditorBullet();
            }
            Trace.Write(eTraceLevel.METHOD_EXIT, "Exit : BulletEditor.FontChangeSelection()");
        }

        public virtual void FontStyleChangeSelection(eFontStyleChange xiStyleChange, Color xiNewColour)
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: BulletCollectionEditor.FontStyleChangeSelection()");
            if (!IsInEditMode)
                return;

            if (mBulletData != null)
            {
                Font tempFont = mBulletData.Font;
                FontStyle tempStyle = tempFont.Style;
                float tempSize = tempFont.Size;
                switch (xiStyleChange)
                {
                    case eFontStyleChange.Bold:
                        tempStyle |= FontStyle.Bold;
                        break;
                    case eFontStyleChange.NotBold:
                        {
                            // The mask keeps only italic and underline, so clearing bold also
                            // drops any strikeout. The same holds for the other "Not" cases.
                            FontStyle allExceptBold = FontStyle.Italic | FontStyle.Underline;
                            tempStyle &= allExceptBold;
                        }
                        break;
                    case eFontStyleChange.Italic:
                        tempStyle |= FontStyle.Italic;
                        break;
                    case eFontStyleChange.NotItalic:
                        {
                            FontStyle allExceptItalic = FontStyle.Bold | FontStyle.Underline;
                            tempStyle &= allExceptItalic;
                        }
                        break;
                    case eFontStyleChange.NotUnderline:
                        {
                            FontStyle allExceptUnderline = FontStyle.Bold | FontStyle.Italic;
                            tempStyle &= allExceptUnderline;
                        }
                        break;
                    case eFontStyleChange.Underline:
                        tempStyle |= FontStyle.Underline;
                        break;
                    case eFontStyleChange.Increment:
                        // Size steps by one point and stays within 6 to 24. A request past either
                        // limit leaves the size unchanged.
                        if (tempSize < 24f)
                        {
                            tempSize += 1;
                        }
                        break;
                    case eFontStyleChange.Decrement:
                        if (tempSize > 6f)
                        {
                            tempSize -= 1;
                        }
                        break;
                }

                // Colour has no case in the switch. It is handled here, and for it the style and
                // size stay as read.
                if (xiStyleChange == eFontStyleChange.Colour) // colour change?
                {
                    mBulletData.Colour = xiNewColour;
                    RaiseValueChangedEvent();
                    RefreshEditorBullet();
                }
                else if ((tempStyle != tempFont.Style && tempFont.FontFamily.IsStyleAvailable(tempStyle))
                    || tempSize != tempFont.Size) // font change?
                {
                    // The new font keeps the family name and builds a new Font object, not a
                    // changed copy of the old one.
                    Font newFont = new Font(tempFont.Name, tempSize, tempStyle);
                    mBulletData.Font = newFont;
                    RaiseValueChangedEvent();
                    RefreshEditorBullet();
                }
            }
        }

        /// <summary>
        /// Change the selected item indent level
        /// </summary>
        /// <param name="xiIndent">Whether to increase or decrease the selected item indent</param>
        public void ChangeIndentLevel(eChangeIndent xiIndent)
        {
            BulletBoxEditor.ChangeItemIndent(xiIndent);
        }

        // okay, this next bit might be counter intuitive, but this hack is to allow the control where this editor
        // has been placed to access these base class methods
        internal void InternalRaiseValueChanged()
        {
            RaiseValueChangedEvent();
        }

        internal void InternalRaiseKeyDown(KeyEventArgs e)
        {
            RaiseKeyDownEvent(e);
        }

        internal void InternalRaiseKeyPress(KeyPressEventArgs e)
        {
            RaiseKeyPressEvent(e);
        }

        internal void InternalRaiseKeyUp(KeyEventArgs e)
        {
            RaiseKeyUpEvent(e);
        }

        /// <summary>
        /// Sets the size of this cell when we're editing it
        /// </summary>
        protected void SetEditorBounds()
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: BulletCollectionEditor.SetEditorBounds()");

            BulletEditorEmbeddableUIElement editorElement = ElementBeingEdited as BulletEditorEmbeddableUIElement;
            if(editorElement != null)
            {
                object rowContext = editorElement.GetContext(typeof(UltraGridRow));
                object gridCtx = editorElement.GetContext(typeof(UltraGrid));
                Rectangle rect = editorElement.EditArea;

                int newHeight = BulletBoxEditor.TotalBulletHeight();
                int rowHeight = int.MinValue; // If the bullet is in a cell, this will be the row height
                int gridHeight = 0; // If the bullet box is on a grid, this will be the bullet box height

                if(rowContext is UltraGridRow)
                    rowHeight = ((UltraGridRow)rowContext).Height;
                if (gridCtx is UltraGrid)
                    gridHeight = ((UltraGrid)gridCtx).Height;

                // the +15 here is to tighten up the space between a bullet when in edit mode and a cell that isn't being edited
                // if +10 gives a cell that doesn't change, we are stuffed, because the grid control (GridBase) will keep scrolling
                // down and make the bullet edit loop this and explode all over the place
                rect.Height = newHeight + 15;

                // rowHeight stays at int.MinValue when the element has no row context. The sum is
                // then hugely negative, so the floor never applies and no overflow occurs, since
                // the sum stays within int range.
                if(rect.Height < rowHeight + 10)
                    rect.Height = rowHeight + 10;
                // A gridHeight of 0 means no grid context was found, so neither this cap nor the
                // move below applies. The cap runs before the move, so the box is never taller
                // than the grid. Shifting it up by the overflow then brings its bottom back to the
                // grid's bottom edge. A box 30 high whose bottom is at 60 in a grid 45 high moves
                // up by 15.
                if(rect.Height > gridHeight && gridHeight > 0)
                    rect.Height = gridHeight;

                // Move the size up a bit to keep it on screen if it would be off
                if(rect.Bottom > gridHeight && gridHeight > 0)
                    rect.Location = new Point(rect.X, rect.Top - (rect.Bottom - gridHeight));

                BulletBoxEditor.BorderColour = CustomSettings.Colours.GridLine;
                BulletBoxEditor.SetBounds(rect.Left, rect.Top, rect.Width, rect.Height);
            }
            
            Trace.Write(eTraceLevel.METHOD_EXIT, "Exit : BulletCollectionEditor.SetEditorBounds()");
        }

        private void BulletBoxEditor_OnBulletIndentChanged(object xiSender, BulletIndentChangedEventArgs xiArgs)
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: BulletEditor.OnBulletIndentChanged()");
            int orginalId = xiArgs.Bullet.Id;
            // The ids are read but not used. The new indent level is always applied to the single
            // bullet held.
            int newId = mBulletData.Id;
            {
                mBulletData.IndentLevel = xiArgs.IndentLevel;
                RefreshEditorBullet();
            }
            Trace.Write(eTraceLevel.METHOD_EXIT, "Exit : BulletEditor.OnBulletIndentChanged()");
        }

        private void BulletBoxEditor_OnEmbeddedBulletTextHasChanged(object sender, BulletTextEditedEventArgs e)
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: BulletEditor.OnEmbeddedBulletTextHasChanged()");

            // The working copy follows each text edit, and the box is resized while typing so it
            // grows with the text.
            if (mBulletData != null)
                mBulletData.Text = e.CurrentBulletText;

            if (BulletBoxEditor.InEditMode)
            {
                SetEditorBounds();
            }
            Trace.Write(eTraceLevel.METHOD_EXIT, "Exit : BulletEditor.OnEmbeddedBulletTextHasChanged()");
        }

        private void BulletBoxEditor_OnNextCell(object sender, EventArgs e)
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: BulletEditor.OnNextCell()");
            Trace.Write(eTraceLevel.METHOD_EXIT, "Exit : BulletEditor.OnNextCell()");
        }

        private void BulletBoxEditor_OnPreviousCell(object sender, EventArgs e)
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: BulletEditor.OnPreviousCell()");
            Trace.Write(eTraceLevel.METHOD_EXIT, "Exit : BulletEditor.OnPreviousCell()");
        }
    }
}
