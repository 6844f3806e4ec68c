// Stand-in for Infragistics' UltraWinGrid: the grid's element tree (header, rows, cells), written from the
// program's draw filter and creation filter. The elements lay the grid out as a plain table, draw their
// text through the cells' editors, and offer each drawing phase to the grid's draw filter.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>Stand-in: the base of the grid's elements: each drawing phase goes to the grid's draw filter first.</summary>
	public abstract class GridUIElementBase : UIElement
	{
		private bool skipRest;

		protected GridUIElementBase(UIElement parent) : base(parent) { }

		internal UltraGrid Grid { get { return this.Control as UltraGrid; } }

		/// <summary>Offers the phase to the draw filter; true when the filter drew it (and the default drawing is skipped).</summary>
		internal bool Filter(DrawPhase phase, ref UIElementDrawParams drawParams)
		{
			UltraGrid grid = this.Grid;
			IUIElementDrawFilter filter = grid == null ? null : grid.DrawFilter;
			if (filter == null)
				return false;
			drawParams.Element = this;
			drawParams.DrawPhase = phase;
			if ((filter.GetPhasesToFilter(ref drawParams) & phase) == 0)
				return false;
			drawParams.DrawPhase = phase;
			return filter.DrawElement(phase, ref drawParams);
		}

		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			this.skipRest = this.Filter(DrawPhase.BeforeDrawElement, ref drawParams);
			if (!this.skipRest && !this.Filter(DrawPhase.BeforeDrawBackColor, ref drawParams))
				base.DrawBackColor(ref drawParams);
		}

		protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
		{
			if (!this.skipRest && !this.Filter(DrawPhase.BeforeDrawImageBackground, ref drawParams))
				base.DrawImageBackground(ref drawParams);
		}

		protected override void DrawImage(ref UIElementDrawParams drawParams)
		{
			if (!this.skipRest && !this.Filter(DrawPhase.BeforeDrawImage, ref drawParams))
				base.DrawImage(ref drawParams);
		}

		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			if (!this.skipRest && !this.Filter(DrawPhase.BeforeDrawBorders, ref drawParams))
				base.DrawBorders(ref drawParams);
		}

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			if (!this.skipRest && !this.Filter(DrawPhase.BeforeDrawForeground, ref drawParams))
				this.DrawContent(ref drawParams);
		}

		/// <summary>Draws the element's own foreground (its text).</summary>
		protected virtual void DrawContent(ref UIElementDrawParams drawParams) { }

		protected override void DrawChildElements(ref UIElementDrawParams drawParams)
		{
			if (this.skipRest)
				return;
			if (!this.Filter(DrawPhase.BeforeDrawChildElements, ref drawParams))
				base.DrawChildElements(ref drawParams);
			this.Filter(DrawPhase.AfterDrawChildElements, ref drawParams);
		}

		protected override void OnAfterDraw(ref UIElementDrawParams drawParams)
		{
			if (!this.skipRest)
				this.Filter(DrawPhase.AfterDrawElement, ref drawParams);
			this.skipRest = false;
		}

		/// <summary>Lets the creation filter replace or adjust the children that CreateChildElements makes.</summary>
		protected override void PositionChildElements()
		{
			UltraGrid grid = this.Grid;
			IUIElementCreationFilter filter = grid == null ? null : grid.CreationFilter as IUIElementCreationFilter;
			if (filter == null || !filter.BeforeCreateChildElements(this))
				this.CreateChildElements();
			if (filter != null)
				filter.AfterCreateChildElements(this);
		}

		protected virtual void CreateChildElements() { }

		internal static Color Resolve(Color value, Color fallback) { return value.IsEmpty ? fallback : value; }
	}

	/// <summary>Stand-in: the grid's root element: the header row and the rows in view.</summary>
	public class UltraGridUIElement : ControlUIElementBase
	{
		private UltraGrid grid;

		internal UltraGridUIElement(UltraGrid grid) : base(grid) { this.grid = grid; }

		protected override KeyActionMappingsBase KeyActionMappings { get { return this.grid.KeyActionMappings; } }
		protected override long CurrentState { get { return (long)this.grid.CurrentState; } }
		protected override bool PerformKeyAction(Enum actionCode, bool shift, bool control) { return this.grid.PerformAction((UltraGridAction)actionCode, shift, control); }

		public UltraGrid Grid { get { return this.grid; } }

		/// <summary>The height of the column header row.</summary>
		public int HeaderHeight
		{
			get
			{
				UltraGridBand band = this.grid.DisplayLayout.Band0;
				int lines = band == null ? 1 : Math.Max(1, band.ColHeaderLines);
				return this.grid.Font.Height * lines + 6;
			}
		}

		/// <summary>The element of the given type whose context is the object (laying out first if needed).</summary>
		internal UIElement FindElement(Type type, object context)
		{
			this.Rect = this.grid.ClientRectangle;
			this.VerifyChildElements(true);
			return Find(this, type, context);
		}

		private static UIElement Find(UIElement element, Type type, object context)
		{
			foreach (UIElement child in element.ChildElements)
			{
				if (type.IsInstanceOfType(child) && child.GetContext(context.GetType(), false) == context)
					return child;
				UIElement found = Find(child, type, context);
				if (found != null)
					return found;
			}
			return null;
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.grid.DisplayLayout.Appearance.MergeData(ref appearance, ref requestedProps);
			if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
				appearance.BackColor = SystemColors.Window;
		}

		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement) { return false; }

		/// <summary>Lays out the header row and then a row element for each visible row from the first in view.</summary>
		protected override void PositionChildElements()
		{
			IUIElementCreationFilter filter = this.grid.CreationFilter as IUIElementCreationFilter;
			if (filter == null || !filter.BeforeCreateChildElements(this))
				this.CreateChildElements();
			if (filter != null)
				filter.AfterCreateChildElements(this);
		}

		private void CreateChildElements()
		{
			UIElementsCollection old = this.ChildElements;
			this.childElementsCollection = null;
			UltraGridBand band = this.grid.DisplayLayout.Band0;
			if (band == null)
				return;
			Rectangle client = this.Rect;
			int[] widths;
			ArrayList columns = this.grid.LayoutColumns(client.Width, out widths);
			int selectorWidth = this.grid.RowSelectorWidthResolved;
			int y = client.Top;
			if (band.ColHeadersVisible)
			{
				int headerHeight = this.HeaderHeight;
				BandHeadersUIElement headers = new BandHeadersUIElement(this, band.Header);
				headers.Rect = new Rectangle(client.Left, y, client.Width, headerHeight);
				this.ChildElements.Add(headers);
				int x = client.Left;
				if (selectorWidth > 0)
				{
					RowSelectorHeaderUIElement corner = new RowSelectorHeaderUIElement(headers);
					corner.Rect = new Rectangle(x, y, selectorWidth, headerHeight);
					headers.ChildElements.Add(corner);
					x += selectorWidth;
				}
				for (int i = 0; i < columns.Count; i++)
				{
					UltraGridColumn column = (UltraGridColumn)columns[i];
					HeaderUIElement header = new HeaderUIElement(headers, column.Header);
					header.Rect = new Rectangle(x - this.grid.HorizontalOffset, y, widths[i], headerHeight);
					headers.ChildElements.Add(header);
					x += widths[i];
				}
				y += headerHeight;
			}
			RowColRegionIntersectionUIElement dataArea = new RowColRegionIntersectionUIElement(this);
			dataArea.Rect = new Rectangle(client.Left, y, client.Width, Math.Max(0, client.Bottom - y));
			this.ChildElements.Add(dataArea);
		}
	}

	/// <summary>Stand-in: the area below the headers that holds the rows in view (empty where there are no rows).</summary>
	public class RowColRegionIntersectionUIElement : GridUIElementBase
	{
		internal RowColRegionIntersectionUIElement(UIElement parent) : base(parent) { }

		protected override bool ClipChildren { get { return true; } }

		protected override void CreateChildElements()
		{
			UltraGrid grid = this.Grid;
			this.childElementsCollection = null;
			int[] widths;
			ArrayList columns = grid.LayoutColumns(this.Rect.Width, out widths);
			int y = this.Rect.Top;
			bool started = false;
			UltraGridRow first = grid.FirstVisibleRow;
			UltraGridRow previous = null;
			foreach (UltraGridRow row in grid.Rows)
			{
				if (row.IsFilteredOut || row.Hidden)
					continue;
				if (!started)
				{
					if (first != null && row != first)
					{
						previous = row;
						continue;
					}
					started = true;
				}
				if (y >= this.Rect.Bottom)
					break;
				RowUIElement rowElement = new RowUIElement(this, row, columns, widths, previous);
				rowElement.Rect = new Rectangle(this.Rect.Left - grid.HorizontalOffset, y, grid.RowSelectorWidthResolved + Sum(widths), row.Height);
				this.ChildElements.Add(rowElement);
				y += row.Height;
				previous = row;
			}
			foreach (UIElement child in this.ChildElements.ToArray())
				if (this.ChildElements.Contains(child))
					child.VerifyChildElements();
		}

		private static int Sum(int[] values) { int s = 0; foreach (int v in values) s += v; return s; }
	}

	/// <summary>Stand-in: the band's header area: the column headers of band 0 (the grid lays them out when it lays out its rows).</summary>
	public class BandHeadersUIElement : GridUIElementBase
	{
		internal BandHeadersUIElement(UIElement parent, BandHeader header) : base(parent) { this.PrimaryContext = header; }

		public override object GetContext(Type type, bool checkParentElementContexts)
		{
			BandHeader header = this.PrimaryContext as BandHeader;
			if (type == typeof(UltraGridBand) && header != null)
				return header.Band;
			return base.GetContext(type, checkParentElementContexts);
		}

		// The header elements are made by the grid's root element with this area.
		protected override void PositionChildElements() { }
	}

	/// <summary>Stand-in: the empty header above the row selectors.</summary>
	public class RowSelectorHeaderUIElement : GridUIElementBase
	{
		internal RowSelectorHeaderUIElement(UIElement parent) : base(parent) { }

		public override UIElementBorderStyle BorderStyle { get { return UIElementBorderStyle.Solid; } }

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraGrid grid = this.Grid;
			if (grid.DisplayLayout.Override.HasHeaderAppearance)
				grid.DisplayLayout.Override.HeaderAppearance.MergeData(ref appearance, ref requestedProps);
			if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
				appearance.BackColor = SystemColors.Control;
		}
	}

	/// <summary>Stand-in: a column header: its caption, and a sort indicator and filter button when they apply.</summary>
	public class HeaderUIElement : GridUIElementBase
	{
		private HeaderBase header;

		internal HeaderUIElement(UIElement parent, HeaderBase header) : base(parent)
		{
			this.header = header;
			this.PrimaryContext = header;
		}

		public HeaderBase Header { get { return this.header; } }

		public override object GetContext(Type type, bool checkParentElementContexts)
		{
			ColumnHeader ch = this.header as ColumnHeader;
			if (ch != null && type == typeof(UltraGridColumn))
				return ch.Column;
			if (type == typeof(UltraGridBand))
				return this.header.Band;
			return base.GetContext(type, checkParentElementContexts);
		}

		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				UltraGrid grid = this.Grid;
				UIElementBorderStyle s = grid == null ? UIElementBorderStyle.Default : grid.DisplayLayout.Override.BorderStyleHeader;
				return s == UIElementBorderStyle.Default ? UIElementBorderStyle.Solid : s;
			}
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraGrid grid = this.Grid;
			if (this.header.HasAppearance)
				this.header.Appearance.MergeData(ref appearance, ref requestedProps);
			UltraGridBand band = this.header.Band;
			if (band != null && band.Override.HasHeaderAppearance)
				band.Override.HeaderAppearance.MergeData(ref appearance, ref requestedProps);
			if (grid.DisplayLayout.Override.HasHeaderAppearance)
				grid.DisplayLayout.Override.HeaderAppearance.MergeData(ref appearance, ref requestedProps);
			if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
				appearance.BackColor = SystemColors.Control;
			if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
				appearance.ForeColor = SystemColors.ControlText;
		}

		protected override void DrawContent(ref UIElementDrawParams drawParams)
		{
			Rectangle r = this.RectInsideBorders;
			r.Inflate(-2, 0);
			ColumnHeader ch = this.header as ColumnHeader;
			if (ch != null && ch.Column.SortIndicator != SortIndicator.None && ch.Column.SortIndicator != SortIndicator.Disabled)
				r.Width -= 12;
			drawParams.DrawString(this.header.Caption ?? string.Empty, r);
		}

		protected override void CreateChildElements()
		{
			this.childElementsCollection = null;
			ColumnHeader ch = this.header as ColumnHeader;
			if (ch == null)
				return;
			UltraGrid grid = this.Grid;
			Rectangle r = this.RectInsideBorders;
			int right = r.Right;
			if (ch.Column.SortIndicator == SortIndicator.Ascending || ch.Column.SortIndicator == SortIndicator.Descending)
			{
				SortIndicatorUIElement sort = new SortIndicatorUIElement(this);
				sort.Rect = new Rectangle(right - 12, r.Top + (r.Height - 8) / 2, 10, 8);
				this.ChildElements.Add(sort);
				right -= 12;
			}
			if (grid != null && grid.FilterIconsShown(ch.Column))
			{
				FilterDropDownButtonUIElement button = new FilterDropDownButtonUIElement(this);
				button.Rect = new Rectangle(right - 12, r.Top + (r.Height - 10) / 2, 11, 10);
				this.ChildElements.Add(button);
			}
		}

	}

	/// <summary>Stand-in: the arrow showing a column's sort direction.</summary>
	public class SortIndicatorUIElement : GridUIElementBase
	{
		internal SortIndicatorUIElement(UIElement parent) : base(parent) { }

		public SortIndicator SortIndicator
		{
			get { UltraGridColumn c = this.GetContext(typeof(UltraGridColumn)) as UltraGridColumn; return c == null ? SortIndicator.None : c.SortIndicator; }
		}

		protected override void DrawBackColor(ref UIElementDrawParams drawParams) { base.DrawBackColor(ref drawParams); }

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			appearance.BackColor = Color.Transparent;
		}

		protected override void DrawContent(ref UIElementDrawParams drawParams)
		{
			Rectangle r = this.Rect;
			Point[] points = this.SortIndicator == SortIndicator.Descending
				? new Point[] { new Point(r.Left, r.Top), new Point(r.Right, r.Top), new Point(r.Left + r.Width / 2, r.Bottom) }
				: new Point[] { new Point(r.Left, r.Bottom), new Point(r.Right, r.Bottom), new Point(r.Left + r.Width / 2, r.Top) };
			using (SolidBrush b = new SolidBrush(SystemColors.ControlDarkDark))
				drawParams.Graphics.FillPolygon(b, points);
		}
	}

	/// <summary>Stand-in: the button in a column header that drops down the column's filter list.</summary>
	public class FilterDropDownButtonUIElement : GridUIElementBase
	{
		internal FilterDropDownButtonUIElement(UIElement parent) : base(parent) { }

		public override UIElementBorderStyle BorderStyle { get { return UIElementBorderStyle.Solid; } }

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraGridColumn c = this.GetContext(typeof(UltraGridColumn)) as UltraGridColumn;
			bool active = c != null && c.Band != null && c.Band.ColumnFilters.HasConditions(c);
			appearance.BackColor = active ? SystemColors.Highlight : SystemColors.Window;
		}

		protected override void DrawContent(ref UIElementDrawParams drawParams)
		{
			Rectangle r = this.RectInsideBorders;
			Point[] points = { new Point(r.Left + 2, r.Top + 3), new Point(r.Right - 2, r.Top + 3), new Point(r.Left + r.Width / 2, r.Bottom - 2) };
			using (SolidBrush b = new SolidBrush(SystemColors.ControlText))
				drawParams.Graphics.FillPolygon(b, points);
		}

	}

	/// <summary>Stand-in: a row: its selector and a cell element per visible column.</summary>
	public class RowUIElement : GridUIElementBase
	{
		private UltraGridRow row;
		private ArrayList columns;
		private int[] widths;
		private UltraGridRow previousRow;

		internal RowUIElement(UIElement parent, UltraGridRow row, ArrayList columns, int[] widths, UltraGridRow previousRow) : base(parent)
		{
			this.row = row;
			this.columns = columns;
			this.widths = widths;
			this.previousRow = previousRow;
			this.PrimaryContext = row;
		}

		public UltraGridRow Row { get { return this.row; } }

		public override object GetContext(Type type, bool checkParentElementContexts)
		{
			if (type == typeof(UltraGridBand))
				return this.row.Band;
			return base.GetContext(type, checkParentElementContexts);
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.Grid.ResolveRowAppearance(this.row, ref appearance, ref requestedProps);
		}

		protected override void CreateChildElements()
		{
			this.childElementsCollection = null;
			UltraGrid grid = this.Grid;
			int x = this.Rect.Left;
			int selectorWidth = grid.RowSelectorWidthResolved;
			if (selectorWidth > 0)
			{
				RowSelectorUIElement selector = new RowSelectorUIElement(this);
				selector.Rect = new Rectangle(x + grid.HorizontalOffset, this.Rect.Top, selectorWidth, this.Rect.Height);
				this.ChildElements.Add(selector);
				x += selectorWidth;
			}
			for (int i = 0; i < this.columns.Count; i++)
			{
				UltraGridColumn column = (UltraGridColumn)this.columns[i];
				UltraGridCell cell = this.row.Cells[column];
				CellUIElement cellElement = grid.IsMergedWithPrevious(this.previousRow, this.row, column)
					? new MergedCellUIElement(this, cell)
					: new CellUIElement(this, cell);
				cellElement.Rect = new Rectangle(x, this.Rect.Top, this.widths[i], this.Rect.Height);
				this.ChildElements.Add(cellElement);
				x += this.widths[i];
			}
			// All the row's cells exist before any cell makes its children, since a creation filter
			// working on one cell may drop others from the row.
			foreach (UIElement child in this.ChildElements.ToArray())
				if (this.ChildElements.Contains(child))
					child.VerifyChildElements();
		}

	}

	/// <summary>Stand-in: the selector at the start of a row; a click selects the row.</summary>
	public class RowSelectorUIElement : GridUIElementBase
	{
		internal RowSelectorUIElement(UIElement parent) : base(parent) { }

		public UltraGridRow Row { get { return this.GetContext(typeof(UltraGridRow)) as UltraGridRow; } }

		public override UIElementBorderStyle BorderStyle { get { return UIElementBorderStyle.Solid; } }

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraGrid grid = this.Grid;
			if (grid.DisplayLayout.Override.HasRowSelectorAppearance)
				grid.DisplayLayout.Override.RowSelectorAppearance.MergeData(ref appearance, ref requestedProps);
			if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
				appearance.BackColor = SystemColors.Control;
		}

		protected override void DrawContent(ref UIElementDrawParams drawParams)
		{
			UltraGridRow row = this.Row;
			if (row != null && row.IsActiveRow)
			{
				Rectangle r = this.RectInsideBorders;
				int h = Math.Min(6, r.Width / 2);
				Point[] points = { new Point(r.Left + 1, r.Top + r.Height / 2 - h), new Point(r.Left + 1 + h, r.Top + r.Height / 2), new Point(r.Left + 1, r.Top + r.Height / 2 + h) };
				using (SolidBrush b = new SolidBrush(SystemColors.ControlText))
					drawParams.Graphics.FillPolygon(b, points);
			}
		}

	}

	/// <summary>Stand-in: a cell: it hosts the element that its editor makes to show the value.</summary>
	public class CellUIElement : GridUIElementBase
	{
		private UltraGridCell cell;

		internal CellUIElement(UIElement parent, UltraGridCell cell) : base(parent)
		{
			this.cell = cell;
			this.PrimaryContext = cell;
		}

		public UltraGridCell Cell { get { return this.cell; } }
		public UltraGridColumn Column { get { return this.cell.Column; } }
		public UltraGridRow Row { get { return this.cell.Row; } }

		public override object GetContext(Type type, bool checkParentElementContexts)
		{
			if (type == typeof(UltraGridColumn))
				return this.cell.Column;
			if (type == typeof(UltraGridRow))
				return this.cell.Row;
			if (type == typeof(UltraGridBand))
				return this.cell.Band;
			return base.GetContext(type, checkParentElementContexts);
		}

		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				UltraGrid grid = this.Grid;
				UIElementBorderStyle s = grid == null ? UIElementBorderStyle.Default : grid.DisplayLayout.Override.BorderStyleCell;
				return s == UIElementBorderStyle.Default ? UIElementBorderStyle.Solid : s;
			}
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.Grid.ResolveCellAppearance(this.cell, ref appearance, ref requestedProps);
		}

		/// <summary>Shows the value through the editor's element, or as text when the editor makes none.</summary>
		protected override void CreateChildElements()
		{
			UIElementsCollection old = this.childElementsCollection;
			this.childElementsCollection = null;
			UltraGrid grid = this.Grid;
			EmbeddableEditorBase editor = this.cell.EditorResolved;
			EmbeddableUIElementBase previous = null;
			if (old != null)
				foreach (UIElement e in old)
					if (e is EmbeddableUIElementBase)
						previous = (EmbeddableUIElementBase)e;
			EmbeddableUIElementBase element = null;
			if (editor != null && grid != null)
			{
				bool editing = this.cell.IsInEditMode;
				element = editor.GetEmbeddableElement(this, grid.EditorOwner, this.cell, editing, editing, false, false, previous);
			}
			if (element != null)
			{
				element.Rect = this.RectInsideBorders;
				this.ChildElements.Add(element);
			}
		}

	}

	/// <summary>Stand-in: a cell shown merged with the cell above it (same value): it draws no text of its own.</summary>
	public class MergedCellUIElement : CellUIElement
	{
		internal MergedCellUIElement(UIElement parent, UltraGridCell cell) : base(parent, cell) { }

		public override Border3DSide BorderSides { get { return Border3DSide.Left | Border3DSide.Right | Border3DSide.Bottom; } }

		protected override void CreateChildElements()
		{
			if (this.Cell.IsInEditMode)
				base.CreateChildElements();
			else
				this.childElementsCollection = null;
		}
	}
}
