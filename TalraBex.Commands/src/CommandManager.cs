using System;
using System.Collections;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace TalraBex.Commands {
	/// <summary>
	/// The command manager handles all access to the system's commands, and undo and redo stack functionality.
	/// </summary>
	public class CommandManager {
		#region Member Data

		/// <summary>
		/// The command which is the top command on the undo stack at the time of last save.
		/// </summary>
		private CommandBase mUndoTopAtSave;

		/// <summary>
		/// The size of the undo stack at the time of last save.
		/// </summary>
		private int mUndoStackSizeAtSave;

		/// <summary>
		/// Whether or not an action has caused the dirty flag to be forcibly set to true.
		/// </summary>
		/// <remarks>
		/// If this is true, then ChangesMadeSinceSave should always return true.
		/// </remarks>
		private bool mInterfaceDirty;

		/// <summary>
		/// Keeps track of (and invokes) all the event handlers subscribed to this object.
		/// </summary>
		private event EventHandler mEventHandlers;

		/// <summary>
		/// The Undo stack.
		/// </summary>
		private Stack mUndoStack;

		/// <summary>
		/// The redo stack.
		/// </summary>
		private Stack mRedoStack;

		/// <summary>
		/// Whether or not we are currently executing a command.
		/// </summary>
		private bool mExecuting;

		#endregion

		#region Constructor

		/// <summary>
		/// Constructor is private to ensure singleton usage of this class.
		/// </summary>
		private CommandManager() {
			Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.debug, "Enter");

			//Create undo and redo stacks
			mUndoStack = new Stack();
			mRedoStack = new Stack();

			//Ensure undo/redo state manager properties are set correctly
			Controller.ApplicationStateManager.Instance.UndoStackEmpty = true;
			Controller.ApplicationStateManager.Instance.RedoStackEmpty = true;

			Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.debug, "Exit");
		}

		#endregion

		#region Singleton

		/// <summary>
		/// The singleton instance for this class.
		/// </summary>
		private static readonly CommandManager mInstance = new CommandManager();

		/// <summary>
		/// The singleton instance for this class.
		/// </summary>
		public static CommandManager Instance {
			get {
				return mInstance;
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Whether or not we are currently executing a command.  Non-recursive executions only.
		/// </summary>
		/// <remarks>
        /// Note that the flag is cleared whenever any command finishes executing.  Where a command
        /// executes other commands from within its Execute method, the flag is already false once
        /// the inner command has exited, even though the outer command is still running.
		/// </remarks>
		public bool CurrentlyExecuting {
			get {
				return mExecuting;
			}
		}

		/// <summary>
		/// Executes a command, and places it on the undo stack.
		/// </summary>
		/// <param name="xiCommand">The command to execute.</param>
		/// <returns>Returns false if the command failed to be executed.</returns>
		/// <remarks>
		/// This calls the CheckDataModelRule method of the command - we assume that the command data model constraints are checked as part of the command
		/// actions.
		/// </remarks>
		/// <exception cref="CommandExecutionException">Thrown if the command execute method returns false.</exception>
		/// <exception cref="DataModel.DataModelLimitException">Thrown if the command violates a data model rule.</exception>
		public bool ExecuteCommand(CommandBase xiCommand) {
			Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.debug, "Enter");

			//Record the command for scripting, if scripting is enabled.
			if (DataModel.ScriptCommand.ScriptingEnabled) {
				try {
					// The buffer is read after Close because MemoryStream keeps its buffer usable
					// once closed; GetBuffer returns the whole internal buffer, so the recorded
					// bytes can include unused trailing capacity beyond the serialized length.
					IFormatter formatter = new BinaryFormatter();
					MemoryStream stream = new MemoryStream();
					formatter.Serialize(stream, xiCommand);
					stream.Close();
					DataModel.ScriptCommand.AddCommandToList(new DataModel.ScriptCommand(DataModel.eScriptCommand.eScriptExecute, stream.GetBuffer()));
				} catch (Exception) {
					// A command that cannot be serialized still leaves a placeholder entry, so the
					// script list keeps one entry per execution in order.
					DataModel.ScriptCommand.AddCommandToList(new DataModel.ScriptCommand(DataModel.eScriptCommand.eScriptUnrecordable, null));
				}
			}

			DataModel.Interface temp = DataModel.Interface.Instance;

			bool success = false;

			// Holding the data model's sync root across the rule check, execute and stack updates
			// keeps other threads from seeing a half-applied command.
			lock (temp.SyncRoot) {
				//Cache the fact that we are executing a command.
				mExecuting = true;

				//Flag to the interface that updates are about to take place - unless it's a
				//ViewChangeCommand, in which case we don't want a data model revalidation.
				if (!(xiCommand is ViewChangeCommand)) {
					// View changes skip the updating flag so they do not trigger a data model
					// revalidation; the finally block below must apply the same test so the flag
					// is only cleared when it was set here.
					temp.UpdatingFlag = true;
				}

				try {
					try {
						//Check the "data model" constraints - i.e. detect near-hung states.
						DataModel.eDataModelItemType violatedType = xiCommand.
							CheckDataModelRules(DataModel.Interface.Instance.CurrentProject);

						//If we have violated something, then throw a DataModelLimitException.
						if (violatedType != 0) {
							// Any non-zero item type means a rule was violated, and the command is
							// refused before Execute runs, so nothing is pushed on either stack.
							throw new DataModel.DataModelLimitException(violatedType, Common.eExceptionSeverity.error);
						}

						//Try to execute the command.
						success = xiCommand.Execute();

						//Did it succeed?
						if (success) {
							// With the NoUndo debug setting on, a successful command leaves both
							// stacks and the state manager flags unchanged.
							if (!ConfigLibrary.CustomSettings.Debug.NoUndo) {
								//Don't store undo status report actions as these become weird when wrongly dovetailed with
								//normal execution resultant undos.
								if (!(xiCommand is ProjectStatusReportRevertCommand)) {
									// Status report revert commands are executed but never pushed,
									// so they cannot be undone from this stack.
									mUndoStack.Push(xiCommand);
								}
								//Push it onto the Undo stack, and clear the Redo stack.
								//Only clear redo if this isn't an undo on an 'in-execute' command.
								if ((xiCommand.UndoBehaviour & eUndoBehaviour.UndoOnPrevious) == eUndoBehaviour.NormalUndo) {
									// A command flagged UndoOnPrevious is part of the previous
									// command's undo group, so the redo history is kept for it;
									// any other successful command discards redo history.
									mRedoStack.Clear();
								}
								//In some cases, if we don't push it onto the undo stack, it won't be detected
								//as needing to save since we only work on undoing commands...
								if (!(xiCommand is ProjectStatusReportRevertCommand) || mUndoStack.Count != 0) {
									// A revert command that was not pushed only marks the undo
									// stack non-empty if earlier commands are already there.
									Controller.ApplicationStateManager.Instance.UndoStackEmpty = false;
								}
								Controller.ApplicationStateManager.Instance.RedoStackEmpty = true;
							}
						} else {
							//If we failed to execute the command, throw an exception, which forces the execution to roll back.
							throw new CommandExecutionException(xiCommand, Common.eExceptionSeverity.error, Language.Strings.IDS_CMDEXE_FAILED);
						}
					} catch (CommandRollbackException) {
						//A command rolled back...
						SaveToTempFolder();
						// The recovery copy is written before the exception is rethrown, so
						// callers still see the rollback failure.
						throw;
					}
				} finally {
					// Cleared unconditionally, so a nested ExecuteCommand resets this flag while
					// the outer command is still running.
					mExecuting = false;

					//Flag to the interface that updates have finished - unless, of course, it's a view change
					//command, in which case the re-validation has been surpressed.
					if (!(xiCommand is ViewChangeCommand)) {
						temp.UpdatingFlag = false;
					}
				}
			}

			//And update the UI...
			if (mEventHandlers != null) {
				// Listeners are notified only after the lock is released and only on normal exit;
				// an exception skips the notification.
				mEventHandlers(this, new EventArgs());
			}

			Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.debug, "Exit");
			return success;
		}

		/// <summary>
		/// Call this function when a rollback is detected.
		/// </summary>
		public string SaveToTempFolder() {
			try {
				Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.debug, "Enter");

				string dirname = Constants.Settings.Application.TEMPDIRECTORY;
				if (!Directory.Exists(dirname)) {
					Directory.CreateDirectory(dirname);
				}
				// The path is joined by plain concatenation, so TEMPDIRECTORY must end with a
				// separator for the file to land inside it.
				string filename = dirname + Constants.Settings.Application.FILENAMEPREFIX + DateTime.Now.ToString(Constants.Settings.Application.FILENAMEDATETIME) + Constants.Settings.Application.FILEEXTENSION;
				DataModel.Interface.Instance.SaveProjectToFile(filename, true);
				// The recovery file is recorded as the first recent file so it is offered on the
				// next start.
				ConfigLibrary.Config.Instance.WriteString(Constants.Config.ValueNames.File.RECENT_FILE_1, Constants.Config.RegistryKeys.SubKeys.RECENTFILES, filename, false);

				Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.debug, "Exit");

				return filename;
			} catch (Exception) {
			}

			// Any failure while saving is swallowed and reported as an empty string, so a failed
			// rollback save never raises a second exception.
			return "";
		}

		/// <summary>
		/// Writes the current contents of the undo and redo stacks to the specified file.
		/// </summary>
		/// <param name="xiFilename">The filename to write.</param>
		/// <param name="xiMaxCommandsToWrite">How many commands to write.</param>
		public void WriteCommandsToDisk(string xiFilename, int xiMaxCommandsToWrite) {
			try {
                // FileMode.Create truncates an existing file; errors opening or writing it are
                // swallowed.
                using (var lFileStream = new FileStream(xiFilename, FileMode.Create)) {
					WriteCommandsToStream(lFileStream, xiMaxCommandsToWrite);
					lFileStream.Close();
				}
			} catch (System.Exception) {
			}
		}


		/// <summary>
		/// Writes the current contents of the undo and redo stacks to the specified stream.
		/// </summary>
		/// <param name="xiStream">The stream where we should store the commands.</param>
		/// <param name="xiMaxCommandsToWrite">How many commands to write.</param>
		public void WriteCommandsToStream(Stream xiStream, int xiMaxCommandsToWrite) {
			try {
				StreamWriter sw = new StreamWriter(xiStream);

				//First, move undo stack onto a sane collection
				object[] undo = mUndoStack.ToArray();
				CommandBase[] undoStack = new CommandBase[undo.Length];
				int i;
				for (i = 0; i < undo.Length; i++) {
					undoStack[i] = (CommandBase)undo[i];
				}

				sw.WriteLine("Undo stack contains " + undoStack.Length + " commands");

				// The header reports the full stack size even when fewer commands are written; a
				// limit of zero or less writes headers only.
				for (i = 0; i < xiMaxCommandsToWrite && i < undoStack.Length; i++) {
					sw.WriteLine("Undo "+i.ToString()+" - "); sw.WriteLine(undoStack[i].ToLongString()+" - ");
				}

				//Move redo stack across to a sane collection
				object[] redo = mRedoStack.ToArray();
				CommandBase[] redoStack = new CommandBase[redo.Length];
				for (int j=0; j<redo.Length; j++) {
					redoStack[j] = (CommandBase)redo[j];
				}

				sw.WriteLine("Redo stack contains " + redoStack.Length + " commands");

				for (int j = 0; j < xiMaxCommandsToWrite && j < redoStack.Length; j++) {
					sw.WriteLine("Redo "+j.ToString()+" - "); sw.WriteLine(redoStack[j].ToLongString() + " - ");
				}
				sw.Flush();
				xiStream.Flush();
			} catch (System.Exception) {
			}
		}

		/// <summary>
		/// Determines whether or not changes have been made since the last save.
		/// </summary>
		/// <returns>Returns true if changes have been made.</returns>
		public bool ChangesMadeSinceSave() {
			Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.debug, "Enter");
			Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.debug, "Exit");

			// Order matters: the forced interface flag wins over every stack comparison.
			bool dirty = true;

			//If the display says the interface has changed non-undoably, say we are changed...
			if (mInterfaceDirty) {
				dirty = true;
			//If the number of commands is same and
			//Undo stack was empty at last save, we are not changed.
			} else if (mUndoStack.Count == 0 && mUndoTopAtSave == null) {
				dirty = false;
			//If the number of commands is same and undo stacks share the same top command, we are not changed.
			} else  if (mUndoStack.Count > 0 && mUndoStackSizeAtSave == mUndoStack.Count
				&& (mUndoStack.Peek() == mUndoTopAtSave)) {
				dirty = false;
			//If there are more commands than at last save
			} else if (mUndoStack.Count > mUndoStackSizeAtSave) {
				//Go through commands since last save, checking that none is a command
				//that change the UI view only.
				dirty = true;
				
				object[] undoStates = mUndoStack.ToArray();
				Array.Reverse(undoStates);
				// ToArray is top first, so the array is reversed to line up with the bottom-based
				// saved size; a size of zero skips the check.
				if (mUndoStackSizeAtSave == 0 || (undoStates[mUndoStackSizeAtSave - 1] == mUndoTopAtSave)) {
					dirty = false;
					for (int i = mUndoStackSizeAtSave; i < undoStates.Length; i++) {
						// Only view-only commands can follow the save point without making the
						// project dirty; one other command is enough.
						if (!(undoStates[i] is ViewChangeCommand)) {
							dirty = true;
							break;
						}
					}
				} else {
					dirty = true;
				}
			} else {
				// Fewer commands than at save, after an undo past the save point, always counts as
				// changed.
				dirty = true;
			}

			return dirty;
		}

		/// <summary>
		/// Forces the dirty flag to be true - use this where the interface has been changed, but there is no associated command.
		/// </summary>
		public void ForceInterfaceDirty() {
			// Stays set until ClearUndoStacks, so undoing back to the save point still reports
			// changes.
			mInterfaceDirty = true;

			//Fire event manually...
			if (mEventHandlers != null) {
				mEventHandlers(this, new EventArgs());
			}
		}

		/// <summary>
		/// Allows the client to register a handler to handle notification of a change in the
		/// result of the ChangesMadeSinceSave function.
		/// </summary>
		public event EventHandler NotifyChangesMadeSinceSave {
			// Synchronized accessors lock on this instance so concurrent subscribe and unsubscribe
			// do not lose handlers.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				mEventHandlers += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				mEventHandlers -= value;
			}
		}

		/// <summary>
		/// Allows the client to check whether or not an undo is available.
		/// </summary>
		/// <returns>
		/// Returns whether or not an undo is available.  This function always
		/// returns the same result as the Undo method in its current state.
		/// </returns>
		public bool UndoAvailable() {
			Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.debug, "Enter");
			Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.debug, "Exit");
			return (mUndoStack.Count > 0);
		}
		
		/// <summary>
		/// Allows the client to check whether or not an Redo is available.
		/// </summary>
		/// <returns>
		/// Returns whether or not an Redo is available.  This function always
		/// returns the same result as the Redo method in its current state.
		/// </returns>
		public bool RedoAvailable() {
			Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.debug, "Enter");
			Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.debug, "Exit");
			return (mRedoStack.Count > 0);
		}
		
		/// <summary>
		/// Provides descriptions for actions contained on the undo stack.
		/// </summary>
		/// <returns>Returns an array containing descriptions for actions contained on the undo stack.</returns>
		public string[] UndoDescriptions() {
			Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.debug, "Enter");

			//Get contents of undo stack into an array
			object[] temp = mUndoStack.ToArray();
			ArrayList stringList = new ArrayList(temp.Length);

			//Build up a string list.
			for (int i=0; i < temp.Length; i++) {
				stringList.Add(temp[i].ToString());
			}

			//Convert that to an array
			string[] result = new string[stringList.Count];
			stringList.CopyTo(result);

			Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.debug, "Exit");

			return result;
		}
		
		/// <summary>
		/// Provides descriptions for actions contained on the redo stack.
		/// </summary>
		/// <returns>Returns an array containing descriptions for actions contained on the redo stack.</returns>
		public string[] RedoDescriptions() {
			Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.debug, "Enter");

			//Get contents of redo stack into an array
			object[] temp = mRedoStack.ToArray();
			ArrayList stringList = new ArrayList(temp.Length);

			//Build up a string list.
			for (int i=0; i < temp.Length; i++) {
				stringList.Add(temp[i].ToString());
			}

			//Convert that to an array
			string[] result = new string[stringList.Count];
			stringList.CopyTo(result);

			Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.debug, "Exit");

			return result;
		}

		/// <summary>
		/// Clears both of the undo/redo stacks.
		/// </summary>
		public void ClearUndoStacks() {
			Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.debug, "Enter");

			mUndoStack.Clear();
			mRedoStack.Clear();

			// Clearing the stacks also resets the forced dirty flag; the saved size and top
			// command are left unchanged.
			mInterfaceDirty = false;

			//Ensure undo/redo state manager properties are set correctly
			Controller.ApplicationStateManager.Instance.UndoStackEmpty = true;
			Controller.ApplicationStateManager.Instance.RedoStackEmpty = true;

			Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.debug, "Exit");
		}

		/// <summary>
		/// Informs the CommandManager that the most recent save state has just occurred.
		/// </summary>
		public void SetLastSaveData() {
			Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.debug, "Enter");

			mUndoStackSizeAtSave = mUndoStack.Count;
			// A null top marks a save made with an empty undo stack, which ChangesMadeSinceSave
			// treats as clean when the stack is empty again.
			mUndoTopAtSave = (mUndoStackSizeAtSave == 0)?null:(CommandBase)mUndoStack.Peek();

			//Fire event manually...
			if (mEventHandlers != null) {
				mEventHandlers(this, new EventArgs());
			}

			Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.debug, "Exit");
		}

		/// <summary>
		/// Undoes an action from the undo stack.
		/// </summary>
		/// <returns>
		/// Returns whether or not the undo was successful.
		/// </returns>
		public bool Undo() {
			Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.debug, "Enter");

			// Undo is recorded for scripting even when the stack is empty and nothing is undone.
			DataModel.ScriptCommand.AddCommandToList(new DataModel.ScriptCommand(DataModel.eScriptCommand.eScriptUndo, null));

			// An empty stack counts as success; failure is only reported when a popped command
			// fails to undo.
			bool success = true;

			try {
				//Signal that we are changing stuff...
				DataModel.Interface.Instance.UpdatingFlag = true;
				
				if (mUndoStack.Count > 0) {
					success = false;
					// The command is popped before its Undo runs, so a failed undo drops it from
					// both stacks.
					CommandBase command = mUndoStack.Pop() as CommandBase;
					if (command != null) {
						//Undo it
						if (command.Undo()) {
							success = true;
							//Unless the command has signified that it does not need to be redone,
							//push it onto the redo stack.
							if ((command.UndoBehaviour & eUndoBehaviour.NoRedo) == eUndoBehaviour.NormalUndo) {
								mRedoStack.Push(command);
							}
							//Then, if there are more commands to go deeper in to, or the next command will
							//also undo as part of itself, undo the next command too!
							if (((command.UndoBehaviour & eUndoBehaviour.UndoNextCommand) != eUndoBehaviour.NormalUndo) ||
								((mUndoStack.Count > 0) && ((((CommandBase)mUndoStack.Peek()).UndoBehaviour &
								eUndoBehaviour.UndoOnPrevious) != eUndoBehaviour.NormalUndo))) {
								// Recursion undoes a whole group: it continues while the current
								// command asks for the next one, or the next one is marked to undo
								// with its predecessor.
								Undo();
							}
							//Update the app state manager
							Controller.ApplicationStateManager.Instance.UndoStackEmpty = !UndoAvailable();
							// Set even when NoRedo kept the command off the redo stack.
							Controller.ApplicationStateManager.Instance.RedoStackEmpty = false;
						}
					}
				}
			} catch (CommandRollbackException) {
				SaveToTempFolder();
				throw;
			} finally {
				//Signal that we are finished here
				DataModel.Interface.Instance.UpdatingFlag = false;
			}

			if (mEventHandlers != null) {
				mEventHandlers(this, new EventArgs());
			}

			Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.debug, "Exit");

			return success;
		}

		/// <summary>
		/// Returns the command at the top of the undo stack without removing it.
		/// </summary>
		/// <returns>Returns the last command on the undo stack, or null if the stack is empty.</returns>
		internal CommandBase PeekUndo() {
			CommandBase command = null;
			if(this.mUndoStack.Count > 0) {
				command = (CommandBase)this.mUndoStack.Peek();
			}
			return command;
		}

		/// <summary>
		/// Redos an action from the redo stack.
		/// </summary>
		/// <returns>Returns whether or not the redo was successful.</returns>
		public bool Redo() {
			Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.debug, "Enter");
			DataModel.ScriptCommand.AddCommandToList(new DataModel.ScriptCommand(DataModel.eScriptCommand.eScriptRedo, null));

			bool success = true;

			try {
				//Signal that we are changing stuff...
				DataModel.Interface.Instance.UpdatingFlag = true;
			
				if (mRedoStack.Count > 0) {
					success = false;
					CommandBase command = mRedoStack.Pop() as CommandBase;
					// The redo flag is updated straight after the pop, before Execute, so it is
					// already correct if the redo fails.
					Controller.ApplicationStateManager.Instance.RedoStackEmpty = !RedoAvailable();

					if (command != null) {
						//Redo it
						if (command.Execute()) {
							success = true;
							//Push it onto the undo stack
							if (!ConfigLibrary.CustomSettings.Debug.NoUndo) {
								mUndoStack.Push(command);
							}
							//Then, if the command hs requested an additional redo call, or the command next in line
							//needs to do the same, redo the next command too!
							if (((command.UndoBehaviour & eUndoBehaviour.UndoOnPrevious) != eUndoBehaviour.NormalUndo) ||
								((mRedoStack.Count > 0) && ((((CommandBase)mRedoStack.Peek()).UndoBehaviour &
								eUndoBehaviour.UndoNextCommand) != eUndoBehaviour.NormalUndo))) {
								Redo();
							}
							Controller.ApplicationStateManager.Instance.UndoStackEmpty = false;
						}
					}
				}
			} catch (CommandRollbackException) {
				SaveToTempFolder();
				throw;
			} finally {
				//Signal that we are finished here
				DataModel.Interface.Instance.UpdatingFlag = false;
			}

			if (mEventHandlers != null) {
				mEventHandlers(this, new EventArgs());
			}

			Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.debug, "Exit");

			return success;

		}

		#endregion

		#region StatusReport

		/// <summary>
		/// Uses the parameters in the supplied template to create a new project status report.
		/// </summary>
		/// <param name="xiTemplate">The template used to configure the status report.</param>
		/// <returns>Returns a newly constructed project status report.</returns>
		public DataModel.Objects.ReadOnly.IStatusReportRO CreateReport(Commands.ProjectStatusReportTemplate xiTemplate) {
			//Create report activity groups
			DataModel.Objects.ReportActivityGroup[] ragArray 
				= new DataModel.Objects.ReportActivityGroup[xiTemplate.ActivityGroups.Count];
			int i = 0;
			foreach (DataModel.Objects.ActivityGroup ag in xiTemplate.ActivityGroups) {
				DataModel.Objects.ReportActivityGroup rag = new DataModel.Objects.ReportActivityGroup(Guid.NewGuid());
				rag.Title = ag.Title;

				//Contact may or not be set
				if (ag.ResponsibleContact != null) {
					rag.ResponsibleContact = ag.ResponsibleContact.Name;
				} else {
					// A group without a responsible contact falls back to the project's first
					// contact, so the project must have at least one.
					rag.ResponsibleContact = DataModel.Interface.Instance.CurrentProject.Contacts[0].Name;
				}

				rag.Completion = ag.Completion;
				rag.BaselineStartDate = ag.BaselineStartDate;
				rag.StartDate = ag.StartDate;
				rag.BaselineEndDate = ag.BaselineEndDate;
				rag.EndDate = ag.EndDate;
				rag.Status = ag.Status;
				rag.Performance = ag.Performance;

				//Do comparisons on these returned strings - cannot return objects 
				//from a webservice.
				rag.PrimaryId = ag.Id;
				rag.StatusColour = ag.StatusColour;
				rag.Comments = ag.Comment;

				ragArray[i++] = rag;
			}

			//Create due milestones
			ArrayList milestonesArrayList = new ArrayList();
			ArrayList shadowMilestonesArrayList = new ArrayList();
			foreach(DataModel.Objects.Event m in xiTemplate.DueMilestones)
			{
				DataModel.Objects.ReportMilestone rm = new DataModel.Objects.ReportMilestone(Guid.NewGuid());
				rm.ActivityGroup = m.SubActivityGroup.ActivityGroup.Title;
				rm.Description = m.DescriptionText;
				rm.ResponsibleContact = m.ResponsibleContact.Name;
				rm.BaselineDueDate = m.BaselineDueDate;
				rm.DueDate = m.DueDate;
				rm.Comments = m.Comment;
				rm.PrimaryId = m.Id;
				rm.IsDueMilestone = true;
				rm.IsShadowMilestone = false;
				milestonesArrayList.Add(rm);

				// Artificial milestone which contains the actual duedate that was used to select the milestone in the first place
				if((rm.DueDate > xiTemplate.ReportDate) && (rm.DueDate < xiTemplate.ExpectedNextReportDate)) {
					DataModel.Objects.ReportMilestone srm = new DataModel.Objects.ReportMilestone(Guid.NewGuid());
					srm.ActivityGroup = m.SubActivityGroup.ActivityGroup.Title;
					srm.Description = m.DescriptionText;
					srm.ResponsibleContact = m.ResponsibleContact.Name;
					srm.BaselineDueDate = m.BaselineDueDate;
					srm.DueDate = m.DueDate;
					srm.Comments = m.Comment;
					srm.PrimaryId = m.Id;
					srm.IsDueMilestone = false;
					srm.IsShadowMilestone = true;
					shadowMilestonesArrayList.Add(srm);
				}
			}

			//Add in the future milestones.
			i = 0;
			foreach (DataModel.Objects.Event m in xiTemplate.FutureMilestones)
			{
				DataModel.Objects.ReportMilestone rm = new DataModel.Objects.ReportMilestone(Guid.NewGuid());
				rm.ActivityGroup = m.SubActivityGroup.ActivityGroup.Title;
				rm.Description = m.DescriptionText;
				rm.ResponsibleContact = m.ResponsibleContact.Name;
				rm.BaselineDueDate = m.BaselineDueDate;
				rm.DueDate = m.DueDate;
				rm.Comments = m.Comment;
				rm.PrimaryId = m.Id;
				rm.IsDueMilestone = false;
				rm.IsShadowMilestone = false;
				// Future milestones are inserted in order at the front, ahead of the shadows added
				// from the due milestones.
				shadowMilestonesArrayList.Insert(i++, rm);

				// Artificial milestone which contains the DUEDATE that was used to select the milestone in the first place
				if ((rm.DueDate < xiTemplate.ReportDate) && (rm.DueDate >= xiTemplate.PreviousReportDate)) {
					DataModel.Objects.ReportMilestone srm = new DataModel.Objects.ReportMilestone(Guid.NewGuid());
					srm.ActivityGroup = m.SubActivityGroup.ActivityGroup.Title;
					srm.Description = m.DescriptionText;
					srm.ResponsibleContact = m.ResponsibleContact.Name;
					srm.BaselineDueDate = m.BaselineDueDate;
					srm.DueDate = m.DueDate;
					srm.Comments = m.Comment;
					srm.PrimaryId = m.Id;
					srm.IsDueMilestone = true;
					srm.IsShadowMilestone = true;
					milestonesArrayList.Add(srm);
				}
			}

			DataModel.Objects.ReportMilestone[] milestoneArray = new DataModel.Objects.ReportMilestone[milestonesArrayList.Count];
			DataModel.Objects.ReportMilestone[] shadowMilestoneArray = new DataModel.Objects.ReportMilestone[shadowMilestonesArrayList.Count];

			i = 0;
			foreach(DataModel.Objects.ReportMilestone rm in milestonesArrayList) {
				milestoneArray[i++] = rm;
			}
			i = 0;
			foreach(DataModel.Objects.ReportMilestone rm in shadowMilestonesArrayList) {
				shadowMilestoneArray[i++] = rm;
			}

			
			//Create Report
			System.Collections.Specialized.ListDictionary ld = new System.Collections.Specialized.ListDictionary();
			ld.Add(typeof(DataModel.Objects.StatusReport).GetProperty("ActivityGroups"), ragArray);
			// The milestone list holds the due milestones and the shadow list the future ones, so
			// they go to DueMilestones and FutureMilestones.
			ld.Add(typeof(DataModel.Objects.StatusReport).GetProperty("DueMilestones"), milestoneArray);
			ld.Add(typeof(DataModel.Objects.StatusReport).GetProperty("FutureMilestones"), shadowMilestoneArray);
			ld.Add(typeof(DataModel.Objects.StatusReport).GetProperty("ExpectedNextReportDate"), xiTemplate.ExpectedNextReportDate);
	
			DataModel.Collections.BulletCollection temp = new DataModel.Collections.BulletCollection();
			if(xiTemplate.Issues != null) {
				// The as casts yield null for other collection types, so only BulletCollection
				// values are merged; issues come before the summary.
				temp.AddRange(xiTemplate.Issues as DataModel.Collections.BulletCollection);
			}
			if(xiTemplate.Summary != null) {
				temp.AddRange(xiTemplate.Summary as DataModel.Collections.BulletCollection);
			}
			temp.MaintainItemSortOrders = true;
			ld.Add(typeof(DataModel.Objects.StatusReport).GetProperty("CreateBullets"), temp);

			ld.Add(typeof(DataModel.Objects.StatusReport).GetProperty("PreviousReportDate"), xiTemplate.PreviousReportDate);
			ld.Add(typeof(DataModel.Objects.StatusReport).GetProperty("ReportDate"), xiTemplate.ReportDate);
			ld.Add(typeof(DataModel.Objects.StatusReport).GetProperty("SaveState"), xiTemplate.SaveState);
			ld.Add(typeof(DataModel.Objects.StatusReport).GetProperty("Sponsors"), xiTemplate.Sponsors);
			ld.Add(typeof(DataModel.Objects.StatusReport).GetProperty("TeamLeaders"), xiTemplate.TeamLeaders);
			ld.Add(typeof(DataModel.Objects.StatusReport).GetProperty("Project"), DataModel.Interface.Instance.CurrentProject);
			CreateCommand command = new CreateCommand(typeof(DataModel.Objects.StatusReport), ld);

			DataModel.Objects.StatusReport status = null;
			// Executed directly rather than through ExecuteCommand, so the report creation is not
			// pushed on the undo stack and raises no change notification; null is returned on
			// failure.
			if (command.Execute()) {
				status = command.CreatedObject as DataModel.Objects.StatusReport;
			}

			return status;
		}

		#endregion
	}
}
