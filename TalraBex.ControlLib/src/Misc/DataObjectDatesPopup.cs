/*
 * Shows a borderless popup where the user picks new dates for an activity group or an event, taken
 * either from a project data object or from a timeline entry, and passes the chosen dates to a
 * delegate supplied by the caller. Each constructor stores one data source and one callback, then
 * styles the calendars. Setting DialogueMode afterwards picks which calendar is visible and loads
 * its current dates. OK or the save image sets the commit flag and runs SaveChanges, which invokes
 * the callback for the current mode and closes the form, while the close image clears that flag. A
 * saving flag makes SaveChanges run once and stops deactivation from reaching the base popup while
 * the save is under way.
 */
namespace TalraBex.ControlLib.Misc
{
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using Common;
    using ConfigLibrary;
    using Controller;
    using DataModel;
    using DataModel.Objects.ReadOnly;
    using DataModel.UIState;
    using ILOG.Views.Gantt.Data;
    using Infragistics.Win.UltraWinEditors;
    using Language;
    using Timeline.Data;
    using Utils;
    using Utils.Trace;

    /// <summary>
    /// Popup for changing the dates of an activity group or an event.
    /// </summary>
    public class DataObjectDatesPopup : TalraBex.ControlLib.Misc.AutohidePopup
    {
        /// <summary>
        /// Receives the chosen start and end dates together with the activity group that was
        /// edited; SaveChanges invokes it in ActivityGroup mode.
        /// </summary>
        public delegate void CallBackActivityGroup(DateTime xiStartDate, DateTime xiEndDate, IActivityGroupRO xiActivityGroup);
        public delegate void CallBackEvent(DateTime xiDueDate, IEventRO xiEvent);
        /// <summary>
        /// Receives a full start and end pair even though only one bound is edited on the timeline,
        /// because SaveChanges takes the other bound from the entry; the view mode given to the
        /// constructor is passed back unchanged.
        /// </summary>
        public delegate void TimelineCallBackActivityGroup(DateTime xiStartDate, DateTime xiEndDate, ILOGTimelineEntry xiEntry, eTimelineViewMode xiTimelineMode);
        public delegate void TimelineCallBackEvent(DateTime xiDueDate, ILOGTimelineEntry xiEntry);

        /// <summary>
        /// Win32 message for a left-button press in the non-client area, and the hit-test value
        /// meaning the caption; OnMouseDown sends them together.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;

