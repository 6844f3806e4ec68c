using System;
using System.Drawing;
using System.Windows.Forms;

using ILOG.Views;
using ILOG.Views.Windows.Forms;

namespace ILOG.Views.Gantt.Windows.Forms
{
    // A DataGridColumnStyle that supports lag values
    internal class DataGridLagColumn : DataGridColumnStyle
    {
        /// <summary>
        /// One editor control is shared by every cell of the column. It is moved onto the cell
        /// being edited.
        /// </summary>
        private GenericValueEditor editor;
        private bool editing;

        public DataGridLagColumn()
        {
            editor = new GenericValueEditor(typeof(Lag));
            // The up/down buttons step the lag by whole units (see the handlers below).
            editor.ShowUpDownButton = true;
            ((Control)editor).Visible = false;
            editor.UpButtonClick += new EventHandler(editor_UpButtonClick);
            editor.DownButtonClick += new EventHandler(editor_DownButtonClick);
        }

        // In this implementation, row height is always 0, since no text wrapping is performed
        protected override int GetPreferredHeight(Graphics g, object o)
        {
            return 0;
        }

        // Restore focus to the grid and hide the editor
        private void HideEditor()
        {
            // Focus goes back to the grid first, so that hiding the editor does not leave focus on
            // a hidden control.
            if (((Control)editor).Focused)
                DataGridTableStyle.DataGrid.Focus();

            ((Control)editor).Visible = false;
        }

        // Exit edit mode and save a modified value
        protected override bool Commit(CurrencyManager cm, int row)
        {
            HideEditor();

            // Nothing was being edited, so there is nothing to save and the commit succeeds.
            if (!this.editing)
            {
                return true;
            }

            try
            {
                object newValue = editor.Value;
                // A conversion or storage error lands in the catch. Editing then stays on so the
                // grid can keep the cell open.
                SetColumnValueAtRow(cm, row, newValue);
            }
            catch (Exception)
            {
                // If an exception occurred, this commit failed
                return false;
            }

            // If the code got this far, then the value has changed and a commit
            // on this column succeeded. End the edit now.
            this.EndEdit();
            return true;
        }

        public void EndEdit()
        {
            editing = false;
            Invalidate();
        }

        // Paint the cell when the grid is not in edit mode
        protected override void Paint(Graphics g, Rectangle rect,
                                      CurrencyManager cm, int row)
        {
            Paint(g, rect, cm, row, false);
        }

        // Paint the cell when the grid is not in edit mode
        protected override void Paint(Graphics g, Rectangle rect,
                                      CurrencyManager cm, int row,
                                      bool alignToRight)
        {
            object value = GetColumnValueAtRow(cm, row);
            PaintText(g, rect, value.ToString(), alignToRight);
        }

        // Cancel an editing edit
        protected override void Abort(int rowNum)
        {
        }

        // Adds this editor (if needed) as a child of the DataGrid
        protected override void SetDataGridInColumn(DataGrid dg)
        {
            base.SetDataGridInColumn(dg);
            // Removes the editor from any previous grid before it joins the new one, so it is
            // never a child of two grids.
            if (((Control)editor).Parent != dg && ((Control)editor).Parent != null)
                ((Control)editor).Parent.Controls.Remove(editor);
            if (dg != null)
                ((Control)dg).Controls.Add(editor);
        }

        // Enter edit mode. Move the column editor to the cell being edited,
        // then set the value of the widget to the cell's value
        protected override void Edit(CurrencyManager source,
                                     int rowNum,
                                     Rectangle bounds,
                                     bool readOnly,
                                     string instantText,
                                     bool cellIsVisible)
        {
            ((Control)editor).Bounds = bounds;
            ((Control)editor).RightToLeft = DataGridTableStyle.DataGrid.RightToLeft;
            ((Control)editor).Visible = cellIsVisible;
            // The cell's current Lag becomes the editor's starting value.
            object value = GetColumnValueAtRow(source, rowNum);
            editor.Value = value;
            if (cellIsVisible)
            {
                DataGridTableStyle.DataGrid.Invalidate(((Control)editor).Bounds);
                // Focus moves into the editor only if the grid had it, so starting an edit does
                // not pull focus from elsewhere.
                if (DataGridTableStyle.DataGrid.Focused)
                    ((Control)editor).Focus();
            }

            if (ReadOnly)
                ((Control)editor).Enabled = false;

            // ColumnStartedEditing is signalled only once per edit session, even if Edit is called
            // again for the same cell.
            if (!this.editing)
            {
                this.editing = true;
                ColumnStartedEditing((Control)editor);
            }
        }

        // The height of this is dictated by the height of the editor
        protected override int GetMinimumHeight()
        {
            // Rows can never be shorter than the editor, so the editor always fits the cell.
            return ((Control)editor).Size.Height;
        }

        // Always return 0 for the preferred size. This causes the
        // grid to call the 2 parameter overload of preferred height
        protected override Size GetPreferredSize(Graphics g, object o)
        {
            // A zero size makes the grid fall back to GetPreferredHeight, which also returns 0.
            return new Size(0, 0);
        }

        protected virtual void PaintText(Graphics g, Rectangle rect, String text, bool alignToRight)
        {
            using (Brush bb = new SolidBrush(DataGridTableStyle.BackColor))
            using (Brush fb = new SolidBrush(DataGridTableStyle.ForeColor))
            {
                PaintText(g, rect, text, bb, fb, alignToRight);
            }
        }

        protected virtual void PaintText(Graphics g, Rectangle rect, String text, Brush backBrush, Brush foreBrush, bool alignToRight)
        {
            using (StringFormat format = new StringFormat())
            {
                format.FormatFlags |= StringFormatFlags.NoWrap;
                if (alignToRight)
                    format.FormatFlags |= StringFormatFlags.DirectionRightToLeft;

                switch (this.Alignment)
                {
                    case HorizontalAlignment.Left:
                        format.Alignment = StringAlignment.Near; break;
                    case HorizontalAlignment.Right:
                        format.Alignment = StringAlignment.Far; break;
                    case HorizontalAlignment.Center:
                        format.Alignment = StringAlignment.Center; break;
                }

                // The whole cell is filled first. The text box is then moved down 2 pixels and
                // shortened by 2, so its bottom edge stays put.
                g.FillRectangle(backBrush, rect);
                rect.Offset(0, 2);
                rect.Height -= 2;
                g.DrawString(text, DataGridTableStyle.DataGrid.Font, foreBrush, rect, format);
            }
        }

        private void editor_UpButtonClick(object sender, EventArgs e)
        {
            // Lag is a struct. The changed copy has to be assigned back for the editor to see it.
            // One step adds 1 day or 1 percent, depending on the format.
            Lag v = (Lag)editor.Value;
            v._lag++;
            editor.Value = v;
        }

        private void editor_DownButtonClick(object sender, EventArgs e)
        {
            // Same as the up button, stepping back by one. Nothing stops the value from going
            // below zero.
            Lag v = (Lag)editor.Value;
            v._lag--;
            editor.Value = v;
        }
    }
}
