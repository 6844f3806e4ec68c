/*
 * Sets up the default control states for a project direction view and keeps the main control's
 * height in step with the header. InitialiseEmptyControlStates adds a page header and a
 * ProjectDirectionControlState only when each is missing from mControlStates. HeaderSizeUpdated
 * then moves any change in header height onto the project direction control, so the two keep the
 * same combined height.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using TalraBex.Utils.Trace;
using TalraBex.DataModel.Objects;

namespace TalraBex.DataModel.UIState
{
	/// <summary>
	/// Summary description for ProjectDirectionViewState.
	/// </summary>
	[Serializable]
	[XmlType("ProjectDirectionViewState")]
	public class ProjectDirectionViewState : ViewState
	{
		#region constructors
		/// <summary>
		/// Constructor for ProjectDirectionViewState
		/// </summary>
		public ProjectDirectionViewState(Guid xiGuid, eViewType xiType, string xiName): base(xiGuid,xiType, xiName)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "ProjectDirectionViewState::ProjectDirectionViewState()");
			
			Trace.Write(eTraceLevel.METHOD_EXIT, "ProjectDirectionViewState::ProjectDirectionViewState()");
		}
		#endregion

		#region public methods
		/// <summary>
		/// InitialiseEmptyControlStates
		/// </summary>
		public override void InitialiseEmptyControlStates()
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "ProjectDirectionViewState::InitialiseEmptyControlStates()");

			// Existing entries are left untouched, so calling this again never overwrites a header
			// already in the dictionary.
			if (!mControlStates.ContainsKey(eControlType.PageHeader))
			{
				PageHeaderControlState headerControlState = GetStandardHeaderControlState();
				headerControlState.ClearBulletSelection();
				// The header keeps a single title item, replacing whatever the standard header
				// carried, and its bullet selection is cleared just before.
				headerControlState.TitleSelection = new ArrayList(new object[] {new TitleSelectionItem(eTitleType.Title, 1)});
				//make the header of this control smaller than for the other controls, to make extra space
				//for a title text box over five lines
				headerControlState.HeightRatio = 0.05f;
				AddControlState(headerControlState);
			}

			if (!mControlStates.ContainsKey(eControlType.ProjectDirection))
			{
				ProjectDirectionControlState projectDirectionControlState = new ProjectDirectionControlState(eControlType.ProjectDirection);
				projectDirectionControlState.ShowBrilanixs = true;
				projectDirectionControlState.ShowSummaryPage = true;
				// This goes through the deduplicating setter, so repeated types would be dropped.
				// The values match the field defaults, but the setters also fire change events.
				projectDirectionControlState.SummaryPageContent = new eBulletType[] {eBulletType.ProjectObjective, eBulletType.Deliverable, eBulletType.SuccessMetric};
				projectDirectionControlState.PageFonts = new System.Collections.Hashtable();
				projectDirectionControlState.TitleFonts = new System.Collections.Hashtable();
				AddControlState(projectDirectionControlState);
			}
			Trace.Write(eTraceLevel.METHOD_EXIT, "ProjectDirectionViewState::InitialiseEmptyControlStates()");
		}

		protected override void HeaderSizeUpdated(float xiOldValue, float xiNewValue)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "OpenIssuesViewState::HeaderSizeUpdated()");
			ProjectDirectionControlState projectDirectionControlState = GetControlState(eControlType.ProjectDirection) as ProjectDirectionControlState;
			if (projectDirectionControlState != null)
			{
				// The header's gain is the control's loss. For example, if the header goes from
				// 0.05 to 0.08, the control's HeightRatio drops by 0.03.
				projectDirectionControlState.HeightRatio += xiOldValue - xiNewValue;
			}
			Trace.Write(eTraceLevel.METHOD_EXIT, "OpenIssuesViewState::HeaderSizeUpdated()");
		}
		#endregion
	}
}
