using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using TalraBex.Commands;
using TalraBex.DataModel;
using TalraBex.DataModel.UIState;
using TalraBex.Language;
using TalraBex.Utils.Trace;
using Tags = TalraBex.Constants.Language.Tags;

namespace TalraBex.Dialogues.ControlFormat
{
	/// <summary>
	/// Format page for one font: shows the font in a sample and changes it through the Format Text
	/// dialogue. FontProperty names the font property edited, on the control state or, with
	/// ProjectFont set, on the current project; a page whose FontProperty is not a Font is read and
	/// saved by its dialogue through SelectedFont.
	/// </summary>
	public class FontChooserPage : ControlFormatDialoguePageBase
	{
		private Label lblCaption;
		private Label lblSample;
		private Button btnChange;
		private CheckBox chkApplyToAllPages;

		private PropertyInfo mFontProperty;
		private bool mProjectFont = false;
		private bool mShowColour = false;
		private bool mShowApplyToAllPages = false;
		private Color mSelectedColour = Color.Black;
		private Font mSelectedFont;
		private Font mOriginalFont;
		private object mTarget;

		public FontChooserPage() : base()
		{
			InitializeComponent();

			btnChange.Text = StringCache.Instance[Tags.DIALOGUE_FONT_TITLE_TAG];
			chkApplyToAllPages.Text = StringCache.Instance[Tags.DIALOGUE_FONT_APPLYTOALLPAGESTEXT];
			SelectedFont = this.Font;
		}

		#region Properties

		public string Caption
		{
			get { return lblCaption.Text; }
			set { lblCaption.Text = value; }
		}

		public PropertyInfo FontProperty
		{
			get { return mFontProperty; }
			set { mFontProperty = value; }
		}

		/// <summary>
		/// When set, FontProperty is read from and saved to the current project.
		/// </summary>
		public bool ProjectFont
		{
			get { return mProjectFont; }
			set { mProjectFont = value; }
		}

		public Font SelectedFont
		{
			get { return mSelectedFont; }
			set
			{
				mSelectedFont = value;
				if (value != null)
				{
					lblSample.Font = value;
					lblSample.Text = value.Name + " " + value.SizeInPoints.ToString("0.#");
				}
			}
		}

		public Color SelectedColour
		{
			get { return mSelectedColour; }
			set { mSelectedColour = value; lblSample.ForeColor = mShowColour ? value : SystemColors.ControlText; }
		}

		public bool ShowColour
		{
			get { return mShowColour; }
			set { mShowColour = value; SelectedColour = mSelectedColour; }
		}

		public bool ShowApplyToAllPages
		{
			get { return mShowApplyToAllPages; }
			set { mShowApplyToAllPages = value; chkApplyToAllPages.Visible = value; }
		}

		public bool ApplyToAllPages
		{
			get { return mShowApplyToAllPages && chkApplyToAllPages.Checked; }
			set { chkApplyToAllPages.Checked = value; }
		}

		#endregion

		private bool EditsFontProperty
		{
			get { return mFontProperty != null && mFontProperty.PropertyType == typeof(Font); }
		}

		/// <summary>
		/// Shows the font held by FontProperty on the state or the project.
		/// </summary>
		public override void Initialise(ControlState xiState)
		{
			Trace.Write(eTraceLevel._120_METHODS, "FontChooserPage.Initialise(xiState)-->");
			base.Initialise(xiState);

			mTarget = mProjectFont ? (object)Interface.Instance.CurrentProject : xiState;
			if (EditsFontProperty && mTarget != null && mFontProperty.DeclaringType.IsInstanceOfType(mTarget))
			{
				Font lFont = mFontProperty.GetValue(mTarget, null) as Font;
				if (lFont != null)
				{
					SelectedFont = lFont;
				}
			}
			else
			{
				mTarget = null;
			}
			mOriginalFont = SelectedFont;
			Dirty = false;

			Trace.Write(eTraceLevel._120_METHODS, "FontChooserPage.Initialise(xiState)<--");
		}

		/// <summary>
		/// An UpdateCommand setting FontProperty to the chosen font, or null when the font is
		/// unchanged or the page's dialogue saves it.
		/// </summary>
		public override CommandBase SaveChanges()
		{
			if (mTarget == null || !EditsFontProperty || mSelectedFont == null || mSelectedFont.Equals(mOriginalFont))
			{
				return null;
			}
			ListDictionary lDefinitions = new ListDictionary();
			lDefinitions.Add(mFontProperty, mSelectedFont);
			return new UpdateCommand(mTarget, lDefinitions);
		}

		private void btnChange_Click(object sender, EventArgs e)
		{
			using (TalraBexFontDialogue lDialogue = new TalraBexFontDialogue())
			{
				lDialogue.SelectedFont = mSelectedFont;
				lDialogue.ShowColor = mShowColour;
				lDialogue.Color = mSelectedColour;
				if (lDialogue.ShowDialog(this) == DialogResult.OK)
				{
					SelectedFont = lDialogue.SelectedFont;
					if (mShowColour)
					{
						SelectedColour = lDialogue.Color;
					}
					OnChanged();
				}
			}
		}

		private void chkApplyToAllPages_CheckedChanged(object sender, EventArgs e)
		{
			OnChanged();
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.lblCaption = new System.Windows.Forms.Label();
			this.lblSample = new System.Windows.Forms.Label();
			this.btnChange = new System.Windows.Forms.Button();
			this.chkApplyToAllPages = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// lblCaption
			// 
			this.lblCaption.Location = new System.Drawing.Point(8, 8);
			this.lblCaption.Name = "lblCaption";
			this.lblCaption.Size = new System.Drawing.Size(408, 20);
			this.lblCaption.TabIndex = 0;
			// 
			// lblSample
			// 
			this.lblSample.BackColor = System.Drawing.Color.White;
			this.lblSample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblSample.Location = new System.Drawing.Point(8, 32);
			this.lblSample.Name = "lblSample";
			this.lblSample.Size = new System.Drawing.Size(408, 72);
			this.lblSample.TabIndex = 1;
			this.lblSample.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btnChange
			// 
			this.btnChange.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnChange.Location = new System.Drawing.Point(8, 112);
			this.btnChange.Name = "btnChange";
			this.btnChange.Size = new System.Drawing.Size(120, 26);
			this.btnChange.TabIndex = 2;
			this.btnChange.Click += new System.EventHandler(this.btnChange_Click);
			// 
			// chkApplyToAllPages
			// 
			this.chkApplyToAllPages.Location = new System.Drawing.Point(8, 146);
			this.chkApplyToAllPages.Name = "chkApplyToAllPages";
			this.chkApplyToAllPages.Size = new System.Drawing.Size(408, 20);
			this.chkApplyToAllPages.TabIndex = 3;
			this.chkApplyToAllPages.Visible = false;
			this.chkApplyToAllPages.CheckedChanged += new System.EventHandler(this.chkApplyToAllPages_CheckedChanged);
			// 
			// FontChooserPage
			// 
			this.Controls.Add(this.lblCaption);
			this.Controls.Add(this.lblSample);
			this.Controls.Add(this.btnChange);
			this.Controls.Add(this.chkApplyToAllPages);
			this.Name = "FontChooserPage";
			this.Size = new System.Drawing.Size(424, 256);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
