using System;
using System.Collections;
using System.Collections.Specialized;
using System.Reflection;
using System.Windows.Forms;
using TalraBex.Common;
using TalraBex.Common.Exceptions;
using TalraBex.Controller;
using TalraBex.DataModel;
using TalraBex.DataModel.UIState;
using TalraBex.Utils.Trace;
using System.Collections.Generic;

namespace TalraBex.Commands
{
	/// <summary>
	/// Represents an update of attributes to a particular data model object. Specify a hash containing PropertyInfos
	/// representing settable properties on the object, together with replacement values. On execute the new values will
	/// be inserted into the object.
	/// </summary>
	[Serializable]
	public class UpdateCommand : CommandBase
	{
		/// <summary>
		/// Holds a Guid for data objects so the command keeps pointing at the object after it has
		/// been recreated, for example after undo.
		/// </summary>
		protected object mObjectToChange;
		protected IDictionary mPropertiesToChange;
		protected ListDictionary mUndoTable;

		/// <summary>
		/// Create a command to update the properties specified in the xiPropertiesToChange dictionary
		/// </summary>
		/// <param name="xiObjectToChange">The object whose properties should be updated</param>
		/// <param name="xiPropertiesToChange">A dictionary mapping settable properties of xiObjectToChange to replacement values</param>
		public UpdateCommand(object xiObjectToChange, IDictionary xiPropertiesToChange)
			: this(xiObjectToChange, xiPropertiesToChange, eUndoBehaviour.Normal)
		{

		}

		/// <summary>
		/// Create a command to update a single property
		/// </summary>
		/// <param name="xiObjectToChange"></param>
		/// <param name="xiProperty"></param>
		/// <param name="xiValue"></param>
		public UpdateCommand(object xiObjectToChange, PropertyInfo xiProperty, object xiValue, eUndoBehaviour xiUndoBehaviour) : base(xiUndoBehaviour)
		{
			ListDictionary newLD = new ListDictionary();
			newLD.Add(xiProperty, xiValue);
			Initialise(xiObjectToChange, newLD, xiUndoBehaviour);
		}

		/// <summary>
		/// Create a command to update the properties specified in the xiPropertiesToChange dictionary
		/// </summary>
		/// <param name="xiObjectToChange">The object whose properties should be updated</param>
		/// <param name="xiPropertiesToChange">A dictionary mapping settable properties of xiObjectToChange to replacement values</param>
		public UpdateCommand(object xiObjectToChange, IDictionary xiPropertiesToChange, eUndoBehaviour xiUndoBehaviour)
			: base(xiUndoBehaviour)
		{
			Initialise(xiObjectToChange, xiPropertiesToChange, xiUndoBehaviour);
		}

		private void Initialise(object xiObjectToChange, IDictionary xiPropertiesToChange, eUndoBehaviour xiUndoBehaviour)
		{
			Trace.Write(eTraceLevel.TM_VERYLOW, "UpdateCommand::UpdateCommand() : Entered");
			mObjectToChange = xiObjectToChange;
			mPropertiesToChange = xiPropertiesToChange;
			if (xiObjectToChange is DataObjectBase)
			{
				// The earlier assignment is overwritten here; data objects are stored by their
				// Guid.
				mObjectToChange = ((DataObjectBase)xiObjectToChange).Guid;
			}
			else
			{
				mObjectToChange = xiObjectToChange;
			}

			ReplaceObjectsWithGuids(xiPropertiesToChange);

			Trace.Write(eTraceLevel.TM_VERYLOW, "UpdateCommand::UpdateCommand() : Exiting");
		}

