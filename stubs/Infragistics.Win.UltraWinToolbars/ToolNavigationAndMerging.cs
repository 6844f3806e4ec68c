// Stand-in: more members of the toolbars component's classes that its partial source calls but no
// file declares, generated from the callers and given the plain behaviour their names and callers
// ask for (see CalledMembers.cs). Properties keep the value they are given. Left with nothing to do:
// RibbonTabPageLayoutItem's CalculateItemPositions and InvalidateLayout (the stand-in has no ribbon
// layout engine; the program shows no ribbon).
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Pager
{
	partial class PagerScrollButtonUIElement
	{
		/// <summary>Which way the button scrolls (the core scroll button's direction, set by Initialize).</summary>
		internal ScrollButton ScrollButtonType { get { return this.ScrollButton; } }
	}
}

namespace Infragistics.Win.UltraWinToolbars
{
	partial class ApplicationMenuFooterToolbarSettings
	{
		internal System.Drawing.Size ImageAreaSize { get; set; }
		internal Infragistics.Win.Margins ImagePadding { get; set; }
		internal Infragistics.Win.UltraWinToolbars.SelectionDisplayStyle SelectionDisplayStyle { get; set; }
		internal bool ShouldSerializeImageAreaSize() { return !this.ImageAreaSize.IsEmpty; }
		internal bool ShouldSerializeImagePadding() { return null != this.ImagePadding && this.ImagePadding.ShouldSerialize( ); }
		internal bool ShouldSerializeSelectionDisplayStyle() { return default( SelectionDisplayStyle ) != this.SelectionDisplayStyle; }
		internal bool ShouldSerializeTextPlacement() { return default( TextPlacement ) != this.TextPlacement; }
		internal Infragistics.Win.TextPlacement TextPlacement { get; set; }
	}

	partial class ApplicationMenuFooterToolbarSettingsResolved
	{
		internal bool IsSideStripVisibleResolved { get; set; }
		internal Infragistics.Win.UltraWinToolbars.PopupStyle PopupStyleResolved { get; set; }
		internal int SideStripImagePaddingResolved { get; set; }
		internal string SideStripTextResolved { get; set; }
		internal int SideStripWidthResolved { get; set; }
	}

	partial class ContextualTabGroupCaptionUIElement
	{
		internal object TabGroup { get; set; }
	}

	partial class ContextualTabsCollection
	{
		internal void Add(Infragistics.Win.UltraWinToolbars.RibbonTab tab) { this.InternalAdd( tab ); }
		internal void Remove(Infragistics.Win.UltraWinToolbars.RibbonTab tab) { this.InternalRemove( tab ); }
	}

	partial class ControlContainerTool
	{
		internal Infragistics.Win.UltraWinToolbars.ToolBase ToolBeingDisplayed { get; set; }
	}

	partial class MenuItemBase
	{
		internal bool Disposed { get; set; }
	}

	partial class MiniToolbar
	{
		internal bool Inherited { get; set; }
	}

	partial class QuickCustomizeAgentBase
	{
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea BumpedToolsDockArea { get; set; }
	}

	partial class RibbonTabPageLayoutItem
	{
		internal void CalculateItemPositions() {  }
		internal void InvalidateLayout() {  }
	}

	partial class SystemMenuTool
	{
		/// <summary>The size of the system menu's button: that of its image and caption.</summary>
		internal System.Drawing.Size CalculateLogicalSizeOfToolInstanceHelper() { return this.CalculateLogicalSizeOfToolInstance( ); }
	}

