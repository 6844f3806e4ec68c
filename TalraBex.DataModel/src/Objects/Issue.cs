/*
 * Represents an issue with a name, a date raised, an impact, a status, a responsible contact and
 * issue-log ordering values, and owns its action point and bullet child collections. Most public
 * setters keep the old value, assign the new one, then call ChangeEventFire with the property
 * name. The Project setter instead hands the new value to UpdateRelationship. The explicit
 * IIssueRO members return the same fields with no events. The creation handler and relationship
 * cache are static, so every Issue instance shares them.
 */
using System;
using System.Collections.Specialized;
using System.Reflection; 

using TalraBex.Common;
using TalraBex.DataModel.Collections;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Objects.ReadOnly;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

namespace TalraBex.DataModel.Objects
{
	/// <summary>
	/// Summary description for Issue.
	/// </summary>
	[Serializable(), System.Xml.Serialization.XmlType( "Issue" )]
    public class Issue : ProjectDataObjectBase, IProjectDataObjectBaseRO, IIssueRO
	{
		#region Variables

		protected string mName = "";
		/// <summary>
		/// The constructor always replaces this with DateTime.Now, so this value holds only until
		/// the constructor body runs.
		/// </summary>
		protected System.DateTime mDateRaised = DateFormat.GlobalMinDate ;
		protected eIssueImpact mImpact;
        protected Contact mResponsibleContact;
		protected eIssueStatus mStatus;

        /// <summary>
        /// Read back by ResponsibleContactId only while mResponsibleContact is null.
        /// </summary>
        protected int mResponsibleContactId;
		protected bool mIssueLogHidden;
		protected int mIssueLogCurrentUDSO;
		protected int mIssueLogSavedUDSO;
		//Private
		[ NonSerialized()]
		private Project mProject;
		protected ActionPointCollection mActionPoints;
		protected BulletCollection mBullets;

		//Protected
		[ NonSerialized()]
		protected static Issue.ObjectCreatedEventHandler mOnObjectCreated;
		/// <summary>
		/// Static, so the relationship lookups stored here are shared by all issues and reached
		/// through the RelationshipCache override.
		/// </summary>
		[ NonSerialized()]
		protected static HybridDictionary mRelationshipCache;
		#endregion
		#region Constructors

        /// <summary>
        /// Supplies a parameterless constructor, which XmlSerializer needs; the identifier passed
        /// on is Guid.Empty.
        /// </summary>
        public Issue() : this( Guid.Empty ){}

		public Issue( Guid xiGuid)  : base( xiGuid )
		{
			//Set the irregular defaults
			mIssueLogCurrentUDSO = this.mId;
			// Starts at int.MaxValue until some caller writes IssueLogSavedUDSO, which only stores
			// the value.
			mIssueLogSavedUDSO = int.MaxValue ;
			mDateRaised = DateTime.Now;
			mStatus = eIssueStatus.Live ;
			mImpact = eIssueImpact.Medium ;

			//Create the child lists
			mActionPoints = new ActionPointCollection( eRelationship.ActionPointHasIssue, this );
			mBullets = new BulletCollection( eRelationship.BulletHasParent, this );

		}

        #endregion

        #region IIssueRO Members
        /// <summary>
        /// These explicit read-only members read the fields directly, so they never raise change
        /// events.
        /// </summary>
        int IIssueRO.Id
        {
            get
            {
                return mId;
            }
        }

        string IIssueRO.Name
        {
            get
            {
                return mName;
            }
        }

        System.DateTime IIssueRO.DateRaised
        {
            get
            {
                return mDateRaised;
            }
        }

        eIssueImpact IIssueRO.Impact
        {
            get
            {
                return mImpact;
            }
        }

        IContactRO IIssueRO.ResponsibleContact
        {
            get
            {
                return mResponsibleContact;
            }
        }

        eIssueStatus IIssueRO.Status
        {
            get
            {
                return mStatus;
            }
        }

        IProjectRO IIssueRO.Project
        {
            get
            {
                return mProject;
            }
        }

