using System.ComponentModel;

namespace ILOG.Views.Internal {
	/// <summary>
	/// ShowWindow() Commands.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class ShowWindowStyles {


    /// <summary>
    /// Hides the window and activates another window.
    /// </summary>
    public const short SW_HIDE = 0;
    /// <summary>
    /// Activates and displays a window. If the window is minimized or
    /// maximized, the system restores it to its original size and position.
    /// An application should specify this flag when displaying the window
    /// for the first time.
    /// </summary>
    public const short SW_SHOWNORMAL = 1;
    /// <summary>
    /// Activates the window and displays it as a minimized window.
    /// </summary>
    public const short SW_SHOWMINIMIZED = 2;
    /// <summary>
    /// Activates the window and displays it as a maximized window.
    /// </summary>
    public const short SW_SHOWMAXIMIZED = 3;
    /// <summary>
    /// Displays a window in its most recent size and position.
    /// </summary>
    public const short SW_SHOWNOACTIVATE = 4;
    /// <summary>
    /// Activates the window and displays it in its current size and position.
    /// </summary>
    public const short SW_SHOW = 5;
    /// <summary>
    /// Minimizes the specified window and activates the next top-level
    /// window in the Z order.
    /// </summary>
    public const short SW_MINIMIZE = 6;
    /// <summary>
    /// Displays the window as a minimized window.
    /// This value is similar to SW_SHOWMINIMIZED, except
    /// the window is not activated.
    /// </summary>
    public const short SW_SHOWMINNOACTIVE = 7;
    /// <summary>
    /// Displays the window in its current state.
    /// This value is similar to SW_SHOW, except
    /// the window is not activated.
    /// </summary>
    public const short SW_SHOWNA = 8;
    /// <summary>
    /// Activates and displays the window.
    /// If the window is minimized or
    /// maximized, the system restores it to its original size and position.
    /// An application should specify this flag when restoring a minimized window.
    /// </summary>
    public const short SW_RESTORE = 9;
    /// <summary>
    /// Sets the show state based on the SW_* value specified in the
    /// STARTUPINFO structure passed to the CreateProcess function
    /// by the program that started the application.
    /// </summary>
    public const short SW_SHOWDEFAULT = 10;

    /// <summary>forces window minimized even if it is in nonresponding state</summary>
    public const short SW_FORCEMINIMIZE  = 11;
    /// <summary>Maximum number of SW_*-values</summary>
    public const short SW_MAX            = 11;

    /// <summary>
    /// Maximize and Minimize styles.
    /// </summary>
    public const short SW_NORMAL = SW_SHOWNORMAL;
    /// <summary>
    ///  Maximize and Minimize styles.
    /// </summary>
    public const short SW_MAXIMIZE = SW_SHOWMAXIMIZED;


	}

}
