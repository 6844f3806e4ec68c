using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.UIState;
using static TalraBex.DataModel.BulletHelper;
using TalraBex.DataModel.Comparers;
using TalraBex.Controller;
using TalraBex.Utils.Trace;
using TalraBex.ConfigLibrary;


using TalraBex.Language;
using TalraBex.Common;
using TalraBex.Utils;
using TalraBex.ControlLib.BulletBox;
using TalraBex.ControlLib.Events;
using TalraBex.ControlLib.Title;

using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using TalraBex.ResizeLib;


namespace TalraBex.ControlLib.Header
{
	/// <summary>
	/// The detail representation of a header for an Activity Group.
	/// Such a header consists of an expandable Panel at the top that
	/// can be used to display the title of the activity group and a
	/// second Panel underneath where the user can record various
	/// bullet points of detail.
	/// </summary>
	public class ActivityGroupDetailHeader : HeaderBase
	{
		#region Fields

		private System.ComponentModel.Container components;
		private bool mInitialised;
		private IActivityGroupRO mPreviousActivityGroup;

		#endregion

		#region Class Constructors

		/// <summary>
		/// Creates a new <see cref="ActivityGroupDetailHeader"/> instance. 
		/// 
		/// When the superclass's constructor is called, CreateComponents
		/// is called. This method then calls CreateTitleControls (to construct
		/// the controls that can be placed within the mTitlePanel of
		/// this header) and then CreateBulletBoxControls (to construct
		/// the BulletBoxControl instances that can be placed in the mBulletPanel
		/// of this control).
		/// </summary>
		public ActivityGroupDetailHeader(FormatDialogueDisplay xiDialogueDisplay) : base(xiDialogueDisplay)
		{
			Trace.Write(eTraceLevel.flow,"Entry: ActivityGroupDetailHeader.ActivityGroupDetailHeader()");
			
			InitializeComponent();
			
			// Subscribe to project bullets changed event
			mProjectBulletChangedHandler = new ProjectBulletsChangedHandler(this.ProjectBulletsChanged);
			// The handler is kept in a field, so the same delegate instance is available for
			// unsubscribing.
			AGDBulletHelper.ProjectBulletsChanged += mProjectBulletChangedHandler;
			
			Trace.Write(eTraceLevel.flow,"Exit : ActivityGroupDetailHeader.ActivityGroupDetailHeader()");
		}

		#endregion

		#region Methods to create component controls

		/// <summary>
		/// This method creates the controls that will normally go in the title Panel if it is expanded.
		/// This control has no expandable title Panel, hence this method will perform no visible role
		/// for the time being.
		/// </summary>
		protected override void CreateTitleControls()
		{
			Trace.Write(eTraceLevel.flow,"Entry: ActivityGroupDetailHeader.CreateTitleControls()");
			Trace.Write(eTraceLevel.flow,"Exit: ActivityGroupDetailHeader.CreateTitleControls()");
		}

		/// <summary>
		/// Sets up the controls to put in the title Panel
		/// </summary>
		/// <param name="xiSelection">The name of the DataTable we are to describe which fields to
		///                           display in this summary header</param>
		protected override void SetupTitleControls(ArrayList xiSelection)
		{	
			Trace.Write(eTraceLevel.flow,"Entry: ActivityGroupDetailHeader.SetupTitleControls()");

			// This header has no title content, so the divider between the title and the bullets
			// stays hidden.
			mDivider.Visible = false;

			Trace.Write(eTraceLevel.flow,"Exit: ActivityGroupDetailHeader.SetupTitleControls()");
		}

