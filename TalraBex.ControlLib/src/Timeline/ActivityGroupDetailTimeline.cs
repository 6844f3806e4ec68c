/*
 * Shows one activity group on a timeline between two side panels that hold its start and end
 * dates, its responsible contact and counts of meetings and milestones that fall outside the
 * group's dates. UpdateControlState loads a group from the control state into these controls, and
 * SizeControlFromState and OnResize give each side panel 10% of the width and the timeline the
 * rest. While rows are painted, DrawTimelineRow records where the first meeting and milestone rows
 * sit, and that position drives MoveTimelineLabels. Edits made in the pickers or the combo box are
 * not written to the group here; they are raised as control events for other code to apply.
 * SizeControlFromState and CreateDataSetHelper need an activity-group-detail state to be stored
 * first, so UpdateControlState must run before them.
 */
#region Using Directives
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Specialized;
using ILOG.Views;
using ILOG.Views.Gantt;
using ILOG.Views.Gantt.Data;
using ILOG.Views.Gantt.Windows.Forms;
using TalraBex.Common;
using TalraBex.Controller;
using TalraBex.DataModel;
using TalraBex.ConfigLibrary;
using static TalraBex.Constants;
using TalraBex.DataModel.Collections;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.UIState;
using eTimelineMode = TalraBex.DataModel.UIState.eTimelineViewMode;
using TalraBex.Language;
using TalraBex.ControlLib.Events;
using TalraBex.ControlLib.Timeline.Data;
using TalraBex.ControlLib.Timeline.Data.DataSetHelpers;
using TalraBex.ControlLib.AGD;
using TalraBex.ResizeLib;
using TalraBex.Utils.Trace;
using System.Reflection;
using TalraBex.Pagination;
#endregion

namespace TalraBex.ControlLib.Timeline
{
	/// <summary>
	/// Summary description for ActivityGroupDetialTimeline.
	/// </summary>
  public class ActivityGroupDetailTimeline : MainTimeline
	{
		/// <summary>
		/// Component container created in InitializeComponent and disposed in Dispose when
		/// disposing is true.
		/// </summary>
		private Container components;

    /// <summary>
    /// Slide size seen at the last OnResize; OnResize resets the timeline size and this field only
    /// when ResizeManager.SlideSize differs from it.
    /// </summary>
    private Size mLastSlideSize = new Size();
    /// <summary>
    /// Pixel height of the timescale band, set in UpdateControlState at 17 pixels per timescale row
    /// (2 rows give 34); MoveTimelineLabels adds it to the row tops.
    /// </summary>
    private int mTimescaleSize = 0;
    /// <summary>
    /// Top edge in pixels of the first milestone row as last painted; DrawTimelineRow writes it
    /// through MilestoneRowHeight.
    /// </summary>
    private int mMilestoneRowHeight = 0;
    /// <summary>
    /// Top edge in pixels of the first meeting row as last painted; DrawTimelineRow writes it
    /// through MeetingRowHeight.
    /// </summary>
    private int mMeetingRowHeight = 0;

