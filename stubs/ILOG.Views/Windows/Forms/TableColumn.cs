// Stand-in for ILOG's TableColumn (ILOG.Views.Windows.Forms), the base of TreeColumn and
// ImageTableColumn, which the partial source uses but does not hold. Written from its callers: a
// column of a TreeTable that shows one property (MappingName) of each row's object as text, with
// its header text, width, alignment, format, image list and cell editor; it reads and writes the
// property through its PropertyDescriptor and paints its cells and header plainly.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace ILOG.Views.Windows.Forms
{
  [ToolboxItem(false), DesignTimeVisible(false)]
  public class TableColumn : Component
  {
    private TreeTable _table;
    private string _headerText = String.Empty;
    private string _mappingName = String.Empty;
    private int _width = 75;
    private StringAlignment _textAlign = StringAlignment.Near;
    private string _format;
    private string _editFormat;
    private IFormatProvider _formatInfo;
    private ImageList _imageList;
    private StringFormat _stringFormat;
    private bool _wordWrapping;
    private bool _readOnly;
    private ITreeTableCellEditor _cellEditor;
    private PropertyDescriptor _propertyDescriptor;
    private bool _fixedPropertyDescriptor;

    public TableColumn()
    {
    }

    public TableColumn(string headerText, string mappingName)
    {
      _headerText = headerText ?? String.Empty;
      _mappingName = mappingName ?? String.Empty;
    }

    public TableColumn(PropertyDescriptor prop)
    {
      if (prop != null)
      {
        _propertyDescriptor = prop;
        _fixedPropertyDescriptor = true;
        _mappingName = prop.Name;
        _headerText = prop.DisplayName;
      }
    }

    #region Properties

    /// <summary>The table that holds the column, or null.</summary>
    [Browsable(false)]
    public TreeTable Table
    {
      get { return _table; }
    }

    internal void SetTable(TreeTable table)
    {
      if (_table != table)
      {
        _table = table;
        if (!_fixedPropertyDescriptor)
          _propertyDescriptor = null;
      }
    }

    [Browsable(false)]
    public TreeModelView TreeModelView
    {
      get { return _table == null ? null : _table.TreeModelView; }
    }

    [Browsable(false)]
    public ITreeModel TreeModel
    {
      get { return _table == null ? null : _table.TreeModel; }
    }

    [Localizable(true), Category("Appearance"), Description("The text of the column header.")]
    public string HeaderText
    {
      get { return _headerText; }
      set
      {
        if (_headerText != value)
        {
          _headerText = value ?? String.Empty;
          if (_table != null)
            _table.ColumnChanged(this, false);
        }
      }
    }

    [Category("Data"), Description("The name of the property of the row objects that the column shows.")]
    public string MappingName
    {
      get { return _mappingName; }
      set
      {
        if (_mappingName != value)
        {
          _mappingName = value ?? String.Empty;
          _fixedPropertyDescriptor = false;
          _propertyDescriptor = null;
          if (_table != null)
            _table.ColumnChanged(this, false);
        }
      }
    }

    [DefaultValue(75), Localizable(true), Category("Layout"), Description("The width of the column.")]
    public int Width
    {
      get { return _width; }
      set
      {
        if (value < 0)
          throw new ArgumentOutOfRangeException("value");
        if (_width != value)
        {
          _width = value;
          if (_table != null)
            _table.ColumnChanged(this, true);
        }
      }
    }

    [DefaultValue(StringAlignment.Near), Localizable(true), Category("Appearance")]
    public StringAlignment TextAlign
    {
      get { return _textAlign; }
      set
      {
        if (_textAlign != value)
        {
          _textAlign = value;
          _stringFormat = null;
          if (_table != null)
            _table.ColumnChanged(this, false);
        }
      }
    }

    /// <summary>The format of the shown values (for IFormattable values).</summary>
    [DefaultValue(null), Localizable(true), Category("Appearance")]
    public string Format
    {
      get { return _format; }
      set
      {
        _format = value;
        if (_table != null)
          _table.ColumnChanged(this, false);
      }
    }

    /// <summary>The format of the value in the cell editor; Format when not set.</summary>
    [DefaultValue(null), Localizable(true), Category("Behavior")]
    public string EditFormat
    {
      get { return _editFormat ?? _format; }
      set { _editFormat = value; }
    }

    [Browsable(false), DefaultValue(null)]
    public IFormatProvider FormatInfo
    {
      get { return _formatInfo; }
      set
      {
        _formatInfo = value;
        if (_table != null)
          _table.ColumnChanged(this, false);
      }
    }

    [DefaultValue(null), Category("Appearance")]
    public ImageList ImageList
    {
      get { return _imageList; }
      set
      {
        if (_imageList != value)
        {
          _imageList = value;
          if (_table != null)
            _table.ColumnChanged(this, false);
        }
      }
    }

    private Image _headerImage;

    /// <summary>The image drawn in the column header, before the header text.</summary>
    [DefaultValue(null), Category("Appearance")]
    public Image HeaderImage
    {
      get { return _headerImage; }
      set
      {
        if (_headerImage != value)
        {
          _headerImage = value;
          if (_table != null)
            _table.ColumnChanged(this, false);
        }
      }
    }

    [DefaultValue(false), Category("Appearance")]
    public bool WordWrapping
    {
      get { return _wordWrapping; }
      set
      {
        if (_wordWrapping != value)
        {
          _wordWrapping = value;
          _stringFormat = null;
          if (_table != null)
            _table.ColumnChanged(this, false);
        }
      }
    }

    [DefaultValue(false), Category("Behavior")]
    public bool ReadOnly
    {
      get { return _readOnly; }
      set { _readOnly = value; }
    }

    /// <summary>The editor of the column's cells; null for the table's default.</summary>
    [Browsable(false), DefaultValue(null)]
    public ITreeTableCellEditor CellEditor
    {
      get { return _cellEditor; }
      set { _cellEditor = value; }
    }

    /// <summary>The layout of the cell text, following TextAlign and WordWrapping.</summary>
    [Browsable(false)]
    protected StringFormat StringFormat
    {
      get
      {
        if (_stringFormat == null)
        {
          StringFormat sf = new StringFormat();
          sf.Alignment = _textAlign;
          sf.LineAlignment = StringAlignment.Center;
          sf.Trimming = StringTrimming.EllipsisCharacter;
          if (!_wordWrapping)
            sf.FormatFlags |= StringFormatFlags.NoWrap;
          _stringFormat = sf;
        }
        return _stringFormat;
      }
    }

    /// <summary>The descriptor of the MappingName property of the row objects, looked up on
    /// the first row.</summary>
    [Browsable(false)]
    public PropertyDescriptor PropertyDescriptor
    {
      get
      {
        if (_propertyDescriptor == null && _mappingName.Length != 0 && _table != null && _table.RowCount > 0)
        {
          object row = _table.GetValueAt(0);
          if (row != null)
            _propertyDescriptor = TypeDescriptor.GetProperties(row).Find(_mappingName, false);
        }
        return _propertyDescriptor;
      }
    }

    internal void ResetPropertyDescriptor()
    {
      if (!_fixedPropertyDescriptor)
        _propertyDescriptor = null;
    }

    #endregion

    #region Values

    private PropertyDescriptor GetDescriptor(object row)
    {
      if (row == null)
        return null;
      PropertyDescriptor pd = PropertyDescriptor;
      if (pd != null && pd.ComponentType.IsInstanceOfType(row))
        return pd;
      return _mappingName.Length == 0 ? null : TypeDescriptor.GetProperties(row).Find(_mappingName, false);
    }

    /// <summary>The value of the column's property for a row; null when the row has none.</summary>
    protected internal virtual object GetColumnValueAtRow(int rowIndex)
    {
      if (_table == null)
        throw new NullReferenceException("TableColumn not added to a Table !");
      object row = _table.GetValueAt(rowIndex);
      PropertyDescriptor pd = GetDescriptor(row);
      return pd == null ? null : pd.GetValue(row);
    }

    /// <summary>Writes the column's property of a row.</summary>
    protected internal virtual void SetColumnValueAtRow(int rowIndex, object value)
    {
      if (_table == null)
        throw new NullReferenceException("TableColumn not added to a Table !");
      object row = _table.GetValueAt(rowIndex);
      PropertyDescriptor pd = GetDescriptor(row);
      if (pd == null || pd.IsReadOnly)
        throw new InvalidOperationException("The column '" + _mappingName + "' cannot be written.");
      pd.SetValue(row, value);
    }

    public virtual TypeConverter GetTypeConverter()
    {
      PropertyDescriptor pd = PropertyDescriptor;
      return pd != null ? pd.Converter : null;
    }

    public virtual IFormatProvider GetFormatProvider()
    {
      return _formatInfo ?? CultureInfo.CurrentCulture;
    }

    /// <summary>The text shown for a row: the value formatted with Format, or through the
    /// property's converter.</summary>
    protected internal virtual string GetTextValue(int rowIndex)
    {
      object value = GetColumnValueAtRow(rowIndex);
      if (value == null || value == DBNull.Value)
        return String.Empty;
      IFormatProvider provider = GetFormatProvider();
      if (_format != null && _format.Length != 0 && value is IFormattable)
        return ((IFormattable)value).ToString(_format, provider);
      TypeConverter converter = GetTypeConverter();
      if (converter != null && converter.CanConvertTo(typeof(string)))
        return converter.ConvertToString(null, provider as CultureInfo ?? CultureInfo.CurrentCulture, value);
      return Convert.ToString(value, provider);
    }

    public virtual bool IsRowEditable(int row)
    {
      if (_readOnly || _table == null)
        return false;
      PropertyDescriptor pd = GetDescriptor(_table.GetValueAt(row));
      return pd != null && !pd.IsReadOnly;
    }

    /// <summary>The areas of a cell (relative to the cell) that show a tooltip.</summary>
    public virtual Rectangle[] GetToolTipAreas(int rowIndex)
    {
      if (_table == null)
        throw new NullReferenceException("TableColumn not added to a Table !");
      return new Rectangle[] { new Rectangle(0, 0, Width, _table.GetRowHeight(rowIndex)) };
    }

    private bool _showToolTip = true;

    /// <summary>Whether the column's cells show tooltips.</summary>
    [DefaultValue(true), Category("Behavior")]
    public bool ShowToolTip
    {
      get { return _showToolTip; }
      set { _showToolTip = value; }
    }

    /// <summary>Whether the cell shows a tooltip at a point (relative to the cell).</summary>
    public virtual bool ShouldShowToolTip(int rowIndex, Point p)
    {
      string text = _showToolTip ? GetToolTipValue(rowIndex, p) : null;
      return text != null && text.Length != 0;
    }

    /// <summary>The tooltip text of the cell at a point (relative to the cell): its text.</summary>
    public virtual string GetToolTipValue(int rowIndex, Point p)
    {
      return GetTextValue(rowIndex);
    }

    #endregion

    #region Notifications

    /// <summary>Whether a change of the given property (null: all) changes the column's cells.</summary>
    protected internal virtual bool ShouldInvalidateColumn(string property)
    {
      return property == null || property == _mappingName;
    }

    /// <summary>Called when rows of the table's model changed; indexes are the rows shown (-1
    /// for rows not shown).</summary>
    protected internal virtual void RowsChanged(object[] nodes, int[] indexes, string property)
    {
    }

    /// <summary>Called when the table's rows, scroll position or selection changed.</summary>
    protected internal virtual void RowControllerChanged(RowControllerChangeEventArgs e)
    {
    }

    protected void FireEvent(object key, EventArgs e)
    {
      EventHandler handler = Events[key] as EventHandler;
      if (handler != null)
        handler(this, e);
    }

    #endregion

    #region Painting and sizing

    protected internal virtual void Paint(Graphics g, Rectangle bounds, int rowIndex, Brush background, Brush foreground, Font font, bool isRightToLeft)
    {
      if (background != null)
        g.FillRectangle(background, bounds);
      if (foreground == null)
        return;
      using (StringFormat sf = (StringFormat)StringFormat.Clone())
      {
        if (isRightToLeft)
          sf.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
        g.DrawString(GetTextValue(rowIndex), font ?? _table.Font, foreground, bounds, sf);
      }
    }

    protected internal virtual void PaintHeader(Graphics g, Rectangle bounds, Brush foreground, Brush background, bool isRightToLeft)
    {
      if (background != null)
        g.FillRectangle(background, bounds);
      if (_headerImage != null)
      {
        int y = bounds.Y + Math.Max(0, (bounds.Height - _headerImage.Height) / 2);
        int x = isRightToLeft ? bounds.Right - 2 - _headerImage.Width : bounds.X + 2;
        g.DrawImage(_headerImage, x, y, _headerImage.Width, _headerImage.Height);
        int used = _headerImage.Width + 4;
        bounds.Width = Math.Max(0, bounds.Width - used);
        if (!isRightToLeft)
          bounds.X += used;
      }
      using (StringFormat sf = new StringFormat(StringFormatFlags.NoWrap))
      {
        sf.Alignment = _textAlign;
        sf.LineAlignment = StringAlignment.Center;
        sf.Trimming = StringTrimming.EllipsisCharacter;
        if (isRightToLeft)
          sf.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
        g.DrawString(_headerText, _table != null ? _table.HeaderFont : Control.DefaultFont, foreground, bounds, sf);
      }
    }

    protected internal virtual int GetPreferredHeight(Graphics g, int row)
    {
      Font font = _table != null ? _table.Font : Control.DefaultFont;
      SizeF size = g.MeasureString(GetTextValue(row), font, Math.Max(1, Width), StringFormat);
      return (int)Math.Ceiling(size.Height) + 3;
    }

    protected internal virtual int GetPreferredWidth(Graphics g, int row)
    {
      Font font = _table != null ? _table.Font : Control.DefaultFont;
      SizeF size = g.MeasureString(GetTextValue(row), font, int.MaxValue, StringFormat);
      return (int)Math.Ceiling(size.Width) + 4;
    }

    protected internal virtual int GetPreferredHeaderWidth(Graphics g)
    {
      Font font = _table != null ? _table.HeaderFont : Control.DefaultFont;
      SizeF size = g.MeasureString(_headerText, font);
      return (int)Math.Ceiling(size.Width) + 4;
    }

    #endregion

    public override string ToString()
    {
      return _headerText.Length != 0 ? _headerText : base.ToString();
    }
  }
}
