using TalraBex.Controller;

namespace TalraBex.ControlLib
{
	/// <summary>
	/// A control that holds edits until they are committed or discarded.
	/// </summary>
	public interface ICommittable
	{
		bool CommitChanges(eCutCopyPaste xiCutCopyPaste);

		void DiscardChanges();
	}
}
