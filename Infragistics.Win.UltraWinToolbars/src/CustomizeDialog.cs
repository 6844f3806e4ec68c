/*
 * Builds and prepares the dialog in which a user edits an UltraToolbarsManager's toolbars, tools,
 * commands and options. The constructor asserts the full-trust permission set, creates the two
 * image selection controls, and runs InitializeComponent. It then fills in every caption and
 * accessible name, and stores the manager and the design-mode flag. Next it matches the fade-delay
 * spin editor to the manager's resolved style, binds both tool property grids to the manager, and
 * chooses border style and size limits. OnLoad copies the app-styling fields into the form's
 * styler before the Load event and then synchronizes role settings on the child controls. Dispose
 * unhooks the toolbar grid's selection and disposes the tool customizer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.AppStyling.Runtime;
using Infragistics.Win.Misc;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Dialog used to customize the toolbars, tools and options of an UltraToolbarsManager.
	/// </summary>
	public partial class CustomizeDialog : System.Windows.Forms.Form, IOwnedForm
	{
		internal const string REG_KEY	= @"Software\Infragistics\UltraWinToolbars\CustomizeDialog";
		private UltraToolbarsManager	toolbarsManager = null;
		/// <summary>
		/// Starts as true but is always overwritten by the constructor argument. It is read again
		/// in Dispose to decide whether to unhook the tool list's Resize handler.
		/// </summary>
		private bool					designMode = true;
		private bool					ignoreCategoryPropChange = false;
        private bool           ignoreToolbarVisiblePropChange = false;
		private ToolBase				selectedCustomizeTool = null;
		private Point					selectedCustomizeToolPoint = Point.Empty;
		private ListBox					listBoxThatStartedToolDrag = null;
		private Form					currentOpenSubForm = null;
		private bool					ignoreCategoryComboIndexChanged = false;
		private bool					ignoreSpinFadeDelayTextChanged = false;
		/// <summary>
		/// Read in OnLoad. When it is true the styler's ApplyAppStyling is On, otherwise Off, and
		/// the same value is passed to the child role synchronization.
		/// </summary>
		private bool					useAppStyling = false;
		/// <summary>
		/// Starts at None.
		/// </summary>
		private ActiveEditType			activeEditType = ActiveEditType.None;
		private bool					loadingToolbarList = false;
		private Infragistics.Win.UltraWinToolbars.Design.PopupMenuDesignerControl popupMenuDesigner = null;
		/// <summary>
		/// Empty until set elsewhere. OnLoad copies it into the styler's DefaultStyleLibraryName
		/// and passes it to the child role synchronization.
		/// </summary>
		private string					styleLibraryName = string.Empty;
        /// <summary>
        /// Empty until set elsewhere. OnLoad copies it into the styler's DefaultStyleSetName.
        /// </summary>
        private string                  styleSetName = string.Empty;
		private Infragistics.Shared.SubObjectPropChangeEventHandler subObjectPropChangeHandler = null;
		private Infragistics.Win.Misc.UltraLabel label2;
		private Infragistics.Win.Misc.UltraLabel label3;
		private Infragistics.Win.Misc.UltraLabel label7;
		private Infragistics.Win.Misc.UltraButton cmdClose;
		private System.Windows.Forms.ListBox lstCategories;
		private Infragistics.Win.Misc.UltraLabel label8;
		private System.Windows.Forms.Panel pnlTools;
		private Infragistics.Win.Misc.UltraButton cmdKeyboard;
		private Infragistics.Win.Misc.UltraButton cmdCommandDescription;
		private Infragistics.Win.Misc.UltraButton cmdModifySelection;
		private Infragistics.Win.Misc.UltraButton cmdResetUsageData;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor coMenuAnimations;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chLargeIconsOnMenus;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chAlwaysShowFullMenus;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chShowFullMenusAfterShortDelay;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chFontNamesInFont;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chShowToolTips;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chShowShortcutKeys;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chLargeIconsOnToolbars;
		private Infragistics.Win.Misc.UltraButton cmdDeleteTool;
		private Infragistics.Win.Misc.UltraButton cmdNewTool;
		private System.Windows.Forms.ListBox lstCommands;
		private System.Windows.Forms.Panel pnlCategoriesAndTools;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor coCategories;
		private System.Windows.Forms.ToolTip toolTip1;
        private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ListBox lstTools;
		private System.Windows.Forms.Splitter spTools;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel pnlBasicProps;
		private System.Windows.Forms.Panel pnlBasicPropsInner;
		private System.Windows.Forms.TextBox txtCaption;
		private Infragistics.Shared.UltraPropPagePropertyGrid pgUniqueToolProps;
		private Infragistics.Win.Misc.UltraLabel lblUniqueToolProps;
		private Infragistics.Win.Misc.UltraLabel label10;
		private Infragistics.Win.Misc.UltraLabel label13;
		private System.Windows.Forms.TextBox txtKey;
		private Infragistics.Win.Misc.UltraLabel label14;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor coShortcut;
		private Infragistics.Win.Misc.UltraLabel lblCaption;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor coCategory;
		private Infragistics.Win.Misc.UltraLabel label11;
		private System.Windows.Forms.ContextMenu contextMenuCommands;
		private System.Windows.Forms.MenuItem mnuSortCommands;
		private System.Windows.Forms.MenuItem mnuSortTools;
		private System.Windows.Forms.ContextMenu contextMenuTools;
		private Infragistics.Win.Misc.UltraLabel lblEnabledVisible;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chEnabled;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chVisible;
		private Infragistics.Win.Misc.UltraLabel lblFloatingToolbarFadeDelay;
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor spinFloatingToolbarFadeDelay;
		private Infragistics.Win.Misc.UltraLabel lblMilliseconds;
		private ImageSelectionControl imageSelectionControl2;
		private ImageSelectionControl imageSelectionControl1;
		private Infragistics.Win.Misc.UltraLabel lblSelectedToolType;
		private System.Windows.Forms.MenuItem mnuCopyTool;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem mnuDeleteTool;
		private System.Windows.Forms.ContextMenu contextMenuToolbars;
		private System.Windows.Forms.MenuItem mnuNewTool;
		private System.Windows.Forms.MenuItem mnuNewToolbar;
		private System.Windows.Forms.MenuItem mnuRenameToolbar;
		private System.Windows.Forms.MenuItem mnuDeleteToolbar;
		private System.Windows.Forms.MenuItem mnuResetToolbar;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel pnlToolbars2;
		private Infragistics.Win.Misc.UltraButton cmdNewToolbar;
		private Infragistics.Win.Misc.UltraButton cmdResetToolbar;
		private Infragistics.Win.Misc.UltraButton cmdRenameToolbar;
		private Infragistics.Win.Misc.UltraButton cmdDeleteToolbar;
		private Infragistics.Win.Misc.UltraButton cmdLoadSave;
		private System.Windows.Forms.Panel pnlToolbars;
		private Infragistics.Shared.UltraPropPagePropertyGrid pgToolbars;
		private System.Windows.Forms.Splitter spToolbars;
		private System.Windows.Forms.CheckedListBox lstToolbars;
		private Infragistics.Win.Misc.UltraLabel label1;
		private System.Windows.Forms.ContextMenu contextMenuImport;
		private System.Windows.Forms.MenuItem mnuImportMenus;
		private System.Windows.Forms.MenuItem mnuImportToolbars;
		private Infragistics.Win.Misc.UltraButton cmdImport;
		internal Infragistics.Win.Misc.UltraLabel lblForSizingMinWidthWhenUsingLargeFonts;
		internal Infragistics.Win.Misc.UltraLabel lblForSizingMinHeightWhenUsingLargeFonts;
		private Panel pnlSmallImages;
		private Panel pnlLargeImages;
		private UltraCheckEditor opSmallImages;
		private UltraCheckEditor opLargeImages;
		private UltraLabel lblImage;
		private UltraLabel lblInheritedToolWarning;
		private UltraLabel lblInheritedToolbarWarning;
		private UltraButton cmdRearrangeCommands;
		private UltraLabel lblSelectedCommand;
		/// <summary>
		/// Disposal is guarded by a null check and the field is cleared afterwards, so the dialog
		/// can be disposed whether or not a customizer was ever created.
		/// </summary>
		private CustomizeDialog.CustomizerDialogCustomizer toolCustomizer;
		/// <summary>
		/// These saved selection modes, one per list box including lastSelectModeToolbars, are
		/// recorded by StoreListboxSelectionModes at the end of the constructor.
		/// </summary>
		private SelectionMode lastSelectModeCategories;
		private SelectionMode lastSelectModeCommands;
		private SelectionMode lastSelectModeTools;
		private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl4;
		private Infragistics.Win.UltraWinTabControl.UltraTabControl tabMain;
		private Infragistics.Win.AppStyling.Runtime.InboxControlStyler inboxControlStyler1;
		private Infragistics.Win.UltraWinTabControl.UltraTabControl tabProps;
		private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage2;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl5;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl6;
		private Infragistics.Shared.UltraPropPagePropertyGrid pgTools;
		private Infragistics.Win.Misc.UltraGroupBox grpPersonalized;
		private Infragistics.Win.Misc.UltraGroupBox grpOther;
		private SelectionMode lastSelectModeToolbars;
        private EventHandler eventHandler1;
        private EventHandler eventHandler2;
		#region Constructor

		/// <summary>
		/// Creates a new instance of CustomizeDialog.
		/// </summary>
		/// <param name="toolbarsManager">The toolbars manager being customized.</param>
		/// <param name="designMode">True if the dialog is shown at design time.</param>
		internal CustomizeDialog( UltraToolbarsManager toolbarsManager, bool designMode )
		{
			// Request full trust
			System.Security.PermissionSet set = System.Security.Policy.PolicyLevel.CreateAppDomainLevel( ).GetNamedPermissionSet( "FullTrust" );

			// Assert stops the permission stack walk at this frame for the permissions in the set.
			// Demands made by the code below then succeed without checking callers further up. The
			// assertion lasts only until the constructor returns.
			set.Assert();

			// These two controls are created before InitializeComponent runs, so any setup
			// InitializeComponent performs on these fields finds real instances rather than null.
			this.imageSelectionControl1	= new ImageSelectionControl();
			this.imageSelectionControl2	= new ImageSelectionControl();
			
			// Every later step writes to controls created here, so nothing that touches a control
			// can move above this call.
			InitializeComponent();

			// This must follow InitializeComponent because it dereferences the tab controls,
			// labels, buttons and menu items it creates.
			InitializeDialogStrings();

			// This raises the spin editor's upper bound to the largest int, so the only cap on the
			// fade delay is the range of the type.
			this.spinFloatingToolbarFadeDelay.MaxValue = int.MaxValue;

			// Nothing here checks the argument. A null manager throws a NullReferenceException at
			// the StyleResolved switch just below.
			this.toolbarsManager	= toolbarsManager;
			this.designMode			= designMode;

			// set the appropriate appearance for the floating toolbar fade delay spin box
			//
			switch ( this.toolbarsManager.StyleResolved )
			{
				// Each of the five listed styles maps to the display style of the same name. Any
				// other resolved style leaves the spin editor's DisplayStyle as
				// InitializeComponent left it.
				case ToolbarStyle.Office2000:
					this.spinFloatingToolbarFadeDelay.DisplayStyle = EmbeddableElementDisplayStyle.Office2000;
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

			// Both property grids get the manager before any tool is shown in them, and this
			// relies on the manager having been stored first.
			this.pgTools.Initialize( this.toolbarsManager );
			this.pgUniqueToolProps.Initialize( this.toolbarsManager );

			this.MaximizeBox = true;	// we need this set true, and it's reset to false below
			this.MinimizeBox = true;	// same as above
			this.ControlBox = true;
			

			// At design time the dialog is a resizable tool window. At run time it is a fixed
			// dialog whose border cannot be dragged.
			if ( designMode )
				this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			else
				this.FormBorderStyle = FormBorderStyle.FixedDialog;

			// not enough room in the dialog box for the maximize box - remove
			this.MaximizeBox = false;
			
			// not enough room in the dialog box for the minimize box - remove
			this.MinimizeBox = false;

			// The 384 by 374 pixel floor is applied only when IsFullTrust is false. Under full
			// trust, MinimumSize keeps whatever value it had before.
			if ( !this.IsFullTrust  )	// code access security stops users from resizing the form via dragging its borders, so we need to set the minimum size
				this.MinimumSize	= new System.Drawing.Size( 384, 374 );


			// store the initial selection modes of all of the listboxes so we
			// can set them back before finishing dragging and dropping
			this.StoreListboxSelectionModes();
		}

		#endregion Constructor

		#region InitializeDialogStrings

		/// <summary>
		/// Initializes the strings for all items in the dialog.
		/// </summary>
		private void InitializeDialogStrings()
		{		

			// "Toolbars", "Commands", "Tools" and "Options", like "Basic Props" and "All Props" on
			// tabProps, are tab keys used only for lookup. Assigning Text changes the visible
			// caption but not the key, so the same keys still work in the accessibility block
			// below.
			this.tabMain.Tabs["Toolbars"].Text							= SR.GetString("CustomizeDialog_Toolbars");
			this.label1.Text											= SR.GetString("CustomizeDialog_ToolbarsList");
			this.cmdNewToolbar.Text										= SR.GetString("CustomizeDialog_New");
			this.cmdResetToolbar.Text									= SR.GetString("CustomizeDialog_ResetAmp");
			this.cmdRenameToolbar.Text									= SR.GetString("CustomizeDialog_RenameAmp");
			this.cmdImport.Text											= SR.GetString("CustomizeDialog_Import");
			this.cmdDeleteToolbar.Text									= SR.GetString("CustomizeDialog_Delete");
			// The key "CustomizeDialog_Delete" feeds three controls: the toolbar Delete button,
			// the toolbar context-menu item and the tool Delete button. Changing that one resource
			// string changes all three.
			mnuDeleteToolbar.Text										= SR.GetString("CustomizeDialog_Delete");
			cmdDeleteTool.Text											= SR.GetString("CustomizeDialog_Delete");
			this.cmdLoadSave.Text										= SR.GetString("CustomizeDialog_LoadSave");
			this.mnuNewToolbar.Text										= SR.GetString("CustomizeDialog_NewToolbar");
			this.mnuRenameToolbar.Text									= SR.GetString("CustomizeDialog_Rename");
			this.mnuResetToolbar.Text									= SR.GetString("CustomizeDialog_ResetMidAmp");
			this.tabMain.Tabs["Commands"].Text							= SR.GetString("CustomizeDialog_Commands");
			this.mnuSortCommands.Text									= SR.GetString("CustomizeDialog_SortCommands");
			this.lblSelectedCommand.Text								= SR.GetString("CustomizeDialog_SelectedCommand");
			this.cmdModifySelection.Text								= SR.GetString("CustomizeDialog_ModifySelection");
			this.cmdCommandDescription.Text								= SR.GetString("CustomizeDialog_Description");
			this.cmdRearrangeCommands.Text								= SR.GetString("CustomizeDialog_RearrangeCommands");
			this.label3.Text											= SR.GetString("CustomizeDialog_CommandsEndAmp");
			this.label2.Text											= SR.GetString("CustomizeDialog_CategoriesMidAmp");
			this.tabMain.Tabs["Tools"].Text								= SR.GetString("CustomizeDialog_Tools");
			// These keys contain spaces and must match the tabProps keys exactly, character for
			// character.
			this.tabProps.Tabs["Basic Props"].Text						= SR.GetString("CustomizeDialog_BasicProps");
			this.opSmallImages.Text										= SR.GetString("CustomizeDialog_SmallImage");
			this.opLargeImages.Text										= SR.GetString("CustomizeDialog_LargeImage");
			this.chEnabled.Text											= SR.GetString("CustomizeDialog_Enabled");
			this.label10.Text											= SR.GetString("CustomizeDialog_Caption");
			this.lblImage.Text											= SR.GetString("CustomizeDialog_Image");
			this.lblCaption.Text										= SR.GetString("CustomizeDialog_CaptionCategoryKey");
			this.lblUniqueToolProps.Text								= SR.GetString("CustomizeDialog_QuestionProperties");
			this.label13.Text											= SR.GetString("CustomizeDialog_Key");
			this.label11.Text											= SR.GetString("CustomizeDialog_Category");
			this.lblEnabledVisible.Text									= SR.GetString("CustomizeDialog_EnabledVisible");
			this.label14.Text											= SR.GetString("CustomizeDialog_Shortcut");
			this.chVisible.Text											= SR.GetString("CustomizeDialog_Visible");
			this.tabProps.Tabs["All Props"].Text						= SR.GetString("CustomizeDialog_AllProps");
			// The text here is assigned to the tools property grid itself, not to a label beside
			// it.
			this.pgTools.Text											= SR.GetString("CustomizeDialog_PgTools");
			this.mnuNewTool.Text										= SR.GetString("CustomizeDialog_NewTool");
			this.mnuCopyTool.Text										= SR.GetString("CustomizeDialog_CreateCopyOfTool");
			this.mnuDeleteTool.Text										= SR.GetString("CustomizeDialog_DeleteTool");
			this.mnuSortTools.Text										= SR.GetString("CustomizeDialog_SortToolsAlphabetically");
			this.label8.Text											= SR.GetString("CustomizeDialog_ToolsByCategory");
			this.cmdNewTool.Text										= SR.GetString("CustomizeDialog_NewBeginAmp");
			this.tabMain.Tabs["Options"].Text							= SR.GetString("CustomizeDialog_Options");
			this.lblFloatingToolbarFadeDelay.Text						= SR.GetString("CustomizeDialog_FloatingToolbarFadeDelay");
			this.label7.Text											= SR.GetString("CustomizeDialog_MenuAnimations");
			this.chLargeIconsOnMenus.Text								= SR.GetString("CustomizeDialog_LargeIconsOnMenus");
			this.grpOther.Text											= SR.GetString("CustomizeDialog_Other");
            this.grpPersonalized.Text = SR.GetString("CustomizeDialog_PersonalizedMenusAndToolbars");
			this.cmdResetUsageData.Text									= SR.GetString("CustomizeDialog_ResetMyUsageData");
			this.chAlwaysShowFullMenus.Text								= SR.GetString("CustomizeDialog_AlwaysShowFullMenus");
			this.chShowFullMenusAfterShortDelay.Text					= SR.GetString("CustomizeDialog_ShowFullMenusAfterAShortDelay");
			this.chFontNamesInFont.Text									= SR.GetString("CustomizeDialog_ListFontNamesInTheirFont");
			this.chShowToolTips.Text									= SR.GetString("CustomizeDialog_ShowScreenTipsOnToolbars");
			this.chShowShortcutKeys.Text								= SR.GetString("CustomizeDialog_ShowShortcutKeysInScreenTips");
			this.chLargeIconsOnToolbars.Text							= SR.GetString("CustomizeDialog_LargeIconsOnToolbars");
			this.lblMilliseconds.Text									= SR.GetString("CustomizeDialog_Milliseconds");
			this.cmdClose.Text											= SR.GetString("CustomizeDialog_CloseNoAmp");
			this.cmdKeyboard.Text										= SR.GetString("CustomizeDialog_KeyboardBeginAmp");
			this.mnuImportMenus.Text									= SR.GetString("CustomizeDialog_ImportMenusFromForm");
			this.mnuImportToolbars.Text									= SR.GetString("CustomizeDialog_ImportToolbarsFromForm");

			// The form caption must be set before the end of this method, where it is copied into
			// the form's AccessibleName.
			this.Text =
				SR.GetString("CustomizeDialog_CustomizeMain");
			
			
			// The warning labels for inherited tools and inherited toolbars each get their own
			// resource string. Their text is fixed here regardless of whether they are shown.
			lblInheritedToolWarning.Text								=
				SR.GetString("CustomizeDialog_CantModifyInheritedToolProperties");

			lblInheritedToolbarWarning.Text								=
				SR.GetString("CustomizeDialog_CantModifyInheritedToolbarProperties");

			// tooltip settings
			this.toolTip1.SetToolTip( this.cmdDeleteTool, SR.GetString("CustomizeDlgTooltipDeleteTool") );
			// Only the two tool buttons get tooltips. The other buttons rely on their captions.
			this.toolTip1.SetToolTip( this.cmdNewTool, SR.GetString("CustomizeDlgTooltipCreateNewTool") );

			// accessibility
			this.tabMain.Tabs["Toolbars"].AccessibilityObject.Name = this.tabMain.Tabs["Toolbars"].Text;

			// Each AccessibleName is copied from the Text assigned earlier in this method. Moving
			// this block above those assignments would publish the designer's placeholder text
			// instead.
			this.cmdNewToolbar.AccessibleName = this.cmdNewToolbar.Text;
			this.cmdNewToolbar.AccessibleDescription = SR.GetString("CustomizeDialog_New_Toolbar_AccessibleDescription"); 

			this.cmdResetToolbar.AccessibleName = this.cmdResetToolbar.Text;
			this.cmdResetToolbar.AccessibleDescription = SR.GetString("CustomizeDialog_Reset_Toolbar_AccessibleDescription"); 

			this.cmdRenameToolbar.AccessibleName = this.cmdRenameToolbar.Text;
			this.cmdRenameToolbar.AccessibleDescription = SR.GetString("CustomizeDialog_Rename_Toolbar_AccessibleDescription"); 

			this.cmdDeleteToolbar.AccessibleName = this.cmdDeleteToolbar.Text;
			this.cmdDeleteToolbar.AccessibleDescription = SR.GetString("CustomizeDialog_Delete_Toolbar_AccessibleDescription"); 

			this.cmdDeleteTool.AccessibleName = this.cmdDeleteTool.Text;
			this.cmdDeleteTool.AccessibleDescription = SR.GetString("CustomizeDialog_Delete_Tool_AccessibleDescription"); 

			this.tabMain.Tabs["Commands"].AccessibilityObject.Name = this.tabMain.Tabs["Commands"].Text;

			this.cmdModifySelection.AccessibleName = this.cmdModifySelection.Text;
			this.cmdModifySelection.AccessibleDescription = SR.GetString("CustomizeDialog_ModifySelection_AccessibleDescription"); 

			this.cmdRearrangeCommands.AccessibleName = this.cmdRearrangeCommands.Text;
			this.cmdRearrangeCommands.AccessibleDescription = SR.GetString("CustomizeDialog_RearrangeCommands_AccessibleDescription"); 

			this.tabMain.Tabs["Options"].AccessibilityObject.Name = this.tabMain.Tabs["Options"].Text;

			// The fade-delay spin editor, and the menu-animation combo below it, take their
			// accessible name from the label next to them. Their own Text holds a value rather
			// than a caption.
			this.spinFloatingToolbarFadeDelay.AccessibleName = this.lblFloatingToolbarFadeDelay.Text;
			this.spinFloatingToolbarFadeDelay.AccessibleDescription = SR.GetString("CustomizeDialog_FloatingToolbarFadeDelay_AccessibleDescription"); 

			this.chLargeIconsOnMenus.AccessibleName = this.chLargeIconsOnMenus.Text ;
			this.chLargeIconsOnMenus.AccessibleDescription = SR.GetString("CustomizeDialog_LargeIconsOnMenus_AccessibleDescription"); 

            this.cmdResetUsageData.AccessibleName = this.cmdResetUsageData.Text;
            this.cmdResetUsageData.AccessibleDescription = SR.GetString("CustomizeDialog_ResetMyUsageData_AccessibleDescription"); 

			this.chAlwaysShowFullMenus.AccessibleName = this.chAlwaysShowFullMenus.Text;
			this.chAlwaysShowFullMenus.AccessibleDescription = SR.GetString("CustomizeDialog_AlwaysShowFullMenus_AccessibleDescription"); 

			this.chShowFullMenusAfterShortDelay.AccessibleName = this.chShowFullMenusAfterShortDelay.Text;
			this.chShowFullMenusAfterShortDelay.AccessibleDescription = SR.GetString("CustomizeDialog_ShowFullMenusAfterAShortDelay_AccessibleDescription"); 

			this.chFontNamesInFont.AccessibleName = this.chFontNamesInFont.Text ;
			this.chFontNamesInFont.AccessibleDescription = SR.GetString("CustomizeDialog_ListFontNamesInTheirFont_AccessibleDescription"); 

			this.chShowToolTips.AccessibleName = this.chShowToolTips.Text;
			this.chShowToolTips.AccessibleDescription = SR.GetString("CustomizeDialog_ShowScreenTipsOnToolbars_AccessibleDescription"); 

			this.chShowShortcutKeys.AccessibleName = this.chShowShortcutKeys.Text;
			this.chShowShortcutKeys.AccessibleDescription = SR.GetString("CustomizeDialog_ShowShortcutKeysInScreenTips_AccessibleDescription"); 

			this.chLargeIconsOnToolbars.AccessibleName = this.chLargeIconsOnToolbars.Text ;
			this.chLargeIconsOnToolbars.AccessibleDescription = SR.GetString("CustomizeDialog_LargeIconsOnToolbars_AccessibleDescription"); 

			// label7 is the "Menu Animations" caption assigned above, so the combo's accessible
			// name follows that resource string.
			this.coMenuAnimations.AccessibleName = this.label7.Text ;
			this.coMenuAnimations.AccessibleDescription = SR.GetString("CustomizeDialog_MenuAnimations_AccessibleDescription"); 

			// The Close button gets an accessible name but no description, unlike the Keyboard
			// button below it.
			this.cmdClose.AccessibleName = this.cmdClose.Text;
			this.cmdKeyboard.AccessibleName = this.cmdKeyboard.Text;
            this.cmdKeyboard.AccessibleDescription = SR.GetString("CustomizeDialog_KeyboardBeginAmp_AccessibleDescription"); 

			// This reuses the caption assigned near the top of the method, so the caption and the
			// accessible name always match.
			this.AccessibleName = this.Text;
			this.AccessibleDescription = SR.GetString("CustomizeDialog_CustomizeMain_AccessibleDescription"); 
		}

		#endregion InitializeDialogStrings

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed cleanup happens only when disposing is true. On the finalizer path, only
			// base.Dispose runs.
			if ( disposing )
			{
				// This runs first, before the toolbar grid loses its selection and before the
				// customizer is disposed.
				OnToolDeselected();


				// remove the event handler applied to the selected sub objects
				if ( this.pgToolbars.SelectedObject != null )
				{
					((UltraToolbar)this.pgToolbars.SelectedObject).SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					// The cast above assumes that whatever pgToolbars holds is an UltraToolbar;
					// any other object would throw InvalidCastException. Clearing SelectedObject
					// after unsubscribing drops the grid's last link to that toolbar.
					this.pgToolbars.SelectedObject = null;
				}

				if ( this.toolCustomizer != null )
				{
					// The field is set to null straight after Dispose, so a second call to this
					// method skips the customizer.
					this.toolCustomizer.Dispose();
					this.toolCustomizer = null;
				}

				if ( designMode )
				{
					// Removing with a new EventHandler works because delegates compare equal by
					// target and method. Outside design mode, no Resize handler is removed here.
					this.lstTools.Resize -= new EventHandler( OnToolListResized );
				}
			}
			// The base Form cleanup runs for both values of disposing and after all of the
			// dialog's own unhooking.
			base.Dispose( disposing );
		}

		#endregion Dispose

		#region OnLoad

		/// <summary>
		/// Called when a control is first loaded.
		/// </summary>
		protected override void OnLoad( EventArgs e )
		{
			// The styler is configured before base.OnLoad raises the Load event. Load handlers,
			// and any styling applied during load, therefore see the chosen on or off setting,
			// style set and library.
			this.inboxControlStyler1.ApplyAppStyling			= this.useAppStyling  ? ApplyAppStyling.On : ApplyAppStyling.Off;
			// Both names default to empty strings when nothing has assigned them.
			this.inboxControlStyler1.DefaultStyleSetName		= this.styleSetName;
			this.inboxControlStyler1.DefaultStyleLibraryName	= this.styleLibraryName;

			// After Load has been raised, the child controls' role settings are synchronized using
			// the same flag and library name. The style set name is read through the StyleSetName
			// property rather than the field.
			base.OnLoad (e);

			// synchronize the role settings of the child controls
			StyleUtilities.SynchronizeComponentRoleSettingsOnChildren( this, this.useAppStyling, this.StyleSetName, true, styleLibraryName );
		}

		#endregion OnLoad
    }
}