		/// <summary>
		/// Creates a collection of NewBulletBoxControl instances that a user can
		/// use to control what bullet points will be displayed in
		/// the header.
		/// </summary>
		protected override void CreateBulletBoxControls()
		{
			Trace.Write(eTraceLevel.flow,"Entry: ActivityGroupDetailHeader.CreateBulletBoxControls()");

			// (u7t) The text forming the title of the new BulletBoxControls is initialized to String.Empty because
			// they will be constantly resized throughout the header, so it is not worth allocating memory for text that
			// may or may not fit in it.
			Font lBulletBoxHeaderFont = new Font(CustomSettings.Font.DefaultFontName, CustomSettings.Font.BulletBoxHeaderFontSize, FontHelper.Style(CustomSettings.Font.DefaultFontName, FontStyle.Regular));

			BulletBoxControl lBulletBox;
			lBulletBox = NewBulletBox(eBulletType.Deliverables, String.Empty, lBulletBoxHeaderFont, true);
			mBulletBoxControls.Add(eBulletType.Deliverables, lBulletBox);
			
			lBulletBox = NewBulletBox(eBulletType.KeyIssues, String.Empty, lBulletBoxHeaderFont, true);
			mBulletBoxControls.Add(eBulletType.KeyIssues, lBulletBox);
			
			lBulletBox = NewBulletBox(eBulletType.Objectives, String.Empty, lBulletBoxHeaderFont, true);
			mBulletBoxControls.Add(eBulletType.Objectives, lBulletBox);

			lBulletBox = NewBulletBox(eBulletType.SuccessMetrics, String.Empty, lBulletBoxHeaderFont, true);
			mBulletBoxControls.Add(eBulletType.SuccessMetrics, lBulletBox);

			lBulletBox = NewBulletBox(eBulletType.Budget, String.Empty, lBulletBoxHeaderFont, true);
			mBulletBoxControls.Add(eBulletType.Budget, lBulletBox);

			lBulletBox = NewBulletBox(eBulletType.FreeText, String.Empty, lBulletBoxHeaderFont, true);
			mBulletBoxControls.Add(eBulletType.FreeText, lBulletBox);

			Trace.Write(eTraceLevel.flow,"Exit : ActivityGroupDetailHeader.CreateBulletBoxControls()");
		}

		#endregion



		#region DataBinding method

		/// <summary>
		/// Returns a context menu from the mouse position.
		/// </summary>
        /// <param name="xiMousePosition">a Point instance containing the mouse
		///                               coordinates in the screen client area</param>
		/// <returns>A Context Menu instance</returns>
		public override ContextMenuItem[] GetContextMenuItemsFromPosition(Point xiMousePosition)
		{
			ArrayList lList = new ArrayList();

			lList.Add(new ContextMenuItem ("ContextMenuCut", eMenuEnabledType.DependsOnState));		

			lList.Add(new ContextMenuItem ("ContextMenuCopy", eMenuEnabledType.DependsOnState));	
			
			ContextMenuItem lFormatTextItem = new ContextMenuItem("ContextMenuFormatTextIdentifier", eMenuEnabledType.False);
			ContextMenuItem lMoveItem = new ContextMenuItem("ContextMenuMoveItem", eMenuEnabledType.False);
			ContextMenuItem lClearBulletBoxTextItem = new ContextMenuItem("ContextMenuClearBulletBoxIndentifier", eMenuEnabledType.False);
			ContextMenuItem lCopyBulletsItem;

			// The title panel is checked only when the point is outside the bullet panel.
			if(mBulletPanel.Bounds.Contains(this.PointToClient(xiMousePosition)))
			{
				foreach(Control lBulletBox in mBulletPanel.Controls)
				{
					if(lBulletBox is BulletBoxControl && lBulletBox.Bounds.Contains(mBulletPanel.PointToClient(xiMousePosition)))
					{
						// A box with no first bullet is treated as empty, so format, move and
						// clear stay disabled for it.
						if (((BulletBoxControl) lBulletBox).GetBullet(0) != null) 
						{
							lFormatTextItem.MenuEnabledType = eMenuEnabledType.True;
							lMoveItem.MenuEnabledType = eMenuEnabledType.True;
							lClearBulletBoxTextItem.MenuEnabledType = eMenuEnabledType.True;
						}

						// Add copy bullet item
						lCopyBulletsItem = new ContextMenuItem("ContextMenuCopyBullets", eMenuEnabledType.False);
						lList.Add(lCopyBulletsItem);
						
						lCopyBulletsItem.MenuEnabledType = eMenuEnabledType.True;
					}
				}
			}
			else if(mTitlePanel.Bounds.Contains(this.PointToClient(xiMousePosition)))
			{
				foreach(Control lTitlePanelControl in mTitlePanel.Controls)
				{
					if(lTitlePanelControl is TitleControl && lTitlePanelControl.Bounds.Contains(mTitlePanel.PointToClient(xiMousePosition)))
					{
						lFormatTextItem.MenuEnabledType = eMenuEnabledType.True;
						break;
					}
				}
			}
		
			lList.Add(new ContextMenuItem ("ContextMenuPaste", eMenuEnabledType.DependsOnState));		
			lList.Add(new ContextMenuItem ("ContextMenuDelete", eMenuEnabledType.DependsOnState));		

			lList.Add(lClearBulletBoxTextItem);			
			lList.Add(lFormatTextItem);			
			lList.Add(lMoveItem);
			lList.Add(new ContextMenuItem ("ContextMenuFormatBodyDialogue", eMenuEnabledType.True));			

			// The base class items always come after this header's own items.
			lList.AddRange(base.GetContextMenuItemsFromPosition(xiMousePosition));

			return (ContextMenuItem[])lList.ToArray(typeof(ContextMenuItem));
		}


