// Stand-in for the event argument classes of the list view component (Infragistics.Win.UltraWinListView), which its
// partial source raises (UltraListViewItem, UltraListViewColumnBase, UltraListViewSelectionManager) and names in
// Delegates.cs but does not hold. Those raised carry what their raisers pass; the others are bare.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinListView
{
	public class ItemCheckStateChangingEventArgs : CancelEventArgs
	{
		private UltraListViewItem item;
		private CheckState newValue;

		public ItemCheckStateChangingEventArgs(UltraListViewItem item, CheckState newValue)
		{
			this.item = item;
			this.newValue = newValue;
		}

		public UltraListViewItem Item { get { return this.item; } }

		/// <summary>
		/// The check state the item takes; a handler may change it.
		/// </summary>
		public CheckState NewValue
		{
			get { return this.newValue; }
			set { this.newValue = value; }
		}
	}

	public class ItemCheckStateChangedEventArgs : EventArgs
	{
		private UltraListViewItem item;

		public ItemCheckStateChangedEventArgs(UltraListViewItem item)
		{
			this.item = item;
		}

		public UltraListViewItem Item { get { return this.item; } }
	}

	public class ItemSelectionChangingEventArgs : CancelEventArgs
	{
		private UltraListViewSelectedItemsCollection newSelection;

		public ItemSelectionChangingEventArgs(UltraListViewSelectedItemsCollection newSelection)
		{
			this.newSelection = newSelection;
		}

		public UltraListViewSelectedItemsCollection NewSelection { get { return this.newSelection; } }
	}

	public class ItemSelectionChangedEventArgs : EventArgs
	{
		private UltraListView listView;

		public ItemSelectionChangedEventArgs(UltraListView listView)
		{
			this.listView = listView;
		}

		public UltraListViewSelectedItemsCollection SelectedItems { get { return this.listView.SelectedItems; } }
	}

	public class ColumnSortingEventArgs : CancelEventArgs
	{
		private UltraListViewColumnBase column;
		private Sorting newValue;

		public ColumnSortingEventArgs(UltraListViewColumnBase column, Sorting newValue)
		{
			this.column = column;
			this.newValue = newValue;
		}

		public UltraListViewColumnBase Column { get { return this.column; } }

		public Sorting NewValue
		{
			get { return this.newValue; }
			set { this.newValue = value; }
		}
	}

	public class ColumnSortedEventArgs : EventArgs
	{
		private UltraListViewColumnBase column;

		public ColumnSortedEventArgs(UltraListViewColumnBase column)
		{
			this.column = column;
		}

		public UltraListViewColumnBase Column { get { return this.column; } }
	}

	public class ColumnResizedEventArgs : EventArgs
	{
		private UltraListViewColumnBase column;

		public ColumnResizedEventArgs(UltraListViewColumnBase column)
		{
			this.column = column;
		}

		public UltraListViewColumnBase Column { get { return this.column; } }
	}

	public class ColumnResizingEventArgs : CancelEventArgs { }
	public class ColumnMovingEventArgs : CancelEventArgs { }
	public class ColumnMovedEventArgs : EventArgs { }
	public class EditErrorEventArgs : EventArgs { }
	public class ItemActivatedEventArgs : EventArgs { }
	public class ItemActivatingEventArgs : CancelEventArgs { }
	public class ItemDoubleClickEventArgs : EventArgs { }
	public class ItemEnteredEditModeEventArgs : EventArgs { }
	public class ItemEnteringEditModeEventArgs : CancelEventArgs { }
	public class ItemExitedEditModeEventArgs : EventArgs { }
	public class ItemExitingEditModeEventArgs : CancelEventArgs { }
	public class ToolTipDisplayingEventArgs : CancelEventArgs { }
}