        IActionPointCollectionRO IIssueRO.ActionPoints
        {
            get
            {
                return mActionPoints;
            }
        }

        #endregion


        #region Properties

        public string Name
		{
			get
			{
				return mName;
			}
			set
			{
				string oldName = this.mName;
				this.mName = value;
				// The event fires on every set, even when the new name equals the old one.
				this.ChangeEventFire( "Name", oldName, value);
			}

		}

		public System.DateTime DateRaised
		{
			get
			{
				return mDateRaised;
			}
			set
			{
				System.DateTime oldDate = mDateRaised ;
				this.mDateRaised = value;
				this.ChangeEventFire( "DateRaised", oldDate, value);
			}

		}

		public eIssueImpact Impact
		{
			get
			{
				return mImpact;
			}
			set
			{
				eIssueImpact old = mImpact;
				this.mImpact = value;
				this.ChangeEventFire( "Impact", old, value);
			}

		}

		[ PasteToExistingObject( true ) ]
        [System.Xml.Serialization.XmlIgnore]
		public Contact ResponsibleContact
		{
			get
			{
				return mResponsibleContact;
			}
			set
			{
				Contact oldResponsibleContact = mResponsibleContact;
				this.mResponsibleContact = value;
				this.ChangeEventFire( "ResponsibleContact", oldResponsibleContact, value);
			}
		}

		[ ContextSpecificPaste(ePasteContext.Ignore, typeof(Issue)) ]
        public int ResponsibleContactId
        {
            get
            {
                // A linked contact wins over the stored id. For example, with a contact whose Id
                // is 7 and a stored id of 3, the getter returns 7. The 3 shows again only after
                // the contact is set back to null.
                if ( mResponsibleContact != null )
                    return mResponsibleContact.Id;
                else
                    return mResponsibleContactId;
            }
            set
            {
                mResponsibleContactId = value;
            }
        }

		public eIssueStatus Status
		{
			get
			{
				return mStatus;
			}
			set
			{
				eIssueStatus old = mStatus;
				this.mStatus = value;
				this.ChangeEventFire( "Status", old, value);
			}

		}

		[ ContextSpecificPaste(ePasteContext.Parent, typeof(Issue)) ]
        [System.Xml.Serialization.XmlIgnore]
		public Project Project
		{
			get
			{
				return mProject;
			}
			// Does not assign mProject or fire a change event here. UpdateRelationship receives
			// IssueHasProject, the relationship that ProjectInternal is tagged with.
			set
			{
				UpdateRelationship(eRelationship.IssueHasProject, value ); 
			}
		}

		[ Relationship(eRelationship.IssueHasProject, true), Obsolete(), ContextSpecificPaste(ePasteContext.Ignore, typeof(Issue))]
		protected Project ProjectInternal
		{
			get
			{
				return mProject;
			}
			// This is a plain assignment with no event, unlike the public Project setter.
			set
			{
				mProject = value;
			}
		}

		public ActionPointCollection ActionPoints
		{
			get
			{
				return mActionPoints;
			}
		}

		/// <summary>
		/// Tagged with false where ProjectInternal uses true, and it shares ActionPointHasIssue
		/// with the collection built in the constructor.
		/// </summary>
		[ Obsolete(), Relationship(eRelationship.ActionPointHasIssue, false) ]
		protected ActionPointCollection ActionPointsInternal
		{
			get
			{
				return mActionPoints;
			}
			set
			{
				mActionPoints = value;
			}
		}
		public BulletCollection Bullets
		{
			get
			{
				return mBullets;
			}
		}

		[ Relationship(eRelationship.BulletHasParent, false) ]
		protected BulletCollection BulletsInternal
		{
			get
			{
				return mBullets;
			}
			set
			{
				mBullets = value;
			}
		}

		[ ContextSpecificPaste(ePasteContext.Hidden, typeof(Issue))]
		public bool IssueLogHidden
		{
			get
			{
				return mIssueLogHidden;
			}
			set
			{
				bool old = this.mIssueLogHidden ;
				this.mIssueLogHidden = value;
				this.ChangeEventFire( "IssueLogHidden", old, value);
			}
		}

