/*
 * Chooses, for one data item shown in a paginated grid, what a change to that item should trigger:
 * a repagination, a control refresh or a control deletion. The sub-control type is fixed when the
 * object is built, and the change handler branches on it first and then on the changed property
 * name and the object that raised the change. The firing and the data item are handled by the base
 * grid assignment. Row height and the no-data flag are only stored here, for other code to set and
 * read.
 */
using System;
using TalraBex.Pagination;
using TalraBex.DataModel;
using UIState = TalraBex.DataModel.UIState;
using Objects = TalraBex.DataModel.Objects;
using TalraBex.Language;
using static TalraBex.Constants.Language;
using TalraBex.ConfigLibrary;
using TalraBex.Utils.Trace;

namespace TalraBex.Pagination
{
    /// <summary>
    /// Extends the grid assignment with a sub-control type, a row height and a no-data flag.
    /// </summary>
    public class ProjectStatusReportControlItemAssignment : GridControlItemAssignment
    {
        #region Attributes

        private bool mShowNoDataLabel;
        /// <summary>
        /// Set only by the constructor, since SubControlType has no setter, so the branching in
        /// DataItem_Changed stays the same for the life of the object.
        /// </summary>
        private eSubControlType mSubControlType;

        /// <summary>
        /// Stays 0 until RowHeight is set; nothing in this class computes it.
        /// </summary>
        private int mRowHeight;

        #endregion Attributes

        #region Constructors

        /// <summary>
        /// All arguments except the sub-control type go to the base constructor, which also gets
        /// the fixed values false and null.
        /// </summary>
        public ProjectStatusReportControlItemAssignment(IProjectDataObjectBaseRO xiDataItem,
                                                        UIState.eViewType xiViewType,
                                                        eSubControlType xiSubControlType,
                                                        UIState.ControlState xiControlState,
                                                        int xiPageNumber,
                                                        EventHandler xiDimensionsChangedHandler,
                                                        ControlItemAssignment.RepaginationRequired xiRepaginationRequiredHandler,
                                                        ControlItemAssignment.ControlRefreshRequired xiControlRefreshRequiredHandler,
                                                        ControlItemAssignment.RepaginationRequired xiControlDeletedHandler,
                                                        int xiHeight,
                                                        int xiGridHeaderHeight,
                                                        float xiRowHeightRatio)
            : base(xiDataItem,
                   xiViewType,
                   xiControlState,
                   xiPageNumber,
                   false,
                   xiDimensionsChangedHandler,
                   xiRepaginationRequiredHandler,
                   xiControlRefreshRequiredHandler,
                   xiControlDeletedHandler,
                   null,
                   xiHeight,
                   xiGridHeaderHeight,
                   xiRowHeightRatio)
        {
            Trace.Write(eTraceLevel.ENTRY, "Entry: ProjectStatusReportControlItemAssignment.()");

            mSubControlType = xiSubControlType;

            Trace.Write(eTraceLevel.EXIT, "Exit : ProjectStatusReportControlItemAssignment.()");
        }

        #endregion Constructors

        #region Utilities

        /// <summary>
        /// Only one request is chosen per branch, except that a bullet's Text change can fire
        /// repagination from both checks in the default branch.
        /// </summary>
        protected override void DataItem_Changed(object sender, DataObjectUpdatedEventArgs e)
        {
            Trace.Write(eTraceLevel.ENTRY, "Entry: ProjectStatusReportControlItemAssignment.Changed()");

            // Only a change to Comments or DueDate asks for repagination here, because those can
            // change a milestone row's size; any other property, for example a status field, only
            // asks for a refresh.
            if (SubControlType == eSubControlType.FutureMilestones ||
                SubControlType == eSubControlType.CurrentMilestones)
            {
                if (e.PropertyName == "Comments" ||
                    e.PropertyName == "DueDate")
                {
                    FireRepaginationRequired(e);
                }
                else
                {
                    FireControlRefreshRequired(e);
                }
            }
            else if (SubControlType == eSubControlType.ActivityGroup)
            {
                // Any property change on an activity group triggers repagination, whatever the
                // property or the source object.
                FireRepaginationRequired(e);
            }
            else
            {
                // For the remaining types, a bullet's Text change repaginates here only while the
                // global find-replace flag is set.
                if (e.PropertyName == "Text" &&
                    e.OriginatingObject is Objects.Bullet &&
                    Interface.Instance.FindReplaceFlag)
                {
                    FireRepaginationRequired(e);
                }

                // Changes raised by objects other than bullets fire nothing for these types.
                if (e.OriginatingObject is Objects.Bullet)
                {
                    Trace.Write(eTraceLevel.ENTRY, "Entry: PageHeaderControlItemAssignment.Changed()");

                    // A bullet whose ParentInternal becomes null has been detached, so the control
                    // is reported as deleted; any other bullet change repaginates.
                    if (e.PropertyName == "ParentInternal" && e.NewValue == null)
                    {
                        FireControlDeleted(e);
                    }
                    else
                    {
                        FireRepaginationRequired(e);
                    }

                    Trace.Write(eTraceLevel.EXIT, "Exit : PageHeaderControlItemAssignment.Changed()");
                }
            }
            
            Trace.Write(eTraceLevel.EXIT, "Exit : ProjectStatusReportControlItemAssignment.Changed()");
        }

        #endregion Utilities

        #region Public

        /// <summary>
        /// A plain stored value with no checks, so negative or zero heights are kept as given.
        /// </summary>
        public int RowHeight
        {
            get
            {
                return mRowHeight;
            }
            set
            {
                mRowHeight = value;
            }
        }

        /// <summary>
        /// False by default.
        /// </summary>
        public bool ShowNoDataLabel
        {
            set
            {
                mShowNoDataLabel = value;
            }
            get
            {
                return mShowNoDataLabel;
            }
        }

        /// <summary>
        /// Read-only, so the sub-control type cannot change after construction.
        /// </summary>
        public eSubControlType SubControlType
        {
            get
            {
                return mSubControlType;
            }
        }

        /// <summary>
        /// Selects the branch in DataItem_Changed; SummaryBullet, IssueBullet, Milestones and None
        /// all fall through to the bullet handling.
        /// </summary>
        public enum eSubControlType
        {
            ActivityGroup,
            CurrentMilestones,
            FutureMilestones,
            SummaryBullet,
            IssueBullet,
            Milestones,
            None
        }

        #endregion Public
    }
}
