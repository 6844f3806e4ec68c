/*
 * Runs a background loop that waits until view controllers need pagination and the user has been
 * idle, then walks every view controller, repaginates those that qualify and feeds their pages one
 * at a time into the work queue. PaginationWorker owns the loop: DoWork polls every 100 ms and
 * calls DoPagination, which takes and releases the manager lock around each step so other threads
 * can use the manager between pages. PageThreadingHelper builds a queued page and removes it from
 * the queue, wrapping the work in pagination start and finish events. The two event argument
 * classes carry either a page and its visible area, or a view and page index, to those listeners.
 */
using System;
using System.Threading;
using TalraBex.DataModel;
using TalraBex.DataModel.UIState;
using TalraBex.PageControlLib;

namespace TalraBex.ViewController
{
    /// <summary>
    /// Carries a page control and, optionally, the part of it that is visible; the one-argument
    /// constructor stores Rectangle.Empty.
    /// </summary>
    public class PageMoveEventArgs : EventArgs
    {
        private PageControlBase mPage;
        private readonly System.Drawing.Rectangle mVisibleRectangle;

        public PageMoveEventArgs(PageControlBase xiPage) : this(xiPage, System.Drawing.Rectangle.Empty)
        {
            
        }

        public PageMoveEventArgs(PageControlBase xiPage, System.Drawing.Rectangle xiVisibleRectangle)
        {
            mPage = xiPage;
            mVisibleRectangle = xiVisibleRectangle;
        }

        public PageControlBase Page
        {
            get
            {
                return mPage;
            }
        }

        public System.Drawing.Rectangle VisibleRectangle
        {
            get
            {
                return mVisibleRectangle;
            }
        }

    }

        /// <summary>
        /// Identifies which page of which view has just been built; CreatePageData passes it to
        /// FireOnPaginationFinished.
        /// </summary>
        public class PagePaginationCompletedEventArgs : EventArgs
    {
        private int _index;
        private TalraBex.DataModel.UIState.eViewType _view = TalraBex.DataModel.UIState.eViewType.NotSet;

        public PagePaginationCompletedEventArgs(TalraBex.DataModel.UIState.eViewType xiView, int xiIndex)
        {
            _view = xiView;
            _index = xiIndex;
        }

        public TalraBex.DataModel.UIState.eViewType View
        {
            get
            {
                return _view;
            }
        }

        public int PageIndex
        {
            get
            {
                return _index;
            }
        }
    }

    public class PageThreadingHelper : System.Windows.Forms.Control
    {
        public PageThreadingHelper()
        {
        }

        /// <summary>
        /// Builds page xiIndex of the view's controller and removes a page from the work queue.
        /// PageAt and queue exceptions are only traced, so the finished event is raised even after
        /// a failure and listeners always see a start and a finish. The result is null when no
        /// controller exists for the view or when building fails.
        /// </summary>
        public PageControlBase CreatePageData(TalraBex.DataModel.UIState.eViewType xiView, int xiIndex)
        {
            PageControlBase page = null;

            ViewControllerManager.Instance.FireOnPagination(this, new EventArgs());


            ViewControllerBase vc = ViewControllerManager.Instance.GetViewController(xiView);
            try
            {
                if (vc != null)
                {
                    page = vc.PageAt(xiIndex);
                }
                // Runs after PageAt succeeds, or when no controller was found; if PageAt throws,
                // no queue entry is removed here.
                WorkQueueManager.Instance.RemovePageFromQueue();
            }
            catch (Exception e)
            {
                TalraBex.Utils.Trace.Trace.Write(TalraBex.Utils.Trace.eTraceLevel.Error, string.Format(Error.ERROR_IN_PAGINATION_QUEUE, e.Message));
            }
           
            ViewControllerManager.Instance.FireOnPaginationFinished(this, new PagePaginationCompletedEventArgs(xiView, xiIndex));

            return page;
        }
    }

    public class PaginationWorker
    {
        /// <summary>
        /// Guards mWork and the idle test in DoWork against StartRepaginate and StopPaginating
        /// running on other threads.
        /// </summary>
        private readonly object SyncRoot = new object();
        /// <summary>
        /// Set by a repaginate request and cleared when a pagination pass starts, so one request
        /// triggers at most one pass.
        /// </summary>
        private bool mWork;
        /// <summary>
        /// Keeps DoWork and DoPagination running; once false, both loops exit after their current
        /// step and nothing sets it true again.
        /// </summary>
        private bool mDoWork = true;

        public PaginationWorker()
        {
            // The Interface singleton's event now holds a reference to this worker.
            Interface.Instance.OnBackgroundRepaginateRequired += StartRepaginate;
            
        }

        public void StartRepaginate()
        {
            lock (SyncRoot)
            {
                mWork = true;
            }
        }

        /// <summary>
        /// Unlike HaltThread, this also drops a pending request, and it does so under the lock.
        /// </summary>
        public void StopPaginating()
        {
            lock (SyncRoot)
            {
                mWork = false;
                mDoWork = false;
            }
        }

