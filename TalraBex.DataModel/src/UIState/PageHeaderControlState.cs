using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;
using TalraBex.ConfigLibrary;
using TalraBex.DataModel.Filters;
using TalraBex.DataModel.Objects;
using TalraBex.Language;
using TalraBex.Utils.Trace;

namespace TalraBex.DataModel.UIState
{
	/// <summary>
	/// This class represents the state of the page header control.  This control is rendered at the 
	/// top of the output pages.
	/// </summary>
	[XmlType("PageHeaderControlState")]
	[Serializable]
	public class PageHeaderControlState : ControlState
	{
		// The names that the change events carry are the names of the properties.
		private const string PROPERTY_TITLE_SELECTION_STATE = "TitleSelection";
		private const string PROPERTY_BULLET_SELECTION_STATE = "BulletSelection";
		private const string PROPERTY_SHOWBRILANIXS = "ShowBrilanixs";

		/// <summary>
		/// The default font size in points for the title label.
		/// </summary>
		protected float mTitleLabelFontSize;

		/// <summary>
		/// The default size in points for the title text.
		/// </summary>
		protected float mTitleTextFontSize;

		/// <summary>
		/// The font size in points for the status strip title items.
		/// </summary>
		protected float mStatusFontSize;

		/// <summary>
		/// Whether to show brilanixs in the white strip for gantt views
		/// </summary>
		protected bool mShowBrilanixs;

		/// <summary>
		/// An array list of BulletSelectionItem object instances.  They determine which bullet items shall be
		/// displayed.
		/// </summary>
		protected ArrayList mBulletSelection = new ArrayList();

		/// <summary>
		/// An array list of TitleSelectionItem object instances.  They determine which title items shall be
		/// displayed.
		/// </summary>
		protected ArrayList mTitleSelection = new ArrayList();

		/// <summary>
		/// The height of the control before the bullet selection was changed.
		/// </summary>
		protected float mOldBulletHeightRatio = -1.0f;

        /// <summary>
        /// The height ratio of the custom title.
        /// </summary>
        protected float mSlideTitleHeightRatio;

        /// <summary>
        /// Initialises a new instance of the PageHeaderControlState class.
        /// </summary>
        public PageHeaderControlState() : base()
		{
			Trace.Write(eTraceLevel.INFRA_INFO, "> PageHeaderControlState.PageHeaderControlState");
            mSlideTitleHeightRatio = 0.05f;
			mTitleLabelFontSize = CustomSettings.Font.Header.TitleSize;
			// Note the crossed sources: the title label size comes from TitleSize, and the title
			// text size comes from TitleLabelSize.
			mTitleTextFontSize = CustomSettings.Font.Header.TitleLabelSize;
			mStatusFontSize = CustomSettings.Font.Header.StatusSize;
			Trace.Write(eTraceLevel.INFRA_INFO, "< PageHeaderControlState.PageHeaderControlState");
		}

		/// <summary>
		/// Adds a title item to the output.
		/// </summary>
		/// <param name="xiIndex">The zero based index of where the title item should be inserted.  Valid values
		/// are 0 to one more than the number of title elements selected.</param>
		/// <param name="xiItem">The title object to insert.</param>
		public void AddBulletSelection(int xiIndex, BulletSelectionItem xiItem)
		{
			Trace.Write(eTraceLevel.CALL, "> PageHeaderControlState.AddBulletSelection");
			int lFoundRecord = -1;

			// Remove the current item if it exists in the list.
			Trace.Write(eTraceLevel.INFO, "Removing...");
			// A bullet type occurs at most once. Any existing entry of that type is removed before
			// the insert.
			foreach(BulletSelectionItem lItem in mBulletSelection)
			{
				if (lItem.BulletType == xiItem.BulletType)
				{
					lFoundRecord = mBulletSelection.IndexOf(lItem);
				}
			}
			if (lFoundRecord >= 0)
			{
				mBulletSelection.RemoveAt(lFoundRecord);
			}

			Trace.Write(eTraceLevel.INFO, "Inserting...");
			// An index past the end appends, and a negative index inserts at the front. Any index
			// is accepted.
			if (xiIndex >=0 && xiIndex < mBulletSelection.Count)
			{
				mBulletSelection.Insert(xiIndex, xiItem);
			}
			else if (xiIndex < 0)
			{
				mBulletSelection.Insert(0,xiItem);
			}
			else
			{
				mBulletSelection.Add(xiItem);
			}
			// The final Sort puts items back in their own comparison order, so the position chosen
			// above does not survive.
			mBulletSelection.Sort();
			Trace.Write(eTraceLevel.CALL, "< PageHeaderControlState.AddBulletSelection");
		}

