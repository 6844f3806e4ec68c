/*
 * Edits two timeline settings, the number of rows on the first page and the total number of rows,
 * and turns the edits into undoable commands. Initialise reads the row count from the control
 * state's filter and sets the ranges of the two spin boxes. The value-changed handlers keep the
 * first-page count no larger than the total and report each edit through OnChanged. SaveChanges
 * then builds one CommandGroup: it updates the first-page property, creates rows when the total
 * rose, and destroys rows when it fell. An Initialise overload must run first; while mState is
 * null, SaveChanges only calls the base and returns null.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.UIState;
using TalraBex.Language;
using TalraBex.Utils.Trace;
using eTimelineMode = TalraBex.DataModel.UIState.eTimelineViewMode;

namespace TalraBex.Dialogues.ControlFormat
{
    public class ActivityGroupRows : ControlFormatDialoguePageBase
    {
        private Label lblNumberRowsFirstPage;
        private Label lblTotalRows;
        private NumericUpDown nudNumberRowsFirstPage;
        private NumericUpDown nudTotalRows;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Set only by Initialise, and only when the state passed in is a TimelineControlState.
        /// </summary>
        protected TimelineControlState mState;
        /// <summary>
        /// Set only by Initialise(Project); while null, SaveChanges works on
        /// DataModel.Interface.Instance.CurrentProject.
        /// </summary>
        protected IProjectRO mProject;

        #region Construction, Destruction And Initialisation

        public ActivityGroupRows()
        {
            Trace.Write(eTraceLevel._120_METHODS, "ActivityGroupRows.ctor(UIState.ControlState xiState )-->");

            InitializeComponent();

            // The designer's label text is replaced with the strings looked up through
            // StringCache.
            lblNumberRowsFirstPage.Text = StringCache.Instance["Rows on first page:  "];
            lblTotalRows.Text = StringCache.Instance["Total rows:"];

            Trace.Write(eTraceLevel._120_METHODS, "ActivityGroupRows.ctor(UIState.ControlState xiState )<--");
        }

        /// <summary>
        /// Once mState is set, the command list always holds at least the first-page update, so a
        /// CommandGroup is returned; null comes back only when the page was never initialised with
        /// a timeline state.
        /// </summary>
        public override TalraBex.Commands.CommandBase SaveChanges()
        {
            Trace.Write(eTraceLevel._120_METHODS, "ActivityGroupRows.SaveChanges");

            TalraBex.Commands.CommandBase saveChange = null;

            base.SaveChanges();

            if (mState != null)
            {
                IProjectRO project = null;
                if (mProject == null)
                    project = DataModel.Interface.Instance.CurrentProject;
                else
                    project = mProject;

                ArrayList commands = new ArrayList();
                Hashtable props = new Hashtable();

                // The property is looked up by name, so renaming ActivityGroupRowsOnFirstPage
                // would make GetProperty return null.
                PropertyInfo ActivityGroupRowsOnFirstPageProp = typeof(TimelineControlState).GetProperty("ActivityGroupRowsOnFirstPage");
                // NumericUpDown.Value is a decimal, so it is cast to the int the property holds.
                props.Add(ActivityGroupRowsOnFirstPageProp, (int)nudNumberRowsFirstPage.Value);
                commands.Add(new TalraBex.Commands.UpdateCommand(mState, props));

                // The count comes from the same filter helper that Initialise used, so the
                // comparison is made against the figure the dialogue started from.
                int currentRowsInProject = Pagination.TimelineHelper.TimelineRowCountFromFilter(mState.Filter);
                // maxSortOrder is pre-incremented for each new row, so every created row sorts
                // after all existing rows: with a highest order of 10, new rows get 11, 12 and so
                // on.
                int maxSortOrder = TimelineRow.HighestRowSortOrder(project);

                eTimelineRowType timelineRowType = eTimelineRowType.eTimelineGroupedRowActivityGroup;
                // In notes display mode the new rows are sticky-note rows, and each one is paired
                // with an activity-group row below.
                if ((mState.TimelineMode & eTimelineMode.eTimelineModeDisplayNotes) != 0)
                    timelineRowType = eTimelineRowType.eTimelineGroupedRowStickyNote;

                //if the total rows is increased, add the appropriate number of rows
                if (nudTotalRows.Value > currentRowsInProject)
                {
                    // One pass per missing row: from 4 rows to a total of 6 gives two passes. In
                    // notes mode each pass creates two rows, so with a highest order of 10 this
                    // makes sticky 11, group 12, sticky 13 and group 14.
                    for (int i = currentRowsInProject; i < nudTotalRows.Value; i++)
                    {
                        ListDictionary carProps = new ListDictionary();
                        carProps.Add(typeof(TimelineRow).GetProperty("Parent"), project);
                        carProps.Add(typeof(TimelineRow).GetProperty("Type"), timelineRowType);
                        carProps.Add(typeof(TimelineRow).GetProperty("SortOrder"), ++maxSortOrder);
                        commands.Add(new TalraBex.Commands.CreateCommand(typeof(TimelineRow), carProps));

                        if (timelineRowType == eTimelineRowType.eTimelineGroupedRowStickyNote)
                        {
                            ListDictionary carAGProps = new ListDictionary();
                            carAGProps.Add(typeof(TimelineRow).GetProperty("Parent"), project);
                            carAGProps.Add(typeof(TimelineRow).GetProperty("Type"), eTimelineRowType.eTimelineGroupedRowActivityGroup);
                            carAGProps.Add(typeof(TimelineRow).GetProperty("SortOrder"), ++maxSortOrder);

                            commands.Add(new TalraBex.Commands.CreateCommand(typeof(TimelineRow), carAGProps));
                        }
                    }
                }
                else if (nudTotalRows.Value < currentRowsInProject) //otherwise, remove the appropriate number of empty rows, working out from the second row down, stopping if we find a non-empty row
                {
                    // In notes mode as many sticky-note rows as activity-group rows are removed.
                    // Going from 8 rows to 5 removes 3 of each; outside notes mode no sticky rows
                    // are removed.
                    int nStickyRowsToRemove = (timelineRowType == eTimelineRowType.eTimelineGroupedRowStickyNote ? currentRowsInProject - (int)nudTotalRows.Value : 0); //if we are in note mode then we will also need to remove sticky note rows
                    int nActivityRowsToRemove = currentRowsInProject - (int)nudTotalRows.Value;
                    // Both removal passes visit rows in the order given by
                    // SortOrderComparer(true).
                    ITimelineRowCollectionRO timellineRows = project.TimelineRows.Sort(new DataModel.SortOrderComparer(true));
                    ArrayList rowsToBeDeletedByUpdate = new ArrayList();

                    // First pass: only rows with no activity groups at all are taken, each type
                    // only while its own counter is above zero.
                    foreach (TimelineRow tlRow in timellineRows)
                    {
                        if (nStickyRowsToRemove > 0 && tlRow.ActivityGroups.Count == 0 && tlRow.Type == eTimelineRowType.eTimelineGroupedRowStickyNote)
                        {
                            commands.Add(new TalraBex.Commands.DestroyCommand(tlRow));
                            // Records rows already queued for destruction so that the second pass
                            // skips them.
                            rowsToBeDeletedByUpdate.Add(tlRow);
                            nStickyRowsToRemove--;
                        }
                        else if (nActivityRowsToRemove > 0 && tlRow.ActivityGroups.Count == 0 && tlRow.Type == eTimelineRowType.eTimelineGroupedRowActivityGroup)
                        {
                            commands.Add(new TalraBex.Commands.DestroyCommand(tlRow));
                            rowsToBeDeletedByUpdate.Add(tlRow);
                            nActivityRowsToRemove--;
                        }
                    }

                    // Second pass, only when there were not enough empty rows. If this pass also
                    // falls short, the leftover counts are dropped and fewer rows are removed than
                    // asked for.
                    if (nActivityRowsToRemove > 0 || nStickyRowsToRemove > 0)
                    {
                        foreach (TimelineRow tlRow in timellineRows)
                        {
                            if (!rowsToBeDeletedByUpdate.Contains(tlRow))
                            {
                                //We need to remove all the activity groups - but only if tey are in charts that are hidden by the filter
                                bool hasVisibleChart = false;
                                // A row is kept if any of its activity groups is not
                                // TimelineHidden.
                                foreach (ActivityGroup chart in tlRow.ActivityGroups)
                                {
                                    if (!chart.TimelineHidden)
                                    {
                                        hasVisibleChart = true;
                                        break;
                                    }
                                }

                                if (!hasVisibleChart)
                                {
                                    if ((nActivityRowsToRemove > 0 && tlRow.Type == eTimelineRowType.eTimelineGroupedRowActivityGroup) ||
                                        (nStickyRowsToRemove > 0 && tlRow.Type == eTimelineRowType.eTimelineGroupedRowStickyNote))
                                    {
                                        // Before the row is destroyed, each of its groups is
                                        // detached by setting TimelineRow to null and SortOrder to
                                        // int.MinValue. These updates are queued ahead of the
                                        // row's DestroyCommand.
                                        PropertyInfo chartPositionProp = typeof(ActivityGroup).GetProperty("TimelineRow");
                                        PropertyInfo chartSortOrder = typeof(ActivityGroup).GetProperty("SortOrder");
                                        foreach (ActivityGroup chart in tlRow.ActivityGroups)
                                        {
                                            ListDictionary chartProps = new ListDictionary();
                                            chartProps.Add(chartPositionProp, null);
                                            chartProps.Add(chartSortOrder, int.MinValue);
                                            commands.Add(new TalraBex.Commands.UpdateCommand(chart, chartProps));
                                        }

                                        commands.Add(new TalraBex.Commands.DestroyCommand(tlRow));
                                        rowsToBeDeletedByUpdate.Add(tlRow);

                                        // Only the counter for this row's type goes down.
                                        if (tlRow.Type == eTimelineRowType.eTimelineGroupedRowActivityGroup)
                                            nActivityRowsToRemove--;
                                        else
                                            nStickyRowsToRemove--;
                                    }
                                }
                            }
                        }
                    }
                }

                //if any commands, then wrap them into a CommandGroup
                if (commands.Count > 0)
                    saveChange = new TalraBex.Commands.CommandGroup(commands);
            }

            Trace.Write(eTraceLevel._120_METHODS, "ActivityGroupRows.SaveChanges<--");

            return saveChange;
        }

        /// <summary>
        /// States that are not a TimelineControlState leave the page untouched.
        /// </summary>
        public override void Initialise(DataModel.UIState.ControlState xiState)
        {
            Trace.Write(eTraceLevel._120_METHODS, "ActivityGroupRows.Initialise(DataModel.UIState.ControlState xiState)-->");

            base.Initialise(xiState);

            TimelineControlState state = xiState as TimelineControlState;
            if (state != null)
            {
                mState = state;

                int lRowCount = Pagination.TimelineHelper.TimelineRowCountFromFilter(mState.Filter);
                // The maximum is raised first because NumericUpDown throws when Value is set
                // outside Minimum..Maximum.
                nudTotalRows.Maximum = Math.Max(nudTotalRows.Maximum, lRowCount);
                // Setting Value here fires nudTotalRows_ValueChanged, which resets the first-page
                // maximum; the first-page range is set again below.
                nudTotalRows.Value = lRowCount;
                // The minimum stops the total going below the rows that cannot be removed: with 8
                // rows of which 3 are removable, the minimum is 5.
                nudTotalRows.Minimum = nudTotalRows.Value - Pagination.TimelineHelper.RemovableTimelineRowCountFromFilter(mState.Filter);

                // When the filter yields no rows, the total defaults to 6 with a minimum of 1.
                if (nudTotalRows.Value == 0)
                {
                    nudTotalRows.Value = 6;
                    nudTotalRows.Minimum = 1;
                }

                if (nudTotalRows.Minimum < 1) nudTotalRows.Minimum = 1;

                // The maximum is widened before Value is set, so a stored value above the total is
                // accepted here and then capped to the total when Maximum is set below.
                nudNumberRowsFirstPage.Maximum = Math.Max(nudTotalRows.Value, mState.ActivityGroupRowsOnFirstPage);
                nudNumberRowsFirstPage.Value = mState.ActivityGroupRowsOnFirstPage;
                // If the stored first-page value is 0, raising Minimum to 1 also raises Value to
                // 1.
                nudNumberRowsFirstPage.Minimum = 1;
                nudNumberRowsFirstPage.Maximum = nudTotalRows.Value;
            }

            Trace.Write(eTraceLevel._120_METHODS, "ActivityGroupRows.Initialise(DataModel.UIState.ControlState xiState)<--");
        }

        /// <summary>
        /// Keeps the project so that SaveChanges creates and destroys rows in it, then initialises
        /// from that project's timeline control state.
        /// </summary>
        public void Initialise(Project xiProject)
        {
            Trace.Write(eTraceLevel._120_METHODS, "ActivityGroupRows.Initialise(Project xiProject)-->");

            mProject = xiProject;
            Initialise(xiProject.ViewState(eViewType.eViewType_Timeline).GetControlState(eControlType.eTimelineControl));

            Trace.Write(eTraceLevel._120_METHODS, "ActivityGroupRows.Initialise(Project xiProject)<--");
        }

        /// <summary>
        /// Keeps the first-page count within the new total. For example, if the total drops to 3
        /// while the first page holds 5, the first page becomes 3.
        /// </summary>
        protected void nudTotalRows_ValueChanged(object sender, System.EventArgs e)
        {
            Trace.Write(eTraceLevel._120_METHODS, "ActivityGroupRows.nudTotalRows_ValueChanged-->");

            //if the first page count is lower than the rows on the first page, adjust
            if (nudTotalRows.Value < nudNumberRowsFirstPage.Value)
            {
                nudNumberRowsFirstPage.Value = nudTotalRows.Value;
                nudNumberRowsFirstPage.Maximum = nudTotalRows.Value;
            }
            else
                nudNumberRowsFirstPage.Maximum = nudTotalRows.Value;

            OnChanged();

            Trace.Write(eTraceLevel._120_METHODS, "ActivityGroupRows.nudTotalRows_ValueChanged<--");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblNumberRowsFirstPage = new System.Windows.Forms.Label();
            this.lblTotalRows = new System.Windows.Forms.Label();
            this.nudNumberRowsFirstPage = new System.Windows.Forms.NumericUpDown();
            this.nudTotalRows = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.nudNumberRowsFirstPage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTotalRows)).BeginInit();
            this.SuspendLayout();
            // 
            // lblNumberRowsFirstPage
            // 
            this.lblNumberRowsFirstPage.Location = new System.Drawing.Point(8, 8);
            this.lblNumberRowsFirstPage.Name = "lblNumberRowsFirstPage";
            this.lblNumberRowsFirstPage.Size = new System.Drawing.Size(174, 20);
            this.lblNumberRowsFirstPage.TabIndex = 0;
            this.lblNumberRowsFirstPage.Text = "Number rows first page:";
            // 
            // lblTotalRows
            // 
            this.lblTotalRows.Location = new System.Drawing.Point(10, 34);
            this.lblTotalRows.Name = "lblTotalRows";
            this.lblTotalRows.Size = new System.Drawing.Size(172, 20);
            this.lblTotalRows.TabIndex = 1;
            this.lblTotalRows.Text = "Total rows:";
            // 
            // nudNumberRowsFirstPage
            // 
            this.nudNumberRowsFirstPage.Location = new System.Drawing.Point(188, 8);
            this.nudNumberRowsFirstPage.Name = "nudNumberRowsFirstPage";
            this.nudNumberRowsFirstPage.Size = new System.Drawing.Size(52, 20);
            this.nudNumberRowsFirstPage.TabIndex = 2;
            this.nudNumberRowsFirstPage.ValueChanged += new System.EventHandler(this.nudNumberRowsFirstPage_ValueChanged);
            // 
            // nudTotalRows
            // 
            this.nudTotalRows.Location = new System.Drawing.Point(188, 32);
            this.nudTotalRows.Name = "nudTotalRows";
            this.nudTotalRows.Size = new System.Drawing.Size(52, 20);
            this.nudTotalRows.TabIndex = 3;
            this.nudTotalRows.ValueChanged += new System.EventHandler(this.nudTotalRows_ValueChanged);
            // 
            // ActivityGroupRows
            // 
            this.Controls.Add(this.nudTotalRows);
            this.Controls.Add(this.nudNumberRowsFirstPage);
            this.Controls.Add(this.lblTotalRows);
            this.Controls.Add(this.lblNumberRowsFirstPage);
            this.Name = "ActivityGroupRows";
            this.Size = new System.Drawing.Size(252, 64);
            ((System.ComponentModel.ISupportInitialize)(this.nudNumberRowsFirstPage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTotalRows)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #endregion

        /// <summary>
        /// A first-page change needs no adjustment and is only reported.
        /// </summary>
        private void nudNumberRowsFirstPage_ValueChanged(object sender, System.EventArgs e)
        {
            OnChanged();
        }
    }
}