		/// <summary>
		/// Builds the input helper and the whole tree of side-panel controls and wires their
		/// events; nothing is positioned here, because OnResize and SizeControlFromState do all
		/// placement.
		/// </summary>
		public ActivityGroupDetailTimeline(TimelineInputHelper.AssignEvent xiAssignEvent, FormatDialogueDisplay xiDialogueDisplay) : base(xiAssignEvent, xiDialogueDisplay)
		{		
			Trace.Write(eTraceLevel.low, "Entry: ActivityGroupDetailTimeline.ActivityGroupDetailTimeline()");
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
      // Input helper for this control; UpdateControlState later gives it the activity group and
      // CreateDataSetHelper gives it the dataset helper, while these three events route data
      // updates and selection changes back here.
      mInputHelper = new ActivityGroupDetailTimelineInputHelper(xiAssignEvent);
      mInputHelper.OnDataUpdateStarting += new TimelineInputHelper.DataUpdateStarting(ClickHandler_OnDataUpdateStarting);
      mInputHelper.OnDataUpdateComplete += new TimelineInputHelper.DataUpdateComplete(ClickHandler_OnDataUpdateComplete);
      mInputHelper.OnSelectedItemChanged += new TalraBex.ControlLib.Timeline.TimelineInputHelper.SelectedItemChanged(SelectedItemChangedHandler);

      mStartPanel = new Panel();
      mEndPanel = new Panel();
      mHiderPanel = new Panel();
      mStartLabel = new Label();
      mEndLabel = new Label();
      mResponsibleLabel = new Label();
      mStartDateTextLabel = new Label();
      mEndDateTextLabel = new Label();
      mResponsibleTextLabel = new SingleLineLabel();
      mEarlyMeetingsLabel = new Label();
      mEarlyMilestonesLabel = new Label();
      mLateMeetingsLabel = new Label();
      mLateMilestonesLabel = new Label();
      mRightMeetingsLabel = new Label();
      mRightMilestonesLabel = new Label();
      mMeetingsLabel = new Label();
      mMilestonesLabel = new Label();
      mResponsiblePanel = new Panel();
      mStartDatePanel = new Panel();
      mEndDatePanel = new Panel();

      mStartDatePicker = new DateTimePicker();
      mEndDatePicker = new DateTimePicker();
      // The pickers start hidden, and the text labels show the dates until the mouse enters or
      // clicks a label and SetActiveEditControl swaps the pair.
      mStartDatePicker.Visible = false;
      mEndDatePicker.Visible = false;

      mStartDatePanel.BorderStyle = BorderStyle.None;
      mResponsiblePanel.BorderStyle = BorderStyle.None;
      // Only the two outer panels get a border; the inner sub-panels instead get a black line
      // along their bottom from mEndPanel_Paint and StartDateSubPanels_Paint.
      mEndPanel.BorderStyle = BorderStyle.FixedSingle;
      mEndDatePanel.BorderStyle = BorderStyle.None;
      mStartPanel.BorderStyle = BorderStyle.FixedSingle;
      mEndPanel.Paint += new PaintEventHandler(this.mEndPanel_Paint);
      mStartDatePanel.Paint += new PaintEventHandler(this.StartDateSubPanels_Paint);
      mResponsiblePanel.Paint += new PaintEventHandler(this.StartDateSubPanels_Paint);

      // The font size is scaled by ResizeManager from a base of 10 points; UpdateFonts repeats
      // this on every size change.
      System.Drawing.Font newFont = new System.Drawing.Font(CustomSettings.Font.DefaultFontName, ResizeManager.GetSize(10.0f));

      this.mStartLabel.Font = newFont;
      this.mEndLabel.Font = newFont;
      this.mStartDateTextLabel.Font = newFont;
      this.mEndDateTextLabel.Font = newFont;
      this.mResponsibleTextLabel.Font = newFont;
      this.mResponsibleLabel.Font = newFont;
      this.mLateMeetingsLabel.Font = newFont;
      this.mEarlyMeetingsLabel.Font = newFont;
      this.mLateMilestonesLabel.Font = newFont;
      this.mEarlyMilestonesLabel.Font = newFont;

      this.mStartLabel.AutoSize = true;
      this.mEndLabel.AutoSize = true;
      this.mResponsibleLabel.AutoSize = true;

      // Label texts are looked up by key in StringCache.
      mStartLabel.Text = StringCache.Instance[@"ActivityGroupDetailAGDateFromText"];
      mEndLabel.Text = StringCache.Instance[@"ActivityGroupDetailAGDateToText"];
      mResponsibleLabel.Text = StringCache.Instance[@"ResponsibleTag"];

      // CustomFormat is not set here; UpdateControlState assigns the system date format to both
      // pickers each time it runs.
      mStartDatePicker.Format = DateTimePickerFormat.Custom;
      mEndDatePicker.Format = DateTimePickerFormat.Custom;
      // ValueChanged commits a date through UpdateDates unless the matching calendar flag is set;
      // DropDown sets that flag and CloseUp clears it and commits, so clicking around the
      // drop-down calendar does not send one change per click.
      mStartDatePicker.ValueChanged += new EventHandler(mStartDatePicker_ValueChanged);
      mEndDatePicker.ValueChanged += new EventHandler(mEndDatePicker_ValueChanged);
      mStartDatePicker.DropDown += new EventHandler(mStartDatePicker_DropDown);
      mEndDatePicker.DropDown += new EventHandler(mEndDatePicker_DropDown);
      mStartDatePicker.CloseUp += new EventHandler(mStartDatePicker_CloseUp);
      mEndDatePicker.CloseUp += new EventHandler(mEndDatePicker_CloseUp);

      // Losing the mouse and losing focus go to the same handlers, which return the pickers to
      // label view through HideEditControl.
      mStartDatePicker.MouseLeave += new EventHandler(this.mStartDatePicker_MouseLeave);
      mEndDatePicker.MouseLeave += new EventHandler(this.mEndDatePicker_MouseLeave);
      mStartDatePicker.Leave += new EventHandler(this.mStartDatePicker_MouseLeave);
      mEndDatePicker.Leave += new EventHandler(this.mEndDatePicker_MouseLeave);

      mStartDatePicker.Font = newFont;
      mEndDatePicker.Font = newFont;

      // Only the start and end panels are direct children; the start date panel (label, text
      // label, picker) and the responsible panel (label, text label, combo box) nest inside
      // mStartPanel with the meeting and milestone labels, and the end side has the same layout
      // without a responsible panel.
      this.Controls.Add(mStartPanel);
      this.Controls.Add(mEndPanel);

      mEndPanel.BackColor = Color.White;
      mStartPanel.BackColor = Color.White;
      mStartDateTextLabel.TextAlign = ContentAlignment.MiddleLeft;
      mEndDateTextLabel.TextAlign = ContentAlignment.MiddleLeft;
      mResponsibleTextLabel.TextAlign = ContentAlignment.MiddleLeft;

      mResponsiblePanel.Controls.Add(mResponsibleLabel);
      mEndDatePanel.Controls.Add(mEndDatePicker);
      mEndDatePanel.Controls.Add(mEndLabel);
      
      mMeetingsLabel.AutoSize = true;
      mMilestonesLabel.AutoSize = true;
      mMeetingsLabel.Text = StringCache.Instance[@"MeetingsTag"];
      mMilestonesLabel.Text = StringCache.Instance[@"MilestonesTag"];
      mRightMeetingsLabel.Text = StringCache.Instance[@"MeetingsTag"];
      mRightMilestonesLabel.Text = StringCache.Instance[@"MilestonesTag"];

      // The right-hand heading labels copy whatever size the left-hand ones have at this point.
      mRightMeetingsLabel.Size = mMeetingsLabel.Size;
      mRightMilestonesLabel.Size = mMilestonesLabel.Size;

      mStartPanel.Controls.Add(mMeetingsLabel);
      mStartPanel.Controls.Add(mMilestonesLabel);
      mStartPanel.Controls.Add(mStartDatePanel);
      mStartPanel.Controls.Add(mResponsiblePanel);
      mStartDatePanel.Controls.Add(mStartLabel);
      mStartDatePanel.Controls.Add(mStartDateTextLabel);
      mStartDatePanel.Controls.Add(mStartDatePicker);
      mResponsiblePanel.Controls.Add(mResponsibleTextLabel);
      mStartPanel.Controls.Add(mEarlyMeetingsLabel);
      mStartPanel.Controls.Add(mEarlyMilestonesLabel);

      mEndDatePanel.Controls.Add(mEndDateTextLabel);
      mEndPanel.Controls.Add(mLateMeetingsLabel);
      mEndPanel.Controls.Add(mLateMilestonesLabel);
      mEndPanel.Controls.Add(mRightMeetingsLabel);
      mEndPanel.Controls.Add(mRightMilestonesLabel);
      mEndPanel.Controls.Add(mEndDatePanel);

      // One-pixel white strip, moved to the front by child index 0; OnResize places it on the
      // timeline's leftmost column at x = side width − 1.
      this.mHiderPanel.Width = 1;
      this.mHiderPanel.Height = this.Height;
      this.mHiderPanel.BorderStyle = BorderStyle.None;
      this.mHiderPanel.BackColor = System.Drawing.Color.White;
      this.Controls.Add(mHiderPanel);
      this.Controls.SetChildIndex(mHiderPanel, 0);
      // Edits the responsible contact: OnEditComplete turns the choice into a change event, and
      // Enter repopulates the list when needed.
      this.cbxResponsible = new AddNewComboBox();
      this.cbxResponsible.OnEditComplete += new EventHandler(cbxResponsible_OnEditComplete);
      this.cbxResponsible.Leave += new EventHandler(this.cbxResponsible_MouseLeave);
      this.cbxResponsible.MouseLeave += new EventHandler(this.cbxResponsible_MouseLeave);
      // MouseEnter and Click share handlers, so hovering over a text label or clicking it brings
      // up its edit control.
      this.mStartDateTextLabel.MouseEnter += new EventHandler(this.mStartDateTextLabel_MouseEnter);
      this.mEndDateTextLabel.MouseEnter += new EventHandler(this.mEndDateTextLabel_MouseEnter);
      this.mResponsibleTextLabel.MouseEnter += new EventHandler(this.mResponsibleTextLabel_MouseEnter);
      this.mStartDateTextLabel.Click += new EventHandler(this.mStartDateTextLabel_MouseEnter);
      this.mEndDateTextLabel.Click += new EventHandler(this.mEndDateTextLabel_MouseEnter);
      this.mResponsibleTextLabel.Click += new EventHandler(this.mResponsibleTextLabel_MouseEnter);

      this.cbxResponsible.Font = newFont;
      this.cbxResponsible.Visible = false;
      this.cbxResponsible.Enter += new EventHandler(cbxResponsible_Enter);
      
      // The combo box shares mResponsiblePanel with mResponsibleTextLabel; OnResize sets the label
      // one pixel inside the combo box's bounds so that the two swap in place.
      mResponsiblePanel.Controls.Add(cbxResponsible);

			//attach the row painting event
			AttachPaintEventHandler(new DrawGanttSheetRowEventHandler(DrawTimelineRow));

			Trace.Write(eTraceLevel.low, "Exit : ActivityGroupDetailTimeline.ActivityGroupDetailTimeline()");
		}

    #region utility methods

    /// <summary>
    /// Rebuilds the fonts on each size change so that ResizeManager scaling follows the new size.
    /// </summary>
    protected override void OnSizeChanged(EventArgs e)
    {
      base.OnSizeChanged(e);
      this.UpdateFonts();
    }

    /// <summary>
    /// Gives every side-panel label, both pickers and the combo box one new Font at the scaled
    /// 10-point size.
    /// </summary>
    public void UpdateFonts()
    {
      System.Drawing.Font newFont = new System.Drawing.Font(CustomSettings.Font.DefaultFontName, ResizeManager.GetSize(10.0f));

      this.mStartLabel.Font = newFont;
      this.mEndLabel.Font = newFont;
      this.mStartDateTextLabel.Font = newFont;
      this.mEndDateTextLabel.Font = newFont;
      this.mResponsibleTextLabel.Font = newFont;
      this.mResponsibleLabel.Font = newFont;
      this.mLateMeetingsLabel.Font = newFont;
      this.mEarlyMeetingsLabel.Font = newFont;
      this.mLateMilestonesLabel.Font = newFont;
      this.mEarlyMilestonesLabel.Font = newFont;
      this.cbxResponsible.Font = newFont;
      this.mStartDatePicker.Font = newFont;
      this.mEndDatePicker.Font = newFont;
      this.mMeetingsLabel.Font = newFont;
      this.mMilestonesLabel.Font = newFont;
      this.mRightMeetingsLabel.Font = newFont;
      this.mRightMilestonesLabel.Font = newFont;
    }

    /// <summary>
    /// Creates the dataset used by this timeline, an AGDTimelineDataSet rather than the base type.
    /// </summary>
    protected override TalraBex.ControlLib.Timeline.Data.TimelineDataSet CreateNewDataSet()
    {
      Trace.Write(eTraceLevel.low, "Entry:  MainTimeline.CreateNewDataSet()");

      Trace.Write(eTraceLevel.low, "Exit:  MainTimeline.CreateNewDataSet()");
      return new AGDTimelineDataSet();
    }

