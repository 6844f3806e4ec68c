using System;
using SPermission = System.Security.Permissions ;

namespace ILOG.Views.Windows.Forms
{
  /// <summary>Specifies the line style for a row or column border on a WinFormsTable</summary>
  [Serializable]
  public enum GridLineStyle
  {
    /// <summary>
    /// None is 0, the default, so unset styles draw no line.
    /// </summary>
    None,
    Solid,
    Dash,
    Dot,
    DashDot,
    DashDotDot,
    // Names that the Gantt controls use for the same styles; BothInGrid is the default that
    // ScrollGanttSheet declares for the GanttSheet style it forwards to, which is Solid.
    Simple = Solid, BothInGrid = Solid, Dotted = Dot, DotLine = Dot, DashLine = Dash,
    LineDotLine = DashDot, LineDotDotLine = DashDotDot,
  }
}
