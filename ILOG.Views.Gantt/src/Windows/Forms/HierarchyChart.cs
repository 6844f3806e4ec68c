 using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel;
using ILOG.Views.Internal;
using ILOG.Views.Gantt.Data;
using ILOG.Views.Windows.Forms;
using NodeStateChangeEventArgs = ILOG.Views.Windows.Forms.NodeStateChangeEventArgs;
using NodeStateChangeEventHandler = ILOG.Views.Windows.Forms.NodeStateChangeEventHandler;
namespace ILOG.Views.Gantt.Windows.Forms {
	/// <summary>
	/// A Windows <see cref="T:Forms.Control" /> class that displays a Gantt
	/// chart.
	/// </summary>
	[
	DefaultProperty("GanttModel"),
	DefaultEvent("GanttSheetClick"),
	ToolboxItem(typeof(WinToolboxItem)),
	LicenseProvider(typeof(ILOGWinFormsLicenseProvider)),
	Designer("ILOG.Views.Gantt.Windows.Forms.Design.HierarchyChartDesigner")
	]
	public abstract class HierarchyChart : Control, ISupportInitialize,
					       ITimeScrollable, ITimeLine, IGanttRowController, IRowController {
	    // fields

	    private GanttTable _table;
	    private ScrollGanttSheet _scrollSheet;
	    private Splitter _splitter;
	    private int _maxSplitterPos;
	    private ITimeLine _timeLine;
	    private bool _defaultTimeLine;
	    private bool _initializing;

	    /// <summary>
	    /// Creates the Gantt table displayed by the chart.
	    /// </summary>
	    /// <returns> The Gantt table. </returns>
	    protected abstract GanttTable CreateGanttTable();

	    /// <summary>
	    /// Creates the scrollable Gantt sheet displayed by the chart.
	    /// </summary>
	    /// <returns> The scrollable Gantt sheet. </returns>
	    protected abstract ScrollGanttSheet CreateScrollGanttSheet();

	    /// <summary>
	    /// Occurs when the position of the splitter is changed.
	    /// </summary>
	    [
	    Category("Property Changed"),
	    Description("Occurs when the position of the splitter is changed.")
	    ]
	    public event EventHandler SplitterPositionChanged;

	    // constructors

	    /// <summary>
	    /// Initializes a new instance of the <see cref="T:Gantt.Windows.Forms.HierarchyChart" /> class.
	    /// </summary>
	    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
	    protected HierarchyChart() : this(true) {
	    }

	    /// <summary>
	    /// Builds the three child controls and wires them into one chart. The table and sheet come
	    /// from the abstract factory methods, so a subclass override runs before its own
	    /// constructor body; those overrides must not rely on subclass fields being set.
	    /// </summary>
	    internal HierarchyChart(bool checkLicense) {
		_table = CreateGanttTable();
		_splitter = new Splitter();
		_scrollSheet = CreateScrollGanttSheet();

		// The license checks run only when checkLicense is true. The protected constructor always
		// passes true, so only internal callers can skip them.
		if (checkLicense) {
		    _table.ValidateLicense(typeof(TreeTable), _table);
		    _scrollSheet.GanttSheet.ValidateLicense(typeof(GanttSheet), _scrollSheet.GanttSheet);
		    _scrollSheet.TimeScale.ValidateLicense(typeof(TimeScale), _scrollSheet.TimeScale);
		}

		// Subscribes before the first size sync below, so later time scale height changes keep the
		// table's column header height equal to it.
		TimeScale.SizeChanged += TimeScaleSizeChanged;
		_scrollSheet.VisibleDurationChanged += DurationHasChanged;
		_scrollSheet.VisibleWidthChanged += VisibleWidthHasChanged;
		_table.RowControllerChanged += RowControllerHasChanged;
		_table.GanttModelChanging += GanttModelIsChanging;
		_table.GanttModelChanged += GanttModelHasChanged;

		// These setters push the values into the table, sheet and time scale. That is why they run
		// after the children exist and not as field initializers.
		BackColor = SystemColors.Window;
		ForeColor = SystemColors.WindowText;
		HeaderBackColor = SystemColors.Control;
		HeaderForeColor = SystemColors.ControlText;
		FlatStyle = FlatStyle.Standard;
		// The table's own vertical scroll bar is hidden and its horizontal one is never shown.
		// Vertical scrolling is left to the sheet, which shares rows with the table through
		// RowController.
		_table.TabIndex = 1;
		_table.VScrollBar = ScrollBarVisibility.Hide;
		_table.HScrollBar = ScrollBarVisibility.Never;
		_splitter.BackColor = SystemColors.Control;

		_splitter.SplitterMoved += SplitterHasMoved;
		_splitter.DoubleClick += SplitterDoubleClick;
		// Makes the table the row controller of the sheet, so both show the same rows, heights,
		// first visible row and selection.
		_scrollSheet.RowController = _table;
		// Called directly once, because the SizeChanged subscription only covers later changes.
		// Without it the column headers would not line up with the time scale at startup.
		TimeScaleSizeChanged(TimeScale, EventArgs.Empty);

		// Add the controls
		if (RightToLeft != RightToLeft.Yes) {
		    // With Dock, the last control added is laid out first. The table is added last, so it
		    // takes its edge first, the splitter docks beside it, and the sheet fills what is
		    // left.
		    _table.Dock = DockStyle.Left;
		    _scrollSheet.Dock = DockStyle.Fill;
		    _splitter.Dock = DockStyle.Left;
		}
		else {
		    _table.Dock = DockStyle.Right;
		    _scrollSheet.Dock = DockStyle.Fill;
		    _splitter.Dock = DockStyle.Right;
		}

		// Layout is suspended while the three controls are added so docking is computed once, in
		// the final order.
		SuspendLayout();
		Controls.Add(_scrollSheet);
		Controls.Add(_splitter);
		Controls.Add(_table);
		ResumeLayout(true);
		// Remembers the initial table width as the preferred splitter position. OnResize narrows
		// the table below this value when the chart shrinks and restores it when the chart grows.
		_maxSplitterPos = GanttTable.Width;

		// TimeLine must be set after the ScrollGanttSheet has been attached
		// to the chart
		TimeLine = null;

		// A click on the sheet or the time scale moves focus to the table, which handles keyboard
		// navigation for the chart.
		GanttSheet.MouseDown += ScrollGanttSheetMouseDown;
		TimeScale.MouseDown += ScrollGanttSheetMouseDown;

		// Bad painiting when docked graph because of overlapping chart area
		SetStyle(ControlStyles.ResizeRedraw, true);
		// To avoid scrolling time bounds problem, set table selected at init
		_table.Focus();
	    }

	    /// <summary>
	    /// Releases the resources used by the <see cref="T:Control" />.
	    /// </summary>
	    /// <param name="disposing"> <code>true</code> to release both
	    /// managed and resources; <code>false</code> to only release
	    /// unmanaged resources.
	    /// </param>
	    protected override void Dispose(bool disposing) {
		// Only a disposing call unhooks the time line and disposes the children. A finalizer call
		// must not touch other managed objects.
		if (disposing) {
		    // Detach our time line event listeners
		    if (_timeLine is IComponent) {
			((IComponent)_timeLine).Disposed -= DetachTimeLine;
		    }
		    // _timeLine is never null after construction, because the constructor sets TimeLine to
		    // null and the setter replaces null with a LinearTimeLine.
		    _timeLine.TimeLineChanging -= TimeLineIsChanging;
		    _timeLine.TimeLineChanged -= TimeLineHasChanged;
		    // Reset the time line to a linear time line
		    _timeLine = new LinearTimeLine();

		    if (_table != null) _table.Dispose();
		    if (_scrollSheet != null) _scrollSheet.Dispose();
		    if (_splitter != null) _splitter.Dispose();
		}

		base.Dispose(disposing);
	    }

	    /// <summary>
	    /// Validates the license of the given type against both the table and the scroll sheet.
	    /// </summary>
	    internal void ValidateLicense(Type type, object instance) {
		GanttTable.ValidateLicense(type, instance);
		ScrollGanttSheet.ValidateLicense(type, instance);
	    }

	    /// <summary>
	    /// Signals the object that initialization is starting.
	    /// </summary>
	    public void BeginInit () {
		// While this flag is set, OnResize leaves the table width alone. Designer code can then
		// set SplitterPosition and size in any order without the width being clamped to an interim
		// chart size.
		_initializing = true;
		_table.BeginInit();
		_scrollSheet.BeginInit();
	    }

	    /// <summary>
	    /// Signals the object that initialization is complete.
	    /// </summary>
	    public void EndInit () {
		// EndInit runs in the reverse order of BeginInit, so the sheet, which depends on the table
		// as its row controller, finishes first and the table last.
		_scrollSheet.EndInit();
		_table.EndInit();
		_initializing = false;
	    }

	    internal bool IsInitializing {
		get {
		    return _initializing;
		}
	    }

	    internal ScrollGanttSheet ScrollGanttSheet {
		get {
		    return _scrollSheet;
		}
	    }

	    /// <summary>
	    /// The text to be displayed
	    /// </summary>
	    /// <remarks>
	    /// <para>This property does nothing.</para>
	    /// </remarks>
	    [
	    Browsable(false),
	    ]
	    public override string Text {
		get {
		    return base.Text;
		}
		set {
		    base.Text = value;
		}
	    }

	    // properties properties

	    /// <summary>
	    /// A Boolean value indicating whether the grid should be automatically adjusted
	    /// with the time scale.
	    /// </summary>
	    /// <remarks>
	    /// <para> When the value of this property is <i>true</i>, the
	    /// distance between each major and minor tick mark on the time scale is adjusted so that the
	    /// major (respectively minor) ticks are vertically aligned with the
	    /// cells of the horizontal grid. </para>
	    /// <para>Setting this property has no effect when the time
	    /// line is not linear, because there are no regular distance between
	    /// tick marks in this case, and the grid rows are not vertically aligned
	    /// with the time scale ticks.</para>
	    /// </remarks>
	    /// <seealso cref="T:GanttChart.GridStep"/>
	    /// <seealso cref="T:GanttChart.MinorGridLineColor"/>
	    /// <seealso cref="T:GanttChart.MinorGridLineStyle"/>
	    /// <seealso cref="T:GanttChart.GridLineColor"/>
	    /// <seealso cref="T:GanttChart.GridLineStyle"/>
	    [
	    Category("Appearance"),
	    Description("A Boolean value indicating whether the grid should be automatically adjusted with the time scale."),
	    DefaultValue(true)
	    ]
	    public bool AutoGrid {
		get {
		    return _scrollSheet.AutoGrid;
		}
		set {
		    _scrollSheet.AutoGrid = value;
		}
	    }

	    /// <summary>
	    /// Indicates whether scrolling is instantaneous or delayed until the user
	    /// releases the mouse.
	    /// </summary>
	    /// <remarks> This feature allows the user to define
	    /// preferences for specific display environments, especially redrawing
	    /// time.
	    /// </remarks>
	    [
	    Category("Behavior"),
	    Description("Indicates if scrolling is instantaneous or delayed until the user releases the mouse."),
	    ]
	    [DefaultValue(true),
	     Localizable(true)]
	    public bool InstantTimeScrolling {
		get {
		    return _scrollSheet.InstantTimeScrolling;
		}
		set {
		    _scrollSheet.InstantTimeScrolling = value;
		}
	    }

	    /// <summary>
	    /// The default size.
	    /// </summary>
	    protected override Size DefaultSize {
		get {
		    return new Size(400, 200);
		}
	    }

	    /// <summary>
	    /// Gets the collection of controls contained within the control.
	    /// </summary>
	    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	    public new ControlCollection Controls {
		get {
		    return base.Controls;
		}
	    }

	    /// <inheritdoc />
	    protected override void OnRightToLeftChanged(EventArgs e) {
		base.OnRightToLeftChanged(e);

		SuspendLayout();
		// Only the table and splitter switch sides; the sheet stays on Fill. The constructor tests
		// for not Yes, while this method tests for No. Inherit therefore maps differently here, to
		// the right side, than in the constructor.
		if (RightToLeft == RightToLeft.No) {
		    _table.Dock = DockStyle.Left;
		    _splitter.Dock = DockStyle.Left;
		}
		else {
		    _table.Dock = DockStyle.Right;
		    _splitter.Dock = DockStyle.Right;
		}
		ResumeLayout();
	    }

	    /// <inheritdoc />
	    protected override void OnResize(EventArgs e) {
		// Keeps the table narrower than the chart minus the splitter. When space comes back, the
		// table grows again up to the last position the user or code set. Example: _maxSplitterPos
		// 300, splitter 3. At width 200 the table becomes 197; back at width 500 it returns to
		// 300.
		base.OnResize(e);
		if (!_initializing) {
		    // The event is raised only when the width really changes. On the shrink path that
		    // holds because this branch is entered only when the table is too wide.
		    if (Width - SplitterWidth < GanttTable.Width) {
			GanttTable.Width = Width - SplitterWidth;
			OnSplitterPositionChanged(EventArgs.Empty);
		    }
		    else {
			int np = Math.Min(_maxSplitterPos, Width - SplitterWidth);
			if (np != GanttTable.Width) {
			    GanttTable.Width = np;
			    OnSplitterPositionChanged(EventArgs.Empty);
			}
		    }
		}
	    }

	    // visual properties 

	    /// <summary>
	    /// The background color.
	    /// </summary>
	    /// <remarks> This value is used by both the <see cref="T:GanttChart.GanttTable" /> 
	    /// and the <see cref="T:GanttChart.GanttSheet" /> classes.
	    /// <seealso cref="P:GanttChart.GanttSheet.BackColor" />
	    /// <seealso cref="P:GanttChart.GanttTable.BackColor" />
	    /// </remarks>
	    [
	    Category("Colors"),
	    Description("The background color."),
	    Localizable(true),
	    DefaultValue(typeof(Color), "Window"),
	    RefreshProperties(RefreshProperties.All)
	    ]
	    public override Color BackColor {
		get {
		    return base.BackColor;
		}
		set {
		    // Colors are copied into the children at set time. A child changed directly afterward
		    // will differ from what this getter reports.
		    base.BackColor = value;
		    GanttTable.BackColor = value;
		    ScrollGanttSheet.BackColor = value;
		}
	    }

	    /// <summary>
	    ///  Resets the back color for this control to its default value.
	    /// </summary>
	    public override void ResetBackColor() {
		BackColor = SystemColors.Window;
	    }

	    /// <summary>
	    /// The alternating background color.
	    /// </summary>
	    /// <remarks> This value is used by both the <see cref="T:GanttChart.GanttTable" /> 
	    /// and the <see cref="T:GanttChart.GanttSheet" /> classes.
	    /// <seealso cref="P:GanttChart.GanttSheet.AlternatingBackColor" />
	    /// <seealso cref="P:GanttChart.GanttTable.AlternatingBackColor" />
	    /// </remarks>
	    [
	    Category("Colors"),
	    Description("The alternating background color."),
	    Localizable(true),
	    AmbientValue(typeof(Color), "")
	    ]
	    public Color AlternatingBackColor {
		get {
		    return GanttTable.AlternatingBackColor;
		}
		set {
		    GanttTable.AlternatingBackColor = value;
		    GanttSheet.AlternatingBackColor = value;
		}
	    }

	    /// <summary>
	    /// Occurs when the AlternatingBackColor property is changed on the control.
	    /// </summary>
	    [
	    Category("Property Changed"),
	    Description("Occurs when the AlternatingBackColor property is changed on the control.")
	    ]
	    public event EventHandler AlternatingBackColorChanged {
		add {
		    GanttTable.AlternatingBackColorChanged += value;
		}
		remove {
		    GanttTable.AlternatingBackColorChanged -= value;
		}
	    }

	    /// <summary>
	    /// Asks the table's own descriptor whether its value differs from its default, so the chart
	    /// serializes this ambient value only when the table would. A missing property counts as
	    /// nothing to serialize.
	    /// </summary>
	    private bool ShouldSerializeAlternatingBackColor() {
		PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(GanttTable);
		PropertyDescriptor property = properties["AlternatingBackColor"];
		if (property == null) return false;
		return property.ShouldSerializeValue(GanttTable);
	    }

	    /// <summary>
	    /// The background color for rows groups.
	    /// </summary>
	    [
	    Category("Colors"),
	    Description("The background color for rows groups."),
	    Localizable(true),
	    AmbientValue(typeof(Color), "")
	    ]
	    public Color GroupBackColor {
		get {
		    return GanttTable.GroupBackColor;
		}
		set {
		    GanttTable.GroupBackColor = value;
		}
	    }

	    /// <summary>
	    /// Occurs when the GroupBackColor property is changed on the control.
	    /// </summary>
	    [
	    Category("Property Changed"),
	    Description("Occurs when the GroupBackColor property is changed on the control.")
	    ]
	    public event EventHandler GroupBackColorChanged {
		add {
		    GanttTable.GroupBackColorChanged += value;
		}
		remove {
		    GanttTable.GroupBackColorChanged -= value;
		}
	    }

	    private bool ShouldSerializeGroupBackColor() {
		PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(GanttTable);
		PropertyDescriptor property = properties["GroupBackColor"];
		if (property == null) return false;
		return property.ShouldSerializeValue(GanttTable);
	    }

	    /// <summary>
	    /// The foreground color.
	    /// </summary>
	    /// <remarks> This value is used by both the <see cref="T:GanttChart.GanttTable" /> 
	    /// and the <see cref="T:GanttChart.GanttSheet" /> classes.
	    /// <seealso cref="P:GanttChart.GanttSheet.ForeColor" />
	    /// <seealso cref="P:GanttChart.GanttTable.ForeColor" />
	    /// </remarks>
	    [
	    Category("Colors"),
	    Description("The foreground color."),
	    Localizable(true),
	    DefaultValue(typeof(Color), "WindowText")
	    ]
	    public override Color ForeColor {
		get {
		    return base.ForeColor;
		}
		set {
		    base.ForeColor = value;
		    GanttTable.ForeColor = value;
		    ScrollGanttSheet.ForeColor = value;
		}
	    }

	    /// <summary>
	    /// Resets the fore color for this control to its default value.
	    /// </summary>
	    public override void ResetForeColor() {
		ForeColor = SystemColors.WindowText;
	    }

	    /// <summary>
	    /// The color of the non-row area of the chart.
	    /// </summary>
	    [
	    Category("Colors"),
	    Description("The color of the non-row area of the chart."),
	    Localizable(true),
	    DefaultValue(typeof(Color), "AppWorkspace")
	    ]
	    public Color BackgroundColor {
		get {
		    return GanttTable.BackgroundColor;
		}
		set {
		    GanttTable.BackgroundColor = value;
		    ScrollGanttSheet.BackgroundColor = value;
		}
	    }

	    /// <summary>
	    /// Occurs when the BackgroundColor property is changed on the control.
	    /// </summary>
	    [
	    Category("Property Changed"),
	    Description("Occurs when the BackgroundColor property is changed on the control.")
	    ]
	    public event EventHandler BackgroundColorChanged {
		add {
		    GanttTable.BackgroundColorChanged += value;
		}
		remove {
		    GanttTable.BackgroundColorChanged -= value;
		}
	    }

	    /// <summary>
	    /// The color of grid lines.
	    /// </summary>
	    /// <remarks> This color is used by both the <see cref="T:GanttChart.GanttTable" /> 
	    /// and the <see cref="T:GanttChart.GanttSheet" /> classes.
	    /// <seealso cref="P:GanttChart.GanttSheet.GridLineColor" />
	    /// <seealso cref="P:GanttChart.GanttTable.GridLineColor" />
	    /// </remarks>
	    [
	    Category("Colors"),
	    Description("The color of grid lines."),
	    Localizable(true),
	    DefaultValue(typeof(Color), "Control")
	    ]
	    public Color GridLineColor {
		get {
		    return GanttTable.GridLineColor;
		}
		set {
		    GanttTable.GridLineColor = value;
		    GanttSheet.GridLineColor = value;
		}
	    }

	    /// <summary>
	    /// Occurs when the GridLineColor property is changed on the control.
	    /// </summary>
	    [
	    Category("Property Changed"),
	    Description("Occurs when the GridLineColor property is changed on the control.")
	    ]
	    public event EventHandler GridLineColorChanged {
		add {
		    GanttTable.GridLineColorChanged += value;
		}
		remove {
		    GanttTable.GridLineColorChanged -= value;
		}
	    }

	    /// <summary>
	    /// The background color of row header, column headers and time scale.
	    /// </summary>
	    [
	    Category("Colors"),
	    Description("The background color of row header, column headers and time scale."),
	    Localizable(true),
	    DefaultValue(typeof(Color), "Control")
	    ]
	    public Color HeaderBackColor {
		get {
		    return _table.HeaderBackColor;
		}
		set {
		    _table.HeaderBackColor = value;
		    TimeScale.BackColor = value;
		}
	    }

	    /// <summary>
	    /// Occurs when the HeaderBackColor property is changed on the control.
	    /// </summary>
	    [
	    Category("Property Changed"),
	    Description("Occurs when the HeaderBackColor property is changed on the control.")
	    ]
	    public event EventHandler HeaderBackColorChanged {
		add {
		    _table.HeaderBackColorChanged += value;
		}
		remove {
		    _table.HeaderBackColorChanged -= value;
		}
	    }

	    /// <summary>
	    /// The foreground color of row headers, column headers and time scale.
	    /// </summary>
	    [
	    Category("Colors"),
	    Description("The foreground color of row headers, column headers and time scale."),
	    Localizable(true),
	    DefaultValue(typeof(Color), "ControlText")
	    ]
	    public Color HeaderForeColor {
		get {
		    return _table.HeaderForeColor;
		}
		set {
		    _table.HeaderForeColor = value;
		    TimeScale.ForeColor = value;
		}
	    }

	    /// <summary>
	    /// Occurs when the HeaderForeColor property is changed on the control.
	    /// </summary>
	    [
	    Category("Property Changed"),
	    Description("Occurs when the HeaderForeColor property is changed on the control.")
	    ]
	    public event EventHandler HeaderForeColorChanged {
		add {
		    _table.HeaderForeColorChanged += value;
		}
		remove {
		    _table.HeaderForeColorChanged -= value;
		}
	    }

	    /// <summary>
	    /// The background color of selected rows.
	    /// </summary>
	    /// <remarks> This value is used by both the <see cref="T:GanttChart.GanttTable" /> 
	    /// and the <see cref="T:GanttChart.GanttSheet" /> classes.
	    /// <seealso cref="P:GanttChart.GanttSheet.SelectionBackColor" />
	    /// <seealso cref="P:GanttChart.GanttTable.SelectionBackColor" />
	    /// </remarks>
	    /// <seealso cref="P:GanttChart.GanttTable.AllRowsSelected" />
	    /// <seealso cref="P:GanttChart.GanttTable.MultiSelect" />
	    [
	    Category("Colors"),
	    Description("The background color of selected rows."),
	    Localizable(true),
	    DefaultValue(typeof(Color), "Highlight")
	    ]
	    public Color SelectionBackColor {
		get {
		    return GanttTable.SelectionBackColor;
		}
		set {
		    GanttTable.SelectionBackColor = value;
		    GanttSheet.SelectionBackColor = value;
		}
	    }

	    /// <summary>
	    /// Occurs when the SelectionBackColor property is changed on the control.
	    /// </summary>
	    [
	    Category("Property Changed"),
	    Description("Occurs when the SelectionBackColor property is changed on the control.")
	    ]
	    public event EventHandler SelectionBackColorChanged {
		add {
		    GanttTable.SelectionBackColorChanged += value;
		}
		remove {
		    GanttTable.SelectionBackColorChanged -= value;
		}
	    }

	    /// <summary>
	    /// The foreground color of selected rows.
	    /// </summary>
	    /// <remarks> This value is used by both the <see cref="T:GanttChart.GanttTable" /> 
	    /// and the <see cref="T:GanttChart.GanttSheet" /> classes.
	    /// <seealso cref="P:GanttChart.GanttSheet.SelectionBackColor" />
	    /// <seealso cref="P:GanttChart.GanttTable.SelectionBackColor" />
	    /// </remarks>
	    /// <seealso cref="P:GanttChart.GanttTable.AllRowsSelected" />
	    /// <seealso cref="P:GanttChart.GanttTable.MultiSelect" />
	    [
	    Category("Colors"),
	    Description("The foreground color of selected rows."),
	    Localizable(true),
	    DefaultValue(typeof(Color), "HighlightText")
	    ]
	    public Color SelectionForeColor {
		get {
		    return GanttTable.SelectionForeColor;
		}
		set {
		    GanttTable.SelectionForeColor = value;
		    GanttSheet.SelectionForeColor = value;
		}
	    }

	    /// <summary>
	    /// Occurs when the SelectionForeColor property is changed on the control.
	    /// </summary>
	    [
	    Category("Property Changed"),
	    Description("Occurs when the SelectionForeColor property is changed on the control.")
	    ]
	    public event EventHandler SelectionForeColorChanged {
		add {
		    GanttTable.SelectionForeColorChanged += value;
		}
		remove {
		    GanttTable.SelectionForeColorChanged -= value;
		}
	    }

	    /// <summary>
	    /// The background image of the control.
	    /// </summary>
	    /// <remarks> Use this property with the one of the layout properties
	    ///	to stretch or tile your image onto the chart.
	    /// </remarks>
	    /// <seealso cref="P:GanttChart.GridLineColor" />
	    /// <seealso cref="P:GanttChart.GridLineStyle" />
	    /// <seealso cref="P:GanttChart.MinorGridColor" />
	    /// <seealso cref="P:GanttChart.MinorGridStyle" />
	    /// <seealso cref="P:GanttChart.GridStep" />
	    [
	    Category("Appearance"),
	    Description("The background image of the control."),
	    Localizable(true),
	    DefaultValue(null)
	    ]
	    public override Image BackgroundImage {
		get {
		    return GanttSheet.BackgroundImage;
		}
		set {
		    GanttSheet.BackgroundImage = value;
		    GanttTable.BackgroundImage = value;
		}
	    }

	    /// <summary>
	    /// The border style of the control.
	    /// </summary>
	    [
	    Category("Appearance"),
	    Description("The border style of the control."),
	    Localizable(true),
	    DefaultValue(BorderStyle.Fixed3D)
	    ]
	    public BorderStyle BorderStyle {
		get {
		    return _table.BorderStyle;
		}
		set {
		    _table.BorderStyle = value;
		    _scrollSheet.BorderStyle = value;
		}
	    }

	    /// <summary>
	    /// Occurs when the BorderStyle property is changed on the control.
	    /// </summary>
	    [
	    Category("Property Changed"),
	    Description("Occurs when the BorderStyle property is changed on the control.")
	    ]
	    public event EventHandler BorderStyleChanged {
		add {
		    GanttTable.BorderStyleChanged += value;
		}
		remove {
		    GanttTable.BorderStyleChanged -= value;
		}
	    }

	    /// <summary>
	    /// The style of horizontal grid lines.
	    /// </summary>
	    /// <seealso cref="P:GanttChart.GridLineColor" />
	    /// <seealso cref="P:GanttChart.MinorGridLineStyle" />
	    /// <seealso cref="P:GanttChart.MinorGridLineColor" />
	    /// <seealso cref="P:GanttChart.GridStep" />
	    [
	    Category("Appearance"),
	    Description("The style of horizontal grid lines."),
	    Localizable(true),
	    DefaultValue(GridLineStyle.Solid)
	    ]
	    public GridLineStyle GridLineStyle {
		get {
		    return GanttTable.GridLineStyle;
		}
		set {
		    GanttTable.GridLineStyle = value;
		    GanttSheet.GridLineStyle = value;
		}
	    }

	    /// <summary>
	    /// Occurs when the GridLineStyle property is changed on the control.
	    /// </summary>
	    [
	    Category("Property Changed"),
	    Description("Occurs when the GridLineStyle property is changed on the control.")
	    ]
	    public event EventHandler GridLineStyleChanged {
		add {
		    GanttTable.GridLineStyleChanged += value;
		}
		remove {
		    GanttTable.GridLineStyleChanged -= value;
		}
	    }

	    /// <inheritdoc />
	    [
	    RefreshProperties(RefreshProperties.All)
	    ]
	    public override Font Font {
		get {
		    return base.Font;
		}
		set {
		    base.Font = value;
		}
	    }

	    /// <summary>
	    /// The font used for headers.
	    /// </summary>
	    /// <remarks> This font is used by the table headers and by the time scale.
	    /// </remarks>
	    [
	    Category("Appearance"),
	    Description("The font used for headers."),
	    Localizable(true),
	    AmbientValue(null)
	    ]
	    public Font HeaderFont {
		get {
		    return GanttTable.HeaderFont;
		}
		set {
		    GanttTable.HeaderFont = value;
		    TimeScale.Font = value;
		}
	    }

	    /// <summary>
	    /// Occurs when the HeaderFont property is changed on the control.
	    /// </summary>
	    [
	    Category("Property Changed"),
	    Description("Occurs when the HeaderFont property is changed on the control.")
	    ]
	    public event EventHandler HeaderFontChanged {
		add {
		    GanttTable.HeaderFontChanged += value;
		}
		remove {
		    GanttTable.HeaderFontChanged -= value;
		}
	    }

	    private bool ShouldSerializeHeaderFont() {
		PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(GanttTable);
		PropertyDescriptor property = properties["HeaderFont"];
		if (property == null) return false;
		return property.ShouldSerializeValue(GanttTable);
	    }

	    /// <summary>
	    /// Raises an <see cref="E:FontChanged" /> event when a control's font property is changed.
	    /// </summary>
	    /// <param name="e"> An <see cref="T:System.EventArgs" /> that contains the event data.
	    /// </param>
	    protected override void OnFontChanged(EventArgs e) {
		base.OnFontChanged(e);
		GanttTable.Font = Font;
		GanttSheet.Font = Font;
	    }

	    /// <summary>
	    /// The drawing mode for headers.
	    /// </summary>
	    /// <remarks> The value is applied to the table headers and to the time scale.
	    /// </remarks>
	    /// <seealso cref="T:GanttChart.FlatStyle" />
	    [
	    Category("Appearance"),
	    Description("The drawing mode for headers."),
	    Localizable(true),
	    DefaultValue(FlatStyle.Standard)
	    ]
	    public FlatStyle FlatStyle {
		get {
		    return GanttTable.FlatStyle;
		}
		set {
		    GanttTable.FlatStyle = value;
		    TimeScale.FlatStyle = value;
		}
	    }

	    /// <summary>
	    /// The position of the splitter.
	    /// </summary>
	    [
	    Category("Layout"),
	    Description("The position of the splitter."),
	    Localizable(true)
	    ]
	    public int SplitterPosition {
		get {
		    return _table.Width;
		}
		set {
		    // Zero is allowed and hides the table. Values wider than the chart are clamped to
		    // Width, which ignores the splitter width; OnResize applies that tighter limit on the
		    // next resize.
		    if (value < 0) {
			throw new ArgumentOutOfRangeException("value", "SplitterPosition cannot be negative");
		    }
		    value = Math.Min(value, Width);
		    if (SplitterPosition != value) {
			_table.Width = value;
			// An explicit position becomes the new preferred width that OnResize restores when the
			// chart grows.
			_maxSplitterPos = value;
			OnSplitterPositionChanged(EventArgs.Empty);
		    }
		}
	    }

	    /// <summary>
	    /// The width of the splitter.
	    /// </summary>
	    [
	    Category("Layout"),
	    Description("The width of the splitter."),
	    Localizable(true),
	    DefaultValue(3)
	    ]
	    public int SplitterWidth {
		get {
		    return _splitter.Width;
		}
		set {
		    if (value < 0) {
			throw new ArgumentOutOfRangeException("value", "SplitterWidth cannot be negative");
		    }
		    if (SplitterWidth != value) {
			_splitter.Width = value;
		    }
		}
	    }

	    /// <summary>
	    /// A user drag also resets the preferred width, so a later resize will not undo it.
	    /// </summary>
	    void SplitterHasMoved(object sender, SplitterEventArgs e) {
		_maxSplitterPos = GanttTable.Width;
		OnSplitterPositionChanged(EventArgs.Empty);
	    }

	    /// <summary>
	    /// Double-clicking the splitter fits the table to its content. The width is the row header,
	    /// if visible, plus all column widths, plus border on both sides, plus one pixel, minus the
	    /// current horizontal scroll offset. It is capped so the sheet keeps at least the splitter
	    /// width. Example: header 35, columns 100+80, Fixed3D border 2, offset 0 gives 35+180+4+1 =
	    /// 220.
	    /// </summary>
	    void SplitterDoubleClick(object sender, EventArgs e) {
		int nw = GanttTable.RowHeadersVisible ? GanttTable.RowHeaderWidth : 0;
		foreach (TableColumn tc in GanttTable.Columns) {
		    nw += tc.Width;
		}
		int border;
		switch (GanttTable.BorderStyle) {
		case BorderStyle.Fixed3D:
		    border = 2; break;
		case BorderStyle.FixedSingle:
		    border = 1; break;
		default:
		    border = 0; break;
		}
		GanttTable.Width = Math.Min(Width - _splitter.Width, nw + 2 * border + 1 - GanttTable.HorizontalOffset);
		_maxSplitterPos = GanttTable.Width;
		OnSplitterPositionChanged(EventArgs.Empty);
	    }

	    /// <summary>
	    /// Raises the <see cref="E:ILOG.Gantt.GanttChart.SplitterPositionChanged"/> event.
	    /// This method is called when the splitter has changed its positions.
	    /// </summary>
	    /// <param name="e"> The event argument. </param>
	    /// 
	    protected virtual void OnSplitterPositionChanged(EventArgs e) {
		// The event is raised on every path that changes the table width through this class,
		// including resize clamping. Handlers can therefore follow layout-driven changes as well
		// as user drags.
		if (SplitterPositionChanged != null) {
		    SplitterPositionChanged(this, e);
		}
	    }
	    // events

	    /// <summary>
	    /// Occurs when the Gantt table is clicked.
	    /// </summary>
	    /// <remarks>
	    /// <para>
	    /// To fire this event when an activity is clicked on Gantt sheet,
	    /// use the <see cref="E:GanttChart.GanttSheetClick"/> event instead.
	    /// </para>
	    /// </remarks>
	    [
	    Category("Action"),
	    Description("Occurs when the Gantt table is clicked.")
	    ]
	    public event EventHandler GanttTableClick {
		add {
		    GanttTable.Click += value;
		}
		remove {
		    GanttTable.Click -= value;
		}
	    }

	    /// <summary>
	    /// Occurs when the Gantt sheet is clicked.
	    /// </summary>
	    /// <seealso cref="E:GanttChart.GanttTableClick"/>
	    [
	    Category("Action"),
	    Description("Occurs when the Gantt sheet is clicked.")
	    ]
	    public event EventHandler GanttSheetClick {
		add {
		    GanttSheet.Click += value;
		}
		remove {
		    GanttSheet.Click -= value;
		}
	    }

	    /// <summary>
	    /// Occurs when the time scale is clicked.
	    /// </summary>
	    /// <seealso cref="E:GanttChart.GanttTableClick"/>
	    [
	    Category("Action"),
	    Description("Occurs when the time scale is clicked.")
	    ]
	    public event EventHandler TimeScaleClick {
		add {
		    TimeScale.Click += value;
		}
		remove {
		    TimeScale.Click -= value;
		}
	    }

	    /// <summary>
	    /// Occurs when the Gantt table is double-clicked.
	    /// </summary>
	    /// <remarks>
	    /// <para>
	    /// To fire this event when the Gantt sheet is double clicked,
	    /// use the <see cref="E:GanttChart.GanttSheetDoubleClick"/> event instead.
	    /// </para>
	    /// </remarks>
	    [
	    Category("Action"),
	    Description("Occurs when the Gantt table is double-clicked.")
	    ]
	    public event EventHandler GanttTableDoubleClick {
		add {
		    GanttTable.DoubleClick += value;
		}
		remove {
		    GanttTable.DoubleClick -= value;
		}
	    }

	    /// <summary>
	    /// Occurs when the Gantt sheet is double-clicked.
	    /// </summary>
	    /// <seealso cref="E:GanttChart.GanttTableDoubleClick"/>
	    [
	    Category("Action"),
	    Description("Occurs when the Gantt sheet is double-clicked.")
	    ]
	    public event EventHandler GanttSheetDoubleClick {
		add {
		    GanttSheet.DoubleClick += value;
		}
		remove {
		    GanttSheet.DoubleClick -= value;
		}
	    }

	    /// <summary>
	    /// Occurs when the time scale is double-clicked.
	    /// </summary>
	    /// <seealso cref="E:GanttChart.GanttTableDoubleClick"/>
	    [
	    Category("Action"),
	    Description("Occurs when the time scale is double-clicked.")
	    ]
	    public event EventHandler TimeScaleDoubleClick {
		add {
		    TimeScale.DoubleClick += value;
		}
		remove {
		    TimeScale.DoubleClick -= value;
		}
	    }

	    /// <summary>
	    /// Occurs when the mouse pointer is over the Gantt Table
	    /// and the mouse button is pressed.
	    /// </summary>
	    /// <seealso cref="E:GanttChart.GanttSheetMouseDown"/>
	    [
	    Category("Mouse"),
	    Description("Occurs when the mouse pointer is over the Gantt Table and the mouse button is pressed.")
	    ]
	    public event MouseEventHandler GanttTableMouseDown {
		add {
		    GanttTable.MouseDown += value;
		}
		remove {
		    GanttTable.MouseDown -= value;
		}
	    }

	    /// <summary>
	    /// Occurs when the mouse pointer is over the Gantt sheet
	    /// and the mouse button is pressed.
	    /// </summary>
	    /// <seealso cref="E:GanttChart.GanttTableMouseDown"/>
	    /// <seealso cref="E:GanttChart.GanttSheetMouseUp"/>
	    [
	    Category("Mouse"),
	    Description("Occurs when the mouse pointer is over the Gantt sheet and the mouse button is pressed.")
	    ]
	    public event MouseEventHandler GanttSheetMouseDown {
		add {
		    GanttSheet.MouseDown += value;
		}
		remove {
		    GanttSheet.MouseDown -= value;
		}
	    }

	    /// <summary>
	    /// Occurs when the mouse pointer is over the time scale
	    /// and the mouse button is pressed.
	    /// </summary>
	    /// <seealso cref="E:GanttChart.GanttTableMouseDown"/>
	    [
	    Category("Mouse"),
	    Description("Occurs when the mouse pointer is over the time scale and the mouse button is pressed.")
	    ]
	    public event MouseEventHandler TimeScaleMouseDown {
		add {
		    TimeScale.MouseDown += value;
		}
		remove {
		    TimeScale.MouseDown -= value;
		}
	    }

	    /// <summary>
	    /// Occurs when the mouse pointer enters the Gantt table.
	    /// </summary>
	    /// <seealso cref="E:GanttChart.GanttSheetMouseLeave"/>
	    [
	    Category("Mouse"),
	    Description("Occurs when the mouse pointer enters the Gantt table.")
	    ]
	    public event EventHandler GanttTableMouseEnter {
		add {
		    GanttTable.MouseEnter += value;
		}
		remove {
		    GanttTable.MouseEnter -= value;
		}
	    }

	    /// <summary>
	    /// Occurs when the mouse pointer enters the Gantt sheet.
	    /// </summary>
	    /// <seealso cref="E:GanttChart.GanttSheetMouseLeave"/>
	    [
	    Category("Mouse"),
	    Description("Occurs when the mouse pointer enters the Gantt sheet.")
	    ]
	    public event EventHandler GanttSheetMouseEnter {
		add {
		    GanttSheet.MouseEnter += value;
		}
		remove {
		    GanttSheet.MouseEnter -= value;
		}
	    }

	    /// <summary>
	    /// Occurs when the mouse pointer enters the time scale.
	    /// </summary>
	    /// <seealso cref="E:GanttChart.GanttSheetMouseLeave"/>
	    [
	    Category("Mouse"),
	    Description("Occurs when the mouse pointer enters the time scale.")
	    ]
	    public event EventHandler TimeScaleMouseEnter {
		add {
		    TimeScale.MouseEnter += value;
		}
		remove {
		    TimeScale.MouseEnter -= value;
		}
	    }

	    /// <summary>
	    /// Occurs when the mouse pointer hovers over the Gantt table.
	    /// </summary>
	    /// <seealso cref="E:GanttChart.GanttSheetMouseHover"/>
	    [
	    Category("Mouse"),
	    Description("Occurs when the mouse pointer hovers over the Gantt table.")
	    ]
	    public event EventHandler GanttTableMouseHover {
		add {
		    GanttTable.MouseHover += value;
		}
		remove {
		    GanttTable.MouseHover -= value;
		}
	    }

	    /// <summary>
	    /// Occurs when the mouse pointer hovers over the Gantt sheet.
	    /// </summary>
	    /// <seealso cref="E:GanttChart.GanttSheetMouseHover"/>
	    [
	    Category("Mouse"),
	    Description("Occurs when the mouse pointer hovers over the Gantt sheet.")
	    ]
	    public event EventHandler GanttSheetMouseHover {
		add {
		    GanttSheet.MouseHover += value;
		}
		remove {
		    GanttSheet.MouseHover -= value;
		}
	    }

	    /// <summary>
	    /// Occurs when the mouse pointer hovers over the time scale.
	    /// </summary>
	    /// <seealso cref="E:GanttChart.GanttSheetMouseHover"/>
	    [
	    Category("Mouse"),
	    Description("Occurs when the mouse pointer hovers over the time scale.")
	    ]
	    public event EventHandler TimeScaleMouseHover {
		add {
		    TimeScale.MouseHover += value;
		}
		remove {
		    TimeScale.MouseHover -= value;
		}
	    }

	    /// <summary>
	    /// Occurs when the mouse pointer leaves the Gantt table.
	    /// </summary>
	    /// <seealso cref="E:GanttChart.GanttSheetMouseLeave"/>
	    [
	    Category("Mouse"),
	    Description("Occurs when the mouse pointer leaves the Gantt table.")
	    ]
	    public event EventHandler GanttTableMouseLeave {
		add {
		    GanttTable.MouseLeave += value;
		}
		remove {
		    GanttTable.MouseLeave -= value;
		}
	    }

	    /// <summary>
	    /// Occurs when the mouse pointer leaves the Gantt sheet.
	    /// </summary>
	    /// <seealso cref="E:GanttChart.GanttSheetMouseEnter"/>
	    [
	    Category("Mouse"),
	    Description("Occurs when the mouse pointer leaves the Gantt sheet.")
	    ]
	    public event EventHandler GanttSheetMouseLeave {
		add {
		    GanttSheet.MouseLeave += value;
		}
		remove {
		    GanttSheet.MouseLeave -= value;
		}
	    }

	    /// <summary>
	    /// Occurs when the mouse pointer leaves the time scale.
	    /// </summary>
	    /// <seealso cref="E:GanttChart.GanttSheetMouseLeave"/>
	    [
	    Category("Mouse"),
	    Description("Occurs when the mouse pointer leaves the time scale.")
	    ]
	    public event EventHandler TimeScaleMouseLeave {
		add {
		    TimeScale.MouseLeave += value;
		}
		remove {
		    TimeScale.MouseLeave -= value;
		}
	    }

	    /// <summary>
	    /// Occurs when the mouse pointer is moved over the Gantt table.
	    /// </summary>
	    /// <seealso cref="E:GanttChart.GanttSheetMouseMove"/>
	    [
	    Category("Mouse"),
	    Description("Occurs when the mouse pointer is moved over the Gantt table.")
	    ]
	    public event MouseEventHandler GanttTableMouseMove {
		add {
		    GanttTable.MouseMove += value;
		}
		remove {
		    GanttTable.MouseMove -= value;
		}
	    }

	    /// <summary>
	    /// Occurs when the mouse pointer is moved over the Gantt sheet.
	    /// </summary>
	    /// <seealso cref="E:GanttChart.GanttSheetMouseMove"/>
	    [
	    Category("Mouse"),
	    Description("Occurs when the mouse pointer is moved over the Gantt sheet.")
	    ]
	    public event MouseEventHandler GanttSheetMouseMove {
		add {
		    GanttSheet.MouseMove += value;
		}
		remove {
		    GanttSheet.MouseMove -= value;
		}
	    }

	    /// <summary>
	    /// Occurs when the mouse pointer is moved over the time scale.
	    /// </summary>
	    /// <seealso cref="E:GanttChart.GanttSheetMouseMove"/>
	    [
	    Category("Mouse"),
	    Description("Occurs when the mouse pointer is moved over the time scale.")
	    ]
	    public event MouseEventHandler TimeScaleMouseMove {
		add {
		    TimeScale.MouseMove += value;
		}
		remove {
		    TimeScale.MouseMove -= value;
		}
	    }

	    /// <summary>
	    /// Occurs when the mouse pointer is over the
	    /// Gantt table and a mouse button is released.
	    /// </summary>
	    /// <seealso cref="E:GanttChart.GanttSheetMouseUp"/>
	    [
	    Category("Mouse"),
	    Description("Occurs when the mouse pointer is over the Gantt table and a mouse button is released.")
	    ]
	    public event MouseEventHandler GanttTableMouseUp {
		add {
		    GanttTable.MouseUp += value;
		}
		remove {
		    GanttTable.MouseUp -= value;
		}
	    }

	    /// <summary>
	    /// Occurs when the mouse pointer is over the
	    /// Gantt sheet and a mouse button is released.
	    /// </summary>
	    /// <seealso cref="E:GanttChart.GanttTableMouseUp"/>
	    [
	    Category("Mouse"),
	    Description("Occurs when the mouse pointer is over the Gantt sheet and a mouse button is released.")
	    ]
	    public event MouseEventHandler GanttSheetMouseUp {
		add {
		    GanttSheet.MouseUp += value;
		}
		remove {
		    GanttSheet.MouseUp -= value;
		}
	    }

	    /// <summary>
	    /// Occurs when the mouse pointer is over the time scale
	    /// and a mouse button is released.
	    /// </summary>
	    /// <seealso cref="E:GanttChart.GanttTableMouseUp"/>
	    [
	    Category("Mouse"),
	    Description("Occurs when the mouse pointer is over the time scale and a mouse button is released.")
	    ]
	    public event MouseEventHandler TimeScaleMouseUp {
		add {
		    TimeScale.MouseUp += value;
		}
		remove {
		    TimeScale.MouseUp -= value;
		}
	    }

	    /// <summary>
	    /// Occurs when a node is being expanded or collapsed.
	    /// </summary>
	    /// <seealso cref="E:GanttChart.NodeStateChanged"/>
	    [
	    Category("Behavior"),
	    Description("Occurs when a node is being expanded or collapsed.")
	    ]
	    public event NodeStateChangeEventHandler NodeStateChanging {
		add {
		    GanttTable.NodeStateChanging += value;
		}
		remove {
		    GanttTable.NodeStateChanging -= value;
		}
	    }

	    /// <summary>
	    /// Event fired after a node has been expanded or collapsed.
	    /// </summary>
	    [
	    Category("Behavior"),
	    Description("Event fired after a node has been expanded or collapsed.")
	    ]
	    public event NodeStateChangeEventHandler NodeStateChanged {
		add {
		    GanttTable.NodeStateChanged += value;
		}
		remove {
		    GanttTable.NodeStateChanged -= value;
		}
	    }

	    /// <summary>
	    /// Indicates if the user will handle the painting of table
	    /// cells.
	    /// </summary>
	    /// <remarks> 
	    /// <i>true</i> :
	    /// The drawing of each cell is delegated to the user which should
	    /// handle the <i>DrawGanttTableCell</i> event.
	    /// <para>
	    /// <i>false</i> :
	    /// The standard drawing algorithm will be used, taking into account the
	    /// table styles.</para>
	    /// </remarks>
	    [
	    Category("Behavior"),
	    DefaultValue(false),
	    Localizable(true),
	    Description("Indicates if the user will handle the painting of table cells.")
	    ]
	    public bool GanttTableOwnerDraw {
		get { return GanttTable.OwnerDraw; }
		set { GanttTable.OwnerDraw = value; }
	    }

	    /// <summary>
	    /// Occurs when the GanttTableOwnerDraw property is changed on the control.
	    /// </summary>
	    [
	    Category("Property Changed"),
	    Description("Occurs when the GanttTableOwnerDraw property is changed on the control.")
	    ]
	    public event EventHandler GanttTableOwnerDrawChanged {
		add {
		    GanttTable.OwnerDrawChanged += value;
		}
		remove {
		    GanttTable.OwnerDrawChanged -= value;
		}
	    }

	    /// <summary>
	    /// Occurs when the table draw cells in owner draw mode.
	    /// </summary>
	    /// <remarks> This callback is fired only if the
	    ///	<i>GanttTable.OwnerDraw </i> property is set to <i>true</i>.
	    ///	</remarks>
	    [
	    Category("Behavior"),
	    Description("Occurs when the table draw cells in owner draw mode.")
	    ]
	    public event DrawTableCellEventHandler DrawGanttTableCell {
		add {
		    GanttTable.DrawTableCell += value;
		}
		remove {
		    GanttTable.DrawTableCell -= value;
		}
	    }
    // row selection properties

	    /// <summary>
	    /// Allows multiple rows to be selected.
	    /// </summary>
	    /// <seealso cref="P:GanttChart.GanttTable.AllRowsSelected" />
	    [
	    Category("Behavior"),
	    Description("Allows multiple rows to be selected."),
	    Localizable(true),
	    Browsable(true),
	    DefaultValue(true)
	    ]
	    public bool MultiSelect {
		get {
		    return GanttTable.MultiSelect;
		}
		set {
		    GanttTable.MultiSelect = value;
		    GanttSheet.MultiSelect = value;
		}
	    }

	    /// <summary>
	    /// Occurs when the MultiSelect property is changed on the control.
	    /// </summary>
	    [
	    Category("Property Changed"),
	    Description("Occurs when the MultiSelect property is changed on the control.")
	    ]
	    public event EventHandler MultiSelectChanged {
		add {
		    GanttTable.MultiSelectChanged += value;
		}
		remove {
		    GanttTable.MultiSelectChanged -= value;
		}
	    }

	    // columns properties

	    /// <summary>
	    /// The collection of columns of the table.
	    /// </summary>
	    [
	    Category("Appearance"),
	    Description("The collection of columns of the table."),
	    MergableProperty(false),
	    DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
	    Editor("ILOG.Views.Windows.Forms.Design.TableColumnCollectionEditor", typeof(System.Drawing.Design.UITypeEditor))
	    ]
	    public TableColumnCollection TableColumns {
		get {
		    return GanttTable.Columns;
		}
	    }

	    private bool ShouldSerializeTableColumns() {
		PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(GanttTable);
		PropertyDescriptor property = properties["Columns"];
		if (property == null) return false;
		return property.ShouldSerializeValue(GanttTable);
	    }

	    private void ResetTableColumns() {
		PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(GanttTable);
		PropertyDescriptor property = properties["Columns"];
		if (property != null && property.CanResetValue(GanttTable)) {
		    property.ResetValue(GanttTable);
		}
	    }

	    // table layouts
	    /// <summary>
	    /// The preferred height of rows.
	    /// </summary>
	    /// <remarks> This property defines a minimum row height. Use the
	    ///	column <i>AutoSize</i> property to have rows fit their contents.
	    /// <para>
	    /// Set to -1 to compute preferred height from row header font.</para>
	    /// </remarks>
	    [
	    Category("Layout"),
	    Description("The preferred height of rows."),
	    Localizable(true),
	    Browsable(true),
	    AmbientValue(-1)
	    ]
	    public int PreferredRowHeight {
		get {
		    return GanttTable.PreferredRowHeight;
		}
		set {
		    GanttTable.PreferredRowHeight = value;
		}
	    }

	    /// <summary>
	    /// Unlike the other ShouldSerialize helpers, this one assumes the table exposes a
	    /// PreferredRowHeight property and does not test for null.
	    /// </summary>
	    private bool ShouldSerializePreferredRowHeight() {
		PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(GanttTable);
		PropertyDescriptor property = properties["PreferredRowHeight"];
		return property.ShouldSerializeValue(GanttTable);
	    }

	    /// <summary>
	    /// Gets or sets the width of the row headers of the table.
	    /// </summary>
	    [
	    Category("Layout"),
	    Description("The width of the row headers of the table."),
	    Localizable(true),
	    DefaultValue(35)
	    ]
	    public int RowHeaderWidth {
		get {
		    return GanttTable.RowHeaderWidth;
		}
		set {
		    GanttTable.RowHeaderWidth = value;
		}
	    }

	    /// <summary>
	    /// Occurs when the RowHeaderWidth property is changed on the control.
	    /// </summary>
	    [
	    Category("Property Changed"),
	    Description("Occurs when the RowHeaderWidth property is changed on the control.")
	    ]
	    public event EventHandler RowHeaderWidthChanged {
		add {
		    GanttTable.RowHeaderWidthChanged += value;
		}
		remove {
		    GanttTable.RowHeaderWidthChanged -= value;
		}
	    }

	    /// <summary>
	    /// The visibility of row headers.
	    /// </summary>
	    [
	    Category("Layout"),
	    Description("The visibility of row headers."),
	    Localizable(true),
	    DefaultValue(true)
	    ]
	    public bool RowHeadersVisible {
		get {
		    return GanttTable.RowHeadersVisible;
		}
		set {
		    GanttTable.RowHeadersVisible = value;
		}
	    }

	    /// <summary>
	    /// Occurs when the RowHeadersVisible property is changed on the control.
	    /// </summary>
	    [
	    Category("Property Changed"),
	    Description("Occurs when the RowHeadersVisible property is changed on the control.")
	    ]
	    public event EventHandler RowHeadersVisibleChanged {
		add {
		    GanttTable.RowHeadersVisibleChanged += value;
		}
		remove {
		    GanttTable.RowHeadersVisibleChanged -= value;
		}
	    }

	    /// <summary>
	    /// Indicates whether the user can resize rows using the mouse pointer.
	    /// </summary>
	    [
	    Category("Behavior"),
	    Description("Indicates whether the user can resize rows using the mouse pointer."),
	    Localizable(true),
	    Browsable(true),
	    DefaultValue(true)
	    ]
	    public bool CanResizeRows {
		get {
		    return GanttTable.CanResizeRows;
		}
		set {
		    GanttTable.CanResizeRows = value;
		}
	    }

	    /// <summary>
	    /// Occurs when the CanResizeRows property is changed on the control.
	    /// </summary>
	    [
	    Category("Property Changed"),
	    Description("Occurs when the CanResizeRows property is changed on the control.")
	    ]
	    public event EventHandler CanResizeRowsChanged {
		add {
		    GanttTable.CanResizeRowsChanged += value;
		}
		remove {
		    GanttTable.CanResizeRowsChanged -= value;
		}
	    }

	    /// <summary>
	    /// Indicates if the columns of the table can be resized with the mouse.
	    /// </summary>
	    [
	    Category("Behavior"),
	    Description("Indicates if the columns of the table can be resized with the mouse."),
	    Localizable(true),
	    Browsable(true),
	    DefaultValue(true)
	    ]
	    public bool CanResizeTableColumns {
		get {
		    return GanttTable.CanResizeColumns;
		}
		set {
		    GanttTable.CanResizeColumns = value;
		}
	    }

	    /// <summary>
	    /// Occurs when the CanResizeTableColumns property is changed on the control.
	    /// </summary>
	    [
	    Category("Property Changed"),
	    Description("Occurs when the CanResizeTableColumns property is changed on the control.")
	    ]
	    public event EventHandler CanResizeTableColumnsChanged {
		add {
		    GanttTable.CanResizeColumnsChanged += value;
		}
		remove {
		    GanttTable.CanResizeColumnsChanged -= value;
		}
	    }

	    /// <summary>
	    /// Indicates if the columns of the table can be moved with the mouse.
	    /// </summary>
	    [
	    Category("Behavior"),
	    Description("Indicates if the columns of the table can be moved with the mouse."),
	    Localizable(true),
	    Browsable(true),
	    DefaultValue(true)
	    ]
	    public bool CanMoveTableColumns {
		get {
		    return GanttTable.CanMoveColumns;
		}
		set {
		    GanttTable.CanMoveColumns = value;
		}
	    }

	    /// <summary>
	    /// Occurs when the CanMoveTableColumns property is changed on the control.
	    /// </summary>
	    [
	    Category("Property Changed"),
	    Description("Occurs when the CanMoveTableColumns property is changed on the control.")
	    ]
	    public event EventHandler CanMoveTableColumnsChanged {
		add {
		    GanttTable.CanMoveColumnsChanged += value;
		}
		remove {
		    GanttTable.CanMoveColumnsChanged -= value;
		}
	    }

	    /// <summary>
	    /// Gets the Gantt table.
	    /// </summary>
	    [
	    Browsable(false),
	    ReadOnly(true),
	    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
	    ]
	    public GanttTable GanttTable {
		get {
		    return _table;
		}
	    }

	    /// <summary>
	    /// A filter expression to show subsets of rows depending on their column values.
	    /// </summary>
	    /// <remarks>
	    /// Internally, the table uses a <i>DataView </i> 
	    /// object on which <i>RowFilter</i> is then applied.
	    /// </remarks>
	    [
	    Category("Data"),
	    Description("A filter expression to show subsets of rows depending on their column values."),
	    Localizable(true),
	    DefaultValue("")
	    ]
	    public string RowFilter {
		get {
		    return GanttTable.RowFilter;
		}
		set {
		    GanttTable.RowFilter = value;
		}
	    }

	    /// <summary>
	    /// Sets a custom row filter to the table.
	    /// </summary>
	    public void SetRowFilter(IRowFilter filter) {
		GanttTable.SetRowFilter(filter);
	    }

    #region Table methods

	    /// <summary>
	    /// Returns <i>true</i> if the table needs to be populated.
	    /// </summary>
	    [
	    Browsable(false)
	    ]
	    public bool GanttTableNeedsMapping {
		get {
		    return GanttTable.NeedsMapping;
		}
	    }

	    /// <summary>
	    /// Resets the current view of the table.
	    /// </summary>
	    /// <remarks> Should be used when the properties of a row have changed
	    /// in a way likely to modify inter-row properties, like sorting and filtering.
	    /// </remarks>
	    public void ResetGanttTableView() {
		GanttTable.ResetView();
	    }

	    /// <summary>
	    /// Sorts the hierarchy using a mapping.
	    /// </summary>
	    /// <param name="node"> The local root node. Can be null.
	    /// </param>
	    /// <param name="mappingName"> The mapping name on which to sort.
	    /// </param>
	    /// <param name="ascending"> If <i>true</i>, the sorting is ascending, otherwise descending.
	    /// </param> 
	    /// <param name="depth"> The maximum sort depth. Set it to -1 to sort the whole hierarchy.
	    /// </param>
	    /// <remarks> If <i>node</i> is null, the global root node is used. 
	    /// The given depth is applied on it and on its descendants, but not on its ancestors. 
	    /// Thus, if <i>depth</i> is greater than 0, not every node will be 
	    /// sorted.
	    /// </remarks>
	    public void SortRows(object node, string mappingName, bool ascending, int depth) {
		GanttTable.SortRows(node, mappingName, ascending, depth);
	    }

	    /// <summary>
	    /// Sorts the hierarchy using a mapping.
	    /// </summary>
	    /// <param name="mappingName"> The mapping name on which to sort.
	    /// </param>
	    /// <param name="ascending"> If <i>true</i>, the sorting is ascending, otherwise descending.
	    /// </param>
	    /// <remarks> This method sorts the whole hierarchy, using the global root node.
	    /// </remarks>
	    public void SortRows(string mappingName, bool ascending) {
		GanttTable.SortRows(null, mappingName, ascending, -1);
	    }

	    /// <summary>
	    /// Sorts the hierarchy using a custom comparer.
	    /// </summary>
	    /// <param name="node"> The local root node. Can be null.
	    /// </param>
	    /// <param name="comparer"> The comparer to use when comparing nodes. Can be
	    ///	null to reset the previous sort comparer.
	    /// </param> 
	    /// <param name="depth"> The maximum sort depth. Set it to -1 to sort the whole hierarchy.
	    /// </param>
	    /// <remarks> If <i>node</i> is null, the global root node is used. 
	    /// The given depth is applied on it and on its descendants, but not on its ancestors. 
	    /// Thus, if <i>depth</i> is greater than 0, not every node will be 
	    /// sorted.
	    /// </remarks>
	    public void SortRows(object node, System.Collections.IComparer comparer, int depth) {
		GanttTable.SortRows(node, comparer, depth);
	    }

	    /// <summary>
	    /// Sorts the hierarchy using a custom comparer.
	    /// </summary>
	    /// <param name="comparer"> The comparer to use when comparing nodes. Can be
	    ///	null to reset the previous sort comparer.
	    /// </param> 
	    /// <remarks> This method sorts the whole hierarchy, using the root nodes.
	    /// </remarks>
	    public void SortRows(System.Collections.IComparer comparer) {
		GanttTable.SortRows(null, comparer, -1);
	    }

	    /// <summary>
	    /// Sets a group for the nodes of the hierarchy.
	    /// </summary>
	    /// <remarks> Creates row groups ( "packets" ) of nodes.
	    /// </remarks>
	    public void SetRowGroup(IRowGroup group) {
		GanttTable.SetRowGroup(group);
	    }

	    #endregion

	    /// <summary>
	    /// Gets the Gantt sheet.
	    /// </summary>
	    [
	    Browsable(false),
	    ReadOnly(true),
	    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
	    ]
	    public GanttSheet GanttSheet {
		get {
		    return _scrollSheet.GanttSheet;
		}
	    }

	    /// <summary>
	    /// Indicates if the user will handle the painting of Gantt sheet rows.
	    /// </summary>
	    /// <remarks> 
	    /// <i>true</i> :
	    /// The drawing of each row is delegated to the user which should
	    /// handle the <i>DrawGanttSheetRow</i> event.
	    /// <para>
	    /// <i>false</i> :
	    /// The standard drawing algorithm will be used.</para>
	    /// </remarks>
	    /// <seealso cref="T:GanttChart.GanttSheet.DrawRow" />
	    /// <seealso cref="T:GanttChart.GanttTable.OwnerDraw" />
	    [
	    Category("Behavior"),
	    Description("Indicates if the user will handle the painting of Gantt sheet rows."),
	    Localizable(true),
	    DefaultValue(false)
	    ]
	    public bool GanttSheetOwnerDraw {
		get { return GanttSheet.OwnerDraw; }
		set { GanttSheet.OwnerDraw = value; }
	    }

	    /// <summary>
	    /// Occurs when the GanttSheetOwnerDraw property is changed on the control.
	    /// </summary>
	    [
	    Category("Property Changed"),
	    Description("Occurs when the GanttSheetOwnerDraw property is changed on the control.")
	    ]
	    public event EventHandler GanttSheetOwnerDrawChanged {
		add {
		    GanttSheet.OwnerDrawChanged += value;
		}
		remove {
		    GanttSheet.OwnerDrawChanged -= value;
		}
	    }

	    /// <summary> 
	    /// Occurs when the Gantt sheet draws rows in owner draw mode.
	    /// </summary>
	    /// <remarks> This callback is fired only if the
	    ///	<i>OwnerDraw </i> property is set to <i>true</i>.
	    /// </remarks>
	    /// <seealso cref="T:GanttChart.GanttSheet.EffectiveGridLineStyle" />
	    /// <seealso cref="T:GanttChart.GanttSheet.EffectiveGridLineColor" />
	    [
	    Category("Behavior"),
	    Description("Occurs when the Gantt sheet draws rows in owner draw mode.")
	    ]
	    public event DrawGanttSheetRowEventHandler DrawGanttSheetRow {
		add {
		    GanttSheet.DrawRow += value;
		}
		remove {
		    GanttSheet.DrawRow -= value;
		}
	    }

	    /// <summary>
	    /// Gets or sets the height of activity bars.
	    /// </summary>
	    [
	    Category("Layout"),
	    Description("The height of activity bars."),
	    AmbientValue(-1)
	    ]
	    public int ActivityBarHeight {
		get {
		    return GanttSheet.ActivityBarHeight;
		}
		set {
		    GanttSheet.ActivityBarHeight = value;
		}
	    }

	    private bool ShouldSerializeActivityBarHeight() {
		return GanttSheet.ShouldSerializeActivityBarHeight();
	    }

	    /// <summary>
	    /// Occurs when the ActivityBarHeight property is changed on the control.
	    /// </summary>
	    [
	    Category("Property Changed"),
	    Description("Occurs when the ActivityBarHeight property is changed on the control.")
	    ]
	    public event EventHandler ActivityBarHeightChanged {
		add {
		    GanttSheet.ActivityBarHeightChanged += value;
		}
		remove {
		    GanttSheet.ActivityBarHeightChanged -= value;
		}
	    }

	    /// <summary>
	    /// The collection of styles for activities.
	    /// </summary>
	    [
	    Category("Appearance"),
	    Description("The collection of styles for activities."),
	    MergableProperty(false),
	    DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
	    Editor("ILOG.Views.Gantt.Windows.Forms.Design.ActivityBarStyleCollectionEditor", typeof(System.Drawing.Design.UITypeEditor))
	    ]
	    public ActivityBarStyleCollection ActivityBarStyles {
		get {
		    return GanttSheet.ActivityBarStyles;
		}
	    }

	    private bool ShouldSerializeActivityBarStyles() {
		return GanttSheet.ShouldSerializeActivityBarStyles();
	    }

	    /// <summary>
	    /// Resets the <see cref="P:GanttChart.GanttSheet.ActivityBarStyles" /> collection.
	    /// </summary>
	    public void ResetActivityBarStyles() {
		// Passes DesignMode through, so the reset can differ between the designer and run time.
		GanttSheet.ResetActivityBarStyles(DesignMode);
	    }

	    /// <summary>
	    /// The cursor used to indicate that an activity can be moved in the Gantt sheet.
	    /// </summary>
	    /// <seealso cref="P:GanttChart.MoveActivityCursor" />
	    /// <seealso cref="P:GanttChart.SizeEastCursor" />
	    /// <seealso cref="P:GanttChart.SizeWestCursor" />
	    [
	    Category("Behavior"),
	    Description("The cursor used to indicate that an activity can be moved in the Gantt sheet."),
	    Browsable(true),
	    ]
	    public Cursor MoveCursor {
		get {
		    return GanttSheet.MoveCursor;
		}
		set {
		    GanttSheet.MoveCursor = value;
		}
	    }

	    private bool ShouldSerializeMoveCursor() {
		return GanttSheet.ShouldSerializeMoveCursor();
	    }

	    private void ResetMoveCursor() {
		GanttSheet.ResetMoveCursor();
	    }

	    /// <summary>
	    /// Occurs when the MoveCursor property is changed on the control.
	    /// </summary>
	    [
	    Category("Property Changed"),
	    Description("Occurs when the MoveCursor property is changed on the control.")
	    ]
	    public event EventHandler MoveCursorChanged {
		add {
		    GanttSheet.MoveCursorChanged += value;
		}
		remove {
		    GanttSheet.MoveCursorChanged -= value;
		}
	    }

	    /// <summary>
	    /// The cursor used when moving an activity.
	    /// </summary>
	    /// <seealso cref="E:GanttChart.MoveCursor" />
	    /// <seealso cref="E:GanttChart.SizeEastCursor" />
	    /// <seealso cref="E:GanttChart.SizeWestCursor" />
	    [
	    Category("Behavior"),
	    Description("The cursor used to move an activity."),
	    Browsable(true)
	    ]
	    public Cursor MoveActivityCursor {
		get {
		    return GanttSheet.MoveActivityCursor;
		}
		set {
		    GanttSheet.MoveActivityCursor = value;
		}
	    }

	    private bool ShouldSerializeMoveActivityCursor() {
		return GanttSheet.ShouldSerializeMoveActivityCursor();
	    }

	    private void ResetMoveActivityCursor() {
		GanttSheet.ResetMoveActivityCursor();
	    }

	    /// <summary>
	    /// The cursor used to indicate that an activity can be resized to the east.
	    /// </summary>
	    /// <seealso cref="E:GanttChart.MoveCursor" />
	    /// <seealso cref="E:GanttChart.MoveActivityCursor" />
	    /// <seealso cref="E:GanttChart.SizeWestCursor" />
	    [
	    Category("Behavior"),
	    Description("The cursor used to resize an activity to the east."),
	    Browsable(true),
	    ]
	    public Cursor SizeEastCursor {
		get {
		    return GanttSheet.SizeEastCursor;
		}
		set {
		    GanttSheet.SizeEastCursor = value;
		}
	    }

	    private bool ShouldSerializeSizeEastCursor() {
		return GanttSheet.ShouldSerializeSizeEastCursor();
	    }

	    private void ResetSizeEastCursor() {
		GanttSheet.ResetSizeEastCursor();
	    }

	    /// <summary>
	    /// Occurs when the SizeEastCursor property is changed on the control.
	    /// </summary>
	    [
	    Category("Property Changed"),
	    Description("Occurs when the SizeEastCursor property is changed on the control.")
	    ]
	    public event EventHandler SizeEastCursorChanged {
		add {
		    GanttSheet.SizeEastCursorChanged += value;
		}
		remove {
		    GanttSheet.SizeEastCursorChanged -= value;
		}
	    }

	    /// <summary>
	    /// The cursor used to indicate that an activity can be resized to the west.
	    /// </summary>
	    /// <seealso cref="E:GanttChart.MoveCursor" />
	    /// <seealso cref="E:GanttChart.MoveActivityCursor" />
	    /// <seealso cref="E:GanttChart.SizeEastCursor" />
	    [
	    Category("Behavior"),
	    Description("The cursor used to resize an activity to the west."),
	    Browsable(true),
	    ]
	    public Cursor SizeWestCursor {
		get {
		    return GanttSheet.SizeWestCursor;
		}
		set {
		    GanttSheet.SizeWestCursor = value;
		}
	    }

	    private bool ShouldSerializeSizeWestCursor() {
		return GanttSheet.ShouldSerializeSizeWestCursor();
	    }

	    private void ResetSizeWestCursor() {
		GanttSheet.ResetSizeWestCursor();
	    }

	    /// <summary>
	    /// Occurs when the SizeWestCursor property is changed on the control.
	    /// </summary>
	    [
	    Category("Property Changed"),
	    Description("Occurs when the SizeWestCursor property is changed on the control.")
	    ]
	    public event EventHandler SizeWestCursorChanged {
		add {
		    GanttSheet.SizeWestCursorChanged += value;
		}
		remove {
		    GanttSheet.SizeWestCursorChanged -= value;
		}
	    }

	    /// <summary>
	    /// Indicates whether the vertical grid should be painted on
	    /// non-row area of the Gantt sheet.
	    /// </summary>
	    /// <remarks> When this property is true, the vertical grid extends below the displayed
	    /// rows when there is non-row area visible on the Gantt sheet.
	    /// </remarks>
	    [
	    Category("Appearance"),
	    Description("Indicates whether the vertical grid should be painted on non-row area of the Gantt sheet."),
	    DefaultValue(false),
	    Browsable(true)
	    ]
	    public bool VerticalGridToBottom {
		get {
		    return GanttSheet.VerticalGridToBottom;
		}
		set {
		    GanttSheet.VerticalGridToBottom = value;
		}
	    }

	    /// <summary>
	    /// Occurs when the VerticalGridToBottom property is changed on the control.
	    /// </summary>
	    [
	    Category("Property Changed"),
	    Description("Occurs when the VerticalGridToBottom property is changed on the control.")
	    ]
	    public event EventHandler VerticalGridToBottomChanged {
		add {
		    GanttSheet.VerticalGridToBottomChanged += value;
		}
		remove {
		    GanttSheet.VerticalGridToBottomChanged -= value;
		}
	    }

	    /// <summary>
	    /// The collection of vertical grids of the Gantt sheet.
	    /// </summary>
	    /// <seealso cref="P:GanttChart.GanttSheet.TimeGrids" />
	    [
	    Category("Appearance"),
	    Description("The collection of vertical grids of the Gantt sheet."),
	    MergableProperty(false),
	    DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
	    Editor(typeof(ILOG.Views.Gantt.Windows.Forms.Design.TimeGridCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))
	    ]
	    public TimeGridCollection TimeGrids {
		get {
		    return GanttSheet.TimeGrids;
		}
	    }

	    private bool ShouldSerializeTimeGrids() {
		return GanttSheet.ShouldSerializeTimeGrids();
	    }

	    private void ResetTimeGrids() {
		GanttSheet.ResetTimeGrids();
	    }

	    /// <summary>
	    /// Event fired before the time interval of an activity is changed
	    /// using the mouse pointer.
	    /// </summary>
	    [
	    Category("Behavior"),
	    Description("Event fired before the time interval of an activity is changed using the mouse pointer.")
	    ]
	    public event BeforeEditActivityEventHandler BeforeEditActivity {
		add {
		    GanttSheet.BeforeEditActivity += value;
		}
		remove {
		    GanttSheet.BeforeEditActivity -= value;
		}
	    }

	    /// <summary>
	    /// Event fired before the time interval of an activity is changed
	    /// using the mouse pointer to check if the activity can be edited
	    /// </summary>
	    [
	    Category("Behavior"),
	    Description("Event fired before the time interval of an activity is changed using the mouse pointer to check if the activity can be edited")
	    ]
	    public event QueryActivityEditableEventHandler QueryActivityEditable {
		add {
		    GanttSheet.QueryActivityEditable += value;
		}
		remove {
		    GanttSheet.QueryActivityEditable -= value;
		}
	    }

	    /// <summary>
	    /// Indicates whether selected rows should be painted on
	    /// the Gantt sheet.
	    /// </summary>
	    [
	    Category("Appearance"),
	    Description("Indicates whether selected rows should be painted on the Gantt sheet."),
	    DefaultValue(true),
	    ]
	    public bool ShowSelectedRowsOnGanttSheet {
		get {
		    return GanttSheet.ShowSelectedRows;
		}
		set {
		    GanttSheet.ShowSelectedRows = value;
		}
	    }

	    /// <summary>
	    /// Occurs when the ShowSelectedRowsOnGanttSheet property is changed on the control.
	    /// </summary>
	    [
	    Category("Property Changed"),
	    Description("Occurs when the ShowSelectedRowsOnGanttSheet property is changed on the control.")
	    ]
	    public event EventHandler ShowSelectedRowsOnGanttSheetChanged {
		add {
		    GanttSheet.ShowSelectedRowsChanged += value;
		}
		remove {
		    GanttSheet.ShowSelectedRowsChanged -= value;
		}
	    }

	    /// <summary>
	    /// The collection of date indicators.
	    /// </summary>
	    [
	    Category("Appearance"),
	    Description("The collection of date indicators."),
	    MergableProperty(false),
	    DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
	    Editor(typeof(ILOG.Views.Gantt.Windows.Forms.Design.DateIndicatorCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))
	    ]
	    public DateIndicatorCollection DateIndicators {
		get {
		    return GanttSheet.DateIndicators;
		}
	    }

	    private bool ShouldSerializeDateIndicators() {
		return GanttSheet.ShouldSerializeDateIndicators();
	    }

	    private void ResetDateIndicators() {
		GanttSheet.ResetDateIndicators();
	    }

	    /// <summary>
	    /// Indicates whether tooltips should be displayed using activity bar styles.
	    /// </summary>
	    /// <seealso cref="P:GanttChart.ActivityToolTip" />
	    /// <seealso cref="P:GanttChart.ActivityBarStyle.ToolTip" />
	    [
	    Category("Behavior"),
	    Description("Indicates whether tooltips should be displayed using activity bar styles."),
	    DefaultValue(true)
	    ]
	    public bool EnableStyleToolTips {
		get {
		    return GanttSheet.EnableStyleToolTips;
		}
		set {
		    GanttSheet.EnableStyleToolTips = value;
		}
	    }

	    /// <summary>
	    /// Occurs when the EnableStyleToolTips property is changed on the control.
	    /// </summary>
	    [
	    Category("Property Changed"),
	    Description("Occurs when the EnableStyleToolTips property is changed on the control.")
	    ]
	    public event EventHandler EnableStyleToolTipsChanged {
		add {
		    GanttSheet.EnableStyleToolTipsChanged += value;
		}
		remove {
		    GanttSheet.EnableStyleToolTipsChanged -= value;
		}
	    }

	    /// <summary>
	    /// The format of tooltip for activities.
	    /// </summary>
	    /// <seealso cref="P:GanttChart.EnableStyleToolTips" />
	    /// <seealso cref="P:GanttChart.ActivityBarStyle.ToolTip" />
	    [
	    Category("Behavior"),
	    Description("The format of tooltip for activities.")
	    ]
	    public string ActivityToolTip {
		get {
		    return GanttSheet.ActivityToolTip;
		}
		set {
		    GanttSheet.ActivityToolTip = value;
		}
	    }

	    private bool ShouldSerializeActivityToolTip() {
		return GanttSheet.ShouldSerializeActivityToolTip();
	    }

	    private void ResetActivityToolTip() {
		GanttSheet.ResetActivityToolTip();
	    }

	    /// <summary>
	    /// Occurs when the ActivityToolTip property is changed on the control.
	    /// </summary>
	    [
	    Category("Property Changed"),
	    Description("Occurs when the ActivityToolTip property is changed on the control.")
	    ]
	    public event EventHandler ActivityToolTipChanged {
		add {
		    GanttSheet.ActivityToolTipChanged += value;
		}
		remove {
		    GanttSheet.ActivityToolTipChanged -= value;
		}
	    }

	    /// <summary>
	    /// Indicates whether tooltips should be displayed on activities.
	    /// </summary>
	    [
	    Category("Behavior"),
	    Description("Indicates whether tooltips should be displayed on activities."),
	    DefaultValue(true)
	    ]
	    public bool ShowTooltips {
		get {
		    return GanttSheet.ShowTooltips;
		}
		set {
		    GanttSheet.ShowTooltips = value;
		}
	    }

	    /// <summary>
	    /// Occurs when the ShowTooltips property is changed on the control.
	    /// </summary>
	    [
	    Category("Property Changed"),
	    Description("Occurs when the ShowTooltips property is changed on the control.")
	    ]
	    public event EventHandler ShowToolTipsChanged {
		add {
		    GanttSheet.ShowToolTipsChanged += value;
		}
		remove {
		    GanttSheet.ShowToolTipsChanged -= value;
		}
	    }

	    /// <summary>
	    /// Indicates whether the user can modify the start time, end time or duration of the displayed activities with the mouse pointer.
	    /// </summary>
	    /// <seealso cref="P:GanttChart.InstantEditing" />
	    [
	    Category("Behavior"),
	    Description("Indicates whether the user can modify the start time, end time or duration of the displayed activities with the mouse pointer."),
	    DefaultValue(true)
	    ]
	    public bool CanEditActivities {
		get {
		    return GanttSheet.CanEditActivities;
		}
		set {
		    GanttSheet.CanEditActivities = value;
		}
	    }

	    /// <summary>
	    /// Occurs when the CanEditActivities property is changed on the control.
	    /// </summary>
	    [
	    Category("Property Changed"),
	    Description("Occurs when the CanEditActivities property is changed on the control.")
	    ]
	    public event EventHandler CanEditActivitiesChanged {
		add {
		    GanttSheet.CanEditActivitiesChanged += value;
		}
		remove {
		    GanttSheet.CanEditActivitiesChanged -= value;
		}
	    }

	    /// <summary>
	    /// Indicates whether the modification of the time interval of an activity
	    /// with the mouse pointer is instantaneous.
	    /// </summary>
	    [
	    Category("Behavior"),
	    Description("Indicates whether the modification of the time interval of an activity with the mouse pointer is instantaneous."),
	    DefaultValue(true)
	    ]
	    public bool InstantEditing {
		get {
		    return GanttSheet.InstantEditing;
		}
		set {
		    GanttSheet.InstantEditing = value;
		}
	    }

	    /// <summary>
	    /// Occurs when the InstantEditing property is changed on the control.
	    /// </summary>
	    [
	    Category("Property Changed"),
	    Description("Occurs when the InstantEditing property is changed on the control.")
	    ]
	    public event EventHandler InstantEditingChanged {
		add {
		    GanttSheet.InstantEditingChanged += value;
		}
		remove {
		    GanttSheet.InstantEditingChanged -= value;
		}
	    }

	    /// <summary>
	    /// The time unit used for snapping date and time values.
	    /// </summary>
	    /// <seealso cref="E:GanttChart.CanEditActivities" />
	    [
	    Category("Behavior"),
	    Description("The time unit used for snapping date and time values."),
	    DefaultValue(TimeUnit.Hour)
	    ]
	    public TimeUnit SnapUnit {
		get {
		    return GanttSheet.SnapUnit;
		}
		set {
		    GanttSheet.SnapUnit = value;
		}
	    }

	    /// <summary>
	    /// Gets or sets the visibility of the vertical scrollbar.
	    /// </summary>
	    [
	    Category("Layout"),
	    Description("The visibility of the vertical scrollbar."),
	    Localizable(true),
	    DefaultValue(ScrollBarVisibility.Default),
	    Browsable(true)
	    ]
	    public ScrollBarVisibility VScrollBar {
		get { return GanttSheet.VScrollBar; }
		set { GanttSheet.VScrollBar = value; }
	    }

	    /// <summary>
	    /// Gets or sets the number of intermediate steps to make when zoom into the time scale.
	    /// </summary>
	    [
	    Category("Behavior"),
	    Description("The number of animation steps when zooming."),
	    DefaultValue(0),
	    Browsable(true)
	    ]
	    public int ZoomAnimationSteps {
		get { return _scrollSheet.ZoomAnimationSteps;  }
		set { _scrollSheet.ZoomAnimationSteps = value; }
	    }

	    /// <summary>
	    /// Indicates if the user will handle the painting of time scale
	    /// rows.
	    /// </summary>
	    /// <remarks> 
	    /// <i>true</i> : The drawing of each row is delegated to the
	    /// user which should handle the <i>DrawTimeScaleRow</i> event.
	    /// <para>
	    /// <i>false</i> : The standard drawing algorithm will be used.</para>
	    /// </remarks>
	    /// <seealso cref="T:GanttChart.TimeScale.DrawRow" />
	    [
	    Category("Behavior"),
	    DefaultValue(false),
	    Localizable(true),
	    Description("Indicates if the user will handle the painting of time scale rows.")
	    ]
	    public bool TimeScaleOwnerDraw {
		get { return TimeScale.OwnerDraw; }
		set { TimeScale.OwnerDraw = value; }
	    }

	    /// <summary>
	    /// Occurs when the time scale draws rows in owner draw mode.
	    /// </summary>
	    /// <remarks> This callback is fired only if the <i>OwnerDraw </i> property is set to <i>true</i>.
	    /// </remarks>
	    [
	    Category("Behavior"),
	    Description("Occurs when the time scale draws rows in owner draw mode.")
	    ]
	    public event DrawTimeScaleRowEventHandler DrawTimeScaleRow {
		add {
		    TimeScale.DrawRow += value;
		}
		remove {
		    TimeScale.DrawRow -= value;
		}
	    }

	    /// <summary>
	    /// Occurs when the rows of the time scale have changed.
	    /// </summary>
	    [
	    Category("TimeScale"),
	    Description("Occurs when the rows of the time scale have changed.")
	    ]
	    public event EventHandler TimeScaleRowsChanged {
		add {
		    TimeScale.RowsChanged += value;
		}
		remove {
		    TimeScale.RowsChanged -= value;
		}
	    }

	    /// <summary>
	    /// Occurs when the rows of the time scale must be recomputed.
	    /// </summary>
	    /// <remarks> If the event is fired, the developer must add custom rows to the <see cref="P:GanttChart.TimeScale.Rows" /> collection.
	    /// <para>
	    ///	This event is fired when the visible duration of the time scale has changed, or when the time scale
	    ///	has been zoomed or panned.</para>
	    /// </remarks>
	    /// <seealso cref="P:GanttChart.TimeScaleRowPolicy" />
	    [
	    Category("TimeScale"),
	    Description("Occurs when the rows of the time scale must be recomputed.")
	    ]
	    public event EventHandler AdjustTimeScaleRows {
		add {
		    TimeScale.AdjustRows += value;
		}
		remove {
		    TimeScale.AdjustRows -= value;
		}
	    }

	    /// <summary>
	    /// The collection of rows of the time scale.
	    /// </summary>
	    /// <seealso cref="P:GanttChart.TimeScaleRowPolicy" />
	    [
	    Category("Appearance"),
	    Description("The collection of rows of the time scale."),
	    MergableProperty(false),
	    DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
	    Editor(typeof(TimeScaleRowCollectionEditor), typeof(System.Drawing.Design.UITypeEditor)),
	    ReadOnly(true)
	    ]
	    public TimeScaleRowCollection TimeScaleRows {
		get {
		    return TimeScale.Rows;
		}
	    }

	    private bool ShouldSerializeTimeScaleRows() {
		return TimeScale.ShouldSerializeRows();
	    }

	    /// <summary>
	    /// The policy used to handle the time scale rows.
	    /// </summary>
	    [
	    Category("Appearance"),
	    Description("The policy used to handle the time scale rows."),
	    DefaultValue(TimeScaleRowPolicy.TwoRows),
            RefreshProperties(RefreshProperties.All)
	    ]
	    public TimeScaleRowPolicy TimeScaleRowPolicy {
		get {
		    return TimeScale.RowPolicy;
		}
		set {
		    TimeScale.RowPolicy = value;
		}
	    }

	    /// <summary>
	    /// Indicates whether the user can modify the zoom level of the
	    /// time scale with the mouse pointer.
	    /// </summary>
	    [
	    Category("Behavior"),
	    Localizable(true),
	    DefaultValue(true),
	    Description("Indicates whether the user can modify the zoom level of the time scale with the mouse pointer.")
	    ]
	    public bool CanZoomTimeScale {
		get {
		    return TimeScale.CanZoom;
		}
		set {
		    TimeScale.CanZoom = value;
		}
	    }

	    /// <summary>
	    /// Indicates whether the user can pan the time scale with the mouse
	    /// pointer.
	    /// </summary>
	    [
	    Category("Behavior"),
	    Localizable(true),
	    DefaultValue(true),
	    Description("Indicates whether the user can pan the time scale with the mouse pointer.")
	    ]
	    public bool CanPanTimeScale {
		get {
		    return TimeScale.CanPan;
		}
		set {
		    TimeScale.CanPan = value;
		}
	    }

	    /// <summary>
	    /// Indicates whether or not the separators of the time scale should be drawn.
	    /// </summary>
	    /// <remarks> The default value is true.
	    /// </remarks>
	    [
	    Category("Appearance"),
	    DefaultValue(true),
	    Localizable(true),
	    Description("Indicates whether or not the separators of the time scale should be drawn.")
	    ]
	    public bool PaintTimeScaleTicks {
		get {
		    return TimeScale.PaintTicks;
		}
		set {
		    TimeScale.PaintTicks = value;
		}
	    }

	    /// <summary>
	    /// Indicates whether the given row is expanded.
	    /// </summary>
	    /// <param name="row"> The index of the row. </param>
	    /// <returns> True if the row is expanded. </returns>
	    public bool IsRowExpanded(int row) {
		return GanttTable.IsRowExpanded(row);
	    }

	    /// <summary>
	    /// Ensures that the given row is expanded.
	    /// </summary>
	    /// <remarks>If <i>row</i> node is a leaf, this method has no effect.
	    /// If row is expanded, the method has no effect.
	    /// </remarks>
	    /// <param name="row"> The index of the row. </param>
	    public void ExpandRow(int row) {
		GanttTable.ExpandRow(row);
	    }

	    /// <summary>
	    /// Ensures that the given row is collapsed.
	    /// </summary>
	    /// <remarks>If <i>row</i> node is a leaf and is not visible, this method has no effect.
	    /// If row is not expanded, the method has no effect.
	    /// </remarks>
	    /// <param name="row"> The index of the row. </param>
	    public void CollapseRow(int row) {
		GanttTable.CollapseRow(row);
	    }

	    /// <summary>
	    /// Ensures that the node at the given row and its visible descendant nodes are expanded.
	    /// </summary>
	    /// <remarks>If <i>row</i> node is a leaf, this method has no effect.
	    /// </remarks>
	    /// <param name="row"> The index of the row. </param>
	    public void ExpandAll(int row) {
		GanttTable.ExpandAll(row);
	    }

	    /// <summary>
	    /// Ensures that the node at the given row and all its descendant nodes are collapsed.
	    /// </summary>
	    /// <remarks> If <i>row</i> node is a leaf and is not visible, this method has no effect.
	    /// </remarks>
	    /// <param name="row"> The index of the row. </param>
	    public void CollapseAll(int row) {
		GanttTable.CollapseAll(row);
	    }

	    /// <summary>
	    /// Expands all rows in the chart.
	    /// </summary>
	    public void ExpandAll() {
		GanttTable.ExpandAll();
	    }

	    /// <summary>
	    /// Collapses all rows in the chart.
	    /// </summary>
	    public void CollapseAll() {
		GanttTable.CollapseAll();
	    }

	    /// <summary>
	    /// Ensures that only nodes whose outline level is smaller or equal to
	    ///	the one given are visible in the chart.
	    /// </summary>
	    /// <remarks> A node whose outline level is greater than <i>level</i> will be
	    ///	collapsed.
	    /// <para>
	    /// The root nodes form the outline level 0.</para>
	    /// </remarks>
	    /// <param name="level"> The outline level of shown nodes. </param> 
	    public void ShowOutlineLevel(int level) {
		GanttTable.ShowOutlineLevel(level);
	    }

	    /// <summary>
	    /// Gets the time scale.
	    /// </summary>
	    [
	    Browsable(false),
	    ReadOnly(true),
	    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
	    ]
	    public TimeScale TimeScale {
		get {
		    return _scrollSheet.TimeScale;
		}
	    }

	    // ITimeControl properties

	    /// <summary>
	    /// The time controller for the chart.
	    /// </summary>
	    /// <remarks>
	    /// <para>
	    /// If value is <i>null</i>, the chart creates a default linear time
	    /// line. </para>
	    /// </remarks>
	    [
	    Category("Data"),
	    Description("The time controller for the chart."),
	    RefreshProperties(RefreshProperties.All)
	    ]
	    public ITimeLine TimeLine {
		get {
		    return _timeLine;
		}
		set {
		    // The cycle check runs only in the designer, where time lines can be chained to one
		    // another through the property grid.
		    if (DesignMode) {
			TimeControl.CheckForTimeLineCycles(this, value);
		    }
		    // Detach time line
		    if (_timeLine is IComponent) {
			((IComponent)_timeLine).Disposed -= DetachTimeLine;
		    }
		    // Handlers on the old time line are removed before the new one is attached, so the
		    // chart never forwards events from both.
		    if (_timeLine != null) {
			_timeLine.TimeLineChanging -= TimeLineIsChanging;
			_timeLine.TimeLineChanged -= TimeLineHasChanged;
		    }
		    // Attach new time line
		    if (value == null) {
			// A null value always produces a fresh linear time line. _defaultTimeLine records that
			// it was made here, so it is not serialized, while FirstVisibleTime and
			// VisibleDuration are serialized in its place.
			value = new LinearTimeLine();
			_defaultTimeLine = true;
		    }
		    else {
			_defaultTimeLine = false;
		    }
		    _timeLine = value;
		    if (_timeLine is IComponent) {
			((IComponent)_timeLine).Disposed += DetachTimeLine;
		    }
		    _timeLine.TimeLineChanging += TimeLineIsChanging;
		    _timeLine.TimeLineChanged += TimeLineHasChanged;

		    // The sheet is given the same instance and the change is announced. Listeners then see
		    // the new time line even though the old one raised no event of its own.
		    _scrollSheet.TimeLine = value;
		    OnTimeLineChanged(new TimeLineChangeEventArgs());
		}
	    }

	    private bool ShouldSerializeTimeLine() {
		return !_defaultTimeLine;
	    }

	    private void ResetTimeLine() {
		TimeLine = null;
	    }

	    /// <summary>
	    /// When a component time line is disposed elsewhere, the chart falls back to a default
	    /// linear time line instead of keeping a disposed reference.
	    /// </summary>
	    void DetachTimeLine(object sender, EventArgs e) {
		TimeLine = null;
	    }

	    /// <summary>
	    /// Keeps the table's header row the same height as the time scale, so the table rows and
	    /// sheet rows start at the same y.
	    /// </summary>
	    void TimeScaleSizeChanged(object sender, EventArgs e) {
		_table.ColumnHeaderHeight = TimeScale.Height;
	    }

	    #region event

	    /// <summary>
	    /// Occurs when the <see cref="P:GanttChart.GanttModel" />
	    /// property is changing on the control.
	    /// </summary>
	    [
	    Category("Property Changed"),
	    Description("Occurs when the GanttModel property is changing on the control.")
	    ]
	    public event EventHandler GanttModelChanging;

	    /// <summary>
	    /// Occurs when the
	    /// <see cref="P:GanttChart.GanttModel" />
	    /// property has changed on the control.
	    /// </summary>
	    [
	    Category("Property Changed"),
	    Description("Occurs when the GanttModel property has changed on the control.")
	    ]
	    public event EventHandler GanttModelChanged;

	    #endregion


	    // GanttModel properties

	    /// <summary>
	    /// The Gantt data model for the chart.
	    /// </summary>
	    [
	    Category("Data"),
	    Description("The Gantt data model for the chart.")
	    ]
	    public IGanttModel GanttModel {
		get {
		    return _table.GanttModel;
		}
		set {
		    _table.GanttModel = value;
		}
	    }

	    private bool ShouldSerializeGanttModel() {
		return _table.ShouldSerializeGanttModel();
	    }

	    private void ResetGanttModel() {
		_table.ResetGanttModel();
	    }

	    /// <summary>
	    /// Raises the <see cref="E:GanttChart.GanttModelChanging" />
	    /// event.
	    /// </summary>
	    /// <param name="e"> The event argument. </param> 
	    protected virtual void OnGanttModelChanging(EventArgs e) {
		if (GanttModelChanging != null) {
		    GanttModelChanging(this, e);
		}
	    }

	    /// <summary>
	    /// Raises the <see cref="E:GanttChart.GanttModelChanged" />
	    /// event.
	    /// </summary>
	    /// <param name="e"> The event argument. </param> 
	    protected virtual void OnGanttModelChanged(EventArgs e) {
		if (GanttModelChanged != null) {
		    GanttModelChanged(this, e);
		}
	    }

	    // public methods

	    /// <summary>
	    /// Suspends painting until the
	    /// <see cref="M:GanttChart.EndUpdate" />
	    /// method is called.
	    /// </summary>
	    /// <remarks>
	    /// <para>
	    /// The drawing operations resume after
	    /// <i>EndUpdate</i>
	    /// is called.</para>
	    /// </remarks>
	    public void BeginUpdate() {
		_table.BeginUpdate();
		_scrollSheet.BeginUpdate();
	    }

	    /// <summary>
	    /// Resumes painting after a call to the
	    /// <see cref="M:GanttChart.BeginUpdate" />
	    /// method.
	    /// </summary>
	    public void EndUpdate() {
		_table.EndUpdate();
		_scrollSheet.EndUpdate();
	    }

	    /// <summary>
	    /// Generates a bitmap with a 32 bit ARGB image containing the diagram
	    /// and returns it.
	    /// </summary>
	    /// <returns> A bitmap. </returns>
	    /// <seealso cref="M:GanttChart.ToImage(PixelFormat)" />
	    /// <seealso cref="M:GanttSheet.ToImage(PixelFormat)" />
	    public Image ToImage() {
		return ToImage(PixelFormat.Format32bppArgb);
	    }

	    /// <summary>
	    /// Generates a bitmap for the diagram in the given pixel format
	    /// and returns it.
	    /// </summary>
	    /// <param name="format"> The pixel format. Can be formats with
	    /// indexed palettes, or plain 16, 24 or 32 bpp formats.
	    /// </param>
	    /// <returns> A bitmap. </returns>
	    /// <example>
	    /// Typical usage :
	    /// 	<code>
	    /// 	HierarchyChart chart;
	    /// 	// Generate a bitmap wih an 8 bit palette
	    /// 	Image image = chart.ToImage( PixelFormat.Format8bppIndexed );
	    /// 	</code>
	    /// </example>
	    public Image ToImage(PixelFormat format) {
		// A handle is created first so the children have laid out and can paint. A zero-sized
		// client area returns null, because a bitmap cannot be zero by zero.
		if (!IsHandleCreated)
		    CreateControl();
		if (ClientSize.Width == 0 || ClientSize.Height == 0)
		    return null;

		// Graphics cannot draw into indexed formats, so those are rendered in 32 bpp ARGB, the
		// table and sheet included, and converted at the end.
		bool indexed = (format & PixelFormat.Indexed) != 0;
		Bitmap image = new Bitmap(ClientSize.Width,
					  ClientSize.Height,
					  indexed ? PixelFormat.Format32bppArgb : format);
		// The table and sheet are each rendered to their own image and placed at their control
		// offsets. The splitter area is filled with the control color.
		Graphics g = Graphics.FromImage(image);
		// Ensure it does not draw outside
		using (PaintEventArgs pe = new PaintEventArgs(g, ClientRectangle)) {
		    g.Clip = new Region(pe.ClipRectangle);
		    using (Image sheetImage = _scrollSheet.ToImage(image.PixelFormat)) {
			// A hidden table is skipped, and the sheet image then covers its own bounds. The
			// caller owns the returned bitmap and must dispose it.
			using (Image tableImage = _table.Visible ? _table.ToImage(image.PixelFormat) : null) {
			    // In right-to-left layout the sheet sits at the left edge and the table is drawn
			    // at its own Left.
			    if (RightToLeft == RightToLeft.Yes) {
				if (sheetImage != null) {
				    g.DrawImage(sheetImage, 0, 0);
				}
				if (tableImage != null) {
				    g.DrawImage(tableImage, _table.Left, 0);
				}
			    }
			    else {
				if (tableImage != null) {
				    g.DrawImage(tableImage, 0, 0);
				}
				if (sheetImage != null) {
				    g.DrawImage(sheetImage, _scrollSheet.Left, 0);
				}
			    }
			    g.FillRectangle(SystemBrushes.Control, _splitter.Bounds);
			}
		    }
		}
		g.Dispose();
		if (indexed) {
		    Bitmap converted = image.Clone(new Rectangle(0, 0, image.Width, image.Height), format);
		    image.Dispose();
		    return converted;
		}
		return image;
	    }


    #region IRowController implementation

	    /// <summary>
	    /// Occurs when the row controller changes.
	    /// </summary>
	    [
	    Category("Property Changed"),
	    Description("Occurs when the row controller changes.")
	    ]
	    public event RowControllerChangeEventHandler RowControllerChanged;

	    bool IRowController.FirstVisibleRowAdjusting {
		get {
		    return GanttTable.FirstVisibleRowAdjusting;
		}
		set {
		    GanttTable.FirstVisibleRowAdjusting = value;
		}
	    }

	    /// <summary>
	    /// The first row that is displayed in the Gantt chart.
	    /// </summary>
	    [
	    Browsable(false),
	    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
	    ]
	    public int FirstVisibleRow {
		get {
		    return GanttTable.FirstVisibleRow;
		}
		set {
		    GanttTable.FirstVisibleRow = value;
		}
	    }

	    /// <summary>
	    /// Gets/Sets the current row index.
	    /// </summary>
	    /// <seealso cref="P:GanttChart.ForeColor" />
	    [
	    Browsable(false),
	    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
	    ]
	    public int CurrentRow {
		get {
		    return GanttTable.CurrentRow;
		}
		set {
		    GanttTable.CurrentRow = value;
		}
	    }

	    /// <summary>
	    /// Indicates whether the selection is being adjusted.
	    /// </summary>
	    [
	    Browsable(false),
	    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
	    ]
	    public bool SelectionAdjusting {
		get {
		    return GanttTable.SelectionAdjusting;
		}
		set {
		    GanttTable.SelectionAdjusting = value;
		}
	    }

	    /// <summary>
	    /// Occurs when the selection has changed on the control.
	    /// </summary>
	    [
	    Category("Behavior"),
	    Description("Occurs when the selection has changed on the control.")
	    ]
	    public event TableSelectionChangedEventHandler SelectionChanged {
		add {
		    GanttTable.SelectionChanged += value;
		}
		remove {
		    GanttTable.SelectionChanged -= value;
		}
	    }

	    /// <summary>
	    /// Returns an array of the indices of the currently selected rows.
	    /// </summary>
	    public int[] GetSelection() {
		return _table.GetSelection();
	    }

	    /// <summary>
	    /// Sets the selection to be between index0 and index1, inclusive.
	    /// </summary>
	    /// <param name="index0"> An index.
	    /// </param>
	    /// <param name="index1"> Another index.
	    /// </param> 
	    public void SetSelectionInterval(int index0, int index1) {
		_table.SetSelectionInterval(index0, index1);
	    }

	    /// <summary>
	    /// Adds the rows from index0 to index1, inclusive, to the the current
	    ///	selection.
	    /// </summary>
	    /// <param name="index0"> An index.
	    /// </param>
	    /// <param name="index1"> Another index.
	    /// </param> 
	    public void AddSelectionInterval(int index0, int index1) {
		_table.AddSelectionInterval(index0, index1);
	    }

	    /// <summary>
	    /// Removes the rows from index0 to index1, inclusive, from the the current
	    ///	selection.
	    /// </summary>
	    /// <param name="index0"> An index.
	    /// </param>
	    /// <param name="index1"> Another index.
	    /// </param> 
	    public void RemoveSelectionInterval(int index0, int index1) {
		_table.RemoveSelectionInterval(index0, index1);
	    }

	    /// <summary>
	    /// Selects the given row if value is true, otherwise deselect it.
	    /// </summary>
	    /// <param name="row"> A row.
	    /// </param>
	    /// <param name="value"> A boolean.
	    /// </param> 
	    public void SetSelected(int row, bool value) {
		_table.SetSelected(row, value);
	    }

	    /// <summary>
	    /// Returns <i> true </i> if the given row
	    ///	is currently selected.
	    /// </summary>
	    /// <param name="row"> A row.
	    /// </param> 
	    public bool IsSelected(int row) {
		return _table.IsSelected(row);
	    }

	    /// <summary>
	    /// Deselects all rows.
	    /// </summary>
	    public void ClearSelection() {
		_table.ClearSelection();
	    }

	    /// <summary>
	    /// Gets the position of the top of the given row.
	    /// </summary>
	    public int GetRowPosition(int row) {
		return _table.GetRowPosition(row);
	    }

	    /// <summary>
	    /// Gets the height at which the given row is displayed.
	    /// </summary>
	    /// <param name="row"> The index of the row. </param>
	    /// <returns> The row height. </returns>
	    public int GetRowHeight(int row) {
		return _table.GetRowHeight(row);
	    }

	    /// <summary>
	    /// Sets the height at which the given row must be displayed.
	    /// </summary>
	    /// <param name="row"> The index of the row. </param>
	    /// <param name="height"> The height. </param> 
	    public void SetRowHeight(int row, int height) {
		_table.SetRowHeight(row, height);
	    }

	    /// <summary>
	    /// Sets the height at which all rows must be displayed.
	    /// </summary>
	    /// <param name="height"> The height. </param> 
	    public void SetRowHeights(int height) {
		_table.SetRowHeights(height);
	    }

    #endregion

    #region ITableRowController implementation

	    /// <summary>
	    /// Returns the total number of rows in the table.
	    /// </summary>
	    [
	    Browsable(false),
	    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
	    ]
	    public int RowCount {
		get {
		    return _table.RowCount;
		}
	    }

	    /// <summary>
	    /// Returns the node at the given row index.
	    /// </summary>
	    /// <param name="index"> The index of the row. </param> 
	    public object GetValueAt(int index) {
		return _table.GetValueAt(index);
	    }

	    /// <summary>
	    /// Returns the index of the given row.
	    /// </summary>
	    /// <param name="row"> The row node. </param>
	    /// <returns> The index of <i>row</i>, -1 if not found or if it is not visible. </returns>
	    public int IndexOfRow(object row) {
		return _table.IndexOfRow(row);
	    }

    #endregion

	    /// <summary>
	    /// Sheet and time scale clicks give focus to the table, which owns selection and keyboard
	    /// input for the chart.
	    /// </summary>
	    void ScrollGanttSheetMouseDown(object sender, MouseEventArgs e) {
		if (!_table.Focused)
		    _table.Focus();
	    }

	    /// <summary>
	    /// Row controller, model and time line events from the children are raised again with this
	    /// chart as the sender, so subscribers do not depend on the inner controls.
	    /// </summary>
	    void RowControllerHasChanged(object sender, RowControllerChangeEventArgs e) {
		if (RowControllerChanged != null) {
		    RowControllerChanged(this, e);
		}
	    }

	    void GanttModelIsChanging(object sender, EventArgs e) {
		OnGanttModelChanging(e);
	    }

	    void GanttModelHasChanged(object sender, EventArgs e) {
		OnGanttModelChanged(e);
	    }
    #region ITimeLine implementation

	    /// <summary>
	    /// Occurs when the time line has changed, for example when
	    /// the first visible time has changed or the sheet has zoomed.
	    /// </summary>
	    [
	    Category("Time"),
	    Description("Occurs when the time line has changed, for example when the first visible time has changed or the sheet has zoomed.")
	    ]
	    public event TimeLineChangeEventHandler TimeLineChanged;

	    /// <summary>
	    /// Occurs when the time line is changing, for example when
	    /// the first visible time is changing or the sheet is zooming.
	    /// </summary>
	    [
	    Category("Time"),
	    Description("Occurs when the time line is changing, for example when the first visible time is changing or the sheet is zooming.")
	    ]
	    public event TimeLineChangeEventHandler TimeLineChanging;

	    /// <summary>
	    /// Occurs when the visible duration has changed.
	    /// </summary>
	    [
	    Category("Time"),
	    Description("Occurs when the visible time duration has changed.")
	    ]
	    public event EventHandler VisibleDurationChanged;

	    /// <summary>
	    /// Occurs when the visible width has changed.
	    /// </summary>
	    [
	    Category("Time"),
	    Description("Occurs when the visible width has changed.")
	    ]
	    public event EventHandler VisibleWidthChanged;

	    /// <summary>
	    /// The ITimeLine members are implemented explicitly and forward to the current time line.
	    /// This chart can then be used as another chart's time line, and the designer cycle check
	    /// guards against loops.
	    /// </summary>
	    double ITimeLine.GetUnits(DateTime reference, DateTime time) {
		return _timeLine.GetUnits(reference, time);
	    }

	    DateTime ITimeLine.GetTime(DateTime reference, double units) {
		return _timeLine.GetTime(reference, units);
	    }

	    DateTime ITimeLine.GetNextTime(DateTime time) {
		return _timeLine.GetNextTime(time);
	    }

	    DateTime ITimeLine.GetPreviousTime(DateTime time) {
		return _timeLine.GetPreviousTime(time);
	    }

	    bool ITimeLine.IsLinear {
		get {
		    return _timeLine.IsLinear;
		}
	    }

	    double ITimeLine.GetSizeOf(TimeSpan duration) {
		return _timeLine.GetSizeOf(duration);
	    }

	    void ITimeLine.SetTimeInterval(DateTime startTime, DateTime endTime, float width) {
		_timeLine.SetTimeInterval(startTime, endTime, width);
	    }

	    bool ITimeLine.Adjusting {
		get {
		    return _timeLine.Adjusting;
		}
		set {
		    _timeLine.Adjusting = value;
		}
	    }

	    void TimeLineIsChanging(object sender, TimeLineChangeEventArgs e) {
		if (TimeLineChanging != null) {
		    TimeLineChanging(this, e);
		}
	    }

	    void OnTimeLineChanged(TimeLineChangeEventArgs e) {
		if (TimeLineChanged != null) {
		    TimeLineChanged(this, e);
		}
	    }

	    void TimeLineHasChanged(object sender, TimeLineChangeEventArgs e) {
		OnTimeLineChanged(e);
	    }

	    void DurationHasChanged(object sender, EventArgs e) {
		if (VisibleDurationChanged != null) {
		    VisibleDurationChanged(this, e);
		}
	    }

	    void VisibleWidthHasChanged(object sender, EventArgs e) {
		if (VisibleWidthChanged != null) {
		    VisibleWidthChanged(this, e);
		}
	    }

	    /// <summary>
	    /// The first visible time for the chart.
	    /// </summary>
	    /// <remarks> Modifies the current first visible time so that the
	    /// given time is the first visible one. In particular, the <i>VisibleDuration</i>
	    /// remains constant.
	    /// </remarks>
	    [
	    Category("Time"),
	    Description("The first visible time for the chart."),
	    Localizable(true),
	    RefreshProperties(RefreshProperties.All)
	    ]
	    public DateTime FirstVisibleTime {
		get {
		    return _timeLine.FirstVisibleTime;
		}
		set {
		    _timeLine.FirstVisibleTime = value;
		}
	    }

	    /// <summary>
	    /// First time and duration are saved only for the default time line. A supplied time line
	    /// keeps its own state, and saving it here would overwrite it on load.
	    /// </summary>
	    private bool ShouldSerializeFirstVisibleTime() {
		return _defaultTimeLine;
	    }

	    /// <summary>
	    /// The visible duration of the chart.
	    /// </summary>
	    /// <remarks> Modifies the current visible duration. In particular, the
	    /// <i>FirstVisibleTime</i> remains constant.
	    /// </remarks>
	    /// <seealso cref="P:GanttChart.FirstVisibleTime" />
	    /// <seealso cref="P:GanttChart.GanttSheet.TimeBounds" />
	    [
	    Category("Time"),
	    Description("The visible duration of the chart."),
	    Localizable(true),
	    RefreshProperties(RefreshProperties.All)
	    ]
	    public TimeSpan VisibleDuration {
		get {
		    return _scrollSheet.VisibleDuration;
		}
		set {
		    _scrollSheet.VisibleDuration = value;
		}
	    }

	    private bool ShouldSerializeVisibleDuration() {
		return _defaultTimeLine;
	    }

	    /// <summary>
	    /// The last visible time of the chart.
	    /// </summary>
	    /// <remarks> Modifies the current last visible time so that the
	    /// given time is the last visible one. In particular, the <i>VisibleDuration</i>
	    /// remains constant.
	    /// </remarks>
	    [
	    Category("Time"),
	    Description("The last visible time of the chart."),
	    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
	    RefreshProperties(RefreshProperties.All)
	    ]
	    public DateTime LastVisibleTime {
		get {
		    return TimeScale.LastVisibleTime;
		}
		set {
		    TimeScale.LastVisibleTime = value;
		}
	    }

	    /// <summary>
	    /// The time interval between the first and the last visible times
	    /// for the chart.
	    /// </summary>
	    /// <remarks>Sets the current visible time interval so that the <i>FirstVisibleTime</i>
	    /// is <i>timeInterval.StartTime</i> and the <i>VisibleDuration</i>
	    ///	is <i>timeInterval.Duration</i>. 
	    /// </remarks>
	    [
	    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
	    Browsable(false)
	    ]
	    public DateTimeInterval VisibleTimeInterval {
		get {
		    return TimeScale.VisibleTimeInterval;
		}
		set {
		    TimeScale.VisibleTimeInterval = value;
		}
	    }

	    /// <summary>
	    /// Visible width is the width of the sheet's time rectangle, not the control width, so it
	    /// excludes the table, the splitter and any vertical scroll bar.
	    /// </summary>
	    int ITimeScrollable.VisibleWidth {
		get {
		    return GanttSheet.TimeRectangle.Width;
		}
	    }
	    #endregion // ITimeLine

	    /// <summary>
	    /// The scrolling time bounds of the Gantt sheet.
	    /// </summary>
	    [
	    Category("Data"),
	    Description("The scrolling time bounds of the Gantt sheet."),
	    RefreshProperties(RefreshProperties.All)
	    ]
	    public ITimeRange TimeBounds {
		get {
		    return GanttSheet.TimeBounds;
		}
		set {
		    GanttSheet.TimeBounds = value;
		}
	    }

	    private bool ShouldSerializeTimeBounds() {
		return GanttSheet.ShouldSerializeTimeBounds();
	    }

	    private void ResetTimeBounds() {
		GanttSheet.ResetTimeBounds();
	    }

	    /// <summary>
	    /// The right and left margin for time scrolling.
	    /// </summary>
	    /// <seealso cref="P:GanttChart.TimeBounds">
	    /// </seealso>
	    /// <seealso cref="P:GanttChart.VisibleDuration">
	    /// </seealso>
	    [
	    Category("Behavior"),
	    Description("The right and left margin for time scrolling."),
	    Localizable(true),
	    DefaultValue(50),
	    RefreshProperties(RefreshProperties.All)
	    ]
	    public int TimeMargin {
		get {
		    return GanttSheet.TimeMargin;
		}
		set {
		    GanttSheet.TimeMargin = value;
		}
	    }

	    /// <inheritdoc />
	    protected override void OnMouseWheel(MouseEventArgs e) {
		base.OnMouseWheel(e);
		// Only Ctrl+wheel zooms. A positive delta, wheel away from the user, zooms in, and any
		// other delta, including zero, zooms out. The plain wheel is left to the base handling.
		if ((ModifierKeys & Keys.Control) != 0) {
		    if (e.Delta > 0) {
			ZoomIn();
		    }
		    else {
			ZoomOut();
		    }
		}
	    }

	    /// <summary>
	    /// Sends a click on an exported image to the child under that point, in the child's own
	    /// coordinates. The table is tested first and the method returns after it, so one click
	    /// reaches at most one child.
	    /// </summary>
	    internal void OnImageClick(Point pt) {
		// Fire the click
		if (GanttTable.Visible && GanttTable.Bounds.Contains(pt)) {
		    pt.Offset(-GanttTable.Left, -GanttTable.Top);
		    GanttTable.OnImageClick(pt);
		    return;
		}
		if (ScrollGanttSheet.Visible && ScrollGanttSheet.Bounds.Contains(pt)) {
		    pt.Offset(-ScrollGanttSheet.Left, -ScrollGanttSheet.Top);
		    ScrollGanttSheet.OnImageClick(pt);
		}
	    }

	    /// <summary>
	    /// Scrolls the rows of the chart up.
	    /// </summary>
	    public void ScrollUp() {
		GanttTable.ScrollUp();
	    }

	    /// <summary>
	    /// Scrolls the rows of the chart down.
	    /// </summary>
	    public void ScrollDown() {
		GanttTable.ScrollDown();
	    }

	    /// <summary>
	    /// Scrolls the rows of the chart up by one page.
	    /// </summary>
	    public void PageUp() {
		GanttTable.PageUp();
	    }

	    /// <summary>
	    /// Scrolls the rows of the chart down by one page.
	    /// </summary>
	    public void PageDown() {
		GanttTable.PageDown();
	    }

	    /// <summary>
	    /// Removes the selected rows.
	    /// </summary>
	    public void RemoveSelectedRows() {
		GanttTable.RemoveSelectedRows();
	    }

	    /// <summary>
	    /// Cuts the selected rows to the clipboard.
	    /// </summary>
	    public void CutToClipboard() {
		GanttTable.CutToClipboard();
	    }

	    /// <summary>
	    /// Copies the selected rows to the clipboard.
	    /// </summary>
	    public void CopyToClipboard() {
		GanttTable.CopyToClipboard();
	    }

	    /// <summary>
	    /// Pastes rows from the clipboard.
	    /// </summary>
	    public void PasteFromClipboard() {
		GanttTable.PasteFromClipboard();
	    }

	    /// <summary>
	    /// Zooms into the time scale.
	    /// </summary>
	    public void ZoomIn() {
		TimeScale.ZoomIn();
	    }

	    /// <summary>
	    /// Zooms out of the time scale.
	    /// </summary>
	    public void ZoomOut() {
		TimeScale.ZoomOut();
	    }

	    /// <summary>
	    /// Scrolls the Gantt sheet to the left.
	    /// </summary>
	    public void ScrollLeft() {
		ScrollGanttSheet.ScrollLeft();
	    }

	    /// <summary>
	    /// Scrolls the Gantt sheet to the right.
	    /// </summary>
	    public void ScrollRight() {
		ScrollGanttSheet.ScrollRight();
	    }

	    /// <summary>
	    /// Zooms the Gantt sheet so that its contents fit the visible area.
	    /// </summary>
	    /// <param name="animate"> Whether the zoom is animated. </param>
	    public void ZoomToFit(bool animate) {
		GanttSheet.ZoomToFit(animate);
	    }

	    /// <summary>
	    /// Ensures that the given row is visible.
	    /// </summary>
	    /// <param name="rowIndex"> The index of the row. </param>
	    public void EnsureRowVisible(int rowIndex) {
		GanttTable.EnsureRowVisible(rowIndex);
	    }
    }
}
