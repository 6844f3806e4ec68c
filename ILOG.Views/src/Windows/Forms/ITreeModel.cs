using System.Windows.Forms ;

namespace ILOG.Views.Windows.Forms
{
  /// <summary>
  /// The interface of the tree models.
  /// </summary>
  public interface ITreeModel
  {
    /// <summary>This method returns the child of <paramref name="node"/> at index <paramref name="index"/>.</summary>
    /// <param name="node">a node in this tree model.</param>
    /// <param name="index">a child index.</param>
    /// <returns>a node.</returns>
    object GetChild(object node, int index);

    /// <summary>This method returns the number of children of <paramref name="node"/>.</summary>
    /// <param name="node">a node in this tree model.</param>
    /// <returns>the number of children.</returns>
    int GetChildCount(object node);

    /// <summary>This method returns true if <paramref name="node"/> is a leaf.</summary>
    /// <param name="node">a node in this tree model.</param>
    /// <returns><code>true</code> if the node is a leaf, <code>false</code> otherwise.</returns>
    bool IsLeaf(object node);

    /// <summary>This method returns the parent node of <paramref name="node"/>.</summary>
    /// <param name="node">a node in this tree model.</param>
    /// <returns>a node.</returns>
    object GetParent(object node);

    /// <summary>This method returns the index of <paramref name="child"/> in <paramref name="parent"/>.</summary>
    /// <param name="parent">a node.</param>
    /// <param name="child">a node which is a child of <paramref name="parent"/>.</param>
    /// <returns>the index of <paramref name="child"/> in <paramref name="parent"/> or -1 is <paramref name="child"/> is no child of <paramref name="parent"/>.</returns>
    int GetIndexOfChild(object parent, object child);

    /// <summary>This method returns true if <paramref name="node"/> belongs to this tree model.</summary>
    /// <param name="node">a node.</param>
    /// <returns><code>true</code> if the node belongs to this tree model, <code>false</code> otherwise.</returns>
    bool Contains(object node);

    /// <summary>This event is triggered when the tree model has changed.</summary>
    event TreeModelChangeEventHandler TreeModelChanged;
  }
}
