/*
 * Holds UltraToolbar's instance state and the internal methods that the toolbars manager, dock
 * areas and MDI merge logic call to move, show, hide, clone and wire up a toolbar. Docked row,
 * column and target position each have two snapshot copies: one taken when customize mode begins
 * and restored when it ends, and another taken before an MDI merge disconnect and restored before
 * the next merge. A value of -1 in a snapshot means nothing is recorded. When a docked toolbar is
 * hidden, every other toolbar in its dock area records where the hidden one's row lay relative to
 * its own. HookupTools revalidates those records, and InternalSetVisible hands
 * returnToRelativeLocation to the manager when the toolbar is shown again. For MDI merge toolbars,
 * InternalSetUnderlyingToolbar subscribes to the underlying toolbar, and
 * OnUnderlyingToolbarPropChanged mirrors its position, size, text and visibility changes.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Collections;
using System.Text;
using System.Reflection;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

#endregion // Using directives

namespace Infragistics.Win.UltraWinToolbars
{
	#region UltraToolbar Class

	public partial class UltraToolbar
	{
		#region Constants

		/// <summary>
		/// Serves both as the initial keyTip value and, through the KeyTip property's DefaultValue
		/// attribute, as the value the designer treats as the default.
		/// </summary>
		private const string DefaultKeyTip = null;

		#endregion // Constants

		#region Private Members

		/// <summary>
		/// Set only by the task pane constructor. It is the last fallback source consulted by the
		/// ToolbarsManager getter.
		/// </summary>
		private UltraTaskPaneToolbar taskPaneToolbar;

		/// <summary>
		/// Set when a visible docked toolbar is hidden, and passed to AddToolbarToDockArea when it
		/// is shown again. Setting DockedRow, DockedColumn or DockedPosition clears it.
		/// </summary>
		private bool returnToRelativeLocation;

		/// <summary>
		/// Lazily created list of RelativeHiddenToolbarInfo entries, one per toolbar that was
		/// hidden from a row of this toolbar's dock area. It stays null until the first entry is
		/// added.
		/// </summary>
		private System.Collections.ArrayList relativeHiddenToolbars;

		private bool visible = true; 

		private bool bumpedToolsOnly = false;

		/// <summary>
		/// -1 means no column is assigned; ShouldSerializeDockedColumn persists the value only when
		/// it differs from -1.
		/// </summary>
		private int dockedColumn = -1;

		private int dockedRow = -1;

		/// <summary>
		/// The three customize-mode snapshot fields are filled by OnCustomizeModeBegin and consumed
		/// by OnCustomizeModeEnd.
		/// </summary>
		private int dockedColumnSnapShot = -1;

		private int dockedRowSnapShot = -1;

		private int targetPositionInDockedRowSnapShot = -1;

		/// <summary>
		/// The three merge snapshot fields are filled by OnBeforeMdiMergeDisconnect and consumed by
		/// OnBeforeMdiMerge.
		/// </summary>
		private int dockedColumnMergedSnapShot = -1;

		private int dockedRowMergedSnapShot = -1;

		private int targetPositionInDockedRowMergedSnapShot = -1;

		/// <summary>
		/// Defaults to 0 rather than -1, and is serialized only when it is nonzero.
		/// </summary>
		private int targetPositionInDockedRow = 0;

        private System.Drawing.Point floatingLocation = System.Drawing.Point.Empty;

		private System.Drawing.Size floatingSize = System.Drawing.Size.Empty;

		private bool isMainMenuBar = false;

		private bool isStockToolbar = true;

		private bool showInToolbarList = true;

		/// <summary>
		/// Non-null only for the bumped-tools popup toolbar. IsBumpedToolsToolbar tests this field,
		/// and a non-null value makes the tools collection read-only.
		/// </summary>
		private UltraToolbarBase[] rootToolbars = null;

		private UltraToolbarBase mainRootToolbar = null;

		/// <summary>
		/// Non-null only for a tear-away toolbar. A non-null value also makes the tools collection
		/// read-only and provides a fallback ToolbarsManager.
		/// </summary>
		private ToolBase tearawayToolOwner = null;

		private ToolbarType toolbarType = ToolbarType.Standard;

		private DockedPosition dockedPosition = DockedPosition.Top;

		/// <summary>
		/// Floating here means no docked position has been saved, so RestoreLastDockedPosition does
		/// nothing and GetObjectData skips the three last-docked values.
		/// </summary>
		private DockedPosition positionWhenLastDocked = DockedPosition.Floating;

		private int dockedColumnWhenLastDocked = -1;

		private int dockedRowWhenLastDocked = -1;

		private bool isHiddenByMdiMerge = false;

		private bool isMdiMergeToolbar = false;

		/// <summary>
		/// The merge partner whose property changes this toolbar mirrors. It is assigned only
		/// through InternalSetUnderlyingToolbar, which also keeps the event subscriptions in step.
		/// </summary>
		private UltraToolbar underlyingToolbar = null;

		/// <summary>
		/// The three system action tools are created lazily by their properties, and only for the
		/// main menu bar.
		/// </summary>
		private SystemActionTool closeWindowTool = null;

		private SystemActionTool restoreWindowTool = null;

		private SystemActionTool minimizeWindowTool = null;

		/// <summary>
		/// Created lazily by the Settings getter. It may hold the same object as the underlying
		/// toolbar's Settings, which InternalSetUnderlyingToolbar detects by reference.
		/// </summary>
		private ToolbarSettings toolbarSettings = null;

        private ToolbarSettingsResolved toolbarSettingsResolved = null;

		private string text = string.Empty;

        private string keyTip = DefaultKeyTip;

		#endregion // Private Members

		#region Methods (Internal)

		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when a property of a sub object has changed.
		/// </summary>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// Changes raised by the settings object are re-raised under the ToolbarSettings
			// property id, so listeners see them as a change to this toolbar's settings.
			if ( propChange.Source == (object)this.toolbarSettings )
			{
				this.NotifyPropChange( PropertyIds.ToolbarSettings, propChange );
				return;
			}

			base.OnSubObjectPropChanged( propChange );
		}

		#endregion // OnSubObjectPropChanged

		#region CalculateFloatingWindowSize

		internal virtual Size CalculateFloatingWindowSize( )
		{
			// The floating size with padding removed is fed to GetMetrics. Example: a FloatingSize
			// of 200x50 with padding 2 on each side passes 196x46.
			return this.GetMetrics( this.FloatingSizeWithoutPadding, Size.Empty ).Size;
		}

		#endregion // CalculateFloatingWindowSize

		#region ClearRelativeHiddenToolbars

		internal void ClearRelativeHiddenToolbars( )
		{
			if ( null == this.relativeHiddenToolbars )
				return;

			this.relativeHiddenToolbars.Clear( );
		}

		#endregion // ClearRelativeHiddenToolbars

		#region Clone

		internal override UltraToolbarBase Clone( )
		{
			// The clone shares the key, and InitializeFrom copies docking and display state.
			// Snapshots, relative-hidden records and settings event wiring are not copied here.
			UltraToolbar clone = new UltraToolbar( this.Key );
			clone.InitializeFrom( this );
			return clone;
		}

		#endregion // Clone

		#region GetRelativeHiddenToolbarInfo

		/// <summary>
		/// Linear search by reference that returns the first entry for the toolbar, or null when
		/// there is no list or no match.
		/// </summary>
		internal RelativeHiddenToolbarInfo GetRelativeHiddenToolbarInfo( UltraToolbar toolbar )
		{
			if ( null == this.relativeHiddenToolbars )
				return null;

			foreach ( RelativeHiddenToolbarInfo info in this.relativeHiddenToolbars )
			{
				if ( info.Toolbar == toolbar )
					return info;
			}

			return null;
		}

		#endregion // GetRelativeHiddenToolbarInfo

		#region GetToolbarPickerRootToolbars

		internal override UltraToolbarBase[] GetToolbarPickerRootToolbars( )
		{
			// With Office2000 style or while floating, the picker shows only this toolbar.
			if ( this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2000 
				|| this.DockedPosition == DockedPosition.Floating )
				return new UltraToolbar[] { this };

			// Bumped-tools toolbars and task pane header toolbars get no picker toolbars.
			if ( null != this.rootToolbars )
				return null;

			if ( null != this.OwningTaskPaneToolbar )
				return null;

			UltraToolbarsDockArea dockArea = this.ToolbarsManager.GetToolbarDockArea( this );
			if ( null == dockArea )
				return null;

			try
			{
				// DockRows is indexed by DockedRow. If the lookup throws, the catch returns null
				// while a manager exists and rethrows when none does.
				DockRow dockRow = dockArea.DockRows[ this.DockedRow ] as DockRow;
				if ( null == dockRow )
					return null;

				// Returns every toolbar sharing this toolbar's dock row, including this one.
				return dockRow.Toolbars.ToArray( typeof( UltraToolbar ) ) as UltraToolbar[];
			}
			catch ( Exception )
			{
				if ( null == this.ToolbarsManager )
					throw;

				return null;
			}
		}

		#endregion // GetToolbarPickerRootToolbars

		#region GetToolsThatMatchMnemonic

		internal override void GetToolsThatMatchMnemonic( char charCode, ArrayList toolsForThisMnemonic )
		{
			// A hidden toolbar contributes no tools to a mnemonic search.
			if ( ! this.Visible )
				return;

			base.GetToolsThatMatchMnemonic( charCode, toolsForThisMnemonic );
		}

		#endregion // GetToolsThatMatchMnemonic

		#region HookupTools

		internal override void HookupTools( )
		{
			UltraToolbarsManager manager = this.ToolbarsManager;
			if ( null == manager )
				return;

			if ( null != this.relativeHiddenToolbars )
			{
				// Iterating from the end lets RemoveAt drop entries without shifting ones not yet
				// visited. Entries whose Initialize against the manager returns false are
				// discarded.
				for ( int i = this.relativeHiddenToolbars.Count - 1; i >= 0; i-- )
				{
					RelativeHiddenToolbarInfo info = (RelativeHiddenToolbarInfo)this.relativeHiddenToolbars[ i ];
					if ( ! info.Initialize( manager ) )
						this.relativeHiddenToolbars.RemoveAt( i );
				}
			}

			// A tear-away toolbar asks its owning tool to reattach it before the base hookup runs.
			TearawayToolBase tearawayTool = this.tearawayToolOwner as TearawayToolBase;
			if ( null != tearawayTool )
				tearawayTool.ReattachTearawayToolbar( this );

			base.HookupTools( );
		}

		#endregion // HookupTools

		#region Initialize

		internal override void Initialize( object owner )
		{
			// The deserialization constructor assigns toolbarSettings without subscribing to it,
			// so the change handler is attached here after base initialization.
			base.Initialize( owner );

			if ( null != this.toolbarSettings )
			{
				this.toolbarSettings.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				this.toolbarSettings.Initialize( this );
			}
		}

		#endregion // Initialize

		#region InitializeFrom

		internal override void InitializeFrom( UltraToolbarBase toolbarBase )
		{
			// A source that is not an UltraToolbar is ignored entirely, including base state.
			UltraToolbar toolbar = toolbarBase as UltraToolbar;
			if ( null == toolbar )
				return;

			base.InitializeFrom( toolbar );

			this.text = toolbar.text;
			this.dockedColumn = toolbar.dockedColumn;
			this.dockedPosition = toolbar.dockedPosition;
			this.dockedRow = toolbar.dockedRow;
			this.floatingLocation = toolbar.floatingLocation;
			this.floatingSize = toolbar.floatingSize;
			this.isMainMenuBar = toolbar.isMainMenuBar;
			this.isStockToolbar = toolbar.isStockToolbar;
			this.Key = base.Key;
			this.showInToolbarList = toolbar.showInToolbarList;
			this.visible = toolbar.visible;

			// When the source's manager has an MDI parent manager and the toolbar is not the main
			// menu bar, the copied column is offset by 5000. Example: column 2 becomes 5002.
			if ( ! this.isMainMenuBar && null != toolbar.ToolbarsManager 
				&& null != toolbar.ToolbarsManager.MdiParentManagerInternal )
				this.dockedColumn += 5000;
		}

		#endregion // InitializeFrom

		#region InternalClearSettingsMember

		internal void InternalClearSettingsMember( )
		{
			this.toolbarSettings = null;
		}

		#endregion // InternalClearSettingsMember

		#region InternalClearSettingsResolvedMember

		internal void InternalClearSettingsResolvedMember( )
		{
			this.toolbarSettingsResolved = null;
		}

		#endregion // InternalClearSettingsResolvedMember

		#region InternalSetDockedColumn

		/// <summary>
		/// Passing true discards the customize-mode column and target snapshots so
		/// OnCustomizeModeEnd cannot overwrite the new column; the row snapshot is kept.
		/// </summary>
		internal override void InternalSetDockedColumn( int dockedColumn, bool clearSnapShotValues )
		{
			this.dockedColumn = dockedColumn;

			if ( clearSnapShotValues )
			{
				this.dockedColumnSnapShot = -1;
				this.targetPositionInDockedRowSnapShot = -1;
			}
		}

		#endregion // InternalSetDockedColumn

		#region InternalSetDockedRow

		/// <summary>
		/// A row change clears the row, column and target snapshots, since a saved column only
		/// makes sense within its saved row.
		/// </summary>
		internal override void InternalSetDockedRow( int dockedRow, bool clearSnapShotValues )
		{
			this.dockedRow = dockedRow;

			if ( clearSnapShotValues )
			{
				this.dockedRowSnapShot = -1;
				this.dockedColumnSnapShot = -1;
				this.targetPositionInDockedRowSnapShot = -1;
			}
		}

		#endregion // InternalSetDockedRow

		#region InternalSetFloatingLocation

		/// <summary>
		/// Raises no property notification; the FloatingLocation setter notifies itself, and
		/// OnUnderlyingToolbarPropChanged calls this without notifying.
		/// </summary>
		internal void InternalSetFloatingLocation( Point location )
		{
			this.floatingLocation = location;
		}

		#endregion // InternalSetFloatingLocation

		#region InternalSetFloatingSize

		/// <summary>
		/// Virtual so derived toolbars can adjust sizing. The FloatingSize setter calls this and
		/// then notifies.
		/// </summary>
		internal virtual void InternalSetFloatingSize( Size size )
		{
			this.floatingSize = size;
		}

		#endregion // InternalSetFloatingSize

		#region InternalSetToolbarSettings

		/// <summary>
		/// Detaches the change handler from the current settings before replacing them. Initialize
		/// attaches the handler to whichever settings object is present at that time.
		/// </summary>
		internal virtual void InternalSetToolbarSettings( ToolbarSettings settings )
		{
			if ( null != this.toolbarSettings )
				this.toolbarSettings.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );

			this.toolbarSettings = settings;
		}

		#endregion // InternalSetToolbarSettings

		#region InternalSetUnderlyingToolbar

		internal void InternalSetUnderlyingToolbar( UltraToolbar underlyingToolbar )
		{
			// This teardown runs before the equality check, so clearing an already-null underlying
			// toolbar on a merge toolbar still destroys its floating window and pager and removes
			// it from the dock area.
			if ( null == underlyingToolbar && this.isMdiMergeToolbar )
			{
				this.ToolbarsManager.DestroyFloatingWindowForToolbar( this );
				this.ToolbarsManager.DestroyPagerControlForToolbar( this );

				if ( this.DockedPosition != DockedPosition.Floating )
					this.ToolbarsManager.RemoveToolbarFromDockArea( this );
			}

			// Reassigning the same toolbar leaves the subscriptions untouched, which avoids double
			// subscription.
			if ( this.underlyingToolbar == underlyingToolbar )
				return;

			if ( null != this.underlyingToolbar )
			{
				// Both handlers come off the old partner so its later changes no longer reach this
				// toolbar or the manager.
				this.underlyingToolbar.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.ToolbarsManager.ChildToolbarPropChangeHandler );
				this.underlyingToolbar.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.OnUnderlyingToolbarPropChanged );

				// A settings object shared by reference is dropped, so the next Settings access
				// creates a fresh object instead of editing the underlying toolbar's.
				if ( this.Settings == this.underlyingToolbar.Settings )
					this.InternalClearSettingsMember( );

				if ( this is UltraTaskPaneToolbar )
					( (UltraTaskPaneToolbar)this ).HeaderToolbar.InternalSetToolbarSettings( null );

				if ( this is UltraTaskPaneToolbar && this.underlyingToolbar is UltraTaskPaneToolbar
					&& ( (UltraTaskPaneToolbar)this ).NavigationMenuSettings == ( (UltraTaskPaneToolbar)this.underlyingToolbar ).NavigationMenuSettings )
					( (UltraTaskPaneToolbar)this ).InternalSetNavigationMenuSettings( null );
			}

			this.underlyingToolbar = underlyingToolbar;

			if ( null != this.underlyingToolbar )
			{
				this.underlyingToolbar.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.ToolbarsManager.ChildToolbarPropChangeHandler );
				this.underlyingToolbar.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.OnUnderlyingToolbarPropChanged );
				return;
			}

			// With no partner, a merge toolbar is flagged hidden by merge and its settings caches
			// are cleared.
			if ( this.isMdiMergeToolbar )
			{
				this.isHiddenByMdiMerge = true;
				this.InternalClearSettingsMember( );
				this.InternalClearSettingsResolvedMember( );

				if ( this is UltraTaskPaneToolbar )
					( (UltraTaskPaneToolbar)this ).InternalSetNavigationMenuSettings( null );
			}
		}

		#endregion // InternalSetUnderlyingToolbar

		#region InternalSetVisible

		internal void InternalSetVisible( bool newVisibleValue, bool bypassDockUpdateForMergedToolbars )
		{
			// Returning on an unchanged value keeps dock updates, events and notifications tied to
			// real changes.
			if ( newVisibleValue == this.visible )
				return;

			// Once the manager is initialized, the main menu bar's visibility cannot be changed.
			if ( null != this.ToolbarsManager && this.ToolbarsManager.Initialized && this.IsMainMenuBar )
				throw new InvalidOperationException( SR.GetString( "LE_V2_Exception_55" ) );

			// Captured before the assignment so OnBeforeRemovedFromDockArea runs only for a
			// toolbar that was actually shown.
			bool wasVisibleResolved = this.VisibleResolved;

			this.visible = newVisibleValue;

			if ( null != this.ToolbarsManager && this.ToolbarsManager.Initialized )
			{
				// The dock update is skipped only when all three hold: bypass is requested, the
				// toolbar is a merge toolbar, and it is hidden by merge. The Visible setter passes
				// true; mirroring from the underlying toolbar passes false, which always updates.
				if ( ! bypassDockUpdateForMergedToolbars || ! this.IsMdiMergeToolbar || ! this.IsHiddenByMdiMerge )
				{
					if ( this.VisibleResolved )
					{
						this.ToolbarsManager.AddToolbarToDockArea( this, this.returnToRelativeLocation );
					}
					else
					{
						if ( wasVisibleResolved )
							this.OnBeforeRemovedFromDockArea( );

						this.ToolbarsManager.RemoveToolbarFromDockArea( this );
					}
				}

				// Toolbars hidden by merge change visibility without raising ToolbarModified.
				if ( ! this.IsHiddenByMdiMerge )
				{
					ToolbarModifiedEventArgs args;

					if ( this.visible )
						args = new ToolbarModifiedEventArgs( this, ToolbarChangeType.Opened );
					else
						args = new ToolbarModifiedEventArgs( this, ToolbarChangeType.Closed );

					this.ToolbarsManager.FireEvent( ToolbarEventIds.ToolbarModified, args );
				}
			}

			// The property notification fires even before the manager is initialized.
			this.NotifyPropChange( PropertyIds.Visible );
		}

		#endregion // InternalSetVisible

		#region MDI Merge Notifications

		internal override void OnAfterMdiMergeChildTools( )
		{
		}

		internal override void OnAfterMdiMergeDisconnect( )
		{
		}

		internal override void OnBeforeMdiMerge( )
		{
			// A -1 snapshot leaves the current value in place.
			if ( this.IsMdiMergeToolbar )
			{
				if ( this.dockedRowMergedSnapShot != -1 )
					this.dockedRow = this.dockedRowMergedSnapShot;

				if ( this.dockedColumnMergedSnapShot != -1 )
					this.dockedColumn = this.dockedColumnMergedSnapShot;

				if ( this.targetPositionInDockedRowMergedSnapShot != -1 )
					this.targetPositionInDockedRow = this.targetPositionInDockedRowMergedSnapShot;
			}
		}

		internal override void OnBeforeMdiMergeDisconnect( )
		{
			if ( this.IsMdiMergeToolbar )
			{
				this.dockedColumnMergedSnapShot = this.dockedColumn;
				this.dockedRowMergedSnapShot = this.dockedRow;
				this.targetPositionInDockedRowMergedSnapShot = this.targetPositionInDockedRow;
			}
		}

		#endregion // MDI Merge Notifications

		#region OnBeforeToolRemovedFromCollection

		internal override void OnBeforeToolRemovedFromCollection( ToolBase tool, ToolsCollectionBase toolsCollection )
		{
		}

		#endregion // OnBeforeToolRemovedFromCollection

		#region Customize Mode Notifications

		internal override void OnCustomizeModeBegin( )
		{
			// The snapshot is taken unconditionally, so -1 values are copied too and mean nothing
			// to restore.
			this.dockedColumnSnapShot = this.dockedColumn;
			this.dockedRowSnapShot = this.dockedRow;
			this.targetPositionInDockedRowSnapShot = this.targetPositionInDockedRow;
		}

		internal override void OnCustomizeModeEnd( )
		{
			if ( this.dockedRowSnapShot != -1 )
				this.dockedRow = this.dockedRowSnapShot;

			if ( this.dockedColumnSnapShot != -1 )
				this.dockedColumn = this.dockedColumnSnapShot;

			if ( this.targetPositionInDockedRowSnapShot != -1 )
				this.targetPositionInDockedRow = this.targetPositionInDockedRowSnapShot;

			// Resetting to -1 ensures an end without a fresh begin restores nothing.
			this.dockedRowSnapShot = -1;
			this.dockedColumnSnapShot = -1;
			this.targetPositionInDockedRowSnapShot = -1;
		}

		#endregion // Customize Mode Notifications

		#region Resize Notifications

		internal override void OnResizeBegin( )
		{
		}

		internal override void OnResizeEnd( )
		{
		}

		#endregion // Resize Notifications

		#region OnToolAddedToCollection

		internal override void OnToolAddedToCollection( ToolBase tool, ToolsCollectionBase toolsCollection )
		{
		}

		#endregion // OnToolAddedToCollection

		#region OnUnderlyingToolbarPropChanged

		internal virtual void OnUnderlyingToolbarPropChanged( PropChangeInfo propChangeInfo )
		{
			// Mirroring is skipped until the manager is initialized.
			if ( null == this.ToolbarsManager || ! this.ToolbarsManager.Initialized )
				return;

			UltraToolbar toolbar = propChangeInfo.Source as UltraToolbar;
			if ( null == toolbar )
				return;

			// Position, row, column, ShowInToolbarList and Text go through the public setters,
			// which reposition and notify. Floating location and size use the internal setters,
			// and visibility passes false so the dock area is always updated.
			switch ( (PropertyIds)propChangeInfo.PropId )
			{
				case PropertyIds.DockedColumn:
					this.DockedColumn = toolbar.DockedColumn;
					break;
				case PropertyIds.DockedPosition:
					this.DockedPosition = toolbar.DockedPosition;
					break;
				case PropertyIds.DockedRow:
					this.DockedRow = toolbar.DockedRow;
					break;
				case PropertyIds.FloatingLocation:
					this.InternalSetFloatingLocation( toolbar.FloatingLocation );
					break;
				case PropertyIds.FloatingSize:
					this.InternalSetFloatingSize( toolbar.FloatingSize );
					break;
				case PropertyIds.ShowInToolbarList:
					this.ShowInToolbarList = toolbar.ShowInToolbarList;
					break;
				case PropertyIds.Text:
					this.Text = toolbar.Text;
					break;
				case PropertyIds.Visible:
					this.InternalSetVisible( toolbar.Visible, false );
					break;
			}
		}

		#endregion // OnUnderlyingToolbarPropChanged

		#region RemoveRelativeHiddenToolbarInfo

		internal void RemoveRelativeHiddenToolbarInfo( UltraToolbar toolbar )
		{
			if ( null == this.relativeHiddenToolbars )
				return;

			// Removes only the first entry for the toolbar.
			for ( int i = 0; i < this.relativeHiddenToolbars.Count; i++ )
			{
				RelativeHiddenToolbarInfo info = (RelativeHiddenToolbarInfo)this.relativeHiddenToolbars[ i ];
				if ( info.Toolbar == toolbar )
				{
					this.relativeHiddenToolbars.RemoveAt( i );
					return;
				}
			}
		}

		#endregion // RemoveRelativeHiddenToolbarInfo

		#region RemoveRelativeHiddenToolbarReferencesFromOtherToolbars

		internal void RemoveRelativeHiddenToolbarReferencesFromOtherToolbars( ToolbarsCollection toolbars )
		{
			foreach ( UltraToolbar toolbar in toolbars )
			{
				if ( this != toolbar )
					toolbar.RemoveRelativeHiddenToolbarInfo( this );
			}
		}

		#endregion // RemoveRelativeHiddenToolbarReferencesFromOtherToolbars

		#region ResetToolDockedSettings

		internal void ResetToolDockedSettings( )
		{
			// Clears the toolbar's bumped state, then each tool's bumped flag and spring width.
			this.InternalClearBumpedFlag( );

			for ( int i = 0; i < this.Tools.Count; i++ )
			{
				ToolBase tool = this.Tools[ i ];
				tool.BumpedFromToolbar = false;
				tool.SpringWidth = 0;
			}
		}

		#endregion // ResetToolDockedSettings

		#region RestoreLastDockedPosition

		internal bool RestoreLastDockedPosition( )
		{
			if ( this.positionWhenLastDocked != DockedPosition.Floating )
			{
				// Restores the last docked position, row and column saved by SaveDockedPosition.
				this.Reposition( this.positionWhenLastDocked, this.dockedRowWhenLastDocked, this.dockedColumnWhenLastDocked );
				return true;
			}

			return false;
		}

		#endregion // RestoreLastDockedPosition

		#region SetNewDockedPosition

		internal bool SetNewDockedPosition( )
		{
			UltraToolbarsDockArea dockArea = null;

			// Dock areas are tried in the order Top, Left, Right, Bottom, and the first one that
			// is allowed and valid wins. Example: if Top is disallowed and Left is valid, a new
			// row is appended to the left area and the toolbar moves to column 0 of it. Returns
			// false when none qualifies.
			if ( this.SettingsResolved.AllowDockTopResolved )
				dockArea = this.ToolbarsManager.GetValidDockArea( DockedPosition.Top );

			if ( null == dockArea && this.SettingsResolved.AllowDockLeftResolved )
				dockArea = this.ToolbarsManager.GetValidDockArea( DockedPosition.Left );

			if ( null == dockArea && this.SettingsResolved.AllowDockRightResolved )
				dockArea = this.ToolbarsManager.GetValidDockArea( DockedPosition.Right );

			if ( null == dockArea && this.SettingsResolved.AllowDockBottomResolved )
				dockArea = this.ToolbarsManager.GetValidDockArea( DockedPosition.Bottom );

			if ( null == dockArea )
				return false;

			DockRow dockRow = new DockRow( dockArea );
			int rowIndex = dockArea.DockRows.Add( dockRow );

			this.Reposition( dockArea.DockedPosition, rowIndex, 0 );

			return true;
		}

		#endregion // SetNewDockedPosition

		#region SetDockedPosition

		internal void SetDockedPosition( DockedPosition newDockedPosition )
		{
			this.SetDockedPosition( newDockedPosition, false );
		}

		internal override void SetDockedPosition( DockedPosition newDockedPosition, bool calledFromDockAreaAddToolbar )
		{
			// Computed before the assignment so the notification below reflects the real change.
			bool positionChanged = newDockedPosition != this.dockedPosition;

			if ( ! Enum.IsDefined( typeof( DockedPosition ), newDockedPosition ) )
				throw new InvalidEnumArgumentException( SR.GetString( "LE_V2_Exception_56" ) );

			// When called from the dock area's own add, only the field is set, which avoids
			// re-entering the remove and add calls.
			if ( calledFromDockAreaAddToolbar )
			{
				this.dockedPosition = newDockedPosition;
			}
			else
			{
				if ( null != this.ToolbarsManager )
					this.ToolbarsManager.RemoveToolbarFromDockArea( this );

				this.dockedPosition = newDockedPosition;

				if ( null != this.ToolbarsManager )
					this.ToolbarsManager.AddToolbarToDockArea( this );
			}

			if ( positionChanged )
				this.NotifyPropChange( PropertyIds.DockedPosition );
		}

		#endregion // SetDockedPosition

		#region SyncAppearances

		internal virtual void SyncAppearances( AppearancesCollection appearances )
		{
			if ( null != this.toolbarSettings )
				this.toolbarSettings.SyncAppearances( appearances );
		}

		#endregion // SyncAppearances

		#endregion // Methods (Internal)

		#region Methods (Private)

		#region AddRelativeHiddenToolbarInfo

		private void AddRelativeHiddenToolbarInfo( RelativeHiddenToolbarInfo relativeInfo )
		{
			if ( null == this.relativeHiddenToolbars )
				this.relativeHiddenToolbars = new System.Collections.ArrayList( );

			this.relativeHiddenToolbars.Add( relativeInfo );
		}

		#endregion // AddRelativeHiddenToolbarInfo

		#region OnBeforeRemovedFromDockArea

		private void OnBeforeRemovedFromDockArea( )
		{
			// A floating toolbar or one without a dock area records nothing, and
			// returnToRelativeLocation stays unchanged.
			if ( this.DockedPosition == DockedPosition.Floating )
				return;

			UltraToolbarsDockArea dockArea = this.DockArea;
			if ( null == dockArea )
				return;

			this.returnToRelativeLocation = true;

			for ( int i = 0; i < dockArea.DockRows.Count; i++ )
			{
				DockRow dockRow = (DockRow)dockArea.DockRows[ i ];

				RelativeHiddenToolbarLocation location;

				// Example: hiding a toolbar in row 1 of three rows gives row 0's toolbars
				// HiddenToolbarIsMoreInside, row 1's HiddenToolbarIsOnSameRow, and row 2's
				// HiddenToolbarIsMoreOutside.
				if ( this.dockedRow < i )
					location = RelativeHiddenToolbarLocation.HiddenToolbarIsMoreOutside;
				else if ( this.dockedRow == i )
					location = RelativeHiddenToolbarLocation.HiddenToolbarIsOnSameRow;
				else
					location = RelativeHiddenToolbarLocation.HiddenToolbarIsMoreInside;

				foreach ( UltraToolbar toolbar in dockRow.Toolbars )
				{
					if ( this != toolbar )
						toolbar.AddRelativeHiddenToolbarInfo( new RelativeHiddenToolbarInfo( this, location ) );
				}
			}
		}

		#endregion // OnBeforeRemovedFromDockArea

		#endregion // Methods (Private)

		#region Interface Implementations

		#region IToolsCollectionOwner Implementation

		bool IToolsCollectionOwner.CollectionIsReadOnly( ToolsCollectionBase toolsCollection )
		{
			// Tear-away and bumped-tools toolbars expose read-only tool collections.
			return null != this.tearawayToolOwner || null != this.rootToolbars;
		}

		void IToolsCollectionOwner.OnToolAddedToCollection( ToolBase tool, ToolsCollectionBase toolsCollection )
		{
			if ( null != this.ToolbarsManager )
			{
				// A control container tool with no tool yet holding its control is bound to this
				// toolbar's dock area before the virtual notification runs.
				ControlContainerTool controlContainerTool = tool.UnderlyingTool as ControlContainerTool;
				if ( null != controlContainerTool && null == controlContainerTool.ToolWithContainedControl )
				{
					UltraToolbarsDockArea dockArea = this.ToolbarsManager.GetToolbarDockArea( this );
					if ( null != dockArea )
						tool.SetToolWithContainedControl( true, dockArea );
				}
			}

			this.OnToolAddedToCollection( tool, toolsCollection );
		}

		#endregion // IToolsCollectionOwner Implementation

		#region IKeyTipProvider/Container

		#region IKeyTipProvider Implementation

		ContentAlignment IKeyTipProvider.Alignment
		{
			get
			{
				return System.Drawing.ContentAlignment.TopLeft;
			}
		}

		string IKeyTipProvider.AutoGeneratePrefix
		{
			get 
			{ 
				// Returning null from here will cause the parent collection's prefix to be used.
				//
				return null;
			}
		}

		string IKeyTipProvider.Caption
		{
			get
			{
				return this.Text;
			}
		}

		bool IKeyTipProvider.DeactivateParentContainersOnActivate
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Equality is by reference.
		/// </summary>
		bool IKeyTipProvider.Equals(IKeyTipProvider provider)
		{
			return this == provider;
		}

		IKeyTipContainer IKeyTipProvider.GetContainer()
		{
		    return this;
		}

		bool IKeyTipProvider.IsEnabled
		{
			get
			{
				return true;
			}
		}

		bool IKeyTipProvider.IsVisible
		{
			get
			{
				return this.VisibleResolved;
			}
		}

		string IKeyTipProvider.KeyTipValue
		{
			get
			{
				return this.KeyTip;
			}
		}

		Point IKeyTipProvider.Location
		{
			get 
			{ 
				UIElement toolbarElem = this.UIElement;
				if (toolbarElem == null)
					return Point.Empty;

				// The element rectangle is in control coordinates and is converted to screen
				// coordinates. Without an element, Point.Empty is returned.
				return toolbarElem.Control.PointToScreen( toolbarElem.Rect.Location );
            }
		}

		char IKeyTipProvider.Mnemonic
		{
			get
			{
				// The mnemonic is the first mnemonic character of the caption, which is Text.
				return Utilities.GetFirstMnemonicChar(((IKeyTipProvider)this).Caption);
			}
		}

        bool IKeyTipProvider.Activate()
        {
            // If a visible ribbon exists, its focused item is cleared. Activation always reports
            // success.
            if (this.ToolbarsManager != null &&
                this.ToolbarsManager.HasRibbon &&
                this.ToolbarsManager.Ribbon.VisibleResolved)
            {
                this.ToolbarsManager.Ribbon.SetItemWithFocus(null);
            }

            return true;
        }

		#endregion // IKeyTipProvider Implementation

		#region IKeyTipContainer implementation

		bool IKeyTipContainer.ReuseParentKeyTips
		{
			get
			{
				return false;
			}
		}

		void IKeyTipContainer.Deactivate()
		{
		}

		IKeyTipProvider[] IKeyTipContainer.GetKeyTipProviders()
		{
			// 10 is only the initial capacity.
			ArrayList list = new ArrayList(10);

			foreach (ToolBase tool in this.Tools)
				list.AddRange(tool.GetKeyTipProviders());

			// The quick customize tool is added after all tool providers, and only when tools have
			// been bumped.
			if (this.ToolsHaveBeenBumped)
			{
				list.Add(this.QuickCustomizeTool);
			}

			return (IKeyTipProvider[])list.ToArray(typeof(IKeyTipProvider));
		}

		#endregion // IKeyTipContainer implementation

		#endregion // IKeyTipProvider/Container

		#endregion // Interface Implementations
	}
	#endregion UltraToolbar Class
}
