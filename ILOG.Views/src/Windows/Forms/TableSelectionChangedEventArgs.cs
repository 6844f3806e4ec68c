namespace ILOG.Views.Windows.Forms {
  using System;
  using ILOG.Views;

	/// <summary>
	/// Contains event data for selectionChanged events on tables.
	/// </summary>
	public class TableSelectionChangedEventArgs
    : System.EventArgs {
		/// <summary>
		/// Values are stored as given; nothing here checks that firstIndex is at most lastIndex or
		/// that either is a valid row.
		/// </summary>
		private bool _adjusting;
		private int _firstIndex;
    private int _lastIndex;

		/// <summary>
		/// Creates a new TableSelectionChangedEventArgs.
		/// </summary>
		/// <param name="firstIndex">The lower index of selection changed.</param>
		/// <param name="lastIndex">The upper index of selection changed.</param>
		/// <param name="isAdjusting">Is the source of the event going to generate more SelectionChanged events.</param>
		public TableSelectionChangedEventArgs(int firstIndex, 
                                          int lastIndex, 
                                          bool isAdjusting) {
			_firstIndex = firstIndex;
			_lastIndex = lastIndex;
			// A true value means more SelectionChanged events follow, so a listener doing
			// expensive work can wait for the event where this is false.
			_adjusting = isAdjusting;
		}

		/// <summary>
		/// Returns the lower index of selection changed.
		/// </summary>
		public int FirstIndex {
			get {
				return _firstIndex;
			}
		}

		/// <summary>
		/// Returns the upper index of selection changed.
		/// </summary>
		public int LastIndex {
			get {
				return _lastIndex;
			}
		}

		/// <summary>
		/// Return false, if this is the final change in a series of adjusting events.
		/// </summary>
		public bool IsAdjusting {
			get {
				return _adjusting;
			}
		}
	}
}
