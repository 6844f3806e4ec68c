using System;

namespace TalraBex.DataModel
{
	/// <summary>
	/// Defines the different types of DataModel object.
	/// Give each of these a unique bit for the flag based operations in SQL.
	/// </summary>
	public enum eDataModelItemType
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
	}
}
