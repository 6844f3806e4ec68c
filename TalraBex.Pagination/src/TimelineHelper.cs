/*
 * Splits a project's timeline rows into pages and works out how tall each row may be on them.
 * Paginate reads the view mode from the control state and picks one of two paths. The standard
 * path gives all rows one common height and counts how many fit on each page. The interlaced path
 * first measures each row's stacked events or text. It then passes the rows to AssignRowsToPages,
 * which groups them into pages and picks a shared bar height. Every path subtracts the time scale,
 * label, legend and project process section from the height. Each writes the page count to
 * mViewHeight. Static helpers count rows of the current project that match a filter.
 */
namespace TalraBex.Pagination
{
	#region Using Directives

	using System;
	using System.Collections;
	using System.Text;
	using System.Windows.Forms;
	using TalraBex.Common;
	using TalraBex.Common.Exceptions;
	using TalraBex.ConfigLibrary;
    using TalraBex.DataModel;
    using TalraBex.DataModel.Collections.ReadOnly;
    using TalraBex.DataModel.Objects.ReadOnly;
    using TalraBex.DataModel.UIState;
    using TalraBex.DataModel.Objects;
    using TalraBex.DataModel.Filters;
    using TalraBex.DataModel.Collections;
    using TalraBex.ControlLib.TimelineDetails;
    using TalraBex.DataModel.Comparers;
    using TalraBex.Utils.Trace;
    using TalraBex.Language;
    using TalraBex.ControlLib.Timeline;
    using TalraBex.ResizeLib;
	using TalraBex.Common.MessageBox;

	#endregion // Using Directives

	/// <summary>
	/// Pagination helper for the timeline control. It uses the mControlState, mData, mView and
	/// mViewHeight members and the change handlers it inherits from HelperBase. Every pagination
	/// path casts mControlState to TimelineControlState and reads the rows from mData[0].
	/// </summary>
	public class TimelineHelper : HelperBase
	{
		/// <summary>
		/// Hands the control state and view to HelperBase. Apart from tracing, it does no work of
		/// its own.
		/// </summary>
		public TimelineHelper(ControlState xiControlState, eViewType xiView)
			: base(xiControlState, xiView)
		{
			Trace.Write(eTraceLevel.Medium, "[TimelineHelper.TimelineHelper()] Entering");
			Trace.Write(eTraceLevel.Medium, "[TimelineHelper.TimelineHelper()] Exiting");

		}

		override public FilterableCollection Paginate()
		{
			Trace.Write(eTraceLevel.Medium, "[TimelineHelper.Paginate()] Entering");
			FilterableCollection retval = new FilterableCollection();
			// A direct cast, so a control state of any other type raises InvalidCastException
			// before any pagination starts.
			TimelineControlState thisControlState = (TimelineControlState)mControlState;

			// mData should be a collection of TimelineRows
			if (mData == null || (mData[0] is ITimelineRowCollectionRO == false))
				throw new ControllerException(eExceptionSeverity.Error, "[TimelineHelper.Paginate()] Data is in wrong format.");

			// Masking keeps only the Interlaced and Standard bits, so other flags such as Ghosted
			// do not affect this choice. A value that matches neither case returns the empty
			// collection created above.
			eTimelineViewMode viewMode = thisControlState.TimelineMode & (eTimelineViewMode.Interlaced | eTimelineViewMode.Standard);
			switch (viewMode)
			{
				case eTimelineViewMode.Interlaced:
					{
						// Only the interlaced option bits and Budget are kept. Each combination
						// maps to a single content type, and any combination not listed here
						// returns an empty collection.
						switch (thisControlState.TimelineMode & (eTimelineViewMode.InterlacedOptions | eTimelineViewMode.Budget))
						{
							// The three event modes differ only in whether meeting rows, milestone
							// rows or both are added to each row's height.
							case eTimelineViewMode.Meetings:
								{
									retval = PaginateInterlacedEvents(true, false);
									break;
								}
							case eTimelineViewMode.Milestones:
								{
									retval = PaginateInterlacedEvents(false, true);
									break;
								}
							case eTimelineViewMode.MeetingsMilestones:
								{
									retval = PaginateInterlacedEvents(true, true);
									break;
								}
							// The text modes all go through PaginateInterlacedText and differ only
							// in the bullet type passed for that mode.
							case eTimelineViewMode.Outputs:
								{
									retval = PaginateInterlacedText(eBulletType.BlueBullet);
									break;
								}
							case eTimelineViewMode.SuccessMetrics:
								{
									retval = PaginateInterlacedText(eBulletType.NextYellowThenBlue);
									break;
								}
							case eTimelineViewMode.Deliverables:
								{
									retval = PaginateInterlacedText(eBulletType.BlueShortBullets);
									break;
								}
							case eTimelineViewMode.KeyIssues:
								{
									retval = PaginateInterlacedText(eBulletType.BlueLongBullets);
									break;
								}
							case eTimelineViewMode.Budget:
								{
									retval = PaginateInterlacedText(eBulletType.YellowBullet);
									break;
								}
						}

						break;
					}
				// Standard mode ignores the interlaced option bits and gives every activity row
				// one common height.
				case eTimelineViewMode.Standard:
					{
						retval = PaginateStandard();
						break;
					}
			}

			Trace.Write(eTraceLevel.Medium, "[TimelineHelper.Paginate()] Exiting");
			return retval;
		}

        /// <summary>
        /// Calculates how many AG rows can fit on a page.
        /// </summary>
        /// <param name="xiPageHeightRatio">The height ratio of the page.</param>
        /// <param name="xiAGRowHeightRatio">The height ratio of an AG Row.</param>
        /// <param name="xiGutterRowHeightRatio">The height ratio of the gutter row.</param>
        /// <returns>An int representing number of AG Rows.</returns>
        protected int NumberOfRowsOnPage(float xiPageHeightRatio, float xiAGRowHeightRatio, float xiGutterRowHeightRatio)
        {
            Trace.Write(eTraceLevel.Medium, "[TimelineHelper.NumberOfRowsOnPage()] Entering");
            Trace.Write(eTraceLevel.Medium, "[TimelineHelper.NumberOfRowsOnPage()] Exiting");
            // Solves n*h*(1+g) + h*g <= P for the largest whole n, where h is the row height and g
            // is the gutter as a fraction of it. Each row brings one gutter, plus one extra gutter
            // for the page. Example: P=0.8, h=0.1, g=0.1 gives floor((0.8-0.01)/0.11) =
            // floor(7.18) = 7.
            return (int)Math.Floor((xiPageHeightRatio - (xiAGRowHeightRatio*xiGutterRowHeightRatio))/(xiAGRowHeightRatio*(1+xiGutterRowHeightRatio)));
        }


        /// <summary>
        /// Calculates how tall an AG row should be in order to fill a page.
        /// </summary>
        /// <param name="xiPageHeightRatio">The height ratio of the page.</param>
        /// <param name="xiGutterHeightRatio">The height ratio of the gutters.</param>
        /// <param name="xiNoOfRows">The number of rows that should fit on a page.</param>
        /// <returns>A float representing the height ratio of the AG row.</returns>
        protected float CalculateAGRowHeight(float xiPageHeightRatio, float xiGutterHeightRatio, int xiNoOfRows)
        {
            Trace.Write(eTraceLevel.Medium, "TimelineHelper.CalculateAGRowHeight() - Entering");
            Trace.Write(eTraceLevel.Medium, "TimelineHelper.CalculateAGRowHeight() - Exiting");
            // Inverse of NumberOfRowsOnPage: it spreads P over n rows and n+1 gutters. Example:
            // P=0.8, g=0.1, n=7 gives 0.8/(7*1.1+0.1) = 0.8/7.8, about 0.1026. The result is below
            // the h that gave 7 rows above because of the floor there.
            return xiPageHeightRatio / (xiNoOfRows * (1 + xiGutterHeightRatio) + xiGutterHeightRatio);
        }


