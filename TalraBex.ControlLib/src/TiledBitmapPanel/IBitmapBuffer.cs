using System.Drawing;

namespace TalraBex.ControlLib.TiledBitmapPanel
{
	/// <summary>
	/// A control that keeps a bitmap of itself, which a TiledBitmapPanel paints in its place.
	/// </summary>
	public interface IBitmapBuffer
	{
		Point Location { get; }

		Size Size { get; }

		Bitmap GetBitmap();

		void DisposeBitmap();
	}
}
