namespace ILOG.Views.Windows.Forms
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Drawing.Printing;
	using System.Drawing.Imaging;
	using System.Windows.Forms;
	using ILOG.Views.Internal;
	using System.Runtime.CompilerServices;
	using ILOG.Views.Internal.Collections;
	using ILOG.Views.Internal.Drawing;
	using System.ComponentModel.Design.Serialization;
	using System.ComponentModel;
	


// The TreeTable class has been designed to directly address
// and facilitate all aspects of the implementation of a
// two-way scrolling table. It makes no assumptions about how
// the data is represented or what types are being stored
// as values or labels.
	
	
	// The TreeTable class provides the base functionality of a
	// data presentation device.  All GUI functionality is included,
	// such as displaying grid lines, different types of selections
	// and scrolling behavior.
	// The TreeTable class is derived from the Control class.


    public partial class TreeTable : System.Windows.Forms.Control, IRowController, ISupportInitialize
    {
	
	// This method handles the low-level processing of ScrollWindow
	// onto the viewport and calculates where to start scrolling
	// from, based upon the platform's LTR/RTL orientation.
	private void ScrollWindow(int x, int y)
		{
			if(x == 0 && y == 0) {
				// nothing to do
				return;
			}

			// When both axes change at once, or when there is no window yet, the whole control is
			// invalidated instead of using a blit.
			if(!IsHandleCreated || (x != 0 && y != 0)) {
				// No scrolling if we are not visible//
				// Invalidate() called if we scroll in both directions//
				InternalInvalidate();
			}
			else {
				Rectangle rect = ClientRectangle;
				if(y != 0) {
					// do not scroll itself by vertical
					// because it has no rows for it.
					// If no columns, the whole control
					// will be scrolled vertically.
					rect.Y += VisibleColumnHeaderHeight;
					rect.Height -= VisibleColumnHeaderHeight;
				}
				// The horizontal scroll bar strip is never blitted.
				rect.Height -= HScrollBarHeight;
				if(x != 0) {
					// do not scroll container by row header//
					// because it has no column for it//
					// rows will be scrolled horizontal//
					rect.Width -= VisibleRowHeaderWidth;
					
					// Determine where to begin scrolling from//
					// based upon the orientation of the platform//
					if(!IsRightToLeft()) {
						rect.X += VisibleRowHeaderWidth;
					}
					else {
						// This is the RTL scrolling operation
						x = -x;
					}
				}

				// make sure we do not scroll 0 pixels.
				if(rect.Height > 0 && rect.Width > 0) {
					// The scroll and clip rectangles are the same, so pixels outside the grid area
					// are not moved.
					RECT r = new RECT(rect);
					
					#region ScrollWindow
					// Scroll at the lowest-level; see if we can avoid//
					// making additional calls to Invalidate//
					UnsafeNativeMethods.ScrollWindow(Handle, x, y, ref r, ref r);
					#endregion
				}

				
				
				// The background image is tiled by offset, so the row header strip must be
				// repainted when the content moves sideways under it.
				if(x != 0 && BackgroundImage != null && VisibleRowHeaderWidth != 0) {
					// Also invalidate the rect that is no more visible.
					rect = ClientRectangle;
					if (IsRightToLeft())
						rect.X = rect.Right - this.VisibleRowHeaderWidth;
				
					rect.Width = this.VisibleRowHeaderWidth;
					rect.Y = VisibleColumnHeaderHeight;
					InternalInvalidate(rect);
				}
			}
		}

		
		// Offset of the left edge of the visible portion of the grid.
		[
		 Browsable(false),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		 ReadOnly(true)
		]
		public int HorizontalOffset
		{
			get
			{
				return _horizontalOffset;
			}
			set 
			{
				HorizontalScrollTo(value);
			}
		}
		
		// offset of the top edge of the visible portion of the grid.
		[
		 Browsable(false),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		 ReadOnly(true)
		]
		internal int VerticalOffset
		{
			get
			{
				return _verticalOffset;
			}
		}
		
		
		
		// scroll the horizontal bar of the grid (+ the column headers)//
		private void HorizontalScrollTo(int value)
		{
			ScrollTo(value, VerticalOffset);
		}

		private void VerticalScrollTo(int value)
		{
			ScrollTo(HorizontalOffset, value);
		}

		private void ScrollTo(int x, int y)
		{
			// x value

			// make sure we don't scroll past the left edge
			x = Math.Max(_hScrollBar.Minimum, x); 

			// make sure we don't scroll past the right edge
			x = Math.Min(_hScrollBar.Maximum - _hScrollBar.LargeChange + 1, x);

			// y value
			int row = Math.Max(0, Math.Min(RowIndexFromPosition(y), RowCount - 1));

			// The vertical target is snapped to the top of a row, so a row is never shown partly
			// cut at the top. For example, if rows are 20 px high, y = 45 lands in row 2 and
			// becomes 40.
			y = PositionFromRowIndex(row);
			// make sure we don't scroll past the top edge.

			y = Math.Max(_vScrollBar.Minimum, y);

			// make sure we don't scroll past the bottom edge
			y = Math.Min(_vScrollBar.Maximum - _vScrollBar.LargeChange + 1,y);

			// Both guard flags are raised while the bar values are written, so the ValueChanged
			// handlers (HandleHorizontalScroll, HandleVerticalScroll) return at once instead of
			// calling back into ScrollTo.
			SetFlag(FlagScrollingHorizontally, true);
			SetFlag(FlagSettingVerticalScrollbarValues, true);
			if (x != _hScrollBar.Value)
				_hScrollBar.Value = x;
			if (y != _vScrollBar.Value)
				_vScrollBar.Value = y; 
			SetFlag(FlagSettingVerticalScrollbarValues, false);
			SetFlag(FlagScrollingHorizontally, false);
			if (x != HorizontalOffset || y != VerticalOffset) {
				StopEditing();
				if (_tooltip != null) {
					_tooltip.SetToolTip(this, null);
					_tooltipObject.Width = -1;
					_tooltip.Active = false;
				}

				// If we scroll vertically, the row controller listeners
				// must be notified.
				bool afterHandler = !(y == VerticalOffset);

				// The window is scrolled by the pixel difference only when no handler will run
				// afterwards, or while the first visible row is being adjusted. Otherwise a
				// handler may move the position again, so the whole control is invalidated.
				if (FirstVisibleRowAdjusting || !afterHandler)
					ScrollWindow(HorizontalOffset - x, VerticalOffset - y);
				else
					// The handler may change the scroll position
					// so better use invalidate.
					InternalInvalidate();
				
				// The offsets are stored after the window is scrolled, because ScrollWindow needs
				// the old offsets to compute the delta.
				_horizontalOffset = x;
				_verticalOffset = y;
				if (FirstVisibleRowAdjusting) {
					// Optional Update to generate the handler faster.
					Update();
				}
				if (afterHandler) {
					OnRowControllerChanged(
					new RowControllerChangeEventArgs
					(FirstVisibleRow));
				}
			}
		}

		// Computes the ranges of the scroll bars because
		// they have different behaviors. Vertical has a
		// step of line while horizontal has a step of pixel
		// due to the possibility for the user to resize columns
		// but not rows.
		// The horizontal scrollbar is managed by the columns
		// and the vertical by the table.
		private void UpdateVerticalScroll() {
			int rowCount = RowCount;
			int vOffset = _vScrollBar.Value;
			int visHeight = GetVisibleHeight();
			int allRowHeight = GetRowHeightSum();
			int newMin = 0;
			int newMax = allRowHeight;
			int newLargeChange = visHeight;
			// When the rows are taller than the view, Maximum is extended so that the last page
			// starts on a row boundary. The extra amount is the part of the first row at the
			// maximum offset that lies above that offset, cut by one pixel.
			if (allRowHeight > visHeight) {
				int diff = allRowHeight - visHeight;
				int firstRow = this.RowIndexFromPosition(diff);
				if (rowCount != 0 && firstRow < rowCount) {
					newMax += Math.Max(0, GetRowHeight(firstRow) - diff + 
						this.PositionFromRowIndex(firstRow) - 1);
				}
			}
			// LargeChange may be at most Maximum - Minimum + 1. When the content fits, the two
			// become equal, and the bar is disabled below.
			if (newLargeChange > newMax + 1)
				newLargeChange = newMax + 1;
			// The value is clamped to the last reachable position, Maximum - LargeChange + 1, so
			// shrinking the content cannot leave the view scrolled past the end.
			if (vOffset > newMax - newLargeChange + 1)
				vOffset = newMax - newLargeChange + 1;

			vOffset = Math.Max(newMin, Math.Min(newMax, vOffset));
			
			// See comment in HandleVerticalScroll about setting flag
			// when setting new values for the vertical scroll bar.
			SetFlag(FlagSettingVerticalScrollbarValues, true);
			if (_vScrollBar.Minimum != newMin)
				_vScrollBar.Minimum = newMin;
			if (_vScrollBar.Maximum != newMax)
				_vScrollBar.Maximum = newMax;
			if (_vScrollBar.LargeChange != newLargeChange)
				_vScrollBar.LargeChange = newLargeChange;
			if (_vScrollBar.Value != vOffset)
				_vScrollBar.Value = vOffset;
			// SmallChange is 0 because line steps are computed per row in GetNewScrollBarValue,
			// and rows can differ in height.
			_vScrollBar.SmallChange = 0;
			// Do not use VisibleScrollBars property to set the vertical scroll bar visibility.
			_vScrollBar.Enabled = (newLargeChange != newMax + 1);
			SetFlag(FlagSettingVerticalScrollbarValues, false);

			// After the range changes, the view is snapped back to the start of the row under the
			// current offset.
			int firstVisibleRow = RowIndexFromPosition(vOffset);
			VerticalScrollTo(PositionFromRowIndex(firstVisibleRow));
		}
		
		// Scrolls the content so that the specified column is visible.
		private int GetEnsureColumnVisibleOffset(int columnIndex) {
			if (Columns.Count == 0)
				return 0;
			
			if (columnIndex < 0 || columnIndex >= Columns.Count)
				throw new IndexOutOfRangeException("Invalid column index");

			int horOffset = HorizontalOffset;
			int leftColPos = 0;
			// The left edge of the column is the sum of the widths of the columns before it.
			for (int i = 0; i < columnIndex; i++)
				leftColPos += _columns[i].Width;
			if (leftColPos <= HorizontalOffset)
				horOffset = leftColPos;
			else {
				int colAreaWidth = ClientSize.Width - VisibleRowHeaderWidth - VScrollBarWidth;
				if (leftColPos + _columns[columnIndex].Width - HorizontalOffset > colAreaWidth) {
					// A column wider than the column area is aligned on its left edge, so its
					// start stays visible.
					if (colAreaWidth >= _columns[columnIndex].Width)
						horOffset = leftColPos + _columns[columnIndex].Width - colAreaWidth;
					else 
						horOffset = leftColPos;
				}
			}
			return horOffset;
		}

		// Scrolls the content so that the specified row is visible.
		private int GetEnsureRowVisibleOffset(int rowIndex) {
			if (RowCount == 0)
				return 0;
				
			if (rowIndex < 0 || rowIndex >= RowCount)
				throw new IndexOutOfRangeException("Invalid row index");

			int rowPos = PositionFromRowIndex(rowIndex);
			int upperRowPos = rowPos - VerticalOffset;
			int verOffset = 0;
			if (upperRowPos <= 0) {
				verOffset = rowPos;
			}
			else {
				int rowHeight = GetRowHeight(rowIndex);
				int lowerRowPos = upperRowPos + rowHeight;
				int visHeight = GetVisibleHeight();
				if (visHeight > 0 && lowerRowPos > visHeight) {
					// The result of this call is not used.
					GetRowHeightSum();
					verOffset = rowPos - visHeight + rowHeight;

					// This nudges the offset past the row at the new top when that row would be
					// cut, so that the top again starts on a row boundary.
					int firstRow = RowIndexFromPosition(verOffset);
					if (firstRow != rowIndex && firstRow < RowCount)
						verOffset += Math.Max(0, GetRowHeight(firstRow) - (verOffset - PositionFromRowIndex(firstRow)));

				}
				else
					verOffset = VerticalOffset;
			}
			return verOffset;
		}

		// Scrolls the content so that the specified column is visible.
		public void EnsureColumnVisible(int columnIndex) 
		{
			HorizontalScrollTo(GetEnsureColumnVisibleOffset(columnIndex));
		}

		// Scrolls the content so that the specified row is visible.
		public void EnsureRowVisible(int rowIndex)
		{
			VerticalScrollTo(GetEnsureRowVisibleOffset(rowIndex));
		}

		// Scrolls the content so that the specified rows are visible.
		public void EnsureRowVisible(int startIndex, int endIndex)
		{
			int start = VerticalOffset;
			int end = GetEnsureRowVisibleOffset(endIndex);
			// The view only moves down. The end offset is capped at the start row's position, so
			// startIndex stays visible even when the whole range cannot fit.
			if (end > start) {
				int start2 = PositionFromRowIndex(startIndex);
				if (end > start2)
					end = start2;
				VerticalScrollTo(end);
			}
		}

		// Scroll the content so that the cell is visible.
		public void EnsureVisible(int rowIndex, int columnIndex) 
		{
			ScrollTo(GetEnsureColumnVisibleOffset(columnIndex), GetEnsureRowVisibleOffset(rowIndex));
		}
		
		
		// when the horizontal scroll bar is being scrolled we receive this event//
		// and recompute which tablecolumns are visible//
		// We cannot know the new value of the scroll bar because the ScrollEventArgs is readonly.
		// However Minimum and Maximum cannot change in the middle of scrolling (.Net implementation).
		// This is why we use the new scrollbar value in ScrollTo. We cannot handle the change here.
		// We could handle the change only in the new scrollbar value but it is not yet available.
		private void HandleHorizontalScroll(Object sender, EventArgs e)  {

			// This is a reentrant notification caused by ScrollTo itself setting
			// _hScrollBar.Value, so it is ignored.
			if (GetFlag(FlagScrollingHorizontally))
				return;
			
			int value = _hScrollBar.Value;

			// A pending edit is validated before scrolling. If validation fails and the editor
			// stays open, the bar is sent back to the current offset.
			try {
				InternalValidateEditing();
			}
			catch (Exception ex) {
				UnhandledExceptionEventArgs ee =  
					new UnhandledExceptionEventArgs(ex, false);
				OnInteractionException(ee);
				if (IsEditing()) {
					value = _horizontalOffset;
				}
			}

			HorizontalScrollTo(value);

			Update();
		}

		private int GetNewScrollBarValue(ScrollEventType type)
		{
            switch (type)
            {
                case(ScrollEventType.SmallIncrement):
                    int currentRowIndex = RowIndexFromPosition(_vScrollBar.Value);
                    // When the view is already at the last row, -1 tells the caller to keep the
                    // value the scroll bar proposed.
                    if (currentRowIndex >= RowCount - 1)
                        return -1;

				    // One line down moves by the height of the current top row, capped at the last
				    // reachable value.
				    return Math.Min(_vScrollBar.Value + GetRowHeight(currentRowIndex), _vScrollBar.Maximum - _vScrollBar.LargeChange + 1);

			    case(ScrollEventType.SmallDecrement):
				    currentRowIndex = RowIndexFromPosition(_vScrollBar.Value);
				    if (currentRowIndex <= 0)
					    return 0;
				    // One line up moves by the height of the row above the top row.
				    return Math.Max(0, _vScrollBar.Value - GetRowHeight(currentRowIndex - 1));
			    default:
				    // Any other event type snaps the current value to the start of the row it
				    // falls in.
				    int row = Math.Max(0, Math.Min(RowIndexFromPosition(_vScrollBar.Value), RowCount - 1));
				    return PositionFromRowIndex(row);
            }
		}

		// FirstVisibleRowAdjusting is set to true while scrolling and is
		// restored when EndScroll arrives. Line scrolls and EndScroll snap
		// the new scroll bar value to the start of a row.
		private void HandleVerticalScrollBarScroll(Object sender, ScrollEventArgs e) {
            // Line steps and EndScroll get a row-aligned value. Any other event (thumb drag, page
            // step) marks the first visible row as adjusting until EndScroll arrives, and the
            // previous state is kept in _oldAdjusting.
            if (e.Type == ScrollEventType.SmallDecrement
                || e.Type == ScrollEventType.SmallIncrement
                || e.Type == ScrollEventType.EndScroll)
            {
                int newVal = GetNewScrollBarValue(e.Type);
                if (newVal >= 0)
                    e.NewValue = newVal;
                if (e.Type == ScrollEventType.EndScroll)
                {
                    if (FirstVisibleRowAdjusting)
                        FirstVisibleRowAdjusting = _oldAdjusting;
                }
            }
            else
                if (!FirstVisibleRowAdjusting)
                {
                    _oldAdjusting = FirstVisibleRowAdjusting;
                    FirstVisibleRowAdjusting = true;
                }
		}

	// when the vertical scroll bar is being scrolled we receive this event//
	private void HandleVerticalScroll(object sender, EventArgs e) {
    
		// The values are being written by UpdateVerticalScroll or ScrollTo, so the notification is
		// ignored to avoid recursion.
		if (GetFlag(FlagSettingVerticalScrollbarValues))
			return;
			
		int value = _vScrollBar.Value;

		try {
			InternalValidateEditing();
		}
		catch (Exception ex) {
			UnhandledExceptionEventArgs ee =  
				new UnhandledExceptionEventArgs(ex, false);
			OnInteractionException(ee);
			if (IsEditing()) {
				value = _verticalOffset;
			}
		}

		VerticalScrollTo(value);
		
			Update();
	}


	/// <summary>
	/// Raises the <see cref="RowControllerChanged"/> event.
	/// </summary>
	/// <param name="e">A <see cref="RowControllerChangeEventArgs"/> that
	/// contains the event data.</param>
	protected virtual void OnRowControllerChanged(RowControllerChangeEventArgs e) {
		// Call column's row controller changed
		foreach (TableColumn column in Columns) {
			column.RowControllerChanged(e);
		}
		
		if (_rowControllerChanged != null)
			_rowControllerChanged(this, e);
	}

	/// <summary>
	/// Occurs when the table draw cells in owner draw mode.
	/// </summary>
	[Category("Behavior"), Description("Occurs when the table draw cells in owner draw mode.")]
	public event DrawTableCellEventHandler DrawTableCell {
		[MethodImpl(MethodImplOptions.Synchronized)]
		add {
			_drawTableCell += value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove {
			_drawTableCell -= value;
		}
	}


	/// <summary>
	/// Occurs when the selection has changed on the control.
	/// </summary>
	[Category("Behavior"), Description("Occurs when the selection has changed on the control.")]
	public event TableSelectionChangedEventHandler SelectionChanged {
		[MethodImpl(MethodImplOptions.Synchronized)]
		add {
			_selectionChanged += value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove {
			_selectionChanged -= value;
		}
	}

	/// <summary>
	/// Raises the <see cref="SelectionChanged"/> event.
	/// </summary>
	/// <param name="e">A <see cref="TableSelectionChangedEventArgs"/> that 
	/// contains the event data.</param>
	protected virtual void OnSelectionChanged(TableSelectionChangedEventArgs e) {
		if (_selectionChanged != null)
			_selectionChanged(this, e);
	}


	/// <summary>
	/// Indicates that the current selection is being modified. 
	/// </summary>
	/// <remarks>
	/// This property serves to group together bunches of SelectionChange
	/// events, because the <see cref="SelectionChanged"/>
	/// event is fired on every change to the selection.
	/// </remarks>
	[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public bool SelectionAdjusting {
		get {return _selectionAdjusting;}
		set {
			if (_selectionAdjusting != value) {
				_selectionAdjusting = value;
				RaiseSelectionChanged(value);
			}
		}
	}
	
	private void RaiseSelectionChanged(bool isAdjusting) {
		// A value of -1 means nothing has changed since the last flush. _firstChangedIndex and
		// _lastChangedIndex collect the union of the ranges touched while SelectionAdjusting was
		// true.
		if (_lastChangedIndex == -1)
			return;
		int firstIndex = _firstChangedIndex;
		int lastIndex = _lastChangedIndex;
		// The accumulators are reset before the event is raised, so changes made by handlers start
		// a fresh range.
		_firstChangedIndex = MAX;
		_lastChangedIndex = -1;
		RaiseSelectionChanged(firstIndex, lastIndex, isAdjusting);
	}

	private void RaiseSelectionChanged(int firstIndex, int lastIndex, bool isAdjusting) {
		// Optional Update to generate the handlers faster,
		// supposing results are significant.
		if (isAdjusting)
			Update();
		// The row controller is told the range as a first index plus a count. For example, rows
		// 3..7 give a count of 5.
		OnRowControllerChanged(new RowControllerChangeEventArgs(RowControllerAction.SelectionChanged, firstIndex, lastIndex - firstIndex + 1));
		TableSelectionChangedEventArgs evt =
			new TableSelectionChangedEventArgs(
			firstIndex,
			lastIndex,
			isAdjusting);
		OnSelectionChanged(evt);
	}

	private void RaiseSelectionChanged(int firstIndex, int lastIndex) {
		RaiseSelectionChanged(firstIndex, lastIndex, SelectionAdjusting);
	}

	private void RaiseSelectionChanged() {
		if (_lastAdjustedIndex == -1)
			return;
		if (SelectionAdjusting)
		{
			// While adjusting, each batch is also folded into the pending range, so that one event
			// covering everything can be raised when adjusting ends.
			_firstChangedIndex = Math.Min(_firstChangedIndex, _firstAdjustedIndex);
			_lastChangedIndex = Math.Max(_lastChangedIndex, _lastAdjustedIndex);
		}
		int firstIndex = _firstAdjustedIndex;
		int lastIndex = _lastAdjustedIndex;
		_firstAdjustedIndex = MAX;
		_lastAdjustedIndex = -1;
		RaiseSelectionChanged(firstIndex, lastIndex);
	}

	/// <summary>
	/// Returns whether or not the row at index i is selected.
	/// </summary>
	/// <param name="rowIndex">Index of the row</param>
	/// <exception cref="System.IndexOutOfRangeException">rowIndex is not between 0 and RowCount-1</exception>
	public bool IsSelected(int rowIndex) 
	{
		if (rowIndex < 0 || rowIndex >= _rows.Count)
			throw new System.IndexOutOfRangeException("rowIndex must be between 0 and RowCount-1");
		// Membership is checked by row object, not by index, so the set keeps following rows whose
		// index changes.
		return _selectedRows.Count != 0 && _selectedRows.Contains(GetRow(rowIndex));
	}

	/// <summary>
	/// Selects/deselects the given row.
	/// </summary>
	/// <param name="rowIndex">Index of the row</param>
	/// <param name="value">true to select, false to deselect</param>
	/// <exception cref="System.IndexOutOfRangeException">rowIndex is not between 0 and RowCount-1</exception>
	public void SetSelected(int rowIndex, bool value) {
		if (rowIndex < 0 || rowIndex >= RowCount)
			throw new System.IndexOutOfRangeException("rowIndex must be between 0 and RowCount-1");
		if (value)
			AddSelectionInterval(rowIndex, rowIndex);
		else
			RemoveSelectionInterval(rowIndex, rowIndex);
	}

	/// <summary>
	/// Returns all selected rows' indices.
	/// </summary>
	public int[] GetSelection() {
		int[] rows = new int[_selectedRows.Count];
		int index = 0;
		foreach (TableRow row in _selectedRows) {
			rows[index++] = IndexOfRow(row.value);
		}
		// The set has no order, so the indices are sorted ascending.
		Array.Sort(rows);
		return rows;
	}

	/// <summary>
	/// Returns all selected rows' values.
	/// </summary>
	public object[] GetSelectedRows() {
		int[] selection = GetSelection();
		object[] selectedRows = new object[selection.Length];
		for (int i = 0, n = selection.Length; i < n; i++) {
			selectedRows[i] = GetValueAt(selection[i]);
		}
		return selectedRows;
	}

	/// <summary>
	/// Returns true if the selection is empty and false ohterwise.
	/// </summary>
	public bool IsSelectionEmpty() {
		return _selectedRows.Count == 0;
	}

	/// <summary>
	/// Removes all the table's rows from the selection.
	/// </summary>
	public void ClearSelection() {
		if (!IsSelectionEmpty()) {
			// The range between the minimum and maximum selected index covers every selected row,
			// and may also cover unselected gaps.
			RemoveSelectionInterval(_minSelectedIndex, _maxSelectedIndex);
		}
	}

	/// <summary>
	/// Removes the rows between indices index0 and index1, inclusive, from the selection.
	/// </summary>	
	/// <exception cref="System.IndexOutOfRangeException">index0 or index1 are not between 0 and RowCount-1</exception>
	public void RemoveSelectionInterval(int index0, int index1)
	{
		RemoveSelectionInterval(index0, index1, true);
	}

	private void RemoveSelectionInterval(int index0, int index1, bool invalidate)
	{
		if (index0 < 0 || index0 >= RowCount)
			throw new System.IndexOutOfRangeException("index0 must be between 0 and RowCount-1");
		if (index1 < 0 || index1 >= RowCount)
			throw new System.IndexOutOfRangeException("index1 must be between 0 and RowCount-1");
		int minVal = Math.Min(index0, index1);
		int maxVal = Math.Max(index0, index1);
		// MAX and -1 form an empty interval, so nothing is added.
		int setMin = MAX;
		int setMax = -1;
		ChangeSelectionInterval(minVal, maxVal, setMin, setMax, invalidate); 
	}

	/// <summary>
	/// Adds the rows between indices index0 and index1, inclusive, to the selection.
	/// </summary>	
	/// <exception cref="System.IndexOutOfRangeException">index0 or index1 are not between 0 and RowCount-1</exception>
	public void AddSelectionInterval(int index0, int index1) 
	{
		if (index0 < 0 || index0 >= RowCount)
			throw new System.IndexOutOfRangeException("index0 must be between 0 and RowCount-1");
		if (index1 < 0 || index1 >= RowCount)
			throw new System.IndexOutOfRangeException("index1 must be between 0 and RowCount-1");
		int clearMin = MAX;
		int clearMax = -1;
		int setMin = Math.Min(index0, index1);
		int setMax = Math.Max(index0, index1);
		ChangeSelectionInterval(clearMin, clearMax, setMin, setMax, true);
	}

	/// <summary>
	/// Sets the selection to the rows between indices index0 and index1, inclusive.
	/// </summary>	
	/// <exception cref="System.IndexOutOfRangeException">index0 or index1 are not between 0 and RowCount-1</exception>
	public void SetSelectionInterval(int index0, int index1)
	{
		if (index0 < 0 || index0 >= RowCount)
			throw new System.IndexOutOfRangeException("index0 must be between 0 and RowCount-1");
		if (index1 < 0 || index1 >= RowCount)
			throw new System.IndexOutOfRangeException("index1 must be between 0 and RowCount-1");
		int clearMin = _minSelectedIndex;
		int clearMax = _maxSelectedIndex;
		int minVal = Math.Min(index0, index1);
		int maxVal = Math.Max(index0, index1);
		ChangeSelectionInterval(clearMin, clearMax, minVal, maxVal, true);
	}

	private void ChangeSelectionInterval(int clearMin, int clearMax, int setMin, int setMax, bool invalidate) 
	{
		// Rows in the set range win over rows in the clear range. Only the union span is walked
		// and invalidated.
		int minVal = Math.Min(setMin, clearMin);
		int maxVal = Math.Max(setMax, clearMax);
		
		for (int i = minVal; i <= maxVal; i++) 
		{
			bool cleared = (i >= clearMin && i <= clearMax);
			bool selected = (i >= setMin && i <= setMax);

			if (selected) {
				if (cleared) {
					cleared = false;
				}
			}
			if (selected) {
				SetSelectedState(i, true);
			}
			if (cleared) {
				SetSelectedState(i, false);
			}
		}
		if (invalidate)
			InternalInvalidate(GetRowBounds(minVal, maxVal));
		
		// A single event is raised for the whole span, after all states have been updated.
		RaiseSelectionChanged();
	}

	private void SetSelectedState(int rowIndex, bool value) 
	{
		if (!value) 
		{
			if (_selectedRows.Count == 0)
				return;
			
			TableRow val = GetRow(rowIndex);
			if (!_selectedRows.Contains(val))
				return;
			
			_selectedRows.Remove(val);
			
			if (_selectedRows.Count == 0) 
			{
				_minSelectedIndex = MAX;
				_maxSelectedIndex = -1;
			}
			else 
			{
				// When a bound is removed, it is moved inward to the next selected row. The loop
				// ends because at least one selected row is left.
				if (rowIndex == _minSelectedIndex) 
				{
					_minSelectedIndex++;
					while (_minSelectedIndex <= _maxSelectedIndex) 
					{
						if (IsSelected(_minSelectedIndex))
							break;
						_minSelectedIndex++;
					}
				}
				
				if (rowIndex == _maxSelectedIndex) 
				{
					_maxSelectedIndex--;
					while (_minSelectedIndex <= _maxSelectedIndex) 
					{
						if (IsSelected(_maxSelectedIndex))
							break;
						_maxSelectedIndex--;
					}
				}
			}
		}
		else 
		{
			TableRow val = GetRow(rowIndex);
			if (_selectedRows.Contains(val))
				return;
			_selectedRows.Add(val);
			_minSelectedIndex = Math.Min(_minSelectedIndex, rowIndex);
			_maxSelectedIndex = Math.Max(_maxSelectedIndex, rowIndex);
		}

		// The adjusted range grows only for rows whose state really changed, because no-op calls
		// return earlier.
		_firstAdjustedIndex = Math.Min(_firstAdjustedIndex, rowIndex);
		_lastAdjustedIndex = Math.Max(_lastAdjustedIndex, rowIndex);
	}



	/// <summary>
	/// See/ <see cref="Control.DefaultSize"/>.
	/// </summary>
	protected override Size DefaultSize {
		get {
			return new System.Drawing.Size(260, 160);
		}
	}

	/// <summary>
	/// See <see cref="Control.OnRightToLeftChanged" />.
	/// </summary>
	protected override void OnRightToLeftChanged(EventArgs e) {
		base.OnRightToLeftChanged(e);
		LayoutScrollBars();
	}

	// Return true if the control will be in right-to-left mode.
	private bool IsRightToLeft() {
		return RightToLeft == RightToLeft.Yes;
		}
	
	// put the positions of the scroll bars//
	// Unlike usual logic, we cannot use the value returned by
	// GetRectangleBetweenScrollBars but we must recompute the
	// dimensions each time because the size of ScrollBar
	// changes when the user has the mouse over it.
	private void LayoutScrollBars() 
	{
		if (_vScrollBar == null || _hScrollBar == null || !IsHandleCreated)
			return;

		Size clientSize = ClientSize;

		_vScrollBar.SuspendLayout();
		_hScrollBar.SuspendLayout();
		
		if (!IsRightToLeft()) {
			// along the bottom edge, from the left
			_hScrollBar.Location = new Point(0,
				clientSize.Height - HScrollBarHeight);
			
			// along the right edge
			_vScrollBar.Location = new Point(clientSize.Width
				- VScrollBarWidth, 0);
		}
		else {
			// along the bottom edge, right of the vertical bar
			_hScrollBar.Location = new Point(VScrollBarWidth,
				clientSize.Height - HScrollBarHeight);
			
			// along the left edge
			_vScrollBar.Location = new Point(0, 0);
		}

		_hScrollBar.Width = Math.Max(0, clientSize.Width
			- VScrollBarWidth);
			
		_vScrollBar.Height = Math.Max(0, clientSize.Height
			- HScrollBarHeight);
		
		_vScrollBar.ResumeLayout();
		_hScrollBar.ResumeLayout();
	
	}

	/// <summary>
	/// See <see cref="Control.ScaleCore"/>.
	/// </summary>
	protected override void ScaleCore(float dx, float dy) {
		base.ScaleCore(dx, dy);
		
		// when we zoom in or out, we have to
		// recompute the ranges of the scroll bars//
		UpdateScroll();
		LayoutScrollBars();
	}

	/// <summary>
	/// See <see cref="Control.SetBoundsCore"/>.
	/// </summary>
	protected override void SetBoundsCore(
		int x,
		int y,
		int width,
		int height,
		BoundsSpecified specified) {
	    base.SetBoundsCore(x, y, width, height, specified);
	    UpdateScroll();
		LayoutScrollBars();
	}
	
	/// <summary>
	/// Prints the grid contents to a given bounding box.
	/// </summary>
	/// <param name="pe">The current PrintPageEvent</param>
	/// <param name="bounds">The destination bounding box to print the grid's contents.</param>
	/// <remarks>
	/// This method is commonly used within the <see cref="PrintDocument.PrintPage"/>
	/// event handler to print just the grid's contents.  A more limited
	/// method to print the whole control is the
	/// <see cref="Control.DrawToBitmap"/> method.
	/// <para>
	/// Other parts of the control, like the scroll bars
	/// are not printed by this method.  Use <see cref="PrintColumnsHeaders"/>
	/// to print the grid headers within the above event handler.
	/// </para>
	/// </remarks>
	public virtual void PrintGrid(PrintPageEventArgs pe, RectangleF bounds)
	{
		// Nothing is printed only when there are neither rows nor columns. The printing context is
		// always cleared, even if painting throws.
		if (RowCount != 0 || Columns.Count != 0) {
			try {
				// While the printing context is set, IsPrinting is true for the paint code.
				InitPrintingContext(Rectangle.Round(bounds));
				PaintGrid(pe.Graphics);
			} finally {
				ResetPrintingContext();
			}
		}
	}

	/// <summary>
	/// Prints the visible header columns to a given bounding box.
	/// </summary>
	/// <param name="pe">The current PrintPageEvent</param>
	/// <param name="bounds">The destination bounding box to print the grid's columns.</param>
	public virtual void PrintColumnsHeaders(PrintPageEventArgs pe, RectangleF bounds)
	{
		if (Columns.Count != 0) {
			try {
				InitPrintingContext(Rectangle.Round(bounds));
				PaintColumnHeaders(pe.Graphics);
			} finally {
				ResetPrintingContext();
			}
		}
	}

	// Invalidates the given rect, which will be a noop if we are
	// within BeginUpdate, EndUpdate.
	internal void InternalInvalidate(Rectangle rect) {
		if (CanInvalidate) {
			Invalidate(rect);
		}
	}

	// Like the previous method except it invalidates entire control.
	internal void InternalInvalidate() {
		if (CanInvalidate) {
			Invalidate();
		}
	}

	// This property controls whether the calls to Invalidate are
	// ignored. The canonical example is a transition decorator
	// which controls several controls which are made out of several
	// other controls. The decorator calls BeginUpdate on all
	// of the base controls, then calls methods which call invalidate
	// before the result is seen on the screen and then calls
	// EndUpdate on all of the same controls so only one final
	// invalidate, typically the one from the outermost EndUpdate
	// will be seen.
	// Invalid values of _updating do not cause durable bugs but only
	// one shot bugs that can be fixed by calling EndUpdate and/or
	// Invalidate within user's code.
	// This property is not MT-safe
	
	private bool CanInvalidate {
		get { return _updating == 0; }
	}

	// These public methods will be used to update the control
	// as in the canonical case above.
	public void BeginUpdate() {
		++_updating;
	}

	public void EndUpdate() {
		if (_updating > 0) {
			// Only the outermost EndUpdate repaints. Extra calls that would make the counter
			// negative are ignored.
			if (--_updating == 0)
				Invalidate(true);
		}
	}

	private void InitPrintingContext(Rectangle clientRect)
	{
		_printingContext = new PrintingContext(clientRect);
	}

	private void ResetPrintingContext()
	{
		_printingContext = null;
	}

	private bool IsPrinting()
	{
		return _printingContext != null;
	}
	
	// invalidate one cell on the control//
	public void InvalidateCell(int rowIndex, int columnIndex)
	{
		if (!CanInvalidate)
			return;
			
		Rectangle cell = GetCellBounds(rowIndex, columnIndex);
		// Grid lines are drawn one pixel past the cell bounds, so the area grows to include them.
		if (GridLineStyle != GridLineStyle.None) {
			cell.Width += 1;
			cell.Height += 1;
		}
		Invalidate(cell);
	}

	// invalidate the column headers//
	public void InvalidateColumnHeaders()
	{
		if (!CanInvalidate)
			return;
			
		if (VisibleColumnHeaderHeight != 0) {
			Rectangle rect = ClientRectangle;
			rect.Height = VisibleColumnHeaderHeight;
			Invalidate(rect); 
		}
	}

	// invalidate a complete row//
	public void InvalidateRow(int rowIndex)
	{
		if (!CanInvalidate)
			return;
			
		Rectangle rowBounds = GetRowBounds(rowIndex);
		// Rows outside the client area are skipped, so that no empty invalidation is made.
		rowBounds.Intersect(ClientRectangle);
		if (rowBounds.Width == 0 || rowBounds.Height == 0)
			return;
		Invalidate(rowBounds);
	}

	public void InvalidateColumn(TableColumn column)
	{
		if (!CanInvalidate)
			return;
			
		int index = Columns.IndexOf(column);
		if (index != -1) {
			InvalidateColumn(index);
		}
	}
	
	public void InvalidateColumn(int columnIndex)
	{
		if (!CanInvalidate)
			return;
			
		Rectangle columnBounds = GetColumnBounds(columnIndex);
		columnBounds.Intersect(ClientRectangle);
		if (columnBounds.Width == 0 || columnBounds.Height == 0)
			return;
		Invalidate(columnBounds);
	}
	
	/// <summary>
	/// Returns a Bitmap image of the control.
	/// </summary>
	/// <remarks>
	/// This method renders the entire control into an image, including
	/// the scroll bars.
	/// See <see cref="Control.DrawToBitmap"/> for more information.
	/// </remarks>
	/// <returns>
	/// A <see cref="Bitmap"/> that represents the image of the control or
	/// <c>null</c> if the control is not visible.
	/// </returns>
	public Image ToImage() {
		return ToImage(PixelFormat.Format32bppArgb);
	}
	
	/// <summary>
	/// Returns an image of the control.
	/// </summary>
	/// <param name="format">
	/// The pixel format for the returned image.
	/// </param>
	/// <remarks>
	/// This method renders the entire control into an image, including
	/// the scroll bars.
	/// See <see cref="Control.DrawToBitmap"/> for more information.
	/// </remarks>
	/// <returns>
	/// A <see cref="Bitmap"/> that represents the image of the control or
	/// <c>null</c> if the control is not visible.
	/// </returns>
	public virtual Image ToImage(PixelFormat format) {
		// A handle is created first so that layout and the client size are valid for painting.
		if( !IsHandleCreated )
			CreateControl();
		Size s = this.ClientSize;
		if( s.Width == 0 || s.Height == 0 )
			return null;
		Bitmap result = new Bitmap( s.Width, s.Height, format );
		Graphics g = Graphics.FromImage( result );
		using( PaintEventArgs pevent = new PaintEventArgs( g, this.ClientRectangle ) ) {
			// The control's own paint methods are called on a Graphics for the bitmap. Scroll bars
			// are child controls, so they are drawn separately through wrappers.
			g.Clip = new Region( pevent.ClipRectangle );
			OnPaintBackground( pevent );	
			OnPaint( pevent );
			if( _hScrollBar != null && GetFlag(FlagHScrollBarVisible )) {
				using( ScrollBarWrapper hSB = new ScrollBarWrapper( (System.Windows.Forms.ScrollBar) _hScrollBar ) ) {
					hSB.Paint( g, _hScrollBar.Location );
				}
			}
			if( _vScrollBar != null && GetFlag(FlagVScrollBarVisible )) {
				using( ScrollBarWrapper vSB = new ScrollBarWrapper( (System.Windows.Forms.ScrollBar) _vScrollBar ) ) {
					vSB.Paint( g, _vScrollBar.Location );
				}
			}
		}
		return result;
	}
		
		// erase the background//
		protected override void OnPaintBackground(PaintEventArgs pe) {
			Image image = this.BackgroundImage;
			if (image != null && !SystemInformation.HighContrast) {
				// If the background color is set, it will
				// be the color of the background image
				// outside its boundaries.
				using (TextureBrush brush = new TextureBrush(image, WrapMode.Tile)) {
					Matrix matrix = brush.Transform;
					Rectangle rect = this.DisplayRectangle;
					matrix.Translate(rect.X, rect.Y);
					// The tile origin follows the scroll offsets, so the background moves with the
					// content. The direction of the horizontal shift is reversed in right-to-left
					// mode.
					matrix.Translate(
						IsRightToLeft()? _horizontalOffset % 
							image.Width: -_horizontalOffset % image.Width,
						-_verticalOffset % image.Height );
					brush.Transform = matrix;
					pe.Graphics.FillRectangle(brush, pe.ClipRectangle);
				}
				return;
			}
				
			Color c = this.BackgroundColor;
			// System color brushes are shared and must not be disposed. Only brushes created here
			// are disposed.
			Brush brush2 = c.IsSystemColor ? 
				SystemBrushes.FromSystemColor(c) : new SolidBrush(c);
			try {
				pe.Graphics.FillRectangle(
					brush2,
					pe.ClipRectangle);
				}finally {
				if(!c.IsSystemColor ) {
					brush2.Dispose();
				}
			}
		}

	// This method paints large portions of the grid blank//
	// because the textbox paints itself and the header//
	// parts are scrolled for when the grid is larger then//
	// the container horizontally or vertically//
	protected override void OnPaint(PaintEventArgs pe) {
		Graphics g = pe.Graphics;
		PaintGrid(g);
		// The headers are painted after the grid, so they cover rows that are scrolled under them.
		PaintColumnHeaders(g); 
		PaintRectangleBetweenScrollBars(g);
		base.OnPaint(pe);
	}

	// This property computes the rect between the scrollbars to paint
	// it explicitly.
	private Rectangle GetRectangleBetweenScrollBars() {
		int width = VScrollBarWidth;
		int height = HScrollBarHeight;
		// The corner square exists only when both scroll bars are shown.
		if (width == 0 || height == 0)
			return Rectangle.Empty;
	
		Size csize = ClientSize;
	
		// there are scroll bars//
		// add the dark converge rect//
		if (!IsRightToLeft())
			return new Rectangle(
				csize.Width - width,
				csize.Height - height,
				width,
				height);
	
		// IsRightToLeft == true//
		return new Rectangle(
			0,
			csize.Height - height,
			width,
			height);
	}
    }
}
