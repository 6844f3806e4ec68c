using System;

namespace TalraBex.DataModel
{
	/// <summary>
	/// Defines the different types of DataModel object.
	/// Give each of these a unique bit for the flag based operations in SQL.
	/// </summary>
	public enum eDataModelItemType : long
	{
		Null								= 0x0000,
		ActivityGroup						= 0x0001,
		SubActivityGroup					= 0x0002,
		Meeting								= 0x0004,
		Milestone							= 0x0008,
		Action								= 0x0010,
		Contact								= 0x0020,
		Risk								= 0x0040,
		Issue								= 0x0080,
		Bullet								= 0x0100,
		Project								= 0x0200,
		Agenda								= 0x0400,
		Title								= 0x0800,
		ActionPoint							= 0x1000,

		// These are composite items in that they represent both Meeting and Event
		// as possible valid types - these are used in SQL to get a larger group
		// of items
		Event		= Meeting | Milestone |	Action,


		Text								= 0x2000,
		BulletText			= 0x6000,

		// Names the callers use for these items.
		None = Null, NONE = Null, Unknown = Null, UNKNOWN = Null,
		ACTIVITY_GROUP = ActivityGroup, ACTIVITYGROUP = ActivityGroup, eActivityGroup = ActivityGroup,
		SubActivity = SubActivityGroup,
		EventMeeting = Meeting, MEETING = Meeting, eMeeting = Meeting,
		EventMilestone = Milestone, MILESTONE = Milestone, eMilestone = Milestone,
		CONTACT = Contact, BULLET = Bullet, TEXT = Text, TimelineEvent = Event,
		PROJECT_TITLE = Title,

		// Items the callers name that none of the above means, each with its own bit.
		TEXT_SELECTED						= 0x8000,
		EventStatus_ToBeDone				= 0x10000,
		EventStatus_Expected				= 0x20000,
		EventStatus_Meeting					= 0x40000,
		ProjectBundle						= 0x80000,
		ProjectProcess						= 0x100000,
		STRATEGIC_DRIVER					= 0x200000,
		ModeCondition						= 0x400000,
		ModeConditionTerm					= 0x800000,
		ModeRule							= 0x1000000,
		BaselineActivity					= 0x2000000,
		PPBullets							= 0x4000000,
		eSection							= 0x8000000,
		eStatusNote							= 0x10000000,
		eCustomerLogo						= 0x20000000,
		eActivity							= Action,
		StatusReport						= 0x80000000,
		BulletItemBranchNode				= 0x100000000,
		BulletItemLeafNode					= 0x200000000,
		Generic								= 0x400000000,
		EventAppointment					= 0x800000000,
		Annotation							= 0x1000000000,
		MIND_MAP							= 0x2000000000,
		PROJECTIX_PLAN						= 0x4000000000,
		TABLE_PLAN							= 0x8000000000,
		// Text being edited in place, on top of the selected item.
		EDIT_SELECTED = TEXT_SELECTED, NotInUse = Null,
	}
}
