/*
 * Edits the current project's working days and first day of the working week, along with two
 * timeline shading settings: non-working-day highlighting and the colour for today's date. The
 * constructor loads the project values into the controls. Initialise then loads the shading values
 * from the control state it is given. SaveChanges compares each control with its source and packs
 * the differences into UpdateCommand objects inside one CommandGroup. Initialise must run before
 * SaveChanges, or no shading values are saved. Every control change calls OnChanged, and a change
 * of week start first notifies the linked date range page.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;

using TalraBex.Commands;
using TalraBex.ControlLib;
using TalraBex.ControlLib.Misc;
using TalraBex.DataModel;
using TalraBex.DataModel.UIState;
using TalraBex.DataModel.Objects;
using TalraBex.Language;
using TalraBex.ConfigLibrary;

using TalraBex.Utils.Trace;

namespace TalraBex.Dialogues.ControlFormat
{
	/// <summary>
	/// Summary description for TimescaleFormatWorkingWeekPage.
	/// </summary>
	public class TimescaleFormatWorkingWeekPage : ControlFormatDialoguePageBase
	{
		#region Controls

		private System.Windows.Forms.Label lblWeekStarts;
		private System.Windows.Forms.ComboBox cbxWeekStart;
		private System.Windows.Forms.CheckBox chkWorkSun;
		private System.Windows.Forms.CheckBox chkWorkSat;
		private System.Windows.Forms.CheckBox chkWorkMon;
		private System.Windows.Forms.CheckBox chkWorkTue;
		private System.Windows.Forms.CheckBox chkWorkThu;
		private System.Windows.Forms.CheckBox chkWorkWed;
		private System.Windows.Forms.CheckBox chkWorkFri;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblCaption;
		private ColourPicker usrColourTodaysDate;
		private System.Windows.Forms.Label lblTodaysDate;
		private System.Windows.Forms.CheckBox chkHighlightWeekends;
		private System.Windows.Forms.Label lblShadingTitle;

		/// <summary>
		/// Backs DateRangePage. Only that property's setter assigns it, so it stays null until a
		/// caller links a page.
		/// </summary>
		protected TimescaleFormatDateRangePage mDateFormatPage;

		#endregion

		/// <summary>
		/// Source and target for the shading controls. It is null until Initialise runs, and stays
		/// null when the state is neither a TimelineControlState nor an
		/// ActivityGroupDetailControlState.
		/// </summary>
		private TimelineControlState mState;

		/// <summary>
		/// Event handlers are attached before the controls are loaded, so loading the project
		/// values fires OnChanged. Dirty is reset afterwards so the page opens unmodified.
		/// </summary>
		public TimescaleFormatWorkingWeekPage()
		{
			Trace.Write(eTraceLevel._2, "TimescaleFormatWorkingWeekPage.TimescaleFormatWorkingWeekPage" );

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Each designer text is replaced by a localised string looked up by key in
			// StringCache.
			chkWorkMon.Text = StringCache.Instance["[unaccessentity.Label.Monday]"];
			chkWorkTue.Text = StringCache.Instance["[unaccessentity.Label.Tuesday]"];
			chkWorkWed.Text = StringCache.Instance["[unaccessentity.Label.Wednesday]"];
			chkWorkThu.Text = StringCache.Instance["[unaccessentity.Label.Thursday]"];
			chkWorkFri.Text = StringCache.Instance["[unaccessentity.Label.Friday]"];
			chkWorkSat.Text = StringCache.Instance["[unaccessentity.Label.Saturday]"];
			chkWorkSun.Text = StringCache.Instance["[unaccessentity.Label.Sunday]"];
			lblWeekStarts.Text = StringCache.Instance["[unaccessentity.Label.Staringday]"];

			// The designer also attaches cbxWeekStart_SelectedIndexChanged, so one change of the
			// week start raises OnChanged twice.
			this.cbxWeekStart.SelectedIndexChanged += new System.EventHandler(this.PageDataChanged);
			this.chkWorkMon.CheckedChanged += new EventHandler(this.PageDataChanged);
			this.chkWorkTue.CheckedChanged += new EventHandler(this.PageDataChanged);
			this.chkWorkWed.CheckedChanged += new EventHandler(this.PageDataChanged);
			this.chkWorkThu.CheckedChanged += new EventHandler(this.PageDataChanged);
			this.chkWorkFri.CheckedChanged += new EventHandler(this.PageDataChanged);
			this.chkWorkSat.CheckedChanged += new EventHandler(this.PageDataChanged);
			this.chkWorkSun.CheckedChanged += new EventHandler(this.PageDataChanged);

			// The boxes start unchecked, so CheckedChanged fires only for days the project marks
			// as working. For example, a Monday-to-Friday project raises five OnChanged calls
			// here, all cleared by the later Dirty reset.
			chkWorkMon.Checked = Interface.Instance.CurrentProject.WorkMondays;
			chkWorkTue.Checked = Interface.Instance.CurrentProject.WorkTuesdays;
			chkWorkWed.Checked = Interface.Instance.CurrentProject.WorkWednesdays;
			chkWorkThu.Checked = Interface.Instance.CurrentProject.WorkThursdays;
			chkWorkFri.Checked = Interface.Instance.CurrentProject.WorkFridays;
			chkWorkSat.Checked = Interface.Instance.CurrentProject.WorkSaturdays;
			chkWorkSun.Checked = Interface.Instance.CurrentProject.WorkSundays;
			
			// The list runs Monday to Sunday, which is not the DayOfWeek numeric order. Sunday
			// sits at index 6 but its enum value is 0, so never treat the index as the enum value.
			cbxWeekStart.Items.Add( System.DayOfWeek.Monday );
			cbxWeekStart.Items.Add( System.DayOfWeek.Tuesday );
			cbxWeekStart.Items.Add( System.DayOfWeek.Wednesday );
			cbxWeekStart.Items.Add( System.DayOfWeek.Thursday );
			cbxWeekStart.Items.Add( System.DayOfWeek.Friday );
			cbxWeekStart.Items.Add( System.DayOfWeek.Saturday );
			cbxWeekStart.Items.Add( System.DayOfWeek.Sunday );

			// The items are boxed DayOfWeek values, so the project's value is matched by equality
			// rather than by its position in the list.
			cbxWeekStart.SelectedItem = Interface.Instance.CurrentProject.FirstDayInWorkingWeek;

			lblCaption.Text = StringCache.Instance["[PageControl.Format.WorkingWeek.Label.Starts]"];

			// This must run after every control has been loaded, or the handlers above leave the
			// page marked as changed.
			Dirty = false;
			FormatSubsectionLabel(lblTitle);
			FormatSubsectionLabel(lblShadingTitle);
			lblTitle.Text = StringCache.Instance["[PageControl.Format.WorkingWeek.Label.Working]"];
			lblShadingTitle.Text = StringCache.Instance["[Form.Format.ApplyTo.Label.HighLightShading]"];
			chkHighlightWeekends.Text = StringCache.Instance["[PageControl.Format.WorkingWeek.CKB.WeekendsInNonWorkingColour]"];
			lblTodaysDate.Text = StringCache.Instance["[PageControl.Format.WorkingWeek.Label.ColourForTodaysDateAndRedLine]"];
			
			Trace.Write(eTraceLevel._2, "TimescaleFormatWorkingWeekPage.TimescaleFormatWorkingWeekPage : AUTOMATION" );
		}

		
		/// <summary>
		/// Reads the shading settings from the timeline state. An activity group detail state
		/// carries its own timeline state, and that nested state is the one used.
		/// </summary>
		public override void Initialise(ControlState xiState)
		{
			base.Initialise (xiState);

			if (xiState is ActivityGroupDetailControlState)
			{
				// The nested state is used instead of the group state itself, so shading edits
				// land on the timeline that the group owns.
				mState = ((ActivityGroupDetailControlState)xiState).TimelineControlState;
			}
			else
			{
				// The as cast yields null for any other state type, which leaves mState null.
				mState = xiState as TimelineControlState;
			}
			
			// When neither kind of state is supplied, the shading controls keep their designer
			// defaults.
			if (mState != null)
			{
				// Setting Checked to a new value raises chkHighlightWeekends_CheckedChanged and so
				// OnChanged. Nothing in this method resets Dirty afterwards.
				chkHighlightWeekends.Checked = mState.HighlightNonWorkingDays;
				usrColourTodaysDate.SelectedColour = mState.ShadeTodayColour;
			}
		}

		/// <summary>
		/// Builds one undoable command group. Project values go in one update command and timeline
		/// state values in another.
		/// </summary>
		public override CommandBase SaveChanges()
		{
			Trace.Write(eTraceLevel._2, "TimescaleFormatWorkingWeekPage.SaveChanges" );

			CommandBase lcCommand = null;
			ArrayList lcCommands = new ArrayList();
			ListDictionary lcWeekValues = new ListDictionary();

			// Only weekday flags that differ from the project are written, so undo restores just
			// the days the user changed.
			if (this.chkWorkMon.Checked != Interface.Instance.CurrentProject.WorkMondays)
			{
				// Each key is the reflected Project property and each value is the new flag. For
				// example, if the project has Saturday off and the user ticks it, the dictionary
				// gets the single entry WorkSaturdays = true.
				lcWeekValues.Add(typeof(Project).GetProperty("WorkMondays"), chkWorkMon.Checked);
			}
			if (this.chkWorkTue.Checked != Interface.Instance.CurrentProject.WorkTuesdays)
			{
				lcWeekValues.Add(typeof(Project).GetProperty("WorkTuesdays"), chkWorkTue.Checked);
			}
			if (this.chkWorkWed.Checked != Interface.Instance.CurrentProject.WorkWednesdays)
			{
				lcWeekValues.Add(typeof(Project).GetProperty("WorkWednesdays"), chkWorkWed.Checked);
			}
			if (this.chkWorkThu.Checked != Interface.Instance.CurrentProject.WorkThursdays)
			{
				lcWeekValues.Add(typeof(Project).GetProperty("WorkThursdays"), chkWorkThu.Checked);
			}
			if (this.chkWorkFri.Checked != Interface.Instance.CurrentProject.WorkFridays)
			{
				lcWeekValues.Add(typeof(Project).GetProperty("WorkFridays"), chkWorkFri.Checked);
			}
			if (this.chkWorkSat.Checked != Interface.Instance.CurrentProject.WorkSaturdays)
			{
				lcWeekValues.Add(typeof(Project).GetProperty("WorkSaturdays"), chkWorkSat.Checked);
			}
			if (this.chkWorkSun.Checked != Interface.Instance.CurrentProject.WorkSundays)
			{
				lcWeekValues.Add(typeof(Project).GetProperty("WorkSundays"), chkWorkSun.Checked);
			}

			// The week start is written even when it is unchanged. The project command is
			// therefore always queued, and a group is always returned.
			lcWeekValues.Add(typeof(Project).GetProperty("FirstDayInWorkingWeek"), this.cbxWeekStart.SelectedItem);

			// One UpdateCommand carries every changed project property, targeting the live current
			// project object.
			lcCommands.Add(new UpdateCommand(Interface.Instance.CurrentProject, lcWeekValues));

			ListDictionary lcStateValues = new ListDictionary();
			if (mState != null && chkHighlightWeekends.Checked != mState.HighlightNonWorkingDays)
			{
				// The property is looked up on the runtime type of mState, which can differ from
				// TimelineControlState when a derived state is passed in.
				lcStateValues.Add(mState.GetType().GetProperty("HighlightNonWorkingDays"), chkHighlightWeekends.Checked);

			}
			// Color equality compares how a colour was created as well as its ARGB value. A named
			// colour and an identical ARGB colour therefore count as different and are written.
			if (mState != null && usrColourTodaysDate.SelectedColour != mState.ShadeTodayColour)
			{
				lcStateValues.Add(mState.GetType().GetProperty("ShadeTodayColour"), usrColourTodaysDate.SelectedColour);

			}

			// The state command is added only when at least one shading value differs.
			if (lcStateValues.Count > 0)
			{
				lcCommands.Add(new UpdateCommand(mState, lcStateValues));
			}
			
			if (lcCommands.Count>0)
			{
				// Bundles the project update and any state update into the single command returned
				// to the caller.
				lcCommand = new CommandGroup(lcCommands);
			}

			Trace.Write(eTraceLevel._2, "TimescaleFormatWorkingWeekPage.SaveChanges   AUTOMATION");
			return lcCommand;
		}

		/// <summary>
		/// The getter casts the selected item, so it throws if nothing is selected.
		/// </summary>
		public DayOfWeek WorkingWeekStart
		{
			get
			{
				// Unboxes the DayOfWeek stored as a list item.
				return (DayOfWeek)this.cbxWeekStart.SelectedItem;
			}
			set
			{
				// Selection is found by equality. All seven DayOfWeek values are in the list, so
				// any defined value finds a match and raises SelectedIndexChanged when the
				// selection moves.
				this.cbxWeekStart.SelectedItem = value;
			}
		}

		/// <summary>
		/// Shared handler for the week-start list and the seven day boxes. It only reports the
		/// change; values are compared with the project in SaveChanges.
		/// </summary>
		private void PageDataChanged(object sender, System.EventArgs e)
		{
			Trace.Write(eTraceLevel._2, "TimescaleFormatWorkingWeekPage.PageDataChanged" );
			OnChanged();
			Trace.Write(eTraceLevel._2, "TimescaleFormatWorkingWeekPage.PageDataChanged   AUTOMATION");
		}

		#region Override Form Methods


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only an explicit dispose releases the designer container. When disposing is false,
			// only the base cleanup runs.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Designer Code

		/// <summary>
		/// Designer layout. Every text assigned here is replaced by a localised string in the
		/// constructor, so edit those keys rather than these literals.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblWeekStarts = new System.Windows.Forms.Label();
			this.cbxWeekStart = new System.Windows.Forms.ComboBox();
			this.chkWorkSun = new System.Windows.Forms.CheckBox();
			this.chkWorkSat = new System.Windows.Forms.CheckBox();
			this.chkWorkMon = new System.Windows.Forms.CheckBox();
			this.chkWorkTue = new System.Windows.Forms.CheckBox();
			this.chkWorkThu = new System.Windows.Forms.CheckBox();
			this.chkWorkWed = new System.Windows.Forms.CheckBox();
			this.chkWorkFri = new System.Windows.Forms.CheckBox();
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblCaption = new System.Windows.Forms.Label();
			this.usrColourTodaysDate = new TalraBex.ControlLib.Misc.ColourPicker();
			this.lblTodaysDate = new System.Windows.Forms.Label();
			this.chkHighlightWeekends = new System.Windows.Forms.CheckBox();
			this.lblShadingTitle = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblWeekStarts
			// 
			this.lblWeekStarts.Location = new System.Drawing.Point(15, 136);
			this.lblWeekStarts.Name = "lblWeekStarts";
			this.lblWeekStarts.Size = new System.Drawing.Size(100, 21);
			this.lblWeekStarts.TabIndex = 13;
			this.lblWeekStarts.Text = "Week starts on:";
			this.lblWeekStarts.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbxWeekStart
			// 
			this.cbxWeekStart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxWeekStart.Location = new System.Drawing.Point(128, 136);
			this.cbxWeekStart.Name = "cbxWeekStart";
			this.cbxWeekStart.Size = new System.Drawing.Size(100, 21);
			this.cbxWeekStart.TabIndex = 18;
			this.cbxWeekStart.SelectedIndexChanged += new System.EventHandler(this.cbxWeekStart_SelectedIndexChanged);
			// 
			// chkWorkSun
			// 
			this.chkWorkSun.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkWorkSun.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkWorkSun.Location = new System.Drawing.Point(224, 86);
			this.chkWorkSun.Name = "chkWorkSun";
			this.chkWorkSun.Size = new System.Drawing.Size(100, 16);
			this.chkWorkSun.TabIndex = 17;
			this.chkWorkSun.Text = "Work Sundays";
			// 
			// chkWorkSat
			// 
			this.chkWorkSat.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkWorkSat.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkWorkSat.Location = new System.Drawing.Point(224, 68);
			this.chkWorkSat.Name = "chkWorkSat";
			this.chkWorkSat.Size = new System.Drawing.Size(100, 16);
			this.chkWorkSat.TabIndex = 16;
			this.chkWorkSat.Text = "Work Saturdays";
			// 
			// chkWorkMon
			// 
			this.chkWorkMon.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkWorkMon.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkWorkMon.Location = new System.Drawing.Point(16, 50);
			this.chkWorkMon.Name = "chkWorkMon";
			this.chkWorkMon.Size = new System.Drawing.Size(100, 16);
			this.chkWorkMon.TabIndex = 11;
			this.chkWorkMon.Text = "Work Mondays";
			// 
			// chkWorkTue
			// 
			this.chkWorkTue.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkWorkTue.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkWorkTue.Location = new System.Drawing.Point(16, 68);
			this.chkWorkTue.Name = "chkWorkTue";
			this.chkWorkTue.Size = new System.Drawing.Size(100, 16);
			this.chkWorkTue.TabIndex = 12;
			this.chkWorkTue.Text = "Work Tuesdays";
			// 
			// chkWorkThu
			// 
			this.chkWorkThu.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkWorkThu.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkWorkThu.Location = new System.Drawing.Point(16, 104);
			this.chkWorkThu.Name = "chkWorkThu";
			this.chkWorkThu.Size = new System.Drawing.Size(100, 16);
			this.chkWorkThu.TabIndex = 14;
			this.chkWorkThu.Text = "Work Thursdays";
			// 
			// chkWorkWed
			// 
			this.chkWorkWed.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkWorkWed.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkWorkWed.Location = new System.Drawing.Point(16, 86);
			this.chkWorkWed.Name = "chkWorkWed";
			this.chkWorkWed.Size = new System.Drawing.Size(100, 16);
			this.chkWorkWed.TabIndex = 13;
			this.chkWorkWed.Text = "Work Wednesdays";
			// 
			// chkWorkFri
			// 
			this.chkWorkFri.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkWorkFri.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkWorkFri.Location = new System.Drawing.Point(224, 50);
			this.chkWorkFri.Name = "chkWorkFri";
			this.chkWorkFri.Size = new System.Drawing.Size(100, 16);
			this.chkWorkFri.TabIndex = 15;
			this.chkWorkFri.Text = "Work Fridays";
			// 
			// lblTitle
			// 
			this.lblTitle.Location = new System.Drawing.Point(8, 0);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(368, 16);
			this.lblTitle.TabIndex = 42;
			// 
			// lblCaption
			// 
			this.lblCaption.Location = new System.Drawing.Point(15, 24);
			this.lblCaption.Name = "lblCaption";
			this.lblCaption.Size = new System.Drawing.Size(362, 16);
			this.lblCaption.TabIndex = 41;
			this.lblCaption.Text = "Caption";
			// 
			// usrColourTodaysDate
			// 
			this.usrColourTodaysDate.Location = new System.Drawing.Point(170, 224);
			this.usrColourTodaysDate.Name = "usrColourTodaysDate";
			this.usrColourTodaysDate.SelectedColour = System.Drawing.Color.Empty;
			this.usrColourTodaysDate.Size = new System.Drawing.Size(176, 32);
			this.usrColourTodaysDate.TabIndex = 21;
			this.usrColourTodaysDate.OnColourValueChanged += new System.EventHandler(this.usrColourTodaysDate_OnColourValueChanged);
			// 
			// lblTodaysDate
			// 
			this.lblTodaysDate.Location = new System.Drawing.Point(15, 228);
			this.lblTodaysDate.Name = "lblTodaysDate";
			this.lblTodaysDate.Size = new System.Drawing.Size(140, 23);
			this.lblTodaysDate.TabIndex = 1;
			this.lblTodaysDate.Text = "Colour for today\'s date and red line:";
			this.lblTodaysDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// chkHighlightWeekends
			// 
			this.chkHighlightWeekends.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkHighlightWeekends.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkHighlightWeekends.Location = new System.Drawing.Point(16, 198);
			this.chkHighlightWeekends.Name = "chkHighlightWeekends";
			this.chkHighlightWeekends.Size = new System.Drawing.Size(308, 24);
			this.chkHighlightWeekends.TabIndex = 20;
			this.chkHighlightWeekends.Text = "Weekends in non-working colour";
			this.chkHighlightWeekends.CheckedChanged += new System.EventHandler(this.chkHighlightWeekends_CheckedChanged);
			// 
			// lblShadingTitle
			// 
			this.lblShadingTitle.Location = new System.Drawing.Point(8, 176);
			this.lblShadingTitle.Name = "lblShadingTitle";
			this.lblShadingTitle.Size = new System.Drawing.Size(368, 16);
			this.lblShadingTitle.TabIndex = 43;
			this.lblShadingTitle.Text = "Highlight non-working days as shading in timeline:";
			// 
			// TimescaleFormatWorkingWeekPage
			// 
			this.Controls.Add(this.lblShadingTitle);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.lblCaption);
			this.Controls.Add(this.chkWorkFri);
			this.Controls.Add(this.chkWorkWed);
			this.Controls.Add(this.chkWorkThu);
			this.Controls.Add(this.chkWorkTue);
			this.Controls.Add(this.chkWorkMon);
			this.Controls.Add(this.chkWorkSat);
			this.Controls.Add(this.chkWorkSun);
			this.Controls.Add(this.cbxWeekStart);
			this.Controls.Add(this.lblWeekStarts);
			this.Controls.Add(this.usrColourTodaysDate);
			this.Controls.Add(this.chkHighlightWeekends);
			this.Controls.Add(this.lblTodaysDate);
			this.Name = "TimescaleFormatWorkingWeekPage";
			this.Size = new System.Drawing.Size(392, 366);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The date range page is told about the new week start before the change is reported, so
		/// it can update first. No page may be linked yet, for example while the constructor loads
		/// the first selection.
		/// </summary>
		protected void cbxWeekStart_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Trace.Write(eTraceLevel._2, "TimescaleFormatWorkingWeekPage.cbxWeekStart_SelectedIndexChanged" );

			// A linked date range page is told about the new week start before OnChanged is
			// raised.
			if (DateRangePage != null)
			{
				DateRangePage.WeekStartChanged();
			}

			OnChanged();

			Trace.Write(eTraceLevel._2, "TimescaleFormatWorkingWeekPage.cbxWeekStart_SelectedIndexChanged   AUTOMATION");
		}

		/// <summary>
		/// The colour is not compared with the state here. Any colour change marks the page
		/// changed, and SaveChanges decides whether it differs.
		/// </summary>
		private void usrColourTodaysDate_OnColourValueChanged(object sender, System.EventArgs e)
		{
			this.OnChanged();
		}

		private void chkHighlightWeekends_CheckedChanged(object sender, System.EventArgs e)
		{
			// Like the colour handler, this marks the page changed without checking whether the
			// value matches mState.
			this.OnChanged();
		}

		/// <summary>
		/// This is optional and may stay null. Callers must check it before use.
		/// </summary>
		public TimescaleFormatDateRangePage DateRangePage
		{
			get
			{
				Trace.Write(eTraceLevel._4, "TimescaleFormatWorkingWeekPage.DateRangePage" );
				// Returns null when no page has been linked, so callers such as
				// cbxWeekStart_SelectedIndexChanged test it first.
				return mDateFormatPage;
			}
			set
			{
				Trace.Write(eTraceLevel._3, "TimescaleFormatWorkingWeekPage.DateRangePage" );
				mDateFormatPage = value;
			}
		}
	}
}
