using System;
using System.Text;
using System.Resources;
using System.Reflection;
using System.Text.RegularExpressions;
using TalraBex.ConfigLibrary;
using TalraBex.Utils.Trace;
using System.Globalization;
using System.Linq;
using System.Collections.Specialized;

namespace TalraBex.Language
{
	/// <summary>
	/// Class to manage the string resources
	/// </summary>
	public class StringCache
	{
		private ResourceManager mInvarManager;
		private ResourceManager mVarManager;
		private NameValueCollection mCustomItemNames;
		private eLanguageMode mLanguageMode;

		/// <summary>
		/// Singleton class pattern
		/// </summary>
		private StringCache()
		{
			Trace.Write(eTraceLevel.Verbose, "In: StringCache.StringCache");

			Trace.Write(eTraceLevel.Debug, "Constructing resource managers from embedded resources.");

			mInvarManager = new ResourceManager("TalraBex.Language.Resx.Invariant.Invariant", Assembly.GetExecutingAssembly());
			mVarManager = new ResourceManager("TalraBex.Language.Resx.Variable.Variable", Assembly.GetExecutingAssembly());

			Trace.Write(eTraceLevel.Debug, "Getting language mode from config...");
			//get languagemode
			eLanguageMode defaultMode = eLanguageMode.Normal;
			int defaultModeInt = (int)defaultMode;
			// Values outside eLanguageMode fall back to Normal, so a bad config entry never
			// reaches the mode checks.
			int languageModeValue = Config.Instance.ReadInt("LanguageMode", "", defaultModeInt);
			if (Enum.IsDefined(typeof(eLanguageMode), languageModeValue))
				mLanguageMode = (eLanguageMode)languageModeValue;
			else
				mLanguageMode = defaultMode;

			mCustomItemNames = new NameValueCollection();
            Trace.Write(eTraceLevel.Verbose, "Out: StringCache.StringCache");
		}

		/// <summary>
		/// Built once by the static initializer, so resource managers and language mode are fixed
		/// for the process lifetime.
		/// </summary>
		private static readonly StringCache mInstance = new StringCache();

		/// <summary>
		/// Singleton instance.
		/// </summary>
		public static StringCache Instance
		{
			get
			{
				Trace.Write(eTraceLevel.Excessive, "In: StringCache.Instance");
				return mInstance;
			}
		}


		/// <summary>
		/// Return a string from the cache.
		/// </summary>
		/// <param name="xiTag">The unique string identifier.</param>
		/// <returns>
		/// The instance of the string or the tag itself if the string is not found.
		/// </returns>
		public string this[string xiTag]
		{
			get
			{
				return GetString(xiTag);
			}
		}

		/// <summary>
		/// The first number of the program's own numbered strings.
		/// </summary>
		public const int USER_GENERATED = 0;

		/// <summary>
		/// Named keys of the string table that the dialogues look up through the cache.
		/// </summary>
		public const string CANCEL = TalraBex.Constants.Language.Tags.DIALOGUE_CANCEL_TAG;
		public const string CLOSE = TalraBex.Constants.Language.Tags.DIALOGUE_CLOSE_TAG;
		public const string TimelineDefaultEventWidth = "TimelineDefaultEventWidth";
		public const string TimelineDefaultMeetingRowHeight = "TimelineDefaultMeetingRowHeight";
		public const string TimelineDefaultMilestoneRowHeight = "TimelineDefaultMilestoneRowHeight";
		public const string TimelinePercentageEventWidth = "TimelinePercentageEventWidth";
		public const string TimelinePercentageRowHeight = "TimelinePercentageRowHeight";
		public const string TimelineEventsExpanation = "TimelineEventsExpanation";
		public const string TimelineDatesExpanation = "TimelineDatesExpanation";
		public const string TimelineDatesFooter = "TimelineDatesFooter";
		public const string EvidenceChainShowProcessNumbers = "EvidenceChainShowProcessNumbers";
		public const string EvidenceChainShowProcessLabels = "EvidenceChainShowProcessLabels";

		/// <summary>
		/// Numbered strings are held under their number written with five digits, e.g. "04260".
		/// </summary>
		public string this[int xiTag]
		{
			get
			{
				return GetString(xiTag.ToString("D5"));
			}
		}

		/// <summary>
		/// The numbered string, as the indexer gives it.
		/// </summary>
		public string GetString(int xiTag)
		{
			return this[xiTag];
		}

		/// <summary>
		/// Custom item names to replace on language screens.
		/// </summary>
		public NameValueCollection CustomItemNames
		{
			get
			{
				return mCustomItemNames;
			}
			set
			{
				mCustomItemNames = value;
			}
		}

