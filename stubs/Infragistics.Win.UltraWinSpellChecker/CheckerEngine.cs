// Stand-in for the checking engine of the spell checker component (ICheckerEngine, SpellChecker, BadWord, DictFile;
// UltraSpellChecker_Methods.cs names them without importing FrameWorkSpecific), which UltraSpellChecker calls but the partial source does not hold.
// Plain behaviour: a dictionary is a text file with one word a line; a user dictionary is the same and takes
// added words; a word is misspelt when neither holds it; suggestions are dictionary words within two edits
// (or with the same sound code), and known word pairs when a word can be split. Without a main dictionary
// the engine knows no language and reports no word as misspelt.
using System;
using System.Collections;
using System.IO;
using System.Text;
using Infragistics.Win.UltraWinSpellChecker.FrameWorkSpecific;

namespace Infragistics.Win.UltraWinSpellChecker
{
	/// <summary>
	/// A misspelt word found by the engine, with its place in the checked text.
	/// </summary>
	public class BadWord
	{
		private string word;
		private int startPosition;

		public BadWord(string word, int startPosition)
		{
			this.word = word;
			this.startPosition = startPosition;
		}

		public string Word
		{
			get { return this.word; }
		}

		public int StartPosition
		{
			get { return this.startPosition; }
		}

		public int EndPosition
		{
			get { return this.startPosition + this.word.Length - 1; }
		}
	}

	/// <summary>
	/// A word list read from a file, one word a line; blank lines are skipped.
	/// </summary>
	public class DictFile
	{
		private string fileName;
		private Hashtable words = new Hashtable();
		private Hashtable lowerWords = new Hashtable();

		public DictFile(string fileName)
		{
			this.fileName = fileName;
			if (fileName != null && fileName.Length > 0 && File.Exists(fileName))
			{
				foreach (string line in File.ReadAllLines(fileName))
					this.AddWord(line);
			}
		}

		public string FileName
		{
			get { return this.fileName; }
		}

		public int Count
		{
			get { return this.words.Count; }
		}

		internal ICollection Words
		{
			get { return this.words.Keys; }
		}

		internal bool AddWord(string word)
		{
			word = word == null ? string.Empty : word.Trim();
			if (word.Length == 0 || this.words.ContainsKey(word))
				return false;
			this.words[word] = word;
			this.lowerWords[word.ToLower()] = word;
			return true;
		}

		internal bool RemoveWord(string word)
		{
			if (word == null || !this.words.ContainsKey(word))
				return false;
			this.words.Remove(word);
			this.lowerWords.Remove(word.ToLower());
			foreach (string other in this.words.Keys)
			{
				if (string.Compare(other, word, true) == 0)
					this.lowerWords[other.ToLower()] = other;
			}
			return true;
		}

		internal bool Contains(string word)
		{
			return this.words.ContainsKey(word);
		}

		internal bool ContainsIgnoreCase(string word)
		{
			return this.lowerWords.ContainsKey(word.ToLower());
		}
	}

	public interface ICheckerEngine
	{
		AdvancedTextBoundary TextBoundary { get; }
		DictFile DictFile { get; set; }
		bool AllowCaseInsensitiveSuggestions { get; set; }
		bool AllowMixedCase { get; set; }
		bool AllowWordsWithDigits { get; set; }
		bool AllowXML { get; set; }
		bool CheckCompoundWords { get; set; }
		bool CheckHyphenatedText { get; set; }
		LanguageType LanguageParser { get; set; }
		int SplitWordThreshold { get; set; }
		bool SuggestSplitWords { get; set; }
		void SetAllowCapitalizedWords(bool value);
		void SetConsiderationRange(int value);
		void SetIncludeUserDictionaryInSuggestions(bool value);
		void SetSeparateHyphenWords(bool value);
		void SetSuggestionsMethod(SuggestionsMethod value);
		void SetUserDictionary(string fileName);
		bool AddWord(string word);
		bool RemoveWord(string word);
		void Check(string text);
		BadWord NextBadWord();
		ICollection FindSuggestions();
	}

