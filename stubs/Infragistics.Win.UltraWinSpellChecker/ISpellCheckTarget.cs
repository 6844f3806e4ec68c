// Stand-in for the spell checker component's ISpellCheckTarget and its Scrolled event types, which the
// partial source of Infragistics.Win.UltraWinSpellChecker implements (the text box wrappers) and uses
// (AsYouTypeManager, SpellCheckDialogBase) but does not hold. Members are those the callers use.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSpellChecker
{
	/// <summary>
	/// A control whose text the spell checker checks, underlines and corrects.
	/// </summary>
	public interface ISpellCheckTarget
	{
		void BeginUpdate();
		void EndUpdate();
		bool IsUpdating { get; }
		bool CanUndo { get; }
		void Undo();
		Control Control { get; }
		bool DrawsErrors { get; }
		Point Offset { get; }
		Size Size { get; }
		string Text { get; }
		string SelectedText { get; set; }
		int SelectionStart { get; set; }
		int SelectionLength { get; set; }
		void Replace(int startIndex, int length, string newText);
		void EnsureCharacterInView(int characterPosition);
		int GetBaselineOffsetAtCharIndex(int characterPosition);
		int GetCharIndexFromPoint(Point location);
		int GetCharWidth(int characterPosition);
		int GetFirstVisibleCharIndex();
		Point GetPointFromCharIndex(int characterPosition);
		event EventHandler ControlPaint;
		event ScrolledEventHandler Scrolled;
		event EventHandler TextChanged;
	}

	public delegate void ScrolledEventHandler(object sender, ScrolledEventArgs e);

	/// <summary>
	/// Tells which way a spell check target scrolled and whether the scroll has ended.
	/// </summary>
	public class ScrolledEventArgs : EventArgs
	{
		private Orientation orientation;
		private bool isScrollEnd;

		public ScrolledEventArgs(Orientation orientation, bool isScrollEnd)
		{
			this.orientation = orientation;
			this.isScrollEnd = isScrollEnd;
		}

		public Orientation Orientation
		{
			get { return this.orientation; }
		}

		public bool IsScrollEnd
		{
			get { return this.isScrollEnd; }
		}
	}
}
