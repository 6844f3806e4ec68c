using System;
using System.Drawing;
using System.Windows.Forms;

using TalraBex.Commands;
using TalraBex.ConfigLibrary;
using TalraBex.Language;
using TalraBex.Utils.Trace;
using Tags = TalraBex.Constants.Language.Tags;

namespace TalraBex.Dialogues.Options
{
	/// <summary>
	/// Options page for the spell checker: checking as you type, autocorrect and autocapitalisation,
	/// the words to ignore and the number of suggestions offered. The values are application
	/// settings, written straight to the configuration on save.
	/// </summary>
	public class OptionsSpellingPage : DialoguePageBase
	{
		private Label lblAsYouTypeCaption;
		private CheckBox chkAsYouType;
		private CheckBox chkIgnoreCaps;
		private CheckBox chkIgnoreMixedCase;
		private CheckBox chkIgnoreDigits;
		private Label lblMaxSuggestions;
		private NumericUpDown numMaxSuggestions;
		private Label lblAutocorrectCaption;
		private CheckBox chkAutocorrect;
		private CheckBox chkAutocapitalisation;

		public OptionsSpellingPage() : base()
		{
			InitializeComponent();

			lblAsYouTypeCaption.Text = StringCache.Instance[Tags.DIALOGUE_OPTIONS_SPELLING_ASYOUTYPEGROUP_TAG];
			lblAutocorrectCaption.Text = StringCache.Instance[Tags.DIALOGUE_OPTIONS_SPELLING_AUTOCORRECTGROUP_TAG];
			chkAsYouType.Text = StringCache.Instance[Tags.DIALOGUE_OPTIONS_SPELLING_CHKASYOUTYPE_TAG];
			chkIgnoreCaps.Text = StringCache.Instance[Tags.DIALOGUE_OPTIONS_SPELLING_CHKIGNORECAPS_TAG];
			chkIgnoreMixedCase.Text = StringCache.Instance[Tags.DIALOGUE_OPTIONS_SPELLING_CHKIGNOREMIXEDCASE_TAG];
			chkIgnoreDigits.Text = StringCache.Instance[Tags.DIALOGUE_OPTIONS_SPELLING_CHKIGNOREDIGITS_TAG];
			lblMaxSuggestions.Text = StringCache.Instance[Tags.DIALOGUE_OPTIONS_SPELLING_MAXSUGGESTIONS_TAG];
			chkAutocorrect.Text = StringCache.Instance[Tags.DIALOGUE_OPTIONS_SPELLING_CHKAUTOCORRECT_TAG];
			chkAutocapitalisation.Text = StringCache.Instance[Tags.DIALOGUE_OPTIONS_SPELLING_CHKAUTOCAPITALISATION_TAG];

			DialoguePageBase.FormatSubsectionLabel(lblAsYouTypeCaption);
			DialoguePageBase.FormatSubsectionLabel(lblAutocorrectCaption);

			chkAsYouType.CheckedChanged += new EventHandler(PageDataChanged);
			chkIgnoreCaps.CheckedChanged += new EventHandler(PageDataChanged);
			chkIgnoreMixedCase.CheckedChanged += new EventHandler(PageDataChanged);
			chkIgnoreDigits.CheckedChanged += new EventHandler(PageDataChanged);
			numMaxSuggestions.ValueChanged += new EventHandler(PageDataChanged);
			chkAutocorrect.CheckedChanged += new EventHandler(PageDataChanged);
			chkAutocapitalisation.CheckedChanged += new EventHandler(PageDataChanged);
		}

		/// <summary>
		/// Loads the controls from the spell check settings.
		/// </summary>
		public override void Initialise()
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "OptionsSpellingPage.Initialise");
			base.Initialise();

			chkAsYouType.Checked = CustomSettings.SpellCheck.AsYouTypeOn;
			chkIgnoreCaps.Checked = CustomSettings.SpellCheck.IgnoreAllCaps;
			chkIgnoreMixedCase.Checked = CustomSettings.SpellCheck.AllowMixedCase;
			chkIgnoreDigits.Checked = CustomSettings.SpellCheck.AllowDigitsInWords;
			numMaxSuggestions.Value = Math.Max(numMaxSuggestions.Minimum,
				Math.Min(numMaxSuggestions.Maximum, CustomSettings.SpellCheck.MaximumSuggestions));
			chkAutocorrect.Checked = CustomSettings.SpellCheck.AutocorrectOn;
			chkAutocapitalisation.Checked = CustomSettings.SpellCheck.AutocapitalisationOn;

