using System;

namespace TalraBex.ControlLib
{
	/// <summary>
	/// Stores the data associated with each of the task sheet buttons used to
	/// make a control column display in the expanded/collapsed format.
	/// </summary>
	public class ControlFormatButtonInfo
	{
		#region Constructors and Finalizers

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="xiClickHandler">A ClickHandler for the associated button.</param>
		/// <param name="xiPositionFromTop">The position of item relative to the top of the visual sheet.</param>
		/// <param name="xiIndex">Index.</param>
		public ControlFormatButtonInfo(EventHandler xiClickHandler, int xiPositionFromTop, int xiIndex)
		{
			Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.TRACELEVEL_ENTRY_EXIT,  "Entry: ControlFormatButtonInfo.ControlFormatButtonInfo()" );

			// The values are stored as given; nothing here checks the handler for null or the
			// position and index for range.
			mClickHandler = xiClickHandler;
			mPositionFromTop = xiPositionFromTop;
			mIndex = xiIndex;

			Utils.Trace.Trace.Write( Utils.Trace.eTraceLevel.TRACELEVEL_ENTRY_EXIT, "Exit : ControlFormatButtonInfo.ControlFormatButtonInfo()" );
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the ClickHandler.
		/// </summary>
		/// <value>The ClickHandler.</value>
		public EventHandler ClickHandler
		{
			// The handler is read-only after construction, so the button's click behaviour is
			// fixed for the lifetime of this object.
			get { return mClickHandler; }
		}

		/// <summary>
		/// Gets the PositionFromTop.
		/// </summary>
		/// <value>The PositionFromTop.</value>
		public int PositionFromTop
		{
			// Together with Index this is fixed at construction, so a row that moves needs a new
			// instance.
			get { return mPositionFromTop; }
		}

		/// <summary>
		/// Gets the Index.
		/// </summary>
		/// <value>The Index.</value>
		public int Index
		{
			get { return mIndex; }
		}

		#endregion

		#region Data Members

		/// <summary>
		/// The click handler. Called when the button is clicked.
		/// </summary>
		protected EventHandler mClickHandler;

		/// <summary>
		/// The vertical location of the item relative to the top of the sheet
		/// </summary>
		protected int mPositionFromTop;

		/// <summary>
		/// The index of the item.
		/// </summary>
		protected int mIndex;
		#endregion
	}
}
