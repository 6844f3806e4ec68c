using System;

using TalraBex.Utils.Trace;

namespace TalraBex.DataModel.UIState
{
	/// <summary>
	/// Serves Title Header control state.
	/// </summary>
	[Serializable()]
	public class TitleSelectionItem : ControlStateBase
	{
		private eTitleType mTitleItemType;
		private float mTitleItemWidthRatio;
		/// <summary>
		/// Re-entry guard: while it is set, further writes to TitleItemWidthRatio are ignored.
		/// </summary>
		private bool	mResizing;
		
		/// <summary>
		/// Instantiates inctance of Title Header control state
		/// </summary>
		/// <param name="xiTitleType">Bullet type</param>
		/// <param name="xiTitleItemWidthRatio">bullet item width</param>
		public TitleSelectionItem(eTitleType xiTitleType, float xiTitleItemWidthRatio)
		{
			Trace.Write( eTraceLevel.DEBUG, "Entering TitleSelectionItem.TitleSelectionItem" );
			// Goes through the property setters, so construction also calls ChangeEventFire for
			// the ratio, with an old value of 0.
			this.TitleItemType = xiTitleType;
			this.TitleItemWidthRatio = xiTitleItemWidthRatio;
			Trace.Write( eTraceLevel.DEBUG, "Exiting TitleSelectionItem.TitleSelectionItem" );
		}
	
			
		/// <summary>
		/// Gets/Sets the Title Item Type
		/// </summary>
		public eTitleType TitleItemType
		{
			get { return this.mTitleItemType; }
			set { this.mTitleItemType = value; }
		}
		
		/// <summary>
		/// Gets/Sets the Title Item Width Ratio
		/// </summary>
		public float TitleItemWidthRatio
		{
			get { return this.mTitleItemWidthRatio; }
			set	
			{
				// A change-event handler that writes the ratio back is dropped here rather than
				// recursing. Such writes are not queued.
				if (!this.mResizing)
				{
					try
					{
						this.mResizing = true;
						float lvOldValue = this.mTitleItemWidthRatio;
						this.mTitleItemWidthRatio = value;
						// Fires even when value equals the old value, because no comparison is
						// made.
						this.ChangeEventFire("TitleItemWidthRatio", lvOldValue, value);
					}
					finally
					{
						// The finally clears the flag even if ChangeEventFire throws. Otherwise
						// every later set would be silently ignored.
						this.mResizing = false;
					}
				}
			}
		}	
	}
}
