/*
 * An ASP.NET server control that shows a calendar of Gantt activities as an image. It wraps a
 * Windows Forms calendar control that holds all state, layout and drawing, and nearly every public
 * property forwards to it. The ShouldSerialize and Reset helpers ask the inner control's property
 * descriptors whether a value differs from its default. During a request, the inner control's
 * initialization is ended either in OnInit or, on postback, after view state is restored.
 * Rendering then takes a bitmap from the inner control, plus an image map whose tooltip areas come
 * from iterating the laid-out activities. Clicks on the image are passed back to the inner control
 * as pixel points.
 */
#pragma warning disable CS1591
namespace ILOG.Views.Gantt.Web.UI
{
    using System;
    using System.IO;
    using System.ComponentModel;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using ILOG.Views.Gantt.Data;
    using ILOG.Views.Gantt.Windows.Forms;
    using System.Collections;
    using System.Drawing;
    using ILOG.Views.Windows;
    using ILOG.Views.Web.UI;
    using ILOG.Views.Internal;

    [
    ToolboxData("<{0}:CalendarView runat=server></{0}:CalendarView>"),
    DefaultProperty("GanttModel"),
    ParseChildren(false),
    LicenseProvider(typeof(ILOGWinFormsLicenseProvider)),
    Designer("ILOG.Views.Gantt.Web.UI.Design.CalendarViewDesigner"),
    PersistChildren(false)
    ]
    /// <include file='../../../Doc/Sdk/Gantt/Form/CalendarView.uex' path='Topics/Class[@name="CalendarView"]/*' />
    /// <include file='../../src/ILOG.Views.Gantt.Build.Docs/Source/Build/Form/CalendarView.uex' path='Topics/Class[@name="CalendarView"]/Fields/Path/Def/Body/Topic/Body/*' />
    /// <seealso cref='ILOG.Views.Web.UI' />
    public class CalendarView : ImageControl {
      /// <summary>
      /// The wrapped Windows Forms calendar that owns every forwarded value; it is created once in
      /// the constructor and disposed in Dispose.
      /// </summary>
      private ILOG.Views.Gantt.Windows.Forms.CalendarView _innerControl;
      /// <summary>
      /// Stored on this web control rather than the inner one; FilterViewStateProperties reads it
      /// to decide whether BarStyles go into view state.
      /// </summary>
      private bool _enableBarStyleViewState = true;

      public CalendarView()
        : base() {
          _innerControl = new ILOG.Views.Gantt.Windows.Forms.CalendarView(false, false);
          // The license is checked against this web control type and instance, not against the
          // inner Windows Forms type.
          _innerControl.ValidateLicense(typeof(CalendarView), this);
          // The inner control's border is turned off; the border color stays on the base web
          // control, which does not forward BorderColor.
          _innerControl.BorderStyle = System.Windows.Forms.BorderStyle.None;
          _innerControl.ShowEditingToolTips = false;
      }

      /// <summary>
      /// Every forwarding accessor goes through this getter, so the first property read or write
      /// forces the inner control's handle to exist. Members that depend on a created control then
      /// behave the same as on a shown form.
      /// </summary>
      internal ILOG.Views.Gantt.Windows.Forms.CalendarView InnerControl {
        get {
          if (!_innerControl.IsHandleCreated) {
            _innerControl.CreateControl();
          }
          return _innerControl;
        }
      }

      /// <include file='../../../Doc/Sdk/Gantt/Form/CalendarView.uex' path='Topics/Class[@name="CalendarView"]/MethodGroup[@name="Dispose"]/*' />
      public override void Dispose() {
        // The base class is disposed first and the inner control afterwards; any property access
        // after this reaches a disposed control.
        base.Dispose();
        _innerControl.Dispose();
      }

      [
      Category("Behavior"),
      ILOG.Views.Internal.ViewStateProperty,
      Description("The format of tooltip for activities.")
      ]
      public string ActivityToolTip {
        get {
          return InnerControl.ActivityToolTip;
        }
        set {
          InnerControl.ActivityToolTip = value;
        }
      }

