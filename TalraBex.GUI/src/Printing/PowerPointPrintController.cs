/*
 * Exports rendered pages to a PowerPoint presentation through Office interop. The constructor
 * starts PowerPoint, opens a template (or an empty presentation) and fills three of its built-in
 * document properties. For each page, OnStartPage advances a progress dialog and hands the caller
 * a Graphics over a fresh landscape bitmap, and OnEndPage saves that bitmap as a PNG and places it
 * on a new slide. OnEndPrint saves the presentation to the chosen file, quits PowerPoint when
 * nothing else is open and tears down the dialog and bitmap, while CleanUp closes a presentation
 * that is still open without saving. mCurrentPage links the calls, so each OnEndPage must follow
 * its OnStartPage.
 */
namespace TalraBex.GUI.Printing
{
	using System;
	using System.Windows.Forms;
    using System.Drawing;
    using System.Drawing.Printing;
	using Microsoft.Office.Core;
	using TalraBex.Utils.Trace;
	using TalraBex.DataModel;
	using TalraBex.Controller;

	/// <summary>
	/// Export to powerpoint functionality
	/// </summary>
	public class PowerPointPrintController: TalraBexExportPrintControllerBase
	{
        /// <summary>
        /// Dots per inch, used in OnStartPage both to size the page bitmap and as its resolution.
        /// </summary>
        private int mPrintResolution;

        /// <summary>
        /// Bitmap for the page being drawn; OnStartPage replaces it and OnEndPage reads it.
        /// </summary>
        private System.Drawing.Bitmap mBitmap;
        private System.Drawing.Graphics mGraphics;

		private Microsoft.Office.Interop.PowerPoint.Presentation mPresentation;
		private Microsoft.Office.Interop.PowerPoint.ApplicationClass mPowerPointApp;

		private string mFilename;
		/// <summary>
		/// Number of pages started so far; it is the 1-based slide index, and minus one the 0-based
		/// page index for the title text.
		/// </summary>
		public int mCurrentPage;

		private PrintProgressBar mProgressBar;

		private bool mShowTitle;

