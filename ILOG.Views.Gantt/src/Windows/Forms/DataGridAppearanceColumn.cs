using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Diagnostics;

namespace ILOG.Views.Gantt.Windows.Forms
{
        /// <summary>
        /// Special text box to draw an Activity Bar
        /// when the text box is not in edit mode.
        /// It simply draws an activity bar at the right location.
        /// This column displays a preview of the bar style in a DataGrid.
        /// </summary>
        class DataGridAppearanceColumn : DataGridTextBoxColumn
        {
                /// <summary>
                /// The preview cell is never edited as text; clicking it selects the whole row
                /// instead.
                /// </summary>
                protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds,
			bool readOnly, string instantText, bool cellIsVisible) 
		{
			// Unselect the previous row only while its index is still within the list.
			if (SelectedRow > -1 && SelectedRow < source.List.Count)
				this.DataGridTableStyle.DataGrid.UnSelect(SelectedRow);

			SelectedRow = rowNum;
			this.DataGridTableStyle.DataGrid.Select(SelectedRow);
		}

                protected override void Paint(Graphics g, Rectangle bounds,
                                              CurrencyManager source,
                                              int rowNum, Brush backBrush, Brush foreBrush,
                                              bool alignToRight)
                {
			// Clear the cell first so rows that hold no style still paint their background.
			g.FillRectangle(backBrush, bounds);

			// Retrieving the style associated to the current
			// row
                        object cellObject = source.List[rowNum];

                        if (cellObject == null || (!(cellObject is ActivityBarStyle)))
				return;

			ActivityBarStyle abs = (ActivityBarStyle)cellObject;
			if (abs == null)
				return;
                        
			// The clip is restored in finally so symbols overflowing the cell do not change
			// clipping for later cells.
			Region last = g.Clip;
		
			try
			{
				// The bar is inset by a symbol diameter on each side, leaving room for the start
				// and end symbols.
				int diameter = bounds.Height - 4;
				g.SetClip(bounds);
				Rectangle innerBounds =
					new Rectangle(bounds.X + 5 + diameter,
						      bounds.Y + 2,
						      bounds.Width - 10 - 2*diameter,
						      bounds.Height - 4);

				// use odd height to avoid bar alignment doesn't look correct
				if ( innerBounds.Height % 2  ==0)
				{
					innerBounds.Height -= 1;
				}
				abs.Bar.Paint(g, null, innerBounds);
		
				// Symbols are squares as high as the bar, centered on the bar's left and right
				// edges.
				Rectangle leftBounds =
					new Rectangle(innerBounds.X - innerBounds.Height / 2,
						      innerBounds.Y, 
						      innerBounds.Height,
						      innerBounds.Height);
				Rectangle rightBounds =
					new Rectangle(innerBounds.Right - innerBounds.Height / 2,
						      innerBounds.Y,
						      innerBounds.Height,
						      innerBounds.Height);
		                
				// In right-to-left layout the start and end symbols swap sides.
				if (alignToRight)
				{
					abs.StartSymbol.Paint(g, rightBounds, backBrush);
				}
				else
				{
					abs.StartSymbol.Paint(g, leftBounds, backBrush);
				}

				if (alignToRight)
				{
					abs.EndSymbol.Paint(g, leftBounds, backBrush);
				}
				else
				{
					abs.EndSymbol.Paint(g, rightBounds, backBrush);
				}
			}
			finally
			{
				g.Clip = last;
			}

		}
                private int SelectedRow = -1;
        }
}
