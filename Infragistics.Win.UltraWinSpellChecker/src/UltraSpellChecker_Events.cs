/*
 * Exposes the checker's seven public events through the component's EventHandlerList, each keyed
 * by one of the static objects declared with the fields. Adding or removing a handler only changes
 * that list. The protected On* methods look up the same key and invoke the combined delegate, and
 * FireEvent can route an event ID to those methods.
 */
namespace Infragistics.Win.UltraWinSpellChecker
{
    using Infragistics.Shared;

    public partial class UltraSpellChecker
    {
        /// <summary>
        /// Raised by ShowSpellCheck and ShowSpellCheckDialog in place of opening a dialog when the
        /// target yields no errors.
        /// </summary>
        [LocalizedDescription("LD_UltraSpellChecker_E_NoErrorsFound")]
        public event NoErrorsFoundEventHandler NoErrorsFound
        {
            add
            {
                this.Events.AddHandler(EVENT_NOERRORSFOUND, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_NOERRORSFOUND, value);
            }
        }

        /// <summary>
        /// Raised after a modal dialog returns, and by the Closed handler of a modeless dialog.
        /// </summary>
        [LocalizedDescription("LD_UltraSpellChecker_E_SpellCheckDialogClosed")]
        public event SpellCheckDialogClosedEventHandler SpellCheckDialogClosed
        {
            add
            {
                this.Events.AddHandler(EVENT_SPELLCHECKDIALOGCLOSED, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_SPELLCHECKDIALOGCLOSED, value);
            }
        }

        /// <summary>
        /// Raised before a dialog is shown. A handler can cancel it, and the dialog that is shown
        /// is taken from the event args.
        /// </summary>
        [LocalizedDescription("LD_UltraSpellChecker_E_SpellCheckDialogOpening")]
        public event SpellCheckDialogOpeningEventHandler SpellCheckDialogOpening
        {
            add
            {
                this.Events.AddHandler(EVENT_SPELLCHECKDIALOGOPENING, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_SPELLCHECKDIALOGOPENING, value);
            }
        }

        [LocalizedDescription("LD_UltraSpellChecker_E_SpellChecked")]
        public event SpellCheckedEventHandler SpellChecked
        {
            add
            {
                this.Events.AddHandler(EVENT_SPELLCHECKED, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_SPELLCHECKED, value);
            }
        }

        /// <summary>
        /// Raised before each text check. Cancelling it makes CheckTextSubString return an empty
        /// collection without running the engine or raising SpellChecked.
        /// </summary>
        [LocalizedDescription("LD_UltraSpellChecker_E_SpellChecking")]
        public event SpellCheckingEventHandler SpellChecking
        {
            add
            {
                this.Events.AddHandler(EVENT_SPELLCHECKING, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_SPELLCHECKING, value);
            }
        }

        [LocalizedDescription("LD_UltraSpellChecker_E_SpellError")]
        public event SpellErrorEventHandler SpellError
        {
            add
            {
                this.Events.AddHandler(EVENT_SPELLERROR, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_SPELLERROR, value);
            }
        }

        /// <summary>
        /// Raised for corrections made in a dialog and for suggestions chosen from the context
        /// menu.
        /// </summary>
        [LocalizedDescription("LD_UltraSpellChecker_E_WordCorrected")]
        public event WordCorrectedEventHandler WordCorrected
        {
            add
            {
                this.Events.AddHandler(EVENT_WORDCORRECTED, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_WORDCORRECTED, value);
            }
        }
    }
}
