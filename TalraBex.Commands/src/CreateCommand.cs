using System;
using System.Reflection;
using System.Collections;

using TalraBex.Common;
using TalraBex.Common.Exceptions;
using TalraBex.Utils.Trace;
using TalraBex.DataModel;

namespace TalraBex.Commands
{
	/// <summary>
	/// Create a new ProjectDataObject
	/// </summary>
	[Serializable]
	public class CreateCommand : CommandBase
	{
		/// <summary>
		/// The GUID assigned to the created object
		/// </summary>
		/// <remarks>
		/// Keeping track of the GUID allows the creation and destruction of the same object
		/// (i.e. when undone and then redone.)
		/// </remarks>
		private Guid		mGuid;

		/// <summary>
		/// The update command, where necessary, for setting the objects properties.
		/// </summary>
		private UpdateCommand mUpdateCommand;

		/// <summary>
		/// Properties and values to add to the object.
		/// </summary>
		protected IDictionary	mProperties;

		/// <summary>
		/// Type to be created
		/// </summary>
		protected Type			mTypeToCreate;

		/// <summary>
		/// The created object, or `null' if not yet created OR been undone.
		/// </summary>
		protected ProjectDataObjectBase	mCreatedObject;

		/// <summary>
		/// The undo settings used when undoing, for reuse when redoing.
		/// </summary>
		private IDictionary mUndoneSettings;

		/// <summary>
		/// Set once CountNewAGs has reported this command, so a repeated count returns 0 instead of
		/// counting the same group twice; cleared again by Undo so a redo is counted afresh.
		/// </summary>
		private bool mCountedAGs = false;
		/// <summary>
		/// Same rule as mCountedAGs, for CountNewEvents.
		/// </summary>
		private bool mCountedEvents = false;

		/// <summary>
		/// Constructor for a create command
		/// </summary>
		/// <param name="xiTypeToCreate">
		/// Type of object to be created (must derive from ProjectDataObjectBase)
		/// </param>
		/// <remarks>
		/// This is now used to create a command to create a new Activity Group in response
		/// to a user double click, therefore it has been made `public'
		/// </remarks>
		public CreateCommand(Type xiTypeToCreate)
			: this(xiTypeToCreate, null, eUndoBehaviour.Normal)
		{
		}

		/// <summary>
		/// Constructor for a create command
		/// </summary>
		/// <param name="xiTypeToCreate">
		/// Type of object to be created (must derive from ProjectDataObjectBase)
		/// </param>
		/// <param name="xiProperties">
		/// The properties (and objects) to set for the newly created object.
		/// This is an IDictionary interface, which can be a nested in an
		/// existing SortedDictionary, ListDictionary or native Hashtable implmentation.
		/// </param>
		/// <remarks>
		/// Note the use of GUIDs to reference the objects.
		/// </remarks>
		public CreateCommand(Type xiTypeToCreate, IDictionary xiProperties)
			: this(xiTypeToCreate, xiProperties, eUndoBehaviour.Normal)
		{
		}

		/// <summary>
		/// Constructor for a create command
		/// </summary>
		/// <param name="xiTypeToCreate">
		/// Type of object to be created (must derive from ProjectDataObjectBase)
		/// </param>
		/// <param name="xiProperties">
		/// The properties (and objects) to set for the newly created object
		/// </param>
		/// <param name="xiUndoBehaviour">
		/// Determines if the command can be undone, or not.
		/// </param>
		/// <remarks>
		/// Note the use of GUIDs to reference the objects.
		/// </remarks>
		public CreateCommand(Type xiTypeToCreate, IDictionary xiProperties, eUndoBehaviour xiUndoBehaviour)
			: base(xiUndoBehaviour)
		{
			Trace.Write(eTraceLevel.DUMP, "In constructor");		
	
			mTypeToCreate = xiTypeToCreate;
			mProperties = xiProperties;
			// Runs after mProperties is assigned and receives the same dictionary, so whatever it
			// does to the caller's dictionary is also what Execute later applies.
			ReplaceObjectsWithGuids(xiProperties);

			// Assign a GUID for the object to be created
			mGuid = Guid.NewGuid();

			Trace.Write(eTraceLevel.DUMP, "Out constructor");		
		}

		/// <summary>
		/// Reset the mCreatedObject member variable
		/// </summary>
		internal void Reset()
		{
			Trace.Write(eTraceLevel.DUMP, "In Reset");		
	
			// Only an unexecuted command drops its object; once executed the reference is kept so
			// Undo can destroy it.
			if (mExecuted == false)
			{
				mCreatedObject = null;
			}

			Trace.Write(eTraceLevel.DUMP, "Out Reset");
		}

