/*
 * Implements the checker's runtime behaviour: checking strings, registering text controls and
 * embedded editors as targets, hooking focus events, and showing modal or modeless dialogs. Each
 * entry point first maps its argument through GetUnderlyingSpellCheckTarget, and the result keys
 * the targets and asYouTypeManagers tables. ResolveSpellCheckTargetImplementation fills both
 * tables together and RemoveSpellCheckTargetImplementation empties them together. Text checks go
 * through CheckTextSubString, which raises SpellChecking, runs the lazily created engine, drops
 * ignored words and raises SpellChecked. Mode changes flow through ApplyModeForTarget, which
 * switches each as-you-type manager and hooks Validating or Leave; those handlers lead back to the
 * dialog methods.
 */
namespace Infragistics.Win.UltraWinSpellChecker
{
    using Infragistics.Shared;
    using Infragistics.Win;
    using Infragistics.Win.AppStyling;
    using Infragistics.Win.UltraWinSpellChecker.Design;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Security;
    using System.Windows.Forms;

    public partial class UltraSpellChecker
    {
        // Methods
        public bool AddWordToUserDictionary(string word)
        {
            EnsureTextIsSingleWord(word, "word");
            // A user dictionary must be set before words can be added; without one an
            // InvalidOperationException is thrown.
            if (this.userDictionary == null)
            {
                throw new InvalidOperationException(SR.GetString("LE_InvalidOperationException_1"));
            }
            // After a successful add, underlines for the word are cleared in every manager rather
            // than rechecking all text. When the engine returns false, the underlines are left as
            // they are.
            if (this.SpellChecker.AddWord(word))
            {
                this.RemoveAllUnderlinedErrorsForWord(word);
                return true;
            }
            return false;
        }

        public ErrorCollection CheckText(string text)
        {
            // Checks the whole string with no target. The text must not be null, because its
            // Length is read before anything else.
            return this.CheckTextSubString(text, 0, text.Length, null);
        }

        public WordCheckResult CheckWord(string word)
        {
            // Validation lets through only letters, digits, hyphens and apostrophes, so the check
            // sees one word; only the first error, if there is one, is reported.
            EnsureTextIsSingleWord(word, "word");
            ErrorCollection errors = this.CheckText(word);
            if (errors.Count == 0)
            {
                return new WordCheckResult(true, null);
            }
            return new WordCheckResult(false, errors[0]);
        }

        private void control_Disposed(object sender, EventArgs e)
        {
            // Finds the target whose wrapped control was disposed. A Control key goes through
            // SetSpellCheckerSettings(null), which also drops its settings and its shared enabled
            // entry. Any other key, such as an editor, only loses its target.
            foreach (DictionaryEntry entry in this.targets)
            {
                if (((ISpellCheckTarget) entry.Value).Control == sender)
                {
                    Control key = entry.Key as Control;
                    if (key != null)
                    {
                        this.SetSpellCheckerSettings(key, null);
                    }
                    else
                    {
                        this.RemoveSpellCheckTargetImplementation(entry.Key);
                    }
                    // Stopping here is required: both branches remove from targets, and
                    // enumerating a Hashtable after it has changed throws.
                    break;
                }
            }
        }

        protected internal virtual SpellCheckDialogBase CreateSpellCheckDialog(object spellCheckTarget)
        {
            // Builds the default dialog and copies the component role's app-styling switch and
            // style set name so the dialog matches the checker's styling. Derived classes can
            // override this to supply another dialog.
            SpellCheckForm form = new SpellCheckForm(this, spellCheckTarget);
            form.UseAppStyling = this.ComponentRole.Enabled;
            form.StyleSetName = this.ComponentRole.StyleSetName;
            return form;
        }

        internal ICheckerEngine CreateSpellCheckerEngine()
        {
            return new SpellChecker();
        }

        protected internal AsYouTypeManager CreateAsYouTypeManager(object spellCheckTarget)
        {
            return new AsYouTypeManager(this, spellCheckTarget, true);
        }

        protected virtual ISpellCheckTarget CreateSpellCheckTargetImplementation(object spellCheckTarget)
        {
            // Tries the argument in this order: an object that already implements
            // ISpellCheckTarget, the inner box of an IProvideTextBox, a plain TextBoxBase, and an
            // embeddable editor. The editor must support spell checking and be in edit mode before
            // its own target is resolved recursively.
            ISpellCheckTarget target = spellCheckTarget as ISpellCheckTarget;
            if (target != null)
            {
                return target;
            }
            IProvideTextBox box = spellCheckTarget as IProvideTextBox;
            if (box != null)
            {
                return this.CreateTextBoxSpellCheckTarget(box.TextBox);
            }
            TextBoxBase textBox = spellCheckTarget as TextBoxBase;
            if (textBox != null)
            {
                return this.CreateTextBoxSpellCheckTarget(textBox);
            }
            EmbeddableEditorBase editor = spellCheckTarget as EmbeddableEditorBase;
            if (editor != null)
            {
                if (!editor.SupportsSpellChecking)
                {
                    throw new InvalidOperationException(SR.GetString("LE_InvalidOperationException_4"));
                }
                if (!editor.IsInEditMode)
                {
                    throw new InvalidOperationException(SR.GetString("LE_InvalidOperationException_5"));
                }
                return this.CreateSpellCheckTargetImplementation(editor.GetSpellCheckTarget());
            }
            // As a last step the object is normalized and the method recurses on the result.
            // Recursion ends once normalization returns the same object, and that case throws
            // ArgumentException.
            object underlyingSpellCheckTarget = this.GetUnderlyingSpellCheckTarget(spellCheckTarget);
            if (!object.ReferenceEquals(spellCheckTarget, underlyingSpellCheckTarget))
            {
                return this.CreateSpellCheckTargetImplementation(underlyingSpellCheckTarget);
            }
            throw new ArgumentException(SR.GetString("LE_ArgumentException_3"), "spellCheckTarget");
        }

        private ISpellCheckTarget CreateTextBoxSpellCheckTarget(TextBoxBase textBox)
        {
            // In design mode the full wrappers are never attempted; the safe wrappers are used
            // directly.
            if (this.IsInDesignMode)
            {
                return CreateSafeTextBoxSpellCheckTargetHelper(textBox);
            }
            try
            {
                return CreateTextBoxSpellCheckTargetHelper(textBox);
            }
            catch (SecurityException)
            {
                // catch the securityexception and attempt to set spellcheck targets
                // in partial trust mode
                return CreateSafeTextBoxSpellCheckTargetHelper(textBox);
            }
        }

