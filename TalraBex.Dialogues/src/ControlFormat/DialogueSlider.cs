using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace TalraBex.Dialogues.ControlFormat.DialogueControls
{
	/// <summary>
	/// A slider paired with a number box for the format pages: both show the same decimal value,
	/// moving either one moves the other, and ValueChanged fires once per change. The slider moves
	/// in steps of Increment and puts a tick every TickFrequency.
	/// </summary>
	public class DialogueSlider : UserControl
	{
		private TrackBar trkSlider;
		private SafeNumericUpDown nudValue;
		private decimal mTickFrequency = 1;
		private bool mUpdating = false;

		public event EventHandler ValueChanged;

		public DialogueSlider()
		{
			InitializeComponent();
			UpdateTrack();
		}

		#region Properties

		public decimal Minimum
		{
			get { return nudValue.Minimum; }
			set { nudValue.Minimum = value; UpdateTrack(); }
		}

		public decimal Maximum
		{
			get { return nudValue.Maximum; }
			set { nudValue.Maximum = value; UpdateTrack(); }
		}

		/// <summary>
		/// The size of one slider step and of one arrow click in the number box.
		/// </summary>
		public decimal Increment
		{
			get { return nudValue.Increment; }
			set { nudValue.Increment = value; UpdateTrack(); }
		}

		public decimal TickFrequency
		{
			get { return mTickFrequency; }
			set { mTickFrequency = value; UpdateTrack(); }
		}

		public int DecimalPlaces
		{
			get { return nudValue.DecimalPlaces; }
			set { nudValue.DecimalPlaces = value; }
		}

		/// <summary>
		/// The value shown; a value outside Minimum..Maximum is held at the nearer end.
		/// </summary>
		public decimal Value
		{
			get { return nudValue.Value; }
			set { nudValue.SafeValue = value; }
		}

		#endregion

		#region Private Methods

		private int StepCount(decimal xiRange)
		{
			if (nudValue.Increment <= 0)
			{
				return 0;
			}
			return (int)Math.Round(xiRange / nudValue.Increment);
		}

		/// <summary>
		/// Sets the slider's range, ticks and position from the number box.
		/// </summary>
		private void UpdateTrack()
		{
			mUpdating = true;
			trkSlider.Minimum = 0;
			trkSlider.Maximum = Math.Max(0, StepCount(nudValue.Maximum - nudValue.Minimum));
			trkSlider.TickFrequency = Math.Max(1, StepCount(mTickFrequency));
			trkSlider.SmallChange = 1;
			trkSlider.LargeChange = Math.Max(1, trkSlider.TickFrequency);
			trkSlider.Value = Math.Min(trkSlider.Maximum, Math.Max(0, StepCount(nudValue.Value - nudValue.Minimum)));
			mUpdating = false;
		}

		private void trkSlider_ValueChanged(object sender, EventArgs e)
		{
			if (mUpdating)
			{
				return;
			}
			nudValue.SafeValue = nudValue.Minimum + trkSlider.Value * nudValue.Increment;
		}

		private void nudValue_ValueChanged(object sender, EventArgs e)
		{
			UpdateTrack();
			if (ValueChanged != null)
			{
				ValueChanged(this, e);
			}
		}

		#endregion

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.trkSlider = new System.Windows.Forms.TrackBar();
			this.nudValue = new SafeNumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this.trkSlider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudValue)).BeginInit();
			this.SuspendLayout();
			// 
			// trkSlider
			// 
			this.trkSlider.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.trkSlider.AutoSize = false;
			this.trkSlider.Location = new System.Drawing.Point(0, 0);
			this.trkSlider.Name = "trkSlider";
			this.trkSlider.Size = new System.Drawing.Size(100, 36);
			this.trkSlider.TabIndex = 0;
			this.trkSlider.ValueChanged += new System.EventHandler(this.trkSlider_ValueChanged);
			// 
			// nudValue
			// 
			this.nudValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.nudValue.Location = new System.Drawing.Point(104, 4);
			this.nudValue.Name = "nudValue";
			this.nudValue.Size = new System.Drawing.Size(52, 20);
			this.nudValue.TabIndex = 1;
			this.nudValue.ValueChanged += new System.EventHandler(this.nudValue_ValueChanged);
			// 
			// DialogueSlider
			// 
			this.Controls.Add(this.trkSlider);
			this.Controls.Add(this.nudValue);
			this.Name = "DialogueSlider";
			this.Size = new System.Drawing.Size(156, 36);
			((System.ComponentModel.ISupportInitialize)(this.trkSlider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudValue)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