		/// <summary>
		/// Execute this Command
		/// </summary>
		/// <returns>
		/// true if the Execute() method successfully executed, false otherwise
		/// </returns>
		/// <exception cref="CommandFailureException">
		/// When mCreatedObject member variable is null and something has gone
		/// horribly wrong attempting to create a new mCreatedObject
		/// </exception>
		protected internal override bool Execute()
		{
			Trace.Write(eTraceLevel.DUMP, "In Execute");		
			bool lRetVal = false;

			// Always check for don't execute twice
			if (mExecuted == false)
			{
				// Check to see if mCreatedObject is null, if it is we need to create a new PDO
				// otherwise we need to set the preexistant mCreatedObject member variable
				if (mCreatedObject == null)
				{
					ProjectDataObjectBase newPDO = null;					

					try
					{
						// Do the create, TalraBex interface will initialise the new object
						newPDO = Interface.Instance.CreateObjectFromType(mTypeToCreate, mGuid, false);
					}
					catch(Exception ex)
					{
						// We don't have undodata if Create.Execute has failed, so throw rollback
						throw new CommandRollbackException(this, eExceptionSeverity.FatalSeverity,
							"Failed to create ProjectDataObject of Type '" + mTypeToCreate +"'", ex);
					}

					// if we set properties we need to undo the update and destroy
					// the object
					if (mProperties != null)
					{
						try
						{
							// The update is kept in mUpdateCommand so Undo can reverse the
							// property changes before destroying the object.
							mUpdateCommand = new UpdateCommand(newPDO, mProperties);
							mUpdateCommand.Execute();
						}
						catch (CommandRollbackException croex)
						{
							try
							{
								// The half-built object is destroyed before the rollback is
								// raised, so a failed update leaves no object behind; if that
								// destroy fails, the failure exception replaces the rollback.
								Interface.Instance.DestroyObject(newPDO);
							}
							catch(Exception esex)
							{
								throw new CommandFailureException(this, eExceptionSeverity.NotSevere,
									"Failed to destroy ProjectDataObject after Rollback", esex);
							}

							// If we made it to here we know we haven't thrown a failure exception
							throw new CommandRollbackException(this, eExceptionSeverity.FatalSeverity,
								"Failed to update created PDO, destroyed it instead, queue Rollback",
								croex);
						}
						catch(Exception ex)
						{
							// We don't have undodata after an update failure so throw failure
							throw new CommandFailureException(this, eExceptionSeverity.NotSevere,
								"Update Failed Exception", ex);
						}
					}

					// Make sure that we save that PDO
					mCreatedObject = newPDO;
				}
				else // This is a previously created and destroyed object, use mUndoneSettings
				{
					try
					{
						// We don't need to create a new PDO from the given Type as when we undo we
						// don't erase the data, just disable it
						Interface			lInterface = Interface.Instance;

						// Restores the property values captured by DestroyObject during Undo, then
						// re-adds the same object instance to the project.
						foreach(System.Reflection.PropertyInfo p in mUndoneSettings.Keys)
						{
							p.SetValue(mCreatedObject, mUndoneSettings[p], null);
						}

						lInterface.AddExistingItemToProject(mCreatedObject);
					}
					catch(Exception ex)
					{
						// Better handling of exceptions
						if (ex is DataModelException)
						{
							// We have undodata if a DM Exception is thrown, so we can attempt to roll back
							throw new CommandRollbackException(this, eExceptionSeverity.FatalSeverity,
								"Failed to recreate previously created then destroyed ProjectDataObject", ex);
						}
						else
						{
							// Otherwise we cannot gurantee Rollback integrity
							throw new CommandFailureException(this, eExceptionSeverity.NotSevere,
								"Failed to recreate previously created then destroyed ProjectDataObject",
								ex);
						}
					}
				}

				// Reached only when no exception was thrown; a second Execute without an Undo
				// returns false and changes nothing.
				mExecuted = true;
				lRetVal = true;
			}	// end mExecuted == false		

			Trace.Write(eTraceLevel.DUMP, "Out Execute");
			return lRetVal;
		}

