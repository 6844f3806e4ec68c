using System;
using EnumType = System.Int16;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSpellChecker
{
	/// <summary>
	/// SpellOptions Class
	/// </summary>
	[ TypeConverter( typeof( System.ComponentModel.ExpandableObjectConverter ) ) ]
	public partial class SpellOptions : Infragistics.Shared.SubObjectBase
	{
		#region Private Vars

        private bool	allowCapitalizedWords		            = DEFAULT_AllowCapitalizedWords;
		private bool	allowCaseInsensitiveSuggestions			= DEFAULT_AllowCaseInsensitiveSuggestions;
		private bool	allowMixedCase				            = DEFAULT_AllowMixedCase;
		private bool	allowWordsWithDigits		            = DEFAULT_AllowWordsWithDigits;
		private bool	allowXml					            = DEFAULT_AllowXml;
		private bool	checkCompoundWords			            = DEFAULT_CheckCompoundWords;
		private bool	checkHyphenatedText			            = DEFAULT_CheckHyphenatedText;
		private int		considerationRange			            = DEFAULT_ConsiderationRange;
		private bool	includeUserDictionaryInSuggestions		= DEFAULT_IncludeUserDictionaryInSuggestions;
		private LanguageType    languageParser				= DEFAULT_LanguageParser;
        private bool    separateHyphenWords			            = DEFAULT_SeparateHyphenWords;
		private int		splitWordThreshold			            = DEFAULT_SplitWordThreshold;
		private SuggestionsMethod	suggestionMethod                = DEFAULT_SuggestionMethod;
        private bool	suggestSplitWords			            = DEFAULT_SuggestSplitWords;

		#endregion Private Vars

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public SpellOptions()
		{
		}

		#endregion Constructor

		#region Methods

		#region GetPropertyModifiedCount

		/// <summary>
		/// Counts the properties that differ from their defaults, so ShouldSerialize and ToString
		/// agree on what counts as modified. A property added to the class must be added here as
		/// well, or it will neither be persisted nor counted.
		/// </summary>
		private int GetPropertyModifiedCount()
		{
			int count = 0;

            if ( this.ShouldSerializeAllowCapitalizedWords() )
                count++;

            if (this.ShouldSerializeAllowCaseInsensitiveSuggestions())
                count++;

            if (this.ShouldSerializeAllowMixedCase())
                count++;

            if (this.ShouldSerializeAllowWordsWithDigits())
                count++;

            if (this.ShouldSerializeAllowXml())
                count++;

            if (this.ShouldSerializeCheckCompoundWords())
                count++;

            if (this.ShouldSerializeCheckHyphenatedText())
                count++;

            if (this.ShouldSerializeConsiderationRange())
                count++;

            if (this.ShouldSerializeIncludeUserDictionaryInSuggestions())
                count++;

            if (this.ShouldSerializeLanguageParser())
                count++;

            if (this.ShouldSerializeSeparateHyphenWords())
                count++;

            if (this.ShouldSerializeSplitWordThreshold())
                count++;

            if (this.ShouldSerializeSuggestionMethod())
                count++;

            if (this.ShouldSerializeSuggestSplitWords())
                count++;

			return count;
		}

		#endregion GetPropertyModifiedCount

		#region Reset

		/// <summary>
		/// Resets object to its default state.
		/// </summary>
        [EditorBrowsable( EditorBrowsableState.Never )]
		public virtual void Reset()
		{
			// Each Reset call goes through the property setter, so one change notification is
			// raised for each property that actually differed from its default.
			this.ResetAllowCapitalizedWords();
			this.ResetAllowCaseInsensitiveSuggestions();
			this.ResetAllowMixedCase();
			this.ResetAllowWordsWithDigits();
			this.ResetAllowXml();
			this.ResetCheckCompoundWords();
			this.ResetCheckHyphenatedText();
			this.ResetConsiderationRange();
			this.ResetIncludeUserDictionaryInSuggestions();
			this.ResetLanguageParser();
			this.ResetSeparateHyphenWords();
			this.ResetSplitWordThreshold();
			this.ResetSuggestionMethod();
			this.ResetSuggestSplitWords();
		}

		#endregion Reset

		#region ShouldSerialize

        [EditorBrowsable( EditorBrowsableState.Never )]
		public virtual bool ShouldSerialize()
		{
            // The designer persists this object only when at least one property differs from its
            // default.
            return ( this.GetPropertyModifiedCount() != 0 );
		}

		#endregion ShouldSerialize

		#region ToString

		public override string ToString()
		{
			// Shows an empty string when nothing is modified, and otherwise a localized count of
			// the modified properties, for example "3" when three properties differ.
			int count = this.GetPropertyModifiedCount();

			if ( count == 0 )
				return string.Empty;
			else if ( count == 1 )
				return Shared.SR.GetString("SpellOptionsToStringLiteral_1");
			else
				return Shared.SR.GetString("SpellOptionsToStringLiteral_2", count );
		}

		#endregion ToString

		#endregion Methods

		#region Properties

		#region Public

		#region AllowCapitalizedWords

		/// <summary>
		/// SpellCheck will flag words with capitalized letters - MultipleWords, Multiplewords, MULTIWORDS
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_SpellOptions_P_AllowCapitalizedWords")]
		public bool AllowCapitalizedWords
		{
			get
			{
				return this.allowCapitalizedWords;
			}

			set
			{
				// Notification is raised only on a real change, so setting a property to its
				// current value is silent.
				if ( this.allowCapitalizedWords != value )
				{
					this.allowCapitalizedWords = value;
                    this.NotifyPropChange( PropertyIds.AllowCapitalizedWords );
				}
			}
		}

		/// <summary>
		/// Returns true if the AllowCapitalizedWords should be persisted.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeAllowCapitalizedWords()
		{
			return(this.allowCapitalizedWords != DEFAULT_AllowCapitalizedWords);
		}

		/// <summary>
		/// Resets the AllowCapitalizedWords to its default value: DEFAULT_AllowCapitalizedWords.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetAllowCapitalizedWords()
		{
            // The guard keeps a reset from raising a notification when the value is already the
            // default.
            if ( this.allowCapitalizedWords != DEFAULT_AllowCapitalizedWords )
                this.AllowCapitalizedWords = DEFAULT_AllowCapitalizedWords;
		}
		#endregion AllowCapitalizedWords

		#region AllowCaseInsensitiveSuggestions

		/// <summary>
		/// SpellCheck will return suggestions ignoring case. The corrections ignoring case are place at the bottom of the suggested list along with the corrections that match the incorrect word's case.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_SpellOptions_P_AllowCaseInsensitiveSuggestions")]
		public bool AllowCaseInsensitiveSuggestions
		{
			get
			{
				return this.allowCaseInsensitiveSuggestions;
			}

			set
			{
                if (this.allowCaseInsensitiveSuggestions != value)
                {
                    this.allowCaseInsensitiveSuggestions = value;
                    this.NotifyPropChange(PropertyIds.AllowCaseInsensitiveSuggestions);
                }
			}
		}

		/// <summary>
		/// Returns true if the AllowCaseInsensitiveSuggestions should be persisted.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeAllowCaseInsensitiveSuggestions()
		{
			return(this.allowCaseInsensitiveSuggestions != DEFAULT_AllowCaseInsensitiveSuggestions);
		}

		/// <summary>
		/// Resets the AllowCaseInsensitiveSuggestions to its default value: DEFAULT_AllowCaseInsensitiveSuggestions.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetAllowCaseInsensitiveSuggestions()
		{
            if (this.allowCaseInsensitiveSuggestions != DEFAULT_AllowCaseInsensitiveSuggestions)
                this.AllowCaseInsensitiveSuggestions = DEFAULT_AllowCaseInsensitiveSuggestions;
		}
		#endregion AllowCaseInsensitiveSuggestions

		#region AllowMixedCase

		/// <summary>
		/// SpellCheck will flag words with mixed uppercase and lowercase letters - MultiPleWords, MuLTIple, MultiWOrds
		/// </summary>
		[LocalizedDescription("LD_SpellOptions_P_AllowMixedCase")]
		[LocalizedCategory("LC_Behavior")]
		public bool AllowMixedCase
		{
			get
			{
				return this.allowMixedCase;
			}

			set
			{
                if (this.allowMixedCase != value)
                {
                    this.allowMixedCase = value;
                    this.NotifyPropChange(PropertyIds.AllowMixedCase);
                }
			}
		}

		/// <summary>
		/// Returns true if the AllowMixedCase should be persisted.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeAllowMixedCase()
		{
			return(this.allowMixedCase != DEFAULT_AllowMixedCase);
		}

		/// <summary>
		/// Resets the AllowMixedCase to its default value: DEFAULT_AllowMixedCase.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetAllowMixedCase()
		{
            if (this.allowMixedCase != DEFAULT_AllowMixedCase)
                this.AllowMixedCase = DEFAULT_AllowMixedCase;
		}
		#endregion AllowMixedCase

		#region AllowWordsWithDigits

		/// <summary>
		/// SpellCheck will flag words that contains digits - Mu1tiple, 233Words
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_SpellOptions_P_AllowWordsWithDigits")]
		public bool AllowWordsWithDigits
		{
			get
			{
				return this.allowWordsWithDigits;
			}

			set
			{
                if (this.allowWordsWithDigits != value)
                {
                    this.allowWordsWithDigits = value;
                    this.NotifyPropChange(PropertyIds.AllowWordsWithDigits);
                }
			}
		}

		/// <summary>
		/// Returns true if the AllowWordsWithDigits should be persisted.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeAllowWordsWithDigits()
		{
			return(this.allowWordsWithDigits != DEFAULT_AllowWordsWithDigits);
		}

		/// <summary>
		/// Resets the AllowWordsWithDigits to its default value: DEFAULT_AllowWordsWithDigits.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetAllowWordsWithDigits()
		{
            if (this.allowWordsWithDigits != DEFAULT_AllowWordsWithDigits)
                this.AllowWordsWithDigits = DEFAULT_AllowWordsWithDigits;
		}
		#endregion AllowWordsWithDigits

		#region AllowXml

		/// <summary>
		/// SpellCheck will treat an opening bracket as a word boundary. This option is useful if your text contains XML fragments.
		/// </summary>
		[LocalizedDescription("LD_SpellOptions_P_AllowXml")]
		[LocalizedCategory("LC_Behavior")]
		public bool AllowXml
		{
			get
			{
				return this.allowXml;
			}

			set
			{
                if (this.allowXml != value)
                {
                    this.allowXml = value;
                    this.NotifyPropChange(PropertyIds.AllowXml);
                }
			}
		}

		/// <summary>
		/// Returns true if the AllowXml should be persisted.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeAllowXml()
		{
			return(this.allowXml != DEFAULT_AllowXml);
		}

		/// <summary>
		/// Resets the AllowXml to its default value: DEFAULT_AllowXml.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetAllowXml()
		{
            if (this.allowXml != DEFAULT_AllowXml)
                this.AllowXml = DEFAULT_AllowXml;
		}
		#endregion AllowXml

		#region CheckCompoundWords

		/// <summary>
		/// Option to specify whether you want to check for words not found in the dictionary that would actually be valid if certain words were joined by a hyphen or a space.  For example you type in sys tem and with this option checked SpellCheck would flag it as a possible error. SpellCheck is checking for words like check-in.
		/// </summary>
		[LocalizedDescription("LD_SpellOptions_P_CheckCompoundWords")]
		[LocalizedCategory("LC_Behavior")]
		public bool CheckCompoundWords
		{
			get
			{
				return this.checkCompoundWords;
			}

			set
			{
                if (this.checkCompoundWords != value)
                {
                    this.checkCompoundWords = value;
                    this.NotifyPropChange(PropertyIds.CheckCompoundWords);
                }
			}
		}

		/// <summary>
		/// Returns true if the CheckCompoundWords should be persisted.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeCheckCompoundWords()
		{
			return(this.checkCompoundWords != DEFAULT_CheckCompoundWords);
		}

		/// <summary>
		/// Resets the CheckCompoundWords to its default value: DEFAULT_CheckCompoundWords.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetCheckCompoundWords()
		{
            if (this.checkCompoundWords != DEFAULT_CheckCompoundWords)
                this.CheckCompoundWords = DEFAULT_CheckCompoundWords;
		}
		#endregion CheckCompoundWords

		#region CheckHyphenatedText

		/// <summary>
		/// SpellCheck will treat a hyphen as a separator when checking words (french-canadian, t-bone).
		/// </summary>
		[LocalizedDescription("LD_SpellOptions_P_CheckHyphenatedText")]
		[LocalizedCategory("LC_Behavior")]
		public bool CheckHyphenatedText
		{
			get
			{
				return this.checkHyphenatedText;
			}

			set
			{
                if (this.checkHyphenatedText != value)
                {
                    this.checkHyphenatedText = value;
                    this.NotifyPropChange(PropertyIds.CheckHyphenatedText);
                }
			}
		}

		/// <summary>
		/// Returns true if the CheckHyphenatedText should be persisted.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeCheckHyphenatedText()
		{
			return(this.checkHyphenatedText != DEFAULT_CheckHyphenatedText);
		}

		/// <summary>
		/// Resets the CheckHyphenatedText to its default value: DEFAULT_CheckHyphenatedText.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetCheckHyphenatedText()
		{
            if (this.checkHyphenatedText != DEFAULT_CheckHyphenatedText)
                this.CheckHyphenatedText = DEFAULT_CheckHyphenatedText;
		}
		#endregion CheckHyphenatedText

		#region ConsiderationRange

		/// <summary>
		/// ConsiderationRange specifies how many corrected words (suggested) will be displayed by SpellCheck in its user interface recommended range is 30 to 80
		/// </summary>
		[LocalizedDescription("LD_SpellOptions_P_ConsiderationRange")]
		[LocalizedCategory("LC_Behavior")]
		public int ConsiderationRange
		{
			get
			{
				return this.considerationRange;
			}

			set
			{
				// A negative value is replaced by the default of 80 instead of being rejected.
				// Zero is accepted as it is.
				if ( value < 0 )
					value = SpellOptions.DEFAULT_ConsiderationRange;

                if (this.considerationRange != value)
                {
                    this.considerationRange = value;
                    this.NotifyPropChange(PropertyIds.ConsiderationRange);
                }
			}
		}

		/// <summary>
		/// Returns true if the ConsiderationRange should be persisted.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeConsiderationRange()
		{
            // After the clamp on negative values, the field can never hold a negative number, so
            // this comparison is the only persistence rule.
            return (this.considerationRange != SpellOptions.DEFAULT_ConsiderationRange);
		}

		/// <summary>
		/// Resets the ConsiderationRange to its default value: DEFAULT_ConsiderationRange.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetConsiderationRange()
		{
            if (this.considerationRange != DEFAULT_ConsiderationRange)
                this.ConsiderationRange = DEFAULT_ConsiderationRange;
		}
		#endregion ConsiderationRange

		#region IncludeUserDictionaryInSuggestions

		/// <summary>
		/// SpellCheck will include some suggestions from the user dictionary
		/// </summary>
		[LocalizedDescription("LD_SpellOptions_P_IncludeUserDictionaryInSuggestions")]
		[LocalizedCategory("LC_Behavior")]
		public bool IncludeUserDictionaryInSuggestions
		{
			get
			{
				return this.includeUserDictionaryInSuggestions;
			}

			set
			{
                if (this.includeUserDictionaryInSuggestions != value)
                {
                    this.includeUserDictionaryInSuggestions = value;
                    this.NotifyPropChange(PropertyIds.IncludeUserDictionaryInSuggestions);
                }
			}
		}

		/// <summary>
		/// Returns true if the IncludeUserDictionaryInSuggestions should be persisted.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeIncludeUserDictionaryInSuggestions()
		{
			return(this.includeUserDictionaryInSuggestions != DEFAULT_IncludeUserDictionaryInSuggestions);
		}

		/// <summary>
		/// Resets the IncludeUserDictionaryInSuggestions to its default value: DEFAULT_IncludeUserDictionaryInSuggestions.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetIncludeUserDictionaryInSuggestions()
		{
            if (this.includeUserDictionaryInSuggestions != DEFAULT_IncludeUserDictionaryInSuggestions)
                this.IncludeUserDictionaryInSuggestions = DEFAULT_IncludeUserDictionaryInSuggestions;
		}
		#endregion IncludeUserDictionaryInSuggestions

		#region LanguageParser

		/// <summary>
		/// Specify the language of the text you are using SpellCheck to check for spelling errors.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_SpellOptions_P_LanguageParser")]
		public LanguageType LanguageParser
		{
			get
			{
				return this.languageParser;
			}

			set
			{
                if (this.languageParser != value)
                {
                    this.languageParser = value;
                    this.NotifyPropChange(PropertyIds.LanguageParser);
                }
			}
		}

		/// <summary>
		/// Returns true if the LanguageParser should be persisted.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeLanguageParser()
		{
			return(this.languageParser != DEFAULT_LanguageParser);
		}

		/// <summary>
		/// Resets the LanguageParser to its default value: DEFAULT_LanguageParser.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetLanguageParser()
		{
            if (this.languageParser != DEFAULT_LanguageParser)
                this.LanguageParser = DEFAULT_LanguageParser;
		}
		#endregion LanguageParser

		#region SeparateHyphenWords

		/// <summary>
		/// Perform a match on hyphens (or dashes) e.g. -, will suggest words with accents. Result for un-bene, will include words that have accents such as "bienvenu"
		/// </summary>
		[LocalizedDescription("LD_SpellOptions_P_SeparateHyphenWords")]
		[LocalizedCategory("LC_Behavior")]
		public bool SeparateHyphenWords
		{
			get
			{
				return this.separateHyphenWords;
			}

			set
			{
                if (this.separateHyphenWords != value)
                {
                    this.separateHyphenWords = value;
                    this.NotifyPropChange(PropertyIds.SeparateHyphenWords);
                }
			}
		}

		/// <summary>
		/// Returns true if the SeparateHyphenWords should be persisted.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeSeparateHyphenWords()
		{
			return(this.separateHyphenWords != DEFAULT_SeparateHyphenWords);
		}

		/// <summary>
		/// Resets the SeparateHyphenWords to its default value: DEFAULT_SeparateHyphenWords.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetSeparateHyphenWords()
		{
            if (this.separateHyphenWords != DEFAULT_SeparateHyphenWords)
                this.SeparateHyphenWords = DEFAULT_SeparateHyphenWords;
		}
		#endregion SeparateHyphenWords

		#region SplitWordThreshold

		/// <summary>
		/// The "minimum acceptable" word length that SpellCheck will attempt to split into valid words. The default value is 2.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_SpellOptions_P_SplitWordThreshold")]
		public int SplitWordThreshold
		{
			get
			{
				return this.splitWordThreshold;
			}

			set
			{
                // No range check is made here, so zero or a negative threshold is stored as given.
                if (this.splitWordThreshold != value)
                {
                    this.splitWordThreshold = value;
                    this.NotifyPropChange(PropertyIds.SplitWordThreshold);
                }
			}
		}

		/// <summary>
		/// Returns true if the SplitWordThreshold should be persisted.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeSplitWordThreshold()
		{
			return(this.splitWordThreshold != DEFAULT_SplitWordThreshold);
		}

		/// <summary>
		/// Resets the SplitWordThreshold to its default value: DEFAULT_SplitWordThreshold.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetSplitWordThreshold()
		{
            if (this.splitWordThreshold != DEFAULT_SplitWordThreshold)
                this.SplitWordThreshold = DEFAULT_SplitWordThreshold;
		}
		#endregion SplitWordThreshold

		#region SuggestionMethod

		/// <summary>
		/// SpellCheck compares words against entries of in the dictionary file using this method.  A Hashing method is faster but returns fewer results than an expansion method.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_SpellOptions_P_SuggestionMethod")]
		public SuggestionsMethod SuggestionMethod
		{
			get
			{
				return this.suggestionMethod;
			}

			set
			{
				if(this.suggestionMethod != value)
                {
					this.suggestionMethod = value;
                    this.NotifyPropChange(PropertyIds.SuggestionMethod);
                }
			}
		}

		/// <summary>
		/// Returns true if the SuggestionMethod should be persisted.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeSuggestionMethod()
		{
			return(this.suggestionMethod != DEFAULT_SuggestionMethod);
		}

		/// <summary>
		/// Resets the SuggestionMethod to its default value: DEFAULT_SuggestionMethod.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetSuggestionMethod()
		{
            if (this.suggestionMethod != DEFAULT_SuggestionMethod)
                this.SuggestionMethod = DEFAULT_SuggestionMethod;
		}
		#endregion SuggestionMethod

		#region SuggestSplitWords

		/// <summary>
		/// Indicates whether words will be separated into smaller words when a word is not found in the dictionary. E.g. the word maxdepth would be corrected to max depth when this option is checked.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_SpellOptions_P_SuggestSplitWords")]
		public bool SuggestSplitWords
		{
			get
			{
				return this.suggestSplitWords;
			}

			set
			{
                if ( this.suggestSplitWords != value )
				{
					this.suggestSplitWords = value;
                    this.NotifyPropChange(PropertyIds.SuggestSplitWords);
                }
			}
		}

		/// <summary>
		/// Returns true if the SuggestSplitWords should be persisted.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeSuggestSplitWords()
		{
			return(this.suggestSplitWords != DEFAULT_SuggestSplitWords);
		}

		/// <summary>
		/// Resets the SuggestSplitWords to its default value: DEFAULT_SuggestSplitWords.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetSuggestSplitWords()
		{
            if (this.suggestSplitWords != DEFAULT_SuggestSplitWords)
                this.SuggestSplitWords = DEFAULT_SuggestSplitWords;
		}
		#endregion SuggestSplitWords

		#endregion Public

		#region Constants

		/// <summary>
		/// These constants drive the field initializers, the Reset methods and the ShouldSerialize
		/// methods together. Changing one value changes all three, and it changes which values
		/// already-saved settings are treated as defaults.
		/// </summary>
		private const bool				DEFAULT_AllowCapitalizedWords		= false;
		private const bool				DEFAULT_AllowCaseInsensitiveSuggestions	 = true;
		private const bool				DEFAULT_AllowMixedCase				= false;
		private const bool				DEFAULT_AllowWordsWithDigits		= false;
		private const bool				DEFAULT_AllowXml					= true;
		private const bool				DEFAULT_CheckCompoundWords			= false;
		private const bool				DEFAULT_CheckHyphenatedText			= true;
		/// <summary>
		/// This default is also the value that replaces negative input to ConsiderationRange.
		/// </summary>
		private const int				DEFAULT_ConsiderationRange			= 80;
		private const bool				DEFAULT_IncludeUserDictionaryInSuggestions	= true;
		private const LanguageType		DEFAULT_LanguageParser				= LanguageType.English;
		private const bool				DEFAULT_SeparateHyphenWords			= false;
		private const int				DEFAULT_SplitWordThreshold			= 2;
		private const SuggestionsMethod	DEFAULT_SuggestionMethod			= SuggestionsMethod.HashingSuggestions;
		private const bool				DEFAULT_SuggestSplitWords			= true;

		#endregion Constants

		#endregion Properties
	}
}
