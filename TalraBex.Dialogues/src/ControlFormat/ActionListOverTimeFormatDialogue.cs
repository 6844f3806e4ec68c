/*
 * Builds the tabbed format dialogue for the action-list-over-time control. The constructor creates
 * seven option pages and groups them under two tab sections: three timescale-related items and
 * four general items. Each page is bound to its tab key together with a localised help string. The
 * Display page's TypeChanged event is routed to the Timescale page's ALOTTypeChanged, so choosing
 * a timescale type there changes the date-range limits on the Timescale page. The Timescale page
 * also receives the Working Week page in its constructor and reads that page's week start when it
 * saves.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using TalraBex.Common;

namespace TalraBex.Dialogues.ControlFormat
{
	/// <summary>
	/// Summary description for ActionListOverTimeFormatDialogue.
	/// </summary>
	public class ActionListOverTimeFormatDialogue : ControlFormatTabbedDialogueBase
	{
		#region Private members

		/// <summary>
		/// Both font pages use one class and differ only in the state property each edits, which
		/// the constructor assigns.
		/// </summary>
		private FontChooserPage usrFont;
		private FontChooserPage usrGroupFont;
		private ActionListOverTimeDateFormatPage usrDateFormat;
		private ActionListOverTimeDisplayPage usrDisplay;
		private ActionListOverTimeTimescalePage usrTimescale;
		private ActionListOverTimeTimescaleDateFormatPage usrTimescaleDateFormat;
		private ActionListOverTimeWorkingWeekPage usrWorkingWeek;

		#endregion

		/// <summary>
		/// Designer container created by InitializeComponent and released in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public ActionListOverTimeFormatDialogue()
		{
			InitializeComponent();

			// Font...
			usrFont = new FontChooserPage();
			// Every page is created hidden before it is registered with a tab.
			usrFont.Visible = false;
			// The font page is pointed at its state property by reflection, and GetProperty
			// returns null when no public property has that name, so these strings must track the
			// property names on the state class.
			usrFont.FontProperty = typeof( TalraBex.DataModel.UIState.ActionListOverTimeControlState ).GetProperty( "EventFont" );

			// Group Font...
			usrGroupFont = new FontChooserPage();
			usrGroupFont.FontProperty = typeof( TalraBex.DataModel.UIState.ActionListOverTimeControlState ).GetProperty( "RowHeaderFont" );
			usrGroupFont.Visible = false;

			// Date Format...
			usrDateFormat = new ActionListOverTimeDateFormatPage();
			usrDateFormat.Visible = false;

			// Display...
			usrDisplay = new ActionListOverTimeDisplayPage();
			usrDisplay.Visible = false;

			// Working Week...
			usrWorkingWeek = new ActionListOverTimeWorkingWeekPage();
			usrWorkingWeek.Visible = false;

			// Timescale...
			usrTimescale = new ActionListOverTimeTimescalePage( usrWorkingWeek );
			usrTimescale.Visible = false;

			// Timescale Date Format...
			usrTimescaleDateFormat = new ActionListOverTimeTimescaleDateFormatPage();
			usrTimescaleDateFormat.Visible = false;

			// Add TabSections and TabItems...
			if( !DesignMode )
			{
				// Tabs, title and page bindings are set up only when DesignMode is false, and all
				// visible text is looked up in the string cache by key.
				Text = TalraBex.Language.StringCache.Instance[ "$$DialoguesControlFormat_Title_ActionListOverTimeFormat" ];
				// Each section is added before the items that name it as their parent, and every
				// item key here must match a key passed to RegisterControl below.
				AddTabSection( "TslteTabSection_Controls", TalraBex.Language.StringCache.Instance[ "$$DialoguesControlFormat_Label_Controls" ] );
				AddTabItem( "TslteTabItem_Timescale", "TslteTabSection_Controls", TalraBex.Language.StringCache.Instance[ "$$DialoguesControlFormat_Label_Timescale" ] );
				AddTabItem( "TslteTabItem_Timescale_Date_Formats", "TslteTabSection_Controls", TalraBex.Language.StringCache.Instance[ "$$DialoguesControlFormat_Label_TimescaleDateFormats" ] );
				AddTabItem( "TslteTabItem_Working_Week", "TslteTabSection_Controls", TalraBex.Language.StringCache.Instance[ "$$DialoguesControlFormat_Label_WorkingWeek" ] );
				AddTabSection( "TslteTabSection_General", TalraBex.Language.StringCache.Instance[ "$$DialoguesControlFormat_Label_General" ] );
				AddTabItem( "TslteTabItem_Display", "TslteTabSection_General", TalraBex.Language.StringCache.Instance[ "$$DialoguesControlFormat_Label_Display" ] );
				AddTabItem( "TslteTabItem_Text", "TslteTabSection_General", TalraBex.Language.StringCache.Instance[ "$$DialoguesControlFormat_Label_Text" ] );
				AddTabItem( "TslteTabItem_Group_Text", "TslteTabSection_General", TalraBex.Language.StringCache.Instance[ "$$DialoguesControlFormat_Label_GroupText" ] );
				AddTabItem( "TslteTabItem_Date_Formats", "TslteTabSection_General", TalraBex.Language.StringCache.Instance[ "$$DialoguesControlFormat_Label_DateFormats" ] );

				//
				// Assign UserControls to TabItems...
				RegisterControl( "TslteTabItem_Timescale_Date_Formats", usrTimescaleDateFormat, TalraBex.Language.StringCache.Instance[ "$$DialoguesControlFormat_Help_TimescaleDateFormats" ] );
				// Registration order differs from tab order because each page is matched to its
				// tab only by the item key string.
				RegisterControl( "TslteTabItem_Working_Week", usrWorkingWeek, TalraBex.Language.StringCache.Instance[ "$$DialoguesControlFormat_Help_WorkingWeek" ] );
				RegisterControl( "TslteTabItem_Display", usrDisplay, TalraBex.Language.StringCache.Instance[ "$$DialoguesControlFormat_Help_Display" ] );
				RegisterControl( "TslteTabItem_Timescale", usrTimescale, TalraBex.Language.StringCache.Instance[ "$$DialoguesControlFormat_Help_Timescale" ] );
				RegisterControl( "TslteTabItem_Text", usrFont, TalraBex.Language.StringCache.Instance[ "$$DialoguesControlFormat_Help_Text" ] );
				RegisterControl( "TslteTabItem_Group_Text", usrGroupFont, TalraBex.Language.StringCache.Instance[ "$$DialoguesControlFormat_Help_GroupText" ] );
				RegisterControl( "TslteTabItem_Date_Formats", usrDateFormat, TalraBex.Language.StringCache.Instance[ "$$DialoguesControlFormat_Help_DateFormats" ] );

				// Set the default tab...
				SetDefaultTab( "TslteTabItem_Display" );

				// Setter for Timeline
				usrDisplay.TypeChanged += new ActionListOverTimeDisplayPage.ALOTTypeChanged( usrTimescale.ALOTTypeChanged );
			}

		}

		/// <summary>
		/// The designer container is disposed only when disposing is true, and the base class is
		/// disposed in both cases.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		/// <summary>
		/// Returns a fixed help-topic key and writes two debug trace lines on every call.
		/// </summary>
		public override String GetHelpString()
		{
			TalraBex.Utils.Trace.Trace.Write( TalraBex.Utils.Trace.eTraceLevel.DEBUG,"ActionListOverTimeFormatDialogue::GetHelpString Turned Off" );

			TalraBex.Utils.Trace.Trace.Write( TalraBex.Utils.Trace.eTraceLevel.DEBUG,"Now using the PROXHELP helper class." );
			return "PROXHELP_VIEW_ACTION_LIST_OVER_TIME_CUSTOMIZING_THE";
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion


	}
}