    /// <summary>
    /// Fills the responsible combo box with the current project's contacts sorted by Name; does
    /// nothing when there is no activity-group-detail state, no group or no current project.
    /// </summary>
    public void SetUpContactComboBox()
    {
      Trace.Write(eTraceLevel.low, "Entry: ActivityGroupDetailTimeline.SetUpContactComboBox()");

      ActivityGroupDetailTimelineControlState activityGroupDetailTimelineControlState = ControlState as ActivityGroupDetailTimelineControlState;

      if (activityGroupDetailTimelineControlState != null && activityGroupDetailTimelineControlState.ActivityGroup != null &&
        Interface.Instance.CurrentProject != null)
      {
        // Set the combo box item with all contacts
        Pair[] contactPairs = new Pair[Interface.Instance.CurrentProject.Contacts.Count];
        // The array is sized to the full contact count, and null contacts are skipped, which
        // leaves null slots at its end; 5 contacts with one null give 4 filled slots and a null
        // last slot.
        int contactCounter = 0;

        DataModel.Comparers.GenericPropertyComparer contactPropertyComparer;
        // Sort key is the Name property of IContactRO, found by reflection.
        contactPropertyComparer = new DataModel.Comparers.GenericPropertyComparer(typeof(IContactRO),
          new System.Reflection.PropertyInfo[] { typeof(IContactRO).GetProperty("Name") },
          true, true);

        IContactCollectionRO sortedContactCollection = Interface.Instance.CurrentProject.Contacts.Sort(contactPropertyComparer);

        foreach (Contact contact in sortedContactCollection)
        {
          if (contact != null)
          {
            contactPairs[contactCounter] = new Pair(contact, contact.Name);
            contactCounter++;
          }
        }

        // With a responsible contact, that contact is preselected and the text label shows its
        // name; without one, nothing is preselected and the label keeps its current text.
        IContactRO respContact = activityGroupDetailTimelineControlState.ActivityGroup.ResponsibleContact;
        if (respContact != null)
        {
          this.cbxResponsible.Populate(contactPairs, respContact);
          if (this.mResponsibleTextLabel != null)
          {
            this.mResponsibleTextLabel.Text = activityGroupDetailTimelineControlState.ActivityGroup.ResponsibleContact.Name;
          }
        }
        else
        {
          this.cbxResponsible.Populate(contactPairs, null);
        }    	  
      }      
      Trace.Write(eTraceLevel.low, "Exit : ActivityGroupDetailTimeline.SetUpContactComboBox()");
    }
    #endregion utility methods

    /// <summary>
    /// Gets the current RowFilter which will be passed to an new datasethelper when created.
    /// </summary>
    protected override ILOGRowFilter RowFilter
    {
      // Each get builds a new filter for activity group rows only, with no project process rows;
      // the setter only traces and stores nothing, so the filter stays fixed.
      get  
      {
        Trace.Write(eTraceLevel.low, "Get the property RowFilter");
        return new ILOGRowFilter((int)eILOGTimelineRowType.ActivityGroupRow, eShowProjectProcess.None);
      }
      set
      {
        Trace.Write(eTraceLevel.medium, "Set the property RowFilter");
      }
    }

		/// <summary>
		/// This method basically sets up the control to be ready to display correctly
		/// </summary>
		/// <param name="xiState">The state data for that tells the control want to display</param>
    public override void UpdateControlState(ControlState xiState)
    {
      // Accepts an ActivityGroupDetailControlState (using its TimelineControlState) or an
      // ActivityGroupDetailTimelineControlState directly; any other type, or a state without a
      // group, skips all setup, and null is then stored as mControlState.
      Trace.Write(eTraceLevel.low, "Entry: ActivityGroupDetailTimeline.UpdateControlState()");
      // Both pickers display dates in the system date format, the same format used for the text
      // labels below.
      this.mStartDatePicker.CustomFormat = DateFormat.GetSystemDateFormat().Format;
      this.mEndDatePicker.CustomFormat = DateFormat.GetSystemDateFormat().Format;

      ActivityGroupDetailTimelineControlState activityGroupDetailTimelineControlState = null;
      if (xiState is ActivityGroupDetailControlState)
      {
        activityGroupDetailTimelineControlState = ((ActivityGroupDetailControlState)xiState).TimelineControlState;
      }
      else if (xiState is ActivityGroupDetailTimelineControlState)
      {
        activityGroupDetailTimelineControlState = (ActivityGroupDetailTimelineControlState)xiState;
      }

      if (activityGroupDetailTimelineControlState != null && activityGroupDetailTimelineControlState.ActivityGroup != null)
      {   
        #region Set up AG dates
        // Raising both calendar flags makes the ValueChanged handlers ignore the Min, Max and
        // Value assignments below, so loading a group does not raise ChangeAGDates; both flags are
        // lowered once the values are set.
        mEndCalendarVisible = true;
        mStartCalendarVisible = true;
        mStartDatePicker.MinDate = DateFormat.GlobalMinDate;
        // The start picker's MaxDate uses the full end value, as the end picker's MinDate below
        // keeps the full start value.
        mStartDatePicker.MaxDate = activityGroupDetailTimelineControlState.ActivityGroup.EndDate;

        // At load time the start can range from the global minimum to the group's end, and the end
        // from the group's start to the global maximum, so neither picker can pass the other's
        // current date.
        mEndDatePicker.MinDate = activityGroupDetailTimelineControlState.ActivityGroup.StartDate;
        mEndDatePicker.MaxDate = DateFormat.GlobalMaxDate;

        this.mStartDatePicker.Value = activityGroupDetailTimelineControlState.ActivityGroup.StartDate;
        this.mStartDateTextLabel.Text = activityGroupDetailTimelineControlState.ActivityGroup.StartDate.ToString(DateFormat.GetSystemDateFormat().Format);

        if (activityGroupDetailTimelineControlState.ActivityGroup.ResponsibleContact != null && this.mResponsibleTextLabel != null)
        {
          this.mResponsibleTextLabel.Text = activityGroupDetailTimelineControlState.ActivityGroup.ResponsibleContact.Name;
        }

        this.mEndDateTextLabel.Text = activityGroupDetailTimelineControlState.ActivityGroup.EndDate.ToString(DateFormat.GetSystemDateFormat().Format);
        this.mEndDatePicker.Value = activityGroupDetailTimelineControlState.ActivityGroup.EndDate;
        mEndCalendarVisible = false;
        mStartCalendarVisible = false;
        #endregion Set up AG Dates

        #region Set up whether we will display extra events
        // Events due strictly before the start count as early and strictly after the end as late;
        // one due exactly on either date counts as neither, and types other than Meeting and
        // Milestone are ignored. With a group running 1st–30th, a meeting due on the 31st and a
        // milestone on the 30th give lateMeetings 1 and lateMilestones 0.
        int earlyMeetings = 0;
        int earlyMilestones = 0;
        int lateMeetings = 0;
        int lateMilestones = 0;
        foreach (IEventRO catchEvent in activityGroupDetailTimelineControlState.ActivityGroup.Events)
        {
          if (catchEvent.DueDate < activityGroupDetailTimelineControlState.ActivityGroup.StartDate)
          {
            if (catchEvent.EventType == eEventType.Meeting)
            {
              earlyMeetings++;
            }
            else if (catchEvent.EventType == eEventType.Milestone)
            {
              earlyMilestones++;
            }
          }
          else if (catchEvent.DueDate > activityGroupDetailTimelineControlState.ActivityGroup.EndDate)
          {
            if (catchEvent.EventType == eEventType.Meeting)
            {
              lateMeetings++;
            }
            else if (catchEvent.EventType == eEventType.Milestone)
            {
              lateMilestones++;
            }
          }
        }

        // TimelineMode is a flag set; with ShowMeetings on, the meetings heading always shows, a
        // late count shows both the right-hand heading and the count label, and an early count
        // shows only its count label.
        if ((activityGroupDetailTimelineControlState.TimelineMode & eTimelineMode.ShowMeetings) != 0)
        {
          this.mMeetingsLabel.Visible = true;
          if (lateMeetings > 0)
          {
            this.mLateMeetingsLabel.Visible = true;
            this.mRightMeetingsLabel.Visible = true;
            this.mLateMeetingsLabel.Text = string.Format(StringCache.Instance["ActivityGroupDetailNotShownFormatText"],
              lateMeetings);
          }
          else
          {
            this.mRightMeetingsLabel.Visible = false;
            this.mLateMeetingsLabel.Visible = false;
          }
          if (earlyMeetings> 0)
          {
            this.mEarlyMeetingsLabel.Visible = true;
            this.mEarlyMeetingsLabel.Text = string.Format(StringCache.Instance["ActivityGroupDetailNotShownFormatText"],
              earlyMeetings);
          }
          else
          {
            this.mEarlyMeetingsLabel.Visible = false;
          }
        }
        else
        {
          this.mLateMeetingsLabel.Visible = false;
          this.mRightMeetingsLabel.Visible = false;
          this.mEarlyMeetingsLabel.Visible = false;
          this.mMeetingsLabel.Visible = false;
        }

        // Milestones follow the same rules as meetings, under the ShowMilestones flag.
        if ((activityGroupDetailTimelineControlState.TimelineMode & eTimelineMode.ShowMilestones) != 0)
        {
          mMilestonesLabel.Visible = true;
          if (lateMilestones > 0)
          {
            this.mRightMilestonesLabel.Visible = true;
            this.mLateMilestonesLabel.Visible = true;
            this.mLateMilestonesLabel.Text = string.Format(StringCache.Instance["ActivityGroupDetailNotShownFormatText"],
              lateMilestones);
          }
          else
          {
            mRightMilestonesLabel.Visible = false;
            mLateMilestonesLabel.Visible = false;
          }
          if (earlyMilestones > 0)
          {
            this.mEarlyMilestonesLabel.Visible = true;
            this.mEarlyMilestonesLabel.Text = string.Format(StringCache.Instance["ActivityGroupDetailNotShownFormatText"],
              earlyMilestones);
          }
          else
          {
            this.mEarlyMilestonesLabel.Visible = false;
          }
        }
        else
        {
          mRightMilestonesLabel.Visible = false;
          mLateMilestonesLabel.Visible = false;
          mEarlyMilestonesLabel.Visible = false;
          mMilestonesLabel.Visible = false;
        }
        #endregion

        // The group at index 0 of the project's ActivityGroups gets disabled pickers; the label
        // hover handlers check Enabled, so its dates stay shown as plain labels.
        if (activityGroupDetailTimelineControlState.ActivityGroup == Interface.Instance.CurrentProject.ActivityGroups[0])
        {
          this.mStartDatePicker.Enabled = false;
          this.mEndDatePicker.Enabled = false;
        }
        else
        {
          this.mStartDatePicker.Enabled = true;
          this.mEndDatePicker.Enabled = true;
        }
        
        // Sets the AG for this timeline
        ((ActivityGroupDetailTimelineInputHelper)mInputHelper).ActivityGroup = activityGroupDetailTimelineControlState.ActivityGroup;

        // This reads mControlState before it is replaced below, so the timescale height comes from
        // the state stored by the previous call; on the first call it is null and mTimescaleSize
        // keeps its value. Three timescale rows give 3 × 17 = 51 pixels.
        if (mControlState != null)
        {
          int numScaleRows = ((TimelineControlState)mControlState).TimescaleRows.Length;
          mTimescaleSize = (int)(numScaleRows * 17.0f);
        }
      }
      // Stored even when null, which makes SizeControlFromState skip its layout.
      this.mControlState = activityGroupDetailTimelineControlState;

      Trace.Write(eTraceLevel.low, "Exit : ActivityGroupDetailTimeline.UpdateControlState()");
    }

