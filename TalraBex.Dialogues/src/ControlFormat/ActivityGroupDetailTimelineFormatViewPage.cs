/*
 * Presents a format page that edits a timeline state's view mode, event width, row heights,
 * interlaced row limits and date display flags. Initialise finds the timeline state in whichever
 * of three state types it is given, copies the state's values into paired numeric boxes and
 * trackbars, and then clears Dirty. The event handlers keep each trackbar and its numeric box in
 * step and mark the page as changed. SaveChanges compares the controls with the state and wraps
 * the differences in an UpdateCommand inside a CommandGroup, or returns null when nothing differs.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using TalraBex.Commands;
using TalraBex.Utils.Trace;
using TalraBex.DataModel.UIState;
using TalraBex.DataModel;
using TalraBex.Language;

namespace TalraBex.Dialogues.ControlFormat
{
	/// <summary>
	/// Format page for the view options of the activity group detail timeline.
	/// </summary>
	public class ActivityGroupDetailTimelineFormatViewPage : ControlFormatDialoguePageBase
	{
		private System.Windows.Forms.Panel pnlViewOptions;
		private System.Windows.Forms.Panel pnlEventOptions;
		private System.Windows.Forms.CheckBox chkShowMilestoneDates;
		private System.Windows.Forms.CheckBox chkShowMeetingDates;
		private System.Windows.Forms.RadioButton radMeetings;
		private System.Windows.Forms.RadioButton radMilestones;
		private System.Windows.Forms.RadioButton radMeetingsMilestones;

		/// <summary>
		/// The timeline state being edited. It is null until Initialise finds one, and while it is
		/// null SaveChanges returns null and Initialise leaves the controls at their designer
		/// defaults.
		/// </summary>
		private ActivityGroupDetailTimelineControlState mState;
		private Label lblDisplayOptions;
		private Label lblEventOptions;
		private Label lblHeader;
		/// <summary>
		/// Each trackbar mirrors one numeric box. Event width and row counts use the box's own
		/// scale, and row heights use ten trackbar steps per percent.
		/// </summary>
		private TrackBar trkEventWidth;
		private TrackBar trkMilestoneRowHeight;
		private TrackBar trkMeetingRowHeight;
		private TrackBar trkMaxInterlacedMeetingRows;
		private TrackBar trkMaxInterlacedMilestoneRows;
		private Label lblPercentageEventWidth;
		private Label lblEventWidth;
		private SafeNumericUpDown nudEventWidth;
		private Label lblMeetingRowHeight;
		private SafeNumericUpDown nudMeetingRowHeight;
		private Label lblPercentageMeetingHeight;
		private Label lblMilestoneRowHeight;
		private SafeNumericUpDown nudMilestoneRowHeight;
		private Label lblPercentageMilestoneHeight;
		private SafeNumericUpDown nudMaxInterlacedMilestoneRows;
		private Label lblMaxInterlacedMilestoneRows;
		private SafeNumericUpDown nudMaxInterlacedMeetingRows;
		private Label lblMaxInterlacedMeetingRows;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ActivityGroupDetailTimelineFormatViewPage()
		{
			// This call is required by the Windows Form Designer.
			Trace.Write(eTraceLevel.INFORMATION, "ActivityGroupDetailTimelineFormatViewPage.Constructor.Entering");
			
			// Must run first, because every line below sets text, handlers or limits on the
			// controls it creates.
			InitializeComponent();
			
			// Strings
			lblDisplayOptions.Text = StringCache.Instance["STR_AGDT_VIEW_OPTIONS"];
			lblEventOptions.Text = StringCache.Instance["STR_AGDT_EVENT"];
			FormatSubsectionLabel(lblDisplayOptions);
			FormatSubsectionLabel(lblEventOptions);
			
			
			radMeetings.Text = StringCache.Instance["STR_AGDT_MEETINGS"];
			radMilestones.Text = StringCache.Instance["STR_AGDT_MILESTONES"];
			radMeetingsMilestones.Text = StringCache.Instance["STR_AGDT_MEETINGS_MILESTONES"];
			
			// PageDataChanged is added alongside the designer's CheckedChanged handlers, so user
			// edits also set Dirty.
			radMeetings.CheckedChanged += new System.EventHandler(PageDataChanged);
			radMilestones.CheckedChanged += new System.EventHandler(PageDataChanged);
			
			chkShowMeetingDates.Text = StringCache.Instance["STR_AGDT_SHOW_MEETING_DATES"];
			chkShowMilestoneDates.Text = StringCache.Instance["STR_AGDT_SHOW_MILESTONE_DATES"];

			chkShowMilestoneDates.CheckedChanged += new System.EventHandler(PageDataChanged);
			chkShowMeetingDates.CheckedChanged += new System.EventHandler(PageDataChanged);
			
			lblHeader.Text = StringCache.Instance["STR_AGDT_HEADER_OPTIONS"];
			FormatSubsectionLabel(this.lblHeader);
			
			lblEventWidth.Text = StringCache.Instance["STR_AGDT_EVENT_WIDTH_PERCENTAGE"];
			lblMaxInterlacedMeetingRows.Text =StringCache.Instance[ "STR_AGDT_MAX_INTERLACED_MEETING_ROWS" ];
			lblMaxInterlacedMilestoneRows.Text =StringCache.Instance[ "STR_AGDT_MAX_INTERLACED_MILESTONE_ROWS" ];
			lblMeetingRowHeight.Text = StringCache.Instance["STR_AGDT_MEETING_ROW_HEIGHT"];
			lblMilestoneRowHeight.Text =StringCache.Instance[ "STR_AGDT_MILESTONE_ROW_HEIGHT" ];
			lblPercentageMeetingHeight.Text = StringCache.Instance["STR_AGDT_ROW_HEIGHT_PERCENTAGE"];
			lblPercentageEventWidth.Text = StringCache.Instance[ "STR_AGDT_WIDTH_PERCENTAGE" ];
			lblPercentageMilestoneHeight.Text = StringCache.Instance["STR_AGDT_ROW_HEIGHT_PERCENTAGE"];
			
			nudEventWidth.ValueChanged += new EventHandler(this.PageDataChanged);
			nudMaxInterlacedMeetingRows.ValueChanged += new EventHandler(this.PageDataChanged);
			nudMaxInterlacedMilestoneRows.ValueChanged += new EventHandler(this.PageDataChanged);
			nudMeetingRowHeight.ValueChanged += new System.EventHandler(PageDataChanged);
			nudMilestoneRowHeight.ValueChanged += new System.EventHandler(PageDataChanged);

			// These second handlers keep the combined row limit and push the box values to the
			// trackbars. The Scroll handlers go the other way, so a drag updates the box and,
			// through its ValueChanged, every listener above.
			nudMaxInterlacedMeetingRows.ValueChanged += new System.EventHandler(nudMaxInterlacedMeetingRows_ValueChanged);
			nudMaxInterlacedMilestoneRows.ValueChanged += new System.EventHandler(this.nudMaxInterlacedMilestoneRows_ValueChanged);
			trkMaxInterlacedMeetingRows.Scroll += new System.EventHandler(trkMaxInterlacedMeetingRows_Scroll);
			trkMaxInterlacedMilestoneRows.Scroll += new System.EventHandler(this.trkMaxInterlacedMilestoneRows_Scroll);
			trkMilestoneRowHeight.Scroll += new EventHandler(this.trkMilestoneRowHeight_Scroll);
			trkMeetingRowHeight.Scroll += new EventHandler(this.trkMeetingRowHeight_Scroll);
			trkEventWidth.Scroll += new System.EventHandler(this.trkEventWidth_Scroll);

			// Event width is shown as a whole percentage of the ratio, so the bounds 0.02 and 0.1
			// become a range of 2 to 10.
			nudEventWidth.Minimum = (decimal) Math.Round((double)(0.02F * 100F), 0);
			nudEventWidth.Maximum = (decimal) Math.Round((double)(0.1F * 100F), 0);

			// Both row-count boxes allow 1 to 5, and their trackbars copy those bounds, so either
			// control can set any allowed count.
			nudMaxInterlacedMeetingRows.Minimum = 1;
			nudMaxInterlacedMeetingRows.Maximum = 5;
			nudMaxInterlacedMilestoneRows.Minimum = 1;
			nudMaxInterlacedMilestoneRows.Maximum = 5;
			
			trkMaxInterlacedMeetingRows.Minimum = (int)nudMaxInterlacedMeetingRows.Minimum;
			trkMaxInterlacedMeetingRows.Maximum = (int)nudMaxInterlacedMeetingRows.Maximum;
			trkMaxInterlacedMilestoneRows.Minimum = (int)nudMaxInterlacedMilestoneRows.Minimum;
			trkMaxInterlacedMilestoneRows.Maximum = (int)nudMaxInterlacedMilestoneRows.Maximum;

			nudMeetingRowHeight.Minimum = (decimal)Math.Round((double)(0.025F * 100F), 0);
			nudMeetingRowHeight.Maximum = (decimal)Math.Round((double)(0.08F * 100F), 0);
			
			// The trackbar limits are taken from the boxes so the two ranges stay matched. For
			// example, a box maximum of 8 gives a trackbar maximum of 80.
			trkMeetingRowHeight.Minimum = (int)(nudMeetingRowHeight.Minimum * 10);
			trkMeetingRowHeight.Maximum = (int)(nudMeetingRowHeight.Maximum * 10);
			nudMilestoneRowHeight.Minimum = (decimal)Math.Round((double)(0.025F * 100F), 0);
			nudMilestoneRowHeight.Maximum = (decimal)Math.Round((double)(0.08F * 100F), 0);
			trkMilestoneRowHeight.Minimum = (int)(nudMilestoneRowHeight.Minimum * 10);
			trkMilestoneRowHeight.Maximum = (int)(nudMilestoneRowHeight.Maximum * 10);
			// These are multiplied by ten as trackbars only allow for integer steps and we need some
			// degree of precision for percentage height values
			
			trkMeetingRowHeight.TickFrequency = 10;
			trkMilestoneRowHeight.TickFrequency = 10;

			// Event width uses a 1:1 scale, so the trackbar position equals the percentage in the
			// box.
			trkEventWidth.Maximum = (int)nudEventWidth.Maximum;
			trkEventWidth.Minimum = (int)nudEventWidth.Minimum;

			// End strings

			Trace.Write(eTraceLevel.INFORMATION, "ActivityGroupDetailTimelineFormatViewPage.Constructor.Exiting");
		}

		/// <summary>
		/// Call this before SaveChanges, because SaveChanges does nothing until a timeline state
		/// has been found here.
		/// </summary>
		public override void Initialise(ControlState xiState)
		{
			Trace.Write(eTraceLevel.INFORMATION, "ActivityGroupDetailTimelineFormatViewPage.Initialise.Entering");
			
			base.Initialise (xiState);

			// Are we editing the format on the whole Activity Group Detail control or specifically for the timeline?
			if( xiState is ActivityGroupDetailControlState )
			{
				// A whole-control state supplies its embedded timeline state.
				mState = ((ActivityGroupDetailControlState) xiState).TimelineControlState;
			}
			else if( xiState is ActivityGroupDetailHeaderControlState )
			{
				//get at the parent state 

				ActivityGroupDetailControlState lState = ((ActivityGroupDetailHeaderControlState)xiState).ParentControlState;
				// A header state reaches the timeline through its parent. With no parent, mState
				// is not assigned in this call.
				if( lState != null )
				{
					mState = lState.TimelineControlState;
				}
			}
			else
			{
				// The as cast gives null for any type that is not a timeline state.
				mState = xiState as ActivityGroupDetailTimelineControlState;
			}

			if( mState != null )
			{
				// Only the meeting, milestone and activity bits are compared, so flags such as
				// Workload do not affect which button is chosen. Any combination without its own
				// case, including none, selects the combined button.
				switch( mState.TimelineMode & ( eTimelineViewMode.Meetings | eTimelineViewMode.Milestones | eTimelineViewMode.Activities ) )
				{
					case eTimelineViewMode.Meetings:
						radMeetings.Checked = true;
						break;
					case eTimelineViewMode.MeetingsAndMilestones:
						radMeetingsMilestones.Checked = true;
						break;
					case eTimelineViewMode.Milestones:
						radMilestones.Checked = true;
						break;
					default:
						radMeetingsMilestones.Checked = true;
						break;
				}

				// The ratio becomes a percentage rounded to two decimals, so 0.05 shows as 5.00
				// and puts the trackbar at 5. The int cast truncates, so 5.7 would put the
				// trackbar at 5.
				nudEventWidth.SafeValue = (decimal)Math.Round((double)(mState.EventWidthRatio * 100F), 2);
				trkEventWidth.Value = (int)nudEventWidth.Value;
				// new decimal(1,0,0,false,1) is 1 scaled by 10^-1, so the arrows step by 0.1,
				// which matches the box's one decimal place.
				nudEventWidth.Increment = new decimal(1,0,0,false,1);
				nudMeetingRowHeight.SafeValue = (decimal)Math.Round((double)(mState.MeetingRowHeight * 100F), 2);
				// Row-height trackbars use ten steps per percent, so a height of 0.045 shows as
				// 4.50 in the box and 45 on the trackbar.
				trkMeetingRowHeight.Value = (int)(nudMeetingRowHeight.Value * 10);
				nudMeetingRowHeight.Increment = new decimal(1,0,0,false,1);
				
				nudMilestoneRowHeight.SafeValue = (decimal)Math.Round((double)(mState.MilestoneRowHeight * 100F), 2);
				trkMilestoneRowHeight.Value = (int)(nudMilestoneRowHeight.Value * 10);
				nudMilestoneRowHeight.Increment = new decimal(1,0,0,false,1);

				// Row counts are whole numbers and are copied to both controls without scaling.
				nudMaxInterlacedMeetingRows.SafeValue = (decimal) mState.MaximumInterlacedMeetingRows;
				trkMaxInterlacedMeetingRows.Value = mState.MaximumInterlacedMeetingRows;

				nudMaxInterlacedMilestoneRows.SafeValue = (decimal) mState.MaximumInterlacedMilestoneRows;
				trkMaxInterlacedMilestoneRows.Value = mState.MaximumInterlacedMilestoneRows;
			}

			if( mState != null )
			{
				chkShowMeetingDates.Checked = mState.ShowMeetingDates;
				chkShowMilestoneDates.Checked = mState.ShowMilestoneDates;
			}

			// Setting the controls above raises ValueChanged and CheckedChanged, which run
			// PageDataChanged and set Dirty. Clearing it here makes the page start out unchanged.
			Dirty = false;
			Trace.Write(eTraceLevel.INFORMATION, "ActivityGroupDetailTimelineFormatViewPage.Initialise.Exiting");
		}
		
		/// <summary>
		/// Returns an ICommand which should be invoked when the users hits the OK or Apply buttons
		/// </summary>
		/// <returns>CommandBase or null</returns>
		public override CommandBase SaveChanges()
		{
			Trace.Write(eTraceLevel.INFORMATION, "ActivityGroupDetailTimelineFormatViewPage.SaveChanges.Entering");
			
			if( mState == null )
			{
				return null;
			}
			
			CommandBase lCommand = null;
			
			// Each key is a PropertyInfo on a state type and each value is the new setting. Only
			// properties whose value differs are added, and the whole set is handed to
			// UpdateCommand together with mState.
			ListDictionary lStateChanges = new ListDictionary();

			// The mode is rebuilt as Workload plus the bit of the checked radio button, so with
			// Milestones checked it is Workload | Milestones. It is then compared as a whole
			// against the stored mode.
			eTimelineViewMode lTimelineMode = eTimelineViewMode.Workload;
			lTimelineMode |= radMeetings.Checked ? eTimelineViewMode.Meetings : eTimelineViewMode.None;
			lTimelineMode |= radMilestones.Checked ? eTimelineViewMode.Milestones : eTimelineViewMode.None;
			lTimelineMode |= radMeetingsMilestones.Checked ? eTimelineViewMode.MeetingsAndMilestones : eTimelineViewMode.None;
			
			if (lTimelineMode != mState.TimelineMode)
			{
				lStateChanges.Add(typeof(ActivityGroupDetailTimelineControlState).GetProperty("TimelineMode"), lTimelineMode);
			}

			// Box percentages are turned back into ratios before the comparison, so 5.5 becomes
			// 0.055 as a float.
			if ((float)(nudEventWidth.Value / 100M) != mState.EventWidthRatio)
			{
				lStateChanges.Add(typeof(TimelineControlState).GetProperty("EventWidthRatio"), (float)(nudEventWidth.Value / 100M));
			}
			
			if ((float)(nudMeetingRowHeight.Value/100M) != mState.MeetingRowHeight)
			{
				lStateChanges.Add(typeof(TimelineControlState).GetProperty("MeetingRowHeight"), (float)(nudMeetingRowHeight.Value/100M));
			}

			if ((float)(nudMilestoneRowHeight.Value/100M) != mState.MilestoneRowHeight)
			{
				lStateChanges.Add(typeof(TimelineControlState).GetProperty("MilestoneRowHeight"), (float)(nudMilestoneRowHeight.Value/100M));
			}

			// Row counts are compared as ints, since those boxes have no decimal places.
			if( (int)nudMaxInterlacedMeetingRows.Value != mState.MaximumInterlacedMeetingRows )
			{
				lStateChanges.Add(typeof(TimelineControlState).GetProperty("MaximumInterlacedMeetingRows"), (int)nudMaxInterlacedMeetingRows.Value );
			}

			if( (int)nudMaxInterlacedMilestoneRows.Value != mState.MaximumInterlacedMilestoneRows )
			{
				lStateChanges.Add(typeof(TimelineControlState).GetProperty("MaximumInterlacedMilestoneRows"), (int)nudMaxInterlacedMilestoneRows.Value );
			}
			
			if (chkShowMeetingDates.Checked != mState.ShowMeetingDates)
			{
				lStateChanges.Add(typeof(TimelineControlState).GetProperty("ShowMeetingDates"), chkShowMeetingDates.Checked);
			}
			if (chkShowMilestoneDates.Checked != mState.ShowMilestoneDates)
			{
				lStateChanges.Add(typeof(TimelineControlState).GetProperty("ShowMilestoneDates"), chkShowMilestoneDates.Checked);
			}

			ArrayList lCommandList = new ArrayList();
			// An UpdateCommand is created only when something changed, so an unchanged page leaves
			// the list empty and returns null below.
			if( lStateChanges.Count > 0 )
			{
				UpdateCommand lUpdateCommand = new UpdateCommand(mState, lStateChanges);
				lCommandList.Add(lUpdateCommand);
			}


			if ( chkShowMeetingDates.Checked != mState.ShowMeetingDates )
			{
				lStateChanges.Add(typeof(ActivityGroupDetailTimelineControlState).GetProperty("ShowMeetingDates"), chkShowMeetingDates.Checked);
			}

			if ( chkShowMilestoneDates.Checked != mState.ShowMilestoneDates )
			{
				lStateChanges.Add(typeof(ActivityGroupDetailTimelineControlState).GetProperty("ShowMilestoneDates"), chkShowMilestoneDates.Checked);
			}

			if( lCommandList.Count > 0 )
			{
				// The caller runs the returned group when OK or Apply is pressed.
				lCommand = new CommandGroup(lCommandList);
			}
			
			Trace.Write(eTraceLevel.INFORMATION, "ActivityGroupDetailTimelineFormatViewPage.SaveChanges.Exiting");
			
			return lCommand;
		}

		/// <summary>
		/// Shared handler for every edit the constructor wires up. It sets Dirty and then calls
		/// OnChanged.
		/// </summary>
		private void PageDataChanged( object sender, EventArgs e )
		{
			Trace.Write(eTraceLevel.INFORMATION, "ActivityGroupDetailTimelineFormatViewPage.PageDataChanged.Entering");
			
			Dirty = true;
			OnChanged();
			
			Trace.Write(eTraceLevel.INFORMATION, "ActivityGroupDetailTimelineFormatViewPage.PageDataChanged.Exiting");
		}
		
		#region Component Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Child components are disposed only on an explicit Dispose, not from a finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlViewOptions = new System.Windows.Forms.Panel();
			this.radMeetings = new System.Windows.Forms.RadioButton();
			this.radMilestones = new System.Windows.Forms.RadioButton();
			this.radMeetingsMilestones = new System.Windows.Forms.RadioButton();
			this.pnlEventOptions = new System.Windows.Forms.Panel();
			this.chkShowMilestoneDates = new System.Windows.Forms.CheckBox();
			this.chkShowMeetingDates = new System.Windows.Forms.CheckBox();
			this.lblDisplayOptions = new System.Windows.Forms.Label();
			this.lblEventOptions = new System.Windows.Forms.Label();
			this.lblHeader = new System.Windows.Forms.Label();
			this.trkEventWidth = new System.Windows.Forms.TrackBar();
			this.trkMilestoneRowHeight = new System.Windows.Forms.TrackBar();
			this.trkMeetingRowHeight = new System.Windows.Forms.TrackBar();
			this.trkMaxInterlacedMeetingRows = new System.Windows.Forms.TrackBar();
			this.trkMaxInterlacedMilestoneRows = new System.Windows.Forms.TrackBar();
			this.lblPercentageEventWidth = new System.Windows.Forms.Label();
			this.lblEventWidth = new System.Windows.Forms.Label();
			this.nudEventWidth = new SafeNumericUpDown();
			this.lblMeetingRowHeight = new System.Windows.Forms.Label();
			this.nudMeetingRowHeight = new SafeNumericUpDown();
			this.lblPercentageMeetingHeight = new System.Windows.Forms.Label();
			this.lblMilestoneRowHeight = new System.Windows.Forms.Label();
			this.nudMilestoneRowHeight = new SafeNumericUpDown();
			this.lblPercentageMilestoneHeight = new System.Windows.Forms.Label();
			this.nudMaxInterlacedMilestoneRows = new SafeNumericUpDown();
			this.lblMaxInterlacedMilestoneRows = new System.Windows.Forms.Label();
			this.nudMaxInterlacedMeetingRows = new SafeNumericUpDown();
			this.lblMaxInterlacedMeetingRows = new System.Windows.Forms.Label();
			this.pnlViewOptions.SuspendLayout();
			this.pnlEventOptions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trkEventWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trkMilestoneRowHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trkMeetingRowHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trkMaxInterlacedMeetingRows)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trkMaxInterlacedMilestoneRows)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudEventWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMeetingRowHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMilestoneRowHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMaxInterlacedMilestoneRows)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMaxInterlacedMeetingRows)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlViewOptions
			// 
			this.pnlViewOptions.Controls.Add(this.radMeetings);
			this.pnlViewOptions.Controls.Add(this.radMilestones);
			this.pnlViewOptions.Controls.Add(this.radMeetingsMilestones);
			this.pnlViewOptions.Location = new System.Drawing.Point(16, 24);
			this.pnlViewOptions.Name = "pnlViewOptions";
			this.pnlViewOptions.Size = new System.Drawing.Size(538, 58);
			this.pnlViewOptions.TabIndex = 10;
			this.pnlViewOptions.Text = "View Options";
			// 
			// radMeetings
			// 
			this.radMeetings.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radMeetings.Location = new System.Drawing.Point(0, 0);
			this.radMeetings.Name = "radMeetings";
			this.radMeetings.Size = new System.Drawing.Size(160, 18);
			this.radMeetings.TabIndex = 13;
			this.radMeetings.Text = "Meetings";
			this.radMeetings.CheckedChanged += new EventHandler(this.radMeetings_CheckedChanged);
			// 
			// radMilestones
			// 
			this.radMilestones.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radMilestones.Location = new System.Drawing.Point(0, 20);
			this.radMilestones.Name = "radMilestones";
			this.radMilestones.Size = new System.Drawing.Size(160, 18);
			this.radMilestones.TabIndex = 14;
			this.radMilestones.Text = "Milestones";
			this.radMilestones.CheckedChanged += new EventHandler(this.radMilestones_CheckedChanged);
			// 
			// radMeetingsMilestones
			// 
			this.radMeetingsMilestones.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radMeetingsMilestones.Location = new System.Drawing.Point(0, 40);
			this.radMeetingsMilestones.Name = "radMeetingsMilestones";
			this.radMeetingsMilestones.Size = new System.Drawing.Size(160, 18);
			this.radMeetingsMilestones.TabIndex = 15;
			this.radMeetingsMilestones.Text = "Meetings & Milestones";
			this.radMeetingsMilestones.CheckedChanged += new EventHandler(this.radMeetingsMilestones_CheckedChanged);
			// 
			// pnlEventOptions
			// 
			this.pnlEventOptions.Controls.Add(this.chkShowMilestoneDates);
			this.pnlEventOptions.Controls.Add(this.chkShowMeetingDates);
			this.pnlEventOptions.Location = new System.Drawing.Point(16, 358);
			this.pnlEventOptions.Name = "pnlEventOptions";
			this.pnlEventOptions.Size = new System.Drawing.Size(536, 44);
			this.pnlEventOptions.TabIndex = 13;
			// 
			// chkShowMilestoneDates
			// 
			this.chkShowMilestoneDates.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkShowMilestoneDates.Location = new System.Drawing.Point(0, 22);
			this.chkShowMilestoneDates.Name = "chkShowMilestoneDates";
			this.chkShowMilestoneDates.Size = new System.Drawing.Size(518, 20);
			this.chkShowMilestoneDates.TabIndex = 39;
			this.chkShowMilestoneDates.Text = "Show Milestone Dates";
			this.chkShowMilestoneDates.CheckedChanged += new EventHandler(this.chkShowMilestoneDates_CheckedChanged);
			// 
			// chkShowMeetingDates
			// 
			this.chkShowMeetingDates.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkShowMeetingDates.Location = new System.Drawing.Point(0, 0);
			this.chkShowMeetingDates.Name = "chkShowMeetingDates";
			this.chkShowMeetingDates.Size = new System.Drawing.Size(518, 20);
			this.chkShowMeetingDates.TabIndex = 38;
			this.chkShowMeetingDates.Text = "Show Meeting Dates";
			this.chkShowMeetingDates.CheckedChanged += new EventHandler(this.chkShowMeetingDates_CheckedChanged);
			// 
			// lblDisplayOptions
			// 
			this.lblDisplayOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblDisplayOptions.Location = new System.Drawing.Point(8, 0);
			this.lblDisplayOptions.Name = "lblDisplayOptions";
			this.lblDisplayOptions.Size = new System.Drawing.Size(544, 16);
			this.lblDisplayOptions.TabIndex = 14;
			this.lblDisplayOptions.Text = "label1";
			// 
			// lblEventOptions
			// 
			this.lblEventOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblEventOptions.Location = new System.Drawing.Point(8, 334);
			this.lblEventOptions.Name = "lblEventOptions";
			this.lblEventOptions.Size = new System.Drawing.Size(544, 16);
			this.lblEventOptions.TabIndex = 15;
			this.lblEventOptions.Text = "label1";
			// 
			// lblHeader
			// 
			this.lblHeader.Location = new System.Drawing.Point(8, 90);
			this.lblHeader.Name = "lblHeader";
			this.lblHeader.Size = new System.Drawing.Size(544, 16);
			this.lblHeader.TabIndex = 66;
			this.lblHeader.Text = "label1";
			// 
			// trkEventWidth
			// 
			this.trkEventWidth.Location = new System.Drawing.Point(278, 288);
			this.trkEventWidth.Name = "trkEventWidth";
			this.trkEventWidth.Size = new System.Drawing.Size(112, 45);
			this.trkEventWidth.TabIndex = 65;
			// 
			// trkMilestoneRowHeight
			// 
			this.trkMilestoneRowHeight.Location = new System.Drawing.Point(278, 242);
			this.trkMilestoneRowHeight.Name = "trkMilestoneRowHeight";
			this.trkMilestoneRowHeight.Size = new System.Drawing.Size(112, 45);
			this.trkMilestoneRowHeight.TabIndex = 64;
			// 
			// trkMeetingRowHeight
			// 
			this.trkMeetingRowHeight.Location = new System.Drawing.Point(278, 198);
			this.trkMeetingRowHeight.Name = "trkMeetingRowHeight";
			this.trkMeetingRowHeight.Size = new System.Drawing.Size(112, 45);
			this.trkMeetingRowHeight.TabIndex = 63;
			// 
			// trkMaxInterlacedMeetingRows
			// 
			this.trkMaxInterlacedMeetingRows.Location = new System.Drawing.Point(278, 146);
			this.trkMaxInterlacedMeetingRows.Name = "trkMaxInterlacedMeetingRows";
			this.trkMaxInterlacedMeetingRows.Size = new System.Drawing.Size(112, 45);
			this.trkMaxInterlacedMeetingRows.TabIndex = 62;
			// 
			// trkMaxInterlacedMilestoneRows
			// 
			this.trkMaxInterlacedMilestoneRows.Location = new System.Drawing.Point(278, 108);
			this.trkMaxInterlacedMilestoneRows.Name = "trkMaxInterlacedMilestoneRows";
			this.trkMaxInterlacedMilestoneRows.Size = new System.Drawing.Size(112, 45);
			this.trkMaxInterlacedMilestoneRows.TabIndex = 61;
			// 
			// lblPercentageEventWidth
			// 
			this.lblPercentageEventWidth.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblPercentageEventWidth.Location = new System.Drawing.Point(440, 292);
			this.lblPercentageEventWidth.Name = "lblPercentageEventWidth";
			this.lblPercentageEventWidth.Size = new System.Drawing.Size(100, 20);
			this.lblPercentageEventWidth.TabIndex = 58;
			this.lblPercentageEventWidth.Text = "% of column width";
			// 
			// lblEventWidth
			// 
			this.lblEventWidth.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblEventWidth.Location = new System.Drawing.Point(16, 290);
			this.lblEventWidth.Name = "lblEventWidth";
			this.lblEventWidth.Size = new System.Drawing.Size(244, 20);
			this.lblEventWidth.TabIndex = 56;
			this.lblEventWidth.Text = "Timeline event width:";
			// 
			// nudEventWidth
			// 
			this.nudEventWidth.DecimalPlaces = 1;
			this.nudEventWidth.Location = new System.Drawing.Point(396, 290);
			this.nudEventWidth.Name = "nudEventWidth";
			this.nudEventWidth.SafeValue = new System.Decimal(new int[] {
																			0,
																			0,
																			0,
																			0});
			this.nudEventWidth.Size = new System.Drawing.Size(42, 20);
			this.nudEventWidth.TabIndex = 57;
			// 
			// lblMeetingRowHeight
			// 
			this.lblMeetingRowHeight.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblMeetingRowHeight.Location = new System.Drawing.Point(16, 200);
			this.lblMeetingRowHeight.Name = "lblMeetingRowHeight";
			this.lblMeetingRowHeight.Size = new System.Drawing.Size(244, 20);
			this.lblMeetingRowHeight.TabIndex = 52;
			this.lblMeetingRowHeight.Text = "Height of meeting rows:";
			// 
			// nudMeetingRowHeight
			// 
			this.nudMeetingRowHeight.DecimalPlaces = 1;
			this.nudMeetingRowHeight.Location = new System.Drawing.Point(396, 200);
			this.nudMeetingRowHeight.Name = "nudMeetingRowHeight";
			this.nudMeetingRowHeight.SafeValue = new System.Decimal(new int[] {
																				  0,
																				  0,
																				  0,
																				  0});
			this.nudMeetingRowHeight.Size = new System.Drawing.Size(42, 20);
			this.nudMeetingRowHeight.TabIndex = 53;
			// 
			// lblPercentageMeetingHeight
			// 
			this.lblPercentageMeetingHeight.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblPercentageMeetingHeight.Location = new System.Drawing.Point(440, 202);
			this.lblPercentageMeetingHeight.Name = "lblPercentageMeetingHeight";
			this.lblPercentageMeetingHeight.Size = new System.Drawing.Size(100, 20);
			this.lblPercentageMeetingHeight.TabIndex = 59;
			this.lblPercentageMeetingHeight.Text = "% of field height";
			// 
			// lblMilestoneRowHeight
			// 
			this.lblMilestoneRowHeight.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblMilestoneRowHeight.Location = new System.Drawing.Point(16, 244);
			this.lblMilestoneRowHeight.Name = "lblMilestoneRowHeight";
			this.lblMilestoneRowHeight.Size = new System.Drawing.Size(244, 20);
			this.lblMilestoneRowHeight.TabIndex = 54;
			this.lblMilestoneRowHeight.Text = "Height of milestone rows:";
			// 
			// nudMilestoneRowHeight
			// 
			this.nudMilestoneRowHeight.DecimalPlaces = 1;
			this.nudMilestoneRowHeight.Location = new System.Drawing.Point(396, 244);
			this.nudMilestoneRowHeight.Name = "nudMilestoneRowHeight";
			this.nudMilestoneRowHeight.SafeValue = new System.Decimal(new int[] {
																					0,
																					0,
																					0,
																					0});
			this.nudMilestoneRowHeight.Size = new System.Drawing.Size(42, 20);
			this.nudMilestoneRowHeight.TabIndex = 55;
			// 
			// lblPercentageMilestoneHeight
			// 
			this.lblPercentageMilestoneHeight.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblPercentageMilestoneHeight.Location = new System.Drawing.Point(440, 246);
			this.lblPercentageMilestoneHeight.Name = "lblPercentageMilestoneHeight";
			this.lblPercentageMilestoneHeight.Size = new System.Drawing.Size(100, 20);
			this.lblPercentageMilestoneHeight.TabIndex = 60;
			this.lblPercentageMilestoneHeight.Text = "% of field height";
			// 
			// nudMaxInterlacedMilestoneRows
			// 
			this.nudMaxInterlacedMilestoneRows.Location = new System.Drawing.Point(396, 114);
			this.nudMaxInterlacedMilestoneRows.Name = "nudMaxInterlacedMilestoneRows";
			this.nudMaxInterlacedMilestoneRows.SafeValue = new System.Decimal(new int[] {
																							0,
																							0,
																							0,
																							0});
			this.nudMaxInterlacedMilestoneRows.Size = new System.Drawing.Size(42, 20);
			this.nudMaxInterlacedMilestoneRows.TabIndex = 49;
			// 
			// lblMaxInterlacedMilestoneRows
			// 
			this.lblMaxInterlacedMilestoneRows.Location = new System.Drawing.Point(16, 114);
			this.lblMaxInterlacedMilestoneRows.Name = "lblMaxInterlacedMilestoneRows";
			this.lblMaxInterlacedMilestoneRows.Size = new System.Drawing.Size(244, 18);
			this.lblMaxInterlacedMilestoneRows.TabIndex = 48;
			this.lblMaxInterlacedMilestoneRows.Text = "Milestone rows before overlapping:";
			// 
			// nudMaxInterlacedMeetingRows
			// 
			this.nudMaxInterlacedMeetingRows.Location = new System.Drawing.Point(396, 156);
			this.nudMaxInterlacedMeetingRows.Name = "nudMaxInterlacedMeetingRows";
			this.nudMaxInterlacedMeetingRows.SafeValue = new System.Decimal(new int[] {
																						  0,
																						  0,
																						  0,
																						  0});
			this.nudMaxInterlacedMeetingRows.Size = new System.Drawing.Size(42, 20);
			this.nudMaxInterlacedMeetingRows.TabIndex = 51;
			// 
			// lblMaxInterlacedMeetingRows
			// 
			this.lblMaxInterlacedMeetingRows.Location = new System.Drawing.Point(16, 156);
			this.lblMaxInterlacedMeetingRows.Name = "lblMaxInterlacedMeetingRows";
			this.lblMaxInterlacedMeetingRows.Size = new System.Drawing.Size(244, 18);
			this.lblMaxInterlacedMeetingRows.TabIndex = 50;
			this.lblMaxInterlacedMeetingRows.Text = "Meeting rows before overlapping:";
			// 
			// ActivityGroupDetailTimelineFormatViewPage
			// 
			this.Controls.Add(this.lblHeader);
			this.Controls.Add(this.trkEventWidth);
			this.Controls.Add(this.trkMilestoneRowHeight);
			this.Controls.Add(this.trkMeetingRowHeight);
			this.Controls.Add(this.trkMaxInterlacedMeetingRows);
			this.Controls.Add(this.trkMaxInterlacedMilestoneRows);
			this.Controls.Add(this.lblPercentageEventWidth);
			this.Controls.Add(this.lblEventWidth);
			this.Controls.Add(this.nudEventWidth);
			this.Controls.Add(this.lblMeetingRowHeight);
			this.Controls.Add(this.nudMeetingRowHeight);
			this.Controls.Add(this.lblPercentageMeetingHeight);
			this.Controls.Add(this.lblMilestoneRowHeight);
			this.Controls.Add(this.nudMilestoneRowHeight);
			this.Controls.Add(this.lblPercentageMilestoneHeight);
			this.Controls.Add(this.nudMaxInterlacedMilestoneRows);
			this.Controls.Add(this.lblMaxInterlacedMilestoneRows);
			this.Controls.Add(this.nudMaxInterlacedMeetingRows);
			this.Controls.Add(this.lblMaxInterlacedMeetingRows);
			this.Controls.Add(this.lblEventOptions);
			this.Controls.Add(this.lblDisplayOptions);
			this.Controls.Add(this.pnlEventOptions);
			this.Controls.Add(this.pnlViewOptions);
			this.Name = "ActivityGroupDetailTimelineFormatViewPage";
			this.Size = new System.Drawing.Size(560, 408);
			this.pnlViewOptions.ResumeLayout(false);
			this.pnlEventOptions.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.trkEventWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trkMilestoneRowHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trkMeetingRowHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trkMaxInterlacedMeetingRows)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trkMaxInterlacedMilestoneRows)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudEventWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMeetingRowHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMilestoneRowHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMaxInterlacedMilestoneRows)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMaxInterlacedMeetingRows)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The designer wires these CheckedChanged handlers, which only call OnChanged. Dirty is
		/// set separately by PageDataChanged.
		/// </summary>
		private void radMeetings_CheckedChanged( object sender, EventArgs e )
		{
			OnChanged();
		}

		private void radMilestones_CheckedChanged( object sender, EventArgs e )
		{
			OnChanged();
		}

		private void radMeetingsMilestones_CheckedChanged( object sender, EventArgs e )
		{
			OnChanged();
		}

		private void chkWorkload_CheckedChanged( object sender, EventArgs e )
		{
			OnChanged();
		}

		private void chkShowMeetingDates_CheckedChanged(object sender, EventArgs e)
		{
			OnChanged();
		}

		private void chkShowMilestoneDates_CheckedChanged(object sender, EventArgs e)
		{
			OnChanged();
		}

		private void nudMeetingRowHeight_ValueChanged(object sender, System.EventArgs e)
		{
			OnChanged();
			
			trkMeetingRowHeight.Value = (int)(nudMeetingRowHeight.Value/10);
		}

		private void nudMaxInterlacedMilestoneRows_ValueChanged(object sender, System.EventArgs e)
		{
			Trace.Write(eTraceLevel.INFORMATION, "ActivityGroupDetailTimelineFormatViewPage.nudMaxInterlacedMilestoneRows_ValueChanged.Entering");

			// The two row limits together may not exceed 6, so setting milestones to 5 while
			// meetings is 3 lowers meetings to 1. That assignment raises the meeting box's
			// ValueChanged, which finds the sum at exactly 6 and changes nothing back.
			if ((nudMaxInterlacedMeetingRows.Value + nudMaxInterlacedMilestoneRows.Value) > 6)
			{
				nudMaxInterlacedMeetingRows.Value = 6 - nudMaxInterlacedMilestoneRows.Value;
			}
			OnChanged();

			// The trackbar is synced after any adjustment. The box stays within 1 to 5, which is
			// the trackbar's own range.
			trkMaxInterlacedMilestoneRows.Value = (int)nudMaxInterlacedMilestoneRows.Value;

			Trace.Write(eTraceLevel.INFORMATION, "ActivityGroupDetailTimelineFormatViewPage.nudMaxInterlacedMilestoneRows_ValueChanged.Exiting");
		}

		private void nudMaxInterlacedMeetingRows_ValueChanged(object sender, System.EventArgs e)
		{
			Trace.Write(eTraceLevel.INFORMATION, "ActivityGroupDetailTimelineFormatViewPage.nudMaxInterlacedMeetingRows_ValueChanged.Entering");

			// Mirrors the milestone handler, so meetings set to 4 while milestones is 4 lowers
			// milestones to 2.
			if ((nudMaxInterlacedMeetingRows.Value + nudMaxInterlacedMilestoneRows.Value) > 6)
			{
				nudMaxInterlacedMilestoneRows.Value = 6 - nudMaxInterlacedMeetingRows.Value;
			}

			OnChanged();

			trkMaxInterlacedMeetingRows.Value = (int)nudMaxInterlacedMeetingRows.Value;

			Trace.Write(eTraceLevel.INFORMATION, "ActivityGroupDetailTimelineFormatViewPage.nudMaxInterlacedMeetingRows_ValueChanged.Exiting");
		}

		private void trkMaxInterlacedMeetingRows_Scroll(object sender, System.EventArgs e)
		{
			// Setting the box raises its ValueChanged handlers, which apply the six-row limit,
			// resync this trackbar and set Dirty.
			nudMaxInterlacedMeetingRows.Value = (decimal)trkMaxInterlacedMeetingRows.Value;
			OnChanged();
		}
		
		private void trkMaxInterlacedMilestoneRows_Scroll(object sender, System.EventArgs e)
		{
			// Goes through the box, so a drag is subject to the same six-row limit as typing a
			// value.
			nudMaxInterlacedMilestoneRows.Value = (decimal)trkMaxInterlacedMilestoneRows.Value;
			OnChanged();
		}

		private void nudMilestoneRowHeight_ValueChanged(object sender, System.EventArgs e)
		{
			OnChanged();
			
			trkMilestoneRowHeight.Value = (int)(nudMilestoneRowHeight.Value/10);
		}

		private void nudEventWidth_ValueChanged(object sender, System.EventArgs e)
		{
			OnChanged();

			trkEventWidth.Value = (int)nudEventWidth.Value;
		}

		private void trkMilestoneRowHeight_Scroll(object sender, System.EventArgs e)
		{
			// Dividing by ten undoes the trackbar scale, so position 55 sets the box to 5.5. The
			// box's ValueChanged then sets Dirty through PageDataChanged.
			nudMilestoneRowHeight.Value = (decimal)trkMilestoneRowHeight.Value/10;
		}

		private void trkMeetingRowHeight_Scroll(object sender, System.EventArgs e)
		{
			// Same ten-step conversion as the milestone trackbar: position 30 gives 3.0 in the
			// box.
			nudMeetingRowHeight.Value = (decimal)trkMeetingRowHeight.Value/10;
		}

		private void trkEventWidth_Scroll(object sender, System.EventArgs e)
		{
			// On the 1:1 scale, the position is copied straight into the box, whose ValueChanged
			// then marks the page dirty.
			nudEventWidth.Value = (decimal)trkEventWidth.Value;
		}

	}
}
