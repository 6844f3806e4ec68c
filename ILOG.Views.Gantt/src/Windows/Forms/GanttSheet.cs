using System;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;

using ILOG.Views;
using ILOG.Views.Internal;
using ILOG.Views.Internal.Drawing;
using ILOG.Views.Internal.Expressions;
using ILOG.Views.Windows.Forms;

using ILOG.Views.Gantt.Data;
using ILOG.Views.Gantt.Windows.Forms.Design;

namespace ILOG.Views.Gantt.Windows.Forms
{

	/// <summary>
	/// The <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet"/>
	/// displays a list of rows, each row is
	/// a <see cref="ILOG.Views.Gantt.Windows.Forms.IGanttRowController"/> object.
	/// </summary>
	/// <remarks><para>
	/// Rows in a <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet"/> can be different kind of object,
	/// and each row has its own height.
	/// </para>
	/// <para>
	/// <see cref="ILOG.Views.Gantt.Windows.Forms.TimeChart"/> and <see cref="ILOG.Views.Gantt.Windows.Forms.HierarchyChart"/> inherit
	/// from the <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet"/> class.
	/// </para>
	/// <seealso cref="ILOG.Views.Gantt.Windows.Forms.TimeChart"/>
	/// <seealso cref="ILOG.Views.Gantt.Windows.Forms.HierarchyChart"/>
	/// </remarks>
	[
		Designer("ILOG.Views.Gantt.Windows.Forms.Design.GanttSheetDesigner"),
		DefaultProperty("RowController"),
		LicenseProvider(typeof(ILOGWinFormsLicenseProvider))
	]
	public abstract class GanttSheet : TimeControl
	{
		/// <summary>
		/// The horizontal distance in pixels between the start of the activity bar and
		/// the start of the time interval corresponding to the activity.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Activity bars are drawn at a horizontal distance
		/// <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.activityStartDelta"/>
		/// pixels from the time
		/// interval of that activity.
		/// For example, in a hierarchy chart,  each activity bar has a square tip on its
		/// lower left corner.
		/// This tip delimits a value on the sheet representing the starting time of the activity.
		/// </para>
		/// <para>
		/// This constant is used when a row of the <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet"/> is painted.
		/// It is is used to determine which part of an activite bar is painted.
		/// </para>
		/// </remarks>
		internal const int activityStartDelta = 3;

		/// <summary>
		/// Boolean state is packed into one ushort. Each flag uses a different bit, up to bit 13,
		/// and bits 14 and 15 are still free.
		/// </summary>
		private const ushort FlagPaintGridToBottom = 1 << 0;
		private const ushort FlagVScrollBarVisible = 1 << 1;
		private const ushort FlagHScrollBarVisible = 1 << 2;
		private const ushort FlagCursorNeedRestore = 1 << 3;
		private const ushort FlagRightToLeft = 1 << 4;
		private const ushort FlagTimeRectangleValid = 1 << 5;
		private const ushort FlagSettingVerticalScrollbarValues = 1 << 6;
		private const ushort FlagCanEditActivities = 1 << 7;
		private const ushort FlagInstantEditing = 1 << 8;
		private const ushort FlagShowTooltips = 1 << 9;
		private const ushort FlagShowSelectedRows = 1 << 10;
		private const ushort FlagShowEditingTooltips = 1 << 11;
		private const ushort FlagMultiSelect = 1 << 12;

		private const ushort FlagEnableStyleToolTip = 1 << 13;



		/// <summary>
		/// Cursor indicating that performing some operation will produce
		/// percentage.
		/// </summary>
		public static readonly Cursor PercentCursor =
		new Cursor(typeof(ILOG.Views.Gantt.Windows.Forms.GanttSheet),
			   "Data.Cursors.PercentCursor.cur");

		/// <summary>
		/// Cursor indicating that dragging and dropping the row with the left mouse button moves this row.
		/// </summary>
		public readonly static Cursor SizeAllCursor =
		new Cursor(typeof(ILOG.Views.Gantt.Windows.Forms.GanttSheet),
			   "Data.Cursors.MoveCursor.cur");

		/// <summary>
		/// Cursor indicating that dragging and dropping the row with the left mouse button moves horizontally 
		/// the selected activity.
		/// </summary>
		public readonly static Cursor SizeEWCursor =
		new Cursor(typeof(GanttSheet),
			   "Data.Cursors.MoveActivityCursor.cur");

		/// <summary>
		/// Cursor indicating that dragging and dropping with the left mouse buton resize horizontally the selected activity
		/// </summary>
		public readonly static Cursor SizeECursor =
		new Cursor(typeof(ILOG.Views.Gantt.Windows.Forms.GanttSheet),
			   "Data.Cursors.ResizeE.cur");

		/// <summary>
		/// Cursor indicating that dragging and dropping with the left mouse buton resize horizontally the selected activity
		/// </summary>
		public readonly static Cursor SizeWCursor =
		new Cursor(typeof(ILOG.Views.Gantt.Windows.Forms.GanttSheet),
			   "Data.Cursors.ResizeW.cur");


		/// <summary>
		/// Cursor indicating that dragging and dropping with the left mouse button creates a link (constraint).
		/// </summary>
		public readonly static Cursor LinkCursor =
		new Cursor(typeof(ILOG.Views.Gantt.Windows.Forms.GanttSheet),
			   "Data.Cursors.Link.cur");

		/// <summary>
		/// Cursor indicating that dragging and dropping with the left mouse button moves vertically the activity.
		/// </summary>
		public readonly static Cursor SizeNSCursor =
		new Cursor(typeof(ILOG.Views.Gantt.Windows.Forms.GanttSheet),
			   "Data.Cursors.MoveReservationCursor.cur");

		/// <summary>
		/// Cursor indicating that dragging and dropping with the left mouse buton resize horizontally the activity.
		/// </summary>
		public readonly static Cursor SizeNSPlusCursor =
		new Cursor(typeof(ILOG.Views.Gantt.Windows.Forms.GanttSheet),
			   "Data.Cursors.CopyReservationCursor.cur");



		/// <summary>
		/// Cursor indicating that dragging and dropping with the left mouse button creates a new activity on one
		/// row.
		/// </summary>
		public readonly static Cursor CrossCursor =
		new Cursor(typeof(ILOG.Views.Gantt.Windows.Forms.GanttSheet),
			   "Data.Cursors.CreateActivityCursor.cur");


		internal static string _defaultActivityToolTipFormat =
		"$activity + ' : ' + ((Name != '')? Name : ID) + '\\n' + $startTime + ' : ' + StartTime + '\\n' + $endTime + ' : ' + EndTime"
		+ "+ '     ' + $duration + ' : ' + Duration";

		private bool _ownerDraw = false;
		private int _fontHeight = -1;
		private bool _defaultTimeBounds = false;
		
		private ITimeIterator _snapController = null;
		private int _activityBarHeight = -1;
		private int _selectionAnchor = 0;
		private bool _oldAdjusting = false;

		private static readonly object EventBeginInteraction = new object();
		private static readonly object EventEndInteraction = new object();
		private static readonly object EventOwnerDrawChanged = new object();
		private static readonly object EventActivityBarHeightChanged = new object();
		private static readonly object EventAlternatingBackColorChanged = new object();
		private static readonly object EventSelectionBackColorChanged = new object();
		private static readonly object EventSelectionForeColorChanged = new object();
		private static readonly object EventGridLineColorChanged = new object();
		private static readonly object EventGridLineStyleChanged = new object();
		private static readonly object EventMultiSelectChanged = new object();

		private static readonly object EventCanEditActivitiesChanged = new object();
		private static readonly object EventInstantEditingChanged = new object();
		private static readonly object EventActivityToolTipChanged = new object();
		private static readonly object EventShowToolTipsChanged = new object();
		private static readonly object EventEnableStyleToolTipsChanged = new object();
		private static readonly object EventShowEditingToolTipsChanged = new object();
		private static readonly object EventShowSelectedRowsChanged = new object();
		private static readonly object EventVerticalGridToBottomChanged = new object();
		private static readonly object EventMoveCursorChanged = new object();
		private static readonly object EventSizeEastCursorChanged = new object();
		private static readonly object EventSizeWestCursorChanged = new object();

		private string _activityTooltip;
		private Expression _activityTooltipExpression;
		private ActivityEvaluationContext _activityTooltipContext;



		private Hashtable _stylesCache = new Hashtable();

		private IGanttRowController _rowController;
		internal GanttSheetRowCollection _rows;

		private int _verticalOffset;

		private VScrollBar _vScrollBar;
		private TimeScrollBar _hScrollBar;

		private DrawGanttSheetRowEventArgs _ownerDrawArgs =
		new DrawGanttSheetRowEventArgs();

		internal ToolTip _tooltip;
		internal Object _tooltipObject;



		private Cursor _restoreCursor;

		private Cursor _moveCursor;
		private Cursor _moveActivityCursor;
		private Cursor _resizeEastCursor;
		private Cursor _resizeWestCursor;

		private Color _gridLineColor;
		private Color _alternatingBackColor;

		private Color _selectionBackColor;
		private Color _selectionForeColor;
		private GridLineStyle _gridLineStyle;

		private ScrollBarVisibility _vScrollBarVisibility;
		private ScrollBarVisibility _hScrollBarVisibility;

		private readonly ActivityBarStyleCollection _activityBarStyles;
		private ushort _flags;
		private bool _stylesModified;
		private bool _gridsModified;
		private TimeUnit _snapUnit;

		private Rectangle _timeRectangle;
		private readonly DateIndicatorCollection _timeIndicators;
		private readonly TimeGridCollection _grids;
		private DateTime _previousVisibleTime;
		private bool _previousVisibleTimeIsValid = false;
		Hashtable _nonEditableActivities = new Hashtable();
		/// <summary>
		/// Constructs a <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet"/>.
		/// </summary>
		protected GanttSheet() : this(true)
		{
		}

		internal GanttSheet(bool checkLicense) : base(null, checkLicense)
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw
			     | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

			SetFlag(FlagRightToLeft,
			    RightToLeft == System.Windows.Forms.RightToLeft.Yes);

			SetFlag(FlagCanEditActivities, true);
			SetFlag(FlagInstantEditing, true);
			SetFlag(FlagMultiSelect, true);

			SetFlag(FlagEnableStyleToolTip, true);
			
			_moveCursor = SizeAllCursor;
			_moveActivityCursor = SizeEWCursor;
			_resizeEastCursor = SizeECursor;
			_resizeWestCursor = SizeWCursor;
			
			_tooltip = new ToolTip();
			
			_activityTooltip = _defaultActivityToolTipFormat;
			_activityTooltipExpression = new Expression(_activityTooltip);
			
			_activityBarStyles = new ActivityBarStyleCollection();
			_activityBarStyles.ListenToStylesModifications = true;
			CreateDefaultBarStyles();
			_activityBarStyles.CollectionChanged += 
				new EventHandler(BarStylesChanged);
			_stylesModified = false;
			CreateScrollBars();

			_grids = new TimeGridCollection(this);
			CreateDefaultGrids();
			_gridsModified = false;

			_gridLineStyle = GridLineStyle.Solid;
			InitColors();
			TimeBounds = null;
			SnapUnit = TimeUnit.Hour;
			
			ShowTooltips = true;
			ShowEditingToolTips = true;
			ShowSelectedRows = true;
			_timeIndicators = new DateIndicatorCollection(this);
		}
		
		/// <seealso cref="System.ComponentModel.Component.Dispose(bool)"/>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (_rowController != null)
				{
					// The Disposed handler is removed first, so disposing the controller later
					// cannot call back into this disposed sheet.
					IComponent c = _rowController as IComponent;
					if (c != null)
						c.Disposed -= new EventHandler(DetachRowController);
					OnGanttRowControllerChanging(null);
					_rowController = null;
				}

				foreach (TimeGrid grid in TimeGrids)
					grid.Dispose();

