#region using directives
using System;
using System.Collections;
using System.Collections.Generic;

using TalraBex.Common;
using TalraBex.ControlLib;
using TalraBex.Common.Exceptions;
using TalraBex.ControlLib.Grid;
using TalraBex.ControlLib.TimelineDetails;
using TalraBex.DataModel;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.UIState;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.Comparers;
using TalraBex.ResizeLib;
using TalraBex.Utils.Trace;

#endregion

namespace TalraBex.Pagination
{
	/// <summary>
	/// Pagination helper for the Activity Group Detail tile.
	/// </summary>
	public class ActivityGroupDetailHelper : HelperBase
	{
		#region Fields
		/// <summary>
		/// The ControlState representing the timeline of this view.
		/// </summary>
		protected ControlState mTimelineControlState;
		/// <summary>
		/// The ControlState representing the grid of this view.
		/// </summary>
		protected ControlState mGridControlState;
		/// <summary>
		/// The ControlState representing the detail header of this view.
		/// </summary>
		protected ControlState mDetailHeaderControlState;
		/// <summary>
		/// The grid that's being paginated. An instance of this is used to work out what grid 'pages' look like.
		/// As this is used just by the Activity Group Detail grid, it is a dummy grid not available for general data display.
		/// </summary>
		protected ActivityGroupDetailGrid mPaginationGrid;
		/// <summary>
		/// The height in points of the page number label.
		/// </summary>
		private const float FIXED_PAGE_LABEL_HEIGHT = 18;
		/// <summary>
		/// The height in points of the page number label.
		/// </summary>
		private int mPageLabelHeight = (int)FIXED_PAGE_LABEL_HEIGHT;
		#endregion
		
		#region Construction and Finalisation
		/// <summary>
		/// Constructor for the AGD Pagination Helper.
		/// </summary>
		/// <param name="xiGridControlState">The <see cref="ControlState"/> specifying how the AGD grid is to be paginated.</param>
		/// <param name="xiTimelineControlState">The <see cref="ControlState"/> specifying how the timeline is to be paginated.</param>
		/// <param name="xiDetailHeaderControlState">The <see cref="ControlState"/> specifying how the detail header is to be paginated.</param>
		/// <param name="xiView">The <see cref="eViewType"/> specifying how this object is being displayed.</param>
		public ActivityGroupDetailHelper(ControlState xiGridControlState, ControlState xiTimelineControlState, ControlState xiDetailHeaderControlState, eViewType xiView)
			: base(xiGridControlState, xiView)
		{
			Trace.Write(eTraceLevel.DEBUG, LocalEncryptedStringTable.CNST_MODULE_ENTER_METHOD_MARKER + "ActivityGroupDetailPagination.ActivityGroupDetailHelper.ActivityGroupDetailHelper()"); //$NON-NLS-1$

			mTimelineControlState = xiTimelineControlState;
			mGridControlState = xiGridControlState;
			mDetailHeaderControlState = xiDetailHeaderControlState;

			Trace.Write(eTraceLevel.DEBUG, LocalEncryptedStringTable.CNST_MODULE_LEAVE_METHOD_MARKER + "ActivityGroupDetailPagination.ActivityGroupDetailHelper.ActivityGroupDetailHelper()"); //$NON-NLS-1$
		}
		#endregion


		#region Operations

