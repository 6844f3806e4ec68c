#region using directives
using System;
using System.Reflection;

using TalraBex.Common;
using TalraBex.Common.Exceptions;
using TalraBex.ControlLib;
using TalraBex.ControlLib.Grid;
using TalraBex.DataModel;
using TalraBex.DataModel.UIState;
using TalraBex.ResizeLib;
using TalraBex.Utils.Trace;
#endregion

namespace TalraBex.Pagination
{
	/// <summary>
	/// Helper object for the Detail View. Contains code to paginate the grid.
	/// </summary>
	public class GridHelper : HelperBase, IDisposable
	{
		#region Fields
		/// <summary>
		/// The grid that's being paginated. An instance of this is used to work out what grid 'pages' look like.
		/// </summary>
		protected GridBase mPaginationGrid;
		#endregion
		
		#region Construction and Finalisation
		/// <summary>
		/// Constructor for the grid helper.
		/// </summary>
		/// <param name="xiControlState">The <see cref="ControlState"/> specifying how the grid is to be paginated.</param>
		/// <param name="xiView">The <see cref="eViewType"/> specifying how this object is being displayed.</param>
		public GridHelper(ControlState xiControlState, eViewType xiView) : base (xiControlState, xiView)
		{
			Trace.Write(eTraceLevel.DEBUG, LocalEncryptedStringTable.CNST_MODULE_ENTER_METHOD_MARKER + "ControlItemAssignment.GridHelper.GridHelper()"); //$NON-NLS-1$

			Trace.Write(eTraceLevel.DEBUG, LocalEncryptedStringTable.CNST_MODULE_LEAVE_METHOD_MARKER + "ControlItemAssignment.GridHelper.GridHelper()"); //$NON-NLS-1$
		}
		#endregion

		#region Operations
		/// <summary>
		/// Paginates a collection of items into accurately size control item assignments
		/// </summary>
		/// <returns>A collection of control item assignments spread over one or more pages.</returns>
		public override FilterableCollection Paginate()
		{
			Trace.Write(eTraceLevel.DEBUG, LocalEncryptedStringTable.CNST_MODULE_ENTER_METHOD_MARKER + "ControlItemAssignment.GridHelper.Paginate()"); //$NON-NLS-1$
			
			FilterableCollection ciaGrid = new FilterableCollection();
			// Only the first entry of mData is used as the grid data, and it must be a collection.
			if (mData == null || !(mData[0] is ITalraBexCollectionBaseRO))
				throw new ControllerException(eExceptionSeverity.Error, LocalEncryptedStringTable.CNST_CONTROL_UNABLE_TO_CONSTRUCT_GRID);

			ITalraBexCollectionBaseRO data = (ITalraBexCollectionBaseRO) mData[0];
			GridControlState gridControlState = mControlState as GridControlState;

			#region Create a grid to do the pagination from
			if (mPaginationGrid==null)
			{
				// Work out which type of grid to create to paginate.
				switch (mControlState.ControlType)
				{
					case eControlType.ActivityGroupSummary:
						mPaginationGrid=new ActivityGroupSummaryGrid(null,true);	
						break;
					case eControlType.ActionList:
						mPaginationGrid=new ActionListGrid(null,true);
						break;
					case eControlType.ContactList:
						mPaginationGrid=new ContactListGrid(null,true);
						break;
					case eControlType.IssueLog:
						mPaginationGrid=new IssueLogGrid(null,true);
						break;
					default:
						break;
				}
			}
			#endregion

			// now apply the grid properties to the grid
			mPaginationGrid.UpdateControlState(gridControlState);
			mPaginationGrid.SizeControlFromState();
			// The label height is taken off the grid height so that rows stop above the page
			// label.
			mPaginationGrid.Height -= GridHelper.LabelHeight;
			PropertyInfo hiddenProp=mPaginationGrid.ColumnHelper.GetHiddenProperty();

			// Pass every row from the grid into the cia collection, in the order they are stored.
			foreach(IProjectDataObjectBaseRO dataItem in data)
			{
				// The hidden property is found through reflection, so each data item must expose
				// it as a bool.
				if (!(bool)hiddenProp.GetValue(dataItem, null))
				{
					GridControlItemAssignment cia =  new GridControlItemAssignment(
						dataItem, // The dataobject being paginated.
						mView, // how is the data object going to be displayed?
						mControlState, // the control state to occupy
						1, // Set page number (by default) to 1
						false, // this is only used to whether extra height pages of one item need to be added as an extra page. We don't have to worry about this since two rows must fit in the working height of a slide based on our header and timeline calculations.
						null, // The dimensions changed event handler.
						null, // The pagination required handler - not used at the time of writing
						null, // The control refresh handler - not used at the time of writing
						null, // The pagination required handler.
						mPaginationGrid.ColumnHelper.GetParentEventSourceProperties(), // The list of sorted properties for this grid
						0,
						0,
						0
						);
					ciaGrid.Add(cia);
				}
			}

			#region Form the cia's into pages
		
			// Pagination starts on page one with nothing used; the shared routine then adds the
			// column header height.
			int heightUsedOnPage = 0;
			int pageNumber = 1;
			ciaGrid = Paginate(mPaginationGrid,ciaGrid,0, mView, mPaginationGrid.Height, DimensionsChangedHandler, RepaginationRequiredHandler,
				ControlRefreshRequiredHandler, ControlDeletedHandler, null,
				ref pageNumber, ref heightUsedOnPage);
			#endregion

			// And remember how many used this time round
			mViewHeight=pageNumber;

			gridControlState.ResetCurrentUserDefinedSortOrder();
			// Finally, return the list to the method caller. The list will be a Filterable Collection of ControlItemAssignments.
			return ciaGrid;
		}