		/// <summary>
		/// Clear all bullet selection items.  This is a clean and total removal.
		/// </summary>
		public void ClearBulletSelection()
		{
			Trace.Write(eTraceLevel.CALL, "> PageHeaderControlState.ClearBulletSelection");
			mBulletSelection.Clear();
			Trace.Write(eTraceLevel.CALL, "< PageHeaderControlState.ClearBulletSelection");
		}

		/// <summary>
		/// Modifies the bullet objects to stretch it out to fill the width of the control.
		/// </summary>
		public void StretchBulletSelection()
		{
			Trace.Write(eTraceLevel.CALL, "> PageHeaderControlState.StretchSelection");
			float lTotalWidth = 0.0f;

			// Calculate the total ratio looked at by the title elements selected.
			Trace.Write(eTraceLevel.INFO, "Calculating total ratio...");
			foreach (BulletSelectionItem lItem in mBulletSelection)
			{
				lTotalWidth += (float) lItem.BulletWidthRatio;
			}

			for (int lIndex = 0; lIndex < mBulletSelection.Count; lIndex++)
			{
				BulletSelectionItem lItem = (BulletSelectionItem) mBulletSelection[lIndex];
				// Widths are scaled so that they add up to 1. For example, 0.2 and 0.6 become 0.25
				// and 0.75. If they total zero, each item gets an equal share, and an empty list
				// does nothing.
				if (lTotalWidth > 0.0f)
				{
					lItem.BulletWidthRatio = (float) lItem.BulletWidthRatio / lTotalWidth;
				}
				else
				{
					lItem.BulletWidthRatio = 1.0f / mBulletSelection.Count;
				}
			}
			Trace.Write(eTraceLevel.CALL, "< PageHeaderControlState.StretchSelection");
		}

		/// <summary>
		/// Adds a title item to the output.
		/// </summary>
		/// <param name="xiIndex">The zero based index of where the title item should be inserted.  Valid values
		/// are 0 to one more than the number of title elements selected.</param>
		/// <param name="xiItem">The title object to insert.</param>
		public void AddTitleSelection(int xiIndex, TitleSelectionItem xiItem)
		{
			Trace.Write(eTraceLevel.CALL, "> PageHeaderControlState.AddTitleSelection");
			int lFoundRecord = -1;

			// Remove the current item if it exists in the list.
			Trace.Write(eTraceLevel.INFO, "Removing...");
			foreach(TitleSelectionItem lItem in mTitleSelection)
			{
				if (lItem.TitleItemType == xiItem.TitleItemType)
				{
					lFoundRecord = mTitleSelection.IndexOf(lItem);
				}
			}
			if (lFoundRecord >= 0)
			{
				mTitleSelection.RemoveAt(lFoundRecord);
			}

			Trace.Write(eTraceLevel.INFO, "Inserting...");
			// Unlike bullets, title items keep the position asked for, as there is no sort
			// afterwards.
			if (xiIndex >=0 && xiIndex < mTitleSelection.Count)
			{
				mTitleSelection.Insert(xiIndex, xiItem);
			}
			else if (xiIndex < 0)
			{
				mTitleSelection.Insert(0,xiItem);
			}
			else
			{
				mTitleSelection.Add(xiItem);
			}
			Trace.Write(eTraceLevel.CALL, "< PageHeaderControlState.AddTitleSelection");
		}

