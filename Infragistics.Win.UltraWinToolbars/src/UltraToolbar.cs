#region Using directives

using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Collections;
using System.Text;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

#endregion // Using directives

namespace Infragistics.Win.UltraWinToolbars
{
	#region UltraToolbar Class

	/// <summary>
	/// Implementation of UltraToolbarBase which represents a toolbar within a toolbar manager.
	/// </summary>
	/// <remarks>
	/// <p class="note"><b>Note: </b> UltraToolbar.Tools.Add(string key) is obsolete. Please use UltraToolbar.Tools.Add(ToolBase tool) instead.</p>
	/// </remarks>
	/// <remarks>
	/// <p class="note"><b>Note: </b> Because of this toolbar's relationship with its parent ToolbarsManager, the UltraToolbarsManager is not capable of being shared across different instances. If you add an ultraToolbar instance to a form (instance1), and try to share this instance with another form (instance2), you will get an exception (The second consumer will not display the ultraToolbar correctly because the underlying toolbars are the same instance and each instance can only have one parent). This limitation also applies to when one would attempt to share toolbars having the toolbars container.</p>
	/// </remarks>
	[TypeConverter( typeof( UltraToolbar.ToolbarConverter ) )]
	[ Serializable( ) ]
	public partial class UltraToolbar : UltraToolbarBase, IToolsCollectionOwner, IKeyTipProvider, IKeyTipContainer
	{
		#region Constructor

		/// <summary>
		/// internal, do not use
		/// </summary>
		public UltraToolbar( string key ) 
		{
			// Key is set through the base class so the override's design-mode check and
			// notification do not run during construction.
			base.Key = key;
		}

		#endregion Constructor

		#region Constructor (Internal)

		internal UltraToolbar( string key, bool isStockToolbar ) 
		{
			base.Key = key;

			this.isStockToolbar = isStockToolbar;
		}

		#endregion Constructor (Internal)

		#region Constructor (For tear away toolbars)

		/// <summary>
		/// A tear-away toolbar starts floating and hidden until its owner shows it.
		/// </summary>
		internal UltraToolbar( string key, 
			ToolBase tearawayToolOwner, ToolbarType toolbarType )
		{
			base.Key = key;
			
			this.tearawayToolOwner = tearawayToolOwner;
			this.dockedPosition = DockedPosition.Floating;
            this.visible = false;

			this.toolbarType = toolbarType;
		}

		#endregion // Constructor (For tear away toolbars)

		#region Constructor (For bumped tools toolbar)

		/// <summary>
		/// The bumped-tools toolbar floats as a popup. A non-null rootToolbars array makes
		/// IsBumpedToolsToolbar true and makes its tools collection read-only.
		/// </summary>
		internal UltraToolbar( UltraToolbarBase mainRootToolbar,
			UltraToolbarBase[] rootToolbars ) 
		{
			this.mainRootToolbar = mainRootToolbar;
			this.rootToolbars = rootToolbars;

			this.dockedPosition = DockedPosition.Floating;
			this.bumpedToolsOnly = true;
			this.toolbarType = ToolbarType.Popup;
		}
		
		#endregion // Constructor (For bumped tools toolbar)

		#region Constructor (For task pane toolbars)

		/// <summary>
		/// A task pane header toolbar takes its manager and its close and navigation tools from the
		/// owning task pane toolbar.
		/// </summary>
		internal UltraToolbar( UltraTaskPaneToolbar taskPaneToolbar )
		{
			this.taskPaneToolbar = taskPaneToolbar;
			this.toolbarType = ToolbarType.TaskPaneHeader;
		}

		#endregion // Constructor (For task pane toolbars)

		#region Constructor (For Deserialization)

		/// <summary>
		/// Every field is reset to its declared default before the entries are read, so any entry
		/// missing from the stream keeps its default. This pairs with GetObjectData, which writes
		/// only values that differ from the defaults.
		/// </summary>
		protected UltraToolbar( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
			this.visible = true;
			this.bumpedToolsOnly = false;
			this.dockedColumn = -1;
			this.dockedRow = -1;
			this.dockedColumnSnapShot = -1;
			this.dockedRowSnapShot = -1;
			this.targetPositionInDockedRowSnapShot = -1;
			this.dockedColumnMergedSnapShot = -1;
			this.dockedRowMergedSnapShot = -1; 
			this.targetPositionInDockedRowMergedSnapShot = -1;
			this.targetPositionInDockedRow = 0;
			this.floatingLocation = System.Drawing.Point.Empty;
			this.floatingSize = System.Drawing.Size.Empty;
			this.isMainMenuBar = false;
			// A missing IsStockToolbar entry means true, because only false is ever written.
			this.isStockToolbar = true;
			this.showInToolbarList = true;
			this.rootToolbars = null;
			this.mainRootToolbar = null;
			this.tearawayToolOwner = null;
			this.toolbarType = ToolbarType.Standard;

			// Top is the default, so a stream without DockedPosition docks the toolbar at the top.
			this.dockedPosition = DockedPosition.Top;
			this.positionWhenLastDocked = DockedPosition.Floating;
			this.dockedColumnWhenLastDocked = -1;
			this.dockedRowWhenLastDocked = -1;

			this.isHiddenByMdiMerge = false;
			this.isMdiMergeToolbar = false;

			this.underlyingToolbar = null;

            this.closeWindowTool = null;
			this.restoreWindowTool = null;
			this.minimizeWindowTool = null;

            this.toolbarSettings = null;
            this.toolbarSettingsResolved = null;

			this.text = string.Empty;

            this.keyTip = null;

			foreach ( SerializationEntry entry in info )
			{
				switch ( entry.Name )
				{
					case "Settings": 
						// Settings are read here without a change handler. Initialize attaches it
						// later.
						this.toolbarSettings = (ToolbarSettings)Utils.DeserializeProperty( entry, typeof( ToolbarSettings ), null );
						break;
					case "DockedColumn":
						this.dockedColumn = (int)Utils.DeserializeProperty( entry, typeof( int ), this.dockedColumn );
						break;
					case "DockedPosition":
						this.dockedPosition = (DockedPosition)Utils.DeserializeProperty( entry, typeof( DockedPosition ), this.dockedPosition );
						break;
					case "DockedColumnWhenLastDocked":
						this.dockedColumnWhenLastDocked = (int)Utils.DeserializeProperty( entry, typeof( int ), this.dockedColumnWhenLastDocked );
						break;
					case "DockedRow":
						this.dockedRow = (int)Utils.DeserializeProperty( entry, typeof( int ), this.dockedRow );
						break;
					case "DockedRowWhenLastDocked":
						this.dockedRowWhenLastDocked = (int)Utils.DeserializeProperty( entry, typeof( int ), this.dockedRowWhenLastDocked );
						break;
					case "FloatingLocation":
						this.floatingLocation = (System.Drawing.Point)Utils.DeserializeProperty( entry, typeof( System.Drawing.Point ), this.floatingLocation );
						break;
					case "FloatingSize":
						this.floatingSize = (System.Drawing.Size)Utils.DeserializeProperty( entry, typeof( System.Drawing.Size ), this.floatingSize );
						break;
					case "IsMainMenuBar":
						this.isMainMenuBar = (bool)Utils.DeserializeProperty( entry, typeof( bool ), this.isMainMenuBar );
						break;
					case "IsMdiMergeToolbar":
						this.isMdiMergeToolbar = (bool)Utils.DeserializeProperty( entry, typeof( bool ), this.isMdiMergeToolbar );
						break;
					case "IsStockToolbar":
						this.isStockToolbar = (bool)Utils.DeserializeProperty( entry, typeof( bool ), this.isStockToolbar );
						break;
					case "PositionWhenLastDocked":
						this.positionWhenLastDocked = (DockedPosition)Utils.DeserializeProperty( entry, typeof( DockedPosition ), this.positionWhenLastDocked );
						break;
					case "ShowInToolbarList":
						this.showInToolbarList = (bool)Utils.DeserializeProperty( entry, typeof( bool ), this.showInToolbarList );
						break;
					case "TargetPositionInDockedRow":
						this.targetPositionInDockedRow = (int)Utils.DeserializeProperty( entry, typeof( int ), this.targetPositionInDockedRow );
						break;
					case "TearawayToolOwner":
						this.tearawayToolOwner = (ToolBase)Utils.DeserializeProperty( entry, typeof( ToolBase ), null );
						break;
					case "ToolbarType":
						this.toolbarType = (ToolbarType)Utils.DeserializeProperty( entry, typeof( ToolbarType ), this.toolbarType );
						break;
					case "Visible":
						this.visible = (bool)Utils.DeserializeProperty( entry, typeof( bool ), this.visible );
						break;
					case "Text":
						this.text = (string)Utils.DeserializeProperty( entry, typeof( string ), this.text );
						break;

					case "KeyTip":
						this.keyTip = (string)Utils.DeserializeProperty( entry, typeof(string), this.keyTip);
						break;

					// These two fields have no reset above, so they keep the values of the field
					// initializers when the entry is missing.
					case "ReturnToRelativeLocation":
						this.returnToRelativeLocation = (bool)Utils.DeserializeProperty( entry, typeof( bool ), returnToRelativeLocation );
						break;
					case "RelativeHiddenToolbars":
						this.relativeHiddenToolbars = (System.Collections.ArrayList)Utils.DeserializeProperty( entry, typeof( System.Collections.ArrayList ), relativeHiddenToolbars );
						break;
				}
			}
		}

