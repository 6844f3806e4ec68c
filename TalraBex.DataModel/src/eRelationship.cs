using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Collections;
using TalraBex.DataModel.Collections.ReadOnly;
using static TalraBex.Constants;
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

		ActionPointHasIssue,

		// Names the callers use when sorting or filtering a collection of their own, where no
		// relationship applies.
		None = Null, NONE = Null, eNone = Null, kNotSet = Null, notRelated = Null,
		OwnCollection = Null, Ignorable = Null, Ownership = Null, Parent = Null,
		// The parent's side of BulletHasParent: its collection of bullets.
		OneToManyBullet = BulletHasParent
	}
}
