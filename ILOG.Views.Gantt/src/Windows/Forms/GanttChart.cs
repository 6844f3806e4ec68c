/*
 * A user control that shows a table of activities beside activity Gantt sheets. It stores no state
 * of its own. Every constraint-related property, event, serialization helper and reset helper
 * forwards to the GanttSheet getter. Every activity and row method forwards to the GanttTable
 * getter. Both getters cast the base class's values to ActivityTable and ActivitySheet. The two
 * factory overrides supply exactly those types, so a subclass that overrides a factory should
 * return one of them or a type derived from it.
 */
namespace ILOG.Views.Gantt.Windows.Forms {
  using System.ComponentModel;
  using System.Windows.Forms;
  using System.Drawing.Design;
  using ILOG.Views.Internal;
  using ILOG.Views.Gantt.Data;
  using ILOG.Views;
  using ILOG.Views.Windows.Forms;
  using System;

  /// <summary>
  /// A user control that displays a hierarchy table and
  /// several Gantt sheets for activities.
  /// </summary>
  /// <seealso cref="ILOG.Views.Gantt.Windows.Forms.GanttChart"/>
  /// <seealso cref="ILOG.Views.Gantt.Windows.Forms.ActivityTable"/>
  /// <seealso cref="ILOG.Views.Gantt.Windows.Forms.ScrollActivitySheet"/>
  /// <seealso cref="ILOG.Views.Gantt.Windows.Forms.ActivitySheet"/>
  [LicenseProvider(typeof(ILOG.Views.Gantt.ILOGWinFormsLicenseProvider))]
  public class GanttChart : HierarchyChart, IActivityRowController, IGanttRowController, IRowController {
    /// <summary>
    /// Creates a Gantt chart.
    /// </summary>
    public GanttChart()
      : this(true) {
    }

    /// <summary>
    /// The public constructor passes true here; this overload lets internal code pass its own
    /// checkLicense value on to the base class.
    /// </summary>
    internal GanttChart(bool checkLicense)
      : base(checkLicense) {
    }

