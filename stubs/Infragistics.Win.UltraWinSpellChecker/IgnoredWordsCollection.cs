// Stand-in for the spell checker component's IgnoredWordsCollection (Infragistics.Win.UltraWinSpellChecker), which
// UltraSpellChecker and SpellCheckDialogBase use but the partial source does not hold: the words to pass over,
// each once, compared as written.
using System;
using System.Collections;

namespace Infragistics.Win.UltraWinSpellChecker
{
	public class IgnoredWordsCollection : ReadOnlyCollectionBase
	{
		/// <summary>
		/// Returns false when the word is already held.
		/// </summary>
		public bool Add(string word)
		{
			if (this.InnerList.Contains(word))
				return false;
			this.InnerList.Add(word);
			return true;
		}

		public bool Remove(string word)
		{
			if (!this.InnerList.Contains(word))
				return false;
			this.InnerList.Remove(word);
			return true;
		}

		public bool Contains(string word)
		{
			return this.InnerList.Contains(word);
		}

		public string this[int index]
		{
			get { return (string)this.InnerList[index]; }
		}
	}
}
