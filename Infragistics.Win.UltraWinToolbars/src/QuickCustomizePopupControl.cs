using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Our special PopupControlBase derived class that participates in our QuickCustomize drop downs.
	/// </summary>
	internal class QuickCustomizePopupControl : PopupControlBase
	{
		#region Private Variables

		private QuickCustomizePopupControlUIElement mainElement   = null;

		#endregion // Private Variables

		#region Constructor

		internal QuickCustomizePopupControl( QuickCustomizeAgentBase quickCustomizeAgent )
			: base( quickCustomizeAgent )
		{
		}

		#endregion // Constructor

		#region Properties

		#region QuickCustomizeAgent

		internal QuickCustomizeAgentBase QuickCustomizeAgent
		{
			get
			{
				// Null if the menu agent is not a QuickCustomizeAgentBase, and the Toolbar
				// property would then throw.
				return MenuAgent as QuickCustomizeAgentBase;
			}
		}

		#endregion // QuickCustomizeAgent

		#region SupportsAnimation

		/// <summary>
		/// Gets a value that determines whether the <see cref="MenuAnimations"/> setting affects this control when it's visible
		/// </summary>
		protected internal override bool SupportsAnimation
		{
			get
			{
				return true;
			}
		}

		#endregion // SupportsAnimation

		#region Toolbar

		internal UltraToolbarBase Toolbar
		{
			get
			{
				return this.QuickCustomizeAgent.Toolbar;
			}
		}

		#endregion // Toolbar

		#region UIElement

		// <summary>
		// Returns the root element for this control
		// </summary>
		internal new QuickCustomizePopupControlUIElement UIElement
		{
			get
			{
				return this.GetControlUIElement() as QuickCustomizePopupControlUIElement;
			}
		}

		#endregion // UIElement

		#endregion // Properties

		#region Methods

		#region GetControlUIElement

		/// <summary>
		/// Creates or returns the <see cref="QuickCustomizePopupControlUIElement"/> 
		/// </summary>
		/// <returns></returns>
		protected internal override ControlUIElementBase GetControlUIElement()
		{	
			// Created once and reused, so the element tree survives repeated layouts.
			if ( null == this.mainElement )					  
				this.mainElement = new QuickCustomizePopupControlUIElement( this );

			return this.mainElement;
		}

		#endregion // GetControlUIElement

		#region Create

		/// <summary>
		/// Falls back to the base control when a SecurityException is thrown while creating the
		/// derived control, which overrides key handling; the fallback keeps the base key behavior.
		/// </summary>
		internal static QuickCustomizePopupControl Create( QuickCustomizeAgentBase quickCustomizeAgent )
		{
			try
			{
				return CreateTrusted( quickCustomizeAgent );

			} catch ( System.Security.SecurityException )
			{
				return new QuickCustomizePopupControl( quickCustomizeAgent );
			}
		}

		#endregion // Create

		#region CreateTrusted

		/// <summary>
		/// Kept in its own method so that a SecurityException raised for the derived type surfaces
		/// at this call, where Create can catch it.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		private static QuickCustomizePopupControl CreateTrusted( QuickCustomizeAgentBase quickCustomizeAgent )
		{
			return new QuickCustomizePopupControlTrusted( quickCustomizeAgent );		
		}

		#endregion // CreateTrusted

		#endregion // Methods
	}

	internal class QuickCustomizePopupControlTrusted : QuickCustomizePopupControl
	{
		internal QuickCustomizePopupControlTrusted( QuickCustomizeAgentBase quickCustomizeAgent )
			: base( quickCustomizeAgent ) { }

		protected override bool ProcessDialogKey(Keys keyData)
		{						
			// remove modifier keys and test the ordinal value of the pressed key vs. the ones we want to handle
			Keys nonFlagsKeyData = keyData & ~ (Keys.Alt | Keys.Control | Keys.Shift);

			switch ( nonFlagsKeyData )
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
				case Keys.Enter:
				case Keys.Tab:
					// these are all forwarded onto the toolbarmanager
					//
					return MenuAgent.ToolbarsManager.ProcessNavigationKey( nonFlagsKeyData, false );

				// Escape is only consumed while the menu is open; otherwise it goes to the base
				// handling.
				case Keys.Escape:
					// only if we're open
					//
					if ( MenuAgent.IsOpen )
						return MenuAgent.ToolbarsManager.ProcessEscapeKey( false );

					break;

				default:
					break;
			}

			return base.ProcessDialogKey( keyData );
		}
	}
}
