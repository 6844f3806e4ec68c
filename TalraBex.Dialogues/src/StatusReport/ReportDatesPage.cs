/*
 * Wizard page that collects a status report's start date, next report date, previous report date,
 * and free-text team leaders and sponsors. Callers fill it through Initialise and read it back
 * through the read-only properties. A "don't know" checkbox on the next and previous dates makes
 * the matching property return DateFormat.GlobalMinDate. Initialise treats any date at or below
 * that value as unknown, so values round-trip through the page. The start calendar's change
 * handler keeps the next calendar's minimum one day after the start date. Every edit sets a shared
 * dirty flag, which Dirty exposes and Initialise saves and restores so that loading values does
 * not count as a change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using TalraBex.ConfigLibrary;
using TalraBex.ControlLib.Misc;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.Language;
using TalraBex.Common;
using TalraBex.Utils;
using TalraBex.Utils.Trace;

namespace TalraBex.Dialogues.StatusReport
{
	public class ReportDatesPage : WizardBaseContainer
	{
		private System.Windows.Forms.Label lblExplanatoryText;
		private System.Windows.Forms.CheckBox chkNoNextReportDate;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TextBox txtTeamLeaders;
		private System.Windows.Forms.Label lblTeamLeaders;
		private System.Windows.Forms.TextBox txtSponsors;
		private System.Windows.Forms.Label lblSponsors;
		private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor dateLastReportDate;
		private System.Windows.Forms.Label lblLastReportDate;
		private System.Windows.Forms.CheckBox chkNoPreviousReport;
		private System.Windows.Forms.Label lblLastReportDateTitle;
		private System.Windows.Forms.Label lblLeadershipTitle;
		private ControlLib.Misc.CalendarAndDate usrCalendarAndDateStart;
		private ControlLib.Misc.CalendarAndDate usrCalendarAndDateNext;

		/// <summary>
		/// Checked only by the two calendar DateChanged handlers; the checkbox and text box
		/// handlers ignore it.
		/// </summary>
		bool mDisableEvents = false;
		/// <summary>
		/// Set to true by every change handler and read by Dirty; Initialise puts back the value it
		/// had on entry.
		/// </summary>
		bool mDirty = false;

		public ReportDatesPage()
		{
			InitializeComponent();

			lblBlurb.Text = StringCache.Instance[ "_SetNextStepDates_"];

			//	Set the last report date now
			DateTime lLastReportDate = DateTime.MinValue;
			// With no current project the date stays at DateTime.MinValue and the else branch
			// below is taken.
			if(Interface.Instance.CurrentProject != null)
			{
				lLastReportDate = Interface.Instance.CurrentProject.LastStatusReportDate;
			}
			if(lLastReportDate != DateTime.MinValue)
			{
				lblLastReportDate.Text = string.Format(StringCache.Instance[ "_LastProgressReportSetTo_"], 
					lLastReportDate.ToString(DateFormat.GetSystemDateFormat().Format));
			}
			else
			{
				lblLastReportDate.Text = StringCache.Instance[ "_CouldnTWorkOutDateLast_"];
			}

			// These two handlers are wired here, while the checkbox and text box handlers are
			// wired in InitializeComponent.
			usrCalendarAndDateStart.DateChanged += new EventHandler( usrCalendarAndDateStart_DateChanged );
			usrCalendarAndDateNext.DateChanged += new EventHandler( usrCalendarAndDateNext_DateChanged );

			// Gives the next date the same one-day lead over the start date that the start handler
			// keeps on later changes.
			usrCalendarAndDateNext.MinimumDate = usrCalendarAndDateStart.CurrentDate.AddDays( 1 );

			usrCalendarAndDateStart.DateLabelText = StringCache.Instance[ "_ReportStartDate_"];
			usrCalendarAndDateNext.DateLabelText = StringCache.Instance[ "_NextReportDate_"];

			lblExplanatoryText.Text = StringCache.Instance[ "_OverSetNextStepDates_"];
			lblTeamLeaders.Text = StringCache.Instance["_TeamLeaders_"];
			lblSponsors.Text = StringCache.Instance[ "_ProjectSponsors_"];
			lblLastReportDate.Text = StringCache.Instance[ "_PreviousProgressReviewDate_"];

			lblLastReportDateTitle.Text = StringCache.Instance[ "StatusReport_Subsection_LastReport"];
			DialogueHelper.FormatSubsectionLabel(lblLastReportDateTitle);
			lblLeadershipTitle.Text = StringCache.Instance[ "StatusReport_Subsection_Leadership"];
			DialogueHelper.FormatSubsectionLabel(lblLeadershipTitle);

			chkNoNextReportDate.Text = StringCache.Instance[ "StatusReport_DontKnow"];
			chkNoPreviousReport.Text = StringCache.Instance["StatusReport_DontKnowPrevious"];
			
			usrCalendarAndDateNext.MonthHeaderColour = CustomSettings.Colours.CalendarHeaderColour;
			usrCalendarAndDateNext.MonthTextColour = CustomSettings.Colours.CalendarHeaderTextColour;
			usrCalendarAndDateNext.WeekLetterColour = CustomSettings.Colours.CalendarWeekLetterColour;
			usrCalendarAndDateNext.TodayAppearance = CustomSettings.Colours.CalendarTodayBorderColour;
			usrCalendarAndDateNext.SelectedColour = CustomSettings.Colours.CalendarSelectedColour;

			usrCalendarAndDateStart.MonthHeaderColour = CustomSettings.Colours.CalendarHeaderColour;
			usrCalendarAndDateStart.MonthTextColour = CustomSettings.Colours.CalendarHeaderTextColour;
			usrCalendarAndDateStart.WeekLetterColour = CustomSettings.Colours.CalendarWeekLetterColour;
			usrCalendarAndDateStart.TodayAppearance = CustomSettings.Colours.CalendarTodayBorderColour;
			usrCalendarAndDateStart.SelectedColour = CustomSettings.Colours.CalendarSelectedColour;
		}


		/// <summary>
		/// Returns the "don't know" box state, so true means NextReportDate will return
		/// DateFormat.GlobalMinDate.
		/// </summary>
		public bool NextReportDateSet
		{
			get
			{
				return chkNoNextReportDate.Checked;
			}
		}


		public bool Dirty
		{
			get
			{
				return mDirty;
			}
		}


		public DateTime ReportDate
		{
			get
			{
				return usrCalendarAndDateStart.CurrentDate;
			}
		}


		/// <summary>
		/// The checkbox wins over the calendar: when it is checked, whatever date the calendar
		/// still shows is ignored.
		/// </summary>
		public DateTime NextReportDate
		{
			get
			{
				if(chkNoNextReportDate.Checked)
				{
					return DateFormat.GlobalMinDate;
				}
				else
				{
					return usrCalendarAndDateNext.CurrentDate;
				}
			}
		}


		public DateTime LastReportDate
		{
			get
			{
				if(chkNoPreviousReport.Checked)
				{
					return DateFormat.GlobalMinDate;
				}
				else
				{
					// The cast relies on the editor holding a DateTime; Initialise always assigns
					// one, even in the unknown case.
					return ((DateTime) dateLastReportDate.Value);
				}
			}
		}


		public string TeamLeaders
		{
			get
			{
				return txtTeamLeaders.Text;
			}
		}


		public string Sponsors
		{
			get
			{
				return txtSponsors.Text;
			}
		}


		/// <summary>
		/// mDisableEvents is not set here. The checkbox and text box handlers do not check it
		/// anyway, so mDirty is saved first and restored after the assignments below.
		/// </summary>
		public void Initialise(DateTime xiLastReportDate, DateTime xiStartDate, DateTime xiEndDate, string xiTeamLeaders, string xiSponsors)
		{
			//	Warning - don't cause any dirty events to be triggered
			//	when initialising these values
			bool lWasDirty = mDirty;

			//	If there's a prior date, set it, otherwise check the Don't Know box
			if(xiLastReportDate <= DateFormat.GlobalMinDate)
			{
				// Today is only a placeholder so the editor holds a value; the checked box
				// disables the editor and makes LastReportDate return GlobalMinDate.
				dateLastReportDate.Value = DateTime.Today;
				// A change of state here runs chkNoPreviousReport_CheckedChanged, which sets
				// mDirty; this is why mDirty is restored at the end.
				chkNoPreviousReport.Checked = true;
			}
			else
			{
				dateLastReportDate.Value = xiLastReportDate;
				chkNoPreviousReport.Checked = false;
			}

			//	And the calendar control
			usrCalendarAndDateStart.CurrentDate = xiStartDate;
			// Next is assigned after Start, so if setting Start runs its change handler and moves
			// Next, xiEndDate still ends up as the value.
			usrCalendarAndDateNext.CurrentDate = xiEndDate;

			//	If there's no next date, check the Don't Know box
			chkNoNextReportDate.Checked = (xiEndDate <= DateFormat.GlobalMinDate);

			// Both text boxes share TextBox_TextChanged, which marks the page dirty on any change
			// in their text.
			txtTeamLeaders.Text = xiTeamLeaders;
			txtSponsors.Text = xiSponsors;

			// Discards any dirty marks made by the handlers during the assignments above, leaving
			// the flag as it was on entry.
			mDirty = lWasDirty;
		}


		#region Event Handlers

		private void usrCalendarAndDateStart_DateChanged(object sender, System.EventArgs e)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "ReportProgressDialogue.usrCalendarAndDateStart_DateChanged()");

			if(!mDisableEvents)
			{
				//	Ensure that the ReportEnd date is never earlier than the ReportStart date
				DateTime lNewStartDate = this.usrCalendarAndDateStart.CurrentDate;

				// Only a next date strictly earlier than the new start is moved, e.g. start moved
				// to 10 May with next at 5 May gives next 11 May.
				if(this.usrCalendarAndDateNext.CurrentDate < lNewStartDate)
				{
					this.usrCalendarAndDateNext.CurrentDate = this.usrCalendarAndDateStart.CurrentDate.AddDays(1);
				}

				// Refreshed on every start change, so moving the start date backward also lowers
				// the next calendar's minimum.
				usrCalendarAndDateNext.MinimumDate = this.usrCalendarAndDateStart.CurrentDate.AddDays(1);

				mDirty = true;
			}

			Trace.Write(eTraceLevel.METHOD_EXIT, "ReportProgressDialogue.usrCalendarAndDateStart_DateChanged()");
		}


		private void usrCalendarAndDateNext_DateChanged(object sender, System.EventArgs e)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "ReportProgressDialogue.usrCalendarAndDateNext_DateChanged()");

			if(!mDisableEvents)
			{
				mDirty = true;
			}

			Trace.Write(eTraceLevel.METHOD_EXIT, "ReportProgressDialogue.usrCalendarAndDateNext_DateChanged()");
		}


		private void chkNoPreviousReport_CheckedChanged(object sender, System.EventArgs e)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "ReportDatesPage.chkNoPreviousReport_CheckedChanged()");

			// The editor is disabled while unknown is checked because LastReportDate then ignores
			// its value.
			this.dateLastReportDate.Enabled = !chkNoPreviousReport.Checked;

			mDirty = true;

			Trace.Write(eTraceLevel.METHOD_EXIT, "ReportDatesPage.chkNoPreviousReport_CheckedChanged()");
		}


		private void chkNoNextReportDate_CheckedChanged(object sender, System.EventArgs e)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "ReportDatesPage.chkNoNextReportDate_CheckedChanged()");

			// Same rule as the previous-report box: while unknown is checked the next calendar is
			// disabled and NextReportDate ignores it.
			this.usrCalendarAndDateNext.Enabled = !chkNoNextReportDate.Checked;

			mDirty = true;

			Trace.Write(eTraceLevel.METHOD_EXIT, "ReportDatesPage.chkNoNextReportDate_CheckedChanged()");
		}


		/// <summary>
		/// Handles TextChanged for both txtTeamLeaders and txtSponsors; it does not check
		/// mDisableEvents.
		/// </summary>
		private void TextBox_TextChanged(object sender, System.EventArgs e)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "ReportDatesPage.TextBox_TextChanged()");

			mDirty = true;

			Trace.Write(eTraceLevel.METHOD_EXIT, "ReportDatesPage.TextBox_TextChanged()");
		}

		#endregion


		#region Component Designer generated code
		//-----------------------------------------------------------------------------------------
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Besides layout, this wires the CheckedChanged and TextChanged handlers and brackets the
		/// date editor with BeginInit and EndInit.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblExplanatoryText = new System.Windows.Forms.Label();
			this.chkNoNextReportDate = new System.Windows.Forms.CheckBox();
			this.txtTeamLeaders = new System.Windows.Forms.TextBox();
			this.lblTeamLeaders = new System.Windows.Forms.Label();
			this.txtSponsors = new System.Windows.Forms.TextBox();
			this.lblSponsors = new System.Windows.Forms.Label();
			this.chkNoPreviousReport = new System.Windows.Forms.CheckBox();
			this.dateLastReportDate = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
			this.lblLastReportDate = new System.Windows.Forms.Label();
			this.lblLastReportDateTitle = new System.Windows.Forms.Label();
			this.lblLeadershipTitle = new System.Windows.Forms.Label();
			this.usrCalendarAndDateStart = new TalraBex.ControlLib.Misc.CalendarAndDate();
			this.usrCalendarAndDateNext = new TalraBex.ControlLib.Misc.CalendarAndDate();
			this.pnlContents.SuspendLayout();
			this.pnlControls.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dateLastReportDate)).BeginInit();
			this.SuspendLayout();
			//
			// pnlContents
			//
			this.pnlContents.Name = "pnlContents";
			//
			// lblBlurb
			//
			this.lblBlurb.Name = "lblBlurb";
			//
			// pnlControls
			//
			this.pnlControls.Controls.Add(this.usrCalendarAndDateNext);
			this.pnlControls.Controls.Add(this.usrCalendarAndDateStart);
			this.pnlControls.Controls.Add(this.lblLeadershipTitle);
			this.pnlControls.Controls.Add(this.lblLastReportDateTitle);
			this.pnlControls.Controls.Add(this.lblExplanatoryText);
			this.pnlControls.Controls.Add(this.chkNoPreviousReport);
			this.pnlControls.Controls.Add(this.dateLastReportDate);
			this.pnlControls.Controls.Add(this.lblLastReportDate);
			this.pnlControls.Controls.Add(this.lblTeamLeaders);
			this.pnlControls.Controls.Add(this.txtSponsors);
			this.pnlControls.Controls.Add(this.lblSponsors);
			this.pnlControls.Controls.Add(this.txtTeamLeaders);
			this.pnlControls.Controls.Add(this.chkNoNextReportDate);
			this.pnlControls.Name = "pnlControls";
			//
			// lblExplanatoryText
			//
			this.lblExplanatoryText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lblExplanatoryText.Location = new System.Drawing.Point(8, 0);
			this.lblExplanatoryText.Name = "lblExplanatoryText";
			this.lblExplanatoryText.Size = new System.Drawing.Size(528, 28);
			this.lblExplanatoryText.TabIndex = 16;
			this.lblExplanatoryText.Text = "Next step information";
			//
			// chkNoNextReportDate
			//
			this.chkNoNextReportDate.Location = new System.Drawing.Point(264, 238);
			this.chkNoNextReportDate.Name = "chkNoNextReportDate";
			this.chkNoNextReportDate.Size = new System.Drawing.Size(144, 16);
			this.chkNoNextReportDate.TabIndex = 4;
			this.chkNoNextReportDate.Text = "We don\'t know yet";
			this.chkNoNextReportDate.CheckedChanged += new System.EventHandler(this.chkNoNextReportDate_CheckedChanged);
			//
			// txtTeamLeaders
			//
			this.txtTeamLeaders.Location = new System.Drawing.Point(142, 356);
			this.txtTeamLeaders.Multiline = true;
			this.txtTeamLeaders.Name = "txtTeamLeaders";
			this.txtTeamLeaders.Size = new System.Drawing.Size(220, 32);
			this.txtTeamLeaders.TabIndex = 3;
			this.txtTeamLeaders.Text = "";
			this.txtTeamLeaders.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
			//
			// lblTeamLeaders
			//
			this.lblTeamLeaders.Location = new System.Drawing.Point(16, 356);
			this.lblTeamLeaders.Name = "lblTeamLeaders";
			this.lblTeamLeaders.Size = new System.Drawing.Size(118, 16);
			this.lblTeamLeaders.TabIndex = 2;
			//
			// txtSponsors
			//
			this.txtSponsors.Location = new System.Drawing.Point(142, 316);
			this.txtSponsors.Multiline = true;
			this.txtSponsors.Name = "txtSponsors";
			this.txtSponsors.Size = new System.Drawing.Size(220, 32);
			this.txtSponsors.TabIndex = 5;
			this.txtSponsors.Text = "";
			this.txtSponsors.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
			//
			// lblSponsors
			//
			this.lblSponsors.Location = new System.Drawing.Point(16, 316);
			this.lblSponsors.Name = "lblSponsors";
			this.lblSponsors.Size = new System.Drawing.Size(118, 16);
			this.lblSponsors.TabIndex = 4;
			//
			// chkNoPreviousReport
			//
			this.chkNoPreviousReport.Location = new System.Drawing.Point(264, 262);
			this.chkNoPreviousReport.Name = "chkNoPreviousReport";
			this.chkNoPreviousReport.Size = new System.Drawing.Size(144, 16);
			this.chkNoPreviousReport.TabIndex = 25;
			this.chkNoPreviousReport.Text = "We don\'t know yet";
			this.chkNoPreviousReport.CheckedChanged += new System.EventHandler(this.chkNoPreviousReport_CheckedChanged);
			//
			// dateLastReportDate
			//
			this.dateLastReportDate.Location = new System.Drawing.Point(166, 262);
			this.dateLastReportDate.Name = "dateLastReportDate";
			this.dateLastReportDate.Size = new System.Drawing.Size(86, 21);
			this.dateLastReportDate.TabIndex = 24;
			//
			// lblLastReportDate
			//
			this.lblLastReportDate.Location = new System.Drawing.Point(16, 262);
			this.lblLastReportDate.Name = "lblLastReportDate";
			this.lblLastReportDate.Size = new System.Drawing.Size(142, 16);
			this.lblLastReportDate.TabIndex = 23;
			this.lblLastReportDate.Text = "The last Review was on:";
			//
			// lblLastReportDateTitle
			//
			this.lblLastReportDateTitle.Location = new System.Drawing.Point(8, 36);
			this.lblLastReportDateTitle.Name = "lblLastReportDateTitle";
			this.lblLastReportDateTitle.Size = new System.Drawing.Size(528, 16);
			this.lblLastReportDateTitle.TabIndex = 26;
			//
			// lblLeadershipTitle
			//
			this.lblLeadershipTitle.Location = new System.Drawing.Point(8, 292);
			this.lblLeadershipTitle.Name = "lblLeadershipTitle";
			this.lblLeadershipTitle.Size = new System.Drawing.Size(528, 16);
			this.lblLeadershipTitle.TabIndex = 27;
			//
			// usrCalendarAndDateStart
			//
			this.usrCalendarAndDateStart.BackColor = System.Drawing.Color.White;
			this.usrCalendarAndDateStart.DateFormat = null;
			this.usrCalendarAndDateStart.DateLabelText = "Date:";
			this.usrCalendarAndDateStart.EditableDateEditor = true;
			this.usrCalendarAndDateStart.Location = new System.Drawing.Point(16, 62);
			this.usrCalendarAndDateStart.Name = "usrCalendarAndDateStart";
			this.usrCalendarAndDateStart.ShowDateLabel = true;
			this.usrCalendarAndDateStart.Size = new System.Drawing.Size(142, 164);
			this.usrCalendarAndDateStart.TabIndex = 31;
			//
			// usrCalendarAndDateNext
			//
			this.usrCalendarAndDateNext.BackColor = System.Drawing.Color.White;
			this.usrCalendarAndDateNext.DateFormat = null;
			this.usrCalendarAndDateNext.DateLabelText = "Date:";
			this.usrCalendarAndDateNext.EditableDateEditor = true;
			this.usrCalendarAndDateNext.Location = new System.Drawing.Point(264, 62);
			this.usrCalendarAndDateNext.Name = "usrCalendarAndDateNext";
			this.usrCalendarAndDateNext.ShowDateLabel = true;
			this.usrCalendarAndDateNext.Size = new System.Drawing.Size(142, 164);
			this.usrCalendarAndDateNext.TabIndex = 32;
			//
			// ReportDatesPage
			//
			this.Name = "ReportDatesPage";
			this.pnlContents.ResumeLayout(false);
			this.pnlControls.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dateLastReportDate)).EndInit();
			this.ResumeLayout(false);

		}
		//-----------------------------------------------------------------------------------------
		#endregion
	}
}
