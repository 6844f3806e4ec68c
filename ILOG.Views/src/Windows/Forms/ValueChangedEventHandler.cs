using System.Windows.Forms;

namespace ILOG.Views.Windows.Forms
{
  /// <summary>The possible reasons leading to edit value.</summary>
  public enum ValueChangedReason
  {
    /// <summary>The value changed because of a user's action through the UITypeEditor (e.g. color chooser dialog box, custom dialog box).</summary>
    UITypeEditor,

    /// <summary>The value changed because of a user's action through the cell editor (e.g. up/down button).</summary>
    UpDownButton,

    /// <summary>The value changed because of a user's action through the mouse wheel.</summary>
    MouseWheel,

    /// <summary>The value changed because of a user's action through the arrow keys.</summary>
    ArrowKeys,

    /// <summary>The value changed because of a user's action through the editor validation (e.g. enter, lost focus).</summary>
    Validation,

    /// <summary>The value changed because of a user's action through the validation triggered by enter key.</summary>
    Return,

    /// <summary>Not documentated.</summary>
    Unknown,

    /// <summary>A commit asked for by the enter key (as Return).</summary>
    CommitRequested = Return
  }

  /// <summary>The event handler invoked when a edited value changed.</summary>
  public delegate void ValueChangedEventHandler(object sender, ValueChangedEventArgs e);
}
