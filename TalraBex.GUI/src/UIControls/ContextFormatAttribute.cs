using System;
using TalraBex.Utils.Trace;

namespace TalraBex.GUI.UIControls
{
    /// <summary>
    /// Attribute class for attaching the appropriate
    /// graphic to the Context column in UltraGrid 
    /// controls. Generic library mechanism is linked
    /// to the global enumeration eFormatMode, as a 
    /// convenience.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class ContextFormatAttribute : Attribute
    {
        /// <summary>Name under which WireUpControls stores this attribute's value on the tool.</summary>
        public const string LookupName = "ContextFormat";

        private eFormatMode mFormatMode;

        /// <summary>
        /// Property FormatMode of class ContextFormatAttribute
        /// </summary>
        public eFormatMode FormatMode
        {
            get
            {
                // Read during grid setup to pick the graphic for the Context column of the field
                // this attribute tags.
                return (mFormatMode);
            }
            set
            {
                mFormatMode = value;
            }
        }

        /// <summary>
        /// Constructor for ContextFormatAttribute.
        /// </summary>
        /// <param name="xiFormatMode">Format mode to apply.</param>
        public ContextFormatAttribute(eFormatMode xiFormatMode)
        {
            // Only fields can carry this attribute, per the AttributeUsage above; the format mode
            // is fixed when the attribute is applied and may be changed later through the setter.
            Trace.Write(eTraceLevel.Entry, "Entry: ContextFormatAttribute.ContextFormatAttribute()");
            this.mFormatMode = xiFormatMode;
            Trace.Write(eTraceLevel.Entry, "Exit : ContextFormatAttribute.ContextFormatAttribute()");
        }
    }
}
