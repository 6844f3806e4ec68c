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
    public class ScrollReservationSheet : ScrollGanttSheet
    {
        /// <summary>
        /// Initializes a new instance of the ScrollReservationSheet class.
        /// </summary>
        public ScrollReservationSheet()
            : this(true)
        {
        }

        /// <summary>
        /// Passing false skips the license check; the public constructor passes true.
        /// </summary>
        internal ScrollReservationSheet(bool checkLicense)
            : base(checkLicense)
        {
        }

        /// <summary>
        /// The cast holds because CreateGanttSheet always builds a ReservationSheet.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), ReadOnly(true)]
        public new ReservationSheet GanttSheet { get { return (ReservationSheet)base.GanttSheet; } }

        /// <summary>
        /// Creates the inner sheet with false, so the license is checked once by this wrapper, not
        /// again by the sheet.
        /// </summary>
        protected override GanttSheet CreateGanttSheet()
        {
            return new ReservationSheet(false);
        }

        [Category("Data")]
        [Description("The row controller of the reservation sheet.")]
        [DefaultValue((string)null)]
        public new IResourceRowController RowController
        {
            get
            {
                return (IResourceRowController)base.RowController;
            }
            set
            {
                base.RowController = value;
            }
        }
    }
}
