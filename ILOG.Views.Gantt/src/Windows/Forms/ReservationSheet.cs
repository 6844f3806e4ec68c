/*
 * Shows one reservation per row, reading them through a reservation row controller and painting
 * each row with the activity bar styles resolved for that reservation. Handlers on the model's
 * resource, activity and reservation change events repaint affected bars and clear cached styles,
 * so bars follow data edits. Mouse editing is a small state machine kept as bits in flags:
 * interaction-start after a press on an editable bar, then moving-activity or row-selection once
 * the pointer passes the system drag size, ended by StopInteraction on left button up or
 * WM_CANCELMODE. Without instant editing the change is previewed as a hatched ghost rectangle and
 * written to the reservation only on release; with instant editing each move writes through the
 * bar style at once.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Text;
using System.Drawing.Drawing2D;
using ILOG.Views.Gantt.Data;
using System.Drawing.Design;
using ILOG.Views.Internal.Drawing;


namespace ILOG.Views.Gantt.Windows.Forms {
    /// <summary>
    /// A Gantt sheet that displays reservations.
    /// </summary>
    [LicenseProvider(typeof(ILOGWinFormsLicenseProvider))]
    public class ReservationSheet : GanttSheet {

        /// <summary>
        /// Interaction state bits kept together in flags. Each is a distinct power of two, so they
        /// can be set and cleared independently, and InInteraction treats any set bit as an
        /// interaction in progress.
        /// </summary>
        private const ushort FlagMovingActivity = 1;
        private const ushort FlagInteractionStart = 2;
        private const ushort FlagSelectingRows = 4;

        #region Public constructors and methods

        /// <summary>
        /// Constructs a new ReservationSheet.
        /// </summary>
        public ReservationSheet()
            : this(true) {
        }

        #region Internal methods

        /// <summary>
        /// Passes the license-check choice to the base sheet and creates the row collection bound
        /// to this sheet.
        /// </summary>
        internal ReservationSheet(bool checkLicense) : base(checkLicense) {
            _rows = new ReservationSheetRowCollection(this);
        }

        #endregion

        #endregion

        #region Protected methods

        /// <summary>
        /// Sets or clears one bit without touching the others. For example, with flags = 6 (start
        /// and selecting) clearing 2 gives 6 &amp; ~2 = 4, so only selecting remains.
        /// </summary>
        private void SetFlag(ushort flag, bool value) {
            if(value)
                this.flags |= flag;
            else
                this.flags = (ushort)(this.flags & ~(flag));
        }

        /// <summary>
        /// True when any bit of the given mask is set in flags.
        /// </summary>
        private bool GetFlag(ushort flag) {
            return (this.flags & flag) != 0;
        }

        #region Populating the default widget

        /// <summary>
        /// Overriden to initialize default activity bar styles.
        /// </summary>
        protected override void CreateDefaultBarStyles() {
            // Three styles are added in this order: a plain bar with the name as inside text, a
            // black summary bar with down-pentagon end symbols, and a milestone shown by a diamond
            // start symbol. Display names come from the resource strings, and StyleFor names the
            // case each style is for.
            ActivityBarStyle style = new ActivityBarStyle();
            style.InsideText.Value = "Name";
            style.Name = GanttResourceManager.GetString("ActivityStyleName");
            style.StyleFor = "Normal";
            this.ActivityBarStyles.Add(style);

            style = new ActivityBarStyle();
            style.Name = GanttResourceManager.GetString("SummaryStyleName");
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
            this.ActivityBarStyles.Add(style);

            style = new ActivityBarStyle();
            style.Name = GanttResourceManager.GetString("MilestoneStyleName");
            // For milestones the end of the interval is taken from StartTime, so start and end
            // share one value and the diamond marks a single point.
            style.ToProperty = "StartTime";
            style.StyleFor = "Milestone";
            style.Bar.TopMargin = 1.0f;
            style.StartSymbol.Color = Color.Black;
            style.StartSymbol.BorderColor = Color.Black;
            style.StartSymbol.Shape = BarSymbolShape.Diamond;
            this.ActivityBarStyles.Add(style);
        }

        #endregion

        /// <summary>
        /// Looks up the delegate stored under key in the component's event list and invokes it with
        /// this sheet as sender; with no subscriber nothing happens.
        /// </summary>
        private void FireEvent(object key, EventArgs e) {
            EventHandler handler = (EventHandler)Events[key];
            if (handler != null)
                handler(this, e);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets/sets the row controller for this widget. 
        /// </summary>
        /// <exception cref="System.NotSupportedException">If value is not null and not an IReservationRowController. </exception>
        [Category("Data")]
        [Description("The row controller for this reservation sheet.")]
        [DefaultValue(null)]
        public new IReservationRowController RowController {
            get {
                // The cast holds because OnGanttRowControllerChanging rejects any non-null
                // controller that is not an IReservationRowController; a null controller comes
                // back as null.
                return (IReservationRowController)base.RowController;
            }
            set {
                base.RowController = value;
            }
        }

        /// <summary>
        /// Gets the row index of the given reservation.
        /// </summary>
        /// <param name="reservation">a reservation</param>
        /// <returns>the row index for reservation or -1 if reservation is not contained in the row controller. </returns>
        public int GetRowIndex(IReservation reservation) {
            // With no row controller there are no rows, so -1 is returned, the same value as for a
            // reservation that is not found.
            IReservationRowController controller = RowController;
            if (controller == null)
                return -1;
            return controller.IndexOfRow(reservation);
        }

        /// <summary>
        /// Gets the reservation at the given row index. 
        /// </summary>
        /// <param name="rowIndex">a row index </param>
        /// <returns>the reservation at rowIndex or null</returns>
        public IReservation GetReservationAt(int rowIndex) {
            // Returns null when no row controller is set; otherwise the controller decides what an
            // out-of-range index yields.
            IReservationRowController controller = RowController;
            if (controller == null)
                return null;
            return controller.GetReservationAt(rowIndex);
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Overriden to check that value is an instance of IReservationRowController.
        /// </summary>
        /// <param name="rowController">a new row controller </param>
        protected override void OnGanttRowControllerChanging(IGanttRowController rowController) {
            // The check runs before the base call, so a wrong controller type throws and the
            // current controller is kept.
            if (rowController != null && !(rowController is IReservationRowController)) {
                throw new NotSupportedException("The row controller must implement IReservationRowController");
            }
            base.OnGanttRowControllerChanging(rowController);
        }

        /// <summary>
        /// Overriden to detach the resource events and row controller.
        /// </summary>
        protected override void OnGanttModelChanging() {
            // Handlers are removed from the model that is about to be replaced. This pairs with
            // OnGanttModelChanged, so each model carries at most one copy of each handler from
            // this sheet.
            base.OnGanttModelChanging();
            if (this.GanttModel != null) {
                this.GanttModel.ResourcesChanged -= new ILOG.Views.Gantt.Data.ResourcesChangeEventHandler(this.ResourcesChanged);
                this.GanttModel.ResourcesChanging -= new ILOG.Views.Gantt.Data.ResourcesChangeEventHandler(this.ResourcesChanging);
                this.GanttModel.ActivitiesChanged -= new ILOG.Views.Gantt.Data.ActivitiesChangeEventHandler(this.ActivitiesChanged);
                this.GanttModel.ActivitiesChanging -= new ILOG.Views.Gantt.Data.ActivitiesChangeEventHandler(this.ActivitiesChanging);
                this.GanttModel.ReservationsChanging -= new ILOG.Views.Gantt.Data.ReservationsChangeEventHandler(this.ReservationsChanging);
                this.GanttModel.ReservationsChanged -= new ILOG.Views.Gantt.Data.ReservationsChangeEventHandler(this.ReservationsChanged);

            }
        }

        /// <summary>
        /// Overriden to attach the resource events and row controller.
        /// </summary>
        protected override void OnGanttModelChanged() {
            // Subscribes to the new model's change events once the base class has switched models;
            // nothing is attached when the model is null.
            base.OnGanttModelChanged();
            if (this.GanttModel != null) {
                this.GanttModel.ResourcesChanged += new ILOG.Views.Gantt.Data.ResourcesChangeEventHandler(this.ResourcesChanged);
                this.GanttModel.ResourcesChanging += new ILOG.Views.Gantt.Data.ResourcesChangeEventHandler(this.ResourcesChanging);
                this.GanttModel.ActivitiesChanged += new ILOG.Views.Gantt.Data.ActivitiesChangeEventHandler(this.ActivitiesChanged);
                this.GanttModel.ActivitiesChanging += new ILOG.Views.Gantt.Data.ActivitiesChangeEventHandler(this.ActivitiesChanging);
                this.GanttModel.ReservationsChanging += new ILOG.Views.Gantt.Data.ReservationsChangeEventHandler(this.ReservationsChanging);
                this.GanttModel.ReservationsChanged += new ILOG.Views.Gantt.Data.ReservationsChangeEventHandler(this.ReservationsChanged);
            }
        }

        /// <summary>
        /// Runs before a resource property changes, repainting each of its reservations at the old
        /// position so stale bars are erased. The repaint is done only when there are fewer than 20
        /// reservations; for larger sets the whole sheet is invalidated in ResourcesChanged.
        /// </summary>
        private void ResourcesChanging(object sender, ResourcesChangeEventArgs e) {
            if (e.Action == ResourcesAction.PropertyChange && e.Resource.Reservations.Count < 20) {
                foreach (IReservation reservation in e.Resource.Reservations) {
                    InvalidateReservation(reservation);
                }
            }
        }

        /// <summary>
        /// After a property change each reservation's cached style is dropped and its new area
        /// repainted. For example, 3 reservations give 3 small invalidations, while 25 reservations
        /// clear all cached styles and invalidate the whole sheet instead.
        /// </summary>
        private void ResourcesChanged(object sender, ResourcesChangeEventArgs e) {
            if (e.Action == ResourcesAction.PropertyChange) {
                if (e.Resource.Reservations.Count < 20)
                    foreach (IReservation reservation in e.Resource.Reservations) {
                        ResetActivityBarStyleCache(reservation);
                        InvalidateReservation(reservation);
                    }
                else {
                    ResetActivityBarStylesCache();
                    InternalInvalidate();
                }
            }
        }

        /// <summary>
        /// Same as ResourcesChanging, for the reservations of a changing activity: old bar areas
        /// are repainted while there are fewer than 20.
        /// </summary>
        private void ActivitiesChanging(object sender, ActivitiesChangeEventArgs e) {
            if (e.Action == ActivitiesAction.PropertyChange && e.Activity.Reservations.Count < 20) {
                foreach (IReservation reservation in e.Activity.Reservations) {
                    InvalidateReservation(reservation);
                }
            }
        }

        /// <summary>
        /// Same rule as ResourcesChanged: fewer than 20 reservations are refreshed one by one;
        /// otherwise every cached style is cleared and the sheet fully repainted.
        /// </summary>
        private void ActivitiesChanged(object sender, ActivitiesChangeEventArgs e) {
            if (e.Action == ActivitiesAction.PropertyChange) {
                if (e.Activity.Reservations.Count < 20)
                    foreach (IReservation reservation in e.Activity.Reservations) {
                        ResetActivityBarStyleCache(reservation);
                        InvalidateReservation(reservation);
                    }
                else {
                    ResetActivityBarStylesCache();
                    InternalInvalidate();
                }
            }
        }

        /// <summary>
        /// Repaints the bar before its property changes, so the area at the old times is cleared.
        /// </summary>
        private void ReservationsChanging(object sender, ReservationsChangeEventArgs e) {
            if (e.Action == ReservationsAction.PropertyChange) {
                InvalidateReservation(e.Reservation);
            }
        }

        private void ReservationsChanged(object sender, ReservationsChangeEventArgs e) {
            // Clearing the tooltip target makes the next mouse move rebuild the tooltip instead of
            // reusing the one for a changed or removed bar.
            _tooltipObject = null;
            switch (e.Action) {
                // Deleted reservations only lose their cached styles here; Add does nothing in
                // this handler, and any other action clears all style caches and repaints
                // everything.
                case ReservationsAction.Delete:
                    foreach (IReservation reservation in e.Reservations) {
                        ResetActivityBarStyleCache(reservation);
                    }
                    break;
                case ReservationsAction.PropertyChange:
                    ResetActivityBarStyleCache(e.Reservation);
                    InvalidateReservation(e.Reservation);
                    break;
                case ReservationsAction.Add:
                    break;
                default:
                    ResetActivityBarStylesCache();
                    InternalInvalidate();
                    break;
            }
        }

        /// <summary>
        /// Invalidates the rectangle where the bar for the 
        /// given reservation is displayed.
        /// Does nothing if the reservation is not contained in this row controller.
        /// </summary>
        /// <param name="reservation">a reservation</param>
        public void InvalidateReservation(IReservation reservation) {
            // Nothing happens while CanInvalidate is false or the reservation has no row. The bar
            // bounds are clipped to the time area; a bar fully outside it has zero width or height
            // and is skipped. Otherwise the area is cropped to whole pixels and grown by one pixel
            // on each side before invalidation.
            if (CanInvalidate) {
                int rowIndex = GetRowIndex(reservation);
                if (rowIndex != -1) {
                    RectangleF styleBounds = GetActivityBounds(reservation);
                    styleBounds.Intersect(TimeRectangle);
                    if (styleBounds.Width != 0 && styleBounds.Height != 0) {
                        Rectangle rect = DrawUtil.CropRectangle(styleBounds);
                        rect.Inflate(1, 1);
                        Invalidate(rect);
                    }
                }
            }
        }

        /// <summary>
        /// Invalidates the rectangle where the bar for the 
        /// given activity is displayed.
        /// </summary>
        /// <param name="activity">an activity</param>
        public void InvalidateActivity(IActivity activity) {
            // Repaints each reservation of the activity in turn; reservations without a row in
            // this sheet are skipped by InvalidateReservation.
            if (CanInvalidate)
                foreach (IReservation reservation in activity.Reservations) {
                    InvalidateReservation(reservation);
                }
        }

        /// <summary>
        /// Gets the client rectangle where the given reservation is displayed.
        /// </summary>
        /// <param name="reservation">a reservation </param>
        /// <returns>a RectangleF</returns>
        public RectangleF GetActivityBounds(IReservation reservation) {
            // Creates a Graphics for measuring and disposes it once the bounds are computed.
            using (Graphics g = CreateGraphics()) {
                return GetActivityBounds(g, reservation);
            }
        }

        /// <summary>
        /// Gets the client rectangle where the given reservation is displayed.
        /// </summary>
        /// <param name="g">graphics </param>
        /// <param name="reservation">an reservation </param>
        /// <returns>a RectangleF</returns>
        public RectangleF GetActivityBounds(Graphics g, IReservation reservation) {
            // The bounds come from the reservation's style collection placed at the vertical
            // position of its row; without styles an empty rectangle is returned.
            ActivityBarStyleCollection styles = GetActivityBarStyles(reservation);
            if (styles != null) {
                return styles.GetBounds(g, reservation, this, Font, GetRowPosition(GetRowIndex(reservation)));
            }
            return RectangleF.Empty;
        }

        /// <summary>
        /// Gets the client rectangle where the painted bar and symbol for the given reservation is displayed.
        /// </summary>
        /// <param name="reservation">a reservation</param>
        /// <returns>a RectangleF</returns>
        public RectangleF GetActivityBarBounds(IReservation reservation) {
            // Uses a temporary Graphics, disposed after use, to measure the painted bar and
            // symbols.
            using (Graphics g = CreateGraphics()) {
                return GetActivityBarBounds(g, reservation);
            }
        }

        /// <summary>
        /// Gets the client rectangle where the painted bar and symbol for the given reservation is displayed.
        /// </summary>
        /// <param name="g">graphics </param>
        /// <param name="reservation">a reservation</param>
        /// <returns>a RectangleF</returns>
        public RectangleF GetActivityBarBounds(Graphics g, IReservation reservation) {
            // Unlike GetActivityBounds this measures only the bar and symbols, not the
            // font-dependent parts; an empty rectangle is returned when the reservation has no
            // styles.
            ActivityBarStyleCollection styles = GetActivityBarStyles(reservation);
            if (styles != null) {
                return styles.GetBarAndSymbolBounds(g, reservation, this, GetRowPosition(GetRowIndex(reservation)));
                    
            }
            return RectangleF.Empty;
        }

        /// <summary>
        /// Measures a single style, the one that was hit, at a known row, instead of the whole
        /// style collection. Used to fix the ghost's vertical extent when an edit begins.
        /// </summary>
        private RectangleF GetStrictReservationBounds(IReservation reservation, ActivityBarStyle style, int row) {
            RectangleF barBounds;
            using (Graphics g = CreateGraphics()) {
                barBounds = style.GetBarAndSymbolBounds(g, reservation, this, GetRowPosition(row));
            }
            return barBounds;
        }

        /// <summary>
        /// True while any interaction bit is set: pressed, moving a bar or selecting rows.
        /// </summary>
        private bool InInteraction() {
            return GetFlag(FlagInteractionStart) || GetFlag(FlagMovingActivity) || GetFlag(FlagSelectingRows);
        }

        /// <summary>
        /// Grown by one pixel so the ghost's hatched border is fully repainted.
        /// </summary>
        private void InvalidateActivityGhost() {
            Rectangle rect = GetActivityGhostBounds();
            rect.Inflate(1, 1);
            Invalidate(rect);
        }

        /// <summary>
        /// The ghost takes its horizontal extent from _ghostTimeInterval and its top and height
        /// from the bar measured at the click. Narrow ghosts are widened to be visible: width 2
        /// grows by 2 on each side to 6, width 5 grows by max(1, 0) = 1 on each side to 7.
        /// </summary>
        private Rectangle GetActivityGhostBounds() {
            RectangleF bounds = GetIntervalBounds(_ghostTimeInterval);
            bounds.Y = _clickedActivityBarBounds.Y;
            bounds.Height = _clickedActivityBarBounds.Height;
            Rectangle rect = DrawUtil.CropRectangle(bounds);
            if (rect.Width < 6)
                rect.Inflate(Math.Max(1, (6 - rect.Width) / 2), 0);
            return rect;
        }

        /// <summary>
        /// Row where a drag selection starts, or -1 for none; StopInteraction sets it back to -1
        /// when row selection ends.
        /// </summary>
        int _selectionAnchor = -1;

        /// <summary>
        /// Gets the reservation currently being interactively edited or null.
        /// </summary>
        [Browsable(false)]
        public IReservation InteractiveReservation {
            // Set when a press starts an edit and cleared when a move ends, so it is null between
            // edits.
            get { return _movedReservation; }
        }

        /// <summary>
        /// Gets the style info for the reservation currently being interactively edited or null.
        /// </summary>
        [Browsable(false)]
        public ActivityBarStyle.HitTestInfo InteractiveBarStyleInfo {
            // Holds the style and part that were hit when the edit began; StopInteraction resets
            // it after a move ends.
            get { return _movedReservationBarStyleInfo; }
        }

        /// <summary>
        /// The cursor reflects the edit action of the bar part under the pointer, or the normal
        /// cursor when editing is off or the activity is not editable. The tooltip is rebuilt only
        /// when the pointer reaches a different style object, using the style tooltip when style
        /// tooltips are enabled and the activity tooltip otherwise; an empty or null text clears
        /// it.
        /// </summary>
        private void OnReservationMouseMove(MouseEventArgs e, HitTestInfo hti) {
            IReservation rsv = hti.Reservation;
            IActivity activity = rsv.Activity;

            ActivityBarStyle style = hti.StyleInfo.Style;
            if (this.CanEditActivities && IsActivityEditable(activity)) {
                ActivityBarStyle.EditAction editAction = GetStyleEditAction(rsv, style, hti.StyleInfo.Type);
                Cursor cursor = GetStyleCursor(rsv, style, editAction);
                if (cursor != null) {
                    SetTemporaryCursor(cursor);
                } else {
                    RestoreCursor();
                }
            } else
                RestoreCursor();

            // tooltip
            if (ShowTooltips) {
                if (_tooltipObject != hti.StyleInfo.style) {
                    _tooltip.Active = false;
                    String toolTip = null;
                    if (EnableStyleToolTips) {
                        if (hti.StyleInfo.style.ShowToolTip)
                            toolTip = GetStyleToolTip(rsv, hti.StyleInfo.Style);
                    } else {
                        toolTip = GetActivityToolTip(activity);
                    }
                    if (toolTip != null && (toolTip.Length > 0)) {
                        _tooltip.SetToolTip(this, toolTip);
                        _tooltip.Active = true;
                    } else
                        _tooltip.SetToolTip(this, null);
                    _tooltipObject = hti.StyleInfo.style;
                }
            }
        }

        /// <summary>
        /// Does nothing when editing is off. The current row is moved to the reservation even when
        /// the bar cannot be edited. For an editable bar the reservation, the hit style, its
        /// interval and its measured bounds are stored, the ghost starts equal to the initial
        /// interval, and the time line's Adjusting value is saved and set to true until
        /// StopInteraction restores it.
        /// </summary>
        private void OnReservationMouseDown(MouseEventArgs e, HitTestInfo hti) {
            if (!CanEditActivities)
                return;
            IReservation reservation = hti.Reservation;
            RowController.CurrentRow = RowController.IndexOfRow(reservation); // Sync with row selection
            _activityInteractionMode = GetStyleEditAction(reservation, hti.StyleInfo.Style, hti.StyleInfo.Type);
            bool act = IsActivityEditable(reservation.Activity) && _activityInteractionMode != ActivityBarStyle.EditAction.None;
            if (!act)
                return;

            _movedReservation = reservation;
            _movedReservationBarStyleInfo = hti.StyleInfo;
            _initialTimeInterval = _movedReservationBarStyleInfo.Style.GetTimeInterval(_movedReservation);
            _clickedActivityBarBounds = GetStrictReservationBounds(reservation, _movedReservationBarStyleInfo.Style, hti.Row);
            _ghostTimeInterval = _initialTimeInterval;

            if (!InstantEditing)
                InvalidateActivityGhost();
            SetFlag(FlagInteractionStart, true);
            _oldTimeLineAdjusting = TimeLine.Adjusting;
            TimeLine.Adjusting = true;

            // edit tooltip
            if (ShowEditingToolTips && _movedReservationBarStyleInfo.Style.ShowEditingToolTip) {
                // The editing tooltip is placed at the pointer's x and at the top of the clicked
                // row.
                EditingToolTip.ShowToolTip(this, _movedReservation, new Point(e.X, GetRowPosition(hti.Row)), _movedReservationBarStyleInfo.Style, _activityInteractionMode, _initialTimeInterval);
            }
        }

        /// <summary>
        /// Time line Adjusting value from before the edit, restored when the interaction ends.
        /// </summary>
        bool _oldTimeLineAdjusting;
        ushort flags;
        ActivityBarStyle.EditAction _activityInteractionMode;
        Point _clickPoint;
        DateTime _clickTime;
        /// <summary>
        /// Interval of the bar at the press; mouse moves add their time offset to it rather than to
        /// the last position, so snapping errors do not add up.
        /// </summary>
        DateTimeInterval _initialTimeInterval;
        IReservation _movedReservation;
        ActivityBarStyle.HitTestInfo _movedReservationBarStyleInfo;
        /// <summary>
        /// Preview interval drawn as the ghost when instant editing is off; written to the
        /// reservation only on release.
        /// </summary>
        DateTimeInterval _ghostTimeInterval;
        /// <summary>
        /// Bar bounds at the press; only its Y and Height are used, so the ghost stays on the
        /// clicked row.
        /// </summary>
        RectangleF _clickedActivityBarBounds;
        bool _cancelInteraction;

        /// <summary>
        /// Overriden to detect contextual menu requests 
        /// and to provide interactive edition support.
        /// </summary>
        protected override void WndProc(ref Message m) {
            // When the system cancels the mouse mode, any interaction ends without writing the
            // ghost interval and the sheet is repainted. A context-menu request during an
            // interaction is dropped so a right click cannot interrupt a drag.
            if (m.Msg == 0x1F) { // WM_CANCELMODE
                if (InInteraction()) {
                    StopInteraction(false);
                    InternalInvalidate();
                }
                _cancelInteraction = true;
            } else if (m.Msg == 0x7B) { // WM_CONTEXTMENU
                if (InInteraction())
                    return;
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Ends the interaction and, if a bar was being moved, applies the ghost interval.
        /// </summary>
        private void StopInteraction() {
            StopInteraction(true);
        }

        /// <summary>
        /// Only the first set state is handled, in the order start, moving, selecting. A press that
        /// never became a drag just clears its ghost and sends no end event, as no begin event was
        /// sent. A finished move without instant editing raises BeforeEditActivity when validating;
        /// a handler may cancel it or change NewTimeInterval before the style writes it. With
        /// instant editing the activity's Adjusting flag is cleared instead.
        /// </summary>
        private void StopInteraction(bool validate) {
            bool sendEndEvent = false;
            try {
                if (GetFlag(FlagInteractionStart)) {
                    SetFlag(FlagInteractionStart, false);
                    TimeLine.Adjusting = _oldTimeLineAdjusting;
                    InvalidateActivityGhost();
                } else if (GetFlag(FlagMovingActivity)) {
                    sendEndEvent = true;
                    SetFlag(FlagMovingActivity, false);
                    TimeLine.Adjusting = _oldTimeLineAdjusting;
                    if (!InstantEditing) {
                        InvalidateActivityGhost();
                        if (validate) {
                            BeforeEditActivityEventArgs e = new BeforeEditActivityEventArgs(_movedReservation.Activity, _initialTimeInterval, _ghostTimeInterval, _movedReservationBarStyleInfo.Style, _activityInteractionMode);
                            OnBeforeEditActivity(e);
                            if (!e.Cancel) {
                                // Each action writes only its own properties: both ends, only the
                                // start, or only the end of the interval from the event.
                                switch (_activityInteractionMode) {
                                    case ActivityBarStyle.EditAction.FromAndToProperties:
                                        _movedReservationBarStyleInfo.Style.SetFromAndToPropertyValue(_movedReservation, e.NewTimeInterval);
                                        break;

                                    case ActivityBarStyle.EditAction.FromProperty:
                                        _movedReservationBarStyleInfo.Style.SetFromPropertyValue(_movedReservation, e.NewTimeInterval.Start);
                                        break;

                                    case ActivityBarStyle.EditAction.ToProperty:
                                        _movedReservationBarStyleInfo.Style.SetToPropertyValue(_movedReservation, e.NewTimeInterval.End);
                                        break;
                                }
                            }
                        }
                    } else
                        _movedReservation.Activity.Adjusting = false;

                    _movedReservation = null;
                    _movedReservationBarStyleInfo.Reset();
                } else if (GetFlag(FlagSelectingRows)) {
                    sendEndEvent = true;
                    _selectionAnchor = -1;
                    SetFlag(FlagSelectingRows, false);
                }
            } finally {
                // Runs even if a handler throws, so the editing tooltip is hidden and
                // EndInteraction is raised for every drag that raised BeginInteraction.
                EditingToolTip.HideToolTip(this);
                if (sendEndEvent)
                    OnEndInteraction(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Overriden to detect end of interactive edit.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e) {
            // Errors from the base handler or from ending the interaction go to
            // OnInteractionException instead of leaving the mouse handler.
            try {
                base.OnMouseUp(e);
                if (e.Button == MouseButtons.Left) {
                    StopInteraction();
                }
            } catch (Exception ex) {
                UnhandledExceptionEventArgs args = new UnhandledExceptionEventArgs(ex, false);
                OnInteractionException(args);
            }
        }

        /// <summary>
        /// Overriden to detect interactive edit of a reservation.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e) {
            // The flag bits choose one branch per move: decide whether a press becomes a drag,
            // move the bar, extend a row selection, or otherwise update the hover cursor and
            // tooltip. Any exception is sent to OnInteractionException.
            try {
                base.OnMouseMove(e);
                if (GetFlag(FlagInteractionStart)) {
                    // Scrolls the time line so the time under the pointer stays visible during a
                    // drag.
                    EnsureVisible(GetTime(e.X));

                    // distance moved since mouse down
                    int deltaX = Math.Abs(e.X - _clickPoint.X);
                    int deltaY = Math.Abs(e.Y - _clickPoint.Y);
                    Size dragSize = SystemInformation.DragSize;
                    // A drag starts only after the pointer leaves the system drag rectangle: with
                    // a drag size of 4 by 4, moving 3 pixels keeps the press, while 5 pixels in
                    // either direction starts the drag.
                    if (deltaX > dragSize.Width || deltaY > dragSize.Height) {
                        if (_movedReservation != null) {
                            //moving activity or selecting rows
                            bool act = IsActivityEditable(_movedReservation.Activity)
                                && _activityInteractionMode != ActivityBarStyle.EditAction.None;
                            // The press state is cleared even when the bar is not editable, so no
                            // drag starts and later moves fall through to hover handling.
                            SetFlag(FlagInteractionStart, false);
                            if (act) {
                                if (_activityInteractionMode == ActivityBarStyle.EditAction.Move)
                                    SetTemporaryCursor(MoveActivityCursor);
                                SetFlag(FlagMovingActivity, true);

                                if (InstantEditing)
                                    _movedReservation.Activity.Adjusting = true;
                                else {
                                    InvalidateActivityGhost();
                                    // The old ghost area is repainted before and the new one after
                                    // the ghost is reset to the reservation's current interval.
                                    _ghostTimeInterval = _movedReservationBarStyleInfo.Style.GetTimeInterval(_movedReservation);
                                    InvalidateActivityGhost();
                                }
                                OnBeginInteraction(EventArgs.Empty);
                            }
                        } else {// selecting rows
                            SetFlag(FlagInteractionStart, false);
                            SetFlag(FlagSelectingRows, true);
                            OnBeginInteraction(EventArgs.Empty);
                        }
                    }
                } else if (GetFlag(FlagMovingActivity)) {
                    EnsureVisible(GetTime(e.X));

                    DateTime time = GetTime(e.X);
                    // The offset is taken from the time at _clickTime to the time under the
                    // pointer, and is added to the interval saved at the press.
                    TimeSpan deltaTime = time.Subtract(_clickTime);

                    DateTimeInterval oldGhostInterval = InstantEditing ? _movedReservationBarStyleInfo.Style.GetTimeInterval(_movedReservation) : _ghostTimeInterval;
                    // clear the rectangle of the previous interval
                    if (!InstantEditing)
                        InvalidateActivityGhost();
                    DateTime start;
                    DateTime end;
                    switch (_activityInteractionMode) {
                        case ActivityBarStyle.EditAction.FromAndToProperties:
                            // The new start is the initial start plus the offset, snapped, and the
                            // duration is kept: with a 9:00 start, a pointer 2 hours right of the
                            // click and a 3 hour bar, start becomes 11:00 if snapping leaves it
                            // and end 14:00.
                            start = SnapTime(_initialTimeInterval.Start + deltaTime, _movedReservation, _movedReservationBarStyleInfo.Style, _activityInteractionMode);
                            end = start.Add(oldGhostInterval.Duration);
                            break;
                        case ActivityBarStyle.EditAction.FromProperty:
                            // Computes the same shifted interval as a whole move, but only its
                            // start is written by the style.
                            start = SnapTime(_initialTimeInterval.Start + deltaTime, _movedReservation, _movedReservationBarStyleInfo.Style, _activityInteractionMode);
                            end = start.Add(oldGhostInterval.Duration);
                            break;
                        case ActivityBarStyle.EditAction.ToProperty:
                            // The end follows the pointer from the initial end, snapped, while the
                            // start stays at the ghost's current start.
                            end = SnapTime(_initialTimeInterval.End + deltaTime, _movedReservation, _movedReservationBarStyleInfo.Style, _activityInteractionMode);
                            start = oldGhostInterval.Start;
                            // Only the preview interval is clamped so the end never precedes the
                            // start; with instant editing the interval below puts the earlier date
                            // first, so its end, which the style is given, is still the start.
                            if (!InstantEditing && end < start) end = start; // prevent negative duration
                            break;
                        // Other actions keep the interval as it is.
                        default:
                            start = oldGhostInterval.Start;
                            end = oldGhostInterval.End;
                            break;
                    }

                    DateTimeInterval newGhostInterval = new DateTimeInterval(start, end);

                    // With instant editing each move raises BeforeEditActivity, going from the
                    // reservation's current interval to the new one, and writes the result unless
                    // a handler cancels it.
                    if (InstantEditing) {
                        BeforeEditActivityEventArgs e2 = new BeforeEditActivityEventArgs(_movedReservation.Activity, oldGhostInterval, newGhostInterval, _movedReservationBarStyleInfo.Style, _activityInteractionMode);
                        OnBeforeEditActivity(e2);
                        if (!e2.Cancel) {
                            switch (_activityInteractionMode) {
                                case ActivityBarStyle.EditAction.FromAndToProperties:
                                    _movedReservationBarStyleInfo.Style.SetFromAndToPropertyValue(_movedReservation, e2.NewTimeInterval);
                                    break;

                                case ActivityBarStyle.EditAction.FromProperty:
                                    _movedReservationBarStyleInfo.Style.SetFromPropertyValue(_movedReservation, e2.NewTimeInterval.Start);
                                    break;

                                case ActivityBarStyle.EditAction.ToProperty:
                                    _movedReservationBarStyleInfo.Style.SetToPropertyValue(_movedReservation, e2.NewTimeInterval.End);
                                    break;
                            }
                        }
                    } else {
                        _ghostTimeInterval = newGhostInterval;
                    }

                    if (!InstantEditing) {
                        // invalidate the rectangle of the new interval
                        InvalidateActivityGhost();
                    } else {
                        // The interval is read back from the reservation, so the tooltip shows
                        // what was stored after handlers and the style ran.
                        newGhostInterval = _movedReservationBarStyleInfo.Style.GetTimeInterval(_movedReservation);
                    }

                    // update edit tooltip
                    EditingToolTip.Update(this, _activityInteractionMode, newGhostInterval);

                    // synchronous update
                    if (CanInvalidate)
                        Update();
                } else if (GetFlag(FlagSelectingRows)) {
                    // select rows
                    int anchor = _selectionAnchor;
                    // The pointer's y is turned into a content position by adding the scroll
                    // offset and subtracting the top of the time area, then clamped to the rows.
                    // For example, with 10 rows a pointer below the last row gives row 9.
                    int row = RowIndexFromPosition(e.Y + VerticalOffset - TimeRectangle.Y);
                    if (row < 0)
                        row = 0;
                    else if (row >= RowCount)
                        row = RowCount - 1;

                    RowController.SetSelectionInterval(anchor, row);
                    // Scrolling to the row runs with FirstVisibleRowAdjusting set to true, and the
                    // previous value is restored afterwards.
                    bool vs = RowController.FirstVisibleRowAdjusting;
                    RowController.FirstVisibleRowAdjusting = true;
                    EnsureRowVisible(row);
                    RowController.FirstVisibleRowAdjusting = vs;

                    // synchronous update
                    if (CanInvalidate)
                        Update();
                } else { // tooltip and cursor management for mouse-over-reservation
                    // Hovering over a bar updates the cursor and tooltip; over empty space both
                    // are cleared. Other hit types leave them unchanged.
                    HitTestInfo hti = HitTest(new Point(e.X, e.Y));
                    switch (hti.Type) {
                        case HitTestType.Reservation:
                            OnReservationMouseMove(e, hti);
                            break;
                        case HitTestType.None:
                            _tooltip.SetToolTip(this, null);
                            _tooltipObject = null;
                            RestoreCursor();
                            break;
                    }
                }
            } catch (Exception ex) {
                UnhandledExceptionEventArgs args = new UnhandledExceptionEventArgs(ex, false);
                OnInteractionException(args);
            }
        }

        /// <summary>
        /// Overriden to use row controller paint services for the activity bars.
        /// </summary>
        /// <param name="g">graphics</param>
        /// <param name="rowIndex">the view row index</param>
        /// <param name="rowBounds">client bounds for the view row</param>
        /// <param name="font">font</param>
        /// <param name="fore">fore brush for text</param>
        /// <param name="back">back brush for background</param>
        /// <param name="rightToLeft">true for RightToLeft, false for LeftToRight</param>
        internal protected override void PaintRow(Graphics g, int rowIndex, Rectangle rowBounds, Font font, Brush fore, Brush back, bool rightToLeft) {
            // Rows without a reservation, or whose reservation has no styles, stay unpainted by
            // this method. The paint context carries the row's top so the styles can place the bar
            // vertically.
            IReservation reservation = GetReservationAt(rowIndex);
            if (reservation != null) {
                ActivityBarStyleCollection styles = GetActivityBarStyles(reservation);
                ActivityBarStyle.ActivityBarStylePaintContext context = new ActivityBarStyle.ActivityBarStylePaintContext(this, rowIndex, reservation, font, fore, back, rowBounds.Y);
                if (styles != null) {
                    styles.Paint(g, context);
                }
            }
        }

        /// <summary>
        /// Overriden to paint the ghost of the current interactive edit.
        /// </summary>
        /// <param name="pe">paint event args</param>
        protected override void OnPaint(PaintEventArgs pe) {
            // The ghost is drawn after the base paint so it lies over the bars.
            base.OnPaint(pe);
            PaintCurrentInteraction(pe.Graphics);
        }

        private void PaintHightLightedRectangle(Graphics g, Rectangle rect) {
            // The rectangle is shrunk by one pixel so the 2-pixel pen, centred on its edges, stays
            // inside the area that InvalidateActivityGhost repaints. The 50% hatch on a
            // transparent background leaves the bar visible beneath it.
            using (Pen p = new Pen(new HatchBrush(HatchStyle.Percent50, SystemColors.WindowText, Color.Transparent), 2)) {
                rect.Inflate(-1, -1);
                g.DrawRectangle(p, rect);
            }
        }

        /// <summary>
        /// The ghost appears only while a press or a move is active and instant editing is off,
        /// because instant edits move the real bar instead.
        /// </summary>
        private void PaintEditInteractionGhost(Graphics g) {
            if (GetFlag(FlagInteractionStart) || GetFlag(FlagMovingActivity)) {
                if (!InstantEditing) {
                    Rectangle rect = GetActivityGhostBounds();
                    PaintHightLightedRectangle(g, rect);
                }
            }
        }

        private void PaintCurrentInteraction(Graphics g) {
            PaintEditInteractionGhost(g);
        }

        /// <summary>
        /// Adds row heights from the first visible row until the sum passes the time area height.
        /// With rows of 20 pixels and a 50 pixel area starting at row 0 the sums are 20, 40, 60, so
        /// row 2, only partly visible, is returned. If every row fits, RowCount is returned.
        /// </summary>
        private int LastVisibleRow {
            get {
                int timeRectangleHeight = this.TimeRectangle.Height;
                int row;
                int current = 0;
                int last = RowCount;
                for (row = FirstVisibleRow; row < last; row++) {
                    current += GetRowHeight(row);
                    if (current > timeRectangleHeight)
                        break;
                }
                return row;
            }
        }

        /// <summary>
        /// Returns information about the given point in this sheet.
        /// </summary>
        /// <param name="point">a point in client coordinates</param>
        /// <returns>a structure</returns>
        public override HitTestInfo HitTest(Point point) {
            // The date is always filled in; the row index is -1 outside the time area. The result
            // is a Reservation hit only when a style of the row's reservation reports a hit at the
            // point, and then the hit style details are kept in styleInfo.
            HitTestInfo result = new HitTestInfo();
            result.type = HitTestType.None;
            result.date = GetTime(point.X);
            result.rowIndex = TimeRectangle.Contains(point) ? RowFromPosition(point.Y) : -1;

            if (result.rowIndex != -1) {
                IReservation reservation = GetReservationAt(result.rowIndex);
                if (reservation != null) {
                    ActivityBarStyleCollection styles = GetActivityBarStyles(reservation);
                    if (styles != null) {
                        Graphics g = CreateGraphics();
                        try {
                            result.styleInfo = styles.HitTest(g, reservation, this, result.rowIndex, 0, point);
                        } finally {
                            if (g != null) g.Dispose();
                        }
                    }
                    if (result.StyleInfo.Type != ActivityBarStyle.HitTestType.None) {
                        result.type = HitTestType.Reservation;
                        result.reservation = reservation;
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// Overriden to create default time range
        /// (the union of the model activities).
        /// </summary>
        protected override ITimeRange CreateDefaultTimeRange() {
            // The default time range is built from the Gantt model's reservations.
            return new ReservationsTimeRange(GanttModel);
        }


        // Row collection
        class ReservationSheetRowCollection : GanttSheetRowCollection {
            /// <summary>
            /// Binds the standard sheet row collection to this sheet with no extra behaviour.
            /// </summary>
            public ReservationSheetRowCollection(ReservationSheet sheet)
                : base(sheet) {
            }
        }
        #endregion
    }
}