        /// <summary>
        /// This method is used to paginate the Timeline in its Standard view.
        /// </summary>
        /// <returns>FilterableCollection containing ControlItemAssignment objects.</returns>
        private FilterableCollection PaginateStandard()
        {
            Trace.Write(eTraceLevel.Medium, "[TimelineHelper.PaginateStandard()][BEGIN]");

            FilterableCollection retval = new FilterableCollection();
            // Uses an as-cast, so a wrong state type reaches the Critical ControllerException
            // rather than an InvalidCastException.
            TimelineControlState thisControlState = this.mControlState as TimelineControlState;
            if (thisControlState == null)
                throw new ControllerException(eExceptionSeverity.Critical, "[TimelineHelper.PaginateStandard()] Invalid control state.");

            eShowProjectProcess showPP = thisControlState.ShowProjectProcess;

            ITimelineRowCollectionRO ap = (ITimelineRowCollectionRO)mData[0];
            // In ghosted mode, gate rows take the place of activity-group rows; all other row
            // types are dropped below.
            eTimelineRowType rowType = eTimelineRowType.ActivityGroup;
            if ((thisControlState.TimelineMode & eTimelineViewMode.Ghosted) == eTimelineViewMode.Ghosted)
            {
                rowType = eTimelineRowType.GateRow;
            }

            //We have to sort the timeline rows by their sort order first - otherwise
            //the rows don't display in the correct order.
            ap = ap.Sort(new TalraBexCollectionComparer(eRelationship.OwnCollection,
                        (IComparer)new TimelineRowSortOrderComparer(), null));
            // Copies the rows in their sorted order, keeping the chosen row type and the
            // gatekeeper (project process) row. From here on, ap holds only these rows.
            TimelineRowCollection dataToUse = new TimelineRowCollection();
            foreach (TimelineRow thisRow in ap)
            {
                if (thisRow.Type == rowType || thisRow.Type == eTimelineRowType.GatekeeperRow)
                {
                    dataToUse.Add(thisRow);
                }
            }
            ap = dataToUse;

            // hRatio is the height left for rows on a page that has no project process section.
            // pageHeightRatio below is what a page with the section starts from.
            float hRatio = thisControlState.HeightRatio - TimeScaleSize();

            // The label and legend deductions are converted with the fixed slide height, so they
            // are skipped when that height is not positive, which keeps the division from being by
            // zero.
            if (ResizeManager.FixedSlideSize.Height > 0)
            {
                hRatio = hRatio - (HelperBase.LabelHeight / (float)ResizeManager.FixedSlideSize.Height);

                if (thisControlState.ShowTimelineLegend)
                {
                    hRatio = hRatio - (CustomSettings.Timeline.LegendRowHeight + thisControlState.LabelRowHeight);
                }
            }


            float pageHeightRatio = hRatio - thisControlState.LabelRowHeight;

            float mHeightRatio = thisControlState.MeetingRowHeight;
            float msHeightRatio = thisControlState.MilestoneRowHeight;
            bool suppressPPSection = false;

            // CalculateMaxEventHeights overwrites both heights, shrinking them until the section
            // fits. It calls CalculateProjectProcessSize whatever showPP is, so the rows need
            // exactly one gatekeeper row or a ControllerException is thrown.
            CalculateMaxEventHeights(thisControlState, ap, pageHeightRatio,
                                    out mHeightRatio, out msHeightRatio, out suppressPPSection);

            if (showPP != eShowProjectProcess.Hide)
            {
                // The section's height comes off the first page. Whether later pages also lose it
                // is decided further down.
                pageHeightRatio -= this.CalculateProjectProcessSize(ap, mHeightRatio, msHeightRatio);
            }

            // When the project process section leaves too little room for one minimum-height
            // activity row with gutters, it keeps the first page to itself and the rows start on the next page.
            if ((thisControlState.MinActivityGroupRowHeight *
                 (1 + (thisControlState.GutterRowHeight * 2))) > pageHeightRatio)
            {
                // Only the local copy changes. The user's setting in the control state stays as it
                // was, so this check is repeated on every pagination.
                showPP = eShowProjectProcess.FirstPageWithoutActivityRows;

                // The prompt appears only for the FirstPageOnly setting, and the flag on the
                // control state limits it to once for that state.
                if (thisControlState.ShowProjectProcess == eShowProjectProcess.FirstPageOnly &&
                    !thisControlState.ProjectProcessSuppressPromptShown)
                {
                    this.ShowProjectProcessDoesNotFitMessage();
                    thisControlState.ProjectProcessSuppressPromptShown = true;
                }
            }

            float pageHeightUsed = 0;
            // ap still holds the gatekeeper row, so one is subtracted to count activity rows.
            // Example: 10 rows including the gatekeeper give 9. With no activity rows the count is
            // 0 or less, the block below is skipped, and the row height stays 0.
            int countForTimeScale = ap.Count - 1;
            float minRowHeight = thisControlState.MinActivityGroupRowHeight;
            int activityGroupsOnFirstPage = 0;

            if (countForTimeScale > 0)
            {
                // The first page takes the configured number of rows, or all of them if there are
                // fewer.
                if (countForTimeScale < thisControlState.ActivityGroupRowsOnFirstPage)
                {
                    activityGroupsOnFirstPage = countForTimeScale;
                }
                else
                {
                    activityGroupsOnFirstPage = thisControlState.ActivityGroupRowsOnFirstPage;
                }

                // Rows are first stretched to fill the first page exactly.
                pageHeightUsed = this.CalculateAGRowHeight(pageHeightRatio, thisControlState.GutterRowHeight, activityGroupsOnFirstPage);

                // A row stretched below the minimum is clamped, and the count is recomputed at
                // that height. Example: page 0.6, gutter 0.1 and 8 rows give 0.6/8.9, about 0.067.
                // With a minimum of 0.08, the page fits floor((0.6-0.008)/0.088) = 6 rows.
                if (pageHeightUsed < minRowHeight)
                {
                    pageHeightUsed = minRowHeight;
                    activityGroupsOnFirstPage = NumberOfRowsOnPage(pageHeightRatio, pageHeightUsed, thisControlState.GutterRowHeight);
                }
            }

            // The control state keeps this height, and every standard row below is built with it.
            thisControlState.LastStandardActivityGroupRowHeight = pageHeightUsed;
            int numberOfPages = 0;
            int agsPerPageAfterFirstPage = 0;

            // This also covers an empty timeline: a count of 0 is matched by 0 rows on the first
            // page.
            if (activityGroupsOnFirstPage >= countForTimeScale)
            {
                numberOfPages = 1;
            }
            else
            {
                // Later pages keep the reduced height when the section is shown on every page.
                // Otherwise they get the full height.
                if (showPP == eShowProjectProcess.AllPages)
                {
                    agsPerPageAfterFirstPage = NumberOfRowsOnPage(pageHeightRatio, pageHeightUsed, thisControlState.GutterRowHeight);
                }
                else
                {
                    agsPerPageAfterFirstPage = NumberOfRowsOnPage(hRatio, pageHeightUsed, thisControlState.GutterRowHeight);
                }
                // With no room for even one row on later pages, the rows could never be placed, so
                // pagination stops with a Critical error.
                if (agsPerPageAfterFirstPage == 0)
                {
                    throw new PaginationException(eExceptionSeverity.Critical, "[TimelineHelper.PaginateStandard] NumberOfAGsPerPageAfterFirstPage is 0");
                }

                // The pages after the first are rounded up, and one is added for the first page.
                // Example: ap.Count 20, 6 on the first page and 7 per page give ceil(14/7) + 1 =
                // 3.
                numberOfPages = (int)Math.Ceiling((float)(ap.Count - activityGroupsOnFirstPage) / (float)agsPerPageAfterFirstPage);
                numberOfPages++;
            }

            // The page counter starts at page 1 unless the project process section has the first
            // page to itself.
            int assignedPage = 1;
            // With the section on a page of its own, the rows start at page 2.
            if (showPP == eShowProjectProcess.FirstPageWithoutActivityRows)
            {
                assignedPage = 2;
            }

            int assignedRowsOnCurrentPage = 0;

            foreach (ITimelineRowRO aGRow in ap)
            {
                // The gatekeeper row goes to the front of the result with page 0 and the project
                // process flag set, so it is kept apart from the numbered pages.
                if (aGRow.Type == eTimelineRowType.GatekeeperRow)
                {
                    retval.Insert(0, new TimelineControlItemAssignment(aGRow, mView, mControlState,
                        0, true, pageHeightUsed, mHeightRatio, msHeightRatio,
                        0, DimensionsChangedHandler,
                        RepaginationRequiredHandler,
                        ControlRefreshRequiredHandler,
                        RepaginationRequiredHandler,
                        showPP));
                }
                else
                {
                    // The per-page quota is reloaded when a page starts. If the quota is 0, as in
                    // the single-page case, the counter goes below zero and never reaches zero
                    // again, so every remaining row stays on that page.
                    if (assignedRowsOnCurrentPage == 0)
                    {
                        if (assignedPage == 1)
                        {
                            assignedRowsOnCurrentPage = activityGroupsOnFirstPage;
                        }
                        else
                        {
                            assignedRowsOnCurrentPage = agsPerPageAfterFirstPage;
                        }
                    }

                    retval.Add(new TimelineControlItemAssignment(aGRow, mView, mControlState,
                            assignedPage, false, pageHeightUsed, mHeightRatio, msHeightRatio,
                            0, DimensionsChangedHandler,
                            RepaginationRequiredHandler,
                            ControlRefreshRequiredHandler,
                            RepaginationRequiredHandler,
                            showPP));

                    // Filling the quota moves the counter to the next page before the next row
                    // arrives.
                    assignedRowsOnCurrentPage--;
                    if (assignedRowsOnCurrentPage == 0)
                    {
                        assignedPage++;
                    }
                }
            }

            // A counter at zero means the last row filled its page and the page number already
            // moved one past it. Example: 6 rows with a quota of 6 leave assignedPage at 2, so
            // mViewHeight is 1.
            if (assignedRowsOnCurrentPage == 0)
            {
                mViewHeight = assignedPage - 1;
            }
            else
            {
                mViewHeight = assignedPage;
            }

            Trace.Write(eTraceLevel.Medium, "[TimelineHelper.PaginateStandard()][END]");

            return retval;
        }


