using System;

using TalraBex.DataModel.UIState;
using TalraBex.Language;
using TalraBex.Utils.Trace;
using Tags = TalraBex.Constants.Language.Tags;

namespace TalraBex.Dialogues.ControlFormat
{
	/// <summary>
	/// Format dialogue of the grid views (action list, activity group summary, contacts, issue log,
	/// status report): the columns shown, the date format and the grid font, each on its own page.
	/// </summary>
	public class GridControlFormatDialogue : ControlFormatTabbedDialogueBase
	{
		private GridControlFormatColumnChooserPage usrColumns;
		private GridControlFormatDatePage usrDateFormat;
		private FontChooserPage usrFont;

		public GridControlFormatDialogue(eControlType xiControlType) : base()
		{
			Trace.Write(eTraceLevel._120_METHODS, "GridControlFormatDialogue.GridControlFormatDialogue()-->");

			this.Text = StringCache.Instance[TitleTag(xiControlType)];

			usrColumns = new GridControlFormatColumnChooserPage();
			usrColumns.Visible = false;
			usrDateFormat = new GridControlFormatDatePage();
			usrDateFormat.Visible = false;
			usrFont = new FontChooserPage();
			usrFont.Visible = false;
			usrFont.Caption = StringCache.Instance[Tags.DIALOGUE_GRID_FONT_CAPTION];
			usrFont.FontProperty = typeof(GridControlState).GetProperty(nameof(GridControlState.ControlFont));

			AddTabSection("GridSection", StringCache.Instance[Tags.DIALOGUE_AGD_GRIDSECTION]);
			AddTabItem("GridColumns", "GridSection", StringCache.Instance[Tags.DIALOGUE_AGD_COLUMNSTAB]);
			AddTabItem("GridDateFormat", "GridSection", StringCache.Instance[Tags.DIALOGUE_AGD_DATEFORMATTAB]);
			AddTabItem("GridFont", "GridSection", StringCache.Instance[Tags.DIALOGUE_GRID_FONT_CAPTION]);

			RegisterControl("GridColumns", usrColumns, StringCache.Instance[Tags.DIALOGUE_AGD_COLUMNSTAB]);
			RegisterControl("GridDateFormat", usrDateFormat, StringCache.Instance[Tags.DIALOGUE_AGD_DATEFORMATTITLE]);
			RegisterControl("GridFont", usrFont, StringCache.Instance[Tags.DIALOGUE_GRID_FONT_FOOTNOTE]);

			SetDefaultTab("GridColumns");

			Trace.Write(eTraceLevel._120_METHODS, "GridControlFormatDialogue.GridControlFormatDialogue()<--");
		}

		public override string GetHelpString()
		{
			return TalraBex.Constants.HelpStrings.GRID_FORMAT_DIALOGUE;
		}

		/// <summary>
		/// The title of the dialogue for the grid of each view.
		/// </summary>
		private static string TitleTag(eControlType xiControlType)
		{
			switch (xiControlType)
			{
				case eControlType.ActivityGroupSummary:
					return Tags.DIALOGUE_GRID_AGS_TITLE;
				case eControlType.ContactList:
					return Tags.DIALOGUE_GRID_CONTACT_TITLE;
				case eControlType.IssueLog:
					return Tags.DIALOGUE_GRID_ISSUELOG_TITLE;
				case eControlType.ProjectStatusReport:
				case eControlType.ProjectStatusReportAG:
				case eControlType.ProjectStatusReportMilestone:
					return Tags.DIALOGUE_GRID_PSR_TITLE;
				default:
					return Tags.DIALOGUE_GRID_ACTIONLIST_TITLE;
			}
		}
	}
}
