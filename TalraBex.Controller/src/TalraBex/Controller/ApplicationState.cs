/*
 * Defines two enums: the application's interaction modes and the pending cut, copy or paste
 * operation. Alias members reuse existing values, so they compare equal to their primary member.
 */
using System.Windows.Forms;
using TalraBex.Controller;
using TalraBex.DataModel;
using TalraBex.DataModel.UIState;
using TalraBex.DataModel.Filters;
using TalraBex.DataModel.Objects;
using TalraBex.Utils.Trace;
using TalraBex.Utils;
using TalraBex.ConfigLibrary;

namespace TalraBex.Controller
{
    public enum eApplicationMode
	{
		Normal,
		Dragging,
		AddStart,
		AddEnd,
		MouseWheelScroll,
        FormatPainter,
		MultipleSelect,
		Events,
		Menu,
		/// <summary>
		/// New modes belong above the aliases; one added after them without a value would continue
		/// from the previous alias, e.g. 7 after MULTISELECT, and collide with Events.
		/// </summary>
		RenamingActivityGroup,

		// Names that callers use for the modes above.
		NORMAL = Normal,
		ArrowMode = Normal,
		Add = AddStart,
		AddObject = AddStart,
		AddWithDrag = AddStart,
		DragAndDrop = Dragging,
		FormatPainterActive = FormatPainter,
		FormatPainterAppliesTo = FormatPainter,
		MULTISELECT = MultipleSelect
	}

    public enum eCutCopyPaste
    {
        None,
        Cut,
        Copy,
        Paste,

        // Names that callers use for no cut, copy or paste.
        NONE = None,
        Normal = None,
        Other = None,
        NoOperation = None,
        Undefined = None,
        NotSet = None
    }
}
