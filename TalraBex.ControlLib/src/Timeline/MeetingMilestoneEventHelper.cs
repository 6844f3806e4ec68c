using System;
using System.Collections;
using System.Reflection;

using ILOG.Views.Gantt.Data;

using TalraBex.DataModel;
using TalraBex.ControlLib.Events;
using TalraBex.ControlLib.Timeline.Data;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Timeline
{
	/// <summary>
	/// Component to process events for actions on the timeline
	/// </summary>
	public class MeetingMilestoneEventHelper
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		/// <param name="xiILOGEvents">Array of events from ILOG</param>
		/// <param name="xiDataItem"></param>
		/// <param name="xiControlType"></param>
		public MeetingMilestoneEventHelper(
			ArrayList xiILOGEvents,
			DataModel.Objects.ReadOnly.IEventRO xiDataItem,
			TalraBex.DataModel.UIState.eControlType xiControlType )
		{
			Trace.Write(eTraceLevel.STACK1, "Entry: MeetingMilestoneEventHelper.MeetingMilestoneEventHelper()" );

			mEvents = xiILOGEvents;
			mDataItem = xiDataItem;
			mControlType = xiControlType;

			Trace.Write(eTraceLevel.STACK1, "Exit : MeetingMilestoneEventHelper.MeetingMilestoneEventHelper()" );
		}

		/// <summary>
		/// For each ILOG event used to create this object, process it
		/// and return the relevant change events expected by Timeline.
		/// </summary>
		/// <returns>Array of event args for beign added or changed in the timeline.</returns>
		public EventArgs[] ProcessEvents(out bool xoNewEvent)
		{
			Trace.Write(eTraceLevel.STACK1, "Entry: MeetingMilestoneEventHelper.ProcessEvents()" );

			xoNewEvent = false;
			ArrayList argsArray = new ArrayList();

			// Starts as Changed and becomes Deleted only if some ActivitiesChangeEventArgs in the
			// batch asks for a delete; a delete anywhere wins over every other change.
			ActivitiesAction action = ActivitiesAction.Changed;
			// Check to see if delete has been requested
			foreach (EventArgs args in mEvents)
			{
				if(args is ActivitiesChangeEventArgs
					&& ((ActivitiesChangeEventArgs)args).Action == ActivitiesAction.Deleted)
				{
					action = ActivitiesAction.Deleted;
					break;
				}
			}

			// Keyed by PropertyInfo, so a later change to the same property overwrites an earlier
			// one and the last value in the batch is kept.
			Hashtable changes= new Hashtable();

			// If the delete hasn't been requested process the other details
			if (action!=ActivitiesAction.Deleted)
			{
				// Only Changed and Created entries add details; other actions and
				// non-ActivitiesChangeEventArgs entries are skipped.
				foreach (EventArgs args in mEvents)
				{
					if(args is ActivitiesChangeEventArgs)
					{
						ActivitiesChangeEventArgs changesArgs = args as ActivitiesChangeEventArgs;
						if ( changesArgs.Action == ActivitiesAction.Changed)
						{
							ChangeEventGetDetails(changesArgs, changes);
						}
						else if ( changesArgs.Action == ActivitiesAction.Created)
						{
							AddEventGetDetails(changesArgs, changes);
							xoNewEvent = true;
							action = ActivitiesAction.Created;
						}
					}
				}
			}

			switch (action)
			{
				case ActivitiesAction.Created:
					// Call the newly created event.
					argsArray.Add(new ControlItemCreatedEventArgs(mDataItem.GetType(), changes));
					break;
				case ActivitiesAction.Deleted:
					// On delete, changes is left empty and only the data item is sent; the cast
					// requires mDataItem to derive from DataObjectBase.
					argsArray.Add(new ControlDestroyedEventArgs((DataObjectBase)mDataItem));
					break;
				case ActivitiesAction.Changed:
					argsArray.Add(new ControlChangedEventArgs(mDataItem, changes));
					break;
			}

			Trace.Write(eTraceLevel.STACK1, "Exit : MeetingMilestoneEventHelper.ProcessEvents()" );

			// Always holds exactly one entry, one of the three cases above.
			return argsArray.ToArray(typeof(EventArgs)) as EventArgs[];
		}

		/// <summary>
		/// Called when a eChangesType.Changed type of change is received to add the details requested by Timeline
		/// </summary>
		protected void ChangeEventGetDetails(ActivitiesChangeEventArgs xiChangeArgs, Hashtable xbProperties)
		{
			Trace.Write(eTraceLevel.STACK1, "Entry: MeetingMilestoneEventHelper.ChangeEventGetDetails()" );

			switch (xiChangeArgs.Property)
			{
				case "Name":
					object propertyValue = null;
					PropertyInfo propertyInfo = null;

					// With no description yet, the new name is sent as a request to create a
					// Bullet, built from the name plus the project's default event font and
					// colour; otherwise only DescriptionText is updated.
					if ( mDataItem.Description == null )
					{
						propertyInfo = mDataItem.GetType().GetProperty("Description");
						PropertyInfo descTextProperty = null;
						PropertyInfo descTypeProperty = null;
						PropertyInfo descFontProperty = null;
						PropertyInfo descColourProperty = null;

						Hashtable bulletProperties = new Hashtable();
						descTextProperty= typeof(DataModel.Objects.Bullet).GetProperty("Text");
						descTypeProperty= typeof(DataModel.Objects.Bullet).GetProperty("Type");
						descFontProperty= typeof(DataModel.Objects.Bullet).GetProperty("Font");
						descColourProperty= typeof(DataModel.Objects.Bullet).GetProperty("Colour");

						bulletProperties.Add(descTextProperty, xiChangeArgs.Activity.Name);
						bulletProperties.Add(descTypeProperty, DataModel.Objects.eBulletType.NORMAL);
						bulletProperties.Add(descFontProperty, DataModel.Interface.Instance.CurrentProject.DefaultEventFont);
						bulletProperties.Add(descColourProperty, DataModel.Interface.Instance.CurrentProject.DefaultEventColour);
						// WARNING - THIS DOESN'T COPE WELL WITH MULTIPLE BULLETS
						propertyValue = new ControlItemCreatedEventArgs(typeof(DataModel.Objects.Bullet),
							bulletProperties);
					}
					else
					{
						propertyInfo = mDataItem.GetType().GetProperty("DescriptionText");
						propertyValue = xiChangeArgs.Activity.Name;
					}

					if (xbProperties.ContainsKey(propertyInfo))
						xbProperties[propertyInfo] = propertyValue;
					// If there's no description element it has to be a new description
					// so pass this up to the parent so it takes care of it
					else
						xbProperties.Add(propertyInfo, propertyValue);
					break;

				case "Hidden":
					
					// The LITTLE control keeps its own hidden flag apart from the main timeline,
					// so the two views can hide an event independently.
					if ( mControlType == DataModel.UIState.eControlType.LITTLE )
						propertyInfo = typeof(DataModel.Objects.Event).GetProperty("ActivityGroupDetailHidden");
					else
						propertyInfo = typeof(DataModel.Objects.Event).GetProperty("TimelineHidden");

					if (xbProperties.ContainsKey(propertyInfo))
						xbProperties[propertyInfo] = ((ILOGEvent)xiChangeArgs.Activity).Hidden;
					else
						xbProperties.Add(propertyInfo, ((ILOGEvent)xiChangeArgs.Activity).Hidden);
					break;

				case "Duration":
				case "TimeInterval":
					// A start time not after GlobalMinDate is treated as unset, and no DueDate is
					// sent for it.
					if ( xiChangeArgs.Activity.StartTime > Common.DateFormat.GlobalMinDate )
					{
						// Update the due date
						propertyInfo = typeof(DataModel.Objects.Event).GetProperty("DueDate");
						if (xbProperties.ContainsKey(propertyInfo))
							xbProperties[propertyInfo] = ((ILOGEvent)xiChangeArgs.Activity).DueDate;
						else
							xbProperties.Add(propertyInfo, ((ILOGEvent)xiChangeArgs.Activity).DueDate);
					}
					break;

				case "SubActivityGroup":
					propertyInfo = typeof(DataModel.Objects.Event).GetProperty("SubActivityGroup");
					if (xbProperties.ContainsKey(propertyInfo))
						xbProperties[propertyInfo] = ((ILOGEvent)xiChangeArgs.Activity).SubActivityGroup;
					else
						xbProperties.Add(propertyInfo, ((ILOGEvent)xiChangeArgs.Activity).SubActivityGroup);
					break;

				default:
					break;
			}
			Trace.Write(eTraceLevel.STACK1, "Exit : MeetingMilestoneEventHelper.ChangeEventGetDetails()" );
		}

		/// <summary>
		/// Called when a eChangeType.Add type of change is received to add the details requested by Timeline
		/// </summary>
		protected void AddEventGetDetails(ActivitiesChangeEventArgs xiChangeArgs, Hashtable xbProperties)
		{
			Trace.Write(eTraceLevel.STACK1, "Entry: MeetingMilestoneEventHelper.AddEventGetDetails()" );

				// Uses Add rather than the overwrite checks in ChangeEventGetDetails, so a second
				// Created entry in one batch would throw on the duplicate key.
				PropertyInfo propertyInfo = mDataItem.GetType().GetProperty("SubActivityGroup");
				// The values come from OldParent, which must be an ILOGEvent or the cast throws.
				xbProperties.Add(propertyInfo, ((ILOGEvent)xiChangeArgs.OldParent).SubActivityGroup);

				propertyInfo = mDataItem.GetType().GetProperty("EventType");
				xbProperties.Add(propertyInfo, ((ILOGEvent)xiChangeArgs.OldParent).Type);

				propertyInfo = mDataItem.GetType().GetProperty("DueDate");
				xbProperties.Add(propertyInfo, ((ILOGEvent)xiChangeArgs.OldParent).DueDate);

			Trace.Write(eTraceLevel.STACK1, "Exit : MeetingMilestoneEventHelper.AddEventGetDetails()" );
		}

		#region Member variables
		protected DataModel.UIState.eControlType mControlType;
		protected ArrayList mEvents; // ILOGEvents
		protected DataModel.Objects.ReadOnly.IEventRO mDataItem;
		#endregion
	}
}
