using System;
using System.Collections;
using TalraBex.DataModel;
using TalraBex.Utils;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Events
{
	#region Complex Event Structure 

		#region Class ControlComplexEventArgs - Our new type of EventArgs

	/// <summary>
	/// Provides data for an Object/Type, and the Event Type for an event.
	/// </summary>
	public class ControlComplexEventArgs : EventArgs 
	{		
		/// <summary>
		/// An event payload: what happened, which object it happened to, and which properties
		/// changed.
		/// </summary>
		private DataObjectBase mObject;
		private eComplexEventType mEventType;
		private IDictionary mProperties;
		
		/// <summary>
		/// Constructor for the custom event args 
		/// </summary>
		/// <param name="xiEventType">The type of event</param>
		/// <param name="xiObject">The object which is the subject of the event</param>
		/// <param name="xiProperties">The objects/properties which have been updated</param>
		public ControlComplexEventArgs(eComplexEventType xiEventType, IProjectDataObjectBaseRO xiObject, IDictionary xiProperties) : base()
		{
			Trace.Write(eTraceLevel.VERBOSE, "Entry: ControlComplexEventArgs.Cstr");

			mEventType = xiEventType;
			// The dictionary is kept by reference, so later changes by the raiser show through
			// Properties.
			mProperties = xiProperties;
            // The object is cast to DataObjectBase, so an object of another implementing type
            // throws InvalidCastException here; a null passes through as null.
            mObject = (DataObjectBase)xiObject;

			Trace.Write(eTraceLevel.VERBOSE, "Exit: ControlComplexEventArgs.Cstr");
		}
		
		/// <summary>
		/// Returns the type of event which has occurred. 
		/// </summary>
		public eComplexEventType EventType
		{ 
			get 
			{
				Trace.Write(eTraceLevel.DATA, "Get the property EventType");
				
				return mEventType;
			}
		}

		/// <summary>
		/// Returns a dictionary of objects/properties in the event that have been updated. 
		/// </summary>
		public IDictionary Properties
		{ 
			get 
			{
				Trace.Write(eTraceLevel.DATA, "Get the property Properties");

				return mProperties;
			}
		}

		/// <summary>
		/// Returns the object which is the subject of the event. 
		/// </summary>
		public DataObjectBase Object
		{ 
			get 
			{
				Trace.Write(eTraceLevel.DATA, "Get the property Object");

				return mObject;
			}
		}
	}
		#endregion // Class ControlComplexEventArgs

	#endregion //Complex Event Structure
}
