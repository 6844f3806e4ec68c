/*
 * Builds a formatting dialogue for the activity group detail timeline by creating ten option pages
 * and attaching each to a named tab item in the tabbed base dialogue. The constructor first runs
 * the designer layout, then declares three tab sections, adds ten items under them, and registers
 * one page per item key with localized help text. Item keys are plain strings that must match
 * exactly across AddTabSection, AddTabItem, RegisterControl and SetDefaultTab. Dispose releases
 * the designer container, if there is one, before handing off to the base class.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace TalraBex.Dialogues.ControlFormat
{
	/// <summary>
	/// Timeline format dialogue, contains specific tabbed format areas
	/// </summary>
	public class ActivityGroupDetailTimelineFormatDialogue : ControlFormatTabbedDialogueBase
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Constructor
		/// </summary>
		public ActivityGroupDetailTimelineFormatDialogue() : base()
		{
			// The same trace message is written at the start and the end of the constructor, so
			// the pair brackets the time spent building the pages.
			Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.heavy_events, "ActivityGroupDetailTimelineFormatDialogue");
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Setting the title after InitializeComponent replaces the designer's fixed caption
            // with the localized one.
            this.Text = Language.StringCache.Instance["TalraBex.Dialogues.ControlFormat.ActivityGroupDetailTimelineFormatDialogue.Dialogue.Title"];

            // Every page below is created with Visible set to false before it is registered with
            // the base dialogue.
            ActivityGroupDetailTimelineFormatViewPage viewPage = new ActivityGroupDetailTimelineFormatViewPage();
            viewPage.Visible = false;

            // The fonts page and the rows page both receive the activity group detail control
            // type, so their settings apply to that control.
            TimelineControlFormatFontsPage timelineFormatFontsPage = new TimelineControlFormatFontsPage(DataModel.UIState.eControlType.activityGroupDetail);
			timelineFormatFontsPage.Visible = false;

            TimescaleFormatWorkingWeekPage timescaleFormatWorkingWeekPage = new TimescaleFormatWorkingWeekPage();
            timescaleFormatWorkingWeekPage.Visible = false;

            TimescaleFormatRowsPage timescaleFormatRowsPage = new TimescaleFormatRowsPage(DataModel.UIState.eControlType.activityGroupDetail);
            timescaleFormatRowsPage.Visible = false;
            // Row checkboxes are disabled on the rows page before it is registered under the
            // ActivityTimescale item.
            timescaleFormatRowsPage.DisableRowCheckBoxes();

            TimelineControlFormatGridsPage timelineControlFormatGridsPage = new TimelineControlFormatGridsPage();
			timelineControlFormatGridsPage.Visible = false;

			GridControlFormatDatePage gridControlFormatDatePage = new GridControlFormatDatePage();
			gridControlFormatDatePage.Visible = false;

			GridControlFormatColumnChooserPage gridFormatColumnChooserPage = new GridControlFormatColumnChooserPage();
			gridFormatColumnChooserPage.Visible = false;

			FontChooserPage fontChooserPage = new FontChooserPage();
			fontChooserPage.Visible = false;

            // A second FontChooserPage instance is used so that it can edit a project-level font
            // independently of the timeline font page.
            FontChooserPage projFontChooserPage = new FontChooserPage();
            projFontChooserPage.Visible = false;
            projFontChooserPage.ProjectFont = true;
            // The property is found by reflection from its name string, so GetProperty returns
            // null if Project has no public property with exactly this name.
            projFontChooserPage.FontProperty = typeof(DataModel.Objects.Project).GetProperty("ProjectControlFormatFiscalKeyLabelFont");

			ActivityGroupDetailBulletsPage bulletsPage = new ActivityGroupDetailBulletsPage();
			bulletsPage.Visible = false;

            // We do this here as it will fly in the face of commandname-based decision making if we place it inside one of our more generic
            // classes.
            AddTabSection("ActivitityGroupDetailTimeline",
                Language.StringCache.Instance["TalraBex.Dialogues.ControlFormat.ActivityGroupDetailTimelineFormatDialogue.Tab.ActivityGroupDetailTimelineFormatGroup.Name"]);
            // The section key is spelled ActivitityGroupDetailTimeline in both calls, and the item
            // finds its parent section only because the two strings match.
            AddTabItem("ActivityGroupDetailTimelineBullets", "ActivitityGroupDetailTimeline", Language.StringCache.Instance["TalraBex.Dialogues.ControlFormat.ActivityGroupDetailTimelineFormatDialogue.Tab.ActivityGroupDetailBullets.Name"]);

            AddTabSection("Activity",
                Language.StringCache.Instance["TalraBex.Dialogues.ControlFormat.ActivityGroupDetailTimelineFormatDialogue.Tab.ActivitiesGroup.Name"]);
            // The five Activity items appear in the order they are added here, not in the order
            // the pages were created.
            AddTabItem("ActivityTimescale", "Activity", Language.StringCache.Instance["TalraBex.Dialogues.ControlFormat.ActivityGroupDetailTimelineFormatDialogue.Tab.ActivityTimescale.Name"]);
            AddTabItem("GanttDisplayOptions", "Activity", Language.StringCache.Instance["TalraBex.Dialogues.ControlFormat.ActivityGroupDetailTimelineFormatDialogue.Tab.GanttDisplayOptions.Name"]);
            AddTabItem("TimelineGrids", "Activity", Language.StringCache.Instance["TalraBex.Dialogues.ControlFormat.ActivityGroupDetailTimelineFormatDialogue.Tab.TimelineGrids.Name"]);
            AddTabItem("GanttTimescale", "Activity", Language.StringCache.Instance["TalraBex.Dialogues.ControlFormat.ActivityGroupDetailTimelineFormatDialogue.Tab.GanttTimescale.Name"]);
            AddTabItem("ActivityGroupDetailFormatFonts", "Activity", Language.StringCache.Instance["TalraBex.Dialogues.ControlFormat.ActivityGroupDetailTimelineFormatDialogue.Tab.ActivityGroupDetailFormatFonts.Name"]);

            // The Fonts section also holds the column chooser and the date format items alongside
            // the two font items.
            AddTabSection("Fonts", TalraBex.Language.StringCache.Instance["TalraBex.Dialogues.ControlFormat.ActivityGroupDetailTimelineFormatDialogue.Tab.Fonts.Name"]);
            AddTabItem("GridFormatColumnChooser", "Fonts", Language.StringCache.Instance["TalraBex.Dialogues.ControlFormat.ActivityGroupDetailTimelineFormatDialogue.Tab.GridFormatColumnChooser.Name"]);
            AddTabItem("FormatFiscalKeyLabelFont", "Fonts", Language.StringCache.Instance["TalraBex.Dialogues.ControlFormat.ActivityGroupDetailTimelineFormatDialogue.Tab.FormatFiscalKeyLabelFont.Name"]);
            AddTabItem("TimelineFormatFonts", "Fonts", Language.StringCache.Instance["TalraBex.Dialogues.ControlFormat.ActivityGroupDetailTimelineFormatDialogue.Tab.TimelineFormatFonts.Name"]);
            AddTabItem("GridFormatDate", "Fonts", Language.StringCache.Instance["TalraBex.Dialogues.ControlFormat.ActivityGroupDetailTimelineFormatDialogue.Tab.GridFormatDate.Name"]);

			// Each RegisterControl pairs one item key with one page, and all ten items added above
			// are registered exactly once.
			RegisterControl("ActivityGroupDetailTimelineBullets", bulletsPage, Language.StringCache.Instance["TalraBex.Dialogues.ControlFormat.ActivityGroupDetailTimelineFormatDialogue.Tab.ActivityGroupDetailTimelineFormatGroup.HelpText"]);
			// The GanttTimescale item shows the view page, while the ActivityTimescale item is
			// registered to the rows page further down.
			RegisterControl("GanttTimescale", viewPage, Language.StringCache.Instance["TalraBex.Dialogues.ControlFormat.ActivityGroupDetailTimelineFormatDialogue.Tab.ActivityGroupDetailTimelineFormatTimescale.HelpText"]);
			RegisterControl("TimelineGrids", timelineControlFormatGridsPage, Language.StringCache.Instance["TalraBex.Dialogues.ControlFormat.ActivityGroupDetailTimelineFormatDialogue.Tab.ActivityGroupDetailTimelineFormatGrids.HelpText"]);
            // The GanttDisplayOptions item is registered to the working week page.
            RegisterControl("GanttDisplayOptions", timescaleFormatWorkingWeekPage, Language.StringCache.Instance["TalraBex.Dialogues.ControlFormat.ActivityGroupDetailTimelineFormatDialogue.Tab.TimescaleFormatWorkingWeek.HelpText"]);
            RegisterControl("ActivityGroupDetailFormatFonts", timelineFormatFontsPage, Language.StringCache.Instance["TalraBex.Dialogues.ControlFormat.ActivityGroupDetailTimelineFormatDialogue.Tab.ActivityGroupDetailFormatFonts.HelpText"]);
            RegisterControl("ActivityTimescale", timescaleFormatRowsPage, Language.StringCache.Instance["TalraBex.Dialogues.ControlFormat.ActivityGroupDetailTimelineFormatDialogue.Tab.TimelineFormatRows.HelpText"]);
            RegisterControl("GridFormatColumnChooser", gridFormatColumnChooserPage, Language.StringCache.Instance["TalraBex.Dialogues.ControlFormat.ActivityGroupDetailTimelineFormatDialogue.Tab.GridFormatColumnChooser.HelpText"]);
            RegisterControl("GridFormatDate", gridControlFormatDatePage, Language.StringCache.Instance["TalraBex.Dialogues.ControlFormat.ActivityGroupDetailTimelineFormatDialogue.Tab.GridFormatDate.HelpText"]);
            RegisterControl("TimelineFormatFonts", fontChooserPage, Language.StringCache.Instance["TalraBex.Dialogues.ControlFormat.ActivityGroupDetailTimelineFormatDialogue.Tab.TimelineFormatFonts.HelpText"]);
            RegisterControl("FormatFiscalKeyLabelFont", projFontChooserPage, Language.StringCache.Instance["TalraBex.Dialogues.ControlFormat.ActivityGroupDetailTimelineFormatDialogue.Tab.FormatFiscalKeyLabelFont.HelpText"]);

            // Set the default tab to the tab that governs control format
            SetDefaultTab("GanttTimescale");

			// This closing trace entry is reached only if every page constructor and registration
			// above completed without throwing.
			Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.heavy_events, "ActivityGroupDetailTimelineFormatDialogue");
		}


		/// <summary>
		/// Gets HelpString for the dialogue.
		/// </summary>
		/// <returns></returns>
		public override string GetHelpString()
		{
            // Returns the resource key itself without resolving it through StringCache, unlike the
            // title and tab names set in the constructor.
            return "TalraBex.Dialogues.ControlFormat.ActivityGroupDetailTimelineFormatDialogue.HelpString.Label";
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// InitializeComponent never assigns components, so the null check stops a
			// NullReferenceException when disposing.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			// The base Dispose is called whether or not disposing is true, so the controls and
			// pages held by the base dialogue are still released.
			base.Dispose( disposing );
		}

		#region Windows Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// stripPages
			// 
			this.stripPages.Location = new System.Drawing.Point(360, 536);
			this.stripPages.Name = "stripPages";
			this.stripPages.Size = new System.Drawing.Size(398, 480);
			// 
			// btnCancel
			// 
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 55;
			// 
			// btnOK
			// 
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 54;
			// 
			// ActivityGroupDetailTimelineFormatDialogue
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(778, 544);
			this.Name = "ActivityGroupDetailTimelineFormatDialogue";
			this.Text = "Format the Timeline";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
