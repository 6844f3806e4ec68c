using System;
using System.Collections;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;

namespace Infragistics.Win.UltraWinSpellChecker
{
	#region UnderlinedErrorCollection Class

	/// <summary>
	/// Represents a collection of <see cref="UnderlinedError"/> derived classes.
	/// </summary>
	public class UnderlinedErrorCollection : System.Collections.ReadOnlyCollectionBase
	{
        #region Constructor

        /// <summary>
		/// Initializes a new instance of <see cref="UnderlinedErrorCollection"/>.
		/// </summary>
		public UnderlinedErrorCollection()
		{
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Returns the value at the specified index. 
        /// </summary>
        public UnderlinedError this[int index]
        {
            get
            {
                return (UnderlinedError)InnerList[index];
            }
        }

        #endregion Properties

        #region Methods

        #region Public

        /// <summary>
        /// Copies the elements of the <see cref="UnderlinedErrorCollection"/> to an <see cref="Array"/>, 
        /// starting at a particular <see cref="Array"/> index.
        /// </summary>
        /// <param name="array">The one-dimensional Array that is the destination of the elements copied from <see cref="UnderlinedErrorCollection"/>. The <see cref="Array"/> must have zero-based indexing.</param>
        /// <param name="index">The zero-based index in <paramref name="array"/> at which copying begins.</param>
        public void CopyTo(UnderlinedError[] array, int index)
        {
            ((ICollection)this).CopyTo(array, index);
        }

        /// <summary>
        /// Returns the index of an <see cref="UnderlinedError"/> that starts at specified index position.
        /// </summary>
        /// <param name="index">The position of the starting character (index is zero-bound).</param>
        /// <returns>The index of the found element or -1 if the element was not found.</returns>
        public int GetUnderlinedErrorStartingAt(int index)
        {
            // The probe needs only a start index, since the comparer looks at nothing else.
            int position = this.IndexOf(new UnderlinedError(null, new Error(null, index, null, ErrorType.Spelling)));
            // BinarySearch returns a negative complement when not found; every negative is mapped
            // to -1.
            return position < 0 ? -1 : position;
        }

        #endregion Public

        #region Internal

        /// <summary>
        /// Adds the specified <see cref="UnderlinedError"/> object to the <see cref="UnderlinedErrorCollection"/>.
        /// </summary>
        /// <param name="underlinedError">The object to add to the collection. Cannot be null.</param>
        internal protected void Add(UnderlinedError underlinedError)
        {
            // Null is rejected because the duplicate check and comparer read
            // underlinedError.Error.
            if (underlinedError == null)
                throw new ArgumentNullException("underlinedError");
            
            // Check to make sure we don't already have this underlined error. Not just that we don't
            // have it already, but that we don't have one that's just like it (based on the start
            // and end indexes).
            //
            for ( int i = 0; i < this.InnerList.Count; i++ )
            {
                UnderlinedError err = this[i];
                if ( err.Error.StartIndex == underlinedError.Error.StartIndex 
                     && err.Error.EndIndex == underlinedError.Error.EndIndex )
                    return;
            }

            this.InnerList.Add(underlinedError);
            // Re-sorting after every add keeps the list in start order, which the binary searches
            // in IndexOf depend on.
            this.InnerList.Sort(new UnderlinedError.UnderlineComparer());
        }

        /// <summary>
        /// Removes all elements from the <see cref="UnderlinedErrorCollection"/>.
        /// </summary>
        internal protected void Clear()
        {
            this.InnerList.Clear();
        }

        /// <summary>
        /// Removes the first occurrence of a specific object from the <see cref="UnderlinedErrorCollection"/>.
        /// </summary>
        /// <param name="underlinedError">The object to remove from the <see cref="UnderlinedErrorCollection"/>.</param>
        /// <returns>true if the specified object was successfully removed from <see cref="UnderlinedErrorCollection"/>; otherwise, false. This method also returns false if item is not found in the original <see cref="UnderlinedErrorCollection"/>.</returns>
        internal protected bool Remove(UnderlinedError underlinedError)
        {
            // Removal matches by start index, so any item starting at the same position can be
            // removed, not only this instance.
            int index = this.IndexOf(underlinedError);
            if (index >= 0)
            {
                this.InnerList.RemoveAt(index);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes the element at the specified index of the <see cref="UnderlinedErrorCollection"/>.
        /// </summary>
        /// <param name="index">The zero-based index of the element to remove.</param>
        internal protected void RemoveAt(int index)
        {
            // Removing by index leaves the remaining items in start order.
            this.InnerList.RemoveAt(index);
        }

        internal int IndexOf(Error error)
        {
            // The probe has no spell checker; it is only used for comparison and must not be
            // painted.
            return IndexOf(new UnderlinedError(null, error));
        }

        #endregion Internal

        #region Private

        private int IndexOf(UnderlinedError error)
        {
            // Valid only while InnerList is sorted by start index; a negative result means no item
            // has that start.
            return this.InnerList.BinarySearch(error, new UnderlinedError.UnderlineComparer());
        }

        #endregion Private

        #endregion Methods
    }

    #endregion UnderlinedErrorCollection Class
}
