/*
 * Runs a project page header: a title panel with a title text box and a shared status/performance
 * control, above a bullet panel with one bullet box per selected bullet type. A static cache holds
 * one header per view type, which gets its control state only when it is first created.
 * UpdateControlState drives the layout: it sizes the control, creates any missing bullet boxes,
 * calls the base, resizes the panels, then rebuilds the title and bullet panels only when their
 * selection has changed. Edits to the title, status and performance are raised as
 * ControlChangedEventArgs that map a Project PropertyInfo to its new value. TidyUp detaches the
 * child controls and unsubscribes from ProjectBulletHelper. The nested HeaderPanel paints a scaled
 * copy of a header and moves the real header into itself when the mouse enters.
 */
#region Using Directives

using TalraBex.ConfigLibrary;
using System;
using System.Drawing;
using System.Windows.Forms;
using TalraBex.Utils.Trace;
using TalraBex.Controller;
using static TalraBex.DataModel.BulletHelper;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.UIState;
using TalraBex.Language;
using TalraBex.ResizeLib;
using TalraBex.Common;
using TalraBex.ControlLib.Events;
using System.Collections;
using System.ComponentModel;
using TalraBex.DataModel.Comparers;
using TalraBex.DataModel;
using TalraBex.ControlLib.BulletBox;

#endregion Using Directives

namespace TalraBex.ControlLib.Header
{
  /// <summary>
  /// Header control for one page view. Instances are meant to come from GetPageHeaderControl, so
  /// that each view type shares one header.
  /// </summary>
  public class PageHeader : HeaderBase
  {
    #region Methods

    /// <summary>
    /// Cache of headers keyed by eViewType. Every read and write locks SyncRoot. The Hashtable
    /// indexer returns null for a key that is not present, which RemoveHeaderFromCache relies on.
    /// </summary>
    private static Hashtable mHeaders = new Hashtable();

    private System.ComponentModel.Container components;
    /// <summary>
    /// Created in CreateTitleControls. ControlFromTitleEnum maps both the Status and the
    /// Performance title types to mTitleStatusControl, so one instance serves both.
    /// </summary>
    protected TalraBex.ControlLib.Title.TitleControl mTitleControl;
    protected TalraBex.ControlLib.Title.TitleStatusControl mTitleStatusControl;
    /// <summary>
    /// Set to true by BindData and never reset in this class, so it reports whether data has been
    /// bound at least once.
    /// </summary>
    protected bool mInitialised;

    #region Constructor

    public PageHeader(FormatDialogueDisplay xiDialogueDisplay)
      : base(xiDialogueDisplay)
    {
      Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: PageHeader.PageHeader()");

      InitializeComponent();

      // Overrides the Window colour that InitializeComponent has just set, so this line must stay
      // after that call.
      BackColor = CustomSettings.Colours.Title;

      // Double buffering, user painting and painting only in WM_PAINT together stop the header
      // flickering when it is redrawn or reparented.
      SetStyle(ControlStyles.DoubleBuffer, true);
      SetStyle(ControlStyles.UserPaint, true);
      SetStyle(ControlStyles.AllPaintingInWmPaint, true);

      // Instantiate the class member 'delegate' field with a reference to a handler method.
      mProjectBulletChangedHandler = new ProjectBulletsChangedHandler(ProjectBulletsChanged);
      // Register this HeaderBase object to receive events from the ProjectBulletHelper class.
      ProjectBulletHelper.ProjectBulletsChanged += mProjectBulletChangedHandler;

      Trace.Write(eTraceLevel.METHOD_ENTRY, "Exit: PageHeader.PageHeader()");
    }

    /// <summary>
    /// The finalizer runs Dispose(false), so other managed controls are not touched from the
    /// finalizer thread.
    /// </summary>
    ~PageHeader()
    {
      // Conform to disposing pattern
      Dispose(false);
    }

    /// <summary>
    /// Get the correct Control by type - if it does not exist, create it - a one to one mapping between view type and control instance.
    /// Only a newly created control is given the control state passed in.
    /// </summary>
    public static PageHeader GetPageHeaderControl(eViewType xiView, ControlState xiState, FormatDialogueDisplay xiDialogueCallback)
    {
      // Creation and insertion happen under a single lock, so concurrent callers for the same view
      // cannot build two headers.
      lock (mHeaders.SyncRoot)
      {
        if (!mHeaders.ContainsKey(xiView))
        {
          // Only a new header receives xiState and xiDialogueCallback. For example, a second call
          // for the same view with a different state gets the first header back with its old state
          // unchanged.
          PageHeader header = new PageHeader(xiDialogueCallback);
          header.UpdateControlState(xiState);
          // Adds the new header only if the key is still absent, so an existing entry is never
          // replaced.
          if (!mHeaders.ContainsKey(xiView))
          {
            mHeaders.Add(xiView, header);
          }
        }

        // The cast with "as" returns null only if something other than a PageHeader were stored
        // under the key.
        return mHeaders[xiView] as PageHeader;
      }
    }

    /// <summary>
    /// Detaches and uncaches the header for a view without disposing it. An unknown key gives a
    /// null lookup, which skips the tidy-up, and Remove then does nothing.
    /// </summary>
    public static void RemoveHeaderFromCache(eViewType xiViewType)
    {
      lock (mHeaders.SyncRoot)
      {
        PageHeader ph = (PageHeader)mHeaders[xiViewType];

        if (ph != null)
        {
          // TidyUp runs first so that child controls and the static bullet subscription are
          // released before the header leaves its parent.
          ph.TidyUp();
          ph.Parent = null;
        }
        mHeaders.Remove(xiViewType);
      }
    }

    /// <summary>
    /// Repaints after every reparent, for example when HeaderPanel moves the header into itself.
    /// </summary>
    protected override void OnParentChanged(EventArgs e)
    {
      base.OnParentChanged(e);
      Invalidate();
    }

    /// <summary>
    /// Create the TitleControl, TitleStatusControl controls.
    /// </summary>
    protected override void CreateTitleControls()
    {
      Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: PageHeader.CreateTitleControls()");

      mTitleControl = new TalraBex.ControlLib.Title.TitleControl();
      mTitleStatusControl = new TalraBex.ControlLib.Title.TitleStatusControl();

      mTitleControl.TextBoxText = Interface.Instance.CurrentProject.Title;
      // TextChanged sends the title on each edit, and OnTextCommitted sends it again when entry is
      // finished, then moves focus on to the status control.
      mTitleControl.TextChanged += Title_TextChanged;
      mTitleControl.OnTextCommitted += CommitTitleText;

      mTitleStatusControl.OnStatusChanged += new TalraBex.ControlLib.Title.TitleStatusControl.StatusChanged(mTitleStatusControl_OnStatusChanged);
      mTitleStatusControl.OnPerformanceChanged += new TalraBex.ControlLib.Title.TitleStatusControl.PerformanceChanged(mTitleStatusControl_OnPerformanceChanged);

      Trace.Write(eTraceLevel.METHOD_ENTRY, "Exit: PageHeader.CreateTitleControls()");
    }

