/*
 * Provides the popup control that shows an open application menu. Create returns the derived
 * ApplicationMenuControlTrusted when a window permission check and its construction both succeed,
 * and the base class otherwise. Either way the control keeps the agent's ApplicationMenu for later
 * use. It builds its root UI element once, has the agent lay out child controls on every resize,
 * and detaches footer-hosted controls when disposed. Its accessibility object exposes a fixed tree
 * of three children.
 */
using System;
using System.Text;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinToolbars;

namespace Infragistics.Win.UltraWinToolbars
{
    [ToolboxItem(false)]
    public partial class ApplicationMenuControl : PopupControlBase
    {
        /// <summary>
        /// Root element cache: created on the first GetControlUIElement call and returned unchanged
        /// on every later call.
        /// </summary>
        private ApplicationMenuControlUIElement mainElement = null;

        /// <summary>
        /// Read from the agent once in the constructor; Dispose, OnResize and the accessible object
        /// reach the menu through the ApplicationMenu property.
        /// </summary>
        private ApplicationMenu fileMenu;

        internal ApplicationMenuControl( ApplicationMenuAgent menuAgent ) : base( menuAgent )
        {
            this.fileMenu = menuAgent.ApplicationMenu;
        }

        /// <summary>
        /// Always returns a control for the agent: the derived type when every step succeeds, the
        /// base type when any exception is thrown along the way.
        /// </summary>
        internal static ApplicationMenuControl Create( ApplicationMenuAgent menuAgent )
        {
            // Checking for the UIPermission ensures we don't give unnecessary 
            // permissions to another app that doesn't need them.
            //
            // check if we have permissions before trying to create this popup since the do 
            // necessitate unmanaged code permissions
            try
            {
                // Requests access to all windows; if VerifyPermission throws, the catch below
                // returns the base control instead of the derived one.
                System.Security.Permissions.UIPermission uip = new System.Security.Permissions.UIPermission(System.Security.Permissions.UIPermissionWindow.AllWindows);

                ToolbarsManagerUtilities.VerifyPermission(uip);

                return CreatePopupGalleryControlFull(menuAgent);
            }
            catch (Exception)
            {
                return new ApplicationMenuControl(menuAgent);
            }
        }

        #region Private methods

        /// <summary>
        /// Second fallback layer: an exception while constructing the derived type also yields a
        /// base control for the same agent.
        /// </summary>
        private static ApplicationMenuControl CreatePopupGalleryControlFull(ApplicationMenuAgent menuAgent)
        {
            try
            {
                return new ApplicationMenuControlTrusted(menuAgent);
            }
            catch (Exception)
            {
                return new ApplicationMenuControl(menuAgent);
            }
        }

        #endregion Private methods

        #region Base Class Overrides

        // When our control is asked to create an accessible object make sure
        // its the one we want.
        /// <summary>
        /// Creates a new accessibility object for this control.
        /// </summary>
        /// <returns>A new instance of <see cref="System.Windows.Forms.AccessibleObject"/> for this control.</returns>
        protected override AccessibleObject CreateAccessibilityInstance()
        {
            // The toolbars manager decides which accessible object represents this popup, rather
            // than the control itself.
            return this.ToolbarsManager.CreateAccessibilityInstance(this);
        }

        /// <summary>
        /// The walk is skipped when either the footer toolbar or its dock area is null. Otherwise
        /// each tool is checked directly and then through its UnderlyingTool. Any control hosted by
        /// a ControlContainerTool is removed from the footer dock area before the dock area is
        /// reset and base disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            ApplicationMenuFooterToolbar footerToolbar = this.ApplicationMenu.FooterToolbar;
            UltraToolbarsDockArea dockArea = this.ApplicationMenu.FooterDockArea;

            if (footerToolbar != null && dockArea != null)
            {
                foreach (ToolBase tool in footerToolbar.Tools)
                {
                    ControlContainerTool controlContainerTool = tool as ControlContainerTool;

                    if (controlContainerTool == null)
                        controlContainerTool = tool.UnderlyingTool as ControlContainerTool;

                    if (controlContainerTool != null && controlContainerTool.Control != null)
                        dockArea.Controls.Remove(controlContainerTool.Control);
                }
            }

            this.ApplicationMenu.ResetFooterDockArea();

            base.Dispose(disposing);
        }

