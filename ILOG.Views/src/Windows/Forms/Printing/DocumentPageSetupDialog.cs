/*
 * Provides a modal page setup form that edits the paper, orientation, margins, page order, header
 * and footer of an ExtendedPrintDocument. Setting Document, or the form's Load event, runs
 * DocumentChanged and then Initialize, which clones the document's page settings, header and
 * footer into local fields and fills the controls through UpdateFields. While the dialog is open,
 * control handlers write only into those local copies, and the _updatingFields and
 * _areCombosInitialized flags keep programmatic refills from overwriting them. The OK button's
 * Click runs SetUpDocument, which clones the local state back into the document; Cancel closes
 * without touching it. Margins are shown in millimetres or inches, depending on the current
 * region, and stored in hundredths of an inch.
 */
namespace ILOG.Views.Windows.Forms.Printing
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Globalization;
    using System.Text;
    using System.Windows.Forms;

    using ILOG.Views.Internal;
    using ILOG.Views.Internal.Drawing;

    /// <summary>
    /// Page setup management for DocumentPrintPreview.
    /// </summary>
    [ToolboxItem(typeof(WinToolboxItem))]
    [Designer("ILOG.Views.Windows.Forms.Design.DialogDesigner", typeof(System.ComponentModel.Design.IDesigner))]
    [DesignTimeVisible(true)]
    public class DocumentPageSetupDialog : Form
    {
        /// <summary>
        /// Text shown for "no header" or "no footer", read once when the type is first used.
        /// </summary>
        private static readonly string NONE = ViewsResourceManager.GetString("Printing.none");

        #region Fields

        // true once the paper combos are filled, so that their selection changes
        // are forwarded to the local page settings
        private bool _areCombosInitialized = false;

        /// <summary>
        /// Holds the two page-order pictures, at index 0 for down-then-over and index 1 for
        /// over-then-down; it is created inside the components container, so Dispose releases it.
        /// </summary>
        private ImageList _pageOrderImageList;
        private System.ComponentModel.IContainer components;
        private GroupBox _paperGroupBox;
        private Label _sizeLabel;
        private Label _sourceLlabel;
        private GroupBox _orientationGroupBox;
        private RadioButton _portraitRadioButton;
        private RadioButton _landscapeRadioButton;
        private GroupBox _marginGroupBox;
        private ComboBox _sourceComboBox;
        private ComboBox _sizeComboBox;
        private TextBox _leftMarginTextBox;
        private TextBox _rightMarginTextBox;
        private TextBox _topMarginTextBox;
        private TextBox _bottomMarginTextBox;
        private GroupBox _pageOrderGroupBox;
        private PictureBox _pageOrderPictureBox;
        private RadioButton _pageOrderOverRadioButton;
        private RadioButton _pageOrderDownRadioButton;
        private GroupBox _headerGroupBox;
        private Button _headerCustomButton;
        private ComboBox _headerComboBox;
        private Panel _headerPanel;
        private GroupBox _footerGroupBox;
        private Panel _footerPanel;
        private Button _footerCustomButton;
        private ComboBox _footerComboBox;
        private Label _bottomLabel;
        private Label _rightLabel;
        private Label _topLabel;
        private Label _leftLabel;

        /// <summary>
        /// Backs CanSpecifyPageOrder and is read only by UpdatePageSettingsField, which shows or
        /// hides the whole page-order group from it.
        /// </summary>
        private bool _isPageOrderVisible = true;

        //document used to compute and retreive settings
        private ExtendedPrintDocument _document = null;

        /// <summary>
        /// Working copies that the handlers edit while the dialog is open; only SetUpDocument
        /// writes them to the document, so they must stay in step with what the controls show.
        /// </summary>
        private Header _localHeader = null;
        private Footer _localFooter = null;
        /// <summary>
        /// True means over-then-down; it is read back from the Over radio button whenever either
        /// page-order button changes.
        /// </summary>
        private bool _localIsOverThenDownOrder = false;
        /// <summary>
        /// Cloned from Document.DefaultPageSettings by Initialize; its margins are in hundredths of
        /// an inch, whatever unit the text boxes display.
        /// </summary>
        private System.Drawing.Printing.PageSettings _localPageSettings = null;

        /// <summary>
        /// Becomes true only after Initialize returns without throwing; DocumentChanged reads it to
        /// skip a second initialisation on Load.
        /// </summary>
        private bool _isInitialized = false;
        /// <summary>
        /// True only for the span of UpdateFields, during which the header and footer combo
        /// handlers ignore selection changes.
        /// </summary>
        private bool _updatingFields = false;

        private HelpProvider helpProvider;

        /// <summary>
        /// Rebuilt by InitHeaderCombo and InitFooterCombo on every refresh, and read by index in
        /// UpdateWithLocalSettings, so the list and the combo items must keep the same order and
        /// count.
        /// </summary>
        private readonly ArrayList _defaultHeaders = new ArrayList();
        private readonly ArrayList _defaultFooters = new ArrayList();

        private System.Windows.Forms.Button _CancelButton;
        /// <summary>
        /// Protected, unlike the other controls, so derived dialogs can reach the tab control.
        /// </summary>
        protected System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage pageTab;
        private System.Windows.Forms.TabPage headerFooterTab;

        #endregion

        private System.Windows.Forms.Button _OKButton;

        /// <summary>
        /// The layout and event wiring come from InitializeComponent, so it must run before the
        /// region-based caption text and the tab styling are applied.
        /// </summary>
        public DocumentPageSetupDialog()
        {
            InitializeComponent();

            // Overrides the name InitializeComponent assigned to the form.
            this.Name = string.Empty;

            // The same IsMetric test is repeated wherever margins are converted, so the caption
            // unit always matches the numbers in the margin boxes.
            RegionInfo region = new RegionInfo(CultureInfo.CurrentCulture.LCID);

            // The caption's "%s" placeholder becomes "mm" or "inches", matching the unit the
            // margin fields use.
            string str = this._marginGroupBox.Text;
            this._marginGroupBox.Text = str.Replace("%s", region.IsMetric ? "mm" : "inches");

            //Make tabcontrol compatible with Win Xp
            DrawUtil.XPLookForTabControl(this.tabControl);
        }

        /// <summary>
        /// Builds the preset headers in the same order as the combo items, so combo index i always
        /// means _defaultHeaders[i]. Document-name, file and author presets appear only when those
        /// values are non-empty, so the list length depends on the document. The first entry is an
        /// empty Header, not null, so choosing it leaves _localHeader non-null.
        /// </summary>
        private void InitHeaderCombo(ExtendedPrintDocument document)
        {
            // Uses the shared field directly, so the list is emptied and refilled on every call
            // rather than replaced.
            ArrayList l = _defaultHeaders;

            l.Clear();

            // The localised page-number text, reused by several presets below as one of the three
            // sections.
            string pg = ViewsResourceManager.GetString("Printing.pageX");

            // no header
            l.Add(new Header());
            // page
            l.Add(new Header(null, pg, null));
            // page x of y
            l.Add(new Header(null, ViewsResourceManager.GetString("Printing.pageXofY"), null));

            // document
            if (document != null && document.DocumentName != null && document.DocumentName.Length > 0)
            {
                // Each optional group adds three presets. A document with a name but no file or
                // author ends with 3 + 3 + 2 = 8 entries; one with all three gives 3 + 3 + 3 + 2 =
                // 11; one with none gives 5.
                l.Add(new Header(null, HeaderFooter.DocumentPattern, null));
                l.Add(new Header(null, pg, HeaderFooter.DocumentPattern));
                l.Add(new Header(HeaderFooter.DocumentPattern, HeaderFooter.DatePattern, pg));
            }
            // file
            if (document != null && document.File != null && document.File.Length > 0)
            {
                l.Add(new Header(null, HeaderFooter.FileNamePattern, null));
                l.Add(new Header(null, pg, HeaderFooter.FileNamePattern));
                l.Add(new Header(HeaderFooter.FileNamePattern, HeaderFooter.DatePattern, pg));
            }
            // author
            if (document != null && document.Author != null && document.Author.Length > 0)
            {
                // With an author, both presets here mention the author or a prepared-by text.
                // Without one, the else branch adds two page-and-date layouts, so this group
                // always contributes two entries.
                l.Add(new Header(HeaderFooter.AuthorPattern, pg, HeaderFooter.DatePattern));
                l.Add(new Header(null, ViewsResourceManager.GetString("Printing.preparedBy"), pg));
            } else
            {
                l.Add(new Header(null, pg, HeaderFooter.DatePattern));
                l.Add(new Header(null, HeaderFooter.DatePattern, pg));
            }

            //add computed items to headercombobox
            _headerComboBox.Items.Clear();
            // The display text comes from the Document property rather than the parameter; every
            // call in this code passes Document, so the two match.
            foreach(Header h in l)
                _headerComboBox.Items.Add(h == null ? NONE : h.ToString(Document));
        }

        /// <summary>
        /// Footer counterpart of InitHeaderCombo, index-aligned with _footerComboBox. Its first
        /// entry is null and shows as NONE; choosing it sets _localFooter to null.
        /// </summary>
        private void InitFooterCombo(ExtendedPrintDocument document)
        {

            // Same three fixed presets and document-dependent groups as the header list, so for a
            // given document both lists have the same length.
            ArrayList l = _defaultFooters;

            l.Clear();

            string pg = ViewsResourceManager.GetString("Printing.pageX");

            // no footer
            l.Add(null);
            // page
            l.Add(new Footer(null, pg, null));
            // page x of y
            l.Add(new Footer(null, ViewsResourceManager.GetString("Printing.pageXofY"), null));

            // document
            if (document != null && document.DocumentName != null && document.DocumentName.Length > 0)
            {
                l.Add(new Footer(null, HeaderFooter.DocumentPattern, null));
                l.Add(new Footer(null, pg, HeaderFooter.DocumentPattern));
                l.Add(new Footer(HeaderFooter.DocumentPattern, HeaderFooter.DatePattern, pg));
            }
            // file
            if (document != null && document.File != null && document.File.Length > 0)
            {
                l.Add(new Footer(null, HeaderFooter.FileNamePattern, null));
                l.Add(new Footer(null, pg, HeaderFooter.FileNamePattern));
                l.Add(new Footer(HeaderFooter.FileNamePattern, HeaderFooter.DatePattern, pg));
            }
            // author
            if (document != null && document.Author != null && document.Author.Length > 0)
            {
                l.Add(new Footer(HeaderFooter.AuthorPattern, pg, HeaderFooter.DatePattern));
                l.Add(new Footer(null, ViewsResourceManager.GetString("Printing.preparedBy"), pg));
            } else
            {
                l.Add(new Footer(null, pg, HeaderFooter.DatePattern));
                l.Add(new Footer(null, HeaderFooter.DatePattern, pg));
            }

            // Clearing and refilling the items may raise selection events; callers set
            // _updatingFields first so those events do not replace _localFooter.
            _footerComboBox.Items.Clear();
            foreach(Footer f in l)
                _footerComboBox.Items.Add(f == null ? NONE : f.ToString(Document));
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released when disposing is true; the base Form then
            // releases its own controls.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Every layout and text value is read from the form's resource file under keys built from
        /// the control name, so renaming a control here also requires renaming its resource
        /// entries. Handlers are attached here. The header combo is attached to two events. The OK
        /// and Cancel buttons carry DialogResult values, so either one closes the modal form after
        /// its Click handlers run.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DocumentPageSetupDialog));
            this._CancelButton = new System.Windows.Forms.Button();
            this._pageOrderImageList = new System.Windows.Forms.ImageList(this.components);
            this.tabControl = new System.Windows.Forms.TabControl();
            this.pageTab = new System.Windows.Forms.TabPage();
            this._pageOrderGroupBox = new System.Windows.Forms.GroupBox();
            this._pageOrderPictureBox = new System.Windows.Forms.PictureBox();
            this._pageOrderOverRadioButton = new System.Windows.Forms.RadioButton();
            this._pageOrderDownRadioButton = new System.Windows.Forms.RadioButton();
            this._marginGroupBox = new System.Windows.Forms.GroupBox();
            this._bottomLabel = new System.Windows.Forms.Label();
            this._bottomMarginTextBox = new System.Windows.Forms.TextBox();
            this._topMarginTextBox = new System.Windows.Forms.TextBox();
            this._rightMarginTextBox = new System.Windows.Forms.TextBox();
            this._rightLabel = new System.Windows.Forms.Label();
            this._leftMarginTextBox = new System.Windows.Forms.TextBox();
            this._topLabel = new System.Windows.Forms.Label();
            this._leftLabel = new System.Windows.Forms.Label();
            this._orientationGroupBox = new System.Windows.Forms.GroupBox();
            this._landscapeRadioButton = new System.Windows.Forms.RadioButton();
            this._portraitRadioButton = new System.Windows.Forms.RadioButton();
            this._paperGroupBox = new System.Windows.Forms.GroupBox();
            this._sourceComboBox = new System.Windows.Forms.ComboBox();
            this._sourceLlabel = new System.Windows.Forms.Label();
            this._sizeComboBox = new System.Windows.Forms.ComboBox();
            this._sizeLabel = new System.Windows.Forms.Label();
            this.headerFooterTab = new System.Windows.Forms.TabPage();
            this._headerGroupBox = new System.Windows.Forms.GroupBox();
            this._headerCustomButton = new System.Windows.Forms.Button();
            this._headerComboBox = new System.Windows.Forms.ComboBox();
            this._headerPanel = new System.Windows.Forms.Panel();
            this._footerGroupBox = new System.Windows.Forms.GroupBox();
            this._footerPanel = new System.Windows.Forms.Panel();
            this._footerCustomButton = new System.Windows.Forms.Button();
            this._footerComboBox = new System.Windows.Forms.ComboBox();
            this._OKButton = new System.Windows.Forms.Button();
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.tabControl.SuspendLayout();
            this.pageTab.SuspendLayout();
            this._pageOrderGroupBox.SuspendLayout();
            this._marginGroupBox.SuspendLayout();
            this._orientationGroupBox.SuspendLayout();
            this._paperGroupBox.SuspendLayout();
            this.headerFooterTab.SuspendLayout();
            this._headerGroupBox.SuspendLayout();
            this._footerGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _CancelButton
            // 
            this._CancelButton.AccessibleDescription = resources.GetString("_CancelButton.AccessibleDescription");
            this._CancelButton.AccessibleName = resources.GetString("_CancelButton.AccessibleName");
            this._CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_CancelButton.Anchor")));
            this._CancelButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_CancelButton.BackgroundImage")));
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_CancelButton.Dock")));
            this._CancelButton.Enabled = ((bool)(resources.GetObject("_CancelButton.Enabled")));
            this._CancelButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("_CancelButton.FlatStyle")));
            this._CancelButton.Font = ((System.Drawing.Font)(resources.GetObject("_CancelButton.Font")));
            this.helpProvider.SetHelpKeyword(this._CancelButton, resources.GetString("_CancelButton.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this._CancelButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_CancelButton.HelpNavigator"))));
            this.helpProvider.SetHelpString(this._CancelButton, resources.GetString("_CancelButton.HelpString"));
            this._CancelButton.Image = ((System.Drawing.Image)(resources.GetObject("_CancelButton.Image")));
            this._CancelButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_CancelButton.ImageAlign")));
            this._CancelButton.ImageIndex = ((int)(resources.GetObject("_CancelButton.ImageIndex")));
            this._CancelButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_CancelButton.ImeMode")));
            this._CancelButton.Location = ((System.Drawing.Point)(resources.GetObject("_CancelButton.Location")));
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_CancelButton.RightToLeft")));
            this.helpProvider.SetShowHelp(this._CancelButton, ((bool)(resources.GetObject("_CancelButton.ShowHelp"))));
            this._CancelButton.Size = ((System.Drawing.Size)(resources.GetObject("_CancelButton.Size")));
            this._CancelButton.TabIndex = ((int)(resources.GetObject("_CancelButton.TabIndex")));
            this._CancelButton.Text = resources.GetString("_CancelButton.Text");
            this._CancelButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_CancelButton.TextAlign")));
            this._CancelButton.Visible = ((bool)(resources.GetObject("_CancelButton.Visible")));
            // 
            // _pageOrderImageList
            // 
            this._pageOrderImageList.ImageSize = ((System.Drawing.Size)(resources.GetObject("_pageOrderImageList.ImageSize")));
            this._pageOrderImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_pageOrderImageList.ImageStream")));
            this._pageOrderImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // tabControl
            // 
            this.tabControl.AccessibleDescription = resources.GetString("tabControl.AccessibleDescription");
            this.tabControl.AccessibleName = resources.GetString("tabControl.AccessibleName");
            this.tabControl.Alignment = ((System.Windows.Forms.TabAlignment)(resources.GetObject("tabControl.Alignment")));
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabControl.Anchor")));
            this.tabControl.Appearance = ((System.Windows.Forms.TabAppearance)(resources.GetObject("tabControl.Appearance")));
            this.tabControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabControl.BackgroundImage")));
            this.tabControl.Controls.Add(this.pageTab);
            this.tabControl.Controls.Add(this.headerFooterTab);
            this.tabControl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tabControl.Dock")));
            this.tabControl.Enabled = ((bool)(resources.GetObject("tabControl.Enabled")));
            this.tabControl.Font = ((System.Drawing.Font)(resources.GetObject("tabControl.Font")));
            this.helpProvider.SetHelpKeyword(this.tabControl, resources.GetString("tabControl.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.tabControl, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("tabControl.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.tabControl, resources.GetString("tabControl.HelpString"));
            this.tabControl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabControl.ImeMode")));
            this.tabControl.ItemSize = ((System.Drawing.Size)(resources.GetObject("tabControl.ItemSize")));
            this.tabControl.Location = ((System.Drawing.Point)(resources.GetObject("tabControl.Location")));
            this.tabControl.Name = "tabControl";
            this.tabControl.Padding = ((System.Drawing.Point)(resources.GetObject("tabControl.Padding")));
            this.tabControl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabControl.RightToLeft")));
            this.tabControl.SelectedIndex = 0;
            this.helpProvider.SetShowHelp(this.tabControl, ((bool)(resources.GetObject("tabControl.ShowHelp"))));
            this.tabControl.ShowToolTips = ((bool)(resources.GetObject("tabControl.ShowToolTips")));
            this.tabControl.Size = ((System.Drawing.Size)(resources.GetObject("tabControl.Size")));
            this.tabControl.TabIndex = ((int)(resources.GetObject("tabControl.TabIndex")));
            this.tabControl.Text = resources.GetString("tabControl.Text");
            this.tabControl.Visible = ((bool)(resources.GetObject("tabControl.Visible")));
            // 
            // pageTab
            // 
            this.pageTab.AccessibleDescription = resources.GetString("pageTab.AccessibleDescription");
            this.pageTab.AccessibleName = resources.GetString("pageTab.AccessibleName");
            this.pageTab.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pageTab.Anchor")));
            this.pageTab.AutoScroll = ((bool)(resources.GetObject("pageTab.AutoScroll")));
            this.pageTab.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("pageTab.AutoScrollMargin")));
            this.pageTab.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("pageTab.AutoScrollMinSize")));
            this.pageTab.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pageTab.BackgroundImage")));
            this.pageTab.Controls.Add(this._pageOrderGroupBox);
            this.pageTab.Controls.Add(this._marginGroupBox);
            this.pageTab.Controls.Add(this._orientationGroupBox);
            this.pageTab.Controls.Add(this._paperGroupBox);
            this.pageTab.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pageTab.Dock")));
            this.pageTab.Enabled = ((bool)(resources.GetObject("pageTab.Enabled")));
            this.pageTab.Font = ((System.Drawing.Font)(resources.GetObject("pageTab.Font")));
            this.helpProvider.SetHelpKeyword(this.pageTab, resources.GetString("pageTab.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.pageTab, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("pageTab.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.pageTab, resources.GetString("pageTab.HelpString"));
            this.pageTab.ImageIndex = ((int)(resources.GetObject("pageTab.ImageIndex")));
            this.pageTab.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pageTab.ImeMode")));
            this.pageTab.Location = ((System.Drawing.Point)(resources.GetObject("pageTab.Location")));
            this.pageTab.Name = "pageTab";
            this.pageTab.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pageTab.RightToLeft")));
            this.helpProvider.SetShowHelp(this.pageTab, ((bool)(resources.GetObject("pageTab.ShowHelp"))));
            this.pageTab.Size = ((System.Drawing.Size)(resources.GetObject("pageTab.Size")));
            this.pageTab.TabIndex = ((int)(resources.GetObject("pageTab.TabIndex")));
            this.pageTab.Text = resources.GetString("pageTab.Text");
            this.pageTab.ToolTipText = resources.GetString("pageTab.ToolTipText");
            this.pageTab.Visible = ((bool)(resources.GetObject("pageTab.Visible")));
            // 
            // _pageOrderGroupBox
            // 
            this._pageOrderGroupBox.AccessibleDescription = resources.GetString("_pageOrderGroupBox.AccessibleDescription");
            this._pageOrderGroupBox.AccessibleName = resources.GetString("_pageOrderGroupBox.AccessibleName");
            this._pageOrderGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_pageOrderGroupBox.Anchor")));
            this._pageOrderGroupBox.BackColor = System.Drawing.Color.Transparent;
            this._pageOrderGroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_pageOrderGroupBox.BackgroundImage")));
            this._pageOrderGroupBox.Controls.Add(this._pageOrderPictureBox);
            this._pageOrderGroupBox.Controls.Add(this._pageOrderOverRadioButton);
            this._pageOrderGroupBox.Controls.Add(this._pageOrderDownRadioButton);
            this._pageOrderGroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_pageOrderGroupBox.Dock")));
            this._pageOrderGroupBox.Enabled = ((bool)(resources.GetObject("_pageOrderGroupBox.Enabled")));
            this._pageOrderGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("_pageOrderGroupBox.Font")));
            this.helpProvider.SetHelpKeyword(this._pageOrderGroupBox, resources.GetString("_pageOrderGroupBox.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this._pageOrderGroupBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_pageOrderGroupBox.HelpNavigator"))));
            this.helpProvider.SetHelpString(this._pageOrderGroupBox, resources.GetString("_pageOrderGroupBox.HelpString"));
            this._pageOrderGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_pageOrderGroupBox.ImeMode")));
            this._pageOrderGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("_pageOrderGroupBox.Location")));
            this._pageOrderGroupBox.Name = "_pageOrderGroupBox";
            this._pageOrderGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_pageOrderGroupBox.RightToLeft")));
            this.helpProvider.SetShowHelp(this._pageOrderGroupBox, ((bool)(resources.GetObject("_pageOrderGroupBox.ShowHelp"))));
            this._pageOrderGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("_pageOrderGroupBox.Size")));
            this._pageOrderGroupBox.TabIndex = ((int)(resources.GetObject("_pageOrderGroupBox.TabIndex")));
            this._pageOrderGroupBox.TabStop = false;
            this._pageOrderGroupBox.Text = resources.GetString("_pageOrderGroupBox.Text");
            this._pageOrderGroupBox.Visible = ((bool)(resources.GetObject("_pageOrderGroupBox.Visible")));
            // 
            // _pageOrderPictureBox
            // 
            this._pageOrderPictureBox.AccessibleDescription = resources.GetString("_pageOrderPictureBox.AccessibleDescription");
            this._pageOrderPictureBox.AccessibleName = resources.GetString("_pageOrderPictureBox.AccessibleName");
            this._pageOrderPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_pageOrderPictureBox.Anchor")));
            this._pageOrderPictureBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_pageOrderPictureBox.BackgroundImage")));
            this._pageOrderPictureBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_pageOrderPictureBox.Dock")));
            this._pageOrderPictureBox.Enabled = ((bool)(resources.GetObject("_pageOrderPictureBox.Enabled")));
            this._pageOrderPictureBox.Font = ((System.Drawing.Font)(resources.GetObject("_pageOrderPictureBox.Font")));
            this.helpProvider.SetHelpKeyword(this._pageOrderPictureBox, resources.GetString("_pageOrderPictureBox.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this._pageOrderPictureBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_pageOrderPictureBox.HelpNavigator"))));
            this.helpProvider.SetHelpString(this._pageOrderPictureBox, resources.GetString("_pageOrderPictureBox.HelpString"));
            this._pageOrderPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("_pageOrderPictureBox.Image")));
            this._pageOrderPictureBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_pageOrderPictureBox.ImeMode")));
            this._pageOrderPictureBox.Location = ((System.Drawing.Point)(resources.GetObject("_pageOrderPictureBox.Location")));
            this._pageOrderPictureBox.Name = "_pageOrderPictureBox";
            this._pageOrderPictureBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_pageOrderPictureBox.RightToLeft")));
            this.helpProvider.SetShowHelp(this._pageOrderPictureBox, ((bool)(resources.GetObject("_pageOrderPictureBox.ShowHelp"))));
            this._pageOrderPictureBox.Size = ((System.Drawing.Size)(resources.GetObject("_pageOrderPictureBox.Size")));
            this._pageOrderPictureBox.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("_pageOrderPictureBox.SizeMode")));
            this._pageOrderPictureBox.TabIndex = ((int)(resources.GetObject("_pageOrderPictureBox.TabIndex")));
            this._pageOrderPictureBox.TabStop = false;
            this._pageOrderPictureBox.Text = resources.GetString("_pageOrderPictureBox.Text");
            this._pageOrderPictureBox.Visible = ((bool)(resources.GetObject("_pageOrderPictureBox.Visible")));
            // 
            // _pageOrderOverRadioButton
            // 
            this._pageOrderOverRadioButton.AccessibleDescription = resources.GetString("_pageOrderOverRadioButton.AccessibleDescription");
            this._pageOrderOverRadioButton.AccessibleName = resources.GetString("_pageOrderOverRadioButton.AccessibleName");
            this._pageOrderOverRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_pageOrderOverRadioButton.Anchor")));
            this._pageOrderOverRadioButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("_pageOrderOverRadioButton.Appearance")));
            this._pageOrderOverRadioButton.BackColor = System.Drawing.Color.Transparent;
            this._pageOrderOverRadioButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_pageOrderOverRadioButton.BackgroundImage")));
            this._pageOrderOverRadioButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_pageOrderOverRadioButton.CheckAlign")));
            this._pageOrderOverRadioButton.Checked = true;
            this._pageOrderOverRadioButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_pageOrderOverRadioButton.Dock")));
            this._pageOrderOverRadioButton.Enabled = ((bool)(resources.GetObject("_pageOrderOverRadioButton.Enabled")));
            this._pageOrderOverRadioButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("_pageOrderOverRadioButton.FlatStyle")));
            this._pageOrderOverRadioButton.Font = ((System.Drawing.Font)(resources.GetObject("_pageOrderOverRadioButton.Font")));
            this.helpProvider.SetHelpKeyword(this._pageOrderOverRadioButton, resources.GetString("_pageOrderOverRadioButton.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this._pageOrderOverRadioButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_pageOrderOverRadioButton.HelpNavigator"))));
            this.helpProvider.SetHelpString(this._pageOrderOverRadioButton, resources.GetString("_pageOrderOverRadioButton.HelpString"));
            this._pageOrderOverRadioButton.Image = ((System.Drawing.Image)(resources.GetObject("_pageOrderOverRadioButton.Image")));
            this._pageOrderOverRadioButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_pageOrderOverRadioButton.ImageAlign")));
            this._pageOrderOverRadioButton.ImageIndex = ((int)(resources.GetObject("_pageOrderOverRadioButton.ImageIndex")));
            this._pageOrderOverRadioButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_pageOrderOverRadioButton.ImeMode")));
            this._pageOrderOverRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("_pageOrderOverRadioButton.Location")));
            this._pageOrderOverRadioButton.Name = "_pageOrderOverRadioButton";
            this._pageOrderOverRadioButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_pageOrderOverRadioButton.RightToLeft")));
            this.helpProvider.SetShowHelp(this._pageOrderOverRadioButton, ((bool)(resources.GetObject("_pageOrderOverRadioButton.ShowHelp"))));
            this._pageOrderOverRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("_pageOrderOverRadioButton.Size")));
            this._pageOrderOverRadioButton.TabIndex = ((int)(resources.GetObject("_pageOrderOverRadioButton.TabIndex")));
            this._pageOrderOverRadioButton.TabStop = true;
            this._pageOrderOverRadioButton.Text = resources.GetString("_pageOrderOverRadioButton.Text");
            this._pageOrderOverRadioButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_pageOrderOverRadioButton.TextAlign")));
            this._pageOrderOverRadioButton.Visible = ((bool)(resources.GetObject("_pageOrderOverRadioButton.Visible")));
            this._pageOrderOverRadioButton.CheckedChanged += new System.EventHandler(this.PageOrderRadioButton_CheckedChanged);
            // 
            // _pageOrderDownRadioButton
            // 
            this._pageOrderDownRadioButton.AccessibleDescription = resources.GetString("_pageOrderDownRadioButton.AccessibleDescription");
            this._pageOrderDownRadioButton.AccessibleName = resources.GetString("_pageOrderDownRadioButton.AccessibleName");
            this._pageOrderDownRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_pageOrderDownRadioButton.Anchor")));
            this._pageOrderDownRadioButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("_pageOrderDownRadioButton.Appearance")));
            this._pageOrderDownRadioButton.BackColor = System.Drawing.Color.Transparent;
            this._pageOrderDownRadioButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_pageOrderDownRadioButton.BackgroundImage")));
            this._pageOrderDownRadioButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_pageOrderDownRadioButton.CheckAlign")));
            this._pageOrderDownRadioButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_pageOrderDownRadioButton.Dock")));
            this._pageOrderDownRadioButton.Enabled = ((bool)(resources.GetObject("_pageOrderDownRadioButton.Enabled")));
            this._pageOrderDownRadioButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("_pageOrderDownRadioButton.FlatStyle")));
            this._pageOrderDownRadioButton.Font = ((System.Drawing.Font)(resources.GetObject("_pageOrderDownRadioButton.Font")));
            this.helpProvider.SetHelpKeyword(this._pageOrderDownRadioButton, resources.GetString("_pageOrderDownRadioButton.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this._pageOrderDownRadioButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_pageOrderDownRadioButton.HelpNavigator"))));
            this.helpProvider.SetHelpString(this._pageOrderDownRadioButton, resources.GetString("_pageOrderDownRadioButton.HelpString"));
            this._pageOrderDownRadioButton.Image = ((System.Drawing.Image)(resources.GetObject("_pageOrderDownRadioButton.Image")));
            this._pageOrderDownRadioButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_pageOrderDownRadioButton.ImageAlign")));
            this._pageOrderDownRadioButton.ImageIndex = ((int)(resources.GetObject("_pageOrderDownRadioButton.ImageIndex")));
            this._pageOrderDownRadioButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_pageOrderDownRadioButton.ImeMode")));
            this._pageOrderDownRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("_pageOrderDownRadioButton.Location")));
            this._pageOrderDownRadioButton.Name = "_pageOrderDownRadioButton";
            this._pageOrderDownRadioButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_pageOrderDownRadioButton.RightToLeft")));
            this.helpProvider.SetShowHelp(this._pageOrderDownRadioButton, ((bool)(resources.GetObject("_pageOrderDownRadioButton.ShowHelp"))));
            this._pageOrderDownRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("_pageOrderDownRadioButton.Size")));
            this._pageOrderDownRadioButton.TabIndex = ((int)(resources.GetObject("_pageOrderDownRadioButton.TabIndex")));
            this._pageOrderDownRadioButton.Text = resources.GetString("_pageOrderDownRadioButton.Text");
            this._pageOrderDownRadioButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_pageOrderDownRadioButton.TextAlign")));
            this._pageOrderDownRadioButton.Visible = ((bool)(resources.GetObject("_pageOrderDownRadioButton.Visible")));
            this._pageOrderDownRadioButton.CheckedChanged += new System.EventHandler(this.PageOrderRadioButton_CheckedChanged);
            // 
            // _marginGroupBox
            // 
            this._marginGroupBox.AccessibleDescription = resources.GetString("_marginGroupBox.AccessibleDescription");
            this._marginGroupBox.AccessibleName = resources.GetString("_marginGroupBox.AccessibleName");
            this._marginGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_marginGroupBox.Anchor")));
            this._marginGroupBox.BackColor = System.Drawing.Color.Transparent;
            this._marginGroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_marginGroupBox.BackgroundImage")));
            this._marginGroupBox.Controls.Add(this._bottomLabel);
            this._marginGroupBox.Controls.Add(this._bottomMarginTextBox);
            this._marginGroupBox.Controls.Add(this._topMarginTextBox);
            this._marginGroupBox.Controls.Add(this._rightMarginTextBox);
            this._marginGroupBox.Controls.Add(this._rightLabel);
            this._marginGroupBox.Controls.Add(this._leftMarginTextBox);
            this._marginGroupBox.Controls.Add(this._topLabel);
            this._marginGroupBox.Controls.Add(this._leftLabel);
            this._marginGroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_marginGroupBox.Dock")));
            this._marginGroupBox.Enabled = ((bool)(resources.GetObject("_marginGroupBox.Enabled")));
            this._marginGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("_marginGroupBox.Font")));
            this.helpProvider.SetHelpKeyword(this._marginGroupBox, resources.GetString("_marginGroupBox.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this._marginGroupBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_marginGroupBox.HelpNavigator"))));
            this.helpProvider.SetHelpString(this._marginGroupBox, resources.GetString("_marginGroupBox.HelpString"));
            this._marginGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_marginGroupBox.ImeMode")));
            this._marginGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("_marginGroupBox.Location")));
            this._marginGroupBox.Name = "_marginGroupBox";
            this._marginGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_marginGroupBox.RightToLeft")));
            this.helpProvider.SetShowHelp(this._marginGroupBox, ((bool)(resources.GetObject("_marginGroupBox.ShowHelp"))));
            this._marginGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("_marginGroupBox.Size")));
            this._marginGroupBox.TabIndex = ((int)(resources.GetObject("_marginGroupBox.TabIndex")));
            this._marginGroupBox.TabStop = false;
            this._marginGroupBox.Text = resources.GetString("_marginGroupBox.Text");
            this._marginGroupBox.Visible = ((bool)(resources.GetObject("_marginGroupBox.Visible")));
            // 
            // _bottomLabel
            // 
            this._bottomLabel.AccessibleDescription = resources.GetString("_bottomLabel.AccessibleDescription");
            this._bottomLabel.AccessibleName = resources.GetString("_bottomLabel.AccessibleName");
            this._bottomLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_bottomLabel.Anchor")));
            this._bottomLabel.AutoSize = ((bool)(resources.GetObject("_bottomLabel.AutoSize")));
            this._bottomLabel.BackColor = System.Drawing.Color.Transparent;
            this._bottomLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_bottomLabel.Dock")));
            this._bottomLabel.Enabled = ((bool)(resources.GetObject("_bottomLabel.Enabled")));
            this._bottomLabel.Font = ((System.Drawing.Font)(resources.GetObject("_bottomLabel.Font")));
            this.helpProvider.SetHelpKeyword(this._bottomLabel, resources.GetString("_bottomLabel.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this._bottomLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_bottomLabel.HelpNavigator"))));
            this.helpProvider.SetHelpString(this._bottomLabel, resources.GetString("_bottomLabel.HelpString"));
            this._bottomLabel.Image = ((System.Drawing.Image)(resources.GetObject("_bottomLabel.Image")));
            this._bottomLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_bottomLabel.ImageAlign")));
            this._bottomLabel.ImageIndex = ((int)(resources.GetObject("_bottomLabel.ImageIndex")));
            this._bottomLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_bottomLabel.ImeMode")));
            this._bottomLabel.Location = ((System.Drawing.Point)(resources.GetObject("_bottomLabel.Location")));
            this._bottomLabel.Name = "_bottomLabel";
            this._bottomLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_bottomLabel.RightToLeft")));
            this.helpProvider.SetShowHelp(this._bottomLabel, ((bool)(resources.GetObject("_bottomLabel.ShowHelp"))));
            this._bottomLabel.Size = ((System.Drawing.Size)(resources.GetObject("_bottomLabel.Size")));
            this._bottomLabel.TabIndex = ((int)(resources.GetObject("_bottomLabel.TabIndex")));
            this._bottomLabel.Text = resources.GetString("_bottomLabel.Text");
            this._bottomLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_bottomLabel.TextAlign")));
            this._bottomLabel.Visible = ((bool)(resources.GetObject("_bottomLabel.Visible")));
            // 
            // _bottomMarginTextBox
            // 
            this._bottomMarginTextBox.AccessibleDescription = resources.GetString("_bottomMarginTextBox.AccessibleDescription");
            this._bottomMarginTextBox.AccessibleName = resources.GetString("_bottomMarginTextBox.AccessibleName");
            this._bottomMarginTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_bottomMarginTextBox.Anchor")));
            this._bottomMarginTextBox.AutoSize = ((bool)(resources.GetObject("_bottomMarginTextBox.AutoSize")));
            this._bottomMarginTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_bottomMarginTextBox.BackgroundImage")));
            this._bottomMarginTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_bottomMarginTextBox.Dock")));
            this._bottomMarginTextBox.Enabled = ((bool)(resources.GetObject("_bottomMarginTextBox.Enabled")));
            this._bottomMarginTextBox.Font = ((System.Drawing.Font)(resources.GetObject("_bottomMarginTextBox.Font")));
            this.helpProvider.SetHelpKeyword(this._bottomMarginTextBox, resources.GetString("_bottomMarginTextBox.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this._bottomMarginTextBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_bottomMarginTextBox.HelpNavigator"))));
            this.helpProvider.SetHelpString(this._bottomMarginTextBox, resources.GetString("_bottomMarginTextBox.HelpString"));
            this._bottomMarginTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_bottomMarginTextBox.ImeMode")));
            this._bottomMarginTextBox.Location = ((System.Drawing.Point)(resources.GetObject("_bottomMarginTextBox.Location")));
            this._bottomMarginTextBox.MaxLength = ((int)(resources.GetObject("_bottomMarginTextBox.MaxLength")));
            this._bottomMarginTextBox.Multiline = ((bool)(resources.GetObject("_bottomMarginTextBox.Multiline")));
            this._bottomMarginTextBox.Name = "_bottomMarginTextBox";
            this._bottomMarginTextBox.PasswordChar = ((char)(resources.GetObject("_bottomMarginTextBox.PasswordChar")));
            this._bottomMarginTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_bottomMarginTextBox.RightToLeft")));
            this._bottomMarginTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("_bottomMarginTextBox.ScrollBars")));
            this.helpProvider.SetShowHelp(this._bottomMarginTextBox, ((bool)(resources.GetObject("_bottomMarginTextBox.ShowHelp"))));
            this._bottomMarginTextBox.Size = ((System.Drawing.Size)(resources.GetObject("_bottomMarginTextBox.Size")));
            this._bottomMarginTextBox.TabIndex = ((int)(resources.GetObject("_bottomMarginTextBox.TabIndex")));
            this._bottomMarginTextBox.Text = resources.GetString("_bottomMarginTextBox.Text");
            this._bottomMarginTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("_bottomMarginTextBox.TextAlign")));
            this._bottomMarginTextBox.Visible = ((bool)(resources.GetObject("_bottomMarginTextBox.Visible")));
            this._bottomMarginTextBox.WordWrap = ((bool)(resources.GetObject("_bottomMarginTextBox.WordWrap")));
            this._bottomMarginTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MarginsTextBox_OnKeyPress);
            this._bottomMarginTextBox.Validated += new System.EventHandler(this.BottomMarginTextBox_Validated);
            // 
            // _topMarginTextBox
            // 
            this._topMarginTextBox.AccessibleDescription = resources.GetString("_topMarginTextBox.AccessibleDescription");
            this._topMarginTextBox.AccessibleName = resources.GetString("_topMarginTextBox.AccessibleName");
            this._topMarginTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_topMarginTextBox.Anchor")));
            this._topMarginTextBox.AutoSize = ((bool)(resources.GetObject("_topMarginTextBox.AutoSize")));
            this._topMarginTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_topMarginTextBox.BackgroundImage")));
            this._topMarginTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_topMarginTextBox.Dock")));
            this._topMarginTextBox.Enabled = ((bool)(resources.GetObject("_topMarginTextBox.Enabled")));
            this._topMarginTextBox.Font = ((System.Drawing.Font)(resources.GetObject("_topMarginTextBox.Font")));
            this.helpProvider.SetHelpKeyword(this._topMarginTextBox, resources.GetString("_topMarginTextBox.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this._topMarginTextBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_topMarginTextBox.HelpNavigator"))));
            this.helpProvider.SetHelpString(this._topMarginTextBox, resources.GetString("_topMarginTextBox.HelpString"));
            this._topMarginTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_topMarginTextBox.ImeMode")));
            this._topMarginTextBox.Location = ((System.Drawing.Point)(resources.GetObject("_topMarginTextBox.Location")));
            this._topMarginTextBox.MaxLength = ((int)(resources.GetObject("_topMarginTextBox.MaxLength")));
            this._topMarginTextBox.Multiline = ((bool)(resources.GetObject("_topMarginTextBox.Multiline")));
            this._topMarginTextBox.Name = "_topMarginTextBox";
            this._topMarginTextBox.PasswordChar = ((char)(resources.GetObject("_topMarginTextBox.PasswordChar")));
            this._topMarginTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_topMarginTextBox.RightToLeft")));
            this._topMarginTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("_topMarginTextBox.ScrollBars")));
            this.helpProvider.SetShowHelp(this._topMarginTextBox, ((bool)(resources.GetObject("_topMarginTextBox.ShowHelp"))));
            this._topMarginTextBox.Size = ((System.Drawing.Size)(resources.GetObject("_topMarginTextBox.Size")));
            this._topMarginTextBox.TabIndex = ((int)(resources.GetObject("_topMarginTextBox.TabIndex")));
            this._topMarginTextBox.Text = resources.GetString("_topMarginTextBox.Text");
            this._topMarginTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("_topMarginTextBox.TextAlign")));
            this._topMarginTextBox.Visible = ((bool)(resources.GetObject("_topMarginTextBox.Visible")));
            this._topMarginTextBox.WordWrap = ((bool)(resources.GetObject("_topMarginTextBox.WordWrap")));
            this._topMarginTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MarginsTextBox_OnKeyPress);
            this._topMarginTextBox.Validated += new System.EventHandler(this.TopMarginTextBox_Validated);
            // 
            // _rightMarginTextBox
            // 
            this._rightMarginTextBox.AccessibleDescription = resources.GetString("_rightMarginTextBox.AccessibleDescription");
            this._rightMarginTextBox.AccessibleName = resources.GetString("_rightMarginTextBox.AccessibleName");
            this._rightMarginTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_rightMarginTextBox.Anchor")));
            this._rightMarginTextBox.AutoSize = ((bool)(resources.GetObject("_rightMarginTextBox.AutoSize")));
            this._rightMarginTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_rightMarginTextBox.BackgroundImage")));
            this._rightMarginTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_rightMarginTextBox.Dock")));
            this._rightMarginTextBox.Enabled = ((bool)(resources.GetObject("_rightMarginTextBox.Enabled")));
            this._rightMarginTextBox.Font = ((System.Drawing.Font)(resources.GetObject("_rightMarginTextBox.Font")));
            this.helpProvider.SetHelpKeyword(this._rightMarginTextBox, resources.GetString("_rightMarginTextBox.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this._rightMarginTextBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_rightMarginTextBox.HelpNavigator"))));
            this.helpProvider.SetHelpString(this._rightMarginTextBox, resources.GetString("_rightMarginTextBox.HelpString"));
            this._rightMarginTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_rightMarginTextBox.ImeMode")));
            this._rightMarginTextBox.Location = ((System.Drawing.Point)(resources.GetObject("_rightMarginTextBox.Location")));
            this._rightMarginTextBox.MaxLength = ((int)(resources.GetObject("_rightMarginTextBox.MaxLength")));
            this._rightMarginTextBox.Multiline = ((bool)(resources.GetObject("_rightMarginTextBox.Multiline")));
            this._rightMarginTextBox.Name = "_rightMarginTextBox";
            this._rightMarginTextBox.PasswordChar = ((char)(resources.GetObject("_rightMarginTextBox.PasswordChar")));
            this._rightMarginTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_rightMarginTextBox.RightToLeft")));
            this._rightMarginTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("_rightMarginTextBox.ScrollBars")));
            this.helpProvider.SetShowHelp(this._rightMarginTextBox, ((bool)(resources.GetObject("_rightMarginTextBox.ShowHelp"))));
            this._rightMarginTextBox.Size = ((System.Drawing.Size)(resources.GetObject("_rightMarginTextBox.Size")));
            this._rightMarginTextBox.TabIndex = ((int)(resources.GetObject("_rightMarginTextBox.TabIndex")));
            this._rightMarginTextBox.Text = resources.GetString("_rightMarginTextBox.Text");
            this._rightMarginTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("_rightMarginTextBox.TextAlign")));
            this._rightMarginTextBox.Visible = ((bool)(resources.GetObject("_rightMarginTextBox.Visible")));
            this._rightMarginTextBox.WordWrap = ((bool)(resources.GetObject("_rightMarginTextBox.WordWrap")));
            this._rightMarginTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MarginsTextBox_OnKeyPress);
            this._rightMarginTextBox.Validated += new System.EventHandler(this.RightMarginTextBox_Validated);
            // 
            // _rightLabel
            // 
            this._rightLabel.AccessibleDescription = resources.GetString("_rightLabel.AccessibleDescription");
            this._rightLabel.AccessibleName = resources.GetString("_rightLabel.AccessibleName");
            this._rightLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_rightLabel.Anchor")));
            this._rightLabel.AutoSize = ((bool)(resources.GetObject("_rightLabel.AutoSize")));
            this._rightLabel.BackColor = System.Drawing.Color.Transparent;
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
            // _leftMarginTextBox
            // 
            this._leftMarginTextBox.AccessibleDescription = resources.GetString("_leftMarginTextBox.AccessibleDescription");
            this._leftMarginTextBox.AccessibleName = resources.GetString("_leftMarginTextBox.AccessibleName");
            this._leftMarginTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_leftMarginTextBox.Anchor")));
            this._leftMarginTextBox.AutoSize = ((bool)(resources.GetObject("_leftMarginTextBox.AutoSize")));
            this._leftMarginTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_leftMarginTextBox.BackgroundImage")));
            this._leftMarginTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_leftMarginTextBox.Dock")));
            this._leftMarginTextBox.Enabled = ((bool)(resources.GetObject("_leftMarginTextBox.Enabled")));
            this._leftMarginTextBox.Font = ((System.Drawing.Font)(resources.GetObject("_leftMarginTextBox.Font")));
            this.helpProvider.SetHelpKeyword(this._leftMarginTextBox, resources.GetString("_leftMarginTextBox.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this._leftMarginTextBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_leftMarginTextBox.HelpNavigator"))));
            this.helpProvider.SetHelpString(this._leftMarginTextBox, resources.GetString("_leftMarginTextBox.HelpString"));
            this._leftMarginTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_leftMarginTextBox.ImeMode")));
            this._leftMarginTextBox.Location = ((System.Drawing.Point)(resources.GetObject("_leftMarginTextBox.Location")));
            this._leftMarginTextBox.MaxLength = ((int)(resources.GetObject("_leftMarginTextBox.MaxLength")));
            this._leftMarginTextBox.Multiline = ((bool)(resources.GetObject("_leftMarginTextBox.Multiline")));
            this._leftMarginTextBox.Name = "_leftMarginTextBox";
            this._leftMarginTextBox.PasswordChar = ((char)(resources.GetObject("_leftMarginTextBox.PasswordChar")));
            this._leftMarginTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_leftMarginTextBox.RightToLeft")));
            this._leftMarginTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("_leftMarginTextBox.ScrollBars")));
            this.helpProvider.SetShowHelp(this._leftMarginTextBox, ((bool)(resources.GetObject("_leftMarginTextBox.ShowHelp"))));
            this._leftMarginTextBox.Size = ((System.Drawing.Size)(resources.GetObject("_leftMarginTextBox.Size")));
            this._leftMarginTextBox.TabIndex = ((int)(resources.GetObject("_leftMarginTextBox.TabIndex")));
            this._leftMarginTextBox.Text = resources.GetString("_leftMarginTextBox.Text");
            this._leftMarginTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("_leftMarginTextBox.TextAlign")));
            this._leftMarginTextBox.Visible = ((bool)(resources.GetObject("_leftMarginTextBox.Visible")));
            this._leftMarginTextBox.WordWrap = ((bool)(resources.GetObject("_leftMarginTextBox.WordWrap")));
            this._leftMarginTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MarginsTextBox_OnKeyPress);
            this._leftMarginTextBox.Validated += new System.EventHandler(this.LeftMarginTextBox_Validated);
            // 
            // _topLabel
            // 
            this._topLabel.AccessibleDescription = resources.GetString("_topLabel.AccessibleDescription");
            this._topLabel.AccessibleName = resources.GetString("_topLabel.AccessibleName");
            this._topLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_topLabel.Anchor")));
            this._topLabel.AutoSize = ((bool)(resources.GetObject("_topLabel.AutoSize")));
            this._topLabel.BackColor = System.Drawing.Color.Transparent;
            this._topLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_topLabel.Dock")));
            this._topLabel.Enabled = ((bool)(resources.GetObject("_topLabel.Enabled")));
            this._topLabel.Font = ((System.Drawing.Font)(resources.GetObject("_topLabel.Font")));
            this.helpProvider.SetHelpKeyword(this._topLabel, resources.GetString("_topLabel.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this._topLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_topLabel.HelpNavigator"))));
            this.helpProvider.SetHelpString(this._topLabel, resources.GetString("_topLabel.HelpString"));
            this._topLabel.Image = ((System.Drawing.Image)(resources.GetObject("_topLabel.Image")));
            this._topLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_topLabel.ImageAlign")));
            this._topLabel.ImageIndex = ((int)(resources.GetObject("_topLabel.ImageIndex")));
            this._topLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_topLabel.ImeMode")));
            this._topLabel.Location = ((System.Drawing.Point)(resources.GetObject("_topLabel.Location")));
            this._topLabel.Name = "_topLabel";
            this._topLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_topLabel.RightToLeft")));
            this.helpProvider.SetShowHelp(this._topLabel, ((bool)(resources.GetObject("_topLabel.ShowHelp"))));
            this._topLabel.Size = ((System.Drawing.Size)(resources.GetObject("_topLabel.Size")));
            this._topLabel.TabIndex = ((int)(resources.GetObject("_topLabel.TabIndex")));
            this._topLabel.Text = resources.GetString("_topLabel.Text");
            this._topLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_topLabel.TextAlign")));
            this._topLabel.Visible = ((bool)(resources.GetObject("_topLabel.Visible")));
            // 
            // _leftLabel
            // 
            this._leftLabel.AccessibleDescription = resources.GetString("_leftLabel.AccessibleDescription");
            this._leftLabel.AccessibleName = resources.GetString("_leftLabel.AccessibleName");
            this._leftLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_leftLabel.Anchor")));
            this._leftLabel.AutoSize = ((bool)(resources.GetObject("_leftLabel.AutoSize")));
            this._leftLabel.BackColor = System.Drawing.Color.Transparent;
            this._leftLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_leftLabel.Dock")));
            this._leftLabel.Enabled = ((bool)(resources.GetObject("_leftLabel.Enabled")));
            this._leftLabel.Font = ((System.Drawing.Font)(resources.GetObject("_leftLabel.Font")));
            this.helpProvider.SetHelpKeyword(this._leftLabel, resources.GetString("_leftLabel.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this._leftLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_leftLabel.HelpNavigator"))));
            this.helpProvider.SetHelpString(this._leftLabel, resources.GetString("_leftLabel.HelpString"));
            this._leftLabel.Image = ((System.Drawing.Image)(resources.GetObject("_leftLabel.Image")));
            this._leftLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_leftLabel.ImageAlign")));
            this._leftLabel.ImageIndex = ((int)(resources.GetObject("_leftLabel.ImageIndex")));
            this._leftLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_leftLabel.ImeMode")));
            this._leftLabel.Location = ((System.Drawing.Point)(resources.GetObject("_leftLabel.Location")));
            this._leftLabel.Name = "_leftLabel";
            this._leftLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_leftLabel.RightToLeft")));
            this.helpProvider.SetShowHelp(this._leftLabel, ((bool)(resources.GetObject("_leftLabel.ShowHelp"))));
            this._leftLabel.Size = ((System.Drawing.Size)(resources.GetObject("_leftLabel.Size")));
            this._leftLabel.TabIndex = ((int)(resources.GetObject("_leftLabel.TabIndex")));
            this._leftLabel.Text = resources.GetString("_leftLabel.Text");
            this._leftLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_leftLabel.TextAlign")));
            this._leftLabel.Visible = ((bool)(resources.GetObject("_leftLabel.Visible")));
            // 
            // _orientationGroupBox
            // 
            this._orientationGroupBox.AccessibleDescription = resources.GetString("_orientationGroupBox.AccessibleDescription");
            this._orientationGroupBox.AccessibleName = resources.GetString("_orientationGroupBox.AccessibleName");
            this._orientationGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_orientationGroupBox.Anchor")));
            this._orientationGroupBox.BackColor = System.Drawing.Color.Transparent;
            this._orientationGroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_orientationGroupBox.BackgroundImage")));
            this._orientationGroupBox.Controls.Add(this._landscapeRadioButton);
            this._orientationGroupBox.Controls.Add(this._portraitRadioButton);
            this._orientationGroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_orientationGroupBox.Dock")));
            this._orientationGroupBox.Enabled = ((bool)(resources.GetObject("_orientationGroupBox.Enabled")));
            this._orientationGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("_orientationGroupBox.Font")));
            this.helpProvider.SetHelpKeyword(this._orientationGroupBox, resources.GetString("_orientationGroupBox.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this._orientationGroupBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_orientationGroupBox.HelpNavigator"))));
            this.helpProvider.SetHelpString(this._orientationGroupBox, resources.GetString("_orientationGroupBox.HelpString"));
            this._orientationGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_orientationGroupBox.ImeMode")));
            this._orientationGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("_orientationGroupBox.Location")));
            this._orientationGroupBox.Name = "_orientationGroupBox";
            this._orientationGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_orientationGroupBox.RightToLeft")));
            this.helpProvider.SetShowHelp(this._orientationGroupBox, ((bool)(resources.GetObject("_orientationGroupBox.ShowHelp"))));
            this._orientationGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("_orientationGroupBox.Size")));
            this._orientationGroupBox.TabIndex = ((int)(resources.GetObject("_orientationGroupBox.TabIndex")));
            this._orientationGroupBox.TabStop = false;
            this._orientationGroupBox.Text = resources.GetString("_orientationGroupBox.Text");
            this._orientationGroupBox.Visible = ((bool)(resources.GetObject("_orientationGroupBox.Visible")));
            // 
            // _landscapeRadioButton
            // 
            this._landscapeRadioButton.AccessibleDescription = resources.GetString("_landscapeRadioButton.AccessibleDescription");
            this._landscapeRadioButton.AccessibleName = resources.GetString("_landscapeRadioButton.AccessibleName");
            this._landscapeRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_landscapeRadioButton.Anchor")));
            this._landscapeRadioButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("_landscapeRadioButton.Appearance")));
            this._landscapeRadioButton.BackColor = System.Drawing.Color.Transparent;
            this._landscapeRadioButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_landscapeRadioButton.BackgroundImage")));
            this._landscapeRadioButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_landscapeRadioButton.CheckAlign")));
            this._landscapeRadioButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_landscapeRadioButton.Dock")));
            this._landscapeRadioButton.Enabled = ((bool)(resources.GetObject("_landscapeRadioButton.Enabled")));
            this._landscapeRadioButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("_landscapeRadioButton.FlatStyle")));
            this._landscapeRadioButton.Font = ((System.Drawing.Font)(resources.GetObject("_landscapeRadioButton.Font")));
            this.helpProvider.SetHelpKeyword(this._landscapeRadioButton, resources.GetString("_landscapeRadioButton.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this._landscapeRadioButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_landscapeRadioButton.HelpNavigator"))));
            this.helpProvider.SetHelpString(this._landscapeRadioButton, resources.GetString("_landscapeRadioButton.HelpString"));
            this._landscapeRadioButton.Image = ((System.Drawing.Image)(resources.GetObject("_landscapeRadioButton.Image")));
            this._landscapeRadioButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_landscapeRadioButton.ImageAlign")));
            this._landscapeRadioButton.ImageIndex = ((int)(resources.GetObject("_landscapeRadioButton.ImageIndex")));
            this._landscapeRadioButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_landscapeRadioButton.ImeMode")));
            this._landscapeRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("_landscapeRadioButton.Location")));
            this._landscapeRadioButton.Name = "_landscapeRadioButton";
            this._landscapeRadioButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_landscapeRadioButton.RightToLeft")));
            this.helpProvider.SetShowHelp(this._landscapeRadioButton, ((bool)(resources.GetObject("_landscapeRadioButton.ShowHelp"))));
            this._landscapeRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("_landscapeRadioButton.Size")));
            this._landscapeRadioButton.TabIndex = ((int)(resources.GetObject("_landscapeRadioButton.TabIndex")));
            this._landscapeRadioButton.Text = resources.GetString("_landscapeRadioButton.Text");
            this._landscapeRadioButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_landscapeRadioButton.TextAlign")));
            this._landscapeRadioButton.Visible = ((bool)(resources.GetObject("_landscapeRadioButton.Visible")));
            this._landscapeRadioButton.CheckedChanged += new System.EventHandler(this.OrientationRadioButton_CheckedChanged);
            // 
            // _portraitRadioButton
            // 
            this._portraitRadioButton.AccessibleDescription = resources.GetString("_portraitRadioButton.AccessibleDescription");
            this._portraitRadioButton.AccessibleName = resources.GetString("_portraitRadioButton.AccessibleName");
            this._portraitRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_portraitRadioButton.Anchor")));
            this._portraitRadioButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("_portraitRadioButton.Appearance")));
            this._portraitRadioButton.BackColor = System.Drawing.Color.Transparent;
            this._portraitRadioButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_portraitRadioButton.BackgroundImage")));
            this._portraitRadioButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_portraitRadioButton.CheckAlign")));
            this._portraitRadioButton.Checked = true;
            this._portraitRadioButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_portraitRadioButton.Dock")));
            this._portraitRadioButton.Enabled = ((bool)(resources.GetObject("_portraitRadioButton.Enabled")));
            this._portraitRadioButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("_portraitRadioButton.FlatStyle")));
            this._portraitRadioButton.Font = ((System.Drawing.Font)(resources.GetObject("_portraitRadioButton.Font")));
            this.helpProvider.SetHelpKeyword(this._portraitRadioButton, resources.GetString("_portraitRadioButton.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this._portraitRadioButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_portraitRadioButton.HelpNavigator"))));
            this.helpProvider.SetHelpString(this._portraitRadioButton, resources.GetString("_portraitRadioButton.HelpString"));
            this._portraitRadioButton.Image = ((System.Drawing.Image)(resources.GetObject("_portraitRadioButton.Image")));
            this._portraitRadioButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_portraitRadioButton.ImageAlign")));
            this._portraitRadioButton.ImageIndex = ((int)(resources.GetObject("_portraitRadioButton.ImageIndex")));
            this._portraitRadioButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_portraitRadioButton.ImeMode")));
            this._portraitRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("_portraitRadioButton.Location")));
            this._portraitRadioButton.Name = "_portraitRadioButton";
            this._portraitRadioButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_portraitRadioButton.RightToLeft")));
            this.helpProvider.SetShowHelp(this._portraitRadioButton, ((bool)(resources.GetObject("_portraitRadioButton.ShowHelp"))));
            this._portraitRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("_portraitRadioButton.Size")));
            this._portraitRadioButton.TabIndex = ((int)(resources.GetObject("_portraitRadioButton.TabIndex")));
            this._portraitRadioButton.TabStop = true;
            this._portraitRadioButton.Text = resources.GetString("_portraitRadioButton.Text");
            this._portraitRadioButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_portraitRadioButton.TextAlign")));
            this._portraitRadioButton.Visible = ((bool)(resources.GetObject("_portraitRadioButton.Visible")));
            this._portraitRadioButton.CheckedChanged += new System.EventHandler(this.OrientationRadioButton_CheckedChanged);
            // 
            // _paperGroupBox
            // 
            this._paperGroupBox.AccessibleDescription = resources.GetString("_paperGroupBox.AccessibleDescription");
            this._paperGroupBox.AccessibleName = resources.GetString("_paperGroupBox.AccessibleName");
            this._paperGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_paperGroupBox.Anchor")));
            this._paperGroupBox.BackColor = System.Drawing.Color.Transparent;
            this._paperGroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_paperGroupBox.BackgroundImage")));
            this._paperGroupBox.Controls.Add(this._sourceComboBox);
            this._paperGroupBox.Controls.Add(this._sourceLlabel);
            this._paperGroupBox.Controls.Add(this._sizeComboBox);
            this._paperGroupBox.Controls.Add(this._sizeLabel);
            this._paperGroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_paperGroupBox.Dock")));
            this._paperGroupBox.Enabled = ((bool)(resources.GetObject("_paperGroupBox.Enabled")));
            this._paperGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("_paperGroupBox.Font")));
            this.helpProvider.SetHelpKeyword(this._paperGroupBox, resources.GetString("_paperGroupBox.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this._paperGroupBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_paperGroupBox.HelpNavigator"))));
            this.helpProvider.SetHelpString(this._paperGroupBox, resources.GetString("_paperGroupBox.HelpString"));
            this._paperGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_paperGroupBox.ImeMode")));
            this._paperGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("_paperGroupBox.Location")));
            this._paperGroupBox.Name = "_paperGroupBox";
            this._paperGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_paperGroupBox.RightToLeft")));
            this.helpProvider.SetShowHelp(this._paperGroupBox, ((bool)(resources.GetObject("_paperGroupBox.ShowHelp"))));
            this._paperGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("_paperGroupBox.Size")));
            this._paperGroupBox.TabIndex = ((int)(resources.GetObject("_paperGroupBox.TabIndex")));
            this._paperGroupBox.TabStop = false;
            this._paperGroupBox.Text = resources.GetString("_paperGroupBox.Text");
            this._paperGroupBox.Visible = ((bool)(resources.GetObject("_paperGroupBox.Visible")));
            // 
            // _sourceComboBox
            // 
            this._sourceComboBox.AccessibleDescription = resources.GetString("_sourceComboBox.AccessibleDescription");
            this._sourceComboBox.AccessibleName = resources.GetString("_sourceComboBox.AccessibleName");
            this._sourceComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_sourceComboBox.Anchor")));
            this._sourceComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_sourceComboBox.BackgroundImage")));
            this._sourceComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_sourceComboBox.Dock")));
            this._sourceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._sourceComboBox.Enabled = ((bool)(resources.GetObject("_sourceComboBox.Enabled")));
            this._sourceComboBox.Font = ((System.Drawing.Font)(resources.GetObject("_sourceComboBox.Font")));
            this.helpProvider.SetHelpKeyword(this._sourceComboBox, resources.GetString("_sourceComboBox.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this._sourceComboBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_sourceComboBox.HelpNavigator"))));
            this.helpProvider.SetHelpString(this._sourceComboBox, resources.GetString("_sourceComboBox.HelpString"));
            this._sourceComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_sourceComboBox.ImeMode")));
            this._sourceComboBox.IntegralHeight = ((bool)(resources.GetObject("_sourceComboBox.IntegralHeight")));
            this._sourceComboBox.ItemHeight = ((int)(resources.GetObject("_sourceComboBox.ItemHeight")));
            this._sourceComboBox.Location = ((System.Drawing.Point)(resources.GetObject("_sourceComboBox.Location")));
            this._sourceComboBox.MaxDropDownItems = ((int)(resources.GetObject("_sourceComboBox.MaxDropDownItems")));
            this._sourceComboBox.MaxLength = ((int)(resources.GetObject("_sourceComboBox.MaxLength")));
            this._sourceComboBox.Name = "_sourceComboBox";
            this._sourceComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_sourceComboBox.RightToLeft")));
            this.helpProvider.SetShowHelp(this._sourceComboBox, ((bool)(resources.GetObject("_sourceComboBox.ShowHelp"))));
            this._sourceComboBox.Size = ((System.Drawing.Size)(resources.GetObject("_sourceComboBox.Size")));
            this._sourceComboBox.TabIndex = ((int)(resources.GetObject("_sourceComboBox.TabIndex")));
            this._sourceComboBox.Text = resources.GetString("_sourceComboBox.Text");
            this._sourceComboBox.Visible = ((bool)(resources.GetObject("_sourceComboBox.Visible")));
            this._sourceComboBox.SelectedIndexChanged += new System.EventHandler(this.SourceComboBox_SelectedIndexChanged);
            // 
            // _sourceLlabel
            // 
            this._sourceLlabel.AccessibleDescription = resources.GetString("_sourceLlabel.AccessibleDescription");
            this._sourceLlabel.AccessibleName = resources.GetString("_sourceLlabel.AccessibleName");
            this._sourceLlabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_sourceLlabel.Anchor")));
            this._sourceLlabel.AutoSize = ((bool)(resources.GetObject("_sourceLlabel.AutoSize")));
            this._sourceLlabel.BackColor = System.Drawing.Color.Transparent;
            this._sourceLlabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_sourceLlabel.Dock")));
            this._sourceLlabel.Enabled = ((bool)(resources.GetObject("_sourceLlabel.Enabled")));
            this._sourceLlabel.Font = ((System.Drawing.Font)(resources.GetObject("_sourceLlabel.Font")));
            this.helpProvider.SetHelpKeyword(this._sourceLlabel, resources.GetString("_sourceLlabel.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this._sourceLlabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_sourceLlabel.HelpNavigator"))));
            this.helpProvider.SetHelpString(this._sourceLlabel, resources.GetString("_sourceLlabel.HelpString"));
            this._sourceLlabel.Image = ((System.Drawing.Image)(resources.GetObject("_sourceLlabel.Image")));
            this._sourceLlabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_sourceLlabel.ImageAlign")));
            this._sourceLlabel.ImageIndex = ((int)(resources.GetObject("_sourceLlabel.ImageIndex")));
            this._sourceLlabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_sourceLlabel.ImeMode")));
            this._sourceLlabel.Location = ((System.Drawing.Point)(resources.GetObject("_sourceLlabel.Location")));
            this._sourceLlabel.Name = "_sourceLlabel";
            this._sourceLlabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_sourceLlabel.RightToLeft")));
            this.helpProvider.SetShowHelp(this._sourceLlabel, ((bool)(resources.GetObject("_sourceLlabel.ShowHelp"))));
            this._sourceLlabel.Size = ((System.Drawing.Size)(resources.GetObject("_sourceLlabel.Size")));
            this._sourceLlabel.TabIndex = ((int)(resources.GetObject("_sourceLlabel.TabIndex")));
            this._sourceLlabel.Text = resources.GetString("_sourceLlabel.Text");
            this._sourceLlabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_sourceLlabel.TextAlign")));
            this._sourceLlabel.Visible = ((bool)(resources.GetObject("_sourceLlabel.Visible")));
            // 
            // _sizeComboBox
            // 
            this._sizeComboBox.AccessibleDescription = resources.GetString("_sizeComboBox.AccessibleDescription");
            this._sizeComboBox.AccessibleName = resources.GetString("_sizeComboBox.AccessibleName");
            this._sizeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_sizeComboBox.Anchor")));
            this._sizeComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_sizeComboBox.BackgroundImage")));
            this._sizeComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_sizeComboBox.Dock")));
            this._sizeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._sizeComboBox.Enabled = ((bool)(resources.GetObject("_sizeComboBox.Enabled")));
            this._sizeComboBox.Font = ((System.Drawing.Font)(resources.GetObject("_sizeComboBox.Font")));
            this.helpProvider.SetHelpKeyword(this._sizeComboBox, resources.GetString("_sizeComboBox.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this._sizeComboBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_sizeComboBox.HelpNavigator"))));
            this.helpProvider.SetHelpString(this._sizeComboBox, resources.GetString("_sizeComboBox.HelpString"));
            this._sizeComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_sizeComboBox.ImeMode")));
            this._sizeComboBox.IntegralHeight = ((bool)(resources.GetObject("_sizeComboBox.IntegralHeight")));
            this._sizeComboBox.ItemHeight = ((int)(resources.GetObject("_sizeComboBox.ItemHeight")));
            this._sizeComboBox.Location = ((System.Drawing.Point)(resources.GetObject("_sizeComboBox.Location")));
            this._sizeComboBox.MaxDropDownItems = ((int)(resources.GetObject("_sizeComboBox.MaxDropDownItems")));
            this._sizeComboBox.MaxLength = ((int)(resources.GetObject("_sizeComboBox.MaxLength")));
            this._sizeComboBox.Name = "_sizeComboBox";
            this._sizeComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_sizeComboBox.RightToLeft")));
            this.helpProvider.SetShowHelp(this._sizeComboBox, ((bool)(resources.GetObject("_sizeComboBox.ShowHelp"))));
            this._sizeComboBox.Size = ((System.Drawing.Size)(resources.GetObject("_sizeComboBox.Size")));
            this._sizeComboBox.TabIndex = ((int)(resources.GetObject("_sizeComboBox.TabIndex")));
            this._sizeComboBox.Text = resources.GetString("_sizeComboBox.Text");
            this._sizeComboBox.Visible = ((bool)(resources.GetObject("_sizeComboBox.Visible")));
            this._sizeComboBox.SelectedIndexChanged += new System.EventHandler(this.SizeComboBox_SelectedIndexChanged);
            // 
            // _sizeLabel
            // 
            this._sizeLabel.AccessibleDescription = resources.GetString("_sizeLabel.AccessibleDescription");
            this._sizeLabel.AccessibleName = resources.GetString("_sizeLabel.AccessibleName");
            this._sizeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_sizeLabel.Anchor")));
            this._sizeLabel.AutoSize = ((bool)(resources.GetObject("_sizeLabel.AutoSize")));
            this._sizeLabel.BackColor = System.Drawing.Color.Transparent;
            this._sizeLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_sizeLabel.Dock")));
            this._sizeLabel.Enabled = ((bool)(resources.GetObject("_sizeLabel.Enabled")));
            this._sizeLabel.Font = ((System.Drawing.Font)(resources.GetObject("_sizeLabel.Font")));
            this.helpProvider.SetHelpKeyword(this._sizeLabel, resources.GetString("_sizeLabel.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this._sizeLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_sizeLabel.HelpNavigator"))));
            this.helpProvider.SetHelpString(this._sizeLabel, resources.GetString("_sizeLabel.HelpString"));
            this._sizeLabel.Image = ((System.Drawing.Image)(resources.GetObject("_sizeLabel.Image")));
            this._sizeLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_sizeLabel.ImageAlign")));
            this._sizeLabel.ImageIndex = ((int)(resources.GetObject("_sizeLabel.ImageIndex")));
            this._sizeLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_sizeLabel.ImeMode")));
            this._sizeLabel.Location = ((System.Drawing.Point)(resources.GetObject("_sizeLabel.Location")));
            this._sizeLabel.Name = "_sizeLabel";
            this._sizeLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_sizeLabel.RightToLeft")));
            this.helpProvider.SetShowHelp(this._sizeLabel, ((bool)(resources.GetObject("_sizeLabel.ShowHelp"))));
            this._sizeLabel.Size = ((System.Drawing.Size)(resources.GetObject("_sizeLabel.Size")));
            this._sizeLabel.TabIndex = ((int)(resources.GetObject("_sizeLabel.TabIndex")));
            this._sizeLabel.Text = resources.GetString("_sizeLabel.Text");
            this._sizeLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_sizeLabel.TextAlign")));
            this._sizeLabel.Visible = ((bool)(resources.GetObject("_sizeLabel.Visible")));
            // 
            // headerFooterTab
            // 
            this.headerFooterTab.AccessibleDescription = resources.GetString("headerFooterTab.AccessibleDescription");
            this.headerFooterTab.AccessibleName = resources.GetString("headerFooterTab.AccessibleName");
            this.headerFooterTab.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("headerFooterTab.Anchor")));
            this.headerFooterTab.AutoScroll = ((bool)(resources.GetObject("headerFooterTab.AutoScroll")));
            this.headerFooterTab.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("headerFooterTab.AutoScrollMargin")));
            this.headerFooterTab.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("headerFooterTab.AutoScrollMinSize")));
            this.headerFooterTab.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("headerFooterTab.BackgroundImage")));
            this.headerFooterTab.Controls.Add(this._headerGroupBox);
            this.headerFooterTab.Controls.Add(this._footerGroupBox);
            this.headerFooterTab.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("headerFooterTab.Dock")));
            this.headerFooterTab.Enabled = ((bool)(resources.GetObject("headerFooterTab.Enabled")));
            this.headerFooterTab.Font = ((System.Drawing.Font)(resources.GetObject("headerFooterTab.Font")));
            this.helpProvider.SetHelpKeyword(this.headerFooterTab, resources.GetString("headerFooterTab.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.headerFooterTab, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("headerFooterTab.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.headerFooterTab, resources.GetString("headerFooterTab.HelpString"));
            this.headerFooterTab.ImageIndex = ((int)(resources.GetObject("headerFooterTab.ImageIndex")));
            this.headerFooterTab.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("headerFooterTab.ImeMode")));
            this.headerFooterTab.Location = ((System.Drawing.Point)(resources.GetObject("headerFooterTab.Location")));
            this.headerFooterTab.Name = "headerFooterTab";
            this.headerFooterTab.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("headerFooterTab.RightToLeft")));
            this.helpProvider.SetShowHelp(this.headerFooterTab, ((bool)(resources.GetObject("headerFooterTab.ShowHelp"))));
            this.headerFooterTab.Size = ((System.Drawing.Size)(resources.GetObject("headerFooterTab.Size")));
            this.headerFooterTab.TabIndex = ((int)(resources.GetObject("headerFooterTab.TabIndex")));
            this.headerFooterTab.Text = resources.GetString("headerFooterTab.Text");
            this.headerFooterTab.ToolTipText = resources.GetString("headerFooterTab.ToolTipText");
            this.headerFooterTab.Visible = ((bool)(resources.GetObject("headerFooterTab.Visible")));
            // 
            // _headerGroupBox
            // 
            this._headerGroupBox.AccessibleDescription = resources.GetString("_headerGroupBox.AccessibleDescription");
            this._headerGroupBox.AccessibleName = resources.GetString("_headerGroupBox.AccessibleName");
            this._headerGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_headerGroupBox.Anchor")));
            this._headerGroupBox.BackColor = System.Drawing.Color.Transparent;
            this._headerGroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_headerGroupBox.BackgroundImage")));
            this._headerGroupBox.Controls.Add(this._headerCustomButton);
            this._headerGroupBox.Controls.Add(this._headerComboBox);
            this._headerGroupBox.Controls.Add(this._headerPanel);
            this._headerGroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_headerGroupBox.Dock")));
            this._headerGroupBox.Enabled = ((bool)(resources.GetObject("_headerGroupBox.Enabled")));
            this._headerGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("_headerGroupBox.Font")));
            this.helpProvider.SetHelpKeyword(this._headerGroupBox, resources.GetString("_headerGroupBox.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this._headerGroupBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_headerGroupBox.HelpNavigator"))));
            this.helpProvider.SetHelpString(this._headerGroupBox, resources.GetString("_headerGroupBox.HelpString"));
            this._headerGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_headerGroupBox.ImeMode")));
            this._headerGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("_headerGroupBox.Location")));
            this._headerGroupBox.Name = "_headerGroupBox";
            this._headerGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_headerGroupBox.RightToLeft")));
            this.helpProvider.SetShowHelp(this._headerGroupBox, ((bool)(resources.GetObject("_headerGroupBox.ShowHelp"))));
            this._headerGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("_headerGroupBox.Size")));
            this._headerGroupBox.TabIndex = ((int)(resources.GetObject("_headerGroupBox.TabIndex")));
            this._headerGroupBox.TabStop = false;
            this._headerGroupBox.Text = resources.GetString("_headerGroupBox.Text");
            this._headerGroupBox.Visible = ((bool)(resources.GetObject("_headerGroupBox.Visible")));
            // 
            // _headerCustomButton
            // 
            this._headerCustomButton.AccessibleDescription = resources.GetString("_headerCustomButton.AccessibleDescription");
            this._headerCustomButton.AccessibleName = resources.GetString("_headerCustomButton.AccessibleName");
            this._headerCustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_headerCustomButton.Anchor")));
            this._headerCustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_headerCustomButton.BackgroundImage")));
            this._headerCustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_headerCustomButton.Dock")));
            this._headerCustomButton.Enabled = ((bool)(resources.GetObject("_headerCustomButton.Enabled")));
            this._headerCustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("_headerCustomButton.FlatStyle")));
            this._headerCustomButton.Font = ((System.Drawing.Font)(resources.GetObject("_headerCustomButton.Font")));
            this.helpProvider.SetHelpKeyword(this._headerCustomButton, resources.GetString("_headerCustomButton.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this._headerCustomButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_headerCustomButton.HelpNavigator"))));
            this.helpProvider.SetHelpString(this._headerCustomButton, resources.GetString("_headerCustomButton.HelpString"));
            this._headerCustomButton.Image = ((System.Drawing.Image)(resources.GetObject("_headerCustomButton.Image")));
            this._headerCustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_headerCustomButton.ImageAlign")));
            this._headerCustomButton.ImageIndex = ((int)(resources.GetObject("_headerCustomButton.ImageIndex")));
            this._headerCustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_headerCustomButton.ImeMode")));
            this._headerCustomButton.Location = ((System.Drawing.Point)(resources.GetObject("_headerCustomButton.Location")));
            this._headerCustomButton.Name = "_headerCustomButton";
            this._headerCustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_headerCustomButton.RightToLeft")));
            this.helpProvider.SetShowHelp(this._headerCustomButton, ((bool)(resources.GetObject("_headerCustomButton.ShowHelp"))));
            this._headerCustomButton.Size = ((System.Drawing.Size)(resources.GetObject("_headerCustomButton.Size")));
            this._headerCustomButton.TabIndex = ((int)(resources.GetObject("_headerCustomButton.TabIndex")));
            this._headerCustomButton.Text = resources.GetString("_headerCustomButton.Text");
            this._headerCustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_headerCustomButton.TextAlign")));
            this._headerCustomButton.Visible = ((bool)(resources.GetObject("_headerCustomButton.Visible")));
            this._headerCustomButton.Click += new System.EventHandler(this.HeaderCustomButton_Click);
            // 
            // _headerComboBox
            // 
            this._headerComboBox.AccessibleDescription = resources.GetString("_headerComboBox.AccessibleDescription");
            this._headerComboBox.AccessibleName = resources.GetString("_headerComboBox.AccessibleName");
            this._headerComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_headerComboBox.Anchor")));
            this._headerComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_headerComboBox.BackgroundImage")));
            this._headerComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_headerComboBox.Dock")));
            this._headerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._headerComboBox.Enabled = ((bool)(resources.GetObject("_headerComboBox.Enabled")));
            this._headerComboBox.Font = ((System.Drawing.Font)(resources.GetObject("_headerComboBox.Font")));
            this.helpProvider.SetHelpKeyword(this._headerComboBox, resources.GetString("_headerComboBox.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this._headerComboBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_headerComboBox.HelpNavigator"))));
            this.helpProvider.SetHelpString(this._headerComboBox, resources.GetString("_headerComboBox.HelpString"));
            this._headerComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_headerComboBox.ImeMode")));
            this._headerComboBox.IntegralHeight = ((bool)(resources.GetObject("_headerComboBox.IntegralHeight")));
            this._headerComboBox.ItemHeight = ((int)(resources.GetObject("_headerComboBox.ItemHeight")));
            this._headerComboBox.Location = ((System.Drawing.Point)(resources.GetObject("_headerComboBox.Location")));
            this._headerComboBox.MaxDropDownItems = ((int)(resources.GetObject("_headerComboBox.MaxDropDownItems")));
            this._headerComboBox.MaxLength = ((int)(resources.GetObject("_headerComboBox.MaxLength")));
            this._headerComboBox.Name = "_headerComboBox";
            this._headerComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_headerComboBox.RightToLeft")));
            this.helpProvider.SetShowHelp(this._headerComboBox, ((bool)(resources.GetObject("_headerComboBox.ShowHelp"))));
            this._headerComboBox.Size = ((System.Drawing.Size)(resources.GetObject("_headerComboBox.Size")));
            this._headerComboBox.TabIndex = ((int)(resources.GetObject("_headerComboBox.TabIndex")));
            this._headerComboBox.Text = resources.GetString("_headerComboBox.Text");
            this._headerComboBox.Visible = ((bool)(resources.GetObject("_headerComboBox.Visible")));
            this._headerComboBox.SelectedValueChanged += new System.EventHandler(this.HeaderComboBox_SelectedIndexChanged);
            this._headerComboBox.SelectedIndexChanged += new System.EventHandler(this.HeaderComboBox_SelectedIndexChanged);
            // 
            // _headerPanel
            // 
            this._headerPanel.AccessibleDescription = resources.GetString("_headerPanel.AccessibleDescription");
            this._headerPanel.AccessibleName = resources.GetString("_headerPanel.AccessibleName");
            this._headerPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_headerPanel.Anchor")));
            this._headerPanel.AutoScroll = ((bool)(resources.GetObject("_headerPanel.AutoScroll")));
            this._headerPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("_headerPanel.AutoScrollMargin")));
            this._headerPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("_headerPanel.AutoScrollMinSize")));
            this._headerPanel.BackColor = System.Drawing.SystemColors.Window;
            this._headerPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_headerPanel.BackgroundImage")));
            this._headerPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._headerPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_headerPanel.Dock")));
            this._headerPanel.Enabled = ((bool)(resources.GetObject("_headerPanel.Enabled")));
            this._headerPanel.Font = ((System.Drawing.Font)(resources.GetObject("_headerPanel.Font")));
            this.helpProvider.SetHelpKeyword(this._headerPanel, resources.GetString("_headerPanel.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this._headerPanel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_headerPanel.HelpNavigator"))));
            this.helpProvider.SetHelpString(this._headerPanel, resources.GetString("_headerPanel.HelpString"));
            this._headerPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_headerPanel.ImeMode")));
            this._headerPanel.Location = ((System.Drawing.Point)(resources.GetObject("_headerPanel.Location")));
            this._headerPanel.Name = "_headerPanel";
            this._headerPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_headerPanel.RightToLeft")));
            this.helpProvider.SetShowHelp(this._headerPanel, ((bool)(resources.GetObject("_headerPanel.ShowHelp"))));
            this._headerPanel.Size = ((System.Drawing.Size)(resources.GetObject("_headerPanel.Size")));
            this._headerPanel.TabIndex = ((int)(resources.GetObject("_headerPanel.TabIndex")));
            this._headerPanel.Text = resources.GetString("_headerPanel.Text");
            this._headerPanel.Visible = ((bool)(resources.GetObject("_headerPanel.Visible")));
            this._headerPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.HeaderPanel_Paint);
            // 
            // _footerGroupBox
            // 
            this._footerGroupBox.AccessibleDescription = resources.GetString("_footerGroupBox.AccessibleDescription");
            this._footerGroupBox.AccessibleName = resources.GetString("_footerGroupBox.AccessibleName");
            this._footerGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_footerGroupBox.Anchor")));
            this._footerGroupBox.BackColor = System.Drawing.Color.Transparent;
            this._footerGroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_footerGroupBox.BackgroundImage")));
            this._footerGroupBox.Controls.Add(this._footerPanel);
            this._footerGroupBox.Controls.Add(this._footerCustomButton);
            this._footerGroupBox.Controls.Add(this._footerComboBox);
            this._footerGroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_footerGroupBox.Dock")));
            this._footerGroupBox.Enabled = ((bool)(resources.GetObject("_footerGroupBox.Enabled")));
            this._footerGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("_footerGroupBox.Font")));
            this.helpProvider.SetHelpKeyword(this._footerGroupBox, resources.GetString("_footerGroupBox.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this._footerGroupBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_footerGroupBox.HelpNavigator"))));
            this.helpProvider.SetHelpString(this._footerGroupBox, resources.GetString("_footerGroupBox.HelpString"));
            this._footerGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_footerGroupBox.ImeMode")));
            this._footerGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("_footerGroupBox.Location")));
            this._footerGroupBox.Name = "_footerGroupBox";
            this._footerGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_footerGroupBox.RightToLeft")));
            this.helpProvider.SetShowHelp(this._footerGroupBox, ((bool)(resources.GetObject("_footerGroupBox.ShowHelp"))));
            this._footerGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("_footerGroupBox.Size")));
            this._footerGroupBox.TabIndex = ((int)(resources.GetObject("_footerGroupBox.TabIndex")));
            this._footerGroupBox.TabStop = false;
            this._footerGroupBox.Text = resources.GetString("_footerGroupBox.Text");
            this._footerGroupBox.Visible = ((bool)(resources.GetObject("_footerGroupBox.Visible")));
            // 
            // _footerPanel
            // 
            this._footerPanel.AccessibleDescription = resources.GetString("_footerPanel.AccessibleDescription");
            this._footerPanel.AccessibleName = resources.GetString("_footerPanel.AccessibleName");
            this._footerPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_footerPanel.Anchor")));
            this._footerPanel.AutoScroll = ((bool)(resources.GetObject("_footerPanel.AutoScroll")));
            this._footerPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("_footerPanel.AutoScrollMargin")));
            this._footerPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("_footerPanel.AutoScrollMinSize")));
            this._footerPanel.BackColor = System.Drawing.SystemColors.Window;
            this._footerPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_footerPanel.BackgroundImage")));
            this._footerPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._footerPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_footerPanel.Dock")));
            this._footerPanel.Enabled = ((bool)(resources.GetObject("_footerPanel.Enabled")));
            this._footerPanel.Font = ((System.Drawing.Font)(resources.GetObject("_footerPanel.Font")));
            this.helpProvider.SetHelpKeyword(this._footerPanel, resources.GetString("_footerPanel.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this._footerPanel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_footerPanel.HelpNavigator"))));
            this.helpProvider.SetHelpString(this._footerPanel, resources.GetString("_footerPanel.HelpString"));
            this._footerPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_footerPanel.ImeMode")));
            this._footerPanel.Location = ((System.Drawing.Point)(resources.GetObject("_footerPanel.Location")));
            this._footerPanel.Name = "_footerPanel";
            this._footerPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_footerPanel.RightToLeft")));
            this.helpProvider.SetShowHelp(this._footerPanel, ((bool)(resources.GetObject("_footerPanel.ShowHelp"))));
            this._footerPanel.Size = ((System.Drawing.Size)(resources.GetObject("_footerPanel.Size")));
            this._footerPanel.TabIndex = ((int)(resources.GetObject("_footerPanel.TabIndex")));
            this._footerPanel.Text = resources.GetString("_footerPanel.Text");
            this._footerPanel.Visible = ((bool)(resources.GetObject("_footerPanel.Visible")));
            this._footerPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.FooterPanel_Paint);
            // 
            // _footerCustomButton
            // 
            this._footerCustomButton.AccessibleDescription = resources.GetString("_footerCustomButton.AccessibleDescription");
            this._footerCustomButton.AccessibleName = resources.GetString("_footerCustomButton.AccessibleName");
            this._footerCustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_footerCustomButton.Anchor")));
            this._footerCustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_footerCustomButton.BackgroundImage")));
            this._footerCustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_footerCustomButton.Dock")));
            this._footerCustomButton.Enabled = ((bool)(resources.GetObject("_footerCustomButton.Enabled")));
            this._footerCustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("_footerCustomButton.FlatStyle")));
            this._footerCustomButton.Font = ((System.Drawing.Font)(resources.GetObject("_footerCustomButton.Font")));
            this.helpProvider.SetHelpKeyword(this._footerCustomButton, resources.GetString("_footerCustomButton.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this._footerCustomButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_footerCustomButton.HelpNavigator"))));
            this.helpProvider.SetHelpString(this._footerCustomButton, resources.GetString("_footerCustomButton.HelpString"));
            this._footerCustomButton.Image = ((System.Drawing.Image)(resources.GetObject("_footerCustomButton.Image")));
            this._footerCustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_footerCustomButton.ImageAlign")));
            this._footerCustomButton.ImageIndex = ((int)(resources.GetObject("_footerCustomButton.ImageIndex")));
            this._footerCustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_footerCustomButton.ImeMode")));
            this._footerCustomButton.Location = ((System.Drawing.Point)(resources.GetObject("_footerCustomButton.Location")));
            this._footerCustomButton.Name = "_footerCustomButton";
            this._footerCustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_footerCustomButton.RightToLeft")));
            this.helpProvider.SetShowHelp(this._footerCustomButton, ((bool)(resources.GetObject("_footerCustomButton.ShowHelp"))));
            this._footerCustomButton.Size = ((System.Drawing.Size)(resources.GetObject("_footerCustomButton.Size")));
            this._footerCustomButton.TabIndex = ((int)(resources.GetObject("_footerCustomButton.TabIndex")));
            this._footerCustomButton.Text = resources.GetString("_footerCustomButton.Text");
            this._footerCustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_footerCustomButton.TextAlign")));
            this._footerCustomButton.Visible = ((bool)(resources.GetObject("_footerCustomButton.Visible")));
            this._footerCustomButton.Click += new System.EventHandler(this.FooterCustomButton_Click);
            // 
            // _footerComboBox
            // 
            this._footerComboBox.AccessibleDescription = resources.GetString("_footerComboBox.AccessibleDescription");
            this._footerComboBox.AccessibleName = resources.GetString("_footerComboBox.AccessibleName");
            this._footerComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_footerComboBox.Anchor")));
            this._footerComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_footerComboBox.BackgroundImage")));
            this._footerComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_footerComboBox.Dock")));
            this._footerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._footerComboBox.Enabled = ((bool)(resources.GetObject("_footerComboBox.Enabled")));
            this._footerComboBox.Font = ((System.Drawing.Font)(resources.GetObject("_footerComboBox.Font")));
            this.helpProvider.SetHelpKeyword(this._footerComboBox, resources.GetString("_footerComboBox.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this._footerComboBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_footerComboBox.HelpNavigator"))));
            this.helpProvider.SetHelpString(this._footerComboBox, resources.GetString("_footerComboBox.HelpString"));
            this._footerComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_footerComboBox.ImeMode")));
            this._footerComboBox.IntegralHeight = ((bool)(resources.GetObject("_footerComboBox.IntegralHeight")));
            this._footerComboBox.ItemHeight = ((int)(resources.GetObject("_footerComboBox.ItemHeight")));
            this._footerComboBox.Location = ((System.Drawing.Point)(resources.GetObject("_footerComboBox.Location")));
            this._footerComboBox.MaxDropDownItems = ((int)(resources.GetObject("_footerComboBox.MaxDropDownItems")));
            this._footerComboBox.MaxLength = ((int)(resources.GetObject("_footerComboBox.MaxLength")));
            this._footerComboBox.Name = "_footerComboBox";
            this._footerComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_footerComboBox.RightToLeft")));
            this.helpProvider.SetShowHelp(this._footerComboBox, ((bool)(resources.GetObject("_footerComboBox.ShowHelp"))));
            this._footerComboBox.Size = ((System.Drawing.Size)(resources.GetObject("_footerComboBox.Size")));
            this._footerComboBox.TabIndex = ((int)(resources.GetObject("_footerComboBox.TabIndex")));
            this._footerComboBox.Text = resources.GetString("_footerComboBox.Text");
            this._footerComboBox.Visible = ((bool)(resources.GetObject("_footerComboBox.Visible")));
            this._footerComboBox.SelectedIndexChanged += new System.EventHandler(this.FooterComboBox_SelectedIndexChanged);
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
            this._OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // helpProvider
            // 
            this.helpProvider.HelpNamespace = resources.GetString("helpProvider.HelpNamespace");
            // 
            // DocumentPageSetupDialog
            // 
            this.AcceptButton = this._OKButton;
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.CancelButton = this._CancelButton;
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this._CancelButton);
            this.Controls.Add(this._OKButton);
            this.Controls.Add(this.tabControl);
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
            this.Name = "DocumentPageSetupDialog";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.TopMost = true;
            this.Load += new System.EventHandler(this.DocumentPrintSetupDialog_Load);
            this.tabControl.ResumeLayout(false);
            this.pageTab.ResumeLayout(false);
            this._pageOrderGroupBox.ResumeLayout(false);
            this._marginGroupBox.ResumeLayout(false);
            this._orientationGroupBox.ResumeLayout(false);
            this._paperGroupBox.ResumeLayout(false);
            this.headerFooterTab.ResumeLayout(false);
            this._headerGroupBox.ResumeLayout(false);
            this._footerGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Works on clones of the document's page settings, header and footer, so nothing reaches
        /// the document until SetUpDocument runs on OK; Cancel just drops them. Throws when
        /// Document is null.
        /// </summary>
        protected virtual void Initialize()
        {
            // Every later step reads Document, so a null document stops initialisation here;
            // _isInitialized then stays false.
            if(Document == null)
                throw new NullReferenceException("Document not initialized (in DocumentPrintSetupDialog)");

            // Cloning means radio buttons, combos and margin boxes can change these objects freely
            // without affecting the document until OK.
            _localPageSettings = (PageSettings)Document.DefaultPageSettings.Clone();
            _localHeader = Document.Header != null ? (Header)Document.Header.Clone() : null;
            _localFooter = Document.Footer != null ? (Footer)Document.Footer.Clone() : null;
            // A plain bool is copied by value, so no clone is needed.
            _localIsOverThenDownOrder = Document.IsOverThenDownOrder;

            // Must come after the local fields are set, because UpdateFields reads them to fill
            // every control.
            UpdateFields();
        }

        /// <summary>
        /// The preset lists depend on the document's name, file and author, so they are rebuilt on
        /// every refresh rather than once in the constructor.
        /// </summary>
        private void UpdateHeaderFooterFields()
        {
            InitFooterCombo(Document);
            InitHeaderCombo(Document);

            // Setting Text on the drop-down list selects the preset whose description matches the
            // current local value, if one does.
            _headerComboBox.Text = _localHeader == null ? NONE : _localHeader.ToString(Document);
            _footerComboBox.Text = _localFooter == null ? NONE : _localFooter.ToString(Document);
        }

        private void UpdatePageSettingsField()
        {
            //update printersettings fields

            PrinterSettings pr = _localPageSettings.PrinterSettings;

            // Assigning DataSource below raises SelectedIndexChanged with the first list entry
            // selected. Clearing this flag keeps those events from overwriting the local paper
            // size and source before the matching entry is found.
            _areCombosInitialized = false;

            //update paper size field of printersetting:

            ArrayList l = new ArrayList(pr.PaperSizes);
            // Matching below uses exact, case-sensitive string equality on this name.
            string s = _localPageSettings.PaperSize.PaperName;

            _sizeComboBox.DisplayMember = "PaperName";
            // No ValueMember is set, so SelectedValue later returns the PaperSize object itself,
            // which SizeComboBox_SelectedIndexChanged casts directly.
            _sizeComboBox.DataSource = l;
            int i = -1;
            IEnumerator e = l.GetEnumerator();
            int j = 0;
            // Selects the first paper whose name equals the current one. With no match, the combo
            // keeps whatever DataSource selected and the local paper size is left unchanged.
            while (i == -1 && e.MoveNext())
            {
                PaperSize ps = (PaperSize)e.Current;
                // The following braces are a plain block, not an else, so j advances for every
                // item. If the match is the third item, i is set to 2 before j becomes 3, and the
                // loop stops.
                if (ps.PaperName.Equals(s)) { i = j; }
                { j++; }
            }
            if (i != -1)
            {
                _sizeComboBox.SelectedIndex = i;
            }

            //update source size
            ArrayList a = new ArrayList(pr.PaperSources);
            string x = _localPageSettings.PaperSource.SourceName;

            _sourceComboBox.DisplayMember = "SourceName";
            // Rebinding the source list raises the same early selection events as the size list;
            // _areCombosInitialized is still false here, so they are ignored.
            _sourceComboBox.DataSource = a;
            i = -1;
            e = a.GetEnumerator();
            j = 0;
            // Same first-match lookup, by source name.
            while (i == -1 && e.MoveNext())
            {
                PaperSource ps = (PaperSource)e.Current;
                if (ps.SourceName.Equals(x)) { i = j; }
                { j++; }
            }
            if (i != -1)
            {
                _sourceComboBox.SelectedIndex = i;
            }

            // From here on, a user's choice in either combo is copied into _localPageSettings.
            _areCombosInitialized = true;

            //update orientation field:
            _landscapeRadioButton.Checked = _localPageSettings.Landscape;
            // Setting the landscape button first raises OrientationRadioButton_CheckedChanged,
            // which already writes Landscape back unchanged; setting portrait afterwards keeps the
            // pair exclusive.
            _portraitRadioButton.Checked = !_landscapeRadioButton.Checked;

            //update margin field:
            double FACTOR = (new RegionInfo(CultureInfo.CurrentCulture.LCID)).IsMetric ? 0.254 : 0.01;

            // PageSettings margins are in hundredths of an inch. FACTOR turns them into
            // millimetres (0.254) or inches (0.01), so a margin of 100 shows as 25.4 in a metric
            // region and as 1 otherwise.
            _leftMarginTextBox.Text = (_localPageSettings.Margins.Left * FACTOR).ToString();
            // Double.ToString uses the current culture, so the decimal separator shown matches
            // what Double.Parse in ComputeMargin expects.
            _topMarginTextBox.Text = (_localPageSettings.Margins.Top * FACTOR).ToString();
            _rightMarginTextBox.Text = (_localPageSettings.Margins.Right * FACTOR).ToString();
            _bottomMarginTextBox.Text = (_localPageSettings.Margins.Bottom * FACTOR).ToString();

            //update page order fields:
            _pageOrderOverRadioButton.Checked = _localIsOverThenDownOrder;
            // These assignments fire PageOrderRadioButton_CheckedChanged, which re-reads the same
            // value into _localIsOverThenDownOrder.
            _pageOrderDownRadioButton.Checked = !_localIsOverThenDownOrder;

            // Same image choice as PageOrderRadioButton_CheckedChanged.
            if (_localIsOverThenDownOrder)
                _pageOrderPictureBox.Image = _pageOrderImageList.Images[1];
            else
                _pageOrderPictureBox.Image = _pageOrderImageList.Images[0];

            // CanSpecifyPageOrder takes effect only here, so changing it shows at the next
            // Initialize.
            _pageOrderDownRadioButton.Visible = _isPageOrderVisible;
            // The radio buttons and picture box are hidden as well as their group.
            _pageOrderOverRadioButton.Visible = _isPageOrderVisible;
            _pageOrderGroupBox.Visible = _isPageOrderVisible;
            _pageOrderPictureBox.Visible = _isPageOrderVisible;
        }

        /// <summary>
        /// This method updates all fields in the GUI to reflect the underlying
        /// print document's parameters
        /// </summary>
        private void UpdateFields()
        {
            // While set, the combo selection handlers do nothing. This stops the refill of the
            // header and footer combos from replacing the cloned local header and footer with list
            // presets.
            _updatingFields = true;
            // Page settings are filled before the header and footer; the guard flag must cover
            // both calls, and it is reset to false only if neither throws.
            UpdatePageSettingsField();
            UpdateHeaderFooterFields();
            _updatingFields = false;
        }

        /// <summary>
        /// Header, footer and page settings are cloned again so later edits in this dialog do not
        /// reach the document.
        /// </summary>
        protected virtual void SetUpDocument()
        {
            // A null local header or footer is passed on as null, which removes it from the
            // document.
            Document.Header = _localHeader == null ? null : (Header)_localHeader.Clone();
            Document.Footer = _localFooter == null ? null : (Footer)_localFooter.Clone();
            Document.IsOverThenDownOrder = _localIsOverThenDownOrder;
            // The document receives a clone, so a dialog reused after OK does not share page
            // settings with it.
            Document.DefaultPageSettings = (PageSettings)_localPageSettings.Clone();
        }

        /// <summary>
        /// Invalidates the group box area of the tab, children included, and repaints it at once.
        /// The preview panel then shows the new header or footer before the handler returns.
        /// </summary>
        private void UpdatePanel(GroupBox ctrl)
        {
            // The group box is a child of headerFooterTab, so its Bounds are already in the tab's
            // coordinates as Invalidate needs.
            Rectangle r = ctrl.Bounds;
            headerFooterTab.Invalidate(r, true);
            ctrl.Update();
        }

        /// <summary>
        /// Copies the preset at the selected index so later edits through Customize never change
        /// the shared preset list. Index -1 (no selection) keeps the current local value.
        /// </summary>
        private void UpdateWithLocalSettings(bool isHeader)
        {
            if (isHeader)
            {
                int i = _headerComboBox.SelectedIndex;
                if (i != -1)
                {
                    // Combo index i maps straight to list index i, which is why both lists are
                    // built in the same order as the combo items.
                    Header header = (Header)_defaultHeaders[i];
                    _localHeader = header == null ? null : (Header)header.Clone();
                }
            } else
            {
                int i = _footerComboBox.SelectedIndex;
                if (i != -1)
                {
                    Footer footer = (Footer)_defaultFooters[i];
                    _localFooter = footer == null ? null : (Footer)footer.Clone();
                }
            }
        }


        /// <summary>
        /// Passes false, so a dialog whose Document was set before showing keeps the state it
        /// already loaded.
        /// </summary>
        private void DocumentPrintSetupDialog_Load(object sender, System.EventArgs e)
        {
            DocumentChanged(false);
        }


        /// <summary>
        /// Opens the system print dialog on the local page settings' printer settings, and after OK
        /// refreshes the page tab from _localPageSettings.
        /// </summary>
        private void PrinterButton_Click(object sender, System.EventArgs e)
        {
            PrintDialog dlg = new PrintDialog();

            dlg.PrinterSettings = _localPageSettings.PrinterSettings;

            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                // This also rebinds the paper lists, which can change when the printer changes.
                UpdatePageSettingsField();
            }
        }

        /// <summary>
        /// Runs before the form closes through the button's DialogResult, so the document is
        /// updated by the time ShowDialog returns OK.
        /// </summary>
        private void OKButton_Click(object sender, System.EventArgs e)
        {
            SetUpDocument();
        }

        /// <summary>
        /// A null section stays null. The pages pattern is replaced before the page pattern, so the
        /// preview shows a fixed page number 1 and an unknown total as "?".
        /// </summary>
        private string NormalizePagesPattern(string text)
        {
            if (text == null)
                return text;
            return text.Replace(HeaderFooter.PagesPattern, "?").Replace(HeaderFooter.PagePattern, "1");
        }

        private void HeaderPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // The previews need a real document and header, so nothing is drawn in the designer or
            // when either is null.
            if (!DesignMode)
            {
                if (_localHeader != null && _document != null)
                {
                    // normalize pattern: replace the page pattern by 1 and the pages pattern by ?
                    string left = _localHeader.LeftText;
                    string center = _localHeader.CenterText;
                    string right = _localHeader.RightText;
                    // The sections are swapped for their normalised text only while drawing; the
                    // finally block puts the pattern text back even if Print throws, so the header
                    // the user keeps still holds the patterns.
                    try
                    {
                        _localHeader.LeftText = NormalizePagesPattern(left);
                        _localHeader.RightText = NormalizePagesPattern(right);
                        _localHeader.CenterText = NormalizePagesPattern(center);
                        // Draws into the panel's client area using the real document, so document
                        // name, file and date patterns appear with live values.
                        _localHeader.Print(e.Graphics, _headerPanel.DisplayRectangle, _document);
                    } finally
                    {
                        _localHeader.LeftText = left;
                        _localHeader.CenterText = center;
                        _localHeader.RightText = right;
                    }
                }
            }
        }

        private void FooterPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Same preview technique as HeaderPanel_Paint, applied to the local footer and its
            // panel.
            if (!DesignMode)
            {
                if (_localFooter != null && _document != null)
                {
                    // normalize pattern: replace the page pattern by 1 and the pages pattern by ?
                    string left = _localFooter.LeftText;
                    string center = _localFooter.CenterText;
                    string right = _localFooter.RightText;
                    try
                    {
                        _localFooter.LeftText = NormalizePagesPattern(left);
                        _localFooter.RightText = NormalizePagesPattern(right);
                        _localFooter.CenterText = NormalizePagesPattern(center);
                        // The restore in finally keeps _localFooter's patterns intact for
                        // SetUpDocument.
                        _localFooter.Print(e.Graphics, _footerPanel.DisplayRectangle, _document);
                    } finally
                    {
                        _localFooter.LeftText = left;
                        _localFooter.CenterText = center;
                        _localFooter.RightText = right;
                    }
                }
            }
        }

        /// <summary>
        /// Attached to both SelectedValueChanged and SelectedIndexChanged, so it can run twice per
        /// change. Each run clones the same preset, so the result is the same.
        /// </summary>
        private void HeaderComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Skipped during UpdateFields so that refilling the preset list does not replace the
            // cloned header with a preset.
            if (!_updatingFields)
            {
                UpdateWithLocalSettings(true);
                UpdatePanel(_headerGroupBox);
            }
        }

        /// <summary>
        /// The panel is repainted only when the customize dialog returns OK, because otherwise
        /// nothing changed.
        /// </summary>
        private void HeaderCustomButton_Click(object sender, System.EventArgs e)
        {
            if (ShowCustomizeDialog(true))
                UpdatePanel(_headerGroupBox);
        }

        private void FooterComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Same guard as the header combo, so refills during UpdateFields leave _localFooter
            // alone.
            if (!_updatingFields)
            {
                UpdateWithLocalSettings(false);
                UpdatePanel(_footerGroupBox);
            }
        }

        private void FooterCustomButton_Click(object sender, System.EventArgs e)
        {
            if (ShowCustomizeDialog(false))
                UpdatePanel(_footerGroupBox);
        }

        private void PageOrderRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            // Both page-order buttons call this handler; reading the Over button keeps the flag
            // correct whichever one fired. Image 1 shows over-then-down, image 0 down-then-over.
            _localIsOverThenDownOrder = _pageOrderOverRadioButton.Checked;
            if (_localIsOverThenDownOrder)
                _pageOrderPictureBox.Image = _pageOrderImageList.Images[1];
            else
                _pageOrderPictureBox.Image = _pageOrderImageList.Images[0];
        }

        /// <summary>
        /// Ignores the changes raised while UpdatePageSettingsField rebinds the list.
        /// </summary>
        private void SizeComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // SelectedValue is the bound PaperSize item, so the local settings receive the same
            // object the printer listed.
            if (_areCombosInitialized)
                _localPageSettings.PaperSize = (PaperSize)_sizeComboBox.SelectedValue;
        }

        private void SourceComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Same rule as the size combo: only user changes after binding reach the local
            // settings.
            if (_areCombosInitialized)
                _localPageSettings.PaperSource = (PaperSource)_sourceComboBox.SelectedValue;
        }

        /// <summary>
        /// Fires for both radio buttons, including when UpdatePageSettingsField sets them. Reading
        /// the landscape button keeps the setting consistent either way.
        /// </summary>
        private void OrientationRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            // Both buttons raise this handler on every change, each with the same resulting value.
            _localPageSettings.Landscape = _landscapeRadioButton.Checked;
        }

        /// <summary>
        /// A rejected keystroke beeps and is marked handled. Only letters and digits are tested, by
        /// parsing the current text with the character appended at the end, whatever the caret
        /// position. A letter fails to parse; a digit passes unless the result overflows.
        /// Separators, signs, backspace and other keys go through unchecked.
        /// </summary>
        private void MarginsTextBox_OnKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            try
            {
                char c = e.KeyChar;

                // The comment below names these as the paste and cut characters. Blocking them
                // keeps whole strings from entering without the per-key parse check.
                if (c == 0x16 || c == 0x18)
                    //not accepting paste and cut keys
                    throw new FormatException();

                // Only the typed character is tested; the result is parsed but discarded, because
                // the stored margin is computed later in the Validated handlers.
                if (Char.IsLetterOrDigit(c))
                {
                    //compute key press result:
                    string result = ((TextBox)sender).Text + c;
                    // For example, with text "12" and key '3', "123" is parsed; with key 'a',
                    // "12a" throws FormatException and the key is dropped.
                    ComputeMargin(result);
                }
            } catch (FormatException)
            {
                ILOG.Views.Internal.UnsafeNativeMethods.MessageBeep(0x00000001); // see MSDN
                // Marking the event handled keeps the character out of the text box.
                e.Handled = true;
            } catch (OverflowException)
            {
                ILOG.Views.Internal.UnsafeNativeMethods.MessageBeep(0x00000001); // see MSDN
                e.Handled = true;
            }
        }

        /// <summary>
        /// Stores the edited margin back in hundredths of an inch once the box has been validated.
        /// </summary>
        private void LeftMarginTextBox_Validated(object sender, System.EventArgs e)
        {
            // Margins.Left is read as the fallback before the assignment, so unreadable text
            // leaves the stored margin as it was.
            _localPageSettings.Margins.Left = ValidatedMargin(_leftMarginTextBox, _localPageSettings.Margins.Left);
        }

        /// <summary>
        /// Returns the margin typed in the box, or restores the box text and returns the current
        /// margin when the text cannot be read.
        /// </summary>
        private int ValidatedMargin(TextBox box, int current)
        {
            // For example, in a metric region with current 100 and text "abc", the box is reset to
            // "25.4" and 100 is returned; with text "10" it returns 39, as 10 / 0.254 is about
            // 39.37.
            try
            {
                return ComputeMargin(box.Text);
            } catch (FormatException)
            {
            } catch (OverflowException)
            {
            }
            double FACTOR = (new RegionInfo(CultureInfo.CurrentCulture.LCID)).IsMetric ? 0.254 : 0.01;
            // Rewrites the box in the same format UpdatePageSettingsField uses, so the shown value
            // matches the stored one.
            box.Text = (current * FACTOR).ToString();
            return current;
        }

        private void TopMarginTextBox_Validated(object sender, System.EventArgs e)
        {
            _localPageSettings.Margins.Top = ValidatedMargin(_topMarginTextBox, _localPageSettings.Margins.Top);
        }

        private void RightMarginTextBox_Validated(object sender, System.EventArgs e)
        {
            _localPageSettings.Margins.Right = ValidatedMargin(_rightMarginTextBox, _localPageSettings.Margins.Right);
        }

        private void BottomMarginTextBox_Validated(object sender, System.EventArgs e)
        {
            _localPageSettings.Margins.Bottom = ValidatedMargin(_bottomMarginTextBox, _localPageSettings.Margins.Bottom);
        }

        #region Properties
        /// <summary>
        /// Get or set the document to edit
        /// </summary>
        [Browsable(true)]
        [Category("Data"), Description("The document to edit.")]
        public ExtendedPrintDocument Document
        {
            // Returns the field as stored.
            get { return _document; }
            set
            {
                _document = value;
                // Setting the property reinitialises at once outside the designer; a null value
                // therefore makes Initialize throw from this setter.
                DocumentChanged(true);
            }
        }

        /// <summary>
        /// Load calls this with force false, so a dialog whose Document was already set is not
        /// reinitialised when shown, while setting Document always reinitialises. If Initialize
        /// throws, _isInitialized stays false and the next Load tries again.
        /// </summary>
        private void DocumentChanged(bool force)
        {
            // Prevent execution at design time
            if (!DesignMode)
            {
                // Initialize only once
                if (force || !_isInitialized)
                {
                    // NB: the dialog will not be usable if document is not initialized
                    _isInitialized = false;
                    // The flag is cleared first, so it records only a successful run.
                    Initialize();
                    _isInitialized = true;
                }
            }
        }

        /// <summary>
        /// Changing this after initialisation takes effect only at the next Initialize, since only
        /// UpdatePageSettingsField reads it.
        /// </summary>
        protected bool CanSpecifyPageOrder
        {
            get { return _isPageOrderVisible; }
            set { _isPageOrderVisible = value; }
        }

        /// <summary>
        /// Reverses the display conversion, turning text in the region's unit back into hundredths
        /// of an inch. For example, "25.4" in a metric region gives 100, and "0.5" otherwise gives
        /// 50. Double.Parse uses the current culture's decimal separator and throws FormatException
        /// on empty or non-numeric text. Convert.ToInt32 rounds to the nearest integer (halves to
        /// even) and throws OverflowException outside the Int32 range.
        /// </summary>
        private int ComputeMargin(string s)
        {
            double FACTOR = (new RegionInfo(CultureInfo.CurrentCulture.LCID)).IsMetric ? 0.254 : 0.01;
            // A leading sign is accepted by the parse, so "-1" in a non-metric region gives -100.
            double margin = Double.Parse(s);

            margin /= FACTOR;

            // Rounding absorbs floating-point error: 25.4 / 0.254 may be slightly off 100, yet it
            // still returns 100.
            return Convert.ToInt32(margin);
        }

        /// <summary>
        /// Edits the local header or footer in place, first creating an empty one when there was
        /// none. Nothing changes unless the user confirms. Returns true only on OK, so callers
        /// repaint only then.
        /// </summary>
        private bool ShowCustomizeDialog(bool isHeader)
        {
            bool result = false;

            // The editor is a separate modal form filled from the current local header or footer
            // and read back only on OK.
            CustomizeHeaderFooter ctrl = new CustomizeHeaderFooter();

            ctrl.Text = isHeader ? _headerGroupBox.Text : _footerGroupBox.Text;
            ComboBox combo;

            HeaderFooter hfooter;

            if (isHeader)
            {
                combo = _headerComboBox;
                // hfooter refers to the local object itself, so the writes below change
                // _localHeader or _localFooter in place without a clone.
                hfooter = _localHeader;
            } else
            {
                combo = _footerComboBox;
                hfooter = _localFooter;
            }

            if (hfooter == null)
            {
                // With no header or footer, the editor starts with empty sections in the default
                // control font.
                ctrl.LeftSection = "";
                ctrl.LeftFont = Control.DefaultFont;
                ctrl.CenterSection = "";
                ctrl.CenterFont = Control.DefaultFont;
                ctrl.RightSection = "";
                ctrl.RightFont = Control.DefaultFont;
            } else
            {
                ctrl.LeftSection = hfooter.LeftText;
                ctrl.LeftFont = hfooter.LeftFont;
                ctrl.CenterSection = hfooter.CenterText;
                ctrl.CenterFont = hfooter.CenterFont;
                ctrl.RightSection = hfooter.RightText;
                ctrl.RightFont = hfooter.RightFont;
            }

            // Opened without an owner window; a cancelled editor leaves the local object and the
            // combo untouched.
            if (ctrl.ShowDialog() == DialogResult.OK)
            {
                if (hfooter == null)
                {
                    if (isHeader)
                    {
                        // Created only after OK, so cancelling the editor from a "none" state
                        // still leaves no header or footer.
                        _localHeader = new Header();
                        hfooter = _localHeader;
                    }
                    else
                    {
                        _localFooter = new Footer();
                        hfooter = _localFooter;
                    }
                }
                hfooter.LeftText = ctrl.LeftSection;
                hfooter.CenterText = ctrl.CenterSection;
                hfooter.RightText = ctrl.RightSection;
                hfooter.LeftFont = ctrl.LeftFont;
                hfooter.CenterFont = ctrl.CenterFont;
                hfooter.RightFont = ctrl.RightFont;
                // Updates the combo's text to describe the edited object; on a drop-down list,
                // that selects a preset only when a preset's description matches exactly.
                combo.Text = hfooter.ToString(Document);
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Draws one combo entry by casting its item to HeaderFooter and formatting it with the
        /// current document.
        /// </summary>
        private void HeaderComboBox_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            e.DrawBackground();

            using (Brush b = new SolidBrush(e.ForeColor))
            {
                e.Graphics.DrawString(((HeaderFooter)_headerComboBox.Items[e.Index]).ToString(Document), e.Font, b, e.Bounds);
            }
        }

        #endregion
    }
}
