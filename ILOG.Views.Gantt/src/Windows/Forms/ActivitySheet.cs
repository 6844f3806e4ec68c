/*
 * Shows one activity per row of a Gantt model, draws the constraint links between those
 * activities, and turns mouse drags into activity edits, new constraints or row selections. When a
 * model is set it subscribes to the model's activity, constraint and reservation change events,
 * and it unsubscribes before the model changes. Each change becomes a targeted repaint and, for
 * constraints, an update of a shared ConstraintsCache. OnActivityMouseDown records the clicked
 * activity and raises an interaction-start flag. OnMouseMove turns that into one of three
 * interaction modes, all kept as bits in one flag word, and mouse up or a cancel-mode message ends
 * the interaction through StopInteraction, which commits or discards the result. Painting,
 * printing and hit testing of links all build the link path through GetConstraintLinkPath, then
 * either use it directly or hand it to the owner-draw events.
 */
namespace ILOG.Views.Gantt.Windows.Forms
{

    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Collections;
    using System.Drawing;
    using System.Diagnostics;
    using System.Drawing.Printing;
    using System.Text;
    using System.Windows.Forms;
    using ILOG.Views.Gantt.Windows.Forms.Printing;
    using ILOG.Views.Internal.Expressions;
    using ILOG.Views.Gantt.Data;

    /// <summary>
    /// ActivitySheet is a GanttSheet that displays the Activities of a Gantt model.
    /// </summary>
    [LicenseProvider(typeof(ILOGWinFormsLicenseProvider))]
    public partial class ActivitySheet : GanttSheet
    {

        /// <summary>
        /// Holds the TimeLine.Adjusting value from before OnActivityMouseDown forced it to true;
        /// every StopInteraction branch that ends an interaction puts it back.
        /// </summary>
        private bool _oldTimeLineAdjusting;
        /// <summary>
        /// The raw tooltip format string is kept next to its parsed Expression so the getter can
        /// return exactly what was set, while tooltips are evaluated from the parsed form.
        /// </summary>
        private string _constraintTooltip;
        private Expression _constraintTooltipExpression;
        /// <summary>
        /// Created lazily by the first GetConstraintToolTip call and then reused, with only its
        /// Object swapped for each constraint.
        /// </summary>
        private GanttEvaluationContext _constraintTooltipContext;
        /// <summary>
        /// Row collection that, after each base insert, removal or clear, invalidates the sheet's
        /// constraints cache. The cache paints and hit-tests by visible row range, so it must never
        /// outlive a change to the rows.
        /// </summary>
        private class ActivitySheetRowCollection : GanttSheetRowCollection
        {
            public ActivitySheetRowCollection(ActivitySheet sheet)
                : base(sheet)
            {
            }

            /// <summary>
            /// The base handler runs first, so the rows are already updated by the time the cache
            /// is invalidated.
            /// </summary>
            protected override void OnInsertRangeComplete(int index,
                ICollection value)
            {
                base.OnInsertRangeComplete(index, value);
                ((ActivitySheet)Sheet).InvalidateConstraintsCache();
            }

            protected override void OnRemoveRange(int index, ICollection value)
            {
                base.OnRemoveRange(index, value);
                ((ActivitySheet)Sheet).InvalidateConstraintsCache();
            }

            protected override void OnRemove(int index, Object value)
            {
                base.OnRemove(index, value);
                ((ActivitySheet)Sheet).InvalidateConstraintsCache();
            }

            protected override void OnClear()
            {
                base.OnClear();
                ((ActivitySheet)Sheet).InvalidateConstraintsCache();
            }

