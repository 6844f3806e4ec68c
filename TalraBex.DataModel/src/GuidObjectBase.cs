/*
 * Gives each data object a Guid identity held in a static, process-wide table, and notifies
 * delegate handlers when a value changes or the object is destroyed; the event argument classes
 * carry the chain of affected objects, with the originating object first. The constructor
 * registers the object, the Guid setter can re-key it only until the Guid is locked, and
 * DestroyEventFire notifies handlers and then unregisters it. ClearGuids backs up and empties the
 * table, RestoreGuids swaps the backup back in, and ClearOldGuidCache drops it. DataObjectFromGuid
 * resolves a Guid back to its object.
 */
using System;
using System.Xml.Serialization;
using System.Reflection;
using System.Collections;
using TalraBex.Common;
using TalraBex.Utils.Trace;
using TalraBex.DataModel.Comparers;
using TalraBex.DataModel.Objects;

namespace TalraBex.DataModel
{
	[Serializable]
	public abstract class DataObjectBase
	{
		public delegate void ObjectCreatedEventHandler( object xiSender, DataObjectCreatedEventArgs xiArgs );
    public delegate void ObjectDestroyedEventHandler( object xiSender, DataObjectDestroyedEventArgs xiArgs );
		public delegate void ValueChangedEventHandler( object xiSender, DataObjectUpdatedEventArgs xiArgs );

    /// <summary>
    /// NonSerialized keeps the subscribers held by the delegate out of binary serialisation of the
    /// object; after deserialisation the field is null until handlers are attached again.
    /// </summary>
    [NonSerialized()]
    protected ValueChangedEventHandler mOnValueChanged;

    [NonSerialized()]
    protected ObjectDestroyedEventHandler mOnObjectDestroyed;

    /// <summary>
    /// True once the Guid is fixed: by a non-empty constructor Guid, by any read of Guid, or by a
    /// successful set. While it is false the setter may replace mGuid.
    /// </summary>
    bool mGuidSet = false;
    Guid mGuid = Guid.Empty;

		/// <summary>
		/// An empty xiGuid gets a fresh random Guid but leaves it unlocked, so a later Guid
		/// assignment can still replace it; a given Guid is locked at once. Either way the object
		/// is registered, and AddGuidToLookup throws if another object already holds that Guid.
		/// </summary>
		public DataObjectBase( Guid xiGuid )
    {
			Trace.Write( eTraceLevel.VERBOSE, "CLASS (DataObjectBase) constructor -> xiGuid" ); //STRINGCandidate

      if ( xiGuid != Guid.Empty )
      {
        mGuid = xiGuid;
        mGuidSet = true;
      }
      else
      {
        mGuid = Guid.NewGuid();
        mGuidSet = false;
      }

      AddGuidToLookup();

      Trace.Write( eTraceLevel.VERBOSE, "CLASS (DataObjectBase) constructor -< (void)" ); //STRINGCandidate
		}

    /// <summary>
    /// Shared by every DataObjectBase in the process: mGuidLookup maps each registered Guid to its
    /// live object, and mGuidLookupCache holds the copy that ClearGuids saves for RestoreGuids.
    /// </summary>
    static Hashtable mGuidLookup = new Hashtable();
    static Hashtable mGuidLookupCache = new Hashtable();

		#region Overridables

    /// <summary>
    /// Does nothing; entries leave mGuidLookup only through DestroyEventFire, the Guid setter,
    /// EnsureGuidInLookup overwrites and the static clear methods.
    /// </summary>
    ~DataObjectBase()
    {
    }

    #endregion

    #region Static Library

