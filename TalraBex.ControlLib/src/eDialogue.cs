namespace TalraBex.ControlLib
{
	/// <summary>
	/// The format dialogue a control asks its FormatDialogueDisplay callback to show.
	/// </summary>
	public enum eDialogue
	{
		GridFormatDialogue,
		IssueLogFormatDialogue,
		PageHeaderFormatDialogue,
		ProjectDirectionDialogue,
		ActivityGroupDetailHeaderFormatDialogue,
		ActivityGroupDetailTimelineFormatDialogue,
		ActionListOverTimeFormatDialogue,
	}
}
