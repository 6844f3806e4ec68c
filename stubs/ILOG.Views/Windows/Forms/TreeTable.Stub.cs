// Stand-in for the missing part of ILOG's TreeTable (ILOG.Views.Windows.Forms): the constructors,
// the private fields, flags and event keys, the row model (rows, heights, positions), the tree
// navigation over the TreeModelView and the IRowController/ISupportInitialize members that
// TreeTable.cs and the other TreeTable.*.cs pieces use and that no file declares. Written from
// those callers; the licence check of the other halves (PaintGrid, ValidateLicense) stays in force.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ILOG.Views.Internal.Collections;
using ILOG.Views.Internal.Drawing;

namespace ILOG.Views.Windows.Forms
{
  [LicenseProvider(typeof(ILOG.Views.ILOGWinFormsLicenseProvider))]
  public partial class TreeTable
  {
    /// <summary>What is at a point of the table (HitTest).</summary>
    public enum HitTestType
    {
      None,
      Cell,
      ColumnHeader,
      RowHeader,
      ColumnResize,
      RowResize
    }

    /// <summary>The result of HitTest: the kind of area, the row and the column.</summary>
    public sealed class HitTestInfo
    {
      internal HitTestType type = HitTestType.None;
      internal int row = -1;
      internal int column = -1;

      public HitTestType Type { get { return type; } }

      public int Row { get { return row; } }

      public int Column { get { return column; } }
    }

    #region Constructors and licence

    public TreeTable() : this(true)
    {
    }

    internal TreeTable(bool checkLicense)
    {
      SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint |
               ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
      _view = new TreeModelView(new DefaultTreeModel());
      _view.TreeModelChanged += new TreeModelChangeEventHandler(TreeChanged);
      _columns = new TableColumnCollection(this);
      _ownerDrawArgs = new DrawTableCellEventArgs();
      _tooltip = new ToolTip();
      InitColors();
      CreateScrollBars();
      if (checkLicense)
        ValidateLicense(typeof(TreeTable), this);
    }

    /// <summary>Asks the licence manager for the licence of the given type; refuses when there is none.</summary>
    internal void ValidateLicense(Type type, object instance)
    {
      _license = LicenseManager.Validate(type, instance);
    }

    internal License _license;

    #endregion

    #region Fields

    private const int MAX = int.MaxValue;

    private const ulong FlagVScrollBarVisible = 0x1;
    private const ulong FlagHScrollBarVisible = 0x2;
    private const ulong FlagScrollingHorizontally = 0x4;
    private const ulong FlagSettingVerticalScrollbarValues = 0x8;
    private const ulong FlagMovingColumn = 0x10;
    private const ulong FlagResizingColumn = 0x20;
    private const ulong FlagCanMoveColumn = 0x40;
    private const ulong FlagCanResizeColumn = 0x80;
    private const ulong FlagCanResizeRow = 0x100;

    private ulong _flags = FlagCanMoveColumn | FlagCanResizeColumn | FlagCanResizeRow;

    private static readonly object EventAlternatingBackColorChanged = new object();
    private static readonly object EventBackgroundColorChanged = new object();
    private static readonly object EventBorderStyleChanged = new object();
    private static readonly object EventCanMoveColumnsChanged = new object();
    private static readonly object EventCanResizeColumnsChanged = new object();
    private static readonly object EventCanResizeRowsChanged = new object();
    private static readonly object EventColumnHeaderHeightChanged = new object();
    private static readonly object EventColumnHeaderVisibleChanged = new object();
    private static readonly object EventCurrentCellChanged = new object();
    private static readonly object EventEditingValidated = new object();
    private static readonly object EventEndEdit = new object();
    private static readonly object EventFlatStyleChanged = new object();
    private static readonly object EventGridLineColorChanged = new object();
    private static readonly object EventGridLineStyleChanged = new object();
    private static readonly object EventGroupBackColorChanged = new object();
    private static readonly object EventHeaderBackColorChanged = new object();
    private static readonly object EventHeaderFontChanged = new object();
    private static readonly object EventHeaderForeColorChanged = new object();
    private static readonly object EventMultiSelectChanged = new object();
    private static readonly object EventOwnerDrawChanged = new object();
    private static readonly object EventPreferredColumnWidthChanged = new object();
    private static readonly object EventPreferredRowHeightChanged = new object();
    private static readonly object EventReadOnlyChanged = new object();
    private static readonly object EventRowHeaderWidthChanged = new object();
    private static readonly object EventRowHeadersVisibleChanged = new object();
    private static readonly object EventScrollbarVisibilityChanged = new object();
    private static readonly object EventSelectionBackColorChanged = new object();
    private static readonly object EventSelectionForeColorChanged = new object();
    private static readonly object EventTreeModelChanged = new object();
    internal static readonly object EventBeginEdit = new object();
    internal static readonly object EventEditingNavigationChanged = new object();
    internal static readonly object EventQueryNewRow = new object();

