using System;
using System.Globalization;
using System.Text;
using System.Collections;

namespace ILOG.Views.Gantt.Data {
  
  /// <summary>
  /// A read-only collection of constraints. Used by the read-only
  /// properties SourceActivity.SourceConstraints
  /// and DestinationActivity.DestinationConstraints.
  /// </summary>
  internal class BaseReadOnlyConstraintCollection : System.Collections.ReadOnlyCollectionBase, System.IFormattable {
    
    protected internal BaseReadOnlyConstraintCollection() : base() {
    }

    /// <summary>Returns the string representation of this collection.
    /// Overrides <code>Object.ToString()</code>.</summary>
    public override String ToString() {
      return ToString(null, null);
    }

    ///<summary>
    ///Returns the string representation of this collection formatted 
    ///according to a given format specifier.
    ///</summary>
    ///<param name="format">An Activity format specifier.</param>
    public string ToString(string format) {
      return ToString(format, null);
    }

    ///<summary>
    ///Returns the string representation of this collection using a specified
    ///format provider.
    ///</summary>
    ///<param name="formatProvider">A format provider.</param>
    public string ToString(IFormatProvider formatProvider) {
      return ToString(null, formatProvider);
    }

    /// <summary>
    /// The default kind, EndToStart with no lag, adds nothing. Otherwise the type code is appended
    /// and then any lag. For example, an EndToStart constraint with a positive lag becomes ID +
    /// "ES+" + the lag text.
    /// </summary>
    private static String AddTypeLag(IConstraint constraint, String str) {
      if (constraint.Type != ConstraintType.EndToStart ||
        (constraint is SchedulingConstraint &&
        ((SchedulingConstraint)constraint).Lag != 0)) {
        switch (constraint.Type) {
          case ConstraintType.EndToEnd:
            str += "EE";
            break;
          case ConstraintType.EndToStart:
            str += "ES";
            break;
          case ConstraintType.StartToEnd:
            str += "SE";
            break;
          case ConstraintType.StartToStart:
            str += "SS";
            break;
        }
        // Add lag.
        if (constraint is SchedulingConstraint) {
          SchedulingConstraint sc = constraint as SchedulingConstraint;
          if (sc.Lag != 0) {
            // The sign is written explicitly from sc.Lag. What LagToString returns for a negative
            // lag is not shown here.
            str += (sc.Lag > 0 ? "+" : "-");
            str += sc.LagToString();
          }
        }
      }
      return str;
    }

    ///<summary>
    ///Returns the string representation of this collection formatted 
    ///according to a given format specifier and 
    ///using a specified format provider.
    ///</summary>
    ///<param name="format">An Activity format specifier.</param>
    ///<param name="formatProvider">A format provider.</param>
    public string ToString(string format, IFormatProvider formatProvider) {
      // A null format enables the ID, source and destination flags together, which leads to the
      // both-ends "from -> to" form below.
      bool getID = format == null || format.IndexOfAny(new char[] { 'i', 'I' }) != -1;
      bool getSource = format == null || format.IndexOfAny(new char[] { 'f', 'F' }) != -1;
      bool getDest = format == null || format.IndexOfAny(new char[] { 't', 'T' }) != -1;
      StringBuilder str = new StringBuilder();
      bool first = true;
      // Items are separated by the current UI culture's list separator. The formatProvider
      // argument is not used for this.
      string listSeparator = CultureInfo.CurrentUICulture.TextInfo.ListSeparator;
      foreach (IConstraint constraint in this) {
        if (!first) {
          str.Append(listSeparator);
        } else {
          first = false;
        }
        String s;
        // Only 'f' without 't' lists the source activities, and only 't' without 'f' lists the
        // destinations. Both flags or neither gives "from -> to".
        if (getSource && !getDest) {
          s = (getID) ? constraint.FromActivity.ID : constraint.FromActivity.Name;
          if (getID) {
            s = AddTypeLag(constraint, s);
          }
        } else if (!getSource && getDest) {
          s = (getID) ? constraint.ToActivity.ID : constraint.ToActivity.Name;
          if (getID) {
            s = AddTypeLag(constraint, s);
          }
        } else {
          s = (getID)
            ? constraint.FromActivity.ID + " -> " + constraint.ToActivity.ID
            : constraint.FromActivity.ToString() + " -> " + constraint.ToActivity.ToString();
        }
        str.Append(s);
      }
      return str.ToString();
    }

    internal void OnConstraintAdded(IConstraint constraint) {
      // Duplicates are not checked, so adding the same constraint twice lists it twice.
      InnerList.Add(constraint);
    }

    internal void OnConstraintRemoved(IConstraint constraint) {
      // Remove takes out only the first matching occurrence. A missing item is ignored.
      InnerList.Remove(constraint);
    }

  }

}
