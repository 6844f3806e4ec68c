using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using TalraBex.Controller;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.UIState;


namespace TalraBex.Commands.Helpers
{
	/// <summary>
	/// Builds create commands for pasted items by walking each item's properties via reflection.
	/// Per-paste state is kept in static tables, so one paste must finish before the next starts
	/// and concurrent pastes are not supported.
	/// </summary>
	public class PasteCommandHelper
	{		
		/// <summary>
		/// Helper method to generate a paste command/commandgroup based on the item being pasted and the context in which it is being pasted. 
		/// </summary>
		/// <param name="xiApplicationInstance"></param>
		/// <param name="xiObjectToPaste"></param>
		/// <param name="xiContextFunction"></param>
		/// <returns></returns>
		protected static CommandGroup CreatePasteCommandGroup(Guid xiApplicationInstance, 
			DataObjectBase xiObjectToPaste, Delegate xiContextFunction, 
			IProjectDataObjectBaseRO xiContextObject, eViewType xiViewType)
		{
			object firstObjectToAdd = null;
			
			//Is this the lowest possible object type in the pasted object tree where we can attach it to the tree?
			firstObjectToAdd = xiContextFunction.DynamicInvoke(new object[]{ePasteContext.ParentListObject, xiObjectToPaste.GetType(), xiObjectToPaste});
			
			//if we are pasting events into a timeline in Infragistics we want to paste them as ActivityGroups
			if (xiViewType == eViewType.ModifyByEvent && xiContextObject != null && xiContextObject is ActivityGroup && xiObjectToPaste is Event && ((ActivityGroup)xiContextObject).SubActivityGroups != null && ((ActivityGroup)xiContextObject).SubActivityGroups.Count > 0)
			{
				firstObjectToAdd = ((ActivityGroup)xiContextObject).SubActivityGroups[0];	
			}
				
			ArrayList leafCommands = new ArrayList();
			// leafCommands collects only the innermost create commands; parent creates are reached
			// through the properties of their children.
			CreateIndividualCommand(firstObjectToAdd, xiObjectToPaste, xiContextFunction, xiContextObject, ref leafCommands, xiObjectToPaste);
		
			return new CommandGroup(leafCommands);
		}
		
