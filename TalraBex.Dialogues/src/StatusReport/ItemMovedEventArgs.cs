/*
 * Carries an array of moved items and a flag for the direction of the move, both fixed at
 * construction.
 */
using System;

using TalraBex.DataModel;

namespace TalraBex.Dialogues.StatusReport
{
	public class ItemMovedEventArgs : System.EventArgs
	{
		public ItemMovedEventArgs(IProjectDataObjectBaseRO[] xiItems, bool xiMovedToIncluded)
		{
			// The array is kept by reference, not copied.
			mMovedItems = xiItems;
			mMovedToIncluded = xiMovedToIncluded;
		}
		public IProjectDataObjectBaseRO[] MovedItems
		{
			get
			{
				return mMovedItems;
			}
		}
		public bool MovedToIncluded
		{
			get
			{
				return mMovedToIncluded;
			}
		}

		private IProjectDataObjectBaseRO[] mMovedItems;
		private bool mMovedToIncluded;
	}
}
