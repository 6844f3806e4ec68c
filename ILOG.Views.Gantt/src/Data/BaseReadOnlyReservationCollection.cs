using System;
using System.Text;
using System.Collections;

namespace ILOG.Views.Gantt.Data {
  
  /// <summary>
  /// A Collection of reservations, used by the read-only Reservations
  /// property of a BaseResource.
  /// </summary>
  internal class BaseReadOnlyReservationCollection : System.Collections.ReadOnlyCollectionBase, System.IFormattable {
    
    protected internal BaseReadOnlyReservationCollection() : base() {
    }

    /// <summary>Returns the string representation of this collection.
    /// Overrides <code>Object.ToString()</code>.</summary>
    public override String ToString() {
      return ToString(null, (IFormatProvider) null);
    }

    ///<summary>
    ///Returns the string representation
    ///of this collection formatted according to a given format specifier.
    ///</summary>
    ///<param name="format">An Activity format specifier.</param>
    public string ToString(string format) {
      return ToString(format, (IFormatProvider) null);
    }

    ///<summary>
    ///Returns the string representation
    ///of this collection using a specified format provider.
    ///</summary>
    ///<param name="formatProvider">A format provider.</param>
    public string ToString(IFormatProvider formatProvider) {
      return ToString(null, formatProvider);
    }

    ///<summary>
    ///Returns the string representation of this collection formatted 
    ///according to a given format specifier and 
    ///using a specified format provider.
    ///</summary>
    ///<param name="format">An Activity format specifier.</param>
    ///<param name="formatProvider">A format provider.</param>
    public string ToString(string format, IFormatProvider formatProvider) {
      // The ID form is used only when the format contains 'i'. A null format shows names through
      // ToString.
      bool getID = (format != null && format.IndexOfAny(new char[] {'i', 'I'}) != -1);
      // Without 'a' the resource side is printed. With 'a' the activity side is printed.
      bool getResource = ((format == null || format.IndexOfAny(new char[] {'a', 'A'}) == -1));
      // Units of exactly 1 are never printed. Any other value is printed as a whole percentage
      // unless 'c' is present, for example units of 0.5 give "(50 %)" depending on the culture.
      bool getPercentage = ((format == null || format.IndexOfAny(new char[] {'c', 'C'}) == -1));
      StringBuilder str = new StringBuilder();
      bool first = true;
      foreach (IReservation reservation in this) {
        if (!first) {
          // The separator here is always a literal comma, unlike the constraint collection, which
          // uses the culture's list separator.
          str.Append(",");
        } else {
          first = false;
        }
        str.Append(getResource ? getID ? reservation.Resource.ID : reservation.Resource.ToString() : getID ? reservation.Activity.ID : reservation.Activity.ToString());
        if (getPercentage && reservation.Units != 1) {
          str.AppendFormat("({0:p0})", reservation.Units);
        }
      }
      return str.ToString();
    }

    internal void OnReservationAdded(IReservation reservation) {
      // Duplicates are not checked, so adding the same reservation twice lists it twice.
      InnerList.Add(reservation);      
    }

    internal void OnReservationRemoved(IReservation reservation) {
      InnerList.Remove(reservation);
    }

  }

}