    private TreeModelView _view;
    private TableColumnCollection _columns;
    private bool _columnsModified;

    // The rows shown, in order: TableRow objects, with an index by value.
    private ArrayList _rows = new ArrayList();
    private Hashtable _rowsByValue = new Hashtable();
    private Hashtable _tableRowsCache = new Hashtable();
    private HashSet _expandedCollapsedRows = new HashSet();
    private bool _hideExpandedParents;
    private bool _autoExpand;

    private HashSet _selectedRows = new HashSet();
    private int _minSelectedIndex = MAX;
    private int _maxSelectedIndex = -1;
    private int _firstAdjustedIndex = MAX;
    private int _lastAdjustedIndex = -1;
    private int _firstChangedIndex = MAX;
    private int _lastChangedIndex = -1;
    private bool _selectionAdjusting;
    private int _selectionAnchor = -1;

    private int _currentRow;
    private int _currentCol;
    private bool _firstVisibleRowAdjusting;
    private bool _oldAdjusting;

    private InternalVScrollBar _vScrollBar;
    private InternalHScrollBar _hScrollBar;
    private ScrollBarVisibility _vScrollBarVisibility = ScrollBarVisibility.AsNeeded;
    private ScrollBarVisibility _hScrollBarVisibility = ScrollBarVisibility.AsNeeded;
    private int _horizontalOffset;
    private int _verticalOffset;

    private Color _alternatingBackColor;
    private Color _backgroundColor;
    private Color _groupBackColor;
    private Color _gridLineColor;
    private Color _selectionBackColor;
    private Color _selectionForeColor;
    private Color _headerBackColor;
    private Color _headerForeColor;
    private Font _headerFont;
    private BorderStyle _borderStyle = BorderStyle.Fixed3D;
    private GridLineStyle _gridLineStyle = GridLineStyle.Solid;
    private FlatStyle _flatStyle = FlatStyle.Standard;
    private bool _ownerDraw;
    private DrawTableCellEventArgs _ownerDrawArgs;

    private bool _columnHeaderVisible = true;
    private int _columnHeaderHeight = -1;
    private bool _rowHeaderVisible = true;
    private int _rowHeaderWidth = 35;
    private int _preferredRowHeight = -1;
    private int _preferredColumnWidth = 75;
    private int _fontHeight = -1;

    private int _movedColumn = -1;
    private int _movedColumnPos;
    private int _initialMoveColumnPos;
    private int _destinationColumnIndex = -1;
    private int _resizedColumn = -1;
    private int _resizeColumnPos;
    private Point _lastMouseDown;

    private ITreeTableCellEditor _cellEditor;
    private ITreeTableCellEditor _defaultEditor;
    private ITreeTableCellEditor _defaultTimeSpanEditor;
    private Control _editorComp;
    private int _editingRow = -1;
    private int _editingColumn = -1;
    private bool _editingNavigation = true;
    private bool _settingValueWithEditor;
    private EditTreeTimer _editTimer;

    private ToolTip _tooltip;
    private TooltipInfo _tooltipObject = new TooltipInfo();
    private PrintingContext _printingContext;
    private int _updating;
    private int _initializing;

    private DrawTableCellEventHandler _drawTableCell;
    private TableSelectionChangedEventHandler _selectionChanged;
    private RowControllerChangeEventHandler _rowControllerChanged;
    private UnhandledExceptionEventHandler ak;

    /// <summary>The area whose tooltip is shown; a width of -1 means none.</summary>
    private sealed class TooltipInfo
    {
      public int Row = -1;
      public int Column = -1;
      public int Width = -1;
    }

    /// <summary>Starts editing a cell once the double-click interval has passed.</summary>
    private sealed class EditTreeTimer : Timer
    {
      private readonly TreeTable _table;
      private readonly int _row;
      private readonly int _column;