        /// <summary>
        /// Shows ghoseted message, if the PP section doesn't before on the page.
        /// </summary>
        protected void ShowProjectProcessDoesNotFitMessage()
        {
            Trace.Write(eTraceLevel.Medium, "TimelineHelper.ShowProjectProcessDoesNotFitMessage() - Entering");
            // Both texts are looked up in StringCache by key, so the prompt shows in the current
            // language.
            string msg = StringCache.Instance.GetString("ProjectProcessSection");
            string caption = StringCache.Instance.GetString("TalraBexMessage");
            // A single OK button that is also the default. The last argument is the key string
            // given to SuppressibleMessageBox for this prompt.
            SuppressibleMessageBox suppressPrompt = new SuppressibleMessageBox(caption, msg, MessageBoxButtons.OK, new DialogResult[] { DialogResult.OK }, DialogResult.OK, "ProjectProcessDoesNotFit");
            suppressPrompt.Show();
            Trace.Write(eTraceLevel.Medium, "TimelineHelper.ShowProjectProcessDoesNotFitMessage() - Exiting");
        }


        /// <summary>
        /// Paginate with Meetings and Milestones overlapping the AG rows.
        /// </summary>
        /// <param name="xiShowMeetings">Show Meetings?</param>
        /// <param name="xiShowMilestones">Show Milestones?</param>
        /// <returns>FilterableCollection containing ControlItemAssignment objects.</returns>
        protected FilterableCollection PaginateInterlacedEvents(bool xiShowMeetings, bool xiShowMilestones)
        {
            Trace.Write(eTraceLevel.Medium, "[TimelineHelper.PaginateInterlacedEvents()][BEGIN]");

            FilterableCollection retval = new FilterableCollection();

            TimelineControlState thisControlState = this.mControlState as TimelineControlState;
            if (thisControlState == null)
                throw new ControllerException(eExceptionSeverity.Critical, "[TimelineHelper.PaginateInterlacedEvents()] Invalid control state.");

            // mData should be a collection of TimelineRows
            ITimelineRowCollectionRO dataToUse = (ITimelineRowCollectionRO)mData[0];

            // We have to sort the timeline rows by their sort order first - otherwise
            // the rows don't display in the correct order
            dataToUse = dataToUse.Sort(new TalraBexCollectionComparer(eRelationship.OwnCollection,
                        (IComparer)new TimelineRowSortOrderComparer(), null));

            // These are the same height deductions as in PaginateStandard. hRatio is the full
            // page, and pageHeightRatio is the page left after the label row and, below, the
            // project process section.
            float hRatio = thisControlState.HeightRatio - TimeScaleSize();

            if (ResizeManager.FixedSlideSize.Height > 0)
            {
                hRatio = hRatio - (HelperBase.LabelHeight / (float)ResizeManager.FixedSlideSize.Height);

                if (thisControlState.ShowTimelineLegend)
                {
                    hRatio = hRatio - (CustomSettings.Timeline.LegendRowHeight + thisControlState.LabelRowHeight);
                }
            }

            float pageHeightRatio = hRatio - thisControlState.LabelRowHeight;

            float meetingRowHeight = thisControlState.MeetingRowHeight;
            float milestoneRowHeight = thisControlState.MilestoneRowHeight;
            bool suppressPPSection = false;

            CalculateMaxEventHeights(thisControlState, dataToUse, pageHeightRatio,
                                    out meetingRowHeight, out milestoneRowHeight, out suppressPPSection);

            if (thisControlState.ShowProjectProcess != eShowProjectProcess.Hide)
            {
                pageHeightRatio -= this.CalculateProjectProcessSize(dataToUse, meetingRowHeight, milestoneRowHeight);
            }

            float rowHeight = 0;
            // The same event duration is used for every EventOverlaps call, so all rows are
            // measured on one time scale.
            float timeScale = TimelineViewState.CalculateEventDuration(thisControlState);

            ArrayList interlacedRows = new ArrayList();
            ITimelineRowRO ppRow = null;
            // The gatekeeper row is held aside and handed to AssignRowsToPages, which places it on
            // page 0. If several are present, only the last one is kept.
            foreach (ITimelineRowRO aGRow in dataToUse)
            {
                if (aGRow.Type == eTimelineRowType.GatekeeperRow)
                {
                    ppRow = aGRow;
                    continue;
                }

                rowHeight = 0;

                if (xiShowMeetings)
                {
                    // The number EventOverlaps returns is used as the number of stacked meeting
                    // lines this row needs.
                    int meetingRows = aGRow.Meetings.EventOverlaps(timeScale, thisControlState.StartDate,
                        thisControlState.EndDate, (((int)thisControlState.TimelineMode & (int)eTimelineViewMode.Ghosted) != 0),
                        thisControlState.ShowBaselineEventText, thisControlState.ControlType);

                    // The stack is capped at the configured maximum. A capped stack adds 5 divided
                    // by the slide height to the row. Example: 3 lines with a maximum of 2, line
                    // height 0.03 and slide height 500 give 0.01 + 0.06 = 0.07.
                    if (meetingRows > thisControlState.MaximumInterlacedMeetingRows)
                    {
                        meetingRows = thisControlState.MaximumInterlacedMeetingRows;
                        if (ResizeManager.SlideSize.Height > 0)
                        {
                            rowHeight += 5.0f / (float)ResizeManager.SlideSize.Height;
                        }
                    }

                    rowHeight += meetingRows * meetingRowHeight;
                }

                if (xiShowMilestones)
                {
                    int milestoneRows = aGRow.Milestones.EventOverlaps(timeScale, thisControlState.StartDate,
                        thisControlState.EndDate, (((int)thisControlState.TimelineMode & (int)eTimelineViewMode.Ghosted) != 0),
                        thisControlState.ShowBaselineEventText, thisControlState.ControlType);

                    if (milestoneRows > thisControlState.MaximumInterlacedMilestoneRows)
                    {
                        milestoneRows = thisControlState.MaximumInterlacedMilestoneRows;
                        if (ResizeManager.SlideSize.Height > 0)
                        {
                            rowHeight += 5.0f / (float)ResizeManager.SlideSize.Height;
                        }
                    }

                    rowHeight += milestoneRows * milestoneRowHeight;
                }

                // RowHeight holds only the event stack. The activity bar itself is sized later by
                // AssignRowsToPages, and the text height is 0 in this mode.
                interlacedRows.Add(new InterlacedRow(aGRow, rowHeight, meetingRowHeight, milestoneRowHeight, 0f));
            }

            // Pages that show the project process section get pageHeightRatio, and pages without
            // it get hRatio.
            retval = AssignRowsToPages(ppRow, interlacedRows, pageHeightRatio, hRatio, thisControlState.LabelRowHeight);

            // mViewHeight becomes the highest page number assigned. The gatekeeper row's page 0
            // never raises it, and this overwrites the value AssignRowsToPages stored.
            int lastPage = 1;
            foreach (ControlItemAssignment assignment in retval)
            {
                if (assignment.PageNumber > lastPage)
                {
                    lastPage = assignment.PageNumber;
                }
            }

            mViewHeight = lastPage;

            Trace.Write(eTraceLevel.Medium, "[TimelineHelper.PaginateInterlacedEvents()][END]");

            return retval;
        }


