namespace TalraBex.ControlLib.Grid.Editors.Bullet
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

    using TalraBex.Utils.Trace;
    using TalraBex.ConfigLibrary;
    using TalraBex.Controller;

    using TalraBex.DataModel.Objects.ReadOnly;
    using TalraBex.ControlLib.BulletBox;
    using TalraBex.ControlLib.Events;

    using Infragistics.Win;
    using Infragistics.Win.UltraWinGrid;
    using Infragistics.Win.UltraWinEditors;
	
	/// <summary>
	/// Bullet box which can be embedded as an editor within a grid cell.
	/// </summary>
	public class EmbeddableBulletBox : BulletBoxControl
	{

        #region Event Delegates
        //---------------------

        /// <summary>
        /// Event Handler for 
        /// Event raised when the edited text has changed.
        /// </summary>
        /// <param name="sender">The Object which raised the event.</param>
        /// <param name="e">EventArgs containing information to describe the event.</param>
        public delegate void BulletDirty(object sender, BulletTextEditedEventArgs e);

        /// <summary>
        /// Event Handler for 
        /// Event raised when the format of a bullet has changed.
        /// </summary>
        /// <param name="sender">The Object which raised the event.</param>
        /// <param name="e">EventArgs containing information to describe the event.</param>
        public delegate void FormatBullet(object sender, BulletFormatChangedEventArgs e);

        #endregion

        #region Member Variables
        //---------------------

        /// <summary>
        /// The ControlLib object which handles the input from the grid when the bullet is active.
        /// </summary>
        private BulletEditorEmbeddableUIElement mBulletBoxEditorUIElement;

        /// <summary>
        /// Whether or not to cross out the Event Time when the status is completed.
        /// </summary>
        private bool mCrossOutForCompletedEvents;

        /// <summary>
        /// Whether or not to show the colour of the bullet.
        /// </summary>
        private bool mShowBulletColour;

        /// <summary>
        /// Whether or not to suspend events which are raised by the Bullets
        /// </summary>
        private bool mSuspendLayoutEvents;

        /// <summary>
        /// Whether or not to fire the OnBulletTextChanged event for this BulletBox.
        /// </summary>
        private bool mFireBulletTextChanged;

        #endregion

        #region Properties
        //---------------------

        /// <summary>
        /// The colour of the text when in the BulletEvent Cell.
        /// </summary>
        public override Color ForeColor
        {
            get
            {
                if (IsInEditMode == false) return base.ForeColor;

                AppearancePropFlags appearancePropFlags = AppearancePropFlags.ForeColor;
                AppearanceData appearanceData = new AppearanceData();
                // While editing, the colour comes from the grid cell's resolved appearance so the
                // editor matches the cell; outside edit mode or if nothing resolves, the control's
                // own colour is used.
                bool resolved = mBulletBoxEditorUIElement.Owner.ResolveAppearance(mBulletBoxEditorUIElement.OwnerContext, ref appearanceData, ref appearancePropFlags);

                if (resolved == false) return base.ForeColor;

                Color foreColor = appearanceData.ForeColor;
                // A partly transparent resolved colour is made fully opaque, keeping its RGB; for
                // example ARGB (128, 10, 20, 30) becomes (255, 10, 20, 30).
                if (foreColor.A < 255)
                    foreColor = Color.FromArgb(255, foreColor);
                return foreColor;
            }
            // The colour is always taken from the cell appearance or the base value, so assigned
            // values are ignored.
            set { }
        }

        /// <summary>
        /// Cursor for the embeddable bullets.
        /// </summary>
        public override Cursor Cursor
        {
            get
            {
                if (IsInEditMode == false) return base.Cursor;

                AppearancePropFlags appearancePropFlags = AppearancePropFlags.Cursor;
                AppearanceData appearanceData = new AppearanceData();
                bool resolved = mBulletBoxEditorUIElement.Owner.ResolveAppearance(mBulletBoxEditorUIElement.OwnerContext, ref appearanceData, ref appearancePropFlags);

                // A resolved appearance without a cursor falls back to the control's own cursor.
                if (resolved == false || appearanceData.Cursor == null) return base.Cursor;

                return appearanceData.Cursor;
            }
            // Assigned cursors are ignored for the same reason as ForeColor.
            set { }
        }

        /// <summary>
        /// Whether or not to cross out the Event Time when the status is completed.
        /// </summary>
        public bool CrossOutForCompletedEvents
        {
            get { return mCrossOutForCompletedEvents; }
            set 
            { 
                mCrossOutForCompletedEvents = value; 
                
                // Before the first EnterEditMode there is no element, so only the field is kept.
                if (mBulletBoxEditorUIElement != null)
                {
                    // Set the value on the bullet box editor ui element
                    // so when it is cloned this will always be possible.
                    mBulletBoxEditorUIElement.CrossOutForCompletedEvents = value;
                }

            }
        }

        /// <summary>
        /// Whether or not to show the colour of the bullet.
        /// </summary>
        public bool ShowBulletColour
        {
            get { return mShowBulletColour; }
            set { mShowBulletColour = value; }
        }

        /// <summary>
        /// Whether or not the Bullet Box is currently in edit mode.
        /// </summary>
        private bool IsInEditMode { get { return mBulletBoxEditorUIElement != null?mBulletBoxEditorUIElement.IsInEditMode:false; } }

        #endregion

        #region Embeddable Editor Implementation
        //-----------------------------------------

        /// <summary>
        /// Constructor. Hidden at this level. External clients should use a factory instead.
        /// </summary>
        internal EmbeddableBulletBox() : base()
        {
            BackColor = CustomSettings.Colours.EmbeddableBulletBoxBack;
            OnBulletIndentChanged += new BulletIndentChanged(EmbeddableBulletBox_OnBulletIndentChanged);
            this.Enter += new EventHandler(EmbeddableBulletBox_Enter);
        }

        /// <summary>
        /// Event raised when the text of an embedded bullet has been edited.
        /// </summary>
        public virtual event BulletDirty OnEmbeddedBulletTextHasChanged;

        /// <summary>
        /// Event which gets Fired When the user enters a bullet (Via the mouse).
        /// So that the bullet editor toolbar can configure itself.
        /// </summary>
        public virtual event FormatBullet OnFormatEmbeddedBullet;

        /// <summary>
        /// Raised when the text of the selected bullet has changed.
        /// </summary>
        public event EventHandler SelectedTextChanged;

        /// <summary>
        /// Raises the SelectedTextChanged event.
        /// </summary>
        /// <param name="e">Event arguments for the event.</param>
        protected void OnSelectedTextChanged(EventArgs e)
        {
            if(SelectedTextChanged != null)
            {
                SelectedTextChanged(this, e);
            }
        }

        /// <summary>
        /// Registers the events of the specified BulletControl. Since we need to expose
        /// some event handlers to the EmbeddableBulletEditor object that hosts this
        /// embeddable bullet editor, the event registration involves the creation of
        /// custom EventArgs. The target function is different from that on the bullet control
        /// base.
        /// </summary>
        /// <param name="xiControl">BulletControl to register the events of.</param>
        protected override void RegisterBulletControlEvents(BulletControl xiControl)
        {
            Trace.Write(eTraceLevel.VERBOSE, "Entry: EmbeddableBulletBox.RegisterBulletControlEvents()");
            
            xiControl.OnBulletTextEdited += new BulletControl.BulletTextEdited(BulletControl_OnBulletTextEdited);
            xiControl.SelectedTextChanged += new EventHandler(BulletControl_SelectedTextChanged);
            base.RegisterBulletControlEvents (xiControl);
            
            Trace.Write(eTraceLevel.VERBOSE, "Exit : EmbeddableBulletBox.RegisterBulletControlEvents()");
        }


        /// <summary>
        /// Create the individual Bullets to show within this WinFormsContainer.
        /// </summary>
        /// <param name="xiBullet">The Bullet to represent.</param>
        /// <param name="xiIndentSize">The size of the Indent (as int).</param>
        /// <param name="xiGraphicSize">The size of the Graphic Cell (as an int).</param>
        /// <param name="xiShowBrilanix">Whether or not to Show the Brilanix</param>
        /// <param name="xiBrilanixSize">The size of the BrilaNix (as int)</param>
        /// <returns>The newly created BulletControl.</returns>
        protected override BulletControl CreateBulletControl(IBulletRO xiBullet, float xiIndentSize,
            float xiGraphicSize, bool xiShowBrilanix, float xiBrilanixSize)
        {
            BulletControl bulletControl = base.CreateBulletControl (xiBullet, xiIndentSize, 
                                                                    xiGraphicSize, xiShowBrilanix, xiBrilanixSize);

            // Embedded bullets are shown at their full height, so the base height cap is lifted
            // here and again in RefreshBulletControl, which would otherwise restore it.
            bulletControl.MaxHeight = int.MaxValue;

            return bulletControl;
        }

        /// <summary>
        /// Initialise the layout of the BulletBox
        /// </summary>
        public override void CreateLayout()
        {
            // Layout rebuilds the bullet controls and can raise indent and new-bullet events; with
            // mIgnoreEvents set the handlers below do not report these as user value changes to
            // the grid.
            mIgnoreEvents = true;
            base.CreateLayout();
            mIgnoreEvents = false;
        }

        /// <summary>
        /// Overridden to remove the max height setting - we want the bullet to be
        /// displayed at its full height for embeddable editors.
        /// </summary>
        /// <param name="xiBulletControl"></param>
        /// <param name="xiBullet"></param>
        /// <param name="xiIndentSize"></param>
        /// <param name="xiGraphicSize"></param>
        /// <param name="xiShowBrilaNix"></param>
        /// <param name="xiBrilanixSize"></param>
        protected override void RefreshBulletControl(BulletControl xiBulletControl, IBulletRO xiBullet, float xiIndentSize, 
                                                     float xiGraphicSize, bool xiShowBrilaNix, float xiBrilanixSize)
        {
            base.RefreshBulletControl (xiBulletControl, xiBullet, xiIndentSize, 
                                       xiGraphicSize, xiShowBrilaNix, xiBrilanixSize);

            // The base refresh resets MaxHeight, so it is lifted again after the call.
            xiBulletControl.MaxHeight = int.MaxValue;
        }

        #region Methods for making this class more Embeddable
        //------------------------------------------------------

        /// <summary>
        /// Overridden method to indicate that this control should capture input keys before sending them on to the container.
        /// </summary>
        /// <param name="keyData">The keys pressed by the user.</param>
        /// <returns>Whether or not a key is considered an input key.</returns>
        protected override bool IsInputKey(Keys keyData)
        {
            Trace.Write(eTraceLevel.VERBOSE, "Entry: EmbeddableBulletBox.IsInputKey()");
            // Outside edit mode there is no owner element to ask, so only the base rules apply.
            if (IsInEditMode == false)
            {
                Trace.Write(eTraceLevel.VERBOSE, "Exit : EmbeddableBulletBox.IsInputKey()");
                return base.IsInputKey(keyData);
            }

            // always return true for editors
            if (base.IsInputKey(keyData))
            {
                Trace.Write(eTraceLevel.VERBOSE, "Exit : EmbeddableBulletBox.IsInputKey()");
                return true;
            }
            else if (mBulletBoxEditorUIElement.Owner.IsKeyMapped(keyData, mBulletBoxEditorUIElement))
            {
                Trace.Write(eTraceLevel.VERBOSE, "Exit : EmbeddableBulletBox.IsInputKey()");
                return true;
            }
            else
            {
                Trace.Write(eTraceLevel.VERBOSE, "Exit : EmbeddableBulletBox.IsInputKey()");
                // Last resort: let the hosting editor decide whether the key is an input key.
                return mBulletBoxEditorUIElement.Editor.IsInputKey(keyData);
            }
        }

        /// <summary>
        /// Internal/Embeddable IsInputKey, allowing EmbeddableUIElement to
        /// call to this control without violating its protection levels.
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected internal bool InternalIsInputKey(Keys keyData)
        {
            // Lets the embeddable UI element reach the protected IsInputKey.
            return this.IsInputKey(keyData);
        }
        /// <summary>
        /// Called when an embedded bullet editor has entered edit mode
        /// </summary>
        /// <param name="xiBulletEditorUIElement">The editor that entered edit mode</param>
        /// <returns>Whether or not the window focus was given to the embeddable editor</returns>
        public bool EnterEditMode(BulletEditorEmbeddableUIElement xiBulletEditorUIElement)
        {
            Trace.Write(eTraceLevel.VERBOSE, "Entry: EmbeddableBulletBox.EnterEditMode()");
            if (xiBulletEditorUIElement == null) throw new ArgumentNullException("xiBulletEditorUIElement");
            // Stored before anything else because the property getters and event handlers below
            // read it during Focus and layout.
            mBulletBoxEditorUIElement = xiBulletEditorUIElement;

            // Need this to make sure all events/paints are triggered to give the 
            // impression of the embedded editor being visible in edit mode.
            if (!Visible) Visible = true;

            // Add the Control to the Parent of the Owner.
            Control ownerParent = mBulletBoxEditorUIElement.Owner.GetControl(mBulletBoxEditorUIElement.OwnerContext);
            if (ownerParent != null)
            {
                // The box is hosted by the grid control itself so it draws over the cell being
                // edited.
                ownerParent.Controls.Add(this);
            }

            // Ensure that focus is given to the EmbeddableBulletBox, so it responds to keyboard/mouse events.
            mSuspendLayoutEvents = true;
            // Focus() can raise text-edited events from the bullet controls; while this flag is
            // set they are only recorded in mFireBulletTextChanged instead of reaching the grid
            // mid-activation, and the recorded change is raised once focus has settled.
            bool focusReturn = Focus();
            mSuspendLayoutEvents = false;

            // Raise the text change held back while focus was being taken, at most once, and clear
            // the flag first so a handler that re-enters this method does not raise it a second
            // time.
            if(mFireBulletTextChanged)
            {
                mFireBulletTextChanged = false;

                if(OnEmbeddedBulletTextHasChanged != null)
                {
                    OnEmbeddedBulletTextHasChanged(this, new BulletTextEditedEventArgs());
                }
            }

            // A non-empty EditPoint means edit mode came from a mouse click, so the caret is
            // placed at that point; it is then reset to Point.Empty so the next keyboard entry
            // takes the else branch.
            if (xiBulletEditorUIElement.EditPoint != Point.Empty)
            {
                // Refresh first so the bullet controls have their layout before the click point is
                // mapped onto one of them.
                Refresh();
                EnterEditMode(xiBulletEditorUIElement.EditPoint.X, xiBulletEditorUIElement.EditPoint.Y);
                xiBulletEditorUIElement.EditPoint = Point.Empty;
            }
            else
            {
                // If the point is Empty, then the user is editing via a keypress
                // so select the start of the text.
                SetCursorPosition(0, 0);
                // With the rendering panel shown, the editable bullets sit behind it; sending it
                // back and marking edit mode reveals them for keyboard entry.
                if (DisplayRenderingPanel)
                {
                    // Show that we're in edit mode.
                    mInEditMode = true;
                    mRenderingPanel.SendToBack();
                    Refresh();
                }
            }
            Trace.Write(eTraceLevel.VERBOSE, "Exit : EmbeddableBulletBox.EnterEditMode()");
            return focusReturn;
        }

        /// <summary>
        /// Called when the embedded bullet function is no longer required.
        /// </summary>
        public void ExitEditMode()
        {
            Trace.Write(eTraceLevel.VERBOSE, "Entry: EmbeddableBulletBox.ExitEditMode()");

            // A text change recorded while focus was suspended has to reach the grid before the
            // editor is torn down, or the edit would be lost along with the cleared Text.
            if (mFireBulletTextChanged)
            {
                mFireBulletTextChanged = false;

                if (OnEmbeddedBulletTextHasChanged != null)
                {
                    OnEmbeddedBulletTextHasChanged(this, new BulletTextEditedEventArgs());
                }
            }

            // Keep things clean.
            Text = String.Empty;

            if (mBulletBoxEditorUIElement != null)
            {
                // Return Focus
                Control ownerParent = mBulletBoxEditorUIElement.Owner.GetControl(mBulletBoxEditorUIElement.OwnerContext);
                if (ownerParent != null && ContainsFocus)
                {
                    ownerParent.Focus();
                }
            }

            // Become Invisible as we are not in edit mode.
            Visible = false;
            // Clearing the element last matters: IsInEditMode, ForeColor, Cursor and IsInputKey
            // all fall back to base behaviour once this is null, and the handlers above check it
            // before touching the editor.
            mBulletBoxEditorUIElement = null;
            Trace.Write(eTraceLevel.VERBOSE, "Exit : EmbeddableBulletBox.ExitEditMode()");
        }


        /// <summary>
        /// Invoke the protected OnPaintFlat method for the underlying base control, allowing
        /// the BulletEditorEmbeddableUIElement to paint this control correctly.
        /// </summary>
        /// <param name="g">The graphics object responsible for how to draw the control.</param>
        /// <param name="rect">The Rectangle to draw to.</param>
        internal void InternalInvokePaintBackground(Graphics g, Rectangle rect)
        {
            PaintEventArgs ev = new PaintEventArgs(g, rect);
            // The paint arguments only wrap the caller's Graphics and rectangle for the base
            // background painting.
            InvokePaintBackground(this, ev);
        }
        #endregion

        #endregion
        #region PrivateProtectedMethods
        //-------------------------------

        /// <summary>
        /// Moves to the next cell of the grid hosting this BulletBox.
        /// </summary>
        private void MoveToNextCell()
        {
            Trace.Write(eTraceLevel.VERBOSE, "Entry: EmbeddableBulletBox.MoveToNextCell()");

            bool specialCaseProcessed = false;

            // A GridBase two levels up may handle the move itself; only if it reports false does
            // the generic UltraGrid column and row navigation run.
            if(Parent.Parent is GridBase)
            {
                specialCaseProcessed = (Parent.Parent as GridBase).SpecialCaseMoveToNextCell();
            }

            if(specialCaseProcessed == false)
            {
                // Get the cell that hosts this editor.
                UIElement parentCell = mBulletBoxEditorUIElement.Parent;
                if (parentCell != null && parentCell is CellUIElement)
                {
                    CellUIElement cellElement = parentCell as CellUIElement;

                    // Find the Visible Position of that column within the grid.
                    int visiblePos = cellElement.Column.Header.VisiblePosition;
                    // Get The UltraGridCell that comes after that one.
                    UltraGridCell activateCell = null;

                    // On the last visible column the move wraps to cell 0 of the next row; on the
                    // last row activateCell stays null and nothing moves.
                    if (visiblePos == cellElement.Row.Band.Columns.Count - 1)
                    {
                        // Row.Index is compared with the layout's root row count, so the wrap
                        // follows that row collection.
                        if (cellElement.Row.Index != cellElement.Row.Band.Layout.Rows.Count-1)
                        {
                            // Last Visible Column - move to the first column on the next row.
                            UltraGridRow nextRow = cellElement.Row.Band.Layout.Rows[cellElement.Row.Index+1];
                            activateCell = nextRow.Cells[0];               
                        }
                    }
                    else
                    {
                        // Not last Visible Column - move to the next visible column, and remain on the same row.
                        foreach (UltraGridColumn gridColumn in cellElement.Row.Band.Columns)
                        {
                            // Columns are searched by VisiblePosition, not by collection order,
                            // because users can reorder columns.
                            if (gridColumn.Header.VisiblePosition == (visiblePos + 1))
                            {
                                activateCell = cellElement.Row.Cells[gridColumn];
                                break;
                            }
                        }
                    }

                    // Activate that cell if it is non null.
                    if (activateCell != null)
                    {
                        activateCell.Activate();

                        // After activating the new cell the grid leaves edit mode so this editor
                        // closes on the old cell.
                        if (Parent != null && Parent is UltraGrid)
                            (Parent as UltraGrid).PerformAction(UltraGridAction.ExitEditMode);
                    }
                }
            }
            Trace.Write(eTraceLevel.VERBOSE, "Exit : EmbeddableBulletBox.MoveToNextCell()");
        }

        /// <summary>
        /// Overridden to track the keys the user has pressed, and react accordingly.
        /// </summary>
        /// <param name="e">Event Parameters attributed to a KeyDown event.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            Trace.Write(eTraceLevel.VERBOSE, "Entry: EmbeddableBulletBox.OnKeyDown()");
            // Prevent a carriage return being inserted into the text when it jumps down a line during editing, but
            // still preserve the functionality of the events window and bullet spawning on several bullets.
            if ((e.KeyCode == Keys.Return || e.KeyCode == Keys.Return) && 
                e.Modifiers == Keys.Control && mBulletBoxEditorUIElement != null && 
                mBulletBoxEditorUIElement.Editor is BulletEditor)
            {
                ((BulletEditor)mBulletBoxEditorUIElement.Editor).RaiseCompleteItem();
                e.Handled = true;
            }
            else
            {
                // Exit Editing key.
                if (e.KeyCode == Keys.Escape && mBulletBoxEditorUIElement != null &&
                    mBulletBoxEditorUIElement.Editor is BulletEditor)
                {
                    ((BulletEditor)mBulletBoxEditorUIElement.Editor).ExitEditMode(true, false);
                    e.Handled = true;
                }
            }

            // The base handler always runs, even for handled keys, so its own key processing is
            // kept.
            base.OnKeyDown (e);
            Trace.Write(eTraceLevel.VERBOSE, "Exit: EmbeddableBulletBox.OnKeyDown()");
        }

        /// <summary>
        /// Overridden method to convey the correct information back to the Grid. i.e, this savePending.
        /// </summary>
        /// <param name="xiSender">The Sender of the information</param>
        /// <param name="xiArgs">The New Indentation</param>
        private void EmbeddableBulletBox_OnBulletIndentChanged(object xiSender, BulletIndentChangedEventArgs xiArgs)
        {
            Trace.Write(eTraceLevel.VERBOSE, "Entry: EmbeddableBulletBox.OnBulletIndentChanged()");
            // Indent changes during CreateLayout are skipped so only user edits mark the grid
            // value as changed. This handler does not check mBulletBoxEditorUIElement for null
            // before use.
            if (mIgnoreEvents == false)
            {
                BulletEditor ed = mBulletBoxEditorUIElement.Editor as BulletEditor;

                if (ed != null)
                {
                    ed.InternalRaiseValueChanged();
                }
            }
            Trace.Write(eTraceLevel.VERBOSE, "Exit : EmbeddableBulletBox.OnBulletIndentChanged()");
        }

         /// <summary>
        /// Overridden method to move to the bullet after the currently selected bullet if it exists, or
        /// to move to the next cell if the user presses Return on the last bullet control.
        /// </summary>
        /// <param name="sender">The control that triggered this event</param>
        /// <param name="e">The arguments for this event</param>
        protected override void BulletControl_OnRequestNextBullet(object sender, EventArgs e)
        {
            Trace.Write(eTraceLevel.VERBOSE, "Entry: EmbeddableBulletBox.OnRequestNextBullet()");
            // Within a multi-bullet box moving past any bullet but the last stays in the box; on
            // the last bullet, or in a single-bullet box, focus moves to the next cell.
            if (mAllowMultipleBullets && 
                GetSelectedIndex() != BulletControls.Length -1)
            {
                base.BulletControl_OnRequestNextBullet (sender,e);
            }
            else
            {
                MoveToNextCell();
            }
            Trace.Write(eTraceLevel.VERBOSE, "Exit : EmbeddableBulletBox.OnRequestNextBullet()");
        }

        /// <summary>
        /// Overridden method to move to the bullet earlier than the currently selected bullet if it exists.
        /// </summary>
        /// <param name="sender">The control that triggered this event</param>
        /// <param name="e">The arguments for this event</param>
        protected override void BulletControl_OnRequestPreviousBullet(object sender, EventArgs e)
        {


            Trace.Write(eTraceLevel.VERBOSE, "Entry: EmbeddableBulletBox.OnRequestPreviousBullet()");
            // Mirrors next-bullet navigation: only the first bullet, or a single-bullet box,
            // leaves for the previous cell.
            if (mAllowMultipleBullets && 
                GetSelectedIndex() != 0)
            {
                base.BulletControl_OnRequestPreviousBullet (sender,e);
            }
            else
            {
                bool specialCaseProcessed = false;

                if (Parent.Parent is GridBase)
                {
                    specialCaseProcessed = (Parent.Parent as GridBase).SpecialCaseMoveToPreviousCell();
                }

                if (specialCaseProcessed == false)
                {

                    // Get the cell that hosts this editor.
                    UIElement parentCell = mBulletBoxEditorUIElement.Parent;
                    if (parentCell != null && parentCell is CellUIElement)
                    {
                        CellUIElement cellElement = parentCell as CellUIElement;

                        // Find the Visible Position of that column within the grid.
                        int visiblePos = cellElement.Column.Header.VisiblePosition;
                        // Get The UltraGridCell that comes before that one.
                        UltraGridCell activateCell = null;

                        // On the first visible column the move wraps to the last cell of the
                        // previous row; on the first row nothing moves.
                        if (visiblePos == 0)
                        {
                            if (cellElement.Row.Index != 0)
                            {
                                // First Visible Column - move to the last column on the previous row.
                                UltraGridRow prevRow = cellElement.Row.Band.Layout.Rows[cellElement.Row.Index - 1];
                                // The last cell is taken by collection index, not by visible
                                // position.
                                activateCell = prevRow.Cells[prevRow.Cells.Count - 1];               
                            }
                        }
                        else
                        {
                            // Not first Visible Column - move to the previous visible column, and remain on the same row.
                            foreach (UltraGridColumn gridColumn in cellElement.Row.Band.Columns)
                            {
                                if (gridColumn.Header.VisiblePosition == (visiblePos - 1))
                                {
                                    activateCell = cellElement.Row.Cells[gridColumn];
                                    break;
                                }
                            }
                        }

                        // Activate that cell if it is non null.
                        if (activateCell != null)
                        {


                            // Parent is cast without a check here, unlike MoveToNextCell.
                            activateCell.Activate();
                            (Parent as UltraGrid).PerformAction(UltraGridAction.ExitEditMode);
                        }
                    }
                }

            }
            Trace.Write(eTraceLevel.VERBOSE, "Exit : EmbeddableBulletBox.OnRequestPreviousBullet()");
        }

        #endregion 

        #region BulletControl Handlers
        //------------------------------

        /// <summary>
        /// Overridden method to move the event raised by a BulletControl to accommodate the change
        /// in function required in this class.
        /// </summary>
        /// <param name="sender">The Object raising the event.</param>
        /// <param name="e">The Arguments to describe the event.</param>
        protected override void BulletControl_OnRequestNewBullet(object sender, NewBulletEventArgs e)
        {
            Trace.Write(eTraceLevel.VERBOSE, "Entry: EmbeddableBulletBox.OnRequestNewBullet()");
            // In a single-bullet box a request for a new bullet acts like moving to the next cell.
            if (mAllowMultipleBullets)
            {
                base.BulletControl_OnRequestNewBullet (sender, e);

                if (mBulletBoxEditorUIElement != null)
                {
                    BulletEditor ed = mBulletBoxEditorUIElement.Editor as BulletEditor;

                    // A new bullet changes the value, so the grid is told unless layout is being
                    // rebuilt.
                    if (ed != null && mIgnoreEvents == false)
                    {
                        ed.InternalRaiseValueChanged();
                    }
                }
            }
            else
            {
                MoveToNextCell();
            }
            Trace.Write(eTraceLevel.VERBOSE, "Exit : EmbeddableBulletBox.OnRequestNewBullet()");
        }

        /// <summary>
        /// Handler for the text edited event of a BulletControl; passes the change on to the hosting editor.
        /// </summary>
        /// <param name="xiSender"></param>
        /// <param name="xiArgs"></param>
        private void BulletControl_OnBulletTextEdited(object xiSender, BulletTextEditedEventArgs xiArgs)
        {
            Trace.Write(eTraceLevel.VERBOSE, "Entry: EmbeddableBulletBox.OnBulletTextEdited()");
            // Nothing is raised or recorded unless there is a subscriber and the box is in an
            // editing session.
            if (OnEmbeddedBulletTextHasChanged != null && mBulletBoxEditorUIElement != null)
            {
                if (!mSuspendLayoutEvents)
                    OnEmbeddedBulletTextHasChanged(xiSender, xiArgs);
                else
                    mFireBulletTextChanged = true;

                // when we call the above function the editor might get closed 
                // which will set the editor ui element to null
                if (mBulletBoxEditorUIElement != null)
                {
                    BulletEditor ed = mBulletBoxEditorUIElement.Editor as BulletEditor;

                    if (ed != null && mIgnoreEvents == false)
                    {
                        ed.InternalRaiseValueChanged();
                    }
                }
            }
            Trace.Write(eTraceLevel.VERBOSE, "Exit : EmbeddableBulletBox.OnBulletTextEdited()");
        }

        /// <summary>
        /// Handler for the SelectedTextChanged event from a BulletControl
        /// Just provides a mapping so that clients can subscribe to the BulletBox's event
        /// rather than each control inside it.
        /// </summary>
        /// <param name="sender">Object that received the event (should be a BulletControl).</param>
        /// <param name="e">Arguments of the event.</param>
        private void BulletControl_SelectedTextChanged(object sender, EventArgs e)
        {
            // Only events from bullet controls are passed on as this box's own
            // SelectedTextChanged.
            if( sender is BulletControl )
            {
                OnSelectedTextChanged(e);
            }
        }

        /// <summary>
        /// Event Handler for the Enter event on this control.
        /// Sends the format of the current bullet event back, so that the bullet editor toolbar
        /// can be formatted.
        /// </summary>
        /// <param name="sender">Object that received the event.</param>
        /// <param name="e">Arguments of the event.</param>
        private void EmbeddableBulletBox_Enter(object sender, EventArgs e)
        {
            // The format toolbar is only updated in Events mode.
            if( ApplicationStateManager.Instance.CurrentMode == eApplicationMode.Events )
            {
                Point mouseScreenPos = Cursor.Position;
                // Enter carries no position, so the mouse location picks the bullet that was
                // clicked; keyboard entry with the mouse elsewhere raises nothing.
                Point mouseClientPos = this.PointToClient(mouseScreenPos);

                foreach( BulletControl control in this.BulletControls )
                {
                    // Each bullet whose bounds hold the point raises the format event.
                    if( control.Bounds.Contains(mouseClientPos) )
                    {
                        IBulletRO bulletRO = control.Bullet;

                        if( OnFormatEmbeddedBullet != null )
                        {
                            OnFormatEmbeddedBullet(this, new BulletFormatChangedEventArgs(bulletRO));
                        }
                    }
                }
            }
        }
        #endregion
    }
}