		#endregion // Constructor (For Deserialization)

		#region GetObjectData

		/// <summary>
		/// Implement for ISerializable.
		/// </summary>
		protected override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
            // The base data must be written first, because the deserialization constructor passes
            // the same info to the base constructor.
            base.GetObjectData(info, context);

			// Check to see if Settings should be serialized
			//
			if ( this.ShouldSerializeSettings() )
			{
				Utils.SerializeProperty( info, "Settings", this.toolbarSettings );
			}

			// Check to see if DockedColumn should be serialized
			//
			if ( this.ShouldSerializeDockedColumn() )
			{
				Utils.SerializeProperty( info, "DockedColumn", this.dockedColumn );
			}

			// Check to see if DockedPosition should be serialized
			//
			if ( this.ShouldSerializeDockedPosition() )
			{
				Utils.SerializeProperty( info, "DockedPosition", this.dockedPosition );
			}

			// Check to see if DockedRow should be serialized
			//
			if ( this.ShouldSerializeDockedRow() )
			{
				Utils.SerializeProperty( info, "DockedRow", this.dockedRow );
			}

			// Check to see if FloatingLocation should be serialized
			//
			if ( this.ShouldSerializeFloatingLocation() )
			{
				Utils.SerializeProperty( info, "FloatingLocation", this.floatingLocation );
			}

			// Check to see if FloatingSize should be serialized
			//
			if ( this.ShouldSerializeFloatingSize() )
			{
				Utils.SerializeProperty( info, "FloatingSize", this.floatingSize );
			}

			// Check to see if IsMainMenuBar should be serialized
			//
			if ( this.ShouldSerializeIsMainMenuBar() )
			{
				Utils.SerializeProperty( info, "IsMainMenuBar", this.isMainMenuBar );
			}

			// Check to see if IsMdiMergeToolbar should be serialized
			//
			if ( this.isMdiMergeToolbar )
			{
				Utils.SerializeProperty( info, "IsMdiMergeToolbar", this.isMdiMergeToolbar );
			}

			// Check to see if IsStockToolbar should be serialized
			//
			if ( ! this.isStockToolbar )
			{
				Utils.SerializeProperty( info, "IsStockToolbar", this.isStockToolbar );
			}

			// Check to see if PositionWhenLastDocked should be serialized
			//
			if ( this.positionWhenLastDocked != DockedPosition.Floating )
			{
				// The row and column of the last docked position are written only with a
				// non-floating position, since Floating means none was saved.
				Utils.SerializeProperty( info, "PositionWhenLastDocked", this.positionWhenLastDocked );
				Utils.SerializeProperty( info, "DockedRowWhenLastDocked", this.dockedRowWhenLastDocked );
				Utils.SerializeProperty( info, "DockedColumnWhenLastDocked", this.dockedColumnWhenLastDocked );
			}

			// Check to see if ShowInToolbarList should be serialized
			//
			if ( this.ShouldSerializeShowInToolbarList() )
			{
				Utils.SerializeProperty( info, "ShowInToolbarList", this.showInToolbarList );
			}

			// Tear-away owners are written only when present and are read back as a ToolBase.
			if ( null != tearawayToolOwner )
				Utils.SerializeProperty( info, "TearawayToolOwner", this.tearawayToolOwner );

			if ( this.toolbarType != ToolbarType.Standard )
				Utils.SerializeProperty( info, "ToolbarType", this.toolbarType );

			// A value of 0 is the default for the target position in the row, so it is written
			// only when non-zero.
			if ( this.targetPositionInDockedRow != 0 )
                Utils.SerializeProperty( info, "TargetPositionInDockedRow", this.targetPositionInDockedRow );

			// Check to see if Visible should be serialized
			//
			if ( this.ShouldSerializeVisible() )
			{
				Utils.SerializeProperty( info, "Visible", this.visible );
			}

			if ( this.ShouldSerializeText() )
				Utils.SerializeProperty( info, "Text", this.text );

            // Only a key tip that was actually set is written. An empty string still counts as set
            // and is written.
            if (this.keyTip != null)
                Utils.SerializeProperty(info, "KeyTip", this.keyTip);

			// The hidden-toolbar list and the return flag are written so a toolbar hidden before
			// saving can return next to the same neighbors after loading.
			if ( null != this.relativeHiddenToolbars )
				Utils.SerializeProperty( info, "RelativeHiddenToolbars", this.relativeHiddenToolbars );

			if ( this.returnToRelativeLocation )
				Utils.SerializeProperty( info, "ReturnToRelativeLocation", this.returnToRelativeLocation );
		}
		#endregion // GetObjectData

        #region AccessibleParent

        /// <summary>
        /// Used to provide custom Accessible Parent implementation to return to owning dock area.
        /// </summary>
        internal override AccessibleObject AccessibleParent
        {
            get
            {
                UltraToolbarsDockArea dockArea = this.DockArea;

                return ( dockArea != null )
                    ? dockArea.AccessibilityObject
                    : null;
            }
        }

        #endregion AccessibleParent

        #region AccessibilityNotifyClientsInternal

        /// <summary>
        /// Used to forward notification to dock area.
        /// </summary>
        internal override void AccessibilityNotifyClientsInternal(AccessibleEvents accEvent, int childID)
        {
            if (this.DockArea != null)
                this.DockArea.AccessibilityNotifyClientsInternal(accEvent, childID);
        }

        #endregion AccessibilityNotifyClientsInternal

        #region AllowCustomizeResolved

        internal override bool AllowCustomizeResolved
		{
			get
			{
				return this.SettingsResolved.AllowCustomizeResolved;
			}
		}

		#endregion // AllowCustomizeResolved

		#region AreTransitionsEnabled

		internal override bool AreTransitionsEnabled
		{
			get
			{
				if ( null == this.ToolbarsManager )
					return false;

				// Transitions are on only when the manager's resolved areas include the toolbars
				// flag. Without a manager they are off.
				return 0 != ( this.ToolbarsManager.TransitionAreasResolved & TransitionAreas.Toolbars );
			}
		}

		#endregion // AreTransitionsEnabled

		#region BorderStyleDockedResolved

		internal override UIElementBorderStyle BorderStyleDockedResolved
		{
			get
			{
				return this.SettingsResolved.BorderStyleDockedResolved;
			}
		}

		#endregion // BorderStyleDockedResolved

		#region BumpedToolsOnly

		internal override bool BumpedToolsOnly
		{
			get
			{
				return this.bumpedToolsOnly;
			}
		}

        #endregion // BumpedToolsOnly

        #region CanBeModified

        internal override bool CanBeModified
        {
            get
            {
                // A toolbar can be changed unless it is inherited and its manager is in design
                // mode.
                return false == this.Inherited || null == this.ToolbarsManager
                    || false == this.ToolbarsManager.IsDesignMode;
            }
        }

        #endregion // CanBeModified

        #region CaptionPlacementResolved

        internal override TextPlacement CaptionPlacementResolved
		{
			get
			{
				return this.SettingsResolved.CaptionPlacementResolved;
			}
		}

		#endregion // CaptionPlacementResolved

		#region CreateQuickCustomizeTool

		internal override QuickCustomizeToolBase CreateQuickCustomizeTool( )
		{
			return new QuickCustomizeTool( this );
		}
		#endregion CreateQuickCustomizeTool

		#region DockedAppearance

		internal override AppearanceBase DockedAppearance
		{
			get
			{
				// Null is returned when no appearance was set, so the caller falls back to
				// resolved defaults without creating one.
				if ( ! this.Settings.HasDockedAppearance )
					return null;

				return this.Settings.DockedAppearance;
			}
		}