      /// <summary>
      /// The designer finds this method by name. It persists ActivityToolTip only when the inner
      /// control's own descriptor reports a non-default value, so defaults are defined in one
      /// place. The other ShouldSerialize and Reset helpers below follow the same pattern.
      /// </summary>
      private bool ShouldSerializeActivityToolTip() {
        PropertyDescriptor pd = TypeDescriptor.GetProperties(InnerControl)["ActivityToolTip"];
        return pd.ShouldSerializeValue(InnerControl);
      }

      private void ResetActivityToolTip() {
        PropertyDescriptor pd = TypeDescriptor.GetProperties(InnerControl)["ActivityToolTip"];
        pd.ResetValue(InnerControl);
      }

      
      [
      Category("Behavior"),
      DefaultValue(true),
      ILOG.Views.Internal.ViewStateProperty,
      Description("Indicates whether tooltips should be displayed on activities.")
      ]
      public bool ShowTooltips {
        get {
          return InnerControl.ShowTooltips;
        }
        set {
          InnerControl.ShowTooltips = value;
        }
      }
      
      /// <summary>
      /// Unlike most properties, this is not forwarded; setting it to false only takes effect when
      /// view state is filtered before saving.
      /// </summary>
      [
      Category("Behavior"),
      DefaultValue(true),
      Description("Whether the control automatically saves its bar styles for use in round-trips.")
      ]
      public bool EnableBarStyleViewState {
        get {
          return _enableBarStyleViewState;
        }
        set {
          _enableBarStyleViewState = value;
        }
      }

      /// <include file='../../../Doc/Sdk/Gantt/Form/CalendarView.uex' path='Topics/Class[@name="CalendarView"]/Fields/Field[@name="Widh"]/*' />
      public override Unit Width {
        // Width is always reported in pixels, taken from the inner control's current size.
        get { 
          return Unit.Pixel(InnerControl.Width); 
        }
        set { 
          // value.Value is truncated to int and used as pixels, so 300.7px becomes 300. base.Width
          // is then copied back from the inner control so both sizes agree, even if the inner
          // control adjusts the value.
          InnerControl.Width = (int)value.Value; 
          base.Width = InnerControl.Width;
        }
      }

      /// <include file='../../../Doc/Sdk/Gantt/Form/CalendarView.uex' path='Topics/Class[@name="CalendarView"]/Fields/Field[@name="Height"]/*' />
      public override Unit Height {
        get { 
          return Unit.Pixel(InnerControl.Height); 
        }
        set { 
          // Same handling as Width: truncated to whole pixels, then mirrored onto the base
          // control.
          InnerControl.Height = (int)value.Value;
          base.Height = InnerControl.Height;
        }
      }

      [
      Category("Colors"),
      ]
      public override Color BorderColor {
        get {
          return base.BorderColor;
        }
        set {
          base.BorderColor = value;
        }
      }

      [
      Category("Appearance"),
      Description("The font used to draw text."),
      ILOG.Views.Internal.ViewStateProperty,
      AmbientValue(null)
      ]
      public Font TextFont {
        get { 
          return InnerControl.Font;
        }
        set {
          InnerControl.Font = value;
        }
      }

      private bool ShouldSerializeTextFont() {
        PropertyDescriptor pd = TypeDescriptor.GetProperties(InnerControl)["Font"];
        return pd.ShouldSerializeValue(InnerControl);
      }

      [
      Browsable(false),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
      ]
      public override System.Web.UI.WebControls.FontInfo Font {
        get { 
          return base.Font;
        }
      }
      
      [
      Category("Colors"),
      DefaultValue(typeof(Color), "Window"),
      ILOG.Views.Internal.ViewStateProperty
      ]
      public override Color BackColor {
        get {
          return InnerControl.BackColor;
        }
        set {
          InnerControl.BackColor = value;
        }
      }
      
