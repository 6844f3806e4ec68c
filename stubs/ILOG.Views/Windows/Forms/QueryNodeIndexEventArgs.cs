// Stand-in for ILOG's QueryNodeIndexEventArgs (ILOG.Views.Windows.Forms), the data of
// QueryNodeIndexEventHandler, which the partial source declares without it.
using System;

namespace ILOG.Views.Windows.Forms
{
  public class QueryNodeIndexEventArgs : EventArgs
  {
  }
}
