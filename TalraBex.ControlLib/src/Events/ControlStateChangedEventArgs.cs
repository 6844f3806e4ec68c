/*
 * Event data naming an object and the property changes meant for it, keyed by property, either
 * passed in as a whole dictionary or built from one property and value.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Collections.Specialized;

using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Events
{
	public class ControlStateChangedEventArgs : EventArgs
	{
		public ControlStateChangedEventArgs( object xiObject , IDictionary xiProperties )
		{
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: ControlStateChangedEventArgs.Cstr");
			mObject = xiObject;
			// The caller's dictionary is kept by reference, so later changes the caller makes to
			// it show through Properties.
			mProperties = xiProperties;
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Exit: ControlStateChangedEventArgs.Cstr");
		}

		public ControlStateChangedEventArgs( object xiObject , PropertyInfo xiInfo , object xiValue )
		{
			mObject = xiObject;
			// A single change gets its own ListDictionary, keyed by the PropertyInfo and holding
			// the new value.
			mProperties = new ListDictionary();
			mProperties.Add( xiInfo , xiValue );
		}

		public object ObjectToChange
		{
			get { return mObject; }
		}

		public IDictionary Properties
		{
			get { return mProperties; }
		}

		private object mObject;
		private IDictionary mProperties;
	}
}
