namespace Infragistics.Win
{
	/// <summary>
	/// The kind of keyboard event reported by a key hook.
	/// </summary>
	internal enum KeyEventType
	{
		/// <summary>
		/// KeyHookEventArgs reports one of these two kinds for each key.
		/// </summary>
		KeyDown = 0,
		KeyUp = 1,
	}

	/// <summary>
	/// Handles a key reported by a key hook.
	/// </summary>
	internal delegate void KeyHookEventHandler(object sender, KeyHookEventArgs e);
}