        /// <summary>
        /// Handles assigning out whether a row will be on a page by itself or 
        /// should be clubbed along with other rows.
        /// </summary>
        /// <param name="xiPPRow">The project process row.</param>
        /// <param name="xiActivityGroupRows">ArrayList containing InterlacedRow objects.</param>
        /// <param name="xiPPPageHeightRatio">The height ratio available on a page showing the project process section.</param>
        /// <param name="xiPageHeightRatio">The height ratio available on a page without the project process section.</param>
        /// <param name="xiLabelRowHeight">The height of a label row.</param>
        /// <returns>FilterableCollection containing ControlItemAssignment objects.</returns>
        private FilterableCollection AssignRowsToPages(ITimelineRowRO xiPPRow, ArrayList xiActivityGroupRows, 
                                                float xiPPPageHeightRatio, float xiPageHeightRatio,
                                                float xiLabelRowHeight)
        {
            Trace.Write(eTraceLevel.Medium, "[TimelineHelper.AssignRowsToPages()][BEGIN]");

            FilterableCollection retval = new FilterableCollection();

            // Both tables map a page number to the last InterlacedRow on that page. nextPage is
            // filled during a pass, and assignedPages holds the layout that is finally used.
            Hashtable assignedPages = new Hashtable();
            Hashtable nextPage = new Hashtable();

            TimelineControlState thisControlState = this.mControlState as TimelineControlState;
            // maxRowHeight is the shared bar height. It starts at 1.0 and only ever goes down, to
            // the smallest bar height any page can give.
            float maxRowHeight = 1.0f;
            float minRowHeight = thisControlState.MinActivityGroupRowHeightInterlaced;
            // agsOnPage starts as the row count and is later replaced by a page count.
            // assignedAGRow counts the pages opened in the current pass.
            int agsOnPage = xiActivityGroupRows.Count;
            int assignedAGRow = 1;
            int assignedPage = 1;
            int barTotal = 0;
            bool doTest = false;
            eShowProjectProcess ppVal = thisControlState.ShowProjectProcess;

            float pageHeight;
            // The first page loses the section's height unless the section is hidden.
            if (ppVal == eShowProjectProcess.Hide)
            {
                pageHeight = xiPageHeightRatio;
            }
            else
            {
                pageHeight = xiPPPageHeightRatio;
            }

            bool hasPP = true;
            // If a row plus one minimum activity row cannot fit beside the project process
            // section, the section moves: it is dropped when the first row fails, or kept to the
            // first page when a later row fails, so that the later pages get the full height.
            if (ppVal == eShowProjectProcess.FirstPageOnly || 
                ppVal == eShowProjectProcess.AllPages)
            {
                for (int i = 0; i < xiActivityGroupRows.Count; i++)
                {
                    InterlacedRow ar = (InterlacedRow)xiActivityGroupRows[i];
                    // The row's stack plus one minimum bar with a gutter on each side. Example:
                    // stack 0.5, minimum 0.05 and gutter 0.1 give 0.5 + 0.05*1.2 = 0.56. That does
                    // not fit in 0.5.
                    float checkHeight = ar.RowHeight + (thisControlState.MinActivityGroupRowHeightInterlaced *
                                    (1 + (thisControlState.GutterRowHeight * 2)));
                    if (checkHeight > xiPPPageHeightRatio)
                    {
                        if (thisControlState.ProjectProcessSuppressPromptShown == false &&
                            thisControlState.ShowProjectProcess == eShowProjectProcess.FirstPageOnly)
                        {
                            this.ShowProjectProcessDoesNotFitMessage();
                            thisControlState.ProjectProcessSuppressPromptShown = true;
                        }

                        // If the first row fails, page 1 holds only the section, and hasPP records
                        // that its label has not been paid for on a row page. A later failure
                        // keeps the section off every page after the first.
                        if (i == 0)
                        {
                            ppVal = eShowProjectProcess.FirstPageWithoutActivityRows;
                            hasPP = false;
                        }
                        else
                        {
                            ppVal = eShowProjectProcess.FirstPageOnly;
                        }

                        break;
                    }
                }
            }

            // A pass lays the rows out greedily against minRowHeight, and the loop repeats while
            // the pass used no more pages than the previous limit and the bar is still above the
            // minimum.
            while (assignedAGRow <= agsOnPage && maxRowHeight > minRowHeight)
            {
                foreach (InterlacedRow ar in xiActivityGroupRows)
                {
                    doTest = true;
                    float thisHeight = ar.RowHeight;
                    // A row is added to the current page only if, after its stack is removed, the
                    // rows on the page can still get a bar taller than the minimum. barTotal
                    // counts those rows and is put back when the test fails.
                    if (pageHeight > thisHeight)
                    {
                        barTotal++;
                        float testHeight = CalculateAGRowHeight((pageHeight - thisHeight),
                                                            thisControlState.GutterRowHeight, barTotal);
                        if (testHeight > minRowHeight)
                        {
                            // This row becomes the last one on the current page. The entry is
                            // overwritten as more rows join.
                            if (nextPage.ContainsKey(assignedPage))
                                nextPage[assignedPage] = ar;
                            else
                                nextPage.Add(assignedPage, ar);
                            pageHeight -= thisHeight;
                            doTest = false;
                        }
                        else
                            barTotal--;
                    }

                    // The row does not fit, so the bar height for the page just closed is measured
                    // from the height it has left. Then the row opens a new page.
                    if (doTest)
                    {
                        float calc = CalculateAGRowHeight(pageHeight,
                                                            thisControlState.GutterRowHeight, barTotal);
                        if (calc < maxRowHeight) maxRowHeight = calc;

                        // The new page starts with this row already counted. Its height is the
                        // full page, or the reduced page when the section appears on all pages,
                        // minus the row's stack.
                        barTotal = 1;
                        assignedAGRow++;
                        assignedPage++;

                        nextPage.Add(assignedPage, ar);
                        if (ppVal == eShowProjectProcess.AllPages)
                            pageHeight = xiPPPageHeightRatio - thisHeight;
                        else if (ppVal != eShowProjectProcess.AllPages)
                            pageHeight = xiPageHeightRatio - thisHeight;

                        // Under FirstPageWithoutActivityRows, the first page that takes rows also
                        // pays for a label row, once.
                        if (ppVal == eShowProjectProcess.FirstPageWithoutActivityRows && hasPP == false)
                        {
                            pageHeight -= xiLabelRowHeight;
                            hasPP = true;
                        }
                    }
                    else if ((object)ar == xiActivityGroupRows[xiActivityGroupRows.Count - 1])
                    {
                        float calc = CalculateAGRowHeight(pageHeight,
                                                            thisControlState.GutterRowHeight, barTotal);
                        if (calc < maxRowHeight) maxRowHeight = calc;
                    }

                    // Opening more pages than there are rows ends the pass early. Those pages have
                    // not been copied to assignedPages yet.
                    if (assignedAGRow > xiActivityGroupRows.Count)
                        break;
                }

                // Prepares the next pass. The page count of this pass becomes the limit, this
                // layout is saved, and the counters are reset.
                if (assignedAGRow <= agsOnPage && maxRowHeight > minRowHeight)
                {
                    pageHeight = xiPPPageHeightRatio;
                    agsOnPage = assignedAGRow;
                    assignedAGRow = 1;
                    assignedPage = 1;
                    barTotal = 0;
                    if (ppVal == eShowProjectProcess.FirstPageWithoutActivityRows)
                        hasPP = false;
                    assignedPages = (Hashtable)nextPage.Clone();
                    nextPage.Clear();

                    // The minimum rises to the bar height reached. Because the two become equal,
                    // the while condition fails on its next check, and the saved layout is the one
                    // used.
                    if (minRowHeight < maxRowHeight)
                    {
                        minRowHeight = maxRowHeight;
                        if (agsOnPage <= 1)
                            break;
                    }
                }
            }

            // If no layout was saved, for example after the early break above, the last pass's
            // layout is used instead.
            if (assignedPages.Count == 0)
                assignedPages = (Hashtable)nextPage.Clone();

            assignedPage = 1;
            InterlacedRow lastRow = null;
            foreach (InterlacedRow ar in xiActivityGroupRows)
            {
                lastRow = ar;
                // A page with no entry is skipped. This covers page 1 when the project process
                // section has it to itself, so rows start on page 2.
                if (assignedPages[assignedPage] == null)
                {
                    assignedPage++;
                }

                // Every row gets the same bar height, maxRowHeight, and keeps its own meeting,
                // milestone and text heights.
                TimelineControlItemAssignment newAssignment = new TimelineControlItemAssignment(ar.Row, mView, mControlState, 
                    assignedPage, false, maxRowHeight, ar.MeetingRowHeight, ar.MilestoneRowHeight, ar.TextRowHeight, 
                    DimensionsChangedHandler, RepaginationRequiredHandler, 
                    ControlRefreshRequiredHandler, RepaginationRequiredHandler, 
                    ppVal);
                // In text mode, the positioned text boxes go with the assignment, so the control
                // can draw them where this pass placed them.
                if (ar.RowDetails != null)
                    newAssignment.InterlacedItemDetails = ar.RowDetails;

                retval.Add(newAssignment);

                // Moves on after the row that closes its page. Example: the entries {1: B, 2: D}
                // with rows A to D put A and B on page 1 and C and D on page 2, which leaves
                // assignedPage at 3.
                if ((object)ar == assignedPages[assignedPage])
                {
                    assignedPage++;
                }
            }

            // The gatekeeper row is added only when at least one activity row exists, and it
            // borrows the last row's heights.
            if (xiPPRow != null && lastRow != null)
            {
                retval.Add(new TimelineControlItemAssignment(xiPPRow, mView, mControlState,
                    0, true, maxRowHeight, lastRow.MeetingRowHeight, lastRow.MilestoneRowHeight, lastRow.TextRowHeight,
                    DimensionsChangedHandler, RepaginationRequiredHandler,
                    ControlRefreshRequiredHandler, RepaginationRequiredHandler,
                    ppVal));
            }

             // assignedPage is one past the last page that was filled, so one is subtracted.
             mViewHeight = assignedPage - 1;

            Trace.Write(eTraceLevel.Medium, "[TimelineHelper.AssignRowsToPages()][END]");
            return retval;
        }

