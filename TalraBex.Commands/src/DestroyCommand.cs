using System;
using System.Reflection;

using TalraBex.Common;
using TalraBex.Common.Exceptions;
using TalraBex.Utils.Trace;
using TalraBex.Controller;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Collections;

using System.Collections;

namespace TalraBex.Commands
{
	/// <summary>
	/// Destroy a ProjectDataObject
	/// </summary>
	[Serializable]
	public class DestroyCommand : CommandBase
	{
		/// <summary>
		/// The object to be destroyed, must be derived from ProjectDataObject.
		/// </summary>
		protected readonly object mObjectToDestroy;

		/// <summary>
		/// A Dictionary object containing the properties pertaining to the
		/// state of an object before a call to DestroyObject().
		/// </summary>
		protected System.Collections.IDictionary	mUndoDictionary;

		/// <summary>
		/// Not serialised, so after deserialisation this reference is null until Execute runs
		/// again.
		/// </summary>
		[NonSerialized]
		private	ProjectDataObjectBase	mDestroyedObject;

		/// <summary>
		/// Constructor for a destroy command
		/// </summary>
		/// <param name="xiObjectToDestroy">
		/// The object to destroy, must be derived from ProjectDataObjectBase
		/// </param>
		public DestroyCommand(ProjectDataObjectBase xiObjectToDestroy)
			: this(xiObjectToDestroy, eUndoBehaviour.Normal)
		{
		}

		/// <summary>
		/// Constructor for a destroy command
		/// </summary>
		/// <param name="xiObjectToDestroy">
		/// The object to destroy, must be derived from ProjectDataObjectBase
		/// </param>
		/// <param name="xiUndoBehaviour">
		/// Determines if the command will be added to the UndoStack or discarded
		/// </param>
		public DestroyCommand(ProjectDataObjectBase xiObjectToDestroy, eUndoBehaviour xiUndoBehaviour)
			: base(xiUndoBehaviour)
		{
			Trace.Write(eTraceLevel.DUMP, "In constructor");		
	
			// Stores the GUID rather than the object; Execute resolves it at run time. A null
			// argument stays null and Execute then does nothing.
			if (xiObjectToDestroy != null)
				mObjectToDestroy = xiObjectToDestroy.Guid;
			else
				mObjectToDestroy = xiObjectToDestroy;

			Trace.Write(eTraceLevel.DUMP, "Out constructor");		
		}

		/// <summary>
		/// Execute the command.
		/// </summary>
		/// <returns>
		/// True if the Execute() method successfully executed, false otherwise
		/// </returns>
		protected internal override bool Execute()
		{
			Trace.Write(eTraceLevel.DUMP, "In Execute");

			ProjectDataObjectBase	resolved = mObjectToDestroy as ProjectDataObjectBase;
			if (mObjectToDestroy is Guid)
			{
				// Resolution goes through DataObjectFromGuid; a null result skips the destroy but
				// Execute still returns true.
				resolved = (ProjectDataObjectBase)DataObjectBase.DataObjectFromGuid((Guid)mObjectToDestroy);
			}

			// Check for nulls
			if (resolved != null)
			{
				try
				{
				// Save the undo data to be used later by Undo() and do the Destroy operation
					mUndoDictionary = Interface.Instance.DestroyObject(resolved);
					mDestroyedObject = resolved;
				}
				catch(Exception ex)
				{
					// Better handling of exceptions
					if (ex is DataModelException)
					{
						// Special handling for DMException
						throw new CommandRollbackException(this, eExceptionSeverity.FatalSeverity, "Failed to destroy ProjectDataObject", ex);					
					}
					else
					{
						// No guarantee we can do a safe rollback
						throw new CommandFailureException(this, eExceptionSeverity.NotSevere, "Failed to destroy ProjectDataObject", ex);
					}
				}
			}
			Trace.Write(eTraceLevel.DUMP, "Out Execute");
			return true;
		}

		/// <summary>
		/// Undo this Destroy operation
		/// </summary>
		/// <returns>
		/// true if the Undo() method successfully executed, false otherwise
		/// </returns>
		protected internal override bool Undo()
		{
			Trace.Write(eTraceLevel.DUMP, "In Undo");		
			
			try
			{
				// First, re-add the project object
				Interface lInterface = Interface.Instance;
				foreach (PropertyInfo lProp in mUndoDictionary.Keys)
				{
					// Collection-typed properties are refilled with AddRange onto the live
					// collection instead of having the collection replaced.
					if (Array.IndexOf(lProp.PropertyType.GetInterfaces(), typeof(ITalraBexCollectionBaseRO)) >= 0)
					{
						TalraBexCollectionBase lCollection = lProp.GetValue(mDestroyedObject, null) as TalraBexCollectionBase;
						lCollection.AddRange(mUndoDictionary[lProp] as TalraBexCollectionBase);
					}
					else
						lProp.SetValue(mDestroyedObject, mUndoDictionary[lProp], null);
				}
				// Properties are restored before the object is re-added to the project.
				lInterface.AddExistingItemToProject(mDestroyedObject);
			}
			catch(Exception ex)
			{
				// Better handling of exceptions
				if (ex is DataModelException)
				{
					// Special handling for DMException
					throw new CommandRollbackException(this, eExceptionSeverity.FatalSeverity, "Failed to undo destroy ProjectDataObject", ex);					
				}
				else
				{
					// No guarantee we can do a safe rollback
					throw new CommandFailureException(this, eExceptionSeverity.NotSevere, "Failed to undo destroy ProjectDataObject", ex);
				}
			}			

			Trace.Write(eTraceLevel.DUMP, "Out Undo");
			return true;
		}

		/// <summary>
		/// Short ToString
		/// </summary>
		/// <returns>
		/// The short strings
		/// </returns>
		public override String ToString()
		{
			// I know the following is a hack
			return "CommandClass=" + mObjectToDestroy.GetType().ToString();
		}
	
		/// <summary>
		/// A long ToString
		/// </summary>
		/// <returns>
		/// The long string
		/// </returns>
		public override string ToLongString()
		{
			string result = ToString() + "\n";
			result += mObjectToDestroy.ToString();

			PropertyInfo	name = mObjectToDestroy.GetType().GetProperty("Name");
			if (name != null)
			{
				result += "(Name=" + name.GetValue(mObjectToDestroy, null);
			}
			result += "\n";
			return result;
		}
	}	// class DestroyCommand
}