		/// <summary>
		/// Looks up a string and replaces its tokens.
		/// </summary>
		/// 
		/// <param name="xiTag">The unique string identifier.</param>
		/// <returns>
		/// The instance of the string or the tag itself if the string is not found.
		/// </returns>
		public string GetString(string xiTag)
		{
			Trace.Write(eTraceLevel.Debug, "In: StringCache.GetString");

			String lString;

			// Check to see if we want to display tokens.
			if(mLanguageMode == eLanguageMode.Normal)
			{
				Trace.Write(eTraceLevel.Debug, "Language mode was normal");

				// Get the tokenised string. 
				Trace.Write(eTraceLevel.Debug, "Calling TokenisedString");
				String lTokenisedString = TokenisedString(xiTag); 

				// Replace the tokens we find.
				Trace.Write(eTraceLevel.Debug, "Calling ReplaceTokens");
				lString = ReplaceTokens(lTokenisedString);
			}
			else
			{
				// Just return the tokens.
				lString = xiTag;
			}
			Trace.Write(eTraceLevel.Debug, "Out: StringCache.GetString");
			return lString;
		}

		/// <summary>
		/// Change a string to the Sentence format.
		/// </summary>
		/// <param name="xiSentence">Sentence to change.</param>
		/// <returns>New Sentence</returns>
		public string SentenceString(String xiSentence)
		{
			Trace.Write(eTraceLevel.Verbose, "In: StringCache.SentenceString");
			
			// Convert the string to an array of chars.
			char[] lStringArray = xiSentence.ToCharArray();
			// For each character to in the string.
			for (int j = 0; j < lStringArray.Length; j++)
			{
				// If this is the first character in the 
				// string being capitalised and the character
				// is lower case, make it upper case.
				if (j == 0 && Char.IsLower(lStringArray[j]))
				{
					lStringArray[j] = Char.ToUpper(lStringArray[j]);
				}
				// If this character does not equal 
				// the first character and the current character
				// is upper case, make it lower case.
				else if (j != 0 && Char.IsUpper(lStringArray[j]))
				{
					lStringArray[j] = Char.ToLower(lStringArray[j]);
				}
			}

            Trace.Write(eTraceLevel.Verbose, "Out: StringCache.SentenceString");
				
			return new string(lStringArray);
		}

		/// <summary>
		/// Looks up the tokenised string for a tag.
		/// </summary>
		/// 
		/// <param name="xiTag">The string tag to be looked up in the string tables.</param>
		/// 
		/// <returns>
		/// The tokenised string if one was found, otherwise return the xiTag.
		/// </returns>
		private string TokenisedString(string xiTag)
		{
			Trace.Write(eTraceLevel.Debug, "In: StringCache.TokenisedString");
			
			Trace.Write(eTraceLevel.Excessive, string.Format("Tag: {0}", xiTag));
			string lTokenisedString = ((mInvarManager.GetString(xiTag)) ?? String.Empty);
			// A stored empty string and a missing key both produce an empty lookup result; this
			// checks the invariant resource set so an empty entry stays empty and only a truly
			// absent key falls back to the tag.
			if (String.IsNullOrEmpty(lTokenisedString) && !mInvarManager.GetResourceSet(new CultureInfo(String.Empty), true, true).ContainsKey(xiTag))
			{
				Trace.Write(eTraceLevel.Notice, "Could not find tokenised string(" + xiTag + ").");
				lTokenisedString = xiTag;
			}
			Trace.Write(eTraceLevel.Debug, "Out: StringCache.TokenisedString");
			return lTokenisedString;
		}

		private string ReplaceTokens(string xiTokenisedString)
		{
			Trace.Write(eTraceLevel.Debug, "In: StringCache.ReplaceTokens");
			
			string lString = xiTokenisedString;

			Trace.Write(eTraceLevel.Debug, "Getting CultureInfo for current thread.");
			CultureInfo lCurrentCulture = CultureInfo.CurrentCulture;

			Trace.Write(eTraceLevel.Debug, "Getting ResourceSet for current thread.");
			ResourceSet lResourceSet = mVarManager.GetResourceSet(lCurrentCulture,true, true);

			// Lazy match between percent signs, so "%A% and %B%" yields "%A%" and "%B%", not one
			// match spanning both; a lone percent sign produces no match.
			MatchCollection lMatches = Regex.Matches(xiTokenisedString, "%[^%]*?%");

			Trace.Write(eTraceLevel.Debug, "Iterating over matches.");
			// Matches come from the original string, while replacements go into lString; each
			// Replace swaps every copy of that token at once, so a repeated token is simply
			// replaced again with no effect.
			foreach (Match lMatch in lMatches)
			{
				String lTokenValue = TokenValue(lMatch.ToString(), lResourceSet);
				// A replacement value that itself holds "%X%" is not expanded, since matches were
				// taken before any replacement.
				lString = lString.Replace(lMatch.ToString(), lTokenValue);
			}
			Trace.Write(eTraceLevel.Debug, "Out: StringCache.ReplaceTokens");
			
			return lString;
		}

