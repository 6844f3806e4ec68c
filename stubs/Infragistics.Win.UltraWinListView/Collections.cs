// Stand-in for the list view component's collections (Infragistics.Win.UltraWinListView): items, sub-items,
// sub-item columns, groups, the items of a group, and the selected and checked items. The partial source and the
// program (TalraBex.Dialogues dialogues, TalraBex.ControlLib UltraCheckedListView) use them but the source does not hold them. They hold their
// objects, keep keys unique, tell their members when they join or leave, and notify the list view of changes.
using System;
using System.Collections;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// The items of a list view.
	/// </summary>
	public class UltraListViewItemsCollection : KeyedSubObjectsCollectionBase
	{
		private UltraListView control;

		internal UltraListViewItemsCollection(UltraListView control)
		{
			this.control = control;
		}

		public UltraListView Control { get { return this.control; } }

		public override bool IsReadOnly { get { return false; } }

		public UltraListViewItem this[int index] { get { return (UltraListViewItem)this.GetItem(index); } }

		public UltraListViewItem this[string key] { get { return (UltraListViewItem)this.GetItem(key); } }

		/// <summary>
		/// Adds a new item with the key and value, and returns it.
		/// </summary>
		public UltraListViewItem Add(string key, object value)
		{
			UltraListViewItem item = new UltraListViewItem(this, key, value);
			this.Add(item);
			return item;
		}

		public int Add(UltraListViewItem item)
		{
			if (item == null)
				throw new ArgumentNullException("item");
			if (this.Contains(item))
				throw new ArgumentException("The item is already in the collection.", "item");
			int index = this.InternalAdd(item);
			item.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			item.InitCollection(this);
			item.InitializeSubItems();
			this.OnItemsChanged(PropertyIds.ItemAdded);
			return index;
		}

		public void AddRange(UltraListViewItem[] items)
		{
			foreach (UltraListViewItem item in items)
				this.Add(item);
		}

		public void Remove(UltraListViewItem item)
		{
			if (item == null || !this.Contains(item))
				return;
			item.OnRemoved();
			item.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			this.InternalRemove(item);
			this.OnItemsChanged(PropertyIds.ItemRemoved);
		}

		public void RemoveAt(int index)
		{
			this.Remove(this[index]);
		}

		public void Clear()
		{
			foreach (UltraListViewItem item in new ArrayList(this.List))
			{
				item.OnRemoved();
				item.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			}
			this.InternalClear();
			this.OnItemsChanged(PropertyIds.ItemsCollectionCleared);
		}

		/// <summary>
		/// Keeps the key lookup right when an item's key changes.
		/// </summary>
		internal void RegisterKey(string newKey, string oldKey, UltraListViewItem item)
		{
			if (newKey != null && newKey.Length > 0)
			{
				int index = this.IndexOf(newKey);
				if (index >= 0 && this.GetItem(index) != item)
					throw new ArgumentException("Key already exists: " + newKey);
			}
		}

		private void OnItemsChanged(PropertyIds propId)
		{
			if (this.control != null)
				this.control.OnItemsCollectionChanged();
			this.NotifyPropChange(propId);
		}

		/// <summary>
		/// A change of one of the items is passed on as a change of the collection.
		/// </summary>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			this.NotifyPropChange(PropertyIds.Items, propChange);
		}

		/// <summary>
		/// Puts the items in the order of the control's sort column, when one is sorted.
		/// </summary>
		internal void Sort()
		{
			if (this.control == null || this.control.SortColumn == null || this.Count < 2)
				return;
			ArrayList sorted = new ArrayList(this.List);
			sorted.Sort(new DefaultItemsCollectionSortComparer(this.control));
			this.List.Clear();
			this.List.AddRange(sorted);
			this.control.OnItemsCollectionChanged();
		}

		/// <summary>
		/// Orders values that are not comparable: nulls first, then by their text.
		/// </summary>
		internal static int DefaultCompare(object x, object y)
		{
			if (x == null)
				return y == null ? 0 : -1;
			if (y == null)
				return 1;
			return string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCulture);
		}
	}

	/// <summary>
	/// The items of a group: those items of the list view whose Group is the group, in the list view's order.
	/// </summary>
	public class UltraListViewItemsSubsetCollection : ICollection
	{
		private UltraListViewGroup group;

		internal UltraListViewItemsSubsetCollection(UltraListViewGroup group)
		{
			this.group = group;
		}

		private ArrayList GetList()
		{
			ArrayList list = new ArrayList();
			UltraListView control = this.group.Control;
			if (control != null)
			{
				foreach (UltraListViewItem item in control.Items)
				{
					if (item.Group == this.group)
						list.Add(item);
				}
			}
			return list;
		}

		public UltraListViewItem this[int index] { get { return (UltraListViewItem)this.GetList()[index]; } }

		public int Count { get { return this.GetList().Count; } }

		public bool IsSynchronized { get { return false; } }

		public object SyncRoot { get { return this; } }

		public void CopyTo(Array array, int index) { this.GetList().CopyTo(array, index); }

		public IEnumerator GetEnumerator() { return this.GetList().GetEnumerator(); }
	}

	/// <summary>
	/// The sub-items of an item, one for each sub-item column that has a value.
	/// </summary>
	public class UltraListViewSubItemsCollection : SubObjectsCollectionBase
	{
		private UltraListViewItem item;
		private Hashtable byColumn = new Hashtable();

		internal UltraListViewSubItemsCollection(UltraListViewItem item)
		{
			this.item = item;
		}

		public override bool IsReadOnly { get { return false; } }

		/// <summary>
		/// The item's sub-item for the column, made when first asked for.
		/// </summary>
		public UltraListViewSubItem this[UltraListViewSubItemColumn column]
		{
			get
			{
				UltraListViewSubItem subItem = (UltraListViewSubItem)this.byColumn[column];
				if (subItem == null)
				{
					subItem = new UltraListViewSubItem();
					subItem.Initialize(this.item, column);
					this.AddHelper(subItem, column, true);
				}
				return subItem;
			}
		}

		public UltraListViewSubItem this[int index]
		{
			get
			{
				UltraListView control = this.item.Control;
				if (control == null)
					return (UltraListViewSubItem)this.GetItem(index);
				return this[control.SubItemColumns[index]];
			}
		}

		public UltraListViewSubItem this[string columnKey]
		{
			get
			{
				UltraListView control = this.item.Control;
				return control == null ? null : this[control.SubItemColumns[columnKey]];
			}
		}

		internal bool HasSubItem(UltraListViewSubItemColumn column)
		{
			return column != null && this.byColumn.ContainsKey(column);
		}

		internal ArrayList GetList()
		{
			return this.List;
		}

		internal void InitParentItem(UltraListViewItem item)
		{
			this.item = item;
		}

		internal void AddHelper(UltraListViewSubItem subItem, UltraListViewSubItemColumn column, bool notify)
		{
			if (column != null)
			{
				if (this.byColumn.ContainsKey(column))
					this.InternalRemove(this.byColumn[column]);
				this.byColumn[column] = subItem;
			}
			this.InternalAdd(subItem);
			subItem.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			if (notify)
				this.NotifyPropChange(PropertyIds.SubItems);
		}

		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			this.NotifyPropChange(PropertyIds.SubItems, propChange);
		}

		public void CopyTo(UltraListViewSubItem[] array, int index)
		{
			this.List.CopyTo(array, index);
		}

		public override bool ShouldSerialize()
		{
			foreach (UltraListViewSubItem subItem in this.List)
			{
				if (subItem.ShouldSerialize())
					return true;
			}
			return false;
		}

		public override void Reset()
		{
			foreach (UltraListViewSubItem subItem in this.List)
				subItem.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			this.InternalClear();
			this.byColumn.Clear();
		}
	}

	/// <summary>
	/// The sub-item columns of a list view.
	/// </summary>
	public class UltraListViewSubItemColumnsCollection : KeyedSubObjectsCollectionBase
	{
		private UltraListView control;

		internal UltraListViewSubItemColumnsCollection(UltraListView control)
		{
			this.control = control;
		}

		public UltraListView Control { get { return this.control; } }

		public override bool IsReadOnly { get { return false; } }

		public UltraListViewSubItemColumn this[int index] { get { return (UltraListViewSubItemColumn)this.GetItem(index); } }

		public UltraListViewSubItemColumn this[string key] { get { return (UltraListViewSubItemColumn)this.GetItem(key); } }

		public UltraListViewSubItemColumn Add(string key)
		{
			UltraListViewSubItemColumn column = new UltraListViewSubItemColumn(this, key);
			this.InternalAdd(column);
			this.OnColumnsChanged(PropertyIds.SubItemColumnAdded);
			return column;
		}

		public void Remove(UltraListViewSubItemColumn column)
		{
			this.InternalRemove(column);
			this.OnColumnsChanged(PropertyIds.SubItemColumnRemoved);
		}

		public void Clear()
		{
			this.InternalClear();
			this.OnColumnsChanged(PropertyIds.SubItemColumnsCollectionCleared);
		}

		private void OnColumnsChanged(PropertyIds propId)
		{
			if (this.control != null)
				this.control.OnColumnsCollectionChanged();
			this.NotifyPropChange(propId);
		}
	}

	/// <summary>
	/// The groups of a list view.
	/// </summary>
	public class UltraListViewGroupsCollection : KeyedSubObjectsCollectionBase
	{
		private UltraListView control;

		internal UltraListViewGroupsCollection(UltraListView control)
		{
			this.control = control;
		}

		public UltraListView Control { get { return this.control; } }

		public override bool IsReadOnly { get { return false; } }

		public UltraListViewGroup this[int index] { get { return (UltraListViewGroup)this.GetItem(index); } }

		public UltraListViewGroup this[string key] { get { return (UltraListViewGroup)this.GetItem(key); } }

		public UltraListViewGroup Add(string key, string text)
		{
			UltraListViewGroup group = new UltraListViewGroup(this, key, text);
			this.InternalAdd(group);
			this.OnGroupsChanged(PropertyIds.GroupAdded);
			return group;
		}

		public void Remove(UltraListViewGroup group)
		{
			if (!this.Contains(group))
				return;
			this.InternalRemove(group);
			group.OnRemoved();
			this.OnGroupsChanged(PropertyIds.GroupRemoved);
		}

		public void Clear()
		{
			foreach (UltraListViewGroup group in new ArrayList(this.List))
				group.OnRemoved();
			this.InternalClear();
			this.OnGroupsChanged(PropertyIds.GroupsCollectionCleared);
		}

		private void OnGroupsChanged(PropertyIds propId)
		{
			if (this.control != null)
				this.control.OnItemsCollectionChanged();
			this.NotifyPropChange(propId);
		}
	}

	/// <summary>
	/// The selected items of a list view, or a selection being proposed to it.
	/// </summary>
	public class UltraListViewSelectedItemsCollection : ICollection
	{
		private UltraListView listView;
		private bool isControlSelection;
		private ArrayList list = new ArrayList();

		/// <summary>
		/// A selection of the list view's items; isControlSelection is true for the control's own SelectedItems.
		/// </summary>
		internal UltraListViewSelectedItemsCollection(UltraListView listView, bool isControlSelection)
		{
			this.listView = listView;
			this.isControlSelection = isControlSelection;
		}

		public UltraListViewItem this[int index] { get { return (UltraListViewItem)this.list[index]; } }

		public int Count { get { return this.list.Count; } }

		public bool Contains(UltraListViewItem item) { return this.list.Contains(item); }

		internal void Add(UltraListViewItem item)
		{
			if (!this.list.Contains(item))
				this.list.Add(item);
		}

		internal void Remove(UltraListViewItem item) { this.list.Remove(item); }

		internal void Clear() { this.list.Clear(); }

		internal void InitializeFrom(UltraListViewSelectedItemsCollection source)
		{
			this.list.Clear();
			this.list.AddRange(source.list);
		}

		public void CopyTo(UltraListViewItem[] array, int index) { this.list.CopyTo(array, index); }

		void ICollection.CopyTo(Array array, int index) { this.list.CopyTo(array, index); }

		public bool IsSynchronized { get { return false; } }

		public object SyncRoot { get { return this; } }

		public IEnumerator GetEnumerator() { return this.list.GetEnumerator(); }
	}

	/// <summary>
	/// The items of a list view whose CheckState is Checked, in the list view's order. It is built again
	/// from the items when it has been marked dirty.
	/// </summary>
	public class UltraListViewCheckedItemsCollection : ICollection
	{
		private UltraListView control;
		private ArrayList list = new ArrayList();
		private bool isDirty = true;

		internal UltraListViewCheckedItemsCollection(UltraListView control)
		{
			this.control = control;
		}

		internal bool IsDirty
		{
			get { return this.isDirty; }
			set { this.isDirty = value; }
		}

		private ArrayList List
		{
			get
			{
				if (this.isDirty)
				{
					this.list.Clear();
					foreach (UltraListViewItem item in this.control.Items)
					{
						if (item.CheckState == System.Windows.Forms.CheckState.Checked)
							this.list.Add(item);
					}
					this.isDirty = false;
				}
				return this.list;
			}
		}

		public UltraListViewItem this[int index] { get { return (UltraListViewItem)this.List[index]; } }

		public int Count { get { return this.List.Count; } }

		public bool Contains(UltraListViewItem item) { return this.List.Contains(item); }

		public void CopyTo(Array array, int index) { this.List.CopyTo(array, index); }

		public bool IsSynchronized { get { return false; } }

		public object SyncRoot { get { return this; } }

		public IEnumerator GetEnumerator() { return this.List.GetEnumerator(); }
	}
}