		/// <summary>
		/// Binds data to the context the UI element represents (u75)
		/// </summary>
		/// <param name="xiData">A collection of <see cref="IActivityGroupRO"/> instances</param>
		public override void BindData(FilterableCollection xiData)
		{
			Trace.Write(eTraceLevel.flow,"Entry: ActivityGroupDetailHeader.BindData()");

			base.BindData(xiData);

			ActivityGroupDetailHeaderControlState lState = mControlState as ActivityGroupDetailHeaderControlState ;

			// All six boxes are emptied before the new bullets are added. Rebinding therefore
			// replaces the contents instead of appending to them.
			ControlFromBulletEnum(eBulletType.Deliverables).ClearBulletData();
			ControlFromBulletEnum(eBulletType.KeyIssues).ClearBulletData();
			ControlFromBulletEnum(eBulletType.Objectives).ClearBulletData();
			ControlFromBulletEnum(eBulletType.SuccessMetrics).ClearBulletData();
			ControlFromBulletEnum(eBulletType.Budget).ClearBulletData();
			ControlFromBulletEnum(eBulletType.FreeText).ClearBulletData();

			if(lState != null)
			{
				Trace.Write(eTraceLevel.verbose, "Cycle through the ControlItemAssignment objects obtaining IBulletRO objects to display (in BindData)");
				BulletBoxControl lControl;
				// Bullets are sorted first, so each box receives its bullets in sort order. A
				// bullet whose type has no box is skipped.
				foreach (IBulletRO lBullet in lState.ActivityGroup.Bullets.Sort(new BulletSortOrderComparer(true)))
				{
					lControl = ControlFromBulletEnum(lBullet.Type);
					if (lControl != null)
					{
						lControl.AddBulletData(lBullet);
					}
				}

				BulletBoxControl lBulletBox;
				// Only the boxes in the current selection are laid out and given a visible title.
				foreach (BulletSelectionItem lSelection in lState.BulletSelection)
				{
					lBulletBox = ControlFromBulletEnum(lSelection.BulletType);
					lBulletBox.CreateLayout();
					lBulletBox.MakeTitleVisible();
				}
			}


			// The header reports itself as initialised once any bind has completed, even one with
			// no state.
			mInitialised = true;

			Trace.Write(eTraceLevel.flow,"Exit: ActivityGroupDetailHeader.BindData()");
		}


		#endregion

		#region Properties

		public bool Initialised
		{
			get {return mInitialised;}
		}

		#endregion

		#region Layout methods

