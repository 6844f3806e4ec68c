using System;

namespace ILOG.Views.Internal {

  /// <summary>
  /// Helper class for Strings
  /// </summary>
  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  public sealed class StringUtil
   {

    /// <summary>
    /// Avoid instantiation of this class.
    /// </summary>
    private StringUtil() {
    }

    /// <summary>
    /// Split a string by a delimiter character.
    /// Will remove all the empty strings in the result.
    /// String.Split returns empty strings when there are more than
    /// one delimiter consecutively.
    /// </summary>
    public static string[] Split(string s, params Char[] delimiters) {
      // A null string throws here; an all-delimiter or empty string gives an empty array.
      string[] rt = s.Split(delimiters);

      // Count number of empty strings
      int count = 0;
      for (int i=0; i<rt.Length; i++) {
        if (rt[i].Length == 0)
          count++;
      }
      // The original array is returned as is when nothing needs removing.
      if (count == 0)
        return rt;

      // Size of new array
      string[] rt2 = new string [rt.Length - count];
      int k=0;
      for (int i=0; i<rt.Length; i++) {
        if (rt[i].Length != 0)
          rt2[k++] = rt[i];
      }
      return rt2;
    }
  }
}
