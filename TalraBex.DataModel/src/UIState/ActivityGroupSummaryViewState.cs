using System;
using System.Xml.Serialization;

using TalraBex.Utils.Trace;
using TalraBex.DataModel.Objects;
using TalraBex.ConfigLibrary;
using TalraBex.Common;

using System.Drawing;

namespace TalraBex.DataModel.UIState
{
    /// <summary>
    /// The ActivityGroupSummary view displays all the high-level information about the
    /// current project in a single grid with the features included at the top level.
    /// </summary>
    [Serializable()]
    [XmlType("ActivityGroupSummaryViewState")]
    public class ActivityGroupSummaryViewState : ViewState
    {
        /// <summary>
        /// Constructor for the ActivityGroupSummaryViewState class. All view
        /// states will expect these three pieces of information to be provided.
        /// </summary>
        /// <param name="xiGuid">The guid for the view state.  Usually Guid.NewGuid().</param>
        /// <param name="xiType">The type of view state - ActivityGroupSummary in this instance.</param>
        /// <param name="xiName">The name of the view state.</param>
        public ActivityGroupSummaryViewState(Guid xiGuid, eViewType xiType, string xiName)
            : base(xiGuid, xiType, xiName)
        {
            // The constructor only traces. The header and grid states are added by
            // InitialiseEmptyControlStates.
            Trace.Write(eTraceLevel.DEBUG, "ActivityGroupSummaryViewState::Constructor()");

            Trace.Write(eTraceLevel.DEBUG, "ActivityGroupSummaryViewState::Constructor() done.");
        }

