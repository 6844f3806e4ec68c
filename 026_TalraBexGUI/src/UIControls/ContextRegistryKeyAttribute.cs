using System;
using System.ComponentModel;

namespace TalraBex.GUI.UIControls
{
    /// <summary>
    /// Applies only to fields. Category and Key together give the storage location of a settings
    /// field's value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class ContextRegistryKeyAttribute : Attribute
    {
        /// <summary>
        /// Both values start as empty strings, but the constructor always overwrites them.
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
