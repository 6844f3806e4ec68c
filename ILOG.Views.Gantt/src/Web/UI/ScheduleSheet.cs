/*
 * Server-side schedule sheet in which each row is a resource showing all of its reservations; it
 * wraps a Windows Forms schedule sheet. Like the schedule chart, it forwards three layout events
 * from the inner sheet to its own subscribers and unsubscribes in Dispose. Row lookups and bar
 * geometry are delegated to the inner sheet. Rendering adds tooltip image-map areas per
 * reservation, either one per tooltip-enabled bar style or one for the activity bar. These areas
 * are clipped to the time area and kept in sheet coordinates.
 */
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Web.UI;
using ILOG.Views.Gantt.Windows.Forms;
using ILOG.Views.Internal;
namespace ILOG.Views.Gantt.Web.UI
{
	[ToolboxData("<{0}:ScheduleSheet runat=server></{0}:ScheduleSheet>")]
	[LicenseProvider(typeof(ILOGWinFormsLicenseProvider))]
	[Designer("ILOG.Views.Gantt.Web.UI.Design.ScheduleSheetDesigner")]
	public class ScheduleSheet : GanttSheet
	{
		public ScheduleSheet()
			: base(new global::ILOG.Views.Gantt.Windows.Forms.ScheduleSheet(false))
		{
			// The handlers registered here are removed in Dispose with equal delegates, so after
			// disposal the inner sheet no longer calls into this object.
			InnerControl.RowLayoutStyle +=
				new RowLayoutStyleEventHandler(InnerControl_RowLayoutStyle);
			InnerControl.QueryReservationZOrder +=
				new QueryReservationZOrderEventHandler(InnerControl_QueryReservationZOrder);
			InnerControl.LayoutReservations += new LayoutReservationsEventHandler(InnerControl_LayoutReservations);
		}

		internal new global::ILOG.Views.Gantt.Windows.Forms.ScheduleSheet InnerControl
		{
			get
			{
				return (global::ILOG.Views.Gantt.Windows.Forms.ScheduleSheet)base.InnerControl;
			}
		}

		public override void Dispose()
		{
			InnerControl.RowLayoutStyle -=
				new RowLayoutStyleEventHandler(InnerControl_RowLayoutStyle);
			InnerControl.QueryReservationZOrder -=
				new QueryReservationZOrderEventHandler(InnerControl_QueryReservationZOrder);
			InnerControl.LayoutReservations -= new LayoutReservationsEventHandler(InnerControl_LayoutReservations);

			base.Dispose();
		}
		private void InnerControl_RowLayoutStyle(object sender, RowLayoutStyleEventArgs e)
		{
			// The sender becomes this control, while subscribers receive the same args object, so
			// anything they set on it stays visible to the inner sheet.
			if (fOnRowLayoutStyle != null)
				fOnRowLayoutStyle(this, e);
		}
		private void InnerControl_QueryReservationZOrder(object sender,
			QueryReservationZOrderEventArgs e)
		{
			if (fOnQueryReservationZOrder != null)
				fOnQueryReservationZOrder(this, e);
		}
		private void InnerControl_LayoutReservations(object sender,
			LayoutReservationsEventArgs args)
		{
			if (fOnLayoutReservations != null)
				fOnLayoutReservations(this, args);
		}

		public int GetRowIndex(global::ILOG.Views.Gantt.Data.IResource resource)
		{
			return InnerControl.GetRowIndex(resource);
		}