    /// <summary>
    /// Tests run in order and the first match wins. Events map by EventType, and an unlisted
    /// EventType, a null object or any class not tested here gives Null.
    /// </summary>
    public static eDataModelItemType DataModelTypeFromObject( ProjectDataObjectBase xiObject )
    {
      Trace.Write( eTraceLevel.VERBOSE, "CLASS (DataObjectBase) DataModelTypeFromObject -> (Object)" ); //STRINGCandidate

      eDataModelItemType retVal = eDataModelItemType.Null;

      if ( xiObject == null )
      {
        retVal = eDataModelItemType.Null;
      }
      else if ( xiObject is Event )
      {
        Event eType = xiObject as Event;
        switch ( eType.EventType )
        {
          case eEventType.Null:
            {
              retVal = eDataModelItemType.Null;
              break;
            }
          case eEventType.Action:
            {
              retVal = eDataModelItemType.Action;
              break;
            }
          case eEventType.Meeting:
            {
              retVal = eDataModelItemType.Meeting;
              break;
            }
          case eEventType.Milestone:
            {
              retVal = eDataModelItemType.Milestone;
              break;
            }
          default:
            {
              retVal = eDataModelItemType.Null;
              break;
            }
        }
      }
      else if ( xiObject is ActivityGroup )
      {
        retVal = eDataModelItemType.ActivityGroup;
      }
      else if ( xiObject is Bullet )
      {
        retVal = eDataModelItemType.Bullet;
      }
      else if ( xiObject is Contact )
      {
        retVal = eDataModelItemType.Contact;
      }
      else if ( xiObject is ActionPoint )
      {
        retVal = eDataModelItemType.ActionPoint;
      }
      else if ( xiObject is Issue )
      {
        retVal = eDataModelItemType.Issue;
      }

      Trace.Write( eTraceLevel.VERBOSE, "CLASS (DataObjectBase) DataModelTypeFromObject < (Type)" ); //STRINGCandidate
      return retVal;
    }


    //*********************************************************************************************

    public virtual void ChangeEventFire( String xiPropertyName, Object xiOldValue, Object xiNewValue )
    {
      // Handlers run only when old and new values differ by Object.Equals, so assigning an equal
      // value, or null over null, raises nothing.
      Trace.Write( eTraceLevel.VERBOSE, "CLASS (DataObjectBase) ChangeEventFire -> ()" ); //STRINGCandidate

      if ( OnValueChanged != null )
      {
        // Why did we have this test earlier? - if the object is null the serialiser will 
        // throw an exception when serialising!
        if ( !Object.Equals(xiOldValue, xiNewValue) )
        {
          // Beware: invoke() is fine for read-only operations, but NOT for create/delete
          OnValueChanged.Invoke( this,
            new DataObjectUpdatedEventArgs( this, xiPropertyName, xiOldValue, xiNewValue ) );
        }
      }

      Trace.Write( eTraceLevel.VERBOSE, "CLASS (DataObjectBase) ChangeEventFire < ()" ); //STRINGCandidate
    }

    //*********************************************************************************************

    public void ChangeEventFire( PropertyInfo xiProperty, Object xiOldValue, Object xiNewValue )
    {
      // Unlike the string overload, this raises the event even when old and new values are equal,
      // and it reads xiProperty.Name only when a handler is attached.
      Trace.Write( eTraceLevel.VERBOSE, "CLASS (DataObjectBase) ChangeEventFire -> ()" ); //STRINGCandidate

      if ( OnValueChanged != null )
      {
        // Beware: invoke() is fine for read-only operations, but NOT for create/delete
        OnValueChanged.Invoke( this,
          new DataObjectUpdatedEventArgs( this, xiProperty.Name, xiOldValue, xiNewValue ) );
      }

      Trace.Write( eTraceLevel.VERBOSE, "CLASS (DataObjectBase) ChangeEventFire < ()" ); //STRINGCandidate
    }

    //*********************************************************************************************

    protected virtual void DestroyEventFire()
    {
      // Handlers run before the Guid is removed, so they can still resolve this object through
      // DataObjectFromGuid. The removal happens only if the table still maps the Guid to this
      // object.
      Trace.Write( eTraceLevel.VERBOSE, "CLASS (DataObjectBase) DestroyEventFire -> ()" ); //STRINGCandidate
      
      if ( OnObjectDestroyed != null )
      {
        // Beware: invoke() is fine for read-only operations, but NOT for create/delete
        OnObjectDestroyed.Invoke( this,
          new DataObjectDestroyedEventArgs( this ) );
      }

      DeleteGuidFromLookup();

      Trace.Write( eTraceLevel.VERBOSE, "CLASS (DataObjectBase) DestroyEventFire < ()" ); //STRINGCandidate
    }