      public EditTreeTimer(TreeTable table, int row, int column)
      {
        _table = table;
        _row = row;
        _column = column;
      }

      protected override void OnTick(EventArgs e)
      {
        Stop();
        base.OnTick(e);
        _table.EditCell(_row, _column);
      }
    }

    #endregion

    #region Events and initialisation

    /// <summary>Occurs when the rows, the scroll position, the current row or the selection change.</summary>
    public event RowControllerChangeEventHandler RowControllerChanged
    {
      add { _rowControllerChanged += value; }
      remove { _rowControllerChanged -= value; }
    }

    public void BeginInit()
    {
      _initializing++;
    }

    public void EndInit()
    {
      if (_initializing > 0)
        _initializing--;
      if (_initializing == 0)
      {
        UpdateScroll();
        InternalInvalidate();
      }
    }

    internal bool IsInitializing()
    {
      return _initializing > 0;
    }

    #endregion

    #region Tree navigation

    /// <summary>Whether nodes are shown expanded until they are collapsed.</summary>
    [DefaultValue(false), Category("Behavior"), Description("Indicates whether the rows are expanded by default.")]
    public bool AutoExpand
    {
      get { return _autoExpand; }
      set
      {
        if (_autoExpand != value)
        {
          _autoExpand = value;
          RefreshFromModel();
        }
      }
    }

    public object GetParent(object node)
    {
      return _view.GetParent(node);
    }

    public object GetChild(object node, int index)
    {
      return _view.GetChild(node, index);
    }

    public int GetChildCount(object node)
    {
      return _view.GetChildCount(node);
    }

    public bool IsLeaf(object node)
    {
      return node != null && _view.IsLeaf(node);
    }

    public bool IsLeaf(int row)
    {
      return IsLeaf(GetValueAt(row));
    }

    /// <summary>Whether the node shows its children; the tree's root (null) always does.
    /// _expandedCollapsedRows holds the nodes whose state differs from AutoExpand.</summary>
    public bool IsRowExpanded(object node)
    {
      if (node == null)
        return true;
      return AutoExpand != _expandedCollapsedRows.Contains(node);
    }

    public bool IsRowExpanded(int row)
    {
      return IsRowExpanded(GetValueAt(row));
    }

    /// <summary>Whether the node has a row; the root (null) counts as shown.</summary>
    public bool IsRowVisible(object node)
    {
      return node == null || IndexOfRow(node) != -1;
    }

    /// <summary>The rows shown below node, in display order.</summary>
    private IList GetVisibleRows(object node)
    {
      ArrayList list = new ArrayList();
      ComputeVisibleRows(node, list);
      return list;
    }

    /// <summary>The last row shown below node, or null when it shows none.</summary>
    private object GetLastDescendant(object node)
    {
      if (!IsRowExpanded(node))
        return null;
      int count = GetChildCount(node);
      if (count == 0)
        return null;
      object last = GetChild(node, count - 1);
      object below = GetLastDescendant(last);
      return below ?? last;
    }

    /// <summary>The first row that node's subtree shows: node itself unless it is an expanded
    /// parent hidden by _hideExpandedParents.</summary>
    private object GetFirstShown(object node)
    {
      while (_hideExpandedParents && node != null && !_view.IsLeaf(node) && IsRowExpanded(node)
             && GetChildCount(node) > 0)
        node = GetChild(node, 0);
      return node;
    }

    /// <summary>The row shown after node and its subtree, or null at the end.</summary>
    private object GetNextVisible(object node)
    {
      for (object n = node; n != null; n = _view.GetParent(n))
      {
        object sibling = TreeModelUtil.GetSibling(_view, n);
        if (sibling != null)
          return GetFirstShown(sibling);
        if (_hideExpandedParents)
          continue;
      }
      return null;
    }

    /// <summary>The row shown before node, or null at the start.</summary>
    private object GetPreviousVisible(object node)
    {
      object previous = TreeModelUtil.GetUpSibling(_view, node);
      if (previous != null)
      {
        object below = GetLastDescendant(previous);
        return below ?? previous;
      }
      object parent = _view.GetParent(node);
      if (parent == null)
        return null;
      return _hideExpandedParents ? GetPreviousVisible(parent) : parent;
    }