    /// <summary>
    /// Splits the width 10% / 80% / 10%, but only when an activity-group-detail state is stored.
    /// With Width 800: side 80, start panel at (−1,−1) and 80 wide, end panel at (720,−1) and 81
    /// wide, timeline at x 79 and 641 wide, so 79 + 641 = 720 meets the end panel.
    /// </summary>
    public override void SizeControlFromState()
    {
      base.SizeControlFromState();

      if (this.mControlState != null && this.mControlState is ActivityGroupDetailTimelineControlState)
      {
        int controlPanelWidth = (int)(this.Width * 0.1f);

        CalculateTimelinePosition();

        // Height + 2 with the top at −1 pushes the top and bottom borders of both panels just
        // outside the control.
        this.mEndPanel.Height = this.Height + 2;
        this.mEndPanel.Width = controlPanelWidth + 1;
        this.mStartPanel.Height = this.Height + 2;
        this.mStartPanel.Width = controlPanelWidth;
        this.mStartPanel.Location = new Point(0, 0);

        this.mEndDatePanel.Location = new Point(-1, -1);
        this.mStartDatePanel.Location = new Point(-1, -1);

        this.mStartPanel.Location = new Point(-1, -1);
        this.mEndPanel.Location = new Point(this.Width - controlPanelWidth, -1);
        this.mStartDatePanel.Width = controlPanelWidth;
        this.mEndDatePanel.Width = controlPanelWidth + 1;
        this.mResponsiblePanel.Width = controlPanelWidth;

        // Timeline properties are reapplied from the stored state after the panels and timeline
        // area are sized.
        this.UpdateTimelineProperties(this.mControlState);
      }
    }

    /// <summary>
    /// The timeline starts one pixel left of the side width, overlapping the start panel's border
    /// column; width is Width − 2·side + 1 and height Height + 1. With Width 1000: side 100,
    /// location (99,0), width 801.
    /// </summary>
    private void CalculateTimelinePosition()
    {
      int sideWidth = (int)(this.Width * 0.1f);

      this.mTimelineLocation = new Point(sideWidth - 1, 0);
      this.mTimelineSize = new System.Drawing.Size(this.Width - (2 * sideWidth) + 1, this.Height + 1);
    }

