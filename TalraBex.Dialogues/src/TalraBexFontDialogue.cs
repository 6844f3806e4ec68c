using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

using TalraBex.Language;
using Tags = TalraBex.Constants.Language.Tags;

namespace TalraBex.Dialogues
{
	/// <summary>
	/// The Format Text dialogue: font face, size up to MaxSize, bold and italic, the text colour
	/// when ShowColor is set, and "apply to all" when ApplyToAllEnabled is set. The values are read
	/// back from SelectedFont, Color and ApplyToAll after OK.
	/// </summary>
	public class TalraBexFontDialogue : DialogueBase
	{
		private Label lblFont;
		private ComboBox cbxFamily;
		private NumericUpDown nudSize;
		private CheckBox chkBold;
		private CheckBox chkItalic;
		private Label lblColour;
		private PictureBox pbxColour;
		private CheckBox chkApplyToAll;
		private Label lblSample;
		private bool mLoading = false;
		private bool mShowColor = false;
		// The face of the font given, kept for a face not in the list.
		private string mFamilyName;

		public TalraBexFontDialogue() : base()
		{
			InitializeComponent();

			this.Text = StringCache.Instance[Tags.DIALOGUE_FONT_TITLE_TAG];
			lblFont.Text = StringCache.Instance[Tags.DIALOGUE_FONT_TITLE_TAG];
			lblColour.Text = StringCache.Instance[Tags.DIALOGUE_FONT_COLOUR_TAG];
			chkApplyToAll.Text = StringCache.Instance[Tags.DIALOGUE_FONT_APPLYTOALLNOTE];
			chkBold.Text = FontStyle.Bold.ToString();
			chkItalic.Text = FontStyle.Italic.ToString();

			using (InstalledFontCollection lFonts = new InstalledFontCollection())
			{
				foreach (FontFamily lFamily in lFonts.Families)
				{
					cbxFamily.Items.Add(lFamily.Name);
				}
			}

			ShowColor = false;
			ApplyToAllEnabled = false;
			SelectedFont = this.Font;
		}

		#region Properties

		/// <summary>
		/// The font chosen; setting it shows its face, size and style.
		/// </summary>
		public Font SelectedFont
		{
			get
			{
				FontStyle lStyle = FontStyle.Regular;
				if (chkBold.Checked) lStyle |= FontStyle.Bold;
				if (chkItalic.Checked) lStyle |= FontStyle.Italic;
				string lFamily = (cbxFamily.SelectedItem as string) ?? mFamilyName;
				return new Font(lFamily, (float)nudSize.Value, lStyle);
			}
			set
			{
				if (value == null)
				{
					return;
				}
				mLoading = true;
				cbxFamily.SelectedIndex = cbxFamily.FindStringExact(value.FontFamily.Name);
				mFamilyName = value.FontFamily.Name;
				nudSize.Value = Math.Max(nudSize.Minimum, Math.Min(nudSize.Maximum, (decimal)value.Size));
				chkBold.Checked = value.Bold;
				chkItalic.Checked = value.Italic;
				mLoading = false;
				RefreshSample();
			}
		}

		/// <summary>
		/// The largest size offered.
		/// </summary>
		public int MaxSize
		{
			get { return (int)nudSize.Maximum; }
			set
			{
				nudSize.Maximum = value;
				if (nudSize.Value > value)
				{
					nudSize.Value = value;
				}
			}
		}

		public bool ShowColor
		{
			get { return mShowColor; }
			set { mShowColor = value; pbxColour.Visible = value; lblColour.Visible = value; RefreshSample(); }
		}

		public Color Color
		{
			get { return pbxColour.BackColor; }
			set { pbxColour.BackColor = value; RefreshSample(); }
		}

		public bool ApplyToAllEnabled
		{
			get { return chkApplyToAll.Enabled; }
			set { chkApplyToAll.Enabled = value; if (!value) chkApplyToAll.Checked = false; }
		}

		public bool ApplyToAll
		{
			get { return chkApplyToAll.Checked; }
			set { chkApplyToAll.Checked = value; }
		}

		#endregion

		private void RefreshSample()
		{
			if (mLoading)
			{
				return;
			}
			lblSample.Font = SelectedFont;
			lblSample.ForeColor = ShowColor ? Color : SystemColors.ControlText;
			lblSample.Text = lblSample.Font.Name;
		}

		private void FontValueChanged(object sender, EventArgs e)
		{
			RefreshSample();
		}

