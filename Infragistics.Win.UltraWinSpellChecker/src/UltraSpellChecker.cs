/*
 * Holds the spell checker's configuration and the state that the other parts of the class share.
 * Per-instance hashtables track the settings attached to each control, the target wrapper and
 * as-you-type manager for each underlying target, and the modeless dialogs that are open. A static
 * table records which checker has enabled each control, across all instances. Property setters
 * store the new value and then raise a property-change notification. The validating hook at the
 * end chooses a modal or a modeless dialog from the mode flags and ShowDialogsModal.
 */
namespace Infragistics.Win.UltraWinSpellChecker
{
    using Infragistics.Shared;
    using Infragistics.Win.AppStyling;
    using Infragistics.Win.UltraWinSpellChecker.Design;
    using Infragistics.Win.UltraWinSpellChecker.FrameWorkSpecific;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Security;
    using System.Security.Policy;
    using System.Windows.Forms;

    [ToolboxBitmap(typeof(UltraSpellChecker), "ToolboxBitmaps.CLR1.UltraSpellChecker.bmp"),
    LocalizedDescription("LD__P_UltraSpellChecker"), Designer(typeof(UltraSpellCheckerDesigner)), ProvideProperty("SpellCheckerSettings", typeof(Control)), ToolboxItemFilter("System.Windows.Forms", ToolboxItemFilterType.Allow), DefaultProperty("Mode"), DefaultEvent("SpellChecking"), UltraLicense("UltraSpellChecker"), LicenseProvider(typeof(UltraLicenseProvider))]
    public partial class UltraSpellChecker : UltraStylableComponent, IUltraSpellChecker, IExtenderProvider, ISupportInitialize, IUltraLicensedComponent
    {
        // Fields
        private const string DEFAULT_Dictionary = null;
        private const SpellCheckingMode DEFAULT_Mode = Infragistics.Win.UltraWinSpellChecker.SpellCheckingMode.DialogOnValidatingAndAsYouType;
        private const bool DEFAULT_ShowDialogsModal = true;
        internal const UnderlineErrorsStyle DEFAULT_UnderlineSpellingErrorStyleResolved = UnderlineErrorsStyle.Squiggle;
        private const int DEFAULT_UnderlineYOffset = 0;
        internal static readonly Color DEFAULT_UnderlineSpellingErrorColorResolved = Color.Red;
        private const string DEFAULT_UserDictionary = null;
        /// <summary>
        /// Shared by every instance: maps a control to the one checker that currently has it
        /// enabled, so enabling the control in one checker disables it in another.
        /// </summary>
        private static Hashtable enabledControls = new Hashtable();
        private SpellOptions spellOptions;
        private IgnoredWordsCollection ignoredWords;
        private ICheckerEngine spellChecker;
        private UltraLicense license;
        private ContainerControl containingControl;
        private SubObjectPropChangeEventHandler subObjectPropChangeHandler;
        private string dictionary = null;
        private SpellCheckingMode mode = Infragistics.Win.UltraWinSpellChecker.SpellCheckingMode.DialogOnValidatingAndAsYouType;
        private bool showDialogsModal = true;
        /// <summary>
        /// Color.Empty means unset; UnderlineSpellingErrorColorResolved then falls back to app
        /// styling or to red.
        /// </summary>
        private Color underlineSpellingErrorColor = Color.Empty;
        /// <summary>
        /// Default means unset; UnderlineSpellingErrorStyleResolved then falls back to app styling
        /// or to Squiggle.
        /// </summary>
        private UnderlineErrorsStyle underlineSpellingErrorStyle = UnderlineErrorsStyle.Default;
        private string userDictionary = null;
        /// <summary>
        /// Maps each extended control to its SpellCheckerSettings. Disabled settings stay here too,
        /// so ShouldSerializeSpellCheckerSettings can still find them.
        /// </summary>
        private Hashtable spellCheckedControls = new Hashtable();
        /// <summary>
        /// Keyed by the object GetUnderlyingSpellCheckTarget returns, not the object a caller
        /// passes, so an editor control and its editor share one ISpellCheckTarget entry.
        /// </summary>
        private Hashtable targets = new Hashtable();
        /// <summary>
        /// Uses the same keys as targets; ResolveSpellCheckTargetImplementation and
        /// RemoveSpellCheckTargetImplementation add and remove an entry here together with its
        /// target.
        /// </summary>
        private Hashtable asYouTypeManagers = new Hashtable();
        /// <summary>
        /// Underlying targets that ShowSpellCheck registered only for one modeless dialog; each is
        /// unregistered when its dialog closes or when no errors are found.
        /// </summary>
        private ArrayList targetsToRemoveOnSpellCheckClose = new ArrayList();
        /// <summary>
        /// Keyed by the ISpellCheckTarget wrapper, so a second ShowSpellCheck call for the same
        /// target finds the open dialog and activates it.
        /// </summary>
        private Hashtable modelessDialogs = new Hashtable();
        private SpellCheckerEventManager eventManager = null;
        /// <summary>
        /// Keys into the component's Events list; each event's add, remove and raise code uses the
        /// same object.
        /// </summary>
        private static readonly object EVENT_NOERRORSFOUND = new object();
        private static readonly object EVENT_SPELLCHECKDIALOGCLOSED = new object();
        private static readonly object EVENT_SPELLCHECKDIALOGOPENING = new object();
        private static readonly object EVENT_SPELLCHECKED = new object();
        private static readonly object EVENT_SPELLCHECKING = new object();
        private static readonly object EVENT_SPELLERROR = new object();
        private static readonly object EVENT_WORDCORRECTED = new object();
        /// <summary>
        /// True between BeginInit and EndInit.
        /// </summary>
        internal bool initializing = false;
        internal bool isDisposing = false;
        // Properties
        [LocalizedCategory("LC_Design"), Editor(typeof(AboutDialogEditor), typeof(UITypeEditor)), DesignOnly(true), LocalizedDescription("LD_UltraSpellChecker_P_About"), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ParenthesizePropertyName(true)]
        public object About
        {
            // The value is always null; the attributes attach the design-time about editor.
            get
            {
                return null;
            }
        }
        protected internal IgnoredWordsCollection IgnoredWords
        {
            get
            {
                // Created on first access, so callers never see a null collection.
                if (this.ignoredWords == null)
                {
                    this.ignoredWords = new IgnoredWordsCollection();
                }
                return this.ignoredWords;
            }
        }
        [LocalizedDescription("LD_UltraSpellChecker_P_UnderlineSpellingErrorStyle"), DefaultValue(UnderlineErrorsStyle.Default), LocalizedCategory("LC_Behavior")]
        public UnderlineErrorsStyle UnderlineSpellingErrorStyle
        {
            get
            {
                return this.underlineSpellingErrorStyle;
            }
            set
            {
                if (this.underlineSpellingErrorStyle != value)
                {
                    // The style cache is dirtied before the new value is stored, so the resolved
                    // style is computed again instead of coming from the cache.
                    StyleUtils.DirtyCachedPropertyVals(this);
                    this.underlineSpellingErrorStyle = value;
                    base.NotifyPropChange(Infragistics.Win.UltraWinSpellChecker.PropertyIds.UnderlineSpellingErrorStyle);
                }
            }
        }


