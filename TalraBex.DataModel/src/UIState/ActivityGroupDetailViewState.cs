using System;
using System.Xml.Serialization;

using TalraBex.ConfigLibrary;
using TalraBex.Utils.Trace;
using TalraBex.Common;
using TalraBex.DataModel.Objects;

using System.Drawing;

namespace TalraBex.DataModel.UIState
{
    /// <summary>
    /// The view state applicable to displaying the Activity Group Detail view, which
    /// is displayed when an Activity Group is focussed (activated) in the Activity Group 
    /// Summary view.
    /// </summary>
    [Serializable()]
    [XmlType("ActivityGroupDetailViewState")]
    public class ActivityGroupDetailViewState : ViewState
    {
        /// <summary>
        /// Constructor for the ActivityGroupDetailViewState class.
        /// </summary>
        /// <param name="xiGuid">The guid for the view state.  Usually Guid.NewGuid().</param>
        /// <param name="xiType">The type of view state - ActivityGroupDetail in this instance.</param>
        /// <param name="xiName">The name of the view state.</param>
        public ActivityGroupDetailViewState(Guid xiGuid, eViewType xiType, string xiName)
            : base(xiGuid, xiType, xiName)
        {
            // The constructor only traces entry and exit. Control states are added later by
            // InitialiseEmptyControlStates, not here.
            Trace.Write(eTraceLevel.DEBUG, "ActivityGroupDetailViewState::Constructor()");

            Trace.Write(eTraceLevel.DEBUG, "ActivityGroupDetailViewState::Constructor() done.");
        }

        /// <summary>
        /// This method initialises all empty ControlState items in our ControlState mapping
        /// collection.
        /// The empty ControlStates are provided by a call to GetStandardControlState(..).
        /// </summary>
        public override void InitialiseEmptyControlStates()
        {
            Trace.Write(eTraceLevel.DEBUG, "ActivityGroupDetailViewState::InitialiseEmptyControlStates() for Activity Group Detail View State");

            // Only missing entries are filled in. A state that already holds a header or grid, for
            // example one loaded from XML, keeps its saved layout, so changes to these defaults
            // reach only views that lack that control.
            if (mControlStates.ContainsKey(eControlType.PageHeader) == false)
            {
                // initialise the header
                PageHeaderControlState state = this.GetStandardHeaderControlState();
                // The detail screen shows its bullets in its own detail header
                // (GetStandardDetailHeaderControlState), so the page header is emptied of them.
                state.ClearBulletSelection(); // don't need any bullets here....
                // Together with the grid's HeightRatio of 0.95 in DefaultGridControlState, this
                // fills the page exactly: 0.05 + 0.95 = 1.0. Changing one without the other leaves
                // a gap or an overlap.
                state.HeightRatio = 0.05f;
                this.AddControlState(state);
            }

            // The grid state is keyed as ActivityGroupDetail. The HeaderSizeUpdated and
            // ActivityGroup members look it up under the same key.
            if (mControlStates.ContainsKey(eControlType.ActivityGroupDetail) == false)
            {
                this.AddControlState(this.DefaultGridControlState());
            }
        }