        /// <summary>
        /// Only RichTextBox and TextBox are supported; any other TextBoxBase type throws
        /// InvalidOperationException.
        /// </summary>
        private static ISpellCheckTarget CreateSafeTextBoxSpellCheckTargetHelper(TextBoxBase textBox)
        {
            RichTextBox tb = textBox as RichTextBox;
            if (tb != null)
            {
                return new SafeRichTextBoxWrapper(tb);
            }
            TextBox btb = textBox as TextBox;
            if (btb != null)
            {
                return new SafeTextBoxWrapper(btb);
            }
            throw new InvalidOperationException(SR.GetString("LE_InvalidOperationException_3"));
        }

        /// <summary>
        /// Supports the same two control types as the safe helper, but binds a wrapper that is
        /// created empty and assigned afterwards.
        /// </summary>
        private static ISpellCheckTarget CreateTextBoxSpellCheckTargetHelper(TextBoxBase textBox)
        {
            RichTextBox richTextBox = textBox as RichTextBox;
            if (richTextBox != null)
            {
                RichTextBoxWrapper wrapper = new RichTextBoxWrapper();
                wrapper.AssignRichTextBox(richTextBox);
                return wrapper;
            }
            TextBox box = textBox as TextBox;
            if (box != null)
            {
                TextBoxWrapper wrapper2 = new TextBoxWrapper();
                wrapper2.AssignTextBox(box);
                return wrapper2;
            }
            throw new InvalidOperationException(SR.GetString("LE_InvalidOperationException_3"));
        }

        internal IDesignerHost DesignerHost
        {
            get
            {
                return (this.GetService(typeof(IDesignerHost)) as IDesignerHost);
            }
        }

        internal Infragistics.Win.UltraWinSpellChecker.FrameWorkSpecific.AdvancedTextBoundary TextBoundary
        {
            get
            {
                return this.SpellChecker.TextBoundary;
            }
        }

        private ICheckerEngine SpellChecker
        {
            get
            {
                // The field is assigned before ApplySpellOptions runs, because that method reads
                // this property again. With the order reversed, each read would create another
                // engine and recurse.
                if (this.spellChecker == null)
                {
                    this.spellChecker = this.CreateSpellCheckerEngine();
                    this.ApplySpellOptions();
                }
                return this.spellChecker;
            }
        }

        private void ApplyCurrentMode()
        {
            // Applies the current mode again to every registered target. Each key is already
            // registered, so ApplyModeForTarget only finds the existing entry and does not add to
            // the table being enumerated.
            foreach (object key in this.targets.Keys)
            {
                this.ApplyCurrentModeForTarget(key);
            }
        }

        private void ApplyCurrentModeForTarget(object spellCheckTarget)
        {
            this.ApplyModeForTarget(spellCheckTarget, this.mode);
        }

        private void ApplyModeForTarget(object spellCheckTarget, SpellCheckingMode spellCheckingMode)
        {
            // The manager is switched on exactly when the AsYouType bit is set. The manager must
            // already be in the table; ResolveSpellCheckTargetImplementation ensures this by
            // adding it together with the target.
            object underlyingSpellCheckTarget = this.GetUnderlyingSpellCheckTarget(spellCheckTarget);
            ((AsYouTypeManager) this.asYouTypeManagers[underlyingSpellCheckTarget]).Enabled = (spellCheckingMode & Infragistics.Win.UltraWinSpellChecker.SpellCheckingMode.AsYouType) != Infragistics.Win.UltraWinSpellChecker.SpellCheckingMode.None;
            EmbeddableEditorBase editor = underlyingSpellCheckTarget as EmbeddableEditorBase;
            // Validating hooks are managed only for plain controls and for editors whose element
            // is always in edit mode. Other editors are checked on leaving edit mode, through
            // OnExitEditMode.
            if ((editor == null) || ((editor.ElementBeingEdited != null) && editor.ElementBeingEdited.IsEditorAlwaysInEditMode))
            {
                // Called from Resolve or Remove, the target is already in the table, so this only
                // looks it up.
                ISpellCheckTarget target = this.ResolveSpellCheckTargetImplementation(spellCheckTarget);
                if ((spellCheckingMode & Infragistics.Win.UltraWinSpellChecker.SpellCheckingMode.DialogOnValidating) == Infragistics.Win.UltraWinSpellChecker.SpellCheckingMode.None)
                {
                    this.UnhookValidatingEvent(target.Control);
                }
                else
                {
                    this.HookValidatingEvent(target.Control);
                }
            }
        }

        private void ApplySpellOptions()
        {
            // Copies every SpellOptions value onto the engine. This runs when the engine is
            // created and again whenever SpellOptions raises a property change, so the engine
            // follows later edits to the options.
            this.SpellChecker.SetAllowCapitalizedWords(this.SpellOptions.AllowCapitalizedWords);
            this.SpellChecker.AllowCaseInsensitiveSuggestions = this.SpellOptions.AllowCaseInsensitiveSuggestions;
            this.SpellChecker.AllowMixedCase = this.SpellOptions.AllowMixedCase;
            this.SpellChecker.AllowWordsWithDigits = this.SpellOptions.AllowWordsWithDigits;
            this.SpellChecker.AllowXML = this.SpellOptions.AllowXml;
            this.SpellChecker.CheckCompoundWords = this.SpellOptions.CheckCompoundWords;
            this.SpellChecker.CheckHyphenatedText = this.SpellOptions.CheckHyphenatedText;
            this.SpellChecker.SetConsiderationRange(this.SpellOptions.ConsiderationRange);
            this.SpellChecker.SetIncludeUserDictionaryInSuggestions(this.SpellOptions.IncludeUserDictionaryInSuggestions);
            this.SpellChecker.LanguageParser = this.SpellOptions.LanguageParser;
            this.SpellChecker.SetSeparateHyphenWords(this.SpellOptions.SeparateHyphenWords);
            this.SpellChecker.SplitWordThreshold = this.SpellOptions.SplitWordThreshold;
            this.SpellChecker.SetSuggestionsMethod(this.SpellOptions.SuggestionMethod);
            this.SpellChecker.SuggestSplitWords = this.SpellOptions.SuggestSplitWords;
        }

        private void HookValidatingEvent(Control control)
        {
            // Each handler is removed before it is added, so hooking an already hooked control
            // leaves one subscription instead of two.
            control.CausesValidationChanged -= new EventHandler(this.spellCheckTarget_CausesValidationChanged);
            control.CausesValidationChanged += new EventHandler(this.spellCheckTarget_CausesValidationChanged);
            // Leave stands in for Validating when CausesValidation is false;
            // spellCheckTarget_CausesValidationChanged swaps the two when the flag changes.
            if (control.CausesValidation)
            {
                control.Validating -= new CancelEventHandler(this.spellCheckTarget_Validating);
                control.Validating += new CancelEventHandler(this.spellCheckTarget_Validating);
            }
            else
            {
                control.Leave -= new EventHandler(this.spellCheckTarget_Leave);
                control.Leave += new EventHandler(this.spellCheckTarget_Leave);
            }
        }

