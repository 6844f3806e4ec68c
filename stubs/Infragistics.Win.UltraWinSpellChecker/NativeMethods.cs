// Stand-in for the spell checker component's internal NativeMethods helper (Infragistics.Win.UltraWinSpellChecker),
// which the text box wrappers and undo managers call but the partial source does not hold. The text box queries are
// answered through the managed TextBoxBase members (so they also work where the Win32 edit messages are not there);
// the rich text line measure is taken from the control's font.
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSpellChecker
{
	internal static class NativeMethods
	{
		internal enum WindowMessages
		{
			WM_PAINT = 0x000F,
			WM_HSCROLL = 0x0114,
			WM_VSCROLL = 0x0115,
		}

		internal enum SBItem
		{
			SB_ENDSCROLL = 8,
		}

		[StructLayout(LayoutKind.Sequential)]
		internal struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;
		}

		[StructLayout(LayoutKind.Sequential)]
		internal struct CHARRANGE
		{
			public int cpMin;
			public int cpMax;
		}

		[StructLayout(LayoutKind.Sequential)]
		internal struct FORMATRANGE
		{
			public IntPtr hdc;
			public IntPtr hdcTarget;
			public RECT rc;
			public RECT rcPage;
			public CHARRANGE chrg;
		}

		// 1440 twips to the inch.
		internal static int HundredthInchToTwips(int n)
		{
			return (int)(n * 14.4);
		}

		internal static int TwipsToHundredthInch(int n)
		{
			return (int)(n / 14.4);
		}

		internal static string GetText(TextBoxBase textBox)
		{
			return textBox.Text;
		}

		internal static int GetCharIndexFromPoint(TextBoxBase textBox, Point location)
		{
			return textBox.GetCharIndexFromPosition(location);
		}

		internal static Point GetPointFromCharIndex(TextBoxBase textBox, int characterPosition)
		{
			return textBox.GetPositionFromCharIndex(characterPosition);
		}

		internal static int GetLineIndexFromCharIndex(TextBoxBase textBox, int characterPosition)
		{
			return textBox.GetLineFromCharIndex(characterPosition);
		}

		internal static int GetFirstCharIndexOfLine(TextBoxBase textBox, int lineIndex)
		{
			return textBox.GetFirstCharIndexFromLine(lineIndex);
		}

		/// <summary>
		/// Length of the line that holds the character, without its line break.
		/// </summary>
		internal static int GetLineLength(TextBoxBase textBox, int characterPosition)
		{
			string text = textBox.Text;
			if (characterPosition < 0 || characterPosition >= text.Length)
				return 0;
			int start = characterPosition;
			while (start > 0 && text[start - 1] != '\n' && text[start - 1] != '\r')
				start--;
			int end = characterPosition;
			while (end < text.Length && text[end] != '\n' && text[end] != '\r')
				end++;
			return end - start;
		}

		/// <summary>
		/// The line shown at the top of the control.
		/// </summary>
		internal static int GetFirstVisibleLine(TextBoxBase textBox)
		{
			if (textBox.TextLength == 0)
				return 0;
			return textBox.GetLineFromCharIndex(textBox.GetCharIndexFromPosition(new Point(1, 1)));
		}

		internal static Size GetCharSize(TextBoxBase textBox, char ch)
		{
			return TextRenderer.MeasureText(ch.ToString(), textBox.Font, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
		}

		/// <summary>
		/// Font descent in pixels.
		/// </summary>
		internal static int GetFontDescent(Font font)
		{
			FontFamily family = font.FontFamily;
			return (int)Math.Round(font.GetHeight() * family.GetCellDescent(font.Style) / family.GetLineSpacing(font.Style));
		}

		/// <summary>
		/// Measures the height of the range's line in the control's font and returns it in format.rc
		/// (twips), as the rich text box does for a one-line range.
		/// </summary>
		internal static int FormatRange(RichTextBox richTextBox, ref FORMATRANGE format)
		{
			using (Graphics graphics = richTextBox.CreateGraphics())
			{
				float hundredths = richTextBox.Font.GetHeight(graphics) * 100f / graphics.DpiY;
				format.rc.bottom = format.rc.top + HundredthInchToTwips((int)Math.Round(hundredths));
			}
			return format.chrg.cpMax;
		}
	}
}
