// Stand-ins for the ILOG Gantt Web.UI design-time AutoFormat dialogs (missing from the partial
// source of ILOG.Views.Gantt), written from their callers, the "AutoFormat..." verbs of
// ScrollGanttSheetDesigner, HierarchyChartDesigner and CalendarViewDesigner: each is built with
// the desktop control that the web control wraps and the web control's type, is shown as a
// dialog, and after OK hands back SelectedData, a row whose columns name properties of that type
// and hold their values. The stand-in is a plain form that lists the rows of its Formats table
// (none unless a caller adds some: the library's preset formats are not in the first commit) and
// returns the chosen one.
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace ILOG.Views.Gantt.Web.UI.Design
{
  internal class AutoFormatDialog : Form
  {
    private readonly Control _preview;
    private readonly Type _componentType;
    private readonly DataTable _formats = new DataTable("Formats");
    private readonly ListBox _list = new ListBox();

    public AutoFormatDialog(Control preview, Type componentType)
    {
      _preview = preview;
      _componentType = componentType;
      _formats.Columns.Add("Name", typeof(string));
      Text = "AutoFormat";
      ClientSize = new Size(300, 260);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MinimizeBox = false;
      MaximizeBox = false;
      _list.SetBounds(8, 8, 284, 210);
      Button ok = new Button();
      ok.Text = "OK";
      ok.DialogResult = DialogResult.OK;
      ok.SetBounds(136, 228, 75, 24);
      Button cancel = new Button();
      cancel.Text = "Cancel";
      cancel.DialogResult = DialogResult.Cancel;
      cancel.SetBounds(217, 228, 75, 24);
      Controls.AddRange(new Control[] { _list, ok, cancel });
      AcceptButton = ok;
      CancelButton = cancel;
      Load += new EventHandler(FillList);
    }

    /// <summary>The formats offered: one row each, a Name column and one column per property.</summary>
    public DataTable Formats
    {
      get { return _formats; }
    }

    public Type ComponentType
    {
      get { return _componentType; }
    }

    public Control Preview
    {
      get { return _preview; }
    }

    /// <summary>The chosen format, or null when none is chosen.</summary>
    public DataRow SelectedData
    {
      get
      {
        int index = _list.SelectedIndex;
        return index >= 0 && index < _formats.Rows.Count ? _formats.Rows[index] : null;
      }
    }

    private void FillList(object sender, EventArgs e)
    {
      _list.Items.Clear();
      foreach (DataRow row in _formats.Rows)
        _list.Items.Add(Convert.ToString(row["Name"]));
    }
  }

  internal class ScrollGanttSheetAutoFormatDialog : AutoFormatDialog
  {
    public ScrollGanttSheetAutoFormatDialog(Control preview, Type componentType) : base(preview, componentType)
    {
    }
  }

  internal class HierarchyChartAutoFormatDialog : AutoFormatDialog
  {
    public HierarchyChartAutoFormatDialog(Control preview, Type componentType) : base(preview, componentType)
    {
    }
  }

  internal class CalendarAutoFormatDialog : AutoFormatDialog
  {
    public CalendarAutoFormatDialog(Control preview, Type componentType) : base(preview, componentType)
    {
    }
  }
}