      [
      Category("Colors"),
      DefaultValue(typeof(Color), "WindowText"),
      ILOG.Views.Internal.ViewStateProperty
      ]
      public override Color ForeColor {
        get {
          return InnerControl.ForeColor;
        }
        set {
          InnerControl.ForeColor = value;
        }
      }
      
      [
      Category("Colors"),
      DefaultValue(typeof(Color), "AppWorkspace"),
      ILOG.Views.Internal.ViewStateProperty,
      Description("The color of the non-row area of the calendar.")
      ]
      public virtual Color BackgroundColor {
        get {
          return InnerControl.BackgroundColor;
        }
        set {
          InnerControl.BackgroundColor = value;
        }
      }
      
      [
      Category("Colors"),
      AmbientValue(typeof(Color), ""),
      ILOG.Views.Internal.ViewStateProperty,
      Description("The alternating background color.")
      ]
      public Color AlternatingBackColor {
        get {
          return InnerControl.AlternatingBackColor;
        }
        set {
          InnerControl.AlternatingBackColor = value;
        }
      }

      private bool ShouldSerializeAlternatingBackColor() {
        PropertyDescriptor pd = TypeDescriptor.GetProperties(InnerControl)["AlternatingBackColor"];
        return pd.ShouldSerializeValue(InnerControl);
      }
      
      [
      Category("Colors"),
      DefaultValue(typeof(Color), "Control"),
      ILOG.Views.Internal.ViewStateProperty,
      Description("The background color of column headers.")
      ]
      public Color HeaderBackColor {
       get {
        return InnerControl.HeaderBackColor;
        }
        set {
          InnerControl.HeaderBackColor = value;
        }
      }

      [
      Category("Colors"),
      DefaultValue(typeof(Color), "ControlText"),
      ILOG.Views.Internal.ViewStateProperty,
      Description("The foreground color of row and column headers.")
      ]
      public Color HeaderForeColor {
        get {
          return InnerControl.HeaderForeColor;
        }
        set {
          InnerControl.HeaderForeColor = value;
        }
      }
      
      [
      Category("Colors"),
      DefaultValue(typeof(Color), "Control"),
      ILOG.Views.Internal.ViewStateProperty,
      Description("The color of grid lines.")
      ]
      public Color DayGridLineColor {
        get {
          return InnerControl.DayGridLineColor;
        }
        set {
          InnerControl.DayGridLineColor = value;
        }
      }

      [
      Category("Colors"),
      DefaultValue(typeof(Color), "Control"),
      ILOG.Views.Internal.ViewStateProperty,
      Description("The color of grid lines.")
      ]
      public Color WeekGridLineColor {
        get {
          return InnerControl.WeekGridLineColor;
        }
        set {
          InnerControl.WeekGridLineColor = value;
        }
      }

      /// <summary>
      /// The collection is returned as the inner control's own instance, so additions from markup
      /// or code change the inner control directly. For view state, it goes through the HTML text
      /// converter to a string.
      /// </summary>
      [
      Category("Appearance"),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
      MergableProperty(false),
      PersistenceMode(PersistenceMode.InnerProperty),
      Description("The collection of styles for activities."),
      ILOG.Views.Internal.ViewStateProperty(typeof(ILOG.Views.Internal.HtmlTextCollectionConverter), typeof(string))
      ]
      public CalendarViewBarStyleCollection BarStyles {
        get {
          return InnerControl.BarStyles;
        }
      }

      internal bool ShouldSerializeBarStyles() {
        PropertyDescriptor pd = TypeDescriptor.GetProperties(InnerControl)["BarStyles"];
        return pd.ShouldSerializeValue(InnerControl);
      }

      internal void ResetBarStyles() {
        PropertyDescriptor pd = TypeDescriptor.GetProperties(InnerControl)["BarStyles"];
        pd.ResetValue(InnerControl);
      }

      [
      Category("Appearance"),
      DefaultValue("%d"),
      ILOG.Views.Internal.ViewStateProperty,
      Description("The format of date in cell headers.")
      ]
      public string CellHeaderDateFormat {
        get {
          return InnerControl.CellHeaderDateFormat;
        }
        set {
          InnerControl.CellHeaderDateFormat = value;
        }
      }
      