		public PowerPointPrintController(string xiFileName, bool xiShowTitle, int xiPrintResolution)
		{
			Trace.Write(eTraceLevel.MEDIUM, "Entry: PowerPointPrintController.PowerPointPrintController()");
            
			mPowerPointApp=new Microsoft.Office.Interop.PowerPoint.ApplicationClass();
            mPrintResolution = xiPrintResolution;

			if(mPowerPointApp!=null)
			{
                //---------------------------------------------------------------------------
                // Work-around for PowerPoint versions before 2010:
                // the ShowWindowsInTaskbar property is disabled while the presentation is set up
                // and restored afterwards.
                //-
                Microsoft.Office.Core.MsoTriState oldState = Microsoft.Office.Core.MsoTriState.msoCTrue;
                // The version string is parsed with the invariant culture so "12.0" reads the same
                // in any locale; 12 is below 14, so the taskbar setting is switched off here and
                // restored once setup is done.
                bool isPrePowerPoint2010 = double.Parse(mPowerPointApp.Version,
                    System.Globalization.NumberStyles.Float,
                    System.Globalization.CultureInfo.InvariantCulture) < 14d;
                if (isPrePowerPoint2010)
                {
                    oldState = mPowerPointApp.ShowWindowsInTaskbar;
                    mPowerPointApp.ShowWindowsInTaskbar = Microsoft.Office.Core.MsoTriState.msoFalse;
                }
                //---------------------------------------------------------------------------

                mShowTitle=xiShowTitle;
				mFilename=xiFileName;

				try
				{
					// The configured template under the local application data folder is used only
					// if it exists and can be opened; otherwise a default ExportTemplate.pot in
					// the same folder is used, written from the embedded resource the first time
					// it is missing.
					string templateFileName = "";
					bool templateFileNameValid = false;
					if (ConfigLibrary.CustomSettings.Print.PowerpointTemplate != null && 
						ConfigLibrary.CustomSettings.Print.PowerpointTemplate != "")
					{
						templateFileName = System.IO.Path.Combine(
							System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), 
							"Welnovan\\Swiftlight\\" + ConfigLibrary.CustomSettings.Print.PowerpointTemplate);
						if (System.IO.File.Exists(templateFileName))
						{
							try
							{
								// Opening and closing the file shows it is not locked; any failure
								// just leaves the flag false, so the default template is used.
								System.IO.File.Open(templateFileName, System.IO.FileMode.Open).Close();
								templateFileNameValid = true;
							}
							catch (Exception)
							{
							}
						}
					}
					if (!templateFileNameValid)
					{
						templateFileName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
						templateFileName += @"\Welnovan\Swiftlight";
						templateFileName+="\\ExportTemplate.pot";

						if(!System.IO.File.Exists(templateFileName))
						{
							//extract the file from the DLL to a temporary location - 
							//this is to prevent having to use Marshall.Copy which uses too much memory
							System.Reflection.Assembly exeAssembly = System.Reflection.Assembly.GetExecutingAssembly();
							System.IO.Stream reader = exeAssembly.GetManifestResourceStream("TalraBex.GUI.Printing.ExportTemplate.pot");
							System.IO.FileStream writer = System.IO.File.Create(templateFileName);
							// The whole resource is read into one buffer sized to the stream
							// length and written out in a single call.
							byte[] by=new Byte[reader.Length];
							reader.Read(by,0,(int)reader.Length);
							writer.Write(by,0,by.Length);
							writer.Flush();
							writer.Close();
						}
					}
					// Arguments are ReadOnly false, Untitled true and WithWindow false, so the
					// template opens as an untitled copy with no window, to be written out later
					// by SaveAs.
					mPresentation=mPowerPointApp.Presentations.Open(templateFileName, 
						MsoTriState.msoFalse, 
						MsoTriState.msoTrue, 
						MsoTriState.msoFalse);
				}
				catch(System.IO.IOException)
				{
					// An I/O error while preparing the template, or a COM error from Open, falls
					// back to an empty presentation with no window.
					mPresentation = mPowerPointApp.Presentations.Add(MsoTriState.msoFalse);
				}
				catch(System.Runtime.InteropServices.COMException)
				{
					mPresentation = mPowerPointApp.Presentations.Add(MsoTriState.msoFalse);
				}

				object oBuiltinProperties;
				object[] oParams=new object[2];

				// The properties object is late-bound, so Item(index) is set through reflection
				// with the index and value in oParams; e.g. "report.ppt" stores "report" at index
				// 1.
				oBuiltinProperties=mPresentation.BuiltInDocumentProperties;
				oParams[0]=1;
				oParams[1]=System.IO.Path.GetFileNameWithoutExtension(xiFileName);

				oBuiltinProperties.GetType().InvokeMember("Item", 
					System.Reflection.BindingFlags.SetProperty, 
					null, 
					oBuiltinProperties, 
					oParams);
			
				oParams[0]=2;
				oParams[1]=DataModel.Interface.Instance.CurrentProject.Title;

				oBuiltinProperties.GetType().InvokeMember("Item", 
					System.Reflection.BindingFlags.SetProperty, 
					null, 
					oBuiltinProperties, 
					oParams);
            
				oParams[0]=5;
				oParams[1]=Language.StringCache.Instance["PowerPointCommentsTag"];
			
				oBuiltinProperties.GetType().InvokeMember("Item", 
					System.Reflection.BindingFlags.SetProperty, 
					null, 
					oBuiltinProperties, 
					oParams);

                // Restored only after the presentation and its properties are set up, matching the
                // change made at the start.
                if (isPrePowerPoint2010)
                {
                    mPowerPointApp.ShowWindowsInTaskbar = oldState;
                }
			}
			Trace.Write(eTraceLevel.MEDIUM, "Exit : PowerPointPrintController.PowerPointPrintController()");
		}
		
