// Stand-in for Infragistics' UltraWinGrid: the grid's enumerations, with the members the program names.
using System;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>Stand-in: whether a cell can be activated and edited.</summary>
	public enum Activation { AllowEdit = 0, ActivateOnly, NoEdit, Disabled }

	public enum AllowColMoving { Default = 0, NotAllowed, WithinBand, WithinGroup }
	public enum AllowColSizing { Default = 0, None, Free, Synchronized }
	public enum AllowColSwapping { Default = 0, NotAllowed, WithinBand, WithinGroup }
	public enum AllowAddNew { Default = 0, Yes, No, TabRepeat, KeepRowsOnTop, FixedAddRowOnTop, FixedAddRowOnBottom }
	public enum AutoFitStyle { None = 0, ResizeAllColumns, ExtendLastColumn }
	public enum CellClickAction { Default = 0, Edit, EditAndSelectText, RowSelect, CellSelect }
	public enum ColumnAutoSizeMode { Default = 0, None, VisibleRows, SiblingRowsOnly, AllRowsInBand }

	/// <summary>Stand-in: how a column's cells show and edit their value.</summary>
	public enum ColumnStyle
	{
		Default = 0, Edit, EditButton, CheckBox, TriStateCheckBox, DropDown, DropDownList, DropDownValidate, Button,
		DropDownCalendar, Date, DateTime, Time, Integer, Double, Currency, MaskedEdit, URL, HTML, FormattedText,
		CheckBoxWithText, DisplayText, ComboBoxList, NoEdit, Image,
	}

	public enum MergedCellStyle { Default = 0, Never, Always, OnlyWhenSorted, OnCellChange, Variable }
	public enum MergedCellContentArea { Default = 0, VirtualRect, VisibleRect }

	/// <summary>Stand-in: what an emptied cell stores.</summary>
	public enum Nullable { Automatic = 0, Null, EmptyString, Nothing, EmptyCell, Disallow }

	public enum RowSizing { Default = 0, Fixed, Free, Sychronized, AutoFixed, AutoFree }
	public enum HeaderClickAction { Default = 0, Select, SortSingle, SortMulti, ExternalSortSingle, ExternalSortMulti }
	public enum FilterUIType { Default = 0, HeaderIcons, FilterRow }
	public enum Scrollbars { Default = 0, None, Horizontal, Vertical, Both, Automatic }
	public enum ScrollStyle { Default = 0, Deferred, Immediate }
	public enum ScrollBounds { ScrollToLastItem = 0, ScrollToFill }
	public enum TipStyle { Default = 0, Show, Hide }
	public enum SortIndicator { None = 0, Ascending, Descending, Disabled }
	public enum UpdateMode { OnRowChange = 0, OnCellChange, OnUpdate, OnRowChangeOrLostFocus, OnCellChangeOrLostFocus }
	public enum RowSelectorHeaderStyle { Default = 0, None, ExtendFirstColumn, SeparateElement, ColumnChooserButton }
	public enum ExcludeFromColumnChooser { Default = 0, True, False }
	public enum ChildRow { First = 0, Last }
	public enum VisibleRelation { Next }
	public enum RowArea { Default = 0, RowSelectorArea, CellArea }
	public enum SelectType { Default = 0, None, Single, Extended, SingleAutoDrag, ExtendedAutoDrag }
	public enum AllowRowSummaries { Default = 0, True, False, BasedOnDataType, SingleSummary, SingleSummaryBasedOnDataType }
	public enum InvalidValueBehavior { Default = 0, RetainValueAndFocus, RevertValue, RevertValueAndRetainFocus }
	public enum ColumnChooserStyle { Default = 0, AllColumnsAndChildBands, HiddenColumnsOnly, AllColumns }

	/// <summary>Stand-in: how a column's conditions combine.</summary>
	public enum FilterLogicalOperator { And = 0, Or }

	/// <summary>Stand-in: how a filter condition compares a cell's value (the name is spelt as its callers spell it).</summary>
	public enum FilterComparisionOperator
	{
		Equals = 0, NotEquals, LessThan, LessThanOrEqualTo, GreaterThan, GreaterThanOrEqualTo, Like, NotLike, Match, DoesNotMatch,
		StartsWith, DoesNotStartWith, EndsWith, DoesNotEndWith, Contains, DoesNotContain, Custom,
	}

	/// <summary>Stand-in: the actions the grid performs, from its key mappings or PerformAction.</summary>
	public enum UltraGridAction
	{
		EnterEditMode = 0, ExitEditMode, UndoCell, ToggleRowSelection, ToggleCellSel, NextCell, PrevCell, AboveCell, BelowCell,
		NextRow, PrevRow, FirstRowInGrid, LastRowInGrid, FirstCellInRow, LastCellInRow, DeleteRows, ActivateCell,
		PageDownCell, PageUpCell, EnterEditModeAndDropdown, ToggleDropdown, CloseDropdown, CommitRow,
	}

	/// <summary>Stand-in: the grid's state flags that key mappings test.</summary>
	[Flags]
	public enum UltraGridState : long
	{
		Row = 0x1, Cell = 0x2, InEdit = 0x4, RowFirst = 0x8, RowLast = 0x10, CellFirst = 0x20, CellLast = 0x40,
		IsDroppedDown = 0x80, HasDropdown = 0x100, RowDirty = 0x200, CellCheckBox = 0x400,
	}
}
