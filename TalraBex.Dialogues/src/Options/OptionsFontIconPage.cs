/*
 * Provides the settings page for the project's item font, the item text colour and the style of
 * performance icons. Initialise loads the current font name, icon type and colour into the
 * controls and into the fields mFontName and mFontColour. The button, swatch and radio handlers
 * then change those fields and controls. SaveChanges compares the page's values with the stored
 * settings and returns an UpdateCommand carrying only the changed project properties, or null when
 * nothing differs. Accepting a colour also saves the picker's custom colour list at once through
 * OptionsDialogue.
 */
namespace TalraBex.Dialogues.Options {
    using System.Windows.Forms;
    using System.ComponentModel;
    using System;
    using System.Drawing;
    using System.Collections.Specialized;
    using TalraBex.Commands;
    using TalraBex.Common;
    using TalraBex.Controller;
    using TalraBex.ConfigLibrary;
    using TalraBex.DataModel;
    using TalraBex.DataModel.Objects;
    using TalraBex.Language;
    using static TalraBex.Dialogues.DialogueKeys;

    /// <summary>
    /// Hosted by OptionsDialogue. The page's state lives in its controls plus the two fields below,
    /// and edits are flagged either through OnChanged or by setting Dirty directly.
    /// </summary>
    public class OptionsFontIconPage : DialoguePageBase {
        private Label lblFontSettings;
        private Label lblFontPreview;
        private Button btnChangeFont;
        private Button btnResetFont;
        private IContainer components;
        private Label lblThumbSettings;
        private RadioButton radThumbs;
        private RadioButton radSmileys;
        private RadioButton radColours;
        private Label lblThumbsGraphic;
        private Label lblSmileysGraphic;
        private Label lblColoursGraphic;
        private Label lblFootnote;
        private PictureBox pbxFontColour;
        private Label lblFontColourNoneSet;
        private Label lblFontColour;
        /// <summary>
        /// Font chosen on the page. After Initialise it is never empty, because an empty project
        /// font falls back to the default font name.
        /// </summary>
        private string mFontName;
        /// <summary>
        /// Colour chosen for item text. Color.Empty means no custom colour, and that state decides
        /// the swatch colour, whether the none-set label shows and whether reset is enabled.
        /// </summary>
        private Color mFontColour;

        public OptionsFontIconPage  () : base()
        {
            this.InitializeComponent();
            this.lblFontSettings.Text = StringCache.Instance.GetString(_("2231"));
            this.lblThumbSettings.Text = StringCache.Instance.GetString(_("2232"));
            this.lblFontColour.Text = StringCache.Instance.GetString(_("2233"));
            this.radColours.Text = StringCache.Instance.GetString(_("2234"));
            this.radThumbs.Text = StringCache.Instance.GetString(_("2235"));
            this.radSmileys.Text = StringCache.Instance.GetString(_("2236"));
            this.btnChangeFont.Text = StringCache.Instance.GetString(_("2237"));
            this.btnResetFont.Text = StringCache.Instance.GetString(_("2238"));
            this.lblFootnote.Text = StringCache.Instance.GetString(_("2239"));

            DialoguePageBase.FormatSubsectionLabel(lblFontSettings);
            DialoguePageBase.FormatSubsectionLabel(lblThumbSettings);

            // The default font gives the preview something to show until Initialise replaces it
            // with the project's effective font.
            this.mFontName = ConfigLibrary.CustomSettings.Font.DefaultFontName;
            this.RefreshFontPreview();
        }

        private void RefreshFontPreview () {
            // The preview is drawn in the chosen font at 14 points and shows that font's own name,
            // so the label displays the face the user picked.
            this.lblFontPreview.BackColor = Color.White;
            this.lblFontPreview.Font = new Font(this.mFontName, 14f);
            this.lblFontPreview.Text = this.mFontName;
            this.lblFontPreview.TextAlign = ContentAlignment.MiddleCenter;
        }

