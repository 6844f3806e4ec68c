using System.Windows.Forms ;

namespace ILOG.Views.Windows.Forms
{
  /// <summary>
  /// The interface for the controller that manage the <see cref="TreeModelView"/>.
  /// </summary>
  public interface IRowController
  {
    #region RowModel

    /// <summary>Event sent when the row controller changed.</summary>
    event RowControllerChangeEventHandler RowControllerChanged;

    /// <summary>The count of rows in the model.</summary>
    int RowCount { get; }

    /// <summary>Returns the value at row <paramref name="row"/>.</summary>
    /// <param name="row">the row index.</param>
    object GetValueAt(int row);

    /// <summary>Returns the index of the row that contains <paramref name="value"/>.</summary>
    /// <param name="value">a value</param>
    int IndexOfRow(object value);

    #endregion RowModel

    #region Scrolling

    /// <summary>The index of the first visible row. This property can be changed in order to scroll the table.</summary>
    int FirstVisibleRow { get; set; }

    /// <summary>Context property used when scrolling is in adjusting state.</summary>
    bool FirstVisibleRowAdjusting { get; set; }

    #endregion

    #region Selections

    /// <summary>The index of the current row.</summary>
    int CurrentRow { get; set; }

    /// <summary>The property used when there is several range selections adjusting state.</summary>
    bool SelectionAdjusting { get; set; }

    /// <summary>Sets to selected the rows between <paramref name="index0"/> and <paramref name="index1"/>.</summary>
    /// <param name="index0">the start index.</param>
    /// <param name="index1">the end index.</param>
    void SetSelectionInterval(int index0, int index1);

    /// <summary>Adds to the current selection the rows between <paramref name="index0"/> and <paramref name="index1"/>.</summary>
    /// <param name="index0">the start index.</param>
    /// <param name="index1">the end index.</param>
    void AddSelectionInterval(int index0, int index1);

    /// <summary>Removes from the current selection the rows between <paramref name="index0"/> and <paramref name="index1"/>.</summary>
    /// <param name="index0">the start index.</param>
    /// <param name="index1">the end index.</param>
    void RemoveSelectionInterval(int index0, int index1);

    /// <summary>Sets to <paramref name="value"/> the row at index <paramref name="row"/> in the selection model.</summary>
    /// <param name="row">the row index.</param>
    /// <param name="value">the new status of the row.</param>
    void SetSelected(int row, bool value);

    /// <summary>Returns <code>true</code> if the row at index <paramref name="row"/> is selected.</summary>
    /// <param name="row">the row index.</param>
    /// <returns><code>true</code> if the row is selected, <code>false</code> otherwise.</returns>
    bool IsSelected(int row);

    /// <summary>Returns the selected indices.</summary>
    /// <returns>the selected indices.</returns>
    int[] GetSelection();

    /// <summary>Removes all the rows from the selection.</summary>
    void ClearSelection();

    #endregion

    #region Row sizing

    /// <summary>This method returns the vertical position of row at index <paramref name="row"/>.</summary>
    /// <param name="row">the row index.</param>
    /// <returns>the vertical position of row at index <paramref name="row"/>.</returns>
    int GetRowPosition(int row);

    /// <summary>Returns the height of row at index <paramref name="row"/>.</summary>
    /// <param name="row">the row index.</param>
    /// <returns>the height of row at index <paramref name="row"/>.</returns>
    int GetRowHeight(int row);

    /// <summary>Sets the height of row at index <paramref name="row"/>.</summary>
    /// <param name="row">the row index.</param>
    /// <param name="height">the height of row at index <paramref name="row"/>.</param>
    void SetRowHeight(int row, int height);

    /// <summary>Sets the height of all the rows to <paramref name="height"/>.</summary>
    /// <param name="height">the height of rows.</param>
    void SetRowHeights(int height);

    #endregion
  }
}
