using System;
using System.Collections;
using Cst = TalraBex.ConfigLibrary.CustomSettings;
using DL = TalraBex.DataModel;
using DLU = TalraBex.DataModel.UIState;
using TalraBex.DataModel;
using TalraBex.DataModel.UIState;
using TalraBex.Controller;
using TalraBex.Utils.Trace;
using TalraBex.PageControlLib;
using TalraBex.Language;
using System.Threading;
using System.Windows.Forms;

namespace TalraBex.ViewController
{
	public class ViewControllerManager
	{
		public delegate void ResetVCsDelegate();
		public delegate void ShutDownBackgroundPaginationHandler();
		private static ViewControllerManager mInstance;

		internal delegate PageControlBase PageHelperDelegate(DL.UIState.eViewType xiView, int xiIndex);

		private ViewControllerManager()
		{
			Trace.Write(eTraceLevel.DEBUG, "Creating new ViewControllerManager");
			mViewControllers = new System.Collections.Hashtable();
			Trace.Write(eTraceLevel.DEBUG, "ViewControllerManager creation completed successfully");
		}

		/// <summary>
		/// The static constructor builds the instance and starts the pagination thread before any
		/// member is reached, so the first use of the class starts background pagination.
		/// </summary>
		static ViewControllerManager()
		{
			Trace.Write(eTraceLevel.DEBUG, "Creating new ViewControllerManager");
			mInstance = new ViewControllerManager();
			// RestartWorkerThread reads Instance; this works because mInstance has just been
			// assigned above.
			mInstance.RestartWorkerThread();
			Trace.Write(eTraceLevel.DEBUG, "ViewControllerManager creation completed successfully");
		}

		//Used to enter shutdown state for background threads (pagination, tooltip)
		public event ShutDownBackgroundPaginationHandler ShutDownPagination;

		private void RestartWorkerThread()
		{
			if (mThread != null) ShutDownWorkerThread();
			mWorker = new PaginationWorker();
			// Removing before adding keeps exactly one subscription for this worker, since += on
			// an event does not check for duplicates.
			ViewControllerManager.Instance.ShutDownPagination -= new ShutDownBackgroundPaginationHandler(mWorker.StopPaginating); //Eventhandlers can only be added once, so remove it, as we shut each instance down
			ViewControllerManager.Instance.ShutDownPagination += new ShutDownBackgroundPaginationHandler(mWorker.StopPaginating);

			mThread = new Thread(new System.Threading.ThreadStart(mWorker.DoWork));
			// Lowest priority keeps layout work from competing with the UI thread.
			mThread.Priority = ThreadPriority.Lowest;
			mThread.ApartmentState = ApartmentState.STA;		//Ensures COM-objects use STA (Single Thread Apartment)
			mThread.IsBackground = true;						//Stops Application Hanging on Shutdown
			mThread.Name = "PXPaginationThread";
			mThread.Start();
		}

		public void ShutDownWorkerThread()
		{
			if (mThread != null)
			{
				// Raising the event without a null check assumes a subscriber exists;
				// RestartWorkerThread always adds one before mThread is set, so this holds while
				// the pair stay together.
				ShutDownPagination();   //Indicate to subscribers (i.e. background processes like pagination, and tooltip) that we need to shutdown
				// The thread is not joined; it is expected to end once StopPaginating has been
				// called.
				mThread = null;			//Release from memory
			}

			if (mWorker != null)
			{
				ViewControllerManager.Instance.ShutDownPagination -= new ShutDownBackgroundPaginationHandler(mWorker.StopPaginating);
				mWorker = null;			//Release from memory
			}
		}

		/// <summary>
		/// Singleton accessor for the ViewControllerManager in the program
		/// </summary>
		public static ViewControllerManager Instance
		{
			get
			{
				Trace.Write(eTraceLevel.ALL, "Calling ViewControllerManager Instance(get)");
				return mInstance;
			}
		}