        public override CommandBase SaveChanges () {
            CommandBase base2 = null;
            // Maps each changed Project property, found by reflection, to its new value; the whole
            // map is then handed to UpdateCommand together with the current project.
            ListDictionary definitions = new ListDictionary();

            // Colours is the fallback whenever neither the thumbs nor the smileys radio is
            // checked, which also covers the case where no radio is checked at all.
            PerformanceGraphics.ePerformanceImageType a = PerformanceGraphics.ePerformanceImageType.Colours;
            if (this.radThumbs.Checked) {
                a = PerformanceGraphics.ePerformanceImageType.Thumbs;
            }
            else if (this.radSmileys.Checked) {
                a = PerformanceGraphics.ePerformanceImageType.Smileys;
            }
            // The stored icon type is an int, so the enum is cast for comparison. A change adds
            // two properties: the new type and a flag set to true.
            if (ConfigLibrary.CustomSettings.Application.PerformanceIconType != (int) a) {
                definitions.Add(typeof(Project).GetProperty(_("2240")), a);
                definitions.Add(typeof(Project).GetProperty(_("2241")), true);
            }

            // The project font is compared in its effective form, where an empty custom name
            // counts as the default. With no project font and mFontName equal to the default,
            // nothing is added, so keeping the default never writes a project font.
            string projectFontName = Interface.Instance.CurrentProject.ProjectCustomFontName;
            if (string.IsNullOrEmpty(projectFontName)) {
                projectFontName = ConfigLibrary.CustomSettings.Font.DefaultFontName;
            }
            if (projectFontName != this.mFontName) {
                definitions.Add(typeof(Project).GetProperty(_("2242")), this.mFontName);
                ApplicationStateManager.Instance.ProjectFontOrColourChangeRequired = true;
            }

            // The colour is added in two cases: the ARGB values differ, or the stored has-custom
            // flag disagrees with the page. The second case catches a reset, where the flag is
            // true and mFontColour is Empty. It also catches a colour picked while none was set,
            // where the flag is false and mFontColour is not Empty. After a reset the value
            // written is Color.Empty.ToArgb(), which is 0.
            if ((ConfigLibrary.CustomSettings.Colours.DefaultItemText.ToArgb() != mFontColour.ToArgb()) || 
                (ConfigLibrary.CustomSettings.Colours.ProjectHasCustomFontColourSet == mFontColour.IsEmpty)) {
                definitions.Add(typeof(Project).GetProperty(_("2243")), mFontColour.ToArgb());
                ApplicationStateManager.Instance.ProjectFontOrColourChangeRequired = true;
            }

            // With no entries no command is built, and null is returned.
            if (definitions.Count > 0) {
                base2 = new UpdateCommand(Interface.Instance.CurrentProject, definitions);
            }
            return base2;
        }

        public override void Initialise () {
            base.Initialise();

            string currentFontName = Interface.Instance.CurrentProject.ProjectCustomFontName;
            // Same fallback as in SaveChanges: an empty project font name means the default font,
            // so the page and the comparison agree.
            this.mFontName = string.IsNullOrEmpty(currentFontName) ? ConfigLibrary.CustomSettings.Font.DefaultFontName : currentFontName;
            this.RefreshFontPreview();

            // Checking a radio raises CheckedChanged and so OnChanged; OptionsDialogue.OnLoad
            // clears Dirty once every page is initialised. A stored value outside the three types
            // matches no case and leaves the radios as they were.
            switch ((PerformanceGraphics.ePerformanceImageType) ConfigLibrary.CustomSettings.Application.PerformanceIconType)
            {
                case PerformanceGraphics.ePerformanceImageType.Colours:
                    radColours.Checked = true;
                    break;
                case PerformanceGraphics.ePerformanceImageType.Thumbs:                    
                    radThumbs.Checked = true;
                    break;
                case PerformanceGraphics.ePerformanceImageType.Smileys:
                    radSmileys.Checked = true;
                    break;
            }

            // With a custom colour set, the swatch shows it and reset is enabled. Otherwise
            // mFontColour becomes Empty and the none-set label covers the swatch.
            if (ConfigLibrary.CustomSettings.Colours.ProjectHasCustomFontColourSet)
            {
                this.mFontColour = ConfigLibrary.CustomSettings.Colours.DefaultItemText;
                this.pbxFontColour.BackColor = mFontColour;
                this.lblFontColourNoneSet.Visible = false;
                this.btnResetFont.Enabled = true;
            } else
            {
                this.mFontColour = Color.Empty;
                this.pbxFontColour.BackColor = Color.Empty;
                this.lblFontColourNoneSet.Visible = true;
                this.btnResetFont.Enabled = false;
            }
        }

