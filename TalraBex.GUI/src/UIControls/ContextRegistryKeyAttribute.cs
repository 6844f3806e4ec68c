/*
 * Attribute for fields that carries a category and a key, both settable after construction; the
 * two lookup-name constants name where those values are stored.
 */
using System;
using System.ComponentModel;

namespace TalraBex.GUI.UIControls
{
    /// <summary>
    /// Only fields can carry it, and only once each, since AllowMultiple defaults to false.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class ContextRegistryKeyAttribute : Attribute
    {
        /// <summary>Name under which WireUpControls stores this attribute's value on the tool.</summary>
        public const string LookupNameCategory = "ContextRegistryKeyCategory";
        public const string LookupNameKey = "ContextRegistryKeyKey";

        /// <summary>
        /// The constructor overwrites these empty defaults with whatever it is given, null
        /// included.
        /// </summary>
        private string mCategory = "";
        private string mKey = "";

        public ContextRegistryKeyAttribute(string xiCategory, string xiKey)
        {
            mCategory = xiCategory;
            mKey = xiKey;
        }

        public string Category
        {
            get { return mCategory; }
            set { mCategory = value; }
        }

        public string Key
        {
            get { return mKey; }
            set { mKey = value; }
        }
    }
}
