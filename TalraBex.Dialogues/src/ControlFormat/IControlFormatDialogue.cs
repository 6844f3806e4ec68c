using TalraBex.DataModel;
using UIState = TalraBex.DataModel.UIState;

namespace TalraBex.Dialogues.ControlFormat
{
	/// <summary> Interface to specify what methods a control format dialogue should have. </summary>
	public interface IControlFormatDialogue
	{
		/// <summary>
		/// Method to initialise the content of a control format dialogue. </summary>
		/// <param name="xiState">The control state to initialise the dialogue with.</param>
		void Initialise(UIState.ControlState xiState);
	}
}
