using System;
using System.ComponentModel;
using ILOG.Views.Windows.Forms;
using ILOG.Views.Gantt.Data;

namespace ILOG.Views.Gantt.Windows.Forms {
    /// <summary>
    /// A table that displays rows that represent a hierarchy of nodes.
    /// </summary>
    [DefaultProperty("GanttModel")]
    public abstract class GanttTable : TreeTable, IGanttRowController {
        IGanttModel _ganttModel;
        bool _defaultGanttModel = true;

        /// <summary>
        /// Constructs an empty GanttTable.
        /// </summary>
        protected GanttTable()
            : this(null) {
        }

        /// <summary>
        /// Constructs a GanttTable.
        /// </summary>
        /// <param name="model">The model displayed in the table.</param>
        protected GanttTable(IGanttModel model)
            : this(model, true) {
        }

        /// <summary>
        /// Used by the public constructors with true; the flag goes only to the base constructor,
        /// and the model is then assigned through the property so a null model is replaced by an
        /// empty one and the tree model is built.
        /// </summary>
        internal GanttTable(IGanttModel model, bool checkLicense)
            : base(checkLicense) {
            this.GanttModel = model;
        }

        /// <summary>
        /// Releases the unmanaged resources used by the control and optionally releases the managed resources. 
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                // We have to detach te event handler here; otherwise processing
                // to remove models will result in changes to the tree that will require
                // events.
                if (_ganttModel is IComponent) {
                    ((IComponent)_ganttModel).Disposed -= new EventHandler(DetachGanttModel);
                }

