using System ;

namespace ILOG.Views.Windows.Forms
{
  /// <summary>
  /// Specifies the kind of scroll bars to be shown for a scroll panels.
  /// </summary>
  [Serializable]
 public enum ScrollBarVisibility
  {
    /// <summary>Shows the scroll bars.</summary>
    Visible,
    /// <summary>Hides the scroll bars.</summary>
    Hidden,
    /// <summary>Shows the scroll bars only if needed.</summary>
    AsNeeded,
    // Names that the Gantt controls use for the same three settings.
    Shown = Visible, Always = Visible, AlwaysVisible = Visible,
    Hide = Hidden, Never = Hidden, AlwaysHidden = Hidden,
    Auto = AsNeeded, Default = AsNeeded
  }
}
