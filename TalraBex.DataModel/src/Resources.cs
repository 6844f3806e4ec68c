using System;
using System.Collections;

namespace TalraBex.DataModel
{
	/// <summary>
	/// The DataModel's own texts: the default titles of a new project and the save errors, the
	/// suffix of the backup kept while a project file is rewritten, and, by name, the texts of the
	/// control states (the names their change events carry are the names of their properties).
	/// </summary>
	internal sealed class Resources
	{
		private Resources()
		{
		}

		internal const string UNDO_SUFFIX = ".undo";
		internal const string DEFAULT_PROJECT_TITLE = "New Project";
		internal const string DEFAULT_SUBACTIVITYGROUP_TITLE = " - Activities";
		internal const string ERROR__PROJECT_SAVE_FAILED = "The project could not be saved.";
		internal const string ERROR__PROJECT_AUTOSAVE_FAILED = "The project could not be saved automatically.";
		private static readonly Hashtable mStrings = new Hashtable();

		static Resources()
		{
			mStrings["TalraBex_DataModel_UIState_HEIGHT_RATIO_PROPERTY"] = "HeightRatio";
			mStrings["TalraBex_DataModel_UIState_WIDTH_RATIO_PROPERTY"] = "WidthRatio";
			mStrings["TalraBex_DataModel_UIState_TOP_RATIO_PROPERTY"] = "TopRatio";
			mStrings["TalraBex_DataModel_UIState_LEFT_RATIO_PROPERTY"] = "LeftRatio";
			mStrings["TalraBex_DataModel_UIState_FONT_PROPERTY"] = "ControlFont";
			mStrings["TalraBex_DataModel_UIState_FONT_COLOUR_PROPERTY"] = "ControlFontColour";
			mStrings["TalraBex_DataModel_UIState_FILTER_PROPERTY"] = "Filter";
			mStrings["TalraBex_DataModel_UIState_SORTORDER_PROPERTY"] = "SortOrder";
			mStrings["TalraBex_DataModel_UIState_UsingControlFontText"] = "Using the control font";
			mStrings["TalraBex_DataModel_UIState_ApplyingControlFontText"] = "Applying the control font";
			mStrings["TalraBex_DataModel_UIState_UsingFontColourText"] = "Using the font colour";
			mStrings["TalraBex_DataModel_UIState_ApplyingFontColourText"] = "Applying the font colour";
		}

		/// <summary>
		/// The text held under the name, or the name itself when none is held.
		/// </summary>
		internal static string GetString(string xiName)
		{
			string lValue = mStrings[xiName] as string;
			return lValue != null ? lValue : xiName;
		}

		internal const string ERROR__PROJECT_SAVE_HAS_CHANGED = "The project file has been changed by someone else since it was opened. Save it under another name to keep both.";
	}
}
