using System;
using System.Collections;
using System.Collections.Specialized;
using System.Reflection;
using System.Text;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using TalraBex.DataModel;
using TalraBex.DataModel.UIState;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Comparers;
using TalraBex.Commands;
using TalraBex.Commands.Helpers;
using TalraBex.PageControlLib;
using TalraBex.ControlLib;
using TalraBex.ControlLib.Events;
using TalraBex.ControlLib.BulletBox;
using TalraBex.ControlLib.Grid;
using TalraBex.ControlLib.Header;
using TalraBex.ControlLib.ProjectDirection;
using TalraBex.ControlLib.Timeline;
using TalraBex.Pagination;
using TalraBex.Language;
using TalraBex.Controller;
using static TalraBex.ConfigLibrary.CustomSettings;
using TalraBex.Common.Exceptions;
using TalraBex.Common;
using TalraBex.Utils.Trace;
using TalraBex.Utils;
using static TalraBex.DataModel.BulletHelper;
using TalraBex.DataModel.Objects.ReadOnly;
using Exception = System.Exception;


namespace TalraBex.ViewController
{
	/// <summary>
	/// Provides the base implementation for all ViewControllers derived in 
	/// TalraBex since they all use the same framework of working. 
	/// Bullet lists use the BulletListViewController which is also derived
	/// from this class.
	/// </summary>
	public abstract class ViewControllerBase : IDisposable
	{
		#region AsynchronousDelegate
		///<summary>
		///Delegate raised when the view has been repaginated
		///</summary>
		public delegate void RepaginationOccurred(object sender, EventArgs e);

		/// <summary>
		/// The event to be fired when a repagination occurs on the view
		/// </summary>
        public event RepaginationOccurred OnRepaginationOccurred;

        internal delegate object PasteContextDelegate(ePasteContext xiContext, Type xiObjectType, object xiFirstObjectToPaste);

		/// <summary>
		/// Delegate to be used for moving focus from one page control to another
		/// </summary>
		public delegate void PageMoveRequired(object sender, PageMoveEventArgs e);

		/// <summary>
		/// The event to be fired when a page move is required
		/// </summary>
		public event PageMoveRequired OnPageMoveRequired;

		/// <summary>
		/// Delegate to be used when a view change is required
		/// </summary>
		public delegate void ViewChangeRequired(object xiSender, ViewChangeEventArgs ixArgs);

		/// <summary>
		/// The event to be fired when a view change is required
		/// </summary>
		public event ViewChangeRequired OnViewChangeRequired;

		/// <summary>
		/// The event to be fired when a view name token or column headings are changed
		/// </summary>
		public event EventHandler OnNameTokenChangeOccurred;

		/// <summary>
		/// The event to be fired when the AG Legend colors are changed
		/// </summary>
		public event EventHandler OnAGLegendChange;

		/// <summary>
		/// Raise the AG legend change event
		/// </summary>
		protected void FireOnAGLegendChange(object sender, EventArgs e)
		{
			if(OnAGLegendChange != null)
			{
				OnAGLegendChange(sender, e);
			}
		}
        #endregion

        #region Constructors
        /// <summary>
		/// Constructor - determines the view type and instantiates the collections, handlers
		/// and data objects required
		/// </summary>
		/// <param name="xiViewType">The view type of the view we are controlling</param>
		public ViewControllerBase(eViewType xiViewType)
        {
            Trace.Write(eTraceLevel.T4, "Constructor");

            mPages = new ArrayList();
            mPageAssignments = new FilterableCollection();
            mDataCache = new Hashtable();
            mHelperCache = new Hashtable();
            mWeakContainer = new WeakViewControllerContainer(this);
            mUpdateDoneHandler = new Interface.UpdateCompleteEvent(DataUpdateComplete);

            mViewType = xiViewType;

            mState = Interface.Instance.CurrentProject.ViewState(ViewType);

            RegisterDataModelHandlers();

            Trace.Write(eTraceLevel.T4, "Constructor End");

        }

        /// <summary>
        /// Register the weak handlers for the project, view state and page header control state
        /// </summary>
        protected virtual void RegisterDataModelHandlers()
        {
            IProjectRO lProject = Interface.Instance.CurrentProject;
            ((IProjectDataObjectBaseRO)lProject).OnValueChanged += new DataObjectBase.ValueChangedEventHandler(mWeakContainer.Project_Changed);
            mState.ValueChanged += new ViewState.ValueChangedEventHandler(mWeakContainer.ViewState_Changed);

            ControlState lHeaderState = mState.GetControlState(eControlType.kPageHeader);
            if (lHeaderState != null)
            {
                lHeaderState.ValueChanged += new ControlStateBase.ValueChangedEventHandler(mWeakContainer.PageHeaderControlState_Changed);
            }
        }
        #endregion

        #region Private state variables
        
        protected ViewState mState;

        /// <summary>
		/// Flag to say whether this is the view we are currently looking at
		/// </summary>
		protected bool mActive;

		/// <summary>
		/// View type implemented by this controller
		/// </summary>
		protected eViewType mViewType;

		/// <summary>
		/// A collection of page wrappers that wrap the page controls and track their 
		/// start object and event handlers
		/// </summary>
		protected ArrayList mPages;

		/// <summary>
		/// Current page index
		/// </summary>
		protected int mIndex;

		/// <summary>
		/// Flag to indicate whether we are in the middle of a command batch that is being
		/// recorded to produce one command that encompasses many commands (as created by 
		/// each separate field changed command)
		/// </summary>
		protected bool mInCommandBatch;

		/// <summary>
		/// Depth of nested command batch execution
		/// </summary>
		private int mBatchDepth;

		/// <summary>
		/// indicates that the colours and fonts of the view should be updated during the next update
		/// </summary>
		protected bool mFireFontColourEventRequired;

		/// <summary>
		/// Queue to store commands that are executed while we are in a batch
		/// </summary>
		protected Queue mCommandQueue = new Queue();

		/// <summary>
		/// The name to be used for the undo/redo of this batch
		/// </summary>
		protected string mBatchUndoDescription = "";

		/// <summary>
		/// A flag that tells us when we need to repaginate the timeline view
		/// </summary>
		protected bool mRepaginationRequired = true;

		/// <summary>
		/// Flag indicating whether all pages need to be rebound since there may have been
		/// row position changes as well vertical position changes 
		/// (e.g. Activities in the Action List With Timeline)
		/// </summary>
		protected bool mRebindAllPages;

		/// <summary>
		/// Flag indicating that the header needs refreshing
		/// </summary>
		protected bool mHeaderRefreshRequired;

		/// <summary>
		/// A list of control controller added CommandBase's, keyed on the control refreshed
		/// </summary>
		protected ArrayList mControlRefreshEvents = new ArrayList();

		/// <summary>
		/// List of ControlItemAssignments (CIAs) created for each data attribute displayed
		/// on a page.  Maintained in 'page' order, not in control order
		/// </summary>
		protected FilterableCollection mPageAssignments;

		/// <summary>
		/// Record the CIAWrappers that have been added to this ViewController to ensure no duplication
		/// </summary>
		protected ArrayList mAddedCIAs = new ArrayList();

		/// <summary>
		/// Width of the current view.
		/// </summary>
		protected int mViewWidth = 1;

		/// <summary>
		/// Height of the current view.
		/// </summary>
		protected int mViewHeight = 1;

		/// <summary>
		/// This hashtable caches the data for a particular view, keyed on control type
		/// </summary>
		protected Hashtable mDataCache;

		/// <summary>
		/// This hashtable caches the pagination helpers to ensure the correct state is used for
		/// each control on a view
		/// </summary>
		protected Hashtable mHelperCache;

		/// <summary>
		/// A delegate to handle event subscribers for the delegate DataUpdateComplete
		/// </summary>
		protected Interface.UpdateCompleteEvent mUpdateDoneHandler;

		/// <summary>
		/// Flag to lock page builds
		/// </summary>
		protected bool mCurrentlyRepaginating;

		/// <summary>
		/// Flag to suppress data object events during a data update
		/// </summary>
		protected bool mDataUpdateInProgress;

        /// <summary>
        /// Container used to store the view controllers in a weak manner
        /// Events registered as object in C# are stored as weak references 
        /// but not the object that registered, so that they can be removed as
        /// part of the GC process.
        /// </summary>
        private WeakViewControllerContainer mWeakContainer;

        /// <summary>
        /// Flag to store whether the Status Dialogue has been initialised and populated
        /// to ensure the process is run once per instance
        /// </summary>
        private bool mGeneratedStatusDialogue;
        #endregion

        #region Public properties

        /// <summary>
		/// The title format to display (containing csv of tokens)
		/// </summary>
		public abstract string ViewTitleFormat {get;}

		/// <summary>
		/// The title to display
		/// </summary>
		public abstract string ViewTitle {get;}

        /// <summary>
		/// Return a string to modify the page label if there is an override
		/// </summary>
		public abstract string ViewTitleSortBy {get;}

		/// <summary>
		/// The help text to be displayed in the title bar
		/// </summary>
		public abstract string GetHelpString();

		/// <summary>
		/// The control state of the main body control of the view
		/// </summary>
		public abstract ControlState GetBodyControlState();

		/// <summary>
		/// Whether the view currently has hidden items
		/// </summary>
		public abstract bool HasHiddenItems();
		#endregion

		#region public methods
		/// <summary>
		/// Return the next page in the current view
		/// </summary>
		public virtual PageControlBase NextPage()
		{           
            Trace.Write(eTraceLevel.T4, "NextPage");

            PageControlBase lPage = null;
			// Moving never passes the first or last page. At either end the result is null and
			// mIndex is unchanged.
			if (mIndex < mPages.Count - 1)
			{
				lPage = GetPageFromWrapperCollection(++mIndex);
			}

            Trace.Write(eTraceLevel.T4, "NextPage End");

            return lPage;
		}

		/// <summary>
		/// Return the previous page in the current view
		/// </summary>
		public virtual PageControlBase PreviousPage()
		{
            Trace.Write(eTraceLevel.T4, "PreviousPage");

            PageControlBase lPage = null;
			if (mIndex > 0)
			{
				lPage = lPage = GetPageFromWrapperCollection(--mIndex);
			}

            Trace.Write(eTraceLevel.T4, "PreviousPage End");
            return lPage;
		}

		/// <summary>
		/// Returns the page at the specified index and sets that as the current
		/// index for the ViewController.
		/// </summary>
		/// <param name="xiIndex">The zero based index</param>
        /// <returns>The page at the index provided</returns>
        public PageControlBase PageAt(int xiIndex)
        {
            return PageAt(xiIndex, true);
        }

        /// <summary>
        /// Returns the page at the specified index and sets that as the current
        /// index for the ViewController.
        /// </summary>
        /// <param name="xiIndex">The zero based index</param>
        /// <param name="xiVisible">Whether we care about visibility</param>
        /// <returns>The page at the index provided</returns>
        public virtual PageControlBase PageAt(int xiIndex, bool xiVisible)
		{
            Trace.Write(eTraceLevel.T4, "PageAt");

            PageControlBase returnPage = null;

			// An out-of-range index first forces a repagination, since the page list may be stale.
			// The recursive call can only succeed, because the index has just been checked against
			// the new count.
			if (xiIndex < 0 || xiIndex >= mPages.Count)
			{
				Trace.Write(eTraceLevel.T2, "Out of range Page Reference in pagination.  Attempting repagination");
                //Try a repagination as this may have been a bad reference
                Repaginate(true);

                if (xiIndex >= 0 && xiIndex < mPages.Count)
				{
                    return PageAt(xiIndex, xiVisible);
				}
				else
				{
					// If the index is still out of range after repaginating, the exception reaches
					// the caller.
					throw new IndexOutOfRangeException("Repagination required: Page index out of range");
				}
			}
			else
			{ 
				// mIndex changes only for an index that is valid.
				mIndex = xiIndex;
                returnPage = GetPageFromWrapperCollection(xiIndex);
			}

            Trace.Write(eTraceLevel.T4, "PageAt End");
			return returnPage;
		}

		/// <summary>
		/// returns all the PageControlBase objects associated with this view
		/// </summary>
		public PageControlBase[] Pages
		{
			get
			{
				Trace.Write(eTraceLevel.T1, "Pages");

				PageControlBase[] arr = new PageControlBase[mPages.Count];
				int i = 0;
				foreach (PageControlWrapper pageWrapper in mPages)
				{
					arr[i] = pageWrapper.Page;
					i++;
				}
				return arr;
			}
		}

		/// <summary>
		/// Returns the page at the specified X,Y position and sets that as the 
		/// current index for the ViewController.
		/// </summary>
		/// <param name="xiColumn">The zero based column value</param>
		/// <param name="xiRow">The zero based row value</param>
		/// <param name="xiVisible">Whether we care about visibility</param>
		/// <returns>The page at the X,Y position provided</returns>
		public PageControlBase PageAt(int xiColumn, int xiRow, bool xiVisible)
		{
            Trace.Write(eTraceLevel.T4, "PageAt");

            PageControlBase returnPage = null;
			// Pages are held row by row, so (row, column) maps to row * ViewWidth + column. A
			// position off the grid returns null rather than forcing a repagination.
			int index = (xiRow * ViewWidth) + xiColumn;

			if (index >= 0 && index < mPages.Count)
			{
				returnPage = PageAt(index, xiVisible);
			}

            Trace.Write(eTraceLevel.T4, "PageAt End");

            return returnPage;
		}

		/// <summary>
		/// Release all the bitmaps for all the pages in the view
		/// </summary>
		public void RefreshAllBitmaps()
		{
			foreach (PageControlWrapper pageWrapper in mPages)
			{
				if(pageWrapper != null && pageWrapper.Page != null)
				{
					pageWrapper.Page.DisposeBitmap();

				}
			}
		}
		/// <summary>
		/// Retrieve the page at the given index, creating and binding it as required
		/// </summary>
		/// <param name="xiIndex">The index to retrieve</param>
		/// <returns>The page with that index</returns>
        protected PageControlBase GetPageFromWrapperCollection(int xiIndex)
        {
            Trace.Write(eTraceLevel.T4, "GetPageFromWrapperCollection");

            if (xiIndex < mPages.Count && xiIndex >= 0)
            {
                PageControlWrapper lWrapper = (PageControlWrapper)mPages[xiIndex];
                // Any failure while creating or binding leaves the wrapper dirty, so the next
                // request binds the page again. The exception is not passed on.
                try
                {
                    //Create the page if it's null
                    if (lWrapper.Page == null)
                    {
                        // Page controls are created only when first requested, and a new page is
                        // always bound.
                        lWrapper.Page = CreatePageControl(lWrapper.PageNumber);
                        lWrapper.IsDirty = true;

                    }

                    // InitialisePage runs on every request, not just when the page is dirty.
                    lWrapper.Page.InitialisePage();

                    if (lWrapper.IsDirty)
                    {
                        
                        //Default the dirty flag and bind the data
                        lWrapper.IsDirty = false;

                        //Make the page buffered if we are active
                        if(Active)
                        {
                            lWrapper.Page.EnableBitmapBuffer();
                        }

                        BindDataToPage(lWrapper.Page, (xiIndex + 1));

                        int pageNumber = xiIndex + 1;

                        //Recalculate the page number, if it's the multiple page view
                        if (ViewWidth > 1)
                        {
                            // The pages are stored row by row, but they are numbered down the
                            // columns first. With ViewWidth 2 and ViewHeight 3, index 3 is column
                            // 1, row 1, and becomes page 1 + 1 + 3 * 1 = 5.
                            int x1 = xiIndex;

                            //Calculate the page number
                            int x2 = x1 % ViewWidth;
                            int x3 = ((x1 - x2) / ViewWidth);
                            pageNumber = 1 + x3 + ViewHeight * x2;
                        }


                        lWrapper.Page.SetPageLabel(ViewTitleFormat, ViewTitle, ViewTitleSortBy, (mViewHeight * mViewWidth), pageNumber.ToString());

                    }
                }
                catch (Exception)
                {
                    //We just want to reset the dirty flag to ensure the data is bound to the page next time round
                    lWrapper.IsDirty = true;
                }
                Trace.Write(eTraceLevel.T4, "GetPageFromWrapperCollection End");

                return lWrapper.Page;
            }
            return null;
        }

