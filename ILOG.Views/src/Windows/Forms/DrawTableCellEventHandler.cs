using System.Windows.Forms ;

namespace ILOG.Views.Windows.Forms
{
  /// <summary>Event handler for customizing drawing of cells in <see cref="TreeTable"/>.</summary>
  public delegate void DrawTableCellEventHandler(object sender, DrawTableCellEventArgs e);
}