    #endregion Constructor

    #region Properties

    /// <summary>
    /// Is null when no state has been set or when the base state is not a PageHeaderControlState.
    /// </summary>
    public PageHeaderControlState ControlState
    {
      get { return base.ControlState as PageHeaderControlState; }
    }

    /// <summary>
    /// Create the BulletBoxControl controls for the selected bullet types that do not have one yet.
    /// </summary>
    protected override void CreateBulletBoxControls()
    {
      Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: PageHeader.CreateBulletBoxControls()");

      Trace.Write(eTraceLevel.METHOD_ENTRY_DETAILED, "Create the BulletBoxControls which may be displayed in the header (in CreateBulletBoxControls)");

      ArrayList bulletTypes = new ArrayList();

      if (ControlState == null)
      {
        return;
      }

      // Gathers the bullet type of each selected item, in selection order.
      foreach (BulletSelectionItem bsi in ControlState.BulletSelection)
      {
        bulletTypes.Add(bsi.BulletType);
      }

      foreach (BulletBoxControl bbc in mBulletBoxControls.Values)
      {
        // ArrayList.Remove drops only the first match, so a type selected twice would still be
        // left in the list once.
        if (bulletTypes.Contains(bbc.BulletType))
          bulletTypes.Remove(bbc.BulletType);
      }

      foreach (eBulletType eBulletType in bulletTypes)
      {
        CreateBulletBox(eBulletType);
      }
      // Binds only when a box was created. BindData calls UpdateControlState, which calls this
      // method again; on that pass every type already has a box, the list is empty and the
      // recursion stops, although the layout steps run once inside the nested call as well.
      if (bulletTypes.Count > 0)
        BindData(new FilterableCollection());
    }

    #endregion Properties

    /// <summary>
    /// Reloads the localised title of each bullet box now in the bullet panel. Boxes held in
    /// mBulletBoxControls but not placed in the panel keep their old text.
    /// </summary>
    public override void RefreshBulletBoxText()
    {
      Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: PageHeader.RefreshBulletBoxText()");

      BulletBoxControl bbc;

      foreach (Control control in mBulletPanel.Controls)
      {
        bbc = control as BulletBoxControl;
        if (bbc != null)
        {
          // A type with no case here keeps its current title text, but SetUpTitle still runs for
          // it.
          switch (bbc.BulletType)
          {
            case eBulletType.Deliverable:
              bbc.TitleText = StringCache.Instance.GetString("ProjectDeliverablesText");
              break;
            case eBulletType.KeyIssue:
              bbc.TitleText = StringCache.Instance.GetString("ProjectIssuesText");
              break;
            case eBulletType.Objective:
              bbc.TitleText = StringCache.Instance.GetString("ProjectObjectivesText");
              break;
            case eBulletType.SuccessMetric:
              bbc.TitleText = StringCache.Instance.GetString("ProjectSuccessMeticsText");
              break;
            case eBulletType.Budget:
              bbc.TitleText = StringCache.Instance.GetString("ProjectBudgetText");
              break;
            case eBulletType.FreeTextPageBullet:
              bbc.TitleText = StringCache.Instance.GetString("ProjectFreeText");
              break;
            case eBulletType.ScopeIn:
              bbc.TitleText = StringCache.Instance.GetString("ProjectScopeInText");
              break;
            case eBulletType.ScopeOutOfBullet:
              bbc.TitleText = StringCache.Instance.GetString("ProjectScopeOutText");
              break;
          }
          bbc.SetUpTitle();
        }
      }
      Trace.Write(eTraceLevel.METHOD_ENTRY, "Exit : PageHeader.RefreshBulletBoxText()");
    }

    /// <summary>
    /// We use a different mechanism for setting the active controle on the header - because there is only ever one.
    /// </summary>
    protected override void SetActiveControlType()
    {
      // The header uses a single fixed control type instead of a per-instance value.
      Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: PageHeader.SetActiveControlType()");
      ApplicationStateManager.Instance.ActiveControl = eControlType.PageHeaderControl;
      Trace.Write(eTraceLevel.METHOD_ENTRY, "Exit: PageHeader.SetActiveControlType()");
    }

    #region Overrides

    /// <summary>
    /// Is the mousewheel permitted while in this control.
    /// </summary>
    public override bool MouseWheelPermitted
    {
      // Returns false only while focus is inside the status control, for example in one of its
      // combo boxes, and true in every other case, including before the status control exists.
      get
      {
        if (mTitleStatusControl != null)
        {
          if (mTitleStatusControl.ContainsFocus)
          {
            return false;
          }
        }

        return true;
      }
    }

    /// <summary>
    /// Detaches the title controls and every child of the bullet panel, releases bullet data and
    /// unsubscribes from ProjectBulletHelper. This lets the header be reused or dropped from the
    /// cache.
    /// </summary>
    public override void TidyUp()
    {
      base.TidyUp();

      if (mTitleControl != null && mTitleControl.Parent != null)
      {
        // Moves focus to the main form before removing a control that holds it, so focus is left
        // on a control that is still on the form.
        if (mTitleControl.ContainsFocus)
        {
          ApplicationStateManager.Instance.MainForm.Focus();
        }
        mTitleControl.Parent.Controls.Remove(mTitleControl);
      }
      if (mTitleStatusControl != null && mTitleStatusControl.Parent != null)
      {
        if (mTitleStatusControl.ContainsFocus)
        {
          ApplicationStateManager.Instance.MainForm.Focus();
        }
        mTitleStatusControl.Parent.Controls.Remove(mTitleStatusControl);
      }

      // Iterates over a copy, because removing items from mBulletPanel.Controls while enumerating
      // that same collection would break the enumeration.
      foreach (Control c in new ArrayList(mBulletPanel.Controls))
      {
        //important to clear down the datasources for memory management.
        if (c is BulletBoxControl)
        {
          ((BulletBoxControl) c).ClearBulletData();
        }

        if (c.ContainsFocus)
        {
          ApplicationStateManager.Instance.MainForm.Focus();
        }

        mBulletPanel.Controls.Remove(c);
      }

      // Removes the same delegate instance the constructor added. While it is subscribed, the
      // static event keeps a reference to this header.
      ProjectBulletHelper.ProjectBulletsChanged -= mProjectBulletChangedHandler;

      // Clearing the previous selection forces the next SetupBulletBoxControls call to rebuild the
      // bullet panel.
      mPreviousBulletItems = null;
    }

