/*
 * Adapts one reusable GenericValueEditor control into a tree-table cell editor. GetEditorControl
 * reconfigures that control for each cell from the column's property descriptor, format settings
 * and the table's colors, then returns it. Commit requests from the editor and the Enter key both
 * become an EditingValidated event followed by an EditingStopped event. The _settingInitialValue
 * flag stops the value loaded during setup from counting as a commit. The _defaultConverter and
 * _defaultEditor flags decide whether a cell's column may replace the editor's converter and UI
 * editor.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms;

namespace ILOG.Views.Windows.Forms
{
    /// <summary>
    /// Implements <see cref="ILOG.Views.Windows.Forms.ITreeTableCellEditor"/> with a unique
    /// <see cref="ILOG.Views.Windows.Forms.GenericValueEditor"/>.
    /// </summary>
    /// <seealso cref="ILOG.Views.Windows.Forms.ValueChangedEventArgs"/>
    /// <seealso cref="ILOG.Views.Windows.Forms.GenericValueEditor"/>
    /// <seealso cref="ILOG.Views.Windows.Forms.TableColumn"/>
    [ToolboxItem(false)]
    public class DefaultTreeTableCellEditor : ITreeTableCellEditor {

        /// <summary>
        /// True only while GetEditorControl loads a cell's value, so ValueChanged ignores any
        /// commit request raised by that load.
        /// </summary>
        private bool _settingInitialValue = false;

        ///<summary>
        /// Creates a new instance of
        /// <see cref="ILOG.Views.Windows.Forms.DefaultTreeTableCellEditor"/> with a default
        /// <see cref="ILOG.Views.Windows.Forms.GenericValueEditor"/>.
        ///</summary>
        public DefaultTreeTableCellEditor() : this(new GenericValueEditor()) {
        }

        ///<summary>
        /// Creates a new instance of <see cref="ILOG.Views.Windows.Forms.DefaultTreeTableCellEditor"/>
        /// using the given <see cref="ILOG.Views.Windows.Forms.GenericValueEditor"/>.
        ///</summary>
        public DefaultTreeTableCellEditor(GenericValueEditor editor) {
            _editor = editor;
            _editor.CausesValidation = false;
            _editor.BorderStyle = BorderStyle.None;
            _editor.AutoSize = false;
            _editor.TextOffset = new System.Drawing.Point(2, 2);
            // These handlers are how the editor reports back; without them a commit or the Enter
            // key would never raise EditingValidated or EditingStopped.
            _editor.ValueChanged += new ValueChangedEventHandler(this.ValueChanged);
            _editor.KeyPress += new KeyPressEventHandler(this.KeyPress);
            _editor.KeyDown  += new KeyEventHandler(this.KeyDown);
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(_editor);
            // ShouldSerializeValue is false when the property still holds its default, so each
            // flag is true when the caller never set that property on the supplied editor.
            _defaultConverter = !properties["Converter"].ShouldSerializeValue(_editor);
            _defaultEditor    = !properties["Editor"].ShouldSerializeValue(_editor);
        }

#region ITreeTableCellEditor Members

        [Browsable(false)]
        public event EventHandler EditingStopped;

        [Browsable(false)]
        public event EventHandler EditingValidated;

        public virtual object        Value      {get {return _editor.Value;}}

        public virtual void          StopEditing() {
            // The context is cleared before listeners run, so the editor no longer refers to the
            // edited row's object.
            _editor.Context = null;
            OnEditingStopped(EventArgs.Empty);
        }

        public virtual void          ValidateEditing() {
            // A failed text commit throws without raising EditingValidated, so listeners only hear
            // about values that parsed.
            if (!_editor.CommitText()) {
                throw new FormatException();
            }
            OnEditingValidated(EventArgs.Empty);
        }

        public virtual Control       GetEditorControl(TreeTable table, object value, bool isSelected, int row, int column) {

            TableColumn column0 = table.Columns[column];

            _settingInitialValue = true;
            try {
                PropertyDescriptor propertyDescriptor = column0.PropertyDescriptor;
                // Without a property descriptor only the value is assigned, and converter, UI
                // editor, format and font keep whatever the previous cell left.
                if (propertyDescriptor != null) {
                    _editor.Context = new InternalDescriptorContext(table.GetValueAt(row),
                                                                    column0.PropertyDescriptor);
                    // When the property type changes, the converter and UI editor are always
                    // replaced and both flags are set, so later cells of the same type also
                    // refresh them from their own column.
                    if (_editor.EditedType != column0.PropertyDescriptor.PropertyType) {
                        _editor.EditedType = column0.PropertyDescriptor.PropertyType;
                        _editor.Converter  = column0.GetTypeConverter();
                        _editor.Editor     = (UITypeEditor) column0.PropertyDescriptor.GetEditor(typeof(UITypeEditor));
                        _defaultConverter = _defaultEditor = true;
                    } else {
                        // When the type is unchanged, only settings that are still flagged as
                        // defaults are replaced, which keeps a converter or UI editor set
                        // explicitly on Editor.
                        if (_defaultConverter) {
                            _editor.Converter = column0.GetTypeConverter();
                        }
                        if (_defaultEditor) {
                            _editor.Editor = (UITypeEditor) column0.PropertyDescriptor.GetEditor(typeof(UITypeEditor));
                        }
                    }
                    _editor.Format     = column0.EditFormat;
                    _editor.FormatInfo = column0.GetFormatProvider();
                    _editor.Font = table.Font;
                }
                // The value is assigned after the converter and format are set so its text is
                // produced with this column's settings.
                _editor.Value = value;
            } finally {
                _settingInitialValue = false;
            }
            // Even rows use BackColor and odd rows AlternatingBackColor, for example row 0 and row
            // 2 get BackColor and row 3 gets AlternatingBackColor.
            _editor.BackColor = (row % 2 == 0)? table.BackColor: table.AlternatingBackColor;
            _editor.RightToLeft = table.RightToLeft;
            _editor.TextAlign = ToHorizontalAlignment(column0.TextAlign);
            // Selecting the whole text means the first key typed replaces the old value.
            _editor.SelectionStart = 0;
            _editor.SelectionLength = _editor.Text.Length;

            return _editor;
        }

        /// <summary>
        /// Gets the <see cref="ILOG.Views.Windows.Forms.GenericValueEditor"/> used.
        /// </summary>
        public GenericValueEditor Editor {
            get {
                return _editor;
            }
        }

        /// <summary>
        /// Center maps to Center and Near to Left; Far and any other value map to Right.
        /// </summary>
        private static HorizontalAlignment ToHorizontalAlignment(System.Drawing.StringAlignment align) {
            switch (align) {
                case System.Drawing.StringAlignment.Center:
                    return HorizontalAlignment.Center;

                case System.Drawing.StringAlignment.Near:
                    return HorizontalAlignment.Left;

                default:
                    return HorizontalAlignment.Right;
            }
        }
#endregion
        void ValueChanged(object sender, ValueChangedEventArgs e) {
            // Uses the same validated-then-stopped order as KeyDown.
            if (!_settingInitialValue && e.Reason == ValueChangedReason.CommitRequested) {
                OnEditingValidated(e);
                OnEditingStopped(e);
            }
        }

        ///<summary>
        /// Forwards a notification to all listeners registered for the
        /// <see cref="ILOG.Views.Windows.Forms.DefaultTreeTableCellEditor.EditingStopped"/> event.
        ///</summary>
        protected virtual void OnEditingStopped(EventArgs e) {
            if (EditingStopped != null) {
                EditingStopped(this, e);
            }
        }

        ///<summary>
        /// Forwards a notification to all listeners registered for the
        /// <see cref="ILOG.Views.Windows.Forms.DefaultTreeTableCellEditor.EditingValidated"/> event.
        ///</summary>
        protected virtual void OnEditingValidated(EventArgs e) {
            if (EditingValidated != null) {
                EditingValidated(this, e);
            }
        }

        private void KeyPress(object sender, KeyPressEventArgs ke) {
            // Carriage return and character 27 (Escape) are marked handled so the text box does
            // not act on them; KeyDown handles Enter.
            if (ke.KeyChar == '\r' || ke.KeyChar == 27) {
                ke.Handled = true;
            }
        }
        private void KeyDown(object sender, KeyEventArgs ke) {
            if (ke.KeyCode == Keys.Enter) {
                // The key event args are passed on as the event data for both events.
                OnEditingValidated(ke);
                OnEditingStopped(ke);
            }
        }

        private GenericValueEditor _editor;
        /// <summary>
        /// Tracks whether the converter is still a default that a column may overwrite.
        /// </summary>
        private bool               _defaultConverter;
        private bool               _defaultEditor;
    }
}
