/*
 * Carries the data object to change and a dictionary of property-to-value entries for a
 * control-change event. One constructor keeps the dictionary it is given; the other builds a new
 * one holding a single PropertyInfo key and its value, or leaves it empty when the property is
 * null.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using TalraBex.DataModel;
using System.Reflection;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Events
{
    public class ControlChangedEventArgs: EventArgs
    {
        public ControlChangedEventArgs(IProjectDataObjectBaseRO xiObject, IDictionary xiProperties)
        {
            using (new EntryExitTrace(eTraceLevel.DetailedTrace, "ControlChangedEventArgs.Cstr"))
            {
                // The cast throws InvalidCastException when the object is not a DataObjectBase; a
                // null object passes through as null.
                mObject = (DataObjectBase)xiObject;
                mProperties = xiProperties;
            }
        }

        public ControlChangedEventArgs(IProjectDataObjectBaseRO xiObject, PropertyInfo xiProperty, object xiValue)
        {
            mObject = (DataObjectBase)xiObject;
            mProperties = new System.Collections.Specialized.ListDictionary();
            if (xiProperty != null)
                mProperties.Add(xiProperty, xiValue);
        }

        public DataObjectBase ObjectToChange
        {
            get
            {
                return mObject;
            }
        }

        public IDictionary Properties
        {
            get
            {
                return mProperties;
            }
        }

        private DataObjectBase                  mObject;
        private IDictionary                     mProperties;
    }
}