        /// <summary>
        /// Walks controllers by index rather than with an enumerator, so the list may change while
        /// the lock is released between steps. vcIndex and currPageIndex persist across iterations
        /// so the pass resumes where it stopped. The pass ends when vcIndex reaches the controller
        /// count; with three controllers that is when vcIndex is 3.
        /// </summary>
        private void DoPagination()
        {
            bool complete = true;
            int vcIndex = 0;
            int currPageIndex = 0;
            ViewControllerBase vc = null;
            try
            {
                while (complete && mDoWork)
                {
                    bool hasBeenEdited = false;

                    // Processes pending Windows messages on this thread before each controller
                    // step.
                    System.Windows.Forms.Application.DoEvents();
                   
                    ViewControllerManager.Instance.LockViewControllerManager();
                    if (vcIndex < ViewControllerManager.Instance.ViewControllers.Count)
                    {
                        vc = ViewControllerManager.Instance.ViewControllers[vcIndex] as ViewControllerBase;
                        // Every controller reached gets its status dialogue, whether or not it
                        // then qualifies for repagination.
                        if (vc != null  && !vc.GeneratedStatusDialogue)
                        {
                            vc.GenerateStatusDialogue();
                        }
                        // Only inactive controllers that report RepaginationRequired qualify. The
                        // active view and the project status report are skipped here, and an
                        // activity group detail controller is skipped by the inner test.
                        if (vc != null && !(vc is ProjectStatusReportViewController) &&!(vc.Active)
                           && vc.RepaginationRequired)

                        {

                            if (!(vc is ActivityGroupDetailViewController))
                            {
                                hasBeenEdited = true;
                            }
                            else
                            {
                                hasBeenEdited = false;
                            }
                        }
                    }
                    else
                    {
                        //all the view controllers have been processed so we can close down
                        vcIndex = 0;
                        complete = false;
                    }

                    if (hasBeenEdited)
                    {
                        // Repaginates while the manager lock is still held, before the page count
                        // is read below.
                        vc.Repaginate(true); 

                       

                    }
                    ViewControllerManager.Instance.UnlockViewControllerManager();
                    

                    if (hasBeenEdited)
                    {
                        Boolean processPages = true;

                        bool pageCreated = false;

                        //Work through the pages
                        while (processPages && mDoWork)
                        {

                            //Create the pages
                            if (currPageIndex >= vc.PageCount)
                            {
                                // All pages of this controller are queued, so move to the next
                                // controller and start again from page zero.
                                processPages = false;
                                vcIndex++;
                                currPageIndex = 0;
                            }
                            else
                            {
                                ViewControllerManager.Instance.LockViewControllerManager();
                                // Leaving through break here releases the manager lock first and
                                // leaves processPages true, so the outer loop runs again for the
                                // same controller and page.
                                if (ViewControllerManager.Instance.ActiveViewController == vc)
                                {
                                   //Lets just work through the VC as a whole for the moment
                                   ViewControllerManager.Instance.UnlockViewControllerManager();
                                   break;
                                }
                                if (mDoWork)
                                {
                                    // A false result leaves currPageIndex unchanged, so the same
                                    // page is offered again after the longer wait.
                                    pageCreated = WorkQueueManager.Instance.AddPageToQueue(vc.ViewType, currPageIndex);
                                }
                                ViewControllerManager.Instance.UnlockViewControllerManager();
                                // Waits 50 ms after a page is queued and 100 ms after a page is
                                // refused.
                                if (pageCreated)
                                {
                                    currPageIndex++;
                                    Thread.Sleep(50);
                                }
                                else
                                {
                                    Thread.Sleep(100);
                                }
                            }



                        }
                    }
                    else
                    {
                        // A controller that does not qualify is skipped and the page index is
                        // reset.
                        vcIndex++;
                        currPageIndex = 0;
                    }
                
                }
            }
            catch
            {
                // Any exception ends the whole pass and releases the manager lock.
                ViewControllerManager.Instance.UnlockViewControllerManager();
            }
        }

        /// <summary>
        /// Thread body that polls every 100 ms until mDoWork is cleared or the thread is aborted.
        /// Polls are skipped while a script runs. A pass starts only when a controller needs
        /// pagination or a request is pending, and the last user action is older than the idle
        /// threshold.
        /// </summary>
        public void DoWork()
        {
            while (mDoWork)
            {
                try
                {
                    Thread.Sleep(100);
                    // An exception from the script check is swallowed and the poll goes on to the
                    // pagination test.
                    if(Controller.ApplicationStateManager.Instance.RunningScript)
                        continue;
                }
                catch (Exception)
                {
                }

                try
                {
                    bool doPagination = false;

                    lock (SyncRoot)
                    {

                        if (ViewControllerManager.Instance.ViewControllerNeedsPagination() || mWork)
                        {
                            // ToFileTimeUtc counts 100-nanosecond ticks, so the threshold of
                            // 10000000 is one second when LastActionTime uses the same ticks; an
                            // action 0.5 s ago gives 5000000 and no pass.
                            long milliseconds = (DateTime.Now.ToFileTimeUtc() -
                                                ViewControllerManager.Instance.LastActionTime);
                            if (milliseconds > 10000000)
                            {
                                // The request is consumed before the pass starts, so a request
                                // that arrives during the pass sets mWork again and triggers
                                // another pass.
                                mWork = false;

                                doPagination = true;
                            }
                        }
                    }


                    if (doPagination)
                    {
                        // Runs outside SyncRoot so StartRepaginate and StopPaginating are not
                        // blocked for the length of a pass.
                        DoPagination();
                    }
                    System.Windows.Forms.Application.DoEvents();
                }
                catch (ThreadAbortException)
                {
                    //Cancel the thread on this exception.
                    mDoWork = false;
                    // An abort ends the loop; every other exception is ignored and polling
                    // continues.
                    break;
                }
                catch (Exception)
                {
                    //Dont worry
                }
            }
        }

        /// <summary>
        /// Stops both loops without taking SyncRoot and without clearing mWork.
        /// </summary>
        internal void HaltThread()
        {
            mDoWork = false;
        }
    }
}
