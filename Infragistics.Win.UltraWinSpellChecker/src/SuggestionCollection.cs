using Microsoft.Win32;
using System;
using System.Collections;

using EnumType = System.Int16;

namespace Infragistics.Win.UltraWinSpellChecker
{
    /// <summary>
    /// A readonly class that provides for a way to retrieve the suggestions
    /// made by the spell checker.
    /// </summary>
    public class SuggestionCollection : ReadOnlyCollectionBase
    {
        #region Wrapper Methods/Properties

        #region CopyTo

        /// <summary>
        /// Copies the elements of the collection to a specified, one-dimensional <see cref="System.Array"/>, starting at the specified index.
        /// </summary>
        /// <param name="array">The one-dimensional array of type String that is the destination of the elements copied from the collection.</param>
        /// <param name="index">The index in array at which copying begins.</param>
        public void CopyTo(string[] array, int index)
        {
            ((ICollection)this).CopyTo(array, index);
        } 

        #endregion CopyTo

        #region Item

        /// <summary>
        /// Gets the element at the specified index.
        /// </summary>
        public string this[int index]
        {
            // The cast cannot fail because the constructor adds only strings.
            get { return (string)base.InnerList[index]; }
        }

        #endregion Item

        #region Constructor

        /// <summary>
        /// Creates an instance of the SuggestionCollection class.
        /// </summary>
        /// <param name="suggestions">A collection of suggestions.</param>
        public SuggestionCollection(ICollection suggestions)
        {
            // validate parameters.
            if (null == suggestions)
            {
                // A null collection is rejected. An empty one gives an empty collection.
                throw new ArgumentNullException("suggestions");
            }

            // iterate over the collection and store the contents
            foreach (string suggestion in suggestions)
            {
                // Duplicates are dropped and first-seen order is kept. Contains is a linear
                // search, so construction is quadratic in the number of suggestions.
                if (false == base.InnerList.Contains(suggestion))
                {
                    base.InnerList.Add(suggestion);
                }
            }
        } 

        #endregion Constructor

        #endregion Wrapper Methods/Properties
    }
}