		/// <summary>
		/// Determines how a collection of items is split over pages and lays them out.
		/// </summary>
		public override FilterableCollection Paginate()
		{
			Trace.Write(eTraceLevel.DEBUG, LocalEncryptedStringTable.CNST_MODULE_ENTER_METHOD_MARKER + "ControlItemAssignment.ActivityGroupDetailHelper.Paginate()"); //$NON-NLS-1$
			// Timeline, bullet and grid collections are all found by type in mData, so its order
			// does not matter; a later match of the same type replaces an earlier one.
			TimelineControlState tcs = (TimelineControlState)mTimelineControlState;
			ITimelineRowCollectionRO mTimelineData = null;

			// Null data means nothing was bound, so no layout is possible.
			if (mData == null) 
				throw new ControllerException(eExceptionSeverity.Error, LocalEncryptedStringTable.CNST_PAGINATION_ERROR);

			foreach (object collection in mData)
			{
				if (collection is ITimelineRowCollectionRO)
				{
					mTimelineData = (ITimelineRowCollectionRO)collection;
				}
			}

			// The timeline collection is required; without it there is nothing to size the
			// timeline against.
			if (mTimelineData == null)
				throw new ControllerException(eExceptionSeverity.Error, LocalEncryptedStringTable.CNST_PAGINATION_ERROR);

			// Sort returns a new collection, so the result must be assigned back to be used.
			mTimelineData = mTimelineData.Sort(new TalraBexCollectionComparer(
				eRelationship.notRelated, new TimelineRowSortOrderComparer(), null));

			// The timeline may take the grid share plus its own share, less the page label as a
			// slide ratio. For example 0.5 + 0.3 - 18/540 gives 0.7667 of the slide.
			FilterableCollection ciaTimeline = this.PaginateTimeline(
				((ActivityGroupDetailControlState)mGridControlState).GridHeightRatio + mTimelineControlState.HeightRatio - (float)mPageLabelHeight / (float)ResizeManager.SlideSize.Height);

			// Grab the bullets
			IBulletCollectionRO mBulletData = null;

			foreach (object collection in mData)
			{
				if (collection is IBulletCollectionRO)
				{
					mBulletData = (IBulletCollectionRO) collection;
				}
			}

			// Header bullets may be absent here; PaginateHeader throws a soft fault when they are
			// null.
			FilterableCollection ciaHeader = this.PaginateHeader(mBulletData);

			ActivityGroupDetailControlState ags = (ActivityGroupDetailControlState) mGridControlState;
			// Add all cia's to cias.
			ITalraBexCollectionBaseRO data = null;
			foreach (object collection in mData)
			{
				// The grid data is whichever remaining collection is neither timeline rows nor
				// bullets, so these two type checks keep it from picking up either of them.
				if ((collection is ITalraBexCollectionBaseRO) 
					&& !(collection is ITimelineRowCollectionRO)
					&& !(collection is IBulletCollectionRO))
					// All collections in mData shalll be filtered later.
				{
					data = (ITalraBexCollectionBaseRO) collection;
				}
			}
			// With no grid collection there is nothing to paginate, so this stops with an error.
			if (data == null)
				throw new ControllerException(eExceptionSeverity.Error, LocalEncryptedStringTable.CNST_VIEW_UNABLE_TO_CONSTRUCT_CIA);
			// The activity group filter is applied before the grid rows are built, so only events
			// of this group take part.
			data = data.Filter(ags.AGFilter);
			
			FilterableCollection ciaGrid = new FilterableCollection();
			// Construct CIA for each event
			foreach(IProjectDataObjectBaseRO data2 in data)
			{
				// Only events not flagged as hidden in the detail view become rows; other data
				// objects are skipped.
				if (data2 is IEventRO && !((IEventRO)data2).ActivityGroupDetailHidden)
				{
					GridControlItemAssignment cia = new GridControlItemAssignment(
						data2, // The dataobject being paginated.
						mView, // how is the data object going to be displayed?
						mGridControlState, // the control state to occupy
						1, // The next page number comparer - just set it to 1
						false, // this is only used to whether extra height pages of one item need to be added as an extra page. We don't have to worry about this since two rows must fit in the working height of a slide based on our header and timeline calculations.
						null, // The dimensions changed event handler.
						null, // The pagination required handler - not used atm
						null, // The control refresh handler. - not used atm
						null, // The pagination required handler.
						null, // This shall be set for Issues, Action and similar grid (Extract sorted properties from the grid)
						0, 0, 0
					);
					ciaGrid.Add(cia);
				}
			}

			#region Form the cia's into pages
			// The pagination grid is created once and reused on later calls; it is only used for
			// measuring and is never shown.
			if (mPaginationGrid==null)
			{
				mPaginationGrid=new ActivityGroupDetailGrid(null,true);	
			}

			GridControlState gridControlState = mGridControlState as GridControlState;

			// The control state must be applied before binding, so that row heights reflect the
			// current columns and fonts.
			mPaginationGrid.UpdateControlState(gridControlState);
			mPaginationGrid.BindData(ciaGrid);

			// Timeline and detail header heights come from their ratios at the fixed slide height.
			// PaginateTimeline has already updated the timeline ratio above, so its result is used
			// here.
			int timelineUsed = (int)(mTimelineControlState.HeightRatio * ResizeManager.FixedSlideSize.Height);
			int detailUsed=(int)(mDetailHeaderControlState.HeightRatio * ResizeManager.FixedSlideSize.Height);
			int headerUsed = mPaginationGrid.HeaderHeight();
			int pageNumber = 1;

			// The first page starts with the column header, timeline, detail header and page label
			// already taken; later pages start with only the column header.
			int heightUsedOnPage =  headerUsed + timelineUsed + detailUsed + mPageLabelHeight;

			// The working height covers all three areas and excludes the page label. For example
			// 540 * (0.4 + 0.3 + 0.1) - 18 gives 414.
			int workingPageHeight = (int)(ResizeManager.FixedSlideSize.Height * (ags.GridHeightRatio + mTimelineControlState.HeightRatio + mDetailHeaderControlState.HeightRatio)) - mPageLabelHeight;

			// Now create a pagination
			FilterableCollection ciaGridPaginated = new FilterableCollection();
			// Rows are read in grid order, so any sort the grid applies decides the page order.
			for (int i=0; i<mPaginationGrid.RowCount; i++)
			{
				if (!mPaginationGrid.RowFiltered(i))
				{
					int rowHeight=mPaginationGrid.RowHeight(i);
					// A row too tall for an empty page is cut to what fits under the column
					// header, so every row fits on some page and no row runs across a page break.
					if (rowHeight>workingPageHeight-headerUsed)  //It's bigger that can be accommodated on any page
					{
						rowHeight=workingPageHeight-headerUsed;
					}

					int newHeightUsedOnPage = heightUsedOnPage + rowHeight;
					// When the row overflows the current page it opens a new page, which holds
					// only the column header and this row.
					if (newHeightUsedOnPage > workingPageHeight)
					{
						//Start a new page
						newHeightUsedOnPage = headerUsed + rowHeight;
						pageNumber++;
					} 

					GridControlItemAssignment cia  = new GridControlItemAssignment(
						mPaginationGrid.GetDataObjectFromRowIndex(i), // The dataobject being paginated.
						mView, // how is the data object going to be displayed?
						mGridControlState, // the control state to occupy
						pageNumber, // The page number
						false, // this is only used to whether extra height pages of one item need to be added as an extra page. We don't have to worry about this since two rows must fit in the working height of a slide based on our header and timeline calculations.
						DimensionsChangedHandler, // The dimensions changed event handler.
						RepaginationRequiredHandler, // The pagination required handler- This is handled by the owning view.
						ControlRefreshRequiredHandler, 
						ControlDeletedHandler, // The pagination required handler.
						null,
						0,
						rowHeight,
						(float) rowHeight / (float) ResizeManager.FixedSlideSize.Height

						);
					ciaGridPaginated.Add(cia);
					// The running total is committed only after the assignment is built, so the
					// next row is measured against the page this row landed on.
					heightUsedOnPage = newHeightUsedOnPage;
				}
			}

			// And remember how many used this time round
			mViewHeight = pageNumber;

			#endregion

			// And the CIAs up into the one list.
			ciaGridPaginated.AddRange(ciaTimeline);
			ciaGridPaginated.AddRange(ciaHeader);

			// The user sort order is cleared once the pages are built, so the next pass starts
			// from the default order.
			gridControlState.ResetCurrentUserDefinedSortOrder();
			Trace.Write(eTraceLevel.DEBUG, LocalEncryptedStringTable.CNST_MODULE_LEAVE_METHOD_MARKER + "ControlItemAssignment.ActivityGroupDetailHelper.Paginate()"); //$NON-NLS-1$
			return ciaGridPaginated;
		}


