using System;
using TalraBex.Utils.Trace;
using TalraBex.DataModel.Objects.ReadOnly;

namespace TalraBex.ControlLib.Events
{
    /// <summary>
    /// Argument type for contact double clicked event
    /// </summary>
    public class ContactDoubleClickedEventArgs : EventArgs
    {
        /// <summary>
        /// Set only by the constructor and exposed without a setter, so every handler of one event
        /// sees the same contact.
        /// </summary>
        private IContactRO mContact;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xiContact"></param>
        public ContactDoubleClickedEventArgs(IContactRO xiContact)
        {
            Trace.Write(eTraceLevel.LOW, "Entry: ContactDoubleClickedEventArgs.ContactDoubleClickedEventArgs()");
            
            // Stored as given with no null check, so Contact is null whenever the raiser passes
            // null.
            mContact = xiContact;

            Trace.Write(eTraceLevel.LOW, "Exit : ContactDoubleClickedEventArgs.ContactDoubleClickedEventArgs()");

        }

        /// <summary>
        /// The contact which has been double clicked
        /// </summary>
        public IContactRO Contact
        {
            get
            {
                return mContact;
            }
        }
    }
}
