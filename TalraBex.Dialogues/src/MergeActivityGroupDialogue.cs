/*
 * Lists every non-top-level activity group from a supplied collection twice: once in a drop-down
 * for choosing the master group, and once in a multi-select list of groups to combine.
 * InitialiseDialogue must be called after construction to fill these controls and preselect a
 * master. Each edit of the name box, the master drop-down or the list selection reruns
 * UpdateButtons, which decides whether OK is enabled. Clicking OK passes the typed name, the
 * chosen master and the ticked groups to MergeActivityGroupHelper.MergeActivityGroups.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using TalraBex.DataModel.Collections;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;

using TalraBex.Language;
using TalraBex.Utils.Trace;

using TalraBex.Commands.Helpers;

namespace TalraBex.Dialogues
{
	/// <summary>
	/// Dialogue for merging several activity groups into a single group.
	/// </summary>
	public class MergeActivityGroupDialogue : SinglePageDialogueBase
	{
		private System.Windows.Forms.Label mLabelGroupName;
		private System.Windows.Forms.TextBox mTextGroupName;

		private System.Windows.Forms.Label mLabelMasterGroup;
		private System.Windows.Forms.ComboBox mComboMasterGroup;

		private System.Windows.Forms.Label mLabelListGroups;
		private System.Windows.Forms.ListBox mListActivityGroups;
	
		private System.ComponentModel.IContainer components = null;

		public MergeActivityGroupDialogue()
		{
			Trace.Write( eTraceLevel.DEBUG, "MergeActivityGroupDialogue::MergeActivityGroupDialogue - Enter" );
			
			InitializeComponent();

			// The handlers are attached after InitializeComponent, because the controls they watch
			// are created there.
			mComboMasterGroup.SelectedIndexChanged += new EventHandler( UpdateButtons );
			mTextGroupName.TextChanged += new EventHandler( UpdateButtons );
			mListActivityGroups.SelectedIndexChanged += new EventHandler( UpdateButtons );

			lblBlurb.Text = StringCache.Instance[ "MsgCreateActivityGroup01" ];

			Trace.Write( eTraceLevel.DEBUG, "MergeActivityGroupDialogue::MergeActivityGroupDialogue - Exit" );
		}

		/// <summary>
		/// Method to load the help topic for this dialogue
		/// </summary>
		public override string GetHelpString()
		{
			return "MergeActivityGroup";
		}

		/// <summary>
		/// Both controls are filled from the same filtered groups, so a group offered as master can
		/// also be ticked for combining. With no xiMasterAG the first group is preselected. If no
		/// group passes the filter, both controls stay empty.
		/// </summary>
		public void InitialiseDialogue( IActivityGroupCollectionRO xiActivityGroups, IActivityGroupRO xiMasterAG )
		{
			Trace.Write( eTraceLevel.DEBUG, "MergeActivityGroupDialogue::InitialiseDialogue - Enter" );

			mLabelGroupName.Text = "Generic01" + StringCache.Instance[ "CaptionGroupName" ];
			mLabelMasterGroup.Text = "Generic01" + StringCache.Instance[ "CaptionMasterGroup" ];
			mLabelListGroups.Text = "Generic01" + StringCache.Instance[ "CaptionCombineGroups" ];

			// The default name is the "New" string followed by ActivityGroup.mInstanceCount, e.g.
			// a count of 3 gives that string with 3 appended.
			mTextGroupName.Text = StringCache.Instance.GetString( "New" ) + ActivityGroup.mInstanceCount;

			Text = StringCache.Instance[ "MergeActivityGroupDialogueCaption" ];
			
			foreach ( IActivityGroupRO activityGroup in xiActivityGroups )
			{
				// Top level groups may not be merged.
				if ( activityGroup.Type != eActivityGroupType.TOP_LEVEL )
				{
					mComboMasterGroup.Items.Add( activityGroup );
					mListActivityGroups.Items.Add( activityGroup );
				}
			}

			// If we have been passed a master activity group then set the dropdown to be that group
			if ( xiMasterAG != null )
			{
				// Changing the selection here raises SelectedIndexChanged, so UpdateButtons
				// already runs during initialisation.
				mComboMasterGroup.SelectedItem = xiMasterAG;
			}
			else if ( mComboMasterGroup.Items.Count > 0 )
			{
				mComboMasterGroup.SelectedIndex = 0;
			}

			Trace.Write( eTraceLevel.DEBUG, "MergeActivityGroupDialogue::InitialiseDialogue - Exit" );
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			Trace.Write( eTraceLevel.DEBUG, "MergeActivityGroupDialogue::btnOK_Click - Enter" );

			// The ticked groups are copied into a new collection. The master is passed separately
			// and may also be among them.
			ActivityGroupCollection combineGroups = new ActivityGroupCollection();

			foreach ( Object o in mListActivityGroups.SelectedItems )
			{
				combineGroups.Add( (IActivityGroupRO)o );
			}

			// If no master is selected, SelectedItem is null and the cast passes null on.
			MergeActivityGroupHelper.Instance.MergeActivityGroups( mTextGroupName.Text, (IActivityGroupRO)mComboMasterGroup.SelectedItem, combineGroups );

			Trace.Write( eTraceLevel.DEBUG, "MergeActivityGroupDialogue::btnOK_Click - Exit" );
		}

		/// <summary>
		/// OK is disabled when the name is empty, when nothing is ticked, or when the only ticked
		/// group is the master itself. For example, master A with only A ticked disables OK, while
		/// A plus B enables it. The master is not checked for a selection.
		/// </summary>
		private void UpdateButtons( object sender, System.EventArgs e )
		{
			Trace.Write( eTraceLevel.DEBUG, "MergeActivityGroupDialogue::UpdateButtons - Enter" );

			if ( mTextGroupName.Text.Length == 0 )
			{
				btnOK.Enabled = false;
			}
			else if ( mListActivityGroups.SelectedIndices.Count == 0 )
			{
				btnOK.Enabled = false;
			}
			else if ( mListActivityGroups.SelectedIndices.Count == 1 &&
					  mComboMasterGroup.SelectedItem == mListActivityGroups.SelectedItem )
			{
				btnOK.Enabled = false;
			}
			else
			{
				btnOK.Enabled = true;
			}

			Trace.Write( eTraceLevel.DEBUG, "MergeActivityGroupDialogue::UpdateButtons - Exit" );
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			Trace.Write( eTraceLevel.DEBUG, "MergeActivityGroupDialogue::Dispose - Enter" );

			// Components are released only on an explicit dispose, not from a finaliser.
			if( disposing && (components != null) )
			{
				components.Dispose();
			}

			base.Dispose( disposing );

			Trace.Write( eTraceLevel.DEBUG, "MergeActivityGroupDialogue::Dispose - Exit" );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// The list uses MultiSimple, so each click toggles one item. The combo uses DropDownList,
		/// so the master can only be picked from the list. The label texts set here are replaced in
		/// InitialiseDialogue.
		/// </summary>
		private void InitializeComponent()
		{
			this.mLabelGroupName = new System.Windows.Forms.Label();
			this.mTextGroupName = new System.Windows.Forms.TextBox();
			this.mLabelMasterGroup = new System.Windows.Forms.Label();
			this.mComboMasterGroup = new System.Windows.Forms.ComboBox();
			this.mLabelListGroups = new System.Windows.Forms.Label();
			this.mListActivityGroups = new System.Windows.Forms.ListBox();
			this.pnlContents.SuspendLayout();
			this.mAreaPageControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblBlurb
			// 
			this.lblBlurb.Location = new System.Drawing.Point(6, 0);
			this.lblBlurb.Name = "lblBlurb";
			this.lblBlurb.Size = new System.Drawing.Size(352, 16);
			// 
			// pnlContents
			// 
			this.pnlContents.Location = new System.Drawing.Point(6, 6);
			this.pnlContents.Name = "pnlContents";
			this.pnlContents.Size = new System.Drawing.Size(364, 222);
			// 
			// lblFootnote
			// 
			this.lblFootnote.Location = new System.Drawing.Point(14, 412);
			this.lblFootnote.Name = "lblFootnote";
			this.lblFootnote.Size = new System.Drawing.Size(460, 16);
			// 
			// lblFootnoteCaption
			// 
			this.lblFootnoteCaption.Location = new System.Drawing.Point(0, 400);
			this.lblFootnoteCaption.Name = "lblFootnoteCaption";
			this.lblFootnoteCaption.Size = new System.Drawing.Size(496, 14);
			// 
			// mAreaPageControl
			// 
			this.mAreaPageControl.Controls.Add(this.mLabelGroupName);
			this.mAreaPageControl.Controls.Add(this.mTextGroupName);
			this.mAreaPageControl.Controls.Add(this.mLabelMasterGroup);
			this.mAreaPageControl.Controls.Add(this.mComboMasterGroup);
			this.mAreaPageControl.Controls.Add(this.mLabelListGroups);
			this.mAreaPageControl.Controls.Add(this.mListActivityGroups);
			this.mAreaPageControl.Location = new System.Drawing.Point(-2, 16);
			this.mAreaPageControl.Name = "mAreaPageControl";
			this.mAreaPageControl.Size = new System.Drawing.Size(364, 204);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(294, 234);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 2;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(208, 234);
			this.btnOK.Name = "btnOK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// mLabelGroupName
			// 
			this.mLabelGroupName.Location = new System.Drawing.Point(8, 8);
			this.mLabelGroupName.Name = "mLabelGroupName";
			this.mLabelGroupName.Size = new System.Drawing.Size(128, 23);
			this.mLabelGroupName.TabIndex = 9;
			this.mLabelGroupName.Text = "Group Name:";
			this.mLabelGroupName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// mTextGroupName
			// 
			this.mTextGroupName.Location = new System.Drawing.Point(144, 8);
			this.mTextGroupName.Name = "mTextGroupName";
			this.mTextGroupName.Size = new System.Drawing.Size(208, 20);
			this.mTextGroupName.TabIndex = 10;
			this.mTextGroupName.Text = "";
			// 
			// mLabelMasterGroup
			// 
			this.mLabelMasterGroup.Location = new System.Drawing.Point(8, 40);
			this.mLabelMasterGroup.Name = "mLabelMasterGroup";
			this.mLabelMasterGroup.Size = new System.Drawing.Size(128, 23);
			this.mLabelMasterGroup.TabIndex = 11;
			this.mLabelMasterGroup.Text = "Master Group:";
			this.mLabelMasterGroup.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// mComboMasterGroup
			// 
			this.mComboMasterGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.mComboMasterGroup.Location = new System.Drawing.Point(144, 40);
			this.mComboMasterGroup.Name = "mComboMasterGroup";
			this.mComboMasterGroup.Size = new System.Drawing.Size(208, 21);
			this.mComboMasterGroup.TabIndex = 12;
			// 
			// mLabelListGroups
			// 
			this.mLabelListGroups.Location = new System.Drawing.Point(8, 72);
			this.mLabelListGroups.Name = "mLabelListGroups";
			this.mLabelListGroups.Size = new System.Drawing.Size(128, 23);
			this.mLabelListGroups.TabIndex = 13;
			this.mLabelListGroups.Text = "Groups to Combine:";
			this.mLabelListGroups.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// mListActivityGroups
			// 
			this.mListActivityGroups.Location = new System.Drawing.Point(144, 72);
			this.mListActivityGroups.Name = "mListActivityGroups";
			this.mListActivityGroups.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.mListActivityGroups.Size = new System.Drawing.Size(208, 121);
			this.mListActivityGroups.TabIndex = 14;
			// 
			// MergeActivityGroupDialogue
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(382, 266);
			this.Name = "MergeActivityGroupDialogue";
			this.Text = "";
			this.pnlContents.ResumeLayout(false);
			this.mAreaPageControl.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
