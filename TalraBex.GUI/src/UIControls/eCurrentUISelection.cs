using TalraBex.DataModel;

namespace TalraBex.GUI.UIControls
{
	/// <summary>
	/// The selections the menu handlers test the application's current selection against. The
	/// current selection is kept as eDataModelItemType flags, so each name here is the flag that
	/// the controls set for that state.
	/// </summary>
	public sealed class eCurrentUISelection
	{
		private eCurrentUISelection()
		{
		}

		/// <summary>The project title in the page header has the focus.</summary>
		public const eDataModelItemType HeaderTitle = eDataModelItemType.PROJECT_TITLE;

		/// <summary>Text is selected in a text box of a grid, the action list, the page header or
		/// the timeline; the controls all report it as TEXT.</summary>
		public const eDataModelItemType ActionListFocusBox = eDataModelItemType.TEXT;
		public const eDataModelItemType GridFocusBox = eDataModelItemType.TEXT;
		public const eDataModelItemType PageHeaderFocusBox = eDataModelItemType.TEXT;
		public const eDataModelItemType TimelineFocusBox = eDataModelItemType.TEXT;

		/// <summary>A bullet box is being edited on the timeline.</summary>
		public const eDataModelItemType SpecialBulletGrid = eDataModelItemType.PPBullets;
	}
}
