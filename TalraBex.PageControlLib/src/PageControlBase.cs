/*
 * Builds and runs one page of the UI as an abstract WinForms user control. A left gutter holds
 * painted format buttons, and a slide panel holds a page label, a header panel wrapping the
 * derived class's header, a draggable splitter and a contents panel of complex controls. Events
 * raised by the header and other controls reach the page through a weak-reference container and
 * are re-raised on the page's own public events, except that header events are dropped when the
 * header is not inside the header panel. Data binding, refreshing and print lookup reflect over
 * the derived page's fields that hold complex controls and carry tag or print attributes.
 * InitialisePage must run before layout work does anything, because it builds the header panel,
 * splitter and contents panel that the rest of the class enumerates. Binding, header refresh and
 * control setup can be deferred through flags, which BindStoredControlItemAssignments,
 * CreateBitmap and PrintPage later carry out.
 */
namespace TalraBex.PageControlLib 
{
	using System;
	using System.Collections.Specialized;
	using System.ComponentModel;
	using System.Drawing;
	using System.Data;
	using System.Drawing.Drawing2D;
	using System.Drawing.Imaging;
	using System.Reflection;
	using System.Threading;
	using System.Windows.Forms;
	using TalraBex.Common;
	using TalraBex.ConfigLibrary;
	using TalraBex.ControlLib;
	using TalraBex.ControlLib.Header;
	using TalraBex.ControlLib.Events;
	using TalraBex.DataModel;
	using TalraBex.DataModel.UIState;
	using TalraBex.ResizeLib;
	using TalraBex.Utils;
	using TalraBex.Utils.Trace;
	using TalraBex.Language;
	using TalraBex.DataModel.Objects;
	using TalraBex.Pagination;
	using TalraBex.ControlLib.Grid;
	using TalraBex.Controller;
    using TalraBex.PageControlLib.PageEventArgs;
    using System.Linq;

    //This class is the template class for all pages. It holds all of the common page control controls
    //and all delegates that are needed for the page controls to interact with the other aspects of the system.
    //This class also provides an interface for printing the page and all of the pages controls are publicly 
    //visible as properties to allow for bulk editing by the controller.
    //Controller level methods act only on the focused control, except for methods in the page level itself.
    //The page level itself manages interactions with it's controls.
    public abstract class PageControlBase : UserControl, TalraBex.ControlLib.TiledBitmapPanel.IBitmapBuffer
	{
		// Gap left below the header's format buttons
		private const int mMinimumFormatButtonGap = 5;

        /// <summary>
        /// The derived page supplies the header here. Because an abstract property has no field in
        /// this class, FindPrintAttribute falls back to reading this property's Print attribute,
        /// declared here with inherit set to false, whenever it is asked about a PageHeader that no
        /// field holds.
        /// </summary>
        [Print(true, BorderWidth=1)]
        protected abstract PageHeader usrHeader { get; }

        /// <summary>
        /// SetPageLabel calls this after the label's title, sort, page number and total have been
        /// set and before the label is marked initialised, so an override can base the label's
        /// button states on those values.
        /// </summary>
        public abstract void SetPageLabelButtonStatus();

        /// <summary>
        /// PrintPage walks this array to print the page. A control is drawn only when it is visible
        /// and a field holding it carries an enabled PrintAttribute.
        /// </summary>
        public abstract TalraBexComplexControlBase[] ComplexControls();

		#region Controls

		/// <summary>
		/// Left-docked strip from InitializeComponent that holds the format button PictureBoxes.
		/// CreateFormatButton hides any button whose bottom edge would fall below this panel's
		/// height.
		/// </summary>
		protected System.Windows.Forms.Panel pnlPageFormatGutter;
		/// <summary>
		/// Not created by the designer: CreatePanelControls builds it, and SetupControls throws if
		/// it is still null when the splitter limits are set.
		/// </summary>
		protected System.Windows.Forms.Splitter splHeader;
		/// <summary>
		/// Fill-docked panel that holds the label, splitter, header panel and contents. Printing
		/// measures controls relative to this panel and scales its full size onto the paper.
		/// </summary>
		protected System.Windows.Forms.Panel pnlSlide;

        /// <summary>
        /// Fill-docked panel that holds the page's complex controls. CreatePanelControls adds it to
        /// the slide, and DestroyPage disposes it and sets it to null.
        /// </summary>
        protected Panel pnlContents;
        /// <summary>
        /// Wraps usrHeader. The header can be reparented elsewhere, so many handlers compare
        /// usrHeader.Parent or the sender's Parent with this panel to decide whether a header event
        /// is forwarded or only triggers a repaint.
        /// </summary>
        protected PageHeader.HeaderPanel pnlHeader;

        // Define controls
        [Print(true, BorderWidth=1)]
        protected PageLabel usrPageLabel;
                
        #endregion

        /// <summary>
        /// Designer component container, disposed in Dispose(true) only when it is non-null.
        /// </summary>
        private System.ComponentModel.Container components = null;

		/// <summary>
		/// The PageNumber setter pushes this value into every complex control nested anywhere under
		/// pnlContents.
		/// </summary>
		protected int mPageNumber;
		/// <summary>
		/// The TotalPageNumber setter pushes this value into every nested complex control in the
		/// same way as the page number.
		/// </summary>
		protected int mTotalPageNumber;
        /// <summary>
        /// Collection held by BindControlItemAssignmentsDelayed until
        /// BindStoredControlItemAssignments, CreateBitmap or PrintPage binds it. A later delayed
        /// call replaces an earlier one that was never bound.
        /// </summary>
        private FilterableCollection mNewCIAs= null;
        /// <summary>
        /// Set by the delayed bind. BindControlItemAssignments clears it first, and CreateBitmap
        /// and PrintPage also clear it before binding, so a bind triggered while drawing or
        /// printing does not run twice.
        /// </summary>
        private bool mNeedsBind=false;
        /// <summary>
        /// Set by HeaderRefreshRequested when the page has no parent. No method of this class sets
        /// it back to false, so once set, every later BindStoredControlItemAssignments,
        /// CreateBitmap and PrintPage call refreshes the header bullets from cache.
        /// </summary>
        private bool mHeaderNeedsRefresh = false;
        /// <summary>
        /// The collection bound most recently, exposed through DataItems for DataItemsUnchanged.
        /// When a different collection is bound, this one is cleared before it is replaced.
        /// </summary>
        private FilterableCollection mDataItems = null;
        //Reference needs to be maintained to stop garbage collection
        private readonly TalraBex.DataModel.UIState.ControlStateBase.ValueChangedEventHandler mValueChangedHandler;
        /// <summary>
        /// Re-entrancy flag for ValueChangedHandler. It is true while the header is refreshing its
        /// UI, so state change events raised by that refresh are ignored instead of starting
        /// another refresh.
        /// </summary>
        private bool mResizing = false;
        /// <summary>
        /// The view state SetupControls applies. It starts as the constructor argument and is
        /// replaced by the argument each time SetupControls runs with a non-null state.
        /// </summary>
        protected TalraBex.DataModel.UIState.IViewState mViewState;
        /// <summary>
        /// Re-entrancy flag for splHeader_SplitterMoved. It is true while that method raises the
        /// batch and state change events and applies the new header height.
        /// </summary>
        private bool mMovingHeader = false;
        /// <summary>
        /// Static events, the header and the splitter subscribe to this wrapper rather than to the
        /// page, so they do not keep the page reachable. Once the page has been collected, each
        /// wrapper handler removes itself from its sender the next time it fires.
        /// </summary>
        private readonly WeakPageControlContainer mWeakContainer;
        protected bool mBufferedBitmapValid;
        /// <summary>
        /// Set by ResetupControlsDelayed and cleared by ResetupControls. CreateBitmap and PrintPage
        /// run the deferred setup only when no delayed bind is pending, because a pending bind
        /// clears this flag instead.
        /// </summary>
        public bool NeedsSetupControls;
        /// <summary>
        /// Lowest bottom edge among the header's format buttons, recorded when they are created.
        /// Repositioning reuses it so that content buttons start at least mMinimumFormatButtonGap
        /// pixels below the header's buttons.
        /// </summary>
        private int mHeaderFormatButtonBottom;

        //Move focus event
        public event MoveFocusToNewPageHandler OnMoveFocusToNewPage;

		// Constructor and destructor
		protected PageControlBase(IViewState xiViewState)
		{
            /////////////////////////////////////////////////
            // Setup special properties for this particular
            // object.
            /////////////////////////////////////////////////
            this.RebindIfDataEqual = false;

            // The constructor creates only the designer panels and the event subscriptions. The
            // header panel, splitter, label placement and contents panel are built later by
            // InitialisePage.
            Trace.Write(eTraceLevel.NORMAL,"PageControlBase.PageControlBase");

            // Stored for InitialisePage and ResetupControls, which both pass it to SetupControls.
            // A null state makes SetupControls skip everything except the splitter's MinSize.
            mViewState = xiViewState;                        

			// Initialize all controls
			InitializeComponent();

            // Allow garbage emollection to collect a dead page, by
			// using a WeakReference to the page.
			mWeakContainer = new WeakPageControlContainer(this);

            // Ensure that the page is created with
            // the correct size
            this.Size = ResizeManager.PageSize;

            // Ensure the left margin is correct
            this.Left = ResizeManager.SlideLeftMargin;

            // Subscribe to resize events via weak refernce
            ResizeManager.DataScreenResized += new ResizeManager.ResizeEventHandler(mWeakContainer.ResizeHandler);

			// Subscribe to state change events, via a weak reference
			mValueChangedHandler = new ControlStateBase.ValueChangedEventHandler(mWeakContainer.ValueChangedHandler);

            // Subscribe to project name change events
            ProjectTitleHelper.ProjectTitleChanged += new System.EventHandler(ProjectTitleChanged);
                      
            // This handler, the project title handler and the project value handler point at this
            // page directly, not through mWeakContainer. Dispose(true) therefore removes each of
            // them, and mValueChangedHandler is only created here; SetupControls attaches it
            // later.
            ApplicationStateManager.Instance.OnProjectFontOrColourChanged += new System.EventHandler(OnProjectFontChangedHandler);
			
            ((IProjectDataObjectBaseRO)Interface.Instance.CurrentProject).OnValueChanged += new DataObjectBase.ValueChangedEventHandler(OnValueChanged);
            
			Trace.Write(eTraceLevel.NORMAL,"PageControlBase.PageControlBase exit");
		}

        /// <summary>
        /// Dispose(false) skips the managed clean-up block, so the direct event subscriptions made
        /// in the constructor are removed only when Dispose is called explicitly.
        /// </summary>
        ~PageControlBase()
        {
            Dispose(false);
        }

        /// <summary>
        /// Set at the start of Dispose(true). OnProjectFontChangedHandler checks it before touching
        /// the header or the label.
        /// </summary>
        protected bool IsDisposed { get; private set; }
        
        private void OnValueChanged(object xiSender, DataObjectUpdatedEventArgs xiArgs)
        {
            // Project property changes are filtered by name. Only the two performance image
            // settings reach PerformanceImagesChanged, and any other property change is ignored.
            if (xiArgs.PropertyName == "PerformanceImages" || xiArgs.PropertyName == "PerformanceImagesOnPrintOnly")
            {
                PerformanceImagesChanged();
            }
        }

        /// <summary>
        /// Virtual so that a derived page can refresh more than the header. The base class
        /// refreshes only the header's performance icons.
        /// </summary>
        protected virtual void PerformanceImagesChanged()
        {
            usrHeader.RefreshPerformanceIcons();
        }

        public void FocusOnTitle()
        {
            if (usrHeader != null)
            {
                usrHeader.FocusOnTitle();
            }
        }

		protected override void OnParentChanged(EventArgs e)
		{
            //If the page is setup at the incorrect size, set the size correctly
            //and setup all of the controls inside the pagejust in case it wasn't
            //sized correctly before it was attached to a parent.
            if( !this.Size.Equals(ResizeManager.PageSize) )
            {
                // Assigning Size raises OnResize, which after InitialisePage also runs
                // RefreshLayout and ResetupControls. The title bar is rebuilt afterwards so that
                // it matches the new width.
                this.Size = ResizeManager.PageSize;

                if (usrPageLabel != null)
                {
                    // The label can still be null here, because it only exists once SetPageLabel
                    // or CreatePanelControls has created it.
                    usrPageLabel.SetupTitleBar();
                }
            }
			
            //Ensure the window is recreated if it's becomes parented to 
            //recorrect for bug which stops the page being displayed,
            //despite it being visible. Recreating the window fixes this problem.
			if(this.Parent != null) 
			{
                CreateParams.Parent = Parent.Handle;
                // RecreateHandle destroys and rebuilds the native window. ResetupControls then
                // re-applies sizes and view state to the controls. This runs every time the page
                // gets a non-null parent, but not when it is detached.
                RecreateHandle();
                ResetupControls();
            }

            base.OnParentChanged (e);
        }

        #region Public Member Functions

        //////////////////////////////////////////////////
        // Public Member Functions
        //////////////////////////////////////////////////
        public TalraBexComplexControlBase TalraBexControl(
			eControlType xiControlType)
			{
            // Searches only the direct children of the header panel, then of the contents panel,
            // for the first complex control whose ControlType matches. A match in the header panel
            // wins, and null is returned when neither panel has one.
            Trace.Write(eTraceLevel.NORMAL,"PageControlBase.TalraBexControl");

            TalraBexComplexControlBase tmpPCB = null;            
            ControlCollection[] searchPanels =
            {
                pnlHeader.Controls, pnlContents.Controls
            };


			foreach (ControlCollection searchPanel in searchPanels)
            {
                // tmpPCB is reset to null after every non-matching child, so it is non-null here
                // only after a match, which ends the outer loop.
                if (tmpPCB != null) break;

                foreach (Control item in searchPanel)
                {
                    tmpPCB = item as TalraBexComplexControlBase;
                    if (tmpPCB != null && tmpPCB.ControlType == xiControlType)
                        break;
                    else
                        tmpPCB = null;
                }
            }

            Trace.Write(eTraceLevel.NORMAL,"PageControlBase.TalraBexControl exit");

            return tmpPCB;				
        }


        public virtual void ChangeItemIndent(eChangeIndent xiIndent)
        {
            // Works only along the focus path. When focus is anywhere in the header panel, only
            // its direct children that contain focus are changed; otherwise the contents panel's
            // are. When neither panel holds focus, nothing changes. CurrentSelection,
            // DeleteSelection and the font methods use the same pattern.
            Trace.Write(eTraceLevel.NORMAL, "PageLevel.ChangeItemIndent");

            if (pnlHeader.ContainsFocus == true)
            {
                foreach (Control ctrl in pnlHeader.Controls)
                {
                    if (ctrl.ContainsFocus == true && ctrl is TalraBexComplexControlBase)
                    {
                        ((TalraBexComplexControlBase)ctrl).ChangeItemIndent(xiIndent);
                    }
                }
            }
            else if (pnlContents.ContainsFocus == true)
            {
                foreach (Control ctrl in pnlContents.Controls)
                {
                    if (ctrl.ContainsFocus == true && ctrl is TalraBexComplexControlBase)
                    {
                        ((TalraBexComplexControlBase)ctrl).ChangeItemIndent(xiIndent);
                    }
                }
            }
            Trace.Write(eTraceLevel.NORMAL, "PageLevel.ChangeItemIndent exit");
        }