		/// <summary>
		/// Execute a command (internal version)
		/// </summary>
		/// <param name="xiProperties">Properties to update</param>
		/// <returns></returns>
		protected ListDictionary ExecuteInternal(IDictionary xiProperties)
		{
			Trace.Write(eTraceLevel.TM_VERYLOW, "UpdateCommand::ExecuteInternal() : Entered");

			int fieldCount = xiProperties.Count;
			PropertyInfo[] updateFields = new PropertyInfo[fieldCount];
			object[] updateValues = new object[fieldCount];
			object[] previousValues = new object[fieldCount];
			object realObject = mObjectToChange;

			//Response to b1506: mObjectToChange could be data object or guid, we must decide which.
			if (mObjectToChange is Guid)
			{
				realObject = DataObjectBase.DataObjectFromGuid((Guid)mObjectToChange);
			}
            			
			//Returns and empty list dictionary if the underlying object has been deleted by a another user.  This is handled in UIStateModify.CheckValidity() 
			if (realObject == null)
			{
				// An empty undo table means a later Undo restores nothing for an object that has
				// disappeared.
				ListDictionary retLD = new ListDictionary();
				return retLD;
			}

			int index = 0;
			foreach (PropertyInfo propInfo in xiProperties.Keys)
			{
				updateFields[index] = propInfo;
				// Guids are turned back into live objects only for properties that hold data
				// objects. Guid-valued properties of other types stay as Guids.
				if (propInfo.PropertyType.IsSubclassOf(typeof(DataObjectBase)) || Array.IndexOf(propInfo.PropertyType.GetInterfaces(), typeof(IProjectDataObjectBaseRO)) >= 0)
				{
					if (xiProperties[propInfo] is Guid)
					{
						updateValues[index] = DataObjectBase.DataObjectFromGuid((Guid)xiProperties[propInfo]);
						index++;
						continue;
					}
				}
				if (xiProperties[propInfo] is object[])
				{
					object[] values = (object[])xiProperties[propInfo];
					// An array is treated as Guids when its first element is a Guid; every element
					// is then cast, so a mixed array throws.
					if (values.Length > 0 && values[0] is Guid)
					{
						Type elementType = propInfo.PropertyType.GetElementType();
						object[] vals = (object[])xiProperties[propInfo];
						Array tempArray = Array.CreateInstance(elementType, vals.Length);
						for (int i = 0; i < vals.Length; i++)
						{
							tempArray.SetValue(DataObjectBase.DataObjectFromGuid((Guid)vals[i]), i);
						}
						updateValues[index] = tempArray;
					}
					else
					{
						updateValues[index] = xiProperties[propInfo];
					}
				}
				else
				{
					updateValues[index] = xiProperties[propInfo];
				}
				index++;
			}

			ListDictionary ret = new ListDictionary();

			//go through the properties to change and save their previous values
			index = 0;
			try
			{
				for (index = 0; index < fieldCount; index++)
				{
					// The previous value is saved before each set, so the rollback and the
					// returned undo table can both restore it.
					previousValues[index] = updateFields[index].GetValue(realObject, null);
					ret.Add(updateFields[index], previousValues[index]);
					if (updateValues[index] is CreateCommand)
					{
						CreateCommand cc = (CreateCommand)updateValues[index];

						// A nested create has to run before this update, because it is its object
						// that gets assigned.
						if (cc.CreatedObject == null)
						{
							throw new DataModelException(eExceptionSeverity.Warning, "Invalid CreateCommand passed to UpdateCommand");
						}

						updateFields[index].SetValue(realObject, cc.CreatedObject, null);

					}
					else
					{
						updateFields[index].SetValue(realObject, updateValues[index], null);
					}
				}
			}
			catch (CommandFailureException e)
			{
				// Failures from nested commands are wrapped with no rollback, so fields already
				// set stay changed.
				throw new CommandFailureException(this, eExceptionSeverity.Normal, "Update operation failed", e);
			}
			catch (Exception e)
			{
				//go the other way attempting to restore the previous values in the various attributes we have just changed
				//but we could have thrown at any point so just do it - if they are the same we will just set the same value again
				//and this is no a sensible post undo opperation
				try
				{
					// index is the field that failed. Stepping back one means only the fields set
					// successfully are restored, though the failed one may have been set too.
					index--; //We fell out of the try so we update successfully index (n fields) times
					while (index >= 0)
					{
						updateFields[index].SetValue(realObject, previousValues[index], null);
						index--;
					}

				}
				catch (Exception e2)
				{
					string msg = "Update operation failed and to make things worse the rollback was interupted by " + e.ToString();
					throw new CommandFailureException(this, eExceptionSeverity.Normal, msg, e2);
				}

				throw new CommandRollbackException(this, eExceptionSeverity.Warning, "Update failed rolled back to previous values because of " + e.ToString(), e);
			}

			Trace.Write(eTraceLevel.TM_VERYLOW, "UpdateCommand::ExecuteInternal() : Exiting");
			return ret;
		}