    //*********************************************************************************************

    #endregion

    [ContextSpecificPaste(ePasteContext.Ignore,typeof(DataObjectBase))]
    [XmlIgnore]
    public ValueChangedEventHandler OnValueChanged
    {
      get
      {
        return mOnValueChanged;
      }
      set
      {
        mOnValueChanged = value;
      }
    }

    /// <summary>
    /// Excluded from XML serialisation, like OnValueChanged.
    /// </summary>
    [XmlIgnore]
    [ContextSpecificPaste(ePasteContext.Ignore,typeof(DataObjectBase))]
    public ObjectDestroyedEventHandler OnObjectDestroyed
    {
      get
      {
        return mOnObjectDestroyed;
      }
      set
      {
        mOnObjectDestroyed = value;
      }
    }

    [ContextSpecificPaste(ePasteContext.Ignore,typeof(DataObjectBase))]
    public Guid Guid
    {
      get
      {
        // Reading locks the Guid: after any read, assigning a different value throws
        // InvalidOperationException.
        mGuidSet = true;
        return mGuid;
      }
      set
      {
        // Assigning the current value does nothing, even when locked. Example: an object built
        // with Guid.Empty gets random g1, unlocked; setting g2 removes g1's entry, registers g2
        // and locks; setting g3 afterwards throws.
        if ( value != mGuid )
        {
          if ( !mGuidSet )
          {
            // The old entry goes first so the old Guid stops resolving to this object. If
            // AddGuidToLookup then throws because another object holds the new Guid, mGuid has
            // already changed, the object is not registered, and the Guid stays unlocked.
            DeleteGuidFromLookup();
            mGuid = value;

            AddGuidToLookup();
            mGuidSet = true;
          }
          else
          {
            throw new InvalidOperationException("Exception[21]"); //STRINGREFCandidate(790)
          }
        }
      }
    }

    /// <summary>
    /// Unlocks the Guid and, for a non-empty value, assigns it through the setter so the table is
    /// re-keyed. With Guid.Empty the object stays unlocked under its current Guid and entry.
    /// </summary>
    protected void ForceNewGuid( Guid xiNewGuid )
    {
      mGuidSet = false;

      if( xiNewGuid != Guid.Empty )
      {
        Guid = xiNewGuid;
      }
    }

    /// <summary>
    /// With xiForce false, an entry for this Guid that belongs to another object is kept and this
    /// object is not added; with xiForce true any existing entry is overwritten. Unlike
    /// AddGuidToLookup this never throws and does not skip Guid.Empty.
    /// </summary>
    internal void EnsureGuidInLookup( bool xiForce )
    {
      if ( mGuidLookup.Contains( mGuid ) == true && xiForce == false )
      {
        // We already contain the object matching this ID.  
        // Are we it, or is it a different object?
        if ( mGuidLookup[mGuid] != this )
        {
          // We cannot assert anything here as this situation reduces down to a normal
          // way of working.  If we are being pasted/re-added to the cache then our
          // Guid's are most likely to conflict, so throw an exception if this would
          // happen?  Or do we simply return and do nothing in this case, as we should?
          return;
        }
      }
      else
      {
        mGuidLookup[mGuid] = this;
      }
    }

    /// <summary>
    /// Guid.Empty is never registered. A Guid already in the table throws, unless both this object
    /// and the entry are ReportMilestone, in which case the existing entry is kept and nothing is
    /// added.
    /// </summary>
    private void AddGuidToLookup()
    {
      if ( mGuid != Guid.Empty )
      {
        if ( mGuidLookup.Contains( mGuid ) == true )
        {
          // All RM objects point to the DM object in the hashtable so
          // if we are one and there is a reference in the HT, skip this
          if ( !( this is ReportMilestone && mGuidLookup[mGuid] is ReportMilestone ) )
          {
            throw new InvalidOperationException("Exception"); //STRINGREFCandidate(791)
          }
        }
        else
        {
          mGuidLookup.Add( mGuid, this );
        }
      }
    }