	partial class ToolsCollectionBase
	{
		/// <summary>Takes out the tools that MergeMdiChildTools brought in.</summary>
		internal void DisconnectMergedTools()
		{
			if ( null == this.mergedChildTools )
				return;
			foreach ( ToolBase tool in this.mergedChildTools )
			{
				this.List.Remove( tool );
				tool.IsMdiMergeTool = false;
			}
			this.mergedChildTools = null;
			this.Version++;
		}
		/// <summary>The tool after the start tool (the first tool when there is none) that is visible and/or
		/// can take the keyboard, as asked; going on from the first tool after the last one when wrapAround is
		/// set. The last flag (false from every caller) asks for nothing more here. Null when there is none.</summary>
		internal Infragistics.Win.UltraWinToolbars.ToolBase GetNextTool(Infragistics.Win.UltraWinToolbars.ToolBase startAtTool, bool visibleToolsOnly, bool selectableToolsOnly, bool wrapAround, bool a4)
		{
			return this.FindTool( startAtTool, 1, visibleToolsOnly, selectableToolsOnly, wrapAround );
		}

		private ToolBase FindTool(ToolBase startAtTool, int step, bool visibleToolsOnly, bool selectableToolsOnly, bool wrapAround)
		{
			int count = this.Count;
			if ( 0 == count )
				return null;
			int start = null == startAtTool ? -1 : this.IndexOf( startAtTool );
			if ( start < 0 )
				start = step > 0 ? -1 : count;
			for ( int n = 1; n <= count; n++ )
			{
				int index = start + n * step;
				if ( index < 0 || index >= count )
				{
					if ( !wrapAround )
						return null;
					index = ( index % count + count ) % count;
				}
				ToolBase tool = this[ index ];
				if ( tool == startAtTool )
					return null;
				if ( visibleToolsOnly && !tool.VisibleResolved )
					continue;
				if ( selectableToolsOnly && !( tool.EnabledResolved && tool.CanActivate ) )
					continue;
				return tool;
			}
			return null;
		}
		/// <summary>As GetNextTool, going back: the tool before the start tool (the last tool when there is none).</summary>
		internal Infragistics.Win.UltraWinToolbars.ToolBase GetPreviousTool(Infragistics.Win.UltraWinToolbars.ToolBase startAtTool, bool visibleToolsOnly, bool selectableToolsOnly, bool wrapAround, bool a4)
		{
			return this.FindTool( startAtTool, -1, visibleToolsOnly, selectableToolsOnly, wrapAround );
		}
		/// <summary>Shows the child collection's tools after this collection's own (MDI merging): they are
		/// listed here, marked as merge tools, until DisconnectMergedTools takes them out again.</summary>
		internal void MergeMdiChildTools(Infragistics.Win.UltraWinToolbars.ToolsCollectionBase childTools)
		{
			if ( null == childTools || childTools == this )
				return;
			if ( null == this.mergedChildTools )
				this.mergedChildTools = new ArrayList( );
			foreach ( ToolBase tool in childTools.List )
			{
				if ( this.List.Contains( tool ) )
					continue;
				tool.IsMdiMergeTool = true;
				this.List.Add( tool );
				this.mergedChildTools.Add( tool );
			}
			this.Version++;
		}
		[NonSerialized]
		private ArrayList mergedChildTools;
		internal Infragistics.Win.UltraWinToolbars.ToolBase NewToolPlaceHolder { get; set; }
		/// <summary>Undoes customizing: tools added since the keys were kept are taken out, and every tool's
		/// run-time state is set back.</summary>
		internal void ResetCustomizations()
		{
			if ( null != this.uncustomizedToolKeys )
			{
				foreach ( ToolBase tool in this.List.ToArray( ) )
					if ( !this.IsKeyInUnCustomizedList( tool.Key ) )
						this.InternalRemove( tool );
			}
			foreach ( ToolBase tool in this.List )
				tool.ResetState( );
			this.Version++;
		}
		/// <summary>Keeps the keys of the collection's tools as they were before any customizing (taken
		/// now when they were not taken yet, or again when asked), so customizing can be undone.</summary>
		internal void VerifyUncustomizedToolsCached(bool recache)
		{
			if ( null != this.uncustomizedToolKeys && !recache )
				return;
			this.uncustomizedToolKeys = new ArrayList( );
			foreach ( ToolBase tool in this.List )
				this.uncustomizedToolKeys.Add( tool.Key );
		}
		[NonSerialized]
		private ArrayList uncustomizedToolKeys;
	}

