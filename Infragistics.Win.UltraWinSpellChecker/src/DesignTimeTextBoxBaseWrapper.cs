/*
 * Adapts a TextBoxBase to the spell check target interface, passing through only its text,
 * selection, size and control. Every geometry query returns zero or an empty point, updating,
 * Replace and Undo do nothing, and CanUndo, IsUpdating and DrawsErrors report false.
 */
using System;
using Infragistics.Win.UltraWinSpellChecker;
namespace Infragistics.Win.UltraWinSpellChecker {
    internal class DesignTimeTextBoxBaseWrapper : ISpellCheckTarget {
        private System.Windows.Forms.TextBoxBase textBox;
        public DesignTimeTextBoxBaseWrapper(System.Windows.Forms.TextBoxBase textBox) {
            this.textBox = textBox;
        }
        void ISpellCheckTarget.BeginUpdate() {
        }
        bool ISpellCheckTarget.CanUndo {
            get {
                return false;
            }
        }
        System.Windows.Forms.Control ISpellCheckTarget.Control {
            get {
                return this.textBox;
            }
        }
        /// <summary>
        /// Add and remove discard the handler, so subscribers are never called.
        /// </summary>
        event EventHandler ISpellCheckTarget.ControlPaint {
            add {
            }
            remove {
            }
        }
        void ISpellCheckTarget.EndUpdate() {
        }
        void ISpellCheckTarget.EnsureCharacterInView(int characterPosition) {
        }
        /// <summary>
        /// Every geometry query returns zero, so each character maps to the origin and has no
        /// width.
        /// </summary>
        int ISpellCheckTarget.GetBaselineOffsetAtCharIndex(int characterPosition) {
            return 0;
        }
        int ISpellCheckTarget.GetCharIndexFromPoint(System.Drawing.Point location) {
            return 0;
        }
        int ISpellCheckTarget.GetCharWidth(int characterPosition) {
            return 0;
        }
        int ISpellCheckTarget.GetFirstVisibleCharIndex() {
            return 0;
        }
        System.Drawing.Point ISpellCheckTarget.GetPointFromCharIndex(int characterPosition) {
            return System.Drawing.Point.Empty;
        }
        bool ISpellCheckTarget.IsUpdating {
            get {
                return false;
            }
        }
        System.Drawing.Point ISpellCheckTarget.Offset {
            get {
                return System.Drawing.Point.Empty;
            }
        }
        /// <summary>
        /// Does nothing, so a Replace action chosen in the spell error event leaves the text
        /// unchanged.
        /// </summary>
        void ISpellCheckTarget.Replace(int startIndex, int length, string newText) {
        }
        event ScrolledEventHandler ISpellCheckTarget.Scrolled {
            add {
            }
            remove {
            }
        }
        string ISpellCheckTarget.SelectedText {
            get {
                return this.textBox.SelectedText;
            }
            set {
                this.textBox.SelectedText = value;
            }
        }
        int ISpellCheckTarget.SelectionLength {
            get {
                return this.textBox.SelectionLength;
            }
            set {
                this.textBox.SelectionLength = value;
            }
        }
        int ISpellCheckTarget.SelectionStart {
            get {
                return this.textBox.SelectionStart;
            }
            set {
                this.textBox.SelectionStart = value;
            }
        }
        System.Drawing.Size ISpellCheckTarget.Size {
            get {
                return this.textBox.Size;
            }
        }
        string ISpellCheckTarget.Text {
            get {
                return this.textBox.Text;
            }
        }
        /// <summary>
        /// Handlers are discarded, so an as-you-type manager attached to this target never sees
        /// text changes.
        /// </summary>
        event EventHandler ISpellCheckTarget.TextChanged {
            add {
            }
            remove {
            }
        }
        void ISpellCheckTarget.Undo() {
        }
        /// <summary>
        /// False means an as-you-type manager paints its overlay bitmap over the control.
        /// </summary>
        bool ISpellCheckTarget.DrawsErrors {
            get {
                return false;
            }
        }
    }
}