		/// <summary>
		/// Sets up the BulletBoxControl instances created in CreateBulletBoxControls
		/// </summary>
		protected override void SetupBulletBoxControls()
		{
			Trace.Write(eTraceLevel.flow,"Entry: ActivityGroupDetailHeader.SetupBulletBoxControls()");

			ActivityGroupDetailHeaderControlState lState = mControlState as ActivityGroupDetailHeaderControlState ;

			if(lState != null)
			{
				BulletSelectionItem[] lNewItems = lState.BulletSelection;
				bool lNewShowBrilanixs = lState.ShowBrilanixs;
				Size lNewSlideSize = ResizeManager.SlideSize;

				// Determine if we really need to refresh the bullet controls
				bool lUpdateNeeded = false;

				// Check counts match and each bullet in one array exists in the other
				if(mPreviousBulletItems != null && mPreviousBulletItems.Length == lNewItems.Length)
				{
					for(int lIndex=0; lIndex <= lNewItems.Length-1; lIndex++)
					{
						// GetValue returns object, so != compares references. A new item array
						// with equal contents but different instances still counts as a change and
						// forces a rebuild.
						if(mPreviousBulletItems.GetValue(lIndex) != lNewItems.GetValue(lIndex))
						{
							lUpdateNeeded = true; 
							break;
						}
					}
				}
				else
				{
					lUpdateNeeded = true;
				}

				// Check whether slide size has changed (bm factor has changed)
				if(!lNewSlideSize.Equals(mLastSlideSize))
				{
					lUpdateNeeded = true;
				}

				// Check whether brilanixs view has changed
				if(lNewShowBrilanixs != mPreviousShowBrilanixs)
				{
					lUpdateNeeded = true;
				}


				Trace.Write(eTraceLevel.verbose, "Cycle through each BulletSelectionItem resizing and adding the corresponding control to the bullet Panel's control collection (in SetupBulletBoxControls)");

				if(lUpdateNeeded)
				{	

					// Focus has to be moved away from the bullet bpx otherwise code fails to run
					if(mBulletPanel.ContainsFocus)
						ApplicationStateManager.Instance.MainForm.Focus();

					// Clearing detaches the old splitters and boxes. The boxes are reused from
					// mBulletBoxControls, and new splitters are created below.
					mBulletPanel.Controls.Clear();

					// Walk the selection backwards so that the last selected box is added first
					// and docked Fill, and the earlier boxes are added after it with Dock Left.
					// Windows Forms docks the controls added later first, so the Fill box ends up
					// taking whatever width the Left boxes leave on the right.
					for(int i = lNewItems.Length-1; i >= 0; i--)
					{
						BulletBoxControl lControl = ControlFromBulletEnum(lNewItems[i].BulletType);

						switch(lControl.BulletType)
						{
							case eBulletType.Deliverables :
								lControl.TitleText = StringCache.Instance.GetString("ActivityGroupDeliverablesText");
								break;

							case eBulletType.KeyIssues :
								lControl.TitleText = StringCache.Instance.GetString("ActivityGroupKeyIssuesText");
								break;

							case eBulletType.Objectives :
								lControl.TitleText = StringCache.Instance.GetString("ActivityGroupObjectivesText"); 
								break;

							case eBulletType.SuccessMetrics :
								lControl.TitleText = StringCache.Instance.GetString("ActivityGroupSuccessMetricsText");
								break;

							case eBulletType.Budget :
								lControl.TitleText = StringCache.Instance.GetString("ActivityGroupBudgetText");
								break;

							case eBulletType.FreeText :
								lControl.TitleText = StringCache.Instance.GetString("ActivityGroupFreeText");
								break;
						}

						// Only add the control to the collection if it's not already there
						if(!mBulletPanel.Controls.Contains(lControl))
						{
							// Subscribe to changes in item in bullet selection
							lNewItems[i].ValueChanged -= mWeakContainer.ControlStateHandler;
							lNewItems[i].ValueChanged += mWeakContainer.ControlStateHandler;

							if(lControl != null)
							{

								// The last item in the selection is the rightmost box. It gets no
								// splitter and fills the rest of the panel.
								if (i == lNewItems.Length-1) 
								{
									Trace.Write(eTraceLevel.verbose, "Add the right most BulletBoxControl to the bullet Panel's control collection and setting its Dock instance to Fill (in SetupBulletBoxControls)");
									lControl.Height = mBulletPanel.Height;
									lControl.Dock = DockStyle.Fill;
									mBulletPanel.Controls.Add(lControl);
								} 
								else 
								{
									Trace.Write(eTraceLevel.verbose, "Add a Splitter and a BulletBoxControl to the bullet Panel's control collection, in that order, and set the Dock instances of both to Left (in SetupBulletControls)");
									Splitter lSplitter = new Splitter();
									lSplitter.Dock = DockStyle.Left;
									lSplitter.Width = 3;
									lSplitter.Paint += new PaintEventHandler(this.BulletBoxSplitter_Paint);
									lSplitter.BackColor = Color.White;
									
									// Calculate extra minimum width available
									int lExtraWidth = (int)(this.Width * 0.75f) / lNewItems.Length;
									lSplitter.MinExtra = lExtraWidth;
									lSplitter.MinSize = lExtraWidth;

									lSplitter.SplitterMoved += new SplitterEventHandler(this.BulletSplitterMoved);
									mBulletPanel.Controls.Add(lSplitter);

									lControl.Height = mBulletPanel.Height;
									// BulletWidthRatio is a fraction of the panel width. A ratio
									// of 0.25 on a 1000 px panel gives 250 px. The Fill box takes
									// whatever width remains.
									lControl.Width = (int)(mBulletPanel.Width * lNewItems[i].BulletWidthRatio);
									lControl.Dock = DockStyle.Left;
									mBulletPanel.Controls.Add(lControl);
								}

							}
						}
					}	

					RefreshBulletBoxControls(lState);

					// The snapshot is stored only after a rebuild, so the next call compares
					// against what is actually laid out.
					mPreviousBulletItems = lNewItems;
					mPreviousShowBrilanixs = lNewShowBrilanixs;
					mPreviousActivityGroup = lState.ActivityGroup;
				}

				
				Trace.Write(eTraceLevel.flow,"Exit: ActivityGroupDetailHeader.SetupBulletBoxControls()");
			}
		}



