/*
 * Holds a project status report: snapshot copies of activity-group and milestone figures taken
 * from the current project, plus bullets, a save state and a dirty flag.
 * UpdateReportFromProjectData refreshes those copies by matching each item's PrimaryId against the
 * project's activity groups and events. ReportDataChangedInProject runs the same matching to tell
 * whether a refresh would alter anything. The list setters subscribe DirtyReport to each item, so
 * edits to an item set ChangesMade, as any ChangeEventFire call on the report does; setting
 * SaveState to Draft or Final clears it again. Milestones can have shadow copies that follow their
 * source through LinkedMilestoneChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

using TalraBex;
using TalraBex.Common;
using TalraBex.Common.Exceptions;
using TalraBex.DataModel.Collections;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.Utils.Trace;

namespace TalraBex.DataModel.Objects
{
	[Serializable]
	public class StatusReport : ProjectDataObjectBase, IProjectDataObjectBaseRO, TalraBex.DataModel.Objects.ReadOnly.IStatusReportRO
	{
		#region Constructor
		/// <summary>
		/// Passes Guid.Empty to the Guid constructor, so both constructors create the bullet
		/// collection.
		/// </summary>
		public StatusReport() : this( Guid.Empty )
		{}

		public StatusReport( Guid xiGuid ) : base(xiGuid)
		{
			// The bullet collection is bound to this report through the BulletHasParent
			// relationship, and MaintainItemSortOrders is switched on for it.
			mBullets = new BulletCollection(eRelationship.BulletHasParent, this);
			mBullets.MaintainItemSortOrders = true;
		}

		static StatusReport()
		{
		}
		#endregion

		#region Private Vars
		/// <summary>
		/// Static, so one relationship cache is shared by every StatusReport; it is read and
		/// written only through the RelationshipCache override.
		/// </summary>
		private static System.Collections.Specialized.HybridDictionary mRelationshipCache;
		//For deprecation.
		private DateTime mReportDate;
		private DateTime mPreviousReportDate;
		private DateTime mExpectedNextReportDate;
		private String mTeamLeaders;
		private String mSponsors;
		
		/// <summary>
		/// Stays null until an ActivityGroups setter runs, unlike the two milestone lists, which
		/// start empty; the getters return null or an empty array in that case.
		/// </summary>
		System.Collections.ArrayList mActivityGroups;
		System.Collections.ArrayList mDueMilestones = new System.Collections.ArrayList();
		System.Collections.ArrayList mFutureMilestones = new System.Collections.ArrayList();
		TalraBex.DataModel.Collections.BulletCollection mBullets;
		eStatusReportSaveState mSaveState;

		/// <summary>
		/// Not serialized; in this class only ProjectInternal, which carries the
		/// StatusReportHasProject relationship, writes it.
		/// </summary>
		[NonSerialized]
		Project mProject;

		bool mDeleted;
		/// <summary>
		/// Dirty flag: set by ChangeEventFire and by DirtyReport when a list item changes, cleared
		/// when SaveState becomes Draft or Final or through ChangesMade.
		/// </summary>
		bool mChangesMade;
		#endregion

		#region Public Methods
		#region List Protecting Methods
		/// <summary>
		/// Copies current project values into each report item. For each report activity group and
		/// milestone it scans the current project's activity groups or events for the one whose Id
		/// equals the item's PrimaryId, copies its fields and stops at that first match. Items with
		/// no matching Id keep their old values. The work grows as report items times project
		/// items.
		/// </summary>
		public void UpdateReportFromProjectData()
		{
			Trace.Write(eTraceLevel.RECORD_SECTION_NAMES, "_FX_STATUS_REPORT_");
			// ActivityGroups is null while mActivityGroups was never set, so an empty array is
			// used in that case.
			foreach(ReportActivityGroup lReportActivityGroup in this.ActivityGroups ?? new IReportActivityGroupRO[0])
			{
				int ActivityGroupId = lReportActivityGroup.PrimaryId;
				foreach(IActivityGroupRO lActivityGroup in  Interface.Instance.CurrentProject.ActivityGroups)
				{
					if (lActivityGroup.Id == ActivityGroupId)
					{
						lReportActivityGroup.BaselineEndDate = lActivityGroup.BaselineEndDate;
						lReportActivityGroup.BaselineStartDate = lActivityGroup.BaselineStartDate;
						lReportActivityGroup.Completion = lActivityGroup.Completion;
						lReportActivityGroup.EndDate = lActivityGroup.EndDate;
						// A project group without a responsible contact is recorded as an empty
						// string rather than null.
						if (lActivityGroup.ResponsibleContact != null)
						{
							lReportActivityGroup.ResponsibleContact = lActivityGroup.ResponsibleContact.Name;
						}
						else
						{
							lReportActivityGroup.ResponsibleContact = "";
						}
						lReportActivityGroup.StartDate = lActivityGroup.StartDate;
						lReportActivityGroup.Status = lActivityGroup.Status;
						lReportActivityGroup.StatusColour = lActivityGroup.StatusColour;
						lReportActivityGroup.Title = lActivityGroup.Title;
						break;
					}
				}
			}

			foreach (ReportMilestone lReportMilestone in this.DueMilestones)
			{
				int MilestoneEventId = lReportMilestone.PrimaryId;
				foreach(TalraBex.DataModel.Objects.ReadOnly.IEventRO lEvent in Interface.Instance.CurrentProject.Events)
				{
					if (lEvent.Id == MilestoneEventId)
					{
						// Reads through the event's sub activity group to its activity group; the
						// milestone keeps only that group's title.
						lReportMilestone.ActivityGroup = lEvent.SubActivityGroup.ActivityGroup.Title;
						lReportMilestone.BaselineDueDate = lEvent.BaselineDueDate;
						lReportMilestone.Description = lEvent.DescriptionText;
						lReportMilestone.DueDate = lEvent.DueDate;
						if (lEvent.ResponsibleContact != null)
						{
							lReportMilestone.ResponsibleContact = lEvent.ResponsibleContact.Name;
						}
						else
						{
							lReportMilestone.ResponsibleContact = "";
						}
						break;
					}
				}
			}

			// Future milestones get the same refresh as due milestones.
			foreach (ReportMilestone lReportMilestone in this.FutureMilestones)
			{
				int MilestoneEventId = lReportMilestone.PrimaryId;
				foreach(TalraBex.DataModel.Objects.ReadOnly.IEventRO lEvent in Interface.Instance.CurrentProject.Events)
				{
					if (lEvent.Id == MilestoneEventId)
					{
						lReportMilestone.ActivityGroup = lEvent.SubActivityGroup.ActivityGroup.Title;
						lReportMilestone.BaselineDueDate = lEvent.BaselineDueDate;
						lReportMilestone.Description = lEvent.DescriptionText;
						lReportMilestone.DueDate = lEvent.DueDate;
						if (lEvent.ResponsibleContact != null)
						{
							lReportMilestone.ResponsibleContact = lEvent.ResponsibleContact.Name;
						}
						else
						{
							lReportMilestone.ResponsibleContact = "";
						}
						break;
					}
				}
			}
			Trace.Write(eTraceLevel.RECORD_SECTION_NAMES, "_FE_STATUS_REPORT_");
		}

		/// <summary>
		/// Returns true as soon as one report item differs from its matching project item. Activity
		/// groups are checked first, then due milestones, then future milestones, and each later
		/// stage runs only while nothing has been found. Report items whose PrimaryId matches no
		/// project item never count as changed.
		/// </summary>
		public bool ReportDataChangedInProject()
		{
			Trace.Write(eTraceLevel.RECORD_SECTION_NAMES, "_FX_STATUS_REPORT_DATA_CHANGED_");
			bool lDataHasChanged = false;

			if (this.ActivityGroups != null)
			{
				foreach(ReportActivityGroup lReportActivityGroup in this.ActivityGroups)
				{
					int ActivityGroupId = lReportActivityGroup.PrimaryId;
					foreach(IActivityGroupRO lActivityGroup in Interface.Instance.CurrentProject.ActivityGroups)
					{
						//We have found the acticity group that match.
						if (lActivityGroup.Id == ActivityGroupId)
						{
							// When the project item's contact is null the contact field is not
							// compared, so that field alone cannot mark the item changed.
							if ((lReportActivityGroup.BaselineEndDate != lActivityGroup.BaselineEndDate) ||
								(lReportActivityGroup.BaselineStartDate != lActivityGroup.BaselineStartDate) ||
								(lReportActivityGroup.Completion != lActivityGroup.Completion) ||
								(lReportActivityGroup.EndDate != lActivityGroup.EndDate) ||
								((lActivityGroup.ResponsibleContact != null) && (lReportActivityGroup.ResponsibleContact != lActivityGroup.ResponsibleContact.Name)) ||
								(lReportActivityGroup.StartDate != lActivityGroup.StartDate) ||
								(lReportActivityGroup.Status != lActivityGroup.Status) ||
								(lReportActivityGroup.Title != lActivityGroup.Title))
							{
								//Changed
								lDataHasChanged = true;
							}

							break;
						}
					}

					// Leaves the outer loop on the first difference; the inner break only ends the
					// search for the matching group.
					if (lDataHasChanged)
					{
						break;
					}
				}
			}

			if (!lDataHasChanged)
			{
				if (this.DueMilestones != null)
				{
					foreach (ReportMilestone lReportMilestone in this.DueMilestones)
					{
						int MilestoneEventId = lReportMilestone.PrimaryId;
						foreach(TalraBex.DataModel.Objects.ReadOnly.IEventRO lEvent in Interface.Instance.CurrentProject.Events)
						{
							if (lEvent.Id == MilestoneEventId)
							{
								if ((lReportMilestone.ActivityGroup != lEvent.SubActivityGroup.ActivityGroup.Title) ||
									(lReportMilestone.BaselineDueDate != lEvent.BaselineDueDate) ||
									(lReportMilestone.Description != lEvent.DescriptionText) ||
									(lReportMilestone.DueDate != lEvent.DueDate) ||
									((lEvent.ResponsibleContact != null) && (lReportMilestone.ResponsibleContact != lEvent.ResponsibleContact.Name)))
								{
									//Changed
									lDataHasChanged = true;
								}

								break;
							}
						}

						if (lDataHasChanged)
						{
							break;
						}
					}
				}
			}

			if (!lDataHasChanged)
			{
				if (this.FutureMilestones != null)
				{
					foreach (ReportMilestone lReportMilestone in this.FutureMilestones)
					{
						int MilestoneEventId = lReportMilestone.PrimaryId;
						foreach(TalraBex.DataModel.Objects.ReadOnly.IEventRO lEvent in Interface.Instance.CurrentProject.Events)
						{
							if (lEvent.Id == MilestoneEventId)
							{
								if ((lReportMilestone.ActivityGroup != lEvent.SubActivityGroup.ActivityGroup.Title) ||
									(lReportMilestone.BaselineDueDate != lEvent.BaselineDueDate) ||
									(lReportMilestone.Description != lEvent.DescriptionText) ||
									(lReportMilestone.DueDate != lEvent.DueDate) ||
									((lEvent.ResponsibleContact != null) && (lReportMilestone.ResponsibleContact != lEvent.ResponsibleContact.Name)))
								{
									//Changed
									lDataHasChanged = true;
								}

								break;
							}
						}

						if (lDataHasChanged)
						{
							break;
						}
					}
				}
			}

			Trace.Write(eTraceLevel.RECORD_SECTION_NAMES, "_FE_STATUS_REPORT_DATA_CHANGED_");
			return lDataHasChanged;
		}

		/// <summary>
		/// Builds a copy of a milestone with a fresh Guid but the same PrimaryId, marked as a
		/// shadow and flagged due or future from xiIsDueMilestone. It then subscribes the copy's
		/// LinkedMilestoneChanged to the source's OnValueChanged, so the shadow hears later edits
		/// to the source and stays reachable from it until that handler is removed.
		/// </summary>
		public static ReportMilestone CreateShadowMilestone(ReportMilestone xiMilestone, bool xiIsDueMilestone)
		{
			ReportMilestone lShadowMilestone = new ReportMilestone(Guid.NewGuid());
			lShadowMilestone.ActivityGroup = xiMilestone.ActivityGroup;
			lShadowMilestone.Description = xiMilestone.Description;
			lShadowMilestone.ResponsibleContact = xiMilestone.ResponsibleContact;
			lShadowMilestone.BaselineDueDate = xiMilestone.BaselineDueDate;
			lShadowMilestone.DueDate = xiMilestone.DueDate;
			lShadowMilestone.Comments = xiMilestone.Comments;
			lShadowMilestone.PrimaryId = xiMilestone.PrimaryId;
			lShadowMilestone.IsDueMilestone = xiIsDueMilestone;
			lShadowMilestone.IsShadowMilestone = true;

			xiMilestone.OnValueChanged += new DataObjectBase.ValueChangedEventHandler(lShadowMilestone.LinkedMilestoneChanged);
			return lShadowMilestone;
		}

		/// <summary>
		/// Returns the first shadow in the array with the source's PrimaryId, or null; null entries
		/// are skipped. Only items flagged IsShadowMilestone match, so the source itself is never
		/// returned even though it shares the PrimaryId.
		/// </summary>
		public static ReportMilestone FindShadowMilestone(IReportMilestoneRO[] xiMilestones, ReportMilestone xiMilestone)
		{
			foreach(IReportMilestoneRO lCheckMilestone in xiMilestones)
			{
				if (lCheckMilestone != null)
				{
					if (lCheckMilestone.IsShadowMilestone)
					{
						if (lCheckMilestone.PrimaryId == xiMilestone.PrimaryId)
						{
							return lCheckMilestone as ReportMilestone;
						}
					}
				}
			}
			return null;
		}
		#endregion
		#endregion

		#region Public Properties
		// <summary>
		// OBSOLETE - THIS WILL BE REMOVED AFTER 1.41
		// </summary>
		public DateTime ReportDate
		{
			get
			{
				return this.mReportDate;
			}
			set
			{
				DateTime ValueBeforeChange = this.mReportDate;
				this.mReportDate = value;
				// Fires even when the value is unchanged, and through this class's override it
				// also sets ChangesMade.
				this.ChangeEventFire("ReportDate", ValueBeforeChange, value);
			}
		}

		// <summary>
		// OBSOLETE - THIS WILL BE REMOVED AFTER 1.41
		// </summary>
		public DateTime PreviousReportDate
		{
			get
			{
				return this.mPreviousReportDate;
			}
			set
			{
				DateTime ValueBeforeChange = this.mPreviousReportDate;
				this.mPreviousReportDate = value;
				this.ChangeEventFire("PreviousReportDate", ValueBeforeChange, value);
			}
		}

		// <summary>
		// OBSOLETE - THIS WILL BE REMOVED AFTER 1.41
		// </summary>
		public DateTime ExpectedNextReportDate
		{
			get
			{
				return this.mExpectedNextReportDate;
			}
			set
			{
				DateTime ValueBeforeChange = this.mExpectedNextReportDate;
				this.mExpectedNextReportDate = value;
				this.ChangeEventFire("ExpectedNextReportDate", ValueBeforeChange, value);
			}
		}

		// <summary>
		// OBSOLETE - THIS WILL BE REMOVED AFTER 1.41
		// </summary>
		public String TeamLeaders
		{
			get
			{
				return this.mTeamLeaders;
			}
			set
			{
				String ValueBeforeChange = this.mTeamLeaders;
				this.mTeamLeaders = value;
				this.ChangeEventFire("TeamLeaders", ValueBeforeChange, value);
			}
		}

		// <summary>
		// OBSOLETE - THIS WILL BE REMOVED AFTER 1.41
		// </summary>
		public String Sponsors
		{
			get
			{
				return this.mSponsors;
			}
			set
			{
				String ValueBeforeChange = this.mSponsors;
				this.mSponsors = value;
				this.ChangeEventFire("Sponsors", ValueBeforeChange, value);
			}
		}

		// <summary>
		// OBSOLETE - THIS WILL BE REMOVED AFTER 1.41
		// </summary>
		[XmlIgnore()]
		public IBulletCollectionRO Summary
		{
			get
			{
				// A new collection holding only StatusReportSummary bullets is built on each read,
				// so adding to or removing from the result leaves the report's own bullets
				// untouched.
				BulletCollection Summary = new BulletCollection();
				foreach(IBulletRO lBullet in this.mBullets)
				{
					if (lBullet.Type == eBulletType.StatusReportSummary)
					{
						Summary.Add(lBullet);
					}
				}
				return Summary;
			}
		}

		[XmlIgnore()]
		public IReportActivityGroupRO[] ActivityGroups
		{
			get
			{
				if (this.mActivityGroups != null)
				{
					// A new array is made on each read, so callers cannot change the stored list
					// through it.
					return (IReportActivityGroupRO[])this.mActivityGroups.ToArray(typeof(IReportActivityGroupRO));
				}
				return null;
			}
			set
			{
				System.Collections.ArrayList lOldValue = this.mActivityGroups;
				// The stored list is a new ArrayList over the given array; a null value makes the
				// ArrayList constructor throw.
				mActivityGroups = new System.Collections.ArrayList(value);
				
				// Removing before adding leaves each item in the new list with a single
				// DirtyReport subscription, even an item that was already in the old list.
				this.RemoveEventHandlersFromArraylist(mActivityGroups);
				this.CreateEventHandlersFromArrayList(mActivityGroups);
				// Fired with the old ArrayList and the new array, under the field name rather than
				// the property name.
				this.ChangeEventFire("mActivityGroups", lOldValue, value);
			}
		}

		/// <summary>
		/// Serialization form of ActivityGroups: it returns an empty array instead of null when
		/// nothing is set, and its setter rebuilds the list and handlers without calling
		/// ChangeEventFire, so loading does not set ChangesMade.
		/// </summary>
		public ReportActivityGroup[] ActivityGroupsForSave
		{
			get
			{
				if (this.mActivityGroups != null)
				{
					return (ReportActivityGroup[])this.mActivityGroups.ToArray(typeof(ReportActivityGroup));
				}
				return new ReportActivityGroup[0];
			}
			set
			{
				mActivityGroups = new System.Collections.ArrayList(value);
				this.RemoveEventHandlersFromArraylist(mActivityGroups);
				this.CreateEventHandlersFromArrayList(mActivityGroups);
			}
		}

		[XmlIgnore()]
		public IReportMilestoneRO[] DueMilestones
		{
			get
			{
				if (this.mDueMilestones != null)
				{
					return (IReportMilestoneRO[])this.mDueMilestones.ToArray(typeof(IReportMilestoneRO));
				}
				return null;
			}
			set
			{
				System.Collections.ArrayList lOldValue = this.mDueMilestones;
				mDueMilestones = new System.Collections.ArrayList(value);
				
				ReportMilestone lReportMilestone;
				// Each old milestone that is missing from the new list and still has
				// OnValueChanged subscribers is looked up among the future milestones. If a shadow
				// of it is found there, that shadow's handler is unsubscribed. For example,
				// dropping the due milestone with PrimaryId 7 detaches the future-list shadow with
				// PrimaryId 7 from it. Contains compares with Equals.
				foreach(ReportMilestone lMilestone in lOldValue)
				{
					if (!(this.mDueMilestones.Contains(lMilestone)))
					{
						if (lMilestone.OnValueChanged != null)
						{
							lReportMilestone = StatusReport.FindShadowMilestone(this.FutureMilestones, lMilestone);

							//If a shadow milestone has been created and the report item still exits the remove it.
							if (lReportMilestone != null)
							{
								lMilestone.OnValueChanged -= new DataObjectBase.ValueChangedEventHandler(lReportMilestone.LinkedMilestoneChanged);
							}
						}
					}
				}

				RemoveEventHandlersFromArraylist(mDueMilestones);
				CreateEventHandlersFromArrayList(mDueMilestones);
				this.ChangeEventFire("mDueMilestones", lOldValue, value);
			}
		}

		/// <summary>
		/// Serialization form of DueMilestones: an empty array stands for no list, and setting it
		/// fires no change event.
		/// </summary>
		public ReportMilestone[] DueMilestonesForSave
		{
			get
			{
				if (this.mDueMilestones != null)
				{
					return (ReportMilestone[])this.mDueMilestones.ToArray(typeof(ReportMilestone));
				}
				return new ReportMilestone[0];
			}
			set
			{
				mDueMilestones = new System.Collections.ArrayList(value);
				RemoveEventHandlersFromArraylist(mDueMilestones);
				CreateEventHandlersFromArrayList(mDueMilestones);
			}
		}

		[XmlIgnore()]
		public IReportMilestoneRO[] FutureMilestones
		{
			get
			{
				if (this.mFutureMilestones != null)
				{
					return (IReportMilestoneRO[])this.mFutureMilestones.ToArray(typeof(IReportMilestoneRO));
				}
				return null;
			}
			set
			{
				System.Collections.ArrayList lOldValue = this.mFutureMilestones;
				mFutureMilestones = new System.Collections.ArrayList(value);
				
				ReportMilestone lReportMilestone;
				foreach(ReportMilestone lMilestone in lOldValue)
				{
					if (!(this.mFutureMilestones.Contains(lMilestone)))
					{
						if (lMilestone.OnValueChanged != null)
						{
							// Mirror of the due-list setter: shadows of dropped future milestones
							// are looked for among the due milestones.
							lReportMilestone = FindShadowMilestone(this.DueMilestones, lMilestone);

							//If a shadow milestone has been created and the report item still exits the remove it.
							if (lReportMilestone != null)
							{
								lMilestone.OnValueChanged -= new DataObjectBase.ValueChangedEventHandler(lReportMilestone.LinkedMilestoneChanged);
							}
						}
					}
				}

				RemoveEventHandlersFromArraylist(mFutureMilestones);
				CreateEventHandlersFromArrayList(mFutureMilestones);
				this.ChangeEventFire("mFutureMilestones", lOldValue, value);
			}
		}

		/// <summary>
		/// Serialization form of FutureMilestones, with the same empty-array and no-event rules as
		/// DueMilestonesForSave.
		/// </summary>
		public ReportMilestone[] FutureMilestonesForSave
		{
			get
			{
				if (this.mFutureMilestones != null)
				{
					return (ReportMilestone[])this.mFutureMilestones.ToArray(typeof(ReportMilestone));
				}
				return new ReportMilestone[0];
			}
			set
			{
				mFutureMilestones = new System.Collections.ArrayList(value);
				RemoveEventHandlersFromArraylist(mFutureMilestones);
				CreateEventHandlersFromArrayList(mFutureMilestones);
			}
		}

		/// <summary>
		/// Every element must be a DataObjectBase or the foreach cast throws; unsubscribing a
		/// handler that was never added leaves the event as it was.
		/// </summary>
		private void RemoveEventHandlersFromArraylist(System.Collections.ArrayList xiInput)
		{
			foreach (DataObjectBase lARG in xiInput)
			{
				lARG.OnValueChanged -= new DataObjectBase.ValueChangedEventHandler(this.DirtyReport);
			}
		}

		private void CreateEventHandlersFromArrayList(System.Collections.ArrayList xiInput)
		{
			foreach(DataObjectBase lARG in xiInput)
			{
				lARG.OnValueChanged += new DataObjectBase.ValueChangedEventHandler(this.DirtyReport);
			}
		}

		/// <summary>
		/// Handler attached to each list item, so any value change on an item marks the report
		/// changed.
		/// </summary>
		private void DirtyReport(Object sender, DataObjectUpdatedEventArgs e)
		{
			this.mChangesMade  = true;
		}

		// <summary>
		// OBSOLETE - THIS WILL BE REMOVED AFTER 1.41
		// </summary>
		[XmlIgnore()]
		public IBulletCollectionRO Issues
		{
			get
			{
				// Built fresh on each read like Summary, but keeping only StatusReportIssue
				// bullets.
				BulletCollection Issues = new BulletCollection();
				foreach(IBulletRO lBullet in this.mBullets)
				{
					if (lBullet.Type == eBulletType.StatusReportIssue)
					{
						Issues.Add(lBullet);
					}
				}
				return Issues;
			}
		}

		/// <summary>
		/// Carries the BulletHasParent relationship attribute; its setter replaces the collection
		/// with no checks, unlike CreateBullets.
		/// </summary>
		[Relationship(eRelationship.BulletHasParent, false)]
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
		[XmlIgnore()]
		public BulletCollection Bullets
		{
			get
			{
				return mBullets;
			}
		}

		/// <summary>
		/// Accepts a collection only while the current one is null or empty. Once it holds even one
		/// bullet, setting it again throws DataModelException, and BulletsInternal has to be used
		/// instead.
		/// </summary>
		public BulletCollection CreateBullets
		{
			get
			{
				return mBullets;
			}
			set
			{
				//Only set it once.
				if (mBullets == null || mBullets.Count == 0)
				{
					mBullets = value;
				}
				else
				{
					throw new DataModelException(eExceptionSeverity.ERROR_BLOCKS_SAVE, "mBullets are already initalised, you cannot set them again after they have been set initially via this property, use BulletsInternal");
				}
			}
		}
			
		/// <summary>
		/// Every change event raised by this report marks it changed before the base class handles
		/// the event.
		/// </summary>
		public override void ChangeEventFire(string xiPropertyName, object xiOldValue, object xiNewValue)
		{
			this.mChangesMade = true;
			base.ChangeEventFire (xiPropertyName, xiOldValue, xiNewValue);
		}

		public eStatusReportSaveState SaveState
		{
			get
			{
				return mSaveState;
			}
			set
			{
				eStatusReportSaveState ValueBeforeChange = mSaveState;
				mSaveState = value;
				ChangeEventFire("mSaveState", ValueBeforeChange, value);
				// Checked after ChangeEventFire has just set the flag, so moving to Draft or Final
				// leaves ChangesMade false, while any other state leaves it true.
				if (mSaveState == eStatusReportSaveState.Draft || mSaveState == eStatusReportSaveState.Final)
				{
					this.mChangesMade = false;
				}
			}
		}

		/// <summary>
		/// Read-only view of the same project the public Project property returns.
		/// </summary>
		IProjectRO IStatusReportRO.Project
		{
			get
			{
				return (IProjectRO)this.mProject;
			}
		}

		[XmlIgnore()]
		public Project Project
		{
			get
			{
				return mProject;
			}
			set
			{
				// Goes through UpdateRelationship instead of writing mProject directly.
				this.UpdateRelationship(eRelationship.StatusReportHasProject, value);
			}
		}

		[Relationship(eRelationship.StatusReportHasProject, true)]
		[Obsolete]
		protected Project ProjectInternal
		{
			get
			{
				return mProject;
			}
			set
			{
				this.mProject = value;
			}
		}

		/// <summary>
		/// Plain flag with no change event, so marking a report deleted does not set ChangesMade.
		/// </summary>
		[XmlIgnore()]
		public bool Deleted
		{
			get
			{
				return mDeleted;
			}
			set
			{
				this.mDeleted = value;
			}
		}

		/// <summary>
		/// Writes the dirty flag directly without firing a change event.
		/// </summary>
		public bool ChangesMade
		{
			get
			{
				return mChangesMade;
			}
			set
			{
				this.mChangesMade = value;
			}
		}
#endregion

#region Overriden Base Methods
		/// <summary>
		/// Orders reports by Guid alone; any other argument, including null, throws
		/// ArgumentException.
		/// </summary>
		public override int CompareTo(object obj)
		{
			if (obj is StatusReport)
			{
				return this.Guid.CompareTo(((StatusReport)obj).Guid);
			}
			throw new System.ArgumentException("Object is not xx");
		}
#endregion

		/// <summary>
		/// Hands the base class the static cache, so every StatusReport shares one cache.
		/// </summary>
		protected override System.Collections.Specialized.HybridDictionary RelationshipCache
		{
			get
			{
				return StatusReport.mRelationshipCache;
			}
			set
			{
				StatusReport.mRelationshipCache = value;
			}
		}
	}
}
