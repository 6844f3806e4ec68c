namespace TalraBex.Dialogues.ProjectWizards
{
	/// <summary>
	/// The setting that says whether the project wizard opens on its welcome page. The wizard
	/// passes these to Config as value name and category.
	/// </summary>
	internal static class CommonConstants
	{
		public const string CONFIG_SECTION_PROGRAM = TalraBex.Constants.Settings.Wizard.SET_UP_WIZARD_SHOW_WELCOME_REG;
		public const string CONFIG_ENABLE_WELCOME_SCREEN = "";
	}
}
