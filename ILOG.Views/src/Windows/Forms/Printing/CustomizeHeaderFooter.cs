/*
 * A modal dialog for editing the three sections of a header or footer (left, center, right), each
 * as multi-line text with its own font. Callers set the section strings and fonts through the
 * properties before showing the dialog. On Load the stored strings are split on '\n' into the
 * three text boxes. The OK handler joins the box lines back into the stored array, so Cancel
 * leaves the strings as they were. The token buttons and the font button act on whichever text box
 * was last entered.
 */
namespace ILOG.Views.Windows.Forms.Printing
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;

    internal class CustomizeHeaderFooter : Form
    {
        private Button _cancelButton;
        private System.Windows.Forms.Label _lefstectionLabel;
        private System.Windows.Forms.Label _centerLabel;
        private System.Windows.Forms.Label _rightLabel;
        private Button _fontButton;
        private TextBox _leftText;
        private Button _pageButton;
        private Button _pagesButton;
        private Button _dateButton;
        private Button _timeButton;
        private Button _documentButton;
        private Button _fileButton;
        /// <summary>
        /// Holds the left, center and right strings at indices 0, 1 and 2. It is synced with the
        /// text boxes only on Load and on OK.
        /// </summary>
        private string[] _texts = new string [3];        
        private TextBox _centerText;
        private TextBox _rightText;
        private System.Windows.Forms.TextBox _ExplanationText;
        /// <summary>
        /// The text box that receives inserted tokens and font changes. BecomeActive reassigns it.
        /// </summary>
        private System.Windows.Forms.TextBox _currentSection;
        private System.Windows.Forms.Button _OKButton;
        private System.Windows.Forms.HelpProvider helpProvider;
        private System.ComponentModel.Container components = null;

        public CustomizeHeaderFooter()
        {
            InitializeComponent();

            this.Name = string.Empty;// avoid bad name (for deserilization)
            // Targets the left box from the start, so the buttons work before any box has been
            // entered.
            _currentSection = _leftText;
            // With empty strings, Load gives each box one empty line if the caller set nothing.
            _texts[0] ="";
            _texts[1] ="";
            _texts[2] ="";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CustomizeHeaderFooter));
            this._OKButton = new System.Windows.Forms.Button();
            this._cancelButton = new System.Windows.Forms.Button();
            this._lefstectionLabel = new System.Windows.Forms.Label();
            this._centerLabel = new System.Windows.Forms.Label();
            this._rightLabel = new System.Windows.Forms.Label();
            this._fontButton = new System.Windows.Forms.Button();
            this._leftText = new System.Windows.Forms.TextBox();
            this._centerText = new System.Windows.Forms.TextBox();
            this._rightText = new System.Windows.Forms.TextBox();
            this._pageButton = new System.Windows.Forms.Button();
            this._pagesButton = new System.Windows.Forms.Button();
            this._dateButton = new System.Windows.Forms.Button();
            this._timeButton = new System.Windows.Forms.Button();
            this._documentButton = new System.Windows.Forms.Button();
            this._fileButton = new System.Windows.Forms.Button();
            this._ExplanationText = new System.Windows.Forms.TextBox();
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.SuspendLayout();
            // 
            // _OKButton
            // 
            this._OKButton.AccessibleDescription = resources.GetString("_OKButton.AccessibleDescription");
            this._OKButton.AccessibleName = resources.GetString("_OKButton.AccessibleName");
            this._OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_OKButton.Anchor")));
            this._OKButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_OKButton.BackgroundImage")));
            this._OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._OKButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_OKButton.Dock")));
            this._OKButton.Enabled = ((bool)(resources.GetObject("_OKButton.Enabled")));
            this._OKButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("_OKButton.FlatStyle")));
            this._OKButton.Font = ((System.Drawing.Font)(resources.GetObject("_OKButton.Font")));
            this.helpProvider.SetHelpKeyword(this._OKButton, resources.GetString("_OKButton.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this._OKButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_OKButton.HelpNavigator"))));
            this.helpProvider.SetHelpString(this._OKButton, resources.GetString("_OKButton.HelpString"));
            this._OKButton.Image = ((System.Drawing.Image)(resources.GetObject("_OKButton.Image")));
            this._OKButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_OKButton.ImageAlign")));
            this._OKButton.ImageIndex = ((int)(resources.GetObject("_OKButton.ImageIndex")));
            this._OKButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_OKButton.ImeMode")));
            this._OKButton.Location = ((System.Drawing.Point)(resources.GetObject("_OKButton.Location")));
            this._OKButton.Name = "_OKButton";
            this._OKButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_OKButton.RightToLeft")));
            this.helpProvider.SetShowHelp(this._OKButton, ((bool)(resources.GetObject("_OKButton.ShowHelp"))));
            this._OKButton.Size = ((System.Drawing.Size)(resources.GetObject("_OKButton.Size")));
            this._OKButton.TabIndex = ((int)(resources.GetObject("_OKButton.TabIndex")));
            this._OKButton.Text = resources.GetString("_OKButton.Text");
            this._OKButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_OKButton.TextAlign")));
            this._OKButton.Visible = ((bool)(resources.GetObject("_OKButton.Visible")));
            this._OKButton.Click += new System.EventHandler(this._OKButton_Click);
            // 
            // _cancelButton
            // 
            this._cancelButton.AccessibleDescription = resources.GetString("_cancelButton.AccessibleDescription");
            this._cancelButton.AccessibleName = resources.GetString("_cancelButton.AccessibleName");
            this._cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_cancelButton.Anchor")));
            this._cancelButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_cancelButton.BackgroundImage")));
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_cancelButton.Dock")));
            this._cancelButton.Enabled = ((bool)(resources.GetObject("_cancelButton.Enabled")));
            this._cancelButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("_cancelButton.FlatStyle")));
            this._cancelButton.Font = ((System.Drawing.Font)(resources.GetObject("_cancelButton.Font")));
            this.helpProvider.SetHelpKeyword(this._cancelButton, resources.GetString("_cancelButton.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this._cancelButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_cancelButton.HelpNavigator"))));
            this.helpProvider.SetHelpString(this._cancelButton, resources.GetString("_cancelButton.HelpString"));
            this._cancelButton.Image = ((System.Drawing.Image)(resources.GetObject("_cancelButton.Image")));
            this._cancelButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_cancelButton.ImageAlign")));
            this._cancelButton.ImageIndex = ((int)(resources.GetObject("_cancelButton.ImageIndex")));
            this._cancelButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_cancelButton.ImeMode")));
            this._cancelButton.Location = ((System.Drawing.Point)(resources.GetObject("_cancelButton.Location")));
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_cancelButton.RightToLeft")));
            this.helpProvider.SetShowHelp(this._cancelButton, ((bool)(resources.GetObject("_cancelButton.ShowHelp"))));
            this._cancelButton.Size = ((System.Drawing.Size)(resources.GetObject("_cancelButton.Size")));
            this._cancelButton.TabIndex = ((int)(resources.GetObject("_cancelButton.TabIndex")));
            this._cancelButton.Text = resources.GetString("_cancelButton.Text");
            this._cancelButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_cancelButton.TextAlign")));
            this._cancelButton.Visible = ((bool)(resources.GetObject("_cancelButton.Visible")));
            // 
            // _lefstectionLabel
            // 
            this._lefstectionLabel.AccessibleDescription = resources.GetString("_lefstectionLabel.AccessibleDescription");
            this._lefstectionLabel.AccessibleName = resources.GetString("_lefstectionLabel.AccessibleName");
            this._lefstectionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_lefstectionLabel.Anchor")));
            this._lefstectionLabel.AutoSize = ((bool)(resources.GetObject("_lefstectionLabel.AutoSize")));
            this._lefstectionLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_lefstectionLabel.Dock")));
            this._lefstectionLabel.Enabled = ((bool)(resources.GetObject("_lefstectionLabel.Enabled")));
            this._lefstectionLabel.Font = ((System.Drawing.Font)(resources.GetObject("_lefstectionLabel.Font")));
            this.helpProvider.SetHelpKeyword(this._lefstectionLabel, resources.GetString("_lefstectionLabel.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this._lefstectionLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_lefstectionLabel.HelpNavigator"))));
            this.helpProvider.SetHelpString(this._lefstectionLabel, resources.GetString("_lefstectionLabel.HelpString"));
            this._lefstectionLabel.Image = ((System.Drawing.Image)(resources.GetObject("_lefstectionLabel.Image")));
            this._lefstectionLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_lefstectionLabel.ImageAlign")));
            this._lefstectionLabel.ImageIndex = ((int)(resources.GetObject("_lefstectionLabel.ImageIndex")));
            this._lefstectionLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_lefstectionLabel.ImeMode")));
            this._lefstectionLabel.Location = ((System.Drawing.Point)(resources.GetObject("_lefstectionLabel.Location")));
            this._lefstectionLabel.Name = "_lefstectionLabel";
            this._lefstectionLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_lefstectionLabel.RightToLeft")));
            this.helpProvider.SetShowHelp(this._lefstectionLabel, ((bool)(resources.GetObject("_lefstectionLabel.ShowHelp"))));
            this._lefstectionLabel.Size = ((System.Drawing.Size)(resources.GetObject("_lefstectionLabel.Size")));
            this._lefstectionLabel.TabIndex = ((int)(resources.GetObject("_lefstectionLabel.TabIndex")));
            this._lefstectionLabel.Text = resources.GetString("_lefstectionLabel.Text");
            this._lefstectionLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_lefstectionLabel.TextAlign")));
            this._lefstectionLabel.Visible = ((bool)(resources.GetObject("_lefstectionLabel.Visible")));
            // 
            // _centerLabel
            // 
            this._centerLabel.AccessibleDescription = resources.GetString("_centerLabel.AccessibleDescription");
            this._centerLabel.AccessibleName = resources.GetString("_centerLabel.AccessibleName");
            this._centerLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_centerLabel.Anchor")));
            this._centerLabel.AutoSize = ((bool)(resources.GetObject("_centerLabel.AutoSize")));
            this._centerLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_centerLabel.Dock")));
            this._centerLabel.Enabled = ((bool)(resources.GetObject("_centerLabel.Enabled")));
            this._centerLabel.Font = ((System.Drawing.Font)(resources.GetObject("_centerLabel.Font")));
            this.helpProvider.SetHelpKeyword(this._centerLabel, resources.GetString("_centerLabel.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this._centerLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_centerLabel.HelpNavigator"))));
            this.helpProvider.SetHelpString(this._centerLabel, resources.GetString("_centerLabel.HelpString"));
            this._centerLabel.Image = ((System.Drawing.Image)(resources.GetObject("_centerLabel.Image")));
            this._centerLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_centerLabel.ImageAlign")));
            this._centerLabel.ImageIndex = ((int)(resources.GetObject("_centerLabel.ImageIndex")));
            this._centerLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_centerLabel.ImeMode")));
            this._centerLabel.Location = ((System.Drawing.Point)(resources.GetObject("_centerLabel.Location")));
            this._centerLabel.Name = "_centerLabel";
            this._centerLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_centerLabel.RightToLeft")));
            this.helpProvider.SetShowHelp(this._centerLabel, ((bool)(resources.GetObject("_centerLabel.ShowHelp"))));
            this._centerLabel.Size = ((System.Drawing.Size)(resources.GetObject("_centerLabel.Size")));
            this._centerLabel.TabIndex = ((int)(resources.GetObject("_centerLabel.TabIndex")));
            this._centerLabel.Text = resources.GetString("_centerLabel.Text");
            this._centerLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_centerLabel.TextAlign")));
            this._centerLabel.Visible = ((bool)(resources.GetObject("_centerLabel.Visible")));
            // 
            // _rightLabel
            // 
            this._rightLabel.AccessibleDescription = resources.GetString("_rightLabel.AccessibleDescription");
            this._rightLabel.AccessibleName = resources.GetString("_rightLabel.AccessibleName");
            this._rightLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_rightLabel.Anchor")));
            this._rightLabel.AutoSize = ((bool)(resources.GetObject("_rightLabel.AutoSize")));
            this._rightLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_rightLabel.Dock")));
            this._rightLabel.Enabled = ((bool)(resources.GetObject("_rightLabel.Enabled")));
            this._rightLabel.Font = ((System.Drawing.Font)(resources.GetObject("_rightLabel.Font")));
            this.helpProvider.SetHelpKeyword(this._rightLabel, resources.GetString("_rightLabel.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this._rightLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_rightLabel.HelpNavigator"))));
            this.helpProvider.SetHelpString(this._rightLabel, resources.GetString("_rightLabel.HelpString"));
            this._rightLabel.Image = ((System.Drawing.Image)(resources.GetObject("_rightLabel.Image")));
            this._rightLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_rightLabel.ImageAlign")));
            this._rightLabel.ImageIndex = ((int)(resources.GetObject("_rightLabel.ImageIndex")));
            this._rightLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_rightLabel.ImeMode")));
            this._rightLabel.Location = ((System.Drawing.Point)(resources.GetObject("_rightLabel.Location")));
            this._rightLabel.Name = "_rightLabel";
            this._rightLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_rightLabel.RightToLeft")));
            this.helpProvider.SetShowHelp(this._rightLabel, ((bool)(resources.GetObject("_rightLabel.ShowHelp"))));
            this._rightLabel.Size = ((System.Drawing.Size)(resources.GetObject("_rightLabel.Size")));
            this._rightLabel.TabIndex = ((int)(resources.GetObject("_rightLabel.TabIndex")));
            this._rightLabel.Text = resources.GetString("_rightLabel.Text");
            this._rightLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_rightLabel.TextAlign")));
            this._rightLabel.Visible = ((bool)(resources.GetObject("_rightLabel.Visible")));
            // 
            // _fontButton
            // 
            this._fontButton.AccessibleDescription = resources.GetString("_fontButton.AccessibleDescription");
            this._fontButton.AccessibleName = resources.GetString("_fontButton.AccessibleName");
            this._fontButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_fontButton.Anchor")));
            this._fontButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_fontButton.BackgroundImage")));
            this._fontButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_fontButton.Dock")));
            this._fontButton.Enabled = ((bool)(resources.GetObject("_fontButton.Enabled")));
            this._fontButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("_fontButton.FlatStyle")));
            this._fontButton.Font = ((System.Drawing.Font)(resources.GetObject("_fontButton.Font")));
            this.helpProvider.SetHelpKeyword(this._fontButton, resources.GetString("_fontButton.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this._fontButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_fontButton.HelpNavigator"))));
            this.helpProvider.SetHelpString(this._fontButton, resources.GetString("_fontButton.HelpString"));
            this._fontButton.Image = ((System.Drawing.Image)(resources.GetObject("_fontButton.Image")));
            this._fontButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_fontButton.ImageAlign")));
            this._fontButton.ImageIndex = ((int)(resources.GetObject("_fontButton.ImageIndex")));
            this._fontButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_fontButton.ImeMode")));
            this._fontButton.Location = ((System.Drawing.Point)(resources.GetObject("_fontButton.Location")));
            this._fontButton.Name = "_fontButton";
            this._fontButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_fontButton.RightToLeft")));
            this.helpProvider.SetShowHelp(this._fontButton, ((bool)(resources.GetObject("_fontButton.ShowHelp"))));
            this._fontButton.Size = ((System.Drawing.Size)(resources.GetObject("_fontButton.Size")));
            this._fontButton.TabIndex = ((int)(resources.GetObject("_fontButton.TabIndex")));
            this._fontButton.Text = resources.GetString("_fontButton.Text");
            this._fontButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_fontButton.TextAlign")));
            this._fontButton.Visible = ((bool)(resources.GetObject("_fontButton.Visible")));
            this._fontButton.Click += new System.EventHandler(this.FontClick);
            // 
            // _leftText
            // 
            this._leftText.AccessibleDescription = resources.GetString("_leftText.AccessibleDescription");
            this._leftText.AccessibleName = resources.GetString("_leftText.AccessibleName");
            this._leftText.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_leftText.Anchor")));
            this._leftText.AutoSize = ((bool)(resources.GetObject("_leftText.AutoSize")));
            this._leftText.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_leftText.BackgroundImage")));
            this._leftText.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_leftText.Dock")));
            this._leftText.Enabled = ((bool)(resources.GetObject("_leftText.Enabled")));
            this._leftText.Font = ((System.Drawing.Font)(resources.GetObject("_leftText.Font")));
            this.helpProvider.SetHelpKeyword(this._leftText, resources.GetString("_leftText.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this._leftText, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_leftText.HelpNavigator"))));
            this.helpProvider.SetHelpString(this._leftText, resources.GetString("_leftText.HelpString"));
            this._leftText.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_leftText.ImeMode")));
            this._leftText.Location = ((System.Drawing.Point)(resources.GetObject("_leftText.Location")));
            this._leftText.MaxLength = ((int)(resources.GetObject("_leftText.MaxLength")));
            this._leftText.Multiline = ((bool)(resources.GetObject("_leftText.Multiline")));
            this._leftText.Name = "_leftText";
            this._leftText.PasswordChar = ((char)(resources.GetObject("_leftText.PasswordChar")));
            this._leftText.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_leftText.RightToLeft")));
            this._leftText.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("_leftText.ScrollBars")));
            this.helpProvider.SetShowHelp(this._leftText, ((bool)(resources.GetObject("_leftText.ShowHelp"))));
            this._leftText.Size = ((System.Drawing.Size)(resources.GetObject("_leftText.Size")));
            this._leftText.TabIndex = ((int)(resources.GetObject("_leftText.TabIndex")));
            this._leftText.Text = resources.GetString("_leftText.Text");
            this._leftText.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("_leftText.TextAlign")));
            this._leftText.Visible = ((bool)(resources.GetObject("_leftText.Visible")));
            this._leftText.WordWrap = ((bool)(resources.GetObject("_leftText.WordWrap")));
            this._leftText.Enter += new System.EventHandler(this.BecomeActive);
            // 
            // _centerText
            // 
            this._centerText.AccessibleDescription = resources.GetString("_centerText.AccessibleDescription");
            this._centerText.AccessibleName = resources.GetString("_centerText.AccessibleName");
            this._centerText.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_centerText.Anchor")));
            this._centerText.AutoSize = ((bool)(resources.GetObject("_centerText.AutoSize")));
            this._centerText.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_centerText.BackgroundImage")));
            this._centerText.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_centerText.Dock")));
            this._centerText.Enabled = ((bool)(resources.GetObject("_centerText.Enabled")));
            this._centerText.Font = ((System.Drawing.Font)(resources.GetObject("_centerText.Font")));
            this.helpProvider.SetHelpKeyword(this._centerText, resources.GetString("_centerText.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this._centerText, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_centerText.HelpNavigator"))));
            this.helpProvider.SetHelpString(this._centerText, resources.GetString("_centerText.HelpString"));
            this._centerText.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_centerText.ImeMode")));
            this._centerText.Location = ((System.Drawing.Point)(resources.GetObject("_centerText.Location")));
            this._centerText.MaxLength = ((int)(resources.GetObject("_centerText.MaxLength")));
            this._centerText.Multiline = ((bool)(resources.GetObject("_centerText.Multiline")));
            this._centerText.Name = "_centerText";
            this._centerText.PasswordChar = ((char)(resources.GetObject("_centerText.PasswordChar")));
            this._centerText.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_centerText.RightToLeft")));
            this._centerText.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("_centerText.ScrollBars")));
            this.helpProvider.SetShowHelp(this._centerText, ((bool)(resources.GetObject("_centerText.ShowHelp"))));
            this._centerText.Size = ((System.Drawing.Size)(resources.GetObject("_centerText.Size")));
            this._centerText.TabIndex = ((int)(resources.GetObject("_centerText.TabIndex")));
            this._centerText.Text = resources.GetString("_centerText.Text");
            this._centerText.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("_centerText.TextAlign")));
            this._centerText.Visible = ((bool)(resources.GetObject("_centerText.Visible")));
            this._centerText.WordWrap = ((bool)(resources.GetObject("_centerText.WordWrap")));
            this._centerText.Enter += new System.EventHandler(this.BecomeActive);
            // 
            // _rightText
            // 
            this._rightText.AccessibleDescription = resources.GetString("_rightText.AccessibleDescription");
            this._rightText.AccessibleName = resources.GetString("_rightText.AccessibleName");
            this._rightText.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_rightText.Anchor")));
            this._rightText.AutoSize = ((bool)(resources.GetObject("_rightText.AutoSize")));
            this._rightText.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_rightText.BackgroundImage")));
            this._rightText.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_rightText.Dock")));
            this._rightText.Enabled = ((bool)(resources.GetObject("_rightText.Enabled")));
            this._rightText.Font = ((System.Drawing.Font)(resources.GetObject("_rightText.Font")));
            this.helpProvider.SetHelpKeyword(this._rightText, resources.GetString("_rightText.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this._rightText, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_rightText.HelpNavigator"))));
            this.helpProvider.SetHelpString(this._rightText, resources.GetString("_rightText.HelpString"));
            this._rightText.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_rightText.ImeMode")));
            this._rightText.Location = ((System.Drawing.Point)(resources.GetObject("_rightText.Location")));
            this._rightText.MaxLength = ((int)(resources.GetObject("_rightText.MaxLength")));
            this._rightText.Multiline = ((bool)(resources.GetObject("_rightText.Multiline")));
            this._rightText.Name = "_rightText";
            this._rightText.PasswordChar = ((char)(resources.GetObject("_rightText.PasswordChar")));
            this._rightText.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_rightText.RightToLeft")));
            this._rightText.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("_rightText.ScrollBars")));
            this.helpProvider.SetShowHelp(this._rightText, ((bool)(resources.GetObject("_rightText.ShowHelp"))));
            this._rightText.Size = ((System.Drawing.Size)(resources.GetObject("_rightText.Size")));
            this._rightText.TabIndex = ((int)(resources.GetObject("_rightText.TabIndex")));
            this._rightText.Text = resources.GetString("_rightText.Text");
            this._rightText.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("_rightText.TextAlign")));
            this._rightText.Visible = ((bool)(resources.GetObject("_rightText.Visible")));
            this._rightText.WordWrap = ((bool)(resources.GetObject("_rightText.WordWrap")));
            this._rightText.Enter += new System.EventHandler(this.BecomeActive);
            // 
            // _pageButton
            // 
            this._pageButton.AccessibleDescription = resources.GetString("_pageButton.AccessibleDescription");
            this._pageButton.AccessibleName = resources.GetString("_pageButton.AccessibleName");
            this._pageButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_pageButton.Anchor")));
            this._pageButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_pageButton.BackgroundImage")));
            this._pageButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_pageButton.Dock")));
            this._pageButton.Enabled = ((bool)(resources.GetObject("_pageButton.Enabled")));
            this._pageButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("_pageButton.FlatStyle")));
            this._pageButton.Font = ((System.Drawing.Font)(resources.GetObject("_pageButton.Font")));
            this.helpProvider.SetHelpKeyword(this._pageButton, resources.GetString("_pageButton.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this._pageButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_pageButton.HelpNavigator"))));
            this.helpProvider.SetHelpString(this._pageButton, resources.GetString("_pageButton.HelpString"));
            this._pageButton.Image = ((System.Drawing.Image)(resources.GetObject("_pageButton.Image")));
            this._pageButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_pageButton.ImageAlign")));
            this._pageButton.ImageIndex = ((int)(resources.GetObject("_pageButton.ImageIndex")));
            this._pageButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_pageButton.ImeMode")));
            this._pageButton.Location = ((System.Drawing.Point)(resources.GetObject("_pageButton.Location")));
            this._pageButton.Name = "_pageButton";
            this._pageButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_pageButton.RightToLeft")));
            this.helpProvider.SetShowHelp(this._pageButton, ((bool)(resources.GetObject("_pageButton.ShowHelp"))));
            this._pageButton.Size = ((System.Drawing.Size)(resources.GetObject("_pageButton.Size")));
            this._pageButton.TabIndex = ((int)(resources.GetObject("_pageButton.TabIndex")));
            this._pageButton.Text = resources.GetString("_pageButton.Text");
            this._pageButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_pageButton.TextAlign")));
            this._pageButton.Visible = ((bool)(resources.GetObject("_pageButton.Visible")));
            this._pageButton.Click += new System.EventHandler(this.PageClick);
            // 
            // _pagesButton
            // 
            this._pagesButton.AccessibleDescription = resources.GetString("_pagesButton.AccessibleDescription");
            this._pagesButton.AccessibleName = resources.GetString("_pagesButton.AccessibleName");
            this._pagesButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_pagesButton.Anchor")));
            this._pagesButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_pagesButton.BackgroundImage")));
            this._pagesButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_pagesButton.Dock")));
            this._pagesButton.Enabled = ((bool)(resources.GetObject("_pagesButton.Enabled")));
            this._pagesButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("_pagesButton.FlatStyle")));
            this._pagesButton.Font = ((System.Drawing.Font)(resources.GetObject("_pagesButton.Font")));
            this.helpProvider.SetHelpKeyword(this._pagesButton, resources.GetString("_pagesButton.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this._pagesButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_pagesButton.HelpNavigator"))));
            this.helpProvider.SetHelpString(this._pagesButton, resources.GetString("_pagesButton.HelpString"));
            this._pagesButton.Image = ((System.Drawing.Image)(resources.GetObject("_pagesButton.Image")));
            this._pagesButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_pagesButton.ImageAlign")));
            this._pagesButton.ImageIndex = ((int)(resources.GetObject("_pagesButton.ImageIndex")));
            this._pagesButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_pagesButton.ImeMode")));
            this._pagesButton.Location = ((System.Drawing.Point)(resources.GetObject("_pagesButton.Location")));
            this._pagesButton.Name = "_pagesButton";
            this._pagesButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_pagesButton.RightToLeft")));
            this.helpProvider.SetShowHelp(this._pagesButton, ((bool)(resources.GetObject("_pagesButton.ShowHelp"))));
            this._pagesButton.Size = ((System.Drawing.Size)(resources.GetObject("_pagesButton.Size")));
            this._pagesButton.TabIndex = ((int)(resources.GetObject("_pagesButton.TabIndex")));
            this._pagesButton.Text = resources.GetString("_pagesButton.Text");
            this._pagesButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_pagesButton.TextAlign")));
            this._pagesButton.Visible = ((bool)(resources.GetObject("_pagesButton.Visible")));
            this._pagesButton.Click += new System.EventHandler(this.PagesClick);
            // 
            // _dateButton
            // 
            this._dateButton.AccessibleDescription = resources.GetString("_dateButton.AccessibleDescription");
            this._dateButton.AccessibleName = resources.GetString("_dateButton.AccessibleName");
            this._dateButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_dateButton.Anchor")));
            this._dateButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_dateButton.BackgroundImage")));
            this._dateButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_dateButton.Dock")));
            this._dateButton.Enabled = ((bool)(resources.GetObject("_dateButton.Enabled")));
            this._dateButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("_dateButton.FlatStyle")));
            this._dateButton.Font = ((System.Drawing.Font)(resources.GetObject("_dateButton.Font")));
            this.helpProvider.SetHelpKeyword(this._dateButton, resources.GetString("_dateButton.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this._dateButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_dateButton.HelpNavigator"))));
            this.helpProvider.SetHelpString(this._dateButton, resources.GetString("_dateButton.HelpString"));
            this._dateButton.Image = ((System.Drawing.Image)(resources.GetObject("_dateButton.Image")));
            this._dateButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_dateButton.ImageAlign")));
            this._dateButton.ImageIndex = ((int)(resources.GetObject("_dateButton.ImageIndex")));
            this._dateButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_dateButton.ImeMode")));
            this._dateButton.Location = ((System.Drawing.Point)(resources.GetObject("_dateButton.Location")));
            this._dateButton.Name = "_dateButton";
            this._dateButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_dateButton.RightToLeft")));
            this.helpProvider.SetShowHelp(this._dateButton, ((bool)(resources.GetObject("_dateButton.ShowHelp"))));
            this._dateButton.Size = ((System.Drawing.Size)(resources.GetObject("_dateButton.Size")));
            this._dateButton.TabIndex = ((int)(resources.GetObject("_dateButton.TabIndex")));
            this._dateButton.Text = resources.GetString("_dateButton.Text");
            this._dateButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_dateButton.TextAlign")));
            this._dateButton.Visible = ((bool)(resources.GetObject("_dateButton.Visible")));
            this._dateButton.Click += new System.EventHandler(this.DateClick);
            // 
            // _timeButton
            // 
            this._timeButton.AccessibleDescription = resources.GetString("_timeButton.AccessibleDescription");
            this._timeButton.AccessibleName = resources.GetString("_timeButton.AccessibleName");
            this._timeButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_timeButton.Anchor")));
            this._timeButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_timeButton.BackgroundImage")));
            this._timeButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_timeButton.Dock")));
            this._timeButton.Enabled = ((bool)(resources.GetObject("_timeButton.Enabled")));
            this._timeButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("_timeButton.FlatStyle")));
            this._timeButton.Font = ((System.Drawing.Font)(resources.GetObject("_timeButton.Font")));
            this.helpProvider.SetHelpKeyword(this._timeButton, resources.GetString("_timeButton.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this._timeButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_timeButton.HelpNavigator"))));
            this.helpProvider.SetHelpString(this._timeButton, resources.GetString("_timeButton.HelpString"));
            this._timeButton.Image = ((System.Drawing.Image)(resources.GetObject("_timeButton.Image")));
            this._timeButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_timeButton.ImageAlign")));
            this._timeButton.ImageIndex = ((int)(resources.GetObject("_timeButton.ImageIndex")));
            this._timeButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_timeButton.ImeMode")));
            this._timeButton.Location = ((System.Drawing.Point)(resources.GetObject("_timeButton.Location")));
            this._timeButton.Name = "_timeButton";
            this._timeButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_timeButton.RightToLeft")));
            this.helpProvider.SetShowHelp(this._timeButton, ((bool)(resources.GetObject("_timeButton.ShowHelp"))));
            this._timeButton.Size = ((System.Drawing.Size)(resources.GetObject("_timeButton.Size")));
            this._timeButton.TabIndex = ((int)(resources.GetObject("_timeButton.TabIndex")));
            this._timeButton.Text = resources.GetString("_timeButton.Text");
            this._timeButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_timeButton.TextAlign")));
            this._timeButton.Visible = ((bool)(resources.GetObject("_timeButton.Visible")));
            this._timeButton.Click += new System.EventHandler(this.TimeClick);
            // 
            // _documentButton
            // 
            this._documentButton.AccessibleDescription = resources.GetString("_documentButton.AccessibleDescription");
            this._documentButton.AccessibleName = resources.GetString("_documentButton.AccessibleName");
            this._documentButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_documentButton.Anchor")));
            this._documentButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_documentButton.BackgroundImage")));
            this._documentButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_documentButton.Dock")));
            this._documentButton.Enabled = ((bool)(resources.GetObject("_documentButton.Enabled")));
            this._documentButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("_documentButton.FlatStyle")));
            this._documentButton.Font = ((System.Drawing.Font)(resources.GetObject("_documentButton.Font")));
            this.helpProvider.SetHelpKeyword(this._documentButton, resources.GetString("_documentButton.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this._documentButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_documentButton.HelpNavigator"))));
            this.helpProvider.SetHelpString(this._documentButton, resources.GetString("_documentButton.HelpString"));
            this._documentButton.Image = ((System.Drawing.Image)(resources.GetObject("_documentButton.Image")));
            this._documentButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_documentButton.ImageAlign")));
            this._documentButton.ImageIndex = ((int)(resources.GetObject("_documentButton.ImageIndex")));
            this._documentButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_documentButton.ImeMode")));
            this._documentButton.Location = ((System.Drawing.Point)(resources.GetObject("_documentButton.Location")));
            this._documentButton.Name = "_documentButton";
            this._documentButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_documentButton.RightToLeft")));
            this.helpProvider.SetShowHelp(this._documentButton, ((bool)(resources.GetObject("_documentButton.ShowHelp"))));
            this._documentButton.Size = ((System.Drawing.Size)(resources.GetObject("_documentButton.Size")));
            this._documentButton.TabIndex = ((int)(resources.GetObject("_documentButton.TabIndex")));
            this._documentButton.Text = resources.GetString("_documentButton.Text");
            this._documentButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_documentButton.TextAlign")));
            this._documentButton.Visible = ((bool)(resources.GetObject("_documentButton.Visible")));
            this._documentButton.Click += new System.EventHandler(this.DocumentClick);
            // 
            // _fileButton
            // 
            this._fileButton.AccessibleDescription = resources.GetString("_fileButton.AccessibleDescription");
            this._fileButton.AccessibleName = resources.GetString("_fileButton.AccessibleName");
            this._fileButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_fileButton.Anchor")));
            this._fileButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_fileButton.BackgroundImage")));
            this._fileButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_fileButton.Dock")));
            this._fileButton.Enabled = ((bool)(resources.GetObject("_fileButton.Enabled")));
            this._fileButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("_fileButton.FlatStyle")));
            this._fileButton.Font = ((System.Drawing.Font)(resources.GetObject("_fileButton.Font")));
            this.helpProvider.SetHelpKeyword(this._fileButton, resources.GetString("_fileButton.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this._fileButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_fileButton.HelpNavigator"))));
            this.helpProvider.SetHelpString(this._fileButton, resources.GetString("_fileButton.HelpString"));
            this._fileButton.Image = ((System.Drawing.Image)(resources.GetObject("_fileButton.Image")));
            this._fileButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_fileButton.ImageAlign")));
            this._fileButton.ImageIndex = ((int)(resources.GetObject("_fileButton.ImageIndex")));
            this._fileButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_fileButton.ImeMode")));
            this._fileButton.Location = ((System.Drawing.Point)(resources.GetObject("_fileButton.Location")));
            this._fileButton.Name = "_fileButton";
            this._fileButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_fileButton.RightToLeft")));
            this.helpProvider.SetShowHelp(this._fileButton, ((bool)(resources.GetObject("_fileButton.ShowHelp"))));
            this._fileButton.Size = ((System.Drawing.Size)(resources.GetObject("_fileButton.Size")));
            this._fileButton.TabIndex = ((int)(resources.GetObject("_fileButton.TabIndex")));
            this._fileButton.Text = resources.GetString("_fileButton.Text");
            this._fileButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_fileButton.TextAlign")));
            this._fileButton.Visible = ((bool)(resources.GetObject("_fileButton.Visible")));
            this._fileButton.Click += new System.EventHandler(this.FileClick);
            // 
            // _ExplanationText
            // 
            this._ExplanationText.AccessibleDescription = resources.GetString("_ExplanationText.AccessibleDescription");
            this._ExplanationText.AccessibleName = resources.GetString("_ExplanationText.AccessibleName");
            this._ExplanationText.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_ExplanationText.Anchor")));
            this._ExplanationText.AutoSize = ((bool)(resources.GetObject("_ExplanationText.AutoSize")));
            this._ExplanationText.BackColor = System.Drawing.SystemColors.Control;
            this._ExplanationText.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_ExplanationText.BackgroundImage")));
            this._ExplanationText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._ExplanationText.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_ExplanationText.Dock")));
            this._ExplanationText.Enabled = ((bool)(resources.GetObject("_ExplanationText.Enabled")));
            this._ExplanationText.Font = ((System.Drawing.Font)(resources.GetObject("_ExplanationText.Font")));
            this.helpProvider.SetHelpKeyword(this._ExplanationText, resources.GetString("_ExplanationText.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this._ExplanationText, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_ExplanationText.HelpNavigator"))));
            this.helpProvider.SetHelpString(this._ExplanationText, resources.GetString("_ExplanationText.HelpString"));
            this._ExplanationText.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_ExplanationText.ImeMode")));
            this._ExplanationText.Location = ((System.Drawing.Point)(resources.GetObject("_ExplanationText.Location")));
            this._ExplanationText.MaxLength = ((int)(resources.GetObject("_ExplanationText.MaxLength")));
            this._ExplanationText.Multiline = ((bool)(resources.GetObject("_ExplanationText.Multiline")));
            this._ExplanationText.Name = "_ExplanationText";
            this._ExplanationText.PasswordChar = ((char)(resources.GetObject("_ExplanationText.PasswordChar")));
            this._ExplanationText.ReadOnly = true;
            this._ExplanationText.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_ExplanationText.RightToLeft")));
            this._ExplanationText.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("_ExplanationText.ScrollBars")));
            this.helpProvider.SetShowHelp(this._ExplanationText, ((bool)(resources.GetObject("_ExplanationText.ShowHelp"))));
            this._ExplanationText.Size = ((System.Drawing.Size)(resources.GetObject("_ExplanationText.Size")));
            this._ExplanationText.TabIndex = ((int)(resources.GetObject("_ExplanationText.TabIndex")));
            this._ExplanationText.TabStop = false;
            this._ExplanationText.Text = resources.GetString("_ExplanationText.Text");
            this._ExplanationText.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("_ExplanationText.TextAlign")));
            this._ExplanationText.Visible = ((bool)(resources.GetObject("_ExplanationText.Visible")));
            this._ExplanationText.WordWrap = ((bool)(resources.GetObject("_ExplanationText.WordWrap")));
            // 
            // helpProvider
            // 
            this.helpProvider.HelpNamespace = resources.GetString("helpProvider.HelpNamespace");
            // 
            // CustomizeHeaderFooter
            // 
            this.AcceptButton = this._OKButton;
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScale = false;
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.CancelButton = this._cancelButton;
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this._ExplanationText);
            this.Controls.Add(this._rightText);
            this.Controls.Add(this._centerText);
            this.Controls.Add(this._leftText);
            this.Controls.Add(this._fileButton);
            this.Controls.Add(this._documentButton);
            this.Controls.Add(this._timeButton);
            this.Controls.Add(this._dateButton);
            this.Controls.Add(this._pagesButton);
            this.Controls.Add(this._pageButton);
            this.Controls.Add(this._fontButton);
            this.Controls.Add(this._rightLabel);
            this.Controls.Add(this._centerLabel);
            this.Controls.Add(this._lefstectionLabel);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._OKButton);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.helpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.helpProvider.SetHelpString(this, resources.GetString("$this.HelpString"));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "CustomizeHeaderFooter";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.TopMost = true;
            this.Load += new System.EventHandler(this.CustomizeHeaderFooter_Load);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Each token button inserts its HeaderFooter pattern at the target box's caret, then gives
        /// that box the focus back.
        /// </summary>
        private void DateClick(object sender, System.EventArgs e)
        {
            Insert(HeaderFooter.DatePattern);
            _currentSection.Focus();
        }

        private void PagesClick(object sender, System.EventArgs e)
        {
            Insert(HeaderFooter.PagesPattern);
            _currentSection.Focus();
        }

        private void PageClick(object sender, System.EventArgs e)
        {
            Insert(HeaderFooter.PagePattern);
            _currentSection.Focus();
        }

        /// <summary>
        /// The font dialog opens with the target box's font. The box changes only if the user
        /// clicks OK.
        /// </summary>
        private void FontClick(object sender, System.EventArgs e)
        {
            FontDialog dlg = new FontDialog();
            dlg.Font = _currentSection.Font;
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                _currentSection.Font = dlg.Font; 
            }
            _currentSection.Focus();
        }

        private void DocumentClick(object sender, System.EventArgs e)
        {
            Insert(HeaderFooter.DocumentPattern);
            _currentSection.Focus();
        }

        private void FileClick(object sender, System.EventArgs e)
        {
            Insert(HeaderFooter.FileNamePattern);
            _currentSection.Focus();
        }

        private void TimeClick(object sender, System.EventArgs e)
        {
            Insert(HeaderFooter.TimePattern);
            _currentSection.Focus();
        }
        /// <summary>
        /// Assigning SelectedText replaces any selected text, or inserts at the caret when nothing
        /// is selected.
        /// </summary>
        private void Insert(string txt)
        {
            _currentSection.SelectedText = txt;
            _currentSection.Focus();
        }
        /// <summary>
        /// Wired to the Enter event of all three text boxes, so focus moving to a button keeps the
        /// last box as the target.
        /// </summary>
        private void BecomeActive(object sender, System.EventArgs e)
        {
            _currentSection = (TextBox)sender;
        }

        /// <summary>
        /// Runs before the OK DialogResult closes the form. For example, lines "A" and "B" become
        /// "A\nB", which Load splits back into two lines.
        /// </summary>
        private void _OKButton_Click(object sender, System.EventArgs e)
        {
            string newline = "\n";
            _texts[0] = string.Join(newline, _leftText.Lines); 
            _texts[1] = string.Join(newline, _centerText.Lines);
            _texts[2] = string.Join(newline, _rightText.Lines);            
        }

        /// <summary>
        /// A null section clears its box. Focus then goes to the target box, which is the left box
        /// unless one has been entered.
        /// </summary>
        private void CustomizeHeaderFooter_Load(object sender, System.EventArgs e)
        {
            char[] seps = new char[]{'\n'};
            if (_texts[0] != null)
            {
                _leftText.Lines = _texts[0].Split(seps);
            }
            else
            {
                _leftText.Lines = null;
            }
            if (_texts[1] != null)
            {
                _centerText.Lines = _texts[1].Split(seps);
            }
            else
            {
                _centerText.Lines = null;
            }
            if (_texts[2] != null)
            {
                _rightText.Lines = _texts[2].Split(seps);
            }
            else
            {
                _rightText.Lines = null;
            }
            _currentSection.Focus();
        }
        /// <summary>
        /// Setting a section after Load does not update the visible box. Reading after OK returns
        /// the edited text.
        /// </summary>
        public string LeftSection
        {
            set {_texts[0] = value;}
            get {return _texts[0];}                
        }

        public string CenterSection
        {
            set {_texts[1] = value;}
            get {return _texts[1];}                
        }
        public string RightSection
        {
            set {_texts[2] = value;}
            get {return _texts[2];}                
        }
        /// <summary>
        /// Fonts live on the text boxes themselves. A font picked in the dialog therefore stays
        /// even if the dialog is later cancelled.
        /// </summary>
        public Font LeftFont
        {
            set {_leftText.Font = value;}
            get {return _leftText.Font;}                
        }
        public Font CenterFont
        {
            set {_centerText.Font = value;}
            get {return _centerText.Font;}                
        }
        public Font RightFont
        {
            set {_rightText.Font = value;}
            get {return _rightText.Font;}                
        }
    }
}
