/*
 * Edits a gallery tool's group filter. The left list offers candidate groups and the right list
 * shows the groups already in the filter. Add and Remove write the selected groups' keys straight
 * into the collection passed to the constructor, and the arrow buttons reorder them there. After
 * every edit both lists are rebuilt from the collection and the tool, and SetButtonsEnabledState
 * recomputes which buttons can act on the current selection. The combo box decides which groups
 * count as already used when building the candidate list.
 */
#region Using directives

using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Infragistics.Shared;
using System.ComponentModel;
using System.ComponentModel.Design;

#endregion

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Dialog used to edit the groups contained in a gallery tool group filter.
	/// </summary>
	internal class GalleryToolItemGroupKeysCollectionEditorForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btAdd;
		private System.Windows.Forms.Button btRemove;
		private System.Windows.Forms.Button btOK;
		private System.Windows.Forms.Button btCancel;
		private System.Windows.Forms.ListBox lbAvailableKeys;
		private System.Windows.Forms.ListBox lbKeysInCollection;
		private System.Windows.Forms.Label lbItemsInCollection;
		private System.Windows.Forms.ComboBox cbFilterType;
		private System.Windows.Forms.Button btMoveUp;
		private System.Windows.Forms.Button btMoveDown;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Edited in place by every button handler; it also supplies the gallery tool and toolbars
		/// manager this form reads from.
		/// </summary>
		private GalleryToolItemGroupKeysCollection collection;
        private Label label1;

		public GalleryToolItemGroupKeysCollectionEditorForm( GalleryToolItemGroupKeysCollection collection )
		{
			this.collection = collection;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            
            // The order of these two entries matters: RepopulateAvailableKeys treats index 0 as
            // "exclude groups in any filter" and any other index as "exclude only this filter's
            // groups".
            this.cbFilterType.Items.Add( Shared.SR.GetString( "GroupsCollectionEditorDlg_AllGroupsNotInAnyFilter"));
			this.cbFilterType.Items.Add( Shared.SR.GetString("GroupsCollectionEditorDlg_AllGroupsNotInThisFilter"));

			// localize the various strings
			this.LocalizeStrings();

			//load arrow icon
			this.btMoveUp.Image = this.collection.ToolbarsManager.GetArrowBitmap(true);
			this.btMoveDown.Image = this.collection.ToolbarsManager.GetArrowBitmap(false);
		}

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		private void InitializeComponent()
		{
            this.btMoveUp = new System.Windows.Forms.Button();
            this.lbItemsInCollection = new System.Windows.Forms.Label();
            this.btCancel = new System.Windows.Forms.Button();
            this.btOK = new System.Windows.Forms.Button();
            this.btRemove = new System.Windows.Forms.Button();
            this.btAdd = new System.Windows.Forms.Button();
            this.lbKeysInCollection = new System.Windows.Forms.ListBox();
            this.lbAvailableKeys = new System.Windows.Forms.ListBox();
            this.cbFilterType = new System.Windows.Forms.ComboBox();
            this.btMoveDown = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btMoveUp
            // 
            this.btMoveUp.Enabled = false;
            this.btMoveUp.Location = new System.Drawing.Point(320, 39);
            this.btMoveUp.Name = "btMoveUp";
            this.btMoveUp.Size = new System.Drawing.Size(24, 23);
            this.btMoveUp.TabIndex = 18;
            this.btMoveUp.Click += new System.EventHandler(this.btMoveUp_Click);
            // 
            // lbItemsInCollection
            // 
            this.lbItemsInCollection.Location = new System.Drawing.Point(352, 16);
            this.lbItemsInCollection.Name = "lbItemsInCollection";
            this.lbItemsInCollection.Size = new System.Drawing.Size(240, 23);
            this.lbItemsInCollection.TabIndex = 16;
            this.lbItemsInCollection.Text = "Groups in the filter";
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(533, 351);
            this.btCancel.Name = "btCancel";
            this.btCancel.TabIndex = 15;
            this.btCancel.Text = "Cancel";
            // 
            // btOK
            // 
            this.btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOK.Location = new System.Drawing.Point(448, 351);
            this.btOK.Name = "btOK";
            this.btOK.TabIndex = 14;
            this.btOK.Text = "OK";
            // 
            // btRemove
            // 
            this.btRemove.Enabled = false;
            this.btRemove.Location = new System.Drawing.Point(264, 191);
            this.btRemove.Name = "btRemove";
            this.btRemove.TabIndex = 13;
            this.btRemove.Text = "<< Remove";
            this.btRemove.Click += new System.EventHandler(this.btRemove_Click);
            // 
            // btAdd
            // 
            this.btAdd.Enabled = false;
            this.btAdd.Location = new System.Drawing.Point(264, 151);
            this.btAdd.Name = "btAdd";
            this.btAdd.TabIndex = 12;
            this.btAdd.Text = "Add >>";
            this.btAdd.Click += new System.EventHandler(this.btAdd_Click);
            // 
            // lbKeysInCollection
            // 
            this.lbKeysInCollection.IntegralHeight = false;
            this.lbKeysInCollection.Location = new System.Drawing.Point(352, 39);
            this.lbKeysInCollection.Name = "lbKeysInCollection";
            this.lbKeysInCollection.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbKeysInCollection.Size = new System.Drawing.Size(256, 303);
            this.lbKeysInCollection.TabIndex = 11;
            this.lbKeysInCollection.SelectedIndexChanged += new System.EventHandler(this.lbKeysInCollection_SelectedIndexChanged);
            // 
            // lbAvailableKeys
            // 
            this.lbAvailableKeys.IntegralHeight = false;
            this.lbAvailableKeys.Location = new System.Drawing.Point(8, 72);
            this.lbAvailableKeys.Name = "lbAvailableKeys";
            this.lbAvailableKeys.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbAvailableKeys.Size = new System.Drawing.Size(248, 264);
            this.lbAvailableKeys.TabIndex = 10;
            this.lbAvailableKeys.SelectedIndexChanged += new System.EventHandler(this.lbAvailableKeys_SelectedIndexChanged);
            // 
            // cbFilterType
            // 
            this.cbFilterType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFilterType.Location = new System.Drawing.Point(8, 39);
            this.cbFilterType.Name = "cbFilterType";
            this.cbFilterType.Size = new System.Drawing.Size(248, 21);
            this.cbFilterType.TabIndex = 9;
            this.cbFilterType.SelectedIndexChanged += new System.EventHandler(this.cbFilterType_SelectedIndexChanged);
            // 
            // btMoveDown
            // 
            this.btMoveDown.Enabled = false;
            this.btMoveDown.Location = new System.Drawing.Point(320, 71);
            this.btMoveDown.Name = "btMoveDown";
            this.btMoveDown.Size = new System.Drawing.Size(24, 23);
            this.btMoveDown.TabIndex = 17;
            this.btMoveDown.Click += new System.EventHandler(this.btMoveDown_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(240, 23);
            this.label1.TabIndex = 16;
            this.label1.Text = "Available Groups";
            // 
            // GalleryToolItemGroupKeysCollectionEditorForm
            // 
            this.AcceptButton = this.btOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(616, 380);
            this.Controls.Add(this.btMoveUp);
            this.Controls.Add(this.lbItemsInCollection);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btRemove);
            this.Controls.Add(this.btAdd);
            this.Controls.Add(this.lbKeysInCollection);
            this.Controls.Add(this.lbAvailableKeys);
            this.Controls.Add(this.cbFilterType);
            this.Controls.Add(this.btMoveDown);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GalleryToolItemGroupKeysCollectionEditorForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Groups Collection Editor";
            this.Load += new System.EventHandler(this.GalleryToolItemKeysCollectionEditorForm_Load);
            this.ResumeLayout(false);

		}

		/// <summary>
		/// Clean up any resources being used.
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

		private void LocalizeStrings( )
		{
			this.label1.Text = Shared.SR.GetString("GroupsCollectionEditorDlg_AvailableGroupsCaption");
			this.lbItemsInCollection.Text = Shared.SR.GetString("GroupsCollectionEditorDlg_GroupsInFilterCaption");
			this.btAdd.Text = Shared.SR.GetString("GroupsCollectionEditorDlg_Add");
			this.btRemove.Text = Shared.SR.GetString("GroupsCollectionEditorDlg_Remove");
			this.btOK.Text = Shared.SR.GetString("GroupsCollectionEditorDlg_OK");
			this.btCancel.Text = Shared.SR.GetString("GroupsCollectionEditorDlg_Cancel");
		}

		private static void RemoveGroupsContainedInFilter( ArrayList groups, GalleryToolItemGroupKeysCollection filterGroups )
		{
			for ( int i = 0; i < filterGroups.Count; i++ )
			{
				GalleryToolItemGroup group = filterGroups[ i ];
				// The i-- makes the loop test the same filter entry again, so every copy of that
				// group in the list is removed before moving on; once IndexOf returns -1 the index
				// advances.
				int index = groups.IndexOf( group );

				if ( index >= 0 )
				{
					groups.RemoveAt( index );
					i--;
				}
			}
		}

		private void RepopulateAvailableKeys( )
		{
			// Works on a copy so that removing already-used groups never alters the tool's own
			// Groups collection.
			ArrayList groups = new ArrayList( this.collection.GalleryTool.Groups );

			if ( this.cbFilterType.SelectedIndex == 0 )
			{
				// remove keys already contained in other filters
				foreach ( GalleryToolItemGroupFilter filter in this.collection.GalleryTool.GroupFilters )
				{
					GalleryToolItemGroupKeysCollectionEditorForm.RemoveGroupsContainedInFilter( groups, filter.Groups );
				}
			}
			else
			{
				// remove keys already in this filter
				GalleryToolItemGroupKeysCollectionEditorForm.RemoveGroupsContainedInFilter( groups, this.collection );
			}

			this.lbAvailableKeys.BeginUpdate( );
			this.lbAvailableKeys.Items.Clear( );
			this.lbAvailableKeys.Items.AddRange( groups.ToArray() );
			this.lbAvailableKeys.EndUpdate( );

			this.SetButtonsEnabledState( );
		}

		private void RepopulateFilterKeys( )
		{
			this.lbKeysInCollection.BeginUpdate( );
			this.lbKeysInCollection.Items.Clear( );

			foreach ( GalleryToolItemGroup group in this.collection )
			{
				this.lbKeysInCollection.Items.Add( group );
			}

			this.lbKeysInCollection.EndUpdate( );

			this.SetButtonsEnabledState( );
		}

		private void SetButtonsEnabledState( )
		{
			// Add needs at least one available group selected.
			this.btAdd.Enabled = 0 < this.lbAvailableKeys.SelectedItems.Count;

			if ( 0 < this.lbKeysInCollection.SelectedItems.Count )
			{
				this.btRemove.Enabled = true;
				// For example, with 5 items and indices 0 and 2 selected, Up is disabled because
				// the first selection is at the top, while Down stays enabled because the last
				// selection, 2, is not 4.
				this.btMoveUp.Enabled = ! ( 0 == this.lbKeysInCollection.SelectedIndices[ 0 ] );
				this.btMoveDown.Enabled = ! ( this.lbKeysInCollection.SelectedIndices[ this.lbKeysInCollection.SelectedIndices.Count - 1 ] == ( this.lbKeysInCollection.Items.Count - 1 ) );
			}
			else
			{
				this.btRemove.Enabled = this.btMoveDown.Enabled = this.btMoveUp.Enabled = false;
			}
		}

		private void btAdd_Click( object sender, System.EventArgs e )
		{
			foreach ( GalleryToolItemGroup group in this.lbAvailableKeys.SelectedItems )
			{
				this.collection.Add( group.Key );
			}

			// Read before repopulating, because clearing the list drops the selection. Afterwards
			// the same position is reselected, clamped to the new count; for example, index 3 in a
			// list that shrank to 2 items selects index 1. A selection always exists here, since
			// the button is enabled only when one does.
			int index = this.lbAvailableKeys.SelectedIndices[ 0 ];

			this.RepopulateAvailableKeys( );
			this.RepopulateFilterKeys( );

			if ( 0 < this.lbAvailableKeys.Items.Count )
			{
				this.lbAvailableKeys.SelectedIndex = System.Math.Min( this.lbAvailableKeys.Items.Count - 1, index );
			}

			this.SetButtonsEnabledState();
		}

		private void btMoveDown_Click( object sender, System.EventArgs e )
		{
			int[] newIndices = new int[ this.lbKeysInCollection.SelectedItems.Count ];

			// Walks the selection from the bottom up, so with items 1 and 2 selected, item 2 moves
			// to 3 before item 1 moves to 2. Going top down, item 1 would land on item 2's slot
			// and displace it.
			for ( int i = lbKeysInCollection.SelectedItems.Count - 1; i >= 0; i-- )
			{
				//Get reference to the current item
				GalleryToolItemGroup group = (GalleryToolItemGroup)lbKeysInCollection.SelectedItems[ i ];

				int index = this.collection.IndexOf( group );
				newIndices[ i ] = index + 1;
				// Removal followed by insertion at index + 1 stays in range, because the Down
				// button is disabled when the last item is selected.
				this.collection.RemoveAt( index );
				this.collection.Insert( index + 1, group.Key );
			}

			this.lbKeysInCollection.BeginUpdate( );
			this.RepopulateFilterKeys( );
			// RepopulateFilterKeys clears the list and its selection, so the moved items are
			// reselected at their new positions.
			foreach ( int index in newIndices )
			{
				this.lbKeysInCollection.SetSelected( index, true );
			}
			this.lbKeysInCollection.EndUpdate( );
			this.SetButtonsEnabledState( );
		}

		private void btMoveUp_Click( object sender, System.EventArgs e )
		{
			int[] newIndices = new int[ this.lbKeysInCollection.SelectedItems.Count ];

			// Mirrors the move-down loop, walking top down so the upper of two adjacent selected
			// items moves first.
			for ( int i = 0; i < lbKeysInCollection.SelectedItems.Count; i++ )
			{
				//Get reference to the current item
				GalleryToolItemGroup group = (GalleryToolItemGroup)lbKeysInCollection.SelectedItems[ i ];
				
				int index = this.collection.IndexOf( group );
				newIndices[ i ] = index - 1;
				this.collection.RemoveAt( index );
				this.collection.Insert( index - 1, group.Key );
			}

			this.lbKeysInCollection.BeginUpdate( );
			this.RepopulateFilterKeys( );
			foreach ( int index in newIndices )
			{
				this.lbKeysInCollection.SetSelected( index, true );
			}
			this.lbKeysInCollection.EndUpdate( );
			this.SetButtonsEnabledState( );
		}

		private void btRemove_Click( object sender, System.EventArgs e )
		{
			foreach ( GalleryToolItemGroup group in this.lbKeysInCollection.SelectedItems )
			{
				this.collection.Remove( group.Key );
			}

			// Captured before the rebuild for the same clamped reselection that Add uses.
			int index = this.lbKeysInCollection.SelectedIndices[ 0 ];

			this.RepopulateAvailableKeys( );
			this.RepopulateFilterKeys( );

			if ( 0 < this.lbKeysInCollection.Items.Count )
			{
				this.lbKeysInCollection.SelectedIndex = System.Math.Min( this.lbKeysInCollection.Items.Count - 1, index );
			}

			this.SetButtonsEnabledState( );
		}

		private void cbFilterType_SelectedIndexChanged( object sender, System.EventArgs e )
		{
			this.RepopulateAvailableKeys( );
			this.SetButtonsEnabledState();
		}

		private void GalleryToolItemKeysCollectionEditorForm_Load( object sender, System.EventArgs e )
		{
			// Setting the index raises cbFilterType_SelectedIndexChanged, which fills the
			// available list. The filter list is then filled, and the first candidate is selected
			// if there is one.
			this.cbFilterType.SelectedIndex = 0;
			this.RepopulateFilterKeys();
			
			if ( 0 < this.lbAvailableKeys.Items.Count )
			{
				this.lbAvailableKeys.SelectedIndex = 0;
			}
		}

		private void lbAvailableKeys_SelectedIndexChanged( object sender, System.EventArgs e )
		{
			this.SetButtonsEnabledState();
		}

		private void lbKeysInCollection_SelectedIndexChanged( object sender, System.EventArgs e )
		{
			this.SetButtonsEnabledState();
		}
	}
}
