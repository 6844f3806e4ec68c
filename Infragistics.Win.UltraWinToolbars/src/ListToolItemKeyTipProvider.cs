#region Using Directives

using System;
using System.Drawing;

using Infragistics.Win;

#endregion

namespace Infragistics.Win.UltraWinToolbars
{
    internal class ListToolItemKeyTipProvider : IKeyTipProvider
    {
        private ListToolItem listToolItem;
        private ListTool listToolInstance;
        private ToolBase toolBeingDisplayed;

        /// <summary>
		/// Initializes the provider with the ListToolItem that the provider supports and the ListTool instance
		/// </summary>
		/// <param name="listToolItem">The ListToolItem that the provider gets the KeyTip data from</param>
		/// <param name="listToolInstance">The ListTool instance that the ListToolItem is related to</param>
		public ListToolItemKeyTipProvider(ListToolItem listToolItem, ListTool listToolInstance)
		{
			// Get the ToolBeingDisplayed from the ListTool
			this.toolBeingDisplayed = listToolInstance.ToolBeingDisplayed;

			// Set the ListTool and ListToolItem references
			this.listToolInstance = listToolInstance;
			this.listToolItem = listToolItem;
		}


        #region IKeyTipProvider Members

        bool IKeyTipProvider.Activate()
		{
			// Choosing the hint selects this item in the list tool. Returning true reports that
			// the activation was handled.
			this.listToolInstance.SetSelectedItem( this.listToolItem );
			return true;
		}

		ContentAlignment IKeyTipProvider.Alignment
		{
			get { return ContentAlignment.TopLeft; }
		}

		string IKeyTipProvider.AutoGeneratePrefix
		{
			// A null prefix means this provider supplies no prefix for automatically generated
			// hints.
			get { return null; }
		}

		string IKeyTipProvider.Caption
		{
			get { return this.listToolItem.Text; }
		}

		bool IKeyTipProvider.DeactivateParentContainersOnActivate
		{
			// Parent containers are closed once the item is chosen, because selecting a list entry
			// ends the hint navigation.
			get { return true; }
		}

		bool IKeyTipProvider.Equals(IKeyTipProvider provider)
		{
			// Providers are equal when they refer to the same item of the same list tool instance.
			ListToolItemKeyTipProvider other = provider as ListToolItemKeyTipProvider;
			return other != null &&
				object.ReferenceEquals(other.listToolItem, this.listToolItem) &&
				object.ReferenceEquals(other.listToolInstance, this.listToolInstance);
		}

        /// <summary>
        /// Items are leaves in the hint tree, so there is never a nested container to descend into.
        /// </summary>
        IKeyTipContainer IKeyTipProvider.GetContainer()
		{
			// No container.
			return null;
		}

		bool IKeyTipProvider.IsEnabled
		{
			get
			{
				return this.listToolItem.Enabled;
			}
		}

		bool IKeyTipProvider.IsVisible
		{
			get
			{
				// When the displayed tool is the list tool itself, or has no underlying tool, no
				// swap is needed and the check runs directly.
				if ( !object.ReferenceEquals( this.toolBeingDisplayed, this.listToolInstance ) )
				{
					ToolBase underlyingTool = this.toolBeingDisplayed.UnderlyingTool;
					if ( null != underlyingTool )
					{
						ToolBase detachedTool = null;
						try
						{
							detachedTool = this.toolBeingDisplayed.AttachToUnderlyingTool( );
							// The toolbar entry being shown can differ from the list tool that
							// owns the item. Attaching it to its underlying tool for the duration
							// of the IsDisplayed check makes the answer reflect the shared tool's
							// state. The finally block reattaches whatever tool was detached, so
							// the displayed instance is restored even if IsDisplayed throws.
							return this.listToolInstance.IsDisplayed( this.listToolItem );
						}
						finally
						{
							if ( null != detachedTool )
								detachedTool.AttachToUnderlyingTool( );
						}
					}
				}

				return this.listToolInstance.IsDisplayed( this.listToolItem );
			}
		}

		string IKeyTipProvider.KeyTipValue
		{
			get
			{
				return this.listToolItem.KeyTip;
			}
		}

		Point IKeyTipProvider.Location
		{
			get
			{
				if ( !object.ReferenceEquals( this.toolBeingDisplayed, this.listToolInstance ) )
				{
					ToolBase underlyingTool = this.toolBeingDisplayed.UnderlyingTool;
					if ( null != underlyingTool )
					{
						ToolBase detachedTool = null;
						try
						{
							// This uses the same attach-and-restore pattern as IsVisible, so the
							// hint location is computed against the underlying tool's state and
							// the displayed tool is reattached afterwards.
							detachedTool = this.toolBeingDisplayed.AttachToUnderlyingTool( );
							return this.listToolInstance.GetKeyTipLocation( this.listToolItem );
						}
						finally
						{
							if ( null != detachedTool )
								detachedTool.AttachToUnderlyingTool( );
						}
					}
				}

				return this.listToolInstance.GetKeyTipLocation( this.listToolItem );
			}
		}

        char IKeyTipProvider.Mnemonic
		{
			get
			{
				// Return the first mnemonic character in the menu tool's caption. We need to return
				// it ourself because we also allow characters prefixed with a space as mnemonic.
				//
				return Infragistics.Win.Utilities.GetFirstMnemonicChar(((IKeyTipProvider)this).Caption);
			}
		}

		#endregion

	}
}
