/*
 * Draws the quick access toolbar's customize button by recoloring the manager's customize glyph
 * and centering it inside the element, and decides when the button shows its hover borders.
 */
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinToolbars;
using System.Drawing.Imaging;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// UIElement for the QuickAccessToolbar's QuickCustomizeTool.
	/// </summary>
	public class QatCustomizeMenuToolUIElement : SpecialPopupToolUIElement
	{
		#region Constructor

		internal QatCustomizeMenuToolUIElement(UIElement parent, QatCustomizeMenuTool tool)
			: base(parent, tool)
		{
		}

		#endregion //Constructor

		#region Base Class Overrides

		#region ActiveBorders

		internal override bool ActiveBorders
		{
			get
			{
				UltraToolbarsManager mgr = this.ToolbarsManager;
				// Without a manager, or while a tool is being edited, the borders stay inactive.
				if (null != mgr && null == mgr.ToolBeingEdited)
				{
					if (null != mgr.ToolOwnerWithCapture && 
						mgr.ToolOwnerWithCapture is QuickAccessToolbar &&
						null == mgr.ActiveTool || null == mgr.ToolbarWithCapture)
						return true;
				}

				return false;
			}
		}

		#endregion //ActiveBorders

		#region DrawImage

		protected override void DrawImage(ref UIElementDrawParams drawParams)
		{
			UltraToolbarsManager mgr = this.ToolbarsManager;
			if (null != mgr)
			{
				Image quickCustomizeBmp = mgr.GetCustomize2007Bitmap(((QatCustomizeMenuTool)this.Tool).Toolbar);
				if (null != quickCustomizeBmp)
				{
					using (ImageAttributes imgAttributes = new ImageAttributes())
					{
						// Black pixels in the glyph are drawn with the light QAT glyph color and
						// white pixels with the dark one.
						ColorMap[] colorMap = new ColorMap[2];

						colorMap[0] = new ColorMap();
						colorMap[0].OldColor = Color.Black;
						colorMap[0].NewColor = Office2007ColorTable.Colors.RibbonQATGlyphLight;

						colorMap[1] = new ColorMap();
						colorMap[1].OldColor = Color.White;
						colorMap[1].NewColor = Office2007ColorTable.Colors.RibbonQATGlyphDark;

						imgAttributes.SetRemapTable(colorMap);

						Rectangle r = this.Rect;
						Size imgSize = quickCustomizeBmp.Size;

						// Centers the glyph using integer division; for a 22x22 rect at (0,0) and
						// a 10x8 glyph the image lands at (6,7).
						Rectangle imageRect = new Rectangle(r.X + (r.Width - imgSize.Width) / 2,
							r.Y + (r.Height - imgSize.Height) / 2,
							imgSize.Width, imgSize.Height);

						drawParams.DrawImage(quickCustomizeBmp, imageRect, true, imgAttributes);
					}
				}
			}
			
			// The base image drawing still runs after the glyph, whether or not a glyph was drawn.
			base.DrawImage(ref drawParams);
		}

		#endregion //DrawImage

		#endregion //Base Class Overrides
	}
}
