namespace ILOG.Views.Windows.Forms {
	using System;
	using System.ComponentModel;
	using System.Collections;
	using System.Drawing;
	using System.Runtime.CompilerServices;
	using System.ComponentModel.Design;
	using System.Windows.Forms;

	/// <summary>
	/// Represents a tree grid.
	/// <see cref="ITreeModel" />
	/// </summary>
	public partial class TreeTable : System.Windows.Forms.Control, IRowController, ISupportInitialize {

		/// <summary>
		/// Counts the rows shown for node's subtree, not counting node itself, and appends them to
		/// list in display order when list is not null. When _hideExpandedParents is set, an
		/// expanded non-leaf child shows only its descendants and takes no row of its own.
		/// Otherwise every child comes before its descendants.
		/// </summary>
		private int ComputeVisibleRows(object node,
									   ArrayList list) {

			int count = _view.GetChildCount (node);
			int result = 0;
			for (int i = 0; i < count; i++) {
				object child = _view.GetChild (node, i);
				if (!_hideExpandedParents) {
					if (list != null) list.Add (child);
					result++;
				}

				bool expanded = IsRowExpanded(child);
				if (expanded) {
					result += ComputeVisibleRows (child, list);
				}

				// Here the child is added after its subtree, so a hidden expanded parent produces
				// no row. Leaves and collapsed nodes still produce exactly one row.
				if (_hideExpandedParents) {
					if (_view.IsLeaf(child) || !expanded) {
						if (list != null) list.Add (child);
						result ++;
					}
				}
			}
			return result;
		}

		private int GetVisibleRowCount (object node) {
			return ComputeVisibleRows (node, null);
		}

		/// <summary>
		/// Inserts the rows for the added children at index in one call. With _hideExpandedParents
		/// set, a child is listed after its descendants, and only when it is a leaf or AutoExpand
		/// is off.
		/// </summary>
		private void AddNodesInternal (object node,
									   int    index,
									   object[] children) {

			ArrayList list = new ArrayList (2048);
			for (int i = 0; i < children.Length; i++) {
				if (!_hideExpandedParents) {
					list.Add (children[i]);
				}
				if (AutoExpand) {
					list.AddRange (GetVisibleRows (children[i]));
				}
				if (_hideExpandedParents && (_view.IsLeaf (children[i]) || !AutoExpand)) {
					list.Add (children[i]);
				}
			}
			InsertRows (index, list, false);
		}

		 private void RemoveNodesInternal (object node,
										   int    index,
										   object[] children) {

		  if (children.Length == 0) {
			return;
		  }

		  int startRow;

		  if (children [0] != null) {
			startRow = IndexOfRow (children [0]);
		  }  else {
			object row2;
			if (index == 0) {
			  row2 = node;
			}
			else {
			  row2 = GetChild (node, index - 1);
			  object row2bis = GetLastDescendant (row2);
			  if (row2bis != null) row2 = row2bis;
			}
			startRow = (row2 == 
			  null ? 0 : IndexOfRow (row2) + 1);
		  }

		  object afterRow;
		  if (index < GetChildCount (node)) {
			afterRow = GetChild (node, index);
		  }
		   else { 
			if (node != null) {
			  bool expanded = IsRowExpanded (node);
			  if (expanded) {
				if (AutoExpand) {
				  _expandedCollapsedRows.Add 
					(node);
				}
				else {
				  _expandedCollapsedRows.Remove
					(node);
				}
			  }
			  afterRow = GetNextVisible (node); 
			  if (expanded) {
				if (AutoExpand) {
				  _expandedCollapsedRows.Remove 
					(node);
				}
				else {
				  _expandedCollapsedRows.Add
					(node);
				}
			  }
			} else {
			  afterRow = null;
			}
		  }
		  int endRow;
		  
		  if (afterRow == null) {
			endRow = RowCount - 1;
		  } else {
			endRow = IndexOfRow (afterRow) - 1;
		  }

		  RemoveRows (startRow, endRow - startRow + 1, false);

	} 

		/// <summary>
		/// Gets or sets the value of the current column.
		/// The <b>CurrentCell</b> property is the location of the highlighted cell. 
		/// The value of this property can be set from the user interface by clicking
		/// a cell in the grid.
		/// </summary>
		/// <value> An integer indicating the current column index. </value>
		/// <remarks>
		/// <note type="caution">In a grid hierarchy (created when using a master-detail
		/// <see cref="ITreeModel"/>), <b>CurrentColumn</b> refers to the current column in the current grid.
		/// When the current cell is the top grid, its value is zero. </note>
		/// </remarks>
		/// <seealso cref="CurrentCellChanged" />
		/// <seealso cref="SetCurrentCell" />
		/// <seealso cref="CurrentRow" />
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int CurrentColumn {
			get { return _currentCol; }
			set { if (_currentCol != value) SetCurrentCell(_currentRow,value); }
		}

		/// <summary>
		/// Occurs when the current cell is changed on the control.
		/// </summary>
 		[Description("Occurs when the current cell is changed on the control.")]
		[Category("Property Changed")] public event EventHandler CurrentCellChanged {
			add    { Events.AddHandler        (EventCurrentCellChanged,value); }
			remove { Events.RemoveHandler     (EventCurrentCellChanged,value); }
		}