		/// <summary>
		/// Spin lock that records the owning thread so the same thread can re-enter without
		/// blocking; it sleeps 1 ms between attempts. The owner is not counted, so one Unlock
		/// releases it whatever the nesting depth.
		/// </summary>
		public void LockViewControllerManager()
		{
			bool lLockObtained = false;

			while (!lLockObtained)
			{
				// Unlocked pre-check avoids taking the monitor while another thread holds
				// ownership; the check is repeated inside the lock because the owner may change
				// between the two.
				if (Instance.LockedBy == null || Instance.LockedBy == Thread.CurrentThread)
				{
					lock (this)
					{
						if (Instance.LockedBy == null || Instance.LockedBy == Thread.CurrentThread)
						{
							Instance.LockedBy = Thread.CurrentThread;
							lLockObtained = true;
						}
					}
				}

				if (!lLockObtained)
				{
					Thread.Sleep(1);
				}
			}

		}

		public void UnlockViewControllerManager()
		{
			lock(this)
			{
				Instance.LockedBy = null;
			}
		}

		/// <summary>
		/// Updates the tokens in the currently loaded ViewControllers based on the information
		/// currently held in the cache
		/// </summary>
		public void RefreshTokensFromCache()
		{
			Trace.Write(eTraceLevel.DEBUG, "Calling ViewControllerManager.RefreshTokensFromCache()");

			foreach (ViewControllerBase lController in ViewControllers)
			{
				lController.RefreshTokensInView();
			}

			Trace.Write(eTraceLevel.DEBUG, "ViewManagerController.RefreshTokensFromCache() complete");
		}

