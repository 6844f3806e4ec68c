/*
 * Holds display settings for a status report control. These cover the header and summary fonts, a
 * date format, column widths for three grids, and the StatusReport whose dates it formats. The
 * fonts and report are marked NonSerialized, so binary serialization skips them and they come back
 * null. The font getters then fall back to ControlFont until RefreshFonts or a setter supplies new
 * ones. The StatusReport and DateFormat setters raise change events through ChangeEventFire.
 * Fonts, flags and HeaderRatio are assigned silently.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
using static TalraBex.Constants;
using TalraBex.Utils.Trace;
using TalraBex.Common;
using TalraBex.Language;
using TalraBex.DataModel.Objects;
using TalraBex.ConfigLibrary;

namespace TalraBex.DataModel.UIState
{
	/// <summary>
	/// Summary description for ProjectStatusReportControlState.
	/// </summary>
	[Serializable]
	[XmlType("ProjectStatusReportControlState")]
	public class ProjectStatusReportControlState : ControlState
	{
		#region member variables

		/// <summary>
		/// When true, each read of HeaderFont replaces the stored font with a new one built from
		/// settings. A font assigned through the setter is then lost on the next read.
		/// </summary>
		private bool mUseProjectDefaultFontForHeaderFont;
		private bool mUseProjectDefaultFontForSummaryFont;

		/// <summary>
		/// Binary deserialization runs no field initializers, so these fields are null afterwards.
		/// The getters below handle the null fonts.
		/// </summary>
		[NonSerialized]
		private StatusReport mStatusReport;
		private TalraBexDateFormat mDateFormat;
		[NonSerialized]
		private Font mHeaderFont = new Font(CustomSettings.Font.DefaultFontName, CustomSettings.Font.StatusReportLabelFontSize);
		[NonSerialized]
		private Font mSummaryFont = new Font(CustomSettings.Font.DefaultFontName, CustomSettings.Font.StatusReportSummaryFontSize);

		/// <summary>
		/// A header proportion stored and returned only; nothing in this class reads it.
		/// </summary>
		private float mHeaderRatio = 0.033f;
		/// <summary>
		/// The getters hand out these arrays themselves, so changing an element through a getter
		/// changes this state's widths.
		/// </summary>
		private float[] mCurrentMilestonesColumnWidths = Settings.ProjectStatusReport.CurrentMilestonesColumnWidths;
		private float[] mFutureMilestonesColumnWidths = Settings.ProjectStatusReport.FutureMilestonesColumnWidths;
		private float[] mAGGridColumnWidths = Settings.ProjectStatusReport.AGGridColumnWidths;

		#endregion

		#region constructors

		/// <summary>
		/// Default constructor 
		/// </summary>
		public ProjectStatusReportControlState( eControlType xiControlType)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "ProjectStatusReportControlState::ProjectStatusReportControlState");

			mControlType = xiControlType;
			// The starting height; the status report view overrides it with 0.95 when it builds
			// its default control.
			mHeightRatio = 0.83f;
	
			Trace.Write(eTraceLevel.METHOD_EXIT, "ProjectStatusReportControlState::ProjectStatusReportControlState");
		}
		#endregion

		#region public properties
		
		/// <summary>
		/// gets column title for specified column
		/// </summary>
		/// <param name="xiColumn">column</param>
		/// <returns>column title</returns>
		public static string ColumnTitle(GridControlState.eColumnName xiColumn)
		{
			// Columns this report labels differently get localized text from StringCache. Any
			// other column falls through to GridControlState's own title.
			string columnTitle = "";
			switch(xiColumn)
			{
				case GridControlState.eColumnName.ActivityGroupTitle:
					columnTitle = StringCache.Instance[Literals.Activity];
					break;
				case GridControlState.eColumnName.Responsible:
					columnTitle = StringCache.Instance[Literals.Who];
					break;
				case GridControlState.eColumnName.Completion:
					columnTitle = StringCache.Instance[Literals.Completion];
					break;
				case GridControlState.eColumnName.BaselineStartDate:
					columnTitle = StringCache.Instance[Literals.BaselineStart];
					break;
				case GridControlState.eColumnName.StartDate:
					columnTitle = StringCache.Instance[Literals.Start];
					break;
				case GridControlState.eColumnName.BaselineEndDate:
					columnTitle = StringCache.Instance[Literals.BaselineEndDate];
					break;
				case GridControlState.eColumnName.EndDate:
					columnTitle = StringCache.Instance[Literals.End];
					break;
				case GridControlState.eColumnName.Status:
					columnTitle = StringCache.Instance[Literals.Status];
					break;
				case GridControlState.eColumnName.Performance:
					columnTitle = StringCache.Instance[Literals.Performance];
					break;
				case GridControlState.eColumnName.Comment:
					columnTitle = StringCache.Instance[Literals.Comment];
					break;
				case GridControlState.eColumnName.BaselineDueDate:
					columnTitle = StringCache.Instance[Literals.BaselineDue];
					break;
				case GridControlState.eColumnName.DueDate:
					columnTitle = StringCache.Instance[Literals.Due];
					break;
				case GridControlState.eColumnName.Slippage:
					columnTitle = StringCache.Instance[Literals.Slippage];
					break;
				default:
					columnTitle = GridControlState.ColumnTitle(xiColumn);
					break;
			}
			return columnTitle;
		}

		/// <summary>
		/// Gets and sets state of HeaderFont property
		/// </summary>
		public Font HeaderFont
		{
			get 
			{
				// A new Font is allocated on every read while the flag is set.
				if (mUseProjectDefaultFontForHeaderFont)
				{
					mHeaderFont = new Font(CustomSettings.Font.DefaultFontName, CustomSettings.Font.StatusReportLabelFontSize);
				}
				// Covers a font left null by deserialization or by assigning null.
				return (mHeaderFont == null)
					? ControlFont
					: mHeaderFont;
			} 
			set {mHeaderFont = value;}
		}
		
		/// <summary>
		/// Gets and sets state of UseProjectDefaultFontForHeaderFont property
		/// </summary>
		public bool UseProjectDefaultFontForHeaderFont
		{
			get 
			{
				return mUseProjectDefaultFontForHeaderFont;
			} 
			set {mUseProjectDefaultFontForHeaderFont = value;}
		}

		/// <summary>
		/// Gets and sets state of SummaryFont property
		/// </summary>
		public Font SummaryFont
		{
			get 
			{
				// Same rule as the header font: while the flag is set, each read rebuilds the font
				// from settings and discards any assigned font.
				if (mUseProjectDefaultFontForSummaryFont)
				{
					mSummaryFont = new Font(CustomSettings.Font.DefaultFontName, CustomSettings.Font.StatusReportSummaryFontSize);
				}
				return (mSummaryFont == null)
					? ControlFont
					: mSummaryFont;
			} 
			set {mSummaryFont = value;}
		}

		/// <summary>
		/// Gets and sets state of UseProjectDefaultFontForSummaryFont property
		/// </summary>
		public bool UseProjectDefaultFontForSummaryFont
		{
			get 
			{
				return mUseProjectDefaultFontForSummaryFont;
			} 
			set {mUseProjectDefaultFontForSummaryFont = value;}
		}

		public float HeaderRatio
		{
			get
			{
				return mHeaderRatio;
			}
			set
			{
				mHeaderRatio = value;
			}
		}


		public StatusReport StatusReport 
		{
			get 
			{
				return mStatusReport;
			}
			set 
			{
				StatusReport oldValue = mStatusReport;
				mStatusReport = value;
				// Passes the old and new report so listeners can compare them; value and
				// mStatusReport are the same at this point.
				ChangeEventFire("StatusReport", oldValue, value);
			}
		}

		public virtual TalraBexDateFormat DateFormat
		{
			get { return mDateFormat; }
			set 
			{ 
				TalraBexDateFormat oldValue = mDateFormat;
				mDateFormat = value;
				ChangeEventFire("DateFormat", oldValue, value);
			}
		}

		/// <summary>
		/// Returns an empty string when no report is attached, so callers never see null.
		/// </summary>
		public string PreviousReportDateString()
		{
			string previousReportDate = "";
			if (mStatusReport != null)
			{
				// A date at or before GlobalMinDate counts as unset and shows the NotApplicable
				// literal instead of a formatted date.
				if (mStatusReport.PreviousReportDate <= TalraBex.Common.DateFormat.GlobalMinDate)
				{
					previousReportDate = StringCache.Instance[Literals.NotApplicable];
				}
				else
				{
					previousReportDate = TalraBex.Common.DateFormat.GetFormattedDate(mStatusReport.PreviousReportDate, DateFormat);
				}
			}
			return previousReportDate;
		}

		public string ReportDateString()
		{
			string reportDate = "";
			if (mStatusReport != null)
			{
				// Unlike the previous and next dates, the report date has no GlobalMinDate check
				// and is always formatted.
				reportDate = TalraBex.Common.DateFormat.GetFormattedDate(mStatusReport.ReportDate, DateFormat);
			}
			return reportDate;
		}

		public string ExpectedNextReportDateString()
		{
			string expectedNextReportDate = "";
			if (mStatusReport != null)
			{
				if (mStatusReport.ExpectedNextReportDate <= TalraBex.Common.DateFormat.GlobalMinDate)
				{
					expectedNextReportDate = StringCache.Instance[Literals.NotApplicable];
				}
				else
				{
					expectedNextReportDate = TalraBex.Common.DateFormat.GetFormattedDate(mStatusReport.ExpectedNextReportDate, DateFormat);
				}
			}
			return expectedNextReportDate;
		}

		
		public float[] AGGridColumnWidths
		{
			get {return mAGGridColumnWidths;}
		}
		public float[] CurrentMilestonesColumnWidths
		{
			get {return mCurrentMilestonesColumnWidths;}
		}

		public float[] FutureMilestonesColumnWidths
		{
			get {return mFutureMilestonesColumnWidths;}
		}


		#endregion

		#region public methods

		/// <summary>
		/// reset the fonts - to be called to make sure the file format hasn't changed
		/// </summary>
		public void RefreshFonts()
		{
			// Replaces both fonts with settings defaults, discarding custom fonts. The
			// UseProjectDefault flags are left as they were.
			mHeaderFont = new Font(CustomSettings.Font.DefaultFontName, CustomSettings.Font.StatusReportLabelFontSize);
			mSummaryFont = new Font(CustomSettings.Font.DefaultFontName, CustomSettings.Font.StatusReportSummaryFontSize);
		}

		#endregion public methods
	}
}
