/*
 * Attribute for properties and events that holds one ApplicationStateManager.StateItem, writing a
 * trace line when it is built and on each read or write of Item.
 */
using System;
using System.Text;
using TalraBex.Utils.Trace;

namespace TalraBex.Controller
{
    /// <summary>
    /// Used to annotate properties and events so that there persistence can be
    /// linked into the application state system.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Event)]
    public sealed class ApplicationItemAttribute : Attribute 
    {
        /// <summary>
        /// Traces entry and exit at APIENTER level around the single assignment.
        /// </summary>
        public ApplicationItemAttribute(ApplicationStateManager.StateItem xiItem)
        {
            Trace.Write(eTraceLevel.APIENTER, "ITEM ENTER");
            mItem = xiItem;
            Trace.Write(eTraceLevel.APIENTER, "ITEM EXIT");
        }

        /// <summary>
        /// The class is sealed, so this protected field behaves as private and only the constructor
        /// and Item touch it.
        /// </summary>
        protected ApplicationStateManager.StateItem mItem;

        public ApplicationStateManager.StateItem Item
        {
            get
            {
                // The trace text is looked up by fixed index, so the first lookup also triggers
                // the string table's one-time decoding.
                Trace.Write(eTraceLevel.DEBUG, _garrovel_EncryptedStringManager.GetString(125));
                return mItem;
            }
            set
            {
                Trace.Write(eTraceLevel.INFORMATION, _garrovel_EncryptedStringManager.GetString(126));
                mItem = value;
            }
        }
    }
}