		/// <summary>
		/// Change the active view controller
		/// </summary>
		/// <param name="xiViewType">The type of the new active view controller</param>
		public void ChangeActiveViewController(DL.UIState.eViewType xiViewType)
		{
			Trace.Write(eTraceLevel.DEBUG, "Calling ViewControllerManager.ChangeActiveViewController()");
			
			try
			{	
				// Lock the controller
				LockViewControllerManager();

				// None is the reset-to-welcome path: every controller is removed and tidied, and
				// no active view remains.
				if (xiViewType == eViewType.None)
				{
					ArrayList lViewsToRemove = new ArrayList();
					foreach (DL.UIState.eViewType lViewType in mViewControllers.Keys)
					{
						lViewsToRemove.Add(lViewType);
					}

					// Done in 2 passes just in case there are problems and parts of views have become
					// attached to others somehow and cannot be reference counted properly.
					foreach (DL.UIState.eViewType lViewType in lViewsToRemove)
					{
						ViewControllerBase lRemovedController = mViewControllers[lViewType] as ViewControllerBase;
						mViewControllers.Remove(lViewType);
						if (lRemovedController != null)
						{
							lRemovedController.State = null;
							lRemovedController.TidyUp();
							lRemovedController = null;
						}
					}

					mViewControllers.Clear();
					mActiveViewControllerType = eViewType.None;

					//Tell thy application state manager to change to welcome page
					ApplicationStateManager.Instance.ActiveView = eViewType.None;
				}
				else
				{
					// An empty table is filled with all nine views at once so that cross-view
					// calls such as GetViewController(Timeline) below always find a controller.
					if (mViewControllers.Count == 0)
					{
						mViewControllers.Add(eViewType.Timeline, ViewControllerFactory.Instance.CreateController(eViewType.Timeline));
						mViewControllers.Add(eViewType.ActionList, ViewControllerFactory.Instance.CreateController(eViewType.ActionList));
						mViewControllers.Add(eViewType.ActionListOverTime, ViewControllerFactory.Instance.CreateController(eViewType.ActionListOverTime));
						mViewControllers.Add(eViewType.ActionListByActivityGroup, ViewControllerFactory.Instance.CreateController(eViewType.ActionListByActivityGroup));	// was ProjectSummary
						mViewControllers.Add(eViewType.ActionListByAssignee, ViewControllerFactory.Instance.CreateController(eViewType.ActionListByAssignee));		// was TeamSummary
						mViewControllers.Add(eViewType.IssueLog, ViewControllerFactory.Instance.CreateController(eViewType.IssueLog));				// was RiskSummary
						mViewControllers.Add(eViewType.ProjectDirection, ViewControllerFactory.Instance.CreateController(eViewType.ProjectDirection));		// was MilestonesSummary
						mViewControllers.Add(eViewType.Contacts, ViewControllerFactory.Instance.CreateController(eViewType.Contacts));		// was BenefitsSummary
						mViewControllers.Add(eViewType.ProjectStatusReport, ViewControllerFactory.Instance.CreateController(eViewType.ProjectStatusReport));	// was FullDescription

						// Views created without an open project keep a null State; it is assigned
						// later when the view is activated.
						if (Interface.Instance.CurrentProject != null)
						{
							foreach (DictionaryEntry lEntry in mViewControllers)
							{
								if (lEntry.Value is ViewControllerBase && ((ViewControllerBase) lEntry.Value).State == null)
								{
									((ViewControllerBase) lEntry.Value).State = Interface.Instance.CurrentProject.ViewState((eViewType) lEntry.Key);
								}
							}
						}
					}

					if(!PageControlBitmapManager.Instance.IsActive())
						PageControlBitmapManager.Instance.StartManagerAsync();

					// Covers a requested type that is not among the nine created above.
					if(!mViewControllers.ContainsKey(xiViewType))
					{
						mViewControllers.Add(xiViewType, ViewControllerFactory.Instance.CreateController(xiViewType));
					}

					//Re-enable ourselves
					ViewControllerBase lActiveViewController = (ViewControllerBase) mViewControllers[xiViewType];
					lock(lActiveViewController)
					{
						// Allow state to update itself if required
						if (((ViewControllerBase) mViewControllers[xiViewType]).State == null)
						{
							((ViewControllerBase) mViewControllers[xiViewType]).State = Interface.Instance.CurrentProject.ViewState(xiViewType);
						}

						//Deactivate the old controller
						if(ActiveViewController != null)
						{
							lock (ActiveViewController)
							{
								ActiveViewController.Active = false;
								ActiveViewController.DisableEvents();
							}
						}

						// Setting the type is what switches the ActiveViewController property, so
						// the old controller must be deactivated before this line and the new one
						// activated after it.
						mActiveViewControllerType = xiViewType;

						//Get Application State Manager to update toolbar
						ApplicationStateManager.Instance.ActiveView = xiViewType;
						// The toolbar modes are reset to Default for any other view, so a mode
						// shown in the toolbar always belongs to the active view.
						if (xiViewType != eViewType.Timeline)
						{
							ApplicationStateManager.Instance.TimelineViewMode = DLU.eTimelineViewMode.Default;
						}
						else
						{
							TimelineControlState lState = (TimelineControlState) ViewControllerManager.Instance.GetViewController(eViewType.Timeline).GetBodyControlState();
							ApplicationStateManager.Instance.TimelineViewMode = lState.TimelineMode;
						}

						if (xiViewType != eViewType.ActionListOverTime)
						{
							ApplicationStateManager.Instance.ActionListOverTimeViewMode = DLU.eTimeScaleType.Default;
						}
						else
						{
							ActionListOverTimeControlState lListState = (ActionListOverTimeControlState) ViewControllerManager.Instance.GetViewController(eViewType.ActionListOverTime).GetBodyControlState();
							ApplicationStateManager.Instance.ActionListOverTimeViewMode = lListState.TimeScaleType;
						}					

						//Activate the new controller
						ActiveViewController.Active = true;

						ApplicationStateManager.Instance.HiddenItems = ActiveViewController.HasHiddenItems();
						PageControlBitmapManager.Instance.Clear();
					}
				}

				//Change to Normal mode
				ApplicationStateManager.Instance.ChangeToNormalMode();
			}
			finally
			{
				// Unlock controller
				UnlockViewControllerManager();
			}

			Trace.Write(eTraceLevel.DEBUG, "ViewController changed");
		}