        /// <summary>
        /// Destroy the ViewController and all related objects
        /// </summary>
        public void TidyUp()
        {

            // Shared grid state is released first.
            if (ActionListOverTimeEditorGrid.State != null)
            {
                ActionListOverTimeEditorGrid.State = null;
            }

            IDisposable disposer;
            foreach (object key in mHelperCache.Keys)
            {
                disposer = mHelperCache[key] as IDisposable;
                if (disposer != null)
                {
                    disposer.Dispose();
                }

            }

            mHelperCache.Clear();

            // The update-complete handler is detached while its field still holds it; the block
            // below drops the field.
            DisableEvents();

            if (mPages != null)
            {
                // Each page is disposed and destroyed before the wrappers are dropped.
                foreach (PageControlWrapper wrapper in mPages)
                {
                    if (wrapper.Page != null)
                    {
                        wrapper.Page.Dispose();
                        wrapper.Page.DestroyPage();
                        wrapper.Page = null;
                    }
                }

                mPages = new ArrayList();
                mAddedCIAs.Clear();
                mCommandQueue.Clear();
                mControlRefreshEvents.Clear();
                mDataCache.Clear();
                mHelperCache.Clear();
                mPageAssignments.Clear();
                mState = null;
                mUpdateDoneHandler = null;
                mWeakContainer = null;
            }
        }

        /// <summary>
        /// Disables events associated with this view controller
        /// </summary>
        public void DisableEvents()
        {
            Interface.Instance.OnUpdateComplete -= mUpdateDoneHandler;
        }

        /// <summary>
        /// Take the page given and bind it with the appropriate data
        /// </summary>
        /// <param name="xiPage">The page to be bound</param>
        /// <param name="xiPageNo">The page number to be of concern</param>
        protected virtual void BindDataToPage(PageControlBase xiPage, int xiPageNo)
        {
            string page = "PageNumber";
            // repeatingMax is the last page number in the row that holds xiPageNo. With ViewWidth
            // 2, page 5 gives ceil(2.5) * 2 = 6 and repeatingMin 5, so assignments on pages 5 and
            // 6 are bound.
            int repeatingMax = ((int)Math.Ceiling((float)xiPageNo / (float)ViewWidth)) * ViewWidth;
            int repeatingMin = repeatingMax - ViewWidth + 1;

            TalraBexPropertyRangeFilter lRepeatFilter = new TalraBexPropertyRangeFilter(repeatingMin, repeatingMax, page, typeof(ControlItemAssignment));
            FilterableCollection lTempAssignments = mPageAssignments.Filter(lRepeatFilter);

            string prop = "AppliesToAllPages";

            TalraBexPropertyFilter lSinglePageFilter = new TalraBexPropertyFilter(true, prop, typeof(ControlItemAssignment));
            // Assignments flagged as page-repeating are added whatever their page number, so they
            // appear on every page.
            lTempAssignments.AddRange(mPageAssignments.Filter(lSinglePageFilter));

            if(xiPage != null)
            {
                xiPage.PageNumber = xiPageNo;
                xiPage.TotalPageNumber = ViewWidth * ViewHeight;
                xiPage.BindControlItemAssignmentsDelayed(lTempAssignments);
            }
        }

        /// <summary>
        /// Retrieve the control at the given mouse position
        /// </summary>
        public TalraBexComplexControlBase GetControlFromPosition(Point xiMousePosition)
        {
            TalraBexComplexControlBase control = null;

            foreach (PageControlWrapper pageWrapper in mPages)
            {
                if (pageWrapper.Page == null) continue;
                Point lPage = pageWrapper.Page.PointToClient(xiMousePosition);
                // The mouse point is tested in each page's client coordinates. If no page contains
                // it, the focused page is asked instead.
                if (new Rectangle(new Point(0, 0), pageWrapper.Page.Size).Contains(lPage))
                {
                    control = pageWrapper.Page.GetControlFromPosition(xiMousePosition);
                    break;
                }
            }

            //If we haven't found a control by an implicit mouse position match, 
            //make sure there's no active page with the selection
            if (control == null && ActivePage() != null)
            {
                control = ActivePage().GetControlFromPosition(xiMousePosition);
            }

            return control;

        }

        public IProjectDataObjectBaseRO GetDataObjectFromPosition(Point xiMousePosition)
        {
            Trace.Write(eTraceLevel.T4, "GetDataObjectFromPosition");

            IProjectDataObjectBaseRO objectSelected = null;

            PageControlBase page = PageAtPoint(xiMousePosition);
            if (page != null)
            {
                objectSelected = page.GetDataObjectFromPosition(xiMousePosition);
            }

            Trace.Write(eTraceLevel.T4, "GetDataObjectFromPosition End");

            return objectSelected;
        }
        #endregion

		/// <summary>
		/// Get/Set the active flag of the view we are controlling
		/// </summary>
		public bool Active
		{
			get
			{
				return mActive;
			}
			set
			{
				if (!value)
				{
					foreach (object o in mPages)
					{
						PageControlWrapper pageWrapper = (PageControlWrapper)o;
					}
				}
				else
				{
					//Re-enable the bitmap buffer of the existing pages when we are activating
					foreach (PageControlWrapper pageWrapper in mPages)
					{
						if (pageWrapper.Page != null)
						{
							pageWrapper.Page.EnableBitmapBuffer();
						}
					}
				}
				mActive = value;
			}
		}

		/// <summary>
		/// Return the number of pages in the current view
		/// </summary>
		public int PageCount
		{
			get
			{
				return mPages.Count;
			}
		}

		/// <summary>
		/// Return the view name
		/// </summary>
		public string ViewName
		{
			get
			{
                Trace.Write(eTraceLevel.T5, "ViewName");

				return ViewTypeName(mViewType);
			}
		}

		/// <summary>
		/// Return the view name
		/// </summary>
		public static string ViewTypeName(eViewType xiViewType)
		{
            Trace.Write(eTraceLevel.T4, "ViewTypeName");
			string retString = "";
			switch (xiViewType)
			{
				case eViewType.kActivityGroupDetailView:
					retString = StringCache.Instance["strAGDHeaderTemplate"];
					break;				
				case eViewType.kActivityGroupSummaryView:
					retString = StringCache.Instance["strAGSHeaderTemplate"];
					break;				
				case eViewType.kActionListView:
					retString = StringCache.Instance["strActionListHeaderTemplate"];
					break;				
				case eViewType.kActionListWithTimelineView:
					retString = StringCache.Instance["strALOTHeaderTemplate"];
					break;				
				case eViewType.kKeyEvents:
					retString = StringCache.Instance["strKeyEventsHeaderMask"];
					break;				
				case eViewType.kActionListOverTime:
					retString = StringCache.Instance["strAOTHeaderTemplate"];
					break;				
				case eViewType.kProjectDirection:
					retString = StringCache.Instance["strProjectDirectionHeaderMask"];
					break;				
				case eViewType.kStatusReport:
					retString = StringCache.Instance["strStatusReportHeaderMask"];
					break;				
				case eViewType.kGantt:
					retString = StringCache.Instance["strGanttHeaderMask"];
                    break;
                case eViewType.kFundingContingencyView:
                    retString = StringCache.Instance["strBudgetHeaderMask"];
                    break;
                case eViewType.kIssueLog:
                    retString = StringCache.Instance["strIssueLogHeaderMask"];
                    break;
                case eViewType.kContactListView:
                    retString = StringCache.Instance["strContactListHeaderMask"];
                    break;
                case eViewType.kExecutiveSummaryView:
                    retString = StringCache.Instance["strExecutiveSummaryMask"];
                    break;
                case eViewType.kText:
                    retString = StringCache.Instance["strTextMask"];
                    break;
                case eViewType.kActionPlan:
                    retString = StringCache.Instance["strActionListHeaderMask"];
                    break;

            }
            Trace.Write(eTraceLevel.T4, "ViewTypeName End");

            return retString;
		}

        /// <summary>
		/// Return the view type
		/// </summary>
        public eViewType ViewType
        {
            get
            {
                return mViewType;
            }
        }

		/// <summary>
		/// The number of pages across the view
		/// </summary>
		public int ViewWidth
		{
			get
			{
				return mViewWidth;
			}
		}

		/// <summary>
		/// The number of pages down the view
		/// </summary>
		public int ViewHeight
		{
			get
			{
				return mViewHeight;
			}
		}

		///<summary>
		///Return the data objects to perform data logic pagination by derived classes
		///</summary>
		public ViewState State
		{
			get
			{
				return mState;
			}
			set
			{
				mState = value;
			}
		}

		/// <summary>
		/// Retrieve the data appropriate for the View that we are creating
		/// </summary>
		protected virtual void RetrieveData(ControlState xiControl)
		{
            Trace.Write(eTraceLevel.T4, "RetrieveData");

			if (xiControl.ControlType == eControlType.kPageHeader)
			{
				if (Interface.Instance.CurrentProject != null)
				{
					//in this case we use the component tokens as the 'data' - there is no actual 1-1 hierarchical data
					//we could use the split end of the control items, but this would mean it would be a table lookup
					//for each control item, whereas this way is just a pagination function with the IBullet interface
					mDataCache[xiControl.ControlType] = Interface.Instance.CurrentProject.Bullets;
				}

			}
			else
			{
				throw new InvalidParameterException(eExceptionSeverity.kSevere, "Invalid control requested for page header");
			}

            Trace.Write(eTraceLevel.T4, "RetrieveData");
		}


        /// <summary>
		/// Determines whether the given page control belongs to this view
		/// </summary>
		public bool ContainsPageControl(PageControlBase lPageControl)
		{
			bool found = false;
			foreach (PageControlWrapper wrapper in mPages)
			{
				if(wrapper.Page == lPageControl)
				{
					found = true;
					break;
				}
			}
			return found;
		}


		#region ViewController methods
		protected virtual PageControlBase CreatePageControl(int xiPage)
		{
			return null;
		}

		/// <summary>
		/// Initialise and repaginate the view
		/// </summary>
		public void LoadView()
		{
            Trace.Write(eTraceLevel.T4, "LoadView");

            lock (this)
			{
				// An empty page list always triggers pagination, even when no repagination is
				// flagged.
				if (mRepaginationRequired || mPages.Count == 0)
				{
					Repaginate(true);
				}
				foreach (PageControlWrapper pageWrapper in mPages)
				{
                    if (pageWrapper.Page != null)
                    {
                        pageWrapper.Page.EnableBitmapBuffer();
                    }
				}
			}

			Trace.Write(eTraceLevel.T4, "LoadView End");

		}

		///<summary>
		///The header is regenerated when we switch programmes so we need to go to the first text box
		///</summary>
		public void FocusOnTitle()
		{
			if(mPages != null && mPages.Count > 0)
			{
				PageControlWrapper lWrapper = mPages[0] as PageControlWrapper;
				if(lWrapper != null)
				{
					PageControlBase lPage = lWrapper.Page;
					if(lPage != null)
					{
						lPage.FocusOnTitle();
					}
				}
			}
		}

		/// <summary>
		/// Retrieve the pagination helper - virtual so we can use different sorting or
		/// an extended paginationHelper class to hide rows
		/// </summary>
		/// <param name="xiControlState">The UIState object associated with the control type</param>
		/// <param name="xiView">The view we are paginating for</param>
		protected virtual HelperBase GetPaginationHelper(ControlState xiControlState, eViewType xiView)
		{
            Trace.Write(eTraceLevel.T4, "GetPaginationHelper");

            HelperBase retHelper = null;

			//If we have created a helper already, return that to maintain state
			if (mHelperCache.ContainsKey(xiControlState))
			{
				retHelper = mHelperCache[xiControlState] as HelperBase;
			}
			else
			{
				switch (xiControlState.ControlType)
				{
					case eControlType.kPageHeader:
						retHelper = new PageHeaderHelper(xiControlState, xiView);
						break;
					// Only page header controls are handled here. Derived controllers supply
					// helpers for the other control types.
					default:
						throw new ControllerException(eExceptionSeverity.kCritical, "Unrecognised View Controller - unable to retrieve paginationHelper - Creation failed");

				}

				//Rebind the events
				retHelper.ControlRefreshRequiredHandler = new ControlItemAssignment.ControlRefreshRequired(ControlRefreshRequiredDelayed);
				retHelper.RepaginationRequiredHandler = new ControlItemAssignment.RepaginationRequired(ViewRepaginationRequired);
				//We need to repaginate when a CIA is deleted for some control types (Page Footers for example)
				retHelper.ControlDeletedHandler = new ControlItemAssignment.RepaginationRequired(CIADeleted);
				retHelper.DimensionsChangedHandler = null; 

                //Cache the new helper
				mHelperCache[xiControlState] = retHelper;
			}

            Trace.Write(eTraceLevel.T4, "GetPaginationHelper End");
            return retHelper;
		}
		#endregion

		#region data management/event handling
		/// <summary>
		/// Called when the data in our model is updated and we need to repaginate
		/// </summary>
		protected void DataUpdateComplete()
		{
            Trace.Write(eTraceLevel.T4, "DataUpdateComplete");

            // This guards against re-entry. A repagination that raises data events must not run
            // this handler a second time.
            if (!mDataUpdateInProgress)
			{
				try
				{
					mDataUpdateInProgress = true;

					//Dereference ourselves from the DataModel as we no longer require the next bullet callback
					Interface.Instance.OnUpdateComplete -= mUpdateDoneHandler;

					//Repaginate if we need to - the update may have stopped us from having a view
					if (mRepaginationRequired)
					{
                        // Passing true paginates even though the data model may still report an
                        // update in progress. The handler has already unsubscribed, so it would
                        // not be called again.
                        Repaginate(true, false);

						if (mFireFontColourEventRequired)
						{
							ApplicationStateManager.Instance.FireProjectFontOrColourHasChangedEvent();
							mFireFontColourEventRequired = false;
						}
					}
				}
				finally
				{
					mDataUpdateInProgress = false;
					// Refresh requests gathered since the last update are taken as handled by this
					// pass, even when no repagination was needed.
					mControlRefreshEvents.Clear();
				}
			}
            Trace.Write(eTraceLevel.T4, "DataUpdateComplete End");
        }

        public bool RepaginationRequired
        {
            get
            {
                return mRepaginationRequired;
            }
        }

		/// <summary>
		/// Public version of repagination that pages if not initialised
		/// </summary>
		public void Repaginate(bool xiRepaginateIfInactive)
		{            
            //Don't do anything if the repagination is already flagged as required,
            //as we are already updating.
            if(!mRepaginationRequired || xiRepaginateIfInactive)
            {
                Repaginate(false, xiRepaginateIfInactive);
            }
		}

		/// <summary>
		/// Repaginate the bullet list we are observing - suspend updates until we know
		/// the data has finished updating to ensure only one repagination per update
		/// </summary>
        protected void Repaginate(bool xiRepaginateIfUpdating, bool xiRepaginateIfInactive)
        {
            // While pagination of the active view is suspended, an active controller does nothing
            // here. The flags are left as they are, so no deferred update is scheduled.
            if (!Interface.Instance.ActiveViewPaginationSuspended || !Active)
            {
                // The flag is cleared before the checks that follow. Any path that cannot paginate
                // now sets it again below and subscribes to the update-complete event.
                mRepaginationRequired = false;
                // A nested call made during RepaginateInternal returns at once.
                // ViewRepaginationRequired records such requests so they are run later.
                if (mCurrentlyRepaginating)
                {
                    Trace.Write(eTraceLevel.T2, "Repagination is waiting as the current view is still being paginated " + GetType().ToString());
                    return;
                }

                if (!Interface.Instance.UpdatingFlag || xiRepaginateIfUpdating)
                {
                    if (mActive || xiRepaginateIfInactive)
                    {
                        // Don't page if we're in a find-and-replace, since this may be triggered by a data change
                        if (!Interface.Instance.FindReplaceFlag)
                        {
                            lock (this)
                            {
                                try
                                {
                                    mCurrentlyRepaginating = true;
                                    RepaginateInternal();
                                }
                                finally
                                {
                                    mCurrentlyRepaginating = false;
                                }
                            }
                            // Only a completed pagination skips the deferral below.
                            return;
                        }
                    }
                }

                //This must have failed the find and replace or updating test
                Interface.Instance.OnUpdateComplete -= mUpdateDoneHandler;
                Interface.Instance.OnUpdateComplete += mUpdateDoneHandler;
                mRepaginationRequired = true;
            }
        }