		/// <summary>
		/// This method will only after a size change of the bullet box panels.
		/// </summary>
		/// <param name="lState">The control state information</param>
		private void RefreshBulletBoxControls(ActivityGroupDetailHeaderControlState lState)
		{
			// The flag flips only after each bullet box. A splitter takes the colour of the box
			// that follows it in the control collection. The edit-mode colours alternate in step
			// with the non-edit colours.
			bool lSwitchColour = false;

			Color lAltNonEditModeBackColour = CustomSettings.Colours.AGDetailAlternatingBulletBoxColourEditMode;
			Color lNormalNonEditModeBackColour = CustomSettings.Colours.AGDetailBulletBoxColourEditMode;

			foreach (Control lControl in mBulletPanel.Controls)
			{
				if (lControl is Splitter)
				{
					if (lSwitchColour)
					{
						((Splitter)lControl).BackColor = CustomSettings.Colours.AGDetailAlternatingBulletBoxColour;
					} 
					else 
					{
						((Splitter)lControl).BackColor = CustomSettings.Colours.AGDetailBulletBoxColour;
					}
				}

				BulletBoxControl lBulletBoxControl = lControl as BulletBoxControl;

				if(lBulletBoxControl != null)
				{
					if (lSwitchColour)
					{
						lBulletBoxControl.NonEditModeBackColour = CustomSettings.Colours.AGDetailAlternatingBulletBoxColour;
						lBulletBoxControl.EditModeBackColour = lAltNonEditModeBackColour;
					} 
					else 
					{
						lBulletBoxControl.NonEditModeBackColour = CustomSettings.Colours.AGDetailBulletBoxColour;
						lBulletBoxControl.EditModeBackColour = lNormalNonEditModeBackColour;
					}
					lSwitchColour = !lSwitchColour;

					lBulletBoxControl.ShowBrilanixs = lState.ShowBrilanixs;
					// Every box gets the same fixed brilanix size, whatever the slide size is.
					lBulletBoxControl.BrilanixSize = 15f;
					// Layout is recreated after the colours and the brilanix setting change, so
					// the new values take effect.
					lBulletBoxControl.CreateLayout();
					lBulletBoxControl.MakeTitleVisible();
				}
			}
		}

		#endregion


		#region Language Refresh methods

		/// <summary>
		/// Updates the controls displayed text in the UI to match the current language setting
		/// </summary>
		public override void RefreshBulletBoxText()
		{
			Trace.Write(eTraceLevel.flow,"Entry: ActivityGroupDetailHeader.RefreshBulletBoxText()");

			// Only boxes currently in the panel get new title text. Misc has no case here, so its
			// title is not changed before SetUpTitle runs.
			foreach (Control lControl in mBulletPanel.Controls)
			{
				BulletBoxControl lBulletBoxControl = lControl as BulletBoxControl;

				if(lBulletBoxControl != null)
				{
					switch(lBulletBoxControl.BulletType)
					{
						case eBulletType.Deliverables :
							lBulletBoxControl.TitleText = StringCache.Instance.GetString("ActivityGroupDeliverablesText");
							break;

						case eBulletType.KeyIssues :
							lBulletBoxControl.TitleText = StringCache.Instance.GetString("ActivityGroupKeyIssuesText");
							break;

						case eBulletType.Objectives :
							lBulletBoxControl.TitleText = StringCache.Instance.GetString("ActivityGroupObjectivesText");
							break;

						case eBulletType.SuccessMetrics :
							lBulletBoxControl.TitleText = StringCache.Instance.GetString("ActivityGroupSuccessMetricsText");
							break;

						case eBulletType.Budget :
							lBulletBoxControl.TitleText = StringCache.Instance.GetString("ActivityGroupBudgetText");
							break;
					}

					lBulletBoxControl.SetUpTitle();
				}
			}

			Trace.Write(eTraceLevel.flow,"Exit : ActivityGroupDetailHeader.RefreshBulletBoxText()");
		}
		#endregion