        /// <summary>
        /// This will handle the pagination of text.
        /// </summary>
        /// <param name="xiTextType">Type of Bullet that is to be used for showing text.</param>
        /// <returns>A filterable collection containing AssignedPage objects.</returns>
        protected FilterableCollection PaginateInterlacedText(eBulletType xiTextType)
        {
            Trace.Write(eTraceLevel.Medium, "[TimelineHelper.PaginateInterlacedText()][BEGIN]");

            FilterableCollection retval = new FilterableCollection();

            TimelineControlState thisControlState = this.mControlState as TimelineControlState;
            if (thisControlState == null)
                throw new ControllerException(eExceptionSeverity.Critical, "[TimelineHelper.PaginateInterlacedText()] Invalid control state.");

            // mData should be a collection of TimelineRows
            ITimelineRowCollectionRO dataToUse = (ITimelineRowCollectionRO)mData[0];

            // We have to sort the timeline rows by their sort order first - otherwise
            // the rows don't display in the correct order
            dataToUse = dataToUse.Sort(new TalraBexCollectionComparer(eRelationship.OwnCollection,
                        (IComparer)new TimelineRowSortOrderComparer(), null));

            float hRatio = thisControlState.HeightRatio - TimeScaleSize(); 

            if (ResizeManager.FixedSlideSize.Height > 0)
            {
                hRatio = hRatio - (HelperBase.LabelHeight / (float)ResizeManager.FixedSlideSize.Height);

                if (thisControlState.ShowTimelineLegend)
                {
                    hRatio = hRatio - (CustomSettings.Timeline.LegendRowHeight + thisControlState.LabelRowHeight);
                }
            }

            //Determine the maximum space that is taken up by an
            //Meeting or Milestone.
            //Determine the amount of space taken up by the PP section.
            float pageHeightRatio = hRatio - thisControlState.LabelRowHeight;

            float meetingRowHeight = thisControlState.MeetingRowHeight;
            float milestoneRowHeight = thisControlState.MilestoneRowHeight;
            float bulletRowHeight = thisControlState.BulletRowHeight;
            bool suppressPPSection = false;

            CalculateMaxEventHeights(thisControlState, dataToUse, pageHeightRatio,
                                    out meetingRowHeight, out milestoneRowHeight, out suppressPPSection);
            // Shrinks the bullet line height so two text lines and one minimum bar fit on a page.
            CalculateInterlacedTextHeight(thisControlState, pageHeightRatio, out bulletRowHeight);

            if (thisControlState.ShowProjectProcess != eShowProjectProcess.Hide)
            {
                pageHeightRatio -= this.CalculateProjectProcessSize(dataToUse, meetingRowHeight, milestoneRowHeight);
            }

            // timeScale is the fraction of the timeline width taken by one day. Example: a
            // duration of 200 gives 0.005, so a 10-day box is 0.05 wide.
            float timeScale = 1f / (float)thisControlState.TimelineDuration;


            ArrayList tempData = new ArrayList();
            ITimelineRowRO ppRow = null;
            foreach (ITimelineRowRO aGRow in dataToUse)
            {
                if (aGRow.Type == eTimelineRowType.GatekeeperRow)
                {
                    ppRow = aGRow;
                    continue;
                }
                // shouldHide becomes true if any box in the row is narrower than the minimum. Such
                // a row goes through the two-line layout below.
                bool shouldHide = false;
                ArrayList activityBoxes = new ArrayList();
                float tallestTextHeight = 0;
                float minBoxWidth = CustomSettings.Timeline.MinBulletWidth;

                //This foreach loop will:
                //Hide item if it doesn't show up
                //Mark item as hidden if the box width is too small
                //Determine the width and height (including it's text + bullet) of each box.
                foreach (IActivityGroupRO ag in aGRow.ActivityGroups)
                {
                    // Show all or only portions of text
                    if (ag.EndDate <= thisControlState.StartDate ||
                        ag.StartDate >= thisControlState.EndDate)
                    {
                        // Activity groups that lie wholly outside the visible range get no box.
                        continue;
                    }

                    // Dates are clipped to the visible range before the width is measured, so only
                    // the visible part counts.
                    DateTime endDate = (ag.EndDate > thisControlState.EndDate) ?
                                        thisControlState.EndDate : ag.EndDate;
                    DateTime startDate = (ag.StartDate < thisControlState.StartDate) ?
                                        thisControlState.StartDate : ag.StartDate;

                    TimeSpan tSpan = endDate.Subtract(startDate);
                    int tsDays = tSpan.Days;

                    float displayRatio = tsDays * timeScale;

                    bool isSmall = false;
                    // A box narrower than the minimum is widened to it and marked small, and the
                    // whole row then needs the overlap layout.
                    if (displayRatio < minBoxWidth)
                    {
                        displayRatio = minBoxWidth;
                        shouldHide = true;
                        isSmall = true;
                    }

                    // Each box is one bullet line high. tallestTextHeight stays 0 for a row with
                    // no visible groups.
                    float activityHeight = bulletRowHeight;
                    if (activityHeight > tallestTextHeight)
                        tallestTextHeight = activityHeight;

                    activityBoxes.Add(new InterlacedText(ag, displayRatio, activityHeight, isSmall, startDate, endDate, 0));
                }

                // Without narrow boxes the text fits on one line, so the row grows by one line and
                // every box stays visible.
                if (!shouldHide)
                {
                    InterlacedRow iRow = new InterlacedRow(aGRow, tallestTextHeight, meetingRowHeight,
                                                        milestoneRowHeight, bulletRowHeight);
                    iRow.RowDetails = activityBoxes;
                    tempData.Add(iRow);
                    foreach (InterlacedText acBox in activityBoxes)
                    {
                        acBox.Hidden = false;
                    }
                    continue;
                }

                //Need to determine if the boxes will fit on a row or need to be overlayed.
                //Set the height of the row to 0 since we don't know where it's going to end up
                float textAddedHeight = 0;

                //Sort the box collection.
                activityBoxes.Sort();


                // Two text lines are available. Each line is a table keyed by day that marks which
                // days are taken, and newBoxHeightsArray keeps the tallest text on each line.
                ArrayList boxRows = new ArrayList();
                float[] newBoxHeightsArray;
                newBoxHeightsArray = new float[2];
                newBoxHeightsArray.Initialize();

                for (int i = 0; i < newBoxHeightsArray.Length; i++)
                {
                    boxRows.Add(new Hashtable());
                }
                Hashtable rowToUse = (Hashtable)boxRows[0];

                //This while loop will make sure all rows are on the same line or will overlap
                //if need be.
                foreach (InterlacedText iT in activityBoxes)
                {
                    iT.Hidden = true;
                    // Boxes flagged HasTooLargeBox need a width in days based on their text.
                    // Example: a text width of 0.03 at a timeScale of 0.005 needs 6 days. Each
                    // line is tried in turn, and a box that fits on no line stays hidden.
                    if (iT.HasTooLargeBox)
                    {
                        long daysInBox = (long)Math.Ceiling(iT.AGTextWidthRatio / timeScale);
                        int rowToPutIn = 0;
                        DateTime startDate = DateTime.MinValue;
                        DateTime endDate = DateTime.MaxValue;
                        for (int queryThroughRows = 0; queryThroughRows < boxRows.Count; queryThroughRows++)
                        {
                            startDate = (iT.ActivityGroup.StartDate < thisControlState.StartDate) ?
                                        thisControlState.StartDate : iT.ActivityGroup.StartDate;

                            Hashtable testingRow = (Hashtable)boxRows[queryThroughRows];
                            bool rowIsUsed = true;

                            // The first try runs forward from the clipped start. It fails on a day
                            // already taken or on reaching the end of the range.
                            for (int queryThroughDays = 0; queryThroughDays < daysInBox; queryThroughDays++)
                            {
                                DateTime thisDay = startDate.AddDays(queryThroughDays);
                                if (testingRow.Contains(thisDay) || thisDay >= thisControlState.EndDate)
                                {
                                    rowIsUsed = false;
                                    break;
                                }
                                endDate = thisDay;
                            }

                            // The second try runs backward from the group's end, capped at the day
                            // before the range ends. It fails on a day already taken or a day
                            // before the range starts.
                            if (!rowIsUsed)
                            {
                                rowIsUsed = true;
                                endDate = (iT.ActivityGroup.EndDate.Date >= thisControlState.EndDate.AddDays(-1)) ?
                                          thisControlState.EndDate.AddDays(-1) : iT.ActivityGroup.EndDate.Date;
                                for (int secondQuery = 0; secondQuery < daysInBox; secondQuery++)
                                {
                                    DateTime thisDay = endDate.AddDays(-secondQuery);
                                    if (testingRow.Contains(thisDay) || thisDay < thisControlState.StartDate)
                                    {
                                        rowIsUsed = false;
                                        break;
                                    }

                                    startDate = thisDay;
                                }
                            }

                            // The days are claimed on this line, the line's height is raised if
                            // needed, and the box is given its placed span and line index.
                            if (rowIsUsed)
                            {
                                // The end date is claimed too, as the box's EndDate is set to the
                                // end of that day.
                                for (DateTime dayToAdd = startDate; dayToAdd <= endDate; dayToAdd = dayToAdd.AddDays(1))
                                {
                                    testingRow.Add(dayToAdd, iT.AGTextHeightRatio);
                                }

                                if ((float)newBoxHeightsArray.GetValue(rowToPutIn) < iT.AGTextHeightRatio)
                                {
                                    newBoxHeightsArray.SetValue(iT.AGTextHeightRatio, rowToPutIn);
                                }
                                iT.StartDate = startDate;
                                iT.EndDate = endDate.AddDays(1).AddMilliseconds(-1);
                                iT.Row = rowToPutIn;
                                iT.Hidden = false;
                                break;
                            }

                            rowToPutIn++;
                        }

                        continue;
                    }

                    DateTime iStartDate = (iT.ActivityGroup.StartDate < thisControlState.StartDate) ?
                                        thisControlState.StartDate : iT.ActivityGroup.StartDate;
                    DateTime iEndDate = (iT.ActivityGroup.EndDate > thisControlState.EndDate) ?
                                        thisControlState.EndDate.AddMilliseconds(-1) : iT.ActivityGroup.EndDate;

                    // Determine number of days in the box
                    int tsDays = (iEndDate.Date.AddDays(1)).Subtract(iT.ActivityGroup.StartDate).Days;

                    for (int querying = 0; querying < tsDays; querying++)
                    {
                        DateTime querySpace = iT.ActivityGroup.StartDate.Date.AddDays(querying);
                        if (rowToUse.Contains(querySpace) == true)
                        {
                            throw new DataModelException(eExceptionSeverity.Critical, 
                                "TimelineHelper.PaginateInterlacedText(). There is already an entry in the row.");
                        }

                        rowToUse.Add(querySpace, iT.AGTextHeightRatio);
                        if ((float)newBoxHeightsArray.GetValue(0) < iT.AGTextHeightRatio)
                        {
                            newBoxHeightsArray.SetValue(iT.AGTextHeightRatio, 0);
                        }
                    }
                    // The box is widened to whole days, from midnight on its first day to the last
                    // millisecond of its last day.
                    iT.StartDate = iStartDate.Date;
                    iT.EndDate = iEndDate.Date.AddDays(1).AddMilliseconds(-1);
                    iT.Hidden = false;
                }

                for (int query = 0; query < newBoxHeightsArray.Length; query++)
                {
                    textAddedHeight += (float)newBoxHeightsArray.GetValue(query);
                }

                InterlacedRow newRow = new InterlacedRow(aGRow, textAddedHeight, meetingRowHeight,
                                        milestoneRowHeight, bulletRowHeight);
                newRow.RowDetails = activityBoxes;
                tempData.Add(newRow);
            }

            // Here mViewHeight is the value AssignRowsToPages stores, since this method does not
            // recompute it.
            retval = AssignRowsToPages(ppRow, tempData, pageHeightRatio, hRatio, thisControlState.LabelRowHeight);

            Trace.Write(eTraceLevel.Medium, "[TimelineHelper.PaginateInterlacedText()][END]");

            return retval;
        }