	/// <summary>
	/// The engine: Check finds the misspelt words of a text; NextBadWord then hands them out one
	/// by one, and FindSuggestions gives the suggestions for the one last handed out.
	/// </summary>
	public class SpellChecker : ICheckerEngine
	{
		private AdvancedTextBoundary textBoundary = new AdvancedTextBoundary();
		private DictFile dictFile;
		private DictFile userDictFile = new DictFile(null);
		private string userDictionaryFileName;
		private bool allowCapitalizedWords;
		private bool allowCaseInsensitiveSuggestions = true;
		private bool allowMixedCase;
		private bool allowWordsWithDigits;
		private bool allowXML = true;
		private bool checkCompoundWords;
		private bool checkHyphenatedText = true;
		private int considerationRange = 80;
		private bool includeUserDictionaryInSuggestions = true;
		private LanguageType languageParser = LanguageType.English;
		private bool separateHyphenWords;
		private int splitWordThreshold = 2;
		private SuggestionsMethod suggestionsMethod = SuggestionsMethod.HashingSuggestions;
		private bool suggestSplitWords = true;

		private ArrayList badWords = new ArrayList();
		private int nextBadWordIndex;
		private BadWord currentBadWord;

		public AdvancedTextBoundary TextBoundary { get { return this.textBoundary; } }

		public DictFile DictFile
		{
			get { return this.dictFile; }
			set { this.dictFile = value; }
		}

		public bool AllowCaseInsensitiveSuggestions { get { return this.allowCaseInsensitiveSuggestions; } set { this.allowCaseInsensitiveSuggestions = value; } }
		public bool AllowMixedCase { get { return this.allowMixedCase; } set { this.allowMixedCase = value; } }
		public bool AllowWordsWithDigits { get { return this.allowWordsWithDigits; } set { this.allowWordsWithDigits = value; } }
		public bool AllowXML { get { return this.allowXML; } set { this.allowXML = value; } }
		public bool CheckCompoundWords { get { return this.checkCompoundWords; } set { this.checkCompoundWords = value; } }
		public bool CheckHyphenatedText { get { return this.checkHyphenatedText; } set { this.checkHyphenatedText = value; } }
		public LanguageType LanguageParser { get { return this.languageParser; } set { this.languageParser = value; } }
		public int SplitWordThreshold { get { return this.splitWordThreshold; } set { this.splitWordThreshold = value; } }
		public bool SuggestSplitWords { get { return this.suggestSplitWords; } set { this.suggestSplitWords = value; } }

		public void SetAllowCapitalizedWords(bool value) { this.allowCapitalizedWords = value; }
		public void SetConsiderationRange(int value) { this.considerationRange = value; }
		public void SetIncludeUserDictionaryInSuggestions(bool value) { this.includeUserDictionaryInSuggestions = value; }
		public void SetSeparateHyphenWords(bool value) { this.separateHyphenWords = value; }
		public void SetSuggestionsMethod(SuggestionsMethod value) { this.suggestionsMethod = value; }

		/// <summary>
		/// Loads the user dictionary from the file (if it exists); added words are written back to it.
		/// </summary>
		public void SetUserDictionary(string fileName)
		{
			this.userDictionaryFileName = fileName;
			this.userDictFile = new DictFile(fileName);
		}

		public bool AddWord(string word)
		{
			if (!this.userDictFile.AddWord(word))
				return false;
			this.SaveUserDictionary();
			return true;
		}

		public bool RemoveWord(string word)
		{
			if (!this.userDictFile.RemoveWord(word))
				return false;
			this.SaveUserDictionary();
			return true;
		}

		private void SaveUserDictionary()
		{
			if (this.userDictionaryFileName == null || this.userDictionaryFileName.Length == 0)
				return;
			ArrayList words = new ArrayList(this.userDictFile.Words);
			words.Sort(StringComparer.Ordinal);
			File.WriteAllLines(this.userDictionaryFileName, (string[])words.ToArray(typeof(string)));
		}

