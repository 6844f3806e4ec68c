/*
 * Builds the tabbed options dialogue from eight settings pages and keeps the list of custom
 * colours that colour pickers share. The constructor creates each page hidden and declares two tab
 * sections with their items. It then attaches each page to an item by key and picks the default
 * tab. On load, each page is initialised from the current settings while Initialising is set.
 * Every page's Dirty flag is then cleared, so loading alone does not count as an edit.
 * GetCustomColours and SetCustomColours read and write the same config key.
 */
namespace TalraBex.Dialogues.Options {
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;
    using TalraBex.Commands;
    using TalraBex.Controller;
    using TalraBex.Language;
    using TalraBex.DataModel;
    using TalraBex.Dialogues.ControlFormat;
    using static TalraBex.Dialogues.DialogueKeys;

    public class OptionsDialogue : ControlFormatTabbedDialogueBase {
        private IContainer components;
        private OptionsGeneralPage usrGeneralPage;
        private OptionsTerminologyPage usrTerminologyPage;
        private OptionsFontIconPage usrFontIconPage;
        private OptionsMailAndCalendarPage usrMailPage;
        private OptionsSpellingPage usrSpellingPage;
        private OptionsLogoPage usrLogoPage;
        private OptionsColoursPage usrColoursPage;
        private OptionsPowerpointPage usrPowerpointPage;

        public OptionsDialogue () : base()
        {
            this.InitializeComponent();
            this.Text = StringCache.Instance[_("2196")];

            this.usrGeneralPage = new OptionsGeneralPage() {Visible = false};
            this.usrTerminologyPage = new OptionsTerminologyPage() {Visible = false};
            this.usrFontIconPage = new OptionsFontIconPage() {Visible = false};
            this.usrSpellingPage = new OptionsSpellingPage() {Visible = false};
            this.usrMailPage = new OptionsMailAndCalendarPage() {Visible = false};
            this.usrLogoPage = new OptionsLogoPage() {Visible = false};
            this.usrColoursPage = new OptionsColoursPage() {Visible = false};
            this.usrPowerpointPage = new OptionsPowerpointPage() {Visible = false};

            // Each item names its section by the key given to AddTabSection; the first section
            // gets three items and the second six.
            this.AddTabSection(_("2197"), StringCache.Instance[_("1006")]);
            this.AddTabItem(_("2198"), _("2197"), StringCache.Instance[_("2199")]);
            this.AddTabItem(_("2200"), _("2197"), StringCache.Instance[_("2201")]);
            this.AddTabItem(_("2202"), _("2197"), StringCache.Instance[_("2203")]);

            this.AddTabSection(_("2204"), StringCache.Instance[_("2205")]);
            this.AddTabItem(_("2206"), _("2204"), StringCache.Instance[_("2207")]);
            this.AddTabItem(_("2208"), _("2204"), StringCache.Instance[_("2209")]);
            this.AddTabItem(_("2210"), _("2204"), StringCache.Instance[_("2211")]);
            this.AddTabItem(_("2212"), _("2204"), StringCache.Instance[_("2213")]);
            this.AddTabItem(_("2214"), _("2204"), StringCache.Instance[_("2215")]);
            this.AddTabItem(_("2216"), _("2204"), StringCache.Instance[_("2217")]);

            // Pages are tied to tab items by the key used in AddTabItem, and this order differs
            // from the tab order, so match a page to its tab by key, not by position.
            this.RegisterControl(_("2198"), this.usrGeneralPage, StringCache.Instance[_("2218")]);
            this.RegisterControl(_("2206"), this.usrTerminologyPage, StringCache.Instance[_("2219")]);
            this.RegisterControl(_("2200"), this.usrSpellingPage, StringCache.Instance[_("2220")]);
            this.RegisterControl(_("2210"), this.usrFontIconPage, StringCache.Instance[_("2221")]);
            this.RegisterControl(_("2202"), this.usrMailPage, StringCache.Instance[_("2222")]);
            this.RegisterControl(_("2212"), this.usrLogoPage, StringCache.Instance[_("2223")]);
            this.RegisterControl(_("2208"), this.usrColoursPage, StringCache.Instance[_("2224")]);
            this.RegisterControl(_("2214"), this.usrPowerpointPage, StringCache.Instance[_("2225")]);

            // The default tab is the item the general page is registered under.
            this.SetDefaultTab(_("2198"));
        }

        public override string GetHelpString () {
            return "pmg_opt_overview.htm";
        }

        protected override void OnLoad (EventArgs e) {
            // Initialising stays true across base.OnLoad and every page's Initialise call, and is
            // cleared only after the Dirty flags are reset.
            this.Initialising = true;
            base.OnLoad(e);
            // Page Initialise calls can set controls that raise change events; the font and icon
            // page, for example, checks a radio button whose handler calls OnChanged.
            this.usrGeneralPage.Initialise();
            this.usrTerminologyPage.Initialise();
            this.usrSpellingPage.Initialise();
            this.usrMailPage.Initialise();
            this.usrColoursPage.Initialise();
            this.usrFontIconPage.Initialise();
            this.usrPowerpointPage.Initialise();
            this.usrLogoPage.Initialise();

            // need to re-zero these after initialisation - it's not correct any more
            this.usrGeneralPage.Dirty = false;
            this.usrTerminologyPage.Dirty = false;
            this.usrFontIconPage.Dirty = false;
            this.usrMailPage.Dirty = false;
            this.usrSpellingPage.Dirty = false;
            this.usrLogoPage.Dirty = false;
            this.usrColoursPage.Dirty = false;
            this.usrPowerpointPage.Dirty = false;
            this.Initialising = false;
        }

        protected override void Dispose (bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        internal static int[] GetCustomColours () {
            // An empty stored string yields an empty array rather than an array with a single zero
            // entry.
            string lsKey = ConfigLibrary.Config.Instance.ReadString(_("2226"), "", "", false);
            if (lsKey.Length == 0) {
                return new int[0];
            }
            else {
                // Each comma-separated piece becomes one entry, and a piece that fails to parse
                // stays 0. For example "255,x,16" gives [255, 0, 16], so the array length always
                // equals the piece count.
                string[] lsArray = lsKey.Split(new char[] { ',' });
                int[] lAll = new int[lsArray.Length];
                for (int index = 0; index < lsArray.Length; index++) {
                    try {
                        lAll[index] = int.Parse(lsArray[index]);
                    }
                    catch (Exception) {
                        // do nothing - we are doing this to catch the odd crash caused by messed up entries
                    }
                }
                return lAll;
            }
        }

        internal static void SetCustomColours (int[] lCustomColours) {
            // Each colour is written as decimal integer text and joined into one string, stored
            // under the same key that GetCustomColours reads back and splits on commas.
            string[] lColourArray = new string[lCustomColours.Length];
            for (int i = 0; i < lCustomColours.Length; i++) {
                lColourArray[i] = lCustomColours[i].ToString();
            }
            string lsString = string.Join(_("2229"), lColourArray);
            ConfigLibrary.Config.Instance.WriteString(_("2226"), "", lsString, false);
        }

        private void InitializeComponent () {
            // The container only gives Dispose something to release; nothing is added to it here.
            this.components = new System.ComponentModel.Container();
        }
    }
}
