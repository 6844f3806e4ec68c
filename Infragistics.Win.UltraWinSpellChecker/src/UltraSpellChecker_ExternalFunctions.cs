/*
 * Implements the SpellCheckerSettings extender property that the designer attaches to text
 * controls. Setting new settings first tears down any existing registration for the control. The
 * control is registered again only when the new settings are enabled, and the static
 * enabled-controls table is updated so that one checker at a time has the control enabled.
 * NotifyEnabledChanged runs this same path again when a settings object's Enabled flag changes.
 * The ShouldSerialize and Reset methods delegate to the stored settings and do nothing when there
 * are none.
 */
namespace Infragistics.Win.UltraWinSpellChecker
{
    using Infragistics.Shared;
    using Infragistics.Win;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Microsoft.Win32;

    public partial class UltraSpellChecker
    {
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public SpellCheckerSettings GetSpellCheckerSettings(Control control)
        {
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }
            if (!((IExtenderProvider)this).CanExtend(control))
            {
                throw new ArgumentException(SR.GetString("LE_ArgumentException_4"), "control");
            }
            if (control.IsDisposed)
            {
                throw new ArgumentException(SR.GetString("LE_ArgumentException_5"), "control");
            }
            // Default settings are created on the first request and stored through
            // SetSpellCheckerSettings, so an extendable, live control always gets a non-null
            // result.
            if (!this.spellCheckedControls.ContainsKey(control))
            {
                this.SetSpellCheckerSettings(control, new SpellCheckerSettings(this));
            }
            return (SpellCheckerSettings)this.spellCheckedControls[control];
        }

        public void SetSpellCheckerSettings(Control control, SpellCheckerSettings spellCheckerSettings)
        {
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }
            if (!((IExtenderProvider)this).CanExtend(control))
            {
                throw new ArgumentException(SR.GetString("LE_ArgumentException_4"), "control");
            }
            // A disposed control can still be cleared by passing null; control_Disposed relies on
            // this.
            if (control.IsDisposed && (spellCheckerSettings != null))
            {
                throw new ArgumentException(SR.GetString("LE_ArgumentException_5"), "control");
            }
            // The old registration is always removed, so setting the same settings object again
            // applies its Enabled state from scratch.
            if (this.spellCheckedControls.ContainsKey(control))
            {
                this.spellCheckedControls.Remove(control);
            }
            this.RemoveSpellCheckTargetImplementation(control);
            // The shared entry is removed only when this checker owns it; an entry owned by
            // another checker is handled in the conflict step below.
            if (enabledControls.ContainsKey(control) && (enabledControls[control] == (object)this))
            {
                enabledControls.Remove(control);
            }
            if (spellCheckerSettings != null)
            {
                // The settings are rebound to this checker, even when they were created for
                // another one.
                spellCheckerSettings.spellChecker = this;
                this.spellCheckedControls.Add(control, spellCheckerSettings);
                if (spellCheckerSettings.Enabled)
                {
                    // Enabling takes the control over from any other checker by turning off that
                    // checker's settings for the control.
                    if (enabledControls.ContainsKey(control))
                    {
                        UltraSpellChecker otherSpellChecker = (UltraSpellChecker)enabledControls[control];
                        otherSpellChecker.GetSpellCheckerSettings(control).Enabled = false;
                        enabledControls.Remove(control);
                    }
                    this.ResolveSpellCheckTargetImplementation(control);
                    enabledControls.Add(control, this);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeSpellCheckerSettings(Control control)
        {
            if (control == null)
            {
                return false;
            }
            if (!this.spellCheckedControls.ContainsKey(control))
            {
                return false;
            }
            SpellCheckerSettings settings = (SpellCheckerSettings)this.spellCheckedControls[control];
            if (settings == null)
            {
                return false;
            }
            return settings.ShouldSerialize();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetSpellCheckerSettings(Control control)
        {
            if (control == null)
            {
                return;
            }
            if (!this.spellCheckedControls.ContainsKey(control))
            {
                return;
            }
            SpellCheckerSettings settings = (SpellCheckerSettings)this.spellCheckedControls[control];
            if (settings == null)
            {
                return;
            }
            settings.Reset();
        }

        internal void NotifyEnabledChanged(SpellCheckerSettings settings)
        {
            // Iterates over a copy because SetSpellCheckerSettings removes entries from
            // spellCheckedControls and adds them back. One settings object may be shared by
            // several controls, so every control that uses it is registered again.
            foreach (DictionaryEntry entry in new ArrayList(this.spellCheckedControls))
            {
                if ((SpellCheckerSettings)entry.Value == settings)
                {
                    this.SetSpellCheckerSettings((Control)entry.Key, settings);
                }
            }
        }
    }
}
