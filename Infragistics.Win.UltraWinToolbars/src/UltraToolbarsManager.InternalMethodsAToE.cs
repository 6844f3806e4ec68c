using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win;
using System.Runtime.Serialization.Formatters.Soap;
using System.Resources;
using System.Drawing.Imaging;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinToolbars.Design;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.Design;
using ButtonType = Infragistics.Win.UIElementButtonType;


namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Licensed component that enables you to manage toolbars, menus, context menus and popup menus.
	/// </summary>
	public partial class UltraToolbarsManager : UltraComponentControlManagerBase, IUltraLicensedComponent, ISupportInitialize, IToolsCollectionOwner, IExtenderProvider, IMessageFilter, IImageListProvider, IPopupItemProvider, IToolbarsManager, ICodeDomSerializableEX		
	{
		#region UIElementFromPoint
		/// <summary>
		/// Returns a UIElement object which contains a specified point.
		/// </summary>
		/// <param name="point">The specified point.</param>
        /// <returns>A UIElement object that represents a user interface element hosted within a specified point.</returns>
		public Infragistics.Win.UIElement UIElementFromPoint(System.Drawing.Point point)
		{
			// Any exception while resolving the point yields null, so callers must treat null as
			// "nothing here".
			try
			{
				Control control = null;

				// first check the docked toolbars

				ControlUIElementBase dockElement = this.DockAreaElementFromScreenPoint(point);

				// Docked toolbars take precedence: a hit in a dock area returns without looking at
				// any popup.
				if (dockElement != null)
				{
					control = dockElement.Control;

					// Disposed or disposing controls are skipped because converting the point
					// needs a live control.
					if (control != null && 
						!control.IsDisposed &&
						!control.Disposing)
					{
						System.Drawing.Point localPoint = control.PointToClient(point);

						return dockElement.ElementFromPoint(localPoint);
					}
				}

				// we didn't find the element so check the floating areas now in
				// reverse order of the popups which causes the necessary zorder

				for (int i = this.PopupControls.Count - 1; i >=0; i--)
				{
					PopupControlBase popup = this.PopupControls[i] as PopupControlBase;

					if ( popup != null )
					{
						ControlUIElementBase popupElement = popup.ControlElement;

						if ( popupElement != null )
						{
							control = popupElement.Control;

							if ( control != null && 
								!control.IsDisposed &&
								!control.Disposing)
							{
								// A popup is used only when its screen rectangle contains the
								// point, so the last-added popup under the point wins.
								if ( control.RectangleToScreen( popupElement.Rect ).Contains( point ) )
								{
									Point localPoint = control.PointToClient(point);

									return popupElement.ElementFromPoint(localPoint);
								}
							}
						}
					}
				}

			}
			catch
			{
				return null;
			}

			return null;
		}
		#endregion // UIElementFromPoint

		#region UnRegister CustomTool

		/// <summary>
		/// Unregisters the specified custom tool type
		/// </summary>
		/// <param name="toolID">GUID of the custom type</param>
		/// <returns>True if tool was unregistered</returns>
		public static bool UnRegisterCustomToolType( Guid toolID )
		{
			// The membership test runs before the lock is taken. The lock on the ToolTypes
			// instance itself covers only the removal.
			if ( ToolTypes.Contains( toolID ) )
			{
				try
				{
					Monitor.Enter( ToolTypes );

					try
					{
						ToolTypes.Remove( toolID );
					}
					finally
					{
						Monitor.Exit( ToolTypes );
					}
				}
				catch ( Exception e )
				{
					// A failure is rethrown only when no executable path is available; otherwise
					// it is reported as false.
					if ( ToolbarsManagerUtilities.IsNullOrEmpty( Application.ExecutablePath ) )
						throw e;
					else
                        return false;
				}

				// True means the removal ran without an exception. An ID that is not registered
				// returns false.
				return true;
			}

			return false;
		}


		#endregion //UnRegister CustomTool	
    
		#region ActivateFormInternal
		/// <summary>
		/// Internal property used to call ActivateForm
		/// </summary>
		internal void ActivateFormInternal()
		{
			// The form is never activated in design mode.
			if ( this.IsDesignMode )
				return;

			this.ActivateForm();
		}
		#endregion //ActivateFormInternal

		#region AddToolbarToDockArea
		internal void AddToolbarToDockArea(UltraToolbar toolbar)
		{
			this.AddToolbarToDockArea(toolbar, false);
		}
		internal void AddToolbarToDockArea(UltraToolbar toolbar, bool restoreOldPosition)
		{
			// what to do if we are in design mode and the DockWithinContainer is null
			// which means we are working with multiple forms and this is a shared instance
			if ( this.DesignMode && this.dockWithinContainer == null)
			{
				// clear out existing dock areas (if any) that we had assigned to the old form
				if (   this.dockAreas[(int)DockedPosition.Top] != null || 
					this.dockAreas[(int)DockedPosition.Left] != null || 
					this.dockAreas[(int)DockedPosition.Right] != null || 
					this.dockAreas[(int)DockedPosition.Bottom] != null)
				{
					IDesignerHost idesignerHost = this.GetService(typeof (IDesignerHost)) as IDesignerHost;
					
					// only do this when we are not being deserialized because it can result in
					// the systems locking up
					//
					if (idesignerHost == null || !idesignerHost.Loading)
						this.DestroyDockingAreas();
				}
				
				// In this case the toolbar is never added. Existing dock areas are destroyed
				// unless the designer is loading.
				return;
			}
		
			if (toolbar.DockedPosition == DockedPosition.Floating)
			{
				toolbar.ResetToolDockedSettings();

				// While a drag already owns a floating window, that window is reused and the
				// toolbar's controls are moved into it, so no second window is created.
				if ( this.IsToolbarBeingDragged( toolbar ) && 
					this.floatingWindowBeingDragged != null )
				{				
					this.floatingWindowBeingDragged.DockArea.ReparentContainedControls( toolbar, true );

					// It's too late to update the elements as the floating window's dockarea
					// has already manipulated the elements and the new element created is not
					// in place as the dock area has already been positioned.
					//
					if (toolbar is UltraTaskPaneToolbar)
					{
						this.floatingWindowBeingDragged.DockArea.DirtyChildElements();
						this.floatingWindowBeingDragged.DockArea.PerformLayout();
					}

					this.floatingWindowBeingDragged.ShowNoActivate();
				}
				else
				{
					FloatingToolbarWindowBase floatingWin = this.GetFloatingWindow(toolbar);

					// A toolbar that already has a floating window gets nothing further here; the
					// window is neither shown nor re-added.
					if ( floatingWin == null )
					{
						floatingWin = this.CreateFloatingToolbarWindow(toolbar);

						if ( floatingWin != null )
						{
							// Handlers are attached before the window is tracked and shown, so
							// closing or disposing it is always observed.
							floatingWin.Closed		+= new EventHandler(this.OnFloatingWindowClosed);
							floatingWin.Disposed	+= new EventHandler(this.OnFloatingWindowDisposed);

							this.FloatingWindows.Add( floatingWin );

							floatingWin.DockArea.AddToolbar( toolbar, 0, 0 );

							// Recording the new window lets later calls during the same drag take
							// the reuse branch above.
							if (this.IsToolbarBeingDragged(toolbar))
								this.floatingWindowBeingDragged = floatingWin;

							if (toolbar is UltraTaskPaneToolbar)
								((UltraTaskPaneToolbar)toolbar).ReparentPagerControl(floatingWin.DockArea, true);

							floatingWin.ShowNoActivate();
						}
					}
				}

				return;
			}

			// DockedPosition values other than Floating index dockAreas directly; the customize
			// loops assume four slots, 0 to 3. Nothing is added while initializing or before the
			// dock area for this position has registered.
			int dockAreaIndex = (int)toolbar.DockedPosition;

			// we should not do this if we are still initializing because we might not have
			// all the docked areas we need yet

			if ( this.dockAreaToolbarsInitialized &&
				this.dockAreas[dockAreaIndex] != null &&
				!this.initializing)
			{
				RowCol rowCol = this.dockAreas[dockAreaIndex].AddToolbar( toolbar, restoreOldPosition );
				
				toolbar.RemoveRelativeHiddenToolbarReferencesFromOtherToolbars( this.Toolbars );

				// call directly on the toolbar so we don't end up reordering 
				// since the ordering validation has already occurred
				toolbar.InternalSetDockedRow(rowCol.Row);
				// Row and column come from where the dock area actually placed the toolbar.
				toolbar.InternalSetDockedColumn(rowCol.Col);

				if (toolbar is UltraTaskPaneToolbar &&
					this.IsToolbarBeingDragged(toolbar))
				{
					this.dockAreas[dockAreaIndex].ReparentContainedControls( toolbar, true );
					this.dockAreas[dockAreaIndex].DirtyChildElements();
				}
			}
		}
		#endregion //AddToolbarToDockArea

		#region BumpToolLayoutVersion

		internal void BumpToolLayoutVersion()
		{
			this.toolLayoutVersion++;
		}

		#endregion //BumpToolLayoutVersion

		#region BumpToolMetricsVersion

		internal void BumpToolMetricsVersion()
		{
			this.toolMetricsVersion++;

			// A metrics change always counts as a layout change too, so both counters advance.
			this.toolLayoutVersion++;
		}

		#endregion //BumpToolMetricsVersion

		#region CalculateDesignerButtonSize

		private System.Drawing.Size CalculateDesignerButtonSize( string text )
		{
			// Get the text size using the resolved appearance data for the top docked area
			//
			AppearanceData appData = new AppearanceData();
			
			// since we're measuring, request all render properties
			AppearancePropFlags requestedAppearancePropFlags = AppearancePropFlags.AllRender;

			ResolveDesignerButtonAppearance( ref appData, ref requestedAppearancePropFlags );

			System.Drawing.Size textSize = Infragistics.Win.ImageAndTextUIElement.CalculateTextSize(
				text,
				System.Drawing.Text.HotkeyPrefix.None,
				false,
				this.GetValidDockArea(DockedPosition.Top),
				ref appData,
				null);

			ContentAlignment contentAlignment = AppearanceData.ContentAlignmentFromHVAlign( appData.ImageHAlign, appData.ImageVAlign );

            Size imageSize = Size.Empty;
            bool updateImageSize = false;
            
            // When we are in high contrast mode, use the SystemShell_20 size rather than the designer button size.
            if (Utilities.IsHighContrastApplicationMode)
            {
                // In high contrast mode the image slot is forced to a square of SysShellImageSize;
                // otherwise no image size is supplied.
                updateImageSize = true;
                imageSize = new Size(SharedUtils.SysShellImageSize, SharedUtils.SysShellImageSize);
            }

			return Infragistics.Win.ImageAndTextUIElement.CalculateButtonImageAndTextSize(
				Size.Empty,
				textSize,
				Size.Empty,
                imageSize,
				Size.Empty,				
                updateImageSize,
                Infragistics.Win.UIElementButtonStyle.VisualStudio2005,
                ButtonType.Normal,
				Border3DSide.Left | Border3DSide.Top | Border3DSide.Right,
				contentAlignment);
		}

		#endregion //CalculateDesignerButtonSize

		#region CanControlBeDockWithinContainer

		internal static bool CanControlBeDockWithinContainer(object controlCandidate, bool allowNullControl)
		{
			// A null candidate is accepted only when allowNullControl is true.
			if (controlCandidate == null)
				return allowNullControl;

            if ( !( controlCandidate is Control) )
                return false;

			if (controlCandidate is Infragistics.Win.UltraWinDock.IDockingArea)
			{
				return false;
			}
		
			if (   !(controlCandidate is IContainerControl) && 
				   !(controlCandidate is System.Windows.Forms.ScrollableControl) )
			{
				return false;
			}

			// A container that FromContainer already resolves is rejected.
			if (FromContainer(controlCandidate as Control) != null)
			{
				return false;
			}

			return true;
		}

		#endregion //CanControlBeDockWithinContainer

		#region CheckActiveForm

		internal void CheckActiveForm()
		{
			// Any exception during this cleanup is swallowed, so a failure part way leaves the
			// later steps undone.
			try
			{
				// Nothing is closed while the form is active, while a tear-away dropdown is being
				// unhidden, or while a message box is showing.
				if (this.IsFormActiveInternal)
				{
					return;
				}

                if (this.isUnhidingTearawayDropdown)
                    return;

                if (this.isShowingMessageBox)
                    return;

				// Edit mode is forced off before the popups holding the tool close.
				this.ForceExitEditMode();

				// if the form is not active then we should close all the popups 
				// which are not parented to this form (windows popups)
				//
				this.PopupManager.CloseAllPopups();

				this.ShowFloatingWindows(false);

                this.ClearRibbonItemWithFocus();

                // Clear out the last ToolOwnerWithCapture since there's no way that
                // the keyboard handler should still be assigned given the fact that
                // the form has been closed up
                this.ToolOwnerWithCapture = null;

				// We also need to use the active tool as this might not be an item involved 
				// with popups.
				//
				if (this.activeTool != null)
					this.InternalSetActiveTool(null, false, false);
			}
			catch (Exception)
			{
			}
		}

		#endregion //CheckActiveForm

		#region CheckFloatingToolbarFadeTimerState

		internal void CheckFloatingToolbarFadeTimerState()
		{
			// A fade delay of 0 or less disables fading, as do design mode, an MDI child manager,
			// customizing and an inactive form.
			if (	this.IsDesignMode || 
				!this.Initialized ||
				// do not allow floating toolbars to fade in an MDI app
				this.mdiParentManager != null ||
				this.Customizing || 
				this.floatingToolbarFadeDelay < 1 ||
				// only enable the fader if the form on which the toolbar is hosted
				// is active.
				//
				!this.IsFormActiveInternal)
			{
				this.FloatingToolbarFadeTimer.Enabled = false;

				// We need to set the flag for the floating windows to tell them to restore
				// the opacity but only if we can. Otherwise, it just might end up leaving 
				// windows in their faded state.
				//
				this.NotifyFloatingWindowsOfToolbarFadeTimerChange();
			}
			else
			{
				this.FloatingToolbarFadeTimer.Enabled = true;
			}
		}

		#endregion //CheckFloatingToolbarFadeTimerState

		#region CloseAllOpenToolbarSubmenus
		internal void CloseAllOpenToolbarSubmenus()
		{
			foreach (UltraToolbar toolbar in this.Toolbars)
			{
				toolbar.CloseOpenSubmenuTools(null);
			}

			this.Ribbon.CloseAllPopups();
		}
		#endregion //CloseAllOpenToolbarSubmenus

		#region CloseAllSubmenus

		internal void CloseAllSubmenus(object owner)
		{
			// if the owner wasn't passed in then we have to loop through 
			// everything to try to close it
			//
			if ( !OwnerIsPopup( owner ) )
			{
				this.CloseAllOpenToolbarSubmenus();
				return;
			}

			// if we have an owner then just close up the immediate child,
			// not all the submenus, or if we can deal with the menu agent
			// create the agent but just for this menu - we don't need to 
			// use the agent to close everything just the immediate one
			// since this popuptool will close its submenu, which will close
			// its child, etc.
			//
			if ( owner is UltraToolbar )
				((UltraToolbar)owner).CloseOpenSubmenuTools(null);
			else if ( owner is PopupToolBase )
			{
				PopupToolBase p = owner as PopupToolBase;

				// Without a menu agent there are no open submenus, so nothing happens.
				if ( p.IsMenuAgentCreated )
					p.MenuAgent.CloseOpenSubmenuTools(null, false);
			}
			else if (owner is RibbonGroup)
			{
				// If the ribbon's tab menu is open, all ribbon submenus are closed instead of only
				// this group's.
				RibbonGroup toolBase = (RibbonGroup)owner;

                // We need to make sure the dropped-down popup is closed as well. 
                if (toolBase.Ribbon != null && toolBase.Ribbon.HasTabMenuAgent && toolBase.Ribbon.TabMenuAgent.IsOpen)
                    toolBase.Ribbon.CloseAllOpenSubmenus();
                else
                    toolBase.CloseAllOpenSubmenus(null, false);
			}
			else if ( owner is ApplicationMenuArea )
			{
				ApplicationMenuArea appMenu = (ApplicationMenuArea)owner;

				if ( appMenu.ApplicationMenu.IsMenuAgentCreated )
					appMenu.ApplicationMenu.MenuAgent.CloseOpenSubmenuTools(null, false);
			}
			else if ( owner is ApplicationMenuFooterToolbar )
			{
				ApplicationMenuFooterToolbar footer = (ApplicationMenuFooterToolbar)owner;

				if ( footer.ApplicationMenu.IsMenuAgentCreated )
					footer.ApplicationMenu.MenuAgent.CloseOpenSubmenuTools(null, false);
			}
		}

		#endregion //CloseAllSubmenus

		#region CreateRoundedRegion
		/// <summary>
		/// The caller owns the returned Region and must dispose it.
		/// </summary>
		internal static System.Drawing.Region CreateRoundedRegion( System.Drawing.Rectangle rect, Corners corners, bool fileMenuButtonVisible )
		{
			// top-left cut corner should not cut off the large round for the
			// app menu button
			//
			Region r;

			// With the menu button shown and only the top-left corner requested, the full
			// rectangle is used, so only the ellipse clip shapes that corner.
			if ( fileMenuButtonVisible && corners == Corners.TopLeft )
				r = new Region(rect);
			else
				r = DrawUtility.CreateBorderRegion( rect, Infragistics.Win.UIElementBorderStyle.Rounded4, corners );

			// if the app menu button is visible, then make sure that area is always included
			if ( fileMenuButtonVisible && ((Corners.TopLeft & corners) == Corners.TopLeft) )
			{
                int size = Infragistics.Win.UltraWinToolbars.Ribbon.RibbonMetrics.ApplicationMenuButtonSize.Width;
				// Derived from the application menu button width: a width of 40 gives 40 / 2 - 4 =
				// 16. Inside that square at the top-left, the region is cut back to the button's
				// ellipse. Outside it, the two offset rectangles keep everything r already had.
				int normalSize = size / 2 - 4;

				using (GraphicsPath path = new GraphicsPath())
				{
					path.AddEllipse(rect.Left, rect.Top, size, size);

					using (Region tempRegion = new Region(path))
					{
						tempRegion.Union(new Rectangle(rect.Left + normalSize, rect.Top, rect.Width, rect.Height));
						tempRegion.Union(new Rectangle(rect.Left, rect.Top + normalSize, rect.Width, rect.Height));

						// Intersect can only remove area from r, so the result never grows beyond
						// the region built above, even though the offset rectangles reach past
						// rect.
						r.Intersect(tempRegion);
					}
				}
			}

			return r;
		}
		#endregion //CreateRoundedRegion

		#region CreateToolbarPagerControl
		internal Infragistics.Win.Pager.UltraPagerContentControl CreateToolbarPagerControl( UltraTaskPaneToolbar toolbar )
		{
			if ( toolbar == null || toolbar.Disposed )
				return null;

			Infragistics.Win.Pager.UltraPagerContentControl pager = this.GetToolbarPagerControl(toolbar);

			// One pager per toolbar is cached, and OnPagerControlCreated fires only when a new
			// pager is made.
			if ( pager == null )
			{
				pager = new Infragistics.Win.Pager.UltraPagerContentControl();
				this.ToolbarPagerControlList.Add(toolbar, pager);
				toolbar.OnPagerControlCreated(pager);
			}

			return pager;
		}
		#endregion //CreateToolbarPagerControl

		#region CustomizingTool

		internal bool CustomizingTool( ToolBase tool )
		{
			return this.Customizing &&
				      this.ToolBeingCustomized != null &&
				      this.ToolBeingCustomized.Equals( tool );
		}

		#endregion //CustomizingTool

		#region DarkenColor
		internal static System.Drawing.Color DarkenColor(System.Drawing.Color color)
		{
			return DarkenColor(color, 5);
		}

		internal static System.Drawing.Color DarkenColor(System.Drawing.Color color, int amount)
		{
			// Each colour channel drops by amount and stops at 0, and alpha is kept. For example
			// (255, 200, 10, 3) with 5 gives (255, 195, 5, 0). A negative amount raises the
			// channels, and any channel above 255 makes FromArgb throw.
			return System.Drawing.Color.FromArgb(color.A, Math.Max(color.R - amount, 0), Math.Max(color.G - amount, 0), Math.Max(color.B - amount, 0));
		}
		#endregion //DarkenColor

		#region DirtyAllElements

		internal void DirtyAllElements()
		{
            this.ResetCachedResolvedStyle();
            
			this.DirtyChildElements();
		}

		#endregion //DirtyAllElements

		#region DisplayToolTip
		internal void DisplayToolTip(ToolBase tool)
		{
			// Check if the tool is in a popup tool which does not have a menu agent at all.
			PopupControlBase popupControl = this.CurrentPopupControl;

			// While a popup with a menu agent is current, a tool outside that agent gets no
			// tooltip.
			if (popupControl != null && popupControl.MenuAgent != null && 
				popupControl.MenuAgent.ContainsTool(tool) == false)
			{
				return;
			}

			string toolTipText		= tool.ToolTipTextResolved;
			string toolTipTitle		= tool.ToolTipTitleResolved;

			// We may be used for ToolTips so use the resolved property.
			string toolTipTextFormatted = tool.ToolTipTextFormattedResolved;

			string shortCutString	= tool.SharedProps.ShortcutString;
			bool suppressShortcuts	= tool is LabelTool;

			Rectangle exclusionRect		= Rectangle.Empty;
			Point mousePosition			= Cursor.Position;
			Point point					= mousePosition;
			// Default placement is 20 pixels below the cursor.
			point.Offset(0, 20);

			if (tool.OwnerIsRibbonGroup)
			{
				UIElement elem = tool.UIElement;
				if (elem != null)
				{
					// The ribbon area is preferred, then the tab page, then the group. The
					// rectangle found becomes the exclusion area the tip avoids.
					UIElement ancestor = elem.GetAncestor(typeof(RibbonAreaUIElement));
					if (ancestor == null)
						ancestor = elem.GetAncestor(typeof(RibbonTabPageUIElement));
					if (ancestor == null)
						ancestor = elem.GetAncestor(typeof(RibbonGroupUIElement));



					Control control = elem.Control;
					if (control != null)
					{
						if (ancestor != null)
						{
                            exclusionRect = control.RectangleToScreen(ancestor.Rect);
							point = control.PointToScreen(new Point(elem.Rect.Left, ancestor.Rect.Bottom + 5));
						}
						else
						{
							point = control.PointToScreen(elem.Rect.Location);
						}
					}
				}
			}

			this.DisplayToolTipHelper(toolTipText, toolTipTitle, toolTipTextFormatted, shortCutString, suppressShortcuts, exclusionRect, point);
		}
		internal void DisplayToolTip(string toolTipText)
		{
			// Only this overload checks ShowToolTipsResolved; the ToolBase overload does not.
			if (this.ShowToolTipsResolved == false)
				return;

			this.DisplayToolTipHelper(toolTipText, null, null, null, false);
		}
		internal void DisplayToolTipHelper(string toolTipText, string toolTipTitle, string toolTipTextFormatted, string shortCutString, bool suppressShortcuts)
		{
			Rectangle exclusionRect = Rectangle.Empty;
			Point point = Cursor.Position;
			point.Offset(0, 20);

			this.DisplayToolTipHelper(toolTipText, toolTipTitle, toolTipTextFormatted, shortCutString, suppressShortcuts, exclusionRect, point);
		}
		internal void DisplayToolTipHelper(string toolTipText, string toolTipTitle, string toolTipTextFormatted, string shortCutString, bool suppressShortcuts, Rectangle exclusionRect, Point point)
		{
			if (this.IsDesignMode)
				return;

			// We should not display tooltips if we are disposed.
			//
			if (this.IsDisposed)
				return;

			if (this.ToolBeingEdited != null)
				return;

			if (this.ToolTipDisplayStyle == ToolTipDisplayStyle.None)
				return;

			bool isFormatted = false;

			string resolvedToolTipText = toolTipText;

			// Use the ToolTipDisplayStyle to decide which text to use; if we want formatted
			// but it doesn't have it then fall back on the regular text.
			if (this.ToolTipDisplayStyle == ToolTipDisplayStyle.Auto && toolTipTextFormatted != null && toolTipTextFormatted.Length > 0)
			{
				// Formatted text is used only with the Auto style and non-empty formatted text;
				// otherwise the plain text is shown.
				isFormatted = true;
				resolvedToolTipText = toolTipTextFormatted;
			}

			// Also consider the toolTipTitle - regardless of whether the text is null, if
			// we have a title then we should use it.
			//
			bool hasToolTipTitle = toolTipTitle != null && toolTipTitle.Length > 0;

			// Either non-empty text or a non-empty title is enough; with both empty nothing is
			// shown.
			if ((resolvedToolTipText == null || resolvedToolTipText.Length == 0) 
				&& !hasToolTipTitle)
			{
				return;
			}

			bool showShortcut = this.ShowShortcutsInToolTips && shortCutString != null && shortCutString.Length > 0 && !suppressShortcuts;

			if (showShortcut)
			{
				// With a title or formatted text the shortcut goes into the title, e.g. "Save
				// (Ctrl+S)"; otherwise it is appended to the plain text.
				if (isFormatted || hasToolTipTitle)
				{
					toolTipTitle = String.Format("{0} ({1})", toolTipTitle, shortCutString);
				}
				else
				{
					resolvedToolTipText = String.Format("{0} ({1})", resolvedToolTipText, shortCutString);
				}
			}

			this.InitializeToolTip(resolvedToolTipText, toolTipTitle, isFormatted);

			// An empty exclusion rectangle means plain placement at the point, honouring
			// right-aligned menus.
			if (exclusionRect.IsEmpty)
				this.ToolTip.Show(point, this.RightAlignedMenusResolved);
			else
				this.ToolTip.Show(point, 0, true, true, true, exclusionRect, true, true);
		}
		#endregion //DisplayToolTip

		#region InitializeToolTip
		internal void InitializeToolTip(string toolTipText, string toolTipTitle, bool isFormatted)
		{
			// The tooltip should get a margin whenever there is only one word and there
			// is not a trailing space.
			//
			if (isFormatted == false)
			{
				// "Save" gets a right margin of 1. "Save file" or "Save " get 5 with ClearType on,
				// else 0. Formatted text always gets 0.
				string temp = (toolTipText ?? String.Empty).Trim();

				if (temp.IndexOf(" ") < 0 && (toolTipText == null || toolTipText.EndsWith(" ") == false))
				{
					// always set the tooltips right margin to 1 unless the tooltip
					// has more than 1 word or ends with a ' ', if so then set it
					// to 0
					this.ToolTip.RightMargin = 1;
				}
                else if (IsClearTypeEnabled())
				{
					this.ToolTip.RightMargin = 5;
				}
				else
				{
					this.ToolTip.RightMargin = 0;
				}
			}
			else
			{
				this.ToolTip.RightMargin = 0;
			}

			switch( this.StyleResolved )
			{
				case ToolbarStyle.Office2007:
					this.ToolTip.DisplayStyle = Infragistics.Win.ToolTipDisplayStyle.Office2007;
					this.ToolTip.BorderStyle  = Infragistics.Win.UIElementBorderStyle.None;
					break;

				case ToolbarStyle.Default:
				case ToolbarStyle.Office2000:
				case ToolbarStyle.Office2003:
				case ToolbarStyle.VisualStudio2005:
				case ToolbarStyle.OfficeXP:
					this.ToolTip.DisplayStyle = Infragistics.Win.ToolTipDisplayStyle.Default;
					this.ToolTip.BorderStyle  = Infragistics.Win.UIElementBorderStyle.Solid;
					break;

				default:
					this.ToolTip.DisplayStyle = Infragistics.Win.ToolTipDisplayStyle.Default;
					this.ToolTip.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
					break;

			}

			this.ToolTip.ToolTipTitle = toolTipTitle;
			this.ToolTip.ToolTipText = toolTipText;
			this.ToolTip.ToolTipTextStyle = isFormatted ? Infragistics.Win.ToolTipTextStyle.Formatted : Infragistics.Win.ToolTipTextStyle.Raw;
			this.ToolTip.InitialDelay = 0;
			this.ToolTip.AutoPopDelay = 0;
			Font font = new Font("Tahoma", 8.0f);
			this.ToolTip.Font = font;
			font.Dispose();
					
			try
			{
				// A failure to find the owning form is ignored, leaving the previous owner in
				// place.
				this.ToolTip.Owner = UltraToolbarsManager.FindFormHelper(this.DockWithinContainer);
			}
			catch
			{
			}
		}
		#endregion //InitializeToolTip

		#region IsClearTypeEnabled

		internal static bool IsClearTypeEnabled()
		{
			try
			{
				Version version = Environment.OSVersion.Version;
				// Returns false below version 5 and on 5.0, so only 5.1 and later query the
				// system. For example 5.0 gives false here, while 5.1 and 6.1 go on.
				if ( ( version.Major != 5 || version.Minor <= 0 ) // Return false on all OS other than XP
					&& version.Major <= 5 ) // and Windows 2003.
					return false;

				// The assert lets the native SystemParametersInfo calls run under partial trust.
				// If it is denied, the SecurityException below makes the answer false.
				new SecurityPermission( SecurityPermissionFlag.UnmanagedCode ).Assert();
				uint fRet = 0;
				NativeWindowMethods.SystemParametersInfoApi(
					NativeWindowMethods.SPI_GETFONTSMOOTHING, 0, 
					ref fRet, 0);

				// The smoothing type is read only when font smoothing is on. With smoothing off
				// the result is false whatever type is set.
				if (fRet == 1)
				{
					uint pvParamOut = 0;
					NativeWindowMethods.SystemParametersInfoApi(
						NativeWindowMethods.SPI_GETFONTSMOOTHINGTYPE, 
						0, ref pvParamOut, 0);

					return pvParamOut == NativeWindowMethods.FE_FONTSMOOTHINGCLEARTYPE;
				}

				return false;
			}
			catch ( System.Security.SecurityException )
			{
				return false;
			}
		}

		#endregion //IsClearTypeEnabled

		#region InitializeDockArea

		internal void DockAreaInitialized( UltraToolbarsDockArea dockArea )
		{
			DockedPosition dockedPosition = dockArea.DockedPosition;

			if ( dockedPosition != DockedPosition.Floating)
			{
				// The registered dock area replaces any earlier one at the same position. Toolbars
				// are added to it right away only outside initialization. A floating dock area is
				// never stored here; only the cache list is created, once, before initialization
				// ends.
				this.dockAreas[(int)dockedPosition] = dockArea;

				// The toolbars have to be re-added when a new in-box dock area is added.
				//
				if ( ! this.Initializing )
					this.AddToolbarsToDockArea( dockedPosition );
			} 
			else 
			{
				// this will be assigned when the parent is assigned (if applicable) or 
				// when we assign our dockwithincontainer in case it wasn't in a container
				//
				if ( !this.Initialized && this.cachedDockAreas == null)
					this.cachedDockAreas = new System.Collections.ArrayList();
			}
		}

		#endregion //InitializeDockAreas

		#region DragToolCancelled

		internal void DragToolCancelled()
		{
			if (this.toolBeingDragged != null && this.toolDragPointInfo != null)
			{
				// The cancel flag is set before OnDragToolEnd so the end handling sees the drag as
				// cancelled.
				this.ToolDragPointInfo.DragCancelled = true;
				this.OnDragToolEnd();
			}
		}
		#endregion //DragToolCancelled
    
		#region DrawToolDragInsertionPoint

		internal static void DrawToolDragInsertionPoint(bool drawVerticalInsertionPoint,
			bool drawAtFarEnd,
			UIElement element, 
			ref UIElementDrawParams drawParams)
		{


			Rectangle defaultIndicatorRect = element.Rect;

			Point[] lineStartEndPoints;

			int startPointIndex = 0;

			if (drawVerticalInsertionPoint)			
			{
				// The 2-pixel line runs 3 pixels in from the leading edge. Each pair of points
				// below is one short cap segment at both ends, 5 and then 3 pixels wide. A far-end
				// insertion moves everything by Width - 6: with Left 10 and Width 20 the line sits
				// at x 13, or at x 27 (Right - 3) at the far end.
				lineStartEndPoints = new Point[]{new Point(defaultIndicatorRect.Left + 3, defaultIndicatorRect.Top), new Point(defaultIndicatorRect.Left + 3, defaultIndicatorRect.Bottom)};

				Point[] verticalArrowHeadNosePoints = new Point[]{new Point(defaultIndicatorRect.Left, defaultIndicatorRect.Top), new Point(defaultIndicatorRect.Left+5, defaultIndicatorRect.Top),
																	 new Point(defaultIndicatorRect.Left + 1, defaultIndicatorRect.Top + 1), new Point(defaultIndicatorRect.Left + 4, defaultIndicatorRect.Top + 1),
																	 new Point(defaultIndicatorRect.Left, defaultIndicatorRect.Bottom - 1), new Point(defaultIndicatorRect.Left + 5, defaultIndicatorRect.Bottom - 1),
																	 new Point(defaultIndicatorRect.Left + 1, defaultIndicatorRect.Bottom - 2), new Point(defaultIndicatorRect.Left + 4, defaultIndicatorRect.Bottom - 2)};

				// is a far-end insertion
				if (drawAtFarEnd)
				{
					for (startPointIndex = 0; startPointIndex < 2; startPointIndex++)					
						lineStartEndPoints[startPointIndex].Offset(defaultIndicatorRect.Width - 6, 0);																				

					for (startPointIndex = 0; startPointIndex < 8; startPointIndex++)					
						verticalArrowHeadNosePoints[startPointIndex].Offset(defaultIndicatorRect.Width - 6, 0);
				}

				// we need a thick pen, so unfortunately can't use SystemPens
				Pen thickLinePen = Utilities.CreatePen(System.Drawing.SystemColors.ControlText, 2);
				drawParams.Graphics.DrawLine(thickLinePen, lineStartEndPoints[0], lineStartEndPoints[1]);
				thickLinePen.Dispose();

				// Steps by 2 because the points are stored as start and end pairs.
				for (startPointIndex = 0; startPointIndex < 8; startPointIndex += 2)
				{
					drawParams.Graphics.DrawLine(System.Drawing.SystemPens.ControlText, verticalArrowHeadNosePoints[startPointIndex], verticalArrowHeadNosePoints[startPointIndex+1]);					
				}
			}
				// horizontal line
			else
			{
				// Same shape turned sideways: the line is 3 pixels below the top, with caps at the
				// left and right. A far-end insertion shifts it by Height - 6.
				lineStartEndPoints = new Point[]{new Point(defaultIndicatorRect.Left, defaultIndicatorRect.Top + 3), new Point(defaultIndicatorRect.Right, defaultIndicatorRect.Top + 3)};
				
				Point[] horizontalArrowHeadNosePoints = new Point[]{new Point(defaultIndicatorRect.Left, defaultIndicatorRect.Top), new Point(defaultIndicatorRect.Left, defaultIndicatorRect.Top + 5),
																	   new Point(defaultIndicatorRect.Left + 1, defaultIndicatorRect.Top + 1), new Point(defaultIndicatorRect.Left + 1, defaultIndicatorRect.Top + 4),
																	   new Point(defaultIndicatorRect.Right - 1, defaultIndicatorRect.Top), new Point(defaultIndicatorRect.Right - 1, defaultIndicatorRect.Top + 5),
																	   new Point(defaultIndicatorRect.Right - 2, defaultIndicatorRect.Top + 1), new Point(defaultIndicatorRect.Right - 2, defaultIndicatorRect.Top + 4)};

				// is a far-end insertion
				if (drawAtFarEnd)
				{
					for (startPointIndex = 0; startPointIndex < 2; startPointIndex++)					
						lineStartEndPoints[startPointIndex].Offset(0, defaultIndicatorRect.Height - 6);																				
									
					for (startPointIndex = 0; startPointIndex < 8; startPointIndex++)
						horizontalArrowHeadNosePoints[startPointIndex].Offset(0, defaultIndicatorRect.Height - 6);					
				}
				
				// we need a thick pen, so unfortunately can't use SystemPens
				Pen osThickLinePen = Utilities.CreatePen(System.Drawing.SystemColors.ControlText, 2);										
				drawParams.Graphics.DrawLine(osThickLinePen, lineStartEndPoints[0], lineStartEndPoints[1]);
				osThickLinePen.Dispose();

				for (startPointIndex = 0; startPointIndex < 8; startPointIndex += 2)
				{
					drawParams.Graphics.DrawLine(System.Drawing.SystemPens.ControlText, horizontalArrowHeadNosePoints[startPointIndex], horizontalArrowHeadNosePoints[startPointIndex+1]);					
				}
			}	
		}
		#endregion //DrawToolDragInsertionPoint
    
		#region DrawToolSelectionRect

		internal void DrawToolSelectionRect( UIElement element, ref UIElementDrawParams drawParams, ToolBase associatedTool )
		{
			Rectangle rect = element.Rect;

			// The inset keeps the 2-pixel pen, centred on the outline, within the element.
			rect.Inflate(-1, -1);

			// No selection frame is drawn where an insertion marker is shown for this tool.
			if ( this.ShouldDisplayInsertionPoint(associatedTool, element ) )
				return;

			this.DrawToolSelectionRect( rect, ref drawParams );

		}

		internal void DrawToolSelectionRect( Rectangle rect, ref UIElementDrawParams drawParams )
		{
			// No frame is drawn while a tool is being resized.
			if ( this.toolBeingResized == null )
			{
				Pen thickLinePen = Utilities.CreatePen(System.Drawing.SystemColors.ControlText, 2);	
				drawParams.Graphics.DrawRectangle(thickLinePen, rect);

				thickLinePen.Dispose();
			}

		}

		#endregion //DrawToolSelectionRect

		#region EnsureComponentIsSelectedInDesigner

		internal void EnsureComponentIsSelectedInDesigner()
		{
			// Determine if the control is already selected.
			//
			ISelectionService ss = this.GetService(typeof (ISelectionService)) as ISelectionService;

			if (ss != null)
			{
				if (ss.PrimarySelection == this)
					return;

				ss.SetSelectedComponents( new object[] {this}, SelectionTypes.Replace);
			}
		}

		#endregion //EnsureComponentIsSelectedInDesigner

		#region EnterCustomizeMode

		internal void EnterCustomizeMode( IToolbarCustomizer dlg )
		{
			// save the customize dialog
			this.customizeDialog = dlg;

			// set a flag to indicate that we are customizing 
			this.customizing = true;

			this.RefreshStatusBar();

			// Layout is suspended around the dock area changes so they lay out once on resume.
			// DockWithinContainer must be non-null here.
			this.DockWithinContainer.SuspendLayout();

			// go through each dock area and tell it to set its properties into the 
			// customizing mode
			//
			for (int i = 0; i < 4; i++)
			{
				if (this.dockAreas[i] != null)
					this.dockAreas[i].OnBeginCustomizing();
			}

			// if we are enabling toolbar customization then go through
			// the floating toolbars and set them to the customize mode as well
			//
			foreach( FloatingToolbarWindowBase window in this.FloatingWindows )
			{
				// The dialog decides per floating toolbar. ExitCustomizeMode asks the same
				// question, so both must answer alike for each window.
				if (dlg.ShouldDisplayNewToolPlaceHolder(window.Toolbar))
					window.DockArea.OnBeginCustomizing();
			}

			this.DockWithinContainer.ResumeLayout(true);
			this.DockWithinContainer.PerformLayout();

			// let the tools that care know that we are now in customize mode
			this.NotifyCustomizeModeChange();

			this.toolOwnerWithCapture = null;

			// turn off the active tool
			this.InternalSetActiveTool(null, true, true);

			// add our code to get informed when a dropdownlist control is dropped
			DropDownManager.ActivationChanged += new DropDownManager.ActivationChangedEventHandler(this.OnActivationChanged);

			// Both handlers are removed in ExitCustomizeMode. The static DropDownManager event
			// keeps this manager referenced until then.
			this.MouseHook += new MouseHookEventHandler(this.OnMouseHookMessageReceived);

			// The dialog is told last, after all customize state is in place.
			dlg.OnEnterCustomizeMode(this);
		}

		#endregion //EnterCustomizeMode

		#region ExitEditMode

		internal bool ExitEditMode()
		{
			ToolBase activeTool = this.ActiveTool;

			if ( activeTool != null && activeTool.IsToolInEditMode )
			{
				// Returns false only when the active tool refuses to leave edit mode.
				if (!activeTool.ExitEditMode(false, false))
					return false;
			}
			return true;
		}

		#endregion //ExitEditMode

		#region ExitCustomizeMode

		internal void ExitCustomizeMode( IToolbarCustomizer dlg )
		{
			// detach our events
			DropDownManager.ActivationChanged -= new DropDownManager.ActivationChangedEventHandler(this.OnActivationChanged);

			// Hooks are detached first so no mouse messages arrive while customize state is torn
			// down.
			this.MouseHook -= new MouseHookEventHandler(this.OnMouseHookMessageReceived);

			if (this.customizeDialogHasCapture)
			{
				this.SetCustomizeDialogCapture(false);
			}

			// set a flag to indicate that we are no longer customizing 
			this.customizing = false;

			this.toolBeingCustomized = null;

			this.menuItemBeingCustomized = null;

			// detach the customize dialog
			this.customizeDialog = null;

			// Unlike entering, a missing container is tolerated here.
			if (this.DockWithinContainer != null)
				this.DockWithinContainer.SuspendLayout();

			// go through each dock area and tell it to leave the customizing mode
			//
			for (int i = 0; i < 4; i++)
			{
				if (this.dockAreas[i] != null)
					this.dockAreas[i].OnEndCustomizing();
			}

			// if we are disabling customization then go through
			// the floating toolbars and set them to the regular mode as well
			//
			foreach( FloatingToolbarWindowBase window in this.FloatingWindows )
			{
				if (dlg.ShouldDisplayNewToolPlaceHolder(window.Toolbar))
					window.DockArea.OnEndCustomizing();
			}

			if (this.DockWithinContainer != null)
			{
				this.DockWithinContainer.ResumeLayout(true);
				this.DockWithinContainer.PerformLayout();
			}

			// let the tools that care know that customize mode has ended
			this.NotifyCustomizeModeChange();

			// close any of our submenus
			this.CloseAllOpenToolbarSubmenus();

			// set the isDirty flag so we get new resolved properties
			this.DirtyChildElements();

			this.RefreshStatusBar();

			dlg.OnExitCustomizeMode();
		}
		#endregion //ExitCustomizeMode				
	}
}