	partial class UltraTaskPaneToolbar
	{
		internal Infragistics.Win.UltraWinToolbars.UltraToolbar HeaderToolbar { get; set; }
		internal bool ShowInsertNewToolMessage { get; set; }
	}

	partial class UltraToolbar
	{
		/// <summary>Closes the drop-downs the toolbar's popup tools have open.</summary>
		internal void CancelPendingSubmenuDropDowns()
		{
			foreach ( ToolBase tool in this.Tools )
			{
				PopupToolBase popupTool = tool.PopupTool;
				if ( null != popupTool && popupTool.IsOpen )
					popupTool.CloseDropDown( );
			}
		}
	}

	partial class UltraToolbarBase
	{
		internal bool AutoDropDownMode { get; set; }
		/// <summary>Whether the toolbar holds any tools.</summary>
		internal bool HasTools { get { return null != this.Tools && this.Tools.Count > 0; } }
		/// <summary>Moves the keyboard to the next or previous tool of the toolbar for an arrow key, Tab,
		/// Home or End (going round at the ends); says whether it moved.</summary>
		internal bool ProcessNavigationKey(Infragistics.Win.UltraWinToolbars.ToolBase tool, System.Windows.Forms.Keys keyCode)
		{
			return this.ProcessNavigationKey( tool, keyCode, true );
		}

		/// <summary>As ProcessNavigationKey, going round at the ends only when wrapAround is set.</summary>
		internal bool ProcessNavigationKey(Infragistics.Win.UltraWinToolbars.ToolBase tool, System.Windows.Forms.Keys keyCode, bool wrapAround)
		{
			ToolsCollectionBase tools = this.Tools;
			if ( null == tools )
				return false;
			ToolBase next;
			switch ( keyCode )
			{
				case Keys.Right:
				case Keys.Down:
				case Keys.Tab:
					next = tools.GetNextTool( tool, true, true, wrapAround, false );
					break;
				case Keys.Left:
				case Keys.Up:
				case Keys.Shift | Keys.Tab:
					next = tools.GetPreviousTool( tool, true, true, wrapAround, false );
					break;
				case Keys.Home:
					next = tools.GetNextTool( null, true, true, false, false );
					break;
				case Keys.End:
					next = tools.GetPreviousTool( null, true, true, false, false );
					break;
				default:
					return false;
			}
			if ( null == next || next == tool )
				return false;
			UltraToolbarsManager manager = this.ToolbarsManager;
			if ( null != manager )
				manager.InternalSetActiveTool( next, true, false );
			return true;
		}

		/// <summary>Shares the room the other tools leave over, of the extent given, among the tools that spring.</summary>
		internal void AdjustToolWidths(int extent)
		{
			ToolsCollectionBase tools = this.Tools;
			if ( null == tools )
				return;
			ArrayList springTools = new ArrayList( );
			int used = 0;
			foreach ( ToolBase tool in tools )
			{
				if ( !tool.VisibleResolved )
					continue;
				if ( tool.SpringResolved )
					springTools.Add( tool );
				else
					used += tool.CalculateWidthResolved( false );
			}
			if ( 0 == springTools.Count )
				return;
			int share = Math.Max( 0, extent - used ) / springTools.Count;
			foreach ( ToolBase tool in springTools )
				tool.SpringWidth = share;
		}
	}

	partial class UltraToolbarsManager
	{
		internal Infragistics.Win.UltraWinToolbars.MdiParentMainMenuBar MdiParentMainMenuBar { get; set; }
	}

	partial class VirtualTool
	{
		internal Infragistics.Win.UltraWinToolbars.ToolsCollectionBase ParentCollection { get; set; }
	}
}

