using System;
using System.Reflection;

using TalraBex.Utils.Trace;

namespace TalraBex.DataModel
{
	/// <summary>
	/// Compares objects by their sort order property
	/// </summary>
	public class SortOrderComparer : TalraBexCollectionComparer
	{
        private PropertyInfo mSortOrderProperty;
        private bool mReverseOrder;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public SortOrderComparer() : this(false)
        {
            Trace.Write(eTraceLevel.METHODS, _garrovel_EncryptedStringManager.GetString(992));
            Trace.Write(eTraceLevel.METHODS, _garrovel_EncryptedStringManager.GetString(993));
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xiReverseOrder">Whether to sort in reverse order</param>
        public SortOrderComparer(bool xiReverseOrder) : base(eRelationship.Null, null, null)
        {
            Trace.Write(eTraceLevel.METHODS, _garrovel_EncryptedStringManager.GetString(992));
            mReverseOrder = xiReverseOrder;
            Trace.Write(eTraceLevel.METHODS, _garrovel_EncryptedStringManager.GetString(993));
        }

        /// <summary>
        /// Compares two objects of the same type by their sort order
        /// </summary>
        /// <param name="x">First object</param>
        /// <param name="y">Second object</param>
        /// <returns>The result of the comparison</returns>
        public override int Compare(object x, object y)
        {
            Trace.Write(eTraceLevel.METHODS, _garrovel_EncryptedStringManager.GetString(994));

            if (mSortOrderProperty == null)
            {
                // The property is looked up from the first x compared and cached, so one instance
                // should only compare one type.
                mSortOrderProperty = x.GetType().GetProperty(_garrovel_EncryptedStringManager.GetString(35));
            }

            // Throws when the type lacks the property or x and y differ in type.
            if (mSortOrderProperty == null || x.GetType() != y.GetType())
            {
                throw new ArgumentException(_garrovel_EncryptedStringManager.GetString(995));
            }

            Trace.Write(eTraceLevel.METHODS, _garrovel_EncryptedStringManager.GetString(996));

            // Reversing swaps the operands. For sort orders 1 and 3, normal order gives a negative
            // result and reversed gives a positive one. The value must be an int.
            int sortOrder = (int)mSortOrderProperty.GetValue(mReverseOrder ? y : x, null);
            return sortOrder.CompareTo(mSortOrderProperty.GetValue(mReverseOrder ? x : y, null));
        }
	}
}
