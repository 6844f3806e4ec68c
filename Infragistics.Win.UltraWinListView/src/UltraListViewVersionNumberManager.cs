using System;

namespace Infragistics.Win.UltraWinListView
{
	#region UltraListViewVersionNumberManager Class

	/// <summary>
	/// Manages Version numbers for the listview
	/// </summary>
	internal class UltraListViewVersionNumberManager
	{
		/// <summary>
		/// The dirty sentinel used by items. Version numbers here are never left equal to it, so a
		/// stored number can always be told apart from "dirty".
		/// </summary>
		private static readonly int notUsedNumber = UltraListViewItemVersionNumbers.dirtyNumber;

		public int ItemTextSizeVersion				= 0;
		public int GroupItemsCollectionVersion		= 0;
		public int GroupItemsSortCollectionVersion	= 0;
		public int SubItemsCollectionVersion			= 0;

		/// <summary>
		/// Pausing the Collection Updates will suspend version number updates on the Item and Group collections.
		/// </summary>
		public bool SuspendCollectionUpdates = false;

		/// <summary>
		/// Constructor
		/// </summary>
		public UltraListViewVersionNumberManager()
		{
		}

		/// <summary>
		/// Dirties a Version number. Version number will be incremented.
		/// Accounts for switching to the sentinel NotDirty value.
		/// </summary>
		public void DirtyVersionNumber( ref int versionNumber )
		{
			// Account for overflow.
			#region Overflow
			if (versionNumber == int.MaxValue)
			{
				// Wraps explicitly rather than relying on unchecked overflow, so a checked build
				// cannot throw here.
				versionNumber = int.MinValue;
			} 
			else
			{
				// Dirty the Number
				versionNumber ++;
			}
			#endregion //Overflow

			// Account for switching back to dirty
			if (versionNumber == notUsedNumber)
			{
				// Skip over the sentinel so a freshly dirtied number never reads as the dirty
				// marker.
				versionNumber ++;
			}
		}

		/// <summary>
		/// Converts all VersionNumbers to Dirty
		/// </summary>
		public void DirtyAll()
		{
			// Each counter is bumped on its own, so any cached value compared against one of them
			// goes stale.
			this.DirtyVersionNumber(ref this.ItemTextSizeVersion);
			this.DirtyVersionNumber(ref this.GroupItemsCollectionVersion);
			this.DirtyVersionNumber(ref this.GroupItemsSortCollectionVersion);
			this.DirtyVersionNumber(ref this.SubItemsCollectionVersion);
		}
	}
	#endregion UltraListViewVersionNumberManager Class
}
