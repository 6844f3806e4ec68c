using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.UIState;
using TalraBex.Utils.Trace;

namespace TalraBex.Controller
{
	/// <summary>
	/// Holds the state of the running application that the views, the menus and the commands
	/// share: the mode, the current selection, the active view and control, the main form, the
	/// current file and the state that decides which menu tools are enabled.
	/// </summary>
	public class ApplicationStateManager
	{
		#region Nested types

		/// <summary>
		/// The state items that menu tools name in their ApplicationState attributes. Each is
		/// linked by an ApplicationItem attribute to the property holding its value and to the
		/// event raised when that value changes.
		/// </summary>
		public enum StateItem
		{
			DisplayModeLandingPage,
			ActiveViewType,
			ActiveControlType,
			TimelineViewMode,
			ActionListViewMode,
			ObjectSelectionType,
			GridSelectionType,
			ContextMenuBulletSelectionType,
			CurrentlySorted,
			CurrentlySortedOnExactItem,
			CurrentlySortedOnMoveables,
			CanSort,
			CopyPasteTextStatus,
			ClipboardIsEmpty,
			SaveState,
			CaptureStatusReportOnDisk,
			IsShowAll,
			ViewControllerHasPreviousItem,
			ViewControllerHasNextItem,
			UndoStackIsEmpty,
			RedoStackIsEmpty,
			CanIndentBullet,
			CanOutdentBullet
		}

		/// <summary>
		/// How a tool compares a state item's value with the values listed in its attribute.
		/// </summary>
		public enum Operator
		{
			/// <summary>The value must be one of the listed values.</summary>
			Equal,
			/// <summary>The value must be none of the listed values.</summary>
			NotEqualTo,
			/// <summary>The value must share a bit with one of the listed values.</summary>
			HasFlags,

			// Names that the tools use for the operators above.
			EQUALS = Equal,
			IsIn = Equal,
			And = Equal,
			NOT_EQUALS = NotEqualTo,
			IsNotIn = NotEqualTo,
			Not = NotEqualTo,
			AND = HasFlags,
			Or = HasFlags
		}

		/// <summary>
		/// The direction of a middle-button scroll.
		/// </summary>
		public enum eMouseScrollDirection
		{
			Nowhere,
			Up,
			Down,
			Left,
			Right
		}

		public delegate void ActiveViewChangedHandler(object sender, EventArgs e);
		public delegate void CurrentSelectionChanged(object sender, EventArgs e);
		public delegate void CurrentFileNameChangedHandler(object sender, EventArgs e);
		public delegate void UndoStackEmptyChangedHandler(object sender, EventArgs e);
		public delegate void RedoStackEmptyChangedHandler(object sender, EventArgs e);

		#endregion

		#region Singleton

		private static readonly ApplicationStateManager mInstance = new ApplicationStateManager();

		public static ApplicationStateManager Instance
		{
			get { return mInstance; }
		}

