using System;

using TalraBex.DataModel.Objects;
using TalraBex.Utils.Trace;

namespace TalraBex.DataModel.UIState
{
    /// <summary>
    /// BulletSelectionItem represents the individual bullets used by the heading control to select
    /// and display lists of Deliverables, Objectives, Success Metrics and Key Issues.
    /// </summary>
    [Serializable()]
    public class BulletSelectionItem : ControlStateBase, IComparable
    {
        private eBulletType mBulletType;
        private float mBulletWidthRatio;
        /// <summary>
        /// This guards against re-entrant width changes made from a handler of the change event.
        /// </summary>
        private bool mResizing = false;

        /// <summary>
        /// Constructor for the BulletSelectionItem.
        /// </summary>
        /// <param name="xiBulletType">The type of bullet that this BulletSelctionItem will represent.</param>
        /// <param name="xiBulletWidthRatio">The width (relative) of the bullet.</param>
        public BulletSelectionItem(eBulletType xiBulletType, float xiBulletWidthRatio)
        {
            Trace.Write(eTraceLevel.DEBUG, "BulletSelectionItem::Constructor()");

            this.BulletType = xiBulletType;
            // Going through the property fires a change event from the constructor, with an old
            // value of 0.
            this.BulletWidthRatio = xiBulletWidthRatio;

            Trace.Write(eTraceLevel.DEBUG, "BulletSelectionItem::Constructor() done.");
        }

        /// <summary>
        /// The width ratio of the bullet.
        /// </summary>
        public float BulletWidthRatio
        {
            set
            {
                // A set that arrives while another set is in progress is ignored silently. That
                // covers a handler that resizes the same bullet in response to ChangeEventFire.
                if (!mResizing)
                {
                    mResizing = true;

                    try
                    {
                        // The old value is captured before the assignment so the event reports
                        // both old and new. A value equal to the current one still fires.
                        float oldVal = mBulletWidthRatio;
                        mBulletWidthRatio = value;
                        ChangeEventFire("BulletWidthRatio", oldVal, value);
                    }
                    finally
                    {
                        // This runs even if a change handler throws, so later sets are not blocked
                        // for good.
                        mResizing = false;
                    }
                }
            }
            get
            {
                return mBulletWidthRatio;
            }
        }

        /// <summary>
        /// The bullet type that this BulletSelectionItem represents.
        /// </summary>
        public eBulletType BulletType
        {
            set
            {
                mBulletType = value;
            }
            get
            {
                return mBulletType;
            }
        }

        /// <summary>
        /// Compare to implementation for this object. BulletSelectionItem objects are
        /// actually streamed into a SortedList iternally, so this implementation is required
        /// for correct operation...
        /// </summary>
        /// <param name="obj">The object to compare to this one.</param>
        /// <returns>An integer representing the difference between this object and the presented object.</returns>
        public int CompareTo(object obj)
        {
            if (obj is BulletSelectionItem)
            {
                // Only the bullet type is compared. Two items of the same type compare as equal
                // whatever their width.
                return mBulletType.CompareTo(((BulletSelectionItem)obj).BulletType);
            }
            else
            {
                // Any object that is not a BulletSelectionItem, including null, compares as equal.
                return 0;
            }
        }
    }
}