		/// <summary> Sets the current cell of the control.
		/// <para>
		/// The <b>CurrentCell</b> property is the location of the highlighted cell. This cell can be 
		/// set from the user interface by clicking a cell in the grid.
		/// </para>
		/// <para>
		/// The <see cref="CurrentCellChanged" /> event is raised when the current cell is changed.
		/// </para>
		/// </summary>
		/// <param name="row">An integer indicating the current row index.</param>
		/// <param name="column">An integer indicating the current column index.</param>
		/// <remarks>
		/// <note type="caution">In a grid hierarchy (created when using a master-detail
		/// <see cref="ITreeModel"/>), <b>RowNumber</b> refers to the current row in the current grid.
		/// When the current cell is the root grid of the hierarchy, its value is zero.</note>
		/// </remarks>
		/// <seealso cref="CurrentCellChanged" />
		/// <seealso cref="CurrentColumn" />
		/// <seealso cref="CurrentRow" />
		public void SetCurrentCell (int row, int column) {
			int cnt = RowCount;
			int cols = Columns.Count;
			if ((cnt == 0 && row != 0 ) ||
				(cols == 0 && column != 0) ||
 				(cnt != 0 && (row < 0 || row >= cnt)) ||
				(cols != 0 && (column < 0 || column >= cols))) {
				throw new System.IndexOutOfRangeException ("row or column is out of range");
			}

			if (_currentRow != row || _currentCol != column) {
				InternalValidateEditing ();
				if (cnt != 0) InvalidateRow (_currentRow);
				_currentRow = row;
				_currentCol = column;
				if (cnt != 0) InvalidateRow (_currentRow);
				OnCurrentCellChanged (EventArgs.Empty);
			}
		}

		/// <summary>
		/// Raises the CurrentCellChanged event.
		/// This method is called from <see cref="SetCurrentCell" />.
		/// </summary>
		/// <param name="e">An <see cref="System.EventArgs"/> that contains the event data.</param> 
		/// <seealso cref="SetCurrentCell" />
		protected virtual void OnCurrentCellChanged (EventArgs e) {
			FireEvent (EventCurrentCellChanged, e);
		}
		   

		/// <summary>
		/// Gets the value of the TreeModelView.
		/// This is a utility to simplify navigation in the tree. Modifications to the 
		/// <b>TreeModelView</b> are reflected in the <see cref="TreeTable"/>, but
		/// setting the object to a new <b>TreeModelView</b> does not have any effect. 
		/// To set the value of a tree, set <see cref="TreeModel"/> to a new <see cref="ITreeModel"/>.
		/// </summary>
		/// <value>
		/// <para>
		/// Utility that helps access and manipulate the underlying data in this <see cref="TreeTable"/>.</para></value>
		/// <seealso cref="TreeModel" />
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TreeModelView TreeModelView 
		{ 
		  get { return _view; }
		}
		 
		/// <summary>
		/// Gets or sets the Tree Model object 
		/// that contains the data to display in the table.
		/// </summary>
 		/// <value> A new <see cref="ITreeModel" />, or an <b>ITreeModel</b> that was
 		/// assigned to this property previously.</value>
		/// <remarks>
		/// Setting this property to a new <b>ITreeModel</b> raises
		/// the <see cref="TreeModelChanged"/> event. 
		/// The <see cref="TreeModelView" /> must be initialized before the <see cref="TreeTable" /> is initialized.
		/// </remarks>
		[Category("Data"), Description("The Tree Model object that contains the data to display in the table.")]
		public ITreeModel TreeModel 
		{
		  get { return _view.TreeModel; }
		  set {
			if (_view.TreeModel != value) {
			  _view.TreeModel = value;
			  RefreshFromModel ();
			  OnTreeModelChanged (EventArgs.Empty);
			}
		  }
		}
		
		/// <summary>
		/// Occurs when the TreeModel property is changed on the control.
		/// </summary>
		[Description("Occurs when the TreeModel property is changed on the control.")]
		[Category("Property Changed")] public event EventHandler TreeModelChanged {
			add { Events.AddHandler(EventTreeModelChanged,value); }
			remove { Events.RemoveHandler(EventTreeModelChanged,value); }
		}

		/// <summary>
		/// This method is called when the model changes.
		/// </summary>
		/// <param name="sender">Object that generated the notification.</param>
		/// <param name="e">Contains the notification action and the nodes that have been changed.</param>
		private void TreeChanged (object sender, TreeModelChangeEventArgs e) {
		  switch (e.Action) {
			case TreeModelAction.Reset: {
			  NodesReset (e);
			  break;
			}
			case TreeModelAction.PropertyChange: {
			  NodesChanged (e);
			  break;
			}
			case TreeModelAction.Add: {
			  NodesAdded (e);
			  break;
			}
			case TreeModelAction.Delete: {
			  NodesDeleted (e);
			  break;
			}
			case TreeModelAction.Move: {
			  NodesMoved(e);
			  break;
			}
		  }
		}

		/// <summary>
		/// Raises the TreeModelChanged event.
		/// This method is called from <see cref="TreeModel" />.
		/// </summary>
		/// <param name="e">An <see cref="System.EventArgs"/> that contains the event data.</param>
		protected virtual void OnTreeModelChanged (EventArgs e) {
		  FireEvent (EventTreeModelChanged, e);
		}

