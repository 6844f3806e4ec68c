/*
 * Holds one reportable milestone: its activity group name, description, responsible contact,
 * baseline and current due dates, comments and two flags. Stored properties pass the old and new
 * values to ChangeEventFire, while Slippage and BaselineDueDateString are computed from the dates.
 * LinkedMilestoneChanged has the value-changed handler signature; a milestone flagged as a shadow
 * uses it to copy another milestone's changed properties across by name until the flag is cleared.
 * Both ordering and ToString use Description.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Collections.Specialized;

using TalraBex.Language;
using Infragistics.Win.UltraWinGrid;
using System.Reflection;

using TalraBex.Common;
using TalraBex.Utils;
using TalraBex.Utils.Trace;
using TalraBex.DataModel.Objects.ReadOnly;

namespace TalraBex.DataModel.Objects
{
	/// <summary>
	/// PRINCE Activitys data class
	/// </summary>
	[Serializable]
	public class ReportMilestone : ProjectDataObjectBase, IProjectDataObjectBaseRO, IReportMilestoneRO
	{

		#region Private Members
		/// <summary>
		/// Name of the PRINCE Process
		/// </summary>
		private string mActivityGroup;

		/// <summary>
		/// Comments / Supporting Notes for the PRINCE Event
		/// </summary>
		private string mDescription;


		private string mResponsibleContact;
		private DateTime mBaselineDueDate;
		private DateTime mDueDate;
		private string mComments;
		private bool mIsDueMilestone;
		private bool mIsShadowMilestone;

		/// <summary>
		/// Static, so every ReportMilestone shares one cache, separate from the one in
		/// ReportActivityGroup.
		/// </summary>
		[NonSerialized]
		protected static HybridDictionary mRelationshipCache;

		#endregion
		#region Properties


		/// <summary>
		/// Delegates to the Guid constructor, passing Guid.Empty as the identifier.
		/// </summary>
		public ReportMilestone() : this( Guid.Empty ) // defalt constructor only used or serialisation and dataset population
		{
		}
        /// <summary>
        /// Starts at int.MinValue, and neither constructor changes it.
        /// </summary>
        private int mPrimaryId = int.MinValue;
        public ReportMilestone(Guid xiGuid) : base(xiGuid)
        {
        }

		public override string ToString()
		{
			// Returns Description, which is null if it was never set.
			return this.Description; 
		}

		public int PrimaryId
		{
			get { return mPrimaryId; }
			set { mPrimaryId = value; }
		}


		/// <summary>
		/// Name of the PRINCE Process
		/// </summary>
		public string ActivityGroup                                
		{                                                                
			get{return mActivityGroup;}
			set
			{
				string oldActivityGroup = mActivityGroup;
				mActivityGroup = value;
				ChangeEventFire( "ActivityGroup", oldActivityGroup, value );
			}
		}

		/// <summary>
		/// Comments / Supporting Notes for the PRINCE Event
		/// </summary>
		public string Description                                
		{                                                                
			get{return mDescription;}
			set
			{
				string oldDescription = mDescription;
				mDescription = value;
				ChangeEventFire( "Description", oldDescription, value );
			}
		}


		public string ResponsibleContact
		{
			get{return mResponsibleContact;}
			set
			{
				string oldHeadOfCountry = mResponsibleContact;
				mResponsibleContact = value;
				ChangeEventFire( "ResponsibleContact", oldHeadOfCountry, value );
			}
		}

		public DateTime BaselineDueDate                                
		{                                                                
			get{return mBaselineDueDate;}
			set
			{
				DateTime oldBaselineStartDate = mBaselineDueDate;
				mBaselineDueDate = value;
				ChangeEventFire( "BaselineDueDate", oldBaselineStartDate, value );
			}
		}

		[XmlIgnore]
		public string BaselineDueDateString
		{
			get 
			{ 
				// Formats the date with the current project's PSRGridDateFormat only when the
				// baseline is later than DateFormat.GlobalMinDate; otherwise returns the localized
				// NotAvailableShort text.
				if( mBaselineDueDate > DateFormat.GlobalMinDate )
					return mBaselineDueDate.ToString( Interface.Instance.CurrentProject.PSRGridDateFormat );
				else
					return StringCache.Instance[ "NotAvailableShort" ];
			}
		}

		public DateTime DueDate                                
		{                                                                
			get{return mDueDate;}
			set
			{
				DateTime oldDate = mDueDate;
				mDueDate = value;
				ChangeEventFire( "DueDate", oldDate, value );
			}
		}

		public string Comments                                
		{                                                                
			get{return mComments;}
			set
			{
				string oldComments = mComments;
				mComments = value;
				ChangeEventFire( "Comments", oldComments, value );
			}
		}

		public int Slippage
		{
            get
            {
                // slippage in days against the baseline
                if (this.BaselineDueDate > DateFormat.GlobalMinDate)
                {
                    // TimeSpan.Days counts whole days and truncates toward zero: a due date three
                    // days after the baseline gives 3, one two days before gives -2, and a gap of
                    // one day and twenty hours gives 1.
                    return (mDueDate - mBaselineDueDate).Days;
                }
                else
                {
                    // Without a baseline later than GlobalMinDate there is nothing to compare
                    // against, so slippage reads as zero whatever DueDate holds.
                    return 0;
                }

            }
            // Any assigned value is discarded; reads always compute the value from the two dates.
            set
            {
                // do nothing
            }
		}

		public bool IsDueMilestone                                
		{                                                                
			get{return mIsDueMilestone;}
			set
			{
				bool oldIsDueMilestone = mIsDueMilestone;
				mIsDueMilestone = value;
				ChangeEventFire( "IsDueMilestone", oldIsDueMilestone, value );
			}
		}

		public bool IsShadowMilestone                                
		{                                                                
			get
			{
				return mIsShadowMilestone;
			}
			set
			{
				bool old = mIsShadowMilestone;
				mIsShadowMilestone = value;
				ChangeEventFire( "IsShadowMilestone", old, value );
			}
		}

		/// <summary>
		/// Returns null for every relationship value.
		/// </summary>
		public PropertyInfo GetMatchingProperty( eRelationship xiRelationship )
		{
			return null;
            
		}

        #region dAGFrame Membershipa
        /// <summary>
        /// Backs the base class accessor with the static field.
        /// </summary>
        protected override HybridDictionary RelationshipCache
        {
			get
			{
                return mRelationshipCache;
            }
			set
			{
				mRelationshipCache = value;
			}
		}


        #endregion


        #endregion

		#region IComparable Members

		public override int CompareTo(object obj)
		{
			if ( obj is ReportMilestone )
			{
				ReportMilestone ri = (ReportMilestone) obj;
				// Orders by Description using culture-sensitive string.CompareTo; if the other
				// milestone's Description is null, that milestone sorts first. A null argument, or
				// one that is not a ReportMilestone, throws ArgumentException.
				return this.Description.CompareTo(ri.Description);

			}
			else
			{
				throw new ArgumentException( "object is not a ReportMilestone" );
			}
        }

        #endregion

		#region Grid Refreshing Mechanism
		/// <summary>
		/// Catch encapsulating milestone changes
		/// </summary>
		/// <param name="xiSender"></param>
		/// <param name="xiArgs"></param>
		public void LinkedMilestoneChanged( object xiSender, DataObjectUpdatedEventArgs xiArgs )
		{
			// The flag is read on every event, so once it is cleared the next change this
			// milestone receives unsubscribes it instead of being copied.
			if ( this.IsShadowMilestone )
			{
				// Looks up a public property with the same name as the changed one. Every name
				// this class passes to ChangeEventFire matches a property, so a shadow copies all
				// of them, IsShadowMilestone included: if the linked milestone's flag goes false,
				// the shadow copies false and stops being a shadow.
				PropertyInfo prop = typeof ( ReportMilestone ).GetProperty( xiArgs.PropertyName );
				// A name with no matching property, such as one raised by another object type, is
				// skipped.
				if ( prop != null )
				{
					// Assigns through the public setter, so the shadow makes its own
					// ChangeEventFire call for the copied value.
					prop.SetValue( this, xiArgs.NewValue, null );
				}
			}
			else if ( xiSender is ReportMilestone )
			{
				// no longer a shadow, so stop listening to the linked milestone
				( ( ReportMilestone )( xiSender ) ).ValueChangedHandlerRemove( new ValueChangedEventHandler( LinkedMilestoneChanged ) );
			}
		}
		#endregion
	}
}
