/*
 * Lets the user edit a timeline's display settings: default or interlaced view, which data type is
 * interlaced, baseline review mode with its two text options, and progress balls. Initialise
 * copies a TimelineControlState into the controls and then clears Dirty. That state is passed in
 * directly or taken from an ActivityGroupDetailControlState. After that, user clicks run handlers
 * that enable or disable dependent controls and mark the page changed. SaveChanges compares the
 * controls with the stored state and returns a CommandGroup of UpdateCommands for only the values
 * that differ, or null. Initialise must run before SaveChanges, which reads the state it stored.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Specialized;

using TalraBex.DataModel;
using TalraBex.DataModel.UIState;
using TalraBex.Commands;
using TalraBex.Common;
using TalraBex.Controller;
using TalraBex.Utils.Trace;
using TalraBex.Language;

namespace TalraBex.Dialogues.ControlFormat
{
    public class TimelineControlFormatViewPage : ControlFormatDialoguePageBase
	{
		private System.Windows.Forms.RadioButton radInterlacedView;
		private System.Windows.Forms.RadioButton radDefaultView;
		/// <summary>
		/// The eight type buttons sit in this panel, so they form their own mutually exclusive
		/// radio group, separate from the default and interlaced view buttons on the page.
		/// </summary>
		private System.Windows.Forms.Panel pnlInterlacedMode;
		private System.Windows.Forms.RadioButton radMeetings;
		private System.Windows.Forms.RadioButton radMilestones;
		private System.Windows.Forms.RadioButton radMeetingsMilestones;
		private System.Windows.Forms.RadioButton radObjectives;
		private System.Windows.Forms.RadioButton radKeyIssues;
		private System.Windows.Forms.RadioButton radDeliverables;
		private System.Windows.Forms.RadioButton radSuccessMetrics;
		private System.Windows.Forms.CheckBox chkReviewMode;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.RadioButton radBudget;
		private System.Windows.Forms.CheckBox chkReviewAGText;
		private System.Windows.Forms.CheckBox chkReviewEventText;
		private System.Windows.Forms.CheckBox chkProgressBallsEnabled;
		private System.Windows.Forms.CheckBox chkProgressBallsColourByPerformance;
		private System.Windows.Forms.Label lblInterlacedOptionsExplanation;
		private System.Windows.Forms.Label lblExtraOptions;
		private System.Windows.Forms.Label lblTimelineViewMode;

		/// <summary>
		/// The timeline state being edited. It is set by Initialise and read by SaveChanges, which
		/// needs it non-null.
		/// </summary>
		private TimelineControlState mState = null;

		/// <summary>
		/// Initialises a new instance of the TimelineControlFormatViewPage class.
		/// </summary>
		public TimelineControlFormatViewPage()
		{
            Trace.Write(eTraceLevel.FULL, "Format Timeline View Dialogue");

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            // This is set after InitializeComponent so it replaces the font the designer gives the
            // page.
            this.Font = StaticHelpers.DialogueFont;

            // Display texts come from the string cache by index and replace the designer's texts,
            // so this block must stay after InitializeComponent.
            lblInterlacedOptionsExplanation.Text = StringCache.Instance[280];
            radDefaultView.Text = StringCache.Instance[281];
            radInterlacedView.Text = StringCache.Instance[282];
            radMeetings.Text = StringCache.Instance[556];
            radMilestones.Text = StringCache.Instance[557];
            radMeetingsMilestones.Text = StringCache.Instance[558];
            radObjectives.Text = StringCache.Instance[283];
            radKeyIssues.Text = StringCache.Instance[284];
            radDeliverables.Text = StringCache.Instance[285];
            radSuccessMetrics.Text = StringCache.Instance[286];
            radBudget.Text = StringCache.Instance[287];
            chkReviewMode.Text = StringCache.Instance[288];
            chkReviewEventText.Text = StringCache.Instance[289];
            chkReviewAGText.Text = StringCache.Instance[290];
            chkProgressBallsEnabled.Text = StringCache.Instance[291];
            chkProgressBallsColourByPerformance.Text = StringCache.Instance[292];

			// Wire up changed events
            radInterlacedView.CheckedChanged += new EventHandler(this.RadInterlacedMode_CheckedChanged);
            // These handlers are added on top of the designer's ones, which call OnChanged.
            // Because the designer subscribes first, each change runs OnChanged before the handler
            // added here.
            radDefaultView.CheckedChanged += new EventHandler(this.RadInterlacedMode_CheckedChanged);
            radMeetings.CheckedChanged += new EventHandler(this.RadInterlacedType_CheckedChanged);
            radMilestones.CheckedChanged += new EventHandler(this.RadInterlacedType_CheckedChanged);
            radObjectives.CheckedChanged += new EventHandler(this.RadInterlacedType_CheckedChanged);
            radKeyIssues.CheckedChanged += new EventHandler(this.RadInterlacedType_CheckedChanged);
            radDeliverables.CheckedChanged += new EventHandler(this.RadInterlacedType_CheckedChanged);
            radSuccessMetrics.CheckedChanged += new EventHandler(this.RadInterlacedType_CheckedChanged);
			radBudget.CheckedChanged += new EventHandler(this.RadInterlacedType_CheckedChanged);
            // The review-mode and progress-ball boxes get handlers that also enable or disable
            // their dependent boxes. The other two boxes only mark the page dirty.
            chkReviewMode.CheckedChanged += new EventHandler(this.chkReviewMode_CheckedChanged);
            chkReviewAGText.CheckedChanged += new EventHandler(this.PageDataChanged);
            chkReviewEventText.CheckedChanged += new EventHandler(this.PageDataChanged);
            chkProgressBallsEnabled.CheckedChanged += new EventHandler(this.chkProgressBallsEnabled_CheckedChanged);
            chkProgressBallsColourByPerformance.CheckedChanged += new EventHandler(this.PageDataChanged);

            DialoguePageBase.FormatSubsectionLabel(lblExtraOptions);
            DialoguePageBase.FormatSubsectionLabel(lblTimelineViewMode);

            Trace.Write(eTraceLevel.FULL, "Format Timeline View Dialogue exit");
		}

		/// <summary>
		/// Initialises the page to edit the specified timeline state.
		/// </summary>
		/// <param name="xiState">State object whose properties are to be edited.</param>
		public override void Initialise(ControlState xiState)
		{
            Trace.Write(eTraceLevel.FULL, "Format Timeline View Dialogue.Initialise");
			base.Initialise(xiState);

			// Set the UI state
			if (xiState is ActivityGroupDetailControlState)
			{
                // A detail state carries its timeline settings in a nested TimelineControlState,
                // and that nested state is what this page edits.
                mState = ((ActivityGroupDetailControlState)xiState).TimelineControlState;
			}
			else
			{
				// Any other state type gives null here, and the controls are then left as they
				// are.
				mState = xiState as TimelineControlState;
			}

			// Initialise controls if we have a valid state.
			if (mState != null)
			{
				// Timeline mode:
                eTimelineViewMode lViewMode = mState.TimelineMode & eTimelineViewMode.kViewMask;

                // Any view value other than kDefaultView selects the interlaced button.
                if (lViewMode == eTimelineViewMode.kDefaultView)
				{
					radDefaultView.Checked = true;
				}
				else
				{
					radInterlacedView.Checked = true;
				}

                // kBudget is added to the mask so a budget mode can reach its own case. A masked
                // value matching no case falls back to meetings and milestones, so one type button
                // is always checked.
                switch (mState.TimelineMode & (eTimelineViewMode.kTimelineMask | eTimelineViewMode.kBudget))
				{
                    case eTimelineViewMode.kDeliverables:
						radDeliverables.Checked = true;
						break;
                    case eTimelineViewMode.kKeyIssues:
						radKeyIssues.Checked = true;
						break;
                    case eTimelineViewMode.kMeetings:
						radMeetings.Checked = true;
						break;
                    case eTimelineViewMode.kMeetingsAndMilestones:
						radMeetingsMilestones.Checked = true;
						break;
                    case eTimelineViewMode.kMilestones:
						radMilestones.Checked = true;
						break;
                    case eTimelineViewMode.kObjectives:
						radObjectives.Checked = true;
						break;
                    case eTimelineViewMode.kSuccessMetrics:
						radSuccessMetrics.Checked = true;
						break;
                    case eTimelineViewMode.kBudget:
                        radBudget.Checked = true;
                        break;
					default:
						// Just in case
						radMeetingsMilestones.Checked = true;
						break;
				}

				// Review timeline mode
                if ((mState.TimelineMode & eTimelineViewMode.kReview) != 0)
				{
					// Enabled states are set here directly because the review handler only fires
					// when Checked actually changes value.
					chkReviewMode.Checked = true;

                    chkReviewEventText.Enabled = true;
                    chkReviewAGText.Enabled = true;
				}
				else
				{
					chkReviewMode.Checked = false;

                    chkReviewEventText.Enabled = false;
                    chkReviewAGText.Enabled = false;
				}

                // The baseline text boxes are loaded even when disabled, so their values survive
                // turning review mode off and on.
                chkReviewEventText.Checked = mState.ShowBaselineEventText;
                chkReviewAGText.Checked = mState.ShowBaselineAGText;

                // Progress balls
                chkProgressBallsEnabled.Checked = mState.ProgressBallsEnabled;
                // This is set directly for the same reason as the review boxes: the progress-ball
                // handler does not fire if Checked keeps its value.
                chkProgressBallsColourByPerformance.Enabled = mState.ProgressBallsEnabled;
                chkProgressBallsColourByPerformance.Checked = mState.ProgressBallsColourByPerformance;
			}

			// Setting Checked above fires handlers that set Dirty, so it is cleared last to mark
			// the freshly loaded page as unchanged.
			Dirty = false;
            Trace.Write(eTraceLevel.FULL, "Format Timeline View Dialogue.Initialise exit");
		}

		/// <summary>
		/// Applies the UI state's properties
		/// </summary>
		public override CommandBase SaveChanges()
		{
            Trace.Write(eTraceLevel.FULL, "Format Timeline View Dialogue.SaveChanges");
			CommandBase lResult = null;
            ArrayList lCommandList = new ArrayList();

            eTimelineViewMode lNewValue = mState.TimelineMode;

			// The mode is rebuilt from the controls rather than edited, so only the view, type and
			// review bits on this page appear in the result. Any other bits of the old mode are
			// dropped.
			if (radDefaultView.Checked)
			{
                lNewValue = eTimelineViewMode.kDefaultView;
			}
			else 
				// radInterlacedView.Checked == true, no need to confirm
			{
                lNewValue = eTimelineViewMode.kInterlacedView;
			}

            // Type buttons keep their Checked value while disabled, so a type bit is ORed in for
            // the default view too. For example, default view with Budget selected saves
            // kDefaultView | kBudget.
            lNewValue |= (radMeetings.Checked ? eTimelineViewMode.kMeetings : 0);
            lNewValue |= (radMilestones.Checked ? eTimelineViewMode.kMilestones : 0);
            lNewValue |= (radMeetingsMilestones.Checked ? eTimelineViewMode.kMeetingsAndMilestones : 0);
            lNewValue |= (radObjectives.Checked ? eTimelineViewMode.kObjectives : 0);
            lNewValue |= (radKeyIssues.Checked ? eTimelineViewMode.kKeyIssues : 0);
            lNewValue |= (radDeliverables.Checked ? eTimelineViewMode.kDeliverables : 0);
            lNewValue |= (radSuccessMetrics.Checked ? eTimelineViewMode.kSuccessMetrics : 0);
			lNewValue |= (radBudget.Checked ? eTimelineViewMode.kBudget : 0);
            // The review bit is set only if the box is both checked and enabled. Choosing a type
            // other than meetings, milestones or both disables it, so a checked but greyed box
            // adds no review bit.
            lNewValue |= ((chkReviewMode.Checked && chkReviewMode.Enabled) ? eTimelineViewMode.kReview : 0);

			// The application-wide view mode is set at once. The state object itself is not
			// changed here; its new mode goes into an UpdateCommand instead.
			if (lNewValue != mState.TimelineMode)
			{
				ApplicationStateManager.Instance.TimelineViewMode = lNewValue;

                // Prepare settings for "update" command
                ListDictionary lChanges = new ListDictionary();
                // Changes are keyed by a PropertyInfo found through reflection. A renamed property
                // yields a null key, which ListDictionary.Add rejects with an exception at run
                // time rather than at compile time.
                lChanges.Add(typeof(TimelineControlState).GetProperty("TimelineMode"), lNewValue);
				lCommandList.Add(new UpdateCommand(mState, lChanges));
			}

			// Each changed option becomes its own UpdateCommand with a one-entry dictionary, and
			// unchanged options add nothing. The baseline boxes are compared even while disabled.
			if (chkReviewEventText.Checked != mState.ShowBaselineEventText)
			{
                // Prepare settings for "update" command
                ListDictionary lChanges = new ListDictionary();
                lChanges.Add(mState.GetType().GetProperty("ShowBaselineEventText"), chkReviewEventText.Checked);
				lCommandList.Add(new UpdateCommand(mState, lChanges));
			}

			if (chkReviewAGText.Checked != mState.ShowBaselineAGText)
			{
                // Prepare settings for "update" command
                ListDictionary lChanges = new ListDictionary();
                lChanges.Add(mState.GetType().GetProperty("ShowBaselineAGText"), chkReviewAGText.Checked);
				lCommandList.Add(new UpdateCommand(mState, lChanges));
			}

            if (chkProgressBallsEnabled.Checked != mState.ProgressBallsEnabled)
            {
                // Prepare settings for "update" command
                ListDictionary lChanges = new ListDictionary();
                lChanges.Add(mState.GetType().GetProperty("ProgressBallsEnabled"), chkProgressBallsEnabled.Checked);
                lCommandList.Add(new UpdateCommand(mState, lChanges));
            }

            if (chkProgressBallsColourByPerformance.Checked != mState.ProgressBallsColourByPerformance)
            {
                // Prepare settings for "update" command
                ListDictionary lChanges = new ListDictionary();
                lChanges.Add(mState.GetType().GetProperty("ProgressBallsColourByPerformance"), chkProgressBallsColourByPerformance.Checked);
                lCommandList.Add(new UpdateCommand(mState, lChanges));
            }

            // When nothing differs, the result is null rather than an empty group, so callers must
            // handle null.
            if (lCommandList.Count > 0)
			{
				lResult = new CommandGroup(lCommandList);
			}

            Trace.Write(eTraceLevel.FULL, "Format Timeline View Dialogue.SaveChanges exit");
			return lResult;
		}

        /// <summary>
        /// Shared by the two baseline text boxes and the colour box, and also called by the two
        /// handlers that enable dependent boxes.
        /// </summary>
        private void PageDataChanged(object sender, EventArgs e)
        {
            Trace.Write(eTraceLevel.FULL, "Format Timeline View Dialogue.PageDataChanged");
            Dirty = true;
            Trace.Write(eTraceLevel.FULL, "Format Timeline View Dialogue.PageDataChanged exit");
        }

        /// <summary>
        /// The two baseline text boxes are enabled only while review mode is checked.
        /// </summary>
        protected void chkReviewMode_CheckedChanged(object sender, EventArgs e)
        {
            Trace.Write(eTraceLevel.FULL, "Format Timeline View Dialogue.chkReviewMode_CheckedChanged");
            chkReviewAGText.Enabled = chkReviewMode.Checked;
            chkReviewEventText.Enabled = chkReviewMode.Checked;

            PageDataChanged(sender, e);
            Trace.Write(eTraceLevel.FULL, "Format Timeline View Dialogue.chkReviewMode_CheckedChanged exit");
        }

        /// <summary>
        /// The colour-by-performance box is enabled only while progress balls are checked.
        /// </summary>
        protected void chkProgressBallsEnabled_CheckedChanged(object sender, EventArgs e)
        {
            Trace.Write(eTraceLevel.FULL, "Format Timeline View Dialogue.chkProgressBallsEnabled_CheckedChanged");
            chkProgressBallsColourByPerformance.Enabled = chkProgressBallsEnabled.Checked;

            PageDataChanged(sender, e);
            Trace.Write(eTraceLevel.FULL, "Format Timeline View Dialogue.chkProgressBallsEnabled_CheckedChanged exit");
        }

        protected void RadInterlacedType_CheckedChanged(object sender, EventArgs e)
        {
            // A selection change fires for both the button being unchecked and the one being
            // checked. This handler reads the whole group rather than the sender, so the outcome
            // depends only on the final selection. Review mode is enabled only for meetings,
            // milestones, or meetings and milestones.
            Trace.Write(eTraceLevel.FULL, "Format Timeline View Dialogue.RadInterlacedType_CheckedChanged");
			// Which mode button is in the group checked?
			if (radMeetings.Checked || radMilestones.Checked || radMeetingsMilestones.Checked)
			{
				// This mode also supports review mode comparisons.
				chkReviewMode.Enabled = true;
			}
			else
			{
				chkReviewMode.Enabled = false;
			}

			Dirty = true;
            Trace.Write(eTraceLevel.FULL, "Format Timeline View Dialogue.RadInterlacedType_CheckedChanged exit");
        }

        protected void RadInterlacedMode_CheckedChanged(object sender, EventArgs e)
        {
            // This enables all eight type buttons only in interlaced view. It leaves the review
            // box alone, whose enabled state follows the type buttons only.
            Trace.Write(eTraceLevel.FULL, "Format Timeline View Dialogue.RadInterlacedMode_CheckedChanged");
            bool lEnabled = false;

            // Which mode button is checked?
            if (radInterlacedView.Checked)
            {
                lEnabled = true;
            }

            radMeetings.Enabled = lEnabled;
            radMilestones.Enabled = lEnabled;
            radMeetingsMilestones.Enabled = lEnabled;
            radObjectives.Enabled = lEnabled;
            radKeyIssues.Enabled = lEnabled;
            radDeliverables.Enabled = lEnabled;
            radSuccessMetrics.Enabled = lEnabled;
            radBudget.Enabled = lEnabled;

            Dirty = true;
            Trace.Write(eTraceLevel.FULL, "Format Timeline View Dialogue.RadInterlacedMode_CheckedChanged exit");
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit dispose call, not from a
            // finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblInterlacedOptionsExplanation = new System.Windows.Forms.Label();
            this.chkReviewEventText = new System.Windows.Forms.CheckBox();
            this.chkReviewAGText = new System.Windows.Forms.CheckBox();
            this.chkProgressBallsEnabled = new System.Windows.Forms.CheckBox();
            this.chkProgressBallsColourByPerformance = new System.Windows.Forms.CheckBox();
            this.radInterlacedView = new System.Windows.Forms.RadioButton();
            this.radDefaultView = new System.Windows.Forms.RadioButton();
            this.pnlInterlacedMode = new System.Windows.Forms.Panel();
            this.radBudget = new System.Windows.Forms.RadioButton();
            this.radMeetings = new System.Windows.Forms.RadioButton();
            this.radMilestones = new System.Windows.Forms.RadioButton();
            this.radMeetingsMilestones = new System.Windows.Forms.RadioButton();
            this.radObjectives = new System.Windows.Forms.RadioButton();
            this.radKeyIssues = new System.Windows.Forms.RadioButton();
            this.radDeliverables = new System.Windows.Forms.RadioButton();
            this.radSuccessMetrics = new System.Windows.Forms.RadioButton();
            this.chkReviewMode = new System.Windows.Forms.CheckBox();
            this.lblExtraOptions = new System.Windows.Forms.Label();
            this.lblTimelineViewMode = new System.Windows.Forms.Label();
            this.pnlInterlacedMode.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblInterlacedOptionsExplanation
            // 
            this.lblInterlacedOptionsExplanation.Location = new System.Drawing.Point(38, 72);
            this.lblInterlacedOptionsExplanation.Name = "lblInterlacedOptionsExplanation";
            this.lblInterlacedOptionsExplanation.Size = new System.Drawing.Size(396, 16);
            this.lblInterlacedOptionsExplanation.TabIndex = 3;
            this.lblInterlacedOptionsExplanation.Text = "Interlaced mode interlaces two different timeline types together to save space. Us" +
                "e this mode to combine event data with another type of timeline data.";
            // 
            // chkReviewEventText
            // 
            this.chkReviewEventText.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkReviewEventText.Location = new System.Drawing.Point(38, 274);
            this.chkReviewEventText.Name = "chkReviewEventText";
            this.chkReviewEventText.Size = new System.Drawing.Size(504, 20);
            this.chkReviewEventText.TabIndex = 15;
            this.chkReviewEventText.Text = "Show the event\'s baseline date.";
            this.chkReviewEventText.CheckedChanged += new System.EventHandler(this.chkReviewEventText_CheckedChanged);
            // 
            // chkReviewAGText
            // 
            this.chkReviewAGText.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkReviewAGText.Location = new System.Drawing.Point(38, 252);
            this.chkReviewAGText.Name = "chkReviewAGText";
            this.chkReviewAGText.Size = new System.Drawing.Size(504, 20);
            this.chkReviewAGText.TabIndex = 14;
            this.chkReviewAGText.Text = "Show the Activity Group\'s baseline date.";
            this.chkReviewAGText.CheckedChanged += new System.EventHandler(this.chkReviewAGText_CheckedChanged);
            // 
            // chkProgressBallsEnabled
            // 
            this.chkProgressBallsEnabled.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkProgressBallsEnabled.Location = new System.Drawing.Point(18, 300);
            this.chkProgressBallsEnabled.Name = "chkProgressBallsEnabled";
            this.chkProgressBallsEnabled.Size = new System.Drawing.Size(504, 20);
            this.chkProgressBallsEnabled.TabIndex = 19;
            this.chkProgressBallsEnabled.Text = "Enable progress balls for data points when appropriate";
            this.chkProgressBallsEnabled.CheckedChanged += new System.EventHandler(this.chkProgressBallsEnabled_CheckedChanged_1);
            // 
            // chkProgressBallsColourByPerformance
            // 
            this.chkProgressBallsColourByPerformance.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkProgressBallsColourByPerformance.Location = new System.Drawing.Point(38, 322);
            this.chkProgressBallsColourByPerformance.Name = "chkProgressBallsColourByPerformance";
            this.chkProgressBallsColourByPerformance.Size = new System.Drawing.Size(504, 20);
            this.chkProgressBallsColourByPerformance.TabIndex = 20;
            this.chkProgressBallsColourByPerformance.Text = "Colour progress balls relative to the current date";
            this.chkProgressBallsColourByPerformance.CheckedChanged += new System.EventHandler(this.chkProgressBallsColourByPerformance_CheckedChanged);
            // 
            // radInterlacedView
            // 
            this.radInterlacedView.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radInterlacedView.Location = new System.Drawing.Point(18, 44);
            this.radInterlacedView.Name = "radInterlacedView";
            this.radInterlacedView.Size = new System.Drawing.Size(518, 18);
            this.radInterlacedView.TabIndex = 2;
            this.radInterlacedView.Text = "Interlaced";
            this.radInterlacedView.CheckedChanged += new System.EventHandler(this.radInterlacedView_CheckedChanged);
            // 
            // radDefaultView
            // 
            this.radDefaultView.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radDefaultView.Location = new System.Drawing.Point(18, 24);
            this.radDefaultView.Name = "radDefaultView";
            this.radDefaultView.Size = new System.Drawing.Size(518, 18);
            this.radDefaultView.TabIndex = 1;
            this.radDefaultView.Text = "Default";
            this.radDefaultView.CheckedChanged += new System.EventHandler(this.radDefaultView_CheckedChanged);
            // 
            // pnlInterlacedMode
            // 
            this.pnlInterlacedMode.Controls.Add(this.radBudget);
            this.pnlInterlacedMode.Controls.Add(this.radMeetings);
            this.pnlInterlacedMode.Controls.Add(this.radMilestones);
            this.pnlInterlacedMode.Controls.Add(this.radMeetingsMilestones);
            this.pnlInterlacedMode.Controls.Add(this.radObjectives);
            this.pnlInterlacedMode.Controls.Add(this.radKeyIssues);
            this.pnlInterlacedMode.Controls.Add(this.radDeliverables);
            this.pnlInterlacedMode.Controls.Add(this.radSuccessMetrics);
            this.pnlInterlacedMode.Location = new System.Drawing.Point(32, 88);
            this.pnlInterlacedMode.Name = "pnlInterlacedMode";
            this.pnlInterlacedMode.Size = new System.Drawing.Size(396, 106);
            this.pnlInterlacedMode.TabIndex = 12;
            // 
            // radBudget
            // 
            this.radBudget.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radBudget.Location = new System.Drawing.Point(176, 82);
            this.radBudget.Name = "radBudget";
            this.radBudget.Size = new System.Drawing.Size(160, 18);
            this.radBudget.TabIndex = 11;
            this.radBudget.Text = "Budget";
            this.radBudget.CheckedChanged += new System.EventHandler(this.radBudget_CheckedChanged);
            // 
            // radMeetings
            // 
            this.radMeetings.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radMeetings.Location = new System.Drawing.Point(6, 2);
            this.radMeetings.Name = "radMeetings";
            this.radMeetings.Size = new System.Drawing.Size(160, 18);
            this.radMeetings.TabIndex = 4;
            this.radMeetings.Text = "Meetings";
            this.radMeetings.CheckedChanged += new System.EventHandler(this.radMeetings_CheckedChanged);
            // 
            // radMilestones
            // 
            this.radMilestones.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radMilestones.Location = new System.Drawing.Point(6, 22);
            this.radMilestones.Name = "radMilestones";
            this.radMilestones.Size = new System.Drawing.Size(160, 18);
            this.radMilestones.TabIndex = 5;
            this.radMilestones.Text = "Milestones";
            this.radMilestones.CheckedChanged += new System.EventHandler(this.radMilestones_CheckedChanged);
            // 
            // radMeetingsMilestones
            // 
            this.radMeetingsMilestones.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radMeetingsMilestones.Location = new System.Drawing.Point(6, 42);
            this.radMeetingsMilestones.Name = "radMeetingsMilestones";
            this.radMeetingsMilestones.Size = new System.Drawing.Size(160, 18);
            this.radMeetingsMilestones.TabIndex = 6;
            this.radMeetingsMilestones.Text = "Meetings / Milestones";
            this.radMeetingsMilestones.CheckedChanged += new System.EventHandler(this.radMeetingsMilestones_CheckedChanged);
            // 
            // radObjectives
            // 
            this.radObjectives.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radObjectives.Location = new System.Drawing.Point(176, 2);
            this.radObjectives.Name = "radObjectives";
            this.radObjectives.Size = new System.Drawing.Size(160, 18);
            this.radObjectives.TabIndex = 7;
            this.radObjectives.Text = "Objectives";
            this.radObjectives.CheckedChanged += new System.EventHandler(this.radObjectives_CheckedChanged);
            // 
            // radKeyIssues
            // 
            this.radKeyIssues.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radKeyIssues.Location = new System.Drawing.Point(176, 22);
            this.radKeyIssues.Name = "radKeyIssues";
            this.radKeyIssues.Size = new System.Drawing.Size(160, 18);
            this.radKeyIssues.TabIndex = 8;
            this.radKeyIssues.Text = "Key Issues";
            this.radKeyIssues.CheckedChanged += new System.EventHandler(this.radKeyIssues_CheckedChanged);
            // 
            // radDeliverables
            // 
            this.radDeliverables.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radDeliverables.Location = new System.Drawing.Point(176, 42);
            this.radDeliverables.Name = "radDeliverables";
            this.radDeliverables.Size = new System.Drawing.Size(160, 18);
            this.radDeliverables.TabIndex = 9;
            this.radDeliverables.Text = "Deliverables";
            this.radDeliverables.CheckedChanged += new System.EventHandler(this.radDeliverables_CheckedChanged);
            // 
            // radSuccessMetrics
            // 
            this.radSuccessMetrics.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radSuccessMetrics.Location = new System.Drawing.Point(176, 62);
            this.radSuccessMetrics.Name = "radSuccessMetrics";
            this.radSuccessMetrics.Size = new System.Drawing.Size(160, 18);
            this.radSuccessMetrics.TabIndex = 10;
            this.radSuccessMetrics.Text = "Success Metrics";
            this.radSuccessMetrics.CheckedChanged += new System.EventHandler(this.radSuccessMetrics_CheckedChanged);
            // 
            // chkReviewMode
            // 
            this.chkReviewMode.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkReviewMode.Location = new System.Drawing.Point(18, 230);
            this.chkReviewMode.Name = "chkReviewMode";
            this.chkReviewMode.Size = new System.Drawing.Size(524, 20);
            this.chkReviewMode.TabIndex = 13;
            this.chkReviewMode.Text = "Use interlaced mode to compare to a baseline";
            this.chkReviewMode.CheckedChanged += new System.EventHandler(this.chkReviewMode_CheckedChanged_1);
            // 
            // lblExtraOptions
            // 
            this.lblExtraOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.lblExtraOptions.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(231)))), ((int)(((byte)(238)))));
            this.lblExtraOptions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.lblExtraOptions.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(21)))), ((int)(((byte)(110)))));
            this.lblExtraOptions.Location = new System.Drawing.Point(8, 206);
            this.lblExtraOptions.Name = "lblExtraOptions";
            this.lblExtraOptions.Size = new System.Drawing.Size(534, 16);
            this.lblExtraOptions.TabIndex = 17;
            this.lblExtraOptions.Text = "Extra Options";
            this.lblExtraOptions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTimelineViewMode
            // 
            this.lblTimelineViewMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.lblTimelineViewMode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(231)))), ((int)(((byte)(238)))));
            this.lblTimelineViewMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.lblTimelineViewMode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(21)))), ((int)(((byte)(110)))));
            this.lblTimelineViewMode.Location = new System.Drawing.Point(8, 0);
            this.lblTimelineViewMode.Name = "lblTimelineViewMode";
            this.lblTimelineViewMode.Size = new System.Drawing.Size(534, 16);
            this.lblTimelineViewMode.TabIndex = 18;
            this.lblTimelineViewMode.Text = "Timeline View Mode";
            this.lblTimelineViewMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TimelineControlFormatViewPage
            // 
            this.Controls.Add(this.lblTimelineViewMode);
            this.Controls.Add(this.lblExtraOptions);
            this.Controls.Add(this.lblInterlacedOptionsExplanation);
            this.Controls.Add(this.chkReviewEventText);
            this.Controls.Add(this.chkReviewAGText);
            this.Controls.Add(this.chkProgressBallsEnabled);
            this.Controls.Add(this.chkProgressBallsColourByPerformance);
            this.Controls.Add(this.radInterlacedView);
            this.Controls.Add(this.radDefaultView);
            this.Controls.Add(this.pnlInterlacedMode);
            this.Controls.Add(this.chkReviewMode);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.Name = "TimelineControlFormatViewPage";
            this.Size = new System.Drawing.Size(552, 404);
            this.pnlInterlacedMode.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// These are the designer-wired handlers, one per control, and each only calls the base
		/// page's OnChanged. They run before any handler the constructor adds to the same event.
		/// </summary>
		private void radDefaultView_CheckedChanged(object sender, EventArgs e)
		{
			OnChanged();
		}

		private void radInterlacedView_CheckedChanged(object sender, EventArgs e)
		{
			OnChanged();
		}

		private void radMeetings_CheckedChanged(object sender, EventArgs e)
		{
			OnChanged();
		}

		private void radMilestones_CheckedChanged(object sender, EventArgs e)
		{
			OnChanged();
		}

		private void radMeetingsMilestones_CheckedChanged(object sender, EventArgs e)
		{
			OnChanged();
		}

		private void radObjectives_CheckedChanged(object sender, EventArgs e)
		{
			OnChanged();
		}

		private void radKeyIssues_CheckedChanged(object sender, EventArgs e)
		{
			OnChanged();
		}

		private void radDeliverables_CheckedChanged(object sender, EventArgs e)
		{
			OnChanged();
		}

		private void radSuccessMetrics_CheckedChanged(object sender, EventArgs e)
		{
			OnChanged();
		}

		private void radBudget_CheckedChanged(object sender, EventArgs e)
		{
			OnChanged();
		}

		/// <summary>
		/// This is separate from chkReviewMode_CheckedChanged: it is wired by the designer and only
		/// calls OnChanged, leaving the enabling of dependent boxes to the other handler.
		/// </summary>
		private void chkReviewMode_CheckedChanged_1(object sender, EventArgs e)
		{
			OnChanged();
		}

		private void chkReviewAGText_CheckedChanged(object sender, EventArgs e)
		{
			OnChanged();
		}

		private void chkReviewEventText_CheckedChanged(object sender, EventArgs e)
		{
			OnChanged();
		}

		/// <summary>
		/// This is separate from chkProgressBallsEnabled_CheckedChanged, which the constructor adds
		/// and which enables the colour box. This one only calls OnChanged.
		/// </summary>
		private void chkProgressBallsEnabled_CheckedChanged_1(object sender, EventArgs e)
		{
			OnChanged();
		}

		private void chkProgressBallsColourByPerformance_CheckedChanged(object sender, EventArgs e)
		{
			OnChanged();
		}
	}
}
