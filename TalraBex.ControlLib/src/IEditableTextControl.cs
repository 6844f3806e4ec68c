using System.Drawing;

namespace TalraBex.ControlLib
{
	/// <summary>
	/// A control whose texts can be listed, focused and replaced one by one.
	/// </summary>
	public interface IEditableTextControl
	{
		EditableText[] GetText();

		void SetFocusOnText(EditableText xiTextToFocus);

		void SetFocusOnText(EditableText xiTextToFocus, int xiStartPosition, int xiSelectionLength);

		void SetText(EditableText xiTextToSet);

		void SetText(EditableText xiTextToSet, bool xiExecuteAsBatch);

		Rectangle GetRectangleToClear(EditableText xiTextToClear, int xiCursorPosition, int xiSelectionLength);
	}
}
