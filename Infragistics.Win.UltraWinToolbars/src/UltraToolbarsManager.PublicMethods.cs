#region Using directives
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars.Design;
#endregion // Using directives



namespace Infragistics.Win.UltraWinToolbars
{
	#region UltraToolbarsManager Class

	/// <summary>
	/// Component which provides manager for toolbar tools to provide toolbar support for an application.
	/// </summary>
	public partial class UltraToolbarsManager : UltraComponentControlManagerBase, Infragistics.Shared.IUltraLicensedComponent, System.ComponentModel.ISupportInitialize, IToolsCollectionOwner, System.ComponentModel.IExtenderProvider, IMessageFilter, IImageListProvider, IPopupItemProvider, IToolbarsManager, ICodeDomSerializableEX, ICodeDomSerializable
	{
		#region Methods
		#region Public methods

		/// <summary>
		///  Gets the UltraToolbarsManager whose toolbars are docked within the control passed as a parameter.
		/// </summary>
		/// <param name="container">Control which contains the dock areas of the ultra toolbars manager.</param>
		public static UltraToolbarsManager FromContainer( Control container )
		{
			if ( container == null )
				return null;

            Control.ControlCollection controlsCol = container.Controls;
            UltraToolbarsManager                    toolbarsManager = null;

            if (controlsCol == null || controlsCol.Count == 0)
                return null;

            UltraToolbarsDockArea    dockArea = null;

            // Only direct children are checked. A dock area counts only if its manager docks
            // within this very container, and the first such dock area wins.
            foreach (Control control in controlsCol)
            {
                dockArea = control as UltraToolbarsDockArea;

                if (dockArea != null && dockArea.ToolbarsManager != null)
                {
                    // Make sure the dockwithincontainer is the same control we're inspecting
                    //
                    if (dockArea.ToolbarsManager.DockWithinContainer == container)
                    {
                        toolbarsManager = dockArea.ToolbarsManager;
                        break;
                    }
                }
            }

			return toolbarsManager;
		}

		/// <summary>
		///  Gets the UltraToolbarsManager whose toolbars are docked within the form passed as a parameter.
		/// </summary>
		/// <param name="form">Form which contains the dock areas of the ultra toolbars manager.</param>
		public static UltraToolbarsManager FromForm( Form form )
		{
			return FromContainer( form );
		}

		/// <summary> Method for retrieving category list.</summary>
		public string[] GetCategories()
		{
			System.Collections.ArrayList		categories = new System.Collections.ArrayList( this.Tools.Count );

			for ( ToolsCollectionBase tools = this.Tools; tools != null; )
			{
				foreach ( ToolBase tool in tools )
				{
					if ( !tool.IsHiddenByMdiMerge && tool.CategoryResolved != null )
					{
						if ( tool.CategoryResolved != null && tool.CategoryResolved.Length > 0 )
						{
							// Duplicates are removed by exact, case-sensitive string equality.
							// "File" and "file" both appear, while GetCategoryTools matches either
							// one ignoring case.
							if ( !categories.Contains( tool.CategoryResolved ) )
							{
								categories.Add( tool.CategoryResolved );
							}
						}
					}
				}

                // The loop visits Tools, then MergedTools, then stops. If MergedTools is null or
                // is the same collection as Tools, only one pass runs.
                tools = tools != this.MergedTools ? this.MergedTools : null;
			}

			categories.TrimToSize();

			return (string[])categories.ToArray( typeof( string ) );
		}

		/// <summary> Method for getting tools with the specified category.</summary>
		public ToolBase[] GetCategoryTools( string requestedCategory )
		{
			System.Collections.ArrayList		list = new System.Collections.ArrayList( this.Tools.Count );

			for ( ToolsCollectionBase tools = this.Tools; tools != null; tools = tools != this.MergedTools ? this.MergedTools : null )
			{
				foreach ( ToolBase tool in tools )
				{
					// The match ignores case under the current culture. A null or empty
					// requestedCategory never matches, because only non-empty categories pass, so
					// the result is an empty array.
					if ( !tool.IsHiddenByMdiMerge && tool.CategoryResolved != null && tool.CategoryResolved.Length > 0 && string.Compare( tool.CategoryResolved, requestedCategory, true, System.Globalization.CultureInfo.CurrentCulture ) == 0 )
					{
						list.Add( tool );
					}
				}
			}

			list.TrimToSize();

			return (ToolBase[])list.ToArray( typeof( ToolBase ) );
		}

		/// <summary>
		/// Returns the height of dock area.
		/// </summary>
		/// <param name="dockArea">Specifies which dock area egdge is height asked for. Top and Bottom dock areas are the only ones allowed.</param>
		/// <returns>Height of the dock area.</returns>
		public int GetDockHeight(DockedPosition dockArea)
		{
			// Only Floating is rejected. Any other value is used directly as an index into
			// dockAreas, so the enum's numeric values must line up with that array.
			if (dockArea == DockedPosition.Floating)
				throw new ArgumentException(SR.GetString("LE_V2_Exception_105"));
			return this.dockAreas[(int)dockArea].Height;
		}

		/// <summary>
		/// Returns the width of dock area.
		/// </summary>
		/// <param name="dockArea">Specifies which dock area egde is width asked for. Left and Right dock areas are the only ones allowed.</param>
		/// <returns>Width of the dock area.</returns>
		public int GetDockWidth(DockedPosition dockArea)
		{
			if (dockArea == DockedPosition.Floating)
				throw new ArgumentException(SR.GetString("LE_V2_Exception_106"));
			return this.dockAreas[(int)dockArea].Width;
		}

