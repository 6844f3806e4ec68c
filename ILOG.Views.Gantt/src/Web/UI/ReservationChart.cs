namespace ILOG.Views.Gantt.Web.UI
{
	using System;
	using System.ComponentModel;
	using System.Web.UI;
	
	using System.Drawing;
	using ILOG.Views.Internal;
	using ILOG.Views.Gantt.Data;
	using ILOG.Views.Gantt.Windows.Forms;
	
	/// <summary>Displays reservations in a tabular format with a Gantt sheet in a separate part of the control.</summary>
	[ 
		LicenseProvider(typeof(ILOGWinFormsLicenseProvider)),
		ToolboxData("<{0}:ReservationChart runat=server></{0}:ReservationChart>")
		
	]
	public class ReservationChart : HierarchyChart, IReservationRowController
	{
		/// <summary>Creates an empty reservation chart control.</summary>
		public ReservationChart()
			: base(new ILOG.Views.Gantt.Windows.Forms.ReservationChart(false))
		{}

		internal ILOG.Views.Gantt.Windows.Forms.ReservationChart InnerControl
		{
			get { return (ILOG.Views.Gantt.Windows.Forms.ReservationChart) base.InnerControl; }
		}

		/// <summary>Returns the reservation displayed at the specified row.</summary>
		/// <param name="rowIndex">Row index of reservation to return.</param>
		/// <returns>The reservation at row rowindex, or <TT>null</TT> if rowIndex does not correspond to a reservation.</returns>
		public IReservation GetReservationAt(int rowIndex)
		{
			return InnerControl.GetReservationAt(rowIndex);
		}

		/// <summary>Returns an array of the reservations currently selected.</summary>
		/// <returns>An array of the selected reservation.</returns>
		public IReservation[] GetSelectedReservations()
		{
			return InnerControl.GetSelectedReservations();
		}
																
		/// <summary>Returns the current reservation that has the input focus.</summary>
		public IReservation GetCurrentReservation() 
		{
			return InnerControl.GetCurrentReservation();
		}

		/// <summary>Returns the height of the specified reservation.</summary>
		/// <param name="reservation">Reservation for which to get the row height.</param>
		/// <returns>Height in pixels of <i>reservation</i>.</returns>
		public int GetRowHeight(IReservation reservation)
		{
			return InnerControl.GetRowHeight(reservation);
		}
		
		/// <summary>Sets the height of the specified reservation.</summary>
		/// <param name="reservation">Reservation for which to set the row height.</param>
		/// <param name="height">Height in pixels of <i>reservation</i>.</param>
		public void SetRowHeight(IReservation reservation, int height)
		{
			InnerControl.SetRowHeight(reservation, height);
		}
		
		/// <summary>Returns whether a reservation is expanded.</summary>
		/// <param name="reservation">Reservation to test.</param>
		/// <returns><TT>true</TT> if <i>reservation</i> is expanded, <TT>false</TT> otherwise.</returns>
		public bool IsExpanded(IReservation reservation)
		{
			return InnerControl.GanttTable.IsRowExpanded(reservation);
		}

		/// <summary>Expands a reservation.</summary>
		/// <param name="reservation">Reservation to expand.</param>
		public void Expand(IReservation reservation)
		{
			InnerControl.GanttTable.ExpandRow(reservation);
		}

		/// <summary>Collapses a reservation.</summary>
		/// <param name="reservation">Reservation to collapse.</param>
		public void Collapse(IReservation reservation)
		{
			InnerControl.GanttTable.CollapseRow(reservation);
		}
		
		/// <summary>Returns whether a reservation is visible according to its expanded parents.</summary>
		/// <param name="reservation">Reservation to test.</param>
		/// <returns><TT>true</TT> if <i>reservation</i> is visible, <TT>false</TT> otherwise.</returns>
		public bool IsRowVisible(IReservation reservation)
		{
			return InnerControl.GanttTable.IsRowVisible(reservation);
		}

		/// <summary>Expands a reservation and all its descendants.</summary>
		/// <param name="reservation">Reservation to expand.</param>	
		public void ExpandAll(IReservation reservation)
		{
			InnerControl.GanttTable.ExpandAll(reservation);
		}

		/// <summary>Collapses a reservation and all its descendants.</summary>
		/// <param name="reservation">Reservation to collapse.</param>
		public void CollapseAll(IReservation reservation)
		{
			InnerControl.GanttTable.CollapseAll(reservation);
		}
		
		// Ids of reservation props are made up of the res ID, a separater, and the act ID
		static readonly string reservationSeparator = "_&_";   // must be long enough
		
		/// <summary>Returns the ID of the specified object.</summary>
		/// <param name="o">An object displayed in the control.</param>
		/// <returns>The ID of <i>o</i>.</returns>
		/// <remarks><P>When <i>o</i> is a reservation, its ID is the resource ID plus a separator
		/// plus the activity ID.  Chart implementers can define their own IDs for reservation
		/// props by overriding this method.</P></remarks>
		protected override string GetIDFromValue(object o)
		{
			IReservation reservation = o as IReservation;
			if (reservation==null) {
				return null;
			}
			// For resource "R1" and activity "A7" the ID is "R1_&_A7". The reservation's Resource
			// and Activity are read without a null check.
			return reservation.Resource.ID + reservationSeparator + reservation.Activity.ID;
		}

		/// <summary>Returns the object that has the specified ID.</summary>
		/// <param name="id">ID of the object to search.</param>
		/// <returns>The object that has the ID <i>id</i>.</returns>
		protected override object GetValueFromID(string id)
		{
			if (GanttModel==null) {
				return null;
			}
			// The ID is split at the first separator, so a resource ID must not contain it, while
			// an activity ID may. For example, "R1_&_A_&_B" gives resource "R1" and activity
			// "A_&_B". An ID without the separator yields null.
			int sepAt = id.IndexOf(reservationSeparator);
			if (sepAt == -1) {
				return null;
			}
			string resourceId = id.Substring(0, sepAt);
			string activityId = id.Substring(sepAt + reservationSeparator.Length);
			// FindReservation takes the activity ID first and the resource ID second.
			return GanttModel.FindReservation(activityId, resourceId);
		}

		/// <summary>Write the image map elements.</summary>
		/// <param name="writer">The HtmlTextWriter that should output the rendering.</param>
		/// <remarks>This method is overridden from the ImageMapChart class to 
		/// provide the behavior for constructing the image map for Gantt Charts.</remarks>
		protected override void RenderImageMapAreas(HtmlTextWriter writer)
		{
			base.RenderImageMapAreas(writer);

			int rowCount         = RowCount;
			Rectangle timeRect   = InnerControl.GanttSheet.TimeRectangle;
			for (int i = InnerControl.GanttSheet.FirstVisibleRow; i < rowCount; i++)   {

				Rectangle rowRect = InnerControl.GanttSheet.GetRowBounds(i);

				if (rowRect.Y > timeRect.Bottom) {
					// There is no need to go any further.
					return;
				}

				// Each row here is a reservation. Its activity supplies the tooltip text when
				// style tooltips are off.
				IReservation res = InnerControl.GanttSheet.GetReservationAt(i);

				IActivity act = res.Activity;

				// Get tip text to show.
				if (EnableStyleToolTips) {
					using (Graphics gr = InnerControl.CreateGraphics()) {
						// Bar styles are chosen per reservation, not per activity, so two rows of
						// one activity can differ.
						ActivityBarStyleCollection styles = InnerControl.GanttSheet.InternalGetActivityBarStyles(res);
						System.Collections.ArrayList sr = new System.Collections.ArrayList(styles);
						sr.Reverse();
						foreach (ActivityBarStyle style in sr) {
							if (style.ShowToolTip) {
								RectangleF barRect = style.GetBarAndSymbolBounds(gr, res, InnerControl.GanttSheet, rowRect.Y);
								Rectangle mapRect = Rectangle.Ceiling(barRect);
								mapRect.Intersect(timeRect);
								// If the intersection is empty, do not add the rectangle.
								if (mapRect.Width == 0 || mapRect.Height == 0)
									continue;								
								string tipText = InnerControl.GanttSheet.GetStyleToolTip(res, style);
								if (tipText.Length != 0) {
									mapRect.X += InnerControl.ScrollGanttSheet.Left;
									mapRect.Y += InnerControl.GanttSheet.Top;
									base.AddToolTipMapArea(writer, mapRect, tipText, null);
								}
							}
						}
					}
				} else {
					// The area bounds come from the reservation's bar, and the tooltip text comes
					// from its activity.
					RectangleF actRect = InnerControl.GanttSheet.GetActivityBarBounds(res);
					// Make sure this thing is on the client area.
					Rectangle mapRect = Rectangle.Ceiling(actRect);
					mapRect.Intersect(timeRect);
					// If the intersection is empty, do not add the rectangle.
					if (mapRect.Width == 0 || mapRect.Height == 0) {
						continue;
					}
					string tipText = InnerControl.GanttSheet.GetActivityToolTip(act);
					if (tipText.Length != 0) {
						mapRect.X += InnerControl.ScrollGanttSheet.Left;
						mapRect.Y += InnerControl.GanttSheet.Top;
						base.AddToolTipMapArea(writer, mapRect, tipText, null);
					}
				}
			}
		}

		/// <summary>Moves the specified reservation to the position of the row above.</summary>
		/// <param name="reservation">The reservation to move up.</param>
		public void MoveReservationUp(IReservation reservation)
		{
			InnerControl.MoveReservationUp(reservation);
		}

		/// <summary>Moves the specified reservation to the position of the row below.</summary>
		/// <param name="reservation">The reservation to move down.</param>
		public void MoveResourceDown(IReservation reservation)
		{
			InnerControl.MoveReservationDown(reservation);
		}
	}
}
