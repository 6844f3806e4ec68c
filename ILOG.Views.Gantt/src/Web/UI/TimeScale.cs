/*
 * Exposes a Windows Forms time scale as an ASP.NET server control. Most properties forward to the
 * inner control. The exception is EnableRowViewState, a plain field that decides whether Rows is
 * dropped from the view-state property set. The inner control's RowsChanged and AdjustRows events
 * are relayed to page subscribers with this control as sender; for RowsChanged, a design-time
 * cleanup of sited rows runs first. Rows written as child markup are added to the row collection
 * during parsing, and image clicks reach the inner control as points before the base click
 * handling.
 */
namespace ILOG.Views.Gantt.Web.UI {
  using System;
  using System.ComponentModel;
  using System.ComponentModel.Design;
  using System.Collections;
  using System.Windows.Forms;
  using System.Web.UI;
  using System.Drawing;
  using ILOG.Views.Gantt.Windows.Forms;
  using ILOG.Views.Internal;

  /// <include file='Doc/Gantt/Doc_Web.xml' path='Web/TimeScale/Overview/*'/>
  [
    DefaultProperty("RowPolicy"),
    ToolboxData("<{0}:TimeScale runat=server></{0}:TimeScale>"),
    Designer("ILOG.Views.Gantt.Web.UI.Design.TimeScaleDesigner"),
    LicenseProvider(typeof(ILOGWinFormsLicenseProvider))
  ]
  public class TimeScale : TimeControl {
    /// <include file='Doc/Gantt/Doc_Web.xml' path='Web/TimeScale/ctor/*'/>
    public TimeScale() : base(new ILOG.Views.Gantt.Windows.Forms.TimeScale(false)) {
      // The relays stay attached for the wrapper's whole life and are detached in Dispose.
      InnerControl.RowsChanged += new EventHandler(RowsHasChanged);
      InnerControl.AdjustRows += new EventHandler(RowsAdjusted);
    }

    /// <include file='Doc/Gantt/Doc_Web.xml' path='TimeScale/Dispose/*'/>
    public override void Dispose() {
      InnerControl.RowsChanged -= new EventHandler(RowsHasChanged);
      InnerControl.AdjustRows -= new EventHandler(RowsAdjusted);
      base.Dispose();
    }

    internal new ILOG.Views.Gantt.Windows.Forms.TimeScale InnerControl {
      get {
        return (ILOG.Views.Gantt.Windows.Forms.TimeScale) base.InnerControl;
      }
    }

    private void RowsHasChanged(object sender, EventArgs e) {
      // Only in design mode: when the row set changes, each row that has a site is removed from
      // its site's container before page handlers are told.
      if ((Site != null) && Site.DesignMode)
        foreach(
          ILOG.Views.Gantt.Windows.Forms.TimeScaleRow row in
          Rows)
          if (row.Site != null)
            row.Site.Container.Remove(row);
      // With no subscribers the field is null, so nothing is raised.
      if (rowsChanged != null)
        rowsChanged(this, e);
    }

    private void RowsAdjusted(object sender, EventArgs e) {
      if (adjustRows != null)
        adjustRows(this, e);
    }

    private EventHandler rowsChanged;
    /// <include file='Doc/Gantt/Doc_Web.xml' path='TimeScale/Rows/event/*'/>
    [CategoryAttribute("Property Changed")]
    [Description("Occurs when the rows of the time scale have changed.")]
    public event EventHandler RowsChanged {
      add { rowsChanged += value; }
      remove { rowsChanged -= value; }
    }

    private EventHandler adjustRows;
    /// <include file='Doc/Gantt/Doc_Web.xml' path='TimeScale/Rows/event/*'/>
    [Category("Behavior")]
    [Description("Occurs when the rows of the time scale must be recomputed.")]
    public event EventHandler AdjustRows {
      add { adjustRows += value; }
      remove { adjustRows -= value; }
    }

    /// <summary>
    /// Defaults to true. Unlike the forwarding properties, it lives only in this wrapper and is
    /// read by FilterViewStateProperties.
    /// </summary>
    private bool _enableTimeScaleRowViewState = true;
    /// <include file='Doc/Gantt/Doc_Web.xml' path='Web/TimeScale/EnableRowViewState/*'/>
    [DefaultValue(true), Category("Behavior")]
    [Description("Whether the control automatically saves its rows for use in round-trips.")]
    public bool EnableRowViewState {
      get {
        return _enableTimeScaleRowViewState;
      }
      set {
        _enableTimeScaleRowViewState = value;
      }
    }

    /// <include file='Doc/Gantt/Doc_Web.xml' path='Web/TimeScale/AutoSize/*'/>
    [DefaultValue(true), Category("Behavior")]
    [Description("Indicates whether the control automatically adjusts its height to the font height.")]
    [ViewStateProperty]
    public bool AutoSize {
      get { return InnerControl.AutoSize; }
      set { InnerControl.AutoSize = value; }
    }