                // It is very important to replace _ganttModel with an empty model before calling
                // the base's Dispose method; otherwise the table would be filled
                // with nodes that are in the process of being destroyed.
                _ganttModel = new SimpleGanttModel();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The tree model that adapts the ganttModel to a tree nodes model.
        /// </summary>
        [Browsable(false),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new ITreeModel TreeModel {
            get {
                return base.TreeModel;
            }
        }

        /// <summary>
        /// The <see cref="IGanttModel"/> displayed by the <see cref="ActivityTable"/>.
        /// </summary>
        [Category("Data"),
         Description("The Gantt data model that contains the data to display in the table.")]
        public IGanttModel GanttModel {
            get {
                return _ganttModel;
            }
            set {
                // The null check lets the first assignment from the constructor run even when the
                // value is null, so the table always ends up with a non-null model and a tree
                // model built from it.
                if (_ganttModel == null || _ganttModel != value) {
                    // Unhook from the outgoing model first, so that disposing it later no longer
                    // resets this table.
                    if (_ganttModel is IComponent) {
                        ((IComponent)_ganttModel).Disposed -= new EventHandler(DetachGanttModel);
                    }

                    // Remember whether the model was supplied or created here;
                    // ShouldSerializeGanttModel relies on this so that a default empty model is
                    // not serialized.
                    _defaultGanttModel = value == null;
                    if (_defaultGanttModel) {
                        value = new SimpleGanttModel();
                    }

                    // Raised while the old model is still in place, so overrides can disconnect
                    // from it; ActivityTable detaches its tree model here.
                    OnGanttModelChanging(EventArgs.Empty);
                    _ganttModel = value;

                    // If the new model is a component, disposing it resets this table to an empty
                    // default model instead of leaving it showing destroyed data.
                    if (_ganttModel is IComponent) {
                        ((IComponent)_ganttModel).Disposed += new EventHandler(DetachGanttModel);
                    }

                    // The tree model is rebuilt on every model change, which replaces what the
                    // base table displays.
                    base.TreeModel = CreateTreeModel(_ganttModel);

                    // Raised only after the new tree model is in place, so handlers see the
                    // finished state.
                    OnGanttModelChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Handler for the model's Disposed event; assigning null swaps in an empty
        /// SimpleGanttModel.
        /// </summary>
        void DetachGanttModel(object sender, EventArgs e) {
            this.GanttModel = null;
        }

        /// <summary>
        /// Designer hook: the model is serialized only when it was set explicitly, not when it was
        /// created as the empty default.
        /// </summary>
        internal bool ShouldSerializeGanttModel() {
            return !_defaultGanttModel;
        }

        /// <summary>
        /// Designer hook for resetting the property; a null assignment restores the empty default
        /// model.
        /// </summary>
        internal void ResetGanttModel() {
            this.GanttModel = null;
        }

        /// <summary>
        /// The filter of this table.
        /// </summary>
        [Category("Data"),
         Localizable(true),
         DefaultValue("")]
        [Description("A filter expression to show subsets of rows depending on their column values.")]
        public string RowFilter {
            get {
                // When a custom filter has been set through SetRowFilter, there is no expression
                // to return, so the empty string is reported.
                if (!(TreeModelView.RowFilter is DefaultRowFilter)) {
                    return string.Empty;
                }
                return ((DefaultRowFilter)TreeModelView.RowFilter).Filter;
            }
            set {
                // Null is rejected; the empty string is the value that clears the filter.
                if (value == null) {
                    throw new ArgumentNullException("RowFilter");
                }
                if (value != this.RowFilter) {
                    // An empty expression clears the filter by removing it rather
                    // than keeping a filter with no text.
                    if (value.Length == 0) {
                        TreeModelView.RowFilter = null;
                    } else if (TreeModelView.RowFilter is DefaultRowFilter) {
                        ((DefaultRowFilter)TreeModelView.RowFilter).Filter = value;
                    } else {
                        // Replaces any custom IRowFilter with an expression filter.
                        TreeModelView.RowFilter = new DefaultRowFilter(value);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the row filter.
        /// </summary>
        /// <param name="filter">Row filter to set.</param>
        public void SetRowFilter(IRowFilter filter) {
            TreeModelView.RowFilter = filter;
        }

        /// <summary>
        /// Sets the row group.
        /// </summary>
        /// <param name="group">Row group to set.</param>
        public void SetRowGroup(IRowGroup group) {
            TreeModelView.RowGroup = group;
        }

        /// <summary>
        /// True if the tree model needs mapping from <see cref="ITreeModel"/> to <see cref="ITreeModelView"/>.
        /// </summary>
        [Browsable(false)]
        public bool NeedsMapping {
            get {
                return TreeModelView.NeedsMapping;
            }
        }

        /// <summary>
        /// Recomputes the table view from the tree model by applying all 
        /// sorters, filters and groups defined on the TreeTable.
        /// </summary>
        public void ResetView() {
            TreeModelView.ResetView();
        }

        /// <summary>
        /// Sorts the rows represented by the children of a node by
        /// comparing values that correspond to a mapping at a specified 
        /// level of depth.
        /// </summary>
        /// <param name="node">The node in the tree model whose children are sorted.</param>
        /// <param name="mappingName">The name of the mapping whose values are compared.</param>
        /// <param name="ascending">The sort comparison order.</param>
        /// <param name="depth">
        /// The depth of the tree model that is sorted
        /// if node is not null. Specify -1 to apply this sort 
        /// recursively to all levels of the tree model.
        /// </param>
        public void SortRows(object node, string mappingName, bool ascending, int depth) {
            TreeModelView.SortRows(node, mappingName, ascending, depth);
        }

        /// <summary>
        /// Sorts all the rows by comparing values that correspond to a mapping.
        /// </summary>
        /// <param name="mappingName">The name of the mapping whose values are compared.</param>
        /// <param name="ascending">The sort comparison order.</param>
        public void SortRows(string mappingName, bool ascending) {
            // A null node with depth -1 sorts every level starting at the roots.
            SortRows(null, mappingName, ascending, -1);
        }

        /// <summary>
        /// Sorts the rows represented by the children of a node using a column comparer at a specified 
        /// level of depth.
        /// </summary>
        /// <param name="node">The node in the tree model whose children are sorted.</param>
        /// <param name="comparer">The comparer.</param>
        /// <param name="depth">
        /// The depth of the tree model that is sorted
        /// if node is not null. Specify -1 to apply this sort 
        /// recursively to all levels of the tree model.
        /// </param>
        public void SortRows(object node, System.Collections.IComparer comparer, int depth) {
            TreeModelView.SortRows(node, comparer, depth);
        }

        /// <summary>
        /// Sorts all the rows by using a column comparer.
        /// </summary>
        /// <param name="comparer">The comparer.</param>
        public void SortRows(System.Collections.IComparer comparer) {
            // A null node with depth -1 sorts every level starting at the roots.
            SortRows(null, comparer, -1);
        }
        
        event EventHandler _ganttModelChanging;
        /// <summary>
        /// Occurs when the GanttModel property is changing on the control.
        /// </summary>
        [Category("Property Changed"),
         Description("Occurs when the GanttModel property is changing on the control.")]
        public event EventHandler GanttModelChanging {
            add {
                _ganttModelChanging+=value;
            }
            remove {
                _ganttModelChanging-=value;
            }
        }

        event EventHandler _ganttModelChanged;
        /// <summary>
        /// Occurs when the GanttModel property has changed on the control.
        /// </summary>
        [Category("Property Changed"),
         Description("Occurs when the GanttModel property has changed on the control.")]
        public event EventHandler GanttModelChanged {
            add {
                _ganttModelChanged+=value;
            }
            remove {
                _ganttModelChanged-=value;
            }
        }

        /// <summary>
        /// Raises the <see cref="GanttModelChanged"/> event.
        /// </summary>
        /// <param name="e">A <see cref="System.EventArgs"/> containing event data.</param>
        protected virtual void OnGanttModelChanged(EventArgs e) {
            if (_ganttModelChanged != null) {
                _ganttModelChanged(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="GanttModelChanging"/> event.
        /// </summary>
        /// <param name="e">A <see cref="System.EventArgs"/> containing event data.</param>
        protected virtual void OnGanttModelChanging(EventArgs e) {
            if (_ganttModelChanging != null) {
                _ganttModelChanging(this, e);
            }
        }

        /// <inheritdoc/>
        protected override void OnRowControllerChanged(RowControllerChangeEventArgs e) {
            // Kept as an override point; it adds nothing to the base behaviour.
            base.OnRowControllerChanged(e);
        }

        /// <summary>
        /// Indents the hierarchy of the specified node.
        /// </summary>
        /// <param name="node">A node of the tree model.</param>
        public void IndentNode(object node) {
            // Indenting makes the node the last child of its previous sibling; the first child has
            // no previous sibling, so it stays where it is.
            object parent = GetParent(node);
            int index = GetIndexOfChild(parent, node);
            if (index == 0) return; // no indent

            object target = GetChild(parent, index - 1);

            // Selection and current-row state are captured before the move, because the row index
            // of the node can change afterwards.
            int row = IndexOfRow(node);
            // A node with no row (-1) cannot be selected, so IsSelected is not called with an
            // invalid index.
            bool rowSelected = row == -1 ? false : IsSelected(row);
            bool rowCurrent = this.CurrentRow == row;

            MoveNode(node, target, GetChildCount(target));

            // ensure node visible by expanding all ancestors
            parent = node;
            // The new parent may be collapsed. Ancestors are expanded from the node upward until
            // it has a visible row again.
            while (!IsRowVisible(parent)) {
                parent = GetParent(parent);
                ExpandRow(parent);
            }
            // The row is looked up again after the move and expansion before the saved selection
            // and current row are restored.
            row = IndexOfRow(node);
            if (row != -1) {
                if (rowSelected) SetSelected(row, true);
                if (rowCurrent) this.CurrentRow = row;
                EnsureRowVisible(row);
            }
        }

        /// <summary>
        /// Outdents the hierarchy of the specified node.
        /// </summary>
        /// <param name="node">A node of the tree model.</param>
        public void OutdentNode(object node) {
            // A root node has no parent level to move up to, so it is left unchanged.
            object parent = GetParent(node);
            if (parent == null) return; // no outdent

            int index = GetIndexOfChild(parent, node);
            object newParent = GetParent(parent);
            int indexOfParent = GetIndexOfChild(newParent, parent);
            // The node is placed just after its former parent, as that parent's next sibling.
            MoveNode(node, newParent, indexOfParent + 1);
            // The siblings that followed the node shift down into index as each one moves, so the
            // loop keeps taking the same index until none are left. For example, with children
            // A,B,C,D and B outdented, C and D become B's last children in order.
            while (index < GetChildCount(parent)) {
                MoveNode(GetChild(parent, index), node, GetChildCount(node));
            }
            int row = IndexOfRow(node);
            if (row != -1) this.EnsureRowVisible(row);
        }

        /// <summary>
        /// Moves up the specified node one position higher within the hierarchy.
        /// </summary>
        /// <param name="node">A node of the tree model.</param>
        public void MoveUp(object node) {
            object parent = GetParent(node);
            int index = GetIndexOfChild(parent, node);
            // Moving up stays within the same parent; the first child is left in place.
            if (index == 0) return; // no move
            MoveNode(node, parent, index - 1);
            index = IndexOfRow(node);
            if (index != -1) EnsureRowVisible(index);
        }

        /// <summary>
        /// Moves down the specified node one position lower within the hierarchy.
        /// </summary>
        /// <param name="node">A node of the tree model.</param>
        public void MoveDown(object node) {
            object parent = GetParent(node);
            int index = GetIndexOfChild(parent, node);
            // The last child, including the case where the node is the only child, is left in
            // place.
            if (index >= GetChildCount(parent) - 1) return; // no move
            MoveNode(node, parent, index + 1);
            index = IndexOfRow(node);
            if (index != -1) EnsureRowVisible(index);
        }
  
        /// <summary>
        /// Moves the specified node under the node a new parent,
        /// at a specified index.
        /// </summary>
        /// <param name="node">A node of the tree model.</param>
        /// <param name="newParent">A new parent node of the tree model.</param>
        /// <param name="index">An index where to put the node in the children of the new parent.</param>
        protected abstract void MoveNode(object node, object newParent, int index);

        /// <summary>
        /// Creates the tree model that adapts the <see cref="IGanttModel"/> for use with the rows in the table,
        /// which defines the hierarchical relationships between the table's rows.
        /// </summary>
        /// <param name="ganttModel">Model to adapt.</param>
        /// <remarks>
        /// <para>You should override this method to provide your own tree model if you need to customize either
        /// the hierarchical relationships between the rows or the cell contents in the table.</para>
        /// </remarks>
        protected abstract ITreeModel CreateTreeModel(IGanttModel ganttModel);

        /// <summary>
        /// Removes the selected rows from the table.
        /// </summary>
        /// <remarks>
        /// <para>You should override this method to implement the behavior 
        /// that you need.</para> 
        /// </remarks>
        public abstract void RemoveSelectedRows();

        /// <summary>
        /// Cuts the selected rows to the system clipboard.
        /// </summary>
        /// <see cref="GanttClipboard"/>
        public abstract void CutToClipboard();

        /// <summary>
        /// Copies the selected rows to the system clipboard.
        /// </summary>
        /// <see cref="GanttClipboard"/>
        public abstract void CopyToClipboard();

        /// <summary>
        /// Pastes the rows from the system clipboard.
        /// </summary>
        /// <see cref="GanttClipboard"/>
        public abstract void PasteFromClipboard();
   }
}
