/*
 * Lets the user edit a GalleryToolItemKeysCollection in place. The left list shows the gallery
 * tool's items, filtered by the combo box to items in no group or items not in this group. The
 * right list shows the collection in its current order. Add, Remove and the move buttons change
 * the collection at once, then rebuild one or both lists and recompute which buttons are enabled.
 * OK and Cancel only set the dialog result; the form itself does not undo any edits on Cancel.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;


namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Summary description for GalleryToolItemKeysCollectionEditorForm.
	/// </summary>
	internal class GalleryToolItemKeysCollectionEditorForm : System.Windows.Forms.Form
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
		/// The collection being edited. It also supplies the ToolbarsManager for the arrow images
		/// and the GalleryTool whose items and groups fill the available list.
		/// </summary>
		private GalleryToolItemKeysCollection collection;
		private System.Windows.Forms.Label label1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public GalleryToolItemKeysCollectionEditorForm(GalleryToolItemKeysCollection collection)
		{
			this.collection = collection;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.LocalizeStrings();

			// The order of these entries matters. RepopulateAvailableKeys treats index 0 as "not
			// in any group" and any other index as "not in this group".
			this.cbFilterType.Items.Add( SR.GetString("ItemsCollectionEditorDlg_AllItemsNotInAnyGroup") );
			this.cbFilterType.Items.Add( SR.GetString("ItemsCollectionEditorDlg_AllItemsNotInThisGroup") );

			// Passing true gets the up arrow and false gets the down arrow, matching the button
			// each image is assigned to.
			this.btMoveUp.Image = this.collection.ToolbarsManager.GetArrowBitmap( true );
			this.btMoveDown.Image = this.collection.ToolbarsManager.GetArrowBitmap( false );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.cbFilterType = new System.Windows.Forms.ComboBox();
			this.lbAvailableKeys = new System.Windows.Forms.ListBox();
			this.lbKeysInCollection = new System.Windows.Forms.ListBox();
			this.btAdd = new System.Windows.Forms.Button();
			this.btRemove = new System.Windows.Forms.Button();
			this.btOK = new System.Windows.Forms.Button();
			this.btCancel = new System.Windows.Forms.Button();
			this.lbItemsInCollection = new System.Windows.Forms.Label();
			this.btMoveUp = new System.Windows.Forms.Button();
			this.btMoveDown = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// cbFilterType
			// 
			this.cbFilterType.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbFilterType.Location = new System.Drawing.Point(8, 40);
			this.cbFilterType.Name = "cbFilterType";
			this.cbFilterType.Size = new System.Drawing.Size(248, 21);
			this.cbFilterType.TabIndex = 0;
			this.cbFilterType.SelectedIndexChanged += new System.EventHandler(this.cbFilterType_SelectedIndexChanged);
			// 
			// lbAvailableKeys
			// 
			this.lbAvailableKeys.IntegralHeight = false;
			this.lbAvailableKeys.Location = new System.Drawing.Point(8, 71);
			this.lbAvailableKeys.Name = "lbAvailableKeys";
			this.lbAvailableKeys.SelectionMode = SelectionMode.MultiExtended;
			this.lbAvailableKeys.Size = new System.Drawing.Size(248, 272);
			this.lbAvailableKeys.TabIndex = 1;
			this.lbAvailableKeys.SelectedIndexChanged += new System.EventHandler(this.lbAvailableKeys_SelectedIndexChanged);
			// 
			// lbKeysInCollection
			// 
			this.lbKeysInCollection.IntegralHeight = false;
			this.lbKeysInCollection.Location = new System.Drawing.Point(352, 40);
			this.lbKeysInCollection.Name = "lbKeysInCollection";
			this.lbKeysInCollection.SelectionMode = SelectionMode.MultiExtended;
			this.lbKeysInCollection.Size = new System.Drawing.Size(256, 303);
			this.lbKeysInCollection.TabIndex = 2;
			this.lbKeysInCollection.SelectedIndexChanged += new System.EventHandler(this.lbKeysInCollection_SelectedIndexChanged);
			// 
			// btAdd
			// 
			this.btAdd.Enabled = false;
			this.btAdd.Location = new System.Drawing.Point(264, 152);
			this.btAdd.Name = "btAdd";
			this.btAdd.TabIndex = 3;
			this.btAdd.Text = "Add >>";
			this.btAdd.Click += new System.EventHandler(this.btAdd_Click);
			// 
			// btRemove
			// 
			this.btRemove.Enabled = false;
			this.btRemove.Location = new System.Drawing.Point(264, 192);
			this.btRemove.Name = "btRemove";
			this.btRemove.TabIndex = 4;
			this.btRemove.Text = "<< Remove";
			this.btRemove.Click += new System.EventHandler(this.btRemove_Click);
			// 
			// btOK
			// 
			this.btOK.DialogResult = DialogResult.OK;
			this.btOK.Location = new System.Drawing.Point(448, 352);
			this.btOK.Name = "btOK";
			this.btOK.TabIndex = 5;
			this.btOK.Text = "OK";
			// 
			// btCancel
			// 
			this.btCancel.DialogResult = DialogResult.Cancel;
			this.btCancel.Location = new System.Drawing.Point(533, 352);
			this.btCancel.Name = "btCancel";
			this.btCancel.TabIndex = 6;
			this.btCancel.Text = "Cancel";
			// 
			// lbItemsInCollection
			// 
			this.lbItemsInCollection.Location = new System.Drawing.Point(352, 16);
			this.lbItemsInCollection.Name = "lbItemsInCollection";
			this.lbItemsInCollection.Size = new System.Drawing.Size(240, 23);
			this.lbItemsInCollection.TabIndex = 7;
			this.lbItemsInCollection.Text = "Items in the group";
			// 
			// btMoveUp
			// 
			this.btMoveUp.Enabled = false;
			this.btMoveUp.Location = new System.Drawing.Point(320, 40);
			this.btMoveUp.Name = "btMoveUp";
			this.btMoveUp.Size = new System.Drawing.Size(24, 23);
			this.btMoveUp.TabIndex = 8;
			this.btMoveUp.Click += new System.EventHandler(this.btMoveUp_Click);
			// 
			// btMoveDown
			// 
			this.btMoveDown.Enabled = false;
			this.btMoveDown.Location = new System.Drawing.Point(320, 72);
			this.btMoveDown.Name = "btMoveDown";
			this.btMoveDown.Size = new System.Drawing.Size(24, 23);
			this.btMoveDown.TabIndex = 8;
			this.btMoveDown.Click += new System.EventHandler(this.btMoveDown_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(240, 23);
			this.label1.TabIndex = 7;
			this.label1.Text = "Available Items";
			// 
			// GalleryToolItemKeysCollectionEditorForm
			// 
			this.AcceptButton = this.btOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btCancel;
			this.ClientSize = new System.Drawing.Size(618, 382);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
  this.btMoveUp,
  this.lbItemsInCollection,
  this.btCancel,
  this.btOK,
  this.btRemove,
  this.btAdd,
  this.lbKeysInCollection,
  this.lbAvailableKeys,
  this.cbFilterType,
  this.btMoveDown,
  this.label1
											  });
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GalleryToolItemKeysCollectionEditorForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Items Collection Editor";
			this.Load += new System.EventHandler(this.GalleryToolItemKeysCollectionEditorForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if ( disposing && this.components != null )
				this.components.Dispose();

			base.Dispose( disposing );
		}

		#region LocalizeStrings
		private void LocalizeStrings()
		{
			this.label1.Text = SR.GetString("ItemsCollectionEditorDlg_AvailableItems");
			this.lbItemsInCollection.Text = SR.GetString("ItemsCollectionEditorDlg_ItemsInGroup");
			this.btAdd.Text = SR.GetString("GroupsCollectionEditorDlg_Add");
			this.btRemove.Text = SR.GetString("GroupsCollectionEditorDlg_Remove");
			this.btOK.Text = SR.GetString("GroupsCollectionEditorDlg_OK");
			this.btCancel.Text = SR.GetString("GroupsCollectionEditorDlg_Cancel");
		}
		#endregion // LocalizeStrings	
	
		/// <summary>
		/// Removes from items every entry that also appears in groupItems. Stepping i back after a
		/// removal checks the same group entry again, so duplicates are all removed. For example,
		/// items [A,B,A] with group [A] becomes [B,A], then [B], and only then does the loop move
		/// on.
		/// </summary>
		private static void RemoveItemsContainedInGroup( ArrayList items, GalleryToolItemKeysCollection groupItems  )
		{
			for ( int i = 0; i < groupItems.Count; i++ )
			{
				GalleryToolItem item = groupItems[i];
				int idx = items.IndexOf( item );
				if ( idx >= 0 )
				{
					items.RemoveAt( idx );
					i--;
				}
			}
		}

		private void RepopulateAvailableKeys()
		{
			// Get an array of all items.
			//
			ArrayList keys = new ArrayList();

			foreach ( GalleryToolItem item in this.collection.GalleryTool.Items )
				keys.Add( item );

			// A SelectedIndex of -1 (nothing selected) falls through to the "not in this group"
			// branch.
			if ( this.cbFilterType.SelectedIndex == 0 ) // All Items not in any group
			{
				// Remove the items that are in each group.
				//
				foreach ( GalleryToolItemGroup group in this.collection.GalleryTool.GetAllGroups() )
				{
					GalleryToolItemKeysCollection items = group.Items;
					RemoveItemsContainedInGroup( keys, items );
				}
			}
			else // Items not in this group
			{
				GalleryToolItemKeysCollection items = this.collection;
				RemoveItemsContainedInGroup( keys, items );
			}

			// redisplay the items that are left
			this.lbAvailableKeys.BeginUpdate();
			this.lbAvailableKeys.Items.Clear();
			this.lbAvailableKeys.Items.AddRange(keys.ToArray());
			this.lbAvailableKeys.EndUpdate();

			// Clearing the list drops its selection, so Add may need to be disabled.
			this.SetButtonsEnabledState();
		}

		private void RepopulateGroupKeys()
		{
			this.lbKeysInCollection.BeginUpdate();
			this.lbKeysInCollection.Items.Clear();

			foreach ( GalleryToolItem key in this.collection )
				this.lbKeysInCollection.Items.Add( key );

			this.lbKeysInCollection.EndUpdate();

			this.SetButtonsEnabledState();
		}

		private void SetButtonsEnabledState()
		{
			this.btAdd.Enabled = this.lbAvailableKeys.SelectedItems.Count > 0;

			if ( this.lbKeysInCollection.SelectedItems.Count > 0 )
			{
				this.btRemove.Enabled = true;
				// SelectedIndices is in ascending order, so the first entry is the topmost
				// selection. With 5 items and {0,3} selected, Up is disabled and Down is enabled
				// because 3 is not 4.
				this.btMoveUp.Enabled = this.lbKeysInCollection.SelectedIndices[0] != 0;
				this.btMoveDown.Enabled = this.lbKeysInCollection.SelectedIndices[this.lbKeysInCollection.SelectedIndices.Count - 1] != this.lbKeysInCollection.Items.Count - 1;
			}
			else
				this.btRemove.Enabled = this.btMoveDown.Enabled = this.btMoveUp.Enabled = false;
		}

		private void btAdd_Click(object sender, System.EventArgs e)
		{
			foreach ( GalleryToolItem key in this.lbAvailableKeys.SelectedItems )
			{
				// Items are added by key, so the collection resolves each key to its own item.
				this.collection.Add( key.Key );
			}

			// After the repopulate, retain the previously selected index
			// as much as possible.
			//
			int prevSelectedIndex = this.lbAvailableKeys.SelectedIndices[0];

			// Both lists lose their selection here, which is why the index was read first.
			// Math.Min then clamps it. For example, an old index of 7 with 5 items left selects
			// index 4.
			RepopulateAvailableKeys();
			RepopulateGroupKeys();

			if ( this.lbAvailableKeys.Items.Count > 0 )
				this.lbAvailableKeys.SelectedIndex = Math.Min( this.lbAvailableKeys.Items.Count - 1, prevSelectedIndex );

			this.SetButtonsEnabledState();
		}

		private void btMoveDown_Click(object sender, System.EventArgs e)
		{
			// We have to reselect the indexes after the update since since
			// doing a beginupdate will clear the selection in the control.
			//
			int[] indexes = new int[this.lbKeysInCollection.SelectedItems.Count];

			// This loop walks bottom-up so each item moves into space the item below it has
			// already left. With 2 and 3 selected, going top-down would move 2 to 3 and then find
			// the old 3 at 2 and swap it back. Down is only enabled when the last selection is not
			// at the end, so insertIdx + 1 stays in range after the removal.
			for (int i = this.lbKeysInCollection.SelectedItems.Count - 1; i >= 0; i-- )
			{
				GalleryToolItem item = (GalleryToolItem)this.lbKeysInCollection.SelectedItems[i];
				int insertIdx = this.collection.IndexOf( item );

				indexes[i] = insertIdx + 1;
				this.collection.RemoveAt( insertIdx );
				this.collection.Insert( insertIdx + 1, item.Key );
			}

			this.lbKeysInCollection.BeginUpdate();

			this.RepopulateGroupKeys();
			
			// The indexes hold each item's new position, so the same items are reselected after
			// the rebuild clears the selection.
			foreach( int index in indexes )
				this.lbKeysInCollection.SetSelected(index, true);

			this.lbKeysInCollection.EndUpdate();

			this.SetButtonsEnabledState();
		}

		private void btMoveUp_Click(object sender, System.EventArgs e)
		{
			int[] indexes = new int[this.lbKeysInCollection.SelectedItems.Count];

			// This loop walks top-down, the mirror of the move-down loop, for the same reason. Up
			// is only enabled when the first selection is not at 0, so insertIdx - 1 is never
			// negative.
			for (int i = 0; i < this.lbKeysInCollection.SelectedItems.Count; i++ )
			{
				GalleryToolItem item = (GalleryToolItem)this.lbKeysInCollection.SelectedItems[i];
				int insertIdx = this.collection.IndexOf( item );

				indexes[i] = insertIdx - 1;
				this.collection.RemoveAt( insertIdx );
				this.collection.Insert( insertIdx - 1, item.Key );
			}

			this.lbKeysInCollection.BeginUpdate();
			this.RepopulateGroupKeys();

			foreach( int index in indexes )
				this.lbKeysInCollection.SetSelected(index, true);

			this.lbKeysInCollection.EndUpdate();

			this.SetButtonsEnabledState();
		}

		private void btRemove_Click(object sender, System.EventArgs e)
		{
			// We have to loop through all items/indexes since they are
			// no longer contiguous since we allow multiple selection in the list.
			//
			foreach ( GalleryToolItem key in this.lbKeysInCollection.SelectedItems )
				this.collection.Remove( key.Key );

			// after the repopulate, retain the previously selected index
			// as much as possible
			int prevSelectedIndex = this.lbKeysInCollection.SelectedIndices[0];

			// Removed items may now pass the filter, so the available list is rebuilt as well as
			// the collection list.
			this.RepopulateAvailableKeys();
			this.RepopulateGroupKeys();

			if ( this.lbKeysInCollection.Items.Count > 0 )
				this.lbKeysInCollection.SelectedIndex = Math.Min( this.lbKeysInCollection.Items.Count - 1, prevSelectedIndex );

			this.SetButtonsEnabledState();
		}

		private void cbFilterType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.RepopulateAvailableKeys();
			this.SetButtonsEnabledState();
		}

		private void GalleryToolItemKeysCollectionEditorForm_Load(object sender, System.EventArgs e)
		{
			// Setting the index fires cbFilterType_SelectedIndexChanged, which fills the available
			// list. That is why only the collection list is filled here.
			this.cbFilterType.SelectedIndex = 0;

			// repopulate the group items list
			this.RepopulateGroupKeys();

			// select the first item
			if ( this.lbAvailableKeys.Items.Count > 0 )
				this.lbAvailableKeys.SelectedIndex = 0;
		}

		private void lbAvailableKeys_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.SetButtonsEnabledState();
		}

		/// <summary>
		/// Both list handlers share one routine, since Add depends on the left list and Remove and
		/// the move buttons depend on the right list.
		/// </summary>
		private void lbKeysInCollection_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.SetButtonsEnabledState();
		}


	}
}
