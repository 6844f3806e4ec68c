/*
 * Edits DataGrid cells through one ComboBox that is hosted as a child control of the grid, and
 * paints the cells as plain text otherwise. Edit loads the cell's text into the combo, places it
 * over the cell and opens an edit session. Commit writes the chosen item, or the typed text, back
 * to the row. Abort restores the text saved when Edit began. The editing flag and originalText are
 * shared between these calls, so Commit and Abort depend on a preceding Edit.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ILOG.Views.Gantt.Windows.Forms
{
    /// <exclude/>
    /// <summary>
    /// DataGrid column style that contains a combo box.
    /// </summary>
    internal class DataGridComboBoxColumn : DataGridColumnStyle
    {
        /// <summary>
        /// Return the combo box in this column
        /// </summary>
        public ComboBox Combo
        {
            get => combo;
        }
        /// <summary>
        /// One combo instance is reused for every row; SetDataGridInColumn adds it to the grid's
        /// Controls.
        /// </summary>
        ComboBox combo = new ComboBox();
        /// <summary>
        /// True from the first Edit until EndEdit, so ColumnStartedEditing is raised once per
        /// session and Commit skips writing when no session is open.
        /// </summary>
        bool editing = false;
        /// <summary>
        /// Text the combo held when Edit began; RollBack puts it back.
        /// </summary>
        string originalText;

        public DataGridComboBoxColumn() : base()
        {
            combo.Visible = false;
            combo.DropDownStyle = ComboBoxStyle.DropDown;
        }

        public ComboBoxStyle DropDownStyle
        {
            get => combo.DropDownStyle;
            set => combo.DropDownStyle = value;
        }

        protected override void Abort(int row)
        {
            RollBack();
            HideComboBox();
            EndEdit();
        }

        protected override bool Commit(CurrencyManager cm, int row)
        {
            // The combo is hidden on every Commit, even when there is nothing to write.
            HideComboBox();
            if (!editing)
            {
                return true;
            }
            try
            {
                object newValue;
                // In DropDown mode the user may type text that is not in the list, so Text is used
                // when no item is selected; in other styles only SelectedItem is stored, which may
                // be null.
                if (combo.DropDownStyle == ComboBoxStyle.DropDown)
                {
                    newValue = combo.SelectedItem;
                    newValue ??= combo.Text;
                }
                else
                {
                    newValue = combo.SelectedItem;
                }
                // A value equal to NullText is stored as DBNull.Value, the reverse of GetText,
                // which shows DBNull as NullText.
                if (NullText.Equals(newValue))
                {
                    newValue = DBNull.Value;
                }
                SetColumnValueAtRow(cm, row, newValue);
            }
            catch
            {
                // Any failure while writing restores the text and returns false without calling
                // EndEdit, so editing stays true.
                RollBack();
                return false;
            }
            EndEdit();
            return true;
        }

        protected override void ConcedeFocus()
        {
            HideComboBox();
        }

        protected override void Edit(CurrencyManager cm, int row, Rectangle rect, bool readOnly, string text,
                                     bool visible)
        {
            originalText = combo.Text;
            // Clearing the selection first stops a stale SelectedIndex from overriding the text
            // assigned below.
            combo.SelectedIndex = -1;
            combo.Text = string.Empty;
            combo.Bounds = rect;
            // RightToLeft Support
            combo.RightToLeft = DataGridTableStyle.DataGrid.RightToLeft;
            combo.Visible = visible;
            object cellData = GetColumnValueAtRow(cm, row);
            string cellText = GetText(cellData);
            combo.Text = cellText;
            // Puts the caret after the last character with nothing selected.
            combo.Select(combo.Text.Length, 0);
            if (visible)
            {
                DataGridTableStyle.DataGrid.Invalidate(combo.Bounds);
                if (DataGridTableStyle.DataGrid.Focused)
                {
                    combo.Focus();
                }
            }
            if (ReadOnly)
            {
                combo.Enabled = false;
            }
            // Later Edit calls in the same session only refresh the combo and do not notify the
            // grid again.
            if (!editing)
            {
                editing = true;
                ColumnStartedEditing(combo);
            }
        }

        protected override int GetMinimumHeight()
        {
            return combo.PreferredHeight;
        }

        protected override int GetPreferredHeight(Graphics g, object o)
        {
            // A preferred height and size of zero leave row sizing to the grid, while
            // GetMinimumHeight reports the combo's own height.
            return 0;
        }

        protected override Size GetPreferredSize(Graphics g, object o)
        {
            return new Size(0, 0);
        }

        protected override void Paint(Graphics g, Rectangle rect, CurrencyManager cm, int row)
        {
            Paint(g, rect, cm, row, false);
        }

        protected override void Paint(Graphics g, Rectangle rect, CurrencyManager cm, int row, bool alignToRight)
        {
            string stringValue = GetText(GetColumnValueAtRow(cm, row));
            PaintText(g, rect, stringValue, alignToRight);
        }

        protected override void Paint(Graphics g, Rectangle rect, CurrencyManager cm, int row, Brush backBrush,
                                      Brush foreBrush, bool alignToRight)
        {
            string stringValue = GetText(GetColumnValueAtRow(cm, row));
            PaintText(g, rect, stringValue, backBrush, foreBrush, alignToRight);
        }

        protected override void SetDataGridInColumn(DataGrid dg)
        {
            base.SetDataGridInColumn(dg);
            // When the column moves to another grid, the combo is detached from its old parent; a
            // null grid leaves it with no parent.
            if (combo.Parent != dg && combo.Parent != null)
            {
                combo.Parent.Controls.Remove(combo);
            }
            dg?.Controls.Add(combo);
        }

        protected override void UpdateUI(CurrencyManager cm, int row, string text)
        {
            // Shows the row's stored value first, then replaces it with the supplied text when
            // there is any.
            combo.SelectedIndex = -1;
            combo.Text = GetText(GetColumnValueAtRow(cm, row));
            if (text != null)
            {
                combo.SelectedIndex = -1;
                combo.Text = text;
            }
        }

        private int DataGridTableGridLineWidth
        {
            get
            {
                // One pixel when grid lines are drawn, otherwise zero.
                if (DataGridTableStyle.GridLineStyle != DataGridLineStyle.None)
                {
                    return 1;
                }
                return 0;
            }
        }

        public void EndEdit()
        {
            editing = false;
            Invalidate();
        }

        private string GetText(object o)
        {
            // DBNull becomes NullText, null becomes an empty string, and any other value uses
            // ToString.
            if (o == DBNull.Value)
            {
                return NullText;
            }
            if (o != null)
            {
                return o.ToString();
            }
            return string.Empty;
        }

        private void HideComboBox()
        {
            // Focus goes back to the grid before the combo is hidden, so it does not stay on an
            // invisible control.
            if (combo.Focused)
            {
                DataGridTableStyle.DataGrid.Focus();
            }
            combo.Visible = false; // Hide the ComboBox.
        }

        private void RollBack()
        {
            combo.SelectedIndex = -1;
            combo.Text = originalText;
        }

        protected virtual void PaintText(Graphics g, Rectangle rect, string text, bool alignToRight)
        {
            // The brushes are built from the table style's colors on each call and disposed in the
            // finally block.
            Brush backBrush = new SolidBrush(DataGridTableStyle.BackColor);
            Brush foreBrush = new SolidBrush(DataGridTableStyle.ForeColor);
            try
            {
                PaintText(g, rect, text, backBrush, foreBrush, alignToRight);
            }
            finally
            {
                backBrush.Dispose();
                foreBrush.Dispose();
            }
        }

        protected virtual void PaintText(Graphics g, Rectangle rect, string text, Brush backBrush, Brush foreBrush,
                                         bool alignToRight)
        {
            using(StringFormat stringFormat = new StringFormat())
            {
                stringFormat.FormatFlags |= StringFormatFlags.NoWrap;
                if (alignToRight)
                {
                    stringFormat.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
                }
                switch (Alignment)
                {
                    case HorizontalAlignment.Left:
                        stringFormat.Alignment = StringAlignment.Near;
                        break;
                    case HorizontalAlignment.Right:
                        stringFormat.Alignment = StringAlignment.Far;
                        break;
                    case HorizontalAlignment.Center:
                        stringFormat.Alignment = StringAlignment.Center;
                        break;
                    // Any other alignment value keeps the StringFormat's default Near alignment.
                    default:
                        break;
                }
                g.FillRectangle(backBrush, rect);
                // The background fills the whole cell, and the text is drawn 2 pixels lower; a
                // cell at y=10 with height 20 gets text in y=12 with height 18.
                rect.Offset(0, 2);
                rect.Height -= 2;
                g.DrawString(text, DataGridTableStyle.DataGrid.Font, foreBrush, rect, stringFormat);
            }
        }
    }
}