        /// <summary>
        /// This method returns a default grid control state.  This MUST return a GridControlState
        /// (or inherited from that class) for correct operation of the column choosing functionality.
        /// </summary>
        /// <returns></returns>
        protected override GridControlState DefaultGridControlState()
        {
            // This must be an ActivityGroupDetailControlState, not a plain GridControlState.
            // HeaderSizeUpdated and the ActivityGroup setter cast the stored state to this type,
            // and the header and timeline states below hang off it.
            ActivityGroupDetailControlState state = new ActivityGroupDetailControlState(eControlType.ActivityGroupDetail);

            state.Columns = this.DefaultColumnLayoutData();

            // This is the grid's share of the page height and pairs with the 0.05 page header set
            // in InitialiseEmptyControlStates.
            state.HeightRatio = 0.95f;
            state.WidthRatio = 1.0f;
            state.LeftRatio = 0.0f;
            state.TopRatio = 0.0f;
            // Rows are coloured rather than columns, as in the contact list. The summary grid does
            // the reverse.
            state.ColourColumns = false;
            state.ColourRows = true;
            string defaultFontName = CustomSettings.Font.DefaultFontName;
            float fontSize = CustomSettings.Font.ActivityGroupDetailFontSize;
            // The style comes from FontHelper for the chosen font name rather than being fixed as
            // Regular, so a font that lacks a regular face can still be built.
            state.ControlFont = new Font(defaultFontName, fontSize, Common.FontHelper.Style(defaultFontName, FontStyle.Regular));
            state.ControlFontColour = CustomSettings.Colours.GridTextColour;

            // This is called before the timeline and header states are attached. The sort order
            // depends only on the grid state itself.
            this.SetDefaultGridSortOrder(state);

            // The timeline is created with the same control type as its parent grid. It is reached
            // through state.TimelineControlState, never looked up on its own.
            ActivityGroupDetailTimelineControlState timelineState = new ActivityGroupDetailTimelineControlState(eControlType.ActivityGroupDetail);
            // HeaderSizeUpdated changes this height, not the grid's. When the page header grows by
            // 0.02, the timeline drops from 0.35 to 0.33 while the grid stays at 0.95.
            timelineState.HeightRatio = 0.35f;
            timelineState.WidthRatio = 1.0f;
            timelineState.LeftRatio = 0.0f;
            timelineState.TopRatio = 0.0f;
            timelineState.TimelineMode = eTimelineViewMode.InterlacedMeetingsMilestones;
            // Project meetings and milestones are turned off below, so the timeline here shows
            // only the events of the focussed group, interlaced.
            timelineState.ShowProjectProcess = eShowProjectProcess.FirstPageOnly;
            timelineState.ShowProjectMeetings = false;
            timelineState.ShowProjectMilestones = false;
            timelineState.ShowTimelineLegend = false;
            timelineState.HighlightNonWorkingDays = true;
            timelineState.ShadeTodayColour = CustomSettings.Colours.TimelineTodayShading;
            timelineState.VerticalGridLineStyle = eTimelineGridLineStyle.Dashed;
            timelineState.HorizontalGridLineStyle = eTimelineGridLineStyle.Dashed;
            timelineState.VerticalGridLineColour = CustomSettings.Colours.TimelineRowLine;
            timelineState.HorizontalGridLineColour = CustomSettings.Colours.TimelineRowLine;
            
            // This is a ratio, like the other sizes, not a pixel count.
            timelineState.AGDActivityGroupRowHeight = 0.06f;

            // Get default formats
            timelineState.TimescaleDayDateFormat = DateFormat.GetDefaultFormat(eDateFormatConsumer.ProjectTimelineTimeScale);
            timelineState.TimescaleDayDatePrefix = DateFormat.GetDefaultPrefix(eDateFormatConsumer.ProjectTimelineTimeScale);

            timelineState.TimescaleWeekDateFormat = DateFormat.GetDefaultFormat(eDateFormatConsumer.ProjectTimelineWeekTimeScale);
            timelineState.TimescaleWeekDatePrefix = DateFormat.GetDefaultPrefix(eDateFormatConsumer.ProjectTimelineWeekTimeScale);

            timelineState.TimescaleMonthDateFormat = DateFormat.GetDefaultFormat(eDateFormatConsumer.ProjectTimelineMonthTimeScale);
            timelineState.TimescaleMonthDatePrefix = DateFormat.GetDefaultPrefix(eDateFormatConsumer.ProjectTimelineMonthTimeScale);

            timelineState.TimescaleQuarterDateFormat = DateFormat.GetDefaultFormat(eDateFormatConsumer.ProjectTimelineQuarterTimeScale);
            timelineState.TimescaleQuarterDatePrefix = DateFormat.GetDefaultPrefix(eDateFormatConsumer.ProjectTimelineQuarterTimeScale);

            timelineState.TimescaleYearDateFormat = DateFormat.GetDefaultFormat(eDateFormatConsumer.ProjectTimelineYearTimeScale);
            timelineState.TimescaleYearDatePrefix = DateFormat.GetDefaultPrefix(eDateFormatConsumer.ProjectTimelineYearTimeScale);

            // Bullets as visible.
            ActivityGroupDetailHeaderControlState LSdetailHeaderState = this.GetStandardDetailHeaderControlState();

            // The detail header is built fresh for each default grid state, so every view gets its
            // own bullet list, not a shared one.
            state.HeaderControlState = LSdetailHeaderState;
            state.TimelineControlState = timelineState;

            // Dates in the grid columns use the grid-wide default, separate from the timeline's
            // timescale formats above.
            state.DateFormat = DateFormat.GetDefaultFormat(eDateFormatConsumer.Grids);

            return state;
        }

