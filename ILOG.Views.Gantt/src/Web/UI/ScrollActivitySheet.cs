/*
 * Exposes a Windows Forms scroll activity sheet as an ASP.NET server control. The constraint-link
 * properties and events keep no state here; they forward straight to the inner control handed to
 * the base constructor. To render the image map, it walks the visible rows from the first visible
 * one until a row starts below the time area. Each activity that overlaps the visible time
 * interval and has tooltip text gets one tooltip area over its bar, clipped to the time area.
 */
namespace ILOG.Views.Gantt.Web.UI {
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Web.UI;
  using System.Windows.Forms;
  using ILOG.Views.Gantt.Windows.Forms;
  using ILOG.Views.Internal;

  /// <include file='Doc/Gantt/Doc_Web.xml' path='Web/ScrollActivitySheet/Overview/*'/>
  [ToolboxData("<{0}:ScrollActivitySheet runat=server></{0}:ScrollActivitySheet>")]
  [LicenseProvider(typeof(ILOGWinFormsLicenseProvider))]
  [Designer("ILOG.Views.Gantt.Web.UI.Design.ScrollActivitySheetDesigner")]
  public class ScrollActivitySheet : ScrollGanttSheet {
    /// <include file='Doc/Gantt/Doc_Web.xml' path='Web/ScrollActivitySheet/ctor/*'/>
    public ScrollActivitySheet() : base(new ILOG.Views.Gantt.Windows.Forms.ScrollActivitySheet(false)) {
    }

    /// <summary>
    /// Hides the base property with the concrete inner type so the forwarding members below need no
    /// casts. The cast matches the object this class's constructor passes to the base.
    /// </summary>
    internal new ILOG.Views.Gantt.Windows.Forms.ScrollActivitySheet InnerControl {
      get {
        return (ILOG.Views.Gantt.Windows.Forms.ScrollActivitySheet) base.InnerControl;
      }
    }

    /// <include file='Doc/Gantt/Doc_Web.xml' path='Web/ScrollActivitySheet/ConstraintsOwnerDraw/*'/>
    [DefaultValue(false), Category("Behavior")]
    [Description("Indicates if the user will handle the painting of constraint links.")]
    [ViewStateProperty]
    public bool ConstraintsOwnerDraw {
      get { return InnerControl.ConstraintsOwnerDraw; }
      set { InnerControl.ConstraintsOwnerDraw = value; }
    }

    /// <include file='Doc/Gantt/Doc_Web.xml' path='Web/ScrollActivitySheet/DrawConstraintLink/*'/>
    [Category("Behavior")]
    [Description("Occurs when the activity sheet draws constraint links in owner draw mode.")]
    public event DrawConstraintLinkEventHandler DrawConstraintLink {
      // Subscriptions are stored on the inner control, which raises the event; this wrapper keeps
      // no handler list of its own.
      add {
        InnerControl.DrawConstraintLink += value;
      }
      remove {
        InnerControl.DrawConstraintLink -= value;
      }
    }

    /// <include file='Doc/Gantt/Doc_Web.xml' path='Web/ScrollActivitySheet/HitTestConstraintLink/*'/>
    [Category("Behavior")]
    [Description("Occurs when the activity sheet does hit testing on constraint links in owner draw mode.")]
    public event HitTestConstraintLinkEventHandler HitTestConstraintLink {
      add {
        InnerControl.HitTestConstraintLink += value;
      }
      remove {
        InnerControl.HitTestConstraintLink -= value;
      }
    }

    /// <include file='Doc/Gantt/Doc_Web.xml' path='Web/ScrollActivitySheet/ConstraintLinkStyle/*'/>
    [DefaultValue(ILOG.Views.Gantt.Windows.Forms.ConstraintLinkStyle.Direct), Category("Appearance")]
    [Description("The style of constraint links between activities.")]
    [ViewStateProperty]
    public ILOG.Views.Gantt.Windows.Forms.ConstraintLinkStyle ConstraintLinkStyle {
      get { return InnerControl.ConstraintLinkStyle; }
      set { InnerControl.ConstraintLinkStyle = value; }
    }

    /// <include file='Doc/Gantt/Doc_Web.xml' path='Web/ScrollActivitySheet/ConstraintsColor/*'/>
    [Category("Colors"), AmbientValue(typeof(Color), "")]
    [Description("The color of constraint links.")]
    [ViewStateProperty]
    public Color ConstraintsColor {
      get { return InnerControl.ConstraintsColor; }
      set { InnerControl.ConstraintsColor = value; }
    }

    /// <summary>
    /// The designer finds this method through the ShouldSerialize naming convention. It defers to
    /// the inner control's own property descriptor, so the color is persisted exactly when the
    /// inner control would persist it.
    /// </summary>
    private bool ShouldSerializeConstraintsColor() {
      PropertyDescriptor pd = TypeDescriptor.GetProperties(InnerControl) ["ConstraintsColor"];
      return pd.ShouldSerializeValue(InnerControl);
    }

    /// <include file='Doc/Gantt/Doc_Web.xml' path='Web/ScrollActivitySheet/RenderImageMapAreas/*'/>
    protected override void RenderImageMapAreas(HtmlTextWriter writer) {
      int rowCount = InnerControl.GanttSheet.RowCount;
      Rectangle clip = InnerControl.GanttSheet.TimeRectangle;

      // Rows above the first visible row are scrolled out of view and are skipped.
      for(int row = InnerControl.GanttSheet.FirstVisibleRow; row < rowCount;
        row++) {

        Rectangle bounds = InnerControl.GanttSheet.GetRowBounds(row);
        // Rows are laid out downward, so once a row starts below the time area no later row can be
        // seen. A row whose top equals clip.Bottom still passes this test, but its intersection
        // with the clip is empty, so it is dropped further down.
        if (bounds.Y > clip.Bottom)
          break;

        ILOG.Views.Gantt.Data.IActivity activity = 
          InnerControl.GanttSheet.GetActivityAt(row);

        // Activities wholly outside the visible time interval get no area.
        if (activity.TimeInterval.Overlaps(VisibleTimeInterval)) {
          string tip = InnerControl.GanttSheet.GetActivityToolTip(activity);
          if (tip.Length != 0) {
            RectangleF activityBounds =
              InnerControl.GanttSheet.GetActivityBarBounds(activity);

            // Ceiling rounds each value up separately: a bar at (10.2, 5.5) sized 30.1 by 12
            // becomes (11, 6) sized 31 by 12. Intersect then trims it to the time area and leaves
            // an empty rectangle when the two do not meet.
            Rectangle rect = Rectangle.Ceiling(activityBounds);
            rect.Intersect(clip);

            if ((rect.Width != 0) && (rect.Height != 0)) {
              // Bar bounds are in the Gantt sheet's coordinates; adding the sheet's Top moves the
              // area down to where the sheet sits in the rendered control.
              rect.Y += InnerControl.GanttSheet.Top;
              AddToolTipMapArea(writer, rect, tip, null);
            }
          }
        }
      }
    }
  } // ScrollActivitySheet
}
