using System;
using System.Collections;
using System.Collections.Specialized;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;

using TalraBex.Commands;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.Language;
using TalraBex.Utils.Trace;
using Tags = TalraBex.Constants.Language.Tags;

namespace TalraBex.Dialogues.Options
{
	/// <summary>
	/// Options page for the project's terminology: each term the program lets the user rename is
	/// listed with what it relates to, its original wording and its current wording, and a new
	/// wording can be typed for it. On save the project's item names are replaced in one command.
	/// </summary>
	public class OptionsTerminologyPage : DialoguePageBase
	{
		private Label lblCaption;
		private ListView lvwTerms;
		private ColumnHeader colRelatesTo;
		private ColumnHeader colOriginal;
		private ColumnHeader colCurrent;
		private Label lblNewValue;
		private TextBox txtNewValue;

		// Token key -> new wording typed on this page.
		private Hashtable mNewValues = new Hashtable();
		private bool mLoading = false;

		public OptionsTerminologyPage() : base()
		{
			InitializeComponent();

			lblCaption.Text = StringCache.Instance[Tags.DIALOGUE_OPTIONS_TERMINOLOGY_GROUP_TAG];
			colRelatesTo.Text = StringCache.Instance[Tags.DIALOGUE_OPTIONS_TERMINOLOGY_RELATES_TO_TAG];
			colOriginal.Text = StringCache.Instance[Tags.DIALOGUE_OPTIONS_TERMINOLOGY_ORIGINAL_TAG];
			colCurrent.Text = StringCache.Instance[Tags.DIALOGUE_OPTIONS_TERMINOLOGY_CURRENT_TAG];
			lblNewValue.Text = StringCache.Instance[Tags.DIALOGUE_OPTIONS_TERMINOLOGY_NEW_TAG];
			DialoguePageBase.FormatSubsectionLabel(lblCaption);

			lvwTerms.SelectedIndexChanged += new EventHandler(lvwTerms_SelectedIndexChanged);
			txtNewValue.TextChanged += new EventHandler(txtNewValue_TextChanged);
		}

		/// <summary>
		/// Lists the renameable terms: the entries of the variable string table that the string
		/// cache reports as not hidden.
		/// </summary>
		public override void Initialise()
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "OptionsTerminologyPage.Initialise");
			base.Initialise();

			mLoading = true;
			mNewValues.Clear();
			lvwTerms.Items.Clear();
			txtNewValue.Text = "";

			ResourceManager lManager = new ResourceManager("TalraBex.Language.Resx.Variable.Variable", typeof(StringCache).Assembly);
			ResourceSet lSet = lManager.GetResourceSet(CultureInfo.CurrentCulture, true, true);
			ArrayList lKeys = new ArrayList();
			if (lSet != null)
			{
				foreach (DictionaryEntry lEntry in lSet)
				{
					lKeys.Add((string)lEntry.Key);
				}
			}
			lKeys.Sort();

			foreach (string lKey in lKeys)
			{
				StringCache.VarLanguageItem lItem = StringCache.Instance.GetVarLanguageItem(lKey);
				if (lItem.Hidden)
				{
					continue;
				}
				ListViewItem lRow = new ListViewItem(lItem.RelatesTo);
				lRow.SubItems.Add(StringCache.Instance.OriginalTokenValue(lKey));
				lRow.SubItems.Add(CurrentValue(lKey));
				lRow.Tag = lKey;
				lvwTerms.Items.Add(lRow);
			}
			mLoading = false;

