using System.Windows.Forms;

namespace ILOG.Views.Gantt.Windows.Forms
{
    /// <exclude/>
    /// <summary>
    /// Represents a data grid column that contains a text box
    /// </summary>
    internal class SafeDataGridColumn
        : DataGridTextBoxColumn
    {
        /// <summary>
        /// Both overrides only forward to DataGridTextBoxColumn and add no behaviour of their own.
        /// </summary>
        protected override object GetColumnValueAtRow(CurrencyManager source, int rowNum)
        {
            return base.GetColumnValueAtRow(source, rowNum);
        }

        protected override void SetColumnValueAtRow(CurrencyManager source, int rowNum, object value)
        {
            base.SetColumnValueAtRow(source, rowNum, value);
        }
    }
}