		/// <summary>
		/// Pagination begins here after the DataModel has returned all the appropriate items
		/// </summary>
		protected virtual void RepaginateInternal()
		{
            Trace.Write(eTraceLevel.T4, "RepaginateInternal");

			//Update the data objects for both data-logic pagination
			int repaginateStage = 0;

			try
			{
                //Early return if we have no content for the view
                if (mState == null)
                {
                    return;
                }

                //Reset the view dimensions
				mViewHeight = 1;
				mViewWidth = 1;

				//Store all the items as we create them
				FilterableCollection allItemAssignments = new FilterableCollection();

				repaginateStage = 1;

				//Enumerate all the controls on the view to be paginated and create the helpers for each control type
				foreach (eControlType effectControlType in mState.Controls())
				{
					ControlState lControl = mState.GetControlState(effectControlType);
					RetrieveData(lControl);

					//Call in to each of the helpers in the Repaginate method to ensure that the all the lists have 
					//been populated from the database first
					HelperBase lPageHelper = GetPaginationHelper(lControl, ViewType);

					// The date column controls cache a ListDictionary of three collections, not a
					// single collection. All three are fed to the same helper.
					if (effectControlType == eControlType.kColumnStartDate || effectControlType == eControlType.kColumnEndDate)
					{
						ListDictionary colDictionary = (ListDictionary)mDataCache[effectControlType];
						lPageHelper.ClearViewData();
						lPageHelper.AddViewData((ITalraBexCollectionBaseRO)colDictionary["AllEvents"]);
						lPageHelper.AddViewData((ITalraBexCollectionBaseRO)colDictionary["Objectives"]);
						lPageHelper.AddViewData((ITalraBexCollectionBaseRO)colDictionary["Issues"]);
					}
					else
					{
						ITalraBexCollectionBaseRO lDataCollection = (ITalraBexCollectionBaseRO)mDataCache[effectControlType];

						lPageHelper.ClearViewData();
						lPageHelper.AddViewData(lDataCollection);
					}

					//For the Action List the paginationHelper may need to use the same data over and over
					//one for each panel.  It must retain the original data for this purpose, but only
					//re paginate if it needs to
					if (mActive || (!(lPageHelper is PageHeaderHelper || lPageHelper is ProjectDirectionHelper)))
						{
						//Paginate the data and retrieve the page control associations
						FilterableCollection collection = lPageHelper.Paginate();

						allItemAssignments.AddRange(collection);
					}

					mViewWidth = (lPageHelper.ViewWidth > mViewWidth ? lPageHelper.ViewWidth : mViewWidth);
					mViewHeight = (lPageHelper.ViewHeight > mViewHeight ? lPageHelper.ViewHeight : mViewHeight);
				}
				repaginateStage = 2;

				//Now sort the control item assignment by page and sort order - a straight sort page no then sort order
				ArrayList sortedAssignments = StableSort.Sort(allItemAssignments, new CIAComparer());
				ArrayList cachedAssignments = StableSort.Sort(mPageAssignments, new CIAComparer());
				ArrayList cachedPageNumbers = new ArrayList();

				int i = 0;
				int pageno = 0;
				bool assoc = false;

                repaginateStage = 3;

                //Build a cache of control assignments to pages that were in the old pagination
                //to ensure we only render the pages that have changed or where new pages have been inserted
				foreach (ControlItemAssignment lCurrentAssignment in sortedAssignments)
				{
					assoc = true;

					// Assignments are sorted by page, so pageno only ever rises. In the listed
					// views a page change can push items up onto earlier pages, so every new page
					// number is flagged and the comparison with the cached list is skipped.
					if (lCurrentAssignment.PageNumber >= pageno)
					{
						pageno = lCurrentAssignment.PageNumber;

						//For action lists and status, repagination is more complicated as an increase in height of one activity can
						//result in upward redistribution of the pagination
						if (ViewType == eViewType.kActionListView ||
							ViewType == eViewType.kActionListWithTimelineView ||
							ViewType == eViewType.kProjectDirection ||
							ViewType == eViewType.kStatusReport ||
							ViewType == eViewType.kGantt)
						{
                            repaginateStage = 4;

							// A page number of 0 marks page 1 as changed, since only numbers from
							// 1 select a wrapper below.
							if(pageno == 0)
							{
								cachedPageNumbers.Add(1);
							}

							if (!cachedPageNumbers.Contains(pageno))
							{
								cachedPageNumbers.Add(pageno);
							}

							continue;
						}
					}

					// Assignments beyond the end of the previous pagination are new, so their page
					// is always redrawn.
					if (i >= cachedAssignments.Count)
					{
						if (!cachedPageNumbers.Contains(pageno))
						{
							cachedPageNumbers.Add(pageno);
						}
					}
					else
					{
                        repaginateStage = 5;

						ControlItemAssignment lCachedAssignment = (ControlItemAssignment)cachedAssignments[i];

						//In the cached pages the new assignment was to be placed on a previous page
						//add the cached assignment page to the changed collection to ensure it is updated
						if (lCurrentAssignment.PageNumber > lCachedAssignment.PageNumber)
						{                         
                            if (!cachedPageNumbers.Contains(lCurrentAssignment.PageNumber))
							{
								cachedPageNumbers.Add(lCurrentAssignment.PageNumber);
							}

							if (!cachedPageNumbers.Contains(lCachedAssignment.PageNumber))
							{
								cachedPageNumbers.Add(lCachedAssignment.PageNumber);
							}
						}
						else if ((cachedAssignments.Count > i) && !cachedPageNumbers.Contains(lCachedAssignment.PageNumber))
						{
                            repaginateStage = 6;

							//Flag the cache records that are the old pages - i.e. new or different.
							if (cachedAssignments.Count > 0)
							{
								// Any difference in page, data item or height, or a dirty cached
								// record, marks the old page. The new page is marked too when the
								// item has moved.
								if (i < cachedAssignments.Count 
                                    && (lCurrentAssignment.PageNumber != lCachedAssignment.PageNumber
									|| lCurrentAssignment.DataItem != lCachedAssignment.DataItem
                                    || lCurrentAssignment.Height != lCachedAssignment.Height
                                    || lCachedAssignment.Dirty))
								{
                                    int oldPageNumber = lCachedAssignment.PageNumber;
									if (!cachedPageNumbers.Contains(oldPageNumber))
									{
										cachedPageNumbers.Add(oldPageNumber);
                                        // The current assignment is marked dirty only the first
                                        // time its old page is flagged. The cached record's dirty
                                        // flag is then cleared.
                                        lCurrentAssignment.Dirty = true;
									}

                                    lCachedAssignment.Dirty = false;
									
									int newPageNumber = lCurrentAssignment.PageNumber;
                                    if(newPageNumber != oldPageNumber && !cachedPageNumbers.Contains(newPageNumber))
                                    {
                                        cachedPageNumbers.Add(newPageNumber);
                                    }
                                }
							}
							else
							{
								if (!cachedPageNumbers.Contains(lCurrentAssignment.PageNumber))
								{
									cachedPageNumbers.Add(lCurrentAssignment.PageNumber);
								}
							}
						}
					}
					i++;
				}

                //If we have more cached assignments than we have new, we need to 
                //flag the last page to redraw in order to clear the page
                if (cachedAssignments.Count > sortedAssignments.Count)
                {
                    if (!cachedPageNumbers.Contains(pageno))
                    {
                        cachedPageNumbers.Add(pageno);
                    }
                }

                repaginateStage = 7;

                if (ViewType == eViewType.kActionListWithTimelineView) // Page numbers are per row - when we have subsequent multiple pages
				{														// we must flag related pages as dirty - not just the end page

                    for (int y = 1; y <= (mViewHeight * mViewWidth); y++)
                    {
                        if (cachedPageNumbers.Contains(y))
                        {
                            repaginateStage = 8;

                            // z is the first page of y's row. With mViewWidth 3, y 5 gives 5 - (4
                            // % 3) = 4, so pages 4 to 6 are flagged.
                            int z = y - ((y - 1) % mViewWidth);

                            for (int x = z; x < (z + mViewWidth); x++)
                            {
                                if (!cachedPageNumbers.Contains(x))
                                {
                                    cachedPageNumbers.Add(x);
                                }
                            }
                        }
                    }
                }

                repaginateStage = 9;

                //If the loop above found no assignments i.e.  context switching, all pages are now dirty - flag all
                if (!assoc)
                {
                    foreach (PageControlWrapper wrapper in mPages)
                    {
                        if (!cachedPageNumbers.Contains(wrapper.PageNumber))
                        {
                            cachedPageNumbers.Add(wrapper.PageNumber);
                        }
                    }
                }

                repaginateStage = 10;

                //Set the cache collection dirty flag for those wrappers that match observed cached pages
                foreach (int index in cachedPageNumbers)
                {
                    // Page numbers are one based. Numbers outside 1..mPages.Count, including 0,
                    // are ignored.
                    if (mPages.Count >= index && mPages.Count > 0 && index > 0)
                    {
                        ((PageControlWrapper)mPages[index - 1]).IsDirty = true;
                        //Set the Rebinding flag for the Action List With Timeline
                        if (this is ActionListOverTimeViewController)
                        {
                            ((PageControlWrapper)mPages[index - 1]).Page.RebindIfDataEqual = true;
                        }
                    }
                }

                repaginateStage = 11;

                //Clear the cache of page assignments and assign it to the current
                //control assignments for the next repagination.
                cachedAssignments.Clear();
                sortedAssignments.Clear();

                //Clear the event handlers on all instances of the old collection
                foreach (ControlItemAssignment lAssignment in mPageAssignments)
                {
                    lAssignment.ClearHandlers();
                }

                mPageAssignments.Clear();
                mPageAssignments.AddRange(allItemAssignments);

                repaginateStage = 12;

                //Create new PageWrappers, reusing/destroying pages as required
                int lPageNumber = 1;

                //Change if our collection is too small/large for the number of pages required
                if (mPageAssignments.Count >= 0)
                {
                    // The page count is the product of the largest width and the largest height
                    // reported by any helper.
                    int newPageCount = mViewHeight * mViewWidth;

                    //mPageAssignments will not contain extra pages if there are pages chosen on which
                    //no items are displayed
                    if (mPages != null && mPages.Count != 0)
                    {
                        // Wrappers are added or removed at the end only, so existing page controls
                        // and their bitmaps are kept where possible.
                        if (newPageCount > mPages.Count - 1)
                        {
                            repaginateStage = 13;

                            lPageNumber = mPages.Count + 1;
                            for (; lPageNumber <= newPageCount; lPageNumber++)
                            {
                                mPages.Add(new PageControlWrapper(null, lPageNumber, this));
                            }
                        }
                        else if (newPageCount <= mPages.Count - 1)
                        {
                            repaginateStage = 14;

                            lPageNumber = mPages.Count;

                            //Destroy the pages first
                            for (; lPageNumber > newPageCount; lPageNumber--)
                            {
                                if (((PageControlWrapper)mPages[lPageNumber - 1]).Page != null)
                                {
                                    ((PageControlWrapper)mPages[lPageNumber - 1]).Page.DestroyPage();
                                }
                                mPages.RemoveAt(lPageNumber - 1);
                            }
                        }
                    }
                    else
                    {
                        repaginateStage = 15;

                        mPages.Clear();
                        lPageNumber = 1;
                        for (; lPageNumber <= newPageCount; lPageNumber++)
                        {
                            mPages.Add(new PageControlWrapper(null, lPageNumber, this));
                        }
                    }

                }
                else
                {
                    repaginateStage = 16;

                    mPages.Clear();
                    mPages.Add(new PageControlWrapper(null, 1, this));
                }

                //Flag all pages to rebind if the ViewController mandates
                if (mRebindAllPages)
                {
                    repaginateStage = 17;

                    foreach (PageControlWrapper wrapper in mPages)
                    {
                        if (wrapper.Page != null)
                        {
                            wrapper.Page.RebindIfDataEqual = true;
                        }
                    }
                }

                //Reassign the ViewHeight variable to ensure that the next/previous pages
                //can work properly, even in the one page buffer situation
                mViewHeight = mPages.Count / mViewWidth;

                //Fire the OnRepaginationOccurred delegate to refresh the view
                //if it is currently active
                if (mActive)
                {
                    // The active flag is checked again under the lock, so a view that was
                    // deactivated in the meantime raises no repagination event.
                    lock (this)
                    {
                        if (mActive)
                        {
                            if (OnRepaginationOccurred != null)
                            {
                                repaginateStage = 18;
                                OnRepaginationOccurred(this, new EventArgs());
                            }

                        }
                    }
                }

                repaginateStage = 19;

                //Set the current page control as the greatest priority so it will be bitmapped first
                PageControlBitmapManager.Instance.AddPageControlHighPriority(ActivePage());

                repaginateStage = 20;

                //Iterate through the pages, releasing the bitmap buffer
                int lpageNumber = 0;
                foreach (PageControlWrapper wrapper in mPages)
                {
                    if (wrapper.Page != null)
                    {
                        if (mActive)
                        {
                            repaginateStage = 21;

                            wrapper.Page.DisposeBitmap();
                        }
                        else
                        {
                            repaginateStage = 22;

                            wrapper.Page.DisposeBitmap();
                        }
                        repaginateStage = 23;

                        wrapper.Page.TotalPageNumber = mPages.Count;
                        int pageNumber = wrapper.Page.PageNumber;

                        //Recalculate the page number, if it's the multiple page view
                        if (ViewWidth > 1)
                        {
                            // lpageNumber counts the wrappers in list order, so it takes the place
                            // of the index in the same column-first numbering used when a page is
                            // first bound.
                            int x1 = lpageNumber++;

                            //Calculate the page number
                            int x2 = x1 % ViewWidth;
                            int x3 = ((x1 - x2) / ViewWidth);
                            pageNumber = 1 + x3 + ViewHeight * x2;
                        }

                        repaginateStage = 24;

                        wrapper.Page.SetPageLabel(ViewTitleFormat, ViewTitle, ViewTitleSortBy, mViewHeight * mViewWidth, pageNumber.ToString());
                    }
                }

                repaginateStage = 26;

                Trace.Write(eTraceLevel.T4, "RepaginateInternal End");
    
            }
			catch (Exception ex)
			{
				// The stage number shows which step failed. The original exception is kept as the
				// inner exception.
				throw new TalraBexException(eExceptionSeverity.kSevere, "ViewController: an error occurred during pagination at stage " + repaginateStage.ToString(), ex);
			}
		}
		#endregion

		#region data events
		/// <summary>
		/// Retrieve the view state control state object
		/// </summary>
		/// <returns>The all view header control state object</returns>
		public ControlState GetHeaderControlState()
		{
            Trace.Write(eTraceLevel.T4, "GetAllActivisebullets");

            Trace.Write(eTraceLevel.T4, "GetAllActivisebullets End");

            return mState.GetControlState(eControlType.kPageHeader);
		}

		/// <summary>
		/// Set the context of the ViewController to enable it to receive UI once active
		/// </summary>
		public virtual void BeforeDisplay()
		{
            Trace.Write(eTraceLevel.T4, "BeforeDisplay");

            Trace.Write(eTraceLevel.T4, "BeforeDisplay End");
		}

		/// <summary>
		/// Take an item created event and persist it
		/// </summary>
		public virtual void CreateEventHandler(object xiObject, ControlItemCreatedEventArgs xiArgs)
		{
            Trace.Write(eTraceLevel.T4, "CreateEventHandler");

            CommandBase lCreateCommand = GetCreateCommand(xiArgs.TypeToCreate, xiArgs.Properties);

			//Iterate the dictionary and replace any createProperties which also need a create operation and are
			//thusly wrapped in an args object - replace with the command object
			PropertyInfo[] lKeys = new PropertyInfo[xiArgs.Properties.Keys.Count];
			xiArgs.Properties.Keys.CopyTo(lKeys, 0);

            foreach (PropertyInfo propInfoKey in lKeys)
			{
                if (xiArgs.Properties[propInfoKey] is ControlItemCreatedEventArgs)
				{
					ControlItemCreatedEventArgs args = (ControlItemCreatedEventArgs)xiArgs.Properties[propInfoKey];
					xiArgs.Properties[propInfoKey] = GetCreateCommand(args.TypeToCreate, args.Properties);
				}
			}

            // Commands are queued while a batch is open and run one by one otherwise. The lock
            // keeps this decision in step with the start and end of a batch.
            lock (mCommandQueue.SyncRoot)
            {
                if (mInCommandBatch)
                {
                    mCommandQueue.Enqueue(lCreateCommand);
                }
                else
                {
                    CommandManager.Instance.ExecuteCommand(lCreateCommand);
                }
            }
            Trace.Write(eTraceLevel.T4, "CreateEventHandler End");
		}

