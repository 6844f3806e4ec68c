/*
 * Edits which title items, bullet items and Brilanixs toggle a page header control state shows, as
 * a format dialogue built on ControlFormatDialogueBase. Initialise keeps the given state in mState
 * and ticks the checkboxes from its TitleSelection, BulletSelection and ShowBrilanixs. SaveChanges
 * later compares the boxes with that same state and collects each changed property, keyed by its
 * PropertyInfo, into one ListDictionary that is wrapped in an UpdateCommand and run through
 * CommandManager. The Apply to All button sets a flag so SaveChanges instead sends matching
 * updates to the page header of every view type, with reduced sets for group detail and status
 * report views. DisableBulletBoxSelection, called before saving, narrows the dialogue to title
 * items and keeps unchanged bullet, height and Brilanixs values out of the copied set.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using TalraBex.Utils.Trace;
using TalraBex.DataModel.UIState;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel;
using TalraBex.Commands;
using TalraBex.Common;



namespace TalraBex.Dialogues.ControlFormat
{
	/// <summary>
	/// Summary description for PageHeaderFormatDialogue.
	/// </summary>
	public class PageHeaderFormatDialogue : ControlFormatDialogueBase
	{
		private System.Windows.Forms.Button btnApplyToAll;
		/// <summary>
		/// Designer component container; Dispose releases it when it was created.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.CheckBox chkBudget;
		private System.Windows.Forms.CheckBox chkObjectives;
		private System.Windows.Forms.CheckBox chkDeliverables;
		private System.Windows.Forms.CheckBox chkShowBrilanixs;
		private System.Windows.Forms.CheckBox chkPerformance;
		private System.Windows.Forms.CheckBox chkStatus;
		private System.Windows.Forms.CheckBox chkKeyIssues;
		private System.Windows.Forms.CheckBox chkSuccessMetrics;
		private System.Windows.Forms.CheckBox chkComments;
		private System.Windows.Forms.Label lblTitleSection;
		private System.Windows.Forms.Label lblBulletSection;
		/// <summary>
		/// Set only by the Apply to All button; SaveChanges reads it to choose between updating
		/// this state alone and updating the page header of every view type.
		/// </summary>
		private bool mApplyToAllViews;
		/// <summary>
		/// Set by DisableBulletBoxSelection and cleared at the end of SaveChanges, so it holds for
		/// one save only; while true, Apply to All does not fill in unchanged height, Brilanixs or
		/// bullet values for other views.
		/// </summary>
		private bool mAGDHeader;
		/// <summary>
		/// The state given to Initialise, or null when that state was not a PageHeaderControlState,
		/// in which case SaveChanges writes nothing of its own.
		/// </summary>
		private PageHeaderControlState mState;

		//Constructor
		public PageHeaderFormatDialogue()
		{
			Trace.Write( eTraceLevel.low, "PageHeaderFormatDialogue.PageHeaderFormatDialogue()" );
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Replaces the font set inside InitializeComponent, so this line must stay after that
			// call.
			this.Font = StaticHelpers.DialogueFont;
			Trace.Write( eTraceLevel.low, "PageHeaderFormatDialogue.PageHeaderFormatDialogue() - Exit" );
		}

		public override string GetHelpString()
		{
			// Names a topic inside a compiled HTML help file, in the file::/topic form.
			return "pplanningboard.chm::/txtSlideHeader.htm";
		}

		#region Disposal Methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			Trace.Write( eTraceLevel.low, "PageHeaderFormatDialogue.Dispose()" );
			// Managed components are released only on an explicit dispose, not on a finaliser
			// call.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
			Trace.Write( eTraceLevel.low, "PageHeaderFormatDialogue.Dispose() - Exit" );
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.chkBudget = new System.Windows.Forms.CheckBox();
			this.chkObjectives = new System.Windows.Forms.CheckBox();
			this.chkDeliverables = new System.Windows.Forms.CheckBox();
			this.chkShowBrilanixs = new System.Windows.Forms.CheckBox();
			this.chkPerformance = new System.Windows.Forms.CheckBox();
			this.chkStatus = new System.Windows.Forms.CheckBox();
			this.chkKeyIssues = new System.Windows.Forms.CheckBox();
			this.chkSuccessMetrics = new System.Windows.Forms.CheckBox();
			this.chkComments = new System.Windows.Forms.CheckBox();
			this.btnApplyToAll = new System.Windows.Forms.Button();
			this.lblTitleSection = new System.Windows.Forms.Label();
			this.lblBulletSection = new System.Windows.Forms.Label();
			this.pnlContents.SuspendLayout();
			this.pnlTracker.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblBlurb
			// 
			this.lblBlurb.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
			this.lblBlurb.Location = new System.Drawing.Point(6, 0);
			this.lblBlurb.Name = "lblBlurb";
			this.lblBlurb.Size = new System.Drawing.Size(376, 3);
			this.lblBlurb.Tag = "";
			// 
			// pnlContents
			// 
			this.pnlContents.Name = "pnlContents";
			this.pnlContents.Size = new System.Drawing.Size(388, 221);
			// 
			// lblFootnote
			// 
			this.lblFootnote.Location = new System.Drawing.Point(8, 275);
			this.lblFootnote.Name = "lblFootnote";
			this.lblFootnote.Size = new System.Drawing.Size(388, 30);
			// 
			// lblFootnoteCaption
			// 
			this.lblFootnoteCaption.Location = new System.Drawing.Point(0, 269);
			this.lblFootnoteCaption.Name = "lblFootnoteCaption";
			// 
			// pnlTracker
			// 
			this.pnlTracker.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.lblBulletSection,
																					 this.lblTitleSection,
																					 this.chkBudget,
																					 this.chkObjectives,
																					 this.chkDeliverables,
																					 this.chkShowBrilanixs,
																					 this.chkPerformance,
																					 this.chkStatus,
																					 this.chkKeyIssues,
																					 this.chkSuccessMetrics,
																					 this.chkComments});
			this.pnlTracker.Location = new System.Drawing.Point(0, 5);
			this.pnlTracker.Name = "pnlTracker";
			this.pnlTracker.Size = new System.Drawing.Size(388, 218);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.Location = new System.Drawing.Point(318, 235);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 8;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.Location = new System.Drawing.Point(232, 235);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 7;
			// 
			// chkBudget
			// 
			this.chkBudget.BackColor = System.Drawing.Color.White;
			this.chkBudget.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkBudget.Location = new System.Drawing.Point(200, 118);
			this.chkBudget.Name = "chkBudget";
			this.chkBudget.Size = new System.Drawing.Size(166, 20);
			this.chkBudget.TabIndex = 25;
			this.chkBudget.Text = "Budget";
			// 
			// chkObjectives
			// 
			this.chkObjectives.BackColor = System.Drawing.Color.White;
			this.chkObjectives.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkObjectives.Location = new System.Drawing.Point(23, 94);
			this.chkObjectives.Name = "chkObjectives";
			this.chkObjectives.Size = new System.Drawing.Size(166, 20);
			this.chkObjectives.TabIndex = 21;
			this.chkObjectives.Text = "Objectives";
			// 
			// chkDeliverables
			// 
			this.chkDeliverables.BackColor = System.Drawing.Color.White;
			this.chkDeliverables.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkDeliverables.Location = new System.Drawing.Point(23, 142);
			this.chkDeliverables.Name = "chkDeliverables";
			this.chkDeliverables.Size = new System.Drawing.Size(166, 20);
			this.chkDeliverables.TabIndex = 23;
			this.chkDeliverables.Text = "Deliverables";
			// 
			// chkShowBrilanixs
			// 
			this.chkShowBrilanixs.BackColor = System.Drawing.Color.White;
			this.chkShowBrilanixs.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkShowBrilanixs.Location = new System.Drawing.Point(23, 186);
			this.chkShowBrilanixs.Name = "chkShowBrilanixs";
			this.chkShowBrilanixs.Size = new System.Drawing.Size(339, 20);
			this.chkShowBrilanixs.TabIndex = 18;
			// 
			// chkPerformance
			// 
			this.chkPerformance.BackColor = System.Drawing.Color.White;
			this.chkPerformance.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkPerformance.Location = new System.Drawing.Point(23, 48);
			this.chkPerformance.Name = "chkPerformance";
			this.chkPerformance.Size = new System.Drawing.Size(168, 20);
			this.chkPerformance.TabIndex = 16;
			this.chkPerformance.Text = "Performance";
			// 
			// chkStatus
			// 
			this.chkStatus.BackColor = System.Drawing.Color.White;
			this.chkStatus.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkStatus.Location = new System.Drawing.Point(23, 24);
			this.chkStatus.Name = "chkStatus";
			this.chkStatus.Size = new System.Drawing.Size(168, 20);
			this.chkStatus.TabIndex = 17;
			this.chkStatus.Text = "Status";
			// 
			// chkKeyIssues
			// 
			this.chkKeyIssues.BackColor = System.Drawing.Color.White;
			this.chkKeyIssues.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkKeyIssues.Location = new System.Drawing.Point(23, 118);
			this.chkKeyIssues.Name = "chkKeyIssues";
			this.chkKeyIssues.Size = new System.Drawing.Size(166, 20);
			this.chkKeyIssues.TabIndex = 22;
			this.chkKeyIssues.Text = "Key Issues";
			// 
			// chkSuccessMetrics
			// 
			this.chkSuccessMetrics.BackColor = System.Drawing.Color.White;
			this.chkSuccessMetrics.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkSuccessMetrics.Location = new System.Drawing.Point(200, 94);
			this.chkSuccessMetrics.Name = "chkSuccessMetrics";
			this.chkSuccessMetrics.Size = new System.Drawing.Size(166, 20);
			this.chkSuccessMetrics.TabIndex = 24;
			this.chkSuccessMetrics.Text = "Success Metrics";
			// 
			// chkComments
			// 
			this.chkComments.BackColor = System.Drawing.Color.White;
			this.chkComments.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkComments.Location = new System.Drawing.Point(200, 142);
			this.chkComments.Name = "chkComments";
			this.chkComments.Size = new System.Drawing.Size(166, 20);
			this.chkComments.TabIndex = 26;
			this.chkComments.Text = "Comments";
			// 
			// btnApplyToAll
			// 
			this.btnApplyToAll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.btnApplyToAll.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnApplyToAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnApplyToAll.Location = new System.Drawing.Point(146, 235);
			this.btnApplyToAll.Name = "btnApplyToAll";
			this.btnApplyToAll.Size = new System.Drawing.Size(78, 26);
			this.btnApplyToAll.TabIndex = 14;
			this.btnApplyToAll.Text = "Apply to All";
			this.btnApplyToAll.Click += new System.EventHandler(this.btnApplyToAll_Click);
			// 
			// lblTitleSection
			// 
			this.lblTitleSection.Location = new System.Drawing.Point(8, 4);
			this.lblTitleSection.Name = "lblTitleSection";
			this.lblTitleSection.Size = new System.Drawing.Size(374, 14);
			this.lblTitleSection.TabIndex = 28;
			this.lblTitleSection.Text = "Title Items";
			// 
			// lblBulletSection
			// 
			this.lblBulletSection.Location = new System.Drawing.Point(8, 74);
			this.lblBulletSection.Name = "lblBulletSection";
			this.lblBulletSection.Size = new System.Drawing.Size(374, 14);
			this.lblBulletSection.TabIndex = 29;
			this.lblBulletSection.Text = "Bullet Point Items";
			// 
			// PageHeaderFormatDialogue
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(404, 309);
			this.Controls.Add(this.btnApplyToAll);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "PageHeaderFormatDialogue";
			this.Text = "PageHeaderView";
			this.Controls.SetChildIndex(this.pnlContents, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.btnOK, 0);
			this.Controls.SetChildIndex(this.lblFootnote, 0);
			this.Controls.SetChildIndex(this.btnApplyToAll, 0);
			this.Controls.SetChildIndex(this.lblFootnoteCaption, 0);
			this.pnlContents.ResumeLayout(false);
			this.pnlTracker.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	

		private void btnApplyToAll_Click(object sender, System.EventArgs e)
		{
			// The flag is set before validation so SaveChanges sees it; the save and Close run
			// only when ValidateDialogue returns true.
			this.mApplyToAllViews = true;
			if ( ValidateDialogue() == true )
			{
				SaveChanges();
				this.Close();
			}
		}


		public override void SaveChanges()
		{
			Trace.Write( eTraceLevel.low, "PageHeaderFormatDialogue.SaveChanges()" );
			// The base save runs first, even when mState is null and nothing below is done.
			base.SaveChanges();

			// Code below errors if state is not PageHeaderControlState, for instance if a GroupHeader control
			// has been selected. Therefore return when issue arises.
			if (this.mState == null)
				return;

			ArrayList xCommandsToExec = new ArrayList( );

			bool xStatusWasShown = false;
			bool xPerformanceWasShown = false;

			// One dictionary from property to new value gathers every change below; each
			// UpdateCommand built later is handed this same dictionary.
			ListDictionary xUpdatePropList = new ListDictionary();

			Type xStateType = typeof( PageHeaderControlState );

			// Are we changing the ball visiblity?
			if ( this.mState.ShowBrilanixs != this.chkShowBrilanixs.Checked)
			{
				// Properties are looked up on PageHeaderControlState by name string, so renaming a
				// property there breaks these lookups without a compile error.
				xUpdatePropList.Add( xStateType.GetProperty( "ShowBrilanixs" ), this.chkShowBrilanixs.Checked );
				xCommandsToExec.Add( new UpdateCommand( this.mState, xUpdatePropList ) );
			}
			
			// Finds which title items the state currently shows; MainTitle is skipped because a
			// rebuilt list always starts with it.
			foreach ( TitleSelectionItem item in this.mState.TitleSelection )
			{
				if ( item.TitleItemType == eTitleType.MainTitle )
					continue;
				else if ( item.TitleItemType == eTitleType.Status )
					xStatusWasShown = true;
				else if ( item.TitleItemType == eTitleType.Performance )
					xPerformanceWasShown = true;
			}
			
			// The title list is rebuilt only when Status or Performance differ from the state.
			// Widths are 0.825 main, 0.05 performance and 0.125 status, which sum to 1.0 when both
			// are ticked.
			if ( ( xPerformanceWasShown != chkPerformance.Checked ) || ( xStatusWasShown != chkStatus.Checked ) )
			{
				ArrayList xList = new ArrayList();
				xList.Add( new TitleSelectionItem( eTitleType.MainTitle, 0.825f ) );
				if ( chkPerformance.Checked )
					xList.Add( new TitleSelectionItem( eTitleType.Performance, 0.05f ) );
				if ( chkStatus.Checked )
					xList.Add( new TitleSelectionItem( eTitleType.Status, 0.125f ) );

				// With neither extra item ticked the main title is the only entry and takes the
				// full width of 1.0.
				if ( xList.Count == 1 ) ((TitleSelectionItem)xList[0]).TitleItemWidthRatio = 1.0f;

				xUpdatePropList.Add( xStateType.GetProperty( "TitleSelection" ), xList );

				xCommandsToExec.Add( new UpdateCommand( this.mState, xUpdatePropList ) );

			}

			bool xDeliverablesWereShown = false;
			bool xObjectivesWereShown = false;
			bool xSuccessMetricsWereShown = false;
			bool xKeyIssuesWereShown = false;
			bool xBudgetWasShown = false;
			bool xCommentsShown = false;
			// Each bullet type maps to one checkbox: SOR to Deliverables, Subheading to
			// Objectives, Text to Success Metrics, Warning to Key Issues, plus Budget and Comment;
			// Initialise uses the same mapping.
			foreach ( BulletSelectionItem item in this.mState.BulletSelection )
			{
				switch ( item.BulletType )
				{
					case eBulletType.SOR: xDeliverablesWereShown = true; break;
					case eBulletType.Subheading: xObjectivesWereShown = true; break;
					case eBulletType.Text: xSuccessMetricsWereShown = true; break;
					case eBulletType.Warning: xKeyIssuesWereShown = true; break;
					case eBulletType.Budget: xBudgetWasShown = true; break;
					case eBulletType.Comment: xCommentsShown = true; break;
					
					default: break;
				}
			}

			int xNumberOfBulletsCheckedAfterUpdate = ( this.chkDeliverables.Checked ? 1 : 0 ) + 
				( this.chkObjectives.Checked ? 1 : 0 ) +
				( this.chkSuccessMetrics.Checked ? 1 : 0 ) +
				( this.chkKeyIssues.Checked ? 1 : 0 ) + 
				( this.chkBudget.Checked ? 1 : 0 ) +
				( this.chkComments.Checked ? 1 : 0 );

			// Every ticked bullet gets an equal share, so three ticked gives 1/3 each; with none
			// ticked the fallback of 1 is never used because no item is added.
			float xWidthSplit = ( xNumberOfBulletsCheckedAfterUpdate > 0 ? 1f / xNumberOfBulletsCheckedAfterUpdate : 1 );

			// The bullet array is replaced only when at least one bullet box differs from the
			// state.
			if ( ( this.chkDeliverables.Checked != xDeliverablesWereShown ) ||
				 ( this.chkObjectives.Checked != xObjectivesWereShown ) ||
				 ( this.chkSuccessMetrics.Checked != xSuccessMetricsWereShown ) ||
				 ( this.chkKeyIssues.Checked != xKeyIssuesWereShown ) ||
				 ( this.chkBudget.Checked != xBudgetWasShown ) || 
				 ( this.chkComments.Checked != xCommentsShown ) )
			{
				// Items are added in a fixed order, Objectives first and Comments last, whatever
				// order the state held them in.
				ArrayList xList = new ArrayList();

				if ( this.chkObjectives.Checked )
					xList.Add( new BulletSelectionItem( eBulletType.Subheading, xWidthSplit ) );
				if ( this.chkDeliverables.Checked )
					xList.Add( new BulletSelectionItem( eBulletType.SOR, xWidthSplit ) );
				if ( this.chkSuccessMetrics.Checked )
					xList.Add( new BulletSelectionItem( eBulletType.Text, xWidthSplit ) );
				if ( this.chkKeyIssues.Checked )
					xList.Add( new BulletSelectionItem( eBulletType.Warning, xWidthSplit ) );
				if ( this.chkBudget.Checked )
				{
					xList.Add( new BulletSelectionItem( eBulletType.Budget, xWidthSplit ) );
				}
				if ( this.chkComments.Checked )
				{
					xList.Add( new BulletSelectionItem( eBulletType.Comment, xWidthSplit ) );
				}

				// The value is stored as a typed BulletSelectionItem array rather than the
				// ArrayList.
				xUpdatePropList.Add( xStateType.GetProperty( "BulletSelection" ), (BulletSelectionItem[])xList.ToArray( typeof( BulletSelectionItem ) ) );
			}
			
			// With nothing changed and no Apply to All request, no command runs at all.
			if ( xUpdatePropList.Count > 0 || this.mApplyToAllViews == true )
			{
				eSectionState xSectionState = eSectionState.Shown;
				// The section is Hidden when no bullet box is ticked, Shown otherwise.
				if ( !this.chkDeliverables.Checked && !this.chkObjectives.Checked && !this.chkSuccessMetrics.Checked && !this.chkKeyIssues.Checked && !this.chkBudget.Checked && !this.chkComments.Checked )
					xSectionState = eSectionState.Hidden;

				// Changing is added only on a transition: bullets shown before and none now gives
				// Hidden|Changing, none before and some now gives Shown|Changing; otherwise
				// heights are left untouched.
				if ( xDeliverablesWereShown || xObjectivesWereShown || xSuccessMetricsWereShown || xKeyIssuesWereShown || xBudgetWasShown || xCommentsShown )
				{
					if ( xSectionState == eSectionState.Hidden )
						xSectionState |= eSectionState.Changing;
				}
				else if ( xSectionState == eSectionState.Shown )
					xSectionState |= eSectionState.Changing;

				if ( (xSectionState & eSectionState.Changing ) != 0 )
				{
					float xSlideTitleHeightRatio = this.mState.SlideTitleHeightRatio;
					float xHeaderOldHeightRatio = this.mState.HeightRatio;
					float xOldBulletHeightRatio = this.mState.OldBulletHeightRatio;
					
					// The title part is fixed at 0.05 of the page and the header starts from its
					// current ratio plus 0.05.
					xSlideTitleHeightRatio = 0.05f;
					xHeaderOldHeightRatio = xHeaderOldHeightRatio + 0.05f;
					if ( xSectionState == ( eSectionState.Shown | eSectionState.Changing ) )
					{
						// Reopening bullets restores the height saved when they were hidden:
						// HeightRatio 0.05 and OldBulletHeightRatio 0.15 give 0.05 + 0.05 + 0.15 −
						// 0.05 = 0.20. With nothing saved a default is added, 0.05 + 0.05 + 0.12 =
						// 0.22.
						if ( this.mState.OldBulletHeightRatio > 0)
						{
							xHeaderOldHeightRatio = xHeaderOldHeightRatio + this.mState.OldBulletHeightRatio;
							xHeaderOldHeightRatio = xHeaderOldHeightRatio - xSlideTitleHeightRatio;
						}
						else
							xHeaderOldHeightRatio = xHeaderOldHeightRatio + 0.12F;
					}
					if ( xSectionState == ( eSectionState.Hidden | eSectionState.Changing ) )
					{
						// Hiding bullets saves their share so a later reopen can restore it:
						// HeightRatio 0.20 and SlideTitleHeightRatio 0.05 store 0.15 and shrink
						// the header to 0.05.
						xOldBulletHeightRatio = this.mState.HeightRatio - this.mState.SlideTitleHeightRatio; // slide ratio should already be only title
						xHeaderOldHeightRatio = xSlideTitleHeightRatio;
					}


					// Title Height + 5 bullets in Height Ratio cannot exceed 30% (0.30f)of the page 
					// so cannot set greater than 0.25 (as new bullets would exceed) 
					if ( xHeaderOldHeightRatio > 0.25f )
						xHeaderOldHeightRatio = 0.25f;

					// If shown bullets must be at least 0.05f of page
					if ( (xHeaderOldHeightRatio < 0.05f) && (xSectionState & eSectionState.Shown) != 0 )
						xHeaderOldHeightRatio = 0.05f;
						
					// All three height values are written together whenever Changing is set. A
					// header of 0.10 reopened with nothing saved gives 0.27, which the cap above
					// lowers to 0.25.
					xUpdatePropList.Add( xStateType.GetProperty( "SlideTitleHeightRatio" ), xSlideTitleHeightRatio );
					xUpdatePropList.Add( xStateType.GetProperty( "HeightRatio" ), xHeaderOldHeightRatio );
					xUpdatePropList.Add( xStateType.GetProperty( "OldBulletHeightRatio" ), xOldBulletHeightRatio );
					
				
				}

				// Used on the single-state path; with Apply to All it is not run and per-view
				// commands are built instead.
				UpdateCommand xCommand = new UpdateCommand( this.mState, xUpdatePropList);
				//If user requested update for all applicable applicable status views
				if ( this.mApplyToAllViews )
				{
					// Outside the title-only mode, properties the user left unchanged are filled
					// in from this state so other views receive the full set of height, Brilanixs
					// and bullet values.
					if (!mAGDHeader)
					{
						if ( !xUpdatePropList.Contains(  mState.GetType().GetProperty("HeightRatio")))
						{
							xUpdatePropList.Add(  mState.GetType().GetProperty("HeightRatio"),this.mState.HeightRatio);
						}
						if ( !xUpdatePropList.Contains(  mState.GetType().GetProperty("ShowBrilanixs")))
						{
							xUpdatePropList.Add(  mState.GetType().GetProperty("ShowBrilanixs"),this.mState.ShowBrilanixs);
						}

						if ( !xUpdatePropList.Contains(  mState.GetType().GetProperty("BulletSelection")))
						{
							xUpdatePropList.Add(  mState.GetType().GetProperty("BulletSelection"),this.mState.BulletSelection);
						}
					}
					//Update title selection in the header state and group detail header state
					if ( !xUpdatePropList.Contains(  mState.GetType().GetProperty("TitleSelection")))
					{
						// From here on TitleSelection is always present in the dictionary.
						xUpdatePropList.Add(  mState.GetType().GetProperty("TitleSelection"),this.mState.TitleSelection);
					}

					ArrayList xCommands = new ArrayList();

					// Walks every eViewType value; views the project returns no state for are
					// skipped.
					foreach (eViewType xViewType in Enum.GetValues(typeof(eViewType)))
					{
						ViewState xViewState = Interface.Instance.CurrentProject.ViewState(xViewType);

						if ( xViewType != eViewType.StatusReport )
						{
							if (xViewState != null)
							{
								ControlState xControlState = xViewState.GetControlState(eControlType.PageHeader );

								// Ordinary views get the whole dictionary; a group detail page
								// header gets only the title selection, with its height fixed at
								// 0.05.
								if (xControlState != null && xViewState.ViewType != eViewType.GroupDetail )
									xCommands.Add( new UpdateCommand( xControlState, xUpdatePropList ) );
								else if(xControlState != null && xViewState.ViewType == eViewType.GroupDetail)
								{
									PropertyInfo xPageheaderTitleSelectionInfo = typeof(PageHeaderControlState).GetProperty("TitleSelection");
									if(xUpdatePropList.Contains(xPageheaderTitleSelectionInfo))
									{
										ListDictionary xPageHeaderUpdatePropList = new ListDictionary();
										xPageHeaderUpdatePropList.Add(xPageheaderTitleSelectionInfo,xUpdatePropList[xPageheaderTitleSelectionInfo]);
										xPageHeaderUpdatePropList.Add(typeof(PageHeaderControlState).GetProperty("HeightRatio"),0.05f);
										xCommands.Add( new UpdateCommand( xControlState, xPageHeaderUpdatePropList ) );
									}
								}
							}
						}
						else if (xViewState != null)
						{
							ControlState xControlState = xViewState.GetControlState(eControlType.PageHeader );
							// A status report view without an activity group detail state has no
							// bullet header to update.
							ActivityGroupDetailControlState xAGDState = xViewState.GetControlState(eControlType.ActivityGroupDetail) as ActivityGroupDetailControlState;
							// The bullet part of a status report lives in the activity group
							// detail state's HeaderControlState, which is updated apart from the
							// report's page header.
							ControlState xBulletControlState = xAGDState != null ? xAGDState.HeaderControlState : null;

							if (xBulletControlState != null)
							{
								ListDictionary xAGDUpdatePropList = new ListDictionary();
								// Only bullet selection and height are copied, each looked up by
								// name on the bullet state's own type, so that type needs
								// properties with these names.
								foreach ( string xName in new string[] { "BulletSelection", "HeightRatio" } )
								{
									if ( xUpdatePropList.Contains( mState.GetType().GetProperty( xName ) ) )
										xAGDUpdatePropList.Add( xBulletControlState.GetType().GetProperty( xName ), xUpdatePropList[mState.GetType().GetProperty( xName )] );
								}
								// The status report's page header receives just the title
								// selection, falling back to this state's current value.
								ListDictionary xAGDUpdatePropList1 = new ListDictionary();
								if ( xUpdatePropList.Contains(  mState.GetType().GetProperty("TitleSelection")))
									xAGDUpdatePropList1.Add(  xControlState.GetType().GetProperty("TitleSelection"),xUpdatePropList[mState.GetType().GetProperty("TitleSelection")]);
								else
									xAGDUpdatePropList1.Add(  xControlState.GetType().GetProperty("TitleSelection"),this.mState.TitleSelection);
								UpdateCommand xBulletControlStateUpdateCommand = new UpdateCommand( xBulletControlState, xAGDUpdatePropList );
								xCommands.Add(xBulletControlStateUpdateCommand);
								UpdateCommand xAGDpageheaderControlStateUpdateCommand = new UpdateCommand( xControlState, xAGDUpdatePropList1 );
								xCommands.Add(xAGDpageheaderControlStateUpdateCommand);
							}
						}
					}
					if ( xCommands.Count > 0 )
					{
						// All per-view updates run as one CommandGroup in a single ExecuteCommand
						// call; with no matching views nothing runs.
						CommandGroup xImportedGroup = new CommandGroup( xCommands );	
						CommandManager.Instance.ExecuteCommand( xImportedGroup );
					}
				
				}
					//Else execute the Non applicable command
				else
					CommandManager.Instance.ExecuteCommand(xCommand);
			}
			// Because of this reset, DisableBulletBoxSelection has to be called again before each
			// later save that should stay title-only.
			this.mAGDHeader=false;
			Trace.Write( eTraceLevel.low, "PageHeaderFormatDialogue.SaveChanges() - Exit" );
		}

		public override void Initialise( ControlState xiState )
		{
			Trace.Write( eTraceLevel.low, "PageHeaderFormatDialogue.Initialise()" );
			base.Initialise (xiState);

			// A state of another type leaves mState null and returns before any control is filled
			// in, which SaveChanges relies on to skip its work.
			PageHeaderControlState xState = xiState as PageHeaderControlState;
			this.mState = xState;
			if (xState == null)
				return;
			
			this.lblBlurb.ForeColor = ConfigLibrary.CustomSettings.Colours.DialogueHeaderCaption;
			this.lblBlurb.Font = new Font (this.Font.Name, 11.0f, FontStyle.Regular);

			// Captions come from the string cache by key; the blurb uses its whole English
			// sentence as the key.
			this.Text = Language.StringCache.Instance["dlgPageHeader.Caption"];
			this.chkBudget.Text = Language.StringCache.Instance["txtBudget"];
			this.chkComments.Text = Language.StringCache.Instance[ "txtComments" ];
			this.chkDeliverables.Text = Language.StringCache.Instance["txtDeliverables"];
			this.chkKeyIssues.Text = Language.StringCache.Instance["txtKeyIssues"];
			this.chkObjectives.Text = Language.StringCache.Instance["txtObjectives"];
			this.chkSuccessMetrics.Text = Language.StringCache.Instance["txtSuccessMetrics"];
			this.lblFootnote.Text = Language.StringCache.Instance["dlgPageHeader.lblFootnote.Text"];
			this.btnOK.Text = Language.StringCache.Instance[ "generalOK" ];
			this.btnApplyToAll.Text = Language.StringCache.Instance["dlgGroupHeader.btnApplyToAll"];
			this.lblTitleSection.Text = Language.StringCache.Instance["txtTitleItems"];
			this.lblBulletSection.Text = Language.StringCache.Instance["txtBulletItems"];
			this.chkShowBrilanixs.Text = Language.StringCache.Instance[ "txtShowBrilanixs" ];
			this.chkStatus.Text = Language.StringCache.Instance[ "GeneralStatus" ];

			this.lblBlurb.Text = Language.StringCache.Instance[ "Use this screen to determine what information will appear on the title page and bullet points " +
				"at the top of each page, as well as whether to display 'Status' or 'Brilanixs'." ];
			DialogueHelper.FormatSubsectionLabel(lblTitleSection);
			DialogueHelper.FormatSubsectionLabel(lblBulletSection);

			// Boxes are cleared before being set from the state's items, because the loops below
			// only ever tick a box.
			this.chkStatus.Checked = false;
			this.chkDeliverables.Checked = false;
			this.chkKeyIssues.Checked = false;
			this.chkObjectives.Checked = false;
			this.chkSuccessMetrics.Checked = false;
			
			this.chkShowBrilanixs.Checked = this.mState.ShowBrilanixs;
			
			// A box is ticked when at least one item of its type is present; duplicates have no
			// further effect.
			foreach ( TitleSelectionItem item in xState.TitleSelection )
			{
				if ( item.TitleItemType == eTitleType.Status )
				{
					this.chkStatus.Checked = true;
				}
				else if ( item.TitleItemType == eTitleType.Performance )
				{
					this.chkPerformance.Checked = true;
				}
			}

			foreach ( BulletSelectionItem item in xState.BulletSelection )
			{
				switch ( item.BulletType )
				{
					case eBulletType.SOR:		this.chkDeliverables.Checked = true; break;
					case eBulletType.Subheading:this.chkObjectives.Checked = true; break;
					case eBulletType.Text:		this.chkSuccessMetrics.Checked = true; break;
					case eBulletType.Warning:	this.chkKeyIssues.Checked = true; break;
					case eBulletType.Budget:	this.chkBudget.Checked = true; break;
					case eBulletType.Comment:	this.chkComments.Checked = true; break;

					default: break;
				}
			}
			Trace.Write( eTraceLevel.low, "PageHeaderFormatDialogue.Initialise() - Exit" );

		}

		/// <summary>
		/// Turns the dialogue into a title-only editor: bullet boxes, their heading and the
		/// Brilanixs box are hidden, and mAGDHeader is set for the next SaveChanges.
		/// </summary>
		public void DisableBulletBoxSelection()
		{
			Trace.Write( eTraceLevel.low, "PageHeaderFormatDialogue.DisableBulletBoxSelection()" );
			this.chkKeyIssues.Enabled=false;
			this.chkKeyIssues.Visible=false;
			this.chkObjectives.Enabled=false;
			this.chkObjectives.Visible=false;
			this.chkSuccessMetrics.Enabled=false;
			this.chkSuccessMetrics.Visible=false;
			this.chkDeliverables.Enabled=false;
			this.chkDeliverables.Visible=false;
			this.chkBudget.Enabled=false;
			this.chkBudget.Visible=false;
			this.chkComments.Enabled=false;
			this.chkComments.Visible=false;
			this.lblBulletSection.Visible=false;
			this.chkShowBrilanixs.Visible=false;
			this.mAGDHeader = true;
			
			// While the form shrinks, the blurb is not anchored to the bottom and the panel only
			// to the top, so the resize does not stretch them; the usual anchors are set again
			// afterwards.
			this.lblBlurb.Anchor = ( (AnchorStyles)(
				AnchorStyles.Top | 
				AnchorStyles.Left | 
				AnchorStyles.Right ));

			this.pnlTracker.Anchor = ( (AnchorStyles)(
				AnchorStyles.Top));


			// Cuts the space below the Performance box, keeping an 8-pixel margin: with the
			// designer sizes that is 218 − 48 − 20 − 8 = 142 pixels.
			this.Height-=(this.pnlTracker.Height - chkPerformance.Location.Y - chkPerformance.Height - 8);
			this.lblBlurb.Anchor = ( (AnchorStyles)(
				AnchorStyles.Top | 
				AnchorStyles.Bottom | 
				AnchorStyles.Left | 
				AnchorStyles.Right ));

			this.pnlTracker.Anchor = ( (AnchorStyles)(
				AnchorStyles.Bottom | 
				AnchorStyles.Left | 
				AnchorStyles.Right ));
			Trace.Write( eTraceLevel.low, "PageHeaderFormatDialogue.DisableBulletBoxSelection() - Exit" );
		}


		public void DisableStatusBallsSelection()
		{
			// Disable Show Status Balls Checkbox
			Trace.Write( eTraceLevel.low, "PageHeaderFormatDialogue.DisableStatusBallsSelection()" );
			// Only disables the box, leaving it visible with the value Initialise gave it, so
			// SaveChanges sees no Brilanixs change coming from it.
			chkShowBrilanixs.Enabled = false;
			Trace.Write( eTraceLevel.low, "PageHeaderFormatDialogue.DisableStatusBallsSelection() - Exit" );
		}		

		/// <summary>
		/// Values are combined as flags and SaveChanges compares exact combinations: Shown|Changing
		/// is 3 and Hidden|Changing is 5.
		/// </summary>
		[Flags]
		private enum eSectionState
		{
			Hidden = 4,
			Shown = 2,
			Changing = 1
		}
	}
}
