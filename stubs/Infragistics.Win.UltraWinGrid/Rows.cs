// Stand-in for Infragistics' UltraWinGrid: rows, cells and the selection, written from the program's
// callers. A row wraps one item of the bound list; a cell reads and writes that item's value through its
// column's property descriptor (for an UltraDataSource row, its value in the data source).
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>Stand-in: decides whether two vertically adjacent cells of a column show as one merged cell.</summary>
	public interface IMergedCellEvaluator
	{
		bool ShouldCellsBeMerged(UltraGridRow row1, UltraGridRow row2, UltraGridColumn column);
	}

	/// <summary>Stand-in: what a row refresh does.</summary>
	public enum RefreshRow { RefreshDisplay = 0, ReloadData, FireInitializeRow }

	/// <summary>Stand-in: a row of the grid: one item of the bound list.</summary>
	public class UltraGridRow
	{
		private RowsCollection parentCollection;
		private object listObject;
		private CellsCollection cells;
		private AppearanceBase appearance;
		private int height = -1;
		private bool selected;

		internal UltraGridRow(RowsCollection parentCollection, object listObject)
		{
			this.parentCollection = parentCollection;
			this.listObject = listObject;
		}

		public UltraGridBand Band { get { return this.parentCollection.Band; } }
		public RowsCollection ParentCollection { get { return this.parentCollection; } }

		/// <summary>The item of the bound list this row shows.</summary>
		public object ListObject { get { return this.listObject; } }
		internal object ListObjectInternal { set { this.listObject = value; } }

		/// <summary>The position of the row among its siblings, in their sorted order.</summary>
		public int Index { get { return this.parentCollection.IndexOf(this); } }

		/// <summary>The position of the row's item in the bound list.</summary>
		public int ListIndex { get { return this.parentCollection.ListIndexOf(this.listObject); } }

		/// <summary>The position among the rows that are not filtered out or hidden.</summary>
		public int VisibleIndex { get { return this.parentCollection.VisibleIndexOf(this); } }

		public CellsCollection Cells { get { return this.cells ?? (this.cells = new CellsCollection(this)); } }
		public object Tag { get; set; }
		public bool Hidden { get { return this.hidden; } set { this.hidden = value; this.Invalidate(); } }
		private bool hidden;
		public string Description { get; set; }
		public AppearanceBase Appearance { get { return this.appearance ?? (this.appearance = new Appearance()); } set { this.appearance = value; } }
		internal bool HasAppearance { get { return this.appearance != null; } }

		/// <summary>Whether the band's filters reject the row.</summary>
		public bool IsFilteredOut { get; internal set; }

		/// <summary>The row's height: the one set, or the band's default.</summary>
		public int Height
		{
			get
			{
				if (this.height >= 0)
					return this.height;
				UltraGrid grid = this.Grid;
				return this.Band.ResolveDefaultRowHeight(grid == null ? Control.DefaultFont.Height : grid.Font.Height);
			}
			set
			{
				this.height = Math.Max(0, value);
				this.Invalidate();
			}
		}

		public bool Selected
		{
			get { return this.selected; }
			set
			{
				UltraGrid grid = this.Grid;
				if (grid != null)
				{
					if (value && !grid.Selected.Rows.Contains(this))
						grid.Selected.Rows.Add(this);
					else if (!value && grid.Selected.Rows.Contains(this))
						grid.Selected.Rows.Remove(this);
				}
				this.selected = value;
			}
		}

		internal void SetSelectedFlag(bool value) { this.selected = value; this.Invalidate(); }

		public bool IsActiveRow { get { UltraGrid grid = this.Grid; return grid != null && grid.ActiveRow == this; } }
		public bool IsDataRow { get { return true; } }
		public bool IsGroupByRow { get { return false; } }
		public bool IsAddRow { get { return false; } }

		/// <summary>Whether a cell of the row was changed and not yet written.</summary>
		public bool DataChanged { get { foreach (UltraGridCell c in this.Cells) if (c.DataChanged) return true; return false; } }

		internal UltraGrid Grid { get { return this.Band == null ? null : this.Band.Grid; } }

		/// <summary>The value of the row's item in the column.</summary>
		public object GetCellValue(UltraGridColumn column)
		{
			return this.Cells[column].Value;
		}

		public void Activate()
		{
			UltraGrid grid = this.Grid;
			if (grid != null)
				grid.ActiveRow = this;
		}

		/// <summary>The element that shows the row, when it is on screen.</summary>
		public UIElement GetUIElement()
		{
			UltraGrid grid = this.Grid;
			return grid == null ? null : grid.MainUIElement.FindElement(typeof(RowUIElement), this);
		}

		public UIElement GetUIElement(bool ensureInView) { return this.GetUIElement(); }

		public void Refresh() { this.Refresh(RefreshRow.RefreshDisplay); }

		/// <summary>Sizes the row to the tallest text of its visible cells at their widths.</summary>
		public void PerformAutoSize()
		{
			UltraGrid grid = this.Grid;
			if (grid == null)
				return;
			int[] widths;
			ArrayList columns = grid.LayoutColumns(grid.ClientSize.Width, out widths);
			int h = grid.Font.Height + 6;
			for (int i = 0; i < columns.Count; i++)
			{
				UltraGridColumn c = (UltraGridColumn)columns[i];
				TextFormatFlags flags = c.CellMultiLine == DefaultableBoolean.True ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine;
				Size s = TextRenderer.MeasureText(this.Cells[c].Text, grid.Font, new Size(Math.Max(1, widths[i] - 4), int.MaxValue), flags);
				h = Math.Max(h, s.Height + 6);
			}
			int min = Math.Max(this.Band.Override.MinRowHeight, grid.DisplayLayout.Override.MinRowHeight);
			this.Height = Math.Max(h, min);
		}

		/// <summary>Repaints the row; FireInitializeRow raises InitializeRow for it.</summary>
		public void Refresh(RefreshRow action)
		{
			UltraGrid grid = this.Grid;
			if (grid == null)
				return;
			if (action == RefreshRow.FireInitializeRow || action == RefreshRow.ReloadData)
				grid.RaiseInitializeRow(this, true);
			grid.Invalidate();
		}

		/// <summary>Writes the changed cells of the row.</summary>
		public bool Update()
		{
			UltraGrid grid = this.Grid;
			if (grid != null && grid.ActiveCell != null && grid.ActiveCell.Row == this && grid.ActiveCell.IsInEditMode)
				return grid.ExitEditMode(false, true);
			return true;
		}

		public void CancelUpdate()
		{
			foreach (UltraGridCell c in this.Cells)
				if (c.DataChanged)
					c.CancelUpdate();
		}

		/// <summary>Deletes the row's item from the bound list (after BeforeRowsDeleted, which may cancel).</summary>
		public bool Delete() { return this.Delete(true); }

		public bool Delete(bool displayPrompt)
		{
			UltraGrid grid = this.Grid;
			return grid != null && grid.DeleteRows(new UltraGridRow[] { this }, displayPrompt);
		}

		private void Invalidate()
		{
			UltraGrid grid = this.Grid;
			if (grid != null)
				grid.DirtyLayout();
		}

		public override string ToString() { return "Row " + this.Index; }
	}

	/// <summary>Stand-in: the rows of a band, in sorted order; filtered-out rows stay in it, marked.</summary>
	public class RowsCollection : IEnumerable
	{
		private UltraGridBand band;
		private ArrayList rows = new ArrayList();
		private IList list;

		internal RowsCollection(UltraGridBand band) { this.band = band; }

		public UltraGridBand Band { get { return this.band; } }

		public int Count { get { this.Sync(); return this.rows.Count; } }

		public UltraGridRow this[int index] { get { this.Sync(); return (UltraGridRow)this.rows[index]; } }

		public int IndexOf(UltraGridRow row) { this.Sync(); return this.rows.IndexOf(row); }
		public bool Contains(UltraGridRow row) { this.Sync(); return this.rows.Contains(row); }
		public IEnumerator GetEnumerator() { this.Sync(); return ((ArrayList)this.rows.Clone()).GetEnumerator(); }

		public void CopyTo(Array array, int index) { this.Sync(); this.rows.CopyTo(array, index); }

		/// <summary>The number of rows that are not filtered out or hidden.</summary>
		public int VisibleRowCount { get { int n = 0; foreach (UltraGridRow r in this) if (!r.IsFilteredOut && !r.Hidden) n++; return n; } }

		public int FilteredInRowCount { get { int n = 0; foreach (UltraGridRow r in this) if (!r.IsFilteredOut) n++; return n; } }

		/// <summary>The rows that are not filtered out, in order.</summary>
		public UltraGridRow[] GetFilteredInNonGroupByRows()
		{
			ArrayList result = new ArrayList();
			foreach (UltraGridRow r in this)
				if (!r.IsFilteredOut)
					result.Add(r);
			return (UltraGridRow[])result.ToArray(typeof(UltraGridRow));
		}

		/// <summary>The row whose list item is the given object.</summary>
		public UltraGridRow GetRowWithListIndex(int listIndex)
		{
			if (this.list == null || listIndex < 0 || listIndex >= this.list.Count)
				return null;
			object item = Identity(this.list[listIndex]);
			foreach (UltraGridRow r in this)
				if (Identity(r.ListObject) == item)
					return r;
			return null;
		}

		public void Refresh(RefreshRow action, bool recursive) { this.Refresh(action); }

		/// <summary>Reloads the rows from the bound list, or repaints them.</summary>
		public void Refresh(RefreshRow action)
		{
			this.Sync();
			UltraGrid grid = this.band.Grid;
			if (grid == null)
				return;
			if (action == RefreshRow.FireInitializeRow || action == RefreshRow.ReloadData)
				foreach (UltraGridRow r in this)
					grid.RaiseInitializeRow(r, true);
			grid.ApplySortAndFilter();
		}

		internal int ListIndexOf(object item)
		{
			if (this.list == null)
				return -1;
			object id = Identity(item);
			for (int i = 0; i < this.list.Count; i++)
				if (Identity(this.list[i]) == id)
					return i;
			return -1;
		}

		internal int VisibleIndexOf(UltraGridRow row)
		{
			int i = 0;
			foreach (UltraGridRow r in this)
			{
				if (r == row)
					return r.IsFilteredOut || r.Hidden ? -1 : i;
				if (!r.IsFilteredOut && !r.Hidden)
					i++;
			}
			return -1;
		}

		/// <summary>Binds the rows to the list: a row per item, keeping the rows of items still there.</summary>
		internal void Bind(IList list)
		{
			this.list = list;
			this.rows.Clear();
			this.Sync();
		}

		/// <summary>Brings the rows in line with the bound list when items were added or removed.</summary>
		internal bool Sync()
		{
			if (this.list == null)
				return false;
			int n = this.list.Count;
			bool same = n == this.rows.Count;
			if (same)
			{
				Hashtable present = null;
				for (int i = 0; i < n && same; i++)
				{
					object item = this.list[i];
					UltraGridRow atSamePlace = (UltraGridRow)this.rows[i];
					if (Identity(atSamePlace.ListObject) == Identity(item))
					{
						atSamePlace.ListObjectInternal = item;
						continue;
					}
					if (present == null)
					{
						present = new Hashtable(new IdentityComparer());
						foreach (UltraGridRow r in this.rows)
							present[Identity(r.ListObject)] = r;
					}
					UltraGridRow existing = (UltraGridRow)present[Identity(item)];
					same = existing != null;
					if (same)
						existing.ListObjectInternal = item;
				}
			}
			if (same)
				return false;
			Hashtable old = new Hashtable(new IdentityComparer());
			foreach (UltraGridRow r in this.rows)
				old[Identity(r.ListObject)] = r;
			ArrayList newRows = new ArrayList(n);
			ArrayList added = new ArrayList();
			for (int i = 0; i < n; i++)
			{
				object item = this.list[i];
				UltraGridRow row = (UltraGridRow)old[Identity(item)];
				if (row == null)
				{
					row = new UltraGridRow(this, item);
					added.Add(row);
				}
				else
					row.ListObjectInternal = item;
				newRows.Add(row);
			}
			this.rows = newRows;
			UltraGrid grid = this.band.Grid;
			if (grid != null)
				grid.OnRowsChanged(this, added);
			return true;
		}

		/// <summary>What identifies a list item across reads (a data view hands out row views of its rows).</summary>
		internal static object Identity(object item)
		{
			System.Data.DataRowView view = item as System.Data.DataRowView;
			return view != null ? view.Row : item;
		}

		/// <summary>Orders the rows by the band's sorted columns and marks the rows its filters reject.</summary>
		internal void SortAndFilter()
		{
			this.Sync();
			UltraGridColumn[] sorted = this.band.SortedColumns.ToArray();
			if (sorted.Length > 0)
			{
				// A stable sort: rows that compare equal keep their list order.
				ArrayList keyed = new ArrayList(this.rows);
				keyed.Sort(new RowComparer(sorted, this));
				this.rows = keyed;
			}
			else if (this.list != null)
			{
				ArrayList inListOrder = new ArrayList(this.rows);
				inListOrder.Sort(new ListOrderComparer(this));
				this.rows = inListOrder;
			}
			foreach (UltraGridRow r in this.rows)
				r.IsFilteredOut = !this.band.ColumnFilters.MeetsCriteria(r);
		}

		private sealed class IdentityComparer : IEqualityComparer
		{
			bool IEqualityComparer.Equals(object x, object y) { return object.ReferenceEquals(x, y); }
			public int GetHashCode(object obj) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj); }
		}

		private sealed class ListOrderComparer : IComparer
		{
			private Hashtable order = new Hashtable(new IdentityComparer());

			internal ListOrderComparer(RowsCollection rows)
			{
				for (int i = 0; i < rows.list.Count; i++)
					if (!this.order.ContainsKey(Identity(rows.list[i])))
						this.order[Identity(rows.list[i])] = i;
			}

			public int Compare(object x, object y)
			{
				object a = this.order[Identity(((UltraGridRow)x).ListObject)], b = this.order[Identity(((UltraGridRow)y).ListObject)];
				return (a == null ? int.MaxValue : (int)a).CompareTo(b == null ? int.MaxValue : (int)b);
			}
		}

		/// <summary>Compares rows by the sorted columns in turn, each with its sort comparer or by value; ties keep list order.</summary>
		private sealed class RowComparer : IComparer
		{
			private UltraGridColumn[] columns;
			private ListOrderComparer listOrder;

			internal RowComparer(UltraGridColumn[] columns, RowsCollection rows)
			{
				this.columns = columns;
				this.listOrder = new ListOrderComparer(rows);
			}

			public int Compare(object x, object y)
			{
				UltraGridRow a = (UltraGridRow)x, b = (UltraGridRow)y;
				foreach (UltraGridColumn c in this.columns)
				{
					int result;
					if (c.SortComparer != null)
						result = c.SortComparer.Compare(a.Cells[c], b.Cells[c]);
					else
						result = CompareValues(a.Cells[c].Value, b.Cells[c].Value, a.Cells[c], b.Cells[c]);
					if (c.SortIndicator == SortIndicator.Descending)
						result = -result;
					if (result != 0)
						return result;
				}
				return this.listOrder.Compare(a, b);
			}

			private static int CompareValues(object a, object b, UltraGridCell ca, UltraGridCell cb)
			{
				bool aNull = a == null || a is DBNull, bNull = b == null || b is DBNull;
				if (aNull || bNull)
					return aNull == bNull ? 0 : (aNull ? -1 : 1);
				if (a.GetType() == b.GetType() && a is IComparable)
					return ((IComparable)a).CompareTo(b);
				return string.Compare(ca.Text, cb.Text, StringComparison.CurrentCultureIgnoreCase);
			}
		}
	}

	/// <summary>Stand-in: a cell: the value of a row's item in a column.</summary>
	public class UltraGridCell
	{
		private UltraGridRow row;
		private UltraGridColumn column;
		private AppearanceBase appearance;
		private object unboundValue;
		private EmbeddableEditorBase editor;
		private bool selected;

		internal UltraGridCell(UltraGridRow row, UltraGridColumn column)
		{
			this.row = row;
			this.column = column;
		}

		public UltraGridRow Row { get { return this.row; } }
		public UltraGridColumn Column { get { return this.column; } }
		public UltraGridBand Band { get { return this.row.Band; } }
		public object Tag { get; set; }
		public AppearanceBase Appearance { get { return this.appearance ?? (this.appearance = new Appearance()); } set { this.appearance = value; } }
		internal bool HasAppearance { get { return this.appearance != null; } }
		public Activation Activation { get; set; }
		public string ToolTipText { get; set; }

		/// <summary>The value of the row's item in the column (an unbound column's value is kept by the cell);
		/// a bound cell whose item holds no value reads DBNull, as the grids' callers test for an empty cell.</summary>
		public object Value
		{
			get
			{
				PropertyDescriptor pd = this.column.PropertyDescriptor;
				if (pd == null || this.row.ListObject == null)
					return this.unboundValue;
				return pd.GetValue(this.row.ListObject) ?? DBNull.Value;
			}
			set { this.SetValue(value, true); }
		}

		/// <summary>Writes the value to the row's item, raising BeforeCellUpdate (which may cancel) and AfterCellUpdate.</summary>
		internal bool SetValue(object value, bool fireEvents)
		{
			UltraGrid grid = this.row.Grid;
			if (fireEvents && grid != null && !grid.RaiseBeforeCellUpdate(this, value))
				return false;
			PropertyDescriptor pd = this.column.PropertyDescriptor;
			if (pd == null || this.row.ListObject == null)
				this.unboundValue = value;
			else
				pd.SetValue(this.row.ListObject, value);
			if (fireEvents && grid != null)
			{
				grid.RaiseAfterCellUpdate(this);
				grid.DirtyLayout();
			}
			return true;
		}

		/// <summary>The value as its editor shows it.</summary>
		public string Text
		{
			get
			{
				object v = this.Value;
				string formatted = this.column.FormatValue(v);
				if (formatted != null)
					return formatted;
				EmbeddableEditorBase ed = this.EditorResolved;
				string text = ed == null ? v.ToString() : ed.DataValueToText(v);
				return text ?? string.Empty;
			}
		}

		/// <summary>The editor set on the cell itself; null uses the column's.</summary>
		public EmbeddableEditorBase Editor { get { return this.editor; } set { this.editor = value; } }

		/// <summary>The editor that shows and edits the cell.</summary>
		public EmbeddableEditorBase EditorResolved { get { return this.editor ?? this.column.Editor; } }

		/// <summary>The control that edits the cell in place, if the column has one.</summary>
		public Control EditorControlResolved { get { return this.column.EditorControl; } }

		/// <summary>Whether the cell's editor is open (opened by the grid, or by the editor itself on the cell).</summary>
		public bool IsInEditMode
		{
			get
			{
				UltraGrid grid = this.row.Grid;
				if (grid != null && grid.ActiveCell == this && grid.IsInEditMode)
					return true;
				EmbeddableEditorBase editor = this.EditorResolved;
				return editor != null && editor.IsInEditMode && editor.ElementBeingEdited != null && editor.ElementBeingEdited.OwnerContext == this;
			}
		}

		/// <summary>Whether the cell's editor holds a changed value that is not yet written.</summary>
		public bool DataChanged
		{
			get
			{
				UltraGrid grid = this.row.Grid;
				return this.IsInEditMode && grid.EditValueChanged;
			}
		}

		public bool CanEnterEditMode
		{
			get
			{
				if (this.column.IsReadOnly || this.Activation == Activation.NoEdit || this.Activation == Activation.Disabled)
					return false;
				UltraGrid grid = this.row.Grid;
				return grid != null && grid.Enabled;
			}
		}

		public bool IsActiveCell { get { UltraGrid grid = this.row.Grid; return grid != null && grid.ActiveCell == this; } }

		public bool Selected
		{
			get { return this.selected; }
			set
			{
				UltraGrid grid = this.row.Grid;
				if (grid != null)
				{
					if (value && !grid.Selected.Cells.Contains(this))
						grid.Selected.Cells.Add(this);
					else if (!value && grid.Selected.Cells.Contains(this))
						grid.Selected.Cells.Remove(this);
				}
				this.selected = value;
			}
		}

		internal void SetSelectedFlag(bool value) { this.selected = value; }

		/// <summary>Makes the cell the grid's active cell.</summary>
		public bool Activate()
		{
			UltraGrid grid = this.row.Grid;
			if (grid == null)
				return false;
			grid.ActiveCell = this;
			return grid.ActiveCell == this;
		}

		/// <summary>Leaves edit mode, discarding the change.</summary>
		public void CancelUpdate()
		{
			UltraGrid grid = this.row.Grid;
			if (grid != null && this.IsInEditMode)
				grid.ExitEditMode(true, false);
		}

		public bool ExitEditMode() { return this.ExitEditMode(false, true); }

		public bool ExitEditMode(bool forceExit, bool applyChanges)
		{
			UltraGrid grid = this.row.Grid;
			return grid == null || !this.IsInEditMode || grid.ExitEditMode(forceExit, applyChanges);
		}

		/// <summary>The element that shows the cell, when it is on screen.</summary>
		public UIElement GetUIElement()
		{
			UltraGrid grid = this.row.Grid;
			return grid == null ? null : grid.MainUIElement.FindElement(typeof(CellUIElement), this);
		}

		public UIElement GetUIElement(bool ensureInView) { return this.GetUIElement(); }

		/// <summary>The width the cell is shown at.</summary>
		public int Width
		{
			get
			{
				UIElement e = this.GetUIElement();
				return e != null ? e.Rect.Width : this.column.Width;
			}
		}

		/// <summary>The cells shown merged with this one (this one included), top to bottom; none when it is not merged.</summary>
		public UltraGridCell[] GetMergedCells()
		{
			UltraGrid grid = this.row.Grid;
			ArrayList run = new ArrayList();
			if (grid == null)
				return new UltraGridCell[0];
			UltraGridRow previous = null;
			bool found = false;
			foreach (UltraGridRow r in grid.Rows)
			{
				if (r.IsFilteredOut || r.Hidden)
					continue;
				if (!grid.IsMergedWithPrevious(previous, r, this.column))
				{
					if (found)
						break;
					run.Clear();
				}
				run.Add(r.Cells[this.column]);
				if (r == this.row)
					found = true;
				previous = r;
			}
			if (!found || run.Count < 2)
				return new UltraGridCell[0];
			return (UltraGridCell[])run.ToArray(typeof(UltraGridCell));
		}

		public override string ToString() { return this.Text; }
	}

	/// <summary>Stand-in: the cells of a row, one per column, made when first asked for.</summary>
	public class CellsCollection : ICollection
	{
		private UltraGridRow row;
		private Hashtable cells = new Hashtable();

		internal CellsCollection(UltraGridRow row) { this.row = row; }

		public int Count { get { return this.row.Band.Columns.Count; } }

		public UltraGridCell this[UltraGridColumn column]
		{
			get
			{
				if (column == null)
					throw new ArgumentNullException("column");
				UltraGridCell c = (UltraGridCell)this.cells[column];
				if (c == null)
				{
					c = new UltraGridCell(this.row, column);
					this.cells[column] = c;
				}
				return c;
			}
		}

		public UltraGridCell this[int index] { get { return this[this.row.Band.Columns[index]]; } }
		public UltraGridCell this[string key] { get { return this[this.row.Band.Columns[key]]; } }

		/// <summary>Whether the cell of the column was already made.</summary>
		public bool HasCell(UltraGridColumn column) { return this.cells.ContainsKey(column); }
		public bool HasCell(string key) { UltraGridColumn c = this.row.Band.Columns.Find(key); return c != null && this.HasCell(c); }
		public bool HasCell(int index) { return index >= 0 && index < this.Count && this.HasCell(this.row.Band.Columns[index]); }

		public IEnumerator GetEnumerator() { return this.All().GetEnumerator(); }

		private ArrayList All()
		{
			ArrayList all = new ArrayList();
			foreach (UltraGridColumn c in this.row.Band.Columns)
				all.Add(this[c]);
			return all;
		}

		public void CopyTo(Array array, int index) { this.All().CopyTo(array, index); }
		bool ICollection.IsSynchronized { get { return false; } }
		object ICollection.SyncRoot { get { return this; } }
	}

	/// <summary>Stand-in: the base of the grid's selected rows, cells and columns.</summary>
	public abstract class SelectedItemsCollectionBase : ICollection
	{
		protected ArrayList list = new ArrayList();
		internal UltraGrid Grid { get; set; }

		public int Count { get { return this.list.Count; } }
		public IEnumerator GetEnumerator() { return ((ArrayList)this.list.Clone()).GetEnumerator(); }
		public void CopyTo(Array array, int index) { this.list.CopyTo(array, index); }
		bool ICollection.IsSynchronized { get { return false; } }
		object ICollection.SyncRoot { get { return this; } }

		protected abstract void SetFlag(object item, bool value);

		internal void AddItem(object item)
		{
			if (this.list.Contains(item))
				return;
			this.list.Add(item);
			this.SetFlag(item, true);
		}

		internal void RemoveItem(object item)
		{
			this.list.Remove(item);
			this.SetFlag(item, false);
		}

		/// <summary>Deselects everything.</summary>
		public void Clear()
		{
			foreach (object o in this.list)
				this.SetFlag(o, false);
			this.list.Clear();
			if (this.Grid != null)
				this.Grid.Invalidate();
		}
	}

	public class SelectedRowsCollection : SelectedItemsCollectionBase
	{
		public UltraGridRow this[int index] { get { return (UltraGridRow)this.list[index]; } }
		public bool Contains(UltraGridRow row) { return this.list.Contains(row); }
		public void Add(UltraGridRow row) { this.AddItem(row); }
		public void Remove(UltraGridRow row) { this.RemoveItem(row); }
		public void AddRange(UltraGridRow[] rows) { foreach (UltraGridRow r in rows) this.AddItem(r); }
		public void CopyTo(UltraGridRow[] array, int index) { this.list.CopyTo(array, index); }
		protected override void SetFlag(object item, bool value) { ((UltraGridRow)item).SetSelectedFlag(value); }
	}

	public class SelectedCellsCollection : SelectedItemsCollectionBase
	{
		public UltraGridCell this[int index] { get { return (UltraGridCell)this.list[index]; } }
		public bool Contains(UltraGridCell cell) { return this.list.Contains(cell); }
		public void Add(UltraGridCell cell) { this.AddItem(cell); }
		public void Remove(UltraGridCell cell) { this.RemoveItem(cell); }
		protected override void SetFlag(object item, bool value) { ((UltraGridCell)item).SetSelectedFlag(value); }
	}

	public class SelectedColsCollection : SelectedItemsCollectionBase
	{
		public ColumnHeader this[int index] { get { return (ColumnHeader)this.list[index]; } }
		public bool Contains(ColumnHeader header) { return this.list.Contains(header); }
		public void Add(ColumnHeader header) { this.AddItem(header); }
		public void Remove(ColumnHeader header) { this.RemoveItem(header); }
		protected override void SetFlag(object item, bool value) { }
	}

	/// <summary>Stand-in: what is selected in the grid: rows, cells and column headers.</summary>
	public class Selected
	{
		private SelectedRowsCollection rows = new SelectedRowsCollection();
		private SelectedCellsCollection cells = new SelectedCellsCollection();
		private SelectedColsCollection columns = new SelectedColsCollection();

		public Selected() { }

		internal Selected(UltraGrid grid)
		{
			this.rows.Grid = grid;
			this.cells.Grid = grid;
			this.columns.Grid = grid;
		}

		public SelectedRowsCollection Rows { get { return this.rows; } }
		public SelectedCellsCollection Cells { get { return this.cells; } }
		public SelectedColsCollection Columns { get { return this.columns; } }
	}
}