		/// <summary>
		/// Callback method called whenever nodes have moved
		/// </summary>
		protected virtual void NodesMoved(TreeModelChangeEventArgs e) {
		  if (e.Node == null)
			return;

		  // remember the old and new row index
		  int oldOfs = e.OldParent != null ? IndexOfRow(e.OldParent) : 0;
		  int newOfs = e.NewParent != null ? IndexOfRow(e.NewParent) : 0;

		  // do nothing if the node isn't visible
		  if ((oldOfs == -1) && (newOfs == -1)) {
			return;
		  }

			// find the nodes that will need to change position
			ArrayList rows = new ArrayList ();
			rows.Add (e.Node);
			// The moved node takes its visible descendants with it, so removal and insertion both
			// use rows.Count as the block length.
			if (IsRowExpanded(e.Node))
			  rows.AddRange (GetVisibleRows (e.Node));

			// save stuff
			object row = RowCount > 0 ? GetValueAt(CurrentRow) : null;
			int col = CurrentColumn;
			ILOG.Views.Internal.Collections.HashSet selection = (ILOG.Views.Internal.Collections.HashSet) _selectedRows.Clone ();
			object firstVisible = RowCount > 0 ? GetValueAt(FirstVisibleRow) : null;

			// repaint the area around the old node's former parent  
			if (oldOfs != -1) {
			  if (IsRowExpanded(e.OldParent)) {
				// node deleted
				int oldIndex = IndexOfRow (e.Node);       
				RemoveRows (oldIndex, rows.Count, true);
			  }
  		      else if (CanInvalidate) {
			    InvalidateRow (oldOfs);
			    OnRowControllerChanged (new RowControllerChangeEventArgs (RowControllerAction.Change, oldOfs));
			  }
			}

			// repaint the area around the node's new parent
			if (newOfs != -1) {
			  if (IsRowExpanded (e.NewParent)) {
				// node inserted
				object predecessor = GetPreviousVisible (e.Node);
				int newIndex = predecessor == null ? 0 : IndexOfRow (predecessor) + 1;
				InsertRows (newIndex, rows, true);
			  }
			  else if (CanInvalidate) {
				InvalidateRow (newOfs);
				OnRowControllerChanged (new RowControllerChangeEventArgs (RowControllerAction.Change, newOfs));
			  }
			}

			if (row != null) {
			  int ind = IndexOfRow (row);
			  if (ind != -1) {
				SetCurrentCell (ind, col);
			  }
			}
			foreach (TableRow tr in selection)
			{
			  int ind = IndexOfRow (tr.value);
			  if (ind != -1) {
  				SetSelected (ind, true);
			  }
			}
			if (firstVisible != null) {
			  int ind = IndexOfRow (firstVisible);
			  if (ind != -1) {
				FirstVisibleRow = ind;
			  }
			}
		}

		void ResetTableColumnDescriptors () {
		  foreach (TableColumn col in Columns) {
			if (col.MappingName != null && col.MappingName.Length > 0) {
			  if (col.PropertyDescriptor != null)
				col.ResetPropertyDescriptor ();
			}
		  }
		}
		/// <summary>
		/// Callback method called whenever nodes are being reset.
		/// </summary>
		protected virtual void NodesReset(TreeModelChangeEventArgs e) {
		  if (e.Node == null) {
		    // this means the whole grid's data has changed
		    ResetTableColumnDescriptors ();
			RefreshNode (null);
		  }
		  else {
			if (e.Children == null) {
			  RefreshNode (e.Node);
			}
			else {
			  foreach (object o in e.Children) {
				RefreshNode (o);
			  }
			}
		  }
		}

		/// <summary>
		/// Callback method called whenever nodes have been deleted.
		/// Internal structures should be updated.
		/// The notification is sent after the model change has been done.
		/// </summary>
		protected virtual void NodesDeleted(TreeModelChangeEventArgs e) {
		  // do the dirty work only if the node is visible
		  if (IsRowVisible (e.Node)) {
			bool expanded = IsRowExpanded(e.Node);
			if (expanded) {
				RemoveNodesInternal(e.Node, e.Index, e.Children);
			}
			else if (CanInvalidate) {
			  InvalidateRow (IndexOfRow (e.Node));
			}
		  }

		  UpdateExpandedCollapsedRows ();
		  UpdateTableRowsCache ();
		}

		/// <summary>
		/// Callback method called whenever nodes have been added.
		/// Internal structures should be updated.
		/// The notification is sent after the model change has been done.
		/// </summary>
		protected virtual void NodesAdded(TreeModelChangeEventArgs e) {
		  // see if we need to update the UI
		  if (IsRowVisible (e.Node)) {
			// if the parent row is expanded, then do the magic
			bool expanded = IsRowExpanded (e.Node);
			if (expanded) {
				// This reads e.Children[0] with no length check, so an Add event is expected to
				// carry at least one child.
				object predecessor = GetPreviousVisible (e.Children [0]);
				int newIndex = predecessor == null ? 0 : IndexOfRow (predecessor) + 1;
				AddNodesInternal(e.Node, newIndex, e.Children);
			}
			else if (CanInvalidate) {
			  InvalidateRow (IndexOfRow (e.Node));
			}
		  }
		}

