/*
 * Edits how a timeline control lays out its events: a default event width, the meeting and
 * milestone row heights, and whether exact meeting and milestone dates are shown. Initialise finds
 * the TimelineControlState and copies its values onto three sliders and two check boxes. The
 * sliders show each stored ratio times 100, as a percentage. Any slider or check box change calls
 * OnChanged. SaveChanges compares the controls with that same state, divides the slider values
 * back by 100, and returns one grouped update command holding only the properties that differ.
 */
namespace TalraBex.Dialogues.ControlFormat
{
	using System;
	using System.Collections;
	using System.Collections.Specialized;
	using System.ComponentModel;
	using System.Windows.Forms;

	using TalraBex.Commands;
	using TalraBex.Language;
	using TalraBex.Dialogues.ControlFormat.DialogueControls;
	using TalraBex.DataModel.UIState;
	using TalraBex.Utils.Trace;


	/// <summary>
	/// Dialogue page for the event settings of a timeline control.
	/// </summary>
	public class TimelineControlFormatEventsPage : ControlFormatDialoguePageBase
	{
		#region Member Controls 

		private System.Windows.Forms.CheckBox chkShowMilestoneDates;
		private System.Windows.Forms.CheckBox chkShowMeetingDates;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Label lblPercentageEventWidth;
		private System.Windows.Forms.Label lblEventWidth;
		private System.Windows.Forms.Label lblPercentageMeetingHeight;
		private System.Windows.Forms.Label lblMeetingRowHeight;
		private System.Windows.Forms.Label lblPercentageMilestoneHeight;
		private System.Windows.Forms.Label lblMilestoneRowHeight;

		private System.Windows.Forms.Label lblEventsExpanation;

		private System.Windows.Forms.Label lblDatesHeader;
		private System.Windows.Forms.Label lblDatesFooter;
		private System.Windows.Forms.Label label1;

		/// <summary>
		/// Each slider holds a percentage, 100 times the ratio kept in the state, shown to one
		/// decimal place.
		/// </summary>
		private DialogueControls.DialogueSlider sldMeetingRowHeight;
		private DialogueControls.DialogueSlider sldMilestoneRowHeight;
		private DialogueControls.DialogueSlider sldEventWidth;

		#endregion

		#region Plumbing 

