/*
 * Wraps a Windows Forms reservation sheet as a server control in which each row shows exactly one
 * reservation. Row lookups and bar geometry are forwarded to that inner sheet. At render time it
 * writes image-map areas that carry tooltips. It walks rows from the first visible one until a row
 * starts below the time area. For each row's reservation it adds either one area per
 * tooltip-enabled bar style, or a single area for the activity bar, clipped to the time area.
 */
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Web.UI;
namespace ILOG.Views.Gantt.Web.UI
{
	[ToolboxData("<{0}:ReservationSheet runat=server></{0}:ReservationSheet>")]
	[Designer("ILOG.Views.Gantt.Web.UI.Design.ReservationSheetDesigner")]
	[LicenseProvider(typeof(ILOGWinFormsLicenseProvider))]
	public class ReservationSheet : GanttSheet
	{
		/// <summary>
		/// The inner control built here is the same object the InnerControl property casts back to,
		/// so that cast holds for every instance of this class.
		/// </summary>
		public ReservationSheet()
			: base(new global::ILOG.Views.Gantt.Windows.Forms.ReservationSheet(false))
		{
		}
		internal global::ILOG.Views.Gantt.Windows.Forms.ReservationSheet InnerControl
		{
			get
			{
				return (global::ILOG.Views.Gantt.Windows.Forms.ReservationSheet)base.InnerControl;
			}
		}
		public int GetRowIndex(global::ILOG.Views.Gantt.Data.IReservation reservation)
		{
			return InnerControl.GetRowIndex(reservation);
		}
		public global::ILOG.Views.Gantt.Data.IReservation GetReservationAt(int rowIndex)
		{
			return InnerControl.GetReservationAt(rowIndex);
		}
		public RectangleF GetActivityBounds(global::ILOG.Views.Gantt.Data.IReservation reservation)
		{
			return InnerControl.GetActivityBounds(reservation);
		}
		public RectangleF GetActivityBarBounds(global::ILOG.Views.Gantt.Data.IReservation reservation)
		{
			return InnerControl.GetActivityBarBounds(reservation);
		}
		protected override void RenderImageMapAreas(HtmlTextWriter writer)
		{
			int rowCount = RowCount;
			Rectangle area = this.TimeRectangle;
			// Rows above the view are skipped by starting at FirstVisibleRow. The break below
			// relies on rows being laid out downward, so the first row whose top lies under the
			// time area ends the walk.
			for (int rowIndex = FirstVisibleRow; rowIndex < rowCount; ++rowIndex)
			{
				Rectangle rowBounds = this.GetRowBounds(rowIndex);
				if (rowBounds.Y > area.Bottom)
					break;

				global::ILOG.Views.Gantt.Data.IReservation reservation = this.GetReservationAt(rowIndex);
				global::ILOG.Views.Gantt.Data.IActivity activity = reservation.Activity;

				if (EnableStyleToolTips)
				{
					// One Graphics object is created and disposed per row; it is used only to
					// measure the bar and symbol bounds of each style.
					using (Graphics g = InnerControl.CreateGraphics())
					{
						global::ILOG.Views.Gantt.Windows.Forms.ActivityBarStyleCollection styles = InnerControl.InternalGetActivityBarStyles(reservation);

						// Where image-map areas overlap, a browser uses the first one listed.
						// After the reversal below, the last style in the collection is therefore
						// the one whose tooltip shows.
						ArrayList bars = new ArrayList(styles);
						bars.Reverse(); // first topmost
						foreach (global::ILOG.Views.Gantt.Windows.Forms.ActivityBarStyle barStyle in bars)
						{
							if (barStyle.ShowToolTip)
							{
								// The row's own top edge is what each style measures its bar and
								// symbol against.
								RectangleF bounds = barStyle.GetBarAndSymbolBounds(
									g, reservation, InnerControl, rowBounds.Y);
								// Ceiling rounds each float value up, e.g. X 10.2 and Width 40.5
								// become 11 and 41. Intersect then clips to the time area and
								// leaves an empty rectangle when the two do not meet, which the
								// zero checks reject.
								Rectangle areaBounds = Rectangle.Ceiling(bounds);
								areaBounds.Intersect(area);
								if (areaBounds.Width != 0 && areaBounds.Height != 0)
								{
									string toolTip = InnerControl.GetStyleToolTip(reservation, barStyle);
									// A style with an empty tooltip text adds no area.
									if (toolTip.Length != 0)
										AddToolTipMapArea(writer, areaBounds, toolTip, null);
								}
							}
						}
					}
				}
				else
				{
					RectangleF bounds = GetActivityBarBounds(reservation);
					Rectangle areaBounds = Rectangle.Ceiling(bounds);
					areaBounds.Intersect(area);
					if (areaBounds.Width != 0 && areaBounds.Height != 0)
					{
						// Without style tooltips, the activity's tooltip covers just the activity
						// bar of the row.
						string toolTip = InnerControl.GetActivityToolTip(activity);
						if (toolTip.Length != 0)
							AddToolTipMapArea(writer, areaBounds, toolTip, null);
					}
				}
			}
		}
	}
}
