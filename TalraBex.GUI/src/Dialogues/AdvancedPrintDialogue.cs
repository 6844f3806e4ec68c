/*
 * Implements one dialogue that prints, exports to a file or emails the chosen pages of the active
 * view, with the mode set by the Type property. The constructor and every Type assignment run
 * DetermineLayout, which fills in localised text, restores saved resolution and footer options,
 * and attaches exactly one OK handler for the current mode. Each OK handler asks PagesToPrint for
 * the pages, builds a print or export document, and hands it to PrintDocument. PrintDocument
 * applies the colour radio buttons to the shared static PrintingColouration and restores the old
 * value afterwards. OnLoad and OnClosed switch the main form's static bitmap on and off around the
 * dialogue's lifetime.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using TalraBex.DataModel.UIState;

using TalraBex.Controller;
using TalraBex.ViewController;

using TalraBex.Language;
using TalraBex.Common.Email;
using TalraBex.ConfigLibrary;
using static TalraBex.Constants;
using TalraBex.GUI.Printing;
using TalraBex.Utils.Trace;
namespace TalraBex.GUI.Dialogues
{
	/// <summary>
	/// Summary description for AdvancedPrintDialogue.
	/// </summary>
	public class AdvancedPrintDialogue : Form
	{

		/// <summary>
		/// The page passed in is optional; when it is null the current-page radio button is
		/// disabled and the dialogue starts on the current-view choice.
		/// </summary>
		public AdvancedPrintDialogue(PageToPrint xiCurrentPage) : base()
		{
			//
			// Required for Windows Form Designer support
			//
            Trace.Write(eTraceLevel.DEBUG, "Entry: AdvancedPrintDialogue.AdvancedPrintDialogue()");
			// Designer controls must exist before DetermineLayout writes their captions and
			// selections.
			InitializeComponent();
			this.Icon= ApplicationStateManager.Instance.AppIcon;
            if (xiCurrentPage != null) 
            {
                // Kept so that PagesToPrint can return this single page when the current-page
                // option is chosen.
                mCurrentPage = xiCurrentPage;

            }

			// Runs while mType still holds its default value; the Type setter runs this method
			// again once the caller picks a mode.
			DetermineLayout();

            // The Load event is raised from inside base.OnLoad, so SetIdealLocation runs before
            // the colour options in OnLoad are restored.
            this.Load += new EventHandler(AdvancedPrintDialogue_Load);
            
            Trace.Write(eTraceLevel.DEBUG, "Entry: AdvancedPrintDialogue.AdvancedPrintDialogue()");
		}

		/// <summary>
		/// Fills every caption from the string cache, reloads the resolution list, and selects the
		/// saved resolution and footer options for the current mode. It also attaches the OK
		/// handler that matches mType. The method can run several times, so every step has to be
		/// repeatable without stacking handlers or list entries.
		/// </summary>
		protected void DetermineLayout() 
		{
            Trace.Write(eTraceLevel.DEBUG, "Entry: AdvancedPrintDialogue.DetermineLayout()");
			grpPageSelection.Text				= StringCache.Instance["AdvancedPrintDialoguePageSelectionGroupTag"];
			lblPageSelectionExplanation.Text	= StringCache.Instance["AdvancedPrintDialoguePageSelectionExplanationLabelTag"];
			lblSlideChooserExplanation.Text		= StringCache.Instance["AdvancedPrintDialogueSlideChooserExplanationLabelTag"];
			radCurrentPage.Text					= StringCache.Instance["AdvancedPrintDialogueCurrentPageRadTag"];
			radCurrentView.Text					= StringCache.Instance["AdvancedPrintDialogueCurrentViewRadTag"];
			radSlideChooser.Text				= StringCache.Instance["AdvancedPrintDialogueSlideChooserRadTag"];
			chkShowDate.Text					= StringCache.Instance["AdvancedPrintDialogueShowDateCheckTag"];
			chkShowPageNumber.Text				= StringCache.Instance["AdvancedPrintDialogueShowPageNumberCheckTag"];
			grpOutputQuality.Text				= StringCache.Instance["AdvancedPrintDialogueOutputQualityGroupTag"];
			lblResolution.Text					= StringCache.Instance["AdvancedPrintDialogueResolutionLabelTag"];
			lblResolutionUnits.Text				= StringCache.Instance["AdvancedPrintDialogueResolutionUnitLabelTag"];
			lblColour.Text						= StringCache.Instance["AdvancedPrintDialogueColourLabelTag"];
			radColour.Text						= StringCache.Instance["AdvancedPrintDialogueColurRadTag"];
			radGreyscale.Text					= StringCache.Instance["AdvancedPrintDialogueGreyscaleRadTag"];
			radHatching.Text					= StringCache.Instance["AdvancedPrintDialogueHatchingRadTag"];
			grpFooterSettings.Text				= StringCache.Instance["AdvancedPrintDialoguePageFooterGroupTag"];
			grpSlideChooser.Text				= StringCache.Instance["AdvancedPrintDialogueSlideChooserGroupTag"];
			btnOK.Text							= StringCache.Instance["DialogueOKTag"];
			btnCancel.Text						= StringCache.Instance["DialogueCancelTag"];

            // The designer fills the combo box with its own values, so the list is cleared and
            // rebuilt from the shared resolution table to keep the indexes below consistent.
            cbxResolution.Items.Clear();
            cbxResolution.Items.AddRange(Settings.AdvancedPrintDialogue.PRINT_RESOLUTIONS);
            // This subscription is added on every run, so after repeated Type assignments the
            // handler fires more than once per change.
            radHatching.CheckedChanged += new EventHandler(radHatching_CheckedChanged);
			// Print and Email share the saved print resolution, and Export keeps its own saved
			// resolution with a separate default index.
			if ((mType == eAdvancedDialogueType.Print) || (mType == eAdvancedDialogueType.Email)) 
			{
                int lPrintResolution = CustomSettings.Print.PrintResolution;

                // A stored value of zero means nothing has been saved yet, so the default index is
                // used.
                if (lPrintResolution != 0)
                {
                    // The saved value is looked up by position in the same table that filled the
                    // combo box, so the selected index points at that value.
                    cbxResolution.SelectedIndex = Array.IndexOf(Settings.AdvancedPrintDialogue.PRINT_RESOLUTIONS, lPrintResolution);
                }
                else
                {
                    cbxResolution.SelectedIndex = Settings.AdvancedPrintDialogue.PRINT_RESOLUTION_DEFAULT_INDEX;
                }

			} 
			else if (mType == eAdvancedDialogueType.Export) 
			{
                int lExportResolution = CustomSettings.Print.ExportResolution;

                if (lExportResolution != 0)
                {
                    cbxResolution.SelectedIndex = Array.IndexOf(Settings.AdvancedPrintDialogue.PRINT_RESOLUTIONS, lExportResolution);
                }
                else
                {
                    cbxResolution.SelectedIndex = Settings.AdvancedPrintDialogue.PRINT_RESOLUTION_EXPORT_DEFAULT_INDEX;
                }
			}
			// Each mode removes all three OK handlers before adding its own, because removing a
			// handler that is not attached does nothing; this leaves exactly one handler after any
			// number of calls.
			if (mType == eAdvancedDialogueType.Print) 
			{
				Text										= StringCache.Instance["AdvancedPrintDialoguePrintTitleTag"];
				btnOK.Text									= StringCache.Instance["AdvancedPrintDialoguePrintOkButtonTag"];

				chkShowDate.Checked							= CustomSettings.Print.ShowDate;
				chkShowPageNumber.Checked					= CustomSettings.Print.ShowPageNumber;
				btnOK.Click									-= new EventHandler(this.btnOK_ClickEmail);
				btnOK.Click									-= new EventHandler(this.btnOK_ClickExport);	
				btnOK.Click									-= new EventHandler(this.btnOK_ClickPrint);		
				btnOK.Click									+= new EventHandler(this.btnOK_ClickPrint);
			} 			
			else if (mType == eAdvancedDialogueType.Email) 
			{
				Text										= StringCache.Instance["AdvancedPrintDialogueEmailTitleTag"];
				btnOK.Text									= StringCache.Instance["AdvancedPrintDialogueEmailOkButtonTag"];

				chkShowDate.Checked							= CustomSettings.Print.ShowDate;
				chkShowPageNumber.Checked					= CustomSettings.Print.ShowPageNumber;
				chkShowPageNumber.Enabled					= true;
				btnOK.Click									-= new EventHandler(this.btnOK_ClickPrint);
				btnOK.Click									-= new EventHandler(this.btnOK_ClickExport);	
				btnOK.Click									-= new EventHandler(this.btnOK_ClickEmail);		
				btnOK.Click									+= new EventHandler(this.btnOK_ClickEmail);
			} 
			else if (mType == eAdvancedDialogueType.Export) 
			{
				Text										= StringCache.Instance["AdvancedPrintDialogueExportTitleTag"];
				btnOK.Text									= StringCache.Instance["AdvancedPrintDialogueExportOkButtonTag"];

				chkShowDate.Checked							= CustomSettings.Print.ShowDate;
				chkShowPageNumber.Checked					= CustomSettings.Print.ShowPageNumber;
				chkShowPageNumber.Enabled					= true;
				btnOK.Click									-= new EventHandler(this.btnOK_ClickPrint);
				btnOK.Click									-= new EventHandler(this.btnOK_ClickEmail);		
				btnOK.Click									-= new EventHandler(this.btnOK_ClickExport);	
				btnOK.Click									+= new EventHandler(this.btnOK_ClickExport);
			}
            // Without a current page the current-view option is the starting choice. Otherwise the
            // single current page is preselected.
            if (mCurrentPage == null) 
            {
                radCurrentPage.Enabled = false;
                radCurrentView.Checked = true;
            }
            else
            {
                radCurrentPage.Enabled = true;
                radCurrentPage.Checked = true;
            }
            
            Trace.Write(eTraceLevel.DEBUG, "Exit: AdvancedPrintDialogue.DetermineLayout()");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released here, and only when called from Dispose rather
			// than from a finaliser.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.grpPageSelection = new System.Windows.Forms.GroupBox();
			this.lblSlideChooserExplanation = new System.Windows.Forms.Label();
			this.lblPageSelectionExplanation = new System.Windows.Forms.Label();
			this.radSlideChooser = new System.Windows.Forms.RadioButton();
			this.radCurrentView = new System.Windows.Forms.RadioButton();
			this.radCurrentPage = new System.Windows.Forms.RadioButton();
			this.grpOutputQuality = new System.Windows.Forms.GroupBox();
			this.radHatching = new System.Windows.Forms.RadioButton();
			this.lblResolutionUnits = new System.Windows.Forms.Label();
			this.lblColour = new System.Windows.Forms.Label();
			this.radColour = new System.Windows.Forms.RadioButton();
			this.radGreyscale = new System.Windows.Forms.RadioButton();
			this.lblResolution = new System.Windows.Forms.Label();
			this.cbxResolution = new System.Windows.Forms.ComboBox();
			this.usrSlideSorter = new TalraBex.ControlLib.Misc.SlideSorter();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.grpSlideChooser = new System.Windows.Forms.GroupBox();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.grpFooterSettings = new System.Windows.Forms.GroupBox();
			this.chkShowPageNumber = new System.Windows.Forms.CheckBox();
			this.chkShowDate = new System.Windows.Forms.CheckBox();
			this.tipTooltip = new System.Windows.Forms.ToolTip(this.components);
			this.grpPageSelection.SuspendLayout();
			this.grpOutputQuality.SuspendLayout();
			this.grpSlideChooser.SuspendLayout();
			this.grpFooterSettings.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpPageSelection
			// 
			this.grpPageSelection.Controls.Add(this.lblSlideChooserExplanation);
			this.grpPageSelection.Controls.Add(this.lblPageSelectionExplanation);
			this.grpPageSelection.Controls.Add(this.radSlideChooser);
			this.grpPageSelection.Controls.Add(this.radCurrentView);
			this.grpPageSelection.Controls.Add(this.radCurrentPage);
			this.grpPageSelection.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpPageSelection.Location = new System.Drawing.Point(6, 6);
			this.grpPageSelection.Name = "grpPageSelection";
			this.grpPageSelection.Size = new System.Drawing.Size(302, 120);
			this.grpPageSelection.TabIndex = 4;
			this.grpPageSelection.TabStop = false;
			// 
			// lblSlideChooserExplanation
			// 
			this.lblSlideChooserExplanation.Location = new System.Drawing.Point(8, 66);
			this.lblSlideChooserExplanation.Name = "lblSlideChooserExplanation";
			this.lblSlideChooserExplanation.Size = new System.Drawing.Size(288, 50);
			this.lblSlideChooserExplanation.TabIndex = 6;
			// 
			// lblPageSelectionExplanation
			// 
			this.lblPageSelectionExplanation.Location = new System.Drawing.Point(8, 18);
			this.lblPageSelectionExplanation.Name = "lblPageSelectionExplanation";
			this.lblPageSelectionExplanation.Size = new System.Drawing.Size(138, 20);
			this.lblPageSelectionExplanation.TabIndex = 5;
			// 
			// radSlideChooser
			// 
			this.radSlideChooser.Location = new System.Drawing.Point(198, 40);
			this.radSlideChooser.Name = "radSlideChooser";
			this.radSlideChooser.Size = new System.Drawing.Size(102, 20);
			this.radSlideChooser.TabIndex = 4;
			this.radSlideChooser.CheckedChanged += new System.EventHandler(this.radSlideChooser_CheckedChanged);
			// 
			// radCurrentView
			// 
			this.radCurrentView.Location = new System.Drawing.Point(104, 40);
			this.radCurrentView.Name = "radCurrentView";
			this.radCurrentView.Size = new System.Drawing.Size(94, 20);
			this.radCurrentView.TabIndex = 3;
			// 
			// radCurrentPage
			// 
			this.radCurrentPage.Location = new System.Drawing.Point(8, 40);
			this.radCurrentPage.Name = "radCurrentPage";
			this.radCurrentPage.Size = new System.Drawing.Size(96, 20);
			this.radCurrentPage.TabIndex = 2;
			// 
			// grpOutputQuality
			// 
			this.grpOutputQuality.Controls.Add(this.radHatching);
			this.grpOutputQuality.Controls.Add(this.lblResolutionUnits);
			this.grpOutputQuality.Controls.Add(this.lblColour);
			this.grpOutputQuality.Controls.Add(this.radColour);
			this.grpOutputQuality.Controls.Add(this.radGreyscale);
			this.grpOutputQuality.Controls.Add(this.lblResolution);
			this.grpOutputQuality.Controls.Add(this.cbxResolution);
			this.grpOutputQuality.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpOutputQuality.Location = new System.Drawing.Point(316, 6);
			this.grpOutputQuality.Name = "grpOutputQuality";
			this.grpOutputQuality.Size = new System.Drawing.Size(238, 120);
			this.grpOutputQuality.TabIndex = 7;
			this.grpOutputQuality.TabStop = false;
			// 
			// radHatching
			// 
			this.radHatching.Location = new System.Drawing.Point(74, 90);
			this.radHatching.Name = "radHatching";
			this.radHatching.Size = new System.Drawing.Size(160, 22);
			this.radHatching.TabIndex = 6;
			// 
			// lblResolutionUnits
			// 
			this.lblResolutionUnits.Location = new System.Drawing.Point(186, 20);
			this.lblResolutionUnits.Name = "lblResolutionUnits";
			this.lblResolutionUnits.Size = new System.Drawing.Size(32, 20);
			this.lblResolutionUnits.TabIndex = 5;
			// 
			// lblColour
			// 
			this.lblColour.Location = new System.Drawing.Point(8, 42);
			this.lblColour.Name = "lblColour";
			this.lblColour.Size = new System.Drawing.Size(48, 20);
			this.lblColour.TabIndex = 4;
			// 
			// radColour
			// 
			this.radColour.Location = new System.Drawing.Point(74, 42);
			this.radColour.Name = "radColour";
			this.radColour.Size = new System.Drawing.Size(160, 22);
			this.radColour.TabIndex = 3;
			// 
			// radGreyscale
			// 
			this.radGreyscale.Location = new System.Drawing.Point(74, 66);
			this.radGreyscale.Name = "radGreyscale";
			this.radGreyscale.Size = new System.Drawing.Size(160, 22);
			this.radGreyscale.TabIndex = 2;
			// 
			// lblResolution
			// 
			this.lblResolution.Location = new System.Drawing.Point(8, 18);
			this.lblResolution.Name = "lblResolution";
			this.lblResolution.Size = new System.Drawing.Size(62, 20);
			this.lblResolution.TabIndex = 1;
			// 
			// cbxResolution
			// 
			this.cbxResolution.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxResolution.Items.AddRange(new object[] {
															"100",
															"200",
															"300"});
			this.cbxResolution.Location = new System.Drawing.Point(74, 18);
			this.cbxResolution.Name = "cbxResolution";
			this.cbxResolution.Size = new System.Drawing.Size(104, 21);
			this.cbxResolution.TabIndex = 0;
			// 
			// usrSlideSorter
			// 
			this.usrSlideSorter.Location = new System.Drawing.Point(10, 24);
			this.usrSlideSorter.Name = "usrSlideSorter";
			this.usrSlideSorter.Size = new System.Drawing.Size(682, 484);
			this.usrSlideSorter.TabIndex = 0;
			this.usrSlideSorter.SorterPopulationStarted += new System.EventHandler(this.usrSlideSorter_SorterPopulationStarted);
			this.usrSlideSorter.SorterPopulationComplete += new System.EventHandler(this.usrSlideSorter_SorterPopulationComplete);
			// 
			// btnOK
			// 
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOK.Location = new System.Drawing.Point(530, 138);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(86, 30);
			this.btnOK.TabIndex = 8;
			this.btnOK.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(624, 138);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(86, 30);
			this.btnCancel.TabIndex = 9;
			this.btnCancel.Text = "Cancel";
			// 
			// grpSlideChooser
			// 
			this.grpSlideChooser.Controls.Add(this.usrSlideSorter);
			this.grpSlideChooser.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpSlideChooser.Location = new System.Drawing.Point(6, 138);
			this.grpSlideChooser.Name = "grpSlideChooser";
			this.grpSlideChooser.Size = new System.Drawing.Size(704, 520);
			this.grpSlideChooser.TabIndex = 10;
			this.grpSlideChooser.TabStop = false;
			this.grpSlideChooser.Visible = false;
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// grpFooterSettings
			// 
			this.grpFooterSettings.Controls.Add(this.chkShowPageNumber);
			this.grpFooterSettings.Controls.Add(this.chkShowDate);
			this.grpFooterSettings.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpFooterSettings.Location = new System.Drawing.Point(562, 6);
			this.grpFooterSettings.Name = "grpFooterSettings";
			this.grpFooterSettings.Size = new System.Drawing.Size(148, 120);
			this.grpFooterSettings.TabIndex = 11;
			this.grpFooterSettings.TabStop = false;
			// 
			// chkShowPageNumber
			// 
			this.chkShowPageNumber.Location = new System.Drawing.Point(10, 52);
			this.chkShowPageNumber.Name = "chkShowPageNumber";
			this.chkShowPageNumber.Size = new System.Drawing.Size(132, 20);
			this.chkShowPageNumber.TabIndex = 1;
			// 
			// chkShowDate
			// 
			this.chkShowDate.Location = new System.Drawing.Point(10, 24);
			this.chkShowDate.Name = "chkShowDate";
			this.chkShowDate.Size = new System.Drawing.Size(132, 20);
			this.chkShowDate.TabIndex = 0;
			// 
			// AdvancedPrintDialogue
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(718, 178);
			this.Controls.Add(this.grpFooterSettings);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.grpOutputQuality);
			this.Controls.Add(this.grpPageSelection);
			this.Controls.Add(this.grpSlideChooser);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AdvancedPrintDialogue";
			this.Text = "Export";
			this.grpPageSelection.ResumeLayout(false);
			this.grpOutputQuality.ResumeLayout(false);
			this.grpSlideChooser.ResumeLayout(false);
			this.grpFooterSettings.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Email OK handler. It asks for a file name, exports the pages to that name under the
		/// local application data folder, mails the file, and deletes it. If ExportDocument returns
		/// null, for example because of an unsupported type, the dialogue stays open.
		/// </summary>
		private void btnOK_ClickEmail(object sender, EventArgs e)
		{
            Trace.Write(eTraceLevel.DEBUG, "Entry: AdvancedPrintDialogue.btnOK_ClickEmail()");		
			EmailFileDialogue emailDlg			= null;
			// GIF is offered only in the single-page list, which matches ExportDocument accepting
			// GIF only when exactly one page is to be printed.
			if (radCurrentPage.Checked) 
			{
				emailDlg						= new EmailFileDialogue(mFileTypesToEmailSinglePage);
			} 
			else 
			{
				emailDlg						= new EmailFileDialogue(mFileTypesToEmail);
			}
			if (emailDlg.ShowDialog() == DialogResult.OK) 
			{
				// Settings are saved as soon as the user confirms the file name, even if the
				// export later fails.
				SaveDialogueSettings();
				// The export goes to a fixed subfolder of the local application data folder, which
				// is created the first time it is needed.
				string baseDir					= Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Welnovan\\Swiftlight";	
				if (!Directory.Exists(baseDir)) 
				{
					Directory.CreateDirectory(baseDir);
				}					

				string fileName					= baseDir + "\\" + emailDlg.EmailFileName;
				// The resolution is parsed from the combo box text, so the list entries must be
				// integer strings.
				TalraBexExportPrintDocument expDoc	= ExportDocument(fileName, int.Parse(cbxResolution.SelectedItem.ToString()));
                if (expDoc != null)
                {
                    expDoc.DrawDate = chkShowDate.Checked;
                    expDoc.DrawPageNumber = chkShowPageNumber.Checked;
                    string subject = string.Format(StringCache.Instance["EmailSubject"], emailDlg.EmailFileName);
                    string body = string.Format(StringCache.Instance["EmailBody"], emailDlg.EmailFileName);
                    // MaxDpi is set after DrawDate and DrawPageNumber, but before PrintDocument
                    // runs the export.
                    expDoc.MaxDpi = int.Parse(cbxResolution.SelectedItem.ToString());
                    this.PrintDocument(expDoc);
                    // Mailing happens only after PrintDocument returns, so the attachment has been
                    // fully written by then.
                    EmailManager.Instance.SendMail(StringCache.Instance["EmailToAddress"], StringCache.Instance["EmailCCAddress"], new string[] { fileName }, subject, body, false);
                    // The temporary file is removed right after the send call returns.
                    File.Delete(fileName);
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }			
			}
		}

        /// <summary>
        /// Using the current view, export the output to a file or email the output.
        /// </summary>
        /// <param name="xiSend">if True, email the output, else output to a file</param>
        public void ExportCurrentView(bool xiSend)
        {
            // Exports the current view without showing this dialogue's OK button, either to a file
            // the user picks or to a temporary file that is then mailed. It forces the
            // current-view choice so that PagesToPrint covers every page of the active view
            // controller. If the user cancels the file prompt, fileName stays empty and nothing is
            // exported.
            TalraBexExportPrintDocument expDoc      = null;
            EmailFileDialogue emailDlg              = null;
            SaveFileDialog saveFileDlg              = null;

            // Setting this radio button clears the other page-selection buttons in the same group,
            // so PagesToPrint takes the current-view branch.
            radCurrentView.Checked                  = true;
            string fileName                         = "";
            if (xiSend)
            {
                emailDlg							= new EmailFileDialogue(mFileTypesToEmail);			                
                if (emailDlg.ShowDialog() == DialogResult.OK)
                {                    
                    // Email exports in this path go to the configured temporary directory, unlike
                    // btnOK_ClickEmail, which uses the local application data folder.
                    string baseDir                  = Settings.Application.TEMPDIRECTORY;
                    fileName                        = baseDir + "\\" + emailDlg.EmailFileName;                   
                }                
            }
            else
            {
                saveFileDlg                         = new SaveFileDialog();

                saveFileDlg.Title                   = StringCache.Instance["ExportSaveDialogueTitleTag"];
                saveFileDlg.AddExtension            = true;
                saveFileDlg.CheckPathExists         = true;
                // An empty saved export directory falls back to the user's documents folder.
                if (CustomSettings.Print.ExportDirectory == "")
                {
                    saveFileDlg.InitialDirectory    = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }
                else
                {
                    saveFileDlg.InitialDirectory    = CustomSettings.Print.ExportDirectory;
                }
                // GIF is not offered here because a whole view normally has more than one page,
                // and ExportDocument only accepts GIF for a single page.
                saveFileDlg.Filter                  = "PowerPoint (*ppt)|*.ppt|PDF (*pdf)|*.pdf";
                if (saveFileDlg.ShowDialog() == DialogResult.OK)
                {
                    fileName                        = saveFileDlg.FileName;                    
                }
            }

            // The empty string marks a cancelled prompt in both branches.
            if (fileName != "")
            {
                expDoc                              = ExportDocument(fileName, int.Parse(cbxResolution.SelectedItem.ToString()));
                if (expDoc != null)
                {
                    expDoc.DrawDate                 = chkShowDate.Checked;
                    expDoc.DrawPageNumber           = chkShowPageNumber.Checked;

                    expDoc.MaxDpi                   = int.Parse(cbxResolution.SelectedItem.ToString());
                    // Both prompts are disposed before the export runs, because only one of them
                    // was created.
                    if (saveFileDlg != null)
                    {
                        saveFileDlg.Dispose();
                    }
                    if (emailDlg != null)
                    {
                        emailDlg.Dispose();
                    }
                    // Unlike the OK handlers, this path does not call SaveDialogueSettings and
                    // does not close the form.
                    this.PrintDocument(expDoc);					
                    if (xiSend)
                    {
                        // Only the file name without its folder goes into the subject and body
                        // text.
                        FileInfo fi             = new FileInfo(fileName);
                        string lName            = "";
                        if (fi != null)
                        {
                            lName               = fi.Name;
                        }   
                         
                        string subject          = string.Format(StringCache.Instance["EmailSubject"], lName);
                        string body             = string.Format(StringCache.Instance["EmailBody"], lName);
                        EmailManager.Instance.SendMail(StringCache.Instance["EmailToAddress"], StringCache.Instance["EmailCCAddress"], new string[] { fileName }, subject, body, false);
                    }
                }
            }
        }

        /// <summary>
        /// Actually create a printdocument that will deal with exporting to a file. Will support exporting to PDF and PowerPoint types. Will handle the case where
        /// the file exists and is in use
        /// </summary>
        protected TalraBexExportPrintDocument ExportDocument(string xiFileName, int xiResolution)
        {
            // Builds an export document for the chosen pages and attaches a controller that
            // matches the file extension. It returns null if the folder does not exist, if the
            // file is locked, if no pages are selected, or if the type is unsupported. It also
            // returns null if the PowerPoint controller cannot be created. Callers treat null as
            // "nothing to do", and every message box is shown here.
            Trace.Write(eTraceLevel.DEBUG, "Entry: AdvancedPrintDialogue.ExportDocument()");
            TalraBexExportPrintDocument expDoc  = null;
            // A file in a folder that does not exist gives a null result with no message.
            if (Directory.GetParent(xiFileName).Exists)
            {
                bool createDoc                                                      = true;                
                // The folder is remembered as the next initial export directory before any check
                // on the file itself, so it is stored even when the export is later refused.
                CustomSettings.Print.ExportDirectory                                = Directory.GetParent(xiFileName).FullName;
                // An existing file is opened for writing and closed at once to test whether
                // another process holds it. An IOException means it is in use, and the user is
                // told.
                if (File.Exists(xiFileName))
                {
                    try
                    {
                        FileStream   fs                                             = File.OpenWrite(xiFileName);                        
                        fs.Close();                                        
                        
                    }
                    catch (IOException)
                    {                        
                        MessageBox.Show(StringCache.Instance["ExportFileInUseFirstLineTag"] + "\n" + StringCache.Instance["ExportFileInUseSecondLineTag"]);
                        createDoc                                                   = false;
                        expDoc                                                      = null;
                    }
                } 
                
                // PagesToPrint is null when no page-selection option yields pages, for example the
                // current-page option with no current page.
                if (PagesToPrint != null)
                {
                    if (createDoc)
                    {
                        // The shadow flag is the inverse of the saved hide-shadow setting.
                        expDoc                                                      = new TalraBexExportPrintDocument(PagesToPrint, !CustomSettings.Print.HideShadowOnPrint);
                        // Exports are always landscape with zero margins.
                        expDoc.DefaultPageSettings.Landscape                        = true;
                        expDoc.DefaultPageSettings.Margins                          = new Margins(0, 0, 0, 0);
                        // The type is taken from the file name, so an unknown extension gives
                        // FileType.Null and a null result.
                        FileType lFileType                                          = FileType.FromString(xiFileName);
                        if (lFileType.Equals(FileType.Null))
                        {
                            expDoc                                                  = null;
                        }
                        else if (lFileType.Equals(FileType.PDF))
                        {
                            expDoc.ExportController                                 = new PDFPrintController(xiFileName, true, xiResolution);
                        }
                        else if (lFileType.Equals(FileType.PowerPoint))
                        {
                            // A COMException and a NullReferenceException from the PowerPoint
                            // controller each show their own localised message, and the document
                            // is dropped.
                            try
                            {
                                expDoc.ExportController                             = new PowerPointPrintController(xiFileName, true, xiResolution);
                            }
                            catch (COMException)
                            {
                                MessageBox.Show(StringCache.Instance["PowerPointExportNotSupportedTag"]);
                                expDoc                                              = null;
                            }
                            catch (NullReferenceException)
                            {
                                MessageBox.Show(StringCache.Instance["PowerPoint2000ExportNotSupportedTag"]);
                                expDoc                                              = null;
                            }
                        }
                        else if ((lFileType.Equals(FileType.GIF)) && (PagesToPrint.Length == 1))
                        {
                            expDoc.ExportController                                 = new ImagePrintController(xiFileName, true, xiResolution, System.Drawing.Imaging.ImageFormat.Gif);
                        }
                        else
                        {
                            expDoc                                                  = null;
                        }
                    }
                }
            }
            // Every failure path above leaves expDoc null, so the caller receives either a
            // complete document or null.
            Trace.Write(eTraceLevel.DEBUG, "Exit: AdvancedPrintDialogue.ExportDocument()");
            return expDoc;
        }
        /// <summary>
        /// Handler for clicking the OK button; print the selected pages within the current ViewController.
        /// </summary>
        private void btnOK_ClickPrint(object sender, EventArgs e)
		{
            // Print OK handler. It shows the system print dialog with a page range sized to the
            // selected pages, then prints a new document built from PagesToPrint using the printer
            // settings chosen there.
            Trace.Write(eTraceLevel.DEBUG, "Entry: AdvancedPrintDialogue.btnOK_ClickPrint()");		
			PrintDialog printDlg                    = new PrintDialog();
			printDlg.AllowPrintToFile               = true;
            // This document exists only to carry default page settings into the print dialog; the
            // document that is actually printed is built after confirmation.
            printDlg.Document                       = new TalraBexPrintDocument();
            PrintHelpers.SetDefaultPageSettings(printDlg.Document);
            ViewControllerBase viewController       = ViewControllerManager.Instance.ActiveViewController;
            int finalPage                           = 0;
            bool allowSel                           = true;

            // The page count sets the range shown in the print dialog. The current page gives 1,
            // the current view gives the controller's page count, and the slide chooser gives the
            // number of selected slides. Only the current view allows choosing a sub-range or a
            // selection.
            if (radCurrentPage.Checked)
            {
                finalPage                           = 1;
                allowSel                            = false;
            }
            else if (radCurrentView.Checked)
            {
                finalPage                           = viewController.PageCount;
                allowSel                            = true;
            }
            else
            {
                finalPage                           = usrSlideSorter.SelectedPages.Length;
                allowSel                            = false;
            }
            printDlg.PrinterSettings.MinimumPage    = 1;
            printDlg.PrinterSettings.MaximumPage    = finalPage;
            printDlg.PrinterSettings.FromPage       = 1;
            printDlg.PrinterSettings.ToPage         = finalPage;
			// The colour flag shown in the print dialog starts from the colour radio button;
			// PrintDocument sets it again later from all three radio buttons.
			printDlg.Document.DefaultPageSettings.Color		
                                                    = radColour.Checked;
            printDlg.AllowSelection                 = allowSel;
            printDlg.AllowSomePages                 = allowSel;
			if (printDlg.ShowDialog() == DialogResult.OK) 
			{
				SaveDialogueSettings();
                // PagesToPrint is read again here, so the pages printed follow the radio buttons
                // as they stand when the print dialog closes.
                TalraBexPrintDocument printDoc      = new TalraBexPrintDocument(PagesToPrint);
                printDoc.DrawDate                   = chkShowDate.Checked;
                printDoc.DrawPageNumber             = chkShowPageNumber.Checked;
                printDoc.DefaultPageSettings.Landscape 
					                                = true;
                printDoc.MaxDpi                     = int.Parse(cbxResolution.SelectedItem.ToString());            
				// The chosen printer, the page range and the page settings are copied over from
				// the print dialog; Landscape was set just above, but these copied settings
				// replace it.
				printDoc.PrinterSettings            = printDlg.PrinterSettings;
				printDoc.DefaultPageSettings        = printDlg.Document.DefaultPageSettings;
                this.PrintDocument(printDoc);
                this.DialogResult                   = DialogResult.OK;
                Close();
            }
            Trace.Write(eTraceLevel.DEBUG, "Entry: AdvancedPrintDialogue.btnOK_ClickPrint()");		
        }

        /// <summary>
        /// Save the current settings in the user preferences so that they can be loaded up again
        /// </summary>
        private void SaveDialogueSettings()
        {
            // Print and Email store their values in the print settings, and Export stores them in
            // the export settings.
            if (mType != eAdvancedDialogueType.Export)
            {
                // The resolution is stored as the integer parsed from the combo box text, which
                // DetermineLayout later looks up again in the resolution table.
                CustomSettings.Print.PrintResolution            = int.Parse(cbxResolution.SelectedItem.ToString());
                CustomSettings.Print.PrintColouration           = (int)GetColouration();
            }
            else
            {
                CustomSettings.Print.ExportResolution           = int.Parse(cbxResolution.SelectedItem.ToString());
                CustomSettings.Print.ExportColouration          = (int)GetColouration();
            }
            // The footer options are shared by all modes.
            CustomSettings.Print.ShowDate           = chkShowDate.Checked;
            CustomSettings.Print.ShowPageNumber     = chkShowPageNumber.Checked;
        }

        /// <summary>
        /// Get the selected colour option from the dialogue
        /// </summary>
        private TalraBex.Utils.DrawItems.ePrintingColouration GetColouration()
        {
            // The radio buttons are tested in a fixed order. DontCare is returned only when none
            // of the three is checked.
            if (radColour.Checked)
            {
                return TalraBex.Utils.DrawItems.ePrintingColouration.Colour;
            }
            else if (radGreyscale.Checked)
            {
                return TalraBex.Utils.DrawItems.ePrintingColouration.Greyscale;
            }
            else if (radHatching.Checked)
            {
                return TalraBex.Utils.DrawItems.ePrintingColouration.Hatching;
            }
            else
            {
                return TalraBex.Utils.DrawItems.ePrintingColouration.DontCare;
            }
        }

        /// <summary>
        /// Using a passed colour option from the user preferences, initialise the colour option to that.
        /// </summary>
        private void SetColourationOption(TalraBex.Utils.DrawItems.ePrintingColouration xiColouration)
        {
            // DontCare selects colour. Any value that is not one of the four listed leaves the
            // radio buttons as they are.
            switch (xiColouration)
            {
                case TalraBex.Utils.DrawItems.ePrintingColouration.Colour:
                    radColour.Checked = true;
                    break;
                case TalraBex.Utils.DrawItems.ePrintingColouration.Greyscale:
                    radGreyscale.Checked = true;
                    break;
                case TalraBex.Utils.DrawItems.ePrintingColouration.Hatching:
                    radHatching.Checked = true;
                    break;
                case TalraBex.Utils.DrawItems.ePrintingColouration.DontCare:
                    radColour.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Given a printd ocument which contains all the information we require, print to the printer. Will reset the PrintingColouration after this
        /// has run.
        /// </summary>
        protected void PrintDocument(TalraBexPrintDocument xiPrintDoc)
        {
            // Sends a finished document to the printer or to its export controller. Before that it
            // sets the shared static PrintingColouration and the document's colour flag from the
            // radio buttons. The previous static value is put back in the finally block, even if
            // printing or export throws.
            Trace.Write(eTraceLevel.DEBUG, "Entry: AdvancedPrintDialogue.PrintDocument()");
            // A null document is ignored, so callers may pass the result of ExportDocument without
            // checking it.
            if (xiPrintDoc != null)
            {
                // The static value is global drawing state, so it is saved here and restored
                // afterwards rather than left set to the dialogue's choice.
                TalraBex.Utils.DrawItems.ePrintingColouration lColour     = TalraBex.Utils.DrawItems.ItemDrawDetailsBase.PrintingColouration;
                try
                {
                    if (radGreyscale.Checked)
                    {
                        TalraBex.Utils.DrawItems.ItemDrawDetailsBase.PrintingColouration = TalraBex.Utils.DrawItems.ePrintingColouration.Greyscale;
                        xiPrintDoc.DefaultPageSettings.Color                    = false;
                    }
                    else if (radColour.Checked)
                    {
                        TalraBex.Utils.DrawItems.ItemDrawDetailsBase.PrintingColouration = TalraBex.Utils.DrawItems.ePrintingColouration.Colour;
                        xiPrintDoc.DefaultPageSettings.Color                    = true;
                    }
                    else if (radHatching.Checked)
                    {
                        TalraBex.Utils.DrawItems.ItemDrawDetailsBase.PrintingColouration = TalraBex.Utils.DrawItems.ePrintingColouration.Hatching;
                        xiPrintDoc.DefaultPageSettings.Color                    = false;
                    }
                    // The export subtype is tested first because it is also a
                    // TalraBexPrintDocument. Without this test an export would be sent to the
                    // printer.
                    if (xiPrintDoc is TalraBexExportPrintDocument)
                    {
                        ((TalraBexExportPrintDocument)xiPrintDoc).Export();
                    }
                    else
                    {
                        // Plain TalraBexPrintDocument instances go to the printer selected by
                        // PrinterSettings.
                        xiPrintDoc.Print();
                    }
                }
                finally
                {
                    // Restoring here keeps later on-screen drawing from using the print
                    // colouration.
                    TalraBex.Utils.DrawItems.ItemDrawDetailsBase.PrintingColouration
                                                = lColour;
                }
            }
            Trace.Write(eTraceLevel.DEBUG, "Entry: AdvancedPrintDialogue.PrintDocument()");		
        }

        /// <summary>
        /// Turns the main form's static bitmap off again after OnLoad turned it on for graph views.
        /// This runs for every view type, including views where it was never turned on.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            Trace.Write(eTraceLevel.DEBUG, "Entry: AdvancedPrintDialogue.OnClosed()");
            base.OnClosed (e);
            ((MainForm)ApplicationStateManager.Instance.MainForm).DataScreen.ShowStaticBitmap = false;
            Trace.Write(eTraceLevel.DEBUG, "Exit: AdvancedPrintDialogue.OnClosed()");

        }

        /// <summary>
        /// Freezes graph views behind the dialogue as a static bitmap, restores the saved colour
        /// choice for the mode, and sets tooltips for the mode.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad (e);
            // With no active view controller the static-bitmap step is skipped.
            ViewControllerBase viewController           = ViewControllerManager.Instance.ActiveViewController;
            if (viewController != null)
            {
                if (viewController.ViewType == eViewType.GRAPH)
                {
                    ((MainForm)ApplicationStateManager.Instance.MainForm).DataScreen.ShowStaticBitmap = true;
                }
            }
            // This document is created only to read the default printer's colour support.
            TalraBexPrintDocument printDoc              = new TalraBexPrintDocument();
            // Email shares the export colour setting here, while SaveDialogueSettings stores Email
            // colour in the print setting.
            if ((mType == eAdvancedDialogueType.Export) || (mType == eAdvancedDialogueType.Email))
            {
                SetColourationOption((TalraBex.Utils.DrawItems.ePrintingColouration)CustomSettings.Print.ExportColouration);
            }
            else
            {
                TalraBex.Utils.DrawItems.ePrintingColouration lColOption = (TalraBex.Utils.DrawItems.ePrintingColouration)CustomSettings.Print.PrintColouration;
                // A saved Colour choice turns into Greyscale when the default printer cannot print
                // colour or its default page is not set to colour. Other saved values are restored
                // as they are.
                if (lColOption == TalraBex.Utils.DrawItems.ePrintingColouration.Colour)
                {
                    if ((!printDoc.PrinterSettings.SupportsColor) || (!printDoc.PrinterSettings.DefaultPageSettings.Color))
                    {
                        radGreyscale.Checked            = true;                        
                    }
                    else
                    {
                        SetColourationOption(lColOption);
                    }
                }
                else
                {
                    SetColourationOption(lColOption);
                }
            }
            // Print uses its own tooltip texts. Export and Email share most export texts and
            // differ only in the OK button tooltip.
            if (mType == eAdvancedDialogueType.Print)
            {
                tipTooltip.SetToolTip(radGreyscale, TalraBex.Language.StringCache.Instance["AdvancedPrintDialogueGreyscaleTooltip"]);
                tipTooltip.SetToolTip(radColour, TalraBex.Language.StringCache.Instance["AdvancedPrintDialogueColourTooltip"]);
                tipTooltip.SetToolTip(radHatching, TalraBex.Language.StringCache.Instance["AdvancedPrintDialogueHatchingTooltip"]);
                tipTooltip.SetToolTip(radCurrentPage, TalraBex.Language.StringCache.Instance["AdvancedPrintDialogueCurrentPageTooltip"]);
                tipTooltip.SetToolTip(radCurrentView, TalraBex.Language.StringCache.Instance["AdvancedPrintDialogueCurrentViewTooltip"]);
                tipTooltip.SetToolTip(radSlideChooser, TalraBex.Language.StringCache.Instance["AdvancedPrintDialogueSlideChooserTooltip"]);
                tipTooltip.SetToolTip(chkShowDate, TalraBex.Language.StringCache.Instance["AdvancedPrintDialogueDateTooltip"]);
                tipTooltip.SetToolTip(chkShowPageNumber, TalraBex.Language.StringCache.Instance["AdvancedPrintDialoguePageNumbersTooltip"]);
                tipTooltip.SetToolTip(btnOK, TalraBex.Language.StringCache.Instance["AdvancedPrintDialoguePrintButtonTooltip"]);
                tipTooltip.SetToolTip(cbxResolution, TalraBex.Language.StringCache.Instance["AdvancedPrintDialogueResolutionTooltip"]);
            }
            else if (mType == eAdvancedDialogueType.Export)
            {
                tipTooltip.SetToolTip(radGreyscale, TalraBex.Language.StringCache.Instance["AdvancedPrintDialogueExportGreyscaleTooltip"]);
                tipTooltip.SetToolTip(radColour, TalraBex.Language.StringCache.Instance["AdvancedPrintDialogueExportColourTooltip"]);
                tipTooltip.SetToolTip(radHatching, TalraBex.Language.StringCache.Instance["AdvancedPrintDialogueHatchingTooltip"]);
                tipTooltip.SetToolTip(radCurrentPage, TalraBex.Language.StringCache.Instance["AdvancedPrintDialogueExportCurrentPageTooltip"]);
                tipTooltip.SetToolTip(radCurrentView, TalraBex.Language.StringCache.Instance["AdvancedPrintDialogueExportCurrentViewTooltip"]);
                tipTooltip.SetToolTip(radSlideChooser, TalraBex.Language.StringCache.Instance["AdvancedPrintDialogueExportSlideChooserTooltip"]);
                tipTooltip.SetToolTip(chkShowDate, TalraBex.Language.StringCache.Instance["AdvancedPrintDialogueExportDateTooltip"]);
                tipTooltip.SetToolTip(chkShowPageNumber, TalraBex.Language.StringCache.Instance["AdvancedPrintDialogueExportPageNumbersTooltip"]);
                tipTooltip.SetToolTip(btnOK, TalraBex.Language.StringCache.Instance["AdvancedPrintDialogueExportButtonTooltip"]);
                tipTooltip.SetToolTip(cbxResolution, TalraBex.Language.StringCache.Instance["AdvancedPrintDialogueExportResolutionTooltip"]);
            }
            else if (mType == eAdvancedDialogueType.Email)
            {
                tipTooltip.SetToolTip(radGreyscale, TalraBex.Language.StringCache.Instance["AdvancedPrintDialogueExportGreyscaleTooltip"]);
                tipTooltip.SetToolTip(radColour, TalraBex.Language.StringCache.Instance["AdvancedPrintDialogueExportColourTooltip"]);
                tipTooltip.SetToolTip(radHatching, TalraBex.Language.StringCache.Instance["AdvancedPrintDialogueHatchingTooltip"]);
                tipTooltip.SetToolTip(radCurrentPage, TalraBex.Language.StringCache.Instance["AdvancedPrintDialogueExportCurrentPageTooltip"]);
                tipTooltip.SetToolTip(radCurrentView, TalraBex.Language.StringCache.Instance["AdvancedPrintDialogueExportCurrentViewTooltip"]);
                tipTooltip.SetToolTip(radSlideChooser, TalraBex.Language.StringCache.Instance["AdvancedPrintDialogueExportSlideChooserTooltip"]);
                tipTooltip.SetToolTip(chkShowDate, TalraBex.Language.StringCache.Instance["AdvancedPrintDialogueExportDateTooltip"]);
                tipTooltip.SetToolTip(chkShowPageNumber, TalraBex.Language.StringCache.Instance["AdvancedPrintDialogueExportPageNumbersTooltip"]);
                tipTooltip.SetToolTip(btnOK, TalraBex.Language.StringCache.Instance["AdvancedPrintDialogueEmailButtonTooltip"]);
                tipTooltip.SetToolTip(cbxResolution, TalraBex.Language.StringCache.Instance["AdvancedPrintDialogueExportResolutionTooltip"]);                
            }
        }

		/// <summary>
		/// Export OK handler. It asks for a target file, builds the export document, hides this
		/// dialogue and repaints the main form, then runs the export. If ExportDocument returns
		/// null, the dialogue stays open and visible.
		/// </summary>
		protected void btnOK_ClickExport(object sender, EventArgs e)
		{
            Trace.Write(eTraceLevel.DEBUG, "Entry: AdvancedPrintDialogue.btnOK_ClickExport()");		
			SaveFileDialog exportDlg				= new SaveFileDialog();
			// RestoreDirectory puts the process working directory back after the save prompt
			// closes.
			exportDlg.RestoreDirectory				= true;

			exportDlg.Title							= StringCache.Instance["ExportSaveDialogueTitleTag"];
			exportDlg.AddExtension					= true;
			exportDlg.CheckPathExists				= true;
			if (CustomSettings.Print.ExportDirectory == "") 
			{
				exportDlg.InitialDirectory			= Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			} 
			else 
			{
				exportDlg.InitialDirectory			= CustomSettings.Print.ExportDirectory;
			}
            // GIF appears in the filter only for the current page, because ExportDocument accepts
            // GIF only for a single page.
            if (radCurrentPage.Checked)
            {
                exportDlg.Filter					= "PowerPoint (*ppt)|*.ppt|PDF (*pdf)|*.pdf|GIF (*gif)|*.gif";
            }
            else
            {
                exportDlg.Filter					= "PowerPoint (*ppt)|*.ppt|PDF (*pdf)|*.pdf";
            }

            if (exportDlg.ShowDialog() == DialogResult.OK)
			{
				SaveDialogueSettings();
                TalraBexExportPrintDocument expDoc	= ExportDocument(exportDlg.FileName, int.Parse(cbxResolution.SelectedItem.ToString()));
                if (expDoc != null)
                {
                    expDoc.DrawDate                 = chkShowDate.Checked;
                    expDoc.DrawPageNumber           = chkShowPageNumber.Checked;
				
                    expDoc.MaxDpi                   = int.Parse(cbxResolution.SelectedItem.ToString());
                    exportDlg.Dispose();
                    // Hiding the dialogue and refreshing the main form before the export lets the
                    // main form repaint without this dialogue over it while the export runs.
                    this.Hide();                
                    ApplicationStateManager.Instance.MainForm.Refresh();
                    this.PrintDocument(expDoc);
				
                    this.DialogResult               = DialogResult.OK;
                    Close();
                }
			}
			Trace.Write(eTraceLevel.DEBUG, "Exit: AdvancedPrintDialogue.btnOK_ClickExport()");		
		}
        /// <summary>
        /// Shows or hides the slide chooser and grows or shrinks the form to fit it. The form
        /// height and the button tops change by the chooser height plus 10. With the designer
        /// height of 520, that is 530 pixels in each direction.
        /// </summary>
        protected void radSlideChooser_CheckedChanged(object sender, EventArgs e)
		{
            Trace.Write(eTraceLevel.DEBUG, "Entry: AdvancedPrintDialogue.radSlideChooser_CheckedChanged()");		
			if (radSlideChooser.Checked) 
			{
				// DontCare marks a sorter that has not been set up yet, so Initialise and the
				// colouration choice happen only the first time. Later changes to the colour radio
				// buttons do not reach the sorter.
				if (usrSlideSorter.BitmapColouration == TalraBex.Utils.DrawItems.ePrintingColouration.DontCare) 
				{
					usrSlideSorter.Initialise();
					if (radColour.Checked)
					{
						usrSlideSorter.BitmapColouration		= TalraBex.Utils.DrawItems.ePrintingColouration.Colour;
					}
					else if (radGreyscale.Checked)
					{
						usrSlideSorter.BitmapColouration		= TalraBex.Utils.DrawItems.ePrintingColouration.Greyscale;
					}
					else if (radHatching.Checked)
					{
						usrSlideSorter.BitmapColouration		= TalraBex.Utils.DrawItems.ePrintingColouration.Hatching;
					}
				}
				// The wait cursor covers the resize and the reveal, and the previous cursor is
				// restored afterwards.
				Cursor cursor							= Cursor.Current;
				Cursor.Current							= ApplicationStateManager.Instance.WaitCursor;
				this.Height								+= (grpSlideChooser.Height + 10);
				btnOK.Top								+= (grpSlideChooser.Height	+ 10);
				btnCancel.Top							+= (grpSlideChooser.Height	+ 10);
				grpSlideChooser.Visible					= true;
				Cursor.Current							= cursor;
			} 
			else 
			{
				// The shrink exactly undoes the grow, so the two branches must keep using the same
				// offset.
				btnCancel.Top							-= (grpSlideChooser.Height	+ 10);
				btnOK.Top								-= (grpSlideChooser.Height	+ 10);
				this.Height								-= (grpSlideChooser.Height	+ 10);
				grpSlideChooser.Visible					= false;
			}
			Trace.Write(eTraceLevel.DEBUG, "Entry: AdvancedPrintDialogue.radSlideChooser_CheckedChanged()");		
		}

		/// <summary>
		/// Centres the dialogue on its owner. A dialogue shown without an owner keeps its default
		/// position.
		/// </summary>
		private void AdvancedPrintDialogue_Load(object sender, EventArgs e)
		{
            Trace.Write(eTraceLevel.DEBUG, "Entry: AdvancedPrintDialogue.AdvancedPrintDialogue_Load()");
            if (this.Owner != null)
            {
                SetIdealLocation();
            }
            Trace.Write(eTraceLevel.DEBUG, "Exit: AdvancedPrintDialogue.AdvancedPrintDialogue_Load()");
		}

        /// <summary>
        /// Switches the resolution list between the hatching table and the normal table while
        /// trying to keep the same position selected. When the hatching list is shorter, the last
        /// entry is chosen. For example, index 2 with a two-entry hatching list becomes index 1.
        /// </summary>
        private void radHatching_CheckedChanged(object sender, EventArgs e)
        {
            if (radHatching.Checked)
            {
                // The index, not the value, is kept, so the resolution shown can change when the
                // two tables hold different values at the same position.
                int selIndex        = cbxResolution.SelectedIndex;
                cbxResolution.Items.Clear();
                cbxResolution.Items.AddRange(TalraBex.Constants.Settings.AdvancedPrintDialogue.HATCHING_PRINT_RESOLUTIONS);
                if (selIndex < cbxResolution.Items.Count)
                {
                    cbxResolution.SelectedIndex     = selIndex;
                }
                else
                {
                    cbxResolution.SelectedIndex     = cbxResolution.Items.Count - 1;
                }
            }
            else
            {
                int selIndex        = cbxResolution.SelectedIndex;
                cbxResolution.Items.Clear();
                cbxResolution.Items.AddRange(TalraBex.Constants.Settings.AdvancedPrintDialogue.PRINT_RESOLUTIONS);
                // The old index is reused as it is when going back to the normal table.
                cbxResolution.SelectedIndex     = selIndex;
            }
        }

        /// <summary>
        /// OK is enabled again once the slide sorter has finished filling, so a selection cannot be
        /// printed while it is still loading.
        /// </summary>
        private void usrSlideSorter_SorterPopulationComplete(object sender, EventArgs e)
        {
            btnOK.Enabled        = true;
        }

        private void usrSlideSorter_SorterPopulationStarted(object sender, EventArgs e)
        {
            btnOK.Enabled        = false;
        }
        /// <summary>
        /// Selects Print, Email or Export behaviour. Setting it reruns DetermineLayout, which
        /// resets captions, the saved resolution, the footer options, the OK handler and the
        /// page-selection radio buttons.
        /// </summary>
        public eAdvancedDialogueType Type
		{
			get 
			{
                Trace.Write(eTraceLevel.DEBUG_ACCESSOR, "Get the property Type");
                return mType;
			}
			set 
			{
                Trace.Write(eTraceLevel.DEBUG_ACCESSOR, "Set the property Type");
				mType		= value;
				DetermineLayout();
			}
		}

        /// <summary>
        /// Places the dialogue centred on its owner and then moves it back inside the bounds of the
        /// screen that holds the owner. For example, an owner at X 100 and 1000 wide with a
        /// 724-wide dialogue gives X = (1000 - 724) / 2 + 100 = 238.
        /// </summary>
        protected  void SetIdealLocation()
        {
            Trace.Write(eTraceLevel.DEBUG, "Entry: AdvancedPrintDialogue.IdealLocation()");		
	        if (Owner != null)
	        {
		        Point location      = Point.Empty;
		        int width	        = this.Width;
		        int height	        = 0;
				// When the chooser is hidden, the height used includes the chooser plus 10, so the
				// position still fits the taller form after the chooser is shown.
				if (grpSlideChooser.Visible) 
				{
					height			= this.Height;
				} 
				else 
				{
					height			= this.Height + grpSlideChooser.Height + 10;
				}
		        Rectangle screenRect= System.Windows.Forms.Screen.GetBounds(Owner.Bounds);
		        Rectangle ownerRect = Owner.Bounds;
		        location			= new Point((ownerRect.Width - width)/2 + Owner.Bounds.X, (Owner.Bounds.Height - height)/2 + Owner.Bounds.Y);
		        // Each axis is clamped on one side only, checking the left or top edge first. A
		        // dialogue larger than the screen ends up aligned to the right or bottom edge.
		        if (location.X < screenRect.X)
		        {
			        location.X      = screenRect.X;
		        }
		        else if ((location.X + width) > screenRect.Right)
		        {
			        location.X      = screenRect.Right - width;
		        }
		        if (location.Y < screenRect.Y)
		        {
			        location.Y      = screenRect.Y;
		        }
		        else if ((location.Y + height) > screenRect.Bottom)
		        {
			        location.Y      = screenRect.Bottom - height;
		        }                
		        Location            = location;
                Trace.Write(eTraceLevel.DEBUG, "Exit: AdvancedPrintDialogue.IdealLocation()");		
            }
        }

        /// <summary>
        /// Builds the list of pages from the page-selection radio buttons each time it is read. It
        /// returns null when the current-page option is chosen without a current page, or when no
        /// option is checked.
        /// </summary>
        protected PageToPrint[] PagesToPrint
        {

            get
            {
                Trace.Write(eTraceLevel.DEBUG, "Get the property PagesToPrint");		
                PageToPrint[] pagesToPrint                  = null;
                if (radSlideChooser.Checked)
                {
                    // The slide sorter's own selection is returned as it stands.
                    pagesToPrint                            = usrSlideSorter.SelectedPages;
                }
                else if (radCurrentPage.Checked && (mCurrentPage != null))
                {
                    pagesToPrint                            = new PageToPrint[1] { mCurrentPage };
                }
                else if (radCurrentView.Checked)
                {
                    ViewControllerBase vc                   = ViewControllerManager.Instance.ActiveViewController;
                    // The array is sized to the active controller's page count, so this branch
                    // requires an active view controller.
                    pagesToPrint                            = new PageToPrint[vc.PageCount];
                    // For this controller type, page i is placed at the converted position in the
                    // array, which reorders the pages. Every converted number must be a distinct
                    // index below PageCount, or slots stay null or the index goes out of range.
                    if (vc is ActionListOverTimeViewController)
                    {
                        for (int i = 0; i < vc.PageCount; i++)
                        {
                            int lPageNumber                 = ((ActionListOverTimeViewController)vc).ConvertALOTPageNumber(i);
                            pagesToPrint[lPageNumber]       = new PageToPrint(vc, i);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < vc.PageCount; i++)
                        {
                            pagesToPrint[i]                 = new PageToPrint(vc, i);
                        }
                    }
                }
                return pagesToPrint;
            }
        }

        /// <summary>
        /// Only the single-page list includes GIF, matching the one-page GIF rule in
        /// ExportDocument.
        /// </summary>
        protected FileType[] mFileTypesToEmailSinglePage    = new FileType[] {FileType.PowerPoint, FileType.PDF, FileType.GIF};
        protected FileType[] mFileTypesToEmail              = new FileType[] {FileType.PowerPoint, FileType.PDF};
        #region PRIVATE members
        /// <summary>
        /// required designer variable.
        /// </summary>
        private System.Windows.Forms.GroupBox grpPageSelection;
		private System.Windows.Forms.Label lblPageSelectionExplanation;
		private System.Windows.Forms.RadioButton radSlideChooser;
		private System.Windows.Forms.RadioButton radCurrentView;
		private System.Windows.Forms.RadioButton radCurrentPage;
		private System.Windows.Forms.GroupBox grpOutputQuality;
		private System.Windows.Forms.Label lblColour;
		private System.Windows.Forms.RadioButton radColour;
		private System.Windows.Forms.Label lblResolution;
		private System.Windows.Forms.ComboBox cbxResolution;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.GroupBox grpSlideChooser;
        private System.ComponentModel.IContainer components;		
        private System.Windows.Forms.Label lblResolutionUnits;
		/// <summary>
		/// Chosen mode, read by DetermineLayout, OnLoad, SaveDialogueSettings and the tooltip
		/// setup; it is set only through the Type property.
		/// </summary>
		protected eAdvancedDialogueType mType;
        /// <summary>
        /// Null when the constructor received no page, which disables the current-page option.
        /// </summary>
        protected PageToPrint mCurrentPage;
		private TalraBex.ControlLib.Misc.SlideSorter usrSlideSorter;
		private System.Windows.Forms.RadioButton radGreyscale;
		private System.Windows.Forms.RadioButton radHatching;
		#endregion PRIVATE members

		private System.Windows.Forms.Label lblSlideChooserExplanation;
		/// <summary>
		/// This image list is created and sized by the designer code but not used anywhere in this
		/// class.
		/// </summary>
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.GroupBox grpFooterSettings;
		private System.Windows.Forms.CheckBox chkShowDate;
		private System.Windows.Forms.CheckBox chkShowPageNumber;
		private System.Windows.Forms.ToolTip tipTooltip;
    }
}
