using System;
using TalraBex.DataModel;
using TalraBex.Utils.Trace;

namespace TalraBex.GUI.UIControls
{
    /// <summary>
    /// Attribute associating items with object type handled by the context
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
	public sealed class ContextObjectTypeAttribute : Attribute
    {
		/// <summary>Name under which WireUpControls stores this attribute's value on the tool.</summary>
		public const string LookupName = "ContextObjectType";

        /// <summary>
        /// Set once by the constructor from the attribute argument; the public setter can overwrite
        /// it afterwards.
        /// </summary>
        private eDataModelItemType mType;

        /// <summary>
        /// Only fields can carry this attribute, so the type is read from an enum member via
        /// reflection.
        /// </summary>
        public ContextObjectTypeAttribute(eDataModelItemType xiType)
        {
            Trace.Write(eTraceLevel.DEBUG, "Entry: ContextObjectTypeAttribute.ContextObjectTypeAttribute()");
            mType = xiType;
            Trace.Write(eTraceLevel.DEBUG, "Exit : ContextObjectTypeAttribute.ContextObjectTypeAttribute()");
        }

        public eDataModelItemType ObjectType
        {
            get { return mType; }
            set { mType = value; }
        }
    }
}
