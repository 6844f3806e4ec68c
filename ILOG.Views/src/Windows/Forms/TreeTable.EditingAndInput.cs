/*
 * Adds cell editing, keyboard and mouse-wheel navigation, auto-sizing, behavior flags and the
 * column resize and move gestures to the tree table. An edit runs from EditCell, which asks
 * GetCellEditor for an editor, places its control over the cell and hooks its events; it ends in
 * RemoveEditor, which runs when the editor raises EditingStopped. Committing goes through
 * InternalValidateEditing: the editor validates, its EditingValidated event writes the value back
 * with SetValueAt, and then the editor is told to stop. Keys reach ProcessGridKey from both
 * OnKeyDown and ProcessDialogKey, and failures during interaction are reported through
 * InteractionException rather than thrown. The column move and resize helpers share the drag state
 * fields and are driven by the mouse handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
namespace ILOG.Views.Windows.Forms {
public partial class TreeTable : System.Windows.Forms.Control, IRowController, System.ComponentModel.ISupportInitialize {
[DescriptionAttribute("Occurs when the table stops editing a cell.")]
[CategoryAttribute("Behavior")]
public event EventHandler EndEdit {
    add {
        base.Events.AddHandler(EventEndEdit, value);
    }
    remove {
        base.Events.RemoveHandler(EventEndEdit, value);
    }
}
protected virtual void OnEndEdit(EventArgs args) {
    FireEvent(EventEndEdit, args);
}
/// <summary>
/// Starts an edit on one cell and returns false, leaving no edit open, when the indices are out of
/// range or no editor or control is produced. The edit timer and any running edit are stopped
/// first. The control is added to Controls before its bounds are set. Handlers are attached only
/// after the editing cell is recorded, so OnEditingValidated knows which cell to write.
/// </summary>
private bool EditCell(int row, int column, EventArgs e) {
    StopTreeEditTimer();
    StopEditing();
    if (row < 0 || row >= RowCount || column < 0 || column >= Columns.Count) {
        return false;
    }
    ITreeTableCellEditor editor = GetCellEditor(row, column);
    if (editor == null) {
        return false;
    }
    _editorComp = PrepareEditor(editor, row, column);
    if (_editorComp == null) {
        return false;
    }
    EnsureVisible(row, column);
    base.Controls.Add(_editorComp);
    _editorComp.Bounds = GetCellBounds(row, column);
    SetEditingCell(row, column);
    InvalidateCell(row, column);
    CellEditor = editor;
    editor.EditingStopped += new EventHandler(OnEditingStopped);
    editor.EditingValidated += new EventHandler(OnEditingValidated);
    _editorComp.Leave += new EventHandler(OnLeaveEditing);
    if (_editorComp.CanFocus) {
        _editorComp.Focus();
    }
    OnBeginEdit(EventArgs.Empty);
    return true;
}
/// <summary>
/// Undoes everything EditCell set up. Unsubscribing with new delegates works because delegates
/// compare equal by target and method. The old cell is invalidated before the editing cell is reset
/// to (-1, -1), so it still knows which cell to repaint. Focus returns to the table so keys keep
/// reaching ProcessGridKey.
/// </summary>
private void RemoveEditor() {
    ITreeTableCellEditor editor = CellEditor;
    if (editor == null) {
        return;
    }
    editor.EditingStopped -= new EventHandler(OnEditingStopped);
    editor.EditingValidated -= new EventHandler(OnEditingValidated);
    if (_editorComp != null) {
        _editorComp.Leave -= new EventHandler(OnLeaveEditing);
        base.Controls.Remove(_editorComp);
    }
    CellEditor = null;
    _editorComp = null;
    InvalidateCell(EditingRow, EditingColumn);
    SetEditingCell(-1, -1);
    if (!Focused && base.CanFocus) {
        base.Focus();
    }
    OnEndEdit(EventArgs.Empty);
}
public object GetValueAt(int row, int column) {
    return Columns[column].GetColumnValueAtRow(row);
}
public void SetValueAt(object value, int row, int column) {
    Columns[column].SetColumnValueAtRow(row, value);
}
/// <summary>
/// The editor receives the current cell value and whether the row is selected, and returns the
/// control to host.
/// </summary>
private Control PrepareEditor(ITreeTableCellEditor editor, int row, int column) {
    object value = GetValueAt(row, column);
    return editor.GetEditorControl(this, value, IsSelected(row), row, column);
}
private void OnEditingStopped(object sender, EventArgs e) {
    RemoveEditor();
}
/// <summary>
/// Leaving the editor control commits the edit. A validation failure is reported through
/// InteractionException with IsTerminating false instead of escaping the Leave event, and the
/// editor then stays open.
/// </summary>
private void OnLeaveEditing(System.Object sender, System.EventArgs e) {
    try {
        InternalValidateEditing();
    } catch (Exception ex) {
        OnInteractionException(new UnhandledExceptionEventArgs(ex, false));
    }
}
[DescriptionAttribute("Occurs when an exception is being thrown during an interaction in the table.")]
[CategoryAttribute("Behavior")]
public event System.UnhandledExceptionEventHandler InteractionException {
    [MethodImpl(MethodImplOptions.Synchronized)]
    add {
        ak += value;
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    remove {
        ak -= value;
    }
}
/// <summary>
/// Copies the editor value into the cell being edited. The _settingValueWithEditor flag makes a
/// nested EditingValidated, raised while SetValueAt runs, return at once instead of writing again.
/// The finally clears the flag even when the setter throws, so later edits are not ignored.
/// </summary>
private void OnEditingValidated(System.Object sender, System.EventArgs e) {
    if (_settingValueWithEditor) {
        return;
    }
    ITreeTableCellEditor editor = CellEditor;
    if (editor != null) {
        object value = editor.Value;
        _settingValueWithEditor = true;
        try {
            SetValueAt(value, EditingRow, EditingColumn);
        } finally {
            _settingValueWithEditor = false;
        }
        OnEditingValidated(EventArgs.Empty);
    }
}
[DescriptionAttribute("Occurs when the table validates the editing of a cell.")]
[CategoryAttribute("Behavior")]
public event EventHandler EditingValidated {
    add {
        base.Events.AddHandler(EventEditingValidated, value);
    }
    remove {
        base.Events.RemoveHandler(EventEditingValidated, value);
    }
}
protected virtual void OnEditingValidated(System.EventArgs e) {
    FireEvent(EventEditingValidated, e);
}
/// <summary>
/// With no subscriber the exception is simply dropped and not rethrown.
/// </summary>
protected virtual void OnInteractionException(System.UnhandledExceptionEventArgs args) {
    if (ak != null) {
        ak(this, args);
    }
}
/// <summary>
/// Created on first use and then shared by every cell that falls through to the default.
/// </summary>
private ITreeTableCellEditor GetDefaultEditor() {
    if (_defaultEditor == null) {
        _defaultEditor = new DefaultTreeTableCellEditor();
    }
    return _defaultEditor;
}
/// <summary>
/// Built lazily and shared like the default editor; the up-down's Converter is cleared before it is
/// wrapped.
/// </summary>
private ITreeTableCellEditor GetDefaultTimeSpanEditor() {
    if (_defaultTimeSpanEditor == null) {
        GenericValueEditor valueEditor = new TimeSpanUpDown();
        valueEditor.Converter = null;
        _defaultTimeSpanEditor = new DefaultTreeTableCellEditor(valueEditor);
    }
    return _defaultTimeSpanEditor;
}
/// <summary>
/// Chooses an editor in this order: the column's own CellEditor, then a TreeTableEditorAttribute on
/// the bound property, then one on the property's type, then the shared TimeSpan editor for
/// TimeSpan properties, and finally the shared default editor. A column with no PropertyDescriptor
/// goes straight from its own editor to the default, so the result is never null.
/// </summary>
protected virtual ITreeTableCellEditor GetCellEditor(int row, int column) {
    TableColumn tableColumn = Columns[column];
    ITreeTableCellEditor editor = tableColumn.CellEditor;
    if (editor == null) {
        PropertyDescriptor descriptor = tableColumn.PropertyDescriptor;
        if (descriptor != null) {
            TreeTableEditorAttribute attribute = (TreeTableEditorAttribute)descriptor.Attributes[typeof(TreeTableEditorAttribute)];
            if (attribute == null) {
                attribute = (TreeTableEditorAttribute)TypeDescriptor.GetAttributes(descriptor.PropertyType)[typeof(TreeTableEditorAttribute)];
            }
            if (attribute != null) {
                editor = attribute.CreateEditor();
            }
            if (editor == null && descriptor.PropertyType == typeof(TimeSpan)) {
                editor = GetDefaultTimeSpanEditor();
            }
        }
    }
    if (editor == null) {
        editor = GetDefaultEditor();
    }
    return editor;
}
/// <summary>
/// ReadOnly is checked first, so a read-only table answers false without calling IsCellEditable and
/// its index check.
/// </summary>
private bool CanEditCell(int row, int column) {
    return !ReadOnly && IsCellEditable(row, column);
}
/// <summary>
/// Throws IndexOutOfRangeException for any index outside the table, so callers must make sure the
/// table has cells first.
/// </summary>
public virtual bool IsCellEditable(int row, int column) {
    if (row < 0 || row >= RowCount || column < 0 || column >= Columns.Count) {
        throw new IndexOutOfRangeException("bad row or column index");
    }
    return Columns[column].IsRowEditable(row);
}
/// <summary>
/// Does nothing when no edit is open. A failure in ValidateEditing is rethrown as
/// TreeTableValidationException holding the original as its inner exception, and then StopEditing
/// is skipped, so the edit stays open. CellEditor is checked again because validation events can
/// end the edit and clear it.
/// </summary>
private void InternalValidateEditing() {
    if (IsEditing()) {
        try {
            CellEditor.ValidateEditing();
        } catch (Exception e) {
            throw new TreeTableValidationException("Cannot validate editing", e);
        }
        if (CellEditor != null) {
            CellEditor.StopEditing();
        }
    }
}
/// <summary>
/// Any validation failure is discarded here; when validation fails the editor is left open.
/// </summary>
public void ValidateAndStopEditing() {
    try {
        InternalValidateEditing();
    } catch (Exception) {
    }
}
/// <summary>
/// With force true the editor is stopped even when validation threw. The exception still propagates
/// to the caller after the finally runs.
/// </summary>
private void ValidateAndStopEditing(bool force) {
    try {
        InternalValidateEditing();
    } finally {
        if (force && CellEditor != null) {
            CellEditor.StopEditing();
        }
    }
}
public void StopEditing() {
    if (IsEditing()) {
        CellEditor.StopEditing();
    }
}
/// <summary>
/// Moves the editor control back over its cell, for use after the cell bounds have changed.
/// </summary>
private void PlaceEditControl() {
    if (IsEditing() && _editorComp != null) {
        _editorComp.Bounds = GetCellBounds(EditingRow, EditingColumn);
    }
}
/// <summary>
/// A new timer replaces any running one, so at most one pending tree edit exists; it waits one
/// system double-click interval.
/// </summary>
private void StartTreeEditTimer(int row, int column) {
    StopTreeEditTimer();
    _editTimer = new EditTreeTimer(this, row, column);
    _editTimer.Interval = SystemInformation.DoubleClickTime;
    _editTimer.Start();
}
private void StopTreeEditTimer() {
    if (_editTimer != null) {
        _editTimer.Stop();
        _editTimer.Dispose();
        _editTimer = null;
    }
}
[Browsable(false)]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
public ToolTip ToolTip {
    get {
        return _tooltip;
    }
}
private bool TableHasCells() {
    return RowCount > 0 && Columns.Count > 0;
}
/// <summary>
/// A character typed while not editing opens an editor on the current cell and replays the
/// character to it. Escape (27) never starts an edit. SendKeys gives these characters special
/// meaning, so they are wrapped in braces: '+' is sent as "{+}". If EditCell fails the key is left
/// unhandled.
/// </summary>
protected override void OnKeyPress(KeyPressEventArgs e) {
    base.OnKeyPress(e);
    try {
        if (e.KeyChar != 27 && TableHasCells() && !IsEditing() && CanEditCell(CurrentRow, CurrentColumn)) {
            if (!EditCell(CurrentRow, CurrentColumn, e)) {
                return;
            }
            string text = e.KeyChar.ToString();
            if ("+^%~(){}[]".IndexOf(e.KeyChar) >= 0) {
                text = "{" + text + "}";
            }
            SendKeys.Send(text);
            e.Handled = true;
        }
    } catch (Exception ex) {
        OnInteractionException(new UnhandledExceptionEventArgs(ex, false));
    }
}
/// <summary>
/// Arrow keys alone or with Shift, Ctrl or both count as input keys, so they arrive in OnKeyDown
/// instead of being used for dialog navigation; Alt+arrow falls back to the base rule.
/// </summary>
protected override bool IsInputKey(Keys keyData) {
    Keys modifiers = keyData & Keys.Modifiers;
    Keys key = keyData & Keys.KeyCode;
    bool arrow = key == Keys.Left || key == Keys.Up || key == Keys.Right || key == Keys.Down;
    if (arrow && (modifiers == Keys.None || modifiers == Keys.Shift || modifiers == Keys.Control || modifiers == (Keys.Shift | Keys.Control))) {
        return true;
    }
    return base.IsInputKey(keyData);
}
/// <summary>
/// While an editor is open the table neither handles command keys itself nor passes them on through
/// the base class.
/// </summary>
protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
    return !IsEditing() && base.ProcessCmdKey(ref msg, keyData);
}
/// <summary>
/// Tab, Return and Escape are handled by the grid when ProcessGridKey accepts them; otherwise
/// normal dialog handling applies.
/// </summary>
protected override bool ProcessDialogKey(Keys keyData) {
    Keys key = keyData & Keys.KeyCode;
    if (key == Keys.Tab || key == Keys.Return || key == Keys.Escape) {
        if (ProcessGridKey(new KeyEventArgs(keyData))) {
            return true;
        }
    }
    return base.ProcessDialogKey(keyData);
}
/// <summary>
/// Moves the current cell one step and makes that row the only selected row and the new anchor.
/// Horizontal moves always wrap across rows: with 4 columns and 5 rows, next from (2, 3) gives (3,
/// 0) and from (4, 3) gives (0, 0). Vertical moves wrap only when loop is true, and then move one
/// column over: next from the last row of column 1 goes to row 0 of column 2.
/// </summary>
private void SelectNextCell(bool vertical, bool next, bool loop) {
    int row = CurrentRow;
    int column = CurrentColumn;
    if (vertical) {
        if (next) {
            if (row < RowCount - 1) {
                row++;
            } else if (loop) {
                row = 0;
                if (column < Columns.Count - 1) {
                    column++;
                } else {
                    column = 0;
                }
            }
        } else if (row > 0) {
            row--;
        } else if (loop) {
            row = RowCount - 1;
            if (column > 0) {
                column--;
            } else {
                column = Columns.Count - 1;
            }
        }
    } else if (next) {
        if (column < Columns.Count - 1) {
            column++;
        } else {
            column = 0;
            if (row < RowCount - 1) {
                row++;
            } else {
                row = 0;
            }
        }
    } else if (column > 0) {
        column--;
    } else {
        column = Columns.Count - 1;
        if (row > 0) {
            row--;
        } else {
            row = RowCount - 1;
        }
    }
    SetCurrentCell(row, column);
    EnsureVisible(CurrentRow, CurrentColumn);
    _selectionAnchor = CurrentRow;
    SetSelectionInterval(CurrentRow, CurrentRow);
}
/// <summary>
/// Returns true when the key was consumed. Shift and Ctrl only extend or toggle the selection when
/// MultiSelect is on. Any exception is reported through InteractionException and the key counts as
/// handled.
/// </summary>
private bool ProcessGridKey(KeyEventArgs e) {
    if (!TableHasCells()) {
        return false;
    }
    Keys key = e.KeyData & Keys.KeyCode;
    bool shift = (e.KeyData & Keys.Shift) != 0;
    bool control = (e.KeyData & Keys.Control) != 0;
    bool multiple = MultiSelect && shift;
    bool toggle = MultiSelect && control;
    bool editing = IsEditing();
    try {
        switch (key) {
        // Commits the edit first; a validation failure jumps to the catch, so the current cell
        // does not move. Shift+Tab moves backwards, and vertical wrapping is used only when no
        // edit was open.
        case Keys.Tab:
            if (EditingNavigation) {
                InternalValidateEditing();
                SelectNextCell(false, !shift, !editing);
                return true;
            }
            return false;
        // On the last row Return raises OnQueryNewRow instead of moving. Without
        // EditingNavigation, Return only commits an open edit.
        case Keys.Return:
            if (EditingNavigation) {
                InternalValidateEditing();
                if (CurrentRow == RowCount - 1) {
                    OnQueryNewRow(EventArgs.Empty);
                } else {
                    SelectNextCell(true, !shift, !editing);
                }
                return true;
            }
            if (IsEditing()) {
                InternalValidateEditing();
                return true;
            }
            return false;
        case Keys.Escape:
            if (IsEditing()) {
                StopEditing();
                return true;
            }
            return false;
        // Consumed even when the cell cannot be edited.
        case Keys.F2:
            if (!IsEditing() && CanEditCell(CurrentRow, CurrentColumn)) {
                EditCell(CurrentRow, CurrentColumn, e);
            }
            return true;
        case Keys.Multiply:
            ExpandAll(GetValueAt(CurrentRow));
            return true;
        // Directions swap in right-to-left layout. In a tree column, the forward key on a
        // collapsed non-leaf row clicks its expand button instead of moving, and the backward key
        // does the same on an expanded row; otherwise the current cell moves one column without
        // wrapping.
        case Keys.Left:
        case Keys.Right:
            if (key == Keys.Right && !IsRightToLeft() || key == Keys.Left && IsRightToLeft()) {
                if (Columns[CurrentColumn] is TreeColumn && !IsLeaf(CurrentRow) && !IsRowExpanded(CurrentRow)) {
                    (Columns[CurrentColumn] as TreeColumn).OnExpandButtonClicked(CurrentRow);
                } else if (CurrentColumn < Columns.Count - 1) {
                    SetCurrentCell(CurrentRow, CurrentColumn + 1);
                    EnsureVisible(CurrentRow, CurrentColumn);
                    ChangeSelection(CurrentRow, multiple, toggle);
                }
            } else if (Columns[CurrentColumn] is TreeColumn && !IsLeaf(CurrentRow) && IsRowExpanded(CurrentRow)) {
                (Columns[CurrentColumn] as TreeColumn).OnExpandButtonClicked(CurrentRow);
            } else if (CurrentColumn > 0) {
                SetCurrentCell(CurrentRow, CurrentColumn - 1);
                EnsureVisible(CurrentRow, CurrentColumn);
                ChangeSelection(CurrentRow, multiple, toggle);
            }
            return true;
        case Keys.Up:
            if (CurrentRow > 0) {
                ChangeSelection(CurrentRow - 1, multiple, toggle);
            }
            return true;
        case Keys.Down:
            if (CurrentRow < RowCount - 1) {
                ChangeSelection(CurrentRow + 1, multiple, toggle);
            }
            return true;
        case Keys.Home:
            ChangeSelection(0, multiple, toggle);
            return true;
        case Keys.End:
            ChangeSelection(RowCount - 1, multiple, toggle);
            return true;
        // Targets the row that would be at the top if the current row's bottom edge became the
        // bottom of the view. If that row's top is above the current scroll offset, the next row
        // is used so the target is fully visible; row 0 and the last row are kept as they are.
        case Keys.PageUp: {
            int visibleHeight = GetVisibleHeight();
            int position = Math.Max(0, PositionFromRowIndex(CurrentRow) + GetRowHeight(CurrentRow) - visibleHeight);
            int row = RowIndexFromPosition(position);
            if (row < RowCount - 1 && row != 0 && PositionFromRowIndex(row) - VerticalOffset < 0) {
                row++;
            }
            ChangeSelection(row, multiple, toggle);
            return true;
        }
        // Targets the row one viewport height below the current row's top, clamped to the last
        // row. If that row's bottom would extend past the visible height, the row before it is
        // used instead.
        case Keys.PageDown: {
            int visibleHeight = GetVisibleHeight();
            int position = PositionFromRowIndex(CurrentRow) + visibleHeight;
            int row = Math.Min(RowCount - 1, RowIndexFromPosition(position));
            if (row < RowCount - 1 && row != 0 && PositionFromRowIndex(row) + GetRowHeight(row) - VerticalOffset > visibleHeight) {
                row--;
            }
            ChangeSelection(row, multiple, toggle);
            return true;
        }
        default:
            return false;
        }
    } catch (Exception ex) {
        OnInteractionException(new UnhandledExceptionEventArgs(ex, false));
        return true;
    }
}
protected override void OnKeyDown(KeyEventArgs e) {
    base.OnKeyDown(e);
    ProcessGridKey(e);
}
/// <summary>
/// Shift with a valid anchor selects the range from the anchor to the row, and Ctrl+Shift adds that
/// range to the selection. Ctrl alone moves the current cell and leaves the selection and anchor
/// unchanged. A plain move selects only the row and makes it the new anchor.
/// </summary>
private void ChangeSelection(int row, bool isMultipleSelection, bool isToggleSelection) {
    SetCurrentCell(row, CurrentColumn);
    EnsureVisible(row, CurrentColumn);
    if (isMultipleSelection && ValidSelectionAnchor()) {
        if (isToggleSelection) {
            AddSelectionInterval(row, _selectionAnchor);
            return;
        }
        SetSelectionInterval(row, _selectionAnchor);
        return;
    }
    if (!isToggleSelection) {
        _selectionAnchor = row;
        SetSelectionInterval(row, row);
    }
}
/// <summary>
/// The height is the largest column preference, never below PreferredRowHeight, and the row is set
/// only when it differs.
/// </summary>
public void AutoResizeRow(int row) {
    if (row < 0 || row >= RowCount) {
        throw new IndexOutOfRangeException("row");
    }
    using (Graphics graphics = base.CreateGraphics()) {
        int columnCount = Columns.Count;
        int height = 0;
        for (int i = 0; i < columnCount; i++) {
            TableColumn tableColumn = Columns[i];
            int preferred = Math.Max(PreferredRowHeight, tableColumn.GetPreferredHeight(graphics, row));
            if (preferred > height) {
                height = preferred;
            }
        }
        if (GetRowHeight(row) != height) {
            SetRowHeight(row, height);
        }
    }
}
/// <summary>
/// Starts from the header's width and widens to each row's preference, never below
/// PreferredColumnWidth per row. A header of 40 with PreferredColumnWidth 50 and cells of 30 and 70
/// gives 70; with no rows it stays 40.
/// </summary>
public void AutoResizeColumn(int column) {
    if (column < 0 || column >= Columns.Count) {
        throw new IndexOutOfRangeException("column");
    }
    TableColumn tableColumn = Columns[column];
    int rowCount = RowCount;
    using (Graphics graphics = base.CreateGraphics()) {
        int width = tableColumn.GetPreferredHeaderWidth(graphics);
        for (int i = 0; i < rowCount; i++) {
            int preferred = Math.Max(PreferredColumnWidth, tableColumn.GetPreferredWidth(graphics, i));
            if (preferred > width) {
                width = preferred;
            }
        }
        if (tableColumn.Width != width) {
            tableColumn.Width = width;
        }
    }
}
[LocalizableAttribute(true)]
[BrowsableAttribute(true)]
[DefaultValueAttribute(false)]
[DescriptionAttribute("Indicates whether the table cells can be edited.")]
[CategoryAttribute("Behavior")]
public bool ReadOnly {
    get {
        return GetFlag(2UL);
    }
    set {
        if (ReadOnly != value) {
            SetFlag(2UL, value);
            OnReadOnlyChanged(EventArgs.Empty);
        }
    }
}
[CategoryAttribute("Property Changed")]
[DescriptionAttribute("Occurs when the ReadOnly property is changed on the control.")]
public event EventHandler ReadOnlyChanged {
    add {
        base.Events.AddHandler(EventReadOnlyChanged, value);
    }
    remove {
        base.Events.RemoveHandler(EventReadOnlyChanged, value);
    }
}
protected virtual void OnReadOnlyChanged(EventArgs e) {
    FireEvent(EventReadOnlyChanged, e);
}
[LocalizableAttribute(true)]
[BrowsableAttribute(true)]
[DefaultValueAttribute(true)]
[DescriptionAttribute("Allows multiple rows to be selected.")]
[CategoryAttribute("Behavior")]
public bool MultiSelect {
    get {
        return GetFlag(1UL);
    }
    set {
        if (MultiSelect != value) {
            SetFlag(1UL, value);
            OnMultiSelectChanged(EventArgs.Empty);
        }
    }
}
[CategoryAttribute("Property Changed")]
[DescriptionAttribute("Occurs when the MultiSelect property is changed on the control.")]
public event EventHandler MultiSelectChanged {
    add {
        base.Events.AddHandler(EventMultiSelectChanged, value);
    }
    remove {
        base.Events.RemoveHandler(EventMultiSelectChanged, value);
    }
}
protected virtual void OnMultiSelectChanged(EventArgs e) {
    FireEvent(EventMultiSelectChanged, e);
}
[LocalizableAttribute(true)]
[BrowsableAttribute(true)]
[DefaultValueAttribute(true)]
[DescriptionAttribute("Indicates whether the rows can be resized using the mouse.")]
[CategoryAttribute("Behavior")]
public bool CanResizeRows {
    get {
        return GetFlag(FlagCanResizeRow);
    }
    set {
        if (CanResizeRows != value) {
            SetFlag(FlagCanResizeRow, value);
            OnCanResizeRowsChanged(EventArgs.Empty);
        }
    }
}
[CategoryAttribute("Property Changed")]
[DescriptionAttribute("Occurs when the CanResizeRows property is changed on the control.")]
public event EventHandler CanResizeRowsChanged {
    add {
        base.Events.AddHandler(EventCanResizeRowsChanged, value);
    }
    remove {
        base.Events.RemoveHandler(EventCanResizeRowsChanged, value);
    }
}
protected virtual void OnCanResizeRowsChanged(EventArgs e) {
    FireEvent(EventCanResizeRowsChanged, e);
}
[LocalizableAttribute(true)]
[BrowsableAttribute(true)]
[DefaultValueAttribute(true)]
[DescriptionAttribute("Indicates whether the columns can be resized using the mouse.")]
[CategoryAttribute("Behavior")]
public bool CanResizeColumns {
    get {
        return GetFlag(FlagCanResizeColumn);
    }
    set {
        if (CanResizeColumns != value) {
            SetFlag(FlagCanResizeColumn, value);
            OnCanResizeColumnsChanged(EventArgs.Empty);
        }
    }
}
[CategoryAttribute("Property Changed")]
[DescriptionAttribute("Occurs when the CanResizeColumns property is changed on the control.")]
public event EventHandler CanResizeColumnsChanged {
    add {
        base.Events.AddHandler(EventCanResizeColumnsChanged, value);
    }
    remove {
        base.Events.RemoveHandler(EventCanResizeColumnsChanged, value);
    }
}
protected virtual void OnCanResizeColumnsChanged(EventArgs e) {
    FireEvent(EventCanResizeColumnsChanged, e);
}
[LocalizableAttribute(true)]
[BrowsableAttribute(true)]
[DefaultValueAttribute(true)]
[DescriptionAttribute("Indicates whether the columns can be moved using the mouse.")]
[CategoryAttribute("Behavior")]
public bool CanMoveColumns {
    get {
        return GetFlag(FlagCanMoveColumn);
    }
    set {
        if (CanMoveColumns != value) {
            SetFlag(FlagCanMoveColumn, value);
            OnCanMoveColumnsChanged(EventArgs.Empty);
        }
    }
}
[CategoryAttribute("Property Changed")]
[DescriptionAttribute("Occurs when the CanMoveColumns property is changed on the control.")]
public event EventHandler CanMoveColumnsChanged {
    add {
        base.Events.AddHandler(EventCanMoveColumnsChanged, value);
    }
    remove {
        base.Events.RemoveHandler(EventCanMoveColumnsChanged, value);
    }
}
protected virtual void OnCanMoveColumnsChanged(EventArgs e) {
    FireEvent(EventCanMoveColumnsChanged, e);
}
/// <summary>
/// The current cell is repainted on both focus changes so its focus drawing follows, and a pending
/// tree edit is cancelled when focus leaves.
/// </summary>
protected override void OnLostFocus(EventArgs e) {
    base.OnLostFocus(e);
    if (TableHasCells()) {
        InvalidateCell(CurrentRow, CurrentColumn);
    }
    StopTreeEditTimer();
}
protected override void OnGotFocus(EventArgs e) {
    base.OnGotFocus(e);
    if (TableHasCells()) {
        InvalidateCell(CurrentRow, CurrentColumn);
    }
    // When the table regains focus during an edit, focus moves on to the editor control.
    if (IsEditing() && _editorComp != null && _editorComp.CanFocus) {
        _editorComp.Focus();
    }
}
/// <summary>
/// Ignored while any modifier key is held. The open edit is committed first, and a failure stops
/// the scroll. Each wheel notch of 120 scrolls MouseWheelScrollLines rows: a delta of 120 with 3
/// lines moves up three rows, -240 moves down six rows, and a delta of 60 scrolls nothing because
/// of integer division. The offset is summed row by row from the row at the current offset,
/// stopping at the first or last row.
/// </summary>
internal void ProcessMouseWheel(MouseEventArgs e) {
    if (Control.ModifierKeys != Keys.None) {
        return;
    }
    InternalValidateEditing();
    if (RowCount != 0) {
        int offset = VerticalOffset;
        int lines = SystemInformation.MouseWheelScrollLines * (e.Delta / 120);
        int row = RowIndexFromPosition(offset);
        for (int i = 0; i < Math.Abs(lines); i++) {
            if (lines < 0) {
                if (row >= RowCount - 1) {
                    break;
                }
                offset += GetRowHeight(row++);
            } else {
                if (row == 0) {
                    break;
                }
                offset -= GetRowHeight(--row);
            }
        }
        // FirstVisibleRowAdjusting is raised only while the scroll is applied.
        FirstVisibleRowAdjusting = true;
        VerticalScrollTo(offset);
        FirstVisibleRowAdjusting = false;
    }
}
/// <summary>
/// The wheel scrolls only when the table itself has focus; errors go to InteractionException.
/// </summary>
protected override void OnMouseWheel(MouseEventArgs e) {
    try {
        base.OnMouseWheel(e);
        if (Focused) {
            ProcessMouseWheel(e);
        }
    } catch (Exception ex) {
        OnInteractionException(new UnhandledExceptionEventArgs(ex, false));
    }
}
/// <summary>
/// Records which column is being resized and the drag X, then draws the resize line at that
/// position.
/// </summary>
private void ColumnResizeDown(MouseEventArgs e, int column) {
    SetFlag(FlagResizingColumn, true);
    _resizedColumn = column;
    _resizeColumnPos = e.X;
    ColumnResizeDrawLine();
}
/// <summary>
/// Starts a column drag. The start X is kept in both the current and the initial position, and the
/// column's own index is the first destination.
/// </summary>
private void ColumnMoveDown(MouseEventArgs e, int column) {
    SetFlag(FlagMovingColumn, true);
    _movedColumn = column;
    _movedColumnPos = e.X;
    _initialMoveColumnPos = _movedColumnPos;
    _destinationColumnIndex = Math.Max(0, column);
    InvalidateColumnHeaders();
}
/// <summary>
/// _destinationColumnIndex is a gap index, where gap i lies just before column i. Dropping on the
/// gap on either side of the column changes nothing. Moving right is reduced by one because
/// removing the column shifts later indices: dragging column 1 to gap 3 moves it to index 2. The
/// current column then follows the moved column.
/// </summary>
private void ColumnMoveUp(MouseEventArgs e) {
    if (_movedColumn != _destinationColumnIndex && _movedColumn != _destinationColumnIndex - 1) {
        TableColumn movedColumn = Columns[_movedColumn];
        if (_movedColumn < _destinationColumnIndex) {
            _destinationColumnIndex--;
        }
        Columns.Move(_movedColumn, _destinationColumnIndex);
        CurrentColumn = Columns.IndexOf(movedColumn);
        EnsureColumnVisible(CurrentColumn);
        InternalInvalidate();
    } else {
        CurrentColumn = _movedColumn;
    }
    SetFlag(FlagMovingColumn, false);
    InvalidateColumnHeaders();
}
/// <summary>
/// Finds the gap nearest the mouse by adding column widths from the row header's edge. The
/// destination passes column i once the mouse is beyond that column's midpoint. With a 20-pixel
/// header, no scroll, 100-pixel columns and the mouse at 130, column 0's midpoint is 70, so the
/// destination becomes 1, and column 1's midpoint is 170, so the loop stops at gap 1. In
/// right-to-left layout the mouse X is measured from the right edge.
/// </summary>
private void ColumnMovingMove(MouseEventArgs e) {
    _movedColumnPos = e.X;
    _destinationColumnIndex = 0;
    int position = VisibleRowHeaderWidth - HorizontalOffset;
    int columnCount = Columns.Count;
    int mouse = IsRightToLeft() ? base.ClientSize.Width - _movedColumnPos : _movedColumnPos;
    int firstVisible = -1;
    for (int i = 0; i < columnCount; i++) {
        if (firstVisible == -1 && position - VisibleRowHeaderWidth >= 0) {
            firstVisible = i;
        }
        if (mouse <= position + Columns[i].Width / 2) {
            break;
        }
        _destinationColumnIndex = i + 1;
        position += Columns[i].Width;
    }
    int visibleColumn = _destinationColumnIndex;
    if (firstVisible != -1 && visibleColumn != 0 && _destinationColumnIndex > firstVisible) {
        visibleColumn--;
    }
    // If EnsureColumnVisible scrolls, the drag start is shifted by the same amount so it stays
    // over the same content.
    int oldOffset = HorizontalOffset;
    EnsureColumnVisible(visibleColumn);
    if (IsRightToLeft()) {
        _initialMoveColumnPos += HorizontalOffset - oldOffset;
    } else {
        _initialMoveColumnPos -= HorizontalOffset - oldOffset;
    }
    InvalidateColumnHeaders();
}
/// <summary>
/// The resize line is drawn once at the old position and once at the new one. The new position is
/// kept two pixels past the row header. It also cannot pass the column's starting edge: with the
/// mouse pressed at 300 on an 80-pixel column, it stays at 220 or more in left-to-right layout.
/// </summary>
private void ColumnResizeMove(MouseEventArgs e) {
    ColumnResizeDrawLine();
    _resizeColumnPos = e.X;
    int width = _columns[_resizedColumn].Width;
    if (IsRightToLeft()) {
        _resizeColumnPos = Math.Min(_resizeColumnPos, base.ClientSize.Width - VisibleRowHeaderWidth + 2);
        if (_resizeColumnPos - _lastMouseDown.X > width) {
            _resizeColumnPos = _lastMouseDown.X + width;
        }
    } else {
        _resizeColumnPos = Math.Max(_resizeColumnPos, VisibleRowHeaderWidth + 2);
        if (_lastMouseDown.X - _resizeColumnPos > width) {
            _resizeColumnPos = _lastMouseDown.X - width;
        }
    }
    ColumnResizeDrawLine();
}
}
}
