/*
 * Renders a month-style calendar for an IGanttModel. A row of weekday headers sits above one grid
 * row per week, with a day cell per weekday, and activities are drawn as bars across the cells.
 * Data moves through stages, each marked valid or stale by bits in _flags. First the displayed
 * activities are collected, filtered by Resource and matched to a bar style. Next they are sorted
 * by start time and given a lane by LayoutActivities, then put into per-day Cell lists by
 * RecomputeCellCache. Painting and hit testing share one geometry walk, IterateActivities, which
 * takes a callback. Layout runs on a background thread that InvalidateLayout wakes, or inline from
 * painting and hit testing; mouse handlers pick the interaction branch from flags.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using ILOG.Views;
using ILOG.Views.Internal;
using ILOG.Views.Internal.Drawing;
using ILOG.Views.Internal.Expressions;
using ILOG.Views.Windows.Forms;

using ILOG.Views.Gantt.Data;
#endregion

namespace ILOG.Views.Gantt.Windows.Forms {
    [Designer("ILOG.Views.Gantt.Windows.Forms.Design.CalendarViewDesigner")]
    [DefaultProperty("GanttModel")]
    [LicenseProvider(typeof(ILOGWinFormsLicenseProvider))]
    [ToolboxItem(typeof(WinToolboxItem))]
    public partial class CalendarView : Control, ISupportInitialize {
        /// <summary>
        /// Callback object that PaintActivities passes to IterateActivities. It keeps the brushes
        /// and pen built for the most recent bar style, so consecutive bars with the same style
        /// reuse them. It is used inside a using block, so Dispose releases the string format and
        /// the brushes and pen it holds at the end.
        /// </summary>
        internal class PaintActivitiesHandler : IDisposable {
            /// <summary>
            /// Captures the control's Font once, so every bar drawn in this pass uses the same
            /// font. Text is centred both horizontally and vertically inside each bar rectangle.
            /// </summary>
            internal PaintActivitiesHandler(Graphics graphics, CalendarView calendar) {
                _graphics = graphics;
                _font = calendar.Font;
                _format = new StringFormat();
                _format.Alignment = StringAlignment.Center;
                _format.LineAlignment = StringAlignment.Center;
            }

            /// <summary>
            /// Draws one week-row segment of an activity bar. cellRect spans the cells covered by
            /// the segment and is used as the clip; activityRect is the bar itself. drawingStart
            /// and drawingEnd tell whether this segment holds the bar's start or end side. Only
            /// those sides get a vertical border, so a bar that continues into the next week row
            /// stays open at that edge.
            /// </summary>
            internal bool IterateActivity(ActivityData ad, Rectangle cellRect, Rectangle activityRect, bool drawingStart, bool drawingEnd) {
                CalendarViewBarStyle style = ad.style;
                // Brushes are rebuilt only when the style differs by reference from the previous
                // call. Because the cell lists are walked in order, neighbouring bars often share
                // a style and skip this step.
                if (_oldStyle != style) {
                    _oldStyle = style;
                    // A non-solid fill uses a hatch brush with the style's HatchStyle, drawing
                    // Color over HatchBackColor; a solid fill uses Color alone.
                    _barback = ((style.FillStyle != CalendarBarFillStyle.Solid) ? ((Brush)new HatchBrush(style.HatchStyle, style.Color, style.HatchBackColor)) : ((Brush)new SolidBrush(style.Color)));
                    _barBorderPen = new Pen(style.BorderColor);
                    _textBrush = new SolidBrush(style.ForeColor);
                }
                Region region = null;
                // The caller's clip is saved here and put back in the finally block, so clipping
                // to this segment does not affect later drawing in the same paint.
                region = _graphics.Clip;
                _graphics.SetClip(cellRect);
                	try {
                    // The fill is widened by one pixel and then narrowed again. FillRectangle
                    // covers Width pixels, while DrawRectangle places its right edge at X + Width,
                    // so without this a one-pixel gap would show inside the right border.
                    activityRect.Width += 1;
                    _graphics.FillRectangle(_barback, activityRect);
                    activityRect.Width -= 1;
                    // When both ends are in this segment, a closed rectangle is drawn. Otherwise
                    // the top and bottom edges are drawn, plus whichever end is present. For
                    // example, the middle segment of an activity spanning three week rows gets
                    // only its two horizontal lines.
                    if (drawingStart && drawingEnd == true) {
                        _graphics.DrawRectangle(_barBorderPen, activityRect);
                    }
                    else {
                        _graphics.DrawLine(_barBorderPen, activityRect.X, activityRect.Y, activityRect.Right, activityRect.Y);
                        _graphics.DrawLine(_barBorderPen, activityRect.X, activityRect.Bottom, activityRect.Right, activityRect.Bottom);
                        if (drawingStart) {
                            _graphics.DrawLine(_barBorderPen, activityRect.X, activityRect.Y, activityRect.X, activityRect.Bottom);
                        }
                        if (drawingEnd) {
                            _graphics.DrawLine(_barBorderPen, activityRect.Right, activityRect.Y, activityRect.Right, activityRect.Bottom);
                        }
                    }
                    // The label comes from the style's text expression evaluated on the activity,
                    // and the cell clip keeps it from spilling into the neighbouring cells.
                    _graphics.DrawString(style.GetText(ad.activity), _font, _textBrush, activityRect, _format);
                } finally {
                    _graphics.Clip = region;
                }
                // Painting never stops the iteration. Only a callback that returns false, as the
                // hit-test handler does, makes IterateActivities stop early.
                return true;

            }

            /// <summary>
            /// Standard disposal pattern: it releases the owned GDI+ objects and suppresses
            /// finalization.
            /// </summary>
            public void Dispose() {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// Only the disposing path releases anything. _graphics and _font belong to the caller
            /// and the control, so they are never disposed here.
            /// </summary>
            protected virtual void Dispose(bool disposing) {
                if (disposing) {
                    if (_format != null) {
                        _format.Dispose();
                    }
                    if (_barback != null) {
                        _barback.Dispose();
                    }
                    if (_textBrush != null) {
                        _textBrush.Dispose();
                    }
                    if (_barBorderPen != null) {
                        _barBorderPen.Dispose();
                    }
                }
            }

            /// <summary>
            /// Surface being painted on; it belongs to the paint event and is not owned by this
            /// handler.
            /// </summary>
            private Graphics _graphics;
            private Font _font;
            private StringFormat _format;
            /// <summary>
            /// Style whose brushes are currently cached. It starts as null, so the first bar always
            /// builds a fresh set.
            /// </summary>
            private CalendarViewBarStyle _oldStyle;
            private Brush _barback;
            private Brush _textBrush;
            private Pen _barBorderPen;
        }

        /// <summary>
        /// Keys into the control's Events list. Each property-changed event adds its handlers under
        /// its own key object, and FireEvent looks them up with the same key. This keeps storage
        /// per control at zero for events nobody subscribes to.
        /// </summary>
        private static readonly object EventBorderStyleChanged = new object();
        private static readonly object EventAlternatingBackColorChanged = new object();
        private static readonly object EventHeaderBackColorChanged = new object();
        private static readonly object EventHeaderForeColorChanged = new object();
        private static readonly object EventHeaderFontChanged = new object();
        private static readonly object EventFlatStyleChanged = new object();
        private static readonly object EventDayGridLineColorChanged = new object();
        private static readonly object EventWeekGridLineColorChanged = new object();
        private static readonly object EventDayGridLineStyleChanged = new object();
        private static readonly object EventWeekGridLineStyleChanged = new object();
        private static readonly object EventBackgroundColorChanged = new object();
        private static readonly object EventCellHeaderDateFormatChanged = new object();
        private static readonly object EventCellHeaderColorChanged = new object();
        private static readonly object EventAutoFitChanged = new object();
        private static readonly object EventSortByChanged = new object();
        private static readonly object EventAscendingSortChanged = new object();
        private static readonly object EventCompactWeekEndChanged = new object();
        private static readonly object EventFirstVisibleDateChanged = new object();
        private static readonly object EventColumnWidthChanged = new object();
        private static readonly object EventCompactLayoutChanged = new object();
        private static readonly object EventGanttModelChanged = new object();
        private static readonly object EventResourceChanged = new object();
        private static readonly object EventRowHeightChanged = new object();
        private static readonly object EventActivityToolTipChanged = new object();
        private static readonly object EventShowToolTipsChanged = new object();
        private static readonly object EventMoveCursorChanged = new object();
        private static readonly object EventCanEditActivitiesChanged = new object();
        private static readonly object EventCanCreateActivityChanged = new object();
        private static readonly object EventShowEditingToolTipsChanged = new object();
        private static readonly object EventLayoutStarted = new object();
        private static readonly object EventLayoutDone = new object();
        private static readonly object EventCreateActivityCursorChanged = new object();
        private static readonly object EventResizeCursorChanged = new object();
        private static readonly object EventNonWorkingBackColorChanged = new object();
        /// <summary>
        /// Overflow marker loaded once from an embedded resource found next to the CalendarView
        /// type, and shared by every instance. DrawCalendarCell draws it in a day header when the
        /// bars assigned to that day do not fit in the cell.
        /// </summary>
        private static readonly Image OverflowImage = new Bitmap(typeof(CalendarView), "more.png");
        /// <summary>
        /// Ordered list of bar styles. GetStyle takes the first style that accepts an activity, so
        /// order decides which style wins when several match.
        /// </summary>
        private CalendarViewBarStyleCollection _barStyles = new CalendarViewBarStyleCollection();
        private FlatStyle _flatStyle = FlatStyle.Standard;
        private BorderStyle _borderStyle = BorderStyle.Fixed3D;
        private Color _backgroundColor;
        private Color _alternatingBackColor;
        private Color _headerBackColor;
        private Color _headerForeColor;
        private Color _dayGridLineColor;
        private Color _weekGridLineColor;
        private Color _nonWorkingBackColor;
        /// <summary>
        /// Bit set built from the Flag constants below. It is read through GetFlag and written
        /// through SetFlag, for both configuration switches and the valid/stale state of each
        /// layout stage.
        /// </summary>
        private uint _flags;
        private Font _headerFont;
        private GridLineStyle _dayGridLineStyle;
        private GridLineStyle _weekGridLineStyle;
        private Color _cellHeaderColor;
        private VScrollBar _vScrollBar;
        private HScrollBar _hScrollBar;
        /// <summary>
        /// Pixels scrolled horizontally. Cell and header positions subtract it in left-to-right
        /// mode and add it in right-to-left mode; UpdateHorizontalScroll keeps it between 0 and the
        /// scrollable width.
        /// </summary>
        private int _horizontalOffset;
        /// <summary>
        /// Raw date last assigned to FirstVisibleDate. The getter always snaps it back to the start
        /// of its week, so any day of a week selects the same first grid row.
        /// </summary>
        private DateTime _firstVisibleTime;
        private string _cellHeaderDateFormat;
        private IGanttModel _ganttModel;
        private string _sortBy = string.Empty;
        /// <summary>
        /// Start and end of the range covered by the vertical scroll bar. The start is the first
        /// day of the earliest week; the end is at least 140 days later, or the week after the last
        /// activity when that is further.
        /// </summary>
        private DateTime _firstScrollTime;
        private DateTime _endScrollTime;
        private Cursor _restoreCursor;
        private Cursor _moveCursor;
        private Cursor _resizeCursor;
        private Cursor _createCursor;
        /// <summary>
        /// Column width used only when AutoFit is off; with AutoFit on, ColumnWidth is computed
        /// from the client width instead.
        /// </summary>
        private int _columnWidth;
        private int _rowHeight;
        private IResource _resource;
        /// <summary>
        /// Number of 100-nanosecond ticks in one day: 24 × 3600 × 10,000,000 = 864,000,000,000. It
        /// is used to turn a time of day into a fraction of a cell's width.
        /// </summary>
        private const long OneDay = 864000000000L;
        private const int activityStartDelta = 3;
        /// <summary>
        /// Background layout worker, created when the constructor's syncLayout argument is true.
        /// When it is null, IsSynchroneLayout returns true and painting and hit testing lay out
        /// inline.
        /// </summary>
        private Thread _layoutThread;
        private string _activityTooltip;
        private Expression _activityTooltipExpression;
        private ActivityEvaluationContext _activityTooltipContext;
        internal ToolTip _tooltip;
        internal object _tooltipObject;
        /// <summary>
        /// Tracks the time range spanned by the model's activities. Its TimeRangeChanged event
        /// recomputes the vertical scroll span.
        /// </summary>
        private ActivitiesTimeRange _timeRange;
        /// <summary>
        /// One Cell per visible day. Index 0 is FirstVisibleDate and cells run row-major, seven per
        /// week row. RecomputeCellCache rebuilds the array at the current CellCount.
        /// </summary>
        internal Cell[] _cells;
        /// <summary>
        /// Activities that passed the Resource filter and matched a style. After SortActivities
        /// they are in start-time order, which RecomputeCellCache relies on to stop early. Each
        /// entry carries its lane in position.
        /// </summary>
        private ActivityData[] _displayedActivities = new ActivityData[0];
        /// <summary>
        /// Maps an IActivity to its ActivityData, so a property change can find the entry's current
        /// style without scanning the array. An activity missing from the map is not displayed.
        /// </summary>
        private Hashtable _tasksHash = new Hashtable();
        /// <summary>
        /// Vertical gap in pixels between stacked bars. One lane takes ActivityBarHeight + 3 pixels
        /// of cell height.
        /// </summary>
        private readonly int verticalTaskMargin = 3;
        /// <summary>
        /// Horizontal inset in pixels applied at a bar's true start and true end, so bars do not
        /// touch the cell borders.
        /// </summary>
        private readonly int horizontalTaskMargin = 2;
        private TimeUnit _snapUnit;
        /// <summary>
        /// Iterator that SnapTime uses to round dragged times. Setting SnapUnit replaces it with a
        /// one-unit DefaultTimeIterator; setting it to null turns snapping off.
        /// </summary>
        private ITimeIterator _snapController = null;
        private int _resizeColumnPos;
        private int _resizeRowPos;
        /// <summary>
        /// Pointer position that column and row resize drags are measured from; new sizes are the
        /// old size plus the distance moved from this point.
        /// </summary>
        private Point _lastMouseDown;
        private Point _mouseDownPos = Point.Empty;
        /// <summary>
        /// Set by WndProc when the message that ends all interactions is received.
        /// </summary>
        private bool _cancelInteraction;
        /// <summary>
        /// Bit values for _flags. Each is a distinct power of two, so any combination can be stored
        /// together without collision.
        /// </summary>
        private const uint FlagHScrollBarVisible = 1u;
        private const uint FlagInitializing = 2u;
        private const uint FlagEditingActivity = 4u;
        private const uint FlagStyleModified = 8u;
        private const uint FlagCellCacheValid = 16u;
        private const uint FlagRoundActivities = 32u;
        private const uint FlagAutoFit = 64u;
        private const uint FlagLayoutValid = 128u;
        private const uint FlagCompactLayout = 256u;
        private const uint FlagActivitySortValid = 512u;
        private const uint FlagCompactWeekEnd = 1024u;
        private const uint FlagListOfActivitiesValid = 2048u;
        private const uint FlagAscendingSort = 4096u;
        private const uint FlagResizingColumn = 8192u;
        private const uint FlagResizingRow = 16384u;
        /// <summary>
        /// Set by LayoutActivities when it ran out of lanes and had to merge bars into the last
        /// one. Growing RowHeight or changing the font then forces a new layout to try again with
        /// more lanes.
        /// </summary>
        private const uint FlagNonLayoutedRows = 32768u;
        private const uint FlagShowTooltips = 65536u;
        private const uint FlagCanEditActivities = 131072u;
        private const uint FlagShowEditingTooltips = 262144u;
        private const uint FlagCanCreateActivity = 524288u;
        private const uint FlagCreatingActivity = 1048576u;
        /// <summary>
        /// True while a temporary cursor is shown and _restoreCursor holds the cursor to put back.
        /// </summary>
        private const uint FlagCursorNeedRestore = 2097152u;
        private const uint FlagActivityCreationStarted = 4194304u;
        /// <summary>
        /// Raised while UpdateHorizontalScroll assigns scroll bar values itself, so
        /// HandleHorizontalScroll ignores the ValueChanged events those assignments cause.
        /// </summary>
        private const uint FlagScrollingHorizontally = 8388608u;
        private const uint FlagChangingEndTime = 16777216u;
        /// <summary>
        /// Default tooltip expression, evaluated per activity by GetActivityToolTip. It joins the
        /// $-prefixed terms with Name (or ID when Name is empty), StartTime, EndTime and Duration.
        /// </summary>
        internal static string _defaultActivityToolTipFormat = "$activity + ' : ' + ((Name != '')? Name : ID) + '\\n' + $startTime + ' : ' + StartTime + '\\n' + $endTime + ' : ' + EndTime+ '     ' + $duration + ' : ' + Duration";
        internal System.ComponentModel.License _license;

        /// <summary>
        /// Area where day cells are drawn. It is the client area minus the vertical scroll bar (on
        /// the left in right-to-left mode, otherwise on the right), the column header strip at the
        /// top, and the horizontal scroll bar when visible. For example, a 400×300 client area with
        /// a 17-pixel scroll bar, a 17-pixel header and no horizontal bar gives (0, 17, 383, 283).
        /// </summary>
        [Browsable(false)]
        public Rectangle CellsRectangle {
            get {
                Rectangle rect = this.ClientRectangle;
                // Remove the size of the vertical scroll bar
                rect.Width = Math.Max(rect.Width - _vScrollBar.Width, 0);
                if (this.IsRightToLeft()) {
                    rect.X += _vScrollBar.Width;
                }
                int ch = this.ColumnHeaderHeight;
                // Remove the size of the header
                rect.Y += ch;
                rect.Height = Math.Max(rect.Height - ch - this.HScrollBarHeight, 0);
                // Remove the size of the horizontal scroll bar
                return rect;
            }
        }

        /// <summary>
        /// Size given to a new instance, for example when it is dropped onto a form in the
        /// designer.
        /// </summary>
        protected override Size DefaultSize {
            get {
                return new Size(260, 160);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether activities are to be mirrored from right.
        /// </sumarry>
        public override RightToLeft RightToLeft {
            get {
                return base.RightToLeft;
            }
            // Changing the reading direction moves the vertical scroll bar to the other side, so
            // the bars are repositioned right away.
            set {
                base.RightToLeft = value;
                LayoutScrollBars();
            }
        }

        private bool IsRightToLeft() {
            return (this.RightToLeft == RightToLeft.Yes);
        }

        /// <summary>
        /// Places the scroll bars. It does nothing until both bars exist and the window handle is
        /// created. The horizontal bar runs along the bottom and the vertical bar down the right
        /// side, or the left side in right-to-left mode. Each is shortened so the bottom corner
        /// square stays free.
        /// </summary>
        private void LayoutScrollBars() {
            if (_vScrollBar == null || _hScrollBar == null || !IsHandleCreated) {
                return;
            }
            Size cs = ClientSize;
            _vScrollBar.SuspendLayout();
            _hScrollBar.SuspendLayout();
            if (!this.IsRightToLeft()) {
                _hScrollBar.Location = new Point(0, cs.Height - this.HScrollBarHeight);
                _vScrollBar.Location = new Point(cs.Width - SystemInformation.VerticalScrollBarWidth, 0);
            }
            else {
                _hScrollBar.Location = new Point(this.VScrollBarWidth, cs.Height - this.HScrollBarHeight);
                _vScrollBar.Location = new Point(0, 0 );
            }
            _hScrollBar.Width = Math.Max(0, cs.Width - this.VScrollBarWidth);
            _vScrollBar.Height = Math.Max(0, cs.Height - this.HScrollBarHeight);
            _vScrollBar.ResumeLayout();
            _hScrollBar.ResumeLayout();
        }

        /// <summary>
        /// After any move or resize, this recomputes horizontal scroll visibility and range, then
        /// the vertical range (which depends on RowCount), then bar placement. It marks the cell
        /// cache stale because RowCount, and so CellCount, depend on the height.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified) {
            base.SetBoundsCore(x, y, width, height, specified);
            UpdateScroll();
            UpdateVerticalScroll();
            LayoutScrollBars();
            InvalidateCellCache();
        }

        /// <summary>
        /// Sets or clears the given bits in _flags. Several bits may be passed at once.
        /// </summary>
        private void SetFlag(uint flag, bool value) {
            if (value) {
                _flags |= flag;
            }
            else {
                _flags &= ~flag;
            }
        }

        private bool GetFlag(uint flag) {
            return (_flags & flag) != 0u;
        }

        /// <summary>
        /// Marks designer initialization. Calls do not nest: a second BeginInit is ignored, and the
        /// first EndInit clears the flag.
        /// </summary>
        public void BeginInit() {
            if (IsInitializing()) {
                return;
            }
            SetFlag(FlagInitializing, true);
        }

        public void EndInit() {
            if (!IsInitializing()) {
                return;
            }
            SetFlag(FlagInitializing, false);
        }

        public bool IsInitializing() {
            return GetFlag(FlagInitializing);
        }

        /// <summary>
        /// Public construction always checks the license and starts a background layout thread.
        /// </summary>
        public CalendarView()
            : this(true, true) {
        }

        /// <summary>
        /// Full initialization. checkLicense false skips license validation; syncLayout true
        /// creates the background layout thread. Order matters here: the scroll bars must exist
        /// before UpdateScroll, and the thread is started last, so its first pass sees a fully
        /// configured control.
        /// </summary>
        internal CalendarView(bool checkLicense, bool syncLayout) {
            if (checkLicense) {
                ValidateLicense(typeof(CalendarView), this);
            }
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            // Default cursors are the shared GanttSheet ones, which the ShouldSerialize methods
            // compare against by reference.
            _moveCursor = GanttSheet.SizeAllCursor;
            _createCursor = GanttSheet.CrossCursor;
            _resizeCursor = GanttSheet.SizeECursor;
            CanEditActivities = true;
            CanCreateActivities = true;
            SnapUnit = TimeUnit.Hour;
            // Until a model supplies a time range, the vertical scroll span runs from the start of
            // the current week to 140 days ahead.
            _firstScrollTime = ToFirstDayOfWeek(DateTime.Now);
            _endScrollTime = DateTime.Now.AddDays(140);
            
            _timeRange = new ActivitiesTimeRange();
            // Subscribed before any model is assigned, so later changes to the activities' time
            // range resize the vertical scroll span.
            _timeRange.TimeRangeChanged += new TimeRangeChangeEventHandler(OnTimeRangeChanged);
            _tooltip = new ToolTip();
            _activityTooltip = _defaultActivityToolTipFormat;
            _activityTooltipExpression = new Expression(_activityTooltip);
            // The list, order and layout start out marked valid for the empty activity array, so
            // the first paint with no model does no layout work.
            this.SetFlag(FlagRoundActivities, true);
            this.SetFlag(FlagLayoutValid, true);
            this.SetFlag(FlagActivitySortValid, true);
            this.SetFlag(FlagListOfActivitiesValid, true);
            this.SetFlag(FlagAscendingSort, true);
            // DefaultRowHeight leaves room for a day header and five lanes of bars at the default
            // font.
            _rowHeight = DefaultRowHeight;
            _columnWidth = 100;
            // Only the thread object is created here; it is started at the end of the constructor.
            if (syncLayout) {
                _layoutThread = new Thread(new ThreadStart(this.LayoutCallback));
                _layoutThread.IsBackground = true;
                _layoutThread.Name = "Layout Calendar";
            }
            // The style collection watches its own styles, so edits raise StyleChanged.
            // InitDefaultStyles runs before the handlers below are attached, so adding the
            // defaults does not mark the styles as modified.
            _barStyles.ListenToStylesModifications = true;
            InitDefaultStyles();
            _barStyles.CollectionChanged += new EventHandler(BarStylesCollectionChanged);
            _barStyles.LayoutChanged += new EventHandler(BarStylesCollectionChanged);
            _barStyles.StyleChanged += new EventHandler(BarStylesChanged);
            _firstVisibleTime = DateTime.Now;
            // Clears the initialization bit; BeginInit must be called again to set it.
            this.SetFlag(FlagInitializing, false);
            // The scroll bars are created before UpdateScroll, which returns early anyway while no
            // window handle exists.
            CreateScrollBars();
            _dayGridLineStyle = GridLineStyle.Solid;
            _weekGridLineStyle = GridLineStyle.Solid;
            _cellHeaderDateFormat = "%d";
            ShowEditingToolTips = true;
            ShowTooltips = true;
            InitColors();
            UpdateScroll();
            // The layout thread starts only now, after every field it reads has been set.
            if (_layoutThread != null) {
                _layoutThread.Start();
            }
        }

        /// <summary>
        /// LicenseManager.Validate throws a LicenseException when no valid license is granted. On
        /// success the license object is kept in _license.
        /// </summary>
        internal void ValidateLicense(Type type, object instance) {
            _license = LicenseManager.Validate(type, instance);
        }

        // Activity tooltips
        [Category("Behavior"), DescriptionAttribute("The format of tooltip for activities.")]
        public string ActivityToolTip {
            get {
                return _activityTooltip;
            }
            // A null format is stored as-is but parsed as an empty expression. Parsing happens
            // once here rather than on each hover, and only when the text actually changes.
            set {
                if (value != _activityTooltip) {
                    _activityTooltip = value;
                    _activityTooltipExpression.Value = (value != null) ? value : "";
                    _activityTooltipExpression.Parse();
                    this.OnActivityToolTipChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// The designer saves ActivityToolTip only when it differs from the built-in format;
        /// ResetActivityToolTip restores that format.
        /// </summary>
        internal bool ShouldSerializeActivityToolTip() {
            return this.ActivityToolTip != _defaultActivityToolTipFormat;
        }

        internal void ResetActivityToolTip() {
            this.ActivityToolTip = _defaultActivityToolTipFormat;
        }

        [Category("Property Changed"), DescriptionAttribute("Occurs when the ActivityToolTip property is changed on the control.")]
        public event EventHandler ActivityToolTipChanged {
            add {
                this.Events.AddHandler(EventActivityToolTipChanged, value);
            }
            remove {
                this.Events.RemoveHandler(EventActivityToolTipChanged, value);
            }
        }

        protected virtual void OnActivityToolTipChanged(EventArgs e) {
            this.FireEvent(EventActivityToolTipChanged, e);
        }

        /// <summary>
        /// Controls whether hovering a bar sets the activity tooltip; OnMouseMove checks this
        /// before building tooltip text.
        /// </summary>
        [Category("Behavior"), DefaultValue(true), DescriptionAttribute("Indicates whether tooltips should be displayed on activities.")]
        public bool ShowTooltips {
            get {
                return this.GetFlag(FlagShowTooltips);
            }
            set {
                if (value != this.ShowTooltips) {
                    this.SetFlag(FlagShowTooltips, value);
                    this.OnShowToolTipsChanged(EventArgs.Empty);
                }
            }
        }

        [Category("Property Changed"), DescriptionAttribute("Occurs when the ShowTooltips property is changed on the control.")]
        public event EventHandler ShowToolTipsChanged {
            add {
                this.Events.AddHandler(EventShowToolTipsChanged, value);
            }
            remove {
                this.Events.RemoveHandler(EventShowToolTipsChanged, value);
            }
        }

        protected virtual void OnShowToolTipsChanged(EventArgs e) {
            this.FireEvent(EventShowToolTipsChanged, e);
        }

        // tooltip

        public virtual string GetActivityToolTip(IActivity activity) {
            // Reuses one evaluation context for every call. The context points at the requested
            // activity during evaluation and is cleared in the finally block, so it does not keep
            // the activity referenced between hovers.
            if (_activityTooltipContext == null) {
                _activityTooltipContext = new ActivityEvaluationContext(activity);
            } else {
                _activityTooltipContext.Object = activity;
            }
            // Format, argument and cast errors raised while evaluating the expression become the
            // text "Bad Format"; any other exception is rethrown unchanged.
            try {
                return _activityTooltipExpression.EvalString(_activityTooltipContext);
            } catch (FormatException) {
                return "Bad Format";
            } catch (ArgumentException) {
                return "Bad Format";
            } catch (InvalidCastException) {
                return "Bad Format";
            }
            catch {
                throw;
            } finally {
                _activityTooltipContext.Object = null;
            }
        }

        /// <summary>
        /// Flag for the tooltip shown while an activity is edited.
        /// </summary>
        [Category("Behavior"), DefaultValue(true), DescriptionAttribute("Indicates whether tooltips should be displayed on activities.")]
        public bool ShowEditingToolTips {
            get {
                return this.GetFlag(FlagShowEditingTooltips);
            }
            set {
                if (value != this.ShowEditingToolTips) {
                    this.SetFlag(FlagShowEditingTooltips, value);
                    this.OnShowEditingToolTipsChanged(EventArgs.Empty);
                }
            }
        }

        [Category("Property Changed"), DescriptionAttribute("Occurs when the ShowEditingToolTips property is changed on the control.")]
        public event EventHandler ShowEditingToolTipsChanged {
            add {
                this.Events.AddHandler(EventShowEditingToolTipsChanged, value);
            }
            remove {
                this.Events.RemoveHandler(EventShowEditingToolTipsChanged, value);
            }
        }

        protected virtual void OnShowEditingToolTipsChanged(EventArgs e) {
            this.FireEvent(EventShowEditingToolTipsChanged, e);
        }

        ///    <summary>
        ///       <para>Gets or sets the text for the control.</para>
        ///    </summary>
        [Browsable(false)]
        public override string Text {
            // Text is hidden from the property grid because the control draws no caption.
            get {
                return base.Text;
            }
            set {
                base.Text = value;
            }
        }

        /// <summary>
        /// Sets default colors that match the DefaultValue attributes. AlternatingBackColor is set
        /// to Empty, which its getter treats as "same as BackColor".
        /// </summary>
        private void InitColors() {
            _backgroundColor = SystemColors.AppWorkspace;
            this.BackColor = SystemColors.Window;
            _dayGridLineColor = SystemColors.Control;
            _weekGridLineColor = SystemColors.Control;
            _nonWorkingBackColor = SystemColors.ControlLight;
            _alternatingBackColor = Color.Empty;
            this.ForeColor = SystemColors.WindowText;
            _headerBackColor = SystemColors.Control;
            _headerForeColor = SystemColors.ControlText;
            _cellHeaderColor = SystemColors.Control;
        }

        /// <summary>
        /// Gets or sets the back color of the control.
        /// </sumarry>
        [DefaultValue(typeof(Color), "Window"), Description("The background color.")]
        [RefreshProperties(RefreshProperties.All), Category("Colors"), Localizable(true)]
        public override Color BackColor {
            get {
                return base.BackColor;
            }
            set {
                base.BackColor = value;
            }
        }

        /// <summary>
        /// Resets the BackColor property to its default value.
        /// </sumarry>
        public override void ResetBackColor() {
            this.BackColor = SystemColors.Window;
        }

        protected override void OnBackColorChanged(EventArgs e) {
            base.OnBackColorChanged(e);
        }

        /// <summary>
        /// Shared raiser for every property-changed event. It looks up the handler chain stored
        /// under the key and invokes it with this control as sender; with no subscribers it does
        /// nothing.
        /// </summary>
        private void FireEvent(object key, EventArgs e) {
            EventHandler handler = (EventHandler)this.Events[key];
            if (handler != null) {
                handler(this, e);
            }
        }

        /// <summary>
        /// Gets or sets the alternating back color of the control.
        /// </sumarry>
        [DescriptionAttribute("The alternating background color."), Category("Colors"), Localizable(true)]
        public Color AlternatingBackColor {
            get {
                // When no alternating color is set, months alternate between BackColor and
                // BackColor, so nothing visibly alternates.
                if (_alternatingBackColor == Color.Empty) {
                    return this.BackColor;
                }
                return _alternatingBackColor;
            }
            set {
                if (_alternatingBackColor != value) {
                    _alternatingBackColor = value;
                    this.Invalidate();
                    this.OnAlternatingBackColorChanged(EventArgs.Empty);
                }
            }
        }

        [Category("Property Changed"), DescriptionAttribute("Occurs when the AlternatingBackColor property is changed on the control.")]
        public event EventHandler AlternatingBackColorChanged {
            add {
                this.Events.AddHandler(EventAlternatingBackColorChanged, value);
            }
            remove {
                this.Events.RemoveHandler(EventAlternatingBackColorChanged, value);
            }
        }

        protected virtual void OnAlternatingBackColorChanged(EventArgs e) {
            this.FireEvent(EventAlternatingBackColorChanged, e);
        }

        /// <summary>
        /// Designer serialization checks the field, not the getter, so a fallback to BackColor is
        /// never saved.
        /// </summary>
        private bool ShouldSerializeAlternatingBackColor() {
            return _alternatingBackColor != Color.Empty;
        }

        private void ResetAlternatingBackColor() {
            this.AlternatingBackColor = Color.Empty;
        }

        /// <summary>
        /// Gets or sets the color of the non-row area of the calendar.
        /// </sumarry>
        [DefaultValue(typeof(Color), "AppWorkspace"), DescriptionAttribute("The color of the non-row area of the calendar."), Category("Colors"), Localizable(true)]
        public Color BackgroundColor {
            // Color used outside the cells; OnPaintBackground fills the whole clip area with it
            // before the cells are drawn over it.
            get {
                return _backgroundColor;
            }
            set {
                if (_backgroundColor != value) {
                    _backgroundColor = value;
                    this.Invalidate();
                    this.OnBackgroundColorChanged(EventArgs.Empty);
                }
            }
        }

        [Category("Property Changed"), DescriptionAttribute("Occurs when the BackgroundColor property is changed on the control.")]
        public event EventHandler BackgroundColorChanged {
            add {
                this.Events.AddHandler(EventBackgroundColorChanged, value);
            }
            remove {
                this.Events.RemoveHandler(EventBackgroundColorChanged, value);
            }
        }

        protected virtual void OnBackgroundColorChanged(EventArgs e) {
            this.FireEvent(EventBackgroundColorChanged, e);
        }

        /// <summary>
        /// Gets or sets the foreground color of the control.
        /// </sumarry>
        [DefaultValue(typeof(Color), "WindowText"), Description("The foreground color."), Category("Colors"), Localizable(true)]
        public override Color ForeColor {
            get {
                return base.ForeColor;
            }
            set {
                base.ForeColor = value;
            }
        }

        /// <summary>
        /// Resets the ForeColor property to its default value.
        /// </sumarry>
        public override void ResetForeColor() {
            ForeColor = SystemColors.WindowText;
        }

        /// <summary>
        /// Gets or sets the header back color of the control.
        /// </sumarry>
        [DefaultValue(typeof(Color), "Control"), DescriptionAttribute("The background color of column headers."), Category("Colors"), Localizable(true)]
        public Color HeaderBackColor {
            get {
                return _headerBackColor;
            }
            set {
                if (value != _headerBackColor) {
                    _headerBackColor = value;
                    this.Invalidate();
                    this.OnHeaderBackColorChanged(EventArgs.Empty);
                }
            }
        }

        [Category("Property Changed"), DescriptionAttribute("Occurs when the HeaderBackColor property is changed on the control.")]
        public event EventHandler HeaderBackColorChanged {
            add {
                this.Events.AddHandler(EventHeaderBackColorChanged, value);
            }
            remove {
                this.Events.RemoveHandler(EventHeaderBackColorChanged, value);
            }
        }

        protected virtual void OnHeaderBackColorChanged(EventArgs e) {
            this.FireEvent(EventHeaderBackColorChanged, e);
        }

        /// <summary>
        /// Gets or sets the header fore color of the control.
        /// </sumarry>
        [DefaultValue(typeof(Color), "ControlText"), Category("Colors"), DescriptionAttribute("The foreground color of row and column headers."), Localizable(true)]
        public Color HeaderForeColor {
            get {
                return _headerForeColor;
            }
            set {
                if (value != _headerForeColor) {
                    _headerForeColor = value;
                    this.Invalidate();
                    this.OnHeaderForeColorChanged(EventArgs.Empty);
                }
            }
        }

        [Category("Property Changed"), DescriptionAttribute("Occurs when the HeaderForeColor property is changed on the control.")]
        public event EventHandler HeaderForeColorChanged {
            add {
                this.Events.AddHandler(EventHeaderForeColorChanged, value);
            }
            remove {
                this.Events.RemoveHandler(EventHeaderForeColorChanged, value);
            }
        }

        protected virtual void OnHeaderForeColorChanged(EventArgs e) {
            this.FireEvent(EventHeaderForeColorChanged, e);
        }

        /// <summary>
        /// Gets or sets the color of the grid lines that separate days.
        /// </sumarry>
        [DefaultValue(typeof(Color), "Control"), DescriptionAttribute("The color of grid lines."), Category("Colors"), Localizable(true)]
        public Color DayGridLineColor {
            get {
                return _dayGridLineColor;
            }
            set {
                if (_dayGridLineColor != value) {
                    _dayGridLineColor = value;
                    this.Invalidate();
                    this.OnDayGridLineColorChanged(EventArgs.Empty);
                }
            }
        }

        [Category("Property Changed"), DescriptionAttribute("Occurs when the DayGridLineColor property is changed on the control.")]
        public event EventHandler DayGridLineColorChanged {
            add {
                this.Events.AddHandler(EventDayGridLineColorChanged, value);
            }
            remove {
                this.Events.RemoveHandler(EventDayGridLineColorChanged, value);
            }
        }

        protected virtual void OnDayGridLineColorChanged(EventArgs e) {
            this.FireEvent(EventDayGridLineColorChanged, e);
        }

        /// <summary>
        /// Gets or sets the color of the grid lines that separate weeks.
        /// </sumarry>
        [DefaultValue(typeof(Color), "Control"), DescriptionAttribute("The color of grid lines."), Category("Colors"), Localizable(true)]
        public Color WeekGridLineColor {
            get {
                return _weekGridLineColor;
            }
            set {
                if (_weekGridLineColor != value) {
                    _weekGridLineColor = value;
                    this.Invalidate();
                    this.OnWeekGridLineColorChanged(EventArgs.Empty);
                }
            }
        }

        [Category("Property Changed"), DescriptionAttribute("Occurs when the WeekGridLineColor property is changed on the control.")]
        public event EventHandler WeekGridLineColorChanged {
            add {
                this.Events.AddHandler(EventWeekGridLineColorChanged, value);
            }
            remove {
                this.Events.RemoveHandler(EventWeekGridLineColorChanged, value);
            }
        }

        protected virtual void OnWeekGridLineColorChanged(EventArgs e) {
            this.FireEvent(EventWeekGridLineColorChanged, e);
        }

        /// <summary>
        /// Gets or sets the color of nonworkings days.
        /// </sumarry>
        [DescriptionAttribute("The color of nonworking days"), DefaultValue(typeof(Color), "ControlLight"), Category("Colors"), Localizable(true)]
        public Color NonWorkingBackColor {
            // Color of days the assigned Calendar reports as non-working. It overrides the
            // month-alternating colors in DrawCalendarCell.
            get {
                return this._nonWorkingBackColor;
            }
            set {
                if (_nonWorkingBackColor != value) {
                    _nonWorkingBackColor = value;
                    this.Invalidate();
                    this.OnNonWorkingBackColorChanged(EventArgs.Empty);
                }
            }
        }

        [Category("Property Changed"), DescriptionAttribute("Occurs when the NonWorkingBackColor property is changed on the control.")]
        public event EventHandler NonWorkingBackColorChanged {
            add {
                this.Events.AddHandler(EventNonWorkingBackColorChanged, value);
            }
            remove {
                this.Events.RemoveHandler(EventNonWorkingBackColorChanged, value);
            }
        }

        protected virtual void OnNonWorkingBackColorChanged(EventArgs e) {
            this.FireEvent(EventNonWorkingBackColorChanged, e);
        }

        /// <summary>
        /// Gets the collection of activity styles.
        /// </sumarry>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), DescriptionAttribute("The collection of styles for activities."), Category("Appearance")]
        public CalendarViewBarStyleCollection BarStyles {
            // The collection is created once and never replaced, so handlers attached in the
            // constructor stay valid.
            get {
                return _barStyles;
            }
        }

        /// <summary>
        /// Styles are serialized only after the collection or one of its styles was changed since
        /// the defaults were last installed.
        /// </summary>
        private bool ShouldSerializeBarStyles() {
            return this.GetFlag(FlagStyleModified);
        }

        private void ResetBarStyles() {
            InitDefaultStyles();
        }

        /// <summary>
        /// Returns the first style in collection order whose Accept returns true. A null result
        /// means the activity gets no bar: ComputeActivitiesList skips it, and
        /// OnActivityPropertyChanged treats it as hidden.
        /// </summary>
        private CalendarViewBarStyle GetStyle(IActivity activity) {
            foreach (CalendarViewBarStyle style in this.BarStyles) {
                if (style.Accept(activity)) {
                    return style;
                }
            }
            return null;
        }

        /// <summary>
        /// Replaces all styles with two defaults, one for "Normal" and one for "Milestone". The
        /// Milestone style swaps window and text colors and shows only the name (or ID).
        /// DisplayedText holds expressions evaluated per activity.
        /// </summary>
        private void InitDefaultStyles() {
            _barStyles.Clear();
            CalendarViewBarStyle normalStyle = new CalendarViewBarStyle();
            normalStyle.FillStyle = CalendarBarFillStyle.Solid;
            normalStyle.BorderColor = SystemColors.WindowText;
            normalStyle.Color = SystemColors.Window;
            normalStyle.StyleFor = "Normal";
            normalStyle.ForeColor = SystemColors.WindowText;
            normalStyle.DisplayedText = "(Name==\"\"?ID:Name)+\",\"+Duration";
            _barStyles.Add(normalStyle);

            CalendarViewBarStyle milestoneStyle = new CalendarViewBarStyle();
            milestoneStyle.FillStyle = CalendarBarFillStyle.Solid;
            milestoneStyle.BorderColor = SystemColors.WindowText;
            milestoneStyle.Color = SystemColors.WindowText;
            milestoneStyle.StyleFor = "Milestone";
            milestoneStyle.ForeColor = SystemColors.Window;
            milestoneStyle.DisplayedText = "Name==\"\"?ID:Name";
            _barStyles.Add(milestoneStyle);
            // Adding the styles above may have raised the collection events and set the modified
            // bit, so it is cleared last to keep the defaults from being serialized.
            this.SetFlag(FlagStyleModified, false);
        }

        /// <summary>
        /// Adding or removing styles, or a layout-affecting style change, can change which style
        /// each activity matches, so the whole activity list is rebuilt. The event may come from
        /// another thread, so the rebuild is posted to the UI thread when needed.
        /// </summary>
        private void BarStylesCollectionChanged(object sender, EventArgs e) {
            SetFlag(FlagStyleModified, true);
            if (InvokeRequired) {
                BeginInvoke(new MethodInvoker(InvalidateActivityList));
            }
            else {
                InvalidateActivityList();
            }
        }

        /// <summary>
        /// Purely visual style changes keep the existing matches and lanes, so a repaint is enough.
        /// </summary>
        private void BarStylesChanged(object sender, EventArgs e) {
            SetFlag(FlagStyleModified, true);
            Invalidate();
        }

        /// <summary>
        /// Gets or sets the format used to display the dates in the cell header.
        /// </sumarry>
        [DefaultValue("%d"), DescriptionAttribute("The format of date in cell headers."), Category("Appearance"), Localizable(true)]
        public string CellHeaderDateFormat {
            get {
                return _cellHeaderDateFormat;
            }
            set {
                // Null is stored as an empty string. The value "%d" also turns on the month-name
                // label in DrawCalendarCell for the first visible day and each first of the month.
                if (value == null) {
                    value = String.Empty;
                }
                if (value != _cellHeaderDateFormat) {
                    _cellHeaderDateFormat = value;
                    this.OnCellHeaderDateFormatChanged(EventArgs.Empty);
                    this.Invalidate();
                }
            }
        }

        [Category("Property Changed"), DescriptionAttribute("Occurs when the CellHeaderDateFormat property is changed on the control.")]
        public event EventHandler CellHeaderDateFormatChanged {
            add {
                this.Events.AddHandler(EventCellHeaderDateFormatChanged, value);
            }
            remove {
                this.Events.RemoveHandler(EventCellHeaderDateFormatChanged, value);
            }
        }

        protected virtual void OnCellHeaderDateFormatChanged(EventArgs e) {
            this.FireEvent(EventCellHeaderDateFormatChanged, e);
        }

        /// <summary>
        /// Gets or sets the style for vertical grid lines.
        /// </sumarry>
        [DefaultValue(GridLineStyle.Solid), DescriptionAttribute("The style of grid lines."), Category("Appearance"), Localizable(true)]
        public GridLineStyle DayGridLineStyle {
            get {
                return _dayGridLineStyle;
            }
            set {
                if (_dayGridLineStyle != value) {
                    _dayGridLineStyle = value;
                    this.Invalidate();
                    this.OnDayGridLineStyleChanged(EventArgs.Empty);
                }
            }
        }

        [Category("Property Changed"), DescriptionAttribute("Occurs when the DayGridLineStyle property is changed on the control.")]
        public event EventHandler DayGridLineStyleChanged {
            add {
                this.Events.AddHandler(EventDayGridLineStyleChanged, value);
            }
            remove {
                this.Events.RemoveHandler(EventDayGridLineStyleChanged, value);
            }
        }

        protected virtual void OnDayGridLineStyleChanged(EventArgs e) {
            this.FireEvent(EventDayGridLineStyleChanged, e);
        }

        /// <summary>
        /// Gets or sets the style for horizontal grid lines.
        /// </sumarry>
        [DefaultValue(GridLineStyle.Solid), DescriptionAttribute("The style of horizontal grid lines that separates two weeks."), Category("Appearance"), Localizable(true)]
        public GridLineStyle WeekGridLineStyle {
            get {
                return _weekGridLineStyle;
            }
            set {
                if (_weekGridLineStyle != value) {
                    _weekGridLineStyle = value;
                    this.Invalidate();
                    this.OnWeekGridLineStyleChanged(EventArgs.Empty);
                }
            }
        }

        [Category("Property Changed"), DescriptionAttribute("Occurs when the WeekGridLineStyle property is changed on the control.")]
        public event EventHandler WeekGridLineStyleChanged {
            add {
                this.Events.AddHandler(EventWeekGridLineStyleChanged, value);
            }
            remove {
                this.Events.RemoveHandler(EventWeekGridLineStyleChanged, value);
            }
        }

        protected virtual void OnWeekGridLineStyleChanged(EventArgs e) {
            this.FireEvent(EventWeekGridLineStyleChanged, e);
        }

        /// <summary>
        /// Gets or sets the border style of the control.
        /// </sumarry>
        [DefaultValue(BorderStyle.Fixed3D), DescriptionAttribute("The border style of the control."), Category("Appearance"), Localizable(true)]
        public BorderStyle BorderStyle {
            get {
                return _borderStyle;
            }
            set {
                if (_borderStyle != value) {
                    _borderStyle = value;
                    // UpdateStyles makes the framework read CreateParams again, which applies the
                    // new border. Scroll ranges and bar positions are then recomputed for the
                    // changed client area.
                    this.UpdateStyles();
                    UpdateScroll();
                    LayoutScrollBars();
                    this.Invalidate();
                    this.OnBorderStyleChanged(EventArgs.Empty);
                }
            }
        }

        [Category("Property Changed"), DescriptionAttribute("Occurs when the BorderStyle property is changed on the control.")]
        public event EventHandler BorderStyleChanged {
            add {
                this.Events.AddHandler(EventBorderStyleChanged, value);
            }
            remove {
                this.Events.RemoveHandler(EventBorderStyleChanged, value);
            }
        }

        protected virtual void OnBorderStyleChanged(EventArgs e) {
            this.FireEvent(EventBorderStyleChanged, e);
        }

        /// <summary>
        /// Adds a window style bit for FixedSingle or an extended style bit for Fixed3D.
        /// BorderStyle.None adds neither.
        /// </summary>
        protected override CreateParams CreateParams {
            get {
                CreateParams cp = base.CreateParams;
                switch (_borderStyle) {
                    case BorderStyle.FixedSingle:
                        cp.Style |= 0x00800000;
                        break;

                    case BorderStyle.Fixed3D:
                        cp.ExStyle |= 0x200;
                        break;
                }
                return cp;
            }
        }

        /// <summary>
        /// Gets or sets the control font.
        /// </sumarry>
        [RefreshProperties(RefreshProperties.All)]
        public override Font Font {
            get {
                return base.Font;
            }
            set {
                base.Font = value;
            }
        }

        /// <summary>
        /// Gets or sets the header font.
        /// </sumarry>
        [AmbientValue(null), DescriptionAttribute("The font used for column headers."), Category("Appearance"), Localizable(true)]
        public Font HeaderFont {
            get {
                // With no header font set, headers follow the control Font. OnFontChanged then
                // raises HeaderFontChanged too.
                if (_headerFont != null) {
                    return _headerFont;
                }
                return Font;
            }
            set {
                if (_headerFont != value) {
                    _headerFont = value;
                    this.InvalidateCellCache();
                    this.OnHeaderFontChanged(EventArgs.Empty);
                    this.Invalidate();
                }
            }
        }

        [Category("Property Changed"), DescriptionAttribute("Occurs when the HeaderFont property is changed on the control.")]
        public event EventHandler HeaderFontChanged {
            add {
                this.Events.AddHandler(EventHeaderFontChanged, value);
            }
            remove {
                this.Events.RemoveHandler(EventHeaderFontChanged, value);
            }
        }

        protected virtual void OnHeaderFontChanged(EventArgs e) {
            this.FireEvent(EventHeaderFontChanged, e);
        }

        private bool ShouldSerializeHeaderFont() {
            return _headerFont != null;
        }

        /// <summary>
        /// Bar height depends on FontHeight, so the number of lanes that fit can change. Layout is
        /// redone only if it was already stale or bars had been merged for lack of lanes. A header
        /// font that follows Font also changes, so its event is raised as well.
        /// </summary>
        protected override void OnFontChanged(EventArgs e) {
            base.OnFontChanged(e);
            if (!this.GetFlag(FlagLayoutValid) || this.GetFlag(FlagNonLayoutedRows)) {
                InvalidateLayout();
            }
            if (_headerFont == null) {
                this.OnHeaderFontChanged(EventArgs.Empty);
            }
            this.Invalidate();
        }

        /// <summary>
        /// Gets or sets the flat style appearance of the control.
        /// </sumarry>
        [DefaultValue(FlatStyle.Standard), DescriptionAttribute("The drawing mode for headers."), Category("Appearance"), Localizable(true)]
        public FlatStyle FlatStyle {
            get {
                return _flatStyle;
            }
            set {
                if (_flatStyle != value) {
                    _flatStyle = value;
                    this.Invalidate();
                    this.OnFlatStyleChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// True for Flat and Popup: headers are drawn as plain fills with separator lines instead
        /// of 3D borders. FlatStyle.System instead tries the visual theme in Paint3DRect.
        /// </summary>
        private bool FlatMode {
            get {
                return _flatStyle == FlatStyle.Flat || _flatStyle == FlatStyle.Popup;
            }
        }

        [Category("Property Changed"), DescriptionAttribute("Occurs when the FlatStyle property is changed on the control.")]
        public event EventHandler FlatStyleChanged {
            add {
                this.Events.AddHandler(EventFlatStyleChanged, value);
            }
            remove {
                this.Events.RemoveHandler(EventFlatStyleChanged, value);
            }
        }

        protected virtual void OnFlatStyleChanged(EventArgs e) {
            this.FireEvent(EventFlatStyleChanged, e);
        }

        /// <summary>
        /// Height of the weekday header strip: header font height plus 4 pixels of padding. For
        /// example, a 13-pixel font gives 17.
        /// </summary>
        private int ColumnHeaderHeight {
            get {
                return this.HeaderFont.Height + 4;
            }
        }

        /// <summary>
        /// Gets or sets the background color of cell headers.
        /// </sumarry>
        [DefaultValue(typeof(Color), "Control"), DescriptionAttribute("The back color of cell headers."), Category("Colors"), Localizable(true)]
        public Color CellHeaderColor {
            get {
                return _cellHeaderColor;
            }
            set {
                if (value != _cellHeaderColor) {
                    _cellHeaderColor = value;
                    this.OnCellHeaderColorChanged(EventArgs.Empty);
                    this.Invalidate();
                }
            }
        }

        [Category("Property Changed"), DescriptionAttribute("Occurs when the CellHeaderColor property is changed on the control.")]
        public event EventHandler CellHeaderColorChanged {
            add {
                this.Events.AddHandler(EventCellHeaderColorChanged, value);
            }
            remove {
                this.Events.RemoveHandler(EventCellHeaderColorChanged, value);
            }
        }

        protected virtual void OnCellHeaderColorChanged(EventArgs e) {
            this.FireEvent(EventCellHeaderColorChanged, e);
        }

        // tooltip
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ToolTip ToolTip {
            // The tooltip component is shared by the hover tooltips that OnMouseMove sets.
            get {
                return _tooltip;
            }
        }

        /// <summary>
        /// Gets or sets the cursor used to change activity end time.
        /// </sumarry>
        [Category("Appearance"), DescriptionAttribute("The cursor used to change activity end time."), Browsable(true)]
        public Cursor ResizeCursor {
            get {
                return _resizeCursor;
            }
            set {
                if (!value.Equals(_resizeCursor)) {
                    _resizeCursor = value;
                    this.OnResizeCursorChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// These designer helpers compare against the shared GanttSheet default by reference; the
        /// Reset methods assign the field directly and raise no change event.
        /// </summary>
        internal bool ShouldSerializeResizeCursor() {
            return _resizeCursor != GanttSheet.SizeECursor;
        }

        internal void ResetResizeCursor() {
            _resizeCursor = GanttSheet.SizeECursor;
        }

        [Category("Property Changed"), DescriptionAttribute("Occurs when the ResizeCursor property is changed on the control.")]
        public event EventHandler ResizeCursorChanged {
            add {
                this.Events.AddHandler(EventResizeCursorChanged, value);
            }
            remove {
                this.Events.RemoveHandler(EventResizeCursorChanged, value);
            }
        }

        protected virtual void OnResizeCursorChanged(EventArgs e) {
            this.FireEvent(EventResizeCursorChanged, e);
        }

        /// <summary>
        /// Gets or sets the cursor displayed to indicate that an activity can be moved.
        /// </sumarry>
        [Category("Appearance"), DescriptionAttribute("The cursor displayed to indicate that an activity can be moved."), Browsable(true)]
        public Cursor MoveCursor {
            get {
                return _moveCursor;
            }
            set {
                if (!value.Equals(_moveCursor)) {
                    _moveCursor = value;
                    this.OnMoveCursorChanged(EventArgs.Empty);
                }
            }
        }

        internal bool ShouldSerializeMoveCursor() {
            return _moveCursor != GanttSheet.SizeAllCursor;
        }

        internal void ResetMoveCursor() {
            _moveCursor = GanttSheet.SizeAllCursor;
        }

        [Category("Property Changed"), DescriptionAttribute("Occurs when the MoveCursor property is changed on the control.")]
        public event EventHandler MoveCursorChanged {
            add {
                this.Events.AddHandler(EventMoveCursorChanged, value);
            }
            remove {
                this.Events.RemoveHandler(EventMoveCursorChanged, value);
            }
        }

        protected virtual void OnMoveCursorChanged(EventArgs e) {
            this.FireEvent(EventMoveCursorChanged, e);
        }

        /// <summary>
        /// Gets or sets the cursor displayed to indicate that an activity can be created.
        /// </sumarry>
        [Category("Appearance"), DescriptionAttribute("The cursor displayed to indicate that an activity can be moved."), Browsable(true)]
        public Cursor CreateActivityCursor {
            get {
                return _createCursor;
            }
            set {
                if (!value.Equals(_createCursor)) {
                    _createCursor = value;
                    this.OnCreateActivityCursorChanged(EventArgs.Empty);
                }
            }
        }

        internal bool ShouldSerializeCreateActivityCursor() {
            return _createCursor != GanttSheet.CrossCursor;
        }

        internal void ResetCreateActivityCursor() {
            _createCursor = GanttSheet.CrossCursor;
        }

        [Category("Property Changed"), DescriptionAttribute("Occurs when the CreateActivityCursor property is changed on the control.")]
        public event EventHandler CreateActivityCursorChanged {
            add {
                this.Events.AddHandler(EventCreateActivityCursorChanged, value);
            }
            remove {
                this.Events.RemoveHandler(EventCreateActivityCursorChanged, value);
            }
        }

        protected virtual void OnCreateActivityCursorChanged(EventArgs e) {
            this.FireEvent(EventCreateActivityCursorChanged, e);
        }

        /// <summary>
        /// Gets or sets an horizontal offset.
        /// </summary>
        [ReadOnly(true), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int HorizontalOffset {
            get {
                return _horizontalOffset;
            }
            set {
                // Any value is accepted; UpdateHorizontalScroll then clamps it into the scrollable
                // range and repaints.
                _horizontalOffset = value;
                UpdateHorizontalScroll();
            }
        }

        /// <summary>
        /// Scroll bar sizes follow system metrics, which can change along with system colors, so
        /// the bars are resized and laid out again. A hidden horizontal bar keeps its size.
        /// </summary>
        protected override void OnSystemColorsChanged(EventArgs e) {
            base.OnSystemColorsChanged(e);
            if (_hScrollBar == null || _vScrollBar == null) {
                return;
            }
            if (this.HScrollBarHeight != 0) {
                _hScrollBar.Height = this.HScrollBarHeight;
            }
            if (this.VScrollBarWidth != 0) {
                _vScrollBar.Width = this.VScrollBarWidth;
            }
            UpdateScroll();
            LayoutScrollBars();
        }

        /// <summary>
        /// Width always reserved for the vertical scroll bar, which is shown whether or not there
        /// is anything to scroll.
        /// </summary>
        int VScrollBarWidth {
            get {
                return SystemInformation.VerticalScrollBarWidth;
            }
        }

        /// <summary>
        /// Set by UpdateScrollBarVisibility; HScrollBarHeight returns 0 while it is clear.
        /// </summary>
        bool IsHScrollBarVisible {
            get {
                return this.GetFlag(FlagHScrollBarVisible);
            }
        }

        [DefaultValue(false), DescriptionAttribute("Indicates if the column width is automatically adjusted so that all columns are visible."), Category("Layout"), Localizable(true)]
        public bool AutoFit {
            get {
                return this.GetFlag(FlagAutoFit);
            }
            set {
                if (AutoFit != value) {
                    // When AutoFit is turned off, the width computed while it was on is copied
                    // into _columnWidth, so columns keep their current size instead of jumping
                    // back. ColumnWidth is read before the flag is cleared, so it still returns
                    // the fitted width.
                    if (!value) {
                        _columnWidth = ColumnWidth;
                    }
                    this.SetFlag(FlagAutoFit, value);
                    UpdateScroll();
                    OnAutoFitChanged(EventArgs.Empty);
                }
            }
        }

        [Category("Property Changed"), DescriptionAttribute("Occurs when the AutoFit property is changed on the control.")]
        public event EventHandler AutoFitChanged {
            add {
                this.Events.AddHandler(EventAutoFitChanged, value);
            }
            remove {
                this.Events.RemoveHandler(EventAutoFitChanged, value);
            }
        }

        protected virtual void OnAutoFitChanged(EventArgs e) {
            this.FireEvent(EventAutoFitChanged, e);
        }

        /// <summary>
        /// The horizontal bar is needed when the total column width reaches the width left beside
        /// the vertical bar; with AutoFit it never is. For example, 7 × 100 = 700 against a client
        /// width of 617 − 17 = 600 shows the bar. Equal widths show it too.
        /// </summary>
        bool IsHorizontalScrollBarNeeded() {
            if (AutoFit) {
                return false;
            }
            int w = ColumnWidth * ColumnCount;
            int cw = ClientSize.Width - VScrollBarWidth;
            return cw <= w;
        }

        /// <summary>
        /// The bars are resized and re-placed only when visibility actually changes, because
        /// HScrollBarHeight feeds both the bar layout and CellsRectangle.
        /// </summary>
        void UpdateScrollBarVisibility() {
            bool oldVisible = this.GetFlag(FlagHScrollBarVisible);
            this.SetFlag(FlagHScrollBarVisible, IsHorizontalScrollBarNeeded());
            if (oldVisible != this.GetFlag(FlagHScrollBarVisible)) {
                _vScrollBar.Width = VScrollBarWidth;
                _hScrollBar.Height = this.HScrollBarHeight;
                LayoutScrollBars();
            }
        }

        /// <summary>
        /// Returns 0 while the bar is hidden, so layout code can always subtract it.
        /// </summary>
        int HScrollBarHeight {
            get {
                if (!this.GetFlag(FlagHScrollBarVisible)) {
                    return 0;
                }
                return SystemInformation.HorizontalScrollBarHeight;
            }
        }

        /// <summary>
        /// Does nothing before the window handle exists; OnCreateControl calls it again once the
        /// handle exists. Visibility is settled first, then the horizontal range.
        /// </summary>
        internal void UpdateScroll() {
            if (_vScrollBar == null || _hScrollBar == null || !IsHandleCreated) {
                return;
            }
            UpdateScrollBarVisibility();
            UpdateHorizontalScroll();
        }

        /// <summary>
        /// Sets the horizontal range to 0 through ColumnCount × ColumnWidth, and clamps the offset
        /// so the last column's right edge cannot scroll past the view. For example, with max 700
        /// and 600 pixels visible, the offset stays within [0, 101], which matches the largest
        /// value a scroll bar allows: Maximum − LargeChange + 1.
        /// </summary>
        void UpdateHorizontalScroll() {
            int min = 0;
            int max = ColumnCount * ColumnWidth;
            int visibleWidth = Math.Max(0, ClientSize.Width - VScrollBarWidth);
            // Visible width is capped at max + 1, so when everything fits, the offset clamps to 0
            // and the bar is disabled below.
            if (visibleWidth > max + 1) {
                visibleWidth = max + 1;
            }
            if (_horizontalOffset < min) {
                _horizontalOffset = min;
            }
            if (_horizontalOffset > max - visibleWidth + 1) {
                _horizontalOffset = max - visibleWidth + 1;
            }
            // Guards against HandleHorizontalScroll reacting to the programmatic value changes
            // made next.
            this.SetFlag(FlagScrollingHorizontally, true);
            _hScrollBar.Minimum = min;
            _hScrollBar.Maximum = max;
            _hScrollBar.LargeChange = visibleWidth;
            _hScrollBar.Value = _horizontalOffset;
            _hScrollBar.SmallChange = 10;
            // Disabled exactly when the visible width was capped, that is, when all columns fit.
            _hScrollBar.Enabled = !(visibleWidth == max + 1);
            this.SetFlag(FlagScrollingHorizontally, false);
            Invalidate();
        }

        /// <summary>
        /// Only user-driven changes are copied into the offset; changes made by
        /// UpdateHorizontalScroll are skipped through the guard flag.
        /// </summary>
        private void HandleHorizontalScroll(object sender, EventArgs e) {
            if (!GetFlag(FlagScrollingHorizontally)) {
                _horizontalOffset = _hScrollBar.Value;
                Invalidate();
            }
        }

        /// <summary>
        /// Creates both scroll bars and adds them as child controls. Each gets an explicit default
        /// cursor so it does not inherit the temporary move, resize or create cursors set on this
        /// control. Vertical scrolling listens to Scroll rather than ValueChanged, so setting Value
        /// from UpdateVerticalScroll does not scroll again.
        /// </summary>
        void CreateScrollBars() {
            _hScrollBar = new InternalHScrollBar();
            _hScrollBar.Cursor = Cursors.Default;
            _hScrollBar.ValueChanged += new EventHandler(this.HandleHorizontalScroll);
            _vScrollBar = new InternalVScrollBar();
            _vScrollBar.Cursor = Cursors.Default;
            // This is absolutely necessary, because the default value is > 0,
            // and then the ValueChanged is triggered as soon as the
            // Maximum value is set
            _vScrollBar.LargeChange = 0;
            // Sets the initial vertical range and position before the bar is added to Controls.
            UpdateVerticalScroll();
            this.SetFlag(FlagHScrollBarVisible, false);
            // Only user scroll actions reach HandleVerticalScrollBarScroll; programmatic changes
            // to Value do not raise Scroll.
            _vScrollBar.Scroll += new ScrollEventHandler(this.HandleVerticalScrollBarScroll);
            this.Controls.AddRange(new Control[] { _vScrollBar, _hScrollBar });
        }

        /// <summary>
        /// This method is called by the .NET framework when the control is created.
        /// </sumarry>
        protected override void OnCreateControl() {
            // Sizes that depend on the window handle could not be set earlier, because
            // UpdateScroll and LayoutScrollBars return early until the handle exists.
            base.OnCreateControl();
            _vScrollBar.Width = VScrollBarWidth;
            _hScrollBar.Height = this.HScrollBarHeight;
            UpdateScroll();
            LayoutScrollBars();
        }

        /// <summary>
        /// Aborts the layout thread and waits for it to end before base disposal. LayoutCallback
        /// leaves its loop when it catches ThreadAbortException.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (_layoutThread != null) {
                _layoutThread.Abort();
                _layoutThread.Join();
                _layoutThread = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// One vertical step is one week. Small steps move 7 days; large steps move CellCount − 7
        /// days, one screen less one week. For example, 5 visible rows give 35 cells and a large
        /// step of 28 days. Other scroll event types change nothing.
        /// </summary>
        void DoVerticalScroll(ScrollEventType type) {
            switch (type) {
                case ScrollEventType.SmallIncrement:
                    FirstVisibleDate += TimeSpan.FromDays(7);
                    break;
                case ScrollEventType.SmallDecrement:
                    FirstVisibleDate -= TimeSpan.FromDays(7);
                    break;
                case ScrollEventType.LargeIncrement:
                    // Math.Max keeps the step from going negative when fewer than seven cells are
                    // visible.
                    FirstVisibleDate += TimeSpan.FromDays(Math.Max(0, CellCount - 7));
                    break;
                case ScrollEventType.LargeDecrement:
                    FirstVisibleDate -= TimeSpan.FromDays(Math.Max(0, CellCount - 7));
                    break;
            }
        }

        /// <summary>
        /// A thumb drop maps the bar value to whole weeks after _firstScrollTime. Other actions
        /// scroll by step, then report the resulting bar value through e.NewValue, because the
        /// FirstVisibleDate setter has already moved the bar through UpdateVerticalScroll.
        /// </summary>
        private void HandleVerticalScrollBarScroll(object sender, ScrollEventArgs e) {
            if (e.Type == ScrollEventType.ThumbPosition) {
                FirstVisibleDate = _firstScrollTime.Date.AddDays(e.NewValue * 7);
            }
            else {
                DoVerticalScroll(e.Type);
                // Without this, the scroll bar would apply its own value for the action and
                // override the position set by FirstVisibleDate.
                e.NewValue = _vScrollBar.Value;
            }
        }

        /// <summary>
        /// Sets the vertical range and thumb position. The position is the number of whole weeks
        /// from _firstScrollTime to FirstVisibleDate, clamped into [0, max], so dates outside the
        /// span pin the thumb to one end.
        /// </summary>
        void UpdateVerticalScroll() {
            _vScrollBar.Minimum = 0;
            // Maximum is the number of weeks in the span minus the visible rows after the first,
            // but at least 20. For example, a 140-day span is 20 weeks; with 5 rows, 20 − 4 = 16,
            // so max is raised to 20.
            int max = Math.Max(20, (_endScrollTime - _firstScrollTime).Days / 7 - (RowCount - 1));
            // Days / 7 truncates, so any date in a week maps to that week's position.
            int pos = (FirstVisibleDate - _firstScrollTime).Days / 7;
            pos = Math.Max(0, pos);
            pos = Math.Min(pos, max);
            _vScrollBar.Maximum = max;
            _vScrollBar.Value = pos;
        }

        private void OnTimeRangeChanged(object sender, TimeRangeChangeEventArgs e) {
            this.UpdateVerticalScrollBounds();
        }

        /// <summary>
        /// The span starts on the first day of the week holding the earliest activity. It ends the
        /// week after the last activity's week, or 140 days after the start if that is later. For
        /// example, activities from 3 Jan to 10 Feb keep the 140-day span.
        /// </summary>
        private void UpdateVerticalScrollBounds() {
            _firstScrollTime = ToFirstDayOfWeek(_timeRange.StartTime);
            // Dates are compared, not times, so an activity ending at any time on the 140th day
            // still uses the default span.
            if (_timeRange.EndTime.Date > _firstScrollTime.AddDays(140)) {
                _endScrollTime = ToFirstDayOfWeek(_timeRange.EndTime).AddDays(7);
            }
            else {
                _endScrollTime = _firstScrollTime.AddDays(140);
            }
            UpdateVerticalScroll();
        }

        /// <summary>
        /// Mouse wheel scrolling by weeks. It does nothing while any modifier key is held.
        /// </summary>
        private void ProcessMouseWheel(MouseEventArgs e) {
            if (ModifierKeys != Keys.None) {
                return;
            }
            // Each 120-unit wheel notch scrolls MouseWheelScrollLines weeks. Integer division
            // drops partial notches, so deltas below 120 scroll nothing. For example, with 3 lines
            // and a delta of +120, n is 3 and the view moves three weeks earlier.
            int n = SystemInformation.MouseWheelScrollLines * (e.Delta / 120);
            FirstVisibleDate -= new TimeSpan(n * 7, 0, 0, 0);
        }

        /// <summary>
        /// The wheel scrolls only while this control has focus and no drag is in progress, so an
        /// ongoing move or resize keeps its reference dates.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e) {
            base.OnMouseWheel(e);
            if (this.Focused && !InInteraction()) {
                ProcessMouseWheel(e);
            }
        }

        /// <summary>
        /// Gets or sets the Gantt data model that contains the data to display in the
        /// calendar.
        /// </sumarry>
        [DefaultValue(null), DescriptionAttribute("The Gantt data model that contains the data to display in the calendar."), Category("Data")]
        public IGanttModel GanttModel {
            get {
                return _ganttModel;
            }
            set {
                // Handlers are removed from the old model before the field changes and added to
                // the new one after. A model that is a component also detaches itself when it is
                // disposed.
                if (_ganttModel != value) {
                    if (_ganttModel != null) {
                        _ganttModel.ActivitiesChanged -= new ActivitiesChangeEventHandler(this.ActivitiesChanged);
                        _ganttModel.ReservationsChanged -= new ReservationsChangeEventHandler(this.ReservationsChanged);
                        if (_ganttModel is IComponent) {
                            ((IComponent)_ganttModel).Disposed -= DetachGanttModel;
                        }
                    }
                    _ganttModel = value;
                    // The time range follows the model first, so UpdateVerticalScrollBounds below
                    // reads the new model's range.
                    this._timeRange.GanttModel = value;
                    if (_ganttModel != null) {
                        _ganttModel.ActivitiesChanged += new ActivitiesChangeEventHandler(this.ActivitiesChanged);
                        _ganttModel.ReservationsChanged += new ReservationsChangeEventHandler(this.ReservationsChanged);
                        if (_ganttModel is IComponent) {
                            ((IComponent)_ganttModel).Disposed += this.DetachGanttModel;
                        }
                    }

                    // force tooltip to be updated
                    _tooltipObject = null;

                    // After the change, the scroll span is recomputed from the new range and the
                    // activity list is rebuilt; clearing _tooltipObject beforehand makes the next
                    // hover rebuild the tooltip text.
                    UpdateVerticalScrollBounds();
                    this.InvalidateActivityList();
                    this.OnGanttModelChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Runs when the model component is disposed. It clears GanttModel, which removes all
        /// handlers and empties the display.
        /// </summary>
        void DetachGanttModel(object source, EventArgs e) {
            this.GanttModel = null;
        }

        [Category("Property Changed"), DescriptionAttribute("Occurs when the GanttModel property is changed on the control.")]
        public event EventHandler GanttModelChanged {
            add {
                this.Events.AddHandler(EventGanttModelChanged, value);
            }
            remove {
                this.Events.RemoveHandler(EventGanttModelChanged, value);
            }
        }

        protected virtual void OnGanttModelChanged(EventArgs e) {
            this.FireEvent(EventGanttModelChanged, e);
        }

        /// <summary>
        /// Any change clears the remembered tooltip activity, so the next hover rebuilds the text.
        /// Adds, deletes, resets and moves rebuild the whole list. Property changes go through the
        /// finer checks in OnActivityPropertyChanged. The model may raise events on another thread,
        /// so the work is posted to the UI thread when InvokeRequired.
        /// </summary>
        private void ActivitiesChanged(object source, ActivitiesChangeEventArgs e) {
            _tooltipObject = null;
            switch (e.Action) {
                case ActivitiesAction.Add:
                case ActivitiesAction.Delete:
                case ActivitiesAction.Reset:
                    if (InvokeRequired) {
                        BeginInvoke(new MethodInvoker(this.InvalidateActivityList));
                    }
                    else {
                        this.InvalidateActivityList();
                    }
                    break;
                case ActivitiesAction.Move:
                    if (InvokeRequired) {
                        BeginInvoke(new MethodInvoker(this.InvalidateActivityList));
                    }
                    else {
                        this.InvalidateActivityList();
                    }
                    break;
                // Property changes are passed on with their event data, so
                // OnActivityPropertyChanged can decide how much to redo.
                case ActivitiesAction.PropertyChange:
                    if (InvokeRequired) {
                        BeginInvoke(new ActivitiesChangeEventHandler(OnActivityPropertyChanged), new object[] { this, e });
                    }
                    else {
                        OnActivityPropertyChanged(this, e);
                    }
                    break;
            }
        }

        /// <summary>
        /// Decides the least work needed after an activity property changes. Changes that switch
        /// whether the activity is displayed rebuild the list; a style switch or a change to the
        /// SortBy property redoes the layout; a time change re-sorts and redoes the layout; other
        /// changes repaint only when the activity overlaps the visible dates.
        /// </summary>
        private void OnActivityPropertyChanged(object source, ActivitiesChangeEventArgs e) {
            // The Adjusting property itself never changes the picture.
            if (e.Property == "Adjusting") {
                return;
            }
            // Time changes made while the activity is still adjusting are ignored until the
            // adjustment finishes.
            if (e.TimeEvent && e.Activity.Adjusting) {
                return;
            }
            // If the list is already stale, it will be rebuilt anyway, so no finer analysis is
            // done.
            if (!this.GetFlag(FlagListOfActivitiesValid)) {
                this.InvalidateActivityList();
                return;
            }
            IActivity activity = e.Activity;
            ActivityData ad = (ActivityData)_tasksHash[activity];
            // An activity missing from _tasksHash was not displayed before. newStyle is null when
            // it is filtered out or no style accepts it now.
            CalendarViewBarStyle oldStyle = (ad == null) ? null : ad.style;
            CalendarViewBarStyle newStyle = this.ShouldDisplay(activity) ? GetStyle(activity) : null;
            if (oldStyle == null && newStyle == null) {
                return;
            }
            // Exactly one side is null: the activity appeared or disappeared, so the list
            // membership changes.
            if (oldStyle == null || newStyle == null) {
                this.InvalidateActivityList();
                return;
            }
            // Non-time changes can only affect the style, the sort key or the drawn text.
            if (!e.TimeEvent) {
                if (oldStyle != newStyle) {
                    ad.style = newStyle;
                    this.InvalidateLayout();
                    return;
                }
                // The SortBy property feeds LayoutSorter, so changing it can reorder the lanes.
                if (e.Property == this.SortBy) {
                    this.InvalidateLayout();
                    return;
                }
                // Whole dates are compared, so an activity touching the first or last visible day
                // in any way triggers a repaint.
                if (activity.EndTime.Date >= this.FirstVisibleDate
                    && activity.StartTime.Date <= this.LastVisibleDate) {
                    this.Invalidate();
                }
            } else {
                // Start order drives both the cell cache and the lanes, so a time change marks the
                // sort and layout stale.
                this.InvalidateActivityOrder();
            }
        }

        /// <summary>
        /// Reservation changes matter only while a Resource filter is set. Add and delete rebuild
        /// when any affected reservation uses that resource; Reset always rebuilds; other actions
        /// are ignored. Unlike activity changes, this handler is not posted to the UI thread.
        /// </summary>
        private void ReservationsChanged(object sender, ReservationsChangeEventArgs e) {
            if (this.Resource != null) {
                switch (e.Action) {
                    case ReservationsAction.Add:
                    case ReservationsAction.Delete:
                        foreach (IReservation reservation in e.Reservations) {
                            if (reservation.Resource == this.Resource) {
                                this.InvalidateActivityList();
                                return;
                            }
                        }
                        return;
                    case ReservationsAction.Reset:
                        this.InvalidateActivityList();
                        return;
                    default:
                        return;
                }
            }
        }

        public Image ToImage() {
            return ToImage(PixelFormat.Format32bppArgb);
        }

        /// <summary>
        /// Renders the control into a new bitmap by calling the paint methods directly. It then
        /// draws the scroll bars through ScrollBarWrapper at their own positions, because child
        /// controls are not painted by OnPaint. It creates the window handle first if needed and
        /// returns null for a zero-width or zero-height client area. The caller owns the returned
        /// bitmap.
        /// </summary>
        public virtual Image ToImage(PixelFormat format) {
            if (!IsHandleCreated) {
                CreateControl();
            }
            if (ClientSize.Width == 0 || ClientSize.Height == 0) {
                return null;
            }
            Bitmap bmp = new Bitmap(ClientSize.Width, ClientSize.Height, format);
            Graphics g = Graphics.FromImage(bmp);
            PaintEventArgs pe = new PaintEventArgs(g, ClientRectangle);
            try {
                // The clip is the whole client area; the cell painting code narrows it per cell
                // and restores it.
                g.Clip = new Region(pe.ClipRectangle);
                OnPaintBackground(pe);
                OnPaint(pe);
                // The horizontal bar is included only while visible; the vertical bar is always
                // present.
                if (_hScrollBar != null && this.GetFlag(FlagHScrollBarVisible)) {
                    using (ScrollBarWrapper w = new ScrollBarWrapper(_hScrollBar)) {
                        w.Paint(g, _hScrollBar.Location);
                    }
                }
                if (_vScrollBar != null) {
                    using (ScrollBarWrapper w = new ScrollBarWrapper(_vScrollBar)) {
                        w.Paint(g, _vScrollBar.Location);
                    }
                }
            } finally {
                if (pe != null) {
                    ((IDisposable)pe).Dispose();
                }
            }
            return bmp;
        }

        /// <summary>
        /// This method is called by the .NET framework to paint the background of the control.
        /// </sumarry>
        /// <param name="pe">A PaintEventArgs that contains the event data.</param>
        protected override void OnPaintBackground(PaintEventArgs pe) {
            // !PERF!: We are overriding this method without calling the base implementation
            // to avoid flickering (see the "Control Styles" section in the .NET online help).
            // The BackColor is painted further below.
            Color backColor = this.BackgroundColor;
            // Background for system colors uses the shared SystemBrushes entry, which must not be
            // disposed. Any other color gets a new brush that is disposed in the finally block.
            Brush brush = backColor.IsSystemColor ? SystemBrushes.FromSystemColor(backColor) : new SolidBrush(backColor);
            try {
                pe.Graphics.FillRectangle(brush, pe.ClipRectangle);
            } finally {
                if (!backColor.IsSystemColor) {
                    brush.Dispose();
                }
            }
        }

        /// <summary>
        /// Raises the Paint event.
        /// </sumarry>
        /// <param name="pe">A PaintEventArgs that provides event data about the Paint event.</param>
        protected override void OnPaint(PaintEventArgs pe) {
            // Paint order sets the stacking: weekday headers, then cells and bars, then the edit
            // outline over the bars, then the square between the scroll bars.
            Graphics g = pe.Graphics;

            PaintColumnHeaders(g);
            PaintContent(g);
            PaintInteraction(g);
            PaintRectangleBetweenScrollBars(g);

            base.OnPaint(pe);
        }

        /// <summary>
        /// Draws the outline of a pending move, resize or started creation as a 2-pixel 50% hatch,
        /// in lane _interactionRow. It splits the interval into week-row segments the same way
        /// IterateActivities does, but uses _interactionInterval directly without the style's day
        /// rounding.
        /// </summary>
        private void PaintInteraction(Graphics g) {
            if (GetFlag(FlagEditingActivity) || (GetFlag(FlagCreatingActivity) && GetFlag(FlagActivityCreationStarted))) {
                int row = _interactionRow;
                int ch = this.CellHeaderHeight;
                int ah = this.ActivityBarHeight;
                DateTimeInterval interval = _interactionInterval;
                DateTime start = interval.Start;
                DateTime end = interval.End;
                // Nothing is drawn when the interval lies fully before or after the visible days.
                if (start.Date > this.LastVisibleDate || end.Date < this.FirstVisibleDate) {
                    return;
                }
                // Vertical offset of the lane inside a cell: the day header plus one lane step per
                // row. For example, with FontHeight 13, ch is 17 and ah is 15, so lane 2 starts at
                // 17 + 2 × 18 = 53.
                int y = ch + row * (ah + this.verticalTaskMargin);
                // These flags mean the interval runs off-screen at that end. They are negated per
                // segment below, so the outline stays open where it continues beyond the view.
                bool drawStart = start < this.FirstVisibleDate;
                bool drawEnd = end.Date > this.LastVisibleDate;
                int cellStart = this.GetCellIndex(start);
                bool rightToLeft = IsRightToLeft();
                int i = cellStart;
                int te = this.GetCellIndex(end);
                using (Pen pen1 = new Pen(new HatchBrush(HatchStyle.Percent50, SystemColors.WindowText, Color.Transparent), 2)) {
                    while (true) {
                        int weekDayIndex;
                        // weekDayIndex is the last cell of the week row containing i. Normally
                        // that is column 6. With CompactWeekEnd, Saturday (column 5, top half) and
                        // Sunday (column 6, bottom half) share the last column, so a segment
                        // reaching the weekend ends at Saturday. For example, compact mode with i
                        // = 9 gives 7 + 5 = 12.
                        if ((i % 7) == 6) {
                            weekDayIndex = i;
                        }
                        else {
                            if ((i % 7) == 5 && this.CompactWeekEnd) {
                                weekDayIndex = i;
                            }
                            else {
                                if (this.CompactWeekEnd) {
                                    weekDayIndex = ((i / 7) * 7) + 5;
                                }
                                else {
                                    weekDayIndex = ((i / 7) * 7) + 6;
                                }
                            }
                        }
                        // The segment ends at the week's last cell or at the interval's end cell,
                        // whichever comes first.
                        int cellEnd = Math.Min(weekDayIndex, te);
                        Region reg1 = g.Clip;
                        Rectangle activityRectangle = this.GetCellRectangle(i);
                        Rectangle activityEndRectangle = this.GetCellRectangle(cellEnd);
                        bool decreaseCellEnd = true;
                        // Weekend halves are only half a row tall. If the lane's bottom (y + ah)
                        // does not fit inside the Saturday half, the segment is cut back to end on
                        // Friday, or skipped when it would cover only Saturday. A segment that
                        // starts on Saturday is skipped under the same condition.
                        if (this.CompactWeekEnd) {
                            // If it's the last day of the week - decrease cellEnd, even if it decreases the
                            // width of the activity
                            if ((cellEnd % 7 == 5) && (y + ah >= activityEndRectangle.Height)) {
                                if (cellEnd - 1 >= i) {
                                    cellEnd--;
                                    activityEndRectangle = this.GetCellRectangle(cellEnd);
                                }
                                else {
                                    decreaseCellEnd = false;
                                }
                            }
                            // If activity is in the last day of the week
                            if ((i % 7 == 5) && (y + ah >= activityEndRectangle.Height)) {
                                decreaseCellEnd = false;
                            }
                        }
                        if (decreaseCellEnd) {
                            bool drawingStart = (i == cellStart) && !drawStart;
                            bool drawingEnd = (te == cellEnd) && !drawEnd;
                            // In right-to-left mode, earlier days sit further right. The
                            // rectangles and side flags are swapped so that "start" always refers
                            // to the left side being drawn.
                            if (rightToLeft) {
                                Rectangle rect1 = activityRectangle;
                                activityRectangle = activityEndRectangle;
                                activityEndRectangle = rect1;
                                bool bool1 = drawingStart;
                                drawingStart = drawingEnd;
                                drawingEnd = bool1;
                            }
                            // Segment rectangle from the left cell's left edge to the right cell's
                            // right edge, one cell high; it is also used as the clip.
                            Rectangle r2 = new Rectangle(activityRectangle.X, activityRectangle.Y, activityEndRectangle.Right - activityRectangle.Left, activityRectangle.Height);
                            g.SetClip(r2);
                            Rectangle activityDrawingRectangle = new Rectangle(r2.X, r2.Y + y, r2.Width, ah);
                            // deltaLeft is the part of the day already past at the start time,
                            // scaled to the cell width. For example, a 100-pixel cell and a 06:00
                            // start give 25 pixels, plus the 2-pixel margin. In right-to-left mode
                            // the left side shows the end time, so the offset becomes width minus
                            // the elapsed part.
                            if (drawingStart) {
                                DateTime startTime = rightToLeft ? end : start;
                                int deltaLeft = (int)(activityRectangle.Width * (startTime - startTime.Date).Ticks / CalendarView.OneDay);
                                if (rightToLeft) {
                                    deltaLeft = activityRectangle.Width - deltaLeft;
                                }
                                activityDrawingRectangle.X += this.horizontalTaskMargin + deltaLeft;
                                activityDrawingRectangle.Width -= this.horizontalTaskMargin + deltaLeft;
                            }
                            // deltaRight is the part of the day remaining after the end time. For
                            // example, an 18:00 end in a 100-pixel cell trims 25 pixels plus the
                            // margin from the right.
                            if (drawingEnd) {
                                DateTime endTime = rightToLeft ? start : end;
                                int deltaRight = (int)(activityEndRectangle.Width * (endTime.Date.AddDays(1) - endTime).Ticks / CalendarView.OneDay);
                                if (rightToLeft) {
                                    deltaRight = activityEndRectangle.Width - deltaRight;
                                }
                                activityDrawingRectangle.Width -= deltaRight + this.horizontalTaskMargin;
                            }
                            // to avoid point outside of bound by implicit convertion
                            activityDrawingRectangle.Inflate(-1, -1);
                            // Inflate(-1, -1) shrinks each side by one pixel so the 2-pixel pen
                            // stays inside the clip. Height then gets one pixel back, and width is
                            // kept at least 1.
                            activityDrawingRectangle.Height = activityDrawingRectangle.Height + 1;
                            activityDrawingRectangle.Width = Math.Max(1, activityDrawingRectangle.Width);
                            if (drawingStart && drawingEnd == true) {
                                g.DrawRectangle(pen1, activityDrawingRectangle);
                            }
                            else {
                                g.DrawLine(pen1, activityDrawingRectangle.X, activityDrawingRectangle.Y, activityDrawingRectangle.Right, activityDrawingRectangle.Y);
                                g.DrawLine(pen1, activityDrawingRectangle.X, activityDrawingRectangle.Bottom, activityDrawingRectangle.Right, activityDrawingRectangle.Bottom);
                                if (drawingStart) {
                                    g.DrawLine(pen1, activityDrawingRectangle.X, activityDrawingRectangle.Y, activityDrawingRectangle.X, activityDrawingRectangle.Bottom);
                                }
                                if (drawingEnd) {
                                    g.DrawLine(pen1, activityDrawingRectangle.Right, activityDrawingRectangle.Y, activityDrawingRectangle.Right, activityDrawingRectangle.Bottom);
                                }
                            }
                            g.Clip = reg1;
                        }
                        // Segments are drawn week row by week row until the one reaching the end
                        // cell is finished.
                        if (cellEnd == te) {
                            break;
                        }
                        i = cellEnd + 1;
                    }
                }
            }
        }

        private void PaintRectangleBetweenScrollBars(Graphics g) {
            Rectangle r = GetRectangleBetweenScrollBars();
            if (!r.IsEmpty) {
                g.FillRectangle(SystemBrushes.Control, r);
            }
        }

        /// <summary>
        /// The corner square exists only while the horizontal bar is visible, because the vertical
        /// bar always has a width. It sits bottom-right, or bottom-left in right-to-left mode.
        /// </summary>
        private Rectangle GetRectangleBetweenScrollBars() {
            int vw = VScrollBarWidth;
            int hh = HScrollBarHeight;
            if (vw != 0 && hh != 0) {
                Size cs = ClientSize;
                if (!this.IsRightToLeft()) {
                    return new Rectangle(cs.Width - vw, cs.Height - hh, vw, hh);
                }
                else {
                    return new Rectangle(0, cs.Height - hh, vw, hh);
                }
            }
            else {
                return Rectangle.Empty;
            }
        }

        /// <summary>
        /// Paints a header cell. With FlatStyle.System it draws the themed header background when
        /// theme data can be opened. Otherwise it fills with the given brush and, except in flat
        /// modes, draws raised inner 3D edges on all four sides.
        /// </summary>
        void Paint3DRect(Graphics g, Rectangle r, Brush back) {
            IntPtr hTheme = _flatStyle == FlatStyle.System ? DrawUtil.OpenThemeData("Header") : IntPtr.Zero;
            if (hTheme != IntPtr.Zero) {
                DrawUtil.DrawThemeBackground(g, hTheme, 1, 1, r);
                DrawUtil.CloseThemeData(hTheme);
            }
            else {
                g.FillRectangle(back, r);
                if (!FlatMode)
                {
                    ControlPaint.DrawBorder3D(g, r, Border3DStyle.RaisedInner, Border3DSide.Bottom);
                    ControlPaint.DrawBorder3D(g, r, Border3DStyle.RaisedInner, Border3DSide.Left);
                    ControlPaint.DrawBorder3D(g, r, Border3DStyle.RaisedInner, Border3DSide.Right);
                    ControlPaint.DrawBorder3D(g, r, Border3DStyle.RaisedInner, Border3DSide.Top);
                }
            }
        }

        /// <summary>
        /// Monday when the weekend is compacted, so Saturday and Sunday land together in the last
        /// column; otherwise the current culture's first day of the week.
        /// </summary>
        private DayOfWeek FirstDisplayedDay {
            get {
                if (this.CompactWeekEnd) {
                    return DayOfWeek.Monday;
                }
                else {
                    return CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
                }
            }
        }

        /// <summary>
        /// Six columns with a compact weekend, since Saturday and Sunday share one, otherwise
        /// seven. Cells are still indexed seven per row either way.
        /// </summary>
        int ColumnCount {
            get {
                if (this.CompactWeekEnd) {
                    return 6;
                }
                else {
                    return 7;
                }
            }
        }

        /// <summary>
        /// Number of week rows: the full rows that fit under the header plus one partial row at the
        /// bottom. For example, 300 − 17 = 283 and 283 / 99 = 2 give 3 rows.
        /// </summary>
        int RowCount {
            get {
                int fh = ClientRectangle.Height - ColumnHeaderHeight;
                fh = Math.Max(0, fh);
                int h = RowHeight;
                // The + 1 is to account for a partial row drawn at the bottom of
                // the view.
                return fh / h + 1;
            }
        }

        /// <summary>
        /// Draws the weekday header strip. If any measured full day name is at least a column wide,
        /// every column switches to abbreviated names, so all headers stay in one naming style.
        /// Under AutoFit the last column may be wider, and in compact mode it shows the abbreviated
        /// Saturday and Sunday names joined by a slash.
        /// </summary>
        private void PaintColumnHeaders(Graphics g) {
            Rectangle r = ClientRectangle;
            r.Width = Math.Max(r.Width - this.VScrollBarWidth, 0);
            if (this.IsRightToLeft()) {
                r.X += _vScrollBar.Width;
            }
            r.Height = ColumnHeaderHeight;
            int w = ColumnWidth;
            DateTimeFormatInfo df = CultureInfo.CurrentCulture.DateTimeFormat;
            string[] daysOfWeek = df.DayNames;
            // Names are measured starting from Monday (DayNames index 1): Monday to Friday in
            // compact mode, Monday to Saturday otherwise. Sunday is not measured.
            for (int i = 0; i < (this.CompactWeekEnd ? 5 : 6); i++) {
                SizeF s = g.MeasureString(daysOfWeek[(i + 1) % 7], HeaderFont);
                if (s.Width >= w) {
                    daysOfWeek = df.AbbreviatedDayNames;
                    break;
                }
            }
            Brush headerBackBrush = new SolidBrush(HeaderBackColor);
            Brush headerForeBrush = new SolidBrush(HeaderForeColor);
            Pen pen = new Pen(HeaderForeColor);
            StringFormat sf = new StringFormat();
            sf.LineAlignment = StringAlignment.Center;
            sf.Alignment = StringAlignment.Center;
            sf.FormatFlags = StringFormatFlags.NoWrap;
            // The first weekday's enum value rotates the names. For example, with Monday (1)
            // first, column 0 shows DayNames[1] and column 6 shows DayNames[0].
            int first = (int)FirstDisplayedDay;
            try {
                int numColumns = ColumnCount;
                for (int dayIndex = 0; dayIndex < numColumns; dayIndex++) {
                    // Only the last column uses LastColumnWidth, which absorbs the AutoFit
                    // rounding remainder.
                    int columnWidth = (dayIndex == numColumns - 1) ? LastColumnWidth : w;
                    Rectangle columnRect;
                    if (this.IsRightToLeft()) {
                        // In right-to-left mode, columns are laid out leftward from the right
                        // edge, and the scroll offset moves them the other way.
                        columnRect = new Rectangle(r.Right + _horizontalOffset - w * dayIndex - columnWidth, r.Y, columnWidth, r.Height);
                    }
                    else {
                        columnRect = new Rectangle(r.X - _horizontalOffset + w * dayIndex, r.Y, columnWidth, r.Height);
                    }
                    this.Paint3DRect(g, columnRect, headerBackBrush);
                    // Flat modes have no 3D edges, so a bottom line and a left separator (skipped
                    // for the first column) are drawn in the header text color.
                    if (FlatMode) {	
                        g.DrawLine(pen, columnRect.X, columnRect.Bottom - 1, columnRect.Right, columnRect.Bottom - 1);
                        if (dayIndex != 0) {
                            g.DrawLine(pen, columnRect.X, columnRect.Y, columnRect.X, columnRect.Bottom - 1);
                        }
                    }
                    // The merged weekend column in compact mode gets a combined label instead of a
                    // single day name.
                    if (dayIndex == numColumns - 1 && this.CompactWeekEnd) {
                        g.DrawString(df.AbbreviatedDayNames[6] + "/" + df.AbbreviatedDayNames[0],
                            HeaderFont, headerForeBrush, columnRect, sf);
                    }
                    else {
                        g.DrawString(daysOfWeek[(dayIndex + first) % 7],
                            HeaderFont, headerForeBrush, columnRect, sf);
                    }
                }
            }
            finally {
                pen.Dispose();
                headerBackBrush.Dispose();
                headerForeBrush.Dispose();
                sf.Dispose();
            }
        }

        /// <summary>
        /// Steps back to the most recent FirstDisplayedDay and drops the time of day. For example,
        /// with Monday (1) first, a Wednesday (3) goes back 2 days. A Sunday (0) gives −1, which
        /// wraps to 6, so it goes back to the previous Monday.
        /// </summary>
        private DateTime ToFirstDayOfWeek(DateTime d) {
            if (d.DayOfWeek != this.FirstDisplayedDay) {
                int adjust = -(int)this.FirstDisplayedDay + (int)d.DayOfWeek;
                if (adjust < 0) {
                    adjust = 7 + adjust;
                }
                d = d.AddDays(-adjust);
            }
            return d.Date;
        }

        /// <summary>
        /// Gets or sets the the first visible date.
        /// </sumarry>
        [DescriptionAttribute("The first visible date."), Category("Appearance"), Localizable(true)]
        public DateTime FirstVisibleDate {
            // Always a week start at midnight, whatever raw date was assigned.
            get {
                return ToFirstDayOfWeek(_firstVisibleTime);
            }
            // Old and new values are compared after snapping, so assigning another day in the same
            // week stores it but raises nothing. A real change moves the scroll thumb, marks the
            // cell cache stale (cells are indexed from this date), repaints and raises the event.
            set {
                DateTime oldValue = this.FirstVisibleDate;
                _firstVisibleTime = value;
                if (this.FirstVisibleDate != oldValue) {
                    UpdateVerticalScroll();
                    this.InvalidateCellCache();
                    this.Invalidate();
                    this.OnFirstVisibleDateChanged(EventArgs.Empty);
                }
            }
        }

        [Category("Property Changed"), DescriptionAttribute("Occurs when the FirstVisibleDate property is changed on the control.")]
        public event EventHandler FirstVisibleDateChanged {
            add {
                this.Events.AddHandler(EventFirstVisibleDateChanged, value);
            }
            remove {
                this.Events.RemoveHandler(EventFirstVisibleDateChanged, value);
            }
        }

        protected virtual void OnFirstVisibleDateChanged(EventArgs e) {
            this.FireEvent(EventFirstVisibleDateChanged, e);
        }

        /// <summary>
        /// Maps the grid line enum to a GDI+ dash style. None is filtered out by the callers, and
        /// any unmatched value maps to Custom.
        /// </summary>
        private DashStyle GridLineStyleToDash(GridLineStyle style) {
            switch (style) {
                case GridLineStyle.Solid:
                    return DashStyle.Solid;
                case GridLineStyle.Dash:
                    return DashStyle.Dash;
                case GridLineStyle.Dot:
                    return DashStyle.Dot;
                case GridLineStyle.DashDot:
                    return DashStyle.DashDot;
                case GridLineStyle.DashDotDot:
                    return DashStyle.DashDotDot;
                default:
                    return DashStyle.Custom;
            }
        }

        /// <summary>
        /// True when no background thread exists, so layout has to run inline during painting and
        /// hit testing.
        /// </summary>
        bool IsSynchroneLayout() {
            return _layoutThread == null;
        }

        /// <summary>
        /// Paints the day cells, grid lines and bars. In inline mode it lays out first. The cell
        /// cache is rebuilt only after a valid layout, because cell lists are sorted by lane
        /// position. Cell and grid drawing are skipped when rows or columns are 2 pixels or
        /// narrower.
        /// </summary>
        private void PaintContent(Graphics g) {
            if (IsSynchroneLayout()) {
                SynchroneLayout();
            }
            // Runs before the cells are drawn, so DrawCalendarCell can read each cell's bars for
            // the overflow marker.
            if (GetFlag(FlagLayoutValid)) {
                this.ValidateCellCache();
            }
            Rectangle r = GetDrawingRect();
            bool rightToLeft = IsRightToLeft();
            int numDays = this.ColumnCount;
            int numRows = this.RowCount;
            int w = ColumnWidth;
            int lastWidth = LastColumnWidth;
            int rowHeight = RowHeight;
            // Cells and grid lines are skipped when rows or columns are 2 pixels or narrower;
            // activities are still painted below when the layout is valid.
            if (rowHeight > 2 && w > 2) {
                // draw day headers
                DateTime date = this.FirstVisibleDate;
                using (Brush foreBrush = new SolidBrush(this.ForeColor)) {
                    // The date advances one day per cell in the same row-major order as the cell
                    // indexes, so cell j × 7 + i shows FirstVisibleDate plus that many days. Both
                    // weekend halves count as separate days.
                    for (int j = 0; j < numRows; j++) {
                        for (int i = 0; i < 7; i++) {
                            Rectangle dayRect = GetCellRectangle(j * 7 + i);
                            if (g.IsVisible(dayRect)) {
                                Region saved = g.Clip;
                                try {
                                    g.SetClip(dayRect);
                                    // Cells outside the paint clip are skipped. The top-left cell
                                    // is flagged so it shows the month name.
                                    DrawCalendarCell(g, dayRect, date, i == 0 && j == 0, foreBrush);
                                }
                                finally {
                                    g.Clip = saved;
                                }
                            }
                            // Advanced even for skipped cells, to keep dates aligned with the
                            // indexes.
                            date = date.Add(new TimeSpan(1, 0, 0, 0));
                        }
                    }
                }
                // draw grid lines
                if (this.DayGridLineStyle != GridLineStyle.None) {
                    using (Pen gridLinesPen = new Pen(_dayGridLineColor)) {
                        gridLinesPen.DashStyle = this.GridLineStyleToDash(this.DayGridLineStyle);
                        // One vertical line per column, at its right edge (its left edge in
                        // right-to-left mode), shifted by the scroll offset.
                        for (int j = 0; j < numDays; j++) {
                            int x = j == numDays - 1 ? lastWidth : w;
                            int dx;
                            if (rightToLeft) {
                                dx = (r.Right - (j + 1) * x) + _horizontalOffset;
                            }
                            else {
                                dx = (r.X + (j + 1) * x) - _horizontalOffset;
                            }
                            g.DrawLine(gridLinesPen, dx, r.Y, dx, r.Bottom);
                        }
                        // draw the separating lines for compact weekend:    
                        if (this.CompactWeekEnd) {
                            // In compact mode, a short horizontal line halfway down each row
                            // across the last column separates Saturday (above) from Sunday
                            // (below).
                            for (int i = 0; i < numRows; i++) {
                                int dy = r.Y + (i + 1) * rowHeight - rowHeight / 2;
                                int x1; int x2;
                                // the weekend cell starts at the sixth day
                                if (rightToLeft) {
                                    x1 = (r.Right - 5 * w) + _horizontalOffset;
                                    x2 = x1 - lastWidth;
                                }
                                else {
                                    x1 = (r.X + 5 * w) - _horizontalOffset;
                                    x2 = x1 + lastWidth;
                                }
                                g.DrawLine(gridLinesPen, x1, dy, x2, dy);
                            }
                        }
                    }
                }
                if (this.WeekGridLineStyle != GridLineStyle.None) {
                    using (Pen gridLinesPen = new Pen(_weekGridLineColor)) {
                        gridLinesPen.DashStyle = this.GridLineStyleToDash(this.WeekGridLineStyle);
                        // numRows − 1 lines: week lines are drawn only between rows, not under the
                        // last, partial row.
                        for (int j = 0; j < numRows - 1; j++) {
                            int dy = r.Y + (j + 1) * rowHeight;
                            // avoid clipping lines at the extreme right or left
                            if (rightToLeft) {
                                g.DrawLine(gridLinesPen, r.Right + _horizontalOffset, dy, r.Right + _horizontalOffset - w * (numDays - 1) - lastWidth, dy);
                            }
                            else {
                                g.DrawLine(gridLinesPen, r.X - _horizontalOffset, dy, r.X - _horizontalOffset + w * (numDays - 1) + lastWidth, dy);
                            }
                        }
                    }
                }
            }
            // Bars are painted last, over the cell backgrounds and grid lines.
            if (GetFlag(FlagLayoutValid)) {
                ValidateCellCache();
                PaintActivities(g);
            }
        }

        /// <summary>
        /// Last day with a cell, partial bottom row included. For example, 3 rows give
        /// FirstVisibleDate + 20 days.
        /// </summary>
        DateTime LastVisibleDate {
            get {
                return this.FirstVisibleDate.AddDays(CellCount - 1);
            }
        }

        /// <summary>
        /// Marks the per-day lists stale; ValidateCellCache rebuilds them on next use.
        /// </summary>
        private void InvalidateCellCache() {
            SetFlag(FlagCellCacheValid, false);
        }

        /// <summary>
        /// Rebuilds only when stale. Callers ensure the layout is valid first, because the cache
        /// sorts each cell by lane.
        /// </summary>
        private void ValidateCellCache() {
            if (!GetFlag(FlagCellCacheValid)) {
                RecomputeCellCache();
            }
        }

        /// <summary>
        /// Empties each cell's list before dropping the array.
        /// </summary>
        void ClearCellCache() {
            if (_cells != null) {
                for (int i = _cells.Length, j = 0; j < i; j++) {
                    _cells[j].tasks.Clear();
                }
                _cells = null;
            }
        }

        /// <summary>
        /// Sized from the current CellCount, which depends on the control height.
        /// </summary>
        void InitDayData() {
            _cells = new Cell[this.CellCount];
            for (int i = 0; i < _cells.Length; i++) {
                _cells[i] = new Cell();
            }
        }

        /// <summary>
        /// Orders entries by lane. After sorting, a cell's last entry has its lowest lane, which
        /// DrawCalendarCell reads for the overflow test and IterateActivities relies on to stop
        /// early.
        /// </summary>
        sealed class PositionComparer : IComparer {
            public int Compare(object x, object y) {
                int xPos = ((ActivityData)x).position;
                int yPos = ((ActivityData)y).position;
                if (xPos != yPos)
                {
                    if (xPos < yPos) return -1;
                    else return 1;
                }
                else return 0;
            }
        }

        /// <summary>
        /// Orders entries by activity start time, for the array SortActivities keeps.
        /// </summary>
        sealed class StartTimeComparer : IComparer {
            public int Compare(object x, object y) {
                DateTime xStart = ((ActivityData)x).activity.StartTime;
                DateTime yStart = ((ActivityData)y).activity.StartTime;
                return xStart.CompareTo(yStart);
            }

        }

        /// <summary>
        /// Builds the per-day lists. Each displayed activity is added to every visible cell its
        /// rounded interval touches, with indexes clamped by GetCellIndex. Each list is then sorted
        /// by lane.
        /// </summary>
        private void RecomputeCellCache() {
            this.ClearCellCache();
            InitDayData();
            DateTime firstDate = this.FirstVisibleDate;
            DateTime lastDate = this.LastVisibleDate;
            int count = _displayedActivities.Length;
            for (int i = 0; i < count; i++) {
                ActivityData ad = _displayedActivities[i];
                IActivity activity = ad.activity;
                DateTimeInterval activityInt = RoundInterval(activity.TimeInterval, ad.style.BarRounding);
                DateTime end = activityInt.End;
                // Activities ending before the first visible day are skipped.
                if (end.Date >= firstDate) {
                    DateTime start = activityInt.Start;
                    // _displayedActivities is in start-time order, so the first activity starting
                    // after the last visible day ends the loop.
                    if (start.Date > (this.LastVisibleDate)) {
                        break;
                    }
                    // Off-screen ends clamp to the first or last cell, so a bar running past the
                    // view fills to the edge.
                    int endIndex = GetCellIndex(end);
                    for (int j = this.GetCellIndex(start);
                        j <= endIndex; j++) {
                        _cells[j].tasks.Add(ad);
                    }
                }
            }
            // sort by position
            IComparer cmp = new PositionComparer();
            // Each cell list is sorted by lane so painting, hit testing and the overflow test can
            // rely on the order.
            for (int i = _cells.Length, j = 0; j < i; j++) {
                MergeSort.Sort(_cells[j].tasks, cmp);
            }
            this.SetFlag(FlagCellCacheValid, true);
        }
        /// <summary>
        /// No clamping: the date must be a visible day, as it is when DrawCalendarCell is called
        /// from the visible-cell loop.
        /// </summary>
        Cell GetCell(DateTime date) {
            return _cells[(date - this.FirstVisibleDate).Days];
        }
        /// <summary>
        /// Seven cells per week row, even in compact mode.
        /// </summary>
        int CellCount {
            get {
                return 7 * this.RowCount;
            }
        }

        /// <summary>
        /// Clamps to [0, CellCount − 1], so dates before or after the view map to the first or last
        /// visible cell.
        /// </summary>
        int GetCellIndex(DateTime date) {
            int result = (date.Date - this.FirstVisibleDate).Days;
            if (result < 0) return 0;
            else if (result > this.CellCount - 1) return this.CellCount - 1;
            else return result;
        }

        /// <summary>
        /// Cells are drawn inside CellsRectangle.
        /// </summary>
        Rectangle GetDrawingRect() {
            return this.CellsRectangle;
        }

        /// <summary>
        /// Screen rectangle of cell index d: row = d / 7 and column = d % 7, measured from the left
        /// edge (right edge in right-to-left mode) and shifted by the scroll offset. In compact
        /// mode, column 5 (Saturday) is the top half of the last column and column 6 (Sunday) the
        /// bottom half. For example, with h = 99, Saturday takes 49 pixels and Sunday starts 49
        /// pixels down with 50.
        /// </summary>
        Rectangle GetCellRectangle(int index) {
            int d = index;
            bool rightToLeft = this.IsRightToLeft();
            Rectangle r = GetDrawingRect();
            Rectangle rc;
            rc = new Rectangle();
            int w = ColumnWidth;
            int h = RowHeight;
            // The last row keeps full height and extends below the visible area, where the clip
            // cuts it off.
            int lh = h;
            int row = d / 7;
            int col = d % 7;
            // Sunday uses the horizontal position of column 5, since it shares that column.
            if (this.CompactWeekEnd && col == 6) {
                if (rightToLeft) {
                    rc.X = r.Right - (col - 1) * w - LastColumnWidth;
                }
                else {
                    rc.X = r.X + (col - 1) * w;
                }
                rc.Y = r.Y + (row) * h + h / 2;
                rc.Width = LastColumnWidth;
                rc.Height = h / 2 + h % 2;
            }
            else if (this.CompactWeekEnd && col == 5) {
                if (rightToLeft) {
                    rc.X = r.Right - col * w - LastColumnWidth;
                }
                else {
                    rc.X = r.X + col * w;
                }
                rc.Y = r.Y + (row) * h;
                rc.Width = LastColumnWidth;
                rc.Height = h / 2;
            }
            else {
                // Only the last displayed column uses LastColumnWidth.
                rc.Width = (col == ColumnCount - 1) ? LastColumnWidth : w;
                if (rightToLeft) {
                    rc.X = r.Right - col * w - rc.Width;
                }
                else {
                    rc.X = r.X + col * w;
                }
                rc.Y = r.Y + (row) * h;
                rc.Height = (row == RowCount - 1) ? lh : h;
            }
            // The offset is added in right-to-left mode because content scrolls the opposite way.
            if (rightToLeft) {
                rc.Offset(_horizontalOffset, 0);
            }
            else {
                rc.Offset(-_horizontalOffset, 0);
            }
            return rc;
        }

        /// <summary>
        /// Iterates all bars with a fresh paint handler; the using block releases its brushes
        /// afterwards.
        /// </summary>
        void PaintActivities(Graphics g) {
            using (PaintActivitiesHandler pah = new PaintActivitiesHandler(g, this)) {
                this.IterateActivities(new IterateActivityCallback(pah.IterateActivity));
            }
        }

        /// <summary>
        /// Receives one bar segment; returning false stops IterateActivities, which then returns
        /// that segment's activity.
        /// </summary>
        internal delegate bool IterateActivityCallback(ActivityData ad, Rectangle cellRect, Rectangle activityRect, bool drawingStart, bool drawingEnd);

        /// <summary>
        /// Walks every bar segment in cell order and lane order. Each activity is handled only in
        /// the cell where its visible part starts, then split into one segment per week row, with
        /// compact-weekend trimming and partial-day offsets. It returns the activity whose callback
        /// returned false, or null after a full pass. _cells must be valid before calling.
        /// </summary>
        internal IActivity IterateActivities(IterateActivityCallback callback) {
            int days = _cells.Length;
            int ch = this.CellHeaderHeight;
            int ah = this.ActivityBarHeight;
            bool rightToLeft = IsRightToLeft();
            for (int i = 0; i < days; i++) {
                ArrayList activities = _cells[i].tasks;
                int count = activities.Count;
                if (count == 0) {
                    continue;
                }
                Rectangle cellRect = GetCellRectangle(i);
                for (int j = 0; j < count; j++) {
                    ActivityData ad = (ActivityData)activities[j];
                    IActivity activity = ad.activity;
                    DateTimeInterval interval = RoundInterval(activity.TimeInterval, ad.style.BarRounding);
                    DateTime start = interval.Start;
                    DateTime end = interval.End;
                    // These mean the bar runs off-screen at that end; the per-segment flags below
                    // negate them.
                    bool drawingStart = start < this.FirstVisibleDate;
                    bool drawingEnd = end.Date > this.LastVisibleDate;
                    // Lane offset inside a cell: day header plus position × (bar height + margin).
                    int y = ch + ad.position * (ah + this.verticalTaskMargin);
                    // Cell lists are sorted by lane, so once one lane starts below the cell, every
                    // later entry does too.
                    if (y > cellRect.Height) {
                        break;
                    }
                    int cellStart = this.GetCellIndex(start);
                    // Entries in cells after the activity's first visible cell are skipped, so
                    // each bar is visited exactly once.
                    if (cellStart != i) {
                        continue;
                    }
                    int cellEnd = this.GetCellIndex(end);
                    for (int currentIndex = i; currentIndex <= cellEnd; ) {
                        // Same week-row end rule as PaintInteraction: column 6, or Saturday in
                        // compact mode.
                        int weekDayIndex;
                        if ((currentIndex % 7) == 6) {
                            weekDayIndex = currentIndex;
                        }
                        else if ((currentIndex % 7) == 5 && this.CompactWeekEnd) {
                            weekDayIndex = currentIndex;
                        }
                        else if (this.CompactWeekEnd) {
                            weekDayIndex = ((currentIndex / 7) * 7) + 5;
                        }
                        else {
                            weekDayIndex = ((currentIndex / 7) * 7) + 6;
                        }
                        int deltaRight = 0;
                        int currentEndWeekIndex = Math.Min(weekDayIndex, cellEnd);
                        Rectangle activityRectangle = this.GetCellRectangle(currentIndex);
                        Rectangle activityEndRectangle = this.GetCellRectangle(currentEndWeekIndex);

                        bool addIteration = true;
                        // In compact mode, a lane that does not fit in the half-height weekend
                        // cells is cut back to Friday, or the segment is dropped when it covers
                        // only Saturday or starts there.
                        if (this.CompactWeekEnd) {
                            // If it's the last day of the week - decrease cellEnd, even if it decreases the
                            // width of the activity
                            if ((currentEndWeekIndex % 7 == 5) && (y + ah >= activityEndRectangle.Height)) {
                                if (currentEndWeekIndex - 1 >= currentIndex) {
                                    currentEndWeekIndex--;
                                    activityEndRectangle = this.GetCellRectangle(currentEndWeekIndex);
                                }
                                else {
                                    addIteration = false;
                                }
                            }
                            // If activity is in the last day of the week
                            if ((currentIndex % 7 == 5) && (y + ah >= activityEndRectangle.Height)) {
                                addIteration = false;
                            }
                        }
                        if(addIteration) {
                            // A segment shows its start side only if it is the first segment and
                            // the start is on-screen; the same holds for the end side.
                            bool drawingStart1 = (currentIndex == i) && !drawingStart;
                            bool drawingEnd1 = (cellEnd == currentEndWeekIndex) && !drawingEnd;
                            // Swapped in right-to-left mode so "start" means the left side, as in
                            // PaintInteraction.
                            if (rightToLeft) {
                                Rectangle rect1 = activityRectangle;
                                activityRectangle = activityEndRectangle;
                                activityEndRectangle = rect1;
                                bool bool1 = drawingStart1;
                                drawingStart1 = drawingEnd1;
                                drawingEnd1 = bool1;
                            }
                            // Segment span across its cells. It is passed as cellRect: the paint
                            // handler clips to it and the hit-test handler tests it.
                            Rectangle arect = new Rectangle(activityRectangle.X, activityRectangle.Y, activityEndRectangle.Right - activityRectangle.Left, activityRectangle.Height);
                            Rectangle arect1 = new Rectangle(arect.X, arect.Y + y, arect.Width, ah);
                            // Left inset for the start time's elapsed share of the day. For
                            // example, 12:00 in a 100-pixel cell gives 50 pixels plus the 2-pixel
                            // margin.
                            if (drawingStart1) {
                                DateTime startTime = rightToLeft ? end : start;
                                int deltaLeft = (int)(activityRectangle.Width * (startTime - startTime.Date).Ticks / CalendarView.OneDay);
                                if (rightToLeft) {
                                    deltaLeft = activityRectangle.Width - deltaLeft;
                                }
                                arect1.X += this.horizontalTaskMargin + deltaLeft;
                                arect1.Width -= this.horizontalTaskMargin + deltaLeft;
                            }
                            // Right inset for the end time's remaining share of the day, mirrored
                            // in right-to-left mode.
                            if (drawingEnd1) {
                                DateTime endTime = rightToLeft ? start : end;
                                deltaRight = (int)(activityEndRectangle.Width * (endTime.Date.AddDays(1) - endTime).Ticks / CalendarView.OneDay);
                                if (rightToLeft) {
                                    deltaRight = activityEndRectangle.Width - deltaRight;
                                }
                                arect1.Width -= deltaRight + this.horizontalTaskMargin;
                            }
                            // Kept at least 1 pixel wide, so very short or clipped bars can still
                            // be drawn and hit.
                            arect1.Width = Math.Max(1, arect1.Width);
                            // A callback returning false stops the walk, and that segment's
                            // activity is returned.
                            if (!callback(ad, arect, arect1, drawingStart1, drawingEnd1)) {
                                return activity;
                            }
                        }
                        if (currentEndWeekIndex == cellEnd) {
                            break;
                        }
                        currentIndex = currentEndWeekIndex + 1;                        
                    }                   
                }
            }
            return null;
        }
        /// <summary>
        /// Gets or sets whether weekend is displayed in one single column.
        /// </sumarry>
        [DefaultValue(false), DescriptionAttribute("Indicates whether the weekend is displayed in one single column."), Category("Layout"), Localizable(true)]
        public bool CompactWeekEnd {
            get {
                return this.GetFlag(FlagCompactWeekEnd);
            }
            set {
                if (this.CompactWeekEnd != value) {
                    // Switching modes changes FirstDisplayedDay, column count and cell geometry.
                    // The scroll range and cell cache are then refreshed.
                    this.SetFlag(FlagCompactWeekEnd, value);
                    // Stores the snapped week start, now computed from the new first weekday, as
                    // the raw date. The old and new snapped values compared inside the setter are
                    // equal, so no FirstVisibleDateChanged is raised here.
                    this.FirstVisibleDate = this.FirstVisibleDate;
                    this.UpdateScroll();
                    this.InvalidateCellCache();
                    this.Invalidate();
                    this.OnCompactWeekEndChanged(EventArgs.Empty);
                }
            }
        }
        
        [Category("Property Changed"), DescriptionAttribute("Occurs when the CompactWeekEnd property is changed on the control.")]
        public event EventHandler CompactWeekEndChanged {
            add {
                this.Events.AddHandler(EventCompactWeekEndChanged, value);
            }
            remove {
                this.Events.RemoveHandler(EventCompactWeekEndChanged, value);
            }
        }

        protected virtual void OnCompactWeekEndChanged(EventArgs e) {
            this.FireEvent(EventCompactWeekEndChanged, e);
        }

        /// <summary>
        /// Draws one day cell. The background comes from the working-day calendar or from the
        /// month's parity. A header strip of FontHeight pixels is filled with CellHeaderColor, and
        /// the date text is aligned to the far side, mirrored in right-to-left mode. When the
        /// layout and cache are valid, it adds the overflow marker for days whose bars do not fit.
        /// </summary>
        void DrawCalendarCell(Graphics g, Rectangle rect, DateTime date, bool first, Brush fore) {
            bool rightToLeft = IsRightToLeft();
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Far;
            sf.FormatFlags = StringFormatFlags.NoWrap;
            if (rightToLeft) {
                sf.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
            }
            string s;
            // With the default "%d" format, the first visible day and each first of the month show
            // the full month name and the day, falling back to the abbreviated month when that is
            // wider than the cell.
            if ((first || date.Day == 1) && this.CellHeaderDateFormat == "%d") {
                s = date.ToString("MMMM d");
                if (g.MeasureString(s, Font).Width > rect.Width) {
                    s = date.ToString("MMM d");
                }
            }
            else {
                s = date.ToString(this.CellHeaderDateFormat);
            }
            Color c;
            // A non-working day takes precedence over month alternation; with no Calendar set,
            // every day counts as working.
            if (Calendar != null && !Calendar.IsWorkingDay(date)) {
                c = NonWorkingBackColor;
            }
            else {
                // Even-numbered months use AlternatingBackColor and odd months BackColor, so
                // adjacent months alternate.
                c = (date.Date.Month % 2 == 0) ? AlternatingBackColor : BackColor;
            }
            Rectangle backRect = rect;
            // One extra pixel each way covers the grid line positions at the right and bottom; the
            // cell clip limits the fill.
            backRect.Height = backRect.Height + 1;
            backRect.Width = backRect.Width + 1;
            Brush backgroundBrush = c.IsSystemColor ? SystemBrushes.FromSystemColor(c) : new SolidBrush(c);
            try {
                g.FillRectangle(backgroundBrush, backRect);
            }
            finally {
                if (!c.IsSystemColor) {
                    backgroundBrush.Dispose();
                }
            }
            // The header strip is FontHeight tall, while lane offsets use CellHeaderHeight
            // (FontHeight + 4).
            Brush b = new SolidBrush(CellHeaderColor);
            try {
                g.FillRectangle(b, rect.X, rect.Y, rect.Width, this.FontHeight);
            }
            finally {
                if (b != null) {
                    b.Dispose();
                }
            }
            g.DrawString(s, this.Font, fore, new RectangleF(rect.X, rect.Y, rect.Width, rect.Height), sf);
            // The marker needs positions, so it is drawn only with a valid layout and a valid cell
            // cache.
            if (GetFlag(FlagLayoutValid) && GetFlag(FlagCellCacheValid)) {
                Cell cell = GetCell(date);
                if (cell.tasks.Count != 0) {
                    // The list is sorted by lane, so the last entry has the lowest lane used on
                    // this day.
                    int lastRowIndex = ((ActivityData)cell.tasks[cell.tasks.Count - 1]).position;
                    // Overflow occurs when the body below the header cannot fit lanes 0 through
                    // last: (last + 1) × bar height + last × margin. For example, with a bar
                    // height of 15, a margin of 3 and last lane 4, that is 87; a 99-pixel row
                    // leaves 82, so the marker is shown.
                    if (rect.Height - this.CellHeaderHeight <= ((lastRowIndex + 1) * this.ActivityBarHeight) + (lastRowIndex * this.verticalTaskMargin))
                    {
                        int x = rect.X;
                        if (rightToLeft) {
                            x = rect.Right - OverflowImage.Width;
                        }
                        // Recolors the black pixels of the marker to ForeColor, so it matches the
                        // date text.
                        ColorMap colorMap = new ColorMap();
                        colorMap.OldColor = Color.Black;
                        colorMap.NewColor = this.ForeColor;
                        ImageAttributes imageAttributes = new ImageAttributes();
                        imageAttributes.SetRemapTable(new ColorMap[] { colorMap });
                        // The marker is centred vertically in the header strip, at the left edge
                        // or the right edge in right-to-left mode.
                        g.DrawImage(OverflowImage, new Rectangle(x, rect.Y + (this.FontHeight - OverflowImage.Height) / 2,
                            OverflowImage.Width, OverflowImage.Height), 0, 0, OverflowImage.Width, OverflowImage.Height, GraphicsUnit.Pixel, imageAttributes);
                    }
                }
            }
        }

        // size of cell header
        private int CellHeaderHeight {
            get {
                // Top space in a cell reserved for the date before the first lane: FontHeight + 4.
                return this.FontHeight + 4;
            }
        }

        // size of activity bar
        private int ActivityBarHeight {
            get {
                // Height of one bar: FontHeight + 2. A lane step adds verticalTaskMargin on top of
                // that.
                return this.FontHeight + 2;
            }
        }

        /// <summary>
        /// Gets or sets the row height.
        /// </sumarry>
        [DescriptionAttribute("The height of the rows."), Category("Layout"), Localizable(true)]
        public int RowHeight {
            get {
                return _rowHeight;
            }
            set {
                // Zero or negative values throw ArgumentException.
                if (value <= 0) {
                    throw new ArgumentException("value must be positive");
                }
                if (_rowHeight != value) {
                    // A taller row may fit more lanes, so layout is redone only if it was already
                    // stale or bars had been merged. A shorter row only changes RowCount, so only
                    // the cell cache is marked stale.
                    bool grow = value > _rowHeight;
                    _rowHeight = value;
                    if (grow) {
                        if (!this.GetFlag(FlagLayoutValid) || this.GetFlag(FlagNonLayoutedRows)) {
                            InvalidateLayout();
                        }
                    }
                    else {
                        InvalidateCellCache();
                    }
                    this.UpdateVerticalScroll();
                    this.Invalidate();
                    this.OnRowHeightChanged(EventArgs.Empty);
                }
            }
        }

        [Category("Property Changed"), DescriptionAttribute("Occurs when the RowHeight property is changed on the control.")]
        public event EventHandler RowHeightChanged {
            add {
                this.Events.AddHandler(EventRowHeightChanged, value);
            }
            remove {
                this.Events.RemoveHandler(EventRowHeightChanged, value);
            }
        }

        protected virtual void OnRowHeightChanged(EventArgs e) {
            this.FireEvent(EventRowHeightChanged, e);
        }

        private int DefaultRowHeight {
            get {
                int fh = DefaultFont.Height;
                // Header plus five lanes: (fh + 4) + 5 × (fh + 2 + 3). For example, fh = 13 gives
                // 17 + 5 × 18 = 107.
                return fh + 4 + 5 * (fh + 2 + verticalTaskMargin);
            }
        }

        private void ResetRowHeight() {
            RowHeight = DefaultRowHeight;
        }

        private bool ShouldSerializeRowHeight() {
            return RowHeight != DefaultRowHeight;
        }

        int LastColumnWidth {
            get {
                if (!AutoFit) {
                    return ColumnWidth;
                }
                // Under AutoFit, the last column takes the pixels left over from integer division.
                // For example, 600 pixels over 7 columns gives 85 each with 5 left over, so the
                // last column is 90.
                return ColumnWidth + ((this.ClientSize.Width - this.VScrollBarWidth) % ColumnCount);
            }
        }

        /// <summary>
        /// Gets or sets the calendar column width.
        /// </sumarry>
        [DefaultValue(100), DescriptionAttribute("The width of columns."), Category("Layout"), Localizable(true)]
        public int ColumnWidth {
            get {
                // Under AutoFit the width is the available width divided evenly, never below 0.
                // The stored value is ignored but kept for when AutoFit is turned off.
                if (AutoFit) {
                    return Math.Max((ClientSize.Width - VScrollBarWidth) / ColumnCount, 0);
                }
                return _columnWidth;
            }
            set {
                // Zero or negative widths throw ArgumentException; a changed width refreshes the
                // scroll range and repaints.
                if (value <= 0) {
                    throw new ArgumentException("column width must be positive");
                }
                if (value != _columnWidth) {
                    _columnWidth = value;
                    UpdateScroll();
                    Invalidate();
                    OnColumnWidthChanged(EventArgs.Empty);
                }
            }
        }

        [Category("Property Changed"), DescriptionAttribute("Occurs when the ColumnWidth property is changed on the control.")]
        public event EventHandler ColumnWidthChanged {
            add {
                this.Events.AddHandler(EventColumnWidthChanged, value);
            }
            remove {
                this.Events.RemoveHandler(EventColumnWidthChanged, value);
            }
        }

        protected virtual void OnColumnWidthChanged(EventArgs e) {
            this.FireEvent(EventColumnWidthChanged, e);
        }

        /// <summary>
        /// Supplies working and non-working days for cell backgrounds. Predefined calendars are not
        /// subscribed to; other calendars repaint the view when they change and clear this property
        /// when disposed.
        /// </summary>
        [DefaultValue(null), TypeConverter("ILOG.Views.Gantt.Windows.Forms.Design.CalendarReferenceConverter"), Description("The calendar defining the working and non-working times to display"), Category("Data")]
        public WorkCalendar Calendar {
            get {
                return _workCalendar;
            }
            set {
                if (value != _workCalendar) {
                    // Handlers are moved from the old calendar to the new one, so only the current
                    // calendar can trigger repaints.
                    if (_workCalendar != null && !_workCalendar.IsPredefinedCalendar) {
                        _workCalendar.Changed -= new EventHandler(OnWorkCalendarChanged);
                        _workCalendar.Disposed -= OnWorkCalendarDisposed;
                    }
                    _workCalendar = value;
                    if (_workCalendar != null && !_workCalendar.IsPredefinedCalendar) {
                        _workCalendar.Changed += new EventHandler(OnWorkCalendarChanged);
                        _workCalendar.Disposed += OnWorkCalendarDisposed;
                    }
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Runs when the calendar is disposed. It clears the reference, which also removes the
        /// handlers.
        /// </summary>
        void OnWorkCalendarDisposed(object sender, EventArgs e) {
            this.Calendar = null;
        }

        void OnWorkCalendarChanged(object sender, EventArgs e) {
            Invalidate();
        }

        private WorkCalendar _workCalendar;

        /// <summary>
        /// Gets or sets whether the sorting of activities in a day is done
        /// in ascending or descending order.
        /// </sumarry>
        [DefaultValue(true), Localizable(true), DescriptionAttribute("Indicates whether the sorting of activities in a day is done in ascending or descending order."), Category("Appearance")]
        public bool AscendingSort {
            get {
                return this.GetFlag(FlagAscendingSort);
            }
            set {
                // The direction is read by LayoutSorter, so lanes are recomputed.
                if (this.AscendingSort != value) {
                    this.SetFlag(FlagAscendingSort, value);
                    this.InvalidateLayout();
                    OnAscendingSortChanged(EventArgs.Empty);
                }
            }
        }

        [Category("Property Changed"), DescriptionAttribute("Occurs when the AscendingSort property is changed on the control.")]
        public event EventHandler AscendingSortChanged {
            add {
                this.Events.AddHandler(EventAscendingSortChanged, value);
            }
            remove {
                this.Events.RemoveHandler(EventAscendingSortChanged, value);
            }
        }

        protected virtual void OnAscendingSortChanged(EventArgs e) {
            this.FireEvent(EventAscendingSortChanged, e);
        }

        /// <summary>
        /// Gets or sets the name of the activity property used to sort the activities
        /// displayed in a day.
        /// The value can be the empty string, to avoid sorting.
        /// </sumarry>
        [DefaultValue(""), DescriptionAttribute("The name of an activity property used to sort the activities displayed in a day."), Category("Appearance"), Localizable(true)]
        public string SortBy {
            get {
                return _sortBy;
            }
            set {
                // Null is stored as empty. An empty SortBy orders lanes by discovery id alone.
                if (value == null) {
                    value = string.Empty;
                }
                if (value != _sortBy) {
                    _sortBy = value;
                    this.InvalidateLayout();
                    this.OnSortByChanged(EventArgs.Empty);
                }
            }
        }

        [Category("Property Changed"), DescriptionAttribute("Occurs when the SortBy property is changed on the control.")]
        public event EventHandler SortByChanged {
            add {
                this.Events.AddHandler(EventSortByChanged, value);
            }
            remove {
                this.Events.RemoveHandler(EventSortByChanged, value);
            }
        }

        protected virtual void OnSortByChanged(EventArgs e) {
            this.FireEvent(EventSortByChanged, e);
        }

        /// <summary>
        /// Marks the activity list stale. A new list is also re-sorted and laid out, so this
        /// invalidation covers every later stage.
        /// </summary>
        private void InvalidateActivityList() {
            SetFlag(FlagListOfActivitiesValid, false);
            this.InvalidateLayout();
        }

        /// <summary>
        /// Marks only the start-time order stale, plus everything after it.
        /// </summary>
        private void InvalidateActivityOrder() {
            SetFlag(FlagActivitySortValid, false);
            this.InvalidateLayout();
        }

        /// <summary>
        /// Marks the layout and cell cache stale. If a background thread exists, it is interrupted
        /// out of its sleep so it redoes the work.
        /// </summary>
        private void InvalidateLayout() {
            SetFlag(FlagLayoutValid, false);
            this.InvalidateCellCache();
            // Interrupting a thread that is not sleeping makes its next sleep throw immediately,
            // so a request made during a pass is still handled by another pass.
            if (_layoutThread != null) {
                _layoutThread.Interrupt();
            }
        }

        /// <summary>
        /// StartLayout and EndLayout raise LayoutStarted and LayoutDone; in background mode they
        /// are posted to the UI thread.
        /// </summary>
        private void StartLayout() {
            this.OnLayoutStarted(EventArgs.Empty);
        }

        private void EndLayout() {
            this.OnLayoutDone(EventArgs.Empty);
        }

        [Category("Appearance"), DescriptionAttribute("Occurs when the CalendarView starts the layout of activities.")]
        public event EventHandler LayoutStarted {
            add {
                this.Events.AddHandler(EventLayoutStarted, value);
            }
            remove {
                this.Events.RemoveHandler(EventLayoutStarted, value);
            }
        }

        [Category("Appearance"), DescriptionAttribute("Occurs when the CalendarView has finished the layout of activities.")]
        public event EventHandler LayoutDone {
            add {
                this.Events.AddHandler(EventLayoutDone, value);
            }
            remove {
                this.Events.RemoveHandler(EventLayoutDone, value);
            }
        }

        protected virtual void OnLayoutStarted(EventArgs e) {
            this.FireEvent(EventLayoutStarted, e);
        }

        protected virtual void OnLayoutDone(EventArgs e) {
            this.FireEvent(EventLayoutDone, e);
        }

        /// <summary>
        /// Inline layout, run from painting and hit testing. It redoes only the stale stages;
        /// ComputeActivitiesList sorts as well, so no separate sort is needed then. The start and
        /// done events are raised on every call, even when nothing was stale.
        /// </summary>
        private void SynchroneLayout() {
            this.StartLayout();
            // A fresh list is already sorted; otherwise only a stale order is re-sorted.
            if (!GetFlag(FlagListOfActivitiesValid)) {
                this.ComputeActivitiesList();
            }
            else {
                if (!this.GetFlag(FlagActivitySortValid)) {
                    this.SortActivities();
                }
            }
            if (!this.GetFlag(FlagLayoutValid)) {
                this.LayoutActivities();
            }
            this.EndLayout();
        }

        /// <summary>
        /// Background layout loop. Each pass redoes the stale stages, then posts a repaint and
        /// LayoutDone, then sleeps indefinitely. InvalidateLayout interrupts the sleep, which
        /// starts another pass. Dispose aborts the thread, which ends the loop.
        /// </summary>
        private void LayoutCallback() {
            for (; ; ) {
                try {
                    // UI work is posted with BeginInvoke and only once the window handle exists.
                    if (IsHandleCreated) {
                        BeginInvoke(new MethodInvoker(StartLayout));
                    }
                    if (!this.GetFlag(FlagListOfActivitiesValid)) {
                        this.ComputeActivitiesList();
                    }
                    else {
                        if (!this.GetFlag(FlagActivitySortValid)) {
                            this.SortActivities();
                        }
                    }
                    // If building the list failed, the flag stays clear and the loop starts a new
                    // pass immediately instead of sleeping.
                    if (this.GetFlag(FlagListOfActivitiesValid)) {
                        if (!this.GetFlag(FlagLayoutValid)) {
                            this.LayoutActivities();
                        }
                        if (IsHandleCreated) {
                            BeginInvoke(new MethodInvoker(this.Invalidate));
                        }
                        if (this.IsHandleCreated) {
                            BeginInvoke(new MethodInvoker(this.EndLayout));
                        }
                        // Sleeps until interrupted. The resulting ThreadInterruptedException is
                        // caught below and the loop goes round again.
                        Thread.Sleep(Timeout.Infinite);
                    }
                }
                catch (ThreadInterruptedException)
                {
                }
                catch (ThreadAbortException)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Gets or sets the reservation.
        /// The calendar will only display the activities that use this resource.
        /// </sumarry>
        [DefaultValue(null), DescriptionAttribute("A resource for which activities will be displayed."), Category("Data")]
        public IResource Resource {
            get {
                return _resource;
            }
            set {
                // A new filter changes which activities qualify, so the list is rebuilt.
                if (_resource != value) {
                    _resource = value;
                    this.InvalidateActivityList();
                    OnResourceChanged(EventArgs.Empty);
                }
            }
        }

        [Category("Property Changed"), DescriptionAttribute("Occurs when the Resource property is changed on the control.")]
        public event EventHandler ResourceChanged {
            add {
                this.Events.AddHandler(EventResourceChanged, value);
            }
            remove {
                this.Events.RemoveHandler(EventResourceChanged, value);
            }
        }

        protected virtual void OnResourceChanged(EventArgs e) {
            this.FireEvent(EventResourceChanged, e);
        }

        /// <summary>
        /// Rebuilds the displayed list by walking the model's top-level activities and their
        /// descendants depth first. Ids increase in discovery order, and the result is then sorted
        /// by start time. If enumeration throws InvalidOperationException, the list is emptied and
        /// left stale so a later pass retries.
        /// </summary>
        private void ComputeActivitiesList() {
            _displayedActivities = null;
            _tasksHash.Clear();
            try {
                System.Collections.ArrayList tasks = new ArrayList();
                if (this.GanttModel != null) {
                    int id = 0;
                    foreach (IActivity child in this.GanttModel.Activities) {
                        // Thread.Sleep(0) yields the rest of the time slice between items, so a
                        // large model does not monopolise the processor on the layout thread.
                        Thread.Sleep(0);
                        id = this.ComputeActivitiesList(child, id, tasks);
                    }
                }
                _displayedActivities = (ActivityData[])tasks.ToArray(typeof(ActivityData));
                SortActivities();
                this.SetFlag(FlagListOfActivitiesValid, true);
            }
            catch (System.InvalidOperationException) {
                // The array is left null and the map empty, so nothing stale from a partial walk
                // is used.
                _displayedActivities = null;
                _tasksHash.Clear();
                this.SetFlag(FlagListOfActivitiesValid, false);
            }
        }

        /// <summary>
        /// Adds the activity when it passes the Resource filter and a style accepts it, giving it
        /// the next id. Children are visited even when the parent is skipped. Returns the next free
        /// id.
        /// </summary>
        private int ComputeActivitiesList(IActivity activity, int id, System.Collections.ArrayList tasks) {
            if (ShouldDisplay(activity)) {
                CalendarViewBarStyle found = GetStyle(activity);
                if (found != null) {
                    ActivityData ad = new ActivityData(activity, found, id++);
                    tasks.Add(ad);
                    _tasksHash[activity] = ad;
                }
            }
            // Depth first: all descendants of an activity get ids before its next sibling.
            foreach (IActivity child in activity.ChildActivities) {
                Thread.Sleep(0);
                id = ComputeActivitiesList(child, id, tasks);
            }
            return id;
        }

        /// <summary>
        /// Sorts by start time and marks the order valid.
        /// </summary>
        void SortActivities() {
            MergeSort.Sort(_displayedActivities, new StartTimeComparer());
            this.SetFlag(FlagActivitySortValid, true);
        }

        /// <summary>
        /// Without a Resource every activity qualifies. Otherwise at least one of its reservations
        /// must use that resource, compared by reference.
        /// </summary>
        bool ShouldDisplay(IActivity activity) {
            IResource res = this.Resource;
            if (res == null) {
                return true;
            }
            foreach (IReservation r in activity.Reservations) {
                if (r.Resource == res) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Lane budget for layout: the lanes that fit in one row plus 2, and never fewer than 10.
        /// For example, a row of 107 pixels with an 18-pixel lane step fits 5, so 7, raised to 10.
        /// </summary>
        private int ComputeMaxLines() {
            int res = this.RowHeight / (ActivityBarHeight + this.verticalTaskMargin);
            res += 2; // If multiple activities overlap, they will share a row, so we should typically have more rows than this
            return Math.Max(res, 10); // at least 10 otherwise the preferred layout with compact=false can be bad
        }

        /// <summary>
        /// Gets or sets whether to compact the layout to show as much as possible.
        /// This is a <q>hint</q> for layout.
        /// When compact is true, each day can have more rows of activities, but more activities
        /// overlap.
        /// When it's false, more rows don't contain activities.
        /// </sumarry>
        [DefaultValue(false), DescriptionAttribute("Indicates if the layout of activities attempt to compact the activities so that more activities are visible."), Category("Appearance"), Localizable(true)]
        public bool CompactLayout {
            get {
                return this.GetFlag(FlagCompactLayout);
            }
            set {
                // The compact flag changes how lanes are chosen in LayoutActivities, so layout is
                // redone.
                if (this.CompactLayout != value) {
                    this.SetFlag(FlagCompactLayout, value);
                    this.InvalidateLayout();
                    this.OnCompactLayoutChanged(EventArgs.Empty);
                }
            }
        }

        [Category("Property Changed"), DescriptionAttribute("Occurs when the CompactLayout property is changed on the control.")]
        public event EventHandler CompactLayoutChanged {
            add {
                this.Events.AddHandler(EventCompactLayoutChanged, value);
            }
            remove {
                this.Events.RemoveHandler(EventCompactLayoutChanged, value);
            }
        }

        protected virtual void OnCompactLayoutChanged(EventArgs e) {
            this.FireEvent(EventCompactLayoutChanged, e);
        }

        /// <summary>
        /// Adjusts an interval for drawing and layout. A zero-length interval becomes its whole
        /// start day, from midnight to the last tick. With rounding, the interval grows to whole
        /// days. Without rounding, only an end at exactly midnight is pulled back one tick, so it
        /// stays in the previous day's cell.
        /// </summary>
        static DateTimeInterval RoundInterval(DateTimeInterval i, bool rounding)
        {
            DateTime start = i.Start;
            DateTime end = i.End;
            // Milestones would otherwise have no width; they are shown as a whole day.
            if (start == end)
            {
                start = start.Date;
                // One day of ticks less one is the last tick of the start day.
                end = start.AddTicks(OneDay - 1);
                return new DateTimeInterval(start, end);
            }
            else if (rounding)
            {
                // An end at midnight belongs to the previous day. For example, Monday 10:00 to
                // Wednesday 00:00 rounds to Monday 00:00 through Tuesday 23:59:59.9999999.
                if (end.Date == end)
                {
                    end = new DateTime(end.Ticks - 1);
                }
                return new DateTimeInterval(start.Date, end.Date.AddTicks(OneDay - 1));
            }
            // Only the midnight case is changed; any other interval is returned unchanged.
            if (end.Date == end)
            {
                end = new DateTime(end.Ticks - 1);
                return new DateTimeInterval(start, end);
            }
            return i;
        }

        /// <summary>
        /// Assigns each displayed activity a lane (its position) so bars in one lane never overlap
        /// in time. It works on a copy sorted by LayoutSorter (SortBy, then id), leaving
        /// _displayedActivities in start order for RecomputeCellCache. Each lane is a Row of
        /// sorted, non-overlapping rounded intervals.
        /// </summary>
        private void LayoutActivities() {
            this.SetFlag(FlagNonLayoutedRows, false);
            if (_displayedActivities != null && _displayedActivities.Length != 0) {
                int maxLines = ComputeMaxLines();
                ActivityData[] items = new ActivityData[_displayedActivities.Length];
                // made a copy to avoid side effects
                _displayedActivities.CopyTo(items, 0);
                // Layout order decides lane priority: earlier items claim lower lanes first.
                MergeSort.Sort(items, new LayoutSorter(this));
                int count = items.Length;
                Row[] rows = new Row[maxLines];
                int linesUsed = 0;
                for (int i = 0; i < count; i++) {
                    Thread.Sleep(0);
                    ActivityData ad = items[i];
                    IActivity activity = ad.activity;
                    DateTimeInterval interval = activity.TimeInterval;
                    interval = RoundInterval(interval, ad.style.BarRounding);
                    int index = -1;
                    int compactIndex = -1;
                    // Compact layout puts the activity in the first lane from the top with a free
                    // gap, or opens a new lane.
                    if (this.CompactLayout) {
                        compactIndex = linesUsed;
                        for (int rowIndex = 0; rowIndex < linesUsed; rowIndex++) {
                            Thread.Sleep(0);
                            Row row = rows[rowIndex];
                            if (row.CanInsert(interval, out index)) {
                                compactIndex = rowIndex;
                                break;
                            }
                        }
                    }
                    else {
                        // Non-compact layout scans from the highest lane down and takes the lane
                        // just below the highest one that conflicts. With no conflict it uses lane
                        // 0. This keeps later items under the earlier items they overlap and keeps
                        // lanes stable.
                        compactIndex = 0;
                        // for better stability of rows in non compact layout
                        int insertIndex = -1;
                        // insertIndex remembers the insertion point in the lowest-numbered free
                        // lane seen so far, which is the lane chosen when the scan stops.
                        for (int rowIndex = linesUsed-1; rowIndex>=0; rowIndex--) {
                            Thread.Sleep(0);
                            Row row = rows[rowIndex];
                            if (row.CanInsert(interval, out index)) {
                                insertIndex = index;
                            }
                            else {
                                compactIndex = rowIndex + 1;
                                index = insertIndex;
                                break;
                            }
                        }                    
                    }
                    bool merge = false;
                    Row currentRow;
                    // A new lane is needed when the chosen index equals the number of lanes
                    // already in use.
                    if (compactIndex == linesUsed) {
                        // At the lane budget, the item is merged into the last lane and
                        // FlagNonLayoutedRows is set, so a taller row or a font change lays out
                        // again.
                        if (linesUsed == maxLines) {
                            // problem, we reached the maximum number of rows, we merge to display
                            merge = true;
                            SetFlag(FlagNonLayoutedRows, true);
                            currentRow = rows[linesUsed - 1];
                        }
                        else {
                            // A new lane is empty, so Row.Add ignores the index.
                            index = 0; // not used
                            currentRow = new Row(this);
                            rows[linesUsed] = currentRow;
                            linesUsed++;
                        }
                    }
                    else {
                        currentRow = rows[compactIndex];
                    }
                    // Records the interval in the lane so later items see it as occupied, then
                    // stores the lane on the entry.
                    currentRow.Add(interval, index, merge);
                    ad.position = compactIndex;
                }
            }
            SetFlag(FlagLayoutValid, true);
        }

        /// <summary>
        /// Forwards a click made on a rendered image to the scroll bars. The point is made relative
        /// to the bar that contains it. A horizontal hit is replayed through the wrapper; a
        /// vertical hit is turned into a scroll action and applied by week.
        /// </summary>
        internal void OnImageClick(Point pt) {
            if (_hScrollBar != null && this.GetFlag(FlagHScrollBarVisible) && _hScrollBar.Bounds.Contains(pt)) {
                using (ScrollBarWrapper w = new ScrollBarWrapper(_hScrollBar)) {
                    pt.Offset(-_hScrollBar.Left, -_hScrollBar.Top);
                    w.OnClick(pt);
                }
                return;
            }
            if (_vScrollBar != null && _vScrollBar.Bounds.Contains(pt)) {
                using (ScrollBarWrapper w = new ScrollBarWrapper(_vScrollBar)) {
                    pt.Offset(-_vScrollBar.Left, -_vScrollBar.Top);
                    ScrollEventType type = w.HitTest(pt);
                    DoVerticalScroll(type);
                }
            }
        }

        /// <summary>
        /// Date under a point, ignoring whether the point was inside any cell.
        /// </summary>
        private DateTime GetDate(Point p) {
            bool valid;
            int row;
            return GetDate(p, out valid, out row);
        }

        /// <summary>
        /// Scans every cell for one containing p. The date is that day plus the fraction of the
        /// cell width across to p, measured from the right in right-to-left mode. row is the lane
        /// under p below the day header, or −1 in the header. For example, 25 pixels into a
        /// 100-pixel cell gives 06:00. Outside every cell, valid is false and FirstVisibleDate is
        /// returned.
        /// </summary>
        private DateTime GetDate(Point p, out bool valid, out int row) {
            row = -1;
            valid = true;
            DateTime date = FirstVisibleDate;
            for (int i = 0; i < RowCount * 7; i++) {
                Rectangle rc = GetCellRectangle(i);
                if (rc.Contains(p)) {
                    long ticks;
                    // In right-to-left mode the day runs from the right edge to the left edge of
                    // the cell.
                    if (IsRightToLeft()) {
                        ticks = (long)((double)(rc.Right - p.X) / rc.Width * OneDay);
                    }
                    else {
                        ticks = (long)((double)(p.X - rc.X) / rc.Width * OneDay);
                    }
                    date = FirstVisibleDate.AddDays(i).AddTicks(ticks);
                    // Lane index from the distance below the day header, in steps of bar height
                    // plus margin.
                    int dy = p.Y - rc.Y - CellHeaderHeight;
                    if (dy >= 0) {
                        row = dy / (ActivityBarHeight + verticalTaskMargin);
                    }
                    return date;
                }
            }
            valid = false;
            return date;
        }

        /// <summary>
        /// One layout lane: the intervals it holds, kept sorted by start. Outside the merge case
        /// they never overlap. Compare orders by start, so BinarySearch can find insertion points.
        /// </summary>
        sealed class Row : IComparer {
            CalendarView cal;

            public Row(CalendarView cal) {
                this.cal = cal;
            }
            /// <summary>
            /// Sorted list of DateTimeInterval values already placed in this lane.
            /// </summary>
            public ArrayList tasks = new ArrayList();

            // precomputation to avoid iteration
            public void Add(DateTimeInterval act, int insertIndex, bool merge) {
                // Normally inserts at the index found by CanInsert. In merge mode it joins the new
                // interval with neighbours it overlaps, so the lane stays a sorted list of
                // separate spans. An interval already fully contained is dropped.
                if (tasks.Count == 0) {
                    tasks.Add(act);
                }
                else if (!merge) {
                    tasks.Insert(insertIndex, act);
                }
                else {
                    DateTimeInterval interval;
                    int startIndex, endIndex;
                    // A negative result is the bitwise complement of the insertion point, restored
                    // with ~.
                    int act_index = tasks.BinarySearch(act, this);
                    if (act_index < 0) {
                        // The interval just before the insertion point may cover or overlap the
                        // new one, so it is the candidate to extend.
                        act_index = ~act_index;
                        if (act_index != 0) {
                            DateTimeInterval interval1 = (DateTimeInterval)tasks[act_index - 1];
                            if (interval1.Contains(act)) {
                                return;
                            }
                            else if (interval1.Overlaps(act)) {
                                interval = new DateTimeInterval(interval1.Start, act.End);
                                startIndex = act_index - 1;
                            }
                            else {
                                interval = act;
                                startIndex = act_index;
                            }
                        }
                        else {
                            interval = act;
                            startIndex = 0;
                        }
                    } else {
                        DateTimeInterval interval1 = (DateTimeInterval)tasks[act_index];
                        if (interval1.Contains(act)) {
                            return;
                        }
                        else if (interval1.Overlaps(act)) {
                            // Same start found: the existing interval either contains the new one
                            // or is extended to its end.
                            interval = new DateTimeInterval(interval1.Start, act.End);
                            startIndex = act_index;
                        }
                        else {
                            interval = act;
                            startIndex = act_index + 1;
                        }
                        // The forward scan starts after the matched interval.
                        act_index++;
                    }
                    // Following intervals that overlap the growing span are absorbed one by one;
                    // the first interval that does not overlap ends the scan.
                    int j = act_index;
                    for (; j < tasks.Count; j++) {
                        DateTimeInterval tmp = (DateTimeInterval)tasks[j];
                        if (!tmp.Overlaps(interval)) {
                            break;
                        }
                        interval.Union(tmp);
                    }
                    endIndex = j;
                    //remove all activities from cell which are included on merging activity
                    tasks.RemoveRange(startIndex, endIndex - startIndex);
                    // The absorbed range [startIndex, j) is replaced by the single merged span.
                    tasks.Insert(startIndex, interval);
                }
            }
            
            /// <summary>
            /// Finds where an interval would go and whether it fits. An empty lane accepts it at 0.
            /// A start equal to an existing start is rejected. Otherwise it fits when it ends at or
            /// before the next start and starts at or after the previous end; touching ends are
            /// allowed. For example, with [9–11] and [14–16], 11–14 fits at index 1, while 10–12
            /// does not.
            /// </summary>
            public bool CanInsert(DateTimeInterval interval, out int insertIndex) {
                insertIndex = 0;
                if (tasks.Count == 0)
                    return true;
                // BinarySearch compares starts only, through this Row's Compare.
                int index = tasks.BinarySearch(interval, this);
                if (index < 0) {
                    index = ~index;
                    // index == Count means there is no following interval to collide with.
                    if (index == tasks.Count || interval.End <= ((DateTimeInterval)tasks[index]).Start) {
                        if (index == 0 || interval.Start >= ((DateTimeInterval)tasks[index - 1]).End) {
                            insertIndex = index;
                            return true;
                        }
                    }

                }
                return false;
            }
            /// <summary>
            /// Compares two intervals by start time; end times play no part.
            /// </summary>
            public int Compare(Object x, Object y) {
                DateTimeInterval dt1 = (DateTimeInterval)x;
                DateTime t1 = dt1.Start;
                return t1.CompareTo(((DateTimeInterval)y).Start);
            }
        }

        sealed class LayoutSorter : IComparer {
            PropertyDescriptor sortProp;
            CalendarView calendar;
            bool sortPropset;
            bool ascending;
            /// <summary>
            /// Reads AscendingSort once, so one sort uses a single direction throughout.
            /// </summary>
            public LayoutSorter(CalendarView cal) {
                calendar = cal;
                ascending = cal.AscendingSort;
            }
            /// <summary>
            /// Orders by the SortBy property and falls back to id, the depth-first discovery order.
            /// The property descriptor is looked up once, from the first compared activity. Values
            /// of different types, or a non-IComparable value, throw; null values sort before others.
            /// </summary>
            public int Compare(Object x, Object y) {
                ActivityData xad = (ActivityData)x;
                ActivityData yad = (ActivityData)y;

                {
                  // cache sort property to improve performances
                    if (!sortPropset) {
                        if (calendar.SortBy.Length != 0) {
                            sortProp = TypeDescriptor.GetProperties(xad.activity)[calendar.SortBy];
                        }
                        sortPropset = true;
                    }
                    if (sortProp != null) {
                        object xval = sortProp.GetValue(xad.activity);
                        object yval = sortProp.GetValue(yad.activity);
                        if (xval == null || yval == null) {
                            int rn = (xval == null) ? ((yval == null) ? 0 : -1) : 1;
                            if (rn == 0) {
                                return xad.id.CompareTo(yad.id);
                            }
                            return ascending ? rn : -rn;
                        }
                        if (xval is IComparable && yval.GetType() == xval.GetType()) {
                            int r = ((IComparable)xval).CompareTo(yval);
                            // Equal values fall back to ascending id whatever the direction, so
                            // ties keep discovery order.
                            if (r == 0) {
                                return xad.id.CompareTo(yad.id);
                            }
                            else {
                                return ascending ? r : -r;
                            }
                        }
                        else {
                            throw new InvalidCastException("Cannot compare objects of different types !");
                        }
                    }
                    else {
                        // Without a sort property, items are ordered purely by id, and descending
                        // reverses even the discovery order.
                        int r = xad.id.CompareTo(yad.id);
                        return ascending ? r : -r;
                    }
                }
            }
        }

        /// <summary>
        /// Per-activity display record. position is the lane from LayoutActivities, id the
        /// depth-first discovery order from ComputeActivitiesList, and style the matched bar style,
        /// which OnActivityPropertyChanged may replace in place.
        /// </summary>
        internal class ActivityData {
            /// <summary>
            /// Lane index; it is 0 until LayoutActivities assigns it.
            /// </summary>
            internal int position;
            internal IActivity activity;
            internal CalendarViewBarStyle style;
            internal int id;

            internal ActivityData(IActivity a, CalendarViewBarStyle s, int i) {
                activity = a;
                style = s;
                id = i;
            }
        }

        /// <summary>
        /// Performs the hit test for this calendar view.
        /// </sumarry>
        /// <param name="point">The point in this calendar view coordinates.</param>
        /// <returns>A HitTestInfo that informs of the hit test type.</returns>
        public CalendarView.HitTestInfo HitTest(Point point) {
            // Runs inline layout first when there is no background thread, so bars are tested
            // against current positions.
            if (IsSynchroneLayout()) {
                SynchroneLayout();
            }
            HitTestInfo hti;
            hti = new HitTestInfo();
            hti.type = HitTestType.None;
            if (!this.ClientRectangle.Contains(point)) {
                return hti;
            }
            // Points in the header strip are tested against column boundaries only.
            if (point.Y < this.ColumnHeaderHeight) {
                // check the header
                hti.type = HitTestType.ColumnHeader;
                // Headers are tested in scrolled coordinates, so the offset is added before
                // dividing.
                point.X += _horizontalOffset;
                // Everything past the start of the last column maps to the last column, which may
                // be wider under AutoFit.
                hti.column = point.X < (this.ColumnCount - 1) * ColumnWidth ? point.X / ColumnWidth : ColumnCount - 1;
                int p = 0;
                // Any point within 2 pixels of a column boundary, the left edge included, counts
                // as a column resize grip.
                for (int i = 0; i <= this.ColumnCount; i++) {
                    if (Math.Abs(point.X - p) <= 2) {
                        hti.type = HitTestType.ColumnResize;
                        return hti;
                    }
                    p += (i == ColumnCount - 1) ? LastColumnWidth : this.ColumnWidth;
                }
                return hti;
            }
            // Outside the cells area, for example over a scroll bar, the result stays None.
            Rectangle r = GetDrawingRect();
            if (!r.Contains(point)) {
                return hti;
            }
            // check activities
            if (this.GetFlag(FlagLayoutValid)) {
                // The cache is rebuilt if needed; the first bar segment containing the point wins.
                this.ValidateCellCache();
                HitTestActivitiesHandler htaHandler = new HitTestActivitiesHandler(point, this);
                IActivity activity = this.IterateActivities(new IterateActivityCallback(htaHandler.HitTestActivity));
                if (activity != null) {
                    hti.type = HitTestType.Activity;
                    hti.activity = activity;
                    hti.date = this.GetDate(point);
                    hti.clickAtEnd = htaHandler.ClickAtEnd;
                    return hti;
                }
            }
            // check day rectangles
            for (int i = 0; i < this.RowCount * 7; i++) {
                // Day cells are tested only when no bar was hit.
                Rectangle rc = GetCellRectangle(i);
                if (rc.Contains(point)) {
                    hti.type = HitTestType.Day;
                    hti.date = FirstVisibleDate.AddDays(i);
                    hti.column = i % 7;
                    // In compact mode Sunday reports column 5, the shared last column.
                    hti.column = this.CompactWeekEnd && hti.column == 6 ? 5 : hti.column;
                    int j = i / 7;
                    // Row resize grips are within 2 pixels of a row's top border (not in the first
                    // row) or of its bottom border, except along the inner edge between the two
                    // weekend halves in compact mode.
                    if (j != 0 && ((!this.CompactWeekEnd || (i % 7 != 6)) && point.Y - rc.Y <= 2) || ((!this.CompactWeekEnd || (i % 7 != 5)) && rc.Bottom - point.Y <= 2)) {
                        hti.type = HitTestType.RowResize;
                    }
                    else if (hti.column != 0 && point.X - rc.X <= 2
                        || rc.Right - point.X <= 2) {
                        // Column resize grips are within 2 pixels of a cell's left edge (not in
                        // column 0) or its right edge.
                        hti.type = HitTestType.ColumnResize;
                    }
                    else if (point.Y < rc.Y + this.CellHeaderHeight) {
                        // The header band of a day is CellHeaderHeight tall, as used for lane
                        // offsets.
                        hti.type = HitTestType.DayHeader;
                    }
                    return hti;
                }
            }
            return hti;
        }

            /// <summary>
            /// The type of hit test for a hit test result.
            /// </sumarry>
        public enum HitTestType {
            /// <summary>
            /// Specifies that the hit test occurred in the header of a column.
            /// </sumarry>
            ColumnHeader,
            /// <summary>
            /// Specifies that the hit test occurred in the resize area of a column.
            /// </sumarry>
            ColumnResize,
            /// <summary>
            /// Specifies that the hit test occurred in the resize area of a row.
            /// </sumarry>
            RowResize,
            /// <summary>
            /// Specifies that the hit test occurred in a day.
            /// </sumarry>
            Day,
            /// <summary>
            /// Specifies that the hit test occurred in an activity.
            /// </sumarry>
            Activity,
            /// <summary>
            /// Specifies that the hit test occurred in the header of a day.
            /// </sumarry>
            DayHeader,
            /// <summary>
            /// Specifies that the hit test did not occur in any part of the calendar.
            /// </sumarry>
            None
        }

        /// <summary>
        /// Informs the result of a hit test.
        /// </sumarry>
        public struct HitTestInfo {
            /// <summary>
            /// column and clickAtEnd are internal only; OnMouseMove reads clickAtEnd to choose
            /// between the move and resize cursors.
            /// </summary>
            internal int column;
            internal HitTestType type;
            internal IActivity activity;
            internal DateTime date;
            internal bool clickAtEnd;

            /// <summary>
            /// Gets the hit test date.
            /// This is the date that correspond to the location of the hit test in the coordinates space.
            /// </sumarry>
            public DateTime Date {
                get {
                    return this.date;
                }
            }

            /// <summary>
            /// Gets the hit test type.
            /// This is the kind of object that has been hit in the calendar view.
            /// </sumarry>
            public HitTestType Type {
                get {
                    return this.type;
                }
            }

            /// <summary>
            /// Gets the activity that has been hit in the calendar view.
            /// </sumarry>
            public IActivity Activity {
                get {
                    return this.activity;
                }
            }

            /// <summary>
            /// Returns a string that represents this HiTestInfo.
            /// </sumarry>
            public override string ToString() {
                // A miss prints only its type; hits also print the date and column.
                if (type == HitTestType.None) {
                    return type.ToString();
                }
                return "type: " + type + " date:" + date + " column:" + column;
            }
        }

        /// <summary>
        /// Bars touching one visible day, sorted by lane after RecomputeCellCache.
        /// </summary>
        internal sealed class Cell {
            public ArrayList tasks;
            public Cell() {
                tasks = new ArrayList();
            }
        }

        /// <summary>
        /// Hit-test callback for IterateActivities. It stops at the first bar segment containing
        /// the point and records whether the point is on the bar's end grip.
        /// </summary>
        internal class HitTestActivitiesHandler {
            private Point _point;
            private bool _rightToLeft;
            private bool _clickAtEnd = false;

            public HitTestActivitiesHandler(Point point, CalendarView calendar) {
                _point = point;
                _rightToLeft = calendar.IsRightToLeft();
            }

            public bool ClickAtEnd {
                get {
                    return _clickAtEnd;
                }
            }

            /// <summary>
            /// Returns false, which stops the walk, when both the segment span and the bar contain
            /// the point. ClickAtEnd is set from the drawingEnd flag and from whether the point is
            /// within 3 pixels of the bar's right edge, or its left edge in right-to-left mode.
            /// </summary>
            public bool HitTestActivity(ActivityData ad, Rectangle cellRect, Rectangle activityRect, bool drawingStart, bool drawingEnd) {
                if (cellRect.Contains(_point) && activityRect.Contains(_point)) {
                    if (_rightToLeft) {
                        _clickAtEnd = drawingEnd &&
                            (Math.Abs(activityRect.X - _point.X) <= 3);
                    }
                    else {
                        _clickAtEnd = drawingEnd &&
                            (Math.Abs(activityRect.Right - _point.X) <= 3);
                    }
                    return false;
                }
                return true;
            }
        }

        #region Snapping

        /// <summary>
        /// Snapping unit for dragged times; the default is one hour.
        /// </summary>
        [DefaultValue(TimeUnit.Hour), DescriptionAttribute("The time unit used for snapping date and time values."), Category("Behavior")]
        public TimeUnit SnapUnit {
            get {
                return _snapUnit;
            }
            // Always replaces SnapController with a one-unit iterator, so a custom controller must
            // be set after SnapUnit to survive.
            set {
                _snapUnit = value;
                _snapController = new DefaultTimeIterator(_snapUnit, 1);
            }
        }

        /// <summary>
        /// Replaceable snapping strategy; null disables snapping in SnapTime.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public ITimeIterator SnapController {
            get {
                return _snapController;
            }
            set {
                _snapController = value;
            }
        }

        /// <summary>
        /// Rounds to the nearer neighbouring boundary reported by the iterator, with ties going to
        /// the later one. For example, with hours, 10:20 snaps to 10:00 and 10:30 to 11:00.
        /// </summary>
        protected virtual DateTime SnapTime(DateTime time) {
            if (_snapController != null) {
                DateTime previous = _snapController.GetPreviousTime(time);
                DateTime next = _snapController.GetNextTime(time);
                TimeSpan toPrevious = time - previous;
                TimeSpan toNext = next - time;
                // Strict less-than sends an exact midpoint to the next boundary.
                time = toPrevious < toNext ? previous : next;
            }
            return time;
        }

        #endregion

        #region Move and Resize

        /// <summary>
        /// Draws the column resize guide as a reversible line across the control height, above the
        /// horizontal bar. Drawing the same line twice erases it, so movement draws at the old
        /// position and then the new one. Update() first flushes pending paints, which would
        /// otherwise wipe or double the line.
        /// </summary>
        private void ColumnResizeDrawLine() {
            this.Update();
            ControlPaint.DrawReversibleLine(PointToScreen(new Point(_resizeColumnPos, 0)),
                PointToScreen(new Point(_resizeColumnPos, this.ClientSize.Height - HScrollBarHeight)), Color.Black);
        }

        private void RowResizeDrawLine() {
            this.Update();
            ControlPaint.DrawReversibleLine(PointToScreen(new Point(0, _resizeRowPos)),
                PointToScreen(new Point(this.ClientSize.Width - VScrollBarWidth, _resizeRowPos)), Color.Black);
        }

        /// <summary>
        /// Column resizing starts only without AutoFit and only with the left button; the guide is
        /// drawn immediately.
        /// </summary>
        private void ResizingColumnMouseDown(MouseEventArgs e) {
            if (!this.AutoFit) {
                if (e.Button == MouseButtons.Left) {
                    this.SetFlag(FlagResizingColumn, true);
                    _resizeColumnPos = e.X;
                    ColumnResizeDrawLine();
                }
            }
        }

        /// <summary>
        /// Moves the guide while keeping the new width at least 10 pixels. Left to right, the width
        /// is w + pos − downX; for example, w = 100 and a press at 300 need pos ≥ 210. Right to
        /// left, the width is w − pos + downX. The guide also stays within the client area plus 2
        /// pixels.
        /// </summary>
        private void ResizingColumnMouseMove(MouseEventArgs e) {
            ColumnResizeDrawLine();
            _resizeColumnPos = e.X;
            int w = ColumnWidth;
            if (IsRightToLeft()) {
                _resizeColumnPos = Math.Min(_resizeColumnPos, this.ClientSize.Width + 2);
                // Right to left, moving the pointer left widens the column, so the minimum is
                // mirrored.
                if (w - _resizeColumnPos + _lastMouseDown.X < 10) {
                    _resizeColumnPos = _lastMouseDown.X + w - 10;
                }
            }
            else {
                _resizeColumnPos = Math.Max(_resizeColumnPos, 2);
                if (w - _lastMouseDown.X + _resizeColumnPos < 10) {
                    _resizeColumnPos = 10 + _lastMouseDown.X - w;
                }
            }
            ColumnResizeDrawLine();
        }

        /// <summary>
        /// Erases the guide and applies the dragged change, with a width of at least 4 pixels;
        /// assigning ColumnWidth refreshes scrolling and repaints.
        /// </summary>
        private void ResizingColumnMouseUp(MouseEventArgs e) {
            if (this.GetFlag(FlagResizingColumn)) {
                ColumnResizeDrawLine();
                SetFlag(FlagResizingColumn, false);
                int w;
                if (IsRightToLeft()) {
                    w = Math.Max(4, ColumnWidth - _resizeColumnPos + _lastMouseDown.X);
                }
                else {
                    w = Math.Max(4, ColumnWidth + _resizeColumnPos - _lastMouseDown.X);
                }
                ColumnWidth = w;
            }
        }

        /// <summary>
        /// Row resizing starts only with the left button; the guide is drawn immediately.
        /// </summary>
        private void ResizingRowMouseDown(MouseEventArgs e) {
            if (e.Button == MouseButtons.Left) {
                this.SetFlag(FlagResizingRow, true);
                _resizeRowPos = e.Y;
                RowResizeDrawLine();
            }
        }

        /// <summary>
        /// Moves the row guide, keeping it 3 pixels above the horizontal bar. The resulting height
        /// stays between FontHeight + 10 and the visible cell area. For example, RowHeight 100, a
        /// press at 250 and FontHeight 13 keep the guide at 173 or below.
        /// </summary>
        private void ResizingRowMouseMove(MouseEventArgs e) {
            RowResizeDrawLine();
            _resizeRowPos = Math.Min(e.Y, this.ClientSize.Height - this.HScrollBarHeight - 3);
            // Lower bound: the row keeps room for a date and a little more.
            if (RowHeight + _resizeRowPos - _lastMouseDown.Y < this.FontHeight + 10) {
                _resizeRowPos = this.FontHeight + 10 + _lastMouseDown.Y - RowHeight;
            }
            // Upper bound: one row can be no taller than the area between the header and the
            // horizontal bar.
            if (RowHeight + _resizeRowPos - _lastMouseDown.Y > this.ClientSize.Height - ColumnHeaderHeight - HScrollBarHeight - 3) { // no more visible area
                _resizeRowPos = this.ClientSize.Height - ColumnHeaderHeight - HScrollBarHeight - 3 + _lastMouseDown.Y - RowHeight;
            }
            RowResizeDrawLine();
        }

        /// <summary>
        /// Erases the guide and applies the new height, at least 4 pixels and at most the visible
        /// cell area.
        /// </summary>
        private void ResizingRowMouseUp(MouseEventArgs e) {
            if (this.GetFlag(FlagResizingRow)) {
                RowResizeDrawLine();
                SetFlag(FlagResizingRow, false);
                int h = Math.Max(4, RowHeight + _resizeRowPos - _lastMouseDown.Y);
                h = Math.Min(h, this.ClientSize.Height - HScrollBarHeight - ColumnHeaderHeight);
                RowHeight = h;
            }
        }

        /// <summary>
        /// Gets or sets whether the user can edit time intervals of activities
        /// with the mouse.
        /// </property>
        [DefaultValue(true), DescriptionAttribute("Indicates whether the user can modify the start time, end time of the displayed activities with the mouse pointer."), Category("Behavior")]
        public bool CanEditActivities {
            get {
                return this.GetFlag(FlagCanEditActivities);
            }
            set {
                if (value != this.CanEditActivities) {
                    this.SetFlag(FlagCanEditActivities, value);
                    OnCanEditActivitiesChanged(EventArgs.Empty);
                }
            }
        }

        [Category("Property Changed"), DescriptionAttribute("Occurs when the CanEditActivities property is changed on the control.")]
        public event EventHandler CanEditActivitiesChanged {
            add {
                this.Events.AddHandler(EventCanEditActivitiesChanged, value);
            }
            remove {
                this.Events.RemoveHandler(EventCanEditActivitiesChanged, value);
            }
        }

        protected virtual void OnCanEditActivitiesChanged(EventArgs e) {
            this.FireEvent(EventCanEditActivitiesChanged, e);
        }

        /// <summary>
        /// Event which occurs when the user interactively changes  the time interval
        /// of an activity with the mouse.
        /// </sumarry>
        [Category("Behavior"), DescriptionAttribute("Event fired before the time interval of an activity is changed using the mouse pointer.")]
        public event BeforeEditActivityEventHandler BeforeEditActivity {
            // The handlers live in a private delegate field, and add and remove are synchronized
            // on this instance.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _beforeEditActivity += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _beforeEditActivity -= value;
            }
        }

        private BeforeEditActivityEventHandler _beforeEditActivity;

        /// <summary>
        /// Raised when a move or resize is dropped, before the change is applied; handlers may
        /// cancel it or change NewTimeInterval.
        /// </summary>
        protected virtual void OnBeforeEditActivity(BeforeEditActivityEventArgs e) {
            if (_beforeEditActivity != null) {
                _beforeEditActivity(this, e);
            }
        }

        /// <summary>
        /// Computes the final interval of an edit. For a move, the dragged start is used and the
        /// duration kept. For a resize (ToProperty), the start is kept and the dragged end used,
        /// and a drag before the pivot gives a zero-length interval there. When the bar was drawn
        /// rounded to whole days, the dragged date is combined with the activity's original time of
        /// day before snapping. For example, a 09:30 start dropped on Thursday becomes Thursday
        /// 09:30, which snaps to 10:00 by hour.
        /// </summary>
        private DateTimeInterval GetEditionInterval(ActivityBarStyle.EditAction action) {
            if (action == ActivityBarStyle.EditAction.Move) {
                DateTime start = _interactionInterval.Start;
                // The time of day comes from the activity, because a rounded bar shows only whole
                // days.
                if (_interactionActivityRounded) {
                    DateTime time = _interactionActivity.StartTime;
                    start = start.Date.AddTicks(time.Ticks - time.Date.Ticks);
                }
                start = SnapTime(start);
                return new DateTimeInterval(start,
                    _interactionActivity.Duration);
            } else {
                // don't allow negative duration.
                if (_interactionInterval.Start < _pivotDate) {
                    // Keeps the result from having a negative duration.
                    return new DateTimeInterval(_pivotDate, TimeSpan.Zero);
                }
                // The end keeps the activity's original time of day when the bar was rounded, and
                // is then snapped.
                DateTime end = _interactionInterval.End;
                if (_interactionActivityRounded) {
                    DateTime time = _interactionActivity.EndTime;
                    end = end.Date.AddTicks(time.Ticks - time.Date.Ticks);
                }
                end = SnapTime(end);
                return new DateTimeInterval(_interactionActivity.StartTime, end);
            }
        }

        /// <summary>
        /// Auto-scroll timers exist only while the pointer is outside the view during a drag; the
        /// Stop methods dispose them.
        /// </summary>
        ScrollUpDownTimer _autoVScrollTimer;
        ScrollRightLeftTimer _autoHScrollTimer;

        /// <summary>
        /// Creates a 250 ms timer on first use; later calls only change its direction. Each tick
        /// scrolls one week.
        /// </summary>
        private void StartVerticalAutoScroll(bool up) {
            if (_autoVScrollTimer == null) {
                _autoVScrollTimer = new ScrollUpDownTimer(this);
                _autoVScrollTimer.up = up;
                _autoVScrollTimer.Interval = 250;
                _autoVScrollTimer.Start();
            }
            else {
                _autoVScrollTimer.up = up;
            }
        }

        /// <summary>
        /// Stops and disposes the timer, so the next drag outside the view creates a new one.
        /// </summary>
        private void StopVerticalAutoScroll() {
            if (_autoVScrollTimer != null) {
                _autoVScrollTimer.Stop();
                _autoVScrollTimer.Dispose();
                _autoVScrollTimer = null;
            }
        }

        /// <summary>
        /// Creates a 250 ms timer on first use; later calls only change its direction. Each tick
        /// scrolls one column width.
        /// </summary>
        private void StartHorizontalAutoScroll(bool right) {
            if (_autoHScrollTimer == null) {
                _autoHScrollTimer = new ScrollRightLeftTimer(this);
                _autoHScrollTimer.right = right;
                _autoHScrollTimer.Interval = 250;
                _autoHScrollTimer.Start();
            }
            else {
                _autoHScrollTimer.right = right;
            }
        }

        private void StopHorizontalAutoScroll() {
            if (_autoHScrollTimer != null) {
                _autoHScrollTimer.Stop();
                _autoHScrollTimer.Dispose();
                _autoHScrollTimer = null;
            }
        }

        /// <summary>
        /// Tracks a move or resize drag. Auto-scrolling starts when the pointer leaves the cell
        /// area vertically or horizontally. The interval changes by the date difference since the
        /// previous move, so the grab offset within the bar is kept. A point outside every cell
        /// shows the No cursor and changes nothing.
        /// </summary>
        private void MovingActivityMouseMove(MouseEventArgs e) {
            Point p = new Point(e.X, e.Y);
            // Above the cells scrolls to earlier weeks; below the client area scrolls to later
            // ones.
            if (p.Y < ColumnHeaderHeight || p.Y > this.ClientRectangle.Height) {
                StartVerticalAutoScroll(p.Y < ColumnHeaderHeight);
            }
            else {
                StopVerticalAutoScroll();
            }
            // The flag is true when the offset should grow: past the right edge in left-to-right
            // mode, past the left edge in right-to-left mode.
            if (p.X < 0 || p.X > this.ClientRectangle.Width - this.VScrollBarWidth) {
                StartHorizontalAutoScroll(IsRightToLeft() ? p.X < 0 : p.X > this.ClientRectangle.Width - this.VScrollBarWidth);
            }
            else {
                StopHorizontalAutoScroll();
            }
            int newRow;
            bool valid;
            // Maps the pointer to a date and lane; valid is false outside every cell.
            DateTime d = this.GetDate(p, out valid, out newRow);
            ActivityBarStyle.EditAction action =
                GetFlag(FlagChangingEndTime) ?
                ActivityBarStyle.EditAction.ToProperty : ActivityBarStyle.EditAction.Move;
            if (valid) {
                this.SetTemporaryCursor(action == ActivityBarStyle.EditAction.ToProperty ? ResizeCursor : MoveCursor);
                // While moving, the outline follows the lane under the pointer; in the header, or
                // while resizing, it stays on the starting lane.
                if (newRow != -1 && !GetFlag(FlagChangingEndTime)) {
                    _interactionRow = newRow;
                } else {
                    _interactionRow = _interactionInitialRow;
                }
                // Resizing moves the end by the pointer delta. If the end passes the pivot (the
                // fixed start), the interval flips to [newTime, pivot] and the reference resets to
                // the pivot.
                if (action == ActivityBarStyle.EditAction.ToProperty) {
                    DateTime newTime = _interactionInterval.End.AddTicks(d.Ticks - _lastMoveDate.Ticks);
                    if (newTime <= _pivotDate) {
                        _interactionInterval.SetInterval(newTime, _pivotDate);
                        _lastMoveDate = _pivotDate;
                    } else {
                        _interactionInterval.SetInterval(_pivotDate, newTime);
                        _lastMoveDate = d;
                    }
                } else {
                // Moving shifts the start by the pointer delta; the interval keeps its length.
                _interactionInterval.Start = _interactionInterval.Start.AddTicks(d.Ticks -
                    _lastMoveDate.Ticks);
                _lastMoveDate = d;
                }
                // The editing tooltip shows the interval that would be applied, including snapping
                // and rounding.
                EditingToolTip.Update(this, action,  GetEditionInterval(action));
                this.Invalidate();
            }
            else {
                // Outside the cells, the drag is left unchanged and the No cursor signals that no
                // drop is possible.
                this.SetTemporaryCursor(Cursors.No);
            }
        }

        /// <summary>
        /// Ends a move or resize drag. It stops auto-scrolling, hides the tooltip, restores the
        /// cursor and repaints without the outline. If the activity is still in the model, it
        /// raises BeforeEditActivity with the computed interval and, unless cancelled, applies the
        /// result when it differs from the current interval. The interaction state is cleared
        /// either way.
        /// </summary>
        private void MovingActivityMouseUp(MouseEventArgs e) {
            if (this.GetFlag(FlagEditingActivity)) {
                StopVerticalAutoScroll();
                StopHorizontalAutoScroll();
                EditingToolTip.HideToolTip(this);
                RestoreCursor();
                this.SetFlag(FlagEditingActivity, false);
                this.Invalidate();
                // Update() repaints right away, so the outline is gone before event handlers run.
                this.Update();
                // Activities removed from the model during the drag are not edited.
                if (this._interactionActivity.IsInModel) {
                    ActivityBarStyle.EditAction action =
                        GetFlag(FlagChangingEndTime) ?
                        ActivityBarStyle.EditAction.ToProperty :
                        ActivityBarStyle.EditAction.Move;
                    // The computed interval is passed twice to the event arguments; handlers may
                    // replace NewTimeInterval before it is applied.
                    BeforeEditActivityEventArgs args =
                        new BeforeEditActivityEventArgs(_interactionActivity, 
                        GetEditionInterval(action),
                        GetEditionInterval(action),
                        null,
                        action);
                    OnBeforeEditActivity(args);
                    if (!args.Cancel) {
                        if (args.NewTimeInterval != _interactionActivity.TimeInterval) {
                            // Scheduling activities are edited through their own properties: a
                            // move sets StartTime only, and a resize sets Duration.
                            if (this._interactionActivity is SchedulingActivity) {
                                SchedulingActivity sa = this._interactionActivity as SchedulingActivity;
                                if (action == ActivityBarStyle.EditAction.Move) {
                                    sa.StartTime = args.NewTimeInterval.Start;
                                } else {// ToProperty
                                    // The activity's own calendar is used when set, otherwise the
                                    // model's calendar.
                                    WorkCalendar cal = sa.Calendar;
                                    if (cal == null) {
                                        cal = sa.GanttModel.Calendar;
                                    }
                                    // The dragged span is converted to working time between its
                                    // start and end, so the duration counts working time only.
                                    TimeSpan durationFromTimeInterval = cal.WorkBetween(args.NewTimeInterval.Start, args.NewTimeInterval.End);
                                    sa.Duration = durationFromTimeInterval;
                                }
                            } else {
                                // Other activities get the new interval assigned directly.
                                _interactionActivity.TimeInterval = args.NewTimeInterval;
                            }
                        }
                    }
                }
                // Cleared last, because GetEditionInterval above reads the end-time flag.
                SetFlag(FlagChangingEndTime, false);
                _interactionActivity = null;
            }
        }

        /// <summary>
        /// Interaction state for drags. _interactionInterval is the dragged interval;
        /// _interactionActivityRounded tells whether its bar was drawn rounded; _interactionRow and
        /// _interactionInitialRow are the current and starting lanes; _lastMoveDate is the date
        /// under the pointer at the last move; _pivotDate is the fixed start during a resize.
        /// </summary>
        private DateTimeInterval _interactionInterval;
        private bool _interactionActivityRounded;
        private int _interactionRow;
        private int _interactionInitialRow;
        private IActivity _interactionActivity;
        private DateTime _lastMoveDate;
        private DateTime _pivotDate;
        #endregion

        #region Creation of activities

        /// <summary>
        /// Gets or sets whether the user can create activities with the mouse.
        /// </property>
        [DefaultValue(true), DescriptionAttribute("Indicates whether the user can create activities with the mouse pointer."), Category("Behavior")]
        public bool CanCreateActivities {
            // Enables creating activities by dragging across empty cells.
            get {
                return this.GetFlag(FlagCanCreateActivity);
            }
            set {
                if (value != this.CanCreateActivities) {
                    this.SetFlag(FlagCanCreateActivity, value);
                    OnCanCreateActivitiesChanged(EventArgs.Empty);
                }
            }
        }

        [DescriptionAttribute("Occurs when the CanCreateActivities property is changed on the control."), Category("Property Changed")]
        public event EventHandler CanCreateActivitiesChanged {
            add {
                this.Events.AddHandler(EventCanCreateActivityChanged, value);
            }
            remove {
                this.Events.RemoveHandler(EventCanCreateActivityChanged, value);
            }
        }

        protected virtual void OnCanCreateActivitiesChanged(EventArgs e) {
            this.FireEvent(EventCanCreateActivityChanged, e);
        }

        /// <summary>
        /// Dragged intervals shorter than 3 hours create nothing.
        /// </summary>
        private bool CanCreateActivity(DateTimeInterval interval) {
            return interval.Duration >= TimeSpan.FromHours(3);
        }

        /// <summary>
        /// Ends a creation drag. It cleans up auto-scrolling, the cursor and the tooltip, and
        /// clears the creating flag.
        /// </summary>
        private void CreatingActivityMouseUp(MouseEventArgs e) {
            if (GetFlag(FlagCreatingActivity)) {
                StopVerticalAutoScroll();
                StopHorizontalAutoScroll();
                RestoreCursor();
                EditingToolTip.HideToolTip(this);
                SetFlag(FlagCreatingActivity, false);
                // Only a drag that actually started an interval repaints and may create an
                // activity.
                if (GetFlag(FlagActivityCreationStarted)) {
                    this.Invalidate();
                    this.Update();
                    // The new activity gets the model, the dragged interval and the current
                    // Resource filter.
                    if (CanCreateActivity(_interactionInterval)) {
                        OnCreateActivity(new CreateActivityEventArgs(this.GanttModel, _interactionInterval, this.Resource));
                    }
                }
            }
        }

        /// <summary>
        /// Occurs when the user interactively create an activity with the mouse.
        /// </sumarry>
        [Category("Behavior"), DescriptionAttribute("Occurs when an activity is created using the mouse pointer.")]
        public event CreateActivityEventHandler CreateActivity {
            // The handlers live in a private delegate field, and add and remove are synchronized
            // on this instance.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _createActivity += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _createActivity -= value;
            }
        }

        private CreateActivityEventHandler _createActivity;

        /// <summary>
        /// With no handler subscribed, the event arguments create the activity themselves through
        /// DefaultCreateActivity; with handlers, creation is left to them.
        /// </summary>
        protected virtual void OnCreateActivity(CreateActivityEventArgs e) {
            if (_createActivity == null) {
                e.DefaultCreateActivity();
            }
            else {
                _createActivity(this, e);
            }
        }
        #endregion

        /// <summary>
        /// True during any drag: editing, creating, or resizing a column or row.
        /// </summary>
        bool InInteraction() {
            return GetFlag(FlagEditingActivity) ||
                GetFlag(FlagCreatingActivity) ||
                GetFlag(FlagResizingColumn) ||
                GetFlag(FlagResizingRow);
        }

        #region Cursors
        /// <summary>
        /// Saves the current cursor only when no temporary cursor is active, so a chain of
        /// temporary cursors still restores the original.
        /// </summary>
        internal void SetTemporaryCursor(Cursor c) {
            if (!GetFlag(FlagCursorNeedRestore)) {
                SetFlag(FlagCursorNeedRestore, true);
                _restoreCursor = this.Cursor;
            }
            this.Cursor = c;
        }

        /// <summary>
        /// Restores the saved cursor once; calls made without an active temporary cursor do
        /// nothing.
        /// </summary>
        internal void RestoreCursor() {
            if (GetFlag(FlagCursorNeedRestore)) {
                this.SetFlag(FlagCursorNeedRestore, false);
                this.Cursor = _restoreCursor;
            }
        }
        #endregion

        /// <summary>
        /// On the message handled first, any ongoing interaction is cancelled: timers stop, the
        /// cursor and tooltip reset, all interaction flags clear and the control repaints.
        /// _cancelInteraction is set even when nothing was in progress.
        /// </summary>
        protected override void WndProc(ref Message m) {
            if (m.Msg == 0x1f) {
                // if there is an interaction.
                if (InInteraction()) {
                    StopVerticalAutoScroll();
                    StopHorizontalAutoScroll();
                    RestoreCursor();
                    EditingToolTip.HideToolTip(this);
                    SetFlag(FlagEditingActivity, false);
                    SetFlag(FlagCreatingActivity, false);
                    SetFlag(FlagResizingColumn, false);
                    SetFlag(FlagResizingRow, false);
                    this.Invalidate();
                }
                // Set on every such message, even when no drag was active.
                _cancelInteraction = true;
            } else if (m.Msg == 0x7b && InInteraction()) {
                // Don't show a context menu during interaction (for instance, a
                // resize).
                return;
            }
            // Every message not returned early is passed to the base handler, the cancel message
            // included.
            base.WndProc(ref m);
        }
        /// <summary>
        /// Sends the move to the active drag handler, checking creation, then editing, then column,
        /// then row resize. With no drag, a hit test chooses the cursor and tooltip. That hit test
        /// may run inline layout on every pointer move.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e) {
            if (GetFlag(FlagCreatingActivity)) {
                this.CreatingActivityMouseMove(e);
            } else if (GetFlag(FlagEditingActivity)) {
                this.MovingActivityMouseMove(e);
            } else if (GetFlag(FlagResizingColumn)) {
                this.ResizingColumnMouseMove(e);
            } else if (GetFlag(FlagResizingRow)) {
                this.ResizingRowMouseMove(e);
            } else {
                // Idle hovering: the hit type decides the cursor.
                HitTestInfo hti = this.HitTest(new Point(e.X, e.Y));
                // Column grips are offered only without AutoFit, since fitted columns cannot be
                // resized.
                if (!this.AutoFit && hti.Type == HitTestType.ColumnResize) {
                    SetTemporaryCursor(Cursors.SizeWE);
                }
                else if (hti.Type == HitTestType.RowResize) {
                    SetTemporaryCursor(Cursors.SizeNS);
                }
                else if (hti.Type == HitTestType.Activity) {
                    if (CanEditActivities) {
                        if (hti.clickAtEnd) {
                            SetTemporaryCursor(ResizeCursor);
                        }
                        else {
                            SetTemporaryCursor(MoveCursor);
                        }
                    }
                    else {
                        RestoreCursor();
                    }
                    // to know which tooltip we shoud show
                    IActivity activity = hti.Activity;
                    // Tooltip text is rebuilt only when the pointer reaches a different activity.
                    // Deactivating and reactivating the tooltip makes it show the new text.
                    if (ShowTooltips && _tooltipObject != activity) {
                        _tooltip.Active = false;
                        _tooltip.SetToolTip(this, GetActivityToolTip(activity));
                        _tooltip.Active = true;
                        _tooltipObject = activity;
                    }
                }
                else {
                    // Off any grip or bar, the cursor is restored and the tooltip is removed.
                    RestoreCursor();
                    _tooltip.SetToolTip(this, null);
                    _tooltipObject = null;
                }
            }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// Finishes the active drag, using the same priority order as OnMouseMove.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e) {
            if (GetFlag(FlagCreatingActivity)) {
                this.CreatingActivityMouseUp(e);
            } else if (GetFlag(FlagEditingActivity)) {
                this.MovingActivityMouseUp(e);
            } else if (GetFlag(FlagResizingColumn)) {
                this.ResizingColumnMouseUp(e);
            } else if (GetFlag(FlagResizingRow)) {
                this.ResizingRowMouseUp(e);
            }
            base.OnMouseUp(e);
        }

        #region auto scroll

        /// <summary>
        /// Auto-scroll timer for vertical drags. Each tick moves FirstVisibleDate a week up or
        /// down, which also updates the scroll bar and repaints.
        /// </summary>
        sealed class ScrollUpDownTimer : System.Windows.Forms.Timer {
            CalendarView v;
            internal bool up;

            public ScrollUpDownTimer(CalendarView v) {
                this.v = v;
            }
            /// <summary>
            /// up is set by StartVerticalAutoScroll; true scrolls to earlier weeks.
            /// </summary>
            protected override void OnTick(EventArgs e) {
                v.FirstVisibleDate = v.FirstVisibleDate.AddDays(up ? -7 : 7);
            }
        }

        /// <summary>
        /// Auto-scroll timer for horizontal drags. Each tick shifts the offset by one column width.
        /// </summary>
        sealed class ScrollRightLeftTimer : System.Windows.Forms.Timer {
            CalendarView v;
            internal bool right;

            public ScrollRightLeftTimer(CalendarView v) {
                this.v = v;
            }
            /// <summary>
            /// The offset is changed directly; UpdateHorizontalScroll then clamps it into range,
            /// updates the bar and repaints.
            /// </summary>
            protected override void OnTick(EventArgs e) {
                if (right) {
                    v._horizontalOffset += v.ColumnWidth;
                }
                else {
                    v._horizontalOffset -= v.ColumnWidth;
                }
                v.UpdateHorizontalScroll();
            }
        }

        #endregion
    }
}
