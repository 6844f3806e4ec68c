using System ;
using System.Windows.Forms ;

namespace ILOG.Views.Windows.Forms
{
  /// <summary>
  /// The interface for the filter rows.
  /// </summary>
  public interface IRowFilter
  {
    /// <summary>
    /// Checks whether the specified row is compliant with this filter.
    /// </summary>
    /// <param name="view">The tree model view.</param>
    /// <param name="row">The row.</param>
    /// <returns><code>true</code> if the specified row is compliant with this filter, <code>false</code> otherwise.</returns>
    bool FilterRow(TreeModelView view, object row);

    /// <summary>Indicates that the result of the filter changed.</summary>
    event EventHandler RowFilterChanged;
  }
}
