/*
 * Builds the default state for the action list page: a standard page header plus one grid. The
 * grid's default columns, font, colours, date format and sort order come from CustomSettings and
 * DateFormat. InitialiseEmptyControlStates adds only the states that are missing.
 * DefaultGridControlState puts the grid together by calling DefaultColumnLayoutData and
 * SetDefaultGridSortOrder. HeaderSizeUpdated keeps the grid's height in step with the header:
 * whatever height the header gains, the grid loses, and the reverse.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;

using TalraBex.Common;
using TalraBex.ConfigLibrary;
using TalraBex.DataModel.Comparers;
using TalraBex.DataModel.Objects;
using TalraBex.Language;
using TalraBex.Utils;
using TalraBex.Utils.Trace;
using Trace = TalraBex.Utils.Trace.Trace;
using System.Xml.Serialization;

namespace TalraBex.DataModel.UIState
{
    [Serializable]
    [XmlType("ActionListViewState")]
    public class ActionListViewState : ViewState
    {

        public ActionListViewState(
            Guid xiGuid,
            eViewType xiType,
            string xiName
        )
        :
            base(xiGuid, xiType, xiName)
        {
            Trace.Write(eTraceLevel.DEBUG, "Entering ActionListViewState.ActionListViewState");
            Trace.Write(eTraceLevel.DEBUG, "Leaving ActionListViewState.ActionListViewState");
        }

        /// <summary>
        /// States that already exist are kept, so this can be called on a view that was loaded from
        /// storage without overwriting what the user set.
        /// </summary>
        public override void InitialiseEmptyControlStates()
        {
            if (!mControlStates.ContainsKey(eControlType.PageHeader))
            {
                // The header comes from the base class's standard header, unlike the over-time
                // view, which builds its own.
                AddControlState(GetStandardHeaderControlState());
            }

            if (!mControlStates.ContainsKey(eControlType.ActionList))
            {
                AddControlState(DefaultGridControlState());
            }
        }

        /// <summary>
        /// Returns a new grid state each time it is called, with columns, geometry, colouring, font
        /// and sort order already set.
        /// </summary>
        protected override GridControlState DefaultGridControlState()
        {
            GridControlState lActionListState = new GridControlState(eControlType.ActionList);

            lActionListState.Columns = DefaultColumnLayoutData();
            // The grid takes 0.83 of the page height. HeaderSizeUpdated later adjusts this value
            // by however much the header height changes.
            lActionListState.HeightRatio = 0.83f;
            lActionListState.WidthRatio = 1;
            lActionListState.LeftRatio = 0;
            lActionListState.TopRatio = 0;
            lActionListState.ColourColumns = false;
            // Rows are coloured but columns are not.
            lActionListState.ColourRows = true;
            string lFontName = CustomSettings.Font.DefaultFontName;
            float lFontSize = CustomSettings.Font.ActionListFontSize;
            // The font style is passed through FontHelper.Style for the configured font name, so
            // the Regular style requested here may be adjusted for that font.
            lActionListState.ControlFont = new Font(lFontName, lFontSize, FontHelper.Style(lFontName, FontStyle.Regular));
            lActionListState.ControlFontColour = CustomSettings.Colours.GridTextColour;
            // The sort order has to be set after Columns is assigned, because the default column
            // sort names ActivityGroupTimelineOrder, which is one of those columns.
            SetDefaultGridSortOrder(lActionListState);
            lActionListState.DateFormat = DateFormat.GetDefaultFormat(eDateFormatConsumer.ActionList);

            return lActionListState;
        }

        /// <summary>
        /// Builds one ColumnLayoutData for each column. Width is given as a ratio of the grid
        /// width. Visible sets the starting state. The two column-chooser flags decide how a column
        /// appears in the chooser.
        /// </summary>
        public override GridControlState.ColumnLayoutData[] DefaultColumnLayoutData()
        {
            //Column 1
            GridControlState.ColumnLayoutData lAGColumn = new GridControlState.ColumnLayoutData();
            lAGColumn.ColumnName = GridControlState.eColumnName.ActivityGroup;
            lAGColumn.ColumnWidthRatio = .12f;
            lAGColumn.Visible = true;
            lAGColumn.ExcludeFromColumnChooser = false;
            // This column stays listed in the column chooser because it is not excluded, but
            // DisableInColumnChooser is set on it; the same flags are used for the event type and
            // description columns.
            lAGColumn.DisableInColumnChooser = true;

            GridControlState.ColumnLayoutData lAGTimelineOrderColumn = new GridControlState.ColumnLayoutData();
            lAGTimelineOrderColumn.ColumnName = GridControlState.eColumnName.ActivityGroupTimelineOrder;
            // This hidden column has zero width and is excluded from the chooser. It exists so
            // that SetDefaultGridSortOrder can sort rows by activity group timeline order without
            // showing that order to the user.
            lAGTimelineOrderColumn.ColumnWidthRatio = 0f;
            lAGTimelineOrderColumn.Visible = false;
            lAGTimelineOrderColumn.ExcludeFromColumnChooser = true;
            lAGTimelineOrderColumn.DisableInColumnChooser = true;

            //Column 1.1
            GridControlState.ColumnLayoutData lEventTypeColumn = new GridControlState.ColumnLayoutData();
            lEventTypeColumn.ColumnName = GridControlState.eColumnName.EventType;
            lEventTypeColumn.ColumnWidthRatio = .05f;
            lEventTypeColumn.Visible = true;
            lEventTypeColumn.ExcludeFromColumnChooser = false;
            lEventTypeColumn.DisableInColumnChooser = true;

            //Column 2
            GridControlState.ColumnLayoutData lDescriptionColumn = new GridControlState.ColumnLayoutData();
            lDescriptionColumn.ColumnName = GridControlState.eColumnName.Description;
            lDescriptionColumn.ColumnWidthRatio = .19f;
            lDescriptionColumn.Visible = true;
            lDescriptionColumn.ExcludeFromColumnChooser = false;
            lDescriptionColumn.DisableInColumnChooser = true;

            //Column 3
            GridControlState.ColumnLayoutData lResponsibleColumn = new GridControlState.ColumnLayoutData();
            lResponsibleColumn.ColumnName = GridControlState.eColumnName.Responsible;
            lResponsibleColumn.ColumnWidthRatio = .12f;
            // Responsible and the columns after it leave both column-chooser flags at their
            // default values.
            lResponsibleColumn.Visible = true;

            //Column 4
            GridControlState.ColumnLayoutData lInvolvedColumn = new GridControlState.ColumnLayoutData();
            lInvolvedColumn.ColumnName = GridControlState.eColumnName.Involved;
            lInvolvedColumn.ColumnWidthRatio = .10f;
            lInvolvedColumn.Visible = true;

            //Column 5
            GridControlState.ColumnLayoutData lEventBudgetColumn = new GridControlState.ColumnLayoutData();
            lEventBudgetColumn.ColumnName = GridControlState.eColumnName.EventBudget;
            lEventBudgetColumn.ColumnWidthRatio = .20f;
            // The budget column starts hidden but already has a 0.20 width ratio, which it uses if
            // the user turns it on.
            lEventBudgetColumn.Visible = false;

            //Column 6
            GridControlState.ColumnLayoutData lDueDateColumn = new GridControlState.ColumnLayoutData();
            lDueDateColumn.ColumnName = GridControlState.eColumnName.DueDate;
            lDueDateColumn.ColumnWidthRatio = .10f;
            lDueDateColumn.Visible = true;

            //Column 7
            GridControlState.ColumnLayoutData lStatusColumn = new GridControlState.ColumnLayoutData();
            lStatusColumn.ColumnName = GridControlState.eColumnName.Status;
            lStatusColumn.ColumnWidthRatio = .10f;
            lStatusColumn.Visible = true;

            //Column 8
            GridControlState.ColumnLayoutData lPerformanceColumn = new GridControlState.ColumnLayoutData();
            lPerformanceColumn.ColumnName = GridControlState.eColumnName.Performance;
            lPerformanceColumn.ColumnWidthRatio = .04f;
            lPerformanceColumn.Visible = true;

            //Column 9
            GridControlState.ColumnLayoutData lPriorityColumn = new GridControlState.ColumnLayoutData();
            lPriorityColumn.ColumnName = GridControlState.eColumnName.Priority;
            lPriorityColumn.ColumnWidthRatio = .04f;
            lPriorityColumn.Visible = false;

            //Column 10
            GridControlState.ColumnLayoutData lCommentColumn = new GridControlState.ColumnLayoutData();
            lCommentColumn.ColumnName = GridControlState.eColumnName.Comment;
            lCommentColumn.ColumnWidthRatio = .19f;
            lCommentColumn.Visible = true;

            //Column 11
            GridControlState.ColumnLayoutData lUserDefinedSortOrderColumn = new GridControlState.ColumnLayoutData();
            lUserDefinedSortOrderColumn.ColumnName = GridControlState.eColumnName.UserDefinedSortOrder;
            lUserDefinedSortOrderColumn.ColumnWidthRatio = 0.05f;
            lUserDefinedSortOrderColumn.Visible = false;
            // The user-defined sort order column is hidden and is also kept out of the column
            // chooser.
            lUserDefinedSortOrderColumn.ExcludeFromColumnChooser = true;

            //Column 12
            GridControlState.ColumnLayoutData lCreationDateColumn = new GridControlState.ColumnLayoutData();
            lCreationDateColumn.ColumnName = GridControlState.eColumnName.CreationDate;
            lCreationDateColumn.ColumnWidthRatio = 0f;
            lCreationDateColumn.Visible = false;

            // Column 13
            GridControlState.ColumnLayoutData lAdditionalInformation1Column = new GridControlState.ColumnLayoutData();
            lAdditionalInformation1Column.ColumnName = GridControlState.eColumnName.Additional1;
            lAdditionalInformation1Column.ColumnWidthRatio = .19f;
            lAdditionalInformation1Column.Visible = false;

            // Column 14
            GridControlState.ColumnLayoutData lAdditionalInformation2Column = new GridControlState.ColumnLayoutData();
            lAdditionalInformation2Column.ColumnName = GridControlState.eColumnName.Additional2;
            lAdditionalInformation2Column.ColumnWidthRatio = .19f;
            lAdditionalInformation2Column.Visible = false;

            // Column 15
            GridControlState.ColumnLayoutData lAdditionalInformation3Column = new GridControlState.ColumnLayoutData();
            lAdditionalInformation3Column.ColumnName = GridControlState.eColumnName.Additional3;
            lAdditionalInformation3Column.ColumnWidthRatio = .19f;
            lAdditionalInformation3Column.Visible = false;


            // The order of this array, not the numbering in the comments above, is the order the
            // columns are returned in. EventBudget comes after Comment, and the timeline-order
            // column comes after CreationDate.
            return new GridControlState.ColumnLayoutData[] { 
                lAGColumn, 
                lEventTypeColumn,
                lDescriptionColumn, 
                lResponsibleColumn, 
                lInvolvedColumn,
                lDueDateColumn, 
                lStatusColumn,
                lPerformanceColumn, 
                lPriorityColumn, 
                lCommentColumn,
                lEventBudgetColumn,
                lUserDefinedSortOrderColumn,
                lCreationDateColumn,
                lAGTimelineOrderColumn,
                lAdditionalInformation1Column,
                lAdditionalInformation2Column,
                lAdditionalInformation3Column };
        }

        /// <summary>
        /// Sets two separate defaults: a comparer on Event.DueDate and a column sort on the
        /// hidden timeline-order column.
        /// </summary>
        protected override void SetDefaultGridSortOrder(
            GridControlState xbGridControlState
        )
        {
            // Only sort using property comparer at this stage (if desired)
            xbGridControlState.SortOrder =
                xbGridControlState.ChangeControlSortOrder(
                    eControlType.ActionList,
                    typeof(Event),
                    new PropertyInfo[] {
                        typeof(Event).GetProperty("DueDate")
                    },
                    true
            );

            // This replaces any previous column sort with a single ascending sort on the hidden
            // ActivityGroupTimelineOrder column.
            xbGridControlState.ColumnSortOrder = new GridControlState.ColumnSort[] {
                new GridControlState.ColumnSort(GridControlState.eColumnName.ActivityGroupTimelineOrder, GridControlState.eSortOrder.Ascending)
                };
        }

        /// <summary>
        /// Moves height between the header and the grid. For example, a header going from 0.17 to
        /// 0.20 takes the grid from 0.83 to 0.80.
        /// </summary>
        protected override void HeaderSizeUpdated(float xiOldValue, float xiNewValue)
        {
            // Adjust the action list's height according to the page header height
            GridControlState lAGcs = GetControlState(eControlType.ActionList) as GridControlState;
            // The as-cast gives null when there is no ActionList state or when it is not a
            // GridControlState; in both cases nothing is adjusted.
            if (lAGcs != null)
            {
                lAGcs.HeightRatio += (xiOldValue - xiNewValue);
            }
        }
    }
}
