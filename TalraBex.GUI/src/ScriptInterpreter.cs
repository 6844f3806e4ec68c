using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

using TalraBex.Commands;
using TalraBex.Common;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.GUI.UIControls;
using TalraBex.Utils.Trace;
using Trace = TalraBex.Utils.Trace.Trace;

namespace TalraBex.GUI
{
	/// <summary>
	/// Plays back a recorded script (the list ScriptCommand.ReadList reads from a .pxs file):
	/// each entry is done again in order, as it was done when it was recorded: commands are
	/// executed, undone and redone through the command manager, projects created, loaded and set
	/// up, objects created with the recorded Guids.
	/// </summary>
	public class ScriptInterpreter
	{
		private ArrayList mCommands;

		public ScriptInterpreter(ArrayList xiCommands)
		{
			mCommands = xiCommands;
		}

		/// <summary>
		/// Plays the first xiCommandsToRead entries, or all of them when it is zero. View changes
		/// are made on the given screen.
		/// </summary>
		public void Go(DataScreen xiDataScreen, int xiCommandsToRead)
		{
			Trace.Write(eTraceLevel.ENTRY, "Entry: ScriptInterpreter.Go()");

			int lCount = 0;
			foreach (ScriptCommand lCommand in mCommands)
			{
				if (xiCommandsToRead > 0 && lCount >= xiCommandsToRead)
				{
					break;
				}
				Play(lCommand, xiDataScreen);
				lCount++;

				// The screen catches up with each step before the next is played.
				Application.DoEvents();
			}

			Trace.Write(eTraceLevel.ENTRY, "Exit : ScriptInterpreter.Go()");
		}

		private void Play(ScriptCommand xiCommand, DataScreen xiDataScreen)
		{
			switch (xiCommand.Command)
			{
				case eScriptCommand.ExecuteCommand:
					using (MemoryStream lStream = new MemoryStream((byte[])xiCommand.Data))
					{
						BinaryFormatter lFormatter = new BinaryFormatter();
						lFormatter.Binder = new ScriptCommand.ScriptTypeBinder();
						CommandBase lCommand = (CommandBase)lFormatter.Deserialize(lStream);
						if (lCommand is ViewChangeCommand)
						{
							((ViewChangeCommand)lCommand).ViewChangeManager = xiDataScreen;
						}
						CommandManager.Instance.ExecuteCommand(lCommand);
					}
					break;

				case eScriptCommand.UndoCommand:
					CommandManager.Instance.Undo();
					break;

				case eScriptCommand.RedoCommand:
					CommandManager.Instance.Redo();
					break;

				case eScriptCommand.CreateObjectFromType:
					Pair lTypeAndGuid = (Pair)xiCommand.Data;
					Interface.Instance.CreateObjectFromType((Type)lTypeAndGuid.First, (Guid)lTypeAndGuid.Second, false);
					break;

				case eScriptCommand.CreateNewProject:
					Interface.Instance.CreateNewProject(true, (ArrayList)xiCommand.Data);
					break;

				case eScriptCommand.SetupNewFile:
					UIControlHandler.SetupNewFile();
					break;

				case eScriptCommand.AddSAGToAG:
					Pair lGuids = (Pair)xiCommand.Data;
					ActivityGroup lGroup = DataObjectBase.DataObjectFromGuid((Guid)lGuids.First) as ActivityGroup;
					if (lGroup != null)
					{
						((TalraBexCollectionBase)lGroup.SubActivityGroups).Add(
							Interface.Instance.CreateObjectFromType(typeof(SubActivityGroup), (Guid)lGuids.Second, false));
					}
					break;

				case eScriptCommand.LoadFile:
					// The recording holds the file's contents (ScriptCommand.AddCommandToList), which
					// are loaded from a file of their own.
					string lFile = Path.GetTempFileName();
					File.WriteAllBytes(lFile, (byte[])xiCommand.Data);
					UIControlHandler.LoadFile(lFile);
					break;

				default:
					// Failures recorded in the script, saves and the default contact (made again by
					// the load itself) are not played.
					Trace.Write(eTraceLevel.DEBUG, "ScriptInterpreter: not played: " + xiCommand.Command);
					break;
			}
		}
	}
}
