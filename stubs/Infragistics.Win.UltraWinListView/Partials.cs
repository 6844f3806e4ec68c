// Stand-in for members of the list view component's metrics, scroll manager and item that its partial source calls
// but does not hold (Infragistics.Win.UltraWinListView): the item container size, the scroll position check, and the
// ItemNavigator that finds where an item lies in the scrolled content.
using System;
using System.Drawing;

namespace Infragistics.Win.UltraWinListView
{
	internal partial class ControlMetrics
	{
		/// <summary>
		/// The size of all the visible items laid out in the current view; kept until DirtyContainerSize.
		/// </summary>
		public Size ItemContainerSize
		{
			get
			{
				if (this.containerSize.IsEmpty)
				{
					VisibleItemsCollection items = this.listView.VisibleItems;
					this.containerSize = this.listView.IsViewIconic ? this.GetContainerSizeIconic(items) : this.GetContainerSizeList(items);
				}
				return this.containerSize;
			}
		}
	}

	internal partial class UltraListViewScrollManager
	{
		/// <summary>
		/// Recalculates the scroll bars when dirty and keeps the scroll position within them.
		/// </summary>
		private void VerifyScrollPosition()
		{
			if (!this.isDirty)
				return;
			this.RecalculateMetrics();
			this.VerifyScrollValue();
			if (this.hScrollBar != null)
				this.scrollPosition.X = this.hScrollBar.Value;
			if (this.vScrollBar != null)
				this.scrollPosition.Y = this.vScrollBar.Value;
		}
	}

	/// <summary>
	/// Finds an item's place in the scrolled content of its list view: a row in the List and Details views,
	/// a cell of the icon grid in the iconic views.
	/// </summary>
	internal class ItemNavigator
	{
		private UltraListViewItem item;

		internal ItemNavigator(UltraListViewItem item)
		{
			this.item = item;
		}

		public Point Location
		{
			get
			{
				UltraListView listView = this.item.Control;
				int index = listView.VisibleItems.IndexOf(this.item);
				if (index < 0)
					return Point.Empty;
				ItemSettingsResolved settings = listView.ItemSettingsResolved;
				if (listView.IsViewIconic)
				{
					Size itemSize = settings.GetItemSizeIconic(true);
					Size container = listView.Metrics.ItemContainerSize;
					if (settings.Alignment == ItemAlignment.LeftToRight)
					{
						int perRow = Math.Max(1, itemSize.Width > 0 ? container.Width / itemSize.Width : 1);
						return new Point((index % perRow) * itemSize.Width, (index / perRow) * itemSize.Height);
					}
					int perColumn = Math.Max(1, itemSize.Height > 0 ? container.Height / itemSize.Height : 1);
					return new Point((index / perColumn) * itemSize.Width, (index % perColumn) * itemSize.Height);
				}
				int itemHeight = listView.ItemMetrics.ItemHeightList;
				if (settings.IsMultiColumnList)
				{
					int perColumn = Math.Max(1, itemHeight > 0 ? listView.Metrics.ItemViewableAreaSize.Height / itemHeight : 1);
					return new Point((index / perColumn) * settings.ColumnWidthList, (index % perColumn) * itemHeight);
				}
				return new Point(0, index * itemHeight);
			}
		}
	}
}
