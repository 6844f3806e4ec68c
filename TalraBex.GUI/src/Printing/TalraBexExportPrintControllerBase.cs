/*
 * Drives a page-by-page export. Export runs ExportLoop and then OnEndPrint, and the finally block
 * makes OnEndPrint run even when the loop throws. Each pass of the loop asks the virtual
 * OnStartPage for a Graphics, passes it in fresh ExportPageEventArgs to the document's page event,
 * then calls OnEndPage, and repeats while the handler sets HasMorePages. The hooks here only
 * trace, so a subclass must supply the drawing surface and any end-of-page or end-of-export work.
 * IO and COM errors are shown to the user and end the export quietly; any other error calls
 * CleanUp and is rethrown.
 */
using System.Drawing;
using System.Drawing.Printing;
using TalraBex.Utils.Trace;

namespace TalraBex.GUI.Printing
{
    public class TalraBexExportPrintControllerBase
    {
        /// <summary>
        /// Class constructor.
        /// </summary>
        public TalraBexExportPrintControllerBase()
        {
            Trace.Write(eTraceLevel.FLOW,"Entry: TalraBexExportPrintControllerBase.TalraBexPrintControllerBase()");
            
            Trace.Write(eTraceLevel.FLOW,"Exit : TalraBexExportPrintControllerBase.TalraBexPrintControllerBase()");
        }

        /// <summary>
        /// OnEndPrint gets a new, empty ExportPageEventArgs, not the last page's arguments, because
        /// ExportLoop has already disposed those.
        /// </summary>
        internal void Export(TalraBexExportPrintDocument xiDocument)
        {
            Trace.Write(eTraceLevel.FLOW,"Entry: TalraBexExportPrintControllerBase.Export()");

            try
            {
				ExportLoop(xiDocument);
            }
            finally
            {
				OnEndPrint(xiDocument, new ExportPageEventArgs());
            }
            Trace.Write(eTraceLevel.FLOW,"Exit : TalraBexExportPrintControllerBase.Export()");
        }
	/// <summary>
	/// The base version returns null, so unless a subclass overrides it, the page handler gets no
	/// Graphics to draw on.
	/// </summary>
	public virtual Graphics OnStartPage(TalraBexExportPrintDocument xiDocument, ExportPageEventArgs e) 
	{
		Trace.Write(eTraceLevel.FLOW,"Entry: TalraBexExportPrintControllerBase.OnStartPage()");
            
        Trace.Write(eTraceLevel.FLOW,"Exit : TalraBexExportPrintControllerBase.OnStartPage()");

		return null;
	}

 
	protected void ExportLoop(TalraBexExportPrintDocument xiDocument) 
	{
		Trace.Write(eTraceLevel.FLOW,"Entry: TalraBexPrintControllerBase.ExportLoop()");
            
		// Because ok starts true, at least one page is attempted; the page handler must set
		// HasMorePages to get another pass.
		bool ok = true;
		while (ok) 
        {
			ExportPageEventArgs e = new ExportPageEventArgs();
           
			// OnStartPage is called outside the try, so an exception from it skips CleanUp and
			// Dispose and goes straight to the finally block in Export.
			Graphics g = OnStartPage(xiDocument, e);
			e.Graphics = g;

			try 
            {
				// The main form is repainted before and after the page event and again after
				// OnEndPage, so the window is redrawn between the steps of each page.
				TalraBex.Controller.ApplicationStateManager.Instance.MainForm.Refresh();
                
                xiDocument.FireOnExportPage(e);


                TalraBex.Controller.ApplicationStateManager.Instance.MainForm.Refresh();

				OnEndPage(xiDocument, e);

                TalraBex.Controller.ApplicationStateManager.Instance.MainForm.Refresh();

				// HasMorePages is read before Dispose, because the arguments are not used after
				// that.
				ok = e.HasMorePages;

				e.Dispose();
			}
            
            catch ( System.IO.IOException )
            {
                // Every IOException shows the ExportNoFreeSpaceTag text, runs CleanUp and ends the
                // loop without rethrowing, so Export returns normally.
                System.Windows.Forms.MessageBox.Show( Language.StringCache.Instance[ "ExportNoFreeSpaceTag" ] );
                CleanUp(xiDocument, e);
                ok = false;
                
                e.Dispose();
            }
            
            catch ( System.Runtime.InteropServices.COMException )
            {
                // COM failures are handled the same way but show the ExportPowerPointCOMIssueTag
                // text; the exception is not passed on.
                System.Windows.Forms.MessageBox.Show( Language.StringCache.Instance[ "ExportPowerPointCOMIssueTag" ] );
                CleanUp(xiDocument, e);
                ok = false;
                
                e.Dispose();
            }

			catch 
            { 
                // Any other exception ends the loop after CleanUp and is passed on to the caller.
                CleanUp(xiDocument, e);
				ok = false; 
                
                e.Dispose();
                throw;
			}
		}
        Trace.Write(eTraceLevel.FLOW,"Exit : TalraBexPrintControllerBase.ExportLoop()");
	}


		public virtual void OnEndPage(TalraBexExportPrintDocument xiDocument, ExportPageEventArgs e) 
        {
			Trace.Write(eTraceLevel.FLOW,"Entry: TalraBexExportPrintControllerBase.OnEndPage()");
            
			Trace.Write(eTraceLevel.FLOW,"Exit : TalraBexExportPrintControllerBase.OnEndPage()");
        }
        /// <summary>
        /// Called at the end of printing, after all pages have been printed.
        /// </summary>
		public virtual void OnEndPrint(TalraBexExportPrintDocument xiDocument, ExportPageEventArgs e) 
        {
			Trace.Write(eTraceLevel.FLOW,"Entry: TalraBexExportPrintControllerBase.OnEndPrint()");
            
			Trace.Write(eTraceLevel.FLOW,"Exit : TalraBexExportPrintControllerBase.OnEndPrint()");
        }

        /// <summary>
        /// Called when export aborts due to error.
        /// </summary>
		public virtual void CleanUp(TalraBexExportPrintDocument xiDocument, ExportPageEventArgs e) 
        {
        }
    }

}
