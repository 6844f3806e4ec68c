using System.Windows.Forms;

using static TalraBex.Constants;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;

using TalraBex.Utils.Trace;

namespace TalraBex.DataModel
{
	/// <summary>
	/// enumeration of DataModel methods that can be scripted
	/// </summary>
	public enum eScriptCommand
	{
		// Process template XML given, creating a UDO if passed one
		ExecuteCommand,
		// Special Case method
		UndoCommand,
		// specia method
		RedoCommand,
		CreateObjectFromType,
		CreateNewProject,
		CreateDefaultContact,
		SetupNewFile,
		AddSAGToAG,
		//should only be used by garrovel
		LoadFile,
	
		/// <summary>
		/// Command used by file reading API to tell the script that one of it's commands failed
		/// </summary>
		ScriptFailure,

		SaveFile,

		// Names the callers use for these commands.
		eScriptExecute = ExecuteCommand, eScriptUndo = UndoCommand, eScriptRedo = RedoCommand,
		eScriptUnrecordable = ScriptFailure, CreateSubActivityGroup = AddSAGToAG, Copy = AddSAGToAG, EndOfTest = SetupNewFile
	}
}
