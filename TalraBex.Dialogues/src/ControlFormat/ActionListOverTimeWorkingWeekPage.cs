/*
 * A settings page for choosing which weekdays are working days, which day starts the week, and
 * whether non-working days are shaded. The constructor loads the day checkboxes and the week start
 * from the current project, and Initialise loads the shading flag from the control state.
 * SaveChanges compares the widgets with those same sources and turns the differences into update
 * commands, wrapped in one CommandGroup. Edits to the checkboxes and to the week-start list call
 * OnChanged. A new week start is also passed to the linked date range page, if one has been set
 * through DateRangePage.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;

using TalraBex.Utils.Trace;
using TalraBex.Commands;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.UIState;
using TalraBex.Language;

using DayOfWeek = System.DayOfWeek;

namespace TalraBex.Dialogues.ControlFormat
{
	/// <summary>
	/// Dialogue page for the working week settings of the action list over time control.
	/// </summary>
	public class ActionListOverTimeWorkingWeekPage : ControlFormatDialoguePageBase
	{
		private System.ComponentModel.Container components;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblCaption;
		private System.Windows.Forms.Panel pnlContents;
		private System.Windows.Forms.Label lblShadingTitle;
		private System.Windows.Forms.CheckBox chkWorkFri;
		private System.Windows.Forms.CheckBox chkWorkWed;
		private System.Windows.Forms.CheckBox chkWorkThu;
		private System.Windows.Forms.CheckBox chkWorkTue;
		private System.Windows.Forms.CheckBox chkWorkMon;
		private System.Windows.Forms.CheckBox chkWorkSat;
		private System.Windows.Forms.CheckBox chkWorkSun;
		private System.Windows.Forms.ComboBox cbxWeekStart;
		private System.Windows.Forms.Label lblWeekStarts;
		private System.Windows.Forms.CheckBox chkHighlightWeekends;
		/// <summary>
		/// Linked date range page that is told when the week start changes. It stays null until
		/// DateRangePage is set, and the handler checks for that.
		/// </summary>
		protected TimescaleFormatDateRangePage mDateFormatPage;
		/// <summary>
		/// Set by Initialise and null when the state passed in is not an
		/// ActionListOverTimeControlState. While it is null, the shading flag is neither loaded nor
		/// saved.
		/// </summary>
		private ActionListOverTimeControlState mState;

		public ActionListOverTimeWorkingWeekPage()
		{
			Trace.Write(eTraceLevel.INFORMATION, "ActionListOverTimeWorkingWeekPage.ActionListOverTimeDatesPage()");
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			chkWorkMon.Text = StringCache.Instance[StringId.WorkingWeekCaptionMonday];
			chkWorkTue.Text = StringCache.Instance[StringId.WorkingWeekCaptionTuesday];
			chkWorkWed.Text = StringCache.Instance[StringId.WorkingWeekCaptionWednesday];
			chkWorkThu.Text = StringCache.Instance[StringId.WorkingWeekCaptionThursday];
			chkWorkFri.Text = StringCache.Instance[StringId.WorkingWeekCaptionFriday];
			chkWorkSat.Text = StringCache.Instance[StringId.WorkingWeekCaptionSaturday];
			chkWorkSun.Text = StringCache.Instance[StringId.WorkingWeekCaptionSunday];
			lblWeekStarts.Text = StringCache.Instance[StringId.WorkingWeekCaptionWeekStart];

			// Handlers are attached before the values below are loaded, so loading them fires the
			// handlers. DateRangePage cannot have been set yet at this point, so only OnChanged
			// runs.
			cbxWeekStart.SelectedIndexChanged += new EventHandler(this.cbxWeekStart_SelectedIndexChanged);
			chkWorkMon.CheckedChanged+=new EventHandler(this.PageDataChanged);
			chkWorkTue.CheckedChanged+=new EventHandler(this.PageDataChanged);
			chkWorkWed.CheckedChanged+=new EventHandler(this.PageDataChanged);
			chkWorkThu.CheckedChanged+=new EventHandler(this.PageDataChanged);
			chkWorkFri.CheckedChanged+=new EventHandler(this.PageDataChanged);
			chkWorkSat.CheckedChanged+=new EventHandler(this.PageDataChanged);
			chkWorkSun.CheckedChanged+=new EventHandler(this.PageDataChanged);
			chkHighlightWeekends.CheckedChanged+=new EventHandler(this.PageDataChanged);

			chkWorkMon.Checked = Interface.Instance.CurrentProject.WorkMondays;
			chkWorkTue.Checked = Interface.Instance.CurrentProject.WorkTuesdays;
			chkWorkWed.Checked = Interface.Instance.CurrentProject.WorkWednesdays;
			chkWorkThu.Checked = Interface.Instance.CurrentProject.WorkThursdays;
			chkWorkFri.Checked = Interface.Instance.CurrentProject.WorkFridays;
			chkWorkSat.Checked = Interface.Instance.CurrentProject.WorkSaturdays;
			chkWorkSun.Checked = Interface.Instance.CurrentProject.WorkSundays;

			// The list shows Monday to Sunday, whatever the enum's own numbering (System.DayOfWeek
			// puts Sunday at zero). Items are boxed DayOfWeek values, so the SelectedItem
			// assignment below matches by value.
			cbxWeekStart.Items.Add(DayOfWeek.Monday);
			cbxWeekStart.Items.Add(DayOfWeek.Tuesday);
			cbxWeekStart.Items.Add(DayOfWeek.Wednesday);
			cbxWeekStart.Items.Add(DayOfWeek.Thursday);
			cbxWeekStart.Items.Add(DayOfWeek.Friday);
			cbxWeekStart.Items.Add(DayOfWeek.Saturday);
			cbxWeekStart.Items.Add(DayOfWeek.Sunday);
			cbxWeekStart.SelectedItem = Interface.Instance.CurrentProject.FirstDayInWorkingWeek;

			lblCaption.Text = StringCache.Instance[StringId.WorkingWeekLblCaptionWorkingDays];
			using (Graphics g = lblCaption.CreateGraphics())
			{
				StringFormat format = new StringFormat();
				format.LineAlignment = StringAlignment.Near;
				format.Alignment = StringAlignment.Near;
				// The panel is moved up by the label's designer height and then down by the
				// measured height. This keeps it directly under the caption however many lines the
				// text wraps to. For example, Top 36 minus 16 gives 20, and adding a measured 42
				// puts the panel at 62.
				pnlContents.Top = pnlContents.Top - lblCaption.Height;
				// MeasureString wraps at the label's width and returns a float height, which the
				// cast truncates (41.6 becomes 41).
				lblCaption.Height = (int)(g.MeasureString(lblCaption.Text, lblCaption.Font, lblCaption.Width, format)).Height;
				pnlContents.Top = pnlContents.Top + lblCaption.Height;
			}
			// Setting the checkboxes and the week start above raised OnChanged, so the page
			// is marked clean again to count only the user's own edits.
			Dirty = false;

			DialoguePageBase.FormatSubsectionLabel(lblTitle);
			DialoguePageBase.FormatSubsectionLabel(lblShadingTitle);
			lblTitle.Text = StringCache.Instance[StringId.WorkingWeekLblTitleDays];
			lblShadingTitle.Text = StringCache.Instance[StringId.WorkingWeekLblShadingNonWorking];
			chkHighlightWeekends.Text = StringCache.Instance[StringId.WorkingWeekLblHighlightWeekend];

			Trace.Write(eTraceLevel.INFORMATION, "ActionListOverTimeWorkingWeekPage.ActionListOverTimeDatesPage() - Completed");
		}

		public override void Initialise(ControlState xiState)
		{
			// The base setup runs first, then the state is cast with "as" so that an unrelated
			// state type leaves mState null instead of throwing.
			base.Initialise (xiState);
			mState = xiState as ActionListOverTimeControlState;
			if (mState != null)
			{
				// Assigning Checked raises PageDataChanged, and with it OnChanged, only when the
				// value differs from the box's current state.
				chkHighlightWeekends.Checked = mState.ShadeNonWorkingDay;
			}
		}

		/// <summary>
		/// Builds the commands that apply this page's edits. Each working-day flag is included only
		/// when it differs from the project. The week start is always included, so the project
		/// UpdateCommand is always created and the method always returns a CommandGroup, never
		/// null. For example, if only Saturday is newly ticked, the project dictionary holds
		/// WorkSaturdays = true plus FirstDayInWorkingWeek.
		/// </summary>
		public override CommandBase SaveChanges()
		{
			Trace.Write(eTraceLevel.INFORMATION, "ActionListOverTimeWorkingWeekPage.SaveChanges()");
			CommandBase command = null;
			ArrayList commands = new ArrayList();
			ListDictionary dictionaryProject = new ListDictionary();
			if (chkWorkMon.Checked != Interface.Instance.CurrentProject.WorkMondays)
			{
				// Keys are PropertyInfo objects looked up by name. Renaming a Project property
				// without changing the string makes GetProperty return null, and
				// ListDictionary.Add rejects a null key.
				dictionaryProject.Add(typeof(Project).GetProperty("WorkMondays"), chkWorkMon.Checked);
			}
			if (chkWorkTue.Checked != Interface.Instance.CurrentProject.WorkTuesdays)
			{
				dictionaryProject.Add(typeof(Project).GetProperty("WorkTuesdays"), chkWorkTue.Checked);
			}
			if (chkWorkWed.Checked != Interface.Instance.CurrentProject.WorkWednesdays)
			{
				dictionaryProject.Add(typeof(Project).GetProperty("WorkWednesdays"), chkWorkWed.Checked);
			}
			if (chkWorkThu.Checked != Interface.Instance.CurrentProject.WorkThursdays)
			{
				dictionaryProject.Add(typeof(Project).GetProperty("WorkThursdays"), chkWorkThu.Checked);
			}
			if (chkWorkFri.Checked != Interface.Instance.CurrentProject.WorkFridays)
			{
				dictionaryProject.Add(typeof(Project).GetProperty("WorkFridays"), chkWorkFri.Checked);
			}
			if (chkWorkSat.Checked != Interface.Instance.CurrentProject.WorkSaturdays)
			{
				dictionaryProject.Add(typeof(Project).GetProperty("WorkSaturdays"), chkWorkSat.Checked);
			}
			if (chkWorkSun.Checked != Interface.Instance.CurrentProject.WorkSundays)
			{
				dictionaryProject.Add(typeof(Project).GetProperty("WorkSundays"), chkWorkSun.Checked);
			}
			// Added unconditionally and without a comparison. It holds the boxed DayOfWeek, or
			// null if nothing is selected.
			dictionaryProject.Add(typeof(Project).GetProperty("FirstDayInWorkingWeek"), cbxWeekStart.SelectedItem);
			commands.Add(new UpdateCommand(Interface.Instance.CurrentProject, dictionaryProject));

			ListDictionary dictionaryState = new ListDictionary();
			// The short-circuit on mState stops the comparison from dereferencing a missing state.
			// The state command is only added when the flag actually changed.
			if ( mState != null && chkHighlightWeekends.Checked != mState.ShadeNonWorkingDay )
			{
				dictionaryState.Add(typeof(ActionListOverTimeControlState).GetProperty("ShadeNonWorkingDay"), chkHighlightWeekends.Checked);
			}
			if ( dictionaryState.Count > 0 )
			{
				commands.Add(new UpdateCommand(mState, dictionaryState));
			}

			if (commands.Count > 0)
			{
				command = new CommandGroup(commands);
			}
			Trace.Write(eTraceLevel.INFORMATION, "ActionListOverTimeWorkingWeekPage.SaveChanges() - Completed");
			return command;
		}

		/// <summary>
		/// The getter unboxes SelectedItem, so it throws when nothing is selected. The setter
		/// selects the matching item, which fires cbxWeekStart_SelectedIndexChanged when the index
		/// changes.
		/// </summary>
		public DayOfWeek WorkingWeekStart
		{
			get { return (DayOfWeek)cbxWeekStart.SelectedItem; }
			set { cbxWeekStart.SelectedItem = value; }
		}

		/// <summary>
		/// All day checkboxes and the shading checkbox report through this one
		/// handler.
		/// </summary>
		private void PageDataChanged(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.INFORMATION, "ActionListOverTimeWorkingWeekPage.PageDataChanged()");
			OnChanged();
			Trace.Write(eTraceLevel.INFORMATION, "ActionListOverTimeWorkingWeekPage.PageDataChanged() - Completed");
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblCaption = new System.Windows.Forms.Label();
			this.pnlContents = new System.Windows.Forms.Panel();
			this.lblShadingTitle = new System.Windows.Forms.Label();
			this.chkWorkFri = new System.Windows.Forms.CheckBox();
			this.chkWorkWed = new System.Windows.Forms.CheckBox();
			this.chkWorkThu = new System.Windows.Forms.CheckBox();
			this.chkWorkTue = new System.Windows.Forms.CheckBox();
			this.chkWorkMon = new System.Windows.Forms.CheckBox();
			this.chkWorkSat = new System.Windows.Forms.CheckBox();
			this.chkWorkSun = new System.Windows.Forms.CheckBox();
			this.cbxWeekStart = new System.Windows.Forms.ComboBox();
			this.lblWeekStarts = new System.Windows.Forms.Label();
			this.chkHighlightWeekends = new System.Windows.Forms.CheckBox();
			this.pnlContents.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.Location = new System.Drawing.Point( 0, 0 );
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(368, 16);
			this.lblTitle.TabIndex = 42;
			// 
			// lblCaption
			// 
			this.lblCaption.Location = new System.Drawing.Point(8, 20);
			this.lblCaption.Name = "lblCaption";
			this.lblCaption.Size = new System.Drawing.Size(362, 16);
			this.lblCaption.TabIndex = 41;
			// 
			// pnlContents
			// 
			this.pnlContents.Controls.Add(this.lblShadingTitle);
			this.pnlContents.Controls.Add(this.chkWorkFri);
			this.pnlContents.Controls.Add(this.chkWorkWed);
			this.pnlContents.Controls.Add(this.chkWorkThu);
			this.pnlContents.Controls.Add(this.chkWorkTue);
			this.pnlContents.Controls.Add(this.chkWorkMon);
			this.pnlContents.Controls.Add(this.chkWorkSat);
			this.pnlContents.Controls.Add(this.chkWorkSun);
			this.pnlContents.Controls.Add(this.cbxWeekStart);
			this.pnlContents.Controls.Add(this.lblWeekStarts);
			this.pnlContents.Controls.Add(this.chkHighlightWeekends);
			this.pnlContents.Location = new System.Drawing.Point(0, 36);
			this.pnlContents.Name = "pnlContents";
			this.pnlContents.Size = new System.Drawing.Size(390, 308);
			this.pnlContents.TabIndex = 44;
			// 
			// lblShadingTitle
			// 
			this.lblShadingTitle.Location = new System.Drawing.Point(2, 136);
			this.lblShadingTitle.Name = "lblShadingTitle";
			this.lblShadingTitle.Size = new System.Drawing.Size(368, 16);
			this.lblShadingTitle.TabIndex = 54;
			// 
			// chkWorkFri
			// 
			this.chkWorkFri.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkWorkFri.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkWorkFri.Location = new System.Drawing.Point(228, 10);
			this.chkWorkFri.Name = "chkWorkFri";
			this.chkWorkFri.Size = new System.Drawing.Size(100, 16);
			this.chkWorkFri.TabIndex = 49;
			this.chkWorkFri.Text = "Friday";
			// 
			// chkWorkWed
			// 
			this.chkWorkWed.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkWorkWed.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkWorkWed.Location = new System.Drawing.Point(18, 46);
			this.chkWorkWed.Name = "chkWorkWed";
			this.chkWorkWed.Size = new System.Drawing.Size(100, 16);
			this.chkWorkWed.TabIndex = 47;
			this.chkWorkWed.Text = "Wednesday";
			// 
			// chkWorkThu
			// 
			this.chkWorkThu.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkWorkThu.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkWorkThu.Location = new System.Drawing.Point(18, 64);
			this.chkWorkThu.Name = "chkWorkThu";
			this.chkWorkThu.Size = new System.Drawing.Size(100, 16);
			this.chkWorkThu.TabIndex = 48;
			this.chkWorkThu.Text = "Thursday";
			// 
			// chkWorkTue
			// 
			this.chkWorkTue.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkWorkTue.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkWorkTue.Location = new System.Drawing.Point(18, 28);
			this.chkWorkTue.Name = "chkWorkTue";
			this.chkWorkTue.Size = new System.Drawing.Size(100, 16);
			this.chkWorkTue.TabIndex = 45;
			this.chkWorkTue.Text = "Tuesday";
			// 
			// chkWorkMon
			// 
			this.chkWorkMon.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkWorkMon.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkWorkMon.Location = new System.Drawing.Point(18, 10);
			this.chkWorkMon.Name = "chkWorkMon";
			this.chkWorkMon.Size = new System.Drawing.Size(100, 16);
			this.chkWorkMon.TabIndex = 44;
			this.chkWorkMon.Text = "Monday";
			// 
			// chkWorkSat
			// 
			this.chkWorkSat.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkWorkSat.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkWorkSat.Location = new System.Drawing.Point(228, 28);
			this.chkWorkSat.Name = "chkWorkSat";
			this.chkWorkSat.Size = new System.Drawing.Size(100, 16);
			this.chkWorkSat.TabIndex = 50;
			this.chkWorkSat.Text = "Saturday";
			// 
			// chkWorkSun
			// 
			this.chkWorkSun.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkWorkSun.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkWorkSun.Location = new System.Drawing.Point(228, 46);
			this.chkWorkSun.Name = "chkWorkSun";
			this.chkWorkSun.Size = new System.Drawing.Size(100, 16);
			this.chkWorkSun.TabIndex = 51;
			this.chkWorkSun.Text = "Sunday";
			// 
			// cbxWeekStart
			// 
			this.cbxWeekStart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxWeekStart.Location = new System.Drawing.Point(130, 96);
			this.cbxWeekStart.Name = "cbxWeekStart";
			this.cbxWeekStart.Size = new System.Drawing.Size(100, 21);
			this.cbxWeekStart.TabIndex = 52;
			// 
			// lblWeekStarts
			// 
			this.lblWeekStarts.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblWeekStarts.Location = new System.Drawing.Point(18, 96);
			this.lblWeekStarts.Name = "lblWeekStarts";
			this.lblWeekStarts.Size = new System.Drawing.Size(100, 21);
			this.lblWeekStarts.TabIndex = 46;
			this.lblWeekStarts.Text = "Week Starts:";
			this.lblWeekStarts.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// chkHighlightWeekends
			// 
			this.chkHighlightWeekends.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkHighlightWeekends.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkHighlightWeekends.Location = new System.Drawing.Point(16, 156);
			this.chkHighlightWeekends.Name = "chkHighlightWeekends";
			this.chkHighlightWeekends.Size = new System.Drawing.Size(312, 46);
			this.chkHighlightWeekends.TabIndex = 53;
			this.chkHighlightWeekends.Text = "Highlight Working Days";
			// 
			// ActionListOverTimeWorkingWeekPage
			// 
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.lblCaption);
			this.Controls.Add(this.pnlContents);
			this.Name = "ActionListOverTimeWorkingWeekPage";
			this.Size = new System.Drawing.Size(392, 366);
			this.pnlContents.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The linked page is notified before OnChanged, so it can react to the new week start
		/// before the change is reported. When no page is linked, only OnChanged runs.
		/// </summary>
		protected void cbxWeekStart_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Trace.Write(eTraceLevel.INFORMATION, "ActionListOverTimeWorkingWeekPage.cbxWeekStart_SelectedIndexChanged()");
			if (this.DateRangePage != null)
			{
				this.DateRangePage.WeekStartChanged();
			}
			OnChanged();
			Trace.Write(eTraceLevel.INFORMATION, "ActionListOverTimeWorkingWeekPage.cbxWeekStart_SelectedIndexChanged() - Completed");
		}

		private void usrColourTodaysDate_OnColourValueChanged(object sender, System.EventArgs e)
		{
			OnChanged();
		}

		/// <summary>
		/// The setter only stores the reference. Null is allowed and simply turns off week-start
		/// notification.
		/// </summary>
		public TimescaleFormatDateRangePage DateRangePage
		{
			get 
			{
				Trace.Write(eTraceLevel.DEBUG, "ActionListOverTimeWorkingWeekPage.get DateRangePage()");
				return mDateFormatPage; 
			}
			set
			{
				Trace.Write(eTraceLevel.MF_LIFECYCLE, "ActionListOverTimeWorkingWeekPage.set DateRangePage()");
				mDateFormatPage = value;
			}
		}
	}
}
