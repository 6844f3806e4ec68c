/*
 * Adapts a RichTextBox to the spell-check target by adding rich-text measurements to the text-box
 * wrapper. The baseline offset of a character comes from asking the control to lay out that
 * character's line with FormatRange, subtracting a scaled font descent, and multiplying by the
 * zoom factor. Callers that measure many characters can wrap the work in OpenCache and CloseCache.
 * Inside that pair, one device context is shared and results are memoized per line index; outside
 * it, each call creates and releases its own graphics. The descent is measured once per font and
 * discarded when the font changes.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;

namespace Infragistics.Win.UltraWinSpellChecker
{
	internal sealed class RichTextBoxWrapper : TextBoxBaseWrapper
	{
		/// <summary>
		/// Test font height used to determine descent factor.
		/// </summary>
		private const int TestFontHeight = 20;

		/// <summary>
		/// Windows Rich Text Box.
		/// </summary>
		private RichTextBox richTextBox;

		/// <summary>
		/// Whether we're currently caching data.
		/// </summary>
		private bool isCacheOpen;

		/// <summary>
		/// Cached graphics object.
		/// </summary>
		private Graphics cachedGraphics;
        
		/// <summary>
		/// Cached DC connected to the graphics object.
		/// </summary>
		private IntPtr cachedGraphicsHdc;

		/// <summary>
		/// Cache of line heights (ascent).
		/// </summary>
		private Hashtable cachedLineHeights;

		/// <summary>
		/// Cached font descent factor.
		/// </summary>
		private int fontDescent = -1;

		/// <summary>
		/// Constructor.
		/// </summary>
		public RichTextBoxWrapper()
		{
		}

		/// <summary>
		/// Subscribes to FontChanged first so a font change resets the cached descent. It then
		/// hands the same control to the base class, which hooks text changes, the window handle
		/// and message processing.
		/// </summary>
		public void AssignRichTextBox(RichTextBox richTextBox)
		{
			this.richTextBox = richTextBox;
			this.richTextBox.FontChanged += new System.EventHandler(this.richTextBox_FontChanged);
			
			AssignTextBoxBase(this.richTextBox);
		}

		private void richTextBox_FontChanged(object sender, System.EventArgs e)
		{
			// -1 marks the descent as unmeasured, so the next FontDescent read measures the new
			// font family.
			this.fontDescent = -1;
		}

		protected override UndoManager CreateUndoManger()
		{
			return new RichTextBoxUndoManager(this.richTextBox);
		}

		public override int GetBaselineOffsetAtCharIndex(int characterPosition)
		{
			// Results are cached per line rather than per character, because every character on a
			// line gets the same baseline.
			int lineIndex = NativeMethods.GetLineIndexFromCharIndex(this.richTextBox, characterPosition);

			if (this.isCacheOpen && this.cachedLineHeights.ContainsKey(lineIndex))
				return (int)this.cachedLineHeights[lineIndex];

			int lineStartIndex = NativeMethods.GetFirstCharIndexOfLine(this.richTextBox, lineIndex);

			// Move past any CRs and LFs.
			string text = Text;

			// Skips line-break characters at the start index so the measured range begins at
			// visible text. For example, a start index on the '\r' of "\r\n" advances by two.
			while (lineStartIndex < text.Length && (text[lineStartIndex] == '\n' || text[lineStartIndex] == '\r'))
				lineStartIndex++;

			int lineEndIndex = lineStartIndex + NativeMethods.GetLineLength(this.richTextBox, lineStartIndex);

			Graphics graphics = null;
			IntPtr hdc = this.cachedGraphicsHdc;

			// With no cache open, a temporary Graphics and HDC are created here and released in
			// the finally block.
			if (this.isCacheOpen == false)
			{
				graphics = Control.CreateGraphics();
				hdc = graphics.GetHdc();
			}

			try
			{
				NativeMethods.CHARRANGE charRange;
				charRange.cpMin = lineStartIndex;
				charRange.cpMax = lineEndIndex;

				NativeMethods.RECT rect;
				// The layout rectangle is one hundredth of an inch tall and as wide as the client
				// area, converted to twips. The code reads rc back after FormatRange as the height
				// of the formatted line.
				rect.top = NativeMethods.HundredthInchToTwips(0);
				rect.bottom = NativeMethods.HundredthInchToTwips(1);
				rect.left = NativeMethods.HundredthInchToTwips(0);
				rect.right = NativeMethods.HundredthInchToTwips(this.richTextBox.ClientSize.Width);

				NativeMethods.RECT pageRect;
				pageRect.top = NativeMethods.HundredthInchToTwips(0);
				pageRect.bottom = NativeMethods.HundredthInchToTwips(1);
				pageRect.left = NativeMethods.HundredthInchToTwips(0);
				pageRect.right = NativeMethods.HundredthInchToTwips(this.richTextBox.ClientSize.Width);

				NativeMethods.FORMATRANGE format;
				format.chrg = charRange;
				format.hdc = hdc;
				format.hdcTarget = hdc;
				format.rc = rect;
				format.rcPage = pageRect;

				NativeMethods.FormatRange(this.richTextBox, ref format);

				int lineHeightInHundredthInches = NativeMethods.TwipsToHundredthInch(format.rc.bottom - format.rc.top);
				// Rescales the descent, which was measured at TestFontHeight, to this line's
				// height. For example, a 30-hundredths line gives a factor of 1.5; a descent of 4
				// becomes 6, and at zoom 1.0 the result is 30 - 6 = 24.
				float normalizationFactor = (float)lineHeightInHundredthInches / (float)RichTextBoxWrapper.TestFontHeight;

				int result = (int)(richTextBox.ZoomFactor * (lineHeightInHundredthInches - (FontDescent * normalizationFactor)));

				// The ContainsKey check above guarantees the key is new here, which matters
				// because Hashtable.Add throws on a duplicate key.
				if (this.isCacheOpen)
					this.cachedLineHeights.Add(lineIndex, result);

				return result;
			}
			finally
			{
				// Releasing inside finally returns the temporary DC even if FormatRange throws.
				if (this.isCacheOpen == false)
				{
					graphics.ReleaseHdc(hdc);
					graphics.Dispose();
				}
			}
		}

		/// <summary>
		/// Before the last character, the width is the gap between this character's x and the next
		/// character's x, minus one (x 40 and 48 give 7). Otherwise the measured character size is
		/// used, scaled by ZoomFactor.
		/// </summary>
		public override int GetCharWidth (int characterPosition)
		{
			string text = Text;

			if (characterPosition < (text.Length - 1))
			{
				Point currentCharacterLocation = GetPointFromCharIndex(characterPosition);

				return GetPointFromCharIndex(characterPosition + 1).X - currentCharacterLocation.X - 1;
			}

			return (int)(this.richTextBox.ZoomFactor * NativeMethods.GetCharSize(this.richTextBox, text[characterPosition]).Width);
		}

		protected override string ControlText
		{
			get
			{
				// Reads the text through a native call; the base Text property caches this value
				// until the next TextChanged.
				return NativeMethods.GetText(this.richTextBox);
			}
		}
	
		/// <summary>
		/// Does nothing if no cache is open. It releases the HDC before disposing the Graphics that
		/// owns it, and dropping the table sends later measurements back to per-call graphics.
		/// </summary>
		public void CloseCache()
		{
			if (this.isCacheOpen == false)
				return;

			this.isCacheOpen = false;

			this.cachedGraphics.ReleaseHdc(this.cachedGraphicsHdc);
			this.cachedGraphicsHdc = IntPtr.Zero;

			this.cachedGraphics.Dispose();
			this.cachedGraphics = null;

			this.cachedLineHeights = null;
		}

		/// <summary>
		/// Does nothing if a cache is already open. The flag is set only after the graphics, HDC
		/// and table exist.
		/// </summary>
		public void OpenCache()
		{
			if (this.isCacheOpen)
				return;

			this.cachedGraphics = Control.CreateGraphics();
			this.cachedGraphicsHdc = this.cachedGraphics.GetHdc();
			this.cachedLineHeights = new Hashtable();
			this.isCacheOpen = true;
		}

		private int FontDescent
		{
			get
			{
				// Measured lazily with a temporary font of the same family at TestFontHeight,
				// which is disposed right after measuring.
				if (this.fontDescent == -1)
				{
					using (Font font = new Font(this.richTextBox.Font.FontFamily, RichTextBoxWrapper.TestFontHeight))
					{
						this.fontDescent = NativeMethods.GetFontDescent(font);
					}
				}

				return this.fontDescent; 
			}
		}
	}
}
