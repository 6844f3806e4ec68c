/*
 * Holds errors sorted by start index. Public callers can only read and copy them, while the
 * assembly and subclasses add, clear and remove entries.
 */
using System;
using System.Collections;
namespace Infragistics.Win.UltraWinSpellChecker {
    public class ErrorCollection : ReadOnlyCollectionBase {
        public ErrorCollection() {
        }
        public void CopyTo(Error[] array, int index) {
            ((ICollection)(this)).CopyTo(array, index);
        }
        /// <summary>
        /// A second error with the same start and end is ignored, and the whole list is re-sorted
        /// after each add, so the order by start index holds.
        /// </summary>
        protected internal void Add(Error error) {
            if (error == null) {
                throw new ArgumentNullException("error");
            }
            foreach (Error tempError in this) {
                if ((tempError.StartIndex == error.StartIndex) && (tempError.EndIndex == error.EndIndex)) {
                    // if an identical error already exists, ignore this one
                    return;
                }
            }
            this.InnerList.Add(error);
            // ReadOnlyCollectionBase doesn't provide a Sort()    
            this.InnerList.Sort(new Error.ErrorComparer());
        }
        protected internal void Clear() {
            this.InnerList.Clear();
        }
        protected internal bool Remove(Error error) {
            // The binary search compares start indexes only, so the entry removed is the one found
            // with that start.
            int index = this.InnerList.BinarySearch(error, new Error.ErrorComparer());
            if (index >= 0) {
                this.InnerList.RemoveAt(index);
                return true;
            }
            return false;
        }
        public Error this[int index] {
            get {
                return (Error)this.InnerList[index];
            }
        }
    }
}
