/*
 * Shows a floating toolbar owned by an UltraToolbarsManager in a popup window, at the cursor or at
 * a given screen point. Show hands off to the MDI parent manager's MiniToolbar when there is one;
 * otherwise CreateMiniToolbarWindow raises the cancelable BeforeMiniToolbarShown event and sizes
 * the window from GetSizeNeededForItemArea plus borders and padding. ShowMiniToolbarWindow then
 * closes any current window, fits the new one on screen, shows it without activating it and raises
 * AfterMiniToolbarShown. OnWindowClosed disposes the window and clears isShowing so the toolbar
 * can be shown again. Settings and resolved settings are created lazily, and serialization writes
 * only values that differ from their defaults. MiniToolbarControlElement takes its border style
 * and appearance from the toolbar.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars.Design;
using Infragistics.Win.Misc;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

#endregion Using directives

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// A class that represents a mini toolbar.
	/// </summary>
	[Serializable()]
	public partial class MiniToolbar : UltraToolbarBase
	{
		#region Constants

		/// <summary>
		/// Same value the AutoShow field starts with; GetObjectData skips AutoShow when it equals
		/// OnContextMenuClick.
		/// </summary>
		private const MiniToolbarAutoShow	DEFAULT_AutoShow = MiniToolbarAutoShow.OnContextMenuClick;
		/// <summary>
		/// Baseline row count; ToolRowCount is left out of serialization and of ShouldSerialize
		/// while it equals this value.
		/// </summary>
		private const int					DEFAULT_ToolRowCount = 2;
		/// <summary>
		/// Cursor offsets at 96 dpi; CursorOffset scales them by SystemDpi, and the negative Y
		/// moves the toolbar above the cursor.
		/// </summary>
		private const int					CURSOR_OFFSET_X = -1;
		private const int					CURSOR_OFFSET_Y = -14;
		/// <summary>
		/// Gap from a context menu at 96 dpi, scaled by SystemDpi in OffsetFromContextMenu.
		/// </summary>
		private const int					CONTEXT_MENU_OFFSET = 15;

		internal const int					DEFAULT_TOOL_SPACING = 0;
		internal const int					DEFAULT_PADDING_LEFT = 0;
		internal const int					DEFAULT_PADDING_TOP = 0;
		internal const int					DEFAULT_PADDING_RIGHT = 0;
		internal const int					DEFAULT_PADDING_BOTTOM = 0;
		/// <summary>
		/// Reference dpi for the scaled offsets, and the value SystemDpi falls back to when it
		/// cannot measure.
		/// </summary>
		internal const int					DEFAULT_DPI = 96;

		/// <summary>
		/// Static, so one measured dpi is shared by every MiniToolbar; -1 means not measured yet.
		/// </summary>
		private static int					cachedDpi = -1;

		#endregion Constants

		#region Member Variables

		/// <summary>
		/// Raw owner reference; callers go through ToolbarsManager, which reports null while the
		/// manager is initializing.
		/// </summary>
		private UltraToolbarsManager		toolbarsManager;
		private MiniToolbarSettings			settings;
        private MiniToolbarSettingsResolved settingsResolved;
		private MiniToolbarAutoShow			autoShow = MiniToolbarAutoShow.OnContextMenuClick;
		private int							toolRowCount = 2;

		/// <summary>
		/// The popup that is currently open, or null; set by ShowMiniToolbarWindow and cleared by
		/// OnWindowClosed.
		/// </summary>
		private MiniToolbarWindow			window;
		/// <summary>
		/// True from a successful show until the window closes; stops both Show overloads from
		/// opening a second window.
		/// </summary>
		private bool						isShowing = false;

		#endregion Member Variables

		#region class MiniToolbarLayoutItem

		/// <summary>
		/// Measured size of one slot in the row layout that GetSizeNeededForItemArea builds.
		/// </summary>
		private class MiniToolbarLayoutItem
		{
			public Size Size;
		}

		#endregion class MiniToolbarLayoutItem

		#region class MiniToolbarSeparatorLayoutItem

		/// <summary>
		/// Marks a group gap, so the row layout never starts a row with it and drops its width when
		/// it ends a row.
		/// </summary>
		private class MiniToolbarSeparatorLayoutItem : MiniToolbarLayoutItem
		{
		}

		#endregion class MiniToolbarSeparatorLayoutItem

		#region class MiniToolbarToolsUITypeEditor

		/// <summary>
		/// Editor for the Tools property that opens the mini toolbar designer dialog instead of a
		/// collection editor.
		/// </summary>
		private class MiniToolbarToolsUITypeEditor : UITypeEditor
		{
			public override object EditValue( ITypeDescriptorContext context, IServiceProvider provider, object value )
			{
				MiniToolbar miniToolbar = context.Instance as MiniToolbar;

				if ( miniToolbar == null )
					return base.EditValue( context, provider, value );

				// The same value is returned; any changes are made through the designer opened on
				// this toolbar.
				miniToolbar.ShowDesigner();

				return value;
			}

			public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext context )
			{
				MiniToolbar miniToolbar = context.Instance as MiniToolbar;

				if ( miniToolbar == null )
					return base.GetEditStyle( context );

				// Modal style shows the ellipsis button that starts EditValue in the property
				// grid.
				return UITypeEditorEditStyle.Modal;
			}
		}

		#endregion class MiniToolbarToolsUITypeEditor

		#region Constructor

		/// <summary>
		/// Only the owner is stored here; settings, resolved settings and the window are created on
		/// demand.
		/// </summary>
		internal MiniToolbar( UltraToolbarsManager toolbarsManager )
		{
			this.toolbarsManager = toolbarsManager;
		}

		#endregion Constructor

		#region Serialization

		/// <summary>
		/// Initializes a new instance of the object with serialized data.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> that contains the serialized data.</param>
		/// <param name="context">The <see cref="StreamingContext"/> that contains the contextual information of the source or destination.</param>
		protected MiniToolbar( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
			// Entries are matched by name, and unknown names are ignored; a property that is not
			// in the stream keeps its field default.
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while ( enumerator.MoveNext() )
			{
				SerializationEntry entry = enumerator.Current;

				switch ( entry.Name )
				{
					case "AutoShow":
						this.autoShow = (MiniToolbarAutoShow)Utils.DeserializeProperty( entry, typeof( MiniToolbarAutoShow ), this.autoShow );
						break;

					case "Settings":
						this.settings = (MiniToolbarSettings)Utils.DeserializeProperty( entry, typeof( MiniToolbarSettings ), this.settings );
						break;

					case "ToolRowCount":
						this.toolRowCount = (int)Utils.DeserializeProperty( entry, typeof( int ), this.toolRowCount );
						break;
				}
			}
		}

		/// <summary>
		/// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
		/// <param name="context">The <see cref="StreamingContext"/> destination information.</param>
		protected override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// The base data is written first; only non-default values are added after it, under
			// the names the deserializing constructor reads.
			base.GetObjectData( info, context );

			if ( this.autoShow != MiniToolbarAutoShow.OnContextMenuClick )
				Utils.SerializeProperty( info, "AutoShow", this.autoShow );

			if ( this.ShouldSerializeSettings() )
				Utils.SerializeProperty( info, "Settings", this.settings );

			if ( this.toolRowCount != DEFAULT_ToolRowCount )
				Utils.SerializeProperty( info, "ToolRowCount", this.toolRowCount );
		}

		#endregion Serialization

		#region Base Class Overrides

		#region AccessibleParent

		/// <summary>
		/// Accessibility is routed through the dock area of the open window, so it is null while
		/// the toolbar is not showing.
		/// </summary>
		internal override AccessibleObject AccessibleParent
		{
			get
			{
				UltraToolbarsDockArea dockArea = this.DockArea;

				if ( dockArea != null )
					return dockArea.AccessibilityObject;

				return null;
			}
		}

		#endregion AccessibleParent

		#region AccessibilityNotifyClientsInternal

		internal override void AccessibilityNotifyClientsInternal( AccessibleEvents accEvent, int childID )
		{
			UltraToolbarsDockArea dockArea = this.DockArea;

			if ( dockArea != null )
				dockArea.AccessibilityNotifyClientsInternal( accEvent, childID );
		}

		#endregion AccessibilityNotifyClientsInternal

		#region CanBeDragged

		internal override bool CanBeDragged
		{
			get { return false; }
		}

		#endregion CanBeDragged

		#region Clone

		internal override UltraToolbarBase Clone()
		{
			// The clone gets the same owner, and InitializeFrom copies the state from this
			// instance.
			MiniToolbar clonedObject = new MiniToolbar( this.toolbarsManager );

			clonedObject.InitializeFrom( this );

			return clonedObject;
		}

		#endregion Clone

        #region ExtraTools

        internal override ToolBase[] ExtraTools
		{
			get
			{
                // When the tools collection supplies a placeholder tool, it is added after the
                // real tools; GetTools joins both lists for sizing.
                ToolBase placeHolderTool = this.Tools.NewToolPlaceHolder;

                return null != placeHolderTool ? new ToolBase[] { placeHolderTool } : base.ExtraTools;
			}
		}

		#endregion ExtraTools

		#region IsFloating

		/// <summary>
		/// Always treated as floating and never draggable, since it exists only as a popup.
		/// </summary>
		internal override bool IsFloating
		{
			get { return true; }
		}

		#endregion IsFloating

		#region Key

		/// <summary>
		/// An internal identifier for the artifact stored as a keyed subobject in a containing collection.
		/// </summary>
		[
		Browsable( false ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ),
		EditorBrowsable( EditorBrowsableState.Never ),
		]
		public override string Key
		{
			get
			{
				return base.Key;
			}
			set
			{
				base.Key = value;
			}
		}

		/// <summary>
		/// Indicates whether the value of the 'Key' property has been modified.
		/// </summary>
		/// <returns>True if the property value has been modified</returns>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public override bool ShouldSerializeKey()
		{
			// Key is hidden from the designer and never persisted.
			return false;
		}

		#endregion Key

		#region Navigate

		internal override AccessibleObject Navigate( AccessibleNavigation navdir )
		{
			UltraToolbarsDockArea	dockArea	= this.DockArea;

			if ( dockArea != null )
				return dockArea.NavigateToolbar( this, navdir );

			return null;
		}

		#endregion Navigate

		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when a property belonging to a sub-object has changed.
		/// </summary>
		/// <param name="propChangeInfo">Contains information about the change.</param>
		protected override void OnSubObjectPropChanged( Infragistics.Shared.PropChangeInfo propChangeInfo )
		{
			// check whether the notification came from our tools collection
			if ( propChangeInfo.Source == this.Tools )
			{
				// Changes from the tools collection and from the settings object are forwarded
				// under their own property ids; changes from any other source are dropped.
				this.NotifyPropChange( PropertyIds.Tools, propChangeInfo );
			}
			else if ( propChangeInfo.Source == this.settings )
			{
				this.NotifyPropChange( PropertyIds.Settings, propChangeInfo );
			}
		}

		#endregion OnSubObjectPropChanged

		#region PaddingTopResolved

		/// <summary>
		/// Each padding value comes from the resolved settings and is added to the window size in
		/// CreateMiniToolbarWindow.
		/// </summary>
		internal override int PaddingTopResolved
		{
			get { return this.SettingsResolved.PaddingTopResolved; }
		}

		#endregion PaddingTopResolved

		#region PaddingBottomResolved

		internal override int PaddingBottomResolved
		{
			get { return this.SettingsResolved.PaddingBottomResolved; }
		}

		#endregion PaddingBottomResolved

		#region PaddingLeftResolved

		internal override int PaddingLeftResolved
		{
			get { return this.SettingsResolved.PaddingLeftResolved; }
		}

		#endregion PaddingLeftResolved

		#region PaddingRightResolved

		internal override int PaddingRightResolved
		{
			get { return this.SettingsResolved.PaddingRightResolved; }
		}

		#endregion PaddingRightResolved

		#region ResolveDefaultAppearance

		/// <summary>
		/// Fills each requested property that the appearance has not set yet, then clears its flag
		/// so the base call cannot override it. Colors come from the Office2007 table or MSColors
		/// when MSColors exists, from XPItemColor under OfficeXP, or from system colors otherwise.
		/// </summary>
		internal override void ResolveDefaultAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			UltraToolbarsManager manager = this.ToolbarsManager;

			if ( 0 != ( requestedProps & AppearancePropFlags.BackColor ) &&
				!appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				if ( manager != null && manager.MSColors != null )
				{
					if ( manager.StyleResolved == ToolbarStyle.Office2007 )
						appearance.BackColor = Infragistics.Win.Office2007ColorTable.Colors.MiniToolbarBackColor;
					else
						appearance.BackColor = manager.MSColors.MenuDroppedBackColor;
				}
				else if ( manager != null && manager.StyleResolved == ToolbarStyle.OfficeXP )
					appearance.BackColor = Infragistics.Shared.XPItemColor.MenuDroppedBackColor;
				else
					appearance.BackColor = SystemColors.Control;

				// XOR clears the flag here because the test above shows it is set; without this
				// step, base.ResolveDefaultAppearance would assign a second default.
				requestedProps ^= AppearancePropFlags.BackColor;
			}

			if ( 0 != ( requestedProps & AppearancePropFlags.BackGradientAlignment ) &&
				!appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientAlignment ) )
			{
				appearance.BackGradientAlignment = GradientAlignment.Element;
				requestedProps ^= AppearancePropFlags.BackGradientAlignment;
			}

			if ( 0 != ( requestedProps & AppearancePropFlags.BackGradientStyle ) &&
				!appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
			{
				appearance.BackGradientStyle = GradientStyle.None;
				requestedProps ^= AppearancePropFlags.BackGradientStyle;
			}

			if ( 0 != ( requestedProps & AppearancePropFlags.BorderColor )	&&
				!appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
			{
				if ( manager != null && manager.MSColors != null )
				{
					if ( manager.StyleResolved == ToolbarStyle.Office2007 )
						appearance.BorderColor = Infragistics.Win.Office2007ColorTable.Colors.MiniToolbarBorderColor;
					else
						appearance.BorderColor = manager.MSColors.PopupMenuBorder;
				}
				else if ( manager != null && manager.StyleResolved == ToolbarStyle.OfficeXP )
					appearance.BorderColor = Infragistics.Shared.XPItemColor.MenuDroppedBorder;
				else if ( manager != null )
					appearance.BorderColor = manager.DefaultForeColor;
				else
					appearance.BorderColor = SystemColors.ControlText;

				requestedProps ^= AppearancePropFlags.BorderColor;
			}

			if ( 0 != ( requestedProps & AppearancePropFlags.ImageBackgroundOrigin )	&&
				!appearance.HasPropertyBeenSet( AppearancePropFlags.ImageBackgroundOrigin ) )
			{
				appearance.ImageBackgroundOrigin = ImageBackgroundOrigin.Form;
				requestedProps ^= AppearancePropFlags.ImageBackgroundOrigin;
			}

			// Whatever is still requested after the defaults above is resolved by the base class.
			base.ResolveDefaultAppearance( ref appearance, ref requestedProps );
		}

		#endregion ResolveDefaultAppearance

		#region SettingsInternal

		internal override ToolbarSettingsBase SettingsInternal
		{
			get { return this.Settings; }
		}

		#endregion SettingsInternal

		#region ShowToolTipsResolved

		internal override bool ShowToolTipsResolved
		{
			get { return this.SettingsResolved.ShowToolTipsResolved; }
		}

		#endregion ShowToolTipsResolved

		#region ToolbarsManager

		/// <summary>
		/// Returns the ToolbarsManager to which this toolbar belongs.
		/// </summary>
		public override UltraToolbarsManager ToolbarsManager
		{
			get
			{
				// Null while the manager is initializing, so callers here skip events, use
				// fallback colors and keep the default dpi during that phase.
				return ( toolbarsManager == null || toolbarsManager.Initializing ) ? null : toolbarsManager;
			}
		}

		#endregion ToolbarsManager

		#region ToolbarType

		internal override ToolbarType ToolbarType
		{
			get { return ToolbarType.MiniToolbar; }
		}

		#endregion  ToolbarType

		#region ToolDisplayStyleResolved

		internal override ToolDisplayStyle ToolDisplayStyleResolved
		{
			get { return this.SettingsResolved.ToolDisplayStyleResolved; }
		}

		#endregion ToolDisplayStyleResolved

		#region ToolSpacingResolved

		internal override int ToolSpacingResolved
		{
			get
			{
				return this.SettingsResolved.ToolSpacingResolved;
			}
		}

		#endregion ToolSpacingResolved

		#region UIElementType

		internal override Type UIElementType
		{
			get
			{
				return typeof( ToolbarUIElement );
			}
		}

		#endregion UIElementType

		#region UIRole

		/// <summary>
		/// Returns the resolved UIRole used to provide style information for this <see cref="UltraToolbarBase"/>.
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get 
			{
				UltraToolbarsManager manager = this.ToolbarsManager;
				
				if ( null == manager )
					return null;

				// Returns no style role when there is no usable manager.
				return StyleUtils.GetRole( manager, StyleUtils.Role.MiniToolbar );
			}
		}

		#endregion UIRole

		#region UseLargeImagesResolved

		internal override bool UseLargeImagesResolved
		{
			get { return this.SettingsResolved.UseLargeImagesResolved; }
		}

		#endregion UseLargeImagesResolved

		#region WrapTools

		/// <summary>
		/// Tools always wrap, which matches the multi-row sizing in GetSizeNeededForItemArea.
		/// </summary>
		internal override bool WrapTools
		{
			get { return true; }
		}

		#endregion WrapTools

		#endregion Base Class Overrides

		#region Methods

		#region Show()

		/// <summary>
		/// Displays the MiniToolbar at the cursor position
		/// </summary>
		public void Show()
		{
			UltraToolbarsManager manager = this.ToolbarsManager;

			if ( manager != null )
			{
				// Under MDI, the parent manager's mini toolbar is shown instead, and this instance
				// never opens its own window.
				UltraToolbarsManager parentManager = manager.MdiParentManagerInternal;

				if ( parentManager != null )
				{
					parentManager.MiniToolbar.Show();
					return;
				}
			}	

			// Does nothing while a window from an earlier Show is still open.
			if ( this.isShowing )
				return;

			// Cursor placement applies the offset so the window sits above the cursor, and it
			// leaves ZeroDistance unset.
			this.ShowMiniToolbarWindow( this.CreateMiniToolbarWindow( Cursor.Position, true ), false );
		}

		#endregion Show()

		#region Show(Point screenLocation)

		/// <summary>
		/// Displays the MiniToolbar at the specified location.
		/// </summary>
		/// <param name="screenLocation">A Point that represents the screen coordinates where 
		/// MiniToolbar should be displayed.</param>
		public void Show( Point screenLocation )
		{
			UltraToolbarsManager manager = this.ToolbarsManager;

			if ( manager != null )
			{
				UltraToolbarsManager parentManager = manager.MdiParentManagerInternal;

				if ( parentManager != null )
				{
					parentManager.MiniToolbar.Show( screenLocation );
					return;
				}
			}	

			if ( this.isShowing )
				return;

			// An explicit point is used as given; ZeroDistance is then set from the cursor's
			// distance to the placed window.
			this.ShowMiniToolbarWindow( this.CreateMiniToolbarWindow( screenLocation, false ), true );
		}

		#endregion Show(Point screenLocation)

        #region CreateMiniToolbarWindow

        /// <summary>
        /// Shorthand overloads that default to a top-level window with no popup tool or source
        /// control.
        /// </summary>
        internal MiniToolbarWindow CreateMiniToolbarWindow(Point screenLocation, bool offset)
        {
            return this.CreateMiniToolbarWindow( screenLocation, offset, true );
        }

        internal MiniToolbarWindow CreateMiniToolbarWindow(Point screenLocation, bool offset, bool isTopLevel)
        {
            return this.CreateMiniToolbarWindow( screenLocation, offset, isTopLevel, null, null );
        }

        /// <summary>
        /// Returns null when the BeforeMiniToolbarShown event is canceled or no visible tool needs
        /// space; otherwise it returns a sized, positioned window that is not shown yet.
        /// </summary>
        internal MiniToolbarWindow CreateMiniToolbarWindow( Point screenLocation, bool offset, bool isTopLevel, PopupToolBase popupTool, Control sourceControl )
		{
			UltraToolbarsManager manager	= this.ToolbarsManager;

			if ( manager != null )
			{
				BeforeMiniToolbarShownEventArgs e = new BeforeMiniToolbarShownEventArgs( popupTool, sourceControl );
				manager.FireEvent( ToolbarEventIds.BeforeMiniToolbarShown, e );

				// A canceled event returns null, and ShowMiniToolbarWindow then only closes any
				// window that is already open.
				if ( e.Cancel )
					return null;
			}

			Size size = this.GetSizeNeededForItemArea();

			// Empty means no tools, or none visible, so no window is built.
			if ( size == Size.Empty )
				return null;

			if ( manager != null )
			{
				// Example: an item area of 100x50 with 1-pixel borders and zero padding gives a
				// 102x52 window.
				UIElementBorderWidths borders = manager.CalculateBorderWidths( this.BorderStyle );
				size.Width += borders.Left + borders.Right;
				size.Height += borders.Top + borders.Bottom;
			}

			size.Width += this.PaddingLeftResolved + this.PaddingRightResolved;
			size.Height += this.PaddingTopResolved + this.PaddingBottomResolved;

			// Example: with an offset of (-1,-14) and a height of 52, a cursor at (500,400)
			// becomes (499,386) and then (499,334), so the bottom edge sits just above the cursor.
			if ( offset )
			{
				Point offsetPoint = this.CursorOffset;
				screenLocation.Offset( offsetPoint.X, offsetPoint.Y );
				screenLocation.Offset( 0, -size.Height );
			}

			MiniToolbarWindow miniToolbarWindow;

            // Top-level windows come from the MiniToolbarWindow.Create factory; other windows are
            // built directly with isTopLevel false.
            if (isTopLevel)
                miniToolbarWindow = MiniToolbarWindow.Create(this);
            else
                miniToolbarWindow = new MiniToolbarWindow(this, isTopLevel);
            
            miniToolbarWindow.Location = screenLocation;
			miniToolbarWindow.Size = size;

			return miniToolbarWindow;
		}

		#endregion CreateMiniToolbarWindow

		#region DisconnectMergedItems
		
		internal void DisconnectMergedItems()
		{
			// Does nothing when the toolbar has no tools.
			if ( this.HasTools )
				this.Tools.DisconnectMergedTools();
		}
		
		#endregion DisconnectMergedItems

		#region MergeMdiChild
		
		internal void MergeMdiChild( MiniToolbar childMiniToolbars )
		{
			// Merging happens only for the toolbar of the manager's active MDI child; null or any
			// other child's toolbar is ignored.
			if ( childMiniToolbars == null )
				return;

			if ( childMiniToolbars.ToolbarsManager != this.ToolbarsManager.ActiveMdiChildManager )
				return;

			// Merges when either side has tools, so an empty parent still takes the child's tools.
			if ( this.HasTools || childMiniToolbars.HasTools )
				this.Tools.MergeMdiChildTools( childMiniToolbars.Tools );
		}
		
		#endregion MergeMdiChild

		#region ShouldSerialize

		internal bool ShouldSerialize()
		{
			// True when there are tools, a tools tag, or a non-default row count; settings and
			// AutoShow are not checked here.
			return this.Tools.Count > 0 ||
					this.Tools.ShouldSerializeTag() ||
					this.toolRowCount != DEFAULT_ToolRowCount;
		}

		#endregion ShouldSerialize

		#region ShowDesigner

		internal void ShowDesigner()
		{
			UltraToolbarsManager manager = this.ToolbarsManager;
			
			// get the manager for this toolbar
			if ( manager != null )
			{
				// The previous state is saved so the finally block restores it exactly instead of
				// forcing notifications back on.
				bool wasChangeNotificationsEnabled = ((IUltraComponent)manager).DesignerChangeNotificationsEnabled;
				((IUltraComponent)manager).DesignerChangeNotificationsEnabled = false;

				UltraToolbarsManagerDesigner	designer	= null;
				MiniToolbarCustomizer			customizer	= null;

				// Recorded before anything changes, so customize mode is exited only if this
				// method entered it.
				bool			toolbarManagerIsCustomizing = manager.Customizing;

				try
				{
					designer = manager.DesignerHost.GetDesigner( manager ) as UltraToolbarsManagerDesigner;
					
					// if we are not already customizing, enter customize mode first.
					// otherwise, jump right into the MiniToolbarDesigner.
					// 
					if ( !toolbarManagerIsCustomizing )
					{
						customizer = new MiniToolbarCustomizer( designer );
						customizer.EnterCustomizeMode();
					}

					// The designer is stored on the manager while the modal dialog runs and is
					// cleared in finally.
					manager.MiniToolbarDesigner = new MiniToolbarDesigner( this );					
					designer.ShowDialogInternal( manager.MiniToolbarDesigner, null );
				}
				catch ( System.Exception e )
				{
					// Errors are shown in a message box rather than passed to the property grid.
					MessageBox.Show( e.Message, SR.GetString( "ErrorMessageCaption" ) );
				}
				finally
				{
					// Runs on success and on failure: clears the designer, restores notifications,
					// then exits the customize mode entered above.
					manager.MiniToolbarDesigner = null;

					((IUltraComponent)manager).DesignerChangeNotificationsEnabled = wasChangeNotificationsEnabled;
					
					// we only need to exit customize if we are not already in customizing mode
					//
					if ( !toolbarManagerIsCustomizing && customizer != null )
						customizer.ExitCustomizeMode();
				}
			}
		}

		#endregion ShowDesigner

		#region ShowMiniToolbarWindow

		internal void ShowMiniToolbarWindow( MiniToolbarWindow window, bool setZeroDistanceToBeCurrentDistance )
		{
			// The old window is closed before the null check, so a null window still hides
			// whatever was showing.
			if ( this.window != null )
				this.window.Close();

			if ( window == null )
				return;

			UltraToolbarsManager manager = this.ToolbarsManager;

			// Zero places the popup at the top of the z-order; otherwise it is placed relative to
			// the form, or the container, that hosts the toolbars.
			IntPtr hwndInsertAfter = IntPtr.Zero;

			if ( manager != null )
			{
				Control dockWithinContainer = manager.DockWithinContainer;

				if ( dockWithinContainer != null )
				{
					Form dockWithinForm = UltraToolbarsManager.FindFormHelper( dockWithinContainer );

					if ( dockWithinForm != null )
						hwndInsertAfter = dockWithinForm.Handle;
					else
						hwndInsertAfter = dockWithinContainer.Handle;
				}
			}

			this.window = window;

			// The handler unhooks itself, disposes the window and resets isShowing when the window
			// closes.
			this.window.Closed += new EventHandler( OnWindowClosed );

			DropDownRepositionInfo info = new DropDownRepositionInfo();
			info.LeaveRoomForShadows = true;
			// Moves the bounds so the window fits on screen, prefers the bottom-left placement and
			// leaves room for the drop shadow.
			this.window.Bounds = DropDownManager.CalculateDropRect( Rectangle.Empty, this.window.Bounds, null, false, DropDownPosition.BottomLeftIfPossible, info );

			if ( setZeroDistanceToBeCurrentDistance )
				this.window.ZeroDistance = ToolbarsManagerUtilities.CalculateDistanceFromRect( this.window.Bounds, Cursor.Position );

			// Call native method instead of Control.Show method since it takes focus.
			// 
			try
			{
				// The window is only placed in the z-order, without moving, resizing or activating
				// it, and is then shown with SW_SHOWNA.
				NativeWindowMethods.SetWindowPosApi(
					this.window.Handle,
					hwndInsertAfter,
					0, 0, 0, 0,
					(int)( NativeWindowMethods.SWP.SWP_NOMOVE | NativeWindowMethods.SWP.SWP_NOSIZE | NativeWindowMethods.SWP.SWP_NOACTIVATE | NativeWindowMethods.SWP.SWP_NOOWNERZORDER | NativeWindowMethods.SWP.SWP_NOSENDCHANGING ) );
				
				NativeWindowMethods.ShowWindowApi(
					this.window.Handle,
					(int)NativeWindowMethods.SW.SW_SHOWNA );

				this.window.Visible = true;
			}
			catch ( System.Security.SecurityException )
			{
				// Used when the native calls are not permitted; unlike the native path,
				// Control.Show can take focus.
				this.window.Show();
			}

			// Set only after the window is visible, so Show refuses to reopen until OnWindowClosed
			// runs.
			this.isShowing = true;

			if ( manager != null )
			{
				AfterMiniToolbarShownEventArgs e = new AfterMiniToolbarShownEventArgs();
				manager.FireEvent( ToolbarEventIds.AfterMiniToolbarShown, e );
			}
		}

		#endregion ShowMiniToolbarWindow

		#region SyncAppearances

		internal void SyncAppearances( AppearancesCollection appearances )
		{
			// Skipped when settings were never created, so syncing does not create them.
			if ( this.settings != null )
				this.settings.SyncAppearances( appearances );
		}

		#endregion SyncAppearances

		#region Private Methods

		#region GetSizeNeededForItemArea

		/// <summary>
		/// Sizes the item area by laying out visible tools in at most ToolRowCount rows. It starts
		/// from the smaller row width estimate and widens it one pixel at a time until the last row
		/// fits. Returns Size.Empty when no tool is visible.
		/// </summary>
		private Size GetSizeNeededForItemArea()
		{
			ToolBase[] tools = this.GetTools();

			if ( tools.Length == 0 )
				return Size.Empty;

			int toolSpacing = this.ToolSpacingResolved;
			int toolCount = 0;
			ArrayList layoutItems = new ArrayList();
			int totalWidth = 0;
			int maxHeight = 0;
			int maxWidth = 0;

			for ( int i = 0; i < tools.Length; i++ )
			{
				ToolBase tool = tools[i];

				// Hidden tools take no space and add no spacing or separator.
				if ( !tool.VisibleResolved )
					continue;

				// add toolsSpace between the tool strips.
				if ( layoutItems.Count > 0 )
					totalWidth += toolSpacing;

				// A group start adds a 6-pixel separator, except before the first laid-out item.
				// Example: tools of width 40 and 40, the second starting a group, with spacing 0,
				// give items 40, 6, 40 and a total width of 86.
				if ( tool.IsFirstInGroupResolved && layoutItems.Count > 0 )
				{
					MiniToolbarSeparatorLayoutItem separator = new MiniToolbarSeparatorLayoutItem();
					separator.Size.Width = 6;
					layoutItems.Add( separator );
					totalWidth += separator.Size.Width;
				}

				MiniToolbarLayoutItem layoutItem = new MiniToolbarLayoutItem();
				layoutItem.Size = tool.CalculateLogicalSizeOfToolInstance();
				layoutItems.Add( layoutItem );
				totalWidth += layoutItem.Size.Width;
				maxHeight = Math.Max( maxHeight, layoutItem.Size.Height );
				maxWidth = Math.Max( maxWidth, layoutItem.Size.Width );

				toolCount++;
			}

			if ( toolCount == 0 )
				return Size.Empty;

			// A single row is all items side by side: total width by tallest tool.
			if ( this.ToolRowCount == 1 )
				return new Size( totalWidth, maxHeight );

			// Capped by the tool count so no row is left empty.
			int rows = Math.Min( toolCount, ToolRowCount );
			// Starting width is the widest tool or an even share of the total width, whichever is
			// larger.
			int maxRowWidth = Math.Max( maxWidth, totalWidth / rows );

			int minWidth	= int.MaxValue;
			int minHeight	= 0;
			int itemIndex = 0;
			int widestRow = 0;
			int totalHeight = 0;

			//	Calculate the best max tool width
			//
			for ( int i = 0; i < rows; i++ )
			{
				//	Reset current with,height
				//
				int usedWidth = 0;
				int rowCount = 0;
				int maxRowHeight = 0;

				// Greedy fill: each row takes items until the next one would pass maxRowWidth. The
				// last row takes everything that is left.
				for ( ; itemIndex < layoutItems.Count; itemIndex++ )
				{
					MiniToolbarLayoutItem layoutItem = (MiniToolbarLayoutItem)layoutItems[itemIndex];
					bool isSeparatorItem = layoutItem is MiniToolbarSeparatorLayoutItem;

					// A separator never starts a row.
					if ( isSeparatorItem && 0 == rowCount )
						continue;

					//	If the item doesn't fit in the current width and it isn't the last row,
					//	skip to the next row
					//
					if ( rowCount > 0 &&
						usedWidth + layoutItem.Size.Width > maxRowWidth &&
						i != rows - 1 )
					{
						break;
					}

					if ( !isSeparatorItem )
					{
						// Add tool count
						//
						rowCount++;

						// Calculate the maximum height
						//
						maxRowHeight = Math.Max( maxRowHeight, layoutItem.Size.Height );

						// Spacing is counted once per tool; the extra one is taken off after the
						// row is filled.
						usedWidth += toolSpacing;
					}

					//	Add the width
					//
					usedWidth += layoutItem.Size.Width;
				}

				if ( 0 < rowCount )
					usedWidth -= toolSpacing;

				// The last item consumed by the row; a trailing separator's width is removed
				// because it draws at no row end.
				MiniToolbarLayoutItem splitPoint = (MiniToolbarLayoutItem)layoutItems[itemIndex - 1];

				if ( splitPoint is MiniToolbarSeparatorLayoutItem )
					usedWidth -= splitPoint.Size.Width;

				// Only the last row can overflow, since earlier rows break before they do. The
				// limit then grows by one pixel and every row is laid out again from the first
				// item.
				if ( usedWidth > maxRowWidth )
				{
					maxRowWidth++;
					totalHeight = 0;
					itemIndex = 0;
					widestRow = 0;
					// Set to -1 so the loop increment starts again at row 0.
					i = -1; 
					continue;
				}

				widestRow = Math.Max( widestRow, usedWidth );
				totalHeight += maxRowHeight;
			}

			// minWidth starts at int.MaxValue, so the result is the widest row and the summed row
			// heights. Example: three 40x20 tools, spacing 0 and two rows start at width 60; the
			// last row overflows until the width reaches 80, giving 80x40.
			if ( widestRow < minWidth ||
				( widestRow == minWidth && totalHeight < minHeight ) )
			{
				minWidth = widestRow;
				minHeight = totalHeight;
			}

			return new Size( minWidth, minHeight );
		}

		#endregion GetSizeNeededForItemArea

		#region GetTools

		private ToolBase[] GetTools()
		{
			// Real tools first, then any extra tools such as the new-tool placeholder.
			int count = this.Tools.Count + this.ExtraTools.Length;
			ToolBase[] toolsArr = new ToolBase[count];

            this.Tools.CopyTo( toolsArr, 0 );
			Array.Copy( this.ExtraTools, 0, toolsArr, this.Tools.Count, ExtraTools.Length );

			return toolsArr;
		}

		#endregion GetTools

		#region OnWindowClosed

		private void OnWindowClosed( object sender, EventArgs e )
		{
			// Unhooked before disposing so a closed window leaves no reference back to this
			// toolbar.
			this.window.Closed -= new EventHandler( OnWindowClosed );

			this.window.Dispose();
			this.window = null;

			// Clearing the flag lets Show open a new window.
			this.isShowing = false;
		}

		#endregion OnWindowClosed

		#endregion Private Methods

		#endregion Methods

		#region Properties

		#region Public Properties

		#region AutoShow

		/// <summary>
		/// Determines under what circumstances MiniToolbar should show itself automatically.
		/// </summary>
		/// <seealso cref="MiniToolbarAutoShow"/>
		[ LocalizedCategory( "LC_Behavior" )
		, LocalizedDescription( "LD_MiniToolbar_P_AutoShow" )
		, DefaultValue( MiniToolbarAutoShow.OnContextMenuClick )
		]
		public MiniToolbarAutoShow AutoShow
		{
			get { return this.autoShow; }
			set
			{
				// Setting the current value again raises no notification.
				if ( value != this.autoShow )
				{
					this.autoShow = value;
					this.NotifyPropChange( PropertyIds.AutoShow );
				}
			}
		}

		#endregion AutoShow

		#region Settings

		/// <summary>
		/// Returns an object that contains the appearance and behavior settings for this MiniToolbar.
		/// </summary>
		[ LocalizedCategory( "LC_Data" )
		, LocalizedDescription( "LD_MiniToolbar_P_Settings" )
		, DesignerSerializationVisibility( DesignerSerializationVisibility.Content )
		]
		public MiniToolbarSettings Settings
		{
			get
			{
				// Created on first read and hooked to SubObjectPropChanged, so its changes come
				// back through OnSubObjectPropChanged as Settings changes.
				if ( this.settings == null )
				{
					// Create a new MiniToolbarSettings object and hook up the notifications
					//
					this.settings = new MiniToolbarSettings( this );
					this.settings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.settings;
			}
		}

		/// <summary>
		/// Returns a boolean value indicating whether the 'Settings' property should be serialized.
		/// </summary>
		/// <returns>True if the property value has been modified.</returns>
		protected bool ShouldSerializeSettings()
		{
			// Checks the field, not the property, so asking does not create settings.
			return ( this.settings != null && this.settings.ShouldSerialize() );
		}

		/// <summary>
		/// Resets the 'Settings' property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetSettings()
		{
			// Does nothing when settings were never created, since then there is nothing to reset.
			if ( this.settings != null )
				this.settings.Reset();
		}

		#endregion Settings

		#region SettingsResolved

		/// <summary>
		/// Returns an object that contains the resolved appearance and behavior settings for this mini toolbar.
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public MiniToolbarSettingsResolved SettingsResolved
		{
			get
			{
				// Created on first use; the resolved values are computed by that object from this
				// toolbar.
				if ( this.settingsResolved == null )
					this.settingsResolved = new MiniToolbarSettingsResolved( this );

				return this.settingsResolved;
			}
		}

		#endregion SettingsResolved

		#region ToolRowCount

		/// <summary>
		/// Gets/sets the number of rows that the MiniToolbar can grow to before resorting to 
		/// scrolling its contents.
		/// </summary>
		[ LocalizedCategory( "LC_Behavior" )
		, LocalizedDescription( "LD_MiniToolbar_P_ToolRowCount" )
		, DefaultValue( DEFAULT_ToolRowCount )
		]
		public int ToolRowCount
		{
			get { return this.toolRowCount; }
			set
			{
				// Setting the current value is a no-op; any new value below 1 throws, since the
				// layout needs at least one row.
				if ( value != this.toolRowCount )
				{
					// 1 selects the single-row layout in GetSizeNeededForItemArea; larger values
					// are upper bounds, capped by the visible tool count.
					if ( value < 1 )
						throw new ArgumentOutOfRangeException( "value", value, SR.GetString( "InvalidToolRowCount" ) ); 

					this.toolRowCount = value;
					this.NotifyPropChange( PropertyIds.ToolRowCount );
				}
			}
		}

		#endregion ToolRowCount

		#region Tools

		/// <summary>
		/// Returns an object that contains/represents tools that are owned by the mini toolbar object.
		/// </summary>
		[ EditorAttribute(typeof(MiniToolbar.MiniToolbarToolsUITypeEditor), typeof(System.Drawing.Design.UITypeEditor)) ]
		public new ToolsCollection Tools
		{
			// Redeclared only to attach the designer editor; it returns the base collection.
			get
			{
				return base.Tools;
			}
		}

		#endregion Tools

		#endregion Public Properties

		#region Internal Properties

		#region BorderStyle

		internal UIElementBorderStyle BorderStyle
		{
            get
            {
                // Office2007 uses a rounded etched border, other non-Office2000 styles use a solid
                // one, and Office2000 uses a raised one.
                if (this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2007)
                    return UIElementBorderStyle.Rounded1Etched;

                return this.ToolbarsManager.IsNonOffice2000Style ? UIElementBorderStyle.Solid : UIElementBorderStyle.Raised;
            }
        }

		#endregion BorderStyle

		#region DockArea

		internal UltraToolbarsDockArea DockArea
		{
			get 
			{
				// The dock area belongs to the open window, so it is null whenever the toolbar is
				// not showing.
				if ( this.window != null )
					return this.window.DockArea;

				return null;
			}
		}

		#endregion DockArea

		#region OffsetFromContextMenu

		internal int OffsetFromContextMenu
		{
			get
			{
				// Scales CONTEXT_MENU_OFFSET from 96 dpi to SystemDpi.
				return ToolbarsManagerUtilities.InterpolateValue( 0, DEFAULT_DPI, this.SystemDpi, 0, CONTEXT_MENU_OFFSET, false );
			}
		}

		#endregion OffsetFromContextMenu

		#region SystemDpi

		internal int SystemDpi
		{
			get
			{
				// Measured once and shared by every instance. The value is first set to 96, so a
				// missing manager or container, or a failed measurement, fixes the dpi at 96 for
				// later calls too.
				if ( MiniToolbar.cachedDpi == -1 )
				{
					MiniToolbar.cachedDpi = DEFAULT_DPI;
					UltraToolbarsManager manager = this.ToolbarsManager;

					if ( manager != null && manager.DockWithinContainer != null )
					{
						try
						{
							// Asserts the window permission that CreateGraphics needs under code
							// access security.
							new UIPermission( UIPermissionWindow.SafeSubWindows ).Assert();

							using ( Graphics g = manager.DockWithinContainer.CreateGraphics() )
								MiniToolbar.cachedDpi = (int)Math.Round( g.DpiY );
						}
						// The dock within container may already be disposed; in that case
						// keep the default dpi.
						// 
						catch
						{
						}
					}
				}

				return MiniToolbar.cachedDpi;
			}
		}

		#endregion SystemDpi

		#region Window

		internal MiniToolbarWindow Window
		{
			get { return this.window; }
		}

		#endregion Window

		#endregion Internal Properties

		#region Private/Internal Properties

		#region CursorOffset

		private Point CursorOffset
		{
			get
			{
				// Both offsets are rescaled from their 96 dpi values each time CursorOffset is
				// read.
				int horizontal = ToolbarsManagerUtilities.InterpolateValue( 0, DEFAULT_DPI, SystemDpi, 0, CURSOR_OFFSET_X, false );
				int vertical = ToolbarsManagerUtilities.InterpolateValue( 0, DEFAULT_DPI, SystemDpi, 0, CURSOR_OFFSET_Y, false );

				return new Point( horizontal, vertical );
			}
		}

		#endregion CursorOffset

		#endregion Private/Internal Properties

		#endregion Properties
	}

	/// <summary>
	/// UIElement for hosting the mini toolbar control
	/// </summary>
	public partial class MiniToolbarControlElement : ControlUIElementBase
	{
		/// <summary>
		/// Source of the border style and appearance for this element.
		/// </summary>
		private MiniToolbar miniToolbar;

		#region BorderStyle

		/// <summary>
		/// Returns the border style of the element.
		/// </summary>
		/// <remarks>
		/// <para class="body">An element's border style controls the way its border and focus rectangle are drawn.</para>
		/// </remarks>
		public override UIElementBorderStyle BorderStyle
		{
			// Taken from the toolbar, so the hosting element matches the toolbar's style-based
			// border.
			get { return this.miniToolbar.BorderStyle; }
		}

		#endregion BorderStyle

		#region InitAppearance

		/// <summary>
		/// Initializes the appearance for this element.
		/// </summary>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			UltraToolbarsManager manager = this.miniToolbar.ToolbarsManager;

			// The manager resolves toolbar appearance first; base then fills what is still
			// requested. Without a manager, only base resolution runs.
			if ( manager != null )
				manager.ResolveToolbarAppearance( this.miniToolbar, ref appearance, ref requestedProps );

			base.InitAppearance( ref appearance, ref requestedProps );
		}

		#endregion InitAppearance
	}
}