		private void pbxColour_Click(object sender, EventArgs e)
		{
			using (ColorDialog lDialog = new ColorDialog())
			{
				lDialog.Color = Color;
				if (lDialog.ShowDialog(this) == DialogResult.OK)
				{
					Color = lDialog.Color;
				}
			}
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblFont = new System.Windows.Forms.Label();
			this.cbxFamily = new System.Windows.Forms.ComboBox();
			this.nudSize = new System.Windows.Forms.NumericUpDown();
			this.chkBold = new System.Windows.Forms.CheckBox();
			this.chkItalic = new System.Windows.Forms.CheckBox();
			this.lblColour = new System.Windows.Forms.Label();
			this.pbxColour = new System.Windows.Forms.PictureBox();
			this.chkApplyToAll = new System.Windows.Forms.CheckBox();
			this.lblSample = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.nudSize)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbxColour)).BeginInit();
			this.SuspendLayout();
			// 
			// lblFont
			// 
			this.lblFont.Location = new System.Drawing.Point(8, 8);
			this.lblFont.Name = "lblFont";
			this.lblFont.Size = new System.Drawing.Size(388, 16);
			this.lblFont.TabIndex = 2;
			// 
			// cbxFamily
			// 
			this.cbxFamily.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxFamily.Location = new System.Drawing.Point(8, 28);
			this.cbxFamily.Name = "cbxFamily";
			this.cbxFamily.Size = new System.Drawing.Size(240, 21);
			this.cbxFamily.Sorted = true;
			this.cbxFamily.TabIndex = 3;
			this.cbxFamily.SelectedIndexChanged += new System.EventHandler(this.FontValueChanged);
			// 
			// nudSize
			// 
			this.nudSize.DecimalPlaces = 1;
			this.nudSize.Increment = new decimal(new int[] {5, 0, 0, 65536});
			this.nudSize.Location = new System.Drawing.Point(256, 28);
			this.nudSize.Maximum = new decimal(new int[] {72, 0, 0, 0});
			this.nudSize.Minimum = new decimal(new int[] {6, 0, 0, 0});
			this.nudSize.Name = "nudSize";
			this.nudSize.Size = new System.Drawing.Size(60, 20);
			this.nudSize.TabIndex = 4;
			this.nudSize.Value = new decimal(new int[] {8, 0, 0, 0});
			this.nudSize.ValueChanged += new System.EventHandler(this.FontValueChanged);
			// 
			// chkBold
			// 
			this.chkBold.Location = new System.Drawing.Point(8, 60);
			this.chkBold.Name = "chkBold";
			this.chkBold.Size = new System.Drawing.Size(100, 20);
			this.chkBold.TabIndex = 5;
			this.chkBold.CheckedChanged += new System.EventHandler(this.FontValueChanged);
			// 
			// chkItalic
			// 
			this.chkItalic.Location = new System.Drawing.Point(116, 60);
			this.chkItalic.Name = "chkItalic";
			this.chkItalic.Size = new System.Drawing.Size(100, 20);
			this.chkItalic.TabIndex = 6;
			this.chkItalic.CheckedChanged += new System.EventHandler(this.FontValueChanged);
			// 
			// lblColour
			// 
			this.lblColour.Location = new System.Drawing.Point(8, 92);
			this.lblColour.Name = "lblColour";
			this.lblColour.Size = new System.Drawing.Size(100, 20);
			this.lblColour.TabIndex = 7;
			// 
			// pbxColour
			// 
			this.pbxColour.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pbxColour.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pbxColour.Location = new System.Drawing.Point(116, 90);
			this.pbxColour.Name = "pbxColour";
			this.pbxColour.Size = new System.Drawing.Size(40, 20);
			this.pbxColour.TabIndex = 8;
			this.pbxColour.TabStop = false;
			this.pbxColour.Click += new System.EventHandler(this.pbxColour_Click);
			// 
			// chkApplyToAll
			// 
			this.chkApplyToAll.Location = new System.Drawing.Point(8, 120);
			this.chkApplyToAll.Name = "chkApplyToAll";
			this.chkApplyToAll.Size = new System.Drawing.Size(388, 20);
			this.chkApplyToAll.TabIndex = 9;
			// 
			// lblSample
			// 
			this.lblSample.BackColor = System.Drawing.Color.White;
			this.lblSample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblSample.Location = new System.Drawing.Point(8, 148);
			this.lblSample.Name = "lblSample";
			this.lblSample.Size = new System.Drawing.Size(388, 72);
			this.lblSample.TabIndex = 10;
			this.lblSample.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// TalraBexFontDialogue
			// 
			this.ClientSize = new System.Drawing.Size(406, 270);
			this.Controls.Add(this.lblFont);
			this.Controls.Add(this.cbxFamily);
			this.Controls.Add(this.nudSize);
			this.Controls.Add(this.chkBold);
			this.Controls.Add(this.chkItalic);
			this.Controls.Add(this.lblColour);
			this.Controls.Add(this.pbxColour);
			this.Controls.Add(this.chkApplyToAll);
			this.Controls.Add(this.lblSample);
			this.btnOK.Location = new System.Drawing.Point(238, 234);
			this.btnCancel.Location = new System.Drawing.Point(324, 234);
			this.Name = "TalraBexFontDialogue";
			((System.ComponentModel.ISupportInitialize)(this.nudSize)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbxColour)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
