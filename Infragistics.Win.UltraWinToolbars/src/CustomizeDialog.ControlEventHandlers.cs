using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars.Design;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTabControl;
using PropChangeHandler = Infragistics.Shared.SubObjectPropChangeEventHandler;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Dialog used to customize the toolbars, tools and options of a toolbars manager.
	/// </summary>
    public partial class CustomizeDialog : System.Windows.Forms.Form, IOwnedForm
    {
		/// <summary>
		/// Each spin click moves the fade delay by 100, clamped to the range 0 to MaxValue. A value
		/// or maximum that is not IConvertible counts as 0. For example, with a maximum of 1000,
		/// Next from 950 gives 1000 and Previous from 60 gives 0.
		/// </summary>
		private void spinFloatingToolbarFadeDelay_EditorSpinButtonClick(object sender, Infragistics.Win.UltraWinEditors.SpinButtonClickEventArgs e)
		{
			// JDN 6/25/04 NAS 4.3 Floating OptionSets
			// Increment/Decrement by 100
			object originalValue = this.spinFloatingToolbarFadeDelay.Value;
			object maxValue = this.spinFloatingToolbarFadeDelay.MaxValue;

			int currentValue = 0;
			if (originalValue is IConvertible)
				currentValue = ((IConvertible)originalValue).ToInt32(null);

			int maximumValue = 0;
			if (maxValue is IConvertible)
				maximumValue = ((IConvertible)maxValue).ToInt32(null);

			if (e.ButtonType == SpinButtonItem.Next)
			{
				// Past the maximum, the value snaps to MaxValue and the mask-widening step below
				// is skipped.
				if (currentValue + 100 > maximumValue)
				{
					this.spinFloatingToolbarFadeDelay.Value = maximumValue;
					return;
				}

				// JDN 6/29/04 Increase size of spin button at the scale it will most likely be used
				if (currentValue + 100 > 9999999)
					this.spinFloatingToolbarFadeDelay.MaskInput = "nnnnnnnnn";

				// The mask is widened before this assignment, so a value above 9999999 (for
				// example 9999950 + 100 = 10000050) is set against the nine-digit mask.
				this.spinFloatingToolbarFadeDelay.Value = currentValue + 100;
			}
			else if (e.ButtonType == SpinButtonItem.Previous)
			{
				// Values below 100 snap to 0 instead of going negative.
				if (currentValue < 100)
				{
					this.spinFloatingToolbarFadeDelay.Value = 0;
					return;
				}
				this.spinFloatingToolbarFadeDelay.Value = currentValue - 100;
			}
		}

		/// <summary>
		/// Everything between SuspendLayout and ResumeLayout runs without an early return, so
		/// layout is always resumed. Design mode keeps the Tools tab and the toolbar property grid.
		/// Runtime keeps the Commands tab and usage reset.
		/// </summary>
		private void CustomizeDialog_Load(object sender, System.EventArgs e)
		{
			// JDN 9/20/04 Added ResumeLayout for localization testing under xp
			this.SuspendLayout();

			// AS 12/11/02
			// Save these and set them to 'None' because we do not want the cursor
			// to change because we are dragging the scrollbar thumb.
			//
			ResetListboxSelectionModes(false);

            // this needs to be done here so the tab collapses/expands correctly
            this.CreatePopupMenuDesignerTab();

			InitDialogFields();
			
			// Tabs are removed by key, so the "Commands" and "Tools" keys must match the tab
			// definitions.
			if ( designMode )
			{
				// remove the commands tab
				this.tabMain.Tabs.Remove( this.tabMain.Tabs["Commands"] );

				// show the toolbar configuration page
				this.spToolbars.Visible = true;
				this.pgToolbars.Visible = true;

				// The design-time dialog is widened by 30% to fit the property grid; for example,
				// 500 pixels becomes 650.
				this.Width = (int)(1.3 * this.Width);

				this.lstTools.Resize += new EventHandler( OnToolListResized );

				//AS - 10/29/01
				this.cmdImport.Enabled = ( this.toolbarsManager.FormMainMenu != null 
					|| this.toolbarsManager.FormToolbarControls != null );
				// Load/Save is shown at design time, but it stays disabled for an inherited
				// manager.
				this.cmdLoadSave.Visible = true;

                // JDN 9/14/04 NAS 4.3 Inheritence
                if (toolbarsManager.IsInherited)
                    cmdLoadSave.Enabled = false;
                else
				    this.cmdLoadSave.Enabled = true;

				this.cmdKeyboard.Visible = false;

				//JJD 03/27/02 - NA 2002.1
				this.cmdResetToolbar.Visible = false;
				this.mnuResetToolbar.Visible = false;
			}
			else
			{
				// remove the tools tab
				this.tabMain.Tabs.Remove( this.tabMain.Tabs["Tools"] );

				// hide the toolbar configuration page
				this.spToolbars.Visible = false;
				this.pgToolbars.Visible = false;

				// make the toolbar listbox fill the entire page
				this.lstToolbars.Dock = DockStyle.Fill;
				this.cmdResetUsageData.Enabled = true;

				//AS - 10/29/01
				this.cmdImport.Visible = false;
				this.cmdLoadSave.Visible = false;

				//AS 1/3/03 WTB526
				// If this is MS styled then there are different layouts for the
				// second tab.
				if(this.toolbarsManager.MSColors != null)
				{
					// With MSColors set, the selected-command label and description button are
					// hidden. Modify Selection takes the label's position, and Rearrange Commands
					// sits 12 pixels to its right.
					this.lblSelectedCommand.Visible = false;
					this.cmdCommandDescription.Visible = false;
					this.cmdModifySelection.Location = this.lblSelectedCommand.Location;
					this.cmdRearrangeCommands.Location = 
						new Point(this.cmdModifySelection.Location.X + this.cmdModifySelection.Width + 12, this.cmdModifySelection.Location.Y);
					this.cmdRearrangeCommands.Visible = true;
				}
			}

			// Tabs were removed above, so index 0 is whichever tab remains first.
			this.tabMain.SelectedTab = this.tabMain.Tabs[0];

			ApplySettingsFromRegistry();
			
			// SSP 11/1/04 - MBR 11/07/04
			// NAS 2004 Vol 3
			//
			if ( false == IsFullTrust )
			{
				// MD/AS - In partial trust we need to make sure some controls are
				//         always visible
				//
				if(this.lblForSizingMinWidthWhenUsingLargeFonts.Left > this.MinimumSize.Width)
					this.MinimumSize = new Size(this.lblForSizingMinWidthWhenUsingLargeFonts.Left, this.MinimumSize.Height);
				if(this.lblForSizingMinHeightWhenUsingLargeFonts.Top > this.MinimumSize.Height)
					this.MinimumSize = new Size(this.MinimumSize.Width, this.lblForSizingMinHeightWhenUsingLargeFonts.Top);
			}

			this.ResumeLayout();

			// JJD 9/20/04 - don't refresh the cmdKeyboard under localization tester under XP or else an 
			// exception is thrown.
			if ( !this.designMode )
				this.cmdKeyboard.Refresh();
			this.cmdClose.Refresh();

            // There is no reason to start out with a previously selected command in the runtime Customization Dialog
            if (this.designMode)
            {
                // Show the selection when toolbar is initially loaded.
                //
                this.toolbarsManager.ToolBeingCustomized = this.designMode ? this.selectedCustomizeTool : null;
            }
		}

		/// <summary>
		/// Closing is refused while a tool is being dragged or resized, so those operations are
		/// never cut off.
		/// </summary>
		private void cmdClose_Click(object sender, System.EventArgs e)
		{
			// if the user is resizing or moving a tool, don't close the dialog
			if ( this.toolbarsManager.ToolBeingDragged == null && this.toolbarsManager.ToolBeingResized == null )
				this.Close();
		}

		/// <summary>
		/// DialogResult is read before Dispose, and the new toolbar is passed so the list can
		/// include it.
		/// </summary>
		private void cmdNewToolbar_Click(object sender, System.EventArgs e)
		{
			CustomizeDialogNewToolbar dialog = new CustomizeDialogNewToolbar( this.toolbarsManager );
			this.ShowDialog( dialog );
			
			if ( dialog.DialogResult == DialogResult.OK )
			{
				// add it to the list of toolbars
				this.InitToolbarList( dialog.NewToolbar );
			}	
			
			// clean up dialog
			dialog.Dispose();
		}

		/// <summary>
		/// Loading the list raises ItemCheck, so those events are ignored rather than changing
		/// toolbar visibility.
		/// </summary>
		private void lstToolbars_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			// dont make changes if nec
			if ( this.loadingToolbarList )
				return;

			// get the associated toolbar
			ToolbarListWrapper listWrapper =this.lstToolbars.Items[e.Index] as ToolbarListWrapper;

			if ( listWrapper != null )
			{
				// NA 9.1 - UltraToolbarsManager AllowHiding property
				bool toolbarCurrentlyVisible = listWrapper.Toolbar.VisibleResolved;
				bool toolbarCanBeHidden = listWrapper.Toolbar.SettingsResolved.AllowHidingResolved;

							
				// A visible toolbar whose settings forbid hiding cannot be unchecked; the check is
				// forced back on.
				if ( e.NewValue == CheckState.Unchecked && toolbarCurrentlyVisible && !toolbarCanBeHidden )
				{
					e.NewValue = CheckState.Checked;
					return;
				}
				
				// don't let the toolbar get checked when calling the set method
				this.ignoreToolbarVisiblePropChange = true;
				
				// ignoreToolbarVisiblePropChange stops the visibility change from echoing back
				// into this list. The catch swallows every exception, so the flag reset below is
				// always reached.
				try 
				{
					// SSP 8/9/01
					// Added VerifyCanBeModified and an overload on the SetVisible.
					// 
					listWrapper.Toolbar.VerifyCanBeModified();
					listWrapper.Toolbar.InternalSetVisible( e.NewValue == CheckState.Checked, false );
				} 
				catch 
				{
				    // If the toolbar cannot be modified or shown/hidden, the check box keeps its
				    // previous state.
				    e.NewValue = e.CurrentValue;
				}

				// reset flag
				this.ignoreToolbarVisiblePropChange = false;
			}
		}

		/// <summary>
		/// Only a selected custom category is passed as the default category for the new tool;
		/// built-in categories pass an empty string.
		/// </summary>
		private void cmdNewTool_Click(object sender, System.EventArgs e)
		{
			string selectedCategory = string.Empty;

			// check  if the user has a category selected
			if ( this.coCategories.SelectedIndex > -1 )
			{
				CategoryWrapper categoryWrapper =  this.coCategories.Items[ this.coCategories.SelectedIndex ].DataValue as CategoryWrapper;

				if ( categoryWrapper != null )
				{
					// only worry about custom categories
					if ( categoryWrapper.Type == CategoryType.Custom )
						selectedCategory = categoryWrapper.Text;
				}
			}

			// create the new tool dialog
			CustomizeDialogNewTool dlgNewTool = new CustomizeDialogNewTool( this.toolbarsManager, this.ToolCustomizer, selectedCategory);
			
			// show it 
			this.ShowDialog( dlgNewTool );
			
			// clean up dialog
			dlgNewTool.Dispose();
		}

		/// <summary>
		/// The previous tool is deselected first so its pending caption, key and shortcut edits are
		/// saved before the new tool loads. Delete is enabled only for a selected tool that is not
		/// inherited.
		/// </summary>
		private void lstTools_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// give the tool being unselected a chance to save off its caption, key, shortcut
			this.OnToolDeselected();

			if ( this.SelectedTool != null )
			{
				this.OnToolSelected();

                // JDN 9/14/04 NAS 4.3 Inheritence
                // Disable Delete and context menu if Tool is inherited
                if (SelectedTool.InheritedResolved)
                {
                    this.cmdDeleteTool.Enabled = false;
                    this.mnuDeleteTool.Enabled = false;
                }
                else
                {
                    this.cmdDeleteTool.Enabled = true;
                    this.mnuDeleteTool.Enabled = true;
                }
			}
			else
			{
				this.cmdDeleteTool.Enabled = false;
				this.mnuDeleteTool.Enabled = false;
			}
		}

		private void coCategories_SelectionChanged(object sender, System.EventArgs e)
		{
			// reload the tools list, selecting the first item if nec
			ReloadToolsList( null, true );
		}

		/// <summary>
		/// The toolbar is removed from the manager first, then from the list. The selection then
		/// stays at the same index, or moves to the new last item. For example, deleting index 2 of
		/// 3 selects index 1. Deleting the only item leaves nothing selected.
		/// </summary>
		private void cmdDeleteToolbar_Click(object sender, System.EventArgs e)
		{
			// make sure something is selected
			if ( this.lstToolbars.SelectedIndex < 0 )
			{
				this.cmdDeleteToolbar.Enabled = false;
				return;
			}

			ToolbarListWrapper wrapper = this.lstToolbars.Items[ this.lstToolbars.SelectedIndex ] as ToolbarListWrapper;
			
			if ( wrapper == null )
			{
				this.cmdDeleteToolbar.Enabled = false;
				return;
			}

			// ask user to confirm the delete
			string strMessage = SR.GetString( "CustomizeConfirmToolbarDelete", this.lstToolbars.Items[this.lstToolbars.SelectedIndex].ToString() );
			DialogResult result = MessageBox.Show( this, strMessage,
				SR.GetString("CustomizeConfirmToolbarDeleteTitle"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

			// if they up till kicking it, do it
			if ( result == DialogResult.OK )
			{
				// kick the bum out of the toolbars collection, it's listwrapper out of the lb
				this.toolbarsManager.Toolbars.Remove( wrapper.Toolbar );

				// The index is captured before RemoveAt, because removing the item changes
				// SelectedIndex.
				int oldIndex = this.lstToolbars.SelectedIndex;
				this.lstToolbars.Items.RemoveAt( this.lstToolbars.SelectedIndex );

				// JUST TARGET COLLECTION, DON'T REMOVE TOOL

				// leave the same selection, OR
				if ( oldIndex + 1  <= this.lstToolbars.Items.Count )
					this.lstToolbars.SelectedIndex = oldIndex;
				else
					// select (one less)
					if ( this.lstToolbars.Items.Count > 0 )
					this.lstToolbars.SelectedIndex = this.lstToolbars.Items.Count - 1;
			}
		}

		
		/// <summary>
		/// Delete, Rename and Reset buttons and their menu items are disabled when nothing valid is
		/// selected. Otherwise the menu items copy the button states at the end.
		/// </summary>
		private void lstToolbars_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.lblInheritedToolbarWarning.Visible = false;

			//	disable the delete button
			if ( this.lstToolbars.SelectedIndex < 0 )
			{
				this.cmdDeleteToolbar.Enabled = this.cmdRenameToolbar.Enabled = this.cmdResetToolbar.Enabled = false;
				this.mnuDeleteToolbar.Enabled = this.mnuRenameToolbar.Enabled = this.mnuResetToolbar.Enabled = false;
				return;
			}

			// try to cast the item as a toolbarlistwrapper
			ToolbarListWrapper wrapper = this.lstToolbars.Items[ this.lstToolbars.SelectedIndex ] as ToolbarListWrapper;

			if ( wrapper == null )
			{
				this.cmdDeleteToolbar.Enabled = this.cmdRenameToolbar.Enabled = this.cmdResetToolbar.Enabled = false;
				this.mnuDeleteToolbar.Enabled = this.mnuRenameToolbar.Enabled = this.mnuResetToolbar.Enabled = false;
				return;
			}
 
			// load toolbar proeprties
			if ( designMode )
			{	
				// Inherited toolbars cannot be deleted or renamed at design time, and the warning
				// label explains why.
				if ( wrapper.Toolbar.Inherited )
				{
					this.cmdDeleteToolbar.Enabled = false;
					this.cmdRenameToolbar.Enabled = false;
					this.lblInheritedToolbarWarning.Visible = true;
				}
				else
				{
					this.cmdDeleteToolbar.Enabled = true;
					this.cmdRenameToolbar.Enabled = true;
				}

			}
			else
			{
				// can't delete a stock toolbar
				this.cmdDeleteToolbar.Enabled =  this.cmdRenameToolbar.Enabled = !wrapper.Toolbar.IsStockToolbar;

				// JJD 03/27/02 - NA 2002.1
				// Always enable reset at runtime
				this.cmdResetToolbar.Enabled = true;
			}

			// The handler is removed from the previously shown toolbar before the grid switches.
			// Only the toolbar in the grid raises SubObjectPropChanged here. SelectedObject is
			// only ever set to an UltraToolbar, which the cast relies on.
			if ( designMode )
			{
				// EVENT HANDLING

				// removed prior propertyGrid event handler
				if ( this.pgToolbars.SelectedObject != null )
					((UltraToolbar)this.pgToolbars.SelectedObject).SubObjectPropChanged -= new PropChangeHandler( this.SubObjectPropChangeHandler );

				this.pgToolbars.SelectedObject = wrapper.Toolbar;
			
				// set up event notification for the currently selected toolbar
				wrapper.Toolbar.SubObjectPropChanged += new PropChangeHandler( this.SubObjectPropChangeHandler );
			}

			this.mnuDeleteToolbar.Enabled = this.cmdDeleteToolbar.Enabled;
			this.mnuRenameToolbar.Enabled = this.cmdRenameToolbar.Enabled;
			this.mnuResetToolbar.Enabled = this.cmdResetToolbar.Enabled;
		}


		#region RenameToolbar Button - cmdRenameToolbar_Click


		private void cmdRenameToolbar_Click(object sender, System.EventArgs e)
		{
			if ( this.lstToolbars.SelectedIndex < 0 )
			{
				this.cmdRenameToolbar.Enabled = false;
				return;
			}

			// get wrapper
			ToolbarListWrapper wrapper = this.lstToolbars.Items[ this.lstToolbars.SelectedIndex ] as ToolbarListWrapper;
			
			if ( wrapper == null )
			{
				this.cmdRenameToolbar.Enabled = false;
				return;
			}

			CustomizeDialogRenameToolbar dlgRenameToolbar = new CustomizeDialogRenameToolbar( this.toolbarsManager, wrapper.Toolbar );

			this.ShowDialog( dlgRenameToolbar );

			if ( dlgRenameToolbar.DialogResult == DialogResult.OK )
			{
				// add the toolbar to the list
				this.InitToolbarList( wrapper.Toolbar );
			}
			dlgRenameToolbar.Dispose();
	
		}

		#endregion RenameToolbar Button - cmdRenameToolbar_Click


		private void cmdDeleteTool_Click(object sender, System.EventArgs e)
		{
			this.DeleteTool();
		}


		#region ResetToolbar Button - cmdResetToolbar_Click

		private void cmdResetToolbar_Click(object sender, System.EventArgs e)
		{
			
			if ( this.lstToolbars.SelectedIndex < 0 )
			{
				this.cmdResetToolbar.Enabled = false;
				return;
			}

			// get wrapper
			ToolbarListWrapper wrapper = this.lstToolbars.Items[ this.lstToolbars.SelectedIndex ] as ToolbarListWrapper;
			
			if ( wrapper == null )
			{
				this.cmdResetToolbar.Enabled = false;
				return;
			}

			// ask user to confirm the reset
			string strMessage = SR.GetString("CustomizeConfirmToolbarReset", this.lstToolbars.Items[this.lstToolbars.SelectedIndex].ToString() );
			DialogResult result = MessageBox.Show( this, strMessage,
				SR.GetString("CustomizeConfirmToolbarResetTitle"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

			// if they confirmed, reset it
			if ( result == DialogResult.OK )
			{
				wrapper.Toolbar.ResetState();
			}
		}

		#endregion ResetToolbar Button - cmdResetToolbar_Click


		private void cmdKeyboard_Click(object sender, System.EventArgs e)
		{
			CustomizeDialogKeyboard dlgKeyboard = new CustomizeDialogKeyboard( this.toolbarsManager, this.designMode );

			ShowDialog( dlgKeyboard );

			dlgKeyboard.Dispose();
		}

		/// <summary>
		/// A selected command takes precedence over the tool selected on a toolbar. The tip is
		/// centred horizontally on the pointer and placed 10 pixels below it. For example, pointer
		/// x 400 and width 200 give left 300.
		/// </summary>
		private void cmdCommandDescription_Click(object sender, System.EventArgs e)
		{
			DescriptionToolTipDialog tip = null;

			//AS 1/3/03 WTB526
			if(this.lstCommands.SelectedIndex > -1)
			{
				ToolWrapper wrap = this.lstCommands.Items[this.lstCommands.SelectedIndex] as ToolWrapper;

				if(wrap != null)
				{
					tip = new DescriptionToolTipDialog(
						wrap.Tool.CaptionResolved,
						wrap.Tool.CustomizerDescriptionResolved
						);
	
					tip.Location = new Point(
						Control.MousePosition.X - tip.Size.Width / 2, 
						Control.MousePosition.Y + 10);
				}
				else
					return;
			}
			else if(this.selectedCustomizeTool != null)
			{
				tip = new DescriptionToolTipDialog(
					this.selectedCustomizeTool.CaptionResolved,
					this.selectedCustomizeTool.CustomizerDescriptionResolved
					);

				tip.Location = this.selectedCustomizeToolPoint; 
			}
			else
				return;

			tip.Show();
		}

		//AS 1/3/03 WTB526
		private void cmdModifySelection_Click(object sender, System.EventArgs e)
		{
			// The popup opens just below the button's bottom-left corner. The button's screen
			// bounds are passed as the area the menu must not cover.
			Point location = this.cmdModifySelection.PointToScreen(new Point(0,this.cmdModifySelection.Height));
			Rectangle exclude = this.cmdModifySelection.RectangleToScreen(this.cmdModifySelection.ClientRectangle);

			//AS 1/21/03 WTB560
			// Pass in the left alignment so the popuop menu is aligned
			// to the left of the command description button.
            DisplayToolContextMenu(this.selectedCustomizeTool, location, exclude, DropDownPosition.BottomLeft);
		}

		// SSP 10/17/03 Usage Tracking Enhancements
		//
		private void cmdResetUsageData_Click( object sender, EventArgs e )
		{
			// If in design mode, then don't do anything.
			//
			if ( this.designMode )
				return;

			DialogResult result = MessageBox.Show(	this, SR.GetString("CustomizeConfirmResetUsageData"),
				SR.GetString("CustomizeConfirmResetUsageDataTitle"), MessageBoxButtons.YesNo, 
				MessageBoxIcon.Question );

			// If user hasn't confirmed, just do nothing.
			//
			if ( DialogResult.Yes != result )
				return;

			// BeforeComponentReset can cancel the reset. AfterComponentReset fires only when click
			// counts were actually reset, which covers every instance of every tool.
			CancelEventArgs args = new CancelEventArgs( );
			this.toolbarsManager.FireEvent( ToolbarEventIds.BeforeComponentReset, args );
			if ( args.Cancel )
				return;

			// Reset the click count on all the tool instance that belong to this toolbars manager.
			//
			foreach ( ToolBase tool in this.toolbarsManager.Tools )
			{
				foreach ( ToolBase toolInstance in tool.SharedProps.ToolInstances )
					toolInstance.ResetClickCount( );
			}

			// Fire AfterComponentReset event.
			//
			this.toolbarsManager.FireEvent( ToolbarEventIds.AfterComponentReset, EventArgs.Empty );
		}

		private void chAlwaysShowFullMenus_CheckedChanged(object sender, System.EventArgs e)
		{
			// Comparing with the resolved value avoids turning a default into an explicit setting
			// when the check already matches. The delay option only applies when menus are not
			// always expanded.
			if ( this.toolbarsManager.AlwaysShowMenusExpandedResolved != this.chAlwaysShowFullMenus.Checked )
			{
				this.toolbarsManager.AlwaysShowMenusExpanded = this.chAlwaysShowFullMenus.Checked ? DefaultableBoolean.True : DefaultableBoolean.False;

				this.chShowFullMenusAfterShortDelay.Enabled = !this.chAlwaysShowFullMenus.Checked;
			}
		}

		/// <summary>
		/// The delay is 500 when checked and 0 when unchecked.
		/// </summary>
		private void chShowFullMenusAfterShortDelay_CheckedChanged(object sender, System.EventArgs e)
		{
			//set value
			this.toolbarsManager.ShowFullMenusDelay = this.chShowFullMenusAfterShortDelay.Checked ? 500 : 0;
		}

		private void chLargeIconsOnMenus_CheckedChanged(object sender, System.EventArgs e)
		{
			//set value
			this.toolbarsManager.UseLargeImagesOnMenu = this.chLargeIconsOnMenus.Checked;
		}

		private void chLargeIconsOnToolbars_CheckedChanged(object sender, System.EventArgs e)
		{
			//set value
			this.toolbarsManager.UseLargeImagesOnToolbar = this.chLargeIconsOnToolbars.Checked;
		}

		private void chShowToolTips_CheckedChanged(object sender, System.EventArgs e)
		{
			//set value
			this.toolbarsManager.ShowToolTips = this.chShowToolTips.Checked;
			// Shortcut keys appear only inside tooltips, so that option is disabled while tooltips
			// are off.
			this.chShowShortcutKeys.Enabled = this.chShowToolTips.Checked;
		}

		private void chShowShortcutKeys_CheckedChanged(object sender, System.EventArgs e)
		{
			//set value
			this.toolbarsManager.ShowShortcutsInToolTips = this.chShowShortcutKeys.Checked;
		}

		private void chFontNamesInFont_CheckedChanged(object sender, System.EventArgs e)
		{
			//set value
			this.toolbarsManager.ShowFontNamesInFont = this.chFontNamesInFont.Checked;
		}

		/// <summary>
		/// The combo index is cast directly to MenuAnimationStyle, so the item order must match the
		/// enum values.
		/// </summary>
		private void coMenuAnimations_SelectionChanged(object sender, System.EventArgs e)
		{
			//set value
			if ( this.coMenuAnimations.SelectedIndex > -1 )
				this.toolbarsManager.MenuAnimationStyle = (MenuAnimationStyle)this.coMenuAnimations.SelectedIndex;

		}

		#region CategoriesListbox - System.EventArgs e)

		/// <summary>
		/// EndUpdate sits in finally, so the early return on a non-category item still ends the
		/// update. Errors from EndUpdate are swallowed.
		/// </summary>
		private void lstCategories_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if ( this.lstCategories.SelectedIndex < 0 )
				return;

			try
			{
				this.lstCommands.BeginUpdate();

				// clear the commands list
				this.lstCommands.Items.Clear();

				// cast the selected category
				CategoryWrapper wrapper = this.lstCategories.Items[ this.lstCategories.SelectedIndex ] as CategoryWrapper;

				if ( wrapper == null )
					return;

				//AS 1/3/03 WTB526
				DesignerUtilities.LoadToolsList(this.toolbarsManager, this.lstCommands, wrapper, designMode);
			}
			finally 
			{
				try
				{
					this.lstCommands.EndUpdate();
				}
				catch{}
			}	
		}
		#endregion CategoriesListbox - System.EventArgs e)


		/// <summary>
		/// Dragging starts on mouse down. The list that started it is remembered so mouse up can
		/// refresh that list's selection.
		/// </summary>
		private void lstCommands_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// if it's the left button try to start a drag
			if ( ( e.Button == MouseButtons.Left ) && ( this.lstCommands.SelectedIndex > -1 )
				&& ( this.lstCommands.SelectedIndex < this.lstCommands.Items.Count ) )
			{
				// get the associated item
				ToolWrapper wrapper = this.lstCommands.Items[ this.lstCommands.SelectedIndex ] as ToolWrapper;

				// notify the manager that Dragging is about to begin
				if ( wrapper != null )
				{
					this.toolbarsManager.OnDragToolBegin( wrapper.Tool );
					this.listBoxThatStartedToolDrag = this.lstCommands;
				}
			}
		}

		/// <summary>
		/// A right click selects the item under the pointer before the context menu appears.
		/// IndexFromPoint returns -1 off the items.
		/// </summary>
		private void lstTools_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// if the user begins a drag start the tool drag operation
			if ( e.Button == MouseButtons.Left )
			{
				if ( this.SelectedTool != null )
				{
					this.toolbarsManager.OnDragToolBegin( this.SelectedTool );
					this.listBoxThatStartedToolDrag = this.lstTools;
				}
			}

			else if ( e.Button == MouseButtons.Right )
			{
				// select the current item
				int hoverIndex = this.lstTools.IndexFromPoint( e.X, e.Y );

				if ( hoverIndex > -1 && hoverIndex < this.lstTools.Items.Count )
				{
					this.lstTools.SelectedIndex = hoverIndex;
				}
			}
		}

		private void lstToolbars_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// if the user is right clicking, try to select the listbox
			// item under the cursor
			if ( e.Button == MouseButtons.Right )
			{
				int hoverIndex = this.lstToolbars.IndexFromPoint( e.X, e.Y );

				if ( hoverIndex > -1 && hoverIndex < this.lstToolbars.Items.Count )
				{
					this.lstToolbars.SelectedIndex = hoverIndex;
				}
			}
		}

		/// <summary>
		/// At runtime, picking a command clears the toolbar tool being customized, so only one
		/// selection drives the description button.
		/// </summary>
		private void lstCommands_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// AS 1/3/03 WTB526
			this.cmdCommandDescription.Enabled = this.lstCommands.SelectedIndex > -1 || this.selectedCustomizeTool != null;
			this.cmdModifySelection.Enabled = this.selectedCustomizeTool != null;

			// at runtime, selecting a command clears the customized tool selection
			if ( !this.designMode && this.lstCommands.SelectedIndex > -1 )
			{
				this.selectedCustomizeTool = null;
				this.selectedCustomizeToolPoint = Point.Empty;
				this.toolbarsManager.ToolBeingCustomized = null;
			}
		}

		private void cmdImport_Click(object sender, System.EventArgs e)
		{
			this.contextMenuImport.Show(this.cmdImport, new Point(0, this.cmdImport.Height));

            // update the ui on this one
            if (this.popupMenuDesigner != null)
                this.popupMenuDesigner.Reset();
		}

		/// <summary>
		/// These forward mouse events only while the manager reports the dialog holds capture from
		/// mouse down until mouse up.
		/// </summary>
		private void CustomizeDialog_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// SSP 5/28/04
			// The dialog is supposed to get the capture on mouse down always and won't 
			// release it until mouse up. Therefore we shouldn't check for 
			// ToolbarsManager.Capture because that doesn't necessarily mean that the
			// dialog has the capture.
			//
			if ( this.toolbarsManager.CustomizeDialogHasCapture )
				this.toolbarsManager.OnCustomizeDialogMouseDown( e );
		}

		private void CustomizeDialog_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// SSP 5/28/04
			// The dialog is supposed to get the capture on mouse down always and won't 
			// release it until mouse up. Therefore we shouldn't check for 
			// ToolbarsManager.Capture because that doesn't necessarily mean that the
			// dialog has the capture.
			//
			if ( this.toolbarsManager.CustomizeDialogHasCapture )
				this.toolbarsManager.OnCustomizeDialogMouseMove( e );
		}

		#region EventHandlers

        #region CustomizeDialog_MouseUp

        /// <summary>
        /// After a drag from a list, that list's selection handler is replayed so a simple click
        /// still updates the buttons. The reference is then cleared so this runs once per press.
        /// </summary>
        private void CustomizeDialog_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// SSP 5/28/04
			// The dialog is supposed to get the capture on mouse down always and won't 
			// release it until mouse up. Therefore we shouldn't check for 
			// ToolbarsManager.Capture because that doesn't necessarily mean that the
			// dialog has the capture.
			//
			if ( this.toolbarsManager.CustomizeDialogHasCapture )
				this.toolbarsManager.OnCustomizeDialogMouseUp( e );

            // SSP 7/19/04
            // Since we don't allow dragging of tools from the commands list anymore, we need the follwing
            // code to allow the user to do single click on the commands listbox to bring up the description
            // of the tool.
            // 
            if ( null != this.listBoxThatStartedToolDrag )
			{
				if ( this.listBoxThatStartedToolDrag == this.lstCommands )
				{
					// Pass in System.EventArgs.Empty.
					// 
					this.lstCommands_SelectedIndexChanged( this.lstCommands, System.EventArgs.Empty );
				}
				else if ( this.listBoxThatStartedToolDrag == this.lstTools )
				{
					this.lstTools_SelectedIndexChanged(this.lstTools, System.EventArgs.Empty);
				}

				this.listBoxThatStartedToolDrag = null;
			}
		}

		#endregion CustomizeDialog_MouseUp
		#region CustomizeDialog_Closed
		/// <summary>
		/// Settings are saved before the listbox selection modes are restored.
		/// </summary>
		private void CustomizeDialog_Closed(object sender, System.EventArgs e)
		{
			this.SaveSettingsToRegistry();
			
			// AS 12/11/02
			// Restore the listbox selection modes.
			//
			this.StoreListboxSelectionModes();
			this.ResetListboxSelectionModes(true);
		}
		#endregion CustomizeDialog_Closed
		#region txtCaption_Enter - System.EventArgs e)
		/// <summary>
		/// AcceptButton is cleared while a field is edited, so Enter commits the edit instead of
		/// clicking Close. Leave restores Close and applies the edit.
		/// </summary>
		private void txtCaption_Enter(object sender, System.EventArgs e)
		{
			this.AcceptButton = null;
			this.activeEditType = ActiveEditType.Caption;
		}
		#endregion txtCaption_Enter - System.EventArgs e)
		#region txtCaption_Leave - System.EventArgs e)
		private void txtCaption_Leave(object sender, System.EventArgs e)
		{
			this.AcceptButton = this.cmdClose;
			UpdateSelectedToolCaption();
		}
		#endregion txtCaption_Leave - System.EventArgs e)
		#region txtKey_Enter - System.EventArgs e)
		private void txtKey_Enter(object sender, System.EventArgs e)
		{
			// make it so that pressing  enter key doesn't close the dialog
			this.AcceptButton = null;
			this.activeEditType = ActiveEditType.Key;
		}
		#endregion txtKey_Enter - System.EventArgs e)
		#region txtKey_Leave - System.EventArgs e)
		private void txtKey_Leave(object sender, System.EventArgs e)
		{
			// close the dialog if the user hits the enter key
			this.AcceptButton = this.cmdClose;

			// update the tool
			UpdateSelectedToolKey();
		}
		#endregion txtKey_Leave - System.EventArgs e)
		#region coShortcut_Enter - System.EventArgs e)
		private void coShortcut_Enter(object sender, System.EventArgs e)
		{
			this.activeEditType = ActiveEditType.Shortcut;
		}
		#endregion coShortcut_Enter - System.EventArgs e)
		#region coShortcut_Leave - System.EventArgs e)
		private void coShortcut_Leave(object sender, System.EventArgs e)
		{
			// update the selectedTool
			UpdateSelectedToolShortcut( true );
		}
		#endregion coShortcut_Leave - System.EventArgs e)
		#region coCategory_Enter - System.EventArgs e)
		private void coCategory_Enter(object sender, System.EventArgs e)
		{
			// make it so that pressing  enter key doesn't close the dialog
			this.AcceptButton = null;

			this.activeEditType = ActiveEditType.Category;
		}
		#endregion coCategory_Enter - System.EventArgs e)
		#region coCategory_Leave - System.EventArgs e)
		private void coCategory_Leave(object sender, System.EventArgs e)
		{
			// close the dialog if the user hits the enter key
			this.AcceptButton = this.cmdClose;

			// update the Selected Tool
			UpdateSelectedToolCategory( true );
		}
		#endregion coCategory_Leave - System.EventArgs e)
		#region coCategory_SelectionChanged - System.EventArgs e)
		/// <summary>
		/// Set while the category combo is refilled, so programmatic changes do not reassign the
		/// tool's category.
		/// </summary>
		private void coCategory_SelectionChanged(object sender, System.EventArgs e)
		{
			// JJD 4/11/02 - NA 2002.1 - CustomCategories
			// Ignore events if flag is false
			if ( this.ignoreCategoryComboIndexChanged )
				return;

			// update the Selected Tool
			UpdateSelectedToolCategory( false );
		}
		#endregion coCategory_SelectionChanged - System.EventArgs e)
		#region coCategory_KeyPress - System.Windows.Forms.KeyPressEventArgs e)
		private void coCategory_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// update the Selected Tool when the enter key is pressed
			if ( e.KeyChar == '\r' )
				UpdateSelectedToolCategory( false );
		}
		#endregion coCategory_KeyPress - System.Windows.Forms.KeyPressEventArgs e)
		#region coShortcut_SelectionChanged - System.EventArgs e)
		private void coShortcut_SelectionChanged(object sender, System.EventArgs e)
		{
			// update the selectedTool
			UpdateSelectedToolShortcut( false );
		}
		#endregion coShortcut_SelectionChanged - System.EventArgs e)

		#region  tabProps_SelectedTabChanged - (object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e)
		/// <summary>
		/// Re-running the tool selection handler reloads the page for the newly shown tab.
		/// </summary>
		private void tabProps_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
		{
			// refresh the tool specific page
			if ( this.SelectedTool != null )
				this.lstTools_SelectedIndexChanged( this.lstTools, System.EventArgs.Empty );


			// SSP 5/20/02
			// For some reason when we change tabs, the panel is left scrolled a little bit down
			// so reset it.
			//
			this.pnlBasicProps.AutoScrollPosition = new Point( 0, 0 );
		}
		#endregion  tabProps_SelectedTabChanged - (object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e)
		#region  tabMain_SelectedTabChanged - (object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e)
		/// <summary>
		/// Tab index 0 reloads the toolbar selection state. Any other tab hides the
		/// inherited-toolbar warning, which belongs to the toolbar page.
		/// </summary>
		private void tabMain_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
		{
			// SSP 5/20/02
			// For some reason when we change tabs, the panel is left scrolled a little bit down
			// so reset it.
			//
			this.pnlBasicProps.AutoScrollPosition = new Point( 0, 0 );

			// if we just switched to the tools tab, reset the Toolbars Tab
			if ( e.Tab.Index == 0 )
				lstToolbars_SelectedIndexChanged( lstToolbars, System.EventArgs.Empty );
			else
				this.lblInheritedToolbarWarning.Visible = false;

			if ( e.Tab.Key == "PopupMenuDesigner" )
			{
				// update the selected items
				this.popupMenuDesigner.RefreshLists( );
			}
		}
		#endregion  tabMain_SelectedTabChanged - (object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e)

		#region  imageSelectionControl1_OnImageSelected - (object sender, System.EventArgs e)
		/// <summary>
		/// The small image is set here and the large image in the next handler. Nothing happens
		/// without a selected tool.
		/// </summary>
		private void imageSelectionControl1_OnImageSelected(object sender, System.EventArgs e)
		{
			// note - we should get this event before the property change
			// make sure the selected tool is unchanged
			if ( this.SelectedTool != null )
				this.SelectedTool.SharedProps.AppearancesSmall.Appearance.Image =  this.imageSelectionControl1.SelectedImage;
		}
		#endregion  imageSelectionControl1_OnImageSelected - (object sender, System.EventArgs e)
		#region  imageSelectionControl2_OnImageSelected - (object sender, System.EventArgs e)
		private void imageSelectionControl2_OnImageSelected(object sender, System.EventArgs e)
		{
			// note - we should get this event before the property change
			// make sure the selected tool is unchanged
			if ( this.SelectedTool != null )
				this.SelectedTool.SharedProps.AppearancesLarge.Appearance.Image = this.imageSelectionControl2.SelectedImage;
		}
		#endregion  imageSelectionControl2_OnImageSelected - (object sender, System.EventArgs e)
		#region  CustomizeDialog_KeyPress - (object sender, System.Windows.Forms.KeyPressEventArgs e)
		private void CustomizeDialog_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{	
			// 13 is Enter and commits the focused field; 27 is Escape and cancels an active tool
			// drag.
			if ( e.KeyChar == 13 )
			{
				if ( this.txtCaption.Focused )
				{
					// update the caption
					this.UpdateSelectedToolCaption();
				}
				else if ( this.txtKey.Focused )
				{
					// update the key
					this.UpdateSelectedToolKey();
				}
				else if ( this.coCategory.Focused )
				{
					// update the category
					this.UpdateSelectedToolCategory( false );
				}
			}
				
				// SSP 4/15/02 BAS CustomizeMode - NA 2002.2
				// Cancel dragging when escape is pressed.
				//
			else if ( e.KeyChar == 27 && this.toolbarsManager.ToolBeingDragged != null )
			{
				this.toolbarsManager.DragToolCancelled( );
			}
		}
		#endregion  CustomizeDialog_KeyPress - (object sender, System.Windows.Forms.KeyPressEventArgs e)

		#endregion EventHandlers

		/// <summary>
		/// LoadVersion changes only when a layout was loaded, and only then is the dialog
		/// reinitialized. The dialog is disposed after that check.
		/// </summary>
		private void cmdLoadSave_Click(object sender, System.EventArgs e)
		{
			CustomizeDialogLoadSave dlg = new CustomizeDialogLoadSave(this.toolbarsManager);

            // JDN 9/7/04 NAS 4.3 Inheritence
            int oldLoadVersion = toolbarsManager.LoadVersion;

			this.ShowDialog(dlg);

            // JDN 9/7/04 NAS 4.3 Inheritence
            if (oldLoadVersion != toolbarsManager.LoadVersion)
                this.ReinitializeDialog();

			// clean up the dialog
			dlg.Dispose();

		}

    }
}