		/// <summary>
		/// Helper method to create an individual command that will (on executo) create the item represented by xiObjectToCopy in a specific 
		/// location in the data model (xiParentObject).
		/// </summary>
		/// <param name="xiParentObject"></param>
		/// <param name="xiObjectToCopy"></param>
		/// <param name="xiContextFunction"></param>
		/// <param name="xiLeafCommands"></param>
		protected static void CreateIndividualCommand(object xiParentObject, DataObjectBase xiObjectToCopy, Delegate xiContextFunction, IProjectDataObjectBaseRO xiContextObject, ref ArrayList xiLeafCommands, object xiFirstObjectToCopy)
		{
			// Maps PropertyInfo to the value or command the new object will get; a duplicate
			// property key would make Hashtable.Add throw.
			Hashtable properties = new Hashtable();
			ArrayList leafObjects = new ArrayList();
			
			if (xiObjectToCopy == null) 
			{
				return;
			}
			
			//get a list of all the commands we need to make
			foreach (PropertyInfo info in xiObjectToCopy.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance| BindingFlags.NonPublic))
			{
				object[] paste = info.GetCustomAttributes(typeof(ContextSpecificPasteAttribute), true);
				object[] relationships = info.GetCustomAttributes(typeof(RelationshipAttribute), true);
				if (paste.Length == 1)
				{
					ContextSpecificPasteAttribute attr = paste[0] as ContextSpecificPasteAttribute;
					if (attr.Context == ePasteContext.ParentListObject)
					{
						// The parent may be an existing object or a CreateCommand still to run;
						// both are accepted when the type matches the property.
						if (xiParentObject.GetType() == info.PropertyType || xiParentObject.GetType().IsSubclassOf(info.PropertyType))
						{
							properties.Add(info, xiParentObject);
						}
						else if (xiParentObject is CreateCommand && (((CreateCommand)xiParentObject).TypeToCreate == info.PropertyType || ((CreateCommand)xiParentObject).TypeToCreate.IsSubclassOf(info.PropertyType)))
						{
							properties.Add(info, xiParentObject);
						}
						else
						{
							// When the parent does not fit, the context delegate picks a target,
							// and if it finds none the copied value is kept.
							object o = xiContextFunction.DynamicInvoke(new object[]{attr.Context, attr.DeclaringObjectType, xiFirstObjectToCopy});
							if (o != null)
							{
								properties.Add(info, o);
							}
							else
							{
								properties.Add(info, info.GetValue(xiObjectToCopy, null));
							}
						}
					}
					else if (attr.Context == ePasteContext.TimelineRow || attr.Context == ePasteContext.TimelineReviewRow)
					{
						// Only activity groups are placed on timeline rows; other types with this
						// attribute get no value for the property.
						if (xiObjectToCopy is ActivityGroup) //NB - C+P of other timeline rows is not supported at present
						{
							Hashtable addedTimelineItems;
							eTimelineRowType type;
							if (attr.Context == ePasteContext.TimelineRow)
							{
								addedTimelineItems = mAddedTimelineRows;
								type = eTimelineRowType.Gantt;
							}
							else // Timeline Review Row
							{
								addedTimelineItems = mAddedTimelineReviewRows;
								type = eTimelineRowType.Review;
							}
							
							ArrayList rowsAdded = new ArrayList();
							int startSortOrder = int.MaxValue;
							ArrayList timelineRowCommands = new ArrayList();
							// When pasting onto a timeline row, every other row of the same type
							// counts as taken, so the new item either goes on the context row or
							// on a new row.
							if (xiContextObject != null && xiContextObject is TimelineRow)
							{
								ITimelineRowRO contextRow = xiContextObject as ITimelineRowRO;
								foreach (ITimelineRowRO row in Interface.Instance.CurrentProject.TimelineRows)
								{
									if (row.Type == contextRow.Type && ((object)row) != ((object)contextRow))
									{
										rowsAdded.Add(row);
									}
								}

								ArrayList contextRowCommands = new ArrayList();
								foreach (Object o in addedTimelineItems.Values)
								{
									if (o is CreateCommand)
									{
										// The context row is also marked taken once for each
										// pending row-create command, which pushes new rows below
										// it.
										rowsAdded.Add(contextRow);
										if (!contextRowCommands.Contains(o))
										{
											contextRowCommands.Add(o);
										}
									}
								}

								// New rows are numbered just after the context row and any rows
								// this paste already made. For example, with SortOrder 5 and two
								// pending row creates, numbering starts at 8.
								startSortOrder =  contextRow.SortOrder + contextRowCommands.Count + 1;

								contextRowCommands.Clear();
							}

							//get the times of the activity group we are adding
							IActivityGroupRO activityGroupToAdd = xiObjectToCopy as IActivityGroupRO;

							//check to see if another ag has already been created against this row			
							ArrayList timelineRowCommandsAdded = new ArrayList();
							foreach (IActivityGroupRO ag in mAddedAGs)
							{
								// The two ranges overlap when they share any time, treating start
								// as inclusive and end as exclusive. An overlapping group's row,
								// or its pending create, cannot take this item.
								if ((ag.StartDate >= activityGroupToAdd.StartDate && ag.StartDate < activityGroupToAdd.EndDate) ||
									(ag.EndDate > activityGroupToAdd.StartDate && ag.EndDate <= activityGroupToAdd.EndDate) ||
									(activityGroupToAdd.StartDate >= ag.StartDate && activityGroupToAdd.StartDate < ag.EndDate) ||
									(activityGroupToAdd.EndDate > ag.StartDate && activityGroupToAdd.EndDate <= ag.EndDate))
								{			
									object overlappingRowOrCommand = addedTimelineItems[ag];
									if (overlappingRowOrCommand is ITimelineRowRO)
									{
										rowsAdded.Add(overlappingRowOrCommand);
									}
									else if (overlappingRowOrCommand is CreateCommand)
									{
										timelineRowCommands.Remove(overlappingRowOrCommand);
										timelineRowCommandsAdded.Add(overlappingRowOrCommand);
									}
								}
								else
								{
									object separateRowOrCommand = addedTimelineItems[ag];
									// A row create from a group that does not overlap may be
									// reused, unless it has already been marked as blocked.
									if (separateRowOrCommand is CreateCommand && !rowsAdded.Contains(separateRowOrCommand) && !timelineRowCommandsAdded.Contains(separateRowOrCommand) && !timelineRowCommands.Contains(separateRowOrCommand))
									{
										timelineRowCommands.Add(separateRowOrCommand);
									}
								}
							}

							if (startSortOrder == int.MaxValue)
							{
								// When there is no context row, new rows go after the highest
								// existing sort order plus the rows already added in this paste.
								startSortOrder = TimelineRow.HighestRowSortOrder() + addedTimelineItems.Count + 1;
							}

							//create a new timeline row (if necessary)
							object rowOrCommand = CommandHelpers.NextTimelineRow(((IActivityGroupRO)xiObjectToCopy).StartDate, ((IActivityGroupRO)xiObjectToCopy).EndDate, null,
								type, (ITimelineRowRO[])rowsAdded.ToArray(typeof(ITimelineRowRO)), startSortOrder);


							//if we are creating a time period row then check to see if any of the commands apply to it and if so reuse it
							if (rowOrCommand is CreateCommand)
							{
								// Instead of asking for yet another new row, a row already being
								// created for a group that does not overlap is reused. This keeps
								// groups that can share a row together.
								foreach (object timelineRowCommand in timelineRowCommands)
								{
									if (timelineRowCommand is CreateCommand && rowOrCommand != timelineRowCommand)
									{										
										rowOrCommand = timelineRowCommand;
										break;
									}
								}
							}

							properties.Add(info, rowOrCommand);

							if (!mAddedAGs.Contains(activityGroupToAdd))
							{
								mAddedAGs.Add(activityGroupToAdd);
							}

							// This throws if the same activity group is pasted twice in one paste,
							// because the Hashtable key would be a duplicate.
							addedTimelineItems.Add(activityGroupToAdd, rowOrCommand);
						}
					}
					else if (attr.Context == ePasteContext.EventReport) 
					{
						// Event report links are copied only when the parent is itself a command,
						// that is a nested create. At the top level they stay unset.
						if (xiParentObject is CommandBase)
						{
							properties.Add(info, info.GetValue(xiObjectToCopy, null));
						}
					}			
					else if (attr.Context != ePasteContext.None)
					{
						object o = xiContextFunction.DynamicInvoke(new object[]{attr.Context, attr.DeclaringObjectType, xiFirstObjectToCopy});
						if (o != null)
						{
							properties.Add(info, o);
						}
						//Bullet sort order was not being retained when pasting bullets on subsequent slides. 
						//This restores the sortOrder if we failed the attempt to paste to the target object.
						else if (info.Name == "SortOrder" && xiObjectToCopy is Bullet && xiParentObject != null)
						{
							// Taken from the Bullet type so that the stored key is that declared
							// property.
							PropertyInfo uipropertyInfoSortOrder = typeof(Bullet).GetProperty("SortOrder");
							//store the property for repasting to slide as we just failed in the context object above.
							properties.Add(uipropertyInfoSortOrder, ((Bullet)xiObjectToCopy).SortOrder);
						}
						else
						{
							properties.Add(info, info.GetValue(xiObjectToCopy, null));
						}
					}
				}
				else if (relationships.Length == 1)
				{
					RelationshipAttribute rel = relationships[0] as RelationshipAttribute;
					if (rel.ParentProperty)
					{
						// A parent-relationship property always points at the new parent, whether
						// that is an object or a create command.
						properties.Add(info, xiParentObject);
					}
					else 
					{
						bool matched = MatchToExistingItem(info, properties, xiContextFunction, xiObjectToCopy, xiContextObject, xiFirstObjectToCopy);
						if (!matched)
						{
							// Child objects that cannot be matched to existing items are created
							// recursively once the parent create exists.
							leafObjects.Add(info);
						}
					}
				}
				else if (info.PropertyType.IsSubclassOf(typeof(DataObjectBase)))
				{
					bool matched = MatchToExistingItem(info, properties, xiContextFunction, xiObjectToCopy, xiContextObject, xiFirstObjectToCopy);
					if (!matched)
					{
						leafObjects.Add(info);
					}
				}
				else if (info.GetSetMethod() != null)
				{
					properties.Add(info, info.GetValue(xiObjectToCopy, null));
				}				
			}
			