		/// <summary> Analyzes all available tools lists to find the specified container. </summary>
		public ToolBase GetToolThatContainsControl( System.Windows.Forms.Control containedControl )
		{
			if ( containedControl == null )
			{
				throw new ArgumentNullException( SR.GetString("LER_Exception_13") );
			}

			ToolBase tool = null;


			// First look in the merged tools.
			if ( this.MdiParentManagerInternal != null && this.IsMdiMerged )
			{
				tool = this.MdiParentManagerInternal.GetToolThatContainsControl( containedControl );
			}

			if ( tool != null )
			{
				return tool;
			}


			// Then look in local tools.
			tool = this.Tools.GetToolThatContainsControl( containedControl );
			if ( tool != null )
			{
				return tool;
			}


			// Finally in local merged tools.
			if ( mergedTools != null )
			{
				return this.mergedTools.GetToolThatContainsControl( containedControl );
			}

			return null;
		}

		/// <summary>
		///  Loads collection of toolbars from a stream.
		/// </summary>
		/// <param name="stream">The stream object to read from.</param>
		public void LoadFromBinary( System.IO.Stream stream )
		{
			LoadHelper( stream, true );
		}

		/// <summary>
		///  Loads collection of toolbars from a stream.
		/// </summary>
		/// <param name="filename">Specifies the file of the stream to read from.</param>
		public void LoadFromBinary( string filename )
		{
			// FileMode.Open throws if the file is missing. The stream is closed even when loading
			// throws.
			FileStream stream = new FileStream( filename, System.IO.FileMode.Open, System.IO.FileAccess.Read );
			try
			{
				LoadHelper( stream, true );
			}
			finally
			{
				stream.Close();
			}
		}

		/// <summary> Loads the settings of a Toolbars Manager object from an xml representation of the object. </summary>
		/// <param name="stream">The stream object to read from.</param>
		public void LoadFromXml( System.IO.Stream stream )
		{
			LoadHelper( stream, false );
		}

		/// <summary>
		///  Loads collection of toolbars from a stream.
		/// </summary>
		/// <param name="filename">Specifies the file of the stream to read from.</param>
		public void LoadFromXml( string filename )
		{
			FileStream stream = new FileStream( filename, System.IO.FileMode.Open, System.IO.FileAccess.Read );
			try
			{
				LoadHelper( stream, false );
			}
			finally
			{
				stream.Close();
			}
		}

		/// <summary> Method to be called when a popup tool is opened e.g. MenuTool, PopupMenuTool, PopupControlContainerTool etc.</summary>
		/// <param name="tool">The tool that is being opened.</param>
		internal void OnPopupOpening( PopupToolBase tool )
		{
			// The deactivate hook is installed only when no popup is current, that is, for the
			// first popup of a chain, not for each submenu.
			if ( this.CurrentPopupControl == null ) 
			{
				this.HookOwnedFormDeactivateEvent();
			}
		}

		/// <summary>
		/// Refreshes the contents and layout of the popup menus that are currently open.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void RefreshOpenLeafMenu()
		{
			// The loop runs over a copy, so the refresh work inside it cannot disturb enumeration
			// if it changes PopupControls.
			PopupControlBase[] popupControlsArray = (PopupControlBase[])this.PopupControls.ToArray(typeof(PopupControlBase));

			foreach ( PopupControlBase popupControlBase in popupControlsArray )
			{
				if ( popupControlBase != null && !popupControlBase.IsDisposed && popupControlBase.ControlElement != null )
				{
					if ( popupControlBase.MenuAgent != null && popupControlBase.MenuAgent.PopupTool != null && this.ToolBeingEdited == null )
					{
						// Contents are rebuilt only when this popup has no open submenu item. The
						// size and child elements below are dirtied either way.
						if ( popupControlBase.MenuAgent.ActiveMenuItem == null || !popupControlBase.MenuAgent.ActiveMenuItem.IsOpen )
						{
							popupControlBase.MenuAgent.PopupTool.RefreshDropDownContents();
						}
					}

					popupControlBase.MenuAgent.RecalculateDropdownSize();
					popupControlBase.ControlElement.DirtyChildElements();

					// Dirty embedable element in regular popup
					if ( popupControlBase.Controls.Count > 0 && popupControlBase.Controls[0].GetType() == typeof( UltraToolbarsDockArea ) )
					{
						((UltraToolbarsDockArea)popupControlBase.Controls[0]).ControlElement.DirtyChildElements();
					}
				}
			}
		}

		/// <summary>
        /// Refreshes the toolbars that have been merged.
		/// </summary>
		public void RefreshMerge() 
		{
			// nothing to do if a merge or unmerge hasn't occurred
			if (!IsMdiMerged) 
				return;

			// if this is a child, then call the original parent in the call stack
			if (this.MdiParentManagerInternal != null)
			{
				// A merged child never refreshes itself; the parent owns ActiveMdiChildManager and
				// redoes the merge.
				this.MdiParentManagerInternal.RefreshMerge();
				return;
			}

			if (this.ActiveMdiChildManager == null)
				return;

			// clear the active tool because it is not in the correct collection after
			// changing active child managers
			this.SetRedraw( false );
			try
			{
				this.ActiveTool = null;
				InternalSetActiveMdiChildManager(this.ActiveMdiChildManager, this.MdiMergeable, true);
			}
			finally
			{
				// Redraw is restored even when the re-merge throws.
				this.SetRedraw( true );
			}			
		}

		/// <summary>
		/// Registers a category of custom tools.
		/// </summary>
		/// <param name="toolProvider">An interface for a class that handles custom tools.</param>
		/// <param name="toolID">An identifier for the tool that will be called by the <see cref="IToolProvider"/> interface.</param>
		/// <param name="customizerDisplayName">A string description of the category of tools displayed in the UltraToolbarsManager Customize dialog.</param>
		/// <param name="instanceNameBase">The initials of the object representing the tool category that should be registered that is passed to the <see cref="IToolProvider"/> interface.</param>
		public static bool RegisterCustomToolType(IToolProvider toolProvider, Guid toolID, string customizerDisplayName, string instanceNameBase) 
		{
			return RegisterToolType(toolProvider, toolID, customizerDisplayName, instanceNameBase, true);
		}

