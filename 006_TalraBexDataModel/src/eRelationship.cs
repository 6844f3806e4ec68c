using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Collections;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.Constants;
using TalraBex.Language;
using TalraBex.Utils.Trace;

namespace TalraBex.DataModel
{
	/// <summary>
	/// The relationships between the objects of the DataModel
	/// </summary>
	public enum eRelationship
	{
		Null = 0,
		SubActivityGroupHasActivityGroup,
		SubActivityGroupHasResponsibleContact,
		SubActivityGroupHasContacts,
		EventHasSubActivityGroup,
		EventHasResponsibleContact,
		BulletHasParent,
		TimelineRowHasParent,
		ActivityGroupHasContacts,
		ActivityGroupHasResponsibleContact,
		ActivityGroupHasMainTimelineRow,
		ActivityGroupHasGanttTimelineRow,
		ActivityGroupHasReviewTimelineRow,
		ActivityGroupHasParent,

		ContactHasProject,
		IssueHasProject,
		StatusReportHasProject,

		ActionPointHasIssue
	}
}