		/// <summary>
		/// Returns the custom name if one is set, otherwise the culture's resource value, otherwise
		/// the token unchanged with its percent signs, so unresolved tokens stay visible.
		/// </summary>
		private string TokenValue(string xiToken, ResourceSet lResourceSet)
		{
			Trace.Write(eTraceLevel.Debug, "In: StringCache.TokenValue");
			string lValue = null;
			// Strips every percent sign, so "%ITEM%" becomes the key "ITEM".
			string lTokenKey = xiToken.Replace("%", "");
			if (CustomItemsContainsKey(lTokenKey))
			{
				lValue = mCustomItemNames[lTokenKey];
			}
			else
			{
				Trace.Write(eTraceLevel.Debug, "Finding a string to replace token.");
				// An empty resource value is a valid replacement; only a missing key counts as not
				// found.
				lValue = lResourceSet.GetStringSafe(lTokenKey);
				if (lValue == null)
				{
					Trace.Write(eTraceLevel.Notice, "Could not find Token (" + lTokenKey + ") value. ");
					lValue = xiToken;
				}
			}
			Trace.Write(eTraceLevel.Debug, "Out: StringCache.TokenValue");			
			return lValue;
		}

		/// <summary>
		/// Ignores CustomItemNames, giving the resource value a token would have without any custom
		/// override, or the key itself if absent.
		/// </summary>
		public string OriginalTokenValue(string xiTokenKey)
		{
			Trace.Write(eTraceLevel.Verbose, "In: StringCache.OriginalTokenValue");
			CultureInfo lCurrentCulture = CultureInfo.CurrentCulture;
			ResourceSet lResourceSet = Instance.mVarManager.GetResourceSet(lCurrentCulture, true, true);
			string lTokenValue = lResourceSet.GetStringSafe(xiTokenKey) ?? xiTokenKey;
			Trace.Write(eTraceLevel.Verbose, "Out: StringCache.OriginalTokenValue");
			return lTokenValue;
		}

		/// <summary>
		/// Gets the token dictionary info for a token key.
		/// </summary>
		/// <param name="xiTokenKey">The key for the token found in TokenDictionary.resx</param>
		/// <returns>Struct containing various info on the token in the tokendicitonary.</returns>
		public VarLanguageItem GetVarLanguageItem(string xiTokenKey)
		{
			Trace.Write(eTraceLevel.Verbose, "In: StringCache.GetLanguageItem");
			// Default returned when any of the three entries is missing: no value, hidden set to
			// true, no related text.
			VarLanguageItem lItem = new VarLanguageItem(xiTokenKey, null, true, null);
			CultureInfo lCurrentCulture = CultureInfo.CurrentCulture;
			ResourceSet lResourceSet = Instance.mVarManager.GetResourceSet(lCurrentCulture, true, true);

			object lKeyValue = lResourceSet.GetObjectSafe(xiTokenKey);
			object lHiddenKeyValue = lResourceSet.GetObjectSafe(xiTokenKey + "_HIDDEN");
			string lRelatesToKeyValue = lResourceSet.GetStringSafe(xiTokenKey + TokenDictionary.RELATES_TO_SUFFIX);

			// All three entries must exist; a found item is reported as hidden when its hidden
			// entry holds true.
			if (lKeyValue is string && lHiddenKeyValue != null && lRelatesToKeyValue != null)
			{
				// The related key goes through the indexer, so in Translation mode RelatesTo holds
				// that key rather than resolved text.
				bool lHidden = lHiddenKeyValue is bool ? (bool)lHiddenKeyValue : String.Equals(lHiddenKeyValue.ToString().Trim(), "true", StringComparison.OrdinalIgnoreCase);
				lItem = new VarLanguageItem(xiTokenKey, (string)lKeyValue, lHidden, this[lRelatesToKeyValue]);
			}
			Trace.Write(eTraceLevel.Verbose, "Out: StringCache.GetLanguageItem");
			return lItem;
		}

		/// <summary>
		/// Struct to encapsulate various info about a given token from src/lib/Language/Resx/Variable/TokenDictonary.resx
		/// </summary>
		public struct VarLanguageItem
		{
			/// <summary>
			/// XXX_TOKEN key in TokenDictonary.resx 
			/// </summary>
			private string mKey;

			/// <summary>
			/// Localized value of corresponding item key in TokenDictonary.resx 
			/// </summary>
			private string mValue;

			/// <summary>
			/// Correstponding KEY_TOKEN_HIDDEN key in TokenDictonary.resx file
			/// </summary>
			private bool mHidden;

			/// <summary>
			/// Value assosiated with the corresponging REALTES_TO key in TokenDictonary.resx.
			/// </summary>
			private string mRelatesTo;

			public VarLanguageItem(string xiKey, string xiValue, bool xiHidden, string xiRelatesTo)
			{
				this.mKey = xiKey;
				this.mValue = xiValue;
				this.mHidden = xiHidden;
				this.mRelatesTo = xiRelatesTo;
			}
			public string Key
			{
				get
				{
					return this.mKey;
				}
			}
			public string Value
			{
				get
				{
					return this.mValue;
				}
			}
			public bool Hidden
			{
				get
				{
					return this.mHidden;
				}
			}
			public string RelatesTo
			{
				get
				{
					return this.mRelatesTo;
				}
			}
		}

		private bool CustomItemsContainsKey(string xiKey)
		{
			// Exact, case-sensitive comparison over all keys, unlike the collection's own indexer
			// lookup.
			return mCustomItemNames.AllKeys.Any(lKey => lKey == xiKey);
		}
	}
}