		#region Controller-related methods

		/// <summary>
		/// Sets the active control type of the application
		/// </summary>
		protected override void SetActiveControlType()
		{
			Trace.Write(eTraceLevel.flow,"Entry: ActivityGroupDetailHeader.SetActiveControlType()");
			ApplicationStateManager.Instance.ActiveControl = eControlType.ActivityGroupHeader;
			Trace.Write(eTraceLevel.flow,"Exit: ActivityGroupDetailHeader.SetActiveControlType()");
		}

		/// <summary>
		/// Returns the control type code for this control.
		/// </summary>
		public override eControlType ControlType
		{
			get
			{
				Trace.Write(eTraceLevel.detail, "Get the property ControlType");
				return eControlType.ActivityGroupDetailHeader;
			}
		}

		#endregion

		#region Update methods

		/// <summary>
		/// Tells the new bullet handler that this is the header
		/// from which the call came (u7t)
		/// </summary>
		/// <param name="sender">BulletBoxControl</param>
		/// <param name="e">NewBulletEventArgs instance</param>
		protected override void BulletBoxControl_OnNewBullet(object sender, NewBulletEventArgs e)
		{
			this.RaiseOnNewBullet(this, e);

			// The event is raised to listeners first, and then the shared handling is applied
			// against the current activity group.
			this.StandardOnNewBullet(sender, e, ((ActivityGroupDetailHeaderControlState) this.ControlState).ActivityGroup);
		}



		/// <summary>
		/// Updates the state of the UI element to display the
		/// context the state indicates
		/// </summary>
		public override void UpdateControlState(ControlState xiState)
		{
			Trace.Write(eTraceLevel.flow,"Entry: ActivityGroupDetailHeader.UpdateControlState()");

			ActivityGroupDetailHeaderControlState lState = xiState as ActivityGroupDetailHeaderControlState ;
		
			// A null state never overwrites mControlState, so the last valid state survives a null
			// call.
			if (lState != mControlState
				&& lState != null)  // Because the controlstate passed through can sometimes be null
								  // We check if instead of assigning because we don't want to lose the
								  // mControlState when a null control state is passed through in this method.
			{
				mControlState = lState;
			}
			
			// Layout runs only when there is both a stored state and a valid incoming state. A
			// null call changes nothing on screen.
			if(this.ControlState != null && lState != null)
			{
				Trace.Write(eTraceLevel.verbose, "Call the base method (in UpdateControlState)");
				base.UpdateControlState(xiState);

				Trace.Write(eTraceLevel.verbose, "Resize the title and bullet Panels (in UpdateControlState)");
				// The panels are sized first. SetupBulletBoxControls reads mBulletPanel.Width and
				// Height when it sizes the boxes.
				ResizePanels(lState.TitleHeightRatio);
				
				Trace.Write(eTraceLevel.verbose, "Setup the controls in the title Panel (in SetupControlState)");
				SetupTitleControls(lState.TitleSelection);
				
				Trace.Write(eTraceLevel.verbose, "Setup the controls in the bullet Panel (in SetupControlState)");
				SetupBulletBoxControls();
				
			}

			// Save slide size in use
			mLastSlideSize = ResizeManager.SlideSize;
			
		}

		/// <summary>
		/// Refreshes the UI to display data we already have bound
		/// </summary>
		public override void RefreshUIFromExistingData()
		{
			Trace.Write(eTraceLevel.flow,"Entry: ActivityGroupHeader.RefreshUIFromExistingData()");

			// Call base method
			base.RefreshUIFromExistingData();

			// Get the bullets from the cache
			foreach(BulletBoxControl lBulletBox in mBulletBoxControls.Values)
			{
				lBulletBox.RefreshBullets();
			}

			Trace.Write(eTraceLevel.flow,"Exit: ActivityGroupHeader.RefreshUIFromExistingData()");
		}