		public virtual void SetPageLabel(string xiTitleFormat, string xiTitle, 
			string xiSortBy, int xiTotalPages, string xiPageNumber)
		{
			// The label is created lazily when InitialisePage has not run yet. It is not placed on
			// any panel here; CreatePanelControls later reuses this instance and adds it to the
			// slide.
			if(usrPageLabel == null)
			{
				usrPageLabel = new PageLabel();
				usrPageLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			}

			usrPageLabel.TitleFormat = xiTitleFormat;
			usrPageLabel.TitleName = xiTitle;
			usrPageLabel.SortBy = xiSortBy;
			usrPageLabel.PageNumber = xiPageNumber;
			usrPageLabel.TotalPages = xiTotalPages;			
			// The derived page sets the button states after all label fields are assigned and
			// before the label is marked initialised, so SetupTitleBar builds the bar from the
			// complete values.
			SetPageLabelButtonStatus();
            usrPageLabel.Initialised = true;
            usrPageLabel.SetupTitleBar();
			usrPageLabel.Refresh();			
		}

        public string TitleBarText
        {
            // Needs a label to exist, created by SetPageLabel or InitialisePage, because
            // usrPageLabel is read without a null check.
            get { return usrPageLabel.TitleBarText; }
        }

        public virtual void ChangeColumnSort(GridControlState.eSortOrder xiSortOrder)
        {
            // In the base class this method, ChangeColumnSortAtPosition and ClearFilters only
            // write trace lines. Any real behaviour comes from overrides.
            Trace.Write(eTraceLevel.NORMAL,"PageControlBase.ChangeColumnSort");
            Trace.Write(eTraceLevel.NORMAL,"PageControlBase.ChangeColumnSort exit");
        }

        public virtual void ChangeColumnSortAtPosition(Point xiPosition, GridControlState.eSortOrder xiSortOrder)
        {
            Trace.Write(eTraceLevel.NORMAL,"PageControlBase.ChangeColumnSortAtPosition");
            Trace.Write(eTraceLevel.NORMAL,"PageControlBase.ChangeColumnSortAtPositionexit");
        }

        public virtual void ClearFilters()
        {
            Trace.Write(eTraceLevel.NORMAL,"PageControlBase.ClearFilters");
            Trace.Write(eTraceLevel.NORMAL,"PageControlBase.ClearFilters exit");
        }

        private void RecurseSetPageNumber(Control xiControl)
        {
            // Depth-first over the whole subtree, so complex controls nested inside other
            // controls, or inside other complex controls, get the number as well. A null control
            // is accepted, which lets the PageNumber setter run before pnlContents exists.
            if (xiControl != null)
            {
                foreach (Control ctrl in xiControl.Controls)
                {
                    TalraBexComplexControlBase pxComplexCtrl = 
                        ctrl as TalraBexComplexControlBase;

                    if (pxComplexCtrl != null)
                    {
                        pxComplexCtrl.PageNumber = mPageNumber;
                    }

                    RecurseSetPageNumber(ctrl);
                }
            }
        }

        private void RecurseSetTotalPageNumber(Control xiControl)
        {
            // Same depth-first walk as RecurseSetPageNumber, copying mTotalPageNumber into every
            // nested complex control. It is equally safe to call with a null control.
            if (xiControl != null)
            {
                foreach (Control ctrl in xiControl.Controls)
                {
                    TalraBexComplexControlBase pxComplexCtrl = 
                        ctrl as TalraBexComplexControlBase;

                    if (pxComplexCtrl != null)
                    {
                        pxComplexCtrl.TotalPageNumber = mTotalPageNumber;
                    }

                    RecurseSetTotalPageNumber(ctrl);
                }
            }
        }

        public virtual void RefreshTokensInPage()
        {
            Trace.Write(eTraceLevel.NORMAL,"PageControlBase.RefreshTokensInPage");

            // In the base class only the header's bullet box text is refreshed. Overrides can
            // refresh tokens in other controls.
            usrHeader.RefreshBulletBoxText();

            Trace.Write(eTraceLevel.NORMAL,"PageControlBase.RefreshTokensInPage exit");            
        }

		#endregion

		#region Public Properties

		public int PageNumber
		{
			get 
			{
				Trace.Write(eTraceLevel.LOW,"PageControlBase.PageNumber - Get");

				return mPageNumber; 
			}
			set
			{
				Trace.Write(eTraceLevel.MEDIUM,"PageControlBase.PageNumber - Set");

				// Only the subtree of pnlContents receives the new number; the header panel is not
				// walked. CreatePanelControls reads PageNumber to enable header search on page 0,
				// so the number must be set before InitialisePage for that to take effect.
				this.mPageNumber = value;

                RecurseSetPageNumber(pnlContents);
			}
		}

		public int TotalPageNumber
		{
			get 
			{
				Trace.Write(eTraceLevel.LOW,"PageControlBase.TotalPageNumber - Get");

				return mTotalPageNumber; 
			}
			set
			{
				Trace.Write(eTraceLevel.MEDIUM,"PageControlBase.TotalPageNumber - Set");

                // As with PageNumber, only controls under pnlContents are updated, and setting the
                // value before the contents panel exists just stores it.
                mTotalPageNumber = value;
                
                RecurseSetTotalPageNumber(pnlContents);
			}
		}

        public int PageLabelHeight 
        { 
            get 
            {
                // Reports 0 until a label has been created, so callers can lay out the page before
                // SetPageLabel or InitialisePage has run.
                if (usrPageLabel == null)
                {
                    return 0;
                }
                else
                {
                    return usrPageLabel.Height; 
                }
            }
        }
        #endregion              
	
		#region Event Handlers

        public void ValueChangedHandler(object xiSender, 
            ControlStateUpdatedInDataModelArgs xiArgs)
        {
            // Reached through mWeakContainer from the header control state's ValueChanged event,
            // which SetupControls subscribes.
            if (!mResizing)
            {
                //Resolve a recursive method call. This situation can arise when the RefreshUIFromExistingData
                //function causes a header control state to get recached (causing this event handler to be triggered). 
                //This results in the RefreshUIFromExistingData function being called again.
                try
                {
                    mResizing = true;

                    // Updates to any other kind of control state are ignored. Only a header state
                    // change refreshes the header from the data it already holds.
                    if(xiArgs.UpdatedObject is PageHeaderControlState)
                    {
                        //TEMP: To ensure that controls are more responsive, ensure that when the
                        //Header is altered, resize it to take into account the height.
                        usrHeader.RefreshUIFromExistingData(); 
                    }
                }
                finally
                {
                    mResizing = false;
                }
            }
        }

        protected virtual void ResizeHandler(object xiSender, EventArgs xiArgs)
        {
			// Reached through mWeakContainer, which forwards only while the page has a parent. The
			// size is set only when it differs from ResizeManager.PageSize, and that assignment
			// then drives OnResize and RefreshLayout.
			if(this.Parent != null) 
			{
                if(!this.Size.Equals(ResizeManager.PageSize))
                {
                    this.Size = ResizeManager.PageSize;
                }            
            }
        }

        protected override void OnResize(EventArgs e)
        {
            RecursiveSuspendLayout(this);
            // base.OnResize runs first so that docked children have their new bounds before
            // RefreshLayout re-applies the view state to the controls.
            base.OnResize(e);
            RefreshLayout();
            RecursiveResumeLayout(this);
        }

        public void RefreshLayout()
        {
            // Returns early until InitialisePage has run, because the header panel and contents
            // panel that ResetupControls enumerates do not exist before then.
            if (!mInitialised)
                return;

            ResetupControls();

            // When the header is not in its own panel, the panel is repainted, matching what the
            // relay handlers below do for a header outside its panel.
            if (usrHeader.Parent != pnlHeader)
                pnlHeader.Refresh();
        }

        /////////////////////////////////////////////////////////////
        // Notes on NEW Event handler
        //
        // This method will get an event if a control on the page itself is changed.
        // The page itself is usually changed via a change in a control state causing
        // a value changed event. The page will maintain a control state and ensure
        // that it correctly produces change events.
        /////////////////////////////////////////////////////////////
        public virtual void ChangeEventHandler(object xiObject, ControlChangedEventArgs xiArgs)
        {        
            //If the object that we receive an event from is the header, special case,
            //since it may not have been added to the header panel
            if ((this.OnControlChanged != null) &&
                (!(xiObject is PageHeader) || 
                 ((Control)xiObject).Parent == pnlHeader))
            {                
                // Forwarded when a listener exists and the sender is either not a PageHeader or a
                // PageHeader inside pnlHeader. Thanks to the short-circuit, the Control cast runs
                // only for a PageHeader. With no listener nothing happens, even for a header
                // outside its panel.
                this.OnControlChanged(xiObject, xiArgs);
            }
            else if(this.OnControlChanged != null && xiObject is PageHeader)
            {
                //Special case, header currently not in panel so ignore all changes
                //to it and request a screen refresh to fix flickering caused by header
                //being invisible.
                pnlHeader.Refresh();
            }            
        }

        //////////////////////////////////////////////////////
        // NEW Event Handler
        //
        // This event handler will receive a control item
        // created event when a control on the page creates something new.
        //
        // This class itself will fire a control state change event
        // when:
        // -If the class itself was resized
        // -If the header is resized
        //
        // This class will fire a control item
        // created event when:
        // -A control on the page itself creates a new control item
        // e.g.. a grid creates a new control item based on a drag and drop, and
        // wants the controller to informed so it can create a new data item.
        //
        /////////////////////////////////////////////////////
        public virtual void CreateEventHandler(object xiObject, ControlItemCreatedEventArgs xiArgs)
        {            
            // Same routing rule as ChangeEventHandler: items created by a header outside pnlHeader
            // are not forwarded and only repaint the header panel.
            if ((this.OnControlItemCreated!= null) &&
                (!(xiObject is PageHeader) || 
                 ((Control)xiObject).Parent == pnlHeader))
            {                
                this.OnControlItemCreated(xiObject, xiArgs);
            }
            else if(this.OnControlItemCreated != null && xiObject is PageHeader)
            {
                //Special case, header currently not in panel so ignore all changes
                //to it and request a screen refresh to fix flickering caused by header
                //being invisible.
                pnlHeader.Refresh();
            }
        }

        public virtual void ComplexEventHandler(object xiObject, ControlComplexEventArgs xiArgs)
        {        
            // Same routing rule as ChangeEventHandler, applied to complex control events.
            if ((this.OnControlComplexEvent != null) &&
                (!(xiObject is PageHeader) || 
                 ((Control)xiObject).Parent == pnlHeader))
            {                
                this.OnControlComplexEvent(xiObject, xiArgs);
            }
            else if(this.OnControlComplexEvent != null && xiObject is PageHeader)
            {
                //Special case, header currently not in panel so ignore all changes
                //to it and request a screen refresh to fix flickering caused by header
                //being invisible.
                pnlHeader.Refresh();
            }
        }

        public virtual void DestroyEventHandler(object xiObject, ControlDestroyedEventArgs xiArgs)
        {        
            // With no listener this returns before any check, so a header outside its panel
            // triggers the repaint only when someone is listening. The other outcomes match the
            // handlers above.
            if (this.OnControlDestroyed == null) return;

            if (!(xiObject is PageHeader))
            {                
                this.OnControlDestroyed(xiObject, xiArgs);
            }
            else if (((Control)xiObject).Parent == pnlHeader)
            {
                this.OnControlDestroyed(xiObject, xiArgs);
            }
            else
            {
                //Special case, header currently not in panel so ignore all changes
                //to it and request a screen refresh to fix flickering caused by header
                //being invisible.
                pnlHeader.Refresh();
            }
        }

        public virtual void BatchStartEventHandler(object xiObject, ControlBatchEventArgs xiArgs)
        {        
            // Same early return and routing as DestroyEventHandler, applied to the start of a
            // batch.
            if (this.OnControlBatchStart == null) return;

            if (!(xiObject is PageHeader))
            {                
                this.OnControlBatchStart(xiObject, xiArgs);
            }
            else if (((Control)xiObject).Parent == pnlHeader)
            {
                this.OnControlBatchStart(xiObject, xiArgs);
            }
            else
            {
                //Special case, header currently not in panel so ignore all changes
                //to it and request a screen refresh to fix flickering caused by header
                //being invisible.
                pnlHeader.Refresh();
            }
        }

        public virtual void BatchEndEventHandler(object xiObject, ControlBatchEventArgs xiArgs)
        {        
            // Same early return and routing as DestroyEventHandler, applied to the end of a batch.
            if (this.OnControlBatchEnd == null) return;

            if (!(xiObject is PageHeader))
            {                
                this.OnControlBatchEnd(xiObject, xiArgs);
            }
            else if (((Control)xiObject).Parent == pnlHeader)
            {
                this.OnControlBatchEnd(xiObject, xiArgs);
            }
            else
            {
                //Special case, header currently not in panel so ignore all changes
                //to it and request a screen refresh to fix flickering caused by header
                //being invisible.
                pnlHeader.Refresh();
            }
        }

        public virtual void StateChangedEventHandler(object xiObject, 
            ControlStateChangedEventArgs xiArgs)
        {
            // Unlike the other relay handlers, this forwards every state change regardless of the
            // sender's type or parent.
            if (this.OnControlStateChanged != null)
            {
                this.OnControlStateChanged(xiObject, xiArgs);
            }
        }

        /// <summary>
        /// Empty hook. mWeakContainer routes a control's focus move events here and to
        /// FocusMovePreviousHandler so that derived pages can move focus between controls.
        /// </summary>
        public virtual void FocusMoveNextHandler(object sender, System.EventArgs e)
        {

        }

        public virtual void FocusMovePreviousHandler(object sender, System.EventArgs e)
        {

        }

        public virtual void ViewChangeRequestedHandler(object xiObject, 
            ViewChangeEventArgs xiArgs)
        {
            Trace.Write(eTraceLevel.NORMAL, "PageLevel.ViewChangeRequestedHandler");

            if (OnViewChangeRequested != null)
            {   
                // A header outside pnlHeader has its view change request dropped silently, with no
                // header panel repaint, unlike the change and create handlers.
                if (xiObject is PageHeader)
                {
                    if (((Control)xiObject).Parent == pnlHeader)
                    {
                        OnViewChangeRequested(xiObject, xiArgs);
                    }
                }
                else
                {
                    OnViewChangeRequested(xiObject, xiArgs);
                }
            }
            Trace.Write(eTraceLevel.NORMAL, "PageLevel.ViewChangeRequestedHandler exit");
        }

        public virtual void SaveUDSORequestedHandler(object sender, System.EventArgs e)
        {
            // Raised with this page as the sender, not the control that asked. The weak
            // container's OnRequestUDSOSave route keeps the original sender instead.
            if (OnRequestUDSOSave != null)
                OnRequestUDSOSave(this, e);
        }