        /// <summary>
        /// This method sorts the grid control on the basis of the column name =  DueDate.  This means
        /// that the data in the DueDate column will be sorted and displayed in ascending order.
        /// </summary>
        /// <param name="xbGridControlState"></param>
        protected override void SetDefaultGridSortOrder(GridControlState xbGridControlState)
        {
            // Two sort settings are kept. SortOrder orders the Event objects by the
            // DueDate property, found by reflection, and ColumnSortOrder records the
            // column shown as sorted. Renaming that property makes GetProperty return null,
            // because the name is matched as a plain string.
            xbGridControlState.SortOrder = xbGridControlState.ChangeControlSortOrder(eControlType.ActivityGroupDetailGrid,
                    typeof(Event), new System.Reflection.PropertyInfo[] 
                        {typeof(Event).GetProperty("DueDate") }, true);

            // DueDate ascending is the column shown as sorted by default. It should name a column
            // that exists in DefaultColumnLayoutData.
            xbGridControlState.ColumnSortOrder = new GridControlState.ColumnSort[]
            {
                new GridControlState.ColumnSort(GridControlState.eColumnName.DueDate,
                GridControlState.eSortOrder.Ascending)
            };
        }

        /// <summary>
        /// This method returns a default set of GridControlState.ColumnLayoutData objects. These
        /// objects define the default appearance of the columns on the grid control maintained by this
        /// ViewState.
        /// </summary>
        /// <returns></returns>
        public override GridControlState.ColumnLayoutData[] DefaultColumnLayoutData()
        {
            // define an default plan here for the position of the columns on the grid control

            #region define the array

            GridControlState.ColumnLayoutData columnEventType = new GridControlState.ColumnLayoutData();
            // EventType and Description are disabled in the column chooser but still listed in it.
            // UserDefinedSortOrder, further down, is excluded outright.
            columnEventType.ColumnName = GridControlState.eColumnName.EventType;
            columnEventType.ColumnWidthRatio = 0.05f;
            columnEventType.Visible = true;
            columnEventType.DisableInColumnChooser = true;
            columnEventType.ExcludeFromColumnChooser = false;

            GridControlState.ColumnLayoutData columnDescription = new GridControlState.ColumnLayoutData();
            columnDescription.ColumnName = GridControlState.eColumnName.Description;
            columnDescription.ColumnWidthRatio = 0.22f;
            columnDescription.Visible = true;
            columnDescription.DisableInColumnChooser = true;
            columnDescription.ExcludeFromColumnChooser = false;

            GridControlState.ColumnLayoutData columnResponsible = new GridControlState.ColumnLayoutData();
            columnResponsible.ColumnName = GridControlState.eColumnName.Responsible;
            columnResponsible.ColumnWidthRatio = 0.15f;
            // Columns that leave the chooser flags unset keep the ColumnLayoutData defaults for
            // them.
            columnResponsible.Visible = true;

            GridControlState.ColumnLayoutData columnInvolved = new GridControlState.ColumnLayoutData();
            columnInvolved.ColumnName = GridControlState.eColumnName.Involved;
            columnInvolved.ColumnWidthRatio = 0.12f;
            columnInvolved.Visible = true;

            GridControlState.ColumnLayoutData columnDueDate = new GridControlState.ColumnLayoutData();
            columnDueDate.ColumnName = GridControlState.eColumnName.DueDate;
            columnDueDate.ColumnWidthRatio = 0.12f;
            columnDueDate.Visible = true;

            GridControlState.ColumnLayoutData columnStatus = new GridControlState.ColumnLayoutData();
            columnStatus.ColumnName = GridControlState.eColumnName.Status;
            columnStatus.ColumnWidthRatio = 0.10f;
            columnStatus.Visible = true;

            GridControlState.ColumnLayoutData columnPriority = new GridControlState.ColumnLayoutData();
            columnPriority.ColumnName = GridControlState.eColumnName.Priority;
            columnPriority.ColumnWidthRatio = 0.04f;
            // Hidden columns keep a width ratio so that they have a size ready when the user turns
            // them on in the chooser.
            columnPriority.Visible = false;

            GridControlState.ColumnLayoutData columnPerformance = new GridControlState.ColumnLayoutData();
            columnPerformance.ColumnName = GridControlState.eColumnName.Performance;
            columnPerformance.ColumnWidthRatio = 0.04f;
            columnPerformance.Visible = true;

            GridControlState.ColumnLayoutData columnComment = new GridControlState.ColumnLayoutData();
            columnComment.ColumnName = GridControlState.eColumnName.Comment;
            columnComment.ColumnWidthRatio = 0.22f;
            columnComment.Visible = true;

            GridControlState.ColumnLayoutData columnEventBudget = new GridControlState.ColumnLayoutData();
            columnEventBudget.ColumnName = GridControlState.eColumnName.EventBudget;
            columnEventBudget.ColumnWidthRatio = 0.20f;
            columnEventBudget.Visible = false;

            GridControlState.ColumnLayoutData columnUserDefSortOrder = new GridControlState.ColumnLayoutData();
            columnUserDefSortOrder.ColumnName = GridControlState.eColumnName.UserDefinedSortOrder;
            columnUserDefSortOrder.ColumnWidthRatio = 0.05f;
            columnUserDefSortOrder.Visible = false;
            // This column is hidden and never offered in the chooser. It exists only to carry the
            // user-defined order.
            columnUserDefSortOrder.ExcludeFromColumnChooser = true;
 
            // Additional columns in Activity Group Detail available but not visible in the Grid
            GridControlState.ColumnLayoutData columnCreationDate = new GridControlState.ColumnLayoutData();
            columnCreationDate.ColumnName = GridControlState.eColumnName.CreationDate;
            columnCreationDate.ColumnName = GridControlState.eColumnName.CreationDate;
            // With a width of zero, this column takes no space even if it is made visible.
            columnCreationDate.ColumnWidthRatio = 0.00f;
            columnCreationDate.Visible = false;

            GridControlState.ColumnLayoutData columnAdditional1 = new GridControlState.ColumnLayoutData();
            columnAdditional1.ColumnName = GridControlState.eColumnName.Additional1;
            columnAdditional1.ColumnWidthRatio = 0.19f;
            columnAdditional1.Visible = false;

            GridControlState.ColumnLayoutData columnAdditional2 = new GridControlState.ColumnLayoutData();
            columnAdditional2.ColumnName = GridControlState.eColumnName.Additional2;
            columnAdditional2.ColumnWidthRatio = 0.19f;
            columnAdditional2.Visible = false;

            GridControlState.ColumnLayoutData columnAdditional3 = new GridControlState.ColumnLayoutData();
            columnAdditional3.ColumnName = GridControlState.eColumnName.Additional3;
            columnAdditional3.ColumnWidthRatio = 0.19f;
            columnAdditional3.Visible = false;

            #endregion

            // The order of this array, not the order of declaration, is the default left-to-right
            // column order. A column built above but left out of the array does not appear in the
            // layout.
            return new GridControlState.ColumnLayoutData[] {
                columnEventType, columnDescription, columnResponsible,
            columnInvolved, columnDueDate, columnStatus, columnPriority, columnPerformance,
            columnComment, columnEventBudget, columnUserDefSortOrder, columnCreationDate, 
            columnAdditional1, columnAdditional2, columnAdditional3 };

        }