        private void UnhookValidatingEvent(Control control)
        {
            control.CausesValidationChanged -= new EventHandler(this.spellCheckTarget_CausesValidationChanged);
            // The handler to remove is chosen from the current CausesValidation. This matches the
            // hooked handler because the CausesValidationChanged handler hooks again after every
            // change.
            if (control.CausesValidation)
            {
                control.Validating -= new CancelEventHandler(this.spellCheckTarget_Validating);
            }
            else
            {
                control.Leave -= new EventHandler(this.spellCheckTarget_Leave);
            }
        }

        internal bool IsInDesignMode
        {
            get
            {
                return this.DesignMode;
            }
        }

        bool IExtenderProvider.CanExtend(object extendee)
        {
            // The designer offers SpellCheckerSettings only for these three kinds of object;
            // GetSpellCheckerSettings and SetSpellCheckerSettings throw ArgumentException for
            // anything else.
            return ((extendee is TextBoxBase) || ((extendee is IProvideTextBox) || (extendee is ISpellCheckTarget)));
        }

        Infragistics.Shared.UltraLicense IUltraLicensedComponent.License
        {
            get
            {
                return this.license;
            }
        }

        void IUltraSpellChecker.DrawErrors(object spellCheckTarget, ref UIElementDrawParams drawParams)
        {
            object underlyingSpellCheckTarget = this.GetUnderlyingSpellCheckTarget(spellCheckTarget);
            // A target with no registered manager draws no underlines.
            if (this.asYouTypeManagers.ContainsKey(underlyingSpellCheckTarget))
            {
                AsYouTypeManager manager = (AsYouTypeManager) this.asYouTypeManagers[underlyingSpellCheckTarget];
                manager.DrawErrors(ref drawParams);
            }
        }

        MenuItemDefinition[] IUltraSpellChecker.GetContextMenuItemsAt(object spellCheckTarget, Point location)
        {
            // Interface callers get at most five top-level entries: four suggestions plus a
            // submenu when there are more than five.
            return this.GetContextMenuItemsAt(spellCheckTarget, location, 5, true);
        }

        void IUltraSpellChecker.OnEnterEditMode(EmbeddableEditorBase editor)
        {
            this.OnEnterEditMode(editor);
        }

        void IUltraSpellChecker.OnExitEditMode(EmbeddableEditorBase editor, bool forceExit, bool applyChanges)
        {
            this.OnExitEditMode(editor, forceExit, applyChanges);
        }

        public bool IgnoreAll(string word)
        {
            EnsureTextIsSingleWord(word, "word");
            // Underlines are cleared only when the collection's Add reports true; otherwise the
            // result is false and nothing else changes.
            if (this.IgnoredWords.Add(word))
            {
                this.RemoveAllUnderlinedErrorsForWord(word);
                return true;
            }
            return false;
        }

        public void IgnoreError(object spellCheckTarget, Error error)
        {
            object underlyingSpellCheckTarget = this.GetUnderlyingSpellCheckTarget(spellCheckTarget);
            // Affects only that one error in that target's manager; a target without a manager is
            // ignored.
            if (this.asYouTypeManagers.ContainsKey(underlyingSpellCheckTarget))
            {
                AsYouTypeManager manager = (AsYouTypeManager) this.asYouTypeManagers[underlyingSpellCheckTarget];
                manager.IgnoreError(error);
            }
        }

        internal ErrorCollection CheckNewText(string newText, TextChangeInfo changeInfo, object spellCheckTarget)
        {
            // The change range includes both ends: StartChangeIndex 6 and EndChangeIndex 9 give a
            // length of 9 - 6 + 1 = 4 characters.
            return this.CheckTextSubString(newText, changeInfo.StartChangeIndex, (changeInfo.EndChangeIndex - changeInfo.StartChangeIndex) + 1, spellCheckTarget);
        }

        private ErrorCollection CheckTextSubString(string text, int startIndex, int length, object spellCheckTarget)
        {
            // Handlers see the full text, the requested range and the target, and may cancel.
            SpellCheckingEventArgs e = new SpellCheckingEventArgs(text, startIndex, length, spellCheckTarget);
            this.OnSpellChecking(e);
            if (e.Cancel)
            {
                return new ErrorCollection();
            }
            string textToCheck = text;
            // A substring is cut only for a partial range. When start plus length reaches or
            // passes the end, the rest of the string is taken, so an overlong range is clipped:
            // for "hello wrld" with start 6 and length 10, 16 >= 10 selects "wrld".
            if ((startIndex != 0) || (length != text.Length))
            {
                if ((startIndex + length) >= text.Length)
                {
                    textToCheck = text.Substring(startIndex);
                }
                else
                {
                    textToCheck = text.Substring(startIndex, length);
                }
            }
            // Check loads the text into the engine; the loop below then reads the bad words one at
            // a time until NextBadWord returns null.
            lock (this.SpellChecker)
            {
                this.SpellChecker.Check(textToCheck);
            }
            ErrorCollection errors = new ErrorCollection();
            while (true)
            {
                BadWord word = this.SpellChecker.NextBadWord();
                if (word == null)
                {
                    break;
                }
                if (!this.IgnoredWords.Contains(word.Word))
                {
                    // Engine positions are relative to the substring, so startIndex is added back:
                    // a bad word at 0 in "wrld" cut from index 6 is reported at 6. FindSuggestions
                    // takes no word, so it is called right after NextBadWord returns the word the
                    // suggestions belong to.
                    errors.Add(new Error(word.Word, word.StartPosition + startIndex, new SuggestionCollection(this.SpellChecker.FindSuggestions()), ErrorType.Spelling));
                }
            }
            // SpellChecked receives the original text and range, not the substring that was cut.
            this.OnSpellChecked(new SpellCheckedEventArgs(text, startIndex, length, errors, spellCheckTarget));
            return errors;
        }

        protected virtual void OnBeginInit()
        {
            this.initializing = true;
        }

        protected virtual void OnEndInit()
        {
            this.initializing = false;
        }

        protected virtual void OnEnterEditMode(EmbeddableEditorBase editor)
        {
            if (editor == null)
            {
                throw new ArgumentNullException("editor");
            }
            // The AfterExitEditMode subscription lets editor_AfterExitEditMode unregister the
            // target once editing ends. Until then the target is registered with the current mode
            // applied.
            editor.AfterExitEditMode += new EventHandler(this.editor_AfterExitEditMode);
            this.ResolveSpellCheckTargetImplementation(editor);
        }

