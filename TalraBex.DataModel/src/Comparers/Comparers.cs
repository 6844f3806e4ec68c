using System;
using System.Reflection;
using System.Collections;
using System.Runtime.Serialization;

using TalraBex.Common;
using TalraBex.Utils.Trace;
using TalraBex.DataModel.Objects;

namespace TalraBex.DataModel.Comparers
{

	/// <summary>
	/// Orders Bullet objects by their SortOrder value, ascending or descending as chosen at
	/// construction.
	/// </summary>
	public class BulletSortOrderComparer : IComparer
	{
		private bool mSortAscending = true;

		public BulletSortOrderComparer( bool xiSortAscending ) 
		{
			Trace.Write( eTraceLevel.VERBOSE, "BulletSortOrderComparer constructor - > xiObjectType" ); //STRINGREFCandidate(679)

      mSortAscending = xiSortAscending;

      Trace.Write( eTraceLevel.VERBOSE, "BulletSortOrderComparer constructor -< void" ); //STRINGREFCandidate(680)
		}

    public int Compare(object x, object y)
		{
			Trace.Write( eTraceLevel.VERBOSE, "BulletSortOrderComparer.Compare -> int" ); //STRINGREFCandidate(681)

      // Any pair that is not two Bullets is rejected, so a mixed list cannot be sorted with this
      // comparer.
      if(x is Bullet && y is Bullet)
			{
				Trace.Write( eTraceLevel.VERBOSE, "BulletSortOrderComparer.Compare -! Both items are of type Bullet." ); //STRINGREFCandidate(682)

        if(mSortAscending)
				{
          return ((Bullet)x).SortOrder.CompareTo(((Bullet)y).SortOrder);
				}

        // Descending order is produced by swapping the operands rather than negating the result.
        return ((Bullet)y).SortOrder.CompareTo(((Bullet)x).SortOrder);
			}

      throw new ArgumentException("Exception"); //STRINGREFCandidate(683)
		}
	}

	/// <summary>
	/// Compares objects of one type by a list of properties and survives serialisation by storing
	/// type and property names as strings.
	/// </summary>
	[Serializable]
	public class GenericPropertyComparer : IComparer, ISerializable
	{
    private Type mTypeToCompare;
    private PropertyInfo[] mPropertiesToCompare;
		private bool mSortAscending;
    private bool mPropertiesApplyToSameObject;

    /// <summary>
    /// Rebuilds the comparer from names alone, so a renamed or missing class or property yields a
    /// null PropertyInfo and fails only when the comparer is first used.
    /// </summary>
    public GenericPropertyComparer( SerializationInfo info, StreamingContext context ) 
    {
      // Pull out any information we can.
      mSortAscending = (bool)info.GetValue( "SortAscending", typeof ( bool ) ); //STRINGCandidate
      // Read before the type and properties; the names must match those written in GetObjectData.
      mPropertiesApplyToSameObject = (bool)info.GetValue( "PropertiesApplyToSameObject", typeof ( bool ) ); //STRINGCandidate

      // Next get the type we are trying to compare.  In this case, we cannot just call
      // info.GetValue(...) as the type which we are looking for has been archived as an
      // assembly qualified string sequence, not the actual type itself.
      mTypeToCompare = Type.GetType( (string)info.GetValue( "TypeToCompare", typeof ( string ) ) ); //STRINGCandidate

      // Now we need the array of PropertyInfo objects.  Each index in the array corresponds to a pair of values - the
      // full name of the class in which the property is defined, and the name of the property.  We must recreate the
      // PropertyInfo objects by reflecting on the class by name and then reconstructing the array in order.
      Pair[] PropertyPairs = (Pair[])info.GetValue( "PropertiesToCompare", typeof( Pair[] ) ); //STRINGCandidate
      int index = 0;
      mPropertiesToCompare = new PropertyInfo[PropertyPairs.Length];
      // Order is preserved: position in the stored array is the order properties are walked during
      // Compare.
      foreach ( Pair p in PropertyPairs )
      {
        string className = p.First.ToString();
        Type classType = Type.GetType( className );
        string propertyName = p.Second.ToString();

        PropertyInfo pi = classType.GetProperty( propertyName );

        mPropertiesToCompare[index++] = pi;
      }
    }

