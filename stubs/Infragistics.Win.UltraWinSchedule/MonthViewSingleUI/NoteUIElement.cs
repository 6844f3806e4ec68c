// Stand-in (the schedule's missing MonthViewSingle.NoteUIElement): a note shown in a day of the month
// view; written from its callers in the UltraWinSchedule source (DayUIElement, UltraMonthViewSingleBase).
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// Element that shows a note's description in a day of the month view.
	/// </summary>
	public partial class NoteUIElement : ActivityUIElement
	{
		public NoteUIElement( UIElement parent, Note note ) : base( parent )
		{
			this.PrimaryContext = note;
		}

		/// <summary>The note shown.</summary>
		public Note Note
		{
			get { return this.PrimaryContext as Note; }
		}

		/// <summary><see cref="ActivityUIElement.Selected"/></summary>
		protected internal override bool Selected
		{
			get { return this.Note != null && this.Note.Selected; }
		}

		/// <summary><see cref="UIElement.SelectableItem"/></summary>
		public override Infragistics.Shared.ISelectableItem SelectableItem
		{
			get { return this.Note; }
		}

		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			UltraMonthViewSingleBase ctl = this.ScheduleControl;
			if ( ctl != null && this.Note != null )
				ctl.ResolveNoteAppearance( this.Note, ref appearance, ref requestedProps );
		}

		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			if ( this.Note != null )
				drawParams.DrawString( this.Note.Description, this.RectInsideBorders );
		}

		public override bool IsAccessibleElement
		{
			get { return true; }
		}

		private AccessibleObject accessibleObject;

		public override AccessibleObject AccessibilityInstance
		{
			get { return UltraMonthViewSingleBase.GetElementAccessibilityInstance( this, ref this.accessibleObject ); }
		}

		/// <summary>
		/// The accessible object of a note: named by its description.
		/// </summary>
		public class NoteAccessibleObject : ActivityTextAccessibleObject
		{
			private NoteUIElement noteUIElement;

			public NoteAccessibleObject( NoteUIElement noteUIElement ) : base( noteUIElement )
			{
				this.noteUIElement = noteUIElement;
			}

			protected override string ActivityText
			{
				get { return this.noteUIElement.Note != null ? this.noteUIElement.Note.Description : null; }
			}
		}
	}
}
