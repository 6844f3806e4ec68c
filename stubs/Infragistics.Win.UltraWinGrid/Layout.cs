// Stand-in for Infragistics' UltraWinGrid: the layout (bands, columns, headers and the override settings),
// written from the program's callers. Settings keep their values; the grid reads them when it lays out,
// paints, sorts and filters its rows.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>Stand-in: settings that a band or the whole layout overrides; unset values fall back to the layout's.</summary>
	public class UltraGridOverride
	{
		private AppearanceBase cellAppearance, headerAppearance, rowAppearance, selectedRowAppearance, rowSelectorAppearance,
			activeCellAppearance, activeRowAppearance, templateAddRowAppearance, groupByRowAppearance, cardAreaAppearance;

		private static AppearanceBase Lazy(ref AppearanceBase a) { return a ?? (a = new Appearance()); }

		public AppearanceBase CellAppearance { get { return Lazy(ref this.cellAppearance); } set { this.cellAppearance = value; } }
		public AppearanceBase HeaderAppearance { get { return Lazy(ref this.headerAppearance); } set { this.headerAppearance = value; } }
		public AppearanceBase RowAppearance { get { return Lazy(ref this.rowAppearance); } set { this.rowAppearance = value; } }
		public AppearanceBase SelectedRowAppearance { get { return Lazy(ref this.selectedRowAppearance); } set { this.selectedRowAppearance = value; } }
		public AppearanceBase RowSelectorAppearance { get { return Lazy(ref this.rowSelectorAppearance); } set { this.rowSelectorAppearance = value; } }
		public AppearanceBase ActiveCellAppearance { get { return Lazy(ref this.activeCellAppearance); } set { this.activeCellAppearance = value; } }
		public AppearanceBase ActiveRowAppearance { get { return Lazy(ref this.activeRowAppearance); } set { this.activeRowAppearance = value; } }
		public AppearanceBase TemplateAddRowAppearance { get { return Lazy(ref this.templateAddRowAppearance); } set { this.templateAddRowAppearance = value; } }
		public AppearanceBase GroupByRowAppearance { get { return Lazy(ref this.groupByRowAppearance); } set { this.groupByRowAppearance = value; } }
		public AppearanceBase CardAreaAppearance { get { return Lazy(ref this.cardAreaAppearance); } set { this.cardAreaAppearance = value; } }

		internal bool HasCellAppearance { get { return this.cellAppearance != null; } }
		internal bool HasHeaderAppearance { get { return this.headerAppearance != null; } }
		internal bool HasRowAppearance { get { return this.rowAppearance != null; } }
		internal bool HasSelectedRowAppearance { get { return this.selectedRowAppearance != null; } }
		internal bool HasRowSelectorAppearance { get { return this.rowSelectorAppearance != null; } }
		internal bool HasActiveCellAppearance { get { return this.activeCellAppearance != null; } }
		internal bool HasActiveRowAppearance { get { return this.activeRowAppearance != null; } }

		public RowSizing RowSizing { get; set; }
		public int MinRowHeight { get; set; }
		public int DefaultRowHeight { get; set; }
		public DefaultableBoolean RowSelectors { get; set; }
		public RowSelectorHeaderStyle RowSelectorHeaderStyle { get; set; }
		public int RowSelectorWidth { get; set; }
		public MergedCellStyle MergedCellStyle { get; set; }
		public HeaderStyle HeaderStyle { get; set; }
		public UIElementBorderStyle BorderStyleHeader { get; set; }
		public UIElementBorderStyle BorderStyleCell { get; set; }
		public UIElementBorderStyle BorderStyleRow { get; set; }
		public HeaderClickAction HeaderClickAction { get; set; }
		public FilterUIType FilterUIType { get; set; }
		public DefaultableBoolean AllowRowFiltering { get; set; }
		public DefaultableBoolean AllowGroupBy { get; set; }
		public DefaultableBoolean AllowDelete { get; set; }
		public DefaultableBoolean CellMultiLine { get; set; }
		public AllowColMoving AllowColMoving { get; set; }
		public AllowColSizing AllowColSizing { get; set; }
		public AllowColSwapping AllowColSwapping { get; set; }
		public TipStyle TipStyleCell { get; set; }
		public CellClickAction CellClickAction { get; set; }
		public ColumnAutoSizeMode ColumnAutoSizeMode { get; set; }
		public int CellPadding { get; set; } = -1;
		public SelectType SelectTypeRow { get; set; }
		public SelectType SelectTypeCell { get; set; }
		public SelectType SelectTypeCol { get; set; }
	}

	/// <summary>Stand-in: the grid's layout: its bands, default settings, appearance and the bands set up before binding.</summary>
	public class UltraGridLayout
	{
		private UltraGrid grid;
		private BandsCollection bands;
		private BandsCollection bandsSerializer;
		private UltraGridOverride overrideSettings = new UltraGridOverride();
		private AppearanceBase appearance = new Appearance();
		private GroupByBox groupByBox = new GroupByBox();

		internal UltraGridLayout(UltraGrid grid)
		{
			this.grid = grid;
			this.bands = new BandsCollection(this);
			this.bandsSerializer = new BandsCollection(this);
		}

		public UltraGrid Grid { get { return this.grid; } }

		/// <summary>The bands that binding made (band 0 holds the rows of the data source).</summary>
		public BandsCollection Bands { get { return this.bands; } }

		/// <summary>Bands set up before binding; binding takes their columns and settings.</summary>
		public BandsCollection BandsSerializer { get { return this.bandsSerializer; } }

		public UltraGridOverride Override { get { return this.overrideSettings; } set { this.overrideSettings = value ?? new UltraGridOverride(); } }
		public AppearanceBase Appearance { get { return this.appearance; } set { this.appearance = value ?? new Appearance(); } }
		public GroupByBox GroupByBox { get { return this.groupByBox; } }
		public UIElementBorderStyle BorderStyle { get; set; }
		public AutoFitStyle AutoFitStyle { get; set; }
		public Scrollbars Scrollbars { get; set; }
		public ScrollStyle ScrollStyle { get; set; }
		public ScrollBounds ScrollBounds { get; set; }
		public DefaultableBoolean ColumnChooserEnabled { get; set; }
		public DefaultableBoolean CaptionVisible { get; set; }
		public int MaxRowScrollRegions { get; set; }
		public int MaxColScrollRegions { get; set; }

		/// <summary>The rows of band 0.</summary>
		public RowsCollection Rows { get { return this.grid.Rows; } }

		/// <summary>The grid's root element.</summary>
		public UltraGridUIElement UIElement { get { return this.grid.MainUIElement; } }

		internal UltraGridBand Band0 { get { return this.bands.Count > 0 ? this.bands[0] : null; } }
	}

	/// <summary>Stand-in: the group-by box above the grid (never shown by this grid).</summary>
	public class GroupByBox
	{
		public bool Hidden { get; set; } = true;
		public string Prompt { get; set; }
		public AppearanceBase Appearance { get; set; } = new Appearance();
		public AppearanceBase PromptAppearance { get; set; } = new Appearance();
		public AppearanceBase BandLabelAppearance { get; set; } = new Appearance();
		public UIElementBorderStyle BorderStyle { get; set; }
	}

	/// <summary>Stand-in: the bands of a layout.</summary>
	public class BandsCollection : IEnumerable
	{
		private UltraGridLayout layout;
		private ArrayList list = new ArrayList();

		internal BandsCollection(UltraGridLayout layout) { this.layout = layout; }

		public int Count { get { return this.list.Count; } }
		public UltraGridBand this[int index] { get { return (UltraGridBand)this.list[index]; } }

		public UltraGridBand this[string key]
		{
			get
			{
				foreach (UltraGridBand b in this.list)
					if (string.Equals(b.Key, key, StringComparison.OrdinalIgnoreCase))
						return b;
				return null;
			}
		}

		public int Add(UltraGridBand band)
		{
			band.Layout = this.layout;
			return this.list.Add(band);
		}

		public bool Exists(string key) { return this[key] != null; }
		public void Clear() { this.list.Clear(); }
		internal void Remove(UltraGridBand band) { this.list.Remove(band); }
		public IEnumerator GetEnumerator() { return this.list.GetEnumerator(); }
	}

	/// <summary>Stand-in: a band: the columns that describe its rows, its sort columns and its filters.</summary>
	public class UltraGridBand
	{
		private string key;
		private ColumnsCollection columns;
		private SortedColumnsCollection sortedColumns;
		private ColumnFiltersCollection columnFilters;
		private UltraGridOverride overrideSettings = new UltraGridOverride();
		private BandHeader header;

		public UltraGridBand(string key, int index)
		{
			this.key = key;
			this.columns = new ColumnsCollection(this);
			this.sortedColumns = new SortedColumnsCollection(this);
			this.columnFilters = new ColumnFiltersCollection(this);
			this.header = new BandHeader(this);
		}

		public string Key { get { return this.key; } set { this.key = value; } }
		public int Index { get { return this.Layout == null ? -1 : IndexIn(this.Layout.Bands); } }
		public UltraGridLayout Layout { get; internal set; }
		public ColumnsCollection Columns { get { return this.columns; } }
		public SortedColumnsCollection SortedColumns { get { return this.sortedColumns; } }
		public ColumnFiltersCollection ColumnFilters { get { return this.columnFilters; } }
		public UltraGridOverride Override { get { return this.overrideSettings; } set { this.overrideSettings = value ?? new UltraGridOverride(); } }
		public BandHeader Header { get { return this.header; } }

		/// <summary>The rows of the band (band 0's are the grid's rows).</summary>
		internal RowsCollection Rows { get { return this.rows ?? (this.rows = new RowsCollection(this)); } }
		private RowsCollection rows;
		public int ColHeaderLines { get; set; } = 1;
		public bool Hidden { get; set; }
		public bool ColHeadersVisible { get; set; } = true;
		public int Indentation { get; set; }

		internal UltraGrid Grid { get { return this.Layout == null ? null : this.Layout.Grid; } }

		/// <summary>Re-sorts and re-filters the grid's rows after the band's sort or filters changed.</summary>
		internal void OnSortChanged()
		{
			UltraGrid grid = this.Grid;
			if (grid != null && grid.DisplayLayout.Band0 == this)
				grid.ApplySortAndFilter();
		}

		private int IndexIn(BandsCollection bands)
		{
			for (int i = 0; i < bands.Count; i++)
				if (bands[i] == this)
					return i;
			return -1;
		}

		/// <summary>The visible columns in their visible order.</summary>
		internal ArrayList OrderedVisibleColumns()
		{
			ArrayList result = new ArrayList();
			foreach (UltraGridColumn c in this.columns)
				if (!c.Hidden)
					result.Add(c);
			result.Sort(new VisiblePositionComparer());
			return result;
		}

		/// <summary>The row height that the band's (or layout's) settings give, for the given font height.</summary>
		internal int ResolveDefaultRowHeight(int fontHeight)
		{
			int h = this.overrideSettings.DefaultRowHeight;
			UltraGridOverride lo = this.Layout == null ? null : this.Layout.Override;
			if (h <= 0 && lo != null)
				h = lo.DefaultRowHeight;
			if (h <= 0)
				h = fontHeight + 6;
			int min = Math.Max(this.overrideSettings.MinRowHeight, lo == null ? 0 : lo.MinRowHeight);
			return Math.Max(h, min);
		}

		internal sealed class VisiblePositionComparer : IComparer
		{
			public int Compare(object x, object y)
			{
				UltraGridColumn a = (UltraGridColumn)x, b = (UltraGridColumn)y;
				int c = a.Header.VisiblePosition.CompareTo(b.Header.VisiblePosition);
				return c != 0 ? c : a.Index.CompareTo(b.Index);
			}
		}
	}

	/// <summary>Stand-in: the columns of a band.</summary>
	public class ColumnsCollection : IEnumerable
	{
		private UltraGridBand band;
		private ArrayList list = new ArrayList();

		internal ColumnsCollection(UltraGridBand band) { this.band = band; }

		public UltraGridBand Band { get { return this.band; } }
		public int Count { get { return this.list.Count; } }
		public UltraGridColumn this[int index] { get { return (UltraGridColumn)this.list[index]; } }

		public UltraGridColumn this[string key]
		{
			get
			{
				UltraGridColumn c = this.Find(key);
				if (c == null)
					throw new ArgumentException("No column with the key '" + key + "'.", "key");
				return c;
			}
		}

		internal UltraGridColumn Find(string key)
		{
			foreach (UltraGridColumn c in this.list)
				if (string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase))
					return c;
			return null;
		}

		public bool Exists(string key) { return this.Find(key) != null; }
		public int IndexOf(UltraGridColumn column) { return this.list.IndexOf(column); }
		public int IndexOf(string key) { return this.list.IndexOf(this.Find(key)); }

		public UltraGridColumn Add(string key)
		{
			UltraGridColumn c = new UltraGridColumn(key);
			this.Add(c);
			return c;
		}

		public UltraGridColumn Add(string key, string caption)
		{
			UltraGridColumn c = this.Add(key);
			c.Header.Caption = caption;
			return c;
		}

		internal void Add(UltraGridColumn column)
		{
			column.Band = this.band;
			if (column.Header.VisiblePosition < 0)
				column.Header.VisiblePosition = this.list.Count;
			this.list.Add(column);
		}

		/// <summary>Adds the columns (UltraGridColumn objects) in order.</summary>
		public void AddRange(object[] columns)
		{
			foreach (object o in columns)
				this.Add((UltraGridColumn)o);
		}

		public void Remove(UltraGridColumn column) { this.list.Remove(column); }

		/// <summary>The columns as an array.</summary>
		public object[] All { get { return this.list.ToArray(); } }

		public void ClearUnbound() { for (int i = this.list.Count - 1; i >= 0; i--) if (!this[i].IsBound) this.list.RemoveAt(i); }
		public IEnumerator GetEnumerator() { return this.list.GetEnumerator(); }
	}

	/// <summary>Stand-in: the columns a band is sorted by, first key first.</summary>
	public class SortedColumnsCollection : IEnumerable
	{
		private UltraGridBand band;
		private ArrayList list = new ArrayList();

		private bool detached;
		private Hashtable descending = new Hashtable();

		internal SortedColumnsCollection(UltraGridBand band) { this.band = band; }

		/// <summary>A proposed sort, not applied to the band until the grid takes it.</summary>
		internal SortedColumnsCollection(UltraGridBand band, bool detached) { this.band = band; this.detached = detached; }

		public int Count { get { return this.list.Count; } }
		public UltraGridColumn this[int index] { get { return (UltraGridColumn)this.list[index]; } }
		public UltraGridColumn this[string key] { get { foreach (UltraGridColumn c in this.list) if (c.Key == key) return c; return null; } }

		internal bool IsDescending(UltraGridColumn column) { return this.descending[column] is bool ? (bool)this.descending[column] : column.SortIndicator == SortIndicator.Descending; }

		/// <summary>Sorts by the column too (after the columns already sorted by).</summary>
		public int Add(UltraGridColumn column, bool descending)
		{
			if (this.detached)
			{
				this.descending[column] = descending;
				int i = this.list.IndexOf(column);
				return i >= 0 ? i : this.list.Add(column);
			}
			int index = this.AddNoResort(column, descending);
			this.band.OnSortChanged();
			return index;
		}

		public int Add(UltraGridColumn column, bool descending, bool groupBy) { return this.Add(column, descending); }

		internal int AddNoResort(UltraGridColumn column, bool descending)
		{
			column.SetSortIndicator(descending ? SortIndicator.Descending : SortIndicator.Ascending);
			int i = this.list.IndexOf(column);
			return i >= 0 ? i : this.list.Add(column);
		}

		public void Remove(UltraGridColumn column)
		{
			this.list.Remove(column);
			column.SetSortIndicator(SortIndicator.None);
			this.band.OnSortChanged();
		}

		internal void RemoveNoResort(UltraGridColumn column) { this.list.Remove(column); }

		public void Clear()
		{
			foreach (UltraGridColumn c in this.list)
				c.SetSortIndicator(SortIndicator.None);
			this.list.Clear();
			this.band.OnSortChanged();
		}

		public bool Contains(UltraGridColumn column) { return this.list.Contains(column); }
		public void RefreshSort(bool regroup) { this.band.OnSortChanged(); }
		public IEnumerator GetEnumerator() { return this.list.GetEnumerator(); }
		internal UltraGridColumn[] ToArray() { return (UltraGridColumn[])this.list.ToArray(typeof(UltraGridColumn)); }
	}

	/// <summary>Stand-in: the base of column and band headers.</summary>
	public abstract class HeaderBase
	{
		private AppearanceBase appearance;

		public string Caption { get; set; }
		public object Tag { get; set; }
		public AppearanceBase Appearance { get { return this.appearance ?? (this.appearance = new Appearance()); } set { this.appearance = value; } }
		internal bool HasAppearance { get { return this.appearance != null; } }
		public string ToolTipText { get; set; }
		public bool Enabled { get; set; } = true;
		public abstract UltraGridBand Band { get; }

		/// <summary>The column of a column header; null for a band header.</summary>
		public virtual UltraGridColumn Column { get { return null; } }

		/// <summary>The header's height as the grid lays it out.</summary>
		public int Height
		{
			get
			{
				UltraGrid grid = this.Band == null ? null : this.Band.Grid;
				return grid == null ? 0 : grid.MainUIElement.HeaderHeight;
			}
		}

		/// <summary>The element that shows the header, when it is on screen.</summary>
		public abstract UIElement GetUIElement();
	}

	/// <summary>Stand-in: a band's header (its caption above the column headers).</summary>
	public class BandHeader : HeaderBase
	{
		private UltraGridBand band;

		internal BandHeader(UltraGridBand band) { this.band = band; }

		public override UltraGridBand Band { get { return this.band; } }

		public override UIElement GetUIElement()
		{
			UltraGrid grid = this.band.Grid;
			return grid == null ? null : grid.MainUIElement.FindElement(typeof(BandHeadersUIElement), this);
		}
	}

	/// <summary>Stand-in: a column's header: caption, visible position and size.</summary>
	public class ColumnHeader : HeaderBase
	{
		private UltraGridColumn column;

		private int visiblePosition;

		internal ColumnHeader(UltraGridColumn column) { this.column = column; this.VisiblePosition = -1; }

		public override UltraGridColumn Column { get { return this.column; } }
		public override UltraGridBand Band { get { return this.column.Band; } }

		/// <summary>The column's place in its band; setting it moves the column there and the band's other columns up one, so positions stay distinct.</summary>
		public int VisiblePosition
		{
			get { return this.visiblePosition; }
			set
			{
				this.visiblePosition = value;
				if (this.column.Band == null || this.column.Band.Columns.IndexOf(this.column) < 0)
					return;
				ArrayList order = new ArrayList();
				foreach (UltraGridColumn c in this.column.Band.Columns)
					if (c != this.column)
						order.Add(c);
				order.Sort(new UltraGridBand.VisiblePositionComparer());
				order.Insert(Math.Max(0, Math.Min(value, order.Count)), this.column);
				for (int i = 0; i < order.Count; i++)
					((UltraGridColumn)order[i]).Header.visiblePosition = i;
			}
		}
		public bool Fixed { get; set; }

		public int Width { get { return this.column.Width; } }

		public override UIElement GetUIElement()
		{
			UltraGrid grid = this.Band == null ? null : this.Band.Grid;
			return grid == null ? null : grid.MainUIElement.FindElement(typeof(HeaderUIElement), this);
		}
	}

	/// <summary>Stand-in: a column: its key, the data it binds to, how its cells show and edit, and its sort state.</summary>
	public class UltraGridColumn
	{
		private string key;
		private ColumnHeader header;
		private AppearanceBase cellAppearance;
		private EmbeddableEditorBase editor;
		private EmbeddableEditorBase defaultEditor;
		private Control editorControl;
		private SortIndicator sortIndicator;
		private int width = 100;

		public UltraGridColumn(string key)
		{
			this.key = key;
			this.header = new ColumnHeader(this);
			this.header.Caption = key;
		}

		public string Key { get { return this.key; } set { this.key = value; } }
		public UltraGridBand Band { get; internal set; }
		public int Index { get { return this.Band == null ? -1 : this.Band.Columns.IndexOf(this); } }
		public ColumnHeader Header { get { return this.header; } }
		public object Tag { get; set; }

		/// <summary>The property of the bound list's items this column shows; null for an unbound column.</summary>
		public PropertyDescriptor PropertyDescriptor { get; internal set; }

		/// <summary>Whether binding made the column for a field of the data source (rather than the program).</summary>
		internal bool AutoCreated { get; set; }
		public bool IsBound { get { return this.PropertyDescriptor != null; } }

		public Type DataType
		{
			get { return this.PropertyDescriptor != null ? this.PropertyDescriptor.PropertyType : (this.Tag as Type ?? typeof(object)); }
		}

		public bool Hidden
		{
			get { return this.hidden; }
			set { this.hidden = value; this.Invalidate(); }
		}
		private bool hidden;

		public int Width
		{
			get { return this.width; }
			set { this.width = Math.Max(0, value); this.Invalidate(); }
		}

		public int MinWidth { get; set; }
		public int MaxWidth { get; set; }
		public bool LockedWidth { get; set; }
		public AppearanceBase CellAppearance { get { return this.cellAppearance ?? (this.cellAppearance = new Appearance()); } set { this.cellAppearance = value; } }
		internal bool HasCellAppearance { get { return this.cellAppearance != null; } }
		public DefaultableBoolean CellMultiLine { get; set; }
		public Nullable Nullable { get; set; }
		public Activation CellActivation { get; set; }
		public CellClickAction CellClickAction { get; set; }
		public DefaultableBoolean AllowRowFiltering { get; set; }
		public AllowRowSummaries AllowRowSummaries { get; set; }
		public DefaultableBoolean AllowGroupBy { get; set; }
		public DefaultableBoolean AutoSizeEdit { get; set; }
		public ColumnAutoSizeMode AutoSizeMode { get; set; }
		public ExcludeFromColumnChooser ExcludeFromColumnChooser { get; set; }
		public MergedCellStyle MergedCellStyle { get; set; }
		public MergedCellContentArea MergedCellContentArea { get; set; }
		public IMergedCellEvaluator MergedCellEvaluator { get; set; }
		public ColumnStyle Style { get; set; }
		public object DefaultCellValue { get; set; }
		public string Format { get; set; }
		public IFormatProvider FormatInfo { get; set; }
		public string NullText { get; set; }
		public int MaxLength { get; set; }
		public IValueList ValueList { get; set; }
		public bool SortComparerCaseSensitive { get; set; }

		/// <summary>The least and greatest values an edit may write (null for no limit).</summary>
		public object MinValue { get; set; }
		public object MaxValue { get; set; }

		/// <summary>What happens when an edit gives a value the column does not take.</summary>
		public InvalidValueBehavior InvalidValueBehavior { get; set; }

		/// <summary>The input mask of the column's text (kept; text is edited plainly).</summary>
		public string MaskInput { get; set; }
		public Infragistics.Win.UltraWinMaskedEdit.MaskMode MaskDataMode { get; set; }
		public Infragistics.Win.UltraWinMaskedEdit.MaskMode MaskDisplayMode { get; set; }

		/// <summary>Compares two cells (UltraGridCell objects) of the column when the rows are sorted.</summary>
		public IComparer SortComparer { get; set; }

		/// <summary>The spell checker that checks the column's text while it is edited.</summary>
		public Infragistics.Win.UltraWinSpellChecker.IUltraSpellChecker SpellChecker { get; set; }

		/// <summary>The control that edits the column's cells in place (a text, combo or date editor).</summary>
		public Control EditorControl
		{
			get { return this.editorControl; }
			set { this.editorControl = value; this.defaultEditor = null; }
		}

		/// <summary>The editor that shows and edits the column's cells: the one set, or one suited to the editor control and style.</summary>
		public EmbeddableEditorBase Editor
		{
			get
			{
				if (this.editor != null)
					return this.editor;
				if (this.defaultEditor == null)
				{
					IValueList list = this.ResolveValueList();
					if (list != null)
						this.defaultEditor = new GridComboEditor(this) { ValueList = list };
					else
						this.defaultEditor = new GridTextEditor(this);
				}
				return this.defaultEditor;
			}
			set { this.editor = value; }
		}

		/// <summary>The editor set on the column itself, if any.</summary>
		internal bool HasOwnEditor { get { return this.editor != null; } }

		internal IValueList ResolveValueList()
		{
			if (this.ValueList != null)
				return this.ValueList;
			Infragistics.Win.UltraWinEditors.UltraComboEditor combo = this.editorControl as Infragistics.Win.UltraWinEditors.UltraComboEditor;
			return combo == null ? null : combo.ValueList;
		}

		/// <summary>The sort direction shown in the header; setting it sorts the band's rows by the column.</summary>
		public SortIndicator SortIndicator
		{
			get { return this.sortIndicator; }
			set
			{
				if (this.Band == null)
				{
					this.sortIndicator = value;
					return;
				}
				if (value == SortIndicator.Ascending || value == SortIndicator.Descending)
					this.Band.SortedColumns.Add(this, value == SortIndicator.Descending);
				else if (this.Band.SortedColumns.Contains(this))
				{
					this.Band.SortedColumns.RemoveNoResort(this);
					this.sortIndicator = value;
					this.Band.OnSortChanged();
				}
				else
					this.sortIndicator = value;
			}
		}

		internal void SetSortIndicator(SortIndicator value) { this.sortIndicator = value; }

		/// <summary>The next column that is not hidden, in visible order; null when there is none.</summary>
		public UltraGridColumn GetRelatedVisibleColumn(VisibleRelation relation)
		{
			if (this.Band == null)
				return null;
			UltraGridBand.VisiblePositionComparer comparer = new UltraGridBand.VisiblePositionComparer();
			foreach (UltraGridColumn c in this.Band.OrderedVisibleColumns())
				if (comparer.Compare(c, this) > 0)
					return c;
			return null;
		}

		/// <summary>The value as the column's settings format it (null text, format, date editor format); null when they say nothing.</summary>
		internal string FormatValue(object v)
		{
			if (v == null || v is DBNull)
				return this.NullText ?? string.Empty;
			if (!string.IsNullOrEmpty(this.Format) && v is IFormattable)
				return ((IFormattable)v).ToString(this.Format, this.FormatInfo);
			Infragistics.Win.UltraWinEditors.UltraDateTimeEditor dateEditor = this.editorControl as Infragistics.Win.UltraWinEditors.UltraDateTimeEditor;
			if (dateEditor != null && v is DateTime)
				return string.IsNullOrEmpty(dateEditor.FormatString) ? ((DateTime)v).ToShortDateString() : ((DateTime)v).ToString(dateEditor.FormatString);
			return null;
		}

		/// <summary>Whether the cells of the column can be edited.</summary>
		internal bool IsReadOnly
		{
			get
			{
				if (this.CellActivation == Activation.NoEdit || this.CellActivation == Activation.Disabled || this.Style == ColumnStyle.NoEdit)
					return true;
				return this.PropertyDescriptor != null && this.PropertyDescriptor.IsReadOnly;
			}
		}

		/// <summary>Sizes the column to its widest text in the rows of the band.</summary>
		public void PerformAutoResize() { this.PerformAutoResize(PerformAutoSizeType.AllRowsInBand); }

		public void PerformAutoResize(PerformAutoSizeType type)
		{
			UltraGrid grid = this.Band == null ? null : this.Band.Grid;
			if (grid == null)
				return;
			int w = TextRenderer.MeasureText(this.header.Caption ?? string.Empty, grid.Font).Width + 10;
			foreach (UltraGridRow row in grid.Rows)
				w = Math.Max(w, TextRenderer.MeasureText(row.Cells[this].Text, grid.Font).Width + 8);
			this.Width = w;
		}

		public override string ToString() { return this.key; }

		private void Invalidate()
		{
			UltraGrid grid = this.Band == null ? null : this.Band.Grid;
			if (grid != null)
				grid.DirtyLayout();
		}
	}

	public enum PerformAutoSizeType { None = 0, VisibleRows, AllRowsInBand }
}