        #endregion Base Class Overrides

        #region ControlUIElement

        /// <summary>
        /// Returns a new instance of a <see cref="ControlUIElement"/>-derived class to be used to draw the root of the control.
        /// </summary>
        protected internal override ControlUIElementBase GetControlUIElement()
        {
            if (this.mainElement == null)
                this.mainElement = new ApplicationMenuControlUIElement(this);

            return this.mainElement;
        }
        #endregion // ControlUIElement

        /// <summary>
        /// Overridden. Fires Resize event.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        protected override void OnResize(EventArgs e)
        {
            // Base handling runs first, then the agent lays out the menu's children for the new
            // size; the cast relies on the constructor having received an ApplicationMenuAgent.
            base.OnResize( e );

            ((ApplicationMenuAgent)this.MenuAgent).PositionChildrenInControl( this.Size );
        }

        #region ApplicationMenu

        internal ApplicationMenu ApplicationMenu { get { return this.fileMenu; } }

        #endregion ApplicationMenu

        #region ApplicationMenuControlAccessibleObject

        /// <summary>
        /// <see cref="ApplicationMenuControlAccessibleObject"/> implements the accessiblity object 
        /// for the <see cref="ApplicationMenuControl"/>.
        /// </summary>
        public class ApplicationMenuControlAccessibleObject : System.Windows.Forms.Control.ControlAccessibleObject
        {
            #region Constructor

            public ApplicationMenuControlAccessibleObject(ApplicationMenuControl applicationMenuControl) : base(applicationMenuControl)
            {
            }

            #endregion Constructor

            #region GetChild

            /// <summary>
            /// Index 0 is the left tool area, 1 the right tool area and 2 the footer toolbar; any
            /// other index, including negative ones, returns null.
            /// </summary>
            public override AccessibleObject GetChild(int index)
            {
                switch (index)
                {
                    case 0:
                        return this.ApplicationMenuControl.ApplicationMenu.ToolAreaLeft.AccessibilityObject;
                    case 1:
                        return this.ApplicationMenuControl.ApplicationMenu.ToolAreaRight.AccessibilityObject;
                    case 2:
                        return this.ApplicationMenuControl.ApplicationMenu.FooterToolbar.AccessibilityObject;
                    default:
                        return null;
                }
            }

            #endregion GetChild

            #region GetChildCount

            public override int GetChildCount()
            {
                // Fixed count that must stay in step with the cases handled in GetChild.
                return 3;
            }

            #endregion GetChildCount

            #region Name

            public override string Name
            {
                get
                {
                    // A null or empty name from the base falls back to the localized application
                    // menu name.
                    string name = base.Name;
                    if (name != null && name.Length > 0)
                        return name;

                    return SR.GetString("AccessibleName_ApplicationMenu");
                }
                set
                {
                    base.Name = value;
                }
            }

            #endregion // Name

            #region Navigate

            /// <summary>
            /// Only first and last child are supported: LastChild computes 3 - 1 = 2 and so returns
            /// the footer toolbar. Sibling and all other directions return null.
            /// </summary>
            public override AccessibleObject Navigate(AccessibleNavigation navdir)
            {
                switch (navdir)
                {
                    case AccessibleNavigation.FirstChild:
                        return this.GetChild(0);
                    case AccessibleNavigation.LastChild:
                        int lastChildIndex = this.GetChildCount() - 1;
                        return this.GetChild(lastChildIndex);
                    default:
                        return null;
                }
            }

            #endregion Navigate

            #region Parent

            public override AccessibleObject Parent
            {
                get
                {
                    // The ribbon's application menu button accessibility object is reported as
                    // this popup's parent.
                    return this.ApplicationMenuControl.ToolbarsManager.Ribbon.ApplicationMenu.ApplicationMenuButtonAccessibilityObject;
                }
            }

            #endregion Parent

            #region Role

            public override AccessibleRole Role
            {
                get
                {
                    return AccessibleRole.MenuPopup;
                }
            }

            #endregion Role

            #region ApplicationMenuControl

            public ApplicationMenuControl ApplicationMenuControl
            {
                get
                {
                    // Null when the owning control is some other type.
                    return this.Owner as ApplicationMenuControl;
                }
            }

            #endregion ApplicationMenuControl
        }

        #endregion ApplicationMenuControlAccessibleObject
    }
}
