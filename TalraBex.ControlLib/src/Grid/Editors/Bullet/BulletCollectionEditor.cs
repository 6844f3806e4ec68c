/*
 * A grid cell editor for bullet collections. On entering edit mode it loads the cell's bullets
 * into an embedded bullet box for on-screen editing and stores clones of them in a private working
 * collection. Events raised by the box (text edits, splits, merges, indent, swap and format
 * changes) are applied to the working collection by bullet Id. After most of them,
 * RefreshEditorBullets rebuilds the box from the working collection in sort order. The working
 * collection is what Value and GetEditorValue hand back, and the mExiting flag blocks Value writes
 * while edit mode is being left. A separate comparer orders grid cells by the concatenated text of
 * their bullets.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using TalraBex.Utils.Trace;
using TalraBex.ControlLib.BulletBox;
using TalraBex.ControlLib.Events;
using TalraBex.Controller;

using TalraBex.DataModel;
using Objects = TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.Collections;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Comparers;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;


namespace TalraBex.ControlLib.Grid.Editors.Bullet
{
    /// <summary>
    /// Editor for cells whose value type is exactly IBulletCollectionRO. It keeps the cell's data
    /// in mBulletCollectionData and shows it through the lazily created BulletBoxEditor.
    /// </summary>
    public class BulletCollectionEditor : BulletEditor
    {
        public BulletCollectionEditor(bool xiIgnoreBulletColour)
            : base(xiIgnoreBulletColour)
        {
            using (Trace trace = new Trace())
            {
                // When Infragistics reports this editor disposed, the embedded bullet box is
                // disposed and released; see BulletCollectionEditor_SubObjectDisposed.
                SubObjectDisposed += new Infragistics.Shared.SubObjectDisposedEventHandler(BulletCollectionEditor_SubObjectDisposed);
            }
        }

        /// <summary>
        /// Used by Clone, which passes the new owner and copies IgnoreBulletColour across before
        /// InitializeFrom runs.
        /// </summary>
        public BulletCollectionEditor(EmbeddableEditorOwnerBase xiDefaultOwner, bool xiIgnoreBulletColour)
            : base(xiDefaultOwner, xiIgnoreBulletColour)
        {
            using (Trace trace = new Trace())
            {
            }
        }

        #region Properties

        /// <summary>
        /// The font is pushed to both the editing and the rendering bullet boxes, but only once the
        /// editor box exists and its font actually differs, so setting the same font again causes
        /// no bullet refresh.
        /// </summary>
        public Font OverrideFont
        {
            get { return mOverrideFont; }
            set
            {
                mOverrideFont = value;

                // Checking BulletBoxEditor creates the box on first access (see its getter), so in
                // practice only the font comparison decides whether the refresh runs.
                if (BulletBoxEditor != null && BulletBoxEditor.OverrideFont != this.mOverrideFont)
                {
                    BulletBoxEditor.OverrideFont = this.mOverrideFont;
                    BulletBoxRenderer.OverrideFont = this.mOverrideFont;
                    BulletBoxEditor.RefreshBullets();
                }
            }
        }

        #endregion

        #region EmbeddableEditorBase overrides

        /// <summary>
        /// Exact type match: a concrete collection type or a derived interface does not qualify,
        /// only IBulletCollectionRO itself.
        /// </summary>
        public override bool CanEditType(Type xiType)
        {
            using (Trace trace = new Trace())
            {
                return xiType == typeof(IBulletCollectionRO);
            }
        }

        public override bool CanRenderType(Type xiType)
        {
            using (Trace trace = new Trace())
            {
                return xiType == typeof(IBulletCollectionRO);
            }
        }

        /// <summary>
        /// Create a new BulletCollectionEditor object instance and initialize it with
        /// the property values from this instance.
        /// </summary>
        /// <param name="defaultOwner">The owner of the clone editor to be created.</param>
        public override EmbeddableEditorBase Clone(EmbeddableEditorOwnerBase defaultOwner)
        {
            using (Trace trace = new Trace())
            {
                BulletCollectionEditor editor = new BulletCollectionEditor(defaultOwner, this.IgnoreBulletColour);
                // InitializeFrom runs after construction so the clone picks up this instance's
                // remaining property values on top of what the constructor set.
                editor.InitializeFrom(this);
                return editor;
            }
        }

        /// <summary>
        /// Returns the text of the currently selected bullet only, not the text of the whole
        /// collection, and throws outside edit mode.
        /// </summary>
        public override string CurrentEditText
        {
            get
            {
                if (IsInEditMode == false)
                {
                    throw new InvalidOperationException("CurrentEditText called when BulletCollectionEditor not in edit mode");
                }

                IBulletRO tempBullet = BulletBoxEditor.GetSelectedBullet();
                return tempBullet.Text;
            }
        }

        /// <summary>
        /// Returns or sets a value from this instance.
        /// </summary>
        public override Object Value
        {
            // Returns the working collection of cloned bullets rather than the cell's original
            // collection, so edits made in the box reach the caller only through this value.
            get
            {
                if (IsInEditMode == false)
                {
                    throw new InvalidOperationException("get_Value called when BulletCollectionEditor not in edit mode");
                }

                if (IsValid == false)
                {
                    throw new InvalidOperationException("CurrentEditText called when BulletCollectionEditor is not valid");
                }

                return mBulletCollectionData;
            }
            // Replaces both the box contents and the working collection. It throws outside edit
            // mode and silently ignores values that are not a BulletCollection.
            set
            {
                if (IsInEditMode == false)
                {
                    throw new InvalidOperationException("set_Value called when BulletCollectionEditor not in edit mode");
                }

                BulletCollection bulletCollection = value as BulletCollection;

                // While OnBeforeExitEditMode is running, mExiting is true and incoming values are
                // dropped, so the box is not rebuilt during exit.
                if (mExiting == false && bulletCollection != null)
                {
                    BulletBoxEditor.ClearBulletData();
                    mBulletCollectionData = new BulletCollection();
                    // The box receives the caller's bullets, while the working collection receives
                    // clones. Later edits are therefore matched between the two by Id, not by
                    // reference.
                    foreach (IBulletRO bullet in bulletCollection)
                    {
                        BulletBoxEditor.AddBulletData(bullet);
                        // Each clone has its own OnValueChanged handler detached, so changes made
                        // to the working copy do not go through that handler.
                        Objects.Bullet duplicate = (Objects.Bullet)((Objects.Bullet)bullet).Clone();
                        duplicate.ValueChangedHandlerRemove(duplicate.OnValueChanged);
                        mBulletCollectionData.Add(duplicate);
                    }
                    // CreateLayout runs once after all bullets are added, not per bullet.
                    BulletBoxEditor.CreateLayout();
                }
            }
        }

        /// <summary>
        /// Override this method to calculate the appropriate size for the editor.
        /// </summary>
        protected override System.Drawing.Size GetSize(ref EmbeddableEditorBase.EditorSizeInfo sizeInfo)
        {
            return GetEditorSize(
                sizeInfo.Owner
                , sizeInfo.OwnerContext
                , sizeInfo.ValueOnly
                , sizeInfo.Full
                , sizeInfo.IncludeBorders
                , sizeInfo.MaxTextWidth);
        }

        /// <summary>
        /// Width is always the given xiMaxTextWidth; only the height is measured.
        /// </summary>
        protected Size GetEditorSize(EmbeddableEditorOwnerBase xiOwner,
            Object xiOwnerContext,
            bool xiValueOnly,
            bool xiFull,
            bool xiIncludeBorders,
            int xiMaxTextWidth)
        {
            using (Trace trace = new Trace())
            {
                BulletCollection bulletData = xiOwner.GetValue(xiOwnerContext) as BulletCollection;
                // Anything that is not a BulletCollection, including a null cell value, gets a
                // fixed 5-pixel-high strip.
                if (bulletData == null)
                {
                    return new System.Drawing.Size(xiMaxTextWidth, 5);
                }
                IBulletRO[] bullets = new IBulletRO[bulletData.Count];
                bulletData.CopyTo(bullets, 0);

                // GetIdealSize measures the bullets with the override font and pagination mode.
                // The collection is copied into an array first because that is the form the method
                // takes.
                float height = BulletBoxControl.GetIdealSize(bullets, xiMaxTextWidth, mOverrideFont, mPaginationMode);

                System.Windows.Forms.Control ownerControl = xiOwner.GetControl(xiOwnerContext);
                if ((ownerControl != null) && (ownerControl is UltraGrid))
                {
                    UltraGrid grid = (UltraGrid)ownerControl;

                    // The ideal height is capped by the hosting GridBase's MaxRowHeight. For
                    // example, an ideal height of 300 with a MaxRowHeight of 200 yields 200; grids
                    // without a GridBase parent are not capped.
                    if ((grid.Parent is GridBase) && (((GridBase)grid.Parent).MaxRowHeight < height))
                    {
                        height = ((GridBase)grid.Parent).MaxRowHeight;
                    }
                }
                // The float height is truncated, not rounded: 42.7 becomes 42.
                return new System.Drawing.Size(xiMaxTextWidth, (int)height);
            }
        }

        /// <summary>
        /// Called by the default implementation of the EnterEditMode method to perform the actual cell
        /// entry operations.
        /// </summary>
        /// <param name="cancel">
        /// If false on entry, a back to false on exit will indicate that cell was successfully entered into edit mode.
        /// If true on entry, the cell is not entered into edit mode, regardless of the value passed back on exit.
        /// </param>
        protected override void OnBeforeEnterEditMode(ref bool cancel)
        {
            using (Trace trace = new Trace())
            {
                // Nothing is loaded when entry is already cancelled or there is no element being
                // edited.
                if (cancel == false && ElementBeingEdited != null)
                {
                    // Reads the cell's current value from the owner; a value that is not a
                    // BulletCollection is treated as null, and the box then starts empty.
                    BulletCollection bulletCollection = ElementBeingEdited.Owner.GetValue(ElementBeingEdited.OwnerContext) as BulletCollection;

                    // The box and the working collection are both reset before loading, so nothing
                    // from an earlier edit session survives.
                    BulletBoxEditor.ClearBulletData();
                    mBulletCollectionData = new BulletCollection();

                    BulletEditorEmbeddableUIElement element = ElementBeingEdited as BulletEditorEmbeddableUIElement;

                    if (bulletCollection != null)
                    {
                        object context = element.GetContext(typeof(UltraGridRow));
                        object cellContext = element.GetContext(typeof(UltraGridCell));
                        // Selected rows take the grid's selected-row colours; other rows take the
                        // row back colour plus the cell back colour for edit mode.
                        if (((UltraGridRow)context).Selected)
                        {
                            context = element.GetContext(typeof(UltraGrid));
                            BulletBoxEditor.BackColor = ((UltraGrid)context).DisplayLayout.Override.SelectedRowAppearance.BackColor;
                            BulletBoxEditor.ForeColor = ((UltraGrid)context).DisplayLayout.Override.SelectedRowAppearance.ForeColor;
                        }
                        else
                        {
                            BulletBoxEditor.BackColor = ((UltraGridRow)context).Appearance.BackColor;
                            BulletBoxEditor.EditModeBackColour = ((UltraGridCell)cellContext).Appearance.BackColor;
                        }

                        // The working collection is recreated here a second time, just before it
                        // is filled.
                        mBulletCollectionData = new BulletCollection();

                        // When a cell context exists, its back colour overrides the row-based
                        // colours chosen above, for both the normal and the edit-mode back colour.
                        if (cellContext is UltraGridCell)
                        {
                            Color backColour = ((UltraGridCell)cellContext).Appearance.BackColor;

                            BulletBoxEditor.BackColor = backColour;
                            BulletBoxEditor.EditModeBackColour = backColour;
                        }

                        // The foreach casts each element to Objects.Bullet, so every item in the
                        // cell's collection must be of that type. As in the Value setter, the box
                        // gets the originals and the working collection gets clones with
                        // OnValueChanged detached.
                        foreach (Objects.Bullet bullet in bulletCollection)
                        {
                            IBulletRO editedBullet = bullet;
                            Objects.Bullet duplicate = (Objects.Bullet)bullet.Clone();

                            duplicate.ValueChangedHandlerRemove(duplicate.OnValueChanged);
                            BulletBoxEditor.AddBulletData(editedBullet);
                            mBulletCollectionData.Add(duplicate);
                        }

                        // An empty collection gets one starting bullet in the box so there is
                        // something to type into.
                        if (bulletCollection.Count == 0)
                        {
                            BulletBoxEditor.CreateFirstBullet();
                        }
                    }
                    // Existing bullet controls are cleared before CreateLayout builds new ones
                    // from the bullet data just loaded.
                    BulletBoxEditor.ClearBulletControls();
                    BulletBoxEditor.CreateLayout();

                    // Bounds are set before the box enters edit mode and set again after it has
                    // done so.
                    SetEditorBounds();

                    BulletBoxEditor.EnterEditMode(ElementBeingEdited as BulletEditorEmbeddableUIElement);

                    SetEditorBounds();
                }
            }
        }

        /// <summary>
        /// Leaves edit mode on the box only when the base class does not cancel the exit.
        /// </summary>
        protected override void OnBeforeExitEditMode(ref bool cancel, bool forceExit, bool applyChanges)
        {
            using (Trace trace = new Trace())
            {
                // Set before anything else so that any Value writes triggered during exit are
                // ignored by the setter; it is cleared again in OnAfterExitEditMode.
                mExiting = true;
                if (IsInEditMode == true)
                {
                    // Any exception from the base exit logic is swallowed, and the cancel flag as
                    // it stands then decides the next step.
                    try
                    {
                        base.OnBeforeExitEditMode(ref cancel, forceExit, applyChanges);
                    }
                    catch
                    {
                    }
                    if (cancel == false)
                    {
                        BulletBoxEditor.ExitEditMode();
                    }
                }
            }
        }

        /// <summary>
        /// The base class runs first, and only then is the exiting guard lifted, so Value writes
        /// arriving during the base call are still ignored.
        /// </summary>
        protected override void OnAfterExitEditMode()
        {
            base.OnAfterExitEditMode();
            mExiting = false;
        }

        /// <summary>
        /// Builds the display text from the working collection in its current order, with a newline
        /// after every bullet. For bullets "A" and "B" the result is "A\nB\n"; an empty collection
        /// gives "".
        /// </summary>
        protected override String GetDisplayValue()
        {
            using (Trace trace = new Trace())
            {
                String displayValue = "";

                foreach (Objects.Bullet bullet in mBulletCollectionData)
                {
                    displayValue += bullet.Text;
                    displayValue += "\n";
                }

                return displayValue;
            }
        }

        /// <summary>
        /// Hands back the same working collection object that the Value getter returns.
        /// </summary>
        protected override object GetEditorValue()
        {
            using (Trace trace = new Trace())
            {
                return mBulletCollectionData;
            }
        }

        #endregion

        #region Misc

        /// <summary>
        /// Created on first access and reused after that. Every edit the user makes in the box
        /// reaches the working collection through the handlers wired here.
        /// </summary>
        internal override EmbeddableBulletBox BulletBoxEditor
        {
            get
            {
                if (mBulletBoxEditor == null)
                {
                    mBulletBoxEditor = new EmbeddableBulletBox();
                    // Unlike the renderer box, the editor box allows multiple bullets and shows
                    // its rendering panel.
                    mBulletBoxEditor.AllowMultipleBullets = true;
                    mBulletBoxEditor.DisplayRenderingPanel = true;
                    // Each handler below finds the affected bullet in mBulletCollectionData by Id
                    // and changes it there.
                    mBulletBoxEditor.OnBulletIndentChanged += new BulletBoxControl.BulletIndentChanged(BulletBoxEditor_OnBulletIndentChanged);
                    mBulletBoxEditor.OnEmbeddedBulletTextHasChanged += new EmbeddableBulletBox.BulletDirty(BulletBoxEditor_OnEmbeddedBulletTextHasChanged);
                    mBulletBoxEditor.OnNewBullet += new BulletBoxControl.NewBullet(BulletBoxEditor_OnNewBullet);
                    mBulletBoxEditor.OnMergeBullet += new BulletBoxControl.MergeBullet(BulletBoxEditor_OnMergeBullet);
                    mBulletBoxEditor.OnFormatBullet += new BulletBoxControl.FormatBullet(BulletBoxEditor_OnFormatBullet);
                    mBulletBoxEditor.OnSwapBullet += new BulletBoxControl.SwapBullet(BulletBoxEditor_OnSwapBullet);
                }
                return mBulletBoxEditor;
            }
        }

        /// <summary>
        /// A second box, created lazily with default settings; besides its getter, only the
        /// OverrideFont setter touches it.
        /// </summary>
        internal EmbeddableBulletBox BulletBoxRenderer
        {
            get
            {
                if (mBulletBoxRenderer == null)
                {
                    mBulletBoxRenderer = new EmbeddableBulletBox();
                }
                return mBulletBoxRenderer;
            }
        }

        /// <summary>
        /// Rebuilds the box from the working collection, sorted with BulletSortOrderComparer,
        /// keeping the user's cursor where it was. Most box event handlers call this after changing
        /// the data.
        /// </summary>
        private void RefreshEditorBullets()
        {
            using (Trace trace = new Trace())
            {
                int customerSortOrder = -1;
                int issueSortOrder = -1;
                // The two out values replace the -1 starting values and describe where the cursor
                // sits, so it can be put back after the rebuild.
                BulletBoxEditor.GetCursorPosition(out customerSortOrder, out issueSortOrder);

                BulletBoxEditor.ClearBulletData();

                // Sort is applied to produce the order of display. The box now holds the working
                // bullets themselves, not the originals loaded at edit start.
                foreach (IBulletRO bullet in mBulletCollectionData.Sort(new BulletSortOrderComparer(true)))
                {
                    BulletBoxEditor.AddBulletData(bullet);
                }
                BulletBoxEditor.CreateLayout();

                // Restores the cursor after CreateLayout, since the layout rebuild happens with
                // the cursor position stored.
                BulletBoxEditor.SetCursorPosition(customerSortOrder, issueSortOrder);
            }
        }

        /// <summary>
        /// Applies a font and colour to the selected bullet's working copy. It does nothing outside
        /// edit mode or when no bullet is selected.
        /// </summary>
        public void FontChangeSelection(Font xiNewFont, Color xiNewColour)
        {
            using (Trace trace = new Trace())
            {
                if (IsInEditMode == false)
                {
                    return;
                }

                IBulletRO selectedBullet = BulletBoxEditor.GetSelectedBullet();
                if (selectedBullet != null)
                {
                    foreach (Objects.Bullet bullet in mBulletCollectionData)
                    {
                        // Matching is by Id, not by reference, because the box and the working
                        // collection can hold different objects for the same bullet. Each match
                        // raises the value-changed event and rebuilds the box.
                        if (selectedBullet.Id == bullet.Id)
                        {
                            bullet.Font = xiNewFont;
                            bullet.Colour = xiNewColour;
                            RaiseValueChangedEvent();
                            RefreshEditorBullets();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Derives a new style, size or colour from the selected bullet's font and applies it to
        /// the working copy with the same Id, then raises the value-changed event and rebuilds the
        /// box.
        /// </summary>
        public override void FontStyleChangeSelection(eFontStyleChange xiStyleChange, Color xiNewColour)
        {
            using (Trace trace = new Trace())
            {
                if (IsInEditMode == false)
                {
                    return;
                }

                IBulletRO selectedBullet = BulletBoxEditor.GetSelectedBullet();
                if (selectedBullet != null)
                {
                    foreach (Objects.Bullet bullet in mBulletCollectionData)
                    {
                        if (selectedBullet.Id == bullet.Id)
                        {
                            // The starting style and size are read from the selected bullet held
                            // by the box.
                            Font font = selectedBullet.Font;
                            FontStyle style = font.Style;
                            float size = font.Size;
                            switch (xiStyleChange)
                            {
                                case eFontStyleChange.Bold:
                                    style |= FontStyle.Bold;
                                    break;

                                // Clearing a flag is done by keeping only the other two flags. For
                                // example, Bold|Italic masked with Italic|Underline leaves Italic.
                                case eFontStyleChange.NotBold:
                                    FontStyle notBold = FontStyle.Italic | FontStyle.Underline;
                                    style = style & notBold;
                                    break;

                                case eFontStyleChange.Italic:
                                    style |= FontStyle.Italic;
                                    break;

                                case eFontStyleChange.NotItalic:
                                    FontStyle notItalic = FontStyle.Bold | FontStyle.Underline;
                                    style = style & notItalic;
                                    break;

                                case eFontStyleChange.NotUnderline:
                                    FontStyle notUnderline = FontStyle.Bold | FontStyle.Italic;
                                    style = style & notUnderline;
                                    break;


                                case eFontStyleChange.Underline:
                                    style |= FontStyle.Underline;
                                    break;

                                // Size grows by one point only while it is below 24, so 10 becomes
                                // 11 and 24 stays 24.
                                case eFontStyleChange.Increment:
                                    if (size < 24f)
                                    {
                                        size++;
                                    }
                                    break;

                                // Size shrinks by one point only while it is above 6, so 6 stays
                                // 6.
                                case eFontStyleChange.Decrement:
                                    if (size > 6f)
                                    {
                                        size--;
                                    }
                                    break;


                            }
                            // Colour has no case in the switch and is handled here. For other
                            // changes, && binds before ||: a new style is applied only if the font
                            // family supports it, but a size change always builds a new font. When
                            // neither applies, for example bold requested on a family without
                            // bold, nothing changes and no event is raised.
                            if (xiStyleChange == eFontStyleChange.Colour)
                            {
                                bullet.Colour = xiNewColour;
                                RaiseValueChangedEvent();
                                RefreshEditorBullets();
                            }
                            else if (style != font.Style && font.FontFamily.IsStyleAvailable(style) || size != font.Size)
                            {
                                Font newFont = new Font(font.Name, size, style);
                                bullet.Font = newFont;
                                RaiseValueChangedEvent();
                                RefreshEditorBullets();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the new indent level onto the working bullet with the matching Id, then rebuilds
        /// the box.
        /// </summary>
        private void BulletBoxEditor_OnBulletIndentChanged(object xiSender, BulletIndentChangedEventArgs xiArgs)
        {
            using (Trace trace = new Trace())
            {
                foreach (Objects.Bullet bullet in mBulletCollectionData)
                {
                    if (xiArgs.Bullet.Id == bullet.Id)
                    {
                        bullet.IndentLevel = xiArgs.IndentLevel;
                    }
                }
                RefreshEditorBullets();
            }
        }

        /// <summary>
        /// Appends the merged text to the surviving bullet and removes the other bullet from the
        /// working collection.
        /// </summary>
        private void BulletBoxEditor_OnMergeBullet(object sender, MergeBulletEventArgs e)
        {
            using (Trace trace = new Trace())
            {
                Objects.Bullet oldBullet = null;
                // The bullet to remove is only remembered inside the loop; it is removed after the
                // loop so the collection is not changed while it is being enumerated.
                foreach (Objects.Bullet bullet in mBulletCollectionData)
                {
                    if (bullet.Id == e.BulletToAppend.Id)
                    {
                        bullet.Text = bullet.Text + e.TextToAppend;
                    }
                    else if (bullet.Id == e.BulletToDelete.Id)
                    {
                        oldBullet = bullet;
                    }
                }
                if (oldBullet != null)
                {
                    mBulletCollectionData.Remove(oldBullet);
                }
                RefreshEditorBullets();
            }
        }

        /// <summary>
        /// Copies typed text from the box into the matching working bullet.
        /// </summary>
        private void BulletBoxEditor_OnEmbeddedBulletTextHasChanged(object sender, BulletTextEditedEventArgs e)
        {
            using (Trace trace = new Trace())
            {
                foreach (Objects.Bullet bullet in mBulletCollectionData)
                {
                    // The text is written only when it differs, and bounds are recalculated while
                    // the box is in edit mode, since the new text may change the height.
                    if (e.Bullet != null && e.Bullet.Id == bullet.Id && e.CurrentBulletText != bullet.Text)
                    {
                        bullet.Text = e.CurrentBulletText;
                        if (BulletBoxEditor.InEditMode == true)
                        {
                            SetEditorBounds();
                        }
                    }
                }
                // Raised after the loop whether or not any bullet's text actually changed.
                RaiseValueChangedEvent();
            }
        }

        /// <summary>
        /// Handles a request for a new bullet. Pressing enter inside a bullet splits it at the
        /// cursor; with no requesting bullet, an empty bullet is appended.
        /// </summary>
        private void BulletBoxEditor_OnNewBullet(object sender, NewBulletEventArgs e)
        {
            using (Trace trace = new Trace())
            {
                Objects.Bullet newBullet = null;

                if (e.BulletRequestingNew != null)
                {
                    foreach (Objects.Bullet bullet in mBulletCollectionData)
                    {
                        if (bullet.Id == e.BulletRequestingNew.Id)
                        {
                            int sortOrder = e.BulletRequestingNew.SortOrder;
                            newBullet = new Objects.Bullet(Guid.NewGuid());
                            newBullet.Text = bullet.Text;
                            // Bullets whose parent is an Issue get the project's default issue
                            // font and colour; others copy the font and colour of the bullet being
                            // split.
                            if (bullet.Parent is Objects.Issue)
                            {
                                newBullet.Font = DataModel.Interface.Instance.CurrentProject.DefaultIssueFont;
                                newBullet.ColourArgb = DataModel.Interface.Instance.CurrentProject.DefaultIssueColour.ToArgb();
                            }
                            else
                            {
                                newBullet.Font = bullet.Font;
                                newBullet.ColourArgb = bullet.ColourArgb;
                            }
                            // The new bullet starts with the same sort order and indent as the
                            // bullet being split; the renumbering below then moves it one place
                            // later.
                            newBullet.SortOrder = bullet.SortOrder;
                            newBullet.IndentLevel = bullet.IndentLevel;
                            // Detached for the same reason as the clones made at edit-mode entry.
                            newBullet.ValueChangedHandlerRemove(newBullet.OnValueChanged);

                            // Splits the current text at the cursor. "Hello world" with cursor 5
                            // leaves "Hello" in the old bullet and " world" in the new one. A
                            // cursor outside 0..Length makes Substring throw
                            // ArgumentOutOfRangeException.
                            String beforeCursor = e.CurrentBulletText.Substring(0, e.CursorPosition);
                            String afterCursor = e.CurrentBulletText.Substring(e.CursorPosition, e.CurrentBulletText.Length - e.CursorPosition);

                            bullet.Text = beforeCursor;

                            newBullet.Text = afterCursor;
                            // Breaking out right after the change means the collection is never
                            // modified while the loop is still enumerating it.
                            break;
                        }
                    }

                    if (newBullet != null)
                    {
                        // The collection is re-sorted after the add so the renumbering loop below
                        // visits bullets in sort order.
                        mBulletCollectionData.Add(newBullet);
                        mBulletCollectionData = mBulletCollectionData.Sort(new BulletSortOrderComparer(true)) as BulletCollection;

                        // From the split point on, bullets get consecutive orders starting at the
                        // new bullet's order. For orders 0,1,2 with bullet 1 split, the two
                        // bullets holding 1 become 1 and 2 and the old 2 becomes 3. The original
                        // keeps its order and the new bullet takes the next one.
                        int splitOrder = newBullet.SortOrder;
                        int i = 2;
                        foreach (Objects.Bullet bullet in mBulletCollectionData)
                        {
                            if (bullet == newBullet)
                            {
                                bullet.SortOrderNoUpdate = splitOrder + 1;
                            }
                            else if (bullet.SortOrder > splitOrder)
                            {
                                bullet.SortOrderNoUpdate = splitOrder + i;
                                i++;
                            }
                        }

                        // Rebuilds the box, then places the cursor at the start (offset 0) of the
                        // new bullet, not at the previously saved position.
                        RefreshEditorBullets();
                        BulletBoxEditor.SetCursorPosition(newBullet.SortOrder, 0);
                    }
                }
                else
                {
                    // No requesting bullet: a new bullet is created with sort order 0. It gets the
                    // project's default issue font and colour only when the hosting grid sits in
                    // an IssueLogGrid.
                    newBullet = new Objects.Bullet(Guid.NewGuid());
                    newBullet.SortOrder = 0;

                    BulletEditorEmbeddableUIElement element = ElementBeingEdited as BulletEditorEmbeddableUIElement;

                    if (element != null)
                    {
                        object context = element.GetContext(typeof(UltraGrid));
                        if (context is UltraGrid && ((UltraGrid)context).Parent is IssueLogGrid)
                        {
                            newBullet.Font = DataModel.Interface.Instance.CurrentProject.DefaultIssueFont;
                            newBullet.ColourArgb = DataModel.Interface.Instance.CurrentProject.DefaultIssueColour.ToArgb();
                        }
                    }

                    // Added straight to both the data and the box, without the sort and rebuild
                    // used by the split path.
                    mBulletCollectionData.Add(newBullet);
                    BulletBoxEditor.AddBulletData(newBullet);
                }

                // In both paths, bounds are recalculated while the box is in edit mode, and the
                // value-changed event is raised.
                if (BulletBoxEditor.InEditMode == true)
                {
                    SetEditorBounds();
                }
                RaiseValueChangedEvent();
            }
        }

        /// <summary>
        /// Swaps the sort orders of two bullets in the working collection, rebuilds the box, and
        /// moves the cursor to the position the first bullet now holds.
        /// </summary>
        void BulletBoxEditor_OnSwapBullet(object xiSender, BulletMovedEventArgs xiArgs)
        {
            // Both orders are captured before the loop, because the first assignment inside the
            // loop could otherwise alter the value the second one reads.
            int oldSortOrder = xiArgs.BulletOne.SortOrder;
            int newSortOrder = xiArgs.BulletTwo.SortOrder;
            foreach (Objects.Bullet bullet in mBulletCollectionData)
            {
                if (xiArgs.BulletOne.Id == bullet.Id)
                {
                    bullet.SortOrder = newSortOrder;
                }
                else if (xiArgs.BulletTwo.Id == bullet.Id)
                {
                    bullet.SortOrder = oldSortOrder;
                }
            }
            RefreshEditorBullets();
            BulletBoxEditor.SetCursorPosition(newSortOrder, 0, true);
        }

        /// <summary>
        /// Applies the format painter's current font and colour to the clicked bullet, then
        /// switches the application back to normal mode.
        /// </summary>
        private void BulletBoxEditor_OnFormatBullet(object xiSender, BulletFormatChangedEventArgs xiArgs)
        {
            using (Trace trace = new Trace())
            {
                foreach (Objects.Bullet bullet in mBulletCollectionData)
                {
                    if (xiArgs.Bullet.Id == bullet.Id)
                    {
                        bullet.Font = ApplicationStateManager.Instance.CurrentFormatPainterFont;
                        bullet.Colour = ApplicationStateManager.Instance.CurrentFormatPainterColour;
                        ApplicationStateManager.Instance.ChangeToNormalMode();
                        RefreshEditorBullets();
                    }
                }
            }
        }

        /// <summary>
        /// Disposes the editor box when this editor is disposed.
        /// </summary>
        private void BulletCollectionEditor_SubObjectDisposed(Infragistics.Shared.SubObjectBase notifier)
        {
            if (mBulletBoxEditor != null)
            {
                mBulletBoxEditor.Dispose();
                // Nulling the field lets the BulletBoxEditor getter create a fresh box if it is
                // accessed again.
                mBulletBoxEditor = null;
            }
        }

        #endregion

        #region Data Members

        private EmbeddableBulletBox mBulletBoxEditor;
        private EmbeddableBulletBox mBulletBoxRenderer;
        /// <summary>
        /// The working copy of the cell's bullets. It is filled at edit-mode entry or by the Value
        /// setter, and changed by every box event handler.
        /// </summary>
        private BulletCollection mBulletCollectionData;
        /// <summary>
        /// True from the start of OnBeforeExitEditMode until OnAfterExitEditMode; while it is set,
        /// the Value setter ignores incoming data.
        /// </summary>
        private bool mExiting;

        static readonly System.Drawing.Size IDEAL_SIZE = new System.Drawing.Size(100, 13);

        #endregion
    }

    /// <summary>
    /// Orders grid cells by the text of their bullet collections.
    /// </summary>
    public class BulletCollectionComparer : System.Collections.IComparer
    {
        public BulletCollectionComparer()
        {
        }

        #region IComparer Members

        /// <summary>
        /// Returns 0 unless both arguments are UltraGridCells holding BulletCollections.
        /// </summary>
        public int Compare(object x, object y)
        {
            int result = 0;
            if (x is UltraGridCell && y is UltraGridCell)
            {
                UltraGridCell bulletX = x as UltraGridCell;
                UltraGridCell bulletY = y as UltraGridCell;

                if (bulletX.Value is BulletCollection && bulletY.Value is BulletCollection)
                {
                    IBulletCollectionRO collectionX = bulletX.Value as IBulletCollectionRO;
                    IBulletCollectionRO collectionY = bulletY.Value as IBulletCollectionRO;

                    // Both collections are sorted by the SortOrder property of IBulletRO before
                    // their texts are joined.
                    GenericPropertyComparer comparer1 = new GenericPropertyComparer(
                        typeof(IBulletRO),
                        new System.Reflection.PropertyInfo[] { typeof(IBulletRO).GetProperty("SortOrder") },
                        true);

                    TalraBexCollectionComparer comparer2 = new TalraBexCollectionComparer(eRelationship.NONE, comparer1, null);
                    collectionX = collectionX.Sort(comparer2);
                    collectionY = collectionY.Sort(comparer2);

                    String textX = "";
                    String textY = "";

                    // Texts are joined with no separator, so ["ab"] and ["a","b"] compare as
                    // equal. Bullets "b" (order 1) and "a" (order 0) give "ab".
                    foreach (IBulletRO item in collectionX)
                    {
                        textX += item.Text;
                    }
                    foreach (IBulletRO item in collectionY)
                    {
                        textY += item.Text;
                    }
                    // String.CompareTo compares using the current culture.
                    return textX.CompareTo(textY);

                }
            }
            return result;
        }

        #endregion
    }
}