		/// <summary>
		/// Clear all title selection items.  This is a clean and total removal.
		/// </summary>
		public void ClearTitleSelection()
		{
			Trace.Write(eTraceLevel.INFRA_INFO, "> PageHeaderControlState.ClearTitleSelection");
			mTitleSelection.Clear();
			Trace.Write(eTraceLevel.INFRA_INFO, "< PageHeaderControlState.ClearTitleSelection");
		}

		/// <summary>
		/// Modifies the title objects to stretch it out to fill the width of the control.
		/// </summary>
		public void StretchTitleSelection()
		{
			Trace.Write(eTraceLevel.CALL, "> PageHeaderControlState.StretchSelection");
			float lTotalWidth = 0.0f;

			// Calculate the total ratio looked at by the title elements selected.
			Trace.Write(eTraceLevel.INFO, "Calculating total ratio...");
			foreach (TitleSelectionItem lItem in mTitleSelection)
			{
				lTotalWidth += (float) lItem.TitleItemWidthRatio;
			}

			for (int lIndex = 0; lIndex < mTitleSelection.Count; lIndex++)
			{
				TitleSelectionItem lItem = (TitleSelectionItem) mTitleSelection[lIndex];
				// This is the same normalisation as for bullets: widths scaled to sum to 1, or
				// split equally when the total is zero.
				if (lTotalWidth > 0.0f)
				{
					lItem.TitleItemWidthRatio = (float) lItem.TitleItemWidthRatio / lTotalWidth;
				}
				else
				{
					lItem.TitleItemWidthRatio = 1.0f / mTitleSelection.Count;
				}
			}
			Trace.Write(eTraceLevel.CALL, "< PageHeaderControlState.StretchSelection");
		}

		/// <summary>
		/// Adds a new filter to the filter collection.  This allows the page header to pick up title items from
		/// the filter.
		/// </summary>
		/// <param name="xiFilter">The filter to add to the list.</param>
		public override void AddFilter(TalraBexCollectionFilter xiFilter)
		{
			Trace.Write(eTraceLevel.INFRA_INFO, "> PageHeaderControlState.AddFilter");
			Trace.Write(eTraceLevel.INFRA_INFO, "< PageHeaderControlState.AddFilter");
		}

        /// <summary>
        /// Gets the height ratio of a custom title if it exists.
        /// </summary>
        public float TitleHeightRatio
        {
            get
            {
                Trace.Write(eTraceLevel.INFRA_INFO, "> PageHeaderControlState.TitleHeightRatio");
                // This gives the custom title's height as a fraction of this header rather than of
                // the page. For example, 0.05 divided by a 0.10 header gives 0.5.
                return mSlideTitleHeightRatio / mHeightRatio;
            }
        }

        /// <summary>
        /// Gets/set the height ratio of a custom title if it exists.
        /// </summary>
        public float SlideTitleHeightRatio
        {
            get
            {
                return mSlideTitleHeightRatio;
            }

            set
            {
                mSlideTitleHeightRatio = value;
            }
        }

		/// <summary>
		/// Gets/sets the title item list.
		/// </summary>
		public ArrayList TitleSelection
		{
			get
			{
				Trace.Write(eTraceLevel.INFRA_INFO, "> PageHeaderControlState.TitleSelection get");
				// Callers get a read-only wrapper, so changes must go through the setter or the
				// Add and Clear methods.
				return ArrayList.ReadOnly(mTitleSelection);
			}
			set
			{
				ArrayList lOldList = mTitleSelection;
				// The list passed in is stored as it is, not copied.
				mTitleSelection = value;
				ChangeEventFire(PROPERTY_TITLE_SELECTION_STATE, lOldList, mTitleSelection);
			}
		}