		/// <summary>
		/// Determine whether the row should be fully invalidated for the
		/// given property that was changed.
		/// </summary>
		/// <param name="propertyName">name of the property, or null to determine the result
		/// if all properties are changed.</param>
		/// <returns>True if the row should be fully invalidated.</returns>
		protected virtual bool ShouldInvalidateRow(string propertyName) {
		  if (propertyName == null || RowCount == 0) return true;
		  object o = null;
		  int row = 0;
		  o = GetValueAt(row++);
		  while (o == null && row < RowCount) {
			o = GetValueAt(row++);
		  }
		  if (o == null) return true;

		  PropertyDescriptorCollection props = TypeDescriptor.GetProperties(o);
		  if (props != null) {
			PropertyDescriptor pd = props.Find(propertyName,false);
			if (pd != null) {
			  return pd.Attributes[typeof(RefreshPropertiesAttribute)] != null &&
					 ((RefreshPropertiesAttribute)pd.Attributes[typeof(RefreshPropertiesAttribute)]).RefreshProperties != RefreshProperties.None;
			}
		  }
		  return false;
		}

		/// <summary>
		/// Callback method called whenever columns data has changed.
		/// </summary>
		protected virtual void NodesChanged(TreeModelChangeEventArgs e) {
		  if (RowCount == 0) return;
  
		  int[] rows = e.Nodes != null ? new int[e.Nodes.Length] : null;
		  if (rows != null) {
		    int i =0; 
			foreach (object o in e.Nodes) {
			  rows[i++] = IndexOfRow(o);
			}
		  }
  
  
  
		  bool invalidateRow = ShouldInvalidateRow(e.Property);
		  foreach (TableColumn c in Columns) {
			c.RowsChanged(e.Nodes, rows, invalidateRow ? null : e.Property);
		  }
  
		  if (e.Nodes == null) {
			if (CanInvalidate) {
			  if (invalidateRow) {
				StopEditing();
				InternalInvalidate();
			  }
			  else {
				for (int col = 0; col < Columns.Count; col++) {
				  TableColumn c = Columns[col];
				  if (c.ShouldInvalidateColumn(e.Property)) {
					// An editor that is currently writing the value itself, flagged by
					// _settingValueWithEditor, is not stopped by the change it causes.
					if (_editingColumn == col && !_settingValueWithEditor) {
					  StopEditing();
					}
					InvalidateColumn (c);
				  }
				}
			  }
			}
			OnRowControllerChanged(new RowControllerChangeEventArgs (RowControllerAction.Change));
		  }
		  else {
			// filter out rows that are not currently visible
			ArrayList list = new ArrayList(e.Nodes.Length);
			foreach (int row in rows) {
			  if (row != -1) list.Add(row);
			}
			int[] visible = (int[]) list.ToArray (typeof(int));
  
			if (invalidateRow) {
			  // Beyond 49 visible rows, one full repaint and one change notification replace the
			  // per-row work.
			  if (visible.Length < 50) {
				foreach (int row in visible) {
				  if (_editingRow == row && !_settingValueWithEditor) {
					StopEditing();
				  }
				  InvalidateRow (row);
				  OnRowControllerChanged (new RowControllerChangeEventArgs (RowControllerAction.Change, row));
				}
			  }
			  else {
				StopEditing();
				InternalInvalidate();
				OnRowControllerChanged (new RowControllerChangeEventArgs (RowControllerAction.Change));
			  }
			}
			else {
			  for (int col = 0; col < Columns.Count; col++) {
				TableColumn c = Columns[col];
				if (c.ShouldInvalidateColumn(e.Property)) {
				  if (visible.Length < 50) {
					foreach (int row in visible) {
					  if (IsEditing() &&
						  _editingRow == row &&
						  _editingColumn == col &&
						  !_settingValueWithEditor) {
						StopEditing();
					  }
					  InvalidateCell (row, col);
					  OnRowControllerChanged (new RowControllerChangeEventArgs (RowControllerAction.Change, row));
					}
				  }
				  else {
					if (_editingColumn == col  && !_settingValueWithEditor) {
					  StopEditing();
					}
					InvalidateColumn (col);
					OnRowControllerChanged (new RowControllerChangeEventArgs (RowControllerAction.Change));
				  }
				}
			  }
			}
		  }
  
		}
		
		/// <summary>
		/// Drops cached rows for nodes that are gone from the model or are visible again. Only
		/// hidden nodes that still exist stay cached.
		/// </summary>
		void UpdateTableRowsCache () {
		  Hashtable hashtable = (Hashtable) _tableRowsCache.Clone ();
	 	  foreach (Object o in hashtable.Keys) {
		    if (!_view.Contains(o) || IndexOfRow(o) != -1) _tableRowsCache.Remove (o);
		  }
		}
 
		/// <summary>
		/// Forgets the expanded or collapsed state of nodes that are no longer in the model. Both
		/// this and the row cache are iterated over a clone because entries are removed during the
		/// loop.
		/// </summary>
		void UpdateExpandedCollapsedRows () {
		  ILOG.Views.Internal.Collections.HashSet expColHashSet = (ILOG.Views.Internal.Collections.HashSet) _expandedCollapsedRows.Clone ();
	 	  foreach (Object o in expColHashSet) {
		    if (!_view.Contains(o)) _expandedCollapsedRows.Remove (o);
		  }
		}
 
