namespace ILOG.Views.Windows.Forms {
  using System;
  using System.Windows.Forms;
  using ILOG.Views;
    
  /// <summary>
  /// Contains event data for node expand or collapse events.
  /// </summary>
  public class NodeStateChangeEventArgs
    : System.EventArgs
  {
    private object _node;
    private bool _expanded;
    
    /// <summary>
    /// Starts false, so the change goes ahead unless a handler sets it; every handler of the same
    /// event sees and can overwrite the value left by earlier ones.
    /// </summary>
    bool _cancel = false;
    
    /// <summary>
    /// Creates a new expand or collapse event for the specified node.
    /// </summary>
    /// <param name="node">The model node which is the target of the event.</param>
    /// <param name="expanded">Tells whether the node is being expanded or collapsed.</param>
    public NodeStateChangeEventArgs(object node,
                                    bool expanded)
    {
      // The node is kept as an untyped model object and is not checked for null.
      _node = node;
      _expanded = expanded;
    }

    /// <summary>
    /// Returns the node where the event occured.
    /// </summary>
    public object Node
    {
      get
      {
        return _node;
      }
    }

    /// <summary>
    /// Returns whether we are expanding the node or collapsing it.
    /// </summary>
    public bool Expanded
    {
      get
      {
        return _expanded;
      }
    }

    /// <summary>
    /// Tells if the operation has been canceled.
    /// </summary>
    /// <remarks>
    /// The event sender can check this flag to tell whether handling
    /// of the event should be canceled or not.
    /// </remarks>
    public bool Cancel
    {
      get
      {
        return _cancel;
      }
      set
      {
        // Setting it only records the request; the sender decides whether to honour it after the
        // handlers return.
        _cancel = value;
      }
    }
  }
}