		public global::ILOG.Views.Gantt.Data.IResource GetResourceAt(int rowIndex)
		{
			return InnerControl.GetResourceAt(rowIndex);
		}
		[ViewStateProperty]
		[Category("Appearance")]
		[DefaultValue(ActivityLayoutStyle.Pretty)]
		[Description(
			"The style of layout for activities in a schedule sheet row.")]
		public ActivityLayoutStyle ActivityLayoutStyle
		{
			get
			{
				return InnerControl.ActivityLayoutStyle;
			}
			set
			{
				InnerControl.ActivityLayoutStyle = value;
			}
		}
		[Category("Appearance")]
		[Description(
			"Event fired to query the layout style that will be used to layout the reservation of a specified resource.")]
		public event RowLayoutStyleEventHandler RowLayoutStyle
		{
			// Each accessor runs under a lock on this instance, so concurrent subscription changes
			// to the backing field are serialized.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				fOnRowLayoutStyle += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				fOnRowLayoutStyle -= value;
			}
		}
		[Category("Appearance")]
		[Description(
			"Event fired to query the z-order of a reservation in a row.")]
		public event QueryReservationZOrderEventHandler QueryReservationZOrder
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				fOnQueryReservationZOrder += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				fOnQueryReservationZOrder -= value;
			}
		}
		[Category("Appearance")]
		[Description(
			"Event fired to layout reservations in a row.")]
		public event LayoutReservationsEventHandler LayoutReservations
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				fOnLayoutReservations += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				fOnLayoutReservations -= value;
			}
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
			// Starts at the first visible row and stops at the first row whose top lies below the
			// time area, relying on rows being ordered downward.
			for (int rowIndex = FirstVisibleRow; rowIndex < rowCount; ++rowIndex)
			{
				Rectangle rowBounds = this.GetRowBounds(rowIndex);
				if (rowBounds.Y > area.Bottom)
					break;

				global::ILOG.Views.Gantt.Data.IResource resource =
					this.GetResourceAt(rowIndex);

				// Each reservation of the row's resource is handled on its own, so several
				// reservations sharing a row each get areas.
				foreach (global::ILOG.Views.Gantt.Data.IReservation reservation
					in resource.Reservations)
				{
					global::ILOG.Views.Gantt.Data.IActivity activity = reservation.Activity;

					if (EnableStyleToolTips)
					{
						// A new Graphics object is created and disposed for every reservation; it
						// is used only to measure style bounds.
						using (Graphics g = InnerControl.CreateGraphics())
						{
							global::ILOG.Views.Gantt.Windows.Forms.ActivityBarStyleCollection styles =
								InnerControl.InternalGetActivityBarStyles(reservation);
							// Reversing puts the last style of the collection first. Browsers use
							// the first listed area where areas overlap, so that style's tooltip
							// wins.
							ArrayList bars = new ArrayList(styles);
							bars.Reverse(); // first topmost
							foreach (ActivityBarStyle barStyle in bars)
							{
								if (barStyle.ShowToolTip)
								{
									// The style measures from the bar's top, truncated to an int;
									// e.g. Y 12.7 is passed as 12.
									RectangleF bounds = this.GetActivityBarBounds(reservation);
									bounds = barStyle.GetBarAndSymbolBounds(
										g, reservation, InnerControl, (int)bounds.Y);
									// Ceiling rounds each value up, e.g. (3.1, 4.0, 20.5, 8.2)
									// becomes (4, 4, 21, 9). Intersect yields an empty rectangle
									// when the bar lies outside the time area, and the zero checks
									// skip it.
									Rectangle areaBounds = Rectangle.Ceiling(bounds);
									areaBounds.Intersect(area);
									if (areaBounds.Width != 0 && areaBounds.Height != 0)
									{
										string toolTip = InnerControl.GetStyleToolTip(reservation, barStyle);
										// An empty tooltip text adds no area.
										if (toolTip.Length != 0)
											AddToolTipMapArea(writer, areaBounds, toolTip, null);
									}
								}
							}
						}
					}
					else
					{
						RectangleF bounds = this.GetActivityBarBounds(reservation);
						Rectangle areaBounds = Rectangle.Ceiling(bounds);
						areaBounds.Intersect(area);
						if (areaBounds.Width != 0 && areaBounds.Height != 0)
						{
							// Without style tooltips, one area per reservation carries the
							// activity's tooltip over its bar.
							string toolTip = InnerControl.GetActivityToolTip(activity);
							if (toolTip.Length != 0)
								AddToolTipMapArea(writer, areaBounds, toolTip, null);
						}
					}
				}
			}
		}

		/// <summary>
		/// Backing delegates for the three events; each is null while nobody subscribes.
		/// </summary>
		private RowLayoutStyleEventHandler fOnRowLayoutStyle;
		private QueryReservationZOrderEventHandler fOnQueryReservationZOrder;
		private LayoutReservationsEventHandler fOnLayoutReservations;
	}
}