		/// <summary>
		/// Method to calculate how to paginate the timeline in the specified space.
		/// This is the same routine as TimelineHelper.Paginate, except that there are no timeline buttons in the Activity Group Detail and we
		/// do not want to paginate the timeline, so the routine no longer returns CIAs, just changes the Timeline height ratio.
		/// </summary>
		/// <param name="xiPageHeight">How much height (in normal slide units) do we need to paginate this in?</param>
		/// <returns>The paginated collection</returns>
		private FilterableCollection PaginateTimeline(float xiPageHeight)
		{
			Trace.Write(eTraceLevel.DEBUG, LocalEncryptedStringTable.CNST_MODULE_ENTER_METHOD_MARKER + "HelperBase.TimelineHelper.PaginateTimeline()"); //$NON-NLS-1$
			FilterableCollection lFilterableCollection = new FilterableCollection();

			// convert state into timeline control state
			ActivityGroupDetailTimelineControlState lTimelineControlState = 
				mTimelineControlState as ActivityGroupDetailTimelineControlState;
			// This method needs the Activity Group Detail timeline state; any other state type is
			// a soft fault.
			if (lTimelineControlState == null) 
				throw new ControllerException(eExceptionSeverity.SoftFault, LocalEncryptedStringTable.CNST_CONTROL_UNABLE_TO_CONSTRUCT_TIMELINE);

			ITimelineRowCollectionRO mTimelineData = null;

			foreach (object collection in mData)
			{
				if (collection is ITimelineRowCollectionRO)
				{
					mTimelineData = (ITimelineRowCollectionRO)collection;
				}
			}
			
			 // Filter returns a new collection, so the result is assigned back to hold only the
			 // rows of this activity group.
			 mTimelineData = (ITimelineRowCollectionRO)mTimelineData.Filter(lTimelineControlState.AGFilter);

			// Set button height and event width We'll move this back into this routine
			// when we start supporting button creation in Timeline tiles.
			float lButtonHeight = 0;
			
			// Work out how wide each event is going to be
			float lEventDuration = TimelineViewState.CalculateEventDuration(lTimelineControlState);

			// Start with the default heights
			float lInterlacedMeetingRowHeight = lTimelineControlState.MeetingRowHeight;
			// Row heights are ratios of the slide height, not points.
			float lInterlacedMilestoneRowHeight = lTimelineControlState.MilestoneRowHeight;

			// work out what sort of rows are expected
			// TimelineViewShowMode.MeetingsOnly And TimelineViewShowMode.MeetingsAndMilestones
			// TimelineViewShowMode.MilestonesOnly 
			eTimelineViewMode lTimelineViewShowMode = (eTimelineViewMode)
				((int)lTimelineControlState.TimelineMode & 7);
			// The lowest three bits of TimelineMode hold the show mode; the higher bits are
			// ignored here.
			bool lShowMeetings = 
				lTimelineViewShowMode == eTimelineViewMode.MeetingsOnly || 
				lTimelineViewShowMode == eTimelineViewMode.Both;
			bool lShowMilestones = 
				lTimelineViewShowMode == eTimelineViewMode.MilestonesOnly ||
				lTimelineViewShowMode == eTimelineViewMode.Both;


			// get maximum interlaced meeting rows
			float lActivityGroupRowHeight = 
				lTimelineControlState.AGDActivityGroupRowHeight;
			// calc height needed for gutter
			float lActivityGroupPlusGutter = 
				lActivityGroupRowHeight + 
				lActivityGroupRowHeight * 
				2 * // only two gutters are required since the ActivityGroup row does not contain a button
				lTimelineControlState.GutterRowHeight; // gutter before and after the ActivityGroup row

			// We don't support button here since it would require one button per Demarche, and the Demarches are not children of the Timeline b in the field
			// The TimelineControlState is the control state owned by the ActivityGroupDetailStateCollection and therefore the CIA will return the TCS as it's control state. The
			// cTimelineControlState.ActivityGroup object (which returns the ActivityGroup owned in the ActivityGroupDetailControlState) may be null (there's no ActivityGroup association in place)
			ITimelineRowRO timelinerow = null;

			// A row is attached only when there is exactly one timeline row; otherwise the
			// interlaced row carries null.
			if(mTimelineData.Count == 1)
			{
				timelinerow = mTimelineData[0];
			}

			lButtonHeight = 0;
			
			// First work out how many interlaced rows are required. We need to test anything other than
			// the activity group, as this tests for groups that overlap the activity group
			// and therefore not possible we test events and milestone seperately rather than on the activity group
			IActivityGroupRO activityGroup = ((ActivityGroupDetailControlState)mControlState).ActivityGroup;
			// With no activity group linked, the project's own activity group is used so that
			// overlaps can still be counted.
			if (activityGroup == null)
				activityGroup = Interface.Instance.CurrentProject.PPActivityGroup; // default since it's always present in a project

			//	Events
			int interlacedMeetingRowsNeeded = activityGroup.Meetings.EventOverlaps(lEventDuration, activityGroup.StartDate, 
				activityGroup.EndDate, false, false, mTimelineControlState.ControlType);

			// A shown category always gets at least one row, and a hidden one gets none.
			if (!lShowMeetings)
				// Events maintain a separate count intefer lacing only show mode per timeline
				interlacedMeetingRowsNeeded = 0;
			// Check that we need at least one interlaced row, even if no items are present for this view.
			else if (interlacedMeetingRowsNeeded < 1)
				interlacedMeetingRowsNeeded = 1;
			// Capping the row count adds a 5 point gap as a slide ratio, for example 5/540 gives
			// 0.0093. The gap is skipped when the slide height is zero, to avoid dividing by zero.
			if (interlacedMeetingRowsNeeded > lTimelineControlState.MaximumInterlacedMeetingRows)
			{
				interlacedMeetingRowsNeeded = lTimelineControlState.MaximumInterlacedMeetingRows;
				// If we have violated the limits, add a break of five points
				if (ResizeManager.SlideSize.Height > 0)
					lButtonHeight+= 5/(float)ResizeManager.SlideSize.Height;
			}

			// Milestones
			int interlacedMilestoneRowsNeeded = activityGroup.Milestones.EventOverlaps(lEventDuration, activityGroup.StartDate, 
				activityGroup.EndDate, false, false, mTimelineControlState.ControlType);

			if (!lShowMilestones)
				interlacedMilestoneRowsNeeded = 0;
			// Check that we need at least one interlaced row, even if no items are present for this view.
			else if (interlacedMilestoneRowsNeeded < 1)
				interlacedMilestoneRowsNeeded = 1;
			if (interlacedMilestoneRowsNeeded > lTimelineControlState.MaximumInterlacedMilestoneRows)
			{
				interlacedMilestoneRowsNeeded = lTimelineControlState.MaximumInterlacedMilestoneRows;
				// If we have violated the limits, add a break of five points
				if (ResizeManager.SlideSize.Height > 0)
					lButtonHeight += 5/(float)ResizeManager.SlideSize.Height;
			}

			// check if it all fits in the maximum space when rows are scaled down
			// calculate time scale
			float lTimeScaleHeight = 
				TimeScaleSize();

			// Rows shrink by 0.01 a step until they fit above the time scale, with a floor of
			// 0.025 each. Once both reach the floor the loop stops even if the content still
			// overflows.
			while ((lActivityGroupPlusGutter + lButtonHeight + 
				interlacedMeetingRowsNeeded * lInterlacedMeetingRowHeight + 
				interlacedMilestoneRowsNeeded * lInterlacedMilestoneRowHeight)
				> xiPageHeight - lTimeScaleHeight)
			{
				// else loop through scaling rows until it will fit or events are blocked
				lInterlacedMeetingRowHeight -= 0.01f;
				lInterlacedMilestoneRowHeight -= 0.01f;
				if (lInterlacedMeetingRowHeight <= 0.025f)
					lInterlacedMeetingRowHeight = 0.025f;
				if (lInterlacedMilestoneRowHeight <= 0.025f)
					lInterlacedMilestoneRowHeight = 0.025f;
				if (lInterlacedMeetingRowHeight <= 0.025f &&
					lInterlacedMilestoneRowHeight <= 0.025f)
					break;
			}
			
			// Covert the heights into the available height ratios 
			if (interlacedMeetingRowsNeeded == 0 && 
				lShowMeetings != false)
			{
				lButtonHeight += lInterlacedMeetingRowHeight;
			}
			else
			{
				
				lButtonHeight += interlacedMeetingRowsNeeded * lInterlacedMeetingRowHeight;
			}

			// Add the milestones:
			if (interlacedMilestoneRowsNeeded == 0 && 
				lShowMilestones != false)
			{
				lButtonHeight += lInterlacedMilestoneRowHeight;
			}
			else
			{
				
				lButtonHeight += interlacedMilestoneRowsNeeded * lInterlacedMilestoneRowHeight;
			}

			// A single interlaced row carries the total button height for the whole timeline, so
			// the timeline is never split over pages.
			ArrayList interlaceRow = new ArrayList();
			// Add just a temporary row that displays the whole interlace for this timeline
			// We need this to store our button heights and so that there's no feedback between this 
			// method and TimelineControlItemAssignment.PopulateRelationship.
			interlaceRow.Add(new TalraBex.ControlLib.TimelineDetails.InterlacedRow(timelinerow, lButtonHeight, lInterlacedMeetingRowHeight, lInterlacedMilestoneRowHeight, 0f)); // Ignore the gutter row for this

			// Create the 'page', which will consist of the interlace values for this timeline
			foreach (InterlacedRow interlacedRow in interlaceRow)
			{
				// add to heights used on page ratio
				lActivityGroupPlusGutter = lActivityGroupPlusGutter + (float)interlacedRow.RowHeight;
			}

			// Create the cia's themselves. We need the whole interlace, since we need to know how 
			// height we are going to use in each page.
			foreach (InterlacedRow interlacedRow in interlaceRow)
			{
				TimelineControlItemAssignment cia = new TimelineControlItemAssignment(
					// The data item
					lTimelineControlState.ActivityGroup,
					// How is the data object going to be displayed?
					mView, 
					// The control state to occupy
					mControlState,
					// The page number
					1, 
					// This is only used to whether extra height pages of one item 
					// Need to be added as an extra page. The real height is calculated
					// Seperately so this is to force a new page if it's considered 
					// necessary
					false, 
					// The ratio of the scale to the row height
					lActivityGroupRowHeight, 
					// The relative meeting row height
					lInterlacedMeetingRowHeight,
					// the relative milestone row height
					lInterlacedMilestoneRowHeight,
					// The activity group row height
					0,
					// The dimensions changed event handler.
					DimensionsChangedHandler, 
					// The pagination required handler- This is handled by the 
					// owning view.
					RepaginationRequiredHandler,
					// The pagination required handler- This is handled by the 
					// owning view. Called frequently 
					// Having said that it is necessary for it to be accurate.
					ControlRefreshRequiredHandler, 
					// The pagination required handler- This is handled by the 
					// owning view.
					RepaginationRequiredHandler,
					eShowProjectProcess.Hide);

				// But it's a dummy timeline, hence the next check, that there's anything to assign to this interlaced row
				// (this however, is the correct way to test for an interlaced row containing no data - interlace row is null - this test will fail)
				if (interlacedRow.RowDetails != null)
					// We need to set a dummy interlace value for the assigned timeline necessary
					// for the timeline to render properly, though we don't want it to take any effect on the control states, because
					// (a) not all timlines use these details and (b) the entire row is not given to any one timeline.
					cia.InterlacedItemDetails = interlacedRow.RowDetails;
				
				lFilterableCollection.Add(cia);
			}

			//	Make sure that the ratio is uses slide size is set correct including button height
			mTimelineControlState.HeightRatio = lActivityGroupPlusGutter + lTimeScaleHeight;

			Trace.Write(eTraceLevel.DEBUG, LocalEncryptedStringTable.CNST_MODULE_LEAVE_METHOD_MARKER + "HelperBase.TimelineHelper.PaginateTimeline()"); //$NON-NLS-1$
			return lFilterableCollection;
		}

