using System;

using TalraBex.Controller;
using TalraBex.Utils.Trace;

namespace TalraBex.GUI.UIControls
{
    /// <summary>
    /// An enable rule of a tool: the tool is enabled only while the value of the state item is
    /// (or is not, or shares a bit with) one of the given values. A tool may carry several rules;
    /// WireUpControls hands each one to the tool and hooks the tool to the item's change event.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class ApplicationStateAttribute : Attribute
    {
        private ApplicationStateManager.StateItem mItem;
        private object[] mValues;
        private ApplicationStateManager.Operator mOperator;

        public ApplicationStateAttribute(ApplicationStateManager.StateItem xiItem, object[] xiValues, ApplicationStateManager.Operator xiOperator)
        {
            Trace.Write(eTraceLevel.DEBUG, "Entry: ApplicationStateAttribute.ApplicationStateAttribute()");
            mItem = xiItem;
            mValues = xiValues;
            mOperator = xiOperator;
            Trace.Write(eTraceLevel.DEBUG, "Exit : ApplicationStateAttribute.ApplicationStateAttribute()");
        }

        public ApplicationStateManager.StateItem Item
        {
            get { return mItem; }
        }

        public object[] Values
        {
            get { return mValues; }
        }

        public ApplicationStateManager.Operator Operator
        {
            get { return mOperator; }
        }
    }
}
