// Stand-in for ILOG's TableColumnDialog (ILOG.Views.Windows.Forms), the base of the Gantt table's
// column dialog, which the partial source does not hold. Written from its callers: a plain dialog
// that lists the browsable properties of the row type (TableRowType), lets the user tick the ones
// to show as columns and pick a format for each, and gives the resulting columns (Columns).
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ILOG.Views.Windows.Forms
{
  public class TableColumnDialog : Form
  {
    private Type _tableRowType;
    private readonly CheckedListBox _properties = new CheckedListBox();
    private readonly ComboBox _format = new ComboBox();
    private readonly Button _ok = new Button();
    private readonly Button _cancel = new Button();
    // Chosen format per property name.
    private readonly Hashtable _formats = new Hashtable();

    public TableColumnDialog()
    {
      Text = "Columns";
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MinimizeBox = MaximizeBox = false;
      ShowInTaskbar = false;
      ClientSize = new Size(320, 300);

      _properties.SetBounds(8, 8, 304, 220);
      _properties.CheckOnClick = true;
      _properties.SelectedIndexChanged += new EventHandler(PropertySelected);
      _format.SetBounds(8, 236, 304, 21);
      _format.DropDownStyle = ComboBoxStyle.DropDownList;
      _format.SelectedIndexChanged += new EventHandler(FormatSelected);
      _ok.SetBounds(156, 266, 75, 25);
      _ok.Text = "OK";
      _ok.DialogResult = DialogResult.OK;
      _cancel.SetBounds(237, 266, 75, 25);
      _cancel.Text = "Cancel";
      _cancel.DialogResult = DialogResult.Cancel;
      AcceptButton = _ok;
      CancelButton = _cancel;
      Controls.AddRange(new Control[] { _properties, _format, _ok, _cancel });
    }

    /// <summary>The type of the row objects whose properties become columns.</summary>
    [Browsable(false)]
    public Type TableRowType
    {
      get { return _tableRowType; }
      set
      {
        if (_tableRowType != value)
        {
          _tableRowType = value;
          OnTableRowTypeChanged();
        }
      }
    }

    /// <summary>Lists the browsable properties of the row type again.</summary>
    protected virtual void OnTableRowTypeChanged()
    {
      _properties.Items.Clear();
      _formats.Clear();
      foreach (PropertyDescriptor pd in GetBrowsableProperties())
        _properties.Items.Add(new PropertyItem(pd));
      _format.Items.Clear();
    }

    /// <summary>The properties that can be shown as columns.</summary>
    public virtual PropertyDescriptorCollection GetBrowsableProperties()
    {
      if (_tableRowType == null)
        return new PropertyDescriptorCollection(new PropertyDescriptor[0]);
      return TypeDescriptor.GetProperties(_tableRowType, new Attribute[] { BrowsableAttribute.Yes });
    }

    /// <summary>The names of the formats offered for a property, matching GetFormats.</summary>
    protected virtual string[] GetFormatDescriptions(PropertyDescriptor pd)
    {
      return new string[] { "Default" };
    }

    /// <summary>The formats offered for a property; "" is the value's own text.</summary>
    protected virtual string[] GetFormats(PropertyDescriptor pd)
    {
      return new string[] { "" };
    }

    /// <summary>The columns ticked, in list order, with their formats.</summary>
    [Browsable(false)]
    public TableColumn[] Columns
    {
      get
      {
        ArrayList columns = new ArrayList();
        foreach (PropertyItem item in _properties.CheckedItems)
        {
          TableColumn column = new TableColumn(item.Descriptor.DisplayName, item.Descriptor.Name);
          string format = _formats[item.Descriptor.Name] as string;
          if (format != null && format.Length != 0)
            column.Format = format;
          columns.Add(column);
        }
        return (TableColumn[])columns.ToArray(typeof(TableColumn));
      }
      set
      {
        _formats.Clear();
        for (int i = 0; i < _properties.Items.Count; i++)
          _properties.SetItemChecked(i, false);
        if (value == null)
          return;
        foreach (TableColumn column in value)
          for (int i = 0; i < _properties.Items.Count; i++)
            if (((PropertyItem)_properties.Items[i]).Descriptor.Name == column.MappingName)
            {
              _properties.SetItemChecked(i, true);
              _formats[column.MappingName] = column.Format;
            }
      }
    }

    private void PropertySelected(object sender, EventArgs e)
    {
      _format.Items.Clear();
      PropertyItem item = _properties.SelectedItem as PropertyItem;
      if (item == null)
        return;
      string[] descriptions = GetFormatDescriptions(item.Descriptor);
      _format.Items.AddRange(descriptions);
      string[] formats = GetFormats(item.Descriptor);
      int index = Array.IndexOf(formats, _formats[item.Descriptor.Name] as string ?? "");
      if (_format.Items.Count > 0)
        _format.SelectedIndex = Math.Max(0, Math.Min(index, _format.Items.Count - 1));
    }

    private void FormatSelected(object sender, EventArgs e)
    {
      PropertyItem item = _properties.SelectedItem as PropertyItem;
      if (item == null || _format.SelectedIndex < 0)
        return;
      string[] formats = GetFormats(item.Descriptor);
      if (_format.SelectedIndex < formats.Length)
        _formats[item.Descriptor.Name] = formats[_format.SelectedIndex];
    }

    private sealed class PropertyItem
    {
      public readonly PropertyDescriptor Descriptor;

      public PropertyItem(PropertyDescriptor descriptor)
      {
        Descriptor = descriptor;
      }

      public override string ToString()
      {
        return Descriptor.DisplayName;
      }
    }
  }
}