		/// <summary>
		/// Ensure that node is refreshed (expanded,etc.) if visible.
		/// 
		/// If node is null, then refreshes the whole tree.
		/// 
		/// </summary>
		private void RefreshNode (object node) {
		  object row = RowCount > 0 ? GetValueAt(CurrentRow) : null;
		  int col = CurrentColumn;
		  ILOG.Views.Internal.Collections.HashSet selection = (ILOG.Views.Internal.Collections.HashSet) _selectedRows.Clone ();
		  object firstVisible = RowCount > 0 ? GetValueAt(FirstVisibleRow) : null;
		  if (node == null) {
			IList rows = GetVisibleRows(null);
			  // Existing TableRow objects are cached by value before SetRows, so rows that survive
			  // the rebuild can presumably be reused by value.
			  for (int i = 0; i < RowCount; i++) {
				_tableRowsCache[GetValueAt(i)] = GetRow(i);
			  }
			SetRows(rows,true);
		  }
		  else if (IsRowVisible(node)) {
			bool expanded = IsRowExpanded(node);
			int index = IndexOfRow(node);
			// The same toggle as in RemoveNodesInternal. The node reads as collapsed while its old
			// subtree block is bounded and removed. The entry is then flipped back so that
			// GetVisibleRows rebuilds the subtree as expanded.
			if (expanded) {
			  int startIndex = index + 1;
			  if (AutoExpand) {
				_expandedCollapsedRows.Add (node);
			  }
			  else {
				_expandedCollapsedRows.Remove (node);
			  }
			  object nextRow = GetNextVisible(node);
			  int endIndex = nextRow == null ? RowCount - 1 : IndexOfRow(nextRow) - 1;
			  RemoveRows(startIndex, endIndex - startIndex + 1, true);
			  // A node left with no children keeps its entry toggled, so it stays out of the
			  // expanded state.
			  if (GetChildCount(node) != 0) {
				if (AutoExpand) {
				  _expandedCollapsedRows.Remove (node);
				}
				else {
				  _expandedCollapsedRows.Add (node);
				}
				IList children = GetVisibleRows(node);
				this.InsertRows (startIndex, children, true);
			  }
			}
			else {
			  InvalidateRow(index);
			}
		  }
		  
		  if (row != null) {
			int ind = IndexOfRow (row);
			if (ind != -1) {
			  SetCurrentCell (ind, col);
			}
		  }

		  foreach (TableRow tr in selection)
		  {
		    int ind = IndexOfRow (tr.value);
			if (ind != -1) {
			  SetSelected (ind, true);
			}
		  }

		  if (firstVisible != null) {
			int ind = IndexOfRow (firstVisible);
			if (ind != -1) {
			  FirstVisibleRow = ind;
			}
		  }

		  UpdateTableRowsCache ();
		  UpdateExpandedCollapsedRows ();

		}

		/// <summary>
		/// Rebuilds the rows from the tree model and resets the current cell.
		/// </summary>
		private void RefreshFromModel () {
		  _expandedCollapsedRows.Clear ();
		  _tableRowsCache.Clear ();
		  IList rows = GetVisibleRows(null);
		  SetRows(rows,false);
		  _currentRow = 0;
		  _currentCol = 0;
		}

		private void SetFlag (ulong flag, bool value) {
		  if (value) {
			_flags |= flag;
		  }
		  else {
			_flags &= ~flag;
		  }
		}

		private bool GetFlag (ulong flag) {
		  return (_flags & flag) != 0;
		}

		/// <summary>
		/// Get the collection of columns. Columns can also be set through the
		/// <b>DataGridColumnStyles</b> designer.
		/// </summary>
		/// <value>An array of <see cref="TableColumn" /> objects.
		/// This collection is defined by the
		/// <see cref="TableColumnCollection" />.</value>
		/// <seealso cref="TableColumnCollection" />
		/// <seealso cref="TableColumn" />
		   
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[ MergableProperty(false), Editor(typeof(ILOG.Views.Windows.Forms.Design.TableColumnCollectionEditor),typeof(System.Drawing.Design.UITypeEditor)) ]
		[Category("Appearance")][Description("The collection of columns.")]
		public TableColumnCollection Columns { get { return _columns; } }

		/// <summary>
		/// Create one or more default TableColumn.
		/// </summary>
		/// <returns> An array of <see cref="TableColumn" /></returns>
		protected virtual TableColumn[] CreateDefaultColumns() {
		  return new TableColumn[0];
		}

		/// <summary>
		/// Determines when the <b>Columns</b> property should
		/// be persisted at design time.
		/// This method is called from the InitializeComponent method of an user control.
		/// </summary>
		/// <returns><b>true</b> if the <b>Columns</b> property should be
		/// persisted; otherwise, <b>false</b>.</returns>
		private bool ShouldSerializeColumns() {
			return _columnsModified;
		}

		private bool InternalDesignMode {
		   get {
			 ISite site = DesignSite; 
			return site != null && site.DesignMode;
		   }
		}

		/// <summary>
		/// Walks up the parent chain, so a table nested in another control still finds the
		/// design-time site.
		/// </summary>
		private ISite DesignSite {
		  get {
		    // this is necessary to get access to the Site of a nested
		    // table-valued property.
		    Control c = this;
		    while (c != null) {
			  if (c.Site != null) return c.Site;
			  c = c.Parent;
			}
			return null;
		  }
		}