				if (_vScrollBar != null)
					_vScrollBar.Dispose();
				if (_hScrollBar != null)
					_hScrollBar.Dispose();


			}
			base.Dispose(disposing);
		}
		void SetFlag(ushort flag, bool value)
		{
			if (value)
				_flags |= flag;
			else
			    _flags = (ushort) (_flags & ~flag);
		}

		bool GetFlag(ushort flag)
		{
			return (_flags & flag) != 0;
		}

		void FireEvent(object key, EventArgs e)
		{
			EventHandler h = (EventHandler) Events[key];
			if(h != null)
				h(this, e);
		}

		void InitColors()
		{
			_gridLineColor = SystemColors.Control;
			BackColor = SystemColors.Window;
			BackgroundColor = SystemColors.AppWorkspace;
			ForeColor = SystemColors.WindowText;
			_alternatingBackColor = Color.Empty;
			_selectionBackColor = SystemColors.Highlight;
			_selectionForeColor = SystemColors.HighlightText;
		}

		/// <summary>
		/// Indicates the background color of the rows.
		/// </summary>
		[ LocalizableAttribute(true),
		  DefaultValue(typeof(Color), "Window"),
		  Category("Colors"),
		  Description("The background color."),
		  RefreshProperties(RefreshProperties.Repaint)]
		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
			}
		}

		/// <summary>
		/// Indicates the color of the area that do not belong to the rows of
		/// the <see cref="GanttSheet"/> (to the right of the rows area
		/// or below them).
		/// </summary>
		[ 
			LocalizableAttribute(true),
			DefaultValue(typeof(Color), "AppWorkspace"),
			Category("Colors"),
			Description("The color of the non-row area of the sheet.")
		]
		public Color BackgroundColor
		{
			get {
				return base.BackgroundColor;
			}
			set {
				base.BackgroundColor = value;
			}
		}

		/// <seealso cref="System.Windows.Forms.Control.BackColorChanged"/>
		protected override void OnBackColorChanged(EventArgs e)
		{
			base.OnBackColorChanged(e);
			// An empty alternating colour follows BackColor, so listeners are told that the
			// effective alternating colour changed too.
			if (_alternatingBackColor == Color.Empty)
			{
				InternalInvalidate();
				OnAlternatingBackColorChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Indicates the color to be used to paint rows.
		/// </summary>
		/// <remarks><para>
		/// The foreground color (the default color to paint rows) is
		/// the color indicated by this property.
		/// </para>
		/// <seealso cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.GetActivityBarStyles(object)"/>
		/// </remarks>
		[ LocalizableAttribute(true),
		  DefaultValue(typeof(Color), "WindowText"),
		  Category("Colors"),
		  Description("The foreground color.")]
		public override Color ForeColor
		{
			get
			{
				return base.ForeColor;
			}
			set
			{
				base.ForeColor = value;
			}
		}

		/// <summary>
		/// Indicates the color used to paint the grid.
		/// </summary>
		[ LocalizableAttribute(true),
		  Category("Colors"),
		  DefaultValue(typeof(Color), "Control"),
		  Description("The color of grid lines.")]
		public Color GridLineColor
		{
			get
			{
				return _gridLineColor;
			}
			set
			{
				if (_gridLineColor != value)
				{
					_gridLineColor = value;
					InternalInvalidate();
					OnGridLineColorChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Occurs when the GridLineColor property is changed on the control.
		/// </summary>
		[Category("Property Changed")]
		[Description(
			"Occurs when the GridLineColor property is changed on the control.")]
		public event EventHandler GridLineColorChanged
		{
			add {
				Events.AddHandler(EventGridLineColorChanged, value);
			}
			remove {
				Events.RemoveHandler(EventGridLineColorChanged, value);
			}
		}

		/// <summary>
		/// Indicates that the <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.GridLineColor"/> property has changed.
		/// </summary>
		/// <param name="e">An EventArgs containing the event data.</param>
		protected virtual void OnGridLineColorChanged(EventArgs e)
		{
			FireEvent(EventGridLineColorChanged, e);
		}

		/// <summary>
		/// Indicates the background color of the rows when there are an
		/// alternating set of colors.
		/// </summary>
		[ LocalizableAttribute(true),
		  AmbientValue(typeof(Color),""),
		  Category("Colors"),
		  Description("The alternating background color.")]
		public Color AlternatingBackColor
		{
			get
			{
				// An empty value means odd rows use BackColor, so the rows do not alternate.
				if (_alternatingBackColor != Color.Empty)
					return _alternatingBackColor;
				else return BackColor;
			}
			set
			{
				if (_alternatingBackColor != value)
				{
					_alternatingBackColor = value;
					InternalInvalidate();
					OnAlternatingBackColorChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Occurs when the AlternatingBackColor property is changed on the control.
		/// </summary>
		[Category("Property Changed"),
		Description("Occurs when the AlternatingBackColor property is changed on the control.")]
		public event EventHandler AlternatingBackColorChanged
		{
			add {
				Events.AddHandler(EventAlternatingBackColorChanged, value);
			}
			remove {
				Events.RemoveHandler(EventAlternatingBackColorChanged, value);
			}
		}

		/// <summary>
		/// Indicates that the <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.AlternatingBackColor"/> property has changed.
		/// </summary>
		/// <param name="e">An EventArgs containing the event data.</param>
		protected virtual void OnAlternatingBackColorChanged(EventArgs e)
		{
			FireEvent(EventAlternatingBackColorChanged, e);
		}

		/// <summary>
		/// Indicates whether the value of <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.AlternatingBackColor" />
		/// should be serialized.
		/// Used internally for design purpose.
		/// </summary>
		/// <returns>
		/// <code>true</code> if <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.AlternatingBackColor" />
		/// should be serialized, <code>false</code> otherwise.
		/// </returns>
		private bool ShouldSerializeAlternatingBackColor()
		{
			return _alternatingBackColor != Color.Empty;
		}

		/// <summary>
		/// Indicates the background color of a selected row in the sheet.
		/// </summary>
		[DefaultValue(typeof(Color), "Highlight"),
		  Category("Colors"),
		Description("The background color of selected rows."),
		  LocalizableAttribute(true)]
		public Color SelectionBackColor
		{
			get
			{
				return _selectionBackColor;
			}
			set
			{
				if (_selectionBackColor != value)
				{
					_selectionBackColor = value;
					InternalInvalidate();
					OnSelectionBackColorChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Occurs when the SelectionBackColor property is changed on the control.
		/// </summary>
		[Category("Property Changed"),
		Description("Occurs when the SelectionBackColor property is changed on the control.")]
		public event EventHandler SelectionBackColorChanged
		{
			add {
				Events.AddHandler(EventSelectionBackColorChanged, value);
			}
			remove {
				Events.RemoveHandler(EventSelectionBackColorChanged, value);
			}
		}

		/// <summary>
		/// Indicates that the <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.SelectionBackColor"/> property has changed.
		/// </summary>
		/// <param name="e">An EventArgs containing the event data.</param>
		protected virtual void OnSelectionBackColorChanged(EventArgs e)
		{
			FireEvent(EventSelectionBackColorChanged, e);
		}

		/// <summary>
		/// Indicates the foreground color of a selected row in the sheet.
		/// </summary>
		[DefaultValue(typeof(Color), "HighlightText"),   
		Category("Colors"),
		Description("The foreground color of selected rows."),
		 LocalizableAttribute(true)]
		public Color SelectionForeColor
		{
			get
			{
				return _selectionForeColor;
			}
			set
			{
				if (_selectionForeColor != value)
				{
					_selectionForeColor = value;
					InternalInvalidate();
					OnSelectionForeColorChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Occurs when the SelectionForeColor property is changed on the control.
		/// </summary>
		[Category("Property Changed"),
		Description("Occurs when the SelectionForeColor property is changed on the control.")]
		public event EventHandler SelectionForeColorChanged
		{
			add {
				Events.AddHandler(EventSelectionForeColorChanged, value);
			}
			remove {
				Events.RemoveHandler(EventSelectionForeColorChanged, value);
			}
		}

		/// <summary>
		/// Indicates that the <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.SelectionForeColor"/> property has changed.
		/// </summary>
		/// <param name="e">An EventArgs containing the event data.</param>
		protected virtual void OnSelectionForeColorChanged(EventArgs e)
		{
			FireEvent(EventSelectionForeColorChanged, e);
		}

		/// <summary>
		/// Indicates whether this control displays its rows with selected rows shown differently.
		/// </summary>
		[ DefaultValue(true),
		Category("Appearance"),
		Description("Indicates whether selected rows should be painted.")]
		public bool ShowSelectedRows
		{
			get
			{
				return GetFlag(FlagShowSelectedRows);
			}
			set
			{
				if (value != ShowSelectedRows)
				{
					SetFlag(FlagShowSelectedRows, value);
					InternalInvalidate();
					OnShowSelectedRowsChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Occurs when the ShowSelectedRows property is changed on the control.
		/// </summary>
		[Category("Property Changed"),
		Description("Occurs when the ShowSelectedRows property is changed on the control.")]
		public event EventHandler ShowSelectedRowsChanged
		{
			add {
				Events.AddHandler(EventShowSelectedRowsChanged, value);
			}
			remove {
				Events.RemoveHandler(EventShowSelectedRowsChanged, value);
			}
		}

		/// <summary>
		/// Indicates that the <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.ShowSelectedRows"/> property has changed.
		/// </summary>
		/// <param name="e">An EventArgs containing the event data.</param>
		protected virtual void OnShowSelectedRowsChanged(EventArgs e)
		{
			FireEvent(EventShowSelectedRowsChanged, e);
		}

		/// <summary>
		/// Indicates if the user will handle the painting of rows.
		/// </summary>
		[LocalizableAttribute(true), DefaultValue(false),
			Description("Indicates if the user will handle the painting of rows."),
				Category("Behavior")]
		public bool OwnerDraw
		{
			get {
				return _ownerDraw;
			}
			set {
				if (_ownerDraw != value)
				{
					_ownerDraw = value;
					InternalInvalidate();
					OnOwnerDrawChanged(EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Occurs when the OwnerDraw property is changed on the control.
		/// </summary>
		[Category("Property Changed"),
		Description("Occurs when the OwnerDraw property is changed on the control.")]
		public event EventHandler OwnerDrawChanged
		{
			add {
				Events.AddHandler(EventOwnerDrawChanged, value);
			}
			remove {
				Events.RemoveHandler(EventOwnerDrawChanged, value);
			}
		}

		/// <summary>
		/// Indicates that the <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.OwnerDraw"/> property has changed.
		/// </summary>
		/// <param name="e">An EventArgs containing the event data.</param>
		protected virtual void OnOwnerDrawChanged(EventArgs e)
		{
			FireEvent(EventOwnerDrawChanged, e);
		}

		/// <summary>
		/// Raises the <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.DrawRow"/> event.
		/// </summary>
		protected virtual void OnDrawRow(DrawGanttSheetRowEventArgs e)
		{
			if (de != null)
				de(this, e);
		}

		/// <summary>
		/// Indicates that the <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.Font"/> property has changed.
		/// </summary>
		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			_fontHeight = -1;
			// A font change only alters the bar height when the height is automatic.
			if (_activityBarHeight < 0)
			{
				OnActivityBarHeightChanged(EventArgs.Empty);
				InternalInvalidate();
			}
		}

		/// <summary>
		/// Indicates the line style to use to display
		/// horizontal grid lines in the sheet.
		/// </summary>
		[DefaultValue(GridLineStyle.Solid),
		Category("Appearance"),
		Description("The style of horizontal grid lines."),
		LocalizableAttribute(true)]
		public GridLineStyle GridLineStyle
		{
			get
			{
				return _gridLineStyle;
			}
			set
			{
				if (_gridLineStyle != value)
				{
					_gridLineStyle = value;
					InternalInvalidate();
					OnGridLineStyleChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Occurs when the GridLineStyle property is changed on the control.
		/// </summary>
		[Category("Property Changed"),
		Description("Occurs when the GridLineStyle property is changed on the control.")]
		public event EventHandler GridLineStyleChanged
		{
			add {
				Events.AddHandler(EventGridLineStyleChanged, value);
			}
			remove {
				Events.RemoveHandler(EventGridLineStyleChanged, value);
			}
		}

		/// <summary>
		/// Indicates that the <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.GridLineStyle"/> property has changed.
		/// </summary>
		/// <param name="e">An EventArgs containing the event data.</param>
		protected virtual void OnGridLineStyleChanged(EventArgs e)
		{
			FireEvent(EventGridLineStyleChanged, e);
		}

		/// <summary>
		/// Indicates the Cursor displayed to indicate that an activity bar
		/// can be moved.
		/// </summary>
		[Category("Appearance"),
		Description("The cursor displayed to indicate that an activity can be moved."),
		BrowsableAttribute(true)]
		public Cursor MoveCursor
		{
			get
			{
				return _moveCursor;
			}
			set
			{
				if (!value.Equals(_moveCursor))
				{
					_moveCursor = value;
					OnMoveCursorChanged(EventArgs.Empty);
				}
			}
		}
		
		internal bool ShouldSerializeMoveCursor()
		{
			return _moveCursor != SizeAllCursor;
		}

		internal void ResetMoveCursor()
		{
			_moveCursor = SizeAllCursor;
		}

		/// <summary>
		/// Occurs when the MoveCursor property is changed on the control.
		/// </summary>
		[Category("Property Changed"),
		Description("Occurs when the MoveCursor property is changed on the control.")]
		public event EventHandler MoveCursorChanged
		{
			add {
				Events.AddHandler(EventMoveCursorChanged, value);
			}
			remove {
				Events.RemoveHandler(EventMoveCursorChanged, value);
			}
		}

		/// <summary>
		/// Indicates that the <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.MoveCursor"/> property has changed.
		/// </summary>
		/// <param name="e">An EventArgs containing the event data.</param>
		protected virtual void OnMoveCursorChanged(EventArgs e)
		{
			FireEvent(EventMoveCursorChanged, e);
		}
		
		/// <summary>
		/// Indicates the shape of the mouse pointer when moving activities.
		/// </summary>
		[
		Category("Appearance"),
		Description("The cursor used to move an activity."),
		BrowsableAttribute(true)
		]
		public Cursor MoveActivityCursor
		{
				get
			{
				return _moveActivityCursor;
			}
			set
			{
				if (!value.Equals(_moveActivityCursor))
				{
					_moveActivityCursor = value;
				}
			}
		}
		internal bool ShouldSerializeMoveActivityCursor()
		{
			return _moveActivityCursor != SizeEWCursor;
		}

		internal void ResetMoveActivityCursor()
		{
			_moveActivityCursor = SizeEWCursor;
		}
		
		/// <summary>
		/// Indicates the shape of the mouse pointer when resizing activities to the east.
		/// </summary>
		[
		Description("The cursor used to resize an activity to the east."),
		BrowsableAttribute(true),
		Category("Appearance")
		]
		public Cursor SizeEastCursor
		{
			get
			{
				return _resizeEastCursor;
			}
			set
			{
				if (!value.Equals(_resizeEastCursor))
				{
					_resizeEastCursor = value;
					OnSizeEastCursorChanged(EventArgs.Empty);
				}
			}
		}

		internal bool ShouldSerializeSizeEastCursor()
		{
			return _resizeEastCursor != SizeECursor;
		}

		internal void ResetSizeEastCursor()
		{
			_resizeEastCursor = SizeECursor;
		}

		/// <summary>
		/// Occurs when the SizeEastCursor property is changed on the control.
		/// </summary>
		[Category("Property Changed"),
		Description("Occurs when the SizeEastCursor property is changed on the control.")]
		public event EventHandler SizeEastCursorChanged
		{
			add {
				Events.AddHandler(EventSizeEastCursorChanged, value);
			}
			remove {
				Events.RemoveHandler(EventSizeEastCursorChanged, value);
			}
		}

		/// <summary>
		/// Indicates that the <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.SizeEastCursor"/> property has changed.
		/// </summary>
		/// <param name="e">An EventArgs containing the event data.</param>
		protected virtual void OnSizeEastCursorChanged(EventArgs e)
		{
			FireEvent(EventSizeEastCursorChanged, e);
		}
		
		/// <summary>
		/// Indicates the shape of the mouse pointer when resizing activities to the west.
		/// </summary>
		[
		Description("The cursor used to resize an activity to the west."),
		BrowsableAttribute(true),
		Category("Appearance")
		]
		public Cursor SizeWestCursor
		{
			get
			{
				return _resizeWestCursor;
			}
			set
			{
				if (!value.Equals(_resizeWestCursor))
				{
					_resizeWestCursor = value;
					OnSizeWestCursorChanged(EventArgs.Empty);
				}
			}
		}

		internal bool ShouldSerializeSizeWestCursor()
		{
			return _resizeWestCursor != SizeWCursor;
		}

		internal void ResetSizeWestCursor()
		{
			_resizeWestCursor = SizeWCursor;
		}

		/// <summary>
		/// Occurs when the SizeWestCursor property is changed on the control.
		/// </summary>
		[Category("Property Changed"),
		Description("Occurs when the SizeWestCursor property is changed on the control.")]
		public event EventHandler SizeWestCursorChanged
		{
			add {
				Events.AddHandler(EventSizeWestCursorChanged, value);
			}
			remove {
				Events.RemoveHandler(EventSizeWestCursorChanged, value);
			}
		}

		/// <summary>
		/// Indicates that the <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.SizeWestCursor"/> property has changed.
		/// </summary>
		/// <param name="e">An EventArgs containing the event data.</param>
		protected virtual void OnSizeWestCursorChanged(EventArgs e)
		{
			FireEvent(EventSizeWestCursorChanged, e);
		}
		
		/// <summary>
		/// Indicates whether the vertical grid should also be painted
		/// on the area of the sheet below the rows.
		/// </summary>
		/// <remarks><para>
		/// If this property is true, a grid will be visible for each visible
		/// row, and a grid will also be visible below in the bottom part of
		/// the sheet where there are no visible rows.
		/// This property is false by default.
		/// </para>
		/// <para>
		/// The vertical grids are given by the
		/// <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.TimeGrids"/> property.
		/// </para></remarks>
		[ DefaultValue(false),
		  BrowsableAttribute(true),
		  Category("Appearance"),
		  Description("Indicates whether the vertical grid should be painted on"
			  + " the non-row area of the sheet.")]
		public bool VerticalGridToBottom
		{
			get
			{
				return GetFlag(FlagPaintGridToBottom);
			}
			set
			{
				if (value != VerticalGridToBottom)
				{
					SetFlag(FlagPaintGridToBottom, value);
					OnVerticalGridToBottomChanged(EventArgs.Empty);
					InternalInvalidate();
				}
			}
		}

		/// <summary>
		/// Occurs when the VerticalGridToBottom property is changed on the control.
		/// </summary>
		[Category("Property Changed"),
		Description("Occurs when the VerticalGridToBottom property is changed on the control.")]
		public event EventHandler VerticalGridToBottomChanged
		{
			add {
				Events.AddHandler(EventVerticalGridToBottomChanged, value);
			}
			remove {
				Events.RemoveHandler(EventVerticalGridToBottomChanged, value);
			}
		}

		/// <summary>
		/// Indicates that the <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.VerticalGridToBottom"/> property has changed.
		/// </summary>
		/// <param name="e">An EventArgs containing the event data.</param>
		protected virtual void OnVerticalGridToBottomChanged(EventArgs e)
		{
			FireEvent(EventVerticalGridToBottomChanged, e);
		}

		/// <summary>
		/// Indicates the height of activity bars.
		/// </summary>
		/// <remarks>
		/// If not manually set, a default height will be used, and this
		/// height will be adjusted if the font is modified.
		/// This default height is also used if the height is set to
		/// a negative value.
		/// </remarks>
		[
		Category("Layout"),
		AmbientValue(-1),
		Description("The height of activity bars.")
		]
		public int ActivityBarHeight
		{
			get
			{
				// A negative stored height means "follow the font". The cached font height is
				// cleared in OnFontChanged.
				if (_activityBarHeight >= 0)
					return _activityBarHeight;
				return GetFontHeight();
			}
			set
			{
				// The comparison uses effective heights, so switching between an explicit value
				// and an equal automatic one raises no event.
				int old = ActivityBarHeight;
				_activityBarHeight = value;
				if (ActivityBarHeight != old)
				{
					InternalInvalidate();
					OnActivityBarHeightChanged(EventArgs.Empty);
				}
			}
		}

		internal bool ShouldSerializeActivityBarHeight()
		{
			return _activityBarHeight >= 0;
		}

		/// <summary>
		/// Occurs when the ActivityBarHeight property is changed on the control.
		/// </summary>
		[
		Category("Property Changed"),
		Description("Occurs when the ActivityBarHeight property is changed on the control.")
		]
		public event EventHandler ActivityBarHeightChanged
		{
			add {
				Events.AddHandler(EventActivityBarHeightChanged, value);
			}
			remove {
				Events.RemoveHandler(EventActivityBarHeightChanged, value);
			}
		}

		/// <summary>
		/// Indicates that the <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.ActivityBarHeight"/> property has changed.
		/// </summary>
		/// <param name="e">An EventArgs containing the event data.</param>
		protected virtual void OnActivityBarHeightChanged(EventArgs e)
		{
			FireEvent(EventActivityBarHeightChanged, e);
		}

		/// <summary>
		/// Indicates the collection of <see cref="ILOG.Views.Gantt.Windows.Forms.DateIndicator"/> associated
		/// with this <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet"/>.
		/// </summary>
		[
		Category("Appearance"),
		MergableProperty(false),
		EditorAttribute(typeof(ILOG.Views.Gantt.Windows.Forms.Design.DateIndicatorCollectionEditor), typeof(System.Drawing.Design.UITypeEditor)),
		Description("The collection of date indicators."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public DateIndicatorCollection DateIndicators
		{
			get {
                return _timeIndicators;
			}
		}

		internal bool ShouldSerializeDateIndicators()
		{
			return DateIndicators.Count != 0;
		}

		internal void ResetDateIndicators()
		{
			DateIndicators.Clear();
		}

		/// <seealso cref="System.Windows.Forms.Control.DefaultSize"/>
		protected override Size DefaultSize
		{
			get {
				return new Size(260, 160);
			}
		}

		/// <seealso cref="System.Windows.Forms.Control.OnRightToLeftChanged"/>
		protected override void OnRightToLeftChanged(EventArgs e)
		{
			SetFlag(FlagRightToLeft, RightToLeft ==	System.Windows.Forms.RightToLeft.Yes);
			LayoutScrollBars();
			base.OnRightToLeftChanged(e);
		}

		internal bool IsRightToLeft()
		{
			return GetFlag(FlagRightToLeft);
		}

		/// <seealso cref="ILOG.Views.Gantt.Windows.Forms.TimeControl.OnTimeLineChanging"/>
		protected override void OnTimeLineChanging(TimeLineChangeEventArgs e)
		{
			base.OnTimeLineChanging(e);
			//
			// We sometimes need to know the value of the time
			// corresponding to the left of the sheet. But because this
			// value is computed by the ITimeLine, it is often
			// too late inside OnTimeLineChanged to compute it, because
			// a call to SetViewedTimeInterval on the timeline has
			// already removed all information about the previous
			// visible time interval. That is why we save the value
			// in the OnTimeLineChanging method.
			//
			if (e.EventType == TimeLineEventType.FirstVisibleTimeChanging)
			{
				_previousVisibleTime = FirstVisibleTime;
				_previousVisibleTimeIsValid = true;
			}
			else _previousVisibleTimeIsValid = false;
		}

		/// <summary>
		/// Two times are compatible when they lie a whole number of timeline units apart, within
		/// 1e-9. Only then can the scroll be done by blitting the window by that many pixels.
		/// </summary>
		bool DateTimeAreCompatible(DateTime d1, DateTime d2)
		{
			double nUnits = GetUnits(d2, d1);
			double iUnits = System.Math.Abs(System.Math.Round(nUnits) - nUnits);
			return iUnits < 1e-9;
			
		}



		/// <seealso cref="ILOG.Views.Gantt.Windows.Forms.TimeControl.OnTimeLineChanged"/>
		protected override void OnTimeLineChanged(TimeLineChangeEventArgs e)
		{
			// Tooltips are hidden because the bar under the pointer has moved.
			if (_tooltip != null)
			{
				_tooltip.SetToolTip(this, null);
				_tooltipObject = null;
				_tooltip.Active = false;
			}

			//
			// If the scale has changed completely, we schedule the redraw
			// on the whole sheet.
			//
			if (e.EventType == TimeLineEventType.ConversionChanged 
				|| !_previousVisibleTimeIsValid
				|| !DateTimeAreCompatible(_previousVisibleTime, e.FirstVisibleTime)
				|| !IsHandleCreated)
			{
                InternalInvalidate();
			}
			else
			{
				//
				// We have handled the case where we cannot easily compute
				// the number of units between two values (for example,
				// we scroll by 1 year between january 1st and dec 31th).
				// We ask the ITimeLine to convert DateTimes into
				// floating point units.
				//
				double nUnits = GetUnits(e.FirstVisibleTime, _previousVisibleTime);
				// The shift is rounded to whole pixels. A shift of 0 pixels needs no repaint.
				long nUnitsInt = (long) System.Math.Round(nUnits);
				if (nUnitsInt != 0)
				{
					Rectangle tr = TimeRectangle;
					// A blit is only useful when part of the old image stays on screen. Shifts as
					// wide as the time rectangle or wider repaint everything.
					if (System.Math.Abs(nUnitsInt) < tr.Width)
					{
						// In right-to-left layout time runs leftward, so the pixel shift is
						// reversed.
						if (IsRightToLeft())
							nUnitsInt = -nUnitsInt;

						RECT rect = new RECT(tr);
						UnsafeNativeMethods.ScrollWindow(Handle, (int) nUnitsInt /* dx */, 0 /* dy */, ref rect, ref rect);
					}
					else InternalInvalidate();
				}
			}

			// We flush the display here to screen in agreement with the state
			// of the sliders.
			if (TimeLine.Adjusting)
                Update();

			// The saved start time is valid for a single change only. It is cleared so that a
			// later change without a Changing notification repaints everything.
			_previousVisibleTimeIsValid = false;

			if (e.EventType == TimeLineEventType.ConversionChanged)
				OnVisibleDurationChanged(EventArgs.Empty);

			// The following call is used by derived classes.
			RaiseTimeLineChanged(e);
		}

		void CreateScrollBars()
		{
			SetFlag(FlagVScrollBarVisible, false);
			_vScrollBarVisibility = ScrollBarVisibility.Auto;

			_vScrollBar = new InternalVScrollBar();
			_vScrollBar.Cursor = Cursors.Default;
			_vScrollBar.ValueChanged += 
				new EventHandler(HandleVerticalScroll);
			_vScrollBar.Scroll += 
				new ScrollEventHandler(HandleVerticalScrollBarScroll);

			// The horizontal bar starts visible, since IsHorizontalScrollBarNeeded always returns
			// true in Auto mode.
			SetFlag(FlagHScrollBarVisible, true);
			_hScrollBarVisibility = ScrollBarVisibility.Auto;

			_hScrollBar = new TimeScrollBar(this);
			_hScrollBar.Cursor = Cursors.Default;

			// The scrollbars are child controls. Their visibility is kept in flags and applied
			// through sizes set in LayoutScrollBars.
			Controls.AddRange(new Control[] { _vScrollBar, _hScrollBar });
		}
		
		/// <seealso cref="ILOG.Views.Gantt.Windows.Forms.TimeControl.OnTimeRectangleChanged"/>
		protected override void OnTimeRectangleChanged(EventArgs e)
		{
			SetFlag(FlagTimeRectangleValid, false);
			base.OnTimeRectangleChanged(e);
			
			UpdateScroll();
		}
		
		/// <seealso cref="ILOG.Views.Gantt.Windows.Forms.TimeControl"/>
		public override Rectangle TimeRectangle
		{
			get
			{
				// While printing, the printed area replaces the on-screen layout.
				if (_printing)
					return PrintingContext.ClientRect;
				if ((_flags & FlagTimeRectangleValid) == 0)
				{
                    // The time rectangle is cached until OnTimeRectangleChanged clears the valid
                    // flag. It excludes whichever scrollbars are visible.
                    Rectangle tr = base.TimeRectangle;
					if (_hScrollBar != null && GetFlag(FlagHScrollBarVisible))
						tr.Height = 
							System.Math.Max (0, tr.Height - _hScrollBar.Height);

					if (_vScrollBar != null && GetFlag(FlagVScrollBarVisible))
					{
						// In right-to-left layout the vertical scrollbar is on the left, so the
						// time area starts after it.
						if (IsRightToLeft())
							tr.X = _vScrollBar.Width;
						tr.Width =  System.Math.Max(0, tr.Width - _vScrollBar.Width);
					}
					_timeRectangle = tr;
					SetFlag(FlagTimeRectangleValid, true);
				}
				return _timeRectangle;
			}
		}

		internal override int VerticalOffset
		{	
			get {
				return _verticalOffset;
			}
		}

		/// <seealso cref="ILOG.Views.Gantt.Windows.Forms.TimeControl"/>
		protected override void OnBorderStyleChanged(EventArgs e)
		{
			base.OnBorderStyleChanged(e);
			LayoutScrollBars();
			InternalInvalidate();			
		}
		
		/// <seealso cref="ILOG.Views.Gantt.Windows.Forms.TimeControl"/>
		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			_vScrollBar.Width = VScrollBarWidth;
			_hScrollBar.Height = HScrollBarHeight;
			LayoutScrollBars();
		}
		
		int VScrollBarWidth
		{
			get {
				if (!GetFlag(FlagVScrollBarVisible))
					return 0;
				return SystemInformation.VerticalScrollBarWidth;
			}
		}

		int HScrollBarHeight
		{
			get {
				if (!GetFlag(FlagHScrollBarVisible))
					return 0;
				return SystemInformation.HorizontalScrollBarHeight;
			}
		}

		/// <summary>
		/// Indicates the time scrollbar associated with this <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet"/>.
		/// </summary>
		/// <remarks>
		/// This property cannot be assigned. Use
		/// the <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.HScrollBar"/> property
		/// to set the scrollbar visibility.
		/// </remarks>
		[Browsable(false)]
		public TimeScrollBar TimeScrollBar
		{
			get {
				return _hScrollBar;
			}
		}

		/// <summary>
		/// Returns the scrollbar value for a row-by-row step. -1 means "keep the value the
		/// scrollbar proposed": it is returned when stepping down from the last row. Other scroll
		/// types snap to the top of the row under the current value.
		/// </summary>
		int GetNewVScrollBarValue(ScrollEventType type)
		{
			switch (type)
			{
			case ScrollEventType.SmallIncrement:
			{
				int row = RowIndexFromPosition(_vScrollBar.Value);
				if (row >= RowCount - 1)
					return -1;
				// A down step moves by the height of the current top row, but never past the
				// highest reachable value, max - LargeChange + 1.
				return Math.Min(
					_vScrollBar.Value + GetRowHeight(row),
					_vScrollBar.Maximum - _vScrollBar.LargeChange + 1
					);
			}
			case ScrollEventType.SmallDecrement:
			{
				int row = RowIndexFromPosition(_vScrollBar.Value);
				if (row <= 0)
					return 0;
				// An up step moves by the height of the row above, which brings that row fully to
				// the top.
				return Math.Max(0, _vScrollBar.Value - GetRowHeight(row - 1));
			}
			}
			// RowIndexFromPosition can return RowCount, so the index is clamped to a real row
			// before its position is taken.
			return PositionFromRowIndex(Math.Max(0, Math.Min(RowIndexFromPosition(_vScrollBar.Value),RowCount - 1)));
		}

		void HandleVerticalScrollBarScroll(
			object sender,
			ScrollEventArgs e
			)
		{
			switch (e.Type)
			{
			case ScrollEventType.SmallDecrement:
			case ScrollEventType.SmallIncrement:
			// EndScroll is also snapped, so releasing the thumb always leaves a row at the top.
			case ScrollEventType.EndScroll:
			{
				int val = GetNewVScrollBarValue(e.Type);
				if (val >= 0)
					e.NewValue = val;
				// At the end of the scrolling, the row controller gets
				// back its previous adjusting state.
				if (e.Type == ScrollEventType.EndScroll &&
					RowController != null &&
					RowController.FirstVisibleRowAdjusting)
					RowController.FirstVisibleRowAdjusting = _oldAdjusting;
				break;
			}
			default:
				// While the thumb is dragged, the row controller is switched into adjusting mode,
				// and its previous state is saved for EndScroll.
				if (RowController != null && !RowController.FirstVisibleRowAdjusting)
				{
					_oldAdjusting = RowController.FirstVisibleRowAdjusting;
					RowController.FirstVisibleRowAdjusting = true;
				}
				break;
			}
		}

		void HandleVerticalScroll(object sender, EventArgs e)
		{
			// Ignores values written by the sheet itself (see FlagSettingVerticalScrollbarValues).
			// Only user scrolling is handled here.
			if (GetFlag(FlagSettingVerticalScrollbarValues))
				return;

			int position = _vScrollBar.Value;

			try
			{
				VerticalScrollTo(position, true);
			}
			catch (Exception inner)
			{
				// An exception thrown by the row controller is reported through
				// InteractionException. The sheet then scrolls back to the last accepted offset
				// instead of letting the exception escape the message loop.
				UnhandledExceptionEventArgs args = new UnhandledExceptionEventArgs(inner, false);
				OnInteractionException(args);
				VerticalScrollTo(_verticalOffset, true);
			}
		}

		void UpdateControllerScroll()
		{
			if(RowController != null)
			{
				if(RowController.FirstVisibleRow != FirstVisibleRow)
					RowController.FirstVisibleRow = FirstVisibleRow;
			}
		}
		
		/// <summary>
		/// Indicates the visibility of the vertical scrollbar.
		/// </summary>
		[
		DefaultValue(ScrollBarVisibility.Auto),
		LocalizableAttribute(true),
		Category("Layout"),
		Description("The visibility of the vertical scrollbar."),
		BrowsableAttribute(true)
		]
		public ScrollBarVisibility VScrollBar
		{
			get
			{
				return _vScrollBarVisibility;
			}
			set
			{
				_vScrollBarVisibility = value;
				UpdateScroll();
			}
		}

		/// <summary>
		/// Indicates the visibility of the horizontal scrollbar.
		/// </summary>
		[
		DefaultValue(ScrollBarVisibility.Auto),
		LocalizableAttribute(true),
		Category("Layout"),
		BrowsableAttribute(true),
		Description("The visibility of the horizontal scrollbar.")
		]
		public ScrollBarVisibility HScrollBar
		{
			get
			{
				return _hScrollBarVisibility;
			}
			set
			{
				_hScrollBarVisibility = value;
				
				// Hiding the time scrollbar also detaches it from the sheet, so it no longer
				// scrolls the time axis.
				if (_hScrollBarVisibility == ScrollBarVisibility.Hidden)
					_hScrollBar.TimeScrollable = null;
				else _hScrollBar.TimeScrollable = this;

				UpdateScroll();
			}
		}

		void UpdateScrollBarForcedVisibility(ScrollBarVisibility visibility,
			ushort flag)
		{
			
			// Auto leaves the flag untouched; only Shown and Hidden force it.
			switch (visibility)
			{
			case ScrollBarVisibility.Shown:
				SetFlag(flag, true);
				break;
			case ScrollBarVisibility.Hidden:
				SetFlag(flag, false);
				break;
			}
		}

		int GetVisibleHeight()
		{
			return Math.Max(0, TimeRectangle.Height);
		}

		bool IsVerticalScrollBarNeeded()
		{
			if (RowCount == 0)
				return false;

			// Uses the base rectangle minus the horizontal bar, not TimeRectangle, because the
			// cached rectangle depends on the flags being recomputed here.
			int visibleHeight = base.TimeRectangle.Height - HScrollBarHeight;
			if (visibleHeight <= 0)
				return false;
			return GetRowHeightSum() > visibleHeight;
		}

		bool IsHorizontalScrollBarNeeded()
		{
			return true;
		}

		void UpdateScrollBarVisibility()
		{
			if (_vScrollBar == null || _hScrollBar == null)
				return;
			bool vVisible = GetFlag(FlagVScrollBarVisible);
			bool hVisible = GetFlag(FlagHScrollBarVisible);
			if (_hScrollBarVisibility == ScrollBarVisibility.Auto 
			    && _vScrollBarVisibility == ScrollBarVisibility.Auto)
			{
				// In fully automatic mode both flags are cleared first, so each need is measured
				// without a scrollbar already taking space.
				SetFlag(FlagVScrollBarVisible, false);
				SetFlag(FlagHScrollBarVisible, false);
				bool hneed = IsHorizontalScrollBarNeeded();
				bool vneed = IsVerticalScrollBarNeeded();
				if (hneed || vneed)
				{
				   	if (hneed && vneed)
				   	{
						SetFlag(FlagVScrollBarVisible, true);
						SetFlag(FlagHScrollBarVisible, true);
				   	}
				   	else if (hneed)
				   	{
						SetFlag(FlagHScrollBarVisible, true);
						// Showing the horizontal bar reduces the height, so the vertical need is
						// measured again.
						SetFlag(FlagVScrollBarVisible, IsVerticalScrollBarNeeded());
					}
				    else if (vneed)
				   	{
						SetFlag(FlagVScrollBarVisible, true);
						SetFlag(FlagHScrollBarVisible, IsHorizontalScrollBarNeeded());
					}
				}
				
			}
			else if (_hScrollBarVisibility == ScrollBarVisibility.Auto)
			{
				UpdateScrollBarForcedVisibility(_vScrollBarVisibility,
					FlagVScrollBarVisible);
				SetFlag(FlagHScrollBarVisible, IsHorizontalScrollBarNeeded());
			}
			else if (_vScrollBarVisibility == ScrollBarVisibility.Auto)
			{
				UpdateScrollBarForcedVisibility(_hScrollBarVisibility,
					FlagHScrollBarVisible);
				SetFlag(FlagVScrollBarVisible, IsVerticalScrollBarNeeded());
			}
			else
			{
				UpdateScrollBarForcedVisibility(_vScrollBarVisibility,
					FlagVScrollBarVisible);
				UpdateScrollBarForcedVisibility(_hScrollBarVisibility,
					FlagHScrollBarVisible);
			}
			// The layout and the time rectangle are redone only when a visibility actually
			// changed.
			if (vVisible != GetFlag(FlagVScrollBarVisible)
				|| hVisible != GetFlag(FlagHScrollBarVisible))
			{
				_vScrollBar.Width = VScrollBarWidth;
				_hScrollBar.Height = HScrollBarHeight;
				LayoutScrollBars();
				OnTimeRectangleChanged(EventArgs.Empty);
				InternalInvalidate();
			}
		}

		int GetRowHeightSum()
		{
			int h = 0;
			int rowCount = RowCount;
			 if (rowCount != 0)
			 {
		         h = PositionFromRowIndex(rowCount - 1)
				    + GetRowHeight(rowCount - 1);
			 }
			return h;
		}
		
		/// <summary>
		/// Indicates the index of the row that is displayed on the top of the sheet.
		/// </summary>
		[Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int FirstVisibleRow
		{
			get
			{
				return RowIndexFromPosition(_verticalOffset);
			}
			set
			{
				// 0 is accepted on an empty sheet, so the row controller can be synchronised
				// before any rows exist.
				if (value < 0
					|| (RowCount != 0 && value >= RowCount))
					throw new IndexOutOfRangeException
						("FirstVisibleRow must be  between 0 and the row count-1");
				int scrollPosition = PositionFromRowIndex(value);
				// The target is limited to the last reachable offset, so asking for a row near the
				// bottom scrolls only as far as the range allows.
				scrollPosition = Math.Min(scrollPosition,
					_vScrollBar.Maximum - _vScrollBar.LargeChange + 1);
				if (scrollPosition != _verticalOffset)
					VerticalScrollTo(scrollPosition, true);
			}
		}

		void ScrollWindow(int x, int y)
		{
			RECT r = new RECT(TimeRectangle);
			UnsafeNativeMethods.ScrollWindow(Handle, x, y, ref r, ref r);
		}

		void VerticalScrollTo(int value)
		{
			VerticalScrollTo(value, false);
		}

		/// <summary>
		/// Scrolls to the row containing value. It does nothing when there is no row controller.
		/// blit selects a pixel copy plus an immediate Update, instead of a deferred invalidate.
		/// </summary>
		void VerticalScrollTo(int value, bool blit)
		{
			if (_rowController == null)
				return;
			
			//
			// We hide tooltips when we scroll.
			//
			if (_tooltip != null)
			{
				_tooltip.SetToolTip(this, null);
				_tooltipObject = null;
				_tooltip.Active = false;
			}
			
			// The value is clamped into the scrollbar range before being written, because
			// ScrollBar.Value throws when given a value outside Minimum..Maximum.
			value =	Math.Max (_vScrollBar.Minimum,value);
			value = Math.Min(_vScrollBar.Maximum - _vScrollBar.LargeChange
				+ 1, value);
			// Setting Value raises ValueChanged. The flag keeps HandleVerticalScroll from
			// re-entering this method.
			SetFlag(FlagSettingVerticalScrollbarValues, true);
			try
			{
			_vScrollBar.Value = value;
			}
			finally
			{
				SetFlag(FlagSettingVerticalScrollbarValues, false);
			}

			// Clamped because a value at the very bottom can map to RowCount, one past the last
			// row.
			int rowIndex = Math.Max(0, Math.Min(RowIndexFromPosition(value), RowCount - 1));
			//
			// We adjust the scrolling so that the row at the top of the
			// sheet is fully displayed.
			//
			int adjustedScroll = PositionFromRowIndex(rowIndex);
		
			int oldScroll = _verticalOffset;
			// Exits when the offset does not change, which also stops the recursion from
			// UpdateVerticalScroll.
			if (adjustedScroll == oldScroll)
				return;
			try
			{
				_verticalOffset = adjustedScroll;
				//
				// We update the RowController according to the new 
				// FirstVisibleRow.
				//
				_rowController.FirstVisibleRow = FirstVisibleRow;
			}
			catch (Exception)
			{
				// If the row controller rejects the new first row, the previous offset is restored
				// before the exception is rethrown, so the sheet and the controller stay
				// consistent.
				_verticalOffset = oldScroll;
				throw;
			}

			// A blit scroll moves the existing pixels by the offset difference; a negative dy
			// moves the content up.
			if (blit || _rowController.FirstVisibleRowAdjusting)
				ScrollWindow(0, oldScroll - adjustedScroll);
			else InternalInvalidate();

			//
			// We flush the display here to screen in agreement with the state
			// of the sliders.
			//
			if (blit || _rowController.FirstVisibleRowAdjusting)
				Update();
		}

		void UpdateVerticalScroll()
		{
			//
			// The minimum scroll value is zero.
			//
			int min = 0;
			int value = _vScrollBar.Value;

			//
			// The maximum value the scrollbar value can take is 
			// set so that the row at bottom of the sheet is fully
			// visible.
			//
			int max;
			
			//
			// The large change of the srollbar is the height in pixels
			// of the totally visible rows area.
			//
			int lc;

			int visibleHeight = GetVisibleHeight();
			int rowHeightSum = GetRowHeightSum();
			max = rowHeightSum;
			lc = visibleHeight;
 			// When the rows are taller than the view, max is extended so that the scrollbar can
 			// reach an offset where the top row is fully shown. For example, with heights 20, 30
 			// and 10 (sum 60) and a visible height of 35, lastPixel is 25. That is row 1, which
 			// starts at 20 and has height 30, so max grows by 30 - 25 + 20 - 1 = 24, giving 84.
 			if (rowHeightSum > visibleHeight)
				{
					int lastPixel = rowHeightSum - visibleHeight;
					int i = RowIndexFromPosition(lastPixel);
					int rowCount = RowCount;
 					if(rowCount != 0)
					{
						if (i < rowCount)
						{
							max += Math.Max(0,
								GetRowHeight(i)
						       - lastPixel
						       + PositionFromRowIndex(i) - 1);
						}
					}
				}
			
			// LargeChange may not exceed the whole range, or the scrollbar could not represent a
			// view that shows every row.
			if (lc > max - min + 1)
				lc = max - min + 1;
			
			// The same rule as for any Windows scrollbar: the highest reachable value is max -
			// LargeChange + 1.
			if (value > max - lc + 1)
				value = max - lc + 1;
			value = Math.Max(min, Math.Min(max, value));
			
			// This flag suppresses HandleVerticalScroll while the range and value are rewritten.
			// Otherwise every assignment would scroll the sheet again.
			SetFlag(FlagSettingVerticalScrollbarValues, true);
			if (_vScrollBar.Minimum != min)
				_vScrollBar.Minimum = min;
			if (_vScrollBar.Maximum != max)
				_vScrollBar.Maximum = max;
			if (_vScrollBar.LargeChange != lc)
				_vScrollBar.LargeChange = lc;
			if (_vScrollBar.Value != value)
				_vScrollBar.Value = value;
			_vScrollBar.SmallChange = 0;
			// The scrollbar is disabled only when the visible page covers the whole range, which
			// means every row fits in the view.
			_vScrollBar.Enabled = !(lc == max - min + 1);
			
			//
			// Adjust this.VerticalOffset so that it displays an integral
			// number of rows.
			//
			int index = RowIndexFromPosition(value);
 			
			VerticalScrollTo(PositionFromRowIndex(index));
				
			SetFlag(FlagSettingVerticalScrollbarValues, false);
		}

		internal void UpdateScroll()
		{
			if (_vScrollBar == null || _hScrollBar == null || !IsHandleCreated)
				return;

			UpdateScrollBarVisibility();
			UpdateVerticalScroll();
		}

		/// <summary>
		/// Scroll the view so that the row identified by is visible.
		/// </summary>
		/// <param name="rowIndex">The index of the row.</param>
		public void EnsureRowVisible(int rowIndex)
		{
			if (rowIndex < 0 || rowIndex >= RowCount)
				throw new IndexOutOfRangeException
					("rowIndex is not a valid index");

			int rowPosition = PositionFromRowIndex(rowIndex);
			int rowY = rowPosition - _verticalOffset;

			// A row starting at or above the top edge is scrolled straight to its own position. A
			// row below the top only scrolls if its bottom is hidden.
			if (rowY > 0)
			{
				int rowheight = GetRowHeight(rowIndex);
				int dy_bottom = rowY + rowheight;
				int visibleHeight = GetVisibleHeight();
				if (visibleHeight > 0 && dy_bottom > visibleHeight)
				{
					GetRowHeightSum();
			
					// Aligns the row's bottom edge with the bottom of the view. The row then at
					// the top is pushed down to its end, because VerticalScrollTo snaps to row
					// tops and would otherwise cut the target row.
					rowPosition = rowPosition - visibleHeight + rowheight;
					int i = RowIndexFromPosition(rowPosition); 
					if (i != rowIndex)
						rowPosition += Math.Max(
							0,
							GetRowHeight(i)
							- rowPosition + PositionFromRowIndex(i));
				}
				else return;
			}
			VerticalScrollTo(rowPosition, true);
		}

		void LayoutScrollBars()
		{
			if (_vScrollBar == null || _hScrollBar == null || !IsHandleCreated)
				return;

			Size sz = ClientSize;
			_vScrollBar.SuspendLayout();
			_hScrollBar.SuspendLayout();

			// The vertical bar goes on the right, or on the left in right-to-left layout. A hidden
			// bar has size 0, so the other bar takes the full length.
			if (!IsRightToLeft())
			{
				_hScrollBar.Location = new Point(0, sz.Height - HScrollBarHeight);
				_vScrollBar.Location = new Point(sz.Width - VScrollBarWidth, 0);
			}
			else
			{
				_hScrollBar.Location = new Point(VScrollBarWidth, sz.Height - HScrollBarHeight);
				_vScrollBar.Location = new Point(0, 0);
			}
			_hScrollBar.Width = Math.Max(0, sz.Width - VScrollBarWidth);
			_vScrollBar.Height = Math.Max(0, sz.Height - HScrollBarHeight);

			_vScrollBar.ResumeLayout();
			_hScrollBar.ResumeLayout();
		}
		
		/// <seealso cref="System.Windows.Forms.Control.OnSystemColorsChanged"/>
		protected override void OnSystemColorsChanged(EventArgs e)
		{
			base.OnSystemColorsChanged(e);
			if (_hScrollBar == null || _vScrollBar == null)
				return;
	
			// A hidden bar keeps its zero size. Only visible bars take the new system metrics.
			if (HScrollBarHeight != 0)
				_hScrollBar.Height = HScrollBarHeight;
			if (VScrollBarWidth != 0)
				_vScrollBar.Width = VScrollBarWidth;
			UpdateScroll();
			LayoutScrollBars();
			OnTimeRectangleChanged(EventArgs.Empty);
		}
		
		/// <seealso cref="System.Windows.Forms.Control.SetBoundsCore"/>
		protected override void SetBoundsCore(int x, int y, int width,
		    int height, BoundsSpecified specified)
		{
			base.SetBoundsCore(x, y, width, height, specified);
			LayoutScrollBars();
		}

		/// <summary>
		/// Creates the default vertical grids, the
		/// <see cref="ILOG.Views.Gantt.Windows.Forms.DefaultTimeGrid"/> and the <see cref="ILOG.Views.Gantt.Windows.Forms.WorkingTimesGrid"/>.
		/// </summary>
		/// <remarks>
		/// This is called when the object
		/// is constructed.  Derived classes may override this
		/// method to change the default grid style on the sheet.
		/// </remarks>
		protected virtual void CreateDefaultGrids()
		{
			TimeGrid tg = new DefaultTimeGrid();
			TimeGrids.Add(tg);
			tg = new WorkingTimesGrid();
			TimeGrids.Add(tg);
		}

		/// <summary>
		/// Indicates the collection of vertical grids in the sheet.
		/// </summary>
		[
		Category("Appearance"),
		MergableProperty(false),
		EditorAttribute(typeof(ILOG.Views.Gantt.Windows.Forms.Design.TimeGridCollectionEditor), typeof(System.Drawing.Design.UITypeEditor)),
		Description("The collection of vertical grids."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public TimeGridCollection TimeGrids {
			get {
                return _grids;
			}
		}
		
		internal bool ShouldSerializeTimeGrids()
		{
			return _gridsModified;
		}

		internal void ResetGridsModified()
		{
			_gridsModified = false;
		}

		internal bool IsGridsModified()
		{
			return _gridsModified;
		}

		bool InternalDesignMode
		{
			get {
				ISite site = DesignSite;
				return site != null && site.DesignMode;
			}
		}

		ISite DesignSite
		{
			get {
				Control parent = this;
				while (parent != null)
				{
					if (parent.Site != null)
						return parent.Site;
					parent = parent.Parent;
				}
				return null;
			}
		}

		internal override void TimeGridChanged(TimeGrid grid)
		{
			ISite site = DesignSite;
			if (site != null)
			{
				//
				// We make sure that all modified grids are
				// IComponents recognized by the 
				// current IDesignerHost.
				//
				foreach (TimeGrid g in TimeGrids)
				{
					if (g.Site == null)
						site.Container.Add(g);
				}
			}
			
            _gridsModified = true;
			base.TimeGridChanged(grid);

		}

		internal void ResetTimeGrids()
		{
			//
			// We keep a copy of the current grids so that they can be
			// disposed of once the collection has been cleared.
			//
			TimeGrid[] gs = new TimeGrid[TimeGrids.Count];
			TimeGrids.CopyTo(gs, 0);

			TimeGrids.Clear();

			CreateDefaultGrids();
			_gridsModified = false;

			if (InternalDesignMode)
			{
				foreach (TimeGrid g in gs)
				{
					if (g.Site != null)
						g.Dispose();
				}
				// New default grids are removed from the design container, so they are not
				// serialized.
				foreach (TimeGrid g in TimeGrids)
				{
					if (g.Site != null)
						g.Site.Container.Remove(g);
				}

			}
			
		}
		
		/// <summary>
		/// Indicates the unit to use for snapping.
		/// </summary>
		/// <remarks><para>
		/// This property is related to the method <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.SnapTime(System.DateTime)"/>.
		/// Derived classes may call this method when they need to adjust
		/// dates presented to the user, so that modified dates are
		/// coherent with the value of those properties.
		/// </para></remarks>
		/// <seealso cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.SnapController"/>
		[
		DefaultValue(TimeUnit.Hour),
		Description("The time unit used for snapping date and time values."),
		Category("Behavior")
		]
		public TimeUnit SnapUnit
		{
			get {
				return _snapUnit;
			}
			set {
                _snapUnit = value;
				// TimeUnit.None disables snapping. Setting SnapController afterwards overrides the
				// iterator without changing SnapUnit.
				_snapController = _snapUnit == TimeUnit.None ? null
					: new DefaultTimeIterator(_snapUnit, 1);
			}
		}

		/// <summary>
		/// Indicates the <see cref="ITimeIterator"/> to use for
		/// snapping method calls.
		/// </summary>
		/// <remarks>
		/// <para>
		/// This is similar to setting the <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.SnapUnit"/>.
		/// </para>
		/// </remarks>
		/// <seealso cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.SnapUnit"/>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public ITimeIterator SnapController
		{
			get {
				return _snapController;
			}
			set {
				_snapController = value;
			}
		}

		/// <summary>
		/// Rounds the given <see cref="System.DateTime"/> according
		/// to
		/// the current <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.SnapUnit"/>.
		/// </summary>
		/// <param name="time">The <see cref="System.DateTime"/> that will be rounded.</param>
		/// <returns>The
		/// <see cref="System.DateTime"/> rounded according to the
		/// current <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.SnapUnit"/>.
		/// </returns>
		protected virtual DateTime SnapTime(DateTime time)
		{
			if (_snapController != null)
			{
				DateTime prev = _snapController.GetPreviousTime(time);
				DateTime next = _snapController.GetNextTime(time);
				TimeSpan ts1 = time - prev;
				TimeSpan ts2 = next - time;
				
				// Picks the nearer snap point. On an exact tie the next time wins, because only a
				// strictly smaller distance selects the previous one.
				time = ts1 < ts2 ? prev : next;
			}
			return time;
		}

		/// <summary>
		/// Rounds the given <see cref="System.DateTime"/> according
		/// to
		/// the current <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.SnapUnit"/> or
		/// to a class specified <see cref="ILOG.Views.Gantt.Windows.Forms.ActivityBarStyle"/>.
		/// </summary>
		/// <param name="time">The <see cref="System.DateTime"/> that will be rounded.</param>
		/// <param name="obj">An object related to the current row on
		///     the sheet.</param>
		/// <param name="style">The current
		///     <see cref="ILOG.Views.Gantt.Windows.Forms.ActivityBarStyle"/>.</param>
		/// <param name="action">An enum representing the current
		///     <see cref="ILOG.Views.Gantt.Windows.Forms.ActivityBarStyle.EditAction "/>.</param>
		/// <returns>The
		/// <see cref="System.DateTime"/> rounded according to the
		/// current <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.SnapUnit"/> or to a class
		/// specified <see cref="ILOG.Views.Gantt.Windows.Forms.ActivityBarStyle"/>.
		/// </returns>
		protected virtual DateTime SnapTime(DateTime time, Object obj,  ActivityBarStyle style,
			ActivityBarStyle.EditAction action)
		{
			// A style may snap the time itself. The sheet's SnapUnit is used only when the style
			// declines or when there is no style.
			bool snapped = style != null ? style.SnapTime(obj,action,ref time) : false;
			if (!snapped)
				time = SnapTime(time);
			return time;
		}

		/// <summary>
		/// Indicates the range of dates available for scrolling in
		/// this sheet.
		/// </summary>
		/// <remarks><para>
		/// If this property is set to <code>null</code>, its value becomes
		/// the range returned by <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.CreateDefaultTimeRange"/>.
		/// </para></remarks>
		/// <seealso cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.TimeMargin"/>
		[
		Category("Data"),
		Description("The scrolling time bounds of the Gantt sheet."),
		RefreshProperties(RefreshProperties.Repaint)
		]
		public ITimeRange TimeBounds
		{
			get {
				return _hScrollBar.TimeRange;
			}
			set {
				// A default range attached to the current model is detached before being replaced.
				// A range given by the caller is never touched.
				if (_defaultTimeBounds && TimeBounds is GanttTimeRange)
					((GanttTimeRange)TimeBounds).GanttModel = null;
				// null means a default range: it is created here and reported as not serialized.
				_defaultTimeBounds = value == null;
				if (_defaultTimeBounds)
					value = CreateDefaultTimeRange();
                _hScrollBar.TimeRange = value;
			}
		}
		
		/// <summary>
		/// Returns the range of dates available for scrolling in
		/// this sheet if no <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.TimeBounds"/>
		/// have been provided.
		/// </summary>
		/// <remarks>
		/// By default a new <see cref="ILOG.Views.Gantt.Windows.Forms.TimeRange"/>
		/// is returned.
		/// </remarks>
		protected virtual ITimeRange CreateDefaultTimeRange()
		{
			return new TimeRange();
		}

		internal bool ShouldSerializeTimeBounds()
		{
			return !_defaultTimeBounds;
		}

		internal void ResetTimeBounds()
		{
			TimeBounds = null;
		}

		/// <summary>
		/// Indicates the right and left margin for time scrolling.
		/// </summary>
		/// <remarks><para>
		/// On the right side of a time chart is such that
		/// the end time of the <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.TimeBounds"/> plus
		/// the right margin correspond to an horizontal position on the control equal to
		/// the width of the control minus the left margin.
		/// For example, if the end time of a time chart is
		/// January 29th, 1998 6PM, the start time is January 1st,
		/// 1998 6PM, the width of the control is 320 and the
		/// margin is 40, then in order for the control to maintain
		/// a margin of 40 pixels on each side of the view,
		/// the length in milliseconds of the view must be set to
		/// (320 + 2 * 40) / 320 * 28 days = 35 days. In this case,
		/// the margin is also the minimum distance between the
		/// right and left boundries of an activity making them
		/// visible on the chart.
		/// </para></remarks>
		[
		LocalizableAttribute(true),
		DefaultValue(50),
		Category("Behavior"),
		Description("The right and left margin for time scrolling."),
		RefreshProperties(RefreshProperties.Repaint)
		]
		public int TimeMargin
		{
			get {
				return _hScrollBar.TimeMargin;
			}
			set {
                _hScrollBar.TimeMargin = value;
			}
		}
		
		/// <summary>
		/// Indicates the <see cref="ILOG.Views.Gantt.Windows.Forms.IGanttRowController"/> class
		/// in use by this <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet"/> (if any).
		/// </summary>
		[
		DefaultValue(null),
		Category("Data"),
		Description("The row controller.")
		]
		public IGanttRowController RowController
		{
			get {
				return _rowController;
			}
			set {
				if (value != _rowController)
				{
					if (_rowController is IComponent)
						((IComponent) _rowController).Disposed
							-= new EventHandler(DetachRowController);
					// Handlers on the old controller and its model are removed before the field
					// changes, because OnGanttRowControllerChanging still reads the old
					// controller.
					OnGanttRowControllerChanging(value);
					_rowController = value;
					if (_rowController is IComponent)
						((IComponent) _rowController).Disposed
							+= new EventHandler(DetachRowController);
					OnGanttRowControllerChanged();
				}
			}
		}

		/// <summary>
		/// When a component row controller is disposed, the sheet drops it automatically.
		/// </summary>
		void DetachRowController(object sender, EventArgs e)
		{
			RowController = null;
		}

		/// <summary>
		/// A shortcut for the current GanttModel of the RowController.
		/// </summary>
		[Browsable(false)]
		public IGanttModel GanttModel
		{
			get {
				if (_rowController == null)
					return null;
				return _rowController.GanttModel;
			}
		}
		
		/// <summary>
		/// Invoked when the <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.RowController"/> is about to change.
		/// Clients should override this method to do something about it.
		/// </summary>
		/// <param name="rowController">The new RowController.</param>
		protected virtual void OnGanttRowControllerChanging(IGanttRowController rowController)
		{
			if (_rowController != null)
			{
                _rowController.RowControllerChanged-=
                    new RowControllerChangeEventHandler(RowControllerChanged);
				_rowController.GanttModelChanging -=
					new EventHandler(GanttModelChanging);
				_rowController.GanttModelChanged -=
					new EventHandler(GanttModelChanged);
			}
			OnGanttModelChanging();
		}

		/// <summary>
		/// Indicates that the <see cref="ILOG.Views.Gantt.Windows.Forms.IGanttRowController"/> GanttModel property
		/// is about to change.
		/// </summary>
		/// <remarks>
		/// Clients that override this methods should also call base.OnGanttModelChanging()
		/// </remarks>
		protected virtual void OnGanttModelChanging()
		{
			// A default time range was built for the old model. It is detached so it no longer
			// follows that model.
			if (_defaultTimeBounds && TimeBounds is GanttTimeRange)
				((GanttTimeRange)TimeBounds).GanttModel = null;
			
			if (GanttModel != null)
				GanttModel.ActivitiesChanged -=
					new ActivitiesChangeEventHandler(ActivitiesChanged);
		}

		void ActivitiesRemoved(ICollection activities)
		{
			foreach(IActivity a in activities)
			{
				ResetNonEditableActivities(a);
				// Children of a deleted activity also leave the model, so their editable overrides
				// are removed recursively.
				if (a.ChildActivities.Count != 0)
					ActivitiesRemoved(a.ChildActivities);
			}
		}

		void ActivitiesChanged(
			object sender,
			ActivitiesChangeEventArgs e
			)
		{
			switch (e.Action)
			{
				case ActivitiesAction.Delete:
					ActivitiesRemoved(e.Children);
					break;
				case ActivitiesAction.Add:
					break;
				default:
					// For changes other than add or delete, overrides are kept only for activities
					// still in the current model.
					ResetNonEditableActivities(true);
					break;
			}
			
		}

		/// <summary>
		/// Invoked when the <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.RowController"/> has been changed.
		/// Clients should override this method to do something about it.
		/// </summary>
		/// <remarks>
		/// Clients that override this methods should also call base.OnGanttRowControllerChanged()
		/// </remarks>
		protected virtual void OnGanttRowControllerChanged()
		{
			RefreshFromRowController();
			if (_rowController != null)
			{
				_rowController.RowControllerChanged+=
				    new RowControllerChangeEventHandler(RowControllerChanged);
                _rowController.GanttModelChanging +=
					new EventHandler(GanttModelChanging);
				_rowController.GanttModelChanged +=
					new EventHandler(GanttModelChanged);
				// The sheet takes the new controller's first visible row after its rows are
				// rebuilt, so the index is in range.
				FirstVisibleRow = _rowController.FirstVisibleRow;
			}
			OnGanttModelChanged();
		}

		/// <summary>
		/// Indicates that the <see cref="ILOG.Views.Gantt.Windows.Forms.IGanttRowController"/> GanttModel property has
		/// changed.
		/// Clients should override this method to do something about it.
		/// </summary>
		/// <remarks>
		/// Clients that override this methods should also call base.OnGanttModelChanged()
		/// </remarks>
		protected virtual void OnGanttModelChanged()
		{
			ResetActivityBarStylesCache();
			ResetNonEditableActivities(false);
			
			// Only a default range follows the model. A range given by the caller keeps its own
			// bounds.
			if (_defaultTimeBounds && TimeBounds is GanttTimeRange)
				((GanttTimeRange)TimeBounds).GanttModel = GanttModel;
				
			if (GanttModel != null)
				GanttModel.ActivitiesChanged +=
					new ActivitiesChangeEventHandler(ActivitiesChanged);
				
		}

		void GanttModelChanging(object sender, EventArgs e)
		{
				OnGanttModelChanging();
		}

		void GanttModelChanged(object sender, EventArgs e)
		{
			OnGanttModelChanged();
		}

		void RowControllerChanged(object sender, RowControllerChangeEventArgs e)
		{
			switch (e.Action)
			{
			case RowControllerAction.Insert:
			{
				if (e.RowCount == 0)
					break;
				object [] nodes = new object[e.RowCount];
			    for (int i = 0; i < e.RowCount; i++)
					nodes[i] = RowController.GetValueAt(e.Row  + i);
				InsertRows(e.Row, nodes);
				break;
			}
			case RowControllerAction.Remove:
				if (e.RowCount == 0)
					break;
				RemoveRows(e.Row, e.RowCount);
				break;
			case RowControllerAction.Clear:
				RefreshFromRowController();
				break;
			case RowControllerAction.SetRowHeight:
				SetRowHeight(e.Row, e.Height);
				break;
			case RowControllerAction.SetFirstVisibleRow:
				FirstVisibleRow = RowController.FirstVisibleRow;
				break;
			case RowControllerAction.ScrollSelectionIntoView:
			case RowControllerAction.SetAllowSelection:
				break;
			case RowControllerAction.SetSelectionInterval:
				{
					if (ShowSelectedRows)
					{
						for (int i = 0; i < e.RowCount; i++)
							InvalidateRow(e.Row + i);
						if(RowController.SelectionAdjusting)
							Update();
					}
					break;
				}
            }
		}

    	/// <summary>
    	/// Returns the top pixel of rowIndex in sheet coordinates, before the vertical offset is
    	/// applied. rowIndex equal to RowCount is accepted and gives the total height of all rows.
    	/// With heights 20, 30 and 10, index 3 gives 60. An empty sheet always gives 0.
    	/// </summary>
    	int PositionFromRowIndex(int rowIndex)
		{
			int nRows = RowCount; 
			if (nRows == 0)
				return 0;
			// One past the last row has no GanttSheetRow of its own, so its position is the bottom
			// of the last row.
			if (rowIndex == nRows)
			{
				GanttSheetRow row = GetRow(nRows - 1);
				return row.position + row.Height;
			}
			return GetRow(rowIndex).position;
		}

		internal int RowIndexFromPosition(int position)
		{
			int nRows = RowCount; 
			if (nRows == 0)
				return 0;
			// Dichotomy in the rows.position.
			int low = 0;
			int high = nRows;
			// Binary search for the first row whose bottom edge lies below position. Rows are
			// contiguous, so each row ends where the next row starts, and the last row ends at its
			// position plus its height. For example, with heights 20, 30 and 10 the rows start at
			// 0, 20 and 50. Position 25 gives row 1, position 20 gives row 1, and position 60 or
			// more gives 3, which equals RowCount. Callers must clamp the result or check it
			// against RowCount.
			do
			{
				int mid = (low + high) / 2;
				int max = mid + 1 >= nRows ? GetRow(mid).position + GetRow(mid).Height
					   : GetRow(mid+1).position;
				if (position < max)
					high = mid;
				else low = mid + 1;
			} while(low < high);
			return low;
		}

		internal GanttSheetRow GetRow(int index)
		{
			return _rows[index];
		}
		
		/// <summary>
		/// Rebuilds the positions from index to the end. Each row starts where the previous row
		/// ends, and row 0 starts at 0. Positions before index must already be correct.
		/// </summary>
		private void RecomputeRowPositions(int index)
		{
			GanttSheetRow prev = index == 0 ? null : _rows[index - 1];
			int n = RowCount;
			for (int i = index; i < n; i++)
			{
				GanttSheetRow row = _rows[i];
				row.position = prev == null
					? 0 : prev.position + prev.Height;
				prev = row;
			}
		}
		
		/// <summary>
		/// Indicates the number of rows in the sheet.
		/// </summary>
		[
			Browsable(false)
		]
		public int RowCount
		{
			get {
				return _rows.Count;
			}
		}

		/// <summary>
		/// Indicates the height of the row <code>rowIndex</code>.
		/// </summary>
		/// <remarks><para>
		/// The return value is in pixels.
		/// You can alter the height of the rows using the method
		/// <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.SetRowHeight"/>.
		/// </para></remarks>
		public int GetRowHeight(int rowIndex)
		{
			if (rowIndex < 0 || rowIndex >= RowCount)
				throw new IndexOutOfRangeException
					("rowIndex must be between 0 and RowCount-1");
			return GetRow(rowIndex).Height;
		}

		/// <summary>
		/// Changes the height of the row indiactes by <code>rowIndex</code>
		/// to be <code>newHeight</code> pixels. 
		/// </summary>
		/// <remarks><para>
		/// The new height is also propagated to the
		/// <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.RowController"/>.
		/// </para></remarks>
		public void SetRowHeight(int rowIndex, int newHeight)
		{
			if (rowIndex < 0 || rowIndex >= RowCount)
				throw new IndexOutOfRangeException
					("rowIndex must be between 0 and RowCount-1");
			// Do some argument checking:
			if (newHeight < 0)
				throw new ArgumentOutOfRangeException
					("newHeight", 
					 "row height must be a positive integer");	
			int oldHeight = GetRowHeight(rowIndex);
			if (oldHeight != newHeight)
			{
				// Set the new height in this control:
				_rows[rowIndex].Height = newHeight;
				// Only rows below the resized row move.
				RecomputeRowPositions(rowIndex + 1);
				UpdateScroll();
				InternalInvalidate();
				// Propagate the change to the row controller:
				_rowController.SetRowHeight(rowIndex, newHeight);
			}
		}

		void RemoveAllRows()
		{
			_rows.Clear();
			UpdateScroll();
			InternalInvalidate();
		}

		void InsertRows(int index, object[] nodes)
		{
			int rowIndex = index;
			ArrayList items = new ArrayList(nodes.Length);
			foreach(object node in nodes)
			{
			    // Heights are read from the row controller at the final row indexes. The nodes are
			    // already inserted in the controller at those indexes.
			    int height = _rowController.GetRowHeight(rowIndex);
				GanttSheetRow row = _rows.NewInstance(height, node);
				items.Add(row);
				rowIndex++;
			}
			_rows.InsertRange(index, items);
			RecomputeRowPositions(index);
			UpdateScroll();
			InternalInvalidate();
		}

		void RemoveRows(int index, int length)
		{
			_rows.RemoveRange(index, length);		
			RecomputeRowPositions(index);
			UpdateScroll();
			InternalInvalidate();
		}

		void RefreshFromRowController()
		{
			RemoveAllRows();
			IGanttRowController controller = RowController;
			if(controller != null)
			{
				int rowCount = controller.RowCount;
				if (rowCount != 0)
				{
					// For the positions:
					int y = 0;
					// Reset the capacity of _rows:
					if (_rows.Capacity < rowCount)
						_rows.Capacity = rowCount;
					// Prepare the rows to insert:
					ArrayList items = new ArrayList(rowCount); 
					for (int i = 0; i < rowCount; i++)
					{
						object node = controller.GetValueAt(i);
						int height = controller.GetRowHeight(i);
						GanttSheetRow row = _rows.NewInstance(height, node);
						items.Add(row);
						// Positions are set cumulatively here instead of calling
						// RecomputeRowPositions, which saves a second pass over the rows.
						row.position = y;
						y += height;
					}
					_rows.AddRange(items);
				}
			}
            // After a refresh the list keeps its extra capacity unless it is at least three times
            // the row count, so repeated refreshes of similar size do not reallocate.
            if(controller == null || controller.RowCount<3*_rows.Capacity)
                _rows.TrimToSize();
            UpdateScroll();
			InternalInvalidate();
		}

		/// <seealso cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.TimeRectangle"/>
		/// <returns>The row that contains position <code>position</code> or -1
		/// if the position falls outside any existing rows.</returns>
		public int RowFromPosition(int position)
		{
			// Converts a control y coordinate into sheet space. It returns -1 above the first row
			// and below the last row, because RowIndexFromPosition returns RowCount there.
			int row = RowIndexFromPosition(position + _verticalOffset
					- TimeRectangle.Y);
			if (row < 0)
				return -1;
			if (row >= RowCount)
				return -1;
			return row;
		}

		/// <summary>
		/// Indicates the position corresponding to the given row 
		/// (in pixels relative to top of the control).
		/// </summary>
		public int GetRowPosition(int rowIndex)
		{
			return TimeRectangle.Y + PositionFromRowIndex(rowIndex) - _verticalOffset;
		}
		
		/// <seealso cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.GetRowPosition(int)"/>
		public Rectangle GetRowBounds(int rowIndex)
		{
			Rectangle r = TimeRectangle;
			int y = r.Y + PositionFromRowIndex(rowIndex) - _verticalOffset;
			int h = GetRowHeight(rowIndex);
			return new Rectangle(r.X, y, r.Width, h);
		}

		/// <summary>
		/// Queues an invalidation for the specified row.
		/// </summary>
		/// <param name="rowIndex">The index of the row.</param>
		public void InvalidateRow(int rowIndex)
		{
			if (CanInvalidate)
			{
			    // Only the visible part is invalidated. Rows scrolled out of view give an empty
			    // intersection and cause no repaint.
			    Rectangle r = GetRowBounds(rowIndex);
				r.Intersect(TimeRectangle);
				if (r.Width != 0 && r.Height != 0)
					Invalidate(r);
			}
		}

		/// <summary>
		/// Creates the default styles for the <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet"/>
		/// Override this method in derived classes to change the default style
		/// and add default styles.
		/// </summary>
		protected virtual void CreateDefaultBarStyles()
		{
		}

		void BarStylesChanged(object sender, EventArgs e)
		{
			_stylesModified = true;
			ResetActivityBarStylesCache();
			InternalInvalidate();
		}
		
		/// <summary>
		/// Indicates the collection of non overlapping styles used to
		/// draw activities in the <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet"/>.
		/// </summary>
		[
		Category("Appearance"),
		MergableProperty(false),
		EditorAttribute("ILOG.Views.Gantt.Windows.Forms.Design.ActivityBarStyleCollectionEditor", typeof(System.Drawing.Design.UITypeEditor)),
		Description("The collection of styles for activities."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public ActivityBarStyleCollection ActivityBarStyles
		{
			get {
				return _activityBarStyles;
			}
		}

		internal bool ShouldSerializeActivityBarStyles()
		{
			return _stylesModified;
		}

		/// <summary>
		/// Resolves the sheet behind any wrapper types it accepts. Unknown types give null.
		/// </summary>
		static GanttSheet GetGanttSheet(Object instance)
		{
		    if (instance == null)
		      return null;
		    if (instance is GanttSheet)
		      return (GanttSheet)instance;
		    if (instance is ScrollGanttSheet)
		      return ((ScrollGanttSheet)instance).GanttSheet;
		    if (instance is HierarchyChart)
		      return ((HierarchyChart)instance).GanttSheet;
		    if (instance is ILOG.Views.Gantt.Web.UI.GanttSheet)
		      return ((ILOG.Views.Gantt.Web.UI.GanttSheet)instance).InnerControl;
		    if (instance is ILOG.Views.Gantt.Web.UI.ScrollGanttSheet)
		      return ((ILOG.Views.Gantt.Web.UI.ScrollGanttSheet)instance).InnerControl.GanttSheet;
		    if (instance is ILOG.Views.Gantt.Web.UI.HierarchyChart)
		      return ((ILOG.Views.Gantt.Web.UI.HierarchyChart)instance).InnerControl.GanttSheet;
		    return null;
		}

		internal static void SetDesignTimeBarStyles(Object instance,
				ActivityBarStyleCollection styles,
					ActivityBarStyleCollection collection)
		{
			styles.NumberOfLines();
			collection.NumberOfLines();
			styles.Set(collection);
		}
				
		
		internal void ResetActivityBarStyles(bool design)
		{
			ActivityBarStyles.NumberOfLines();
			ActivityBarStyles.Clear();
			CreateDefaultBarStyles();
			ActivityBarStyles.NumberOfLines();
			_stylesModified = false;
		}

		/// <summary>
		/// Restore the default activity bar styles defined by
		/// <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.CreateDefaultBarStyles"/>
		/// </summary>
		public void ResetActivityBarStyles()
		{
			ResetActivityBarStyles(DesignMode);
		}
		
		internal void ResetActivityBarStylesCache()
		{
			_stylesCache.Clear();
			foreach(ActivityBarStyle style in _activityBarStyles)
				style.ResetPropertyDescriptors();
		}
		
		internal void ResetActivityBarStyleCache(object obj)
		{
			_stylesCache.Remove(obj);
		}

		internal void ResetActivityBarStyleCache(ICollection collection)
		{
			foreach(object obj in collection)
				_stylesCache.Remove(obj);
		}

		ActivityBarStyleCollection GetCachedActivityBarStyles(object obj)
		{
			return (ActivityBarStyleCollection) _stylesCache[obj];
		}
		
		void AddActivityBarStylesToCache(
			object obj,
			ActivityBarStyleCollection styles)
		{
			_stylesCache[obj] = styles;
		}

		internal ActivityBarStyleCollection InternalGetActivityBarStyles(object obj)
		{
			return GetActivityBarStyles(obj);
		}


		/// <summary>
		/// Computes the styles for the object <code>obj</code> in the rows
		/// controlled by this <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet"/>.
		/// </summary>
		/// <remarks>
		/// All internal calls are done by using the internal method InternalGetActivityBarStyles,
		/// allowing subclasses to use an internal copy of the GetActivityBarStyles method.
		/// The default implementation of this method asks each activity bar style
		/// whether it accepts the given object, and caches the result.
		/// </remarks>
		protected virtual ActivityBarStyleCollection GetActivityBarStyles(
			object obj)
		{
			// Styles are computed once per object and cached. BarStylesChanged and model changes
			// clear the cache, so a changed Accept result is only seen after a reset.
			ActivityBarStyleCollection result = GetCachedActivityBarStyles(obj);
			if (result != null)
				return result;
			result = new ActivityBarStyleCollection();
			foreach(ActivityBarStyle style in _activityBarStyles)
			{
				if (style.Accept(obj))
					result.Add(style);
			}
			AddActivityBarStylesToCache(obj, result);
			return result;
		}



		internal class GanttSheetPrintContext : ILOG.Views.Gantt.Windows.Forms.TimeControl.PrintContext
		{
			public GanttSheetPrintContext(
					ILOG.Views.Gantt.Windows.Forms.Printing.TimePrintContext timeContext,
					RectangleF clientRect,
					int rowCount
				)
				: base(timeContext, Rectangle.Round(clientRect), rowCount)
			{
			}


			public int Width
			{
				get {
					return ClientRect.Width;
				}
			}

			public int FirstVisibleRow
			{
				get {
					return 0;
				}
			}
		}

		private GanttSheetPrintContext GanttSheetPrintingContext
		{
			get {
				return (GanttSheetPrintContext)PrintingContext;
			}
		}

		/// <summary>
		/// Prints the entire chart using a print preview dialog.
		/// </summary>
		/// <param name="pe">A
		/// <see cref="System.Drawing.Printing.PrintPageEventArgs"/> from the
		/// printer that controls the printing process.</param>
		/// <param name="context">A
		/// <see cref="ILOG.Views.Gantt.Windows.Forms.Printing.TimePrintContext"/> that was
		/// returned by a previous call to <see cref="ILOG.Views.Gantt.Windows.Forms.Printing.TimeChartPrintDocument.BeginPrint"/>.</param>
		/// <param name="bounds">A <see cref="System.Drawing.RectangleF"/>
		/// where the chart will be drawn.</param>
		/// <seealso cref="ILOG.Views.Gantt.Windows.Forms.TimeControl.BeginPrint(System.Drawing.Printing.PrintDocument, bool)"/>
		/// <seealso cref="ILOG.Views.Gantt.Windows.Forms.Printing.TimeChartPrintDocument"/>
		public virtual void Print(
			System.Drawing.Printing.PrintPageEventArgs pe,
			ILOG.Views.Gantt.Windows.Forms.Printing.TimePrintContext context,
			RectangleF bounds
			)
		{
			Graphics g = pe.Graphics;
			// A print context may already be set by a caller. A local one is created only if none
			// exists and is always cleared afterwards.
			bool localPrinting = !IsPrinting();

			if (localPrinting)
			{
				PrintingContext = new GanttSheetPrintContext(context,
					 bounds, RowCount);
			}
			try
			{
				PaintBackgroundRows(g);
				PaintGrids(g, false);
				PaintRows(g);
				PaintGrids(g, true);
				PaintDateIndicators(g);
			}
			finally
			{
				if (localPrinting)
					PrintingContext = null;
			}
		}

		DrawGanttSheetRowEventHandler de;

		/// <summary>
		/// Draws a row of the sheet, if <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.OwnerDraw"/> is set to true.
		/// </summary>
		[Category("Behavior"),
		Description("Occurs when the Gantt sheet draws rows in owner draw mode.")]
		public event DrawGanttSheetRowEventHandler DrawRow
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { de += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { de -= value; }
		}

		internal int ComputeStyleLines()
		{
			return ActivityBarStyles.NumberOfLines();
		}

		internal int GetStyleHeight()
		{
			return GetStyleHeight(0);
		}

		internal int GetStyleHeight(int margin)
		{
			int nLines = ComputeStyleLines();
			// The bar sits under nLines - 1 text lines, each a font height plus margin tall. For
			// example, with FontHeight 13, margin 2, three lines and a bar height of 13: (13 + 2)
			// * 2 + 13 + 2 = 45.
			int textHeight = (FontHeight + margin) * (nLines - 1);
			return textHeight + ActivityBarHeight + margin;
		}

		internal int GetFontHeight()
		{
			if (_fontHeight == -1)
				_fontHeight = FontHeight;
			return _fontHeight;
		}

		/// <summary>
		/// Returns an <see cref="System.Drawing.Image"/> of the sheet.
		/// </summary>
		/// <param name="format">A
		/// <see cref="System.Drawing.Imaging.PixelFormat"/> that represents
		/// the color format of the requested <see cref="System.Drawing.Image"/>.</param>
		/// <returns>An <see cref="System.Drawing.Image"/>, or <code>null</code> if an
		/// <see cref="System.Drawing.Image"/> cannot be returned.</returns>
		public override Image ToImage(PixelFormat format)
		{
			Image img = base.ToImage(format);
			// Scrollbars are child windows and not part of the base image, so the visible ones are
			// painted on top.
			if (img != null && (GetFlag(FlagHScrollBarVisible) || GetFlag(FlagVScrollBarVisible)))
			{
				using (Graphics g = Graphics.FromImage(img))
				{
					if (_hScrollBar != null && GetFlag(FlagHScrollBarVisible))
					{
						using (ScrollBarWrapper wr = new ScrollBarWrapper(_hScrollBar))
						    wr.Paint(g, _hScrollBar.Location);
					}
					if (_vScrollBar != null && GetFlag(FlagVScrollBarVisible))
					{
						using (ScrollBarWrapper wr = new ScrollBarWrapper(_vScrollBar))
							wr.Paint(g, _vScrollBar.Location);
					}
				}
			}
			return img;
		}

		/// <seealso cref="System.Windows.Forms.Control.OnPaintBackground"/>
		protected override void OnPaintBackground(PaintEventArgs pe)
		{
			Rectangle tr = TimeRectangle;
			Rectangle cr = ClientRectangle;

			// A border makes the time rectangle smaller than the client area. The frame area is
			// then filled with BackgroundColor even when an image covers the time area.
			bool hasBorder = tr != cr;
			Image img = BackgroundImage;
			bool useImage = img != null && !SystemInformation.HighContrast;

			if (hasBorder || !useImage)
				PaintBackground(pe.Graphics, cr, BackgroundColor);
			if (useImage)
				PaintBackgroundImage(pe.Graphics, tr, img);
		}

		/// <seealso cref="System.Windows.Forms.Control.OnPaint"/>
		protected override void OnPaint(PaintEventArgs pe)
		{
			Graphics g = pe.Graphics;
			// The corner square between two visible scrollbars belongs to neither scrollbar, so it
			// is filled here.
			PaintRectangleBetweenScrollBars(g);

			// Paint the background rows:
			Region clip = g.Clip;
			// Row painting is limited to the time area, so it never draws under the scrollbars.
			// The previous clip is restored even if painting throws.
			g.IntersectClip(TimeRectangle);

			try
			{
				// The painting order sets the layering: row backgrounds, grids below the rows, row
				// content, grids on top, then date indicators above everything.
				PaintBackgroundRows(g);
				PaintGrids(g, false);
				PaintRows(g);
				PaintGrids(g, true);
				PaintDateIndicators(g);
			}
			finally
			{
				g.Clip = clip;
			}			
			base.OnPaint(pe);
		}
		

		/// <summary>
		/// Grids normally stop at the bottom of the last row. When printing or with
		/// VerticalGridToBottom they fill the whole time area. With no rows they get an empty
		/// rectangle.
		/// </summary>
		private Rectangle GetGridTimeRectangle()
		{
			Rectangle r;
			if (IsPrinting() || GetFlag(FlagPaintGridToBottom))
				r = TimeRectangle;
			else
			{
				if (RowCount == 0)
					return Rectangle.Empty;

				r = TimeRectangle;
				int rowBottom = GetRowPosition(RowCount - 1)
					+ GetRowHeight(RowCount - 1);
				r.Height = Math.Min(r.Height, rowBottom);
			}
			return r;
		}

		private void PaintDateIndicators(Graphics g)
		{
			if (DateIndicators.Count != 0)
			{
				Region clip = g.Clip;
				RectangleF tr = GetGridTimeRectangle();
				// An empty area (no rows and no grid to the bottom) paints no indicators.
				if (tr.Height == 0 || tr.Width == 0)
				    return;
				g.IntersectClip(tr);
				try
				{
					foreach(DateIndicator ind in DateIndicators)
						ind.Paint(g, tr);
				}
				finally
				{
					g.Clip = clip;
				}
			}
		}

		private void PaintRectangleBetweenScrollBars(Graphics g)
		{
			int vWidth = VScrollBarWidth;
			int hWidth = HScrollBarHeight;
			if (vWidth != 0 && hWidth != 0)
			{
				Size sz = ClientSize;
				if (IsRightToLeft())
					g.FillRectangle(SystemBrushes.Control, 0, sz.Height - hWidth, vWidth, hWidth);
				else g.FillRectangle(SystemBrushes.Control, sz.Width - vWidth, sz.Height - hWidth, vWidth, hWidth);
			}		
		}

		private static readonly string LicenseTitle = "ILOG Gantt for .NET";
		private static Font LicenseTitleFont;
		private static Font LicenseMsgFont;
		private static Brush LicenseBrush;
		private static int LicenseMsgSize;
		private static string LicenseMsg;

		private static void InitLicenseMessage(Graphics g, string msg)
		{
			LicenseMsg = msg;
			LicenseTitleFont = new Font("Arial", 22, FontStyle.Bold);
			LicenseMsgFont = new Font("Arial", 16, FontStyle.Bold);
			LicenseBrush = new SolidBrush(Color.FromArgb(200, Color.IndianRed));
			int sw1 = (int) g.MeasureString(LicenseTitle, LicenseTitleFont).Width;
			int sw2 = (int) g.MeasureString(LicenseMsg, LicenseMsgFont).Width;
			LicenseMsgSize = Math.Max(sw1, sw2);
		}
		
		private void InitEvalMessage(Graphics g)
		{
			// The banner text and fonts are static and built only once per process, so the first
			// message built is the one kept.
			if (LicenseMsg != null)
				return;

			string msg = "Evaluation Version Expires on ";
			msg += ((ILOGLicense) _license).ExpirationDate.ToShortDateString();

		    InitLicenseMessage(g, msg);
		}

		private void InitEnterpriseMessage(Graphics g)
		{
			if (LicenseMsg != null)
				return;
			string msg = "Project Management option not licensed";
			InitLicenseMessage(g, msg);
		}

		private void PaintLicenseDecoration(Graphics g)
		{
			DateTime d1 = GetTime(DateTime.Today, LicenseMsgSize);
			TimeSpan step = d1.Subtract(DateTime.Today);
			DefaultTimeSampler sampler = new DefaultTimeSampler(FirstVisibleTime,
					    LastVisibleTime,
					    step,
					    4);
			// The sampler starts one step early, so a banner that begins left of the view still
			// shows its visible part.
			sampler.StartTime = sampler.StartTime.Subtract(step);
			const int decalY = 300;
			// The banner's vertical start follows the scroll offset modulo the tile spacing, so
			// the tiles move with the rows without drifting.
			int currentVOffset = VerticalOffset % decalY;
			int startY = TimeRectangle.Y - currentVOffset;
			int stopY = TimeRectangle.Bottom;
			foreach(DateTime d in sampler)
			{
				float x = (float)GetLocation(d);
				for (int y = startY + 50; y < stopY; y += decalY)
				{
					g.DrawString(LicenseTitle, LicenseTitleFont, LicenseBrush, x, (float)y);
					g.DrawString(LicenseMsg, LicenseMsgFont, LicenseBrush,
						x, y + LicenseTitleFont.GetHeight() + 5);
				}
			}
		}


		private void PaintGrids(Graphics g, bool showOnTop)
		{
			_grids.Paint(g, GetGridTimeRectangle(), showOnTop);
			// The banner is drawn only in the under-rows pass, so rows paint over it.
			if (!showOnTop)
			{
				if (((ILOGLicense) _license).IsEval)
				{
					InitEvalMessage(g);
					PaintLicenseDecoration(g);
				}
				else if (GanttModel is ProjectSchedulingModel
						&& !((ILOGLicense) _license).IsEnterprise)
				{
					InitEnterpriseMessage(g);
					PaintLicenseDecoration(g);
				}
			}
		}

		/// <summary>
		/// Paints a row in the sheet.
		/// </summary>
		/// <remarks><para>
		/// The parameter <code>rowIndex</code> is the index of the row of 
		/// the sheet to paint.
		/// The rectangle <code>rowBounds</code> must be used to compute the
		/// region of the graphics to paint.
		/// The font, fore and back brushes are the row's default font and
		/// brushes obtained from the sheet.
		/// </para>
		/// <para>
		/// The default implementation paints nothing; derived classes
		/// override this method to paint the content of the rows.
		/// </para>
		/// </remarks>
		protected internal virtual void PaintRow(
			Graphics g,
			int rowIndex,
			Rectangle rowBounds,
			Font font,
			Brush fore,
			Brush back,
			bool rightToLeft
		)
		{
		}

		/// <summary>
		/// Paints the background of a row in the sheet.
		/// </summary>
		/// <remarks><para>
		/// This method fills the background of the row in the sheet
		/// with the given brush. It is used internally by the sheet to
		/// paint each row, and can be overridden to provide a
		/// specific fill of the background.
		/// </para></remarks>
		protected internal virtual void PaintRowBackground(Graphics g, int rowIndex, Rectangle rowBounds,
			Brush brush)
		{
			g.FillRectangle(brush, rowBounds);
		}
		
		private void PaintRows(Graphics g)
		{
			int n = RowCount;
			if (n == 0)
				return;

			Rectangle bounds = TimeRectangle;

			int firstVisibleRow = IsPrinting()
				? GanttSheetPrintingContext.FirstVisibleRow
				: FirstVisibleRow;
			int w = IsPrinting()
				? GanttSheetPrintingContext.Width - bounds.X
				: bounds.Width;

			Rectangle clip = DrawUtil.CropRectangle(g.ClipBounds);
			Rectangle rowBounds = new Rectangle(bounds.X, bounds.Y, w, 0);

			bool rightToLeft = IsRightToLeft();

			Region savedClip = g.Clip;
			Brush backColorBrush = BackColor.IsSystemColor 
				                       ? SystemBrushes.FromSystemColor(
					                         BackColor)
				                       : new SolidBrush(BackColor);
			Brush foreColorBrush = ForeColor.IsSystemColor
				                       ? SystemBrushes.FromSystemColor(
					                         ForeColor)
				                       : new SolidBrush(ForeColor);
			Brush alternatingBackColorBrush = AlternatingBackColor.IsSystemColor
				                                  ? SystemBrushes.FromSystemColor(
					                                    AlternatingBackColor)
				                                  : new SolidBrush(
					                                    AlternatingBackColor);
			Brush selectionBackColorBrush = SelectionBackColor.IsSystemColor
				                                ? SystemBrushes.FromSystemColor(
					                                  SelectionBackColor)
				                                : new SolidBrush(
					                                  SelectionBackColor);
			Brush selectionForeColorBrush = SelectionForeColor.IsSystemColor
				                                ? SystemBrushes.FromSystemColor(
					                                  SelectionForeColor)
				                                : new SolidBrush(
					                                  SelectionForeColor);
			Pen gridPen = SystemPens.Control;
			int h1 = 0;
			if (GridLineStyle != GridLineStyle.None)
			{
                    gridPen = new Pen(_gridLineColor);
				switch (GridLineStyle)
				{
					case GridLineStyle.Dot:
						gridPen.DashStyle = DashStyle.Dot;
						break;
					case GridLineStyle.Dash:
						gridPen.DashStyle = DashStyle.Dash;
						break;
					case GridLineStyle.DashDot:
						gridPen.DashStyle = DashStyle.DashDot;
						break;
					case GridLineStyle.DashDotDot:
						gridPen.DashStyle = DashStyle.DashDotDot;
						break;
				}
				int total = 0;
				// DashPattern is only read for non-solid pens. With a solid pen, total stays 0 and
				// no offset is applied.
				if (gridPen.DashStyle != DashStyle.Solid)
				{
					foreach(float val in gridPen.DashPattern)
					{
					    float floatVal = val;
						total += ((int) floatVal);
					}
				}
				// The dash offset is tied to ReferenceDate, so the dashes of the horizontal grid
				// lines stay in place on the timeline while it scrolls. For example, with a
				// pattern total of 4 and a ReferenceDate location of -10, h1 is 2. A location of 5
				// gives -5 % 4 = -1, which is wrapped to 3.
				if (total != 0)
				{
					double forOffset = - GetLocation(ReferenceDate);
					h1 = ((int) System.Math.Floor(forOffset)) % total;
					// C# % keeps the sign of the dividend, so negative remainders are shifted back
					// into the range 0 to total-1.
					if (h1 < 0)
						h1 = total + h1;
				}
			}

			Font font = Font;
			try
			{
				int y = rowBounds.Y;
				for (int i = firstVisibleRow; i < n; i++)
				{
					int h = GetRowHeight(i);
					rowBounds.Y = y;
					rowBounds.Height = h;
					// A row is painted only if it touches the clip. The edges are inclusive, so
					// the grid line on a row's last pixel is redrawn.
					if (y <= clip.Bottom && y + h >= clip.Y)
					{
						// Each row is clipped to its own bounds, so PaintRow and owner drawing
						// cannot paint over neighbouring rows.
						g.Clip = savedClip;
						g.IntersectClip(rowBounds);
						Brush fore;
						Brush back;
						if (!IsPrinting()
						    && ShowSelectedRows
						    && RowController.IsSelected(i))
						{
							back = selectionBackColorBrush;
							fore = selectionForeColorBrush;
						}
						else 
						{
						    fore = foreColorBrush;
						    // Even rows use BackColor and odd rows AlternatingBackColor. Selected
						    // rows override both, except when printing.
						    if (i % 2 == 0)
						        back = backColorBrush;
						    else back = alternatingBackColorBrush;
						}
						if (OwnerDraw)
						{
							_ownerDrawArgs.Initialize(g, this, i,
								rowBounds, back, fore, Font,
								false, rightToLeft);
							OnDrawRow(_ownerDrawArgs);
							_ownerDrawArgs.Clean();
						}
						else PaintRow(g, i, rowBounds, font, fore, back,
							    IsRightToLeft());
						if (GridLineStyle != GridLineStyle.None)
							g.DrawLine(gridPen, rowBounds.X - h1,
							rowBounds.Bottom - 1,
							rowBounds.Right, rowBounds.Bottom - 1);
					}
					y += h;
					// Rows are laid out from the top, so once y passes the clip no later row can
					// be visible.
					if (y > clip.Bottom)
						break;
				}
			}
			finally
			{
				// Only brushes and pens created here are disposed. System brushes and SystemPens
				// are shared and must stay alive.
				if (GridLineStyle != GridLineStyle.None)
					gridPen.Dispose();
				if (!BackColor.IsSystemColor)
					backColorBrush.Dispose();
				if (!ForeColor.IsSystemColor)
					foreColorBrush.Dispose();
				if (!AlternatingBackColor.IsSystemColor)
					alternatingBackColorBrush.Dispose();
				if (!SelectionBackColor.IsSystemColor)
					selectionBackColorBrush.Dispose();
				if (!SelectionForeColor.IsSystemColor)
					selectionForeColorBrush.Dispose();
				g.Clip = savedClip;
			}	
		}

		void PaintBackgroundRows(Graphics g)
		{
			int n = RowCount;
			if (n == 0)
				return;

			int firstVisibleRow = IsPrinting()
				? GanttSheetPrintingContext.FirstVisibleRow
				: FirstVisibleRow;

			Brush backColorBrush = BackColor.IsSystemColor 
				                       ? SystemBrushes.FromSystemColor(BackColor)
                                       : new SolidBrush(BackColor);
			Brush alternatingBackColorBrush = AlternatingBackColor.IsSystemColor
				                              ? SystemBrushes.FromSystemColor(
					                                AlternatingBackColor)
				                              : new SolidBrush(
					                                AlternatingBackColor);
			Brush selectionBackColorBrush = SelectionBackColor.IsSystemColor
				                            ? SystemBrushes.FromSystemColor(
					                              SelectionBackColor)
				                            : new SolidBrush(
					                              SelectionBackColor);

			Rectangle clip = DrawUtil.CropRectangle(g.ClipBounds);
			// The clip is widened by one pixel so rows whose edge just touches the invalid area
			// are still filled.
			clip.Inflate(1, 1);
			bool hasImage = BackgroundImage != null;
			
			Rectangle r = TimeRectangle;
			try
			{
					for (int i = firstVisibleRow; i < n; i++)
					{
						// With a background image, unselected rows are left unfilled so the image
						// shows. Selected rows are always filled.
						bool paintBackground = !hasImage;
						int h = GetRowHeight(i);
						r.Height = h;
						Brush back;
						if (!IsPrinting()
						    && ShowSelectedRows
						    && RowController.IsSelected(i))
						{
							back = selectionBackColorBrush;
							paintBackground = true;
						}
				        else if (i % 2 == 0)
				            back = backColorBrush;
				        else back = alternatingBackColorBrush;

						if (paintBackground)
						{
							if (OwnerDraw)
							{
								_ownerDrawArgs.Initialize(g, this, i, r, back,
								    null, null, true, IsRightToLeft());
								OnDrawRow(_ownerDrawArgs);
								_ownerDrawArgs.Clean();
							}
							else PaintRowBackground(g, i, r, back);
						}
						r.Y += h;
						if (r.Y > clip.Bottom)
							break;
					}
			}
			finally
			{
				if (!BackColor.IsSystemColor)
					backColorBrush.Dispose();
				if (!AlternatingBackColor.IsSystemColor)
					alternatingBackColorBrush.Dispose();
				if (!SelectionBackColor.IsSystemColor)
					selectionBackColorBrush.Dispose();
			}
		}

		/// <summary>
		/// Indicates the ToolTip associated with this
		/// <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet"/>.
		/// </summary>
		/// <remarks>
		/// This control is used to display tooltips on the date
		/// and activity bars.
		/// Use the <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.ShowTooltips"/> and
		/// <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.ShowEditingToolTips"/> properties
		/// to set the visibility of this ToolTip.
		/// </remarks>
		[Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ToolTip ToolTip
		{
			get {
				return _tooltip;
			}
		}
			
		/// <summary>
		/// Occurs when an interaction starts on the control.
		/// </summary>
		[Category("Behavior"),
		Description("Occurs when an interaction starts on the control.")]
		public event EventHandler BeginInteraction 
		{
			add {
				Events.AddHandler(EventBeginInteraction, value);
			}
			remove {
				Events.RemoveHandler(EventBeginInteraction, value);
			}
		}

		/// <summary>
		/// Indicates that an interaction has started on the control.
		/// </summary>
		/// <param name="args">An EventArgs containing the event data</param>
		protected virtual void OnBeginInteraction(EventArgs args)
		{
			FireEvent(EventBeginInteraction, args);
		}

		/// <summary>
		/// Occurs when an interaction ends on the control.
		/// </summary>
		[Category("Behavior"),
		Description("Occurs when an interaction ends on the control.")]
		public event EventHandler EndInteraction
		{
			add {
				Events.AddHandler(EventEndInteraction, value);
			}
			remove {
				Events.RemoveHandler(EventEndInteraction, value);
			}
		}

		/// <summary>
		/// Indicates that an interaction has been ended on the control.
		/// </summary>
		/// <param name="args">An EventArgs containing the event data</param>
		protected virtual void OnEndInteraction(EventArgs args)
		{
			FireEvent(EventEndInteraction, args);
		}
		
		UnhandledExceptionEventHandler df;
		
		/// <summary>
		/// Occurs when an exception is being thrown during 
		/// an interaction in the control.
		/// </summary>
		[Category("Behavior"),
		Description("Occurs when an exception is being thrown during " 
			+ "an interaction in the control.")]
		public event UnhandledExceptionEventHandler InteractionException
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { df += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { df -= value; }
		}

		/// <summary>
		/// Indicates that an exception has been thrown during an
		/// interaction in the control.
		/// </summary>
		/// <param name="args">An
		/// <see cref="System.UnhandledExceptionEventArgs"/> that contains the
		/// event data.</param>
		protected virtual void OnInteractionException(UnhandledExceptionEventArgs args)
		{
			if (df != null)
				df(this, args);	
		}

		/// <summary>
		/// Allows multiple rows to be selected.
		/// </summary>
		/// <remarks>
		/// <para>
		/// You can select multiple rows by using the <b>ctrl</b> to select multiple rows
		/// and the <b>shift</b> key to select all the rows in between two positions.
		/// </para>
		/// <para>
		/// If this property is set to <code>false</code> only one row can be selected
		/// at a time.
		/// </para>
		/// <seealso cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.ShowSelectedRows"/>
		/// <seealso cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.CanEditActivities"/>
		/// </remarks>
		[
		Description("Allows multiple rows to be selected.") ,
		Category("Behavior"),
		DefaultValue(true),
		BrowsableAttribute(true),
		LocalizableAttribute(true)
		]
		public bool MultiSelect
		{
			get {
				return GetFlag(FlagMultiSelect);
			}
			set {
				if (MultiSelect != value)
				{
					SetFlag(FlagMultiSelect, value);
					OnMultiSelectChanged(EventArgs.Empty);
				}
			}
		}
		
		/// <summary>
		/// Occurs when the MultiSelect property is changed on the control.
		/// </summary>
		[Category("Property Changed"),
		 Description("Occurs when the MultiSelect property is changed "
		             + "on the control.")]
		public event EventHandler MultiSelectChanged
		{
			add {
				Events.AddHandler(EventMultiSelectChanged, value);
			}
			remove {
				Events.RemoveHandler(EventMultiSelectChanged, value);
			}
		}

		/// <summary>
		/// Indicates that the <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.MultiSelect"/> property has changed.
		/// </summary>
		/// <param name="e">An EventArgs containing the event data.</param>
		protected virtual void OnMultiSelectChanged(EventArgs e)
		{
			FireEvent(EventMultiSelectChanged, e);
		}

		BeforeEditActivityEventHandler dh;

		/// <summary>
		/// Occurs when a task or resource or assignement is modified
		/// in a ProjectSchedulingModel.
		/// </summary>
		/// <remarks>
		/// This event is fired before the task property are adjusted following
		/// a user manipulation in the Gantt Sheet.
		/// </remarks>
		[
			Category("Behavior"),
			Description("Event fired before the time interval of an activity is changed using the mouse pointer.")
		]
		public event BeforeEditActivityEventHandler BeforeEditActivity
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { dh += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { dh -= value; }
		}

		/// <summary>
		/// Indicates that a task or resource or assignment is about 
		/// to be modified by an user manipulation in a Gantt Sheet.
		/// </summary>
		/// <remarks>
		/// Derived classes may alter the behavior of activity manipulation
		/// by changing the values in the <see cref="ILOG.Views.Gantt.Windows.Forms.BeforeEditActivityEventArgs"/> before and after calling
		/// the base method.
		/// </remarks>
		/// <param name="e">A
		/// <see cref="ILOG.Views.Gantt.Windows.Forms.BeforeEditActivityEventArgs"/> that
		/// contains the event data.</param>
		protected virtual void OnBeforeEditActivity(BeforeEditActivityEventArgs e)
		{
			if (dh != null)
				dh(this, e);
		}

		/// <summary>
		/// Indicates the ActivityToolTip associated with activity's bar
		/// </summary>
		[
			Description("The format of tooltip for activities."),
			Category("Behavior")
		]
		public string ActivityToolTip
		{
			get {
				return _activityTooltip;
			}
			set {
				if (value == null)
					value = string.Empty;
				if (value != _activityTooltip)
				{
					// Parsing runs before any field changes, so an invalid expression throws and
					// leaves the current tooltip in place.
					Expression e = new Expression(value);
					e.Parse();
					_activityTooltip = value;
					_activityTooltipExpression = e;
					OnActivityToolTipChanged(EventArgs.Empty);
				}
			}
		}

		internal bool ShouldSerializeActivityToolTip()
		{
			return ActivityToolTip != _defaultActivityToolTipFormat;
		}

		internal void ResetActivityToolTip()
		{
			ActivityToolTip = _defaultActivityToolTipFormat;
		}

		/// <summary>
		/// Occurs when the ActivityToolTip property is changed on the control.
		/// </summary>
		[Category("Property Changed"),
		Description("Occurs when the ActivityToolTip property is changed on the control.")]
		public event EventHandler ActivityToolTipChanged		
		{
			add {
				Events.AddHandler(EventActivityToolTipChanged, value);
			}
			remove {
				Events.RemoveHandler(EventActivityToolTipChanged, value);
			}
		}

		/// <summary>
		/// Indicates that the <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.ActivityToolTip"/> property has changed.
		/// </summary>
		/// <param name="e">An EventArgs containing the event data.</param>
		protected virtual void OnActivityToolTipChanged(EventArgs e)
		{
			FireEvent(EventActivityToolTipChanged, e);
		}

		/// <summary>
		/// Indicates if a tooltip is shown over activity bar while editing
		/// </summary>
		[
		Category("Behavior"),
		Description("Indicates whether tooltips should be displayed on activities."),
		DefaultValue(true)
		]
		public bool ShowEditingToolTips
		{
			get {
				return GetFlag(FlagShowEditingTooltips);	
			}
			set {
				if (value != ShowEditingToolTips)
				{
					SetFlag(FlagShowEditingTooltips, value);
					OnShowEditingToolTipsChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Occurs when the ShowEditingToolTips property is changed on the control.
		/// </summary>
		[Category("Property Changed"),
		Description("Occurs when the ShowEditingToolTips property is changed on the control.")]
		public event EventHandler ShowEditingToolTipsChanged
		{
			add {
				Events.AddHandler(EventShowEditingToolTipsChanged, value);
			}
			remove {
				Events.RemoveHandler(EventShowEditingToolTipsChanged, value);
			}
		}

		/// <summary>
		/// Indicates that the <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.ShowEditingToolTips"/> property has changed.
		/// </summary>
		/// <param name="e">An EventArgs containing the event data.</param>
		protected virtual void OnShowEditingToolTipsChanged(EventArgs e)
		{
			FireEvent(EventShowEditingToolTipsChanged, e);
		}

		/// <summary>
		/// Indicates if a tooltip is shown over activity bar
		/// </summary>
		[
		DefaultValue(true),
		Category("Behavior"),
		Description("Indicates whether tooltips should be displayed on activities.")
		]
		
		public bool ShowTooltips
		{
			get {
				return GetFlag(FlagShowTooltips);	
			}
			set {
				if (value != ShowTooltips)
				{
					SetFlag(FlagShowTooltips, value);
					OnShowToolTipsChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Occurs when the ShowTooltips property is changed on the control.
		/// </summary>
		[Category("Property Changed"),
		Description("Occurs when the ShowTooltips property is changed on the control.")]
		public event EventHandler ShowToolTipsChanged
		{
			add {
				Events.AddHandler(EventShowToolTipsChanged, value);
			}
			remove {
				Events.RemoveHandler(EventShowToolTipsChanged, value);
			}
		}

		/// <summary>
		/// Indicates that the <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.ShowTooltips"/> property has changed.
		/// </summary>
		/// <param name="e">An EventArgs containing the event data.</param>
		protected virtual void OnShowToolTipsChanged(EventArgs e)
		{
			FireEvent(EventShowToolTipsChanged, e);
		}

		/// <summary>
		/// Indicates if tooltips are shown using the activity bar styles tooltips.
		/// </summary>
		[
		DefaultValue(true),
		Category("Behavior"),
		Description("Indicates whether tooltips should be displayed using " 
		    + "activity bar styles.")
		]
		
		public bool EnableStyleToolTips
		{
			get {
				return GetFlag(FlagEnableStyleToolTip);	
			}
			set {
				if (value != EnableStyleToolTips)
				{
					SetFlag(FlagEnableStyleToolTip, value);
					OnEnableStyleToolTipsChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Occurs when the EnableStyleToolTips property is changed on the control.
		/// </summary>
		[Category("Property Changed"),
		Description("Occurs when the EnableStyleToolTips property is changed on the control.")]
		public event EventHandler EnableStyleToolTipsChanged
		{
			add {
				Events.AddHandler(EventEnableStyleToolTipsChanged, value);
			}
			remove {
				Events.RemoveHandler(EventEnableStyleToolTipsChanged, value);
			}
		}

		/// <summary>
		/// Indicates that the <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.EnableStyleToolTips"/> property has changed.
		/// </summary>
		/// <param name="e">An EventArgs containing the event data.</param>
		protected virtual void OnEnableStyleToolTipsChanged(EventArgs e)
		{
			FireEvent(EventEnableStyleToolTipsChanged, e);
		}

		
		/// <summary>
		/// Indicates whether time scrolling should be instantaneous or
		/// delayed until the user releases the thumb.
		/// </summary>
		[
		DefaultValue(true),
		Category("Behavior"),
		Description("Indicates if scrolling with the time scrollbar is " 
			+ "instantaneous or delayed until the user releases the thumb."),
		LocalizableAttribute(true)
		]
		public bool InstantTimeScrolling
		{
			get {
				return _hScrollBar.InstantTimeScrolling;
			}
			set {
				_hScrollBar.InstantTimeScrolling = value;
			}
		}
		
		/// <summary>
		/// Indicates whether the user can modify the start time, end time or duration of
		/// the displayed activities with the mouse pointer.
		/// </summary>
		[
		DefaultValue(true),
		Category("Behavior"),
		Description("Indicates whether the user can modify the start time, end time or " + 
			"duration of the displayed activities with the mouse pointer.")
		]
		public bool CanEditActivities
		{
			get {
				return GetFlag(FlagCanEditActivities);
			}
			set {
				if (value != CanEditActivities)
				{
					SetFlag(FlagCanEditActivities, value);
					OnCanEditActivitiesChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Occurs when the CanEditActivities property is changed on the control.
		/// </summary>
		[Category("Property Changed"),
		Description("Occurs when the CanEditActivities property is changed on the control.")]
		public event EventHandler CanEditActivitiesChanged
		{
			add {
				Events.AddHandler(EventCanEditActivitiesChanged, value);
			}
			remove {
				Events.RemoveHandler(EventCanEditActivitiesChanged, value);
			}
		}

		/// <summary>
		/// Indicates that the <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.CanEditActivities"/> property has changed.
		/// </summary>
		/// <param name="e">An EventArgs containing the event data.</param>
		protected virtual void OnCanEditActivitiesChanged(EventArgs e)
		{
			FireEvent(EventCanEditActivitiesChanged, e);
		}

		/// <summary>
		/// Indicates whether modifications of activity time intervals with the mouse pointer are instantaneous.
		/// </summary>
		[
		DefaultValue(true),
		Category("Behavior"),
		Description("Indicates whether the modification of the time interval of an activity with the mouse pointer is instantaneous.")
		]
		public bool InstantEditing
		{
			get {
				return GetFlag(FlagInstantEditing);
			}
			set {
				if (value != InstantEditing)
				{
					SetFlag(FlagInstantEditing, value);
					OnInstantEditingChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Occurs when the InstantEditing property is changed on the control.
		/// </summary>
		[Category("Property Changed"),
		Description("Occurs when the InstantEditing property is changed on the control.")]
		public event EventHandler InstantEditingChanged
		{
			add {
				Events.AddHandler(EventInstantEditingChanged, value);
			}
			remove {
				Events.RemoveHandler(EventInstantEditingChanged, value);
			}
		}

		/// <summary>
		/// Indicates that the <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.InstantEditing"/> property has changed.
		/// </summary>
		/// <param name="e">An EventArgs containing the event data.</param>
		protected virtual void OnInstantEditingChanged(EventArgs e)
		{
			FireEvent(EventInstantEditingChanged, e);
		}

		internal void SetTemporaryCursor(Cursor c)
		{
			// Only the first temporary cursor saves the original. Nested temporary cursors restore
			// straight back to it.
			if(!GetFlag(FlagCursorNeedRestore))
			{	
				SetFlag(FlagCursorNeedRestore, true);
				_restoreCursor = Cursor;
			}
			Cursor = c;
		}

		internal void RestoreCursor()
		{
			if (GetFlag(FlagCursorNeedRestore))
			{
				SetFlag(FlagCursorNeedRestore, false);
				Cursor = _restoreCursor;
			}
		}

		/// <summary>
		/// Indicates the tooltip for an object and Style.
		/// </summary>
		/// <remarks>
		/// <para>
		/// The method <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.GetStyleToolTip(object, ActivityBarStyle)"/>
		/// is used by the GanttSheet when building the tooltip to display for the
		/// <see cref="ILOG.Views.Gantt.Windows.Forms.ActivityBarStyle"/> <code>style</code>
		/// </para>
		/// <para>
		/// Override this method to customaize your tooltips.
		/// </para>
		/// <seealso cref="ILOG.Views.Gantt.Windows.Forms.ActivityBarStyle.GetToolTip"/>
		/// </remarks>
		public virtual string GetStyleToolTip(
			Object obj,
			ActivityBarStyle style)
		{
			return style.GetToolTip(obj);
		}
		
		/// <summary>
		/// Obtains the cursor to be used inside a <see cref="ILOG.Views.Gantt.Windows.Forms.ActivityBarStyle"/> for a particular
		/// object.
		/// </summary>
		/// <remarks>
		/// If the style provides no cursor for the given action, the
		/// resize or move cursors of the sheet are returned.
		/// Override this method to customize your cursors.
		/// </remarks>
		public virtual Cursor GetStyleCursor(
			Object obj,
			ActivityBarStyle style,
			ActivityBarStyle.EditAction action
			)
		{
			Cursor cursor = style.GetCursor(obj,action);
		    if (cursor != null)
				return cursor;

			// With no cursor from the style, the start and end edges use the west and east resize
			// cursors. Their sides are swapped in right-to-left layout.
			switch (action)
			{
				case ActivityBarStyle.EditAction.FromProperty:
					return IsRightToLeft() ? SizeEastCursor : SizeWestCursor;
				case ActivityBarStyle.EditAction.ToProperty:
					return IsRightToLeft() ? SizeWestCursor : SizeEastCursor;
				case ActivityBarStyle.EditAction.FromAndToProperties:
					return MoveCursor;
				default:
					return null;
			}
		}

		/// <summary>
		/// Indicates the time interpretation for an object and Style.
		/// </summary>
		/// <remarks>
		/// <para>
		/// The method <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.GetStyleEditAction"/>
		/// is used by the GanttSheet when dealing with and activity the
		/// <see cref="ILOG.Views.Gantt.Windows.Forms.ActivityBarStyle"/> <code>style</code>
		/// that is used to determine how editing should be done for the
		/// given activity.
		/// </para>
		/// <para>
		/// Override this method to customize the editing behavior.
		/// </para>		
		/// <seealso cref="ILOG.Views.Gantt.Windows.Forms.ActivityBarStyle.GetEditAction"/>
		/// </remarks>
		public virtual ActivityBarStyle.EditAction GetStyleEditAction(
			Object obj,
			ActivityBarStyle style,
			ActivityBarStyle.HitTestType type 
			)
		{
			return style.GetEditAction(obj, type);
		}

		/// <summary>
		/// Gets the
		/// specific tooltip for the given <see cref="ILOG.Views.Gantt.Data.IActivity"/>.
		/// </summary>
		/// <param name="activity"> An <see cref="ILOG.Views.Gantt.Data.IActivity"/> whose
		/// specific tooltip will be returned.</param>
		/// <returns>A string containing the tooltip of the
		/// given <see cref="ILOG.Views.Gantt.Data.IActivity"/>.</returns>
		/// <seealso cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.ActivityToolTip"/>
		public virtual string GetActivityToolTip(IActivity activity)
		{
			// A single evaluation context is reused for every tooltip. Its object is cleared in
			// finally so the context does not keep the activity alive.
			if (_activityTooltipContext == null)
				_activityTooltipContext = new ActivityEvaluationContext(activity);
			else _activityTooltipContext.Object = activity;
			try
			{
				return _activityTooltipExpression.EvalString(_activityTooltipContext);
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
			finally
			{
				_activityTooltipContext.Object = null;
			}
		}

		QueryActivityEditableEventHandler di;

		/// <summary>
		/// Occurs when a task or resource or assignement is being
		/// checked if it is editable in a ProjectSchedulingModel.
		/// </summary>
		/// <remarks>
		/// This event is fired before before the user manipulation in the Gantt Sheet.
		/// </remarks>
		[
			Category("Behavior"),
			Description("Event fired before the time interval of an activity is changed using the mouse pointer to check if the activity can be edited.")
		]
		public event QueryActivityEditableEventHandler QueryActivityEditable
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { di += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { di -= value; }
		}

		/// <summary>
		/// Indicates that a test is being peforrmed to see if
		/// a task or resource or assignment can be edited.
		/// </summary>
		/// <remarks>
		/// Derived classes may alter the behavior of the test by changing 
		/// the values in the <see cref="ILOG.Views.Gantt.Windows.Forms.QueryActivityEditableEventArgs"/> before and after calling
		/// the base method.
		/// </remarks>
		/// <param name="args">A
		/// <see cref="ILOG.Views.Gantt.Windows.Forms.QueryActivityEditableEventArgs"/> that
		/// contains the event data.</param>
		protected virtual void OnQueryActivityEditable(QueryActivityEditableEventArgs args)
		{
			if (di != null)
				di(this, args);
		}

		/// <seealso cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.QueryActivityEditable"/>
		public virtual bool IsActivityEditable(IActivity activity)
		{
			// The stored state is the default answer. QueryActivityEditable handlers can still
			// change it.
			bool editable = !_nonEditableActivities.Contains(activity);
			QueryActivityEditableEventArgs qaee =
				new QueryActivityEditableEventArgs(
				activity, editable);
			OnQueryActivityEditable(qaee);
			return qaee.CanEditActivity;
		}
		void ResetNonEditableActivities(bool keepState)
		{
			if (!keepState || GanttModel == null)
			{
				_nonEditableActivities.Clear();
				return;
			}
			ArrayList items = null;
			// Stale keys are gathered first and removed afterwards, because a Hashtable cannot be
			// changed while its keys are enumerated.
			foreach(IActivity key in _nonEditableActivities.Keys)
			{
				if (key.GanttModel != GanttModel || !key.IsInModel)
				{
					// remove that activity from the hashtable
					if (items == null)
						items = new ArrayList();
					items.Add(key);
				}
			}
			if (items != null)
			{
				foreach(IActivity a in items)
					_nonEditableActivities.Remove(a);
			}
		}

		void ResetNonEditableActivities(IActivity activity)
		{
			if (_nonEditableActivities[activity] != null)
				_nonEditableActivities.Remove(activity);
		}
			/// <seealso cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.QueryActivityEditable"/>
		public void SetActivityEditable(IActivity activity, bool editable)
		{
			if (activity == null)
				throw new ArgumentNullException("activity");
			// Only activities of the current model may be marked. Overrides for other models would
			// never be cleared through the model's events.
			if (activity.GanttModel != GanttModel || !activity.IsInModel)
				throw new ArgumentException(
					"The activity is not in the edited model");
			if (editable)
				_nonEditableActivities.Remove(activity);
			else _nonEditableActivities[activity] = activity;
		}

		/// <seealso cref="System.Windows.Forms.Control.IsInputKey"/>
		protected override bool IsInputKey(Keys key)
		{
			// Arrow keys are claimed as input so the form does not use them to move focus.
			switch (key)
			{
				case Keys.Up :
				case Keys.Down :
				case Keys.Right :
				case Keys.Left :
					return true;
				default:
					return base.IsInputKey(key);
			}
		}
		
		int CurrentRow
		{
			get {
				return _rowController == null
					? 0 : _rowController.CurrentRow;
			}
			set {
				if (_rowController != null)
					_rowController.CurrentRow = value;
			}
		}
		
		/// <seealso cref="System.Windows.Forms.Control.OnKeyDown"/>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			try
			{
				switch (e.KeyCode)
				{
					// Left and Right are marked handled and do nothing on this sheet.
					case Keys.Left :
					case Keys.Right :
						e.Handled = true;
						break;
					case Keys.Up :
					{
						if (CurrentRow > 0)
						{
							--CurrentRow;
							EnsureRowVisible(CurrentRow);
						}
						e.Handled = true;
						break;
					}
					case Keys.Down :
					{
						if (CurrentRow < RowCount - 1)
						{
							++CurrentRow;
							EnsureRowVisible(CurrentRow);
						}
						e.Handled = true;
						break;
					}
					case Keys.Home :
					{
						CurrentRow = 0;
						EnsureRowVisible(0);
						e.Handled = true;
						break;
					}
					case Keys.End :
					{
						if (RowCount != 0)
						{
							CurrentRow = RowCount - 1;
							EnsureRowVisible(CurrentRow);
						}
						e.Handled = true;
						break;
					}
					case Keys.PageUp :
					{	
						if (RowCount != 0)
						{
							// Page Up targets the row whose top lies one view height above the
							// current row's bottom. If that row would be partly hidden at the top,
							// the next row down is used. The first and last rows are kept as they
							// are.
							int vHeight = GetVisibleHeight();
							int startPos = Math.Max(0, PositionFromRowIndex(CurrentRow)
								+ GetRow(CurrentRow).Height - vHeight);
							int row = RowIndexFromPosition(startPos);
							if (row != RowCount - 1 && row != 0
								&& PositionFromRowIndex(row) - _verticalOffset < 0)
								row++;
							EnsureRowVisible(row);
						}
						e.Handled = true;
						break;
					}
					case Keys.PageDown :
					{
						if (RowCount != 0)
						{
							// Page Down targets the row at one view height below the current row's
							// top. If its bottom would fall below the view, the row above is used.
							int vHeight = GetVisibleHeight();
							int endPos = PositionFromRowIndex(CurrentRow)
								+ vHeight;
							int row = Math.Min(RowCount - 1, RowIndexFromPosition(endPos));
							if (row != RowCount - 1 && row != 0
								&& PositionFromRowIndex(row) + GetRow(row).Height
									- _verticalOffset > vHeight)
								row--;
							EnsureRowVisible(row);
						}
						e.Handled = true;
						break;
					}
				}
				base.OnKeyDown(e);
			}
			catch (Exception ex)
			{
				UnhandledExceptionEventArgs args = new UnhandledExceptionEventArgs(ex, false);
				OnInteractionException(args);
			}
		}
		
		private bool ValidSelectionAnchor()
		{
			return _selectionAnchor >= 0 && _selectionAnchor < RowCount;
		}
		
		internal void OnImageClick(Point pt)
		{
			if (_hScrollBar != null && GetFlag(FlagHScrollBarVisible) && _hScrollBar.Bounds.Contains(pt))
			{
				using (ScrollBarWrapper w = new ScrollBarWrapper(_hScrollBar))
				{
					// Make mouse coordinates relative to scroll bar.
					pt.Offset(-_hScrollBar.Left, -_hScrollBar.Top);
					// hit test
					ScrollEventType scrollEvent = w.HitTest(pt);
					switch (scrollEvent)
					{
						case ScrollEventType.SmallIncrement:
						case ScrollEventType.LargeIncrement:
						case ScrollEventType.SmallDecrement:
						case ScrollEventType.LargeDecrement:
							_hScrollBar.DoScroll(scrollEvent);
							break;
						default:
							w.OnClick(pt);
							break;
					}	
				}
			}
			else if (_vScrollBar != null && GetFlag(FlagVScrollBarVisible) && _vScrollBar.Bounds.Contains(pt))
			{
				using (ScrollBarWrapper w = new ScrollBarWrapper(_vScrollBar))
				{
					pt.Offset(-_vScrollBar.Left, -_vScrollBar.Top);
					ScrollEventType scrollEvent = w.HitTest(pt);
					switch (scrollEvent)
					{
						case ScrollEventType.SmallIncrement:
						case ScrollEventType.SmallDecrement:
						{
								// Row stepping on the image uses the same rule as the live
								// scrollbar, so both snap to row tops.
								int val = GetNewVScrollBarValue(scrollEvent);
								if (val >= 0)
									_vScrollBar.Value = val;
							break;
						}
						default:
							w.OnClick(pt);
							break;
					}	
				}
			}
			else
			{
				// A click on an image is replayed as a left button down and up at the same point.
				MouseEventArgs args = new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0);
				OnMouseDown(args);
				OnMouseUp(args);
			}
		}
		private bool _cancelInteraction = false;
		/// <seealso cref="System.Windows.Forms.Control.WndProc"/>
		protected override void WndProc(ref Message m)
		{
			switch (m.Msg)
			{
				// Another window took the mouse. The flag tells OnMouseDown to drop the click, and
				// the cursor and tooltips are reset.
				case 0x001F: // WM_CANCELMODE
				    _cancelInteraction = true;
				    RestoreCursor();
				    if (_tooltip != null)
					{
						_tooltip.SetToolTip(this, null);
						_tooltipObject = null;
						_tooltip.Active = false;
					}
				    EditingToolTip.HideToolTip(this);
					break;
			}
			base.WndProc(ref m);
		}

		/// <seealso cref="System.Windows.Forms.Control.OnMouseDown"/>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			try
			{
				_cancelInteraction = false;
				base.OnMouseDown(e);
				// A handler of the base MouseDown may have caused a cancel mode. The selection is
				// then left unchanged.
				if (_cancelInteraction)
				    return;

				Rectangle clientBounds = TimeRectangle;
				if (e.Clicks == 1 && clientBounds.Contains(e.X, e.Y))
				{
					int row = RowFromPosition(e.Y);
					if (row != -1)
					{
						bool setFocus = true;
						if (e.Button == MouseButtons.Right)
						{
							// A right click keeps an existing multiple selection if the clicked
							// row is part of it, and otherwise selects only that row.
							if (!RowController.IsSelected(row))
								RowController.SetSelectionInterval(row, row);
							RowController.CurrentRow = row;
							_selectionAnchor = row;
						}
						else if (e.Button == MouseButtons.Left)
						{
							bool shift = MultiSelect
								&& (ModifierKeys & Keys.Shift) != 0;
							// Shift extends from the anchor and orders the two ends. The anchor
							// itself is not moved, so further Shift clicks extend from the same
							// row.
							if (shift && ValidSelectionAnchor())
							{
								int r1 = _selectionAnchor < row ? _selectionAnchor : row;
								int r2 = _selectionAnchor > row ? _selectionAnchor : row;
								RowController.SetSelectionInterval(r1, r2);
								RowController.CurrentRow = row;
							}
							else
							{
								bool control = (ModifierKeys
									& Keys.Control) != 0;
								if (control)
								{
									if (RowController.IsSelected(row))
										RowController.RemoveSelectionInterval(row, row);
									else if (MultiSelect)
										RowController.AddSelectionInterval(row, row);
									else RowController.SetSelectionInterval(row, row);
								}
								else RowController.SetSelectionInterval(row, row);
                                RowController.CurrentRow = row;
								_selectionAnchor = row;
							}
						}
						else setFocus = false;
						
						// When the row controller is also a control, it is brought in line with
						// the sheet at once.
						if (setFocus && (RowController is Control))
						{
							EnsureRowVisible(row);
							((Control) RowController).Update();	
						}
					}
				}
			}
			catch (Exception ex)
			{
				UnhandledExceptionEventArgs args = new UnhandledExceptionEventArgs(ex, false);
				OnInteractionException(args);
			}			
		}

		/// <seealso cref="System.Windows.Forms.Control.OnMouseWheel"/>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			try
			{
				base.OnMouseWheel(e);
				if ((ModifierKeys & Keys.Control) != 0)
				{
					if (e.Delta > 0)
						ZoomIn();
					else ZoomOut();				
				}
				else if (ModifierKeys == 0 && RowCount != 0)
				{
					int scroll = _verticalOffset;
					// One wheel notch is 120 units and moves by the system lines setting, one row
					// per line. A negative delta scrolls down. For example, 3 lines and delta -240
					// move 6 rows down.
					int nclicks = SystemInformation.MouseWheelScrollLines * (e.Delta / 120);
					int i = RowIndexFromPosition(scroll);
					for (int n = 0; n < Math.Abs(nclicks); n++)
					{
						if (nclicks < 0)
						{
							// The wheel stops at the last row, so the loop never steps past the
							// end.
							if (i >= RowCount - 1)
								break;
							scroll += GetRowHeight(i++);
						}
						else
						{
							if (i == 0)
								break;
							scroll -= GetRowHeight(--i);
						}
					}
					VerticalScrollTo(scroll, true);
				}
			}
			catch (Exception ex)
			{
                UnhandledExceptionEventArgs args = new UnhandledExceptionEventArgs(ex, false);
                OnInteractionException(args);
			}
		}
		/// <seealso cref="ILOG.Views.Gantt.Windows.Forms.TimeControl.ZoomToFit"/>
		public void ZoomToFit(bool animate)
		{
			if (TimeLine.IsLinear)
			{
				double m = _hScrollBar.TimeMargin;
				double k = TimeRectangle.Width;
				
				double e = TimeBounds.EndTime.Ticks;
				double s = TimeBounds.StartTime.Ticks;

				// For a linear timeline, this solves for a visible interval in which TimeBounds
				// starts m pixels from the left edge and ends m pixels from the right edge of a
				// view k pixels wide. For example, with s = 0, e = 1000 ticks, k = 400 and m = 50,
				// ts is about -166.7 and te about 1166.7. The span is then 1333.3 ticks, and
				// 50/400 of that span is 166.7 ticks on each side. When k equals 2m the
				// denominator is zero.
				double ts = (m * e + (m - k) * s) / (2 * m - k);
				// The visible interval stays centred on the bounds, so ts + te equals s + e.
				double te = e + s - ts;

				SetTimeInterval(new DateTime((long) ts), new DateTime((long) te), animate);
			}
			else
			{
				// For a non-linear timeline there is no closed form, so the call is repeated a
				// fixed number of times. The margin times are read again from the scrollbar after
				// each call.
				for (int i = 0; i < 5; i++)
				{
					SetTimeInterval(_hScrollBar.MinimumTimeWithMargin,
						   _hScrollBar.MaximumTimeWithMargin);
				}
			}
		}
		/// <summary>
		/// One sheet row: its node from the row controller, its height, and its cached top position
		/// in sheet pixels. RecomputeRowPositions keeps the position up to date.
		/// </summary>
		internal class GanttSheetRow
		{
			/// <summary>
			/// Indicats the object of the row.
			/// </summary>
			/// <remarks>
			/// This object is the result
			/// of <code>IGanttRowController.GetValueAt(row)</code>
			/// This objet can be used to find the
			/// <see cref="ActivityBarStyle"/> used to paint the row.
			/// </remarks>
			public object node;

			/// <summary>
			/// Indicates the <see cref="GanttSheet"/> to which 
			/// this row belong.
			/// </summary>
			public GanttSheet sheet;
			
			private int height;

			/// <summary>
			/// Indicates the position of the row within the sheet.
			/// </summary>
			public int position;

			public GanttSheetRow(GanttSheet sheet, int height, object node)
			{
				this.sheet = sheet;
				this.node = node;
				this.height = height;
			}

			/// <summary>
			/// Indicates the height of this row.
			/// </summary>
			public int Height
			{
				get {
					return height;
				}
                set {
	                if (value != height)
		                {
			                height = value;
					        OnRowHeightChanged();
					    }
				}
			}

			protected virtual void OnRowHeightChanged()
			{
			}

            
		}

		/// <summary>
		/// Ordered list of rows with a settable capacity. It is indexed the same way as the row
		/// controller's rows.
		/// </summary>
		internal class GanttSheetRowCollection : ILOG.Views.Util.Collections.SimpleCollectionBase
		{
			private GanttSheet _sheet;

			public GanttSheetRowCollection(GanttSheet sheet)
			{
				_sheet = sheet;
			}

			public GanttSheet Sheet
			{
				get {
					return _sheet;
				}
			}

			public GanttSheetRow this[int index]
			{
				get {
					return (GanttSheetRow) List[index];
				}
				set {
					List[index] = value;
				}
			}

			public virtual GanttSheetRow NewInstance(int height, object node)
			{
				return new GanttSheetRow(_sheet, height, node);
			}

			public int Capacity {
				get {
					return InnerList.Capacity; 
				}
				set {
					InnerList.Capacity = value;
				}
			}
			public void TrimToSize()
			{
                InnerList.TrimToSize();
			}
		}

		/// <summary>
		/// Contains information about the results of a hit test.
		/// </summary>
		/// <remarks><para>
		/// The result of a hit test can be an <see cref="ILOG.Views.Gantt.Data.IActivity"/>,
		/// an  <see cref="ILOG.Views.Gantt.Data.IReservation"/> or a <see cref="ILOG.Views.Gantt.Data.IConstraint"/>.
		/// </para></remarks>
		public struct HitTestInfo
		{
			internal IActivity activity;
			internal IReservation reservation;
			internal IConstraint constraint;
			internal HitTestType type;
			internal int rowIndex;
			internal DateTime date;
			internal ActivityBarStyle.HitTestInfo styleInfo;

			
			/// <summary>
			/// Indicates the hit  information about a particular
			/// <see cref="ILOG.Views.Gantt.Windows.Forms.ActivityBarStyle"/> used to hit the result.
			/// </summary>
			public ActivityBarStyle.HitTestInfo StyleInfo {
				get {
					return styleInfo;
				}
			}

			/// <summary>
			/// Indicates the object type that was hitten.
			/// </summary>
			public GanttSheet.HitTestType Type {
				get {
					return type;
				}
			}
			/// <summary>
			/// The hit <see cref="ILOG.Views.Gantt.Data.IActivity"/>.
			/// </summary>
			public IActivity Activity {
				get {
					if (type != HitTestType.Activity)
						return null;
					return activity;
				}
			}

			/// <summary>
			/// The hit <see cref="ILOG.Views.Gantt.Data.IReservation"/>.
			/// </summary>
			public IReservation Reservation {
				get {
					if (type != HitTestType.Reservation)
						return null;
					return reservation;
				}
			}

			/// <summary>
			/// The hit <see cref="ILOG.Views.Gantt.Data.IConstraint"/>.
			/// </summary>
			public IConstraint Constraint {
				get {
					if (type != HitTestType.Constraint)
						return null;
					return constraint;
				}
			}

			/// <summary>
			/// The index of the row in the
			/// <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet"/>.
			/// </summary>
			public int Row {
				get {
					return rowIndex;
				}
			}
			/// <summary>
			/// The time of displayed by the
			/// <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet"/> corresponding to the
			/// hit result.
			/// </summary>
			public DateTime Date {
				get {
					return date;
				}
			}
		}

		/// <summary>
		/// Enumerates the possible elements computed by the hit test.
		/// </summary>
		/// <seealso cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.HitTest(System.Drawing.Point)"/>
		public enum HitTestType
		{
			/// <summary>
			/// Activity bar under the mouse during the Hit test.
			/// </summary>
			Activity,
			/// <summary>
			/// Constraint (or part of constraint) under the mouse during the
			/// Hit test.
			/// </summary>
			Constraint,
			/// <summary>
			/// Reservation bar under the mouse during the Hit test.
			/// </summary>
			Reservation,
			/// <summary>
			/// No Activity Bar, Constraint or Reservation under the mouse during
			/// the Hit test.
			/// </summary>
			None,
			On = None
		}
		/// <summary>
		/// Locates the activity or constraint under a given point.
		/// </summary>
		/// <returns>An <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet.HitTestInfo"/> structure
		/// that contains the results returned by the hit test.</returns>
		/// <param name="point">The point to test.</param>
		/// <remarks><para>
		/// This method is related to <see cref="ILOG.Views.Gantt.Windows.Forms.HierarchyChart.HitTest"/> and
		/// to <see cref="ILOG.Views.Gantt.Windows.Forms.TimeChart.HitTest"/>.
		/// </para>
		/// <seealso cref="ILOG.Views.Gantt.Windows.Forms.HierarchyChart.HitTest"/>
		/// <seealso cref="ILOG.Views.Gantt.Windows.Forms.TimeChart.HitTest"/>
		/// </remarks>
		public abstract HitTestInfo HitTest(
			Point point
			);
	}
}
