/*
 * Exposes a Windows Forms scroll reservation sheet as an ASP.NET server control and renders its
 * tooltip image map. Each visible row holds one reservation. With style tooltips enabled, each bar
 * style marked for tooltips contributes its own area and text; otherwise the reservation's whole
 * bar gets its activity's tooltip. An area is emitted only when its clipped rectangle is non-empty
 * and its text is non-empty.
 */
namespace ILOG.Views.Gantt.Web.UI {
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Collections;
  using System.Web.UI;
  using System.Windows.Forms;
  using ILOG.Views.Gantt.Windows.Forms;

  /// <include file='Doc/Gantt/Doc_Web.xml' path='Web/ScrollReservationSheet/Overview/*'/>
  [ToolboxData("<{0}:ScrollReservationSheet runat=server></{0}:ScrollReservationSheet>")]
  [LicenseProvider(typeof(ILOGWinFormsLicenseProvider))]
  [Designer("ILOG.Views.Gantt.Web.UI.Design.ScrollReservationSheetDesigner")]
  public class ScrollReservationSheet : ScrollGanttSheet {
    /// <include file='Doc/Gantt/Doc_Web.xml' path='Web/ScrollReservationSheet/ctor/*'/>
    public ScrollReservationSheet() : base(new ILOG.Views.Gantt.Windows.Forms.ScrollReservationSheet(false)) {
    }

    internal new ILOG.Views.Gantt.Windows.Forms.ScrollReservationSheet InnerControl {
      get {
        return (ILOG.Views.Gantt.Windows.Forms.ScrollReservationSheet) base.InnerControl;
      }
    }

    /// <include file='Doc/Gantt/Doc_Web.xml' path='Web/ScrollReservationSheet/RenderImageMapAreas/*'/>
    protected override void RenderImageMapAreas(HtmlTextWriter writer) {
      int rowCount = InnerControl.GanttSheet.RowCount;
      Rectangle clip = InnerControl.GanttSheet.TimeRectangle;
      for (int row = InnerControl.GanttSheet.FirstVisibleRow; row < rowCount;
        row++) {

        Rectangle bounds = InnerControl.GanttSheet.GetRowBounds(row);
        // Same early stop as the activity sheet: the walk ends at the first row that starts below
        // the time area.
        if (bounds.Y > clip.Bottom)
          break;

        ILOG.Views.Gantt.Data.IReservation reservation =
          InnerControl.GanttSheet.GetReservationAt(row);
        ILOG.Views.Gantt.Data.IActivity activity = reservation.Activity;

        if (EnableStyleToolTips) {
          // Bar and symbol bounds are measured with a Graphics, so one is created for each row and
          // disposed when the block ends.
          using (Graphics g = InnerControl.CreateGraphics()) {
            ActivityBarStyleCollection styles =
              InnerControl.GanttSheet.InternalGetActivityBarStyles(reservation);
            ArrayList al = new ArrayList(styles);
            // Reversing puts later styles first in the map. Where areas overlap, browsers use the
            // first matching area, so the later style's tooltip takes precedence.
            al.Reverse();
            foreach (ActivityBarStyle style in al) {
              if (style.ShowToolTip) {
                // The row's top, bounds.Y, positions the style's bar vertically within that row.
                RectangleF barBounds = style.GetBarAndSymbolBounds(
                  g,
                  reservation,
                  InnerControl.GanttSheet,
                  bounds.Y);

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
          // Without style tooltips, one area covers the reservation's bar and is labeled with its
          // activity's tooltip.
          RectangleF resBounds =
            InnerControl.GanttSheet.GetActivityBarBounds(reservation);

          Rectangle rect = Rectangle.Ceiling(resBounds);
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
  } // ScrollReservationSheet
}
