using ILOG.Views.Gantt.Data;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using ILOG.Views.Internal;
using ILOG.Views.Windows.Forms;
using ILOG.Views;
using ILOG.Views.Gantt;

namespace ILOG.Views.Gantt.Windows.Forms
{
    [LicenseProvider(typeof(ILOGWinFormsLicenseProvider))]
    public class ReservationChart : HierarchyChart, IReservationRowController, IGanttRowController, ILOG.Views.Windows.Forms.IRowController
    {
        /// <summary>
        /// Initializes a new instance of the ReservationChart class.
        /// </summary>
        public ReservationChart()
            : this(true)
        {
        }

        internal ReservationChart(bool checkLicense)
            : base(checkLicense)
        {
        }

        /// <summary>
        /// Valid only because CreateGanttTable always returns a ReservationTable; an override
        /// returning another type breaks this cast.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ReadOnly(true)]
        public new ReservationTable GanttTable { get { return (ReservationTable)base.GanttTable; } }

        /// <summary>
        /// Passes a null model and false, so the table has no data yet and skips its own license
        /// check.
        /// </summary>
        protected override GanttTable CreateGanttTable()
        {
            return new ILOG.Views.Gantt.Windows.Forms.ReservationTable((IGanttModel)null, false);
        }

        /// <summary>
        /// The cast relies on the sheet built inside ScrollReservationSheet being a
        /// ReservationSheet.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ReadOnly(true)]
        public new ReservationSheet GanttSheet { get { return (ReservationSheet)base.GanttSheet; } }

        /// <summary>
        /// Built with false so the chart's own license check is not repeated.
        /// </summary>
        protected override ScrollGanttSheet CreateScrollGanttSheet()
        {
            return new ILOG.Views.Gantt.Windows.Forms.ScrollReservationSheet(false);
        }

        public IReservation GetReservationAt(int rowIndex)
        {
            return this.GanttTable.GetReservationAt(rowIndex);
        }

        public IReservation[] GetSelectedReservations()
        {
            return this.GanttTable.GetSelectedReservations();
        }

        public IReservation GetCurrentReservation()
        {
            return this.GanttTable.GetCurrentReservation();
        }

        /// <summary>
        /// Reservations are cast to object so the table's row overloads keyed by row object are
        /// used.
        /// </summary>
        public int GetRowHeight(IReservation reservation)
        {
            return this.GanttTable.GetRowHeight((object)reservation);
        }

        public void SetRowHeight(IReservation reservation, int height)
        {
            this.GanttTable.SetRowHeight((object)reservation, height);
        }

        public bool IsRowVisible(IReservation reservation)
        {
            return this.GanttTable.IsRowVisible((object)reservation);
        }

        /// <summary>
        /// Row moves are delegated to the table; the sheet follows the table's row order.
        /// </summary>
        public void MoveReservationUp(IReservation reservation)
        {
            this.GanttTable.MoveUp(reservation);
        }

        public void MoveReservationDown(IReservation reservation)
        {
            this.GanttTable.MoveDown(reservation);
        }
    }
}
