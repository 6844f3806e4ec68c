using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Agent for the quick customize drop-down; its menu is built from the root toolbars chosen
	/// below and never shows item images.
	/// </summary>
	internal partial class QuickCustomizeAgent : QuickCustomizeAgentBase
	{
		#region Constructor

		public QuickCustomizeAgent( QuickCustomizeTool quickCustomizeTool )
			: base( quickCustomizeTool )
		{
		}

		#endregion // Constructor

		#region Base Class Overrides

			#region OkToDropDown

		/// <summary>
		/// Gets a value that determines whether this <see cref="MenuAgent"/> can be opened as a drop down
		/// </summary>
		protected internal override bool OkToDropDown
		{
			get
			{
				return true;
			}
		}

			#endregion // OkToDropDown

			#region ShowImages

		/// <summary>
		/// Indicates, for the specified instance of this <see cref="MenuAgent"/>, whether images should be displayed
		/// The images for this class are computed based on the qat images so we'll never show images.
		/// </summary>
		/// <param name="context">May be used to provide the agent with additional context</param>
		/// <returns>False</returns>
		protected internal override bool ShouldShowImages( object context )
		{
			return false;
		}

			#endregion // ShowImages

			#region UIRole
	
		/// <summary>
		/// For future use
		/// </summary>
		internal override UIRole UIRole
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManager;

				if ( null != manager )
					return StyleUtils.GetRole( manager, StyleUtils.Role.QuickCustomizeToolbar );
				else
					return null;
			}
		}

			#endregion // UIRole

			#region RootToolbars

		internal override UltraToolbarBase[] RootToolbars
		{
			get
			{
				// if this toolbar is a bumped tools toolbar, then just let the base class handle things.
				//
				if ( null != this.BumpedToolsToolbar )
					return base.RootToolbars;

				// otherwise use the toolbar picker of our owner to determine which toolbars
				// are supposed to be shown in the quick customize drop down
				//
				UltraToolbarBase[] toolbars = this.Toolbar.GetToolbarPickerRootToolbars();
				// A null or empty picker result falls through to the owning toolbar, so the array
				// returned is never empty.
				if ( null != toolbars && 0 < toolbars.Length )
					return toolbars;

				// finally, if we have gotten here then the toolbarpicker option isn't being used, so
				// just return our parent toolbar.
				//
				return new UltraToolbarBase[]{ this.Toolbar };
			}
		}

			#endregion // RootToolbars

		#endregion // Base Class Overrides
	}
}
