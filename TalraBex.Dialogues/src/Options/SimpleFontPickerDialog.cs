using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

using TalraBex.Language;
using Tags = TalraBex.Constants.Language.Tags;

namespace TalraBex.Dialogues.Options
{
	/// <summary>
	/// Picks a font name only: the installed font families in a list with a sample of the one
	/// selected. FontName is the name shown selected on opening and the one chosen on OK.
	/// </summary>
	public class SimpleFontPickerDialog : DialogueBase
	{
		private ListBox lstFonts;
		private Label lblSample;

		public SimpleFontPickerDialog() : base()
		{
			InitializeComponent();
			this.Text = StringCache.Instance[Tags.DIALOGUE_FONT_TITLE_TAG];

			using (InstalledFontCollection lFonts = new InstalledFontCollection())
			{
				foreach (FontFamily lFamily in lFonts.Families)
				{
					lstFonts.Items.Add(lFamily.Name);
				}
			}
		}

		/// <summary>
		/// The selected font name; setting a name not installed leaves the list unselected and the
		/// name kept as it is.
		/// </summary>
		public string FontName
		{
			get { return (lstFonts.SelectedItem as string) ?? mFontName; }
			set
			{
				mFontName = value;
				lstFonts.SelectedIndex = (value == null) ? -1 : lstFonts.FindStringExact(value);
				RefreshSample();
			}
		}
		private string mFontName;

		private void RefreshSample()
		{
			string lName = FontName;
			if (!string.IsNullOrEmpty(lName))
			{
				lblSample.Font = new Font(lName, 14f);
				lblSample.Text = lName;
			}
		}

		private void lstFonts_SelectedIndexChanged(object sender, EventArgs e)
		{
			RefreshSample();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lstFonts = new System.Windows.Forms.ListBox();
			this.lblSample = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lstFonts
			// 
			this.lstFonts.IntegralHeight = false;
			this.lstFonts.Location = new System.Drawing.Point(8, 8);
			this.lstFonts.Name = "lstFonts";
			this.lstFonts.Size = new System.Drawing.Size(240, 240);
			this.lstFonts.Sorted = true;
			this.lstFonts.TabIndex = 2;
			this.lstFonts.SelectedIndexChanged += new System.EventHandler(this.lstFonts_SelectedIndexChanged);
			// 
			// lblSample
			// 
			this.lblSample.BackColor = System.Drawing.Color.White;
			this.lblSample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblSample.Location = new System.Drawing.Point(256, 8);
			this.lblSample.Name = "lblSample";
			this.lblSample.Size = new System.Drawing.Size(142, 240);
			this.lblSample.TabIndex = 3;
			this.lblSample.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// SimpleFontPickerDialog
			// 
			this.ClientSize = new System.Drawing.Size(406, 300);
			this.Controls.Add(this.lstFonts);
			this.Controls.Add(this.lblSample);
			this.btnOK.Location = new System.Drawing.Point(238, 264);
			this.btnCancel.Location = new System.Drawing.Point(324, 264);
			this.Name = "SimpleFontPickerDialog";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