		/// <summary>
		/// Method to paginate a collection of control item assignments
		/// </summary>
		/// <param name="xiGrid">The grid being paginated, as a grid which require to know their pages in advance... </param>
		/// <param name="xiCIAs">A collection of the control item assignments to paginate</param>
		/// <param name="xiExtraColumnHeaderHeight">Any extra height needed in a column header -allows for multiple row headers such as the timeline column in the Project Status Report</param>
		/// <param name="xiView">The ViewType requesting the cia's</param>
		/// <param name="xiPageHeight">The height of a page.</param>
		/// <param name="xiDimensionsChangedHandler">Handler to be called when dimensions are changed.</param>
		/// <param name="xiRepaginationRequiredHandler">Handler to be called when repagination is required.</param>
		/// <param name="xiControlRefreshRequiredHandler">Handler to be called when control refresh is required.</param>
		/// <param name="xiControlDeletedHandler">Handler to be called when control is deleted.</param>
		/// <param name="xiOldCIAs">Collection of CIA's that are being repaginated (and so already have values for page number and header height).</param>
		/// <param name="xbPageNumber">Returns the page number used.</param>
		/// <param name="xbHeightUsedOnPage">Returns the page height used in pixels.</param>
		/// <returns>(The paginated version of the input collection</returns>
		/// <remarks>This method sorts the control item assignments into pages based upon a grid view.</remarks>
		protected internal static FilterableCollection Paginate(GridBase xiGrid, FilterableCollection xiCIAs, int xiExtraColumnHeaderHeight, eViewType xiView, 
			int xiPageHeight, EventHandler xiDimensionsChangedHandler, 
			ControlItemAssignment.RepaginationRequired xiRepaginationRequiredHandler,
			ControlItemAssignment.ControlRefreshRequired xiControlRefreshRequiredHandler,
			ControlItemAssignment.RepaginationRequired xiControlDeletedHandler, FilterableCollection xiOldCIAs, 
			ref int xbPageNumber, ref int xbHeightUsedOnPage)
		{
			Trace.Write(eTraceLevel.DEBUG, LocalEncryptedStringTable.CNST_MODULE_ENTER_METHOD_MARKER + "ControlItemAssignment.GridHelper.Paginate()"); //$NON-NLS-1$
			bool lRepaginateAll = true;
			int lTotalHeightUsedOnPageIncludingColumnHeader;
			FilterableCollection lFilterableCollection = new FilterableCollection();

			// If we are paginating some CIAs we are repaginating, first add those ones (will not have seen their column headers, so
			// we need to lay down headers first).

			if (xiOldCIAs != null && xiOldCIAs.Count != 0)
			{
				GridControlItemAssignment lOldCIA = xiOldCIAs[0] as GridControlItemAssignment;
				if (lOldCIA != null)
				{
					lRepaginateAll = false;

					// Work out the column header height (known in this case)
					lTotalHeightUsedOnPageIncludingColumnHeader = xiExtraColumnHeaderHeight + lOldCIA.GridHeaderHeight;
					xbHeightUsedOnPage = xbHeightUsedOnPage + lTotalHeightUsedOnPageIncludingColumnHeader;
 
					foreach (ControlItemAssignment lOldCIA2 in xiOldCIAs)
					{
						lFilterableCollection.Add(
							// Create an updated CIA with all the details we now know, including the header height.
							CreateCIA(((IProjectDataObjectBaseRO)lOldCIA2.DataItem), xiView, lOldCIA2.Height, xiPageHeight, lTotalHeightUsedOnPageIncludingColumnHeader, lOldCIA.GridHeaderHeight,
							xiGrid, xiDimensionsChangedHandler, xiRepaginationRequiredHandler, xiControlRefreshRequiredHandler, xiControlDeletedHandler, 
							ref xbPageNumber, ref xbHeightUsedOnPage));
					}
				}
			}

			if (lRepaginateAll)
			{
				// No old CIAs - start from scratch.
				xiGrid.BindData(xiCIAs);

				// Work out the column header height - this can only be queried from the grid after data has been bound so we do it here.
				lTotalHeightUsedOnPageIncludingColumnHeader = xiExtraColumnHeaderHeight + xiGrid.HeaderHeight();
				xbHeightUsedOnPage = xbHeightUsedOnPage + lTotalHeightUsedOnPageIncludingColumnHeader;
 
				int lPageNumberUsedInPreviousRow=0;
				for (int i=0; i < xiGrid.RowCount; i++)
				{
					if (!xiGrid.RowFiltered(i))
					{
						// Work out what to do with this row.
						int lDataItemHeight = xiGrid.RowHeight(i);
						// Rows are capped at the grid's maximum row height before they are fitted
						// to a page.
						if (lDataItemHeight > xiGrid.MaxRowHeight)
							lDataItemHeight =xiGrid.MaxRowHeight;

						// A row after another on the same page loses one pixel, so the shared
						// border line is not counted twice; the two project status report grids
						// keep their full height.
						if (i!=0 && lPageNumberUsedInPreviousRow==xbPageNumber && !(xiGrid is ProjectStatusReportAGGrid) && !(xiGrid is ProjectStatusReportMilestoneGrid))
						{
							lDataItemHeight--;
						}
						lPageNumberUsedInPreviousRow=xbPageNumber;

						lFilterableCollection.Add(
							// Create an updated CIA with all the details we now know, including the header height.
							CreateCIA(((IProjectDataObjectBaseRO)xiGrid.GetDataObjectFromRowIndex(i)), xiView, lDataItemHeight, xiPageHeight, lTotalHeightUsedOnPageIncludingColumnHeader, 
							xiGrid.HeaderHeight(),	xiGrid, xiDimensionsChangedHandler, xiRepaginationRequiredHandler, xiControlRefreshRequiredHandler, xiControlDeletedHandler, 
							ref xbPageNumber, ref xbHeightUsedOnPage));
					}
				}
			}
			Trace.Write(eTraceLevel.DEBUG, LocalEncryptedStringTable.CNST_MODULE_LEAVE_METHOD_MARKER + "ControlItemAssignment.GridHelper.Paginate()"); //$NON-NLS-1$
			return lFilterableCollection;
		}


