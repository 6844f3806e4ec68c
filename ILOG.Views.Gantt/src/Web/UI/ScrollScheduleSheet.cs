/*
 * Exposes a Windows Forms scroll schedule sheet as an ASP.NET server control. The constructor
 * subscribes to three layout events of the inner control, and each handler re-raises its event to
 * the page's subscribers with this control as sender. Dispose removes the same three handlers
 * before the base cleanup. The page's handlers live in private delegate fields behind custom event
 * accessors, so they are reached only through that relay. The tooltip image map treats each
 * visible row as one resource. It emits areas for every reservation of that resource, either per
 * tooltip-enabled style or per whole bar.
 */
namespace ILOG.Views.Gantt.Web.UI {
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Collections;
  using System.Web.UI;
  using System.Windows.Forms;
  using ILOG.Views.Gantt.Windows.Forms;
  using ILOG.Views.Internal;

  /// <include file='Doc/Gantt/Doc_Web.xml' path='Web/ScrollScheduleSheet/Overview/*'/>
  [ToolboxData("<{0}:ScrollScheduleSheet runat=server></{0}:ScrollScheduleSheet>")]
  [LicenseProvider(typeof(ILOGWinFormsLicenseProvider))]
  [Designer("ILOG.Views.Gantt.Web.UI.Design.ScrollScheduleSheetDesigner")]
  public class ScrollScheduleSheet : ScrollGanttSheet {
    /// <include file='Doc/Gantt/Doc_Web.xml' path='Web/ScrollScheduleSheet/ctor/*'/>
    public ScrollScheduleSheet() : base(new ILOG.Views.Gantt.Windows.Forms.ScrollScheduleSheet(false)) {
      // The relays are subscribed at construction, so inner layout queries reach page handlers as
      // soon as the inner control raises them.
      InnerControl.RowLayoutStyle +=
        new RowLayoutStyleEventHandler(InnerControl_RowLayoutStyle);
      InnerControl.QueryReservationZOrder +=
        new QueryReservationZOrderEventHandler(InnerControl_QueryReservationZOrder);
      InnerControl.LayoutReservations +=
        new LayoutReservationsEventHandler(InnerControl_LayoutReservations);
    }

    internal new ILOG.Views.Gantt.Windows.Forms.ScrollScheduleSheet InnerControl {
      get {
        return (ILOG.Views.Gantt.Windows.Forms.ScrollScheduleSheet) base.InnerControl;
      }
    }


    /// <include file='Doc/Gantt/Doc_Web.xml' path='TimeScale/Dispose/*'/>
    public override void Dispose() {
      // A fresh delegate removes the earlier one because delegate equality compares target and
      // method.
      InnerControl.RowLayoutStyle -=
        new RowLayoutStyleEventHandler(InnerControl_RowLayoutStyle);
      InnerControl.QueryReservationZOrder -=
        new QueryReservationZOrderEventHandler(InnerControl_QueryReservationZOrder);
      InnerControl.LayoutReservations -=
        new LayoutReservationsEventHandler(InnerControl_LayoutReservations);
      base.Dispose();
    }

    /// <summary>
    /// Relays the inner control's query with this web control as sender. The same args object is
    /// passed on, so values a page handler sets on it are visible to the inner control.
    /// </summary>
    private void InnerControl_RowLayoutStyle(
      object sender,
      RowLayoutStyleEventArgs e) {

      // With no page subscribers the delegate field is null and nothing is raised.
      if (rowLayoutStyle != null)
        rowLayoutStyle(this, e);
    }

    private void InnerControl_QueryReservationZOrder(
      object sender,
      QueryReservationZOrderEventArgs e) {

      if (queryReservationZOrder != null)
        queryReservationZOrder(this, e);
    }

    private void InnerControl_LayoutReservations(
      object sender,
      LayoutReservationsEventArgs args) {
      if (layoutReservations != null)
        layoutReservations(this, args);
    }

    /// <include file='Doc/Gantt/Doc_Web.xml' path='Web/ScrollScheduleSheet/ActivityLayoutStyle/*'/>
    [DefaultValue(ActivityLayoutStyle.Pretty)]
    [Category("Appearance")]
    [Description("The style of layout for activities in a schedule sheet row.")]
    [ViewStateProperty]
    public ActivityLayoutStyle ActivityLayoutStyle {
      get { return InnerControl.ActivityLayoutStyle; }
      set { InnerControl.ActivityLayoutStyle = value; }
    }

