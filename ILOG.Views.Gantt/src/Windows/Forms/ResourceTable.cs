using System;
using System.ComponentModel;

namespace ILOG.Views.Gantt.Windows.Forms
{
  /// <summary>
  /// A gantt table displaying the resources of a gantt model as a tree.
  /// </summary>
  [LicenseProvider(typeof(ILOGWinFormsLicenseProvider))]
  public class ResourceTable : GanttTable,
                               IResourceRowController {

    /// <summary>
    /// Create a new row ResourceTable.
    /// </summary>
    public ResourceTable()
      : this(null) {
    }

    /// <summary>
    /// Create a new ResourceTable with the specified model.
    /// </summary>
    /// <param name="model">The model of the new ResourceTable</param>
    public ResourceTable(ILOG.Views.Gantt.Data.IGanttModel model)
      : this(model, true) {
    }

    /// <summary>
    /// Registers for column collection changes before computing the flags, so the reservations flag
    /// follows every later add or remove of a column as well as the initial default set.
    /// </summary>
    internal ResourceTable(ILOG.Views.Gantt.Data.IGanttModel model,
                           bool checkLicense)
      : base(model, checkLicense) {
      // The handler stays attached for the life of the table; nothing shown removes it.
      Columns.CollectionChanged +=
        this.ColumnCollectionChanged;
      // Computes the flag once for the columns already present after the base constructor ran,
      // since no collection change event has fired for them yet.
      UpdateColumnFlags();
    }

    /// <summary>
    /// Detaches the outgoing tree model from its gantt model before the base swaps models, so the
    /// old model stops receiving resource and reservation events and no longer holds this tree
    /// model through its handlers.
    /// </summary>
    protected override void OnGanttModelChanging(EventArgs e) {
      // Only tree models built by CreateTreeModel are disconnected; a tree model of another type
      // is left as is.
      if (TreeModel is ResourceTreeModel) {
        ((ResourceTreeModel)TreeModel).Disconnect();
      }
      base.OnGanttModelChanging(e);
    }

    // Refine method
    protected override ILOG.Views.Windows.Forms.ITreeModel CreateTreeModel(
      ILOG.Views.Gantt.Data.IGanttModel ganttModel) {
      // A new tree model subscribes to the gantt model's events at once, so each one created must
      // later be disconnected through OnGanttModelChanging.
      return new ResourceTreeModel(ganttModel);
    }

    // Refine method
    protected override ILOG.Views.Windows.Forms.TableColumn[]
      CreateDefaultColumns() {
      // The info column comes first and the name column second, so index 0 is the info column in a
      // default table.
      ILOG.Views.Windows.Forms.TableColumn infoColumn = new InfoColumn();
      // The mapping name "Name" is what NewResource searches for to open the in-place editor on a
      // new row; renaming it disables that editor.
      ILOG.Views.Windows.Forms.TableColumn nameColumn =
        new ILOG.Views.Windows.Forms.TreeColumn(
          GanttResourceManager.GetString(
          GanttResourceManager.ResourceNameColumnHeader), "Name");
      nameColumn.WordWrapping = true;
      nameColumn.ShowToolTip = true;
      nameColumn.Width =
        GanttResourceManager.GetInt(
        GanttResourceManager.ResourceNameColumnSize);
      return new ILOG.Views.Windows.Forms.TableColumn[] { infoColumn, 
        nameColumn };
    }

    #region Node manipulation methods

    // refine
    protected override void MoveNode(object node, object newParent, int index) {
      // With a mapped view (row group), the model order and the displayed order differ, so the
      // model move and the view move are done separately.
      if (TreeModelView.NeedsMapping) {
        // If the table has a row group, first check that no move of a
        // resource between levels is requested, because this is not
        // supported by the table.
        if (TreeModelView.RowGroup != null) {
          // A row group only allows reordering among siblings; any change of parent throws before
          // the model is touched, so a failed move leaves everything unchanged.
          object oldParent = TreeModelView.GetParent(node);
          if (oldParent != newParent) {
            throw new InvalidOperationException(
              "Cannot change hierarchy of nodes when a row group is used !");
          }
        }

        // Only resources are moved in the model; other nodes, such as group rows, are only moved
        // in the view.
        if (node is ILOG.Views.Gantt.Data.IResource) {
          // The model move always goes to index 0 of the new parent; the displayed position comes
          // from the view move below, not from the model order.
          if (newParent == null ||
            newParent is ILOG.Views.Gantt.Data.IResource) {
            GanttModel.MoveResource(node as ILOG.Views.Gantt.Data.IResource,
              newParent as ILOG.Views.Gantt.Data.IResource, 0);
          }
        }
        // Move the node in the treemodelview
        int childCount = TreeModelView.GetChildCount(newParent);
        // Clamps the index to the last child. With 3 children, index 5 becomes 2. With no
        // children, childCount - 1 is -1.
        TreeModelView.MoveNode(node, Math.Min(childCount - 1, index));
      } else {
        // No row group, the move set directly reflect in the model
        GanttModel.MoveResource(node as ILOG.Views.Gantt.Data.IResource,
          newParent as ILOG.Views.Gantt.Data.IResource, index);
      }
    }
    //refine
    protected override void NodesChanged(
     ILOG.Views.Windows.Forms.TreeModelChangeEventArgs e) {
      base.NodesChanged(e);
    }

    #endregion

    /// <summary>
    /// Return the resource displayed in the specified row.
    /// </summary>
    /// <param name="rowIndex">The row index of the requested resource</param>
    /// <returns>The resource displayed in the specified row or
    /// null if there is no resource in this row</returns>
    public ILOG.Views.Gantt.Data.IResource GetResourceAt(int rowIndex) {
      // Rows that hold something other than a resource, such as group rows, give null here.
      return GetValueAt(rowIndex) as ILOG.Views.Gantt.Data.IResource;
    }

    /// <summary>
    /// Return the selected resources.
    /// </summary>
    /// <returns>An array of resources containing the selected resources
    /// or an empty array if no resource is selected in this resource table.
    /// </returns>
    public ILOG.Views.Gantt.Data.IResource[] GetSelectedResources() {
      // Selected rows that are not resources are dropped, so the array can be shorter than the
      // selection, and it is empty when nothing is selected.
      int[] rows = GetSelection();
      System.Collections.ArrayList list =
        new System.Collections.ArrayList(rows.Length);
      for (int i = 0; i < rows.Length; i++) {
        ILOG.Views.Gantt.Data.IResource r = GetResourceAt(rows[i]);
        if (r != null) {
          list.Add(r);
        }
      }
      return
        (ILOG.Views.Gantt.Data.IResource[])list.ToArray(
        typeof(ILOG.Views.Gantt.Data.IResource));
    }

    /// <summary>
    /// Return the current resource of this resource table.
    /// </summary>
    /// <returns>The current resource or null if there is no current
    /// resource</returns>
    public ILOG.Views.Gantt.Data.IResource GetCurrentResource() {
      // With no rows there is no valid CurrentRow to read, so null is returned before the lookup.
      if (RowCount == 0) {
        return null;
      }
      return GetResourceAt(CurrentRow);
    }

    // refine
    public override void RemoveSelectedRows() {
      // The last flag is true only when the view is not mapped; with a row group the removal is
      // told that rows and the model do not match.
      ILOG.Views.Gantt.Data.GanttModelUtil.RemoveResources(
        GetSelectedResources(), true, !NeedsMapping);
    }

    // refine
    public override void CutToClipboard() {
      // Same mapping rule as RemoveSelectedRows: the flag passed is the negation of NeedsMapping.
      GanttClipboard.CutToClipboard((IResourceRowController)this, !NeedsMapping);
    }

    // refine
    public override void CopyToClipboard() {
      // The cast picks the IResourceRowController overload of the clipboard copy.
      GanttClipboard.CopyToClipboard((IResourceRowController)this);
    }

    // refine
    public override void PasteFromClipboard() {
      GanttClipboard.PasteResourcesFromClipboard(this);
    }

    #region Public methods

    /// <summary>
    /// Add a new resource in the gantt model and
    /// its corresponding row in the resource table.
    /// If the resource table has a current row, the
    /// resource is inserted after the current row.
    /// Otherwise, a resource is created in the model and inserted
    /// at the beginning of the resource table.
    /// If an id or a name is specified, these properties are set
    /// accordingly on the new resource.
    /// If no name is specified to this method, a cell editor is setup
    /// on the new row to allow the user to enter a name for the new
    /// resource.
    /// This method can be used as a installed command by the user.
    /// </summary>
    ///<remarks>
    /// The row index of the created resource is returned.
    /// If the resource table needs mapping, the resource is inserted
    /// relative to the row of the resource in the model, not in the row
    /// group children.
    ///</remarks>
    /// <param name="id">The id of the new resource or null</param>
    /// <param name="name">The name of the new resource or null</param>
    /// <returns>The row of the new created resource</returns>
    public int NewResource(string id, string name) {
      // The resource is created before it is placed. If id or name are null they are left at
      // whatever NewResource gave them.
      ILOG.Views.Gantt.Data.IResource resource = this.GanttModel.NewResource();
      if (id != null) {
        resource.ID = id;
      }
      if (name != null) {
        resource.Name = name;
      }
      // An empty table appends at the top level of the model. Since there are no rows, this is
      // also the first row.
      if (this.RowCount == 0) {
        GanttModel.Resources.Add(resource);
      } else {
        // Places the new resource right after the current row's resource, among the same siblings.
        object currentResource = GetValueAt(CurrentRow);
        object currentResourceParent = GetParent(currentResource);
        int index = GetIndexOfChild(currentResourceParent,
          currentResource);
        // Get the resourcecollection in which insert the new resource
        ILOG.Views.Gantt.Data.IResourceCollection resourceCollection;
        // A parent that is null or not a resource, such as a group row, means the resource goes
        // into the top-level model collection.
        if (currentResourceParent == null ||
          !(currentResourceParent is ILOG.Views.Gantt.Data.IResource)) {
          
          // In this case index is the position under that non-resource parent, which is not
          // necessarily the position in GanttModel.Resources.
          resourceCollection  = GanttModel.Resources;
        } else {
         // For a resource parent, the new resource becomes its sibling among that parent's child
         // resources.
         resourceCollection =
            ((ILOG.Views.Gantt.Data.IResource)currentResourceParent).
            ChildResources;
        }
        // Insert the new resource in the collection
        if (!TreeModelView.NeedsMapping) {
          // No rowgroup in a table, just insert in the model's
          // resources collection
          resourceCollection.Insert(index + 1, resource);
        } else {
          // In case of a row group used in the table, we have to
          // first insert the new resource as a child of the current
          // resource's parent
          // If we wouldn't do this, the new node would be inserted
          // at the current row level in the model's resource
          // collection, that is under the current row's parent.
          // In the mapped case the model position is always 0; where it appears on screen comes
          // from the view move just after.
          resourceCollection.Insert(0, resource);
          TreeModelView.MoveNode(resource, index + 1);
        }
      }

      // Set insert cell editor is not name is specified
      int newRow = IndexOfRow(resource);
      // IndexOfRow gives -1 when the new resource has no visible row, for example under a
      // collapsed parent. Then no row is selected and no editor is opened, and -1 is returned.
      if (newRow != -1) {
        CurrentRow = newRow;
        SetSelectionInterval(newRow, newRow);
        // A null name opens the editor on the first column mapped to "Name". Without such a column
        // the row is only selected.
        if (name == null) {
          ILOG.Views.Windows.Forms.TableColumn[] columns =
            this.Columns.FindColumnsByMappingName("Name");
          if (columns.Length > 0) {
            int columnIndex = this.Columns.IndexOf(columns[0]);
            CurrentColumn = columnIndex;
            EditCell(newRow, columnIndex);
          }
        }
      }

      return newRow;
    }

    #endregion

    #region Columns support

    // Whether the table displays a reservations column
    private bool _hasReservationsColumn = false;

    // refine
    protected internal override void ColumnChanged(ILOG.Views.Windows.Forms.TableColumn
      column, bool size) {
      // The base runs first, then the flag is recomputed, because a column's mapping name can
      // change without any collection event.
      base.ColumnChanged(column, size);
      UpdateColumnFlags();
    }

    // Set value of the AutoUpdateReservationColumnFlag
    private void UpdateColumnFlags() {
      // Set auto update reservation info flag...
      ILOG.Views.Windows.Forms.TableColumn[] colors =
        Columns.FindColumnsByMappingName("Reservations");
      // True when at least one column is mapped to "Reservations". Duplicate columns do not change
      // the result.
      _hasReservationsColumn = !(colors.Length == 0);
    }

    /// <summary>
    /// Fires on every add or remove of a column and keeps the reservations flag in step with the
    /// columns.
    /// </summary>
    private void ColumnCollectionChanged(object sender,
      ILOG.Views.Windows.Forms.TableColumnsChangeEventArgs e) {
      UpdateColumnFlags();
    }

    #endregion

    #region Internals

    /// <summary>
    /// TreeModel which displays a set of IResources retrieved from
    /// and Gantt model.
    /// </summary>
    internal class ResourceTreeModel : ILOG.Views.Windows.Forms.ITreeModel {
      /// <summary>
      /// Set to null by Disconnect; any call on this tree model afterwards fails on the null model.
      /// </summary>
      private ILOG.Views.Gantt.Data.IGanttModel _ganttModel;

      /// <summary>
      /// Create a new TreeModel based on the specified GanttModel.
      /// </summary>
      /// <param name="ganttModel">The IGanttModel used by this model.
      /// </param>
      internal ResourceTreeModel(
        ILOG.Views.Gantt.Data.IGanttModel ganttModel) {
        _ganttModel = ganttModel;
        // These subscriptions keep this tree model alive as long as the gantt model lives, until
        // Disconnect removes them.
        _ganttModel.ResourcesChanged +=
          this.ResourcesChanged;
        _ganttModel.ReservationsChanged +=
          this.ReservationsChanged;
      }

      /// <summary>
      /// Disconnect this tree model from the live gantt model.
      /// </summary>
      /// <remarks>
      /// This method must be called when the tree model is not longer used.
      /// </remarks>
      internal void Disconnect() {
        // Removes the same handlers added in the constructor, so calling Disconnect twice fails on
        // the null model.
        _ganttModel.ResourcesChanged -=
          this.ResourcesChanged;
        _ganttModel.ReservationsChanged -=
          this.ReservationsChanged;
        _ganttModel = null;
      }

      /// <seealso cref="ILOG.Views.Gantt.Windows.Forms.ResourceTable.GetChild"/>
      public object GetChild(object node, int index) {
        ILOG.Views.Gantt.Data.IResource resource =
          (ILOG.Views.Gantt.Data.IResource)node;
        // A null node stands for the invisible root, whose children are the top-level resources.
        ILOG.Views.Gantt.Data.IResourceCollection resources = resource == null
          ? _ganttModel.Resources : resource.ChildResources;
        return resources[index];
      }

      /// <seealso cref="ILOG.Views.Gantt.Windows.Forms.ResourceTable.GetChildCount"/>
      public int GetChildCount(object node) {
        ILOG.Views.Gantt.Data.IResource resource =
          (ILOG.Views.Gantt.Data.IResource)node;
        // Same root rule as GetChild: null maps to the top-level collection.
        ILOG.Views.Gantt.Data.IResourceCollection resources = resource == null
          ? _ganttModel.Resources : resource.ChildResources;
        return resources.Count;
      }

      /// <seealso cref="ILOG.Views.Gantt.Windows.Forms.ResourceTable.IsLeaf"/>
      public bool IsLeaf(object node) {
        // A resource with no children is a leaf. A null root with no resources is a leaf too.
        return GetChildCount(node)==0;
      }

      /// <seealso cref="ILOG.Views.Gantt.Windows.Forms.ResourceTable.GetIndexOfChild"/>
      public int GetIndexOfChild(object node, object child) {
        ILOG.Views.Gantt.Data.IResource resource =
          (ILOG.Views.Gantt.Data.IResource)node;
        // A child that is not a resource is passed as null to IndexOf.
        ILOG.Views.Gantt.Data.IResourceCollection resources = resource ==
          null ? _ganttModel.Resources :
          resource.ChildResources;
        return resources.IndexOf(child as ILOG.Views.Gantt.Data.IResource);
      }


      /// <seealso cref="ILOG.Views.Gantt.Windows.Forms.ResourceTable.GetParent"/>
      public object GetParent(object node) {
        // The cast throws for non-resource nodes. Top-level resources give their Parent, which the
        // root rule above expects to be null.
        return ((ILOG.Views.Gantt.Data.IResource)node).Parent;
      }

      /// <seealso cref="ILOG.Views.Gantt.Windows.Forms.ResourceTable.Contains"/>
      public bool Contains(object node) {
        ILOG.Views.Gantt.Data.IResource resource = node as
          ILOG.Views.Gantt.Data.IResource;
        if (resource == null) {
          return false;
        }
        // A resource that has been removed from the model is no longer contained, even if the
        // object still exists.
        return resource.IsInModel;
      }

      /// <summary>
      /// The glue between the Gantt Model and the TreeModel interface
      /// which is based on Objects...
      /// </summary>
      private void ReservationsChanged(object sender,
        ILOG.Views.Gantt.Data.ReservationsChangeEventArgs e) {
        // With no top-level resources there are no rows to refresh, so reservation events are
        // ignored.
        if (GetChildCount(null) == 0) {
          return;
        }
        if (e.Action ==
          ILOG.Views.Gantt.Data.ReservationsAction.PropertyChange &&
          e.Property == "Resource") {
          // A reservation moved to another resource changes two rows: the new one and the one held
          // in OldValue.
          object[] changedNodes = new object[] { e.Reservation.Resource,
                                                 e.OldValue };
          OnTreeModelChanged(new
            ILOG.Views.Windows.Forms.TreeModelChangeEventArgs(
            changedNodes, "Reservations"));
        } else if (e.Action ==
          ILOG.Views.Gantt.Data.ReservationsAction.Reset) {
          // A reset carries no nodes, so listeners treat every row as changed for the
          // "Reservations" property.
          OnTreeModelChanged(new
            ILOG.Views.Windows.Forms.TreeModelChangeEventArgs(
            "Reservations"));
        } else {
          // Refresh a resource row when necessary.
          ILOG.Views.Internal.Collections.HashSet set = new
            ILOG.Views.Internal.Collections.HashSet();
          // The set removes duplicates, so a resource with several changed reservations is
          // refreshed only once.
          foreach (ILOG.Views.Gantt.Data.IReservation reservation in
            e.Reservations) {
            set.Add(reservation.Resource);
          }

          {
            object[] changedNodes = new object[set.Count];
            set.CopyTo(changedNodes, 0);
            OnTreeModelChanged(new
              ILOG.Views.Windows.Forms.TreeModelChangeEventArgs(
              changedNodes, "Reservations"));
          }
        }
      }


      private void ResourcesChanged(object sender,
        ILOG.Views.Gantt.Data.ResourcesChangeEventArgs e) {
        ILOG.Views.Windows.Forms.TreeModelChangeEventArgs treeModelEvent =
          null;
        // Maps each resource change to the matching tree event. An action not listed leaves the
        // event null and nothing is raised.
        switch (e.Action) {
          case ILOG.Views.Gantt.Data.ResourcesAction.Reset:
            treeModelEvent =
             new ILOG.Views.Windows.Forms.TreeModelChangeEventArgs(e.Resource);
            break;
          case ILOG.Views.Gantt.Data.ResourcesAction.PropertyChange:
            treeModelEvent =
             new ILOG.Views.Windows.Forms.TreeModelChangeEventArgs(e.Resource,
            e.Property, e.Value);
            break;
          case ILOG.Views.Gantt.Data.ResourcesAction.Add:
            treeModelEvent =
              new ILOG.Views.Windows.Forms.TreeModelChangeEventArgs(
              ILOG.Views.Windows.Forms.TreeModelAction.Insert, e.Resource,
              e.Index, e.Children);
            break;
          case ILOG.Views.Gantt.Data.ResourcesAction.Delete:
            treeModelEvent = new
              ILOG.Views.Windows.Forms.TreeModelChangeEventArgs(
              ILOG.Views.Windows.Forms.TreeModelAction.Delete, e.Resource,
              e.Index, e.Children);
            break;
          case ILOG.Views.Gantt.Data.ResourcesAction.Move:
            // A move carries both the old and new parent and index, so listeners can remove the
            // node in one place and insert it in the other.
            treeModelEvent =
              new ILOG.Views.Windows.Forms.TreeModelChangeEventArgs(
              e.Resource, e.OldParent, e.OldIndex, e.NewParent, e.Index);
            break;
        }
        if (treeModelEvent != null) {
          OnTreeModelChanged(treeModelEvent);
        }
      }

      /// <seealso cref="ILOG.Views.Gantt.Windows.Forms.ResourceTable.TreeModelChanged"/>
      public event ILOG.Views.Windows.Forms.TreeModelChangeEventHandler
        TreeModelChanged;

      protected void OnTreeModelChanged(
        ILOG.Views.Windows.Forms.TreeModelChangeEventArgs e) {
        // Checking for null avoids raising the event when no listener is attached.
        if (TreeModelChanged != null) {
          TreeModelChanged(this, e);
        }
      }
    }
    #endregion
  }
}