		/// <summary>
		/// Create the table columns from the data source
		/// </summary>
		private void ResetColumns () {
		  TableColumn[] array = new TableColumn[Columns.Count];
		  Columns.CopyTo (array, 0);
		  Columns.Clear ();
		  Columns.AddRange (CreateDefaultColumns ());
		  _columnsModified = false;
		  
		  if (InternalDesignMode) {
			// now get rid of old columns
 		    foreach (TableColumn c in array) {
			  if (c.Site != null) {
				c.Dispose();
			  }
			}
			foreach (TableColumn c in Columns) {
			  if (c.Site != null) {
				c.Site.Container.Remove (c);
			  }
			}
		  }
		}

		/// <summary>
		/// Callback to notify the TableColumn that it has changed. This
		/// is generally for internal consumption. Use the TableColumn properties
		/// to access the column attibute values.
		/// </summary>
		/// <param name="column"> the <see cref="TableColumn" /> instance.</param>
		/// <param name="size">true to propagate the size change.</param>
		protected internal virtual void ColumnChanged (TableColumn column, bool size) {
		  // Repaints are suppressed between BeginInit and EndInit. A width change needs both
		  // scroll recalculation and a full repaint.
		  if (!IsInitializing()) {
	        if (size) {
		      UpdateScroll ();
		      InternalInvalidate ();
		    }
		    else {
		      InvalidateColumn (column);
		    }
		  }
		}

		/// <summary>
		/// Internal notification from TableColumnCollectin to let the table know when
		/// the columns are changed. We need to stop editing and reset the current row,
		/// otherwise chaos will ensue.  The editor will get disabled, shortly thereafter
		/// (probably before the next paint is finished) we will be notified again through
		/// the CollectionChanged handler, then we will go ahead and invalidate everything
		/// and resize.
		/// </summary>
		/// <param name="e">An <see cref="ILOG.Views.Windows.Forms.TableColumnsChangeEventArgs"/> object which contains event data.</param>
		internal void ColumnCollectionChanging (TableColumnsChangeEventArgs e) {
			// Editing stops before the columns change, so an editor is never left bound to a
			// column that is gone. The column resets to 0 without raising CurrentCellChanged.
			StopEditing ();
			_currentCol = 0;
		}


		/// <summary>
		/// Internal notification from TableColumnCollectin to let the table know when
		/// the columns are changed. Fixes up the ISite if in Design mode, and update
		/// the scroll bars and repaints the table if appropriate.
		/// </summary>
		/// <param name="e">An <see cref="ILOG.Views.Windows.Forms.TableColumnsChangeEventArgs"/> object which contains event data.</param>
		internal void ColumnCollectionChanged (TableColumnsChangeEventArgs e) {
		  switch (e.Action) {
			case TableColumnsChangeAction.ColumnsAdded: {
				foreach (TableColumn c in e.Columns) {
				  c.SetTable (this);
				}
			  break;
			}
			case TableColumnsChangeAction.ColumnsRemoved:
			case TableColumnsChangeAction.ColumnsCleared: {
				foreach (TableColumn c in e.Columns) {
				  c.SetTable (null);
				}
			  break;
			}
			case TableColumnsChangeAction.ColumnReplaced: {
				e.OldColumn.SetTable (null);
				e.NewColumn.SetTable (this);
			  break;
			}
		  }

		  // handle design-time case. Need to make sure that
		  // new options get added, and that old options get removed.
		  ISite site = DesignSite;
		  if (site != null) {
			IContainer container = site.Container;
			foreach (TableColumn c in Columns) {
			  if (c.Site == null) {
				container.Add (c);
			  }
			}
		  }
          _columnsModified = true;

		  // Layout and repaint are skipped while a column is being moved. The move presumably goes
		  // through as a remove followed by an add.
		  if (!GetFlag(FlagMovingColumn)) {
			UpdateScroll ();
			InternalInvalidate ();
		  }
		}

		private int GetColumnsWidth() {
		  int width = 0;
		  foreach (TableColumn c in Columns) {
		    width += c.Width;
		  }
		  return width;
		}

		private void InitColors() {
		  _backgroundColor = SystemColors.AppWorkspace;
		  _alternatingBackColor = Color.Empty;
		  _groupBackColor = Color.Empty;
		  _gridLineColor = SystemColors.Control;
		  _selectionBackColor = SystemColors.Highlight;
		  _selectionForeColor = SystemColors.HighlightText;
		  _headerBackColor = SystemColors.Control;
		  _headerForeColor = SystemColors.ControlText;
		  BackColor = SystemColors.Window;
		  ForeColor = SystemColors.WindowText;
		}

		/// <summary>
		/// Gets or sets the background color for this control.
		/// </summary>
		/// <value>A <see cref="System.Drawing.Color" /> value.</value>
 		[DefaultValue(typeof(Color), "Window")]
		[Category("Colors")]
		[Description("The background color.")]
        [RefreshProperties(RefreshProperties.All)]
		[Localizable(true)]
		public override Color BackColor {
		  get { return base.BackColor; }
		  set { base.BackColor = value; }
		}

		/// <summary>
		/// Resets the back color to its default value.
		/// </summary>
		public override void ResetBackColor() {
		  BackColor = SystemColors.Window;
		}

		/// <summary>
		/// Raises the BackColorChanged event.
		/// </summary>
		/// <param name="e">An <see cref="System.EventArgs"/> that contains the event data.</param>
		protected override void OnBackColorChanged(EventArgs e) {
		  base.OnBackColorChanged (e);
		  
		  if (_alternatingBackColor == Color.Empty) {
			InternalInvalidate ();
			OnAlternatingBackColorChanged (EventArgs.Empty);
		  }
		  if (_groupBackColor == Color.Empty) {
			InternalInvalidate ();
			OnGroupBackColorChanged (EventArgs.Empty);
		  }
		}