		/// <summary>
		/// Constructor for the TimelineControlFormatEventsPage class.
		/// </summary>
		public TimelineControlFormatEventsPage()
		{
			Trace.Write( eTraceLevel.INFORMATION, "TimelineControlFormatEventsPage.TimelineControlFormatEventsPage", "");

			// This call is very important, as it setups up all the controls on the dialog
			// DO NOT remove it! Needed by .Net WindowsForms editor!
			this.InitializeComponent();

			// Label texts come from StringCache and replace the placeholder texts set by
			// InitializeComponent. This is why these assignments must come after that call.
			lblEventWidth.Text = StringCache.Instance[StringCache.TimelineDefaultEventWidth];
			lblMeetingRowHeight.Text = StringCache.Instance[StringCache.TimelineDefaultMeetingRowHeight];
			lblMilestoneRowHeight.Text = StringCache.Instance[StringCache.TimelineDefaultMilestoneRowHeight];

			lblPercentageEventWidth.Text = StringCache.Instance[StringCache.TimelinePercentageEventWidth];
			lblPercentageMeetingHeight.Text = StringCache.Instance[StringCache.TimelinePercentageRowHeight];
			lblPercentageMilestoneHeight.Text = StringCache.Instance[StringCache.TimelinePercentageRowHeight];
			lblEventsExpanation.Text = StringCache.Instance[StringCache.TimelineEventsExpanation];
			lblDatesHeader.Text = StringCache.Instance[StringCache.TimelineDatesExpanation];
			lblDatesFooter.Text = StringCache.Instance[StringCache.TimelineDatesFooter];

			DialoguePageBase.FormatSubsectionLabel(lblEventsExpanation);
			DialoguePageBase.FormatSubsectionLabel(lblDatesHeader);

			chkShowMeetingDates.Text = StringCache.Instance[TalraBex.Constants.Language.Tags.DIALOGUE_TIMELINE_SHOW_MEETING_DATES_CHECK];
			chkShowMilestoneDates.Text = StringCache.Instance[TalraBex.Constants.Language.Tags.DIALOGUE_TIMELINE_SHOW_MILESTONE_DATES_CHECK];

			// These limits replace the 0 to 100 range set by the designer. Rounding to one decimal
			// place gives event width limits of 2.0 to 10.0 percent.
			this.sldEventWidth.Minimum = Math.Round((decimal)1.9999999552965164, 1); 
			this.sldEventWidth.Maximum = Math.Round((decimal)10.000000149011612, 1); 

			// Both row height sliders are limited in the same way, rounding to 2.5 through 8.0
			// percent.
			this.sldMeetingRowHeight.Minimum = Math.Round((decimal)2.500000037252903, 1); 
			this.sldMeetingRowHeight.Maximum = Math.Round((decimal)7.999999821186066, 1); 

			this.sldMilestoneRowHeight.Minimum = Math.Round((decimal)2.500000037252903, 1); 
			this.sldMilestoneRowHeight.Maximum = Math.Round((decimal)7.999999821186066, 1); 

			// All three sliders share one handler, so any slider move reports the page as changed.
			sldEventWidth.ValueChanged += new EventHandler( Slider_ValueChanged );
			sldMeetingRowHeight.ValueChanged += new EventHandler( Slider_ValueChanged );
			sldMilestoneRowHeight.ValueChanged += new EventHandler( Slider_ValueChanged );

			Trace.Write( eTraceLevel.INFORMATION, "TimelineControlFormatEventsPage.TimelineControlFormatEventsPage", "End");
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer container is released only on an explicit dispose, not during
			// finalization.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}

		#endregion

		/// <summary>
		/// Converts the slider percentage back to a ratio; for example, a slider at 5.0 returns
		/// 0.05.
		/// </summary>
		public float MeetingHeight
		{
			get
			{
				Trace.Write( eTraceLevel.VERBOSE, "TimelineControlFormatEventsPage.MeetingHeight", "");
				return (float)sldMeetingRowHeight.Value/100;
			}
		}

		public float MilestoneHeight
		{
			get
			{
				Trace.Write( eTraceLevel.VERBOSE, "TimelineControlFormatEventsPage.MilestoneHeight", "");
				return (float)sldMilestoneRowHeight.Value/100;
			}
		}

		public eShowProjectProcess ShowProjectProcess
		{
			get
			{
				Trace.Write( eTraceLevel.VERBOSE, "TimelineControlFormatEventsPage.ShowProjectProcess", "");
				eShowProjectProcess theShowProjectProcess = eShowProjectProcess.UNDEFINED;

				return theShowProjectProcess;
			}
		}

		/// <summary>
		/// Initialise the page from the given control state.
		/// </summary>
		public override void Initialise( ControlState xiState )
		{
			Trace.Write( eTraceLevel.INFORMATION, "TimelineControlFormatEventsPage.Initialise", "");

			base.Initialise(xiState);
			// An activity group detail state carries its own timeline state, which is the one
			// edited here. Any other state is cast with as, so a non-timeline state leaves mState
			// null.
			if(xiState is ActivityGroupDetailControlState)
				mState = ((ActivityGroupDetailControlState)xiState).TimelineControlState;
			else
				mState = xiState as TimelineControlState;
			// With no timeline state, the controls keep their current values, but the page is
			// still marked clean below.
			if(mState != null)
			{
				this.chkShowMeetingDates.Checked = mState.ShowMeetingDates ;
				this.chkShowMilestoneDates.Checked = mState.ShowMilestoneDates;

				// A stored ratio of 0.05 becomes 5.00 on the slider. Arrow steps move by 0.1 and
				// ticks fall every 1 percent.
				this.sldEventWidth.Value = Math.Round((Decimal)(mState.EventWidthRatio*100), 2); 
				this.sldEventWidth.Increment = (decimal)( 1.0 / 10); 
				this.sldEventWidth.TickFrequency = (decimal)( 1 ); 

				this.sldMeetingRowHeight.Value = Math.Round((Decimal)(mState.MeetingRowHeight*100), 2); 
				this.sldMeetingRowHeight.Increment = (decimal)( 1.0 / 10); 
				this.sldMeetingRowHeight.TickFrequency = (decimal)( 1 ); 

				this.sldMilestoneRowHeight.Value = Math.Round((Decimal)(mState.MilestoneRowHeight*100), 2); 
				this.sldMilestoneRowHeight.Increment = (decimal)( 1.0 / 10); 
				this.sldMilestoneRowHeight.TickFrequency = (decimal)( 1 ); 
			}

			// This is cleared after the controls are filled, so values loaded from the state start
			// the page unchanged.
			this.Dirty = false;

			Trace.Write( eTraceLevel.INFORMATION, "TimelineControlFormatEventsPage.Initialise", "End");
		}

		/// <summary>
		/// Save any changes made on this dialogue page.
		/// </summary>
		/// <returns>Returns the coommands that represent the changes made.</returns>
		public override CommandBase SaveChanges()
		{
			Trace.Write( eTraceLevel.INFORMATION, "TimelineControlFormatEventsPage.SaveChanges", "");

			// Stays null when there is no state or when nothing on the page differs from it, so
			// callers get nothing to run.
			CommandBase theRetCmd = null;
			if(mState != null)
			{
				// Maps each changed property of TimelineControlState, found by name through
				// reflection, to its new value. Each property is added at most once, so
				// ListDictionary.Add meets no duplicate key.
				ListDictionary theUpdateSet = new ListDictionary();
				if(this.chkShowMeetingDates.Checked != mState.ShowMeetingDates)
				{
					theUpdateSet.Add(typeof(TimelineControlState).GetProperty(PropertyNames.ShowMeetingDates), this.chkShowMeetingDates.Checked);
				}
				if(this.chkShowMilestoneDates.Checked != mState.ShowMilestoneDates)
				{
					theUpdateSet.Add(typeof(TimelineControlState).GetProperty(PropertyNames.ShowMilestoneDates), this.chkShowMilestoneDates.Checked);
				}
				// The decimal is divided by 100 before the cast to float, so both the comparison
				// and the saved value use the same figure; for example, 3.5 becomes 0.035f.
				if( ((float)(this.sldEventWidth.Value/100) != mState.EventWidthRatio) )
				{
					theUpdateSet.Add(typeof(TimelineControlState).GetProperty(PropertyNames.EventWidthRatio), (float)(this.sldEventWidth.Value/100));
				}
				if( ((float)(this.sldMeetingRowHeight.Value/100) != mState.MeetingRowHeight) )
				{
					theUpdateSet.Add(typeof(TimelineControlState).GetProperty(PropertyNames.MeetingRowHeight), (float)(this.sldMeetingRowHeight.Value/100));
				}
				if( ((float)(this.sldMilestoneRowHeight.Value/100) != mState.MilestoneRowHeight) )
				{
					theUpdateSet.Add(typeof(TimelineControlState).GetProperty(PropertyNames.MilestoneRowHeight), (float)(this.sldMilestoneRowHeight.Value/100));
				}

				// A command is built only when at least one property changed.
				if(theUpdateSet.Count > 0)
				{
					// The single UpdateCommand applies every collected change to mState, wrapped
					// in a CommandGroup as the page's return value.
					UpdateCommand theChangeCmd = new UpdateCommand(mState, theUpdateSet);
					ArrayList theList = new ArrayList();
					theList.Add(theChangeCmd);
					theRetCmd = new CommandGroup(theList);
				}
			}

			Trace.Write( eTraceLevel.INFORMATION, "TimelineControlFormatEventsPage.SaveChanges", "End");
			return theRetCmd;
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblPercentageEventWidth = new System.Windows.Forms.Label();
			this.lblEventsExpanation = new System.Windows.Forms.Label();
			this.chkShowMilestoneDates = new System.Windows.Forms.CheckBox();
			this.chkShowMeetingDates = new System.Windows.Forms.CheckBox();
			this.lblEventWidth = new System.Windows.Forms.Label();
			this.lblMeetingRowHeight = new System.Windows.Forms.Label();
			this.lblPercentageMeetingHeight = new System.Windows.Forms.Label();
			this.lblMilestoneRowHeight = new System.Windows.Forms.Label();
			this.lblPercentageMilestoneHeight = new System.Windows.Forms.Label();
			this.lblDatesHeader = new System.Windows.Forms.Label();
			this.lblDatesFooter = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.sldEventWidth = new TalraBex.Dialogues.ControlFormat.DialogueControls.DialogueSlider();
			this.sldMeetingRowHeight = new TalraBex.Dialogues.ControlFormat.DialogueControls.DialogueSlider();
			this.sldMilestoneRowHeight = new TalraBex.Dialogues.ControlFormat.DialogueControls.DialogueSlider();
			this.SuspendLayout();
			// 
			// lblPercentageEventWidth
			// 
			this.lblPercentageEventWidth.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblPercentageEventWidth.Location = new System.Drawing.Point(424, 28);
			this.lblPercentageEventWidth.Name = "lblPercentageEventWidth";
			this.lblPercentageEventWidth.Size = new System.Drawing.Size(100, 20);
			this.lblPercentageEventWidth.TabIndex = 12;
			this.lblPercentageEventWidth.Text = "% page width";
			// 
			// lblEventsExpanation
			// 
			this.lblEventsExpanation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblEventsExpanation.Location = new System.Drawing.Point(8, 0);
			this.lblEventsExpanation.Name = "lblEventsExpanation";
			this.lblEventsExpanation.Size = new System.Drawing.Size(544, 16);
			this.lblEventsExpanation.TabIndex = 9;
			this.lblEventsExpanation.Text = "Events";
			// 
			// chkShowMilestoneDates
			// 
			this.chkShowMilestoneDates.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkShowMilestoneDates.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkShowMilestoneDates.Location = new System.Drawing.Point(16, 234);
			this.chkShowMilestoneDates.Name = "chkShowMilestoneDates";
			this.chkShowMilestoneDates.Size = new System.Drawing.Size(270, 20);
			this.chkShowMilestoneDates.TabIndex = 20;
			this.chkShowMilestoneDates.Text = "Display exact milestone dates";
			this.chkShowMilestoneDates.CheckedChanged += new System.EventHandler(this.chkShowMilestoneDates_CheckedChanged);
			// 
			// chkShowMeetingDates
			// 
			this.chkShowMeetingDates.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkShowMeetingDates.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkShowMeetingDates.Location = new System.Drawing.Point(16, 210);
			this.chkShowMeetingDates.Name = "chkShowMeetingDates";
			this.chkShowMeetingDates.Size = new System.Drawing.Size(270, 20);
			this.chkShowMeetingDates.TabIndex = 19;
			this.chkShowMeetingDates.Text = "Display exact meeting dates";
			this.chkShowMeetingDates.CheckedChanged += new System.EventHandler(this.chkShowMeetingDates_CheckedChanged);
			// 
			// lblEventWidth
			// 
			this.lblEventWidth.Location = new System.Drawing.Point(16, 24);
			this.lblEventWidth.Name = "lblEventWidth";
			this.lblEventWidth.Size = new System.Drawing.Size(240, 20);
			this.lblEventWidth.TabIndex = 10;
			this.lblEventWidth.Text = "Default event width";
			this.lblEventWidth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblMeetingRowHeight
			// 
			this.lblMeetingRowHeight.Location = new System.Drawing.Point(16, 78);
			this.lblMeetingRowHeight.Name = "lblMeetingRowHeight";
			this.lblMeetingRowHeight.Size = new System.Drawing.Size(240, 20);
			this.lblMeetingRowHeight.TabIndex = 13;
			this.lblMeetingRowHeight.Text = "Meeting height, as % of page height";
			this.lblMeetingRowHeight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblPercentageMeetingHeight
			// 
			this.lblPercentageMeetingHeight.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblPercentageMeetingHeight.Location = new System.Drawing.Point(424, 82);
			this.lblPercentageMeetingHeight.Name = "lblPercentageMeetingHeight";
			this.lblPercentageMeetingHeight.Size = new System.Drawing.Size(100, 20);
			this.lblPercentageMeetingHeight.TabIndex = 15;
			this.lblPercentageMeetingHeight.Text = "% page height";
			// 
			// lblMilestoneRowHeight
			// 
			this.lblMilestoneRowHeight.Location = new System.Drawing.Point(16, 132);
			this.lblMilestoneRowHeight.Name = "lblMilestoneRowHeight";
			this.lblMilestoneRowHeight.Size = new System.Drawing.Size(240, 20);
			this.lblMilestoneRowHeight.TabIndex = 16;
			this.lblMilestoneRowHeight.Text = "Milestone height, as % of page height";
			this.lblMilestoneRowHeight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblPercentageMilestoneHeight
			// 
			this.lblPercentageMilestoneHeight.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblPercentageMilestoneHeight.Location = new System.Drawing.Point(424, 136);
			this.lblPercentageMilestoneHeight.Name = "lblPercentageMilestoneHeight";
			this.lblPercentageMilestoneHeight.Size = new System.Drawing.Size(100, 20);
			this.lblPercentageMilestoneHeight.TabIndex = 18;
			this.lblPercentageMilestoneHeight.Text = "% page height";
			// 
			// lblDatesHeader
			// 
			this.lblDatesHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblDatesHeader.Location = new System.Drawing.Point(8, 186);
			this.lblDatesHeader.Name = "lblDatesHeader";
			this.lblDatesHeader.Size = new System.Drawing.Size(544, 16);
			this.lblDatesHeader.TabIndex = 24;
			this.lblDatesHeader.Text = "Events";
			// 
			// lblDatesFooter
			// 
			this.lblDatesFooter.Location = new System.Drawing.Point(16, 258);
			this.lblDatesFooter.Name = "lblDatesFooter";
			this.lblDatesFooter.Size = new System.Drawing.Size(530, 44);
			this.lblDatesFooter.TabIndex = 25;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(20, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(240, 20);
			this.label1.TabIndex = 10;
			this.label1.Text = "Default event width";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// sldEventWidth
			// 
			this.sldEventWidth.DecimalPlaces = 1;
			this.sldEventWidth.Increment = new System.Decimal(new int[] {
																			1,
																			0,
																			0,
																			0});
			this.sldEventWidth.Location = new System.Drawing.Point(264, 24);
			this.sldEventWidth.Maximum = new System.Decimal(new int[] {
																		  100,
																		  0,
																		  0,
																		  0});
			this.sldEventWidth.Minimum = new System.Decimal(new int[] {
																		  0,
																		  0,
																		  0,
																		  0});
			this.sldEventWidth.Name = "sldEventWidth";
			this.sldEventWidth.Size = new System.Drawing.Size(156, 36);
			this.sldEventWidth.TabIndex = 26;
			this.sldEventWidth.TickFrequency = new System.Decimal(new int[] {
																				1000,
																				0,
																				0,
																				0});
			this.sldEventWidth.Value = new System.Decimal(new int[] {
																		0,
																		0,
																		0,
																		0});
			// 
			// sldMeetingRowHeight
			// 
			this.sldMeetingRowHeight.DecimalPlaces = 1;
			this.sldMeetingRowHeight.Increment = new System.Decimal(new int[] {
																				  1,
																				  0,
																				  0,
																				  0});
			this.sldMeetingRowHeight.Location = new System.Drawing.Point(264, 78);
			this.sldMeetingRowHeight.Maximum = new System.Decimal(new int[] {
																				100,
																				0,
																				0,
																				0});
			this.sldMeetingRowHeight.Minimum = new System.Decimal(new int[] {
																				0,
																				0,
																				0,
																				0});
			this.sldMeetingRowHeight.Name = "sldMeetingRowHeight";
			this.sldMeetingRowHeight.Size = new System.Drawing.Size(156, 36);
			this.sldMeetingRowHeight.TabIndex = 27;
			this.sldMeetingRowHeight.TickFrequency = new System.Decimal(new int[] {
																					  1000,
																					  0,
																					  0,
																					  0});
			this.sldMeetingRowHeight.Value = new System.Decimal(new int[] {
																			  0,
																			  0,
																			  0,
																			  0});
			// 
			// sldMilestoneRowHeight
			// 
			this.sldMilestoneRowHeight.DecimalPlaces = 1;
			this.sldMilestoneRowHeight.Increment = new System.Decimal(new int[] {
																					1,
																					0,
																					0,
																					0});
			this.sldMilestoneRowHeight.Location = new System.Drawing.Point(264, 132);
			this.sldMilestoneRowHeight.Maximum = new System.Decimal(new int[] {
																				  100,
																				  0,
																				  0,
																				  0});
			this.sldMilestoneRowHeight.Minimum = new System.Decimal(new int[] {
																				  0,
																				  0,
																				  0,
																				  0});
			this.sldMilestoneRowHeight.Name = "sldMilestoneRowHeight";
			this.sldMilestoneRowHeight.Size = new System.Drawing.Size(156, 36);
			this.sldMilestoneRowHeight.TabIndex = 28;
			this.sldMilestoneRowHeight.TickFrequency = new System.Decimal(new int[] {
																						1000,
																						0,
																						0,
																						0});
			this.sldMilestoneRowHeight.Value = new System.Decimal(new int[] {
																				0,
																				0,
																				0,
																				0});
			// 
			// TimelineControlFormatEventsPage
			// 
			this.Controls.Add(this.sldMilestoneRowHeight);
			this.Controls.Add(this.lblDatesFooter);
			this.Controls.Add(this.lblDatesHeader);
			this.Controls.Add(this.lblPercentageEventWidth);
			this.Controls.Add(this.lblEventsExpanation);
			this.Controls.Add(this.chkShowMilestoneDates);
			this.Controls.Add(this.chkShowMeetingDates);
			this.Controls.Add(this.lblEventWidth);
			this.Controls.Add(this.lblMeetingRowHeight);
			this.Controls.Add(this.lblPercentageMeetingHeight);
			this.Controls.Add(this.lblMilestoneRowHeight);
			this.Controls.Add(this.lblPercentageMilestoneHeight);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.sldMeetingRowHeight);
			this.Controls.Add(this.sldEventWidth);
			this.Name = "TimelineControlFormatEventsPage";
			this.Size = new System.Drawing.Size(560, 366);
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// The timeline control state edited by this page.
		/// </summary>
		private TimelineControlState mState;

		/// <summary>
		/// Any user change on the page goes through OnChanged, the way the base page learns that
		/// there is something to save.
		/// </summary>
		private void Slider_ValueChanged(object sender, System.EventArgs e)
		{
			OnChanged();
		}

		private void chkShowMeetingDates_CheckedChanged(object sender, System.EventArgs e)
		{
			OnChanged();
		}

		private void chkShowMilestoneDates_CheckedChanged(object sender, System.EventArgs e)
		{
			OnChanged();
		}
	}
}