    /// <summary>Expands node and all its descendants.</summary>
    public void ExpandAll(object node)
    {
      SetExpandedDeep(node, true);
      RefreshNode(null);
    }

    private void SetExpandedDeep(object node, bool expanded)
    {
      if (node != null && !_view.IsLeaf(node))
      {
        if (expanded == AutoExpand)
          _expandedCollapsedRows.Remove(node);
        else
          _expandedCollapsedRows.Add(node);
      }
      int count = GetChildCount(node);
      for (int i = 0; i < count; i++)
        SetExpandedDeep(GetChild(node, i), expanded);
    }

    /// <summary>Expands or collapses the node of a row.</summary>
    private void SetRowExpanded(int row, bool expanded)
    {
      object node = GetValueAt(row);
      if (IsLeaf(node) || IsRowExpanded(node) == expanded)
        return;
      StopEditing();
      if (expanded)
      {
        if (AutoExpand)
          _expandedCollapsedRows.Remove(node);
        else
          _expandedCollapsedRows.Add(node);
        IList children = GetVisibleRows(node);
        InsertRows(row + 1, children, true);
      }
      else
      {
        object next = GetNextVisible(node);
        int end = (next == null) ? RowCount - 1 : IndexOfRow(next) - 1;
        if (AutoExpand)
          _expandedCollapsedRows.Add(node);
        else
          _expandedCollapsedRows.Remove(node);
        if (end > row)
          RemoveRows(row + 1, end - row, true);
      }
      InvalidateRow(row);
    }

    /// <summary>Moves a node under newParent at index: in the view when it has an order of its
    /// own, otherwise in a DefaultTreeModel.</summary>
    protected virtual void MoveNode(object node, object newParent, int index)
    {
      if (_view.NeedsMapping)
      {
        _view.MoveNode(node, index);
        return;
      }
      DefaultTreeModel model = TreeModel as DefaultTreeModel;
      if (model == null)
        throw new NotSupportedException("The tree model cannot move nodes.");
      model.Remove(_view.GetParent(node), node);
      model.Insert(newParent, node, index);
    }

    public int GetIndexOfChild(object parent, object child)
    {
      return _view.GetIndexOfChild(parent, child);
    }

    private static readonly object EventNodeStateChanging = new object();
    private static readonly object EventNodeStateChanged = new object();

    /// <summary>Occurs before a node is expanded or collapsed; the change can be cancelled.</summary>
    [Category("Behavior"), Description("Occurs when a node is being expanded or collapsed.")]
    public event NodeStateChangeEventHandler NodeStateChanging
    {
      add { Events.AddHandler(EventNodeStateChanging, value); }
      remove { Events.RemoveHandler(EventNodeStateChanging, value); }
    }

    /// <summary>Occurs after a node has been expanded or collapsed.</summary>
    [Category("Behavior"), Description("Occurs when a node has been expanded or collapsed.")]
    public event NodeStateChangeEventHandler NodeStateChanged
    {
      add { Events.AddHandler(EventNodeStateChanged, value); }
      remove { Events.RemoveHandler(EventNodeStateChanged, value); }
    }

    protected virtual void OnNodeStateChanging(NodeStateChangeEventArgs e)
    {
      NodeStateChangeEventHandler handler = Events[EventNodeStateChanging] as NodeStateChangeEventHandler;
      if (handler != null)
        handler(this, e);
    }

    protected virtual void OnNodeStateChanged(NodeStateChangeEventArgs e)
    {
      NodeStateChangeEventHandler handler = Events[EventNodeStateChanged] as NodeStateChangeEventHandler;
      if (handler != null)
        handler(this, e);
    }

    /// <summary>Expands or collapses a node, shown or not; handlers of NodeStateChanging may refuse.</summary>
    private void SetNodeExpanded(object node, bool expanded)
    {
      if (node == null || _view.IsLeaf(node) || IsRowExpanded(node) == expanded)
        return;
      NodeStateChangeEventArgs e = new NodeStateChangeEventArgs(node, expanded);
      OnNodeStateChanging(e);
      if (e.Cancel)
        return;
      int row = IndexOfRow(node);
      if (row != -1)
        SetRowExpanded(row, expanded);
      else if (expanded == AutoExpand)
        _expandedCollapsedRows.Remove(node);
      else
        _expandedCollapsedRows.Add(node);
      OnNodeStateChanged(new NodeStateChangeEventArgs(node, expanded));
    }