        public virtual void ApplyUDSORequestedHandler(object sender, System.EventArgs e)
        {
            Trace.Write(eTraceLevel.NORMAL, "PageLevel.ApplyUDSORequestedHandler");

            if (OnRequestUDSOApply != null)
                OnRequestUDSOApply(this, e);

            Trace.Write(eTraceLevel.NORMAL, "PageLevel.ApplyUDSORequestedHandler");
        }

        public virtual void ImportUDSORequestedHandler(object sender, System.EventArgs e)
        {
            Trace.Write(eTraceLevel.NORMAL, "PageLevel.ImportUDSORequestedHandler");

            // The argument is converted with as, so any EventArgs that is not a
            // UDSOImportRequestArgs reaches subscribers as null.
            if (OnRequestUDSOImport != null)
                OnRequestUDSOImport(this, e as UDSOImportRequestArgs);

            Trace.Write(eTraceLevel.NORMAL, "PageLevel.ImportUDSORequestedHandler");
        }

        public virtual void OnHeaderLayoutChangedHandler(object xiObject, HeaderBaseStateEventArgs xiArgs)
        {
            // Turns a header layout change into state change events so that the controller can
            // record the new widths. Events from senders that are not PageHeader are ignored, and
            // a header outside pnlHeader only repaints its panel.
            Trace.Write(eTraceLevel.NORMAL, "PageLevel.OnHeaderLayoutChangedHandler");

            //As we want to continue the state change event, we want to send a state changed event with
            //new title item names and widths. However, there is no way to do this on the header class itself, since
            //we are trying to change it's display first, and then create the event. So, we do that here.
            if (OnControlStateChanged != null)
            {
                if (!(xiObject is PageHeader))
                { 
                    return;
                }
                
                if (((Control)xiObject).Parent == pnlHeader)
                {
                    //Create an event to cause changes to title and bullet items
                    ListDictionary controlStateChanges = new ListDictionary();
                    ListDictionary undoControlStateChanges = new ListDictionary();

                    PageHeaderControlState tmpState = usrHeader.ControlState;
                    // The header must have a control state here; without one the layout change
                    // cannot be turned into events, so an ApplicationException is thrown.
                    if (tmpState == null)
                        throw new ApplicationException("Can not get header control state");

                    if (xiArgs.BeforeTitleItem != null)
                    {
                        //Changing a title item, dispatch a state change
                        TitleSelectionItem beforeItem = null;
                        TitleSelectionItem afterItem = null;

                        // The current state items are matched by type. The item of the after type
                        // becomes afterItem and the item of the before type becomes beforeItem. If
                        // both types are the same, the else-if leaves beforeItem null.
                        foreach (TitleSelectionItem item in tmpState.TitleSelection)
                        {
                            if(item.TitleItemType == xiArgs.AfterTitleItem.TitleItemType)
                            {
                                afterItem = item;
                            }
                            else if (item.TitleItemType == xiArgs.BeforeTitleItem.TitleItemType)
                            {
                                beforeItem = item;
                            }
                        }

                        PropertyInfo titleItemWidth = typeof(TitleSelectionItem).GetProperty("TitleItemWidthRatio");
                        controlStateChanges.Add(titleItemWidth, xiArgs.BeforeTitleItem.TitleItemWidthRatio);
                        // Worked example: if the args carry a before item with ratio 0.3 and an
                        // after item with ratio 0.2, the matching state items get events setting
                        // TitleItemWidthRatio to 0.3 and 0.2. The same PropertyInfo is the key in
                        // both dictionaries.
                        undoControlStateChanges.Add(titleItemWidth, xiArgs.AfterTitleItem.TitleItemWidthRatio);

                        //Be sure to setup both attached controls
                        OnControlStateChanged(beforeItem, 
                            new ControlStateChangedEventArgs(beforeItem , controlStateChanges));
                        OnControlStateChanged(afterItem,
                            new ControlStateChangedEventArgs(afterItem , undoControlStateChanges));
                        // The title branch raises only the batch end, while the bullet branch
                        // below brackets its two events with a start and an end. Both batch events
                        // are invoked without a null check, so listeners must be attached to them.
                        OnControlBatchEnd(this, new ControlBatchEventArgs());
                    }
                    else if (xiArgs.BeforeBulletItem != null)
                    {
                        //Changing a bullet item, dispatch a state change
                        BulletSelectionItem beforeItem = null;
                        BulletSelectionItem afterItem = null;

                        foreach (BulletSelectionItem item in tmpState.BulletSelection)
                        {
                            if (item.BulletType == xiArgs.AfterBulletItem.BulletType)
                            {
                                afterItem = item;
                            }
                            else if (item.BulletType == xiArgs.BeforeBulletItem.BulletType)
                            {
                                beforeItem = item;
                            }
                        }
                                
                        PropertyInfo titleItemWidth = typeof(BulletSelectionItem).GetProperty("BulletWidthRatio");
                        controlStateChanges.Add(titleItemWidth, xiArgs.BeforeBulletItem.BulletWidthRatio);
                        // Same pattern as the title branch, keyed on BulletWidthRatio: the state
                        // item of the before bullet type gets the before ratio, and the item of
                        // the after type gets the after ratio.
                        undoControlStateChanges.Add(titleItemWidth, xiArgs.AfterBulletItem.BulletWidthRatio);

                        //BATCH START
                        OnControlBatchStart(this,new ControlBatchEventArgs());

                        OnControlStateChanged(beforeItem, 
                            new ControlStateChangedEventArgs(beforeItem , controlStateChanges));
                        OnControlStateChanged(afterItem,
                            new ControlStateChangedEventArgs(afterItem , undoControlStateChanges));

                        //BATCH END
                        OnControlBatchEnd(this, new ControlBatchEventArgs());

                    }
                }
                else
                {
                    pnlHeader.Refresh();
                }
            }
            Trace.Write(eTraceLevel.NORMAL, "PageLevel.OnHeaderLayoutChangedHandler");
        }

        protected virtual void OnProjectFontChangedHandler(object sender, System.EventArgs e)
        {
            try
            {
                // Runs from an application-wide event. If this page, its header or its label is
                // disposed, or the label has not been created yet, the page disposes itself, and
                // that disposal removes this subscription.
                if (!IsDisposed && usrHeader != null && usrPageLabel != null
                    && !usrHeader.IsDisposed && !usrPageLabel.IsDisposed)
                {
                    Trace.Write(eTraceLevel.NORMAL, "PageControlBase.OnProjectFontChangedHandler");

                    usrHeader.ProjectFontChangedHandler();
                    usrPageLabel.SetUpControls();

                    Trace.Write(eTraceLevel.NORMAL, "PageControlBase.OnProjectFontChangedHandler exit");
                }
                else
                {
                    if (!IsDisposed)
                        this.Dispose();
                }
            }
            catch (ObjectDisposedException)
            {
                // A disposal found part way through the update also ends with the page disposing
                // itself, so the page does not keep responding to later font changes.
                this.Dispose();
            }
        }
				
        public virtual void DestroyPage()
        {
	        // Raised before anything is disposed, so listeners can still read the page's controls.
	        if (this.OnPageDestroyStarting != null)
            {   
                OnPageDestroyStarting(this, new EventArgs());
            }
            
            // Clean up any resources being used
            if(usrPageLabel != null)
            {
                usrPageLabel.Dispose();
            }

            if(pnlContents != null && 
                pnlContents.Controls != null)
            {
                //Destroy all the controls on the page
                Control[] lChildren = new Control[pnlContents.Controls.Count];
                // Disposing a child removes it from its parent's Controls collection, so the loop
                // walks a copy. Walking the live collection would shift the indexes and skip
                // children.
                pnlContents.Controls.CopyTo(lChildren, 0);
                foreach (Control currentControl in lChildren)
                {
                    TalraBexComplexControlBase pxcb = currentControl as TalraBexComplexControlBase;
                    // TidyUp runs on each complex control before it is disposed. Any disposal
                    // failure is wrapped and thrown, which also skips the remaining controls and
                    // the completed event.
                    if(pxcb != null) pxcb.TidyUp();

                    try
                    {   			
                        currentControl.Dispose();
                    }
                    catch(Exception e)
                    {
                        throw new TalraBexException(
                            eExceptionSeverity.MODERATE, 
                            "An exception occurred while disposing of " + currentControl.ToString(), 
                            e);
                    }
                }

                //Get rid of all controls
                try
                {
                    pnlContents.Controls.Clear();
                    pnlContents.Dispose();
                    // After this the contents panel is gone, so methods that walk
                    // pnlContents.Controls need InitialisePage to run again first.
                    pnlContents = null;
                }
                catch(Exception e)
                {                  
                    throw new TalraBexException( 
                        eExceptionSeverity.MODERATE,
                        "An exception occurred while disposing of " + pnlContents, 
                        e);
                }
            }

            if(OnPageDestroyCompleted != null)
            {   
                OnPageDestroyCompleted(this, new EventArgs());
            }
		}

        protected FieldInfo FieldFromTag(eControlType xiTag)
        {
            Trace.Write(eTraceLevel.NORMAL, "PageControlBase.FieldFromTag");

            // GetFields on the runtime type returns that type's own fields plus inherited public
            // and protected ones; private fields declared in intermediate base classes are not
            // included. The first field of complex control type with a matching tag is returned.
            foreach (FieldInfo fieldInfo in this.GetType().GetFields(
                BindingFlags.Public |
                BindingFlags.NonPublic |
                BindingFlags.Instance))
            {
                if (fieldInfo.FieldType.IsSubclassOf(typeof(TalraBexComplexControlBase)) ||
                    (fieldInfo.FieldType == typeof(TalraBexComplexControlBase)))
                {
                    var attrs = fieldInfo.GetCustomAttributes(typeof(PageControlTagAttribute), true).Cast<PageControlTagAttribute>();

                    if (attrs.Any(lAttr => lAttr.Tag == xiTag))
                        return fieldInfo;
                }
            }

            // Reached only when no field matched, so the exit trace is not written on a successful
            // lookup.
            Trace.Write(eTraceLevel.NORMAL, "PageControlBase.FieldFromTag exit");
            return null;
        }

        public void BindControlItemAssignmentsDelayed(FilterableCollection xiItems)
        {
            Trace.Write(eTraceLevel.NORMAL, "PageControlBase.DelayedBind");
            // Only stores the collection. Binding happens later, and a second delayed call before
            // then replaces the first.
            mNewCIAs = xiItems;
            mNeedsBind = true;
        }

        public void BindStoredControlItemAssignments()
        {
            if (mNeedsBind)
            {
                // Each binding or header refresh discards the cached bitmap so that the next
                // GetBitmap or GetCleanBitmap redraws from the new data.
                BindControlItemAssignments(mNewCIAs);
                DisposeBitmap();
            }
            if(mHeaderNeedsRefresh)
            {
                usrHeader.RefreshHeaderBulletsFromCache();
                DisposeBitmap();
            }
        }

        public virtual void BindControlItemAssignments(FilterableCollection xiItems)
        {
            //Guard against recursion while we are printing
            mNeedsBind = false;
            
            // When a different collection arrives, the previous one is cleared, which empties the
            // caller's object as well. Passing the same collection again skips the clear, which
            // would otherwise wipe the data being bound.
            if (mDataItems!=null && xiItems != mDataItems)
            {
                mDataItems.Clear();
                mDataItems = null;
            }

            //Save functionality for binding subsequently for updating when the form changes
            mDataItems = xiItems;

            //Bind all types in page
            foreach (FieldInfo fieldInfo in this.GetType().GetFields(
                BindingFlags.Public |
                BindingFlags.NonPublic | 
                BindingFlags.Instance))
            {
                if (fieldInfo.FieldType.IsSubclassOf(typeof(TalraBexComplexControlBase)) ||
                    (fieldInfo.FieldType == typeof(TalraBexComplexControlBase)))
                {
                    foreach (Attribute attribute in fieldInfo.GetCustomAttributes(
                        typeof(PageControlTagAttribute), true))
                    {                                                             
                        // A field with several tag attributes is bound once per tag, each time
                        // with the subset of xiItems selected by a filter built from the tag, the
                        // ControlType property name and the ControlItemAssignment type.
                        object tag = ((PageControlTagAttribute)attribute).Tag;

                        TalraBexPropertyFilter filter = new TalraBexPropertyFilter(
                            tag, "ControlType", typeof(ControlItemAssignment));

                      

                        Trace.Write(eTraceLevel.MEDIUM, "PageControlBase.DTBind");

                        TalraBexComplexControlBase set = 
                            (TalraBexComplexControlBase)fieldInfo.GetValue(this);

                        //Ensure that the header has full valid data before any form data is bound to it.
                        //Headers are guaranteed to be first control to be bound
                        var header = set as PageHeader;
                        if (header != null)
                        {
                            // A header field is bound only while its header is not yet
                            // initialised, so later binds leave the header's data alone.
                            if (header.Initialised == false)
                            {
                                // Each control is first given its own current control state, then
                                // the filtered data. A field that holds null is skipped.
                                set.UpdateControlState(set.ControlState);
                                set.BindData(xiItems.Filter(filter));
                            }
                        }
                        else if(set != null)
                        {
                            set.UpdateControlState(set.ControlState);
                            set.BindData(xiItems.Filter(filter));
                            var gridBase = set as GridBase;
                            if (gridBase != null)
                            {
                                // Grids also re-apply their selection after the new data is bound.
                                gridBase.UpdateGridSelection();
                            }
                        }
                    }
                }
            }

            DisposeBitmap();

            Trace.Write(eTraceLevel.NORMAL, "PageControlBase.DTBind exit");
        }

        public virtual void RefreshControlFromExistingData(eControlType xiType)
        {
            // The base class refreshes only the header from data it already holds; every other
            // type just discards the bitmap. Overrides can handle other controls.
            if (xiType == eControlType.PageHeader)
            {
                usrHeader.RefreshUIFromExistingData();
            }

            DisposeBitmap();					
        }

        public virtual void RefreshControlFromData(eControlType xiType, 
            DataObjectBase xiDataItem)
        {
            Trace.Write(eTraceLevel.NORMAL,"PageLevel.RefreshControlFromData");

            //Bind all types in page
            foreach (FieldInfo fieldInfo in this.GetType().GetFields(
                BindingFlags.Public |
                BindingFlags.NonPublic | 
                BindingFlags.Instance))
            {
                if (fieldInfo.FieldType.IsSubclassOf(typeof(TalraBexComplexControlBase)) ||
                    (fieldInfo.FieldType == typeof(TalraBexComplexControlBase)))
                {
                    foreach (Attribute attribute in fieldInfo.GetCustomAttributes(
                        typeof(PageControlTagAttribute), true))
                    {                                                             
                        eControlType tag = ((PageControlTagAttribute)attribute).Tag;

                        if (tag == xiType)
                        {
                            Type fieldType = fieldInfo.FieldType;

                            // The method is looked up by name on the field's declared type, so
                            // that type must have exactly one public RefreshFromData, or the
                            // lookup throws an ambiguous match. Exceptions thrown inside it reach
                            // callers wrapped in a TargetInvocationException.
                            MethodInfo methodInfo = 
                                fieldType.GetMethod("RefreshFromData");

                            methodInfo.Invoke( fieldInfo.GetValue( this ), 
                                new object[] {xiDataItem} );
                        }
                    }
                }
            }                      
            DisposeBitmap();

            Trace.Write(eTraceLevel.NORMAL,"PageLevel.RefreshControlFromData exit");						
		}