		public void Check(string text)
		{
			this.badWords.Clear();
			this.nextBadWordIndex = 0;
			this.currentBadWord = null;
			if (text == null || this.dictFile == null)
				return;

			int pos = 0;
			while (pos < text.Length)
			{
				char ch = text[pos];
				if (this.allowXML && ch == '<')
				{
					int close = text.IndexOf('>', pos + 1);
					if (close > pos)
					{
						pos = close + 1;
						continue;
					}
				}
				if (!SimpleTextBoundary.IsWordChar(ch))
				{
					pos++;
					continue;
				}
				int start = pos;
				while (pos < text.Length && SimpleTextBoundary.IsWordChar(text[pos]))
					pos++;
				// Apostrophes at the ends quote the word; they are not part of it.
				int wordStart = start, wordEnd = pos;
				while (wordStart < wordEnd && text[wordStart] == '\'')
					wordStart++;
				while (wordEnd > wordStart && text[wordEnd - 1] == '\'')
					wordEnd--;
				if (wordEnd <= wordStart)
					continue;
				bool hyphenated = (start > 0 && text[start - 1] == '-') || (pos < text.Length && text[pos] == '-');
				if (hyphenated && !this.checkHyphenatedText)
					continue;
				string word = text.Substring(wordStart, wordEnd - wordStart);
				if (!this.IsWordCorrect(word))
					this.badWords.Add(new BadWord(word, wordStart));
			}
		}

		private bool IsWordCorrect(string word)
		{
			bool hasDigit = false, hasLetter = false, hasUpper = false, hasLower = false;
			foreach (char ch in word)
			{
				if (char.IsDigit(ch)) hasDigit = true;
				if (char.IsLetter(ch))
				{
					hasLetter = true;
					if (char.IsUpper(ch)) hasUpper = true;
					if (char.IsLower(ch)) hasLower = true;
				}
			}
			if (!hasLetter)
				return true;
			if (hasDigit)
				return this.allowWordsWithDigits;
			if (this.IsKnown(word))
				return true;
			bool allCaps = hasUpper && !hasLower;
			if (allCaps && (this.allowCapitalizedWords || word.Length == 1))
				return true;
			bool capitalised = char.IsUpper(word[0]) && (word.Length == 1 || word.Substring(1).ToLower() == word.Substring(1));
			if (allCaps || capitalised || (hasUpper && hasLower && this.allowMixedCase))
				return this.IsKnownIgnoreCase(word);
			return false;
		}

		private bool IsKnown(string word)
		{
			return this.dictFile.Contains(word) || this.userDictFile.Contains(word);
		}

		private bool IsKnownIgnoreCase(string word)
		{
			return this.dictFile.ContainsIgnoreCase(word) || this.userDictFile.ContainsIgnoreCase(word);
		}

		public BadWord NextBadWord()
		{
			if (this.nextBadWordIndex >= this.badWords.Count)
			{
				this.currentBadWord = null;
				return null;
			}
			this.currentBadWord = (BadWord)this.badWords[this.nextBadWordIndex++];
			return this.currentBadWord;
		}

