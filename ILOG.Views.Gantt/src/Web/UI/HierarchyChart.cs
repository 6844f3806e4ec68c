/*
 * Wraps a Windows Forms hierarchy chart so that an ASP.NET page can show it as an image, with most
 * properties, methods and events of the web control passed straight to that inner chart. The
 * constructor makes the inner chart read-only, subscribes to its change events and opens its
 * initialization phase. OnInit or LoadViewState later closes that phase, and until then the
 * time-line relays stay silent. Relay methods re-raise inner events with this control as sender,
 * through delegate fields that the custom event accessors combine. Across postbacks, SaveViewState
 * records collapsed and selected nodes, row heights and the current and first rows as string
 * identifiers from GetIDFromValue, and OnLoad maps them back through GetValueFromID.
 */
using System;
using ILOG.Views.Gantt.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Collections;
using System.Security.Permissions;

using ILOG.Views.Internal;
using ILOG.Views.Web.UI;
using ILOG.Views.Windows.Forms;
using ILOG.Views.Gantt.Windows.Forms;
using ILOG.Views.Gantt.Windows.Forms.Printing;

namespace ILOG.Views.Gantt.Web.UI
{
	/// <summary>
	/// The class is abstract because a derived class must supply the node-to-identifier mapping
	/// used for postbacks. The designer is named by a type-name string. The constructor triggers
	/// license checking through ValidateLicense on the inner chart.
	/// </summary>
	[DefaultProperty("GanttModel")]
	[Designer("ILOG.Views.Gantt.Web.UI.Design.HierarchyChartDesigner")]
	[LicenseProvider(typeof(ILOGWinFormsLicenseProvider))]
	public abstract class HierarchyChart :
		ImageControl, ITimeScrollable, ITimeLine, IGanttRowController, IRowController
	{
		/// <summary>
		/// The Windows Forms chart that does the layout, painting and data work. Nearly every
		/// member below reaches it through InnerControl, which creates its handle. The constructor
		/// and Dispose use this field directly, so no handle is created in those two places.
		/// </summary>
		private ILOG.Views.Gantt.Windows.Forms.HierarchyChart _innerControl;

		/// <summary>
		/// Each handler field from here to the flags backs one public event with custom add and
		/// remove accessors. The relay methods invoke the field with this control as sender, so
		/// page code never receives the inner chart as sender. A null field means there are no
		/// subscribers, and every relay checks for that first.
		/// </summary>
		private NodeStateChangeEventHandler _nodeStateIsChangingHandler;
		private NodeStateChangeEventHandler _nodeStateHasChangedHandler;
		private EventHandler _timeScaleRowsHasChangedHandler;
		private EventHandler _timeScaleRowsAdjustedHandler;
		private EventHandler _ganttModelIsChangingHandler;
		private EventHandler _ganttModelHasChangedHandler;
		private RowControllerChangeEventHandler _rowControllerHasChangedHandler;
		private ILOG.Views.Windows.Forms.TableSelectionChangedEventHandler _selectionHasChangedHandler;
		private TimeLineChangeEventHandler _timeLineHasChangedHandler;
		private TimeLineChangeEventHandler _timeLineIsChangingHandler;
		private EventHandler _visibleDurationHasChangedHandler;
		private EventHandler _visibleWidthHasChangedHandler;

		/// <summary>
		/// These view-state switches are read only by FilterViewStateProperties. When one is false,
		/// the matching collection name is dropped from the properties saved between round-trips.
		/// They live in these fields, not in the inner chart.
		/// </summary>
		private bool _enableColumnViewState = true;
		private bool _enableTimeScaleRowViewState = true;
		private bool _enableBarStyleViewState = true;
		private bool _enableTimeGridViewState = true;
		private bool _enableDateIndicatorViewState = true;
		/// <summary>
		/// Gates the tooltip image map in RenderImageMap. It is separate from the inner chart's own
		/// ShowTooltips, which the constructor sets to false.
		/// </summary>
		private bool _showToolTips = true;

		/// <summary>
		/// Returns the identifier used to save a node in view state.
		/// </summary>
		protected abstract string GetIDFromValue(object o);

		/// <summary>
		/// Returns the node corresponding to an identifier saved in view state.
		/// </summary>
		protected abstract object GetValueFromID(string id);

		#region Constructors
		/// <summary>
		/// Internal, so only types in this assembly can build the wrapper around a specific inner
		/// chart. The license check uses this wrapper's type and runs before the chart is stored in
		/// the field.
		/// </summary>
		internal HierarchyChart(
			ILOG.Views.Gantt.Windows.Forms.HierarchyChart chart)
		{
			chart.ValidateLicense(typeof(HierarchyChart), this);

			_innerControl = chart;
			// No border, a read-only table and no editing tooltips suit a chart that is only ever
			// shown as a server-rendered image. Tooltips reach the browser through the image map
			// instead of the inner chart's own tooltips.
			_innerControl.BorderStyle = System.Windows.Forms.BorderStyle.None;

			_innerControl.GanttTable.ReadOnly = true;
			_innerControl.ShowTooltips = false;
			_innerControl.GanttSheet.ShowEditingToolTips = false;

			// Each subscription below has a matching removal in Dispose. Adding an event here
			// without also removing it there leaves the two lists out of step.
			_innerControl.GanttModelChanging +=
				new EventHandler(GanttModelIsChanging);
			_innerControl.GanttModelChanged +=
				new EventHandler(GanttModelHasChanged);
			_innerControl.TimeLineChanging +=
				new TimeLineChangeEventHandler(TimeLineIsChanging);
			_innerControl.TimeLineChanged +=
				new TimeLineChangeEventHandler(TimeLineHasChanged);
			_innerControl.VisibleWidthChanged +=
				new EventHandler(VisibleWidthHasChanged);
			_innerControl.VisibleDurationChanged +=
				new EventHandler(VisibleDurationHasChanged);
			_innerControl.TimeScaleRowsChanged +=
				new EventHandler(TimeScaleRowsHasChanged);
			_innerControl.AdjustTimeScaleRows +=
				new EventHandler(TimeScaleRowsAdjusted);
			_innerControl.RowControllerChanged +=
				new RowControllerChangeEventHandler(RowControllerHasChanged);
			_innerControl.SelectionChanged +=
				new ILOG.Views.Windows.Forms.TableSelectionChangedEventHandler(SelectionHasChanged);
			_innerControl.NodeStateChanging +=
				new NodeStateChangeEventHandler(NodeStateIsChanging);
			_innerControl.NodeStateChanged +=
				new NodeStateChangeEventHandler(NodeStateHasChanged);
			// Grid and column changes are observed only for the designer. Their handlers do
			// nothing unless Site is in design mode.
			_innerControl.GanttSheet.GridsChanged +=
				new EventHandler(GridsHasChanged);
			_innerControl.TableColumns.CollectionChanged +=
				new ILOG.Views.Windows.Forms.TableColumnsChangeEventHandler(Columns_CollectionChanged);

			// Opens the inner chart's initialization phase. It stays open until OnInit calls
			// EndInit, on a first request or when view state is off, or until LoadViewState calls
			// it on a postback. Markup and restored properties are therefore applied inside the
			// phase.
			_innerControl.BeginInit();
		}
		#endregion Constructors		

		#region Public Properties
		/// <summary>
		/// Creates the inner chart's window handle on first access, so every forwarded property and
		/// method runs against a fully created control. Later accesses only test IsHandleCreated.
		/// </summary>
		internal ILOG.Views.Gantt.Windows.Forms.HierarchyChart InnerControl
		{
			get
			{
				if (!_innerControl.IsHandleCreated)
				{
					_innerControl.CreateControl();
				}
				return _innerControl;
			}
		}

        /// <summary>
        /// Properties marked ViewStateProperty are the candidates gathered for view state.
        /// FilterViewStateProperties below can drop the collection ones. This one only forwards to
        /// the inner chart.
        /// </summary>
        [
        Category("Behavior"),
        Description("The right and left margin for time scrolling."),
        DefaultValue(50),
        ViewStateProperty,
        RefreshProperties(RefreshProperties.All)
        ]
        public int TimeMargin
        {
            get
            {
                return InnerControl.TimeMargin;
            }
            set
            {
                InnerControl.TimeMargin = value;
            }
        }

		[
		ViewStateProperty,
		DefaultValue(true),
		Category("Appearance"),
		Description("A Boolean value indicating whether the grid should be automatically adjusted with the time scale.")
		]
		public bool AutoGrid
		{
			get
			{
				return InnerControl.AutoGrid;
			}
			set
			{
				InnerControl.AutoGrid = value;
			}
		}

		/// <summary>
		/// Changing this switch does not touch the column collection itself. It only decides
		/// whether TableColumns stays in the saved property set; the four switches after it work
		/// the same way for their collections.
		/// </summary>
		[
		DefaultValue(true),
		Category("Behavior"),
		Description("Whether the control automatically saves its table columns for use in round-trips.")
		]
		public bool EnableTableColumnViewState
		{
			get
			{
				return _enableColumnViewState;
			}
			set
			{
				_enableColumnViewState = value;
			}
		}

		[
		Category("Behavior"),
		DefaultValue(true),
		Description("Whether the control automatically saves its time scale rows for use in round-trips.")
		]
		public bool EnableTimeScaleRowViewState
		{
			get
			{
				return _enableTimeScaleRowViewState;
			}
			set
			{
				_enableTimeScaleRowViewState = value;
			}
		}

		[
		Description("Whether the control automatically saves its bar styles for use in round-trips."),
		DefaultValue(true),
		Category("Behavior")
		]
		public bool EnableBarStyleViewState
		{
			get
			{
				return _enableBarStyleViewState;
			}
			set
			{
				_enableBarStyleViewState = value;
			}
		}

		[
		Category("Behavior"),
		Description("Whether the control automatically saves its time grids for use in round-trips."),
		DefaultValue(true)
		]
		public bool EnableTimeGridViewState
		{
			get
			{
				return _enableTimeGridViewState;
			}
			set
			{
				_enableTimeGridViewState = value;
			}
		}

		[
		Description("Whether the control automatically saves its date indicators for use in round-trips."),
		DefaultValue(true),
		Category("Behavior")
		]
		public bool EnableDateIndicatorsViewState
		{
			get
			{
				return _enableDateIndicatorViewState;
			}
			set
			{
				_enableDateIndicatorViewState = value;
			}
		}

		/// <summary>
		/// Overridden only to place BorderColor in the Colors category. The value stays in the base
		/// web control.
		/// </summary>
		[
		Category("Colors")
		]
		public override Color BorderColor
		{
			get
			{
				return base.BorderColor;
			}
			set
			{
				base.BorderColor = value;
			}
		}

		/// <summary>
		/// The width lives on the inner chart in whole pixels. The setter uses only value.Value,
		/// cast to int, so 120.9 becomes 120 and Unit.Type plays no part. base.Width then takes the
		/// inner chart's resulting width, and the getter always reports a pixel Unit.
		/// </summary>
		public override Unit Width
		{
			get
			{
				return Unit.Pixel(InnerControl.Width);
			}
			set
			{
				InnerControl.Width = (int)value.Value;
				base.Width = InnerControl.Width;
			}
		}

		/// <summary>
		/// Same scheme as Width: the setter truncates value.Value to int on the inner chart, then
		/// copies the inner height back to base.Height.
		/// </summary>
		public override Unit Height
		{
			get
			{
				return Unit.Pixel(InnerControl.Height);
			}
			set
			{
				InnerControl.Height = (int)value.Value;
				base.Height = InnerControl.Height;
			}
		}

		[
		ViewStateProperty,
		AmbientValue(null),
		Description("The font used to draw text."),
		Category("Appearance")
		]
		public Font TextFont
		{
			get
			{
				return InnerControl.Font;
			}
			set
			{
				InnerControl.Font = value;
			}
		}

		/// <summary>
		/// Persistence follows the inner chart. Its own Font property descriptor decides whether
		/// the current font differs from its default, so this control keeps no default of its own.
		/// The other ShouldSerialize and Reset helpers in this file work the same way for their
		/// properties.
		/// </summary>
		private bool ShouldSerializeTextFont()
		{
			PropertyDescriptor maPropertyDescriptor =
				TypeDescriptor.GetProperties(InnerControl)["Font"];
			return maPropertyDescriptor.ShouldSerializeValue(InnerControl);
		}

		/// <summary>
		/// Hidden from the designer and given no setter here. Drawing text uses TextFont, which
		/// writes the inner chart's Font, not this FontInfo.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public override FontInfo Font
		{
			get
			{
				return base.Font;
			}
		}

		/// <summary>
		/// Reads and writes the inner chart's color instead of base web-control state, so the value
		/// is the one the inner chart paints with.
		/// </summary>
		[
		Description("The background color."),
		ViewStateProperty,
		Category("Colors"),
		RefreshProperties(RefreshProperties.All),
		DefaultValue(typeof(Color), "Window")
		]
		public override Color BackColor
		{
			get
			{
				return InnerControl.BackColor;
			}
			set
			{
				InnerControl.BackColor = value;
			}
		}

		/// <summary>
		/// Has no DefaultValue. AmbientValue together with ShouldSerializeAlternatingBackColor lets
		/// the inner chart's descriptor decide whether the value is persisted. GroupBackColor below
		/// follows the same pattern.
		/// </summary>
		[
		Description("The alternating background color."),
		ViewStateProperty,
		AmbientValue(typeof(Color), ""),
		Category("Colors")
		]
		public Color AlternatingBackColor
		{
			get
			{
				return InnerControl.AlternatingBackColor;
			}
			set
			{
				InnerControl.AlternatingBackColor = value;
			}
		}

		private bool ShouldSerializeAlternatingBackColor()
		{
			PropertyDescriptor maPropertyDescriptor =
				TypeDescriptor.GetProperties(InnerControl)["AlternatingBackColor"];
			return maPropertyDescriptor.ShouldSerializeValue(InnerControl);
		}

		[
		AmbientValue(typeof(Color), ""),
		Description("The background color for rows groups."),
		ViewStateProperty,
		Category("Colors")
		]
		public Color GroupBackColor
		{
			get
			{
				return InnerControl.GroupBackColor;
			}
			set
			{
				InnerControl.GroupBackColor = value;
			}
		}

		private bool ShouldSerializeGroupBackColor()
		{
			PropertyDescriptor maPropertyDescriptor =
				TypeDescriptor.GetProperties(InnerControl)["GroupBackColor"];
			return maPropertyDescriptor.ShouldSerializeValue(InnerControl);
		}

		[
		DefaultValue(typeof(Color), "WindowText"),
		Category("Colors"),
		Description("The foreground color."),
		ViewStateProperty
		]
		public override Color ForeColor
		{
			get
			{
				return InnerControl.ForeColor;
			}
			set
			{
				InnerControl.ForeColor = value;
			}
		}

		[
		Description("The color of the nonrow area of the chart."),
		DefaultValue(typeof(Color), "AppWorkspace"),
		Category("Colors"),
		ViewStateProperty
		]
		public Color BackgroundColor
		{
			get
			{
				return InnerControl.BackgroundColor;
			}
			set
			{
				InnerControl.BackgroundColor = value;
			}
		}
		#endregion Public Properties

		#region Public Methods
		/// <summary>
		/// Removal builds new delegate instances. Delegate equality compares target and method, so
		/// each one matches the instance added in the constructor. The base control is disposed
		/// before the inner chart, and the field is used directly so no handle is created during
		/// disposal.
		/// </summary>
		public override void Dispose()
		{
			_innerControl.GanttModelChanging -=
				new EventHandler(GanttModelIsChanging);
			_innerControl.GanttModelChanged -=
				new EventHandler(GanttModelHasChanged);
			_innerControl.TimeLineChanging -=
				new TimeLineChangeEventHandler(TimeLineIsChanging);
			_innerControl.TimeLineChanged -=
				new TimeLineChangeEventHandler(TimeLineHasChanged);
			_innerControl.VisibleWidthChanged -=
				new EventHandler(VisibleWidthHasChanged);
			_innerControl.VisibleDurationChanged -=
				new EventHandler(VisibleDurationHasChanged);
			_innerControl.TimeScaleRowsChanged -=
				new EventHandler(TimeScaleRowsHasChanged);
			_innerControl.AdjustTimeScaleRows -=
				new EventHandler(TimeScaleRowsAdjusted);
			_innerControl.RowControllerChanged -=
				new RowControllerChangeEventHandler(RowControllerHasChanged);
			_innerControl.SelectionChanged -=
				new ILOG.Views.Windows.Forms.TableSelectionChangedEventHandler(SelectionHasChanged);
			_innerControl.NodeStateChanging -=
				new NodeStateChangeEventHandler(NodeStateIsChanging);
			_innerControl.NodeStateChanged -=
				new NodeStateChangeEventHandler(NodeStateHasChanged);
			_innerControl.GanttSheet.GridsChanged -=
				new EventHandler(GridsHasChanged);
			_innerControl.TableColumns.CollectionChanged -=
				new ILOG.Views.Windows.Forms.TableColumnsChangeEventHandler(Columns_CollectionChanged);

			base.Dispose();
			_innerControl.Dispose();
		}

		/// <summary>
		/// In the designer, each time grid that has been given a site in the design container is
		/// taken back out of that container. It then remains only an entry of the TimeGrids
		/// collection. Outside design mode nothing happens.
		/// </summary>
		void GridsHasChanged(Object sender, EventArgs e)
		{
			if (Site != null && Site.DesignMode)
			{
				foreach (TimeGrid grid in TimeGrids)
				{
					if (grid.Site != null)
					{
						grid.Site.Container.Remove(grid);
					}
				}
			}
		}

		/// <summary>
		/// Same design-time rule as GridsHasChanged, applied to table columns. Columns that have a
		/// site are removed from the design container whenever the column collection changes.
		/// </summary>
		void Columns_CollectionChanged(
			Object sender, ILOG.Views.Windows.Forms.TableColumnsChangeEventArgs e)
		{
			if (Site != null && Site.DesignMode)
			{
				foreach (ILOG.Views.Windows.Forms.TableColumn column in TableColumns)
				{
					if (column.Site != null)
					{
						column.Site.Container.Remove(column);
					}
				}
			}
		}

		/// <summary>
		/// Not relayed while the inner chart is initializing, so property assignments from markup
		/// or view state raise no TimeLineChanging to page code. The next three relays use the same
		/// gate.
		/// </summary>
		void TimeLineIsChanging(
			Object sender,
			TimeLineChangeEventArgs e)
		{
			if (!InnerControl.IsInitializing)
			{
				if (_timeLineIsChangingHandler != null)
				{
					_timeLineIsChangingHandler(this, e);
				}
			}
		}

		void TimeLineHasChanged(
			Object sender,
			TimeLineChangeEventArgs e)
		{
			if (!InnerControl.IsInitializing)
			{
				if (_timeLineHasChangedHandler != null)
				{
					_timeLineHasChangedHandler(this, e);
				}
			}
		}

		void VisibleDurationHasChanged(Object sender, EventArgs e)
		{
			if (!InnerControl.IsInitializing)
			{
				if (_visibleDurationHasChangedHandler != null)
				{
					_visibleDurationHasChangedHandler(this, e);
				}
			}
		}

		void VisibleWidthHasChanged(Object sender, EventArgs e)
		{
			if (!InnerControl.IsInitializing)
			{
				if (_visibleWidthHasChangedHandler != null)
				{
					_visibleWidthHasChangedHandler(this, e);
				}
			}
		}

		/// <summary>
		/// The design-time cleanup here matches GridsHasChanged. Unlike the time-line relays, this
		/// event is relayed in every mode and even during initialization.
		/// </summary>
		void TimeScaleRowsHasChanged(Object sender, EventArgs e)
		{
			if (Site != null && Site.DesignMode)
			{
				foreach (TimeScaleRow row in TimeScaleRows)
				{
					if (row.Site != null)
					{
						row.Site.Container.Remove(row);
					}
				}
			}
			if (_timeScaleRowsHasChangedHandler != null)
			{
				_timeScaleRowsHasChangedHandler(this, e);
			}
		}

		/// <summary>
		/// Has no initialization gate, so AdjustTimeScaleRows subscribers can be called while
		/// markup or view state is still being applied. The relays below behave the same way.
		/// </summary>
		void TimeScaleRowsAdjusted(Object sender, EventArgs e)
		{
			if (_timeScaleRowsAdjustedHandler != null)
			{
				_timeScaleRowsAdjustedHandler(this, e);
			}
		}

		void RowControllerHasChanged(
			Object sender, RowControllerChangeEventArgs e)
		{
			if (_rowControllerHasChangedHandler != null)
			{
				_rowControllerHasChangedHandler(this, e);
			}
		}

		void SelectionHasChanged(
			Object sender, ILOG.Views.Windows.Forms.TableSelectionChangedEventArgs e)
		{
			if (_selectionHasChangedHandler != null)
			{
				_selectionHasChangedHandler(this, e);
			}
		}

		void GanttModelIsChanging(Object sender, EventArgs e)
		{
			if (_ganttModelIsChangingHandler != null)
			{
				_ganttModelIsChangingHandler(this, e);
			}
		}

		void GanttModelHasChanged(Object sender, EventArgs e)
		{
			if (_ganttModelHasChangedHandler != null)
			{
				_ganttModelHasChangedHandler(this, e);
			}
		}

		void NodeStateIsChanging(
			Object sender,
			NodeStateChangeEventArgs e)
		{

			if (_nodeStateIsChangingHandler != null)
			{
				_nodeStateIsChangingHandler(this, e);
			}

		}

		void NodeStateHasChanged(
			Object sender,
			NodeStateChangeEventArgs e)
		{

			if (_nodeStateHasChangedHandler != null)
			{
				_nodeStateHasChangedHandler(this, e);
			}
		}

		/// <summary>
		/// Each call creates a new print document over the inner chart. Going through InnerControl
		/// ensures the chart's handle exists first.
		/// </summary>
		public GanttPrintDocument GetPrintDocument()
		{
			return new GanttPrintDocument(InnerControl);
		}

		#endregion Public Methods

		#region Auxiliary Methods
		/// <summary>
		/// Routes child elements parsed from page markup into the matching inner collection. For
		/// time grids, bar styles and table columns, a collection still reporting its default value
		/// is cleared before the parsed entry is added, so markup replaces the defaults. Later
		/// entries append once the collection reports a non-default value. Date indicators and
		/// time-scale rows are always appended, and other objects go to the base control.
		/// </summary>
		protected override void AddParsedSubObject(Object obj)
		{
			if (obj is TimeGrid)
			{
				if (!ShouldSerializeTimeGrids())
				{
					TimeGrids.Clear();
				}
				TimeGrids.Add(obj as TimeGrid);
			}
			else if (obj is DateIndicator)
			{
				DateIndicators.Add(obj as DateIndicator);
			}
			else if (obj is ActivityBarStyle)
			{
				if (!ShouldSerializeActivityBarStyles())
				{
					ActivityBarStyles.Clear();
				}
				ActivityBarStyles.Add(obj as ActivityBarStyle);
			}
			else if (obj is TimeScaleRow)
			{
				TimeScaleRows.Add(obj as TimeScaleRow);
			}
			else if (obj is ILOG.Views.Windows.Forms.TableColumn)
			{
				if (!ShouldSerializeTableColumns())
				{
					TableColumns.Clear();
				}
				TableColumns.Add(obj as ILOG.Views.Windows.Forms.TableColumn);
			}
			else
			{
				base.AddParsedSubObject(obj);
			}
		}

		/// <summary>
		/// Renders the image map only when tooltips are shown and rows exist.
		/// </summary>
		protected override string RenderImageMap(HtmlTextWriter writer)
		{
			// Returning null leaves the image without a map. With zero rows there are no cells to
			// cover, so the base map is skipped even when tooltips are on.
			if (ShowTooltips && RowCount != 0)
			{
				return base.RenderImageMap(writer);
			}
			return null;
		}

		/// <summary>
		/// Adds tooltip areas for the visible cells of the table columns
		/// that show tooltips.
		/// </summary>
		protected override void RenderImageMapAreas(HtmlTextWriter writer)
		{
			// All rectangles start in table coordinates. cellsRectangle, the visible cell area,
			// both ends the scans and clips every area.
			ILOG.Views.Gantt.Windows.Forms.GanttTable table = InnerControl.GanttTable;
			Rectangle cellsRectangle = table.CellsRectangle;
			// Starts at the column under the left edge of the cell area, so columns scrolled off
			// to the left are skipped.
			int firstColumn = table.ColumnFromPoint(cellsRectangle.Left);
			int columnCount = table.Columns.Count;
			Rectangle tableBounds = table.Bounds;

			for (int columnIndex = firstColumn; columnIndex < columnCount; columnIndex++)
			{
				ILOG.Views.Windows.Forms.TableColumn column = TableColumns[columnIndex];
				// Columns are visited left to right. The first whose left edge lies past the
				// visible right edge ends the whole scan, not just that column.
				if (table.GetColumnBounds(columnIndex).Left > cellsRectangle.Right)
				{
					break;
				}
				// A column with ShowToolTip off contributes no areas but does not stop the scan.
				if (!column.ShowToolTip)
				{
					continue;
				}

				// Rows run from the first visible one until a row's position passes the bottom of
				// the cell area. Only rows that can appear in the image get areas.
				for (int row = FirstVisibleRow; row < RowCount; row++)
				{
					if (table.GetRowPosition(row) > cellsRectangle.Bottom)
					{
						break;
					}

					// Tooltip areas are relative to the cell. The center is taken before the
					// offset, so ShouldShowToolTip and GetToolTipValue receive a cell-relative
					// point. Example: area (4,2,10,6) gives center (9,5); with the cell at
					// (100,40) the area becomes (104,42,10,6).
					Rectangle[] toolTipAreas = column.GetToolTipAreas(row);
					Rectangle cellBounds = table.GetCellBounds(row, columnIndex);
					foreach (Rectangle toolTipArea in toolTipAreas)
					{
						// Rectangle is a struct, so this copy can be offset and clipped without
						// changing the array returned by GetToolTipAreas.
						Rectangle area = toolTipArea;
						Point center = new Point(
							area.X + area.Width / 2, area.Y + area.Height / 2);
						area.Offset(cellBounds.Location);
						// Intersect clips to the visible cells. An area lying wholly outside
						// becomes empty, with zero width and height, and is skipped.
						area.Intersect(cellsRectangle);
						if (area.Width == 0 || area.Height == 0)
						{
							continue;
						}

						// An area is added only for non-empty text. Both a false
						// ShouldShowToolTip, which gives null, and an empty value skip it.
						String text = column.ShouldShowToolTip(row, center)
							? column.GetToolTipValue(row, center)
							: null;
						if (text != null && text.Length != 0)
						{
							// Shifts the area by the table's bounds, moving it from table
							// coordinates into the coordinates of the whole chart drawn in the
							// image.
							area.Offset(tableBounds.Location);
							AddToolTipMapArea(writer, area, text, null);
						}
					}
				}
			}
			// Areas added by the base control come after all the table-cell areas.
			base.RenderImageMapAreas(writer);
		}
		#endregion Auxiliary Methods

		#region ITableController members

		#region Public Properties

		/// <summary>
		/// Indicates if the user will handle the painting of table cells.
		/// </summary>
		[
		Category("Behavior"),
		Description("Indicates if the user will handle the painting of table cells."),
		ViewStateProperty,
		DefaultValue(false)
		]
		public bool GanttTableOwnerDraw
		{
			get
			{
				return InnerControl.GanttTableOwnerDraw;
			}
			set
			{
				InnerControl.GanttTableOwnerDraw = value;
			}
		}

		/// <summary>
		/// Event fired when the table draw cells in owner draw mode.
		/// </summary>
		[
		Category("Behavior"),
		Description("Occurs when the table draw cells in owner draw mode.")
		]
		public event DrawTableCellEventHandler DrawGanttTableCell
		{
			// Handlers attach directly to the inner chart, so they receive whatever sender the
			// inner chart passes. The relayed events, by contrast, use this control as sender.
			// DrawGanttSheetRow and DrawTimeScaleRow work the same way.
			add
			{
				InnerControl.DrawGanttTableCell += value;
			}
			remove
			{
				InnerControl.DrawGanttTableCell -= value;
			}
		}

		/// <summary>
		/// Hidden from the property grid but still a view-state candidate, so the table's
		/// horizontal scroll offset is carried across round-trips.
		/// </summary>
		[
		Browsable(false),
		DefaultValue(0),
		ViewStateProperty
		]
		public int TableHorizontalOffset
		{
			get
			{
				return InnerControl.GanttTable.HorizontalOffset;
			}
			set
			{
				InnerControl.GanttTable.HorizontalOffset = value;
			}
		}

		/// <summary>
		/// Read-only list of columns of the table.
		/// </summary>
		[
		Description("The collection of columns of the table."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Editor("ILOG.Views.Windows.Forms.Design.TableColumnCollectionEditor", typeof(System.Drawing.Design.UITypeEditor)),
		Category("Appearance"),
		ViewStateProperty(typeof(HtmlTextCollectionConverter), typeof(String)),
		PersistenceMode(PersistenceMode.InnerProperty),
		MergableProperty(false)
		]
		public ILOG.Views.Windows.Forms.TableColumnCollection TableColumns
		{
			// Returns the inner collection itself and has no setter. Markup and the designer fill
			// it in place, through AddParsedSubObject and inner-property persistence.
			get
			{
				return InnerControl.TableColumns;
			}
		}

		/// <summary>
		/// AddParsedSubObject uses this to tell whether the column collection still holds its
		/// defaults before markup columns are added.
		/// </summary>
		internal bool ShouldSerializeTableColumns()
		{
			PropertyDescriptor maPropertyDescriptor =
				TypeDescriptor.GetProperties(InnerControl)["TableColumns"];
			return maPropertyDescriptor.ShouldSerializeValue(InnerControl);
		}

		/// <summary>
		/// ResetValue on the inner chart's descriptor lets the inner chart decide what the default
		/// columns are.
		/// </summary>
		internal void ResetTableColumns()
		{
			PropertyDescriptor maPropertyDescriptor =
				TypeDescriptor.GetProperties(InnerControl)["TableColumns"];
			maPropertyDescriptor.ResetValue(InnerControl);
		}

		[
		Description("The preferred height of rows."),
		Category("Layout"),
		Browsable(true),
		ViewStateProperty,
		AmbientValue(-1)
		]
		public int PreferredRowHeight
		{
			get
			{
				return InnerControl.PreferredRowHeight;
			}
			set
			{
				// In the designer, every existing row is also resized at once, using the value
				// read back from the inner chart rather than the raw argument. At run time only
				// the preferred height is forwarded.
				InnerControl.PreferredRowHeight = value;

				if (Site != null && Site.DesignMode)
				{
					SetRowHeights(PreferredRowHeight);
				}
			}
		}

		private bool ShouldSerializePreferredRowHeight()
		{
			PropertyDescriptorCollection propertyDescriptor =
				TypeDescriptor.GetProperties(InnerControl);
			return propertyDescriptor[
				"PreferredRowHeight"].ShouldSerializeValue(InnerControl);
		}

		[
		Description("The width of the row headers of the table."),
		Category("Layout"),
		DefaultValue(35),
		ViewStateProperty
		]
		public int RowHeaderWidth
		{
			get
			{
				return InnerControl.RowHeaderWidth;
			}
			set
			{
				InnerControl.RowHeaderWidth = value;
			}
		}

		[
		Description("The visibility of row headers."),
		Category("Layout"),
		DefaultValue(true),
		ViewStateProperty
		]
		public bool RowHeadersVisible
		{
			get
			{
				return InnerControl.RowHeadersVisible;
			}
			set
			{
				InnerControl.RowHeadersVisible = value;
			}
		}

		[
		Description("A filter expression to show subsets of rows depending on their column values."),
		Category("Data"),
		DefaultValue(""),
		ViewStateProperty
		]
		public string RowFilter
		{
			get
			{
				return InnerControl.RowFilter;
			}
			set
			{
				InnerControl.RowFilter = value;
			}
		}
		#endregion Public Properties

		#region Public Methods

		/// <summary>
		/// Sets a filter object on the inner chart, as an alternative to the RowFilter expression
		/// string.
		/// </summary>
		public void SetRowFilter(IRowFilter filter)
		{
			InnerControl.SetRowFilter(filter);
		}

		[Browsable(false)]
		public bool GanttTableNeedsMapping
		{
			get
			{
				return InnerControl.GanttTableNeedsMapping;
			}
		}

		/// <summary>
		/// Resets the view of the table considering it as a new one.
		/// </summary>
		public void ResetGanttTableView()
		{
			InnerControl.ResetGanttTableView();
		}

		/// <summary>
		/// The two shorter overloads below pass a null node and a depth of -1 to the same inner
		/// SortRows calls.
		/// </summary>
		public void SortRows(
			Object node, String mappingName, bool ascending, int depth)
		{
			InnerControl.SortRows(node, mappingName, ascending, depth);
		}

		public void SortRows(String mappingName, bool ascending)
		{
			InnerControl.SortRows(null, mappingName, ascending, -1);
		}

		public void SortRows(
			Object node, IComparer comparer, int depth)
		{
			InnerControl.SortRows(node, comparer, depth);
		}

		public void SortRows(IComparer comparer)
		{
			InnerControl.SortRows(null, comparer, -1);
		}

		public void SetRowGroup(IRowGroup group)
		{
			InnerControl.SetRowGroup(group);
		}

		public bool IsRowExpanded(int row)
		{
			return InnerControl.IsRowExpanded(row);
		}

		public void ExpandRow(int row)
		{
			InnerControl.ExpandRow(row);
		}

		public void CollapseRow(int row)
		{
			InnerControl.CollapseRow(row);
		}

		public void ExpandAll(int row)
		{
			InnerControl.ExpandAll(row);
		}

		public void CollapseAll(int row)
		{
			InnerControl.CollapseAll(row);
		}

		public void ExpandAll()
		{
			InnerControl.ExpandAll();
		}

		public void CollapseAll()
		{
			InnerControl.CollapseAll();
		}

		public void ShowOutlineLevel(int level)
		{
			InnerControl.ShowOutlineLevel(level);
		}

		#endregion Public Methods
		#endregion ITableController members

		#region IGanttTableController members
		
		#region Public Properties

		/// <summary>
		/// Indicates if the user will handle the painting of gantt sheet rows.
		/// </summary>
		[
		Category("Behavior"),
		Description("Indicates if the user will handle the painting of Gantt sheet rows."),
		ViewStateProperty,
		DefaultValue(false)
		]
		public bool GanttSheetOwnerDraw
		{
			get
			{
				return InnerControl.GanttSheetOwnerDraw;
			}
			set
			{
				InnerControl.GanttSheetOwnerDraw = value;
			}
		}

		/// <summary>
		/// Event fired when the sheet draw rows in owner draw mode.
		/// </summary>
		[
		Category("Behavior"),
		Description("Occurs when the Gantt sheet draws rows in owner draw mode.")
		]
		public event DrawGanttSheetRowEventHandler DrawGanttSheetRow
		{
			add
			{
				InnerControl.DrawGanttSheetRow += value;
			}
			remove
			{
				InnerControl.DrawGanttSheetRow -= value;
			}
		}

		/// <summary>
		/// Gets the collection of styles for activities.
		/// </summary>
		[
		Category("Appearance"),
		Description("The collection of styles for activities."),
		ViewStateProperty(typeof(HtmlTextCollectionConverter), typeof(String)),
		PersistenceMode(PersistenceMode.InnerProperty),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Editor("ILOG.Views.Gantt.Windows.Forms.Design.ActivityBarStyleCollectionEditor", typeof(System.Drawing.Design.UITypeEditor)),
		MergableProperty(false),
		]
		public ILOG.Views.Gantt.Windows.Forms.ActivityBarStyleCollection ActivityBarStyles
		{
			get
			{
				return InnerControl.ActivityBarStyles;
			}
		}

		internal bool ShouldSerializeActivityBarStyles()
		{
			PropertyDescriptor maPropertyDescriptor =
				TypeDescriptor.GetProperties(InnerControl)["ActivityBarStyles"];
			return maPropertyDescriptor.ShouldSerializeValue(InnerControl);
		}

		/// <summary>
		/// Passes whether the control is being designed to the sheet's reset, so the same call
		/// serves both the designer and run time.
		/// </summary>
		public void ResetActivityBarStyles()
		{
			InnerControl.GanttSheet.ResetActivityBarStyles(
				Site != null && Site.DesignMode);
		}

		/// <summary>
		/// Gets or sets if the vertical grid is painted on nonrow area of the Gantt sheet.
		/// </summary>
		[
		Category("Appearance"),
		Description("Indicates whether the vertical grid should be painted on nonrow area of the Gantt sheet."),
		Browsable(true),
		DefaultValue(false),
		ViewStateProperty
		]
		public bool VerticalGridToBottom
		{
			get
			{
				return InnerControl.VerticalGridToBottom;
			}
			set
			{
				InnerControl.VerticalGridToBottom = value;
			}
		}

		[
		Description("The height of activity bars."),
		Category("Layout"),
		AmbientValue(-1),
		ViewStateProperty
		]
		public int ActivityBarHeight
		{
			get
			{
				return InnerControl.ActivityBarHeight;
			}
			set
			{
				InnerControl.ActivityBarHeight = value;
			}
		}

		/// <summary>
		/// Persistence is decided by the inner chart's descriptor because ActivityBarHeight carries
		/// only an AmbientValue and no DefaultValue.
		/// </summary>
		private bool ShouldSerializeActivityBarHeight()
		{
			PropertyDescriptor maPropertyDescriptor =
				TypeDescriptor.GetProperties(InnerControl)["ActivityBarHeight"];
			return maPropertyDescriptor.ShouldSerializeValue(InnerControl);
		}

		/// <summary>
		/// Gets the collection of vertical grids of the Gantt sheet.
		/// </summary>
		/// <remarks>
		/// Vertical grids can be displayed using the <see cref="TimeGrid"/> class.
		/// </remarks>
		[
		Description("The collection of vertical grids of the Gantt sheet."),
		Category("Appearance"),
		ViewStateProperty(typeof(HtmlTextCollectionConverter), typeof(String)),
		MergableProperty(false),
		Editor(typeof(ILOG.Views.Gantt.Windows.Forms.Design.TimeGridCollectionEditor), typeof(System.Drawing.Design.UITypeEditor)),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		PersistenceMode(PersistenceMode.InnerProperty)
		]
		public ILOG.Views.Gantt.Windows.Forms.TimeGridCollection TimeGrids
		{
			get
			{
				return InnerControl.TimeGrids;
			}
		}

		/// <summary>
		/// Like ShouldSerializeTableColumns, AddParsedSubObject uses this to clear a default grid
		/// collection before the first grid parsed from markup.
		/// </summary>
		internal bool ShouldSerializeTimeGrids()
		{
			PropertyDescriptor maPropertyDescriptor =
				TypeDescriptor.GetProperties(InnerControl)["TimeGrids"];
			return maPropertyDescriptor.ShouldSerializeValue(InnerControl);
		}

		internal void ResetTimeGrids()
		{
			PropertyDescriptor maPropertyDescriptor =
				TypeDescriptor.GetProperties(InnerControl)["TimeGrids"];
			maPropertyDescriptor.ResetValue(InnerControl);
		}

		/// <summary>
		/// Gets or sets if selected rows must be painted on the Gantt sheet.
		/// </summary>
		[
		Category("Appearance"),
		Description("Indicates whether selected rows should be painted on the Gantt sheet."),
		DefaultValue(true),
		ViewStateProperty
		]
		public bool ShowSelectedRowsOnGanttSheet
		{
			get
			{
				return InnerControl.ShowSelectedRowsOnGanttSheet;
			}
			set
			{
				InnerControl.ShowSelectedRowsOnGanttSheet = value;
			}
		}

		/// <summary>
		/// Gets the collection of date indicators.
		/// </summary>
		/// <remarks>
		/// Date indicators can be displayed using the <see cref="DateIndicator"/> class.
		/// </remarks>
		[
		Description("The collection of date indicators."),
		Category("Appearance"),
		ViewStateProperty(typeof(HtmlTextCollectionConverter), typeof(String)),
		MergableProperty(false),
		Editor(typeof(ILOG.Views.Gantt.Windows.Forms.Design.DateIndicatorCollectionEditor), typeof(System.Drawing.Design.UITypeEditor)),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		PersistenceMode(PersistenceMode.InnerProperty)
		]
		public ILOG.Views.Gantt.Windows.Forms.DateIndicatorCollection DateIndicators
		{
			get
			{
				return InnerControl.DateIndicators;
			}
		}

		internal bool ShouldSerializeDateIndicators()
		{
			PropertyDescriptor maPropertyDescriptor =
				TypeDescriptor.GetProperties(InnerControl)["DateIndicators"];
			return maPropertyDescriptor.ShouldSerializeValue(InnerControl);
		}

		internal void ResetDateIndicators()
		{
			PropertyDescriptor maPropertyDescriptor =
				TypeDescriptor.GetProperties(InnerControl)["DateIndicators"];
			maPropertyDescriptor.ResetValue(InnerControl);
		}

		[
		Description("The visibility of the vertical scrollbar."),
		Category("Layout"),
		DefaultValue(ScrollBarVisibility.Always),
		ViewStateProperty,
		Browsable(true)
		]
		public ScrollBarVisibility VScrollBar
		{
			get
			{
				return InnerControl.VScrollBar;
			}
			set
			{
				InnerControl.VScrollBar = value;
			}
		}

		/// <summary>
		/// Indicates if the user will handle the painting of time scale rows.
		/// </summary>
		[
		Category("Behavior"),
		Description("Indicates if the user will handle the painting of time scale rows."),
		ViewStateProperty,
		DefaultValue(false)
		]
		public bool TimeScaleOwnerDraw
		{
			get
			{
				return InnerControl.TimeScaleOwnerDraw;
			}
			set
			{
				InnerControl.TimeScaleOwnerDraw = value;
			}
		}

		/// <summary>
		/// Event fired when the time scale draws rows in owner draw mode.
		/// </summary>
		[
		Category("Behavior"),
		Description("Occurs when the time scale draws rows in owner draw mode.")
		]
		public event DrawTimeScaleRowEventHandler DrawTimeScaleRow
		{
			add
			{
				InnerControl.DrawTimeScaleRow += value;
			}
			remove
			{
				InnerControl.DrawTimeScaleRow -= value;
			}
		}

		/// <summary>
		/// Delegate.Combine and Delegate.Remove build new multicast delegates. Removing a handler
		/// that was never added leaves the field unchanged, and removing the last one sets it to
		/// null, which the relay then skips. Every custom event accessor below follows this
		/// pattern.
		/// </summary>
		[
		Category("TimeScale"),
		Description("Occurs when the rows of the time scale have changed.")
		]
		public event EventHandler TimeScaleRowsChanged
		{
			add
			{
				_timeScaleRowsHasChangedHandler =
					(EventHandler) Delegate.Combine(
					_timeScaleRowsHasChangedHandler, value);
			}
			remove
			{
				_timeScaleRowsHasChangedHandler =
					(EventHandler) Delegate.Remove(
					_timeScaleRowsHasChangedHandler, value);
			}
		}

		[
		Category("TimeScale"),
		Description("Occurs when the rows of the time scale must be recomputed.")
		]
		public event EventHandler AdjustTimeScaleRows
		{
			add
			{
				_timeScaleRowsAdjustedHandler =
					(EventHandler)Delegate.Combine(
					_timeScaleRowsAdjustedHandler, value);
			}
			remove
			{
				_timeScaleRowsAdjustedHandler =
					(EventHandler)Delegate.Remove(
					_timeScaleRowsAdjustedHandler, value);
			}
		}

		/// <summary>
		/// Returns the inner collection. Rows parsed from markup are appended to it by
		/// AddParsedSubObject without clearing, and TimeScaleRowsHasChanged does the design-time
		/// cleanup.
		/// </summary>
		[
		Category("Appearance"),
		Description("The collection of rows of the time scale."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Editor(typeof(ILOG.Views.Gantt.Windows.Forms.TimeScaleRowCollectionEditor), typeof(System.Drawing.Design.UITypeEditor)),
		ReadOnly(true),
		MergableProperty(false),
		PersistenceMode(PersistenceMode.InnerProperty)
		]
		public ILOG.Views.Gantt.Windows.Forms.TimeScaleRowCollection TimeScaleRows
		{
			get
			{
				return InnerControl.TimeScaleRows;
			}
		}

		internal bool ShouldSerializeTimeScaleRows()
		{
			PropertyDescriptor maPropertyDescriptor =
				TypeDescriptor.GetProperties(InnerControl)["TimeScaleRows"];
			return maPropertyDescriptor.ShouldSerializeValue(InnerControl);
		}

		/// <summary>
		/// RefreshProperties.All makes the property grid re-read every property after a change,
		/// because the policy can alter the time-scale rows shown with it.
		/// </summary>
		[
		Description("The policy used to handle the time scale rows."),
		Category("Appearance"),
		RefreshProperties(RefreshProperties.All),
		DefaultValue(TimeScaleRowPolicy.TwoRows),
		ViewStateProperty
		]
		public TimeScaleRowPolicy TimeScaleRowPolicy
		{
			get
			{
				return InnerControl.TimeScaleRowPolicy;
			}
			set
			{
				InnerControl.TimeScaleRowPolicy = value;
			}
		}

		[
		Description("Indicates whether or not the separators of the time scale should be drawn."),
		Category("Appearance"),
		DefaultValue(true),
		ViewStateProperty
		]
		public bool PaintTimeScaleTicks
		{
			get
			{
				return InnerControl.PaintTimeScaleTicks;
			}
			set
			{
				InnerControl.PaintTimeScaleTicks = value;
			}
		}

		[
		Description("The color of grid lines."),
		Category("Colors"),
		DefaultValue(typeof(Color), "Control"),
		ViewStateProperty
		]
		public Color GridLineColor
		{
			get
			{
				return InnerControl.GridLineColor;
			}
			set
			{
				InnerControl.GridLineColor = value;
			}
		}

		[
		Description("The background color of row header, column headers and time scale."),
		Category("Colors"),
		DefaultValue(typeof(Color), "Control"),
		ViewStateProperty
		]
		public Color HeaderBackColor
		{
			get
			{
				return InnerControl.HeaderBackColor;
			}
			set
			{
				InnerControl.HeaderBackColor = value;
			}
		}

		[
		Description("The foreground color of row headers, column headers and time scale."),
		Category("Colors"),
		DefaultValue(typeof(Color), "ControlText"),
		ViewStateProperty
		]
		public Color HeaderForeColor
		{
			get
			{
				return InnerControl.HeaderForeColor;
			}
			set
			{
				InnerControl.HeaderForeColor = value;
			}
		}

		[
		Description("The background color of selected rows."),
		Category("Colors"),
		DefaultValue(typeof(Color), "Highlight"),
		ViewStateProperty
		]
		public Color SelectionBackColor
		{
            get
            {
                return InnerControl.SelectionBackColor;
            }
            set
			{
				InnerControl.SelectionBackColor = value;
			}
		}

		[
		Description("The foreground color of selected rows."),
		Category("Colors"),
		DefaultValue(typeof(Color), "HighlightText"),
		ViewStateProperty
		]
		public Color SelectionForeColor
		{
			get
			{
				return InnerControl.SelectionForeColor;
			}
			set
			{
				InnerControl.SelectionForeColor = value;
			}
		}

		[
		Description("The style of horizontal grid lines."),
		Category("Appearance"),
		DefaultValue(GridLineStyle.Solid),
		ViewStateProperty
		]
		public GridLineStyle GridLineStyle
		{
			get
			{
				return InnerControl.GridLineStyle;
			}
			set
			{
				InnerControl.GridLineStyle = value;
			}
		}

		[
		Description("The font used for headers."),
		Category("Appearance"),
		AmbientValue(null),
		ViewStateProperty
		]
		public Font HeaderFont
		{
			get
			{
				return InnerControl.HeaderFont;
			}
			set
			{
				InnerControl.HeaderFont = value;
			}
		}

		private bool ShouldSerializeHeaderFont()
		{
			PropertyDescriptor maPropertyDescriptor
				= TypeDescriptor.GetProperties(InnerControl)["HeaderFont"];
			return maPropertyDescriptor.ShouldSerializeValue(InnerControl);
		}

		[
		Description("The drawing mode for headers."),
		Category("Appearance"),
		DefaultValue(FlatStyle.Standard),
		ViewStateProperty
		]
		public FlatStyle FlatStyle
		{
			// Converts between the web FlatStyle enum and System.Windows.Forms.FlatStyle by
			// underlying numeric value in both directions. Values therefore map one-to-one only
			// while the two enums keep matching member values.
			get
			{
				return (ILOG.Views.Web.UI.FlatStyle)InnerControl.FlatStyle;
			}
			set
			{
				InnerControl.FlatStyle = (System.Windows.Forms.FlatStyle)value;
			}
		}

		[
		Description("The position of the splitter."),
		Category("Layout"),
		ViewStateProperty
		]
		public int SplitterPosition
		{
			get
			{
				return InnerControl.SplitterPosition;
			}
			set
			{
				InnerControl.SplitterPosition = value;
			}
		}

		[
		Description("The width of the splitter."),
		Category("Layout"),
		DefaultValue(3),
		ViewStateProperty
		]
		public int SplitterWidth
		{
			get
			{
				return InnerControl.SplitterWidth;
			}
			set
			{
				InnerControl.SplitterWidth = value;
			}
		}

		[
		Category("Behavior"),
		Description("Occurs when a node is being expanded or collapsed.")
		]
		public event NodeStateChangeEventHandler NodeStateChanging
		{
			add
			{
				// NodeStateChanging and NodeStateChanged are relayed without an initialization
				// gate. The arguments object from the inner chart is passed on unchanged.
				_nodeStateIsChangingHandler =
					(NodeStateChangeEventHandler) Delegate.Combine(
					_nodeStateIsChangingHandler, value);
			}
			remove
			{
				_nodeStateIsChangingHandler =
					(NodeStateChangeEventHandler) Delegate.Remove(
					_nodeStateIsChangingHandler, value);
			}
		}

		[
		Description("Event fired after a node has been expanded or collapsed."),
		Category("Behavior")
		]
		public event NodeStateChangeEventHandler NodeStateChanged
		{
			add
			{
				_nodeStateHasChangedHandler =
					(NodeStateChangeEventHandler) Delegate.Combine(
					_nodeStateHasChangedHandler, value);
			}
			remove
			{
				_nodeStateHasChangedHandler =
					(NodeStateChangeEventHandler) Delegate.Remove(
					_nodeStateHasChangedHandler, value);
			}
		}

		#endregion Public Properties

		#region Public Methods
		public void ScrollUp()
		{
			InnerControl.ScrollUp();
		}

		public void ScrollDown()
		{
			InnerControl.ScrollDown();
		}

		public void PageUp()
		{
			InnerControl.PageUp();
		}

		public void PageDown()
		{
			InnerControl.PageDown();
		}

		/// <summary>
		/// Removes all the selected rows from the table.
		/// </summary>
		public void RemoveSelectedRows()
		{
			InnerControl.RemoveSelectedRows();
		}

		/// <summary>
		/// Zooms-in the view of the Gantt sheet.
		/// </summary>
		public void ZoomIn()
		{
			InnerControl.ZoomIn();
		}

		/// <summary>
		/// Zooms-out the view of the Gantt sheet.
		/// </summary>
		public void ZoomOut()
		{
			InnerControl.ZoomOut();
		}

		/// <summary>
		/// Scrolls left the view of the Gantt sheet.
		/// </summary>
		public void ScrollLeft()
		{
			InnerControl.ScrollLeft();
		}

		/// <summary>
		/// Scrolls right the view of the Gantt sheet.
		/// </summary>
		public void ScrollRight()
		{
			InnerControl.ScrollRight();
		}

		/// <summary>
		/// Zooms-to-fit all the elements of the Gantt chart.
		/// </summary>
		public void ZoomToFit()
		{
			// Forwards with a fixed false argument, so the web control offers only this one form
			// of ZoomToFit.
			InnerControl.ZoomToFit(false);
		}

		public void EnsureRowVisible(int rowIndex)
		{
			InnerControl.EnsureRowVisible(rowIndex);
		}

		#endregion Public Methods
		#endregion IGanttTableController members

		#region IChartTimeController members

		/// <summary>
		/// Gets/Sets a <see cref="ITimeLine"/> object.
		/// </summary>
		[
		Category("Data"),
		RefreshProperties(RefreshProperties.All),
		Bindable(true),
		Description("The time controller for the chart."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		AmbientValue(null)
		]
		public ITimeLine TimeLine
		{
			get
			{
				return InnerControl.TimeLine;
			}
			set
			{
				// In the designer, CheckForTimeLineCycles is called with this control and the new
				// value before the assignment. This control is itself an ITimeLine, so charts can
				// be chained through TimeLine. At run time the check is skipped.
				if(Site!=null && Site.DesignMode)
				{
					ILOG.Views.Gantt.Windows.Forms.TimeControl.CheckForTimeLineCycles(this, value);
				}
				InnerControl.TimeLine=value;
			}
		}

		[
		Category("Property Changed"),
		Description("Occurs when the GanttModel property is changing on the control.")
		]
		public event EventHandler GanttModelChanging
		{
			add
			{
				_ganttModelIsChangingHandler =
					(EventHandler) Delegate.Combine(
					_ganttModelIsChangingHandler, value);
			}
			remove
			{
				_ganttModelIsChangingHandler =
					(EventHandler) Delegate.Remove(
					_ganttModelIsChangingHandler, value);
			}
		}

		[
		Category("Property Changed"),
		Description("Occurs when the GanttModel property has changed on the control.")
		]
		public event EventHandler GanttModelChanged
		{
			add
			{
				_ganttModelHasChangedHandler =
					(EventHandler)Delegate.Combine(
					_ganttModelHasChangedHandler, value);
			}
			remove
			{
				_ganttModelHasChangedHandler =
					(EventHandler)Delegate.Remove(
					_ganttModelHasChangedHandler, value);
			}
		}

		/// <summary>
		/// Hidden from designer serialization and not marked ViewStateProperty. The data-related
		/// state restored in OnLoad is looked up through GetValueFromID against whatever model is
		/// present at that point.
		/// </summary>
		[
		Category("Data"),
		Description("The Gantt data model for the chart."),
		Bindable(true),
		AmbientValue(null),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		]
		public IGanttModel GanttModel
		{
			get
			{
				return InnerControl.GanttModel;
			}
			set
			{
				InnerControl.GanttModel = value;
			}
		}

		[
		Category("Property Changed"),
		Description("Occurs when the row controller changes.")
		]
		public event RowControllerChangeEventHandler RowControllerChanged
		{
			add
			{
				_rowControllerHasChangedHandler =
					(RowControllerChangeEventHandler) Delegate.Combine(
					_rowControllerHasChangedHandler, value);
			}
			remove
			{
				_rowControllerHasChangedHandler =
					(RowControllerChangeEventHandler) Delegate.Remove(
					_rowControllerHasChangedHandler, value);
			}
		}

		/// <summary>
		/// Always reads false, and assignments are discarded. This control never reports a
		/// first-visible-row adjustment in progress.
		/// </summary>
		bool IRowController.FirstVisibleRowAdjusting
		{
			get
			{
				return false;
			}
			set
			{
				// do nothing
			}
		}

		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public int FirstVisibleRow
		{
			get
			{
				return InnerControl.FirstVisibleRow;
			}
			set
			{
				InnerControl.FirstVisibleRow = value;
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public int CurrentRow
		{
			get
			{
				return InnerControl.CurrentRow;
			}
			set
			{
				InnerControl.CurrentRow = value;
			}
		}

		/// <summary>
		/// Same as FirstVisibleRowAdjusting: always false, and writes are ignored.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		bool IRowController.SelectionAdjusting
		{
			get
			{
				return false;
			}
			set
			{
				// do nothing
			}
		}

		[
		Category("Behavior"),
		Description("Occurs when the selection has changed on the control.")
		]
		public event ILOG.Views.Windows.Forms.TableSelectionChangedEventHandler SelectionChanged
		{
			add
			{
				_selectionHasChangedHandler =
					(ILOG.Views.Windows.Forms.TableSelectionChangedEventHandler) Delegate.Combine(
					_selectionHasChangedHandler, value);
			}
			remove
			{
				_selectionHasChangedHandler =
					(ILOG.Views.Windows.Forms.TableSelectionChangedEventHandler) Delegate.Remove(
					_selectionHasChangedHandler, value);
			}
		}

		#endregion IChartTimeController members

		#region IChartTimeController method members
		
		public int[] GetSelection()
		{
			return InnerControl.GetSelection();
		}

		public void SetSelectionInterval(int index0, int index1)
		{
			InnerControl.SetSelectionInterval(index0, index1);
		}

		public void AddSelectionInterval(int index0, int index1)
		{
			InnerControl.AddSelectionInterval(index0, index1);
		}

		public void RemoveSelectionInterval(int index0, int index1)
		{
			InnerControl.RemoveSelectionInterval(index0, index1);
		}

		public void SetSelected(int row, bool value)
		{
			InnerControl.SetSelected(row, value);
		}

		public bool IsSelected(int row)
		{
			return InnerControl.IsSelected(row);
		}

		public void ClearSelection()
		{
			InnerControl.ClearSelection();
		}

		public int GetRowPosition(int row)
		{
			return InnerControl.GetRowPosition(row);
		}

		public int GetRowHeight(int row)
		{
			return InnerControl.GetRowHeight(row);
		}

		public void SetRowHeight(int row, int height)
		{
			InnerControl.SetRowHeight(row, height);
		}

		public void SetRowHeights(int height)
		{
			InnerControl.SetRowHeights(height);
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int RowCount
		{
			get
			{
				return InnerControl.RowCount;
			}
		}

		/// <summary>
		/// GetValueAt and IndexOfRow map between row indices and nodes. The view-state code uses
		/// them to save and restore rows as node identifiers, and IndexOfRow returning -1 marks a
		/// node without a row.
		/// </summary>
		public Object GetValueAt(int index)
		{
			return InnerControl.GetValueAt(index);
		}

		public int IndexOfRow(Object row)
		{
			return InnerControl.IndexOfRow(row);
		}

		#endregion IChartTimeController method members

		#region ITimeLine members

		[
		Description("Occurs when the time line has changed, for example when the first visible time has changed or the sheet has zoomed."),
		Category("Time")
		]
		public event TimeLineChangeEventHandler TimeLineChanged
		{
			add
			{
				_timeLineHasChangedHandler =
					(TimeLineChangeEventHandler) Delegate.Combine(
					_timeLineHasChangedHandler, value);
			}
			remove
			{
				_timeLineHasChangedHandler =
					(TimeLineChangeEventHandler) Delegate.Remove(
					_timeLineHasChangedHandler, value);
			}
		}

		[
		Category("Time"),
		Description("Occurs when the time line is changing, for example when the first visible time is changing or the sheet is zooming.")
		]
		public event TimeLineChangeEventHandler TimeLineChanging
		{
			add
			{
				_timeLineIsChangingHandler =
					(TimeLineChangeEventHandler) Delegate.Combine(
					_timeLineIsChangingHandler, value);
			}
			remove
			{
				_timeLineIsChangingHandler =
					(TimeLineChangeEventHandler) Delegate.Remove(
					_timeLineIsChangingHandler, value);
			}
		}

		[
		Category("Time"),
		Description("Occurs when the visible time duration has changed.")
		]
		public event EventHandler VisibleDurationChanged
		{
			add
			{
				_visibleDurationHasChangedHandler =
					(EventHandler)Delegate.Combine(
					_visibleDurationHasChangedHandler,
					value);
			}
			remove
			{
				_visibleDurationHasChangedHandler =
					(EventHandler)Delegate.Remove(
					_visibleDurationHasChangedHandler,
					value);
			}
		}

		[
		Description("Occurs when the visible width has changed."),
		Category("Time")
		]
		public event EventHandler VisibleWidthChanged
		{
			add
			{
				_visibleWidthHasChangedHandler =
					(EventHandler)Delegate.Combine(
					_visibleWidthHasChangedHandler,
					value);
			}
			remove
			{
				_visibleWidthHasChangedHandler =
					(EventHandler)Delegate.Remove(
					_visibleWidthHasChangedHandler,
					value);
			}
		}

		/// <summary>
		/// These explicit ITimeLine members delegate to the TimeLine property, which is the inner
		/// chart's time line. A control that uses this chart as its time line therefore gets the
		/// same time-to-units mapping.
		/// </summary>
		double ITimeLine.GetUnits(DateTime reference, DateTime time)
		{
			return TimeLine.GetUnits(reference, time);
		}

		DateTime ITimeLine.GetTime(DateTime reference, double units)
		{
			return TimeLine.GetTime(reference, units);
		}

		DateTime ITimeLine.GetNextTime(DateTime time)
		{
			return TimeLine.GetNextTime(time);
		}

		DateTime ITimeLine.GetPreviousTime(DateTime time)
		{
			return TimeLine.GetPreviousTime(time);
		}

		bool ITimeLine.IsLinear
		{
			get
			{
				return TimeLine.IsLinear;
			}
		}

		double ITimeLine.GetSizeOf(TimeSpan duration)
		{
			return TimeLine.GetSizeOf(duration);
		}

		void ITimeLine.SetTimeInterval(
			DateTime startTime, DateTime endTime, float width)
		{
			TimeLine.SetTimeInterval(startTime, endTime, width);
		}

		/// <summary>
		/// Adjusting is read from and written to the inner chart's time line, so a flag set through
		/// this control is the one the inner chart sees.
		/// </summary>
		bool ITimeLine.Adjusting
		{
			get
			{
				return TimeLine.Adjusting;
			}
			set
			{
				TimeLine.Adjusting = value;
			}
		}
		#endregion ITimeLine members

		#region ITimeScrollable members

		/// <summary>
		/// Gets/Sets the first visible time.
		/// </summary>
		/// <remarks>
		/// The FirstVisibleTime is the value corresponding to the
		/// left boundary of the visible portion of the control.
		/// </remarks>
		[
		Category("Time"),
		Description("The first visible time for the chart."),
		RefreshProperties(RefreshProperties.All),
		ViewStateProperty
		]
		public DateTime FirstVisibleTime
		{
			get
			{
				return InnerControl.FirstVisibleTime;
			}
			set
			{
				InnerControl.FirstVisibleTime = value;
			}
		}

		/// <summary>
		/// Internal; like the other helpers it reports whether the inner chart's FirstVisibleTime
		/// differs from that chart's default.
		/// </summary>
		internal bool ShouldSerializeFirstVisibleTime()
		{
			PropertyDescriptor maPropertyDescriptor =
				TypeDescriptor.GetProperties(InnerControl)["FirstVisibleTime"];
			return maPropertyDescriptor.ShouldSerializeValue(InnerControl);
		}

		/// <summary>
		/// Gets/Sets the visible time duration.
		/// </summary>
		/// <remarks>
		/// The duration is the difference between the last visible
		/// time and the first visible time.
		/// </remarks>
		[
		Category("Time"),
		Description("The visible duration of the chart."),
		RefreshProperties(RefreshProperties.All),
		ViewStateProperty
		]
		public TimeSpan VisibleDuration
		{
			get
			{
				return InnerControl.VisibleDuration;
			}
			set
			{
				InnerControl.VisibleDuration = value;
			}
		}

		private bool ShouldSerializeVisibleDuration()
		{
			PropertyDescriptor maPropertyDescriptor =
				TypeDescriptor.GetProperties(InnerControl)["VisibleDuration"];
			return maPropertyDescriptor.ShouldSerializeValue(InnerControl);
		}

		/// <summary>
		/// Gets/Sets the last visible time.
		/// </summary>
		/// <remarks>
		/// The LastVisibleTime is the value corresponding to the
		/// right boundary of the visible portion of the control.
		/// </remarks>
		[
		Category("Time"),
		Description("The last visible time of the chart."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		RefreshProperties(RefreshProperties.All)
		]
		public DateTime LastVisibleTime
		{
			// Not marked for view state and hidden from serialization. As VisibleDuration's
			// remarks describe, it is the first visible time plus the visible duration, and both
			// of those are kept.
			get
			{
				return InnerControl.LastVisibleTime;
			}
			set
			{
				InnerControl.LastVisibleTime = value;
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public DateTimeInterval VisibleTimeInterval
		{
			get
			{
				return InnerControl.VisibleTimeInterval;
			}
			set
			{
				InnerControl.VisibleTimeInterval = value;
			}
		}

		/// <summary>
		/// Reports the pixel width of the sheet's time rectangle, not the width of the whole
		/// control.
		/// </summary>
		int ITimeScrollable.VisibleWidth
		{
			get
			{
				return InnerControl.GanttSheet.TimeRectangle.Width;
			}
		}

		#endregion ITimeScrollable members

		#region Auxiliary Methods
		
		/// <summary>
		/// Ends the initialization of the chart unless the view state
		/// of a postback has still to be loaded.
		/// </summary>
		/// <param name="e">EventArgs</param>
		protected override void OnInit(EventArgs e)
		{
			// On a first request, or whenever view state is off, nothing will be loaded, so
			// initialization ends here. On a postback with view state it stays open for
			// LoadViewState. EndInit runs before base.OnInit, so Init handlers see an initialized
			// chart.
			if (!EnableViewState ||
				Page == null ||
				!Page.IsPostBack)
			{
				InnerControl.EndInit();
			}

			base.OnInit(e);
		}

		/// <summary>
		/// Loads the view state and ends the initialization of the chart.
		/// </summary>
		/// <param name="savedState">Object</param>
		protected override void LoadViewState(Object savedState)
		{
			// The base call runs first, so restored properties are applied while the chart is
			// still initializing. The IsInitializing test prevents a second EndInit when OnInit
			// has already ended the phase.
			base.LoadViewState(savedState);
			if (InnerControl.IsInitializing)
			{
				InnerControl.EndInit();
			}
		}

		/// <summary>
		/// Restores the data related view state on postback.
		/// </summary>
		/// <param name="e">EventArgs</param>
		protected override void OnLoad(EventArgs e)
		{
			// Runs after LoadViewState, so the tree state is rebuilt on a chart whose properties
			// are already restored. VisibleDuration is then reassigned from the raw
			// VisibleDuration view-state entry, after the rows have been expanded, collapsed and
			// resized.
			if (EnableViewState &&
				Page != null &&
				Page.IsPostBack)
			{
				LoadDataRelatedViewState();

				Object vd = ViewState["VisibleDuration"];
				if (vd != null)
				{
					VisibleDuration = (TimeSpan) vd;
				}
			}
			base.OnLoad(e);
		}

		/// <summary>
		/// Called when the control is redrawn.
		/// </summary>
		protected override void GenerateImageURL()
		{
			// The inner chart is drawn to an image and stored in Image before
			// base.GenerateImageURL runs, so the base works from this fresh drawing.
			Image = InnerControl.ToImage();
			base.GenerateImageURL();
		}

		/// <summary>
		/// Indicates whether tooltips should be displayed on activities.
		/// </summary>
		[
		Description("Indicates whether tooltips should be displayed on activities."),
		Category("Behavior"),
		DefaultValue(true),
		ViewStateProperty
		]
		public bool ShowTooltips
		{
			// Only RenderImageMap reads this flag. The inner chart's own ShowTooltips stays false
			// from the constructor.
			get
			{
				return _showToolTips;
			}
			set
			{
				_showToolTips = value;
			}
		}

		/// <summary>
		/// Gets or sets whether tooltips should be displayed using activity bar styles.
		/// </summary>
		[
		Description("Indicates whether tooltips should be displayed using activity bar styles."),
		Category("Behavior"),
		DefaultValue(true),
		ViewStateProperty
		]
		public bool EnableStyleToolTips
		{
			get
			{
				return InnerControl.EnableStyleToolTips;
			}
			set
			{
				InnerControl.EnableStyleToolTips = value;
			}
		}

		/// <summary>
		/// Gets or sets the format of tooltips for activities.
		/// </summary>
		[
		Description("The format of tooltip for activities."),
		Category("Behavior"),
		ViewStateProperty
		]
		public String ActivityToolTip
		{
			get
			{
				return InnerControl.ActivityToolTip;
			}
			set
			{
				InnerControl.ActivityToolTip = value;
			}
		}

		/// <summary>
		/// ShouldSerializeActivityToolTip and ResetActivityToolTip follow the component-model
		/// naming convention. They defer both persistence and reset to the inner chart's
		/// ActivityToolTip descriptor.
		/// </summary>
		private bool ShouldSerializeActivityToolTip()
		{
			PropertyDescriptor maPropertyDescriptor =
				TypeDescriptor.GetProperties(InnerControl)["ActivityToolTip"];
			return maPropertyDescriptor.ShouldSerializeValue(InnerControl);
		}

		private void ResetActivityToolTip()
		{
			PropertyDescriptor maPropertyDescriptor =
				TypeDescriptor.GetProperties(InnerControl)["ActivityToolTip"];
			maPropertyDescriptor.ResetValue(InnerControl);
		}

		// Tooltips and hotspot
		/// <summary>
		/// Indicates if the Image Map has interactive elements.
		/// </summary>
		protected override bool IsInteractive
		{
			get
			{
				// Interactivity of the image map follows Enabled, so a disabled control renders no
				// interactive map elements.
				return Enabled;
			}
		}

		protected override void OnClick(ImageClickEventArgs e)
		{
			// The click position, in image pixels, goes to the inner chart first. base.OnClick
			// then does its own click handling afterwards.
			InnerControl.OnImageClick(new Point(e.X, e.Y));
			base.OnClick(e);
		}

		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public ITimeRange TimeBounds
		{
			get
			{
				return InnerControl.TimeBounds;
			}
			set
			{
				InnerControl.TimeBounds = value;
			}
		}
		#endregion Auxiliary Methods

		#region Data related ViewState
		/// <summary>
		/// Decide what properties should be saved in ViewState.
		/// The collections whose view state is disabled are removed from
		/// the properties to save.
		/// </summary>
		/// <param name="properties">properties computed by the control</param>
		protected override void FilterViewStateProperties(IDictionary properties)
		{
			// Base filtering runs first, then each disabled switch removes its collection by
			// property name. Example: with EnableBarStyleViewState false, ActivityBarStyles is
			// left out of the saved state and is not carried across requests.
			base.FilterViewStateProperties(properties);
			if (!EnableTableColumnViewState)
			{
				properties.Remove("TableColumns");
			}
			if (!EnableTimeScaleRowViewState)
			{
				properties.Remove("TimeScaleRows");
			}
			if (!EnableBarStyleViewState)
			{
				properties.Remove("ActivityBarStyles");
			}
			if (!EnableDateIndicatorsViewState)
			{
				properties.Remove("DateIndicators");
			}
			if (!EnableTimeGridViewState)
			{
				properties.Remove("TimeGrids");
			}
		}

		/// <summary>
		/// Compute node-related information in order to save it within control's
		/// ViewState. The information is about node expansion/collapsing state,
		/// node selection state and row heights differing from the preferred one.
		/// </summary>
		/// <param name="node">current node being considered</param>
		/// <param name="collapsedNodes">list of collapsed nodes to fill</param>
		/// <param name="selectedNodes">list of selected nodes to fill</param>
		/// <param name="rowHeights">mapping between node and row height to fill</param>
		private void ComputeNodeInfos(
			Object node,
			ArrayList collapsedNodes,
			ArrayList selectedNodes,
			Hashtable rowHeights)
		{
			// A depth-first walk from the null root. Each node is recorded before its children, so
			// the lists come out in tree order. The null root itself records nothing.
			ILOG.Views.Gantt.Windows.Forms.GanttTable table = InnerControl.GanttTable;

			// Add current node information
			if (node != null)
			{
				// The identifier is the key in all three outputs. A null identifier could never be
				// mapped back, so it is rejected with an exception.
				String nodeId = GetIDFromValue(node);
				if (nodeId == null)
				{
					throw new NullReferenceException("The ID of a node cannot be null !");
				}

				// Collapsed nodes are recorded rather than expanded ones, because loading first
				// expands everything and then replays only these collapses.
				if (!table.IsRowExpanded(node))
				{
					collapsedNodes.Add(nodeId);
				}

				// A result of -1 means the node has no row index, and such a node is never
				// recorded as selected.
				int rowIndex = IndexOfRow(node);
				if (rowIndex != -1 && IsSelected(rowIndex))
				{
					selectedNodes.Add(nodeId);
				}

				// Only heights that differ from PreferredRowHeight are stored. Example: with a
				// preferred height of 20, a 35-pixel row stores 35 under its identifier, and a
				// 20-pixel row stores nothing.
				int h = table.GetRowHeight(node);
				if (h != PreferredRowHeight)
				{
					rowHeights[nodeId] = h;
				}
			}

			// Recurse for children
			int childCount = table.GetChildCount(node);
			for (int i = 0; i < childCount; i++)
			{
				Object child = table.GetChild(node, i);
				ComputeNodeInfos(child, collapsedNodes, selectedNodes, rowHeights);
			}
		}

		/// <summary>
		/// Save data related information in ViewState.
		/// </summary>
		internal void SaveDataRelatedViewState()
		{
			// Compute per node information
			ArrayList collapsedNodes = new ArrayList();
			// Results that come out empty remove their view-state keys instead of saving empty
			// values. LoadDataRelatedViewState then sees null and skips that step, and entries
			// from an earlier request do not linger.
			ArrayList selectedNodes = new ArrayList();
			Hashtable rowHeights = new Hashtable();
			ComputeNodeInfos(null, collapsedNodes, selectedNodes, rowHeights);

			if (collapsedNodes.Count != 0)
			{
				// ToArray with typeof(String) yields a String[], the exact type that
				// LoadDataRelatedViewState casts back to.
				ViewState["CollapsedNodes"] =
					(String[])collapsedNodes.ToArray(typeof(String));
			}
			else
			{
				ViewState.Remove("CollapsedNodes");
			}

			if (selectedNodes.Count != 0)
			{
				ViewState["SelectedNodes"] =
					(String[])selectedNodes.ToArray(typeof(String));
			}
			else
			{
				ViewState.Remove("SelectedNodes");
			}

			if (rowHeights.Count != 0)
			{
				// The Hashtable is stored as built, with string identifiers as keys and int
				// heights as values.
				ViewState["RowHeights"] = rowHeights;
			}
			else
			{
				ViewState.Remove("RowHeights");
			}

			// Compute and save identification of first visible and current rows
			if (RowCount > 0)
			{
				// The current and first rows are saved as node identifiers, not indices, because
				// indices shift once ExpandAll and the collapses are replayed on load. With no
				// rows both keys are removed.
				ViewState["CurrentRowID"] = GetIDFromValue(GetValueAt(CurrentRow));
				ViewState["FirstRowID"] = GetIDFromValue(GetValueAt(FirstVisibleRow));
			}
			else
			{
				ViewState.Remove("FirstRowID");
				ViewState.Remove("CurrentRowID");
			}
		}

		/// <summary>
		/// Load data related information from ViewState.
		/// </summary>
		internal void LoadDataRelatedViewState()
		{
			// The order matters: expand everything, apply heights, replay collapses, then map the
			// current row, first row and selection to indices that are now final.
			ILOG.Views.Gantt.Windows.Forms.GanttTable table = InnerControl.GanttTable;

			// Expand all nodes to prepare getting definitive indices
			ExpandAll();

			// Scan row height information to restore sizing of nodes
			Hashtable rowHeights = ViewState["RowHeights"] as Hashtable;
			// Heights are applied per node while the whole tree is expanded. Identifiers for which
			// GetValueFromID returns null are skipped.
			if (rowHeights != null)
			{
				foreach (DictionaryEntry info in rowHeights)
				{
					String nodeId = info.Key as String;
					Object nodeValue = GetValueFromID(nodeId);
					if (nodeValue != null)
					{
						table.SetRowHeight(nodeValue, (int)info.Value);
					}
				}
			}

			// Scan saved collapsed nodes to redo the tree state
			String[] collapsedNodeArray =
				(String[])ViewState["CollapsedNodes"];
			// Collapses are replayed by node. Identifiers that no longer resolve are ignored, and
			// those nodes stay expanded.
			if (collapsedNodeArray != null)
			{
				foreach (String nodeId in collapsedNodeArray)
				{
					Object nodeValue = GetValueFromID(nodeId);
					if (nodeValue != null)
					{
						table.CollapseRow(nodeValue);
					}
				}
			}
			// Restored after the collapses so IndexOfRow sees the final indices. A node that is
			// now hidden or gone gives null or -1, and CurrentRow keeps its value. FirstVisibleRow
			// below follows the same rule.
			String currentRowID = ViewState["CurrentRowID"] as String;
			if (currentRowID != null)
			{
				Object obj = GetValueFromID(currentRowID);
				if (obj != null)
				{
					int row = IndexOfRow(obj);
					if (row != -1)
					{
						CurrentRow = row;
					}
				}
			}
			String firstRowID = ViewState["FirstRowID"] as String;
			if (firstRowID != null)
			{
				Object obj = GetValueFromID(firstRowID);
				if (obj != null)
				{
					int row = IndexOfRow(obj);
					if (row != -1)
					{
						FirstVisibleRow = row;
					}
				}
			}

			// Scan saved selected nodes to redo the selection
			String[] selectedNodeArray =
				(String[])ViewState["SelectedNodes"];
			// Selection is cleared only when a saved list exists. Without one, the current
			// selection is left as it is. Each resolved node that has a row is selected again.
			if (selectedNodeArray != null)
			{
				ClearSelection();
				foreach (String nodeId in selectedNodeArray)
				{
					Object nodeValue = GetValueFromID(nodeId);
					if (nodeValue != null)
					{
						int row = IndexOfRow(nodeValue);
						if (row != -1)
						{
							SetSelected(row, true);
						}
					}
				}
			}
		}

		/// <summary>
		/// Save all the view state.
		/// </summary>
		protected override object SaveViewState()
		{
			// The data-related entries are written into ViewState before base.SaveViewState, so
			// they become part of the state the base saves.
			SaveDataRelatedViewState();
			return base.SaveViewState();
		}
		#endregion
	}
}