        protected bool DataItemsUnchanged(FilterableCollection xiNewDataItems)
        {
            var tmpRetVal = false;
            // The collections count as unchanged only when both exist, have the same count, and
            // each pair at the same index is a ControlItemAssignment pair that is Equal and whose
            // new item is not Dirty.
            if (DataItems != null && xiNewDataItems != null && 
                xiNewDataItems.Count == DataItems.Count)
            {
                tmpRetVal = true;
                // Dirty flags on the new items are cleared only when the counts match; with
                // differing counts or a null collection the flags keep their values.
                for (int i = 0; i < xiNewDataItems.Count; i++)
                {
                    ControlItemAssignment oldItem = 
                        DataItems[i] as ControlItemAssignment;
                    ControlItemAssignment newItem = 
                        xiNewDataItems[i] as ControlItemAssignment;

                    if (oldItem == null || newItem == null) 
                    {
                        tmpRetVal = false;
                        break;
                    }


                    if (!oldItem.Equals(newItem))
                    {
                        tmpRetVal = false;
                        break;
                    }

                    //Always bind uncached items (those that don't match the current
                    //state of items on the page)
                    if (newItem.Dirty)
                    {
                        // Worked example: with old [a, b] and new [a2, b2], where a2 equals a and
                        // b2 equals b but b2 is Dirty, the result is false and b2 is cleaned at
                        // once.
                        tmpRetVal = false;
                        newItem.Dirty = false;
                        break;
                    }
                }
                
                //Make sure the dirty flag is always cleaned up, even
                //if we don't refresh.
                foreach (object item in xiNewDataItems)
                {
                    ((ControlItemAssignment)item).Dirty = false;
                }
            }

            return tmpRetVal;
        }

        protected FilterableCollection DataItems
        {
            get { return mDataItems; }
        }

        public bool RebindIfDataEqual { get; set; }

        public void ResetupControlsDelayed()
        {
            // Only marks the setup as pending. CreateBitmap and PrintPage later run
            // ResetupControls unless a pending bind takes its place.
            NeedsSetupControls = true;
        }

        public void ResetupControls()
        {
            // Re-applies the stored view state, then refreshes each complex control directly under
            // pnlContents from its existing data. Every such call also discards the bitmap. Needs
            // the panels that CreatePanelControls builds.
            SetupControls(mViewState);
            foreach (Control item in pnlContents.Controls)
            {
                TalraBexComplexControlBase pxcb = item as TalraBexComplexControlBase;

                //Refresh any changed items in the page so that user sees the same
                //data as the count on the page label does.
                if (pxcb != null)
                {
                    RefreshControlFromExistingData(pxcb.ControlType);
                }
            }

            usrHeader.RefreshUIFromExistingData();
            NeedsSetupControls = false;
        }

        protected static void RecursiveSuspendLayout(Control xiControl)
        {
        }

        protected static void RecursiveResumeLayout(Control xiControl)
        {            
        }

        //Should be called whenever ResizeHandler called, since any resize
        //event on the page effects all components
        protected virtual void SetupControls(IViewState xiViewState)
        {
            // Applies the view state to the whole page: header font and colour, sizes of page,
            // gutter and slide, each control's state and size, splitter limits and enabled state,
            // then format button positions. With a null view state only the splitter's MinSize is
            // set.
            Trace.Write(eTraceLevel.NORMAL,"PageLevel.SetupControls");

            //Try to reduce the amount of flicker by suspending layout
            RecursiveSuspendLayout(this);

            if (splHeader != null)
            {
                // Worked example: with a page height of 592, MinSize becomes (int)29.6, which is
                // 29 pixels.
                splHeader.MinSize = (int)(Height * 0.05F);
            }

            if (xiViewState != null)
            {
                PageHeaderControlState newHeaderState = xiViewState.GetControlState(
                    eControlType.PageHeader) as PageHeaderControlState;

                if (newHeaderState != null)
                {
                    // The handler is removed before being added so that repeated SetupControls
                    // calls never attach it twice. Removing a delegate that is not attached does
                    // nothing.
                    newHeaderState.ValueChanged -= mValueChangedHandler;
                    newHeaderState.ValueChanged += mValueChangedHandler;
                }

                //Setup header using default font and colour styles                
                if (usrHeader != null)
                {
                    // The header font is rebuilt from the configured default name and size in a
                    // style FontHelper picks for that font, then passed through
                    // ResizeManager.GetFont.
                    usrHeader.Font = ResizeManager.GetFont(new Font(
                        CustomSettings.Font.DefaultFontName,
                        CustomSettings.Font.DefaultFontSize,
                        FontHelper.Style(
                            CustomSettings.Font.DefaultFontName,
                            FontStyle.Regular)));
                    usrHeader.ForeColor = CustomSettings.Colours.DefaultItemText;
                }

                //Size ourselves                
                this.Size = ResizeManager.PageSize;

                //Size print background gutter
                pnlPageFormatGutter.Size = ResizeManager.GutterRowSize;

                //Setup the slide size
                pnlSlide.Size = ResizeManager.SlideSize;

                //Setup the header size only if we have a complete view state (with a header state valid)
                if (newHeaderState != null && usrHeader != null)
                {
                    //Setup using existing state.
                    usrHeader.UpdateControlState(xiViewState.GetControlState(
                        usrHeader.ControlType));
                    // The header is sized from its state only when the view state has a header
                    // state, so a partial view state leaves the header as it was.
                    usrHeader.SizeControlFromState();
                    
                    pnlHeader.Height = usrHeader.Height;
                    // The panel takes the height the header computed, and the header then takes
                    // back the height the panel accepted, which keeps the two equal.
                    usrHeader.Height = pnlHeader.Height;                    
                }
                   
                //Resize all other controls using view
                foreach (Control item in pnlContents.Controls)
                {
                    TalraBexComplexControlBase complexControl = item as TalraBexComplexControlBase;

                    if (complexControl != null)
                    {
                        // Only direct children of pnlContents are resized here. Complex controls
                        // nested deeper keep their current state and size.
                        complexControl.UpdateControlState(xiViewState.GetControlState(
                            complexControl.ControlType));
                        complexControl.SizeControlFromState();
                    }
                }
                    
                // Setup size of slide
                int splitter_pos = ResizeManager.SlideSize.Height;

                // Checked only at this point, after the header and the other controls have already
                // been sized.
                if (splHeader == null)
                    throw new TalraBexException(
                        eExceptionSeverity.HIGH,
                        "A header splitter is not available");

                //Setup the minextra on the header, so that it 
                //can't be moved too small (it's got a minumum size, so we want to keep
                //that too)
                int minLabelAreaSize = usrPageLabel.Bottom - splHeader.Top;
                // Worked example: with a slide height of 600 and a label area of 30, MinExtra is
                // (int)(600 - 150 - 30 - 2) = 418. That is the smallest size the splitter leaves
                // for the area after it.
                splHeader.MinExtra = (int)(splitter_pos - 
                    splitter_pos * 0.25F - 
                    minLabelAreaSize - 2);

                //If there aren't any bullets to display, 
                //disable splitter.
                if (newHeaderState != null && 
                    newHeaderState.BulletSelection.Length == 0)
                    splHeader.Enabled = false;
                else
                    splHeader.Enabled = true;

                // Move format buttons to new position
                PositionFormatButtons();

                // The state is stored only after sizing has finished. It is the state
                // ResetupControls uses next time.
                mViewState = xiViewState;
                RecursiveResumeLayout(this);
            }

            Trace.Write(eTraceLevel.NORMAL,"PageLevel.SetupControls exit");            
            
        }

        // Move format buttons to fit in the format buttons gutter and not cover any existing bullet boxes
        protected void PositionFormatButtons()
        {
            // Has two modes. An empty gutter gets new buttons, first the header's buttons and then
            // those of every complex control under pnlContents. An existing set of buttons is
            // resized, and buttons matching a content control are moved.
            Trace.Write(eTraceLevel.NORMAL,"PageControlBase.PositionFormatButtons");

            // Suspend layouts while moving elements
            pnlPageFormatGutter.SuspendLayout();

            if (pnlPageFormatGutter.Controls.Count == 0)
            {
                // 1.  Add Buttons for this page
                this.mHeaderFormatButtonBottom = 0;
                foreach (ControlFormatButtonInfo button in usrHeader.FormatButtons) 
                {   //add to top allowing for the page label
                    // keep track of the furthest height which is the header.
                    PictureBox headerBox = CreateFormatButton(button.ClickHandler, 
                        button.PositionFromTop,
                        button.Index);
                    // Records the lowest header button so content buttons can be kept below it.
                    if (headerBox.Bottom > this.mHeaderFormatButtonBottom)
                        this.mHeaderFormatButtonBottom = headerBox.Bottom;
                }

                // Worked example: with header buttons ending at 120 and pnlContents.Top at 100,
                // content buttons get an offset of 120 - 100 + 5 = 25. With pnlContents.Top at 130
                // the offset is 0.
                if (pnlContents.Top > mHeaderFormatButtonBottom)
                    RecurseCreateFormatButtons(pnlContents, 0);
                else
                    RecurseCreateFormatButtons(pnlContents, this.mHeaderFormatButtonBottom - pnlContents.Top + mMinimumFormatButtonGap);
            }
            else
            {
                // 2.  Resize and move format buttons to fit into page
                foreach (Control currControl in pnlPageFormatGutter.Controls)
                {
                    // Create button can move and resize any buttons it so chooses so that they
                    // fit within the free space allowing for format buttons for controls with multiple buttons
                    currControl.Height = (int)(18.0F * ResizeManager.ScaleFactor);
                    // Worked example: at a scale factor of 1.5 every button becomes (int)27.0,
                    // which is 27 pixels square. The same 18-unit size is used when buttons are
                    // created.
                    currControl.Width = (int)(18.0F * ResizeManager.ScaleFactor);
                    PictureBox button = currControl as PictureBox;
                    if (button != null)
                    {
                        // A button whose Tag matches no content control's format button index
                        // keeps its Top and is only resized. That includes the header's buttons.
                        if (pnlContents.Top > mHeaderFormatButtonBottom)
                            RecurseMoveFormatButtons(pnlContents, button, 0);
                        else
                            RecurseMoveFormatButtons(pnlContents, button, this.mHeaderFormatButtonBottom - pnlContents.Top + mMinimumFormatButtonGap);
                    }
                }
            }


            // Show buttons
            pnlPageFormatGutter.ResumeLayout();

            Trace.Write(eTraceLevel.NORMAL,"PageControlBase.PositionFormatButtons exit");
        }

        private void RecurseMoveFormatButtons(Control xiControl, PictureBox xiButton, 
            int xiCurrentHeight)
        {
            // Add all controls to the absolute height of the document
            int runningHeight = xiCurrentHeight + usrPageLabel.Height;
            foreach (Control childControl in xiControl.Controls)
            {   
                // Keep track of absolute height hence final ActualHeight
                runningHeight = runningHeight + childControl.Top;

                TalraBexComplexControlBase complexControl = childControl as TalraBexComplexControlBase;
                if (complexControl != null && complexControl.FormatButtons != null)
                {
                    // Test if the provided format button applies to this control
                    ControlFormatButtonInfo[] ctrlFormatBtnInfo = complexControl.FormatButtons;
                    // The Tag is read as the int that CreateFormatButton stored. If more than one
                    // control in the tree offers this index, the last one visited sets the
                    // position.
                    if (ctrlFormatBtnInfo.Any(lInfo => lInfo.Index == (int)xiButton.Tag))
                    {
                        // Set Button true visibility
                        xiButton.Visible = complexControl.Visible;

                        // Set correct button position
                        if ((complexControl is ActivityGroupDetailHeader) &&
                            complexControl.Height == 0)
                        {
                            xiButton.Top = usrPageLabel.Top;
                        }
                        else
                        {
                            xiButton.Top = runningHeight + ctrlFormatBtnInfo.First(lInfo => lInfo.Index == (int)xiButton.Tag).PositionFromTop + splHeader.Top;
                        }
                    }
                }

                //Now that the top has been added allow for the control and any children it has
                //to add to the running height.
                RecurseMoveFormatButtons(childControl, 
                    xiButton,
                    runningHeight);

                // Take back controls top to show that we are back a level in the recursion
                runningHeight = runningHeight - childControl.Top;
            }
        }

        private void RecurseCreateFormatButtons(Control xiControl, 
            int xiCurrentHeight)
        {
            // Add all controls to the absolute height of the document
            int runningHeight = xiCurrentHeight + usrPageLabel.Height;
            foreach (Control childControl in xiControl.Controls)
            {
                // Try to cast the control to the base complex control class
                TalraBexComplexControlBase complexControl = childControl as TalraBexComplexControlBase;
                
                // Keep track of absolute height hence final ActualHeight
                runningHeight = runningHeight + childControl.Top;

                if (complexControl != null && complexControl.FormatButtons != null)
                {
                    // Start for the format button array
                    // If the object has given us some format buttons then add them in
                    foreach (ControlFormatButtonInfo button in complexControl.FormatButtons) 
                    {
                        if (complexControl is ActivityGroupDetailHeader &&
                            complexControl.Height == 0)
                        {
                            // Add button not going to appear
                            CreateFormatButton(button.ClickHandler, 
                                usrPageLabel.Top,
                                button.Index);
                        }
                        else
                        {
                            // Add button relative to location of relative bullet boxes
                            int actualTop = runningHeight + button.PositionFromTop + splHeader.Top;
                            // Worked example: with an offset of 0, a label height of 30, a child
                            // Top of 10, a PositionFromTop of 4 and a splitter Top of 80, the
                            // button's Top is 124.
                            CreateFormatButton(button.ClickHandler, 
                                actualTop,
                                button.Index);
                        }
                    }
                }

                //Now that the top has been added allow for the control and any children it has
                //to add to the running height.
                RecurseCreateFormatButtons(childControl, runningHeight);

                // Take back controls top to show that we are back a level in the recursion
                runningHeight = runningHeight - childControl.Top;
            }
        }
        
        protected PictureBox CreateFormatButton(EventHandler xiClickHandler, int xiTop, int xiIndex)
        {
            Trace.Write(eTraceLevel.NORMAL,"PageControlBase.CreateFormatButton");
            
            // Create button
            PictureBox button = new PictureBox();
                        
            // Setup Format Button			
            button.Click += xiClickHandler;
            button.Paint += FormatButton_Paint;
            button.Height = (int)(18.0F * ResizeManager.ScaleFactor);
            button.Width = (int)(18.0F * ResizeManager.ScaleFactor);
            button.Top = xiTop;	
            button.Left = 0;
            // The index is kept in Tag so that RecurseMoveFormatButtons can match this button to
            // the control that offers it.
            button.Tag = xiIndex;
            // Worked example: with a gutter height of 592, a button at Top 580 with height 18 ends
            // at 598 and starts hidden, while one at Top 574 ends at 592 and is shown.
            button.Visible = ((button.Top + button.Height) <= pnlPageFormatGutter.Height);

            //Add button to page
            pnlPageFormatGutter.Controls.Add(button);

            Trace.Write(eTraceLevel.NORMAL,"PageControlBase.CreateFormatButton exit");

            return button;
        }

