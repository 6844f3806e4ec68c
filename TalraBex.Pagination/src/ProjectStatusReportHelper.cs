/*
 * Lays out a project status report's sections down a run of pages and works out what fraction of
 * each page's usable height each section fills. Paginate threads one page cursor, a page number
 * and the height used on it, by reference through the summary bullets, the activity group grid,
 * the due milestones grid and, when a next report date is set, the future milestones grid. After
 * each section, AssignRatios turns the cursor's start and end into per-page fractions, and these
 * become one ratio item per page. Grid pagination results are kept per sub-control type in
 * mStoredCIAs and fed back on the next Paginate.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

using TalraBex.Common;
using TalraBex.Common.Exceptions;
using TalraBex.DataModel;
using TalraBex.DataModel.Collections;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.UIState;
using TalraBex.Utils.Trace;
using TalraBex.ControlLib.Grid;
using TalraBex.ResizeLib;
using TalraBex.DataModel.Objects.ReadOnly;

using ControlItemAssignment = TalraBex.Pagination.ControlItemAssignment;

namespace TalraBex.Pagination
{
	public class ProjectStatusReportHelper : HelperBase
	{
		/// <summary>
		/// Set through AvailableHeight and reset to 0 at the end of every Paginate.
		/// </summary>
		int mAvailableHeight = 0;

		/// <summary>
		/// Replaced at the start of every Paginate with the report held by the control state.
		/// </summary>
		StatusReport mStatusReport;

		/// <summary>
		/// Holds the last raw grid pagination result for each sub-control type, which is handed to
		/// GridHelper.Paginate as the previous result on the next run.
		/// </summary>
		protected Hashtable mStoredCIAs = new Hashtable();

		public ProjectStatusReportHelper(ControlState xiControlState, eViewType xiView)
			:base(xiControlState, xiView)
		{
			Trace.Write(eTraceLevel.VERBOSE, "ProjectStatusReportHelper.ProjectStatusReportHelper() : Entry");

			Trace.Write(eTraceLevel.VERBOSE, "ProjectStatusReportHelper.ProjectStatusReportHelper() : Exit");
		}

		//---------------------
		// INTERFACE METHODS  |
		//---------------------
		public override FilterableCollection Paginate()
		{
			// Requires mControlState to be a ProjectStatusReportControlState; the report is
			// re-read on each call, so a replaced report is used.
			StatusReport = (mControlState as ProjectStatusReportControlState).StatusReport;

			// Receives the summary bullet assignments returned by PaginateBullets below.
			FilterableCollection lActivityGroupCIAs = new FilterableCollection();
			FilterableCollection lAGCIAs = new FilterableCollection();
			FilterableCollection lDueMilestoneCIAs = new FilterableCollection();
			FilterableCollection lFutureMilestoneCIAs = new FilterableCollection();
			FilterableCollection lOtherCIAs = new FilterableCollection();

			// The seed items carry starting page numbers (1 for activity groups and due
			// milestones, 2 for future milestones) and no handlers; the grid paginators take each
			// item's page from GridHelper.Paginate when wrapping them.
			if (StatusReport.ActivityGroups != null)
				foreach (IReportActivityGroupRO lRAG in StatusReport.ActivityGroups)
					lAGCIAs.Add(new ProjectStatusReportControlItemAssignment(lRAG, eViewType.PROJECT_STATUS_REPORT, ProjectStatusReportControlItemAssignment.eSubControlType.ActivityGroup, mControlState, 1, null, null, null, null, 0, 0, 0f));
			if (StatusReport.DueMilestones != null)
				foreach (IReportMilestoneRO lRM in StatusReport.DueMilestones)
					lDueMilestoneCIAs.Add(new ProjectStatusReportControlItemAssignment(lRM, eViewType.PROJECT_STATUS_REPORT, ProjectStatusReportControlItemAssignment.eSubControlType.CurrentMilestones, mControlState, 1, null, null, null, null, 0, 0, 0f));
			if (StatusReport.FutureMilestones != null)
				foreach (IReportMilestoneRO lRM in StatusReport.FutureMilestones)
					lFutureMilestoneCIAs.Add(new ProjectStatusReportControlItemAssignment(lRM, eViewType.PROJECT_STATUS_REPORT, ProjectStatusReportControlItemAssignment.eSubControlType.FutureMilestones, mControlState, 2, null, null, null, null, 0, 0, 0f));

			// The page cursor is a 1-based page number plus the height already used on it, and
			// each section advances it in turn.
			int lBulletStartPage = 1;
			int lBulletStartHeight = 0;
			// Usable height is the control's height share minus three header heights on the fixed
			// slide size; for example, HeightRatio 0.8, HeaderRatio 0.05 and a height of 540 give
			// (0.8 - 0.15) * 540 = 351.
			int lPageHeight = (int)((mControlState.HeightRatio - 
				3 * (mControlState as ProjectStatusReportControlState).HeaderRatio)
				* ResizeManager.FixedSlideSize.Height);

			// This width is used only to measure the summary bullets, and it comes from SlideSize
			// rather than FixedSlideSize.
			int lPageWidth = (int)((mControlState.WidthRatio
				* ResizeManager.SlideSize.Width));

			ArrayList lBulletRatios = new ArrayList();
			ArrayList lAGCIARatios = new ArrayList();
			ArrayList lDueMilestonesCIARatios = new ArrayList();
			ArrayList lFutureMilestonesCIARatios = new ArrayList();
			ArrayList lOtherCIARatios = new ArrayList();

			// The cursor is snapshotted before each section so that AssignRatios can tell where
			// that section began.
			int lInitialHeight = lBulletStartHeight;
			int lInitialPage = lBulletStartPage;

			FilterableCollection lBulletCIAs = new FilterableCollection();
			// At this stage only the summary bullets are given the helper's handlers.
			if (StatusReport.Summary != null)
				foreach (IBulletRO lB in StatusReport.Summary)
					lBulletCIAs.Add(new ProjectStatusReportControlItemAssignment(lB, eViewType.PROJECT_STATUS_REPORT, ProjectStatusReportControlItemAssignment.eSubControlType.SummaryBullet, mControlState, 1, mDimensionsChangedHandler, mRepaginationRequiredHandler, mControlRefreshRequiredHandler, mControlDeletedHandler, 0, 0, 0f));
			lActivityGroupCIAs = PaginateBullets(ref lBulletStartPage, ref lBulletStartHeight, lPageHeight, lPageWidth, lBulletCIAs);

			// Bullets always start on the cursor's page, so their initial page is always counted.
			lBulletRatios = AssignRatios(lInitialPage, lBulletStartPage, lInitialHeight, lBulletStartHeight, lPageHeight, true);

			lInitialHeight = lBulletStartHeight;
			lInitialPage = lBulletStartPage;

			lAGCIAs = PaginateAGGrid(ref lBulletStartPage, ref lBulletStartHeight, lPageHeight, lAGCIAs);

			// The grid counts as sharing the initial page only if its first item was placed there;
			// if the grid began on a new page, the leftover on the old page is not charged to it.
			lAGCIARatios = AssignRatios(lInitialPage, lBulletStartPage, lInitialHeight, lBulletStartHeight, lPageHeight, lAGCIAs.Count > 0 && (lAGCIAs[0] as ControlItemAssignment).PageNumber == lInitialPage);

			lInitialHeight = lBulletStartHeight;
			lInitialPage = lBulletStartPage;

			lDueMilestoneCIAs = PaginateMilestoneGrid(ref lBulletStartPage, ref lBulletStartHeight, lPageHeight, lDueMilestoneCIAs, ProjectStatusReportControlItemAssignment.eSubControlType.CurrentMilestones);

			lDueMilestonesCIARatios = AssignRatios(lInitialPage, lBulletStartPage, lInitialHeight, lBulletStartHeight, lPageHeight, lDueMilestoneCIAs.Count > 0 && (lDueMilestoneCIAs[0] as ControlItemAssignment).PageNumber == lInitialPage);

			lInitialHeight = lBulletStartHeight;
			lInitialPage = lBulletStartPage;

			// A next report date at or before GlobalMinDate means there is no future milestones
			// section: no items, no ratios, and the cursor does not move.
			if (StatusReport.ExpectedNextReportDate <= DateFormat.GlobalMinDate)
			{
				lFutureMilestonesCIARatios = new ArrayList();
				lFutureMilestoneCIAs = new FilterableCollection();
			}
			else
			{
				lFutureMilestoneCIAs = PaginateMilestoneGrid(ref lBulletStartPage, ref lBulletStartHeight, lPageHeight, lFutureMilestoneCIAs, ProjectStatusReportControlItemAssignment.eSubControlType.FutureMilestones);
				lFutureMilestonesCIARatios = AssignRatios(lInitialPage, lBulletStartPage, lInitialHeight, lBulletStartHeight, lPageHeight, lFutureMilestoneCIAs.Count > 0 && (lFutureMilestoneCIAs[0] as ControlItemAssignment).PageNumber == lInitialPage);
			}

			lInitialHeight = lBulletStartHeight;
			lInitialPage = lBulletStartPage;

			// The other section is always empty, and lAnOtherRatio below is always 0; only this
			// list's length is used, with one entry per page from 1 to the cursor's page, so it
			// sets the page count.
			lOtherCIAs = new FilterableCollection();
			lOtherCIARatios = AssignRatios(lInitialPage, lBulletStartPage, lInitialHeight, lBulletStartHeight, lPageHeight, lInitialPage == lBulletStartPage);

			FilterableCollection lCIAs = new FilterableCollection();
			// Sections whose ratio lists end early contribute 0 to later pages; for example,
			// bullet ratios [0.75] over three pages give 0.75, 0 and 0.
			for (int i = 0; i < lOtherCIARatios.Count; i++)
			{
				float lABulletRatio = lBulletRatios.Count > i ? (float)lBulletRatios[i] : 0.0f;
				float lAnAGRatio = lAGCIARatios.Count > i ? (float)lAGCIARatios[i] : 0.0f;
				float lADueMilestoneRatio = lDueMilestonesCIARatios.Count > i ? (float)lDueMilestonesCIARatios[i] : 0.0f;
				float lAFutureMilestonesRatio = lFutureMilestonesCIARatios.Count > i ? (float)lFutureMilestonesCIARatios[i] : 0.0f;
				float lAnOtherRatio = 0.0f;

				// Page numbers are 1-based, hence i + 1.
				lCIAs.Add(new ProjectStatusReportRatioCIA(mControlState, i + 1, lABulletRatio, lAnAGRatio, lADueMilestoneRatio, lAFutureMilestonesRatio, lAnOtherRatio));
		}

			// The result is ordered as summary bullets, activity groups, due milestones, future
			// milestones, the empty other list, and then the per-page ratio items.
			FilterableCollection lAllCIAs = new FilterableCollection();
			lAllCIAs.AddRange(lActivityGroupCIAs);
			lAllCIAs.AddRange(lAGCIAs);
			lAllCIAs.AddRange(lDueMilestoneCIAs);
			lAllCIAs.AddRange(lFutureMilestoneCIAs);
			lAllCIAs.AddRange(lOtherCIAs);
			lAllCIAs.AddRange(lCIAs);

			// ViewHeight becomes the page count, which equals the cursor's final page number.
			mViewHeight = lOtherCIARatios.Count;

			mAvailableHeight = 0;
			return lAllCIAs;
		}

		/// <summary>
		/// Returns one fraction per page from page 1 to lCurrentPage. Pages before the section's
		/// start get 0 and full pages get 1; the starting page loses the height already used on it,
		/// and the last page loses its unused remainder, each clamped to [0, 1]. With a page height
		/// of 400, a start of page 1 at 100 and an end of page 2 at 200, page 1 gets 1 - 100/400 =
		/// 0.75 and page 2 gets 1 - 200/400 = 0.5. When start and end share a page, both deductions
		/// apply, so 100 to 250 gives 0.375.
		/// </summary>
		private ArrayList AssignRatios(int lInitialPage, int lCurrentPage, int lInitialHeight, int lCurrentHeight, int lPageHeight, bool lControlOnInitialPage)
		{
			// Shifting to 0-based values lets k index both the page and its list slot.
			lInitialPage--;
			lCurrentPage--;
			
			ArrayList lRatios = new ArrayList();
			for (int k = 0; k <= lCurrentPage; k++)
			{
				// If the section was pushed off its starting page, that page gets 0 rather than
				// being charged for space the section never used.
				if (k < lInitialPage || (k == lInitialPage && !lControlOnInitialPage))
					lRatios.Add(0.0f);
				else
				{
					lRatios.Add(1.0f);
					if (k == lInitialPage)
						lRatios[k] = (float)lRatios[k] - ((float)lInitialHeight / (float)(lPageHeight));
					if (k == lCurrentPage)
						lRatios[k] = (float)lRatios[k] - (float)(lPageHeight - lCurrentHeight) / (float)lPageHeight;
					// Clamping covers a cursor height beyond the page height, such as after the
					// activity group grid adds a header height.
					if ((float)lRatios[k] < 0.0f)
						lRatios[k] = 0.0f;
					if ((float)lRatios[k] > 1.0f)
						lRatios[k] = 1.0f;
				}
			}
			return lRatios;
		}
		
		/// <summary>
		/// Lays out one milestone grid from the cursor, returns the wrapped items and advances the
		/// cursor by reference; an empty list still reserves two header heights for the grid header
		/// and its no-data message.
		/// </summary>
		private FilterableCollection PaginateMilestoneGrid(ref int xbPageNumber, ref int xbHeightUsedOnPage, int xiPageHeight, FilterableCollection xiCIAs
			, ProjectStatusReportControlItemAssignment.eSubControlType xiType)
		{
			FilterableCollection lManagedItems = new FilterableCollection();

			if (xiCIAs.Count == 0)
			{
				// For example, HeaderRatio 0.05 on a fixed height of 540 reserves 2 * 27 = 54;
				// with 320 of 351 already used, 374 overflows, so the cursor moves to the next
				// page at 54.
				xbHeightUsedOnPage += 2 * (int)((mControlState as ProjectStatusReportControlState).HeaderRatio * ResizeManager.FixedSlideSize.Height);
				//If the grid + empty message will not fit on this page, increment the page and increase the height accordingly
				if (xbHeightUsedOnPage > xiPageHeight)
				{
					xbHeightUsedOnPage = 2 * (int)((mControlState as ProjectStatusReportControlState).HeaderRatio * ResizeManager.FixedSlideSize.Height);
					xbPageNumber++;
				}

				//Add the empty message
				ProjectStatusReportControlItemAssignment lEmptyCIA = new ProjectStatusReportControlItemAssignment(Interface.Instance.CurrentProject, eViewType.PROJECT_STATUS_REPORT, xiType, mControlState, xbPageNumber, null, null, null, null, 0, 0, 0f);
				// With no milestone to show, the item carries the current project and is flagged
				// to show the no-data label on the cursor's page.
				lEmptyCIA.ShowNoDataLabel = true;

				lManagedItems.Add(lEmptyCIA);

			}
			else
			{
				//1st step: we create a grid and determine its optimal size.
				ProjectStatusReportMilestoneGrid lGrid = new ProjectStatusReportMilestoneGrid(null, true);
				// Size and control state are applied before the column widths are refreshed, and
				// all three are in place before the grid is passed to GridHelper.Paginate.
				lGrid.Size = ResizeManager.FixedSlideSize;
				lGrid.UpdateControlState(mControlState);
				//Determine column widths for grid defined above
				lGrid.RefreshColumnWidths();

				// Header height uses the fixed slide size, as the empty branch does.
				int lHeaderHeight = (int)((mControlState as ProjectStatusReportControlState).HeaderRatio * ResizeManager.FixedSlideSize.Height);

				//2nd step: we paginate the CIA for this object.
				FilterableCollection lPaginatedItems = GridHelper.Paginate(
					lGrid, 
					xiCIAs, 
					lHeaderHeight, 
					eViewType.PROJECT_STATUS_REPORT, 
					xiPageHeight,
					null,
					null,
					null,
					null,
					PreviousCIAs(xiType),
					ref xbPageNumber,
					ref xbHeightUsedOnPage);

				// The raw grid items are stored rather than the wrapped ones, so on the next run
				// PreviousCIAs hands GridHelper.Paginate its own output.
				StoreCIAs(xiType, lPaginatedItems);
				//3rd step: we save the paginated items.
				foreach (GridControlItemAssignment lGCIA in lPaginatedItems)
				{
					// Each wrapped item gets the helper's handlers and a height ratio against the
					// fixed slide height; for example, 81 / 540 = 0.15.
					lManagedItems.Add(new ProjectStatusReportControlItemAssignment(lGCIA.DataItem, lGCIA.ViewType, xiType, mControlState, lGCIA.PageNumber, mDimensionsChangedHandler, mRepaginationRequiredHandler, mControlRefreshRequiredHandler, mControlDeletedHandler, lGCIA.Height, lGCIA.GridHeaderHeight, (float)lGCIA.Height / (float)ResizeManager.FixedSlideSize.Height));
				}
				
			}

			return lManagedItems;
		}

		/// <summary>
		/// Returns null when nothing is stored for the sub-control, as on the first run or after
		/// ClearStoredCIAs.
		/// </summary>
		protected FilterableCollection PreviousCIAs(ProjectStatusReportControlItemAssignment.eSubControlType xiSubControl)
		{
			Trace.Write(eTraceLevel.VERBOSE, "ProjectStatusReportHelper.PreviousCIAs() : Entry");

			FilterableCollection lCIAs = null;

			if (mStoredCIAs != null && mStoredCIAs.ContainsKey(xiSubControl))
				lCIAs = mStoredCIAs[xiSubControl] as FilterableCollection;
			
			Trace.Write(eTraceLevel.VERBOSE, "ProjectStatusReportHelper.PreviousCIAs() : Exit");
			return lCIAs;
		}

		/// <summary>
		/// Overwrites any earlier entry for the sub-control, so only the latest result is kept.
		/// </summary>
		protected void StoreCIAs(ProjectStatusReportControlItemAssignment.eSubControlType xiSubControl, FilterableCollection xiCIAs)
		{
			Trace.Write(eTraceLevel.VERBOSE, "ProjectStatusReportHelper.StoreCIAs() : Entry");
			if (mStoredCIAs == null)
				mStoredCIAs = new Hashtable();

			if (mStoredCIAs.ContainsKey(xiSubControl))
				mStoredCIAs[xiSubControl] = xiCIAs;
			else
				mStoredCIAs.Add(xiSubControl, xiCIAs);
			
			Trace.Write(eTraceLevel.VERBOSE, "ProjectStatusReportHelper.StoreCIAs() : Exit");
		}

		/// <summary>
		/// Clear CIAs stored for a particular subcontrol
		/// </summary>
		/// <param name="xiSubControl"></param>
		public void ClearStoredCIAs(ProjectStatusReportControlItemAssignment.eSubControlType xiSubControl)
		{
			Trace.Write(eTraceLevel.VERBOSE, "ProjectStatusReportHelper.ClearStoredCIAs() : Entry");

			// The next pagination of that grid then starts with no previous result.
			if (mStoredCIAs != null)
				mStoredCIAs.Remove(xiSubControl);
			
			Trace.Write(eTraceLevel.VERBOSE, "ProjectStatusReportHelper.ClearStoredCIAs() : Exit");
		}

		/// <summary>
		/// Clear CIAs for all subcontrols
		/// </summary>
		public void ClearStoredCIAs()
		{
			Trace.Write(eTraceLevel.VERBOSE, "ProjectStatusReportHelper.ClearStoredCIAs() : Entry");

			// On the next run, every grid paginates with no previous result.
			if (mStoredCIAs != null)
				mStoredCIAs.Clear();
			
			Trace.Write(eTraceLevel.VERBOSE, "ProjectStatusReportHelper.ClearStoredCIAs() : Exit");
		}
		
		/// <summary>
		/// Works like PaginateMilestoneGrid, except that a header height of 0 is passed to
		/// GridHelper.Paginate and one header height is added to the cursor afterwards.
		/// </summary>
		private FilterableCollection PaginateAGGrid(ref int xbPageNumber, ref int xbHeightUsedOnPage, int xiPageHeight, FilterableCollection xiCIAs)
		{
			FilterableCollection lManagedItems = new FilterableCollection();
			

			if (xiCIAs.Count == 0)
			{
				// Like the milestone grid, the empty activity group grid is measured against the
				// fixed slide size.
				xbHeightUsedOnPage += 2 * (int)((mControlState as ProjectStatusReportControlState).HeaderRatio * ResizeManager.FixedSlideSize.Height);
				//If the grid + empty message will not fit on this page, increment the page and increase the height accordingly
				if (xbHeightUsedOnPage > xiPageHeight)
				{
					xbHeightUsedOnPage = 2 * (int)((mControlState as ProjectStatusReportControlState).HeaderRatio * ResizeManager.FixedSlideSize.Height);
					xbPageNumber++;
				}

				//Add the empty message
				ProjectStatusReportControlItemAssignment lEmptyCIA = new ProjectStatusReportControlItemAssignment(Interface.Instance.CurrentProject, eViewType.PROJECT_STATUS_REPORT, ProjectStatusReportControlItemAssignment.eSubControlType.ActivityGroup, mControlState, xbPageNumber, null, null, null, null, 0, 0, 0f);
				lEmptyCIA.ShowNoDataLabel = true;

				lManagedItems.Add(lEmptyCIA);
			}
			else
			{
				//1st step: we create a grid and determine its optimal size.
				ProjectStatusReportAGGrid lGrid = new ProjectStatusReportAGGrid(null, true);
				lGrid.Size = ResizeManager.FixedSlideSize;
				lGrid.UpdateControlState(mControlState);
				//Determine column widths for grid defined above
				lGrid.RefreshColumnWidths();

				int lHeaderHeight = 0;

				//2nd step: we paginate the CIA for this object.
				FilterableCollection lPaginatedItems = GridHelper.Paginate(
					lGrid, 
					xiCIAs, 
					lHeaderHeight, 
					eViewType.PROJECT_STATUS_REPORT, 
					xiPageHeight,
					null,
					null,
					null,
					null,
					PreviousCIAs(ProjectStatusReportControlItemAssignment.eSubControlType.ActivityGroup),
					ref xbPageNumber,
					ref xbHeightUsedOnPage);

				StoreCIAs(ProjectStatusReportControlItemAssignment.eSubControlType.ActivityGroup, lPaginatedItems);
				
				//3rd step: we save the paginated items.
				foreach (GridControlItemAssignment lGCIA in lPaginatedItems)
				{
					lManagedItems.Add(new ProjectStatusReportControlItemAssignment(lGCIA.DataItem, lGCIA.ViewType, ProjectStatusReportControlItemAssignment.eSubControlType.ActivityGroup, mControlState, lGCIA.PageNumber, mDimensionsChangedHandler, mRepaginationRequiredHandler, mControlRefreshRequiredHandler, mControlDeletedHandler, lGCIA.Height, lGCIA.GridHeaderHeight, (float)lGCIA.Height / (float)ResizeManager.FixedSlideSize.Height));
				}
				// This can push the cursor beyond the page height; AssignRatios clamps the
				// resulting ratio to 1.
				xbHeightUsedOnPage += (int)((mControlState as ProjectStatusReportControlState).HeaderRatio * ResizeManager.FixedSlideSize.Height);
			}

			return lManagedItems;
		}

		/// <summary>
		/// Places all summary bullets on one page as a single block, measuring its height and
		/// moving the cursor past it, so the bullets are never split across pages.
		/// </summary>
		private FilterableCollection PaginateBullets(ref int xbPageNumber, ref int xbHeightUsedOnPage, int xiPageHeight, int xiPageWidth, FilterableCollection xiCIAs)
		{
			//Get the minumum number of lines
			//If there are fewer than 2 bullets, we need to add some dummy bullets to
			//make the bullet CIA layout.

			IBulletRO[] lBullets = new IBulletRO[xiCIAs.Count < 2 ? 2 : xiCIAs.Count];
			// Both loops share i, so padding starts after the last real bullet.
			int i = 0;
			// Records whether anything was already on the page before the bullets.
			int lInitialHeight = xbHeightUsedOnPage;
			foreach (ProjectStatusReportControlItemAssignment lPSRCIA in xiCIAs)
					lBullets[i++] = lPSRCIA.DataItem as IBulletRO;

			// Pads the array to two placeholder bullets for measurement only; they are never
			// turned into items.
			for (; i < 2; i++)
				lBullets[i] = new Bullet();

			// The measured value is rounded up and used as the block's height.
			float lIdealWidth = ControlLib.BulletBox.BulletBoxControl.GetIdealSize(lBullets, xiPageWidth, null, true);
			
			int lIdealHeight = (int)Math.Ceiling(lIdealWidth);
			int lHeaderHeight = (int)((mControlState as ProjectStatusReportControlState).HeaderRatio
				* ResizeManager.FixedSlideSize.Height);

			lIdealHeight += lHeaderHeight;
			xbHeightUsedOnPage += lIdealHeight;

			// In both branches the cursor is set to a full page, so the sections that follow see
			// the page as full; if the page already held content, the bullets also move to the
			// next page. For example, with 100 used, a 300 block and a page height of 351, the
			// bullets go to page 2 and the cursor is set to 351.
			if (xbHeightUsedOnPage > xiPageHeight)
			{
				//If there was something already on the page, create a new page
				if (lInitialHeight > 0)
				{
					xbPageNumber++;
					xbHeightUsedOnPage = xiPageHeight;
				}
				//If there was nothing already on the page, it is assumed
				//it won't fit on this page anyhow.  Just put the height to the
				//max so that the items that follow are pushed to the next page.
				else
					xbHeightUsedOnPage = xiPageHeight;
			}

			FilterableCollection lManagedItems = new FilterableCollection();

			// Each bullet gets the page as it stands after any move, together with the helper's
			// handlers and zero heights.
			foreach (ProjectStatusReportControlItemAssignment lPSRCIA in xiCIAs)
				lManagedItems.Add(new ProjectStatusReportControlItemAssignment(lPSRCIA.DataItem, lPSRCIA.ViewType, lPSRCIA.SubControlType, mControlState, xbPageNumber, mDimensionsChangedHandler, mRepaginationRequiredHandler, mControlRefreshRequiredHandler, mControlDeletedHandler, 0, 0, 0f));

			return lManagedItems;
		}

		public int AvailableHeight
		{
			get
			{
				return mAvailableHeight;
			}
			set
			{
				mAvailableHeight = value;
			}
		}

		public StatusReport StatusReport
		{
			get
			{
				return mStatusReport;
			}
			set
			{
				mStatusReport = value;
			}		
		}
	}
}