		/// <summary>
		/// Resets all toolbars and tools in the UltraToolbarsManager to their original state. This returns them to the state they were in when initialized.
		/// </summary>
		public void ResetState()
		{
			// Reset the recently used information
			this.ResetUsageData();

			// remove any customized toolbars
			object[] allItems = this.Toolbars.All;

			// The loop runs over a snapshot because non-stock toolbars are removed from Toolbars
			// inside it.
			foreach (UltraToolbar toolbar in allItems)
			{
				// Customized (non-stock) toolbars are removed entirely, while stock toolbars stay
				// and only have their tools' customizations reset.
				if (false == toolbar.IsStockToolbar)
					this.Toolbars.Remove(toolbar);
				else
				{
					// reinit the tools
					toolbar.Tools.ResetCustomizations();
				}
			}

			// Usage data was reset first, and the state of each root tool is reset along with
			// every instance of it on the toolbars.
			foreach ( ToolBase tool in this.Tools )
			{
				// Reset shared properties, including shared props for tool instances in the toolbars collection.
				tool.ResetState();

				foreach ( ToolBase toolInstance in tool.SharedProps.ToolInstances )
				{
					toolInstance.ResetState();
				}
			}

			this.DirtyAllElements();
		}

		/// <summary>
		/// Resets all toolbars and tools in the UltraToolbarsManager to their original state. This
		/// returns them	to the state they were in when initialized.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note:</b> This method has been deprecated. Use the <b>ResetState</b> method instead.</p>
		/// </remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("The 'ResetToolbarsAndTools' method has been deprecated. Use the 'ResetState' method instead.", false)]
		public void ResetToolbarsAndTools()
		{
			this.ResetState();
		}

		/// <summary>
		/// Resets the usage information for the tools, thus making all of the recently used buttons as infrequently used
		/// </summary>
		public void ResetUsageData()
		{
			foreach ( ToolBase tool in this.Tools )
			{
				tool.ResetClickCount();

				// Also reset usage data for tool instances on toolbars.
				foreach ( ToolBase toolInstance in tool.SharedProps.ToolInstances )
				{
					toolInstance.ResetClickCount();
					// Only toolbar instances get CustomizedRecentlyUsed set back to Default; the
					// root tool only has its click count reset.
					toolInstance.CustomizedRecentlyUsed = Infragistics.Win.DefaultableBoolean.Default;
				}
			}
		}

		/// <summary>
		/// Returns the RibbonGroup object for the group containing the specified point. If the point is not within a 
		/// Ribbon tab's group (or if the Ribbon is not displayed), this method will return null.
		/// </summary>
		/// <param name="point">A Point structure that represents the location of interest in screen coordinates.</param>
		/// <returns>Ribbon tab's group, or null if none was found.</returns>
		/// <remarks>
		/// <para class="body">
		/// This method will return the RibbonGroup for the specified point, even 
		/// if displayed on the Quick Access Toolbar.
		/// </para>
		/// </remarks>
		public RibbonGroup RibbonGroupFromPoint(Point point)
		{
			return this.Ribbon.GroupFromPoint(point);
		}

		/// <summary>
		/// Returns the Ribbon tab object for the tab containing the specified point. If the point is not within a 
		/// Ribbon tab's bounds (or if the Ribbon is not displayed), this method will return null.
		/// </summary>
		/// <param name="point">A Point structure that represents the location of interest in screen coordinates.</param>
		/// <returns>Ribbon tab, or null if none was found.</returns>
		/// <remarks>
		/// <para class="body">
		/// This method will return the RibbonTab for the specified point, even if 
		/// the point is over a group or tool in the tab.
		/// </para>
		/// </remarks>
		public RibbonTab RibbonTabFromPoint(Point point)
		{
			return this.Ribbon.TabFromPoint(point);
		}



		/// <summary>
		/// Saves Toolbars Manager's collection of toolbars into a stream.
		/// </summary>
		/// <param name="stream">The stream object to write to.</param>
		/// <param name="saveCustomizations">Specifies whether the customizations (changes at runtime) should be saved.</param>
		public void SaveAsBinary( System.IO.Stream stream, bool saveCustomizations )
		{
			this.SaveHelper( stream, true, saveCustomizations );
		}

		/// <summary>
		/// Saves Toolbars Manager's collection of toolbars into a stream.
		/// </summary>
		/// <param name="filename">Specifies the file of the stream to write to.</param>
		/// <param name="saveCustomizations">Specifies whether the customizations (changes at runtime) should be saved.</param>
		public void SaveAsBinary( string filename, bool saveCustomizations )
		{

			// FileMode.Create truncates an existing file before writing, so a save that throws
			// leaves it truncated or partial.
			FileStream stream = new FileStream( filename, System.IO.FileMode.Create, System.IO.FileAccess.Write );
			try
			{
				this.SaveHelper( stream, true, saveCustomizations );
			}
			finally
			{
				stream.Close();
			}
		}

		/// <summary> Saves the settings of a Toolbars Manager object into an xml representation of the object. </summary>
		/// <param name="stream">The stream where to save the information to.</param>
		/// <param name="saveCustomizations">Specifies whether the customizations (changes at runtime) should be saved.</param>
		public void SaveAsXml( System.IO.Stream stream, bool saveCustomizations )
		{
			this.SaveHelper( stream, false, saveCustomizations );
		}