        /// <summary>
        /// Set once by InitialisePage. It gates RefreshLayout and stops the panels from being built
        /// a second time.
        /// </summary>
        private bool mInitialised = false;

        public virtual void InitialisePage()
        {
			Trace.Write(eTraceLevel.NORMAL,"PageControlBase.InitialisePage");
            // A call from another thread is marshalled to the UI thread by method name, and runs
            // this method again there.
            if (InvokeRequired)
            {
                Invoke(Delegate.CreateDelegate(
                    typeof(InitialisePageDelegate), this, "InitialisePage"));
            }
            else if (!mInitialised)
            {
                // Set before the panels are built, so a resize raised during this setup already
                // reaches RefreshLayout. Later calls on the UI thread do nothing.
                mInitialised = true;

                this.Size = ResizeManager.PageSize;
                             
                // Order matters: anchors are set first, CreatePanelControls then builds the header
                // panel, splitter, label and contents, and only then can SetupControls size them
                // from the view state.
                SetResizeProperties();                
                CreatePanelControls();                
                SetupControls(mViewState);
            }

            Trace.Write(eTraceLevel.NORMAL,"PageControlBase.InitialisePage exit");
        }

        /// <summary>
        /// Matches InitialisePage's signature so the method can be bound by name and run through
        /// Invoke.
        /// </summary>
        protected delegate void InitialisePageDelegate();

        protected virtual void CreatePanelControls()
        {
            // Avoid any flicker during resize
            pnlSlide.SuspendLayout();
            this.SuspendLayout();

            // 1. Create Header
            usrHeader.Dock = DockStyle.Top;

            splHeader = new Splitter();
            splHeader.Dock = DockStyle.Top;

            // The header panel is built around the header, and the header is then reparented into
            // it. That reparenting is what the relay handlers test when they check Parent against
            // pnlHeader.
            pnlHeader = new PageHeader.HeaderPanel(usrHeader);
            pnlHeader.Width = pnlSlide.Width;
            pnlHeader.Height = usrHeader.Height;
            pnlHeader.Top = 0;
            pnlHeader.Dock = DockStyle.Top;
            usrHeader.Parent = pnlHeader;          

            //Setup splitter
            splHeader.Dock = DockStyle.Top;
            splHeader.Name = "splitter1";
            splHeader.Size = new Size(Width, 3);
            splHeader.Top = usrHeader.Height + usrHeader.Top;
            splHeader.TabIndex = 34;
            splHeader.Paint += HeaderSplitter_Paint;
            splHeader.BackColor = CustomSettings.Colours.GridTitle;
            // The colour event holds this page directly, so Dispose(true) removes the
            // subscription.
            CustomSettings.Colours.GridTitleColourChanged += Colours_OnGridTitleColourChanged;
            
            // Setup position of actual information slide
            int splitter_pos = ResizeManager.SlideSize.Height;

            //Setup so that the splitter can't be moved too small and it has a minimum size
            int minExtra = (int)(splitter_pos - ((float)splitter_pos) * 0.25F);
            // Worked example: with a slide height of 600, the splitter leaves at least 600 - 150 =
            // 450 pixels after it. SetupControls later narrows this to allow for the label.
            splHeader.MinExtra = minExtra;
            // Splitter drags go through the weak container, which calls splHeader_SplitterMoved on
            // the page while it is alive.
            splHeader.SplitterMoved += mWeakContainer.splHeader_SplitterMoved;

            // 2. Create Panel used to contain actual controls section, filling up remaining space
            pnlContents = new Panel() {Dock = DockStyle.Fill};            
            pnlSlide.Controls.Add(pnlContents);

            // Create Labels
            if (usrPageLabel == null)
            {
                // A label made earlier by SetPageLabel is reused, keeping its title and page
                // fields.
                usrPageLabel = new PageLabel();								
            }
            usrPageLabel.Location = new Point(0, 0);
            pnlSlide.Controls.Add(usrPageLabel);
            usrPageLabel.SetUpControls();
            usrPageLabel.Dock = DockStyle.Top;
            
            //Reverse dock order to stop splitter being hidden
            pnlSlide.Controls.Add(splHeader);
            pnlSlide.Controls.Add(pnlHeader);

            //Setup focus so that user can immediately start searching on the front page
            if (PageNumber == 0)
            {
                // Reads PageNumber, so search is enabled only when the page number was set to 0
                // before InitialisePage.
                usrHeader.SearchEnabled = true;
            }
            
            this.ResumeLayout();
            pnlSlide.ResumeLayout();

            this.pnlPageFormatGutter.BackColor = CustomSettings.Colours.PageSurrounds;

            //Setup header events
            usrHeader.OnControlChanged += mWeakContainer.ChangeEventHandler;
            // All the header's events are routed through mWeakContainer, so the header does not
            // keep the page alive. Each wrapper handler forwards to the matching relay handler on
            // the page.
            usrHeader.OnControlComplexEvent += mWeakContainer.ComplexEventHandler;
            usrHeader.OnControlItemCreated += mWeakContainer.CreateEventHandler;
            usrHeader.OnControlDestroyed += mWeakContainer.DestroyEventHandler;
            usrHeader.OnControlBatchStart += mWeakContainer.BatchStartEventHandler;
            usrHeader.OnControlBatchEnd += mWeakContainer.BatchEndEventHandler;

            usrHeader.OnHeaderLayoutChanged += mWeakContainer.OnHeaderLayoutChangedHandler;
            usrHeader.OnBulletControlRightClicked += mWeakContainer.OnBulletControlRightClicked;
            usrHeader.OnViewChangeRequested += mWeakContainer.ViewChangeRequestedHandler;

            // A header refresh request arrives as HeaderRefreshRequested(false), which refreshes
            // the header without re-running control setup.
            usrHeader.HeaderRefreshRequired += mWeakContainer.HeaderRefreshRequestedHandler;
        }

        private void Colours_OnGridTitleColourChanged(object sender, EventArgs e)
        {
            // Keeps the splitter's background in step with the grid title colour setting.
            splHeader.BackColor = CustomSettings.Colours.GridTitle;
        }

        protected virtual void SetResizeProperties()
        {
            Trace.Write(eTraceLevel.NORMAL,"PageLevel.SetResizeProperties");
			
            // Anchors the header to every side of its parent. CreatePanelControls then docks the
            // same header to the top.
            usrHeader.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			
            Trace.Write(eTraceLevel.NORMAL,"PageLevel.SetResizeProperties exit");            
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // Set first so that a font change event arriving during disposal sees the page as
                // disposed.
                IsDisposed = true;

                if (components != null) 
                {
                    components.Dispose();
                }

                ProjectTitleHelper.ProjectTitleChanged -= ProjectTitleChanged;

                if (ApplicationStateManager.Instance != null)
                {
                    ApplicationStateManager.Instance.OnProjectFontOrColourChanged -= OnProjectFontChangedHandler;
                }

                if (CustomSettings.Colours != null)
                {
                    CustomSettings.Colours.GridTitleColourChanged -= Colours_OnGridTitleColourChanged;
                }

                // A fresh delegate is built to remove the subscription. Delegates compare equal
                // when target and method match, so this detaches the handler from whichever
                // project is current at disposal.
                if (Interface.Instance.CurrentProject != null)
                {
                    ((IProjectDataObjectBaseRO)Interface.Instance.CurrentProject).OnValueChanged -= new DataObjectBase.ValueChangedEventHandler(OnValueChanged);
                }
                    

                //Get rid of any managed resources
                if (usrPageLabel != null)
                {
                    usrPageLabel.Dispose();
                }
            }

            base.Dispose( disposing );
        }
		
#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlPageFormatGutter = new System.Windows.Forms.Panel();
			this.pnlSlide = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// pnlPageFormatGutter
			// 
			this.pnlPageFormatGutter.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlPageFormatGutter.Location = new System.Drawing.Point(0, 0);
			this.pnlPageFormatGutter.Name = "pnlPageFormatGutter";
			this.pnlPageFormatGutter.Size = new System.Drawing.Size(14, 592);
			this.pnlPageFormatGutter.TabIndex = 0;
			// 
			// pnlSlide
			// 
			this.pnlSlide.BackColor = System.Drawing.SystemColors.Window;
			this.pnlSlide.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlSlide.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlSlide.Location = new System.Drawing.Point(14, 0);
			this.pnlSlide.Name = "pnlSlide";
			this.pnlSlide.Size = new System.Drawing.Size(858, 592);
			this.pnlSlide.TabIndex = 2;
			// 
			// PageControlBase
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.pnlSlide,
																		  this.pnlPageFormatGutter});
			this.Name = "PageCOntrolBase";
			this.Size = new System.Drawing.Size(872, 592);
			this.ResumeLayout(false);

		}