    private void DeleteGuidFromLookup()
    {
      if ( mGuidLookup.Contains( mGuid ) == true && mGuidLookup[mGuid] == this )
      {
        mGuidLookup.Remove( mGuid );
      }
    }

    /// <summary>
    /// Each key followed by a colon, in the Hashtable's enumeration order, which is not insertion
    /// order; an empty table gives an empty string.
    /// </summary>
    public static String GuidsToString()
    {
      String returnVal = "";
      foreach ( Guid g in mGuidLookup.Keys )
      {
        returnVal += g.ToString() + ":";
      }

      return returnVal;
    }

    /// <summary>
    /// The Hashtable indexer returns null for a missing key, so an unknown Guid gives null rather
    /// than throwing.
    /// </summary>
    public static DataObjectBase DataObjectFromGuid( Guid xiGuid )
    {
      DataObjectBase retVal = mGuidLookup[xiGuid] as DataObjectBase;
      return retVal;
    }

    /// <summary>
    /// Clearing an already empty table keeps the previous backup, so RestoreGuids brings back what
    /// the last ClearGuids on a non-empty table saved. The project id cache is cleared as well.
    /// </summary>
    public static void ClearGuids()
    {
      if ( mGuidLookup.Count > 0 )
      {
        // Keep a backup of the lookup only when there is something to back up
        mGuidLookupCache = mGuidLookup.Clone() as Hashtable;
      }
      mGuidLookup.Clear();
      ProjectDataObjectBase.ClearIdCache();
    }

    /// <summary>
    /// Leaves mGuidLookupCache null, so RestoreGuids does nothing until a ClearGuids on a non-empty
    /// table saves a new backup; a second call in a row throws NullReferenceException.
    /// </summary>
    public static void ClearOldGuidCache()
    {
      mGuidLookupCache.Clear();
      mGuidLookupCache = null;
    }

    /// <summary>
    /// Any objects registered since ClearGuids are dropped. The backup is emptied but kept, so a
    /// second call without another ClearGuids leaves an empty table.
    /// </summary>
    public static void RestoreGuids()
    {
      if ( mGuidLookupCache != null )
      {
        mGuidLookup.Clear();
        mGuidLookup = mGuidLookupCache.Clone() as Hashtable;
        mGuidLookupCache.Clear();
      }
    }
  }

  //******************************************************************************************

	public class DataObjectEventArgs : EventArgs
	{
		/// <summary>
		/// Never null: a null chain becomes an empty array. Element 0 is the originating object.
		/// </summary>
		private DataObjectBase[] mObjectChain;

    public DataObjectEventArgs( DataObjectBase[] xiObjectChain )
		{
			Trace.Write( eTraceLevel.VERBOSE, "DataObjectEventArgs.constructor -> xiArrayOfObjects" ); //STRINGCandidate
      if ( xiObjectChain != null )
      {
				mObjectChain = xiObjectChain;
      }
      else
      {
				mObjectChain = new DataObjectBase[] {};
      }
			Trace.Write( eTraceLevel.VERBOSE, "DataObjectEventArgs.constructor -< (void)" ); //STRINGCandidate
		}

    /// <summary>
    /// A null object gives a one-element chain holding null, not an empty chain.
    /// </summary>
    public DataObjectEventArgs( DataObjectBase xiFiringObject)
      : this( new DataObjectBase[] { xiFiringObject } )
		{
		}

		/// <summary>
		/// Null for an empty chain; with the one-object constructor it is that object, even if
		/// null.
		/// </summary>
		public DataObjectBase OriginatingObject
		{
			get
			{
				if ( ObjectChain != null && ObjectChain.Length > 0 )
				{
					return ObjectChain[0];
				}
				else
				{
					return null;
				}
			}
		}

		public DataObjectBase[] ObjectChain
		{
			get
			{
        return mObjectChain;
			}
		}
	}

  //******************************************************************************************

