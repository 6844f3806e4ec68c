/*
 * Shows and edits a timeline control's meeting and milestone settings. Initialise copies a
 * TimelineControlState into three check boxes and two row-count spinners and keeps it in mState.
 * SaveChanges reads the controls back into a Hashtable keyed by PropertyInfo and wraps it in an
 * UpdateCommand for that same state. Whenever either key spinner changes, both spinner maximums
 * are recalculated so their sum stays within six. Every edit raises OnChanged, and a picture box
 * draws a bracket beside the two show check boxes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;

using TalraBex.Commands;
using TalraBex.ConfigLibrary;
using TalraBex.DataModel.UIState;
using TalraBex.Language;
using TalraBex.Utils.Trace;

using Infragistics.Win.UltraWinTree;

namespace TalraBex.Dialogues.ControlFormat
{
	public class MeetingsAndMilestonesPage : ControlFormatDialoguePageBase
	{
		#region Constructor / Destructor
        /// <summary>
        /// Control constructor
        /// </summary>
		public MeetingsAndMilestonesPage() : base()
		{
			Trace.Write(eTraceLevel.HEADING, "MeetingsAndMilestonesPage.MeetingsAndMilestonesPage");
			InitializeComponent();

            // The visible text comes from StringCache and replaces the text that
            // InitializeComponent assigned, so the two must run in this order.
            cbxShowKeyMeetings.Text = StringCache.Instance["STR_SHOW_KEY_MEETINGS"];
            cbxShowKeyMilestones.Text = StringCache.Instance["STR_SHOW_KEY_MILESTONES"];
            cbxDisplayOnAllPages.Text = StringCache.Instance["STR_DISPLAY_TIMELINE_CENTRE_ON_ALL_PAGES"];
            lblNumberOfRowsToDisplay.Text = StringCache.Instance["STR_NO_ROWS_TO_DISPLAY"];
            lblKeyMeetings.Text = StringCache.Instance["STR_KEY_MEETINGS"];
            lblKeyMilestones.Text = StringCache.Instance["STR_KEY_MILESTONES"];
            lblActivityGroupRowsExplanation.Text = StringCache.Instance["STR_ACTIVITY_GROUP_ROWS_EXPLANATION"];
            lblMeetings.Text = StringCache.Instance["STR_ACTIVITY_GROUP_MEETINGS"];
            lblMilestones.Text = StringCache.Instance["STR_ACTIVITY_GROUP_MILESTONES"];

			Trace.Write(eTraceLevel.HEADING, "MeetingsAndMilestonesPage.MeetingsAndMilestonesPage");
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// InitializeComponent never assigns components, so this guard is what lets disposal go
			// straight on to the base class.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose (disposing);
		}
		#endregion

		#region Command processing
        /// <summary>
        /// Provide the user the opportunity to save any changes
        /// </summary>
        /// <returns>The command the main dialogue should execute on exit</returns>
		public override CommandBase SaveChanges()
		{
			Trace.Write(eTraceLevel.HEADING, "MeetingsAndMilestonesPage.SaveChanges");

			// If Initialise never received a TimelineControlState, mState is null and the caller
			// gets no command.
			CommandBase lCommand = null;
            base.SaveChanges();
			if(mState != null)
			{
				Hashtable lChanges = new Hashtable();

                // Properties are looked up by name. If a name stops matching, GetProperty returns
                // null and Hashtable.Add throws ArgumentNullException on that null key.
                PropertyInfo lShowMeetingsProp = typeof(TimelineControlState).GetProperty("ShowProjectMeetings");
                PropertyInfo lShowMilestonesProp = typeof(TimelineControlState).GetProperty("ShowProjectMilestones");
                // The all-pages check box maps onto the ShowProjectProcess enum rather than onto a
                // bool.
                PropertyInfo lDisplayOnAllPagesProp = typeof(TimelineControlState).GetProperty("ShowProjectProcess");
                PropertyInfo lMeetingsRowsProp = typeof(TimelineControlState).GetProperty("MaximumMeetingRows");
                PropertyInfo lMilestonesRowsProp = typeof(TimelineControlState).GetProperty("MaximumMilestoneRows");
                lChanges.Add(lShowMeetingsProp, cbxShowKeyMeetings.Checked);
                lChanges.Add(lShowMilestonesProp, cbxShowKeyMilestones.Checked);
                // NumericUpDown.Value is decimal, so it is cast down to the whole row count.
                lChanges.Add(lMeetingsRowsProp, (int)nudKeyMeetings.Value);
                lChanges.Add(lMilestonesRowsProp, (int)nudKeyMilestones.Value);

                // Any ShowProjectProcess value other than ShowOnAllPages loads as unchecked in
                // Initialise, so it is saved back here as None.
                if (cbxDisplayOnAllPages.Checked)
                {
                    lChanges.Add(lDisplayOnAllPagesProp, eShowProjectProcess.ShowOnAllPages);
                }
                else
                {
                    lChanges.Add(lDisplayOnAllPagesProp, eShowProjectProcess.None);
                }

				// The page does not write to mState itself; the returned UpdateCommand carries the
				// changes for the caller to execute.
				lCommand = new UpdateCommand(mState, lChanges);
			}
			Trace.Write(eTraceLevel.HEADING, "MeetingsAndMilestonesPage.SaveChanges");
			return lCommand;
		}
        /// <summary>
        /// Gets the dialog boxes initial state
        /// </summary>
        /// <param name="xiState"></param>
        public override void Initialise(ControlState xiState)
        {
            Trace.Write(eTraceLevel.HEADING, "MeetingsAndMilestonesPage.Initialise");
            base.Initialise(xiState);
            // A state of any other type is ignored, and mState keeps its earlier value.
            TimelineControlState lState = xiState as TimelineControlState;
            if (lState != null)
            {
                mState = lState;
                cbxShowKeyMeetings.Checked = lState.ShowProjectMeetings;
                cbxShowKeyMilestones.Checked = lState.ShowProjectMilestones;
                cbxDisplayOnAllPages.Checked = (lState.ShowProjectProcess == eShowProjectProcess.ShowOnAllPages);
                // Setting Value raises ValueChanged, which runs MeetingMilestoneValueChanged and
                // resets both maximums. So the stored counts must sum to six or less: with 4
                // meeting rows, the milestone maximum drops to 2 before the next line assigns its
                // value.
                nudKeyMeetings.Value = lState.MaximumMeetingRows;
                nudKeyMilestones.Value = lState.MaximumMilestoneRows;
                // Design not allowing more than 6 rows total, so we need to only allow user to set 
                // one allows the correct number of rows
                nudKeyMeetings.Minimum = 0;
                nudKeyMilestones.Minimum = 0;
                // Example: 2 stored milestone rows give meetings a maximum of 4, and 4 stored
                // meeting rows give milestones a maximum of 2.
                nudKeyMeetings.Maximum = 6 - lState.MaximumMilestoneRows;
                nudKeyMilestones.Maximum = 6 - lState.MaximumMeetingRows;
            }
            Trace.Write(eTraceLevel.HEADING, "MeetingsAndMilestonesPage.Initialise");
        }
		#endregion

        /// <summary>
        /// Event received when the number of rows is changed
        /// </summary>
        /// <param name="xiSender"></param>
        /// <param name="xiArgs"></param>
        protected void MeetingMilestoneValueChanged(object xiSender, System.EventArgs xiArgs)
        {
            Trace.Write(eTraceLevel.HEADING, "MeetingsAndMilestonesPage.MeetingMilestoneValueChanged");

            // Each key spinner's maximum is six minus the other's current value: 4 meetings leave
            // milestones at most 2. nudMeetings and nudMilestones also use this handler, but only
            // the key spinners are read here.
            nudKeyMeetings.Maximum = 6 - nudKeyMilestones.Value;
            nudKeyMilestones.Maximum = 6 - nudKeyMeetings.Value;

            // Marks the page as edited; the values themselves are read later by SaveChanges.
            OnChanged();

            Trace.Write(eTraceLevel.HEADING, "MeetingsAndMilestonesPage.MeetingMilestoneValueChanged");
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.lblKeyMeetings = new System.Windows.Forms.Label();
            this.nudKeyMeetings = new System.Windows.Forms.NumericUpDown();
            this.nudKeyMilestones = new System.Windows.Forms.NumericUpDown();
            this.lblKeyMilestones = new System.Windows.Forms.Label();
            this.cbxDisplayOnAllPages = new System.Windows.Forms.CheckBox();
            this.cbxShowKeyMeetings = new System.Windows.Forms.CheckBox();
            this.cbxShowKeyMilestones = new System.Windows.Forms.CheckBox();
            this.lblNumberOfRowsToDisplay = new System.Windows.Forms.Label();
            this.pbxBracket = new System.Windows.Forms.PictureBox();
            this.gbxActivityMeetingMilestones = new System.Windows.Forms.GroupBox();
            this.nudMilestones = new System.Windows.Forms.NumericUpDown();
            this.nudMeetings = new System.Windows.Forms.NumericUpDown();
            this.lblActivityGroupRowsExplanation = new System.Windows.Forms.Label();
            this.lblMilestones = new System.Windows.Forms.Label();
            this.lblMeetings = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.nudKeyMeetings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudKeyMilestones)).BeginInit();
            this.gbxActivityMeetingMilestones.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudMilestones)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMeetings)).BeginInit();
            this.SuspendLayout();
            // 
            // lblKeyMeetings
            // 
            this.lblKeyMeetings.Location = new System.Drawing.Point(10, 106);
            this.lblKeyMeetings.Name = "lblKeyMeetings";
            this.lblKeyMeetings.Size = new System.Drawing.Size(84, 20);
            this.lblKeyMeetings.TabIndex = 2;
            this.lblKeyMeetings.Text = "Key meetings";
            // 
            // nudKeyMeetings
            // 
            this.nudKeyMeetings.Location = new System.Drawing.Point(98, 104);
            this.nudKeyMeetings.Name = "nudKeyMeetings";
            this.nudKeyMeetings.Size = new System.Drawing.Size(34, 20);
            this.nudKeyMeetings.TabIndex = 4;
            this.nudKeyMeetings.ValueChanged += new System.EventHandler(this.MeetingMilestoneValueChanged);
            // 
            // nudKeyMilestones
            // 
            this.nudKeyMilestones.Location = new System.Drawing.Point(98, 128);
            this.nudKeyMilestones.Name = "nudKeyMilestones";
            this.nudKeyMilestones.Size = new System.Drawing.Size(34, 20);
            this.nudKeyMilestones.TabIndex = 6;
            this.nudKeyMilestones.ValueChanged += new System.EventHandler(this.MeetingMilestoneValueChanged);
            // 
            // lblKeyMilestones
            // 
            this.lblKeyMilestones.Location = new System.Drawing.Point(10, 130);
            this.lblKeyMilestones.Name = "lblKeyMilestones";
            this.lblKeyMilestones.Size = new System.Drawing.Size(84, 20);
            this.lblKeyMilestones.TabIndex = 7;
            this.lblKeyMilestones.Text = "Key milestones";
            // 
            // cbxDisplayOnAllPages
            // 
            this.cbxDisplayOnAllPages.Location = new System.Drawing.Point(182, 24);
            this.cbxDisplayOnAllPages.Name = "cbxDisplayOnAllPages";
            this.cbxDisplayOnAllPages.Size = new System.Drawing.Size(174, 18);
            this.cbxDisplayOnAllPages.TabIndex = 9;
            this.cbxDisplayOnAllPages.Text = "Display on all pages";
            // 
            // cbxShowKeyMeetings
            // 
            this.cbxShowKeyMeetings.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbxShowKeyMeetings.Location = new System.Drawing.Point(10, 14);
            this.cbxShowKeyMeetings.Name = "cbxShowKeyMeetings";
            this.cbxShowKeyMeetings.Size = new System.Drawing.Size(136, 20);
            this.cbxShowKeyMeetings.TabIndex = 10;
            this.cbxShowKeyMeetings.Text = "Key meetings";
            this.cbxShowKeyMeetings.CheckedChanged += new System.EventHandler(this.cbxShowKeyMeetings_CheckedChanged);
            // 
            // cbxShowKeyMilestones
            // 
            this.cbxShowKeyMilestones.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbxShowKeyMilestones.Location = new System.Drawing.Point(10, 36);
            this.cbxShowKeyMilestones.Name = "cbxShowKeyMilestones";
            this.cbxShowKeyMilestones.Size = new System.Drawing.Size(136, 20);
            this.cbxShowKeyMilestones.TabIndex = 11;
            this.cbxShowKeyMilestones.Text = "Key milestones";
            this.cbxShowKeyMilestones.CheckedChanged += new System.EventHandler(this.cbxShowKeyMilestones_CheckedChanged);
            // 
            // lblNumberOfRowsToDisplay
            // 
            this.lblNumberOfRowsToDisplay.Location = new System.Drawing.Point(10, 74);
            this.lblNumberOfRowsToDisplay.Name = "lblNumberOfRowsToDisplay";
            this.lblNumberOfRowsToDisplay.Size = new System.Drawing.Size(144, 20);
            this.lblNumberOfRowsToDisplay.TabIndex = 12;
            this.lblNumberOfRowsToDisplay.Text = "Number of rows to display:";
            // 
            // pbxBracket
            // 
            this.pbxBracket.Location = new System.Drawing.Point(158, 12);
            this.pbxBracket.Name = "pbxBracket";
            this.pbxBracket.Size = new System.Drawing.Size(12, 42);
            this.pbxBracket.TabIndex = 13;
            this.pbxBracket.TabStop = false;
            this.pbxBracket.Paint += new System.Windows.Forms.PaintEventHandler(this.pbxBracket_Paint);
            // 
            // gbxActivityMeetingMilestones
            // 
            this.gbxActivityMeetingMilestones.Controls.Add(this.nudMilestones);
            this.gbxActivityMeetingMilestones.Controls.Add(this.nudMeetings);
            this.gbxActivityMeetingMilestones.Controls.Add(this.lblActivityGroupRowsExplanation);
            this.gbxActivityMeetingMilestones.Controls.Add(this.lblMilestones);
            this.gbxActivityMeetingMilestones.Controls.Add(this.lblMeetings);
            this.gbxActivityMeetingMilestones.Enabled = false;
            this.gbxActivityMeetingMilestones.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.gbxActivityMeetingMilestones.Location = new System.Drawing.Point(162, 88);
            this.gbxActivityMeetingMilestones.Name = "gbxActivityMeetingMilestones";
            this.gbxActivityMeetingMilestones.Size = new System.Drawing.Size(202, 100);
            this.gbxActivityMeetingMilestones.TabIndex = 14;
            this.gbxActivityMeetingMilestones.TabStop = false;
            // 
            // nudMilestones
            // 
            this.nudMilestones.Location = new System.Drawing.Point(150, 42);
            this.nudMilestones.Name = "nudMilestones";
            this.nudMilestones.Size = new System.Drawing.Size(34, 20);
            this.nudMilestones.TabIndex = 6;
            this.nudMilestones.ValueChanged += new System.EventHandler(this.MeetingMilestoneValueChanged);
            // 
            // nudMeetings
            // 
            this.nudMeetings.Location = new System.Drawing.Point(150, 18);
            this.nudMeetings.Name = "nudMeetings";
            this.nudMeetings.Size = new System.Drawing.Size(34, 20);
            this.nudMeetings.TabIndex = 5;
            this.nudMeetings.ValueChanged += new System.EventHandler(this.MeetingMilestoneValueChanged);
            // 
            // lblActivityGroupRowsExplanation
            // 
            this.lblActivityGroupRowsExplanation.Location = new System.Drawing.Point(8, 70);
            this.lblActivityGroupRowsExplanation.Name = "lblActivityGroupRowsExplanation";
            this.lblActivityGroupRowsExplanation.Size = new System.Drawing.Size(190, 20);
            this.lblActivityGroupRowsExplanation.TabIndex = 2;
            this.lblActivityGroupRowsExplanation.Text = "Maximum number of rows for groups";
            // 
            // lblMilestones
            // 
            this.lblMilestones.Location = new System.Drawing.Point(8, 42);
            this.lblMilestones.Name = "lblMilestones";
            this.lblMilestones.Size = new System.Drawing.Size(134, 20);
            this.lblMilestones.TabIndex = 1;
            this.lblMilestones.Text = "Milestones";
            // 
            // lblMeetings
            // 
            this.lblMeetings.Location = new System.Drawing.Point(8, 18);
            this.lblMeetings.Name = "lblMeetings";
            this.lblMeetings.Size = new System.Drawing.Size(134, 20);
            this.lblMeetings.TabIndex = 0;
            this.lblMeetings.Text = "Meetings";
            // 
            // MeetingsAndMilestonesPage
            // 
            this.Controls.Add(this.gbxActivityMeetingMilestones);
            this.Controls.Add(this.pbxBracket);
            this.Controls.Add(this.lblNumberOfRowsToDisplay);
            this.Controls.Add(this.cbxShowKeyMilestones);
            this.Controls.Add(this.cbxShowKeyMeetings);
            this.Controls.Add(this.cbxDisplayOnAllPages);
            this.Controls.Add(this.lblKeyMilestones);
            this.Controls.Add(this.nudKeyMilestones);
            this.Controls.Add(this.nudKeyMeetings);
            this.Controls.Add(this.lblKeyMeetings);
            this.Name = "MeetingsAndMilestonesPage";
            this.Size = new System.Drawing.Size(560, 238);
            ((System.ComponentModel.ISupportInitialize)(this.nudKeyMeetings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudKeyMilestones)).EndInit();
            this.gbxActivityMeetingMilestones.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudMilestones)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMeetings)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

        #region Base class overloads
        #endregion

        #region Components
        private System.Windows.Forms.CheckBox cbxShowKeyMeetings;
        private System.Windows.Forms.CheckBox cbxShowKeyMilestones;
        private System.Windows.Forms.PictureBox pbxBracket;
        private System.Windows.Forms.Label lblKeyMeetings;
        private System.Windows.Forms.NumericUpDown nudKeyMeetings;
        private System.Windows.Forms.Label lblKeyMilestones;
        private System.Windows.Forms.CheckBox cbxDisplayOnAllPages;
        private System.Windows.Forms.Label lblNumberOfRowsToDisplay;
        private System.Windows.Forms.NumericUpDown nudKeyMilestones;
        private System.Windows.Forms.GroupBox gbxActivityMeetingMilestones;
        private System.Windows.Forms.Label lblMeetings;
        private System.Windows.Forms.Label lblMilestones;
        private System.Windows.Forms.NumericUpDown nudMeetings;
        private System.Windows.Forms.NumericUpDown nudMilestones;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblActivityGroupRowsExplanation;
        #endregion 

        /// <summary>
        /// Set only by Initialise, and only from a TimelineControlState. It is also the target of
        /// the UpdateCommand built in SaveChanges.
        /// </summary>
        protected TimelineControlState mState;

        #region Control events
        /// <summary>
        /// Paint event to draw the bracket
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pbxBracket_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Trace.Write(eTraceLevel.HEADING, "MeetingsAndMilestonesPage.pbxBracket_Paint");

            // Draw bracket
            float lWidth = pbxBracket.Width;
            // With the designer size of 12 by 42, the bracket spans x 0 to 12 and y 0 to 41.
            float lHeight = pbxBracket.Height-1; // -1 to make sure right hand end does not go out of border

            // Set the points
            PointF[] lPoints = new PointF[7];
            // The path runs from the top-left to the middle column, down to the bottom, out to the
            // bottom-left and back, up to half height, then right to the edge. This forms a
            // bracket whose point faces the all-pages check box.
            lPoints[0] = new PointF(0, 0);
            lPoints[1] = new PointF(lWidth / 2, 0);
            lPoints[2] = new PointF(lWidth / 2, lHeight);
            lPoints[3] = new PointF(0, lHeight);
            lPoints[4] = new PointF(lWidth / 2, lHeight);
            lPoints[5] = new PointF(lWidth / 2, lHeight / 2);
            lPoints[6] = new PointF(lWidth, lHeight / 2);
            e.Graphics.DrawLines(new Pen(CustomSettings.Colours.DialogueBracketColour), lPoints);
            Trace.Write(eTraceLevel.HEADING, "MeetingsAndMilestonesPage.pbxBracket_Paint");
        }

        /// <summary>
        /// Toggling only flags a change; the checked state is read when SaveChanges runs.
        /// </summary>
        private void cbxShowKeyMeetings_CheckedChanged(object sender, System.EventArgs e)
        {
            OnChanged();
        }

        private void cbxShowKeyMilestones_CheckedChanged(object sender, System.EventArgs e)
        {
            OnChanged();
        }
        #endregion
    }
}