        /// <summary>
        /// Calculates the height of the time scale.
        /// </summary>
        /// <returns>A float representing the height of the time scale.</returns>
        protected float TimeScaleSize()
        {
            Trace.Write(eTraceLevel.Medium, "[TimelineHelper.TimeScaleSize()] Entering");

            // Every timescale row counts as 17 divided by the fixed slide height. Example: 2 rows
            // at a height of 540 give 34/540, about 0.063.
            int num = ((TimelineControlState)mControlState).TimescaleRows.Length;
            Trace.Write(eTraceLevel.Medium, "[TimelineHelper.TimeScaleSize()] Exiting");
            return num * (17f / ResizeManager.FixedSlideSize.Height);
        }

        /// <summary>
        /// Calculate the height of the project process section.
        /// </summary>
        /// <param name="xiTimelineRows">TimelineRows to use when calculating.</param>
        /// <param name="xiMeetingRowHeight">The height of a Meeting row.</param>
        /// <param name="xiMilestoneRowHeight">The height of a Milestone row.</param>
        /// <returns>A float representing the height of a Project Process section</returns>
        protected float CalculateProjectProcessSize(
            ITimelineRowCollectionRO xiTimelineRows, float xiMeetingRowHeight, float xiMilestoneRowHeight)
        {
            Trace.Write(eTraceLevel.Medium, "[TimelineHelper.CalculateProjectProcessSize()][BEGIN]");

            float retval = 0;
            ITimelineRowCollectionRO projectProcessRows;
            // Keeps only the rows whose Type is GatekeeperRow.
            GenericPropertyFilter gpcf =
                new GenericPropertyFilter("Type", eTimelineRowType.GatekeeperRow, GenericPropertyFilter.eFilterType.Equals);
            projectProcessRows = xiTimelineRows.Filter(
                new TalraBexCollectionFilter(gpcf, eRelationship.OwnCollection));

            // Anything other than exactly one gatekeeper row raises a ControllerException.
            if (projectProcessRows.Count != 1)
                throw new ControllerException(eExceptionSeverity.Error, "[TimelineHelper.CalculateProjectProcessSize()] No project process row.");

            IEventCollectionRO ppEvents = projectProcessRows[0].Events;

            // Each enabled event type adds its own section. With both turned off the result is 0.
            if (((TimelineControlState)mControlState).ShowProjectMeetings)
            {
                retval += this.PPSectionSize(ppEvents, eEventType.Meeting, xiMeetingRowHeight);
            }
            if (((TimelineControlState)mControlState).ShowProjectMilestones)
            {
                retval += this.PPSectionSize(ppEvents, eEventType.Milestone, xiMilestoneRowHeight);
            }

            Trace.Write(eTraceLevel.Medium, "[TimelineHelper.CalculateProjectProcessSize()][END]");

            return retval;
        }

