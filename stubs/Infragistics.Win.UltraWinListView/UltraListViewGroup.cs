// Stand-in for the list view component's UltraListViewGroup (Infragistics.Win.UltraWinListView), which the partial
// source uses (UltraListViewItem.Group, the visible-items collections, GroupMetrics) but does not hold. A group has a
// key and a header text; its items are the list view's items assigned to it.
using System;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinListView
{
	public class UltraListViewGroup : KeyedSubObjectBase
	{
		private UltraListViewGroupsCollection parentCollection;
		private string text;
		private bool visible = true;
		private bool headerVisible = true;
		private int itemsCollectionVersion;
		private int itemsSortCollectionVersion = -1;
		private GroupVisibleItemsCollection visibleItems;
		private UltraListViewItemsSubsetCollection items;

		internal UltraListViewGroup(UltraListViewGroupsCollection parentCollection, string key, string text) : base(key)
		{
			this.parentCollection = parentCollection;
			this.text = text;
		}

		/// <summary>
		/// The list view of the groups collection, or null once the group has been removed.
		/// </summary>
		public UltraListView Control
		{
			get { return this.parentCollection == null ? null : this.parentCollection.Control; }
		}

		public string Text
		{
			get { return this.text; }
			set
			{
				if (value != this.text)
				{
					this.text = value;
					this.NotifyPropChange(PropertyIds.Text);
				}
			}
		}

		public bool Visible
		{
			get { return this.visible; }
			set
			{
				if (value != this.visible)
				{
					this.visible = value;
					this.NotifyPropChange(PropertyIds.Visible);
				}
			}
		}

		public UltraListViewItemsSubsetCollection Items
		{
			get
			{
				if (this.items == null)
					this.items = new UltraListViewItemsSubsetCollection(this);
				return this.items;
			}
		}

		internal bool VisibleResolved
		{
			get { return this.visible; }
		}

		internal bool HeaderVisibleResolved
		{
			get { return this.headerVisible; }
		}

		/// <summary>
		/// No header margins are set in this program.
		/// </summary>
		internal int HeaderMarginsTotalHeightResolved
		{
			get { return 0; }
		}

		internal GroupVisibleItemsCollection VisibleItems
		{
			get
			{
				if (this.visibleItems == null)
					this.visibleItems = new GroupVisibleItemsCollection(this);
				this.visibleItems.VerifyCollection();
				UltraListView control = this.Control;
				if (control != null)
					this.itemsSortCollectionVersion = control.versionNumberManager.GroupItemsSortCollectionVersion;
				return this.visibleItems;
			}
		}

		/// <summary>
		/// The control's group sort version when the group's visible items were last built.
		/// </summary>
		internal int ItemsSortCollectionVersion
		{
			get { return this.itemsSortCollectionVersion; }
		}

		internal void DirtyItemsCollectionVersionNumber()
		{
			this.itemsCollectionVersion++;
			if (this.visibleItems != null)
				this.visibleItems.IsDirty = true;
			UltraListView control = this.Control;
			if (control != null)
				control.OnItemsCollectionChanged();
		}

		internal void OnRemoved()
		{
			UltraListView control = this.Control;
			if (control != null)
			{
				foreach (UltraListViewItem item in control.Items)
				{
					if (item.Group == this)
						item.ClearGroup();
				}
			}
			this.parentCollection = null;
		}
	}
}
