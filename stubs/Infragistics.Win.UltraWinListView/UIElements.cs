// Stand-in for the list view component's inner UI elements (Infragistics.Win.UltraWinListView): the item, group and
// column header containers and the item and column header elements, which the partial source's UltraListViewUIElement,
// UltraListViewItem and UltraListViewColumnBase name but the source does not hold. The control paints itself
// plainly, so these elements only mark out their areas and answer for the item or column they stand for.
using System;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinListView
{
	public class UltraListViewColumnHeaderAreaUIElement : UIElement
	{
		public UltraListViewColumnHeaderAreaUIElement(UIElement parent) : base(parent) { }
	}

	public class UltraListViewGroupContainerUIElement : UIElement
	{
		public UltraListViewGroupContainerUIElement(UIElement parent) : base(parent) { }
	}

	public class UltraListViewItemContainerUIElement : UIElement
	{
		public UltraListViewItemContainerUIElement(UIElement parent) : base(parent) { }

		/// <summary>
		/// Marks the elements of the given items for redrawing; true when one was found.
		/// </summary>
		internal bool DirtyAssociatedItemElements(UltraListViewItem[] items, bool invalidate)
		{
			bool found = false;
			foreach (UIElement child in this.ChildElements)
			{
				UltraListViewItemUIElement itemElement = child as UltraListViewItemUIElement;
				if (itemElement != null && Array.IndexOf(items, itemElement.Item) >= 0)
				{
					itemElement.DirtyChildElements(invalidate);
					found = true;
				}
			}
			return found;
		}
	}

	public class UltraListViewItemUIElement : UIElement
	{
		private UltraListViewItem item;

		public UltraListViewItemUIElement(UIElement parent, UltraListViewItem item) : base(parent)
		{
			this.item = item;
			this.PrimaryContext = item;
		}

		public UltraListViewItem Item { get { return this.item; } }

		/// <summary>
		/// True while the mouse is over the item's element.
		/// </summary>
		public bool IsHotTracking
		{
			get
			{
				ControlUIElementBase controlElement = this.ControlElement;
				UIElement entered = controlElement == null ? null : controlElement.LastElementEntered;
				while (entered != null)
				{
					if (entered == this)
						return true;
					entered = entered.Parent;
				}
				return false;
			}
		}

		/// <summary>
		/// The accessible object of the visible item before (up, left) or after (down, right) this one.
		/// </summary>
		internal AccessibleObject Navigate(AccessibleNavigation navdir)
		{
			UltraListView listView = this.item.Control;
			if (listView == null)
				return null;
			VisibleItemsCollection items = listView.VisibleItems;
			int index = items.IndexOf(this.item);
			if (navdir == AccessibleNavigation.Up || navdir == AccessibleNavigation.Left)
				index--;
			else if (navdir == AccessibleNavigation.Down || navdir == AccessibleNavigation.Right)
				index++;
			else
				return null;
			return index >= 0 && index < items.Count ? items[index].AccessibilityObject : null;
		}

		/// <summary>
		/// The editor's element for the item's value, when one has been made.
		/// </summary>
		public EmbeddableUIElementBase ItemEmbeddableElement
		{
			get { return this.GetDescendant(typeof(EmbeddableUIElementBase)) as EmbeddableUIElementBase; }
		}
	}

	public class UltraListViewColumnHeaderUIElement : UIElement
	{
		private UltraListViewColumnBase column;

		public UltraListViewColumnHeaderUIElement(UIElement parent, UltraListViewColumnBase column) : base(parent)
		{
			this.column = column;
			this.PrimaryContext = column;
		}

		public UltraListViewColumnBase Column { get { return this.column; } }

		/// <summary>
		/// The accessible object of the visible column header left or right of this one; down goes
		/// to the first visible item.
		/// </summary>
		internal AccessibleObject Navigate(AccessibleNavigation navdir)
		{
			UltraListView listView = this.column.Control;
			if (listView == null)
				return null;
			if (navdir == AccessibleNavigation.Down)
			{
				VisibleItemsCollection items = listView.VisibleItems;
				return items.Count > 0 ? items[0].AccessibilityObject : null;
			}
			VisibleColumnsCollection columns = listView.VisibleColumns;
			int index = columns.IndexOf(this.column);
			if (navdir == AccessibleNavigation.Left)
				index--;
			else if (navdir == AccessibleNavigation.Right)
				index++;
			else
				return null;
			return index >= 0 && index < columns.Count ? columns[index].AccessibilityObject : null;
		}
	}
}