        protected void CalculateMaxEventHeights(TimelineControlState xiControlState,
            ITimelineRowCollectionRO xiTimelineRows, float xiPageHeightRatio,
            out float xoMeetingRowHeight, out float xoMilestoneRowHeight, out bool xoSuppressPPSection)
        {
            // The outputs start from the configured heights and are only ever lowered.
            xoMeetingRowHeight = xiControlState.MeetingRowHeight;
            xoMilestoneRowHeight = xiControlState.MilestoneRowHeight;

            xoSuppressPPSection = false;

            // Padding of 5 divided by the slide height is allowed once for each event type shown,
            // so it doubles when both meetings and milestones are shown.
            float twoPixels = 5.0f / (float)ResizeManager.SlideSize.Height;
            float extraForPadding = twoPixels;
            if (xiControlState.ShowProjectMeetings && xiControlState.ShowProjectMilestones)
                extraForPadding *= 2;

            float ppSize = this.CalculateProjectProcessSize(xiTimelineRows, xoMeetingRowHeight, xoMilestoneRowHeight);

            // Both heights shrink by 0.01 at a time, with a floor of 0.025, until the section
            // fits. Example: 0.05 goes to 0.04, then 0.03, then 0.025.
            while (ppSize > xiPageHeightRatio + extraForPadding)
            {
                xoMeetingRowHeight = xoMeetingRowHeight - 0.01f;
                xoMilestoneRowHeight = xoMilestoneRowHeight - 0.01f;

                if (xoMeetingRowHeight < 0.025f)
                    xoMeetingRowHeight = 0.025f;

                if (xoMilestoneRowHeight < 0.025f)
                    xoMilestoneRowHeight = 0.025f;

                ppSize = this.CalculateProjectProcessSize(xiTimelineRows, xoMeetingRowHeight, xoMilestoneRowHeight);

                // Once both heights are at the floor and the section still does not fit, the
                // suppress flag is set and the loop ends.
                if (xoMeetingRowHeight <= 0.025f &&
                    xoMilestoneRowHeight <= 0.025f &&
                    ppSize > xiPageHeightRatio + extraForPadding)
                {
                    //Meetings and Milestones don't fit at all, don't bother showing.
                    xoSuppressPPSection = true;
                    break;
                }
            }

            // This exact comparison means a mode carrying any further flag skips the check of
            // interlaced event heights.
            if (xiControlState.TimelineMode == eTimelineViewMode.InterlacedMeetings ||
                xiControlState.TimelineMode == eTimelineViewMode.InterlacedMilestones ||
                xiControlState.TimelineMode == eTimelineViewMode.InterlacedMeetingsMilestones ||
                xiControlState.TimelineMode == eTimelineViewMode.ReviewInterlacedMeetings ||
                xiControlState.TimelineMode == eTimelineViewMode.ReviewInterlacedMilestones
                )
            {
                float timeScale = TimelineViewState.CalculateEventDuration((TimelineControlState)mControlState);

                int totalTooMany = 0;
                int totalTooMilestone = 0;

                // Finds the deepest meeting and milestone stacks among the activity rows.
                foreach (ITimelineRowRO aGRow in xiTimelineRows)
                {
                    if (aGRow.Type != eTimelineRowType.GatekeeperRow)
                    {
                        int tooMany = aGRow.Meetings.EventOverlaps(timeScale, xiControlState.StartDate, 
                            xiControlState.EndDate, (((int)xiControlState.TimelineMode & (int)eTimelineViewMode.Ghosted)
                            != 0), xiControlState.ShowBaselineEventText, xiControlState.ControlType);

                        int tooMilestone = aGRow.Milestones.EventOverlaps(
                            timeScale, xiControlState.StartDate, xiControlState.EndDate, 
                            (((int)xiControlState.TimelineMode & (int)eTimelineViewMode.Ghosted) != 0),
                            xiControlState.ShowBaselineEventText, xiControlState.ControlType);

                        if (tooMany > totalTooMany)
                        {
                            totalTooMany = tooMany;
                        }

                        if (tooMilestone > totalTooMilestone)
                        {
                            totalTooMilestone = tooMilestone;
                        }

                        // Once both maximums are reached, no row can ask for more, so the totals
                        // are clamped and the scan stops early.
                        if (totalTooMany >= xiControlState.MaximumInterlacedMeetingRows &&
                            totalTooMilestone >= xiControlState.MaximumInterlacedMilestoneRows)
                        {
                            totalTooMany = xiControlState.MaximumInterlacedMeetingRows;
                            totalTooMilestone = xiControlState.MaximumInterlacedMilestoneRows;
                            break;
                        }
                    }
                }
                float fiveMoreFlopPixels = 5.0f / (float)ResizeManager.SlideSize.Height;

                // The deepest stacks plus padding for each. Example: 3 meeting and 2 milestone
                // lines at 0.04 with slide height 500 give 0.12 + 0.01 + 0.08 + 0.01 = 0.22.
                float meetingATMilestoneHeight = totalTooMany * xoMeetingRowHeight + fiveMoreFlopPixels +
                                        totalTooMilestone * xoMilestoneRowHeight + fiveMoreFlopPixels;
                float testForMaxMinHeight = xiControlState.MinActivityGroupRowHeightInterlaced *
                                            (1.0f + xiControlState.GutterRowHeight);

                // The heights shrink the same way as above until the deepest stacks and one
                // minimum bar with a gutter fit on a page. The loop stops once both are at the
                // floor.
                while (meetingATMilestoneHeight + testForMaxMinHeight > xiPageHeightRatio)
                {
                    xoMeetingRowHeight = xoMeetingRowHeight - 0.01f;
                    xoMilestoneRowHeight = xoMilestoneRowHeight - 0.01f;

                    if (xoMeetingRowHeight < 0.025f)
                        xoMeetingRowHeight = 0.025f;

                    if (xoMilestoneRowHeight < 0.025f)
                        xoMilestoneRowHeight = 0.025f;

                    meetingATMilestoneHeight = totalTooMany * xoMeetingRowHeight + fiveMoreFlopPixels +
                                        totalTooMilestone * xoMilestoneRowHeight + fiveMoreFlopPixels;

                    if (xoMeetingRowHeight <= 0.025f &&
                        xoMilestoneRowHeight <= 0.025f &&
                        meetingATMilestoneHeight + testForMaxMinHeight > xiPageHeightRatio)
                    {
                        //Meetings and Milestones don't fit at all, don't bother showing.
                        break;
                    }
                }
            }
        }

