using System.Windows.Forms ;

namespace ILOG.Views.Windows.Forms
{
  /// <summary>Event handler for changes of the state of a node.</summary>
  public delegate void NodeStateChangeEventHandler(object sender, NodeStateChangeEventArgs e);
}