			Trace.Write(eTraceLevel.METHOD_EXIT, "OptionsTerminologyPage.Initialise");
		}

		/// <summary>
		/// One UpdateCommand on the current project replacing its item names with the current ones
		/// plus the new wordings; null when nothing was typed.
		/// </summary>
		public override CommandBase SaveChanges()
		{
			if (mNewValues.Count == 0 || Interface.Instance.CurrentProject == null)
			{
				return null;
			}

			Project lProject = (Project)Interface.Instance.CurrentProject;
			TalraBexNameValueCollection lNames = new TalraBexNameValueCollection();
			if (lProject.ItemNamesCollection != null)
			{
				lNames.Add(lProject.ItemNamesCollection);
			}
			foreach (DictionaryEntry lEntry in mNewValues)
			{
				string lValue = ((string)lEntry.Value).Trim();
				if (lValue.Length == 0)
				{
					lNames.Remove((string)lEntry.Key);
				}
				else
				{
					lNames[(string)lEntry.Key] = lValue;
				}
			}

			ListDictionary lDefinitions = new ListDictionary();
			lDefinitions.Add(typeof(Project).GetProperty(nameof(Project.ItemNamesCollection)), lNames);
			return new UpdateCommand(lProject, lDefinitions);
		}

		private string CurrentValue(string xiKey)
		{
			NameValueCollection lNames = StringCache.Instance.CustomItemNames;
			string lValue = (lNames != null) ? lNames[xiKey] : null;
			return lValue ?? StringCache.Instance.OriginalTokenValue(xiKey);
		}

		private void lvwTerms_SelectedIndexChanged(object sender, EventArgs e)
		{
			mLoading = true;
			if (lvwTerms.SelectedItems.Count == 0)
			{
				txtNewValue.Text = "";
				txtNewValue.Enabled = false;
			}
			else
			{
				string lKey = (string)lvwTerms.SelectedItems[0].Tag;
				txtNewValue.Text = mNewValues.ContainsKey(lKey) ? (string)mNewValues[lKey] : "";
				txtNewValue.Enabled = true;
			}
			mLoading = false;
		}

		private void txtNewValue_TextChanged(object sender, EventArgs e)
		{
			if (mLoading || lvwTerms.SelectedItems.Count == 0)
			{
				return;
			}
			mNewValues[(string)lvwTerms.SelectedItems[0].Tag] = txtNewValue.Text;
			OnChanged();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblCaption = new System.Windows.Forms.Label();
			this.lvwTerms = new System.Windows.Forms.ListView();
			this.colRelatesTo = new System.Windows.Forms.ColumnHeader();
			this.colOriginal = new System.Windows.Forms.ColumnHeader();
			this.colCurrent = new System.Windows.Forms.ColumnHeader();
			this.lblNewValue = new System.Windows.Forms.Label();
			this.txtNewValue = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// lblCaption
			// 
			this.lblCaption.Location = new System.Drawing.Point(0, 0);
			this.lblCaption.Name = "lblCaption";
			this.lblCaption.Size = new System.Drawing.Size(424, 20);
			this.lblCaption.TabIndex = 0;
			// 
			// lvwTerms
			// 
			this.lvwTerms.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.colRelatesTo,
				this.colOriginal,
				this.colCurrent});
			this.lvwTerms.FullRowSelect = true;
			this.lvwTerms.HideSelection = false;
			this.lvwTerms.Location = new System.Drawing.Point(8, 28);
			this.lvwTerms.MultiSelect = false;
			this.lvwTerms.Name = "lvwTerms";
			this.lvwTerms.Size = new System.Drawing.Size(408, 180);
			this.lvwTerms.TabIndex = 1;
			this.lvwTerms.View = System.Windows.Forms.View.Details;
			this.colRelatesTo.Width = 136;
			this.colOriginal.Width = 134;
			this.colCurrent.Width = 134;
			// 
			// lblNewValue
			// 
			this.lblNewValue.Location = new System.Drawing.Point(8, 220);
			this.lblNewValue.Name = "lblNewValue";
			this.lblNewValue.Size = new System.Drawing.Size(136, 20);
			this.lblNewValue.TabIndex = 2;
			// 
			// txtNewValue
			// 
			this.txtNewValue.Enabled = false;
			this.txtNewValue.Location = new System.Drawing.Point(148, 218);
			this.txtNewValue.Name = "txtNewValue";
			this.txtNewValue.Size = new System.Drawing.Size(268, 20);
			this.txtNewValue.TabIndex = 3;
			// 
			// OptionsTerminologyPage
			// 
			this.Controls.Add(this.lblCaption);
			this.Controls.Add(this.lvwTerms);
			this.Controls.Add(this.lblNewValue);
			this.Controls.Add(this.txtNewValue);
			this.Name = "OptionsTerminologyPage";
			this.Size = new System.Drawing.Size(424, 256);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