			//1) check if we have random subclasses in the tree that need to be pasted and do not have relationships
			//2) if not they should be added to this object and we are done, otherwise do as below
			
			//first create the command that will create xiObjectToCopy in location xiParentObject
			CreateCommand createCommand = new CreateCommand(xiObjectToCopy.GetType(), properties);
			// An object with created children is not added itself. It is created through the
			// children's commands that refer to it.
			bool addLeafObjects = true;
				
			//then for each leaf object recursively create a command that will create those objects in forms that reflect xiObjectToCopy
			foreach (PropertyInfo info in leafObjects)
			{
				if (info.PropertyType.IsSubclassOf(typeof(DataObjectBase)))
				{
					DataObjectBase o = info.GetValue(xiObjectToCopy, null) as DataObjectBase;
					if (o != null)
					{
						addLeafObjects = false;
					}
					// The child's create command gets createCommand as its parent, so the parent
					// is created when the child runs.
					CreateIndividualCommand(createCommand, o, xiContextFunction, xiContextObject, ref xiLeafCommands, xiFirstObjectToCopy);
				}
				else if (info.PropertyType.IsSubclassOf(typeof(TalraBexCollectionBase)))
				{
					TalraBexCollectionBase collection = info.GetValue(xiObjectToCopy, null) as TalraBexCollectionBase;
					if (collection != null)
					{

                        foreach (ProjectDataObjectBase child in collection)
						{
							addLeafObjects = false;
							CreateIndividualCommand(createCommand, child, xiContextFunction, xiContextObject, ref xiLeafCommands, xiFirstObjectToCopy);
						}
					}
				}
			}
						
