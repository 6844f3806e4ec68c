/*
 * Implements the shared behaviour of a page header made of a title panel, a divider and a bullet
 * panel that holds one BulletBoxControl per bullet type. Bullet boxes are created lazily, on the
 * first call that needs them, and stored in mBulletBoxControls keyed by eBulletType. Edits made in
 * the boxes (text, indent, swap, format, status, delete) are not applied here. Each one is turned
 * into change or destroy events wrapped between batch start and batch end calls, and the data
 * model answers through the refresh methods. Header reloads requested while the data model is
 * updating wait until the update completes, and subclasses supply the concrete title and
 * bullet-box layout through the abstract members.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using TalraBex.Commands;
using TalraBex.Common;
using TalraBex.Common.Exceptions;
using TalraBex.Common.MessageBox;
using static TalraBex.Constants;
using TalraBex.ConfigLibrary;
using TalraBex.Controller;
using TalraBex.DataModel;
using TalraBex.DataModel.Collections;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Comparers;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.UIState;
using TalraBex.ControlLib;
using TalraBex.ControlLib.BulletBox;
using TalraBex.ControlLib.Events;
using TalraBex.ControlLib.Grid;
using TalraBex.ControlLib.Header;
using TalraBex.ControlLib.Title;
using TalraBex.Language;
using TalraBex.ResizeLib;
using TalraBex.Utils;
using TalraBex.Utils.Trace;
using Infragistics.Win.UltraWinGrid;
namespace TalraBex.ControlLib.Header
{
	/// <summary>Base class for headers</summary>
	public abstract class HeaderBase : TalraBexComplexControlBase, IEditableTextControl, ITextPasteTarget
	{
		#region Public Delegates
		/// <summary>
		/// Signatures for the events this header raises to outside listeners; the handlers below
		/// re-raise bullet box events through them with the header itself as sender.
		/// </summary>
		public delegate void NewBullet    (object sender, NewBulletEventArgs e);
		public delegate void BulletTextChanged  (object sender, BulletTextChangedEventArgs e);
		public delegate void HeaderLayoutChanged(object sender, HeaderBaseStateEventArgs e);
		public delegate void MergeBullet  (object sender, MergeBulletEventArgs e);
		public delegate void RefreshHeaderBulletsFromCacheDelegate();
		#endregion
		//*********************  SECTION START:  Class Data Members  *********************//
		#region Private Data Members
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Set once CreateBulletBoxControls has run, so the lazy-creation checks in the position,
		/// lookup and format methods build the subclass's boxes only once.
		/// </summary>
		private bool mCreatedBulletBoxes = false;
		#endregion
		#region Protected Data Members
	    protected Panel                  mTitlePanel;
	    protected Splitter               mTitleSplitter;
		protected Splitter               mDivider;
	    protected Panel                  mBulletPanel;
		/// <summary>
		/// Maps each eBulletType to its BulletBoxControl; lookups on a missing key return null, and
		/// Add throws on a key that is already present.
		/// </summary>
		protected Hashtable              mBulletBoxControls = new Hashtable();
		/// <summary>
		/// Per-type width ratios that RefreshUIFromExistingData uses to size each box that is not
		/// docked to Fill, relative to the header width.
		/// </summary>
		protected BulletSelectionItem[]  mPreviousBulletItems  = null;
		protected bool                   mPreviousShowBrilanixs = false;
		protected ArrayList              mTitleSelectionItems;
		protected Size                   mLastSlideSize = new Size(0,0);
	    /// <summary>
	    /// Wraps this header in a weak reference so that handlers held by longer-lived objects can
	    /// reach it without keeping it alive.
	    /// </summary>
	    protected WeakHeaderBaseContainer  mWeakContainer;
		protected BulletHelper.ProjectBulletsChangedHandler mProjectBulletChangedHandler;
		#endregion
		#region Class Events
		public event MergeBullet  OnMergeBullet;
		public event NewBullet    OnNewBullet;
		public event BulletTextChanged  OnBulletTextChanged;
		public event HeaderLayoutChanged OnHeaderLayoutChanged;
		#endregion
		//**********************  SECTION END:  Class Data Members  **********************//

		#region Abstract Methods
		protected abstract void CreateTitleControls();
		protected abstract void CreateBulletBoxControls();
		public abstract void RefreshBulletBoxText();
		protected abstract void SetupTitleControls(ArrayList xiSelection);
		protected abstract void SetupBulletBoxControls();
		protected abstract void BulletBoxControl_OnNewBullet(object sender, NewBulletEventArgs e);
		public abstract void RefreshHeaderBulletsFromCache();
		#endregion

		//***********************  SECTION START:  Constructor  ***********************//
		#region Constructor

		/// <summary>Default Constructor</summary>
		public HeaderBase(FormatDialogueDisplay xiDialogueDisplay) : base(xiDialogueDisplay)
		{
			// The three panels are built before CreateTitleControls runs because the subclass
			// override places its title controls into mTitlePanel; the bullet boxes themselves are
			// not created here.
			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Entry: HeaderBase.HeaderBase()");
			InitializeComponent();

			mTitlePanel = new Panel();
			mDivider    = new Splitter();
			mBulletPanel    = new Panel();

			mTitlePanel.BorderStyle = BorderStyle.None;
			mBulletPanel.BorderStyle    = BorderStyle.None;
			mTitlePanel.Dock        = DockStyle.Top;
			mDivider.Dock           = DockStyle.Top;
			mBulletPanel.Dock           = DockStyle.Fill;

			// Windows Forms docks controls in reverse collection order, so the title panel (added
			// last) takes the top, the divider sits beneath it, and the bullet panel fills what is
			// left.
			this.Controls.Add(mBulletPanel);
			this.Controls.Add(mDivider);
			this.Controls.Add(mTitlePanel);

			mWeakContainer = new WeakHeaderBaseContainer(this);
			// This subscribes to a settings object that outlives the control; Dispose removes the
			// handler again so the settings event does not keep a disposed header reachable.
			CustomSettings.Colours.DefaultItemTextChanged += new EventHandler(Colours_OnDefaultItemTextChanged);

			// This is a virtual call made from the constructor, so the subclass override runs
			// before the subclass's own constructor body and must not depend on fields that body
			// sets.
			CreateTitleControls();

			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Exit : HeaderBase.HeaderBase()");
		}
		/// <summary>
		/// A change to the default item text colour makes the header reload; RefreshHeader defers
		/// the reload if the data model is in the middle of an update.
		/// </summary>
		private void Colours_OnDefaultItemTextChanged(object sender, EventArgs e)
		{
			RefreshHeader();
		}
		/// <summary>
		/// Does nothing here; the header does not shrink or trim its data to fit the space
		/// available.
		/// </summary>
		public override void FitDataToSpaceAvailable()
		{
		}

		#endregion
		//************************  SECTION END:  Constructor  ************************//
		#region Protected Methods
	    protected override eCursorType CursorTypeFromPosition(Point xiPosition)
	    {
			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Entry: HeaderBase.CursorTypeFromPosition()");
	        // Starts at the standard cursor and lets the bullet box under the screen point decide.
	        // If several box bounds contain the point, the last one in the panel's control order
	        // wins.
	        eCursorType lCursorType = eCursorType.Standard;
	        Point lMousePoint =mBulletPanel.PointToClient(xiPosition);
			
			foreach (Control lControl in mBulletPanel.Controls)
			{
				if (lControl is BulletBoxControl)
				{
					if (lControl.Bounds.Contains(lMousePoint))
					{
						lCursorType = ((BulletBoxControl)lControl).CursorTypeFromScreenPosition(xiPosition);
					}
				}
			}
			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Exit : HeaderBase.CursorTypeFromPosition()");
	        return lCursorType;
	    }

		/// <summary>
		/// Builds a box with its title shown, status markers hidden and the rendering panel
		/// visible. It does not add the box to mBulletBoxControls or to any panel; the caller does
		/// that.
		/// </summary>
		protected BulletBoxControl NewBulletBox(eBulletType xiType, string xiTitle, Font xiFont, bool xiAllowIndentedBullet)
		{
			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Entry: HeaderBase.NewBulletBox()");
			
			BulletBoxControl lBulletBoxControl = new BulletBoxControl();
			lBulletBoxControl.BulletType                        = xiType;
			lBulletBoxControl.TitleText                         = xiTitle;
			lBulletBoxControl.TitleFont                         = xiFont;
			lBulletBoxControl.ShowTitle                         = true;
			lBulletBoxControl.AllowIndentedBullets              = xiAllowIndentedBullet;
			lBulletBoxControl.ShowBrilanixs                     = false;
			lBulletBoxControl.DisplayRenderingPanel             = true;
			lBulletBoxControl.EditModeBackColour                = CustomSettings.Colours.HeaderBulletBoxEditModeColour;
			// Hooks the header's DisplayCursor handler to mouse movement over the box's rendering
			// panel, so the header is notified while the pointer moves over a box.
			lBulletBoxControl.AttachMouseMoveHandlerToRenderingPanel(new MouseEventHandler(DisplayCursor));

			// Every box made here has its bullet events routed back through this header, which
			// turns them into data-model change events.
			RegisterBulletEvents(lBulletBoxControl);
			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Exit:  HeaderBase.NewBulletBox()");
			return lBulletBoxControl;
		}

		protected override void SetControlAccepts()
		{
			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Entry: HeaderBase.SetControlAccepts()");

			// The user can drag and drop Bullets onto the this control
			ApplicationStateManager.Instance.ControlAccepts = (eDataModelItemType.Bullet);

			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Exit: HeaderBase.SetControlAccepts()");
		}

		public override void                TidyUp()
		{
			base.TidyUp();
		}

		/// <summary>
		/// Returns the Bullet.SortOrder property by name through reflection, so generic reordering
		/// code can read and write bullet order without knowing the Bullet type.
		/// </summary>
		public override System.Reflection.PropertyInfo GetSortOrderProperty()
		{
			return typeof(Bullet).GetProperty("SortOrder");
		}

		/// <summary>
		/// Returns null, meaning header bullets offer no hidden flag to toggle.
		/// </summary>
		public override System.Reflection.PropertyInfo GetHiddenProperty()
		{
			return null;
		}

		public override UpdateCommand ChangeToUserSort()
		{
			// Not a suitable concept for this control
			return null;
		}
		/// <summary>
		/// Returns the next/previous bullet located
		/// in the collection that contains the current
		/// bullet (xiStartItem)
		/// </summary>
		public virtual IProjectDataObjectBaseRO GetNextItem(IProjectDataObjectBaseRO xiStartItem, Boolean xiSearchUp)
		{
			//  Finds the base collection (activity, project etc) that contains the starting bullet then
			//  searches for the next bullet in the same base collection. Nor recursing through the whole project.
			
			if (xiStartItem is Bullet)
			{
				// Finds the sibling collection of the same type on the bullet's parent. Only a
				// Project or an ActivityGroup parent and the five types below are handled; any
				// other combination leaves the collection null and leads to the exception further
				// down.
				IBulletCollectionRO lBulletCollection = null;
				IBulletRO lStartingBullet = (IBulletRO)xiStartItem;
				switch (lStartingBullet.Type)
				{
						case  eBulletType.BudgetText:
							if (lStartingBullet.Parent is Project)
							{
								lBulletCollection = ((IProjectRO)lStartingBullet.Parent).BudgetBullets;
							}
							else if (lStartingBullet.Parent is ActivityGroup)
							{
								lBulletCollection = ((IActivityGroupRO)lStartingBullet.Parent).BudgetBullets;
							}
							break;
						case  eBulletType.DeliverableText:
							if (lStartingBullet.Parent is Project)
							{
								lBulletCollection = ((IProjectRO)lStartingBullet.Parent).DeliverableBullets;
							}
							else if (lStartingBullet.Parent is ActivityGroup)
							{
								lBulletCollection = ((IActivityGroupRO)lStartingBullet.Parent).DeliverableBullets;
							}
							break;
						case  eBulletType.ProjectIssueText:
							if (lStartingBullet.Parent is Project)
							{
								lBulletCollection = ((IProjectRO)lStartingBullet.Parent).KeyIssueBullets;
							}
							else if (lStartingBullet.Parent is ActivityGroup)
							{
								lBulletCollection = ((IActivityGroupRO)lStartingBullet.Parent).KeyIssueBullets;
							}
							break;
						case  eBulletType.ProjectObjectiveText:
							if (lStartingBullet.Parent is Project)
							{
								lBulletCollection = ((IProjectRO)lStartingBullet.Parent).ProjectObjectiveBullets;
							}
							else if (lStartingBullet.Parent is ActivityGroup)
							{
								lBulletCollection = ((IActivityGroupRO)lStartingBullet.Parent).ProjectObjectiveBullets;
							}
							break;
						case  eBulletType.SuccessMetricText:
							if (lStartingBullet.Parent is Project)
							{
								lBulletCollection = ((IProjectRO)lStartingBullet.Parent).SuccessMetricBullets;
							}
							else if (lStartingBullet.Parent is ActivityGroup)
							{
								lBulletCollection = ((IActivityGroupRO)lStartingBullet.Parent).SuccessMetricBullets;
							}
							break;
					}
				//  Save the current bullet so if we find out next bullet is indented beyond the
				//  indent limit we can return the current bullet
				IBulletRO lNextBullet = lStartingBullet;
				// Save the indent option
				Boolean lIndentAllowed = ControlFromBulletEnum(lStartingBullet.Type).AllowIndentedBullets;
				// This is reached only once a collection was found. The indent rule was read just
				// above from the box for this bullet type, which ControlFromBulletEnum may create
				// on first use.
				if (lBulletCollection != null)
				{
					// Lets sort this out to make sure were in bullet sort order!
					lBulletCollection = ((TalraBexCollectionBase)(BulletCollection)lBulletCollection).Sort(new BulletSortOrderComparer(true)) as IBulletCollectionRO;
					// The loop walks from one end towards the start bullet and stops at index end
					// without visiting it. With search-up, for example, over the sorted list
					// [A,B,C,D] with C as the start, the loop visits A, then B, then breaks at C
					// and returns B, the nearest earlier bullet.
					Int32 start;
					Int32 end;
					Int32 step;
					if(xiSearchUp)
					{
						start = 0;
						end = lBulletCollection.Count - 1;
						step = 1;
					}
					else
					{
						start = lBulletCollection.Count - 1;
						end = 0;
						step = -1;	 
					}
					// With a single bullet, start equals end, so the loop body never runs and the
					// start bullet itself is returned.
					for (Int32 i = start; i != end; i += step)
					{
						IBulletRO lBullet = lBulletCollection[i];
						// Once we've reached the starting bullet then drop out a return its next
						// highest or lowest element.
						if(lBullet == lStartingBullet) { break; }
						// When the box forbids indentation, indented bullets are skipped, so the
						// result is the nearest bullet at level 0, or the start bullet if none
						// qualifies.
						if(lIndentAllowed || lBullet.IndentLevel == 0)
						{
							lNextBullet = lBullet;
						}
					}
					
					return lNextBullet;
					
				}
				else
				{
					// Thrown both for an unsupported bullet type and for a parent that is neither
					// a Project nor an ActivityGroup.
					throw new InvalidParameterException(eExceptionSeverity.Informational, "Tried to get the next item in a bullet collection not supported in HeaderBase.GetNextItem");
				}
				
			}
			else
			{
				throw new InvalidParameterException(eExceptionSeverity.Informational, "Tried to get the next item after a non-bullet in HeaderBase.GetNextItem");
			}
		}
		
		/// <summary>
		/// Forces the current bullet selection to be deleted, providing it is a bullet
		/// </summary>
		/// <param name="xiShowConfirmation">True if a confirmation dialog should be displayed before deleting the selection</param>
		public override void DeleteSelection(bool xiShowConfirmation)
		{
			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Entry: HeaderBase.DeleteSelection");
			
			// The selection array can hold a null entry when nothing is focused; the `is Bullet`
			// test below treats null as "not a bullet".
			IProjectDataObjectBaseRO[] lSelection = CurrentSelection(false);

			bool lBulletIncluded = false;

			foreach(IProjectDataObjectBaseRO lItem in lSelection)
			{
				if(lItem is Bullet)
				{
					lBulletIncluded = true;
					break;
				}
			}

			if(lBulletIncluded)
			{
				// The confirmation is asked only once, and only when at least one bullet is in the
				// selection.
				if (xiShowConfirmation)
				{
					// question the user as to whether they really want to delete
					string lText    = TalraBex.Language.StringCache.Instance.GetString("MessageBoxConfirmDeleteTextTag");
					string lCaption = TalraBex.Language.StringCache.Instance.GetString("MessageBoxConfirmDeleteCaptionTag");
					// The box is created with Yes as the default and a "DeleteItem" key passed to
					// SuppressibleMessageBox; any result other than Yes cancels the whole delete.
					TalraBex.Common.MessageBox.SuppressibleMessageBox lBox = new TalraBex.Common.MessageBox.SuppressibleMessageBox(
						lText, lCaption, MessageBoxButtons.YesNo, new DialogResult[]{DialogResult.Yes}, DialogResult.Yes, "DeleteItem");
					if(lBox.Show() != DialogResult.Yes)
					{
						lBulletIncluded = false;
					}
				}
			}
			
			if(lBulletIncluded)
			{
				// All destroy notifications go inside one batch start/end pair so that they form a
				// single grouped change; non-bullet items in the selection are ignored.
				FireOnBatchStart(this, new ControlBatchEventArgs());
				foreach(IProjectDataObjectBaseRO lRO in lSelection)
				{
					if(lRO is Bullet)
					{
						FireOnControlDestroyed(this, new ControlDestroyedEventArgs((DataObjectBase)lRO));
					}
				}
				FireOnBatchEnd(this, new ControlBatchEventArgs());	
			}
			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Exit:  HeaderBase.DeleteSelection");
		
		}
		
		/// <summary>
		/// Deletes every bullet in the box under the given screen point. Nothing happens if no
		/// visible, selected box is there or if the box reports no bullets.
		/// </summary>
		public void ClearBulletBoxAtPosition(Point xiPosition)
		{
			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Entry: HeaderBase.ClearBulletBoxAtPosition()");
			
			BulletBoxControl lBulletBoxControl = GetBulletBoxAtPosition(xiPosition);
			if (lBulletBoxControl != null)
			{
				IBulletCollectionRO lTempBullets = lBulletBoxControl.GetAllBullets();
				if(lTempBullets != null)
				{
					FireOnBatchStart(this, new ControlBatchEventArgs());		
					foreach (IBulletRO lBullet in lTempBullets)
					{
						FireOnControlDestroyed(this, new ControlDestroyedEventArgs((DataObjectBase)lBullet));
					}
					FireOnBatchEnd(this, new ControlBatchEventArgs());	
				}
			}

			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Exit : HeaderBase.ClearBulletBoxAtPosition()");
		}
		
		/// <summary>
		/// Gives every bullet in the box under the point the same font and colour. Two change
		/// events are fired per bullet, one for Font and one for Colour, all inside one batch.
		/// </summary>
		public void FormatBulletBoxAtPosition(Point xiPosition, Font xiNewFont, Color xiNewColour)
		{
			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Entry: HeaderBase.FormatBulletBoxAtPosition()");

			if (!mCreatedBulletBoxes)
			{
				CreateBulletBoxControls();
				mCreatedBulletBoxes = true;
			}
			BulletBoxControl lBulletBoxControl = GetBulletBoxAtPosition(xiPosition);
			if (lBulletBoxControl != null)
			{
				IBulletCollectionRO lTempBullets = lBulletBoxControl.GetAllBullets();
				if(lTempBullets != null)
				{
					FireOnBatchStart(this, new ControlBatchEventArgs());

					foreach (IBulletRO lBullet in lTempBullets)
					{
						FireOnControlChanged(this, new ControlChangedEventArgs(lBullet, typeof(Bullet).GetProperty("Font"), xiNewFont));
						FireOnControlChanged(this, new ControlChangedEventArgs(lBullet, typeof(Bullet).GetProperty("Colour"), xiNewColour));
					}
					FireOnBatchEnd(this, new ControlBatchEventArgs());	
				}
			}
			
			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Exit : HeaderBase.FormatBulletBoxAtPosition()");
		}
		
		
		/// <summary>
		/// Takes a point in screen coordinates. A box qualifies only if it contains the point and
		/// its type is listed in the current bullet selection, so boxes that are created but not
		/// selected are never returned.
		/// </summary>
		private BulletBoxControl GetBulletBoxAtPosition(Point xiPosition)
		{
			if (!mCreatedBulletBoxes)
			{
				CreateBulletBoxControls();
				mCreatedBulletBoxes = true;
			}
			BulletBoxControl lBulletBoxControl = null;
			foreach (BulletBoxControl lControl in mBulletBoxControls.Values)
			{
				if (lControl.Bounds.Contains(mBulletPanel.PointToClient(xiPosition)))
				{
					// Assumes ControlState is a PageHeaderControlState; any other state type makes
					// this cast throw.
					foreach (BulletSelectionItem lItem in ((PageHeaderControlState)ControlState).BulletSelection)
					{
						if (lItem.BulletType == lControl.BulletType)
						{
							lBulletBoxControl = lControl;
							break;
						}
					}
				}
				if (lBulletBoxControl is BulletBoxControl)
				{
					break;
				}
			}
			return lBulletBoxControl;
		}
		
		/// <summary>
		/// Cancelling makes every created box reload its bullets through RefreshBullets; no change
		/// events are fired.
		/// </summary>
		public override void CancelAction()
		{
			foreach (BulletBoxControl l in mBulletBoxControls.Values)
			{
				l.RefreshBullets();
			}
		}

		public override void ReceiveFocus(bool xiStart)
		{
		}
		#endregion
		#region Public Methods

		/// <summary>
		/// Always returns a one-element array. The element is the focused box's selected bullet, or
		/// null when no box has focus or nothing is selected.
		/// </summary>
		public override IProjectDataObjectBaseRO[] CurrentSelection(bool xiForceSelection)
		{
			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Entry: HeaderBase.CurrentSelection()");
			IProjectDataObjectBaseRO lSelectedBullet = null;

			BulletBoxControl lBoxControl = CurrentBulletBox();
			if(lBoxControl != null)
			{
				lSelectedBullet = lBoxControl.GetSelectedBullet();
			}

			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Exit: HeaderBase.CurrentSelection()");
			return new IProjectDataObjectBaseRO[] {lSelectedBullet};
		}
		#region Attributes

		/// <summary>
		/// Pasting plain text is always allowed into a header.
		/// </summary>
		public override bool TextualPastePermitted
		{
			get { return true; }
		}

		/// <summary>
		/// Searches the table of created boxes and returns the selection of the first one that
		/// contains focus, or null. The exit trace is written only when nothing is found.
		/// </summary>
		public TalraBex.DataModel.Objects.ReadOnly.IBulletRO GetSelectedBullet()
		{
			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Entry: BulletBoxControl.GetSelectedBullet()");

			foreach(BulletBoxControl lBoxControl in mBulletBoxControls.Values)
			{
				if(lBoxControl.ContainsFocus)
				{
					return lBoxControl.GetSelectedBullet();
				}
			}

			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Exit : BulletBoxControl.GetSelectedBullet()");
			return null;
		}

		/// <summary>
		/// Scans the bullet panel's child controls rather than the table, so only boxes currently
		/// placed on the panel count. If several report focus, the last one in control order is
		/// returned.
		/// </summary>
		public BulletBoxControl CurrentBulletBox()
		{
			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Entry: HeaderBase.CurrentBulletBox()");
	        BulletBoxControl lBulletBoxControl = null;
	        
			foreach (Control lControl in mBulletPanel.Controls)
			{
				if (lControl.ContainsFocus && lControl is BulletBoxControl)
				{
					lBulletBoxControl = (BulletBoxControl) lControl;
				}
			}
			
			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Exit: HeaderBase.CurrentBulletBox()");
			return lBulletBoxControl;
		}
		#endregion 
		#region Boolean Checkers
		/// <summary>
		/// Only Bullet instances can be dropped onto a header; any other data object, including
		/// null, is refused.
		/// </summary>
		public override bool CanAcceptObject(ProjectDataObjectBase xiProjectDataObjectBase)
		{
			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Entry: HeaderBase.CanAcceptObject()");
			bool lCanAcceptObject = false;
			
			if(xiProjectDataObjectBase is Bullet)
			{
				lCanAcceptObject = true;
			}
			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Exit: HeaderBase.CanAcceptObject()");
			return lCanAcceptObject;
		}
		#endregion
		#region Modification

		/// <summary>
		/// Applies to the focused bullet box (either its selected bullet, or all its bullets when
		/// xiApplyToAll is set) and then to the project title if a TitleControl has focus.
		/// </summary>
		public override void FontChangeSelection(Font xiNewFont, Color xiNewColour, Boolean xiApplyToAll)
		{
			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Entry: HeaderBase.FontChangeSelection");
			//  Apply the font change to active control
			//  apply to all if ApplyToAll checkbox is true
			
			//  check for active bullet box control
			foreach (Control lControl in mBulletPanel.Controls)
			{
				if (lControl.ContainsFocus && lControl is BulletBoxControl)
				{
					BulletBoxControl lActiveBulletBoxControl = (BulletBoxControl) lControl;
					// The caret is saved before the change events and restored afterwards, because
					// applying the changes can rebuild the bullet controls and lose the caret.
					int lCursorPosFrom = -1;
					int lCursorPosTo = -1;
					lActiveBulletBoxControl.GetCursorPosition(out lCursorPosFrom, out lCursorPosTo);
					//  get bullets to change
					ArrayList lBulletsToChange = new ArrayList();
					// Without apply-to-all, a box with no selected bullet yields an empty list,
					// and the batch is then opened and closed with no change inside it.
					if (!xiApplyToAll)
					{
						IBulletRO lBulletRO = ((BulletBoxControl) lControl).GetSelectedBullet();
						if (lBulletRO != null)
						{
							lBulletsToChange.Add(lBulletRO);
						}
					}
					else
					{
						BulletBoxControl lBulletBoxControl = (BulletBoxControl) lControl;
						for (int i = 0; i < lBulletBoxControl.Count; i++)
						{
							lBulletsToChange.Add(lBulletBoxControl.GetBullet(i));
						}
					}
					//  make change
					FireOnBatchStart(this, new ControlBatchEventArgs("qqEDC"));
					
					// Each bullet gets one change event that carries both properties in a
					// Hashtable keyed by PropertyInfo, so Font and Colour are applied as one
					// change rather than as two.
					foreach (IBulletRO lBullet in lBulletsToChange)
					{
						Hashtable lChanges = new Hashtable();
						//  font
						System.Reflection.PropertyInfo lFontProp = lBullet.GetType().GetProperty("Font");
						lChanges.Add(lFontProp, xiNewFont);
						//  colour
						System.Reflection.PropertyInfo lColourProp = lBullet.GetType().GetProperty("Colour");
						lChanges.Add(lColourProp, xiNewColour);
						//  make change
						FireOnControlChanged(this, new ControlChangedEventArgs(lBullet, lChanges));
					}
					FireOnBatchEnd(this, new ControlBatchEventArgs());
					if (lActiveBulletBoxControl != null)
					{
						lActiveBulletBoxControl.SetCursorPosition(lCursorPosFrom, lCursorPosTo);
					}
				}
			}
			//  update font on title if present
			foreach (Control lControl in mTitlePanel.Controls)
			{
				IProjectRO lProject = DataModel.Interface.Instance.CurrentProject;
				// Title formatting is stored on the current project as ProjectTitleFont and
				// ProjectTitleColour, not on the title control.
				if (lControl.ContainsFocus && lControl is TitleControl)
				{
					Hashtable lChanges = new Hashtable();
					//  font
					System.Reflection.PropertyInfo lFontProp = lProject.GetType().GetProperty("ProjectTitleFont");
					lChanges.Add(lFontProp, xiNewFont);
					//  colour
					System.Reflection.PropertyInfo lColourProp = lProject.GetType().GetProperty("ProjectTitleColour");
					lChanges.Add(lColourProp, xiNewColour);
					//  make change
					FireOnControlChanged(this, new ControlChangedEventArgs(lProject, lChanges));
				}
			}

			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Exit:  HeaderBase.FontChangeSelection");
		}
		
		/// <summary>
		/// Finds a target in priority order: the selected bullet in a focused box, and otherwise
		/// the current project's title when a TitleControl has focus. Colour changes need only the
		/// colour property; style and size changes also need the current font.
		/// </summary>
		public override void FontStyleChangeSelection(eFontStyleChange xiStyleChange, Color xiNewColour)
		{
			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Entry: HeaderBase.FontStyleChangeSelection()");

			//  Apply format change to selection (multiple cursor position appears not to work?)
			//  if no selection apply to whole bullet at cursor position
			  
			IProjectDataObjectBaseRO lRO = null;
			// These stay null when nothing suitable has focus, and every branch below then does
			// nothing except restore the caret.
			Font lFont = null;
			System.Reflection.PropertyInfo lColourProp = null;
			System.Reflection.PropertyInfo lFontProperty = null;
			BulletBoxControl lCurrentBoxControl = null;
			
			// The loop stops only once a selected bullet is found. A focused box with no selection
			// still becomes lCurrentBoxControl, so its caret is saved and restored.
			foreach (Control lControl in mBulletPanel.Controls)
			{
				if (lControl.ContainsFocus && lControl is BulletBoxControl)
				{
					lCurrentBoxControl = (BulletBoxControl) lControl;
					lRO = ((BulletBoxControl) lControl).GetSelectedBullet();
					if (lRO != null)
					{
						//  set attribs
						lColourProp = lRO.GetType().GetProperty("Colour");
						lFont = ((IBulletRO) lRO).Font;
						lFontProperty = lRO.GetType().GetProperty("Font");
						break;
					}
				}
			}
			
			if (lRO == null)
			{
				foreach (Control lControl in mTitlePanel.Controls)
				{
					if (lControl.ContainsFocus && lControl is TitleControl)
					{		
						lRO = DataModel.Interface.Instance.CurrentProject;
						lColourProp = lRO.GetType().GetProperty("ProjectTitleColour");
						lFont = ((IProjectRO)lRO).ProjectTitleFont;
						lFontProperty = lRO.GetType().GetProperty("ProjectTitleFont");
						break;	
					}
				}
			}
			int lCursorPosFrom = -1;
			int lCursorPosTo = -1;
			if (lCurrentBoxControl != null)
			{
				lCurrentBoxControl.GetCursorPosition(out lCursorPosFrom, out lCursorPosTo);
			}
			if (xiStyleChange == eFontStyleChange.Colour)
			{
				if (lColourProp != null)
				{
					FireOnBatchStart(this, new ControlBatchEventArgs());
					FireOnControlChanged(this, new ControlChangedEventArgs(lRO, lColourProp, xiNewColour));
					FireOnBatchEnd(this, new ControlBatchEventArgs());
				}
			}
			else if (lRO != null && lFont != null && lFontProperty != null)
			{
				//  get current font
				FontStyle lFontStyle = lFont.Style;
				// Each "Not" case keeps only the other two flags. For example, Bold|Italic ANDed
				// with Italic|Underline gives Italic; Strikeout is also dropped by these masks.
				switch (xiStyleChange)
				{
					case eFontStyleChange.Bold :
						lFontStyle = lFontStyle |= FontStyle.Bold;
						break;
					// A new Font is sent only when the style really changes, so a Bold request on
					// text that is already bold fires nothing.
					case eFontStyleChange.NotBold :
						FontStyle lBold = FontStyle.Italic | FontStyle.Underline;
						lFontStyle = lFontStyle &= lBold;
						break;
					case eFontStyleChange.Italic :
						lFontStyle = lFontStyle |= FontStyle.Italic;
						break;
					case eFontStyleChange.NotItalic :
						FontStyle lItalic = FontStyle.Bold | FontStyle.Underline;
						lFontStyle = lFontStyle &= lItalic;
						break;
					case eFontStyleChange.NotUnderline :
						FontStyle lUnderline = FontStyle.Bold | FontStyle.Italic;
						lFontStyle = lFontStyle &= lUnderline;
						break;	
					case eFontStyleChange.Underline :
						lFontStyle = lFontStyle |= FontStyle.Underline;
						break;	
				}
				//  whew - only change if necessary!
				if (lFont.Style != lFontStyle)
				{
					FireOnBatchStart(this, new ControlBatchEventArgs());
					FireOnControlChanged(this, new ControlChangedEventArgs(lRO, lFontProperty, 
						new Font(lFont.Name, lFont.Size, lFontStyle)));
					FireOnBatchEnd(this, new ControlBatchEventArgs());
				}
				else if (xiStyleChange == eFontStyleChange.Increment && lFont.Size < 24)
				{
					FireOnBatchStart(this, new ControlBatchEventArgs());
					// Increment and Decrement leave the style unchanged and so reach these
					// branches. The size moves by one point within 6 and 24; for example 12
					// becomes 13, while a font already at 24 does not grow.
					float lNewSize = lFont.Size + 1;
					FireOnControlChanged(this, new ControlChangedEventArgs(lRO, lFontProperty, 
						new Font(lFont.Name, lNewSize, lFontStyle)));
					FireOnBatchEnd(this, new ControlBatchEventArgs());
				}
				else if (xiStyleChange == eFontStyleChange.Decrement && lFont.Size > 6)
				{
					FireOnBatchStart(this, new ControlBatchEventArgs());
					float lNewSize = lFont.Size - 1;
					FireOnControlChanged(this, new ControlChangedEventArgs(lRO, lFontProperty, 
						new Font(lFont.Name, lNewSize, lFontStyle)));
					FireOnBatchEnd(this, new ControlBatchEventArgs());
				}
			}
			// Restored even when no change was fired, using the values captured before any change.
			if (lCurrentBoxControl != null)
			{
				lCurrentBoxControl.SetCursorPosition(lCursorPosFrom, lCursorPosTo);
			}
			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Exit : HeaderBase.FontStyleChangeSelection()");
		}

		/// <summary>
		/// xiTitleRatio is the title's share of the slide height. For example, a slide height of
		/// 540 with a ratio of 0.2 and a HeightRatio of 1.0 gives a title panel 108 pixels high.
		/// </summary>
		protected void ResizePanels(float xiTitleRatio)
		{
			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Entry: HeaderBase.ResizePanels()");
			
			Trace.Write(eTraceLevel.MEDIUM_LEVEL_TRACING, "Set the location, width and size of the title Panel (in ResizePanels)");
			mTitlePanel.Location     = new Point(0,0);
			mTitlePanel.Width        = this.Width;
			float lHeightRatio = mControlState.HeightRatio;
			float lUsualTitleRatio = 0;
			lUsualTitleRatio = xiTitleRatio;
			mTitlePanel.Height  = (int)(ResizeManager.SlideSize.Height * lUsualTitleRatio * lHeightRatio);


			Trace.Write(eTraceLevel.MEDIUM_LEVEL_TRACING, "Set the location, width and size of the bullet Panel (in ResizePanels)");
			// The ratio is taken before the bullet panel is resized, so it is the new header width
			// over the old panel width. Going from 400 to 600 gives 1.5, and a child at Left 100
			// and Width 200 moves to 150 and 300.
			double lRatio = ((double) this.Width / (double) mBulletPanel.Width);
			// Layout is suspended on the panel and on each child so that no intermediate layout
			// pass runs while positions and sizes are being scaled.
			mBulletPanel.SuspendLayout();
			foreach (Control lCtrl in mBulletPanel.Controls)
			{
				lCtrl.SuspendLayout();
			}
			mBulletPanel.Location    = new Point(0, mTitlePanel.Height);
			mBulletPanel.Size        = new Size(this.Width, this.Height - mTitlePanel.Height);

			//  the following loop won't work simultaneously! Changing the first control
			//  will put another one out?

			foreach (Control lControl in mBulletPanel.Controls)
			{
				lControl.Left = (int) (lControl.Left * lRatio);
				lControl.Width = (int) (lControl.Width * lRatio);
			}
			mBulletPanel.ResumeLayout();
			foreach (Control lCtrl in mBulletPanel.Controls)
			{
				lCtrl.ResumeLayout();
			}

			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Exit: HeaderBase.ResizePanels()");
		}

		/// <summary>
		/// Routes eleven bullet box events into this header. Handlers are added, not replaced, so
		/// registering the same box twice would deliver each event twice.
		/// </summary>
		protected void RegisterBulletEvents(BulletBoxControl xiControl)
		{
			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Entry: HeaderBase.RegisterBulletEvents()");
			
			xiControl.OnBulletTextChanged            += new BulletBoxControl.BulletTextChanged(BulletBoxControl_OnBulletTextChanged);
			xiControl.OnMergeBullet                  += new BulletBoxControl.MergeBullet(BulletBoxControl_OnMergeBullet);
			xiControl.OnNewBullet                    += new BulletBoxControl.NewBullet(BulletBoxControl_OnNewBullet);
			xiControl.OnSwapBullet                   += new BulletBoxControl.SwapBullet(xiControl_OnSwapBullet);
			xiControl.OnBulletIndentChanged          += new BulletBoxControl.BulletIndentChanged(xiControl_OnBulletIndentChanged);
			xiControl.OnDeleteEmptyBullet            += new BulletBoxControl.DeleteBullet(xiControl_OnDeleteEmptyBullet);
			xiControl.OnBulletBrilanixClicked        += new BulletBoxControl.BulletBrilanixClicked(xiControl_OnBrilanixClicked);
			xiControl.OnBulletControlRightClicked    += new EventHandler(BulletControlRightClicked);
			xiControl.OnFormatBullet                 += new BulletBoxControl.FormatBullet(BulletControl_OnFormatBullet);
			xiControl.Enter                          += new EventHandler(xiControl_Enter);
			xiControl.Leave                          += new EventHandler(xiControl_Leave);
			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Exit: HeaderBase.RegisterBulletEvents()");
		}
		
		/// <summary>
		/// Empty hook that subclasses may override.
		/// </summary>
		public virtual void CIABound()
		{
		}
		
		protected override void RefreshUIFromDataInternal(IProjectDataObjectBaseRO xiItem)
		{
			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Entry: HeaderBase.RefreshUIFromDataInternal");
			base.RefreshUIFromDataInternal(xiItem);
			
			// Only a bullet in the changed item selects a box to refresh. The box comes from
			// ControlFromBulletEnum, which can create it, and is null for bullet types that have
			// no box.
			ArrayList lControlsToUpdate = new ArrayList();

			IBulletRO BulletRO = xiItem as IBulletRO;
			if(BulletRO != null)
			{
				BulletBoxControl lControl = ControlFromBulletEnum(BulletRO.Type);
				if(!lControlsToUpdate.Contains(lControl))
				{
					lControlsToUpdate.Add(lControl);
				}
			}

			foreach (BulletBoxControl lControl in lControlsToUpdate)
			{
				if (lControl != null)
				{
					lControl.RefreshBullets();
				}
			}

			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Exit:  HeaderBase.RefreshUIFromDataInternal");
		}
		
		/// <summary>
		/// Refreshes only the boxes that are attached to a parent, then reapplies the saved width
		/// ratios. For example, a header 800 wide with a ratio of 0.25 gives a box 200 wide, at the
		/// full header height.
		/// </summary>
		public override void RefreshUIFromExistingData()
		{
			foreach (BulletBoxControl lControl in mBulletBoxControls.Values)
			{
				if (lControl.Parent != null)
				{
					lControl.RefreshBullets();
				}
			}
			
			if (mPreviousBulletItems != null)
			{
				foreach (BulletSelectionItem lItem in mPreviousBulletItems)
				{
					BulletBoxControl lControl = (BulletBoxControl)mBulletBoxControls[lItem.BulletType];
					
					if (lControl != null && lControl.Dock != DockStyle.Fill)
					{
						lControl.Width = (int)(Width * lItem.BulletWidthRatio);
						lControl.Height = Height;
					}
				}
			}
		}

        /// <summary>
        /// After the base resize, each bullet box on the panel is asked to lay out its title again
        /// at the new scale.
        /// </summary>
        protected override void ResizeInternal()
        {
            base.ResizeInternal();
            // Must make the bullet boxes refresh their titles with this new flash of scalableness
            foreach (Control lControl in mBulletPanel.Controls)
            {
                BulletBoxControl lBulletBoxControl = lControl as BulletBoxControl;
                if (lBulletBoxControl != null)
                {
                    // Trigger the updates
                    lBulletBoxControl.MakeTitleVisible();
                }
            }
        }

		/// <summary>
		/// Reacts to control-state changes only while the header sits on a form; a detached header
		/// ignores them.
		/// </summary>
		public void ControlStateHandler(object xiSender, ControlStateUpdatedInDataModelArgs xiArgs)
		{
			if (FindForm() != null)
			{
				RefreshUIFromExistingData();
			}
		}

	    /// <summary>
	    /// Creates the subclass's boxes the first time it is called. A type that those did not
	    /// include is built on demand through CreateBulletBox, which returns null for types it does
	    /// not handle.
	    /// </summary>
	    public BulletBoxControl ControlFromBulletEnum(eBulletType xiBulletType)
		{
			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Entry: HeaderBase.ControlFromBulletEnum()");
			
			if (!mCreatedBulletBoxes)
			{
				CreateBulletBoxControls();
				mCreatedBulletBoxes = true;
			}
			
	        BulletBoxControl lBulletBoxControl = null;
			
			if (mBulletBoxControls.ContainsKey(xiBulletType))
			{
				lBulletBoxControl = (BulletBoxControl)mBulletBoxControls[xiBulletType];
			}
			else
			{
				lBulletBoxControl = CreateBulletBox(xiBulletType);
			}
			
			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Exit: HeaderBase.ControlFromBulletEnum()");
			return lBulletBoxControl;
		}
			
		/// <summary>
		/// Commits the edit in the active bullet first so that its text is stored before widths are
		/// recorded, then reports the two neighbouring boxes' width ratios through
		/// OnHeaderLayoutChanged inside a batch.
		/// </summary>
		protected void BulletSplitterMoved(object sender, SplitterEventArgs e)
		{
            FireOnBatchStart(this, new ControlBatchEventArgs());
			// Save current cursor info	so that this does not move when panels resize. 
			// If we just ended the bullet due to mouse clicks on the splitter, we don't restore
			// the cursor position, since there ought to no longer be a BulletBoxControl to
			// return the cursor to
			int lPos = int.MinValue;
			// int.MinValue means no caret was captured, either because no bullet control was
			// active or because the splitter click ended editing, and in that case the caret is
			// not restored.
			int lAnchor = int.MinValue;
			BulletBoxControl lActiveBulletBox = null;
			if(ActiveControl is BulletBoxControl)
			{
				lActiveBulletBox = ActiveControl as BulletBoxControl;
				if(lActiveBulletBox.ActiveControl is BulletControl)
				{
					lActiveBulletBox.GetCursorPosition(out lPos, out lAnchor);
					((BulletControl)lActiveBulletBox.ActiveControl).CommitChanges(eCutCopyPaste.Paste);
				}
			}
			
			// store the bullet sizes
			Splitter lSplitter = sender as Splitter;
			if (lSplitter != null && lSplitter.Parent != null && lSplitter.Parent == mBulletPanel)
			{
				// In the panel's control collection, the control after the splitter is treated as
				// the left box and the one before it as the right box.
				int lIndex = mBulletPanel.Controls.IndexOf(lSplitter);
				if (lIndex > 0 && lIndex < mBulletPanel.Controls.Count)
				{
					BulletBoxControl lLeftControl = mBulletPanel.Controls[lIndex + 1] as BulletBoxControl;
					BulletBoxControl lRightControl = mBulletPanel.Controls[lIndex - 1] as BulletBoxControl;
				
					// Widths are stored as fractions of the panel width. For example, 300 out of
					// 900 gives about 0.333, which RefreshUIFromExistingData later multiplies back
					// by the header width.
					float lLeftWidthRatio = (float)lLeftControl.Width / (float)mBulletPanel.Width;
					float lRightWidthRatio = (float)lRightControl.Width / (float)mBulletPanel.Width;
			
					eBulletType lLeftBulletType = lLeftControl.BulletType;
					eBulletType lRightBulletType = lRightControl.BulletType;

					BulletSelectionItem lLeftItem = new BulletSelectionItem(lLeftBulletType, lLeftWidthRatio );
					BulletSelectionItem lRightItem = new BulletSelectionItem(lRightBulletType, lRightWidthRatio );

					if(OnHeaderLayoutChanged != null)
					{
						HeaderBaseStateEventArgs lArgs = new HeaderBaseStateEventArgs();
						lArgs.BeforeBulletItem = lLeftItem;
						lArgs.AfterBulletItem = lRightItem;
						OnHeaderLayoutChanged(this, lArgs);
					}
				}
			}

			FireOnBatchEnd(this, new ControlBatchEventArgs());	

			// restore cursor to original spot
			if(lActiveBulletBox != null && lPos != int.MinValue && lAnchor != int.MinValue)
			{
				// The caret is restored only after the batch closes, so it lands on the bullets as
				// the batch has left them.
				lActiveBulletBox.SetCursorPosition(lPos, lAnchor);
			}
		}
		#endregion
		#endregion
		#region Private Methods

		/// <summary>
		/// Outside listeners receive the event first, with the header as sender; the standard text
		/// handling runs afterwards with the original box as sender.
		/// </summary>
		private void BulletBoxControl_OnBulletTextChanged(object sender, BulletTextChangedEventArgs e)
		{
			if(OnBulletTextChanged != null)
			{
				OnBulletTextChanged(this, e);
			}
			StandardOnBulletTextChanged(sender, e);
		}

		/// <summary>
		/// Same order as for text changes: the public event first, then the standard merge
		/// handling.
		/// </summary>
		private void BulletBoxControl_OnMergeBullet(object sender, MergeBulletEventArgs e)
		{
			if(OnMergeBullet != null)
			{
				OnMergeBullet(this, e);
			}
			StandardOnBulletMerge(sender, e);
		}

		public override void ChangeItemIndent(eChangeIndent xiIndent)
		{
			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Entry: HeaderBase.ChangeItemIndent()");
			// Acts only when focus is inside the bullet panel, and only on the focused box's
			// selected bullet.
			if ( mBulletPanel.ContainsFocus )
			{
				foreach (Control lControl in mBulletPanel.Controls)
				{
					if (lControl.ContainsFocus && lControl is BulletBoxControl)
					{
						BulletBoxControl lCurrentBoxControl = lControl as BulletBoxControl;
						if (lCurrentBoxControl != null)
						{
							IBulletRO lBullet = lCurrentBoxControl.GetSelectedBullet();
							if (lBullet != null) 
							{
							
								// The new level is the current level plus or minus one; for
								// example, Indent on level 1 requests level 2. Any other
								// eChangeIndent value requests the unchanged level.
								int NewIndentLevel = lBullet.IndentLevel;
								if (xiIndent == eChangeIndent.Indent)
								{
									NewIndentLevel = NewIndentLevel+1;
								} 
								else if(xiIndent == eChangeIndent.Outdent)
								{
									NewIndentLevel = NewIndentLevel-1;
								}
								// problems with new BulletControl being created and having default cursor position


								int lPos = -1;
								int lAnchor = -1;
								// The caret is saved and restored around the change because the
								// indent change can recreate the bullet control, which would
								// otherwise reset the caret.
								lCurrentBoxControl.GetCursorPosition(out lPos, out lAnchor );
					
								StandardOnBulletIndentChanged(lControl, new BulletIndentChangedEventArgs(lBullet, NewIndentLevel));
					
								if (lCurrentBoxControl != null)
								{
									lCurrentBoxControl.SetCursorPosition( lPos, lAnchor );
								}
							}
						}
					}
				}
			}
			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Exit : HeaderBase.ChangeItemIndent()");
		}

		/// <summary>
		/// Unlike the other re-raise helpers, this passes the caller's sender through unchanged
		/// instead of substituting the header.
		/// </summary>
		protected void RaiseOnNewBullet(object sender, NewBulletEventArgs e)
		{
			if(OnNewBullet!= null)
			{
				OnNewBullet(sender, e);
			}
		}



		/// <summary>
		/// Entering a bullet box marks the selection as changed.
		/// </summary>
		private void xiControl_Enter(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Entry: HeaderBase.BulletBoxControl_Enter()");

            SetSelectionChanged();

			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Exit: HeaderBase.BulletBoxControl_Enter()");
		}

		private void xiControl_Leave(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Entry: HeaderBase.BulletBoxControl_Leave");
            // Leaving a box clears the selection, except while the header is being disposed.
            if (!Disposing) SetSelectionChangedNull();
			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Exit: HeaderBase.BulletBoxControl_Leave");
		}
		
		private void xiControl_OnSwapBullet(object xiSender, BulletMovedEventArgs xiArgs)
		{
			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Entry : HeaderBase.xiControl_OnSwapBullet()");
			
			// Step 1: store where we are now, so we can go back here afterward
			BulletBoxControl lSenderControl = xiSender as BulletBoxControl;
			int lBulletOneIndex = -1;
			int lBulletTwoIndex = -1;

			if(lSenderControl != null)
			{
				// The caret range is read first, and then its first value is replaced by
				// BulletTwo's sort order, which is the sort order BulletOne receives in step 2.
				lSenderControl.GetCursorPosition(out lBulletOneIndex, out lBulletTwoIndex);

				lBulletOneIndex = xiArgs.BulletTwo.SortOrder;
			}

			// Step 2: Actually swap the bullets
			Hashtable lChanges2 = new Hashtable();
			Hashtable lChanges3 = new Hashtable();
			// For example, if BulletOne has sort order 3 and BulletTwo has 4, BulletOne is changed
			// to 4 and BulletTwo to 3. The values are read before either change is fired.
			PropertyInfo lSortOrderProp = typeof(Bullet).GetProperty("SortOrder");
			// Texts for bullet one and two so bullets don't get swapped back unconsciously
			PropertyInfo lTextProp = typeof(Bullet).GetProperty("Text");
			if (xiArgs.BulletOneText != null)
			{
				lChanges2.Add(lTextProp, xiArgs.BulletOneText);
			}
			if (xiArgs.BulletTwoText != null)
			{
				lChanges3.Add(lTextProp, xiArgs.BulletTwoText);
			}
			// Each bullet takes the other's sort order, read through reflection.
			lChanges2.Add(lSortOrderProp, lSortOrderProp.GetValue(xiArgs.BulletTwo, null));
			lChanges3.Add(lSortOrderProp, lSortOrderProp.GetValue(xiArgs.BulletOne, null));

			// Both change events are raised with the bullet itself as sender and are grouped in
			// one batch, so the swap forms a single change.
			FireOnBatchStart(xiSender, new ControlBatchEventArgs());
			FireOnControlChanged(xiArgs.BulletOne, new ControlChangedEventArgs(xiArgs.BulletOne, lChanges2));
			FireOnControlChanged(xiArgs.BulletTwo, new ControlChangedEventArgs(xiArgs.BulletTwo, lChanges3));
			FireOnBatchEnd(xiSender, new ControlBatchEventArgs());	
			
			// Step 3: restore the cursor position
			if(lSenderControl != null)
			{
				lSenderControl.SetCursorPosition(lBulletOneIndex, lBulletTwoIndex, true);
			}
			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Exit  : HeaderBase.xiControl_OnSwapBullet()");
		}
		
		/// <summary>
		/// Wraps the standard indent handling with a caret save and restore on the sending box.
		/// </summary>
		private void xiControl_OnBulletIndentChanged(object xiSender, BulletIndentChangedEventArgs xiArgs)
		{
			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Entry : HeaderBase.xiControl_OnBulletIndentChanged()");

			int lPos = -1;
			int lAnchor = -1;

			BulletBoxControl lBulletBoxControl = null;
			if(xiSender is BulletBoxControl)
			{
				lBulletBoxControl = (BulletBoxControl) xiSender;
				lBulletBoxControl.GetCursorPosition(out lPos, out lAnchor);
			}

			StandardOnBulletIndentChanged(xiSender, xiArgs);
			
			if(lBulletBoxControl != null)
			{
				lBulletBoxControl.SetCursorPosition(lPos, lAnchor);
			}
			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Exit  : HeaderBase.xiControl_OnBulletIndentChanged()");
		}
		
		/// <summary>
		/// Delegates directly to the standard handler for removing a bullet whose text became
		/// empty.
		/// </summary>
		private void xiControl_OnDeleteEmptyBullet(object xiSender, BulletDeleteEventArgs xiArgs)
		{
			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Entry: HeaderBase.xiControl_OnDeleteEmptyBullet()");

			StandardOnDeleteEmptyBullet(xiSender, xiArgs);

			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Exit: HeaderBase.xiControl_OnDeleteEmptyBullet()");
		}
		
		/// <summary>
		/// Sets BrilanixStatus to its next value in a single batched change. The change is raised
		/// with the box's sender rather than the header; Full goes to Empty, and any other value
		/// moves forward by one.
		/// </summary>
		protected void xiControl_OnBrilanixClicked(object xiSender, BulletBrilanixClickedEventArgs xiArgs)
		{
			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Entry: HeaderBase.xiControl_OnBrilanixClicked()");
			IBulletRO lBullet = xiArgs.Bullet;
			if(lBullet != null)
			{
				Hashtable lChanges = new Hashtable();
				eBrilanixStatus lNewStatus;
				if(lBullet.BrilanixStatus == eBrilanixStatus.Full)
				{
					lNewStatus = eBrilanixStatus.Empty;
				}
				else
				{
					// The status advances to the next enum value by integer step, and Done wraps
					// back to NoBall. This depends on the eBrilanixStatus values being declared in
					// cycle order with Done last.
					lNewStatus = (eBrilanixStatus)(((int)lBullet.BrilanixStatus)+1);
				}
				
				lChanges.Add(typeof(Bullet).GetProperty("BrilanixStatus"), lNewStatus);
				FireOnBatchStart(xiSender, new ControlBatchEventArgs());
				FireOnControlChanged(xiSender, new ControlChangedEventArgs(lBullet, lChanges));
				FireOnBatchEnd(xiSender, new ControlBatchEventArgs());
			}
			
			Trace.Write(eTraceLevel.LOW_LEVEL_TRACING, "Exit: HeaderBase.xiControl_OnBrilanixClicked()");
		}
		
		/// <summary>
		/// Passes the original sender on, so listeners can tell which bullet control was
		/// right-clicked.
		/// </summary>
		private void BulletControlRightClicked(object sender, EventArgs e)
		{
			if(this.OnBulletControlRightClicked != null)
			{
				OnBulletControlRightClicked(sender,e);
			}
		}

		public event EventHandler OnBulletControlRightClicked;
		#endregion
		#region Private Event Handlers
		/// <summary>
		/// Removing the handler with a new delegate instance works because delegates compare equal
		/// when their target and method match.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			CustomSettings.Colours.DefaultItemTextChanged -= new EventHandler(Colours_OnDefaultItemTextChanged);
			base.Dispose(disposing);
		}


		#endregion
		#region Private Code Generated by VS Designer
		
		/// <summary>
		/// Creates only the component container that Dispose later releases.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();

		}
		#endregion

		#region EditableTextSearch related code
		/// <summary>
		/// Off by default. While it is off, GetText returns no entries, so the header takes no part
		/// in text search.
		/// </summary>
		private bool mSearchEnabled = false;
		public bool SearchEnabled
		{
			get { return mSearchEnabled; }
			set { mSearchEnabled = value; }
		}
		
		public EditableText[] GetText()
		{
			if (!mSearchEnabled) { return new EditableText[0]; }
			
			// Box creation is triggered here without setting mCreatedBulletBoxes.
			if (!mCreatedBulletBoxes)
			{
				CreateBulletBoxControls();
			}
			
			ArrayList lResult = new ArrayList();
			
			foreach (BulletBoxControl lControl in mBulletBoxControls.Values)
			{
				EditableText[] lBulletBoxStrings = lControl.GetText();
				foreach (EditableText lText in lBulletBoxStrings)
				{
					// Each entry is re-wrapped with a Pair of the owning box and the box's own
					// identifier. SetFocusOnText, UnsetFocusOnText, SetText and
					// GetRectangleToClear unpack that Pair, and they expect Second to be a
					// BulletControl.
					EditableText lNewText = new EditableText(lText.Text, new Pair(lControl, lText.Identifier));
					lResult.Add(lNewText);
				}
			}
			
			EditableText[] lToReturn = new EditableText[lResult.Count];
			lResult.CopyTo(lToReturn);
			return lToReturn;
		}
		
		public void SetFocusOnText(EditableText xiTextToFocus)
		{
			// Selects the whole text; for example, a text of "Budget" selects from 0 with length
			// 6.
			SetFocusOnText(xiTextToFocus, 0, xiTextToFocus.Text.Length);
		}
		
		public void UnsetFocusOnText(EditableText xiTextToUnfocus)
		{
			Pair lPair = xiTextToUnfocus.Identifier as Pair;
			if (lPair != null)
			{
				(lPair.Second as BulletControl).DeselectText();
			}
		}
		 
		public void SetFocusOnText(EditableText xiTextToFocus, int xiSelectionStart, int xiSelectionLength)
		{
			Pair lPair = xiTextToFocus.Identifier as Pair;
			if (lPair != null)
			{
				// The owning box first moves its panel to the bullet control, and then the range
				// is selected within it.
				EditableText lNewEditableText = new EditableText(xiTextToFocus.Text, lPair.Second);
				((BulletBoxControl)lPair.First).MovePanel(lPair.Second as Control);
				
				(lPair.Second as BulletControl).SelectText(xiSelectionStart, xiSelectionLength);
			} 
		}
		
		/// <summary>
		/// The single-argument form always wraps the replacement in its own batch.
		/// </summary>
		public void SetText(EditableText xiTextToSet)
		{
			SetText(xiTextToSet, true);
		}
		
		public void SetText(EditableText xiTextToSet, bool xiExecuteAsBatch)
		{
			Pair lPair = xiTextToSet.Identifier as Pair;
			if (lPair != null && lPair.First != null && lPair.First is BulletBoxControl)
			{
				EditableText lNewEditableText = new EditableText(xiTextToSet.Text, lPair.Second);
				
				// With xiExecuteAsBatch false, the caller is expected to wrap the work itself:
				// OpenBatch, then one or more SetText calls, then CloseBatch, so that several
				// replacements form one group.
				if (xiExecuteAsBatch)
				{
					if (xiExecuteAsBatch)
					{
						FireOnBatchStart(this, new ControlBatchEventArgs(StringCache.Instance["ReplaceTextUndoTag"]));
					}
				}
				(lPair.Second as BulletControl).SetText(lNewEditableText.Text);
				// The control's text is set first and then the change is reported for the bullet
				// behind that control, so the data model receives the same text.
				FireOnControlChanged(this, new ControlChangedEventArgs((lPair.Second as BulletControl).Bullet,
                    typeof(Bullet).GetProperty("Text"),
					lNewEditableText.Text));
				if (xiExecuteAsBatch)
				{
					FireOnBatchEnd(this, new ControlBatchEventArgs());
				}
			}
		}
		
		/// <summary>
		/// Opens a batch labelled with the given text; each call should be matched by CloseBatch.
		/// </summary>
		public void OpenBatch(string xiUndoText)
		{
			FireOnBatchStart(this, new ControlBatchEventArgs(xiUndoText)); 
		}
		
		public void CloseBatch()
		{
			FireOnBatchEnd(this, new ControlBatchEventArgs());
		}
		
		/// <summary>
		/// Returns the whole box's rectangle in screen coordinates, whatever the cursor and
		/// selection arguments, or Rectangle.Empty when the identifier is not a Pair holding a box.
		/// </summary>
		public Rectangle GetRectangleToClear(EditableText xiTextToClear, int xiCursorPosition, int xiSelectionLength)
		{
			Pair lPair = xiTextToClear.Identifier as Pair;
			Rectangle lRect = Rectangle.Empty;
			if (lPair != null)
			{
				BulletBoxControl lBulletBox = lPair.First as BulletBoxControl;
				if (lBulletBox != null)
				{
					lRect = lBulletBox.RectangleToScreen(new Rectangle(0, 0, lBulletBox.Width, lBulletBox.Height));
				}
			}
			return lRect;
		}

		#region Text Manipulation

		/// <summary>
		/// Returns an empty string rather than null when no box has focus.
		/// </summary>
		public virtual string SelectedText
		{
			get
			{
				//  Uses "CurrentBulletBox" which looks for the Bullet Control with focus
				//  and returns its text selection
				BulletBoxControl lBoxControl = CurrentBulletBox();
				if (lBoxControl != null)
				{
					return lBoxControl.SelectedText;
				}
				return "";
			}
		}

		public virtual void InsertText(string xiText)
		{
			//  Uses "CurrentBulletBox" which looks for the Bullet Control with focus
			//  and inserts into its text selection
			BulletBoxControl lBoxControl = CurrentBulletBox();
			if (lBoxControl != null)
			{
				lBoxControl.InsertText(xiText);
			}
		}

		public virtual void DeleteSelectedText()
		{
			//  Uses "CurrentBulletBox" which looks for the Bullet Control with focus
			//  and deletes its text selection
			BulletBoxControl lBoxControl = CurrentBulletBox();
			if (lBoxControl != null)
			{
				lBoxControl.DeleteSelectedText();
			}
		}

		#endregion

		#endregion
		
        /// <summary>
        /// Reports that a selection exists whenever CurrentSelection returns a non-empty array,
        /// even if its only element is null.
        /// </summary>
        protected override eASMProperties StateOverride()
        {
            if (CurrentSelection(false) != null && CurrentSelection(false).Length > 0)
            {
                return eASMProperties.SelectionExists;
            }
            else
                return eASMProperties.NoProperties;
        }
	    /// <summary>
	    /// Applies the format painter's current font and colour to the clicked bullet in one batch,
	    /// then leaves painter mode. Painting therefore applies to one bullet per activation.
	    /// </summary>
	    private void BulletControl_OnFormatBullet(object xiSender, BulletFormatChangedEventArgs xiArgs)
	    {
	        IBulletRO lBullet = xiArgs.Bullet;
	        if (lBullet != null)
	        {
	            FireOnBatchStart(this, new ControlBatchEventArgs());
	            FireOnControlChanged(this, 
	                new ControlChangedEventArgs(lBullet, lBullet.GetType().GetProperty("Font"), 
	                ApplicationStateManager.Instance.CurrentFormatPainterFont));
	            FireOnControlChanged(this, 
	                new ControlChangedEventArgs(lBullet, lBullet.GetType().GetProperty("Colour"), 
	                ApplicationStateManager.Instance.CurrentFormatPainterColour));
	            FireOnBatchEnd(this, new ControlBatchEventArgs());
	            // Leaves painter mode only when a bullet was painted; a null bullet leaves the
	            // mode active.
	            ApplicationStateManager.Instance.ChangeToNormalMode();
	        }
	    }

        /// <summary>
        /// Called from HeaderBullet Controls to signal to main form that 
        /// the Headers need to have their bullets reloaded from the data store
        /// </summary>
        public event EventHandler HeaderRefreshRequired;

        /// <summary>
        /// Raises HeaderRefreshRequired with this header as sender, if anyone is subscribed.
        /// </summary>
        protected void OnHeaderRefreshRequired(EventArgs e)
        {
            if (HeaderRefreshRequired != null)
            {
                HeaderRefreshRequired(this, e);
            }
        }

        /// <summary>
        /// Adds each changed type to mBulletTypesToRefresh once, skipping types already listed,
        /// before asking for a header refresh.
        /// </summary>
        protected void ProjectBulletsChanged(object sender, ProjectBulletsChangedArgs args)
        {
            foreach (eBulletType lType in args.TypesChanged)
            {
                if (!mBulletTypesToRefresh.Contains(lType))
                {
                    mBulletTypesToRefresh.Add(lType);
                }
            }
            RefreshHeader();
        }

        protected void RefreshHeader()
        {
            // Outside an update, the refresh is requested at once; during an update it is
            // postponed until the data model reports that the update is complete.
            if (!Interface.Instance.UpdatingFlag)
            {
                OnHeaderRefreshRequired(new EventArgs());
            }
            else
            {
                // Removing before adding keeps at most one subscription from this header, so
                // several requests during one update give a single refresh.
                Interface.Instance.OnUpdateComplete -= new Interface.UpdateCompleteEvent(RefreshHeaderOnUpdateComplete);
                Interface.Instance.OnUpdateComplete += new Interface.UpdateCompleteEvent(RefreshHeaderOnUpdateComplete);
            }
        }

        private void RefreshHeaderOnUpdateComplete()
        {
            OnHeaderRefreshRequired(new EventArgs());
        }

        /// <summary>
        /// Must be called only for a type that is not in the table yet, because Hashtable.Add
        /// throws on a duplicate key. Types without a case add nothing, and the lookup at the end
        /// then returns null.
        /// </summary>
        protected BulletBoxControl CreateBulletBox(eBulletType xiType)
        {
            // Every box made here shares one title font built from the default font name and the
            // bullet box header size; indentation is turned off for all of these types.
            Font lTitleFont = new Font(CustomSettings.Font.DefaultFontName, CustomSettings.Font.BulletBoxHeaderFontSize,
                FontHelper.Style(CustomSettings.Font.DefaultFontName, FontStyle.Regular));
            switch (xiType)
            {
                case eBulletType.DeliverableText:
                    mBulletBoxControls.Add(eBulletType.DeliverableText, NewBulletBox(eBulletType.DeliverableText, StringCache.Instance.GetString("ProjectDeliverablesText"), lTitleFont, false));
                    break;
                case eBulletType.FreeText:
                    mBulletBoxControls.Add(eBulletType.FreeText, NewBulletBox(eBulletType.FreeText, StringCache.Instance.GetString("ProjectFreeText"), lTitleFont, false));
                    break;
                case eBulletType.ProjectIssueText:
                    mBulletBoxControls.Add(eBulletType.ProjectIssueText, NewBulletBox(eBulletType.ProjectIssueText, StringCache.Instance.GetString("ProjectIssuesText"), lTitleFont, false));
                    break;
                case eBulletType.ProjectObjectiveText:
                    mBulletBoxControls.Add(eBulletType.ProjectObjectiveText, NewBulletBox(eBulletType.ProjectObjectiveText, StringCache.Instance.GetString("ProjectObjectivesText"), lTitleFont, false));
                    break;
                case eBulletType.ScopeInText:
                    mBulletBoxControls.Add(eBulletType.ScopeInText, NewBulletBox(eBulletType.ScopeInText, StringCache.Instance.GetString("ProjectScopeInText"), lTitleFont, false));
                    break;
                case eBulletType.ScopeOutText:
                    mBulletBoxControls.Add(eBulletType.ScopeOutText, NewBulletBox(eBulletType.ScopeOutText, StringCache.Instance.GetString("ProjectScopeOutText"), lTitleFont, false));
                    break;
                case eBulletType.SuccessMetricText:
                    mBulletBoxControls.Add(eBulletType.SuccessMetricText, NewBulletBox(eBulletType.SuccessMetricText, StringCache.Instance.GetString("ProjectSuccessMeticsText"), lTitleFont, false));
                    break;
                case eBulletType.BudgetText:
                    mBulletBoxControls.Add(eBulletType.BudgetText, NewBulletBox(eBulletType.BudgetText, StringCache.Instance.GetString("ProjectBudgetText"), lTitleFont, false));
                    break;
            }
            // The `as` cast yields null for a missing key, so callers must handle a null box.
            return mBulletBoxControls[xiType] as BulletBoxControl;
        }

        /// <summary>
        /// Bullet types collected by ProjectBulletsChanged, each held once.
        /// </summary>
        protected ArrayList mBulletTypesToRefresh = new ArrayList();

		/// <summary>
		/// Weak reference container so that globally-held handlers don't cause garbage collection
		/// to miss controls that are no longer in use.
		/// </summary>
        protected class WeakHeaderBaseContainer : WeakReference
        {
            /// <summary>
            /// Holds only a weak reference to the header, so a subscription through this container
            /// does not keep the header alive.
            /// </summary>
            public WeakHeaderBaseContainer(HeaderBase xiTarget) : base(xiTarget)
            {
            }

            /// <summary>
            /// Forwards the event while the header is still alive. Once the header has been
            /// collected, the container unsubscribes itself from the sending control state so it is
            /// not called again.
            /// </summary>
            public void ControlStateHandler(object sender, ControlStateUpdatedInDataModelArgs e)
            {
	            Trace.Write( eTraceLevel.LOW_LEVEL_TRACING, "Entry: WeakHeaderBaseContainer.ControlStateHandler" );
                HeaderBase lTarget = Target as HeaderBase;
				if (lTarget != null)
                {
                    lTarget.ControlStateHandler(sender, e);
                }
                else
                {
                    // Self-removal works only when the sender is a ControlStateBase; for any other
                    // sender the dead subscription stays in place.
                    ControlStateBase lObjToUnregister = sender as ControlStateBase;
                    if (lObjToUnregister != null)
                    {
                        lObjToUnregister.ValueChanged -= new ControlStateBase.ValueChangedEventHandler(ControlStateHandler);
                        Trace.Write(eTraceLevel.MEDIUM_LEVEL_TRACING, "Removed dead ValueChangedEventHandler handler in WeakViewControllerContainer");
                    }
                }
            }
        }

        /// <summary>
        /// Asks each created box to take its fonts from the project font again; boxes not yet
        /// created are unaffected.
        /// </summary>
        public virtual void ProjectFontChangedHandler()
        {
            foreach (BulletBoxControl lControl in mBulletBoxControls.Values)
            {
                lControl.UpdateFontsFromProjectFont();
            }
        }
	}

}