    public GenericPropertyComparer( Type xiTypeToCompare, PropertyInfo[] xiPropertiesToCompare, bool xiSortAscending )
		{
			Trace.Write( eTraceLevel.VERBOSE, "GenericPropertyComparer.Constructor(3) -> xiTypeToCompare" ); //STRINGCandidate

      mTypeToCompare = xiTypeToCompare;
      mPropertiesToCompare = xiPropertiesToCompare;
			mSortAscending = xiSortAscending;

      Trace.Write( eTraceLevel.VERBOSE, "GenericPropertyComparer.Constructor(3) -< void" ); //STRINGCandidate
		}

    /// <summary>
    /// When the flag is true each property is read from the compared object itself in turn; when
    /// false the properties form a path, each read from the previous result.
    /// </summary>
    public GenericPropertyComparer( Type xiTypeToCompare, PropertyInfo[] xiPropertiesToCompare, bool xiSortAscending, bool xiPropertiesApplyToSameObject )
      : this( xiTypeToCompare, xiPropertiesToCompare, xiSortAscending )
		{
      mPropertiesApplyToSameObject = xiPropertiesApplyToSameObject;
		}

		public Type TypeToCompare
		{
			get
			{
				return mTypeToCompare;
			}
		}

		public bool SortAscending
		{
			get
			{
				return mSortAscending;
			}
		}

    public PropertyInfo[] PropertiesToCompare
    {
      get
      {
        return mPropertiesToCompare;
      }
    }

    public bool PropertiesApplyToSameObject
    {
      get
      {
        return mPropertiesApplyToSameObject;
      }
    }

    public override bool Equals( object obj )
    {
      Trace.Write( eTraceLevel.VERBOSE, "GenericPropertyComparer.Equals() - > Args" ); //STRINGCandidate

      //We don't know what genericproperty comparer might be passed to us
      GenericPropertyComparer compareTo = obj as GenericPropertyComparer;

      //It still may not be a generic property comparer
      if ( compareTo == null )
      {
        return false;
      }

      //It may also be completely different
      if ( SortAscending != compareTo.SortAscending )
      {
        return false;
      }

      // Type equality uses reference comparison of Type objects, which is sound because the
      // runtime keeps one Type instance per loaded type.
      if ( TypeToCompare != compareTo.TypeToCompare )
      {
        return false;
      }

      if ( PropertiesToCompare.Length != compareTo.PropertiesToCompare.Length )
      {
        return false;
      }

      for ( int i = 0; i < PropertiesToCompare.Length; i++ )
      {
        // PropertyInfo instances are compared by reference, so the same property from two
        // different reflection lookups may still count as equal only if the runtime returns the
        // cached instance.
        if ( PropertiesToCompare[i] != compareTo.PropertiesToCompare[i] )
        {
          return false;
        }
      }

      Trace.Write( eTraceLevel.VERBOSE, "GenericPropertyComparer.Equals() - < True" ); //STRINGCandidate
      return true;
    }

    public override int GetHashCode()
    {
      Trace.Write( eTraceLevel.VERBOSE, "GenericPropertyComparer.GetHashCode() - > Args" ); //STRINGCandidate

      Trace.Write( eTraceLevel.VERBOSE, "GenericPropertyComparer.GetHashCode() - < Hash Code" ); //STRINGCandidate
      // Hashes each property in order, so two comparers that are Equal give the same hash code.
      int hash = SortAscending.GetHashCode() ^ TypeToCompare.GetHashCode();
      foreach ( PropertyInfo pi in PropertiesToCompare )
      {
        hash = unchecked( hash * 31 + ( pi == null ? 0 : pi.GetHashCode() ) );
      }
      return hash;
    }