		public override Graphics OnStartPage(TalraBexExportPrintDocument document, ExportPageEventArgs e)
		{			
			Trace.Write(eTraceLevel.MEDIUM, "Entry: PowerPointPrintController.OnStartPage()");
            
			if(mPowerPointApp!=null)
			{
				// Incremented first, so the first page is 1.
				mCurrentPage++;

				//create progress bar
				if(mProgressBar==null)
				{
					mProgressBar=new PrintProgressBar();
					mProgressBar.DescriptiveText = Language.StringCache.Instance["PowerPointProgressDescriptionTag"];

                    ApplicationStateManager.Instance.MainForm.AddOwnedForm(mProgressBar);

					int left=0, top=0;
					left+=(ApplicationStateManager.Instance.MainForm.Width/2);
					left-=(mProgressBar.Width/2);

					top+=(ApplicationStateManager.Instance.MainForm.Height/2);
					top-=(mProgressBar.Height/2);
					mProgressBar.Location=ApplicationStateManager.Instance.MainForm.PointToScreen(new Point(left, top));
					mProgressBar.StartPosition=FormStartPosition.Manual;

					mProgressBar.Show();
				}

				mProgressBar.ProgressText = string.Format(Language.StringCache.Instance["PowerPointProgressFormatTag"], 
					mCurrentPage, 
					document.TotalNumberOfPages);

				// Integer division: with 3 pages each page adds 33, ending at 99.
				mProgressBar.ProgressPercentage += 100 / document.TotalNumberOfPages;
				mProgressBar.Refresh();


				// Both page settings are forced to landscape to match the landscape bitmap below.
				document.DefaultPageSettings.Landscape=true;
				document.PrinterSettings.DefaultPageSettings.Landscape=true;
			
				//work out page size from paper size to restrict the printed body to the office page
				int width=(int)(11.69f * mPrintResolution);
				int height=(int)(8.27f * mPrintResolution);
                // The previous page's bitmap is disposed before it is replaced.
                if (mBitmap != null)
                {
                    mBitmap.Dispose();
                    GC.Collect();
                }
                mBitmap = new Bitmap(width, height);

				mBitmap.SetResolution(mPrintResolution, mPrintResolution);

				mGraphics=System.Drawing.Graphics.FromImage(mBitmap);
				// Drawing coordinates are in points (1/72 inch), independent of the bitmap's dpi.
				mGraphics.PageUnit=System.Drawing.GraphicsUnit.Point;
			}

			Trace.Write(eTraceLevel.MEDIUM, "Exit : PowerPointPrintController.OnStartPage()");

			return mGraphics;
		}

		public override void OnEndPage(TalraBexExportPrintDocument document, ExportPageEventArgs e)
		{
			if(mPowerPointApp!=null)
			{
				// AddPicture takes a file path, so each page goes through one fixed PNG under
				// local application data, overwritten every page.
				mBitmap.Save(System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData),
					"TempImage.png"), 
					System.Drawing.Imaging.ImageFormat.Png);
				
				// Inserting at mCurrentPage keeps slides in page order; the text layout's
				// placeholders hold the title or are removed below.
				Microsoft.Office.Interop.PowerPoint.Slide slide=mPresentation.Slides.Add(mCurrentPage, 
					Microsoft.Office.Interop.PowerPoint.PpSlideLayout.ppLayoutText);
                
