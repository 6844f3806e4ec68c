using System;
using System.Drawing;

using TalraBex.Common;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects.ReadOnly;

namespace TalraBex.ControlLib
{
	#region ScrollControlIntoView
	/// <summary>
	/// EventArgs class that ask container to set
	/// focus to ISupportScrollIntoView object.
	/// </summary>
	public class ScrollControlIntoViewArgs : EventArgs
	{
		/// <summary>
		/// Set once in the constructor; the container uses it to scroll this rectangle into view.
		/// </summary>
		private readonly Rectangle mVisibleRect;

		/// <summary>
		/// Create EventArgs.
		/// </summary>
		/// <param name="xiVisibleRect">Rectangle that must be visible</param>
		public ScrollControlIntoViewArgs( Rectangle xiVisibleRect )
		{
			mVisibleRect = xiVisibleRect;
		}

		public Rectangle VisibleRect
		{
			get
			{
				return mVisibleRect;
			}
		}
	}
	#endregion
}