		/// <summary> Saves the settings of a Toolbars Manager object into an xml representation of the object. </summary>
		/// <param name="filename">The name of the file where to save the information to.</param>
		/// <param name="saveCustomizations">Specifies whether the customizations (changes at runtime) should be saved.</param>
		public void SaveAsXml( string filename, bool saveCustomizations )
		{
			FileStream stream = new FileStream( filename, System.IO.FileMode.Create, System.IO.FileAccess.Write );
			try
			{
				this.SaveHelper( stream, false, saveCustomizations );
			}
			finally
			{
				stream.Close();
			}
		}
	
		/// <summary> Shows popup menu with given key at the mouse position. </summary>
		public void ShowPopup( string popupToolKey )
		{
			this.ShowPopup( popupToolKey, Control.MousePosition, null );
		}

		/// <summary>
		/// Shows popup menu at the mouse position.
		/// </summary>
		/// <param name="popupToolKey">Key of the popup tool that specifies the popup.</param>
		/// <param name="showMiniToolbar">A boolean flag used to indicate whether to show the MiniToolbar for this popup if applicable</param>
		public void ShowPopup(string popupToolKey, Boolean showMiniToolbar)
		{
			this.ShowPopup(popupToolKey, Control.MousePosition, null, showMiniToolbar );
		}

		/// <summary> Shows popup menu with given key and at given point. </summary>
		public void ShowPopup( string popupToolKey, Point screenPoint )
		{
			this.ShowPopup( popupToolKey, screenPoint, null );
		}

		/// <summary> Shows popup menu with given key and owner at the mouse position. </summary>
		public void ShowPopup( string popupToolKey, Control owner )
		{
			this.ShowPopup(popupToolKey, owner, Control.MousePosition);
		}

		/// <summary> Shows popup menu with given key and at given point. </summary>
		public void ShowPopup(string popupToolKey, Control owner, Point screenPoint)
		{
			// Owner-based overloads place the menu beside the point, left or right by alignment,
			// while the other overloads drop it below.
			this.ShowPopup(popupToolKey, screenPoint, null, System.Drawing.Rectangle.Empty,
								(RightAlignedMenusResolved ? DropDownPosition.LeftOfExclusionRect : DropDownPosition.RightOfExclusionRect), owner);
		}

		/// <summary> Shows popup menu with given key and at given point. </summary>
		public void ShowPopup( string popupToolKey, Point screenPoint, Control sourceControl )
		{
			this.ShowPopup( popupToolKey, screenPoint, sourceControl, false );
		}

        /// <summary>
        /// Causes the specified popup tool to be displayed.
        /// </summary>
        /// <param name="popupToolKey">The key of the popup tool to display.</param>
        /// <param name="screenPoint">The screen position (in Point) where the popup should be displayed.</param>
        /// <param name="sourceControl">The Control with which the popup menu is associated.</param>
        /// <param name="showMiniToolbar">A boolean flag used to indicate whether to show the MiniToolbar for this popup if applicable</param>
        public void ShowPopup(string popupToolKey, Point screenPoint, Control sourceControl, Boolean showMiniToolbar)
        {
            this.ShowPopup(popupToolKey, screenPoint, sourceControl, System.Drawing.Rectangle.Empty,
                                DropDownPosition.BelowExclusionRect, null, RightAlignedMenusResolved, showMiniToolbar);
        }

		internal void ShowPopupHelper( PopupToolBase popupTool, Point screenPoint, Rectangle exclusionRect,
			DropDownPosition dropdownPosition, Control sourceControl, Control owner )
		{
			this.ShowPopupHelper(popupTool, screenPoint, exclusionRect, dropdownPosition, sourceControl, owner, RightAlignedMenusResolved, false);
		}

		internal void ShowPopupHelper( PopupToolBase popupTool, Point screenPoint, Rectangle exclusionRect,
										DropDownPosition dropdownPosition, Control sourceControl, Control owner,
										bool alignRight, bool showMiniToolbar)
		{
			// Capture, edit mode and the active tool are all cleared before the popup opens.
			this.toolOwnerWithCapture = null;

			this.ForceExitEditMode();

			this.InternalSetActiveTool( null, false, true );

			// See if we need to activate our parent form
			Form activateForm = null;

			if ( null != sourceControl )
			{
				activateForm = FindFormHelper( sourceControl );
			}
			else
			{
				activateForm = FindFormHelper( owner );
			}

			// Only an MDI child form is activated. This if governs the ActivateForm call below
			// despite the blank line between them.
			if ( null != activateForm && activateForm.IsMdiChild )

                ToolbarsManagerUtilities.ActivateForm(activateForm);

			// This check comes after activation, so a popup hidden by the MDI merge still
			// activates the child form but silently shows nothing.
			if ( popupTool.IsHiddenByMdiMerge )
				return;

			// The owner falls back in this order: the MDI parent's container when merged, then
			// this manager's container, then sourceControl. With none of them available the call
			// throws.
			if ( owner == null )
			{
				if ( this.MdiParentManagerInternal != null && this.IsMdiMerged )
					owner = this.MdiParentManagerInternal.DockWithinContainer;
				else
					owner = this.DockWithinContainer;

				if ( owner == null )
					owner = sourceControl;

				if ( owner == null )
					throw new System.InvalidOperationException( SR.GetString( "LE_V2_Exception_120" ) );
			}

			Rectangle        exclusionRect2;

			// An empty exclusion rect becomes a 1x1 rect just above and left of the point. For
			// example, (100,200) gives (99,199,1,1), so the popup opens at the point itself.
			if ( exclusionRect.IsEmpty )
				exclusionRect2 = new Rectangle( screenPoint.X - 1, screenPoint.Y - 1, 1, 1 );
			else
				exclusionRect2 = exclusionRect;

			popupTool.DropDown( owner, screenPoint, exclusionRect2, dropdownPosition, false, false, alignRight, true, sourceControl, popupTool.DefaultSplitMonitorAction, showMiniToolbar );
		}