    public void ExpandRow(object node)
    {
      SetNodeExpanded(node, true);
    }

    public void CollapseRow(object node)
    {
      SetNodeExpanded(node, false);
    }

    public void ExpandRow(int row)
    {
      SetNodeExpanded(GetValueAt(row), true);
    }

    public void CollapseRow(int row)
    {
      SetNodeExpanded(GetValueAt(row), false);
    }

    /// <summary>Expands every node.</summary>
    public void ExpandAll()
    {
      ExpandAll(null);
    }

    /// <summary>Collapses every node.</summary>
    public void CollapseAll()
    {
      CollapseAll(null);
    }

    /// <summary>Collapses node and all its descendants.</summary>
    public void CollapseAll(object node)
    {
      SetExpandedDeep(node, false);
      RefreshNode(null);
    }

    /// <summary>Shows the nodes down to the given outline level (the roots are level 0): the
    /// nodes above it are expanded, those at it and below are collapsed.</summary>
    public void ShowOutlineLevel(int level)
    {
      SetOutlineLevel(null, 0, level);
      RefreshNode(null);
    }

    private void SetOutlineLevel(object node, int depth, int level)
    {
      int count = GetChildCount(node);
      for (int i = 0; i < count; i++)
      {
        object child = GetChild(node, i);
        if (!_view.IsLeaf(child))
        {
          if ((depth < level) == AutoExpand)
            _expandedCollapsedRows.Remove(child);
          else
            _expandedCollapsedRows.Add(child);
        }
        SetOutlineLevel(child, depth + 1, level);
      }
    }

    /// <summary>The height of a node's row, shown or not.</summary>
    public int GetRowHeight(object node)
    {
      int row = IndexOfRow(node);
      if (row != -1)
        return GetRowHeight(row);
      TableRow cached = node == null ? null : _tableRowsCache[node] as TableRow;
      return cached != null ? cached.height : PreferredRowHeight;
    }

    /// <summary>Sets the height of a node's row, shown or not.</summary>
    public void SetRowHeight(object node, int height)
    {
      int row = IndexOfRow(node);
      if (row != -1)
      {
        SetRowHeight(row, height);
        return;
      }
      if (height < 0)
        throw new ArgumentOutOfRangeException("height");
      TableRow cached = _tableRowsCache[node] as TableRow;
      if (cached == null)
        _tableRowsCache[node] = new TableRow(node, height);
      else
        cached.height = height;
    }

    /// <summary>Scrolls the rows up by one.</summary>
    public void ScrollUp()
    {
      if (RowCount > 0)
        FirstVisibleRow = Math.Max(0, FirstVisibleRow - 1);
    }

    /// <summary>Scrolls the rows down by one.</summary>
    public void ScrollDown()
    {
      if (RowCount > 0)
        FirstVisibleRow = Math.Min(RowCount - 1, FirstVisibleRow + 1);
    }

    /// <summary>Scrolls the rows up by the rows that the table shows.</summary>
    public void PageUp()
    {
      if (RowCount > 0)
        VerticalScrollTo(Math.Max(0, VerticalOffset - CellsRectangle.Height));
    }

    /// <summary>Scrolls the rows down by the rows that the table shows.</summary>
    public void PageDown()
    {
      if (RowCount > 0)
        VerticalScrollTo(VerticalOffset + CellsRectangle.Height);
    }

    public void ToggleExpandRow(int row)
    {
      SetNodeExpanded(GetValueAt(row), !IsRowExpanded(row));
    }

    #endregion

    #region Row model

    public int RowCount
    {
      get { return _rows.Count; }
    }

    private TableRow GetRow(int rowIndex)
    {
      return (TableRow)_rows[rowIndex];
    }

    public object GetValueAt(int row)
    {
      if (row < 0 || row >= _rows.Count)
        throw new IndexOutOfRangeException("row must be between 0 and RowCount-1");
      return GetRow(row).value;
    }

    public int IndexOfRow(object value)
    {
      if (value == null)
        return -1;
      TableRow row = _rowsByValue[value] as TableRow;
      return row == null ? -1 : row.index;
    }

    /// <summary>The row of a value: the cached one when useCache is set and it exists.</summary>
    private TableRow MakeRow(object value, bool useCache)
    {
      TableRow row = useCache ? _tableRowsCache[value] as TableRow : null;
      if (row != null)
        _tableRowsCache.Remove(value);
      else
        row = new TableRow(value, PreferredRowHeight);
      return row;
    }