    /// <summary>
    /// Two modes: a chained path of properties yielding one value, or a list of properties on the
    /// same object used as successive tie-breakers.
    /// </summary>
    public int Compare(object x, object y)
		{
			Trace.Write( eTraceLevel.VERBOSE, "GenericPropertyComparer.Compare -> int" ); //STRINGCandidate

      // Firstly, confirm that both of the passed objects are actually comparable, as IComparer makes
      // no such guarantee.
      if ( !mTypeToCompare.IsInstanceOfType( x ) || !mTypeToCompare.IsInstanceOfType( y ) )
      {
        throw new ArgumentException( string.Format("Exception[1]", mTypeToCompare.ToString(), x.GetType().ToString(), y.GetType().ToString() ) );
      }

      object compX = x;
      object compY = y;

      if ( !mPropertiesApplyToSameObject )
      {
        // The argument objects can be compared.  Iterate over the collection of property types labeled as comparable
        // to find the first objective match in the specified order, from both of the items respectively.
        foreach ( PropertyInfo pi in mPropertiesToCompare )
        {
          compX = compX == null ? null : pi.GetValue( compX, null );
          compY = compY == null ? null : pi.GetValue( compY, null );
        }

        // Now we know what the property value types were for x and y, confirm that these values can indeed be
        // compared.
        if ( compX == null || compY == null )
        {
          if ( compX == null && compY == null )
          {
            return 0;
          }
          else if ( compX == null )
          {
            if ( !mSortAscending )
            {
              return 1;
            }
            return -1;
          }
          else if ( compY == null )
          {
            if ( !mSortAscending )
            {
              return -1;
            }
            return 1;
          }
        }

        IComparable A = compX as IComparable;
        IComparable B = compY as IComparable;

        // Values that are not IComparable fall back to comparing their ToString text.
        if ( A == null || B == null )
        {
          A = compX.ToString();
          B = compY.ToString();
        }

        if ( A == null || B == null )
        {
          // Not really expecting this to happen, but you never know
          throw new ArgumentException("Exception"); //STRINGREFCandidate(684)
        }

        Trace.Write( eTraceLevel.VERBOSE, "GenericPropertyComparer.Compare - < Compare Result" ); //STRINGCandidate

        if ( mSortAscending )
        {
          return A.CompareTo( B );
        }
        else
        {
          return B.CompareTo( A );
        }
      }

      // Tie-breaker mode: descending order is obtained by swapping the operands, and invert
      // remembers that the swap happened.
      object first = null;
      object second = null;
      bool invert = false;
      
      if ( mSortAscending )
      {
        first = x;
        second = y;
      }
      else
      {
        first = y;
        second = x;
        invert = true;
      }
      
      // Unlike the path mode, nulls here always come first in the swapped order, so descending
      // does not move them to the end.
      if ( first == null || second == null )
      {
        if ( first == null && second == null )
        {
          return 0;
        }
        else if ( first == null )
        {          
          return -1;
        }
        else if ( second == null )
        {
          return 1;
        }
        
      }
      
      int i = 0;
      foreach ( PropertyInfo pi in mPropertiesToCompare )
      {
        object valueA = pi.GetValue( first, null );
        object valueB = pi.GetValue( second, null );
        IComparable A = valueA as IComparable;
        IComparable B = valueB as IComparable;

        // If the one of the values is null, but not both
        if( A == null && first != null )
        {
          // Converting to IComparable doesn't do the trick, try converting to a proper type
          if( pi.PropertyType == typeof(string) )
          {
            A = "";
          }
          else if( pi.PropertyType == typeof(int) )
          {
            A = (IComparable)0;
          }
          else if( valueA == null && valueB != null )
          {
            // A missing value sorts before a present one.
            return ( invert && i > 0 ) ? 1 : -1;
          }
          else
          {
            A = first.ToString();
          }
        }
        
        // Only the null property will be converted, and only if the other value isn't null.
        // (i.e. if one property is "" and the other is null, "" is used)
        if( B == null && second != null )
        {
          // Converting to IComparable doesn't do the trick, try converting to a proper type
          if( pi.PropertyType == typeof(string) )
          {
            B = "";
          }
          else if( pi.PropertyType == typeof(int) )
          {
            B = (IComparable)0;
          }
          else if( valueB == null && valueA != null )
          {
            // A missing value sorts before a present one.
            return ( invert && i > 0 ) ? -1 : 1;
          }
          else
          {
            B = second.ToString();
          }
        }

        
        if ( A == null || B == null )
        {
          // Not really expecting this to happen, but you never know
          throw new ArgumentException("Exception"); //STRINGREFCandidate(684)
        }

        
        int compareValue = A.CompareTo( B );
        // Only the first property follows the requested direction; because the operands were
        // swapped, later tie-breakers are negated back and so always sort ascending. For example,
        // descending by name then by title gives names Z to A with titles A to Z within each name.
        if( invert && i > 0 )
        {
          // The reason we perform this extra check is that if we are not sorting on one property
          // lets say we are sorting on Actionees, but then if the names are the same we will then sort descending 
          // by Title to create a multi sorting color so we need to reverse the inversion because of this
          compareValue = -compareValue;
        }
        i++;
        if ( compareValue != 0 )
        {        
          return compareValue;          
        }
      }

      return 0;
		}

