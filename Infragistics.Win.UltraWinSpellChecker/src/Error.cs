/*
 * Describes one spelling error: the word checked, its suggestions, its error type and the
 * inclusive character range it covers. Setting StartIndex recomputes EndIndex from the word
 * length, while SetEndIndex lets edits stretch or shrink the range on its own. ErrorComparer
 * orders errors by start index for sorting and binary search in ErrorCollection.
 */
using System;
using System.Collections;
namespace Infragistics.Win.UltraWinSpellChecker {
    public class Error {
        private string checkedWord;
        private int endIndex;
        private SuggestionCollection suggestions;
        private ErrorType type;
        /// <summary>
        /// Starting at -1 makes the constructor's StartIndex assignment differ from the field, so
        /// EndIndex is computed even for a start of 0.
        /// </summary>
        private int startIndex = -1;
        public Error(string checkedWord, int startIndex, SuggestionCollection suggestions, ErrorType type) {
            this.checkedWord = checkedWord;
            this.suggestions = suggestions;
            this.StartIndex = startIndex;
            this.type = type;
        }
        /// <summary>
        /// Copies every field directly, bypassing the StartIndex setter, so an end set through
        /// SetEndIndex is kept; the suggestions collection is shared, not copied.
        /// </summary>
        internal Error(Error error) {
            this.checkedWord = error.checkedWord;
            this.suggestions = error.suggestions;
            this.startIndex = error.startIndex;
            this.endIndex = error.endIndex;
            this.type = error.type;
        }
        public bool ContainsIndex(int index) {
            return (this.startIndex <= index) && (index <= this.endIndex);
        }
        internal void SetEndIndex(int index) {
            this.endIndex = index;
        }
        public string CheckedWord {
            get {
                return this.checkedWord;
            }
        }
        public int EndIndex {
            get {
                return this.endIndex;
            }
        }
        public int StartIndex {
            get {
                return this.startIndex;
            }
            set {
                if (this.startIndex != value) {
                    this.startIndex = value;
                    // Without a word, the range is a single character.
                    if (this.checkedWord == null) {
                        this.endIndex = this.startIndex;
                    } else {
                        // Example: a 7-letter word at 12 covers 12..18.
                        this.endIndex = this.startIndex + this.checkedWord.Length - 1;
                    }
                }
            }
        }
        public SuggestionCollection Suggestions {
            get {
                return this.suggestions;
            }
        }
        public ErrorType Type {
            get {
                return this.type;
            }
        }
        internal class ErrorComparer : IComparer {
            int IComparer.Compare(object x, object y) {
                Error errorA = (Error)x;
                Error errorB = (Error)y;
                // A null error sorts before any error.
                if (errorA == null) {
                    if (errorB == null) {
                        return 0;
                    }
                    return -1;
                }
                if (errorB == null) {
                    return 1;
                }
                return errorA.StartIndex.CompareTo(errorB.StartIndex);
            }
        }
    }
}