    /// <summary>
    /// Holds the page's handlers; the inner control only sees the relay method subscribed in the
    /// constructor.
    /// </summary>
    private RowLayoutStyleEventHandler rowLayoutStyle;
    /// <include file='Doc/Gantt/Doc_Web.xml' path='Web/ScrollScheduleSheetBar/RowLayoutStyle/*'/>
    [Category("Appearance")]
    [Description("Event fired to query the layout style that will be used to layout the reservation of a specified resource.")]
    public event RowLayoutStyleEventHandler RowLayoutStyle {
      add { rowLayoutStyle += value; }
      remove { rowLayoutStyle -= value; }
    }

    private QueryReservationZOrderEventHandler queryReservationZOrder;
    /// <include file='Doc/Gantt/Doc_Web.xml' path='Web/ScrollScheduleSheet/QueryReservationZOrder/*'/>
    [Category("Appearance")]
    [Description("Event fired to query the z-order of a reservation in a row.")]
    public event QueryReservationZOrderEventHandler QueryReservationZOrder {
      add { queryReservationZOrder += value; }
      remove { queryReservationZOrder -= value; }
    }

    private LayoutReservationsEventHandler layoutReservations;
    /// <include file='Doc/Gantt/Doc_Web.xml' path='Web/ScrollScheduleSheet/LayoutReservations/*'/>
    [Category("Appearance")]
    [Description("Event fired to layout reservations in a row.")]
    public event LayoutReservationsEventHandler LayoutReservations {
      add { layoutReservations += value; }
      remove { layoutReservations -= value; }
    }

    /// <include file='Doc/Gantt/Doc_Web.xml' path='Web/ScrollScheduleSheet/RenderImageMapAreas/*'/>
    protected override void RenderImageMapAreas(HtmlTextWriter writer) {
      int rowCount = InnerControl.GanttSheet.RowCount;
      Rectangle clip = InnerControl.GanttSheet.TimeRectangle;

      for(int row = InnerControl.GanttSheet.FirstVisibleRow; row < rowCount;
        row++) {

        Rectangle bounds =
          InnerControl.GanttSheet.GetRowBounds(row);

        if (bounds.Y > clip.Bottom)
          break;

        // Rows map to resources here, not to single reservations, so one row can yield several
        // areas.
        ILOG.Views.Gantt.Data.IResource resource =
          InnerControl.GanttSheet.GetResourceAt(row);

        // Reservations are not filtered by time interval; bars outside the time area drop out
        // through the empty-intersection test below.
        foreach (ILOG.Views.Gantt.Data.IReservation reservation in
          resource.Reservations) {

          ILOG.Views.Gantt.Data.IActivity activity =
            reservation.Activity;

          if (EnableStyleToolTips) {
            // A Graphics is created and disposed for each reservation, since style bounds are
            // measured with it.
            using (Graphics g = InnerControl.CreateGraphics()) {
              ActivityBarStyleCollection styles =
                InnerControl.GanttSheet.InternalGetActivityBarStyles(reservation);
              ArrayList al = new ArrayList(styles);
              // Later styles go first so their areas take precedence where they overlap earlier
              // ones.
              al.Reverse();
              foreach (ActivityBarStyle style in al) {
                if (style.ShowToolTip) {
                  // The bar's own top is the vertical origin here, rather than the row top used by
                  // the reservation sheet. The cast below drops any fraction, so 24.7 becomes 24.
                  RectangleF activityBounds =
                    InnerControl.GanttSheet.GetActivityBarBounds(reservation);

                  RectangleF barBounds =
                    style.GetBarAndSymbolBounds(g,
                    reservation,
                    InnerControl.GanttSheet,
                    (int)activityBounds.Y);

                  Rectangle rect = Rectangle.Ceiling(barBounds);
                  rect.Intersect(clip);

                  if ((rect.Width != 0) && (rect.Height != 0)) {
                    string tip =
                      InnerControl.GanttSheet.GetStyleToolTip(reservation, style);
                    if (tip.Length != 0) {
                      rect.Y += InnerControl.GanttSheet.Top;
                      AddToolTipMapArea(writer, rect, tip, null);
                    }
                  }
                }
              }
            }
          }
          else {
            // Without style tooltips, one area covers the bar and shows the activity's tooltip.
            RectangleF activityBounds =
              InnerControl.GanttSheet.GetActivityBarBounds(reservation);

            Rectangle rect = Rectangle.Ceiling(activityBounds);
            rect.Intersect(clip);

            if ((rect.Width != 0) && (rect.Height != 0)) {
              string tip = InnerControl.GanttSheet.GetActivityToolTip(activity);
              if (tip.Length != 0) {
                rect.Y += InnerControl.GanttSheet.Top;
                AddToolTipMapArea(writer, rect, tip, null);
              }
            }
          }
        }
      }
    }

  } // ScrollScheduleSheet
}