    /// <summary>Replaces all rows with the given values.</summary>
    private void SetRows(IList values, bool useCache)
    {
      StopEditing();
      _rows.Clear();
      _rowsByValue.Clear();
      _selectedRows.Clear();
      _minSelectedIndex = MAX;
      _maxSelectedIndex = -1;
      foreach (object value in values)
      {
        TableRow row = MakeRow(value, useCache);
        _rows.Add(row);
        if (value != null)
          _rowsByValue[value] = row;
      }
      RecomputeRowIndexesAndPositions(0);
      if (_currentRow >= _rows.Count)
        _currentRow = Math.Max(0, _rows.Count - 1);
      OnRowControllerChanged(new RowControllerChangeEventArgs());
      UpdateScroll();
      InternalInvalidate();
    }

    /// <summary>Inserts rows for the given values at index.</summary>
    private void InsertRows(int index, IList values, bool useCache)
    {
      if (values.Count == 0)
        return;
      ArrayList rows = new ArrayList(values.Count);
      foreach (object value in values)
      {
        TableRow row = MakeRow(value, useCache);
        rows.Add(row);
        if (value != null)
          _rowsByValue[value] = row;
      }
      _rows.InsertRange(index, rows);
      RecomputeRowIndexesAndPositions(index);
      if (_rows.Count > values.Count && _currentRow >= index)
        _currentRow += values.Count;
      UpdateSelectedBounds();
      OnRowControllerChanged(new RowControllerChangeEventArgs(RowControllerAction.Add, index, values.Count));
      UpdateScroll();
      InternalInvalidate();
    }

    /// <summary>Removes count rows from index; with useCache their rows are kept for later.</summary>
    private void RemoveRows(int index, int count, bool useCache)
    {
      if (count <= 0)
        return;
      StopEditing();
      for (int i = index; i < index + count; i++)
      {
        TableRow row = GetRow(i);
        _selectedRows.Remove(row);
        if (row.value != null)
        {
          _rowsByValue.Remove(row.value);
          if (useCache)
            _tableRowsCache[row.value] = row;
        }
      }
      _rows.RemoveRange(index, count);
      RecomputeRowIndexesAndPositions(index);
      if (_currentRow >= index + count)
        _currentRow -= count;
      else if (_currentRow >= index)
        _currentRow = Math.Max(0, Math.Min(index, _rows.Count - 1));
      UpdateSelectedBounds();
      OnRowControllerChanged(new RowControllerChangeEventArgs(RowControllerAction.Delete, index, count));
      UpdateScroll();
      InternalInvalidate();
    }

    private void UpdateSelectedBounds()
    {
      _minSelectedIndex = MAX;
      _maxSelectedIndex = -1;
      foreach (TableRow row in _selectedRows)
      {
        _minSelectedIndex = Math.Min(_minSelectedIndex, row.index);
        _maxSelectedIndex = Math.Max(_maxSelectedIndex, row.index);
      }
    }

    /// <summary>Renumbers the rows from index and recomputes their top positions.</summary>
    private void RecomputeRowIndexesAndPositions(int index)
    {
      int position = 0;
      if (index > 0 && index <= _rows.Count)
      {
        TableRow previous = GetRow(index - 1);
        position = previous.position + previous.height;
      }
      for (int i = Math.Max(0, index); i < _rows.Count; i++)
      {
        TableRow row = GetRow(i);
        row.index = i;
        row.position = position;
        position += row.height;
      }
    }

    /// <summary>The top of a row, counted from the top of the first row.</summary>
    private int PositionFromRowIndex(int rowIndex)
    {
      if (rowIndex < 0 || _rows.Count == 0)
        return 0;
      if (rowIndex >= _rows.Count)
      {
        TableRow last = GetRow(_rows.Count - 1);
        return last.position + last.height;
      }
      return GetRow(rowIndex).position;
    }

    /// <summary>The row at a position counted from the top of the first row: -1 above the
    /// first row, RowCount below the last.</summary>
    private int RowIndexFromPosition(int position)
    {
      if (position < 0)
        return -1;
      int low = 0, high = _rows.Count - 1;
      while (low <= high)
      {
        int mid = (low + high) / 2;
        TableRow row = GetRow(mid);
        if (position < row.position)
          high = mid - 1;
        else if (position >= row.position + row.height)
          low = mid + 1;
        else
          return mid;
      }
      return low;
    }

