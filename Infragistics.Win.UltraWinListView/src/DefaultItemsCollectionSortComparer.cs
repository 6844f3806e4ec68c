using System;

using System.Collections;





namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Sort comparer for the list view's items; the column and its sort direction are read once,
	/// when the comparer is built.
	/// </summary>
	internal class DefaultItemsCollectionSortComparer : IComparer
	{


		private UltraListView listView = null;

		private UltraListViewColumnBase sortColumn = null;

		internal DefaultItemsCollectionSortComparer( UltraListView listView )
		{
			this.listView = listView;
			// The sort column is captured here, so a comparer built before the list view's
			// SortColumn changes keeps sorting by the old column.
			this.sortColumn = listView.SortColumn;
		}



		int IComparer.Compare(object x, object y)
		{
			int result = 0;

			// A comparer set on the column takes over the whole comparison, but its result is
			// still reversed below for a descending sort.
			IComparer colComparer = this.sortColumn.SortComparer;

			if (colComparer != null)
			{
				result = colComparer.Compare(x,y);
			}
			else
			{
				UltraListViewItem x_item = x as UltraListViewItem;
				UltraListViewItem y_item = y as UltraListViewItem;

				// Two nulls, or the same item twice, count as equal. A null or non-item sorts
				// before any item.
				if (x_item == y_item)
					return 0;

				if (x_item == null)
					return -1;
				
				if (y_item == null)
					return 1;

				UltraListViewSubItemColumn subItemCol = this.sortColumn as UltraListViewSubItemColumn;

				// The editor comes from the sort column's resolved settings even when the editor
				// owner comes from the item settings.
				EmbeddableEditorBase editor = this.sortColumn.SettingsResolved.Editor;

				// The subItemCol is only populated when a sub item column is used as the SortColumn.
				// Otherwise the editor owner of the item settings is used.
				//
				EmbeddableEditorOwnerBase editorOwner = null;
				if (subItemCol == null)
					editorOwner = listView.ItemSettings.EditorOwner;
				else
					editorOwner = subItemCol.EditorOwner;


				// Use the data value directly instead of converting it to text first.
				object x_value = (subItemCol != null) ? x_item.GetSubItemValue(subItemCol) : x_item.Value;
				object y_value = (subItemCol != null) ? y_item.GetSubItemValue(subItemCol) : y_item.Value;

				// Whether the editor compares by value is asked of the x item only, and the answer
				// is used for both items.
				bool comparesByValue = editor.ComparesByValue(editorOwner, x_item);
				// If the editor doesn't compare by value,
				// or if the data types are different,
				// then convert the value to text first.
				if (!comparesByValue ||
					(x_value != null
					&& y_value != null
					&& x_value.GetType() != y_value.GetType()))
				{
					// Both values are turned into text together, so CompareTo never sees two
					// different types. For example, an int 5 and a string "5" are compared as "5"
					// and "5".
					x_value = editor.DataValueToText(x_value, editorOwner, x_item);
					y_value = editor.DataValueToText(y_value, editorOwner, y_item);
				}


				// Only x has to be IComparable. CompareTo is passed y as it is, so y may be null
				// or a different type.
				if (x_value is IComparable)
				{
					result = ((IComparable)x_value).CompareTo(y_value);
				}
				else
				{
					result = UltraListViewItemsCollection.DefaultCompare( x_value, y_value );

				}
			}

			// Reversing the sign gives a descending sort. This also applies to results from a
			// custom column comparer.
			if ( this.sortColumn.Sorting == Sorting.Descending )
				result *= -1;

			return result;
		}


	}
}
