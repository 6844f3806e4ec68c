using System;

namespace TalraBex.Commands
{
    /// <summary>
    /// Each value is a separate bit, so they combine; Normal means none set.
    /// </summary>
    [Flags]
    public enum eUndoBehaviour
    {
        Normal = 0,
        UndoNextCommand = 1,
        UndoOnPrevious = 2,
        NoRedo = 4,

        // Names that callers use for the behaviours above.
        NormalUndo = Normal,
        kStandard = Normal,
        Required = Normal,
        NotApplicable = Normal,
        MultipleCommandOneGuid = Normal,
        // Undone together with the command before, so they make no undo step of their own.
        kAddAfterCurrentlyExecutingCommand = UndoOnPrevious,
        kInOtherCommandBatch = UndoOnPrevious,
        NoUndo = UndoOnPrevious,
        eNoUndo = UndoOnPrevious,
        NONE = UndoOnPrevious,
        DoNotSaveInUndoList = UndoOnPrevious,
        Discard = UndoOnPrevious
    }
}
