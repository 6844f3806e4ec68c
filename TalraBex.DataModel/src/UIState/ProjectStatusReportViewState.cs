/*
 * Builds the default layout of a status report view and passes the view's StatusReport on to its
 * report control. InitialiseEmptyControlStates adds a full-width header 0.05 high and a report
 * control 0.95 high, each only if missing. HeaderSizeUpdated moves any header height change onto
 * the report control. The StatusReport setter copies the report into the control state only if
 * that control already exists. The report should therefore be assigned after the control states
 * are initialised.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
using static TalraBex.Constants;
using TalraBex.Utils.Trace;
using TalraBex.Common;
using TalraBex.DataModel.Objects;
using TalraBex.ConfigLibrary;

namespace TalraBex.DataModel.UIState
{
	/// <summary>
	/// Summary description for ProjectStatusReportViewState.
	/// </summary>
	[Serializable]
	[XmlType("ProjectStatusReportViewState")]
	public class ProjectStatusReportViewState : ViewState
	{
		#region member variables
		private StatusReport mStatusReport;
		#endregion
		
		#region constructors
		/// <summary>
		/// Constructor for ProjectStatusReportViewState
		/// </summary>
		public ProjectStatusReportViewState(Guid xiGuid, eViewType xiType, string xiName): base(xiGuid, xiType, xiName)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "ProjectStatusReportViewState::ProjectStatusReportViewState()");
			
			Trace.Write(eTraceLevel.METHOD_EXIT, "ProjectStatusReportViewState::ProjectStatusReportViewState()");
		}
		#endregion

		#region public methods
		/// <summary>
		/// InitialiseEmptyControlStates
		/// </summary>
		public override void InitialiseEmptyControlStates()
		{
			// Only missing entries are created, so existing header settings survive repeated
			// calls.
			if (!mControlStates.ContainsKey(eControlType.PageHeader))
			{
				PageHeaderControlState headerControlState = new PageHeaderControlState();
				headerControlState.HeightRatio = 0.05f;
				headerControlState.WidthRatio = 1.0f;
				headerControlState.TopRatio = 0.0f;
				headerControlState.LeftRatio = 0.0f;
				headerControlState.ShowBrilanixs = false;
				// The three title widths, 0.825 + 0.125 + 0.05, add up to 1.0 of the header width.
				headerControlState.AddTitleSelection(0, new TitleSelectionItem(eTitleType.Title, 0.825f));
				headerControlState.AddTitleSelection(1, new TitleSelectionItem(eTitleType.Status, 0.125f));
				headerControlState.AddTitleSelection(2, new TitleSelectionItem(eTitleType.Performance, 0.05f));
				headerControlState.StretchTitleSelection();
				AddControlState(headerControlState);
			}
			if (!mControlStates.ContainsKey(eControlType.ProjectStatusReport))
			{
				ProjectStatusReportControlState controlState = new ProjectStatusReportControlState(eControlType.ProjectStatusReport);
				// Font size and family come from the custom font settings; this font also becomes
				// the header font below.
				controlState.ControlFont = new Font(
					CustomSettings.Font.DefaultFontName, 
					CustomSettings.Font.StatusReportGridFontSize, 
					FontHelper.Style(CustomSettings.Font.StatusReportGridFontName, FontStyle.Regular));

				controlState.HeightRatio = 0.95f;
				controlState.WidthRatio = 1.0f;
				controlState.LeftRatio = 0.0f;

				controlState.TopRatio = 0.04f;
				// This shares the same Font object as ControlFont. It is returned as long as
				// UseProjectDefaultFontForHeaderFont stays false, its default.
				controlState.HeaderFont = controlState.ControlFont;
				// This fires the control's DateFormat change event with the previous format, null
				// here.
				controlState.DateFormat = DateFormat.GetDefaultFormat(TalraBex.Common.eDateFormatConsumer.AGGrid);

				AddControlState(controlState);
			}
		}

		protected override void HeaderSizeUpdated(float xiOldValue, float xiNewValue)
		{
			ProjectStatusReportControlState controlState
				= GetControlState( eControlType.ProjectStatusReport) as ProjectStatusReportControlState;
			if (controlState != null)
			{
				// For example, a header growing from 0.05 to 0.07 shrinks the report control from
				// 0.95 to 0.93.
				controlState.HeightRatio += xiOldValue - xiNewValue;
			}
		}


		#endregion

		#region public properties
		/// <summary>
		/// property for StatusReport
		/// </summary>
		public StatusReport StatusReport
		{
			get {return mStatusReport;}
			set 
			{
				// Kept here even when no control exists. A control created later by
				// InitialiseEmptyControlStates does not receive it, so assign it again afterwards.
				mStatusReport = value;
				if (GetControlState( eControlType.ProjectStatusReport) != null)
				{
					// A hard cast, unlike the as-cast in HeaderSizeUpdated: an entry of another
					// type under this key throws instead of being skipped.
					ProjectStatusReportControlState controlState = (ProjectStatusReportControlState)(GetControlState( eControlType.ProjectStatusReport));
					controlState.StatusReport = value;
				}
			}
		}

		#endregion
	}
}