		/// <summary>
		/// Counts this command as 1 if it creates an ActivityGroup, plus any nested CreateCommands
		/// held as property values. Example: a group whose properties hold two nested group creates
		/// gives 3 on the first call and 0 after that.
		/// </summary>
		protected internal override int CountNewAGs()
		{
			if (!mCountedAGs)
			{
				mCountedAGs = true;
				int lRetVal = (mTypeToCreate == typeof(DataModel.Objects.ActivityGroup)) ? 1 : 0;
				if (mProperties != null)
				{
					foreach (DictionaryEntry lEntry in mProperties)
					{
						CreateCommand lCommand = lEntry.Value as CreateCommand;
						if (lCommand != null)
						{
							lRetVal += lCommand.CountNewAGs();
						}
					}
				}
				return lRetVal;
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// Same scheme as CountNewAGs for Event objects, using its own flag so the two counts are
		/// independent.
		/// </summary>
		protected internal override int CountNewEvents()
		{
			if (!mCountedEvents)
			{
				mCountedEvents = true;
				int lRetVal = (mTypeToCreate == typeof(DataModel.Objects.Event)) ? 1 : 0;
				if (mProperties != null)
				{
					foreach (DictionaryEntry lEntry in mProperties)
					{
						CreateCommand lCommand = lEntry.Value as CreateCommand;
						if (lCommand != null)
						{
							lRetVal += lCommand.CountNewEvents();
						}
					}
				}
				return lRetVal;
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// Undo this command
		/// </summary>
		/// <remarks>
		/// Implementation of IUndoable
		/// </remarks>
		/// <returns>
		/// true if the Undo() method successfully executed, false otherwise
		/// </returns>
		protected internal override bool Undo()
		{
			Trace.Write(eTraceLevel.DUMP, "In Undo");		
			bool lRetVal = false;

			if (mExecuted == true)
			{
				try
				{
					// Check to see if the command has a command to undo
					if (mUpdateCommand != null)
					{
						// The update is undone before the destroy, so the values captured in
						// mUndoneSettings come from the object after its update has been reversed.
						mUpdateCommand.Undo();
					}

					// Returned settings are kept so a later Execute can rebuild the same object.
					mUndoneSettings = Interface.Instance.DestroyObject(mCreatedObject);
					mCreatedObject = null;
				}
				catch(Exception ex)
				{
					// Better handling of exceptions
					if (ex is DataModelException)
					{
						// Try and perform a Rollback if DMException
						throw new CommandRollbackException(this, eExceptionSeverity.FatalSeverity,
							"Failed to undo ProjectDataObject creation / update", ex);
					}
					else
					{
						// No guarantee we can roll back
						throw new CommandFailureException(this, eExceptionSeverity.NotSevere,
							"Failed to undo ProjectDataObject creation / update", ex);
					}
				}
				
				mExecuted = false;
				lRetVal = true;
			} // if (mExecute == true)

			Trace.Write(eTraceLevel.DUMP, "Out Undo");
			// Flags are cleared even when Undo did nothing, so the next count after Undo includes
			// this command again.
			mCountedAGs = false;
			mCountedEvents = false;

			return lRetVal;
		}	// end Undo

		/// <summary>
		/// Return the created object once it is ready/available
		/// </summary>
		/// <value>
		/// A reference to the created ProjectDataObject
		/// </value>
		public ProjectDataObjectBase CreatedObject
		{
			get
			{
				return mCreatedObject;
			}
		}

		/// <summary>
		/// Return the requested object type
		/// </summary>
		/// <value>
		/// An instance of the Type of the requested object.
		/// </value>
		public Type TypeToCreate
		{
			get
			{
				return mTypeToCreate;
			}
		}

		public override String ToString()
		{
			Trace.Write(eTraceLevel.DUMP, "In ToString");		
	
			Trace.Write(eTraceLevel.DUMP, "Out ToString");
			return "CommandClass=" + GetType().ToString();
		}
	
		public override string ToLongString()
		{
			string lRetVal = ToString() + "\n";

			if (mCreatedObject != null)
			{
				// Only checks that a Name property exists; its value is not added.
				PropertyInfo	name = mTypeToCreate.GetProperty("Name");
				if (name != null)
				{
					lRetVal += "\n";
					lRetVal += "Original Name was \n";
				}
			}

			lRetVal += "Properties set for this object are listed below:\n";
	
			if (mProperties != null)
			{
				foreach (PropertyInfo p in mProperties.Keys)
				{
					// A nested CreateCommand gets its long form and is then also written by the
					// general line below.
					if (mProperties[p] is CreateCommand)
					{
						lRetVal += "    Property: " + p.Name + " = " + ((CreateCommand)(mProperties[p])).ToLongString() + "\n";
					}
					lRetVal += "    Property: " + p.Name + " = " + (mProperties[p] == null ? "null" : mProperties[p].ToString()) + "\n";
				}
			}
	
			lRetVal += "end.\n";
			return lRetVal;
		}
	}	// class CreateCommand
}
