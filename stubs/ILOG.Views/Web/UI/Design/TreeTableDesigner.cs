// Stand-in for ILOG's TreeTableDesigner (ILOG.Views.Web.UI.Design), the base of the Gantt web
// table's designer, which the partial source does not hold: the framework's web control designer.
using System;
using System.Web.UI.Design;

namespace ILOG.Views.Web.UI.Design
{
  public class TreeTableDesigner : ControlDesigner
  {
  }
}
