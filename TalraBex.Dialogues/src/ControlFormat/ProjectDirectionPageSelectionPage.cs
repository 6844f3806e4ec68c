/*
 * A dialogue page for choosing how project-direction content is shown: on individual pages or on
 * one summary page. For the summary page, it also chooses which bullet categories appear, plus two
 * display options. Initialise copies a ProjectDirectionControlState into the controls, and
 * GetCheckBoxBulletType and the three properties read the current choices back out. The checkbox
 * handler keeps the user from going below two or above three categories, and DisableCheckBoxes
 * decides which boxes can still be clicked. mSettingUpControls is shared by Initialise and the
 * handler so that changes made from code are not treated as user edits.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using TalraBex.Utils.Trace;
using TalraBex.Language;
using TalraBex.ControlLib;
using TalraBex.DataModel.Objects;

namespace TalraBex.Dialogues.ControlFormat
{
	public class ProjectDirectionPageSelectionPage : ControlFormatDialoguePageBase 
	{
		private System.Windows.Forms.RadioButton radShowSummaryPage;
		private System.Windows.Forms.RadioButton radShowIndividualPages;
		private System.Windows.Forms.CheckBox chkObjectives;
		private System.Windows.Forms.CheckBox chkDeliverables;
		private System.Windows.Forms.CheckBox chkSuccessMetrics;
		private System.Windows.Forms.CheckBox chkFreeText;
		private System.Windows.Forms.CheckBox chkBudget;
		private System.Windows.Forms.Panel pnlPageSelection;
		private System.Windows.Forms.CheckBox chkShowBrilanixs;
		private System.Windows.Forms.CheckBox chkKeyIssues;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.CheckBox chkShowGridLines;
		private System.Windows.Forms.Panel pnlPageDisplay;
		private System.Windows.Forms.Label lblPageSelection;
		private System.Windows.Forms.Label lblPageDisplay;

		/// <summary>
		/// Set while checkboxes are being changed from code, so chkPageSelection_CheckedChanged
		/// ignores the CheckedChanged events those changes raise, including the ones it causes
		/// itself.
		/// </summary>
		protected bool mSettingUpControls;
		/// <summary>
		/// The state last passed to Initialise, or null when that state was not a
		/// ProjectDirectionControlState.
		/// </summary>
		protected TalraBex.DataModel.UIState.ProjectDirectionControlState mControlState;

		public ProjectDirectionPageSelectionPage()
		{
			Trace.Write(eTraceLevel.DEBUG, "ControlFormat.ProjectDirectionPageSelectionPage: Begin constructor");

			InitializeComponent();

			// Set display strings
			lblPageSelection.Text = StringCache.Instance["msgPageSelectionDescription"];
			lblPageDisplay.Text = StringCache.Instance["msgPageDisplayDescription"];

			chkBudget.Text = StringCache.Instance["msgBudget"];
			chkDeliverables.Text = StringCache.Instance["msgDeliverables"];
			chkFreeText.Text = StringCache.Instance["msgFreeText"];
			chkKeyIssues.Text = StringCache.Instance["msgKeyIssues"];
			chkObjectives.Text = StringCache.Instance["msgObjectives"];
			chkSuccessMetrics.Text = StringCache.Instance["msgSuccessMetrics"];

			chkShowBrilanixs.Text = StringCache.Instance["msgIncludeBrilanixsPrint"];
			chkShowGridLines.Text = StringCache.Instance["msgShowGridLines"];

			radShowIndividualPages.Text = StringCache.Instance["msgIndividualPages"];
			string showSummaryPageString = StringCache.Instance["wrnSlideCountLimit"];
			// Fills the string's format placeholders with 2 and 3, the same lower and upper
			// category counts that the checkbox handler and DisableCheckBoxes keep.
			radShowSummaryPage.Text = string.Format(showSummaryPageString, 2, 3);

			DialoguePageBase.FormatSubsectionLabel(lblPageDisplay);
			DialoguePageBase.FormatSubsectionLabel(lblPageSelection);

			Trace.Write(eTraceLevel.DEBUG, "ControlFormat.ProjectDirectionPageSelectionPage: End constructor");
		}
		#region Public properties
		/// <summary>
		/// Reads the checkbox rather than mControlState, so it reflects the user's current choice,
		/// not the state given to Initialise.
		/// </summary>
		public bool ShowBrilanixs
		{
			get
			{
				Trace.Write(eTraceLevel.API, "ControlFormat.ProjectDirectionPageSelectionPage.ShowBrilanixs");
				return chkShowBrilanixs.Checked;
			}
		}
		public bool ShowGridLines
		{
			get
			{
				Trace.Write(eTraceLevel.API, "ControlFormat.ProjectDirectionPageSelectionPage.ShowGridLines");
				return chkShowGridLines.Checked;
			}
		}

		/// <summary>
		/// The two radio buttons share a panel and are mutually exclusive, so false here means
		/// individual pages are selected.
		/// </summary>
		public bool ShowSummaryPage
		{
			get
			{
				Trace.Write(eTraceLevel.API, "ControlFormat.ProjectDirectionPageSelectionPage.ShowSummaryPage");
				return radShowSummaryPage.Checked;
			}
		}

		#endregion

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Methods
		public override void Initialise(TalraBex.DataModel.UIState.ControlState xiState)
		{
			Trace.Write(eTraceLevel.DEBUG, "ControlFormat.ProjectDirectionPageSelectionPage.Initialise: Begin");

			// Raised before anything is loaded, so checkbox events fired while values are copied
			// in are ignored by the selection handler instead of being corrected.
			mSettingUpControls = true;

			base.Initialise(xiState);
			
			mControlState = xiState as TalraBex.DataModel.UIState.ProjectDirectionControlState;

			// Any other state type leaves the controls at their current values.
			if (mControlState != null)
			{
				chkShowBrilanixs.Checked = mControlState.ShowBrilanixs;
				chkShowGridLines.Checked = mControlState.ShowGridLines;

				// Both radio buttons are set explicitly so they agree whichever one was selected
				// before.
				radShowIndividualPages.Checked = !mControlState.ShowSummaryPage;
				radShowSummaryPage.Checked = mControlState.ShowSummaryPage;

				// Loaded after the radio buttons because DisableCheckBoxes, called inside it,
				// depends on which radio button is selected.
				SetCheckBoxBulletType(mControlState.SummaryPageContent);
			}

			mSettingUpControls = false;
			Trace.Write(eTraceLevel.DEBUG, "ControlFormat.ProjectDirectionPageSelectionPage.Initialise: End");
		}

		/// <summary>
		/// Builds the result in a fixed order (objectives, key issues, deliverables, success
		/// metrics, budget, free text), not in click order, and returns an empty array when none
		/// are checked. For example, budget and objectives checked gives {OBJECTIVES, BUDGET}.
		/// </summary>
		public eBulletType[] GetCheckBoxBulletType()
		{
			Trace.Write(eTraceLevel.DEBUG, "ControlFormat.ProjectDirectionPageSelectionPage.GetCheckBoxBulletType: Begin");

			ArrayList bulletTypes = new ArrayList();
			if ( chkObjectives.Checked )
			{
				bulletTypes.Add( eBulletType.OBJECTIVES );
			}
			if ( chkKeyIssues.Checked )
			{
				bulletTypes.Add( eBulletType.KEYISSUES );
			}
			if ( chkDeliverables.Checked )
			{
				bulletTypes.Add( eBulletType.DELIVERABLES );
			}
			if ( chkSuccessMetrics.Checked )
			{
				bulletTypes.Add( eBulletType.SUCCESSMETRICS );
			}
			if ( chkBudget.Checked )
			{
				bulletTypes.Add( eBulletType.BUDGET );
			}
			if ( chkFreeText.Checked )
			{
				bulletTypes.Add( eBulletType.FREETEXT );
			}
			eBulletType[] returnTypes = new eBulletType[bulletTypes.Count];
			bulletTypes.CopyTo(returnTypes);
			Trace.Write(eTraceLevel.DEBUG, "ControlFormat.ProjectDirectionPageSelectionPage.GetCheckBoxBulletType: End");
			return returnTypes;
		}

		/// <summary>
		/// Checks each box whose category occurs in xiBulletTypes and clears the rest. Array order
		/// and duplicates make no difference, and categories without a box are ignored. The array
		/// must not be null, since Array.IndexOf throws on null.
		/// </summary>
		protected void SetCheckBoxBulletType(eBulletType[] xiBulletTypes)
		{
			Trace.Write(eTraceLevel.DEBUG, "ControlFormat.ProjectDirectionPageSelectionPage.SetCheckBoxBulletType: Begin");

			if ( Array.IndexOf( xiBulletTypes, eBulletType.BUDGET ) == -1 )
			{
				chkBudget.Checked = false;
			}
			else
			{
				chkBudget.Checked = true;
			}
			if ( Array.IndexOf( xiBulletTypes, eBulletType.DELIVERABLES ) == -1 )
			{
				chkDeliverables.Checked = false;
			}
			else
			{
				chkDeliverables.Checked = true;
			}
			if ( Array.IndexOf( xiBulletTypes, eBulletType.FREETEXT ) == -1 )
			{
				chkFreeText.Checked = false;
			}
			else
			{
				chkFreeText.Checked = true;
			}
			if ( Array.IndexOf( xiBulletTypes, eBulletType.KEYISSUES ) == -1 )
			{
				chkKeyIssues.Checked = false;
			}
			else
			{
				chkKeyIssues.Checked = true;
			}
			if ( Array.IndexOf( xiBulletTypes, eBulletType.OBJECTIVES ) == -1 )
			{
				chkObjectives.Checked = false;
			}
			else
			{
				chkObjectives.Checked = true;
			}
			if ( Array.IndexOf( xiBulletTypes, eBulletType.SUCCESSMETRICS ) == -1 )
			{
				chkSuccessMetrics.Checked = false;
			}
			else
			{
				chkSuccessMetrics.Checked = true;
			}

			// Recomputed because the number of checked boxes may have changed.
			DisableCheckBoxes();

			Trace.Write(eTraceLevel.DEBUG, "ControlFormat.ProjectDirectionPageSelectionPage.SetCheckBoxBulletType: End");
		}

		#endregion

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.radShowSummaryPage = new System.Windows.Forms.RadioButton();
			this.radShowIndividualPages = new System.Windows.Forms.RadioButton();
			this.chkObjectives = new System.Windows.Forms.CheckBox();
			this.chkDeliverables = new System.Windows.Forms.CheckBox();
			this.chkSuccessMetrics = new System.Windows.Forms.CheckBox();
			this.chkFreeText = new System.Windows.Forms.CheckBox();
			this.chkBudget = new System.Windows.Forms.CheckBox();
			this.pnlPageSelection = new System.Windows.Forms.Panel();
			this.chkKeyIssues = new System.Windows.Forms.CheckBox();
			this.pnlPageDisplay = new System.Windows.Forms.Panel();
			this.chkShowBrilanixs = new System.Windows.Forms.CheckBox();
			this.chkShowGridLines = new System.Windows.Forms.CheckBox();
			this.lblPageSelection = new System.Windows.Forms.Label();
			this.lblPageDisplay = new System.Windows.Forms.Label();
			this.pnlPageSelection.SuspendLayout();
			this.pnlPageDisplay.SuspendLayout();
			this.SuspendLayout();
			// 
			// radShowSummaryPage
			// 
			this.radShowSummaryPage.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radShowSummaryPage.Location = new System.Drawing.Point(14, 48);
			this.radShowSummaryPage.Name = "radShowSummaryPage";
			this.radShowSummaryPage.Size = new System.Drawing.Size(322, 24);
			this.radShowSummaryPage.TabIndex = 0;
			this.radShowSummaryPage.Text = "Show summary page";
			this.radShowSummaryPage.CheckedChanged += new System.EventHandler(this.radShowPages_CheckedChanged);
			// 
			// radShowIndividualPages
			// 
			this.radShowIndividualPages.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radShowIndividualPages.Location = new System.Drawing.Point(14, 22);
			this.radShowIndividualPages.Name = "radShowIndividualPages";
			this.radShowIndividualPages.Size = new System.Drawing.Size(322, 24);
			this.radShowIndividualPages.TabIndex = 1;
			this.radShowIndividualPages.Text = "Show on individual pages";
			this.radShowIndividualPages.CheckedChanged += new System.EventHandler(this.radShowPages_CheckedChanged);
			// 
			// chkObjectives
			// 
			this.chkObjectives.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkObjectives.Location = new System.Drawing.Point(32, 76);
			this.chkObjectives.Name = "chkObjectives";
			this.chkObjectives.Size = new System.Drawing.Size(114, 24);
			this.chkObjectives.TabIndex = 2;
			this.chkObjectives.Text = "Objectives";
			this.chkObjectives.CheckedChanged += new System.EventHandler(this.chkPageSelection_CheckedChanged);
			// 
			// chkDeliverables
			// 
			this.chkDeliverables.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkDeliverables.Location = new System.Drawing.Point(32, 128);
			this.chkDeliverables.Name = "chkDeliverables";
			this.chkDeliverables.Size = new System.Drawing.Size(114, 24);
			this.chkDeliverables.TabIndex = 3;
			this.chkDeliverables.Text = "Deliverables";
			this.chkDeliverables.CheckedChanged += new System.EventHandler(this.chkPageSelection_CheckedChanged);
			// 
			// chkSuccessMetrics
			// 
			this.chkSuccessMetrics.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkSuccessMetrics.Location = new System.Drawing.Point(164, 76);
			this.chkSuccessMetrics.Name = "chkSuccessMetrics";
			this.chkSuccessMetrics.Size = new System.Drawing.Size(166, 24);
			this.chkSuccessMetrics.TabIndex = 4;
			this.chkSuccessMetrics.Text = "Success metrics";
			this.chkSuccessMetrics.CheckedChanged += new System.EventHandler(this.chkPageSelection_CheckedChanged);
			// 
			// chkFreeText
			// 
			this.chkFreeText.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkFreeText.Location = new System.Drawing.Point(164, 128);
			this.chkFreeText.Name = "chkFreeText";
			this.chkFreeText.Size = new System.Drawing.Size(166, 24);
			this.chkFreeText.TabIndex = 7;
			this.chkFreeText.Text = "Free text";
			this.chkFreeText.CheckedChanged += new System.EventHandler(this.chkPageSelection_CheckedChanged);
			// 
			// chkBudget
			// 
			this.chkBudget.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkBudget.Location = new System.Drawing.Point(164, 102);
			this.chkBudget.Name = "chkBudget";
			this.chkBudget.Size = new System.Drawing.Size(166, 24);
			this.chkBudget.TabIndex = 8;
			this.chkBudget.Text = "Budget";
			this.chkBudget.CheckedChanged += new System.EventHandler(this.chkPageSelection_CheckedChanged);
			// 
			// pnlPageSelection
			// 
			this.pnlPageSelection.Controls.Add(this.lblPageSelection);
			this.pnlPageSelection.Controls.Add(this.chkKeyIssues);
			this.pnlPageSelection.Controls.Add(this.chkObjectives);
			this.pnlPageSelection.Controls.Add(this.chkDeliverables);
			this.pnlPageSelection.Controls.Add(this.chkSuccessMetrics);
			this.pnlPageSelection.Controls.Add(this.chkFreeText);
			this.pnlPageSelection.Controls.Add(this.chkBudget);
			this.pnlPageSelection.Controls.Add(this.radShowSummaryPage);
			this.pnlPageSelection.Controls.Add(this.radShowIndividualPages);
			this.pnlPageSelection.Location = new System.Drawing.Point(10, 8);
			this.pnlPageSelection.Name = "pnlPageSelection";
			this.pnlPageSelection.Size = new System.Drawing.Size(538, 166);
			this.pnlPageSelection.TabIndex = 9;
			// 
			// chkKeyIssues
			// 
			this.chkKeyIssues.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkKeyIssues.Location = new System.Drawing.Point(32, 102);
			this.chkKeyIssues.Name = "chkKeyIssues";
			this.chkKeyIssues.Size = new System.Drawing.Size(114, 24);
			this.chkKeyIssues.TabIndex = 9;
			this.chkKeyIssues.Text = "Key issues";
			this.chkKeyIssues.CheckedChanged += new System.EventHandler(this.chkPageSelection_CheckedChanged);
			// 
			// pnlPageDisplay
			// 
			this.pnlPageDisplay.Controls.Add(this.lblPageDisplay);
			this.pnlPageDisplay.Controls.Add(this.chkShowBrilanixs);
			this.pnlPageDisplay.Controls.Add(this.chkShowGridLines);
			this.pnlPageDisplay.Location = new System.Drawing.Point(10, 180);
			this.pnlPageDisplay.Name = "pnlPageDisplay";
			this.pnlPageDisplay.Size = new System.Drawing.Size(538, 80);
			this.pnlPageDisplay.TabIndex = 10;
			// 
			// chkShowBrilanixs
			// 
			this.chkShowBrilanixs.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkShowBrilanixs.Location = new System.Drawing.Point(12, 22);
			this.chkShowBrilanixs.Name = "chkShowBrilanixs";
			this.chkShowBrilanixs.Size = new System.Drawing.Size(148, 24);
			this.chkShowBrilanixs.TabIndex = 0;
			this.chkShowBrilanixs.Text = "Show brilanixs";
			this.chkShowBrilanixs.CheckedChanged += new System.EventHandler(this.chkShowBrilanixs_CheckedChanged);
			// 
			// chkShowGridLines
			// 
			this.chkShowGridLines.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkShowGridLines.Location = new System.Drawing.Point(12, 50);
			this.chkShowGridLines.Name = "chkShowGridLines";
			this.chkShowGridLines.Size = new System.Drawing.Size(148, 24);
			this.chkShowGridLines.TabIndex = 1;
			this.chkShowGridLines.Text = "Show grid lines";
			this.chkShowGridLines.CheckedChanged += new System.EventHandler(this.chkShowGridLines_CheckedChanged);
			// 
			// lblPageSelection
			// 
			this.lblPageSelection.Location = new System.Drawing.Point(0, 0);
			this.lblPageSelection.Name = "lblPageSelection";
			this.lblPageSelection.Size = new System.Drawing.Size(536, 18);
			this.lblPageSelection.TabIndex = 10;
			// 
			// lblPageDisplay
			// 
			this.lblPageDisplay.Location = new System.Drawing.Point(0, 0);
			this.lblPageDisplay.Name = "lblPageDisplay";
			this.lblPageDisplay.Size = new System.Drawing.Size(536, 18);
			this.lblPageDisplay.TabIndex = 11;
			// 
			// ProjectDirectionPageSelectionPage
			// 
			this.Controls.Add(this.pnlPageDisplay);
			this.Controls.Add(this.pnlPageSelection);
			this.Name = "ProjectDirectionPageSelectionPage";
			this.Size = new System.Drawing.Size(560, 266);
			this.pnlPageSelection.ResumeLayout(false);
			this.pnlPageDisplay.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Event Handlers

		/// <summary>
		/// Both radio buttons raise this, the one losing its check and the one gaining it, so a
		/// switch runs DisableCheckBoxes and OnChanged twice.
		/// </summary>
		protected void radShowPages_CheckedChanged(object sender, System.EventArgs e)
		{
			Trace.Write(eTraceLevel.DEBUG, "ControlFormat.ProjectDirectionPageSelectionPage.radShowPages_CheckedChanged: Begin");

			DisableCheckBoxes();
			OnChanged();

			Trace.Write(eTraceLevel.DEBUG, "ControlFormat.ProjectDirectionPageSelectionPage.radShowPages_CheckedChanged: End");
		}

		/// <summary>
		/// CheckedChanged fires after Checked has changed, so NumberChecked already includes the
		/// box just clicked.
		/// </summary>
		protected void chkPageSelection_CheckedChanged(object sender, System.EventArgs e)
		{
			Trace.Write(eTraceLevel.DEBUG, "ControlFormat.ProjectDirectionPageSelectionPage.chkPageSelection_CheckedChanged: Begin");

			CheckBox c = sender as CheckBox;

			if (!mSettingUpControls && c != null)
			{
				// The Checked assignments below re-enter this handler, which returns at once
				// because of this flag.
				mSettingUpControls = true;

				int noChecked = NumberChecked();

				// Refuses to drop below two. With two checked, unchecking one leaves one, so that
				// box is checked again.
				if (!c.Checked && noChecked < 2)
				{
					c.Checked = true;
				}
				else if(noChecked > 2)
				{
					// This is how many boxes to clear to get back to three; it is 0 when exactly
					// three are checked, so nothing changes then. With four checked, one box other
					// than the one just clicked is cleared, trying budget, deliverables, free
					// text, key issues, objectives, then success metrics.
					int noCheckedEq3 = noChecked - 3;

					if(chkBudget.Checked && c != chkBudget && noCheckedEq3 > 0)
					{
						chkBudget.Checked = false;
						noCheckedEq3--;
					}
					if (chkDeliverables.Checked && c != chkDeliverables && noCheckedEq3 > 0)
					{
						chkDeliverables.Checked = false;
						noCheckedEq3--;
					}
					if (chkFreeText.Checked && c != chkFreeText && noCheckedEq3 > 0)
					{
						chkFreeText.Checked = false;
						noCheckedEq3--;
					}
					if (chkKeyIssues.Checked && c != chkKeyIssues && noCheckedEq3 > 0)
					{
						chkKeyIssues.Checked = false;
						noCheckedEq3--;
					}
					if (chkObjectives.Checked && c != chkObjectives && noCheckedEq3 > 0)
					{
						chkObjectives.Checked = false;
						noCheckedEq3--;
					}
					if (chkSuccessMetrics.Checked && c != chkSuccessMetrics && noCheckedEq3 > 0)
					{
						chkSuccessMetrics.Checked = false;
						noCheckedEq3--;
					}
				}

				// Runs after any corrections so the enabled state matches the final count.
				DisableCheckBoxes();
				OnChanged();

				mSettingUpControls = false;
			}

			Trace.Write(eTraceLevel.DEBUG, "ControlFormat.ProjectDirectionPageSelectionPage.chkPageSelection_CheckedChanged: End");
		}

		/// <summary>
		/// Counts the six category checkboxes, giving 0 to 6.
		/// </summary>
		protected int NumberChecked()
		{
			Trace.Write(eTraceLevel.DEBUG, "ControlFormat.ProjectDirectionPageSelectionPage.NumberChecked: Begin");

			int returnValue = 0;

			if(chkBudget.Checked)
			{
				returnValue++;
			}
			if (chkDeliverables.Checked)
			{
				returnValue++;
			}
			if (chkFreeText.Checked)
			{
				returnValue++;
			}
			if (chkKeyIssues.Checked)
			{
				returnValue++;
			}
			if (chkObjectives.Checked)
			{
				returnValue++;
			}
			if (chkSuccessMetrics.Checked)
			{
				returnValue++;
			}

			Trace.Write(eTraceLevel.DEBUG, "ControlFormat.ProjectDirectionPageSelectionPage.NumberChecked: End");
			return returnValue;
		}

		/// <summary>
		/// With individual pages selected, all six category boxes are disabled. With the summary
		/// page and three or more checked, only the checked boxes stay enabled, so the user can
		/// remove a category but not add one. Below three, all are enabled.
		/// </summary>
		protected void DisableCheckBoxes()
		{
			Trace.Write(eTraceLevel.DEBUG, "ControlFormat.ProjectDirectionPageSelectionPage.DisableCheckBoxes: Begin");

			if (this.radShowIndividualPages.Checked)
			{
				this.chkBudget.Enabled = false;
				this.chkDeliverables.Enabled = false;
				this.chkFreeText.Enabled = false;
				this.chkKeyIssues.Enabled = false;
				this.chkObjectives.Enabled = false;
				this.chkSuccessMetrics.Enabled = false;
			}
			else
			{
				if(NumberChecked() >= 3 )
				{
					// Only enable ones that are checked
					this.chkBudget.Enabled = this.chkBudget.Checked;
					this.chkDeliverables.Enabled = this.chkDeliverables.Checked;
					this.chkDeliverables.Enabled = this.chkDeliverables.Checked;
					this.chkFreeText.Enabled = this.chkFreeText.Checked;
					this.chkKeyIssues.Enabled = this.chkKeyIssues.Checked;
					this.chkObjectives.Enabled = this.chkObjectives.Checked;
					this.chkSuccessMetrics.Enabled = this.chkSuccessMetrics.Checked;
				}
				else
				{
					this.chkBudget.Enabled = true;
					this.chkDeliverables.Enabled = true;
					this.chkFreeText.Enabled = true;
					this.chkKeyIssues.Enabled = true;
					this.chkObjectives.Enabled = true;
					this.chkSuccessMetrics.Enabled = true;
				}
			}

			Trace.Write(eTraceLevel.DEBUG, "ControlFormat.ProjectDirectionPageSelectionPage.DisableCheckBoxes: Begin");
		}

		/// <summary>
		/// Display options have no count rule, so changes are only reported.
		/// </summary>
		private void chkShowBrilanixs_CheckedChanged(object sender, System.EventArgs e)
		{
			OnChanged();
		}

		private void chkShowGridLines_CheckedChanged(object sender, System.EventArgs e)
		{
			OnChanged();
		}

		#endregion
	}
}