    /// <summary>
    /// Writes the names read back by the deserialising constructor; keys and order of meaning must
    /// stay in step with it.
    /// </summary>
    public void GetObjectData( SerializationInfo info, StreamingContext context )
    {
      // Archive any metadata etc first.
      info.AddValue( "SortAscending", mSortAscending ); //STRINGCandidate
      info.AddValue( "PropertiesApplyToSameObject", mPropertiesApplyToSameObject ); //STRINGCandidate

      // The first step is to archive the type which we are comparing.  What the PropertyInfo
      // objects imply is that type, but it is better to include this information so that we
      // no not have to infer it.
      info.AddValue( "TypeToCompare", mTypeToCompare.FullName ); //STRINGCandidate

      // The second step should be to include every property passed in with the constructor, but
      // PropertyInfo instances are not Serialisable themselves.  We will have to archive an equivalent
      // form of data from which we can then reconstruct the array.  We will create a pair of strings per
      // PropertyInfo object passed in with the constructor, and store the pairs from
      // which we can then reconstruct the array - see deserialising constructor.
      Pair[] PropertyPairs = new Pair[mPropertiesToCompare.Length];
      int index = 0;
      foreach ( PropertyInfo pi in mPropertiesToCompare )
      {
        // Stores the declaring type's full name, not the assembly-qualified name, so Type.GetType
        // on restore only finds types in the calling assembly or mscorlib.
        PropertyPairs[index++] = new Pair( pi.DeclaringType.FullName, pi.Name );
      }
      info.AddValue( "PropertiesToCompare", PropertyPairs ); //STRINGCandidate
    }
	}

	//******************************************************************************************

	public class TimelineRowSortOrderComparer : IComparer
	{
		public TimelineRowSortOrderComparer()
		{
			Trace.Write( eTraceLevel.VERBOSE, "TimelineRowSortOrderComparer constructor - > xiObjectType" ); //STRINGREFCandidate(685)

			//Empty constructor

			Trace.Write( eTraceLevel.VERBOSE, "TimelineRowSortOrderComparer constructor -< void" ); //STRINGREFCandidate(686)
		}

		public int Compare(object x, object y)
		{
			Trace.Write( eTraceLevel.VERBOSE, "TimelineRowSortOrderComparer.Compare -> int" ); //STRINGREFCandidate(687)

      if(x is TimelineRow && y is TimelineRow)
			{
				Trace.Write( eTraceLevel.VERBOSE, "TimelineRowSortOrderComparer.Compare -! Both items are of type TimelineRow." ); //STRINGREFCandidate(688)

        return ((TimelineRow)x).SortOrder.CompareTo(((TimelineRow)y).SortOrder);
			}

      throw new ArgumentException("Exception[2]"); //STRINGREFCandidate(689)
		}
	}
}
