/*
 * An exception that records which kind of data-model item it concerns, built on TalraBexException
 * with a severity and an optional message and inner exception. Its UI text and title come from
 * StringCache under fixed keys. It reports DataLoss as its consequence in every case.
 */
using System;
using TalraBex.Common;
using TalraBex.Utils.Trace;
using TalraBex.Language;

namespace TalraBex.DataModel
{
  //************************************************************************************************

  public class DataModelLimitException : TalraBexException
  {
    /// <summary>
    /// Stays Null unless one of the first three constructors sets it.
    /// </summary>
    private eDataModelItemType mItemType = eDataModelItemType.Null;

    public DataModelLimitException( eDataModelItemType xiItemType, eExceptionSeverity xiSeverity )
      : base( xiSeverity )
    {
      Trace.Write( eTraceLevel.VERBOSE, "DataModelLimitException.DataModelLimitException - > ()" ); //STRINGREFCandidate(776)

      mItemType = xiItemType;

      Trace.Write( eTraceLevel.VERBOSE, "DataModelLimitException.DataModelLimitException -< ()" ); //STRINGREFCandidate(777)
    }

    public DataModelLimitException( eDataModelItemType xiItemType, eExceptionSeverity xiSeverity, String s )
      : base( xiSeverity, s )
    {
      Trace.Write( eTraceLevel.VERBOSE, "DataModelLimitException.DataModelLimitException - > (String s)" ); //STRINGREFCandidate(776)

      mItemType = xiItemType;

      Trace.Write( eTraceLevel.VERBOSE, "DataModelLimitException.DataModelLimitException -< (String s)" ); //STRINGREFCandidate(777)
    }

    public DataModelLimitException( eDataModelItemType xiItemType, eExceptionSeverity xiSeverity, String s, Exception e)
      : base( xiSeverity, s, e )
    {
      Trace.Write( eTraceLevel.VERBOSE, "DataModelLimitException.DataModelLimitException - > (String s, Exception e)" ); //STRINGREFCandidate(776)

      mItemType = xiItemType;

      Trace.Write( eTraceLevel.VERBOSE, "DataModelLimitException.DataModelLimitException -< (String s, Exception e)" ); //STRINGREFCandidate(777)
    }
  
    /// <summary>
    /// Only the base state is read here. mItemType keeps its Null initial value, so ItemType on an
    /// exception rebuilt from serialised data is Null.
    /// </summary>
    public DataModelLimitException( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext cxt )
      : base( info, cxt )
    {
      Trace.Write( eTraceLevel.VERBOSE, "DataModelLimitException.DataModelLimitException - > ()" ); //STRINGREFCandidate(776)
      Trace.Write( eTraceLevel.VERBOSE, "DataModelLimitException.DataModelLimitException -< ()" ); //STRINGREFCandidate(777)
    }

    //**********************************************************************************************

    public eDataModelItemType ItemType
    {
      get
      {
        return mItemType;
      }
    }

    public override String UIText
    {
      get
      {
        // The key is the same for every instance, so the text does not depend on ItemType or
        // severity.
        return StringCache.Instance["DataModelLimitException.s_UITextCandidate"]; //STRINGCandidate

      }
    }

    public override String UITitle
    {
      get
      {        
        return StringCache.Instance["DataModelLimitException.strings_0"]; //STRINGCandidate

      }
    }

    /// <summary>
    /// Fixed for every instance, whatever the item type or severity, so callers handling this
    /// exception always see it as a data-loss case.
    /// </summary>
    public override eExceptionConsequence Consequence
    {
      get
      {
        return eExceptionConsequence.DataLoss;
      }
    }
  }
}
