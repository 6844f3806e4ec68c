#region Using directives

using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;
using System;
using System.Drawing;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using System.Collections.Generic;

#endregion // Using directives

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Dialog used to create a new toolbar.
	/// </summary>
	public class CustomizeDialogNewToolbar : Form, Infragistics.Win.IOwnedForm
	{
		#region Constants

			private const int ToolbarTypeStandard	= 0;
			private const int ToolbarTypeTaskPane	= 1;
			private const int ToolbarTypeMenuBar	= 2;

		#endregion // Constants

        #region Private Variables

        	private Infragistics.Win.Misc.UltraLabel label1;
			private System.Windows.Forms.TextBox txtToolbarName;
			private Infragistics.Win.Misc.UltraLabel label2;
			private Infragistics.Win.UltraWinEditors.UltraComboEditor coLocation;
			/// <summary>
			///  Required designer variable.
			/// </summary>
			private System.ComponentModel.IContainer components;
        	private Infragistics.Win.Misc.UltraButton cmdOK;
        	private Infragistics.Win.Misc.UltraButton cmdCancel;
			private UltraToolbarsManager toolbarsManager;
			private System.Windows.Forms.Panel pnlToolbarType;
			private System.Windows.Forms.Panel pnlName;
			private System.Windows.Forms.Panel pnlLocation;
			private System.Windows.Forms.Panel pnlButtons;
			private UltraComboEditor coToolbarType;
			private Infragistics.Win.Misc.UltraLabel lblToolbarType;
			private Infragistics.Win.AppStyling.Runtime.InboxControlStyler inboxControlStyler1;
			private UltraToolbar newToolbar = null;

			private String styleLibraryName = string.Empty;
			private String styleSetName = string.Empty;
			private bool useAppStyling = false;

		#endregion // Private Variables

        #region Overloaded Constructor

        internal CustomizeDialogNewToolbar( UltraToolbarsManager toolbarsManager )
		{
			components = null;
			this.toolbarsManager = null; 

			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// Initialize user strings first
			this.InitializeDialogStrings();

			this.toolbarsManager = toolbarsManager;
			this.MaximizeBox = true;
			this.MinimizeBox = true;

			this.ControlBox = true;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;

			// These override the true values set just above, so the final state has no maximize or
			// minimize box.
			this.MaximizeBox = false;
			this.MinimizeBox = false;

			// Make the Toolbar type section visible only during design time
			//
			this.pnlToolbarType.Visible = toolbarsManager.IsDesignMode;
			// Layout has to be performed first so that pnlButtons.Bottom reflects the panels
			// stacked above it once the type panel may be hidden.
			this.PerformLayout();

			// Size the dialog so that it doesnt displat the near empty situation
			// by deducting the Toolbar area
			//
			this.ClientSize = new System.Drawing.Size( ClientSize.Width, this.pnlButtons.Bottom);
		}

		#endregion // Overloaded Constructor

		/// <summary>
		/// Initialize the user interface strings
		/// </summary>
		private void  InitializeDialogStrings( )
		{
			this.label1.Text					= SR.GetString( "CustomDlgNewToolBarTBName" );
			this.cmdOK.Text						= SR.GetString( "CustomDlgNewToolBarTBOK" );
			this.cmdCancel.Text					= SR.GetString( "CustomDlgNewToolBarCancel" );
			this.label2.Text					= SR.GetString( "CustomDlgNewToolBarLocation" );
			this.Text							= SR.GetString( "CustomizeNewToolbarTitle" );
			this.txtToolbarName.Text			= SR.GetString( "CustomDlgNewToolBarUTB" );
			this.lblToolbarType.Text			= SR.GetString( "CustomDlgNewToolBarTBType" );
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region OnLoad Override

		protected override void OnLoad(EventArgs e)
		{
			// Update the control styler with the correct information before applying styling.
			// This needs to at least be done right before style synching rather than somewhere
			// earlier like the constructor to work around the order in which our owning control
			// may be setting information on us and reading information from us.
			//
			this.inboxControlStyler1.ApplyAppStyling =
                this.useAppStyling ? ApplyAppStyling.ControlLevel :
                ApplyAppStyling.ControlIsNotStyled;
			this.inboxControlStyler1.DefaultStyleSetName = this.StyleSetName;
			this.inboxControlStyler1.DefaultStyleLibraryName = this.styleLibraryName;
			
			base.OnLoad(e);
			// Runs after base.OnLoad so the child controls, including the combo items added in the
			// Load handler, exist before their role settings are synchronized.
			Infragistics.Win.AppStyling.StyleUtilities.SynchronizeComponentRoleSettingsOnChildren(this, this.useAppStyling,
				this.StyleSetName, true, this.styleLibraryName);
		}

		#endregion //OnLoad Override

		#region InitializeComponent

		private void InitializeComponent()
		{
			//NOTE:  The following procedure is required by the Windows Form Designer
			//It can be modified using the Windows Form Designer
			//do not modify the using the code editor.
			this.components = new System.ComponentModel.Container();
			this.label1 = new Infragistics.Win.Misc.UltraLabel();
			this.txtToolbarName = new System.Windows.Forms.TextBox();
			this.cmdOK = new Infragistics.Win.Misc.UltraButton();
			this.cmdCancel = new Infragistics.Win.Misc.UltraButton();
			this.label2 = new Infragistics.Win.Misc.UltraLabel();
			this.coLocation = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.pnlToolbarType = new System.Windows.Forms.Panel();
			this.coToolbarType = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.lblToolbarType = new Infragistics.Win.Misc.UltraLabel();
			this.pnlName = new System.Windows.Forms.Panel();
			this.pnlLocation = new System.Windows.Forms.Panel();
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.inboxControlStyler1 = new Infragistics.Win.AppStyling.Runtime.InboxControlStyler(this.components);
			((System.ComponentModel.ISupportInitialize)(this.coLocation)).BeginInit();
			this.pnlToolbarType.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.coToolbarType)).BeginInit();
			this.pnlName.SuspendLayout();
			this.pnlLocation.SuspendLayout();
			this.pnlButtons.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.inboxControlStyler1)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.BackColorInternal = System.Drawing.Color.Empty;
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(160, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "&Toolbar name:";
			// 
			// txtToolbarName
			// 
			this.txtToolbarName.Location = new System.Drawing.Point(8, 28);
			this.txtToolbarName.Name = "txtToolbarName";
			this.txtToolbarName.Size = new System.Drawing.Size(256, 21);
			this.txtToolbarName.TabIndex = 1;
			this.txtToolbarName.Text = "";
			this.txtToolbarName.TextChanged += new System.EventHandler(this.txtToolbarName_TextChanged);
			// 
			// cmdOK
			// 
			this.cmdOK.BackColorInternal = System.Drawing.Color.Empty;
			this.cmdOK.Enabled = false;
			this.cmdOK.Location = new System.Drawing.Point(112, 8);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(72, 24);
			this.cmdOK.TabIndex = 0;
			this.cmdOK.Text = "OK";
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.BackColorInternal = System.Drawing.Color.Empty;
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(192, 8);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(72, 24);
			this.cmdCancel.TabIndex = 1;
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// 
			// label2
			// 
			this.label2.BackColorInternal = System.Drawing.Color.Empty;
			this.label2.Location = new System.Drawing.Point(8, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 16);
			this.label2.TabIndex = 0;
			this.label2.Text = "Location:";
			// 
			// coLocation
			// 
			this.coLocation.AlwaysInEditMode = true;
			this.coLocation.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.coLocation.Location = new System.Drawing.Point(8, 24);
			this.coLocation.Name = "coLocation";
			this.coLocation.Size = new System.Drawing.Size(256, 22);
			this.coLocation.TabIndex = 1;
			// 
			// pnlToolbarType
			// 
			this.pnlToolbarType.Controls.AddRange(new System.Windows.Forms.Control[] {
																						 this.coToolbarType,
																						 this.lblToolbarType});
			this.pnlToolbarType.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlToolbarType.Location = new System.Drawing.Point(0, 52);
			this.pnlToolbarType.Name = "pnlToolbarType";
			this.pnlToolbarType.Size = new System.Drawing.Size(272, 48);
			this.pnlToolbarType.TabIndex = 1;
			// 
			// coToolbarType
			// 
			this.coToolbarType.AlwaysInEditMode = true;
			this.coToolbarType.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.coToolbarType.Location = new System.Drawing.Point(8, 24);
			this.coToolbarType.Name = "coToolbarType";
			this.coToolbarType.Size = new System.Drawing.Size(256, 22);
			this.coToolbarType.TabIndex = 1;
			// 
			// lblToolbarType
			// 
			this.lblToolbarType.BackColorInternal = System.Drawing.Color.Empty;
			this.lblToolbarType.Location = new System.Drawing.Point(8, 8);
			this.lblToolbarType.Name = "lblToolbarType";
			this.lblToolbarType.Size = new System.Drawing.Size(144, 16);
			this.lblToolbarType.TabIndex = 0;
			this.lblToolbarType.Text = "Toolbar Type:";
			// 
			// pnlName
			// 
			this.pnlName.Controls.AddRange(new System.Windows.Forms.Control[] {
																				  this.label1,
																				  this.txtToolbarName});
			this.pnlName.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlName.Name = "pnlName";
			this.pnlName.Size = new System.Drawing.Size(272, 52);
			this.pnlName.TabIndex = 0;
			// 
			// pnlLocation
			// 
			this.pnlLocation.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this.coLocation,
																					  this.label2});
			this.pnlLocation.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlLocation.Location = new System.Drawing.Point(0, 100);
			this.pnlLocation.Name = "pnlLocation";
			this.pnlLocation.Size = new System.Drawing.Size(272, 48);
			this.pnlLocation.TabIndex = 2;
			// 
			// pnlButtons
			// 
			this.pnlButtons.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.cmdCancel,
																					 this.cmdOK});
			this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlButtons.Location = new System.Drawing.Point(0, 148);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(272, 40);
			this.pnlButtons.TabIndex = 3;
			// 
			// inboxControlStyler1
			// 
			this.inboxControlStyler1.ApplyAppStyling = Infragistics.Win.AppStyling.Runtime.ApplyAppStyling.ControlIsNotStyled;
			// 
			// CustomizeDialogNewToolbar
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(272, 192);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.pnlButtons,
																		  this.pnlLocation,
																		  this.pnlToolbarType,
																		  this.pnlName});
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CustomizeDialogNewToolbar";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "New Toolbar";
			this.Load += new System.EventHandler(this.CustomizeDialogNewToolbar_Load);
			((System.ComponentModel.ISupportInitialize)(this.coLocation)).EndInit();
			this.pnlToolbarType.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.coToolbarType)).EndInit();
			this.pnlName.ResumeLayout(false);
			this.pnlLocation.ResumeLayout(false);
			this.pnlButtons.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.inboxControlStyler1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion //InitializeComponent

		#region CustomizeDialogNewToolbar_Load

		private void CustomizeDialogNewToolbar_Load(object sender, System.EventArgs e)
		{
			this.Text = SR.GetString("CustomizeNewToolbarTitle");
			// The text was already filled from the localized strings in the constructor; this is
			// the fallback when that string is empty.
			if( this.txtToolbarName.Text == null ||
				this.txtToolbarName.Text.Trim().Length == 0 )
				this.txtToolbarName.Text = "UltraToolbar";

			for( int i = 1; i < 1000; i++)
			{
				// Appends the first suffix from 1 to 999 that gives an unused name, e.g.
				// "UltraToolbar" becomes "UltraToolbar3" when 1 and 2 are taken. If all 999 are
				// taken the text is left without a suffix and the duplicate check on OK catches
				// it.
				if( !this.toolbarsManager.Toolbars.Exists( this.txtToolbarName.Text + i.ToString()))
				{
					this.txtToolbarName.Text += i.ToString();
					break;
				}

			}

			coLocation.Items.Add( SR.GetString( "CustomizeLocationDockedTop"));
			coLocation.Items.Add( SR.GetString( "CustomizeLocationDockedBottom"));
			coLocation.Items.Add( SR.GetString( "CustomizeLocationDockedLeft"));
			coLocation.Items.Add( SR.GetString( "CustomizeLocationDockedRight"));
			coLocation.Items.Add( SR.GetString( "CustomizeLocationFloating") );
			coLocation.SelectedIndex = 0;

			// Also populate the Toolbar Type Combo
			coToolbarType.Items.Add( SR.GetString( "CustomizeToolbarTypeStandard"));
			coToolbarType.Items.Add( SR.GetString( "CustomizeToolbarTypeTaskPane"));

			// Only show the MenuBar type if a Main Menubar doesnt already exist
			//
			if ( !CustomizeDialogNewToolbar.ContainsMainMenuBar( this.toolbarsManager ) )
				coToolbarType.Items.Add( SR.GetString("CustomizeToolbarTypeMenuBar"));
			
			// Pre-select the task pane type since standard toolbars cant be created
			// when Office 2007 resolution is enforced
			//
			if ( !this.toolbarsManager.EnforceOffice2007Resolution )
				coToolbarType.SelectedIndex = 0;
			else
				coToolbarType.SelectedIndex = 1;
		}		
		#endregion //CustomizeDialogNewToolbar_Load

		#region ContainsMainMenuBar
		/// <summary>
		/// Returns true when any toolbar in the manager is flagged as the main menu bar.
		/// </summary>
		private static bool ContainsMainMenuBar(UltraToolbarsManager manager)
		{
			foreach ( UltraToolbar tb in manager.Toolbars )
				if ( tb.IsMainMenuBar )
				return true;

			return false;
		}
		#endregion // ContainsMainMenuBar

		#region CancelButtonClicked
		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		#endregion //CancelButtonClicked
		
		#region NewButtonClicked
		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			string msg;

			// This check is needed even though load picks an unused name, because the user can
			// edit the name before pressing OK.
			if( this.toolbarsManager.Toolbars.Exists(this.txtToolbarName.Text))
			{
				msg = SR.GetString("CustomizeDuplicateToolbarMessage", this.txtToolbarName.Text);
				System.Windows.Forms.MessageBox.Show(this,msg, SR.GetString("CustomizeDuplicateToolbarTitle"),MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}

			// Prevent creation of standard toolbars when Office 2007 resolution is enforced.
			//
			if ( this.toolbarsManager.EnforceOffice2007Resolution && this.coToolbarType.SelectedIndex != CustomizeDialogNewToolbar.ToolbarTypeTaskPane )
			{
				msg = SR.GetString("CustomizeStandardToolbarNotAllowedMessage");
				System.Windows.Forms.MessageBox.Show(this,msg, SR.GetString("ErrorMessageCaption"),MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}

			// Depending on the type of Toolbar requsted, instantiate a standard toolbar
			// or a taskpane one.
			//
			UltraToolbar toolbar = null;

			// The indices 0, 1 and 2 match the order the type items are added on load. The menu
			// bar item is only present when no main menu bar exists yet, so index 2 is never
			// selectable once one does.
			if ( this.coToolbarType.SelectedIndex == CustomizeDialogNewToolbar.ToolbarTypeStandard )
				toolbar = new UltraToolbar(this.txtToolbarName.Text, this.toolbarsManager.IsDesignMode);
			else if ( this.coToolbarType.SelectedIndex == CustomizeDialogNewToolbar.ToolbarTypeTaskPane )
				toolbar = new UltraTaskPaneToolbar(this.txtToolbarName.Text);
			else if ( this.coToolbarType.SelectedIndex == CustomizeDialogNewToolbar.ToolbarTypeMenuBar )
			{
				toolbar = new UltraToolbar(this.txtToolbarName.Text, this.toolbarsManager.IsDesignMode);
				toolbar.IsMainMenuBar = true;
			}

			// SelectedIndex maps straight onto DockedPosition, so the order of the five location
			// items added on load must match that enum's order. Reordering the items silently
			// docks new toolbars in the wrong place.
			toolbar.DockedPosition = (DockedPosition) this.coLocation.SelectedIndex;
			toolbar.Text = this.txtToolbarName.Text;
				
			// The toolbar is stored and the dialog closed only after Add succeeds, so after a
			// failure NewToolbar stays null and the dialog stays open for another attempt.
			try
			{
				toolbarsManager.Toolbars.Add( toolbar );

				// Set the newToolbar member so the caller can retrieve it later
				this.newToolbar = toolbar;

				// OK has no DialogResult of its own, unlike Cancel, so the result is set here only
				// on success.
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
			catch
			{
				msg = SR.GetString("CustomizeAddToolbarError", this.txtToolbarName.Text);
				System.Windows.Forms.MessageBox.Show(this, msg, SR.GetString("CustomizeAddToolbarErrorTitle"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		#endregion //NewButtonClicked

		#region txtToolbarName_TextChanged

		private void txtToolbarName_TextChanged(object sender, System.EventArgs e)
		{
			// OK is disabled at design time and is enabled only while the name is non-empty;
			// whitespace-only names still enable it.
			this.cmdOK.Enabled = this.txtToolbarName.Text.Length > 0;
		}

		#endregion // txtToolbarName_TextChanged

		#region NewToolbar

		internal UltraToolbar NewToolbar
		{
            get
            {
                return this.newToolbar;
            }
		}

		#endregion // NewToolbar

		#region Properties

		/// <summary>
		/// Returns\Sets the name of the default style library for the control by finding the style library with the supplied name.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
        [DefaultValue("")]
        [LocalizedDescription("LD_P_StyleLibraryName")]
		public String StyleLibraryName
        {
            get
            {
                return this.styleLibraryName;
            }

			set
            {
                // Guard against someone setting it to null because this
                // should never be null.
                // 
                if (value == null)
                    value = string.Empty;

                // Null is stored as an empty string, so the getter never returns null. The
                // StyleSetName setter has no such guard.
                if (value != this.styleLibraryName)
                {
                    this.styleLibraryName = value;
                }
            }
        }

		/// <summary>
		/// Returns\Sets the default style set that will be used to look up style information when an element\role 
		/// has its StyleSetName proeprty set to an empty string. 
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_P_StyleSetName")]
        [DefaultValue("")]
		public String StyleSetName
        {
            get
            {
                return this.styleSetName;
            }

			set
            {
                this.styleSetName = value;
            }
        }

		/// <summary>
		/// If True, the control's elements and roles will use the currently active AppStyling
		/// information to style themselves. The ApplyThemes method on the AppStyling.ThemeManager
		/// class takes precedence over this property -- if it is called, it will force all controls,
		/// regardless of the value of this property, to use the appropriate information for Theming
		/// and ignore the values of this property.
		/// </summary>
		[LocalizedDescription("LD_P_UseAppStyling")]
        [DefaultValue(true)]
        [LocalizedCategory("LC_Appearance")]
		public bool UseAppStyling
        {
            get
            {
                return this.useAppStyling;
            }

			set
            {
                this.useAppStyling = value;
            }
        }

		#endregion
		
		#region IOwnedForm Members

		/// <summary>
		/// Returns the owning control or null
		/// </summary>
		Control IOwnedForm.Owner
		{
			get
			{
				// Uses the first dock area as the owner; returns null when there is no manager or
				// it has no dock areas.
				if ( this.toolbarsManager == null || this.toolbarsManager.GetDockAreas().Length < 1 )
					return null;
					
				return this.toolbarsManager.GetDockAreas()[0];
			}
		}

		#endregion // IOwnedForm Members
	}
}