		#region Overrides

	    protected internal override int CountNewAGs()
	    {
	        int ags = 0;
	        foreach (PropertyInfo pi in mPropertiesToChange.Keys)
	        {
	            if (mPropertiesToChange[pi] is CommandBase)
	            {
	                ags += ((CommandBase) mPropertiesToChange[pi]).CountNewAGs();
	            }
	        }
	        return ags;
	    }

	    protected internal override int CountNewEvents()
	    {
	        int events = 0;
            foreach (PropertyInfo pi in mPropertiesToChange.Keys)
            {
                if (mPropertiesToChange[pi] is CommandBase)
                {
                    events += ((CommandBase)mPropertiesToChange[pi]).CountNewEvents();
                }
            }
            return events;
	    }

		/// <summary>
		/// Undo a command
		/// </summary>
		/// <returns></returns>
		protected internal override bool Undo()
		{
			Trace.Write(eTraceLevel.TM_VERYLOW, "UpdateCommand::Undo() : Entered");

			bool undone = false;
			if (mExecuted)
			{
				if (mUndoTable != null)
				{
					// Previous values are restored first, then the creates are undone, so the
					// properties never point at objects that have been removed.
					ExecuteInternal(mUndoTable);

					// Undo any creations which were executed.
					foreach (object uiItem in mPropertiesToChange.Values)
					{
						if (uiItem is CreateCommand)
						{
							((CreateCommand)uiItem).Undo();
						}
					}


					mExecuted = false;
					undone = true;
				}
			}

			Trace.Write(eTraceLevel.TM_VERYLOW, "UpdateCommand::Undo() : Exiting");
			return undone;
		}


		/// <summary>
		/// Execute the command; change the attributes.
		/// </summary>
		/// <returns></returns>
		protected internal override bool Execute()
		{
			Trace.Write(eTraceLevel.TM_VERYLOW, "UpdateCommand::Execute() : Entered");

			bool executed = false;
			if (!mExecuted)
			{
				// Update any creations which were invalidated by our undo.
				foreach (object uiItem in mPropertiesToChange.Values)
				{
					if (uiItem is CreateCommand)
					{
						((CreateCommand)uiItem).Reset();
					}
				}

				// Execute any unexecuted subcommands.
				foreach (object uiItem in mPropertiesToChange.Values)
				{
					if (uiItem is CreateCommand)
					{
						((CreateCommand)uiItem).Execute();
					}
				}
				
				// Undo needs the values returned here, which are captured after the nested creates
				// have run.
				mUndoTable = ExecuteInternal(mPropertiesToChange);
				mExecuted = true;
				executed = true;

			}

			Trace.Write(eTraceLevel.TM_VERYLOW, "UpdateCommand::Execute() : Exiting");
			return executed;
		}

		/// <summary>
		/// Provide a short description of this command.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			Trace.Write(eTraceLevel.TM_VERYLOW, "UpdateCommand::ToString() : Entered");

			Trace.Write(eTraceLevel.TM_VERYLOW, "UpdateCommand::ToString() : Exiting");
			return "Updated an object of type: " + mObjectToChange.GetType().ToString();
		}

		/// <summary>
		/// Provide a string that can be written to a logfile or other debugging mechanism.
		/// </summary>
		/// <returns></returns>
		public override string ToLongString()
		{
			string text = ToString() + "\n";
			text += mObjectToChange.ToString();

			PropertyInfo nameProp = mObjectToChange.GetType().GetProperty("Name");

			if (nameProp != null)
			{
				// The bracket is never closed. mObjectToChange is usually a Guid, so this lookup
				// seldom finds a property.
				text += " (" + nameProp.GetValue(mObjectToChange, null);
			}

			text += "\n";

			text += "Fields changed\n";
			foreach (PropertyInfo pi in mPropertiesToChange.Keys)
			{
				if (mPropertiesToChange[pi] is CreateCommand)
				{
					text = text + "\t" + pi.Name + " Created with " + ((CreateCommand)mPropertiesToChange[pi]).ToLongString() + "\n";
				}
				text = text + "\t" + pi.Name + " changed to " + (mPropertiesToChange[pi] == null ? "null" : mPropertiesToChange[pi].ToString()) + "\n";
			}
			text += "\n";
			return text;
		}
		#endregion
	}
}