		/// <summary>
		/// Gets or sets the alternating background color for this control.
		/// </summary>
		/// <value>A <see cref="System.Drawing.Color" /> value.</value>
		[Localizable(true)][AmbientValue(typeof(Color), "")]
		[Description("The alternating background color.")]
		[Category("Colors")]
		public Color AlternatingBackColor {
		  // Color.Empty means the color is not set, and then BackColor is used.
		  // ShouldSerializeAlternatingBackColor persists the color only when it is set.
		  get { return _alternatingBackColor == Color.Empty ? BackColor : _alternatingBackColor; }
		  set {
		    if (_alternatingBackColor != value) {
			  _alternatingBackColor = value;
			  InternalInvalidate ();
			  OnAlternatingBackColorChanged (EventArgs.Empty);
			}
		  }
		}

		/// <summary>
		/// Occurs when the AlternatingBackColor property is changed on the control.
		/// </summary>
 		[Description("Occurs when the AlternatingBackColor property is changed on the control.")]
		[Category("Property Changed")] public event EventHandler AlternatingBackColorChanged {
			add    { Events.AddHandler        (EventAlternatingBackColorChanged,value); }
			remove { Events.RemoveHandler     (EventAlternatingBackColorChanged,value); }
		}

		/// <summary>
		/// Raises the AlternatingBackColorChanged event.
		/// This method is called when the AlternatingBackColor property is changed.
		/// </summary>
		/// <param name="e">An <see cref="System.EventArgs"/> that contains the event data.</param>  
		protected virtual void OnAlternatingBackColorChanged(EventArgs e) {
		  FireEvent (EventAlternatingBackColorChanged, e);
		}

		/// <summary>
		/// Determines when the <b>AlternatingBackColor</b> property should
		/// be persisted at design time.
		/// This method is called from the InitializeComponent method of an user control.
		/// </summary>
		/// <returns><b>true</b> if the <b>AlternatingBackColor</b> property should be
		/// persisted; otherwise, <b>false</b>.</returns>
		private bool ShouldSerializeAlternatingBackColor() {
			return _alternatingBackColor != Color.Empty;
		}

		/// <summary>
		/// Gets or sets the background color for rows groups.
		/// </summary>
		/// <value>A <see cref="System.Drawing.Color" /> value.</value>
		[AmbientValue(typeof(Color), "")][Localizable(true)]
		[Description("The background color for rows groups.")]
		[Category("Colors")]
		public Color GroupBackColor {
		  get { return _groupBackColor == Color.Empty ? BackColor : _groupBackColor; }
		  set {
		    if (_groupBackColor != value) {
			  _groupBackColor = value;
			  InternalInvalidate ();
			  OnGroupBackColorChanged (EventArgs.Empty);
			}
		  }
		} 

		/// <summary>
		/// Occurs when the GroupBackColor property is changed on the control.
		/// </summary>
 		[Description("Occurs when the GroupBackColor property is changed on the control.")]
		[Category("Property Changed")] public event EventHandler GroupBackColorChanged {
			add    { Events.AddHandler        (EventGroupBackColorChanged,value); }
			remove { Events.RemoveHandler     (EventGroupBackColorChanged,value); }
		}

		/// <summary>
		/// Raises the GroupBackColorChanged event.
		/// This method is called when the GroupBackColor property is changed.
		/// </summary>
		/// <param name="e">An <see cref="System.EventArgs"/> that contains the event data.</param> 
		protected virtual void OnGroupBackColorChanged(EventArgs e) {
		  FireEvent (EventGroupBackColorChanged, e);
		}

		/// <summary>
		/// Determines when the <b>GroupBackColor</b> property should
		/// be persisted at design time.
		/// This method is called from the InitializeComponent method of an user control.
		/// </summary>
		/// <returns><b>true</b> if the <b>GroupBackColor</b> property should be
		/// persisted; otherwise, <b>false</b>.</returns>
		private bool ShouldSerializeGroupBackColor() {
			return _groupBackColor != Color.Empty;
		}

		/// <summary>
		/// Gets or sets the foreground color for this control.
		/// </summary>
		/// <value>A <see cref="System.Drawing.Color" /> value.</value>
		[Description("The foreground color.")]
 		[DefaultValue(typeof(Color), "WindowText")][Category("Colors")][Localizable(true)]
		public override Color ForeColor {
		  get { return base.ForeColor; }
		  set { base.ForeColor = value; }
		}

		/// <summary>
		/// Resets the fore color to its default value.
		/// </summary>
		public override void ResetForeColor() {
		  ForeColor = SystemColors.WindowText;
		}

		/// <summary>
		/// Gets or sets the color of the non-row area of the grid.
		/// </summary>
		/// <value>A <see cref="System.Drawing.Color" /> value.</value>
		[Localizable(true)][Category("Colors"), DefaultValue(typeof(Color), "AppWorkspace"), Description("The color of the non-row area of the grid.")]
		public Color BackgroundColor {
		  get { return _backgroundColor; }
		  set {
			if (_backgroundColor != value) {
			  _backgroundColor = value;
			  InternalInvalidate ();
			  OnBackgroundColorChanged (EventArgs.Empty);
			}
		  }
		}