    /// <summary>
    /// Gets the Gantt table.
    /// This table lists activities.
    /// </summary>
    [Browsable(false)]
    [ReadOnly(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public new ActivityTable GanttTable {
      get {
        // An explicit cast: if the base table is not an ActivityTable, this throws
        // InvalidCastException, and a null table comes back as null. Every activity and row method
        // below goes through this getter, so they all depend on the cast.
        return (ActivityTable)base.GanttTable;
      }
    }

    /// <summary>
    /// Creates a Gantt table.
    /// Derived classes may override this method if you need to instantiate a derived
    /// class of <see cref="ILOG.Views.Gantt.Windows.Forms.GanttTable"/>.
    /// </summary>
    /// <returns>A <see cref="ILOG.Views.Gantt.Windows.Forms.GanttTable"/>
    /// instance and never <code>null</code>.</returns>
    protected override GanttTable CreateGanttTable() {
      // A new ActivityTable is built on each call. Return an ActivityTable, or a type derived from
      // it, from any override so that the GanttTable getter's cast still succeeds.
      return new ActivityTable(null, false);
    }

    /// <summary>
    /// Gets the Gantt sheet.
    /// Gantt hotspots draw activities in this Gantt sheet.
    /// </summary>
    [ReadOnly(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    new public ActivitySheet GanttSheet {
      get {
        // Every constraint property and event below reads this getter, so each access casts again.
        // A base sheet that is not an ActivitySheet makes all of them throw InvalidCastException.
        return (ActivitySheet)base.GanttSheet;
      }
    }

    /// <include file='CGanttDoc.xml' path='//doc/members/member[@name="P:ILOG.Views.Gantt.Windows.Forms.GanttChart.ConstraintLinkStyle"]/*'/>
    [Category("Appearance")]
    [DefaultValue(ConstraintLinkStyle.Direct)]
    [Description("The style of constraint links between activities.")]
    public ConstraintLinkStyle ConstraintLinkStyle {
      get {
        // The value lives only in the sheet, so reading it here or on GanttSheet gives the same
        // result.
        return GanttSheet.ConstraintLinkStyle;
      }
      set {
        // Setting through the chart is the same as setting on the sheet, and any
        // ConstraintLinkStyleChanged handlers run from the sheet.
        GanttSheet.ConstraintLinkStyle = value;
      }
    }

    /// <include file='CGanttDoc.xml' path='//doc/members/member[@name="E:ILOG.Views.Gantt.Windows.Forms.GanttChart.ConstraintLinkStyleChanged"]/*'/>
    [Category("Property Changed")]
    [Description("Occurs when the ConstraintLinkStyle property is changed on the control.")]
    public event EventHandler ConstraintLinkStyleChanged {
      add {
        // The handler is attached to the sheet's event, not stored in the chart, so it is raised
        // by whatever the sheet does.
        GanttSheet.ConstraintLinkStyleChanged += value;
      }
      remove {
        // Removal must use the same delegate that was added; it detaches it from the sheet's
        // event.
        GanttSheet.ConstraintLinkStyleChanged -= value;
      }
    }

    /// <include file='CGanttDoc.xml' path='//doc/members/member[@name="P:ILOG.Views.Gantt.Windows.Forms.GanttChart.ConstraintsColor"]/*'/>
    [Category("Colors")]
    [Description("The color of constraint links.")]
    [AmbientValue(typeof(System.Drawing.Color), "")]
    public System.Drawing.Color ConstraintsColor {
      get {
        // No fallback here: the ambient or default color is whatever the sheet reports.
        return GanttSheet.ConstraintsColor;
      }
      set {
        // The color is stored on the sheet; the chart keeps no copy to fall out of sync.
        GanttSheet.ConstraintsColor = value;
      }
    }

    private bool ShouldSerializeConstraintsColor() {
      // The designer finds ShouldSerializeConstraintsColor by name, so it can be private; the
      // chart defers the decision to the sheet's matching method.
      return GanttSheet.ShouldSerializeConstraintsColor();
    }

    /// <include file='CGanttDoc.xml' path='//doc/members/member[@name="E:ILOG.Views.Gantt.Windows.Forms.GanttChart.ConstraintsColorChanged"]/*'/>
    [Category("Property Changed")]
    [Description("Occurs when the ConstraintsColor property is changed on the control.")]
    public event EventHandler ConstraintsColorChanged {
      add {
        GanttSheet.ConstraintsColorChanged += value;
      }
      remove {
        GanttSheet.ConstraintsColorChanged -= value;
      }
    }

    /// <include file='CGanttDoc.xml' path='//doc/members/member[@name="P:ILOG.Views.Gantt.Windows.Forms.GanttChart.ConstraintsOwnerDraw"]/*'/>
    [Category("Behavior")]
    [LocalizableAttribute(true)]
    [DefaultValue(false)]
    [Description("Indicates if the user will handle the painting of constraint links.")]
    public bool ConstraintsOwnerDraw {
      get {
        // Forwards to the sheet, which decides how constraint links are painted.
        return GanttSheet.ConstraintsOwnerDraw;
      }
      set {
        // Turning this on makes the sheet use the DrawConstraintLink and HitTestConstraintLink
        // handlers below, which are also attached to the sheet.
        GanttSheet.ConstraintsOwnerDraw = value;
      }
    }

    /// <include file='CGanttDoc.xml' path='//doc/members/member[@name="E:ILOG.Views.Gantt.Windows.Forms.GanttChart.ConstraintsOwnerDrawChanged"]/*'/>
    [Category("Property Changed")]
    [Description("Occurs when the ConstraintsOwnerDraw property is changed on the control.")]
    public event EventHandler ConstraintsOwnerDrawChanged {
      add {
        // Forwarded like the other change events, so sender and timing come from the sheet.
        GanttSheet.ConstraintsOwnerDrawChanged += value;
      }
      remove {
        GanttSheet.ConstraintsOwnerDrawChanged -= value;
      }
    }

    /// <include file='CGanttDoc.xml' path='//doc/members/member[@name="E:ILOG.Views.Gantt.Windows.Forms.GanttChart.DrawConstraintLink"]/*'/>
    [Category("Behavior")]
    [Description("Occurs when the activity sheet draws constraint links in owner draw mode.")]
    public event DrawConstraintLinkEventHandler DrawConstraintLink {
      add {
        // Handlers go straight onto the sheet's event, which is raised when the sheet draws
        // constraint links in owner-draw mode.
        GanttSheet.DrawConstraintLink += value;
      }
      remove {
        GanttSheet.DrawConstraintLink -= value;
      }
    }

    /// <include file='CGanttDoc.xml' path='//doc/members/member[@name="E:ILOG.Views.Gantt.Windows.Forms.GanttChart.HitTestConstraintLink"]/*'/>
    [Category("Behavior")]
    [Description("Occurs when the activity sheet does hit testing on constraint links in owner draw mode.")]
    public event HitTestConstraintLinkEventHandler HitTestConstraintLink {
      add {
        // Handlers go onto the sheet's event for hit testing constraint links in owner-draw mode;
        // register them together with DrawConstraintLink.
        GanttSheet.HitTestConstraintLink += value;
      }
      remove {
        GanttSheet.HitTestConstraintLink -= value;
      }
    }

    /// <include file='CGanttDoc.xml' path='//doc/members/member[@name="P:ILOG.Views.Gantt.Windows.Forms.GanttChart.CanCreateConstraint"]/*'/>
    [Category("Behavior")]
    [DefaultValue(true)]
    [Description("Indicates whether constraints can be created using the mouse.")]
    public bool CanCreateConstraint {
      get {
        // Reports the sheet's flag; the chart keeps no copy of it.
        return GanttSheet.CanCreateConstraint;
      }
      set {
        // Changes the sheet's flag, which governs creating constraints with the mouse in the
        // sheet.
        GanttSheet.CanCreateConstraint = value;
      }
    }

    /// <include file='CGanttDoc.xml' path='//doc/members/member[@name="E:ILOG.Views.Gantt.Windows.Forms.GanttChart.CanCreateConstraintChanged"]/*'/>
    [Category("Property Changed")]
    [Description("Occurs when the CanCreateConstraint property is changed on the control.")]
    public event EventHandler CanCreateConstraintChanged {
      add {
        GanttSheet.CanCreateConstraintChanged += value;
      }
      remove {
        GanttSheet.CanCreateConstraintChanged -= value;
      }
    }

    /// <include file='CGanttDoc.xml' path='//doc/members/member[@name="E:ILOG.Views.Gantt.Windows.Forms.GanttChart.BeforeCreateConstraint"]/*'/>
    [Category("Behavior")]
    [Description("Event fired before a constraint is created using the mouse.")]
    public event BeforeCreateConstraintEventHandler BeforeCreateConstraint {
      add {
        // Handlers attach to the sheet, which raises this event before it creates a constraint
        // from a mouse gesture.
        GanttSheet.BeforeCreateConstraint += value;
      }
      remove {
        GanttSheet.BeforeCreateConstraint -= value;
      }
    }

    /// <include file='CGanttDoc.xml' path='//doc/members/member[@name="P:ILOG.Views.Gantt.Windows.Forms.GanttChart.CreateConstraintCursor"]/*'/>
    [Category("Appearance")]
    [Description("The Cursor used when creating a constraint.")]
    [Browsable(true)]
    public Cursor CreateConstraintCursor {
      get {
        // Returns the sheet's cursor instance, not a copy held by the chart.
        return GanttSheet.CreateConstraintCursor;
      }
      set {
        // The cursor is stored on the sheet.
        GanttSheet.CreateConstraintCursor = value;
      }
    }

    private void ResetCreateConstraintCursor() {
      // The designer calls ResetCreateConstraintCursor by name; the reset value is whatever the
      // sheet restores.
      GanttSheet.ResetCreateConstraintCursor();
    }

    private bool ShouldSerializeCreateConstraintCursor() {
      // Paired with the reset method above: the designer serializes the cursor only when the
      // sheet's check says so.
      return GanttSheet.ShouldSerializeCreateConstraintCursor();
    }

    /// <include file='CGanttDoc.xml' path='//doc/members/member[@name="E:ILOG.Views.Gantt.Windows.Forms.GanttChart.CreateConstraintCursorChanged"]/*'/>
    [Category("Property Changed")]
    [Description("Occurs when the CreateConstraintCursor property is changed on the control.")]
    public event EventHandler CreateConstraintCursorChanged {
      add {
        GanttSheet.CreateConstraintCursorChanged += value;
      }
      remove {
        GanttSheet.CreateConstraintCursorChanged -= value;
      }
    }

    /// <include file='CGanttDoc.xml' path='//doc/members/member[@name="P:ILOG.Views.Gantt.Windows.Forms.GanttChart.ConstraintToolTip"]/*'/>
    [Category("Behavior")]
    [Description("The format of tooltip for constraints.")]
    public string ConstraintToolTip {
      get {
        // The tooltip format text is held by the sheet.
        return GanttSheet.ConstraintToolTip;
      }
      set {
        // Stored on the sheet, which uses it to build constraint tooltips.
        GanttSheet.ConstraintToolTip = value;
      }
    }

    private bool ShouldSerializeConstraintToolTip() {
      // Found by name by designer serialization, like the other ShouldSerialize methods here.
      return GanttSheet.ShouldSerializeConstraintToolTip();
    }

    private void ResetConstraintToolTip() {
      // Found by name by the designer's Reset command; the sheet restores its own default.
      GanttSheet.ResetConstraintToolTip();
    }

    /// <include file='CGanttDoc.xml' path='//doc/members/member[@name="E:ILOG.Views.Gantt.Windows.Forms.GanttChart.ConstraintToolTipChanged"]/*'/>
    [Category("Property Changed")]
    [Description("Occurs when the ConstraintToolTip property is changed on the control.")]
    public event EventHandler ConstraintToolTipChanged {
      add {
        GanttSheet.ConstraintToolTipChanged += value;
      }
      remove {
        GanttSheet.ConstraintToolTipChanged -= value;
      }
    }

    /// <summary>
    /// Instantiates a <see cref="ILOG.Views.Gantt.Windows.Forms.ScrollGanttSheet"/>.
    /// Derived classes may override this method if you need to instantiate a derived
    /// class of <see cref="ILOG.Views.Gantt.Windows.Forms.ScrollGanttSheet"/>.
    /// </summary>
    /// <returns>
    /// A <see cref="ILOG.Views.Gantt.Windows.Forms.ScrollGanttSheet"/> instance and never <c>null</c>.
    /// </returns>
    protected override ScrollGanttSheet CreateScrollGanttSheet() {
      // A new ScrollActivitySheet is built on each call. An override should return a
      // ScrollActivitySheet or a type derived from it, to keep the ActivitySheet-typed members
      // consistent.
      return new ScrollActivitySheet(false);
    }

    /// <include file='CGanttDoc.xml' path='//doc/members/member[@name="M:ILOG.Views.Gantt.Windows.Forms.GanttChart.GetActivityAt(System.Int32)"]/*'/>
    public IActivity GetActivityAt(int rowIndex) {
      // Forwards the row index unchanged; the table decides what happens with an index that is out
      // of range.
      return GanttTable.GetActivityAt(rowIndex);
    }

    /// <include file='CGanttDoc.xml' path='//doc/members/member[@name="M:ILOG.Views.Gantt.Windows.Forms.GanttChart.GetSelectedActivities"]/*'/>
    public IActivity[] GetSelectedActivities() {
      // Whatever selection array the table builds is returned as is.
      return GanttTable.GetSelectedActivities();
    }

    /// <include file='CGanttDoc.xml' path='//doc/members/member[@name="M:ILOG.Views.Gantt.Windows.Forms.GanttChart.GetCurrentActivity"]/*'/>
    public IActivity GetCurrentActivity() {
      // The table decides what the current activity is.
      return GanttTable.GetCurrentActivity();
    }

    /// <include file='CGanttDoc.xml' path='//doc/members/member[@name="M:ILOG.Views.Gantt.Windows.Forms.GanttChart.NewActivity(System.String,System.String,ILOG.Views.Gantt.Windows.Forms.DateTimeInterval)"]/*'/>
    public int NewActivity(string id, string name, DateTimeInterval interval) {
      // Returns whatever integer ActivityTable.NewActivity returns.
      return GanttTable.NewActivity(id, name, interval);
    }
    #region Node controller methods for the GanttSheet
    /// <include file='CGanttDoc.xml' path='//doc/members/member[@name="M:ILOG.Views.Gantt.Windows.Forms.GanttChart.GetRowHeight(ILOG.Views.Gantt.Data.IActivity)"]/*'/>
    public int GetRowHeight(IActivity activity) {
      // This region makes the chart usable as the row controller of its sheet: each method
      // forwards to the table, sometimes under a different name.
      return GanttTable.GetRowHeight(activity);
    }

    /// <include file='CGanttDoc.xml' path='//doc/members/member[@name="M:ILOG.Views.Gantt.Windows.Forms.GanttChart.SetRowHeight(ILOG.Views.Gantt.Data.IActivity,System.Int32)"]/*'/>
    public void SetRowHeight(IActivity activity, int height) {
      GanttTable.SetRowHeight(activity, height);
    }

    /// <include file='CGanttDoc.xml' path='//doc/members/member[@name="M:ILOG.Views.Gantt.Windows.Forms.GanttChart.IsExpanded(ILOG.Views.Gantt.Data.IActivity)"]/*'/>
    public bool IsExpanded(IActivity activity) {
      // The name differs from the table's: IsExpanded maps to IsRowExpanded.
      return GanttTable.IsRowExpanded(activity);
    }

    /// <include file='CGanttDoc.xml' path='//doc/members/member[@name="M:ILOG.Views.Gantt.Windows.Forms.GanttChart.Expand(ILOG.Views.Gantt.Data.IActivity)"]/*'/>
    public void Expand(IActivity activity) {
      // Maps to ExpandRow; CollapseRow below is its counterpart.
      GanttTable.ExpandRow(activity);
    }

    /// <include file='CGanttDoc.xml' path='//doc/members/member[@name="M:ILOG.Views.Gantt.Windows.Forms.GanttChart.Collapse(ILOG.Views.Gantt.Data.IActivity)"]/*'/>
    public void Collapse(IActivity activity) {
      GanttTable.CollapseRow(activity);
    }

    /// <include file='CGanttDoc.xml' path='//doc/members/member[@name="M:ILOG.Views.Gantt.Windows.Forms.GanttChart.IsRowVisible(ILOG.Views.Gantt.Data.IActivity)"]/*'/>
    public bool IsRowVisible(IActivity activity) {
      return GanttTable.IsRowVisible(activity);
    }

    /// <include file='CGanttDoc.xml' path='//doc/members/member[@name="M:ILOG.Views.Gantt.Windows.Forms.GanttChart.ExpandAll(ILOG.Views.Gantt.Data.IActivity)"]/*'/>
    public void ExpandAll(IActivity activity) {
      // Forwards unchanged to ExpandAll; the table decides how far down the tree it reaches.
      GanttTable.ExpandAll(activity);
    }

    /// <include file='CGanttDoc.xml' path='//doc/members/member[@name="M:ILOG.Views.Gantt.Windows.Forms.GanttChart.CollapseAll(ILOG.Views.Gantt.Data.IActivity)"]/*'/>
    public void CollapseAll(IActivity activity) {
      GanttTable.CollapseAll(activity);
    }

    /// <include file='CGanttDoc.xml' path='//doc/members/member[@name="M:ILOG.Views.Gantt.Windows.Forms.GanttChart.IndentActivity(ILOG.Views.Gantt.Data.IActivity)"]/*'/>
    public void IndentActivity(IActivity activity) {
      // Maps to the table's IndentNode, so indent rules such as needing a previous sibling are the
      // table's.
      GanttTable.IndentNode(activity);
    }

    /// <include file='CGanttDoc.xml' path='//doc/members/member[@name="M:ILOG.Views.Gantt.Windows.Forms.GanttChart.OutdentActivity(ILOG.Views.Gantt.Data.IActivity)"]/*'/>
    public void OutdentActivity(IActivity activity) {
      // Maps to OutdentNode on the table.
      GanttTable.OutdentNode(activity);
    }

    /// <include file='CGanttDoc.xml' path='//doc/members/member[@name="M:ILOG.Views.Gantt.Windows.Forms.GanttChart.MoveActivityUp(ILOG.Views.Gantt.Data.IActivity)"]/*'/>
    public void MoveActivityUp(IActivity activity) {
      // Maps to MoveUp; MoveActivityDown maps to MoveDown.
      GanttTable.MoveUp(activity);
    }

    /// <include file='CGanttDoc.xml' path='//doc/members/member[@name="M:ILOG.Views.Gantt.Windows.Forms.GanttChart.MoveActivityDown(ILOG.Views.Gantt.Data.IActivity)"]/*'/>
    public void MoveActivityDown(IActivity activity) {
      GanttTable.MoveDown(activity);
    }
    #endregion
  }

}
