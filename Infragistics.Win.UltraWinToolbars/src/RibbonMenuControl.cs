using System;
using System.Windows.Forms;
using Infragistics.Shared;
using System.ComponentModel;
using System.Security.Permissions;
using System.Security;
using Infragistics.Win.AppStyling;
using static Infragistics.Win.DropDownManager;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
    #region RibbonMenuControl



    [ToolboxItem(false)]
    internal class RibbonMenuControl : PopupControlBase
    {
		internal RibbonMenuControl( RibbonMenuAgentBase agent ) : base( agent )
		{
		}

		/// <summary>
		/// The hosted, key-handling control is created only when the UI window permission check
		/// passes. Any failure falls back to the plain control.
		/// </summary>
		internal static RibbonMenuControl Create(RibbonMenuAgentBase menuAgent)
		{
			try
			{
				UIPermission UIPerm = new UIPermission(UIPermissionWindow.AllWindows);
				ToolbarsManagerUtilities.VerifyPermission(UIPerm);

				return CreateRibbonMenuControlFull(menuAgent);
			}
			catch (Exception)
			{
				// This will happen in partial trust applications - their Popup Menu controls do not use hosts.
				// The full trust applications with partial declarations are using hosted Popup Menu controls.
				// The full trust delcarations and full trust apps will still work the same: they will not fail here.
				return new RibbonMenuControl(menuAgent);
			}
		}

		// Synchronize the FormRegion
		private void SynchronizeFormRegion()
		{
			try
			{
				RibbonMenuAgentBase agent = this.MenuAgent as RibbonMenuAgentBase;

				// The region is set only while opening or open, and only for rounded border
				// styles; square popups keep the default rectangular region.
				if (agent != null &&
					(agent.IsOpening || agent.IsOpen))
				{
					if (DrawUtility.IsRoundedBorderStyle(agent.BorderStyleRegion))
					{
						Form form = UltraToolbarsManager.FindFormHelper(this);

						// The region is applied only to a live drop-down form whose handle exists,
						// since setting it earlier would fail or be lost.
						if (form is DropDownFormBase &&
							!form.IsDisposed &&
							!form.Disposing &&
							form.IsHandleCreated)
						{
							form.Region = DrawUtility.CreateBorderRegion(form.ClientRectangle, agent.BorderStyleRegion);
						}
					}
				}
			}
			catch (SecurityException) { }
		}

		/// <summary>
		/// Ensures that form region is synchronized.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);

			// Both handle creation and a parent change can put the control into a new form, so the
			// region is reapplied each time.
			this.SynchronizeFormRegion();
		}
		
		/// <summary>
		/// Ensures that form region is synchronized.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);

			this.SynchronizeFormRegion();
		}

		#region Create...

		private static RibbonMenuControl CreateRibbonMenuControlFull(RibbonMenuAgentBase menuAgent)
		{
			try
			{
				return new RibbonMenuControlTrusted(menuAgent);
			}
			catch (Exception)
			{
				// This will happen in partial trust applications - their Popup Menu controls do not use hosts.
				// The full trust applications with partial declarations are using hosted Popup Menu controls.
				// The full trust delcarations and full trust apps will still work the same: they will not fail here.
				return new RibbonMenuControl(menuAgent);
			}
		}

		#endregion Create...

		#region Base Class Members

        #region GetControlUIElement
        /// <summary>
        /// The inner ui element.
        /// </summary>
		/// <returns></returns>
		protected internal override Infragistics.Win.ControlUIElementBase GetControlUIElement()
        {
            if (null == this.controlElement)
            {
                this.controlElement = new RibbonMenuControlUIElement(this);
            }
            return this.controlElement;
        }
        #endregion GetControlUIElement

		private RibbonMenuControlUIElement controlElement;

		#endregion //Base Class Members
    }

    #endregion // RibbonMenuControl

    #region RibbonMenuControlSecurityHelper

    [ToolboxItem(false)]
    internal class RibbonMenuControlTrusted : RibbonMenuControl
    {
        internal RibbonMenuControlTrusted(RibbonMenuAgentBase agent) : base(agent)
        {
        }

		protected override bool ProcessDialogKey(Keys keyData)
		{
			// strip the key off the modifier keys, otherwise ctrl+home  and the like won't work right.

			// Propagated code (for Ribbon) to process navigation keys here as well
			Keys key = keyData & ~( Keys.Shift | Keys.Control | Keys.Alt );

			switch ( key )
			{
				case Keys.Escape:
					if ( this.MenuAgent.IsOpen )
						return this.MenuAgent.ToolbarsManager.ProcessEscapeKey( false );
					break;

				// Captured Navigation Key messages and redirect to toolbar manager to handle				
				// with an indiciation that the request if from the Ribbon control.
				case Keys.Enter:
				case Keys.Left:
				case Keys.Right:
				case Keys.Up:
				case Keys.Down:
					// Enter and the arrow keys go to the toolbars manager, with false marking the
					// request as coming from this popup.
					return this.MenuAgent.ToolbarsManager.ProcessNavigationKey( key, false );

			
			}
			
			return base.ProcessDialogKey( keyData );
		}
    }

    #endregion // RibbonMenuControlSecurityHelper

	#region RibbonMenuControlUIElement
    /// <summary>
    /// Description for RibbonMenuControlUIElement.
    /// </summary>
    public class RibbonMenuControlUIElement : PopupMenuControlUIElement
    {
        internal RibbonMenuControlUIElement(Infragistics.Win.UltraWinToolbars.RibbonMenuControl popupControl) : base(popupControl)
        {
            return;
        }			


    }
    #endregion RibbonMenuControlUIElement
}
