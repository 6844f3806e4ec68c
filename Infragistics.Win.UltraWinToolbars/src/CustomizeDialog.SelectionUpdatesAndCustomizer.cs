using System;
using System.Drawing;
using System.Runtime.Serialization.Formatters.Soap;
using System.Windows.Forms;
using System.Security;
using System.Security.Permissions;
using System.ComponentModel;
using Infragistics.Win;
using System.Text;
using Infragistics.Win.UltraWinToolbars.Design;
using Infragistics.Shared;
using Microsoft.Win32;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinStatusBar;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Dialog window used for customizing toolbars and commands.
	/// </summary>
	public partial class CustomizeDialog : System.Windows.Forms.Form, Infragistics.Win.IOwnedForm
	{
		#region Events

		/// <summary>
		/// ToolContextMenu delegate.
		/// </summary>
		public event EventHandler OnToolContextMenuClosed
		{
			add
			{
				this.ab += value;
			}
			remove
			{
				this.ab -= value;
			}
		}

		/// <summary>
		/// ToolContextMenu delegate.
		/// </summary>
		public event EventHandler OnToolContextMenuClicked
		{
			add
			{
				this.ac += value;
			}
			remove
			{
				this.ac -= value;
			}
		}

		#endregion //Events

		#region Properties

		/// <summary>
		/// Returns the handler that listens to property changes of the selected tool.
		/// </summary>
		protected Infragistics.Shared.SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				// The handler is created once and reused, so subscribing in OnToolSelected and
				// unsubscribing in OnToolDeselected use the same delegate.
				if ( null == this.subObjectPropChangeHandler )
					this.subObjectPropChangeHandler = new Infragistics.Shared.SubObjectPropChangeEventHandler( this.OnSubObjectPropChanged );

				return this.subObjectPropChangeHandler;
			}
		}

		/// <summary>
		/// Indicates whether the dialog runs with full trust.
		/// </summary>
		protected virtual bool IsFullTrust
		{
			get
			{
				return false;
			}
		}

		#endregion //Properties

		#region Methods

		#region Overrides

		private void OnToolContextMenuCloseup( object sender, ToolDropdownEventArgs e )
		{
			// Only context menus of tools owned by the manager reset the buttons; that matches the
			// case in which OnToolContextMenuDropDown cleared them.
			if ( e.Tool.OwnerIsToolbarsManager )
			{
				// This puts back the Enter and Escape handling that was removed when the context
				// menu dropped down.
				this.AcceptButton = this.cmdClose;
				this.CancelButton = this.cmdClose;

				// If the popup menu designer was open when we processed a tool context menu click,
				// that means we added/removed a tool from a popup menu in the CustomizeDialog so
				// relist the popup menu editor lists.
				//
				if ( null != this.popupMenuDesigner 
					&& null != this.tabMain.SelectedTab 
					&& "PopupMenuDesigner" == this.tabMain.SelectedTab.Key )
					this.popupMenuDesigner.RefreshLists( );
			}

			// The closed notification is raised for every context menu closeup, whatever owns the
			// tool.
			if ( null != this.ab )
				this.ab( this, EventArgs.Empty );
		}

		#endregion //Overrides

		#region Miscellaneous

		private void OnToolDeselected()
		{
			if ( null != this.pgTools.SelectedObject )
			{
				((ToolBase)this.pgTools.SelectedObject).SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.pgTools.SelectedObject = null;
				this.pgUniqueToolProps.SelectedObject = null;
			}

			this.lblSelectedToolType.Text = SR.GetString( "CustomizeDlgSelectedToolTypeLiteral", SR.GetString( "CustomizeDlgSelectedToolTypeLiteralNone" ) );
			this.tabProps.Enabled = false;
		}

		private void OnToolListResized( object sender, EventArgs e )
		{
			((Control)sender).Refresh( );
		}

		/// <summary>
		/// Updates tool properties section with the properties of the currently selected tool.
		/// </summary>
		private void OnToolSelected()
		{
			// SuspendLayout is paired with the ResumeLayout in the finally block, so layout
			// resumes even when loading a tool's values throws partway through.
			try
			{
				this.tabProps.SuspendLayout( );

				// This unhooks the previous tool's SubObjectPropChanged handler before the new
				// tool is hooked below, so one tool never keeps a stale subscription. It also
				// leaves the properties tab disabled, which is the final state when no tool is
				// selected.
				this.OnToolDeselected();

				// The scroll position is captured before the label, grid and AutoScrollMinSize
				// change, and restored further down, so switching tools keeps the panel where the
				// user had scrolled it.
				Point origAutoScrollPos = this.pnlBasicProps.AutoScrollPosition;


				// Load data
				if ( null != this.SelectedTool )
				{
					this.tabProps.Enabled = true;
					this.pgTools.Enabled = true;
					this.pgUniqueToolProps.Enabled = true;

					// Listen to the prop change notifications so we can update the tools grid.
					//
					this.SelectedTool.SubObjectPropChanged += this.SubObjectPropChangeHandler;

					this.pgTools.SelectedObject = this.SelectedTool;

					this.txtCaption.Text = this.SelectedTool.SharedProps.Caption;
					this.txtKey.Text = this.SelectedTool.Key;
					this.chEnabled.Checked = this.SelectedTool.SharedProps.Enabled;
					this.chVisible.Checked = this.SelectedTool.SharedProps.Visible;

					this.lblSelectedToolType.Text = SR.GetString( "CustomizeDlgSelectedToolTypeLiteral"
						, this.SelectedTool.GetType( ).Name );

					// category
					//
					coCategory.Items.Clear();
					DesignerUtilities.LoadCategoriesIntoControl( this.toolbarsManager, coCategory, true, false );

					int selectedIndex = -1;
					// A null or empty resolved category maps to the Unassigned Commands entry. Any
					// other value is looked up as a user-defined category.
					if ( null == this.SelectedTool.CategoryResolved || 0 == this.SelectedTool.CategoryResolved.Length )
					{
						selectedIndex = DesignerUtilities.FindCategoryInListControl( CategoryType.UnassignedCommands, 
							string.Empty, this.coCategory );

						// The flag is true only while this assignment runs, so loading the combo's
						// selection can be told apart from a change the user makes.
						this.ignoreCategoryComboIndexChanged = true;
						this.coCategory.SelectedIndex = selectedIndex;
						this.ignoreCategoryComboIndexChanged = false;
					}
					else
					{
						selectedIndex = DesignerUtilities.FindCategoryInListControl( CategoryType.UserDefined, 
							this.SelectedTool.CategoryResolved, this.coCategory );

						this.ignoreCategoryComboIndexChanged = true;
						this.coCategory.SelectedIndex = selectedIndex;
						this.ignoreCategoryComboIndexChanged = false;
					}
					
					// shortcut
					//
					this.SelectEntryInShortcutsList(this.SelectedTool.SharedProps.Shortcut);

					//images
					//
					this.imageSelectionControl1.Initialize(this.toolbarsManager, this.toolbarsManager.ImageListSmall, true, 
						this.SelectedTool.SharedProps.AppearancesSmall.Appearance.Image);
					this.imageSelectionControl2.Initialize(this.toolbarsManager, this.toolbarsManager.ImageListLarge, false,
						this.SelectedTool.SharedProps.AppearancesLarge.Appearance.Image);

					// Load unique tool props.
					//
					if ( this.SelectedToolHasUniqueProps )
					{
						// Create a surrogate and set it as the selected object on the unique properties grid.
						//
						CustomizeToolSurrogate surrogate = new CustomizeToolSurrogate( this.SelectedTool );
						this.pgUniqueToolProps.SelectedObject = surrogate;

						this.lblUniqueToolProps.Text = SR.GetString( "CustomizeToolPropertiesLiteral" );

						this.lblUniqueToolProps.Visible = true;
						this.pgUniqueToolProps.Visible = true;

						// This reserves 160 pixels below the label for the unique-properties grid.
						// For example, a label bottom of 300 needs a minimum scroll height of 460.
						// The minimum only ever grows here; it is never reduced when a tool
						// without unique properties is selected.
						if ( this.pnlBasicProps.AutoScrollMinSize.Height < this.lblUniqueToolProps.Bottom + 160 )
						{
							this.pnlBasicProps.AutoScrollMinSize = 
								new Size( this.pnlBasicProps.AutoScrollMinSize.Width,  this.lblUniqueToolProps.Bottom + 160 );
						}
					}
					else // hide the grid and label
					{						
						this.lblUniqueToolProps.Visible = false;
						this.pgUniqueToolProps.Visible = false;
					}
						
					if ( this.pnlBasicProps.AutoScrollPosition.X != origAutoScrollPos.X 
						|| this.pnlBasicProps.AutoScrollPosition.Y != origAutoScrollPos.Y )
					{
						this.pnlBasicProps.AutoScrollPosition = new Point( origAutoScrollPos.X, origAutoScrollPos.Y );
					}

					// if the selected tool is inherited, then disable the basic props panel and
					// also don't give the user any way of editing the tool props.
					//
					if ( this.SelectedTool.InheritedResolved )
					{
						this.pnlBasicPropsInner.Enabled = false;
						this.lblInheritedToolWarning.Visible = true;
					}
					else
					{
						this.pnlBasicPropsInner.Enabled = true;
						this.lblInheritedToolWarning.Visible = false;

						// The unique-properties grid is refreshed only for tools that can be
						// edited. Inherited tools keep the inner panel disabled and show the
						// warning label instead.
						this.pgUniqueToolProps.Refresh( );
					}
				}
			}
			finally
			{
				this.tabProps.ResumeLayout( );
			}
		}

		/// <summary>
		/// Hides the currently visible panel of images and makes the other visible.
		/// </summary>
		void ProcessImageSizeChange( )
		{
			if ( this.opSmallImages.Checked )
			{
				this.pnlSmallImages.Visible = true;
				this.pnlLargeImages.Visible = false;
			}
			else
			{
				this.pnlSmallImages.Visible = false;
				this.pnlLargeImages.Visible = true;
			}
		}

		private void ReinitializeDialog()
		{
			// Styles not listed here leave the spinner's display style as it was.
			switch (this.toolbarsManager.StyleResolved)
			{
				case ToolbarStyle.Office2000:
					this.spinFloatingToolbarFadeDelay.DisplayStyle = Win.EmbeddableElementDisplayStyle.Standard;
					break;
				case ToolbarStyle.Office2003:
					this.spinFloatingToolbarFadeDelay.DisplayStyle = EmbeddableElementDisplayStyle.Office2003;
					break;
				case ToolbarStyle.OfficeXP:
					this.spinFloatingToolbarFadeDelay.DisplayStyle = EmbeddableElementDisplayStyle.OfficeXP;
					break;
				case ToolbarStyle.VisualStudio2005:
					this.spinFloatingToolbarFadeDelay.DisplayStyle = EmbeddableElementDisplayStyle.VisualStudio2005;
					break;
				case ToolbarStyle.Office2007:
					this.spinFloatingToolbarFadeDelay.DisplayStyle = EmbeddableElementDisplayStyle.Office2007;
					break;
			}

			// Initialize the fields with toolbar data.
			//
			this.InitDialogFields();
		}

		/// <summary>
		/// Re-syncs list of tools stored in listbox with those actually available, as the user
		/// works with the customize dialog.
		/// </summary>
		private void ReloadToolsList( ToolBase toolToSelectAfterLoad, bool selectFirstToolIfNotFound )
		{
			// With no category selected, the tools list and the current selection are left exactly
			// as they are.
			if (this.coCategories.SelectedIndex < 0) 
				return;

			try
			{
				this.lstTools.BeginUpdate();

				// clear out the tools list
				this.lstTools.Items.Clear();

				OnToolDeselected();

				CategoryWrapper catWrapper = this.coCategories.Items[ this.coCategories.SelectedIndex ].DataValue as CategoryWrapper;
				// This return sits inside the try, so the finally still ends the update, but the
				// list stays empty and SelectToolInToolsList is skipped.
				if ( null == catWrapper )
					return;

				Design.DesignerUtilities.LoadToolsList( this.toolbarsManager, this.lstTools, catWrapper, this.designMode );
			}
			finally 
			{
				// Defensive programming... Under certain very non-deterministic circumstance, 
				// this setting the lstTools.Visible to false threw an exception.
				// 
				try {
				this.lstTools.EndUpdate();
				} 					
				catch ( Exception ) { }
			}

			// Selection happens after EndUpdate, so the selected entry is shown against the fully
			// loaded list.
			this.SelectToolInToolsList( toolToSelectAfterLoad, selectFirstToolIfNotFound );
		}

		private void RemoveToolFromList( int index )
		{
			this.lstTools.Items.RemoveAt( index );
		}

		private void ResetListboxSelectionModes( bool forceNone )
		{
			// When forceNone is set, selection in all the listboxes is turned off. 
			// Otherwise the previously stored selection modes are restored.
			//
			if ( forceNone )
			{
				this.lstCategories.SelectionMode = SelectionMode.None;
				this.lstCommands.SelectionMode = SelectionMode.None;
				this.lstTools.SelectionMode = SelectionMode.None;
				this.lstToolbars.SelectionMode = SelectionMode.None;
			}
			else
			{
				// This restores whatever StoreListboxSelectionModes last recorded. Without a prior
				// call, the fields' initial values are applied.
				this.lstCategories.SelectionMode = this.lastSelectModeCategories;
				this.lstCommands.SelectionMode = this.lastSelectModeCommands;
				this.lstTools.SelectionMode = this.lastSelectModeTools;
				this.lstToolbars.SelectionMode = this.lastSelectModeToolbars;
			}
		}

		private void SaveSettingsToRegistry()
		{
			try
			{
				// Assert permissions before trying to write settings to the registry.
				//
				string regPerm = Registry.CurrentUser.Name;
				RegistryPermission regPermission = new RegistryPermission( RegistryPermissionAccess.AllAccess, regPerm );
				// The assertion stays in effect until this method returns. It covers only the
				// current user hive.
				regPermission.Assert( );

				// OpenSubKey does not create the key. When it does not exist yet, nothing is
				// written.
				RegistryKey key = Registry.CurrentUser.OpenSubKey( CustomizeDialog.REG_KEY, true );
				if ( null != key )
				{
					key.SetValue( "DialogX", this.Location.X );
					key.SetValue( "DialogY", this.Location.Y );

					// The dialog size, splitter positions and tool sorting preference are
					// only saved in design mode.
					//
					if ( this.designMode )
					{
						key.SetValue( "DialogWidth", this.Size.Width );
						key.SetValue( "DialogHeight", this.Size.Height );
						key.SetValue( "ToolsSplitterPosition", this.spTools.SplitPosition );
						key.SetValue( "ToolbarsSplitterPosition", this.spToolbars.SplitPosition );
						// This stores true when the first properties tab is the one selected.
						key.SetValue( "BasicProps", this.tabProps.SelectedTab.Index == 0 );
						key.SetValue( "SortTools", this.mnuSortTools.Checked );
					}
					else
					{
						// Outside design mode, only the position and the command sorting
						// preference are persisted.
						key.SetValue( "SortCommands", this.mnuSortCommands.Checked );
					}
				}
			}
			catch ( Exception ) 
			{
			}

		}

        private void SelectEntryInShortcutsList( Shortcut shortcut )
		{
			for ( int i = 0; i < this.coShortcut.Items.Count; i++ )
			{
				ShortcutWrapper wrapper = this.coShortcut.Items[i].DataValue as ShortcutWrapper;
				if ( null != wrapper && wrapper.Shortcut == shortcut )
				{
					this.coShortcut.SelectedIndex = i;
					return;
				}
			}

			// default to None if the key given isn't found in the list					
			this.coShortcut.SelectedIndex = 0;
		}

		private void SelectToolInToolsList( ToolBase tool, bool selectFirstEntryIfNotFound )
		{
			// find the exact entry
			//
			int findIndex = FindToolInListBox( tool, this.lstTools );

			// The bounds check keeps a stale or missing index from being assigned to the list box.
			if ( findIndex > -1 && findIndex < this.lstTools.Items.Count )
			{
				this.lstTools.SelectedIndex = findIndex;
			}
			else if ( selectFirstEntryIfNotFound && this.lstTools.Items.Count > 0 )
			{
				// select the first tool if the required index and entry were not found
				//
				this.lstTools.SelectedIndex = 0;
			}
		}

        private void SelectToolbarInToolbarList( UltraToolbar toolbarToSelect, 
			bool selectFirstEntryIfNotFound )
		{
			// find the exact entry
			int findIndex = this.FindToolbarInToolbarList(toolbarToSelect);

			if ( findIndex > -1 && findIndex < this.lstToolbars.Items.Count)
			{
				this.lstToolbars.SelectedIndex = findIndex;
			}
			else if ( selectFirstEntryIfNotFound && this.lstToolbars.Items.Count > 0 )
			{
				// select the first tool if the required index and entry were not found
				//
				this.lstToolbars.SelectedIndex = 0;
			}
		}

		private void StoreListboxSelectionModes()
		{
			this.lastSelectModeCategories = this.lstCategories.SelectionMode;
			this.lastSelectModeCommands = this.lstCommands.SelectionMode;
			this.lastSelectModeTools = this.lstTools.SelectionMode;
			this.lastSelectModeToolbars = this.lstToolbars.SelectionMode;				
		}		

		private void UpdateSelectedToolCaption()
		{
			if ( this.activeEditType == ActiveEditType.Caption )
			{
				if ( null != this.SelectedTool )
				{
					this.SelectedTool.SharedProps.Caption = this.txtCaption.Text;
				}

				this.activeEditType = ActiveEditType.None;
			}
		}

		private void UpdateSelectedToolCategory(bool clearActiveEditType)
		{
			if ( this.activeEditType == ActiveEditType.Category )
			{				
				if ( null != this.SelectedTool )
				{
					// Choosing the localized Unassigned entry stores an empty category, which maps
					// back to that same entry the next time the tool is selected.
					if ( !this.coCategory.Text.Equals(SR.GetString("CustomizeCategoryUnassigned")) )
						this.SelectedTool.SharedProps.Category = this.coCategory.Text;
					else
						this.SelectedTool.SharedProps.Category = "";
				}

				// When clearActiveEditType is false, the category edit stays pending, so a later
				// call applies the combo text again.
				if ( clearActiveEditType )
					this.activeEditType = ActiveEditType.None;
			}
		}

		private void UpdateSelectedToolKey()
		{
			if ( this.activeEditType == ActiveEditType.Key )
			{
				if ( null != this.SelectedTool )
				{
					try 
					{
						// Any exception from assigning the key is shown as a duplicate-key
						// warning. The active edit is still cleared afterwards.
						this.SelectedTool.Key = this.txtKey.Text;
					}
					catch ( Exception )
					{
						string msg = SR.GetString( "CustomizeToolKeyExistsError",
							this.txtKey.Text );
						MessageBox.Show( this, msg, SR.GetString( "CustomizeToolKeyExistsErrorTitle" ), MessageBoxButtons.OK,
							MessageBoxIcon.Warning );
					}				
				}

				this.activeEditType = ActiveEditType.None;
			}
		}

		private void UpdateSelectedToolShortcut(bool clearActiveEditType)
		{
			if ( this.activeEditType == ActiveEditType.Shortcut )
			{
				if ( null != this.SelectedTool )
				{					
					// With no shortcut selected, the tool's shortcut is left unchanged.
					if ( this.coShortcut.SelectedIndex > -1 )
					{
						ShortcutWrapper wrapper = this.coShortcut.Items[ this.coShortcut.SelectedIndex ].DataValue as ShortcutWrapper;
						if ( null != wrapper )
                            this.SelectedTool.SharedProps.Shortcut = wrapper.Shortcut;
					}
				}

				// As with the category, passing false keeps the shortcut edit pending for a later
				// call.
				if ( clearActiveEditType )
					this.activeEditType = ActiveEditType.None;
			}
		}
		
		private void cmdRearrangeCommands_Click(object sender, System.EventArgs e)
		{
			CustomizeDialogRearrangeCommands rearrangeDlg = 
				new CustomizeDialogRearrangeCommands( this.toolbarsManager, this );

			// Display rearrange commands dialog
			//
			this.ShowDialog( rearrangeDlg );
			
			rearrangeDlg.Dispose( );
		}

		private void CreatePopupMenuDesignerTab()
		{
			// The popup menu designer tab exists only in design mode. The check on the tab key
			// makes repeated calls add it only once.
			if ( !this.designMode )
				return;

			// The popup menu designer tab has already been created.
			//
			if ( this.tabMain.Tabs.IndexOf( "PopupMenuDesigner" ) >= 0 )
				return;

			this.popupMenuDesigner = new Design.PopupMenuDesignerControl( this.ToolCustomizer, this.toolbarsManager );
			this.popupMenuDesigner.Dock = DockStyle.Fill;

			this.tabMain.Tabs.Add( "PopupMenuDesigner", SR.GetString( "CustomizeDialog_PopupMenuDesigner" ) );
			this.tabMain.Tabs[ "PopupMenuDesigner" ].TabPage.Controls.Add( this.popupMenuDesigner );
		}

		#endregion //Miscellaneous

		internal CustomizeDialog.CustomizerDialogCustomizer ToolCustomizer
		{
			get
			{
				// Once the dialog is disposed, no new customizer is created and this returns null.
				if ( null == this.toolCustomizer && !this.IsDisposed )
					this.toolCustomizer = new CustomizerDialogCustomizer( this );
				return this.toolCustomizer;
			}
		}

		private DialogResult ShowDialog( Form dialog )
		{
			Form previousSubForm = this.currentOpenSubForm;

			try
			{
				this.currentOpenSubForm = dialog;
				// The customizer's placeholder tool and edited tool are cleared before the
				// sub-dialog opens, so nothing stays half-customized while it is modal.
				this.ToolCustomizer.ClearToolBeingCustomized( );

				return dialog.ShowDialog( this );
			}
			finally
			{
				// The previous sub-form is restored rather than cleared, so nested sub-dialogs
				// unwind to their caller, even when ShowDialog throws.
				this.currentOpenSubForm = previousSubForm;
			}
		}

		Control IOwnedForm.Owner
		{
			get
			{
				// The first dock area serves as the owning control. With no manager or no dock
				// areas, there is no owner.
				if ( null == this.toolbarsManager || this.toolbarsManager.GetDockAreas( ).Length < 1 )
					return null;

				return this.toolbarsManager.GetDockAreas( )[0];
			}
		}

		#region Nested Classes

		internal partial class CustomizerDialogCustomizer : DesignTimeToolbarCustomizerBase
		{
			#region Private vars

			private CustomizeDialog dialog;
	
			#endregion Private vars

			#region Constructor

			internal CustomizerDialogCustomizer( CustomizeDialog dialog )
			{
				this.dialog = dialog;				
			}

			#endregion Constructor
			#region Base Class Overrides

			#region ShouldDisplayToolbarList

			/// <summary>
			/// Should returns true to display toolbars list.
			/// </summary>
			public override bool ShouldDisplayToolbarList
			{
				get
				{
					// The toolbars list is shown only in design mode and only when at least one
					// toolbar is not inherited.
					if ( !this.ManagerBeingDesigned.IsDesignMode )
						return false;					

					foreach ( UltraToolbar toolbar in this.ManagerBeingDesigned.Toolbars )
					{
						if ( !toolbar.Inherited )
							return true;
					}

					return false;
				}
			}

			#endregion ShouldDisplayToolbarList

			#region IsCustomizeDialogHandle
			
			/// <summary>
			/// Called to determine if the specified window handle is a customizer form's handle.
			/// </summary>
			/// <param name="handle"></param>
			/// <returns></returns>
			public override bool IsCustomizeDialogHandle( IntPtr handle )
			{
				// IsHandleCreated is tested first because reading Handle would create the window
				// handle just to compare it.
				if ( null != this.dialog && this.dialog.IsHandleCreated && this.dialog.Handle == handle )
					return true;
				
				return base.IsCustomizeDialogHandle(handle);
			}

			#endregion IsCustomizeDialogHandle		
		
			#region ShouldDisplayNewToolPlaceHolder

			public override bool ShouldDisplayNewToolPlaceHolder( object toolsOwner )
			{
				// If we are in the design mode, then the "New Tool" placeholder tool needs to get displayed.
				//
				return this.IsDesignMode ;
			}

			#endregion ShouldDisplayNewToolPlaceHolder

			#region OnNewToolAdded
			
			// When a new tool instance is added, resync the tools and category lists.
			//
			public override void OnNewToolAdded( ToolBase tool )
			{
				// The dialog's lists are resynced before the popup menu designer hears about the
				// tool, and both happen before the base class.
				this.dialog.ReSyncToolAndCategoryLists( tool );

				// Notify the popup menu designer.
				//
				if ( null != this.dialog.popupMenuDesigner )
					this.dialog.popupMenuDesigner.OnNewToolCreated( tool );

				base.OnNewToolAdded( tool );
			}

			#endregion OnNewToolAdded

			#region OnToolbarClicked
			
			/// <summary>
			/// Called when a toolbar is clicked.
			/// </summary>
			/// <param name="toolbar"></param>
			public override void OnToolbarClicked( UltraToolbarBase toolbar )
			{
				// Toolbars other than UltraToolbar are ignored entirely, and the base class is not
				// notified of them.
				if ( !(toolbar is UltraToolbar) )
					return;

				this.dialog.OnToolbarClicked( (UltraToolbar) toolbar );

				base.OnToolbarClicked( toolbar );
			}
			
			#endregion OnToolbarClicked

			#region OnExistingToolsInserted
			
			// This is to handle the designer control editor for popup menus.
			//
			/// <summary>
			/// Implement this method to get notified when user inserts existing tools into 
			/// any collection. This method is not called when the user drags existing tools
			/// without holding the ctrl key.
			/// </summary>
			/// <param name="destination"></param>
			public override void OnExistingToolsInserted( ToolsCollectionBase destination )
			{
				// If the popup menu tools were modified using the designer control then,
				// re-init the popup menu designer.
				//
				if ( null != destination && destination.OwnerIsPopupMenu 
					&& null != this.dialog.popupMenuDesigner )
					this.dialog.popupMenuDesigner.RefreshLists( );

				base.OnExistingToolsInserted( destination );
			}
			
			#endregion OnExistingToolsInserted

			#region OnNewCustomizeToolSelected
			
			/// <summary>
			/// Called when a new customization tool is selected as the place holder tool or the tool
			/// being edited.
			/// </summary>
			/// <param name="tool"></param>
			/// <param name="mousePoint"></param>
			public override void OnNewCustomizeToolSelected( ToolBase tool, Point mousePoint  )
			{
				this.dialog.OnNewCustomizeToolSelected( tool, mousePoint );

				base.OnNewCustomizeToolSelected( tool, mousePoint );
			}

			#endregion OnNewCustomizeToolSelected
			
			#region OnToolbarsManagerInitialized
			
			/// <summary>
			/// Called when the Manager gets initialized.
			/// </summary>
			/// <param name="manager"></param>
			public override void OnToolbarsManagerInitialized( UltraToolbarsManager manager )
			{
				this.dialog.OnToolbarsManagerInitialized( manager );

				base.OnToolbarsManagerInitialized( manager );
			}
			
			#endregion OnToolbarsManagerInitialized
			
			#region DragItemStart
			
			/// <summary>
			/// Called when an item within the customizer is starting to be dragged by the user.
			/// </summary>
			/// <param name="itemType"></param>
			public override void DragItemStart( DragItemType itemType )
			{
				this.dialog.DragToolStart( );
		
				base.DragItemStart( itemType );
			}
			
			#endregion DragItemStart

			#region DragItemEnd
			
			/// <summary>
			/// Called when an item within the customizer is done being dragged by the user.
			/// </summary>
			/// <param name="itemType"></param>
			public override void DragItemEnd( DragItemType itemType )
			{
				this.dialog.DragToolEnd( );
			
				base.DragItemEnd( itemType );

				// Re-activate the dialog.
				//
				if ( !this.dialog.Disposing && !this.dialog.IsDisposed && this.dialog.Visible )
				{
					ToolbarsManagerUtilities.ActivateForm(this.dialog);
				}
			}
			
			#endregion DragItemEnd

			#region IsPointOverCustomizer
			
			/// <summary>
			/// Returns true if the specified screen point falls over the customizer form or
			/// any other form launched by this form.
			/// </summary>
			/// <param name="screenPt"></param>
			/// <returns></returns>
			public override bool IsPointOverCustomizer( Point screenPt )
			{
				// Without a handle, RectangleToScreen would force one to be created, so a dialog
				// that was never shown reports false.
				if ( !this.dialog.IsHandleCreated )
					return false;
					
				// Only the dialog's display rectangle counts. Points over its border and title bar
				// fall outside it.
				return this.dialog.RectangleToScreen( this.dialog.DisplayRectangle ).Contains( screenPt );
			}
			
			#endregion IsPointOverCustomizer

			#region IsPointInCurrentOpenSubForm
			
			/// <summary>
			/// Returns true if the specified point falls within currently opened sub-form of this form.
			/// </summary>
			/// <param name="pt"></param>
			/// <returns></returns>
			public override bool IsPointInCurrentOpenSubForm( Point pt )
			{
				return this.dialog.IsPointInCurrentOpenSubForm( pt );
			}
			
			#endregion IsPointInCurrentOpenSubForm

			#region IsEnabled

			/// <summary>
			/// Indicates whether the customizer is enabled.
			/// </summary>
			public override bool IsEnabled
			{
				get
				{
					System.Windows.Forms.Form activeForm = ToolbarsManagerUtilities.ActiveForm;

					// Any other modal form disables customization, except the rearrange commands
					// dialog, which is opened from this dialog.
					if ( null != activeForm && activeForm != this.dialog && activeForm.Modal && ! ( activeForm is CustomizeDialogRearrangeCommands ) )
						return false;

					return base.IsEnabled;
				}
			}

			#endregion // IsEnabled

			#region ShowDialog

			/// <summary>
			/// Shows the form.
			/// </summary>
			/// <param name="form">The form to show.</param>
			/// <returns>DialogResult which is returned after form is shown.</returns>
			public override DialogResult ShowDialog( Form form )
			{
				// Passing the dialog as owner keeps forms opened by the customizer above the
				// dialog.
				return form.ShowDialog( this.dialog );
			}

			#endregion // ShowDialog

			#region DialogOwner

			/// <summary>
			/// Returns the dialog owner.
			/// </summary>
			public override IWin32Window DialogOwner
			{
				get
				{
					return this.dialog;
				}
			}

			#endregion // DialogOwner

			#region IsDesignMode

			/// <summary>
			/// Returns true if it's is in design mode.
			/// </summary>
			protected override bool IsDesignMode
			{
				get 
				{ 
					return this.dialog.designMode;
				}
			}

			#endregion IsDesignMode

			#region ControlToReceiveCapture

			/// <summary>
			/// Returns the control which needs to be set as the capture window when the 
			/// customizer is in the makes for the designer.
			/// </summary>
			protected override Control ControlToReceiveCapture
			{
				get
				{
					return this.dialog;
				}
			}

			#endregion ControlToReceiveCapture

			#region DockWithinContainer

			/// <summary>
			/// Returns the control that parents the toolbars manager.
			/// </summary>
			protected override Control DockWithinContainer 
			{ 
				get
				{
					return this.dialog;
				}
			}

			#endregion DockWithinContainer

			#region ManagerBeingDesigned

			/// <summary>
			/// Returns the toolbars manager being designed.
			/// </summary>
			protected internal override UltraToolbarsManager ManagerBeingDesigned
			{
				get
				{
					return this.dialog.toolbarsManager;
				}
			}

			#endregion ManagerBeingDesigned
		
			#region OnToolContextMenuDropDown

			/// <summary>
			/// Called when tool's context menu is dropped down.
			/// </summary>
			protected override void OnToolContextMenuDropDown( object sender, ToolDropdownEventArgs e )
			{
				if ( e.Tool.OwnerIsToolbarsManager )
				{
					// This is to prevent the designer control in the popup menus tab from receiving Enter
					// key strokes when the user is selecting a tool to make it not-visible on the toolbar.
					//
					this.dialog.AcceptButton = null;
					this.dialog.CancelButton = null;
				}

				base.OnToolContextMenuDropDown( sender, e );
			}

			#endregion OnToolContextMenuDropDown

			#region OnToolContextMenuCloseup

			/// <summary>
			/// Called when the tool's context menu is closed up.
			/// </summary>
			protected override void OnToolContextMenuCloseup( object sender, ToolDropdownEventArgs e )
			{
				// The base class handles the closeup first. After that, the dialog restores its
				// buttons and raises its own closed notification.
				base.OnToolContextMenuCloseup (sender, e);
				this.dialog.OnToolContextMenuCloseup( sender, e );
			}

			#endregion OnToolContextMenuCloseup

			#region OnToolContextMenuClick

			/// <summary>
			/// Called when a tool's context menu is clicked. Tool's context menu displays
			/// tools like New Tool and New Toolbar among other tools.
			/// </summary>
			/// <param name="sender"></param>
			/// <param name="e"></param>
			protected override void OnToolContextMenuClick( object sender, ToolClickEventArgs e )
			{
				// The base class processes the click before the dialog sees it.
				base.OnToolContextMenuClick( sender, e );

				this.dialog.OnToolContextMenuClick( sender, e );
			}

			#endregion OnToolContextMenuClick

			#endregion Base Class Overrides

			#region ClearToolBeingCustomized
			
			internal void ClearToolBeingCustomized()
			{
				this.PlaceHolderTool = null;
				this.ToolBeingEdited = null;
			}
			
			#endregion ClearToolBeingCustomized
		}

		#endregion //Nested Classes

		#endregion //Methods
	}
}
