// Stand-in core types that the ListView and SpellChecker parts need and that the core
// stand-in did not yet hold, written from their callers.
using System;
using System.Drawing;

namespace Infragistics.Win.UltraWinSpellChecker
{
	/// <summary>
	/// Stand-in: what an editor or control asks of the spell checker attached to it (UltraSpellChecker
	/// implements it). It lives in the core because the core's editors and the Schedule and Grid parts name it.
	/// </summary>
	public interface IUltraSpellChecker
	{
		void DrawErrors(object spellCheckTarget, ref UIElementDrawParams drawParams);
		MenuItemDefinition[] GetContextMenuItemsAt(object spellCheckTarget, Point location);
		void OnEnterEditMode(EmbeddableEditorBase editor);
		void OnExitEditMode(EmbeddableEditorBase editor, bool forceExit, bool applyChanges);
	}
}

namespace Infragistics.Win
{
	/// <summary>
	/// Stand-in: an entry that a component adds to a control's context menu; a click runs OnClick.
	/// </summary>
	public abstract class MenuItemDefinition
	{
		private string displayText;
		private MenuItemDefinition[] subMenuItems;

		public string DisplayText
		{
			get { return this.displayText; }
			set { this.displayText = value; }
		}

		public MenuItemDefinition[] SubMenuItems
		{
			get { return this.subMenuItems; }
			set { this.subMenuItems = value; }
		}

		public abstract void OnClick();
	}
}

namespace Infragistics.Shared
{
	/// <summary>
	/// Stand-in: the design-time editor of a component's About property; it edits nothing.
	/// </summary>
	public class AboutDialogEditor : System.Drawing.Design.UITypeEditor
	{
	}
}

// IProvidesEmbeddableEditor and XPThemes: merged into the core (Win/Editors.cs, Win/Misc.cs).