    /// <summary>
    /// Where it all starts, setup the panel for this ControlState.
    /// </summary>
    public override void UpdateControlState(ControlState xiState)
    {
      Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: PageHeader.UpdateControlState()");

      Trace.Write(eTraceLevel.METHOD_ENTRY_DETAILED, "Cast the ControlState object passed in as a PageHeaderControlStateObject (in UpdateControlState)");

      // A null state or one of another type leaves the current state in place.
      PageHeaderControlState pageHeaderControlState = xiState as PageHeaderControlState;

      if (pageHeaderControlState != mControlState && pageHeaderControlState != null)
      {
        mControlState = pageHeaderControlState;
      }

      // Layout runs only when the argument is itself a PageHeaderControlState. For any other
      // argument only the slide size below is recorded.
      if (ControlState != null && pageHeaderControlState != null)
      {
        SizeControlFromState();
        // Boxes must exist before the base update and before SetupBulletBoxControls places them.
        CreateBulletBoxControls();

        Trace.Write(eTraceLevel.METHOD_ENTRY_DETAILED, "Call the base method (in UpdateControlState)");

        base.UpdateControlState(xiState);

        Trace.Write(eTraceLevel.METHOD_ENTRY_DETAILED, "Resize the title and bullet Panels (in UpdateControlState)");

        // The panels are resized before the setup calls because both read mTitlePanel and
        // mBulletPanel sizes when they size their children.
        ResizePanels(pageHeaderControlState.TitleHeightRatio);

        Trace.Write(eTraceLevel.METHOD_ENTRY_DETAILED, "Setup the controls in the title Panel (in SetupControlState)");

        SetupTitleControls(pageHeaderControlState.TitleSelection);

        Trace.Write(eTraceLevel.METHOD_ENTRY_DETAILED, "Setup the controls in the bullet Panel (in SetupControlState)");

        SetupBulletBoxControls();
      }

      // Recorded after SetupTitleControls, so that call still compares against the previous slide
      // size when it decides whether to rescale.
      mLastSlideSize = ResizeManager.SlideSize;
    }

    public override ControlFormatButtonInfo[] FormatButtons
    {
      get
      {
        int offset = 0;//Headers dont have a margin as they might move between LH/RH

        // The offset is zero, so the height comes from ResizeManager scaling an empty size.
        int height = (int)ResizeManager.GetSize(new SizeF(offset, offset)).Height;
        ControlFormatButtonInfo cfbi = new ControlFormatButtonInfo(PageHeaderFormatButton_Click, height, 0);
        return new ControlFormatButtonInfo[] { cfbi };
      }
    }

    private void PageHeaderFormatButton_Click(object sender, EventArgs e)
    {
      // Opens the page-header format dialogue with this header's page number and its current
      // control state.
      FormatDialogue.Invoke(mPageNumber, this, eDialogue.PageHeaderFormatDialogue, mControlState);
    }

    /// <summary>
    /// xiMousePosition is in screen coordinates. PointToClient converts it into header coordinates
    /// to test the panels, and into each panel's coordinates to test that panel's children. Items
    /// come out in this order: cut, copy, any copy-bullets items, paste, delete, format text, move,
    /// clear, format header, then the base items.
    /// </summary>
    public override ContextMenuItem[] GetContextMenuItemsFromPosition(Point xiMousePosition)
    {
      ArrayList menuOptions = new ArrayList();

      //cut
      menuOptions.Add(new ContextMenuItem("ContextMenuCut", eMenuEnabledType.DependsOnState));
      //copy
      menuOptions.Add(new ContextMenuItem("ContextMenuCopy", eMenuEnabledType.DependsOnState));

      // These three start disabled and are enabled below only for a matching position.
      ContextMenuItem formatBulletTextItem = new ContextMenuItem("ContextMenuFormatBulletTextIdentifier", eMenuEnabledType.False);
      ContextMenuItem moveItem = new ContextMenuItem("ContextMenuMoveItem", eMenuEnabledType.False);
      ContextMenuItem clearBoxMenuItem = new ContextMenuItem("ContextMenuClearBulletBoxIndentifier", eMenuEnabledType.False);

      ContextMenuItem copyBulletBoxMenuItem;

      if (mBulletPanel.Bounds.Contains(PointToClient(xiMousePosition)))
      {
        foreach (Control c in mBulletPanel.Controls)
        {
          if (c is BulletBoxControl)
          {
            if (c.Bounds.Contains(mBulletPanel.PointToClient(xiMousePosition)))
            {
              // A non-null first bullet means the box holds at least one bullet, which is what
              // enables format, move and clear.
              if (((BulletBoxControl)c).GetBullet(0) != null)
              {
                formatBulletTextItem.MenuEnabledType = eMenuEnabledType.True;
                moveItem.MenuEnabledType = eMenuEnabledType.True;
                clearBoxMenuItem.MenuEnabledType = eMenuEnabledType.True;
              }

              // Added whenever the pointer is over a bullet box, even an empty one, and always
              // enabled.
              copyBulletBoxMenuItem = new ContextMenuItem("ContextMenuCopyBullets", eMenuEnabledType.False);
              menuOptions.Add(copyBulletBoxMenuItem);
              copyBulletBoxMenuItem.MenuEnabledType = eMenuEnabledType.True;
            }
          }
        }
      }
      else if (mTitlePanel.Bounds.Contains(PointToClient(xiMousePosition)))
      {
        foreach (Control c in mTitlePanel.Controls)
        {
          if (c is TalraBex.ControlLib.Title.TitleControl)
          {
            if (c.Bounds.Contains(mTitlePanel.PointToClient(xiMousePosition)))
            {
              // Over the title, only the format text item is enabled. Move and clear stay
              // disabled.
              formatBulletTextItem.MenuEnabledType = eMenuEnabledType.True;
              break;
            }
          }
        }
      }
      //paste
      menuOptions.Add(new ContextMenuItem("ContextMenuPaste", eMenuEnabledType.DependsOnState));
      //delete
      menuOptions.Add(new ContextMenuItem("ContextMenuDelete", eMenuEnabledType.DependsOnState));

      menuOptions.Add(formatBulletTextItem);
      menuOptions.Add(moveItem);
      menuOptions.Add(clearBoxMenuItem);
      menuOptions.Add(new ContextMenuItem("ContextMenuFormatHeaderDialogue", eMenuEnabledType.True));
      menuOptions.AddRange(base.GetContextMenuItemsFromPosition(xiMousePosition));

      return (ContextMenuItem[])menuOptions.ToArray(typeof(ContextMenuItem));
    }

