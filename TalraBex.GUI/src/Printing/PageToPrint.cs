using System;
using System.Drawing;
using TalraBex.Utils.Trace;
using TalraBex.ViewController;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.Language;
using TalraBex.DataModel.UIState;

namespace TalraBex.GUI.Printing
{
    /// <summary>
    /// A description of a page to be printed, that contains the appropriate view controller,
    /// and data to change the document before printing.
    /// </summary>
    public class PageToPrint
    {
        /// <summary>
        /// Create a new page to print object
        /// </summary>
        /// <param name="xiViewController"></param>
        /// <param name="xiPageNumber"></param>
        public PageToPrint(ViewControllerBase xiViewController, int xiPageNumber)
        {
            Trace.Write(eTraceLevel.DEBUG_3, "Entry: PageToPrint.PageToPrint()");

            mViewController = xiViewController;
            mPageNumber = xiPageNumber;

            Trace.Write(eTraceLevel.DEBUG_3, "Exit: PageToPrint.PageToPrint()");
        }
        
        /// <summary>
        /// Create a new page to print object
        /// </summary>
        /// <param name="xiViewController"></param>
        /// <param name="xiPageNumber"></param>
        /// <param name="xiViewChangeData">Data object used to change the document viewed, in the overview.</param>
        public PageToPrint(ViewControllerBase xiViewController, int xiPageNumber, IProjectDataObjectBaseRO xiViewChangeData)
        {
            Trace.Write(eTraceLevel.DEBUG_3, "Entry: PageToPrint.PageToPrint()");

            mViewController = xiViewController;
            mPageNumber = xiPageNumber;
            mViewChangeData = xiViewChangeData;

            Trace.Write(eTraceLevel.DEBUG_3, "Exit: PageToPrint.PageToPrint()");
        }

        /// <summary>
        /// Print the page, using the supplied data and graphics objects.
        /// </summary>
        /// <param name="xiGraphics"></param>
        /// <returns></returns>
        public Rectangle PrintPage(Graphics xiGraphics)
        {
            Trace.Write(eTraceLevel.DEBUG_3, "Entry: PrintPage.PageToPrint()");

            // Rectangle.Empty is returned when nothing is printed: no view controller, a negative
            // page number, or a page beyond the current page count.
            Rectangle printed = Rectangle.Empty;

            if (mViewController != null && mPageNumber >= 0)
            {
                // Change (if necessary) any data items which are required to be changed to print this page.
                object changeReturn = null;
                if (mViewChangeData != null)
                {
                    // The returned value describes the view state before the change, and is kept
                    // so the same view can be put back after printing.
                    changeReturn = PrintHelpers.ChangeView(mViewController, mViewChangeData);
                }

                // Get the page to print, but only if
                // the view has that page.
                if (mViewController.PageCount > mPageNumber)
                {
                    // The layout is refreshed first so the page matches the view just switched to,
                    // not the one shown on screen.
                    mViewController.PageAt(mPageNumber).RefreshLayout();
                    printed = mViewController.PageAt(mPageNumber).PrintPage(xiGraphics);
                }

                // Now put the change back again, if necessary
                if (mViewChangeData != null)
                {
                    // Always restores, even when the page number was out of range, so the view is
                    // left as it was before PrintPage was called. An exception while printing
                    // would skip this step.
                    PrintHelpers.ChangeView(mViewController, changeReturn);
                }
            }

            Trace.Write(eTraceLevel.DEBUG_3, "Exit: PrintPage.PageToPrint()");

            return printed;
        }

        /// <summary>
        /// The view controller of this page.
        /// </summary>
        public ViewControllerBase ViewController
        {
            get
            {
                Trace.Write(eTraceLevel.DEBUG_4, "Get the property ViewController");
                return mViewController;
            }
        }

        /// <summary>
        /// The data object used to set up the viewed document before printing.
        /// </summary>
        public object ViewChangeData
        {
            get
            {
                Trace.Write(eTraceLevel.DEBUG_4, "Get the property ControlState");
                return mViewChangeData;
            }
        }

        /// <summary>
        /// The page number of this page, within its view.
        /// </summary>
        public int PageNumber
        {
            get
            {
                Trace.Write(eTraceLevel.DEBUG_4, "Get the property PageNumber");
                return mPageNumber;
            }
        }

