using System.Windows.Forms ;

namespace ILOG.Views.Windows.Forms
{
  /// <summary>The type of tree model action.</summary>
  public enum TreeModelAction
  { /// <summary>Some nodes have been added.</summary>
    /// <summary>
    /// Add is 0 and so the default of an unset TreeModelAction. Adding members anywhere but the end
    /// renumbers the others.
    /// </summary>
    Add,
    /// <summary>Some nodes have been deleted.</summary>
    Delete,
    /// <summary>A node has moved.</summary>
    Move,
    /// <summary>A node's property has changed.</summary>
    PropertyChange,
    /// <summary>The tree model has been reset.</summary>
    Reset,
    // Names that the Gantt tables use for the same actions.
    NodesAdded = Add, Insert = Add, NodesRemoved = Delete, Remove = Delete
  }

  /// <summary>Event handler for changes on <see cref="ITreeModel"/> instances.</summary>
  public delegate void TreeModelChangeEventHandler(object sender, TreeModelChangeEventArgs e);
}
