using System ;
using System.Windows.Forms ;

namespace ILOG.Views.Windows.Forms
{
  /// <summary>
  /// The interface for cell editors used in <see cref="TreeTable"/>.
  /// </summary>
  public interface ITreeTableCellEditor
  {
    /// <summary>Returns the editor control.</summary>
    /// <param name="table">the <see cref="TreeTable"/>.</param>
    /// <param name="value">the initial cell value.</param>
    /// <param name="isSelected"><code>true</code> if the cell is selected, <code>false</code> otherwise.</param>
    /// <param name="row">the row index.</param>
    /// <param name="column">the column index.</param>
    /// <returns>the editor.</returns>
    Control GetEditorControl(TreeTable table, object value, bool isSelected, int row, int column);

    /// <summary>Called when the editor control lost focus, in order to accept the current cell value.</summary>
    void ValidateEditing();

    /// <summary>Called when the editor control lost focus, in order to reject the current cell value.</summary>
    void StopEditing();

    /// <summary>This event is triggered when editing has stopped and the new value should not be taken into account.</summary>
    event EventHandler EditingStopped;

    /// <summary>This event is triggered when editing has stopped and the new value should be taken into account.</summary>
    event EventHandler EditingValidated;

    /// <summary>Returns the edited value.</summary>
    object Value { get; }
  }
}