		/// <summary> Show popup menu with given key, at mouse position, and with exclusion rect.</summary>
		public void ShowPopup( string popupToolKey, Point screenPoint, Control sourceControl, Rectangle exclusionRect, DropDownPosition dropdownPosition )
		{
			this.ShowPopup( popupToolKey, screenPoint, sourceControl, exclusionRect, dropdownPosition, null );
		}

		/// <summary> Show popup menu with given key, at mouse position, and with exclusion rect.</summary>
		public void ShowPopup( string popupToolKey, Point screenPoint, Control sourceControl, Rectangle exclusionRect, DropDownPosition dropdownPosition, Control owner )
		{
			this.ShowPopup(popupToolKey, screenPoint, sourceControl, exclusionRect, dropdownPosition, owner, this.RightAlignedMenusResolved);
		}

		/// <summary> Show popup menu with given key, at mouse position, and with exclusion rect.</summary>
		public void ShowPopup(string popupToolKey, Point screenPoint, Control sourceControl, Rectangle exclusionRect, DropDownPosition dropdownPosition, Control owner, bool alignRight )
		{
            this.ShowPopup(popupToolKey, screenPoint, sourceControl, exclusionRect, dropdownPosition, owner, alignRight, false );

        }

		/// <summary> Show popup menu with given key, at mouse position, and with exclusion rect.</summary>
		public void ShowPopup(string popupToolKey, Point screenPoint, Control sourceControl, Rectangle exclusionRect, DropDownPosition dropdownPosition, Control owner, bool alignRight, bool showMiniToolbar )
		{
			// When in MDI mode, forward popup tools to the parent managers.
			//
			if ( null != this.MdiParentManagerInternal && this.IsMdiMerged )
			{
				// A merged child forwards the request to its MDI parent, which holds the merged
				// popups.
				this.MdiParentManagerInternal.ShowPopup( popupToolKey, screenPoint, sourceControl, exclusionRect, dropdownPosition, owner, alignRight, showMiniToolbar );
				return;
			}


            ToolBase tool = null;

			// A key found locally but without a PopupTool falls through to the merged tools
			// search.
			int index = this.Tools.IndexOf( popupToolKey );

			if ( index >= 0 )
			{
                tool = this.Tools[ index ];
			}

            if ( null == tool || null == tool.PopupTool )
			{
                if ( null != this.mergedTools )
				{
					// The lookup key is lowered with the current culture and interned, because the
					// match below uses reference equality against each merged tool's interned
					// lowercase key. Changing the culture or dropping the Intern call would make
					// every merged lookup fail.
					string keyLower = string.Intern( popupToolKey.ToLower( System.Globalization.CultureInfo.CurrentCulture ) );

					// Now see if it is a merged tool.
					//
					for ( int i = 0; i < this.mergedTools.Count; i++ )
					{
                        ToolBase mergedTool = this.mergedTools[ i ];

						if ( object.ReferenceEquals( keyLower, ((IKeyedSubObjectEx)mergedTool).KeyLowercaseInterned ) && mergedTool.PopupTool != null )
						{
                            tool = mergedTool;
							break;
						}
					}
				}
			}

            // A key found in Tools whose tool has no PopupTool, and with no merged popup of the
            // same key, gets past this check. It then hits the second ArgumentException further
            // down, so an unknown key and a non-popup key raise different messages.
            if ( null == tool )
            {
                throw new System.ArgumentException( SR.GetString("LER_Exception_11", popupToolKey) );
            }


			// Refresh the drop down BEFORE checking if it's visible or not.
			// Otherwise the toolbars manager will think the drop down is
			// visible because it hasn't been refreshed yet.
			//
            tool.AttachToUnderlyingTool();

			PopupToolBase popupTool = tool.PopupTool;

			if ( popupTool == null )
				throw new System.ArgumentException( SR.GetString("LER_Exception_12", popupToolKey) );

            ShowPopupHelper( popupTool, screenPoint, exclusionRect, dropdownPosition, 
				sourceControl, owner, alignRight, showMiniToolbar );
		}

		/// <summary>
		/// Shows popup menu at the given x,y screen coordinate. This method is intended to show UltraToolbarsManager
		/// pop-up in the Windows System Tray associated with the UltraNotifyIcon control.
		/// </summary>
		/// <param name="popupToolKey">Key of the popup tool that specifies the popup.</param>
		/// <param name="screenPoint">The screen position where the popup should be displayed.</param>
		public void ShowPopupForNotifyIcon( string popupToolKey, Point screenPoint )
		{
			this.ShowPopupForNotifyIcon(popupToolKey, screenPoint, false);
		}

