// Stand-in for the missing Initialize of the ILOG Gantt HitTestBarStyleEventArgs (the partial
// source holds the class without it). Written from its caller ActivityBarStyle.OwnerDrawHitTest,
// which fills the reused arguments before raising HitTestBarStyle, reads HitTestInfo after the
// handlers ran and then calls Clean. The result starts as "no hit" for this style, so a handler
// that neither sets HitTestType nor calls DefaultHitTesting lets the search go on.
using System.Drawing;

namespace ILOG.Views.Gantt.Windows.Forms
{
  public partial class HitTestBarStyleEventArgs
  {
    internal void Initialize(Graphics g, ActivityBarStyle barStyle, object obj, GanttSheet sheet, int rowIndex, int pos, Point p)
    {
      this.g = g;
      this.bs = barStyle;
      this.obj = obj;
      this.gs = sheet;
      this.row = rowIndex;
      this.pos = pos;
      this.point = p;
      this.hitTest = new ActivityBarStyle.HitTestInfo(ActivityBarStyle.HitTestType.None, barStyle);
    }
  }
}
