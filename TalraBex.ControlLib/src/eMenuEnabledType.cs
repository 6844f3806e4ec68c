namespace TalraBex.ControlLib
{
	/// <summary>
	/// When a context menu item that a control offers is enabled.
	/// </summary>
	public enum eMenuEnabledType
	{
		True,
		False,
		DependsOnState,

		// Names the main form's menu code uses.
		eEnabled = True,
		eDisabled = False,
	}
}
