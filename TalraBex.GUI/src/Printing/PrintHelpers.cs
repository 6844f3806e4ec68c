/*
 * Renders a view controller's pages to bitmaps by printing them through a BitmapPrintController on
 * a landscape document with zero margins. When change data is given, the view is first switched to
 * that activity group or status report and repaginated. It is then printed and switched back using
 * the object ChangeView returned. If no pages are passed, every page of the view is printed.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;

using TalraBex.Common;
using TalraBex.ControlLib;
using TalraBex.ViewController;
using TalraBex.Utils.Trace;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.UIState;
namespace TalraBex.GUI.Printing
{
    public class PrintHelpers
    {
        public PrintHelpers()
        {
        }

        #region Printing Helpers

        public static void PrintViewToBitmaps(ViewControllerBase xiViewToPrint
            , int xiWidth, Delegate xiDelegate, PageToPrint[] xiPages)
        {
            #region Precondition Checks
            Trace.Write(eTraceLevel.CALLTRACE, "Entry: PrintHelpers.PrintViewToBitmaps()");
            #endregion
            Trace.Write(eTraceLevel.CALLTRACE, "Exit: PrintHelpers.PrintViewToBitmaps()");
            // Passing null change data prints the view as it stands, with no switch and no
            // restore.
            PrintViewToBitmaps(xiViewToPrint, xiWidth, null, xiDelegate, xiPages);
        }
        public static void PrintViewToBitmaps(ViewControllerBase xiViewToPrint
            , int xiWidth, IProjectDataObjectBaseRO xiViewChangeData, Delegate xiDelegate, PageToPrint[] xiPages)
        {
            #region Precondition Checks
            Trace.Write(eTraceLevel.CALLTRACE, "Entry: PrintHelpers.PrintViewToBitmaps");
            #endregion

            // The width and delegate go only to the bitmap controller, which replaces the
            // document's default print controller.
            BitmapPrintController lPrintController = new BitmapPrintController(xiWidth, xiDelegate);
            TalraBexPrintDocument lDocument = new TalraBexPrintDocument();
            SetDefaultPageSettings(lDocument);
            // SetDefaultPageSettings sets 80-unit margins, but they are overwritten here with
            // zero, so only its landscape setting takes effect.
            lDocument.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
            lDocument.PrintController = lPrintController;
            object sPreviousView = null;
            // The view is switched before PageCount is read, so the count below reflects the
            // repaginated view.
            if (xiViewChangeData != null)
            {
                sPreviousView = ChangeView(xiViewToPrint, xiViewChangeData);
            }

            // A view with no pages prints nothing, but a switched view is still restored below.
            if (xiViewToPrint.PageCount > 0)
            {
                PageToPrint[] lPagesToPrint = xiPages;

                if (lPagesToPrint == null)
                {
                    // For example, PageCount 3 yields pages 0, 1 and 2, each built with the same
                    // change data.
                    lPagesToPrint = new PageToPrint[xiViewToPrint.PageCount];
                    for (int i = 0; i < xiViewToPrint.PageCount; i++)
                    {
                        lPagesToPrint[i] = new PageToPrint(xiViewToPrint, i, xiViewChangeData);
                    }
                }
                lDocument.PagesToPrint = lPagesToPrint;
                lDocument.Print();
            }

            if (xiViewChangeData != null)
            {
                // If the first ChangeView matched no branch, it returned null. Passing null
                // matches no branch either, because an is test fails on null, so the view is left
                // as it is.
                ChangeView(xiViewToPrint, sPreviousView);
            }
            Trace.Write(eTraceLevel.CALLTRACE, "Exit: PrintHelpers.PrintViewToBitmaps()");
        }

        /// <summary>
        /// Returns the object the view showed before the call, so the caller can pass it back later
        /// to restore the view. It acts only when the view type and the data's type agree.
        /// Otherwise it returns null and changes nothing.
        /// </summary>
        public static object ChangeView(ViewControllerBase xiViewController, object xiViewChangeData)
        {
            #region Precondition Checks
            Trace.Write(eTraceLevel.CALLTRACE, "Entry: PrintHelper.ChangeView()");
            #endregion

            object lOldObject = null;
            if (xiViewController.ViewType == eViewType.ACTIVITYGROUP_DETAIL
                && xiViewChangeData is IActivityGroupRO)
            {
                ActivityGroupDetailViewController lController = xiViewController as ActivityGroupDetailViewController;
                ActivityGroupDetailViewState lState = lController.State as ActivityGroupDetailViewState;
                lOldObject = lState.ActivityGroup;
                // The comparison is by reference, so repagination happens only when a different
                // object is set.
                if (lState != null && lOldObject != xiViewChangeData)
                {
                    lState.ActivityGroup = xiViewChangeData as IActivityGroupRO;
                    lController.Repaginate(true);
                }
            }
            else if (xiViewController.ViewType == eViewType.PROJECTSTATUSREPORT
                && xiViewChangeData is IStatusReportRO)
            {
                ProjectStatusReportViewController lController = xiViewController as ProjectStatusReportViewController;
                ProjectStatusReportViewState lState = lController.State as ProjectStatusReportViewState;
                lOldObject = lState.StatusReport;
                if (lState != null && lOldObject != xiViewChangeData)
                {
                    lState.StatusReport = xiViewChangeData as StatusReport;

                    // Repaginating after the state change keeps PageCount and the page layout in
                    // step with the new report.
                    lController.Repaginate(true);
                }
            }
            Trace.Write(eTraceLevel.CALLTRACE, "Entry: PrintHelper.ChangeView()");
            return lOldObject;
        }

        /// <summary>
        /// Helper function to set the default page settings for the print document.
        /// </summary>
        /// <param name="lDocument">The document whose default page settings are set.</param>
        public static void SetDefaultPageSettings(PrintDocument lDocument)
        {
            #region Precondition checks
            Trace.Write(eTraceLevel.CALLTRACE, "Entry: PrintHelper.SetDefaultPageSettings()");
            #endregion
            //Paint landscape
            lDocument.DefaultPageSettings.Landscape = true;
            //Set the default margin values
            lDocument.DefaultPageSettings.Margins.Top = 80;
            // Margins are in hundredths of an inch, so each side is 0.8 inch in landscape.
            lDocument.DefaultPageSettings.Margins.Bottom = 80;
            lDocument.DefaultPageSettings.Margins.Left = 80;
            lDocument.DefaultPageSettings.Margins.Right = 80;
            Trace.Write(eTraceLevel.CALLTRACE, "Exit: PrintHelper.SetDefaultPageSettings()");
        }
        #endregion
    }
}
