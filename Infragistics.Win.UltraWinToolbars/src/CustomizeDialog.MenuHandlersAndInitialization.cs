/*
 * Connects the toolbar customize dialog's menus, check boxes, spin editor and lists to a toolbars
 * manager. Context menu items mostly forward to the matching button handlers, while popup handlers
 * enable items from the current selection or from those buttons. The tool, category and toolbar
 * lists are rebuilt and kept in step with the manager through shared helpers, and property change
 * notifications from the manager refresh or reload them. Registry settings and initial field
 * values are applied when the dialog is set up. Design mode shows the tools and categories lists,
 * and run-time use shows the commands tab, so many methods branch on designMode.
 */
#region Using directives
using System;
using System.Globalization;
using System.Security;
using System.Security.Permissions;
using System.ComponentModel;
using Microsoft.Win32;
using System.Configuration.Assemblies;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Shared;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinToolbars.Design;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Design;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinStatusBar;
using System.Drawing;
using System.Windows.Forms;
#endregion
namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary> 
	/// Control that represents the management UI which the end users can use to customize the toolbars.
	/// </summary>
	public partial class CustomizeDialog: System.Windows.Forms.Form,
                    Infragistics.Win.IOwnedForm
	{

        #region Methods

        private void mnuSortCommands_Click(object sender, System.EventArgs e)
        {
            // Toggles the check mark and makes the commands list's sort order follow it.
            this.mnuSortCommands.Checked = !this.mnuSortCommands.Checked;
            this.lstCommands.Sorted = mnuSortCommands.Checked;

            // A list box whose Sorted is turned off keeps its current order, so the category
            // selection handler is run again to refill the commands list in its unsorted order.
            if (!this.mnuSortCommands.Checked)
                lstCategories_SelectedIndexChanged(this.lstCategories, EventArgs.Empty);
        }

        private void mnuSortTools_Click(object sender, System.EventArgs e)
        {
            // Same toggle as the commands menu, applied to the tools list.
            this.mnuSortTools.Checked = !this.mnuSortTools.Checked;
            this.lstTools.Sorted = mnuSortTools.Checked;

            // Turning sorting off reloads the tools list and keeps the current tool selected.
            if (!this.mnuSortTools.Checked)
                ReloadToolsList(this.SelectedTool, true);
        }

        private void mnuCopyTool_Click(object sender, System.EventArgs e)
        {
            // With nothing selected there is nothing to copy.
            if (this.SelectedTool == null)
                return;

            // The clone takes a false argument and gets a new key below before it is added, so it
            // does not collide with the original's key.
            ToolBase newTool = this.SelectedTool.Clone(false);

            if (newTool != null)
            {
                // The localized copy prefix is reused for both the key and the caption.
                string nameBase = Shared.SR.GetString("CustomizeDlgCopyOf");
                string name = string.Empty;

                // A key that already starts with the prefix is not prefixed again;
                // GetUniqueToolName then only adds a number, so copying a tool keyed prefix plus
                // "Save" gives prefix plus "Save1" if that key is free.
                if (newTool.Key.StartsWith(nameBase))
                    name = GetUniqueToolName(newTool.Key);
                else
                    name = GetUniqueToolName(nameBase + newTool.Key);

                // GetUniqueToolName returns an empty string when every numbered name is taken, and
                // then no copy is added.
                if (name != null && name.Length > 0)
                {
                    newTool.Key = name;

                    // A caption gets the prefix only when it is not empty and does not already
                    // carry it.
                    if (!ToolbarsManagerUtilities.IsNullOrEmpty(newTool.SharedProps.Caption) &&
                        !newTool.SharedProps.Caption.StartsWith(nameBase))
                        newTool.SharedProps.Caption = nameBase + newTool.SharedProps.Caption;

                    // The tool is added to the manager before the list is reloaded with it as the
                    // tool to select, and the customizer is told about it last.
                    this.toolbarsManager.Tools.Add(newTool);

                    this.ReloadToolsList(newTool, true);

                    this.toolCustomizer.OnNewToolAdded(newTool);
                }
            }
        }

        private void mnuNewTool_Click(object sender, System.EventArgs e)
        {
            // Runs the New button's handler with the button as sender, so the menu and button
            // behave the same.
            this.cmdNewTool_Click(this.cmdNewTool, EventArgs.Empty);
        }

        private void mnuDeleteTool_Click(object sender, System.EventArgs e)
        {
            // Runs the Delete button's handler with the button as sender.
            this.cmdDeleteTool_Click(this.cmdDeleteTool, EventArgs.Empty);
        }

        private void contextMenuTools_Popup(object sender, System.EventArgs e)
        {
            // No selected tool: copy and delete are both disabled.
            if (this.SelectedTool == null)
            {
                this.mnuCopyTool.Enabled = false;
                this.mnuDeleteTool.Enabled = false;
                return;
            }

            // For an inherited tool, both the Delete button and the Delete menu item are disabled,
            // and the copy item keeps its earlier state.
            if (this.SelectedTool.InheritedResolved)
            {
                this.cmdDeleteTool.Enabled = false;
                this.mnuDeleteTool.Enabled = false;
                return;
            }

            // Any other selected tool can be copied and deleted.
            this.mnuCopyTool.Enabled = true;
            this.mnuDeleteTool.Enabled = true;
        }

        private void contextMenuToolbars_Popup(object sender, System.EventArgs e)
        {
            // The toolbar menu items copy the enabled state of their matching buttons, so those
            // buttons' state must be current when the menu pops up.
            this.mnuDeleteToolbar.Enabled = cmdDeleteToolbar.Enabled;
            this.mnuRenameToolbar.Enabled = cmdRenameToolbar.Enabled;
            this.mnuResetToolbar.Enabled = cmdResetToolbar.Enabled;
        }

        private void mnuNewToolbar_Click(object sender, System.EventArgs e)
        {
            this.cmdNewToolbar_Click(this.cmdNewToolbar, EventArgs.Empty);
        }

        private void mnuRenameToolbar_Click(object sender, System.EventArgs e)
        {
            this.cmdRenameToolbar_Click(this.cmdRenameToolbar, EventArgs.Empty);
        }

        private void mnuDeleteToolbar_Click(object sender, System.EventArgs e)
        {
            this.cmdDeleteToolbar_Click(this.cmdDeleteToolbar, EventArgs.Empty);
        }

        private void mnuResetToolbar_Click(object sender, System.EventArgs e)
        {
            this.cmdResetToolbar_Click(this.cmdResetToolbar, EventArgs.Empty);
        }

        private void contextMenuImport_Popup(object sender, System.EventArgs e)
        { 
            // if the toolbarsmanager has a dockwithincontainer and a mainmenu then
            // the user can import the menu.  Having a dockwithincontainer is necessary
            // because the toolbarsmanager looks for a formMainMenu, to import the menu
            // the form in question need to be the dockwithincontainer
            this.mnuImportMenus.Enabled = (this.toolbarsManager.DockWithinContainer != null && 
                this.toolbarsManager.FormMainMenu != null);
            
            // to import toolbars all that is needed is a dockwithincontainer and
            // docked toolbar controls, because the toolbarsmanager looks for the 
            // same thing when importing
            this.mnuImportToolbars.Enabled = (this.toolbarsManager.DockWithinContainer != null &&
                this.toolbarsManager.FormToolbarControls != null);
        }

        private void mnuImportMenus_Click(object sender, System.EventArgs e)
        {
            // Enabled from the popup handler only when a dock container and a main menu are
            // present.
            this.toolbarsManager.ImportMainMenu();
        }

        private void mnuImportToolbars_Click(object sender, System.EventArgs e)
        {
            // Enabled from the popup handler only when a dock container and toolbar controls are
            // present.
            this.toolbarsManager.ImportToolbarControls();
        }

        private void lstTools_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {

            // Delete key deletes unless the selected tool is inherited; with no selection
            // DeleteTool only disables the Delete button.
            if (e.KeyCode == Keys.Delete && (this.SelectedTool == null || !this.SelectedTool.InheritedResolved))
                this.DeleteTool();
        }

        private void chEnabled_CheckedChanged(object sender, System.EventArgs e)
        {
            // Writes the check box state straight into the selected tool's shared properties.
            SelectedTool.SharedProps.Enabled = chEnabled.Checked;
        }

        private void chVisible_CheckedChanged(object sender, System.EventArgs e)
        {
            // Writes the check box state straight into the selected tool's shared properties.
            SelectedTool.SharedProps.Visible = chVisible.Checked;
        }

        private void spinFloatingToolbarFadeDelay_TextChanged(object sender, System.EventArgs e)
        {
            // Set while the handler itself rewrites the text below, so that rewrite does not run
            // the conversion again.
            if (this.ignoreSpinFadeDelayTextChanged)
                return;
            
            try
            {
                // Text that Convert.ToInt32 cannot parse, such as "abc" or an empty string, throws
                // and falls into the catch.
                this.toolbarsManager.FloatingToolbarFadeDelay = Convert.ToInt32(this.spinFloatingToolbarFadeDelay.Text);
            }
            catch
            {
                // On bad text both the manager's fade delay and the editor's text become 0; the
                // flag stops the text change from re-entering this handler.
                this.toolbarsManager.FloatingToolbarFadeDelay = 0;
                this.ignoreSpinFadeDelayTextChanged = true;
                this.spinFloatingToolbarFadeDelay.Text = "0";
                this.ignoreSpinFadeDelayTextChanged = false;
            }
        }

        private void spinFloatingToolbarFadeDelay_ValueChanged(object sender, System.EventArgs e)
        {
            // The spin editor's value is converted and pushed to the manager on every value
            // change.
            this.toolbarsManager.FloatingToolbarFadeDelay = Convert.ToInt32(this.spinFloatingToolbarFadeDelay.Value);
        }

        private void opSmallImages_CheckedChanged(object sender, System.EventArgs e)
        {
            // Checking one image size option clears the other, which makes the two behave like a
            // radio pair.
            if (this.opSmallImages.Checked)
                this.opLargeImages.CheckState = CheckState.Unchecked;

            // Clearing the other option raises its own CheckedChanged, so ProcessImageSizeChange
            // can run once for each option in a single switch.
            this.ProcessImageSizeChange();
        }

        private void opLargeImages_CheckedChanged(object sender, System.EventArgs e)
        {
            // Mirror of the small images handler.
            if (this.opLargeImages.Checked)
                this.opSmallImages.CheckState = CheckState.Unchecked;

            this.ProcessImageSizeChange();
        }

        private void pnlBasicPropsInner_Resize(object sender, System.EventArgs e)
        {
            // this fixes the problem that you can't have a label and radio buttons
            // in a panel that are centered and have the same Right and LEFT properties, 
            // the radio buttons will always have to be aligned next to each other.
            // Get the width of both radio buttons + the left and right border allowance then center the buttons under the label.
            int buttonsWidth = this.opSmallImages.Width + this.opLargeImages.Width + 5;

            // Buttons wider than the label start at the label's left edge; otherwise they are
            // centred under it. Example: widths 60 and 70 give 135, and a label 200 wide at left
            // 10 puts the small button at 10 + 65 / 2 = 42.
            if (buttonsWidth > this.lblImage.Width)
                this.opSmallImages.Left = lblImage.Left;
            else
                this.opSmallImages.Left = lblImage.Left + (lblImage.Width - buttonsWidth) / 2;

            // The large button follows the small one with a 5 pixel gap, e.g. 42 + 60 + 5 = 107 in
            // the example above.
            this.opLargeImages.Left = this.opSmallImages.Right + 5;
        }
        #endregion //Methods
        
        #region Properties

            #region Public

                /// <summary>
                /// Style library name for the dialog; null is stored as an empty string, matching
                /// the empty default value.
                /// </summary>
                [LocalizedDescription("LD_P_StyleLibraryName")]
                [DefaultValue("")]
                [LocalizedCategory("LC_Appearance")]
                public string StyleLibraryName
                {
                    get
                    { 
                        return this.styleLibraryName; 
                    }
                    set
                    { 
                        if (value == null)
                            value = string.Empty;
                        
                        if ( value != this.styleLibraryName )
                            this.styleLibraryName = value; 
                    }
                }

                /// <summary>
                /// Style set name for the dialog, stored exactly as given, including null.
                /// </summary>
                [LocalizedDescription("LD_P_StyleSetName")]
                [DefaultValue("")]
                [LocalizedCategory("LC_Appearance")]
                public string StyleSetName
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
                /// Whether application styling is used; the declared default is true.
                /// </summary>
                [DefaultValue(true)]
                [LocalizedDescription("LD_P_UseAppStyling")]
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

            #endregion //Public

            #region Private

        /// <summary>
        /// Tool behind the current row of the tools list, or null when nothing is selected, the
        /// index is out of range, or the row is not a ToolWrapper.
        /// </summary>
        private ToolBase SelectedTool
        {
            get
            {
                if (this.lstTools.SelectedIndex < 0)
                    return null;

                // Sub-eleemnts may keep the indices when a tool gets deleted
                if (this.lstTools.SelectedIndex >= this.lstTools.Items.Count)
                    return null;

                // Rows are ToolWrapper objects; the wrapper's Tool is the manager's tool.
                ToolWrapper wrapper = (this.lstTools.Items[this.lstTools.SelectedIndex] as ToolWrapper);

                if (wrapper != null)
                    return wrapper.Tool;

                return null;
            }
        }

        /// <summary>
        /// True only for a selected tool whose exact type is neither ButtonTool nor LabelTool.
        /// </summary>
        private bool SelectedToolHasUniqueProps
        {
            get
            {
                if (this.SelectedTool == null)
                    return false;

                // ButtonTools and LabelTools don't have any unique props
                if ( this.SelectedTool.GetType() == typeof(ButtonTool) 
                    || this.SelectedTool.GetType() == typeof(LabelTool))
                    return false;

                return true;
            }
        }

            #endregion //Private

        #endregion //Properties

        #region Internal Methods

        internal void DisplayToolContextMenu(ToolBase tool, Point point)
        {
            // Shows the menu at a point with no exclusion rectangle and the left-of-rectangle
            // position.
            this.DisplayToolContextMenu(tool, point, Rectangle.Empty, DropDownPosition.LeftOfExclusionRect);
        }

        internal void DisplayToolContextMenu(ToolBase tool, Point point, Rectangle exclusionRect, DropDownPosition dropdownPosition)
        {
            // A null tool shows no menu.
            if ( tool == null )
                return;

			ToolCustomizer.DisplayToolContextMenu(tool, point, exclusionRect, dropdownPosition);
        }

        internal void DragToolStart()
        {
            // we get weird results running the customize dialog with errors
            // disabled and Enter and ESC buttons assigned on the form
            this.AcceptButton = null;
            this.CancelButton = null;
        }

        internal void DragToolEnd()
        {
            // Restores cmdClose as both accept and cancel button, so Enter and Escape close the
            // dialog again; this should follow each DragToolStart.
            this.AcceptButton = cmdClose;
            this.CancelButton = this.cmdClose;
        }
        
        /// <summary>
        /// Determines whether the specified point resides in the bounds defined by the current sub form.
        /// </summary>
        /// <param name="point">Point to check.</param>
        /// <returns><b>True</b> if the point is inside the current sub form, otherwise <b>false</b>.</returns>
        internal bool IsPointInCurrentOpenSubForm(Point point)
        {
            // The point must be in the same coordinates as the sub form's Location; with no open
            // sub form the answer is false.
            if (this.currentOpenSubForm != null)
            {
                Rectangle subFormBounds = new Rectangle(this.currentOpenSubForm.Location, this.currentOpenSubForm.Size);
                return subFormBounds.Contains(point);
            }
            return false;
        }

        internal void OnNewCustomizeToolSelected(ToolBase tool, Point mousePoint)
        {
            // Any edit still in progress is committed to the previously selected tool before the
            // selection moves.
            if (this.activeEditType != ActiveEditType.None)
            {
                switch (this.activeEditType)
                {
                    case ActiveEditType.Caption:
                        this.UpdateSelectedToolCaption();
                        break;
                    case ActiveEditType.Category:
                        // Category and shortcut updates are called with true; caption and key
                        // updates take no argument.
                        this.UpdateSelectedToolCategory(true);
                        break;
                    case ActiveEditType.Key:
                        this.UpdateSelectedToolKey();
                        break;
                    case ActiveEditType.Shortcut:
                        this.UpdateSelectedToolShortcut(true);
                        break;
                }
            }

            // In design mode the clicked tool is selected in the tools list; at run time it is
            // remembered for the commands tab buttons.
            if (this.designMode)
            {
                if (tool != null)
                {
                    // The search uses the root tool, so a tool instance resolves to its row in the
                    // list.
                    int index = CustomizeDialog.FindToolInListBox(tool.SharedProps.RootTool, this.lstTools);
                                                                           
                    // if the tool isn't found in the list switch categories
                    if (index > -1)
                    {
                        this.lstTools.SelectedIndex = index;
                        return;
                    }

                    // The category combo holds items whose DataValue is a CategoryWrapper.
                    CategoryWrapper category = this.coCategories.SelectedItem != null ? this.coCategories.SelectedItem.DataValue as CategoryWrapper : null;

                    // When the tool is not in the current category, the All Commands category is
                    // selected and the tools list is searched again; if it is already selected, or
                    // the tool is still missing, the selection is left unchanged.
                    if (category == null || category.Type != CategoryType.AllCommands)
                    {
                        int categoryLocation = DesignerUtilities.FindCategoryInListControl(CategoryType.AllCommands, string.Empty, this.coCategories);
                        if (categoryLocation > -1)
                        {
                            this.coCategories.SelectedIndex = categoryLocation;
                            index = CustomizeDialog.FindToolInListBox(tool.SharedProps.RootTool, this.lstTools);

                            if (index > -1)
                            {
                                this.lstTools.SelectedIndex = index;
                                return;
                            }
                        }
                    }
                }
            }
            else
            {
                // Point and tool are kept for the Modify Selection and description commands.
                this.selectedCustomizeTool = tool;
                this.selectedCustomizeToolPoint = mousePoint;

                if (tool != null)
                {
                    // A clicked tool replaces any selection in the commands list, so those buttons
                    // act on the tool.
                    this.lstCommands.SelectedIndex = -1;
                    this.cmdModifySelection.Enabled = true;
                    this.cmdCommandDescription.Enabled = true;
                }
                else
                {
                    this.cmdModifySelection.Enabled = false;
                    // Without a tool, the description button stays enabled only while a command is
                    // selected.
                    this.cmdCommandDescription.Enabled = this.lstCommands.SelectedIndex > -1 ? true : false;
                }
            }
        }
        internal void OnToolbarClicked(UltraToolbar clickedToolbar)
        {
            // Selects the first row whose wrapper holds the same toolbar reference; a toolbar not
            // in the list changes nothing.
            for (int i = 0; i < this.lstToolbars.Items.Count; i++)
            {
                ToolbarListWrapper wrapper = this.lstToolbars.Items[i] as ToolbarListWrapper;

                if (wrapper != null && wrapper.Toolbar == clickedToolbar)
                {
                    this.lstToolbars.SelectedIndex = i;
                    break;
                }
            }
        }
        internal void OnToolbarsManagerInitialized(UltraToolbarsManager manager)
        {
            // The manager has been initialized again, so the tools list is rebuilt and the current
            // tool is reselected.
            this.ReloadToolsList(this.SelectedTool, true);
        }
        /// <summary>
        /// Selects the tool's category and then the tool, and returns the tool's index in the tools
        /// list or -1. The tool must not be null because its category is read first.
        /// </summary>
        internal int ReSyncToolAndCategoryLists(ToolBase tool)
        {
            string toolCategory = tool.SharedProps.Category;

            // With no category selected, the first one is selected before searching.
            if (this.coCategories.SelectedIndex < 0)
                this.coCategories.SelectedIndex = 0;

            int selectedCategoryIndex = -1;
            int selectedToolIndex = -1;

            if (toolCategory != null && toolCategory.Length > 0)
            {
                // check of the category exists in the categories list
                selectedCategoryIndex = DesignerUtilities.FindCategoryInListControl(CategoryType.UserDefined, toolCategory, this.coCategories);

                // Layout is suspended while the category and tool lists are rebuilt and resumed in
                // reverse order before returning.
                this.coCategories.SuspendLayout();
                this.lstTools.SuspendLayout();
                this.pgTools.SuspendLayout();

                // if the category doesn't already exist reload the category list and 
                // readd the category, user may have just added this category.
                if (selectedCategoryIndex < 0)
                {
                    // The category may be new, so the combo is cleared and refilled from the
                    // manager; the tool is deselected first so no selection points at a cleared
                    // item.
                    this.coCategories.Items.Clear();

                    // clear the selected tool
                    this.OnToolDeselected();
                    DesignerUtilities.LoadCategoriesIntoControl(this.toolbarsManager, this.coCategories, true, true);

                    selectedCategoryIndex = DesignerUtilities.FindCategoryInListControl(CategoryType.UserDefined, toolCategory, this.coCategories);
                }

                if (selectedCategoryIndex > -1)
                {
                    // Setting the same index raises no change event, so the index is set to -1 and
                    // back to force the tools list to follow the category.
                    if (this.coCategories.SelectedIndex != selectedCategoryIndex)
                        this.coCategories.SelectedIndex = selectedCategoryIndex;
                    else
                    {
                        // ensure the change event gets fired
                        this.coCategories.SelectedIndex = -1;
                        this.coCategories.SelectedIndex = selectedCategoryIndex;
                    }

                    // reselect the tool
                    selectedToolIndex = CustomizeDialog.FindToolInListBox(tool, this.lstTools);

                    // Only this branch also calls OnToolSelected after selecting the tool.
                    if (selectedToolIndex > -1)
                    {
                        this.lstTools.SelectedIndex = selectedToolIndex;
                        this.OnToolSelected();
                    }
                }
                
                this.pgTools.ResumeLayout();
                this.lstTools.ResumeLayout();
                this.coCategories.ResumeLayout();

                return selectedToolIndex;
            }
            else if (toolCategory == null || toolCategory.Length == 0)
            {
                // check the unassigned command category
                selectedCategoryIndex = DesignerUtilities.FindCategoryInListControl(CategoryType.UnassignedCommands, string.Empty, this.coCategories);

                if (selectedCategoryIndex < 0)
                    return -1;

                this.coCategories.SuspendLayout();
                this.lstTools.SuspendLayout();

                // Same forced change event as above, for the unassigned category.
                if (this.coCategories.SelectedIndex != (int)selectedCategoryIndex)
                    this.coCategories.SelectedIndex = (int)selectedCategoryIndex;
                else
                {
                    // ensure the change event is fired
                    this.coCategories.SelectedIndex = -1;
                    this.coCategories.SelectedIndex = (int)selectedCategoryIndex;
                }

                // reselect the tool
                selectedToolIndex = CustomizeDialog.FindToolInListBox(tool, this.lstTools);

                // Here the tool row is selected without calling OnToolSelected.
                if (selectedToolIndex > -1)
                    this.lstTools.SelectedIndex = selectedToolIndex;

                this.lstTools.ResumeLayout();
                this.coCategories.ResumeLayout();

                return selectedToolIndex;
            }

            return -1;
        }

        #endregion //Internal Methods

        #region Private Methods

        private void ApplySettingsFromRegistry()
        {
            try
            {
                // We're storing the customize dialog info under the CustomizeDialog subkey.
                string userName = Microsoft.Win32.Registry.CurrentUser.Name;
                // The permission is asserted for the current user hive's name before the key is
                // opened or created.
                RegistryPermission regPerm = new RegistryPermission(RegistryPermissionAccess.AllAccess, userName);
                regPerm.Assert();

                // CreateSubKey opens the key if it exists and creates it otherwise.
                RegistryKey dialogHive = Registry.CurrentUser.CreateSubKey(REG_KEY);

                if (dialogHive != null)
                {
                    // Location is restored from DialogX and DialogY, keeping the current position
                    // for any missing value.
                    this.Location = new Point(Convert.ToInt32(dialogHive.GetValue("DialogX", this.Location.X)), Convert.ToInt32(dialogHive.GetValue("DialogY", this.Location.Y)));

                    // Doesn't make sense to restore dialog's width, height and splitter position when not
                    // in design mode because dialog's size is fixed at design mode and what's visible
                    // depends on what's selected at design time, so only doing it when in design mode.
                    // 
                    if ( this.designMode )
                    {
                        // Missing values fall back to a 440 by 488 size and to the current
                        // splitter positions.
                        this.Size = new Size(Convert.ToInt32(dialogHive.GetValue("DialogWidth", 440)), Convert.ToInt32(dialogHive.GetValue("DialogHeight", 488)));

                        this.spTools.SplitPosition = Convert.ToInt32(dialogHive.GetValue("ToolsSplitterPosition",this.spTools.SplitPosition));
                        this.spToolbars.SplitPosition = Convert.ToInt32(dialogHive.GetValue("ToolbarsSplitterPosition",this.spToolbars.SplitPosition));

                        // True, or a missing value, selects the first properties tab; false
                        // selects the second.
                        bool tabIsBasicProps = Convert.ToBoolean(dialogHive.GetValue("BasicProps",true));

                        if (tabIsBasicProps)
                            this.tabProps.SelectedTab = this.tabProps.Tabs[0];
                        else
                            this.tabProps.SelectedTab = this.tabProps.Tabs[1];

                        mnuSortTools.Checked = Convert.ToBoolean(dialogHive.GetValue("SortTools", this.mnuSortTools.Checked));
                        this.lstTools.Sorted = mnuSortTools.Checked;
                    }
                    else
                    {
                        // Outside design mode only the commands sort setting is restored.
                        mnuSortCommands.Checked = Convert.ToBoolean(dialogHive.GetValue("SortCommands",this.mnuSortCommands.Checked));
                        this.lstCommands.Sorted = this.mnuSortCommands.Checked;
                    }
                }
            }
            catch
            {
            }
        }

        private void DeleteTool()
        {
            // With no selection, the Delete button is disabled and nothing is deleted.
            if (this.SelectedTool == null)
            {
                this.cmdDeleteTool.Enabled = false;
                return;
            }

            string titleText = Shared.SR.GetString("CustomizeConfirmToolDelete", this.SelectedTool.Key);

            // Deletion happens only after the user confirms with OK.
            DialogResult result = MessageBox.Show(this, titleText, Shared.SR.GetString("CustomizeConfirmToolDeleteTitle"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

            if (result == DialogResult.OK)
            {
                // Also close the popup if it's a popup tool and it's popped up.
                // 
                if ( this.SelectedTool is PopupToolBase )
                    ((PopupToolBase)this.SelectedTool).ClosePopup( );

                // The tool leaves the manager before its row leaves the list, and the popup menu
                // designer, if present, is told about it.
                this.toolbarsManager.Tools.Remove(this.SelectedTool);
                if (this.popupMenuDesigner != null)
                    this.popupMenuDesigner.OnToolDeleted(this.SelectedTool);

                int index = this.lstTools.SelectedIndex;
                lstTools.Items.RemoveAt(this.lstTools.SelectedIndex);

                // The next row takes the deleted row's place. Example: deleting row 2 of 5 leaves
                // 4 rows and selects row 2; deleting row 4 of 5 selects row 3; an emptied list has
                // no selection.
                if (index + 1 <= this.lstTools.Items.Count)
                    this.lstTools.SelectedIndex = index;
                else if (this.lstTools.Items.Count > 0)
                        this.lstTools.SelectedIndex = this.lstTools.Items.Count - 1;
            }
        }

        /// <summary>
        /// Finds a tool's row by key, not by reference, so any tool with the same key matches;
        /// returns -1 for a null tool or no match.
        /// </summary>
        private static int FindToolInListBox(ToolBase tool, ListBox listBox)
        {
            if (tool == null)
                return -1;

            for (int i = 0; i < listBox.Items.Count; i++)
            {
                ToolWrapper wrapper = null;

                wrapper = listBox.Items[i] as ToolWrapper;

                // string.Equals here is an ordinal, case-sensitive comparison.
                if (wrapper != null && wrapper.Tool.Key.Equals(tool.Key))
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// Finds a toolbar's row in the toolbars list using Equals; returns -1 for a null toolbar
        /// or no match.
        /// </summary>
        private int FindToolbarInToolbarList(UltraToolbar toolbar)
        {
            if (toolbar == null)
                return -1;

            for (int i = 0; i < this.lstToolbars.Items.Count; i++)
            {
                ToolbarListWrapper wrapper = null;

                wrapper = this.lstToolbars.Items[i] as ToolbarListWrapper;

                if (wrapper != null && wrapper.Toolbar.Equals(toolbar))
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// Returns baseName when no tool has that key, or else baseName with the first free number
        /// from 1 to 4999 added; returns an empty string when all are taken.
        /// </summary>
        private string GetUniqueToolName(string baseName)
        {
            if (baseName != null && baseName.Length > 0)
            {
                if (false == this.toolbarsManager.Tools.Exists(baseName))
                    return baseName;
            }

            // A null or empty baseName falls through to the loop, where null concatenates as
            // empty, giving names such as "1".
            string newBaseName = baseName;

            for (int i = 1; i < 5000; i++)
            {
                // Example: with "Save" and "Save1" both taken, the loop returns "Save2".
                if (false == this.toolbarsManager.Tools.Exists(newBaseName + i.ToString()))
                    return newBaseName = newBaseName + i.ToString();
            }

            return string.Empty;
        }

        private void InitDialogFields()
        {
            // The two image selection controls get the same manager and differ only in the third
            // argument.
            this.imageSelectionControl1.Initialize(this.toolbarsManager, null, true, null);
            this.imageSelectionControl2.Initialize(this.toolbarsManager, null, false, null);

            // init the shortcut list
            this.InitShortcutsList();
            // Each list loads from the manager; the categories and tools lists fill only in design
            // mode, and the commands tab fills only at run time.
            this.InitToolbarList(null);
            this.InitCategoryAndToolsLists();
            this.InitCommandsTabFields();
            this.InitOptionsTabFields();

            // set these here because we don't know, at design time what they will be
            this.mnuSortCommands.Text = Shared.SR.GetString("CustomizeDialogContextMenuSortCommandsLiteral");
            this.mnuSortTools.Text = Shared.SR.GetString("CustomizeDialogContextMenuSortToolsLiteral"); 
        }

        private void InitToolbarList(UltraToolbar toolbarToSelect)
        {
            try
            {
                // The flag marks the rebuild so handlers can tell it apart from a user change; the
                // finally block clears it even if loading throws.
                this.loadingToolbarList = true;
                this.lstToolbars.BeginUpdate();
                this.lstToolbars.SelectedIndex = -1;
                this.lstToolbars.Items.Clear();

                foreach(UltraToolbar toolbar in this.toolbarsManager.Toolbars)
                {
                    // Design mode lists every toolbar; at run time only toolbars with
                    // ShowInToolbarList are listed.
                    if (this.designMode || toolbar.ShowInToolbarList)
                    {
						// Hidden by mdi merge toolbars should not be shown, nor merge toolbars without an underlying toolbar.
						if (!this.designMode && (toolbar.IsHiddenByMdiMerge || (toolbar.IsMdiMergeToolbar && toolbar.UnderlyingToolbar == null)))
							continue;

						// ToolbarListWrapper will override ToString() to display Toolbar Label
                        ToolbarListWrapper newObj = new ToolbarListWrapper(toolbar);
                        // Each row's check box shows whether its toolbar is visible.
                        this.lstToolbars.Items.Add(newObj, (toolbar.Visible ? CheckState.Checked : CheckState.Unchecked));
                    }
                }

                // The requested toolbar is selected if given, otherwise the first row; an empty
                // list gets no selection.
                if (this.lstToolbars.Items.Count > 0)
                {
                    if (toolbarToSelect != null)
                        this.SelectToolbarInToolbarList(toolbarToSelect, true);
                    else
                        this.lstToolbars.SelectedIndex = 0;
                }
            }
            finally
            {
                this.loadingToolbarList = false;

                try
                {
                    // Exceptions from EndUpdate are ignored so they cannot replace an error raised
                    // while loading.
                    this.lstToolbars.EndUpdate();
                }
                catch {}
            }
        }

        private void InitCategoryAndToolsLists()
        {
            // Only design mode shows the category combo and tools list.
            if (!this.designMode)
                return;
            
            this.coCategories.Items.Clear();
            this.lstTools.Items.Clear();

            DesignerUtilities.LoadCategoriesIntoControl(this.toolbarsManager, this.coCategories, true, true);
            // The All Commands category starts out selected.
            this.coCategories.SelectedIndex = DesignerUtilities.FindCategoryInListControl(CategoryType.AllCommands, string.Empty, this.coCategories);  
        }

        /// <summary>
        /// Initializes the controls on the Commands Tab
        /// </summary>
        private void InitCommandsTabFields()
        {
            // Only run time shows the commands tab, so design mode leaves it empty.
            if (this.designMode)
                return;

            this.lstCategories.Items.Clear();
            this.lstCommands.Items.Clear();

            DesignerUtilities.LoadCategoriesIntoControl(this.toolbarsManager, this.lstCategories, true, true);
            // The first category starts out selected, and the list is assumed not to be empty.
            this.lstCategories.SelectedIndex = 0;  
        }

        /// <summary>
        /// Initializes the controls on the Options Tab
        /// </summary>
        private void InitOptionsTabFields()
        {
            bool showAlwaysShowFullMenus = true;

            // if the style properties override this one, don't show it
            if (StyleUtils.GetResolutionOrder(this.toolbarsManager).UseStyleBefore)
            {
                object val = this.toolbarsManager.ComponentRole.GetProperty("AlwaysShowMenusExpanded");

                if (val is DefaultableBoolean)
                    showAlwaysShowFullMenus = ((DefaultableBoolean)val) == DefaultableBoolean.Default;
            }

            if (!showAlwaysShowFullMenus)
            {
                this.chAlwaysShowFullMenus.Visible = false;
                this.chShowFullMenusAfterShortDelay.Visible = false;
            }
            else
            {
                this.chAlwaysShowFullMenus.Checked = this.toolbarsManager.AlwaysShowMenusExpandedResolved;
                
                // A positive delay checks the short delay box; otherwise it keeps its designed
                // state.
                if (this.toolbarsManager.ShowFullMenusDelay > 0)
                    this.chShowFullMenusAfterShortDelay.Checked = true;
            }

            this.chLargeIconsOnMenus.Checked = this.toolbarsManager.UseLargeImagesOnMenu;
            this.chLargeIconsOnToolbars.Checked = this.toolbarsManager.UseLargeImagesOnToolbar;
            this.chFontNamesInFont.Checked = this.toolbarsManager.ShowFontNamesInFont;
            this.chShowToolTips.Checked = this.toolbarsManager.ShowToolTips;
            this.chShowShortcutKeys.Checked = this.toolbarsManager.ShowShortcutsInToolTips;

            // if the value is over 9999999, you'll get an "Invalid Mask" error
            // so set the mask to accept the value.
            if (this.toolbarsManager.FloatingToolbarFadeDelay > 9999999)
            {
                this.spinFloatingToolbarFadeDelay.MaskInput = "nnnnnnnnn";
            }

            // This assignment can raise the spin editor's ValueChanged, whose handler writes the
            // value back to the manager.
            this.spinFloatingToolbarFadeDelay.Value = this.toolbarsManager.FloatingToolbarFadeDelay;

            // Entries are added in a fixed order, because the animation style's integer value is
            // used as the index below.
            this.coMenuAnimations.Items.Add(Shared.SR.GetString("CustomizeMenuAnimationNone"));
            this.coMenuAnimations.Items.Add(Shared.SR.GetString("CustomizeMenuAnimationRandom"));
            this.coMenuAnimations.Items.Add(Shared.SR.GetString("CustomizeMenuAnimationUnfold"));
            this.coMenuAnimations.Items.Add(Shared.SR.GetString("CustomizeMenuAnimationSlide"));
            this.coMenuAnimations.Items.Add(Shared.SR.GetString("CustomizeMenuAnimationFade"));
            this.coMenuAnimations.SelectedIndex = (int)this.toolbarsManager.MenuAnimationStyle;
        }

        private void InitShortcutsList()
        {
            // One ShortcutWrapper is added for each Shortcut value, in the order Enum.GetValues
            // returns them.
            Array shortcuts = (Array)Enum.GetValues(typeof(Shortcut));

            for (int i = 0; i < shortcuts.GetLength(0); i++)
            {
                this.coShortcut.Items.Add(new ShortcutWrapper((Shortcut)shortcuts.GetValue(i)));
            }

            // The first entry starts out selected.
            this.coShortcut.SelectedIndex = 0;
        }

        private void OnDrawItem(object sender, DrawItemEventArgs e)
        {
            // Owner drawing is handed to DesignerUtilities with the manager and this dialog.
            DesignerUtilities.ProcessDrawItem(this.toolbarsManager, this, sender, e);
        }

        private void OnMeasureItem(object sender, MeasureItemEventArgs e)
        {
            // Item measuring is handed to DesignerUtilities the same way as drawing.
            DesignerUtilities.ProcessMeasureItem(this.toolbarsManager, this, sender, e);
        }

        private void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            // PropChange is fired even when the tool's category is set to Undefined, so
            // check the tool's catgory for the value rather than the object name
            PropChangeInfo subPropChange1 = propChange.FindPropId(PropertyIds.Category);
            if (subPropChange1 != null)
            {
                // While the flag is set, the handler returns at once, so no later property in this
                // change is handled either.
                if (ignoreCategoryPropChange)
                    return;

                ToolBase selectedTool = this.SelectedTool;

                // The tool's category is compared with the combo text ignoring case; only a real
                // difference resyncs the lists.
                if (selectedTool != null && string.Compare(selectedTool.SharedProps.Category, this.coCategories.Text, true, CultureInfo.CurrentCulture) != 0)
                {
                    int newToolIndex = ReSyncToolAndCategoryLists(selectedTool);
                    // A -1 result clears the tool selection before focus returns to the tools
                    // list.
                    this.lstTools.SelectedIndex = newToolIndex;
                    ToolbarsManagerUtilities.FocusControl(lstTools);
                }
            }

            // show tool captions in the toollist, pretty much need to watch this event in general
            PropChangeInfo subPropChange2 = propChange.FindPropId(PropertyIds.Text);

            if (subPropChange2 != null)
            {
                // we need neither a resync nor resort know since the text changing doesn't impact
                // either.
                this.lstTools.Refresh();
            }

            subPropChange2 = propChange.FindPropId(PropertyIds.CustomizerCaption);
            if (subPropChange2 != null)
            {
                // Caption, customizer caption and key changes reload the whole tools list, keeping
                // the current tool selected.
                ReloadToolsList(this.SelectedTool, true);
            }

            subPropChange2 = propChange.FindPropId(PropertyIds.Caption);
            if (subPropChange2 != null)
            {
                ReloadToolsList(this.SelectedTool, true);
            }

            subPropChange2 = propChange.FindPropId(PropertyIds.Key);
            if (subPropChange2 != null)
            {
                ReloadToolsList(this.SelectedTool, true);
            }
            
            subPropChange2 = propChange.FindPropId(PropertyIds.Visible);
            if (subPropChange2 != null)
            {
                // While this flag is set, the rest of the handler is skipped as well.
                if (ignoreToolbarVisiblePropChange)
                    return;

                // Source is only treated as a toolbar; any other source gives null, which
                // FindToolbarInToolbarList turns into -1.
                UltraToolbar toolbar = subPropChange2.Source as UltraToolbar;

                // The check box updated is the one on the toolbar's own row.
                int toolbarIndex = this.FindToolbarInToolbarList(toolbar);
                if (toolbarIndex > -1)
                    this.lstToolbars.SetItemChecked(toolbarIndex, toolbar.Visible);
                    
            }

            subPropChange2 = propChange.FindPropId(PropertyIds.IsMainMenuBar);
            if (subPropChange2 != null)
            {
                UltraToolbar toolbar = subPropChange2.Source as UltraToolbar;

                // For a main menu bar, the check box set is the one on the currently selected row.
                if (toolbar != null && toolbar.IsMainMenuBar)
                    this.lstToolbars.SetItemChecked(this.lstToolbars.SelectedIndex, toolbar.Visible);
            }

            subPropChange2 = propChange.FindPropId(PropertyIds.Text);
            if (subPropChange2 != null)
            {
                // Text changes on a toolbar repaint the toolbars list so row labels update.
                UltraToolbar toolbar = subPropChange2.Source as UltraToolbar;
                if (toolbar != null)
                    this.lstToolbars.Refresh();
            }

            subPropChange2 = propChange.FindPropId(PropertyIds.DropDownArrowStyle);
            if (subPropChange2 != null)
            {
                // Arrow style and appearance data changes only change how rows are drawn, so a
                // repaint is enough.
                this.lstTools.Refresh();
            }

            subPropChange2 = propChange.FindPropId(Infragistics.Win.AppearancePropIds.Data);
            if (subPropChange2 != null)
            {
				// refresh the listtools list item
                this.lstTools.Refresh();
			}
        }
        #endregion // Private Methods

        #region Event Handlers
        private void OnToolContextMenuClick( object sender, ToolClickEventArgs e )
        {
            // The popup menu designer's lists are refreshed only when that designer exists and its
            // tab, keyed "PopupMenuDesigner", is the selected main tab.
            if ( null != this.popupMenuDesigner 
                && null != ((Infragistics.Win.UltraWinTabControl.UltraTabControlBase)this.tabMain).SelectedTab && "PopupMenuDesigner".Equals( ((Infragistics.Win.UltraWinTabControl.UltraTabControlBase)this.tabMain).SelectedTab.Key ) )
                this.popupMenuDesigner.RefreshLists( );

            // Any subscribed handler is then raised with the dialog as sender and empty event
            // arguments.
            if ( null != this.toolContextMenuClickHandler )
                this.toolContextMenuClickHandler( this, EventArgs.Empty ); 
        }
        #endregion // Event Handlers
	}
}