        /// <summary>
        /// The composite text for the view name and page number.
        /// </summary>
        public string ViewAndPageNumberText
        {
            get
            {
                Trace.Write(eTraceLevel.DEBUG_4, "Get the property ViewAndPageNumberText");

                string result = null;

                // Page numbers are zero-based internally and shown one-based, so page 0 is
                // captioned as page 1.
                if (mViewController.ViewType == eViewType.ACTIVITY_GROUP_DETAIL)
                {
                    // Include the name of the specific action list being shown.
                    string actionListName = null;
                    // The group passed in for printing takes priority over whatever group the view
                    // is currently showing.
                    if (mViewChangeData != null && mViewChangeData is IActivityGroupRO)
                    {
                        actionListName = ((IActivityGroupRO)mViewChangeData).Title;
                    }
                    else
                    {
                        // Relies on the ACTIVITY_GROUP_DETAIL view type always belonging to an
                        // ActivityGroupDetailViewController whose state is an
                        // ActivityGroupDetailViewState; otherwise this dereferences null.
                        ActivityGroupDetailViewController actGrpView = mViewController as ActivityGroupDetailViewController;
                        ActivityGroupDetailViewState actGrpState = actGrpView.State as ActivityGroupDetailViewState;
                        // With no group selected the title stays null, and string.Format inserts
                        // an empty string in its place.
                        if (actGrpState.ActivityGroup != null)
                        {
                            actionListName = actGrpState.ActivityGroup.Title;
                        }
                    }

                    result = string.Format(StringCache.Instance["ViewAndPageFormatActivityGroupDetail"], actionListName, mPageNumber + 1);
                }
                else if (mViewController.ViewType == eViewType.ACTION_LIST_OVER_TIME)
                {
                    // Convert actual page number to the page number we want. This relates to the overview
                    // being tiled, but only the currently displayed one being shown when printing.
                    int pageNum = ((ActionListOverTimeViewController)mViewController).ConvertALOTPageNumber(mPageNumber);

                    result = string.Format(StringCache.Instance["ViewAndPageFormat"], mViewController.ViewName, pageNum + 1);
                }
                else
                {
                    result = string.Format(StringCache.Instance["ViewAndPageFormat"], mViewController.ViewName, mPageNumber + 1);
                }

                return result;
            }
        }

        /// <summary>
        /// The page number text. Only one line of text is printed on the
        /// right hand side.
        /// </summary>
        public string PageNumberText
        {
            get
            {
                Trace.Write(eTraceLevel.DEBUG_4, "Get the property PageNumberText");
                
                string result = null;
                if (mViewController.ViewType == eViewType.ACTIVITY_GROUP_DETAIL)
                {
                    // The view change data object itself is passed as the first format argument,
                    // so its ToString output appears wherever the format string uses it.
                    result = string.Format(StringCache.Instance["PageNumberFormatActivityGroupDetail"], mViewChangeData, mPageNumber + 1);
                }
                else if (mViewController.ViewType == eViewType.ACTION_LIST_OVER_TIME)
                {
                    // Convert actual page number to the page number we want. This relates to the overview
                    // being tiled, but only the currently displayed one being shown when printing.
                    int pageNum = ((ActionListOverTimeViewController)mViewController).ConvertALOTPageNumber(mPageNumber);

                    result = string.Format(StringCache.Instance["PageNumberFormat"], pageNum + 1);
                }
                else
                {
                    result = string.Format(StringCache.Instance["PageNumberFormat"], mPageNumber + 1);
                }

                return result;
            }
        }

        #region Member Data
        protected ViewControllerBase mViewController;       // view controller used to get view
        protected object mViewChangeData;                   // data object used to set the document up.
        protected int mPageNumber;                          // page within this view controller.
        #endregion

        #region Additional Overrides
        /// <summary>
        /// See: base class for details.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            PageToPrint object1 = obj as PageToPrint;
            bool result = false;
            // Both view controller and change data are compared by reference, so two pages are
            // equal only when they share the same controller and data instances, not merely equal
            // ones.
            if (object1 != null 
                && object1.mPageNumber == mPageNumber
                && object1.mViewChangeData == mViewChangeData
                && object1.mViewController == mViewController)
            {
                result = true;
            }
            
            return result;
        }

        /// <summary>
        /// See: base class for details.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // This must stay consistent with Equals, which compares the same three fields. A null
            // change data object contributes 0, while a null view controller would throw here.
            return mPageNumber.GetHashCode()
                    ^ (mViewChangeData != null ? mViewChangeData.GetHashCode() : 0)
                    ^ mViewController.GetHashCode();
        }
        #endregion
    }
}