		protected virtual CommandBase GetCreateCommand(System.Type xiTypeToCreate, IDictionary xiProperties)
		{
            Trace.Write(eTraceLevel.T4, "GetCreateCommand");

            if (xiProperties != null)
			{
				// The keys are copied before the loop, because values are replaced inside it.
				// Nested create arguments are turned into create commands recursively.
				object[] keys = new object[xiProperties.Keys.Count];
				xiProperties.Keys.CopyTo(keys, 0);

				foreach (object o in keys)
				{
					if (xiProperties[o] is ControlItemCreatedEventArgs)
					{
						ControlItemCreatedEventArgs args = (ControlItemCreatedEventArgs)xiProperties[o];
						xiProperties[o] = GetCreateCommand(args.TypeToCreate, args.Properties);
					}
				}
			}

            Trace.Write(eTraceLevel.T4, "GetCreateCommand End");

            return new CreateCommand(xiTypeToCreate, xiProperties);
		}
		/// <summary>
		/// Take an item change and save it immediately if the object instance is both in
		/// the database and observed by the paginationHelper, providing undo for each change
		/// </summary>
		public virtual void ChangeEventHandler(Object xiObject, ControlChangedEventArgs xiArgs)
		{
            Trace.Write(eTraceLevel.T4, "ChangeEventHandler");

            ProcessChangeCommand(xiArgs.ObjectToChange, xiArgs.Properties);

            Trace.Write(eTraceLevel.T4, "ChangeEventHandler End");
		}

		/// <summary>
		/// Perform the processing operations required for each change to an object
		/// </summary>
		public virtual void ProcessChangeCommand(TalraBex.DataModel.DataObjectBase xiObjectToChange, System.Collections.IDictionary xiProperties)
		{
            Trace.Write(eTraceLevel.T4, "ProcessChangeCommands");

            //Set the properties collection to iterate through
            PropertyInfo[] lKeys = new PropertyInfo[xiProperties.Keys.Count];
			xiProperties.Keys.CopyTo(lKeys, 0);

		    // This only applies to an event or activity group that has no responsible contact yet.
		    // In that case a contact is supplied when the due or end date changes.
		    if (xiObjectToChange is IEventRO && ((TalraBex.DataModel.Objects.ReadOnly.IEventRO)xiObjectToChange).ResponsibleContact == null ||
		        xiObjectToChange is IActivityGroupRO && ((TalraBex.DataModel.Objects.ReadOnly.IActivityGroupRO) xiObjectToChange).ResponsibleContact == null)
			{
                //Default the Custody Contact to the first contact if we are changing the owner
                //of either an Event (SubAG) or an AG

			    bool actGrpDueDateChanged = false;
				bool custodianContactChanged = false;
				PropertyInfo dueDateProperty = null;
				foreach (PropertyInfo propInfoKey in lKeys)
				{
					if ((propInfoKey.Name == "DueDate" && xiObjectToChange is IEventRO)
						|| (propInfoKey.Name == "EndDate" && xiObjectToChange is IActivityGroupRO))
					{
						actGrpDueDateChanged = true;
						dueDateProperty = propInfoKey;
					}

					if (propInfoKey.Name == "ResponsibleContact")
					{
						custodianContactChanged = true;
					}
				}

				// The value under the date property is tested as a parent sub activity group or
				// project. The contact is inherited from it, or else the first project contact is
				// used. This is skipped if the caller already sets the contact.
				if (actGrpDueDateChanged && !custodianContactChanged && dueDateProperty != null)
				{
					ISubActivityGroupRO parentGroup;
					IProjectRO parentProject;
					parentGroup = xiProperties[dueDateProperty] as ISubActivityGroupRO;
					parentProject = xiProperties[dueDateProperty] as IProjectRO;

					if (parentGroup != null)
					{
						if (parentGroup.ResponsibleContact != null)
						{
							xiProperties.Add(xiObjectToChange.GetType().GetProperty("ResponsibleContact"), parentGroup.ResponsibleContact);
						}
						else
						{
                            // This assumes the current project has at least one contact.
                            xiProperties.Add(xiObjectToChange.GetType().GetProperty("ResponsibleContact"),Interface.Instance.CurrentProject.Contacts[0]);
						}
					}
					else if(parentProject!=null)
					{
                        xiProperties.Add(xiObjectToChange.GetType().GetProperty("ResponsibleContact"), parentProject.Contacts[0]);
					}
				}

			}

            //Handle the alert on status change
            if(xiObjectToChange is IEventRO)
            {
                // Closed means no alert. Only a change into At_Risk, Blocked or In_Progress sets
                // newStatus and triggers a comment.
                eStatus newStatus = eStatus.Closed;
                PropertyInfo propertyToUpdate = null;
                IEventRO originalEvent = ((IEventRO)xiObjectToChange);
                foreach (PropertyInfo propInfoKey in lKeys)
                {
                    if (propInfoKey.Name == "Status" || propInfoKey.Name == "EventStatus")
                    {
                        eStatus updatedStatus = eStatus.Closed;
                        switch (propInfoKey.Name)
                        {
                            case "Status":
                                updatedStatus = (eStatus)xiProperties[propInfoKey];
                                break;
                            case "EventStatus":
                                EventStatus lEventStatus = ((TalraBex.Common.EventStatus)xiProperties[propInfoKey]);
                                updatedStatus = lEventStatus.Status;
                                break;
                        }

                        if (updatedStatus != originalEvent.Status)
                        {
                            switch (updatedStatus)
                            {
                                case eStatus.At_Risk:
                                case eStatus.Blocked:
                                case eStatus.In_Progress:
                                    newStatus = updatedStatus;
                                    break;
                            }
                        }
                    }
                    else if (propInfoKey.Name == "Comment")
                    {
                        propertyToUpdate = propInfoKey;
                    }
                    else if (propInfoKey.Name == "EventType")
                    {
                        //Align the status of the event with its new type
                        if ((eEventType)xiProperties[propInfoKey] == eEventType.kBlocked)
                        {
                            if (originalEvent.Status == eStatus.At_Risk || originalEvent.Status == eStatus.In_Progress)
                            {
                                xiProperties.Add(typeof(Event).GetProperty("Status"), eStatus.Blocked);
                            }
                        }
                        else if ((eEventType)xiProperties[propInfoKey] == eEventType.kAtRisk)
                        {
                            if (originalEvent.Status == eStatus.Blocked || originalEvent.Status == eStatus.In_Progress)
                            {
                                xiProperties.Add(typeof(Event).GetProperty("Status"), eStatus.At_Risk);
                            }
                        }
                        else if ((eEventType)xiProperties[propInfoKey] == eEventType.kInProgress)
                        {
                            if (originalEvent.Status == eStatus.At_Risk || originalEvent.Status == eStatus.Blocked)
                            {
                                xiProperties.Add(typeof(Event).GetProperty("Status"), eStatus.In_Progress);
                            }
                        }
                    }
                }

                // The alert text is appended to the comment being set in this change, if any, or
                // else to the event's current comment, with a line break between them.
                if (newStatus != eStatus.Closed)
                {
                    string commentString = "";
                    if (propertyToUpdate == null)
                    {
                        if (originalEvent.Comment != null)
                        {
                            commentString = originalEvent.Comment;
                        }
                    }
                    else
                    {
                        commentString = (string)xiProperties[propertyToUpdate];
                    }

                    if (commentString.Length > 0)
                    {
                        commentString = commentString + Environment.NewLine;
                    }

                    string formatString = null;
                    switch (newStatus)
                    {
                        case eStatus.At_Risk:
                            formatString = "String.SetAtRisk";
                            break;
                        case eStatus.Blocked:
                            formatString = "String.SetBlocked";
                            break;
                        case eStatus.In_Progress:
                            formatString = "String.SetInProgress";
                            break;
                    }

                    if (formatString != null)
                    {
                        DateTime dueDate = originalEvent.DueDate;
                        // The alert text is formatted with the due date, using the system date
                        // format.
                        commentString = commentString + string.Format(StringCache.Instance[formatString], dueDate.ToString(DateFormat.GetSystemDateFormat().Format));
                    }

                    if (propertyToUpdate == null)
                    {
                        xiProperties.Add(typeof(Event).GetProperty("Comment"), commentString);
                    }
                    else
                    {
                        xiProperties[propertyToUpdate] = commentString;
                    }
                }

            }

		    // The command is built before nested create arguments are swapped for create commands.
		    // It holds the same dictionary, so it sees the swap.
		    CommandBase lChangeCommand = GetChangeCommand(xiObjectToChange, xiProperties);

			//Iterate the dictionary and replace any createProperties which also need a create operation and are
			//thusly wrapped in an args object - replace with the command object
			foreach (PropertyInfo propInfoKey in lKeys)
			{
				if (xiProperties[propInfoKey] is ControlItemCreatedEventArgs)
				{
					ControlItemCreatedEventArgs args = (ControlItemCreatedEventArgs)xiProperties[propInfoKey];
					xiProperties[propInfoKey] = GetCreateCommand(args.TypeToCreate, args.Properties);
				}
			}


            lock (mCommandQueue.SyncRoot)
            {
                if (mInCommandBatch)
                {
                    mCommandQueue.Enqueue(lChangeCommand);
                }
                else
                {
                    CommandManager.Instance.ExecuteCommand(lChangeCommand);
                }
            }

		    Trace.Write(eTraceLevel.T4, "ProcessChangeCommands End");
		}

		/// <summary>
		/// Method allowing change commands to be created by derived view controllers
		/// </summary>
		protected virtual CommandBase GetChangeCommand(TalraBex.DataModel.DataObjectBase xiObjectToChange, IDictionary xiProperties)
		{
            Trace.Write(eTraceLevel.T4, "GetChangeCommand");

            Trace.Write(eTraceLevel.T4, "GetChangeCommand End");

            //Build the command ready to add to the queue
		    return new UpdateCommand(xiObjectToChange, xiProperties);
		}

		/// <summary>
		/// Take a batch start event and set the code flag
		/// </summary>
		public void StartBatchEventHandler(Object xiObject, ControlBatchEventArgs xiArgs)
		{
            Trace.Write(eTraceLevel.T4, "StartBatchEventHandler");

            // Nested batch starts are ignored. The first description is kept, and the first
            // matching end closes the batch.
            if (!mInCommandBatch)
            {
                lock (mCommandQueue.SyncRoot)
                {
                    mInCommandBatch = true;
                    mBatchUndoDescription = xiArgs.UndoDescription;
                }
            }

            Trace.Write(eTraceLevel.T4, "StartBatchEventHandler End");
		}

		/// <summary>
		/// Take an item delete event and persist it
		/// </summary>
		public virtual void DestroyEventHandler(object xiObject, ControlDestroyedEventArgs xiArgs)
		{
            Trace.Write(eTraceLevel.T4, "DestroyEventHandler");

            DestroyCommand lCommandToDestroy = new DestroyCommand((ProjectDataObjectBase)xiArgs.ObjectToDestroy);

            lock (mCommandQueue.SyncRoot)
            {
                if (mInCommandBatch)
                {
                    mCommandQueue.Enqueue(lCommandToDestroy);
                }
                else
                {
                   CommandManager.Instance.ExecuteCommand(lCommandToDestroy);
                }
            }
			Trace.Write(eTraceLevel.T4, "DestroyEventHandler End");
		}

		/// <summary>
		/// Method allowing destroy commands to be created by derived view controllers
		/// </summary>
		protected virtual CommandBase GetDestroyCommand(DataObjectBase xiObjectToDestroy, IDictionary xiProperties)
		{
            Trace.Write(eTraceLevel.T4, "GetDestroyCommand");

            Trace.Write(eTraceLevel.T4, "GetDestroyCommand End");

            return new UpdateCommand(xiObjectToDestroy, xiProperties);
		}

		/// <summary>
		/// React to a complex event - the object is Create/Destroyed then re-instantiated, reloaded and parented
		/// Save first, then ask for a reload of the data
		/// </summary>
		public virtual void ComplexEventHandler(object xiObject, ControlComplexEventArgs xiArgs)
		{
            Trace.Write(eTraceLevel.T4, "ComplexEventHandler");

            switch (xiArgs.EventType)
			{
				case eComplexEventType.kAGMove:
				case eComplexEventType.kAGDuration:
					{
						DateTime startDate;
						DateTime endDate;

						if (xiArgs.Properties[typeof(ActivityGroup).GetProperty("StartDate")] != null)
						{
							startDate = (DateTime)xiArgs.Properties[typeof(ActivityGroup).GetProperty("StartDate")];
						}
						else
						{
                            startDate = ((TalraBex.DataModel.Objects.ReadOnly.IActivityGroupRO) xiArgs.Object).StartDate;
						}

						if (xiArgs.Properties[typeof(ActivityGroup).GetProperty("EndDate")] != null)
						{
							endDate = (DateTime)xiArgs.Properties[typeof(ActivityGroup).GetProperty("EndDate")];
						}
						else
						{
                            endDate = ((TalraBex.DataModel.Objects.ReadOnly.IActivityGroupRO) xiArgs.Object).EndDate;
						}

						//Now we have our new start and end dates, we can work out the content
						//row and review row to be associated
						object timelineContent;
						object timelineReview;
						// For a move, no group is passed, so the row search treats the group as
						// unplaced. For a duration change the group is passed to the search.
						if (xiArgs.EventType == eComplexEventType.kAGMove)
						{
                            timelineContent = CommandHelpers.NextTimelineRow(startDate, endDate, (TalraBex.DataModel.Objects.ReadOnly.IActivityGroupRO ) null, eTimelineRowType.kContentRow, null);
                            timelineReview = CommandHelpers.NextTimelineRow(startDate, endDate, (TalraBex.DataModel.Objects.ReadOnly.IActivityGroupRO) null, eTimelineRowType.kReviewRow, null);
						}
						else
						{
                            timelineContent = CommandHelpers.NextTimelineRow(startDate, endDate, (TalraBex.DataModel.Objects.ReadOnly.IActivityGroupRO)xiArgs.Object, eTimelineRowType.kContentRow, null);
                            timelineReview = CommandHelpers.NextTimelineRow(startDate, endDate, (TalraBex.DataModel.Objects.ReadOnly.IActivityGroupRO)xiArgs.Object, eTimelineRowType.kReviewRow, null);
						}

						//Insert the new rows if the ones we currently have are different
						IActivityGroupRO lActGrp = xiArgs.Object as IActivityGroupRO;
						// A row property is added only when it differs from the group's current
						// row. This keeps the change list down to real changes.
						if (lActGrp == null || (object)lActGrp.TimelineRow != timelineContent)
						{
							xiArgs.Properties.Add(typeof(ActivityGroup).GetProperty("TimelineRow"), timelineContent);
						}

						if (lActGrp == null || (object)lActGrp.TimelineReviewRow != timelineReview)
						{
							xiArgs.Properties.Add(typeof(ActivityGroup).GetProperty("TimelineReviewRow"), timelineReview);
						}
					}
					break;
				default:
					break;
			}

		    ProcessChangeCommand(xiArgs.Object, xiArgs.Properties);

			Trace.Write(eTraceLevel.T4, "ComplexEventHandler End");
		}

		/// <summary>
		/// Update the state object and persist if required
		/// </summary>
		public virtual void StateChangeEventHandler(Object xiObject, ControlStateChangedEventArgs xiArgs)
		{
            Trace.Write(eTraceLevel.T4, "StateChangeEventHandler");

            // A state change raised while another command is executing is recorded after that
            // command.
            CommandBase lStateChangeCommand = new UpdateCommand(xiArgs.ObjectToChange, xiArgs.Properties, 
                (CommandManager.Instance.CurrentlyExecuting)? eUndoBehaviour.kAddAfterCurrentlyExecutingCommand : eUndoBehaviour.kStandard);

			lock (mCommandQueue.SyncRoot)
			{
				if (mInCommandBatch)
				{
					mCommandQueue.Enqueue(lStateChangeCommand);
				}
				else
				{
					CommandManager.Instance.ExecuteCommand(lStateChangeCommand);
				}
			}

			Trace.Write(eTraceLevel.T4, "StateChangeEventHandler End");
		}


