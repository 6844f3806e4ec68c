/*
 * Server-side schedule chart that reaches a resource table and a schedule sheet through one
 * Windows Forms inner chart. The constructor subscribes to three layout events of that inner chart
 * and re-raises them to this control's subscribers, with this control as sender. Dispose removes
 * those subscriptions before base disposal. Resource lookups, row heights, expansion and hierarchy
 * edits are forwarded to the inner chart or its table. Rendering adds tooltip areas to the base
 * image map for each reservation, shifted from sheet coordinates into chart coordinates.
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
	[LicenseProvider(typeof(ILOGWinFormsLicenseProvider))]
	[ToolboxData("<{0}:ScheduleChart runat=server></{0}:ScheduleChart>")]
	public class ScheduleChart : HierarchyChart, IResourceRowController
	{
		public ScheduleChart()
			: base(new global::ILOG.Views.Gantt.Windows.Forms.ScheduleChart(false))
		{
			// These subscriptions make the inner chart hold a reference to this object until
			// Dispose removes them. The handlers only forward, so nothing happens while no one has
			// subscribed here.
			InnerControl.RowLayoutStyle +=
				new RowLayoutStyleEventHandler(InnerControl_RowLayoutStyle);
			InnerControl.QueryReservationZOrder +=
				new QueryReservationZOrderEventHandler(InnerControl_QueryReservationZOrder);
			InnerControl.LayoutReservations += new LayoutReservationsEventHandler(InnerControl_LayoutReservations);
		}

		internal new global::ILOG.Views.Gantt.Windows.Forms.ScheduleChart InnerControl
		{
			get
			{
				return (global::ILOG.Views.Gantt.Windows.Forms.ScheduleChart)base.InnerControl;
			}
		}

		public override void Dispose()
		{
			// Unsubscribing with a fresh delegate works because delegates with the same target and
			// method compare equal.
			InnerControl.RowLayoutStyle -=
				new RowLayoutStyleEventHandler(InnerControl_RowLayoutStyle);
			InnerControl.QueryReservationZOrder -=
				new QueryReservationZOrderEventHandler(InnerControl_QueryReservationZOrder);
			InnerControl.LayoutReservations -= new LayoutReservationsEventHandler(InnerControl_LayoutReservations);

			base.Dispose();
		}
		private void InnerControl_RowLayoutStyle(object sender, RowLayoutStyleEventArgs e)
		{
			// The args object is passed through unchanged, so any value a subscriber writes into
			// it is visible to the inner chart once this call returns.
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

		[Browsable(true)]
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
			// Synchronized accessors lock on this instance, so concurrent add and remove calls on
			// the backing delegate field cannot lose a subscription.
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

		public global::ILOG.Views.Gantt.Data.IResource GetResourceAt(int rowIndex)
		{
			return InnerControl.GetResourceAt(rowIndex);
		}
		public global::ILOG.Views.Gantt.Data.IResource[] GetSelectedResources()
		{
			return InnerControl.GetSelectedResources();
		}
		public global::ILOG.Views.Gantt.Data.IResource GetCurrentResource()
		{
			return InnerControl.GetCurrentResource();
		}
		public int GetRowHeight(global::ILOG.Views.Gantt.Data.IResource resource)
		{
			return InnerControl.GetRowHeight(resource);
		}
		public void SetRowHeight(global::ILOG.Views.Gantt.Data.IResource resource, int height)
		{
			InnerControl.SetRowHeight(resource, height);
		}
		public bool IsExpanded(global::ILOG.Views.Gantt.Data.IResource resource)
		{
			// Expansion state belongs to the inner chart's table; this control keeps none of its
			// own.
			return InnerControl.GanttTable.IsRowExpanded(resource);
		}
		public void Expand(global::ILOG.Views.Gantt.Data.IResource resource)
		{
			InnerControl.GanttTable.ExpandRow(resource);
		}
		public void Collapse(global::ILOG.Views.Gantt.Data.IResource resource)
		{
			InnerControl.GanttTable.CollapseRow(resource);
		}
		public bool IsRowVisible(global::ILOG.Views.Gantt.Data.IResource resource)
		{
			return InnerControl.GanttTable.IsRowVisible(resource);
		}
		public void ExpandAll(global::ILOG.Views.Gantt.Data.IResource resource)
		{
			InnerControl.GanttTable.ExpandAll(resource);
		}
		public void CollapseAll(global::ILOG.Views.Gantt.Data.IResource resource)
		{
			InnerControl.GanttTable.CollapseAll(resource);
		}

		public int NewResource(string id, string name)
		{
			// As in the resource table, a null name becomes an empty string before it is
			// forwarded.
			if (name == null)
				name = string.Empty;
			return InnerControl.NewResource(id, name);
		}

		protected override string GetIDFromValue(object o)
		{
			global::ILOG.Views.Gantt.Data.IResource resource =
				o as global::ILOG.Views.Gantt.Data.IResource;

			if (resource == null)
				return null;

			return resource.ID;
		}
		protected override object GetValueFromID(string id)
		{
			if (GanttModel == null)
				return null;

			return GanttModel.FindResource(id);
		}

		protected override void RenderImageMapAreas(HtmlTextWriter writer)
		{
			// Base areas are written first. A browser picks the first listed area where areas
			// overlap, so those areas take priority over the reservation areas added below.
			base.RenderImageMapAreas(writer);
			// Row count, time area, first visible row and row bounds all come from the embedded
			// sheet, so the loop works in sheet coordinates until the offset step.
			int rowCount = InnerControl.GanttSheet.RowCount;
			Rectangle area = InnerControl.GanttSheet.TimeRectangle;
			for (int rowIndex = InnerControl.GanttSheet.FirstVisibleRow;
				rowIndex < rowCount; ++rowIndex)
			{
				Rectangle rowBounds = InnerControl.GanttSheet.GetRowBounds(rowIndex);
				if (rowBounds.Y > area.Bottom)
					break;

				global::ILOG.Views.Gantt.Data.IResource resource =
					InnerControl.GanttSheet.GetResourceAt(rowIndex);

				// Here a row is a resource, and each of its reservations gets its own areas.
				foreach (global::ILOG.Views.Gantt.Data.IReservation reservation
					in resource.Reservations)
				{
					global::ILOG.Views.Gantt.Data.IActivity activity = reservation.Activity;

					if (EnableStyleToolTips)
					{
						// A Graphics object is created and disposed for each reservation, inside
						// the reservation loop.
						using (Graphics g = InnerControl.CreateGraphics())
						{
							global::ILOG.Views.Gantt.Windows.Forms.ActivityBarStyleCollection styles =
								InnerControl.GanttSheet.InternalGetActivityBarStyles(reservation);
							ArrayList bars = new ArrayList(styles);
							bars.Reverse(); // first topmost
							foreach (ActivityBarStyle barStyle in bars)
							{
								if (barStyle.ShowToolTip)
								{
									// The style measures against the bar's own top, truncated to
									// an int; e.g. a bar at Y 12.7 passes 12.
									RectangleF bounds = InnerControl.GanttSheet.GetActivityBarBounds(reservation);
									bounds = barStyle.GetBarAndSymbolBounds(
										g, reservation, InnerControl.GanttSheet, (int)bounds.Y);
									Rectangle areaBounds = Rectangle.Ceiling(bounds);
									areaBounds.Intersect(area);
									if (areaBounds.Width != 0 && areaBounds.Height != 0)
									{
										string toolTip =
											InnerControl.GanttSheet.GetStyleToolTip(reservation, barStyle);
										if (toolTip.Length != 0)
										{
											// Clipping is done in sheet coordinates; only after
											// that is the area shifted into chart coordinates by
											// the scrolled sheet's left edge and the sheet's top.
											// E.g. sheet point (10, 5) with Left 200 and Top 30
											// becomes (210, 35).
											areaBounds.X += InnerControl.ScrollGanttSheet.Left;
											areaBounds.Y += InnerControl.GanttSheet.Top;

											AddToolTipMapArea(writer, areaBounds, toolTip, null);
										}
									}
								}
							}
						}
					}
					else
					{
						RectangleF bounds = InnerControl.GanttSheet.GetActivityBarBounds(reservation);
						Rectangle areaBounds = Rectangle.Ceiling(bounds);
						areaBounds.Intersect(area);
						if (areaBounds.Width != 0 && areaBounds.Height != 0)
						{
							string toolTip = InnerControl.GanttSheet.GetActivityToolTip(activity);
							if (toolTip.Length != 0)
							{
								// The same shift applies to plain activity areas, again after
								// clipping and only once a tooltip is known to be non-empty.
								areaBounds.X += InnerControl.ScrollGanttSheet.Left;
								areaBounds.Y += InnerControl.GanttSheet.Top;

								AddToolTipMapArea(writer, areaBounds, toolTip, null);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Indent, outdent and move calls change the resource hierarchy through the inner chart;
		/// this control adds no checks around them.
		/// </summary>
		public void IndentResource(global::ILOG.Views.Gantt.Data.IResource resource)
		{
			InnerControl.IndentResource(resource);
		}
		public void OutdentResource(global::ILOG.Views.Gantt.Data.IResource resource)
		{
			InnerControl.OutdentResource(resource);
		}
		public void MoveResourceUp(global::ILOG.Views.Gantt.Data.IResource resource)
		{
			InnerControl.MoveResourceUp(resource);
		}
		public void MoveResourceDown(global::ILOG.Views.Gantt.Data.IResource resource)
		{
			InnerControl.MoveResourceDown(resource);
		}

		/// <summary>
		/// Backing delegates for the three public events; each stays null until someone subscribes.
		/// </summary>
		private RowLayoutStyleEventHandler fOnRowLayoutStyle;
		private QueryReservationZOrderEventHandler fOnQueryReservationZOrder;
		private LayoutReservationsEventHandler fOnLayoutReservations;
	}
}
