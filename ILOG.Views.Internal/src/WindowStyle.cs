using System.ComponentModel;

namespace ILOG.Views.Internal
{
	/// <summary>
	/// Window styles.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class WindowStyle
	{
		/// <summary>
		/// The window has a border with a sunken edge.
		/// </summary>
		public const int WS_EX_CLIENTEDGE = 0x200;
		/// <summary>
		/// The window has a thin-line border.
		/// </summary>
		public const int WS_BORDER = 0x00800000;
	}
}