			// Only the deepest objects in the tree become leaf commands. An object whose children
			// list is empty is still added.
			if (addLeafObjects)
			{
				xiLeafCommands.Add(createCommand);
			}
		}
		
		/// <summary>
		/// Tries to reuse an existing object or an earlier create command for a reference property.
		/// Returns false if the property is not marked for reuse or no single match is found.
		/// </summary>
		private static bool MatchToExistingItem(PropertyInfo xiInfo, Hashtable xiProperties, Delegate xiContextFunction, DataObjectBase xiObjectToCopy, IProjectDataObjectBaseRO xiContextObject, object xiFirstObjectToCopy)
		{
			PasteToExistingObjectAttribute[] pasteAttribute = xiInfo.GetCustomAttributes(typeof(PasteToExistingObjectAttribute), true) as PasteToExistingObjectAttribute[];
			bool matched = false;
			if (pasteAttribute.Length > 0 && pasteAttribute[0].Enabled)
			{
				DataObjectBase localValue = xiInfo.GetValue(xiObjectToCopy, null) as DataObjectBase;
				if (localValue != null && localValue.Guid != Guid.Empty)
				{
					// An object that still exists in the model is linked directly, not copied.
					DataObjectBase contextValue = DataObjectBase.DataObjectFromGuid(localValue.Guid);
					if (contextValue != null)
					{
						if (contextValue.GetType() == xiInfo.PropertyType || contextValue.GetType().IsSubclassOf(xiInfo.PropertyType))
						{
							xiProperties.Add(xiInfo, contextValue);
							matched = true;
						}
					}
					else if (mPasteMatches.ContainsKey(localValue.Guid))
					{
						xiProperties.Add(xiInfo, mPasteMatches[localValue.Guid]);
						matched = true;
					}
					else
					{
						ArrayList children = new ArrayList();
						CreateIndividualCommand(xiObjectToCopy, localValue, xiContextFunction, xiContextObject, ref children, xiFirstObjectToCopy);
						// The match counts only when creating the object gives exactly one leaf
						// command. Otherwise the caller falls back to creating it as a child.
						if (children.Count == 1)
						{
							xiProperties.Add(xiInfo, children[0]);
							mPasteMatches.Add(localValue.Guid, children[0]);
							matched = true;
						}
					}
				}
			}			

			return matched;
		}
	
		
		/// <summary>
		/// Helper method to create a paste command from some number of copied items (as created by the Copy and Cut commands). This command will
		/// try to use a sensible default strategy based on the view context in which the paste operation is taking place.
		/// </summary>
		/// <param name="xiItems">The items to paste from the copy/cut operation</param>
		/// <param name="xiViewType"></param>
		/// <param name="xiCallback">A function that specifies what should be done when a required context object is not available</param>
		/// <returns>A paste command that can then be executed, or null if an item comes from a different view type</returns>
		public static CommandGroup CreatePasteCommand(TalraBexClipboardItem[] xiItems, eViewType xiViewType, Delegate xiCallback, IProjectDataObjectBaseRO xiContextObject)
		{
			ArrayList commandGroups = new ArrayList();
			// The static state is cleared both before and after the paste, so neither an earlier
			// paste nor a failure partway through carries stale rows into this one.
			mAddedAGs.Clear();
			mAddedTimelineRows.Clear();
			mAddedTimelineReviewRows.Clear();
			mPasteMatches.Clear();
			
			//If we are pasting in the timeline then we want to paste the objects in the timeline in ascending order so that
			//they are pasted correctly into the timeline
			
			//Performance fix, as this was kickinging everything off by forcing an array rebuild everytime we paste into the timeline
			TalraBexClipboardItem[] newItems = new TalraBexClipboardItem[xiItems.Length];
			
			// In timeline views items are handled in reverse clipboard order. For example, with
			// items A, B, C the order is C, B, A.
			if (xiViewType == eViewType.Timeline || xiViewType == eViewType.ModifyByActivity || xiViewType == eViewType.ModifyByTeam || xiViewType == eViewType.ModifyByResource)
			{
				for (int i = 0; i < newItems.Length; i++)
				{
					newItems[i] = xiItems[xiItems.Length - i - 1];
				}
			}
			else
			{
				xiItems.CopyTo(newItems, 0);
			}
			
			foreach (TalraBexClipboardItem itemToPaste in newItems)
			{
				//don't paste if its in the wrong window type
				if (itemToPaste.SourceView != xiViewType)
				{
					// A single item from a different view makes the whole paste fail with null,
					// and the static state is left uncleared until the next paste clears it.
					return null;
				}
				
				CommandGroup commandGroup = CreatePasteCommandGroup(itemToPaste.Application, itemToPaste.DataItem, xiCallback, xiContextObject, xiViewType);
				
				if (commandGroup != null)
				{
					commandGroups.Add(commandGroup);
				}
			}				
			
			CommandGroup retGroup = new CommandGroup(commandGroups, eUndoBehaviour.Normal);

			mAddedAGs.Clear();
			mAddedTimelineRows.Clear();
			mAddedTimelineReviewRows.Clear();
			mPasteMatches.Clear();
			
			return retGroup;
		}

	    private static ArrayList mAddedAGs = new ArrayList();
	    private static Hashtable mAddedTimelineRows = new Hashtable();
		private static Hashtable mAddedTimelineReviewRows = new Hashtable();
		private static Hashtable mPasteMatches = new Hashtable();
	}

	
}
