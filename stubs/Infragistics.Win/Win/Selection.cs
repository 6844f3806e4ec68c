// Stand-in for the absent Infragistics.Win core: selection management (ISelectionManager and the
// selection strategies), written from the callers in this repository. A click on a selectable
// item is turned by the strategy into the manager's SelectItem/SelectRange/UnselectItem calls.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>Stand-in: the object that selects the items of a control.</summary>
	public interface ISelectionManager
	{
		Control GetControl();
		ISelectionStrategy GetSelectionStrategy(ISelectableItem item);
		ISelectableItem GetPivotItem(ISelectableItem item);
		void SetPivotItem(ISelectableItem item, bool isRangeSelect);
		bool ActivateItem(ISelectableItem item);
		bool SelectItem(ISelectableItem item, bool clearExistingSelection);
		bool UnselectItem(ISelectableItem item, bool clearExistingSelection);
		bool SelectRange(ISelectableItem item, bool clearExistingSelection);
		bool UnselectRange(ISelectableItem item, bool clearExistingSelection);
		bool IsItemSelectableWithCurrentSelection(ISelectableItem item);
		bool IsMaxSelectedItemsExceeded(ISelectableItem item);
		void SetInitialSelection(ISelectableItem item);
		void ClearInitialSelection();
		void EnterSnakingMode(ISelectableItem item);
		void TranslateItem(ref ISelectableItem item);
		ISelectableItem ItemNearestPoint(Point point, ISelectableItem lastItem);
		bool OnDragStart(ISelectableItem item, Point mousePosition);
		void OnDragMove(ref MouseMessageInfo msgInfo);
		void OnDragEnd(bool cancelled);
		void OnMouseUp(ref MouseMessageInfo msgInfo);
		bool DoesDragNeedScrollHorizontal(Point mouseLoc, ref int timerInterval);
		bool DoesDragNeedScrollVertical(Point mouseLoc, ref int timerInterval);
		void DoDragScrollHorizontal(int timerInterval);
		void DoDragScrollVertical(int timerInterval);
	}

	/// <summary>Stand-in: decides what a click on an item does to the selection.</summary>
	public interface ISelectionStrategy
	{
		bool IsMultiSelect { get; }
		bool IsSingleSelect { get; }
		bool OnMouseMessage(ISelectableItem item, ref MouseMessageInfo msgInfo);
		bool ProcessKeyBoardItem(ISelectableItem item, bool shift, bool control);
	}

	/// <summary>Stand-in: lets a caller replace the strategy used for an item.</summary>
	public interface ISelectionStrategyFilter
	{
		ISelectionStrategy GetSelectionStrategy(ISelectableItem item);
	}

	/// <summary>Stand-in: the shared work of the strategies.</summary>
	public abstract class SelectionStrategyBase : ISelectionStrategy
	{
		private ISelectionManager manager;

		protected SelectionStrategyBase(ISelectionManager manager) { this.manager = manager; }

		public ISelectionManager SelectionManager { get { return this.manager; } }
		public virtual bool IsMultiSelect { get { return false; } }
		public virtual bool IsSingleSelect { get { return false; } }
		public virtual bool IsDragEnabled { get { return false; } }

		public virtual bool OnMouseMessage(ISelectableItem item, ref MouseMessageInfo msgInfo)
		{
			if (item == null || this.manager == null || msgInfo.Button != MouseButtons.Left)
				return false;
			return this.ProcessKeyBoardItem(item, (Control.ModifierKeys & Keys.Shift) != 0, (Control.ModifierKeys & Keys.Control) != 0);
		}

		public abstract bool ProcessKeyBoardItem(ISelectableItem item, bool shift, bool control);
	}

	/// <summary>Stand-in: nothing is selected; the item is only activated.</summary>
	public class SelectionStrategyNone : SelectionStrategyBase
	{
		public SelectionStrategyNone(ISelectionManager manager) : base(manager) { }

		public override bool ProcessKeyBoardItem(ISelectableItem item, bool shift, bool control)
		{
			return this.SelectionManager.ActivateItem(item);
		}
	}

	/// <summary>Stand-in: one item at a time is selected.</summary>
	public class SelectionStrategySingle : SelectionStrategyBase
	{
		public SelectionStrategySingle(ISelectionManager manager) : base(manager) { }

		public override bool IsSingleSelect { get { return true; } }

		public override bool ProcessKeyBoardItem(ISelectableItem item, bool shift, bool control)
		{
			if (!item.IsSelectable)
				return this.SelectionManager.ActivateItem(item);
			this.SelectionManager.ActivateItem(item);
			this.SelectionManager.SetPivotItem(item, false);
			return this.SelectionManager.SelectItem(item, true);
		}
	}

	public class SelectionStrategySingleAutoDrag : SelectionStrategySingle
	{
		public SelectionStrategySingleAutoDrag(ISelectionManager manager) : base(manager) { }
		public override bool IsDragEnabled { get { return true; } }
	}

	/// <summary>Stand-in: a control-click toggles an item, a shift-click selects the range from the pivot.</summary>
	public class SelectionStrategyExtended : SelectionStrategyBase
	{
		public SelectionStrategyExtended(ISelectionManager manager) : base(manager) { }

		public override bool IsMultiSelect { get { return true; } }

		public override bool ProcessKeyBoardItem(ISelectableItem item, bool shift, bool control)
		{
			ISelectionManager m = this.SelectionManager;
			if (!item.IsSelectable)
				return m.ActivateItem(item);
			m.ActivateItem(item);
			if (shift && m.GetPivotItem(item) != null)
				return m.SelectRange(item, !control);
			m.SetPivotItem(item, false);
			if (control)
				return item.IsSelected ? m.UnselectItem(item, false) : m.SelectItem(item, false);
			return m.SelectItem(item, true);
		}
	}

	public class SelectionStrategyExtendedAutoDrag : SelectionStrategyExtended
	{
		public SelectionStrategyExtendedAutoDrag(ISelectionManager manager) : base(manager) { }
		public override bool IsDragEnabled { get { return true; } }
	}
}
