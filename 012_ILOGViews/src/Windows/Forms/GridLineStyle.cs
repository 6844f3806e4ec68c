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
  }
}
