using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ILOG.Views.Gantt.Windows.Forms
{
  /// <summary>
  /// A hierarchy chart combining a resource table with a schedule sheet.
  /// </summary>
  [LicenseProvider(typeof(ILOGWinFormsLicenseProvider))]
  public class ScheduleChart : HierarchyChart,
                               IResourceRowController {

    /// <summary>
    /// The public constructor checks the license; the internal one skips it for embedding.
    /// </summary>
    public ScheduleChart() : this(true) {
    }

    internal ScheduleChart(bool checkLicense)
      : base(checkLicense) {
    }

    #region Properties

    #region Base class refinements

    /// <summary>
    /// Return the resource table part of this schedule chart.
    /// </summary>
    [Browsable(false),
     DesignerSerializationVisibility(
      DesignerSerializationVisibility.Hidden),
     ReadOnly(true)]
    new public ResourceTable GanttTable {
      get {
        // Holds only because CreateGanttTable always builds a ResourceTable.
        return (ResourceTable)base.GanttTable;
      }
    }

    // refine
    protected override GanttTable CreateGanttTable() {
      // A null model with false skips the license check again for the inner table, since the chart
      // already checked.
      return new ResourceTable(null,false);
    }

    /// <summary>
    /// Return the schedule sheet associated with this component.
    /// </summary>
    [Browsable(false),
     DesignerSerializationVisibility(
      DesignerSerializationVisibility.Hidden),
     ReadOnly(true)]
    new public ScheduleSheet GanttSheet {
      get {
        // Relies on CreateScrollGanttSheet building a ScrollScheduleSheet, whose inner sheet is a
        // ScheduleSheet.
        return (ScheduleSheet)base.GanttSheet;
      }
    }

    /// <remarks>
    /// This property is dynamically forwarded to the corresponding
    /// <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet"/>.
    /// </remarks>
    [CategoryAttribute("Appearance")]
    [BrowsableAttribute(true)]
    [DefaultValueAttribute(ActivityLayoutStyle.Pretty)]
    [DescriptionAttribute(
       "The style of layout for activities in a schedule sheet row.")]
    [LocalizableAttribute(true)]
    public ActivityLayoutStyle ActivityLayoutStyle {
      get {
        // Forwarded with nothing stored here, so the chart and its sheet can never disagree.
        return GanttSheet.ActivityLayoutStyle;
      }
      set { GanttSheet.ActivityLayoutStyle = value; }
    }

    /// <summary>
    /// Occurs when the ActivityLayoutStyle property has been changed.
    /// </summary>
    [CategoryAttribute("Property Changed")]
    [DescriptionAttribute(
       "Occurs when the ActivityLayoutStyle property is changed on "
     + "the control.")]
    public event EventHandler ActivityLayoutStyleChanged {

      // The handler is attached to the inner sheet, so the sender is the sheet.
      add { GanttSheet.ActivityLayoutStyleChanged += value; }
      remove { GanttSheet.ActivityLayoutStyleChanged -= value; }
    }

    /// <summary>
    /// Event sent to compute the layout style of a specified row.
    /// </summary>
    [CategoryAttribute("Appearance")]
    [DescriptionAttribute(
"Event fired to query the layout style that will be used to layout "
+ "the reservation of a specified resource.")]
    public event RowLayoutStyleEventHandler RowLayoutStyle {
      add { GanttSheet.RowLayoutStyle += value; }
      remove { GanttSheet.RowLayoutStyle -= value; }
    }

    /// <summary>
    /// Event sent to get the z-order in a row of a reservation.
    /// </summary>
    [CategoryAttribute("Appearance")]
    [DescriptionAttribute(
       "Event fired to query the z-order of a reservation in a row.")]
    public event QueryReservationZOrderEventHandler QueryReservationZOrder {
      add { GanttSheet.QueryReservationZOrder += value; }
      remove { GanttSheet.QueryReservationZOrder -= value; }
    }

    /// <summary>
    /// Event sent to layout the reservations in a row.
    /// </summary>
    [CategoryAttribute("Appearance")]
    [DescriptionAttribute("Event fired to layout reservations in a row.")]
    public event LayoutReservationsEventHandler
      LayoutReservations {
      add { GanttSheet.LayoutReservations += value; }
      remove { GanttSheet.LayoutReservations -= value; }
    }

    /// <summary>
    /// Event fired before a reservation is moved to a different
    /// Resource by using the mouse.
    /// </summary>
    [CategoryAttribute("Behavior")]
    [DescriptionAttribute(
       "Event fired before a reservation is moved to another resource "
     + "using the mouse pointer.")]
    public event BeforeMoveReservationEventHandler BeforeMoveReservation {
      // Handlers set Cancel on the event args to refuse a move or copy made with the mouse.
      add { GanttSheet.BeforeMoveReservation += value; }
      remove { GanttSheet.BeforeMoveReservation -= value; }
    }

    /// <remarks>
    /// This property is dynamically forwarded to the corresponding
    /// <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet"/>.
    /// </remarks>
    [CategoryAttribute("Behavior")]
    [DescriptionAttribute(
       "Indicates whether reservations can have their resource changed using "
     + "the mouse pointer.")]
    [DefaultValueAttribute(true)]
    public bool CanMoveReservation {

      get {
        return GanttSheet.CanMoveReservation;
      }
      set { GanttSheet.CanMoveReservation = value; }
    }

    /// <summary>
    /// Occurs when the CanMoveReservation property has been changed.
    /// </summary>
    [CategoryAttribute("Property Changed")]
    [DescriptionAttribute(
       "Occurs when the CanMoveReservation property is changed on the "
     + "control.")]
    public event EventHandler CanMoveReservationChanged {

      add { GanttSheet.CanMoveReservationChanged += value; }
      remove { GanttSheet.CanMoveReservationChanged -= value; }
    }

    /// <remarks>
    /// This property is dynamically forwarded to the corresponding
    /// <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet"/>.
    /// </remarks>
    [CategoryAttribute("Behavior")]
    [DescriptionAttribute(
       "The Cursor used when changing the resource of a reservation.")]
    [BrowsableAttribute(true)]
    public Cursor MoveReservationCursor {

      get {
        return GanttSheet.MoveReservationCursor;
      }
      set { GanttSheet.MoveReservationCursor = value; }
    }

    // Internal method to support resetting the MoveReservationCursor
    // property from a design.
    private void ResetMoveReservationCursor() {
      GanttSheet.ResetMoveReservationCursor();
    }

    // INTERNAL
    private bool ShouldSerializeMoveReservationCursor() {
      // Found by the designer by name convention; it must stay private with this exact name.
      return GanttSheet.ShouldSerializeMoveReservationCursor();
    }

    /// <summary>
    /// Occurs when the MoveReservationCursor property has been changed.
    /// </summary>
    [CategoryAttribute("Property Changed")]
    [DescriptionAttribute(
       "Occurs when the MoveReservationCursor property is changed on the "
     + "control.")]
    public event EventHandler MoveReservationCursorChanged {

      add { GanttSheet.MoveReservationCursorChanged += value; }
      remove { GanttSheet.MoveReservationCursorChanged -= value; }
    }

    /// <remarks>
    /// This property is dynamically forwarded to the corresponding
    /// <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet"/>.
    /// </remarks>
    [CategoryAttribute("Behavior")]
    [DefaultValueAttribute(true)]
    [DescriptionAttribute(
       "Indicates whether reservations can be copied to other resources "
     + "using the mouse.")]
    public bool CanCopyReservation {

      get {
        return GanttSheet.CanCopyReservation;
      }
      set { GanttSheet.CanCopyReservation = value; }
    }

    /// <summary>
    /// Occurs when the CanCopyReservation property has been changed.
    /// </summary>
    [CategoryAttribute("Property Changed")]
    [DescriptionAttribute(
       "Occurs when the CanCopyReservation property is changed on the control.")]
    public event EventHandler CanCopyReservationChanged {

      add { GanttSheet.CanCopyReservationChanged += value; }
      remove { GanttSheet.CanCopyReservationChanged -= value; }
    }

    /// <remarks>
    /// This property is dynamically forwarded to the corresponding
    /// <see cref="ILOG.Views.Gantt.Windows.Forms.GanttSheet"/>.
    /// </remarks>
    [CategoryAttribute("Behavior")]
    [BrowsableAttribute(true)]
    [DescriptionAttribute(
       "The Cursor used when copying a reservation.")]
    public Cursor CopyReservationCursor {

      get {
        return GanttSheet.CopyReservationCursor;
      }
      set { GanttSheet.CopyReservationCursor = value; }
    }

    // Internal method to support resetting the CopyReservationCursor
    // property from a design.
    private void ResetCopyReservationCursor() {
      GanttSheet.ResetCopyReservationCursor();
    }

    // INTERNAL
    private bool ShouldSerializeCopyReservationCursor() {
      // Found by the designer by name convention, like the move cursor's method.
      return GanttSheet.ShouldSerializeCopyReservationCursor();
    }

    /// <summary>
    /// Occurs when the CopyReservationCursor property has been changed.
    /// </summary>
    [CategoryAttribute("Property Changed")]
    [DescriptionAttribute(
       "Occurs when the CopyReservationCursor property is changed on the control.")]
    public event EventHandler CopyReservationCursorChanged {

      add { GanttSheet.CopyReservationCursorChanged += value; }
      remove { GanttSheet.CopyReservationCursorChanged -= value; }
    }
    #endregion

    #endregion

    // refine
    protected override ScrollGanttSheet CreateScrollGanttSheet() {
      // false skips the license check for the inner scroll sheet.
      return new ScrollScheduleSheet(false);
    }

    #region Public methods

    /// <summary>
    /// Return the resource displayed in the specified row.
    /// </summary>
    public ILOG.Views.Gantt.Data.IResource GetResourceAt(int rowIndex) {
      return GanttTable.GetResourceAt(rowIndex);
    }

    /// <summary>
    /// Return the selected resources.
    /// </summary>
    public ILOG.Views.Gantt.Data.IResource[] GetSelectedResources() {
      return GanttTable.GetSelectedResources();
    }

    /// <summary>
    /// Return the current resource of the resource table.
    /// </summary>
    public ILOG.Views.Gantt.Data.IResource GetCurrentResource() {
      return GanttTable.GetCurrentResource();
    }

    /// <summary>
    /// Add a new resource in the gantt model and
    /// its corresponding row in the resource table.
    /// If the resource table has a current row, the
    /// resource is inserted after the current row.
    /// Otherwise, a resource is created in the model and inserted
    /// at the beginning of the resource table.
    /// If an id or a name is specified, these properties are set
    /// accordingly on the new resource.
    /// If no name is specified to this method, a cell editor is setup
    /// on the new row to allow the user to enter a name for the new
    /// resource.
    /// This method can be used as a installed command by the user.
    /// </summary>
    ///<remarks>
    /// Whether this table has a row group installed or not, the row
    /// index of the created resource is returned.
    ///</remarks>
    public int NewResource(string id, string name) {
      // Returns -1 when the new row is not visible, as ResourceTable.NewResource does.
      return GanttTable.NewResource(id, name);
    }

    /// <summary>
    /// Return the height of the row corresponding to the specified resource.
    /// </summary>
    /// <param name="resource">the resource</param>
    /// <returns>the height of the corresponding row in this resource table.
    /// </returns>
    public int GetRowHeight(ILOG.Views.Gantt.Data.IResource resource) {
      return GanttTable.GetRowHeight(resource);
    }

    /// <summary>
    /// Set the height of the row corresponding to the specified resource.
    /// </summary>
    /// <param name="resource">the resource</param>
    /// <param name="height">the new height of the
    /// corresponding row in this resource table.</param>
    public void SetRowHeight(ILOG.Views.Gantt.Data.IResource resource,
      int height) {
      GanttTable.SetRowHeight(resource, height);
    }

    /// <summary>
    /// Indicates whether the specified resource is currently expanded.
    /// It is visible and its children are displayed.
    /// </summary>
    /// <param name="resource">The resource</param>
    /// <returns>true if the specified resource is expanded</returns>
    public bool IsExpanded(ILOG.Views.Gantt.Data.IResource resource) {
      return GanttTable.IsRowExpanded(resource);
    }

    /// <summary>
    /// Expand the children of the specified resource.
    /// Note that children are not recursively expanded.
    /// </summary>
    /// <param name="resource">The resource whose children will
    /// be displayed.</param>
    public void Expand(ILOG.Views.Gantt.Data.IResource resource) {
      GanttTable.ExpandRow(resource);
    }

    /// <summary>
    /// Collapse the children of the specified resource.
    /// Children of children are not affected.
    /// </summary>
    /// <param name="resource">The resource whose children
    /// will be collapsed.</param>
    public void Collapse(ILOG.Views.Gantt.Data.IResource resource) {
      GanttTable.CollapseRow(resource);
    }

    /// <summary>
    /// Returns true if the specified resource is visible.
    /// </summary>
    /// <param name="resource">The resource whose visibility is
    /// checked</param>
    /// <returns>true if the specified resource is visible</returns>
    public bool IsRowVisible(ILOG.Views.Gantt.Data.IResource resource) {
      return GanttTable.IsRowVisible(resource);
    }

    /// <summary>
    /// Expand recursively the children of the specified resource.
    /// </summary>
    /// <param name="resource">The resource whose children will
    /// be recursively expanded.</param>
    public void ExpandAll(ILOG.Views.Gantt.Data.IResource resource) {
      GanttTable.ExpandAll(resource);
    }

    /// <summary>
    /// Recursively collapse the children of the specified resource.
    /// The children are collapsed as well.
    /// </summary>
    /// <param name="resource">The resource whose children will
    /// be recursively collapsed.</param>
    public void CollapseAll(ILOG.Views.Gantt.Data.IResource resource) {
      GanttTable.CollapseAll(resource);
    }

    /// <summary>
    /// Move the specified resource one level deeper in the resource hierarchy.
    /// </summary>
    /// <param name="resource">The resource</param>
    public void IndentResource(ILOG.Views.Gantt.Data.IResource resource) {
      // Work on the table's rows; how indenting behaves with a row group is decided by the table,
      // not here.
      GanttTable.IndentNode(resource);
    }

    /// <summary>
    /// Move the specified resource one level upper in the resource hierarchy.
    /// </summary>
    /// <param name="resource">The resource</param>
    public void OutdentResource(ILOG.Views.Gantt.Data.IResource resource) {
      GanttTable.OutdentNode(resource);
    }
    /// <summary>
    /// Move up the specified resource in its resource collection.
    /// </summary>
    /// <param name="resource">The resource</param>
    public void MoveResourceUp(ILOG.Views.Gantt.Data.IResource resource) {
      GanttTable.MoveUp(resource);
    }

    /// <summary>
    /// Move down the specified resource in its resource collection.
    /// </summary>
    /// <param name="resource">The resource</param>
    public void MoveResourceDown(ILOG.Views.Gantt.Data.IResource resource) {
      GanttTable.MoveDown(resource);
    }
    #endregion
  }

  /// <summary>
  /// Passed to BeforeMoveReservation handlers. Cancel starts false, and the other values are fixed
  /// when the args are created.
  /// </summary>
  public class BeforeMoveReservationEventArgs : System.EventArgs {
    private ILOG.Views.Gantt.Data.IReservation _reservation;
    private ILOG.Views.Gantt.Data.IResource _toResource;
    private bool _cancel;
    /// <summary>
    /// True when the mouse action copies the reservation instead of moving it.
    /// </summary>
    private bool _copy;
    internal BeforeMoveReservationEventArgs(
      ILOG.Views.Gantt.Data.IReservation reservation,
      ILOG.Views.Gantt.Data.IResource resource,
      bool copy) {
      _reservation = reservation;
      _toResource = resource;
      _cancel = false;
      _copy = copy;
    }

    public ILOG.Views.Gantt.Data.IReservation Reservation {
      get {
        return _reservation;
      }
    }

    public ILOG.Views.Gantt.Data.IResource ToResource {
      get {
        return _toResource;
      }
    }

    public bool CopyReservation {
      get {
        return _copy;
      }
    }

    /// <summary>
    /// The only value a handler can write; setting it to true refuses the pending move or copy.
    /// </summary>
    public bool Cancel {
      get {
        return _cancel;
      }
      set {
        _cancel = value;
      }
    }
  }
}