		/// <summary>
		/// Method to create correctly type CIA - specified as a separate method because we need this twice.
		/// </summary>
		/// <param name="xiDataItem"></param>
		/// <param name="xiView"></param>
		/// <param name="xiRowHeight"></param>
		/// <param name="xiPageHeight"></param>
		/// <param name="xiColumnHeaderHeight"></param>
		/// <param name="xiGridHeaderHeight"></param>
		/// <param name="xiGrid"></param>
		/// <param name="xiDimensionsChangedHandler"></param>
		/// <param name="xiRepaginationRequiredHandler"></param>
		/// <param name="xiControlRefreshRequiredHandler"></param>
		/// <param name="xiControlDeletedHandler"></param>
		/// <param name="xbPageNumber"></param>
		/// <param name="xbHeightUsedOnPage"></param>
		/// <returns></returns>
		protected static GridControlItemAssignment CreateCIA(IProjectDataObjectBaseRO xiDataItem, eViewType xiView, int xiRowHeight, int xiPageHeight, int xiColumnHeaderHeight,
			int xiGridHeaderHeight, GridBase xiGrid,
			EventHandler xiDimensionsChangedHandler, 
			ControlItemAssignment.RepaginationRequired xiRepaginationRequiredHandler,
			ControlItemAssignment.ControlRefreshRequired xiControlRefreshRequiredHandler,
			ControlItemAssignment.RepaginationRequired xiControlDeletedHandler,
			ref int xbPageNumber, ref int xbHeightUsedOnPage)
		{
			Trace.Write(eTraceLevel.DEBUG, LocalEncryptedStringTable.CNST_MODULE_ENTER_METHOD_MARKER + "ControlItemAssignment.GridHelper.CreateCIA()"); //$NON-NLS-1$
			// The row is cut to fit under the column header on an empty page. For example a page
			// of 400 with a header of 30 caps the row at 370.
			if (xiRowHeight > xiPageHeight - xiColumnHeaderHeight) // Row is larger than any possible page.
			{
				// If the row is too large, being the height of a column header plus the height of this row is more than the height of
				// a page, shrink the row to the maximum size that can be accommodated beside a column header. This is a much less
				// disruptive option seen on pagination, and can be used every time a pagination is done (provided we don't call it twice
				// for two different pages.)
				xiRowHeight = xiPageHeight - xiColumnHeaderHeight;
			}

			int lHeightPlusUsed = xbHeightUsedOnPage + xiRowHeight;
			// On overflow the new page holds the header plus this row, and the page number is
			// passed back by ref.
			if (lHeightPlusUsed > xiPageHeight)
			{
				lHeightPlusUsed = xiColumnHeaderHeight + xiRowHeight;
				xbPageNumber = xbPageNumber + 1;
			}

			GridControlItemAssignment lEachCia = new GridControlItemAssignment(
				xiDataItem, // The dataobject being paginated.
				xiView, // how is the data object going to be displayed?
				xiGrid.ControlState, // the control state to occupy
				xbPageNumber, // The next page number comparer
				false, // this is only used to whether extra height pages of one item need to be added as an extra page. We don't set this to true for grids as they will have at least 2 items on any page picked up in the if statement above.
				xiDimensionsChangedHandler, 
				xiRepaginationRequiredHandler,
				xiControlRefreshRequiredHandler,  
				xiControlDeletedHandler,
				xiGrid.ColumnHelper.GetParentEventSourceProperties(), 
				xiRowHeight, // The data item's height constant (since we know this has been calculated already)
				xiGridHeaderHeight,
				(float)xiRowHeight / (float)ResizeLib.ResizeManager.FixedSlideSize.Height
				);
			xbHeightUsedOnPage = lHeightPlusUsed;
			Trace.Write(eTraceLevel.DEBUG, LocalEncryptedStringTable.CNST_MODULE_LEAVE_METHOD_MARKER + "ControlItemAssignment.GridHelper.CreateCIA()"); //$NON-NLS-1$
			return lEachCia;
		}

		/// <summary>
		/// Required to implement IDisposable interface, GridHelpers hold references to grids, so it's useful to have this method ensure they go.
		/// </summary>
		public void Dispose()
		{
			// Setting the field to null lets Dispose be called more than once without disposing
			// the grid twice.
			if (mPaginationGrid!=null)
			{
				mPaginationGrid.Dispose();
			}
			mPaginationGrid=null;
		}
		#endregion

	}
}