      [
      Category("Appearance"),
      DefaultValue(ILOG.Views.Windows.Forms.GridLineStyle.Simple),
      ILOG.Views.Internal.ViewStateProperty,
      Description("The style of grid lines.")
      ]
      public ILOG.Views.Windows.Forms.GridLineStyle DayGridLineStyle {
        get {
          return InnerControl.DayGridLineStyle;
        }
        set {
          InnerControl.DayGridLineStyle = value;
        }
      }
      
      [
      Category("Appearance"),
      DefaultValue(ILOG.Views.Windows.Forms.GridLineStyle.Simple),
      ILOG.Views.Internal.ViewStateProperty,
      Description("The style of horizontal grid lines that separates two weeks.")
      ]
      public ILOG.Views.Windows.Forms.GridLineStyle WeekGridLineStyle {
        get {
          return InnerControl.WeekGridLineStyle;
        }
        set {
          InnerControl.WeekGridLineStyle = value;
        }
      }
      
      [
      Category("Appearance"),
      AmbientValue((string) null),
      ILOG.Views.Internal.ViewStateProperty,
      Description("The font used for column headers.")
      ]
      public Font HeaderFont {
        get { 
          return InnerControl.HeaderFont;
        }
        set {
          InnerControl.HeaderFont = value;
        }
      }

      private bool ShouldSerializeHeaderFont() {
        PropertyDescriptor pd = TypeDescriptor.GetProperties(InnerControl)["HeaderFont"];
        return pd.ShouldSerializeValue(InnerControl);
      }

      [
      Category("Appearance"),
      DefaultValue(ILOG.Views.Web.UI.FlatStyle.Flat),
      ILOG.Views.Internal.ViewStateProperty,
      Description("The drawing mode for headers.")
      ]
      public ILOG.Views.Web.UI.FlatStyle FlatStyle {
        get {
          return (ILOG.Views.Web.UI.FlatStyle)InnerControl.FlatStyle;
        }
        set {
          InnerControl.FlatStyle = (System.Windows.Forms.FlatStyle)value;
        }
      }

      
      [
      Category("Colors"),
      DefaultValue(typeof(Color), "Control"),
      ILOG.Views.Internal.ViewStateProperty,
      Description("The back color of cell headers.")
      ]
      public Color CellHeaderColor {
        get {
          return InnerControl.CellHeaderColor;
        }
        set {
          InnerControl.CellHeaderColor = value;
        }
      }
      
      /// <summary>
      /// Hidden from the property grid but marked for view state, so the value carries over between
      /// postbacks.
      /// </summary>
      [
      DefaultValue(0),
      ILOG.Views.Internal.ViewStateProperty,
      Browsable(false)
      ]
      public int HorizontalOffset {
        get { 
          return InnerControl.HorizontalOffset;
        }
        set {
          InnerControl.HorizontalOffset = value;
        }
      }
      
      [
      Category("Layout"),
      DefaultValue(false),
      ILOG.Views.Internal.ViewStateProperty,
      Description("Indicates if the column width is automatically adjusted so that all columns are visible.")
      ]
      public bool AutoFit {
        get { 
          return InnerControl.AutoFit;
        }
        set {
          InnerControl.AutoFit = value;
        }
      }

      [
      Category("Data"),
      Description("The Gantt data model that contains the data to display in the calendar."),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
      AmbientValue(null),
      Bindable(true)
      ]
      public IGanttModel GanttModel {
        get {
          return InnerControl.GanttModel;
        }
        set {
          InnerControl.GanttModel = value;
        }
      }

      [
      Category("Appearance"),
      Description("The first visible date."),
      ILOG.Views.Internal.ViewStateProperty
      ]
      public DateTime FirstVisibleDate {
        get {
         return InnerControl.FirstVisibleDate;
        }
        set {
          InnerControl.FirstVisibleDate = value;
        }
      }