		private ApplicationStateManager()
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "ApplicationStateManager.ApplicationStateManager()");
			Trace.Write(eTraceLevel.METHOD_EXIT, "ApplicationStateManager.ApplicationStateManager()");
		}

		#endregion

		#region Member data

		private readonly Guid mIdentifier = Guid.NewGuid();
		private eApplicationMode mCurrentMode = eApplicationMode.Normal;
		private Form mMainForm;
		private Graphics mAppGraphics;
		private bool mRunningScript;
		private bool mIsPrinting;
		private string mCurrentFileName = "";

		private eDataModelItemType mCurrentSelection;
		private Guid mCurrentSelectionGuid = Guid.Empty;
		private eDataModelItemType mGridSelection;
		private eDataModelItemType mControlAccepts;
		private bool mControlAcceptsString;
		private eControlType mActiveControl = eControlType.None;
		private eViewType mActiveView = eViewType.Null;
		private eTimelineViewMode mTimelineViewMode;
		private eTimelineViewMode mLastValidTimelineViewMode = eTimelineViewMode.Standard;
		private eTimeScaleType mActionListOverTimeViewMode;
		private GridControlState.eColumnName mCurrentGridColumn;
		private eStatusReportSaveState mStatusReportSaveStatus = eStatusReportSaveState.Null;
		private eASMProperties mOverride = eASMProperties.Null;
		private eMouseScrollDirection mMouseScrollDirection = eMouseScrollDirection.Nowhere;

		private eDataModelItemType mCurrentAddObjectType;
		private object mCurrentAddObject;
		private Font mCurrentFormatPainterFont;
		private Color mCurrentFormatPainterColour;

		private bool mProjectLoaded;
		private bool mUndoStackEmpty = true;
		private bool mRedoStackEmpty = true;
		private bool mPreviousViewStackEmpty = true;
		private bool mNextViewStackEmpty = true;
		private bool mHiddenItems;
		private bool mCurrentSelectionIndentAllowed;
		private bool mCurrentSelectionOutdentAllowed;
		private bool mCurrentlySorted;
		private bool mCurrentlySortedOnExactItem;
		private bool mCurrentlySortedOnMoveables;
		private bool mCanSort;
		private bool mClipboardIsEmpty = true;
		private bool mCaptureStatusReportOnDisk;
		private bool mLastReportDatePreviouslyUnset;
		private bool mProjectFontOrColourChangeRequired;

		/// <summary>
		/// While the menu layout is suspended, tools that need a new enabled state queue their
		/// handler here; ResumeMenuLayout runs them.
		/// </summary>
		private int mMenuLayoutSuspendCount;
		private readonly ArrayList mToolsForLayout = new ArrayList();

		#endregion

		#region Events

		public event ActiveViewChangedHandler OnActiveViewChanged;
		public event CurrentSelectionChanged OnCurrentSelectionChanged;
		public event CurrentFileNameChangedHandler OnCurrentFileNameChanged;
		public event UndoStackEmptyChangedHandler OnUndoStackEmptyChanged;
		public event RedoStackEmptyChangedHandler OnRedoStackEmptyChanged;
		public event EventHandler OnProjectFontOrColourChanged;
		public event EventHandler MoveItemUpOverride;
		public event EventHandler MoveItemDownOverride;

		[ApplicationItem(StateItem.DisplayModeLandingPage)] public event EventHandler DisplayModeLandingPageChanged;
		[ApplicationItem(StateItem.ActiveViewType)] public event EventHandler ActiveViewTypeChanged;
		[ApplicationItem(StateItem.ActiveControlType)] public event EventHandler ActiveControlTypeChanged;
		[ApplicationItem(StateItem.TimelineViewMode)] public event EventHandler TimelineViewModeChanged;
		[ApplicationItem(StateItem.ActionListViewMode)] public event EventHandler ActionListViewModeChanged;
		[ApplicationItem(StateItem.ObjectSelectionType)] public event EventHandler ObjectSelectionTypeChanged;
		[ApplicationItem(StateItem.GridSelectionType)] public event EventHandler GridSelectionTypeChanged;
		[ApplicationItem(StateItem.ContextMenuBulletSelectionType)] public event EventHandler ContextMenuBulletSelectionTypeChanged;
		[ApplicationItem(StateItem.CurrentlySorted)] public event EventHandler CurrentlySortedChanged;
		[ApplicationItem(StateItem.CurrentlySortedOnExactItem)] public event EventHandler CurrentlySortedOnExactItemChanged;
		[ApplicationItem(StateItem.CurrentlySortedOnMoveables)] public event EventHandler CurrentlySortedOnMoveablesChanged;
		[ApplicationItem(StateItem.CanSort)] public event EventHandler CanSortChanged;
		[ApplicationItem(StateItem.CopyPasteTextStatus)] public event EventHandler CopyPasteTextStatusChanged;
		[ApplicationItem(StateItem.ClipboardIsEmpty)] public event EventHandler ClipboardIsEmptyChanged;
		[ApplicationItem(StateItem.SaveState)] public event EventHandler SaveStateChanged;
		[ApplicationItem(StateItem.CaptureStatusReportOnDisk)] public event EventHandler CaptureStatusReportOnDiskChanged;
		[ApplicationItem(StateItem.IsShowAll)] public event EventHandler IsShowAllChanged;
		[ApplicationItem(StateItem.ViewControllerHasPreviousItem)] public event EventHandler ViewControllerHasPreviousItemChanged;
		[ApplicationItem(StateItem.ViewControllerHasNextItem)] public event EventHandler ViewControllerHasNextItemChanged;
		[ApplicationItem(StateItem.UndoStackIsEmpty)] public event EventHandler UndoStackIsEmptyChanged;
		[ApplicationItem(StateItem.RedoStackIsEmpty)] public event EventHandler RedoStackIsEmptyChanged;
		[ApplicationItem(StateItem.CanIndentBullet)] public event EventHandler CanIndentBulletChanged;
		[ApplicationItem(StateItem.CanOutdentBullet)] public event EventHandler CanOutdentBulletChanged;

		private void Fire(EventHandler xiHandler)
		{
			if (xiHandler != null)
			{
				xiHandler(this, EventArgs.Empty);
			}
		}

		#endregion

		#region Application

		/// <summary>
		/// Identifies this run of the program, so that clipboard items can tell where they came from.
		/// </summary>
		public Guid Identifier
		{
			get { return mIdentifier; }
		}

		public Form MainForm
		{
			get { return mMainForm; }
			set { mMainForm = value; }
		}

		public Icon AppIcon
		{
			get { return mMainForm != null ? mMainForm.Icon : null; }
		}

		/// <summary>
		/// A graphics surface for measuring text outside painting.
		/// </summary>
		public Graphics AppGraphics
		{
			get
			{
				if (mAppGraphics == null)
				{
					mAppGraphics = Graphics.FromImage(new Bitmap(1, 1));
				}
				return mAppGraphics;
			}
		}

		/// <summary>
		/// Set while a recorded script is being played back.
		/// </summary>
		public bool RunningScript
		{
			get { return mRunningScript; }
			set { mRunningScript = value; }
		}

		public bool IsPrinting
		{
			get { return mIsPrinting; }
			set { mIsPrinting = value; }
		}

		public string CurrentFileName
		{
			get { return mCurrentFileName; }
			set
			{
				if (mCurrentFileName != value)
				{
					mCurrentFileName = value;
					if (OnCurrentFileNameChanged != null) OnCurrentFileNameChanged(this, EventArgs.Empty);
				}
			}
		}

		[ApplicationItem(StateItem.DisplayModeLandingPage)]
		public bool ProjectLoaded
		{
			get { return mProjectLoaded; }
			set { if (mProjectLoaded != value) { mProjectLoaded = value; Fire(DisplayModeLandingPageChanged); } }
		}

		#endregion

		#region Modes

		public eApplicationMode CurrentMode
		{
			get { return mCurrentMode; }
		}

		public void ChangeToNormalMode()
		{
			mCurrentMode = eApplicationMode.Normal;
			mCurrentAddObject = null;
			mCurrentAddObjectType = eDataModelItemType.Null;
		}

		public void ChangeToDragMode()
		{
			mCurrentMode = eApplicationMode.Dragging;
		}

		public void ChangeToAddMode(eDataModelItemType xiType)
		{
			mCurrentAddObjectType = xiType;
			mCurrentAddObject = CreateAddObject(xiType);
			mCurrentMode = eApplicationMode.AddStart;
		}

		/// <summary>
		/// A new object of the type being added, not yet in the model: what the next click on a page
		/// places in add mode, and what the context menu's Add hands the view. A new activity group
		/// gets one sub activity group, and both ids go to the script so that a replay makes the same
		/// ids. Types that stand for no data model object give null.
		/// </summary>
		public static object CreateAddObject(eDataModelItemType xiType)
		{
			switch (xiType)
			{
				case eDataModelItemType.ActivityGroup:
					Guid lGroupGuid = Guid.NewGuid();
					Guid lSubGroupGuid = Guid.NewGuid();
					ActivityGroup lGroup = (ActivityGroup)Interface.Instance.CreateObjectFromType(typeof(ActivityGroup), lGroupGuid);
					lGroup.SubActivityGroups.Add(Interface.Instance.CreateObjectFromType(typeof(SubActivityGroup), lSubGroupGuid));
					ScriptCommand.AddCommandToList(new ScriptCommand(eScriptCommand.CreateSubActivityGroup, new TalraBex.Common.Pair(lGroupGuid, lSubGroupGuid)));
					return lGroup;

				case eDataModelItemType.Meeting:
				case eDataModelItemType.Milestone:
				case eDataModelItemType.Generic:
					Event lEvent = (Event)Interface.Instance.CreateObjectFromType(typeof(Event), Guid.NewGuid());
					lEvent.EventType = xiType == eDataModelItemType.Meeting ? eEventType.Meeting
						: xiType == eDataModelItemType.Milestone ? eEventType.Milestone : eEventType.Generic;
					return lEvent;

				case eDataModelItemType.Contact:
					return Interface.Instance.CreateObjectFromType(typeof(Contact), Guid.NewGuid());

				case eDataModelItemType.Issue:
				case eDataModelItemType.Action:
				case eDataModelItemType.ActionPoint:
					ActionPoint lAction = (ActionPoint)Interface.Instance.CreateObjectFromType(typeof(ActionPoint), Guid.NewGuid());
					lAction.NewIssueRequired = xiType == eDataModelItemType.Issue;
					return lAction;

				default:
					return null;
			}
		}

		public void ChangeToFormatPainterMode(Font xiFont, Color xiColour)
		{
			mCurrentFormatPainterFont = xiFont;
			mCurrentFormatPainterColour = xiColour;
			mCurrentMode = eApplicationMode.FormatPainter;
		}

		public void ChangeToMouseWheelScrollMode()
		{
			mCurrentMode = eApplicationMode.MouseWheelScroll;
		}

		public eDataModelItemType CurrentAddObjectType
		{
			get { return mCurrentAddObjectType; }
		}

		public object CurrentAddObject
		{
			get { return mCurrentAddObject; }
			set { mCurrentAddObject = value; }
		}

		public Font CurrentFormatPainterFont
		{
			get { return mCurrentFormatPainterFont; }
		}

		public Color CurrentFormatPainterColour
		{
			get { return mCurrentFormatPainterColour; }
		}

		public eMouseScrollDirection MouseScrollDirection
		{
			get { return mMouseScrollDirection; }
			set { mMouseScrollDirection = value; }
		}

		#endregion

		#region Cursors

		/// <summary>
		/// The cursor for the current mode.
		/// </summary>
		public Cursor ActiveCursor
		{
			get
			{
				switch (mCurrentMode)
				{
					case eApplicationMode.AddStart:
					case eApplicationMode.AddEnd:
						return Cursors.Cross;
					case eApplicationMode.Dragging:
						return Cursors.Hand;
					case eApplicationMode.FormatPainter:
						return FormatPainterCursor;
					case eApplicationMode.MouseWheelScroll:
						return Cursors.NoMove2D;
					default:
						return Cursors.Default;
				}
			}
		}

		public Cursor ActiveNoCursor { get { return Cursors.No; } }
		public Cursor CalendarCursor { get { return Cursors.Hand; } }
		public Cursor FormatPainterCursor { get { return Cursors.UpArrow; } }
		public Cursor ResizeECursor { get { return Cursors.SizeWE; } }
		public Cursor ResizeWCursor { get { return Cursors.SizeWE; } }
		public Cursor WaitCursor { get { return Cursors.WaitCursor; } }

		#endregion

		#region Selection and active view

		[ApplicationItem(StateItem.ObjectSelectionType)]
		public eDataModelItemType CurrentSelection
		{
			get { return mCurrentSelection; }
		}

		public Guid CurrentSelectionGuid
		{
			get { return mCurrentSelectionGuid; }
		}

		public void SetCurrentSelection(eDataModelItemType xiType, Guid xiGuid)
		{
			bool changed = mCurrentSelection != xiType || mCurrentSelectionGuid != xiGuid;
			mCurrentSelection = xiType;
			mCurrentSelectionGuid = xiGuid;
			if (changed)
			{
				if (OnCurrentSelectionChanged != null) OnCurrentSelectionChanged(this, EventArgs.Empty);
				Fire(ObjectSelectionTypeChanged);
			}
		}

		[ApplicationItem(StateItem.GridSelectionType)]
		public eDataModelItemType GridSelection
		{
			get { return mGridSelection; }
			set { if (mGridSelection != value) { mGridSelection = value; Fire(GridSelectionTypeChanged); } }
		}

		public eDataModelItemType ControlAccepts
		{
			get { return mControlAccepts; }
			set { mControlAccepts = value; }
		}

		[ApplicationItem(StateItem.CopyPasteTextStatus)]
		public bool ControlAcceptsString
		{
			get { return mControlAcceptsString; }
			set { if (mControlAcceptsString != value) { mControlAcceptsString = value; Fire(CopyPasteTextStatusChanged); } }
		}

		[ApplicationItem(StateItem.ActiveControlType)]
		public eControlType ActiveControl
		{
			get { return mActiveControl; }
			set { if (mActiveControl != value) { mActiveControl = value; Fire(ActiveControlTypeChanged); } }
		}

		[ApplicationItem(StateItem.ActiveViewType)]
		public eViewType ActiveView
		{
			get { return mActiveView; }
			set
			{
				if (mActiveView != value)
				{
					mActiveView = value;
					if (OnActiveViewChanged != null) OnActiveViewChanged(this, EventArgs.Empty);
					Fire(ActiveViewTypeChanged);
				}
			}
		}

		[ApplicationItem(StateItem.TimelineViewMode)]
		public eTimelineViewMode TimelineViewMode
		{
			get { return mTimelineViewMode; }
			set
			{
				// Only a mode set while the timeline is the active view is one to return to.
				if (mActiveView == eViewType.Timeline)
				{
					mLastValidTimelineViewMode = value;
				}
				if (mTimelineViewMode != value) { mTimelineViewMode = value; Fire(TimelineViewModeChanged); }
			}
		}

		public eTimelineViewMode LastValidTimelineViewMode
		{
			get { return mLastValidTimelineViewMode; }
		}

		[ApplicationItem(StateItem.ActionListViewMode)]
		public eTimeScaleType ActionListOverTimeViewMode
		{
			get { return mActionListOverTimeViewMode; }
			set { if (mActionListOverTimeViewMode != value) { mActionListOverTimeViewMode = value; Fire(ActionListViewModeChanged); } }
		}

		[ApplicationItem(StateItem.ContextMenuBulletSelectionType)]
		public GridControlState.eColumnName CurrentGridColumn
		{
			get { return mCurrentGridColumn; }
			set { if (mCurrentGridColumn != value) { mCurrentGridColumn = value; Fire(ContextMenuBulletSelectionTypeChanged); } }
		}

		[ApplicationItem(StateItem.SaveState)]
		public eStatusReportSaveState StatusReportSaveStatus
		{
			get { return mStatusReportSaveStatus; }
			set { if (mStatusReportSaveStatus != value) { mStatusReportSaveStatus = value; Fire(SaveStateChanged); } }
		}

		public eASMProperties Override
		{
			get { return mOverride; }
			set { mOverride = value; }
		}

		[ApplicationItem(StateItem.CanIndentBullet)]
		public bool CurrentSelectionIndentAllowed
		{
			get { return mCurrentSelectionIndentAllowed; }
			set { if (mCurrentSelectionIndentAllowed != value) { mCurrentSelectionIndentAllowed = value; Fire(CanIndentBulletChanged); } }
		}

		[ApplicationItem(StateItem.CanOutdentBullet)]
		public bool CurrentSelectionOutdentAllowed
		{
			get { return mCurrentSelectionOutdentAllowed; }
			set { if (mCurrentSelectionOutdentAllowed != value) { mCurrentSelectionOutdentAllowed = value; Fire(CanOutdentBulletChanged); } }
		}

		[ApplicationItem(StateItem.IsShowAll)]
		public bool HiddenItems
		{
			get { return mHiddenItems; }
			set { if (mHiddenItems != value) { mHiddenItems = value; Fire(IsShowAllChanged); } }
		}

		[ApplicationItem(StateItem.CurrentlySorted)]
		public bool CurrentlySorted
		{
			get { return mCurrentlySorted; }
			set { if (mCurrentlySorted != value) { mCurrentlySorted = value; Fire(CurrentlySortedChanged); } }
		}

		[ApplicationItem(StateItem.CurrentlySortedOnExactItem)]
		public bool CurrentlySortedOnExactItem
		{
			get { return mCurrentlySortedOnExactItem; }
			set { if (mCurrentlySortedOnExactItem != value) { mCurrentlySortedOnExactItem = value; Fire(CurrentlySortedOnExactItemChanged); } }
		}

		[ApplicationItem(StateItem.CurrentlySortedOnMoveables)]
		public bool CurrentlySortedOnMoveables
		{
			get { return mCurrentlySortedOnMoveables; }
			set { if (mCurrentlySortedOnMoveables != value) { mCurrentlySortedOnMoveables = value; Fire(CurrentlySortedOnMoveablesChanged); } }
		}

		[ApplicationItem(StateItem.CanSort)]
		public bool CanSort
		{
			get { return mCanSort; }
			set { if (mCanSort != value) { mCanSort = value; Fire(CanSortChanged); } }
		}

		[ApplicationItem(StateItem.CaptureStatusReportOnDisk)]
		public bool CaptureStatusReportOnDisk
		{
			get { return mCaptureStatusReportOnDisk; }
			set { if (mCaptureStatusReportOnDisk != value) { mCaptureStatusReportOnDisk = value; Fire(CaptureStatusReportOnDiskChanged); } }
		}

		public bool LastReportDatePreviouslyUnset
		{
			get { return mLastReportDatePreviouslyUnset; }
			set { mLastReportDatePreviouslyUnset = value; }
		}

		#endregion

		#region Undo, redo and view history

		[ApplicationItem(StateItem.UndoStackIsEmpty)]
		public bool UndoStackEmpty
		{
			get { return mUndoStackEmpty; }
			set
			{
				if (mUndoStackEmpty != value)
				{
					mUndoStackEmpty = value;
					if (OnUndoStackEmptyChanged != null) OnUndoStackEmptyChanged(this, EventArgs.Empty);
					Fire(UndoStackIsEmptyChanged);
				}
			}
		}

		[ApplicationItem(StateItem.RedoStackIsEmpty)]
		public bool RedoStackEmpty
		{
			get { return mRedoStackEmpty; }
			set
			{
				if (mRedoStackEmpty != value)
				{
					mRedoStackEmpty = value;
					if (OnRedoStackEmptyChanged != null) OnRedoStackEmptyChanged(this, EventArgs.Empty);
					Fire(RedoStackIsEmptyChanged);
				}
			}
		}

		[ApplicationItem(StateItem.ViewControllerHasPreviousItem)]
		public bool PreviousViewStackEmpty
		{
			get { return mPreviousViewStackEmpty; }
			set { if (mPreviousViewStackEmpty != value) { mPreviousViewStackEmpty = value; Fire(ViewControllerHasPreviousItemChanged); } }
		}

		[ApplicationItem(StateItem.ViewControllerHasNextItem)]
		public bool NextViewStackEmpty
		{
			get { return mNextViewStackEmpty; }
			set { if (mNextViewStackEmpty != value) { mNextViewStackEmpty = value; Fire(ViewControllerHasNextItemChanged); } }
		}

		#endregion

		#region Clipboard

		[ApplicationItem(StateItem.ClipboardIsEmpty)]
		public bool ClipboardIsEmpty
		{
			get { return mClipboardIsEmpty; }
		}

		/// <summary>
		/// Rereads whether the clipboard holds anything this program can paste.
		/// </summary>
		public void RefreshClipboardDataTypes()
		{
			bool empty = !TalraBexClipboard.Instance.HasTalraBexObject;
			if (mClipboardIsEmpty != empty)
			{
				mClipboardIsEmpty = empty;
				Fire(ClipboardIsEmptyChanged);
			}
		}

		/// <summary>
		/// Tells the tools that follow the clipboard to recheck their state.
		/// </summary>
		public void RefreshClipboardView()
		{
			Fire(ClipboardIsEmptyChanged);
			Fire(CopyPasteTextStatusChanged);
		}

		#endregion

		#region Status report, fonts and moves

		public void UpdateStatusReportMenuItems()
		{
			Fire(SaveStateChanged);
			Fire(CaptureStatusReportOnDiskChanged);
		}

		public bool ProjectFontOrColourChangeRequired
		{
			get { return mProjectFontOrColourChangeRequired; }
			set { mProjectFontOrColourChangeRequired = value; }
		}

		/// <summary>
		/// Tells the pages that the project's fonts or colours have changed, and clears the request flag.
		/// </summary>
		public void FireProjectFontOrColourHasChangedEvent()
		{
			mProjectFontOrColourChangeRequired = false;
			Fire(OnProjectFontOrColourChanged);
		}

		/// <summary>
		/// Hands a move up to the control that overrides it. Returns false when none does.
		/// </summary>
		public bool OnMoveItemUpOverride()
		{
			if (MoveItemUpOverride == null)
			{
				return false;
			}
			MoveItemUpOverride(this, EventArgs.Empty);
			return true;
		}

		public bool OnMoveItemDownOverride()
		{
			if (MoveItemDownOverride == null)
			{
				return false;
			}
			MoveItemDownOverride(this, EventArgs.Empty);
			return true;
		}

		#endregion

		#region Menu layout

		public bool MenuLayoutSuspended
		{
			get { return mMenuLayoutSuspendCount > 0; }
		}

		public void SuspendMenuLayout()
		{
			lock (this)
			{
				mMenuLayoutSuspendCount++;
			}
		}

		/// <summary>
		/// Ends one suspension; when the last ends, the queued tool handlers run once each.
		/// </summary>
		public void ResumeMenuLayout()
		{
			EventHandler[] queued = null;
			lock (this)
			{
				if (mMenuLayoutSuspendCount > 0)
				{
					mMenuLayoutSuspendCount--;
				}
				if (mMenuLayoutSuspendCount == 0)
				{
					queued = (EventHandler[])mToolsForLayout.ToArray(typeof(EventHandler));
					mToolsForLayout.Clear();
				}
			}
			if (queued != null)
			{
				foreach (EventHandler handler in queued)
				{
					handler(this, EventArgs.Empty);
				}
			}
		}

		public void AddToolForLayout(EventHandler xiHandler)
		{
			lock (this)
			{
				if (!mToolsForLayout.Contains(xiHandler))
				{
					mToolsForLayout.Add(xiHandler);
				}
			}
		}

		#endregion
	}
}
