using System ;
using System.Windows.Forms ;

namespace ILOG.Views.Windows.Forms
{
  /// <summary>
  /// The interface for the rows groups.
  /// </summary>
  public interface IRowGroup
  {
    /// <summary>
    /// Returns the group to which the given row belongs.
    /// </summary>
    /// <param name="view">The tree model view.</param>
    /// <param name="row">The row.</param>
    /// <returns>The group to which the given row belongs.</returns>
    object GetGroup(TreeModelView view, object row);

    /// <summary>
    /// Notifies that the folding state of this group changed.
    /// </summary>
    event EventHandler RowGroupChanged;
  }
}