			Trace.Write(eTraceLevel.METHOD_EXIT, "OptionsSpellingPage.Initialise");
		}

		/// <summary>
		/// Writes the settings; nothing here goes through the undo list, so no command is returned.
		/// </summary>
		public override CommandBase SaveChanges()
		{
			CustomSettings.SpellCheck.AsYouTypeOn = chkAsYouType.Checked;
			CustomSettings.SpellCheck.IgnoreAllCaps = chkIgnoreCaps.Checked;
			CustomSettings.SpellCheck.AllowMixedCase = chkIgnoreMixedCase.Checked;
			CustomSettings.SpellCheck.AllowDigitsInWords = chkIgnoreDigits.Checked;
			CustomSettings.SpellCheck.MaximumSuggestions = (int)numMaxSuggestions.Value;
			CustomSettings.SpellCheck.AutocorrectOn = chkAutocorrect.Checked;
			CustomSettings.SpellCheck.AutocapitalisationOn = chkAutocapitalisation.Checked;
			return null;
		}

		private void PageDataChanged(object sender, EventArgs e)
		{
			OnChanged();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblAsYouTypeCaption = new System.Windows.Forms.Label();
			this.chkAsYouType = new System.Windows.Forms.CheckBox();
			this.chkIgnoreCaps = new System.Windows.Forms.CheckBox();
			this.chkIgnoreMixedCase = new System.Windows.Forms.CheckBox();
			this.chkIgnoreDigits = new System.Windows.Forms.CheckBox();
			this.lblMaxSuggestions = new System.Windows.Forms.Label();
			this.numMaxSuggestions = new System.Windows.Forms.NumericUpDown();
			this.lblAutocorrectCaption = new System.Windows.Forms.Label();
			this.chkAutocorrect = new System.Windows.Forms.CheckBox();
			this.chkAutocapitalisation = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.numMaxSuggestions)).BeginInit();
			this.SuspendLayout();
			// 
			// lblAsYouTypeCaption
			// 
			this.lblAsYouTypeCaption.Location = new System.Drawing.Point(0, 0);
			this.lblAsYouTypeCaption.Name = "lblAsYouTypeCaption";
			this.lblAsYouTypeCaption.Size = new System.Drawing.Size(424, 20);
			this.lblAsYouTypeCaption.TabIndex = 0;
			// 
			// chkAsYouType
			// 
			this.chkAsYouType.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkAsYouType.Location = new System.Drawing.Point(8, 28);
			this.chkAsYouType.Name = "chkAsYouType";
			this.chkAsYouType.Size = new System.Drawing.Size(408, 20);
			this.chkAsYouType.TabIndex = 1;
			// 
			// chkIgnoreCaps
			// 
			this.chkIgnoreCaps.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkIgnoreCaps.Location = new System.Drawing.Point(8, 52);
			this.chkIgnoreCaps.Name = "chkIgnoreCaps";
			this.chkIgnoreCaps.Size = new System.Drawing.Size(408, 20);
			this.chkIgnoreCaps.TabIndex = 2;
			// 
			// chkIgnoreMixedCase
			// 
			this.chkIgnoreMixedCase.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkIgnoreMixedCase.Location = new System.Drawing.Point(8, 76);
			this.chkIgnoreMixedCase.Name = "chkIgnoreMixedCase";
			this.chkIgnoreMixedCase.Size = new System.Drawing.Size(408, 20);
			this.chkIgnoreMixedCase.TabIndex = 3;
			// 
			// chkIgnoreDigits
			// 
			this.chkIgnoreDigits.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkIgnoreDigits.Location = new System.Drawing.Point(8, 100);
			this.chkIgnoreDigits.Name = "chkIgnoreDigits";
			this.chkIgnoreDigits.Size = new System.Drawing.Size(408, 20);
			this.chkIgnoreDigits.TabIndex = 4;
			// 
			// lblMaxSuggestions
			// 
			this.lblMaxSuggestions.Location = new System.Drawing.Point(8, 128);
			this.lblMaxSuggestions.Name = "lblMaxSuggestions";
			this.lblMaxSuggestions.Size = new System.Drawing.Size(300, 20);
			this.lblMaxSuggestions.TabIndex = 5;
			// 
			// numMaxSuggestions
			// 
			this.numMaxSuggestions.Location = new System.Drawing.Point(316, 126);
			this.numMaxSuggestions.Maximum = new decimal(new int[] {20, 0, 0, 0});
			this.numMaxSuggestions.Minimum = new decimal(new int[] {1, 0, 0, 0});
			this.numMaxSuggestions.Name = "numMaxSuggestions";
			this.numMaxSuggestions.Size = new System.Drawing.Size(56, 20);
			this.numMaxSuggestions.TabIndex = 6;
			this.numMaxSuggestions.Value = new decimal(new int[] {5, 0, 0, 0});
			// 
			// lblAutocorrectCaption
			// 
			this.lblAutocorrectCaption.Location = new System.Drawing.Point(0, 164);
			this.lblAutocorrectCaption.Name = "lblAutocorrectCaption";
			this.lblAutocorrectCaption.Size = new System.Drawing.Size(424, 20);
			this.lblAutocorrectCaption.TabIndex = 7;
			// 
			// chkAutocorrect
			// 
			this.chkAutocorrect.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkAutocorrect.Location = new System.Drawing.Point(8, 192);
			this.chkAutocorrect.Name = "chkAutocorrect";
			this.chkAutocorrect.Size = new System.Drawing.Size(408, 20);
			this.chkAutocorrect.TabIndex = 8;
			// 
			// chkAutocapitalisation
			// 
			this.chkAutocapitalisation.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkAutocapitalisation.Location = new System.Drawing.Point(8, 216);
			this.chkAutocapitalisation.Name = "chkAutocapitalisation";
			this.chkAutocapitalisation.Size = new System.Drawing.Size(408, 20);
			this.chkAutocapitalisation.TabIndex = 9;
			// 
			// OptionsSpellingPage
			// 
			this.Controls.Add(this.lblAsYouTypeCaption);
			this.Controls.Add(this.chkAsYouType);
			this.Controls.Add(this.chkIgnoreCaps);
			this.Controls.Add(this.chkIgnoreMixedCase);
			this.Controls.Add(this.chkIgnoreDigits);
			this.Controls.Add(this.lblMaxSuggestions);
			this.Controls.Add(this.numMaxSuggestions);
			this.Controls.Add(this.lblAutocorrectCaption);
			this.Controls.Add(this.chkAutocorrect);
			this.Controls.Add(this.chkAutocapitalisation);
			this.Name = "OptionsSpellingPage";
			this.Size = new System.Drawing.Size(424, 256);
			((System.ComponentModel.ISupportInitialize)(this.numMaxSuggestions)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
