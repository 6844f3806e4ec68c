namespace TalraBex.ControlLib.Palette
{
	/// <summary>
	/// The items on the object palette.
	/// </summary>
	public enum ePaletteItemType
	{
		Null,
		ActivityGroup,
		Meeting,
		Milestone,
		Action,
		Contact,
		Issue,
		eStatusNote,
		eSection,

		// Names the main form's palette handler uses.
		eActivityGroup = ActivityGroup,
		eMeeting = Meeting,
		eMilestone = Milestone,
		eActivity = Action,
	}
}
