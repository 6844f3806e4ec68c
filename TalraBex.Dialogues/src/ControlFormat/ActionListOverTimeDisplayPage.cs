/*
 * Loads an action-list-over-time state into radio buttons, check boxes and a weekend combo, tracks
 * the user's edits, and on save builds an update command that holds only the properties that
 * differ from the loaded state. Initialise must run first: it stores the state in mState, which
 * SaveChanges uses as the baseline for every comparison. Changing the display mode or weekend
 * raises TypeChanged straight away with the current timescale and weekend start day, and most
 * handlers call OnChanged to flag the page for commit. Grouping by contact disables the date and
 * timeline sort options and forces alphabetic sorting. The sort choice made before that switch is
 * remembered and restored when activity group is chosen again.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Collections.Specialized;

using TalraBex.Language;
using TalraBex.Utils;
using static TalraBex.Constants;
using TalraBex.Controller;
using TalraBex.Commands;
using TalraBex.Common;
using TalraBex.Common.MessageBox;
using TalraBex.DataModel.UIState;

namespace TalraBex.Dialogues.ControlFormat
{
    /// <summary>
    /// Control format page for the display options of the action list over time.
    /// </summary>
	public class ActionListOverTimeDisplayPage : ControlFormatDialoguePageBase
	{
		private System.Windows.Forms.Label lblDisplayCaption;
		private System.Windows.Forms.Label lblSort;
		private System.Windows.Forms.Label lblGroupBy;
		private System.Windows.Forms.Label lblDisplayMode;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label lblWeekend;
		private System.Windows.Forms.RadioButton rad7DayWeek;
		private System.Windows.Forms.ComboBox cmbWeekend;
		private System.Windows.Forms.RadioButton radOneWeek;
		private System.Windows.Forms.RadioButton radFourWeek;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.CheckBox chkShowAGArrows;
		private System.Windows.Forms.CheckBox chkUseTimelineColours;
		private System.Windows.Forms.RadioButton radContact;
		private System.Windows.Forms.RadioButton radActivityGroup;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.RadioButton radDateDesc;
		private System.Windows.Forms.RadioButton radDateAsc;
		private System.Windows.Forms.RadioButton radTimeline;
		private System.Windows.Forms.RadioButton radAlphabetic;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.RadioButton radAsc;
		private System.Windows.Forms.RadioButton radDesc;
		/// <summary>
		/// Sort option that was checked before grouping switched to contact. It is restored and
		/// cleared when activity group grouping is checked again; null means there is nothing to
		/// restore.
		/// </summary>
		private System.Windows.Forms.RadioButton radLastSelected = null;        

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// State passed to Initialise, or null if it was not an ActionListOverTimeControlState.
		/// SaveChanges compares every control against it.
		/// </summary>
		private ActionListOverTimeControlState mState;

		#region Events
		/// <summary>
		/// Carries the timescale implied by the display-mode radios and the weekend start day taken
		/// from the combo.
		/// </summary>
		public delegate void ALOTTypeChanged(	eTimeScaleType xiTimescaleType, 
												System.DayOfWeek xiWeekendStartDay);

		/// <summary>
		/// Raised by the display-mode and weekend handlers, and only when at least one subscriber
		/// is attached.
		/// </summary>
		public event ALOTTypeChanged TypeChanged
		{
			add
			{
				mTypeChanged += value;
			}
			remove
			{
				mTypeChanged -= value;
			}
		}
		private ALOTTypeChanged mTypeChanged;
		#endregion
		
		public ActionListOverTimeDisplayPage()        
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Designer captions such as "Weekend:" are overwritten here with strings from
			// StringCache.
			radActivityGroup.Text = StringCache.Instance.GetString("DIALOGUES_ALOT_PAGE_RAD_ACTIVITY_GROUP");
			radContact.Text = StringCache.Instance.GetString("DIALOGUES_ALOT_PAGE_RAD_CONTACT");
			chkShowAGArrows.Text = StringCache.Instance.GetString("DIALOGUES_ALOT_PAGE_CHK_SHOW_AG_ARROWS");
            chkUseTimelineColours.Text = StringCache.Instance.GetString("DIALOGUES_ALOT_PAGE_CHK_USE_TIMELINE_COLOURS");
			lblGroupBy.Text = StringCache.Instance.GetString("DIALOGUES_ALOT_PAGE_LBL_GROUPBY");
			lblSort.Text= StringCache.Instance.GetString("DIALOGUES_ALOT_PAGE_LBL_SORT");
			radFourWeek.Text = StringCache.Instance.GetString("DIALOGUES_ALOT_PAGE_RAD_FOURWEEK");
			radOneWeek.Text = StringCache.Instance.GetString("DIALOGUES_ALOT_PAGE_RAD_ONEWEEK");
			lblWeekend.Text = StringCache.Instance.GetString("DIALOGUES_ALOT_PAGE_LBL_WEEKEND");
			rad7DayWeek.Text = StringCache.Instance.GetString("DIALOGUES_ALOT_PAGE_RAD_7DAYWEEK");
			radTimeline.Text = StringCache.Instance["DIALOGUES_ALOT_PAGE_RAD_TIMELINE"];
			radAlphabetic.Text = StringCache.Instance["DIALOGUES_ALOT_PAGE_RAD_ALPHABETIC"];
			radAsc.Text = StringCache.Instance["DIALOGUES_ALOT_PAGE_RAD_ASC"];
			radDesc.Text = StringCache.Instance["DIALOGUES_ALOT_PAGE_RAD_DESC"];
			radDateAsc.Text = StringCache.Instance["DIALOGUES_ALOT_PAGE_RAD_DATEASC"];
			radDateDesc.Text = StringCache.Instance["DIALOGUES_ALOT_PAGE_RAD_DATEDESC"];
			lblDisplayMode.Text = StringCache.Instance.GetString("DIALOGUES_ALOT_PAGE_LBL_DISPLAYMODE");
			lblDisplayCaption.Text = StringCache.Instance["DIALOGUES_ALOT_PAGE_LBL_DISPLAY_CAPTION"];


			// The three display-mode radios share one handler. CheckedChanged fires both for the
			// button being unchecked and for the one being checked, so a single mode switch runs
			// the handler twice.
			radFourWeek.CheckedChanged += new System.EventHandler(this.radDisplayMode_CheckedChanged);
			radOneWeek.CheckedChanged += new System.EventHandler(this.radDisplayMode_CheckedChanged);
			rad7DayWeek.CheckedChanged += new System.EventHandler(this.radDisplayMode_CheckedChanged);
			radActivityGroup.CheckedChanged += new EventHandler(radActivityGroup_CheckedChanged);
			chkShowAGArrows.CheckedChanged += new EventHandler(chkShowAGArrows_CheckedChanged);
			chkUseTimelineColours.CheckedChanged += new EventHandler(chkUseTimelineColours_CheckedChanged);

			// Each item is a Pair whose Key is the first day of the weekend and whose Value is the
			// caption. For example, Saturday formats the item string with "Saturday" and "Sunday".
			ArrayList arrWeekendLookup = new ArrayList();
			arrWeekendLookup.Add(new Pair(DayOfWeek.Saturday, 
								string.Format(StringCache.Instance["DIALOGUES_ALOT_PAGE_CMB_WEEKEND_ITEM"],
												DayOfWeek.Saturday.ToString(), DayOfWeek.Sunday.ToString())));
			arrWeekendLookup.Add(new Pair(DayOfWeek.Friday, 
								string.Format(StringCache.Instance["DIALOGUES_ALOT_PAGE_CMB_WEEKEND_ITEM"],
												DayOfWeek.Friday.ToString(), DayOfWeek.Saturday.ToString())));
	        
			cmbWeekend.DataSource = arrWeekendLookup;
			// ValueMember "Key" makes SelectedValue return the DayOfWeek, which the handlers and
			// SaveChanges cast directly. The handler is attached after DataSource is set, so
			// binding the list does not run it during construction.
			cmbWeekend.ValueMember = "Key";
			cmbWeekend.DisplayMember = "Value";
			cmbWeekend.SelectedIndexChanged += new EventHandler(cmbWeekend_SelectedIndexChanged);

			// Set dialogue heading font
			FormatSubsectionLabel(lblGroupBy);
			FormatSubsectionLabel(lblSort);
			FormatSubsectionLabel(lblDisplayMode);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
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
			this.lblDisplayCaption = new System.Windows.Forms.Label();
			this.lblSort = new System.Windows.Forms.Label();
			this.lblGroupBy = new System.Windows.Forms.Label();
			this.lblDisplayMode = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.lblWeekend = new System.Windows.Forms.Label();
			this.rad7DayWeek = new System.Windows.Forms.RadioButton();
			this.cmbWeekend = new System.Windows.Forms.ComboBox();
			this.radOneWeek = new System.Windows.Forms.RadioButton();
			this.radFourWeek = new System.Windows.Forms.RadioButton();
			this.panel2 = new System.Windows.Forms.Panel();
			this.chkShowAGArrows = new System.Windows.Forms.CheckBox();
            this.chkUseTimelineColours = new System.Windows.Forms.CheckBox();
			this.radContact = new System.Windows.Forms.RadioButton();
			this.radActivityGroup = new System.Windows.Forms.RadioButton();
			this.panel3 = new System.Windows.Forms.Panel();
			this.panel4 = new System.Windows.Forms.Panel();
			this.radDesc = new System.Windows.Forms.RadioButton();
			this.radAsc = new System.Windows.Forms.RadioButton();
			this.radDateDesc = new System.Windows.Forms.RadioButton();
			this.radDateAsc = new System.Windows.Forms.RadioButton();
			this.radAlphabetic = new System.Windows.Forms.RadioButton();
			this.radTimeline = new System.Windows.Forms.RadioButton();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel4.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblDisplayCaption
			// 
			this.lblDisplayCaption.Location = new System.Drawing.Point(6, 8);
			this.lblDisplayCaption.Name = "lblDisplayCaption";
			this.lblDisplayCaption.Size = new System.Drawing.Size(548, 40);
			this.lblDisplayCaption.TabIndex = 19;
			this.lblDisplayCaption.Text = "lblDisplayCaption";
			// 
			// lblSort
			// 
			this.lblSort.Location = new System.Drawing.Point(8, 244);
			this.lblSort.Name = "lblSort";
			this.lblSort.Size = new System.Drawing.Size(528, 16);
			this.lblSort.TabIndex = 36;
			this.lblSort.Text = "label1";
			// 
			// lblGroupBy
			// 
			this.lblGroupBy.Location = new System.Drawing.Point(8, 162);
			this.lblGroupBy.Name = "lblGroupBy";
			this.lblGroupBy.Size = new System.Drawing.Size(528, 16);
			this.lblGroupBy.TabIndex = 35;
			this.lblGroupBy.Text = "label1";
			// 
			// lblDisplayMode
			// 
			this.lblDisplayMode.Location = new System.Drawing.Point(8, 52);
			this.lblDisplayMode.Name = "lblDisplayMode";
			this.lblDisplayMode.Size = new System.Drawing.Size(528, 16);
			this.lblDisplayMode.TabIndex = 34;
			this.lblDisplayMode.Text = "label1";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.lblWeekend);
			this.panel1.Controls.Add(this.rad7DayWeek);
			this.panel1.Controls.Add(this.cmbWeekend);
			this.panel1.Controls.Add(this.radOneWeek);
			this.panel1.Controls.Add(this.radFourWeek);
			this.panel1.Location = new System.Drawing.Point(10, 72);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(566, 82);
			this.panel1.TabIndex = 37;
			// 
			// lblWeekend
			// 
			this.lblWeekend.Location = new System.Drawing.Point(40, 40);
			this.lblWeekend.Name = "lblWeekend";
			this.lblWeekend.Size = new System.Drawing.Size(70, 20);
			this.lblWeekend.TabIndex = 32;
			this.lblWeekend.Text = "Weekend:";
			this.lblWeekend.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// rad7DayWeek
			// 
			this.rad7DayWeek.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rad7DayWeek.Location = new System.Drawing.Point(8, 64);
			this.rad7DayWeek.Name = "rad7DayWeek";
			this.rad7DayWeek.Size = new System.Drawing.Size(348, 14);
			this.rad7DayWeek.TabIndex = 31;
			// 
			// cmbWeekend
			// 
			this.cmbWeekend.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbWeekend.Location = new System.Drawing.Point(112, 40);
			this.cmbWeekend.Name = "cmbWeekend";
			this.cmbWeekend.Size = new System.Drawing.Size(148, 21);
			this.cmbWeekend.TabIndex = 30;
			// 
			// radOneWeek
			// 
			this.radOneWeek.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radOneWeek.Location = new System.Drawing.Point(8, 22);
			this.radOneWeek.Name = "radOneWeek";
			this.radOneWeek.Size = new System.Drawing.Size(348, 14);
			this.radOneWeek.TabIndex = 29;
			this.radOneWeek.Text = "Weekend:";
			// 
			// radFourWeek
			// 
			this.radFourWeek.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radFourWeek.Location = new System.Drawing.Point(8, 2);
			this.radFourWeek.Name = "radFourWeek";
			this.radFourWeek.Size = new System.Drawing.Size(348, 14);
			this.radFourWeek.TabIndex = 28;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.chkShowAGArrows);
            this.panel2.Controls.Add(this.chkUseTimelineColours);
			this.panel2.Controls.Add(this.radContact);
			this.panel2.Controls.Add(this.radActivityGroup);
			this.panel2.Location = new System.Drawing.Point(10, 180);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(560, 60);
			this.panel2.TabIndex = 38;
			// 
			// chkShowAGArrows
			// 
			this.chkShowAGArrows.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkShowAGArrows.Location = new System.Drawing.Point(40, 22);
			this.chkShowAGArrows.Name = "chkShowAGArrows";
			this.chkShowAGArrows.Size = new System.Drawing.Size(102, 14);
			this.chkShowAGArrows.TabIndex = 25;
			this.chkShowAGArrows.Text = "Weekend:";
			// 
			// chkUseTimelineColours
			// 
			this.chkUseTimelineColours.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkUseTimelineColours.Location = new System.Drawing.Point(160, 22);
			this.chkUseTimelineColours.Name = "chkUseTimelineColours";
			this.chkUseTimelineColours.Size = new System.Drawing.Size(300, 14);
			this.chkUseTimelineColours.TabIndex = 25;
			this.chkUseTimelineColours.Text = "Weekend:";
			// 
			// radContact
			// 
			this.radContact.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radContact.Location = new System.Drawing.Point(8, 40);
			this.radContact.Name = "radContact";
			this.radContact.Size = new System.Drawing.Size(154, 14);
			this.radContact.TabIndex = 24;
			// 
			// radActivityGroup
			// 
			this.radActivityGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radActivityGroup.Location = new System.Drawing.Point(8, 4);
			this.radActivityGroup.Name = "radActivityGroup";
			this.radActivityGroup.Size = new System.Drawing.Size(154, 14);
			this.radActivityGroup.TabIndex = 23;
			this.radActivityGroup.Text = "Weekend:";
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.panel4);
			this.panel3.Controls.Add(this.radDateDesc);
			this.panel3.Controls.Add(this.radDateAsc);
			this.panel3.Controls.Add(this.radAlphabetic);
			this.panel3.Controls.Add(this.radTimeline);
			this.panel3.Location = new System.Drawing.Point(10, 266);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(562, 144);
			this.panel3.TabIndex = 39;
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.radDesc);
			this.panel4.Controls.Add(this.radAsc);
			this.panel4.Location = new System.Drawing.Point(40, 80);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(242, 46);
			this.panel4.TabIndex = 38;
			// 
			// radDesc
			// 
			this.radDesc.Enabled = false;
			this.radDesc.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radDesc.Location = new System.Drawing.Point(0, 20);
			this.radDesc.Name = "radDesc";
			this.radDesc.Size = new System.Drawing.Size(164, 16);
			this.radDesc.TabIndex = 37;
			this.radDesc.CheckedChanged += new System.EventHandler(this.radDesc_CheckedChanged);
			// 
			// radAsc
			// 
			this.radAsc.Enabled = false;
			this.radAsc.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radAsc.Location = new System.Drawing.Point(0, 0);
			this.radAsc.Name = "radAsc";
			this.radAsc.Size = new System.Drawing.Size(164, 16);
			this.radAsc.TabIndex = 36;
			this.radAsc.CheckedChanged += new System.EventHandler(this.radAsc_CheckedChanged);
			// 
			// radDateDesc
			// 
			this.radDateDesc.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radDateDesc.Location = new System.Drawing.Point(8, 40);
			this.radDateDesc.Name = "radDateDesc";
			this.radDateDesc.Size = new System.Drawing.Size(164, 16);
			this.radDateDesc.TabIndex = 37;
			// 
			// radDateAsc
			// 
			this.radDateAsc.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radDateAsc.Location = new System.Drawing.Point(8, 20);
			this.radDateAsc.Name = "radDateAsc";
			this.radDateAsc.Size = new System.Drawing.Size(164, 16);
			this.radDateAsc.TabIndex = 36;
			// 
			// radAlphabetic
			// 
			this.radAlphabetic.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radAlphabetic.Location = new System.Drawing.Point(8, 60);
			this.radAlphabetic.Name = "radAlphabetic";
			this.radAlphabetic.Size = new System.Drawing.Size(164, 16);
			this.radAlphabetic.TabIndex = 34;
			this.radAlphabetic.CheckedChanged += new System.EventHandler(this.radAlphabetic_CheckedChanged);
			// 
			// radTimeline
			// 
			this.radTimeline.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radTimeline.Location = new System.Drawing.Point(8, 0);
			this.radTimeline.Name = "radTimeline";
			this.radTimeline.Size = new System.Drawing.Size(164, 16);
			this.radTimeline.TabIndex = 33;
			// 
			// ActionListOverTimeDisplayPage
			// 
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.lblGroupBy);
			this.Controls.Add(this.lblDisplayMode);
			this.Controls.Add(this.lblDisplayCaption);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.lblSort);
			this.Name = "ActionListOverTimeDisplayPage";
			this.Size = new System.Drawing.Size(564, 460);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Event Handler Code
		/// <summary>
		/// Maps the checked radio to a timescale: the 7-day radio gives SevenDayWeek, the one-week
		/// radio gives FiveDayWeek, and otherwise the FourWeekMonth default stays.
		/// </summary>
		private void radDisplayMode_CheckedChanged(object sender, System.EventArgs e)
		{
			// fire changed event to the calling class
			if (mTypeChanged != null)
			{
				eTimeScaleType type = eTimeScaleType.FourWeekMonth;
				if (rad7DayWeek.Checked)
				{
					type = eTimeScaleType.SevenDayWeek;
				}
				else if (radOneWeek.Checked)
				{
					type = eTimeScaleType.FiveDayWeek;
				}

				// With ValueMember set to "Key", SelectedValue is the Pair's DayOfWeek key, for
				// example Friday for the Friday/Saturday item.
				System.DayOfWeek weekendStartDay = (System.DayOfWeek)cmbWeekend.SelectedValue;

				mTypeChanged(type, weekendStartDay);

				// only allow changing the weekend days in the five day view
				cmbWeekend.Enabled = radOneWeek.Checked;
			}

			// flag dirty state to commit changes
			OnChanged();
		}

		/// <summary>
		/// Each control assignment below can fire its CheckedChanged or SelectedIndexChanged
		/// handler. Those handlers may raise TypeChanged and call OnChanged while the page is being
		/// loaded.
		/// </summary>
		public override void Initialise(ControlState xiState)
		{
			// Ensure is action list over time state
			base.Initialise (xiState);
			ActionListOverTimeControlState state = xiState as ActionListOverTimeControlState;
			mState = state;
			// If the state is not of this type, mState is null and the controls keep their
			// designer defaults.
			if (state == null) return;

			// set radio buttons to correct values
			chkShowAGArrows.Checked = state.ShowActivityGroupArrows;
			chkUseTimelineColours.Checked = state.UseTimelineColours;
			cmbWeekend.SelectedValue = state.WeekendStartDay;
			// Any timescale other than FourWeekMonth or SevenDayWeek, including NoScale, selects
			// the one-week radio.
			if (mState.TimeScaleType == eTimeScaleType.FourWeekMonth)
			{
				radFourWeek.Checked = true;
			}
			else if (mState.TimeScaleType == eTimeScaleType.SevenDayWeek)
			{
				rad7DayWeek.Checked = true;
			}
			else
			{
				radOneWeek.Checked = true;
			}
			
			// Any GroupBy other than ActivityGroup selects the contact radio.
			if (state.GroupBy == eColumn.ActivityGroup)
			{
				radActivityGroup.Checked = true;
			}
			else
			{
				radContact.Checked = true;
			}

			// Only allow ordering by date when grouped by activity group
			if (state.GroupBy == eColumn.Contact)
			{
				radDateAsc.Enabled = false;
				radDateDesc.Enabled = false;
				radTimeline.Enabled = false;
				chkShowAGArrows.Enabled = false;
				chkUseTimelineColours.Enabled = false;
			}
			
			// For NameDesc, checking radAlphabetic first makes its handler enable the direction
			// pair and check radAsc. Checking radDesc then unchecks radAsc, because both share
			// panel4. Sort values not listed here leave the sort radios as they were.
			switch (state.SortOrderType)
			{
				case eALoTSortOrder.StartTime:
					radTimeline.Checked = true;
					break;
				case eALoTSortOrder.NameAsc:
					radAlphabetic.Checked = true;
					radAsc.Checked = true;
					break;
				case eALoTSortOrder.NameDesc:
					radAlphabetic.Checked = true;
					radDesc.Checked = true;
					break;
				case eALoTSortOrder.DateAsc:
					radDateAsc.Checked = true;
					break;
				case eALoTSortOrder.DateDesc:
					radDateDesc.Checked = true;
					break;
			}

			Dirty = true;
		}

		/// <summary>
		/// Returns null when nothing differs from mState. Otherwise the command holds a
		/// ListDictionary that maps each changed property's PropertyInfo, looked up by its name
		/// constant, to the new value.
		/// </summary>
		public override CommandBase SaveChanges()
		{
			CommandBase command = null;
			
			// First call the base class to update the title text if changed
			base.SaveChanges ();
			
			// Record the changes to the timescale type and workling days.
			ListDictionary changes = new ListDictionary();

			eTimeScaleType timeScaleType;

			if (radFourWeek.Checked)
			{
				timeScaleType = eTimeScaleType.FourWeekMonth;
			}
			else if (radOneWeek.Checked)
			{
				timeScaleType = eTimeScaleType.FiveDayWeek;
			}
			else if (rad7DayWeek.Checked)
			{
				timeScaleType = eTimeScaleType.SevenDayWeek;
			}
			else
			{
				// NoScale is recorded only when none of the three display-mode radios is checked.
				timeScaleType = eTimeScaleType.NoScale;
			}
			if (mState.TimeScaleType != timeScaleType)
			{
				changes.Add(typeof(ActionListOverTimeControlState).GetProperty(ActionListOverTimeControlState.cstrTimeScale), timeScaleType);
				// The new timescale is also pushed to ApplicationStateManager at this point, while
				// the command is being built.
				ApplicationStateManager.Instance.ActionListOverTimeViewMode = timeScaleType;
			}

			// GroupBy state change?
			if ((mState.GroupBy == eColumn.ActivityGroup) != radActivityGroup.Checked)
			{
				changes.Add(typeof(ActionListOverTimeControlState).GetProperty(ActionListOverTimeControlState.cstrGroupBy), 
						(radActivityGroup.Checked ? eColumn.ActivityGroup : eColumn.Contact));
			}
			// Show activity group arrows
			if (mState.ShowActivityGroupArrows != chkShowAGArrows.Checked)
			{
				changes.Add(typeof(ActionListOverTimeControlState).GetProperty(ActionListOverTimeControlState.cstrShowAGArrows), 
						chkShowAGArrows.Checked);
			}
			// Timeline colours
			if (mState.UseTimelineColours != chkUseTimelineColours.Checked)
			{
				changes.Add(typeof(ActionListOverTimeControlState).GetProperty(ActionListOverTimeControlState.cstrUseTimelineColours), 
						chkUseTimelineColours.Checked);
			}
			// Sort order
			// Determine the correct state
			eALoTSortOrder sortOrder = eALoTSortOrder.StartTime;
			if (radTimeline.Checked)
			{
				sortOrder = eALoTSortOrder.StartTime;
			}
			else if (radAsc.Checked && radAlphabetic.Checked)
			{
				sortOrder = eALoTSortOrder.NameAsc;
			}
			else if (radDesc.Checked && radAlphabetic.Checked)
			{
				sortOrder = eALoTSortOrder.NameDesc;
			}
			else if (radDateAsc.Checked)
			{
				sortOrder = eALoTSortOrder.DateAsc;
			}
			else if (radDateDesc.Checked)
			{
				sortOrder = eALoTSortOrder.DateDesc;
			}

			// Make sure the sort order is indeed valid (if Group By is Contact then the sort order can't be by time-line or date)
			if ((radContact.Checked) && 
				sortOrder != eALoTSortOrder.NameAsc && sortOrder != eALoTSortOrder.NameDesc && sortOrder != eALoTSortOrder.Activity)
			{
				sortOrder = eALoTSortOrder.NameAsc;
			}

			if (sortOrder != mState.SortOrderType)
			{
				changes.Add(typeof(ActionListOverTimeControlState).GetProperty(ActionListOverTimeControlState.cstrSortOrder), sortOrder);
			}

			// Working days
			System.DayOfWeek weekendStartDay = (System.DayOfWeek)cmbWeekend.SelectedValue;
			if (mState.WeekendStartDay != weekendStartDay)
			{
				changes.Add(typeof(ActionListOverTimeControlState).GetProperty(ActionListOverTimeControlState.cstrWeekendStartDay), 
							weekendStartDay);
			}

			// Update the state if there are changes
			if (changes.Count > 0)
			{
				// The returned command, not this page, carries the changes to mState.
				command = new UpdateCommand(mState, changes);
			}
			return command;
		}

		/// <summary>
		/// Runs when radActivityGroup becomes unchecked (contact chosen) and again when it becomes
		/// checked.
		/// </summary>
		private void radActivityGroup_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!radActivityGroup.Checked)
			{
				// The 'group by contact has been selected - only sort order option is alphabetical.
				// Note which option was selected prior to the change
				if (radDateAsc.Checked)
				{
					radLastSelected = radDateAsc;
				}
				else if (radDateDesc.Checked)
				{
					radLastSelected = radDateDesc;
				}
				else
				{
					// Any earlier choice other than the two date options is recorded as the
					// timeline option.
					radLastSelected = radTimeline;
				}
				
				// Checking radAlphabetic runs its handler, which enables the ascending/descending
				// pair and defaults to ascending when neither is checked.
				radAlphabetic.Checked = true;

				radDateAsc.Enabled = false;
				radDateDesc.Enabled = false;
				radTimeline.Enabled = false;
				chkShowAGArrows.Enabled = false;
				chkUseTimelineColours.Enabled = false;
			}
			else
			{
				// The 'group by activity group' has been selected.
				// Enable other options and reselect the previous option if there was one.
				radDateAsc.Enabled = true;
				radDateDesc.Enabled = true;
				radTimeline.Enabled = true;
				chkShowAGArrows.Enabled = true;
				chkUseTimelineColours.Enabled = true;

				if (radLastSelected != null)
				{
					// Checking the remembered radio unchecks radAlphabetic, because they share
					// panel3. Its handler then disables the ascending/descending pair.
					radLastSelected.Checked = true;
					radLastSelected = null;
				}
			}
			OnChanged();
		}

		/// <summary>
		/// Uses the same timescale mapping as the display-mode handler but leaves the combo's
		/// enabled state unchanged. It also runs when Initialise sets SelectedValue to a different
		/// item.
		/// </summary>
		private void cmbWeekend_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// fire changed event to the calling class
			if (mTypeChanged != null)
			{
				eTimeScaleType type = eTimeScaleType.FourWeekMonth;
				if (rad7DayWeek.Checked)
				{
					type = eTimeScaleType.SevenDayWeek;
				}
				else if (radOneWeek.Checked)
				{
					type = eTimeScaleType.FiveDayWeek;
				}

				System.DayOfWeek weekendStartDay = (System.DayOfWeek)cmbWeekend.SelectedValue;

				mTypeChanged(type, weekendStartDay);
			}

			OnChanged();
		}

		/// <summary>
		/// Each of these handlers only flags the page as changed.
		/// </summary>
		private void radTimeline_CheckedChanged(object sender, System.EventArgs e)
		{
			OnChanged();
		}

		private void radAlphaAsc_CheckedChanged(object sender, System.EventArgs e)
		{
			OnChanged();
		}

		private void radAlphaDesc_CheckedChanged(object sender, System.EventArgs e)
		{
			OnChanged();
		}

		private void radDateAsc_CheckedChanged(object sender, System.EventArgs e)
		{
			OnChanged();
		}

		private void radDateDesc_CheckedChanged(object sender, System.EventArgs e)
		{
			OnChanged();
		}

		private void chkShowAGArrows_CheckedChanged(object sender, System.EventArgs e)
		{
			OnChanged();
		}

		private void radContact_CheckedChanged(object sender, System.EventArgs e)
		{
			OnChanged();
		}

		private void cmdMoreInfo_Click(object sender, System.EventArgs e)
		{
			// Shows localised help text and a title, passing an empty string as the third
			// argument.
			TextDisplayBox.Show(StringCache.Instance["DIALOGUES_ALOT_PAGE_MOREINFO_TEXT"],
								StringCache.Instance["DIALOGUES_ALOT_PAGE_MOREINFO_TITLE"],"");
		}
		#endregion

		/// <summary>
		/// Runs on both check and uncheck, so the direction pair is enabled only while alphabetic
		/// is selected. When it is unchecked, the pair is disabled but keeps its checked state,
		/// which SaveChanges allows for.
		/// </summary>
		private void radAlphabetic_CheckedChanged(object sender, System.EventArgs e)
		{
			radAsc.Enabled		= radAlphabetic.Checked;
			radDesc.Enabled		= radAlphabetic.Checked;

			// On the first selection neither direction is set, so ascending becomes the default.
			if (!radAsc.Checked && !radDesc.Checked)
			{
				radAsc.Checked = true;
			}

			OnChanged();	
		}

		private void radAsc_CheckedChanged(object sender, System.EventArgs e)
		{
			// OnChanged is skipped when both direction radios are clear.
			if (radDesc.Checked || radAsc.Checked)
			{
				OnChanged();	
			}
		}

		private void radDesc_CheckedChanged(object sender, System.EventArgs e)
		{
			OnChanged();		
		}

		/// <summary>
		/// Flags the page as changed so that SaveChanges will compare this box against
		/// mState.UseTimelineColours.
		/// </summary>
		private void chkUseTimelineColours_CheckedChanged(object sender, System.EventArgs e)
		{
			OnChanged();		
		}
	}
}
