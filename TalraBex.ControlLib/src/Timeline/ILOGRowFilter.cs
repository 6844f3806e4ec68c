using System;
using ILOG.Views.Windows.Forms;
using TalraBex.ControlLib.Timeline.Data;
using TalraBex.DataModel.UIState;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Timeline
{
    /// <summary>
    /// Applies a filter to the timeline, showing only one of three pages currently (Project, Activity Groups, Process Tasks)
    /// Raises an event if the page number to display is changed
    /// </summary>
    public class ILOGRowFilter : IRowFilter
    {
        /// <summary>
        /// The page number on which to display rows
        /// </summary>
        protected int mPageNumberToDisplay;

        /// <summary>
        /// The prefs for showing the project/process tasks on the timline
        /// </summary>
        protected eShowProjectProcess mShowProjectProcess;

        /// <summary>
        /// Raised when the page number is changed in some way
        /// </summary>
        public event EventHandler RowFilterChanged;

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xiPageNumberToDisplay"></param>
        /// <param name="xiShowProjectProcess"></param>
        public ILOGRowFilter(int xiPageNumberToDisplay, eShowProjectProcess xiShowProjectProcess)
        {
            Trace.Write(eTraceLevel.LOW, "Entry: ILOGRowFilter.ILOGRowFilter()");

            mPageNumberToDisplay = xiPageNumberToDisplay;
            mShowProjectProcess = xiShowProjectProcess;

            Trace.Write(eTraceLevel.LOW, "Exit: ILOGRowFilter.ILOGRowFilter()");
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Filters the rows appropriately
        /// </summary>
        /// <param name="xiView"></param>
        /// <param name="xiRow"></param>
        /// <returns></returns>
        public bool FilterRow(TreeModelView xiView, Object xiRow)
        {
            Trace.Write(eTraceLevel.LOW, "Entry: ILOGRowFilter.FilterRow()");

            Trace.Write(eTraceLevel.LOW, "Exit: ILOGRowFilter.FilterRow()");
            // The view is ignored. Visibility depends only on the row and this filter's current
            // page and show setting.
            return FilterRow(xiRow);
        }

        /// <summary>
        /// Filter the rows approriately
        /// </summary>
        /// <param name="xiRow"></param>
        /// <returns></returns>
        public bool FilterRow(Object xiRow)
        {
            Trace.Write(eTraceLevel.LOW, "Entry: ILOGRowFilter.FilterRow()");

            // Hidden by default. Objects that are not ILOGTimelineRow, and flag and page
            // combinations not matched below, stay hidden.
            bool lDisplayRow = false;

            ILOGTimelineRow ltlRow = xiRow as ILOGTimelineRow;
            if (ltlRow != null)
            {
                // Order matters here. The project/process flag is tested before the header flag,
                // and the row's own PageNumber is used only for ordinary rows. A row carrying both
                // flags follows the project/process rules.
                if (ltlRow.ProjectProcessRow)
                {
                    // Project/process row: Tasks shows it on every page, ShowAlways and Project
                    // show it on page 1 only, and Hide never shows it.
                    if (mShowProjectProcess == eShowProjectProcess.Tasks)
                    {
                        lDisplayRow = true;
                    }
                    else if ((mShowProjectProcess == eShowProjectProcess.ShowAlways || mShowProjectProcess == eShowProjectProcess.Project)
                        && mPageNumberToDisplay == 1) //for the cross tab
                    {
                        lDisplayRow = true;
                    }
                    else if (mShowProjectProcess == eShowProjectProcess.Hide)
                    {
                        lDisplayRow = false;
                    }
                }
                else if (ltlRow.ActivityGroupHeaderRow)
                {
                    // Header row: Tasks shows it on every page, ShowAlways and Hide show it on
                    // page 1 only, and Project shows it on page 2 only. With Project the headers
                    // appear on page 2 while the project/process row stays on page 1.
                    if (mShowProjectProcess == eShowProjectProcess.Tasks)
                    {
                        lDisplayRow = true;
                    }
                    else if (mShowProjectProcess == eShowProjectProcess.ShowAlways && mPageNumberToDisplay == 1)
                    {
                        lDisplayRow = true;
                    }
                    else if (mShowProjectProcess == eShowProjectProcess.Project)
                    {
                        lDisplayRow = (mPageNumberToDisplay == 2);
                    }
                    else if (mShowProjectProcess == eShowProjectProcess.Hide && mPageNumberToDisplay == 1)
                    {
                        lDisplayRow = true;
                    }
                }
                else if (ltlRow.PageNumber == mPageNumberToDisplay)
                {
                    lDisplayRow = true;
                }
                else
                {
                    lDisplayRow = false;
                }
            }      

            Trace.Write(eTraceLevel.LOW, "Exit: ILOGRowFilter.FilterRow()");
            return lDisplayRow;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Get/Set the page on which to display the rows
        /// </summary>
        public int PageNumberToDisplay
        {
            get
            {
                Trace.Write(eTraceLevel.EXTREME, "Get the property PageNumberToDisplay");
                return mPageNumberToDisplay;
            }
            set
            {
                Trace.Write(eTraceLevel.MEDIUM, "Set the property PageNumberToDisplay");

                int lOldPageNumberToDisplay = mPageNumberToDisplay;
                // The field is updated before the event is raised, so handlers reading
                // PageNumberToDisplay get the new page.
                mPageNumberToDisplay = value;

                // if we have modified what we are displaying, tell everyone......
                if (lOldPageNumberToDisplay != value)
                {
                    if (RowFilterChanged != null)
                    {
                        RowFilterChanged(this, new EventArgs());
                    }
                }

            }
        }

        #endregion

    }
}
