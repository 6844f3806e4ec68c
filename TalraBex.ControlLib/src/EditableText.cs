using System;

namespace TalraBex.ControlLib
{
    /// <summary>
    /// A struct that is used to associate text passed to the event controlling interface
    /// with an object.
    /// </summary>
    public struct EditableText
    {
        /// <summary>
        /// Both fields are null for a default-constructed struct.
        /// </summary>
        private String mText;
        private Object mIdentifier;

        /// <summary>
        /// Constructor for the struct
        /// </summary>
        /// <param name="xiText">the text to store</param>
        /// <param name="xiIdentifier">the object to associate with the text</param>
        public EditableText(String xiText, Object xiIdentifier)
        {
            // Being a struct, a copy of EditableText has its own fields, so setting Text on a copy
            // leaves the original unchanged.
            mText = xiText;
            mIdentifier = xiIdentifier;
        }
        /// <summary>
        /// Access for the entered/edited text
        /// </summary>
        public String Text
        {
            get { return mText; }
            set { mText = value; }
        }
        /// <summary>
        /// access for the associated object
        /// </summary>
        public Object Identifier
        {
            get { return mIdentifier; }
            set { mIdentifier = value; }
        }
    }
}
