/*
 * Hosts a bullet editor for one kind of bullet list that belongs to an activity group, and turns
 * the editor's edits into data-model commands. AttachBullets picks the collection by bullet type,
 * loads it into the BulletBoxControl and subscribes to the group's value-changed event. Each edit
 * the box raises (text change, merge, split, new, swap, indent, delete) becomes an Update, Create
 * or Destroy command run through CommandManager. Two-step edits are wrapped in a CommandGroup.
 * Data changes trigger a full rebuild of the box once the data model reports update-complete,
 * except while the box signals a multi-step UI update. Leaving the box commits, raises
 * OnEditCompleted, and removes and disposes the control.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.Collections;
using System.Collections.Specialized;

using TalraBex.DataModel.Objects;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.Collections.ReadOnly;

using TalraBex.Commands;
using TalraBex.Common;
using TalraBex.Common.Exceptions;

using TalraBex.ControlLib.BulletBox;

using TalraBex.ControlLib.Events;

using TalraBex.Controller;
using TalraBex.ConfigLibrary;

using TalraBex.Utils;
using TalraBex.Utils.Trace;

using Infragistics.Win;

namespace TalraBex.ControlLib.Timeline
{
	/// <summary>
	/// The BulletInputArea Class. Is used to insert / view bullets in the Gantt Project Timeline
	/// Added to the RHS TaskGrid data, when a bullet table is clicked on.
	/// This class generates the underlying database calls for the input bullets and refreshes the view.
	/// </summary>
	public class BulletInputArea : UserControl, ITextPasteTarget
	{
		#region Fields
		//Designer fields
		private System.ComponentModel.Container components;

		//Data fields
		private BulletBoxControl mBulletBox;

		/// <summary>
		/// Set by the text, merge, swap and new-bullet handlers and reported by Commit; indent
		/// changes and empty-bullet deletes do not set it.
		/// </summary>
		private bool mChangeMade;

		/// <summary>
		/// True only while ActivityGroupUpdateComplete refills the box, so a Leave raised during
		/// that rebuild does not commit and dispose the control.
		/// </summary>
		private bool mUpdateFromDataInProgress;
		private IActivityGroupRO mActivityGroup;
		private IBulletCollectionRO mBullets;
		private eBulletType mBulletType;

		//Positioning data
		private int mCurrentBullet;
		/// <summary>
		/// Saved by StoreCursorPosition before a rebuild and handed back to the box afterwards by
		/// SetCursorPosition.
		/// </summary>
		private int mCurrentCursorPosition;

		//Events
		public delegate void EditCompleted(object sender, TimelineBulletEditCompletedEventArgs e);
		/// <summary>
		/// Backing delegate for OnEditCompleted, raised by Commit with mChangeMade and by Escape
		/// with false.
		/// </summary>
		private EditCompleted mEditCompleted;
        public event EditCompleted OnEditCompleted
        {
            // Synchronized instance accessors lock on this control, so concurrent add and remove
            // calls cannot lose a handler.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { mEditCompleted += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { mEditCompleted -= value; }
        }

		/// <summary>
		/// True between the box's MultipleUIUpdateStart and MultipleUIUpdateEnd; while set,
		/// ActivityGroupUpdateComplete does nothing.
		/// </summary>
		private bool mSuspendUI;
		#endregion

		#region Constructor
		public BulletInputArea()
		{
			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Entry: BulletInputArea.BulletInputArea()");

			InitializeComponent();
			// The box is created after InitializeComponent and fills the control; its edit and
			// non-edit colours come from CustomSettings.
			mBulletBox = new BulletBoxControl();
			mBulletBox.DisplayRenderingPanel = true;
			mBulletBox.Dock = System.Windows.Forms.DockStyle.Fill;

			Controls.Add(mBulletBox);

			mBulletBox.BackColor = CustomSettings.Colours.TimelineBulletBox;
			mBulletBox.EditModeBackColour = CustomSettings.Colours.TimelineBulletBoxEditMode;
			mBulletBox.NonEditModeBackColour = CustomSettings.Colours.TimelineBulletBox;
			
			mBulletBox.Leave += new EventHandler(BulletBox_Leave);
			mBulletBox.KeyDown += new KeyEventHandler(BulletBox_KeyDown);
			
			mBulletBox.OnBulletTextChanged += new BulletBoxControl.BulletTextChanged(BulletTextChanged);
			mBulletBox.OnMergeBullet += new BulletBoxControl.MergeBullet(MergeBullet);
			mBulletBox.OnNewBullet += new BulletBoxControl.NewBullet(NewBullet);
			mBulletBox.OnSwapBullet += new BulletBoxControl.SwapBullet(SwapBullet);
			mBulletBox.OnBulletIndentChanged +=  new BulletBoxControl.BulletIndentChanged(BulletIndentChanged);
			mBulletBox.OnDeleteEmptyBullet += new BulletBoxControl.DeleteBullet(DeleteEmptyBullet);
            mBulletBox.MultipleUIUpdateEnd +=new EventHandler(mBulletBox_MultipleUIUpdateEnd);
            mBulletBox.MultipleUIUpdateStart +=new EventHandler(mBulletBox_MultipleUIUpdateStart);

			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Exit: BulletInputArea.BulletInputArea");
		}
		#endregion

		#region Overidden functions
		/// <summary>
		/// While parented, the application state accepts only bullet items; once removed, it goes
		/// back to the combined flags for activity groups, strategic drivers and text.
		/// </summary>
		protected override void OnParentChanged(EventArgs e)
		{
			if(Parent != null)
			{
				ApplicationStateManager.Instance.ControlAccepts = eDataModelItemType.BULLET;
			}
			else
			{
				ApplicationStateManager.Instance.ControlAccepts = (eDataModelItemType.ACTIVITYGROUP | eDataModelItemType.STRATEGIC_DRIVER | eDataModelItemType.TEXT);

			}
			base.OnParentChanged(e);
		}
		#endregion

		#region Public methods and properties

		/// <summary>
		/// After Clear the box is null, which is why most members below check mBulletBox before
		/// using it.
		/// </summary>
		public void Clear()
		{
			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Entry: BulletInputArea.Clear()");

			// Removing a freshly built delegate works because delegate equality compares target
			// and method, not instance.
			mBulletBox.Leave -= new EventHandler(BulletBox_Leave);
			mBulletBox.KeyDown -= new KeyEventHandler(BulletBox_KeyDown);

			mBulletBox.OnBulletTextChanged -= new BulletBoxControl.BulletTextChanged(BulletTextChanged);
			mBulletBox.OnMergeBullet -= new BulletBoxControl.MergeBullet(MergeBullet);
			mBulletBox.OnNewBullet -= new BulletBoxControl.NewBullet(NewBullet);
			mBulletBox.OnSwapBullet -= new BulletBoxControl.SwapBullet(SwapBullet);
			mBulletBox.OnBulletIndentChanged -=  new BulletBoxControl.BulletIndentChanged(BulletIndentChanged);

			mBulletBox.ClearBulletData();

			// Focus is moved to the main form before the box is removed, so focus is not left on a
			// control that is leaving the form.
			if(mBulletBox.ContainsFocus)
			{
				ApplicationStateManager.Instance.MainForm.Focus();
			}

			Controls.Remove(mBulletBox);
			mBulletBox = null;
			if(mActivityGroup != null)
				((IProjectDataObjectBaseRO) mActivityGroup).OnValueChanged -= new DataObjectBase.ValueChangedEventHandler(this.ActivityGroupChanged);
			mActivityGroup = null;
			mBullets = null;

			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Exit : BulletInputArea.Clear()");
		}

		public void SetOverrideFont(Font xiOverrideFont)
		{
			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Entry: BulletInputArea.SetOverrideFont()");

			if(mBulletBox != null)
				mBulletBox.OverrideFont = xiOverrideFont;

			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Exit: BulletInputArea.SetOverrideFont()");
		}

		/// <summary>
		/// xiActivityGroup must not be null because it is cast and subscribed to. Any previous
		/// group is unsubscribed first, so only one group calls ActivityGroupChanged.
		/// </summary>
		public void AttachBullets(eBulletType xiBulletType, IActivityGroupRO xiActivityGroup)
		{
			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Entry: BulletInputArea.AttachBullets()");
			if(mActivityGroup != null)
				((IProjectDataObjectBaseRO) mActivityGroup).OnValueChanged -= new DataObjectBase.ValueChangedEventHandler(this.ActivityGroupChanged);
			mActivityGroup = xiActivityGroup;
			mBulletType = xiBulletType;

			((IProjectDataObjectBaseRO) xiActivityGroup).OnValueChanged += new DataObjectBase.ValueChangedEventHandler(this.ActivityGroupChanged);//As a safety net

			// Must run after mBulletType is set, since RefreshBullets chooses the collection by
			// that type and throws for any other type.
			RefreshBullets();

			//Add and display the bullets
			int lLowestSortOrder = Int32.MaxValue;
			// Tracks the lowest SortOrder so the cursor starts in the first bullet; for example,
			// sort orders 3, 1 and 2 give 1. With no bullets it stays Int32.MaxValue and is passed
			// on as is.
			foreach(IBulletRO lBullet in mBullets)
			{
				if(lBullet.SortOrder < lLowestSortOrder)
					lLowestSortOrder = lBullet.SortOrder;

				mBulletBox.AddBulletData(lBullet);
			}
			
			// An empty list still gets one bullet in the box so there is somewhere to type.
			if(mBullets.Count == 0)
				mBulletBox.CreateFirstBullet();

			if(mBulletBox != null)
				mBulletBox.CreateLayout();

			//Focus and set cursor position if we are on server side edit mode
			//We can then update bullets and the cursor will be set correctly
			if(mBulletBox != null)
				mBulletBox.Focus();

			if(mBulletBox != null)
				mBulletBox.SetCursorPosition(lLowestSortOrder, 0);

			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Exit : BulletInputArea.AttachBullets()");
		}

        #region Positioning Routines
		/// <summary>
		/// Converts coordinates from the parent into this control's space. For example, (120, 40)
		/// with Location (100, 30) enters edit mode at (20, 10).
		/// </summary>
		public void PositionCursor(int X, int Y)
        {
            mBulletBox.EnterEditMode(X -  this.Location.X, Y - this.Location.Y);
        }

		private void StoreCursorPosition()
		{
			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Entry: BulletInputArea.StoreCursorPosition()");

			mBulletBox.GetCursorPosition(out mCurrentBullet, out mCurrentCursorPosition);

			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Exit : BulletInputArea.StoreCursorPosition()");
		}

		private void SetCursorPosition()
		{
			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Entry: BulletInputArea.SetCursorPosition()");

			mBulletBox.SetCursorPosition(mCurrentBullet, mCurrentCursorPosition);

			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Exit : BulletInputArea.SetCursorPosition()");
		}

		#endregion

		/// <summary>
		/// Only re-reads the collection reference for the current type. The box is not touched, so
		/// callers add the bullets to it themselves.
		/// </summary>
		public void RefreshBullets()
        {
			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Entry: BulletInputArea.RefreshBullets()");

			switch (mBulletType)
			{
				case eBulletType.DELIVERABLE:
					mBullets = mActivityGroup.DeliverableBullets;
					break;
				case eBulletType.KEY_ISSUE:
					mBullets = mActivityGroup.KeyIssueBullets;
					break;
				case eBulletType.OBJECTIVE:
					mBullets = mActivityGroup.ProjectObjectiveBullets;
					break;
				case eBulletType.SUCCESS_METRIC:
					mBullets = mActivityGroup.SuccessMetricBullets;
					break;
				case eBulletType.BUDGET:
					mBullets = mActivityGroup.BudgetBullets;
					break;
				default:
					throw new InvalidParameterException(eExceptionSeverity.CODING_ERROR, "Attempted to instantiate a BulletInputArea for an incorrect bullet type");
			}
			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Exit : BulletInputArea.RefreshBullets()");
		}

		public IBulletRO CurrentSelection
		{
			get
			{
				if(mBulletBox != null)
				{
					return mBulletBox.GetSelectedBullet();
				}
				else
				{
					return null;
				}
			}			
		}

		/// <summary>
		/// If the box has been cleared, the result is null and lNewSortOrder stays Int32.MinValue.
		/// </summary>
		public IBulletRO SortOrderMove(eMoveItem xiMove, out int lNewSortOrder)
		{
			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Entry: BulletInputArea.SortOrderMove()");

			IBulletRO lBullet = null;
			lNewSortOrder = System.Int32.MinValue;

			if(mBulletBox != null)
				lBullet = mBulletBox.SortOrderMove(xiMove, out lNewSortOrder);

			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Exit: BulletInputArea.SortOrderMove()");
			return lBullet;
		}

		#endregion

		#region Private methods and properties
		/// <summary>
		/// An event handler for the event directly after a change is made to the database
		/// Will update the GUI to what it should be, ensuring faithful representation of the database
		/// </summary>
		private void ActivityGroupChanged(object sender, DataObjectUpdatedEventArgs e)
		{
			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Entry: BulletInputArea.ActivityGroupChanged()");

			// Removing the handler before adding it keeps at most one subscription, so many value
			// changes inside one data-model update lead to a single rebuild. The subscription
			// remains after it fires.
			if(mBulletBox != null)
			{
				//So that we only refresh our display once for even complex database operations
				DataModel.Interface.Instance.OnUpdateComplete -= new DataModel.Interface.UpdateCompleteEvent(ActivityGroupUpdateComplete);
				DataModel.Interface.Instance.OnUpdateComplete += new DataModel.Interface.UpdateCompleteEvent(ActivityGroupUpdateComplete);
			}

			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Exit : BulletInputArea.ActivityGroupChanged()");
		}

		/// <summary>
		/// Rebuilds the whole box from the data model. The cursor is restored only if the box was
		/// in edit mode and held focus before the rebuild.
		/// </summary>
		private void ActivityGroupUpdateComplete()
		{
			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Entry: BulletInputArea.ActivityGroupUpdateComplete()");

			if( mBulletBox  != null && !mSuspendUI)
			{
				mUpdateFromDataInProgress = true;

				// Captured before ClearBulletData, which would otherwise change the edit state
				// being tested.
				bool lWasEditing = mBulletBox.InEditMode && mBulletBox.ContainsFocus;

				//Store our details, update bullets
				StoreCursorPosition();
				// Re-reads the collection for the current type before the box is emptied and
				// refilled from it.
				RefreshBullets();
				mBulletBox.ClearBulletData();
				foreach(IBulletRO lBullet in mBullets)
				{
					mBulletBox.AddBulletData(lBullet);
				}
				
				//Create the layout and restore our custom positioning
				mBulletBox.CreateLayout();

				if(lWasEditing)
					SetCursorPosition();

				mUpdateFromDataInProgress = false;
			}
			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Exit : BulletInputArea.ActivityGroupUpdateComplete()");
		}

		//All the events we register to handle in the BulletControl, native and custom

		#region Bullet Control Event Handlers

		private void BulletTextChanged(Object sender, BulletTextChangedEventArgs e)
		{
			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Entry: BulletInputArea.BulletTextChanged");

			mChangeMade = true;

			// UpdateCommand takes a table of property-to-value pairs. Here it holds only the
			// Bullet Text property found by reflection.
			Hashtable lTextPair = new Hashtable();
			PropertyInfo lTextProperty = typeof(Bullet).GetProperty("Text");
			lTextPair.Add(lTextProperty, e.CurrentBulletText);

			//Offload the task of working out SortOrders to the UpdateCommand
			UpdateCommand lUpdate = new UpdateCommand(e.Bullet, lTextPair);
			CommandManager.Instance.ExecuteCommand(lUpdate);

			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Exit:  BulletInputArea.BulletTextChanged");
		}

		private void MergeBullet(Object sender, MergeBulletEventArgs e)
		{
			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Entry: BulletInputArea.MergeBullet");

			mChangeMade = true;

			Hashtable lTextPair = new Hashtable();
			PropertyInfo lTextProperty = typeof(Bullet).GetProperty("Text");

			// The join order follows sort order. If BulletToAppend sorts after BulletToDelete (for
			// example, 3 against 2), TextToAppend goes in front; otherwise (for example, 1 against
			// 2) it is appended after CurrentBulletText.
			String lNewText = e.BulletToAppend.SortOrder > e.BulletToDelete.SortOrder ? e.TextToAppend + e.CurrentBulletText : e.CurrentBulletText + e.TextToAppend;
			lTextPair.Add(lTextProperty, lNewText);

			//Merge into our first bullet (by definition we have navigated up to our current bullet from the last) and delete our current one
			UpdateCommand lUpdate = new UpdateCommand(e.BulletToAppend, lTextPair);
			// The update and the destroy run as one CommandGroup. The cast throws
			// InvalidCastException if the bullet is not a ProjectDataObjectBase.
			DestroyCommand lDelete = new DestroyCommand((ProjectDataObjectBase)e.BulletToDelete);

			ArrayList lUpdateGroup = new ArrayList();
			lUpdateGroup.Add(lUpdate);
			lUpdateGroup.Add(lDelete);

			CommandGroup lExecute = new CommandGroup(lUpdateGroup);
			CommandManager.Instance.ExecuteCommand(lExecute);

			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Exit:  BulletInputArea.MergeBullet");
		}

		/// <summary>
		/// Exchanges the two bullets' SortOrder values and optionally writes new text for each. For
		/// example, BulletOne at 2 and BulletTwo at 3 end up at 3 and 2.
		/// </summary>
		private void SwapBullet(Object xiSender, BulletMovedEventArgs e)
		{
			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Entry: BulletInputArea.SwapBullet()");
			//This will only be called if we insert the two bullets on the Database side
			mChangeMade = true;

			//Update the sort order of the two bullets - a switcharoo
			Hashtable lSortOrderPairOne = new Hashtable();
			Hashtable lSortOrderPairTwo = new Hashtable();
			PropertyInfo lSortOrderProperty = typeof(Bullet).GetProperty("SortOrder");
			PropertyInfo lTextProperty = typeof(Bullet).GetProperty("Text");

			// Text is written only when the args supply it; a null text leaves that bullet's text
			// unchanged.
			if(e.BulletOneText != null)
				lSortOrderPairOne.Add(lTextProperty, e.BulletOneText);

			if(e.BulletTwoText != null)
				lSortOrderPairTwo.Add(lTextProperty, e.BulletTwoText);

			// Both old values are read before either command runs, so the second update does not
			// see the first one's result.
			lSortOrderPairOne.Add(lSortOrderProperty, lSortOrderProperty.GetValue(e.BulletTwo, null));
			lSortOrderPairTwo.Add(lSortOrderProperty, lSortOrderProperty.GetValue(e.BulletOne, null));

			UpdateCommand lUpdateOne = new UpdateCommand(e.BulletOne, lSortOrderPairOne);
			UpdateCommand lUpdateTwo = new UpdateCommand(e.BulletTwo, lSortOrderPairTwo);

			ArrayList lUpdateGroup = new ArrayList();
			lUpdateGroup.Add(lUpdateOne);
			lUpdateGroup.Add(lUpdateTwo);

			//Execute these commands - only refresh once 
			CommandGroup lExecute = new CommandGroup(lUpdateGroup);
			CommandManager.Instance.ExecuteCommand(lExecute);

			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Exit:  BulletInputArea.SwapBullet()");
		}

		/// <summary>
		/// Sends only the new IndentLevel. mChangeMade is left alone, so Commit reports false when
		/// only indentation changed.
		/// </summary>
		private void BulletIndentChanged(Object xiSender, BulletIndentChangedEventArgs xiArgs)
		{
			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Entry : BulletInputArea.BulletIndentChanged()");

			//Update the indent level
			Hashtable lIndentLevelPair = new Hashtable();
			PropertyInfo lIndentLevelProperty = typeof(Bullet).GetProperty("IndentLevel");
			lIndentLevelPair.Add(lIndentLevelProperty, xiArgs.IndentLevel);

			UpdateCommand lUpdateIndentLevelCommand = new UpdateCommand(xiArgs.Bullet, lIndentLevelPair);
			CommandManager.Instance.ExecuteCommand(lUpdateIndentLevelCommand);

			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Exit  : BulletInputArea.BulletIndentChanged()");
		}
		
		/// <summary>
		/// Destroys the bullet directly without touching mChangeMade; the cast throws if the bullet
		/// is not a ProjectDataObjectBase.
		/// </summary>
		private void DeleteEmptyBullet(Object xiSender, BulletDeleteEventArgs xiArgs)
		{
			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Entry: BulletInputArea.DeleteEmptyBullet()");

			DestroyCommand lDeleteEmptyBullet = new DestroyCommand((ProjectDataObjectBase)xiArgs.Bullet);
			CommandManager.Instance.ExecuteCommand(lDeleteEmptyBullet);

			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Exit: BulletInputArea.DeleteEmptyBullet()");
		}

		/// <summary>
		/// With a requesting bullet, splits its text at the cursor into a new bullet. Without one,
		/// appends an empty bullet with default font, the current bullet type and the activity
		/// group as parent.
		/// </summary>
		private void NewBullet(Object sender, NewBulletEventArgs e)
		{
			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Entry: BulletInputArea.NewBullet()");

			mChangeMade = true;

			Hashtable lTextPair = new Hashtable();
			ListDictionary lCreationProperties = new ListDictionary();
			BulletBoxControl lCaller = (BulletBoxControl) sender;
            
			PropertyInfo lTextProperty = typeof(Bullet).GetProperty("Text");

			int lPreviousSortOrder = -1;

			if(e.BulletRequestingNew != null)
			{
				//Called from another bullet
				lPreviousSortOrder = e.BulletRequestingNew.SortOrder;
                
				//Copy over all common properties
				foreach(PropertyInfo lInfo in typeof(Bullet).GetProperties())
				{
					// Text, SortOrder, Type and Parent are set explicitly below, and
					// ListDictionary.Add throws on a duplicate key, so they must be skipped here.
					// The identity and event properties are also not copied.
					if(lInfo.Name != "Text" && lInfo.Name != "SortOrder" && lInfo.Name != "OnObjectDestroyed" && 
						lInfo.Name != "OnValueChanged" && lInfo.Name != "Guid" && lInfo.Name != "Id" && 
						lInfo.Name != "BrilanixStatus" && lInfo.Name != "Parent" && lInfo.Name != "Type")
                             lCreationProperties.Add(lInfo, lInfo.GetValue(e.BulletRequestingNew, null));
                    
				//Handle Text and Sortorder incrementing accordingly
				}

				// For example, "Hello world" with the cursor at 5 leaves "Hello" in the old bullet
				// and gives " world" to the new one. CursorPosition must lie between 0 and the
				// text length, or Substring throws.
				String lOldText = e.CurrentBulletText.Substring(0, e.CursorPosition);
				String lNewText = e.CurrentBulletText.Substring(e.CursorPosition, e.CurrentBulletText.Length - e.CursorPosition);

				lTextPair.Add(lTextProperty, lOldText);
				lCreationProperties.Add(lTextProperty, lNewText);
				lCreationProperties.Add(typeof(Bullet).GetProperty("Type"), e.BulletRequestingNew.Type);
				lCreationProperties.Add(typeof(Bullet).GetProperty("Parent"), e.BulletRequestingNew.Parent);
				// The new bullet takes the requesting bullet's SortOrder plus one, for example 4
				// after 3.
				lCreationProperties.Add(typeof(Bullet).GetProperty("SortOrder"), (e.BulletRequestingNew.SortOrder + 1));

				// The update is listed before the create so the pair runs as one CommandGroup.
				UpdateCommand lUpdate = new UpdateCommand(e.BulletRequestingNew, lTextPair);
				CreateCommand lCreate = new CreateCommand(typeof(Bullet), lCreationProperties);

				ArrayList lCommandGroup = new ArrayList();
				lCommandGroup.Add(lUpdate);
				lCommandGroup.Add(lCreate);

				//Execute the two as a command group to allow undo and only update GUI once for the two
				CommandGroup lExecute = new CommandGroup(lCommandGroup);
				CommandManager.Instance.ExecuteCommand(lExecute);
			}
			else
			{
				//Called to create a new, empty bullet
				PropertyInfo lTypeProperty = typeof(Bullet).GetProperty("Type");
				PropertyInfo lSortOrder = typeof(Bullet).GetProperty("SortOrder");
				PropertyInfo lParent = typeof(Bullet).GetProperty("Parent");
				PropertyInfo lFont = typeof(Bullet).GetProperty("Font");

				// The new sort order is the number of bullet controls in the box; for example,
				// three controls give 3.
				int lNewSortOrder = mBulletBox.BulletControls.Length;

				lCreationProperties.Add(lSortOrder, lNewSortOrder);
				lCreationProperties.Add(lTextProperty, "");
				lCreationProperties.Add(lTypeProperty, mBulletType);
				lCreationProperties.Add(lParent, mActivityGroup);
				lCreationProperties.Add(lFont, new Font(CustomSettings.Font.DefaultFontName, CustomSettings.Font.DefaultBulletFontSize));				

				CreateCommand lCreate = new CreateCommand(typeof(Bullet), lCreationProperties);
				CommandManager.Instance.ExecuteCommand(lCreate);
			}

			// Only the split path moves the cursor, placing it at the start of the bullet at the
			// requesting sort order plus one.
			if(e.BulletRequestingNew != null)
			{
				//Focus our new bullet and enter edit mode
				lCaller.Focus();
				lCaller.SetCursorPosition(lPreviousSortOrder + 1, 0);
			}

			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Exit : BulletInputArea.NewBullet()");
		}

		#endregion

		#region Designer Code
		
		//Disposes our control when we are discarded
		protected override void Dispose(bool disposing) 
		{
			// After base disposal, the update-complete and value-changed subscriptions are removed
			// so the data-model singleton and the group stop calling this control.
			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Entry: BulletInputArea.Dispose()");

			if(disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);

			DataModel.Interface.Instance.OnUpdateComplete -= new DataModel.Interface.UpdateCompleteEvent(ActivityGroupUpdateComplete);
			if(mActivityGroup != null)
				((IProjectDataObjectBaseRO) mActivityGroup).OnValueChanged -= new DataObjectBase.ValueChangedEventHandler(this.ActivityGroupChanged);

			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Exit : BulletInputArea.Dispose()");
		}

		//Standard C# designer initialisation
		private void InitializeComponent()
		{
			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Entry: BulletInputArea.InitializeComponent()");
			components = new System.ComponentModel.Container();
			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Exit : BulletInputArea.InitializeComponent()");
		}
		#endregion
		
		#endregion

		#region Bullet Box Key and Focus Handlers
		/// <summary>
		/// Escape ends editing with a false change flag, whatever mChangeMade holds.
		/// </summary>
		private void BulletBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Entry: BulletInputArea.BulletBox_KeyDown()");

			if (e.KeyCode == Keys.Escape && mEditCompleted != null)
            {
                mEditCompleted(this, new TimelineBulletEditCompletedEventArgs(false));
            }

			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Exit: BulletInputArea.BulletBox_KeyDown()");
		}

		private void BulletBox_Leave(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Entry: BulletInputArea.BulletBox_Leave");

			// Skipped during a data rebuild. Otherwise it commits, hands focus to the parent if
			// this control still holds it, then removes and disposes itself.
			if(!mUpdateFromDataInProgress)
			{
				Commit();

				//Remove ourself from parent control
				if(Parent != null)
				{
					if(ContainsFocus)
						Parent.Focus();

					Parent.Controls.Remove(this);
					Dispose();
				}
			}

			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Exit: BulletInputArea.BulletBox_Leave");
		}
		#endregion

		#region Public methods
        /// <summary>
        /// Edits were already executed as commands as they happened, so this only raises the event
        /// and always returns true.
        /// </summary>
        public bool Commit()
        {
			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Entry: BulletInputArea.Commit()");

			//The BulletBoxControl Precommits itself when in edit mode and clicked off
			if(mEditCompleted != null)
				mEditCompleted(this, new TimelineBulletEditCompletedEventArgs(mChangeMade));

			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Exit : BulletInputArea.Commit()");
			return true;
        }
		#endregion

		#region Suspend UI Refresh On Multiple Key Events Stroked
		/// <summary>
		/// Clears the flag first, because ActivityGroupUpdateComplete returns early while it is
		/// set. Then it rebuilds once, picking up any changes that arrived meanwhile; it rebuilds
		/// even if none did.
		/// </summary>
		private void mBulletBox_MultipleUIUpdateEnd(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Entry: BulletInputArea.MultipleUIUpdateEnd()");

			//Restart UI Refresh On Bullet Control
			mSuspendUI = false;

			//Push Buffered (Missed) Updates 
			ActivityGroupUpdateComplete();

			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Exit : BulletInputArea.MultipleUIUpdateEnd()");
		}

		private void mBulletBox_MultipleUIUpdateStart(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Entry: BulletInputArea.MultipleUIUpdateStart()");

			//Suspend UI Refresh On Bullet Control
			mSuspendUI = true;

			Trace.Write(eTraceLevel.VERBOSE_FLOW, "Exit : BulletInputArea.MultipleUIUpdateStart()");
		}
		#endregion
		
		/// <summary>
		/// Returns the same value as CurrentSelection, or null after Clear.
		/// </summary>
		public IBulletRO SelectedBullet
		{
			get
			{
				if(mBulletBox != null)
					return mBulletBox.GetSelectedBullet();
				else
					return null;
			}
		}

		/// <summary>
		/// Returns an empty string rather than null once the box is cleared.
		/// </summary>
		public string SelectedText
		{
			get
			{
				if(mBulletBox != null)
					return mBulletBox.SelectedText;
				else
					return "";
			}
		}

		/// <summary>
		/// Passes the text to the box; does nothing after Clear.
		/// </summary>
		public void InsertText( string xiText )
		{
			if(mBulletBox != null)
				mBulletBox.InsertText(xiText);
		}

		/// <summary>
		/// Passes the delete to the box; does nothing after Clear.
		/// </summary>
		public void DeleteSelectedText()
		{
			if(mBulletBox != null)
				mBulletBox.DeleteSelectedText();
		}
	}
}