		/// <summary>
		/// Function to work out how large the time scale will be
		/// </summary>
		/// <returns>The calculate time scale height ratio</returns>
		protected float TimeScaleSize()
		{
			Trace.Write(eTraceLevel.DEBUG, LocalEncryptedStringTable.CNST_MODULE_ENTER_METHOD_MARKER + "HelperBase.TimelineHelper.TimeScaleSize()"); //$NON-NLS-1$
			// The time scale size is the default time scale length multiplied by the ratio of the arbitrary label 
			// height (17 points) in the current slide size with the fixed size
			// However we must account for the situation where the slide has been modified from the configured slide
			// size. Therefore first calculate the number of rows we'll have in the profile, then multiply by a ratio
			// that's either one as the slide size was the default, or more as the slide size has been reduced, in which
			// case we'll need more rows in the profile.
			int lRows = ((TimelineControlState)mTimelineControlState).DefaultTimescale().Length;
			Trace.Write(eTraceLevel.DEBUG, LocalEncryptedStringTable.CNST_MODULE_LEAVE_METHOD_MARKER + "HelperBase.TimelineHelper.TimeScaleSize()"); //$NON-NLS-1$
			// Each time scale row is taken as 17 points at the fixed slide height. For example 2
			// rows on a 540 point slide gives 2 * 17/540 = 0.063.
			return lRows * ((float)17 / (float)ResizeManager.FixedSlideSize.Height);
		}