		/// <summary>
		/// Shows popup menu at the given x,y screen coordinate. This method is intended to show UltraToolbarsManager
		/// pop-up in the Windows System Tray associated with the UltraNotifyIcon control.
		/// </summary>
		/// <param name="popupToolKey">Key of the popup tool that specifies the popup.</param>
		/// <param name="screenPoint">The screen position where the popup should be displayed.</param>
		/// <param name="alignRight">Specifies whether the popup should be right aligned.</param>
		public void ShowPopupForNotifyIcon( string popupToolKey, Point screenPoint, bool alignRight)
		{
			PopupToolBase		popupTool = null;

			// Only this manager's own Tools are searched, not merged tools. An unknown key or a
			// tool that is not a popup makes this a silent no-op, unlike ShowPopup, which throws.
			if ( this.Tools.Exists( popupToolKey ) )
				popupTool = this.Tools[popupToolKey] as PopupToolBase;

			if ( popupTool != null )
			{
				// A form shown off-screen at (-10000,-10000), topmost and absent from the taskbar,
				// is activated and passed below as the popup's owner.
				NotifyIconOwnerForm notifyIconOwnerForm = new NotifyIconOwnerForm( popupTool );
				notifyIconOwnerForm.ShowInTaskbar = false;
				notifyIconOwnerForm.StartPosition = FormStartPosition.Manual;
				notifyIconOwnerForm.Location	  = new Point( -10000, -10000 );
				notifyIconOwnerForm.TopMost		  = true;
				notifyIconOwnerForm.Show();

                ToolbarsManagerUtilities.ActivateForm(notifyIconOwnerForm);

				// Construct a rectangle around the pop-up coordinates
				Rectangle popupSystemTrayExclusionRectangle = new Rectangle(screenPoint, new Size(2, 2));

				ShowPopup ( popupToolKey, 
							screenPoint,
							null,
							popupSystemTrayExclusionRectangle,
							DropDownPosition.BelowExclusionRect,
							notifyIconOwnerForm,
							alignRight );
			}

			
		}

		/// <summary> Shows toolbar list pop-up at the given screen position. </summary>
		public void ShowToolbarListPopup( Point screenPoint )
		{
			// When in mdi mode, forward to the MDI parent.
			//
			if ( null != this.MdiParentManagerInternal && this.IsMdiMerged )
			{
				this.MdiParentManagerInternal.ShowToolbarListPopup( screenPoint );
				return;
			}

			ShowToolbarListPopup( screenPoint, null );
		}

		/// <summary> Shows toolbar list pop-up at the given screen position. </summary>
		public void ShowToolbarListPopup( Point screenPoint, ToolBase tool )
		{
			Control				dropDownOwner = null;

			// Find the "dropDownOwner" as the PopupControlBase that owns the toolbar list's
			// parent menu tool.
			//
			if ( null != tool && null != this.popupControls )
			{
				// The list is searched from the end, so the last popup whose menu contains the
				// tool becomes the owner.
				for ( int i = this.PopupControls.Count - 1; i >= 0; i-- )
				{
					PopupControlBase popupControlBase = this.PopupControls[i] as PopupControlBase;

					if (	null != popupControlBase
							&& null != popupControlBase.MenuAgent
							&& popupControlBase.MenuAgent.ContainsTool(tool) )
					{
						dropDownOwner = popupControlBase;
						break;
					}
				}
			}


			this.ShowToolbarListPopup( screenPoint, tool, dropDownOwner );

			return;
		}

		internal void ShowToolbarListPopup( Point screenPoint, ToolBase tool, Control dropDownOwner )
		{
            // Toolbar items are hidden when there are no toolbars and the ribbon is showing.
            bool    hideToolbarsMenuItems =
                0 == this.Toolbars.Count &&
                this.Ribbon.VisibleResolved;

			// From an embeddable tool on the qat send to popup
			if ( tool != null && tool.OwnerIsPopup )
				hideToolbarsMenuItems = true;

			// If the ribbon is hidden, we still want to show the toolbar menu items 
			// since it is the only way to show the QAT and ribbon.
			bool hideQATMenuItems = !this.Ribbon.VisibleResolved;

			// We only want to show the "Add/Remove QAT" menu option when the "Add to QAT" option is on the tools context menu
			bool hideQATAddRemoveMenuItems = ( tool == null || false == this.Ribbon.QuickAccessToolbar.VisibleResolved );

			this.ShowToolbarListPopup(
				screenPoint, tool, dropDownOwner, 
                hideToolbarsMenuItems, 
				hideQATMenuItems, 
				hideQATAddRemoveMenuItems );
        }

