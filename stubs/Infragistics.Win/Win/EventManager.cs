// Stand-in for the absent Infragistics.Win core: the event manager base that components derive
// their event managers from, and the drop-down button elements of editors, written from their
// callers (UltraWinSchedule's event manager and calendar drop-down button). Each event id can be disabled, and
// an event counts as in progress between IncrementInProgress and DecrementInProgress.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>Stand-in: enables and disables a component's events by id and tracks those in progress.</summary>
	public abstract class EventManagerBase
	{
		private bool[] disabled;
		private int[] inProgress;
		private bool allEventsEnabled = true;

		protected EventManagerBase(int eventCount)
		{
			this.disabled = new bool[eventCount];
			this.inProgress = new int[eventCount];
		}

		/// <summary>False disables every event whatever its own setting.</summary>
		public bool AllEventsEnabled { get { return this.allEventsEnabled; } set { this.allEventsEnabled = value; } }

		protected bool IsEnabled(int eventId) { return this.allEventsEnabled && !this.disabled[eventId]; }

		protected bool IsEnabled(int[] eventIds)
		{
			foreach (int id in eventIds)
				if (!this.IsEnabled(id))
					return false;
			return true;
		}

		protected void SetEnabled(int eventId, bool enabled) { this.disabled[eventId] = !enabled; }

		protected void SetEnabled(int[] eventIds, bool enabled)
		{
			foreach (int id in eventIds)
				this.SetEnabled(id, enabled);
		}

		protected bool InProgress(int eventId) { return this.inProgress[eventId] > 0; }
		protected void IncrementInProgress(int eventId) { this.inProgress[eventId]++; }
		protected void DecrementInProgress(int eventId) { if (this.inProgress[eventId] > 0) this.inProgress[eventId]--; }

		/// <summary>True when the event is enabled and not already being raised.</summary>
		protected bool CanFireEvent(int eventId) { return this.IsEnabled(eventId) && !this.InProgress(eventId); }
	}

	/// <summary>Stand-in: the drop-down button of an editor's element.</summary>
	public class DropDownButtonUIElement : ButtonUIElementBase
	{
		public DropDownButtonUIElement(UIElement parent) : base(parent) { }

		public override UIElementButtonStyle ButtonStyle { get { return UIElementButtonStyle.ComboBox; } }

		/// <summary>The appearance a button has before its owner's is applied; none by default.</summary>
		protected virtual void InitializeDefaultAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps) { }

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.InitializeDefaultAppearance(ref appearance, ref requestedProps);
		}

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			DrawUtility.DrawArrow(drawParams.Graphics, this.RectInsideBorders, ArrowUIElement.ArrowOrientation.Down,
				drawParams.AppearanceData.ForeColor.IsEmpty ? SystemColors.ControlText : drawParams.AppearanceData.ForeColor);
		}
	}

	/// <summary>Stand-in: the drop-down button of a text editor's element; its appearance comes from the editor's owner.</summary>
	public class EditorWithTextBaseDropDownButtonUIElement : DropDownButtonUIElement
	{
		public EditorWithTextBaseDropDownButtonUIElement(EmbeddableUIElementBase parent) : base(parent) { }

		public EmbeddableUIElementBase EmbeddableElement { get { return this.Parent as EmbeddableUIElementBase; } }

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			EmbeddableUIElementBase e = this.EmbeddableElement;
			if (e != null && e.Owner != null)
				e.Owner.ResolveAppearance(e.OwnerContext, ref appearance, ref requestedProps, EmbeddableEditorArea.Button, false, null);
			base.InitAppearance(ref appearance, ref requestedProps);
		}
	}
}
