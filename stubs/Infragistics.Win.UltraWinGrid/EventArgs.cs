// Stand-in for Infragistics' UltraWinGrid: the event arguments and handlers of the grid's events that the
// program handles, written from its handlers.
using System;
using System.ComponentModel;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>Stand-in: how a column header's position changed.</summary>
	public enum PosChanged { Moved = 0, Swapped, Sized, HiddenStateChanged }

	public class InitializeLayoutEventArgs : EventArgs
	{
		public InitializeLayoutEventArgs(UltraGridLayout layout) { this.Layout = layout; }
		public UltraGridLayout Layout { get; private set; }
	}

	public class InitializeRowEventArgs : EventArgs
	{
		public InitializeRowEventArgs(UltraGridRow row, bool reInitialize) { this.Row = row; this.ReInitialize = reInitialize; }
		public UltraGridRow Row { get; private set; }
		public bool ReInitialize { get; private set; }
	}

	public class CellEventArgs : EventArgs
	{
		public CellEventArgs(UltraGridCell cell) { this.Cell = cell; }
		public UltraGridCell Cell { get; private set; }
	}

	public class CancelableCellEventArgs : CancelEventArgs
	{
		public CancelableCellEventArgs(UltraGridCell cell) { this.Cell = cell; }
		public UltraGridCell Cell { get; private set; }
	}

	public class BeforeCellUpdateEventArgs : CancelEventArgs
	{
		public BeforeCellUpdateEventArgs(UltraGridCell cell, object newValue) { this.Cell = cell; this.NewValue = newValue; }
		public UltraGridCell Cell { get; private set; }
		public object NewValue { get; private set; }
	}

	public class BandEventArgs : EventArgs
	{
		public BandEventArgs(UltraGridBand band) { this.Band = band; }
		public UltraGridBand Band { get; private set; }
	}

	public class BeforeSortChangeEventArgs : CancelEventArgs
	{
		public BeforeSortChangeEventArgs(UltraGridBand band, SortedColumnsCollection sortedColumns) { this.Band = band; this.SortedColumns = sortedColumns; }
		public UltraGridBand Band { get; private set; }
		/// <summary>The sort asked for.</summary>
		public SortedColumnsCollection SortedColumns { get; private set; }
	}

	public class AfterColPosChangedEventArgs : EventArgs
	{
		public AfterColPosChangedEventArgs(PosChanged posChanged, ColumnHeader[] columnHeaders) { this.PosChanged = posChanged; this.ColumnHeaders = columnHeaders; }
		public PosChanged PosChanged { get; private set; }
		public ColumnHeader[] ColumnHeaders { get; private set; }
	}

	public class BeforeColPosChangedEventArgs : CancelEventArgs
	{
		public BeforeColPosChangedEventArgs(PosChanged posChanged, ColumnHeader[] columnHeaders) { this.PosChanged = posChanged; this.ColumnHeaders = columnHeaders; }
		public PosChanged PosChanged { get; private set; }
		public ColumnHeader[] ColumnHeaders { get; private set; }
	}

	public class DoubleClickRowEventArgs : EventArgs
	{
		public DoubleClickRowEventArgs(UltraGridRow row, RowArea rowArea) { this.Row = row; this.RowArea = rowArea; }
		public UltraGridRow Row { get; private set; }
		public RowArea RowArea { get; private set; }
	}

	public class DoubleClickHeaderEventArgs : EventArgs
	{
		public DoubleClickHeaderEventArgs(HeaderBase header) { this.Header = header; }
		public HeaderBase Header { get; private set; }
	}

	public class DoubleClickCellEventArgs : EventArgs
	{
		public DoubleClickCellEventArgs(UltraGridCell cell) { this.Cell = cell; }
		public UltraGridCell Cell { get; private set; }
	}

	public class BeforeRowsDeletedEventArgs : CancelEventArgs
	{
		public BeforeRowsDeletedEventArgs(UltraGridRow[] rows, bool displayPromptMsg) { this.Rows = rows; this.DisplayPromptMsg = displayPromptMsg; }
		public UltraGridRow[] Rows { get; private set; }
		public bool DisplayPromptMsg { get; set; }
	}

	public class BeforeRowFilterDropDownEventArgs : CancelEventArgs
	{
		public BeforeRowFilterDropDownEventArgs(UltraGridColumn column, ValueList valueList, RowsCollection rows) { this.Column = column; this.ValueList = valueList; this.Rows = rows; }
		public UltraGridColumn Column { get; private set; }
		/// <summary>The items of the filter drop-down; handlers may change them.</summary>
		public ValueList ValueList { get; private set; }
		public RowsCollection Rows { get; private set; }
	}

	public class BeforeRowFilterChangedEventArgs : CancelEventArgs
	{
		public BeforeRowFilterChangedEventArgs(ColumnFilter newColumnFilter) { this.NewColumnFilter = newColumnFilter; }
		public ColumnFilter NewColumnFilter { get; private set; }
	}

	public class BeforeColumnChooserDisplayedEventArgs : CancelEventArgs
	{
		public BeforeColumnChooserDisplayedEventArgs(ColumnChooserDialog dialog) { this.Dialog = dialog; }
		public ColumnChooserDialog Dialog { get; private set; }
	}

	public class BeforeSelectChangeEventArgs : CancelEventArgs
	{
		public BeforeSelectChangeEventArgs(Type type, Selected newSelections) { this.Type = type; this.NewSelections = newSelections; }
		/// <summary>The type of item whose selection changes (UltraGridRow, UltraGridCell or ColumnHeader).</summary>
		public Type Type { get; private set; }
		public Selected NewSelections { get; private set; }
	}

	public class AfterSelectChangeEventArgs : EventArgs
	{
		public AfterSelectChangeEventArgs(Type type) { this.Type = type; }
		public Type Type { get; private set; }
	}

	public class BeforeRowResizeEventArgs : CancelEventArgs
	{
		public BeforeRowResizeEventArgs(UltraGridRow row, int newHeight) { this.Row = row; this.NewHeight = newHeight; }
		public UltraGridRow Row { get; private set; }
		public int NewHeight { get; set; }
	}

	/// <summary>Stand-in: a row scroll region: the rows in view.</summary>
	public class RowScrollRegion
	{
		private UltraGrid grid;

		internal RowScrollRegion(UltraGrid grid) { this.grid = grid; }

		/// <summary>The first row in view.</summary>
		public UltraGridRow FirstRow
		{
			get { return this.grid.FirstVisibleRow; }
			set { this.grid.FirstVisibleRow = value; }
		}

		public void ScrollRowIntoView(UltraGridRow row) { this.grid.ScrollRowIntoView(row); }
		public void Scroll(RowScrollAction action) { this.grid.ScrollRows(action == RowScrollAction.LineDown ? 1 : action == RowScrollAction.LineUp ? -1 : 0); }
	}

	public enum RowScrollAction { LineUp = 0, LineDown, PageUp, PageDown, Top, Bottom }

	public class BeforeRowRegionScrollEventArgs : CancelEventArgs
	{
		public BeforeRowRegionScrollEventArgs(RowScrollRegion newState, RowScrollRegion oldState) { this.NewState = newState; this.OldState = oldState; }
		public RowScrollRegion NewState { get; private set; }
		public RowScrollRegion OldState { get; private set; }
	}

	public delegate void InitializeLayoutEventHandler(object sender, InitializeLayoutEventArgs e);
	public delegate void InitializeRowEventHandler(object sender, InitializeRowEventArgs e);
	public delegate void CellEventHandler(object sender, CellEventArgs e);
	public delegate void CancelableCellEventHandler(object sender, CancelableCellEventArgs e);
	public delegate void BeforeCellUpdateEventHandler(object sender, BeforeCellUpdateEventArgs e);
	public delegate void BandEventHandler(object sender, BandEventArgs e);
	public delegate void BeforeSortChangeEventHandler(object sender, BeforeSortChangeEventArgs e);
	public delegate void AfterColPosChangedEventHandler(object sender, AfterColPosChangedEventArgs e);
	public delegate void BeforeColPosChangedEventHandler(object sender, BeforeColPosChangedEventArgs e);
	public delegate void DoubleClickRowEventHandler(object sender, DoubleClickRowEventArgs e);
	public delegate void DoubleClickHeaderEventHandler(object sender, DoubleClickHeaderEventArgs e);
	public delegate void DoubleClickCellEventHandler(object sender, DoubleClickCellEventArgs e);
	public delegate void BeforeRowsDeletedEventHandler(object sender, BeforeRowsDeletedEventArgs e);
	public delegate void BeforeRowFilterDropDownEventHandler(object sender, BeforeRowFilterDropDownEventArgs e);
	public delegate void BeforeRowFilterChangedEventHandler(object sender, BeforeRowFilterChangedEventArgs e);
	public delegate void BeforeColumnChooserDisplayedEventHandler(object sender, BeforeColumnChooserDisplayedEventArgs e);
	public delegate void BeforeSelectChangeEventHandler(object sender, BeforeSelectChangeEventArgs e);
	public delegate void AfterSelectChangeEventHandler(object sender, AfterSelectChangeEventArgs e);
	public delegate void BeforeRowResizeEventHandler(object sender, BeforeRowResizeEventArgs e);
	public delegate void BeforeRowRegionScrollEventHandler(object sender, BeforeRowRegionScrollEventArgs e);
}