    /// <summary>
    /// Get the type of control for identification purposes.
    /// </summary>
    public override eControlType ControlType
    {
      get
      {
        Trace.Write(eTraceLevel.PROPERTY_ACCESS, "Get the property ControlType");

        return eControlType.PageHeaderControl;
      }
    }

    public bool Initialised
    {
      get { return mInitialised; }
    }

    /// <summary>
    /// Just a utility method to setup any controls in the title Panel.
    /// </summary>
    protected override void SetupTitleControls(ArrayList xiSelection)
    {
      Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: PageHeader.SetupTitleControls()");

      bool forceSetupOfControls = false;
      // A rebuild is forced when there is no previous selection, when the count differs, or when
      // any new item is not found in the previous list by Contains. For example, a previous
      // selection of Title and Status against a new one of Title and Performance forces a rebuild.
      if (mTitleSelectionItems != null)
      {
        if (mTitleSelectionItems.Count == xiSelection.Count)
        {
          foreach (TitleSelectionItem si in xiSelection)
          {
            if (!mTitleSelectionItems.Contains(si))
            {
              forceSetupOfControls = true;
            }
          }
        }
        else
        {
          forceSetupOfControls = true;
        }
      }
      else
      {
        forceSetupOfControls = true;
      }

      bool slideSizeChanged = false;
      if (!mLastSlideSize.Equals(ResizeManager.SlideSize))
      {
        slideSizeChanged = true;
      }
      // Stored after the comparison above, so the next call compares against this selection.
      mTitleSelectionItems = xiSelection;

      PageHeaderControlState phcs = mControlState as PageHeaderControlState;

      if (phcs != null)
      {
        foreach (TitleSelectionItem tsi in xiSelection)
        {
          // Removing before adding keeps exactly one subscription, however often this method runs
          // with the same items.
          tsi.ValueChanged -= mWeakContainer.ControlStateHandler;
          tsi.ValueChanged += mWeakContainer.ControlStateHandler;
        }

        String fontName = CustomSettings.Font.DefaultFontName;
        float fontSize = phcs.TitleLabelFontSize;
        float statusLabelFontSize = phcs.StatusFontSize;
        // Fonts are rebuilt from the state's font sizes on every call, so a size change takes
        // effect without a rebuild.
        mTitleControl.LabelFont = new System.Drawing.Font(fontName, fontSize, FontHelper.Style(fontName, FontStyle.Bold));
        mTitleControl.ForeColor = CustomSettings.Colours.DefaultItemText;
        mTitleControl.TabIndex = 0;

        mTitleStatusControl.StatusLabelFont = new System.Drawing.Font(fontName, statusLabelFontSize, FontHelper.Style(fontName, FontStyle.Bold));
        mTitleStatusControl.TabIndex = 1;
        //Font for the combo boxes
        mTitleStatusControl.StatusComboBoxFont = new System.Drawing.Font(fontName, statusLabelFontSize, FontHelper.Style(fontName, FontStyle.Regular));
      }

      if (forceSetupOfControls)
      {
        if (mTitlePanel.ContainsFocus)
        {
          ApplicationStateManager.Instance.MainForm.Focus();
        }

        mTitlePanel.Controls.Clear();

        Trace.Write(eTraceLevel.METHOD_ENTRY_DETAILED, "Copy and reverse the ArrayList (in SetupTitleControls)");
        // Reversed so the last selected item is added first and docked with Fill, and the earlier
        // items then dock Left. For a selection of Title, Status and Performance, Performance
        // fills, Status maps to the same control and is skipped as already added, and Title is
        // docked Left.
        Object[] selectedControls = xiSelection.ToArray();
        Array.Reverse(selectedControls);

        Trace.Write(eTraceLevel.METHOD_ENTRY_DETAILED, "Cycle through each TitleSelectionItem resizing and adding the corresponding TitleControl to the title Panel controls collection(in SetupTitleControls)");

        // SuspendLayout is called once before the loop and ResumeLayout once at the end.
        this.SuspendLayout();

        foreach (TitleSelectionItem tsi in selectedControls)
        {

          //get a control instance per control type.
          TalraBex.ControlLib.Title.TitleControlBase titleControl = ControlFromTitleEnum(tsi.TitleItemType);
          if (titleControl != null)
          {
            // Skips a control already placed, which happens when both Status and Performance are
            // selected, since they share one control.
            if (!mTitlePanel.Controls.Contains(titleControl))
            {
              // Index 0 of the reversed array is the last selected item, which fills the space
              // left over by the other items.
              if (Array.IndexOf(selectedControls, tsi) == 0)
              {
                titleControl.Dock = DockStyle.Fill;
                titleControl.Height = mTitlePanel.Height;
                mTitlePanel.Controls.Add(titleControl);

                titleControl.RefreshFromData();
              }
              else
              {
                titleControl.Height = mTitlePanel.Height;
                // For example, a 800-pixel panel with a width ratio of 0.6 gives a 480-pixel
                // control.
                titleControl.Width = (int)(mTitlePanel.Width * tsi.TitleItemWidthRatio);
                titleControl.Dock = DockStyle.Left;

                mTitleSplitter = new Splitter();
                mTitleSplitter.Dock = DockStyle.Left;
                // The zero-width, disabled splitter in the title colour separates the docked
                // controls without offering a drag handle. mTitleSplitter keeps only the last one
                // created.
                mTitleSplitter.Width = 0;
                mTitleSplitter.BackColor = CustomSettings.Colours.Title;
                mTitleSplitter.ForeColor = CustomSettings.Colours.Title;
                mTitleSplitter.Enabled = false;
                mTitlePanel.Controls.Add(mTitleSplitter);
                mTitlePanel.Controls.Add(titleControl);

                titleControl.RefreshFromData();
              }
            }
          }
        }

        // The divider is shown only when at least one title item is selected.
        if (mTitleSelectionItems.Count > 0)
        {
          mDivider.BorderStyle = BorderStyle.FixedSingle;
          mDivider.Height = 1;
          mDivider.Width = mTitlePanel.Width;
          mDivider.Left = 0;
          mDivider.Visible = true;
          mDivider.Enabled = false;
        }
        else
        {
          mDivider.Visible = false;
        }

        if (mTitleControl != null)
        {
          mTitleControl.ForeColor = CustomSettings.Colours.DefaultItemText;
        }
      }
      else if (slideSizeChanged)
      {
        // Scales every title child by the ratio of the new slide width to the old one, and applies
        // that same ratio to height and top as well. For example, going from 1000 to 1200 gives
        // 1.2, so a 400×30 control at left 100 becomes 480×36 at left 120.
        Size oldSize = mLastSlideSize;
        Size newSize = ResizeManager.SlideSize;

        double widthRatio = (double)newSize.Width / (double)oldSize.Width;

        foreach (Control c in mTitlePanel.Controls)
        {
          c.Size = new Size((int)(c.Size.Width * widthRatio), (int)(c.Size.Height * widthRatio));
          c.Left = (int)(c.Left * widthRatio);
          c.Top = (int)(c.Top * widthRatio);
        }
      }

      // Runs on every call, so the status control re-lays out its parts after any font or size
      // change.
      mTitleStatusControl.DetermineLayout();

      this.ResumeLayout();

      Trace.Write(eTraceLevel.METHOD_ENTRY, "Exit: PageHeader.SetupTitleControls()");
    }