		#endregion // DockedAppearance

		#region DockedColumnInternal

		internal override int DockedColumnInternal
		{
			get
			{
				return this.DockedColumn;
			}
		}

		#endregion // DockedColumnInternal

		#region DockedRowInternal

		internal override int DockedRowInternal
		{
			get
			{
				return this.DockedRow;
			}
		}

		#endregion // DockedRowInternal

		#region FillEntireRowResolved

		internal override bool FillEntireRowResolved
		{
			get
			{
				return this.SettingsResolved.FillEntireRowResolved;
			}
		}

		#endregion // FillEntireRowResolved

		#region FloatingAppearance

		internal override AppearanceBase FloatingAppearance
		{
			get
			{
				if ( ! this.Settings.HasFloatingAppearance )
					return null;

				return this.Settings.FloatingAppearance;
			}
		}

		#endregion // FloatingAppearance

		#region IsBumpedToolsToolbar

		internal override bool IsBumpedToolsToolbar
		{
			get
			{
				return this.rootToolbars != null;
			}
		}

		#endregion // IsBumpedToolsToolbar

		#region IsFloating

		internal override bool IsFloating
		{
			get
			{
				return this.dockedPosition == DockedPosition.Floating;
			}
		}

		#endregion // IsFloating

		#region IsMainMenuBarInternal

		internal override bool IsMainMenuBarInternal
		{
			get
			{
				return this.isMainMenuBar;
			}
		}

		#endregion // IsMainMenuBarInternal

		#region IsVisible
		
		/// <summary>
		/// Indicates whether the toolbar is visible.
		/// </summary>
		protected override bool IsVisible
		{
			get
			{
				return this.Visible;
			}
		}
		#endregion // IsVisible

		#region MainRootToolbar

		internal override UltraToolbarBase MainRootToolbar
		{
			get
			{
				return this.mainRootToolbar;
			}
		}

		#endregion // MainRootToolbar

        #region Navigate

        /// <summary>
        /// Used by AccessibleObject to return navigated references.
        /// </summary>
        internal override AccessibleObject Navigate(AccessibleNavigation navdir)
        {
            UltraToolbarsDockArea dockArea = this.DockArea;

            return ( dockArea != null )
                ? dockArea.NavigateToolbar(this, navdir)
                : null;
        }

        #endregion Navigate

        #region PaddingTopResolved

        internal override int PaddingTopResolved
		{
			get
			{
				return this.SettingsResolved.PaddingTopResolved;
			}
		}

		#endregion // PaddingTopResolved

		#region PaddingBottomResolved

		internal override int PaddingBottomResolved
		{
			get
			{
				return this.SettingsResolved.PaddingBottomResolved;
			}
		}

		#endregion // PaddingBottomResolved

		#region PaddingLeftResolved

		internal override int PaddingLeftResolved
		{
			get
			{
				return this.SettingsResolved.PaddingLeftResolved;
			}
		}

		#endregion // PaddingLeftResolved

		#region PaddingRightResolved

		internal override int PaddingRightResolved
		{
			get
			{
				return this.SettingsResolved.PaddingRightResolved;
			}
		}

		#endregion // PaddingRightResolved

		#region RefreshDockAreaContents

		internal override void RefreshDockAreaContents()
		{
			// Only the container that holds the toolbar is invalidated: the floating window when
			// floating, the dock area otherwise. This assumes a manager exists.
			if ( this.DockedPosition == DockedPosition.Floating )
			{
				FloatingToolbarWindowBase window = this.ToolbarsManager.GetFloatingWindow( this );
				if ( window != null )
					window.DirtyChildElements();
			}
			else
			{
                UltraToolbarsDockArea dockArea = this.ToolbarsManager.GetToolbarDockArea( this );
				if ( null != dockArea )
					dockArea.DirtyChildElements( );
			}
		}
		#endregion // RefreshDockAreaContents

		#region RootToolbars

		internal override UltraToolbarBase[] RootToolbars
		{
			get
			{
				return this.rootToolbars;
			}
		}

		#endregion // RootToolbars

		#region SaveDockedPosition

		internal override void SaveDockedPosition( )
		{
			// Floating positions are never saved, so the last docked position always refers to a
			// dock area.
			if ( this.dockedPosition != DockedPosition.Floating )
			{
				this.positionWhenLastDocked		= this.dockedPosition;
				this.dockedRowWhenLastDocked	= this.dockedRow;
				this.dockedColumnWhenLastDocked	= this.dockedColumn;
			}
		}
		#endregion // SaveDockedPosition

		#region SettingsInternal
		
		internal override ToolbarSettingsBase SettingsInternal
		{
			get
			{
				return this.Settings;
			}
		}

		#endregion // SettingsInternal

		#region ShowAddRemoveButtonsInQuickCustomize

		internal override bool ShowAddRemoveButtonsInQuickCustomize
		{
			get
			{
				return true;
			}
		}

		#endregion // ShowAddRemoveButtonsInQuickCustomize

		#region ShowToolTipsResolved

		internal override bool ShowToolTipsResolved
		{
			get
			{
				return this.SettingsResolved.ShowToolTipsResolved;
			}
		}
		#endregion // ShowToolTipsResolved

		#region SortToolsByIndex

		internal override bool SortToolsByIndex
		{
			get
			{
				return false;
			}
		}

		#endregion // SortToolsByIndex

		#region ToolDisplayStyleResolved

		internal override ToolDisplayStyle ToolDisplayStyleResolved
		{
			get
			{
				return this.SettingsResolved.ToolDisplayStyleResolved;
			}
		}

		#endregion // ToolDisplayStyleResolved

		#region ToolOrientationResolved

		internal override ToolOrientation ToolOrientationResolved
		{
			get
			{
				return this.SettingsResolved.ToolOrientationResolved;
			}
		}

		#endregion // ToolOrientationResolved

		#region ToolSpacingResolved

		internal override int ToolSpacingResolved
		{
			get
			{
				return this.SettingsResolved.ToolSpacingResolved;
			}
		}

		#endregion // ToolSpacingResolved

		#region ToString

		/// <summary>
		/// Returns a string representation of the toolbar object including the key of the tool and the associated user selected text
		/// </summary>
		/// <returns>key - "text"</returns>
		/// <remarks>
		/// <p class="body">If this toolbar is a main menu bar, ToString will also append a " (main menu)" suffix to the result.</p>
		/// </remarks>
		public override string ToString( )
		{
			StringBuilder returnString = new StringBuilder( );

			string key = this.Key;
			// A null or empty key omits the bracketed key prefix. For example, key "File" and text
			// "Menu" give "[File] - Menu".
			if ( null != key && key.Length > 0 )
			{
				returnString.Append( "[" );
				returnString.Append( this.Key );
				returnString.Append( "] - " );
			}

			returnString.Append( this.Text );

			if ( this.IsMainMenuBar )
				returnString.Append( " (main menu)" );

			return returnString.ToString( );
		}
		#endregion // ToString

		#region UnderlyingToolbar
		/// <summary>
		/// Returns the underlying toolbar that's a result of an MDI merge. This property is applicable only to MDI child forms.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property is applicable only when UltraToolbarsManager.MdiMergeable is set to true. When a MDI child is active and a merge is performed, a copy of the parent's toolbars collection is made and each member of the child's collection is pointed to the other. This is done so the child form can modify properties of the parent toolbars without affecting the parent's toolbars. If the child did not do this, a new instance would have to be created and the settings transfered which means that the public interface of the tool would change for the child. MDI children that do not reside in a Collection will have this value set to null.</p>
		/// </remarks>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override UltraToolbar UnderlyingToolbar
		{
			get
			{
				return this.underlyingToolbar;
			}
		}
		#endregion // UnderlyingToolbar

		#region UseLargeImagesResolved

		internal override bool UseLargeImagesResolved
		{
			get
			{
				return this.SettingsResolved.UseLargeImagesResolved;
			}
		}

		#endregion // UseLargeImagesResolved

		#region Public Instance Properties