                // Maximize page size:
                if (!mShowTitle)
				{
					slide.Shapes.AddPicture(System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), 
						"TempImage.png"), 
						Microsoft.Office.Core.MsoTriState.msoFalse,
						Microsoft.Office.Core.MsoTriState.msoTrue, 
						5,
						10,
						710,
						510);
					return;
				}
				else // Reserve space for title at top:
				{
					// With a title the picture is smaller and lower, leaving the top of the slide
					// for the title placeholder.
					slide.Shapes.AddPicture(System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), 
						"TempImage.png"), 
						Microsoft.Office.Core.MsoTriState.msoFalse,
						Microsoft.Office.Core.MsoTriState.msoTrue, 
						59,
						75,
						610,
						432);
					
					// Shape 1 is taken as the layout's title placeholder and gets the project
					// title plus this page's view and page number line, in bold.
					if(slide.Shapes.Count > 1)
					{
						Microsoft.Office.Interop.PowerPoint.Shape shape=slide.Shapes[1];
						shape.TextFrame.TextRange.Text=Interface.Instance.CurrentProject.Title + System.Environment.NewLine +
							document.PageFromIndex(mCurrentPage-1).ViewAndPageNumberText;
						shape.TextFrame.TextRange.Font.Bold = Microsoft.Office.Core.MsoTriState.msoTrue;
					}
				}

				//delete blank placeholders left over from the slide layout
				for(int i=1; i<=slide.Shapes.Count; i++ )
				{
					Microsoft.Office.Interop.PowerPoint.Shape shape=slide.Shapes[i];
					if(shape.Type==Microsoft.Office.Core.MsoShapeType.msoPlaceholder)
						if(shape.TextFrame.TextRange.Text=="")
							shape.Delete();
				}
			}
		}

		public override void OnEndPrint(TalraBexExportPrintDocument document, ExportPageEventArgs e)
		{
			Trace.Write(eTraceLevel.MEDIUM, "Entry: PowerPointPrintController.OnEndPrint()");
			if(mPowerPointApp!=null)
			{
				try
				{
					if(this.mPresentation!=null)
					{
						// Saved is cleared before SaveAs; after closing, the COM reference is
						// released and the field nulled so CleanUp skips it.
						mPresentation.Saved= MsoTriState.msoFalse;
						mPresentation.SaveAs(mFilename, 
							Microsoft.Office.Interop.PowerPoint.PpSaveAsFileType.ppSaveAsPresentation, 
							MsoTriState.msoFalse);

						mPresentation.Close();
						System.Runtime.InteropServices.Marshal.ReleaseComObject(mPresentation);
						mPresentation=null;
					}

					// PowerPoint is quit only when no presentation remains open, so other open
					// presentations keep it running; the reference is released either way.
					if (mPowerPointApp.Presentations.Count == 0)
					{
						mPowerPointApp.Quit();
					}
					System.Runtime.InteropServices.Marshal.ReleaseComObject(mPowerPointApp);
					mPowerPointApp=null;
				}
				catch(System.Runtime.InteropServices.COMException)
				{
					// A COM error while saving is reported with a localized message instead of
					// being thrown.
					MessageBox.Show(Language.StringCache.Instance["ExportNoFreeSpaceTag"]);
				}
				finally
				{
					// Runs whether or not saving failed; it relies on an earlier OnStartPage
					// having created the progress dialog.
					mProgressBar.Hide();
			
                    ApplicationStateManager.Instance.MainForm.RemoveOwnedForm(mProgressBar);

					mProgressBar.Close();
					mProgressBar=null;

					if (mBitmap != null)
					{
						mBitmap.Dispose();
						GC.Collect();
					}
                }
			}
			Trace.Write(eTraceLevel.MEDIUM, "Exit : PowerPointPrintController.OnEndPrint()");
		}

		/// <summary>
		/// Marking the presentation saved lets Close discard it without a prompt; nothing happens
		/// if OnEndPrint already released it.
		/// </summary>
		public override void CleanUp(TalraBexExportPrintDocument xiDocument, ExportPageEventArgs e)
		{
			base.CleanUp(xiDocument, e);
			if(this.mPresentation!=null)
			{
				mPresentation.Saved= Microsoft.Office.Core.MsoTriState.msoTrue;
				mPresentation.Close();
				mPresentation=null;
			}
		}
	}
}
