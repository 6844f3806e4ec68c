// Stand-in core pieces that the UltraWinGrid stand-in (stubs/Infragistics.Win.UltraWinGrid) needs and that
// the core stand-in did not yet hold, written from the grid's and the program's callers.
using System.Runtime.CompilerServices;

// The grid's elements run the control's draw filter in each drawing phase, which needs the phase setter
// of UIElementDrawParams and the element drawing entry that the core keeps internal.
[assembly: InternalsVisibleTo("Infragistics.Win.UltraWinGrid")]

// EmbeddableEditorBase.SupportsAutoSizeEdit (asked here): added to the core (Win/Editors.cs).
// Added to the core since: UltraControlBase.SupportThemes with a setter; EmbeddableEditorBase.SelectedText /
// SelectionStart / SelectionLength, InitializeFrom, IsValidValue(out string) and SubObjectDisposed (it is a
// SubObjectBase now); UIElement.Contains(Point), PointInElement(Point, bool, bool), a parameterless UIElement
// constructor; ValueListItemsCollection.Insert(int, object, string).

namespace Infragistics.Win
{
	/// <summary>Stand-in: the drop-down button part of a combo editor's element (TalraBex.ControlLib GridBase.DrawHelpersAndEditableText.cs looks for it among the element's children).</summary>
	public class EditorWithComboDropDownButtonUIElement : UIElement
	{
		public EditorWithComboDropDownButtonUIElement(UIElement parent) : base(parent) { }
	}
}
