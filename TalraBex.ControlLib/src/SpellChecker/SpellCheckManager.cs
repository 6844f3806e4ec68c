using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinSpellChecker;
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace TalraBex.ControlLib.SpellChecker
{
    /// <summary>
    /// A class containing a single static instance of the UltraSpellChecker.
    /// 
    /// Provides methods for registering and unregistering controls for spell checking.
    /// 
    /// </summary>
    public class SpellCheckManager
    {

        /// <summary>
        /// Object that implements the spell checking
        /// </summary>
        private UltraSpellChecker mSpellChecker;

        /// <summary>
        /// The last detected error
        /// </summary>
        private Error mLastError;

        /// <summary>
        /// The last control that was spell checked
        /// </summary>
        private Control mLastChecked;

        /// <summary>
        /// Flag to ignore attempts to auto correct errors.
        /// 
        /// This will be set to false when the space bar is hit once, then to true again.
        /// 
        /// </summary>
        private bool mIgnoreAutocorrect = true;

        /// <summary>
        /// The auto correct entries.
        /// </summary>
        private AutocorrectDictionary mEntries;

        /// <summary>
        /// Records whether the spell check system is currently set to operate using the auto correct
        /// </summary>
        private bool mAutocorrectOn = true;

        /// <summary>
        /// Records whether the spell check system is currently set to operate as you type
        /// </summary>
        private bool mAsYouTypeOn = true;

        #region Public Properties

        /// <summary>
        /// Height of the underline at the bottom of each spell check error.
        /// 
        /// If not displaying as you type, the height is 0.
        /// 
        /// </summary>
        public int AYTUnderlineHeight
        {
            get
            {
                // This reads the setting directly, not mAsYouTypeOn, so it can differ from
                // AsYouTypeOn until CheckForChangesToSettings next runs.
                if (ConfigLibrary.CustomSettings.SpellCheck.AsYouTypeOn)
                {
                    return 3;
                }
                return 0;
            }
        }

        /// <summary>
        /// Turns spell checking display on or off.
        /// </summary>
        public bool AsYouTypeOn
        {
            get
            {
                return mAsYouTypeOn;
            }
            set
            {
                mAsYouTypeOn = value;

                // When on, the colour comes from the settings and a dotted style is used. When
                // off, both are cleared. The setter uses mSpellChecker, so it must not run before
                // Initialise has created it.
                if (value == true)
                {
                    mSpellChecker.UnderlineSpellingErrorColor = ConfigLibrary.CustomSettings.Colours.SpellCheckErrorUnderline;
                    mSpellChecker.UnderlineSpellingErrorStyle = UnderlineErrorsStyle.Dotted;
                }
                else
                {
                    mSpellChecker.UnderlineSpellingErrorColor = Color.Transparent;
                    mSpellChecker.UnderlineSpellingErrorStyle = UnderlineErrorsStyle.NoUnderline;
                }
            }
        }

        /// <summary>
        /// Turns auto correct spell check on or off.
        /// </summary>
        public bool AutocorrectOn
        {
            get
            {
                return mAutocorrectOn;
            }
            set
            {
                mAutocorrectOn = value;
            }
        }

        /// <summary>
        /// Returns the single instance of the SpellCheckManager.  If this instance object hasn't been
        /// initialised, it will be initialised when this property is read.
        /// </summary>
        public static SpellCheckManager Instance
        {
            get
            {
                // Initialise runs before the instance is returned, so callers always get a checker
                // with its options, handlers and autocorrect entries in place.
                if (mInstance == null)
                {
                    mInstance = new SpellCheckManager();
                    mInstance.Initialise();
                }

                return mInstance;
            }
        }

        #endregion

        /// <summary>
        /// Initialises the instance
        /// </summary>
        public void Initialise()
        {
            mSpellChecker = new UltraSpellChecker();

            string xDictionaryPath = ConfigLibrary.CustomSettings.SpellCheck.DictionaryPath;
            // An empty path leaves the checker's dictionary as it is.
            if (xDictionaryPath != string.Empty)
            {
                mSpellChecker.Dictionary = xDictionaryPath;
            }

            // The mode always enables as-you-type checking. AsYouTypeOn only changes how errors
            // are drawn, so errors are still detected and autocorrected while the underline is
            // hidden.
            mSpellChecker.Mode = SpellCheckingMode.AsYouTypeCheckingEnabled;

            // See if the case is something that we want to ignore
            mSpellChecker.SpellOptions.AllowCapitalizedWords = ConfigLibrary.CustomSettings.SpellCheck.IgnoreAllCaps;
            // Case-insensitive suggestions are always on and not taken from the settings.
            mSpellChecker.SpellOptions.AllowCaseInsensitiveSuggestions = true;

            mSpellChecker.SpellOptions.AllowMixedCase = ConfigLibrary.CustomSettings.SpellCheck.AllowMixedCase;
            mSpellChecker.SpellOptions.AllowWordsWithDigits = ConfigLibrary.CustomSettings.SpellCheck.AllowDigitsInWords;
            mSpellChecker.SpellOptions.SplitWordThreshold = 2;
            mSpellChecker.SpellOptions.SuggestSplitWords = true;

            mSpellChecker.UnderlineSpellingErrorColor = ConfigLibrary.CustomSettings.Colours.SpellCheckErrorUnderline;

            // Determines whether or not we can underline as you type, etc.
            this.AsYouTypeOn = ConfigLibrary.CustomSettings.SpellCheck.AsYouTypeOn;

            this.AutocorrectOn = ConfigLibrary.CustomSettings.SpellCheck.AutocorrectOn;

            // Set up the handler for the misspellings that we'll make use of in 
            // providing a context menu, etc. in the spellchecked controls
            mSpellChecker.SpellError += new SpellErrorEventHandler(SpellChecker_SpellError);

            mEntries = new AutocorrectDictionary();
        }

        /// <summary>
        /// These handlers go on the single shared checker. A handler must be removed with
        /// RemoveSpellErrorHandler, or the manager keeps it referenced.
        /// </summary>
        public void AddSpellErrorHandler(SpellErrorEventHandler xiHandler)
		{
			mSpellChecker.SpellError += xiHandler;
		}

        public void RemoveSpellErrorHandler(SpellErrorEventHandler xiHandler)
        {
            mSpellChecker.SpellError -= xiHandler;
        }

        /// <summary>
        /// Registers the control for spell checking.
        /// 
        /// The control being registered will have its spell checking settings retrieved.  If the 
        /// control is already registered, the settings will be returned with spell checking enabled
        /// = true.  
        /// 
        /// If the control is not registered, the settings will be returned with spell checking enabled
        /// = false.
        /// 
        /// </summary>
        /// <param name="xiControl">The control that is to be checked for spelling</param>
        public void RegisterControl(Control xiControl)
        {
            this.RegisterControl(xiControl, false);
        }

        /// <summary>
        /// Registers the control for spell checking.
        /// 
        /// The control being registered will have its spell checking settings retrieved.  If the 
        /// control is already registered, the settings will be returned with spell checking enabled
        /// = true.  
        /// 
        /// If the control is not registered, the settings will be returned with spell checking enabled
        /// = false.
        /// 
        /// If xiForceRegistration is set to true (defaults to false) in cases where the control type will 
        /// normally be ignored (for example RichTextBoxes) it will force it to be registered.
        /// 
        /// </summary>
        /// <param name="xiControl">The control that is to be checked for spelling</param>
        public void RegisterControl(Control xiControl, bool xiForceRegistration)
        {
            if (xiControl != null)
            {
                if (xiControl is UltraGrid)
                {
                    // We need some special handling for UltraGrid controls - each of the editors have to have their spell check 
                    // handler created individually
                    UltraGrid xGrid = xiControl as UltraGrid;

                    if (xGrid.DisplayLayout.Bands != null && xGrid.DisplayLayout.Bands.Count > 0)
                    {
                        // Loop through all the bands
                        foreach (UltraGridBand xBand in xGrid.DisplayLayout.Bands)
                        {
                            if (xBand.Columns != null)
                            {
                                // Loop through all the columns
                                foreach (UltraGridColumn xGridCol in xBand.Columns)
                                {
                                    if (xGridCol.EditorControl is Infragistics.Win.UltraWinEditors.UltraTextEditor ||
                                        xGridCol.EditorControl is TalraBex.ControlLib.Grid.Editors.ActivityGroup.ActivityGroupComboEditor)
                                    {
                                        // If it doesn't already have one we add this spell checker to the grid columns
                                        if (xGridCol.SpellChecker == null)
                                        {
                                            xGridCol.SpellChecker = mSpellChecker;
                                        }
                                    }
                                }
                            }
                            // We need to add a handler for the AfterEnterEditMode - so that we can set the new text box to be 
                            // checked for spelling - otherwise as you type on grids won't function
                            xGrid.AfterEnterEditMode -= new System.EventHandler(this.Grid_AfterEnterEditMode);
                            xGrid.AfterEnterEditMode += new System.EventHandler(this.Grid_AfterEnterEditMode);
                        }
                    }
                }
                else if (xiControl is Infragistics.Win.UltraWinEditors.UltraTextEditor)
                {
                    // TextEditors need some handling also
                    ((Infragistics.Win.UltraWinEditors.UltraTextEditor)xiControl).SpellChecker = mSpellChecker;

                    // Mouse, key and focus events arrive at the editor's inner TextBox, so the
                    // handlers go there rather than on the editor itself.
                    TextBox xStandardBox = ((Infragistics.Win.UltraWinEditors.UltraTextEditor)xiControl).Editor.TextBox;

                    xStandardBox.MouseDown -= new MouseEventHandler(SpellCheckedControl_MouseDown);
                    xStandardBox.MouseDown += new MouseEventHandler(SpellCheckedControl_MouseDown);

                    xStandardBox.KeyDown -= new KeyEventHandler(SpellCheckedControl_KeyDown);
                    xStandardBox.KeyDown += new KeyEventHandler(SpellCheckedControl_KeyDown);

                    xStandardBox.Enter -= new EventHandler(SpellCheckedControl_Enter);
                    xStandardBox.Enter += new EventHandler(SpellCheckedControl_Enter);

                    // Any context menu already on the inner box is replaced by a fresh one.
                    xStandardBox.ContextMenu = new ContextMenu();
                    xStandardBox.ContextMenu.Popup += new EventHandler(this.SpellingContextMenu_Popup);
                }
                else
                {
                    // RichTextBoxes get checker settings only when forced. They still receive the
                    // mouse, key and focus handlers, so the Enter handler can register or
                    // unregister them later.
                    if (!(xiControl is RichTextBox) || xiForceRegistration)
                    {
                        SpellCheckerSettings xControlSettings = new SpellCheckerSettings(true);

                        mSpellChecker.SetSpellCheckerSettings(xiControl, xControlSettings);
                    }

                    xiControl.MouseDown -= new MouseEventHandler(SpellCheckedControl_MouseDown);
                    xiControl.MouseDown += new MouseEventHandler(SpellCheckedControl_MouseDown);

                    xiControl.KeyDown -= new KeyEventHandler(SpellCheckedControl_KeyDown);
                    xiControl.KeyDown += new KeyEventHandler(SpellCheckedControl_KeyDown);

                    xiControl.Enter += new EventHandler(SpellCheckedControl_Enter);

                    // Any existing context menu on the control is replaced.
                    xiControl.ContextMenu = new ContextMenu();
                    xiControl.ContextMenu.Popup += new EventHandler(this.SpellingContextMenu_Popup);
                }
            }
        }

        /// <summary>
        /// Unregisters the specified control from the spell checker.
        /// </summary>
        /// <param name="xiControl"></param>
        public void UnRegisterControl(Control xiControl)
        {
            if (xiControl is UltraGrid)
            {
                // We need some special handling for UltraGrid controls - each of the editors have to have their spell check 
                // handler created individually
                UltraGrid xGrid = xiControl as UltraGrid;

                if (xGrid != null && xGrid.DisplayLayout != null)
                {
                    // Loop through all the bands
                    foreach (UltraGridBand xBand in xGrid.DisplayLayout.Bands)
                    {
                        if (xBand.Columns != null)
                        {
                            // Loop through all the columns
                            foreach (UltraGridColumn xGridCol in xBand.Columns)
                            {
                                if (xGridCol.EditorControl is Infragistics.Win.UltraWinEditors.UltraTextEditor)
                                {
                                    xGridCol.SpellChecker = null;
                                }
                            }
                        }
                        xGrid.AfterEnterEditMode -= new System.EventHandler(this.Grid_AfterEnterEditMode);
                    }
                }
            }
            else if (xiControl is Infragistics.Win.UltraWinEditors.UltraTextEditor)
            {
                Infragistics.Win.UltraWinEditors.UltraTextEditor xTextEditor = ((Infragistics.Win.UltraWinEditors.UltraTextEditor)xiControl);

                TextBox xStandardBox = xTextEditor.Editor.TextBox;

                xStandardBox.MouseDown -= new MouseEventHandler(SpellCheckedControl_MouseDown);
                xStandardBox.KeyDown -= new KeyEventHandler(SpellCheckedControl_KeyDown);
                xStandardBox.Enter -= new EventHandler(SpellCheckedControl_Enter);

                // The popup handler is detached before the menu is disposed and cleared, so the
                // manager holds no reference to it.
                if (xStandardBox.ContextMenu != null)
                {
                    xStandardBox.ContextMenu.Popup -= new EventHandler(this.SpellingContextMenu_Popup);
                    xStandardBox.ContextMenu.Dispose();
                    xStandardBox.ContextMenu = null;
                }
            }
            else
            {
                // Other controls are given disabled settings rather than being removed, so
                // IsControlSpellChecked returns false for them afterwards.
                SpellCheckerSettings xControlSettings = new SpellCheckerSettings(false);

                mSpellChecker.SetSpellCheckerSettings(xiControl, xControlSettings);
            }

            xiControl.Enter -= new EventHandler(SpellCheckedControl_Enter);
            xiControl.MouseDown -= new MouseEventHandler(SpellCheckedControl_MouseDown);
        }

        /// <summary>
        /// Returns true of the control is spell checked by this spell check manager
        /// </summary>
        /// <param name="xiControl"></param>
        /// <returns></returns>
        public bool IsControlSpellChecked(Control xiControl)
        {
            if (xiControl != null)
            {
                SpellCheckerSettings xSettings = mSpellChecker.GetSpellCheckerSettings(xiControl);

                // A null control, or one the checker has no settings for, counts as not checked.
                if (xSettings != null)
                {
                    return xSettings.Enabled;
                }
            }

            return false;
        }

        /// <summary>
        /// Called when a mouse event happens on a control being spell checked (needed for the popup menu - at least that's how it appears to 
        /// function).
        /// 
        ///	A context menu is then created for the control (providing one doesn't already exist) 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SpellCheckedControl_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.AsYouTypeOn)
            {
                // Any click resets the last error and target and suppresses autocorrect, since the
                // caret may have moved away from the word just typed.
                mLastError = null;
                mLastChecked = null;
                mIgnoreAutocorrect = true;

                // Try to cast sender into the box that is spell checked
                Control xBox = sender as Control;

                if (xBox != null)
                {
                    if (xBox is Infragistics.Win.UltraWinEditors.UltraTextEditor ||
                        xBox is UltraGrid ||
                        mSpellChecker.GetSpellCheckerSettings(xBox) != null)
                    {
                        mLastChecked = xBox;

                        // Get the context menu for that control
                        mLastError = mSpellChecker.GetErrorAtPoint(xBox, new Point(e.X, e.Y));

                        // A menu is created here only when the click lands on an error and the
                        // control has none yet.
                        if (mLastError != null && xBox.ContextMenu == null)
                        {
                            xBox.ContextMenu = new ContextMenu();
                            xBox.ContextMenu.Popup += new EventHandler(this.SpellingContextMenu_Popup);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Add the spelling menu items to the supplied context menu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SpellingContextMenu_Popup(object sender, EventArgs e)
        {
            ContextMenu xMenu = sender as ContextMenu;

            if (xMenu != null)
            {
                // Items are collected first and removed afterwards, because removing from
                // MenuItems while enumerating it would break the loop. Only SpellCheckMenuItem
                // entries are removed, so other items on the menu survive each popup.
                ArrayList toRemove = new ArrayList();
                foreach (MenuItem xItem in xMenu.MenuItems)
                {
                    if (xItem is SpellCheckMenuItem)
                    {
                        toRemove.Add(xItem);
                    }
                }

                foreach (MenuItem xItem in toRemove)
                {
                    xMenu.MenuItems.Remove(xItem);
                }

                if (mLastError != null && this.AsYouTypeOn)
                {
                    // The bracketed word and the "-" separator are SpellCheckMenuItems without a
                    // click handler. That way they are cleared on the next popup but cannot
                    // trigger a replacement.
                    xMenu.MenuItems.Add(new SpellCheckMenuItem("[" + mLastError.CheckedWord + "]"));
                    xMenu.MenuItems.Add(new SpellCheckMenuItem("-"));

                    if (mLastError.Suggestions.Count == 0)
                    {
                        xMenu.MenuItems.Add(new SpellCheckMenuItem(Language.StringCache.Instance["SpellingNoSuggestionsTag"]));
                        return;
                    }

                    // Make up the menu items
                    for (int i = 0; i < mLastError.Suggestions.Count; i++)
                    {
                        // No more than the maximum number of suggestions
                        if (i >= ConfigLibrary.CustomSettings.SpellCheck.MaximumSuggestions)
                        {
                            return;
                        }

                        xMenu.MenuItems.Add(new SpellCheckMenuItem(mLastError.Suggestions[i], new EventHandler(this.ContextMenuItem_Click)));
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the text 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ContextMenuItem_Click(object sender, EventArgs e)
        {
            MenuItem xMenuItem = sender as MenuItem;

            if (xMenuItem != null)
            {
                if (xMenuItem.Parent != null && xMenuItem.Parent is System.Windows.Forms.ContextMenu)
                {
                    ContextMenu xContext = xMenuItem.Parent as System.Windows.Forms.ContextMenu;

                    if (mLastChecked is RichTextBox)
                    {   
                        RichTextBox xRichBox = mLastChecked as RichTextBox;

                        // EndIndex is inclusive, so the length is End minus Start plus 1. For
                        // example, Start 4 and End 7 selects 4 characters, which are then replaced
                        // by the suggestion.
                        xRichBox.Select(mLastError.StartIndex, (mLastError.EndIndex - mLastError.StartIndex) + 1);
                        xRichBox.SelectedText = xMenuItem.Text;
                    }
                    else if (mLastChecked is TextBox)
                    {
                        TextBox xBox = mLastChecked as TextBox;

                        xBox.Select(mLastError.StartIndex, (mLastError.EndIndex - mLastError.StartIndex) + 1);
                        xBox.SelectedText = xMenuItem.Text;
                    }
                    else if (mLastChecked is Infragistics.Win.UltraWinEditors.UltraTextEditor)
                    {
                        Infragistics.Win.UltraWinEditors.UltraTextEditor xBox = mLastChecked as Infragistics.Win.UltraWinEditors.UltraTextEditor;

                        xBox.SelectionStart = mLastError.StartIndex;
                        xBox.SelectionLength = (mLastError.EndIndex - mLastError.StartIndex) + 1;
                        xBox.SelectedText = xMenuItem.Text;
                    }
                    else if (mLastChecked is UltraGrid)
                    {
                        // In a grid the replacement goes through the active cell's editor. If no
                        // cell is active, or its editor has no selectable text, nothing is
                        // replaced.
                        UltraGrid xGrid = mLastChecked as UltraGrid;
                        if (xGrid.ActiveCell != null)
                        {
                            if (xGrid.ActiveCell.EditorResolved != null && xGrid.ActiveCell.EditorResolved.SupportsSelectableText)
                            {
                                xGrid.ActiveCell.EditorResolved.SelectionStart = mLastError.StartIndex;
                                xGrid.ActiveCell.EditorResolved.SelectionLength = (mLastError.EndIndex - mLastError.StartIndex) + 1;
                                xGrid.ActiveCell.EditorResolved.SelectedText = xMenuItem.Text;
                            }
                        }
                    }
                }
            }

            // The error and target are cleared in every case, so a later click cannot reuse an
            // error whose indexes may no longer match the text.
            mLastError = null;
            mLastChecked = null;
        }

        /// <summary>
        /// Event fired after edit mode has been entered - adds the correct handlers for the editor
        /// control so that spell checking continues to function
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Grid_AfterEnterEditMode(object sender, EventArgs e)
        {
            // Get the grid 
            UltraGrid xGrid = sender as UltraGrid;
            if (xGrid != null)
            {
                if (xGrid.ActiveCell != null)
                {
                    if (xGrid.ActiveCell.EditorResolved != null && xGrid.ActiveCell.EditorResolved is Infragistics.Win.EditorWithText)
                    {
                        // Get the text box behind this cell editor
                        Infragistics.Win.EditorWithText xEditor = (Infragistics.Win.EditorWithText)xGrid.ActiveCell.EditorResolved;

                        TextBox xBox = xEditor.TextBox;

                        xBox.MouseDown -= new MouseEventHandler(SpellCheckedControl_MouseDown);
                        xBox.MouseDown += new MouseEventHandler(SpellCheckedControl_MouseDown);

                        xBox.KeyDown -= new KeyEventHandler(SpellCheckedControl_KeyDown);
                        xBox.KeyDown += new KeyEventHandler(SpellCheckedControl_KeyDown);

                        xBox.Enter -= new EventHandler(SpellCheckedControl_Enter);
                        xBox.Enter += new EventHandler(SpellCheckedControl_Enter);

                        // The inner text box of the cell editor may be reused between edit
                        // sessions. Its old menu is disposed and replaced, and the handlers are
                        // removed before being added so they never stack up.
                        if (xBox.ContextMenu != null)
                        {
                            xBox.ContextMenu.Dispose();
                        }

                        xBox.ContextMenu = new ContextMenu();
                        xBox.ContextMenu.Popup -= new EventHandler(this.SpellingContextMenu_Popup);
                        xBox.ContextMenu.Popup += new EventHandler(this.SpellingContextMenu_Popup);
                    }
                }
            }
        }

        /// <summary>
        /// If the spell check locates an error, see whether or not it is an error that 
        /// is configured for auto correct. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SpellChecker_SpellError(object sender, SpellErrorEventArgs e)
        {
            // Autocorrect runs only while mIgnoreAutocorrect is false, which is set only by a bare
            // space in KeyDown. Mouse clicks, other keys and a completed replacement all set it
            // back to true.
            if (!mIgnoreAutocorrect)
            {
                // (Only bother going through this if AutocorrectOn is true - otherwise it will be a 
                // waste of time)
                if (mAutocorrectOn)
                {
                    // The entry is in the dictionary, so do the replace
                    if (mEntries.ContainsError(e.SpellingError.CheckedWord.ToLower()))
                    {
                        e.Action = SpellErrorAction.ResumeReplaceOnce;

                        // If we're at the start of the string, capitalise the first letter
                        if (e.SpellingError.StartIndex == 0 && ConfigLibrary.CustomSettings.SpellCheck.AutocapitalisationOn)
                        {
                            string xReplace = mEntries.GetCorrection(e.SpellingError.CheckedWord.ToLower());

                            if (xReplace.Length > 0)
                            {
                                xReplace = xReplace[0].ToString().ToUpper() + xReplace.Substring(1, xReplace.Length - 1);
                            }

                            e.ReplaceWord = xReplace;
                        }
                        else // .. otherwise just replace the text with the corrected text
                        {
                            e.ReplaceWord = mEntries.GetCorrection(e.SpellingError.CheckedWord.ToLower());
                        }

                        // No longer going to replace this word
                        mIgnoreAutocorrect = true;
                    }
                }
            }
        }

        /// <summary>
        /// This method looks into where the spell checking has been registered - 
        /// if this has changed - it will be reregistered with the appropriate values
        /// </summary>
        private void CheckForChangesToSettings()
        {
            // This is called on every key press and focus entry, so changed settings apply without
            // a restart. Each value is written only when it differs from the current one. The
            // dictionary path and suggestion options are not re-read here.
            if (ConfigLibrary.CustomSettings.SpellCheck.AutocorrectOn != this.AutocorrectOn)
            {
                this.AutocorrectOn = ConfigLibrary.CustomSettings.SpellCheck.AutocorrectOn;
            }

            if (ConfigLibrary.CustomSettings.SpellCheck.AsYouTypeOn != this.AsYouTypeOn)
            {
                this.AsYouTypeOn = ConfigLibrary.CustomSettings.SpellCheck.AsYouTypeOn;
            }

            if (ConfigLibrary.CustomSettings.SpellCheck.AllowMixedCase != mSpellChecker.SpellOptions.AllowMixedCase)
            {
                mSpellChecker.SpellOptions.AllowMixedCase = ConfigLibrary.CustomSettings.SpellCheck.AllowMixedCase;
            }

            if (ConfigLibrary.CustomSettings.SpellCheck.AllowDigitsInWords != mSpellChecker.SpellOptions.AllowWordsWithDigits)
            {
                mSpellChecker.SpellOptions.AllowWordsWithDigits = ConfigLibrary.CustomSettings.SpellCheck.AllowDigitsInWords;
            }

            if (ConfigLibrary.CustomSettings.SpellCheck.IgnoreAllCaps != mSpellChecker.SpellOptions.AllowCapitalizedWords)
            {
                mSpellChecker.SpellOptions.AllowCapitalizedWords = ConfigLibrary.CustomSettings.SpellCheck.IgnoreAllCaps;
            }
        }

        /// <summary>
        /// If the control is one that is spell checked, then on any key down event, set
        /// mIgnoreAutocorrect to false - this indicates that we want to check the previous
        /// word for autocorrections.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SpellCheckedControl_KeyDown(object sender, KeyEventArgs e)
        {
            // Check whether or not the settings have changed
            CheckForChangesToSettings();

            // KeyData includes modifier keys, so only a bare space arms autocorrect. Shift+Space,
            // or any other key, disarms it. The next SpellError therefore acts only on a word
            // finished by a plain space.
            if (e.KeyData == Keys.Space && this.AutocorrectOn)
            {
                mIgnoreAutocorrect = false;
            }
            else
            {
                mIgnoreAutocorrect = true;
            }

            // Force the first letter to be capitalised
            if (e.KeyData == Keys.Space && ConfigLibrary.CustomSettings.SpellCheck.AutocapitalisationOn)
            {
                // An EditorWithText sender is mapped to its TextBox. Any other sender that is not
                // a TextBoxBase skips capitalisation.
                TextBoxBase xSourceTextBox = sender as TextBoxBase;

                if (sender is Infragistics.Win.EditorWithText)
                {
                    xSourceTextBox = ((Infragistics.Win.EditorWithText)sender).TextBox;
                }

                if (xSourceTextBox != null)
                {
                    // KeyDown runs before the space is inserted, so this is the text up to the
                    // caret. If there is no space in it and the caret is past index 0, the user is
                    // finishing the first word, and its first letter is upper-cased. For example,
                    // "hello|" becomes "Hello".
                    string xPreClarifyText = xSourceTextBox.Text.Substring(0, xSourceTextBox.SelectionStart);

                    if (xPreClarifyText.IndexOf(" ") == -1 && xSourceTextBox.SelectionStart > 0)
                    {
                        xSourceTextBox.Select(0, 1);
                        xSourceTextBox.SelectedText = xSourceTextBox.Text[0].ToString().ToUpper();
                    }

                    // Replacing the first letter moves the caret, so it is put back where it was before the
                    // space is inserted.
                    xSourceTextBox.SelectionStart = xPreClarifyText.Length;
                }
            }
        }

        /// <summary>
        /// If this is a richtextbox, then we need to check whether we are in an edit or a view
        /// situation (so to speak).  Spell checking in Read Only is disabled as it creates problems with
        /// the scrollbars going to the selected text (so it then appears they can't edit the text correctly)
        /// Basically though, if a richtextbox is spell checked, but read only - it puts it out when you get the focus,
        /// and if its not spell checked but edit - it puts it in.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SpellCheckedControl_Enter(object sender, EventArgs e)
        {
            // Check whether or not the settings have changed
            CheckForChangesToSettings();

            // A RichTextBox is registered (forced) on focus while the as-you-type display is on,
            // and unregistered while it is off.
            if (sender is RichTextBox)
            {
                if (this.AsYouTypeOn && !IsControlSpellChecked(sender as Control))
                {
                    RegisterControl(sender as Control, true);
                }
                else if (!this.AsYouTypeOn && IsControlSpellChecked(sender as Control))
                {
                    UnRegisterControl(sender as Control);
                }
            }
        }

        /// <summary>
        /// Simple constructor
        /// </summary>
        public SpellCheckManager()
        {
        }

        /// <summary>
        /// Single instance of the SpellCheckManager.
        /// </summary>		
        private static SpellCheckManager mInstance;
    }
}
