using System;
using TalraBex.Controller;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.UIState;
using TalraBex.Utils.Trace;

namespace TalraBex.Commands
{
	/// <summary>
	/// Reverts unsaved report edits by undoing the history back to the last save-state or
	/// view-change marker. It cannot be undone itself.
	/// </summary>
	[Serializable]
	public class ProjectStatusReportRevertCommand : CommandBase
	{
		public ProjectStatusReportRevertCommand(eUndoBehaviour xiUndoBehaviour) : base(xiUndoBehaviour)
		{

		}

		protected internal override bool Undo()
		{
			return false;
		}

		protected internal override bool Execute()
		{
			bool exec = false;

			bool reapplyTags = true;
			while (reapplyTags)
			{
				// The marker command is undone as well, and then the loop stops. The loop also
				// stops when an undo fails or the history is used up.
				if (CommandManager.Instance.PeekUndo() is ViewChangeCommand || CommandManager.Instance.PeekUndo() is UpdateReportSaveStateCommand)
				{
					reapplyTags = false;
				}                
				exec = CommandManager.Instance.Undo();
				if (!exec || CommandManager.Instance.PeekUndo() == null)
				{
					reapplyTags = false;
				}
			}

			// Also undoes a view change that comes right before the marker.
			if (CommandManager.Instance.PeekUndo() is ViewChangeCommand)
			{
				exec = CommandManager.Instance.Undo();
			}	
			return exec;
		}

		public override string ToLongString()
		{
			return "Project Status Report revert";
		}

		
	}
}
