#region Using directives

using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Infragistics.Shared; 
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;

#endregion Using directives

namespace Infragistics.Win.UltraWinToolbars.Design
{
	/// <summary>
	/// Class that coordinates the customization of the toolbars manager.
	/// </summary>
	internal partial class MiniToolbarCustomizer : InPlaceCustomizer
	{
		#region Constructor

		/// <summary>
		/// Creates a new instance of the MiniToolbarCustomizer.
		/// </summary>
		/// <param name="designer"></param>
		public MiniToolbarCustomizer( UltraToolbarsManagerDesigner designer ) : base( designer ) {}

		#endregion Constructor

		#region Base Class Overrides

        #region ShouldDisplayDesignerButtons

        /// <summary>
        /// Designer buttons and ribbon add buttons are hidden while the mini toolbar is customized.
        /// </summary>
        public override bool ShouldDisplayDesignerButtons
        {
            get { return false; }
        }

        #endregion ShouldDisplayDesignerButtons

		#region ShouldDisplayNewToolPlaceHolder

		/// <summary>
		/// The new-tool placeholder appears only for a MiniToolbar, and only when the base rules
		/// also allow it.
		/// </summary>
		public override bool ShouldDisplayNewToolPlaceHolder( object toolsOwner )
		{
			if ( !( toolsOwner is MiniToolbar ) )
				return false;

			if ( !base.ShouldDisplayNewToolPlaceHolder( toolsOwner ) )
				return false;

			return true;
		}

		#endregion ShouldDisplayNewToolPlaceHolder

		#region ShouldDisplayRibbonAddButtons

		/// <summary>
		/// Indicates whether buttons should be displayed to add a new <see cref="RibbonTab"/>, 
		/// <see cref="RibbonGroup"/>, or <see cref="ToolBase"/>.
		/// </summary>
		public override bool ShouldDisplayRibbonAddButtons
		{
			get { return false; }
		}

		#endregion //ShouldDisplayRibbonAddButtons

		#endregion Base Class Overrides
	}
}
