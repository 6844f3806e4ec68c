using System.Windows.Forms ;

namespace ILOG.Views.Windows.Forms
{
  /// <summary>Event handler for queries of the index of a node.</summary>
  public delegate void QueryNodeIndexEventHandler(object sender, QueryNodeIndexEventArgs e);
}