		[ System.Xml.Serialization.XmlIgnore, ContextSpecificPaste( ePasteContext.IssueLogUDSO, typeof( Issue ) ) ]
		public int IssueLogCurrentUDSO
		{
			get
			{
				return mIssueLogCurrentUDSO;
			}
			set
			{
				int oldValue = this.mIssueLogCurrentUDSO ;
				// Passes the current project's issue list, this issue, the new and old values, and
				// the field found by reflection. The value UpdateUDSOs returns is what gets
				// stored, not necessarily the requested one. This needs
				// Interface.Instance.CurrentProject to be set.
				mIssueLogCurrentUDSO = ProjectDataObjectBase.UpdateUDSOs(
					Interface.Instance.CurrentProject.Issues,
					this,
					value,
					oldValue,
					typeof( Issue ).GetField( "mIssueLogCurrentUDSO", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public ),
					"IssueLogCurrentUDSO") ;

				// Reports the value actually stored, so listeners see any adjustment made by
				// UpdateUDSOs.
				this.ChangeEventFire( "IssueLogCurrentUDSO", oldValue, mIssueLogCurrentUDSO) ;
			}
		}

		[ ContextSpecificPaste(ePasteContext.Ignore, typeof(Issue))]
		public int IssueLogSavedUDSO
		{
			get
			{
				return mIssueLogSavedUDSO;
			}
			set
			{
				mIssueLogSavedUDSO = value;
			}
		}

		
		/// <summary>
		/// Sets the value without calling UpdateUDSOs, so the other issues keep their values. It
		/// still fires the event under the name "IssueLogCurrentUDSO".
		/// </summary>
		[ System.Xml.Serialization.XmlIgnore, ContextSpecificPaste(ePasteContext.Ignore, typeof(Issue)) ]
		public int IssueLogCurrentUDSONoUpdate
		{
			get
			{
				return mIssueLogCurrentUDSO;
			}
			set
			{
				int oldValue = this.mIssueLogCurrentUDSO ;
				mIssueLogCurrentUDSO = value;
				this.ChangeEventFire( "IssueLogCurrentUDSO", oldValue, value) ;
			}
		}

		/// <summary>
		/// Sets the field without UpdateUDSOs and without an event, so no listener learns of the
		/// change.
		/// </summary>
		[ System.Xml.Serialization.XmlIgnore, ContextSpecificPaste(ePasteContext.Ignore, typeof(Issue)) ]
		public int IssueLogCurrentUDSONoEventsOrUpdate
		{
			get
			{
				return mIssueLogCurrentUDSO;
			}
			set
			{
				mIssueLogCurrentUDSO = value;
			}
		}
		#endregion

		public override string ToString()
		{
			// The Name setter accepts null, so this check keeps ToString from returning null.
			if ( this.mName == null)
				return ""  ;
			else
				return this.mName ;
		}

		#region Interface implementations

		/// <summary>
		/// Reads the static handler, so one subscription receives creation events from all issues.
		/// </summary>
		internal void CreateEventFire()
		{
			if ( OnObjectCreated != null )
				OnObjectCreated( this, new DataObjectCreatedEventArgs ( this));
		}
		#endregion

		#region Static Methods

		[ System.Xml.Serialization.XmlIgnore]
		public static ObjectCreatedEventHandler OnObjectCreated
		{
			get { return mOnObjectCreated; }
			set { mOnObjectCreated = value; }
		}
		#endregion

		protected override HybridDictionary RelationshipCache
		{
			get { return mRelationshipCache; }
			set { mRelationshipCache = value; }
		}

		#region IComparable Members
		/// <summary>
		/// Orders issues by Name using string comparison. Any argument that is not an Issue,
		/// including null, throws ArgumentException.
		/// </summary>
		public override int CompareTo(object obj)
		{
			if( obj is Issue)
				return this.Name.CompareTo(((Issue)obj).Name);
			else
				throw new System.ArgumentException( "object is not an Issue" );
		}
		#endregion

    }
}