		/// <summary>
		/// The worker thread is restarted before the controllers are torn down, so a fresh worker
		/// is running while the old views are disposed.
		/// </summary>
		public void ResetViewControllers()
		{
			Trace.Write(eTraceLevel.DEBUG, "Calling ViewControllerManager.ResetViewControllers()");

			// Start the thread
			RestartWorkerThread();

			ArrayList lViewControllersToDispose = new ArrayList();

			foreach (ViewControllerBase lController in mViewControllers.Values)
			{
				lController.ClearHeaderCache();
				lController.State = null;
				lController.TidyUp();
				lViewControllersToDispose.Add(lController);

			}
			mViewControllers.Clear();

			// Done in 2 passes just in case there are problems and parts of views have become
			// attached to others somehow and cannot be reference counted properly.
			for (int i = lViewControllersToDispose.Count - 1; i >= 0; i--)
			{
				ViewControllerBase lController = lViewControllersToDispose[i] as ViewControllerBase;
				if (lController != null)
				{
					lViewControllersToDispose.RemoveAt(i);
					lController.Dispose();
				}
			}
			Trace.Write(eTraceLevel.DEBUG, "VIEW_CONTROLLERS_RESET");
		}

		/// <summary>
		/// Returns whether the view exists within the ViewControllerFactory for
		/// a certain type. If the controller exists, we can use GetViewController
		/// </summary>
		/// <param name="xiViewType"></param>
		/// <returns></returns>
		public bool HasViewController(DL.UIState.eViewType xiViewType)
		{
			Trace.Write(eTraceLevel.DEBUG, "Calling ViewControllerManager.HasViewController()");
			Trace.Write(eTraceLevel.DEBUG, "HasViewController called successfully");
			return mViewControllers.ContainsKey(xiViewType);
		}