      [
      Category("Layout"),
      DefaultValue(false),
      Description("Indicates whether the weekend is displayed in one single column."),
      ILOG.Views.Internal.ViewStateProperty
      ]
      public bool CompactWeekEnd {
        get {
          return InnerControl.CompactWeekEnd;
        }
        set {
          InnerControl.CompactWeekEnd = value;
        }
      }
      
      [
      Category("Layout"),
      ILOG.Views.Internal.ViewStateProperty,
      Description("The height of the rows.")
      ]
      public int RowHeight {
        get {
          return InnerControl.RowHeight;
        }
        set {
          InnerControl.RowHeight = value;
        }
      }

      private void ResetRowHeight() {
        PropertyDescriptor pd = TypeDescriptor.GetProperties(InnerControl)["RowHeight"];
        pd.ResetValue(InnerControl);
      }
      
      private bool ShouldSerializeRowHeight() {
        PropertyDescriptor pd = TypeDescriptor.GetProperties(InnerControl)["RowHeight"];
        return pd.ShouldSerializeValue(InnerControl);
      }

      [
      Category("Layout"),
      DefaultValue(100),
      ILOG.Views.Internal.ViewStateProperty,
      Description("The width of columns.")
      ]
      public int ColumnWidth {
        get {
          return InnerControl.ColumnWidth;
        }
        set {
          InnerControl.ColumnWidth = value;
        }
      }
      
      [
      Category("Appearance"),
      DefaultValue(true),
      Description("Indicates whether the sorting of activities in a day is done in ascending or descending order."),
      ILOG.Views.Internal.ViewStateProperty
      ]
      public bool AscendingSort {
        get {
          return InnerControl.AscendingSort;
        }
        set {
          InnerControl.AscendingSort = value;
        }
      }

      [
      Category("Appearance"),
      DefaultValue(""),
      Description("The name of an activity property used to sort the activities displayed in a day."),
      ILOG.Views.Internal.ViewStateProperty
      ]
      public string SortBy {
        get {
          return InnerControl.SortBy;
        }
        set {
          InnerControl.SortBy = value;
        }
      }
      
      [
      Browsable(false),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
      ]
      public IResource Resource {
        get {
          return InnerControl.Resource;
        }
        set {
          InnerControl.Resource = value;
        }
      }

      [
      Category("Appearance"),
      DefaultValue(false),
      Description("Indicates if the layout of activities attempt to compact the activities so that more activities are visible."),
      ILOG.Views.Internal.ViewStateProperty
      ]
      public bool CompactLayout {
        get {
          return InnerControl.CompactLayout;
        }
	set {
          InnerControl.CompactLayout = value;
        }
      }

      /// <summary>
      /// The point is in image pixel coordinates, which match the inner control's client
      /// coordinates because the image is drawn from it at the same size.
      /// </summary>
      public ILOG.Views.Gantt.Windows.Forms.CalendarView.HitTestInfo HitTest(Point point) {
        return InnerControl.HitTest(point);
      }

      /// <summary>
      /// The image reacts to clicks only while the control is enabled.
      /// </summary>
      protected override bool IsInteractive {
	get {
	  return Enabled;
	}
      }
      
      /// <summary>
      /// The inner control reacts to the clicked point first, so any base click handling runs
      /// against the updated inner state.
      /// </summary>
      protected override void OnClick(ImageClickEventArgs e) {
        InnerControl.OnImageClick(new Point(e.X, e.Y));
        base.OnClick(e);
      }

      /// <summary>
      /// When no view state will be restored (view state disabled, no page, or a first request),
      /// initialization ends here. On postback it is left open so LoadViewState can apply restored
      /// values first.
      /// </summary>
      protected override void OnInit(EventArgs e) {
        if (!EnableViewState || Page == null || !Page.IsPostBack) {
          InnerControl.EndInit();
        }
        base.OnInit(e);
      }

      /// <summary>
      /// The base class restores the saved properties through the forwarding setters into the inner
      /// control before initialization ends. The IsInitializing check keeps EndInit from running
      /// twice when OnInit already ended it.
      /// </summary>
      protected override void LoadViewState(object savedState) {
        base.LoadViewState(savedState);
        if (InnerControl.IsInitializing()) {
          InnerControl.EndInit();
        }
      }      