		#region DockedColumn
		/// <summary>
		/// Specifies the column position of the toolbar when it is in a dock area.
		/// </summary>
		/// <remarks>
		/// <p class="body">Use this property to statically specify the column in the specified dock area where the toolbar should appear. If this property is set, it will be used during the initial display of all toolbars in their specified dock areas. The dock area is specified by the DockedPosition property. After a toolbar is initially docked, if it is moved to a different dock area, the DockedColumn property is cleared (reset to -1) unless explicitly set when the toolbar is moved.
		/// Setting this property also affects the position of the toolbar when the ToolbarManager is loading any saved settings for this toolbar. If a toolbar settings exist for the toolbar, the position the toolbar is loaded to will be determined by the saved settings, and this property will be ignored. If the DockedColumnWhenLastDocked property is currently < 0, it will store the value assigned to this property.</p>
		/// <p class="note"><b>Note:</b> DockedColumn order can not be determined until UltraToolbar is added to ToolbarManager.Toolbars collection, and inherited toolbar settings are applied.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraToolbar_P_DockedColumn")]
		[LocalizedCategory("LC_Data")]
		public int DockedColumn
		{
			get
			{
				return this.dockedColumn;
			}
			set
			{
				// Repositioning runs only on a real change and only with a manager. Setting the
				// column by hand cancels any pending return to the toolbar's relative location.
				if ( value != this.dockedColumn )
				{
					this.VerifyCanBeModified();
					this.dockedColumn = value;
					this.returnToRelativeLocation = false;

					if ( null != this.ToolbarsManager )
						this.Reposition( this.DockedPosition, this.DockedRow, this.DockedColumn );

					this.NotifyPropChange( PropertyIds.DockedColumn );
				}
			}
		}

		/// <summary>
		/// Indicates if the DockedColumn should be serialized.
		/// </summary>
		/// <returns>True if the DockedColumn should be serialized, false otherwise.</returns>
		protected internal bool ShouldSerializeDockedColumn()
        {
			// A value of -1 means no fixed column, which is the value that is not serialized.
			return this.dockedColumn != -1;
        }

		/// <summary>
		/// Resets the DockedColumn (since it would serialize if you set the value to default).
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDockedColumn()
        {
			this.DockedColumn = -1;
        }

		#endregion DockedColumn

		#region DockedPosition

		/// <summary>
		/// Determines whether the toolbar is to be displayed in a dock area or in a floating window.
		/// </summary>
		[LocalizedDescription("LD_UltraToolbar_P_DockedPosition")]
		[LocalizedCategory("LC_Appearance")]
		public DockedPosition DockedPosition
		{
			get
			{
				return this.dockedPosition;
			}
			set
			{
				if ( value != this.dockedPosition )
				{
					this.VerifyCanBeModified( );

					// Open submenus are closed before the toolbar moves, so popups are not left
					// anchored to the old position.
					if ( null != this.ToolbarsManager )
						this.CloseOpenSubmenuTools( null );

					this.returnToRelativeLocation = false;

					this.SetDockedPosition( value );
				}
			}
		}

		/// <summary>
		/// Indicates if the DockedPosition should be serialized.
		/// </summary>
		/// <returns>True if the DockedPosition should be serialized, false otherwise.</returns>
		protected internal bool ShouldSerializeDockedPosition()
        {
			return this.dockedPosition != DockedPosition.Top;
        }

		/// <summary>
		/// Resets DockedPosition (since it would serialize if you set it to default).
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDockedPosition()
        {
			this.DockedPosition = DockedPosition.Top;
        }

		#endregion DockedPosition

		#region DockedRow
		/// <summary>
		/// Specifies the row position of the toolbar when it is in a dock area.
		/// </summary>
		/// <remarks>
		/// <p class="body">Use this property to statically specify the row in the specified dock area where the toolbar should appear. If this property is set, it will be used during the initial display of all toolbars in their specified dock areas. The dock area is specified by the DockedPosition property. After a toolbar is initially docked, if it is moved to a different dock area, the DockedRow property is cleared (reset to -1) unless explicitly set when the toolbar is moved.
		/// Setting this property also affects the position of the toolbar when the ToolbarManager is loading any saved settings for this toolbar. If a toolbar settings exist for the toolbar, the position the toolbar is loaded to will be determined by the saved settings, and this property will be ignored. If the DockedRowWhenLastDocked property is currently < 0, it will store the value assigned to this property.</p>
		/// <p class="note"><b>Note: </b> DockedRow order can not be determined until UltraToolbar is added to ToolbarManager.Toolbars collection, and inherited toolbar settings are applied.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraToolbar_P_DockedRow")]
		[LocalizedCategory("LC_Data")]
		public int DockedRow
		{
			get
			{
				return this.dockedRow;
			}
			set
			{
				if ( value != this.dockedRow )
				{
					this.VerifyCanBeModified();
					this.dockedRow = value;
					this.returnToRelativeLocation = false;

					if ( null != this.ToolbarsManager )
						this.Reposition( this.DockedPosition, this.DockedRow, this.DockedColumn );

					this.NotifyPropChange( PropertyIds.DockedRow );
				}
			}
		}

		/// <summary>
		/// Indicates if the DockedRow should be serialized.
		/// </summary>
		/// <returns>True if the DockedRow should be serialized, false otherwise.</returns>
		protected internal bool ShouldSerializeDockedRow()
        {
			return this.dockedRow != -1;
        }

		/// <summary>
		/// Resets DockedRow (since it would serialize if you set it to default).
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDockedRow()
        {
			this.DockedRow = -1;
        }

		#endregion DockedRow

		#region FloatingLocation
		/// <summary>
		/// Specifies the screen coordinates of the upper left corner of the toolbar when it is initially displayed in a floating window.
		/// </summary>
		/// <remarks>
		/// <p class="body">Use this property to specify the screen location where the floating window containing the toolbar should appear when it is initially displayed. This property is applicable only when the DockedPosition property is set to DockedPosition.Floating. If this property is set to Point.Empty (e.g. Point.X and Point.Y are both 0), the toolbar will be placed at a location determined by the operating system.</p>
		/// <p class="body">Use FloatingLocation in conjunction with FloatingSize to create a floating window in a specific location with a specific size and appearance.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraToolbar_P_FloatingLocation")]
		[LocalizedCategory("LC_Appearance")]
		public Point FloatingLocation
		{
			get
			{
				return this.floatingLocation;
			}
			set
			{
				if ( value != this.floatingLocation )
				{
					this.VerifyCanBeModified();
					this.floatingLocation = value;

					this.NotifyPropChange( PropertyIds.FloatingLocation );
				}
			}
		}

		/// <summary>
		/// Called by the property grid to determine if the property has been modified from its default value.
		/// </summary>
		/// <returns>True if the FloatingLocation has been modified from its default value, false otherwise</returns>
		protected internal bool ShouldSerializeFloatingLocation()
        {
			// Both coordinates are zero for the default, so a location of (0, 5) is still
			// serialized.
			return this.floatingLocation.X != 0 || this.floatingLocation.Y != 0;
        }

		/// <summary>
		/// Called by thedesigner to reset the FloatingLocation to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetFloatingLocation()
        {
			this.VerifyCanBeModified();
			// Reset writes the field directly, so it raises no property notification and does not
			// reposition anything.
			this.floatingLocation.X = 0;
			this.floatingLocation.Y = 0;
        }

		#endregion FloatingLocation

		#region FloatingSize
		/// <summary>
		/// Specifies the size of a window containing the toolbar when the window is initially displayed.
		/// </summary>
		/// <remarks>
		/// <p class="body">Use this property to specify the size of the window (in pixels) containing the toolbar when the window is initially displayed. If this property is set to Size.Emtpy (e.g. Size.Width and Size.Height are both 0), the floating window will be created with a size determined by the operating system. If FillEntireRowResolved is true, this property has no affect unless the size is narrower than the required toolbar size.</p>
		/// <p class="body">Use FloatingSize in conjunction with FloatingLocation to create a floating window in a specific location with a specific size and appearance.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraToolbar_P_FloatingSize")]
		[LocalizedCategory("LC_Appearance")]
		public Size FloatingSize
		{
			get
			{
				return this.floatingSize;
			}
			set
			{
				if ( value != this.floatingSize )
				{
					this.VerifyCanBeModified();
					this.InternalSetFloatingSize( value );

					this.NotifyPropChange( PropertyIds.FloatingSize );
				}
			}
		}

		/// <summary>
		/// Called by the property grid to determine if the property has been modified from its default value.
		/// </summary>
		/// <returns>True if the FloatingSize has been modified from its default value, false otherwise</returns>
		protected internal bool ShouldSerializeFloatingSize()
        {
			return this.floatingSize.Width != 0 || this.floatingSize.Height != 0;
        }

		/// <summary>
		/// Called by the designer to reset the FloatingSize to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetFloatingSize()
        {
			this.VerifyCanBeModified();
			this.floatingSize.Width = 0;
			this.floatingSize.Height = 0;
        }
		#endregion FloatingSize