    /// <summary>
    /// Just a utility method to setup any controls in the bullet Panel.
    /// </summary>
    protected override void SetupBulletBoxControls()
    {
      Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: PageHeader.SetupBulletBoxControls()");

      PageHeaderControlState state = mControlState as PageHeaderControlState;

      if (state != null)
      {
        BulletSelectionItem[] selectedControls = state.BulletSelection;
        bool showBrilanixs = state.ShowBrilanixs;

        bool forceSetupOfControls = false;

        // Items are compared by reference and position, so a reordered or replaced item forces a
        // rebuild, and a changed brilanix setting also forces one.
        if (mPreviousBulletItems != null && mPreviousBulletItems.Length == selectedControls.Length)
        {
          // Stops at the first position whose item differs.
          for (int i = 0; i <= selectedControls.Length - 1; i++)
          {
            if (mPreviousBulletItems.GetValue(i) != selectedControls.GetValue(i))
            {
              forceSetupOfControls = true;
              break;
            }
          }
        }
        else
        {
          forceSetupOfControls = true;
        }

        if (showBrilanixs != mPreviousShowBrilanixs)
        {
          forceSetupOfControls = true;
        }

        Trace.Write(eTraceLevel.METHOD_ENTRY_DETAILED, "Cycle through each BulletSelectionItem resizing and adding the corresponding control to the bullet Panel's control collection (in SetupBulletBoxControls)");

        if (forceSetupOfControls)
        {
          if (mBulletPanel.ContainsFocus)
          {
            ApplicationStateManager.Instance.MainForm.Focus();
          }

          // Events are suppressed on every box before the panel is cleared, and re-enabled only on
          // the boxes that are added back.
          foreach (Control c in mBulletPanel.Controls)
          {
            //ignore events on the bullet box control while we are cycling through them all resizing.
            if (c is BulletBoxControl)
            {
              ((BulletBoxControl) c).IgnoreEvents = true;
            }
          }

          mBulletPanel.Controls.Clear();

          //reverse loop so that the splitters get added from the right.
          for (int i = selectedControls.Length - 1; i >= 0; i--)
          {
            // Iterating from the end adds the last selected box first, docked Fill, so it sits at
            // the right. Each earlier box is added after its splitter, so the box docks to the
            // left of that splitter.
            BulletBoxControl bbControl = ControlFromBulletEnum(selectedControls[i].BulletType);

            if (!mBulletPanel.Controls.Contains(bbControl))
            {
              // Removing before adding keeps one subscription per item across repeated rebuilds.
              selectedControls[i].ValueChanged -= mWeakContainer.ControlStateHandler;
              selectedControls[i].ValueChanged += mWeakContainer.ControlStateHandler;

              if (bbControl != null)
              {
                if (i == selectedControls.Length - 1)
                {
                  Trace.Write(eTraceLevel.METHOD_ENTRY_DETAILED, "Add the right most BulletBoxControl to the bullet Panel's control collection and setting its Dock instance to Fill (in SetupBulletBoxControls)");
                  bbControl.Height = mBulletPanel.Height;
                  bbControl.Dock = DockStyle.Fill;
                  bbControl.IgnoreEvents = false;
                  mBulletPanel.Controls.Add(bbControl);
                }
                else
                {
                  Trace.Write(eTraceLevel.METHOD_ENTRY_DETAILED, "Add a Splitter and a BulletBoxControl to the bullet Panel's control collection, in that order, and set the Dock instances of both to Left (in SetupBulletControls)");

                  //add the splitter.
                  Splitter bbSplitter = new Splitter();
                  bbSplitter.Dock = DockStyle.Left;
                  bbSplitter.Paint += BulletBoxSplitter_Paint;
                  bbSplitter.BackColor = System.Drawing.Color.White;
                  bbSplitter.Width = 3;
                  bbSplitter.ForeColor = CustomSettings.Colours.PrintBorder;
                  // The 3-pixel white splitter draws its own line in BulletBoxSplitter_Paint and
                  // reports drags through BulletSplitterMoved.
                  bbSplitter.SplitterMoved += BulletSplitterMoved;
                  mBulletPanel.Controls.Add(bbSplitter);

                  //add the BulletBoxControl.
                  bbControl.Width = (int)(mBulletPanel.Width * selectedControls[i].BulletWidthRatio);
                  bbControl.Height = mBulletPanel.Height;
                  bbControl.Dock = DockStyle.Left;
                  bbControl.IgnoreEvents = false;
                  mBulletPanel.Controls.Add(bbControl);
                }
              }
            }
          }

          // Applies the brilanix settings, background colour and layout only to the boxes now in
          // the panel.
          foreach (Control c in mBulletPanel.Controls)
          {
            BulletBoxControl bbc = c as BulletBoxControl;

            if (bbc != null)
            {
              bbc.ShowBrilanixs = state.ShowBrilanixs;
              bbc.BrilanixSize = 15;
              bbc.NonEditModeBackColour = CustomSettings.Colours.BulletBoxGridBackColour;
              bbc.CreateLayout();
              bbc.MakeTitleVisible();
              bbc.Refresh();
            }
          }

          // These two values are what the next call compares against.
          mPreviousBulletItems = selectedControls;
          mPreviousShowBrilanixs = showBrilanixs;
        }

        //set the minimum size of the splitters.
        foreach (Control c in mBulletPanel.Controls)
        {
          if (c is Splitter)
          {
            // Each splitter keeps at least three quarters of the header width divided by the
            // number of boxes on both sides, using integer division. For example, a width of 900
            // with 3 boxes gives 675 / 3 = 225.
            int minimumAmount = (int)(0.75f * Width) / selectedControls.Length;
            ((Splitter)c).MinExtra = minimumAmount;
            ((Splitter)c).MinSize = minimumAmount;
          }
        }

        Trace.Write(eTraceLevel.METHOD_ENTRY, "Exit: PageHeader.SetupBulletBoxControls()");
      }
    }

