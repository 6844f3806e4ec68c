/*
 * Provides two status report dialogues. SaveReportDialogue offers three command links, each of
 * which closes the form with OK and records its choice in ExitOption for the caller to read
 * afterwards. SelectReportDialogue splits the current project's status reports into a draft list
 * and a final list. Initialise must be called after construction to fill the lists and choose
 * between single-selection open mode and multi-selection delete mode. GetSelectedReports then
 * gathers the selections from both lists into one array.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;

using TalraBex.Language;
using TalraBex.Common;
using TalraBex.Utils.Trace;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;


namespace TalraBex.Dialogues.StatusReport
{
	/// <summary>
	/// Dialogue used to ask how an open status report should be dealt with.
	/// </summary>
	public class SaveReportDialogue : DialogueBase
	{
		/// <summary>
		/// None is the zero value, so it is what ExitOption reports if the form closes without any
		/// of the three links being clicked.
		/// </summary>
		public enum eDialogueExitOption
		{
			None,
			Finalise,
			Draft,
			Discard
		}

		#region UI Components

		private CommandLink.CommandLink cmdFinalise;
		private CommandLink.CommandLink cmdDraft;
		private CommandLink.CommandLink cmdDiscard;
		private System.Windows.Forms.Panel panel1;
		
		#endregion

		#region Member Variables

		/// <summary>
		/// Stays at None until one of the link Click handlers runs.
		/// </summary>
		private eDialogueExitOption mDialogueExitOption;

		#endregion
		private System.Windows.Forms.Label lblHeader1;
		private System.ComponentModel.Container components;

		#region Constructor
		/// <summary>
		/// Constructor.
		/// </summary>
		public SaveReportDialogue(eStatusReportSaveState xiSaveState)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//
			// configure buttons.
			//
			cmdDiscard.Style = CommandLink.CommandLink.DisplayStyle.WindowsClassic;
			// The constructor runs after InitializeComponent, so these styles replace the Noframe
			// style set by the designer code.
			cmdDraft.Style   = CommandLink.CommandLink.DisplayStyle.WindowsClassic;
			cmdFinalise.Style = CommandLink.CommandLink.DisplayStyle.WindowsClassic;

			//
			// Apply UI elements.
			//
			this.Text = StringCache.Instance["_4416_"];
			// Texts looked up from StringCache replace the designer's placeholder texts and
			// descriptions.
			cmdDraft.Text = StringCache.Instance["_4411_"];
			cmdFinalise.Text = StringCache.Instance["_4409_"];
			cmdDiscard.Text = StringCache.Instance["_4413_"];
			cmdFinalise.Description = StringCache.Instance["_4410_"];
			cmdDraft.Description = StringCache.Instance ["_4412_"];
			lblHeader1.Text = StringCache.Instance["_4414_"];

			// Only the discard description depends on the save state passed in: None gets one
			// text, and every other state gets the other.
			if (xiSaveState == eStatusReportSaveState.None)
			{
				cmdDiscard.Description = StringCache.Instance["_4417_"];
			}
			else
			{
				cmdDiscard.Description = StringCache.Instance["_4418_"];
			}

		}

		#endregion

		#region Dispose
		/// <summary>
		/// Disposes the container, if present, before the base form releases its own resources.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.cmdFinalise = new CommandLink.CommandLink();
			this.cmdDraft = new CommandLink.CommandLink();
			this.cmdDiscard = new CommandLink.CommandLink();
			this.panel1 = new System.Windows.Forms.Panel();
			this.lblHeader1 = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(386, 362);
			this.btnCancel.Name = "btnCancel";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(280, 346);
			this.btnOK.Name = "btnOK";
			this.btnOK.Visible = false;
			// 
			// cmdFinalise
			// 
			this.cmdFinalise.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			this.cmdFinalise.BackColor = System.Drawing.Color.White;
			this.cmdFinalise.Description = "ddddd";
			this.cmdFinalise.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.cmdFinalise.Location = new System.Drawing.Point(24, 76);
			this.cmdFinalise.Name = "cmdFinalise";
			this.cmdFinalise.Size = new System.Drawing.Size(400, 72);
			this.cmdFinalise.Style = CommandLink.CommandLink.DisplayStyle.Noframe;
			this.cmdFinalise.TabIndex = 0;
			this.cmdFinalise.Text = "Finalise";
			this.cmdFinalise.Click += new System.EventHandler(this.cmdFinalise_Click);
			// 
			// cmdDraft
			// 
			this.cmdDraft.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			this.cmdDraft.BackColor = System.Drawing.Color.White;
			this.cmdDraft.Description = "ddddd";
			this.cmdDraft.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.cmdDraft.Location = new System.Drawing.Point(24, 168);
			this.cmdDraft.Name = "cmdDraft";
			this.cmdDraft.Size = new System.Drawing.Size(400, 72);
			this.cmdDraft.Style = CommandLink.CommandLink.DisplayStyle.Noframe;
			this.cmdDraft.TabIndex = 0;
			this.cmdDraft.Text = "Save as Draft";
			this.cmdDraft.Click += new System.EventHandler(this.cmdDraft_Click);
			// 
			// cmdDiscard
			// 
			this.cmdDiscard.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			this.cmdDiscard.BackColor = System.Drawing.Color.White;
			this.cmdDiscard.Description = "ddddd";
			this.cmdDiscard.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.cmdDiscard.Location = new System.Drawing.Point(24, 260);
			this.cmdDiscard.Name = "cmdDiscard";
			this.cmdDiscard.Size = new System.Drawing.Size(400, 72);
			this.cmdDiscard.Style = CommandLink.CommandLink.DisplayStyle.Noframe;
			this.cmdDiscard.TabIndex = 0;
			this.cmdDiscard.Text = "Discard";
			this.cmdDiscard.Click += new System.EventHandler(this.cmdDiscard_Click);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.Controls.Add(this.lblHeader1);
			this.panel1.Controls.Add(this.cmdFinalise);
			this.panel1.Controls.Add(this.cmdDraft);
			this.panel1.Controls.Add(this.cmdDiscard);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(552, 352);
			this.panel1.TabIndex = 0;
			// 
			// lblHeader1
			// 
			this.lblHeader1.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblHeader1.Location = new System.Drawing.Point(24, 12);
			this.lblHeader1.Name = "lblHeader1";
			this.lblHeader1.Size = new System.Drawing.Size(396, 44);
			this.lblHeader1.TabIndex = 1;
			this.lblHeader1.Text = "Please choose an option for saving this status report from the list below.";
			// 
			// SaveReportDialogue
			// 
			this.AcceptButton = this.cmdDraft;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = null;
			this.ClientSize = new System.Drawing.Size(472, 392);
			this.Controls.Add(this.panel1);
			this.Name = "SaveReportDialogue";
			this.Text = "Save Report";
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.panel1, 0);
			this.Controls.SetChildIndex(this.btnOK, 0);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Event Handlers

		/// <summary>
		/// Each link has DialogResult OK, so every click closes the dialogue with OK. The caller
		/// therefore tells the three choices apart through ExitOption, not through DialogResult.
		/// </summary>
		private void cmdDraft_Click(object sender, System.EventArgs e)
		{
			mDialogueExitOption = eDialogueExitOption.Draft;
		}

		private void cmdDiscard_Click(object sender, System.EventArgs e)
		{
			mDialogueExitOption = eDialogueExitOption.Discard;
		}

		private void cmdFinalise_Click(object sender, System.EventArgs e)
		{
			mDialogueExitOption = eDialogueExitOption.Finalise;
		}
		#endregion
		#region Public Properties
		/// <summary>
		/// Returns the option selected by the user on closing the dialogue.
		/// </summary>
		public eDialogueExitOption ExitOption
		{
			get
			{
				return mDialogueExitOption;
			}
		}
		#endregion
		#region Member Variables
		private eStatusReportSaveState mCurrentReportSaveState;
		/// <summary>
		/// Returns the save state of the status report being saved (i.e. is it a draft or final report).
		/// </summary>
		public eStatusReportSaveState CurrentReportSaveState
		{
			get
			{
				return mCurrentReportSaveState;

			}
			set
			{
				mCurrentReportSaveState = value;
			}
		}
		#endregion
	}


	/// <summary>
	/// Dialogue used to select one or more status reports.
	/// </summary>
	public class SelectReportDialogue : DialogueBase
	{
		#region Sub-Classes
		
		/// <summary>
		/// Wraps a report so the ListBox shows its date, while GetSelectedReports can still cast
		/// the selected items back to get the report itself.
		/// </summary>
		private class StatusReportListItem
		{
			#region Member Variables

			private IStatusReportRO mReport;

			#endregion

			#region Constructor

			public StatusReportListItem( IStatusReportRO xiReport )
			{
				mReport = xiReport;
			}

			#endregion

			#region Accessors

			public IStatusReportRO Report
			{
				get{ return mReport; }
			}

			public override string ToString()
			{
				// ListBox calls ToString for display, so each entry shows the report date in the
				// system date format.
				return mReport.ReportDate.ToString(DateFormat.GetSystemDateFormat().Format);
			}

			#endregion
		}
		#endregion

		#region Enumerations

		/// <summary>
		/// Load and Delete share the values of OpenReport and DeleteReport, so the switch in
		/// Initialise handles them too.
		/// </summary>
		public enum eSelectReportDialogueType
		{
			OpenReport,
			DeleteReport,
			Load = OpenReport,
			Delete = DeleteReport
		}

		#endregion
		#region UI Components

		private System.Windows.Forms.Label lblExplanatoryText;
		private System.Windows.Forms.ListBox listDraftReports;
		private System.Windows.Forms.ListBox listFinalReports;
		private System.Windows.Forms.Label lblDrafts;
		private System.Windows.Forms.Label lblFinal;
		private System.ComponentModel.Container components;

		#endregion

		#region Member Variables

		private eSelectReportDialogueType mDialogueType;

		#endregion

		#region Constructors
		/// <summary>
		/// Constructor to create a new dialogue and populate the contents.
		/// </summary>
		public SelectReportDialogue()
		{
			Trace.Write(eTraceLevel.LEVEL2,"Creating generic SelectReportDialogue dialogue...");
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			HelpButton = false;
			//
			// Populate controls
			//
			lblDrafts.Text = StringCache.Instance["_4422_"];
			lblFinal.Text = StringCache.Instance["_4424_"];
			
			Trace.Write(eTraceLevel.LEVEL2,"...created generic SelectReportDialogue dialogue");
		}

		/// <summary>
		/// Each call appends the reports again and, in open mode, attaches the event handlers
		/// again.
		/// </summary>
		public void Initialise( eSelectReportDialogueType xiDialogueType )
		{
			Trace.Write(eTraceLevel.LEVEL2,"Initialising SelectReportDialogue...");

			//
			// Add the reports to either the draft or final list.
			//
			foreach (IStatusReportRO report in Interface.Instance.CurrentProject.StatusReports)
			{
				// Reports whose save state is neither Draft nor Final appear in neither list.
				if (report.SaveState == eStatusReportSaveState.Draft)
				{
					listDraftReports.Items.Add(new StatusReportListItem(report));
				}
				else if (report.SaveState == eStatusReportSaveState.Final)
				{
					listFinalReports.Items.Add(new StatusReportListItem(report));
				}
			}

			//
			// Set display options accordingly.
			//
			mDialogueType = xiDialogueType;
			// Any other value keeps the designer title and text and the ListBox default selection
			// mode.
			switch (xiDialogueType)
			{
				case eSelectReportDialogueType.OpenReport:
					
					// Set title, explanatory text and select modes
					this.Text = StringCache.Instance["_4425_"];
					lblExplanatoryText.Text = StringCache.Instance["_4432_"];
					listDraftReports.SelectionMode = SelectionMode.One;
					listFinalReports.SelectionMode = SelectionMode.One;
					// Add event handlers
					listDraftReports.DoubleClick += new System.EventHandler(listReports_DoubleClick);
					listFinalReports.DoubleClick += new System.EventHandler(listReports_DoubleClick);
					listDraftReports.SelectedIndexChanged += new System.EventHandler(listDraftReports_SelectedIndexChanged);
					listFinalReports.SelectedIndexChanged += new System.EventHandler(listFinalReports_SelectedIndexChanged);
					
					break;

				case eSelectReportDialogueType.DeleteReport:

					// Set title, explanatory text and select modes
					this.Text = StringCache.Instance["_4437_"];
					lblExplanatoryText.Text = StringCache.Instance["_4438_"];
					// MultiExtended allows range and multiple selection with the Shift and Ctrl
					// keys.
					listDraftReports.SelectionMode = SelectionMode.MultiExtended;
					listFinalReports.SelectionMode = SelectionMode.MultiExtended;
					break;
			}

			Trace.Write(eTraceLevel.LEVEL2,"...Initialisation of SelectReportDialogue complete");
		}

		#endregion

		#region Public Methods

		public IStatusReportRO[] GetSelectedReports()
		{
			Trace.Write(eTraceLevel.LEVEL2,"Getting selected reports...");

			// The array is sized to the total number of selected items. For example, two selected
			// drafts and one selected final report give length 3: the drafts go at 0 and 1, and
			// the final report at 2. With nothing selected, the result is an empty array rather
			// than null.
			IStatusReportRO[] toReturn = new IStatusReportRO[listDraftReports.SelectedItems.Count + listFinalReports.SelectedItems.Count];

			int count = 0;
			foreach (StatusReportListItem item in listDraftReports.SelectedItems)
			{
				toReturn[count] = item.Report;
				count++;
			}
			foreach (StatusReportListItem item in listFinalReports.SelectedItems)
			{
				toReturn[count] = item.Report;
				count++;
			}

			Trace.Write(eTraceLevel.LEVEL2,"...selected reports got and returning");
			return toReturn;
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Assigning DialogResult closes the modal form. This happens only when the list that was
		/// double-clicked has a selection.
		/// </summary>
		private void listReports_DoubleClick(object sender, System.EventArgs e)
		{
			Trace.Write(eTraceLevel.LEVEL2,"Double-clicked on list of reports...");
			ListBox listToView = sender as ListBox;
			if (listToView != null && listToView.SelectedItems.Count > 0)
			{
				// Ensure that the OK event is fired and the dialogue disposed.
				DialogResult = DialogResult.OK;
			}
			Trace.Write(eTraceLevel.LEVEL2,"...double-clicked on list of reports handled");
		}
		
		private void listDraftReports_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Clearing the other list keeps at most one report selected across both lists. The
			// resulting SelectedIndexChanged on that list sees a count of zero, so the two
			// handlers do not keep triggering each other.
			if (listDraftReports.SelectedItems.Count > 0)
			{
				listFinalReports.ClearSelected();
			}
		}

		private void listFinalReports_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (listFinalReports.SelectedItems.Count > 0)
			{
				listDraftReports.ClearSelected();
			}
		}
		#endregion

		#region Dispose
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.listDraftReports = new System.Windows.Forms.ListBox();
			this.lblExplanatoryText = new System.Windows.Forms.Label();
			this.listFinalReports = new System.Windows.Forms.ListBox();
			this.lblDrafts = new System.Windows.Forms.Label();
			this.lblFinal = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(192, 296);
			this.btnCancel.Name = "btnCancel";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(88, 296);
			this.btnOK.Name = "btnOK";
			// 
			// listDraftReports
			// 
			this.listDraftReports.Location = new System.Drawing.Point(16, 64);
			this.listDraftReports.Name = "listDraftReports";
			this.listDraftReports.Size = new System.Drawing.Size(256, 95);
			this.listDraftReports.TabIndex = 2;
			// 
			// lblExplanatoryText
			// 
			this.lblExplanatoryText.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblExplanatoryText.Location = new System.Drawing.Point(16, 8);
			this.lblExplanatoryText.Name = "lblExplanatoryText";
			this.lblExplanatoryText.Size = new System.Drawing.Size(256, 32);
			this.lblExplanatoryText.TabIndex = 3;
			this.lblExplanatoryText.Text = "Please select a report or reports from the list below...";
			// 
			// listFinalReports
			// 
			this.listFinalReports.Location = new System.Drawing.Point(16, 192);
			this.listFinalReports.Name = "listFinalReports";
			this.listFinalReports.Size = new System.Drawing.Size(256, 95);
			this.listFinalReports.TabIndex = 4;
			// 
			// lblDrafts
			// 
			this.lblDrafts.Location = new System.Drawing.Point(16, 40);
			this.lblDrafts.Name = "lblDrafts";
			this.lblDrafts.Size = new System.Drawing.Size(256, 24);
			this.lblDrafts.TabIndex = 5;
			this.lblDrafts.Text = "label1";
			// 
			// lblFinal
			// 
			this.lblFinal.Location = new System.Drawing.Point(16, 168);
			this.lblFinal.Name = "lblFinal";
			this.lblFinal.Size = new System.Drawing.Size(256, 24);
			this.lblFinal.TabIndex = 6;
			this.lblFinal.Text = "label1";
			// 
			// SelectReportDialogue
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(282, 336);
			this.Controls.Add(this.lblFinal);
			this.Controls.Add(this.lblDrafts);
			this.Controls.Add(this.listFinalReports);
			this.Controls.Add(this.lblExplanatoryText);
			this.Controls.Add(this.listDraftReports);
			this.Name = "SelectReportDialogue";
			this.Text = "Select Report(s)";
			this.Controls.SetChildIndex(this.listDraftReports, 0);
			this.Controls.SetChildIndex(this.lblExplanatoryText, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.btnOK, 0);
			this.Controls.SetChildIndex(this.listFinalReports, 0);
			this.Controls.SetChildIndex(this.lblDrafts, 0);
			this.Controls.SetChildIndex(this.lblFinal, 0);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