		/// <summary>
		/// Lay a header out on the slide.
		/// </summary>
		/// <param name="xiBullets">Get the list of bullets that are used to populate the header.</param>
		/// <returns>A collection of paginated controls which the owning TileManager can then use to create controls.</returns>
		private FilterableCollection PaginateHeader(IBulletCollectionRO xiBullets)
		{
			Trace.Write(eTraceLevel.DEBUG, LocalEncryptedStringTable.CNST_MODULE_ENTER_METHOD_MARKER + "ActivityGroupDetail.ActivityGroupDetailHelper.PaginateHeader()"); //$NON-NLS-1$
			FilterableCollection lFilterableCollection = new FilterableCollection();

			// Check the bullets exist
			if (xiBullets == null)
				throw new ControllerException(eExceptionSeverity.SoftFault, LocalEncryptedStringTable.CNST_CONTROL_NO_BULLETS);

			// First add the standard bullets in the listed order
			foreach(IBulletRO thisBullet in xiBullets)
			{
				// This only copies the current activity group, so things do change with other timelines.
				BulletHelper.AGDBulletHelper.AddBullet(thisBullet);
			}
			Trace.Write(eTraceLevel.DEBUG, LocalEncryptedStringTable.CNST_MODULE_LEAVE_METHOD_MARKER + "ActivityGroupDetail.ActivityGroupDetailHelper.PaginateHeader()"); //$NON-NLS-1$
			return lFilterableCollection;
		}
		#endregion

		#region Properties
		/// <summary>
		/// The height of the page label
		/// </summary>
		public int PageLabelHeight
		{
			get
			{
				return this.mPageLabelHeight;
			}
			set
			{
				this.mPageLabelHeight = value;
			}
		}
		#endregion
	}
}
