/*
 * Lets the user choose a .pptx template for the current project and, optionally, make it the
 * global default for printing. Initialise reads the project's stored file name and display name
 * into two fields, which the event handlers then change. SetUIState works out the button and
 * checkbox states from those fields and the CustomSettings.Print values, then refreshes the name
 * labels. SaveChanges turns the fields into an UpdateCommand on the current project. When the
 * checkbox is ticked, it also writes the global default straight into CustomSettings. Initialise
 * is expected to run before the user works with the page, because until then both fields are null.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win;

//	Data model
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Filters;

//	Controller
using TalraBex.Controller;

//	Data utils
using TalraBex.Utils;

using TalraBex.ControlLib;

// Commands
using TalraBex.Commands;
using System.Text;

using TalraBex.ConfigLibrary;

namespace TalraBex.Dialogues.Options
{
    /// <summary>
    /// Summary description for OptionsPowerpointPage.
    /// </summary>
    public class OptionsPowerpointPage : DialoguePageBase
    {
        private System.Windows.Forms.Label lblPowerpointOptionsBlurbCaption;
        private System.Windows.Forms.Label lblPowerpointOptionsCaption;
        private System.Windows.Forms.Label lblBrowse;
        private System.Windows.Forms.Button cmdBrowse;
        private System.Windows.Forms.Button cmdClear;
        private System.Windows.Forms.Label lblClear;
        private System.Windows.Forms.Label lblBlurb;
        private System.Windows.Forms.Label lblFootnote;
        private System.Windows.Forms.CheckBox chkMakeDefault;
        private System.Windows.Forms.Button cmdRestore;
        private System.Windows.Forms.Label lblRestoreOriginal;


        /// <summary>
        /// The two caption labels below do double duty: UpdateUIStringsFromData swaps their text
        /// for a 'none' message when the matching name is empty.
        /// </summary>
        private System.Windows.Forms.Label lblCurrentProjectTemplateName;
        private System.Windows.Forms.Label lblDefaultTemplateName;
        private System.Windows.Forms.Label lblDefaultTemplateCaption;
        private System.Windows.Forms.Label lblCurrentProjectTemplateCaption;

        /// <summary>
        /// Stored file name of the project's template; for a newly browsed file it is a GUID plus
        /// the original extension. Null or "" means no template, and every check here treats both
        /// the same way.
        /// </summary>
        private string mProjectLevelPowerpointFilename;
        /// <summary>
        /// Display title shown to the user, which is the chosen file's name without its extension.
        /// </summary>
        private string mProjectLevelPowerpointTitle;


        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Replaces the designer's placeholder text with localized strings from StringCache and
        /// styles the two section headers; no data is read until Initialise.
        /// </summary>
        public OptionsPowerpointPage()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();


            //	Apply the descriptive text
            lblPowerpointOptionsBlurbCaption.Text = TalraBex.Language.StringCache.Instance.GetString("TalraBexPowerpointOptionPage.BlurbCaption");	//	'Upload a new PowerPoint template'
            lblPowerpointOptionsCaption.Text = TalraBex.Language.StringCache.Instance.GetString("TalraBexPowerpointOptionPage.Caption");	//	'PowerPoint Printing'
            lblBrowse.Text = TalraBex.Language.StringCache.Instance.GetString("TalraBexPowerpointOptionPage.BrowseText");	//	'Browse your file system for a new template to upload'
            cmdBrowse.Text = TalraBex.Language.StringCache.Instance.GetString("TalraBexPowerpointOptionPage.BrowseButton");	//	'Browse...'
            cmdClear.Text = TalraBex.Language.StringCache.Instance.GetString("TalraBexPowerpointOptionPage.ClearButton");	//	'Clear'
            lblClear.Text = TalraBex.Language.StringCache.Instance.GetString("TalraBexPowerpointOptionPage.ClearText");	//	'Clear existing template selection (no template will be used if you click OK)'
            lblBlurb.Text = TalraBex.Language.StringCache.Instance.GetString("TalraBexPowerpointOptionPage.Blurb"); //	'The selected PowerPoint template will be used to produce presentation handouts in PowerPoint. PowerPointPPTX format (.pptx) templates are supported.'
            lblFootnote.Text = TalraBex.Language.StringCache.Instance.GetString("TalraBexPowerpointOptionPage.Footnote");	//'Please note that changes to Microsoft® PowerPoint™ slides and note layouts between different client PC's may result in incorrect data positioning when a pptx file is printed.  You should therefore check the appearance of the printed images on each client PC'
            lblRestoreOriginal.Text = TalraBex.Language.StringCache.Instance.GetString("TalraBexPowerpointOptionPage.RestoreOriginalText"); //'Restore our default cartoons and callouts'
            chkMakeDefault.Text = TalraBex.Language.StringCache.Instance.GetString("TalraBexPowerpointOptionPage.MakeDefault");	//	'Make this template the default for new projects'
            cmdRestore.Text = TalraBex.Language.StringCache.Instance.GetString("TalraBexPowerpointOptionPage.Restore"); //'Restore'
            // These two captions are provisional: UpdateUIStringsFromData overwrites them on every
            // SetUIState call, choosing between this text and a 'none' message.
            lblDefaultTemplateCaption.Text = TalraBex.Language.StringCache.Instance.GetString("TalraBexPowerpointOptionPage.DefaultTemplateCaption"); //'Default template'
            lblCurrentProjectTemplateCaption.Text = TalraBex.Language.StringCache.Instance.GetString("TalraBexPowerpointOptionPage.CurrentProjectTemplateCaption"); //'Template used with this project'

            DialoguePageBase.FormatSubsectionLabel(lblPowerpointOptionsBlurbCaption);
            DialoguePageBase.FormatSubsectionLabel(lblPowerpointOptionsCaption);

        }



        #region " manage UI state "
        /// <summary>
        /// Recomputes all control state from the two fields and the global settings. Pass true only
        /// right after a Browse upload.
        /// </summary>
        private void SetUIState(bool xiJustUploadedNewFile)
        {
            chkMakeDefault.Checked = false;
            chkMakeDefault.Enabled = false;

            cmdRestore.Enabled = false;
            cmdClear.Enabled = false;

            // restore enabled
            if (CustomSettings.Print.GlobalPowerpointTemplate != null && CustomSettings.Print.GlobalPowerpointTemplate != "")
            {
                cmdRestore.Enabled = true;
            }


            // new loaded template or clear
            if ((mProjectLevelPowerpointFilename != null) && (mProjectLevelPowerpointFilename != ""))
            {
                // current default?
                if (CustomSettings.Print.GlobalPowerpointTemplate == mProjectLevelPowerpointFilename)
                {
                    chkMakeDefault.Checked = true;
                }

                // Example: the global template is "a.pptx". If the project also uses "a.pptx" and
                // nothing was just uploaded, the box is ticked but stays disabled. If the project
                // uses "b.pptx", the box is unticked and enabled. A new upload always has a fresh
                // GUID name, so it is enabled.
                if (xiJustUploadedNewFile  // uploaded new file, no way is it the default
                    || (CustomSettings.Print.GlobalPowerpointTemplate == null || CustomSettings.Print.GlobalPowerpointTemplate == "")
                    || (CustomSettings.Print.GlobalPowerpointTemplate != mProjectLevelPowerpointFilename))
                {
                    chkMakeDefault.Enabled = true;
                }

                // Clear is offered only when the project has a template to clear.
                cmdClear.Enabled = true;

            }

            UpdateUIStringsFromData();

        }
        #endregion



        #region " data handling "


        /// <summary>
        /// Loads the project's current template name and title into the page fields. It calls
        /// SetUIState(false) because nothing has been uploaded yet.
        /// </summary>
        public override void Initialise()
        {
            base.Initialise();

            //	Get the current values
            mProjectLevelPowerpointFilename = Interface.Instance.CurrentProject.PowerpointTemplateFile;
            mProjectLevelPowerpointTitle = Interface.Instance.CurrentProject.PowerpointTemplateFileDisplayName;

            SetUIState(false);
        }


        private void UpdateUIStringsFromData()
        {
            // With no global display name, the name label is blanked and the caption reads 'none
            // set'. Otherwise the name is shown beside the normal caption.
            if (CustomSettings.Print.GlobalPowerpointTemplateDisplayName == null || CustomSettings.Print.GlobalPowerpointTemplateDisplayName == "")
            {
                lblDefaultTemplateName.Text = "";
                lblDefaultTemplateCaption.Text = TalraBex.Language.StringCache.Instance.GetString("TalraBexPowerpointOptionPage.NoDefaultTemplateName"); //	'none set'
            }
            else
            {
                lblDefaultTemplateName.Text = CustomSettings.Print.GlobalPowerpointTemplateDisplayName;
                lblDefaultTemplateCaption.Text = TalraBex.Language.StringCache.Instance.GetString("TalraBexPowerpointOptionPage.DefaultTemplateCaption"); //'Default template'
            }

            // The same pattern applies to the project template, using the 'none' string.
            if (mProjectLevelPowerpointTitle == null || mProjectLevelPowerpointTitle == "")
            {
                lblCurrentProjectTemplateName.Text = "";
                lblCurrentProjectTemplateCaption.Text = TalraBex.Language.StringCache.Instance.GetString("TalraBexPowerpointOptionPage.None"); //'none'
            }
            else
            {
                lblCurrentProjectTemplateName.Text = mProjectLevelPowerpointTitle;
                lblCurrentProjectTemplateCaption.Text = TalraBex.Language.StringCache.Instance.GetString("TalraBexPowerpointOptionPage.CurrentProjectTemplateCaption"); //'Template used with this project'

            }
        }




        /// <summary>
        /// Saves all the changes back into the model, ready for committing
        /// </summary>
        public override CommandBase SaveChanges()
        {
            base.SaveChanges();

            // save the state to the project (and locally too if project has value)
            CommandBase result = null;
            // The keys are PropertyInfo objects for Project properties, found by reflection,
            // mapped to the values that UpdateCommand will apply to the current project.
            ListDictionary props = new ListDictionary();

            if (mProjectLevelPowerpointFilename != null && mProjectLevelPowerpointFilename != "")
            {
                props.Add(typeof(Project).GetProperty("PowerpointTemplateFile"), mProjectLevelPowerpointFilename);
                props.Add(typeof(Project).GetProperty("PowerpointTemplateFileDisplayName"), mProjectLevelPowerpointTitle);

                // The global default is written to CustomSettings immediately here, not through
                // the returned command. This happens only if the project has a template and the
                // box is ticked.
                if (chkMakeDefault.Checked)
                {
                    CustomSettings.Print.PowerpointTemplate = mProjectLevelPowerpointFilename;
                    CustomSettings.Print.GlobalPowerpointTemplateDisplayName = mProjectLevelPowerpointTitle;
                }

            }
            else
            {
                // An empty or null project template is saved as "" for both properties, which
                // removes the template from the project.
                props.Add(typeof(Project).GetProperty("PowerpointTemplateFile"), "");
                props.Add(typeof(Project).GetProperty("PowerpointTemplateFileDisplayName"), "");

            }
            // Refreshes the controls so that they reflect any global default just written above.
            SetUIState(false);

            // The command is returned, not executed; the caller decides when to apply it.
            result = new TalraBex.Commands.UpdateCommand(Interface.Instance.CurrentProject, props);
            return result;
        }
        #endregion


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are disposed, and only when called through Dispose() rather
            // than a finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblPowerpointOptionsBlurbCaption = new System.Windows.Forms.Label();
            this.lblPowerpointOptionsCaption = new System.Windows.Forms.Label();
            this.lblBrowse = new System.Windows.Forms.Label();
            this.cmdBrowse = new System.Windows.Forms.Button();
            this.cmdClear = new System.Windows.Forms.Button();
            this.lblClear = new System.Windows.Forms.Label();
            this.lblBlurb = new System.Windows.Forms.Label();
            this.lblFootnote = new System.Windows.Forms.Label();
            this.chkMakeDefault = new System.Windows.Forms.CheckBox();
            this.cmdRestore = new System.Windows.Forms.Button();
            this.lblRestoreOriginal = new System.Windows.Forms.Label();
            this.lblCurrentProjectTemplateName = new System.Windows.Forms.Label();
            this.lblDefaultTemplateName = new System.Windows.Forms.Label();
            this.lblDefaultTemplateCaption = new System.Windows.Forms.Label();
            this.lblCurrentProjectTemplateCaption = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblPowerpointOptionsBlurbCaption
            // 
            this.lblPowerpointOptionsBlurbCaption.Location = new System.Drawing.Point(2, 230);
            this.lblPowerpointOptionsBlurbCaption.Name = "lblPowerpointOptionsBlurbCaption";
            this.lblPowerpointOptionsBlurbCaption.Size = new System.Drawing.Size(578, 20);
            this.lblPowerpointOptionsBlurbCaption.TabIndex = 10;
            this.lblPowerpointOptionsBlurbCaption.Text = "Powerpoint Options";
            // 
            // lblPowerpointOptionsCaption
            // 
            this.lblPowerpointOptionsCaption.Location = new System.Drawing.Point(2, 2);
            this.lblPowerpointOptionsCaption.Name = "lblPowerpointOptionsCaption";
            this.lblPowerpointOptionsCaption.Size = new System.Drawing.Size(578, 20);
            this.lblPowerpointOptionsCaption.TabIndex = 9;
            this.lblPowerpointOptionsCaption.Text = "Powerpoint Options";
            // 
            // lblBrowse
            // 
            this.lblBrowse.Location = new System.Drawing.Point(12, 40);
            this.lblBrowse.Name = "lblBrowse";
            this.lblBrowse.Size = new System.Drawing.Size(272, 16);
            this.lblBrowse.TabIndex = 11;
            this.lblBrowse.Text = "Powerpoint Options";
            // 
            // cmdBrowse
            // 
            this.cmdBrowse.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdBrowse.Location = new System.Drawing.Point(294, 38);
            this.cmdBrowse.Name = "cmdBrowse";
            this.cmdBrowse.Size = new System.Drawing.Size(92, 22);
            this.cmdBrowse.TabIndex = 12;
            this.cmdBrowse.Text = "Browse ...";
            this.cmdBrowse.Click += new System.EventHandler(this.cmdBrowse_Click);
            // 
            // cmdClear
            // 
            this.cmdClear.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdClear.Location = new System.Drawing.Point(294, 112);
            this.cmdClear.Name = "cmdClear";
            this.cmdClear.Size = new System.Drawing.Size(92, 22);
            this.cmdClear.TabIndex = 14;
            this.cmdClear.Text = "Clear";
            this.cmdClear.Click += new System.EventHandler(this.cmdClear_Click);
            // 
            // lblClear
            // 
            this.lblClear.Location = new System.Drawing.Point(12, 114);
            this.lblClear.Name = "lblClear";
            this.lblClear.Size = new System.Drawing.Size(272, 16);
            this.lblClear.TabIndex = 13;
            this.lblClear.Text = "   ";
            // 
            // lblBlurb
            // 
            this.lblBlurb.Location = new System.Drawing.Point(12, 256);
            this.lblBlurb.Name = "lblBlurb";
            this.lblBlurb.Size = new System.Drawing.Size(560, 126);
            this.lblBlurb.TabIndex = 15;
            this.lblBlurb.Text = "Powerpoint Options";
            // 
            // lblFootnote
            // 
            this.lblFootnote.Location = new System.Drawing.Point(8, 404);
            this.lblFootnote.Name = "lblFootnote";
            this.lblFootnote.Size = new System.Drawing.Size(564, 42);
            this.lblFootnote.TabIndex = 16;
            this.lblFootnote.Text = "Powerpoint Options";
            // 
            // chkMakeDefault
            // 
            this.chkMakeDefault.Location = new System.Drawing.Point(50, 88);
            this.chkMakeDefault.Name = "chkMakeDefault";
            this.chkMakeDefault.Size = new System.Drawing.Size(234, 16);
            this.chkMakeDefault.TabIndex = 17;
            this.chkMakeDefault.Text = "chkMakeDefault";
            this.chkMakeDefault.CheckedChanged += new System.EventHandler(this.chkMakeDefault_CheckedChanged);
            // 
            // cmdRestore
            // 
            this.cmdRestore.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdRestore.Location = new System.Drawing.Point(294, 152);
            this.cmdRestore.Name = "cmdRestore";
            this.cmdRestore.Size = new System.Drawing.Size(92, 22);
            this.cmdRestore.TabIndex = 19;
            this.cmdRestore.Text = "Clear";
            this.cmdRestore.Click += new System.EventHandler(this.cmdRestore_Click);
            // 
            // lblRestoreOriginal
            // 
            this.lblRestoreOriginal.Location = new System.Drawing.Point(12, 154);
            this.lblRestoreOriginal.Name = "lblRestoreOriginal";
            this.lblRestoreOriginal.Size = new System.Drawing.Size(272, 30);
            this.lblRestoreOriginal.TabIndex = 18;
            this.lblRestoreOriginal.Text = "   ";
            // 
            // lblCurrentProjectTemplateName
            // 
            this.lblCurrentProjectTemplateName.Location = new System.Drawing.Point(216, 64);
            this.lblCurrentProjectTemplateName.Name = "lblCurrentProjectTemplateName";
            this.lblCurrentProjectTemplateName.Size = new System.Drawing.Size(356, 16);
            this.lblCurrentProjectTemplateName.TabIndex = 20;
            this.lblCurrentProjectTemplateName.Text = "lblCurrentProjectTemplateName";
            // 
            // lblDefaultTemplateName
            // 
            this.lblDefaultTemplateName.Location = new System.Drawing.Point(216, 192);
            this.lblDefaultTemplateName.Name = "lblDefaultTemplateName";
            this.lblDefaultTemplateName.Size = new System.Drawing.Size(356, 16);
            this.lblDefaultTemplateName.TabIndex = 21;
            this.lblDefaultTemplateName.Text = "   ";
            // 
            // lblDefaultTemplateCaption
            // 
            this.lblDefaultTemplateCaption.Location = new System.Drawing.Point(50, 192);
            this.lblDefaultTemplateCaption.Name = "lblDefaultTemplateCaption";
            this.lblDefaultTemplateCaption.Size = new System.Drawing.Size(158, 16);
            this.lblDefaultTemplateCaption.TabIndex = 22;
            this.lblDefaultTemplateCaption.Text = "Powerpoint Options";
            // 
            // lblCurrentProjectTemplateCaption
            // 
            this.lblCurrentProjectTemplateCaption.Location = new System.Drawing.Point(50, 64);
            this.lblCurrentProjectTemplateCaption.Name = "lblCurrentProjectTemplateCaption";
            this.lblCurrentProjectTemplateCaption.Size = new System.Drawing.Size(158, 16);
            this.lblCurrentProjectTemplateCaption.TabIndex = 22;
            this.lblCurrentProjectTemplateCaption.Text = "Powerpoint Options";
            // 
            // OptionsPowerpointPage
            // 
            this.Controls.Add(this.lblDefaultTemplateCaption);
            this.Controls.Add(this.lblDefaultTemplateName);
            this.Controls.Add(this.lblCurrentProjectTemplateName);
            this.Controls.Add(this.cmdRestore);
            this.Controls.Add(this.lblRestoreOriginal);
            this.Controls.Add(this.chkMakeDefault);
            this.Controls.Add(this.lblFootnote);
            this.Controls.Add(this.lblBlurb);
            this.Controls.Add(this.cmdClear);
            this.Controls.Add(this.lblClear);
            this.Controls.Add(this.cmdBrowse);
            this.Controls.Add(this.lblBrowse);
            this.Controls.Add(this.lblPowerpointOptionsBlurbCaption);
            this.Controls.Add(this.lblPowerpointOptionsCaption);
            this.Controls.Add(this.lblCurrentProjectTemplateCaption);
            this.Name = "OptionsPowerpointPage";
            this.Size = new System.Drawing.Size(582, 456);
            this.ResumeLayout(false);

        }
        #endregion


        #region " events "

        private void cmdBrowse_Click(object sender, System.EventArgs e)
        {
            // The filter limits the dialog to .pptx files, and the dialog opens in the user's
            // Personal (Documents) folder.
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "PowerPoint Presentation (*.pptx)|*.pptx";
            ofd.InitialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            DialogResult dr = ofd.ShowDialog();
            if (dr == DialogResult.OK)
            {

                // get the path and the new filename
                string pathToNewPowerpoint = ofd.FileName;

                // The copy is stored under a new GUID name, so uploads never overwrite each other.
                // For example, C:\Docs\Sales.pptx becomes "<guid>.pptx" in the temp folder, with
                // the title "Sales".
                Guid newGuid = Guid.NewGuid();
                String strNewGuid = newGuid.ToString();
                // keep the same extension
                String strNewGuidWithExtension = strNewGuid + Path.GetExtension(pathToNewPowerpoint);
                string encryptedPowerpointFilename = strNewGuidWithExtension;

                // copy the file to our temp standard folder
                System.IO.File.Copy(pathToNewPowerpoint, Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), TalraBex.Constants.Layout.TalraBexTempFileFolder + @"\" + encryptedPowerpointFilename));

                // put the new filename on the UI and in a local too
                mProjectLevelPowerpointTitle = Path.GetFileNameWithoutExtension(pathToNewPowerpoint);
                mProjectLevelPowerpointFilename = encryptedPowerpointFilename;

                // true tells SetUIState this is a fresh upload, so the make-default box is
                // enabled.
                SetUIState(true);
                // Marks the page as modified so that SaveChanges will be called.
                OnChanged();

            }
        }

        /// <summary>
        /// Blanks both fields. SaveChanges then writes "" to the project, and SetUIState disables
        /// Clear and the make-default box.
        /// </summary>
        private void cmdClear_Click(object sender, System.EventArgs e)
        {
            // clear the local vars
            mProjectLevelPowerpointFilename = "";
            mProjectLevelPowerpointTitle = "";

            SetUIState(false);
            OnChanged();
        }

        /// <summary>
        /// Clears the global default in CustomSettings at once, without going through SaveChanges.
        /// Unlike Clear and Browse, it does not call OnChanged.
        /// </summary>
        private void cmdRestore_Click(object sender, System.EventArgs e)
        {
            // clear the local custom var only so that user saves and comes back in..
            CustomSettings.Print.PowerpointTemplate = string.Empty;
            CustomSettings.Print.GlobalPowerpointTemplateDisplayName = string.Empty;
            SetUIState(false);

        }

        /// <summary>
        /// Only a user ticking the enabled box marks the page changed. Programmatic ticks while
        /// disabled are ignored, and so is unticking.
        /// </summary>
        private void chkMakeDefault_CheckedChanged(object sender, System.EventArgs e)
        {
            if (chkMakeDefault.Enabled && chkMakeDefault.Checked)
            {
                OnChanged();
            }

        }



        #endregion // events
    }
}