            protected override void OnInsertComplete(int index, Object value)
            {
                base.OnInsertComplete(index, value);
                ((ActivitySheet)Sheet).InvalidateConstraintsCache();
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ActivitySheet"/> class.
        /// </summary>
        public ActivitySheet()
            : this(true)
        {
        }


        /// <summary>
        /// Replaces the base row collection with the cache-invalidating one, installs and parses
        /// the default constraint tooltip, and enables constraint creation. _flags starts at zero,
        /// so setting CanCreateConstraint to true here counts as a change and raises
        /// CanCreateConstraintChanged.
        /// </summary>
        internal ActivitySheet(bool checkLicense)
            : base(checkLicense)
		{
            this._rows = new ActivitySheetRowCollection(this);
            this._constraintTooltip = ActivitySheet._defaultConstraintToolTip;
            this._constraintTooltipExpression =
                new Expression(this._constraintTooltip);
            this.CanCreateConstraint = true;
            // The constraints cache is handed this sheet so it can call back into PaintConstraint
            // and HitTestConstraint.
            this._cache = new ConstraintsCache(this);
        }

        /// <summary>
        /// Bits of _flags. FlagInteractionStart marks a mouse-down on an activity before the drag
        /// has chosen a mode. FlagCreatingConstraint, FlagMovingActivity and FlagSelectingRows are
        /// the chosen modes. FlagMoveAborted marks a move whose pointer has strayed too far
        /// vertically. FlagCanCreateConstraint backs the public property. The mouse handlers clear
        /// one interaction bit before setting the next.
        /// </summary>
        private const ushort FlagMovingActivity = 0x1;
        private const ushort FlagCanCreateConstraint = 0x2;
        private const ushort FlagCreatingConstraint = 0x4;
        private const ushort FlagInteractionStart = 0x8;
        private const ushort FlagMoveAborted = 0x10;
        private const ushort FlagSelectingRows = 0x20;
        private ushort _flags;

        /// <summary>
        /// Sets or clears the given bits. Example: with _flags 0x3, clearing 0x2 gives 0x3 &amp;
        /// ~0x2 = 0x1.
        /// </summary>
        private void SetFlag(ushort flag, bool value)
        {
            if (value)
            {
                _flags |= flag;
            }
            else
            {
                // The cast is needed because ~ on a ushort yields an int in C#.
                _flags &= (ushort)~flag;
            }
        }

        /// <summary>
        /// True if any bit of the mask is set; callers pass single-bit flags.
        /// </summary>
        private bool GetFlag(ushort flag)
        {
            return (_flags & flag) != 0;
        }

        /// <summary>
        /// Creates default bar styles.
        /// </summary>
        protected override void CreateDefaultBarStyles()
        {
            // Adds four default styles in this order: the normal activity bar with reservations as
            // right-hand text, a progress bar, a summary bar and a milestone. Each style's
            // StyleFor value is the string that ties it to a kind of activity.
            ActivityBarStyle style;
            // Normal
            style = new ActivityBarStyle();
            style.RightText.Value = "Reservations";
            style.Name = GanttResourceManager.GetString("ActivityStyleName");
            style.StyleFor = "Normal";
            ActivityBarStyles.Add(style);

            // WorkComplete
            style = new ActivityBarStyle();
            style.Name = GanttResourceManager.GetString("ProgressStyleName");
            style.StyleFor = "Normal";
            // Top and bottom margins of 0.25 draw the progress bar thinner than the normal bar.
            // The bar runs to the WorkComplete property, is dragged with the percent cursor, and
            // its start cannot be edited.
            style.Bar.TopMargin = 0.25f;
            style.Bar.BottomMargin = 0.25f;
            style.ToProperty = "WorkComplete";
            style.Bar.Color = Color.ForestGreen;
            style.ToPropertyCursor = GanttSheet.PercentCursor;
            style.CanEditFromProperty = false;
            ActivityBarStyles.Add(style);

            // Summary
            style = new ActivityBarStyle();
            style.Name = GanttResourceManager.GetString("SummaryStyleName");
            // Summary bars are black, with down-pentagon symbols at both ends and a bottom margin
            // of half the row band.
            style.StyleFor = "IsSummary";
            style.Bar.Color = Color.Black;
            style.Bar.BorderColor = Color.Black;
            style.Bar.BottomMargin = 0.5f;
            style.StartSymbol.Color = Color.Black;
            style.StartSymbol.BorderColor = Color.Black;
            style.EndSymbol.Color = Color.Black;
            style.EndSymbol.BorderColor = Color.Black;
            style.StartSymbol.Shape = BarSymbolShape.DownPentagon;
            style.EndSymbol.Shape = BarSymbolShape.DownPentagon;
            ActivityBarStyles.Add(style);

            // Milestone
            style = new ActivityBarStyle();
            style.Name = GanttResourceManager.GetString("MilestoneStyleName");
            // The milestone's ToProperty is StartTime, its only symbol is a diamond at the start,
            // and its right-hand label shows the start time in the "m" format.
            style.ToProperty = "StartTime";
            style.StyleFor = "Milestone";
            style.Bar.TopMargin = 1;
            style.RightText.Value = "{StartTime:m}";
            style.StartSymbol.Color = Color.Black;
            style.StartSymbol.BorderColor = Color.Black;
            style.StartSymbol.Shape = BarSymbolShape.Diamond;
            ActivityBarStyles.Add(style);
        }

        #region Constraints iforms properties

        private bool _constraintsOwnerDraw = false;

        /// <summary>
        /// When true, PaintConstraint and HitTestConstraint do not draw or test links themselves;
        /// they raise DrawConstraintLink and HitTestConstraintLink with the computed path instead.
        /// A change triggers a full repaint and then the changed event.
        /// </summary>
        [LocalizableAttribute(true)]
        [DefaultValue(false)]
        [Category("Behavior")]
        [Description("Indicates if the user will handle the painting and hit testing of constraint links.")]
        public bool ConstraintsOwnerDraw
        {
            get
            {
                return this._constraintsOwnerDraw;
            }

            set
            {
                if (this._constraintsOwnerDraw != value)
                {
                    this._constraintsOwnerDraw = value;
                    InternalInvalidate();
                    OnConstraintsOwnerDrawChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Object identity keys for the control's Events list; each add, remove and FireEvent for
        /// one event must use the same key.
        /// </summary>
        private static readonly object EventConstraintsOwnerDrawChanged = new object();

        /// <summary>
        /// Event raised when the value of ConstraintsOwnerDraw has changed.
        /// </summary>
        [Category("Property Changed")]
        [Description("Occurs when the ConstraintsOwnerDraw property is changed on the control.")]
        public event EventHandler ConstraintsOwnerDrawChanged
        {
            add { Events.AddHandler(ActivitySheet.EventConstraintsOwnerDrawChanged, value); }
            remove { Events.RemoveHandler(ActivitySheet.EventConstraintsOwnerDrawChanged, value); }
        }

        protected virtual void OnConstraintsOwnerDrawChanged(EventArgs e)
        {
            FireEvent(ActivitySheet.EventConstraintsOwnerDrawChanged, e);
        }

        /// <summary>
        /// One args instance is reused for every owner-drawn link: it is initialized just before
        /// the event is raised and cleaned right after.
        /// </summary>
        private DrawConstraintLinkEventArgs _constraintsOwnerDrawArgs = new DrawConstraintLinkEventArgs();

        /// <summary>
        /// In owner-draw mode, if no handler is attached, nothing is drawn for the link.
        /// </summary>
        protected virtual void OnDrawConstraintLink(DrawConstraintLinkEventArgs e)
        {
            if (DrawConstraintLink != null)
            {
                DrawConstraintLink(this, e);
            }
        }

        private HitTestConstraintLinkEventArgs _constraintsOwnerHitTestArgs = new HitTestConstraintLinkEventArgs();
        /// <summary>
        /// Calls the HitTestConstraintLink event.
        /// </summary>
        /// <param name="e">Event data to send to the event.</param>
        protected virtual void OnHitTestConstraintLink(HitTestConstraintLinkEventArgs e)
        {
            if (HitTestConstraintLink != null)
            {
                HitTestConstraintLink(this, e);
            }
        }

        /// <summary>
        /// Looks up the delegate stored under the key and invokes it with this sheet as sender;
        /// with no subscribers the lookup yields null and nothing happens.
        /// </summary>
        private void FireEvent(Object key, EventArgs e)
        {
            EventHandler eventHandler = (EventHandler)Events[key];
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
        }
        #endregion

        #region Constraints forms properties

        /// <summary>
        /// ConstraintLinkStyle.None turns off link painting on screen, link hit testing, link
        /// bounds and link invalidation across the sheet.
        /// </summary>
        private bool ConstraintsVisible()
        {
            return ConstraintLinkStyle != ConstraintLinkStyle.None;
        }

        private ConstraintLinkStyle _constraintLinkStyle = ConstraintLinkStyle.Direct;

        /// <summary>
        /// Changing the style repaints the whole sheet, because links can switch between hidden and
        /// shown or change shape.
        /// </summary>
        [DefaultValue(ConstraintLinkStyle.Direct)]
        [Category("Appearance")]
        [Description("The style of constraint links between activities.")]
        public ConstraintLinkStyle ConstraintLinkStyle
        {
            get
            {
                return this._constraintLinkStyle;
            }

            set
            {
                if (this._constraintLinkStyle != value)
                {
                    this._constraintLinkStyle = value;
                    InternalInvalidate();
                    OnConstraintLinkStyleChanged(EventArgs.Empty);
                }
            }
        }

        private static readonly object EventConstraintLinkStyleChanged = new object();

        /// <summary>
        /// Event raised when the value of ConstraintLinkStyle has changed.
        /// </summary>
        [Category("Property Changed")]
        [Description("Occurs when the ConstraintLinkStyle property is changed on the control.")]
        public event EventHandler ConstraintLinkStyleChanged
        {
            add { Events.AddHandler(ActivitySheet.EventConstraintLinkStyleChanged, value); }
            remove { Events.RemoveHandler(ActivitySheet.EventConstraintLinkStyleChanged, value); }
        }

        protected virtual void OnConstraintLinkStyleChanged(EventArgs e)
        {
            FireEvent(ActivitySheet.EventConstraintLinkStyleChanged, e);
        }

        /// <summary>
        /// Detect when our ForeColor and current constraints color changes
        /// to repaint constraints.
        /// </summary>
        /// <param name="e">Event data.</param>
        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
            // With no explicit ConstraintsColor, the effective link color follows ForeColor. In
            // that case the links are repainted (only if visible) and ConstraintsColorChanged is
            // raised. With an explicit color, a ForeColor change does not affect the links.
            if (this._constraintsColor == Color.Empty)
            {
                if (ConstraintsVisible())
                {
                    InternalInvalidate();
                }
                OnConstraintsColorChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Color.Empty means "no explicit color": the getter then falls back to ForeColor.
        /// </summary>
        private Color _constraintsColor = Color.Empty;

        /// <summary>
        /// Setting Color.Empty returns to following ForeColor. The repaint happens only when links
        /// are shown, but the changed event is raised for any real change.
        /// </summary>
        [Category("Colors")]
        [Description("The color of constraint links.")]
        [AmbientValue(typeof(Color), "")]
        public Color ConstraintsColor
        {
            get
            {
                if (this._constraintsColor != Color.Empty)
                    return this._constraintsColor;
                return ForeColor;
            }

            set
            {
                if (this._constraintsColor != value)
                {
                    this._constraintsColor = value;
                    if (ConstraintsVisible()) InternalInvalidate();
                    OnConstraintsColorChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Designer serialization hook: only an explicitly set color is persisted, so an inherited
        /// ForeColor is not written out.
        /// </summary>
        internal bool ShouldSerializeConstraintsColor()
        {
            return !(this._constraintsColor == Color.Empty);
        }

        private static readonly object EventConstraintsColorChanged = new object();

        /// <summary>
        /// Event raised when the value of ConstraintsColor has changed.
        /// </summary>
        [Category("Property Changed")]
        [Description("Occurs when the ConstraintsColor property is changed on the control.")]
        public event EventHandler ConstraintsColorChanged
        {
            add { Events.AddHandler(ActivitySheet.EventConstraintsColorChanged, value); }
            remove { Events.RemoveHandler(ActivitySheet.EventConstraintsColorChanged, value); }
        }

        protected virtual void OnConstraintsColorChanged(EventArgs e)
        {
            FireEvent(ActivitySheet.EventConstraintsColorChanged, e);
        }

        #endregion

        #region RowController

        /// <summary>
        /// Gets or sets the row controller that controls
        /// the order in which the rows are displayed.
        /// </summary>
        [DefaultValue(null)]
        [Description("The row controller for this activity sheet.")]
        [Category("Data")]
        public new IActivityRowController RowController
        {
            // OnGanttRowControllerChanging rejects controllers that do not implement
            // IActivityRowController, so this cast holds for every controller accepted there.
            get {
                return (IActivityRowController)base.RowController; }
            set { base.RowController = value; }
        }

        /// <summary>
        /// Gets the index of the row containing an Activity.
        /// </summary>
        /// <param name="activity">The Activity.</param>
        /// <returns>The index of the first row containing the activity.
        /// If the activity does not appear in any row, -1 is returned.
        /// </returns>
        public int GetRowIndex(IActivity activity)
        {
            // Without a row controller every activity counts as not shown, so callers that test
            // for -1 return empty bounds or skip work.
            IActivityRowController rc = RowController;
            return (rc == null) ? - 1 : rc.IndexOfRow(activity);
        }

        /// <summary>
        /// Gets the Activity at a given row.
        /// </summary>
        /// <param name="rowIndex">The row index.</param>
        /// <returns>
        /// The activity displayed at that row, or
        /// <code>null</code> if the row index is out of bounds.
        /// </returns>
        public IActivity GetActivityAt(int rowIndex)
        {
            // Returns null without a row controller, which makes PaintRow and HitTest do nothing
            // for that row.
            IActivityRowController rc = RowController;
            return (rc == null)? null: rc.GetActivityAt(rowIndex);
        }

        /// <summary>
        /// Called by the base implementation before changing
        /// the row controller.
        /// </summary>
        /// <param name="rowController">The new row controller.</param>
        protected override void OnGanttRowControllerChanging(IGanttRowController rowController)
        {
            // Null is allowed, to detach the controller; any other non-activity controller fails
            // before the base class records it.
            if (rowController != null &&
                !(rowController is IActivityRowController))
            {
                throw new System.NotSupportedException(
                    "The row controller must implement IActivityRowController");
            }
            base.OnGanttRowControllerChanging(rowController);
        }

        #endregion // Rows

        #region ModelChangingAndChanged

        /// <summary>
        /// Drops the tooltip and any interaction or constraint-creation target, since they refer to
        /// objects of the outgoing model, and invalidates the constraints cache. The model's events
        /// are then detached. Removing a new delegate works because delegates to the same instance
        /// method compare equal.
        /// </summary>
        protected override void OnGanttModelChanging()
        {
            this._tooltipObject = null;
            this._interactionActivity = null;
            this._interactionActivityBarStyleInfo.Reset();
            this._constraintCreationDestination = null;
            this._constraintCreationDestinationBarStyleInfo.Reset();
            InvalidateConstraintsCache();
            base.OnGanttModelChanging();
            if (GanttModel != null)
            {
                GanttModel.ActivitiesChanged -= new ActivitiesChangeEventHandler(ActivitiesChanged);
                GanttModel.ActivitiesChanging -= new ActivitiesChangeEventHandler(ActivitiesChanging);
                GanttModel.ConstraintsChanged -= new ConstraintsChangeEventHandler(ConstraintsChanged);
                GanttModel.ConstraintsChanging -= new ConstraintsChangeEventHandler(ConstraintsChanging);
                GanttModel.ReservationsChanging -= new ReservationsChangeEventHandler(ReservationsChanging);
                GanttModel.ReservationsChanged -= new ReservationsChangeEventHandler(ReservationsChanged);
            }
        }

        /// <summary>
        /// Counterpart of OnGanttModelChanging: the same six handlers are attached to the incoming
        /// model after the base class has switched to it.
        /// </summary>
        protected override void OnGanttModelChanged()
        {
            base.OnGanttModelChanged();
            if (GanttModel != null)
            {
                GanttModel.ActivitiesChanged += new ActivitiesChangeEventHandler(ActivitiesChanged);
                GanttModel.ActivitiesChanging += new ActivitiesChangeEventHandler(ActivitiesChanging);
                GanttModel.ConstraintsChanged += new ConstraintsChangeEventHandler(ConstraintsChanged);
                GanttModel.ConstraintsChanging += new ConstraintsChangeEventHandler(ConstraintsChanging);
                GanttModel.ReservationsChanging += new ReservationsChangeEventHandler(ReservationsChanging);
                GanttModel.ReservationsChanged += new ReservationsChangeEventHandler(ReservationsChanged);
            }
        }

        /// <summary>
        /// Resets the bar style cache for each removed activity and, recursively, for all of its
        /// descendants. Example: a parent with one child that has one child of its own gives three
        /// resets.
        /// </summary>
        private void ActivitiesRemoved(ICollection activities)
        {
            foreach (IActivity activity in activities)
            {
                this.ResetActivityBarStyleCache(activity);
                if (activity.ChildActivities.Count > 0)
                {
                    ActivitiesRemoved(activity.ChildActivities);
                }
            }
        }


        /// <summary>
        /// If the activity being dragged has left the model, the interaction is ended through the
        /// committing StopInteraction path first. A property change resets that activity's style
        /// cache. ActivitiesChanging already invalidated the old area, so the new area is
        /// invalidated here unless the activity is Adjusting, as it is during an instant-editing
        /// drag. Add needs no work, and any other action resets every style cache and repaints
        /// everything.
        /// </summary>
        private void ActivitiesChanged(Object sender, ActivitiesChangeEventArgs e)
        {
            this._tooltipObject = null;
            if (_interactionActivity != null && !_interactionActivity.IsInModel)
            {
                StopInteraction();
            }
            switch (e.Action)
            {
                case ActivitiesAction.Delete:
                    this.ActivitiesRemoved(e.Children);
                    break;
                case ActivitiesAction.PropertyChange:
                    this.ResetActivityBarStyleCache(e.Activity);
                    if (!e.Activity.Adjusting)
                    {
                        InvalidateActivity(e.Activity);
                        // During a move, Update paints the invalidated area at once so the bar
                        // keeps up with the pointer, instead of waiting for the next paint
                        // message.
                        if (this.GetFlag(FlagMovingActivity) && CanInvalidate)
                            Update();
                    }
                    break;
                case ActivitiesAction.Add:
                    break;
                default:
                    this.ResetActivityBarStylesCache();
                    InternalInvalidate();
                    break;
            }
        }

        /// <summary>
        /// Runs before a property change, so the activity's old row and links are invalidated while
        /// they still have their old geometry; ActivitiesChanged invalidates the new state.
        /// </summary>
        private void ActivitiesChanging(Object sender, ActivitiesChangeEventArgs e)
        {
            if (e.Action == ActivitiesAction.PropertyChange)
            {
                InvalidateActivity(e.Activity);
                return;
            }
        }

        /// <summary>
        /// For an Add of twenty or more constraints, one full repaint replaces per-link
        /// invalidation. Every added constraint still goes into the cache. Example: five
        /// constraints give five cache adds and five targeted invalidations; twenty-five give one
        /// full repaint and twenty-five adds.
        /// </summary>
        private void ConstraintsChanged(Object sender, ConstraintsChangeEventArgs e)
        {
            _tooltipObject = null;
            switch (e.Action)
            {
                case ConstraintsAction.Add:
                    if (e.Constraints.Length >= 20)
                    {
                        InternalInvalidate();
                    }
                    foreach (IConstraint constraint in e.Constraints)
                    {
                        this._cache.Add(constraint);
                        if (e.Constraints.Length < 20)
                        {
                            InvalidateConstraint(constraint);
                        }
                    }

                    break;
                case ConstraintsAction.Reset:
                    InvalidateConstraintsCache();
                    InternalInvalidate();
                    break;
                // Deletions are handled in ConstraintsChanging, while the links still exist and
                // their bounds can still be computed.
                case ConstraintsAction.Delete:
                    break;
                case ConstraintsAction.PropertyChange:
                    InvalidateConstraint(e.Constraint);
                    break;
            }
        }

        /// <summary>
        /// Before a delete, each link is invalidated (unless the batch has twenty or more, which
        /// repaints everything) and is then removed from the cache. The invalidation comes first
        /// because it needs the link's current bounds.
        /// </summary>
        private void ConstraintsChanging(Object sender, ConstraintsChangeEventArgs e)
        {
            switch (e.Action)
            {
                case ConstraintsAction.Delete:
                    if (e.Constraints.Length >= 20)
                    {
                        InternalInvalidate();
                    }
                    foreach (IConstraint constraint in e.Constraints)
                    {
                        if (e.Constraints.Length < 20)
                        {
                            InvalidateConstraint(constraint);
                        }
                        this._cache.Remove(constraint);
                    }

                    break;
                case ConstraintsAction.PropertyChange:
                    InvalidateConstraint(e.Constraint);
                    break;
            }
        }

        /// <summary>
        /// Before a reservation change, the owning activities' rows are invalidated. Reset, or a
        /// batch of twenty or more, skips this because ReservationsChanged then repaints the whole
        /// sheet.
        /// </summary>
        private void ReservationsChanging(Object sender, ReservationsChangeEventArgs e)
        {
            if (e.Action != ReservationsAction.Reset
                && e.Reservations.Length < 20)
            {
                foreach (IReservation reservation in e.Reservations)
                {
                    InvalidateActivity(reservation.Activity);
                }
            }
        }

        /// <summary>
        /// After the change, a Reset or a batch of twenty or more repaints everything; smaller
        /// batches invalidate only the rows of the affected activities.
        /// </summary>
        private void ReservationsChanged(Object sender, ReservationsChangeEventArgs e)
        {
            if (e.Action == ReservationsAction.Reset
                || e.Reservations.Length >= 20)
            {
                InternalInvalidate();
                return;
            }
            foreach (IReservation reservation in e.Reservations)
            {
                InvalidateActivity(reservation.Activity);
            }
        }

        #endregion

        #region Bounds

        /// <summary>
        /// Bar and symbol bounds for one chosen style, not the whole style collection, at the given
        /// row. OnActivityMouseDown uses it for the clicked bar, and the ghost takes its Y, its
        /// Height and the vertical abort distance from it.
        /// </summary>
        private RectangleF GetStrictActivityBounds(IActivity activity,
                                                   ActivityBarStyle style,
                                                   int row)
        {
            RectangleF result;
            using (Graphics g = CreateGraphics())
                result = style.GetBarAndSymbolBounds(g, activity, this, GetRowPosition(row));
            return result;
        }

        /// <summary>
        /// Returns the bounds of an Activity.
        /// </summary>
        /// <remarks>
        /// This method computes the bounds of the Activity if the activity is
        /// to be painted now, in the current context. The bounds of the
        /// Activity may include all its components: bars, start/end symbols
        /// and labels.
        /// </remarks>
        /// <param name="activity">The Activity.</param>
        /// <returns>The Activity bounds.</returns>
        public RectangleF GetActivityBounds(IActivity activity)
        {
            // A temporary Graphics is used for text and symbol measurement and is disposed when
            // the call returns.
            using (Graphics g = CreateGraphics())
                return GetActivityBounds(g, activity);
        }

        /// <summary>
        /// Returns the bounds of an Activity.
        /// </summary>
        /// <remarks>
        /// This method computes the bounds of the Activity if the Activity is
        /// to be painted now, in the current context. The bounds of the
        /// Activity may include all its components: bars, start/end symbols
        /// and labels.
        /// </remarks>
        /// <param name="g">The Graphics instance.</param>
        /// <param name="activity">The Activity.</param>
        /// <returns>The Activity bounds.</returns>
        public RectangleF GetActivityBounds(Graphics g, IActivity activity)
        {
            // Asks the activity's style collection for the full bounds, labels included. An
            // activity with no styles has empty bounds.
            ActivityBarStyleCollection styles = GetActivityBarStyles(activity);
            if (styles != null)
                return styles.GetBounds(g, activity, this, this.Font, GetRowPosition(GetRowIndex(activity)));
            else return RectangleF.Empty;
        }

        /// <summary>
        /// Returns the bounds of an Activity including bars and start/end symbols.
        /// </summary>
        /// <remarks>
        /// This method computes the bounds of the Activity if the activity is
        /// to be painted now, in the current context. The bounds takes
        /// into account the start/end symbols if they are present. It does
        /// not include labels.
        /// </remarks>
        /// <param name="activity">The Activity.</param>
        /// <returns>The Activity bounds.</returns>
        public RectangleF GetActivityBarBounds(IActivity activity)
        {
            using (Graphics g = CreateGraphics())
                return GetActivityBarBounds(g, activity);
        }

        /// <summary>
        /// Returns the bounds of an Activity including bars and start/end symbols.
        /// </summary>
        /// <remarks>
        /// This method computes the bounds of the Activity if the activity is
        /// to be painted now, in the current context. The bounds takes
        /// into account the start/end symbols if they are present. It does
        /// not include labels.
        /// </remarks>
        /// <param name="g">The Graphics instance.</param>
        /// <param name="activity">The Activity.</param>
        /// <returns>The Activity bounds.</returns>
        public RectangleF GetActivityBarBounds(Graphics g, IActivity activity)
        {
            // An activity that is not in any row has empty bounds, so the position lookup is never
            // given -1.
            int rowIndex = GetRowIndex(activity);
            if (rowIndex == -1)
                return RectangleF.Empty;
            return this.GetActivityBarBounds(g, activity, GetRowPosition(rowIndex));
        }

        internal RectangleF GetActivityBarBounds(Graphics g, IActivity activity, int rowPosition)
        {
            ActivityBarStyleCollection styles = GetActivityBarStyles(activity);
            if (styles != null)
                return styles.GetBarAndSymbolBounds(g, activity, this, rowPosition);
            else return RectangleF.Empty;
        }

        /// <summary>
        /// Same row lookup as GetActivityBarBounds, but asks the style collection for its
        /// GetBoundsForLinks bounds.
        /// </summary>
        internal RectangleF GetBoundsForLinks(Graphics g, IActivity activity)
        {
            int rowIndex = GetRowIndex(activity);
            if (rowIndex == -1)
                return RectangleF.Empty;
            return this.GetBoundsForLinks(g, activity, GetRowPosition(rowIndex));
        }

        internal RectangleF GetBoundsForLinks(Graphics g, IActivity activity, int rowPosition)
        {
            ActivityBarStyleCollection styles = GetActivityBarStyles(activity);
            if (styles != null)
                return styles.GetBoundsForLinks(g, activity, this, rowPosition);
            else return RectangleF.Empty;
        }

        /// <summary>
        /// Returns the bounds of a Constraint.
        /// </summary>
        /// <remarks>
        /// This method computes the bounds of the Constraint if the constraint
        /// is to be painted now, in the current context.
        /// </remarks>
        /// <param name="constraint">The Constraint.</param>
        /// <returns>The Constraint bounds.</returns>
        public RectangleF GetConstraintBounds(IConstraint constraint)
        {
            // Hidden links have empty bounds; the Graphics overload repeats this check for callers
            // that supply their own Graphics.
            if (!ConstraintsVisible())
                return RectangleF.Empty;
            using (Graphics g = CreateGraphics())
            {
                return GetConstraintBounds(g, constraint);
            }
        }

        /// <summary>
        /// Returns the bounds of a Constraint.
        /// </summary>
        /// <remarks>
        /// This method computes the bounds of the Constraint if the constraint
        /// is to be painted now, in the current context.
        /// </remarks>
        /// <param name="g">The Graphics instance.</param>
        /// <param name="constraint">The Constraint.</param>
        /// <returns>The Constraint bounds.</returns>
        public RectangleF GetConstraintBounds(Graphics g, IConstraint constraint)
        {
            if (!ConstraintsVisible())
                return RectangleF.Empty;
            // Empty when either end is not in a row or has no bar bounds.
            int toRowIndex = GetRowIndex(constraint.ToActivity);
            if (toRowIndex == -1)
                return RectangleF.Empty;

            int fromRowIndex = GetRowIndex(constraint.FromActivity);
            if (fromRowIndex == -1)
                return RectangleF.Empty;
            RectangleF fromBounds = GetActivityBarBounds(g, constraint.FromActivity);
            RectangleF toBounds = GetActivityBarBounds(g, constraint.ToActivity);
            if (fromBounds.IsEmpty || toBounds.IsEmpty)
                return RectangleF.Empty;
            // The result is the union of both bars' bounds, widened on each side by
            // constraintLinkOffset, with one pixel added to width and height. Example: bars
            // spanning X 100–150, Y 40–52 and X 200–260, Y 60–72 give left 90, top 40, right 270,
            // bottom 72, so the rectangle is (90, 40, 181, 33).
            float left = Math.Min(fromBounds.X, toBounds.X);
            float top = Math.Min(fromBounds.Y, toBounds.Y);
            float right = Math.Max(fromBounds.Right, toBounds.Right);
            float bottom = Math.Max(fromBounds.Bottom, toBounds.Bottom);

            left -= ActivitySheet.constraintLinkOffset;

            right += ActivitySheet.constraintLinkOffset;
            return new RectangleF(left, top, right - left + 1, bottom - top + 1);
        }

        /// <summary>
        /// A link counts as off screen only when both ends lie above the first visible row or both
        /// lie below the last. Example: with rows 10–20 visible, a link from row 5 to row 30
        /// crosses the view and stays visible.
        /// </summary>
        private bool IsConstraintVisible(IConstraint constraint)
        {
            int fromRowIndex = GetRowIndex(constraint.FromActivity);
            if (fromRowIndex == -1)
                return false;
            int toRowIndex = GetRowIndex(constraint.ToActivity);
            if (toRowIndex == -1)
                return false;
            int firstVisibleRow = FirstVisibleRow;
            if (fromRowIndex < firstVisibleRow && toRowIndex < firstVisibleRow)
                return false;
            int lastVisibleRow = LastVisibleRow;
            if (fromRowIndex > lastVisibleRow && toRowIndex > lastVisibleRow)
                return false;
            return true;
        }

        /// <summary>
        /// Invalidate the bounds of a Constraint.
        /// </summary>
        /// <param name="constraint">The Constraint.</param>
        public void InvalidateConstraint(IConstraint constraint)
        {
            // Skips the Graphics work when painting is off, links are hidden, or both ends are off
            // screen.
            if (!CanInvalidate || !ConstraintsVisible())
                return;
            if (!IsConstraintVisible(constraint)) return;
            using (Graphics g = CreateGraphics())
            {
                RectangleF bounds = GetConstraintBounds(g, constraint);
                // The bounds are clipped to the time area. An empty intersection means nothing
                // visible changes; otherwise the area is rounded to whole pixels and grown by one
                // pixel on each side before invalidating.
                bounds.Intersect(TimeRectangle);

                if (bounds.Width == 0 || bounds.Height == 0)
                    return;
                Rectangle r = ILOG.Views.Internal.Drawing.DrawUtil.CropRectangle(bounds);
                r.Inflate(1, 1);
                Invalidate(r);
            }
        }

        /// <summary>
        /// Same clip, round and inflate steps as InvalidateConstraint, applied to the activity's
        /// full bounds, labels included.
        /// </summary>
        private void InvalidateActivityBar(IActivity activity)
        {
            if (CanInvalidate)
            {
                RectangleF bounds = GetActivityBounds(activity);
                bounds.Intersect(TimeRectangle);
                if (bounds.Width == 0 || bounds.Height == 0)
                    return;
                Rectangle r = ILOG.Views.Internal.Drawing.DrawUtil.CropRectangle(bounds);
                r.Inflate(1, 1);
                Invalidate(r);
            }
        }

        /// <summary>
        /// Invalidate the bounds of an Activity.
        /// </summary>
        /// <param name="activity">The Activity.</param>
        public void InvalidateActivity(IActivity activity)
        {
            // Invalidates the whole row and, when links are shown, every link that starts or ends
            // at the activity, because the link paths follow the bar.
            if (CanInvalidate)
            {
                int rowIndex = GetRowIndex(activity);
                if (rowIndex != -1)
                {
                    InvalidateRow(rowIndex);
                    if (ConstraintsVisible())
                    {
                        foreach (IConstraint constraint in activity.FromConstraints)
                        {
                            InvalidateConstraint(constraint);
                        }
                        foreach (IConstraint constraint in activity.ToConstraints)
                        {
                            InvalidateConstraint(constraint);
                        }
                    }
                }
            }
        }
        #endregion

        #region Interaction

        /// <summary>
        /// True while any mouse interaction is pending or active. FlagMoveAborted is left out
        /// because it only qualifies a move.
        /// </summary>
        private bool InInteraction()
        {
            return GetFlag(FlagInteractionStart)
                || GetFlag(FlagCreatingConstraint)
                || GetFlag(FlagMovingActivity)
                || GetFlag(FlagSelectingRows);
        }

        /// <summary>
        /// Stored in _flags; the changed event is raised only on a real change.
        /// </summary>
        [DefaultValue(true)]
        [Category("Behavior")]
        [Description("Indicates whether constraints can be created using the mouse.")]
        public bool CanCreateConstraint
        {
            get { return GetFlag(FlagCanCreateConstraint); }
            set
            {
                if (value != CanCreateConstraint)
                {
                    SetFlag(FlagCanCreateConstraint, value);
                    OnCanCreateConstraintChanged(EventArgs.Empty);
                }
            }
        }

        private static readonly object EventCanCreateConstraintChanged = new object();

        /// <summary>
        /// Event raised when the value of CanCreateConstraint has changed.
        /// </summary>
        [Category("Property Changed")]
        [Description("Occurs when the CanCreateConstraint property is changed on the control.")]
        public event EventHandler CanCreateConstraintChanged
        {
            add { Events.AddHandler(ActivitySheet.EventCanCreateConstraintChanged, value); }
            remove { Events.RemoveHandler(ActivitySheet.EventCanCreateConstraintChanged, value); }
        }

        protected virtual void OnCanCreateConstraintChanged(EventArgs e)
        {
            FireEvent(ActivitySheet.EventCanCreateConstraintChanged, e);
        }

        private Cursor _createConstraintCursor = GanttSheet.LinkCursor;
        /// <summary>
        /// Shown while a constraint is being dragged out, either from the start of a drag or when a
        /// move turns into constraint creation.
        /// </summary>
        [Category("Appearance")]
        [Browsable(true)]
        [Description("The Cursor displayed when creating a constraint.")]
        public Cursor CreateConstraintCursor
        {
            get { return _createConstraintCursor; }
            set
            {
                if (!value.Equals(_createConstraintCursor))
                {
                    _createConstraintCursor = value;
                    OnCreateConstraintCursorChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Designer pair: reset restores the shared link cursor, and serialization happens only
        /// when a different cursor has been set.
        /// </summary>
        internal void ResetCreateConstraintCursor()
        {
            _createConstraintCursor = GanttSheet.LinkCursor;
        }

        internal bool ShouldSerializeCreateConstraintCursor()
        {
            return (!_createConstraintCursor.Equals(GanttSheet.LinkCursor));
        }

        private static readonly object EventCreateConstraintCursorChanged = new object();

        /// <summary>
        /// Event raised when the value of CreateConstraintCursor has changed.
        /// </summary>
        [Category("Property Changed")]
        [Description("Occurs when the CreateConstraintCursor property is changed on the control.")]
        public event EventHandler CreateConstraintCursorChanged
        {
            add { Events.AddHandler(ActivitySheet.EventCreateConstraintCursorChanged, value); }
            remove { Events.RemoveHandler(ActivitySheet.EventCreateConstraintCursorChanged, value); }
        }

        protected virtual void OnCreateConstraintCursorChanged(EventArgs e)
        {
            FireEvent(ActivitySheet.EventCreateConstraintCursorChanged, e);
        }

        [Category("Behavior")]
        [Description("Event fired before a constraint is created using the mouse.")]
        public event BeforeCreateConstraintEventHandler BeforeCreateConstraint;

        protected virtual void OnBeforeCreateConstraint(BeforeCreateConstraintEventArgs e)
        {
            if (BeforeCreateConstraint != null)
                BeforeCreateConstraint(this, e);
        }

        /// <summary>
        /// Interval of the dragged style at mouse down; every move computes its new times as this
        /// interval plus the pointer's time offset.
        /// </summary>
        private DateTimeInterval _initialTimeInterval;
        /// <summary>
        /// Only used when InstantEditing is off. It holds the preview interval drawn as a hatched
        /// ghost, and it is the interval committed on mouse up.
        /// </summary>
        private DateTimeInterval _ghostTimeInterval; // Current time interval when interactive editing

        /// <summary>
        /// Time and Y position of the pointer during constraint creation; they are the end of the
        /// rubber-band line.
        /// </summary>
        private DateTime _constraintCreationTime;
        private int _constraintCreationY; // Constraint creation snap y position.
        private ActivityBarStyle.EditAction _activityInteractionMode; // The ActivityBarStyle.EditAction to use

        private IActivity _interactionActivity; // The Activity we interact with.
        private ActivityBarStyle.HitTestInfo _interactionActivityBarStyleInfo; // The hit test result of the Activity at interaction start
        private ActivityBarStyle.HitTestInfo _constraintCreationDestinationBarStyleInfo; // The hit test result of the constraint creation destination.

        private ConstraintsCache _cache;
        private DateTime _clickTime; // The click time when interacting with Activities.
        private RectangleF _clickedActivityBarBounds; // The bounds of the first Activity bar when interacting with Activities.Strict, i.e. only the bar, not any symbols
        private Point _clickPoint; // The click position when interacting with Activities.
        private int _clickVerticalOffset; // The vertical position of the top of the clicked row when click occured

        private IActivity _constraintCreationDestination; // Activity on which we have the mouse over when creating a constraint

        /// <summary>
        /// Start row of a drag selection; reset to -1 when row selection ends.
        /// </summary>
        private int _selectionAnchor = -1;

        /// <summary>
        /// Set when Windows sends a cancel-mode message, whether or not an interaction was running.
        /// </summary>
        private bool _cancelInteraction;

        /// <summary>
        /// Ends the current interaction and commits its result.
        /// </summary>
        private void StopInteraction()
        {
            StopInteraction(true);
        }

        /// <summary>
        /// Handles only the first set bit in this order: start, creating, moving, selecting. An
        /// unpromoted start raised no BeginInteraction, so it only restores the time line and
        /// erases the ghost, and raises no EndInteraction. The finally block always hides the
        /// editing tooltip, and it raises EndInteraction only for a real mode, even when the commit
        /// throws.
        /// </summary>
        private void StopInteraction(bool validate)
        {
            bool interactionInProgress = false;
            try
            {
                if (GetFlag(FlagInteractionStart))
                {
                    SetFlag(FlagInteractionStart, false);
                    this.TimeLine.Adjusting = _oldTimeLineAdjusting;
                    InvalidateActivityGhost();
                }
                else if (GetFlag(FlagCreatingConstraint))
                {
                    interactionInProgress = true;
                    SetFlag(FlagCreatingConstraint, false);
                    this.TimeLine.Adjusting = _oldTimeLineAdjusting;
                    RestoreCursor();
                    // The end points are copied and the creation state is cleared before
                    // BeforeCreateConstraint is raised, so the handler and the repaint no longer
                    // see an interaction in progress.
                    IActivity fromActivity = _interactionActivity;
                    IActivity toActivity = _constraintCreationDestination;
                    _constraintCreationDestination = null;
                    _constraintCreationDestinationBarStyleInfo.Reset();
                    _interactionActivity = null;
                    _interactionActivityBarStyleInfo.Reset();
                    InternalInvalidate();
                    if (validate)
                    {
                        IGanttModel model = GanttModel;
                        if (fromActivity != null && toActivity != null)
                        {
                            // Call OnBeforeCreateConstraint
                            BeforeCreateConstraintEventArgs eventArgs = new BeforeCreateConstraintEventArgs(fromActivity, toActivity, ConstraintType.EndToStart);
                            OnBeforeCreateConstraint(eventArgs);
                            if (!eventArgs.Cancel)
                            {
                                IConstraint constraint = model.NewConstraint(fromActivity, toActivity, eventArgs.ConstraintType);
                                if (constraint != null)
                                {
                                    model.Constraints.Add(constraint);
                                }
                            }
                        }
                    }
                }
                else if (GetFlag(FlagMovingActivity))
                {
                    interactionInProgress = true;
                    SetFlag(FlagMovingActivity, false);
                    this.TimeLine.Adjusting = _oldTimeLineAdjusting;
                    // In instant mode every mouse move has already written the activity, so ending
                    // the move only clears Adjusting. In ghost mode the ghost interval is
                    // committed through BeforeEditActivity, unless the move was aborted or
                    // validate is false.
                    if (InstantEditing)
                    {
                        this._interactionActivity.Adjusting = false;
                    }
                    else
                    {
                        InvalidateActivityGhost();
                        if (validate && !GetFlag(FlagMoveAborted))
                        {
                            // Call OnBeforeEditActivity
                            BeforeEditActivityEventArgs eventArgs =
                                new BeforeEditActivityEventArgs(_interactionActivity,
                                                                this._initialTimeInterval,
                                                                this._ghostTimeInterval,
                                                                this._interactionActivityBarStyleInfo.Style,
                                                                this._activityInteractionMode);
                            OnBeforeEditActivity(eventArgs);
                            if (!eventArgs.Cancel)
                            {
                                // Only the properties that the edit action covers are written; in
                                // the FromProperty case just the start of the ghost interval is
                                // stored.
                                switch (this._activityInteractionMode)
                                {
                                    case ActivityBarStyle.EditAction.FromAndToProperties:
                                        this._interactionActivityBarStyleInfo.Style.SetFromAndToPropertyValue(this._interactionActivity, eventArgs.NewTimeInterval);
                                        break;
                                    case ActivityBarStyle.EditAction.FromProperty:
                                        this._interactionActivityBarStyleInfo.Style.SetFromPropertyValue(this._interactionActivity, eventArgs.NewTimeInterval.Start);
                                        break;
                                    case ActivityBarStyle.EditAction.ToProperty:
                                        this._interactionActivityBarStyleInfo.Style.SetToPropertyValue(this._interactionActivity, eventArgs.NewTimeInterval.End);
                                        break;
                                }
                            }
                        }
                    }
                    this._interactionActivity = null;
                    this._interactionActivityBarStyleInfo.Reset();
                }
                else if (GetFlag(FlagSelectingRows))
                {
                    interactionInProgress = true;
                    this._selectionAnchor = -1;
                    SetFlag(FlagSelectingRows, false);
                }
            }
            finally
            {
                EditingToolTip.HideToolTip(this);
                if (interactionInProgress)
                    // Call OnEndInteraction
                    this.OnEndInteraction(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Releasing the left button commits the current interaction. Exceptions from the base
        /// handler or the commit go to OnInteractionException instead of leaving the event handler.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            try
            {
                base.OnMouseUp(e);
                if (e.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    StopInteraction();
                }
            }
            catch (System.Exception ex)
            {
                UnhandledExceptionEventArgs excep =
                    new UnhandledExceptionEventArgs(ex, false);
                this.OnInteractionException(excep);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            try
            {
                base.OnMouseMove(e);
                // A pending mouse-down becomes an interaction only once the pointer has moved more
                // than the system drag size on some axis. Example: a click at (100,50) and a move
                // to (103,58) gives dx 3 and dy 8; if dy exceeds the drag height, the drag is
                // promoted, and because dy > dx it tends toward constraint creation.
                if (GetFlag(FlagInteractionStart))
                {
                    EnsureVisible(GetTime(e.X));
                    int dx = Math.Abs(e.X - this._clickPoint.X);
                    int dy = Math.Abs(e.Y - this._clickPoint.Y);
                    Size size = System.Windows.Forms.SystemInformation.DragSize;
                    if (dx > size.Width
                         || dy > size.Height)
                    {
                        if (_interactionActivity != null)
                        {
                            // Interacting with an activity bar
                            bool editable = CanEditActivities
                                && IsActivityEditable(_interactionActivity)
                                && _activityInteractionMode != ActivityBarStyle.EditAction.None;
                            // Holding Ctrl at promotion time asks for constraint creation whatever
                            // the drag direction.
                            bool isConstraintCreation = (Control.ModifierKeys & Keys.Control) != 0;
                            SetFlag(FlagInteractionStart, false);
                            // A constraint is created when creation is allowed and the drag is
                            // mostly vertical in ghost mode, or the bar cannot be edited, or Ctrl
                            // is held. Otherwise an editable bar is moved. If neither applies, the
                            // start flag is simply dropped and the pointer goes back to plain
                            // hovering.
                            if (CanCreateConstraint
                                && ((dy > dx && !InstantEditing) || !editable || isConstraintCreation))
                            {
                                // Interacting with only the activity. Either the application
                                // just wants to select the activity, or it only allows constraint
                                // creation.
                                this.SetFlag(FlagCreatingConstraint, true);
                                this.SetTemporaryCursor(CreateConstraintCursor);
                                EditingToolTip.HideToolTip(this);
                                this.OnBeginInteraction(EventArgs.Empty);
                            }
                            else if (editable)
                            {
                                // The move cursor is set only for the enum's zero edit action;
                                // other actions keep the cursor already set.
                                if (this._activityInteractionMode == 0)
                                    this.SetTemporaryCursor(MoveActivityCursor);
                                this.SetFlag(FlagMovingActivity, true);
                                if (InstantEditing)
                                {
                                    this._interactionActivity.Adjusting = true;
                                }
                                else
                                {
                                    // Invalidating before and after replacing the interval erases
                                    // the old ghost and paints the new one.
                                    InvalidateActivityGhost();
                                    _ghostTimeInterval = this._interactionActivityBarStyleInfo.Style.GetTimeInterval(_interactionActivity);
                                    InvalidateActivityGhost();
                                }
                                this.OnBeginInteraction(EventArgs.Empty);
                            }
                        }
                        else
                        {
                            // Interacting with the background.
                            this.SetFlag(FlagInteractionStart, false);
                            // A drag that began on the background becomes a row selection.
                            this.SetFlag(FlagSelectingRows, true);
                            this.OnBeginInteraction(EventArgs.Empty);
                        }
                    }
                }
                else if (GetFlag(FlagCreatingConstraint))
                {
                    EnsureVisible(GetTime(e.X));
                    // The pointer row is clamped into the row range, so dragging above or below
                    // the rows scrolls to the first or last row. Example: with 30 rows and the
                    // pointer at row 35, row 29 is made visible.
                    int row = RowIndexFromPosition(e.Y + this.VerticalOffset - TimeRectangle.Y);
                    if (row < 0)
                        row = 0;
                    else if (row >= RowCount)
                        row = RowCount - 1;
                    EnsureRowVisible(row);
                    HitTestInfo hti = HitTest(new Point(e.X, e.Y));
                    this._constraintCreationTime = hti.Date;
                    this._constraintCreationY = e.Y;
                    // Only an activity other than the source becomes the destination, so a link
                    // from an activity to itself cannot be started with the mouse.
                    if (hti.Type == HitTestType.Activity
                        && hti.Activity != _interactionActivity)
                    {
                        this._constraintCreationDestination = hti.Activity;
                        this._constraintCreationDestinationBarStyleInfo = hti.StyleInfo;
                    }
                    else
                    {
                        this._constraintCreationDestination = null;
                        this._constraintCreationDestinationBarStyleInfo.Reset();
                    }
                    // The rubber band spans arbitrary rows, so the whole sheet is invalidated and
                    // painted at once to follow the pointer.
                    InternalInvalidate();
                    if (CanInvalidate)
                        Update();
                }
                else if (GetFlag(FlagMovingActivity))
                {
                    EnsureVisible(GetTime(e.X));
                    if (!InstantEditing)
                    {
                        // In ghost mode, pressing Ctrl or moving over another activity turns the
                        // move into constraint creation. The ghost is erased, and returning skips
                        // the time computation below.
                        if (CanCreateConstraint)
                        {
                            bool isConstraintCreation = (Control.ModifierKeys & Keys.Control) != 0;
                            HitTestInfo hti = HitTest(new Point(e.X, e.Y));
                            if (isConstraintCreation
                                || (hti.Type == HitTestType.Activity
                                    && hti.Activity != _interactionActivity))
                            {
                                this.SetFlag(FlagMovingActivity, false);
                                EditingToolTip.HideToolTip(this);
                                InvalidateActivityGhost();
                                this.SetFlag(FlagCreatingConstraint, true);
                                this.SetTemporaryCursor(CreateConstraintCursor);
                                this._constraintCreationTime = hti.Date;
                                this._constraintCreationY = e.Y;
                                this._constraintCreationDestination = hti.Activity;
                                this._constraintCreationDestinationBarStyleInfo = hti.StyleInfo;
                                InternalInvalidate();
                                return;
                            }
                        }
                        // Moving more than three bar heights away from the click row aborts the
                        // move: the ghost disappears and the tooltip shows the original times.
                        // Coming back re-enables it. Example: with a 12-pixel bar, going more than
                        // 36 pixels up or down aborts.
                        if (Math.Abs(e.Y - this._clickPoint.Y) > 3f * _clickedActivityBarBounds.Height)
                        {
                            if (!this.GetFlag(FlagMoveAborted))
                            {
                                this.SetFlag(FlagMoveAborted, true);
                                InvalidateActivityGhost();
                                EditingToolTip.Update(this, _activityInteractionMode, this._interactionActivityBarStyleInfo.Style.GetTimeInterval(_interactionActivity));
                            }
                        }
                        else if (this.GetFlag(FlagMoveAborted))
                        {
                            // The mouse move is near the original position, reactivate the move activity
                            this.SetFlag(FlagMoveAborted, false);
                            InvalidateActivityGhost();
                        }
                    }
                    // Try to move the activity
                    DateTime clickTime = GetTime(e.X);
                    TimeSpan deltaTime = clickTime.Subtract(_clickTime);
                    // In instant mode the reference is the activity's current, already edited
                    // interval; otherwise it is the ghost.
                    DateTimeInterval reference = InstantEditing ? this._interactionActivityBarStyleInfo.Style.GetTimeInterval(_interactionActivity) : this._ghostTimeInterval;

                    DateTime newStartTime;
                    DateTime newEndTime;
                    switch (_activityInteractionMode)
                    {
                        case ActivityBarStyle.EditAction.FromAndToProperties:
                            newStartTime = SnapTime(this._initialTimeInterval.Start + deltaTime,
                                                                   _interactionActivity,
                                                                   _interactionActivityBarStyleInfo.Style,
                                                                   _activityInteractionMode);
                            // The end follows the snapped start, so the reference duration is
                            // kept. Example: a snapped start of 11:00 with a duration of 4h gives
                            // an end of 15:00.
                            newEndTime = newStartTime.Add(reference.Duration);
                            break;  
                        case ActivityBarStyle.EditAction.FromProperty:
                            newStartTime = SnapTime(this._initialTimeInterval.Start + deltaTime,
                                                                   _interactionActivity,
                                                                   _interactionActivityBarStyleInfo.Style,
                                                                   _activityInteractionMode);
                            newEndTime = newStartTime.Add(reference.Duration);
                            break;
                        case ActivityBarStyle.EditAction.ToProperty:
                            newEndTime = SnapTime(this._initialTimeInterval.End + deltaTime,
                                                                 _interactionActivity,
                                                                 _interactionActivityBarStyleInfo.Style,
                                                                 _activityInteractionMode);
                            newStartTime = reference.Start;
                            // In ghost mode a shrinking end cannot pass the start. Example: end
                            // 12:00, offset -5h, start 08:00 gives 07:00, which is clamped to
                            // 08:00, a zero-length ghost.
                            if (!InstantEditing && newEndTime < newStartTime)
                                newEndTime = newStartTime;
                            break;
                        default:
                            newStartTime = reference.Start;
                            newEndTime = reference.End;
                            break;
                    }
                    DateTimeInterval newTimeInterval = new DateTimeInterval(newStartTime, newEndTime);
                    // Instant mode writes to the activity on every move, through
                    // BeforeEditActivity with the current interval as the old one; the handler may
                    // cancel or adjust each step. Ghost mode only moves the preview.
                    if (InstantEditing)
                    {
                        BeforeEditActivityEventArgs eventArgs
                            = new BeforeEditActivityEventArgs(_interactionActivity,
                                                              reference,
                                                              newTimeInterval,
                                                              this._interactionActivityBarStyleInfo.Style,
                                                              this._activityInteractionMode);
                        OnBeforeEditActivity(eventArgs);
                        if (!eventArgs.Cancel)
                        {
                            switch (this._activityInteractionMode)
                            {
                                case ActivityBarStyle.EditAction.FromAndToProperties:
                                    this._interactionActivityBarStyleInfo.Style.SetFromAndToPropertyValue(this._interactionActivity, eventArgs.NewTimeInterval);
                                    break;
                                case ActivityBarStyle.EditAction.FromProperty:
                                    this._interactionActivityBarStyleInfo.Style.SetFromPropertyValue(this._interactionActivity, eventArgs.NewTimeInterval.Start);
                                    break;
                                case ActivityBarStyle.EditAction.ToProperty:
                                    this._interactionActivityBarStyleInfo.Style.SetToPropertyValue(this._interactionActivity, eventArgs.NewTimeInterval.End);
                                    break;
                            }
                        }
                    }
                    else
                    {
                        InvalidateActivityGhost();
                        _ghostTimeInterval = newTimeInterval;
                        InvalidateActivityGhost();
                    }
                    if (!this.GetFlag(FlagMoveAborted))
                    {
                        // In instant mode the tooltip shows what was actually stored, which may
                        // differ from the computed interval if the handler changed or cancelled
                        // the edit.
                        if (InstantEditing)
                            newTimeInterval = this._interactionActivityBarStyleInfo.Style.GetTimeInterval(_interactionActivity);
                        EditingToolTip.Update(this, _activityInteractionMode, newTimeInterval);
                    }
                    if (CanInvalidate)
                        Update();
                }
                else if (GetFlag(FlagSelectingRows))
                {
                    int row = RowIndexFromPosition(e.Y + VerticalOffset - TimeRectangle.Y);
                    if (row < 0)
                        row = 0;
                    else if (row >= RowCount)
                        row = RowCount - 1;
                    // Selects from the anchor to the clamped pointer row. FirstVisibleRowAdjusting
                    // is forced on only around the scroll and then restored to its earlier value.
                    RowController.SetSelectionInterval(this._selectionAnchor, row);
                    bool wasAdjusting = RowController.FirstVisibleRowAdjusting;
                    RowController.FirstVisibleRowAdjusting = true;
                    EnsureRowVisible(row);
                    RowController.FirstVisibleRowAdjusting = wasAdjusting;
                    if (CanInvalidate)
                        Update();
                }
                else
                {
                    // Without an active interaction, the hit test sets the cursor and tooltip.
                    // Over empty space the tooltip and cursor are cleared; other hit types leave
                    // them unchanged.
                    HitTestInfo hti = HitTest(new Point(e.X, e.Y));
                    switch (hti.Type)
                    {
                        case HitTestType.Activity:
                            OnActivityMouseMove(e, hti);
                            break;
                        case HitTestType.Constraint:
                            OnConstraintMouseMove(e, hti);
                            break;
                        case HitTestType.None:
                            this._tooltip.SetToolTip(this, null);
                            this._tooltipObject = null;
                            RestoreCursor();
                            break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                UnhandledExceptionEventArgs excep =
                    new UnhandledExceptionEventArgs(ex, false);
                this.OnInteractionException(excep);
            }
        }

        /// <summary>
        /// Invalidate the display of the current Activity ghost
        /// interaction.
        /// </summary>
        /// <remarks>
        /// This method computes the bounds of the Activity ghost
        /// and invalidates this space.
        /// </remarks>
        private void InvalidateActivityGhost()
        {
            // Grown by one pixel to cover the hatched outline drawn around the ghost.
            Rectangle r = GetActivityGhostBounds();
            r.Inflate(1, 1);
            Invalidate(r);
        }

        /// <summary>
        /// The ghost's horizontal extent comes from the ghost interval and its vertical extent from
        /// the bar clicked at mouse down, widened to about six pixels when narrow. Example: width 2
        /// grows by 2 on each side to 6; width 5 grows by max(1, 0) = 1 on each side to 7.
        /// </summary>
        private Rectangle GetActivityGhostBounds()
        {
            RectangleF bounds = GetIntervalBounds(this._ghostTimeInterval);
            bounds.Y = _clickedActivityBarBounds.Y;
            bounds.Height = _clickedActivityBarBounds.Height;
            Rectangle r = ILOG.Views.Internal.Drawing.DrawUtil.CropRectangle(bounds);
            if (r.Width < 6)
            {
                r.Inflate(Math.Max(1, (6 - r.Width) / 2), 0);
            }
            return r;
        }

        [Browsable(false)]
        public IActivity InteractiveActivity
        {
            // The activity captured by the last OnActivityMouseDown; it is cleared when a
            // constraint creation or a move ends.
            get { return this._interactionActivity; }
        }

        [Browsable(false)]
        public ActivityBarStyle.HitTestInfo InteractiveBarStyleInfo
        {
            get { return this._interactionActivityBarStyleInfo; }
        }

        #region HitTesting

        /// <summary>
        /// For editable activities the cursor follows the edit action under the pointer. The
        /// tooltip is rebuilt only when the hovered style differs from the last tooltip object, so
        /// hovering within one bar does not evaluate it again. With EnableStyleToolTips the style's
        /// own tooltip is used if ShowToolTip is set; otherwise the activity's tooltip is used. A
        /// null or empty text removes the tooltip.
        /// </summary>
        private void OnActivityMouseMove(MouseEventArgs e, HitTestInfo hti)
        {
            IActivity activity = hti.Activity;
            ActivityBarStyle style = hti.StyleInfo.Style;
            ActivityBarStyle.EditAction mode;
            Cursor cursor;
            if (CanEditActivities && IsActivityEditable(activity))
            {
                mode = GetStyleEditAction(activity, style, hti.StyleInfo.Type);
                cursor = GetStyleCursor(activity, style, mode);
                if (cursor != null)
                    SetTemporaryCursor(cursor);
                else
                    RestoreCursor();
            }
            else
            {
                RestoreCursor();
            }
            if (this.ShowTooltips)
            {
                if (this._tooltipObject != hti.StyleInfo.style)
                {
                    this._tooltip.Active = false;
                    string tooltip = null;
                    if (this.EnableStyleToolTips)
                    {
                        if (hti.StyleInfo.style.ShowToolTip)
                            tooltip = GetStyleToolTip(activity, hti.StyleInfo.Style);
                    }
                    else
                    {
                        tooltip = GetActivityToolTip(activity);
                    }
                    if (!(tooltip == null || tooltip.Length == 0))
                    {
                        this._tooltip.SetToolTip(this, tooltip);
                        this._tooltip.Active = true;
                    }
                    else
                    {
                        this._tooltip.SetToolTip(this, null);
                    }
                    this._tooltipObject = hti.StyleInfo.style;
                }
            }
        }

        /// <summary>
        /// Does nothing unless editing or constraint creation is allowed. Ctrl-click with creation
        /// enabled shows the link cursor and selects the clicked row. A bar that cannot be edited
        /// starts nothing unless creation is allowed. Otherwise it records the activity, its
        /// interval and its bar bounds, seeds the ghost, raises the start flag and pins
        /// TimeLine.Adjusting to true until StopInteraction restores it.
        /// </summary>
        private void OnActivityMouseDown(MouseEventArgs e, HitTestInfo hti)
        {
            if (!CanEditActivities && !CanCreateConstraint)
                return ;
            bool isConstraintInteraction
                = (Control.ModifierKeys & Keys.Control) != 0;
            if (CanCreateConstraint)
            {
                if (isConstraintInteraction)
                {
                    SetTemporaryCursor(CreateConstraintCursor);
                    this.RowController.SetSelectionInterval(hti.Row, hti.Row);
                }
            }
            IActivity activity = hti.Activity;
            _interactionActivityBarStyleInfo = hti.StyleInfo;
            _activityInteractionMode = this.GetStyleEditAction(activity, _interactionActivityBarStyleInfo.Style, _interactionActivityBarStyleInfo.Type);
            bool editable = CanEditActivities && IsActivityEditable(activity) && _activityInteractionMode != ActivityBarStyle.EditAction.None;
            if (!editable && !CanCreateConstraint)
                return;
            this._interactionActivity = activity;
            this._initialTimeInterval = _interactionActivityBarStyleInfo.Style.GetTimeInterval(_interactionActivity);
            _clickedActivityBarBounds = GetStrictActivityBounds(activity, _interactionActivityBarStyleInfo.Style, hti.Row);
            this.SetFlag(FlagMoveAborted, false);
            // Initialize interactive editing
            if (!InstantEditing)
            {
                _ghostTimeInterval = _initialTimeInterval;
                InvalidateActivityGhost();
            }
            this.SetFlag(FlagInteractionStart, true);
            // The previous Adjusting value is saved so StopInteraction can restore it.
            this._oldTimeLineAdjusting = this.TimeLine.Adjusting;
            this.TimeLine.Adjusting = true;
            if (this.ShowEditingToolTips
                && this._interactionActivityBarStyleInfo.Style.ShowEditingToolTip)
            {
                EditingToolTip.ShowToolTip(this, _interactionActivity, new Point(e.X, GetRowPosition(hti.Row)), _interactionActivityBarStyleInfo.Style, _activityInteractionMode, _initialTimeInterval);
            }
        }

        /// <summary>
        /// Links have no edit cursor, so the default cursor returns. The tooltip expression is
        /// evaluated only when the pointer moves onto a different constraint.
        /// </summary>
        private void OnConstraintMouseMove(MouseEventArgs e, HitTestInfo hti)
        {
            RestoreCursor();
            if (this.ShowTooltips
                && this._tooltipObject != hti.Constraint)
            {
                this._tooltip.Active = false;
                this._tooltip.SetToolTip(this, GetConstraintToolTip(hti.Constraint));
                this._tooltipObject = hti.Constraint;
                this._tooltip.Active = true;
            }
        }

        #endregion

        protected override void WndProc(ref Message m)
        {
            // A cancel-mode message ends any interaction without committing and repaints to remove
            // ghosts and rubber bands.
            if (m.Msg == 0x1f) // WM_CANCELMODE
            {
                if (InInteraction())
                {
                    StopInteraction(false);
                    InternalInvalidate();
                }
                _cancelInteraction = true;
            }
            else if (m.Msg == 0x7b) // WM_CONTEXTMENU
            {
                // While an interaction is in progress, context-menu messages never reach the base
                // class, so no menu opens in the middle of a drag.
                if (InInteraction())
                    return;
            }
            base.WndProc(ref m);
        }

        #endregion

        #region Tooltip

        /// <summary>
        /// Default format: three lines showing the constraint's Type, its FromActivity and its
        /// ToActivity, each after a label.
        /// </summary>
        private static string _defaultConstraintToolTip = "$constraint + ' : ' + Type + '\\n' + $from + ' : ' + FromActivity + '\\n' + $to + ' : ' + ToActivity";

        [Category("Behavior")]
        [Description("The format of tooltip for constraints.")]
        public string ConstraintToolTip
        {
            get { return this._constraintTooltip; }
            set
            {
                // Null is stored as the format but parsed as an empty expression, so a tooltip can
                // always be evaluated.
                if (value != this._constraintTooltip)
                {
                    this._constraintTooltip = value;
                    this._constraintTooltipExpression.Value
                        = (value != null) ? value : "";
                    this._constraintTooltipExpression.Parse();
                    OnConstraintToolTipChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Designer pair: the format is serialized only when it differs from the default, and reset
        /// restores the default through the setter so the expression is parsed again.
        /// </summary>
        internal bool ShouldSerializeConstraintToolTip()
        {
            return ConstraintToolTip != ActivitySheet._defaultConstraintToolTip;
        }

        internal void ResetConstraintToolTip()
        {
            ConstraintToolTip = ActivitySheet._defaultConstraintToolTip;
        }

        private static readonly object EventConstraintTooltipChanged = new object();

        /// <summary>
        /// Event raised when the value of ConstraintToolTip has changed.
        /// </summary>
        [Category("Property Changed")]
        [Description("Occurs when the ConstraintToolTip property is changed on the control.")]
        public event EventHandler ConstraintToolTipChanged
        {
            add { Events.AddHandler(ActivitySheet.EventConstraintTooltipChanged, value); }
            remove { Events.RemoveHandler(ActivitySheet.EventConstraintTooltipChanged, value); }
        }

        protected virtual void OnConstraintToolTipChanged(EventArgs e)
        {
            FireEvent(ActivitySheet.EventConstraintTooltipChanged, e);
        }

        /// <summary>
        /// The shared context is pointed at the constraint only for the evaluation and cleared in
        /// finally. Format, argument and cast errors during evaluation yield the text "Bad Format";
        /// any other exception is rethrown unchanged.
        /// </summary>
        protected virtual string GetConstraintToolTip(IConstraint constraint)
        {
            if (this._constraintTooltipContext == null)
            {
                this._constraintTooltipContext = new GanttEvaluationContext(constraint);
            }
            else
            {
                this._constraintTooltipContext.Object = constraint;
            }
            try
            {
                return _constraintTooltipExpression.EvalString(_constraintTooltipContext);
            }
            catch (System.FormatException)
            {
                return "Bad Format";
            }
            catch (System.ArgumentException)
            {
                return "Bad Format";
            }
            catch (System.InvalidCastException)
            {
                return "Bad Format";
            }
            catch
            {
                throw;
            }
            finally
            {
                this._constraintTooltipContext.Object = null;
            }
        }
        #endregion

        public override void Print(PrintPageEventArgs pe, TimePrintContext context, RectangleF bounds)
        {
            // Without an outer print job, a context covering all rows is created for this call and
            // removed in finally, even if painting throws.
            bool removePrintingContext = false;
            if (!IsPrinting())
            {
                PrintingContext = new GanttSheetPrintContext(context, bounds, RowCount);
                removePrintingContext = true;
            }
            try
            {
                base.Print(pe, context, bounds);
                // Links are printed after the base rows so they lie over the bars.
                PaintConstraints(pe.Graphics);
            }
            finally
            {
                if (removePrintingContext)
                {
                    PrintingContext = null;
                }
            }
        }

        /// <summary>
        /// Event raised when constraint links need to be displayed.
        /// </summary>
        [Category("Behavior")]
        [Description("Occurs when the activity sheet draws constraint links in owner draw mode.")]
        public event DrawConstraintLinkEventHandler DrawConstraintLink;

        /// <summary>
        /// Event raised when the ActivitySheet does hit testing on constraint links in owner draw mode.
        /// </summary>
        [Category("Behavior")]
        [Description("Occurs when the activity sheet does hit testing on constraint links in owner draw mode.")]
        public event HitTestConstraintLinkEventHandler HitTestConstraintLink;

        private void InvalidateConstraintsCache()
        {
            _cache.Invalidate();
        }

        internal override protected void PaintRow(Graphics g,
                                                  int rowIndex,
                                                  Rectangle rowBounds,
                                                  Font font,
                                                  Brush fore,
                                                  Brush back,
                                                  bool rightToLeft)
        {

            // Rows with no activity, or activities with no styles, paint nothing; rowBounds.Y
            // becomes the vertical origin the styles draw from.
            IActivity activity = GetActivityAt(rowIndex);
            if (activity != null)
            {
                ActivityBarStyleCollection styles = GetActivityBarStyles(activity);
                ActivityBarStyle.ActivityBarStylePaintContext context =
                    new ActivityBarStyle.ActivityBarStylePaintContext(this, rowIndex, activity, font, fore, back, rowBounds.Y);
                if (styles != null)
                {
                    styles.Paint(g, context);
                }
            }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            // The paint order is rows, then links, then interaction overlays, so ghosts and rubber
            // bands are always on top.
            base.OnPaint(pe);
            if (ConstraintLinkStyle != ConstraintLinkStyle.None)
                PaintConstraints(pe.Graphics);
            PaintCurrentInteraction(pe.Graphics);
        }

        
        /// <summary>
        /// A two-pixel, 50% hatched outline in the window text color. The rectangle is shrunk by
        /// one pixel first so the stroke stays inside the area that InvalidateActivityGhost grows
        /// back.
        /// </summary>
        private void PaintHightLightedRectangle(Graphics g, Rectangle rect)
        {
            using (Pen pen = new Pen(new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.Percent50,
                System.Drawing.SystemColors.WindowText, Color.Transparent), 2))
            {
                rect.Inflate(-1, -1);
                g.DrawRectangle(pen, rect);
            }
        }

        /// <summary>
        /// The ghost appears even before the drag is promoted, because mouse down seeds it with the
        /// initial interval. An aborted move hides it.
        /// </summary>
        private void PaintEditInteractionGhost(Graphics g)
        {
            if (GetFlag(FlagMoveAborted))
                return ;
            if (GetFlag(FlagInteractionStart) || GetFlag(FlagMovingActivity))
            {
                if (!InstantEditing)
                {
                    Rectangle rect = GetActivityGhostBounds();
                    PaintHightLightedRectangle(g, rect);
                }
            }
        }

        private void PaintHighlightedActivity(Graphics g, IActivity activity, ActivityBarStyle.HitTestInfo info)
        {
            RectangleF bounds = info.Style.GetBarAndSymbolBounds(g, activity, this, GetRowPosition(GetRowIndex(activity)));
            PaintHightLightedRectangle(g, ILOG.Views.Internal.Drawing.DrawUtil.CropRectangle(bounds));
        }

        private void PaintCreateConstraintInteractionGhost(Graphics g)
        {
            if (GetFlag(FlagCreatingConstraint))
            {
                // Horizontal positions come from times, so the line follows horizontal scrolling.
                // The click's Y is corrected by the vertical scroll since the click. Example: a
                // click at Y 120 with offset 40, now at offset 100, gives 120 + 40 - 100 = 60.
                int clickLocation = (int)GetLocation(_clickTime);
                int creationLocation = (int)GetLocation(_constraintCreationTime);

                int clickLocationY = this._clickPoint.Y + this._clickVerticalOffset - this.VerticalOffset;
                g.DrawLine(SystemPens.WindowText, clickLocation, clickLocationY, creationLocation, _constraintCreationY);
                PaintHighlightedActivity(g, _interactionActivity, _interactionActivityBarStyleInfo);
                if (_constraintCreationDestination != null)
                {
                    PaintHighlightedActivity(g, _constraintCreationDestination, _constraintCreationDestinationBarStyleInfo);
                }
            }
        }

        private void PaintCurrentInteraction(Graphics g)
        {
            PaintEditInteractionGhost(g);
            PaintCreateConstraintInteractionGhost(g);
        }


        #region Draw

        /// <summary>
        /// Builds the pen and brush from ConstraintsColor and restricts the clip to the time area,
        /// restoring it in finally, which also runs on the early return. Printing walks all model
        /// constraints without the cache; the screen path lets the cache paint only the visible row
        /// range.
        /// </summary>
        private void PaintConstraints(Graphics g)
        {
            IGanttModel model = GanttModel;
            if (model == null)
                return;
            int rowCount = RowCount;
            if (rowCount == 0)
                return;
            Color color = ConstraintsColor;
            Pen pen = new Pen(color);
            Brush brush = new SolidBrush(color);
            Region clipBefore = g.Clip;
            g.IntersectClip(TimeRectangle);
            try
            {
                if (IsPrinting()) // Ignore cache when printing
                {
                    IConstraintCollection constraints = model.Constraints;
                    foreach (IConstraint constraint in constraints)
                    {
                        PaintConstraint(constraint, g, pen, brush);
                    }
                    return;
                }
                _cache.Paint(this.FirstVisibleRow, this.LastVisibleRow, g, pen, brush);
            }
            finally
            {
                g.Clip = clipBefore;
                pen.Dispose();
                brush.Dispose();
            }
        }

        /// <summary>
        /// Adds row heights from the first visible row until the total exceeds the time area
        /// height, and returns the row that crosses the bottom edge, so a partly visible row
        /// counts. Example: height 100 with 30-pixel rows from row 5 gives 30, 60, 90, then 120 at
        /// row 8, so the result is 8. If the rows run out first, the result is RowCount.
        /// </summary>
        private int LastVisibleRow
        {
            get
            {
                int height = TimeRectangle.Height;
                int y = 0;
                int rowCount = RowCount;
                int row = FirstVisibleRow;
                while (row < rowCount)
                {
                    y += GetRowHeight(row);
                    if (y > height)
                        break;
                    row++;
                }
                return row;
            }
        }

        /// <summary>
        /// Clamps each point in place to the time area grown by two pixels, and returns true when
        /// every point lay beyond the same edge, so the shape cannot be visible. Example: with left
        /// at -2, points at X -50 and -20 are all out left and the shape is skipped. Points spread
        /// over different sides are kept and drawn clamped.
        /// </summary>
        private bool ClipLinkPoints(PointF[] points)
        {
            bool allOutLeft = true;
            bool allOutUp = true;
            bool allOutRight = true;
            bool allOutDown = true;
            Rectangle bounds = TimeRectangle;
            bounds.Inflate(2, 2);
            int count = points.Length;
            int left = bounds.X;
            int top = bounds.Y;
            int right = bounds.Right;
            int bottom = bounds.Bottom;
            for (int i = 0; i < count; i++)
            {
                if (points[i].X < left)
                {
                    points[i].X = left;
                    allOutRight = false;
                }
                else if (points[i].X > right)
                {
                    allOutLeft = false;
                    points[i].X = right;
                }
                else
                {
                    allOutLeft = false;
                    allOutRight = false;
                }
                if (points[i].Y < top)
                {
                    points[i].Y = top;
                    allOutDown = false;
                }
                else if (points[i].Y > bottom)
                {
                    allOutUp = false;
                    points[i].Y = bottom;
                }
                else
                {
                    allOutUp = false;
                    allOutDown = false;
                }
            }
            return allOutDown || allOutUp || allOutLeft || allOutRight;
        }

        /// <summary>
        /// Paint constraint in context of the sheet, that is, scrolling line and row areas
        /// cropped. This method is used for display and in painting export.
        /// </summary>
        /// <param name="constraint">Constraint to paint.</param>
        /// <param name="g">Graphics to use.</param>
        /// <param name="pen">Pen to use, can be <code>null</code>.</param>
        /// <param name="brush">Brush to use, can be <code>null</code>.</param>
        internal void PaintConstraint(IConstraint constraint,
                                      Graphics g,
                                      Pen pen,
                                      Brush brush)
        {
            // The visible vertical band is the current clip intersected with the time area,
            // rounded to whole pixels.
            RectangleF bounds = g.ClipBounds;
            bounds.Intersect(TimeRectangle);
            Rectangle r = ILOG.Views.Internal.Drawing.DrawUtil.CropRectangle(bounds);
            PaintConstraint(constraint, g, r.Top, r.Bottom, pen, brush);
        }

        /// <summary>
        /// Paint constraint using precomputed visible rows.
        /// </summary>
        /// <param name="constraint">Constraint to paint.</param>
        /// <param name="g">Graphics to use.</param>
        /// <param name="top">Top of clipping rectangle.</param>
        /// <param name="bottom">Bottom of clipping rectangle.</param>
        /// <param name="pen">Pen to use, can be <code>null</code>.</param>
        /// <param name="brush">Brush to use, can be <code>null</code>.</param>
        internal void PaintConstraint(IConstraint constraint,
                                      Graphics g,
                                      int top,
                                      int bottom,
                                      Pen pen,
                                      Brush brush)
        {
            PointF[] points, arrow;
            // No path means the link is not drawn. Owner-draw handlers receive the path before any
            // clamping; the built-in drawing clamps it first.
            if (GetConstraintLinkPath(g, top, bottom, constraint, out points, out arrow))
            {
                if (ConstraintsOwnerDraw)
                {
                    this._constraintsOwnerDrawArgs.Initialize(g, this, constraint, pen, brush, points, arrow);
                    OnDrawConstraintLink(this._constraintsOwnerDrawArgs);
                    this._constraintsOwnerDrawArgs.Clean();
                }
                else
                {
                    PaintConstraint(g, pen, brush, points, arrow);
                }
            }
        }

        /// <summary>
        /// A null pen skips the line and a null brush skips the arrowhead. Each part is clamped
        /// separately and left out if entirely outside.
        /// </summary>
        internal void PaintConstraint(Graphics g, Pen pen, Brush brush, PointF[] points, PointF[] arrow)
        {
            if (pen != null && !ClipLinkPoints(points))
            {
                g.DrawLines(pen, points);
            }
            if (brush != null && !ClipLinkPoints(arrow))
            {
                g.FillPolygon(brush, arrow);
            }
        }

        /// <summary>
        /// Same band computation as the clip-based PaintConstraint, used for hit testing, which has
        /// no precomputed rows.
        /// </summary>
        private bool GetConstraintLinkPath(Graphics g,
                                           IConstraint constraint,
                                           out PointF[] points,
                                           out PointF[] arrow)
        {
            RectangleF bounds = g.ClipBounds;
            bounds.Intersect(TimeRectangle);
            Rectangle r = ILOG.Views.Internal.Drawing.DrawUtil.CropRectangle(bounds);
            return GetConstraintLinkPath(g, r.Top, r.Bottom, constraint, out points, out arrow);
        }

        #endregion

        #region Path

        /// <summary>
        /// Horizontal margin added on both sides of GetConstraintBounds.
        /// </summary>
        internal const float constraintLinkOffset = 10.0f;
        private const int linkArrowSize = 6;

        #endregion

        #region HitTest

        /// <summary>
        /// The date is always filled in, and the row is -1 outside the time area. A bar hit on the
        /// row's activity wins. Links are tested only when the row has an activity and no bar is
        /// hit, so a point over a row without an activity never reports a constraint.
        /// </summary>
        public override HitTestInfo HitTest(Point point)
        {
            HitTestInfo result = new HitTestInfo();

            result.type = HitTestType.None;
            result.date = GetTime(point.X);
            result.rowIndex = TimeRectangle.Contains(point)
                ? RowFromPosition(point.Y) : -1;
            if (result.rowIndex != -1)
            {
                IActivity activity = GetActivityAt(result.rowIndex);
                if (activity != null)
                {
                    ActivityBarStyleCollection styles = GetActivityBarStyles(activity);
                    if(styles != null)
                    {
                        using (Graphics g = CreateGraphics())
                        {
                            result.styleInfo = styles.HitTest(g, activity, this, result.rowIndex, 0, point);
                        }
                    }
                    if (result.styleInfo.Type != ActivityBarStyle.HitTestType.None)
                    {
                        result.type = GanttSheet.HitTestType.Activity;
                        result.activity = activity;
                    }
                    else if (ConstraintsVisible())
                    {
                        IConstraint constraint = HitTestConstraints(point);
                        if (constraint != null)
                        {
                            result.type = GanttSheet.HitTestType.Constraint;
                            result.constraint = constraint;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// True when the point is within 2 pixels of the segment. After an exact-endpoint shortcut
        /// and a bounding-box reject, the squared distance is taken to the start, the end or the
        /// line, depending on where the point projects. Example: segment (0,0)–(10,0) and point
        /// (5,2): cross = 20, squared distance 400 / 100 = 4, a hit. Point (5,3) fails the box. A
        /// zero-length segment hits only at its exact point.
        /// </summary>
        private static bool HitTestLine(Point p, PointF from, PointF to)
        {

            float x = p.X;
            float y = p.Y;
            float x1 = from.X;
            float y1 = from.Y;
            float x2 = to.X;
            float y2 = to.Y;

            if ((x == x1 && y == y1)
                || (x == x2 && y == y2))
                return true;

            double distance;
            const int hitTestLineDelta = 2;

            float minx = Math.Min(x1, x2);
            float miny = Math.Min(y1, y2);
            float maxx = Math.Max(x1, x2) - minx + hitTestLineDelta * 2;
            float maxy = Math.Max(y1, y2) - miny + hitTestLineDelta * 2;
            minx -= hitTestLineDelta;
            miny -= hitTestLineDelta;
            if (!(x >= minx && x <= minx + maxx
              && y >= miny && y <= miny + maxy))
                return false;

            double dotFromStart =
                (x - x1) * (x2 - x1) + (y - y1) * (y2 - y1);
            if (dotFromStart < 0)
            {
                distance = (x - x1) * (x - x1) + (y - y1) * (y - y1);
            }
            else
            {
                double dotFromEnd =
                    (x2 - x) * (x2 - x1) + (y2 - y) * (y2 - y1);
                if (dotFromEnd < 0)
                {
                    distance = (x - x2) * (x - x2) + (y - y2) * (y - y2);
                }
                else
                {
                    double cross = (y - y1) * (x2 - x1) - (x - x1) * (y2 - y1);
                    // Squared perpendicular distance: the cross product squared divided by the
                    // squared segment length, compared with the squared tolerance to avoid a
                    // square root.
                    distance = (cross * cross) / ((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
                }
            }
            return distance <= hitTestLineDelta * hitTestLineDelta;
        }

        /// <summary>
        /// Null or one-point polylines never hit; otherwise the consecutive segments are tested
        /// until one hits. The arrowhead is not part of the polyline.
        /// </summary>
        internal static bool HitTestPolyline(Point p, PointF[] polyline)
        {
            if (polyline == null)
                return false;
            int length = polyline.Length;
            if (length < 2)
                return false;
            for (int i = 0; i < length - 1; i++)
            {
                PointF from = polyline[i];
                PointF to = polyline[i + 1];
                if (HitTestLine(p, from, to))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns null when links are hidden or there are no rows. Otherwise the cache searches
        /// only the links within the visible row range.
        /// </summary>
        private IConstraint HitTestConstraints(Point p)
        {
            if (!ConstraintsVisible())
                return null;
            int rowCount = RowCount;
            if (rowCount == 0)
                return null;
            IGanttModel model = GanttModel;
            using (Graphics g = CreateGraphics())
            {
                return _cache.HitTestConstraint(this.FirstVisibleRow, this.LastVisibleRow, g, p);
            }
        }

        internal bool HitTestConstraint(Graphics g, IConstraint constraint, Point p)
        {
            PointF[] path;
            PointF[] arrow;
            if (!GetConstraintLinkPath(g, constraint, out path, out arrow))
                return false;
            // In owner-draw mode the handler decides the hit from the path, the arrow and the
            // point; the args are cleaned in finally even if the handler throws.
            if (ConstraintsOwnerDraw)
            {
                this._constraintsOwnerHitTestArgs.Initialize(this, constraint, path, arrow, p);
                try
                {
                    OnHitTestConstraintLink(this._constraintsOwnerHitTestArgs);
                }
                finally
                {
                    this._constraintsOwnerHitTestArgs.Clean();
                }
                return this._constraintsOwnerHitTestArgs.HitTest;
            }
            return HitTestPolyline(p, path);
        }

        #endregion

        protected override ITimeRange CreateDefaultTimeRange()
        {
            // The default time range is built from the current model's activities.
            return new ActivitiesTimeRange(GanttModel);
        }
    } // ActivitySheet

} // namespace ILOG.Views.Gantt.Windows.Forms