    /// <summary>The top of a row relative to the top of the rows area as it is scrolled.</summary>
    public int GetRowPosition(int row)
    {
      return PositionFromRowIndex(row) - VerticalOffset;
    }

    public int GetRowHeight(int row)
    {
      return GetRow(row).height;
    }

    private void InternalSetRowHeight(int row, int height)
    {
      GetRow(row).height = height;
    }

    public void SetRowHeight(int row, int height)
    {
      if (height < 0)
        throw new ArgumentOutOfRangeException("height");
      if (GetRowHeight(row) == height)
        return;
      InternalSetRowHeight(row, height);
      RecomputeRowIndexesAndPositions(row);
      OnRowControllerChanged(new RowControllerChangeEventArgs(row, height));
      UpdateScroll();
      InternalInvalidate();
    }

    public void SetRowHeights(int height)
    {
      if (height < 0)
        throw new ArgumentOutOfRangeException("height");
      for (int i = 0; i < _rows.Count; i++)
        InternalSetRowHeight(i, height);
      foreach (TableRow row in _tableRowsCache.Values)
        row.height = height;
      RecomputeRowIndexesAndPositions(0);
      OnRowControllerChanged(new RowControllerChangeEventArgs());
      UpdateScroll();
      InternalInvalidate();
    }

    #endregion

    #region Scrolling and current row

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int FirstVisibleRow
    {
      get { return Math.Max(0, Math.Min(RowIndexFromPosition(VerticalOffset), RowCount - 1)); }
      set { VerticalScrollTo(PositionFromRowIndex(value)); }
    }

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool FirstVisibleRowAdjusting
    {
      get { return _firstVisibleRowAdjusting; }
      set { _firstVisibleRowAdjusting = value; }
    }

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int CurrentRow
    {
      get { return _currentRow; }
      set
      {
        if (_currentRow != value)
        {
          SetCurrentCell(value, _currentCol);
          OnRowControllerChanged(new RowControllerChangeEventArgs(RowControllerAction.CurrentRow, value));
        }
      }
    }

    /// <summary>A click on the table's image (web pages) at pt, in the table's coordinates: on a
    /// scroll bar it scrolls, on a tree button it expands or collapses the row, on a cell it makes
    /// the cell current and selects its row.</summary>
    internal void OnImageClick(Point pt)
    {
      ScrollBar bar = null;
      if (_vScrollBar != null && GetFlag(FlagVScrollBarVisible) && _vScrollBar.Bounds.Contains(pt))
        bar = _vScrollBar;
      else if (_hScrollBar != null && GetFlag(FlagHScrollBarVisible) && _hScrollBar.Bounds.Contains(pt))
        bar = _hScrollBar;
      if (bar != null)
      {
        using (ScrollBarWrapper w = new ScrollBarWrapper(bar))
        {
          pt.Offset(-bar.Left, -bar.Top);
          w.OnClick(pt);
        }
        return;
      }
      HitTestInfo hti = HitTest(pt);
      if (hti.Type != HitTestType.Cell)
        return;
      TreeColumn treeColumn = Columns[hti.Column] as TreeColumn;
      if (treeColumn != null &&
          treeColumn.HitTestExpandButton(pt, hti.Row, GetCellBounds(hti.Row, hti.Column), IsRightToLeft()))
      {
        treeColumn.OnExpandButtonClicked(hti.Row);
        return;
      }
      SetCurrentCell(hti.Row, hti.Column);
      SetSelectionInterval(hti.Row, hti.Row);
    }

    /// <summary>Whether the selection anchor names a row.</summary>
    private bool ValidSelectionAnchor()
    {
      return _selectionAnchor >= 0 && _selectionAnchor < RowCount;
    }

    /// <summary>Draws the reversible line that follows a column being resized.</summary>
    private void ColumnResizeDrawLine()
    {
      Rectangle r = RectangleToScreen(ClientRectangle);
      Point top = PointToScreen(new Point(_resizeColumnPos, 0));
      ControlPaint.DrawReversibleLine(new Point(top.X, r.Top), new Point(top.X, r.Bottom), BackColor);
    }

    #endregion
  }
}