		private void ShowToolbarListPopup( Point screenPoint, ToolBase tool, Control dropDownOwner,
            bool hideToolbarItems, bool hideQatItems, bool hideQatAddRemove )
		{
			// An already open toolbar list menu is closed before it is rebuilt and reopened.
			if ( this.toolbarListMenuAgent != null && this.toolbarListMenuAgent.IsOpen )
				this.toolbarListMenuAgent.CloseDropDown( false );


			// If the tool is the main menu bar's menu source tool, the mdi children 
			// shouldn't fire the event.
			//
			if ( tool is SystemMenuTool && ((SystemMenuTool)tool).MenuSource == SystemMenuSource.DockWithinContainerForm )
				return;

			BeforeToolbarListDropdownEventArgs e = new BeforeToolbarListDropdownEventArgs( screenPoint, tool );

            e.ShowCustomizeMenuItem         = !hideToolbarItems & this.IsCustomizeOptionEnabled( RuntimeCustomizationOptions.AllowCustomizeDialog );
            e.ShowLockToolbarsMenuItem      = !hideToolbarItems & this.IsCustomizeOptionEnabled( RuntimeCustomizationOptions.AllowToolbarLocking );
			e.ShowToolbarMenuItems			= ( false == hideToolbarItems ) ;
			e.ShowQuickAccessToolbarAddRemoveMenuItem = ( tool != null && ! tool.IsSpecialTool && tool.CanAddToQuickAccessToolbar && !hideQatAddRemove);
            e.ShowMinimizeRibbonMenuItem    = ( false == hideQatItems );
            e.ShowQuickAccessToolbarPositionMenuItem    = (false == hideQatItems );

			// The Office 2007 rules are applied both before and after the event. Handlers see the
			// enforced flags, and any changes they make to those flags are overwritten afterwards.
			if ( this.EnforceOffice2007Resolution )
			{
				e.ShowCustomizeMenuItem = e.ShowLockToolbarsMenuItem = e.ShowToolbarMenuItems = false;
				e.ShowQuickAccessToolbarPositionMenuItem = e.ShowMinimizeRibbonMenuItem = true;
				e.ShowQuickAccessToolbarAddRemoveMenuItem = tool != null && !tool.IsSpecialTool;
			}

			this.FireEvent( ToolbarEventIds.BeforeToolbarListDropdown, e );

			// When a handler cancels, a popup ribbon group tool still removes its root popup
			// group, and no menu is shown.
			if ( e.Cancel )
			{
				// If the popup ribbon group was displaying, 
				// we generally want to activate it, but not show the drop down.
				if ( tool is PopupRibbonGroupTool && tool.ToolbarsManager != null )
				{
					PopupRibbonGroupTool popupGroupTool = tool as PopupRibbonGroupTool;

					if ( popupGroupTool.Group.UnderlyingGroup != null )
						popupGroupTool.Group.UnderlyingGroup.RemoveRootPopupGroupTool( true );
				}
				return;
			}

			if ( this.EnforceOffice2007Resolution )
			{
				e.ShowCustomizeMenuItem = e.ShowLockToolbarsMenuItem = e.ShowToolbarMenuItems 
					= false;

				e.ShowQuickAccessToolbarPositionMenuItem = e.ShowMinimizeRibbonMenuItem = true;
				e.ShowQuickAccessToolbarAddRemoveMenuItem = tool != null && !tool.IsSpecialTool;
			}

			// With no owner, or an owner that is a docked (non-floating) dock area, the menu is
			// owned by the container and every open popup is closed. Otherwise only popups opened
			// after the owner's popup are closed.
			if ( dropDownOwner == null || ( dropDownOwner is UltraToolbarsDockArea && ((UltraToolbarsDockArea)dropDownOwner).DockedPosition != DockedPosition.Floating ) )
			{
				dropDownOwner = this.DockWithinContainer;
				this.PopupManager.CloseAllPopups();
			}
			else
			{
				// The walk goes from the end of the list and closes each popup until it reaches
				// the one that is or contains the owner. If none matches, every popup in the list
				// is closed.
				for ( int i = this.PopupControls.Count - 1; i >= 0; i-- )
				{
					PopupControlBase popup = this.PopupControls[i] as PopupControlBase;

					if ( popup == dropDownOwner || popup.Contains( dropDownOwner ) )
					{
						popup.MenuAgent.CancelPendingSubmenuDropDowns();
						break;
					}

					popup.MenuAgent.CloseDropDown( false );
				}
			}

			
			// clear the edit mode
			this.ForceExitEditMode();
			toolOwnerWithCapture = null;

			// addSeparator marks that the next item added starts a new group. It is set after each
			// group and cleared once consumed.
			bool addSeparator = false;

			this.ToolbarListMenuAgent.MenuItems.Clear();

			if ( e.ShowQuickAccessToolbarAddRemoveMenuItem )
			{
				toolbarListMenuAgent.MenuItems.Add( new QuickAccessToolbarAddRemoveMenuItem( addSeparator, tool ) );
				addSeparator = true;
			}
			
			if ( e.ShowToolbarMenuItems )
			{
				int numberOfToolbarItemsInMenu = 0;

				foreach ( UltraToolbar toolbar in this.Toolbars )
				{
					// Don't show the main menu bar in the toolbar list pop up.
					// 
					if ( toolbar.IsMainMenuBar )
						continue;

					if ( toolbar.ShowInToolbarList 
						&& toolbar.SettingsResolved.AllowHidingResolved 
						&& !toolbar.IsHiddenByMdiMerge )
					{
						ToolbarListMenuItem item = new ToolbarListMenuItem( toolbar, addSeparator );
						addSeparator = false;
						toolbarListMenuAgent.MenuItems.Add( item );
						numberOfToolbarItemsInMenu++;
					}
				}
				if (numberOfToolbarItemsInMenu > 0)
				{
					addSeparator = true;
				}
			}

			if ( e.ShowQuickAccessToolbarPositionMenuItem )
			{
				toolbarListMenuAgent.MenuItems.Add( new QuickAccessToolbarPositionMenuItem( addSeparator ) );
                // When the minimize item follows, no separator goes between it and the position
                // item.
                addSeparator = !e.ShowMinimizeRibbonMenuItem;
			}

			if ( e.ShowMinimizeRibbonMenuItem )
			{
				toolbarListMenuAgent.MenuItems.Add( new MinimizeRibbonMenuItem( addSeparator ) );
				addSeparator = true;
			}

			if ( e.ShowLockToolbarsMenuItem )
			{
				toolbarListMenuAgent.MenuItems.Add( new LockToolbarsMenuItem( addSeparator ) );
				// The customize item follows the lock item in the same group, with no separator
				// between them.
				addSeparator = false;
			}

			if ( e.ShowCustomizeMenuItem )
			{
				toolbarListMenuAgent.MenuItems.Add( new CustomizeMenuItem( addSeparator ) );
			}

			// Right-aligned menus use (x,y,1,1) and open to the left. Otherwise the rect is
			// (x-1,y-1,1,1) and the menu opens to the right.
			toolbarListMenuAgent.DropDown( dropDownOwner, screenPoint,
				( RightAlignedMenusResolved ) ? new Rectangle( screenPoint.X, screenPoint.Y, 1, 1 ) : new Rectangle( screenPoint.X - 1, screenPoint.Y - 1, 1, 1 ) ,
				( RightAlignedMenusResolved ) ? DropDownPosition.LeftOfExclusionRect : DropDownPosition.RightOfExclusionRect,
				false, true, RightAlignedMenusResolved, true );

			// The element is read before the active tool is cleared, because clearing resets the
			// tool's mouse-over state.
			if ( activeTool != null )
			{
				UIElement element = this.activeTool.UIElement;

				this.InternalSetActiveTool( null, false, true );


				if ( element != null )
				{
					// While the popup is up, the button that was clicked should be shown
					// highlighted rather than pressed. Since clearing the active tool
					// resets the tool's mouse over state, find the button tool ui element
					// in the element or its descendents and make it clear its mouse over
					// state.
					//
					ButtonToolUIElement buttonToolUIElement = element as ButtonToolUIElement;
					if ( null == buttonToolUIElement )
						buttonToolUIElement = element.GetDescendant( typeof( ButtonToolUIElement ) ) as ButtonToolUIElement;
					if ( null != buttonToolUIElement )
						buttonToolUIElement.ClearMouseOver( );
				}
			}

			this.NotifyAccessibilityFocusChange();
		}