        /// <summary>
        /// A blank (but initialised) detail header control state.
        /// </summary>
        /// <returns></returns>
        protected ActivityGroupDetailHeaderControlState GetStandardDetailHeaderControlState()
        {
            Trace.Write(eTraceLevel.DEBUG, "ActivityGroupDetailViewState::GetStandardDetailHeaderControlState()");

            // This header sits inside the detail grid state. It is separate from the page header,
            // which InitialiseEmptyControlStates empties of bullets.
            ActivityGroupDetailHeaderControlState state = new ActivityGroupDetailHeaderControlState();
            state.HeightRatio = 0.12f;
            state.WidthRatio = 1.0f;
            state.TopRatio = 0.0f;
            state.LeftRatio = 0.0f;
            // The member name is used as it stands. The value turns that element off in the
            // default detail header.
            state.ShowBrilanixs = false;

            // Four slots at 0.25 each fill the header width exactly: 4 × 0.25 = 1.0. The first
            // argument is the slot's position.
            state.AddBulletSelection(0, new BulletSelectionItem(eBulletType.ProjectObjective, 0.25f));
            state.AddBulletSelection(1, new BulletSelectionItem(eBulletType.Deliverable, 0.25f));
            state.AddBulletSelection(2, new BulletSelectionItem(eBulletType.SuccessMetric, 0.25f));
            state.AddBulletSelection(3, new BulletSelectionItem(eBulletType.KeyIssue, 0.25f));

            // Called after all the bullets are added, so that a change to their count or ratios
            // still fills the width.
            state.StretchBulletSelection(); // make sure we're fully covering the requisite space...

            return state;
        }

