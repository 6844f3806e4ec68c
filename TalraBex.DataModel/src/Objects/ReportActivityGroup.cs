/*
 * Holds one reportable activity group's title, dates, completion, status and comments as a project
 * data object. Most setters keep the old value, store the new one and pass the property name with
 * the old and new values to ChangeEventFire from the base class. The date string properties and
 * StatusAndColour are views computed from the stored fields rather than stored state. Both
 * ordering and ToString use Title, and every instance shares one static relationship cache through
 * the RelationshipCache override.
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
	public class ReportActivityGroup : ProjectDataObjectBase, IProjectDataObjectBaseRO, IReportActivityGroupRO
	{

		#region Private Members



		/// <summary>
		/// Title / Description of the Activity
		/// </summary>
		private string mTitle;
		
		private string mResponsibleContact;
		private int mCompletion;
		private DateTime mBaselineStartDate;
		private DateTime mStartDate;
		private DateTime mBaselineEndDate;
		private DateTime mEndDate;
		private eStatus mStatus;
		private ePerformance mPerformance;
		private eColour mStatusColour;
		private string mComments;

		/// <summary>
		/// Static, so one cache serves all ReportActivityGroup instances; ReportMilestone keeps its
		/// own separate field.
		/// </summary>
		[NonSerialized]
		protected static HybridDictionary mRelationshipCache;


		#endregion
		#region Properties


		/// <summary>
		/// Delegates to the Guid constructor, passing Guid.Empty as the identifier.
		/// </summary>
		public ReportActivityGroup() : this( Guid.Empty ) // defalt constructor only used or serialisation and dataset population
		{
		}
        /// <summary>
        /// Starts at int.MinValue; neither constructor changes it, so it keeps that value until
        /// PrimaryId is assigned.
        /// </summary>
        private int mPrimaryId = int.MinValue;
        public ReportActivityGroup(Guid xiGuid) : base(xiGuid)
        {
        }

		/// <summary>
		/// Title / Description of the Activity
		/// </summary>
		public string Title
		{
			get{return mTitle;}
			set
			{
				string oldTitle = mTitle;
				mTitle = value;
				ChangeEventFire( "Title", oldTitle, value );
			}
		}
		
		public string ResponsibleContact
		{
			get{return mResponsibleContact;}
			set
			{
				// Unlike the other stored properties, this setter does not call ChangeEventFire,
				// so assigning it passes no old and new values on.
				mResponsibleContact = value;
			}
		}

		public int Completion
		{
			get{return mCompletion;}
			set
			{
				int oldPercentage = mCompletion;
				mCompletion = value;
				// The name passed is "PercentageComplete", not the property name Completion, so
				// anything that matches on the name sees that string.
				ChangeEventFire( "PercentageComplete", oldPercentage, value );
			}
		}


		public DateTime BaselineStartDate                                
		{                                                                
			get{return mBaselineStartDate;}
			set
			{
				DateTime oldAggregateStartDate = mBaselineStartDate;
				mBaselineStartDate = value;
				ChangeEventFire( "BaselineStartDate", oldAggregateStartDate, value );
			}
		}

		[XmlIgnore]
		public string BaselineStartDateString
		{
			get 
			{ 
				// A date is formatted, using the current project's PSRGridDateFormat, only if it
				// is later than DateFormat.GlobalMinDate; any other value yields the localized
				// NotAvailableShort text.
				if( mBaselineStartDate > DateFormat.GlobalMinDate )
					return mBaselineStartDate.ToString( Interface.Instance.CurrentProject.PSRGridDateFormat );
				else
					return StringCache.Instance[ "NotAvailableShort" ];
			}
		}

		public DateTime StartDate
		{                                                                
			get{return mStartDate;}
			set
			{
				DateTime oldDate = mStartDate;
				mStartDate = value;
				ChangeEventFire( "StartDate", oldDate, value );
			}
		}

		public DateTime BaselineEndDate
		{                                                                
			get{return mBaselineEndDate;}
			set
			{
				DateTime oldDate = mBaselineEndDate;
				mBaselineEndDate = value;
				ChangeEventFire( "BaselineEndDate", oldDate, value );
			}
		}

		[XmlIgnore]
		public string BaselineEndDateString
		{
			get 
			{ 
				// Same rule as BaselineStartDateString, applied to the baseline end date.
				if( mBaselineEndDate > DateFormat.GlobalMinDate )
					return mBaselineEndDate.ToString( Interface.Instance.CurrentProject.PSRGridDateFormat );
				else
					return StringCache.Instance[ "NotAvailableShort" ];
			}
		}

		public DateTime EndDate
		{                                                                
			get{return mEndDate;}
			set
			{
				DateTime Old = mEndDate;
				mEndDate = value;
				ChangeEventFire( "EndDate", Old, value );
			}
		}

		public eStatus Status
		{
			get { return mStatus; }
			set
			{
				eStatus old = mStatus;
				mStatus = value;
				ChangeEventFire( "Status", old, value );
			}
		}

		public ePerformance Performance
		{
			get 
			{ 
				return mPerformance; 
			}

			set
			{
				ePerformance old = mPerformance;
				mPerformance = value;
				ChangeEventFire( "Performance", old, value );
			}
		}

		public eColour StatusColour
		{
			get { return mStatusColour; }
			set
			{
				eColour old = mStatusColour;
				mStatusColour = value;
				ChangeEventFire( "StatusColour", old, value );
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

		public int PrimaryId
		{
			get { return mPrimaryId; }
			set { mPrimaryId = value; }
		}



		#endregion

		#region IProjectDataObjectBaseRO Members

		/// <summary>
		/// Returns null for every relationship value, so no property is ever matched.
		/// </summary>
		public System.Reflection.PropertyInfo GetMatchingProperty(eRelationship xiRelationship)
		{
			return null;
            
		}

		#endregion

		#region dAGFrame Members

		/// <summary>
		/// Overrides the base class accessor so that it reads and writes the static field, which
		/// gives all instances of this class one shared cache.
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

		#region PSR Specific Members

        [XmlIgnore]
		public StatusAndColour StatusAndColour
		{
			get
			{
				Trace.Write( eTraceLevel.INFO, "ReportActivityGroup::StatusAndColour::Getter()" );
				// Builds a new pair on each read, so changing the fields of the returned object
				// does not change this group.
				return new StatusAndColour( mStatus, mStatusColour );
			}
			set
			{
				// Sets through the Status and StatusColour properties, so each half makes its own
				// ChangeEventFire call, Status first. A null value throws NullReferenceException
				// before either field changes.
				this.Status		= value.Status;
				this.StatusColour		= value.StatusColour;
			}
		}

		public override string ToString()
		{
			return this.Title;
		}

		public override int CompareTo(object obj)
		{
			if ( obj is ReportActivityGroup )
			{
				ReportActivityGroup r = (ReportActivityGroup) obj;
				// Orders by Title using string.CompareTo, which is culture-sensitive; if the other
				// object's title is null, that object sorts first.
				return this.Title.CompareTo(r.Title);
			}
			else
			{
				// A null argument also ends up here, because the is check fails for null.
				throw new ArgumentException( "object is not a ReportActivityGroupinfo" );
			}
		}
		#endregion
	}
}
