using System;
using Infragistics.Win;
using Infragistics.Shared;
using System.Drawing;
using System.Drawing.Imaging;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// ImageUIElementBase derived element that displays the down arrow symbol for the 
	/// quick customize button in a 2003 style appearance with color changes out of the
	/// bitmap itself.
	/// </summary>
	public class QuickCustomize2003UIElement : ImageUIElementBase
	{
		#region Private Variables

		private UltraToolbarBase				toolbar = null;

		#endregion // Private Variables

		#region Constructor

		internal QuickCustomize2003UIElement( UIElement parentElement, UltraToolbarBase toolbar ) : base( parentElement )
		{
			this.toolbar = toolbar;
		}

		#endregion // Constructor


		#region InitAppearance

		/// <summary>
		/// Called to allow the element the chance to cascade its appearance by invoking
		/// AppearanceData.MergeData (or MergeColors, MergeBorderStyle etc.). 
		/// </summary>
		/// <param name="appearance">Structure to be populated with appearance properties</param>
		/// <param name="requestedProps">Flags to indicate which properties are being requested</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// get the appearance from the parent QuickCustomizeTool element.
			//
			((QuickCustomizeToolUIElement)this.Parent).InitAppearanceInternal( ref appearance, ref requestedProps );

			// Only when the fore color is still requested after the parent merge is it forced to
			// black and its flag cleared, so the base call cannot replace it.
			if ( 0 != (requestedProps & AppearancePropFlags.ForeColor ) )
			{
				appearance.ForeColor = Color.Black;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}

			base.InitAppearance( ref appearance, ref requestedProps );
		}

		#endregion // InitAppearance


		#region Image (property)

		/// <summary>
		/// Overridden. The image to be drawn to the control.
		/// </summary>
		/// <value>
		/// <p class="body">Modeled after the ControlUIElementBase.Image property, this property allows us to 
		/// provide a dynamically generated image that will reflect the current state of the control.</p>
		/// </value>
		public override Image Image
		{
			get
			{
				// call into the dll to generate the bitmap
				//
				return this.toolbar.ToolbarsManager.GetQuickCustomize2003Bitmap( this.toolbar );
			}
			set 
			{ 
				// The image is always produced from the toolbar, so assigning one is rejected.
				throw new NotSupportedException( Shared.SR.GetString( "LE_V2_Exception_0" ) ); 
			}
		}

		#endregion // Image (property)


		#region GetImageAttributes

		/// <summary>
		/// Returns a clone of the ImageAttributes for the current draw state. 
		/// </summary>
		/// <param name="drawParams">Parameters used during drawing such as DrawParam, ClipRect and the AppearanceData of the element.</param>
		/// <returns>The ImageAttributes to use when drawing the image.</returns>
		protected override ImageAttributes GetImageAttributes( ref UIElementDrawParams drawParams )
		{
			ImageAttributes imageAttributes = base.GetImageAttributes (ref drawParams);

			// Magenta pixels in the bitmap are drawn in the resolved fore color and cyan pixels in
			// white, so one bitmap serves every color scheme.
			ColorMap[] map = new ColorMap[2];
			map[0] = new ColorMap();
			map[0].NewColor = drawParams.AppearanceData.ForeColor;
			map[0].OldColor = Color.Magenta;

			map[1] = new ColorMap();
			map[1].NewColor = Color.White;
			map[1].OldColor = Color.Cyan;
			imageAttributes.SetRemapTable( map );

			return imageAttributes;
		}

		#endregion // GetImageAttributes


		#region Initialize

		/// <summary>
		/// Lets the element be reused for another toolbar without creating a new one.
		/// </summary>
		internal protected void Initialize( UltraToolbarBase toolbar )
		{
			this.toolbar = toolbar;
		}

		#endregion // Initialize
	}
}
