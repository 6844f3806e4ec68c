/*
 * Backs the general options tab, covering three groups of controls: a button that resets stored
 * message-box answers, three print-hiding check boxes and an autosave switch with its interval.
 * Captions are filled from the string cache when the page is built. Initialise copies the print
 * flags from CustomSettings.Print and the autosave values from Config into the controls, and
 * SaveChanges copies them back and returns null, so this page produces no command. Every edit to a
 * control only calls OnChanged. Calling SaveChanges without Initialise first would store the
 * designer defaults: unchecked boxes and a one-minute interval.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using TalraBex.Commands;

using TalraBex.Language;
using TalraBex.DataModel.Objects;
using TalraBex.Common;
using TalraBex.ConfigLibrary;
using TalraBex.Controller;

namespace TalraBex.Dialogues.Options
{
    /// <summary>
    /// Options control for the General Options tab.
    /// </summary>
    public class OptionsGeneralPage : DialoguePageBase
    {
        private Label lblRestoreMsgSettings;
        private Button btnRestoreMsgSettings;
        private Label lblMessageOptionsCaption;
        private Label lblPageSettings;
        private CheckBox chkPageLabelHideSortOrderOnPrint;
        private CheckBox chkHideLogoOnPrint;
        private CheckBox chkHideShadowOnPrint;
        private System.ComponentModel.Container components = null;
        private Label lblAutosaveSettings;
        /// <summary>
        /// Holds minutes, not milliseconds; the designer limits it to 1 through 120.
        /// </summary>
        private NumericUpDown numAutosaveInterval;
        private System.Windows.Forms.CheckBox chkAutosave;
        private Label lblAutosaveUnits;

        private string mFontName;

        #region Constructor and Cleanup
        
        /// <summary>
        /// OptionsGeneralPage constructor.
        /// </summary>
        public OptionsGeneralPage()
        {
            // Must come first, because the lines below set properties on controls that this call
            // creates; before it they are null.
            InitializeComponent();

            // Each caption is looked up by key only here, so Initialise never refreshes these
            // texts.
            lblMessageOptionsCaption.Text =
                TalraBex.Language.StringCache.Instance.GetString("01447");
            btnRestoreMsgSettings.Text =
                TalraBex.Language.StringCache.Instance.GetString("0575");
            lblRestoreMsgSettings.Text =
                TalraBex.Language.StringCache.Instance.GetString("01218");
            lblPageSettings.Text =
                TalraBex.Language.StringCache.Instance.GetString("01440");
            chkPageLabelHideSortOrderOnPrint.Text =
                TalraBex.Language.StringCache.Instance.GetString("01441");
            chkHideLogoOnPrint.Text =
                TalraBex.Language.StringCache.Instance.GetString("01480");
            chkHideShadowOnPrint.Text =
                TalraBex.Language.StringCache.Instance.GetString("01481");
            // The hide-logo option can only be changed with a valid, non-trial licence; otherwise
            // the box keeps whatever state Initialise loads but stays greyed out.
            chkHideLogoOnPrint.Enabled =
                TalraBex.Controller.LicenseManager.Instance.LicenseValid() && !TalraBex.Controller.LicenseManager.Instance.TrialMode();
            lblAutosaveSettings.Text = 
                TalraBex.Language.StringCache.Instance.GetString("01472");
            chkAutosave.Text =
                TalraBex.Language.StringCache.Instance.GetString("01473");
            lblAutosaveUnits.Text =
                TalraBex.Language.StringCache.Instance.GetString("01227");

            // Applies the shared caption style to the three section headings.
            FormatSubsectionLabel(lblMessageOptionsCaption);
            FormatSubsectionLabel(lblPageSettings);
            FormatSubsectionLabel(lblAutosaveSettings);
        }

        /// <summary>
        /// Acts immediately on confirmation rather than through SaveChanges, so cancelling the
        /// options dialog afterwards does not undo it.
        /// </summary>
        private void btnRestoreMsgSettings_Click(object sender, System.EventArgs e)
        {
            // Only a Yes answer proceeds; No leaves both the registry and Config untouched.
            if (MessageBox.Show(this, TalraBex.Language.StringCache.Instance.GetString("01219"),
                TalraBex.Language.StringCache.Instance.GetString("0628"),
                MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                Microsoft.Win32.RegistryKey regKey, regSoftware, regCompany, regProgram;
                // Only the current user's hive is touched, so other accounts on the machine keep
                // their saved answers.
                regKey = Microsoft.Win32.Registry.CurrentUser;
                // OpenSubKey with write access is needed because CreateSubKey is then called on
                // the result; CreateSubKey opens the key if it already exists rather than failing.
                regSoftware = regKey.OpenSubKey("SOFTWARE", true);
                regCompany = regSoftware.CreateSubKey("Dortebex");
                
                regProgram = regCompany.CreateSubKey("TalraBex");                
                // This flag is written as soon as the user confirms, before and regardless of
                // whether any saved message choices exist to delete.
                Config.Instance.WriteBool("MsgWarning", "", false);
                //if restore default messages selected then reset the message 'do not show again'
                //settings to defaults (fixed warning messages remain on)
                if (regProgram != null)
                {
                    // This handle is opened only to test whether the key exists. The delete is
                    // then done through the parent, because DeleteSubKeyTree removes a child key
                    // by name.
                    Microsoft.Win32.RegistryKey regKey1 = regProgram.OpenSubKey("MsgBox");
                    if (regKey1 != null)
                    {
                        // Deleting the whole MsgBox tree drops every stored "do not show again"
                        // answer at once; the config cache is cleared afterwards so stale cached
                        // answers are not served from memory.
                        regProgram.DeleteSubKeyTree("MsgBox");
                        TalraBex.ConfigLibrary.Config.Instance.ClearRegistryCache();
                    }
                }
            }
        }
        #endregion // Constructor and Cleanup
        #region Options and UI handling
        /// <summary>
        /// Write back any changes to the page into the settings.
        /// </summary>
        /// <returns>Always null, as the settings are written directly.</returns>
        public override TalraBex.Commands.CommandBase SaveChanges()
        {
            // Two stores are written: the print flags go to CustomSettings.Print and the autosave
            // values go to Config.Instance.
            CustomSettings.Print.PageLabelHideSortByOnPrint = chkPageLabelHideSortOrderOnPrint.Checked;
            CustomSettings.Print.HideShadowOnPrint = chkHideShadowOnPrint.Checked;
            // This is written even while the box is disabled by the licence check, so an
            // unlicensed user saves back the value Initialise loaded.
            CustomSettings.Print.HideLogoOnPrint = chkHideLogoOnPrint.Checked;
            // The spinner holds whole minutes (1 to 120), stored as milliseconds: 5 minutes gives
            // 5*1000*60 = 300000. The cast truncates any fraction before multiplying.
            Config.Instance.AutoSaveIntervalMilliseconds = (int)numAutosaveInterval.Value*1000*60;
            Config.Instance.AutoSaveEnabled = chkAutosave.Checked;
            return null;
        }

        /// <summary>
        /// Initialises the controls on the form using the default configuration topic.
        /// </summary>
        public override void Initialise()
        {
            // The base initialisation runs before any control is loaded from settings.
            base.Initialise();
            chkPageLabelHideSortOrderOnPrint.Checked = TalraBex.ConfigLibrary.CustomSettings.Print.PageLabelHideSortByOnPrint;
            chkHideLogoOnPrint.Checked = TalraBex.ConfigLibrary.CustomSettings.Print.HideLogoOnPrint;
            chkHideShadowOnPrint.Checked = TalraBex.ConfigLibrary.CustomSettings.Print.HideShadowOnPrint;
            // Setting Checked or Value raises the change events whenever the loaded value differs
            // from the current one. The handlers at the end of the class therefore call OnChanged
            // during loading as well.
            chkAutosave.Checked = TalraBex.ConfigLibrary.Config.Instance.AutoSaveEnabled;
            // Reverses the save conversion with integer division, so 300000 ms shows as 5. A
            // stored value outside 1 to 120 minutes makes setting Value throw, since NumericUpDown
            // rejects values beyond Minimum and Maximum.
            numAutosaveInterval.Value = TalraBex.ConfigLibrary.Config.Instance.AutoSaveIntervalMilliseconds/1000/60;
        }

        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Managed components are released only when called from Dispose, not from a finaliser.
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Initiliase Component

        /// <summary>
        /// Lays out the controls and wires each change event to its handler. The spinner's Maximum,
        /// Minimum and Value are set between BeginInit and EndInit, so Value is not clamped against
        /// limits that are only half set.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblRestoreMsgSettings = new System.Windows.Forms.Label();
            this.btnRestoreMsgSettings = new System.Windows.Forms.Button();
            this.lblMessageOptionsCaption = new System.Windows.Forms.Label();
            this.lblPageSettings = new System.Windows.Forms.Label();
            this.chkPageLabelHideSortOrderOnPrint = new System.Windows.Forms.CheckBox();
            this.chkHideLogoOnPrint = new System.Windows.Forms.CheckBox();
            this.chkHideShadowOnPrint = new System.Windows.Forms.CheckBox();
            this.lblAutosaveSettings = new System.Windows.Forms.Label();
            this.chkAutosave = new System.Windows.Forms.CheckBox();
            this.numAutosaveInterval = new System.Windows.Forms.NumericUpDown();
            this.lblAutosaveUnits = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numAutosaveInterval)).BeginInit();
            this.SuspendLayout();
            // 
            // lblRestoreMsgSettings
            // 
            this.lblRestoreMsgSettings.Location = new System.Drawing.Point(6, 32);
            this.lblRestoreMsgSettings.Name = "lblRestoreMsgSettings";
            this.lblRestoreMsgSettings.Size = new System.Drawing.Size(258, 64);
            this.lblRestoreMsgSettings.TabIndex = 3;
            // 
            // btnRestoreMsgSettings
            // 
            this.btnRestoreMsgSettings.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnRestoreMsgSettings.Location = new System.Drawing.Point(270, 34);
            this.btnRestoreMsgSettings.Name = "btnRestoreMsgSettings";
            this.btnRestoreMsgSettings.Size = new System.Drawing.Size(98, 22);
            this.btnRestoreMsgSettings.TabIndex = 2;
            this.btnRestoreMsgSettings.Click += new System.EventHandler(this.btnRestoreMsgSettings_Click);
            // 
            // lblMessageOptionsCaption
            // 
            this.lblMessageOptionsCaption.Location = new System.Drawing.Point(2, 2);
            this.lblMessageOptionsCaption.Name = "lblMessageOptionsCaption";
            this.lblMessageOptionsCaption.Size = new System.Drawing.Size(550, 20);
            this.lblMessageOptionsCaption.TabIndex = 4;
            this.lblMessageOptionsCaption.Text = "lblMessageOptionsCaption";
            // 
            // lblPageSettings
            // 
            this.lblPageSettings.Location = new System.Drawing.Point(2, 110);
            this.lblPageSettings.Name = "lblPageSettings";
            this.lblPageSettings.Size = new System.Drawing.Size(552, 20);
            this.lblPageSettings.TabIndex = 5;
            this.lblPageSettings.Text = "lblPageSettings";
            // 
            // chkPageLabelHideSortOrderOnPrint
            // 
            this.chkPageLabelHideSortOrderOnPrint.Location = new System.Drawing.Point(8, 140);
            this.chkPageLabelHideSortOrderOnPrint.Name = "chkPageLabelHideSortOrderOnPrint";
            this.chkPageLabelHideSortOrderOnPrint.Size = new System.Drawing.Size(550, 18);
            this.chkPageLabelHideSortOrderOnPrint.TabIndex = 6;
            this.chkPageLabelHideSortOrderOnPrint.Text = "chkPageLabelHideSortOrderOnPrint";
            this.chkPageLabelHideSortOrderOnPrint.CheckedChanged += new System.EventHandler(this.chkPageLabelHideSortOrderOnPrint_CheckedChanged);
            // 
            // chkHideLogoOnPrint
            // 
            this.chkHideLogoOnPrint.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.chkHideLogoOnPrint.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.chkHideLogoOnPrint.Location = new System.Drawing.Point(8, 188);
            this.chkHideLogoOnPrint.Name = "chkHideLogoOnPrint";
            this.chkHideLogoOnPrint.Size = new System.Drawing.Size(550, 36);
            this.chkHideLogoOnPrint.TabIndex = 7;
            this.chkHideLogoOnPrint.Text = "chkHideLogoOnPrint";
            this.chkHideLogoOnPrint.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.chkHideLogoOnPrint.CheckedChanged += new System.EventHandler(this.chkHideLogoOnPrint_CheckedChanged);
            // 
            // chkHideShadowOnPrint
            // 
            this.chkHideShadowOnPrint.Location = new System.Drawing.Point(8, 164);
            this.chkHideShadowOnPrint.Name = "chkHideShadowOnPrint";
            this.chkHideShadowOnPrint.Size = new System.Drawing.Size(550, 18);
            this.chkHideShadowOnPrint.TabIndex = 8;
            this.chkHideShadowOnPrint.Text = "chkHideShadowOnPrint";
            this.chkHideShadowOnPrint.CheckedChanged += new System.EventHandler(this.chkHideShadowOnPrint_CheckedChanged);
            // 
            // lblAutosaveSettings
            // 
            this.lblAutosaveSettings.Location = new System.Drawing.Point(2, 230);
            this.lblAutosaveSettings.Name = "lblAutosaveSettings";
            this.lblAutosaveSettings.Size = new System.Drawing.Size(552, 20);
            this.lblAutosaveSettings.TabIndex = 9;
            this.lblAutosaveSettings.Text = "lblAutosaveSettings";
            // 
            // chkAutosave
            // 
            this.chkAutosave.Location = new System.Drawing.Point(8, 260);
            this.chkAutosave.Name = "chkAutosave";
            this.chkAutosave.Size = new System.Drawing.Size(550, 18);
            this.chkAutosave.TabIndex = 10;
            this.chkAutosave.Text = "chkAutosave";
            this.chkAutosave.CheckedChanged += new System.EventHandler(this.chkAutosave_CheckedChanged);
            // 
            // numAutosaveInterval
            // 
            this.numAutosaveInterval.Location = new System.Drawing.Point(209, 260);
            this.numAutosaveInterval.Maximum = new decimal(new int[] {
            120,
            0,
            0,
            0});
            this.numAutosaveInterval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numAutosaveInterval.Name = "numAutosaveInterval";
            this.numAutosaveInterval.Size = new System.Drawing.Size(53, 20);
            this.numAutosaveInterval.TabIndex = 11;
            this.numAutosaveInterval.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numAutosaveInterval.ValueChanged += new System.EventHandler(this.numAutosaveInterval_ValueChanged);
            // 
            // lblAutosaveUnits
            // 
            this.lblAutosaveUnits.Location = new System.Drawing.Point(265, 261);
            this.lblAutosaveUnits.Name = "lblAutosaveUnits";
            this.lblAutosaveUnits.Size = new System.Drawing.Size(78, 18);
            this.lblAutosaveUnits.TabIndex = 12;
            this.lblAutosaveUnits.Text = "lblAutosaveUnits";
            // 
            // OptionsGeneralPage
            // 
            this.Controls.Add(this.lblAutosaveUnits);
            this.Controls.Add(this.numAutosaveInterval);
            this.Controls.Add(this.chkAutosave);
            this.Controls.Add(this.lblAutosaveSettings);
            this.Controls.Add(this.chkHideShadowOnPrint);
            this.Controls.Add(this.chkHideLogoOnPrint);
            this.Controls.Add(this.chkPageLabelHideSortOrderOnPrint);
            this.Controls.Add(this.lblPageSettings);
            this.Controls.Add(this.lblMessageOptionsCaption);
            this.Controls.Add(this.lblRestoreMsgSettings);
            this.Controls.Add(this.btnRestoreMsgSettings);
            this.Name = "OptionsGeneralPage";
            this.Size = new System.Drawing.Size(564, 414);
            ((System.ComponentModel.ISupportInitialize)(this.numAutosaveInterval)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

        /// <summary>
        /// Every control change only flags the page as modified; values are read back in
        /// SaveChanges.
        /// </summary>
        private void chkPageLabelHideSortOrderOnPrint_CheckedChanged(object sender, System.EventArgs e)
        {
            OnChanged();
        }

        /// <summary>
        /// Reached by a user click only while the licence check enables the box; otherwise it fires
        /// only when Initialise changes Checked.
        /// </summary>
        private void chkHideLogoOnPrint_CheckedChanged(object sender, System.EventArgs e)
        {
            OnChanged();
        }

        private void chkHideShadowOnPrint_CheckedChanged(object sender, System.EventArgs e)
        {
            OnChanged();
        }

        private void chkAutosave_CheckedChanged(object sender, System.EventArgs e)
        {
            OnChanged();
        }

        /// <summary>
        /// Marks the page changed on every change of Value; the minutes are converted to
        /// milliseconds only later, in SaveChanges.
        /// </summary>
        private void numAutosaveInterval_ValueChanged(object sender, System.EventArgs e)
        {
            OnChanged();
        }
    }
}
