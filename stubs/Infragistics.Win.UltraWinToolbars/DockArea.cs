// Stand-in for the toolbars component's dock area control (UltraToolbarsDockArea) and its rows (DockRow), whose
// source the partial decompiled code does not hold: a control docked on one side of the form (or hosting a popup's
// or floating window's toolbar) that keeps its toolbars in rows, sizes itself to them and hands painting and mouse
// input to its UltraToolbarsDockAreaUIElement (first-commit code), which lays the toolbars out. When the manager or a
// tool dirties the area (a caption, image, display style or visibility changed), the area measures its rows again,
// sizes itself to them and has every element lay its children out anew.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>The row and column a toolbar was placed at in a dock area.</summary>
	internal struct RowCol
	{
		private int row;
		private int col;

		internal RowCol(int row, int col)
		{
			this.row = row;
			this.col = col;
		}

		internal int Row { get { return this.row; } }
		internal int Col { get { return this.col; } }
	}

	/// <summary>The control that hosts the docked toolbars of one side of the form.</summary>
	public partial class UltraToolbarsDockArea : UltraControlBase, IUltraControlElement
	{
		private MenuAgentBase menuAgent;
		private UltraToolbarsManager toolbarsManager;
		private DockedPosition dockedPosition = DockedPosition.Floating;
		private UltraToolbarsDockAreaUIElement mainElement;
		private ArrayList dockRows = new ArrayList();
		private int updateCount;

		/// <summary>A dock area for the designer (its position and manager are set next).</summary>
		public UltraToolbarsDockArea() : this(DockStyle.None) { }

		public UltraToolbarsDockArea(DockStyle dock)
		{
			this.Dock = dock;
			switch (dock)
			{
				case DockStyle.Top: this.dockedPosition = DockedPosition.Top; break;
				case DockStyle.Bottom: this.dockedPosition = DockedPosition.Bottom; break;
				case DockStyle.Left: this.dockedPosition = DockedPosition.Left; break;
				case DockStyle.Right: this.dockedPosition = DockedPosition.Right; break;
			}
		}

		internal UltraToolbarsDockArea(MenuAgentBase menuAgent) : this(DockStyle.None)
		{
			this.menuAgent = menuAgent;
		}

		/// <summary>The side of the form the area docks to (Floating for a popup's or floating window's area).</summary>
		public DockedPosition DockedPosition
		{
			get { return this.dockedPosition; }
			set
			{
				this.dockedPosition = value;
				switch (value)
				{
					case DockedPosition.Top: this.Dock = DockStyle.Top; break;
					case DockedPosition.Bottom: this.Dock = DockStyle.Bottom; break;
					case DockedPosition.Left: this.Dock = DockStyle.Left; break;
					case DockedPosition.Right: this.Dock = DockStyle.Right; break;
				}
				if (this.toolbarsManager != null && value != DockedPosition.Floating)
					this.toolbarsManager.DockAreaInitialized(this);
			}
		}

		/// <summary>The manager whose toolbars the area shows; a docked area registers itself with it.</summary>
		public UltraToolbarsManager ToolbarsManager
		{
			get { return this.toolbarsManager; }
			set
			{
				if (this.toolbarsManager == value)
					return;
				this.toolbarsManager = value;
				if (value != null && this.dockedPosition != DockedPosition.Floating)
					value.DockAreaInitialized(this);
			}
		}

		/// <summary>The menu agent whose drop-down hosts this area, if any.</summary>
		internal RibbonMenuAgentBase OwningMenuAgent { get { return this.menuAgent as RibbonMenuAgentBase; } }

		internal ArrayList DockRows { get { return this.dockRows; } }

		/// <summary>The root element of the area.</summary>
		public ControlUIElementBase MainUIElement
		{
			get
			{
				if (this.mainElement == null)
					this.mainElement = new UltraToolbarsDockAreaUIElement(this);
				return this.mainElement;
			}
		}

		internal ControlUIElementBase ControlElement { get { return this.MainUIElement; } }

		protected override ControlUIElementBase ControlUIElement { get { return this.MainUIElement; } }

		internal Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				StyleUtils.Role role;
				switch (this.dockedPosition)
				{
					case DockedPosition.Top: role = StyleUtils.Role.ToolbarDockAreaTop; break;
					case DockedPosition.Bottom: role = StyleUtils.Role.ToolbarDockAreaBottom; break;
					case DockedPosition.Left: role = StyleUtils.Role.ToolbarDockAreaLeft; break;
					case DockedPosition.Right: role = StyleUtils.Role.ToolbarDockAreaRight; break;
					default: role = StyleUtils.Role.ToolbarDockAreaFloating; break;
				}
				return StyleUtils.GetRole(this.toolbarsManager, role);
			}
		}

		/// <summary>How many toolbars the area holds.</summary>
		internal int ToolbarCount
		{
			get
			{
				int count = 0;
				foreach (DockRow row in this.dockRows)
					count += row.Toolbars.Count;
				return count;
			}
		}

		/// <summary>The toolbar at the given index, counting row by row.</summary>
		internal UltraToolbarBase GetToolbarAtIndex(int index)
		{
			foreach (DockRow row in this.dockRows)
			{
				if (index < row.Toolbars.Count)
					return (UltraToolbarBase)row.Toolbars[index];
				index -= row.Toolbars.Count;
			}
			throw new ArgumentOutOfRangeException("index");
		}

		/// <summary>Whether the area holds the merged main menu bar of an MDI parent.</summary>
		internal bool IsMdiParentMenuBarInDockArea
		{
			get
			{
				foreach (DockRow row in this.dockRows)
					foreach (object toolbar in row.Toolbars)
						if (toolbar is MdiParentMainMenuBar)
							return true;
				return false;
			}
		}

		/// <summary>Whether the manager's ribbon shows in this (top) area.</summary>
		internal bool IsRibbonVisibleInDockArea
		{
			get
			{
				return this.dockedPosition == DockedPosition.Top && this.toolbarsManager != null &&
					this.toolbarsManager.Ribbon != null && this.toolbarsManager.Ribbon.VisibleResolved;
			}
		}

		/// <summary>Whether no other docked control lies between this area and its side of the container.</summary>
		internal bool IsOutermostDockArea
		{
			get
			{
				Control parent = this.Parent;
				if (parent == null)
					return true;
				// Docked controls with a higher z-order index are docked first (outermost).
				int index = parent.Controls.GetChildIndex(this);
				for (int i = index + 1; i < parent.Controls.Count; i++)
					if (parent.Controls[i].Visible && parent.Controls[i].Dock == this.Dock)
						return false;
				return true;
			}
		}

		internal bool DisplayDesignerButtons { get; set; }
		internal bool OnlyShowToolbarListForTools { get; set; }

		/// <summary>Adds the toolbar at the given row and column (rows are made as needed).</summary>
		internal void AddToolbar(UltraToolbarBase toolbar, int row, int column)
		{
			this.RemoveFromRows(toolbar);
			while (this.dockRows.Count <= row)
				this.dockRows.Add(new DockRow(this));
			DockRow dockRow = (DockRow)this.dockRows[Math.Max(0, row)];
			dockRow.Toolbars.Insert(Math.Max(0, Math.Min(column, dockRow.Toolbars.Count)), toolbar);
			this.RefreshDockAreaSize();
		}

		/// <summary>Adds the toolbar at its last docked row and column, or on a new last row, and hands back where it went.</summary>
		internal RowCol AddToolbar(UltraToolbar toolbar, bool restoreOldPosition)
		{
			int row = restoreOldPosition ? Math.Max(0, toolbar.DockedRowInternal) : this.dockRows.Count;
			int column = restoreOldPosition ? Math.Max(0, toolbar.DockedColumnInternal) : 0;
			row = Math.Min(row, this.dockRows.Count);
			this.AddToolbar(toolbar, row, column);
			return new RowCol(row, ((DockRow)this.dockRows[row]).Toolbars.IndexOf(toolbar));
		}

		/// <summary>Takes the toolbar out of the area.</summary>
		internal void RemoveToolbar(UltraToolbarBase toolbar)
		{
			this.RemoveFromRows(toolbar);
			this.RefreshDockAreaSize();
		}

		/// <summary>Moves the toolbar to the row and column (alone on a new row when exclusive).</summary>
		internal void RepositionToolbar(UltraToolbar toolbar, int row, int column, bool exclusiveOnRow)
		{
			this.RemoveFromRows(toolbar);
			row = Math.Max(0, Math.Min(row, this.dockRows.Count));
			if (exclusiveOnRow && row < this.dockRows.Count && ((DockRow)this.dockRows[row]).Toolbars.Count > 0)
				this.dockRows.Insert(row, new DockRow(this));
			this.AddToolbar(toolbar, row, column);
		}

		private void RemoveFromRows(UltraToolbarBase toolbar)
		{
			for (int i = this.dockRows.Count - 1; i >= 0; i--)
			{
				DockRow row = (DockRow)this.dockRows[i];
				row.Toolbars.Remove(toolbar);
				if (row.Toolbars.Count == 0)
					this.dockRows.RemoveAt(i);
			}
		}

		internal void BeginUpdate() { this.updateCount++; }

		internal void EndUpdate(bool invalidate)
		{
			if (this.updateCount > 0)
				this.updateCount--;
			if (this.updateCount == 0)
			{
				this.RefreshDockAreaSize();
				if (invalidate)
					this.Invalidate();
			}
		}

		/// <summary>Measures the rows again (the sizes of their toolbars and tools may have changed: a caption, image,
		/// display style or visibility), sizes a docked area to them and rebuilds the element tree at the next paint.</summary>
		internal new void DirtyChildElements()
		{
			if (this.updateCount == 0 && this.dockedPosition != DockedPosition.Floating)
			{
				this.RefreshDockAreaSize();
				return;
			}
			foreach (DockRow row in this.dockRows)
				row.CalculateMetrics();
			this.DirtyElements();
		}

		/// <summary>Rebuilds the element tree at the next paint: every element lays its children out again, since a
		/// toolbar element that keeps its size (one filling its row) still has to place its tools anew.</summary>
		private void DirtyElements()
		{
			if (this.mainElement != null)
				DirtyElementTree(this.mainElement);
			this.Invalidate();
		}

		private static void DirtyElementTree(UIElement element)
		{
			element.DirtyChildElements(false);
			foreach (UIElement child in element.ChildElements)
				DirtyElementTree(child);
		}

		internal void AccessibilityNotifyClientsInternal(AccessibleEvents accEvent, int childID)
		{
			this.AccessibilityNotifyClients(accEvent, childID);
		}

		/// <summary>The accessible object of the toolbar before or after the given one in the area.</summary>
		internal AccessibleObject NavigateToolbar(UltraToolbarBase toolbar, AccessibleNavigation navdir)
		{
			int count = this.ToolbarCount;
			int index = -1;
			for (int i = 0; i < count; i++)
				if (this.GetToolbarAtIndex(i) == toolbar)
					index = i;
			switch (navdir)
			{
				case AccessibleNavigation.Next:
				case AccessibleNavigation.Down:
				case AccessibleNavigation.Right:
					index++;
					break;
				case AccessibleNavigation.Previous:
				case AccessibleNavigation.Up:
				case AccessibleNavigation.Left:
					index--;
					break;
				default:
					return null;
			}
			return index >= 0 && index < count ? this.GetToolbarAtIndex(index).AccessibilityObject : null;
		}

		/// <summary>Parents the controls of the area's control container tools to the area (or gives them up).</summary>
		internal void ReparentContainedControls(bool takeOwnership)
		{
			foreach (DockRow row in this.dockRows)
				foreach (UltraToolbarBase toolbar in row.Toolbars)
					this.ReparentContainedControls(toolbar, takeOwnership);
		}

		/// <summary>Parents the controls of the owner's control container tools to the area (or gives them up).</summary>
		internal void ReparentContainedControls(Infragistics.Shared.KeyedSubObjectBase owner, bool takeOwnership)
		{
			ToolsCollectionBase tools = null;
			if (owner is UltraToolbarBase)
				tools = ((UltraToolbarBase)owner).Tools;
			else if (owner is RibbonTab)
			{
				foreach (RibbonGroup group in ((RibbonTab)owner).Groups)
					this.ReparentContainedControls(group, takeOwnership);
				return;
			}
			else if (owner is RibbonGroup)
				tools = ((RibbonGroup)owner).Tools;
			if (tools == null)
				return;
			foreach (ToolBase tool in tools)
			{
				ControlContainerTool containerTool = tool as ControlContainerTool;
				if (containerTool == null || containerTool.Control == null)
					continue;
				if (takeOwnership)
					containerTool.Control.Parent = this;
				else if (containerTool.Control.Parent == this)
					containerTool.Control.Parent = null;
			}
		}

		/// <summary>Whether the area's element shows a resizing strip at its top (or bottom).</summary>
		internal bool ContainsResizingArea(bool top)
		{
			if (this.mainElement == null)
				return false;
			foreach (UIElement element in this.mainElement.ChildElements)
			{
				UltraToolbarsDockAreaResizeUIElement resize = element as UltraToolbarsDockAreaResizeUIElement;
				if (resize != null && resize.IsTop == top)
					return true;
			}
			return false;
		}

		/// <summary>Forgets the cached row positions so that they are measured again.</summary>
		internal void ClearLocationSnaphot()
		{
			this.DirtyChildElements();
		}

		/// <summary>Paints what is pending now.</summary>
		internal void CachePaint()
		{
			if (this.IsHandleCreated)
				this.Update();
		}

		internal void InvalidateNonClientAreas()
		{
			this.Invalidate(true);
		}

		internal void OnBeginCustomizing() { this.DirtyChildElements(); }

		internal void OnEndCustomizing() { this.DirtyChildElements(); }

		/// <summary>The row a toolbar dragged to the point (in area coordinates) would go to; rows.Count for a new row
		/// past the last. A toolbar alone on its row that is dragged off it leaves the row (items removed).</summary>
		internal int DockRowIndexFromDragPoint(Point point, UltraToolbar toolbar, int currentRow, out bool wasItemsRemoved)
		{
			wasItemsRemoved = false;
			bool vertical = this.dockedPosition == DockedPosition.Left || this.dockedPosition == DockedPosition.Right;
			int position = vertical ? point.X : point.Y;
			if (position < 0)
				return -1;
			int offset = 0;
			for (int i = 0; i < this.dockRows.Count; i++)
			{
				DockRow row = (DockRow)this.dockRows[i];
				offset += row.CachedLogicalHeight;
				if (position < offset)
				{
					if (i != currentRow && currentRow >= 0 && currentRow < this.dockRows.Count &&
						((DockRow)this.dockRows[currentRow]).Toolbars.Count == 1 && ((DockRow)this.dockRows[currentRow]).Toolbars.Contains(toolbar))
						wasItemsRemoved = true;
					return i;
				}
			}
			return this.dockRows.Count;
		}

		/// <summary>The column (position in the row) a toolbar dropped at the screen point would take.</summary>
		internal int DockColumnIndexFromDragPoint(UltraToolbar toolbar, Point screenPoint, int row, int oldRow, int oldColumn)
		{
			if (row < 0 || row >= this.dockRows.Count)
				return 0;
			Point point = this.PointToClient(screenPoint);
			bool vertical = this.dockedPosition == DockedPosition.Left || this.dockedPosition == DockedPosition.Right;
			int position = vertical ? point.Y : point.X;
			DockRow dockRow = (DockRow)this.dockRows[row];
			Rectangle[] positions = dockRow.CachedToolbarPositions;
			int column = 0;
			for (int i = 0; i < dockRow.Toolbars.Count && i < positions.Length; i++)
			{
				if (dockRow.Toolbars[i] == toolbar)
					continue;
				if ((vertical ? positions[i].Top : positions[i].Left) < position)
					column++;
			}
			return column;
		}

		/// <summary>Sizes the area to its rows: the sum of their heights (widths for a side area).</summary>
		internal void RefreshDockAreaSize()
		{
			if (this.updateCount > 0 || this.dockedPosition == DockedPosition.Floating)
				return;
			bool vertical = this.dockedPosition == DockedPosition.Left || this.dockedPosition == DockedPosition.Right;
			int extent = 0;
			foreach (DockRow row in this.dockRows)
			{
				row.CalculateMetrics();
				extent += row.CachedLogicalHeight;
			}
			if (vertical)
				this.Width = extent;
			else
				this.Height = extent;
			this.DirtyElements();
		}
	}
}

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>One row of toolbars in a dock area.</summary>
	internal partial class DockRow
	{
		private int cachedLogicalHeight;
		private Rectangle[] cachedToolbarPositions = new Rectangle[0];

		/// <summary>The space kept around the toolbars of the row.</summary>
		internal int Padding { get { return 2; } }

		/// <summary>The row's height (its width in a side area) from the last CalculateMetrics.</summary>
		internal int CachedLogicalHeight { get { return this.cachedLogicalHeight; } }

		/// <summary>Where each toolbar of the row sits, in row coordinates, from the last CalculateMetrics; one entry more
		/// than the toolbars, on the last one's line, as the manager walks all entries but the last.</summary>
		internal Rectangle[] CachedToolbarPositions { get { return this.cachedToolbarPositions; } }

		/// <summary>Places the visible toolbars one after another along the row, each at its own size; the row is as
		/// high as its highest toolbar plus the padding.</summary>
		internal void CalculateMetrics()
		{
			bool vertical = this.dockArea.DockedPosition == DockedPosition.Left || this.dockArea.DockedPosition == DockedPosition.Right;
			Rectangle[] positions = new Rectangle[this.toolbars.Count + 1];
			int offset = 0, height = 0;
			for (int i = 0; i < this.toolbars.Count; i++)
			{
				UltraToolbarBase toolbar = (UltraToolbarBase)this.toolbars[i];
				if (!toolbar.VisibleResolved)
					continue;
				Size size = toolbar.GetMetrics(vertical ? new Size(0, this.dockArea.Height) : new Size(this.dockArea.Width, 0), Size.Empty).Size;
				if (vertical)
				{
					positions[i] = new Rectangle(0, offset, size.Width, size.Height);
					offset += size.Height;
					height = Math.Max(height, size.Width);
				}
				else
				{
					positions[i] = new Rectangle(offset, 0, size.Width, size.Height);
					offset += size.Width;
					height = Math.Max(height, size.Height);
				}
			}
			if (this.toolbars.Count > 0)
				positions[this.toolbars.Count] = positions[this.toolbars.Count - 1];
			this.cachedToolbarPositions = positions;
			this.cachedLogicalHeight = height == 0 ? 0 : height + this.Padding;
		}
	}

	partial class UltraToolbarBase
	{
		private ToolsCollection tools;
		private AccessibleObject accessibilityObject;

		/// <summary>The tools on the toolbar.</summary>
		public ToolsCollection Tools
		{
			get
			{
				if (this.tools == null)
					this.tools = new ToolsCollection(this);
				return this.tools;
			}
		}

		internal bool VisibleResolved { get { return this.VisibleResolvedInternal; } }

		internal AccessibleObject AccessibilityObject
		{
			get
			{
				if (this.accessibilityObject == null)
					this.accessibilityObject = new ToolbarAccessibleObject(this);
				return this.accessibilityObject;
			}
		}

		/// <summary>The toolbar's size with its visible tools laid side by side (stacked when vertical): each tool at its
		/// own size, after the grab handle, with two pixels of padding on each side. The rectangle starts at the origin.</summary>
		internal Rectangle GetMetrics(Size availableSize, Size minimumSize)
		{
			bool vertical = this.IsVertical;
			int along = this.GrabHandleWidth, across = 0;
			foreach (ToolBase tool in this.Tools)
			{
				if (!tool.VisibleResolved)
					continue;
				Size size = tool.CalculateLogicalSizeOfToolInstance();
				along += vertical ? size.Height : size.Width;
				across = Math.Max(across, vertical ? size.Width : size.Height);
			}
			Size result = vertical ? new Size(across + 4, along + 4) : new Size(along + 4, across + 4);
			return new Rectangle(Point.Empty, new Size(Math.Max(result.Width, minimumSize.Width), Math.Max(result.Height, minimumSize.Height)));
		}
	}
}