        protected override void Dispose (bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Several texts assigned here are replaced later: the constructor sets the headings,
        /// radios, footnote and colour label from StringCache, and RefreshFontPreview sets the
        /// preview.
        /// </summary>
        private void InitializeComponent () {
            this.lblFontSettings = new System.Windows.Forms.Label();
            this.lblFontPreview = new System.Windows.Forms.Label();
            this.btnChangeFont = new System.Windows.Forms.Button();
            this.btnResetFont = new System.Windows.Forms.Button();
            this.lblThumbSettings = new System.Windows.Forms.Label();
            this.radThumbs = new System.Windows.Forms.RadioButton();
            this.radSmileys = new System.Windows.Forms.RadioButton();
            this.radColours = new System.Windows.Forms.RadioButton();
            this.lblThumbsGraphic = new System.Windows.Forms.Label();
            this.lblSmileysGraphic = new System.Windows.Forms.Label();
            this.lblColoursGraphic = new System.Windows.Forms.Label();
            this.lblFootnote = new System.Windows.Forms.Label();
            this.pbxFontColour = new System.Windows.Forms.PictureBox();
            this.lblFontColourNoneSet = new System.Windows.Forms.Label();
            this.lblFontColour = new System.Windows.Forms.Label();
            // Layout is suspended on the swatch and on the page while children are added, and
            // resumed at the end without forcing an immediate relayout.
            this.pbxFontColour.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblFontSettings
            // 
            this.lblFontSettings.Location = new System.Drawing.Point(2, 2);
            this.lblFontSettings.Name = _("2244");
            this.lblFontSettings.Size = new System.Drawing.Size(578, 20);
            this.lblFontSettings.TabIndex = 5;
            this.lblFontSettings.Text = _("2261");
            // 
            // lblFontPreview
            // 
            this.lblFontPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblFontPreview.Location = new System.Drawing.Point(6, 28);
            this.lblFontPreview.Name = _("2245");
            this.lblFontPreview.Size = new System.Drawing.Size(244, 50);
            this.lblFontPreview.TabIndex = 8;
            this.lblFontPreview.Text = _("2261");
            // 
            // btnChangeFont
            // 
            this.btnChangeFont.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnChangeFont.Location = new System.Drawing.Point(270, 30);
            this.btnChangeFont.Name = _("2246");
            this.btnChangeFont.Size = new System.Drawing.Size(98, 22);
            this.btnChangeFont.TabIndex = 2;
            this.btnChangeFont.Click += new System.EventHandler(this.btnChangeFont_Click);
            // 
            // btnResetFont
            // 
            this.btnResetFont.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnResetFont.Location = new System.Drawing.Point(310, 82);
            this.btnResetFont.Name = _("2247");
            this.btnResetFont.Size = new System.Drawing.Size(58, 22);
            this.btnResetFont.TabIndex = 3;
            this.btnResetFont.Click += new System.EventHandler(this.btnResetFont_Click);
            // 
            // lblThumbSettings
            // 
            this.lblThumbSettings.Location = new System.Drawing.Point(2, 110);
            this.lblThumbSettings.Name = _("2248");
            this.lblThumbSettings.Size = new System.Drawing.Size(578, 20);
            this.lblThumbSettings.TabIndex = 9;
            this.lblThumbSettings.Text = _("2261");
            // 
            // radThumbs
            // 
            this.radThumbs.Location = new System.Drawing.Point(6, 136);
            this.radThumbs.Name = _("2249");
            this.radThumbs.Size = new System.Drawing.Size(116, 24);
            this.radThumbs.TabIndex = 10;
            this.radThumbs.Text = _("2262");
            // All three radios share one handler. Switching from one radio to another raises it
            // twice, once for each radio whose state flips.
            this.radThumbs.CheckedChanged += new System.EventHandler(this.PerformanceRadioButtons_CheckedChanged);
            // 
            // radSmileys
            // 
            this.radSmileys.Location = new System.Drawing.Point(6, 164);
            this.radSmileys.Name = _("2250");
            this.radSmileys.Size = new System.Drawing.Size(116, 24);
            this.radSmileys.TabIndex = 11;
            this.radSmileys.Text = _("2263");
            this.radSmileys.CheckedChanged += new System.EventHandler(this.PerformanceRadioButtons_CheckedChanged);
            // 
            // radColours
            // 
            this.radColours.Location = new System.Drawing.Point(6, 192);
            this.radColours.Name = _("2251");
            this.radColours.Size = new System.Drawing.Size(116, 24);
            this.radColours.TabIndex = 12;
            this.radColours.Text = _("2264");
            this.radColours.CheckedChanged += new System.EventHandler(this.PerformanceRadioButtons_CheckedChanged);
            // 
            // lblThumbsGraphic
            // 
            this.lblThumbsGraphic.Location = new System.Drawing.Point(138, 136);
            this.lblThumbsGraphic.Name = _("2252");
            this.lblThumbsGraphic.Size = new System.Drawing.Size(134, 24);
            this.lblThumbsGraphic.TabIndex = 13;
            // 
            // lblSmileysGraphic
            // 
            this.lblSmileysGraphic.Location = new System.Drawing.Point(138, 164);
            this.lblSmileysGraphic.Name = _("2253");
            this.lblSmileysGraphic.Size = new System.Drawing.Size(134, 24);
            this.lblSmileysGraphic.TabIndex = 14;
            // 
            // lblColoursGraphic
            // 
            this.lblColoursGraphic.Location = new System.Drawing.Point(138, 192);
            this.lblColoursGraphic.Name = _("2254");
            this.lblColoursGraphic.Size = new System.Drawing.Size(134, 24);
            this.lblColoursGraphic.TabIndex = 15;
            // 
            // lblFootnote
            // 
            this.lblFootnote.Location = new System.Drawing.Point(8, 404);
            this.lblFootnote.Name = _("2255");
            this.lblFootnote.Size = new System.Drawing.Size(564, 60);
            this.lblFootnote.TabIndex = 19;
            this.lblFootnote.Text = _("2261");
            // 
            // pbxFontColour
            // 
            this.pbxFontColour.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            // The none-set label sits inside the swatch and docks to fill it, so while it is
            // visible it hides the swatch colour.
            this.pbxFontColour.Controls.Add(this.lblFontColourNoneSet);
            this.pbxFontColour.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbxFontColour.Location = new System.Drawing.Point(270, 82);
            this.pbxFontColour.Name = _("2256");
            this.pbxFontColour.Size = new System.Drawing.Size(24, 24);
            this.pbxFontColour.TabIndex = 20;
            this.pbxFontColour.TabStop = false;
            this.pbxFontColour.Click += new System.EventHandler(this.pbxFontColour_Click);
            // 
            // lblFontColourNoneSet
            // 
            this.lblFontColourNoneSet.BackColor = System.Drawing.SystemColors.Control;
            this.lblFontColourNoneSet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblFontColourNoneSet.Location = new System.Drawing.Point(0, 0);
            this.lblFontColourNoneSet.Name = _("2257");
            this.lblFontColourNoneSet.Size = new System.Drawing.Size(22, 22);
            this.lblFontColourNoneSet.TabIndex = 0;
            this.lblFontColourNoneSet.Text = _("2258");
            this.lblFontColourNoneSet.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // The label's Click goes to the swatch handler, so clicking the label still opens the
            // colour picker.
            this.lblFontColourNoneSet.Click += new System.EventHandler(this.pbxFontColour_Click);
            // 
            // lblFontColour
            // 
            this.lblFontColour.Location = new System.Drawing.Point(8, 84);
            this.lblFontColour.Name = _("2259");
            this.lblFontColour.Size = new System.Drawing.Size(242, 20);
            this.lblFontColour.TabIndex = 21;
            this.lblFontColour.Text = _("2259");
            // 
            // OptionsFontIconPage
            // 
            this.Controls.Add(this.lblFontColour);
            this.Controls.Add(this.pbxFontColour);
            this.Controls.Add(this.lblFootnote);
            this.Controls.Add(this.lblColoursGraphic);
            this.Controls.Add(this.lblSmileysGraphic);
            this.Controls.Add(this.lblThumbsGraphic);
            this.Controls.Add(this.radColours);
            this.Controls.Add(this.radSmileys);
            this.Controls.Add(this.radThumbs);
            this.Controls.Add(this.lblThumbSettings);
            this.Controls.Add(this.lblFontPreview);
            this.Controls.Add(this.lblFontSettings);
            this.Controls.Add(this.btnChangeFont);
            this.Controls.Add(this.btnResetFont);
            this.Name = _("2260");
            this.Size = new System.Drawing.Size(582, 472);
            // Each repaint of the page redraws the icon samples through Page_Paint.
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Page_Paint);
            this.pbxFontColour.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void btnChangeFont_Click (object sender, EventArgs e) {
            // The picker starts on the current font, and any result other than Cancel is taken as
            // acceptance.
            SimpleFontPickerDialog dialog = new SimpleFontPickerDialog();
            dialog.FontName = this.mFontName;
            if (dialog.ShowDialog() != DialogResult.Cancel) {
                this.mFontName = dialog.FontName;
                this.RefreshFontPreview();
                // Font changes go through OnChanged, whereas the colour handlers set Dirty
                // directly.
                this.OnChanged();
            }
        }

        private void btnResetFont_Click (object sender, EventArgs e) {
            // Clearing to Color.Empty makes SaveChanges see the stored custom flag disagree with
            // the page, so a reset is written. Reset is then disabled because there is nothing
            // left to clear.
            this.pbxFontColour.BackColor = Color.Empty;
            this.mFontColour = Color.Empty;
            this.lblFontColourNoneSet.Visible = true;
            this.Dirty = true;
            this.btnResetFont.Enabled = false;
        }

        private void Page_Paint (object sender, PaintEventArgs e) {
            // The images are rendered on every paint of the page, not drawn once, so they follow
            // each repaint.
            PerformanceGraphics.RenderImagesToLabel(this.lblThumbsGraphic, PerformanceGraphics.ePerformanceImageType.Thumbs);
            PerformanceGraphics.RenderImagesToLabel(this.lblSmileysGraphic, PerformanceGraphics.ePerformanceImageType.Smileys);
            PerformanceGraphics.RenderImagesToLabel(this.lblColoursGraphic, PerformanceGraphics.ePerformanceImageType.Colours);
        }

        private void PerformanceRadioButtons_CheckedChanged (object sender, EventArgs e) {
            this.OnChanged();
        }

        private void pbxFontColour_Click (object sender, EventArgs e) {
            using (ColorDialog dialog = new ColorDialog()) {
                // The picker's custom colour slots come from config, and any stored entry that
                // failed to parse arrives as 0.
                dialog.CustomColors = OptionsDialogue.GetCustomColours();
                // Seeding with the swatch colour means that when no custom colour is set, the
                // picker starts from Color.Empty.
                dialog.Color = this.pbxFontColour.BackColor;
                if (dialog.ShowDialog() != DialogResult.Cancel) {
                    // The custom colour list is written to config as soon as the picker is
                    // accepted, apart from SaveChanges, so it does not depend on this page's
                    // changes being saved.
                    OptionsDialogue.SetCustomColours(dialog.CustomColors);
                    this.pbxFontColour.BackColor = dialog.Color;
                    this.mFontColour = dialog.Color;
                    this.lblFontColourNoneSet.Visible = false;
                    this.Dirty = true;
                    // A colour now exists, so reset becomes available and the none-set label is
                    // hidden above.
                    this.btnResetFont.Enabled = true;
                }
            }
        }
    }
}