		/// <summary> Helper function for getting tool from point. Returns null if there is no tool at point. </summary>
		public ToolBase ToolFromPoint( Point point )
		{
			// Any exception during hit testing is swallowed and reported as "no tool".
			try
			{
				//--------------------------------------------------------------------------------
				// First see if the point passed in is within one of the dock areas
				ControlUIElementBase dockAreaHit = this.DockAreaElementFromScreenPoint( point );

				// A hit on a dock area decides the result, so popups are examined only when no
				// dock area is under the point.
				if ( dockAreaHit != null )
				{
					// Control can be null if element was disposed on mouse leave stage and was forced to re-create later automatically by button control element.
					Control c;
					// A dock area whose control is gone or being disposed ends the search with
					// null; popups are not searched in that case.
					if ( dockAreaHit.Control == null || dockAreaHit.Control.IsDisposed || dockAreaHit.Control.Disposing )
						return null;
					else
						c = dockAreaHit.Control;

					Point pLocal = c.PointToClient( point );
					UIElement hitEl = dockAreaHit.ElementFromPoint( pLocal );
                    
					object    context = hitEl.GetContext( typeof( ToolBase ), true );
					
					return context as ToolBase;
				}
			

				//--------------------------------------------------------------------------------
				// Now see if it is within the dropdown control
				foreach ( PopupControlBase popup in PopupControls )
				{
					// Skipping over the toolbar docking area control since the code above looks
					// for the control element is this case
					if ( popup.Controls.Count == 1 && popup.Controls[0].GetType() == typeof( UltraToolbarsDockArea ) )
						continue;

					ControlUIElementBase popupUIElement = popup.ControlElement;

					if ( popupUIElement == null )
						continue;

					// Control can be null if element was disposed on mouse leave stage and was forced to re-create later automatically by button control element.
					Control c;
					if ( popupUIElement.Control == null || popupUIElement.Control.IsDisposed || popupUIElement.Control.Disposing )
						continue;
					else
						c = popupUIElement.Control;

					Point pLocal = c.PointToClient( point );
					UIElement hitEl = popupUIElement.ElementFromPoint( pLocal );

					// walk up from the hit element to the popup menu item element
					// that contains it.
					while ( hitEl != null && hitEl.GetType() != typeof( PopupMenuItemUIElement ) )
						hitEl = hitEl.Parent;

					// Only an ancestor that is exactly a PopupMenuItemUIElement counts, and
					// subclasses are passed over. A popup with no such element lets the search go
					// on to the next popup.
					if ( hitEl != null && hitEl.GetType() == typeof( PopupMenuItemUIElement ) )
						return ((PopupMenuItemUIElement)hitEl).MenuItem.Tool;
				}
			}
			catch ( Exception )
			{
				return null;
			}

			return null;

		}

		/// <summary> Helper function for getting toolbar from point. Returns null if there is no toolbar at point. </summary>
		public UltraToolbar ToolbarFromPoint( Point point )
		{
			// Any UltraToolbarBase that is not an UltraToolbar, such as an owning task pane
			// toolbar returned above, comes back as null here.
			return ToolbarBaseFromPoint( point ) as UltraToolbar;
		}

		/// <summary> Helper function for getting toolbar from point. Returns null if there is no toolbar at point. </summary>
		public UltraToolbarBase ToolbarBaseFromPoint( Point point )
		{
			// Only dock areas are searched here; points over popup menus always yield null.
			try
			{
				// First see if the point passed in is within one of the dock areas
				ControlUIElementBase dockAreaHit = this.DockAreaElementFromScreenPoint( point );

				if ( dockAreaHit != null )
				{
					// Control can be null if element was disposed on mouse leave stage and was forced to re-create later automatically by button control element.
					Control c;
					if ( dockAreaHit.Control == null || dockAreaHit.Control.IsDisposed || dockAreaHit.Control.Disposing )
						return null;
					else
						c = dockAreaHit.Control;

					Point pLocal = c.PointToClient( point );
					UIElement hitEl = dockAreaHit.ElementFromPoint( pLocal );

					UltraToolbarBase retValue = null;

					// The walk goes up from the hit element to the nearest toolbar or task pane
					// toolbar element.
					while ( hitEl != null )
					{
						if ( hitEl is ToolbarUIElement )
							retValue = ((ToolbarUIElement)hitEl).ToolbarInternal;
						else if ( hitEl is TaskPaneToolbarUIElement )
							retValue = ((TaskPaneToolbarUIElement)hitEl).Toolbar;

						if (retValue != null)
							break;

						hitEl = hitEl.Parent;
					}

					// A toolbar nested in a task pane toolbar is reported as the task pane toolbar
					// that owns it.
					if ( retValue != null && retValue.OwningTaskPaneToolbar != null )
						return retValue.OwningTaskPaneToolbar;

					return retValue;
				}
			}
			catch ( Exception )
			{
				return null;
			}

			return null;
		}

		#endregion 

		#endregion
	}

	#endregion UltraToolbarsManager Class
}