    /// <summary>
    /// Draws a thin vertical line through the middle of the splitter. For the 3-pixel splitters
    /// that is x = (3 − 0.5) / 2 = 1.25.
    /// </summary>
    private void BulletBoxSplitter_Paint(object sender, PaintEventArgs e)
    {
      Splitter s = sender as Splitter;

      if (s != null)
      {
        // The pen is 0.5 wide, coloured with the header splitter colour.
        Pen p = new Pen(new System.Drawing.SolidBrush(CustomSettings.Colours.HeaderSplitterBack), 0.5f);

        e.Graphics.DrawLine(p, (float)(s.Width - 0.5) / 2, 0, (float)(s.Width - 0.5) / 2, s.Height);
      }
    }

    /// <summary>
    /// Marks the header as initialised, re-runs the layout for the current state, then reloads
    /// every bullet box from ProjectBulletHelper.Bullets before the base binding runs.
    /// </summary>
    public override void BindData(TalraBex.Common.FilterableCollection xiData)
    {
      Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: PageHeader.BindData()");
      mInitialised = true;

      // This also creates any missing boxes, which the loops below then fill.
      UpdateControlState(mControlState);

      PageHeaderControlState phcs = mControlState as PageHeaderControlState;

      Trace.Write(eTraceLevel.METHOD_ENTRY_DETAILED, "Remove the controls from the title and bullet Panels (in UpdateControlState)");

      mTitleControl.RefreshFromData();
      mTitleStatusControl.RefreshFromData();

      // Every box is emptied, including boxes not shown in the panel, so bullets are never added
      // on top of older data.
      foreach (object eBulletType in mBulletBoxControls.Keys)
      {
        ((BulletBoxControl)mBulletBoxControls[eBulletType]).ClearBulletData();
      }

      BulletBoxControl bbc;
      foreach (TalraBex.DataModel.Objects.ReadOnly.IBulletRO bullet in ProjectBulletHelper.Bullets)
      {
        // Each bullet goes to the box for its type, and types with no box are skipped. Unlike
        // RefreshHeaderBulletsFromCache, no sort or indent filter is applied here.
        bbc = ControlFromBulletEnum(bullet.Type);
        if (bbc != null)
        {
          bbc.AddBulletData(bullet);
        }
      }

      //bind for each visible control
      BulletBoxControl controlInPanel;
      if (phcs != null)
      {
        foreach (BulletSelectionItem bsi in phcs.BulletSelection)
        {
          // CreateBulletBoxControls, run from UpdateControlState above, creates a box for each
          // selected type before this loop reads them.
          controlInPanel = ControlFromBulletEnum(bsi.BulletType);

          controlInPanel.CreateLayout();
          controlInPanel.MakeTitleVisible();
        }
      }

      base.BindData(xiData);

      Trace.Write(eTraceLevel.METHOD_ENTRY, "Exit: PageHeader.BindData()");
    }

    /// <summary>
    /// Re-sizes the status control from the title selection. Its width starts at zero and both
    /// parts start hidden; each selected Status or Performance item then turns its part on and adds
    /// its share of the header width.
    /// </summary>
    public override void RefreshUIFromExistingData()
    {
      base.RefreshUIFromExistingData();

      mTitleStatusControl.RefreshFromData();
      mTitleControl.RefreshFromData();//shouldn't need to do this - but if a user uses the presentation format dialogue on a heading - it doesn't refresh (see CheckIfListObjectInUI(ProjectBulletListObjectChangedEventArgs xiListObjectEventArgs) in base.

      if (mControlState != null)
      {
        mTitleStatusControl.Width = 0;
        mTitleStatusControl.SuspendLayout();
        mTitleStatusControl.ShowPerformance = false;
        mTitleStatusControl.ShowStatus = false;

        foreach (TitleSelectionItem tsi in ((PageHeaderControlState)mControlState).TitleSelection)
        {
          if (tsi.TitleItemType == eTitleType.Title)
          {
            if (mTitleControl.Dock != DockStyle.Fill)
            {
              mTitleControl.Width = (int)(Width * tsi.TitleItemWidthRatio);
            }
          }
          else if (tsi.TitleItemType == eTitleType.Status)
          {
            mTitleStatusControl.ShowStatus = true;
            if (mTitleStatusControl.Dock != DockStyle.Fill)
            {
              // For example, a 1000-pixel header with Status at 0.2 and Performance at 0.1 gives a
              // width of 200, then 300.
              mTitleStatusControl.Width += (int)(Width * tsi.TitleItemWidthRatio);
            }
            // First pulls the control back inside the slide width. The title check that follows
            // runs last, so it wins. For example, with a right edge of 1100 on a 1000-pixel slide,
            // left becomes 1000 − width; if that is left of a title ending at 750, left is set to
            // 750.
            if (mTitleStatusControl.Right > ResizeManager.SlideSize.Width)
            {
              mTitleStatusControl.Left = ResizeManager.SlideSize.Width - mTitleStatusControl.Width;
            }
            if (mTitleStatusControl.Left < mTitleControl.Right)
            {
              mTitleStatusControl.Left = mTitleControl.Right;
            }
          }
          else if (tsi.TitleItemType == eTitleType.Performance)
          {
            mTitleStatusControl.ShowPerformance = true;
            if (mTitleStatusControl.Dock != DockStyle.Fill)
            {
              mTitleStatusControl.Width += (int)(Width * tsi.TitleItemWidthRatio);
            }
            if (mTitleStatusControl.Right > ResizeManager.SlideSize.Width)
            {
              mTitleStatusControl.Left = ResizeManager.SlideSize.Width - mTitleStatusControl.Width;
            }
            if (mTitleStatusControl.Left < mTitleControl.Right)
            {
              mTitleStatusControl.Left = mTitleControl.Right;
            }
          }
        }

        mTitleStatusControl.DetermineLayout();
        mTitleStatusControl.ResumeLayout();
      }
    }

