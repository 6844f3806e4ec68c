/*
 * A NumericUpDown that clamps values written through SafeValue into its Minimum to Maximum range,
 * and that can be paired with another instance so the two values stay in order. SetPairedControl
 * links one side; OnValueChanged then pushes this value onto the partner through SafeValue
 * whenever the order would break.
 */
using System;
using System.Windows.Forms;

using TalraBex.Utils;
using TalraBex.Utils.Trace;

namespace TalraBex.Dialogues.ControlFormat
{
	public class SafeNumericUpDown : NumericUpDown
	{
		public SafeNumericUpDown()
		{
			Trace.Write(eTraceLevel.DEBUG, "SafeNumericUpDown.SafeNumericUpDown: Start");
			Trace.Write(eTraceLevel.DEBUG, "SafeNumericUpDown.SafeNumericUpDown: End");
		}

		/// <summary>
		/// xiPairedControlIsMax true means the partner holds the upper value and must not fall
		/// below this one.
		/// </summary>
		public void SetPairedControl(SafeNumericUpDown xiPairedControl, bool xiPairedControlIsMax)
		{
			Trace.Write(eTraceLevel.DEBUG, "SafeNumericUpDown.SetPairedControl: Start");

			mPairedControl = xiPairedControl;
			mPairedControlIsMax = xiPairedControlIsMax;

			Trace.Write(eTraceLevel.DEBUG, "SafeNumericUpDown.SetPairedControl: End");
		}
	
		public decimal SafeValue
		{
			get 
			{
				return base.Value;
			}
			set 
			{
				decimal aux = value;

				// Clamps instead of assigning out of range, which NumericUpDown rejects with an
				// exception. For example, with Minimum 0 and Maximum 10, assigning 15 stores 10
				// and assigning -3 stores 0.
				if (aux < base.Minimum)
				{
					aux = base.Minimum;
				}
				else if (aux > base.Maximum)
				{
					aux = base.Maximum;
				}

				base.Value = aux;
			}
		}

		protected override void OnValueChanged(EventArgs e)
		{
			// mUpdatePaired starts false and becomes true only after OnTextChanged has run. Making
			// the partner equal to this value ends the exchange, because the partner's own check
			// then finds no gap.
			if (mPairedControl != null && mUpdatePaired)
			{
				if (mPairedControlIsMax)
				{
					if (mPairedControl.Value < this.Value)
					{
						mPairedControl.SafeValue = this.Value;
					}
				}
				else
				{
					if (mPairedControl.Value > this.Value)
					{
						mPairedControl.SafeValue = this.Value;
					}
				}
			}
			base.OnValueChanged (e);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			mUpdatePaired = false;
			base.OnValueChanged(e);
			mUpdatePaired = true;
		}

		#region data

		private SafeNumericUpDown mPairedControl;
		private bool mPairedControlIsMax;
		private bool mUpdatePaired;

		#endregion

	}
}
