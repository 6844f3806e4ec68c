namespace TalraBex.Common
{
    /// <summary>
    /// Defines the state of the middle button key being pressed or released.
    /// </summary>
    public enum eMiddleButtonState
    {
        /// <summary>
        /// The middle button key has not been pressed or released.
        /// </summary>
        None,
        /// <summary>
        /// The middle button key has been pressed.
        /// </summary>
        Down,
        /// <summary>
        /// The middle button key has been released.
        /// </summary>
        Up,

        // Names the callers use for these states.
        MiddleButtonDown = Down, MiddleButtonUp = Up
    }
}
