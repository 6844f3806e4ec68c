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
        NoRedo = 4
    }
}
