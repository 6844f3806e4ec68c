namespace TalraBex.ControlLib.Timeline.Data.DataSetHelpers
{
    using ILOG.Views.Gantt.Data;

    using TalraBex.ControlLib.TimelineDetails;
    using TalraBex.DataModel.Objects;
    using TalraBex.Pagination;
    using TalraBex.Utils.Trace;

    /// <summary>
    /// Class responsible for creating timeline rows specific to interlaced activity groups with 
    /// text based timeline items.
    /// Verbose layer that uses the base dataset helper class methods to return recordsets.
    /// </summary>
    public class InterlacedTextDataSetHelper : InterlacedDataSetHelperBase
    {
        /// <summary>
        /// The user has a choice what type of bullet will be shown on the timeline. This could
        /// be no bullets, a single coloured bullet or a double coloured bullet.
        /// </summary>
        private eBulletType mShowBulletType;

        /// <summary>
        /// The maximum number of rows of text to show in one interlaced timeline.
        /// </summary>
        private int mMaximumTextRows = 2;
      
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xiDataSet">The timeline data set</param>
        public InterlacedTextDataSetHelper(TimelineDataSet xiDataSet) : base(xiDataSet)
        {
            Trace.Write(eTraceLevel.DEBUG_1_2, "Entry: InterlacedTextDataSetHelper.InterlacedTextDataSetHelper()");

            Trace.Write(eTraceLevel.DEBUG_1_2, "Exit : InterlacedTextDataSetHelper.InterlacedTextDataSetHelper()");
        }

        #region Properties

        /// <summary>
        /// The user has a choice what type of bullet will be shown on the timeline. This could
        /// be no bullets, a single coloured bullet or a double coloured bullet.
        /// </summary>
        public eBulletType ShowBulletType
        {
            set { this.mShowBulletType = value; }
            get { return this.mShowBulletType; }
        }

        #endregion

        /// <summary>
        /// Verbose functionality to create the interlaced activity group rows and to create the 
        /// relevant activity group reservations in the recordset.
        /// </summary>
        /// <param name="xiCIA">The card item assignment</param>
        /// <param name="xiTimelineRow">The timeline row to nest inside</param>
        public override void CreateInterlacingRows(TimelineControlItemAssignment xiCIA, ILOGTimelineRow xiTimelineRow)
        {
            Trace.Write(eTraceLevel.DEBUG_1_2, "Entry: InterlacedTextDataSetHelper.CreateInterlacingRows");

            // Every row created below is tagged with the page number of the card item assignment.
            int PageNumber = xiCIA.PageNumber;

            if (xiCIA.InterlacedItemDetails != null)
            {
                // Go through each activity group details triple and create a timeline row containing the given activity group 
                // and add the activity group bullets to the timeline row
                foreach (InterlacedText AGtripple in xiCIA.InterlacedItemDetails)
                {
                    // Groups hidden on the timeline get no row and no bullets. A group can still
                    // have a row while its own item is hidden, and then only its bullets are left
                    // out.
                    if (!AGtripple.ActivityGroup.TimelineHidden)
                    {
                        // check to see if a row for this activity group exists
                        ILOGTimelineRow row = null;

                        // Rows are matched by SortOrder against the item's row index, so several
                        // items with the same Row share one child row and are not duplicated.
                        foreach (ILOGTimelineRow child in xiTimelineRow.ChildResources)
                        {
                            if (child.SortOrder == AGtripple.Row)
                            {
                                row = child;
                                break;
                            }
                        }

                        if (row == null)
                        {
                            // A new row is only created for indexes below mMaximumTextRows, which
                            // is 2, so only indexes 0 and 1 get rows. Items with a larger index
                            // are dropped, unless a row with that sort order already exists under
                            // the parent.
                            if (AGtripple.Row >= this.mMaximumTextRows)
                            {
                                continue;
                            }
                            else
                            {
                                // Text rows take their height from the TextRowHeightRatio of the
                                // assignment.
                                row = mDataSet.CreateTimelineRow(AGtripple.Row, xiTimelineRow, eILOGTimelineRowType.TextRow, xiCIA.TextRowHeightRatio, PageNumber);
                            }
                        }

                        // create activity group bullets 
                        if (!AGtripple.Hidden)
                        {
                            mDataSet.CreateActivityGroupBullets(row, AGtripple.ActivityGroup, mShowBulletType, AGtripple.StartDate, AGtripple.EndDate);
                        }
                    }
                }
            }

            Trace.Write(eTraceLevel.DEBUG_1_2, "Exit:  InterlacedTextDataSetHelper.CreateInterlacingRows");
        }

    }
}
