using System;

namespace TalraBex.DataModel
{
    /// <summary>
    /// Several attributes per property are allowed, but PopulateRelationshipCache rejects a
    /// relationship value used twice in one type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public sealed class RelationshipAttribute : Attribute
    {
        /// <summary>
        /// The relationship this property defines
        /// </summary>
        public readonly eRelationship Relationship;

        /// <summary>
        /// Flag to indicate this is a "PARENT" relationship, that helps destroy objects in the correct
        /// order (when false).
        /// </summary>
        public readonly bool ParentProperty;

        public RelationshipAttribute(eRelationship xiRelationship, bool xiParentProperty)
        {
            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.Low, "enter");

            this.Relationship = xiRelationship;
            this.ParentProperty = xiParentProperty;

            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.Low, "exit");
        }
    }

    /// <summary>
    /// Identifies the type of object held by a root collection property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
    public sealed class RootCollectionAttribute : Attribute
    {
        /// <summary>
        /// The type of object the tagged root collection holds.
        /// </summary>
        public readonly Type ObjectType;

        public RootCollectionAttribute(Type xiType)
        {
            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.Low, "enter");

            ObjectType = xiType;

            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.Low, "exit");
        }
    }
} // namespace