#endregion

        public IProjectDataObjectBaseRO[] CurrentSelection(bool xiForceSelection)
        {
            Trace.Write(eTraceLevel.NORMAL, "PageControlBase.CurrentSelection");

            // Returns the selection of the first focused direct child of the header panel, or of
            // the contents panel when focus is there. null means no focused complex control was
            // found, which differs from a control returning an empty array.
            if (pnlHeader.ContainsFocus == true)
            {
                foreach (Control ctrl in pnlHeader.Controls)
                {
                    if (ctrl.ContainsFocus == true && ctrl is TalraBexComplexControlBase)
                    {
                        Trace.Write(eTraceLevel.NORMAL, "PageLevel.CurrentSelection in headpanel");
                        return ((TalraBexComplexControlBase)ctrl).CurrentSelection(xiForceSelection);
                    }
                }
            }
            else if (pnlContents.ContainsFocus == true)
            {
                foreach (Control ctrl in pnlContents.Controls)
                {
                    if (ctrl.ContainsFocus == true && ctrl is TalraBexComplexControlBase)
                    {
                        Trace.Write(eTraceLevel.NORMAL, "PageLevel.CurrentSelection in contentspanel");
                        return ((TalraBexComplexControlBase)ctrl).CurrentSelection(xiForceSelection);
                    }
                }
            }
            Trace.Write(eTraceLevel.NORMAL, "PageLevel.CurrentSelection nothing found");
            return null;
        }

        public virtual IProjectDataObjectBaseRO GetPasteContextItem()
        {
            // Asks for the current selection without forcing one and returns the first item, or
            // null when there is no selection.
            IProjectDataObjectBaseRO[] items = CurrentSelection(false);

            if (items == null || items.Length == 0)
                return null;

            return items[0];
        }

        public TalraBexComplexControlBase GetControlFromPosition(Point xiMousePosition)
        {
            TalraBexComplexControlBase retVal = null;
            // Takes a screen point. The header panel is checked first. Within a panel the loop
            // keeps overwriting retVal, so the last matching child in Controls order wins. Content
            // controls must also be visible; header children need not be.
            var pointInContainer = PointToClient(xiMousePosition);
            var headerBounds = pnlHeader.Bounds;
            if (headerBounds.Contains(pointInContainer))
            {
                foreach (Control item in pnlHeader.Controls)
                {
                    if (item is TalraBexComplexControlBase)
                    {
                        Rectangle controlBounds = item.Bounds;
                        if (controlBounds.Contains(pnlHeader.PointToClient(xiMousePosition)))
                        {
                            retVal = (TalraBexComplexControlBase)item;
                        }
                    }   
                }
            }
            else
            {
                var contentsBounds = pnlContents.Bounds;
                if (contentsBounds.Contains(pointInContainer))
                {
                    foreach (Control item in pnlContents.Controls)
                    {
                        var pxcb = item as TalraBexComplexControlBase;
                        if (pxcb != null)
                        {
                            if (item.Bounds.Contains(pnlContents.PointToClient(xiMousePosition)) && item.Visible)
                            {
                                retVal = pxcb;
                            }
                        }   
                    }                    
                }
            }
            return retVal;
        }

		public IProjectDataObjectBaseRO GetDataObjectFromPosition(Point xiMousePosition)
		{
			IProjectDataObjectBaseRO retVal = null;			
			// Same lookup as GetControlFromPosition, but it asks the matched control for the data
			// object and passes the original screen point. No visibility check is made on either
			// panel's children.
			var pointInContainer = PointToClient(xiMousePosition);
			var headerBounds = pnlHeader.Bounds;
			if (headerBounds.Contains(pointInContainer))
			{
				foreach (Control item in pnlHeader.Controls)
				{
					if (item is TalraBexComplexControlBase)
					{
					    Rectangle controlBounds = item.Bounds;
						if (controlBounds.Contains(pnlHeader.PointToClient(xiMousePosition)))
						{
							retVal = ((TalraBexComplexControlBase)item).DataObjectAtPosition(xiMousePosition);
						}
					}   
				}
			}
			else
			{
			    var contentsBounds = pnlContents.Bounds;
				if (contentsBounds.Contains(pointInContainer))
				{
					foreach (Control item in pnlContents.Controls)
					{
						var pxcb = item as TalraBexComplexControlBase;
						if (pxcb != null)
						{
							if (item.Bounds.Contains(pnlContents.PointToClient(xiMousePosition)))
							{
								retVal = pxcb.DataObjectAtPosition(xiMousePosition);
							}
						}   
					}
				}
			}
			return retVal;
		}

        public void DeleteSelection(bool xiShowConfirmation)
        {
            Trace.Write(eTraceLevel.NORMAL, "PageControlBase.DeleteSelection");

            // Only focused direct children are told to delete, so a control nested deeper inside
            // another receives no call from here.
            if (pnlHeader.ContainsFocus == true)
            {
                foreach (Control ctrl in pnlHeader.Controls)
                {
                    if (ctrl.ContainsFocus == true && ctrl is TalraBexComplexControlBase)
                    {
                        ((TalraBexComplexControlBase)ctrl).DeleteSelection(xiShowConfirmation);
                    }
                }
            }
            else if (pnlContents.ContainsFocus == true)
            {
                foreach (Control ctrl in pnlContents.Controls)
                {
                    if (ctrl.ContainsFocus == true && ctrl is TalraBexComplexControlBase)
                    {
                        ((TalraBexComplexControlBase)ctrl).DeleteSelection(xiShowConfirmation);
                    }
                }
            }
            Trace.Write(eTraceLevel.NORMAL, "PageControlBase.DeleteSelection exit");
        }
        
        public void FontChangeSelection(Font xiNewFont, Color xiNewColour, 
            bool xiApplyToAll)
        {
            Trace.Write(eTraceLevel.NORMAL, "PageControlBase.Fontingsel exit");

            // Applies the new font and colour to the focused direct child of whichever panel holds
            // focus. xiApplyToAll is passed on for the control to interpret.
            if (pnlHeader.ContainsFocus == true)
            {
                foreach (Control ctrl in pnlHeader.Controls)
                {
                    if (ctrl.ContainsFocus == true && ctrl is TalraBexComplexControlBase)
                    {
                        ((TalraBexComplexControlBase)ctrl).FontChangeSelection(
                            xiNewFont, xiNewColour, xiApplyToAll);
                    }
                }
            }
            else if (pnlContents.ContainsFocus == true)
            {
                foreach (Control ctrl in pnlContents.Controls)
                {
                    if (ctrl.ContainsFocus == true && ctrl is TalraBexComplexControlBase)
                    {
                        ((TalraBexComplexControlBase)ctrl).FontChangeSelection(
                            xiNewFont, xiNewColour, xiApplyToAll);
                    }
                }
            }
            Trace.Write(eTraceLevel.NORMAL, "PageControlBase.FontChangeSelection exit");
        }

        public void FontStyleChangeSelection(eFontStyleChange xiStyleChange, 
            Color xiNewColour)
        {
            Trace.Write(eTraceLevel.NORMAL, "PageControlBase.FontStyleChangeSelection");

            if (pnlHeader.ContainsFocus == true)
            {
                foreach (Control ctrl in pnlHeader.Controls)
                {
                    if (ctrl.ContainsFocus == true && ctrl is TalraBexComplexControlBase)
                    {
                        ((TalraBexComplexControlBase)ctrl).
                            FontStyleChangeSelection(xiStyleChange, xiNewColour);
                    }
                }
            }
            else if (pnlContents.ContainsFocus == true)
            {
                foreach (Control ctrl in pnlContents.Controls)
                {
                    if (ctrl.ContainsFocus == true && ctrl is TalraBexComplexControlBase)
                    {
                        ((TalraBexComplexControlBase)ctrl).
                            FontStyleChangeSelection(xiStyleChange, xiNewColour);
                        // Only contents controls are repainted after a style change. Header
                        // controls are changed without an explicit Refresh.
                        ctrl.Refresh();
                    }
                }
            }
            Trace.Write(eTraceLevel.NORMAL, "PageControlBase.FontStyleChangeSelection exit");
        }

        public void HideSelection()
        {
            Trace.Write(eTraceLevel.NORMAL, "PageControlBase.HideSelection");

            // Acts only on the contents panel, and only when the header panel does not also hold
            // focus.
            if (pnlHeader.ContainsFocus == false && pnlContents.ContainsFocus == true)
            {
                foreach (Control ctrl in pnlContents.Controls)
                {
                    if (ctrl.ContainsFocus == true && ctrl is TalraBexComplexControlBase)
                    {
                        ((TalraBexComplexControlBase)ctrl).HideSelection();
                    }
                }
            }
            Trace.Write(eTraceLevel.NORMAL, "PageControlBase.HideSelection exit");
        }

        public virtual void ReceiveFocus(bool xiAtStart)
        {

        }

        protected void splHeader_SplitterMoved(object sender, SplitterEventArgs e)
        {
            if (!mMovingHeader)
            {
                // Focused content controls that implement ICommittable commit their pending edits
                // before the header height changes, so no edit is lost when the layout moves.
                foreach (Control control in pnlContents.Controls)
                {
                    ICommittable committable = control as ICommittable;
                    if (committable != null && control.ContainsFocus)
                    {
                        committable.CommitChanges(eCutCopyPaste.None);
                    }
                }

                mMovingHeader = true;
                try
                {
                    float splitter_pos = ResizeManager.SlideSize.Height;
                    var controlStateChanges = new ListDictionary();

                    PropertyInfo propInfo = usrHeader.ControlState.GetType().GetProperty("HeaderHeight");

                    // Worked example: dragging the splitter to Y = 150 on a 600-pixel slide
                    // records 0.25 as the header height ratio.
                    controlStateChanges.Add(propInfo, e.Y / splitter_pos);

                    ControlStateChangedEventArgs undoArgs =
                        new ControlStateChangedEventArgs(usrHeader.ControlState, controlStateChanges);

                    // The state change and the height change are bracketed as one batch. The batch
                    // events are raised without a null check, so listeners must be attached to
                    // them.
                    OnControlBatchStart(this, new ControlBatchEventArgs());
                    OnControlStateChanged(this, undoArgs);

                    HeaderSplitterMovedInternal(e.Y / splitter_pos);

                    OnControlBatchEnd(this, new ControlBatchEventArgs());
                }
                finally
                {
                    mMovingHeader = false;
                }
            }
        }

        /// <summary>
        /// Hook that receives the new header height ratio after the state change event has been
        /// raised. The base class does nothing with it.
        /// </summary>
        protected virtual void HeaderSplitterMovedInternal(float xiHeaderHeightRatio)
        {

        }

		#endregion

        /// <summary>
        /// DestroyPage raises this before any disposal, and OnPageDestroyCompleted after the
        /// contents panel is gone. The completed event is skipped when a disposal throws.
        /// </summary>
        public event PageDestroyStartingEventHandler OnPageDestroyStarting;
        public event PageDestroyCompletedEventHandler OnPageDestroyCompleted;
        /// <summary>
        /// The relay handlers raise these events. They check for listeners first, except that
        /// OnHeaderLayoutChangedHandler and splHeader_SplitterMoved raise the batch events
        /// directly.
        /// </summary>
        public event ControlChangedEventHandler OnControlChanged;
        public event ControlDestroyedEventHandler OnControlDestroyed;
        public event ControlItemCreatedEventHandler OnControlItemCreated;
        public event ControlComplexEventHandler OnControlComplexEvent;
        public event ControlBatchStartEventHandler OnControlBatchStart;
        public event ControlBatchEndEventHandler OnControlBatchEnd;
        public event ControlStateChangedEventHandler OnControlStateChanged;
        public event EventHandler OnRequestUDSOSave;
        public event EventHandler OnRequestUDSOApply;
        public event TalraBexComplexControlBase.RequestUDSOImportHandler OnRequestUDSOImport;
        public event ViewChangeRequestedEventHandler OnViewChangeRequested;

        public delegate void PageDestroyStartingEventHandler(object xiSender, System.EventArgs xiArgs);

        public delegate void PageDestroyCompletedEventHandler(object xiSender, System.EventArgs xiArgs);

        public delegate void ControlChangedEventHandler(object xiSender, ControlChangedEventArgs xiArgs);

        public delegate void ControlDestroyedEventHandler(object xiSender, ControlDestroyedEventArgs xiArgs);

        public delegate void ControlItemCreatedEventHandler(object xiSender,
            ControlItemCreatedEventArgs xiArgs);

        public delegate void ControlComplexEventHandler(object xiSender,
            ControlComplexEventArgs xiArgs);

        public delegate void ControlBatchStartEventHandler(object xiSender,
            ControlBatchEventArgs xiArgs);

        public delegate void ControlBatchEndEventHandler(object xiSender,
            ControlBatchEventArgs xiArgs);

        public delegate void ControlStateChangedEventHandler(object xiSender,
            ControlStateChangedEventArgs xiArgs);

        public delegate void ViewChangeRequestedEventHandler(object xiSender,
            ViewChangeEventArgs xiArgs);

        public delegate void MoveFocusToNewPageHandler(object sender, MoveFocusFromPageArgs e);

        /// <summary>
        /// Null-checked way for derived pages to raise OnControlStateChanged.
        /// </summary>
        protected void FireOnControlStateChanged(object xiSender, ControlStateChangedEventArgs xiArgs)
        {
            if (OnControlStateChanged != null)
            {
                OnControlStateChanged(xiSender, xiArgs);
            }
        }
        protected void FireOnControlChanged(object xiSender, ControlChangedEventArgs xiArgs)
        {
            if (OnControlChanged != null)
            {
                OnControlChanged(xiSender, xiArgs);
            }
        }

        /// <summary>
        /// Null-checked way for derived pages to raise OnMoveFocusToNewPage.
        /// </summary>
        protected void FireOnMoveFocusToNewPage(object xiSender, MoveFocusFromPageArgs xiArgs)
        {
            if (OnMoveFocusToNewPage != null)
            {
                OnMoveFocusToNewPage(xiSender, xiArgs);
            }
        }
        #region Appearance and Printing

        #region Format Buttons

        protected static Image mFormatButtonImage = null;

        /// <summary>
        /// Shows the format dialogue a control's format button asks for, set up from that control's
        /// state. The page controls hand this to their controls as the FormatDialogueDisplay callback.
        /// </summary>
        public static void ShowFormatDialogue(int xiPageNumber, TalraBexComplexControlBase xiSender, eDialogue xiDialogue, ControlStateBase xiControlState)
        {
            TalraBex.Dialogues.ControlFormat.IControlFormatDialogue lDialogue = null;
            // Grid and issue log formats share one grid dialogue built for the sender's control
            // type, and both header kinds share the page header dialogue. Only the project
            // direction dialogue gets the page number. Any other value shows nothing.
            switch (xiDialogue)
            {
                case eDialogue.GridFormatDialogue:
                case eDialogue.IssueLogFormatDialogue:
                    lDialogue = new TalraBex.Dialogues.ControlFormat.GridControlFormatDialogue(xiSender.ControlType);
                    break;
                case eDialogue.PageHeaderFormatDialogue:
                case eDialogue.ActivityGroupDetailHeaderFormatDialogue:
                    lDialogue = new TalraBex.Dialogues.ControlFormat.PageHeaderFormatDialogue();
                    break;
                case eDialogue.ProjectDirectionDialogue:
                    TalraBex.Dialogues.ControlFormat.ProjectDirectionFormatDialogue lDirection = new TalraBex.Dialogues.ControlFormat.ProjectDirectionFormatDialogue();
                    lDirection.PageNumber = xiPageNumber;
                    lDialogue = lDirection;
                    break;
                case eDialogue.ActivityGroupDetailTimelineFormatDialogue:
                    lDialogue = new TalraBex.Dialogues.ControlFormat.ActivityGroupDetailTimelineFormatDialogue();
                    break;
                case eDialogue.ActionListOverTimeFormatDialogue:
                    lDialogue = new TalraBex.Dialogues.ControlFormat.ActionListOverTimeFormatDialogue();
                    break;
            }

            if (lDialogue != null)
            {
                // The state is converted with as, so a state that is not a ControlState reaches
                // Initialise as null. The dialogue is shown modally only when it is a Form.
                lDialogue.Initialise(xiControlState as ControlState);
                if (lDialogue is Form)
                {
                    ((Form)lDialogue).ShowDialog();
                }
            }
        }

        #endregion

        private void DrawBufferedBitmap(Bitmap xbBitmap)
        {
            using (Graphics printingGraphics = Graphics.FromImage(xbBitmap))
            {
                // Paints the page's own background first, then each visible direct child at its
                // location at scale 1 and not in print mode. Hidden children leave no trace in the
                // bitmap.
                this.OnPaint(new PaintEventArgs(printingGraphics, new Rectangle(0, 0, xbBitmap.Width, xbBitmap.Height)));                

                foreach(var item in Controls.Cast<Control>().Where(lCtrl => lCtrl.Visible))
                {
                    PaintControlToBitmap(item, printingGraphics, item.Location.X, item.Location.Y, 1F, false);
                }
            }
        }

        private void PaintControlToBitmap(Control xiControl, Graphics xiGraphics, 
            int xiX, int xiY, float xiScale, bool xiPrinting)
        {
            // Drawing is delegated to the shared static helper, which is also given this page's
            // header.
            TalraBexComplexControlBase.PaintControlToBitmap(xiControl, xiGraphics, 
                xiX, xiY, xiScale, xiPrinting, this.usrHeader);
        }

        public void CreateBitmap()
        {
            // Pending work is done first: the header refresh, then either the pending bind, which
            // also cancels a pending setup, or a deferred ResetupControls.
            if (mHeaderNeedsRefresh)
            {
                usrHeader.RefreshHeaderBulletsFromCache();
            }

            if (mNeedsBind && mNewCIAs != null)
            {
                mNeedsBind = false; NeedsSetupControls = false;
                BindControlItemAssignments(mNewCIAs);
            }
            else if(NeedsSetupControls)
            {
                ResetupControls();
            }

            // Drawing happens only when buffering is enabled and the page has a non-zero width.
            if (mBitmapBufferEnabled && Width > 0)
            {
                //If the buffer needs creating
                if (mBitmapBuffer == null ||
                    mBitmapBuffer.Size != this.Size)
                {
                    if (mBitmapBuffer != null)
                    {
                        // Disposal takes the same lock as drawing, so it waits for any other
                        // holder of the bitmap's lock. Worked example: a resize from 872x592 to
                        // 900x600 disposes the old buffer and allocates a new premultiplied 32-bit
                        // one.
                        lock (mBitmapBuffer)
                        {
                            mBitmapBuffer.Dispose();
                        }
                        mBitmapBuffer = null;
                    }

                    mBitmapBuffer = new Bitmap(Size.Width, 
                        Size.Height, 
                        System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
                }

                //If the buffer isn't valid, redraw it.
                //Reference is read on a millisecond thread, so if used here, what we read isn't
                //necessarily what we had set.
                var bitmapBufferValid = false;
                // The draw is retried until it completes without a ThreadInterruptedException. Any
                // other exception ends the loop and reaches the caller.
                do
                {
                    try
                    {
                        //Lock the bitmap to ensure it's not simultaneously read and written        
                        lock (mBitmapBuffer)
                        {
                            DrawBufferedBitmap(mBitmapBuffer);
                            bitmapBufferValid = true;
                        }
                    }
                    catch (ThreadInterruptedException)
                    {
                        //Do nothing, rely on while loop to recalc control
                        //  bitmap buffer at the next available time.
                    }

                } while (!bitmapBufferValid);

                //Discard a buffer that was not drawn into
                if (mBitmapBuffer == null ||
                    mBitmapBuffer.GetPixel(0, 0) == Color.FromArgb(0, 0, 0, 0))
                {
                    // A fully transparent top-left pixel is taken to mean nothing was drawn, so
                    // the buffer is discarded and the next request redraws it.
                    DisposeBitmap();
                }
            }
        }

        public Bitmap GetCleanBitmap()
        {
            // Always redraws before returning. The result is null when buffering is disabled or
            // the draw produced a blank buffer.
            CreateBitmap();
            return mBitmapBuffer;
        }

        public void DisposeBitmap()
        {
            // Called after every bind and refresh so that the next request redraws from current
            // data.
            if (mBitmapBuffer != null)
            {
                mBitmapBuffer.Dispose();
                mBitmapBuffer = null;
            }
        }

        public Bitmap GetBitmap()
        {
            Bitmap retVal = null;

            // An existing buffer is returned without redrawing. Only when there is none, and
            // buffering is enabled, is a new one drawn.
            if (mBitmapBuffer != null)
            {
                retVal = mBitmapBuffer;

                if (mBitmapBuffer.GetPixel(0, 0) == Color.FromArgb(0, 0, 0, 0))
                {                    
                    DisposeBitmap();
                }
            }
            else if (BitmapBufferEnabled)
            {
                CreateBitmap();

                retVal = mBitmapBuffer;
            }

            return retVal;
        }        

        /// <summary>
        /// Off by default, so nothing is cached until EnableBitmapBuffer is called.
        /// </summary>
        private bool mBitmapBufferEnabled = false;
        /// <summary>
        /// Page-sized snapshot of the page. CreateBitmap also uses this same object as the lock
        /// around drawing and disposal.
        /// </summary>
        private Bitmap mBitmapBuffer = null;

        public void EnableBitmapBuffer()
        {
            mBitmapBufferEnabled = true;
        }

        public void DisableBitmapBuffer()
        {
            // The buffer is released at once, not just left unused.
            mBitmapBufferEnabled = false;
            DisposeBitmap();
        }

        public bool BitmapBufferEnabled { get { return mBitmapBufferEnabled; } }

        /// <summary>
        /// The weak container raises this directly when the header reports a bullet right-click,
        /// and derived pages raise it through FireOnBulletControlRightClicked.
        /// </summary>
        public event EventHandler OnBulletControlRightClicked;

        protected void FireOnBulletControlRightClicked(object sender, EventArgs e)
        {
            Trace.Write(eTraceLevel.NORMAL, "PageControlBase.FireOnBulletControlRightClicked");
            if (this.OnBulletControlRightClicked != null)
            {
                OnBulletControlRightClicked(sender, e);
            }
            Trace.Write(eTraceLevel.NORMAL, "PageControlBase.FireOnBulletControlRightClicked exit");
        }

        public virtual void ClearBulletBoxRequested(Point xiBulletBoxPosition)
        {
            Trace.Write(eTraceLevel.NORMAL, "PageControlBase.ClearBulletBoxRequested");

            // Clearing and formatting a bullet box are passed to the header with the given
            // position. With no header nothing happens.
            if (usrHeader != null)
            {
                usrHeader.ClearBulletBoxAtPosition(xiBulletBoxPosition);
            }

            Trace.Write(eTraceLevel.NORMAL, "PageControlBase.ClearBulletBoxRequested exit");            
        }

        public virtual void FormatBulletBoxRequested(Point xiBulletBoxPosition, Font xiFont, Color xiColour)
        {
            Trace.Write(eTraceLevel.NORMAL, "PageControlBase.FormatBulletBoxRequested");

            if (usrHeader != null)
            {
                usrHeader.FormatBulletBoxAtPosition(xiBulletBoxPosition, xiFont, xiColour);
            }

            Trace.Write(eTraceLevel.NORMAL, "PageControlBase.FormatBulletBoxRequested exit");
        }


        public virtual Rectangle PrintPage(Graphics xiGraphics)
        {
            Trace.Write(eTraceLevel.NORMAL, "PageControlBase.PrintPage");

            if (mHeaderNeedsRefresh)
            {
                // When called from another thread, the header's bullets are refreshed on the
                // header's own thread through Invoke, which blocks until that finishes.
                if (InvokeRequired)
                {
                    usrHeader.Invoke(
                        Delegate.CreateDelegate(
                        typeof(HeaderBase.RefreshHeaderBulletsFromCacheDelegate),
                        usrHeader,
                        "RefreshHeaderBulletsFromCache"));
                }
                else
                {
                    usrHeader.RefreshHeaderBulletsFromCache();
                }
            }

            if (mNeedsBind && mNewCIAs != null)
            {
                // Pending binding and deferred setup follow the same precedence as CreateBitmap.
                mNeedsBind = false; NeedsSetupControls = false;
                BindControlItemAssignments(mNewCIAs);
            }
            else if (NeedsSetupControls)
            {
                ResetupControls();
            }
           
            var visibleClipBounds = xiGraphics.VisibleClipBounds;

            //Work out an appropriate scale factor to print the data to the page so that the user is not given
            //a blank picture
            var hScale = visibleClipBounds.Width / pnlSlide.Width;
            // Worked example: a 1000x800 clip and an 858x592 slide give hScale 1.1655 and vScale
            // 1.3514. The smaller one, hScale, is used, so the whole slide fits, and the unused
            // height is split above and below.
            var vScale = visibleClipBounds.Height / pnlSlide.Height;

            int displacementOfImageY = 0, displacementOfImageX = 0;
            float scale;

            //NOTE: Printer clip bounds can also be multiplied by an amount so that the aspect ratio stays the same
            //as the preview (so that the print looks the same as the preview). This is used when we flip the pages
            //on the printer, to ensure that the print isn't substantially larger or smaller than the preview.
            if (hScale < vScale)
            {
                scale = hScale;

                var preDisplacementHeightOfImage = pnlSlide.Height * scale;
                // Continuing the example: 592 × 1.1655 = 689.98, and (800 - 689.98) / 2 = 55.01,
                // which rounds up to 56 pixels of top offset.
                displacementOfImageY = (int)Math.Ceiling((visibleClipBounds.Height - preDisplacementHeightOfImage) / 2.0F);
            }
            else
            {
                scale = vScale;
                                                 
                var preDisplacementWidthOfImage = pnlSlide.Width * scale;
                displacementOfImageX = (int)Math.Ceiling((visibleClipBounds.Width - preDisplacementWidthOfImage) / 2.0F); 
            }

            // Continuing the example: the filled region is (0, 56, 1000, 689), and PrintPage
            // returns it to the caller.
            var printableRegionToFill = new Rectangle(displacementOfImageX,
                                                      displacementOfImageY,
                                                      (int)(pnlSlide.Width * scale),
                                                      (int)(pnlSlide.Height * scale));

            // The whole clip is filled white, then the slide area is filled with the print border
            // colour, and the controls are drawn over it.
            xiGraphics.FillRectangle(new SolidBrush(Color.White), xiGraphics.ClipBounds);            
            using (var fillBrush = new SolidBrush(CustomSettings.Colours.PrintBorder))
            {
                xiGraphics.FillRectangle(fillBrush, printableRegionToFill);    	
            }

            foreach (var ctrl in ComplexControls())
            {				
                PrintAttribute printStatus = FindPrintAttribute(ctrl);

                // Every position is offset by one pixel before scaling so that borders at the
                // slide's edge are not clipped.
                Point drawingLocation = LocationOfControlInSlide(ctrl);

                //Necessary to avoid a clipped border on the printer
                drawingLocation.Offset(1, 1);

                //If the contorl requires printing                    
                if (printStatus.Enabled && ctrl.Visible)
                {
                    ctrl.PrintControl(xiGraphics, new Rectangle(
                        (int)(drawingLocation.X * scale) + displacementOfImageX,
                        (int)(drawingLocation.Y * scale) + displacementOfImageY,
                        (int)(ctrl.Width * scale),
                        (int)(ctrl.Height * scale)));

                    //Control border
                    var borderWidth = printStatus.BorderWidth;
                    if (borderWidth > 0)
                    {
                        // The width is truncated after scaling, so a 1-pixel border at scale 0.8
                        // becomes a pen of width 0, which GDI+ draws as its thinnest line.
                        borderWidth = (int)(borderWidth * scale);
                        xiGraphics.DrawRectangle(new Pen(printStatus.BorderColour, borderWidth),
                                                 new Rectangle(
                                                     (int)(drawingLocation.X * scale) + displacementOfImageX,
                                                     (int)(drawingLocation.Y * scale) + displacementOfImageY,
                                                     (int)(ctrl.Width * scale),
                                                     (int)(ctrl.Height * scale)));
                    }
                }
            }

            //Print header if necessary
            {
                // The label's Print attribute comes from the usrPageLabel field declared in this
                // class, which is protected and so is found by the reflection in
                // FindPrintAttribute.
                var printStatus = FindPrintAttribute(usrPageLabel);               

                Point drawingLocation = LocationOfControlInSlide(usrPageLabel);

                //Necessary to avoid a clipped border on the printer
                drawingLocation.Offset(1, 1);

                if (printStatus.Enabled)
                {
                    string sortByCached = usrPageLabel.SortBy;

                    if (CustomSettings.Print.PageLabelHideSortByOnPrint)
                    {
                        // When the setting is on, the sort text is blanked just for printing and
                        // restored afterwards, and the title bar is rebuilt each time so the print
                        // and the screen stay consistent.
                        usrPageLabel.SortBy = "";
                        usrPageLabel.SetupTitleBar();
                    }

                    PaintControlToBitmap(usrPageLabel, xiGraphics,
                        (int)(drawingLocation.X * scale) + displacementOfImageX,
					                                  (int)(drawingLocation.Y * scale) + displacementOfImageY, 
					                                  scale, true);

                    if (CustomSettings.Print.PageLabelHideSortByOnPrint)
                    {
                        usrPageLabel.SortBy = sortByCached;
                        usrPageLabel.SetupTitleBar();
                    }
                }
				
                //Page number label border
                var borderWidth = printStatus.BorderWidth;
                // The label border is drawn whenever the attribute has a positive width, even when
                // printing of the label itself is disabled.
                if (borderWidth > 0)
                {
                    borderWidth = (int)(borderWidth * scale);
                    xiGraphics.DrawRectangle(new Pen(printStatus.BorderColour, borderWidth), 
                        new Rectangle(
                        (int)(drawingLocation.X * scale + displacementOfImageX),
                        (int)(drawingLocation.Y * scale + displacementOfImageY),
                        (int)(usrPageLabel.Width * scale),
                        (int)(usrPageLabel.Height * scale)));
                }

                //Print splitter band
                if(splHeader.Visible)
                {
                    Point splitterLocation = LocationOfControlInSlide(splHeader);

                    //Necessary to avoid a clipped border on the printer
                    splitterLocation.Offset(1, 1);
                    
                    // The band runs from just below the splitter down to the label's drawing
                    // position, using the offsets worked out above. For example, splitter Y 81 and
                    // label Y 84 give a height of 4 × scale.
                    var region = new Rectangle(
                        (int)((splitterLocation.X + 1) * scale) + displacementOfImageX,
                        (int)((splitterLocation.Y + 1) * scale) + displacementOfImageY,
                        (int)(splHeader.Width * scale),
                        (int)(((drawingLocation.Y - splitterLocation.Y) + 1) * scale));

                    xiGraphics.FillRectangle(new SolidBrush(splHeader.BackColor), region);
                }
            }

            Trace.Write(eTraceLevel.NORMAL, "PageControlBase.PrintPage exit");

            return printableRegionToFill;
        }        

        public Point LocationOfControlInSlide(Control xiControl)
        {
            if (xiControl is PageHeader)
            {
                //Special case, page header does not exist on slide
                return new Point(0, 0);
            }

            // Every control other than the header is measured from pnlSlide's client origin.
            Point retVal = ChildLocationInParent(pnlSlide, xiControl);

            return retVal;
        }

        public static Point ChildLocationInParent(Control xiTopParent, Control xiChild)
        {
            // Walks up the parent chain, adding each Location, until it reaches a direct child of
            // the top parent. Worked example: a control at (5, 10) in a panel at (0, 120) gives
            // (5, 130). It throws when the chain ends without reaching the top parent.
            if (xiTopParent == xiChild) return new Point(0, 0);

            // Recurse over structure until location found
            if (xiTopParent.Controls.Contains(xiChild))
            {
                return xiChild.Location;
            }
            else
            {
                if (xiChild.Parent != null)
                {
                    var parentLocation = ChildLocationInParent(xiTopParent, xiChild.Parent);
                    parentLocation.X += xiChild.Location.X;
                    parentLocation.Y += xiChild.Location.Y;
                    return parentLocation;
                }
                else
                {
                    throw new TalraBexException( 
                        eExceptionSeverity.HIGH,
                        "Can not determine location of control in slide");
                }
            }
        }

        public PrintAttribute FindPrintAttribute(TalraBexControlBase xiControl)
        {
            FieldInfo[] fieldInfo = this.GetType().GetFields(BindingFlags.Public |
                BindingFlags.NonPublic | BindingFlags.Instance);

            // The default is a disabled attribute, so a control that no attributed field holds is
            // not printed.
            var retVal = new PrintAttribute(false);
            foreach (FieldInfo field in fieldInfo)
            {
                // Fields are compared with the control by reference. The first such field's first
                // PrintAttribute is returned, inherited attribute declarations included.
                if (field.GetValue(this) == xiControl && 
                    field.GetCustomAttributes(typeof(PrintAttribute),
                    true).Length > 0)
                {
                    retVal = (PrintAttribute)field.GetCustomAttributes(
                        typeof(PrintAttribute), true)[0];
                    return retVal;
                }
            }
            
            if (xiControl is PageHeader)
            {
                // The header is usually held by the abstract property rather than a field, so its
                // attribute is read from the usrHeader property declared in this class.
                PropertyInfo usrHeaderProperty = 
                    typeof(PageControlBase).GetProperty("usrHeader", 
                    BindingFlags.Instance | 
                    BindingFlags.NonPublic);

                if (usrHeaderProperty != null)
                {
                    object[] attributes = usrHeaderProperty.GetCustomAttributes(
                        typeof(PrintAttribute), 
                        false);

                    if (attributes.Length > 0)
                    {
                        retVal = (PrintAttribute)attributes[0];
                    }
                }                         
            }

            return retVal;
        }

        public void HeaderRefreshRequested(bool xiResetControls)
        {
            // While the page is on screen, controls are optionally reset, the bullets are
            // refreshed only when the header is inside its panel, and the panel is repainted. An
            // off-screen page only records that a refresh is due.
            if (this.Parent != null)
            {
                if (xiResetControls)
                {
                    ResetupControls();
                }

                if (usrHeader.Parent == pnlHeader)
                {
                    usrHeader.RefreshHeaderBulletsFromCache();
                }

                pnlHeader.Refresh();
            }
            else
            {
                //Not displayed, refresh the header when the page is next drawn
                mHeaderNeedsRefresh = true;
            }
        }

        protected void ProjectTitleChanged(object sender, EventArgs e)
        {
            // A project title change refreshes the header from its existing data. The title shown
            // there is the only part this page updates.
            if (usrHeader != null)
            {
                usrHeader.RefreshUIFromExistingData();
            }
        }

        private void FormatButton_Paint(object sender, PaintEventArgs e)
        {
            // The graphics modes are saved and restored afterwards so that antialiasing does not
            // leak into later painting on the same Graphics.
            SmoothingMode oldSmoothingMode = e.Graphics.SmoothingMode;
            PixelOffsetMode oldPixelOffsetMode = e.Graphics.PixelOffsetMode;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

            float width = ((Control)sender).Width;
            float height = ((Control)sender).Height;

            // Arrow shape drawn on the button
            GraphicsPath arrowPath = new GraphicsPath(
                new PointF[]
                {
                    new PointF(width * 3F / 14F, height * 2F / 14F),
                    new PointF(width * 11F / 14F, height * 6F / 14F),
                    new PointF(width * 11F / 14F, height * 7F / 14F),
                    new PointF(width * 3F / 14F, height * 12F / 14F),
                    new PointF(width * 6F / 14F, height * 6F / 14F),
                    new PointF(width * 6F / 14F, height * 7F / 14F)
                },
                new byte[] { 1, 1, 1, 1, 1, 1 });

            LinearGradientBrush backgroundBrush = new LinearGradientBrush(
                new Rectangle(0, 0, (int)width, (int)height),
                Color.White,
                SystemColors.ActiveCaption,
                90F,
                false);

            // The vertical gradient runs from white to the active caption colour, and the blend
            // reaches 80 percent of that colour a fifth of the way down.
            Blend blend = new Blend(3);
            blend.Factors = new float[] { 0.3F, 0.8F, 1F };
            blend.Positions = new float[] { 0F, 0.2F, 1F };
            backgroundBrush.Blend = blend;

            e.Graphics.FillRectangle(backgroundBrush, 0F, 0F, width, height);
            e.Graphics.DrawPath(new Pen(new SolidBrush(Color.White)), arrowPath);
            e.Graphics.FillPath(new SolidBrush(Color.White), arrowPath);

            e.Graphics.SmoothingMode = oldSmoothingMode;
            e.Graphics.PixelOffsetMode = oldPixelOffsetMode;
        }

        protected void HeaderSplitter_Paint(object sender, PaintEventArgs e)
        {
            Splitter splitter = sender as Splitter;
            if (splitter != null)
            {
                // Draws a one-pixel line along the splitter's top edge in the header splitter
                // colour, over its grid title background.
                e.Graphics.DrawLine(
                    new Pen(new SolidBrush(CustomSettings.Colours.HeaderSplitterBack), 1F),
                    0, 0, splitter.Width, 0);
            }
        }
        #endregion  

        #region WeakReference helper class

        /// <summary>
        /// Events subscribe to this small wrapper instead of the page, so they do not keep a
        /// discarded page reachable. Each handler forwards while Target is alive and otherwise
        /// removes itself from its sender.
        /// </summary>
        protected class WeakPageControlContainer : WeakReference
        {
            //Target is this
            public WeakPageControlContainer(PageControlBase xiTarget)
                : base(xiTarget)
            {

            }
            
            public void ResizeHandler(object sender, EventArgs e)
            {
                Trace.Write(eTraceLevel.NORMAL, "WeakPageControlContainer.ResizeHandler");
                PageControlBase target = this.Target as PageControlBase;

                if (target != null)
                {
                    // A live page without a parent ignores the resize. A collected page leads to
                    // this handler being removed from the static ResizeManager event.
                    if (target.Parent != null)
                    {
                        target.ResizeHandler(sender, e);
                    }
                }
                else
                {
                    ResizeManager.DataScreenResized -=
                        new ResizeManager.ResizeEventHandler(ResizeHandler);
                    Trace.Write(eTraceLevel.MEDIUM, "WeakPageControlContainer.ResizeHandler - remove handler");
                }
                Trace.Write(eTraceLevel.NORMAL, "WeakPageControlContainer.ResizeHandler exit");
            }

            public void ValueChangedHandler(object sender, ControlStateUpdatedInDataModelArgs e)
            {
                Trace.Write(eTraceLevel.NORMAL, "WeakPageControlContainer.PVCHandler");

                // The sender is treated as a ControlState when the page is gone, so the handler
                // can be removed from that state's ValueChanged event.
                GenericEventHandler<ControlState, ControlStateUpdatedInDataModelArgs>(
                    sender, e, 
                    (pcb, s, a) => pcb.ValueChangedHandler(s, a),
                    s =>
                        {
                            s.ValueChanged -= ValueChangedHandler;
                            Trace.Write(eTraceLevel.MEDIUM, "WeakPageControlContainer.PVCHandler remove");
                        });

                Trace.Write(eTraceLevel.NORMAL, "WeakPageControlContainer.PVCHandler exit");
            }

            public void ChangeEventHandler(object xiSender, ControlChangedEventArgs xiArgs)
            {
                Trace.Write(eTraceLevel.NORMAL, "WeakPageControlContainer.ChangeEventHandler");

                GenericEventHandler<TalraBexComplexControlBase, ControlChangedEventArgs>(
                xiSender, xiArgs,
                (pcb, s, a) => pcb.ChangeEventHandler(s, a),
                s => s.OnControlChanged -= ChangeEventHandler);

                Trace.Write(eTraceLevel.NORMAL, "WeakPageControlContainer.ChangeEventHandler exit");
            }

            public void CreateEventHandler(object xiSender, ControlItemCreatedEventArgs xiArgs)
            {
                Trace.Write(eTraceLevel.NORMAL, "WeakPageControlContainer.CreateEventHandler");

                GenericEventHandler<TalraBexComplexControlBase, ControlItemCreatedEventArgs > (
                    xiSender, xiArgs,
                    (pcb, s, a) => pcb.CreateEventHandler(s, a),
                    s=> s.OnControlItemCreated -= CreateEventHandler);                                 

                Trace.Write(eTraceLevel.NORMAL, "WeakPageControlContainer.CreateEventHandler exit");
            }

            public void ComplexEventHandler(object xiSender, ControlComplexEventArgs xiArgs)
            {
                Trace.Write(eTraceLevel.NORMAL, "WeakPageControlContainer.ComplexEventHandler");

                GenericEventHandler<TalraBexComplexControlBase, ControlComplexEventArgs>(
                    xiSender, xiArgs,
                    (pcb, s, a) => pcb.ComplexEventHandler(s, a),
                    s => s.OnControlComplexEvent -= ComplexEventHandler);                                 

                Trace.Write(eTraceLevel.NORMAL, "WeakPageControlContainer.ComplexEventHandler exit");
            }

            public void DestroyEventHandler(object xiSender, ControlDestroyedEventArgs xiArgs)
            {
                Trace.Write(eTraceLevel.NORMAL, "WeakPageControlContainer.DestroyEventHandler");
                
                    GenericEventHandler<TalraBexComplexControlBase, ControlDestroyedEventArgs>(
                        xiSender, xiArgs,
                        (pcb, s, a) => pcb.DestroyEventHandler(s, a),
                        s => s.OnControlDestroyed -= DestroyEventHandler);                                 

                Trace.Write(eTraceLevel.NORMAL, "WeakPageControlContainer.DestroyEventHandler exit");
            }

            public void BatchStartEventHandler(object xiSender, ControlBatchEventArgs xiArgs)
            {
                Trace.Write(eTraceLevel.NORMAL, "WeakPageControlContainer.BatchStartEventHandler");

                GenericEventHandler<TalraBexComplexControlBase, ControlBatchEventArgs>(
                    xiSender, xiArgs,
                    (pcb, s, a) => pcb.BatchStartEventHandler(s, a),
                    s => s.OnControlBatchStart -= BatchStartEventHandler);                                 

                Trace.Write(eTraceLevel.NORMAL, "WeakPageControlContainer.BatchStartEventHandler exit");
            }

            public void BatchEndEventHandler(object xiSender, ControlBatchEventArgs xiArgs)
            {
                Trace.Write(eTraceLevel.NORMAL, "WeakPageControlContainer.BatchEndEventHandler");

                GenericEventHandler<TalraBexComplexControlBase, ControlBatchEventArgs>(
                    xiSender, xiArgs,
                    (pcb, s, a) => pcb.BatchEndEventHandler(s, a),
                    s => s.OnControlBatchEnd -= BatchEndEventHandler);                                 

                Trace.Write(eTraceLevel.NORMAL, "WeakPageControlContainer.BatchEndEventHandler exit");
            }

            public void OnRequestUDSOSave(object xiSender, EventArgs xiArgs)
            {
                Trace.Write(eTraceLevel.NORMAL, "WeakPageControlContainer.OnRequestUDSOSave");

                // Raises the page's public event directly with the original sender, bypassing
                // SaveUDSORequestedHandler, which would report the page as the sender. The Apply
                // and Import handlers below do the same.
                GenericEventHandler<TalraBexComplexControlBase, EventArgs>(
                       xiSender, xiArgs,
                       (pcb, s, a) => pcb.OnRequestUDSOSave(s, a),
                       s => s.OnRequestUDSOSave -= OnRequestUDSOSave);                                 

                Trace.Write(eTraceLevel.NORMAL, "WeakPageControlContainer.OnRequestUDSOSave exit");
            }

            public void OnRequestUDSOApply(object xiSender, EventArgs xiArgs)
            {
                Trace.Write(eTraceLevel.NORMAL, "WeakPageControlContainer.OnRequestUDSOApply");
                
                GenericEventHandler<TalraBexComplexControlBase, EventArgs>(
                   xiSender, xiArgs,
                   (pcb, s, a) => pcb.OnRequestUDSOApply(s, a),
                   s => s.OnRequestUDSOApply -= OnRequestUDSOApply);     

                Trace.Write(eTraceLevel.NORMAL, "WeakPageControlContainer.OnRequestUDSOApply exit");
            }

            public void OnRequestUDSOImport(object xiSender, UDSOImportRequestArgs xiArgs)
            {
                Trace.Write(eTraceLevel.NORMAL, "WeakPageControlContainer.OnRequestUDSOImport");

                GenericEventHandler<TalraBexComplexControlBase, UDSOImportRequestArgs>(
                   xiSender, xiArgs,
                   (pcb, s, a) => pcb.OnRequestUDSOImport(s, a),
                   s => s.OnRequestUDSOImport -= OnRequestUDSOImport);

                Trace.Write(eTraceLevel.NORMAL, "WeakPageControlContainer.OnRequestUDSOImport exit");
            }

            public void ViewChangeRequestedHandler(object xiSender, ViewChangeEventArgs xiArgs)
            {
                Trace.Write(eTraceLevel.NORMAL, "WeakPageControlContainer.ViewChangeRequestedHandler");

                GenericEventHandler<TalraBexComplexControlBase, ViewChangeEventArgs>( 
                   xiSender, xiArgs,
                   (pcb, s, a) => pcb.ViewChangeRequestedHandler(s, a),
                   s => s.OnViewChangeRequested -= ViewChangeRequestedHandler);                

                Trace.Write(eTraceLevel.NORMAL, "WeakPageControlContainer.ViewChangeRequestedHandler exit");
            }

            public void OnHeaderLayoutChangedHandler(object xiSender, 
                HeaderBaseStateEventArgs xiArgs)
            {
                Trace.Write(eTraceLevel.NORMAL, "WeakPageControlContainer.OnHeaderLayoutChangedHandler");

                // Header-only events use PageHeader as the sender type, so once the page is gone
                // they can be removed from the header's own events.
                GenericEventHandler<PageHeader, HeaderBaseStateEventArgs>( 
                    xiSender, xiArgs,
                    (pcb, s, a) => pcb.OnHeaderLayoutChangedHandler(s, a),
                    s => s.OnHeaderLayoutChanged -= OnHeaderLayoutChangedHandler);                

                Trace.Write(eTraceLevel.NORMAL, "WeakPageControlContainer.OnHeaderLayoutChangedHandler exit");
            }

            public void OnBulletControlRightClicked(object xiSender, EventArgs xiArgs)
            {
                Trace.Write(eTraceLevel.NORMAL, "WeakPageControlContainer.OnBulletControlRightClicked");

                GenericEventHandler<PageHeader, EventArgs>(
                    xiSender, xiArgs,
                    (pcb, s, a) => pcb.OnBulletControlRightClicked(s, a),
                    s => s.OnBulletControlRightClicked -= OnBulletControlRightClicked);
                
                Trace.Write(eTraceLevel.NORMAL, "WeakPageControlContainer.OnBulletControlRightClicked exit");
            }

            public void StateChangedEventHandler(object xiSender,
                ControlStateChangedEventArgs xiArgs)
            {
                Trace.Write(eTraceLevel.NORMAL, "WeakPageControlContainer.StateChangedEventHandler");

                GenericEventHandler<TalraBexComplexControlBase, ControlStateChangedEventArgs>(
                    xiSender, xiArgs,
                    (pcb, s, a) => pcb.StateChangedEventHandler(s, a),
                    s => s.OnControlStateChanged -= StateChangedEventHandler);                

                Trace.Write(eTraceLevel.NORMAL, "WeakPageControlContainer.StateChangedEventHandler exit");
            }

            public void splHeader_SplitterMoved(object xiSender, SplitterEventArgs xiArgs)
            {
                Trace.Write(eTraceLevel.NORMAL, "WeakPageControlContainer.splHeader_SplitterMoved");

                // The splitter itself is the sender, so once the page is gone the handler is
                // removed from its SplitterMoved event.
                GenericEventHandler<Splitter, SplitterEventArgs>(
                    xiSender, xiArgs,
                    (pcb, s, a) => pcb.splHeader_SplitterMoved(s, a),
                    s => s.SplitterMoved -= splHeader_SplitterMoved);

                Trace.Write(eTraceLevel.NORMAL, "WeakPageControlContainer.splHeader_SplitterMoved exit");
            }

            public void HeaderRefreshRequestedHandler(object xiSender, EventArgs xiArgs)
            {
                // Forwards only the refresh and ignores the sender. Once the page has been
                // collected, the empty action leaves this handler attached and it does nothing.
                GenericEventHandler<object, EventArgs>(
                    xiSender, xiArgs,
                    (pcb, s, a) => pcb.HeaderRefreshRequested(false),
                    s => { });
            }

            public void FocusMoveNextHandler(object xiSender, EventArgs xiArgs)
            {
                // Focus move events are passed to the page's hooks while it is alive. After that
                // they are removed from the sending complex control.
                GenericEventHandler<TalraBexComplexControlBase, EventArgs>(
                   xiSender, xiArgs,
                   (pcb, s, a) => pcb.FocusMoveNextHandler(s, a),
                   s => s.OnFocusMoveNext -= FocusMoveNextHandler);
            }

            public void FocusMovePreviousHandler(object xiSender, EventArgs xiArgs)
            {
                GenericEventHandler<TalraBexComplexControlBase, EventArgs>(
                   xiSender, xiArgs,
                   (pcb, s, a) => pcb.FocusMovePreviousHandler(s, a),
                   s => s.OnFocusMovePrevious -= FocusMovePreviousHandler);
            }

            private void GenericEventHandler<SenderType, EventArgsType>(
                object xiSender,
                EventArgsType xiArgs,
                Action<PageControlBase, object, EventArgsType> xiPageControlBaseAction,
                Action<SenderType> xiOtherAction) where SenderType : class
            {
                //Ensure target is still alive
                var target = Target as PageControlBase;

                //If the target is still alive, call the method
                if (target != null)
                {
                    // The page is taken from Target once into a local, so the weak reference is
                    // read only once for both the check and the call.
                    xiPageControlBaseAction(target, xiSender, xiArgs);
                }
                else
                {
                    //Otherwise ensure that the delegate that received
                    var castSender = xiSender as SenderType;
                    // A sender that is null or not of SenderType is left alone, so the handler
                    // stays attached to it.
                    if (castSender != null)
                    {
                        xiOtherAction(castSender);
                    }
                }
            }
        }

        #endregion

        #region IBitmapBuffer Members
        
        /// <summary>
        /// Gives TiledBitmapPanel the page's own Location through IBitmapBuffer, alongside the Size
        /// below.
        /// </summary>
        Point ControlLib.TiledBitmapPanel.IBitmapBuffer.Location
        
        {
            get { return Location; }
        }

        /// <summary>
        /// Gives TiledBitmapPanel the page's own Size through IBitmapBuffer. CreateBitmap allocates
        /// its buffer at this size.
        /// </summary>
        Size ControlLib.TiledBitmapPanel.IBitmapBuffer.Size
        {
            get { return Size; }
        }

        #endregion
    }
}
