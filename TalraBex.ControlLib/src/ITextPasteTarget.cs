namespace TalraBex.ControlLib
{
	/// <summary>
	/// A control whose selected text the clipboard commands read, replace and delete.
	/// </summary>
	public interface ITextPasteTarget
	{
		string SelectedText { get; }

		void InsertText(string xiText);

		void DeleteSelectedText();
	}
}
