namespace TalraBex.ViewController
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Collections.Specialized;
	using System.Drawing;
	using System.Reflection;
	using System.Windows.Forms;

	using TalraBex.Commands;
	using TalraBex.Common;
	using TalraBex.ConfigLibrary;
	using TalraBex.DataModel;
	using TalraBex.DataModel.Collections;
	using TalraBex.DataModel.Collections.ReadOnly;
	using TalraBex.DataModel.Comparers;
	using TalraBex.DataModel.Filters;
	using TalraBex.DataModel.Objects;
	using TalraBex.DataModel.Objects.ReadOnly;
	using TalraBex.Dialogues.ControlFormat;
	using TalraBex.Language;
	using TalraBex.PageControlLib;
	using TalraBex.Pagination;
	using TalraBex.Utils.Trace;
	using TalraBex.DataModel.UIState;

	/// <summary>
	/// Timeline View Controller
	/// </summary>
	public class TimelineViewController : ViewControllerBase
	{
		private const string STACK_TRACE = "TimelineViewController::";

		/// <summary>
		/// Weak container that the static data model handlers are attached to
		/// </summary>
		private WeakTimelineViewControllerContainer mWeakContainer;

		/// <summary>
		/// Weak timeline viewcontroller container
		///		because we use static event handlers on the other side to respond
		///		to events that we want connected for the life of the application
		///		we use a weak reference to this object to avoid circular memory
		///		problems
		/// </summary>
		private class WeakTimelineViewControllerContainer : WeakReference
		{
			/// <summary>
			/// basic constructor
			/// </summary>
			/// <param name="xiTarget">the actual object instance</param>
			public WeakTimelineViewControllerContainer( ViewControllerBase xiTarget ) : base(xiTarget)
			{
			}

			/// <summary>
			/// Forwards to the view controller, or detaches the handler
			/// if the view controller no longer exists.
			/// </summary>
			/// <param name="sender">sender</param>
			/// <param name="e">DataObjectCreatedEventArgs</param>
			public void TimelineRow_Created( object sender, DataObjectCreatedEventArgs e )
			{
				Trace.Write( eTraceLevel.Entering, STACK_TRACE + "TimelineRow_Created" );
				TimelineViewController tvc = this.Target as TimelineViewController;
				if (tvc != null)
				{
					tvc.TimelineRow_Created( sender, e );
				}
				else
				{
					DataObjectBase dob = sender as DataObjectBase;
					if (dob != null)
					{
						TimelineRow.OnObjectCreated -= new DataObjectBase.ObjectCreatedEventHandler( TimelineRow_Created );
						Trace.Write( eTraceLevel.HighLevel, STACK_TRACE + "TimelineRow_Created:  DETATCHING HANDLER" );
					}
				}
			}

			/// <summary>
			/// Forwards to the view controller, or detaches the handler
			/// if the view controller no longer exists.
			/// </summary>
			/// <param name="sender">sender</param>
			/// <param name="e">DataObjectCreatedEventArgs</param>
			public void Event_Created( object sender, DataObjectCreatedEventArgs e )
			{
				Trace.Write( eTraceLevel.Entering, STACK_TRACE + "Event_Created" );
				TimelineViewController tvc = this.Target as TimelineViewController;
				if (tvc != null)
				{
					tvc.Event_Created( sender, e );
				}
				else
				{
					DataObjectBase dob = sender as DataObjectBase;
					if (dob != null)
					{
						Event.OnObjectCreated -= new DataObjectBase.ObjectCreatedEventHandler( Event_Created );
						Trace.Write( eTraceLevel.HighLevel, STACK_TRACE + "Event_Created:  DETATCHING HANDLER" );
					}
				}
			}

			/// <summary>
			/// Timeline ControlState Updated
			/// </summary>
			/// <param name="sender">sender</param>
			/// <param name="e">UpdateEventArgs</param>
			public void TimelineControlStateChanged( object sender, ControlStateUpdatedInDataModelArgs e )
			{
				Trace.Write( eTraceLevel.Entering, STACK_TRACE + "TimelineControlStateChanged" );
				TimelineViewController tvc = this.Target as TimelineViewController;
				if (tvc != null)
				{
					tvc.TimelineControlStateChanged( sender, e );
				}
				else
				{
					ControlState cs = sender as ControlState;
					if (cs != null)
					{
						cs.ValueChanged -= new ControlStateBase.ValueChangedEventHandler( TimelineControlStateChanged );
						Trace.Write( eTraceLevel.HighLevel, STACK_TRACE + "TimelineControlStateChanged:  DETATCHING HANDLER" );
					}
				}
			}
		}

        /// <summary>
        /// Constructor.
        /// </summary>
        public TimelineViewController() : base(eViewType.Timeline)
        {
            Trace.Write(eTraceLevel.Entering, this.GetType().ToString() + "::TimelineViewController::TimelineViewController()");
            Trace.Write(eTraceLevel.Leaving, this.GetType().ToString() + "::TimelineViewController::TimelineViewController()");	
        }

        /// <summary>
        /// Get the help string for the given object for the status line
        /// </summary>
        /// <returns>The help string</returns>
        public override string GetHelpString()
        {
            return "in Timeline View";
        }

        /// <summary>
        /// Get the ControlState associated with displaying the given BodyViewController's (SplitControllerBase)
        /// main view
        /// </summary>
        /// <returns>ControlState</returns>
        public override ControlState GetBodyControlState()
        {
            Trace.Write(eTraceLevel.Entering, this.GetType().ToString() + "::GetBodyControlState()");
            Trace.Write(eTraceLevel.Leaving, this.GetType().ToString() + "::GetBodyControlState()");	
			return State.GetControlState(eControlType.Timeline);
        }

        /// <summary>
        /// (derived)
        /// </summary>
        /// <param name="xiPage"></param>
        /// <param name="xiPageNo"></param>
        protected override void BindDataToPage(PageControlBase xiPage, int xiPageNo)
        {
            Trace.Write(eTraceLevel.Entering, STACK_TRACE + "BindDataToPage");

            //Set Page Number and Total Pages of UI Control
            xiPage.PageNumber = xiPageNo;
            // The total page number is the product of the view width and height, not the number of
            // pages bound.
            xiPage.TotalPageNumber = ViewWidth * ViewHeight;

            //Assign the data
            xiPage.BindControlItemAssignments(mPageAssignments);
            Trace.Write(eTraceLevel.Leaving, STACK_TRACE + "BindDataToPage");
        }

        /// <summary>
        /// Project Changed
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">DataObjectUpdatedEventArgs</param>
        protected override void Project_Changed( object sender, DataObjectUpdatedEventArgs e )
        {
            if (e.PropertyName == DataObjectProperties.ActivityGroup.c_EarliestEventDate
                || e.PropertyName == DataObjectProperties.ActivityGroup.c_EarliestEndDate
                || e.PropertyName == DataObjectProperties.ActivityGroup.c_EarliestStartDate
                || e.PropertyName == DataObjectProperties.ActivityGroup.c_LatestEventDate
                || e.PropertyName == DataObjectProperties.ActivityGroup.c_LatestEndDate
                || e.PropertyName == DataObjectProperties.ActivityGroup.c_LatestStartDate
                || e.PropertyName == DataObjectProperties.ActivityGroup.c_BaselineStartDate
                || e.PropertyName == DataObjectProperties.ActivityGroup.c_BaselineEndDate )
            {
                // Only date changes raised by the current project cause repagination.
                if (e.OriginatingObject == Interface.Instance.CurrentProject)
                {
                    Repaginate(false, false);
                }
            }
            else if (e.PropertyName == DataObjectProperties.Event.c_DueDate)
            {
                if (e.OriginatingObject == Interface.Instance.CurrentProject)
                {
                    Repaginate(false, false);
                }
            }
            base.Project_Changed( sender, e );
        }

        /// <summary>
        /// (derived)
        /// </summary>
        protected override void RegisterDataModelHandlers()
        {
            base.RegisterDataModelHandlers();
			//
			//	these three lines ensure that single line change in the timeline page
			//	will force a reassignment of at least part of the view.
			//
			mWeakContainer = new WeakTimelineViewControllerContainer(this);
			TimelineRow.OnObjectCreated += new DataObjectBase.ObjectCreatedEventHandler( mWeakContainer.TimelineRow_Created );
			// Deletion is sent to the same handler as creation so either one dirties the pages.
			TimelineRow.OnObjectDeleted += new DataObjectBase.ObjectCreatedEventHandler( mWeakContainer.TimelineRow_Created );
			Event.OnObjectCreated += new DataObjectBase.ObjectCreatedEventHandler( mWeakContainer.Event_Created );
			//	we must also ensure we follow our view state going stale.
			//	this isn't handled for timeline controlstates in the base
			//	because this optimisation only effects particular combinations of properties.
			ControlState cs = State.GetControlState( eControlType.Timeline);
			if (cs != null)
			{
				cs.ValueChanged += new ControlStateBase.ValueChangedEventHandler( mWeakContainer.TimelineControlStateChanged );
			}
        }

        /// <summary>
        /// If this is an event with a type of review, we attempt to change the viewmode.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">DataObjectCreatedEventArgs</param>
        protected void Event_Created( object sender, DataObjectCreatedEventArgs e )
        {
			Event evt = e.OriginatingObject as Event;
			if (evt == null)
			{
				return;
			}
			IEventRO	ievt = evt as IEventRO;

			// Events with no sub activity group, or under a performance plan group, never switch
			// the view mode.
			if ((ievt.SubActivityGroup != null)
				&& (ievt.SubActivityGroup.ActivityGroup.Type != eActivityGroupType.PerformancePlan))
			{
				TimelineControlState tc = (TimelineControlState)State.GetControlState( eControlType.Timeline);
				eTimelineViewMode	 mode = tc.TimelineMode;
				eTimelineViewMode	 updated_mode = mode;

				switch (ievt.EventType)
				{
				case eEventType.Deadline:
					// A deadline keeps any review and baseline flags already set, then forces
					// BaselineMode and Deadline on; every other flag in the current mode is
					// dropped.
					updated_mode = (mode & (eTimelineViewMode.ReviewMode | eTimelineViewMode.BaselineMode | eTimelineViewMode.Review | eTimelineViewMode.Deadline)) | eTimelineViewMode.BaselineMode | eTimelineViewMode.Deadline;
					break;
				case eEventType.Review:
					// A review event does the same but forces Review on instead of Deadline; other
					// event types leave updated_mode equal to mode, so no change is issued.
					updated_mode = (mode & (eTimelineViewMode.ReviewMode | eTimelineViewMode.BaselineMode | eTimelineViewMode.Review | eTimelineViewMode.Deadline)) | eTimelineViewMode.BaselineMode | eTimelineViewMode.Review;
					break;
				}
				// BaselineMode is OR'd into both sides so that gaining only BaselineMode does not
				// count as a change; the mode is changed only when another flag differs or the
				// review/deadline flags differ.
				if (((mode | eTimelineViewMode.BaselineMode) != (updated_mode | eTimelineViewMode.BaselineMode))
					|| ((mode & eTimelineViewMode.ReviewDeadlineFlags) != (updated_mode & eTimelineViewMode.ReviewDeadlineFlags)))
				{
					ExecuteViewModeChange( updated_mode );
				}
			}
        }

        /// <summary>
        /// gets a rearrangement turbo on
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">DataObjectCreatedEventArgs</param>
        protected void TimelineRow_Created( object sender, DataObjectCreatedEventArgs e )
        {
			foreach (PageControlWrapper p in mPages)
			{
				// Every page is marked dirty and set to rebind even if its data looks the same, so
				// the whole view is laid out again.
				p.IsDirty = true;
				if (p.Page != null)
				{
					p.Page.RebindIfDataEqual = true;
				}
			}
			Repaginate(false);
        }

        /// <summary>
        /// updating the control state to match the internal view state
        /// </summary>
        /// <param name="xiSender"></param>
        /// <param name="xiArgs"></param>
        private void TimelineControlStateChanged(object xiSender, ControlStateUpdatedInDataModelArgs xiArgs)
        {
			//
			//	assign the baselines as appropriate
			//
			if ((xiArgs.UpdatedProperty == DataObjectProperties.ControlState.c_TimelineMode)
				&& (((eTimelineViewMode)xiArgs.NewValue & eTimelineViewMode.ReviewMode) != 0))
			{
				ControlState cs = this.State.GetControlState(eControlType.Timeline);
				this.SetupBaselineDates();
				this.AssignTimelineReviewRows();
			}
			if (!object.Equals(xiArgs.OldValue, xiArgs.NewValue))
			{
				// The stack overflow note below says the legend colours must be set up by this
				// event before repagination.
				if ((xiArgs.UpdatedProperty == DataObjectProperties.TimelineControlState.c_ShowAGLegend) && (xiArgs.OldValue != xiArgs.NewValue))
				{
					//	because we know it isn't in the paginated page list
					//	we need to force repagination, but if we force repagination
					//	without the colours being set up we get a stack overflow.
					//
					this.FireOnAGLegendChange(xiSender, new EventArgs());
				}
				Repaginate( false, false );
			}
			if (xiArgs.UpdatedProperty == DataObjectProperties.TimelineControlState.c_ShowAGLegend)
			{
				//
				//	do a legend update; faster than repaginating.
				//
				foreach (PageControlWrapper pcw in mPages)
				{
					TimelinePageControl tpc = pcw.Page as TimelinePageControl;
					if (tpc != null)
					{
						tpc.LegendTextChanged();
					}
				}
				this.FireOnAGLegendChange(xiSender, new EventArgs());
			}
        }

		/// <summary>
		/// Called when the View state updates
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void ViewState_Changed(object sender, ViewStateUpdatedArgs e)
		{
			base.ViewState_Changed(sender, e);
			if (e.UpdatedProperty == DataObjectProperties.TimelineControlState.c_TimelineMode && e.OldValue != e.NewValue)
			{
				Repaginate(false, false);
			}
		}

        /// <summary>
        /// Generates the view-dependant content of the control format status dialogue.
        /// </summary>
        protected override void GenerateStatusDialogueInternal()
        {
            new TimelineControlFormatDialogue();
        }

        protected override void ViewRepaginationRequired(object sender, ControlItemAssignment.RepaginationRequiredEventArgs e)
        {
			TimelineControlItemAssignment tcia = sender as TimelineControlItemAssignment;
			bool show = true;

			if ((tcia != null) && (this.State != null))
			{
				ITimelineRowRO tro = tcia.DataItem as ITimelineRowRO;
				TimelineControlState tcs = this.State.GetControlState( eControlType.Timeline ) as TimelineControlState;
				if ((tcs != null) && (tro != null))
				{
					// In review mode only review and deadline rows cause repagination, and in
					// normal mode only timeline and deadline rows; user defined rows never do.
					if (((tcs.TimelineMode & eTimelineViewMode.ReviewMode) != 0)
						&& (tro.Type != eTimelineRowType.TimelineReview) && (tro.Type != eTimelineRowType.Deadline) || (tro.Type == eTimelineRowType.UserDefined))
					{
						show = false;
					}
					else if (((tcs.TimelineMode & eTimelineViewMode.ReviewMode) == 0)
						&& (tro.Type != eTimelineRowType.Timeline) && (tro.Type != eTimelineRowType.Deadline) || (tro.Type == eTimelineRowType.UserDefined))
					{
						show = false;
					}
				}
			}
			if (show)
			{
				base.ViewRepaginationRequired( sender, e );
			}
        }

        /// <summary>
        /// As per requirement timeline.sc_3.89.
        /// 
        /// Changes the view mode of the Timeline
        /// and resorts and rebinds the data
        /// </summary>
        /// <param name="xiMode"></param>
        public void ChangeViewMode( eTimelineViewMode xiMode )
        {
			TimelineControlState tc = (TimelineControlState)State.GetControlState( eControlType.Timeline);
			tc.TimelineMode = xiMode;
		}

		/// <summary>
		/// Update row sorts from review
		/// </summary>
		private void UpdateTimelineRowsFromReview()
		{
			ArrayList tlrs = new ArrayList();
			ArrayList trrs = new ArrayList();
			int lastrow = 0;
			foreach (ITimelineRowRO trr in Interface.Instance.CurrentProject.TimelineRows)
			{
				if (trr.SortOrder > lastrow)
				{
					lastrow = trr.SortOrder;
				}
				if (trr.Type == eTimelineRowType.TimelineReview)
				{
					trrs.Add( trr );
				}
				else if (trr.Type == eTimelineRowType.Timeline)
				{
					tlrs.Add( trr );
				}
			}

			//
			//	rows we need to add to tlrs so we have a corresponding for
			//	each review row, if necessary.
			//
			ArrayList toadd;

			//
			//	sort both arraylists on sortorder
			//
			trrs.Sort( new GenericPropertyComparer( typeof(TimelineRow), new PropertyInfo[] { typeof(TimelineRow).GetProperty( DataObjectProperties.TimelineRow.c_SortOrder ) }, true ) );
			tlrs.Sort( new GenericPropertyComparer( typeof(TimelineRow), new PropertyInfo[] { typeof(TimelineRow).GetProperty( DataObjectProperties.TimelineRow.c_SortOrder ) }, true ) );

			toadd = new ArrayList();
			// Adds create commands for timeline rows until there is one for each review row; the
			// sort orders start at the highest sort order of any row, counting both kinds.
			for ( int i = tlrs.Count; i < trrs.Count; i++)
			{
				ListDictionary cprops = new ListDictionary();
				cprops.Add( typeof(TimelineRow).GetProperty( DataObjectProperties.TimelineRow.c_Type), eTimelineRowType.Timeline );
				cprops.Add( typeof(TimelineRow).GetProperty( DataObjectProperties.DataObjectBase.c_ParentObject ), Interface.Instance.CurrentProject );
				cprops.Add( typeof(TimelineRow).GetProperty( DataObjectProperties.TimelineRow.c_SortOrder ), lastrow++ );
				CommandBase cb = GetCreateCommand(typeof(TimelineRow), cprops );
				tlrs.Add( cb );
				toadd.Add( cb );
			}
			//
			//	now iterate through the timeline review rows and attempt to correct
			//	errors, noting it in the command batch if we do so.
			//
			for (int i = 0; i < trrs.Count; i++)
			{
				foreach (IActivityGroupRO iag in ((ITimelineRowRO)trrs[i]).ActivityGroups)
				{
					// A group on the i-th review row is moved to the i-th timeline row, both lists
					// being sorted by sort order.
					if (iag.TimelineRow != tlrs[i])
					{
						ListDictionary cprops = new ListDictionary();
						cprops.Add( typeof(ActivityGroup).GetProperty( DataObjectProperties.ActivityGroup.c_TimelineRow ), tlrs[i] );
						toadd.Add( GetChangeCommand( iag as DataObjectBase, cprops ) );
						// When the timeline row is itself a create command it is taken out of
						// toadd; the change command runs it before setting the row.
						if (toadd.Contains(tlrs[i]))
						{
							//
							//	no longer need it to be created.
							//
							toadd.Remove(tlrs[i]);
						}
					}
				}
			}
			//
			//	batch execute all of them
			//
			if (toadd.Count > 0)
			{
				CommandGroup cg = new CommandGroup( toadd, eUndoBehaviour.MultipleCommandOneGuid );
				CommandManager.Instance.ExecuteCommand( cg );
			}
		}

		/// <summary>
		/// Setup baseline dates as per requirement timeline.sc.9.3
		/// </summary>
		private void SetupBaselineDates()
		{
			TimelineControlState tcs = State.GetControlState( eControlType.Timeline ) as TimelineControlState;
			if (tcs == null)
			{
				return;
			}
			ArrayList commandlist = new ArrayList();
			//
			//	displays the baseline setup message box
			//
			if (tcs.ShowReviewModeDatesBox)
			{
				DialogResult dr = System.Windows.Forms.MessageBox.Show( StringCache.Instance[DataObjectProperties.TimelineControlState.c_ShowReviewModeDatesBoxQuestion], StringCache.Instance[DataObjectProperties.TimelineControlState.c_ShowReviewModeDatesBoxTitle], MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1 );
				if ( dr == DialogResult.Yes )
				{
					foreach (ActivityGroup ag in Interface.Instance.CurrentProject.ActivityGroups)
					{
						ListDictionary cprops = new ListDictionary();
						// Baselines are copied from every group's current start and end dates, and
						// from every deadline's due date.
						cprops.Add( typeof(ActivityGroup).GetProperty( DataObjectProperties.ActivityGroup.c_BaselineStartDate), ag.StartDate );
						cprops.Add( typeof(ActivityGroup).GetProperty( DataObjectProperties.ActivityGroup.c_BaselineEndDate), ag.EndDate );
						commandlist.Add( GetChangeCommand( ag, cprops ) );
					}
					foreach (Event e in Interface.Instance.CurrentProject.Events)
					{
						if (e.EventType == eEventType.Deadline)
						{
							ListDictionary cprops = new ListDictionary();
							cprops.Add( typeof(Event).GetProperty( DataObjectProperties.Event.c_BaselineDueDate), e.DueDate );
							commandlist.Add( GetChangeCommand( e, cprops ) );
						}
					}
				}
				//
				//	mark that we don't need to show it again;
				//	the user knows what the keyboard shortcut is
				//	to run it again, if they wish to do so.
				//
				ListDictionary cprop = new ListDictionary();
				cprop.Add (typeof(TimelineControlState).GetProperty( DataObjectProperties.TimelineControlState.c_ShowReviewModeDatesBox), false );
				commandlist.Add( new UpdateCommand(tcs, cprop));
				// All baseline changes and the flag change share one undo step.
				CommandGroup cg = new CommandGroup(commandlist, eUndoBehaviour.MultipleCommandOneGuid );
				CommandManager.Instance.ExecuteCommand( cg );
			}
		}

		/// <summary>
		/// Assign timeline reivew rows
		/// </summary>
		private void AssignTimelineReviewRows()
		{
			bool overlaps = CustomSettings.Timeline.AllowBaselineOverlaps;
			ArrayList ags = new ArrayList();
			ArrayList newrows = new ArrayList();
			Hashtable activedates = new Hashtable();
			Hashtable baselinedates = new Hashtable();
			ArrayList tlrowsactivities = new ArrayList();
			ArrayList trrowsactivities = new ArrayList();
			int lastrow = -1;

			foreach (ITimelineRowRO rr in Interface.Instance.CurrentProject.TimelineRows)
			{
				if (rr.Type == eTimelineRowType.TimelineReview)
				{
					if (rr.SortOrder > lastrow)
					{
						lastrow = rr.SortOrder;
					}
					activedates.Add( rr, new Hashtable() );
					baselinedates.Add( rr, new Hashtable() );
					trrowsactivities.Add( rr );
				}
				else if (rr.Type == eTimelineRowType.Timeline)
				{
					tlrowsactivities.Add( rr );
				}
			}
			//
			//	sort the timeline rows based on sort order; they should be in sort order
			//	already but don't count on it.
			//
			trrowsactivities.Sort( new SortOrderComparer( false ) );
			tlrowsactivities.Sort( new SortOrderComparer( false ) );
			//
			//	ensure there aren't *more* original; if there are, create new ones.
			//	we know we don't need to assign tlrow at this stage; we assign it
			//	after all the o.ag are assigned so we can adjust noncongrugent assignments
			//	later.
			//
			for (int i = trrowsactivities.Count; i < tlrowsactivities.Count; i++)
			{
				ListDictionary cprop;
				cprop = new ListDictionary();
				cprop.Add( typeof(TimelineRow).GetProperty( DataObjectProperties.TimelineRow.c_Type ), eTimelineRowType.TimelineReview );
				cprop.Add( typeof(TimelineRow).GetProperty( DataObjectProperties.DataObjectBase.c_ParentObject ), Interface.Instance.CurrentProject );
				cprop.Add( typeof(TimelineRow).GetProperty( DataObjectProperties.TimelineRow.c_SortOrder ), ++lastrow );
				CommandBase cb = GetCreateCommand(typeof(TimelineRow), cprop );
				trrowsactivities.Add( cb );
				// The create command stands in for the new row as its key and list entry until the
				// command group runs, so a group can be pointed at a row that does not yet exist.
				activedates.Add( cb, new Hashtable() );
				baselinedates.Add( cb, new Hashtable() );
			}

			//
			//	go through each ag and find a matching timelinerow
			//
			foreach (IActivityGroupRO iaggo in Interface.Instance.CurrentProject.ActivityGroups)
			{
				// Only groups of type Objective are placed on review rows; newrows stays parallel
				// to ags, with null meaning not yet placed.
				if (iaggo.Type == eActivityGroupType.Objective)
				{
					ags.Add( iaggo );
					newrows.Add( null );
				}
			}
			//
			//	try and find a direct congrugence
			//	place the index for the new row in itself, NOT the parent, 
			//	the parent is placed as a command in the trrowsactivities
			//
			for (int i = 0; i < ags.Count; i++)
			{
					// First pass: a group is placed on the review row at the same sorted position
					// as its current timeline row, if that row exists and has no clash; otherwise
					// it is left for the second pass.
					int idx = tlrowsactivities.IndexOf( ((IActivityGroupRO)ags[i]).TimelineRow );
					if ((idx > -1) && (trrowsactivities.Count > idx ) )
					{
						// object out of the list
						object tlrow = trrowsactivities[idx];
						//
						//	check if there's no overlap; if moving it to its file timeline review row
						//	if there is no overlap, then move it.
						//
						bool clash = CheckRowForClash( (IActivityGroupRO)ags[i], (Hashtable)activedates[tlrow], (Hashtable)baselinedates[tlrow] );

						if (!clash)
						{
							newrows[i] = tlrow;
							IActivityGroupRO iag = (IActivityGroupRO)ags[i];
							DateTime dt;
							for (dt = iag.StartDate.Date; dt < iag.EndDate.Date; dt = dt.AddDays( 1 ))
							{
								((Hashtable)activedates[tlrow]).Add( dt, 0 );
							}
							// Baseline days are only recorded when overlaps are not allowed and a
							// baseline start date is set, so with overlaps allowed the baseline
							// check in CheckRowForClash never finds a clash.
							if (!overlaps && (iag.BaselineStartDate > DateFormat.GlobalMinDate ))
							{
								for (dt = iag.BaselineStartDate.Date; dt < iag.BaselineEndDate.Date; dt = dt.AddDays( 1 ))
								{
									((Hashtable)baselinedates[tlrow]).Add( dt, 0 );
								}
							}
						}
					}
			}
			//
			//	try to assign unassigned stuff
			//
			for (int i = 0; i < ags.Count; i++)
			{
				// Second pass: an unplaced group goes on the first review row with no clash, in
				// sorted order, or on a new review row if every row clashes.
				if (newrows[i] == null)
				{
					object foundtlrow = null;

					foreach (object candidate in trrowsactivities)
					{
						//
						//	check if there's no overlap; if moving it to this row
						//	if there is no overlap, then move it.
						//
						bool clash = CheckRowForClash((IActivityGroupRO)ags[i],  (Hashtable)activedates[candidate], (Hashtable)baselinedates[candidate]);

						if (!clash)
						{
							foundtlrow = candidate;
							break;
						}
					}
					if (foundtlrow == null)
					{
						ListDictionary cprop;
						cprop = new ListDictionary();
						cprop.Add( typeof(TimelineRow).GetProperty( DataObjectProperties.TimelineRow.c_Type ), eTimelineRowType.TimelineReview );
						cprop.Add( typeof(TimelineRow).GetProperty( DataObjectProperties.DataObjectBase.c_ParentObject ), Interface.Instance.CurrentProject );
						// This uses the post-increment and the loop before it uses the
						// pre-increment, so the sort order given here can equal the highest sort
						// order already in use.
						cprop.Add( typeof(TimelineRow).GetProperty( DataObjectProperties.TimelineRow.c_SortOrder ), lastrow++);
						foundtlrow = GetCreateCommand(typeof(TimelineRow), cprop );
						activedates.Add( foundtlrow, new Hashtable() );
						baselinedates.Add( foundtlrow, new Hashtable() );
					}
					// object out of the list
					IActivityGroupRO iag = (IActivityGroupRO)ags[i];
					DateTime dt;
					for (dt = iag.StartDate.Date; dt < iag.EndDate.Date; dt = dt.AddDays( 1 ))
					{
						((Hashtable)activedates[foundtlrow]).Add( dt, 0 );
					}
					if (!overlaps && (iag.BaselineStartDate > DateFormat.GlobalMinDate ))
					{
						// This loop excludes the baseline end date, like the loop in the direct
						// placement pass and the check in CheckRowForClash; a baseline from day 1
						// to day 3 marks days 1 and 2 here.
						for (dt = iag.BaselineStartDate.Date; dt < iag.BaselineEndDate.Date; dt = dt.AddDays( 1 ))
						{
							((Hashtable)baselinedates[foundtlrow]).Add( dt, 0 );
						}
					}
					newrows[i] = foundtlrow;
				}
			}
			//
			//	create a command list
			//	add the newly created rows
			//
			ArrayList commands = new ArrayList();
			// Only the create commands for new rows are collected from the list; existing rows
			// need no command.
			foreach (object o in trrowsactivities)
			{
				if (o is CommandBase)
				{
					commands.Add( o );
				}
			}

			// A change command is added for every objective group, even one that keeps its current
			// row.
			for (int i = 0; i < ags.Count; i++)
			{
				ListDictionary cprop = new ListDictionary();
				cprop.Add( typeof(ActivityGroup).GetProperty( DataObjectProperties.ActivityGroup.c_TimelineRow ), newrows[i] );
				commands.Add( GetChangeCommand( (DataObjectBase)ags[i], cprop ) );
			}
			//
			//	execute the command list
			//
			if (commands.Count > 0)
			{
				CommandGroup cg = new CommandGroup( commands, eUndoBehaviour.MultipleCommandOneGuid );
				cg.UndoDescription = "Re-assign timeline rows";
				CommandManager.Instance.ExecuteCommand( cg );
			}
			//
			//	update the timelinerows
			//	the backreferences are incorrect
			//
			UpdateTimelineRowsFromReview();
		}

		/// <summary>
		/// Returns true if any day of the group's active span is already taken in the main table,
		/// or any day of its baseline span is taken in the baseline table; days are compared as
		/// dates only, with the end date excluded.
		/// </summary>
		private bool CheckRowForClash( IActivityGroupRO xiActivityGroup, Hashtable xiMainHash, Hashtable xiBaselineHash )
		{
			bool clash = false;
			for (DateTime dt = xiActivityGroup.StartDate.Date; dt < xiActivityGroup.EndDate.Date; dt = dt.AddDays( 1 ))
			{
				if (xiMainHash.ContainsKey( dt ))
				{
					clash = true;
					break;
				}
			}
			if (!clash)
			{
				// If no baseline start date is set, this loop depends on the default baseline
				// dates and may run zero times.
				for (DateTime dt = xiActivityGroup.BaselineStartDate.Date; dt < xiActivityGroup.BaselineEndDate.Date; dt = dt.AddDays( 1 ))
				{
					if (xiBaselineHash.ContainsKey( dt ))
					{
						clash = true;
						break;
					}
				}
			}
			return clash;
		}

		/// <summary>
		/// Executes the view mode change command
		/// </summary>
		///	<param name="xiMode">new mode for the control</param>
		private void ExecuteViewModeChange(eTimelineViewMode xiMode)
		{
			TimelineControlState tc = (TimelineControlState)State.GetControlState(eControlType.Timeline);
			Hashtable cmdparams = new Hashtable();
			PropertyInfo piOwnerStyle = tc.GetType().GetProperty( DataObjectProperties.TimelineControlState.c_TimelineMode );
			cmdparams.Add( piOwnerStyle, xiMode );
			CommandBase cmd = new UpdateCommand( tc, cmdparams);
			// While a command batch is in progress the mode change is queued instead of being run
			// right away.
			lock(mCommandQueue.SyncRoot)
			{
				if(mInCommandBatch)
				{
					mCommandQueue.Enqueue(cmd);
				}
				else
				{
					CommandManager.Instance.ExecuteCommand(cmd);
				}
			}
		}


        /// <summary>
        /// GetTimelineMode
        /// </summary>
        /// <returns></returns>
        public eTimelineViewMode GetTimelineMode()
        {
            TimelineControlState tcs = State.GetControlState(eControlType.Timeline) as TimelineControlState;
            if (tcs != null)
            {
                return tcs.TimelineMode;
            }
            // Zero, no flags set, is returned when there is no timeline control state.
            return 0;
        }

        /// <summary>
        /// Create concrete page control</summary>
        /// <param name="xiPage">The unique number for this page</param>
        /// <returns>A page control to display</returns>
        protected override PageControlBase CreatePageControl( int xiPage )
        {
            Trace.Write(eTraceLevel.Entering, this.GetType().ToString() + "::CreatePageControl(" + xiPage + ")");	
            PageControlBase ret = new TimelinePageControl(State);
            Trace.Write(eTraceLevel.Leaving, this.GetType().ToString() + "::CreatePageControl(" + xiPage + ")");	
			return ret;
        }

		/// <summary>
		/// Perform a paste operation on the current selection
		/// </summary>
		/// <param name="xiContextPoint">The point of the right-click</param>
		/// <returns>true if paste (or 'paste new') is possible</returns>
		public override bool PasteSelection(Point xiContextPoint)
		{
			IProjectDataObjectBaseRO target = GetDataObjectFromPosition(xiContextPoint);
			if(target == null)
			{
				// Slightly special behaviour for timeline
				target = GetTimelineRowFromPosition(xiContextPoint);
			}
			return DoPaste(target);
		}

		/// <summary>
		/// Get the 'context' level appropriate to the given type.
		/// </summary>
        /// <param name="xiContext">What context we're in</param>
        /// <param name="xiObjectType">The type we need a context for</param>
        /// <param name="xiFirstObjectToPaste">object selected for pasting</param>
		/// <returns>The context of the given type.</returns>
		public override object PasteContextCallback(ePasteContext xiContext, Type xiObjectType, object xiFirstObjectToPaste)
		{
			IActivityGroupRO ag = null;
			PageControlBase ctrl; 
			switch(xiContext)
			{
				case ePasteContext.AGSUDSO:
				case ePasteContext.ALOTUDSO:		// No bullet selected
                case ePasteContext.ActionListUDSO:			// No bullet selected
				case ePasteContext.AGDUDSO:
                case ePasteContext.ContactListUDSO:
				case ePasteContext.IssueLogUDSO:
                    // int.MaxValue is returned for these contexts so pasted items go to the end.
                    return int.MaxValue;
                case ePasteContext.Hidden:
                    return false;
                case ePasteContext.Parent:
					if(xiObjectType == typeof(Event))
					{
						ctrl = this.ActivePage();
						if(ctrl != null)
						{
							ag = ctrl.GetPasteContextItem() as IActivityGroupRO;
						}
						// Events are pasted into the first sub activity group of the group under
						// the paste point, or of the project's performance plan group if there is
						// none.
						if(ag != null && ag.SubActivityGroups.Count > 0)
						{
							return ag.SubActivityGroups[0];
						}
						else
						{
							return Interface.Instance.CurrentProject.PPActivityGroup.SubActivityGroups[0];
						}
					}
					else if(xiObjectType == typeof(ActivityGroup))
					{
						return Interface.Instance.CurrentProject;
					}
					else if(xiObjectType == typeof(Bullet))
					{
						IBulletRO bullet = ActivePage().GetPasteContextItem() as IBulletRO;
						if(bullet != null && bullet.Parent is IActivityGroupRO)
						{
							return bullet.Parent;
						}
						return base.PasteContextCallback(xiContext, xiObjectType, xiFirstObjectToPaste);
					}
					break;
				case ePasteContext.ResponsibleContact:
					if(xiObjectType == typeof(ActivityGroup))
					{
						// When there is no group at the paste point, the performance plan group's
						// responsible contact is used.
						return Interface.Instance.CurrentProject.PPActivityGroup.ResponsibleContact;
					}
					else
					{
						ag = ActivePage().GetPasteContextItem() as IActivityGroupRO;
						if(ag != null)
						{
							return ag.ResponsibleContact;
						}
						else
						{
							// We're weak, but at least it's the right type of contact.
                            return Interface.Instance.CurrentProject.PPActivityGroup.ResponsibleContact;
						}
					}
			}
			return base.PasteContextCallback(xiContext, xiObjectType, xiFirstObjectToPaste);
		}

		/// <summary>
		/// Get a timeline row from the given location
		/// </summary>
		/// <param name="xiPoint">The point to check</param>
		/// <returns>The timeline row at the given location, or null.</returns>
		private ITimelineRowRO GetTimelineRowFromPosition(Point xiPoint)
		{
			PageControlBase page = ActivePage();
			if(page != null && page is TimelinePageControl)
			{
                // Cast so that the TimelinePageControl implementation
                // of GetTimelineRowFromPosition() is called.
				return ((TimelinePageControl)page).GetTimelineRowFromPosition(xiPoint);
			}
			return null;
		}
        
       /// <summary>
        /// Overridden to create a TimelineHelper instead of a generic HelperBase.
        /// </summary>
        /// <param name="xiControlState">The ControlState of the control we're currently processing.</param>
        /// <param name="xiView">The ViewType of the control we're currently processing.</param>
        /// <returns>The appropriate HelperBase</returns>
        protected override HelperBase GetPaginationHelper(ControlState xiControlState, eViewType xiView)
        {
			Trace.Write(eTraceLevel.Entering, STACK_TRACE + "GetPaginationHelper");
            HelperBase helper = null;
            // One helper is cached per control state so its handlers are attached only once.
            if(mHelperCache.ContainsKey(xiControlState))
            {
                helper = mHelperCache[xiControlState] as HelperBase;
            }
            else
            {
                switch (xiControlState.ControlType)
                {
                    case(eControlType.Timeline):
                        helper = new TimelineHelper(xiControlState, xiView);
                        helper.RepaginationRequiredHandler += new ControlItemAssignment.RepaginationRequired(this.ViewRepaginationRequired);
                        helper.ControlRefreshRequiredHandler += new ControlItemAssignment.ControlRefreshRequired(this.ControlRefreshRequired);
                        mHelperCache[xiControlState] = helper;
                        break;
                    default:
                        helper = base.GetPaginationHelper(xiControlState, xiView);
                        break;
                }
            }
			Trace.Write(eTraceLevel.Leaving, STACK_TRACE + "GetPaginationHelper");
            return helper;
        }

        private void ControlRefreshRequired(object sender, ControlItemAssignment.RefreshRequiredEventArgs e)
        {
            if (!mRepaginationRequired)
            {
                foreach (PageControlWrapper pcw in mPages)
                {
                    if (pcw.Page != null)
                    {
                        ((TimelinePageControl)pcw.Page).RefreshControlFromExistingData(eControlType.Timeline);
                    }
                }
            }
        }


        /// <summary>
        /// (derived) 
        /// </summary>
        protected override void RetrieveData( ControlState xiControl )
        {
            Trace.Write(eTraceLevel.Entering, STACK_TRACE + "RetrieveData");
			switch (xiControl.ControlType)
			{
				case eControlType.Timeline:
				{
					TimelineControlState tcs = (TimelineControlState)xiControl;
					eTimelineRowType trt = eTimelineRowType.Timeline;
					
					// In review mode review rows are shown instead of timeline rows; deadline rows
					// are shown in both modes.
					if ((tcs.TimelineMode & eTimelineViewMode.ReviewMode) != 0)
					{
						trt = eTimelineRowType.TimelineReview;
					}

					// just to ensure uer doesn's shoot self in foot, and to match client behaviour.
					ITimelineRowCollectionRO tlrs = Interface.Instance.CurrentProject.TimelineRows.Filter( xiControl.Filter );
					TimelineRowCollection final = new TimelineRowCollection();
					foreach( ITimelineRowRO tr in tlrs )
					{
						if (tr.Type == trt || tr.Type == eTimelineRowType.Deadline)
						{
							final.Add( tr );
						}
					}
					mDataCache[xiControl.ControlType] = final;
					break;
				}
				default:
				{
					base.RetrieveData( xiControl );
					break;
				}
			}
			Trace.Write(eTraceLevel.Leaving, STACK_TRACE + "RetrieveData");
        }

		/// <summary>
		/// Overridden to include activity groups and events in the check
		/// </summary>
		/// <returns>True if the grid contains hidden items, false otherwise</returns>
		public override bool HasHiddenItems()
		{
			TalraBexCollectionFilter agfilter = new TalraBexCollectionFilter(new GenericPropertyFilter(DataObjectProperties.DataObjectBase.c_IsHidden, typeof(IActivityGroupRO), true, GenericPropertyFilter.eFilterType.Equals));
			if(Interface.Instance.CurrentProject.ActivityGroups.Filter(agfilter, true).Count > 0)
			{
				return true;
			}
			TalraBexCollectionFilter evfilter = new TalraBexCollectionFilter(new GenericPropertyFilter(DataObjectProperties.DataObjectBase.c_IsHidden, typeof(IEventRO), true, GenericPropertyFilter.eFilterType.Equals));
			if(Interface.Instance.CurrentProject.Events.Filter(evfilter, true).Count > 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Gets the title format of the viewcontroller
		/// </summary>
		public override string ViewTitleFormat
		{
			get
			{
				return StringCache.Instance.GetString( StringKeys.ViewCaption_Timeline );
			}
		}

		/// <summary>
		/// Gets the title of the viewcontroller
		/// </summary>
		public override string ViewTitle
		{
			get
			{
				return StringCache.Instance.GetString( StringKeys.ViewCaption_Timeline );
			}
		}

		/// <summary>
		/// Gets the "Sorted by ..." string. This is empty for the
		/// TimelineViewController as sorts are disallowed.
		/// </summary>
		public override string ViewTitleSortBy
		{
			get
			{
				return string.Empty;
			}
		}

	}
}