	    /// <summary>
		/// Pass the view change request on to the subscribers of the view change event
		/// </summary>
		/// <param name="xiSender">The entity who invoked the view change</param>
		/// <param name="xiArgs">The eArgs of type (ViewChange) </param>
		public virtual void ViewChangeEventHandler(object xiSender, ViewChangeEventArgs xiArgs)
		{
            Trace.Write(eTraceLevel.T4, "ViewChangeEventHandler");

            if (OnViewChangeRequired != null)
			{
				this.OnViewChangeRequired(xiSender, xiArgs);
			}

			Trace.Write(eTraceLevel.T4, "ViewChangeEventHandler End");
		}

		/// <summary>
		/// Saves the UDSO associated with this particular view, using the SaveUDSO call.
		/// </summary>
		/// <param name="xiSender">The entity which invoked the view change</param>
		/// <param name="xiArgs">The unused eventArgs</param>
		public virtual void SaveUDSOEventHandler(object xiSender, EventArgs xiArgs)
		{
			SaveUDSO();
		}

		/// <summary>
		/// Use previously stored changes to apply the correct UDSO to the view (method)
		/// </summary>
		public virtual void ApplyUDSOEventHandler(object xiSender, EventArgs xiArgs)
		{
            Trace.Write(eTraceLevel.T4, "ApplyUDSOEventHandler");

            ApplyUDSO();

			Trace.Write(eTraceLevel.T4, "ApplyUDSOEventHandler End");
		}

		/// <summary>
		/// Import the UDSO to the Cockpit
		/// </summary>
		public virtual void ImportUDSOEventHandler(object xiSender, UDSOImportRequestArgs xiArgs)
		{
		}

		/// <summary>
		/// Take a batch end event, and log the command into the manager for undo
		/// </summary>
		public virtual void EndBatchEventHandler(object xiObject, ControlBatchEventArgs xiArgs)
		{
            Trace.Write(eTraceLevel.T4, "EndBatchEventHandler");

            // mInCommandBatch is checked again under the lock, so only one end call can run a
            // given batch.
            if (mInCommandBatch)
			{
				lock (mCommandQueue.SyncRoot)
				{
					if (mInCommandBatch)
					{
						//Exit batch mode
						mInCommandBatch = false;

						//If there are any commands, execute them as a group and clear the queue
						if (mCommandQueue.Count > 0)
						{
							eUndoBehaviour lUndoBehaviour = eUndoBehaviour.kStandard;
							// A batch run while another batch is executing is marked as being
							// inside that batch, so its undo behaviour differs from that of a
							// top-level group.
							if(mBatchDepth > 0)
							{
								lUndoBehaviour = eUndoBehaviour.kInOtherCommandBatch;							
							}

							try
							{
								// The depth is raised before executing, and the finally restores
								// it even if the group fails. Commands raised during execution
								// therefore see the outer batch.
								mBatchDepth++;
								CommandGroup group = new CommandGroup(mCommandQueue.ToArray(), lUndoBehaviour);
								// The queue is copied into the group before it is cleared, so
								// commands queued while the group runs start a fresh queue.
								mCommandQueue.Clear();
								group.UndoDescription = mBatchUndoDescription;
								CommandManager.Instance.ExecuteCommand(group);
							}
							finally
							{
								mBatchDepth--;
							}
						}
					}
				}
			}

			Trace.Write(eTraceLevel.T4, "EndBatchEventHandler End");
		}

        /// <summary>
        /// An event handler for MoveFocusToNewPage
        /// </summary>
        protected virtual void MoveFocusEventHandler(object sender, TalraBex.PageControlLib.PageEventArgs.MoveFocusFromPageArgs e)
		{

		    PageControlBase lNextPage = null;

            //Find out where we are to go
            lNextPage = PageAt(e.TargetPageX, e.TargetPageY, true);

			//If the page exists, rebuild and move to it
			if (lNextPage != null)
			{
                if (!lNextPage.ContainsFocus && lNextPage != sender)
                {
                    lNextPage.ReceiveFocus(lNextPage.PageNumber > ((PageControlBase)sender).PageNumber);
                }

                if (OnPageMoveRequired != null)
                {
                    Rectangle lRect = e.VisibleRectangle;
                    if(lRect == Rectangle.Empty)
                    {
                        lRect = new Rectangle(lNextPage.Location, lNextPage.Size);
                    }
                    else
                    {
                        lRect.Location = new Point(lRect.X, lNextPage.Top + lRect.Y);
                    }
                    OnPageMoveRequired(this, new PageMoveEventArgs(lNextPage, lRect));
                }
			}

		}
		#endregion

        #region Control Functionality
        #region Data/Events
        /// <summary>
        /// Determines the current objects selected within the context of the view
        /// controller
        /// </summary>
        public IProjectDataObjectBaseRO[] CurrentSelection(bool xiForceSelection)
        {
            if (mPages != null)
            {
                PageControlBase lpage = ActivePage();
                if (lpage != null)
                {
                    return ActivePage().CurrentSelection(xiForceSelection);
                }
            }
            return null;
        }

