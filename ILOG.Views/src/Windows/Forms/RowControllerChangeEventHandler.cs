using System.Windows.Forms ;

namespace ILOG.Views.Windows.Forms
{
  /// <summary>The type of row controller action.</summary>
  public enum RowControllerAction
  { /// <summary>The rows where scrolled.</summary>
    /// <summary>
    /// Members take implicit values in declaration order, so Scroll is 0 and is the default of an
    /// unset RowControllerAction. Inserting or reordering members shifts every stored or compared
    /// numeric value.
    /// </summary>
    Scroll,
    /// <summary>A row was added to the table.</summary>
    Add,
    /// <summary>A row was deleted from the table.</summary>
    Delete,
    /// <summary>A row was resized.</summary>
    Resize,
    /// <summary>The current row has changed.</summary>
    CurrentRow,
    /// <summary>The selection has changed.</summary>
    SelectionChanged,
    /// <summary>A value has changed in the model.</summary>
    Change,
    /// <summary>The columns were reset.</summary>
    Reset,
    /// <summary>The selection was asked to be scrolled into view (no table raises it).</summary>
    ScrollSelectionIntoView,
    /// <summary>Selecting was allowed or forbidden (no table raises it).</summary>
    SetAllowSelection,
    // Names that the Gantt sheet uses for the same actions.
    Insert = Add, Remove = Delete, Clear = Reset, SetRowHeight = Resize,
    SetFirstVisibleRow = Scroll, SetSelectionInterval = SelectionChanged
  }

  /// <summary>Event handler for changes on <see cref="IRowController"/> instances.</summary>
  public delegate void RowControllerChangeEventHandler(object sender, RowControllerChangeEventArgs e);
}
