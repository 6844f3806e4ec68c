using System.Windows.Forms;

namespace ILOG.Views.Windows.Forms
{
    /// <summary>
    /// Contains information on the reason for a value change raised by
    /// <see cref="ILOG.Views.Windows.Forms.GenericValueEditor"/>.
    /// </summary>
    public class ValueChangedEventArgs : System.EventArgs {
        /// <summary>
        /// Creates a new instance of <see cref="ILOG.Views.Windows.Forms.ValueChangedEventArgs"/>.
        /// </summary>
        /// <param name="reason">
        /// A <see cref="ILOG.Views.Windows.Forms.ValueChangedReason"/> value specifying the reason
        /// for this event.
        /// </param>
        public ValueChangedEventArgs(ValueChangedReason reason) {
            _reason = reason;
        }

        /// <summary>
        /// Gets the reason for the event that created this argument.
        /// </summary>
        /// <returns>The reason for the change.</returns>
        public ValueChangedReason Reason {
            get {
                return _reason;
            }
        }

        /// <summary>
        /// Set once in the constructor and read-only afterwards, so a handler cannot change the
        /// reason seen by later handlers.
        /// </summary>
        private ValueChangedReason _reason;
    }
}