      /// <summary>
      /// A fresh bitmap is taken from the inner control before the base class builds the URL, so
      /// the URL reflects the current property values.
      /// </summary>
      protected override void GenerateImageURL() {
        base.Image = InnerControl.ToImage();
        base.GenerateImageURL();
      }

      /// <summary>
      /// An image map is rendered only when tooltips are on and a model exists; null means no map
      /// is written at all.
      /// </summary>
      protected override string RenderImageMap(HtmlTextWriter writer) {
        if (ShowTooltips && GanttModel != null) {
          return base.RenderImageMap(writer);
        } else {
          return null;
        }
      }

      /// <summary>
      /// One handler collects map areas for every activity the inner control lays out; a null href
      /// is passed, so areas carry only tooltips.
      /// </summary>
      protected override void RenderImageMapAreas(HtmlTextWriter writer) {
        RenderImageMapAreasHandler h = new RenderImageMapAreasHandler(this, writer, null);
        InnerControl.IterateActivities(new ILOG.Views.Gantt.Windows.Forms.CalendarView.IterateActivityCallback(h.IterateActivity));
      }

      /// <summary>
      /// Dropping the BarStyles key keeps the collection out of view state. Then the styles must be
      /// rebuilt each request, from markup or code.
      /// </summary>
      protected override void FilterViewStateProperties(IDictionary properties) {
        base.FilterViewStateProperties(properties);
        if (!EnableBarStyleViewState) {
          properties.Remove("BarStyles");
        }
      }

      /// <summary>
      /// Each parsed child tag arrives here. While the collection still matches its default, it is
      /// cleared before the first parsed style is added, so markup replaces the default styles
      /// instead of appending to them. For example, defaults A and B with markup X then Y yield X
      /// and Y, assuming the collection stops matching its default once X is added.
      /// </summary>
      protected override void AddParsedSubObject(object obj) {
        if (obj is CalendarViewBarStyle) {
          if (!ShouldSerializeBarStyles()) {
            BarStyles.Clear();
          }
          BarStyles.Add(obj as CalendarViewBarStyle);
        } else {
          base.AddParsedSubObject(obj);
        }
      }

      /// <summary>
      /// A callback object for IterateActivities that holds the writer and the clipping rectangle
      /// shared by every area it writes.
      /// </summary>
      private class RenderImageMapAreasHandler {

        private CalendarView _control;
        private HtmlTextWriter _writer;
        private string _href;
        private Rectangle _drawingRect;

        public RenderImageMapAreasHandler(CalendarView control, HtmlTextWriter writer, string href) {
          _control = control;
          _writer = writer;
          _href = href;
          // The cells rectangle is read once here and reused to clip every activity area, keeping
          // areas off the header region.
          _drawingRect = _control.InnerControl.CellsRectangle;
        }

        /// <summary>
        /// Looks up the tooltip text for each activity and skips the activity when the text is null
        /// or empty. Otherwise the activity rectangle is clipped to its cell and to the cells area
        /// before a map area is written. For example, an activity at (10,10,200,20) in a cell at
        /// (0,0,100,80) yields the area (10,10,90,20).
        /// </summary>
        public bool IterateActivity(ILOG.Views.Gantt.Windows.Forms.CalendarView.ActivityData ad, Rectangle cellRect, Rectangle activityRect, bool drawingStart, bool drawingEnd) {
          string toolTip = _control.InnerControl.GetActivityToolTip(ad.activity);   
          if (toolTip != null && toolTip.Length > 0) {
            activityRect.Intersect(cellRect);
            activityRect.Intersect(_drawingRect);
            _control.AddToolTipMapArea(_writer, activityRect, toolTip, _href);
          }
          // Returns true for every activity, including skipped ones.
          return true;
        }
      }

  } // class CalendarView
} // namespace ILOG.Views.Gantt.Web.UI
#pragma warning restore CS1591