        /// <summary>
        /// This method initialises all empty ControlState items in our ControlState mapping
        /// collection.
        /// The empty ControlStates are provided by a call to GetStandardControlState(..).
        /// </summary>
        public override void InitialiseEmptyControlStates()
        {
            Trace.Write(eTraceLevel.DEBUG, "ActivityGroupSummaryViewState::InitialiseEmptyControlStates() for Activity Group Summary View State");

            // Only missing controls are created, so a header or grid restored from saved state
            // keeps its layout.
            if (mControlStates.ContainsKey(eControlType.PageHeader) == false)
            {
                // initialise the header
                this.AddControlState(this.GetStandardHeaderControlState());
            }
            if (mControlStates.ContainsKey(eControlType.ActivityGroupSummary) == false)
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
            // A plain GridControlState is enough here, because nothing in this class casts it to a
            // subtype.
            GridControlState state = new GridControlState(eControlType.ActivityGroupSummary);


            state.Columns = this.DefaultColumnLayoutData();

            // The grid's height is not paired with a header height in this class. The header keeps
            // the height from GetStandardHeaderControlState, and HeaderSizeUpdated keeps the two
            // in step afterwards.
            state.HeightRatio = 0.83f;
            state.WidthRatio = 1.0f;
            state.LeftRatio = 0.0f;
            state.TopRatio = 0.0f;
            // This sets a floor for column widths. The 0.04 columns below, such as Performance,
            // sit at that floor.
            state.MinColumnWidthRatio = 0.04f;
            // Columns are coloured rather than rows, the reverse of the detail and contact grids.
            state.ColourColumns = true;
            state.ColourRows = false;
            string defaultFontName = CustomSettings.Font.DefaultFontName;
            float fontSize = CustomSettings.Font.ActionListFontSize;
            state.ControlFont = new Font(defaultFontName, fontSize, Common.FontHelper.Style(defaultFontName, FontStyle.Regular));
            state.ControlFontColour = CustomSettings.Colours.GridTextColour;

            this.SetDefaultGridSortOrder(state);

            // The header row font has no explicit style, unlike ControlFont, and uses its own size
            // setting.
            state.GridHeaderFont = new Font(CustomSettings.Font.DefaultFontName, CustomSettings.Font.ActivityGroupSummaryColumnHeaderFontSize);

            return state;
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

            GridControlState.ColumnLayoutData columnActivityGroupTitle = new GridControlState.ColumnLayoutData();
            // The default visible columns fill the grid exactly: Title, Objectives, Deliverables,
            // SuccessMetrics and KeyIssues at 0.18 each, plus Status at 0.10, give 5 × 0.18 + 0.10
            // = 1.0. Making a hidden column visible by default pushes the total past 1.
            columnActivityGroupTitle.ColumnName = GridControlState.eColumnName.ActivityGroupTitle;
            columnActivityGroupTitle.ColumnWidthRatio = 0.18f;
            columnActivityGroupTitle.Visible = true;
            columnActivityGroupTitle.DisableInColumnChooser = true;
            columnActivityGroupTitle.ExcludeFromColumnChooser = false;

            GridControlState.ColumnLayoutData columnActivityGroupTimelineOrder = new GridControlState.ColumnLayoutData();
            // This column is hidden, has no width, is kept out of the chooser and cannot be
            // filtered. It exists so the default ColumnSortOrder has a column to refer to, and it
            // is left out of the returned array.
            columnActivityGroupTimelineOrder.ColumnName = GridControlState.eColumnName.ActivityGroupTimelineOrder;
            columnActivityGroupTimelineOrder.ColumnWidthRatio = 0;
            columnActivityGroupTimelineOrder.Visible = false;
            columnActivityGroupTimelineOrder.ExcludeFromColumnChooser = true;
            columnActivityGroupTimelineOrder.FilterableColumn = false;
            columnActivityGroupTimelineOrder.DisableInColumnChooser = true;


            GridControlState.ColumnLayoutData columnObjectives = new GridControlState.ColumnLayoutData();
            columnObjectives.ColumnName = GridControlState.eColumnName.Objectives;
            columnObjectives.ColumnWidthRatio = 0.18f;
            columnObjectives.Visible = true;
            // These list columns have sorting and filtering turned off, while Status, Responsible
            // and the date columns keep the defaults.
            columnObjectives.SortableColumn = false;
            columnObjectives.FilterableColumn = false;

            GridControlState.ColumnLayoutData columnDeliverables = new GridControlState.ColumnLayoutData();
            columnDeliverables.ColumnName = GridControlState.eColumnName.Deliverables;
            columnDeliverables.ColumnWidthRatio = 0.18f;
            columnDeliverables.Visible = true;
            columnDeliverables.SortableColumn = false;
            columnDeliverables.FilterableColumn = false;

            GridControlState.ColumnLayoutData columnSuccessMetrics = new GridControlState.ColumnLayoutData();
            columnSuccessMetrics.ColumnName = GridControlState.eColumnName.SuccessMetrics;
            columnSuccessMetrics.ColumnWidthRatio = 0.18f;
            columnSuccessMetrics.Visible = true;
            columnSuccessMetrics.SortableColumn = false;
            columnSuccessMetrics.FilterableColumn = false;

            GridControlState.ColumnLayoutData columnKeyIssues = new GridControlState.ColumnLayoutData();
            columnKeyIssues.ColumnName = GridControlState.eColumnName.KeyIssues;
            columnKeyIssues.ColumnWidthRatio = 0.18f;
            columnKeyIssues.Visible = true;
            columnKeyIssues.SortableColumn = false;
            columnKeyIssues.FilterableColumn = false;

            GridControlState.ColumnLayoutData columnActivityGroupBudget = new GridControlState.ColumnLayoutData();
            columnActivityGroupBudget.ColumnName = GridControlState.eColumnName.ActivityGroupBudget;
            columnActivityGroupBudget.ColumnWidthRatio = 0.18f;
            columnActivityGroupBudget.Visible = false;
            columnActivityGroupBudget.SortableColumn = false;
            columnActivityGroupBudget.FilterableColumn = false;

            GridControlState.ColumnLayoutData columnActivityGroupResponsible = new GridControlState.ColumnLayoutData();
            // This reuses the Responsible column name that the detail grid uses, under a
            // summary-specific variable name.
            columnActivityGroupResponsible.ColumnName = GridControlState.eColumnName.Responsible;
            columnActivityGroupResponsible.ColumnWidthRatio = 0.12f;
            columnActivityGroupResponsible.Visible = false;

            GridControlState.ColumnLayoutData columnActivityGroupFreeText = new GridControlState.ColumnLayoutData();
            columnActivityGroupFreeText.ColumnName = GridControlState.eColumnName.ActivityGroupFreeText;
            columnActivityGroupFreeText.ColumnWidthRatio = 0.18f;
            columnActivityGroupFreeText.Visible = false;
            columnActivityGroupFreeText.SortableColumn = false;
            columnActivityGroupFreeText.FilterableColumn = false;

            GridControlState.ColumnLayoutData columnStatus = new GridControlState.ColumnLayoutData();
            columnStatus.ColumnName = GridControlState.eColumnName.Status;
            columnStatus.ColumnWidthRatio = 0.10f;
            columnStatus.Visible = true;

            GridControlState.ColumnLayoutData columnPerformance = new GridControlState.ColumnLayoutData();
            columnPerformance.ColumnName = GridControlState.eColumnName.Performance;
            columnPerformance.ColumnWidthRatio = 0.04f;
            columnPerformance.Visible = false;

            GridControlState.ColumnLayoutData columnCompletion = new GridControlState.ColumnLayoutData();
            columnCompletion.ColumnName = GridControlState.eColumnName.Completion;
            columnCompletion.ColumnWidthRatio = 0.06f;
            columnCompletion.Visible = false;

            GridControlState.ColumnLayoutData columnUserDefSortOrder = new GridControlState.ColumnLayoutData();
            columnUserDefSortOrder.ColumnName = GridControlState.eColumnName.UserDefinedSortOrder;
            columnUserDefSortOrder.ColumnWidthRatio = 0.05f;
            columnUserDefSortOrder.Visible = false;
            columnUserDefSortOrder.ExcludeFromColumnChooser = true;

            // Additional columns in Activity Group Detail available but not visible in the Grid
            GridControlState.ColumnLayoutData columnCreationDate = new GridControlState.ColumnLayoutData();
            columnCreationDate.ColumnName = GridControlState.eColumnName.CreationDate;
            columnCreationDate.ColumnWidthRatio = 0.00f;
            columnCreationDate.Visible = false;

            GridControlState.ColumnLayoutData columnStartDate = new GridControlState.ColumnLayoutData();
            columnStartDate.ColumnName = GridControlState.eColumnName.StartDate;
            columnStartDate.ColumnWidthRatio = 0.10f;
            columnStartDate.Visible = false;

            GridControlState.ColumnLayoutData columnEndDate = new GridControlState.ColumnLayoutData();
            columnEndDate.ColumnName = GridControlState.eColumnName.EndDate;
            columnEndDate.ColumnWidthRatio = 0.10f;
            columnEndDate.Visible = false;
            #endregion

            // The array order sets the default column order. KeyIssues comes before Deliverables
            // here, though it is declared after it. ActivityGroupTimelineOrder is not in the
            // array.
            return new GridControlState.ColumnLayoutData[] {
                columnActivityGroupTitle,  columnObjectives, 
                columnKeyIssues, columnDeliverables, columnSuccessMetrics, columnActivityGroupBudget, 
                columnActivityGroupFreeText, columnStatus, columnActivityGroupResponsible,
                columnPerformance, columnCompletion, columnUserDefSortOrder, columnCreationDate,
                columnStartDate, columnEndDate};

        }