        [DllImportAttribute("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd,
            int Msg, int wParam, int lParam);

        [DllImportAttribute("user32.dll")]
        public static extern bool ReleaseCapture();

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Releasing the mouse capture and sending a caption press makes Windows start its own
            // window move, so the borderless popup can be dragged by pressing the left button on
            // the form's own surface.
            if (e.Button == MouseButtons.Left)
            {
                ReleaseCapture();
                SendMessage(Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
            }
        }

        private System.Windows.Forms.Panel pnlContainer;
        private CalendarAndDate usrSingleCalendar;
        private StartEndDateCalendar usrStartEndCalendar;
        private System.Windows.Forms.Button btnOk;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnFitToEvents;
        /// <summary>
        /// Only one of the four callbacks is set, by whichever constructor ran, so SaveChanges
        /// checks each one for null before invoking it.
        /// </summary>
        private TimelineCallBackActivityGroup mTimelineCallBackActivityGroup;
        private TimelineCallBackEvent mTimelineCallBackEvent;
        private CallBackActivityGroup mCallBackActivityGroup;
        private CallBackEvent mCallBackEvent;
        /// <summary>
        /// Defaults to ActivityGroup and no constructor changes it, so callers set DialogueMode to
        /// load the dates for the mode they need.
        /// </summary>
        private eDialogueMode mDialogueMode = eDialogueMode.ActivityGroup;
        private eTimelineViewMode mTimelineMode;
        /// <summary>
        /// Filled only by the project-object constructors, while mTimelineEntry is filled only by
        /// the timeline ones; the other one stays null.
        /// </summary>
        private IProjectDataObjectBaseRO mDataObject = null;
        private ILOGTimelineEntry mTimelineEntry;
        /// <summary>
        /// Set on first entry to SaveChanges and never cleared, so the popup saves at most once and
        /// OnDeactivate stops forwarding to the base class from then on.
        /// </summary>
        private bool mSaving = false;
        /// <summary>
        /// Decides whether SaveChanges invokes a callback; OK sets it and the close image clears
        /// it.
        /// </summary>
        private bool mCommit = true;

        public enum eDialogueMode
        {
            ActivityGroup, Event, TimelineActivityGroupStartDate, TimelineActivityGroupEndDate, TimelineEvent
        }

        public eDialogueMode DialogueMode
        {
            get
            {
                return mDialogueMode;
            }
            set
            {
                // The field is written before ChangeDialogueMode runs because that method branches
                // on it; assigning the same mode again reloads the dates from the source.
                mDialogueMode = value;
                ChangeDialogueMode();
            }
        }

        #region Constructor / Destructor
        /// <summary>
        ///  Event 
        /// </summary>
        public DataObjectDatesPopup(IProjectDataObjectBaseRO xiDataObject, CallBackEvent xiCallBackEvent)
        {
            Trace.Write(eTraceLevel.HIGH, "Entry: DataObjectDatesPopup.DataObjectDatesPopup()");

            InitializeComponent();

            // SetUpControls only styles the controls, so no dates are shown until DialogueMode is
            // set.
            mCallBackEvent = xiCallBackEvent;
            mDataObject = xiDataObject;

            SetUpControls();
            Trace.Write(eTraceLevel.HIGH, "Exit : DataObjectDatesPopup.DataObjectDatesPopup()");
        }

        public DataObjectDatesPopup(IProjectDataObjectBaseRO xiDataObject, CallBackActivityGroup xiCallBackActivityGroup)
        {
            Trace.Write(eTraceLevel.HIGH, "Entry: DataObjectDatesPopup.DataObjectDatesPopup()");

            InitializeComponent();

            mCallBackActivityGroup = xiCallBackActivityGroup;
            mDataObject = xiDataObject;

            SetUpControls();
            Trace.Write(eTraceLevel.HIGH, "Exit : DataObjectDatesPopup.DataObjectDatesPopup()");
        }

        /// <summary>
        /// Event timeline
        /// </summary>
        public DataObjectDatesPopup(ILOGTimelineEntry xiTimelineEntry, TimelineCallBackEvent xiTimelineCallBackEvent)
        {
            Trace.Write(eTraceLevel.HIGH, "Entry: DataObjectDatesPopup.DataObjectDatesPopup()");
            InitializeComponent();
            mTimelineCallBackEvent = xiTimelineCallBackEvent;
            mTimelineEntry = xiTimelineEntry;
            SetUpControls();
            Trace.Write(eTraceLevel.HIGH, "Exit : DataObjectDatesPopup.DataObjectDatesPopup()");
        }

        public DataObjectDatesPopup(ILOGTimelineEntry xiTimelineEntry, TimelineCallBackActivityGroup xiCallBackActivityGroup, eTimelineViewMode xiTimelineMode)
        {
            Trace.Write(eTraceLevel.HIGH, "Entry: DataObjectDatesPopup.DataObjectDatesPopup()");

            InitializeComponent();

            mTimelineCallBackActivityGroup = xiCallBackActivityGroup;
            mTimelineEntry = xiTimelineEntry;
            // Not used to pick dates; it is only handed back through the timeline activity group
            // callback.
            mTimelineMode = xiTimelineMode;

            SetUpControls();
            Trace.Write(eTraceLevel.HIGH, "Exit : DataObjectDatesPopup.DataObjectDatesPopup()");
        }
        #endregion  

        #region Methods
        private void SetUpControls()
        {
            Trace.Write(eTraceLevel.HIGH, "Entry: DataObjectDatesPopup.SetUpControls()");

            pnlContainer.Cursor = Cursors.Arrow;

            picClose.BringToFront();
            btnOk.FlatStyle = FlatStyle.System;
            btnFitToEvents.FlatStyle = FlatStyle.System;

            usrStartEndCalendar.MonthHeaderColour = CustomSettings.Colours.CalendarHeaderColour;
            usrStartEndCalendar.MonthTextColour = CustomSettings.Colours.CalendarHeaderTextColour;
            usrStartEndCalendar.WeekLetterColour = CustomSettings.Colours.CalendarWeekLetterColour;
            usrStartEndCalendar.TodayAppearance = CustomSettings.Colours.CalendarTodayBorderColour;
            usrStartEndCalendar.SelectedColour = CustomSettings.Colours.CalendarSelectedColour;
            usrStartEndCalendar.ShowBorder = false;
            usrStartEndCalendar.Separation = 0;

            usrSingleCalendar.MonthHeaderColour = CustomSettings.Colours.CalendarHeaderColour;
            usrSingleCalendar.MonthTextColour = CustomSettings.Colours.CalendarHeaderTextColour;
            usrSingleCalendar.WeekLetterColour = CustomSettings.Colours.CalendarWeekLetterColour;
            usrSingleCalendar.TodayAppearance = CustomSettings.Colours.CalendarTodayBorderColour;
            usrSingleCalendar.SelectedColour = CustomSettings.Colours.CalendarSelectedColour;
            usrSingleCalendar.ShowBorder = false;

            // Sizes the form to the calendar plus an equal margin on each side: with the
            // designer's left of 2 and width of 284 this gives 288.
            Width = usrStartEndCalendar.Width + usrStartEndCalendar.Left * 2;

            Trace.Write(eTraceLevel.HIGH, "Exit : DataObjectDatesPopup.SetUpControls()");
        }

        protected override void OnDeactivate(EventArgs e)
        {
            // Once a save has started, deactivation is swallowed so the base popup's deactivation
            // handling does not run while Close is in progress.
            if (!mSaving)
            {
                base.OnDeactivate(e);
            }
        }

        private void ChangeDialogueMode()
        {
            Trace.Write(eTraceLevel.HIGH, "Entry: DataObjectDatesPopup.SetUpControls()");

            if (mDialogueMode == eDialogueMode.ActivityGroup)
            {
                usrSingleCalendar.Visible = false;
                usrStartEndCalendar.Visible = true;

                btnFitToEvents.Text = StringCache.Instance["ChangeDateDialogueFitToEvents"];

                // The casts below throw InvalidCastException if the data object is not an activity
                // group; a null object leaves the calendar's own dates in place.
                if (mDataObject != null)
                {
                    usrStartEndCalendar.StartDate = ((IActivityGroupRO)mDataObject).StartDate;
                    usrStartEndCalendar.EndDate = ((IActivityGroupRO)mDataObject).EndDate;
                    usrStartEndCalendar.MinimumDuration = 0;
                }
                Width = usrStartEndCalendar.Width + usrStartEndCalendar.Left * 2;
            }
            else
            {
                usrSingleCalendar.Visible = true;
                usrStartEndCalendar.Visible = false;
                // Fitting to events applies only to a project activity group, so the button is
                // hidden for every single-date mode.
                btnFitToEvents.Visible = false;
                // With the designer's width of 142 and left of 2 the form becomes 146 wide.
                Width = usrSingleCalendar.Width + usrSingleCalendar.Left * 2;
                // MinValue marks that no source date was found, and in that case the calendar
                // keeps the date it already shows.
                DateTime lIncomingDate = DateTime.MinValue;
                if (mDialogueMode == eDialogueMode.Event || mDialogueMode == eDialogueMode.TimelineEvent)
                {
                    usrSingleCalendar.DateLabelText = StringCache.Instance["ChangeDateDialogueDueDate"];
                    if (mDialogueMode == eDialogueMode.Event)
                    {
                        if (mDataObject != null)
                        {
                            lIncomingDate = ((IEventRO)mDataObject).DueDate;
                        }

                    }
                    else
                    {
                        if (mTimelineEntry != null)
                        {
                            // The entry's Activity must be an ILOGEvent here, since any other type
                            // throws on the cast.
                            lIncomingDate = ((ILOGEvent)mTimelineEntry.Activity).DueDate;
                        }

                    }
                }

                else if (mDialogueMode == eDialogueMode.TimelineActivityGroupStartDate)
                {
                    usrSingleCalendar.DateLabelText = StringCache.Instance["&Start Date:Tag"];
                    if (mTimelineEntry != null)
                    {
                        // The start may not pass the day of the current end; EndTime.Date drops
                        // the time of day, so any day up to and including the end day stays
                        // selectable, and the lower limit is raised to the global minimum date if
                        // it falls below it.
                        usrSingleCalendar.MaximumDate = ((ILOGActivityGroup)mTimelineEntry.Activity).EndTime.Date;
                        if (usrSingleCalendar.MinimumDate < DateFormat.GlobalMinDate)
                        {
                            usrSingleCalendar.MinimumDate = DateFormat.GlobalMinDate;
                        }
                        lIncomingDate = ((ILOGActivityGroup)mTimelineEntry.Activity).StartTime;

                    }
                }
                else if (mDialogueMode == eDialogueMode.TimelineActivityGroupEndDate)
                {
                    usrSingleCalendar.DateLabelText = StringCache.Instance["&End Date:Tag"];
                    if (mTimelineEntry != null)
                    {
                        // The end may not come before the current start, and the upper limit is
                        // lowered to the global maximum date if the calendar allows more.
                        usrSingleCalendar.MinimumDate = ((ILOGActivityGroup)mTimelineEntry.Activity).StartTime;
                        if (usrSingleCalendar.MaximumDate > DateFormat.GlobalMaxDate)
                        {
                            usrSingleCalendar.MaximumDate = DateFormat.GlobalMaxDate;
                        }
                        lIncomingDate = ((ILOGActivityGroup)mTimelineEntry.Activity).EndTime;

                    }
                }
                if (lIncomingDate != DateTime.MinValue)
                {
                    usrSingleCalendar.CurrentDate = lIncomingDate;
                }
            }

            Trace.Write(eTraceLevel.HIGH, "Exit : DataObjectDatesPopup.ChangeDialogueMode()");
        }

        protected override void OnActivated(EventArgs e)
        {
            Trace.Write(eTraceLevel.HIGH, "Entering : DataObjectDatesPopup.OnActivated()");
            // Keeps the popup inside the main form's bounds, but only when it is smaller than them
            // in both directions. With a bounds width of 1000 and a popup 300 wide at X 800, the
            // right edge would reach 1100, so Left becomes 700.
            Rectangle lBounds = ApplicationStateManager.Instance.MainForm.Bounds;
            if (Width < lBounds.Width && Height < lBounds.Height)
            {
                if (Location.X < 0)
                {
                    Left = 0;
                }
                else if (Location.X + Width > lBounds.Width)
                {
                    Left = lBounds.Width - Width;
                }

                if (Location.Y < 0)
                {
                    Top = 0;
                }
                else if (Location.Y + Height > lBounds.Height)
                {
                    Top = lBounds.Height - Height;
                }
            }
            base.OnActivated(e);
            Trace.Write(eTraceLevel.HIGH, "Exiting : DataObjectDatesPopup.OnActivated()");
        }

        private void btnOk_Click(object sender, System.EventArgs e)
        {
            Trace.Write(eTraceLevel.HIGH, "Entering : DataObjectDatesPopup.btnOk_Click()");
            // OK and the save image both arrive here, and the flag must be true before SaveChanges
            // so that the callback runs.
            mCommit = true;
            SaveChanges();

            // SaveChanges already closes the form; this Close still runs when SaveChanges returned
            // early because a save had already happened.
            Close();
            Trace.Write(eTraceLevel.HIGH, "Exiting : DataObjectDatesPopup.btnOk_Click()");
        }

        protected override void picClose_Click(object sender, System.EventArgs e)
        {
            Trace.Write(eTraceLevel.HIGH, "Entering : DataObjectDatesPopup.picClose_Click()");
            // Clearing the flag before closing means any SaveChanges call made afterwards only
            // closes the form without calling back.
            mCommit = false;

            Close();
            Trace.Write(eTraceLevel.HIGH, "Exiting : DataObjectDatesPopup.picClose_Click()");
        }

        private void btnFitToEvents_Click(object sender, System.EventArgs e)
        {
            Trace.Write(eTraceLevel.HIGH, "Entering : DataObjectDatesPopup.btnFitToEvents_Click()");
            // Only a project activity group has events to fit to, so timeline modes and events
            // leave the calendar unchanged.
            if (mDataObject != null && mDataObject is IActivityGroupRO)
            {
                // lLatestEventDate starts at the largest value and keeps the smallest due date
                // seen, while lEarliestEventDate starts at the smallest value and keeps the
                // largest.
                DateTime lLatestEventDate = DateTime.MaxValue;
                DateTime lEarliestEventDate = DateTime.MinValue;
                foreach (IEventRO lIEvent in ((IActivityGroupRO)mDataObject).Events)
                {
                    if (lIEvent.DueDate < lLatestEventDate)
                    {
                        lLatestEventDate = lIEvent.DueDate;
                    }
                    if (lIEvent.DueDate > lEarliestEventDate)
                    {
                        lEarliestEventDate = lIEvent.DueDate;
                    }
                }
                // With no events both variables keep their starting values and this check fails,
                // so the calendar range is left untouched.
                if (lLatestEventDate != DateTime.MinValue && lEarliestEventDate != DateTime.MaxValue && lEarliestEventDate != DateTime.MinValue)
                {
                    usrStartEndCalendar.StartDate = lLatestEventDate;
                    // The end runs to the last millisecond of that event's day. For due dates on
                    // day 3 at 10:00 and day 9 at 14:00, the start becomes day 3 at 10:00 and the
                    // end day 9 at 23:59:59.999.
                    usrStartEndCalendar.EndDate = lEarliestEventDate.Date.AddDays(1).AddMilliseconds(-1);
                }

            }
            Trace.Write(eTraceLevel.HIGH, "Exiting : DataObjectDatesPopup.btnFitToEvents_Click()");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        protected override void SaveChanges()
        {
            Trace.Write(eTraceLevel.HIGH, "Entry: DataObjectDatesPopup.SaveChanges()");

            if (!mSaving)
            {
                // Set before anything else so that the Close below, and any deactivation it
                // causes, cannot run the save a second time.
                mSaving = true;
                base.SaveChanges();
                ListDictionary lListDictionary = new ListDictionary();

                if (mCommit)
                {
                    if (mDialogueMode == eDialogueMode.ActivityGroup)
                    {
                        IActivityGroupRO lActivityGroup = mDataObject as IActivityGroupRO;
                        if (lActivityGroup != null)
                        {

                            if (mCallBackActivityGroup != null)
                            {
                                mCallBackActivityGroup.Invoke(usrStartEndCalendar.StartDate, usrStartEndCalendar.EndDate, lActivityGroup);
                            }
                        }
                    }
                    else if (mDialogueMode == eDialogueMode.Event)
                    {
                        IEventRO lEvent = mDataObject as IEventRO;
                        if (mCallBackEvent != null && lEvent != null)
                        {
                            mCallBackEvent.Invoke(usrSingleCalendar.CurrentDate, lEvent);
                        }
                    }

                    #region timeline
                    else if (mDialogueMode == eDialogueMode.TimelineEvent)
                    {
                        if (mTimelineEntry != null)
                        {
                            // The timeline event callback fires only when the picked date differs
                            // from the entry's due date, and the comparison includes the time of
                            // day.
                            if (((ILOGEvent)mTimelineEntry.Activity).DueDate != usrSingleCalendar.CurrentDate)
                            {
                                if (mTimelineCallBackEvent != null)
                                {
                                    mTimelineCallBackEvent.Invoke(usrSingleCalendar.CurrentDate, mTimelineEntry);
                                }
                            }
                        }
                    }
                    else if (mDialogueMode == eDialogueMode.TimelineActivityGroupEndDate || mDialogueMode == eDialogueMode.TimelineActivityGroupStartDate)
                    {
                        if (mTimelineEntry != null)
                        {
                            if (mTimelineCallBackActivityGroup != null)
                            {
                                DateTime lStartDate;
                                DateTime lEndDate;
                                // Only one bound was edited, so the other comes from the entry: in
                                // end-date mode, an entry starting at S with a picked date D gives
                                // the callback the pair (S, D).
                                if (mDialogueMode == eDialogueMode.TimelineActivityGroupEndDate)
                                {
                                    lStartDate = ((ILOGActivityGroup)mTimelineEntry.Activity).StartTime;
                                    lEndDate = usrSingleCalendar.CurrentDate;
                                }
                                else
                                {
                                    lStartDate = usrSingleCalendar.CurrentDate;
                                    lEndDate = ((ILOGActivityGroup)mTimelineEntry.Activity).EndTime;
                                }

                                mTimelineCallBackActivityGroup.Invoke(lStartDate, lEndDate, mTimelineEntry, mTimelineMode);
                            }
                        }
                    }
                    #endregion
                }

                // Closes whether or not a callback ran, including when mCommit is false.
                Close();
            }
            Trace.Write(eTraceLevel.HIGH, "Exit : DataObjectDatesPopup.SaveChanges()");
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.usrStartEndCalendar = new TalraBex.ControlLib.Misc.StartEndDateCalendar();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnFitToEvents = new System.Windows.Forms.Button();
            this.pnlContainer = new System.Windows.Forms.Panel();
            this.usrSingleCalendar = new TalraBex.ControlLib.Misc.CalendarAndDate();
            this.pnlContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // picSave
            // 
            this.picSave.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.picSave.Location = new System.Drawing.Point(325, 0);
            this.picSave.Name = "picSave";
            this.picSave.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnExit
            // 
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(10, 10);
            // 
            // picClose
            // 
            this.picClose.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.picClose.Location = new System.Drawing.Point(344, 0);
            this.picClose.Name = "picClose";
            // 
            // usrStartEndCalendar
            // 
            this.usrStartEndCalendar.BackColor = System.Drawing.Color.White;
            this.usrStartEndCalendar.DateFormat = "dd/MM/yyyy";
            this.usrStartEndCalendar.Location = new System.Drawing.Point(2, 2);
            this.usrStartEndCalendar.MaximumDuration = 7308;
            this.usrStartEndCalendar.MinimumDuration = 0;
            this.usrStartEndCalendar.Name = "usrStartEndCalendar";
            this.usrStartEndCalendar.Separation = 0;
            this.usrStartEndCalendar.Size = new System.Drawing.Size(284, 164);
            this.usrStartEndCalendar.TabIndex = 1;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnOk.Location = new System.Drawing.Point(304, 176);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(56, 24);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "&OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnFitToEvents
            // 
            this.btnFitToEvents.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnFitToEvents.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnFitToEvents.Location = new System.Drawing.Point(206, 176);
            this.btnFitToEvents.Name = "btnFitToEvents";
            this.btnFitToEvents.Size = new System.Drawing.Size(94, 24);
            this.btnFitToEvents.TabIndex = 10;
            this.btnFitToEvents.Text = "Set from events";
            this.btnFitToEvents.Click += new System.EventHandler(this.btnFitToEvents_Click);
            // 
            // pnlContainer
            // 
            this.pnlContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlContainer.Controls.Add(this.usrSingleCalendar);
            this.pnlContainer.Controls.Add(this.btnFitToEvents);
            this.pnlContainer.Controls.Add(this.btnOk);
            this.pnlContainer.Controls.Add(this.usrStartEndCalendar);
            this.pnlContainer.Location = new System.Drawing.Point(2, 2);
            this.pnlContainer.Name = "pnlContainer";
            this.pnlContainer.Size = new System.Drawing.Size(360, 200);
            this.pnlContainer.TabIndex = 11;
            // 
            // usrSingleCalendar
            // 
            this.usrSingleCalendar.DateFormat = null;
            this.usrSingleCalendar.DateLabelText = "Date";
            this.usrSingleCalendar.EditableDateEditor = true;
            this.usrSingleCalendar.Location = new System.Drawing.Point(2, 2);
            this.usrSingleCalendar.Name = "usrSingleCalendar";
            this.usrSingleCalendar.ShowDateLabel = true;
            this.usrSingleCalendar.Size = new System.Drawing.Size(142, 164);
            this.usrSingleCalendar.TabIndex = 0;
            // 
            // DataObjectDatesPopup
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(364, 204);
            this.Controls.Add(this.pnlContainer);
            this.KeyPreview = true;
            this.Name = "DataObjectDatesPopup";
            this.TransparencyKey = System.Drawing.Color.Purple;
            this.Controls.SetChildIndex(this.btnExit, 0);
            this.Controls.SetChildIndex(this.pnlContainer, 0);
            this.Controls.SetChildIndex(this.picSave, 0);
            this.Controls.SetChildIndex(this.picClose, 0);
            this.pnlContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