    /// <summary>
		/// This method handles the context menu opening
		/// </summary>
		///<param name="xiPosition">Position of the mouse for the context menu, in coordinates relative to 
		/// the control.</param>
		/// <returns>The list of menu items in the order that they should appear</returns>
    public override ContextMenuItem[] GetContextMenuItemsFromPosition(Point xiPosition)
    {
      // Builds the menu in this order: Cut/Copy/Paste/Delete, row-specific items, the Add submenu,
      // Format/Hide/Unhide, then the standard items; without a row under the mouse, the
      // row-specific items and the Add submenu are left out.
      Trace.Write(eTraceLevel.low, "Entry: ActivityGroupDetailTimeline.GetContextMenuItemsFromPosition");

      ArrayList menuArray = new ArrayList();

      ILOGTimelineEntry currentEntry = GetTimelineEntryFromPosition(xiPosition);
      ILOGTimelineRow currentRow = GetTimelineRowFromPosition(xiPosition);

      // The entry under the mouse, which can be null, replaces the current selection before the
      // menu is built.
      ClearSelectionAndSelectEntry(currentEntry);

      menuArray.Add(new ContextMenuItem (@"ContextMenuCut", eMenuEnabledType.DependsOnState));
      menuArray.Add(new ContextMenuItem (@"ContextMenuCopy", eMenuEnabledType.DependsOnState));
      menuArray.Add(new ContextMenuItem (@"ContextMenuPaste", eMenuEnabledType.DependsOnState));
      menuArray.Add(new ContextMenuItem (@"ContextMenuDelete", eMenuEnabledType.DependsOnState));

      if (currentRow != null)
      {
        // The Add submenu is enabled unless the row is an activity group row with no activity
        // group entry under the mouse.
        ContextMenuItem addMenu = new ContextMenuItem(@"ContextMenuAddSubMenu", eMenuEnabledType.True);
        // On a meeting row only Add Meeting is enabled, and the export item appears only when the
        // mouse is over a meeting; milestone rows mirror this.
        if (currentRow.RowType == eILOGTimelineRowType.MeetingRow)
        {
          menuArray.Add(new ContextMenuItem (@"ContextMenuAddMeeting", eMenuEnabledType.True));
          menuArray.Add(new ContextMenuItem (@"ContextMenuAddMilestone", eMenuEnabledType.False));

          if (currentEntry != null && currentEntry.Type == eTimelineItemType.Meeting)
          {
            menuArray.Add(new ContextMenuItem(@"ContextMenuOutlookExportIdentifier", eMenuEnabledType.True));
          }
        }
        else if (currentRow.RowType == eILOGTimelineRowType.MilestoneRow)
        {
          menuArray.Add(new ContextMenuItem (@"ContextMenuAddMeeting", eMenuEnabledType.False));
          menuArray.Add(new ContextMenuItem (@"ContextMenuAddMilestone", eMenuEnabledType.True));

          if (currentEntry != null && currentEntry.Type == eTimelineItemType.Milestone)
          {
            menuArray.Add(new ContextMenuItem(@"ContextMenuOutlookExportIdentifier", eMenuEnabledType.True));
          }
        }
        else if (currentRow.RowType == eILOGTimelineRowType.ActivityGroupRow)
        {
          // On an activity group entry, informational groups omit the date-change items but still
          // offer add and export items.
          if (currentEntry != null && currentEntry.Type == eTimelineItemType.ActivityGroup)
          {
            // Do not allow AG dates and Baseline dates to be changed on Informational AG
            if (((ILOGActivityGroup)currentEntry.Activity).DataItem.Type != eActivityGroupType.Informational)
            {
              menuArray.Add(new ContextMenuItem (@"ContextMenuChangeAGDates", eMenuEnabledType.True));
              menuArray.Add(new ContextMenuItem (@"ContextMenuChangeBaselineDates", eMenuEnabledType.True));
            }
            menuArray.Add(new ContextMenuItem (@"ContextMenuAddMeeting", eMenuEnabledType.True));
            menuArray.Add(new ContextMenuItem (@"ContextMenuAddMilestone", eMenuEnabledType.True));
            menuArray.Add(new ContextMenuItem (@"ContextMenuOutlookExportAGIdentifier", eMenuEnabledType.True));
          }
          else
          {
            addMenu.MenuEnabledType = eMenuEnabledType.False;
          }
        }
        menuArray.Add(addMenu);
      }

      menuArray.Add(new ContextMenuItem (@"ContextMenuFormatBodyDialogue", eMenuEnabledType.True));
      menuArray.Add(new ContextMenuItem (@"ContextMenuHide", eMenuEnabledType.DependsOnState));
      menuArray.Add(new ContextMenuItem (@"ContextMenuUnhide", eMenuEnabledType.DependsOnState));

      Trace.Write(eTraceLevel.low, "Exit : ActivityGroupDetailTimeline.GetContextMenuItemsFromPosition");

      // Standard items come last, after the exit trace.
      menuArray.AddRange(GetStandardContextMenuItems());

      return (ContextMenuItem[])(menuArray.ToArray(typeof(ContextMenuItem)));
    }

    /// <summary>
		/// This method moves the timeline labels that represent the extra events.
		/// It should only be called when the row (meeting or milestone) > the respopnsible panel
		/// </summary>
    private void MoveTimelineLabels()
    {
      // Each heading's top is the larger of the responsible panel's bottom + 1 and the row top +
      // timescale height, so headings never overlap the responsible panel. With responsible bottom
      // 120, meeting row top 60 and timescale 34: max(121, 94) = 121. Left and right headings get
      // the same top.
      Trace.Write(eTraceLevel.low, "Entry: ActivityGroupDetailTimeline.MoveTimelineLabels()");

      mMeetingsLabel.Top = ((mResponsiblePanel.Bottom + 1) > (this.MeetingRowHeight + mTimescaleSize))
        ? mResponsiblePanel.Bottom + 1 : (this.MeetingRowHeight + mTimescaleSize);
      this.mRightMeetingsLabel.Top = ((this.mResponsiblePanel.Bottom + 1) > (this.MeetingRowHeight + mTimescaleSize))
        ? this.mResponsiblePanel.Bottom + 1 :(this.MeetingRowHeight + mTimescaleSize);
      this.mMilestonesLabel.Top = ((this.mResponsiblePanel.Bottom + 1) > (this.MilestoneRowHeight + mTimescaleSize))
      ? this.mResponsiblePanel.Bottom + 1 : (this.MilestoneRowHeight + mTimescaleSize);
      this.mRightMilestonesLabel.Top = ((this.mResponsiblePanel.Bottom + 1) > (this.MilestoneRowHeight + mTimescaleSize))
        ? this.mResponsiblePanel.Bottom + 1 : (this.MilestoneRowHeight + mTimescaleSize);

      // Count labels sit directly under their headings; the early meetings label stretches down to
      // the milestones heading, so a meetings bottom of 140 and a milestones top of 180 give
      // height 40.
      this.mEarlyMilestonesLabel.Top = mMilestonesLabel.Bottom;
      this.mEarlyMeetingsLabel.Top = mMeetingsLabel.Bottom;
      this.mEarlyMeetingsLabel.Height = (mMilestonesLabel.Top - mEarlyMeetingsLabel.Top);

      // The late meetings label likewise fills the gap down to the right-hand milestones heading.
      this.mLateMeetingsLabel.Top = this.mRightMeetingsLabel.Bottom;
      this.mLateMeetingsLabel.Height = (mRightMilestonesLabel.Top - mLateMeetingsLabel.Top);

      mLateMilestonesLabel.Top = mRightMilestonesLabel.Bottom;

      mLateMeetingsLabel.Height = (mRightMilestonesLabel.Top - mLateMeetingsLabel.Top);

      Trace.Write(eTraceLevel.low, "Exit : ActivityGroupDetailTimeline.MoveTimelineLabels()");
    }
		
    /// <summary>
		/// Whenever the windows resize event occurs, resize the control.
		/// </summary>
		/// <param name="e">The event arguments.</param>
		protected override void OnResize(EventArgs e)
		{
			// Lays out the side panels from the top: heading label, picker below it, text label
			// over the picker, then the panel height set to the picker's bottom; the responsible
			// panel is stacked under the start date panel the same way.
			Trace.Write(eTraceLevel.low, "Entry: ActivityGroupDetailTimeline.OnResize()");
      
			// Same 10% side width as CalculateTimelinePosition; Width 800 gives 80.
			int controlPanelWidth = (int)(this.Width * 0.1f);
      CalculateTimelinePosition();

      // The combo box is one pixel narrower than the side width, so with side 80 it is 79 wide.
      this.cbxResponsible.Width  = controlPanelWidth - 1;
      
      this.mEndPanel.Height = this.Height;
      this.mStartPanel.Height = this.Height;

      // x = −1 and a width of side + 2 push the picker's left and right borders under the panel
      // edges.
      this.mStartDatePicker.Location = new Point(-1, this.mStartLabel.Bottom);
      this.mStartDatePicker.Width = controlPanelWidth + 2;
      // The text label covers the picker's face, 2 pixels lower and 4 pixels shorter, so swapping
      // visibility keeps the date in the same place.
      this.mStartDateTextLabel.Location = new Point(0, (mStartLabel.Bottom + 2));
      this.mStartDateTextLabel.Width = (mStartDatePicker.Width - 2);
      this.mStartDateTextLabel.Height = (mStartDatePicker.Height - 4);
      this.mStartDatePanel.Height = mStartDatePicker.Bottom + 1;

      this.mEndDatePicker.Location = new Point(-1, this.mEndLabel.Bottom);
      this.mEndDatePicker.Width = controlPanelWidth + 2;
      this.mEndDateTextLabel.Location = new Point(0, (mEndLabel.Bottom + 2));
      this.mEndDateTextLabel.Width = (mEndDatePicker.Width - 3);
      this.mEndDateTextLabel.Height = (mEndDatePicker.Height - 4);
      this.mEndDatePanel.Height = mEndDatePicker.Bottom;

      // The top is one pixel above the start date panel's bottom, so the responsible panel
      // overlaps the start date panel's last pixel row.
      this.mResponsiblePanel.Location = new Point(-1, mStartDatePanel.Bottom - 1);
      this.mResponsibleLabel.Location = new Point(0, 0);

      this.cbxResponsible.Location = new Point(0, (mResponsibleLabel.Bottom + 1));
      // Placed one pixel inside the combo box and 2 pixels narrower, so the label covers the combo
      // box's face.
      this.mResponsibleTextLabel.Location = new Point(this.cbxResponsible.Location.X + 1, this.cbxResponsible.Location.Y + 1);
      this.mResponsibleTextLabel.Width = this.cbxResponsible.Width - 2;
      this.mResponsibleTextLabel.Height = (this.cbxResponsible.Height - 4);
      this.mResponsiblePanel.Height = cbxResponsible.Bottom + 1;

      // to timeline stuff
      if (mLastSlideSize != ResizeManager.SlideSize)
      {
        // A changed slide size resets the timeline width here; in every case the height is then
        // set to the control height, replacing the + 1 from CalculateTimelinePosition.
        mTimelineSize = new System.Drawing.Size(this.Width - (2 * controlPanelWidth) + 1, this.Height);
        mLastSlideSize = ResizeManager.SlideSize;
      }
      mTimelineSize.Height = this.Height;

      // base.OnResize runs after mTimelineLocation and mTimelineSize have their new values.
      base.OnResize(e);

      // The hider strip is placed after the base resize, on the timeline's left column, and takes
      // the full control height.
      this.mHiderPanel.Location = new Point(controlPanelWidth - 1, 0);
      this.mHiderPanel.Height = this.Height;

			Trace.Write(eTraceLevel.low, "Exit : ActivityGroupDetailTimeline.OnResize()");
		}