        /// <summary>
        /// Called when the header size is updated, we must update the height of the 
        /// meetings milestone timeline control - if one is available.
        /// </summary>
        /// <param name="xiOldValue"></param>
        /// <param name="xiNewValue"></param>
        protected override void HeaderSizeUpdated(float xiOldValue, float xiNewValue)
        {
            // This assumes the ActivityGroupDetail state exists and is an
            // ActivityGroupDetailControlState, as DefaultGridControlState creates it. Only its
            // timeline can be missing.
            TimelineControlState child = ((ActivityGroupDetailControlState)this.GetControlState(eControlType.ActivityGroupDetail)).TimelineControlState;

            if (child != null)
            {
                // Whatever the header gains, the timeline loses. For a header change from 0.12 to
                // 0.15, the timeline goes from 0.35 to 0.32, keeping their sum constant.
                child.HeightRatio += xiOldValue - xiNewValue;
            }
        }
        /// <summary>
        /// Activity Group we are showing the details for
        /// </summary>
        public Objects.ReadOnly.IActivityGroupRO ActivityGroup
        {
            set
            {
                // Setting the group before the control states exist does nothing: the value is
                // dropped, not stored for later.
                if (this.GetControlState(eControlType.ActivityGroupDetail) != null)
                {
                    ActivityGroupDetailControlState controlState = (ActivityGroupDetailControlState)this.GetControlState(eControlType.ActivityGroupDetail);
                    controlState.ActivityGroup = value;
                }
            }
            get
            {
                // return null rather than an object reference if 
                // the control state does not exist
                Objects.ReadOnly.IActivityGroupRO ret = null;

                object state = this.GetControlState(eControlType.ActivityGroupDetail);
                // The "as" cast makes the getter return null both when the state is missing and
                // when it is of another type. The setter uses a hard cast instead.
                ActivityGroupDetailControlState controlState = state as ActivityGroupDetailControlState;

                if (controlState!= null)
                {
                    ret = controlState.ActivityGroup;
                }

                return ret;
            }
        }
    }
}