        protected void CalculateInterlacedTextHeight(TimelineControlState xiControlState,
            float xiPageHeightRatio, out float xoInterlacedTextHeight)
        {
            xoInterlacedTextHeight = xiControlState.BulletRowHeight;
            float testForMaxMinHeight = xiControlState.MinActivityGroupRowHeightInterlaced *
                                        (1.0f + xiControlState.GutterRowHeight);

            // Example: page 0.2, bullet 0.08, minimum bar 0.05 and gutter 0.2 give a test height
            // of 0.06. Since 0.16 + 0.06 > 0.2, the text height becomes (0.2 - 0.06)/2 = 0.07.
            if (xiPageHeightRatio < xoInterlacedTextHeight * 2 + testForMaxMinHeight)
            {
                xoInterlacedTextHeight = (xiPageHeightRatio - testForMaxMinHeight) / 2;
            } 
        }

        protected float PPSectionSize(IEventCollectionRO xiPPEvents, eEventType xiType,
            float xiRowHeight)
        {
            Trace.Write(eTraceLevel.Medium, "TimelineHelper.PPSectionSize() - Entering");

            float retval = 0;
            int eventsDisplayed = 0;
            // Keeps only the events of the type requested.
            GenericPropertyFilter gpcf =
                new GenericPropertyFilter("Type", typeof(IEventRO), xiType,
                GenericPropertyFilter.eFilterType.Equals);
            IEventCollectionRO filteredCollection = xiPPEvents.Filter(
                new TalraBexCollectionFilter(gpcf, eRelationship.OwnCollection));

            TimelineControlState thisState = (TimelineControlState)mControlState;

            float timeScale = TimelineViewState.CalculateEventDuration((TimelineControlState)mControlState);
            eventsDisplayed = filteredCollection.EventOverlaps(timeScale, thisState.StartDate, thisState.EndDate,
                (((int)thisState.TimelineMode & (int)eTimelineViewMode.Ghosted) != 0),
                thisState.ShowBaselineEventText,
                thisState.ControlType);

            // Types other than Meeting and Milestone get a maximum of 0. Any count above that is
            // capped and then raised to one line below.
            int maximumEventsToShow = 0;
            if (xiType == eEventType.Meeting)
            {
                maximumEventsToShow = thisState.MaximumMeetingRows;
            }
            else if (xiType == eEventType.Milestone)
            {
                maximumEventsToShow = thisState.MaximumMilestoneRows;
            }

            // A capped count adds 5 divided by the slide height, the same amount used for capped
            // stacks in the activity rows.
            if (eventsDisplayed > maximumEventsToShow)
            {
                eventsDisplayed = maximumEventsToShow;
                if (ResizeManager.SlideSize.Height > 0)
                {
                    retval = 5.0f / (float)ResizeManager.SlideSize.Height;
                }
            }

            // The section keeps at least one line even when it has no events.
            if (eventsDisplayed == 0)
            {
                eventsDisplayed = 1;
            }

            // Example: 4 lines capped at 3, a line height of 0.03, a label row of 0.04 and slide
            // height 500 give 0.01 + 0.09 + 0.04 = 0.14.
            retval += eventsDisplayed * xiRowHeight;

            retval += thisState.LabelRowHeight;

            Trace.Write(eTraceLevel.Medium, "TimelineHelper.PPSectionSize() - Exiting");

            return retval;
        }

        /// <summary>
        /// Calculates number of timeline rows are found from a filter.
        /// </summary>
        /// <param name="xiFilter">The filter to use for the collection.</param>
        /// <returns>A number indicating the number of timeline rows.</returns>
        public static int TimelineRowCountFromFilter(TalraBexCollectionFilter xiFilter)
        {
            Trace.Write(eTraceLevel.Medium, "[TimelineHelper.TimelineRowCountFromFilter()][BEGIN]");

            int numberToReturn = 0;

            // With no current project the count is 0.
            if (DataModel.Interface.Instance.CurrentProject!= null)
            {
                ITimelineRowCollectionRO dataToUse = DataModel.Interface.Instance.CurrentProject.TimelineRows.Filter(xiFilter);

                foreach (ITimelineRowRO aGRow in dataToUse)
                {
                    // Only ActivityGroup rows are counted. Gatekeeper and gate rows that pass the
                    // filter are ignored.
                    if (aGRow.Type == eTimelineRowType.ActivityGroup)
                    {
                        numberToReturn++;
                    }
                }
            }

            Trace.Write(eTraceLevel.Medium, "[TimelineHelper.TimelineRowCountFromFilter()][END]");

            return numberToReturn;
        }

/// <summary>
/// Get the numnber of empty activity group rows
/// </summary>
/// <param name="xiFilter">The filter to use for the collection.</param>
/// <returns>A number indicating the number of empty activity group rows.</returns>
        public static int EmptyTimelineRowCountFromFilter(TalraBexCollectionFilter xiFilter)
        {
            Trace.Write(eTraceLevel.Medium, "[TimelineHelper.EmptyTimelineRowCountFromFilter()][BEGIN]");

            int numberToReturn = 0;

            if (DataModel.Interface.Instance.CurrentProject != null)
            {
                ITimelineRowCollectionRO dataToUse = DataModel.Interface.Instance.CurrentProject.TimelineRows.Filter(xiFilter);

                foreach (ITimelineRowRO aGRow in dataToUse)
                {
                    // A row counts as empty when it is an ActivityGroup row that holds no activity
                    // groups.
                    if (aGRow.Type == eTimelineRowType.ActivityGroup && aGRow.ActivityGroups.Count == 0)
                    {
                        numberToReturn++;
                    }
                }
            }

            Trace.Write(eTraceLevel.Medium, "[TimelineHelper.EmptyTimelineRowCountFromFilter()][END]");

            return numberToReturn;
        }

/// <summary>
/// Determines how many timleine rows can be deleted.
/// </summary>
/// <param name="xiFilter">The filter to use for the collection.</param>
/// <returns>A number indicating how many timeline rows can be deleted.</returns>
        public static int RemovableTimelineRowCountFromFilter(TalraBexCollectionFilter xiFilter)
        {
            Trace.Write(eTraceLevel.Medium, "[TimelineHelper.RemovableTimelineRowCountFromFilter()][BEGIN]");

            int numberToReturn = 0;

            if (DataModel.Interface.Instance.CurrentProject!= null)
            {
                ITimelineRowCollectionRO dataToUse = DataModel.Interface.Instance.CurrentProject.TimelineRows.Filter(xiFilter);

                foreach (ITimelineRowRO aGRow in dataToUse)
                {
                    if (aGRow.Type == eTimelineRowType.ActivityGroup)
                    {
                        bool removableRow = true;

                        // The row counts as removable only when all of its activity groups have
                        // TimelineHidden set. A row with no activity groups also counts.
                        foreach (ActivityGroup ag in aGRow.ActivityGroups)
                        {
                            if(ag.TimelineHidden == false)
                            {
                                removableRow = false;
                                break;
                            }
                        }
                        if (removableRow == true)
                        {
                            numberToReturn++;
                        }
                    }
                }
            }

            Trace.Write(eTraceLevel.Medium, "[TimelineHelper.RemovableTimelineRowCountFromFilter()][END]");

            return numberToReturn;
        }
	}
}