		/// <summary>
		/// Occurs when the BackgroundColor property is changed on the control.
		/// </summary>
 		[Description("Occurs when the BackgroundColor property is changed on the control.")]
		[Category("Property Changed")] public event EventHandler BackgroundColorChanged {
			add    { Events.AddHandler        (EventBackgroundColorChanged,value); }
			remove { Events.RemoveHandler     (EventBackgroundColorChanged,value); }
		}

		/// <summary>
		/// Raises the BackgroundColorChanged event.
		/// This method is called when the BackgroundColor property is changed.
		/// </summary>
		/// <param name="e">An <see cref="System.EventArgs"/> that contains the event data.</param>
		protected virtual void OnBackgroundColorChanged(EventArgs e) {
		  FireEvent (EventBackgroundColorChanged, e);
		}

		/// <summary>
		/// Gets or sets the color of grid lines.
		/// </summary>
		/// <value>A <see cref="System.Drawing.Color" /> value.</value>
 		[Description("The color of grid lines.")][Localizable(true)]
		[DefaultValue(typeof(Color), "Control")]
		[Category("Colors")]
		public Color GridLineColor {
		  get { return _gridLineColor; }
		  set {
		    if (_gridLineColor != value) {
			  _gridLineColor = value;
			  InternalInvalidate ();
			  OnGridLineColorChanged (EventArgs.Empty);
			}
		  }
		}

		/// <summary>
		/// Occurs when the GridLineColor property is changed on the control.
		/// </summary>
 		[Description("Occurs when the GridLineColor property is changed on the control.")]
		[Category("Property Changed")] public event EventHandler GridLineColorChanged {
			add    { Events.AddHandler        (EventGridLineColorChanged,value); }
			remove { Events.RemoveHandler     (EventGridLineColorChanged,value); }
		}

		/// <summary>
		/// Raises the GridLineColorChanged event.
		/// This method is called when the GridLineColor property is changed.
		/// </summary>
		/// <param name="e">An <see cref="System.EventArgs"/> that contains the event data.</param> 
		protected virtual void OnGridLineColorChanged(EventArgs e) {
		  FireEvent (EventGridLineColorChanged, e);
		}


		/// <summary>
		/// Gets or sets the background color of row and column headers.
		/// </summary>
		/// <value>A <see cref="System.Drawing.Color" /> value.</value>
 		[Description("The background color of row and column headers.")][Localizable(true)]
 		[DefaultValue(typeof(Color), "Control")][Category("Colors")]
		public Color HeaderBackColor {
		  get { return _headerBackColor; }
		  set {
		    if (_headerBackColor != value) {
			  _headerBackColor = value;
			  InternalInvalidate ();
			  OnHeaderBackColorChanged (EventArgs.Empty);
			}
		  }
		}

		/// <summary>
		/// Occurs when the HeaderBackColor property is changed on the control.
		/// </summary>
 		[Description("Occurs when the HeaderBackColor property is changed on the control.")]
		[Category("Property Changed")] public event EventHandler HeaderBackColorChanged {
			add    { Events.AddHandler        (EventHeaderBackColorChanged,value); }
			remove { Events.RemoveHandler     (EventHeaderBackColorChanged,value); }
		}

		/// <summary>
		/// Raises the HeaderBackColorChanged event.
		/// This method is called when the HeaderBackColor property is changed.
		/// </summary>
		/// <param name="e">An <see cref="System.EventArgs"/> that contains the event data.</param>
		protected virtual void OnHeaderBackColorChanged(EventArgs e) {
		  FireEvent (EventHeaderBackColorChanged, e);
		}

		/// <summary>
		/// Gets or sets the foreground color of row and column headers.
		/// </summary>
		/// <value>A <see cref="System.Drawing.Color" /> value.</value>
 		[Category("Colors")][Localizable(true)][DefaultValue(typeof(Color), "ControlText")]
		[Description("The foreground color of row and column headers.")]
		public Color HeaderForeColor {
		  get { return _headerForeColor; }
		  set {
		    if (_headerForeColor != value) {
			  _headerForeColor = value;
			  InternalInvalidate ();
			  OnHeaderForeColorChanged (EventArgs.Empty);
			}
		  }
		}

		/// <summary>
		/// Occurs when the HeaderForeColor property is changed on the control.
		/// </summary>
 		[Description("Occurs when the HeaderForeColor property is changed on the control.")]
		[Category("Property Changed")] public event EventHandler HeaderForeColorChanged {
			add    { Events.AddHandler        (EventHeaderForeColorChanged,value); }
			remove { Events.RemoveHandler     (EventHeaderForeColorChanged,value); }
		}

		/// <summary>
		/// Raises the HeaderForeColorChanged event.
		/// This method is called when the HeaderForeColor property is changed.
		/// </summary>
		/// <param name="e">An <see cref="System.EventArgs"/> that contains the event data.</param> 
		protected virtual void OnHeaderForeColorChanged(EventArgs e)  {
		  FireEvent (EventHeaderForeColorChanged, e);
		}

		/// <summary>
		/// Handlers are stored in the control's Events list by key. With no subscriber, nothing is
		/// called.
		/// </summary>
		private void FireEvent (object key, EventArgs e) {
			EventHandler eh = (EventHandler) Events[key];
			if (eh != null) eh(this, e);
		}
	}
}
