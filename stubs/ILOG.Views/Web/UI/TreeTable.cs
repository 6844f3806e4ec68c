// Stand-in for ILOG's web TreeTable (ILOG.Views.Web.UI), the base of the Gantt library's web
// tables, which the partial source does not hold. Written from its callers: an ImageControl that
// wraps a Windows Forms TreeTable (InnerControl), shows it as an image, and passes the row
// controller (rows, scrolling, current row, selection, row heights) on to it.
using System;
using System.ComponentModel;
using System.Drawing;
using ILOG.Views.Windows.Forms;

namespace ILOG.Views.Web.UI
{
  public abstract class TreeTable : ImageControl, IRowController
  {
    private readonly ILOG.Views.Windows.Forms.TreeTable _table;

    protected TreeTable(ILOG.Views.Windows.Forms.TreeTable table)
    {
      if (table == null)
        throw new ArgumentNullException("table");
      _table = table;
    }

    internal ILOG.Views.Windows.Forms.TreeTable InnerControl
    {
      get
      {
        if (!_table.IsHandleCreated)
          _table.CreateControl();
        return _table;
      }
    }

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ITreeModel TreeModel
    {
      get { return InnerControl.TreeModel; }
    }

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public TreeModelView TreeModelView
    {
      get { return InnerControl.TreeModelView; }
    }

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public TableColumnCollection Columns
    {
      get { return InnerControl.Columns; }
    }

    /// <summary>Shows the inner table as its image.</summary>
    protected override void GenerateImageURL()
    {
      ILOG.Views.Windows.Forms.TreeTable table = InnerControl;
      if (!Width.IsEmpty && Width.Type == System.Web.UI.WebControls.UnitType.Pixel)
        table.Width = (int)Width.Value;
      if (!Height.IsEmpty && Height.Type == System.Web.UI.WebControls.UnitType.Pixel)
        table.Height = (int)Height.Value;
      Bitmap bitmap = new Bitmap(Math.Max(1, table.Width), Math.Max(1, table.Height));
      table.DrawToBitmap(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
      Image = bitmap;
    }

    [Browsable(false)]
    public int PreferredRowHeight
    {
      get { return InnerControl.PreferredRowHeight; }
    }

    public bool IsRowExpanded(object node)
    {
      return InnerControl.IsRowExpanded(node);
    }

    public int GetChildCount(object node)
    {
      return InnerControl.GetChildCount(node);
    }

    public object GetChild(object node, int index)
    {
      return InnerControl.GetChild(node, index);
    }

    public void ExpandAll()
    {
      InnerControl.ExpandAll();
    }

    public void ExpandRow(object node)
    {
      InnerControl.ExpandRow(node);
    }

    public void CollapseRow(object node)
    {
      InnerControl.CollapseRow(node);
    }

    public int GetRowHeight(object node)
    {
      return InnerControl.GetRowHeight(node);
    }

    public void SetRowHeight(object node, int height)
    {
      InnerControl.SetRowHeight(node, height);
    }

    public override void Dispose()
    {
      _table.Dispose();
      base.Dispose();
    }

    #region IRowController, passed on to the inner table

    public event RowControllerChangeEventHandler RowControllerChanged
    {
      add { InnerControl.RowControllerChanged += value; }
      remove { InnerControl.RowControllerChanged -= value; }
    }

    [Browsable(false)]
    public int RowCount
    {
      get { return InnerControl.RowCount; }
    }

    public object GetValueAt(int row)
    {
      return InnerControl.GetValueAt(row);
    }

    public int IndexOfRow(object value)
    {
      return InnerControl.IndexOfRow(value);
    }

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int FirstVisibleRow
    {
      get { return InnerControl.FirstVisibleRow; }
      set { InnerControl.FirstVisibleRow = value; }
    }

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool FirstVisibleRowAdjusting
    {
      get { return InnerControl.FirstVisibleRowAdjusting; }
      set { InnerControl.FirstVisibleRowAdjusting = value; }
    }

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int CurrentRow
    {
      get { return InnerControl.CurrentRow; }
      set { InnerControl.CurrentRow = value; }
    }

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool SelectionAdjusting
    {
      get { return InnerControl.SelectionAdjusting; }
      set { InnerControl.SelectionAdjusting = value; }
    }

    public void SetSelectionInterval(int index0, int index1)
    {
      InnerControl.SetSelectionInterval(index0, index1);
    }

    public void AddSelectionInterval(int index0, int index1)
    {
      InnerControl.AddSelectionInterval(index0, index1);
    }

    public void RemoveSelectionInterval(int index0, int index1)
    {
      InnerControl.RemoveSelectionInterval(index0, index1);
    }

    public void SetSelected(int row, bool value)
    {
      InnerControl.SetSelected(row, value);
    }

    public bool IsSelected(int row)
    {
      return InnerControl.IsSelected(row);
    }

    public int[] GetSelection()
    {
      return InnerControl.GetSelection();
    }

    public void ClearSelection()
    {
      InnerControl.ClearSelection();
    }

    public int GetRowPosition(int row)
    {
      return InnerControl.GetRowPosition(row);
    }

    public int GetRowHeight(int row)
    {
      return InnerControl.GetRowHeight(row);
    }

    public void SetRowHeight(int row, int height)
    {
      InnerControl.SetRowHeight(row, height);
    }

    public void SetRowHeights(int height)
    {
      InnerControl.SetRowHeights(height);
    }

    #endregion
  }
}
