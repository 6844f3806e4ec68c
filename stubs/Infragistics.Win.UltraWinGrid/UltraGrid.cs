// Stand-in for Infragistics' UltraWinGrid: the UltraGrid control, written from the program's callers. It
// binds to its data source (an UltraDataSource or any list), makes a band, columns and rows from it, keeps
// the active row and cell and the selection, sorts and filters its rows, edits cells in place (raising the
// events the program handles and writing the value back to the data source) and paints a plain table.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>Stand-in: a key mapped to a grid action in the states given.</summary>
	public class GridKeyActionMapping : KeyActionMappingBase
	{
		public GridKeyActionMapping(Keys keyCode, UltraGridAction actionCode, UltraGridState stateDisallowed, UltraGridState stateRequired,
			SpecialKeys specialKeysDisallowed, SpecialKeys specialKeysRequired)
			: base(keyCode, actionCode, (long)stateDisallowed, (long)stateRequired, specialKeysDisallowed, specialKeysRequired)
		{
		}

		/// <summary>The last argument says whether the mapping also applies while an editor in the cell takes keys itself.</summary>
		public GridKeyActionMapping(Keys keyCode, UltraGridAction actionCode, UltraGridState stateDisallowed, UltraGridState stateRequired,
			SpecialKeys specialKeysDisallowed, SpecialKeys specialKeysRequired, bool appliesInEditor)
			: this(keyCode, actionCode, stateDisallowed, stateRequired, specialKeysDisallowed, specialKeysRequired)
		{
			this.AppliesInEditor = appliesInEditor;
		}

		public new UltraGridAction ActionCode { get { return (UltraGridAction)base.ActionCode; } set { base.ActionCode = value; } }
		public new UltraGridState StateDisallowed { get { return (UltraGridState)base.StateDisallowed; } set { base.StateDisallowed = (long)value; } }
		public new UltraGridState StateRequired { get { return (UltraGridState)base.StateRequired; } set { base.StateRequired = (long)value; } }
		public bool AppliesInEditor { get; set; }
	}

	/// <summary>Stand-in: the grid's key mappings, loaded with the plain navigation and editing keys.</summary>
	public class GridKeyActionMappings : KeyActionMappingsBase
	{
		public GridKeyActionMappings() : base(16) { this.LoadDefaultMappings(); }

		public new GridKeyActionMapping this[int index] { get { return (GridKeyActionMapping)base[index]; } }

		public int Add(GridKeyActionMapping mapping) { return base.Add(mapping); }

		public override void LoadDefaultMappings()
		{
			this.InnerList.Clear();
			this.Add(new GridKeyActionMapping(Keys.Up, UltraGridAction.AboveCell, UltraGridState.InEdit, UltraGridState.Row, SpecialKeys.Alt, SpecialKeys.None));
			this.Add(new GridKeyActionMapping(Keys.Down, UltraGridAction.BelowCell, UltraGridState.InEdit, UltraGridState.Row, SpecialKeys.Alt, SpecialKeys.None));
			this.Add(new GridKeyActionMapping(Keys.Right, UltraGridAction.NextCell, UltraGridState.InEdit, UltraGridState.Cell, SpecialKeys.Alt, SpecialKeys.None));
			this.Add(new GridKeyActionMapping(Keys.Left, UltraGridAction.PrevCell, UltraGridState.InEdit, UltraGridState.Cell, SpecialKeys.Alt, SpecialKeys.None));
			this.Add(new GridKeyActionMapping(Keys.Tab, UltraGridAction.NextCell, 0, UltraGridState.Cell, SpecialKeys.All, SpecialKeys.None));
			this.Add(new GridKeyActionMapping(Keys.Tab, UltraGridAction.PrevCell, 0, UltraGridState.Cell, SpecialKeys.CtrlAlt, SpecialKeys.Shift));
			this.Add(new GridKeyActionMapping(Keys.F2, UltraGridAction.EnterEditMode, UltraGridState.InEdit, UltraGridState.Cell, SpecialKeys.All, SpecialKeys.None));
			this.Add(new GridKeyActionMapping(Keys.Escape, UltraGridAction.UndoCell, 0, UltraGridState.InEdit, SpecialKeys.All, SpecialKeys.None));
			this.Add(new GridKeyActionMapping(Keys.Home, UltraGridAction.FirstRowInGrid, UltraGridState.InEdit, UltraGridState.Row, SpecialKeys.AltShift, SpecialKeys.Ctrl));
			this.Add(new GridKeyActionMapping(Keys.End, UltraGridAction.LastRowInGrid, UltraGridState.InEdit, UltraGridState.Row, SpecialKeys.AltShift, SpecialKeys.Ctrl));
		}
	}

	/// <summary>Stand-in: the dialog in which the user shows and hides columns.</summary>
	public class ColumnChooserDialog : Form
	{
		private CheckedListBox list = new CheckedListBox();
		private UltraGrid grid;

		internal ColumnChooserDialog(UltraGrid grid)
		{
			this.grid = grid;
			this.Text = "Columns";
			this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(200, 260);
			this.list.Dock = DockStyle.Fill;
			this.list.CheckOnClick = true;
			this.Controls.Add(this.list);
			UltraGridBand band = grid.DisplayLayout.Band0;
			if (band != null)
				foreach (UltraGridColumn c in band.Columns)
					if (c.ExcludeFromColumnChooser != ExcludeFromColumnChooser.True)
						this.list.Items.Add(new Entry(c), !c.Hidden);
			this.list.ItemCheck += new ItemCheckEventHandler(this.OnItemCheck);
		}

		private void OnItemCheck(object sender, ItemCheckEventArgs e)
		{
			UltraGridColumn column = ((Entry)this.list.Items[e.Index]).Column;
			bool hide = e.NewValue != CheckState.Checked;
			if (!this.grid.ChangeColumnHidden(column, hide))
				e.NewValue = e.CurrentValue;
		}

		private sealed class Entry
		{
			internal Entry(UltraGridColumn column) { this.Column = column; }
			internal UltraGridColumn Column { get; private set; }
			public override string ToString() { return this.Column.Header.Caption ?? this.Column.Key; }
		}
	}

	/// <summary>Stand-in: a column's own text editor: while the grid edits a cell in a control, its value is the control's.</summary>
	internal sealed class GridTextEditor : EditorWithText
	{
		private UltraGridColumn column;

		internal GridTextEditor(UltraGridColumn column) { this.column = column; }

		protected override object GetEditorValue()
		{
			object value;
			UltraGrid grid = this.column.Band == null ? null : this.column.Band.Grid;
			if (grid != null && grid.TryReadHostedValue(this, out value))
				return value;
			return base.GetEditorValue();
		}

		public override string DataValueToText(object dataValue)
		{
			return this.column.FormatValue(dataValue) ?? base.DataValueToText(dataValue);
		}

		/// <summary>Shows the cell's text, wrapped when the column is multi-line.</summary>
		public override EmbeddableUIElementBase GetEmbeddableElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip, EmbeddableUIElementBase previousElement)
		{
			GridCellTextUIElement e = previousElement as GridCellTextUIElement;
			if (e != null && e.Editor == this)
			{
				e.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
				return e;
			}
			return new GridCellTextUIElement(parentElement, owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
		}
	}

	/// <summary>Stand-in: the text of a cell shown by its column's text editor: one line with an ellipsis, or wrapped in a multi-line column.</summary>
	public class GridCellTextUIElement : EditorWithTextUIElement
	{
		public GridCellTextUIElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip)
			: base(parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip) { }

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			UltraGridCell cell = this.OwnerContext as UltraGridCell;
			if (cell == null || this.ChildElements.Count > 0)
			{
				base.DrawForeground(ref drawParams);
				return;
			}
			AppearanceData ad = drawParams.AppearanceData;
			TextFormatFlags flags = TextFormatFlags.NoPrefix;
			if (cell.Column.CellMultiLine == DefaultableBoolean.True)
				flags |= TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis;
			else
				flags |= TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter;
			if (ad.TextHAlign == HAlign.Center) flags |= TextFormatFlags.HorizontalCenter;
			else if (ad.TextHAlign == HAlign.Right) flags |= TextFormatFlags.Right;
			Rectangle r = this.RectInsideBorders;
			r.Inflate(-2, -1);
			Color fore = ad.ForeColor.IsEmpty ? SystemColors.WindowText : ad.ForeColor;
			TextRenderer.DrawText(drawParams.Graphics, cell.Text, drawParams.Font, r, fore, flags);
		}
	}

	/// <summary>Stand-in: a column's own drop-down editor (its value list comes from the column's combo): while the grid edits a cell in a control, its value is the control's.</summary>
	internal sealed class GridComboEditor : EditorWithCombo
	{
		private UltraGridColumn column;

		internal GridComboEditor(UltraGridColumn column) { this.column = column; }

		protected override object GetEditorValue()
		{
			object value;
			UltraGrid grid = this.column.Band == null ? null : this.column.Band.Grid;
			if (grid != null && grid.TryReadHostedValue(this, out value))
				return value;
			return base.GetEditorValue();
		}
	}

	/// <summary>Stand-in: the grid as the owner of its cells' editors: the editors read and write the cells' values through it.</summary>
	internal sealed class GridEditorOwner : EmbeddableEditorOwnerBase
	{
		private UltraGrid grid;

		internal GridEditorOwner(UltraGrid grid) { this.grid = grid; }

		public override object GetValue(object ownerContext)
		{
			UltraGridCell cell = ownerContext as UltraGridCell;
			return cell == null ? null : cell.Value;
		}

		public override bool SetValue(object ownerContext, object value)
		{
			UltraGridCell cell = ownerContext as UltraGridCell;
			if (cell == null)
				return false;
			if (object.Equals(cell.Value, value))
				return true;
			return cell.SetValue(value, true);
		}

		public override Control GetControl(object ownerContext) { return this.grid; }
		public override object GetExternalContext(object ownerContext) { return ownerContext; }
		public override bool IsEnabled(object ownerContext) { return this.grid.Enabled; }

		public override bool IsReadOnly(object ownerContext)
		{
			UltraGridCell cell = ownerContext as UltraGridCell;
			return cell != null && !cell.CanEnterEditMode;
		}

		public override bool IsNullable(object ownerContext)
		{
			UltraGridCell cell = ownerContext as UltraGridCell;
			return cell == null || cell.Column.Nullable != Nullable.Disallow;
		}

		public override bool IsVertical(object ownerContext) { return false; }

		public override IValueList GetValueList(object ownerContext)
		{
			UltraGridCell cell = ownerContext as UltraGridCell;
			return cell == null ? null : cell.Column.ResolveValueList();
		}

		public override string GetDisplayText(object ownerContext)
		{
			UltraGridCell cell = ownerContext as UltraGridCell;
			return cell == null ? string.Empty : cell.Text;
		}

		public override bool ResolveAppearance(object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking, string customArea)
		{
			UltraGridCell cell = ownerContext as UltraGridCell;
			if (cell == null)
				return false;
			this.grid.ResolveCellAppearance(cell, ref appearance, ref requestedProps);
			return true;
		}

		/// <summary>An editor left edit mode (perhaps closed by the program itself): the grid ends its edit too.</summary>
		public override void OnLeaveEditor(EmbeddableEditorBase editor) { this.grid.OnEditorLeft(editor); }
	}

	/// <summary>Stand-in: the grid control.</summary>
	public class UltraGrid : UltraControlBase, ISupportInitialize
	{
		private UltraGridLayout layout;
		private object dataSource;
		private string dataMember = string.Empty;
		private UltraGridRow activeRow;
		private UltraGridCell activeCell;
		private Selected selected;
		private GridKeyActionMappings keyActionMappings = new GridKeyActionMappings();
		private UltraGridUIElement mainElement;
		private GridEditorOwner editorOwner;
		private RowScrollRegion rowScrollRegion;
		private VScrollBar vScrollBar = new VScrollBar();
		private UltraGridRow firstVisibleRow;
		private int layoutSuspended;

		// Edit mode: the cell being edited, its editor and the control hosted over it (if any).
		private UltraGridCell editCell;
		private EmbeddableEditorBase editEditor;
		private Control editControl;
		private bool exitingEditMode;

		public UltraGrid()
		{
			this.layout = new UltraGridLayout(this);
			this.selected = new Selected(this);
			this.mainElement = new UltraGridUIElement(this);
			this.editorOwner = new GridEditorOwner(this);
			this.rowScrollRegion = new RowScrollRegion(this);
			this.vScrollBar.Dock = DockStyle.Right;
			this.vScrollBar.Visible = false;
			this.vScrollBar.Scroll += new ScrollEventHandler(this.OnVScroll);
			this.Controls.Add(this.vScrollBar);
			this.BackColor = SystemColors.Window;
			this.SetStyle(ControlStyles.Selectable, true);
		}

		protected override ControlUIElementBase ControlUIElement { get { return this.mainElement; } }

		#region Properties

		public UltraGridLayout DisplayLayout { get { return this.layout; } }
		public UltraGridUIElement MainUIElement { get { return this.mainElement; } }
		internal GridEditorOwner EditorOwner { get { return this.editorOwner; } }

		/// <summary>The rows of band 0 (empty until the grid is bound).</summary>
		public RowsCollection Rows
		{
			get
			{
				UltraGridBand band = this.layout.Band0;
				if (band == null)
				{
					band = new UltraGridBand("Band 0", 0);
					this.layout.Bands.Add(band);
				}
				return band.Rows;
			}
		}

		public Selected Selected { get { return this.selected; } }
		public GridKeyActionMappings KeyActionMappings { get { return this.keyActionMappings; } }
		public UpdateMode UpdateMode { get; set; }
		public bool ExitEditModeOnLeave { get; set; } = true;
		public RowScrollRegion ActiveRowScrollRegion { get { return this.rowScrollRegion; } }

		/// <summary>The data the grid shows: an UltraDataSource, another list source, or a list.</summary>
		public object DataSource
		{
			get { return this.dataSource; }
			set
			{
				this.dataSource = value;
				this.DataBind();
			}
		}

		public string DataMember
		{
			get { return this.dataMember; }
			set { this.dataMember = value ?? string.Empty; if (this.dataSource != null) this.DataBind(); }
		}

		public void SetDataBinding(object dataSource, string dataMember)
		{
			this.dataMember = dataMember ?? string.Empty;
			this.DataSource = dataSource;
		}

		/// <summary>The grid's state flags, as its key mappings test them.</summary>
		public UltraGridState CurrentState
		{
			get
			{
				UltraGridState s = 0;
				if (this.activeRow != null)
				{
					s |= UltraGridState.Row;
					if (this.activeRow.VisibleIndex == 0) s |= UltraGridState.RowFirst;
					if (this.activeRow == this.GetRow(ChildRow.Last)) s |= UltraGridState.RowLast;
				}
				if (this.activeCell != null)
				{
					s |= UltraGridState.Cell;
					ArrayList cols = this.layout.Band0.OrderedVisibleColumns();
					if (cols.Count > 0 && cols[0] == this.activeCell.Column) s |= UltraGridState.CellFirst;
					if (cols.Count > 0 && cols[cols.Count - 1] == this.activeCell.Column) s |= UltraGridState.CellLast;
					if (this.activeCell.Column.Style == ColumnStyle.CheckBox) s |= UltraGridState.CellCheckBox;
				}
				if (this.IsInEditMode)
					s |= UltraGridState.InEdit;
				return s;
			}
		}

		#endregion

		#region Events

		public event InitializeLayoutEventHandler InitializeLayout;
		public event InitializeRowEventHandler InitializeRow;
		public event BeforeCellUpdateEventHandler BeforeCellUpdate;
		public event CellEventHandler AfterCellUpdate;
		public event CancelableCellEventHandler BeforeCellActivate;
		public event EventHandler AfterCellActivate;
		public event CancelEventHandler BeforeCellDeactivate;
		public event CancelableCellEventHandler BeforeCellListDropDown;
		public event EventHandler AfterRowActivate;
		public event CancelEventHandler BeforeEnterEditMode;
		public event EventHandler AfterEnterEditMode;
		public event EventHandler AfterExitEditMode;
		public event BeforeSortChangeEventHandler BeforeSortChange;
		public event BandEventHandler AfterSortChange;
		public event BeforeColPosChangedEventHandler BeforeColPosChanged;
		public event AfterColPosChangedEventHandler AfterColPosChanged;
		public event BeforeSelectChangeEventHandler BeforeSelectChange;
		public event AfterSelectChangeEventHandler AfterSelectChange;
		public event BeforeRowsDeletedEventHandler BeforeRowsDeleted;
		public event BeforeRowResizeEventHandler BeforeRowResize;
		public event BeforeRowRegionScrollEventHandler BeforeRowRegionScroll;
		public event BeforeRowFilterDropDownEventHandler BeforeRowFilterDropDown;
		public event BeforeRowFilterChangedEventHandler BeforeRowFilterChanged;
		public event BeforeColumnChooserDisplayedEventHandler BeforeColumnChooserDisplayed;
		public event DoubleClickRowEventHandler DoubleClickRow;
		public event DoubleClickHeaderEventHandler DoubleClickHeader;
		public event DoubleClickCellEventHandler DoubleClickCell;
		public event UIElementEventHandler MouseEnterElement;
		public event UIElementEventHandler MouseLeaveElement;

		#endregion

		#region Binding

		/// <summary>Binds to the data source: band 0 takes the columns set up before binding and one for each field of the list; a row is made per list item.</summary>
		public void DataBind()
		{
			if (this.IsInEditMode)
				this.ExitEditMode(true, false);
			IList list = ResolveList(this.dataSource, this.dataMember);
			UltraGridBand band = this.layout.Band0;
			if (band == null || (this.layout.BandsSerializer.Count > 0 && band != this.layout.BandsSerializer[0] && band.Columns.Count == 0))
			{
				band = this.layout.BandsSerializer.Count > 0 ? this.layout.BandsSerializer[0] : new UltraGridBand("Band 0", 0);
				this.layout.Bands.Clear();
				this.layout.Bands.Add(band);
			}
			PropertyDescriptorCollection props = GetItemProperties(list);
			foreach (UltraGridColumn c in band.Columns)
				c.PropertyDescriptor = null;
			if (props != null)
			{
				foreach (PropertyDescriptor pd in props)
				{
					UltraGridColumn c = band.Columns.Find(pd.Name);
					if (c == null)
					{
						c = new UltraGridColumn(pd.Name);
						c.AutoCreated = true;
						band.Columns.Add(c);
					}
					c.PropertyDescriptor = pd;
				}
			}
			// Columns that an earlier binding made for fields the new data source lacks go.
			foreach (UltraGridColumn c in band.Columns.All)
				if (c.AutoCreated && c.PropertyDescriptor == null)
				{
					band.SortedColumns.RemoveNoResort(c);
					band.Columns.Remove(c);
				}
			this.activeCell = null;
			this.activeRow = null;
			this.firstVisibleRow = null;
			this.selected.Rows.Clear();
			this.selected.Cells.Clear();
			IBindingList oldNotifying = this.boundList as IBindingList;
			if (oldNotifying != null)
				oldNotifying.ListChanged -= new ListChangedEventHandler(this.OnBoundListChanged);
			this.boundList = list;
			IBindingList notifying = list as IBindingList;
			if (notifying != null && notifying.SupportsChangeNotification)
				notifying.ListChanged += new ListChangedEventHandler(this.OnBoundListChanged);
			band.Rows.Bind(list ?? new ArrayList());
			band.Rows.SortAndFilter();
			InitializeLayoutEventHandler h = this.InitializeLayout;
			if (h != null)
				h(this, new InitializeLayoutEventArgs(this.layout));
			foreach (UltraGridRow r in band.Rows)
				this.RaiseInitializeRow(r, false);
			this.DirtyLayout();
		}

		private IList boundList;

		/// <summary>A list that reports its changes: rows follow added and removed items, and changed values repaint.</summary>
		private void OnBoundListChanged(object sender, ListChangedEventArgs e)
		{
			if (e.ListChangedType == ListChangedType.ItemChanged)
				this.DirtyLayout();
			else if (!this.Rows.Sync())
				this.ApplySortAndFilter();
		}

		private static IList ResolveList(object source, string member)
		{
			IListSource listSource = source as IListSource;
			if (listSource != null)
				source = listSource.GetList();
			if (!string.IsNullOrEmpty(member) && source != null && !(source is IList))
			{
				PropertyDescriptor pd = TypeDescriptor.GetProperties(source)[member];
				if (pd != null)
					source = pd.GetValue(source);
			}
			IList list = source as IList;
			if (list != null)
				return list;
			IEnumerable items = source as IEnumerable;
			if (items != null && !(source is string))
			{
				ArrayList copy = new ArrayList();
				foreach (object o in items)
					copy.Add(o);
				return copy;
			}
			return null;
		}

		private static PropertyDescriptorCollection GetItemProperties(IList list)
		{
			if (list == null)
				return null;
			ITypedList typed = list as ITypedList;
			if (typed != null)
				return typed.GetItemProperties(null);
			if (list.Count > 0 && list[0] != null)
				return TypeDescriptor.GetProperties(list[0]);
			PropertyInfo indexer = list.GetType().GetProperty("Item", new Type[] { typeof(int) });
			if (indexer != null && indexer.PropertyType != typeof(object))
				return TypeDescriptor.GetProperties(indexer.PropertyType);
			return null;
		}

		/// <summary>Called when rows were made or dropped because the bound list changed.</summary>
		internal void OnRowsChanged(RowsCollection rows, ArrayList added)
		{
			if (this.activeRow != null && !rows.Contains(this.activeRow))
			{
				if (this.IsInEditMode)
					this.ExitEditMode(true, false);
				this.activeRow = null;
				this.activeCell = null;
			}
			foreach (UltraGridRow r in (ArrayList)new ArrayList(this.selected.Rows as ICollection ?? new ArrayList()))
				if (!rows.Contains(r))
					this.selected.Rows.Remove(r);
			foreach (UltraGridRow r in added)
				this.RaiseInitializeRow(r, false);
			if (this.firstVisibleRow != null && !rows.Contains(this.firstVisibleRow))
				this.firstVisibleRow = null;
			if (this.layout.Band0 != null && this.layout.Band0.Rows == rows)
				this.ApplySortAndFilterNoSync();
		}

		internal void RaiseInitializeRow(UltraGridRow row, bool reInitialize)
		{
			InitializeRowEventHandler h = this.InitializeRow;
			if (h != null)
				h(this, new InitializeRowEventArgs(row, reInitialize));
		}

		/// <summary>Re-sorts and re-filters band 0's rows and lays the grid out again.</summary>
		internal void ApplySortAndFilter()
		{
			UltraGridBand band = this.layout.Band0;
			if (band != null)
				band.Rows.SortAndFilter();
			this.DirtyLayout();
		}

		private bool sortingNoSync;

		private void ApplySortAndFilterNoSync()
		{
			if (this.sortingNoSync)
				return;
			this.sortingNoSync = true;
			try
			{
				this.ApplySortAndFilter();
			}
			finally
			{
				this.sortingNoSync = false;
			}
		}

		/// <summary>Writes any edit in progress to the data source.</summary>
		public void UpdateData()
		{
			if (this.IsInEditMode)
				this.ExitEditMode(false, true);
		}

		#endregion

		#region Layout and scrolling

		/// <summary>Marks the layout out of date and repaints.</summary>
		internal void DirtyLayout()
		{
			this.mainElement.DirtyChildElements(false);
			this.UpdateScrollBar();
			if (this.editCell != null && this.editControl != null)
				this.PositionEditControl();
			if (this.layoutSuspended == 0)
				this.Invalidate();
		}

		public new void SuspendLayout() { this.layoutSuspended++; base.SuspendLayout(); }

		// The designer's code sets the grid up between these two: the layout is held until EndInit.
		void ISupportInitialize.BeginInit() { this.SuspendLayout(); }

		void ISupportInitialize.EndInit() { this.ResumeLayout(); }

		public new void ResumeLayout() { this.ResumeLayout(true); }

		public new void ResumeLayout(bool performLayout)
		{
			if (this.layoutSuspended > 0)
				this.layoutSuspended--;
			base.ResumeLayout(performLayout);
			if (this.layoutSuspended == 0)
				this.DirtyLayout();
		}

		public override void Refresh()
		{
			this.Rows.Sync();
			this.mainElement.DirtyChildElements(false);
			this.UpdateScrollBar();
			base.Refresh();
		}

		internal int HorizontalOffset { get { return 0; } }

		internal int RowSelectorWidthResolved
		{
			get
			{
				UltraGridBand band = this.layout.Band0;
				DefaultableBoolean show = band != null && band.Override.RowSelectors != DefaultableBoolean.Default ? band.Override.RowSelectors : this.layout.Override.RowSelectors;
				if (show != DefaultableBoolean.True)
					return 0;
				int w = band != null && band.Override.RowSelectorWidth > 0 ? band.Override.RowSelectorWidth : this.layout.Override.RowSelectorWidth;
				return w > 0 ? w : 15;
			}
		}

		/// <summary>The visible columns in order and the width each gets, after the layout's auto-fit style.</summary>
		internal ArrayList LayoutColumns(int totalWidth, out int[] widths)
		{
			UltraGridBand band = this.layout.Band0;
			ArrayList columns = band == null ? new ArrayList() : band.OrderedVisibleColumns();
			widths = new int[columns.Count];
			int sum = 0;
			for (int i = 0; i < columns.Count; i++)
			{
				widths[i] = ((UltraGridColumn)columns[i]).Width;
				sum += widths[i];
			}
			int available = totalWidth - this.RowSelectorWidthResolved - (this.vScrollBar.Visible ? this.vScrollBar.Width : 0);
			if (columns.Count == 0 || available <= 0)
				return columns;
			if (this.layout.AutoFitStyle == AutoFitStyle.ExtendLastColumn && sum < available)
				widths[widths.Length - 1] += available - sum;
			else if (this.layout.AutoFitStyle == AutoFitStyle.ResizeAllColumns && sum > 0)
			{
				int used = 0;
				for (int i = 0; i < widths.Length; i++)
				{
					widths[i] = i == widths.Length - 1 ? available - used : (int)((long)widths[i] * available / sum);
					used += widths[i];
				}
			}
			return columns;
		}

		/// <summary>The first row in view.</summary>
		internal UltraGridRow FirstVisibleRow
		{
			get
			{
				if (this.firstVisibleRow != null && (this.firstVisibleRow.IsFilteredOut || this.firstVisibleRow.Hidden || !this.Rows.Contains(this.firstVisibleRow)))
					this.firstVisibleRow = null;
				return this.firstVisibleRow;
			}
			set
			{
				if (value == this.firstVisibleRow)
					return;
				BeforeRowRegionScrollEventHandler h = this.BeforeRowRegionScroll;
				if (h != null)
				{
					BeforeRowRegionScrollEventArgs e = new BeforeRowRegionScrollEventArgs(this.rowScrollRegion, this.rowScrollRegion);
					h(this, e);
					if (e.Cancel)
						return;
				}
				this.firstVisibleRow = value;
				this.DirtyLayout();
			}
		}

		private ArrayList VisibleRows()
		{
			ArrayList result = new ArrayList();
			foreach (UltraGridRow r in this.Rows)
				if (!r.IsFilteredOut && !r.Hidden)
					result.Add(r);
			return result;
		}

		internal void ScrollRows(int delta)
		{
			ArrayList rows = this.VisibleRows();
			if (rows.Count == 0)
				return;
			int index = this.FirstVisibleRow == null ? 0 : rows.IndexOf(this.FirstVisibleRow);
			index = Math.Max(0, Math.Min(rows.Count - 1, index + delta));
			this.FirstVisibleRow = index == 0 ? null : (UltraGridRow)rows[index];
		}

		internal void ScrollRowIntoView(UltraGridRow row)
		{
			ArrayList rows = this.VisibleRows();
			int target = rows.IndexOf(row);
			if (target < 0)
				return;
			int first = this.FirstVisibleRow == null ? 0 : Math.Max(0, rows.IndexOf(this.FirstVisibleRow));
			if (target < first)
			{
				this.FirstVisibleRow = target == 0 ? null : row;
				return;
			}
			int height = this.ClientSize.Height - this.mainElement.HeaderHeight;
			int y = 0;
			for (int i = first; i <= target; i++)
				y += ((UltraGridRow)rows[i]).Height;
			while (y > height && first < target)
			{
				y -= ((UltraGridRow)rows[first]).Height;
				first++;
			}
			this.FirstVisibleRow = first == 0 ? null : (UltraGridRow)rows[first];
		}

		private void UpdateScrollBar()
		{
			ArrayList rows = this.VisibleRows();
			int height = this.ClientSize.Height - this.mainElement.HeaderHeight;
			int total = 0;
			foreach (UltraGridRow r in rows)
				total += r.Height;
			bool needed = total > height && rows.Count > 1 && this.layout.Scrollbars != Scrollbars.None && this.layout.Scrollbars != Scrollbars.Horizontal;
			if (this.vScrollBar.Visible != needed)
				this.vScrollBar.Visible = needed;
			if (needed)
			{
				this.vScrollBar.Minimum = 0;
				this.vScrollBar.Maximum = rows.Count - 1;
				this.vScrollBar.LargeChange = 1;
				int first = this.firstVisibleRow == null ? 0 : Math.Max(0, rows.IndexOf(this.firstVisibleRow));
				this.vScrollBar.Value = Math.Min(first, this.vScrollBar.Maximum);
			}
		}

		private void OnVScroll(object sender, ScrollEventArgs e)
		{
			ArrayList rows = this.VisibleRows();
			if (e.NewValue >= 0 && e.NewValue < rows.Count)
				this.FirstVisibleRow = e.NewValue == 0 ? null : (UltraGridRow)rows[e.NewValue];
			// A cancelled scroll leaves the rows where they were; the bar shows where they are.
			int first = this.firstVisibleRow == null ? 0 : Math.Max(0, rows.IndexOf(this.firstVisibleRow));
			e.NewValue = Math.Min(first, this.vScrollBar.Maximum);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			if (!this.IsInEditMode)
				this.ScrollRows(-e.Delta / 120 * 3);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			this.DirtyLayout();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			this.DirtyLayout();
		}

		/// <summary>The first or last row that is not filtered out or hidden.</summary>
		public UltraGridRow GetRow(ChildRow child)
		{
			ArrayList rows = this.VisibleRows();
			if (rows.Count == 0)
				return null;
			return (UltraGridRow)(child == ChildRow.First ? rows[0] : rows[rows.Count - 1]);
		}

		#endregion

		#region Appearance

		internal void ResolveRowAppearance(UltraGridRow row, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraGridBand band = row.Band;
			if (row.Selected)
			{
				if (band.Override.HasSelectedRowAppearance)
					band.Override.SelectedRowAppearance.MergeData(ref appearance, ref requestedProps);
				if (this.layout.Override.HasSelectedRowAppearance)
					this.layout.Override.SelectedRowAppearance.MergeData(ref appearance, ref requestedProps);
				if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
					appearance.BackColor = SystemColors.Highlight;
				if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
					appearance.ForeColor = SystemColors.HighlightText;
			}
			if (row.IsActiveRow)
			{
				if (band.Override.HasActiveRowAppearance)
					band.Override.ActiveRowAppearance.MergeData(ref appearance, ref requestedProps);
				if (this.layout.Override.HasActiveRowAppearance)
					this.layout.Override.ActiveRowAppearance.MergeData(ref appearance, ref requestedProps);
			}
			if (row.HasAppearance)
				row.Appearance.MergeData(ref appearance, ref requestedProps);
			if (band.Override.HasRowAppearance)
				band.Override.RowAppearance.MergeData(ref appearance, ref requestedProps);
			if (this.layout.Override.HasRowAppearance)
				this.layout.Override.RowAppearance.MergeData(ref appearance, ref requestedProps);
			this.layout.Appearance.MergeData(ref appearance, ref requestedProps);
			if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
				appearance.BackColor = SystemColors.Window;
			if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
				appearance.ForeColor = SystemColors.WindowText;
		}

		/// <summary>The cell's appearance: its own, then its row's (selected row colours first), its column's, the band's and the layout's.</summary>
		internal void ResolveCellAppearance(UltraGridCell cell, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraGridBand band = cell.Band;
			if (cell == this.activeCell && this.layout.Override.HasActiveCellAppearance)
				this.layout.Override.ActiveCellAppearance.MergeData(ref appearance, ref requestedProps);
			if (cell.Row.Selected || cell.Selected)
			{
				if (band.Override.HasSelectedRowAppearance)
					band.Override.SelectedRowAppearance.MergeData(ref appearance, ref requestedProps);
				if (this.layout.Override.HasSelectedRowAppearance)
					this.layout.Override.SelectedRowAppearance.MergeData(ref appearance, ref requestedProps);
				if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
					appearance.BackColor = SystemColors.Highlight;
				if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
					appearance.ForeColor = SystemColors.HighlightText;
			}
			if (cell.HasAppearance)
				cell.Appearance.MergeData(ref appearance, ref requestedProps);
			if (cell.Row.HasAppearance)
				cell.Row.Appearance.MergeData(ref appearance, ref requestedProps);
			if (cell.Column.HasCellAppearance)
				cell.Column.CellAppearance.MergeData(ref appearance, ref requestedProps);
			if (band.Override.HasCellAppearance)
				band.Override.CellAppearance.MergeData(ref appearance, ref requestedProps);
			if (this.layout.Override.HasCellAppearance)
				this.layout.Override.CellAppearance.MergeData(ref appearance, ref requestedProps);
			this.ResolveRowAppearance(cell.Row, ref appearance, ref requestedProps);
		}

		/// <summary>Whether the cell shows merged with the one above it, by the column's merge style and evaluator.</summary>
		internal bool IsMergedWithPrevious(UltraGridRow previous, UltraGridRow row, UltraGridColumn column)
		{
			if (previous == null)
				return false;
			MergedCellStyle style = column.MergedCellStyle;
			if (style == MergedCellStyle.Default)
			{
				style = column.Band.Override.MergedCellStyle;
				if (style == MergedCellStyle.Default)
					style = this.layout.Override.MergedCellStyle;
			}
			if (style == MergedCellStyle.Default || style == MergedCellStyle.Never)
				return false;
			if (style == MergedCellStyle.OnlyWhenSorted && !column.Band.SortedColumns.Contains(column))
				return false;
			if (column.MergedCellEvaluator != null)
				return column.MergedCellEvaluator.ShouldCellsBeMerged(previous, row, column);
			object a = previous.Cells[column].Value, b = row.Cells[column].Value;
			if (a == null || b == null || a is DBNull || b is DBNull)
				return false;
			if (!object.Equals(a, b))
				return false;
			if (style == MergedCellStyle.OnCellChange)
			{
				// Merged only while the cells before it in the row merge too.
				foreach (UltraGridColumn c in column.Band.OrderedVisibleColumns())
				{
					if (c == column)
						break;
					if (!object.Equals(previous.Cells[c].Value, row.Cells[c].Value))
						return false;
				}
			}
			return true;
		}

		#endregion

		#region Activation and selection

		public UltraGridRow ActiveRow
		{
			get { return this.activeRow; }
			set
			{
				if (value == this.activeRow)
					return;
				if (this.activeCell != null && (value == null || this.activeCell.Row != value))
				{
					if (!this.DeactivateCell())
						return;
				}
				this.activeRow = value;
				EventHandler h = this.AfterRowActivate;
				if (h != null && value != null)
					h(this, EventArgs.Empty);
				if (value != null)
					this.ScrollRowIntoView(value);
				this.Invalidate();
			}
		}

		public UltraGridCell ActiveCell
		{
			get { return this.activeCell; }
			set
			{
				if (value == this.activeCell)
					return;
				if (this.activeCell != null && !this.DeactivateCell())
					return;
				if (value == null)
				{
					this.Invalidate();
					return;
				}
				CancelableCellEventHandler before = this.BeforeCellActivate;
				if (before != null)
				{
					CancelableCellEventArgs e = new CancelableCellEventArgs(value);
					before(this, e);
					if (e.Cancel)
						return;
				}
				bool rowChanged = this.activeRow != value.Row;
				this.activeCell = value;
				this.activeRow = value.Row;
				if (rowChanged)
				{
					EventHandler rh = this.AfterRowActivate;
					if (rh != null)
						rh(this, EventArgs.Empty);
				}
				EventHandler after = this.AfterCellActivate;
				if (after != null)
					after(this, EventArgs.Empty);
				this.ScrollRowIntoView(value.Row);
				this.Invalidate();
			}
		}

		/// <summary>Leaves the active cell (ending its edit), unless BeforeCellDeactivate cancels.</summary>
		private bool DeactivateCell()
		{
			if (this.IsInEditMode && !this.ExitEditMode(false, true))
				return false;
			CancelEventHandler h = this.BeforeCellDeactivate;
			if (h != null)
			{
				CancelEventArgs e = new CancelEventArgs();
				h(this, e);
				if (e.Cancel)
					return false;
			}
			this.activeCell = null;
			return true;
		}

		/// <summary>Replaces the selected rows, raising BeforeSelectChange (which may cancel) and AfterSelectChange.</summary>
		internal void SelectRows(UltraGridRow[] rows)
		{
			BeforeSelectChangeEventHandler before = this.BeforeSelectChange;
			if (before != null)
			{
				Selected proposed = new Selected();
				proposed.Rows.AddRange(rows);
				BeforeSelectChangeEventArgs e = new BeforeSelectChangeEventArgs(typeof(UltraGridRow), proposed);
				before(this, e);
				if (e.Cancel)
				{
					foreach (UltraGridRow r in rows)
						r.SetSelectedFlag(this.selected.Rows.Contains(r));
					return;
				}
			}
			this.selected.Rows.Clear();
			this.selected.Rows.AddRange(rows);
			AfterSelectChangeEventHandler after = this.AfterSelectChange;
			if (after != null)
				after(this, new AfterSelectChangeEventArgs(typeof(UltraGridRow)));
			this.DirtyLayout();
		}

		private void ToggleRowSelection(UltraGridRow row, bool keepOthers)
		{
			ArrayList rows = new ArrayList();
			if (keepOthers)
				foreach (UltraGridRow r in this.selected.Rows)
					rows.Add(r);
			if (rows.Contains(row))
				rows.Remove(row);
			else
				rows.Add(row);
			this.SelectRows((UltraGridRow[])rows.ToArray(typeof(UltraGridRow)));
		}

		#endregion

		#region Editing

		public bool IsInEditMode { get { return this.editCell != null; } }

		/// <summary>Whether the value in the open editor differs from the cell's.</summary>
		internal bool EditValueChanged
		{
			get
			{
				if (this.editCell == null)
					return false;
				object value;
				if (!this.TryReadEditValue(out value))
					return true;
				return !object.Equals(value, this.editCell.Value);
			}
		}

		/// <summary>Opens the active cell's editor (after BeforeEnterEditMode, which may cancel).</summary>
		internal bool EnterEditMode()
		{
			UltraGridCell cell = this.activeCell;
			if (cell == null || this.editCell == cell)
				return this.editCell == cell && cell != null;
			if (this.IsInEditMode && !this.ExitEditMode(false, true))
				return false;
			if (!cell.CanEnterEditMode)
				return false;
			CancelEventHandler before = this.BeforeEnterEditMode;
			if (before != null)
			{
				CancelEventArgs e = new CancelEventArgs();
				before(this, e);
				if (e.Cancel)
					return false;
			}
			EmbeddableEditorBase editor = cell.EditorResolved;
			if (editor == null)
				return false;
			this.ScrollRowIntoView(cell.Row);
			this.editCell = cell;
			this.mainElement.DirtyChildElements(false);
			CellUIElement cellElement = cell.GetUIElement() as CellUIElement;
			EmbeddableUIElementBase element = null;
			if (cellElement != null)
				foreach (UIElement child in cellElement.ChildElements)
					if (child is EmbeddableUIElementBase)
						element = (EmbeddableUIElementBase)child;
			if (element == null)
				element = editor.GetEmbeddableElement(cellElement, this.editorOwner, cell, true, true, false, false, null);
			this.editEditor = editor;
			if (element == null || !editor.EnterEditMode(element))
			{
				this.editCell = null;
				this.editEditor = null;
				this.DirtyLayout();
				return false;
			}
			// The column's own editors (its editor control or the text editor) edit in a control over the cell.
			if (cell.Editor == null && !cell.Column.HasOwnEditor)
			{
				this.editControl = cell.Column.EditorControl ?? (editor is EditorWithText ? ((EditorWithText)editor).TextBox : null);
				if (this.editControl != null)
					this.ShowEditControl(cell);
			}
			EventHandler after = this.AfterEnterEditMode;
			if (after != null)
				after(this, EventArgs.Empty);
			this.DirtyLayout();
			return true;
		}

		private void ShowEditControl(UltraGridCell cell)
		{
			Control c = this.editControl;
			if (c.Parent != this)
				this.Controls.Add(c);
			TextBox tb = c as TextBox;
			if (tb != null)
				tb.Multiline = cell.Column.CellMultiLine == DefaultableBoolean.True;
			this.WriteEditValue(cell.Value);
			this.PositionEditControl();
			c.Visible = true;
			c.BringToFront();
			c.KeyDown -= new KeyEventHandler(this.OnEditControlKeyDown);
			c.KeyDown += new KeyEventHandler(this.OnEditControlKeyDown);
			ComboBox combo = c as ComboBox;
			if (combo != null)
			{
				combo.DropDown -= new EventHandler(this.OnEditComboDropDown);
				combo.DropDown += new EventHandler(this.OnEditComboDropDown);
			}
			c.Focus();
			if (tb != null)
				tb.SelectAll();
		}

		/// <summary>The cell's drop-down list opens only if BeforeCellListDropDown does not cancel.</summary>
		private void OnEditComboDropDown(object sender, EventArgs e)
		{
			if (this.editCell != null && sender == this.editControl && !this.RaiseBeforeCellListDropDown(this.editCell))
				((ComboBox)sender).DroppedDown = false;
		}

		private void PositionEditControl()
		{
			UIElement e = this.editCell.GetUIElement();
			if (e != null)
				this.editControl.Bounds = e.RectInsideBorders;
			else
				this.editControl.Bounds = Rectangle.Empty;
		}

		/// <summary>Keys typed in the edit control go to the grid's key mappings first (in the InEdit state), then to the plain edit keys.</summary>
		private void OnEditControlKeyDown(object sender, KeyEventArgs e)
		{
			if (!this.IsInEditMode)
				return;
			UltraGridCell before = this.activeCell;
			if (this.mainElement.ProcessKeyDown(e.KeyData))
			{
				e.Handled = true;
				e.SuppressKeyPress = true;
				if (e.KeyCode == Keys.Tab && this.activeCell != before && this.activeCell != null)
					this.EnterEditMode();
				return;
			}
			if (e.KeyCode == Keys.Escape)
			{
				this.ExitEditMode(true, false);
				e.Handled = true;
			}
			else if (e.KeyCode == Keys.Tab)
			{
				if (this.ExitEditMode(false, true))
					this.PerformAction(e.Shift ? UltraGridAction.PrevCell : UltraGridAction.NextCell);
				e.Handled = true;
			}
			else if (e.KeyCode == Keys.Return && !e.Shift)
			{
				TextBox tb = sender as TextBox;
				if (tb == null || !tb.Multiline || e.Control)
				{
					this.ExitEditMode(false, true);
					e.Handled = true;
				}
			}
		}

		/// <summary>The value in the control hosted for the editor, while the grid edits with it.</summary>
		internal bool TryReadHostedValue(EmbeddableEditorBase editor, out object value)
		{
			value = null;
			if (this.editCell == null || this.editEditor != editor || this.editControl == null)
				return false;
			return this.TryReadEditValue(out value);
		}

		/// <summary>Called when an editor has left edit mode; when it was closed outside ExitEditMode, the grid's edit ends here.</summary>
		internal void OnEditorLeft(EmbeddableEditorBase editor)
		{
			if (this.exitingEditMode || this.editEditor != editor || this.editCell == null)
			{
				this.Invalidate();
				return;
			}
			this.exitingEditMode = true;
			try
			{
				this.FinishExit();
			}
			finally
			{
				this.exitingEditMode = false;
			}
		}

		private void FinishExit()
		{
			this.editCell = null;
			this.editEditor = null;
			if (this.editControl != null)
			{
				Control c = this.editControl;
				this.editControl = null;
				c.KeyDown -= new KeyEventHandler(this.OnEditControlKeyDown);
				bool hadFocus = c.ContainsFocus;
				c.Visible = false;
				if (hadFocus)
					this.Focus();
			}
			EventHandler after = this.AfterExitEditMode;
			if (after != null)
				after(this, EventArgs.Empty);
			this.DirtyLayout();
		}

		/// <summary>Reads the value from the control editing the cell, converted to the column's type.</summary>
		private bool TryReadEditValue(out object value)
		{
			value = this.editCell.Value;
			if (this.editControl == null)
			{
				value = this.editEditor == null ? value : this.editEditor.Value;
				return true;
			}
			object raw = ReadControlValue(this.editControl);
			return this.ConvertToColumnType(raw, out value) && this.InRange(value);
		}

		/// <summary>Whether the value lies within the column's MinValue and MaxValue.</summary>
		private bool InRange(object value)
		{
			UltraGridColumn column = this.editCell.Column;
			IComparable v = value as IComparable;
			if (v == null)
				return true;
			try
			{
				if (column.MinValue != null && v.CompareTo(Convert.ChangeType(column.MinValue, value.GetType())) < 0)
					return false;
				if (column.MaxValue != null && v.CompareTo(Convert.ChangeType(column.MaxValue, value.GetType())) > 0)
					return false;
			}
			catch (Exception)
			{
			}
			return true;
		}

		private bool ConvertToColumnType(object raw, out object value)
		{
			UltraGridColumn column = this.editCell.Column;
			Type type = column.DataType;
			value = raw;
			string text = raw as string;
			if (text == null)
				return true;
			if (text.Length == 0)
			{
				value = column.Nullable == Nullable.EmptyString && type == typeof(string) ? (object)string.Empty
					: type == typeof(string) && column.Nullable != Nullable.Null && column.Nullable != Nullable.Nothing ? (object)string.Empty
					: null;
				return true;
			}
			if (type == typeof(string) || type == typeof(object) || type.IsInstanceOfType(raw))
				return true;
			try
			{
				TypeConverter converter = TypeDescriptor.GetConverter(type);
				if (converter != null && converter.CanConvertFrom(typeof(string)))
				{
					value = converter.ConvertFromString(text);
					return true;
				}
			}
			catch (Exception)
			{
			}
			return false;
		}

		private static object ReadControlValue(Control c)
		{
			for (Type t = c.GetType(); t != null && t != typeof(Control); t = t.BaseType)
			{
				PropertyInfo p = t.GetProperty("Value", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (p != null && p.CanRead && p.GetIndexParameters().Length == 0)
					return p.GetValue(c, null);
			}
			return c.Text;
		}

		private void WriteEditValue(object value)
		{
			Control c = this.editControl;
			for (Type t = c.GetType(); t != null && t != typeof(Control); t = t.BaseType)
			{
				PropertyInfo p = t.GetProperty("Value", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (p != null && p.CanWrite && p.GetIndexParameters().Length == 0)
				{
					try
					{
						if (value == null || p.PropertyType.IsInstanceOfType(value))
						{
							p.SetValue(c, value, null);
							return;
						}
					}
					catch (Exception)
					{
					}
					break;
				}
			}
			c.Text = this.editCell.Text;
		}

		/// <summary>Closes the editor; with applyChanges its value is written to the cell (and so to the data source).</summary>
		internal bool ExitEditMode(bool forceExit, bool applyChanges)
		{
			if (this.editCell == null || this.exitingEditMode)
				return true;
			this.exitingEditMode = true;
			try
			{
				UltraGridCell cell = this.editCell;
				EmbeddableEditorBase editor = this.editEditor;
				if (applyChanges && this.editControl != null)
				{
					object value;
					if (!this.TryReadEditValue(out value))
					{
						InvalidValueBehavior behavior = cell.Column.InvalidValueBehavior;
						bool revert = behavior == InvalidValueBehavior.RevertValue || behavior == InvalidValueBehavior.RevertValueAndRetainFocus;
						if (!forceExit && !revert)
							return false;
						applyChanges = false;
					}
					else
						editor.Value = value;
				}
				if (!editor.ExitEditMode(forceExit, applyChanges) && !forceExit)
					return false;
				this.FinishExit();
				return true;
			}
			finally
			{
				this.exitingEditMode = false;
			}
		}

		#endregion

		#region Actions

		public bool PerformAction(UltraGridAction action) { return this.PerformAction(action, false, false); }

		/// <summary>Performs a grid action on the active row or cell.</summary>
		public bool PerformAction(UltraGridAction action, bool shift, bool control)
		{
			switch (action)
			{
				case UltraGridAction.EnterEditMode:
				case UltraGridAction.EnterEditModeAndDropdown:
					return this.EnterEditMode();
				case UltraGridAction.ExitEditMode:
					return this.ExitEditMode(false, true);
				case UltraGridAction.UndoCell:
					return this.ExitEditMode(true, false);
				case UltraGridAction.CommitRow:
					return this.ExitEditMode(false, true);
				case UltraGridAction.ToggleRowSelection:
					if (this.activeRow == null)
						return false;
					this.ToggleRowSelection(this.activeRow, true);
					return true;
				case UltraGridAction.NextCell:
				case UltraGridAction.PrevCell:
				case UltraGridAction.FirstCellInRow:
				case UltraGridAction.LastCellInRow:
					return this.MoveCell(action);
				case UltraGridAction.AboveCell:
				case UltraGridAction.BelowCell:
				case UltraGridAction.PrevRow:
				case UltraGridAction.NextRow:
					return this.MoveRow(action == UltraGridAction.AboveCell || action == UltraGridAction.PrevRow ? -1 : 1);
				case UltraGridAction.FirstRowInGrid:
					return this.ActivateRowKeepColumn(this.GetRow(ChildRow.First));
				case UltraGridAction.LastRowInGrid:
					return this.ActivateRowKeepColumn(this.GetRow(ChildRow.Last));
				case UltraGridAction.DeleteRows:
					UltraGridRow[] rows = new UltraGridRow[this.selected.Rows.Count];
					this.selected.Rows.CopyTo(rows, 0);
					return rows.Length > 0 && this.DeleteRows(rows, true);
				case UltraGridAction.ActivateCell:
					return this.activeCell != null;
				default:
					return false;
			}
		}

		private bool MoveCell(UltraGridAction action)
		{
			if (this.activeCell == null)
				return false;
			ArrayList cols = this.layout.Band0.OrderedVisibleColumns();
			int i = cols.IndexOf(this.activeCell.Column);
			UltraGridRow row = this.activeCell.Row;
			switch (action)
			{
				case UltraGridAction.NextCell: i++; break;
				case UltraGridAction.PrevCell: i--; break;
				case UltraGridAction.FirstCellInRow: i = 0; break;
				default: i = cols.Count - 1; break;
			}
			if (i < 0 || i >= cols.Count)
			{
				ArrayList rows = this.VisibleRows();
				int r = rows.IndexOf(row) + (i < 0 ? -1 : 1);
				if (r < 0 || r >= rows.Count)
					return false;
				row = (UltraGridRow)rows[r];
				i = i < 0 ? cols.Count - 1 : 0;
			}
			return row.Cells[(UltraGridColumn)cols[i]].Activate();
		}

		private bool MoveRow(int delta)
		{
			ArrayList rows = this.VisibleRows();
			if (rows.Count == 0)
				return false;
			int i = this.activeRow == null ? (delta > 0 ? 0 : rows.Count - 1) : rows.IndexOf(this.activeRow) + delta;
			if (i < 0 || i >= rows.Count)
				return false;
			return this.ActivateRowKeepColumn((UltraGridRow)rows[i]);
		}

		private bool ActivateRowKeepColumn(UltraGridRow row)
		{
			if (row == null)
				return false;
			if (this.activeCell != null)
				return row.Cells[this.activeCell.Column].Activate();
			this.ActiveRow = row;
			return this.activeRow == row;
		}

		/// <summary>Deletes the rows' items from the bound list, after BeforeRowsDeleted (which may cancel).</summary>
		internal bool DeleteRows(UltraGridRow[] rows, bool displayPrompt)
		{
			BeforeRowsDeletedEventHandler h = this.BeforeRowsDeleted;
			if (h != null)
			{
				BeforeRowsDeletedEventArgs e = new BeforeRowsDeletedEventArgs(rows, displayPrompt);
				h(this, e);
				if (e.Cancel)
					return false;
				displayPrompt = e.DisplayPromptMsg;
			}
			if (displayPrompt && MessageBox.Show(this.FindForm(), "Delete " + rows.Length + " row(s)?", "Delete Rows", MessageBoxButtons.YesNo) != DialogResult.Yes)
				return false;
			if (this.IsInEditMode)
				this.ExitEditMode(true, false);
			IList list = ResolveList(this.dataSource, this.dataMember);
			Infragistics.Win.UltraWinDataSource.UltraDataRowsCollection dataRows = list as Infragistics.Win.UltraWinDataSource.UltraDataRowsCollection;
			foreach (UltraGridRow r in rows)
			{
				if (dataRows != null)
					dataRows.Remove((Infragistics.Win.UltraWinDataSource.UltraDataRow)r.ListObject);
				else if (list != null && !list.IsReadOnly && !list.IsFixedSize)
					list.Remove(r.ListObject);
			}
			this.Rows.Sync();
			this.DirtyLayout();
			return true;
		}

		#endregion

		#region Sorting, filtering and columns

		/// <summary>A header click: sorts by the column (toggling the direction), after BeforeSortChange (which may cancel).</summary>
		internal void OnHeaderClicked(ColumnHeader header)
		{
			UltraGridColumn column = header.Column;
			UltraGridBand band = column.Band;
			HeaderClickAction action = band.Override.HeaderClickAction != HeaderClickAction.Default ? band.Override.HeaderClickAction : this.layout.Override.HeaderClickAction;
			if (action == HeaderClickAction.Default)
				action = HeaderClickAction.SortMulti;
			if (action != HeaderClickAction.SortMulti && action != HeaderClickAction.SortSingle
				&& action != HeaderClickAction.ExternalSortMulti && action != HeaderClickAction.ExternalSortSingle)
				return;
			if (column.SortIndicator == SortIndicator.Disabled)
				return;
			bool keep = (action == HeaderClickAction.SortMulti || action == HeaderClickAction.ExternalSortMulti) && (Control.ModifierKeys & Keys.Control) != 0;
			SortedColumnsCollection proposed = new SortedColumnsCollection(band, true);
			if (keep)
				foreach (UltraGridColumn c in band.SortedColumns)
					if (c != column)
						proposed.Add(c, c.SortIndicator == SortIndicator.Descending);
			proposed.Add(column, column.SortIndicator == SortIndicator.Ascending);
			this.ChangeSort(band, proposed);
		}

		private void ChangeSort(UltraGridBand band, SortedColumnsCollection proposed)
		{
			if (this.IsInEditMode && !this.ExitEditMode(false, true))
				return;
			BeforeSortChangeEventHandler before = this.BeforeSortChange;
			if (before != null)
			{
				BeforeSortChangeEventArgs e = new BeforeSortChangeEventArgs(band, proposed);
				before(this, e);
				if (e.Cancel)
					return;
			}
			foreach (UltraGridColumn c in band.SortedColumns.ToArray())
			{
				band.SortedColumns.RemoveNoResort(c);
				c.SetSortIndicator(SortIndicator.None);
			}
			foreach (UltraGridColumn c in proposed)
				band.SortedColumns.AddNoResort(c, proposed.IsDescending(c));
			this.ApplySortAndFilter();
			BandEventHandler after = this.AfterSortChange;
			if (after != null)
				after(this, new BandEventArgs(band));
		}

		/// <summary>Whether the column's header shows a filter button.</summary>
		internal bool FilterIconsShown(UltraGridColumn column)
		{
			UltraGridBand band = column.Band;
			DefaultableBoolean allow = column.AllowRowFiltering;
			if (allow == DefaultableBoolean.Default)
				allow = band.Override.AllowRowFiltering != DefaultableBoolean.Default ? band.Override.AllowRowFiltering : this.layout.Override.AllowRowFiltering;
			if (allow != DefaultableBoolean.True)
				return false;
			FilterUIType ui = band.Override.FilterUIType != FilterUIType.Default ? band.Override.FilterUIType : this.layout.Override.FilterUIType;
			return ui != FilterUIType.FilterRow;
		}

		/// <summary>Drops down the column's filter list: (All), (Custom) and the column's values; the choice becomes the column's filter.</summary>
		internal void ShowFilterDropDown(UltraGridColumn column, Rectangle buttonRect)
		{
			ValueList list = new ValueList();
			list.ValueListItems.Add("(All)", "(All)");
			list.ValueListItems.Add("(Custom)", "(Custom)");
			ArrayList seen = new ArrayList();
			foreach (UltraGridRow r in this.Rows)
			{
				object v = r.Cells[column].Value;
				if (v != null && !(v is DBNull) && !seen.Contains(v))
				{
					seen.Add(v);
					list.ValueListItems.Add(v, r.Cells[column].Text);
				}
			}
			BeforeRowFilterDropDownEventHandler h = this.BeforeRowFilterDropDown;
			if (h != null)
			{
				BeforeRowFilterDropDownEventArgs e = new BeforeRowFilterDropDownEventArgs(column, list, this.Rows);
				h(this, e);
				if (e.Cancel)
					return;
			}
			ContextMenuStrip menu = new ContextMenuStrip();
			foreach (ValueListItem item in list.ValueListItems)
			{
				ValueListItem chosen = item;
				ToolStripItem entry = menu.Items.Add(item.DisplayText ?? (item.DataValue == null ? string.Empty : item.DataValue.ToString()));
				entry.Click += delegate { this.OnFilterItemChosen(column, chosen); };
			}
			menu.Show(this, new Point(buttonRect.Left, buttonRect.Bottom));
		}

		private void OnFilterItemChosen(UltraGridColumn column, ValueListItem item)
		{
			string text = item.DataValue as string;
			if (text == "(Custom)")
			{
				using (CustomRowFiltersDialog dialog = new CustomRowFiltersDialog(this))
					dialog.ShowDialog(column.Band.ColumnFilters[column], this.Rows);
				return;
			}
			ColumnFilter filter = new ColumnFilter(column, FilterLogicalOperator.And);
			if (text != "(All)")
				filter.FilterConditions.Add(new FilterCondition(column, FilterComparisionOperator.Equals, item.DataValue));
			this.ChangeRowFilter(filter);
		}

		/// <summary>Makes the filter the column's, after BeforeRowFilterChanged (which may cancel), and re-filters the rows.</summary>
		internal void ChangeRowFilter(ColumnFilter newFilter)
		{
			BeforeRowFilterChangedEventHandler h = this.BeforeRowFilterChanged;
			if (h != null)
			{
				BeforeRowFilterChangedEventArgs e = new BeforeRowFilterChangedEventArgs(newFilter);
				h(this, e);
				if (e.Cancel)
					return;
			}
			newFilter.Column.Band.ColumnFilters[newFilter.Column].CopyFrom(newFilter);
		}

		/// <summary>Shows the column chooser, after BeforeColumnChooserDisplayed (which may cancel).</summary>
		public void ShowColumnChooser()
		{
			using (ColumnChooserDialog dialog = new ColumnChooserDialog(this))
			{
				BeforeColumnChooserDisplayedEventHandler h = this.BeforeColumnChooserDisplayed;
				if (h != null)
				{
					BeforeColumnChooserDisplayedEventArgs e = new BeforeColumnChooserDisplayedEventArgs(dialog);
					h(this, e);
					if (e.Cancel)
						return;
				}
				dialog.ShowDialog(this.FindForm());
			}
		}

		public void ShowColumnChooser(string caption) { this.ShowColumnChooser(); }

		/// <summary>Hides or shows a column, raising BeforeColPosChanged (which may cancel) and AfterColPosChanged.</summary>
		internal bool ChangeColumnHidden(UltraGridColumn column, bool hide)
		{
			ColumnHeader[] headers = { column.Header };
			BeforeColPosChangedEventHandler before = this.BeforeColPosChanged;
			if (before != null)
			{
				BeforeColPosChangedEventArgs e = new BeforeColPosChangedEventArgs(PosChanged.HiddenStateChanged, headers);
				before(this, e);
				if (e.Cancel)
					return false;
			}
			column.Hidden = hide;
			AfterColPosChangedEventHandler after = this.AfterColPosChanged;
			if (after != null)
				after(this, new AfterColPosChangedEventArgs(PosChanged.HiddenStateChanged, headers));
			return true;
		}

		#endregion

		#region Mouse and keys

		/// <summary>A click on a cell activates it, selects its row (or the cell) and opens its editor when the click action says so.</summary>
		internal void OnCellClicked(UltraGridCell cell, MouseButtons button)
		{
			if (!cell.Activate())
				return;
			CellClickAction action = cell.Column.CellClickAction;
			if (action == CellClickAction.Default)
				action = cell.Band.Override.CellClickAction != CellClickAction.Default ? cell.Band.Override.CellClickAction : this.layout.Override.CellClickAction;
			if (action == CellClickAction.Default)
				action = CellClickAction.Edit;
			bool ctrl = (Control.ModifierKeys & Keys.Control) != 0;
			if (action == CellClickAction.RowSelect)
			{
				if (ctrl)
					this.ToggleRowSelection(cell.Row, true);
				else if (!(this.selected.Rows.Count == 1 && this.selected.Rows.Contains(cell.Row)))
					this.SelectRows(new UltraGridRow[] { cell.Row });
				return;
			}
			if (this.selected.Rows.Count > 0 && !ctrl)
				this.SelectRows(new UltraGridRow[0]);
			if (action == CellClickAction.CellSelect)
			{
				this.selected.Cells.Clear();
				this.selected.Cells.Add(cell);
				AfterSelectChangeEventHandler after = this.AfterSelectChange;
				if (after != null)
					after(this, new AfterSelectChangeEventArgs(typeof(UltraGridCell)));
				this.Invalidate();
				return;
			}
			if (button == MouseButtons.Left && (action == CellClickAction.Edit || action == CellClickAction.EditAndSelectText))
				this.EnterEditMode();
		}

		internal void OnRowSelectorClicked(UltraGridRow row, bool keepOthers, MouseButtons button)
		{
			if (this.IsInEditMode && !this.ExitEditMode(false, true))
				return;
			this.ActiveRow = row;
			if (keepOthers)
				this.ToggleRowSelection(row, true);
			else
				this.SelectRows(new UltraGridRow[] { row });
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (!this.Focused && !this.ContainsFocus)
				this.Focus();
			UIElement element = this.mainElement.ElementFromPoint(e.Location);
			for (UIElement el = element; el != null; el = el.Parent)
			{
				if (el is FilterDropDownButtonUIElement)
				{
					UltraGridColumn c = el.GetContext(typeof(UltraGridColumn)) as UltraGridColumn;
					if (c != null && e.Button == MouseButtons.Left)
						this.ShowFilterDropDown(c, el.Rect);
					break;
				}
				if (el is HeaderUIElement)
				{
					ColumnHeader header = ((HeaderUIElement)el).Header as ColumnHeader;
					if (header != null && e.Button == MouseButtons.Left && this.IsOnSizingEdge(el, e.Location))
					{
						this.sizingColumn = header.Column;
						this.sizingStartX = e.X;
						this.sizingStartWidth = el.Rect.Width;
					}
					else
					{
						this.pressedHeader = header;
						this.pressedAt = e.Location;
					}
					break;
				}
				if (el is RowSelectorUIElement)
				{
					UltraGridRow row = ((RowSelectorUIElement)el).Row;
					if (row != null)
						this.OnRowSelectorClicked(row, (Control.ModifierKeys & Keys.Control) != 0, e.Button);
					break;
				}
				if (el is CellUIElement)
				{
					this.OnCellClicked(((CellUIElement)el).Cell, e.Button);
					break;
				}
			}
			base.OnMouseDown(e);
		}

		private ColumnHeader pressedHeader;
		private Point pressedAt;
		private UltraGridColumn sizingColumn;
		private int sizingStartX;
		private int sizingStartWidth;

		/// <summary>Whether the point is on the right edge of a header whose column may be sized.</summary>
		private bool IsOnSizingEdge(UIElement headerElement, Point p)
		{
			if (Math.Abs(headerElement.Rect.Right - p.X) > 3)
				return false;
			ColumnHeader header = ((HeaderUIElement)headerElement).Header as ColumnHeader;
			if (header == null || header.Column.LockedWidth)
				return false;
			UltraGridBand band = header.Column.Band;
			AllowColSizing sizing = band.Override.AllowColSizing != AllowColSizing.Default ? band.Override.AllowColSizing : this.layout.Override.AllowColSizing;
			return sizing != AllowColSizing.None;
		}

		private bool ColumnMovingAllowed(UltraGridBand band)
		{
			AllowColMoving moving = band.Override.AllowColMoving != AllowColMoving.Default ? band.Override.AllowColMoving : this.layout.Override.AllowColMoving;
			return moving != AllowColMoving.NotAllowed;
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			ColumnHeader pressed = this.pressedHeader;
			UltraGridColumn sizing = this.sizingColumn;
			this.pressedHeader = null;
			this.sizingColumn = null;
			if (sizing != null)
				this.SizeColumn(sizing, Math.Max(5, this.sizingStartWidth + e.X - this.sizingStartX));
			else if (pressed != null && e.Button == MouseButtons.Left)
			{
				UIElement at = this.mainElement.ElementFromPoint(e.Location);
				HeaderUIElement h = at == null ? null : at.GetAncestor(typeof(HeaderUIElement)) as HeaderUIElement;
				bool dragged = Math.Abs(e.X - this.pressedAt.X) > 4;
				if (h != null && h.Header == pressed && !dragged)
					this.OnHeaderClicked(pressed);
				else if (h != null && dragged && h.Header is ColumnHeader && h.Header != pressed && this.ColumnMovingAllowed(pressed.Column.Band))
					this.MoveColumn(pressed.Column, ((ColumnHeader)h.Header).Column);
			}
			base.OnMouseUp(e);
		}

		/// <summary>Sizes a column, raising BeforeColPosChanged (which may cancel) and AfterColPosChanged.</summary>
		private void SizeColumn(UltraGridColumn column, int width)
		{
			ColumnHeader[] headers = { column.Header };
			BeforeColPosChangedEventHandler before = this.BeforeColPosChanged;
			if (before != null)
			{
				BeforeColPosChangedEventArgs e = new BeforeColPosChangedEventArgs(PosChanged.Sized, headers);
				before(this, e);
				if (e.Cancel)
					return;
			}
			column.Width = width;
			AfterColPosChangedEventHandler after = this.AfterColPosChanged;
			if (after != null)
				after(this, new AfterColPosChangedEventArgs(PosChanged.Sized, headers));
		}

		/// <summary>Moves a column to the place of another, raising BeforeColPosChanged (which may cancel) and AfterColPosChanged.</summary>
		private void MoveColumn(UltraGridColumn column, UltraGridColumn target)
		{
			ColumnHeader[] headers = { column.Header };
			BeforeColPosChangedEventHandler before = this.BeforeColPosChanged;
			if (before != null)
			{
				BeforeColPosChangedEventArgs e = new BeforeColPosChangedEventArgs(PosChanged.Moved, headers);
				before(this, e);
				if (e.Cancel)
					return;
			}
			UltraGridBand band = column.Band;
			ArrayList order = new ArrayList();
			foreach (UltraGridColumn c in band.Columns)
				order.Add(c);
			order.Sort(new VisiblePositionOrder());
			int to = order.IndexOf(target);
			order.Remove(column);
			order.Insert(Math.Min(to, order.Count), column);
			for (int i = 0; i < order.Count; i++)
				((UltraGridColumn)order[i]).Header.VisiblePosition = i;
			this.DirtyLayout();
			AfterColPosChangedEventHandler after = this.AfterColPosChanged;
			if (after != null)
				after(this, new AfterColPosChangedEventArgs(PosChanged.Moved, headers));
		}

		private sealed class VisiblePositionOrder : IComparer
		{
			public int Compare(object x, object y)
			{
				UltraGridColumn a = (UltraGridColumn)x, b = (UltraGridColumn)y;
				int c = a.Header.VisiblePosition.CompareTo(b.Header.VisiblePosition);
				return c != 0 ? c : a.Index.CompareTo(b.Index);
			}
		}

		private UIElement lastHovered;

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			UIElement hovered = this.mainElement.ElementFromPoint(e.Location);
			HeaderUIElement overHeader = hovered == null ? null : hovered.GetAncestor(typeof(HeaderUIElement)) as HeaderUIElement;
			if (this.sizingColumn != null || (overHeader != null && this.IsOnSizingEdge(overHeader, e.Location)))
				this.Cursor = Cursors.SizeWE;
			UIElement element = this.mainElement.ElementFromPoint(e.Location);
			if (element != this.lastHovered)
			{
				UIElement old = this.lastHovered;
				this.lastHovered = element;
				UIElementEventHandler leave = this.MouseLeaveElement;
				if (old != null && leave != null)
					leave(this, new UIElementEventArgs(old));
				UIElementEventHandler enter = this.MouseEnterElement;
				if (element != null && enter != null)
					enter(this, new UIElementEventArgs(element));
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			UIElement old = this.lastHovered;
			this.lastHovered = null;
			UIElementEventHandler leave = this.MouseLeaveElement;
			if (old != null && leave != null)
				leave(this, new UIElementEventArgs(old));
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			Point p = this.PointToClient(Control.MousePosition);
			UIElement element = this.mainElement.ElementFromPoint(p);
			for (UIElement el = element; el != null; el = el.Parent)
			{
				if (el is HeaderUIElement)
				{
					this.RaiseDoubleClickHeader(((HeaderUIElement)el).Header);
					return;
				}
				if (el is RowSelectorUIElement)
				{
					UltraGridRow row = ((RowSelectorUIElement)el).Row;
					if (row != null)
						this.RaiseDoubleClickRow(row, RowArea.RowSelectorArea);
					return;
				}
				if (el is CellUIElement)
				{
					UltraGridCell cell = ((CellUIElement)el).Cell;
					this.RaiseDoubleClickCell(cell);
					this.RaiseDoubleClickRow(cell.Row, RowArea.CellArea);
					return;
				}
			}
		}

		internal void RaiseDoubleClickHeader(HeaderBase header)
		{
			DoubleClickHeaderEventHandler h = this.DoubleClickHeader;
			if (h != null)
				h(this, new DoubleClickHeaderEventArgs(header));
		}

		internal void RaiseDoubleClickRow(UltraGridRow row, RowArea area)
		{
			DoubleClickRowEventHandler h = this.DoubleClickRow;
			if (h != null)
				h(this, new DoubleClickRowEventArgs(row, area));
		}

		internal void RaiseDoubleClickCell(UltraGridCell cell)
		{
			DoubleClickCellEventHandler h = this.DoubleClickCell;
			if (h != null)
				h(this, new DoubleClickCellEventArgs(cell));
		}

		internal bool RaiseBeforeCellUpdate(UltraGridCell cell, object newValue)
		{
			BeforeCellUpdateEventHandler h = this.BeforeCellUpdate;
			if (h == null)
				return true;
			BeforeCellUpdateEventArgs e = new BeforeCellUpdateEventArgs(cell, newValue);
			h(this, e);
			return !e.Cancel;
		}

		internal void RaiseAfterCellUpdate(UltraGridCell cell)
		{
			CellEventHandler h = this.AfterCellUpdate;
			if (h != null)
				h(this, new CellEventArgs(cell));
		}

		/// <summary>Asks before a cell's drop-down list opens (the handler may cancel).</summary>
		internal bool RaiseBeforeCellListDropDown(UltraGridCell cell)
		{
			CancelableCellEventHandler h = this.BeforeCellListDropDown;
			if (h == null)
				return true;
			CancelableCellEventArgs e = new CancelableCellEventArgs(cell);
			h(this, e);
			return !e.Cancel;
		}

		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
				case Keys.Tab:
				case Keys.Return:
				case Keys.Escape:
				case Keys.Home:
				case Keys.End:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		/// <summary>Raises KeyDown, then runs the key's mapped action unless a handler handled the key.</summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.Handled)
				return;
			if (this.mainElement.ProcessKeyDown(e.KeyData))
				e.Handled = true;
		}

		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);
			if (this.ExitEditModeOnLeave && this.IsInEditMode)
				this.ExitEditMode(false, true);
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.IsInEditMode)
				this.ExitEditMode(true, false);
			IBindingList notifying = this.boundList as IBindingList;
			if (disposing && notifying != null)
				notifying.ListChanged -= new ListChangedEventHandler(this.OnBoundListChanged);
			base.Dispose(disposing);
		}
	}
}
