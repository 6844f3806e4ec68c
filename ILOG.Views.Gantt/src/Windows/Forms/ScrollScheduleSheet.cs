using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ILOG.Views.Gantt.Windows.Forms {
  /// <summary>
  /// A scrollable gantt sheet displaying a schedule sheet.
  /// </summary>
  [LicenseProvider(typeof(ILOGWinFormsLicenseProvider))]
  public class ScrollScheduleSheet : ScrollGanttSheet {

    /// <summary>
    /// The public constructor checks the license; the internal one lets a container that already
    /// checked skip it.
    /// </summary>
    public ScrollScheduleSheet()
      : this(true) {
    }

    internal ScrollScheduleSheet(bool checkLicense)
      : base(checkLicense) {
    }

    #region Properties

    /// <summary>
    /// Return the schedule sheet associated with this component.
    /// </summary>
    [Browsable(false),
     DesignerSerializationVisibility(
      DesignerSerializationVisibility.Hidden),
     ReadOnly(true)]
    public ScheduleSheet GanttSheet {
      get {
        // Safe only because CreateGanttSheet always builds a ScheduleSheet. A subclass that
        // returns another sheet type breaks this cast.
        return (ScheduleSheet)base.GanttSheet;
      }
    }

    // refine
    protected override GanttSheet CreateGanttSheet() {
      // false skips the license check on the inner sheet, since this control already did its own.
      return new ScheduleSheet(false);
    }

    /// <summary>
    /// <para>
    /// Indicates the style of layout for activities in a
    /// ScheduleSheet.
    /// </para>
    /// </summary>
    [BrowsableAttribute(true)]
    [CategoryAttribute("Appearance")]
    [DefaultValueAttribute(ActivityLayoutStyle.Pretty)]
    [DescriptionAttribute(
       "The style of layout for activities in a schedule sheet row.")]
    [LocalizableAttribute(true)]
    public ActivityLayoutStyle ActivityLayoutStyle {
      get {
        // Nothing is stored here. Reads and writes go straight to the inner sheet, so its value
        // and its change event are the only source.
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

      // Handlers are attached to the inner sheet, so the sender they receive is that sheet and not
      // this control.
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
      // Same forwarding as the other events: the handler lives on the inner sheet.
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
      // Handlers can set Cancel on BeforeMoveReservationEventArgs to refuse the drop of a
      // reservation.
      add { GanttSheet.BeforeMoveReservation += value; }
      remove { GanttSheet.BeforeMoveReservation -= value; }
    }

    /// <summary>
    /// A flag indicating whether a reservation may be moved by
    /// interactively moving it between Resources.
    /// </summary>
    [CategoryAttribute("Behavior")]
    [DefaultValueAttribute(true)]
    [DescriptionAttribute(
       "Indicates whether reservations can have their resource changed using "
     + "the mouse pointer.")]
    public bool CanMoveReservation {

      get {
        // The default true declared above has to match the inner sheet's own default, or the
        // designer serializes the wrong state.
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

    /// <summary>
    /// The cursor of the schedule sheet moving a reservation.
    /// </summary>
    [CategoryAttribute("Behavior")]
    [BrowsableAttribute(true)]
    [DescriptionAttribute(
       "The Cursor used when changing the resource of a reservation.")]
    public Cursor MoveReservationCursor {

      get {
        return GanttSheet.MoveReservationCursor;
      }
      set { GanttSheet.MoveReservationCursor = value; }
    }

    // Internal method to support resetting the MoveReservationCursor
    // property from a design.
    private void ResetMoveReservationCursor() {
      // Found by the designer by name convention (Reset plus property name), so renaming the
      // property needs this method renamed too.
      GanttSheet.ResetMoveReservationCursor();
    }

    // INTERNAL
    private bool ShouldSerializeMoveReservationCursor() {
      // Found by the designer by name convention: it decides whether the cursor is written to the
      // designer code.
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

    /// <summary>
    /// A flag indicating whether the reservation is copied on a new
    /// resource when using the mouse.
    /// </summary>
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

    /// <summary>
    /// The cursor of the schedule sheet copying a reservation.
    /// </summary>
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
      // Found by the designer by name convention, like ResetMoveReservationCursor.
      GanttSheet.ResetCopyReservationCursor();
    }

    // INTERNAL
    private bool ShouldSerializeCopyReservationCursor() {
      // Found by the designer by name convention, like ShouldSerializeMoveReservationCursor.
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

    #region ResourceTable specific properties

    /// <summary>
    /// The row controller.
    /// Modifying this property is equivalent to invoking 
    /// <pre>
    /// GanttTable.RowController = value;
    /// </pre> 
    /// </summary>
    [CategoryAttribute("Data")]
    [DescriptionAttribute("The row controller of the schedule sheet.")]
    [DefaultValueAttribute(null)]
    new public IResourceRowController RowController {
      get {
        // The cast throws if a controller was set on the base that is not an
        // IResourceRowController.
        return (IResourceRowController)base.RowController;
      }
      set {
        // The setter takes only IResourceRowController, but the base property it writes to accepts
        // a wider type.
        base.RowController = value;
      }
    }
    #endregion

    #endregion
  }
}
