using System;
using System.Collections.Generic;

using TalraBex.Utils.Trace;
using TalraBex.DataModel;

namespace TalraBex.ControlLib.Events
{
    /// <summary>
    /// Argument to pass in the event handler for when an control requests an object to be created on its behalf
    /// </summary>
    public class ControlItemCreatedEventArgs : System.EventArgs
    {
        private Type mType;
        private System.Collections.IDictionary mProperties;

        public ControlItemCreatedEventArgs(Type xiType, System.Collections.IDictionary xiProperties)
        {
            Trace.Write(eTraceLevel.INFORMATION, "Entry: ControlItemCreatedEventArgs.Cstr");

            // Rejects any type that does not derive from DataObjectBase, so whatever creates the
            // object can rely on that base. A null xiType throws NullReferenceException here, not
            // ArgumentException.
            if (xiType.IsSubclassOf(typeof(DataObjectBase)) == false)
            {
                throw new ArgumentException("Type must subclass DataObjectBase", "xiType");
            }

            mType = xiType;
            // Stored as given and may be null; no copy is made.
            mProperties = xiProperties;

            Trace.Write(eTraceLevel.INFORMATION, "Exit: ControlItemCreatedEventArgs.Cstr");
        }


        /// <summary>
        /// Indicates the item that the requesting control wants to be created
        /// </summary>
        public Type TypeToCreate
        {
            get
            {
                return mType;
            }
        }

        /// <summary>
        /// Returns all properties that need to be set on an object. This could be initial data, query paramters etc.
        /// Should implement IEnumerable
        /// </summary>
        public System.Collections.IDictionary Properties
        {
            get
            {
                return mProperties;
            }
        }
    }
}