		#region Index
		/// <summary>
		/// Indicates the z-order of this object within its collection relative to other objects in the collection.
		/// </summary>
		/// <remarks>
		/// <p class="body">Objects that appear earlier in the collection have a lower index property value than objects that appear later in the collection. The index into a collection is similar to the ZOrder of a Control on a Form. For example, setting the Index of an UltraToolbarbase object to 0 will move it to the first position in the collection.</p>
		/// </remarks>
		[Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[MergableProperty(false)]
		public int Index
		{
			get
			{
				// Without a manager there is no collection to look in, so the result is -1.
				if ( this.ToolbarsManager != null )
					return this.ToolbarsManager.Toolbars.IndexOf( this );

				return -1;
			}
		}

		#endregion Index

		#region IsMainMenuBar
		/// <summary>
		/// Determines whether the UltraToolbar instance will be processed as the main menu toolbar. Only reference the MainMenuBar toolbar via ToolbarManager.MainMenuBar
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note:</b> Setting this property to true will set the value of ToolbarManager.MainMenuBar to this toolbar (replacing any existing value) and setting this toolbar's DockedPosition to top.
		/// Setting this property to false will set the value of ToolbarManager.MainMenuBar to null only if it hadn't already been reset.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraToolbar_P_IsMainMenuBar")]
		[LocalizedCategory("LC_Appearance")]
		public bool IsMainMenuBar
		{
			get
			{
				return this.isMainMenuBar;
			}
			set
			{
				if ( null != this.ToolbarsManager )
				{
					// Once an initialized manager is MDI merged, the main menu bar cannot be
					// changed at all.
					if ( this.ToolbarsManager.Initialized && this.ToolbarsManager.IsMdiMerged )
						throw new InvalidOperationException( SR.GetString( "LE_V2_Exception_52" ) );
				}

				if ( value != this.isMainMenuBar )
				{
					this.VerifyCanBeModified( );

					// Only one main menu bar is allowed per manager. Setting a second one throws
					// instead of replacing the first.
					if ( value && null != this.ToolbarsManager && null != this.ToolbarsManager.MainMenuBar )
						throw new InvalidOperationException( SR.GetString( "LE_V2_Exception_53" ) );

					// A task pane toolbar can't be the main menu bar.
					//
					if ( this is UltraTaskPaneToolbar )
						throw new InvalidOperationException( SR.GetString( "LE_V2_Exception_123" ) );

					this.isMainMenuBar = value;

                    // A main menu bar is forced visible through the field, which skips
                    // InternalSetVisible and its dock update and events.
                    if (this.IsMainMenuBar)
                        this.visible = true;

					// The reposition happens only when the toolbar becomes the main menu bar, so
					// the dock area puts it in place.
					if ( value && null != this.ToolbarsManager )
						this.Reposition( this.DockedPosition, this.DockedRow, this.DockedColumn );

					this.NotifyPropChange( PropertyIds.IsMainMenuBar );
				}
			}	
		}

        /// <summary>
        /// Called by the designer to reset the IsMainMenuBar to its default value.
        /// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetIsMainMenuBar()
        {
			this.IsMainMenuBar = false;
        }
		#endregion IsMainMenuBar

		#region IsStockToolbar
		/// <summary>
		/// Specifies whether the toolbar is a stock toolbar.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property indicates whether the toolbar was created in the property editor (stock) or through the LoadFromXML method (imported).</p>
		/// </remarks>
		[ LocalizedDescription( "LD_ToolBase_P_IsStockToolbar" ) ]
		[ DefaultValue( true ) ]
		[ LocalizedCategory( "LC_Behavior" ) ]
		public bool IsStockToolbar
		{
			get
			{
				return this.isStockToolbar;
			}
			set
			{
                // Any non-standard toolbar type rejects a change.
                if (value == this.IsStockToolbar)
                    return;

				if ( this.toolbarType != ToolbarType.Standard )
					throw new Exception( "LE_V2_Exception_126" );

                this.isStockToolbar = value;

                this.NotifyPropChange(PropertyIds.IsStockToolbar);
            }
		}
		#endregion IsStockToolbar
        
		#region Key
		/// <summary>
		/// User set value that uniquely identifies this toolbar within the toolbars collection.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note:</b> This value is persisted with the XML output.</p>
		/// <p class="note"><b>Note:</b> Do not reference this value via the Tools collection indexer at runtime since the values may not the same after deserialized. Use ToolbarsManager.Tools instead.</p>
		/// <p class="body">Toolbars are saved in the order they were added or inserted to the ToolbarsManager.Toolbars collection.</p>
		/// <p class="note"><b>Note:</b> UltraToolbar.Tools.Add(string key) and UltraToolbarsManager.ToolbarsCollection.Add(string key) are obsolete. Please use UltraToolbar.Tools.Add(ToolBase tool) and ToolbarManager.ToolbarsCollection.Add(ToolBase tool) instead. </p>
		/// </remarks>
		[LocalizedDescription("LD_UltraToolbar_P_Key")]
		[LocalizedCategory("LC_Data")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[MergableProperty(false)]
		public override string Key
		{
			get
			{
				return base.Key;
			}
			set
			{
				// Renaming is allowed only without a manager or in design mode. Equals is called
				// on the current key, so a null current key throws.
				if (!this.Key.Equals(value))
				{
					if ( this.ToolbarsManager != null && ! this.ToolbarsManager.IsDesignMode )
						throw new NotSupportedException( SR.GetString( "LE_V2_Exception_54" ) );
			
					this.VerifyCanBeModified();
					base.Key = value;

					this.NotifyPropChange( PropertyIds.Key );

				}
			}
		}

		/// <summary>
		/// Called by the property grid to determine if the property has been modified from its default value.
		/// </summary>
		/// <returns>Returns false because key is a read-only property</returns>
		public override bool ShouldSerializeKey()
		{
			// Key is never serialized as a property, because it is emitted as the constructor
			// argument by ToolbarConverter.
			return false;
		}

		#endregion Key

        #region KeyTip

        /// <summary>
        /// Gets and sets the keys that need to be pressed to navigate to the tool.
        /// </summary>
        [DefaultValue(DefaultKeyTip)]
        [LocalizedDescription("LD_UltraToolbar_P_KeyTip")]
        [LocalizedCategory("LC_Data")]
        public string KeyTip
        {
            get
            {
                return this.keyTip;
            }
            set
            {
                // The key tip is validated, and possibly changed, before the comparison. Two
                // inputs that normalize to the same value therefore raise no notification.
                ToolbarsManagerUtilities.ValidateKeyTip(ref value);

                if (value != this.keyTip)
                {
                    this.keyTip = value;
                    this.NotifyPropChange(PropertyIds.KeyTip);
                }
            }
        }

        #endregion //KeyTip

        #region ParentCollection

        /// <summary>
		/// Returns the Toolbars collection that this toolbar belongs to.
		/// </summary>
		/// <remarks>
		/// <p class="body">Returns null if this toolbar has not yet been added to the Toolbars collection.</p>
		/// </remarks>
		[Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ToolbarsCollection ParentCollection
		{
			get
			{
				return (ToolbarsCollection) this.PrimaryCollection;
			}
		}
		#endregion ParentCollection

		#region Settings
		/// <summary>
		/// Used to access toolbar settings like appearances and border style etc.
		/// </summary>
		[ LocalizedDescription( "LD_UltraToolbar_P_Settings" ) ]
		[ LocalizedCategory("LC_Data") ]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ToolbarSettings Settings
		{
			get
			{
				// The settings are created lazily and hooked to the change handler at that moment.
				// Settings cleared by InternalClearSettingsMember are rebuilt here on the next
				// access.
				if ( null == this.toolbarSettings )
				{
					this.toolbarSettings = new ToolbarSettings( this );

					this.toolbarSettings.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				return this.toolbarSettings;
			}
		}

		/// <summary>
		/// Indicates if Settings should be persisted using code serialization (settings were modified).
		/// </summary>
		/// <returns>True if Settings should be persisted, false otherwise.</returns>
		protected bool ShouldSerializeSettings()
        {
			// Settings are serialized only if they exist and hold a non-default value.
			return null != this.toolbarSettings && this.toolbarSettings.ShouldSerialize();
        }

		/// <summary>
		/// Resets the settings to default (clears any and all properties that had been set).
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSettings()
        {
			if ( null != this.toolbarSettings )
				this.toolbarSettings.Reset( );
        }
		#endregion Settings

		#region SettingsResolved

		/// <summary>
		/// Returns a resolved version of the toolbar settings.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
		public ToolbarSettingsResolved SettingsResolved
		{
			get
			{
				// The resolved settings are created lazily. InternalClearSettingsResolvedMember
				// forces them to be rebuilt.
				if ( null == this.toolbarSettingsResolved )
					this.toolbarSettingsResolved = new ToolbarSettingsResolved( this );

				return this.toolbarSettingsResolved;
			}			
		}

		#endregion // SettingsResolved

		#region ShowInToolbarList

		/// <summary>
		/// Specifies whether the toolbar is added to the Toolbars dropdown on the context menu.
		/// </summary>
		[LocalizedDescription("LD_UltraToolbar_P_ShowInToolbarList")]
		[LocalizedCategory("LC_Appearance")]
		public bool ShowInToolbarList
		{
			get
			{
				return this.showInToolbarList;
			}
			set
			{
				if ( value != this.showInToolbarList )
				{
					this.VerifyCanBeModified();
					this.showInToolbarList = value;

					this.NotifyPropChange( PropertyIds.ShowInToolbarList );
				}
			}
		}

		/// <summary>
		/// Indicate if the ShowInToolbarList should be serialized.
		/// </summary>
		/// <returns>True if the ShowInToolbarList should be serialized, false otherwise.</returns>
		protected bool ShouldSerializeShowInToolbarList()
        {
            bool defaultValue = true;
			return this.showInToolbarList != defaultValue;
        }

		/// <summary>
		/// Called by the designer to reset the ShowInToolbarList to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetShowInToolbarList()
        {
			this.ShowInToolbarList = true;
        }

		#endregion ShowInToolbarList

        #region TearawayToolOwner

        internal override ToolBase TearawayToolOwnerInternal
		{
			get
			{
				return this.tearawayToolOwner;
			}
		}

		/// <summary>
		/// Returns the tool that owns this toolbar if this toolbar is a tear-away toolbar.
		/// </summary>
		/// <remarks>
		/// <p class="body">For toolbars that are not owned by a tool, this property will return null.</p>
        /// <p class="note">This property should only be used internally.</p>
		/// </remarks>      
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ToolBase TearawayToolOwner
		{
			get
			{
				return this.tearawayToolOwner;
			}
		} 
		#endregion TearawayToolOwner

		#region Text
		/// <summary>
		/// The default value to be displayed in the toolbar caption .
		/// </summary>
		[ LocalizedDescription( "LD_UltraToolbar_P_Text" ) ]
		[ LocalizedCategory("LC_Data") ]
		[ Localizable( true ) ]
		public string Text
		{
			get
			{
				return this.text;
			}
			set
			{
				if ( this.text != value )
				{
					this.VerifyCanBeModified( );

					this.text = value;

                    this.NotifyPropChange(PropertyIds.Text);
				}
			}
		}

        /// <summary>
        /// Determines if the value of the Text property should be persisted.
        /// </summary>
        /// <returns>True if the Text property should be persisted,false otherwise.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected internal bool ShouldSerializeText()
        {
            return !ToolbarsManagerUtilities.IsNullOrEmpty(this.text);
        }

		/// <summary>
		/// Called by the designer to reset the Text property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetText()
        {
			this.Text = string.Empty;
        }

		#endregion Text

		#region ToolbarsManager

		/// <summary>
		/// Returns the UltraToolbarsManager that is associated with this UltraToolbar
		/// </summary>
		/// <remarks>
		/// <p class="body">This property returns the UltraToolbarsManager that is associated with this toolbar. The returned value will be null until this toolbar is added to a Collection who's ToolbarsManager property is assigned.</p>
		/// </remarks>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public sealed override UltraToolbarsManager ToolbarsManager
		{
			get
			{
				// The manager is resolved in this order: parent collection, tear-away owner, first
				// root toolbar, task pane. Null is returned when none of these applies.
				ToolbarsCollection primaryCollection = this.ParentCollection;
				if ( null != primaryCollection )
					return primaryCollection.ToolbarsManager;	

				if ( null != this.TearawayToolOwner )
					return this.TearawayToolOwner.ToolbarsManager;
				
				if ( null != this.rootToolbars )
					return this.rootToolbars[0].ToolbarsManager;

				if ( null != this.taskPaneToolbar )
					return this.taskPaneToolbar.ToolbarsManager;

				return null;
			}
		}
		#endregion ToolbarsManager

		#region UIRole	

        /// <summary>
        /// Returns the role used to style the toolbar.
        /// </summary>
        [Browsable( false )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				StyleUtils.Role role;

				// Role selection order: main menu bar, then task pane, then bumped tools, then a
				// plain toolbar. Orientation picks the vertical or horizontal variant.
				if ( this.IsMainMenuBar )
					role = this.IsVertical ? StyleUtils.Role.MainMenubarVertical : StyleUtils.Role.MainMenubarHorizontal;
				else if ( null != this.OwningTaskPaneToolbar )
					role = StyleUtils.Role.TaskPaneToolbar;
				else if ( null != this.rootToolbars )
					role = StyleUtils.Role.QuickCustomizeToolbar;
				else
					role = this.IsVertical ? StyleUtils.Role.ToolbarVertical : StyleUtils.Role.ToolbarHorizontal;

				return StyleUtils.GetRole( this.ToolbarsManager, role );
			}
		}
		#endregion UIRole	

		#region Visible
		/// <summary>
		/// Control visibility of the toolbar.
		/// </summary>
		[LocalizedDescription("LD_UltraToolbar_P_Visible")]
		[LocalizedCategory("LC_Appearance")]
		public bool Visible
		{
			get
			{
				return this.visible;
			}
			set
			{
				// Visible is not compared here. InternalSetVisible returns early on an unchanged
				// value and raises dock and event updates otherwise.
				this.VerifyCanBeModified();
				this.InternalSetVisible( value, true );
			}
		}

		/// <summary>
		/// Indicates if the Visible should be serialized.
		/// </summary>
		/// <returns>True if the Visible should be serialized, false otherwise.</returns>
		protected bool ShouldSerializeVisible()
        {
            bool defaultValue = true;
			return this.visible != defaultValue;
        }

        /// <summary>
        /// Called by the designer to reset the Visible to its default value
        /// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetVisible()
        {
			this.Visible = true;
        }

		#endregion Visible

		#region VisibleResolvedInternal

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		internal override bool VisibleResolvedInternal
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManager;

				// Without a manager, only the Visible flag decides. Every other check below needs
				// a manager.
				if ( null == manager )
					return this.IsVisible;

				// Inherited floating toolbars are not shown in design mode.
				if ( this.Inherited && this.DockedPosition == DockedPosition.Floating && manager.IsDesignMode )
				{
					return false;
				}

                // If this toolbar is being hidden because of MDI merging then
                // return false.
                //
                if ( this.IsHiddenByMdiMerge )
                    return false;

                // A merge toolbar with no underlying toolbar is hidden even if it is marked
                // visible.
                if ( this.IsMdiMergeToolbar && null == this.UnderlyingToolbar )
                    return false;

				// When the manager enforces Office 2007 resolution, only task pane and
				// bumped-tools toolbars can be shown.
				if ( ! ( this is UltraTaskPaneToolbar ) && ! this.IsBumpedToolsToolbar &&
					manager.EnforceOffice2007Resolution )
					return false;

				// If this toolbar is a task pane toolbar and its owning toolbar is not 
				// visible, then return false.
				//
				if ( null != this.OwningTaskPaneToolbar && ! this.OwningTaskPaneToolbar.VisibleResolved )
					return false;

				// If this is a tear-away toolbar and its owner is in itself hidden, then
				// return false.
				//
				if ( null != this.tearawayToolOwner )
				{
					// A tear-away toolbar is hidden when its owner is a merge tool that lost its
					// underlying tool, or a container tool with no control.
					if ( this.tearawayToolOwner.IsMdiMergeTool && null == this.tearawayToolOwner.UnderlyingTool )
						return false;

					if ( this.tearawayToolOwner.IsControlContainer && null == this.tearawayToolOwner.Control )
						return false;
				}

                return this.IsVisible;
			}
		}

		#endregion // VisibleResolvedInternal

		#region CanBeDragged

		internal override bool CanBeDragged
		{
			get
			{
				// Task pane header toolbars follow their task pane's drag rule, and bumped-tools
				// toolbars never drag.
				if ( null != this.OwningTaskPaneToolbar )
					return this.OwningTaskPaneToolbar.CanBeDragged;

				if ( this.IsBumpedToolsToolbar )
					return false;

				if ( null == this.ToolbarsManager )
					return false;

				if ( ! this.ToolbarsManager.Enabled )
					return false;

				if ( this.DockedPosition == DockedPosition.Floating )
					return true;

				ToolbarSettingsResolved settingsResolved = this.SettingsResolved;
				// A toolbar that does not fill its row can always be dragged. One that fills the
				// row can be dragged if it may float, if its dock area has more than one row, or
				// if another side is allowed.
				if ( ! settingsResolved.FillEntireRowResolved )
					return true;

				if ( settingsResolved.AllowFloatingResolved )
					return true;

				UltraToolbarsDockArea dockArea = this.DockArea;
				if ( null == dockArea )
					return false;

				// If there are more than 1 rows in the dock area then return true.
				// 
				if ( dockArea.DockRows.Count > 1 )
					return true;
					
				switch ( this.DockedPosition )
				{
					case DockedPosition.Left:
						return settingsResolved.AllowDockRightResolved
							|| settingsResolved.AllowDockTopResolved
							|| settingsResolved.AllowDockBottomResolved;
					case DockedPosition.Right:
						return settingsResolved.AllowDockLeftResolved
							|| settingsResolved.AllowDockTopResolved
							|| settingsResolved.AllowDockBottomResolved;
					case DockedPosition.Bottom:
						return settingsResolved.AllowDockRightResolved
							|| settingsResolved.AllowDockTopResolved
							|| settingsResolved.AllowDockLeftResolved;
					case DockedPosition.Top:
						return settingsResolved.AllowDockRightResolved
							|| settingsResolved.AllowDockLeftResolved
							|| settingsResolved.AllowDockBottomResolved;
				}

				return false;
			}
		}

		#endregion // CanBeDragged

		#region CloseToolbarTool

		internal ToolbarCloseButtonTool CloseToolbarTool
		{
			get
			{
				// If hiding is not allowed, don't show the close button.
				//
				if ( null == this.OwningTaskPaneToolbar || ! this.SettingsResolved.AllowHidingResolved )
					return null;

				return this.OwningTaskPaneToolbar.CloseButtonTool;
			}
		}

		#endregion // CloseToolbarTool

        #region CloseWindowTool

		internal override SystemActionTool CloseWindowTool
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManager;

				if ( null == manager )
					return null;

				if ( !this.IsMainMenuBarInternal )
					return null;

				if ( manager.SystemMenu == null )
					return null;
				
				if ( manager.ShowMdiButtonsInRibbon )
					return null;

				// The window buttons are created once and reused. They apply only to the main menu
				// bar when a system menu exists and MDI buttons are not shown in the ribbon.
				if ( this.closeWindowTool == null )
					this.closeWindowTool = new SystemActionTool( "",
                        this,
                        (int)WM.SYSCOMMAND.SC_CLOSE, false, null );

				return this.closeWindowTool;
			}
		}
		#endregion // CloseWindowTool

		#region DockArea

		internal UltraToolbarsDockArea DockArea
		{
			get
			{
				if ( null != this.ToolbarsManager )
					return this.ToolbarsManager.GetToolbarDockArea( this );

				return null;
			}
		}

		#endregion // DockArea

		#region ExtraTools

		internal override ToolBase[] ExtraTools
		{
			get
			{
				// Counting and filling must use the same conditions, or the array will have empty
				// slots or overflow. For example, next/previous adds 2 slots.
				int count = 0;
				
				if ( null != this.CloseToolbarTool )
					count++;
				
				if ( null != this.Tools.NewToolPlaceHolder )
					count++;

				if ( null != this.OwningTaskPaneToolbar )
				{
					if ( this.OwningTaskPaneToolbar.ShowNavigationMenuInToolbar )
						count++;

					if ( this.OwningTaskPaneToolbar.ShowHeaderLabelInToolbar )
						count++;

					if ( this.OwningTaskPaneToolbar.ShowNextPreviousButtonInToolbar )
						count += 2;

					if ( this.OwningTaskPaneToolbar.ShowHomeButtonInToolbar )
						count++;
				}

				if ( this.IsBumpedToolsToolbar && this.MainRootToolbar is QuickAccessToolbar
					&& null != this.ToolbarsManager && ! this.ToolbarsManager.IsDesignMode )
					count++;

				ToolBase[] extraTools = new ToolBase[count];

				int index = 0;
				
				if ( null != this.OwningTaskPaneToolbar )
				{
					// The fill order is previous, next, home, label, menu, close, placeholder, and
					// then the QAT customize menu.
					if ( this.OwningTaskPaneToolbar.ShowNextPreviousButtonInToolbar )
					{
						extraTools[ index++ ] = this.OwningTaskPaneToolbar.NavigatePreviousTool;
						extraTools[ index++ ] = this.OwningTaskPaneToolbar.NavigateNextTool;
					}

					if ( this.OwningTaskPaneToolbar.ShowHomeButtonInToolbar )
						extraTools[ index++ ] = this.OwningTaskPaneToolbar.NavigateHomeTool;

					if ( this.OwningTaskPaneToolbar.ShowHeaderLabelInToolbar )
						extraTools[ index++ ] = this.OwningTaskPaneToolbar.NavigationLabelTool;

					if ( this.OwningTaskPaneToolbar.ShowNavigationMenuInToolbar )
						extraTools[ index++ ] = this.TaskPaneToolbarMenu;
				}

				if ( null != this.CloseToolbarTool )
					extraTools[ index++ ] = this.CloseToolbarTool;
				
				if ( null != this.Tools.NewToolPlaceHolder )
					extraTools[ index++ ] = this.Tools.NewToolPlaceHolder;

				if ( this.IsBumpedToolsToolbar && this.MainRootToolbar is QuickAccessToolbar
					&& null != this.ToolbarsManager && ! this.ToolbarsManager.IsDesignMode )
					extraTools[ index++ ] = ( (QuickAccessToolbar)this.MainRootToolbar ).GetQatCustomizeMenuTool( this );
				
				return extraTools;
			}
		}

		#endregion // ExtraTools

        #region FloatingSizeWithoutPadding

        internal Size FloatingSizeWithoutPadding
		{
			get
			{
                Size size = this.FloatingSize;
				ToolbarSettingsResolved settingsResolved = this.SettingsResolved;

				// For example, a floating size of 200x50 with padding 2 on every side gives
				// 196x46. The result can go negative for sizes smaller than the padding.
				size.Width -= settingsResolved.PaddingLeftResolved + settingsResolved.PaddingRightResolved;
				size.Height -= settingsResolved.PaddingTopResolved + settingsResolved.PaddingBottomResolved;

				return size;
			}
		}

		#endregion // FloatingSizeWithoutPadding

		#region GrabHandleWidth

		internal override int GrabHandleWidth
		{
			get
			{
				// No grab handle is drawn when toolbars are locked, when the toolbar floats, or
				// when the style is None. Otherwise the width is 3 plus the manager's handle size
				// for the orientation.
				if ( this.ToolbarsManager.LockToolbars || this.dockedPosition == DockedPosition.Floating
					|| this.SettingsResolved.GrabHandleStyleResolved == GrabHandleStyle.None )
					return 0;

				if ( this.IsVertical )
					return 3 + this.ToolbarsManager.VerticalToolbarGrabHandleHeightResolved;
				else
					return 3 + this.ToolbarsManager.HorizontalToolbarGrabHandleWidthResolved;
			}
		}

		#endregion // GrabHandleWidth

		#region IsHiddenByMdiMerge

		protected internal virtual bool IsHiddenByMdiMerge
		{
			get
			{
				// A toolbar counts as hidden by the merge if it is an orphaned merge toolbar, was
				// flagged, belongs to a hidden tear-away owner, or its manager has an MDI parent
				// manager. The setter only sets the flag, so the getter can still return true
				// after the flag is set to false.
				if ( this.isMdiMergeToolbar && null == this.underlyingToolbar )
					return true;
				
				if ( this.isHiddenByMdiMerge )
					return true;
				
				if ( null != this.tearawayToolOwner && this.tearawayToolOwner.IsHiddenByMdiMerge )
					return true;
				
				if ( null != this.ToolbarsManager && null != this.ToolbarsManager.MdiParentManagerInternal )
					return true;

				return false;
			}
			set
			{
				this.isHiddenByMdiMerge = value;
			}
		}
		#endregion // IsHiddenByMdiMerge

		#region IsMdiMergeToolbar

		internal bool IsMdiMergeToolbar
		{
			get
			{
				return this.isMdiMergeToolbar;
			}
			set
			{
				this.isMdiMergeToolbar = value;
			}
		}
		#endregion // IsMdiMergeToolbar

		#region IsVertical

		internal override bool IsVertical
		{
			get
			{
				return this.DockedPosition == DockedPosition.Left || this.DockedPosition == DockedPosition.Right;
			}
		}

		#endregion // IsVertical

        #region MinimizeWindowTool

        internal override SystemActionTool MinimizeWindowTool
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManager;

				if ( null == manager )
					return null;

				if ( !this.IsMainMenuBarInternal )
					return null;

				if ( manager.SystemMenu == null )
					return null;

				if ( manager.ShowMdiButtonsInRibbon )
					return null;

				// Minimize and restore also need an active MDI child that has a minimize box or a
				// maximize box.
				if ( manager.ActiveMdiChildForm == null
					|| ( !manager.ActiveMdiChildForm.MinimizeBox && !manager.ActiveMdiChildForm.MaximizeBox ) )
					return null;
								
				if ( this.minimizeWindowTool == null )
					this.minimizeWindowTool = new SystemActionTool( "",
						this,
                        (int)WM.SYSCOMMAND.SC_MINIMIZE, false, null );

				return this.minimizeWindowTool;
			}
		}
        #endregion // MinimizeWindowTool		

		#region PositionWhenLastDocked

		internal DockedPosition PositionWhenLastDocked
		{
			get
			{
				return this.positionWhenLastDocked;
			}
		}

		#endregion // PositionWhenLastDocked

		#region OwningTaskPaneToolbar

		/// <summary>
		/// Specifies whether the toolbar is a header toolbar in a task pane.
		/// </summary>
		/// <remarks>
		/// <p class="body">If this toolbar is a toolbar of a task pane, then this property returns the task pane toolbar that this toolbar resides in. Otherwise this property returns null.</p>
		/// </remarks>
		internal override UltraTaskPaneToolbar OwningTaskPaneToolbar
		{
			get
			{
				return this.taskPaneToolbar;
			}
		}

		#endregion // OwningTaskPaneToolbar

        #region RestoreWindowTool

        internal override SystemActionTool RestoreWindowTool
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManager;
				if ( manager == null )
					return null;

				if ( !this.IsMainMenuBarInternal )
					return null;

				if ( manager.SystemMenu == null )
					return null;

				if ( manager.ShowMdiButtonsInRibbon )
					return null;

				if ( manager.ActiveMdiChildForm == null
					|| ( !manager.ActiveMdiChildForm.MinimizeBox && !manager.ActiveMdiChildForm.MaximizeBox ) )
					return null;

				if ( this.restoreWindowTool == null )
					this.restoreWindowTool = new SystemActionTool( "",
						this,
                        (int)WM.SYSCOMMAND.SC_RESTORE, false, null );

				return this.restoreWindowTool;
			}
		}

		#endregion // RestoreWindowTool

		#region RestrictToolToToolbarWidth

		internal override bool RestrictToolToToolbarWidth
		{
			get
			{
                // Tools are kept within the toolbar's width only for the docked main menu bar.
                return this.IsMainMenuBarInternal && ( this.DockedPosition != DockedPosition.Floating );
			}
		}

		#endregion // RestrictToolToToolbarWidth

		#region ShowFloatingWindowCaption

		internal override bool ShowFloatingWindowCaption
		{
			get
			{
				return true;
			}
		}

		#endregion // ShowFloatingWindowCaption

        #region ShowSystemMenu

        internal override bool ShowSystemMenu
		{
			get
			{
				// The system menu shows only outside customize mode, on the main menu bar, with an
				// active MDI child, and with MDI buttons not in the ribbon.
				if ( null == this.ToolbarsManager || this.ToolbarsManager.Customizing || 
					!this.IsMainMenuBarInternal || this.ToolbarsManager.ShowMdiButtonsInRibbon || 
					null == this.ToolbarsManager.ActiveMdiChildForm )
					return false;

				return null != this.ToolbarsManager.SystemMenu;
			}
		}

		#endregion // ShowSystemMenu

		#region SystemMenuToolSize

		internal override Size SystemMenuToolSize
		{
			get
			{
				// When the system menu is hidden, no space is reserved for it.
				if ( !this.ShowSystemMenu )
					return Size.Empty;

				return this.ToolbarsManager.SystemMenu.CalculateLogicalSizeOfToolInstanceHelper( );
			}
		}
		#endregion // SystemMenuToolSize

		#region TargetPositionInDockedRow

		internal override int TargetPositionInDockedRow
		{
			get
			{
				return this.targetPositionInDockedRow;
			}
			set
			{
				this.targetPositionInDockedRow = value;
			}
		}

		#endregion // TargetPositionInDockedRow

		#region TaskPaneToolbarMenu

		internal ToolBase TaskPaneToolbarMenu
		{
			get
			{
				if ( null == this.taskPaneToolbar )
					return null;

				return this.taskPaneToolbar.NavigationMenuTool;
			}
		}

		#endregion // TaskPaneToolbarMenu

		#region ToolbarType

		internal override ToolbarType ToolbarType
		{
			get
			{
				return this.toolbarType;
			}
		}

		#endregion // ToolbarType

		#region UIElementType

		internal override Type UIElementType
		{
			get
			{
				return typeof( ToolbarUIElement );
			}
		}

		#endregion // UIElementType
		#endregion Public Instance Properties

		#region Methods (Public Instance)

		#region Reposition

		/// <summary>
		/// Repositions the toolbar in its containing dock area.
		/// </summary>
		/// <param name="newDockPosition">Specifies the new dock position.</param>
		/// <param name="newDockedRow">New docked row index</param>
		public void Reposition( DockedPosition newDockPosition, int newDockedRow )
		{
			// With this overload, no column is given (-1) and the final argument is true. The
			// three-argument overload passes false.
			this.ToolbarsManager.RepositionToolbar( this, newDockPosition, newDockedRow, -1, true );
		}

		/// <summary>
		/// Repositions the toolbar in its containing dock area.
		/// </summary>
		/// <param name="newDockPosition">Specifies the new dock position.</param>
		/// <param name="newDockedRow">Specified the new docked row index.</param>
		/// <param name="newDockedColumn">Specifies the new docked column index.</param>
		public void Reposition( DockedPosition newDockPosition, int newDockedRow, int newDockedColumn )
		{
			this.ToolbarsManager.RepositionToolbar( this, newDockPosition, newDockedRow, newDockedColumn, false );
		}

		#endregion // Reposition

		#region Reset

		/// <summary>
		/// Restores all property setting of the toolbar back to their default value including shared properties of the toolbar's settings object but does not include its tools.
		/// </summary>
		public override void Reset( )
		{
			// Each reset goes through its public setter, so the same checks and notifications
			// apply as for user changes. ResetIsMainMenuBar runs after the position resets.
			base.Reset( );

			this.ResetText( );
			this.ResetDockedColumn( );
			this.ResetDockedPosition( );
			this.ResetDockedRow( );
			this.ResetFloatingLocation( );
			this.ResetFloatingSize( );
			this.ResetIsMainMenuBar( );
			this.ResetShowInToolbarList( );
			this.ResetVisible( );
			this.ResetSettings( );

			this.KeyTip = null;
		}

		#endregion // Reset

		#region ResetState

		/// <summary>
		/// Restores the original properties settings of all toolbar's tools (including the shared properties).
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note: </b> This applys only to tools added during design time and is not applicable to tools added at runtime.</p>
		/// </remarks>
		public void ResetState( )
		{
			if ( null != this.ToolbarsManager )
			{
				// Handlers can cancel a reset before any tool changes. Without a manager, no
				// events are raised.
				CancelableToolbarEventArgs args = new CancelableToolbarEventArgs( this );
				this.ToolbarsManager.FireEvent( ToolbarEventIds.BeforeToolbarReset, args );

				if ( args.Cancel )
					return;
			}

			this.Tools.ResetCustomizations( );

            // The parent element is invalidated so the toolbar's layout is rebuilt with the
            // restored tools.
            if (this.UIElement != null)
                this.UIElement.Parent.DirtyChildElements();

			if ( null != this.ToolbarsManager )
			{
				this.ToolbarsManager.FireEvent( ToolbarEventIds.AfterToolbarReset, new ToolbarEventArgs( this ) );
			}
		}

		#endregion // ResetState

		#endregion Methods (Public Instance)	
	}
	#endregion UltraToolbar Class
}