    /// <summary>
    /// This method creates a new dataset helper using the current control state and sets the dataset
    /// to use this helper
    /// </summary>
    protected override void CreateDataSetHelper()
    {
      // The direct cast requires mControlState to be a TimelineControlState; the new helper wraps
      // mILOGDataSet with the state's height ratio and is shared with the input helper, so both
      // work on the same helper.
      Trace.Write(eTraceLevel.low, "Entry: ActivityGroupDetailTimeline.CreateDataSetHelper()");

      TimelineControlState cState = (TimelineControlState)this.mControlState;
      AGDetailInterlacedDataSetHelper agTimelineDataHelper = new AGDetailInterlacedDataSetHelper(mILOGDataSet, ControlState.HeightRatio);
      agTimelineDataHelper.StoreControlState(cState);
      
      mDataSetHelper = agTimelineDataHelper;

      mInputHelper.DataSetHelper = mDataSetHelper;

      Trace.Write(eTraceLevel.low, "Exit : ActivityGroupDetailTimeline.CreateDataSetHelper()");
    }

    /// <summary>
    /// This method populates the dataset with the all the items in the data collection
    /// </summary>
    /// <param name="xiData">The data to add to the dataset</param>
    protected override void CreateILOGDataSet(FilterableCollection xiData)
    {
      // Rebuilds the dataset from the given assignments, creating one activity group row per
      // timeline assignment.
      Trace.Write(eTraceLevel.low, "Entry: MainTimeline.CreateILOGDataSet");

      // The three change handlers are unhooked for the Clear and the rebuild and rehooked at the
      // end, so bulk repopulation does not run them per item; removing before adding also keeps
      // one subscription across repeated calls.
      mILOGDataSet.ReservationsChanged -= new ReservationsChangeEventHandler(this.TimelineItems_Changed);
      mILOGDataSet.ResourcesChanged -= new ResourcesChangeEventHandler(this.TimelineRows_Changed);
      mILOGDataSet.ActivitiesChanged -= new ActivitiesChangeEventHandler(this.TimelineDataItems_Changed);
      
      mILOGDataSet.Clear();
      //The following call creates the Timescale along the top of the control      
      mDataSetHelper.StoreControlState((TimelineControlState)this.mControlState);

      //Sets the current dataset helper, which the mILOGDataset looks at any time are items are added
      mILOGDataSet.DataSetHelper = mDataSetHelper;
      
      //Creates the Activity Group Rows with the assignments
      foreach (ControlItemAssignment xiData2 in xiData)
      {
        // Only TimelineControlItemAssignment items produce rows, each with its own height ratio;
        // other assignments are skipped.
        if (xiData2 is TimelineControlItemAssignment)
        {
          TimelineControlItemAssignment assgn = (TimelineControlItemAssignment)xiData2;
          IProjectDataObjectBaseRO item = assgn.DataItem;
          mDataSetHelper.CreateActivityGroupRow(assgn, assgn.RowHeightRatio, false, 1);
        }        
      }

      mILOGDataSet.ReservationsChanged += new ReservationsChangeEventHandler(this.TimelineItems_Changed);
      mILOGDataSet.ResourcesChanged += new ResourcesChangeEventHandler(this.TimelineRows_Changed);
      mILOGDataSet.ActivitiesChanged += new ActivitiesChangeEventHandler(this.TimelineDataItems_Changed);

      Trace.Write(eTraceLevel.low, "Exit:  MainTimeline.CreateILOGDataSet");
    }

    /// <summary>
    /// Draws the timeline row icons (Milestone and Meetings) right whenever the control is drawn
    /// </summary>
    /// <param name="sender">Source of the event</param> 
    /// <param name="e">Event arguments for the paint row event</param>
    private void DrawTimelineRow(object sender, DrawGanttSheetRowEventArgs e) 
    {
      // Assumes every resource the sheet returns is an ILOGTimelineRow.
      ScheduleSheet sheet = (ScheduleSheet)sender;
      ILOGTimelineRow currentRow = (ILOGTimelineRow)(sheet.GetResourceAt(e.Row));

      // Only the first meeting row and the first milestone row record their top; each assignment
      // goes through the property setter, so every repaint of those rows runs MoveTimelineLabels
      // again.
      if (currentRow.RowType == eILOGTimelineRowType.MeetingRow ||
        currentRow.RowType == eILOGTimelineRowType.MilestoneRow)
      {
        if (currentRow.IsFirstEventRow)
        {
          if (currentRow.RowType == eILOGTimelineRowType.MeetingRow)
          {
            this.MeetingRowHeight = e.Bounds.Top;
          }
          else
          {
            this.MilestoneRowHeight = e.Bounds.Top;
          }
        }
      }
    }

    /// <summary>
    /// Sets the Accept Flags
    /// Overriden since datamodelitems have multiple types in this control
    /// </summary>
    protected override void SetControlAccepts()
    {
      // Both flags are combined because this control shows activity groups and events.
      ApplicationStateManager.Instance.ControlAccepts = (TalraBex.DataModel.eDataModelItemType.ActivityGroup |
        TalraBex.DataModel.eDataModelItemType.Event);
    }

    /// <summary>
    /// This method handles updating the selected AGs dates
    /// </summary>
    /// <param name="xiIsStartDate">True if the start date needs to be updated, false if the end date needs to be updated.</param>
    private void UpdateDates(bool xiIsStartDate)
    {
      // The group is read from ControlState through a direct cast, and a change is raised only
      // when the picker value differs from the group's date, comparing the full DateTime including
      // time.
      if (((ActivityGroupDetailTimelineControlState)this.ControlState).ActivityGroup != null)
      {
        IActivityGroupRO activityGroup = ((ActivityGroupDetailTimelineControlState)this.ControlState).ActivityGroup;
        if (xiIsStartDate && activityGroup.StartDate != mStartDatePicker.Value ||
          !xiIsStartDate && activityGroup.EndDate != mEndDatePicker.Value)
        {
          // Maps the ActivityGroup StartDate or EndDate property to the picker's value, as
          // receivers of ChangeAGDates read it.
          ListDictionary dictionary = new ListDictionary();

          if (xiIsStartDate)
            dictionary.Add(typeof(ActivityGroup).GetProperty("StartDate"), mStartDatePicker.Value);
          else
            dictionary.Add(typeof(ActivityGroup).GetProperty("EndDate"), mEndDatePicker.Value);

          // The complex event is raised between batch start and batch end so that receivers can
          // handle it as one batch.
          this.FireOnBatchStart(this, new ControlBatchEventArgs());
          this.FireOnControlComplex(this, new ControlComplexEventArgs(eComplexEventType.ChangeAGDates, activityGroup, dictionary));
          this.FireOnBatchEnd(this, new ControlBatchEventArgs());
        }
      }
    }