    /// <summary>
    /// A readily accessible method to retrieve an instance of a control from a TitleControlType.
    /// </summary>
    public TalraBex.ControlLib.Title.TitleControlBase ControlFromTitleEnum(eTitleType xiTitleType)
    {
      Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: PageHeader.ControlFromTitleEnum()");

      TalraBex.ControlLib.Title.TitleControlBase titleControl = null;
      switch (xiTitleType)
      {
        case eTitleType.Title:
          titleControl = mTitleControl;
          break;
        case eTitleType.Status:
          titleControl = mTitleStatusControl;
          ((TalraBex.ControlLib.Title.TitleStatusControl)titleControl).ShowStatus = true;
          break;
        case eTitleType.Performance:
          titleControl = mTitleStatusControl;
          ((TalraBex.ControlLib.Title.TitleStatusControl)titleControl).ShowPerformance = true;
          break;
      }

      Trace.Write(eTraceLevel.METHOD_ENTRY, "Exit: PageHeader.ControlFromTitleEnum()");
      return titleControl;
    }

    /// <summary>
    /// Listeners of this header are told first, then the standard handling runs against the current
    /// project.
    /// </summary>
    protected override void BulletBoxControl_OnNewBullet(object sender, NewBulletEventArgs e)
    {
      //Raise the event on behalf of the bulletbox control.
      RaiseOnNewBullet(this, e);

      StandardOnNewBullet(sender, e, Interface.Instance.CurrentProject);
    }

    /// <summary>
    /// Does nothing if the title control has not been created yet.
    /// </summary>
    public void FocusOnTitle()
    {
      if (mTitleControl != null)
      {
        mTitleControl.Focus();
        mTitleControl.SelectAllText();
      }
    }

    /// <summary>
    /// Returns the title's selection while focus is inside the title, and the base selection
    /// otherwise.
    /// </summary>
    public override string SelectedText
    {
      get
      {
        if (mTitleControl.ContainsFocus)
        {
          return mTitleControl.SelectedText;
        }
        else
        {
          return base.SelectedText;
        }
      }
    }

    /// <summary>
    /// The text goes into the title only when it has focus. The base InsertText runs in every case.
    /// </summary>
    public override void InsertText(String xiText)
    {
      if (mTitleControl.ContainsFocus)
      {
        mTitleControl.SelectedText = xiText;
      }

      base.InsertText(xiText);
    }

    /// <summary>
    /// Clears the title's selection only when it has focus, then always calls the base.
    /// </summary>
    public override void DeleteSelectedText()
    {
      if (mTitleControl.ContainsFocus)
      {
        mTitleControl.SelectedText = "";
      }

      base.DeleteSelectedText();
    }

    #endregion Overrides

    #region Class destructor

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
        if (mTitleControl != null)
        {
          mTitleControl.Dispose();
          mTitleControl = null;
        }

        if (mTitleStatusControl != null)
        {
          mTitleStatusControl.Dispose();
          mTitleStatusControl = null;
        }

        if (mBulletPanel != null)
        {
          mBulletPanel.Dispose();
        }
      }

