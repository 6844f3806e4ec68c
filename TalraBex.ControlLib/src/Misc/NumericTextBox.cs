using System.Windows.Forms;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Misc
{
	public class NumericTextBox : TextBox
	{
		private int mMaximumValue = int.MaxValue;
		private int mMinimumValue = int.MinValue;

		protected override void OnKeyPress( KeyPressEventArgs e)
		{
			//if not a number the don't do it
			Trace.Write( eTraceLevel.TRACELEVEL_ENTRY_EXIT,  "Entry: NumericTextBox.OnKeyPress()" );

			base.OnKeyPress(e);
			
			// Only digits and backspace get through; every other character, including a minus
			// sign, is swallowed.
			if( !char.IsDigit(e.KeyChar) && e.KeyChar != 8) //8 is the backspace key
			{
				e.Handled = true;
			}
			else
			{
				if (char.IsDigit(e.KeyChar))
				{
					// The new text is worked out as if the key replaced the current selection. For
					// example, text 120 with the last two digits selected and key 5 gives 15.
					string lBeforeSelection = Text.Substring(0, SelectionStart);
					string lCurrentText = e.KeyChar.ToString();
					string lAfterSelection = Text.Substring(SelectionStart + SelectionLength);
					
					string lNewText = lBeforeSelection+lCurrentText+lAfterSelection;
					
					long lNewValue;
					// Parsing into long keeps text longer than an int can hold from overflowing;
					// it fails the range check instead of throwing.
					if (!long.TryParse(lNewText, out lNewValue) || lNewValue < MinimumValue || lNewValue > MaximumValue)
					{
						e.Handled = true;
					}
				}
			}
			Trace.Write( eTraceLevel.TRACELEVEL_ENTRY_EXIT,  "Exit : NumericTextBox.OnKeyPress()" );
		}

		public int MaximumValue
		{
			get
			{
				return mMaximumValue;
			}
			
			set
			{
				mMaximumValue = value;
			}
		}

		public int MinimumValue
		{
			get
			{
				return mMinimumValue;
			}
			
			set
			{
				mMinimumValue = value;
			}
		}


		public int IntValue
		{
			get
			{
				if (Text.Length == 0)
				{
					// Empty text comes back as int.MinValue, which the caller must treat as no
					// value.
					return int.MinValue;
				}
				
				// This can still throw if the text got outside the digit filter, for example by
				// pasting.
				return int.Parse(Text);
			}
		}
	}
}