    /// <include file='Doc/Gantt/Doc_Web.xml' path='Web/TimeScale/FlatStyle/*'/>
    [DefaultValue(ILOG.Views.Web.UI.FlatStyle.Flat), Category("Appearance")]
    [Description("The drawing mode for separators.")]
    [ViewStateProperty]
    public ILOG.Views.Web.UI.FlatStyle FlatStyle {
      // The two FlatStyle enums are converted by numeric value, so each member must have the same
      // value in both for the mapping to hold.
      get { return (ILOG.Views.Web.UI.FlatStyle)InnerControl.FlatStyle; }
      set { InnerControl.FlatStyle = (System.Windows.Forms.FlatStyle)value; }
    }

    /// <include file='Doc/Gantt/Doc_Web.xml' path='Web/TimeScale/PaintTicks/*'/>
    [
      DefaultValue(true),
      Category("Appearance"),
      Description("Indicates whether the separators should be drawn."),
      ViewStateProperty
    ]
    public bool PaintTicks {
      get { return InnerControl.PaintTicks; }
      set { InnerControl.PaintTicks = value; }
    }

    /// <include file='Doc/Gantt/Doc_Web.xml' path='Web/TimeScale/TickColor/*'/>
    [Category("Colors"), AmbientValue(typeof(Color), "")]
    [Description("The color of the ticks."), ViewStateProperty]
    public Color TickColor {
      get { return InnerControl.TickColor; }
      set { InnerControl.TickColor = value; }
    }

    /// <summary>
    /// Lets the inner control's property descriptor decide whether TickColor is persisted.
    /// </summary>
    private bool ShouldSerializeTickColor() {
      PropertyDescriptor pd = TypeDescriptor.GetProperties(InnerControl) ["TickColor"];
      return pd.ShouldSerializeValue(InnerControl);
    }

    /// <include file='Doc/Gantt/Doc_Web.xml' path='Web/TimeScale/RowPolicy/*'/>
    [DefaultValue(TimeScaleRowPolicy.TwoRows), Category("Appearance"),
    Description("The policy used to handle the time scale rows."),
    ViewStateProperty,
    RefreshProperties(RefreshProperties.All)]
    public TimeScaleRowPolicy RowPolicy {
      // RefreshProperties.All makes the property grid re-read every property after a change. That
      // matters here because the policy decides whether Rows is serialized.
      get { return InnerControl.RowPolicy; }
      set { InnerControl.RowPolicy = value; }
    }

    /// <include file='Doc/Gantt/Doc_Web.xml' path='Web/TimeScale/Rows/*'/>
    [
      Category("Appearance"),
      Description("The collection of rows of the time scale."),
      ReadOnly(true),
      Editor(
      typeof(ILOG.Views.Gantt.Windows.Forms.TimeScaleRowCollectionEditor),
      typeof(System.Drawing.Design.UITypeEditor)),
      DesignerSerializationVisibility(
      DesignerSerializationVisibility.Content),
    MergableProperty(false),
    ViewStateProperty(typeof(ILOG.Views.Internal.HtmlTextCollectionConverter), typeof(string)),
    PersistenceMode(PersistenceMode.InnerProperty)
    ]
    public ILOG.Views.Gantt.Windows.Forms.TimeScaleRowCollection Rows {
      // There is no setter: the collection belongs to the inner control and is filled in place,
      // through the collection editor or parsed markup.
      get { return InnerControl.Rows; }
    }

    internal bool ShouldSerializeRows() {
      // Rows are persisted only under the Manual policy; with TwoRows, the default, or any other
      // policy they are left out.
      return RowPolicy == TimeScaleRowPolicy.Manual;
    }

    /// <include file='Doc/TimeControls/Doc_Web.xml' path='Web/TimeScale/FilterViewStateProperties/*' />
    protected override void FilterViewStateProperties(IDictionary properties) {
      // The base collects the view-state properties first, so the removal below acts on its
      // result.
      base.FilterViewStateProperties(properties);
      // Don't include Rows in the view state if EnableRowViewState is false
      // This is because we are serializing Row properties that are read-only
      // and cannot be set when restoring.
      if (!EnableRowViewState)
        properties.Remove("Rows");
    }

    /// <include file='Doc/TimeControls/Doc_Web.xml' path='Web/TimeScale/AddParsedSubObject/*' />
    protected override void AddParsedSubObject(object obj) {
      // Child elements parsed from markup that are time scale rows join Rows; any other child goes
      // to the base.
      if (obj is ILOG.Views.Gantt.Windows.Forms.TimeScaleRow) {
        this.Rows.Add(obj as ILOG.Views.Gantt.Windows.Forms.TimeScaleRow);
      }
      else {
        base.AddParsedSubObject(obj);
      }
    }

    /// <include file='Doc/TimeControls/Doc_Web.xml' path='Web/TimeScale/IsInteractive/*' />
    protected override bool IsInteractive {
      get {
        // The time scale reacts to clicks only while the control is enabled.
        return Enabled;
      }
    }

    /// <include file='Doc/TimeControls/Doc_Web.xml' path='Web/TimeScale/OnClick/*' />
    protected override void OnClick(ImageClickEventArgs e) {
      // The inner control handles the click point first, then the base handling runs. Only X and Y
      // from the image click are passed on.
      InnerControl.OnImageClick(new System.Drawing.Point(e.X, e.Y));
      base.OnClick(e);
    }
  } // TimeScale
}