        protected void OnExitEditMode(EmbeddableEditorBase editor, bool forceExit, bool applyChanges)
        {
            if (editor == null)
            {
                throw new ArgumentNullException("editor");
            }
            // A dialog is shown only for a normal exit that keeps the edit, and only when
            // DialogOnValidating is set. It is always the modal dialog here, whatever
            // ShowDialogsModal holds.
            if (!forceExit && (applyChanges && ((this.mode & Infragistics.Win.UltraWinSpellChecker.SpellCheckingMode.DialogOnValidating) != Infragistics.Win.UltraWinSpellChecker.SpellCheckingMode.None)))
            {
                this.ShowSpellCheckDialog(editor);
            }
        }

        protected virtual void OnNoErrorsFound(NoErrorsFoundEventArgs e)
        {
            // Each On* method reads the delegate stored under its event key and invokes it only
            // when at least one handler is attached; derived classes can override these to act
            // before or instead of raising.
            NoErrorsFoundEventHandler handler = (NoErrorsFoundEventHandler)this.Events[EVENT_NOERRORSFOUND];
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnSpellCheckDialogClosed(SpellCheckDialogClosedEventArgs e)
        {
            SpellCheckDialogClosedEventHandler handler = (SpellCheckDialogClosedEventHandler)this.Events[EVENT_SPELLCHECKDIALOGCLOSED];
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnSpellCheckDialogOpening(SpellCheckDialogOpeningEventArgs e)
        {
            SpellCheckDialogOpeningEventHandler handler = (SpellCheckDialogOpeningEventHandler)this.Events[EVENT_SPELLCHECKDIALOGOPENING];
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnSpellChecked(SpellCheckedEventArgs e)
        {
            SpellCheckedEventHandler handler = (SpellCheckedEventHandler)this.Events[EVENT_SPELLCHECKED];
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnSpellChecking(SpellCheckingEventArgs e)
        {
            SpellCheckingEventHandler handler = (SpellCheckingEventHandler)this.Events[EVENT_SPELLCHECKING];
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnSpellError(SpellErrorEventArgs e)
        {
            SpellErrorEventHandler handler = (SpellErrorEventHandler)this.Events[EVENT_SPELLERROR];
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnWordCorrected(WordCorrectedEventArgs e)
        {
            WordCorrectedEventHandler handler = (WordCorrectedEventHandler)this.Events[EVENT_WORDCORRECTED];
            if (handler != null)
            {
                handler(this, e);
            }
        }

        internal void DirtyStylableElements()
        {
            // Pushes the current styling onto every open modeless dialog and repaints it. Then
            // every as-you-type manager is refreshed so underlines use the newly resolved color
            // and style.
            foreach (SpellCheckDialogBase dialog in this.modelessDialogs.Values)
            {
                dialog.Invalidate();
                dialog.UseAppStyling = this.ComponentRole.Enabled;
                dialog.StyleSetName = this.ComponentRole.StyleSetName;
            }
            foreach (AsYouTypeManager manager in this.asYouTypeManagers.Values)
            {
                manager.Refresh();
            }
        }

        internal void FireEvent(SpellCheckerEventIds id, EventArgs e)
        {
            // The event manager can suppress an event. Otherwise an in-progress count is raised
            // around the call and lowered in finally, so the count stays balanced even when a
            // handler throws. An unknown ID raises nothing.
            if (!this.EventManager.CanFireEvent(id))
            {
                return;
            }
            this.EventManager.IncrementInProgress(id);
            try
            {
                switch (id)
                {
                    case SpellCheckerEventIds.NoErrorsFound:
                        this.OnNoErrorsFound((NoErrorsFoundEventArgs)e);
                        break;
                    case SpellCheckerEventIds.SpellCheckDialogClosed:
                        this.OnSpellCheckDialogClosed((SpellCheckDialogClosedEventArgs)e);
                        break;
                    case SpellCheckerEventIds.SpellCheckDialogOpening:
                        this.OnSpellCheckDialogOpening((SpellCheckDialogOpeningEventArgs)e);
                        break;
                    case SpellCheckerEventIds.SpellChecked:
                        this.OnSpellChecked((SpellCheckedEventArgs)e);
                        break;
                    case SpellCheckerEventIds.SpellChecking:
                        this.OnSpellChecking((SpellCheckingEventArgs)e);
                        break;
                    case SpellCheckerEventIds.SpellError:
                        this.OnSpellError((SpellErrorEventArgs)e);
                        break;
                    case SpellCheckerEventIds.WordCorrected:
                        this.OnWordCorrected((WordCorrectedEventArgs)e);
                        break;
                }
            }
            finally
            {
                this.EventManager.DecrementInProgress(id);
            }
        }


        private void RecheckAllControls()
        {
            // Only as-you-type managers keep results that can go stale, so nothing is done unless
            // AsYouType mode is on.
            if ((this.mode & Infragistics.Win.UltraWinSpellChecker.SpellCheckingMode.AsYouType) != Infragistics.Win.UltraWinSpellChecker.SpellCheckingMode.None)
            {
                foreach (AsYouTypeManager manager in this.asYouTypeManagers.Values)
                {
                    manager.RecheckAllText();
                }
            }
        }

        private void RemoveAllUnderlinedErrorsForWord(string word)
        {
            // Words are matched by exact, case-sensitive string equality on the checked word;
            // nothing happens outside AsYouType mode.
            if ((this.mode & Infragistics.Win.UltraWinSpellChecker.SpellCheckingMode.AsYouType) != Infragistics.Win.UltraWinSpellChecker.SpellCheckingMode.None)
            {
                foreach (AsYouTypeManager manager in this.asYouTypeManagers.Values)
                {
                    manager.BeginUpdate();
                    // The list is copied because matching errors are removed while iterating.
                    // BeginUpdate and EndUpdate bracket the removals for each manager.
                    foreach (UnderlinedError error in new ArrayList(manager.UnderlinedErrors))
                    {
                        if (error.Error.CheckedWord == word)
                        {
                            manager.UnderlinedErrors.Remove(error);
                        }
                    }
                    manager.EndUpdate();
                }
            }
        }

        private void RemoveSpellCheckTargetImplementation(object spellCheckTarget)
        {
            // Targets that are not registered are ignored.
            object underlyingSpellCheckTarget = this.GetUnderlyingSpellCheckTarget(spellCheckTarget);
            if (this.targets.ContainsKey(underlyingSpellCheckTarget))
            {
                ISpellCheckTarget target = (ISpellCheckTarget) this.targets[underlyingSpellCheckTarget];
                // The Disposed handler is detached first, so control_Disposed no longer reacts for
                // a target that is no longer tracked.
                target.Control.Disposed -= new EventHandler(this.control_Disposed);
                // Mode None is applied while the entry is still in targets, because
                // ApplyModeForTarget resolves the target through that table and would otherwise
                // create a new registration. This also unhooks the focus events and turns the
                // manager off.
                this.ApplyModeForTarget(spellCheckTarget, Infragistics.Win.UltraWinSpellChecker.SpellCheckingMode.None);
                this.targets.Remove(underlyingSpellCheckTarget);
                if (this.asYouTypeManagers.ContainsKey(underlyingSpellCheckTarget))
                {
                    AsYouTypeManager manager = (AsYouTypeManager) this.asYouTypeManagers[underlyingSpellCheckTarget];
                    // Only managers marked as created internally are disposed; any other manager
                    // is just dropped from the table.
                    if (manager.CreatedInternally)
                    {
                        manager.Dispose();
                    }
                    this.asYouTypeManagers.Remove(underlyingSpellCheckTarget);
                }
            }
        }

        public Error GetErrorAtPoint(object spellCheckTarget, Point location)
        {
            // Returns null outside AsYouType mode, for a target with no manager (the Hashtable
            // indexer yields null for a missing key), and when no underlined error lies at the
            // point.
            if ((this.mode & Infragistics.Win.UltraWinSpellChecker.SpellCheckingMode.AsYouType) == Infragistics.Win.UltraWinSpellChecker.SpellCheckingMode.None)
            {
                return null;
            }
            object underlyingSpellCheckTarget = this.GetUnderlyingSpellCheckTarget(spellCheckTarget);
            AsYouTypeManager manager = (AsYouTypeManager) this.asYouTypeManagers[underlyingSpellCheckTarget];
            if (manager == null)
            {
                return null;
            }
            UnderlinedError error = manager.GetErrorAtPoint(location);
            if (error == null)
            {
                return null;
            }
            return error.Error;
        }

        internal ErrorCollection GetErrors(object spellCheckTarget)
        {
            object underlyingSpellCheckTarget = this.GetUnderlyingSpellCheckTarget(spellCheckTarget);
            // Returns null for a target that is not registered; the dialog methods register the
            // target before calling this.
            if (!this.targets.ContainsKey(underlyingSpellCheckTarget))
            {
                return null;
            }
            ISpellCheckTarget target = (ISpellCheckTarget) this.targets[underlyingSpellCheckTarget];
            // Without a manager, or with a disabled one, the target's whole current text is
            // checked from scratch.
            if (!this.asYouTypeManagers.ContainsKey(underlyingSpellCheckTarget))
            {
                return this.CheckText(target.Text);
            }
            AsYouTypeManager manager = (AsYouTypeManager) this.asYouTypeManagers[underlyingSpellCheckTarget];
            if (!manager.Enabled)
            {
                return this.CheckText(target.Text);
            }
            // The manager first checks any pending edits. Its underlined errors are then copied
            // into new Error objects, one per underline.
            manager.SpellCheckNewText(true);
            ErrorCollection errors2 = new ErrorCollection();
            foreach (UnderlinedError error in manager.UnderlinedErrors)
            {
                errors2.Add(new Error(error.Error));
            }
            return errors2;
        }

        private object GetUnderlyingSpellCheckTarget(object spellCheckTarget)
        {
            // Maps related objects to one key. An embeddable text box maps to its owning element's
            // editor when there is one, and editor controls map to their editor. Any other object
            // is its own key.
            EmbeddableTextBox textBox = spellCheckTarget as EmbeddableTextBox;
            if (textBox != null)
            {
                EmbeddableUIElementBase owningElement = ((IEmbeddedControl) textBox).OwningElement as EmbeddableUIElementBase;
                if (owningElement != null)
                {
                    EmbeddableEditorBase editor = owningElement.Editor;
                    if (editor != null)
                    {
                        return editor;
                    }
                }
                return textBox;
            }
            Infragistics.Win.UltraWinEditors.TextEditorControlBase base2 = spellCheckTarget as Infragistics.Win.UltraWinEditors.TextEditorControlBase;
            if (base2 != null)
            {
                // Focusing the control enters edit mode before its editor is returned; as a side
                // effect this moves keyboard focus.
                if (!base2.IsInEditMode)
                {
                    base2.Focus();
                }
                return base2.Editor;
            }
            Infragistics.Win.FormattedLinkLabel.UltraFormattedTextEditor editor2 = spellCheckTarget as Infragistics.Win.FormattedLinkLabel.UltraFormattedTextEditor;
            if (editor2 != null)
            {
                if (!editor2.IsInEditMode)
                {
                    editor2.Focus();
                }
                return editor2.EditInfo.Editor;
            }
            return spellCheckTarget;
        }

        protected virtual void OnSubObjectPropChanged(PropChangeInfo propChangeInfo)
        {
            // A change from SpellOptions is copied to the engine and all as-you-type text is
            // rechecked. Every sub-object change is then passed on as a property change of this
            // component.
            if (propChangeInfo.Source == this.SpellOptions)
            {
                this.ApplySpellOptions();
                this.RecheckAllControls();
            }
            base.NotifyPropChange(propChangeInfo.PropId, propChangeInfo);
        }

        internal void RecheckText(object spellCheckTarget, int startIndex, int endIndex)
        {
            object underlyingSpellCheckTarget = this.GetUnderlyingSpellCheckTarget(spellCheckTarget);
            if (this.asYouTypeManagers.ContainsKey(underlyingSpellCheckTarget))
            {
                AsYouTypeManager manager = (AsYouTypeManager) this.asYouTypeManagers[underlyingSpellCheckTarget];
                manager.RecheckText(startIndex, endIndex);
            }
        }

        public bool RemoveWordFromUserDictionary(string word)
        {
            EnsureTextIsSingleWord(word, "word");
            if (this.userDictionary == null)
            {
                throw new InvalidOperationException(SR.GetString("LE_InvalidOperationException_1"));
            }
            // A removed word may now be wrong anywhere, so all as-you-type text is rechecked
            // instead of only clearing underlines.
            if (this.SpellChecker.RemoveWord(word))
            {
                this.RecheckAllControls();
                return true;
            }
            return false;
        }

        internal ISpellCheckTarget ResolveSpellCheckTargetImplementation(object spellCheckTarget)
        {
            return this.ResolveSpellCheckTargetImplementation(spellCheckTarget, true);
        }

        internal ISpellCheckTarget ResolveSpellCheckTargetImplementation(object spellCheckTarget, bool applyModeIfCreated)
        {
            // When the normalized key is already registered, the cached wrapper is returned
            // unchanged.
            object key = this.GetUnderlyingSpellCheckTarget(spellCheckTarget);
            if (this.targets.ContainsKey(key))
            {
                return (ISpellCheckTarget) this.targets[key];
            }
            ISpellCheckTarget target = this.CreateSpellCheckTargetImplementation(spellCheckTarget);
            // The target and its manager are added before the mode is applied, since
            // ApplyModeForTarget reads the manager from the table and resolves the target again.
            this.targets.Add(key, target);
            this.asYouTypeManagers.Add(key, this.CreateAsYouTypeManager(spellCheckTarget));
            // Callers that register a target for a single dialog pass false, so no focus events
            // are hooked and the manager stays in its initial state.
            if (applyModeIfCreated)
            {
                this.ApplyCurrentModeForTarget(spellCheckTarget);
            }
            // The Disposed hook lets control_Disposed unregister the target when its control goes
            // away.
            target.Control.Disposed += new EventHandler(this.control_Disposed);
            return target;
        }

        protected override Infragistics.Win.AppStyling.ComponentRole CreateComponentRole()
        {
            return new Infragistics.Win.UltraWinSpellChecker.UltraSpellCheckerRole(this);
        }

        protected override void Dispose(bool disposing)
        {
            // Set before anything is released, so other code can tell that teardown is in
            // progress.
            this.isDisposing = true;
            if (disposing)
            {
                if (this.spellOptions != null)
                {
                    this.spellOptions.Dispose();
                }
                foreach (AsYouTypeManager manager in this.asYouTypeManagers.Values)
                {
                    if (manager.CreatedInternally)
                    {
                        manager.Dispose();
                    }
                }
                // The keys are copied because RemoveSpellCheckTargetImplementation removes entries
                // from targets.
                ArrayList list = new ArrayList();
                foreach (object obj2 in this.targets.Keys)
                {
                    list.Add(obj2);
                }
                foreach (object obj3 in list)
                {
                    this.RemoveSpellCheckTargetImplementation(obj3);
                }
                // Shared entries owned by this checker are collected first and removed afterwards,
                // because removing during enumeration would throw.
                ArrayList ownedKeys = new ArrayList();
                foreach (DictionaryEntry entry in enabledControls)
                {
                    if (ReferenceEquals(entry.Value, this))
                    {
                        ownedKeys.Add(entry.Key);
                    }
                }
                foreach (object ownedKey in ownedKeys)
                {
                    enabledControls.Remove(ownedKey);
                }
            }
            base.Dispose(disposing);
        }

        private void editor_AfterExitEditMode(object sender, EventArgs e)
        {
            EmbeddableEditorBase editor = sender as EmbeddableEditorBase;
            if (editor != null)
            {
                // Each edit session registers the editor again in OnEnterEditMode, so the target
                // and this handler are both dropped here.
                this.RemoveSpellCheckTargetImplementation(editor);
                editor.AfterExitEditMode -= new EventHandler(this.editor_AfterExitEditMode);
            }
        }

        public System.Windows.Forms.DialogResult ShowSpellCheckDialog(object spellCheckTarget)
        {
            return this.ShowSpellCheckDialog(null, spellCheckTarget);
        }

        public System.Windows.Forms.Form ShowSpellCheck(object spellCheckTarget)
        {
            return this.ShowSpellCheck(null, spellCheckTarget);
        }

        public System.Windows.Forms.Form ShowSpellCheck(System.Windows.Forms.Form owner, object spellCheckTarget)
        {
            object underlyingSpellCheckTarget = this.GetUnderlyingSpellCheckTarget(spellCheckTarget);
            EmbeddableEditorBase textEditor = underlyingSpellCheckTarget as EmbeddableEditorBase;
            // Modeless checking is refused for an editor that is editing an element which is not
            // always in edit mode.
            if ((textEditor != null) && ((textEditor.ElementBeingEdited != null) && !textEditor.ElementBeingEdited.IsEditorAlwaysInEditMode))
            {
                throw new InvalidOperationException(SR.GetString("LE_InvalidOperationException_2"));
            }
            // A target that is not registered yet is remembered, so the registration made below,
            // without applying the mode, is undone when the dialog closes or no errors are found.
            if (!this.targets.ContainsKey(underlyingSpellCheckTarget))
            {
                this.targetsToRemoveOnSpellCheckClose.Add(underlyingSpellCheckTarget);
            }
            ISpellCheckTarget target = this.ResolveSpellCheckTargetImplementation(spellCheckTarget, false);
            if (target.Control.IsDisposed)
            {
                throw new ObjectDisposedException(SR.GetString("LE_ObjectDisposedException_1"));
            }
            // Each target gets at most one modeless dialog; a repeat call brings the open dialog
            // forward and returns it.
            if (this.modelessDialogs.ContainsKey(target))
            {
                SpellCheckDialogBase base2 = (SpellCheckDialogBase)this.modelessDialogs[target];
                base2.Activate();
                return base2;
            }
            // When no owner is given, the form that contains the target's control owns the dialog.
            if (owner == null)
            {
                owner = target.Control.FindForm();
            }
            ErrorCollection spellErrors = this.GetErrors(spellCheckTarget);
            if (spellErrors.Count > 0)
            {
                SpellCheckDialogOpeningEventArgs e = new SpellCheckDialogOpeningEventArgs(this, spellCheckTarget);
                this.OnSpellCheckDialogOpening(e);
                if (!e.Cancel)
                {
                    SpellCheckDialogBase dialog = e.SpellCheckDialog;
                    dialog.SetErrors(spellErrors);
                    dialog.Owner = owner;
                    dialog.WordCorrected += new WordCorrectedEventHandler(this.spellCheckDialog_WordCorrected);
                    dialog.Closed += new EventHandler(this.spellCheckDialog_Closed);
                    // Validating is unhooked while the dialog is open, so focus moving into the
                    // dialog does not start another check of the same control;
                    // spellCheckDialog_Closed hooks it again.
                    this.UnhookValidatingEvent(target.Control);
                    this.modelessDialogs.Add(target, dialog);
                    dialog.Show();
                    return dialog;
                }
                // When the open is cancelled, any dialog left on the args is disposed and null is
                // returned.
                if (e.spellCheckDialog != null)
                {
                    e.spellCheckDialog.Dispose();
                }
            }
            else
            {
                // With no errors there is no dialog to close later, so a temporary registration is
                // undone here.
                if (this.targetsToRemoveOnSpellCheckClose.Contains(underlyingSpellCheckTarget))
                {
                    this.RemoveSpellCheckTargetImplementation(spellCheckTarget);
                    this.targetsToRemoveOnSpellCheckClose.Remove(underlyingSpellCheckTarget);
                }
                this.OnNoErrorsFound(new NoErrorsFoundEventArgs(spellCheckTarget));
            }
            return null;
        }

        public System.Windows.Forms.DialogResult ShowSpellCheckDialog(IWin32Window owner, object spellCheckTarget)
        {
            object underlyingSpellCheckTarget = this.GetUnderlyingSpellCheckTarget(spellCheckTarget);
            // A target that was not registered before is registered without applying the mode and
            // removed again at the end, so a one-off modal check leaves no hooks or managers
            // behind.
            bool applyModeIfCreated = !this.targets.ContainsKey(underlyingSpellCheckTarget);
            ISpellCheckTarget target = this.ResolveSpellCheckTargetImplementation(spellCheckTarget, false);
            if (target.Control.IsDisposed)
            {
                throw new ObjectDisposedException(SR.GetString("LE_ObjectDisposedException_1"));
            }
            string text = target.Text;
            // When no owner is given, the form that contains the target's control owns the dialog.
            if (owner == null)
            {
                Control control = target.Control;
                if (control != null)
                {
                    owner = control.FindForm();
                }
            }
            ErrorCollection spellErrors = this.GetErrors(spellCheckTarget);
            DialogResult result = DialogResult.None;
            if (spellErrors.Count > 0)
            {
                SpellCheckDialogOpeningEventArgs e = new SpellCheckDialogOpeningEventArgs(this, spellCheckTarget);
                this.OnSpellCheckDialogOpening(e);
                if (!e.Cancel)
                {
                    SpellCheckDialogBase dialog = e.SpellCheckDialog;
                    dialog.SetErrors(spellErrors);
                    // The WordCorrected subscription is removed in finally, so it does not outlast
                    // the dialog even if ShowDialog throws.
                    try
                    {
                        dialog.WordCorrected += new WordCorrectedEventHandler(this.spellCheckDialog_WordCorrected);
                        result = dialog.ShowDialog(owner);
                    }
                   
                    finally
                    {
                        dialog.WordCorrected -= new WordCorrectedEventHandler(this.spellCheckDialog_WordCorrected);
                    }
                    this.OnSpellCheckDialogClosed(new SpellCheckDialogClosedEventArgs(result, dialog, spellCheckTarget));
                }
                // The dialog held by the args is disposed after use, both when it was shown and
                // when the open was cancelled.
                if (e.spellCheckDialog != null)
                {
                    e.spellCheckDialog.Dispose();
                }
            }
            else
            {
                this.OnNoErrorsFound(new NoErrorsFoundEventArgs(spellCheckTarget));
            }
            // result stays None when no dialog was shown.
            if (applyModeIfCreated)
            {
                this.RemoveSpellCheckTargetImplementation(spellCheckTarget);
            }
            return result;
        }

        private void ShowSpellCheckAsynch(object sender, ISpellCheckTarget spellCheckTargetImplementation)
        {
            // Runs later from the message loop, and the control may have been disposed in the
            // meantime, so that is checked again.
            if (!spellCheckTargetImplementation.Control.IsDisposed)
            {
                this.ShowSpellCheck(sender);
            }
        }

        private void ShowSpellCheckInternal(object sender)
        {
            ISpellCheckTarget target = this.ResolveSpellCheckTargetImplementation(sender);
            // BeginInvoke needs a created handle. Posting the call lets the current Leave or
            // Validating handler finish before the modeless dialog opens.
            if (target.Control.IsHandleCreated && !target.Control.IsDisposed)
            {
                Control control = target.Control;
                ShowSpellCheckAsynchInvoker method = new ShowSpellCheckAsynchInvoker(this.ShowSpellCheckAsynch);
                object[] args = new object[] { sender, target };
                control.BeginInvoke(method, args);
            }
        }

        private void spellCheckDialog_Closed(object sender, EventArgs e)
        {
            SpellCheckDialogBase context = sender as SpellCheckDialogBase;
            if (context != null)
            {
                // Reverses ShowSpellCheck: drops the dialog entry, hooks validation again,
                // detaches both handlers, raises SpellCheckDialogClosed, disposes the dialog and
                // unregisters a temporary target. The dialog's SpellCheckTarget is normalized so
                // it matches the key stored when the dialog opened.
                this.modelessDialogs.Remove(context.SpellCheckTargetImplementation);
                this.HookValidatingEvent(context.SpellCheckTargetImplementation.Control);
                context.Closed -= new EventHandler(this.spellCheckDialog_Closed);
                context.WordCorrected -= new WordCorrectedEventHandler(this.spellCheckDialog_WordCorrected);
                this.OnSpellCheckDialogClosed(new SpellCheckDialogClosedEventArgs(context.DialogResult, context, context.SpellCheckTarget));
                context.Dispose();
                object underlyingSpellCheckTarget = this.GetUnderlyingSpellCheckTarget(context.SpellCheckTarget);
                if (this.targetsToRemoveOnSpellCheckClose.Contains(underlyingSpellCheckTarget))
                {
                    this.RemoveSpellCheckTargetImplementation(context.SpellCheckTarget);
                    this.targetsToRemoveOnSpellCheckClose.Remove(underlyingSpellCheckTarget);
                }
            }
        }

        private void spellCheckDialog_WordCorrected(object sender, WordCorrectedEventArgs e)
        {
            this.OnWordCorrected(e);
        }

        private void spellCheckTarget_CausesValidationChanged(object sender, EventArgs e)
        {
            Control control = sender as Control;
            if (control != null)
            {
                // The flag has already changed, so the handler hooked under the old value is
                // removed: Leave when it became true, Validating when it became false. The control
                // is then hooked under the new value.
                if (control.CausesValidation)
                {
                    control.Leave -= new EventHandler(this.spellCheckTarget_Leave);
                }
                else
                {
                    control.Validating -= new CancelEventHandler(this.spellCheckTarget_Validating);
                }
                control.CausesValidationChanged -= new EventHandler(this.spellCheckTarget_CausesValidationChanged);
                this.HookValidatingEvent(control);
            }
        }

        private void spellCheckTarget_Leave(object sender, EventArgs e)
        {
            this.OnSpellCheckTargetValidating(sender);
        }

        private void spellCheckTarget_Validating(object sender, CancelEventArgs e)
        {
            this.OnSpellCheckTargetValidating(sender);
        }

        internal void UndoIgnoreAll(string word)
        {
            // Rechecks only when the word really was ignored, since only then can new underlines
            // appear.
            if (this.IgnoredWords.Remove(word))
            {
                this.RecheckAllControls();
            }
        }

        public virtual void BeginInit()
        {
            this.OnBeginInit();
        }

        public virtual void EndInit()
        {
            this.OnEndInit();
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SpellCheckerEventManager EventManager
        {
            get
            {
                // Created on first access and kept for the component's lifetime.
                if (this.eventManager == null)
                {
                    this.eventManager = new SpellCheckerEventManager(this);
                }
                return this.eventManager;
            }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public ContainerControl ContainingControl
        {
            get
            {
                return this.containingControl;
            }
            set
            {
                if (value != this.containingControl)
                {
                    this.containingControl = value;
                }
            }
        }

        protected bool ShouldSerializeContainingControl()
        {
            return (this.containingControl != null);
        }

        [LocalizedCategory("LC_Behavior"), DefaultValue((string)null), Editor(typeof(DictionaryEditor), typeof(UITypeEditor)), LocalizedDescription("LD_UltraSpellChecker_P_Dictionary")]
        public string Dictionary
        {
            get
            {
                return this.dictionary;
            }
            set
            {
                // Each time the value changes a new DictFile is built from it, null included, and
                // the engine is created first if it does not exist yet.
                if (this.dictionary != value)
                {
                    this.dictionary = value;
                    this.SpellChecker.DictFile = new DictFile(value);
                    base.NotifyPropChange(Infragistics.Win.UltraWinSpellChecker.PropertyIds.Dictionary);
                }
            }
        }

        [LocalizedCategory("LC_Behavior"), DefaultValue(Infragistics.Win.UltraWinSpellChecker.SpellCheckingMode.DialogOnValidatingAndAsYouType), LocalizedDescription("LD_UltraSpellChecker_P_Mode")]
        public SpellCheckingMode Mode
        {
            get
            {
                return this.mode;
            }
            set
            {
                // The new mode is applied to every registered target at once, hooking or unhooking
                // events and switching managers.
                if (this.mode != value)
                {
                    this.mode = value;
                    this.ApplyCurrentMode();
                    base.NotifyPropChange(Infragistics.Win.UltraWinSpellChecker.PropertyIds.Mode);
                }
            }
        }

        [DefaultValue(true), LocalizedCategory("LC_Behavior"), LocalizedDescription("LD_UltraSpellChecker_P_ShowDialogsModal")]
        public bool ShowDialogsModal
        {
            get
            {
                return this.showDialogsModal;
            }
            set
            {
                if (this.showDialogsModal != value)
                {
                    this.showDialogsModal = value;
                    base.NotifyPropChange(Infragistics.Win.UltraWinSpellChecker.PropertyIds.ShowDialogsModal);
                }
            }
        }

        public override System.ComponentModel.ISite Site
        {
            get
            {
                return base.Site;
            }
            set
            {
                base.Site = value;
                // The containing control is captured only when a design-mode site is assigned.
                if ((value != null) && value.DesignMode)
                {
                    this.containingControl = this.GetContainingControl();
                }
            }
        }

        private ContainerControl GetContainingControl()
        {
            IDesignerHost designerHost = this.DesignerHost;
            // The first component in the designer's container is taken; the result is null when
            // that component is not a ContainerControl or the container is empty.
            if (((designerHost != null) && (designerHost.Container != null)) && (designerHost.Container.Components.Count > 0))
            {
                return (designerHost.Container.Components[0] as ContainerControl);
            }
            return null;
        }

        [LocalizedCategory("LC_Behavior"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), LocalizedDescription("LD_UltraSpellChecker_P_SpellOptions")]
        public SpellOptions SpellOptions
        {
            get
            {
                // Created on first access and subscribed to SubObjectPropChangeHandler, so later
                // edits to the options reach the engine through OnSubObjectPropChanged.
                if (this.spellOptions == null)
                {
                    this.spellOptions = new SpellOptions();
                    this.spellOptions.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }
                return this.spellOptions;
            }
        }

        /// <summary>
        /// Returns true if the spell options should be serialized, false if we don't need to.
        /// </summary>
        /// <returns>True if the spell options should be serialized, false otherwise.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeSpellOptions()
        {
            // Reading the property creates the options object if it does not exist yet.
            bool retVal = this.SpellOptions.ShouldSerialize();
            return retVal;

        }

        /// <summary>
        /// This is the reset method that is required for resetting properties like SpellOptions
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetSpellOptions()
        {
            // Nothing is reset when no options object has been created.
            if (this.spellOptions != null)
            {
                this.spellOptions.Reset();
            }
        }

        [LocalizedCategory("LC_Behavior"), LocalizedDescription("LD_UltraSpellChecker_P_UnderlineSpellingErrorColor")]
        public Color UnderlineSpellingErrorColor
        {
            get
            {
                return this.underlineSpellingErrorColor;
            }


            set
            {
                if (this.underlineSpellingErrorColor != value)
                {
                    StyleUtils.DirtyCachedPropertyVals(this);
                    this.underlineSpellingErrorColor = value;
                    base.NotifyPropChange(Infragistics.Win.UltraWinSpellChecker.PropertyIds.UnderlineSpellingErrorColor);
                }
            }
        }


        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeUnderlineSpellingErrorColor()
        {
            // Only a color that was set explicitly is written by the designer.
            return (this.underlineSpellingErrorColor != Color.Empty);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetUnderlineSpellingErrorColor()
        {
            if (this.underlineSpellingErrorColor != Color.Empty)
            {
                this.UnderlineSpellingErrorColor = Color.Empty;
            }
        }

        [Browsable(false)]
        public Color UnderlineSpellingErrorColorResolved
        {
            get
            {
                // Precedence: a non-empty style value comes first when styling is ordered before
                // the control, then the control's own non-empty color, then a style value ordered
                // after the control, and finally red. With styling after the control and no color
                // set, a style-set blue is returned; set the property to green and green wins.
                ResolutionOrderInfo resolutionOrder = StyleUtils.GetResolutionOrder(this);
                Color color = Color.Empty;
                if (resolutionOrder.UseStyleBefore || resolutionOrder.UseStyleAfter)
                {
                    color = (Color)StyleUtils.GetCachedPropertyVal(this, StyleUtils.CustomProperty.UnderlineSpellingErrorColor, Color.Empty, Color.Empty, Color.Empty);
                    if (resolutionOrder.UseStyleBefore && (color != Color.Empty))
                    {
                        return color;
                    }
                }
                if (resolutionOrder.UseControlInfo && (this.underlineSpellingErrorColor != Color.Empty))
                {
                    return this.underlineSpellingErrorColor;
                }
                if (resolutionOrder.UseStyleAfter && (color != Color.Empty))
                {
                    return color;
                }
                return DEFAULT_UnderlineSpellingErrorColorResolved;
            }
        }

        [Editor(typeof(UserDictionaryEditor), typeof(UITypeEditor)), LocalizedCategory("LC_Behavior"), LocalizedDescription("LD_UltraSpellChecker_P_UserDictionary"), DefaultValue((string)null)]
        public string UserDictionary
        {
            get
            {
                return this.userDictionary;
            }
            set
            {
                if (this.userDictionary != value)
                {
                    this.userDictionary = value;
                    this.SpellChecker.SetUserDictionary(value);
                    base.NotifyPropChange(Infragistics.Win.UltraWinSpellChecker.PropertyIds.UserDictionary);
                    // The new user dictionary can change which words are accepted, so all
                    // as-you-type text is rechecked after the notification.
                    this.RecheckAllControls();
                }
            }
        }
    }
}
