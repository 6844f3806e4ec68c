#region Using Directives

using System;
using System.Windows.Forms;

using static TalraBex.Constants;
using TalraBex.Utils.Trace;

#endregion

namespace TalraBex.ControlLib.Misc
{
    /// <summary>
    /// Control that allows user to set the text, display 
    /// status & colour of a Legend.
    /// </summary>
    public partial class LegendEditor : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public LegendEditor()
        {
            Trace.Write(eTraceLevel.ENTRY, "Entry: LegendEditor.LegendEditor()");

            this.InitializeComponent();

            // Wired after InitializeComponent so the designer's initial empty Text assignment
            // raises no OnLegendTextChanged to the owner.
            this.tbxLegendText.TextChanged +=
                new EventHandler(tbxLegendText_TextChanged);

            // CheckStateChanged also fires when ShowLegend is set in code, so the owner hears
            // about programmatic changes as well as clicks.
            this.chkShown.CheckStateChanged +=
                new EventHandler(chkShown_CheckStateChanged);

            Trace.Write(eTraceLevel.ENTRY, "Exit: LegendEditor.LegendEditor()");
        }

        #region Additional Control Events
        /// <summary>
        /// Raised when the value changes in the control.
        /// We need to raise an event to notify the parent/owning
        /// control that the value changed.
        /// </summary>
        private void tbxLegendText_TextChanged(object sender, EventArgs e)
        {
            Trace.Write(eTraceLevel.ENTRY,
                "Entry: LegendEditor.tbxLegendText_TextChanged()");

            // Raise the event to notify any subscribers that the value has changed 
            if (OnLegendTextChanged != null)
            {
                // The sender is this editor, not the inner TextBox, so a handler can read
                // LegendText from it directly. The event carries no old or new value.
                OnLegendTextChanged(this, new EventArgs());
            }

            Trace.Write(eTraceLevel.ENTRY,
                "Exit: LegendEditor.tbxLegendText_TextChanged()");
        }

        /// <summary>
        /// Raised when the state of the checkbox changes in the control.
        /// We need to raise an event to notify the parent/owning
        /// control that
        /// the value changed.
        /// </summary>
        private void chkShown_CheckStateChanged(object sender, EventArgs e)
        {
            Trace.Write(eTraceLevel.ENTRY,
                "Entry: LegendEditor.chkShown_CheckStateChanged()");

            // Raise the event to notify any subscribers that the value has changed 
            if (OnShownStatusChanged != null)
            {
                // Handlers must read ShowLegend from the sender; nothing else is passed. The null
                // check means an editor with no subscribers changes silently.
                OnShownStatusChanged(this, new EventArgs());
            }

            Trace.Write(eTraceLevel.ENTRY,
                "Exit: LegendEditor.chkShown_CheckStateChanged()");
        }

        #endregion

    }
}
