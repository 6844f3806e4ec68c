/*
 * Carries a requested font style change, and optionally a colour, to event handlers; both values
 * are set once in a constructor and exposed read-only.
 */
using System;
using TalraBex.Utils.Trace;
using TalraBex.ControlLib;

namespace TalraBex.GUI.Events
{
	public class FontStyleChangeEventArgs : EventArgs
	{
		private eFontStyleChange mNewFontStyle;
		private System.Drawing.Color mNewFontColour = System.Drawing.Color.Black;

        public FontStyleChangeEventArgs(eFontStyleChange xiFontStyle, System.Drawing.Color xiFontColour)
        {
            mNewFontColour = xiFontColour;
            mNewFontStyle = xiFontStyle;
        }
		
		/// <summary>
		/// This constructor leaves NewFontColour at its initial Black, so handlers cannot tell an
		/// omitted colour from an explicit black.
		/// </summary>
		public FontStyleChangeEventArgs(eFontStyleChange xiFontStyle)
		{
            Trace.Write(eTraceLevel.DEBUG, "Entry: FontStyleChangeEventArgs.FontStyleChangeEventArgs()");
			mNewFontStyle = xiFontStyle;
            Trace.Write(eTraceLevel.DEBUG, "Exit : FontStyleChangeEventArgs.FontStyleChangeEventArgs()");
		}

		public eFontStyleChange NewFontStyle
		{
			get { return mNewFontStyle; }
		}

		public System.Drawing.Color NewFontColour
		{
			get { return mNewFontColour; }
		}
	}
}