    protected override void Dispose(bool disposing)
		{
			// The component container is disposed only on an explicit dispose.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

    /// <summary>
    /// Set while a drop-down calendar is open and while UpdateControlState loads values; the
    /// ValueChanged handlers skip UpdateDates while the flag is set.
    /// </summary>
    private bool mStartCalendarVisible = false;
    private bool mEndCalendarVisible = false;

    /// <summary>
    /// Changes from typing or arrow keys commit at once; changes in the open calendar wait for
    /// CloseUp.
    /// </summary>
    private void mStartDatePicker_ValueChanged(object sender, System.EventArgs e)
    {
      if (!mStartCalendarVisible)     // Don't do anything if the calendar is open
      {
        this.UpdateDates(true);
      }
    }

    private void mEndDatePicker_ValueChanged(object sender, System.EventArgs e)
    {
      if (!mEndCalendarVisible)        // Don't do anything if the calendar is open
      {
        this.UpdateDates(false);
      }
    }

    private void mStartDatePicker_DropDown(object sender, System.EventArgs e)
    {
      mStartCalendarVisible = true;
    }

    private void mEndDatePicker_DropDown(object sender, System.EventArgs e)
    {
      mEndCalendarVisible = true;
    }

    /// <summary>
    /// The flag is cleared before committing, then the picker gives way to the label again; the
    /// label's text is refreshed by UpdateControlState, not here.
    /// </summary>
    private void mStartDatePicker_CloseUp(object sender, System.EventArgs e)
    {
      mStartCalendarVisible = false;
      this.UpdateDates(true);

      this.mStartDatePicker.Visible = false;
      this.mStartDateTextLabel.Visible = true;
    }

    private void mEndDatePicker_CloseUp(object sender, System.EventArgs e)
    {
      mEndCalendarVisible = false;
      this.UpdateDates(false);

      this.mEndDatePicker.Visible = false;
      this.mEndDateTextLabel.Visible = true;
    }

    /// <summary>
    /// Repopulates the list on entry when the project's contact count is at least the combo box's
    /// item count: 4 contacts and 4 items repopulate, 4 contacts and 5 items do not.
    /// </summary>
    private void cbxResponsible_Enter(object sender, System.EventArgs e)
    {
      if (Interface.Instance.CurrentProject.Contacts.Count >= this.cbxResponsible.ItemCount)
      {
        this.SetUpContactComboBox();
      }
    }

    /// <summary>
    /// Draws a black line across the end panel at the end date panel's bottom, below the date
    /// block.
    /// </summary>
    private void mEndPanel_Paint(object sender, PaintEventArgs e)
    {
      Point start = new Point(0, mEndDatePanel.Bottom);
      Point end = new Point(mEndDatePanel.Width, mEndDatePanel.Bottom);
      e.Graphics.DrawLine(new System.Drawing.Pen(System.Drawing.Color.Black), end, start);
    }

    /// <summary>
    /// Shared by the start date and responsible panels; draws a black line along the sender's last
    /// pixel row.
    /// </summary>
    private void StartDateSubPanels_Paint(object sender, PaintEventArgs e)
    {
      Point start = new Point(0, ((Panel)sender).Height - 1);
      Point end = new Point(((Panel)sender).Width, ((Panel)sender).Height - 1);
      e.Graphics.DrawLine(new System.Drawing.Pen(System.Drawing.Color.Black), end, start);  
    }

    /// <summary>
    /// Turns the combo box choice into a change of the group's ResponsibleContact, raised as a
    /// ControlChanged event rather than applied here.
    /// </summary>
    private void cbxResponsible_OnEditComplete(object sender, System.EventArgs e)
    {
      Trace.Write(eTraceLevel.low, "Entry: ActivityGroupDetailTimeline.cbxResponsible_OnEditComplete()");

      ActivityGroupDetailTimelineControlState activityGroupDetailTimelineControlState = mControlState as ActivityGroupDetailTimelineControlState;
      if (activityGroupDetailTimelineControlState != null && activityGroupDetailTimelineControlState.ActivityGroup != null)
      {
        object selectedItem = this.cbxResponsible.GetSelectedItem();

        ListDictionary dictionary = new ListDictionary();

        PropertyInfo property = typeof(ActivityGroup).GetProperty("ResponsibleContact");
        // A contact that differs from the current one is set; choosing the current contact again
        // changes nothing.
        if (selectedItem is IContactRO) 
        {
          if (!selectedItem.Equals(activityGroupDetailTimelineControlState.ActivityGroup.ResponsibleContact))
          {
            dictionary.Add(property, selectedItem);
          }
        }
        //add new contact
        else if (selectedItem is string)
        {
          // Typed text is matched against contact names exactly and case-sensitively, and the
          // first match wins; an empty string changes nothing.
          if (!selectedItem.Equals(""))
          {
            bool newContactWasMadeUpon = false;
            foreach (IContactRO contact in Interface.Instance.CurrentProject.Contacts)
            {
              if (contact.Name != null && contact.Name.Equals(selectedItem))
              {
                dictionary.Add(property, contact);
                newContactWasMadeUpon = true;
                break;
              }
            }
            // With no match, the value is a creation request carrying Name and Project, so whoever
            // receives the change must create the contact.
            if (!newContactWasMadeUpon)
            {
              Hashtable hashtable = new Hashtable();
              PropertyInfo nameProperty = typeof(Contact).GetProperty("Name");
              PropertyInfo projectProperty = typeof(Contact).GetProperty("Project");
              hashtable.Add(nameProperty, selectedItem);
              hashtable.Add(projectProperty, Interface.Instance.CurrentProject);

              ControlItemCreatedEventArgs eventArg = new ControlItemCreatedEventArgs(typeof(Contact), hashtable);
              dictionary.Add(property, eventArg);
            }
          }
        }
        // The event is raised only when a change was collected.
        if (dictionary.Keys.Count > 0)
        {
          FireOnControlChanged(this, new ControlChangedEventArgs(
            activityGroupDetailTimelineControlState.ActivityGroup, dictionary));
        }
      }
      // The list is repopulated afterwards in every case, so a newly created contact can appear in
      // it.
      SetUpContactComboBox();

      Trace.Write(eTraceLevel.low, "Entry: ActivityGroupDetailTimeline.cbxResponsible_OnEditComplete()");
    }


#region Code for editing text
    /// <summary>
    /// Edit controls and labels of the side panels; OnResize positions all of them.
    /// </summary>
    private AddNewComboBox cbxResponsible;

    private System.Windows.Forms.Panel mStartPanel;
    private System.Windows.Forms.Panel mEndPanel;
    private System.Windows.Forms.Panel mHiderPanel;

    private DateTimePicker mStartDatePicker;
    private DateTimePicker mEndDatePicker;

    private System.Windows.Forms.Label mStartLabel;
    private System.Windows.Forms.Label mStartDateTextLabel;

    private System.Windows.Forms.Label mEndDateTextLabel;

    /// <summary>
    /// The responsible name is shown in a SingleLineLabel, which the combo box replaces while
    /// editing.
    /// </summary>
    private SingleLineLabel mResponsibleTextLabel;
    private string mResponsibleTextLabelText = "";

    private System.Windows.Forms.Label mMeetingsLabel;
    private System.Windows.Forms.Label mEarlyMeetingsLabel;

    private System.Windows.Forms.Label mMilestonesLabel;
    private System.Windows.Forms.Label mEarlyMilestonesLabel;

    private System.Windows.Forms.Label mRightMeetingsLabel;
    private System.Windows.Forms.Label mLateMeetingsLabel;

    private System.Windows.Forms.Label mRightMilestonesLabel;
    private System.Windows.Forms.Label mLateMilestonesLabel;

    private System.Windows.Forms.Label mResponsibleLabel;

    private System.Windows.Forms.Label mEndLabel;

    private System.Windows.Forms.Panel mStartDatePanel;
    private System.Windows.Forms.Panel mResponsiblePanel;
    private System.Windows.Forms.Panel mEndDatePanel;

    /// <summary>
    /// Only creates the component container disposed in Dispose.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
    }

