using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;

using ILOG.Views.Gantt.Data;
using ILOG.Views.Gantt.Windows.Forms;

using TalraBex.ControlLib.Misc;
using TalraBex.Commands;
using TalraBex.Common;
using TalraBex.Common.Exceptions;
using TalraBex.Common.Email;
using TalraBex.Common.MessageBox;
using TalraBex.ConfigLibrary;
using TalraBex.Controller;
using TalraBex.ControlLib.Events;
using TalraBex.ControlLib.Timeline.Data;
using TalraBex.ControlLib.Timeline.Data.DataSetHelpers;
using TalraBex.DataModel;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Filters;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.UIState;
using TalraBex.Language;
using TalraBex.ResizeLib;
using TalraBex.Utils.DrawItems;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Timeline
{
	/// <summary>
	/// The TimelineInputHelper contains all common code used by the 
	/// timeline controls, and is responsible for all direct data input
	/// on the timeline.
	/// </summary>
	/// <remarks>
	/// <para>
	/// The code has been separated out from the individual controls with
	/// the aim of abstracting as much of its functionality from the various
	/// user controls, and thus make it easier to implement and review any
	/// possible changes at a later stage.
	/// </para>
	/// <para>
	/// There are a handful of private variables that are needed to 
	/// maintain the object's state from event to event, the remainder of the code
	/// contains methods designed to be called as required by the main control.
	/// </para>
	/// </remarks>
	public class TimelineInputHelper : IDisposable 
	{
		#region Definitions
		/// <summary>
		/// Delegates to be called when the main timeline control is being asked to
		/// choose which Activity Group an item should be parented to.
		/// </summary>
		/// <param name="xiActivityGroups">Collection containing the list of activity groups to display</param>
		/// <param name="xiTypeToAdd">Type of object we are trying to add</param>
		/// <param name="xiSheet">Sheet to which this delegate was attached</param>
		/// <param name="xiActivityGroup">The activity group, or null</param>
		/// <returns>The activity group chosen</returns>
		public delegate IActivityGroupRO AssignEvent(IActivityGroupCollectionRO xiActivityGroups, eDataModelItemType xiTypeToAdd, ScheduleSheet xiSheet, IActivityGroupRO xiActivityGroup);

		/// <summary>
		/// Handlers called each time the selected item is changed
		/// </summary>
		/// <param name="sender">Sender object</param>
		/// <param name="e">Event args</param>
		public delegate void SelectedItemChanged(object sender, EventArgs e);

		/// <summary>
		/// Handlers called when the helper object has started modifying the data set
		/// </summary>
		/// <param name="sender">Sender object</param>
		/// <param name="e">Event args</param>
		public delegate void DataUpdateStarting(object sender, EventArgs e);

		/// <summary>
		/// Handlers called when the helper object has completed modifying the data set
		/// </summary>
		/// <param name="sender">Sender object</param>
		/// <param name="e">Event args</param>
		public delegate void DataUpdateComplete(object sender, EventArgs e);
		#endregion

		#region Private Data Members
		//Variables used to raise events for modifying data
		private DataUpdateStarting DataUpdateStarted;
		private DataUpdateComplete DataUpdateFinished;
		private SelectedItemChanged SelectedItemHasChanged;
		#endregion

		#region Internal Data Members

		/// <summary>
		/// Variable used to tell the parent control that any actions it is
		/// performing are to be cancelled
		/// </summary>
		protected bool mCancelAction = false;
		
		/// <summary>
		/// Variable used to allow the timeline to call a method in it's parent form designed
		/// to assign events to activity groups, following a drag and drop operation on the
		/// timeline, or an Add operation.
		/// </summary>
		private AssignEvent mShowAssignEventDialogue = null;

		#endregion

		#region Protected Data Members
		/// <summary>
		/// The ArrayList containing a list of objects that the user is selected on the
		/// timeline. By default the selection box tracks the mouse around the
		/// timeline, but as soon as that object has been selected by a click, it
		/// becomes the first member in this array list. Users can add or remove
		/// objects from the array list by holding down ctrl whilst clicking on an
		/// item.
		/// </summary>
		protected ArrayList mSelectedItems = new ArrayList();

		/// <summary>
		/// The bounds of each selected timeline entry, keyed by the entry.
		/// </summary>
		protected Hashtable mActionTargetBounds = new Hashtable();

		/// <summary>
		/// Contains a list of the accumulated objects that are potentially receiving
		/// timeline drag and drop items. This is used at the end of the drag and
		/// drop to tell the timeline where the items have ended up.
		/// </summary>
		/// <remarks>
		/// This list is cleaned up as the mouse moves around across different types of timeline reservations.
		/// </remarks>
		protected ArrayList mSources = new ArrayList();

		/// <summary>
		/// The ArrayList containing a list of objects that have been found to accept
		/// timeline drag and drop items. This is used at the end of the drag and
		/// drop to tell the timeline where the items have ended up.
		/// </summary>
		/// <remarks>
		/// This list is cleaned up as the mouse moves around across different types of timeline reservations.
		/// </remarks>
		protected ArrayList mTargets = new ArrayList();

		/// <summary>
		/// The text box containing any current in-place editing.
		/// </summary>
		/// <remarks>
		/// The texbox is created and destroyed according to changes in mode
		/// and timeline editing procedures. The text box is used for all test
		/// manipulation for both events, activity groupsa and sidebar if needed.
		/// </remarks>
		protected TextInputArea mInputBox;

		/// <summary>
		/// The text box containing any current in-place editing.
		/// </summary>
		/// <remarks>
		/// The texbox is created and destroyed according to changes in mode
		/// and timeline editing procedures. The text box is used for all test
		/// manipulation for both events, activity groupsa and sidebar if needed.
		/// </remarks>
		protected BulletInputArea mBulletBox;

		/// <summary>
		/// The array of string values that represent the entry id's of items that have been deleted
		/// from the timeline, but are currently exported to an email system. If any item is exported,
		/// it will be picked up on the next ApplicationStateManager.Instance.ChangeToNormalMode()
		/// </summary>
		protected string[] mDeletedItemEntryIDs;

		/// <summary>
		/// Reference to the Schedule Sheet object, should be set by those methods requiring it.
		/// </summary>
		protected ScheduleSheet mSource = null;

		/// <summary>
		/// The members below are updated by the helper class with any changes to the first page
		/// rows on the page that accompanies the next add/drag&amp;drop/resize action.
		/// </summary>
		protected bool mChangeFirstPageRows = false;

		/// <summary>
		/// Number of first page rows to add to the current galaxy
		/// </summary>
		protected int mFirstPageRowsToAdd = 0;

		#endregion

		#region Public Data Members
		/// <summary>
		/// These integers are used to identify the page of data that should
		/// be filled in automatically by the FillInData method. 
		/// </summary>
		/// <remarks>
		/// The validity of the active page number can be determined by testing the
		/// TimelinePageNumber structure passed to the FillInData method.
		/// These values are set when a control becomes the active control, and reset
		/// when a control is no longer the active control.
		/// </remarks>
		protected int mPageNumber = -1; 

		/// <summary>
		/// The helper object to use when extracting data from the model.
		/// </summary>
		protected DataSetHelperBase mDataSetHelper = null;
		#endregion

		#region Protected static Data Members
		/// <summary>
		/// Which action is current the target of any mouse over or mouse select? This
		/// can be checked to determine what sort of cursor representation to
		/// display instead off the standard timeline item type.
		/// </summary>
		protected eTimelineAction mCurrentAction = eTimelineAction.None;

		/// <summary>
		/// Where did any current timeline operation start? This information
		/// can be used to determine the distance travelled by the mouse to
		/// perform resizes, and also allows the rubber banding of drag and
		/// drop illustration.
		/// </summary>
		protected static PointF mCurrentActionStart = PointF.Empty;

		/// <summary>
		/// Current action item start entry
		/// </summary>
		protected ILOGTimelineEntry mCurrentActionEntry;

		/// <summary>
		/// The current action rectangle, used to determine diff between mouse down and mouse up
		/// </summary>
		protected RectangleF mCurrentActionRectangle;
		#endregion

		/// <summary>
		/// Initialises a new instance of the <see cref="TimelineInputHelper"/> class.
		/// </summary>
		public TimelineInputHelper(AssignEvent xiAssignEvent, int xiPageNumber)
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: TimelineInputHelper.TimelineInputHelper()");
			mShowAssignEventDialogue = xiAssignEvent;
			mPageNumber = xiPageNumber;
			Trace.Write(eTraceLevel.METHOD, "Exit : TimelineInputHelper.TimelineInputHelper()");
		}

		#region Attributes

		/// <summary>
		/// Get the pagenumber for the active control, if any
		/// </summary>
		public int PageNumber
		{
			get { return mPageNumber; }
			set { mPageNumber = value; }
		}

		/// <summary>
		/// Have any first page rows or activity filters changed that should be updated
		/// after this operation
		/// </summary>
		public bool ChangeFirstPageRows
		{
			get { return mChangeFirstPageRows; }
			// The setter always clears the flag, whatever value is passed.
			set { mChangeFirstPageRows = false; }
		}

		/// <summary>
		/// Get or set the string array of exported entry ids that should be deleted
		/// after this next mode transition.
		/// </summary>
		public string[] DeletedItemEntryIDs
		{
			get
			{
				return mDeletedItemEntryIDs;
			}
			set
			{
				mDeletedItemEntryIDs = value;
			}
		}

		/// <summary>
		/// Get or set the integer value of the number of rows required to be added after
		/// this operation is performed.
		/// </summary>
		public int FirstPageRowsToAdd
		{
			get { return mFirstPageRowsToAdd; }
			set {mFirstPageRowsToAdd = value; }
		}

		/// <summary>
		/// Get the currently active timeline action performed by the mouse
		/// </summary>
		public eTimelineAction CurrentAction
		{
			get { return mCurrentAction; }
		}

		/// <summary>
		/// Get the current raccctangle for the start position of the current action
		/// </summary>
		public RectangleF CurrentActionRectangle
		{
			get { return mCurrentActionRectangle; }
		}

		/// <summary>
		/// Get or set the helper object to use when extracting data from model for 
		/// the date manipulations.
		/// </summary>
		public DataSetHelperBase DataSetHelper
		{
			get
			{
				return mDataSetHelper;
			}
			set
			{
				mDataSetHelper = value;
			}
		}

		#endregion

		#region Events

		/// <summary>
		/// Raise an event should another object want to listen to when the
		/// helper is modifying the data set.
		/// </summary>
		public event DataUpdateStarting OnDataUpdateStarting
		{
			add { DataUpdateStarted += value; }
			remove { DataUpdateStarted -= value; }
		}

		/// <summary>
		/// Raise an event should another object want to listen to when the
		/// helper has finished modifying the data set.
		/// </summary>
		public event DataUpdateComplete OnDataUpdateComplete
		{
			add { DataUpdateFinished += value; }
			remove { DataUpdateFinished -= value; }
		}

		/// <summary>
		/// Raise an event should another object want to listen to when the
		/// selected item has changed
		/// </summary>
		public event SelectedItemChanged OnSelectedItemChanged
		{
			add { SelectedItemHasChanged += value; }
			remove { SelectedItemHasChanged -= value; }
		}
		#endregion

		#region Cancel Edits
		/// <summary>
		/// Commit the bullet edit for example when the user changes modes.
		/// </summary>
		public void CommitBulletEdit()
		{
			if (mBulletBox != null)
			{
				mBulletBox.Commit();
			}
		}

		/// <summary>
		/// This event is raised whenever the user has cancelled the
		/// editing of some bullet point text on the timeline.
		/// </summary>
		/// <param name="sender">Sender object - the sheet this was raised on</param>
		/// <param name="e">Event args</param>
		private void BulletBox_EditCompleted(object sender, TimelineBulletEditCompletedEventArgs e)
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: TimelineInputHelper.InputBox_EditCompleted");

			if (mBulletBox != null)
			{
				// Handlers are removed before the box leaves its parent, so a late event cannot
				// reach a box that is gone.
				mBulletBox.OnEditCompleted -= new BulletInputArea.EditCompleted(BulletBox_EditCompleted);
				if (mBulletBox.Parent != null)
				{
					mBulletBox.Parent.Resize -= new EventHandler(InputAreaParent_Resize);
				}
				if (mBulletBox.Parent != null)
				{
					mBulletBox.Parent.Focus();
				}
				if (mBulletBox.Parent != null)
				{
					mBulletBox.Parent.Controls.Remove(mBulletBox);
				}
				mBulletBox.Clear();
			}

			mBulletBox = null;
			ResetCurrentAction();
			Trace.Write(eTraceLevel.METHOD, "Exit:  TimelineInputHelper.InputBox_EditCompleted");
		}

		/// <summary>
		/// This event is raised whenever the user has cancelled the
		/// editing of some activity group or bullet point text on the timeline.
		/// </summary>
		/// <param name="sender">Sender object - the sheet this was raised on</param>
		/// <param name="e">Event args</param>
		private void InputBox_EditCompleted(object sender, EditItemTextEventArgs e)
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: TimelineInputHelper.InputBox_EditCompleted");

			try
			{
				if (e.NewText != e.OriginalText)
				{
					ILOGTimelineEntry item = null;
					// see note in TalraBexTimeline.ProcessTextEditCompleted, item count is
					// only ever 1, but should be protected anyway
					foreach (Object tempItem in mSelectedItems)
					{
						if (tempItem is ILOGTimelineEntry)
						{
							item = (ILOGTimelineEntry)tempItem;
						}
					}

					if (item != null)
					{
						if (item.Activity == null ||
							(item.Activity is ILOGActivityGroup && e.NewText.Trim().Length == 0))
						{
							MessageBox.Show(StringCache.Instance["MessageBoxNoBlankAGNamesText"],
								StringCache.Instance["MessageBoxNoBlankAGNamesTitle"]);
						}
						else
						{
							// Blank names for activity groups and entries with no activity are
							// refused before the update starts, so no update is opened for them.
							DataUpdateStarted(mInputBox.Parent, new EventArgs());
							item.Activity.Name = e.NewText;
						}
					}
				}
			}
			finally
			{
				object sched = null;
				// always release this event if it exists
				if (mInputBox != null)
				{
					sched = mInputBox.Parent;
					mInputBox.OnEditCompleted -= new TextInputArea.EditCompleted(InputBox_EditCompleted);
					// This line reads Parent without the null check used just below.
					mInputBox.Parent.Resize -= new EventHandler(InputAreaParent_Resize);
					mInputBox.TidyUp();
					if (mInputBox.Parent != null)
					{
						// If the box is closing because it lost focus, focus is left where the
						// user put it.
						if (!mInputBox.LosingFocus)
						{
							mInputBox.Parent.Focus();
						}
						mInputBox.Parent.Controls.Remove(mInputBox);
					}
					mInputBox = null;
				}

				// and in-line atctions that were selected
				ResetCurrentAction();

				// Raise an event to tell the calling object to get on with
				// updating the data model. The sender variable will be non-null
				// only if we actually performed some update, and is the set
				// where the update was performed.
				//
				// This was raised during the editcompleted event, but that was
				// too early!
				if (DataUpdateFinished != null)
				{
					// sched is null if no input box was open.
					DataUpdateFinished(sched, new EventArgs());
				}
			}

			Trace.Write(eTraceLevel.METHOD, "Exit:  TimelineInputHelper.InputBox_EditCompleted");
		}

		/// <summary>
		/// This method will take any resize operation on the parent control of
		/// the input area, and focus it on that parent object.
		/// </summary>
		/// <param name="sender">The object that has been re-sized</param>
		/// <param name="e">Event args that tell us nothing of value</param>
		private void InputAreaParent_Resize(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: TimelineInputHelper.Resize()");
			((Control)sender).Focus();
			Trace.Write(eTraceLevel.METHOD, "Exit : TimelineInputHelper.Resize()");
		}
		#endregion

		#region Create Timeline Items
		/// <summary>
		/// Get the activity group from the passed in TimelineItem. If the item
		/// does not have an activity group, then try the parent and repeat
		/// until we have exhausted the parent tree.
		/// </summary>
		/// <param name="xiItem">The item to ascertain the activity group for</param>
		/// <returns>The activity group pulled out of the tree, or null if none found</returns>
		public IActivityGroupRO ActivityGroupFromItem(ILOGTimelineEntry xiItem)
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: TimelineInputHelper.ActivityGroupFromItem()");

			IActivityGroupRO group = null;
			if (xiItem.Activity is ILOGActivityGroup)
			{
				group = ((ILOGActivityGroup)xiItem.Activity).DataItem;
			}
			else if (xiItem.Activity is ILOGEvent)
			{
				IEventRO evt = ((ILOGEvent)xiItem.Activity).DataItem;
				if (evt != null && evt.SubActivityGroup != null)
				{
					group = evt.SubActivityGroup.ActivityGroup;
				}
			}
			else if (xiItem.Activity is ILOGBullets)
			{
				group = ((ILOGBullets)xiItem.Activity).DataItem;
			}

			Trace.Write(eTraceLevel.METHOD, "Exit: TimelineInputHelper.ActivityGroupFromItem()");
			return group;
		}

		/// <summary>
		/// Inserts the data item into the timeline that has just been dropped, according to the specifications that
		/// the row information, and positional data has provided.
		/// </summary>
		/// <param name="xiSheet">Timeline that the item is going to be dropped onto</param>
		/// <param name="xiItemToAdd">Data to add to timeline</param>
		/// <param name="xiParentEntry">Parent entry that the item is to be dropped onto, if any</param>
		/// <param name="xiTargetRow">Row where the item drop has occurred</param>
		/// <param name="X">x position within the row for the data being dropped</param>
		public void InsertDataItem(ScheduleSheet xiSheet, IProjectDataObjectBaseRO xiItemToAdd, ILOGTimelineEntry xiParentEntry, ILOGTimelineRow xiTargetRow, int X)
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: TimelineInputHelper.InsertDataItem");

			TimelineDataSet ds = xiSheet.GanttModel as TimelineDataSet;
			if (ds == null)
			{
				throw new ILOGDataModelException(eExceptionSeverity.FATAL_ERROR, "Timeline contains incorrect ILOG DataModel type");
			}

			Trace.Write(eTraceLevel.METHOD, "Exit:  TimelineInputHelper.InsertDataItem");
		}
		#endregion

		#region General Methods

		/// <summary>
		/// Get or set the property used to ignore any drag and drop procedures initiated
		/// by the main control
		/// </summary>
		public bool CancelAction
		{
			get { Trace.Write(eTraceLevel.INFORMATION, "Get the property CancelAction"); return mCancelAction; }
			set { Trace.Write(eTraceLevel.VERBOSE, "Set the property CancelAction"); mCancelAction = value; }
		}

		/// <summary>
		/// Get a read-only representation of the currently selected items according to the
		/// users mouse interactions.
		/// </summary>
		public ArrayList SelectedItems
		{
			// Callers get a read-only wrapper that still follows later changes to the list.
			get { return ArrayList.ReadOnly(mSelectedItems); }
		}

		/// <summary>
		/// Get the boolean representation of whether or not the text input area for either activity
		/// group or bullet point editing is in use.
		/// </summary>
		public bool TextEditInProgress
		{
			get { return (mInputBox != null || mBulletBox != null); }
		}

		/// <summary>
		/// Get the currently selected bullet point in a bullet edit action. Only valid whilst text
		/// and or focus counters are in use.
		/// </summary>
		public IBulletRO SelectedBullet
		{
			get
			{
				if (mBulletBox != null)
				{
					return mBulletBox.SelectedBullet;
				}
				return null;
			}
		}

		/// <summary>
		/// Performs the add operation on the timeline sheet passed in. The add takes place at the specified
		/// xiAddItemAtDate, and is of the specified xiDataType in the xiParentItem in the graphical
		/// Timeline passed in as xiSheet.
		/// </summary>
		/// <param name="xiSheet">The graphical schedule on which to perform the add</param>
		/// <param name="xiParentItem">The parent item, appropriate to the data type to add</param>
		/// <param name="xiRow">The ILOGTimelieneRow to perform the add on</param>
		/// <param name="xiAddItemAtDate">The date to add the item to.</param>
		/// <param name="xiItemToAdd">The data model item to add</param>
		/// <param name="xiDefaultSize">If true the new item will be a default size no matter the date range</param>
		/// <param name="xiCheckForOverlap">Check for AG to AG overlap or allow deviations</param>
		/// <returns>The new entry, or null if the add failed of had to choose a new parent</returns>
		public ILOGTimelineEntry PerformAdd(ScheduleSheet xiSheet, ILOGTimelineEntry xiParentItem,
			ILOGTimelineRow xiRow, DateTime xiAddItemAtDate, IProjectDataObjectBaseRO xiItemToAdd, bool xiDefaultSize,
			bool xiCheckForOverlap, bool xiCheckBaseline)
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: TimelineInputHelper.PerformAdd()");

			// Cancel in progress actions
			mCancelAction = false;

			ILOGTimelineEntry retVal = null;
			if (xiRow == null)
			{
				return retVal;
			}

			eDataModelItemType actualAddType = eDataModelItemType.Null;
			if (xiItemToAdd is IActivityGroupRO)
			{
				actualAddType = eDataModelItemType.ActivityGroup;
			}
			else if (xiItemToAdd is IEventRO)
			{
				if (((IEventRO)xiItemToAdd).EventType == eEventType.Meeting)
				{
					actualAddType = eDataModelItemType.Meeting;
				}
				else if (((IEventRO)xiItemToAdd).EventType == eEventType.Milestone)
				{
					actualAddType = eDataModelItemType.Milestone;
				}
			}

			// Does this row type accept the item to add, then add it
			if (xiRow.CanAcceptItem(actualAddType, xiParentItem, false))
			{
				TimelineDataSet ds = xiSheet.GanttModel as TimelineDataSet;

				// Add the item to each row returned
				if (ds != null)
				{
					switch (actualAddType)
					{
						case eDataModelItemType.ActivityGroup:
							// The safety shutter for ds being null is further up in this enclosing if statement.
							
							DateTime createActivityGroupAt = xiAddItemAtDate.Date;

							// Sort the 9 block repositioning
							DateTime clickPosition = xiSheet.GetTime((int)DragDropManager.Instance.DragStartPosition.X);
							TimeSpan dragShift = TimeSpan.Zero;
							// The group is shifted by the distance from where it was grabbed, so
							// it lands under the cursor at the same offset.
							if (!DragDropManager.Instance.DragStartPosition.IsEmpty)
							{
								dragShift = ((IActivityGroupRO)xiItemToAdd).StartDate.Subtract(clickPosition);
								createActivityGroupAt = createActivityGroupAt.Add(dragShift);
							}
							
							IActivityGroupRO activityGroup = (IActivityGroupRO)xiItemToAdd;
							int lDaysShown;
							DateTime lEndDate;

							// Dates for an AG started or dropped on the timeline
							if (activityGroup.StartDate <= DateFormat.GlobalMinDate)
							{
								if (xiDefaultSize)
								{
									// With 60 days showing, the default is 6 days.
									lDaysShown = (int)(xiSheet.VisibleDuration.Days * .1f);
								}
								else
								{
									lDaysShown = 1;
								}

								// end date;
								DateTime fillerDate = createActivityGroupAt.AddDays(lDaysShown);
								// The end is one millisecond before midnight of the last day.
								lEndDate = fillerDate.AddMilliseconds(-1);
							}
							else
							{
								// A group that already has dates keeps its length.
								dragShift = activityGroup.EndDate.Subtract(activityGroup.StartDate);
								lEndDate = createActivityGroupAt.Add(dragShift);
							}

							ILOGTimelineRow workingRow = xiRow;
							int lRowsAdded = 0;
							
							// If we are dragging an AG onto the gutter then add a new row above.
							if (xiRow.RowType == eILOGTimelineRowType.GutterRow)
							{
								workingRow = (ILOGTimelineRow)xiSheet.GanttModel.NewResource();
								workingRow.RowType = eILOGTimelineRowType.ActivityGroupRow;
								if (xiRow.Parent != null)
								{
									workingRow.SortOrder = ((ILOGTimelineRow)xiRow.Parent).SortOrder + 1;
								}
								else if (xiSheet.RowCount > 1)
								{
									// Without a parent, the row after the gutter gives the sort
									// order.
									ILOGTimelineRow nonGutter = xiSheet.GetResourceAt(1) as ILOGTimelineRow;
									if (nonGutter != null)
									{
										workingRow.SortOrder = nonGutter.SortOrder;
									}
								}
								else
								{
									throw new ILOGDataModelException(eExceptionSeverity.FATAL_ERROR, "Timeline pagination failed, initial gutter row is only row on the page.");
								}
								// Rows made here are display only until the model saves them.
								workingRow.InDataModel = false;
								
								// Add the row to the timeline
								xiSheet.GanttModel.Resources.Add(workingRow);
								lRowsAdded++;
							}

							// Create the batched/transactionned AG line
							ILOGActivityGroup ag = ds.CreateActivityGroup(activityGroup, workingRow, false);
							// Default names are set here with the instance counter, so the row is
							// not redrawn for a later rename.
							if (activityGroup.Title == "")
							{
								// This is done here rather than on creation in PPDA because it is more efficient to not have to create a new display
								// row when the title changes soon after.
								ag.Name = StringCache.Instance.GetString("ActivityGroupTag") + ActivityGroup.mInstanceCount.ToString();
							}
							
							// This will return a single row
							if (ag.Reservations.Count != 1)
							{
								throw new ILOGDataModelException(eExceptionSeverity.FATAL_ERROR, "ActivityGroup appears twice on timeline");
							}
							foreach (ILOGTimelineEntry aRow in ag.Reservations)
							{
								// A fresh ignore table means every other group on the row counts
								// in the overlap check.
								ChangeItemPosition(aRow, createActivityGroupAt, lEndDate, workingRow, xiCheckForOverlap, xiCheckBaseline, new System.Collections.Hashtable(), ref lRowsAdded);
								retVal = aRow;
								break;
							}

							//If we have added rows here, try to remove them from the end of the first page
							if (lRowsAdded > 0 && mPageNumber == 1)
							{
								RemoveFirstPageRows(xiSheet.GanttModel, lRowsAdded);
							}
							break;

						case eDataModelItemType.Meeting:
						case eDataModelItemType.Milestone:
							if (ds != null)
							{
								DateTime evtTime = xiAddItemAtDate;
								// Events always snap to the start of the day.
								evtTime = evtTime.Date; // snap to start of day

								IActivityGroupRO dataItem = null;
								ILOGTimelineRow parentRow = null;

								// Events on project process rows always belong to the project
								// process activity group.
								if (xiRow.ProjectProcessRow)
								{
									dataItem = TalraBex.DataModel.Interface.Instance.CurrentProject.PPActivityGroup;
									parentRow = (ILOGTimelineRow)xiRow.Parent;
								}
								else if (xiParentItem == null ||
									xiParentItem.Type != eTimelineItemType.ActivityGroup)
								{
									// If the parent event is null, or not an activity group
									dataItem = ChooseParentActivityGroup(
										xiSheet,
										xiRow,
										actualAddType,
										(int)xiSheet.GetIntervalBounds(xiAddItemAtDate, xiAddItemAtDate).X);
								}
								else
								{
									dataItem = ((ILOGActivityGroup)xiParentItem.Activity).DataItem;
								}

								if (parentRow == null)
								{
									if (xiRow.RowType == eILOGTimelineRowType.ActivityGroupRow)
									{
										parentRow = xiRow;
									}
									else
									{
										parentRow = (ILOGTimelineRow)xiRow.Parent;
									}
								}

								// A null group means the user cancelled the choice, so no event is
								// created.
								if (dataItem != null)
								{
									// Create the appropriate data model item, if null, then we
									// failed to choose the activity group.

									IEventRO evtToAdd = (IEventRO)xiItemToAdd;
									ILOG.Views.Gantt.DateTimeInterval times = mDataSetHelper.EventTimelineDates(evtTime, evtToAdd.EventType);

									// Set the dates, must do it by activity as
									// we may not have a data item to hand at this stage,
									// eventhough we will subsequently have updated the 
									// data item
									String newTagString = "";
									bool showDates = false;
									if (actualAddType == eDataModelItemType.Milestone)
									{
										if (evtToAdd.Description == null || evtToAdd.Description.Text == "")
										{
											newTagString = StringCache.Instance.GetString("MilestoneTag") + " " + TalraBex.DataModel.Objects.Event.mInstanceCount.ToString();
										}
										showDates = mDataSetHelper.ShowMilestoneDates;
									}
									else
									{
										if (evtToAdd.Description == null || evtToAdd.Description.Text == "")
										{
											newTagString = StringCache.Instance.GetString("MeetingTag") + " " + TalraBex.DataModel.Objects.Event.mInstanceCount.ToString();
										}
										showDates = mDataSetHelper.ShowMeetingDates;
									}

									// New events always go into the first sub activity group.
									ILOGEvent evt = ds.CreateEvent(evtToAdd, dataItem.SubActivityGroups[0], parentRow, evtTime, showDates, false, false);
									if (newTagString != "")
									{
										evt.Name = newTagString;
									}
									
									// This will return a single row
									if (evt.Reservations.Count > 1)
									{
										throw new ILOGDataModelException(eExceptionSeverity.FATAL_ERROR, "Event appears twice on timeline");
									}
									
									int rowsAdded = 0;
									foreach (ILOGTimelineEntry entry in evt.Reservations)
									{
										// The event is placed on the clicked row, which can differ
										// from the galaxy row passed to CreateEvent.
										ChangeItemPosition(entry, times.Start, times.End, xiRow, xiCheckForOverlap, xiCheckBaseline, new System.Collections.Hashtable(), ref rowsAdded);
										break;
									}

									//If we have added rows here, try to remove them from the end of the first page
									if (rowsAdded > 0 && mPageNumber == 1)
									{
										RemoveFirstPageRows(xiSheet.GanttModel, rowsAdded);
									}
								}
							}
							break;
						default:
							break;
					}
				}
			}

			Trace.Write(eTraceLevel.METHOD, "Exit: TimelineInputHelper.PerformAdd()");
			return retVal;
		}

		/// <summary>
		/// Performs the add operation within a data update, then returns the application to normal mode.
		/// </summary>
		/// <param name="xiSheet">The graphical schedule on which to perform the add</param>
		public ILOGTimelineEntry PerformBatchedAdd(
			ScheduleSheet	xiSheet,
			ILOGTimelineEntry	xiParentItem,
			ILOGTimelineRow xiRow,
			DateTime		xiAddItemAtDate,
			IProjectDataObjectBaseRO xiItemToAdd,
			bool			xiDefaultSize,
			bool			xiCheckForOverlap,
			bool			xiCheckBaseline)
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: TimelineInputHelper.PerformBatchedAdd");
			ILOGTimelineEntry retVal = null;

			try
			{
				xiSheet.SuspendLayout();
				// These events are raised without a null check, so this call needs listeners on
				// both.
				DataUpdateStarted(this, new EventArgs());
				retVal = PerformAdd(xiSheet, xiParentItem, xiRow, xiAddItemAtDate, xiItemToAdd, xiDefaultSize,xiCheckForOverlap, xiCheckBaseline);
			}
			finally
			{
				// Signal end of transaction, even when exception is thrown
				DataUpdateFinished(this, new EventArgs());

				// Refresh selection
				ResetCurrentAction();
				// Adding is one action, so the application goes back to normal mode afterwards.
				ApplicationStateManager.Instance.ChangeToNormalMode();
				xiSheet.ResumeLayout();
			}

			Trace.Write(eTraceLevel.METHOD, "Exit:  TimelineInputHelper.PerformBatchedAdd");

			return retVal;
		}

		/// <summary>
		/// Count the number of activity groups that would be drawn on the graphical
		/// timeline if no pagination was taking place.
		/// </summary>
		/// <returns>An amount of rows</returns>
		private int TimelineRowCountFromFilter()
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: MainTimeline.TimelineRowCountFromFilter()");
			int rowCount = 0;
			// All activity group rows in the project are counted, not just those shown on a page.
			ITimelineRowCollectionRO rows = TalraBex.DataModel.Interface.Instance.CurrentProject.TimelineRows;
			foreach (ITimelineRowRO row in rows)
			{
				if (row.Type == eTimelineRowType.ActivityGroup)
				{
					rowCount++;
				}
			}
			Trace.Write(eTraceLevel.METHOD, "Exit : MainTimeline.TimelineRowCountFromFilter()");
			return rowCount;
		}

		/// <summary>
		/// Handle a click on the timeline object passed in considering the current action, and
		/// delegating those actions to the correct method calls determined by the timeline if necessary.
		/// </summary>
		/// <param name="xiSheet">The ScheduleSheet that has the focus, and received the mouse click</param>
		/// <param name="xiItem">The timeline item that has been clicked</param>
		/// <param name="X">The x position from which to start any resize or delete</param>
		/// <param name="Y">The y position from which to start any resize or delete</param>
		/// <param name="xiOverrideBulletFont">Font to use for bullet point editing input, may be null</param>
		public virtual void HandleItemClick(ScheduleSheet xiSheet, ILOGTimelineEntry xiItem, int X, int Y, Font xiOverrideBulletFont, eTimelineViewMode xiTimelineMode)
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: TimelineInputHelper.HandleItemClick");

			// Clicks on baseline bars are ignored.
			if (xiItem.Activity is ILOGActivityGroup)
			{
				if (((ILOGActivityGroup)xiItem.Activity).IsBaseline)
				{
					return;
				}
			}
			else if (xiItem.Activity is ILOGEvent)
			{
				if (((ILOGEvent)xiItem.Activity).IsBaseline)
				{
					return;
				}
			}

			//First set the data mode
			if (ApplicationStateManager.Instance.CurrentMode ==
				eApplicationMode.FormatPainter)
			{
				if (xiItem.Activity is ILOGEvent)
				{
					IEventRO item = ((ILOGEvent)xiItem.Activity).DataItem as TalraBex.DataModel.Objects.ReadOnly.IEventRO;
					// The format painter copies its font and colour onto the event's bullet
					// through an undoable command.
					IBulletRO bullet = item.Description;
					ListDictionary sendThroughMembers = new ListDictionary();
					sendThroughMembers.Add((bullet.GetType()).GetProperty("Font"),
						ApplicationStateManager.Instance.CurrentFormatPainterFont);
					sendThroughMembers.Add((bullet.GetType()).GetProperty("Colour"),
						ApplicationStateManager.Instance.CurrentFormatPainterColour);

					UpdateCommand command = new UpdateCommand(bullet, sendThroughMembers);
					CommandManager.Instance.ExecuteCommand(command);
					ApplicationStateManager.Instance.ChangeToNormalMode();
				}
			}
			else
			{
				// Only items selected earlier have stored bounds; for others an empty
				// rectangle is used.
				RectangleF bounds = mActionTargetBounds.ContainsKey(xiItem) ? (RectangleF)mActionTargetBounds[xiItem] : RectangleF.Empty;
				switch (xiItem.GetItemHandleType(bounds, new PointF(X, Y)))
				{
					case eTimelineItemArea.OutsideBounds:
						break;
					case eTimelineItemArea.DragDropHandle:
						StoreDragDropInformation(X, Y, xiItem);
						break;
					case eTimelineItemArea.ResizeHandleE:
						BeginResize(X, Y, eTimelineAction.ResizeE);
						break;
					case eTimelineItemArea.ResizeHandleW:
						BeginResize(X, Y, eTimelineAction.ResizeW);
						break;
					case eTimelineItemArea.TextArea:
						if (xiItem.Activity is ILOGBullets)
						{
							BeginBulletEdit(xiSheet, xiItem, X, Y, xiOverrideBulletFont);
						}
						else
						{
							// Renaming always edits one item, so the selection is reduced to it
							// first.
							ClearSelection(xiSheet, false);
							SelectItem(xiSheet, xiItem);
							BeginTextEdit(xiSheet, xiItem, X, Y, false);
						}
						break;
					case eTimelineItemArea.DateRectangle:
						if (xiItem.Activity is ILOGEvent)
						{
							BeginDateEdit(xiSheet, xiItem, X, Y, false, xiTimelineMode);
						}
						break;
					case eTimelineItemArea.StartDateRectangle:
						if (xiItem.Activity is ILOGActivityGroup)
						{
							BeginDateEdit(xiSheet, xiItem, X, Y, true, xiTimelineMode);
						}
						break;
					case eTimelineItemArea.EndDateRectangle:
						if (xiItem.Activity is ILOGActivityGroup)
						{
							BeginDateEdit(xiSheet, xiItem, X, Y, false, xiTimelineMode);
						}
						break;
				}
			}

			Trace.Write(eTraceLevel.METHOD, "Exit:  TimelineInputHelper.HandleItemClick");
		}

		/// <summary>
		/// At this point we have discovered that we are starting a drag drop operation, and as such,
		/// need to check the data model item type of the current arraylist of selected items, which must
		/// be of one type.
		/// </summary>
		public virtual void BeginDragDrop(ScheduleSheet xiSheet)
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: TimelineInputHelper.BeginDragDrop()");

			// reset rubber band mouse movement
			mCurrentActionRectangle.Height = mCurrentActionRectangle.Width = 0;

			IProjectDataObjectBaseRO dataItem = null;
			if (mCurrentActionEntry != null && mCurrentActionEntry.Activity != null)
			{
				IActivity activity = mCurrentActionEntry.Activity;
				if (activity is ILOGActivityGroup)
				{
					dataItem = ((ILOGActivityGroup)activity).DataItem;
				}
				else if (activity is ILOGEvent)
				{
					dataItem = ((ILOGEvent)activity).DataItem;
				}
			}

			//If a single activity group, we will be moving events, else we will be moving events.
			ArrayList dragData = new ArrayList();
			Hashtable dragDataIndexes = new Hashtable();
			Hashtable rowsToMove = new System.Collections.Hashtable();

			DateTime clickStart = xiSheet.GetTime((int)mCurrentActionStart.X);

			// Get the selected items in a list
			#region Populate DragData and RowIndexes
			for (int counter = mSelectedItems.Count - 1; counter >= 0; counter--)
			{
				ILOGTimelineEntry selectedItem = mSelectedItems[counter] as ILOGTimelineEntry;
				IActivity activity = selectedItem.Activity;
				int reservationRowIndex = xiSheet.GetRowIndex(((ILOGTimelineEntry)mSelectedItems[counter]).Resource);

				// The kind of item grabbed decides what is dragged; selected items of the other
				// kind are deselected.
				if (dataItem is IActivityGroupRO)
				{
					if (activity is ILOGActivityGroup)
					{
						IActivityGroupRO selectedAg = ((ILOGActivityGroup)activity).DataItem;
						if (!dragData.Contains(selectedAg))
						{
							dragData.Add(selectedAg);
							dragDataIndexes.Add(selectedAg, reservationRowIndex);
							// Each item stores its row offset from the item grabbed, which
							// GetDragTargets uses at drop time.
							rowsToMove.Add(selectedAg, ActivityRowDelta(xiSheet, mCurrentActionEntry, selectedItem));
						}
					}
					else
					{
						// ActivityGroup context but we may have selected an event, hence deselect it from the list
						ILOGTimelineEntry entry = mSelectedItems[counter] as ILOGTimelineEntry;
						ClearSelection(xiSheet, new ILOGTimelineEntry[] { entry });
					}
				}
				else if (dataItem is IEventRO)
				{
					if (activity is ILOGEvent)
					{
						IEventRO evt = ((ILOGEvent)activity).DataItem;
						if (!dragData.Contains(evt))
						{
							dragData.Add(((ILOGEvent)activity).DataItem);
							dragDataIndexes.Add(evt, reservationRowIndex);
							rowsToMove.Add(evt, ActivityRowDelta(xiSheet, mCurrentActionEntry, selectedItem));
						}
					}
					else
					{
						ILOGTimelineEntry entry = mSelectedItems[counter] as ILOGTimelineEntry;
						ClearSelection(xiSheet, new ILOGTimelineEntry[] { entry });
					}
				}
			}
			#endregion
			
			IProjectDataObjectBaseRO[] dataToDrag = new IProjectDataObjectBaseRO[dragData.Count];
			dragData.CopyTo(dataToDrag);

			// Use Generic DragDropFramework with custom classes that handle
			// the timeline specific information
			DragDropManager.Instance.OnDragDropComplete += new DragDropManager.DragDropCompleteHandler(SourceDragDropComplete);
			DragDropManager.Instance.BeginDragTimeline(
				xiSheet,
				mCurrentActionStart,
				dataToDrag,
				dataItem,
				dragDataIndexes,
				rowsToMove,
				clickStart);
			DragDropManager.Instance.EndDrag();
			DragDropManager.Instance.OnDragDropComplete -= new DragDropManager.DragDropCompleteHandler(SourceDragDropComplete);

			Trace.Write(eTraceLevel.METHOD, "Exit : TimelineInputHelper.BeginDragDrop()");
		}

		/// <summary>
		/// Return the row number difference between to itemRO used to determine the number
		/// of rows that should be synchronised for each of multiple rows being dragged.
		/// </summary>
		/// <param name="xiSheet">The drawable timeline sheet</param>
		/// <param name="xiFirstEntry">First entry to start comparison</param>
		/// <param name="xiSecondEntry">Second entry to enter the comparison</param>
		/// <returns>An integer of the (possibly negative delta)</returns>
		protected int ActivityRowDelta(ScheduleSheet xiSheet, ILOGTimelineEntry xiFirstEntry, ILOGTimelineEntry xiSecondEntry)
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: TimelineInputHelper.ActivityRowDelta()");
			int delta = 0;
			ILOGTimelineRow itemOneRow = xiFirstEntry.Resource as ILOGTimelineRow;
			ILOGTimelineRow itemTwoRow = xiSecondEntry.Resource as ILOGTimelineRow;

			// If the item is anything other than an activity group row, we wish to
			// request the parent row for calculations
			if (itemOneRow != null && (itemOneRow.RowType != eILOGTimelineRowType.ActivityGroupRow))
			{
				ILOGTimelineRow testRow = itemOneRow.Parent as ILOGTimelineRow;
				if (testRow != null && testRow.RowType == eILOGTimelineRowType.ActivityGroupRow)
				{
					itemOneRow = testRow;
				}
				else
				{
					// Leaving a null row here makes the method return a delta of 0.
					itemOneRow = null; // should never hit this!
				}
			}
			// See if this item has been dropped on child row, if so we'll just take the parent.
			if (itemTwoRow != null && (itemTwoRow.RowType != eILOGTimelineRowType.ActivityGroupRow))
			{
				ILOGTimelineRow testRow = itemTwoRow.Parent as ILOGTimelineRow;
				if (testRow != null && testRow.RowType == eILOGTimelineRowType.ActivityGroupRow)
				{
					itemTwoRow = testRow;
				}
				else
				{
					itemTwoRow = null; // should never hit this!
				}
			}

			// Now we have the row objects, calculate the delta.
			if (itemOneRow != null && itemTwoRow != null)
			{
				ArrayList values = new System.Collections.ArrayList();
				values.AddRange(xiSheet.GanttModel.Resources);
				// Sorting a copy keeps the model's own resource order unchanged.
				values.Sort(new TimelineSort(true));
				// Both rows are looked up in the same sorted copy, so the delta is the distance in
				// display order, negative when the second row sits above the first.
				delta = values.IndexOf(itemTwoRow) - values.IndexOf(itemOneRow);
			}

			Trace.Write(eTraceLevel.METHOD, "Exit: TimelineInputHelper.ActivityRowDelta()");
			return delta;
		}

		/// <summary>
		/// This event is raised whenever the drag drop operation of a source object is complete, allowing
		/// us to null out any fields that we may be using to determine our actions across the drag drop
		/// session.
		/// </summary>
		/// <param name="sender">The sender object (the pallette if not the mainform)</param>
		/// <param name="e">Event args</param>
		private void SourceDragDropComplete(object sender, DragDropCompleteEventArgs e)
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: TimelineInputHelper.SourceDragDropComplete()");
			mCurrentAction = eTimelineAction.None;
			Trace.Write(eTraceLevel.METHOD, "Exit : TimelineInputHelper.SourceDragDropComplete()");
		}

		/// <summary>
		/// This method sets the drag and drop rectangle for the object calling this
		/// method, centred on the x and y position and sized to the system drag size.
		/// </summary>
		/// <param name="X">The x position</param>
		/// <param name="Y">The y position</param>
		protected void SetActionRectangle(int X, int Y)
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: TimelineInputHelper.SetActionRectangle()");

			Size rectSize = SystemInformation.DragSize;
			// Centres a drag-sized box on the click point; with a 4x4 drag size and a click at
			// (100, 50) the box spans (98, 48) to (102, 52).
			mCurrentActionRectangle = new Rectangle(new Point(X - (rectSize.Width / 2), Y - (rectSize.Height / 2)), rectSize);
			Trace.Write(eTraceLevel.METHOD, "Exit : TimelineInputHelper.SetActionRectangle()");
		}

		/// <summary>
		/// This method gathers rows that events or activity groups should be added to, or
		/// moved on the Y axis to. 
		/// If a drag and drop operation is unde reway on multiple items, or a single activity group
		/// as no rows will need to be added.
		/// If however we are dragging a single event, and the event row we drop on us already
		/// occupied by a different event, then a new row for that event will be added to the top
		/// of the galaxy.
		/// If we are dragging an event, and there is no current event row, no event row
		/// will be added to the activity group and no drag is possible.
		/// </summary>
		/// <param name="xiSheet">The drawable timeline object</param>
		/// <param name="xiDeltaData">The hashtable of delta values by which each</param>
		/// <param name="xiCurrentPosition">The point of the current mouse position</param>
		/// <param name="xiRowToRemove">Additional rows to remove at the end of the first page</param>
		/// <returns>A hashtable with the item to the target object mapped, or null if none found</returns>
		public Hashtable GetDragTargets(ScheduleSheet xiSheet, Hashtable xiDeltaData, Point xiCurrentPosition, ref int xiRowToRemove)
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: TimelineInputHelper.GetDragTargets()");

			// placeholdder for accumulated objects
			Hashtable retVal = new Hashtable();

			ILOGTimelineRow dropRow = GetTimelineRow(xiSheet, xiCurrentPosition); // get the row under the cursor
			// Below the last row there is no row to hit, so the gutter row above the point is
			// tried instead.
			if (dropRow == null)
			{
				// mouse is positioned under the rows
				dropRow = GutterRowAbovePoint(xiSheet, xiCurrentPosition);
			}
			if (dropRow == null)
			{
				return retVal;
			}

			ILOGTimelineRow aGRow = null; // Child activity group row

			// Get the parent row we are dropping on
			if (dropRow.RowType == eILOGTimelineRowType.ActivityGroupRow)
			{
				aGRow = dropRow;
			}
			else if (dropRow.Parent != null &&
					dropRow.Parent is ILOGTimelineRow)
			{
				aGRow = (ILOGTimelineRow)dropRow.Parent;
				if (aGRow.RowType != eILOGTimelineRowType.ActivityGroupRow)
				{
					aGRow = null;
				}
			}

			// get the index of the activity group row
			int parentActGrRowIndex = xiSheet.GanttModel.Resources.IndexOf(aGRow);

			// find the first actvity group in the sheet
			ILOGTimelineRow actGroupStart = null;
			for (int index = 0; index < xiSheet.GanttModel.Resources.Count; index++)
			{
				// Find the first ag row
				ILOGTimelineRow implRow = (xiSheet.GanttModel.Resources[index]) as ILOGTimelineRow;
				if (implRow != null && implRow.RowType == eILOGTimelineRowType.ActivityGroupRow)
				{
					actGroupStart = implRow;
					break;
				}
			}
			int firstActGrRowIndex = xiSheet.GanttModel.Resources.IndexOf(actGroupStart);

			// Find the last activity group in the sheet
			ILOGTimelineRow lastActGroup = null;
			for (int index = xiSheet.GanttModel.Resources.Count - 1; index >= 0; index--)
			{
				ILOGTimelineRow implRow = (xiSheet.GanttModel.Resources[index]) as ILOGTimelineRow;
				if (implRow != null && implRow.RowType == eILOGTimelineRowType.ActivityGroupRow)
				{
					lastActGroup = implRow;
					break;
				}
			}
			int lastActGrRowIndex = xiSheet.GanttModel.Resources.IndexOf(lastActGroup);

			// Populate extra events on to the timeline
			// create cache of profiles per evt, and insert after processing data

			Hashtable rowsToExtendStart = new Hashtable();
			Hashtable rowsToExtendEnd = new Hashtable();
			ArrayList gutterRowItems = new ArrayList();

			int addRowsAtStart = 0;
			int addRowsAtEnd = 0;

			// add an extra row if required, and populate the hashtable, lists for above.
			foreach (IProjectDataObjectBaseRO dataItem in xiDeltaData.Keys)
			{
				if (dataItem is IEventRO)
				{
					IEventRO evt = dataItem as IEventRO;
					if ((dropRow.RowType == eILOGTimelineRowType.MeetingRow && evt.EventType == eEventType.Meeting) ||
						(dropRow.RowType == eILOGTimelineRowType.MilestoneRow && evt.EventType == eEventType.Milestone) ||
						(dropRow.RowType == eILOGTimelineRowType.ActivityGroupRow))
					{
						// An event dropped on a row of its own kind, or right on an activity group
						// row, goes to that row.
						retVal.Add(dataItem, dropRow);
					}
					else if (aGRow != null)
					{
						// if either of these conditions are true, the event cannot be dropped onto the current position
						bool addExtraRow = true;
						foreach (ILOGTimelineRow evtRow in aGRow.ChildResources)
						{
							if ((evtRow.RowType == eILOGTimelineRowType.MeetingRow && evt.EventType == eEventType.Meeting) ||
								(evtRow.RowType == eILOGTimelineRowType.MilestoneRow && evt.EventType == eEventType.Milestone))
							{
								retVal.Add(dataItem, evtRow);
								addExtraRow = false;
								break;
							}
						}
						// When the galaxy has no sub row of the right kind, one is created under
						// it; no drop target is recorded for the event in this pass.
						if (addExtraRow)
						{
							// Event dropped on an activity group that does not yet have the correct event sub row types
							ILOGTimelineRow newEvtRow = (ILOGTimelineRow)xiSheet.GanttModel.NewResource();
							if (evt.EventType == eEventType.Meeting)
							{
								newEvtRow.RowType = eILOGTimelineRowType.MeetingRow;
							}
							else if (evt.EventType == eEventType.Milestone)
							{
								newEvtRow.RowType = eILOGTimelineRowType.MilestoneRow;
							}

							newEvtRow.InDataModel = false;
							aGRow.ChildResources.Add(newEvtRow);
						}
					}
				}

				// An activity group keeps its row offset from the dragged item, so several groups
				// dragged together keep the same vertical spacing.
				if (dataItem is IActivityGroupRO)
				{
					int rowDelta = (int)xiDeltaData[dataItem];
					// With no offset, a drop on the gutter makes a new galaxy above instead of
					// moving onto an existing row.
					if (rowDelta == 0 && dropRow.RowType == eILOGTimelineRowType.GutterRow)
					{
						gutterRowItems.Add(dataItem);
					}
					else
					{
						// The target index is the drop galaxy row plus this item's offset; with a
						// drop row at 4 and an offset of -2 the item goes to row 2.
						int actualRowNumber = parentActGrRowIndex + rowDelta;
						if (actualRowNumber >= firstActGrRowIndex &&
							actualRowNumber <= lastActGrRowIndex)
						{
							retVal.Add(dataItem, xiSheet.GanttModel.Resources[actualRowNumber]);
						}
						else if (actualRowNumber < firstActGrRowIndex)
						{
							// get the number we need to add, and add it to the backlog
							int diff = firstActGrRowIndex - actualRowNumber;
							rowsToExtendStart.Add(dataItem, diff);
							// Only the largest shortfall is added, and every item then picks the
							// new row that matches its own distance.
							addRowsAtStart = Math.Max(addRowsAtStart, diff);
						}
						else if (actualRowNumber > lastActGrRowIndex)
						{
							int diff = Math.Abs(lastActGrRowIndex - actualRowNumber);
							rowsToExtendEnd.Add(dataItem, diff);
							addRowsAtEnd = Math.Max(addRowsAtEnd, diff);
						}
					}
				}
			}

			// Add any new rows required at the start of the timeline
			ILOGTimelineRow newRow = null;
			// The count runs down, so the row farthest above is inserted first and later inserts
			// at index 0 end up below it; the sort order still puts the rows in order.
			for (int counter = addRowsAtStart; counter > 0; counter--)
			{
				// Add x number of rows new rows above the current row index
				newRow = (ILOGTimelineRow)xiSheet.GanttModel.NewResource();
				newRow.RowType = eILOGTimelineRowType.ActivityGroupRow;
				newRow.InDataModel = false;
				// The sort order goes below the first activity group by the same distance as the
				// item's shortfall.
				newRow.SortOrder = actGroupStart.SortOrder - counter;

				// insert the row
				xiSheet.GanttModel.Resources.Insert(0, newRow);

				// check if the item(s) associated need to be added
				foreach (IProjectDataObjectBaseRO itemToMove in rowsToExtendStart.Keys)
				{
					if ((int)rowsToExtendStart[itemToMove] == counter)
					{
						// add to the data/target lists
						retVal.Add(itemToMove, newRow);
					}
				}

				//If we have added rows here, try to remove them from the end of the first page
				if (mPageNumber == 1 && TimelineRowCountFromFilter() >= mDataSetHelper.AGRowsOnFirstPage)
				{
					// One row is counted for each row added.
					xiRowToRemove++;
				}
			}
			// and at the end after the start row, to create galaxies starting with the color rectangle
			for (int counter = 0; counter < gutterRowItems.Count; counter++)
			{
				// All items dropped on the gutter share a single new row.
				if (counter == 0)
				{
					// only add one new row for all gutter row entries
					newRow = (ILOGTimelineRow)xiSheet.GanttModel.NewResource();
					newRow.RowType = eILOGTimelineRowType.ActivityGroupRow;
					newRow.InDataModel = false;
					if (aGRow != null)
					{
						newRow.SortOrder = aGRow.SortOrder + 1;
					}
					else
					{
						// create galaxy on first page of timeline
						newRow.SortOrder = -1;
					}

					// Insert at index 0, this is always an activity group, this should never
					// be before the gutter/first row
					xiSheet.GanttModel.Resources.Insert(0, newRow);
				}

				// check if the item(s) associated need to be added
				retVal.Add(gutterRowItems[counter], newRow);

				//If we have added rows here, try to remove them from the end of the first page
				if (counter == 0 && mPageNumber == 1 && TimelineRowCountFromFilter() >= mDataSetHelper.AGRowsOnFirstPage)
				{
					xiRowToRemove++;
				}
			}

			// And finally at the end
			for (int counter = 1; counter <= addRowsAtEnd; counter++)
			{
				// Add x number of rows new rows below the last activity group row
				newRow = (ILOGTimelineRow)xiSheet.GanttModel.NewResource();
				newRow.RowType = eILOGTimelineRowType.ActivityGroupRow;
				newRow.InDataModel = false;
				// Rows past the end take sort orders just after the last activity group, while
				// they are still inserted at index 0 of the collection.
				newRow.SortOrder = lastActGroup.SortOrder + counter;

				// insert the row
				xiSheet.GanttModel.Resources.Insert(0, newRow);

				// check if the item(s) associated need to be added
				foreach (IProjectDataObjectBaseRO itemToMove in rowsToExtendEnd.Keys)
				{
					if ((int)rowsToExtendEnd[itemToMove] == counter)
					{
						// add to the data/target lists
						retVal.Add(itemToMove, newRow);
					}
				}

				//If we have added rows here, try to remove them from the end of the first page
				if (mPageNumber == 1 && TimelineRowCountFromFilter() >= mDataSetHelper.AGRowsOnFirstPage)
				{
					// As at the start, one row is counted each time the loop runs.
					xiRowToRemove++;
				}
			}

			Trace.Write(eTraceLevel.METHOD, "Exit: TimelineInputHelper.GetDragTargets()");
			return retVal;
		}

		/// <summary>
		/// This method is called when a drag and drop has been completed, and we have a
		/// source object and a target object. The source object, if activity group or event,
		/// will attempt at this stage to move into the same parent as the target object.
		/// </summary>
		/// <param name="xiSheet">The ScheduleSheet on which to perform the drop action</param>
		/// <param name="xiDragData">The source object that has been dragged</param>
		/// <param name="X">The X coordinate of the drop point</param>
		/// <param name="Y">The Y coordinate of the drop point</param>
		public void EndDragDrop(ScheduleSheet xiSheet, IProjectDataObjectBaseRO[] xiDragData, int X, int Y, bool xiReviewMode)
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: TimelineInputHelper.EndDragDrop");

			TimelineDataSet ds = (TimelineDataSet)xiSheet.GanttModel;
			if (ds == null)
			{
				return;
			}

			// Ascertain new parents based on drop point
			Point dropPoint = new Point(X, Y);
			int rowToRemove = 0;
			bool sameRow = false;
			// Comparing galaxy row indexes at drop and at drag start says whether the drag stayed
			// in the same galaxy.
			if (ActivityGroupRowIndexFromCursor(xiSheet, dropPoint) ==
				ActivityGroupRowIndexFromCursor(xiSheet, Point.Round(mCurrentActionStart)))
			{
				sameRow = true;
			}

			// This line is required for single drags, we'll always have this
			// data set in the drag drop manager
			Hashtable rowsToMove = DragDropManager.Instance.TimelineRowDeltaData;
			// Single drags are expected to carry a delta table too; if they do not, every item
			// gets an offset of zero.
			if (rowsToMove == null)
			{
				rowsToMove = new System.Collections.Hashtable();
				// this should never happen for a value to be this way
				foreach (IProjectDataObjectBaseRO obj in xiDragData)
				{
					rowsToMove.Add(obj, 0);
				}
			}

			// Work out the target row for each dragged item
			Hashtable extraDragTargets = new Hashtable();
			if (xiDragData[0] is IEventRO)
			{
				ILOGTimelineRow dropRow = GetTimelineRow(xiSheet, dropPoint);
				foreach (IProjectDataObjectBaseRO obj in xiDragData)
				{
					// Events dropped in their own galaxy keep their current row, so only their
					// dates change.
					if (sameRow)
					{
						extraDragTargets.Add(obj, ds.GetTimelineEntry(obj).Resource);
					}
					else
					{
						extraDragTargets.Add(obj, dropRow);
					}
				}
			}
			else
			{
				extraDragTargets = GetDragTargets(xiSheet, rowsToMove, dropPoint, ref rowToRemove);
			}

			// The drag is ended before any dialogs below can open.
			DragDropManager.Instance.EndDrag();

			TimeSpan changeSpan = new TimeSpan();

			DateTime newClickStart = xiSheet.GetTime(X);
			DateTime newDate = newClickStart.Date;

			// Calculate day drop delta
			DateTime clickStart = xiSheet.GetTime((int)mCurrentActionStart.X);
			// The shift is counted in whole calendar days between the dates under the mouse at
			// drag start and at drop.
			changeSpan = newDate - clickStart.Date;

			// The destination activity group, once chosen, is used for all dragged events
			IActivityGroupRO destinationActivityGroup = null;

			// Handle the items
			try
			{
				// Handle the end of the drag, available to override for more complex behaviour
				if (X < 0 || Y < 0 || X >= xiSheet.Width || Y >= xiSheet.Height)
				{
					return;
				}

				// Raise event to notify user that we are changing the data model
				DataUpdateStarted(this, new EventArgs());

				//Move the data according to this row option
				bool applyMoveDeltaToAllChildEvents = false;
				bool rememberApplyMoveDeltaDecision = false;

				foreach (Object item in xiDragData)
				{
					// Set when the item is to stay where it is rather than be moved
					bool createNewRowForActivityGroup = false;

					IProjectDataObjectBaseRO followRes = item as IProjectDataObjectBaseRO;
					if (followRes != null)
					{
						ILOGTimelineEntry slaveRes = ds.GetTimelineEntry(followRes);
						if (slaveRes != null)
						{
							// we should get one of these
							object newParent = extraDragTargets[item];
							ILOGTimelineRow targetRow = null;

							if (newParent is ILOGTimelineRow)
							{
								targetRow = newParent as ILOGTimelineRow;
							}

							ILOGTimelineEntry dropItem = GetTimelineItem(xiSheet, X, Y);
							// Items with no row in the target table are skipped.
							if (targetRow != null && targetRow.CanAcceptItem(slaveRes, dropItem, (xiDragData.Length > 1)))
							{
								// Assign the event/ag to the target row (overridden to also assign parents)
								// and to the correct points in time
								if (targetRow.ProjectProcessRow)
								{
									// Only need to assign these two, as the activity group itself cannot be dragged regardless of
									// the number of selected items
									ISubActivityGroupRO mPPActivityGroup = TalraBex.DataModel.Interface.Instance.CurrentProject.PPActivityGroup.SubActivityGroups[0];
									((ILOGEvent)slaveRes.Activity).SubActivityGroup = mPPActivityGroup;
								}
								else if (slaveRes.Type == eTimelineItemType.Meeting ||
									slaveRes.Type == eTimelineItemType.Milestone)
								{
									// If we have drag and dropped an event over an existing activity group
									// claim it to be a parent.
									if (dropItem != null && dropItem.Activity is ILOGActivityGroup)
									{
										destinationActivityGroup = ((ILOGActivityGroup)dropItem.Activity).DataItem;
										IActivityGroupRO parentActGrp = destinationActivityGroup;
										// Always assign event to first sub activity group
										((ILOGEvent)slaveRes.Activity).SubActivityGroup = parentActGrp.SubActivityGroups[0];
									}
									else
									{
										// new ILOGEvent to be created, see if we need to popup
										// the message box asking which activity group to assign to
										if (targetRow.Parent != slaveRes.Resource.Parent)
										{
											// The activity group is asked for once and then used
											// for every other dragged event.
											if(destinationActivityGroup == null)
											{
												if(slaveRes.Type == eTimelineItemType.Meeting)
												{
													destinationActivityGroup = ChooseParentActivityGroup(xiSheet, targetRow, eDataModelItemType.Meeting, X);
												}
												else if(slaveRes.Type == eTimelineItemType.Milestone)
												{
													destinationActivityGroup = ChooseParentActivityGroup(xiSheet, targetRow, eDataModelItemType.Milestone, X);
												}
											}
											
											if(destinationActivityGroup != null)
											{
												((ILOGEvent)slaveRes.Activity).SubActivityGroup = destinationActivityGroup.SubActivityGroups[0];
											}
											else
											{
												// otherwise the user has cancelled the selection
												createNewRowForActivityGroup = true;
											}
										}
									}
								}

								//
								// Calculate changes to ag/event start and end dates.
								//
								SimpleActivity selectedActivity = (SimpleActivity)slaveRes.Activity;
								DateTime startDate = DateTime.MinValue;
								DateTime endDate = DateTime.MinValue;

								if (selectedActivity is ILOGActivityGroup)
								{
									ILOGActivityGroup ag = selectedActivity as ILOGActivityGroup;
									startDate = ag.StartTime + changeSpan;
									// The end keeps the number of days shown and is set one
									// millisecond before midnight; a 5-day group starting on the
									// 10th ends at 23:59:59.999 on the 15th when Duration.Days is
									// 5.
									endDate = (startDate.AddDays((selectedActivity.Duration.Days + 1))).AddMilliseconds(-1);
								}
								else if (selectedActivity is ILOGEvent)
								{
									ILOGEvent evt = selectedActivity as ILOGEvent;
									DateTime evtDate = evt.DueDate;
									ILOG.Views.Gantt.DateTimeInterval times = mDataSetHelper.EventTimelineDates(evtDate, evt.Type);
									startDate = times.Start + changeSpan;
									endDate = times.End + changeSpan;
								}

								// Warn that child events will be moved with ag
								if (selectedActivity is ILOGActivityGroup)
								{
									ILOGActivityGroup childAg = selectedActivity as ILOGActivityGroup;
									if (childAg.DataItem.Events.Count > 0 &&
										(startDate != childAg.StartTime))
									{
										// One answer covers every group in the drag.
										if (!rememberApplyMoveDeltaDecision)
										{
											String captionString = StringCache.Instance.GetString("MessageBoxMoveChildEventsTextTag");
											String titleString = StringCache.Instance.GetString("MessageBoxMoveChildEventsCaptionTag");
											SuppressibleMessageBox message = new SuppressibleMessageBox(
												titleString,
												captionString,
												MessageBoxButtons.YesNo,
												new DialogResult[] { System.Windows.Forms.DialogResult.Yes },
												System.Windows.Forms.DialogResult.Yes,
												"TimelineMoveEvents"
											);
											
											DialogResult result = message.Show();
											if (result == System.Windows.Forms.DialogResult.Yes)
											{
												applyMoveDeltaToAllChildEvents = true;
												rememberApplyMoveDeltaDecision = true;
											}
											else if (result == DialogResult.No)
											{
												applyMoveDeltaToAllChildEvents = false;
												rememberApplyMoveDeltaDecision = true;
											}
											else if (result == DialogResult.Cancel)
											{
												// The prompt is built with YesNo buttons, so this
												// Cancel branch only runs if the box can return
												// Cancel some other way.
												createNewRowForActivityGroup = true;
											}
										}

										if (applyMoveDeltaToAllChildEvents)
										{
											childAg.MoveChildEvents = true;
											// The shift for child events is in whole days between
											// the new and old start.
											childAg.ChildEventMoveDelta = startDate.Subtract(childAg.StartTime).Days;
										}
									}
								}

								if (slaveRes.Activity is ILOGEvent && !createNewRowForActivityGroup)
								{
									// Leave the meeting/milestone where it is if it stays with the same
									// parent and on the same dates
									if ((slaveRes.Resource.Parent == targetRow.Parent ||
										targetRow.Parent == null) &&
										slaveRes.Activity.StartTime.Date == startDate.Date &&
										slaveRes.Activity.EndTime.Date == endDate.Date)
									{
										createNewRowForActivityGroup = true;
									}
									else
									{
										createNewRowForActivityGroup = false;
									}
								}
								else if (slaveRes.Activity is ILOGActivityGroup && !createNewRowForActivityGroup)
								{
									// Leave the activity group where it is if it stays on the target row
									// and on the same dates
									if (slaveRes.Resource.Parent == targetRow &&
										slaveRes.Activity.StartTime.Date == startDate.Date &&
										slaveRes.Activity.EndTime.Date == endDate.Date)
									{
										createNewRowForActivityGroup = true;
									}
									else
									{
										createNewRowForActivityGroup = false;
									}
								}

								// Handle the event intricacies of dragging and dropping,
								// such as galaxy row assignment and checks and balances...
								if (!createNewRowForActivityGroup)
								{
									ChangeItemPosition(slaveRes, startDate, endDate, targetRow, true, xiReviewMode, extraDragTargets, ref rowToRemove);
								}
								else
								{
									// just move the item back
									xiSheet.InvalidateReservation(slaveRes);
								}
							}
						}
					}
				}

				//If we have added rows here, try to remove them from the end of the first page
				if (rowToRemove > 0 && mPageNumber == 1)
				{
					// Rows added by overlap or at the edges of the first page are taken back from
					// its end.
					RemoveFirstPageRows(xiSheet.GanttModel, rowToRemove);
				}
			}
			finally
			{
				ResetCurrentAction();

				// Raise event to notify data control to save the data model state
				DataUpdateFinished(this, new EventArgs());

				Trace.Write(eTraceLevel.METHOD, "Exit:  TimelineInputHelper.EndDragDrop");
			}
		}

		/// <summary>
		/// At the end of the Add the number of rows that are added (filler rows as much as possible)
		/// from the end of the first page
		/// </summary>
		///<param name="xiGanttModel">Gantt Model</param>
		///<param name="xiRowsToRemove">Integer containing the rows that need to be removed. </param>
		protected void RemoveFirstPageRows(IGanttModel xiGanttModel, int xiRowsToRemove)
		{
			ArrayList sortedValues = new ArrayList();
			if (mPageNumber == 1)
			{
				IResourceCollection rows = xiGanttModel.Resources;

				//We cannot just replace the RowCount of the xiGanttModel because
				//it will override Load Timing, hence first check if the rows do not contain any
				//ILOGTimelineEntry and if so pick them up in an array
				for (int row = rows.Count; row > 0; row--)
				{
					ILOGTimelineRow aILOGTimelineRow = rows[row - 1] as ILOGTimelineRow;
					if (aILOGTimelineRow.RowType == eILOGTimelineRowType.ActivityGroupRow &&
						aILOGTimelineRow.PageNumber == 1)
					{
						if (aILOGTimelineRow.Reservations.Count != 0)
						{
							break;
						}
						sortedValues.Add(aILOGTimelineRow);
					}
				}
			}

			sortedValues.Sort(new TimelineSort(false));
			// When there are too few empty rows to remove and the timeline already holds at least
			// a full first page of activity groups, the user decides whether the first page grows.
			if (sortedValues.Count < xiRowsToRemove &&
				TimelineRowCountFromFilter() >= mDataSetHelper.AGRowsOnFirstPage)
			{
				// Show dialogue
				DialogResult result = DialogResult.Yes;

				if ((ApplicationStateManager.Instance.TimelineViewMode & eTimelineViewMode.EditingActivityGroupDateView) == 0)
				{
					// if user is working in the pop up edit dialogue, suppress showing this message box
					FitRowOnPagePrompt mRowOnPagePrompt = new FitRowOnPagePrompt(FitRowOnPagePrompt.ePromptReason.AddedActivityGroup);
					result = mRowOnPagePrompt.ShowDialog();
				}
				
				if (result == DialogResult.Cancel)
				{
					//Abort the add 
					mCancelAction = true;
				}
				if (result == DialogResult.Yes)
				{
					mChangeFirstPageRows = true;
					// The shortfall builds up across operations; with 3 rows needed and 1 empty, 2
					// is added.
					mFirstPageRowsToAdd = mFirstPageRowsToAdd + (xiRowsToRemove - sortedValues.Count);
				}
			}
			else if (xiRowsToRemove <= sortedValues.Count)
			{
				for (int row = 0; row < xiRowsToRemove; row++)
				{
					ILOGTimelineRow implRow = sortedValues[row] as ILOGTimelineRow;
					if (xiGanttModel.Resources.Contains(implRow))
					{
						xiGanttModel.Resources.Remove(implRow);
					}
				}
			}
		}

		/// <summary>
		/// At this stage we know a galaxy is below the current position, we
		/// move the galaxy that was being resized to the begining of the
		/// second galaxy, adjusting events accordingly, and the points around
		/// so they are relative.
		/// </summary>
		/// <param name="xiSheet">The ScheduleSheet on which to perform the drop action</param>
		/// <param name="X">The X coordinate of the drop point</param>
		public void EndResize(ScheduleSheet xiSheet, int X, bool xiReviewMode)
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: TimelineInputHelper.EndResize");

			//Ensure the true time represented for the item that was selected at the beginning first
			TimeSpan changeSpan;
			// The item under the mouse-down point decides the resize direction and gives the
			// reference date.
			ILOGTimelineEntry item = GetTimelineItem(xiSheet, (int)mCurrentActionStart.X, (int)mCurrentActionStart.Y);
			if (item != null)
			{
				if (item.Activity is ILOGActivityGroup)
				{
					IActivityGroupRO dataItem = ((ILOGActivityGroup)item.Activity).DataItem;
					if (dataItem == null)
					{
						return;
					}

					// Cap the x position
					int xposition = X;
					// Clamping the x keeps GetTime inside the sheet when the mouse is released
					// outside it.
					if (xposition > xiSheet.Width)
					{
						xposition = xiSheet.Width;
					}
					else if (xposition < 0)
					{
						xposition = 0;
					}

					if (mCurrentAction == eTimelineAction.ResizeE)
					{
						// The change is measured from the dragged edge of the item clicked, then
						// applied to every selected group.
						changeSpan = xiSheet.GetTime(xposition) - dataItem.EndDate;
					}
					else if (mCurrentAction == eTimelineAction.ResizeW)
					{
						changeSpan = xiSheet.GetTime(xposition) - dataItem.StartDate;
					}
					else
					{
						ResetCurrentAction();
						return;
					}
				}
				else
				{
					ResetCurrentAction();
					return;
				}
			}
			else
			{
				return;
			}

			try
			{
				DataUpdateStarted(this, new EventArgs());

				// Perform galaxy and row moving operations
				for (int counter = 0; counter < mSelectedItems.Count; counter++)
				{
					object itemToMove = mSelectedItems[counter];
					ILOGTimelineEntry entity = itemToMove as ILOGTimelineEntry;
					if (entity != null && entity.Activity is ILOGActivityGroup)
					{
						DateTime startDate = entity.Activity.StartTime;
						DateTime endDate = entity.Activity.EndTime;

						// Round to hour difference (ie greater than zero but not really a day is to resize visually)
						int days = changeSpan.Days;
						// Rounds to the nearest day: 2 days 13 hours becomes 3, and -1 day -14
						// hours becomes -2.
						if (changeSpan.Hours >= 12)
						{
							days++;
						}
						else if (changeSpan.Hours <= -12)
						{
							days--;
						}

						// This is interesting, we need to show the resize events before
						// we change the row that we're on

						if (mCurrentAction == eTimelineAction.ResizeE)
						{
							endDate = endDate.AddDays(days);

							// the ag end date can never be less than the ag start date,
							// and an end date at the same moment in time as the start date
							// would leave users without enough space to right click and
							// delete
							if (endDate < entity.Activity.StartTime)
							{
								// Past the start date of the AG, so it'll cause an error
								DateTime agStart = endDate.Date;
								startDate = agStart.AddDays(1);
								DateTime dayEnd = entity.Activity.StartTime;
								endDate = dayEnd.AddMilliseconds(-1);
							}
						}
						else
						{
							// can't resize start date to later than end date
							// again due to the same start end bug, not allowing
							// users to have visual feedback
							startDate = startDate.AddDays(days);
							// Crossing past the end flips the bar the same way for a west resize.
							if (startDate > entity.Activity.EndTime)
							{
								endDate = startDate.AddMilliseconds(-1);
								DateTime dayEnd = entity.Activity.EndTime;
								DateTime agStart = dayEnd.Date;
								startDate = agStart.AddDays(1);
							}
						}

						// A zero-length bar becomes one day long, so it can still be seen and
						// clicked.
						if (startDate == endDate)
						{
							endDate = endDate.AddDays(1).AddMilliseconds(-1);
						}

						// Move the data without moving any rows
						int rowToRemove = 0;
						ChangeItemPosition(entity, startDate, endDate, (ILOGTimelineRow)entity.Resource, true, xiReviewMode, new System.Collections.Hashtable(), ref rowToRemove);

						//If we have added rows here, try to remove them from the end of the first page
						if (rowToRemove > 0 && mPageNumber == 1)
						{
							RemoveFirstPageRows(xiSheet.GanttModel, rowToRemove);
						}
					}
				}
			}
			finally
			{
				ResetCurrentAction();

				DataUpdateFinished(this, new EventArgs());

				Trace.Write(eTraceLevel.METHOD, "Exit:  TimelineInputHelper.EndResize");
			}
		}

		/// <summary>
		/// If an event is being dragged we need to ask the user which parent to attach it to
		/// if the point at which we were dropping on had no relative event row in the parent.
		/// If the galaxy holds a single activity group, that group is chosen without asking.
		/// </summary>
		/// <param name="xiSheet">The drawable sheet onto which we are dropping items</param>
		/// <param name="xiRow">The row onto which we dropped</param>
		/// <param name="xiTypeToAdd">The DataModel type of the IProjectDataObjectBaseRO thats being dragged on</param>
		/// <returns>The chosen IActivityGroupRO from the control on which we are dragging</returns>
		protected virtual IActivityGroupRO ChooseParentActivityGroup(ScheduleSheet xiSheet, ILOGTimelineRow xiRow, eDataModelItemType xiTypeToAdd, int X)
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: TimelineInputHelper.ChooseParentActivityGroup()");

			IActivityGroupRO retVal = null;

			// Get the parent activity group row
			ILOGTimelineRow aGRow = xiRow.Parent as ILOGTimelineRow;

			// Get list of activity groups
			IActivityGroupCollectionRO actGrps = aGRow.DataItem.ActivityGroups;

			// Optimisation - if only one activity group, don't do the other checks
			if (actGrps.Count == 1)
			{
				// With one activity group in the galaxy it is chosen without asking the user.
				retVal = actGrps[0];
			}
			// Galaxy has instances of multiple ag's
			else if (mShowAssignEventDialogue != null)
			{
				IActivityGroupRO activityGroup = null;
				// Get event underneath.
				ILOGTimelineRow row = aGRow;
				DateTime pos1 = xiSheet.GetTime(X);
				// A one-millisecond window finds the bar directly under X, which the dialog then
				// offers as the default.
				ICollection iCol = row.GetReservations(new ILOG.Views.Gantt.DateTimeInterval(pos1, xiSheet.GetTime(X).AddMilliseconds(1)));
				// With no bar or more than one bar under the point, no default is suggested.
				if (iCol.Count == 1)
				{
					System.Collections.IEnumerator id = iCol.GetEnumerator();
					id.MoveNext();
					ILOGTimelineEntry entry = id.Current as ILOGTimelineEntry;
					if (entry != null)
					{
						ILOGActivityGroup evt = entry.Activity as ILOGActivityGroup;
						if (evt != null)
						{
							activityGroup = evt.DataItem;
						}
					}
				}

				// Call back to main module to perform the creation of the dialogue object
				retVal = mShowAssignEventDialogue(actGrps, xiTypeToAdd, xiSheet, activityGroup);
			}

			Trace.Write(eTraceLevel.METHOD, "Exit : TimelineInputHelper.ChooseParentActivityGroup()");
			return retVal;
		}

		///<summary>
		///Return the timelineitem under a certain position (note : not index).
		///</summary>
		///<param name="xiSheet">The ScheduleSheet containing the timeline item.</param>
		///<param name="X">Integer of an X co-ordinate.</param>
		///<param name="Y">Integer of a Y co-ordinate.</param>
		///<returns>An ILOGTimelineEntry under the Position xiPoint. Return null if no ILOGTimelineEntry was found.</returns>
		public ILOGTimelineEntry GetTimelineItem(ScheduleSheet xiSheet, int X, int Y)
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: TimelineInputHelper.GetTimelineItem(ScheduleSheet, int, int)");
			ILOGTimelineEntry entry = GetTimelineItem(xiSheet, new Point(X, Y));

			Trace.Write(eTraceLevel.METHOD, "Exit:  TimelineInputHelper.GetTimelineItem(ScheduleSheet, int, int)");
			return entry;
		}

		public ILOGTimelineEntry GetTimelineItem(ScheduleSheet xiSheet, Point xiPoint)
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: TimelineInputHelper.GetTimelineItem(ScheduleSheet, Point)");

			ILOGTimelineEntry retVal = null;
			ScheduleSheet.HitTestInfo info = xiSheet.HitTest(xiPoint);

			switch (info.Type)
			{
				case ILOG.Views.Gantt.Windows.Forms.GanttSheet.HitTestType.Activity:
					retVal = (ILOGTimelineEntry)info.Reservation;
					break;
				case ILOG.Views.Gantt.Windows.Forms.GanttSheet.HitTestType.On:
				default:
					break;
			}

			// The mouse may be over the date rectangles of a selected activity group,
			// which lie outside the activity bar
			if (retVal == null)
			{
				if (info.Row >= 0)
				{
					IResource row = xiSheet.RowController.GetResourceAt(info.Row) as IResource;
					if (row is ILOGTimelineRow)
					{
						foreach (IReservation reservation in ((ILOGTimelineRow)row).Reservations)
						{
							if (reservation is ILOGTimelineEntry && ((ILOGTimelineEntry)reservation).Selected)
							{
								ItemDrawDetailsBase details = ((ILOGTimelineEntry)reservation).LayoutInformation;

								// need to test for the middle AG date rectangles
								if (details is ActivityGroupDetails)
								{
									if (((ActivityGroupDetails)details).StartDateRectangle.Contains(xiPoint)
										|| ((ActivityGroupDetails)details).EndDateRectangle.Contains(xiPoint))
									{
										retVal = (ILOGTimelineEntry)reservation;
										break; // stop the search
									}
								}
							}
						}
					}
				}
			}

			Trace.Write(eTraceLevel.METHOD, "Exit:  TimelineInputHelper.GetTimelineItem(ScheduleSheet, Point)");
			return retVal;
		}

		///<summary>
		///Return the ILOGTimelineRow containing a certain position. This row
		/// may well contain other items.
		///</summary>
		///<param name="xiSheet">The ScehduleSheet on which the timeline items lie on.</param>
		///<param name="xiPoint">A Point representing a position on the ScheduleSheet's grid.</param>
		///<returns>The ILOGTimelineRow the point xiPoint is in. Null if no ILOGTimelineRow was found.</returns>
		public ILOGTimelineRow GetTimelineRow(ScheduleSheet xiSheet, Point xiPoint)
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: TimelineInputHelper.GetTimelineRow(ScheduleSheet, Point)");

			ILOGTimelineRow retVal = null;
			int rowNumber = xiSheet.RowFromPosition(xiPoint.Y);
			if (rowNumber != -1)
			{
				retVal = (ILOGTimelineRow)xiSheet.GetResourceAt(rowNumber);
			}

			Trace.Write(eTraceLevel.METHOD, "Exit:  TimelineInputHelper.GetTimelineRow(ScheduleSheet, Point)");
			return retVal;
		}

		public ILOGTimelineRow GetTimelineRow(ScheduleSheet xiSheet, int X, int Y)
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: TimelineInputHelper.GetTimelineRow(ScheduleSheet, int, int)");
			ILOGTimelineRow retVal = GetTimelineRow(xiSheet,new Point(X,Y));
			Trace.Write(eTraceLevel.METHOD, "Exit:  TimelineInputHelper.GetTimelineRow(ScheduleSheet, int, int)");
			return retVal;
		}

		/// <summary>
		/// Get the item bounds including the full width of the actual row
		/// </summary>
		/// <param name="xiSheet">Schedule Sheet</param>
		/// <param name="xiItem">The timeline entry to get the bounds for</param>
		/// <returns>RectangleF cotaining the bounds of the item</returns>
		public RectangleF GetTimelineItemBounds(ScheduleSheet xiSheet, ILOGTimelineEntry xiItem)
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: TimelineInputHelper.GetTimelineItemBounds");

			RectangleF retVal = xiSheet.GetActivityBarBounds(ApplicationStateManager.Instance.AppGraphics, xiItem);

			// The activity bar bounds may not match the row height, hence
			// re-assign the height from the row itself
			int rowIndex = xiSheet.GetRowIndex(xiItem.Resource);
			int realRowHeight = ((GanttSheet)xiSheet).GetRowHeight(rowIndex);
			// The bar can be shorter than the row, so the row height is used to make the whole row
			// height hittable.
			if (retVal.Height != realRowHeight)
			{
				// reassign the height
				retVal.Height = realRowHeight;
			}

			Trace.Write(eTraceLevel.METHOD, "Exit:  TimelineInputHelper.GetTimelineItemBounds");
			return retVal;
		}

		/// <summary>
		/// At this point we need to check whether the user has hit the location, but got the wrong timeline
		/// item. For example dropping an event on the galaxy below the galaxy/event area. The only solution
		/// is to attempt to find the gutter row and return that row instead.
		/// </summary>
		/// <param name="xiSheet">The sheet to search</param>
		/// <param name="xiPoint">The point to test</param>
		/// <returns>The gutter row, or null if the point is not below it</returns>
		public ILOGTimelineRow GutterRowAbovePoint(ScheduleSheet xiSheet, Point xiPoint)
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: TimelineInputHelper.GutterRowAbovePoint()");
			ILOGTimelineRow retVal = null;

			ILOGTimelineRow tempRow = null;
			// The gutter row is this first row in the display, find the row top and the row bottom

			// FORCE sorting!
			ArrayList rows = new ArrayList(xiSheet.GanttModel.Resources);
			rows.Sort(new TimelineSort(false));

			foreach (ILOGTimelineRow row in rows)
			{
				// if the row is visible we may read it here, even if it is before
				// the first visible row, it will still return a valid index, while
				// scrolling (other rows return -1, not valid!).
				if (xiSheet.GetRowIndex(row) != -1)
				{
					if (row.RowType == eILOGTimelineRowType.ActivityGroupRow)
					{
						foreach (ILOGTimelineRow activity in row.ChildResources)
						{
							if (activity.RowType == eILOGTimelineRowType.GutterRow)
							{
								retVal = activity;
								break;
							}
						}
					}
					else
					{
						tempRow = row;
					}
					
					if (retVal != null)
					{
						break;
					}
				}
			}
			
			// and then check whether the point passed in is on that row
			// Check for Y positions enclosed by the first row
			if (retVal != null)
			{
				Rectangle gutterBounds = xiSheet.GetRowBounds(xiSheet.GetRowIndex(retVal));
				// A point above the bottom of the gutter row is not below it, so no gutter row is
				// returned.
				if (gutterBounds.Bottom > xiPoint.Y)
				{
					retVal = null; // no gutter row in the cursor position
				}
				if (tempRow != null)
				{
					Rectangle actGrBounds = xiSheet.GetRowBounds(xiSheet.GetRowIndex(tempRow));
					// A non-galaxy row seen earlier in the sorted walk wins when the point is
					// below its top.
					if (actGrBounds.Top < xiPoint.Y)
					{
						retVal = null; // above the actgrp top, the other row is closer
					}
				}
			}

			Trace.Write(eTraceLevel.METHOD, "Exit: TimelineInputHelper.GutterRowAbovePoint()");

			return retVal;
		}

		#endregion

		#region Drag and Drop Methods

		/// <summary>
		/// This method resets the internal variables representing the current state
		/// of timeline woriking to null.
		/// </summary>
		public void ResetCurrentAction()
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: TimelineInputHelper.ResetCurrentAction()");

			// reset to no action, the user objects may try to discover their own
			// method, as long as they respect the no action rule.
			mCurrentAction = eTimelineAction.None;
			mCurrentActionStart = PointF.Empty;
			mCurrentActionEntry = null;

			Trace.Write(eTraceLevel.METHOD, "Exit : TimelineInputHelper.ResetCurrentAction()");
		}

		/// <summary>
		/// This method stores the current position after determining whether the current
		/// X and Y position is, in fact, on the drag item of a timeline ILOGTimelineEntry based object.
		/// </summary>
		/// <param name="X">The x point of the mouse</param>
		/// <param name="Y">The y point of the mouse</param>
		/// <param name="xiItem">The item to be dragged by the drag and drop operation, if appropriate</param>
		protected void StoreDragDropInformation(int X, int Y, ILOGTimelineEntry xiItem)
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: TimelineInputHelper.StoreDragDropCoordinates()");

			// store for the drag and drop
			mCurrentActionStart = new Point(X, Y);
			mCurrentActionEntry = xiItem;

			// On mouse down we collect the following:
			// -------------------------------------------
			// The current item
			// The selected items in a list
			// The delta by which we should move that selection
			// A starting position for the drag and drop
			// -------------------------------------------
			SetActionRectangle(X, Y);
			mCurrentAction = eTimelineAction.DragAndDropStart;

			Trace.Write(eTraceLevel.METHOD, "Exit : TimelineInputHelper.StoreDragDropCoordinates()");
		}

		/// <summary>
		/// Begin the resize of an activity group, date is calculated from x position of mouse
		/// which is stored.
		/// </summary>
		/// <param name="X">The x position for the begining of the transaction</param>
		protected internal void BeginResize(int X, int Y, eTimelineAction xiAction)
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: TimelineInputHelper.BeginResize()");

			// Only the two resize actions are accepted; anything else is a programming error.
			if (xiAction != eTimelineAction.ResizeE && xiAction != eTimelineAction.ResizeW)
			{
				throw new InvalidParameterException(TalraBex.Common.eExceptionSeverity.FATAL_ERROR, "Invalid action type supplied to BeginResize");
			}

			// On mouse down we collect the following:
			// -------------------------------------------
			// The current item
			// The selected items in a list
			// The delta by which we should move that selection
			// A starting position for the drag and drop
			// -------------------------------------------
			mCurrentActionStart = new Point(X, Y);
			mCurrentAction = xiAction;

			Trace.Write(eTraceLevel.METHOD, "Exit : TimelineInputHelper.BeginResize()");
		}

		/// <summary>
		/// Double mouse clicks to edit text in timeline objects, are processed here.
		/// At the end of this method call we no longer know about the type of object
		/// we have chosen to edit that text for, it's about cutting coupling...
		/// </summary>
		/// <param name="xiSheet">The schedule sheet getting the user input</param>
		/// <param name="xiItem">The item to edit</param>
		/// <param name="X">X position for the text box</param>
		/// <param name="Y">Y position for the text box</param>
		/// <param name="xiOverrideFont">An override font to display instead of the data model font</param>
		protected void BeginBulletEdit(ScheduleSheet xiSheet, ILOGTimelineEntry xiItem, int X, int Y, Font xiOverrideFont)
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: TimelineInputHelper.BeginBulletEdit");

			if (!(xiItem.Activity is ILOGBullets))
			{
				throw new InvalidParameterException(eExceptionSeverity.FATAL_ERROR, "BeginBulletEdit passed a timeline item that doesn't represent a bullet box");
			}

			if (mBulletBox != null &&
				mBulletBox.Parent != null)
			{
				mBulletBox.Parent.Focus();
			}

			ILOGBullets bullets = (ILOGBullets)xiItem.Activity;
			mBulletBox = new BulletInputArea();
			mBulletBox.SetOverrideFont(xiOverrideFont);

			// location and size are relative to the parent, so find the parents scroll and positions?
			RectangleF actBarElement = xiSheet.GetActivityBounds(ApplicationStateManager.Instance.AppGraphics, xiItem);
			
			int rowIndex = xiSheet.GetRowIndex(xiItem.Resource);
			RectangleF rowBounds = ((GanttSheet)xiSheet).GetRowBounds(rowIndex);
			
			// Now, with the Activity box outside the bounds of the Row height...
			if (rowBounds.Height < actBarElement.Height)
			{
				// First off, incorrect height..
				actBarElement.Height = rowBounds.Height;
				
				// tell them not to show up above the actual row..
				actBarElement.Height -= (actBarElement.Top - rowBounds.Top);
				// One pixel is taken off so the row border stays visible.
				actBarElement.Height -= 1; // Border
			}

			// correct the width for these two cases
			if (rowBounds.Right < actBarElement.Right)
			{
				actBarElement.Width -= actBarElement.Right - rowBounds.Right;
			}
			// A bar that starts left of the view is cut at x = 0 so the editor stays on screen.
			if (actBarElement.Left < 0)
			{
				actBarElement.Width += actBarElement.Left;
				actBarElement.X = 0;
			}
			actBarElement.Width -= 2;

			mBulletBox.Size = Size.Ceiling(actBarElement.Size);
			mBulletBox.Location = Point.Ceiling(actBarElement.Location);
			mBulletBox.OnEditCompleted += new BulletInputArea.EditCompleted(BulletBox_EditCompleted);

			// attach resize event, gui may not show box otherwise
			xiSheet.Controls.Add(mBulletBox);
			// Parent is only set after the box is added to the sheet's controls, so the handler is
			// attached after the add.
			mBulletBox.Parent.Resize += new EventHandler(InputAreaParent_Resize);

			// attach the data
			mBulletBox.AttachBullets(bullets.BulletType, bullets.DataItem);
			mBulletBox.Refresh();
			
			// place the cursor according to the previous actions
			mBulletBox.PositionCursor(X, Y);

			// By changing the data set selection to data vending template or event, this
			// may be a little confusing later, I have made the data set selection to
			// the bullet type instead. This allows paste into other objects with more
			// context, but may make copy paste more limited.
			//
			ApplicationStateManager.Instance.SetCurrentSelection(eDataModelItemType.PPBullets, Guid.Empty);

			Trace.Write(eTraceLevel.METHOD, "Exit:  TimelineInputHelper.BeginBulletEdit");
		}

		/// <summary>
		/// Double mouse clicks to edit text in timeline objects, are processed here.
		/// At the end of this method call we no longer know about the type of object
		/// we have chosen to edit that text for, it's about cutting coupling...
		/// </summary>
		/// <param name="xiSheet">The schedule sheet getting the user input</param>
		/// <param name="xiItem">The item to edit</param>
		/// <param name="X">X position for the text box</param>
		/// <param name="Y">Y position for the text box</param>
		public void BeginTextEdit(ScheduleSheet xiSheet, ILOGTimelineEntry xiItem, int X, int Y, bool xiSelectAllText)
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: TimelineInputHelper.BeginTextEdit");

			if (xiItem.Activity is ILOGActivityGroup)
			{
				// Do not allow project process activity groups to be renamed
				IActivityGroupRO agData = ((ILOGActivityGroup)xiItem.Activity).DataItem as IActivityGroupRO;
				// Project process activity groups and groups with no data keep their names.
				if (agData == null || agData.Type == eActivityGroupType.ProjectProcessActivityGroup)
				{
					return;
				}
			}

			if (xiItem.LayoutInformation != null)
			{
				// The TimelineItem will be in ILOG coordinates,
				// and so here we capture only the height
				int height = xiSheet.Height;
				
				// The layout is cloned, so the editor can change its copy without moving the bar
				// drawn on the timeline.
				mInputBox = new TextInputArea((TalraBex.Utils.DrawItems.ItemDrawDetailsBase)xiItem.LayoutInformation.Clone(),
					xiItem,
					xiSheet,
					Point.Ceiling(xiItem.LayoutInformation.TextRectangle.Location),
					height);

				// Sanity check for control which we want to be parent of input area
				xiSheet.Controls.Add(mInputBox);

				// Place the cursor relative to the mouse
				mInputBox.SetCursorPosition(xiSheet.PointToScreen(new Point(X, Y)));

				//Bind to event handling for when the box loses focus and needs to be removed, etc
				mInputBox.OnEditCompleted += new TextInputArea.EditCompleted(InputBox_EditCompleted);

				// attach resize event, gui may not show box otherwise
				mInputBox.Parent.Resize += new EventHandler(InputAreaParent_Resize);

				mSource = xiSheet;

				//Focus the TextArea
				mInputBox.Focus();

				// Focusing can finish the edit and clear mInputBox, so it is checked again.
				if (xiSelectAllText && mInputBox != null)
				{
					mInputBox.SelectAllText();
				}
			}

			Trace.Write(eTraceLevel.METHOD, "Exit:  TimelineInputHelper.BeginTextEdit");
		}

		/// <summary>
		/// Spawn a popup window with a single or two date timer controls
		/// representing the date manipulation for the start and end dates
		/// of an AG, or the sole due date of a meeting or milestone
		/// </summary>
		/// <param name="xiSheet">Sheet to display the control on</param>
		/// <param name="xiItem">The reservation item to be displahy the control for</param>
		/// <param name="X">X position on which to display the new control</param>
		/// <param name="Y">Y position on which to display the new control</param>
		/// <param name="xiEditStartDate">Edit start date if true, else edit end date</param>
		protected void BeginDateEdit(ScheduleSheet xiSheet, ILOGTimelineEntry xiItem, int X, int Y, bool xiEditStartDate, eTimelineViewMode xiTimelineMode)
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: TimelineInputHelper.BeginDateEdit()");
			DataObjectDatesPopup popup = null;

			if (xiItem.Activity is ILOGEvent)
			{
				popup = new DataObjectDatesPopup(xiItem,
					new DataObjectDatesPopup.TimelineCallBackEvent(this.EventChangeDate));
				popup.DialogueMode = DataObjectDatesPopup.eDialogueMode.TimelineEvent;
			}
			else if (xiItem.Activity is ILOGActivityGroup)
			{
				if (xiEditStartDate)
				{
					popup = new DataObjectDatesPopup(xiItem,
						new DataObjectDatesPopup.TimelineCallBackActivityGroup(this.AGChangeDates), xiTimelineMode);
					popup.DialogueMode = DataObjectDatesPopup.eDialogueMode.TimelineActivityGroupStartDate;
				}
				else
				{
					popup = new DataObjectDatesPopup(xiItem,
						new DataObjectDatesPopup.TimelineCallBackActivityGroup(this.AGChangeDates), xiTimelineMode);
					popup.DialogueMode = DataObjectDatesPopup.eDialogueMode.TimelineActivityGroupEndDate;
				}
			}

			if (popup != null)
			{
				popup.Location = xiSheet.PointToScreen(new Point(X, Y));
				popup.Show();
			}

			Trace.Write(eTraceLevel.METHOD, "Exit : TimelineInputHelper.BeginDateEdit()");
		}
		/// <summary>
		/// Handle a due date change made to a meeting or milestone in the dates popup.
		/// </summary>
		/// <param name="xiNewDate">The new due date</param>
		/// <param name="xiEntry">The timeline entry holding the reservation for the event</param>
		private void EventChangeDate(DateTime xiNewDate, ILOGTimelineEntry xiEntry)
		{
			// Raise event to notify user that we are changing the data model
			DataUpdateStarted(this, new EventArgs());

			// Update the database if necessary here to new date
			((ILOGEvent)xiEntry.Activity).DueDate = xiNewDate;

			// Let main app update the database
			DataUpdateFinished(this, new EventArgs());
		}

		/// <summary>
		/// Handle date changes to activity groups triggered by whether or not
		/// the activity group start date has been changed, or the end date
		/// for the activity group's time range.
		/// </summary>
		/// <param name="xiStartDate">The new start date to move the activity group to</param>
		/// <param name="xiEndDate">The new end date to move the activity group to</param>
		/// <param name="xiEntry">The timeline entry holding the reservation for the activity group</param>
		public void AGChangeDates(DateTime xiStartDate, DateTime xiEndDate, ILOGTimelineEntry xiEntry, eTimelineViewMode xiTimelineMode)
		{
			// Raise event to notify user that we are changing the data model
			DataUpdateStarted(this, new EventArgs());

			// Update the database if necessary here to new date
			int rowsAdded = 0;
			// Whole dates are used, and the end runs to the last millisecond of the chosen end
			// day.
			ChangeItemPosition(xiEntry, xiStartDate.Date, xiEndDate.Date.AddDays(1).AddMilliseconds(-1),
				(ILOGTimelineRow)xiEntry.Resource, true, !((xiTimelineMode & eTimelineViewMode.ActivityGroupReviewMode) == 0), new System.Collections.Hashtable(), ref rowsAdded);

			//If we have added rows here, try to remove them from the end of the first page
			if (rowsAdded > 0 && mPageNumber == 1)
			{
				RemoveFirstPageRows(xiEntry.GanttModel, rowsAdded);
			}

			// Let main app update the database
			DataUpdateFinished(this, new EventArgs());
		}

		/// <summary>
		/// Change the position (start and end date parameters) of the ILOG timeline item that
		/// has been dragged and dropped. Repositions the item onto the current click delta, and
		/// onto the row that has just previously been synchronised to the drop event.
		/// </summary>
		/// <param name="xiItem">The timeline item to move</param>
		/// <param name="xiStartDate">The new start date for the item</param>
		/// <param name="xiEndDate">The new date to move the item to</param>
		/// <param name="xiRowTarget">The new (possibly synchronised) row target for the item</param>
		/// <remarks>
		/// If a positional move involves collisions with other activity groups the timeline will shift the
		/// item down below the collision and then ask the user if they would prefer to create a new galaxy
		/// on a new page. If the activity groups are shifted onto a new first page the changes will be reflected
		/// at the next spot of Normal ApplicationStateManager.Instance.
		/// </remarks>
		protected void ChangeItemPosition(
			ILOGTimelineEntry xiItem,
			DateTime xiStartDate,
			DateTime xiEndDate,
			ILOGTimelineRow xiRowTarget,
			bool xiCheckForOverlap,
			bool xiCheckBaseline,
			System.Collections.Hashtable xiItemsToIgnore,
			ref int xiRowsToDelete)
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: TimelineInputHelper.ChangeItemPosition");

			// Ensure that collision is off (overlapping ag's) if the user has chosen
			// to review the new start date or the new end date.. or if overlaps
			// are default allowed
			bool allowOverlapOfBaseline = CustomSettings.Timeline.AllowBaselineOverlaps;

			ICollection reservationsAny = new ArrayList();
			// Shrinking the query by a minute at each end keeps bars that only touch this range at
			// a day boundary from being treated as overlaps, since end dates are stored one
			// millisecond before midnight.
			reservationsAny = xiRowTarget.GetReservations(new ILOG.Views.Gantt.DateTimeInterval(xiStartDate.AddMinutes(1), xiEndDate.AddMinutes(-1)));
			
			ILOGTimelineRow oldRowTarget = xiRowTarget; // Record old row target.
			
			// get all the items reservations that are here already...
			// prepare new row
			bool overlapWithOther = false;

			// if we dragged or resized then we need to disgard the
			// results of this test if we would collide with outselves.
			if (xiCheckForOverlap && xiItem.Type == eTimelineItemType.ActivityGroup)
			{
				// We can only examine the reservations that would have otherwise
				// been visible on the row
				foreach (IReservation reservation in reservationsAny)
				{
					if (reservation.Activity is ILOGActivityGroup)
					{
						// An activity group that has a baseline does not collide with baseline
						// bars, so only non-baseline bars count for it; an item without a baseline
						// counts every activity group bar.
						if (!(((ILOGActivityGroup)xiItem.Activity).DataItem.BaselineStartDate > DateFormat.GlobalMinDate) ||
							!((ILOGActivityGroup)reservation.Activity).IsBaseline)
						{
							// Don't count ourselves as a overlapping item, because we move items ourselves.
							if (xiItemsToIgnore != null && reservation != xiItem && !xiItemsToIgnore.ContainsKey(((ILOGActivityGroup)reservation.Activity).DataItem) && xiItem.Type == eTimelineItemType.ActivityGroup)
							{
								overlapWithOther = true;
							}
						}
					}
				}
				// Check overlap of baseline
				if (xiCheckBaseline)
				{
					if (!allowOverlapOfBaseline)
					{
						IActivityGroupRO dataItem = ((ILOGActivityGroup)xiItem.Activity).DataItem;

						if (dataItem.BaselineStartDate > DateFormat.GlobalMinDate)
						{
							ICollection reservationsBaseline = xiRowTarget.GetReservations(
								new ILOG.Views.Gantt.DateTimeInterval(
								dataItem.BaselineStartDate.AddMinutes(1),
								dataItem.BaselineEndDate.AddMinutes(-1)));
							foreach (IReservation reservation in reservationsBaseline)
							{
								if (!(reservation.Activity is ILOGActivityGroup) ||
									((ILOGActivityGroup)reservation.Activity).IsBaseline)
								{
									// Don't count ourselves as a overlapping item, because we move items ourselves.
									if (reservation != xiItem && !xiItemsToIgnore.ContainsKey(((ITimelineItem)reservation.Activity).DataItem) && xiItem.Type == eTimelineItemType.ActivityGroup)
									{
										overlapWithOther = true;
									}
								}
							}
						}
					}
				}

				// Create a new row under the current one to hold the overlapping AG.

				// find the index of the row to insert the new one at.
				int attachIndex = xiItem.GanttModel.Resources.IndexOf(xiRowTarget);
				
				// if we are overlapping with an item on the page, need to redraw
				if (overlapWithOther)
				{
					//If we have added rows here, try to remove them from the end of the first page
					if (mPageNumber == 1)
					{
						// Each overlap on the first page adds one row, and the caller later tries
						// to take the same number of empty rows off the end of that page.
						xiRowsToDelete = xiRowsToDelete + 1;
					}
					// we want to create a new row and move the ag onto it
					xiRowTarget = (ILOGTimelineRow)xiItem.GanttModel.NewResource();
					xiRowTarget.RowType = oldRowTarget.RowType;
					// A sort order one above the old row places the new row next to it when rows
					// are sorted by sort order.
					xiRowTarget.SortOrder = oldRowTarget.SortOrder + 1;
					xiRowTarget.InDataModel = false;
					
					// insert the new row before the old one, so user thinks he is moving down a row.
					xiItem.GanttModel.Resources.Insert(attachIndex, xiRowTarget);
				}
			}

			// Handle move to neighbouring row if necessary
			if (xiItem.Resource != xiRowTarget)
			{
				// An event moving inside the same galaxy keeps its reservation and only has its
				// dates changed below; activity groups and events changing galaxy are detached and
				// re-added.
				if (xiItem.Type == eTimelineItemType.ActivityGroup ||
					((xiItem.Type == eTimelineItemType.Meeting ||
					xiItem.Type == eTimelineItemType.Milestone) &&
					xiItem.Resource.Parent != xiRowTarget.Parent))
				{
					//Manipulate the reservation to move it, then reperform the add
					IGanttModel reservationParent = xiItem.GanttModel;
					// The reservation is taken out of the model before its resource changes and
					// added back afterwards, so the model re-indexes it against the new row.
					xiItem.GanttModel.Reservations.Remove(xiItem);
					xiItem.Resource = xiRowTarget;

					// Update the row target here
					if (xiItem.Type == eTimelineItemType.ActivityGroup)
					{
						// perform api call to manipulate positions slightly more efficiently
						xiItem.Activity.TimeInterval = new ILOG.Views.Gantt.DateTimeInterval(xiStartDate, xiEndDate);
					}
					else
					{
						// Move the event as well, the timesapn delta may be negative or positive
						// identify the day difference in the start date and set the new position
						TimeSpan eventTimeSpan = xiStartDate.Subtract(((ILOGEvent)xiItem.Activity).StartTime);
						// Only whole days are applied; a span of 2 days 20 hours moves the due
						// date by 2 days.
						int dayDelta = eventTimeSpan.Days;
						((ILOGEvent)xiItem.Activity).DueDate = ((ILOGEvent)xiItem.Activity).DueDate.AddDays(dayDelta);
					}
					
					// Synchronise the activities positions to the rows new position
					reservationParent.Reservations.Add(xiItem);
					Trace.Write(eTraceLevel.METHOD, "Exit:  TimelineInputHelper.ChangeItemPosition");
					// The dates were already set on the moved reservation, so the normal date
					// update below must not run a second time.
					return; // no need to continue!
				}
			}
			
			// we are applying the normal position changes
			if (xiItem.Type == eTimelineItemType.ActivityGroup)
			{
				// perform api call to manipulate positions slightly more efficiently
				xiItem.Activity.TimeInterval = new ILOG.Views.Gantt.DateTimeInterval(xiStartDate, xiEndDate);
			}
			else
			{
				// identify the day difference in the start date and set the new position
				// note, this does not take times into account, and will only move
				// an event to within a single day difference of xiStartDate

				DateTime workingStartDate = xiStartDate.Date;
				DateTime compareDate = ((ILOGEvent)xiItem.Activity).StartTime;
				// Both sides are cut to the date, so times of day never change the delta; moving
				// from 14:00 on the 3rd to 09:00 on the 5th gives 2 days.
				TimeSpan eventTimeSpan = workingStartDate.Subtract(compareDate.Date);
				int dayDelta = eventTimeSpan.Days;
				((ILOGEvent)xiItem.Activity).DueDate = ((ILOGEvent)xiItem.Activity).DueDate.AddDays(dayDelta);
			}

			Trace.Write(eTraceLevel.METHOD, "Exit:  TimelineInputHelper.ChangeItemPosition");
		}

		/// <summary>
		/// This is a virtual method designed to be overridden by the subclass timeline input classes,
		/// as the AGRO feature requires this.
		/// </summary>
		/// <param name="xiSheet">The timeline page to check for a previously loaded activity group arrangement</param>
		/// <param name="xiPosition">The position to check</param>
		/// <returns>A boolean value indicating whether or not the mouse can drop at this point, default is false</returns>
		public virtual bool CanAcceptItemAtPosition(ScheduleSheet xiSheet, Point xiPosition)
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: TimelineInputHelper.CanAcceptItemAtPosition()");

			bool retVal = false;
			if (ApplicationStateManager.Instance.CurrentMode == eApplicationMode.AddWithDrag)
			{
				ILOGTimelineRow row = GetTimelineRow(xiSheet, xiPosition.X, xiPosition.Y);

				// if reading from outside the galaxy, mouse may not be contained over ay rows, so check
				// to see if the mouse is above the top row bounds
				if (row == null)
				{
					// Check for above galaxy gutter row
					row = GutterRowAbovePoint(xiSheet, xiPosition);
				}

				ILOGTimelineEntry item = GetTimelineItem(xiSheet, xiPosition.X, xiPosition.Y);
				if (row != null && row.CanAcceptItem(ApplicationStateManager.Instance.CurrentAddObjectType, item, false))
				{
					retVal = true;
				}
			}

			Trace.Write(eTraceLevel.METHOD, "Exit : TimelineInputHelper.CanAcceptItemAtPosition()");
			return retVal;
		}

		/// <summary>
		/// Determine the eCursorType from the current point supplied as xiPoint
		/// </summary>
		/// <param name="xiSheet">The sheet on which the cursor type is to be set</param>
		/// <param name="xiPosition">The point at which to determine the cursor type</param>
		/// <returns>The appropriate cursor type for the point at hand
		/// or Standard if no control type was found</returns>
		public virtual eCursorType CursorTypeFromPosition(ScheduleSheet xiSheet, Point xiPosition)
		{
			// Change the cursors dependant upon what we are processing
			eCursorType mCursorType = eCursorType.Standard;

			// We need to discover which item we are hovering over, so we
			// need to gather the timeline items at the current point
			switch (mCurrentAction)
			{
				case eTimelineAction.DragAndDropStart:
					mCursorType = eCursorType.Move;
					break;
				case eTimelineAction.EditText:
					mCursorType = eCursorType.Text;
					break;
				case eTimelineAction.ResizeE:
					mCursorType = eCursorType.ResizeE;
					break;
				case eTimelineAction.ResizeW:
					mCursorType = eCursorType.ResizeW;
					break;
				case eTimelineAction.None:
					// We need to perform our own hittest here, as the GanttSheet
					// on focus will perform it's own mouse down events in a loop
					ILOGTimelineEntry entry = GetTimelineItem(xiSheet, xiPosition.X, xiPosition.Y);
					if (entry == null)
					{
						// Nothing under the mouse in normal or renaming mode keeps
						// the standard cursor
						if (ApplicationStateManager.Instance.CurrentMode == eApplicationMode.Normal ||
							ApplicationStateManager.Instance.CurrentMode == eApplicationMode.RenamingActivityGroup)
						{
							mCursorType = eCursorType.Standard;
							break;
						}
					}

					if (ApplicationStateManager.Instance.CurrentMode ==
						eApplicationMode.RenamingActivityGroup)
					{
						xiSheet.Cursor = ApplicationStateManager.Instance.ActiveCursor;
					}
					else if (ApplicationStateManager.Instance.CurrentMode != eApplicationMode.Normal)
					{
						// Discover whether or not we are over an object that would accept an event
						// based on the row type we have landed over. Since we are ignoring gutter rows
						// the only substitute in here would be the regular activity grp or activity sub rows.
						//
						ILOGTimelineRow row = GetTimelineRow(xiSheet, xiPosition.X, xiPosition.Y);
						ILOGTimelineEntry dropItem = GetTimelineItem(xiSheet, xiPosition.X, xiPosition.Y);
						if (row != null && row.CanAcceptItem(ApplicationStateManager.Instance.CurrentAddObjectType, dropItem, false))
						{
							xiSheet.Cursor = ApplicationStateManager.Instance.ActiveCursor;
						}
						else
						{
							xiSheet.Cursor = ApplicationStateManager.Instance.ActiveNoCursor;
						}
					}
					else
					{
						RectangleF actBarBounds = GetTimelineItemBounds(xiSheet, entry);
						ITimelineItem selectedItem = entry.Activity as ITimelineItem;

						// can't resize a baseline item
						if (selectedItem is ILOGActivityGroup && ((ILOGActivityGroup)selectedItem).IsBaseline)
						{
							xiSheet.Cursor = ApplicationStateManager.Instance.ActiveCursor;
						}
						// as above
						else if (selectedItem is ILOGEvent && ((ILOGEvent)selectedItem).IsBaseline)
						{
							xiSheet.Cursor = ApplicationStateManager.Instance.ActiveCursor;
						}
						// otherwise work out what's going on...
						else
						{
							switch (entry.GetItemHandleType(actBarBounds, new PointF(xiPosition.X, xiPosition.Y)))
							{
								case eTimelineItemArea.Null:
								case eTimelineItemArea.OutsideBounds:
									xiSheet.Cursor = ApplicationStateManager.Instance.ActiveCursor;
									break;
								case eTimelineItemArea.DragDropHandle:
									mCursorType = eCursorType.Move;
									break;
								case eTimelineItemArea.ResizeHandleE:
									mCursorType = eCursorType.ResizeE;
									break;
								case eTimelineItemArea.ResizeHandleW:
									mCursorType = eCursorType.ResizeW;
									break;
								case eTimelineItemArea.TextArea:
									mCursorType = eCursorType.Text;
									break;
								case eTimelineItemArea.DateRectangle:
								case eTimelineItemArea.StartDateRectangle:
								case eTimelineItemArea.EndDateRectangle:
									mCursorType = eCursorType.DateRectangle;
									break;
							}
						}
					}
					break;
			}

			return mCursorType;
		}

		/// <summary>
		/// Return the number of rows that should be considered the difference between two
		/// selected TimelineEntities when dragging and dropping several selevcted Activity Groups.
		/// </summary>
		/// <param name="xiSheet">ScheduleSheet Object</param>
		/// <param name="xiStartPosition">X and Y point where the drag began</param>
		/// <param name="xiCurrentPosition">X and Y point of the current mouse position</param>
		/// <returns>An integer indicating the row delta (signed positive if downwards)</returns>
		public int ActivityRowDelta(ScheduleSheet xiSheet, Point xiStartPosition, Point xiCurrentPosition)
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: TimelineInputHelper.ActivityRowDelta()");
			
			// int.MinValue means one of the points is not inside a galaxy.
			int delta = int.MinValue;

			// Find the activity group subrow for the start position
			int startRow = xiSheet.HitTest(xiStartPosition).Row;
			// This call's result is not used.
			xiSheet.GetResourceAt(startRow);
			int startActGroupRowIndex = -1;
			for (int index = startRow; index >= 0; index--)
			{
				ILOGTimelineRow row = xiSheet.GetResourceAt(index) as ILOGTimelineRow;
				// GetResourceAt can return a non-row, and this line would then fail on the null.
				if (row.RowType == eILOGTimelineRowType.ActivityGroupRow)
				{
					startActGroupRowIndex = index;
					break;
				}
			}

			// Find the activity group row for the mouse position
			int nowRow = xiSheet.HitTest(xiCurrentPosition).Row;
			xiSheet.GetResourceAt(startRow);
			int nowActGroupRowIndex = -1;
			for (int index = nowRow; index >= 0; index--)
			{
				ILOGTimelineRow row = xiSheet.GetResourceAt(index) as ILOGTimelineRow;
				if (row.RowType == eILOGTimelineRowType.ActivityGroupRow)
				{
					nowActGroupRowIndex = index;
					break;
				}
			}

			// Make sure we got an act group from both places!
			if (nowActGroupRowIndex >= 0 && startActGroupRowIndex >= 0)
			{
				// Counts galaxy rows between the two galaxy heads; going from index 2 to 7 over
				// heads at 2 and 5 gives 2.
				int lowerBound = ((nowActGroupRowIndex <= startActGroupRowIndex) ? nowActGroupRowIndex : startActGroupRowIndex);
				int upperBound = ((nowActGroupRowIndex <= startActGroupRowIndex) ? startActGroupRowIndex : nowActGroupRowIndex);
				int checkerNum = 0;

				// Loop between the two and count the amount of activity group rows
				for (int index = lowerBound; index < upperBound; index++)
				{
					ILOGTimelineRow row = xiSheet.GetResourceAt(index) as ILOGTimelineRow;
					if (row != null && row.RowType == eILOGTimelineRowType.ActivityGroupRow)
					{
						checkerNum++;
					}
				}

				// negative if moving upwards past start row
				if (nowActGroupRowIndex < startActGroupRowIndex)
				{
					// An upward move gives a negative count.
					checkerNum = -checkerNum;
				}

				delta = checkerNum;
			}

			Trace.Write(eTraceLevel.METHOD, "Exit: TimelineInputHelper.ActivityRowDelta()");
			return delta;
		}

		/// <summary>
		/// Return the index of the calculated ActivityGroup row
		/// </summary>
		/// <param name="xiSheet">The sheet representing the ActivityGroup rows</param>
		/// <param name="xiPosition">The position of the cursor to test for</param>
		/// <returns>-1 if none found, otherwise an index position of the ActivityGroup row</returns>
		protected int ActivityGroupRowIndexFromCursor(ScheduleSheet xiSheet, Point xiPosition)
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: TimelineInputHelper.ActivityGroupRowIndexFromCursor()");
			
			int retVal = -1;
			
			// Get the current cursor row position
			int actualRow = xiSheet.HitTest(xiPosition).Row;
			if (actualRow != -1)
			{
				ILOGTimelineRow row = xiSheet.GetResourceAt(actualRow) as ILOGTimelineRow;

				// if it is a regular activity group return, else see if it is a child of one
				if (row != null)
				{
					// if it is an activity group row, or the gutter row, return the value
					if (row.RowType == eILOGTimelineRowType.ActivityGroupRow ||
						row.RowType == eILOGTimelineRowType.GutterRow)
					{
						retVal = xiSheet.GetRowIndex(row);
					}
					else if ((row.Parent != null))
					{
						ILOGTimelineRow parent = row.Parent as ILOGTimelineRow;
						if (parent != null && parent.RowType == eILOGTimelineRowType.ActivityGroupRow)
						{
							// A sub row reports the index of its parent galaxy row so events and
							// groups line up.
							retVal = xiSheet.GetRowIndex((ILOGTimelineRow)row.Parent);
						}
					}
				}
			}

			Trace.Write(eTraceLevel.METHOD, "Exit: TimelineInputHelper.ActivityGroupRowIndexFromCursor()");
			return retVal;
		}

		/// <summary>
		/// According to the row type passed in, discover if the cursor sits directly over such a row and if so
		/// return that row index, else return -1.
		/// </summary>
		/// <param name="xiSheet">The schedule sheet to query for the rows index</param>
		/// <param name="xiPosition">The position of the cursor for comparison</param>
		/// <param name="xiType">The type of row being searched for</param>
		/// <returns>An integer index for use with drawing graphics on the ScheduleSheet</returns>
		protected int RowIndexForOutlineOfSingleEvent(ScheduleSheet xiSheet, Point xiPosition, eILOGTimelineRowType xiType)
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: TimelineInputHelper.RowIndexForOutlineOfSingleEvent()");
			
			int retVal = -1;
			
			// the row we are dragging the item to is either an activity group
			// or an event row in the chosen parent, we want to bounce to the
			// event row bounds - only an single event drag will really do this.
			ILOGTimelineRow row = GetTimelineRow(xiSheet, xiPosition);

			// if we are not dragging the item back into the parent group, test
			// to see if the row under the cursor represents an activity group
			ILOGActivityGroup agGrp = null;
			ILOGTimelineEntry entry = GetTimelineItem(xiSheet, xiPosition.X, xiPosition.Y);
			if (entry != null && entry.Activity != null)
			{
				if (entry.Activity is ILOGActivityGroup)
				{
					agGrp = entry.Activity as ILOGActivityGroup;
				}
			}

			// If we have an activity group, show the events place holder
			// unless we are writing to the gutter row...
			if (agGrp != null)
			{
				// Over an activity group bar, the outline uses that row whatever row type is asked
				// for.
				retVal = xiSheet.GetRowIndex(row);
			}
			else if (row != null)
			{
				// Otherwise, we are directting drop at specific activity sub row
				if (row.RowType == xiType)
				{
					retVal = xiSheet.GetRowIndex(row);
				}
			}

			Trace.Write(eTraceLevel.METHOD, "Exit: TimelineInputHelper.RowIndexForOutlineOfSingleEvent()");
			return retVal;
		}

		/// <summary>
		/// Check results of offset calcluation on the current selection, we only want to view ActivityGroups if
		/// we are dragging ActivityGroups and the same for events.. this method calculated the correct row if
		/// one exists and returns its index.
		/// </summary>
		/// <param name="xiSheet">The schedule sheet to search for the row under the cursor</param>
		/// <param name="xiCurrentPosition">The position of the mouse</param>
		/// <param name="xiDelta">The deviation from this position, allowing an index calculation even if no rows exist at the moment</param>
		/// <returns>An integer index for use with drawing graphics on the ScheduleSheet</returns>
		protected int RowIndexForMultipleSelectionItem(ScheduleSheet xiSheet, Point xiCurrentPosition, int xiDelta, eILOGTimelineRowType xiType)
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: TimelineInputHelper.RowForMultipleSelectionItem()");
			
			int lRowIndex = -1;
			
			// If we have several activity groups then handle in the same way as an
			// event would be handled when placed above an existing activity group
			ILOGActivityGroup agGrp = null;
			ILOGTimelineEntry entry = GetTimelineItem(xiSheet, xiCurrentPosition.X, xiCurrentPosition.Y);
			if (entry != null && entry.Activity != null)
			{
				if (entry.Activity is ILOGActivityGroup)
				{
					agGrp = entry.Activity as ILOGActivityGroup;
				}
			}
			
			int rowIndex = ActivityGroupRowIndexFromCursor(xiSheet, xiCurrentPosition);
			if (rowIndex != -1)
			{
				// Using the row delta as an absolute positional delta
				// and using the current mouse point to discover which
				// activity group the cursor is in..
				IResourceCollection resources = xiSheet.GanttModel.Resources;
				int baseIndex = resources.IndexOf(xiSheet.GetResourceAt(rowIndex));

				ILOGTimelineRow rowRepresentingDelta = null;

				int actualRowDelta = baseIndex + xiDelta;
				// An offset that lands outside the collection gives no row, so no outline is
				// drawn.
				if (actualRowDelta >= 0 && actualRowDelta < resources.Count)
				{
					rowRepresentingDelta = resources[actualRowDelta] as ILOGTimelineRow;
					if (rowRepresentingDelta != null &&
					   rowRepresentingDelta.RowType != eILOGTimelineRowType.ActivityGroupRow &&
					   rowRepresentingDelta.RowType != eILOGTimelineRowType.GutterRow)
					{
						rowRepresentingDelta = null;
					}
				}

				//Now we have extracted the activity group row, either return it's
				//index, or return the next event sub row
				if (rowRepresentingDelta != null)
				{
					// if we are dragging over an event, and rowindex found was an event row
					// return the index of the agrow, else return the rowindex on the actual 
					// event row
					if (agGrp != null)
					{
						lRowIndex = xiSheet.GetRowIndex(rowRepresentingDelta);
					}
					else
					{
						// Dragging several activity groups..
						if (xiType == eILOGTimelineRowType.ActivityGroupRow)
						{
							lRowIndex = xiSheet.GetRowIndex(rowRepresentingDelta);
						}
						else if (xiType == eILOGTimelineRowType.MeetingRow ||
							xiType == eILOGTimelineRowType.MilestoneRow)
						{
							// Cycle the child resoures for the correct event sub row
							foreach (ILOGTimelineRow subRow in rowRepresentingDelta.ChildResources)
							{
								if (subRow.RowType == xiType)
								{
									lRowIndex = xiSheet.GetRowIndex(subRow);
									break;
								}
							}

						}
					}
				}
			}
			else
			{
				// Dragging we may be over an activity group sub row, if we are, get that index
				ILOGTimelineRow currentRow = GetTimelineRow(xiSheet, xiCurrentPosition); // get the row under the cursor
				// Outside any galaxy, only a project process row of the right type with no offset
				// can show an outline.
				if (currentRow != null &&
					currentRow.ProjectProcessRow &&
					xiDelta == 0 &&
					currentRow.RowType == xiType)
				{
					lRowIndex = xiSheet.GetRowIndex(currentRow);
				}
			}

			Trace.Write(eTraceLevel.METHOD, "Exit: TimelineInputHelper.RowForMultipleSelectionItem()");
			return lRowIndex;
		}

		/// <summary>
		/// This method determines whether a graphic should be drawn to aid the user identify
		/// where their items are going to be dropped onto. The graphic is designed to be
		/// hooked into the DrawTimelineItem complete method for the sheet.
		/// </summary>
		/// <remarks>
		/// Theory of Operation:
		/// Default behaviour is to return the row associated with the activity group (the position adjusted ons).
		/// If we are dragging an event, the method takes note of the supplied data and any parent information
		/// such that the ands drag and drop points line up appropriately. If the event has a parent, and the
		/// parents row index differs that on the Activity Group row, it is not displayed.
		/// </remarks>
		/// <param name="xiSheet">The ScheduleSheet representing the drawable timeline</param>
		/// <param name="xiGraphics">The graphics object</param>
		/// <param name="xiDragData">The item we are dragging</param>
		/// <param name="X">The current drag X position</param>
		/// <param name="Y">The current drag Y position</param>
		public void DrawDragAndDropGraphic(ScheduleSheet xiSheet, Graphics xiGraphics, IProjectDataObjectBaseRO[] xiDragData, int X, int Y)
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: TimelineInputHelper.DrawDragAndDropGraphic");

			bool isDragOffset = false;
			bool isSingleDragData = false;

			TimeSpan changeSpan = TimeSpan.MinValue;

			// Calculate day drop delta
			DateTime clickStart = xiSheet.GetTime(X);
			Hashtable dragDeltas = DragDropManager.Instance.TimelineRowDeltaData;
			Hashtable dragData = DragDropManager.Instance.TimelineRowIndexData;

			// New logic
			DateTime timeChange = DragDropManager.Instance.TimelineDragDate;
			// TimelineDragDate is only used once it is set past the global minimum date; before
			// that changeSpan stays at its MinValue marker.
			if (timeChange > DateFormat.GlobalMinDate)
			{
				// This handles moving highlighted multiple galaxies
				changeSpan = clickStart.Date - timeChange.Date;
			}

			// This will only be false when we have clicked on an empty point,
			// or have been dragging an object around already, drops off the map!
			if (mCurrentActionStart == PointF.Empty)
			{
				isDragOffset = false;
			}
			else
			{
				// Determine the type of move we will be dealing with?
				// if it is within the same row we don't demonstrate the relative move
				if (ActivityGroupRowIndexFromCursor(xiSheet, new Point(X, Y)) ==
					ActivityGroupRowIndexFromCursor(xiSheet, Point.Round(mCurrentActionStart)))
				{
					isDragOffset = true;
				}
			}

			// If we are dragging a single activity group, and hovering over an existing event,
			// all this behaviour is overridden by an offset that allows the first act group
			// to be dropped onto which ever event has been clicked on (if an event is dragged)
			// or which ever activity group has been dragged (if it's an activity group).
			//
			if (xiDragData.Length == 1)
			{
				isSingleDragData = true;
			}

			foreach (IProjectDataObjectBaseRO dataItem in xiDragData)
			{
				// From those situations we can define our calculations...
				int actualRowNumber = -1;
				if (isSingleDragData)
				{
					if (dataItem is IEventRO && ((IEventRO)dataItem).EventType == eEventType.Meeting)
					{
						actualRowNumber = RowIndexForOutlineOfSingleEvent(xiSheet, new Point(X, Y), eILOGTimelineRowType.MeetingRow);
					}
					else if (dataItem is IEventRO && ((IEventRO)dataItem).EventType == eEventType.Milestone)
					{
						actualRowNumber = RowIndexForOutlineOfSingleEvent(xiSheet, new Point(X, Y), eILOGTimelineRowType.MilestoneRow);
					}
					else if (dataItem is IActivityGroupRO)
					{
						actualRowNumber = ActivityGroupRowIndexFromCursor(xiSheet, new Point(X, Y));
					}
				}
				else
				{
					if (isDragOffset)
					{
						// If this is a multiple selection indulge it and don't check off behaviour
						// for encompassed galaxies vs different galaxies..
						actualRowNumber = (int)dragData[dataItem];
					}
					else
					{
						// Using the row delta as an absolute positional delta
						// and using the current mouse point to discover which
						// activity group the cursor is in..
						int rowOffset = (int)dragDeltas[dataItem];

						if (dataItem is IEventRO && ((IEventRO)dataItem).EventType == eEventType.Meeting)
						{
							actualRowNumber = RowIndexForMultipleSelectionItem(xiSheet, new Point(X, Y), 0, eILOGTimelineRowType.MeetingRow);
						}
						else if (dataItem is IEventRO && ((IEventRO)dataItem).EventType == eEventType.Milestone)
						{
							actualRowNumber = RowIndexForMultipleSelectionItem(xiSheet, new Point(X, Y), 0, eILOGTimelineRowType.MilestoneRow);
						}
						else if (dataItem is IActivityGroupRO)
						{
							actualRowNumber = RowIndexForMultipleSelectionItem(xiSheet, new Point(X, Y), rowOffset, eILOGTimelineRowType.ActivityGroupRow);
						}
					}
				}

				// Redraw the grid if necessary
				if (actualRowNumber != -1)
				{
					xiSheet.InvalidateRow(actualRowNumber);

					// the activity's we are using for the outline to be drawn
					DateTime mStart = DateTime.MinValue;
					DateTime mEnd = DateTime.MinValue;
					DateTime startDate = xiSheet.GetTime(X).Date;

					if (dataItem is IActivityGroupRO)
					{
						IActivityGroupRO activity = (IActivityGroupRO)dataItem;
						mStart = activity.StartDate;
						// A group with no duration is drawn one tenth of the visible days long, as
						// PerformAdd sizes new default groups.
						if (activity.Duration == 0)
						{
							DateTime tempStartDate = mStart.AddDays((xiSheet).VisibleDuration.Days * .1f);
							DateTime tempEndDate = tempStartDate.AddMilliseconds(-1);
							mEnd = tempEndDate.Date;
						}
						else
						{
							mEnd = activity.EndDate;
						}
					}
					else if (dataItem is IEventRO && changeSpan != TimeSpan.MinValue)
					{
						IEventRO evt = (IEventRO)dataItem;
						ILOG.Views.Gantt.DateTimeInterval times = mDataSetHelper.EventTimelineDates(evt.DueDate, evt.EventType);
						mStart = times.Start;
						mEnd = times.End;
						startDate = evt.DueDate;
					}
					else if (dataItem is IEventRO)
					{
						IEventRO evt = (IEventRO)dataItem;
						startDate = xiSheet.GetTime(X).Date;
						ILOG.Views.Gantt.DateTimeInterval times = mDataSetHelper.EventTimelineDates(startDate, evt.EventType);
						mStart = times.Start;
						mEnd = times.End;
					}

					// First set start and end dates to current
					DateTime outlineStart = DateTime.MinValue;
					DateTime outlineEnd = DateTime.MinValue;

					// Then reset carefully using the information available
					if (changeSpan != TimeSpan.MinValue)
					{
						// single selection
						outlineStart = mStart.Add(changeSpan);
						outlineEnd = outlineStart.Add(mEnd - mStart);
						startDate += changeSpan; // write this out to outline drawn text
					}
					else if (dataItem is IActivityGroupRO)
					{
						// multiple selection
						DateTime clickForAGStart = xiSheet.GetTime(X);

						//Date part only
						outlineStart = clickForAGStart.Date + (mStart - mStart.Date);
						// The millisecond is taken off so the outline end falls inside the last
						// day.
						outlineEnd = outlineStart.Add(mEnd - mStart).AddMilliseconds(-1); // add a millisecond on to the activity group duration as this will be normalised later.
					}
					else if (dataItem is IEventRO)
					{
						outlineStart = mStart;
						outlineEnd = mEnd;
					}
					RectangleF outlineBar = new RectangleF(
							(float)xiSheet.GetLocation(outlineStart),
							xiSheet.GetRowPosition(actualRowNumber),
							(float)(xiSheet.GetLocation(outlineEnd) - xiSheet.GetLocation(outlineStart)),
							xiSheet.GetRowHeight(actualRowNumber));

					// The row we are working with returns named event rows above it,
					// so the top of the outline is moved below the previous row, and
					// the height is corrected if the row below is closer than the nominal.
					if (actualRowNumber > 0)
					{
						Rectangle previousRowBounds = xiSheet.GetRowBounds(actualRowNumber - 1);
						// The outline is kept from reaching into the row above.
						outlineBar.Y = Math.Max(outlineBar.Top, previousRowBounds.Bottom);
					}
					// Subset height of agRow, so agRow outlines don't bleed into other rows
					if (actualRowNumber < ((ILOG.Views.Windows.Forms.IRowController)xiSheet.RowController).RowCount - 1) // make sure we haven't dropped it on the last row
					{
						// difference between bottom of galaxy we are dragging over, and
						// the height of the outline rectangle. If the galaxy is smaller,
						// shrink the outline
						Rectangle nextRowBounds = xiSheet.GetRowBounds(actualRowNumber + 1);
						float lowerRowheight = nextRowBounds.Top - outlineBar.Bottom;
						// negative number by which to resize the outline
						if (lowerRowheight < 0)
						{
							outlineBar.Height += lowerRowheight;
						}
					}

					// Draw the outline according to the data type we are dragging
					outlineBar.Y += 1;
					outlineBar.Height -= 2;

					ItemDrawDetailsBase drawItem = null;
					if (dataItem is IActivityGroupRO)
					{
						drawItem = new ActivityGroupDetails(true);
						// Needs to be set BEFORE remaining event date poulating below
						drawItem.EndDate = outlineEnd;
					}
					else if (dataItem is IEventRO && ((IEventRO)dataItem).EventType == eEventType.Meeting)
					{
						drawItem = new MeetingDetails(true);
						// Allow this, only for G&D
						drawItem.OverrideSymbolScale(ResizeManager.GetSize(20));
						drawItem.ShowDates = mDataSetHelper.ShowMeetingDates;
						drawItem.EndDate = startDate;
					}
					else if (dataItem is IEventRO && ((IEventRO)dataItem).EventType == eEventType.Milestone)
					{
						drawItem = new MilestoneDetails(true);
						// Allow this, only for G&D
						drawItem.OverrideSymbolScale(ResizeManager.GetSize(20));
						drawItem.ShowDates = mDataSetHelper.ShowMilestoneDates;
						drawItem.EndDate = startDate;
					}

					if (changeSpan != TimeSpan.MinValue)
					{
						drawItem.ShowDelta = true;
						drawItem.Delta = changeSpan.Days;
						drawItem.DeltaPosition = eDeltaPosition.Above;
					}

					drawItem.Position = outlineBar.Location;
					drawItem.Bounds = outlineBar.Size;
					drawItem.DayWidth = (float)xiSheet.TimeLine.GetSizeOf(TimeSpan.FromDays(1));
					drawItem.StartDate = outlineStart;
					drawItem.DateFontSize = ResizeManager.GetSize(CustomSettings.Font.Timeline.EventDateSize);
					drawItem.DrawOutline(xiGraphics, outlineBar);
				}
			}

			Trace.Write(eTraceLevel.METHOD, "Exit:  TimelineInputHelper.DrawDragAndDropGraphic");
		}

		/// <summary>
		/// This method determines whether a graphic should be drawn to aid the user identify
		/// where the dates are going to be changed to. The graphic is designed to be
		/// hooked into the RenderItemCompleted method for the sheet and draw a rectangle of the activity group
		/// under the current mouse over drag.
		/// </summary>
		/// <param name="xiSheet">The ScheduleSheet representing the drawable timeline</param>
		/// <param name="xiGraphics">The graphics object</param>
		/// <param name="X">The current drag X position</param>
		/// <param name="Y">The current drag Y position</param>
		public void DrawResizeGraphic(ScheduleSheet xiSheet, Graphics xiGraphics, int X, int Y)
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: TimelineInputHelper.DrawResizeGraphic");
			foreach (object itemToResize in mSelectedItems)
			{
				// At this stage we have mCurrentAction as either:
				// ResizeE - (meaning we are dragging from the right point.
				// or ResizeW - we are dragging from the left point of the
				// activity group bar.

				ILOGTimelineEntry tEIteMToResize = itemToResize as ILOGTimelineEntry;
				if (tEIteMToResize != null && tEIteMToResize.Activity is ILOGActivityGroup)
				{
					// Ensure we get forced to change the current action
					RectangleF actBarBounds = (RectangleF)mActionTargetBounds[tEIteMToResize];
					if (actBarBounds.IsEmpty)
					{
						actBarBounds = GetTimelineItemBounds(xiSheet, tEIteMToResize);
						if (mActionTargetBounds.ContainsKey(tEIteMToResize))
						{
							mActionTargetBounds[tEIteMToResize] = actBarBounds;
						}
						else
						{
							mActionTargetBounds.Add(tEIteMToResize, actBarBounds);
						}
					}

					// Refresh the row
					xiSheet.InvalidateResource(tEIteMToResize.Resource);

					// Ensure we are working from a valid x position.
					int xposition = X;

					// When the drag started on another selected bar, this bar's edge moves by the
					// same pixel distance.
					if (!actBarBounds.Contains(mCurrentActionStart))
					{
						// the width of the bounds for the activity group the mouse down action started at
						if (mCurrentAction == eTimelineAction.ResizeW)
						{
							xposition = (int)actBarBounds.Left;
						}
						else
						{
							xposition = (int)actBarBounds.Right;
						}

						// Difference between the start of the group and the x position, to see
						// how far to the left we are.
						xposition += (X - (int)mCurrentActionStart.X);
					}

					// With these values calculate a floor adjusted timeline date from which we can obtain
					// an accurate representatoion of the difference between the start and end dates
					DateTime timelineValue = xiSheet.GetTime(xposition);									// get the time(pixel)
					// Snaps to the nearest midnight, so a time of 14:00 on the 8th snaps to the
					// 9th.
					if (timelineValue.Hour >= 12)
					{
						timelineValue = timelineValue.Date.AddDays(1);
					}
					else
					{
						timelineValue = timelineValue.Date;
					}
					xposition = (int)xiSheet.GetLocation(timelineValue);									// get the location in pixels of the adjusted date

					// Below as to match the outline rectangle to the move handle being used.
					((ActivityGroupDetails)tEIteMToResize.LayoutInformation).HighlightDates = false;
					if (tEIteMToResize.Activity is ILOGActivityGroup)
					{
						DateTime loadPoint;
						if (mCurrentAction == eTimelineAction.ResizeE)
						{
							loadPoint = tEIteMToResize.Activity.StartTime;
						}
						else
						{
							loadPoint = tEIteMToResize.Activity.EndTime;
						}

						// Calculate the days between those two spots.
						if (loadPoint >= timelineValue)
						{
							tEIteMToResize.LayoutInformation.StartDate = timelineValue;
							tEIteMToResize.LayoutInformation.EndDate = loadPoint;
							tEIteMToResize.LayoutInformation.DeltaPosition = eDeltaPosition.Below;
						}
						else
						{
							tEIteMToResize.LayoutInformation.StartDate = loadPoint;
							// The snapped date is the start of the next day, so the shown end is
							// the day before.
							tEIteMToResize.LayoutInformation.EndDate = timelineValue.AddDays(-1);
							tEIteMToResize.LayoutInformation.DeltaPosition = eDeltaPosition.Above;
						}

						// calculate the other part of the headerline
						TimeSpan datesInterval = tEIteMToResize.Activity.StartTime - tEIteMToResize.Activity.EndTime;
						TimeSpan datesInterval2 = tEIteMToResize.LayoutInformation.StartDate - tEIteMToResize.LayoutInformation.EndDate;
						// Delta is the change in days between the current span and the outline
						// span.
						int result = datesInterval.Days - datesInterval2.Days;
						tEIteMToResize.LayoutInformation.Delta = result;
						tEIteMToResize.LayoutInformation.ShowDelta = true;
					}

					// based on the value of the x location buondaries
					// must be adjusted to the location of the boundarly
					// now 
					actBarBounds.Height -= 3;
					if (mCurrentAction == eTimelineAction.ResizeE)
					{
						// Dragging the east edge past the west edge flips the outline to the left
						// of the bar.
						if (xposition > actBarBounds.Left)
						{
							actBarBounds.Width = xposition - actBarBounds.Left;
							tEIteMToResize.LayoutInformation.Bounds = actBarBounds.Size;
							tEIteMToResize.LayoutInformation.Position = actBarBounds.Location;
							tEIteMToResize.LayoutInformation.DrawOutline(xiGraphics, actBarBounds);
						}
						else
						{
							actBarBounds.Width = actBarBounds.Left - xposition;
							actBarBounds.X = xposition;
							tEIteMToResize.LayoutInformation.Bounds = actBarBounds.Size;
							tEIteMToResize.LayoutInformation.Position = actBarBounds.Location;
							tEIteMToResize.LayoutInformation.DrawOutline(xiGraphics, actBarBounds);
						}
					}
					else if (mCurrentAction == eTimelineAction.ResizeW)
					{
						// Dragging the west edge past the east edge flips the outline to the
						// right.
						if (xposition > actBarBounds.Right)
						{
							float lRightVal = actBarBounds.Right;
							actBarBounds.Width = xposition - lRightVal;
							actBarBounds.X = lRightVal;
							tEIteMToResize.LayoutInformation.Bounds = actBarBounds.Size;
							tEIteMToResize.LayoutInformation.Position = actBarBounds.Location;
							tEIteMToResize.LayoutInformation.DrawOutline(xiGraphics, actBarBounds);
						}
						else
						{
							actBarBounds.Width = actBarBounds.Right - xposition;
							actBarBounds.X = xposition;
							tEIteMToResize.LayoutInformation.Bounds = actBarBounds.Size;
							tEIteMToResize.LayoutInformation.Position = actBarBounds.Location;
							tEIteMToResize.LayoutInformation.DrawOutline(xiGraphics, actBarBounds);
						}
					}
				}
			}

			Trace.Write(eTraceLevel.METHOD, "Exit:  TimelineInputHelper.DrawResizeGraphic");
		}
		#endregion

		#region Selection Methods

		/// <summary>
		/// Add the passed in reference of a TimelineItem to the selected items if
		/// it is a ILOGActivityGroup instance.
		/// </summary>
		/// <param name="xiSheet">The ScheduleSheet that contains the item in question</param>
		/// <param name="xiItem">The item to try and select</param>
		public void SelectItem(ScheduleSheet xiSheet, ILOGTimelineEntry xiItem)
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: TimelineInputHelper.SelectItem()");
			if (xiItem == null)
			{
				return;
			}

			if (xiItem.Activity is ILOGActivityGroup)
			{
				// Baseline bars are never selected.
				if (((ILOGActivityGroup)xiItem.Activity).IsBaseline)
				{
					return;
				}
			}
			else if (xiItem.Activity is ILOGEvent)
			{
				if (((ILOGEvent)xiItem.Activity).IsBaseline)
				{
					return;
				}
			}

			// Check if the item is already selected.
			if (!mSelectedItems.Contains(xiItem))
			{
				// And select item
				xiItem.Selected = true;
				mSelectedItems.Add(xiItem);
				xiSheet.InvalidateResource(xiItem.Resource);
			}

			// Store the bounds of the selected item
			RectangleF bounds = GetTimelineItemBounds(xiSheet, xiItem);
			if (mActionTargetBounds.ContainsKey(xiItem))
			{
				mActionTargetBounds[xiItem] = bounds;
			}
			else
			{
				mActionTargetBounds.Add(xiItem, bounds);
			}

			if (SelectedItemHasChanged != null)
			{
				SelectedItemHasChanged(this, new EventArgs());
			}
			Trace.Write(eTraceLevel.METHOD, "Exit : TimelineInputHelper.SelectItem()");
		}

		/// <summary>
		/// Clear the current selection of the ScheduleSheet
		/// passed in
		/// </summary>
		/// <param name="xiSheet">The ScheduleSheet to search for the selected
		/// timeline entry within</param>
		public void ClearSelection(ScheduleSheet xiSheet, bool xiRaiseEvent)
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: TimelineInputHelper.ClearSelection");

			// Items are invalidated before the list is cleared, so they redraw as not selected.
			foreach (ILOGTimelineEntry itemToClear in mSelectedItems)
			{
				if (itemToClear != null)
				{
					itemToClear.Selected = false;
					xiSheet.InvalidateResource(itemToClear.Resource);
				}
			}

			mSelectedItems.Clear();
			mActionTargetBounds.Clear();

			if (SelectedItemHasChanged != null)
			{
				// Callers can clear the selection quietly, for example just before selecting a new
				// item.
				if (xiRaiseEvent)
				{
					SelectedItemHasChanged(this, new EventArgs());
				}
			}

			Trace.Write(eTraceLevel.METHOD, "Exit:  TimelineInputHelper.ClearSelection");
		}

		/// <summary>
		/// Mark and array of timeline entries as deselected.
		/// </summary>
		/// <param name="xiSheet">The schedule sheet to search through</param>
		/// <param name="xiEntries">The array of entries to search for and deselect</param>
		public void ClearSelection(ScheduleSheet xiSheet, ILOGTimelineEntry[] xiEntries)
		{
			Trace.Write(eTraceLevel.METHOD, "Entry:  TimelineInputHelper.ClearSelection");
			foreach (ILOGTimelineEntry entry in xiEntries)
			{
				if (mSelectedItems.Contains(entry))
				{
					mSelectedItems.Remove(entry);
					entry.Selected = false;
					xiSheet.InvalidateResource(entry.Resource);
				}
				// Bounds are dropped even for entries that were not in the selection list.
				if (mActionTargetBounds.Contains(entry))
				{
					mActionTargetBounds.Remove(entry);
				}
			}
			Trace.Write(eTraceLevel.METHOD, "Exit:  TimelineInputHelper.ClearSelection");
		}

		/// <summary>
		/// Refresh the current selection of timeline entries on the schedule sheet.
		/// </summary>
		/// <param name="xiSheet">The ScheduleSheet containing the entries</param>
		public void RefreshCurrentSelection(ScheduleSheet xiSheet)
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: TimelineInputHelper.RefreshCurrentSelection");
			foreach (ILOGTimelineEntry itemSelected in mSelectedItems)
			{
				if (itemSelected != null)
				{
					xiSheet.InvalidateResource(itemSelected.Resource);
				}
			}
			Trace.Write(eTraceLevel.METHOD, "Exit:  TimelineInputHelper.RefreshCurrentSelection");
		}

		/// <summary>
		/// Extract the currently selected items in either the Timeline or the bullet text
		/// editor and return them as a list of ITalraBexTimeline items.
		/// </summary>
		/// <returns>An array of current selected timeline items or null</returns>
		public IProjectDataObjectBaseRO[] CurrentDataSelection()
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: TimelineInputHelper.CurrentDataSelection");
			
			IProjectDataObjectBaseRO[] retVal = null;
			
			ArrayList agrSelected = new ArrayList();
			ArrayList evtSelected = new ArrayList();
			ArrayList bulSelected = new ArrayList();
			
			foreach (ILOGTimelineEntry entry in mSelectedItems)
			{
				if (entry.Activity is ILOGActivityGroup)
				{
					agrSelected.Add(((ILOGActivityGroup)entry.Activity).DataItem);
				}
				else if (entry.Activity is ILOGEvent)
				{
					evtSelected.Add(((ILOGEvent)entry.Activity).DataItem);
				}
			}

			// Find out whether we are editing bullets, and if so add the other bullet
			if (mBulletBox != null)
			{
				bulSelected.Add(mBulletBox.CurrentSelection);
			}
			
			// Remember data bound events are given events, before AG's and bullets,
			// however during drag and drop, we only want to drag AG's
			if (bulSelected.Count > 0)
			{
				retVal = new IProjectDataObjectBaseRO[bulSelected.Count];
				bulSelected.CopyTo(retVal);
			}
			else
			{
				// Test for existance of child events
				foreach (ActivityGroup group in agrSelected)
				{
					// Events under a selected group are removed, since they come along with the
					// group.
					for (int evtCounter = evtSelected.Count - 1; evtCounter >= 0; evtCounter--)
					{
						Event evt = evtSelected[evtCounter] as Event;
						if (group.Events.Contains(evt))
						{
							evtSelected.Remove(evt);
						}
					}
				}

				retVal = new IProjectDataObjectBaseRO[agrSelected.Count + evtSelected.Count];
				agrSelected.CopyTo(retVal, 0);
				// Activity groups come first in the result and events follow.
				evtSelected.CopyTo(retVal, agrSelected.Count);
			}

			Trace.Write(eTraceLevel.METHOD, "Entry: TimelineInputHelper.CurrentDataSelection");
			return retVal;
		}

		/// <summary>
		/// Overidden method that when called with the None option will defer to the input
		/// box in the bullet area. If the input box is not enabled, we don't do anything.
		/// </summary>
		/// <param name="xiMove">The type of move to perform, or None for a cut, copy, paste notification</param>
		/// <returns>The moved bullet, or null if no bullet edit is in progress</returns>
		public IBulletRO SortOrderMove(eMoveItem xiMove, out int lNewSortOrder)
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: TimeLineInputHelper.SortOrderMove()");
			IBulletRO retVal = null;
			lNewSortOrder = int.MinValue;
			if (mBulletBox != null)
			{
				retVal = mBulletBox.SortOrderMove(xiMove, out lNewSortOrder);
			}
			Trace.Write(eTraceLevel.METHOD, "Exit: TimeLineInputHelper.SortOrderMove()");
			return retVal;
		}

		/// <summary>
		/// Move the current selection of events and AG's left or right for 1 day
		/// </summary>
		public void MoveSelection(ScheduleSheet xiSheet, bool xiRight, bool xiAGDView)
		{
			// Setup move verification...
			int changeSpan = 1;
			if (!xiRight)
			{
				changeSpan = -1;
			}

			try
			{
				DataUpdateStarted(this, new EventArgs());

				// Perform activity group and event moving operations
				int rowToRemove = 0;

				// build up list of ag's that can be moved (ie within the timehorizon)
				// store over rows, as the ActivityRowDelta method
				// uses them to determine the index difference of the supplied
				// ag's and a primary ag on the sheet.
				//
				Hashtable extraTargets = new Hashtable();
				foreach (ILOGTimelineEntry entry in mSelectedItems)
				{
					ILOGTimelineRow row = entry.Resource as ILOGTimelineRow;
					if (entry != null && entry.Activity is ILOGActivityGroup)
					{
						// Skip this activity group if it is not in the visible time horizon.
						if (!(entry.Activity.StartTime < xiSheet.LastVisibleTime.AddDays(-1) &&
							entry.Activity.EndTime > xiSheet.FirstVisibleTime.AddDays(1)))
						{
							if ((entry.Activity.StartTime < xiSheet.LastVisibleTime.AddDays(-1) || xiRight) &&
								(entry.Activity.EndTime > xiSheet.FirstVisibleTime.AddDays(1) || !xiRight))
							{
								continue;
							}
						}

						// Every moving group goes into the ignore table so their overlap checks
						// skip each other.
						extraTargets.Add(((ILOGActivityGroup)entry.Activity).DataItem, row);
					}
				}

				// perform move
				foreach (ILOGTimelineEntry entry in mSelectedItems)
				{
					ILOGTimelineRow row = entry.Resource as ILOGTimelineRow;
					if (entry != null && 
						entry.Activity != null && 
						entry.Activity is ILOGActivityGroup && !xiAGDView)
					{
						ILOGActivityGroup itemToMove = entry.Activity as ILOGActivityGroup;
						IActivityGroupRO dataObject = ((ILOGActivityGroup)entry.Activity).DataItem;

						if (xiRight)
						{
							// item start must be earlier than last visible point
							if (dataObject.StartDate >= xiSheet.LastVisibleTime.AddDays(-1))
							{
								continue;
							}
						}
						if (!xiRight)
						{
							// item end must be later than first visible point
							if (dataObject.EndDate <= xiSheet.FirstVisibleTime.AddDays(1))
							{
								continue;
							}
						}

						// Child events move with the group by the same one day.
						itemToMove.MoveChildEvents = true;
						itemToMove.ChildEventMoveDelta = changeSpan;
						ChangeItemPosition(
							entry,
							dataObject.StartDate.AddDays(changeSpan),
							dataObject.EndDate.AddDays(changeSpan),
							row,
							true,
							true,
							extraTargets,
							ref rowToRemove);
					}
					else if (entry != null && 
						entry.Activity != null && 
						entry.Activity is ILOGEvent)
					{
						ILOGEvent itemToMove = entry.Activity as ILOGEvent;
						if (xiRight)
						{
							// item start must be earlier than last visible point
							if (itemToMove.DueDate >= xiSheet.LastVisibleTime.AddDays(-1))
							{
								continue;
							}
						}
						if (!xiRight)
						{
							// item end must be later than first visible point
							if (itemToMove.DueDate <= xiSheet.FirstVisibleTime)
							{
								continue;
							}
						}

						ChangeItemPosition(
							entry,
							((ILOGEvent)entry.Activity).StartTime.AddDays(changeSpan),
							((ILOGEvent)entry.Activity).EndTime.AddDays(changeSpan),
							row,
							true,
							true,
							null,
							ref rowToRemove);
					}
				}

				//If we have added rows here, try to remove them from the end of the first page
				if (rowToRemove > 0 && mPageNumber == 1)
				{
					RemoveFirstPageRows(xiSheet.GanttModel, rowToRemove);
				}
			}
			finally
			{
				DataUpdateFinished(this, new EventArgs());
			}
		}

		/// <summary>
		/// Delete all items in the current selection
		/// </summary>
		/// <param name="xiShowConfirmation">Whether or not to show the confirmation of the delete</param>
		public void DeleteSelection(ScheduleSheet xiSheet, bool xiShowConfirmation)
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: TimelineInputHelper.DeleteSelection");

			DataUpdateStarted(this, new EventArgs());
			bool executeDeletion = true;
			bool userAskedWhetherToDeleteExported = false;
			bool performDelete = false;

			foreach (ILOGTimelineEntry itemToDelete in mSelectedItems)
			{
				if (itemToDelete.Selected)
				{
					bool exported = false;
					bool allowActivityGroupDelete = true;
					if (itemToDelete.Activity is ILOGActivityGroup)
					{
						IActivityGroupRO group = ((ILOGActivityGroup)itemToDelete.Activity).DataItem;
						if (group != null)
						{
							// Any address the group start or end was sent to counts as exported.
							if ((group.AddressesEndExportedTo != null && group.AddressesEndExportedTo.Length > 0) ||
								(group.AddressesStartExportedTo != null && group.AddressesStartExportedTo.Length > 0))
							{
								exported = true;
							}
						}

						if (!exported)
						{
							foreach (IEventRO evt in group.Events)
							{
								if (evt != null && evt.AddressesExportedTo != null && evt.AddressesExportedTo.Length > 0)
								{
									exported = true;
									break;
								}
							}
						}

						// Project process activity groups are never deleted.
						if (group != null && group.Type == eActivityGroupType.PPActivityGroup)
						{
							allowActivityGroupDelete = false;
						}
					}
					else if (itemToDelete.Activity is ILOGEvent)
					{
						IEventRO evt = ((ILOGEvent)itemToDelete.Activity).DataItem;
						if (evt != null && evt.ExportedToOutlook)
						{
							exported = true;
						}
					}
					else if (itemToDelete.Activity is ILOGBullets)
					{
						// Deletion has no effect on bullets
						continue;
					}

					// Events and activity groups other than project process groups are deleted.
					if (allowActivityGroupDelete)
					{
						String captionString = StringCache.Instance.GetString("MessageBoxConfirmDeleteTextTag");
						String titleString = StringCache.Instance.GetString("MessageBoxConfirmDeleteCaptionTag");
						if (exported)
						{
							if (!userAskedWhetherToDeleteExported)
							{
								// The exported prompt is shown once and replaces the normal
								// confirmation for the rest of the selection.
								userAskedWhetherToDeleteExported = true;

								// Suppress the display of the existing deletion display
								// As it is superseded by the below
								xiShowConfirmation = false;

								// Set caption to the exported version
								titleString = StringCache.Instance["MessageBoxConfirmDeleteExportTag"];
								SuppressibleMessageBox message = new SuppressibleMessageBox(
									captionString,
									titleString,
									MessageBoxButtons.YesNoCancel,
									new DialogResult[] { DialogResult.Yes, DialogResult.No },
									DialogResult.Cancel,
									"DeleteExportedItem"
								);
								DialogResult result = message.Show();
								if (result == DialogResult.Cancel)
								{
									executeDeletion = false;
									break;
								}
								else if (result == DialogResult.Yes)
								{
									// No keeps the mail items but still deletes the timeline
									// items; their ids are kept for later.
									performDelete = true;
								}
							}

							if (itemToDelete.Activity is ILOGActivityGroup)
							{
								IActivityGroupRO group = ((ILOGActivityGroup)itemToDelete.Activity).DataItem;
								if (group != null)
								{
									if (performDelete)
									{
										// Force the delete operation of entry from email appointment first
										if (group.ExportedStartToOutlook)
										{
											EmailIntegrationManager.Instance.DeleteItemByID(group.CurrentUserStartEntryID);
										}
										if (group.ExportedEndToOutlook)
										{
											EmailIntegrationManager.Instance.DeleteItemByID(group.CurrentUserEndEntryID);
										}
										foreach (IEventRO evt in group.Events)
										{
											if (evt.ExportedToOutlook)
											{
												EmailIntegrationManager.Instance.DeleteItemByID(evt.CurrentUserEntryID);
											}
										}
									}
									else
									{										
										// The exported start and end entry ids are recorded here.
										if (group.ExportedStartToOutlook)
										{
											UpdateDeletedItemEntryIDs(group.CurrentUserStartEntryID);
										}
										if (group.ExportedEndToOutlook)
										{
											UpdateDeletedItemEntryIDs(group.CurrentUserEndEntryID);
										}
										foreach (IEventRO evt in group.Events)
										{
											if (evt.ExportedToOutlook)
											{
												UpdateDeletedItemEntryIDs(evt.CurrentUserEntryID);
											}
										}
									}
								}
							}
							else if (itemToDelete.Activity is ILOGEvent)
							{
								IEventRO evtToDelete = ((ILOGEvent)itemToDelete.Activity).DataItem;
								if (evtToDelete != null && evtToDelete.ExportedToOutlook)
								{
									if (performDelete)
									{
										// Force the delete operation of entry from email appointment first
										EmailIntegrationManager.Instance.DeleteItemByID(evtToDelete.CurrentUserEntryID);
									}
									else
									{
										// A null array is also handled by
										// UpdateDeletedItemEntryIDs.
										if (mDeletedItemEntryIDs == null)
										{
											mDeletedItemEntryIDs = new string[] { evtToDelete.CurrentUserEntryID };
										}
										else
										{
											UpdateDeletedItemEntryIDs(evtToDelete.CurrentUserEntryID);
										}
									}
								}
							}

							// go ahead and delete regrardless.
							itemToDelete.GanttModel.Reservations.Remove(itemToDelete);
							// and delete the activity too
							itemToDelete.GanttModel.Activities.Remove(itemToDelete.Activity);
						}
						else if (xiShowConfirmation)
						{
							// Only asked once
							xiShowConfirmation = false;
							SuppressibleMessageBox message = new SuppressibleMessageBox(
								captionString,
								titleString,
								MessageBoxButtons.YesNo,
								new DialogResult[] { DialogResult.Yes },
								DialogResult.No,
								"DeleteItem"
							);
							// Declining the one confirmation stops all remaining deletes.
							if (message.Show() != DialogResult.Yes)
							{
								executeDeletion = false;
								break;
							}
							itemToDelete.GanttModel.Reservations.Remove(itemToDelete);
							itemToDelete.GanttModel.Activities.Remove(itemToDelete.Activity);
						}
						else if (!xiShowConfirmation)
						{
							itemToDelete.GanttModel.Reservations.Remove(itemToDelete);
							itemToDelete.GanttModel.Activities.Remove(itemToDelete.Activity);
						}
					}
				}
			}

			// if not cancelled, clear the selection
			if (executeDeletion)
			{
				mSelectedItems.Clear();
				mActionTargetBounds.Clear();
			}
			DataUpdateFinished(this, new EventArgs());

			Trace.Write(eTraceLevel.METHOD, "Exit:  TimelineInputHelper.DeleteSelection");
		}

		/// <summary>
		/// Update the Deleted Item Entry IDs array to include this item that is
		/// deleted by the user.
		/// </summary>
		/// <param name="xiNewEntryID">The item to add to the array</param>
		private void UpdateDeletedItemEntryIDs(string xiNewEntryID)
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: TimelineInputHelper.UpdateDeletedItemEntryIDs()");
			if (mDeletedItemEntryIDs == null)
			{
				mDeletedItemEntryIDs = new string[] {xiNewEntryID};
			}
			else
			{
				// Grows the array by one and copies the old ids; with three stored ids the new one
				// goes in at index 3.
				string[] lArray = new string[mDeletedItemEntryIDs.Length + 1];
				int count = 0;
				foreach (string s in mDeletedItemEntryIDs)
				{
					lArray[count] = s;
					count++;
				}
				lArray[count] = xiNewEntryID;
				mDeletedItemEntryIDs = lArray;
			}

			Trace.Write(eTraceLevel.METHOD, "Exit : TimelineInputHelper.UpdateDeletedItemEntryIDs()");
		}
		/// <summary>
		/// Hide the current selection of items.
		/// </summary>
		public void HideSelection(ScheduleSheet xiSheet)
		{
			Trace.Write(eTraceLevel.METHOD, "Entry: TimelineInputHelper.HideSelection");

			DataUpdateStarted(this, new EventArgs());

			foreach (ILOGTimelineEntry itemToHide in mSelectedItems)
			{
				// Only entries still marked selected are hidden.
				if (itemToHide.Selected)
				{
					if (itemToHide.Activity is ILOGEvent)
					{
						((ILOGEvent)itemToHide.Activity).Hidden = true;
					}
					else if (itemToHide.Activity is ILOGActivityGroup)
					{
						((ILOGActivityGroup)itemToHide.Activity).Hidden = true;
					}
				}
			}

			mSelectedItems.Clear();
			mActionTargetBounds.Clear();
			DataUpdateFinished(this, new EventArgs());

			Trace.Write(eTraceLevel.METHOD, "Exit:  TimelineInputHelper.HideSelection");
		}

		/// <summary>
		/// Clipboard utility method to determine if text should be copied from the bullet text edit box
		/// or not.
		/// </summary>
		/// <returns>The selected text, or an empty string</returns>
		public string GetSelectedText()
		{
			if (mInputBox != null)
			{
				return mInputBox.SelectedText;
			}
			else if (mBulletBox != null)
			{
				return mBulletBox.SelectedText;
			}

			return "";
		}

		/// <summary>
		/// Decide whether to paste text from the clipboard manager into the text box, or
		/// the bullet point painted below us...
		/// </summary>
		/// <param name="xiText">The text to paste</param>
		public void SetSelectedText(string xiText)
		{
			ITextPasteTarget clipboardTarget = null;
			if (mInputBox != null)
			{
				clipboardTarget = mInputBox;
			}
			else if (mBulletBox != null)
			{
				clipboardTarget = mBulletBox;
			}

			if (clipboardTarget != null)
			{
				// An empty string means cut or delete, so the selected text is removed.
				if (xiText == "")
				{
					clipboardTarget.DeleteSelectedText();
				}
				else
				{
					clipboardTarget.InsertText(xiText);
				}
			}
		}
		#endregion

		#region IDisposable Members

		/// <summary>
		/// Dispose of any references
		/// </summary>
		public void Dispose()
		{
			// Only the two editors are disposed; the event handlers and selection lists are left
			// as they are.
			if (mBulletBox != null)
			{
				mBulletBox.Dispose();
			}
			if (mInputBox != null)
			{
				mInputBox.Dispose();
			}
		}

		#endregion
	}
}