		/// <summary>
		/// Gets a ViewController based on the presence of a particular ViewType
		/// </summary>
		/// <param name="xiViewType"></param>
		/// <returns></returns>
		public ViewControllerBase GetViewController(DL.UIState.eViewType xiViewType)
		{
			if (HasViewController(xiViewType))
			{
				return (ViewControllerBase) mViewControllers[xiViewType];
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Fires the OnPagination event
		/// </summary>
		public void FireOnPagination(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.DEBUG, "Calling ViewControllerManager.FireOnPagination()");

			if (OnPaginationStarted != null)
			{
				OnPaginationStarted(sender, e);
			}

			Trace.Write(eTraceLevel.DEBUG, "ViewControllerManager pagination fired");
		}

		public delegate void PagePaginationCompletedEventHandler(object sender, PagePaginationCompletedEventArgs e);
		public event EventHandler OnPaginationStarted;
		public event PagePaginationCompletedEventHandler OnPaginationFinished;

		/// <summary>
		/// Fires the OnPaginationFinished event
		/// </summary>
		/// <param name="sender">The originator of the event</param>
		/// <param name="e">Details of the completed pagination</param>
		public void FireOnPaginationFinished(object sender, PagePaginationCompletedEventArgs e)
		{
			Trace.Write(eTraceLevel.DEBUG, "Calling ViewControllerManager.FireOnPaginationFinished()");

			if (OnPaginationFinished != null)
			{
				OnPaginationFinished(sender, e);
			}

			Trace.Write(eTraceLevel.DEBUG, "ViewControllerManager.FireOnPaginationFinished()");
		}

		public event EventHandler OnFontChanged;

		/// <summary>
		/// Fires the OnFontChanged event
		/// </summary>
		public void FireOnFontChanged()
		{
			Trace.Write(eTraceLevel.DEBUG, "Calling ViewControllerManager.FireOnFontChanged()");

			if (OnFontChanged != null)
			{
				OnFontChanged(this, new EventArgs());
			}

			Trace.Write(eTraceLevel.DEBUG, "ViewControllerManager.FireOnFontChanged()");
		}

		public void CreatePageThreadingHelper()
		{
			if (mMainThreadHelper == null)
			{
				mMainThreadHelper = new PageThreadingHelper();
				mMainThreadHelper.CreateControl();
			}
		}

		public void CreateVCPage(DL.UIState.eViewType xiView, int xiIndex)
		{
			try
			{
				System.Reflection.MethodInfo lCreateMethodInfo = mMainThreadHelper.GetType().GetMethod("CreatePageData");
				// BeginInvoke queues CreatePageData on the helper control's thread and returns at
				// once. The helper is assumed to exist already; if it does not, the failure is
				// only logged.
				mMainThreadHelper.BeginInvoke(Delegate.CreateDelegate(typeof(PageHelperDelegate), 
					mMainThreadHelper, "CreatePageData"), new object[]{xiView, xiIndex});
			}
			catch
			{
				Trace.Write(eTraceLevel.WARN, "ViewControllerManager.CreateVCPage failed to start delegate");
			}
		}

		public long LastActionTime
		{
			get { return mLastActionTime; }
			set { mLastActionTime = value; }
		}

		private long mLastActionTime = 0;

		/// <summary>
		/// Current active view controller
		/// </summary>
		public ViewControllerBase ActiveViewController
		{
			get
			{
				Trace.Write(eTraceLevel.ALL, "Calling ViewControllerManager.ActiveViewController()");

				ViewControllerBase lViewController = null;

				if (mViewControllers.ContainsKey(mActiveViewControllerType))
				{
					lViewController = (ViewControllerBase) mViewControllers[mActiveViewControllerType];
				}

				return lViewController;
			}
		}

		public event System.EventHandler OnBulletControlClicked;

		public void FireOnBulletControlClicked(object sender, EventArgs e)
		{
			if (OnBulletControlClicked != null)
				OnBulletControlClicked(sender, e);
		}

		public DL.UIState.eViewType ActiveViewControllerType
		{
			get
			{
				Trace.Write(eTraceLevel.DEBUG, "Calling ViewControllerManager.ActiveViewControllerType()");

				return mActiveViewControllerType;
			}
		}

		/// <summary>
		/// List of all the current view controllers
		/// </summary>
		public ArrayList ViewControllers
		{
			get
			{
				ArrayList lViewControllers = new ArrayList();

				// A copy is returned so callers can iterate while the table changes.
				foreach (ViewControllerBase lController in mViewControllers.Values)
				{
					lViewControllers.Add(lController);
				}

				return lViewControllers;
			}
		}

		/// <summary>
		/// Checks whether any of the ViewControllers still needs pagination
		/// </summary>
		/// <returns></returns>
		public bool ViewControllerNeedsPagination()
		{
			bool lNeedsPaginating = false;

			foreach (ViewControllerBase lController in mViewControllers.Values)
			{
				// These two view types are never counted as needing pagination.
				if (!(lController is ActivityGroupDetailViewController) &&
					!(lController is ProjectStatusReportViewController))
				{
					if (lController.RepaginationRequired)
					{
						lNeedsPaginating = true;
						break;
					}
				}
			}

			return lNeedsPaginating;
		}

		// member data

		private static DL.UIState.eViewType mActiveViewControllerType = DL.UIState.eViewType.None;

		private System.Collections.Hashtable mViewControllers;

		// Keeps track of what thread holds the lock - and prevents deadlocks when called from within locked operations
		protected Thread LockedBy
		{
			get { return mLocked; }
			set { mLocked = value; }
		}
		private System.Threading.Thread mLocked = null;

		private PaginationWorker mWorker;
		private System.Threading.Thread mThread;

		private PageThreadingHelper mMainThreadHelper;
	}
}
