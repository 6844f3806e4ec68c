/*
 * Declares presentation types for the Gantt controls: bar fill, layout, size and symbol styles,
 * link and time-scale options, and the delegates for drawing, hit-testing and editing events. The
 * row-controller interfaces build on IRowController. IGanttRowController adds a replaceable
 * GanttModel with changing and changed events. Three specialized controllers each map a row index,
 * the selection and the current row to an activity, resource or reservation.
 */
namespace ILOG.Views.Gantt.Windows.Forms {
    [System.Serializable]
    public enum ActivityBarFillStyle {
        Hatch,
        HorizontalGradient,
        VerticalGradient,
        VerticalReliefGradient
    }

    /// <summary>
    /// OneItemPerLine is another name for Simple (0).
    /// </summary>
    public enum ActivityLayoutStyle {
        Simple,
        OneItemPerLine = Simple,
        Cascade,
        Pretty
    }

    /// <summary>
    /// The editor type is named by string, so the component model resolves it by name at design
    /// time.
    /// </summary>
    [System.ComponentModel.EditorAttribute("ILOG.Views.Gantt.Windows.Forms.BarSizeEditor", typeof(System.Drawing.Design.UITypeEditor))]
    internal enum BarSize {
        None,
        Normal,
        HalfUp,
        HalfDown,
        HalfCenter,
        ThirdUp,
        ThirdDown,
        ThirdCenter
    }

    [System.ComponentModel.EditorAttribute("ILOG.Views.Gantt.Windows.Forms.BarSymbolShapeEditor", typeof(System.Drawing.Design.UITypeEditor))]
    public enum BarSymbolShape {
        None,
        UpPentagon,
        DownPentagon,
        Circle,
        Diamond,
        UpTriangle,
        DownTriangle,
        RightTriangle,
        LeftTriangle,
        Square,
        SmallSquare,
        DownArrow,
        UpArrow,
        CircleUpArrow,
        FilledCircleUpArrow,
        CircleDownArrow,
        FilledCircleDownArrow,
        SmallUpPentagon,
        SmallDownPentagon,
        VerticalBar,
        Star,
        CircleUpTriangle,
        FilledCircleUpTriangle,
        CircleDownTriangle,
        FilledCircleDownTriangle,
        CircleDiamond,
        FilledCircleDiamond
    }

    public delegate void BeforeCreateConstraintEventHandler(object sender, BeforeCreateConstraintEventArgs e);

    public delegate void BeforeEditActivityEventHandler(object sender, BeforeEditActivityEventArgs e);

    public delegate void BeforeMoveReservationEventHandler(object sender, BeforeMoveReservationEventArgs e);

    public enum CalendarBarFillStyle {
        Hatch,
        Solid
    }

    [System.ComponentModel.EditorAttribute("ILOG.Views.Gantt.Windows.Forms.Design.ConstraintLinkStyleEditor", typeof(System.Drawing.Design.UITypeEditor))]
    public enum ConstraintLinkStyle {
        None,
        Direct,
        Horizontal
    }

    public delegate void CreateActivityEventHandler(object sender, CreateActivityEventArgs e);

    public delegate void DrawBarStyleEventHandler(object sender, DrawBarStyleEventArgs e);

    public delegate void DrawConstraintLinkEventHandler(object sender, DrawConstraintLinkEventArgs e);

    public delegate void DrawGanttSheetRowEventHandler(object sender, DrawGanttSheetRowEventArgs e);

    public delegate void DrawTimeScaleRowEventHandler(object sender, DrawTimeScaleRowEventArgs e);

    public delegate void HitTestBarStyleEventHandler(object sender, HitTestBarStyleEventArgs e);

    public delegate void HitTestConstraintLinkEventHandler(object sender, HitTestConstraintLinkEventArgs e);

    /// <summary>
    /// Resolves rows to activities: one row by index, all selected rows, or the current row.
    /// </summary>
    public interface IActivityRowController : IGanttRowController, ILOG.Views.Windows.Forms.IRowController {
        ILOG.Views.Gantt.Data.IActivity GetActivityAt(int rowIndex);

        ILOG.Views.Gantt.Data.IActivity[] GetSelectedActivities();

        ILOG.Views.Gantt.Data.IActivity GetCurrentActivity();
    }

    /// <summary>
    /// Base of the typed controllers; GanttModel can be replaced, with events raised on either side
    /// of the change.
    /// </summary>
    public interface IGanttRowController : ILOG.Views.Windows.Forms.IRowController {
        event System.EventHandler GanttModelChanging;

        event System.EventHandler GanttModelChanged;

        ILOG.Views.Gantt.Data.IGanttModel GanttModel {
            get;
            set;

        }
    }

    /// <summary>
    /// Reservation counterpart of IActivityRowController.
    /// </summary>
    public interface IReservationRowController : IGanttRowController, ILOG.Views.Windows.Forms.IRowController {
        ILOG.Views.Gantt.Data.IReservation GetReservationAt(int rowIndex);

        ILOG.Views.Gantt.Data.IReservation[] GetSelectedReservations();

        ILOG.Views.Gantt.Data.IReservation GetCurrentReservation();
    }

    /// <summary>
    /// Resource counterpart of IActivityRowController.
    /// </summary>
    public interface IResourceRowController : IGanttRowController, ILOG.Views.Windows.Forms.IRowController {
        ILOG.Views.Gantt.Data.IResource GetResourceAt(int rowIndex);

        ILOG.Views.Gantt.Data.IResource[] GetSelectedResources();

        ILOG.Views.Gantt.Data.IResource GetCurrentResource();
    }

    public delegate void LayoutReservationsEventHandler(object sender, LayoutReservationsEventArgs e);

    public delegate void QueryActivityEditableEventHandler(object sender, QueryActivityEditableEventArgs e);

    public delegate void QueryReservationZOrderEventHandler(object sender, QueryReservationZOrderEventArgs e);

    public delegate void RowLayoutStyleEventHandler(object sender, RowLayoutStyleEventArgs e);

    /// <summary>
    /// Internal choice between selecting a date period, a day of the week, or nothing.
    /// </summary>
    internal enum SelectionType {
        Period,
        DayOfWeek,
        None
    }

    [System.Serializable]
    public enum TimeScaleRowPolicy {
        Manual,
        OneRow,
        TwoRows,
        ThreeRows
    }
}