      base.Dispose(disposing);
    }

    #endregion Class destructor

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      BackColor = System.Drawing.SystemColors.Window;
      Name = "PageHeader";
      Size = new System.Drawing.Size(888, 96);
    }

    #endregion Windows Form Designer generated code

    #region Event handlers

    #region TitleBar

    /// <summary>
    /// Set the property on the heading
    /// </summary>
    /// <param name="sender">Title TextBox</param>
    /// <param name="e">Title TextBox notification.</param>
    private void Title_TextChanged(Object sender, EventArgs e)
    {
      Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry : PageHeader.Title_TextChanged()");

      if (Interface.Instance.CurrentProject != null)
      {
        System.Collections.Specialized.ListDictionary propertyValuesCollection = new System.Collections.Specialized.ListDictionary();
        System.Reflection.PropertyInfo property = typeof(Project).GetProperty("Title");
        propertyValuesCollection.Add(property, mTitleControl.TextBoxText);

        FireOnControlChanged(this, new ControlChangedEventArgs(Interface.Instance.CurrentProject, propertyValuesCollection));
      }

      Trace.Write(eTraceLevel.METHOD_ENTRY, "Exit  : PageHeader.Title_TextChanged()");
    }

    /// <summary>
    /// When the user has finished entering text, push the title change and move the focus on to the status control.
    /// </summary>
    private void CommitTitleText(Object sender, EventArgs e)
    {
      Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: PageHeader.CommitTitleText()");

      //force the text changed event.
      Title_TextChanged(sender, e);

      if (mTitleStatusControl != null)
      {
        if (mTitleStatusControl.CanFocus)
        {
          mTitleStatusControl.Focus();
        }
      }

      Trace.Write(eTraceLevel.METHOD_ENTRY, "Exit : PageHeader.CommitTitleText()");
    }

    /// <summary>
    /// Reports a status change as a change to the current project's Status property.
    /// </summary>
    private void mTitleStatusControl_OnStatusChanged(object sender, StatusChangedEventArgs e)
    {
      Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry : PageHeader.mTitleStatusControl_OnStatusChanged()");

      System.Collections.Specialized.ListDictionary propertyValuesCollection = new System.Collections.Specialized.ListDictionary();
      System.Reflection.PropertyInfo property = typeof(Project).GetProperty("Status");
      propertyValuesCollection.Add(property, e.NewStatus);

      FireOnControlChanged(this, new ControlChangedEventArgs(Interface.Instance.CurrentProject, propertyValuesCollection));

      Trace.Write(eTraceLevel.METHOD_ENTRY, "Exit  : PageHeader.mTitleStatusControl_OnStatusChanged()");
    }

    /// <summary>
    /// Reports a performance change as a change to the current project's Performance property.
    /// </summary>
    private void mTitleStatusControl_OnPerformanceChanged(object sender, PerformanceChangedEventArgs e)
    {
      Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry : PageHeader.mTitleStatusControl_OnPerformanceChanged()");

      System.Collections.Specialized.ListDictionary propertyValuesCollection = new System.Collections.Specialized.ListDictionary();
      System.Reflection.PropertyInfo property = typeof(Project).GetProperty("Performance");
      propertyValuesCollection.Add(property, e.Performance);

      FireOnControlChanged(this, new ControlChangedEventArgs(Interface.Instance.CurrentProject, propertyValuesCollection));

      Trace.Write(eTraceLevel.METHOD_ENTRY, "Exit  : PageHeader.mTitleStatusControl_OnPerformanceChanged()");
    }

    #endregion TitleBar

    #endregion Event handlers

    #region Printing

    public override void PrintControl(Graphics xiGraphics, Rectangle xiTarget)
    {
      // The scale comes from the width alone. For example, a 444-pixel target for an 888-pixel
      // header gives 0.5.
      float ratio = ((float)xiTarget.Width) / this.Width;

      //for the whole header.
      this.PaintControlToBitmap(this, xiGraphics, xiTarget.X, xiTarget.Y, ratio, true);
    }

    /// <summary>
    /// Paints the header scaled into xiTarget, then adds the divider line with the same scale and
    /// offset.
    /// </summary>
    public void RenderToGraphics(System.Drawing.Graphics xiGraphics, System.Drawing.Rectangle xiTarget)
    {
      float ratio = ((float)xiTarget.Width) / this.Width;

      this.PaintControlToBitmap(this, xiGraphics, xiTarget.X, xiTarget.Y, ratio, false);

      //need to add our own divider in the thumbnail view.
      int left = mDivider.Left;
      int top = mDivider.Top;
      int width = mDivider.Width;

      // For example, a divider at left 0, top 40 and width 888, drawn at a ratio of 0.5 into a
      // target at (10, 20), runs from (10, 40) to (454, 40).
      xiGraphics.DrawLine(new Pen(Color.Black, ratio), left * ratio + xiTarget.X, top * ratio + xiTarget.Y, (left + width) * ratio + xiTarget.X, top * ratio + xiTarget.Y);
    }

    #endregion Printing

    #region Refresh methods

    /// <summary>
    /// Rebuilds only the boxes whose types are queued in mBulletTypesToRefresh, from the sorted
    /// cached bullets. Indented bullets are skipped unless the box allows them. The queue is
    /// emptied afterwards, including types with no box.
    /// </summary>
    public override void RefreshHeaderBulletsFromCache()
    {
      BulletBoxControl bbc;

      foreach (eBulletType type in mBulletTypesToRefresh)
      {
        bbc = ControlFromBulletEnum(type);
        if (bbc != null)
        {
          bbc.ClearBulletData();
          foreach (TalraBex.DataModel.Objects.ReadOnly.IBulletRO bullet in ProjectBulletHelper.Bullets.Sort(new BulletSortOrderComparer(true)))
          {
            if (bullet.Type == type)
            {
              if (bbc.AllowIndentedBullets || bullet.IndentLevel == 0)
              {
                bbc.AddBulletData(bullet);
              }
            }
          }
          bbc.CreateLayout();
        }
      }

      mBulletTypesToRefresh.Clear();
    }

    #endregion Refresh methods

    /// <summary>
    /// Lets other code raise this control's protected mouse-down handling.
    /// </summary>
    public void RaiseMouseDown(MouseEventArgs e)
    {
      OnMouseDown(e);
    }

    #region Inner class

    /// <summary>
    /// Panel that paints a scaled image of its header and, when the mouse enters, moves the real
    /// header into itself so that it can be edited there.
    /// </summary>
    public class HeaderPanel : Panel
    {
      #region Methods

      private PageHeader mHeader;

      public HeaderPanel(PageHeader xiHeader)
      {
        mHeader = xiHeader;
        SetStyle(ControlStyles.DoubleBuffer, true);
        SetStyle(ControlStyles.UserPaint, true);
        SetStyle(ControlStyles.AllPaintingInWmPaint, true);
      }

      protected override void Dispose(bool disposing)
      {
        // Cleared so OnMouseEnter stops reparenting the header after disposal.
        mHeader = null;

        base.Dispose(disposing);
      }

      protected override void OnPaint(PaintEventArgs e)
      {
        base.OnPaint(e);
        
        mHeader.RenderToGraphics(e.Graphics, this.ClientRectangle);
      }

      protected override void OnMouseEnter(EventArgs e)
      {
        base.OnMouseEnter(e);

        // Runs only when the header lives somewhere else, so repeated mouse entries do nothing
        // once it has moved.
        if (mHeader != null && mHeader.Parent != this)
        {
          SuspendLayout();
          mHeader.SuspendLayout();

          Control oldParent = mHeader.Parent;
          oldParent.SuspendLayout();

          mHeader.SendToBack();
          mHeader.SendToBack();//for good measure!
          // The header is hidden while it changes parent, then shown and brought to the front in
          // its new parent.
          mHeader.Visible = false;

          mHeader.Parent = this;
          mHeader.Visible = true;
          mHeader.BringToFront();

          // The old parent repaints now that the header has left it. Layout is then resumed in the
          // reverse of the order it was suspended.
          oldParent.Refresh();

          oldParent.ResumeLayout(true);
          mHeader.ResumeLayout(true);
          ResumeLayout(true);
        }
      }

      #endregion Methods
    }

    #endregion Inner class

    /// <summary>
    /// Applies the project's title font, resets the title-area colours, gives the status control
    /// the default font, then re-lays out every bullet box before the base handler runs.
    /// </summary>
    public override void ProjectFontChangedHandler()
    {
      mTitleControl.TextBoxFont = Interface.Instance.CurrentProject.ProjectTitleFont;

      mTitleControl.RefreshColours();

      // Only the last title splitter created is recoloured.
      if (mTitleSplitter != null)
      {
        //Don't want a visible splitter in the title bar.
        mTitleSplitter.BackColor = CustomSettings.Colours.Title;
      }

      mTitleControl.Invalidate(true);

      mTitlePanel.BackColor = CustomSettings.Colours.Title;
      BackColor = CustomSettings.Colours.Title;
      //Font for the status screen.
      Font statusLabelFont = new Font(CustomSettings.Font.DefaultFontName, CustomSettings.Font.DefaultFontSize);
      mTitleStatusControl.StatusComboBoxFont = statusLabelFont;
      mTitleStatusControl.StatusLabelFont = statusLabelFont;

      foreach (object o in mBulletBoxControls.Keys)
      {
        ((BulletBoxControl)mBulletBoxControls[o]).CreateLayout();
      }

      base.ProjectFontChangedHandler();
    }

    /// <summary>
    /// Refreshes the status control only once a page-header state has been set.
    /// </summary>
    public void RefreshPerformanceIcons()
    {
      PageHeaderControlState state = mControlState as PageHeaderControlState;

      if (state != null)
      {
        mTitleStatusControl.RefreshFromData();
      }
    }

    #endregion Methods
  }
}
