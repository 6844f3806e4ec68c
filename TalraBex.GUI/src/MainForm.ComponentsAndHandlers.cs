/*
 * Wires the main window's toolbars, right-click menu, data screen events, Escape key, startup and
 * shutdown. Each toolbar and its menu button point at each other through Tag, and the button shows
 * image index 2 while its toolbar is visible and -1 while hidden. A right click calls
 * OnReceivedRightClick, which shows the popup; BeforeContextMenuDropdown then rebuilds the popup
 * from the menu items of the control under the cursor. Startup runs through MainForm_Load and then
 * the first OnPaint, which calls DoActivate once. Dispose stops the worker threads, releases email
 * integration and kills the process recorded in mHHProcID.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Diagnostics;
using System.IO;

using TalraBex.Dialogues;
using TalraBex.ViewController;
using TalraBex.Controller;
using TalraBex.Commands;
using TalraBex.DataModel;
using TalraBex.DataModel.UIState;
using TalraBex.GUI.UIControls;
using TalraBex.GUI.Practices;
using TalraBex.ControlLib.NavigationBar;
using TalraBex.ControlLib.Palette;
using TalraBex.ControlLib.Events;
using TalraBex.ControlLib.Grid;
using TalraBex.ControlLib.BulletBox;
using TalraBex.PageControlLib;
using TalraBex.ControlLib;
using TalraBex.GUI.Dialogues;
using TalraBex.ConfigLibrary;
using TalraBex.Common.Email;
using TalraBex.ResizeLib;

using Infragistics.Win.UltraWinToolbars;

using TalraBex.Language;
using TalraBex.Utils.Trace;
using Trace = TalraBex.Utils.Trace.Trace;

namespace TalraBex.GUI
{
	public partial class MainForm : TalraBex.GUI.Practices.BaseForm
	{
		#region UI Updates
		/// <summary>
		/// Responds to a toolbar property change by setting the image on the menu button held in
		/// that toolbar's Tag. The toolbar's Tag must hold a TalraBexButtonTool, or the cast fails.
		/// A fresh Appearance is built each time rather than editing the existing one.
		/// </summary>
		private void ToolbarPropChanged( Infragistics.Shared.PropChangeInfo e )
		{
			Trace.Write( eTraceLevel.TRACE_DEBUG , "Entry: MainForm.ToolbarPropChanged()" );
			if ( e.Source is Infragistics.Win.UltraWinToolbars.UltraToolbar )
			{
				UltraToolbar tb = (UltraToolbar)e.Source;
				if ( tb.Visible )
				{
					Infragistics.Win.Appearance app = new Infragistics.Win.Appearance();
					app.Image = 2;
					((TalraBexButtonTool)tb.Tag).SharedProps.AppearancesSmall.Appearance = app;
				}
				else
				{
					Infragistics.Win.Appearance app = new Infragistics.Win.Appearance();
					app.Image = ( -1 );
					((TalraBexButtonTool)tb.Tag).SharedProps.AppearancesSmall.Appearance = app;
				}
			}
			Trace.Write( eTraceLevel.TRACE_DEBUG , "Exit : MainForm.ToolbarPropChanged()" );
		}

		/// <summary>
		/// Copies the user's CustomizedVisible setting from the tool with the same key in the given
		/// toolbar. If the toolbar has no such key, the target tool keeps its current setting.
		/// </summary>
		private void CustomizeToolbarItem( UltraToolbar xiToolbar , string xiButtonName , ToolBase xiButtonToCustomize )
		{
			Trace.Write( eTraceLevel.TRACE_DEBUG , "Entry: MainForm.CustomizeToolbarItem()" );
			if ( xiToolbar.Tools.Exists( xiButtonName ) )
			{
				xiButtonToCustomize.CustomizedVisible = xiToolbar.Tools[ xiButtonName ].CustomizedVisible;
			}
			Trace.Write( eTraceLevel.TRACE_DEBUG , "Exit : MainForm.CustomizeToolbarItem()" );
		}

		/// <summary>
		/// Uses the same visible-to-2, hidden-to--1 image rule as ToolbarPropChanged, but takes the
		/// toolbar and item directly, so the two methods must stay in step.
		/// </summary>
		private void UpdateToolbarMenuItem( UltraToolbar xiToolbar , TalraBexButtonTool xiItemToUpdate )
		{
			Trace.Write( eTraceLevel.TRACE_DEBUG , "Entry: MainForm.UpdateToolbarMenuItem()" );
			Infragistics.Win.Appearance app = new Infragistics.Win.Appearance();
			if ( xiToolbar.Visible )
			{
				app.Image = 2;
			}
			else
			{
				app.Image = ( -1 );
			}
			xiItemToUpdate.SharedProps.AppearancesSmall.Appearance = app;
			Trace.Write( eTraceLevel.TRACE_DEBUG , "Exit : MainForm.UpdateToolbarMenuItem()" );
		}
		#endregion

		#region Drag and Drop
		#endregion

		#region Events handlers
		#region Event Handlers - NavBar and Palette controls
		/// <summary>
		/// Only writes trace lines and takes no other action.
		/// </summary>
		private void OnShowPaletteClick( object sender , System.EventArgs e )
		{ 
			Trace.Write( eTraceLevel.TRACE_DEBUG , "Entry: MainForm.OnShowPaletteClick()" );
			Trace.Write( eTraceLevel.TRACE_DEBUG , "Exit : MainForm.OnShowPaletteClick()" );
		}
		#endregion

		#region Event Handlers - Toolbar
		/// <summary>
		/// Uses the reverse link: the button's Tag holds its toolbar. Flipping Visible here does
		/// not set the button image itself. That is left to whatever handles the toolbar's property
		/// change.
		/// </summary>
		private void OnToolbarMenuClick( object sender , System.EventArgs e )
		{
			Trace.Write( eTraceLevel.TRACE_DEBUG , "Entry: MainForm.OnToolbarMenuClick()" );

			// Senders of any other type are ignored.
			if ( sender is TalraBexButtonTool )
			{
				TalraBexButtonTool bt = (TalraBexButtonTool)sender;
				// Get the toolbar that is associated with it.
				UltraToolbar tb = (UltraToolbar)bt.Tag;
				// TOGGLE !!!
				tb.Visible = !tb.Visible;
			}

			Trace.Write( eTraceLevel.TRACE_DEBUG , "Exit : MainForm.OnToolbarMenuClick()" );
		}
		/// <summary>
		/// Saves the toolbar layout as ToolbarConfig.xml in a fixed subfolder under the user's
		/// local application data folder, creating the folder on first use.
		/// </summary>
		private void SaveToolbarConfig( object sender , System.EventArgs e )
		{
			Trace.Write( eTraceLevel.TRACE_DEBUG , "Entry: MainForm.SaveToolbarConfig()" );

			string path = Environment.GetFolderPath( Environment.SpecialFolder.LocalApplicationData );
			path = path + "\\Welnovan\\Swiftlight" ;
			if ( !Directory.Exists( path ) )
			{
				Directory.CreateDirectory( path );
			}
			if ( Directory.Exists( path ) )
			{
				string filepath = Path.Combine( path , "ToolbarConfig.xml" );
				// Only an IOException is swallowed, so a locked or unwritable file leaves the
				// previous config in place. Other exceptions propagate.
				try
				{
					usrToolbarManager.SaveAsXml( filepath , false );
				}
				catch ( System.IO.IOException )
				{}
			}

			Trace.Write( eTraceLevel.TRACE_DEBUG , "Exit : MainForm.SaveToolbarConfig()" );
		}
		#endregion
		#endregion

		#region Initialization
		/// <summary>
		/// Sends the data screen's size and move events to ResizeManager and its name-token changes
		/// to this form. It then seeds ResizeManager with the current client size, so ResizeManager
		/// has a size before any resize event arrives.
		/// </summary>
		private void SetUpResizeManager()
		{
			Trace.Write( eTraceLevel.TRACE_DEBUG , "Entry: MainForm.SetUpResizeManager()" );

			// Add the Handler to Slide Size Changed event
			usrDataScreen.OnSlideSizeChanged += new DataScreen.SlideSizeChangedHandler( ResizeManager.DataScreen_Resize);
			// Add the Handler to Move event
			usrDataScreen.Move += new EventHandler(ResizeManager.DataScreen_Move);

			usrDataScreen.OnNameTokensChanged += new EventHandler( DataScreen_OnNameTokensChanged );

			// Set Initial Size
			ResizeManager.SetDataScreenSize( usrDataScreen.ClientSize );
			Trace.Write( eTraceLevel.TRACE_DEBUG , "Exit:  MainForm.SetUpResizeManager()" );
		}
		/// <summary>
		/// Subscribes to view switches and AG legend changes on the data screen. ActiveViewChanged
		/// updates the colour menu and the review button image.
		/// </summary>
		private void SetUpDataScreenEvents()
		{ 
			Trace.Write( eTraceLevel.TRACE_DEBUG , "Entry: MainForm.SetUpDataScreenEvents()" );
			usrDataScreen.OnActiveViewChanged += new DataScreen.ActiveViewChangedHandler( ActiveViewChanged );
			usrDataScreen.OnAGLegendChanged += new EventHandler( DataScreen_OnAGLegendChanged );
			Trace.Write( eTraceLevel.TRACE_DEBUG , "Exit : MainForm.SetUpDataScreenEvents()" );
		}
		#endregion

		#region Right Click and Context Menus
		/// <summary>
		/// Sets the application title on the main form. The link to the file name is set here.
		/// </summary>
		private void SetFormTitleText( bool xiForce )
		{
			// The title is rebuilt only when forced or when the dirty state differs from what the
			// title shows. This avoids resetting Text on every call.
			bool dirty = CommandManager.Instance.ChangesMadeSinceSave();
			if ( xiForce || ( dirty != mTitleShowingDirty ) )
			{
				// The flag is cleared here and set again only when the asterisk is appended, so it
				// always matches the text. For example, a dirty "C:\Docs\plan.tbx" gives the
				// application title followed by " - plan.tbx*".
				mTitleShowingDirty = false;
				this.Text = StringCache.Instance.GetString(  "ApplicationTitle" );
				if ( ( ApplicationStateManager.Instance.CurrentFileName != "" ) && ( ApplicationStateManager.Instance.CurrentFileName != null ) )
				{
					this.Text += " - ";
					string fn = ApplicationStateManager.Instance.CurrentFileName;
					// LastIndexOf returns -1 when there is no backslash, so Substring(0) keeps the
					// whole name.
					int pos = fn.LastIndexOf( "\\" );
					this.Text += fn.Substring( pos + 1 );
				}
				if ( dirty )
				{
					this.Text += "*";
					mTitleShowingDirty = true;
				}
			}
		}
		/// <summary>
		/// Only opens the popup at the cursor. Its entries are filled in by
		/// BeforeContextMenuDropdown as it drops down.
		/// </summary>
		public void OnReceivedRightClick( object sender , System.EventArgs e )
		{
			Trace.Write( eTraceLevel.TRACE_DEBUG ,"Entry: MainForm.OnReceivedRightClick()" );
			// When we get a right click menu request, we pop up our RightClickPopupMenu after
			// building it depending on the control that we are hovering over.
			usrMenuContext.ShowPopup( Cursor.Position );
			Trace.Write( eTraceLevel.TRACE_DEBUG ,"Exit : MainForm.OnReceivedRightClick()" );
		}


		/// <summary>
		/// Rebuilds the context menu from scratch each time it opens. The main popup and both
		/// submenus are emptied, then refilled from the control under the cursor.
		/// </summary>
		private void BeforeContextMenuDropdown( object sender , Infragistics.Win.UltraWinToolbars.BeforeToolDropdownEventArgs e )
		{
			// Get rid of all the old entries in the popup menu.
			usrMenuContext.Tools.Clear();
			usrMenuContextAddSubMenu.Tools.Clear();
			usrMenuContextSortSubMenu.Tools.Clear();
			// Also store the position, because it'll be needed later.
			UIControlHandler.Instance.mRightClickPosition = Cursor.Position;

			// Find the control we are dealing with and check if it's a grid, because we add cell specific
			// entries for grids
			bool columnSort = false;
			// A grid also gets A-Z and Z-A sort captions that name the column under the cursor,
			// and columnSort records whether such a column was found.
			TalraBexComplexControlBase compControl = ViewControllerManager.Instance.ActiveViewController.GetControlFromPosition( Cursor.Position );
			if ( compControl is GridBase )
			{
				string columnName = ( (GridBase)compControl ).GetColumnNameFromPosition( Cursor.Position );
				// An empty column name, such as when the cursor is not over a column, leaves
				// columnSort false. The Identifier sort items are then skipped below.
				if ( columnName.Length > 0 )
				{
					columnSort = true;
					usrMenuContextSortAZ.SharedProps.Caption = String.Format( StringCache.Instance[ "MenuContextSortAZFormatText" ] , columnName );
					usrMenuContextSortZA.SharedProps.Caption = String.Format( StringCache.Instance[ "MenuContextSortZAFormatText" ] , columnName );
				}
			}

			// Get the collection of context menu items from the control and
			// add them to the popup menu as appropriate.
			if ( compControl != null )
			{ 
				ContextMenuItem[] menuItems = compControl.GetContextMenuItemsFromPosition( Cursor.Position );
				if ( menuItems != null )
				{
					// Each reported item is sorted into a menu: the "add" keys go to the Add
					// submenu; ContextMenuSort fills the Sort submenu with three fixed entries and
					// appears itself in the main popup; the A-Z and Z-A identifiers go to the Sort
					// submenu only over a column; everything else goes to the main popup. The
					// Contains checks stop a key reported twice from being added twice.
					foreach ( ContextMenuItem next in menuItems )
					{
						// Some context menu items are sub menus and need to be handled differently.
						//	The add is the only current example and in this case the sub menu
						// entries should be added to the tools collection of the submenu not the
						// popup menu.
						if ( ( next.Key == "ContextMenuAddActivityGroup" || 
							next.Key == "ContextMenuAddMeeting" || 
							next.Key == "ContextMenuAddMilestone" || 
							next.Key == "ContextMenuAddAction" ||
							next.Key == "ContextMenuAddContact" || 
							next.Key == "ContextMenuAddIssue" || 
							next.Key == "ContextMenuAddActionPoint" )
							&& !usrMenuContextAddSubMenu.Tools.Contains( next.Key ) )
						{
							usrMenuContextAddSubMenu.Tools.AddTool( next.Key );

							// Enabled is set on the tool's shared properties in usrToolbarManager,
							// so it applies to every instance of that tool. A MenuEnabledType
							// other than eDisabled or eEnabled leaves the previous state
							// unchanged.
							if ( next.MenuEnabledType == eMenuEnabledType.eDisabled )
							{
								usrToolbarManager.Tools[ next.Key ].SharedProps.Enabled = false;
							}
							else if ( next.MenuEnabledType == eMenuEnabledType.eEnabled )
							{
								usrToolbarManager.Tools[ next.Key ].SharedProps.Enabled = true;
							}
						}
							// Handle the special Sort sub menu entries too
						else if ( next.Key == "ContextMenuSort" && !usrMenuContextSortSubMenu.Tools.Contains( next.Key ) )
						{ 
							usrMenuContextSortSubMenu.Tools.AddToolRange( new string[]{ "ContextMenuSortDialogue" , "ContextMenuApplyUDSO", "ContextMenuSaveUDSO" } );
							usrMenuContext.Tools.AddTool( next.Key );
						}
						else if ( ( next.Key == "ContextMenuSortZAIdentifier"  || next.Key == "ContextMenuSortAZIdentifier" )
							&& !usrMenuContextSortSubMenu.Tools.Contains( next.Key ) )
						{
							if ( columnSort )
							{ 
								usrMenuContextSortSubMenu.Tools.AddTool( next.Key );
							}
						}
						else
						{
							if ( !usrMenuContext.Tools.Contains( next.Key ) )
							{ 
								usrMenuContext.Tools.AddTool( next.Key );
							}

							// Some items needs to be focused as the first item in an entrygroup.
							if ( next.Key == "ContextMenuAddSubMenu" ||
								next.Key == "ContextMenuAddTimelineRow" ||
								next.Key == "ContextMenuColourActivityGroup" ||
								next.Key == "ContextMenuFormatDialogue" ||
								next.Key == "ContextMenuFormatBodyDialogue" ||
								next.Key == "ContextMenuFormatHeaderDialogue" ||
								next.Key == "ContextMenuFormatTextIdentifier" ||
								next.Key == "ContextMenuFormatBulletTextIdentifier" ||
								next.Key == "ContextMenuHide" ||
								next.Key == "ContextMenuSort" ||
								next.Key == "ContextMenuClearBulletBoxIndentifier" ||
								next.Key == "ContextMenuPrintIdentifier" )
							{
								// IsFirstInGroup starts a new group, so each listed key begins a
								// separated block in the popup.
								usrMenuContext.Tools[ next.Key ].InstanceProps.IsFirstInGroup = true;
							}

							if ( next.MenuEnabledType == eMenuEnabledType.eDisabled )
							{
								usrToolbarManager.Tools[ next.Key ].SharedProps.Enabled = false;
							}
							else if ( next.MenuEnabledType == eMenuEnabledType.eEnabled )
							{
								usrToolbarManager.Tools[ next.Key ].SharedProps.Enabled = true;
							}
						}
					}
				}
			}
			// IF we haven't added any entries to our menu then don't show it as it'll just be a waste of
			// space.
			if ( usrMenuContext.Tools.Count == 0  )
			{
				e.Cancel = true;
			}
		}


		#endregion

		#region EventHandlers
		#endregion EventHandlers

		#region Overrides
		/// <summary>
		/// Override so that Escape returns the application to normal mode.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Escape returns the application to normal mode and cancels any action in progress on
			// the active page's complex control. Escape is not passed to base.OnKeyDown, so
			// KeyDown subscribers never see it. All other keys go through base.OnKeyDown.
			if ( e.KeyData == Keys.Escape )
			{ 
				ApplicationStateManager.Instance.ChangeToNormalMode();
				// Find out if the mouse is over a grid or other complex grid that can limit
				// the normal mode so it goes into normal mode for that grid.
				if ( ViewControllerManager.Instance.ActiveViewController != null )
				{
					if ( ViewControllerManager.Instance.ActiveViewController.ActivePage() != null )
					{
						TalraBexComplexControlBase complexControl = ViewControllerManager.Instance.ActiveViewController.ActivePage().ActiveControl as TalraBexComplexControlBase;

						if ( complexControl != null )
						{
							complexControl.CancelAction();
						}
					}
				}
			}
			else
			{
				base.OnKeyDown (e);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			Trace.Write( eTraceLevel.TRACE_DEBUG , "Entry: MainForm.Dispose()" );
			// Focus is moved onto the zero-width txtFocusBox before the components are disposed.
			txtFocusBox.Focus();
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			// Removing with a new delegate works because delegates compare by target and method.
			// This unhooks the form from CustomSettings.Colours, so the colour event stops calling
			// into a disposed form.
			CustomSettings.Colours.AGLegendColourChanged -= new EventHandler( Colours_OnAGLegendColourChanged );

			// Shutdown Background thread providing bitmap caching support for loading timelines etc.
			ViewControllerManager.Instance.ShutDownWorkerThread();
			// Stop the PageControlBitmapManager Worker so it doesn't block on shutdown.
			PageControlBitmapManager.Instance.StopManager();
			
			// Clean up the Email Integration Manager if it has been instantiated.
			if ( EmailIntegrationManager.Instantiated )
			{
				EmailIntegrationManager.Instance.Dispose();
			}

			// int.MinValue means no process id was recorded. GetProcessById throws
			// ArgumentException when no process has that id, which the catch below absorbs.
			if ( mHHProcID != int.MinValue )
			{
				try
				{
					Process p = Process.GetProcessById( mHHProcID );
					if ( p != null )
					{
						p.Kill();
					}
				}
				catch ( System.ArgumentException){
				//	Doesn't matter - throws an exception if it doesn't find the process
				}
			}

			// base.Dispose runs last, after the worker threads and the helper process are dealt
			// with.
			base.Dispose( disposing );
			Trace.Write( eTraceLevel.TRACE_DEBUG , "Exit : MainForm.Dispose()" );
		}
		#endregion

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
			this.imageListToolBar = new System.Windows.Forms.ImageList(this.components);
			this.barStatus = new System.Windows.Forms.StatusBar();
			this.pnlSidebar = new System.Windows.Forms.Panel();
			this.txtFocusBox = new System.Windows.Forms.TextBox();
			this.mNavBar = new TalraBex.ControlLib.NavigationBar.NavBar();
			this.mObjectPalette = new TalraBex.ControlLib.Palette.Palette();
			this.splSidebar = new System.Windows.Forms.Splitter();
			this.pnlScratchpad = new System.Windows.Forms.Panel();
			this.splScratchPad = new System.Windows.Forms.Splitter();
			this.usrDataScreen = new TalraBex.GUI.DataScreen();
			this.timAutoSaveTimer = new System.Windows.Forms.Timer(this.components);
			this.timAutoSaveTimer.Interval = TalraBex.ConfigLibrary.Config.Instance.AutoSaveIntervalMilliseconds;
			this.pnlSidebar.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageListToolBar
			// 
			this.imageListToolBar.ImageSize = new System.Drawing.Size(16, 16);
			this.imageListToolBar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListToolBar.ImageStream")));
			this.imageListToolBar.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// barStatus
			// 
			this.barStatus.Location = new System.Drawing.Point(0, 650);
			this.barStatus.Name = "barStatus";
			this.barStatus.Size = new System.Drawing.Size(1016, 16);
			this.barStatus.TabIndex = 6;
			// 
			// pnlSidebar
			// 
			this.pnlSidebar.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.pnlSidebar.Controls.Add(this.txtFocusBox);
			this.pnlSidebar.Controls.Add(this.mNavBar);
			this.pnlSidebar.Controls.Add(this.mObjectPalette);
			this.pnlSidebar.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlSidebar.Location = new System.Drawing.Point(0, 0);
			this.pnlSidebar.Name = "pnlSidebar";
			this.pnlSidebar.Size = new System.Drawing.Size(120, 650);
			this.pnlSidebar.TabIndex = 0;
			// 
			// txtFocusBox
			// 
			this.txtFocusBox.Location = new System.Drawing.Point(8, 504);
			this.txtFocusBox.Name = "txtFocusBox";
			this.txtFocusBox.Size = new System.Drawing.Size(0, 20);
			this.txtFocusBox.TabIndex = 4;
			this.txtFocusBox.Text = "txtFocusBox";
			// 
			// mNavBar
			// 
			this.mNavBar.AllowDrop = true;
			this.mNavBar.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mNavBar.GradientOffsetPixels = 0;
			this.mNavBar.Location = new System.Drawing.Point(0, 160);
			this.mNavBar.Name = "mNavBar";
			this.mNavBar.Size = new System.Drawing.Size(120, 490);
			this.mNavBar.TabIndex = 2;
			this.mNavBar.TextColour = System.Drawing.SystemColors.ControlText;
			// 
			// mObjectPalette
			// 
			this.mObjectPalette.AllowDrop = true;
			this.mObjectPalette.BackColor = System.Drawing.SystemColors.Window;
			this.mObjectPalette.Dock = System.Windows.Forms.DockStyle.Top;
			this.mObjectPalette.Location = new System.Drawing.Point(0, 0);
			this.mObjectPalette.Name = "mObjectPalette";
			this.mObjectPalette.Size = new System.Drawing.Size(120, 160);
			this.mObjectPalette.TabIndex = 0;
			// 
			// splSidebar
			// 
			this.splSidebar.BackColor = System.Drawing.SystemColors.ControlDark;
			this.splSidebar.Location = new System.Drawing.Point(120, 0);
			this.splSidebar.MinSize = 120;
			this.splSidebar.Name = "splSidebar";
			this.splSidebar.Size = new System.Drawing.Size(3, 650);
			this.splSidebar.TabIndex = 1;
			this.splSidebar.TabStop = false;
			// 
			// pnlScratchpad
			// 
			this.pnlScratchpad.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlScratchpad.Location = new System.Drawing.Point(123, 650);
			this.pnlScratchpad.Name = "pnlScratchpad";
			this.pnlScratchpad.Size = new System.Drawing.Size(893, 0);
			this.pnlScratchpad.TabIndex = 3;
			// 
			// splScratchPad
			// 
			this.splScratchPad.BackColor = System.Drawing.SystemColors.ControlDark;
			this.splScratchPad.Cursor = System.Windows.Forms.Cursors.HSplit;
			this.splScratchPad.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splScratchPad.Enabled = false;
			this.splScratchPad.Location = new System.Drawing.Point(123, 647);
			this.splScratchPad.Name = "splScratchPad";
			this.splScratchPad.Size = new System.Drawing.Size(893, 3);
			this.splScratchPad.TabIndex = 4;
			this.splScratchPad.TabStop = false;
			this.splScratchPad.Visible = false;
			// 
			// usrDataScreen
			// 
			this.usrDataScreen.BackColor = System.Drawing.SystemColors.Control;
			this.usrDataScreen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.usrDataScreen.Location = new System.Drawing.Point(123, 0);
			this.usrDataScreen.Name = "usrDataScreen";
			this.usrDataScreen.ShowStaticBitmap = false;
			this.usrDataScreen.Size = new System.Drawing.Size(893, 647);
			this.usrDataScreen.TabIndex = 5;
			// 
			// timAutoSaveTimer
			// 
			this.timAutoSaveTimer.Enabled = true;
			this.timAutoSaveTimer.Interval = TalraBex.ConfigLibrary.Config.Instance.AutoSaveIntervalMilliseconds;
			this.timAutoSaveTimer.Tick += new System.EventHandler(this.timAutoSaveTimer_tick);
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1016, 666);
			this.Controls.Add(this.usrDataScreen);
			this.Controls.Add(this.splScratchPad);
			this.Controls.Add(this.pnlScratchpad);
			this.Controls.Add(this.splSidebar);
			this.Controls.Add(this.pnlSidebar);
			this.Controls.Add(this.barStatus);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(1024, 700);
			this.Name = "MainForm";
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.pnlSidebar.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Data Members
		#endregion

		#region Custom Events
		#region Event Handlers - ViewController Events
		/// <summary>
		/// The colour menu is refreshed only when the timeline is the active view and its palette
		/// is shown. eTimelineViewMode is tested as a bit flag, so review mode is detected even
		/// when other mode bits are set too.
		/// </summary>
		private void ActiveViewChanged( object sender , EventArgs e )
		{
			if ( ( ApplicationStateManager.Instance.ActiveView == TalraBex.DataModel.UIState.eViewType.eTimeline )
				&& ( CustomSettings.Timeline.DisplayPalette ) )
			{
				UpdateColourMenuItemText();
				UpdateColourMenuItemColours();
			}

			if ( ( ApplicationStateManager.Instance.TimelineViewMode & TalraBex.DataModel.UIState.eTimelineViewMode.eReviewMode ) != 0 )
			{
				Infragistics.Win.Appearance app = new Infragistics.Win.Appearance();
				app.Image = 2;
				// Uses the same image convention as the toolbar buttons: 2 while review mode is
				// on, -1 when it is off.
				usrButtonToolReportingTimelineReview.SharedProps.AppearancesSmall.Appearance = app;
			}
			else
			{ 
				Infragistics.Win.Appearance app = new Infragistics.Win.Appearance();
				app.Image = ( -1);
				usrButtonToolReportingTimelineReview.SharedProps.AppearancesSmall.Appearance = app;
			}
		}
		#endregion
		#endregion

		#region Custom Properties
		/// <summary>
		/// Gives other classes in the assembly read access to the form's data screen control.
		/// </summary>
		internal DataScreen DataScreen
		{
			get
			{
				return usrDataScreen;
			}
		}
		#endregion

		#region Splitter controls code
		private void splToolbar_SplitterMoved(object sender, System.Windows.Forms.SplitterEventArgs e)
		{
			// Only writes trace lines and takes no other action.
			Trace.Write( eTraceLevel.TRACE_DEBUG , "Entry: MainForm.SplitterMoved()" );
			Trace.Write( eTraceLevel.TRACE_DEBUG , "Exit : MainForm.SplitterMoved()" );
		}

		#endregion

		#region Event Handlers
		private void MainForm_Load(object sender, System.EventArgs e)
		{
			// Registers the clipboard first, so the following refresh calls have registered
			// clipboard support to update.
			RegisterClipboard();
			// Disable all the clipboard stuff until the Component manager has loaded the data.
			ApplicationStateManager.Instance.RefreshClipboardDataTypes();
			ApplicationStateManager.Instance.RefreshClipboardView();

			Trace.Write( eTraceLevel.TRACE_DEBUG , "Entry: MainForm.Load()" );
			// Replaces the designer's Microsoft Sans Serif 8.25 font with the font name and size
			// from CustomSettings.
			this.Font = new System.Drawing.Font( CustomSettings.Font.ApplicationFontName , CustomSettings.Font.ApplicationFontSize );
			// Subscribes to the AboutToFocus event reached through BulletBoxControl, which sends
			// focus to the hidden focus box.
			BulletBoxControl.AboutToFocus += new EventHandler( BulletBoxControl_OnAboutToFocus );
			Trace.Write( eTraceLevel.TRACE_DEBUG , "Exit : MainForm.Load()" );
		}
		private void BulletBoxControl_OnAboutToFocus( object sender , EventArgs e )
		{
			// txtFocusBox is zero pixels wide, so it takes keyboard focus without being visible.
			txtFocusBox.Focus();
		}
		/// <summary>
		/// DoActivate is deferred until the first paint and runs once. mActivated stops it from
		/// running again on every later repaint.
		/// </summary>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			base.OnPaint (e);
			if( ! mActivated )
			{
				mActivated = true;
				DoActivate();
			}
		}
		#region EventHandlers - Palette Items
		#region Event Handlers - toolbars
		/// <summary>
		/// Maps the double-clicked palette item to the data model type for add mode. In the
		/// customers view, an Activity item adds a customer logo instead. Palette types not listed
		/// in the switch do nothing.
		/// </summary>
		private void ObjectPalette_OnPaletteDoubleClick( object sender , PaletteDoubleClickEventArgs e )
		{
			Trace.Write( eTraceLevel.TRACE_DEBUG , "Entry: MainForm.ObjectPalette_OnPaletteDoubleClick" );
			switch ( e.PaletteItemType )
			{ 
				case ePaletteItemType.eStatusNote:
					ApplicationStateManager.Instance.ChangeToAddMode( eDataModelItemType.eStatusNote );
					break;
				case ePaletteItemType.eSection:
					ApplicationStateManager.Instance.ChangeToAddMode( eDataModelItemType.eSection );
					break;
				case ePaletteItemType.eActivityGroup:
					ApplicationStateManager.Instance.ChangeToAddMode( eDataModelItemType.eActivityGroup );
					break;
				case ePaletteItemType.eActivity:
					if ( ViewControllerManager.Instance.ActiveViewControllerType != eViewType.eCustomers )
					{ 
						ApplicationStateManager.Instance.ChangeToAddMode( eDataModelItemType.eActivity );
					}
					else
					{
						ApplicationStateManager.Instance.ChangeToAddMode( eDataModelItemType.eCustomerLogo );
					}
					break;

				case ePaletteItemType.eMilestone:
					ApplicationStateManager.Instance.ChangeToAddMode( eDataModelItemType.eMilestone );
					break;
				case ePaletteItemType.eMeeting:
					ApplicationStateManager.Instance.ChangeToAddMode( eDataModelItemType.eMeeting );
					break;
			}
			Trace.Write( eTraceLevel.TRACE_DEBUG , "Exit:  MainForm.ObjectPalette_OnPaletteDoubleClick" );
		}
		#endregion
		#endregion
		#endregion

		#region Timer Code
		#endregion

	}
}
