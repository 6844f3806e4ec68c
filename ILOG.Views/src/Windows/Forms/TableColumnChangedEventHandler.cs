using System.Windows.Forms ;

namespace ILOG.Views.Windows.Forms
{
  /// <summary>Actions on columns arrangement</summary>
  public enum TableColumnsChangeAction
  {
    /// <summary>All columns are cleared</summary>
    ColumnsCleared,
    /// <summary>Some columns are added</summary>
    ColumnsAdded,
    /// <summary>Some columns are removed</summary>
    ColumnsRemoved,
    /// <summary>One column is replaced by another</summary>
    ColumnReplaced,
    /// <summary>A column moved to another position in the table</summary>
    ColumnMoved,
    /// <summary>A column is added (as ColumnsAdded)</summary>
    ColumnAdded = ColumnsAdded,
    /// <summary>A column is removed (as ColumnsRemoved)</summary>
    ColumnRemoved = ColumnsRemoved
  }

  /// <summary>Event handler for changes on the arrangement of the table columns.</summary>
  public delegate void TableColumnsChangeEventHandler(object sender, TableColumnsChangeEventArgs e);
}
