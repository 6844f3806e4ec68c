// Stand-in for the word-boundary classes of the spell checker's checking engine
// (Infragistics.Win.UltraWinSpellChecker.FrameWorkSpecific), which the partial source calls
// (TextChangeInfo.AdjustForWordBoundaries, AsYouTypeManager, UltraSpellChecker.TextBoundary) but does not hold.
// A word is a run of letters, digits and apostrophes; a boundary is where such a run starts or ends.
using System;

namespace Infragistics.Win.UltraWinSpellChecker.FrameWorkSpecific
{
	public class SimpleTextBoundary
	{
		private string text = string.Empty;

		public SimpleTextBoundary()
		{
		}

		public string Text
		{
			get { return this.text; }
		}

		public void SetText(string text)
		{
			this.text = text == null ? string.Empty : text;
		}

		internal static bool IsWordChar(char ch)
		{
			return char.IsLetterOrDigit(ch) || ch == '\'';
		}

		private bool IsWordCharAt(int pos)
		{
			return pos >= 0 && pos < this.text.Length && IsWordChar(this.text[pos]);
		}

		/// <summary>
		/// True where a word can start: the text's ends, or between a non-word and a word character
		/// or the other way round.
		/// </summary>
		public bool IsBoundaryLeft(int pos)
		{
			if (pos <= 0 || pos >= this.text.Length)
				return true;
			return IsWordCharAt(pos - 1) != IsWordCharAt(pos);
		}

		/// <summary>
		/// True where a word can end: the text's ends, or where the character before and the one
		/// at pos are not both word characters.
		/// </summary>
		public bool IsBoundaryRight(int pos)
		{
			if (pos <= 0 || pos >= this.text.Length)
				return true;
			return IsWordCharAt(pos - 1) != IsWordCharAt(pos);
		}

		/// <summary>
		/// The first boundary after pos, the text length at the end, or -1 when pos is past the end.
		/// </summary>
		public int Following(int pos)
		{
			if (pos >= this.text.Length)
				return -1;
			if (pos < 0)
				pos = 0;
			for (int i = pos + 1; i < this.text.Length; i++)
			{
				if (IsWordCharAt(i - 1) != IsWordCharAt(i))
					return i;
			}
			return this.text.Length;
		}

		/// <summary>
		/// The last boundary before pos, 0 at the start, or -1 when pos is at or before the start.
		/// </summary>
		public int Preceding(int pos)
		{
			if (pos <= 0)
				return -1;
			if (pos > this.text.Length)
				pos = this.text.Length;
			for (int i = pos - 1; i > 0; i--)
			{
				if (IsWordCharAt(i - 1) != IsWordCharAt(i))
					return i;
			}
			return 0;
		}
	}

	public class AdvancedTextBoundary : SimpleTextBoundary
	{
	}
}