		#endregion

		#region Formatting interface methods

		/// <summary>
		/// Returns the format dialogue link buttons offered by this UIElement
		/// </summary>
		public override ControlFormatButtonInfo[] FormatButtons
		{
			get
			{
				return new ControlFormatButtonInfo[] 
					{
					};
			}
		}

		#endregion

		#region Format

		private void ShowFormatDialogue_Click(object sender, EventArgs e)
		{
			if (FormatDialogue != null)
			{
				//PLEASE NOTE use the tiemline format dialogue for editing the activity group detail header - since we do not have a format dialogue for the AG Detail
				FormatDialogue(mPageNumber, this, eDialogue.ActivityGroupDetailTimelineFormatDialogue, mControlState);
			}
		}

		/// <summary> </summary>
		/// <param name="sender">The object raising the event</param>
		/// <param name="e">The event arguments</param>
		public virtual void ActivityGroupDetailHeaderFormatButton_Click(object sender, EventArgs e)
		{
			FormatDialogue(mPageNumber, this, eDialogue.ActivityGroupDetailHeaderFormatDialogue, mControlState);
		}

		#endregion Format

		#region IDisposables

		/// <summary>
		/// Releases the unmanaged resources used by the ActivityGroupHeader and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Methods for creating component controls

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		#endregion

		#region Print/copy header

		/// <summary>
		/// Paints this control to the supplied <see cref="Graphics"/> instance
		/// </summary>
		/// <param name="xiGraphics">The place to paint to</param>
		/// <param name="xiTarget">The rectangle to paint into</param>
		public override void PrintControl(Graphics xiGraphics, Rectangle xiTarget)
		{
			// The scale is the target width over the control width. A 400 px target for an 800 px
			// header paints at 0.5.
			this.PaintControlToBitmap(this, xiGraphics, xiTarget.X, xiTarget.Y, ((float) xiTarget.Width)/((float) this.Width), true);
		}

		#endregion

		/// <summary>
		/// Rebinds headers that need to recieve bullets from the project 
		/// </summary>
		public override void RefreshHeaderBulletsFromCache()
		{
			// Only the types queued in mBulletTypesToRefresh are rebuilt. Each rebuild refills the
			// box from the shared AGDBulletHelper bullets, filtered to that type.
			foreach(eBulletType lBulletType in mBulletTypesToRefresh)
			{
				BulletBoxControl lControl = ControlFromBulletEnum(lBulletType);
				if (lControl != null)
				{
					lControl.ClearBulletData();
					foreach (TalraBex.DataModel.Objects.ReadOnly.IBulletRO lBullet in AGDBulletHelper.Bullets.Sort(new BulletSortOrderComparer(true)))
					{
						if (lBullet.Type == lBulletType)
						{
							lControl.AddBulletData(lBullet);
						}
					}
					lControl.CreateLayout();
				}
			}
			// The queue is emptied afterwards, so a second call without new changes does nothing.
			mBulletTypesToRefresh.Clear();
		}
		/// <summary>
		/// Event handler for drawing the bullet split Panel
		/// </summary>
		/// <param name="sender">The splitter being drawn</param>
		/// <param name="e">The PaintEventArgs</param>
		private void BulletBoxSplitter_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Splitter lSplitter = sender as Splitter;
			if (lSplitter != null)
			{
				// The line is centred in the splitter. With a width of 3 it is drawn at x = (3 -
				// 0.5) / 2 = 1.25.
				e.Graphics.DrawLine(new Pen(new SolidBrush(CustomSettings.Colours.HeaderSplitterBack), 0.5f), (lSplitter.Width - 0.5f)/2, 0, (lSplitter.Width - 0.5f)/2, lSplitter.Height);
			}
		}
		/// <summary>
		/// Called if the project font has been changed.
		/// </summary>
		public override void ProjectFontChangedHandler()
		{
			base.ProjectFontChangedHandler();

			// Refresh AG detail header bullet box bullet fonts from global settings
			ActivityGroupDetailHeaderControlState lState = mControlState as ActivityGroupDetailHeaderControlState ;
			
			// Check
			if(lState != null)
			{
				// Reapplying colours and layout rebuilds each visible box, so the bullets pick up
				// the new font settings.
				RefreshBulletBoxControls(lState);
			}
		}
	}
}
