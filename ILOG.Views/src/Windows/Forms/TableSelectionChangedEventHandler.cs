using System.Windows.Forms ;

namespace ILOG.Views.Windows.Forms
{
  /// <summary>Event handler for changes on selection in the underlying <see cref="IRowController"/>.</summary>
  public delegate void TableSelectionChangedEventHandler(object sender, TableSelectionChangedEventArgs e);
}
