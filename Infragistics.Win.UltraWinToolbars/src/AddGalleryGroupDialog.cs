/*
 * A modal dialog that asks which items should go into a new gallery group. Each radio button
 * carries its AddGroupOption value in its Tag, and one shared CheckedChanged handler copies the
 * checked button's value into the option field, which Option then exposes. The OK button closes
 * the dialog with DialogResult.OK, and localized captions replace the designer's default text.
 */
namespace Infragistics.Win.UltraWinToolbars
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	using Infragistics.Shared;

	/// <summary>
	/// Summary description for AddGalleryGroupDialog.
	/// </summary>
	internal class AddGalleryGroupDialog : System.Windows.Forms.Form
	{
		#region Member Variables

		/// <summary>
		/// This starts as AllUnassignedItems to match rbAllUnassignedItems, which the designer code
		/// pre-checks, so Option is correct even if the user never changes the selection.
		/// </summary>
		private AddGalleryGroupDialog.AddGroupOption option = AddGalleryGroupDialog.AddGroupOption.AllUnassignedItems;

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.RadioButton rbAllUnassignedItems;
        private System.Windows.Forms.RadioButton rbAllItems;
        private System.Windows.Forms.RadioButton rbNoItems;
        private System.Windows.Forms.Label label2;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion // Member Variables

		#region Constructor

		public AddGalleryGroupDialog( )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// This must run after InitializeComponent, because that is where the labels and radio
			// buttons are created; the resource strings then overwrite the designer's text.
			this.LocalizeStrings();

			// We have to store the value of the enum for each of the radio buttons
			// into the Tag property of the radio buttons so when we get to a click event,
			// we can determine what radio button was checked.
			//
			this.rbAllItems.Tag			 = AddGalleryGroupDialog.AddGroupOption.AllItems;
			this.rbAllUnassignedItems.Tag= AddGalleryGroupDialog.AddGroupOption.AllUnassignedItems;
			this.rbNoItems.Tag			 = AddGalleryGroupDialog.AddGroupOption.NoItems;
		}
		#endregion //Constructor

		#region LocalizeStrings
		/// <summary>
		/// Only captions are replaced here; the window title and the OK button keep their designer
		/// text.
		/// </summary>
		private void LocalizeStrings( )
		{
			this.label1.Text			= SR.GetString("AddGroupDlg_SelectItemsCaption");
			this.rbAllUnassignedItems.Text	= SR.GetString("AddGroupDlg_AllUnassignedItems");
			this.rbAllItems.Text		= SR.GetString("AddGroupDlg_AllItems");
			this.rbNoItems.Text			= SR.GetString("AddGroupDlg_NoItems");
			this.label2.Text			= SR.GetString("AddGroupDlg_Note");
		}
		#endregion //LocalizeStrings

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
		#endregion // Dispose

		#region Windows Form Designer generated code

		#region InitializeComponent

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.rbAllUnassignedItems = new System.Windows.Forms.RadioButton();
			this.rbAllItems = new System.Windows.Forms.RadioButton();
			this.rbNoItems = new System.Windows.Forms.RadioButton();
			this.btOK = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(432, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Please select which items you would like to add to the new group:";
			// 
			// rbAllUnassignedItems
			// 
			this.rbAllUnassignedItems.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.rbAllUnassignedItems.Checked = true;
			this.rbAllUnassignedItems.Location = new System.Drawing.Point(32, 40);
			this.rbAllUnassignedItems.Name = "rbAllUnassignedItems";
			this.rbAllUnassignedItems.Size = new System.Drawing.Size(408, 24);
			this.rbAllUnassignedItems.TabIndex = 0;
			this.rbAllUnassignedItems.TabStop = true;
			this.rbAllUnassignedItems.Text = "All items which do not yet belong to a group";
			this.rbAllUnassignedItems.CheckedChanged += new System.EventHandler(this.Option_CheckedChanged);
			// 
			// rbAllItems
			// 
			this.rbAllItems.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.rbAllItems.Location = new System.Drawing.Point(32, 64);
			this.rbAllItems.Name = "rbAllItems";
			this.rbAllItems.Size = new System.Drawing.Size(408, 24);
			this.rbAllItems.TabIndex = 0;
			this.rbAllItems.Text = "All items";
			this.rbAllItems.CheckedChanged += new System.EventHandler(this.Option_CheckedChanged);
			// 
			// rbNoItems
			// 
			this.rbNoItems.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.rbNoItems.Location = new System.Drawing.Point(32, 88);
			this.rbNoItems.Name = "rbNoItems";
			this.rbNoItems.Size = new System.Drawing.Size(408, 24);
			this.rbNoItems.TabIndex = 0;
			this.rbNoItems.Text = "No items";
			this.rbNoItems.CheckedChanged += new System.EventHandler(this.Option_CheckedChanged);
			// 
			// btOK
			// 
			this.btOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btOK.Location = new System.Drawing.Point(368, 176);
			this.btOK.Name = "btOK";
			this.btOK.TabIndex = 1;
			this.btOK.Text = "OK";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 128);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(432, 40);
			this.label2.TabIndex = 2;
			this.label2.Text = "Note: You can edit the items in the new group later by opening the collection edi" +
				"tor for the Items collection on the group.";
			// 
			// AddGalleryGroupDialog
			// 
			this.AcceptButton = this.btOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(450, 208);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.label2,
																		  this.btOK,
																		  this.label1,
																		  this.rbAllUnassignedItems,
																		  this.rbAllItems,
																		  this.rbNoItems});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddGalleryGroupDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add Group";
			this.ResumeLayout(false);

		}
		#endregion //InitializeComponent

		#endregion // Windows Form Designer generated code

		#region Option

		/// <summary>
		/// Returns the value from the Tag of the radio button checked most recently, or
		/// AllUnassignedItems if no CheckedChanged has changed it.
		/// </summary>
		public AddGroupOption Option
		{
			get { return this.option; }
		}
		#endregion //Option

		#region Event Handlers

		#region Option radio buttons's CheckedChanged

		/// <summary>
		/// CheckedChanged fires for the button being unchecked as well as the one being checked.
		/// For example, moving from "All unassigned" to "No items" raises it for
		/// rbAllUnassignedItems with Checked false, which is ignored, and for rbNoItems with
		/// Checked true, so option becomes NoItems.
		/// </summary>
		private void Option_CheckedChanged( object sender, EventArgs e )
		{
			RadioButton rb = sender as RadioButton;
			if ( null != rb && rb.Checked )
				this.option = (AddGalleryGroupDialog.AddGroupOption)rb.Tag;
		}
		#endregion // Option radio buttons's CheckedChanged

		#endregion // Event Handlers

		#region AddGroupOption enum

		/// <summary>
		/// The Tag values set in the constructor are cast back to this type, so every radio
		/// button's Tag must hold a member of this enum.
		/// </summary>
		public enum AddGroupOption
		{
			AllUnassignedItems,	// add all items that do not belong to a group
			AllItems,			// add all items
			NoItems				// add new group without any items
		}
		#endregion //AddGroupOption enum
	}
}
