using System.Web ;
using System.Web.UI ;
using System.Web.UI.WebControls ;

namespace ILOG.Views.Web.UI
{
  /// <summary>
  /// Specifies the flat style appearance of the controls.
  /// </summary>
 public enum FlatStyle
  {
    /// <summary>
    /// Specifies a flat style.
    /// </summary>
    Flat,
    /// <summary>
    /// Specifies a pop-up style.
    /// </summary>
    Popup,
    /// <summary>
    /// Specifies a standard style.
    /// </summary>
    Standard,
    /// <summary>
    /// Specifies a system style.
    /// </summary>
    System
  }
}