		/// <summary>
		/// Suggestions for the bad word last handed out by NextBadWord, nearest first.
		/// </summary>
		public ICollection FindSuggestions()
		{
			ArrayList result = new ArrayList();
			if (this.currentBadWord == null || this.dictFile == null)
				return result;
			string bad = this.currentBadWord.Word;
			string badKey = this.allowCaseInsensitiveSuggestions ? bad.ToLower() : bad;
			string badSound = this.suggestionsMethod == SuggestionsMethod.PhoneticSuggestions ? SoundCode(bad) : null;

			ArrayList candidates = new ArrayList(this.dictFile.Words);
			if (this.includeUserDictionaryInSuggestions)
				candidates.AddRange(this.userDictFile.Words);

			ArrayList scored = new ArrayList();
			foreach (string candidate in candidates)
			{
				string key = this.allowCaseInsensitiveSuggestions ? candidate.ToLower() : candidate;
				if (Math.Abs(key.Length - badKey.Length) > 2)
					continue;
				int distance = EditDistance(badKey, key);
				if (distance == 0 && candidate == bad)
					continue;
				if (distance <= 2 || (badSound != null && SoundCode(candidate) == badSound))
					scored.Add(new DictionaryEntry(candidate, distance));
			}
			scored.Sort(new SuggestionComparer());
			foreach (DictionaryEntry entry in scored)
			{
				if (this.considerationRange > 0 && result.Count >= this.considerationRange)
					break;
				result.Add(MatchCase(bad, (string)entry.Key));
			}

			if (this.suggestSplitWords)
			{
				for (int i = this.splitWordThreshold; i <= bad.Length - this.splitWordThreshold; i++)
				{
					string left = bad.Substring(0, i), right = bad.Substring(i);
					if (i > 0 && (this.IsKnown(left) || this.IsKnownIgnoreCase(left)) && (this.IsKnown(right) || this.IsKnownIgnoreCase(right)))
						result.Add(left + " " + right);
				}
			}
			return result;
		}

		private class SuggestionComparer : IComparer
		{
			public int Compare(object x, object y)
			{
				DictionaryEntry a = (DictionaryEntry)x, b = (DictionaryEntry)y;
				int byDistance = ((int)a.Value).CompareTo((int)b.Value);
				return byDistance != 0 ? byDistance : string.CompareOrdinal((string)a.Key, (string)b.Key);
			}
		}

		/// <summary>
		/// A suggestion for a capitalised word is capitalised, one for an upper-case word upper-cased.
		/// </summary>
		private static string MatchCase(string bad, string suggestion)
		{
			if (bad.Length > 1 && bad.ToUpper() == bad)
				return suggestion.ToUpper();
			if (char.IsUpper(bad[0]) && suggestion.Length > 0 && char.IsLower(suggestion[0]))
				return char.ToUpper(suggestion[0]) + suggestion.Substring(1);
			return suggestion;
		}

		/// <summary>
		/// Edits (insert, delete, replace, swap of neighbours) between two words.
		/// </summary>
		private static int EditDistance(string a, string b)
		{
			int[,] d = new int[a.Length + 1, b.Length + 1];
			for (int i = 0; i <= a.Length; i++) d[i, 0] = i;
			for (int j = 0; j <= b.Length; j++) d[0, j] = j;
			for (int i = 1; i <= a.Length; i++)
			{
				for (int j = 1; j <= b.Length; j++)
				{
					int cost = a[i - 1] == b[j - 1] ? 0 : 1;
					d[i, j] = Math.Min(Math.Min(d[i - 1, j] + 1, d[i, j - 1] + 1), d[i - 1, j - 1] + cost);
					if (i > 1 && j > 1 && a[i - 1] == b[j - 2] && a[i - 2] == b[j - 1])
						d[i, j] = Math.Min(d[i, j], d[i - 2, j - 2] + 1);
				}
			}
			return d[a.Length, b.Length];
		}

		/// <summary>
		/// A four-character sound code: the first letter and the digits of the consonant groups.
		/// </summary>
		private static string SoundCode(string word)
		{
			const string codes = "01230120022455012623010202";
			StringBuilder sb = new StringBuilder();
			char last = '\0';
			foreach (char c in word.ToUpper())
			{
				if (c < 'A' || c > 'Z')
					continue;
				char code = codes[c - 'A'];
				if (sb.Length == 0)
					sb.Append(c);
				else if (code != '0' && code != last)
					sb.Append(code);
				last = code;
				if (sb.Length == 4)
					break;
			}
			return sb.ToString().PadRight(4, '0');
		}
	}
}