        /// <summary>
        /// This method sorts the grid control on the basis of the column name =  ActivityGroupTimelineOrder.  This means
        /// that the data in the ActivityGroupTimelineOrder column will be sorted and displayed in ascending order.
        /// </summary>
        /// <param name="xbGridControlState"></param>
        protected override void SetDefaultGridSortOrder(GridControlState xbGridControlState)
        {
            // ActivityGroup objects are ordered by the TimelineRowOrder property, found by
            // reflection through a string. A renamed property leaves GetProperty returning null.
            xbGridControlState.SortOrder = xbGridControlState.ChangeControlSortOrder(eControlType.ActivityGroupSummary,
                    typeof(ActivityGroup), new System.Reflection.PropertyInfo[] { 
                    typeof(ActivityGroup).GetProperty("TimelineRowOrder")}, true);

            // The column shown as sorted is ActivityGroupTimelineOrder, ascending, so by default
            // rows follow timeline order.
            xbGridControlState.ColumnSortOrder = new GridControlState.ColumnSort[]
            {
                new GridControlState.ColumnSort(GridControlState.eColumnName.ActivityGroupTimelineOrder, GridControlState.eSortOrder.Ascending)
            };
        }

        /// <summary>
        /// Called when the header size is updated, we must update the height of the 
        /// grid control - if one is available..
        /// </summary>
        /// <param name="xiOldValue"></param>
        /// <param name="xiNewValue"></param>
        protected override void HeaderSizeUpdated(float xiOldValue, float xiNewValue)
        {
            // The "as" cast means a missing grid state makes this method do nothing, rather than
            // throw.
            GridControlState child = this.GetControlState(eControlType.ActivityGroupSummary) as GridControlState;

            if (child != null)
            {
                // The grid absorbs the header's change. For a header change from 0.17 to 0.20, the
                // grid goes from 0.83 to 0.80.
                child.HeightRatio += xiOldValue - xiNewValue;
            }
        }
    }
}