    #region methods to deal with displaying and hiding edit controls
    /// <summary>
    /// Deactivates the given control.
    /// (Shows the corresponding "view" control because we assume for 
    /// Activity Groups that we'll always be editing the value of a label).
    /// If the given control is not in the list (EditControls), then it does nothing.
    /// </summary>
    /// <param name="xiEditControl">The edit control you want to hide.</param>
    private void HideEditControl(Control xiEditControl)
    {
      // Acts only when the given control is visible, and then resets every unfocused edit control
      // to its label, not just the given one.
      if (xiEditControl.Visible == true)
      {
        this.SetActiveEditControl(null);
      }
    }

    /// <summary>
    /// Sets the active edit control.
    /// (Hides the corresponding "view" control because we assume for 
    /// Activity Groups that we'll always be editing the value of a label).
    /// If the control is already active, then it just makes sure the "view" control is hidden.
    /// If the given control is not in the list (EditControls), but it's not
    /// null, then it will hide all controls... if xiEditControl is null, it
    /// will show all view controls and hide all others.
    /// </summary>
    /// <param name="xiEditControl"></param>
    private void SetActiveEditControl(Control xiEditControl)
    {
      // ViewControls and EditControls are paired by index (start date, end date, responsible); the
      // loop bounds by ViewControls and indexes EditControls, so both arrays must keep the same
      // order and length.
      int controlCount;
      for (controlCount = 0; controlCount < this.ViewControls.Length; controlCount++)
      {
        // A focused edit control stays visible, so moving the mouse away while typing in it does
        // not hide it.
        if (!this.EditControls[controlCount].ContainsFocus)
        {
          this.EditControls[controlCount].Visible = false;
          this.ViewControls[controlCount].Visible = true;
        }
      }

      // The requested control is then shown and its label hidden; for cbxResponsible the match is
      // index 2, which hides mResponsibleTextLabel. A control that is not in EditControls leaves
      // everything in label view.
      if (xiEditControl != null)
      {
        int counter = -1;

        bool editableControlsContainsXiEditControl = false;
        for (counter = 0; counter < this.EditControls.Length; counter++)
        {
          if (this.EditControls[counter] == xiEditControl)
          {
            editableControlsContainsXiEditControl = true;
            break;
          }
        }
        if (editableControlsContainsXiEditControl)
        {
          this.ViewControls[counter].Visible = false;
          this.EditControls[counter].Visible = true;
        }
      }
    }
    
    /// <summary>
    /// These are labels to be hidden when the corresponding text box is shown.
    /// </summary>
    private Control[] ViewControls
    {
      // A new array on each access, in the same order as EditControls.
      get
      {
        return new Control[] 
        {
          mStartDateTextLabel,
          mEndDateTextLabel,
          mResponsibleTextLabel
        };
      }
    }

    /// <summary>
    /// These are the edit controls available
    /// </summary>
    private Control[] EditControls
    {
      // A new array on each access, in the same order as ViewControls.
      get
      {
        return new Control[]
        {
          mStartDatePicker, 
          mEndDatePicker,
          cbxResponsible
        };
      }
    }
   

    #region mouse enter event handlers
    /// <summary>
    /// Mouse enter
    /// </summary>
    private void mStartDateTextLabel_MouseEnter(object sender, System.EventArgs e)
    {
      // Only when the picker is enabled, which UpdateControlState turns off for the project's
      // first activity group.
      if (mStartDatePicker.Enabled)
      {
        this.SetActiveEditControl(mStartDatePicker);
      }
    }

    /// <summary>
    /// Mouse enter
    /// </summary>
    private void mEndDateTextLabel_MouseEnter(object sender, System.EventArgs e)
    {   
      // Same check as the start date: the end date stays a label while its picker is disabled.
      if (mEndDatePicker.Enabled)
      {
        this.SetActiveEditControl(mEndDatePicker);
      }
    }

    /// <summary>
    /// Mouse enter
    /// </summary>
    private void mResponsibleTextLabel_MouseEnter(object sender, System.EventArgs e)
    {
      // The responsible contact can always be edited, with no enabled check.
      this.SetActiveEditControl(cbxResponsible);
    }
    #endregion mouse enter event handlers

    #region mouse leave event handlers
    /// <summary>
    /// Mouse leave
    /// </summary>
    private void cbxResponsible_MouseLeave(object sender, System.EventArgs e)
    {
      // Also wired to the combo box's Leave event, so losing focus hides it too.
      this.HideEditControl(cbxResponsible);
    }

    /// <summary>
    /// Mouse leave
    /// </summary>
    private void mStartDatePicker_MouseLeave(object sender, System.EventArgs e)
    {
      this.HideEditControl(mStartDatePicker);
    }

    /// <summary>
    /// Mouse leave
    /// </summary>
    private void mEndDatePicker_MouseLeave(object sender, System.EventArgs e)
    {
      this.HideEditControl(mEndDatePicker);
    }
    #endregion mouse leave event handlers
    

    #endregion methods to deal with displaying and hiding edit controls

#endregion code for editing text

    #region overriden variables

    /// <summary>
    /// Gets the selected item to edit for the context menu
    /// </summary>
    protected override IProjectDataObjectBaseRO[] ItemsToSelect
    {
      // Backed by a static field shared by all instances; the getter replaces null with an empty
      // array, so callers never receive null.
      get 
      {
        Trace.Write(eTraceLevel.low, "Get the property ItemsToSelect");
        if (mAGDItemsToSelect == null)
        {
          mAGDItemsToSelect = new IProjectDataObjectBaseRO [0];
        }
        return mAGDItemsToSelect; 
      }
      set
      {
        Trace.Write(eTraceLevel.low, "Set the property ItemsToSelect");
        mAGDItemsToSelect = value;
      }
    }

    /// <summary>
    /// Gets the selected item to edit for the context menu
    /// </summary>
    protected override IProjectDataObjectBaseRO ItemToEdit
    {
      // Backed by a static field shared by all instances; it can be null.
      get
      {
        Trace.Write(eTraceLevel.low, "Get the property ItemsToEdit");
        return mAGDItemToEdit;
      }
      set
      {
        Trace.Write(eTraceLevel.medium, "Set the property ItemsToEdit");
        mAGDItemToEdit = value;
      }
    }
    /// <summary>
    /// Gets the currently available formatting buttons for this control.
    /// </summary>
    public override ControlFormatButtonInfo[] FormatButtons
    {
      // A new empty array on each call, so this control offers no format buttons.
      get
      {
        return new ControlFormatButtonInfo[0];
      }
    }

    /// <summary>
    /// Static backing for ItemToEdit and ItemsToSelect, shared by every instance of this class.
    /// </summary>
    private static IProjectDataObjectBaseRO mAGDItemToEdit = null;
    private static IProjectDataObjectBaseRO[] mAGDItemsToSelect = null;

    /// <summary>
    /// Gets and sets the position of the Milestone Row
    /// The Milestone Row is either the first or second row
    /// </summary>
    protected int MilestoneRowHeight
    {
      // Each assignment reruns MoveTimelineLabels, even when the value is unchanged.
      set
      {
        mMilestoneRowHeight = value;
        MoveTimelineLabels();
      }
      get
      {
        return mMilestoneRowHeight;
      }
    }

    /// <summary>
    /// Gets and sets the position of the Meeting Row
    /// The Meeting Row is either the first or second row
    /// </summary>
    protected int MeetingRowHeight
    {
      // Each assignment reruns MoveTimelineLabels, even when the value is unchanged.
      set
      {
        mMeetingRowHeight = value;
        MoveTimelineLabels();
      }
      get
      {
        return mMeetingRowHeight;
      }
    }

    /// <summary>
    /// Gets the control type for Activity Group Detail timeline to render the correct
    /// command command links
    /// </summary>
    public override eControlType ControlType
    {
      // Always returns the activity group detail control type.
      get
      {
        Trace.Write(eTraceLevel.verbose, "Get the property ControlType");
        return eControlType.ActivityGroupDetailControl;
      }
    }

   
    #endregion
	}
}