		/// <summary>
		/// Gets/sets the old height ratio.
		/// </summary>
		public float OldBulletHeightRatio
		{
			get
			{
				Trace.Write(eTraceLevel.INFRA_INFO, "> SlideViewState.OldBulletHeightRatio get");
				return mOldBulletHeightRatio;
			}
			set
			{
				Trace.Write(eTraceLevel.INFO, "> SlideViewState.OldBulletHeightRatio set");
				mOldBulletHeightRatio = value;
			}
		}
		
		/// <summary>
		/// Gets the title item list.
		/// </summary>
		public BulletSelectionItem[] BulletSelection
		{
			get
			{
				Trace.Write(eTraceLevel.INFRA_INFO, "> PageHeaderControlState.BulletSelection get");
				// Callers get a copy, so changing the returned array does not alter the selection.
				return (BulletSelectionItem[]) mBulletSelection.ToArray(typeof(BulletSelectionItem));
			}
			set
			{
				ArrayList lOldList = mBulletSelection;
				// The setter copies the array, sorts it, then moves FreeText to the end. FreeText
				// is therefore always last, whatever its sort position. The loop breaks right
				// after changing the list, so the enumerator is never advanced after that change.
				mBulletSelection = new ArrayList(value);
				// Bullets are now sorted by EnumValue not "OrderDisplayedInCustomisation"
				mBulletSelection.Sort();
				// Force Free Text to be the last displayed.
				foreach(BulletSelectionItem lItem in mBulletSelection)
				{
					if (lItem.BulletType == eBulletType.FreeText)
					{
						mBulletSelection.Remove(lItem);
						mBulletSelection.Add(lItem);
						break;
					}
				}
				ChangeEventFire(PROPERTY_BULLET_SELECTION_STATE, lOldList, mBulletSelection);
			}
		}
		
		/// <summary>
		/// The default font size in points for the title label.
		/// </summary>
		public float TitleLabelFontSize 
		{
			get
			{
				Trace.Write(eTraceLevel.INFRA_INFO, "> PageHeaderControlState.TitleLabelFontSize get");
				return mTitleLabelFontSize;
			}
			set
			{
				Trace.Write(eTraceLevel.INFO, "> PageHeaderControlState.TitleLabelFontSize set");
				mTitleLabelFontSize = value;
			}
		}

		/// <summary>
		/// The default size in points for the title text.
		/// </summary>
		public float TitleTextFontSize 
		{
			get
			{
				Trace.Write(eTraceLevel.INFRA_INFO, "> PageHeaderControlState.TitleTextFontSize get");
				return mTitleTextFontSize;
			}
			set
			{
				Trace.Write(eTraceLevel.INFO, "> PageHeaderControlState.TitleTextFontSize set");
				mTitleTextFontSize = value;
			}
		}

		/// <summary>
		/// The font size in points for the status bar title items.
		/// </summary>
		public float StatusFontSize 
		{
			get
			{
				Trace.Write(eTraceLevel.INFRA_INFO, "> PageHeaderControlState.StatusFontSize get");
				return mStatusFontSize;
			}
			set
			{
				Trace.Write(eTraceLevel.INFO, "> PageHeaderControlState.StatusFontSize set");
				mStatusFontSize = value;
			}
		}

		/// <summary>
		/// Setting this property raises a change event with the old and new values, even when the
		/// value stays the same.
		/// </summary>
		public bool ShowBrilanixs 
		{
			get
			{
				Trace.Write(eTraceLevel.INFRA_INFO, "> PageHeaderControlState.ShowBrilanixs get");
				return mShowBrilanixs;
			}
			set
			{
				Trace.Write(eTraceLevel.INFO, "> SlideViewState.ShowBrilanixs set");
				bool lOldState = mShowBrilanixs;
				mShowBrilanixs = value;
				ChangeEventFire(PROPERTY_SHOWBRILANIXS, lOldState, mShowBrilanixs);
			}
		}
    }
}
