/*
 * Server table control whose rows are reservations; lookups and selection are delegated to a
 * Windows Forms reservation table. Reservations round-trip through string IDs. GetIDFromValue
 * joins the resource ID and the activity ID with a separator. GetValueFromID splits that text at
 * the separator and asks the Gantt model for the matching reservation.
 */
using System.ComponentModel;
using System.Web.UI;
using ILOG.Views.Gantt.Windows.Forms;
namespace ILOG.Views.Gantt.Web.UI
{
	[ToolboxData("<{0}:ReservationTable runat=server></{0}:ReservationTable>")]
	[LicenseProvider(typeof(ILOGWinFormsLicenseProvider))]
	public class ReservationTable : GanttTable, IReservationRowController
	{
		public ReservationTable()
			: base(new global::ILOG.Views.Gantt.Windows.Forms.ReservationTable(null,
				false))
		{
		}
		internal new global::ILOG.Views.Gantt.Windows.Forms.ReservationTable InnerControl
		{
			get
			{
				return (global::ILOG.Views.Gantt.Windows.Forms.ReservationTable)base.InnerControl;
			}
		}
		public global::ILOG.Views.Gantt.Data.IReservation GetReservationAt(int rowIndex)
		{
			return InnerControl.GetReservationAt(rowIndex);
		}
		public global::ILOG.Views.Gantt.Data.IReservation[] GetSelectedReservations()
		{
			return InnerControl.GetSelectedReservations();
		}
		public global::ILOG.Views.Gantt.Data.IReservation GetCurrentReservation()
		{
			return InnerControl.GetCurrentReservation();
		}
		protected override string GetIDFromValue(object o)
		{
			global::ILOG.Views.Gantt.Data.IReservation reservation =
				o as global::ILOG.Views.Gantt.Data.IReservation;

			// Anything that is not a reservation, including null, maps to a null ID.
			if (reservation == null)
				return null;

			// E.g. resource "R1" and activity "A7" give "R1_&_A7".
			return reservation.Resource.ID + reservationSeparator + reservation.Activity.ID;
		}

		protected override object GetValueFromID(string id)
		{
			if (GanttModel == null)
				return null;

			// The split uses the first occurrence of the separator, so text before it is taken as
			// the resource ID and the rest as the activity ID. An ID without the separator yields
			// null.
			int index = id.IndexOf(reservationSeparator);
			if (index == -1)
				return null;
			string resourceID = id.Substring(0, index);
			string activityID = id.Substring(index + reservationSeparator.Length);

			// The lookup takes the activity ID first, then the resource ID.
			return GanttModel.FindReservation(activityID, resourceID);
		}
		private static readonly string reservationSeparator = "_&_";
	}
}