  public class DataObjectCreatedEventArgs : DataObjectEventArgs
  {
    public DataObjectCreatedEventArgs( DataObjectBase[] xiObjectChain )
      : base( xiObjectChain )
    {
      Trace.Write( eTraceLevel.VERBOSE, "DataObjectCreatedEventArgs constructor -> xiObjectChain" ); //STRINGREFCandidate(780)

      //Empty constructor

      Trace.Write( eTraceLevel.VERBOSE, "DataObjectCreatedEventArgs constructor -< void" ); //STRINGREFCandidate(781)
    }

    public DataObjectCreatedEventArgs(DataObjectBase xiObject)
      : base( xiObject )
		{
      Trace.Write( eTraceLevel.VERBOSE, "DataObjectCreatedEventArgs constructor -> xiObject" ); //STRINGREFCandidate(780)

      //Empty Constructor

      Trace.Write( eTraceLevel.VERBOSE, "DataObjectCreatedEventArgs constructor -< void" ); //STRINGREFCandidate(781)
		}

		/// <summary>
		/// Indexes directly, unlike OriginatingObject, so an empty chain throws
		/// IndexOutOfRangeException.
		/// </summary>
		public DataObjectBase CreatedObject
		{
			get
			{
				return ObjectChain[0];
			}
		}
	}

	//******************************************************************************************

	public class DataObjectDestroyedEventArgs : DataObjectEventArgs
	{

    public DataObjectDestroyedEventArgs( DataObjectBase[] xiObjectChain )
      : base( xiObjectChain )
		{
			Trace.Write( eTraceLevel.VERBOSE, "DataObjectDestroyedEventArgs constructor -> xiObjectChain" ); //STRINGREFCandidate(782)

			//Empty constructor

			Trace.Write( eTraceLevel.VERBOSE, "DataObjectDestroyedEventArgs constructor -< void" ); //STRINGREFCandidate(783)
		}

    public DataObjectDestroyedEventArgs( DataObjectBase xiObject )
      : base( xiObject )
		{
			Trace.Write( eTraceLevel.VERBOSE, "DataObjectDestroyedEventArgs constructor -> xiObject" ); //STRINGREFCandidate(782)

			//Empty constructor

			Trace.Write( eTraceLevel.VERBOSE, "DataObjectDestroyedEventArgs constructor -< void" ); //STRINGREFCandidate(783)
		}

    /// <summary>
    /// Indexes directly like CreatedObject, so an empty chain throws IndexOutOfRangeException.
    /// </summary>
    public DataObjectBase DestroyedObject
    {
      get
      {
        return ObjectChain[ 0 ];
      }
    }
	}

	//******************************************************************************************

	public class DataObjectUpdatedEventArgs : DataObjectEventArgs
	{
		String mPropertyName;
		Object mOldValue;
		Object mNewValue;

		/// <summary>
		/// Property name and both values are kept exactly as given, for handlers to read after a
		/// change.
		/// </summary>
		public DataObjectUpdatedEventArgs( DataObjectBase[] xiObjectChain, String xiProperty, Object xiOldValue, Object xiNewValue )
      : base( xiObjectChain )
		{
			Trace.Write( eTraceLevel.VERBOSE, "DataObjectUpdatedEventArgs constructor -> (xiProperty, xiOldValue, xiNewValue)" ); //STRINGREFCandidate(822)

			mPropertyName = xiProperty;
			mOldValue = xiOldValue;
			mNewValue = xiNewValue;

			Trace.Write( eTraceLevel.VERBOSE, "DataObjectUpdatedEventArgs constructor -< void" ); //STRINGREFCandidate(823)
		}

    public DataObjectUpdatedEventArgs( DataObjectBase xiObject, String xiProperty, Object xiOldValue, Object xiNewValue )
      : this( new DataObjectBase[] { xiObject }, xiProperty, xiOldValue, xiNewValue )
    {
    }

    public String PropertyName
		{
			get
			{
				return mPropertyName;
			}
		}

		public Object OldValue
		{
			get
			{
				return mOldValue;
			}
		}

		public Object NewValue
		{
			get
			{
				return mNewValue;
			}
		}

    /// <summary>
    /// Same as OriginatingObject, so null for an empty chain.
    /// </summary>
    public DataObjectBase UpdatedObject
    {
      get
      {
        return OriginatingObject;
      }
    }
	}
}