        /// <summary>
        /// Determines the current selected text if the context is a preview
        /// </summary>
        public string SelectedText
        {
            get
            {
                if (mPages != null)
                {
                    PageControlBase lpage = ActivePage();
                    if (lpage != null)
                    {
                        ITextPasteTarget targetControl = ((ContainerControl)lpage).ActiveControl as ITextPasteTarget;
                        if (targetControl != null)
                        {
                            return targetControl.SelectedText;
                        }
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// Whether the status dialogue has been generated for this view controller
        /// </summary>
        public bool GeneratedStatusDialogue
        {
            get
            {
                return mGeneratedStatusDialogue;
            }
        }

        /// <summary>
        /// Retrieves the active PageControlBase if it has got the focus
        /// </summary>
        public PageControlBase ActivePage()
        {
            PageControlBase lpage = null;
            if (mPages != null)
            {
                foreach (PageControlWrapper wrapper in mPages)
                {
                    // Only the page that contains focus counts as active. With no focused page,
                    // the result is null.
                    if (wrapper.Page != null && wrapper.Page.ContainsFocus)
                    {
                        lpage = wrapper.Page;
                        break;
                    }
                }
            }
            return lpage;
        }

        /// <summary>
        /// Determines the page at the given point
        /// </summary>
        public PageControlBase PageAtPoint(Point xiPoint)
        {
            Trace.Write(eTraceLevel.T4, "PageAtPoint");

            PageControlBase lReturnPage = null;
            if (mPages != null)
            {
                Rectangle lScreen;

                foreach (PageControlWrapper wrapper in mPages)
                {
                    if (wrapper.Page == null) continue;
                    lScreen = new Rectangle(wrapper.Page.PointToScreen(new Point(0, 0)), wrapper.Page.Size);

                    if (lScreen.Contains(xiPoint))
                    {
                        lReturnPage = wrapper.Page;
                        break;
                    }

                }
            }
            Trace.Write(eTraceLevel.T4, "PageAtPoint End");

            return lReturnPage;
        }


        /// <summary>
        /// Determines which page shows the largest part of the given screen area.
        /// </summary>
        /// <param name="xiInView">The screen area to test the pages against</param>
        public PageControlBase PageInView(Rectangle xiInView)
        {
            Trace.Write(eTraceLevel.T4, "PageInView");

            PageControlBase lReturnPage = null;
            Point lPagePoint = Point.Empty;
            Size lPageSize = Size.Empty;
            Rectangle lFoundScreenRectangle = Rectangle.Empty;
            Rectangle lScreen = Rectangle.Empty;

            foreach (PageControlBase lPage in Pages)
            {
                lPagePoint = lPage.PointToScreen(new Point(0, 0));
                lPageSize = lPage.Size;

                lScreen = new Rectangle(lPagePoint, lPageSize);

                lScreen.Intersect(xiInView);

                // The page with the largest overlap area wins. Ties keep the earlier page.
                if ((lScreen.Width * lScreen.Height) > (lFoundScreenRectangle.Width * lFoundScreenRectangle.Height))
                {
                    lFoundScreenRectangle = lScreen;
                    lReturnPage = lPage;
                }
            }
            Trace.Write(eTraceLevel.T4, "PageInView End");

            return lReturnPage;
        }

        /// <summary>
        /// Refresh the date tokens on the pages
        /// </summary>
        public void RefreshTokensInView()
        {
            Trace.Write(eTraceLevel.T4, "RefreshTokensInView");

            foreach (PageControlWrapper wrapper in mPages)
            {
                if (wrapper != null && wrapper.Page != null)
                {
                    wrapper.Page.RefreshTokensInPage();
                }
            }
            Trace.Write(eTraceLevel.T4, "RefreshTokensInView End");

        }

		protected bool DoPaste(IProjectDataObjectBaseRO xiContextObject)
		{
			bool returnVal = false;

			Trace.Write(eTraceLevel.T4, "PasteSelection");

			try
			{
                ApplicationStateManager.Instance.SuspendMenuLayout();

				object lClipboardObject;
				object lTextObject;
                TalraBexClipboardItem[] lClipboardItems = null;
                
                lClipboardObject = TalraBexClipboard.Instance.Get(false);
                // Plain text is fetched only when the focused control accepts strings, and is used
                // only if no object paste took place.
                lTextObject = TalraBexClipboard.Instance.Get(ApplicationStateManager.Instance.ControlAcceptsString);

                if (lClipboardObject is TalraBexClipboardItem[])
                {
                    lClipboardItems = (TalraBexClipboardItem[])lClipboardObject;

                    
                    // The delegate binds PasteContextCallback by name, so renaming that method
                    // makes this null and disables object paste.
                    PasteContextDelegate lContextDelegate = Delegate.CreateDelegate(typeof(PasteContextDelegate), this, "PasteContextCallback") as PasteContextDelegate;
                    if (lContextDelegate != null)
                    {
                        CommandGroup lPasteCommand
                            = PasteCommandHelper.CreatePasteCommand(lClipboardItems, ViewType, lContextDelegate, xiContextObject);

                        if (lPasteCommand != null)
                        {
                            CommandManager.Instance.ExecuteCommand(lPasteCommand);
                            returnVal = true;
                        }
                    }
                }
                
				if(!returnVal && lTextObject != null)
				{
					PageControlBase lPage = ActivePage();
					if(lPage != null)
					{
						ITextPasteTarget lTarget = ((ContainerControl)lPage).ActiveControl as ITextPasteTarget;
						if(lTarget != null)
						{
							string lText = lTextObject as string;
							lTarget.InsertText(lText);
							returnVal = true;
						}
					}
				}
			}
			finally
			{
				ApplicationStateManager.Instance.ResumeMenuLayout();
			}

			Trace.Write(eTraceLevel.T4, "PasteSelection End");

            return returnVal;
		}
		/// <summary>
		/// Paste the current selection into the ViewController
		/// </summary>
		public virtual bool PasteSelection()
		{
			return DoPaste(null);
		}

		public virtual bool PasteSelection(Point xiContextPoint)
		{
		    return DoPaste(GetDataObjectFromPosition(xiContextPoint));
		}

		/// <summary>
        /// Retrieves any context specific information required for the paste operation to proceed.
		/// </summary>
        /// <param name="xiContext">An enum containing the exact nature of the context information sought</param>
        /// <param name="xiObjectType">The type of the object the user is attempting to paste</param>
        /// <param name="xiFirstObjectToPaste">The first object in the collection being pasted.</param>
        public virtual object PasteContextCallback(ePasteContext xiContext, Type xiObjectType, object xiFirstObjectToPaste)
		{
            PageControlBase lPageControl;
            HeaderBase lHeader;
            IBulletRO lBullet;

            switch (xiContext)
            {
                case ePasteContext.Ignore:
                case ePasteContext.DueDate:
                    return null;
                case ePasteContext.Parent:
                    {
                        if (xiObjectType == typeof(Event))
                        {
                            // This assumes the project has at least one sub activity group.
                            return Interface.Instance.CurrentProject.PPActivityGroup.SubActivityGroups[0];
                        }
                        else if (xiObjectType == typeof(Contact) ||
                            xiObjectType == typeof(ActivityGroup) ||
                            xiObjectType == typeof(Issue))
                        {
                            return Interface.Instance.CurrentProject;
                        }
                        else if (xiObjectType == typeof(ActionPoint))
                        {
                            return new CreateCommand(typeof(Issue));
                        }
                        else if (xiObjectType == typeof(Bullet))
                        {
                            return Interface.Instance.CurrentProject;
                        }
                        break;
                    }
                case ePasteContext.ResponsibleContact:
                    return Interface.Instance.CurrentProject.PPActivityGroup.ResponsibleContact;
                case ePasteContext.Hidden:
                    return false;
                case ePasteContext.BulletSortOrder:
                case ePasteContext.BulletType:
                    {
                        if (xiContext == ePasteContext.BulletSortOrder ||
                            xiContext == ePasteContext.BulletType)
                        {
                            lPageControl = ActivePage();
                            if (lPageControl != null)
                            {
                                if (((ContainerControl)lPageControl).ActiveControl is HeaderBase)
                                {
                                    lHeader = ((ContainerControl)lPageControl).ActiveControl as HeaderBase;
                                    if (lHeader != null)
                                    {
                                        if (((ContainerControl)lHeader).ActiveControl is BulletBoxControl)
                                        {
                                            if (xiContext == ePasteContext.BulletType)
                                            {
                                                return ((BulletBoxControl)((ContainerControl)lHeader).ActiveControl).BulletType;
                                            }
                                            else
                                            {
                                                lBullet = ((BulletBoxControl)((ContainerControl)lHeader).ActiveControl).GetSelectedBullet();

                                                if (lBullet != null)
                                                {
                                                    // Header bullet boxes paste after the selected
                                                    // bullet, so one is added. An empty selection pastes
                                                    // at the end.
                                                    return lBullet.SortOrder + 1;
                                                }

                                                return int.MaxValue;
                                            }
                                        }
                                    }
                                }
                                else if (((ContainerControl)lPageControl).ActiveControl is ProjectDirectionPage)
                                {
                                    ProjectDirectionPage lProjDir = ((ContainerControl)lPageControl).ActiveControl as ProjectDirectionPage;
                                    if (lProjDir != null)
                                    {
                                        if (((ContainerControl)lProjDir).ActiveControl is BulletBoxControl)
                                        {
                                            if (xiContext == ePasteContext.BulletType)
                                            {
                                                return ((BulletBoxControl)((ContainerControl)lProjDir).ActiveControl).BulletType;
                                            }
                                            else
                                            {
                                                lBullet = ((BulletBoxControl)((ContainerControl)lProjDir).ActiveControl).GetSelectedBullet();

                                                if (lBullet != null)
                                                {
                                                    // Project direction bullet boxes use the selected
                                                    // bullet's own sort order, without the offset used
                                                    // for headers.
                                                    return lBullet.SortOrder;
                                                }

                                                return int.MaxValue;
                                            }
                                        }
                                    }
                                }
                                else if (((ContainerControl)lPageControl).ActiveControl is MainTimeline)
                                {
                                    lBullet = lPageControl.GetPasteContextItem() as IBulletRO;
                                    if (lBullet != null)
                                    {
                                        if (xiContext == ePasteContext.BulletType)
                                        {
                                            return lBullet.Type;
                                        }

                                        return lBullet.SortOrder;

                                    }
                                    else
                                    {
                                        if(xiContext == ePasteContext.BulletType)
                                        {
                                            return null;
                                        }

                                        // With no context item, a pasted bullet goes to the end.
                                        // Other objects get no position.
                                        if(xiFirstObjectToPaste is Bullet)
                                        {
                                            return int.MaxValue;
                                        }

                                        return null;
                                    }
                                }
                            }
                        }
                        break;
                    }
            }

            return null;
		}
		/// <summary>
		/// Copy from the current selection into the ViewController
		/// </summary>
		public virtual bool CopySelection()
		{
            Trace.Write(eTraceLevel.T4, "CopySelection");

            string selectedText = SelectedText;
            // Text selected in a text control takes priority over object selection.
            if(selectedText != "")
            {
                return TalraBexClipboard.Instance.Put(selectedText, "", "", mViewType);
            }

            IProjectDataObjectBaseRO[] currentSelection = CurrentSelection(false);
			if (currentSelection != null)
			{
				//Convert to 'ProjectDataObjectBase' copyable objects
				ProjectDataObjectBase[] newObject = new ProjectDataObjectBase[currentSelection.Length];
				// The selection is copied into the writable base type. This assumes every selected
				// object is a ProjectDataObjectBase.
				currentSelection.CopyTo(newObject, 0);

                StringBuilder textCopyBuffer = new StringBuilder();
                StringBuilder gridCopyBuffer = new StringBuilder();

                //handle grid copy text
                if (this is ActionListViewController ||
                    this is ActivityGroupDetailViewController ||
                    this is ActivityGroupSummaryViewController ||
                    this is ContactListViewController ||
                    this is IssueLogViewController)
                {
                    // Only grid-based views add the textual grid copy, and only from grids that
                    // have focus.
                    gridCopyBuffer.Append(TalraBexClipboard.kPreText);

                    foreach(PageControlBase page in Pages)
                    {
                        foreach(TalraBexComplexControlBase control in page.ComplexControls())
                        {
                            if(control is GridBase && ((GridBase)control).ContainsFocus)
                            {
                                ((GridBase)control).OutputSelectionInTextualFormats(textCopyBuffer, gridCopyBuffer);
                            }
                        }
                    }

                    gridCopyBuffer.Append(TalraBexClipboard.kPostText);
                }


                Trace.Write(eTraceLevel.T4, "CopySelection End");

                return TalraBexClipboard.Instance.Put(newObject, textCopyBuffer.ToString(), gridCopyBuffer.ToString(), mViewType);

			}
			else
			{
                return false;
			}
		}

		/// <summary>
		/// Cut the current selection from the view
		/// </summary>
		public virtual bool CutSelection()
		{
            Trace.Write(eTraceLevel.T4, "CutSelection");

            bool retVal = true;

			// Cut is copy followed by delete. If the delete rolls back, the clipboard is cleared,
			// so the copied data is not left behind as if it had been cut.
			if (CopySelection())
			{
				try
				{
                    if (SelectedText != "")
                    {
                        if (mPages != null)
                        {
                            PageControlBase lPage = ActivePage();
                            if (lPage != null)
                            {
                                ITextPasteTarget lTarget = ((ContainerControl)lPage).ActiveControl as ITextPasteTarget;
                                if (lTarget != null)
                                {
                                    lTarget.DeleteSelectedText();
                                }
                            }
                        }
                    }
                    else
                    {
                        DeleteSelection(false);
                    }
                }
				catch (CommandRollbackException)
				{
					//If the command doesn't work, we must clear the clipboard
					TalraBexClipboard.Instance.Clear();
                    retVal = false;
				}
			}
			else
			{
                retVal = false;
			}
            Trace.Write(eTraceLevel.T4, "CutSelection End");
            return retVal;

        }

		/// <summary>
		/// Delete the current selection from the view
		/// </summary>
		public virtual void DeleteSelection(bool xiShowConfirmation)
		{
			Trace.Write(eTraceLevel.T4, "DeleteSelection");

			try
			{
                ApplicationStateManager.Instance.SuspendMenuLayout();
				if (mPages != null)
				{
					PageControlBase lPage = ActivePage();
					if (lPage != null)
					{
						lPage.DeleteSelection(xiShowConfirmation);
					}
				}
			}
			finally
			{
                ApplicationStateManager.Instance.ResumeMenuLayout();
			}
            Trace.Write(eTraceLevel.T4, "DeleteSelection End");
		}

        #endregion

        #region Formatting
        public virtual void AddObjectRequested(Point xiPosition, IProjectDataObjectBaseRO xiItemToAdd)
        {
            try
            {
                ApplicationStateManager.Instance.SuspendMenuLayout();
                {
                    TalraBexComplexControlBase lControl = GetControlFromPosition(xiPosition);
                    if (lControl != null)
                    {
                        lControl.AddObjectRequested(xiPosition, xiItemToAdd);
                    }
                }
            }
            finally
            {
                ApplicationStateManager.Instance.ResumeMenuLayout();
            }
        }
        /// <summary>
		/// Format the current selection in the view
		/// </summary>
		public virtual void FontChangeSelection(Font xiFont, Color xiColour, bool xiApplyToAll)
		{
            Trace.Write(eTraceLevel.T4, "FontChangeSelection");

            if (mPages != null)
            {
                PageControlBase lPage = ActivePage();
                if (lPage != null)
                {
                    lPage.FontChangeSelection(xiFont, xiColour, xiApplyToAll);
                    ViewControllerManager.Instance.FireOnFontChanged();
                }
            }
            Trace.Write(eTraceLevel.T4, "FontChangeSelection End");
        }

        /// <summary>
        /// Called by the command UI for the font style menu items.
        /// </summary>
        public virtual void FontStyleChangeSelection(eFontStyleChange xiStyleChange, Color xiNewColour)
        {
            Trace.Write(eTraceLevel.T4, "FontStyleChangeSelection");

            if (mPages != null)
            {
                PageControlBase lPage = ActivePage();
                if (lPage != null)
                {
                    lPage.FontStyleChangeSelection(xiStyleChange, xiNewColour);
                }
            }
            Trace.Write(eTraceLevel.T4, "FontStyleChangeSelection End");
        }
        /// <summary>
		/// Hide the current selection from the invoking view, allowing hidden items to appear in other
		/// view types (primarily the Action List)
		/// </summary>
		public virtual void HideSelection()
		{
			Trace.Write(eTraceLevel.T4, "HideSelection");

			try
			{
                ApplicationStateManager.Instance.SuspendMenuLayout();
				if (mPages != null)
				{
					PageControlBase lPage = ActivePage();
					if (lPage != null)
					{
						lPage.HideSelection();
						ApplicationStateManager.Instance.HiddenItems = true;
					}
				}
			}
			finally
			{
                ApplicationStateManager.Instance.ResumeMenuLayout();
			}
            Trace.Write(eTraceLevel.T4, "HideSelection End");
		}
        #endregion

        #region UDSO manipulation
        /// <summary>
		/// Save the User Defined Settings Object(s) associated with this
		/// particular view. Overridden by derived classes, as the UDSO's are defined differently
		/// for each ViewController.
		/// </summary>
		public virtual void SaveUDSO()
		{
		}

		/// <summary>
		/// Use previously captured changes to the UDSO to recreate the settings to be applied
		/// </summary>
		public virtual void ApplyUDSO()
		{
			//Dummy method
		}
		#endregion

		#region UI determined - not relating to UIState object
		/// <summary>
		/// Move forwards and backwards by the period provided
		/// </summary>
		public virtual void ChangeWeekRange(int xiWeekOffset)
		{
			//Dummy method
		}
		public virtual void ChangeItemIndent(eChangeIndent xiIndent)
		{

            Trace.Write(eTraceLevel.T4, "ChangeItemIndent");

            if (mPages != null)
            {
                PageControlBase lPage = ActivePage();
                if (lPage != null)
                {
                    lPage.ChangeItemIndent(xiIndent);
                }
            }
            Trace.Write(eTraceLevel.T4, "ChangeItemIndent End");

        }

        /// <summary>
        /// Colour the currently selected AGs
        /// </summary>
        /// <param name="xiLegendColour"></param>
        /// <param name="xiClickPosition"></param>
        public void ColourCurrentItem(int xiLegendColour, Point xiClickPosition)
        {
            IProjectDataObjectBaseRO[] lobjectsToChange = CurrentSelection(false);

            //This is to work around a problem where the action list over timeline is not setting the 
            //most recently clicked row if a cell in that row is not currently selected
            if(lobjectsToChange == null || lobjectsToChange.Length == 0 || lobjectsToChange[0] == null)
            {
                if (this is ActionListOverTimeViewController)
                {
                    PageControlBase lPageControl = PageAtPoint(xiClickPosition);
                    if (lPageControl != null)
                    {
                        TalraBexComplexControlBase lControl = lPageControl.GetControlFromPosition(xiClickPosition);
                        if (lControl is ActionListOverTimeGrid)
                        {
                            ActionListOverTimeGrid lGrid = (ActionListOverTimeGrid)lControl;
                            IProjectDataObjectBaseRO lRowObject = lGrid.GetRowDataItemAtPoint(lGrid.PointToClient(xiClickPosition));
                            if (lRowObject != null && lRowObject is IActivityGroupRO)
                            {
                                lobjectsToChange = new IProjectDataObjectBaseRO[]  {lRowObject};
                            }
                        }
                    }
                }
            }

            if (lobjectsToChange != null && lobjectsToChange.Length > 0)
            {
                ArrayList commands = new ArrayList();

                foreach (IProjectDataObjectBaseRO lObject in lobjectsToChange)
                {
                    IActivityGroupRO lActivityGroup = lObject as IActivityGroupRO;
                    if (lActivityGroup != null)
                    {
                        ListDictionary lColourDoneProp = new ListDictionary();
                        lColourDoneProp.Add(lActivityGroup.GetType().GetProperty("LegendColour"), Colours.AGLegendColour(xiLegendColour));

                        UpdateCommand lColourChangeCommand = new UpdateCommand(lActivityGroup, lColourDoneProp);
                        commands.Add(lColourChangeCommand);
                    }
                }

                // All colour changes run as one command group, so a single undo reverts them
                // together.
                CommandGroup coloursChanged = new CommandGroup((IList)commands);
                CommandManager.Instance.ExecuteCommand(coloursChanged);
            }
        }

        /// <summary>
        /// Change the sort order of the column the cursor selected
        /// </summary>
        /// <param name="xiSortOrder"></param>
        public virtual void ChangeColumnSort(GridControlState.eSortOrder xiSortOrder)
        {
            Trace.Write(eTraceLevel.T4, "ChangeColumnSort");

            if (mPages.Count > 0)
            {
                ((PageControlWrapper)mPages[0]).Page.ChangeColumnSort(xiSortOrder);
            }
            Trace.Write(eTraceLevel.T4, "ChangeColumnSort End");

        }

        /// <summary>
        /// Change the sort order of the column at the given position
        /// </summary>
        /// <param name="xiPosition"></param>
        /// <param name="xiSortOrder"></param>
        public void ChangeColumnSortAtPosition(Point xiPosition, GridControlState.eSortOrder xiSortOrder)
        {
            Trace.Write(eTraceLevel.T4, "ChangeColumnSortAtPosition");

            if (mPages.Count > 0)
            {
                ((PageControlWrapper)mPages[0]).Page.ChangeColumnSortAtPosition(xiPosition, xiSortOrder);
            }

            Trace.Write(eTraceLevel.T4, "ChangeColumnSortAtPosition End");

        }

        /// <summary>
        /// Clear the filters on the visible grid if appropriate
        /// </summary>
        public virtual void ClearFilters()
        {
            Trace.Write(eTraceLevel.T4, "ClearFilters");

            if (mPages.Count > 0)
            {
                ((PageControlWrapper)mPages[0]).Page.ClearFilters();
            }
            Trace.Write(eTraceLevel.T4, "ClearFilters End");
        }

        /// <summary>
        /// Perform an action in the list order for UDSO Lists
        /// </summary>
        /// <param name="xiMove"></param>
        public virtual void MoveItemUDSO(eMoveItem xiMove)
        {

            Trace.Write(eTraceLevel.T4, "MoveItemUDSO");

            PageControlBase lPage = ActivePage();
            TalraBexComplexControlBase lControl = null;
            IProjectDataObjectBaseRO[] lSelection = CurrentSelection(true);
            // CurrentSelection is forced here. An empty selection does nothing.
            if (lSelection == null || lSelection.Length == 0)
            {
                return;
            }

            if (lPage != null)
            {
                lControl = ((ContainerControl)lPage).ActiveControl as TalraBexComplexControlBase;
            }
            if (lControl != null && lSelection != null && lSelection[0] != null)
            {
                eControlType lcontrolType = lControl.ControlType;

                //Alert the ControlType of the property which needs sorting
                PropertyInfo lSortOrderProperty = lControl.GetSortOrderProperty();
                // Bullets are ordered by their Type property, not by the control's sort property.
                if (lSelection[0] is Bullet)
                {
                    lSortOrderProperty = typeof(Bullet).GetProperty("Type");
                }


                if (lSortOrderProperty == null)
                {
                    return;
                }
               
                //Create an AL with the correct form of sort comparer


                //Default these value to -1 and force all controls to be rebound to their new position
                ArrayList objectsToChange = new ArrayList(lSelection);
                objectsToChange.Sort(new GenericPropertyComparer(lSelection[0].GetType(), new PropertyInfo[] { lSortOrderProperty }, true, false));

                int origX = -1;
                int origY = -1;
                BulletBoxControl lGrid = null;
                if(lControl is HeaderBase)
                {
                    lGrid = ((HeaderBase)lControl).CurrentBulletBox();
                }
                else if(lControl is ProjectDirectionPage)
                {
                    lGrid = ((ProjectDirectionPage)lControl).CurrentBulletBox();
                }
                else if(lControl is ProjectStatusReport)
                {
                    lGrid = ((ProjectStatusReport)lControl).CurrentBulletBox();
                }


                if (lGrid != null)
                {
                    lGrid.GetCursorPosition(out origX, out origY);
                }
                //Determine whether the selection is actually in a contiguous group
                IProjectDataObjectBaseRO lLastObject = null;
                // The move is abandoned unless each selected item directly follows the one before
                // it in sort order.
                foreach (IProjectDataObjectBaseRO lObject in objectsToChange)
                {
                    if (lLastObject != null)
                    {
                        int lNextId = GetNextItem(lObject, true).Id;
                        if (lLastObject.Id != lNextId)
                        {
                            return;
                        }
                    }
                    lLastObject = lObject;
                }

                //Determine the new sort order.
                int newSortOrder = 0;
                switch (xiMove)
                {
                    case eMoveItem.kToBottom:
                        {
                            // The top and bottom moves use the int extremes as their sort order.
                            newSortOrder = int.MaxValue;
                            break;
                        }
                    case eMoveItem.kToTop:
                        {
                            newSortOrder = int.MinValue;
                            break;
                        }
                    case eMoveItem.kPromote:
                        {
                            // Promote takes the sort order of the item above the first selected
                            // item.
                            IProjectDataObjectBaseRO lObjectBeforeChange = GetNextItem((IProjectDataObjectBaseRO) objectsToChange[0], true);
                            newSortOrder = (int) lSortOrderProperty.GetValue(lObjectBeforeChange, null);

                            break;
                        }
                    case eMoveItem.kDemote:
                        {
                            IProjectDataObjectBaseRO lObjectAfterChange =
                                GetNextItem((IProjectDataObjectBaseRO) objectsToChange[lSelection.Length - 1], false);
                            newSortOrder = (int) lSortOrderProperty.GetValue(lObjectAfterChange, null);
                            break;
                        }
                    default:
                        {
                            newSortOrder = 0;
                            break;
                        }
                }


                //Log that we are expecting to refresh the controls as data changes.  Null is required to
                //simplify the repaint for the uncurrent page, the other entries are legacies of deprecated events
                ArrayList commands = new ArrayList();

                Hashtable props = new Hashtable();
                props.Add(lSortOrderProperty, newSortOrder);

                if(!(lSelection[0] is Bullet))
                {
                    commands.Add(lControl.ChangeToUserSort());
                }

                // Null commands from ChangeToUserSort are removed, so the group holds only real
                // commands.
                commands.Remove(null);
                //Perform all the updates
                {
                    //Reverse the collection when moving the items up
                    if (xiMove == eMoveItem.kPromote || xiMove == eMoveItem.kToTop)
                    {
                        objectsToChange.Reverse();
                    }

                    //Integrate the cached hashtable applied for the sorting algorithm
                    foreach (IProjectDataObjectBaseRO selectedObject in objectsToChange)
                    {
                        commands.Add(new UpdateCommand(selectedObject, props));
                    }

                }

                CommandGroup lCommandGroup = new CommandGroup((IList)commands);

                if (lControl is GridBase)
                {
                    // Grid selection is recorded before execution, because the update may rebind
                    // the grid.
                    if(lSelection[0] is Bullet)
                    {
                        ((GridBase)lControl).StoreActiveCell();
                    }
                    else
                    {
                        ArrayList lRows = ((GridBase)lControl).SelectedRows;
                        if(lRows == null || lRows.Count == 0)
                        {
                            foreach(IProjectDataObjectBaseRO lObject in lSelection)
                            {
                                ((GridBase)lControl).AddSelectedRow(lObject);

                            }
                        }
                    }
                }

                CommandManager.Instance.ExecuteCommand(lCommandGroup);


                //If the selection is an object reference the previous sort order, as the new one hasn't
                //resorted, but we've added to the command queue.  Ask the control to refresh it's sort
                //order and reposition the bullet cursor, then redo the active cell elsewhere.
                if(lSelection[0] is Bullet)
                {
                    if (lControl is GridBase)
                    {
                        lControl.RefreshUIFromExistingData();
                        IBulletRO lNewObject = (IBulletRO)lSelection[0];
                        GridBase lBase = (GridBase)lControl;
                        lBase.ActivateBulletEditor(lNewObject);
                    }
                    else
                    {
                        // The bullet box cursor is moved to the new sort order in the original
                        // column, but only if a cursor position was read.
                        if(lGrid != null && origX != -1 && origY != -1)
                        {
                            lGrid.SetCursorPosition(newSortOrder, origY, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Determines the item next to the start item, searching up or down the collection the
        /// active control renders from and skipping hidden items.
        /// </summary>
        /// <param name="xiStartItem"></param>
        /// <param name="xiSearchUp"></param>
        public virtual IProjectDataObjectBaseRO GetNextItem(IProjectDataObjectBaseRO xiStartItem, bool xiSearchUp)
        {
            if (xiStartItem is Bullet)
            {
                PageControlBase lPage = ActivePage();
                if (lPage != null && ((ContainerControl)lPage).ActiveControl != null)
                {
                    TalraBexComplexControlBase lControl = ((ContainerControl)lPage).ActiveControl as TalraBexComplexControlBase;
                    if (lControl != null)
                    {
                        if (lControl is HeaderBase)
                        {
                            return ((HeaderBase)lControl).GetNextItem(xiStartItem, xiSearchUp);
                        }


                        IBulletRO lBullet = xiStartItem as IBulletRO;
                        IBulletCollectionRO lParentBulletCollection = null;
                        //Determine whether this bullet is one that we can work with
                        if (lBullet.Parent is ActivityGroup)
                        {
                            IActivityGroupRO lActGrp = lBullet.Parent as IActivityGroupRO;
                            switch (lBullet.Type)
                            {
                                case eBulletType.kBudget:
                                    {
                                        lParentBulletCollection = lActGrp.BudgetBullets;
                                        break;
                                    }
                                case eBulletType.kDeliverable:
                                    {
                                        lParentBulletCollection = lActGrp.DeliverableBullets;
                                        break;
                                    }
                                case eBulletType.kKeyIssue:
                                    {
                                        lParentBulletCollection = lActGrp.KeyIssueBullets;
                                        break;
                                    }
                                case eBulletType.kProjectObjective:
                                    {
                                        lParentBulletCollection = lActGrp.ProjectObjectiveBullets;
                                        break;
                                    }
                                case eBulletType.kSuccessMetric:
                                    {
                                        lParentBulletCollection = lActGrp.SuccessMetricBullets;
                                        break;
                                    }
                            }
                        }
                        else if (lBullet.Parent is Project)
                        {
                            IProjectRO lProject = lBullet.Parent as IProjectRO;
                            switch (lBullet.Type)
                            {
                                case eBulletType.kBudget:
                                    {
                                        lParentBulletCollection = lProject.BudgetBullets;
                                        break;
                                    }
                                case eBulletType.kDeliverable:
                                    {
                                        lParentBulletCollection = lProject.DeliverableBullets;
                                        break;
                                    }
                                case eBulletType.kKeyIssue:
                                    {
                                        lParentBulletCollection = lProject.KeyIssueBullets;
                                        break;
                                    }
                                case eBulletType.kProjectObjective:
                                    {
                                        lParentBulletCollection = lProject.ProjectObjectiveBullets;
                                        break;
                                    }
                                case eBulletType.kSuccessMetric:
                                    {
                                        lParentBulletCollection = lProject.SuccessMetricBullets;
                                        break;
                                    }
                                case eBulletType.kFollowOns:
                                    {
                                        lParentBulletCollection = lProject.FreeTextBullets;
                                        break;
                                    }
                                case eBulletType.kScopeIn:
                                    {
                                        lParentBulletCollection = lProject.ScopeInBullets;
                                        break;
                                    }
                                case eBulletType.kScopeOut:
                                    {
                                        lParentBulletCollection = lProject.ScopeOutBullets;
                                        break;
                                    }
                            }
                        }
                        else if (lBullet.Parent is Issue)
                        {
                            lParentBulletCollection = ((Issue)lBullet.Parent).Bullets;
                        }
                        else if (lBullet.Parent is StatusReport)
                        {
                            if (lBullet.Type == eBulletType.kProjectIssues)
                            {
                                lParentBulletCollection = ((IStatusReportRO)lBullet.Parent).Issues;
                            }
                            else if (lBullet.Type == eBulletType.kProjectSummary)
                            {
                                lParentBulletCollection = ((IStatusReportRO)lBullet.Parent).Summary;
                            }
                        }
                        else
                        {
                            // A bullet whose parent is none of the known types is its own
                            // neighbour.
                            return xiStartItem;
                        }

                        if (lParentBulletCollection != null)
                        {
                            // The collection is sorted before the index is looked up. An item that
                            // is not found gives -1, which becomes 0 or 1 after the step and is
                            // then held within range.
                            lParentBulletCollection = lParentBulletCollection.Sort(new BulletSortOrderComparer(true));
                            int lindexOfCurrentObject = -1;
                            foreach (Bullet lBulletInView in lParentBulletCollection)
                            {
                                if (lBullet.Id == lBulletInView.Id)
                                {
                                    lindexOfCurrentObject = lParentBulletCollection.IndexOf(lBulletInView);
                                    break;
                                }
                            }

                            if (xiSearchUp)
                            {
                                lindexOfCurrentObject--;
                            }
                            else
                            {
                                lindexOfCurrentObject++;
                            }

                            //Don't go too far, but don't change
                            if (lindexOfCurrentObject < 0)
                            {
                                lindexOfCurrentObject = 0;
                            }
                            else if (lindexOfCurrentObject >= lParentBulletCollection.Count)
                            {
                                lindexOfCurrentObject = lParentBulletCollection.Count - 1;
                            }

                            return lParentBulletCollection[lindexOfCurrentObject];
                        }

                    }
                }
            }
            else if (xiStartItem is ProjectDataObjectBase)
            {
                PageControlBase lPage = ActivePage();
                if (lPage != null)
                {
                    TalraBexComplexControlBase lControl = ((ContainerControl)lPage).ActiveControl as TalraBexComplexControlBase;
                    if (lControl != null)
                    {
                        Type lproptype = xiStartItem.GetType();
                        GenericPropertyComparer lComparer = new GenericPropertyComparer(lproptype, new PropertyInfo[] { lControl.GetSortOrderProperty() }, true);
                        TalraBexCollectionComparer lCollectionComparer = new TalraBexCollectionComparer(eRelationship.kNotSet, lComparer, null);

                        //Sort the control, skip to the found object and iterate until we don't find anything to return
                        ITalraBexCollectionBaseRO lSortedCollection = GetPaginationHelper(lControl.ControlState, ViewType).GetViewData().Sort(lCollectionComparer);
                        int lObjectLocation = lSortedCollection.IndexOf(xiStartItem);

                        int max;
                        int increment;
                        if (xiSearchUp)
                        {
                            max = 0;
                            increment = -1;
                        }
                        else
                        {
                            max = lSortedCollection.Count - 1;
                            increment = 1;
                        }

                        PropertyInfo hiddenProperty = lControl.GetHiddenProperty();
                        IProjectDataObjectBaseRO lReturnObject = xiStartItem;

                        // Without a hidden property the start item itself is returned. Hidden
                        // items are skipped, and action points count only when their UDSO differs.
                        if (hiddenProperty != null)
                        {
                            for (int i = lObjectLocation; (i >= max && xiSearchUp) || (i <= max && !xiSearchUp); i += increment)
                            {
                                IProjectDataObjectBaseRO lObject = lSortedCollection[i];
                                if (lObject != lReturnObject && !((bool)hiddenProperty.GetValue(lObject, null)))
                                {
                                    if (lReturnObject is ActionPoint)
                                    {
                                        if (((ActionPoint)lReturnObject).IssueLogCurrentUDSO != ((ActionPoint)lObject).IssueLogCurrentUDSO)
                                        {
                                            lReturnObject = lObject;
                                            break;
                                        }

                                    }
                                    else
                                    {
                                        lReturnObject = lObject;
                                        break;
                                    }
                                }
                            }
                        }

                        return lReturnObject;
                    }
                }
            }


            return null;
        }

        /// <summary>
        /// Clear the current bullet box when clicked
        /// </summary>
        public void ClearBulletBoxRequested(Point xiBulletBoxPosition)
        {
            Trace.Write(eTraceLevel.T4, "ClearBulletBox");

            if (mPages != null)
            {
                PageControlBase lPage = ActivePage();
                if (lPage != null)
                {
                    lPage.ClearBulletBoxRequested(xiBulletBoxPosition);
                }
            }

            Trace.Write(eTraceLevel.T4, "ClearBulletBox End");

        }

        /// <summary>
        /// Format the current bullet box with the font colour combination if the point is contained within
        /// a bullet box
        /// </summary>
        public void FormatBulletBoxRequested(Point xiBulletBoxPosition, Font xiFont, Color xiColour)
        {
            Trace.Write(eTraceLevel.T4, "FormatBulletBox");

            if (mPages != null)
            {
                PageControlBase lPage = ActivePage();
                if (lPage != null)
                {
                    lPage.FormatBulletBoxRequested(xiBulletBoxPosition, xiFont, xiColour);
                }
            }

            Trace.Write(eTraceLevel.T4, "FormatBulletBox End");

        }

        /// <summary>
        /// If the xiMove is kToBottom or kToTop return the last page or first page, otherwise return the page above/below the xiCurrent page
        /// </summary>
        /// <param name="xiCurrentPage"></param>
        /// <param name="xiMove"></param>
        public PageControlBase NextPageControl(PageControlBase xiCurrentPage, TalraBex.ControlLib.eMoveItem xiMove)
        {
            Trace.Write(eTraceLevel.T4, "NextPageControl");

            PageControlBase returnPage = null;

            if(xiMove == eMoveItem.kToBottom)
            {
                returnPage = ((PageControlWrapper)mPages[mPages.Count - 1]).Page;
            }
            else if(xiMove == eMoveItem.kToTop)
            {
                returnPage = ((PageControlWrapper)mPages[0]).Page;
            }
            else
            {
                PageControlWrapper foundPage = null;
                //find the current control and return the page above
                foreach (PageControlWrapper wrapper in mPages)
                {
                    if (wrapper.Page == xiCurrentPage)
                    {
                        foundPage = wrapper;
                        break;
                    }
                }

                if (foundPage != null)
                {
                    int xVal = foundPage.PageColumn;
                    int yVal = foundPage.PageRow;

                    if(xiMove == eMoveItem.kPromote)
                    {
                        returnPage = PageAt(xVal, yVal - 1, true);
                    }
                    else if(xiMove == eMoveItem.kDemote)
                    {
                        returnPage = PageAt(xVal, yVal + 1, true);
                    }
                }
            }

            Trace.Write(eTraceLevel.T4, "NextPageControl End");

            return returnPage;
        }


		/// <summary>
		/// Provides a queued operation system to work through the data records before processing with the 
		/// repagination.
		/// </summary>
		/// <param name="sender">CIA that called the view to repaginate</param>
		/// <param name="e">Bullet to bind the layout to - assumes that this hasn't changed.</param>
		protected virtual void ControlRefreshRequiredDelayed(object sender,
			TalraBex.Pagination.ControlItemAssignment.RefreshRequiredEventArgs e)
		{
			ControlItemAssignment lCia = sender as ControlItemAssignment;
			if (lCia != null)
			{
				//Store this request and perform it last
				Interface.Instance.OnUpdateComplete -= mUpdateDoneHandler;
				Interface.Instance.OnUpdateComplete += mUpdateDoneHandler;

				if (mControlRefreshEvents == null)
				{
					mControlRefreshEvents = new ArrayList();
				}

				if (!mControlRefreshEvents.Contains(lCia))
				{
					mControlRefreshEvents.Add(lCia);
				}
			}
		}

		/// <summary>
		/// Refresh the view when an object asks for repagination
		/// </summary>
		protected virtual void ViewRepaginationRequired(object sender, ControlItemAssignment.RepaginationRequiredEventArgs e)
		{
		    //If we are currently paginating, store the event as something we need to do after we have finished
			if (mCurrentlyRepaginating)
			{
				mRepaginationRequired = true;
				mRebindAllPages = true;
				return;
			}

		    lock (this)
			{
				Repaginate(false);
			}
		}

		/// <summary>
		/// Schedule a repagination and remove the bullet of the deleted assignment
		/// </summary>
		protected virtual void CIADeleted(object sender, ControlItemAssignment.RepaginationRequiredEventArgs e)
		{
            Trace.Write(eTraceLevel.T4, "CIADeleted");

			ControlItemAssignment lAssignment = sender as ControlItemAssignment;
			if (lAssignment != null) //This shouldn't really occur
			{
				//The assignment was deleted, schedule a repagination in the view and update the wrapper to rebind.
				Interface.Instance.OnUpdateComplete -= mUpdateDoneHandler;
				Interface.Instance.OnUpdateComplete += mUpdateDoneHandler;

			    IBulletRO lBullet = lAssignment.DataItem as IBulletRO;
			    if (lBullet != null)
			    {
			        ProjectBulletHelper.RemoveBullet(lBullet);
			    }
			}

            Trace.Write(eTraceLevel.T4, "CIADeleted End");

		}

	    /// <summary>
		/// Repaginate the view when the project changes
		/// </summary>
        protected virtual void Project_Changed(object sender, DataObjectUpdatedEventArgs e)
        {
            Trace.Write(eTraceLevel.T4, "Project Updated");

            if (e.OriginatingObject == Interface.Instance.CurrentProject)
            {

                // These properties only change the header tokens, so a refresh is scheduled for
                // the next update rather than a full repagination.
                if (e.PropertyName == "Name" || e.PropertyName == "Status" || e.PropertyName == "Application" ||
                         e.PropertyName == "ProjectNumber" || e.PropertyName == "ProjectType" || e.PropertyName == "Currency")
                {
                    //Make sure we regenerate the column heading/name token
                    mHeaderRefreshRequired = true;
                    Interface.Instance.OnUpdateComplete -= mUpdateDoneHandler;
                    Interface.Instance.OnUpdateComplete += mUpdateDoneHandler;
                }
                else if (e.PropertyName == "FontColourSet" || FullRepaginationIsRequired(e.PropertyName))
                {
                    //Make sure that any pages associated with the main view are explicitly marked up as dirty
                    //to ensure their redraw, particularly in those instances where the page is part of the 
                    //current page pairing.
                    foreach (PageControlWrapper wrapper in mPages)
                    {
                        wrapper.IsDirty = true;
                        if (wrapper.Page != null)
                        {
                            wrapper.Page.RebindIfDataEqual = true;
                        }
                    }
                    Repaginate(false, true);


                    // The font and colour event is deferred until the next data update completes.
                    if (FullRepaginationIsRequired(e.PropertyName) && ApplicationStateManager.Instance.ProjectFontOrColourChangeRequired)
                    {
                        mRepaginationRequired = true;
                        mFireFontColourEventRequired = true;
                    }

                }
                else if (e.PropertyName == "Current")
                {
                    if (mActive && OnNameTokenChangeOccurred != null)
                    {
                        OnNameTokenChangeOccurred(this, new EventArgs());
                    }
                    Repaginate(false, false);
                }
            }
            else if (e.OriginatingObject is Bullet)
            {
                IBulletRO lBullet = e.OriginatingObject as IBulletRO;
                // A bullet given a parent is added to the matching helper only while this view is
                // active.
                if (e.PropertyName == "ParentObj" || (e.PropertyName == "Parent" && e.OldValue == null && lBullet.Type != eBulletType.kNotSet && lBullet.Type != eBulletType.kViewHeader))
                {
                    if (lBullet != null && lBullet.Parent is IProjectRO)
                    {
                        if (Active)
                        {
                            ProjectBulletHelper.AddBullet(lBullet);
                        }
                    }
                    else if (lBullet != null && lBullet.Parent == AGDBulletHelper.Parent)
                    {
                        if (Active)
                        {
                            AGDBulletHelper.AddBullet(lBullet);
                        }
                    }
                }
            }
            else if (e.OriginatingObject is IActivityGroupRO && e.PropertyName == "LegendColour")
            {
                Repaginate(false, false);
            }

            Trace.Write(eTraceLevel.T4, "Project Updated End");

        }

        /// <summary>
        /// This method contains the list of properties which will trigger a full repagination on a project update event
        /// </summary>
        /// <param name="xiPropertyName"></param>
        protected bool FullRepaginationIsRequired(string xiPropertyName)
        {

            return xiPropertyName == "DateFormat" ||
                   xiPropertyName == "EndDate" ||
                   xiPropertyName == "ScaleAt100" ||
                   xiPropertyName == "PlainEnglishDecorated" ||
                   xiPropertyName == "ARscaleLow" ||
                   xiPropertyName == "ARscaleHigh" ||
                   xiPropertyName == "BLscaleLow" ||
                   xiPropertyName == "BLscaleHigh" ||
                   xiPropertyName == "ALOTScaleLow" ||
                   xiPropertyName == "ALOTScaleHigh" ||
                   xiPropertyName == "PhaseShading" ||
                   xiPropertyName == "ProjectPhase" ||
                   xiPropertyName == "DDGLegendColourIndex" ||
                   xiPropertyName == "UseDDGLegendColors" ||
                   xiPropertyName == "UseProgLegendColors" ||
                   xiPropertyName == "SortOrder" ||
                   xiPropertyName == "DriverCause" ||
                   xiPropertyName == "FundedBy" ||
                   xiPropertyName == "REFund" ||
                   xiPropertyName == "REAssCE" ||
                   xiPropertyName == "TelecomOpex" ||
                   xiPropertyName == "REPDOnceOff" ||
                   xiPropertyName == "PMOevyType" ||
                   xiPropertyName == "REAgreementCategory";
        }

        /// <summary>
        /// Update the paginated view if the control state date tokens change
        /// </summary>
        protected virtual void PageHeaderControlState_Changed(object xiSender, ControlStateUpdatedInDataModelArgs xiArgs)
        {
            if (xiArgs.UpdatedProperty == "ShowHeader" ||
                xiArgs.UpdatedProperty == "ShowCoverSheet" ||
                xiArgs.UpdatedProperty == "ShowProgrammeHeader" ||
                xiArgs.UpdatedProperty == "ShowViewHeader")
            {
                //Schedule an update when the next update complete occurs - the object must be stored
                //in the database already
                // Refresh headers even if datamodel update doesn't occur
                Interface.Instance.OnUpdateComplete -= new Interface.UpdateCompleteEvent(RefreshPageHeaders);
                Interface.Instance.OnUpdateComplete += new Interface.UpdateCompleteEvent(RefreshPageHeaders);

            }

            // Every page is rebound after any header state change, not only for the visibility
            // properties listed above.
            foreach (PageControlWrapper lWrapper in mPages)
            {
                if (lWrapper.Page != null)
                {
                    lWrapper.Page.RebindIfDataEqual = true;
                }
            }
            Repaginate(false);

        }

        /// <summary>
        /// Force the header to be refreshed
        /// </summary>
        private void RefreshPageHeaders()
        {
            foreach (PageControlWrapper lWrapper in mPages)
            {
                if (lWrapper.Page != null)
                {
                    lWrapper.Page.HeaderRefreshRequested(true);
                }
            }

            //Dereference this method
            Interface.Instance.OnUpdateComplete -= new Interface.UpdateCompleteEvent(RefreshPageHeaders);
        }

        /// <summary>
        /// Handle state changes in the ViewState of the component for specific control types
        /// </summary>
        protected virtual void ViewState_Changed(object xiSender, ViewStateUpdatedArgs xiArgs)
        {
        }
        #endregion
        #endregion

        /// <summary>
        /// Release the view controller and all related objects
        /// </summary>
        public void Dispose()
        {
            TidyUp();
        }

        #region Weak Event Handler Container
        protected class PageControlWrapper : IComparable
        {
            protected PageControlBase.ControlItemCreatedEventHandler mCreateHandler;
            protected PageControlBase.ControlDestroyedEventHandler mDestroyHandler;
            protected PageControlBase.ControlComplexEventHandler mComplexHandler;
            protected PageControlBase.ControlChangedEventHandler mChangeHandler;
            protected PageControlBase.ControlBatchStartEventHandler mBatchStartHandler;
            protected PageControlBase.ControlBatchEndEventHandler mBatchEndHandler;
            protected PageControlBase.ControlStateChangedEventHandler mStateChangeHandler;
            protected PageControlBase.MoveFocusToNewPageHandler mMoveFocusToNewPageHandler;
            protected PageControlBase.ViewChangeRequestedEventHandler mViewChangeHandler;

            protected EventHandler mSaveUDSOHandler;
            protected EventHandler mApplyUDSOHandler;
            protected TalraBexComplexControlBase.RequestUDSOImportHandler mImportUDSOHandler;
            private PageControlBase mPage;
            private int mPageNumber;
            private bool mIsDirty;
            private int mPageColumn;
            private int mPageRow;
            private ViewControllerBase mViewController;

            public PageControlWrapper(PageControlBase xiPage, int xiPageNumber, ViewControllerBase xiViewController)
            {
                mPage = xiPage;
                mPageNumber = xiPageNumber;
                // Column and row are zero based and use the view width at construction. With
                // ViewWidth 2, page 5 is column 0, row 2.
                mPageColumn = (mPageNumber - 1) % xiViewController.ViewWidth;
                mPageRow = (mPageNumber - 1) / xiViewController.ViewWidth;
                mViewController = xiViewController;

                mCreateHandler = new PageControlBase.ControlItemCreatedEventHandler(xiViewController.CreateEventHandler);
                mChangeHandler = new PageControlBase.ControlChangedEventHandler(xiViewController.ChangeEventHandler);
                mBatchEndHandler = new PageControlBase.ControlBatchEndEventHandler(xiViewController.EndBatchEventHandler);
                mBatchStartHandler = new PageControlBase.ControlBatchStartEventHandler(xiViewController.StartBatchEventHandler);
                mComplexHandler = new PageControlBase.ControlComplexEventHandler(xiViewController.ComplexEventHandler);
                mDestroyHandler = new PageControlBase.ControlDestroyedEventHandler(xiViewController.DestroyEventHandler);
                mStateChangeHandler = new PageControlBase.ControlStateChangedEventHandler(xiViewController.StateChangeEventHandler);
                mMoveFocusToNewPageHandler = new PageControlBase.MoveFocusToNewPageHandler(xiViewController.MoveFocusEventHandler);
                mViewChangeHandler = new PageControlBase.ViewChangeRequestedEventHandler(xiViewController.ViewChangeEventHandler);
                mSaveUDSOHandler = new EventHandler(xiViewController.SaveUDSOEventHandler);
                mApplyUDSOHandler = new EventHandler(xiViewController.ApplyUDSOEventHandler);
                mImportUDSOHandler = new TalraBexComplexControlBase.RequestUDSOImportHandler(xiViewController.ImportUDSOEventHandler);
                mImportUDSOHandler = new TalraBexComplexControlBase.RequestUDSOImportHandler(xiViewController.ImportUDSOEventHandler);

                if (xiPage != null)
                {
                    xiPage.OnControlItemCreated += mCreateHandler;
                    xiPage.OnControlChanged += mChangeHandler;
                    xiPage.OnControlDestroyed += mDestroyHandler;
                    xiPage.OnControlComplexEvent += mComplexHandler;
                    xiPage.OnControlBatchEnd += mBatchEndHandler;
                    xiPage.OnControlBatchStart += mBatchStartHandler;
                    xiPage.OnControlStateChanged += mStateChangeHandler;
                    xiPage.OnRequestUDSOSave += mSaveUDSOHandler;
                    xiPage.OnMoveFocusToNewPage += mMoveFocusToNewPageHandler;
                    xiPage.OnRequestUDSOApply += mApplyUDSOHandler;

                }

            }

            public PageControlBase Page
            {
                get
                {
                    return mPage;
                }
                set
                {
                    //If there was an event assigned and we are changing page, we need to update the 
                    //required event handlers
                    if (mPage != null)
                    {
                        mPage.OnControlItemCreated -= mCreateHandler;
                        mPage.OnControlChanged -= mChangeHandler;
                        mPage.OnControlComplexEvent -= mComplexHandler;
                        mPage.OnControlDestroyed -= mDestroyHandler;
                        mPage.OnControlBatchEnd -= mBatchEndHandler;
                        mPage.OnControlBatchStart -= mBatchStartHandler;
                        mPage.OnControlStateChanged -= mStateChangeHandler;
                        mPage.OnMoveFocusToNewPage -= mMoveFocusToNewPageHandler;
                        mPage.OnViewChangeRequested -= mViewChangeHandler;
                        mPage.OnRequestUDSOSave -= mSaveUDSOHandler;
                        mPage.OnRequestUDSOApply -= mApplyUDSOHandler;
                        mPage.OnRequestUDSOImport -= mImportUDSOHandler;
                        mPage.OnBulletControlRightClicked -= OnBulletControlRightClicked;
                    }


                    if (value != null)
                    {
                        //Add the event handlers
                        value.OnControlItemCreated += mCreateHandler;
                        value.OnControlChanged += mChangeHandler;
                        value.OnControlDestroyed += mDestroyHandler;
                        value.OnControlComplexEvent += mComplexHandler;
                        value.OnControlBatchStart += mBatchStartHandler;
                        value.OnControlBatchEnd += mBatchEndHandler;
                        value.OnControlStateChanged += mStateChangeHandler;
                        value.OnMoveFocusToNewPage += mMoveFocusToNewPageHandler;
                        value.OnViewChangeRequested += mViewChangeHandler;
                        value.OnRequestUDSOSave += mSaveUDSOHandler;
                        value.OnRequestUDSOApply += mApplyUDSOHandler;
                        value.OnRequestUDSOImport += mImportUDSOHandler;
                        value.OnBulletControlRightClicked += OnBulletControlRightClicked;
                    }

                    mPage = value;
                }
            }

            private void OnBulletControlRightClicked(object sender, EventArgs e)
            {
                //Set the EventHandlers in the ViewControllerManager
                ViewControllerManager.Instance.FireOnBulletControlClicked(sender, e);
            }

            public int PageNumber
            {
                get
                {
                    return mPageNumber;
                }
            }

            public int PageColumn
            {
                get
                {
                    return mPageColumn;
                }
            }

            public int PageRow
            {
                get
                {
                    return mPageRow;
                }
            }

            public bool IsDirty
            {
                get
                {
                    return mIsDirty;
                }
                set
                {
                    mIsDirty = value;
                }
            }

            #region IComparer Members

            public int CompareTo(object obj)
            {
                // Wrappers are ordered by page number.
                if (obj is PageControlWrapper)
                {
                    PageControlWrapper lObj = (PageControlWrapper)obj;
                    return mPageNumber.CompareTo(lObj.mPageNumber);
                }
                else
                {
                    throw new ArgumentException("Object is not a PageControlWrapper");
                }
            }

            #endregion
        }



        /// <summary>
        /// A weak event container to allow the view controller to be garbage collected.
        /// </summary>
        private class WeakViewControllerContainer : WeakReference
        {
            public WeakViewControllerContainer(ViewControllerBase xiTarget)
                : base(xiTarget)
            {
            }

            /// <summary>
            /// Container method for casted ViewController
            /// </summary>
            public void Project_Changed(object sender, DataObjectUpdatedEventArgs e)
            {
                Trace.Write(eTraceLevel.T4, "WeakViewControllerContainer::Project_Changed");

                // The weak reference allows the controller to be collected. Once it has been, the
                // handler detaches itself from the sender on the next event.
                ViewControllerBase viewController = Target as ViewControllerBase;
                if (viewController != null)
                {
                    viewController.Project_Changed(sender, e);
                }
                else
                {
                    DataObjectBase lPdob = sender as DataObjectBase;
                    if (lPdob != null)
                    {
                        lPdob.OnValueChanged -= Project_Changed;
                        Trace.Write(eTraceLevel.T5, "WeakViewControllerContainer::Project_Changed - Registered View Controller instance garbage collected");
                    }
                }

                Trace.Write(eTraceLevel.T4, "WeakViewControllerContainer::Project_Changed End");
            }

            /// <summary>
            /// Container method for casted ViewController
            /// </summary>
            public void ViewState_Changed(object sender, ViewStateUpdatedArgs e)
            {
                Trace.Write(eTraceLevel.T4, "WeakViewControllerContainer::ViewState_Changed");

                ViewControllerBase viewController = Target as ViewControllerBase;
                if (viewController != null)
                {
                    viewController.ViewState_Changed(sender, e);
                }
                else
                {
                    ViewState lViewState = sender as ViewState;
                    if (lViewState != null)
                    {
                        lViewState.ValueChanged -= ViewState_Changed;
                        Trace.Write(eTraceLevel.T5, "WeakViewControllerContainer::ViewState_Changed - Registered View Controller instance garbage collected");
                    }
                }

                Trace.Write(eTraceLevel.T4, "WeakViewControllerContainer::ViewState_Changed End");
            }

            /// <summary>
            /// Container method for casted ViewController
            /// </summary>
            public void PageHeaderControlState_Changed(object sender, ControlStateUpdatedInDataModelArgs e)
            {
                Trace.Write(eTraceLevel.T4, "WeakViewControllerContainer::PageHeaderControlState_Changed");

                ViewControllerBase viewController = Target as ViewControllerBase;
                if (viewController != null)
                {
                    viewController.PageHeaderControlState_Changed(sender, e);
                }
                else
                {
                    ControlState lControl = sender as ControlState;
                    if (lControl != null)
                    {
                        lControl.ValueChanged -= PageHeaderControlState_Changed;
                        Trace.Write(eTraceLevel.T5, "WeakViewControllerContainer::PageHeaderControlState_Changed - Registered View Controller instance garbage collected");
                    }
                }

                Trace.Write(eTraceLevel.T4, "WeakViewControllerContainer::PageHeaderControlState_Changed End");
            }
        }
        #endregion

        #region IStatusDialogueHolder Builder

        /// <summary>
        /// Call to Rebuild the headers
        /// </summary>
        public void ClearHeaderCache()
        {
            PageHeader.RemoveHeaderFromCache(mViewType);
        }

        /// <summary>
        /// Ask the derived class to fill the status dialogue and record that it has been generated
        /// </summary>
        public void GenerateStatusDialogue()
        {
            GenerateStatusDialogueInternal();
            // The flag is set only after the derived class has filled the dialogue without
            // throwing.
            mGeneratedStatusDialogue = true;
        }

        /// <summary>
        /// Rebuild the view controller with a complete repaginate all new page controls clean slate 
        /// </summary>
        public void RecreatePages()
        {
            // The cached header is dropped first, so the new pages rebuild it.
            ClearHeaderCache();

            //Cleanup
            foreach (PageControlWrapper lWrapper in mPages)
            {
                if (lWrapper.Page != null)
                {
                    lWrapper.Page.Dispose();
                    lWrapper.Page.DestroyPage();
                    lWrapper.Page = null;
                }
            }

            mPages.Clear();
            // Pagination is forced here even while the data model is updating, because the page
            // list has just been emptied.
            Repaginate(true, false);
        }

        /// <summary>
        /// Implementation detail ViewController derived classes should extend this method
        /// to fill their dialogue box contents if they have any
        /// </summary>
        protected abstract void GenerateStatusDialogueInternal();

        #endregion
    }
}
