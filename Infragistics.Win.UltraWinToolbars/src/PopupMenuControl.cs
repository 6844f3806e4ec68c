#region Using directives

using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Security;
using System.Security.Permissions;
using System.Diagnostics;

#endregion //Using directives

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// Control class for the physical HWND represented by the PopupMenuTool.
    /// </summary>
	[ToolboxItem( false )]
	public partial class PopupMenuControl : PopupControlBase
	{
        #region Private Vars

		PopupMenuControlUIElement mainElement = null;

        #endregion // Private Vars

        #region Constructor

        internal PopupMenuControl( MenuAgentBase menuAgent ) : base( menuAgent )
        {
        }

        #endregion // Constructor

        #region Create

        internal static PopupMenuControl Create( MenuAgentBase menuAgent )
        {
            return PopupMenuControl.Create( menuAgent, null );
        }

        internal static PopupMenuControl Create( MenuAgentBase menuAgent, UltraToolbarsDockArea dockArea )
        {
            try
            {
                // The trusted control is created only if the all-windows UI permission check
                // passes. Any exception falls back to the plain control. The dockArea parameter is
                // not used.
                UIPermission perm = new UIPermission( UIPermissionWindow.AllWindows );
                ToolbarsManagerUtilities.VerifyPermission( perm );
                return PopupMenuControl.CreatePopupMenuControlFull( menuAgent );
            }
            catch ( Exception )
            {
            }

            return new PopupMenuControl( menuAgent );
        }

        private static PopupMenuControl CreatePopupMenuControlFull( MenuAgentBase menuAgent )
        {
            try
            {
                // If constructing the trusted control throws, a plain control is created instead,
                // so Create always returns a control.
                return new PopupMenuControlTrusted( menuAgent );
            }
            catch ( Exception )
            {
            }

            return new PopupMenuControl( menuAgent );
        }

        #endregion // Create

        #region ProcessMnemonic

        // Overrode ProcessMnemonic. Pass it on to the ToolbarsManager for mnemonic processing.
        //
        /// <summary>
        /// Process a mnemonic character.
        /// </summary>
        /// <param name="charCode">The mnemonic character to process.</param>
        /// <returns>True if the character was processed as a mnemonic by the control; otherwise, false.</returns>
        protected override bool ProcessMnemonic( char charCode )
        {
            // Mnemonics go to the manager except while it is customizing, when the control handles
            // them itself.
            if ( null != this.ToolbarsManager && !this.ToolbarsManager.Customizing )
                return this.ToolbarsManager.ProcessMnemonic( charCode );

            return base.ProcessMnemonic( charCode );
        }

        #endregion // ProcessMnemonic

        #region SupportsAnimation

        /// <summary>
        /// Overridden. Returns true.
        /// </summary>
        protected internal override bool SupportsAnimation
        {
            get
            {
                return true;
            }
        }

        #endregion // SupportsAnimation

        #region GetControlUIElement

        /// <summary>
        /// Returns the abstract PopupMenuControlUIElement implementation.
        /// </summary>
        /// <returns></returns>
        protected internal override ControlUIElementBase GetControlUIElement()
        {
            // The UI element is created once on first request and reused after that.
            if (null == this.mainElement)
                this.mainElement = new PopupMenuControlUIElement(this);

            return this.mainElement;
        }

        #endregion // GetControlUIElement
    }

	/// <summary>
	/// Control class for the physical HWND represented by the PopupGalleryTool.
	/// </summary>
	[ToolboxItem( false )]
	public class PopupGalleryControl : PopupMenuControl
	{
        #region Private Vars

		PopupGalleryControlUIElement mainElement = null;

        #endregion // Private Vars

        #region Constructor

		internal PopupGalleryControl( MenuAgentBase galleryAgent ) : base( galleryAgent )
		{
		}

        #endregion // Constructor

        #region Create

        internal static PopupGalleryControl Create( MenuAgentBase menuAgent )
        {
            return PopupGalleryControl.Create( menuAgent, null );
        }

        internal static PopupGalleryControl Create( MenuAgentBase menuAgent, UltraToolbarsDockArea dockArea )
        {
            try
            {
                // This mirrors PopupMenuControl.Create. If the permission check or the trusted
                // constructor throws, a plain gallery control is returned instead.
                UIPermission perm = new UIPermission( UIPermissionWindow.AllWindows );
                ToolbarsManagerUtilities.VerifyPermission( perm );
                return PopupGalleryControl.CreatePopupGalleryControlFull( menuAgent );
            }
            catch ( Exception )
            {
            }

            return new PopupGalleryControl( menuAgent );
        }

        private static PopupGalleryControl CreatePopupGalleryControlFull( MenuAgentBase menuAgent )
        {
            try
            {
                return new PopupGalleryControlTrusted( menuAgent );
            }
            catch ( Exception )
            {
            }

            return new PopupGalleryControl( menuAgent );
        }

        #endregion // Create

        #region GetControlUIElement

        /// <summary>
        /// Returns the abstract PopupGalleryControlUIElement implementation.
        /// </summary>
        /// <returns></returns>
        protected internal override ControlUIElementBase GetControlUIElement()
        {
            if (null == this.mainElement)
                this.mainElement = new PopupGalleryControlUIElement(this);

            return this.mainElement;
        }

        #endregion // GetControlUIElement
    }

    /// <summary>
    /// Control class for the physical HWND represented by the PopupGalleryTool.
    /// </summary>
    [ToolboxItem( false )]
    public class PopupGalleryControlTrusted : PopupGalleryControl
    {
        internal PopupGalleryControlTrusted( MenuAgentBase menuAgent )
            : base( menuAgent )
        {
        }

        // Added ability to handle dialog chars. To do that we need to override
        // the ProcessDialogKey method.
        // 
        #region ProcessDialogKey
        protected override bool ProcessDialogKey( Keys keyData )
        {
            // Remove the modifier keys.
            Keys key = keyData & ~( Keys.Alt | Keys.Control | Keys.Shift );

            switch ( key )
            {
                case Keys.Escape:
                    {
                        // Escape is passed to the manager only while the menu is open. Otherwise
                        // it falls through to the base.
                        if ( this.MenuAgent.IsOpen )
                            return this.MenuAgent.ToolbarsManager.ProcessEscapeKey( false );
                    }
                    break;
                case Keys.Return:
                case Keys.Right:
                case Keys.Up:
                case Keys.Left:
                case Keys.Down:
                    {
                        // Return and the arrow keys always go to the manager's navigation and are
                        // never passed to the base.
                        return this.MenuAgent.ToolbarsManager.ProcessNavigationKey( key, false );
                    }
            }

            return base.ProcessDialogKey( keyData );
        }
        #endregion // ProcessDialogKey
    }

    /// <summary>
    /// Control UI element class for the physical HWND represented by the PopupGalleryTool.
    /// </summary>
    public class PopupGalleryControlUIElement : PopupMenuControlUIElement
    {
        #region Constructor

        internal PopupGalleryControlUIElement( PopupControlBase popupControl ) :
            base( popupControl )
        {
        }

        #endregion // Constructor

        #region DrawChildElements

        protected override void DrawChildElements( ref UIElementDrawParams drawParams )
        {
            base.DrawChildElements(ref drawParams);

            // The RaisedSoft border gets an extra inner highlight on the top, left and right
            // edges, drawn one pixel inside the element after its children.
            if ( this.BorderStyle == UIElementBorderStyle.RaisedSoft )
            {
                AppearanceData appear = new AppearanceData( );

                appear.BorderColor = Color.FromArgb( 245, 245, 245 );
                                
                DrawUtility.DrawBorders( drawParams.Graphics, UIElementBorderStyle.RaisedSoft, Border3DSide.Top | Border3DSide.Left | Border3DSide.Right, ref appear,
                    drawParams.AlphaBlendMode, Rectangle.Inflate( this.Rect, -1, -1 ), drawParams.InvalidRect, ColorRenderMode.Default );
            }
        }
        #endregion // DrawChildElements

        #region InitAppearance

        /// <summary>
        /// Overridden. Called to intialize the specified appearance structure with values from the UI element.
        /// </summary>
        /// <param name="appearance">The reference to AppearanceData struct to be intitalized.</param>
        /// <param name="requestedProps">The flags that specify for which data the initalization is being requested.
        /// For high performance scenarios, it is very important to skip unnecessary sources for values for which <i>appearance</i>
        /// already contains some values or for which there is no need to obtain from the specific value source because other value sources
        /// are taking precedence in the merging operation.</param>
        protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            if ( 0 != ( requestedProps & AppearancePropFlags.BorderColor ) )
            {
                appearance.BorderColor = Office2007ColorTable.Colors.PopupGalleryControlBorderColor;
                // The flag is cleared so the base does not overwrite the gallery border color.
                requestedProps = (AppearancePropFlags)( requestedProps & ~AppearancePropFlags.BorderColor );
            }

            base.InitAppearance( ref appearance, ref requestedProps );
        }
        #endregion // InitAppearance
    }
}
