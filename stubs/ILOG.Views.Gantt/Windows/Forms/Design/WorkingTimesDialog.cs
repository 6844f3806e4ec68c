// Stand-in for the ILOG Gantt design-time WorkingTimesDialog (missing from the partial source
// of ILOG.Views.Gantt), written from its caller CalendarDesigner ("Edit Working Time" verb): a
// plain form hosting a WorkingTimesEditor on a copy of the calendar, with OK and Cancel; after
// OK, ApplyCalendarModification copies the edited working times into the calendar.
using System;
using System.Windows.Forms;

namespace ILOG.Views.Gantt.Windows.Forms.Design
{
    public class WorkingTimesDialog : Form
    {
        private WorkingTimesEditor _editor;
        private WorkCalendar _calendar;
        private WorkCalendar _copy;

        public WorkingTimesDialog()
        {
            Text = "Working Times";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new System.Drawing.Size(560, 360);

            _editor = new WorkingTimesEditor();
            _editor.Dock = DockStyle.Fill;

            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;

            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 36;
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);

            Controls.Add(_editor);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// The calendar to edit; the dialog edits a copy of it.
        /// </summary>
        public WorkCalendar Calendar
        {
            get { return _calendar; }
            set
            {
                _calendar = value;
                _copy = value != null ? (WorkCalendar)value.Clone() : null;
                _editor.Calendar = _copy;
            }
        }

        public void ApplyCalendarModification()
        {
            if (_calendar != null && _copy != null)
            {
                _editor.Calendar = null;
                _calendar.CopyFrom(_copy);
                _editor.Calendar = _copy;
            }
        }
    }
}