        // Methods
        internal static void EnsureTextIsSingleWord(string text, string argumentName)
        {
            // Null or empty input is rejected first. Then each character of the trimmed text must
            // be a letter, a digit, a hyphen or an apostrophe: "don't" and " re-use " pass, while
            // "two words" fails on the space.
            if ((text == null) || (text.Length == 0))
            {
                throw new ArgumentException(SR.GetString("LE_ArgumentException_1"), argumentName);
            }
            foreach (char ch in text.Trim())
            {
                if (!char.IsLetterOrDigit(ch) && ((ch != '-') && (ch != '\'')))
                {
                    throw new ArgumentException(SR.GetString("LE_ArgumentException_2"), argumentName);
                }
            }
        }


        private void OnSpellCheckTargetValidating(object sender)
        {
            // Both the Validating and the Leave handler call this; it does nothing unless the
            // DialogOnValidating bit is set in mode.
            if ((this.mode & Infragistics.Win.UltraWinSpellChecker.SpellCheckingMode.DialogOnValidating) != Infragistics.Win.UltraWinSpellChecker.SpellCheckingMode.None)
            {
                if (this.showDialogsModal)
                {
                    // The modal dialog runs synchronously inside the focus event.
                    this.ShowSpellCheckDialog(sender);
                }
                else
                {
                    // The modeless path posts the dialog through BeginInvoke and returns at once.
                    this.ShowSpellCheckInternal(sender);
                }
            }
        }

    }
}
