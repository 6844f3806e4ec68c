using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using ILOG.Views.Internal.Collections;
using ILOG.Views.Internal.Drawing;
using ILOG.Views.Gantt.Data;

namespace ILOG.Views.Gantt.Windows.Forms
{
  /// <summary>
  /// Represents the Gantt sheet control.
  /// </summary>
  /// <remarks>
  /// Use this control to display data in the form of a Gantt chart.
  /// The displayed elements of the data are the activities and resources in an instance of <see cref="IGanttModel"/>.
  /// </remarks>
  [LicenseProvider(typeof(ILOGWinFormsLicenseProvider))]
  public class ScheduleSheet : GanttSheet
  {
    /// <summary>
    /// Each constant is a bit mask tested with GetFlag, which requires every bit of the mask to be
    /// set.
    /// </summary>
    private const ushort FlagMovingActivity  = 1;
    private const ushort FlagMovingReservation  = 2;
    /// <summary>
    /// Copying includes the moving bit, so a copy also reads as a move, and clearing this flag
    /// clears both bits at once.
    /// </summary>
    private const ushort FlagCopyingReservation  = 4|2;
    private const ushort FlagCanMoveReservation  = 8;
    private const ushort FlagCanCopyReservation  = 16;
    private const ushort FlagSelectingRows  = 32;
    private const ushort FlagInteractionStart  = 64;

    /// <summary>
    /// Holds every state and option flag of the sheet in one field.
    /// </summary>
    private ushort _flags;

    /// <summary>
    /// Creates an instance of ScheduleSheet.
    /// </summary>
    public ScheduleSheet() : this(true) {}

    /// <summary>
    /// Creates an instance of ScheduleSheet.
    /// </summary>
    internal ScheduleSheet(bool checkLicense)
      : base(checkLicense)
    {
      _rows = new ScheduleSheetRowCollection(this);
      _moveReservationCursor = SizeNSCursor;
      _copyReservationCursor = SizeNSPlusCursor;
      CanMoveReservation = true;
      CanCopyReservation = true;
    }

    private void SetFlag(ushort flag, bool value)
    {
      if(value)
        _flags |= flag;
      else
        _flags = (ushort) (_flags & ~flag);
    }

    /// <summary>
    /// Returns true only when all bits of the mask are set. For the copy mask, moving alone returns
    /// false, but copying returns true for the moving test too.
    /// </summary>
    private bool GetFlag(ushort flag)
    {
      return (_flags & flag) == flag;
    }

    private ActivityLayoutStyle activityLayout = ActivityLayoutStyle.Pretty;

    /// <summary>
    /// Gets or sets the style of layout for activities in a schedule sheet row.
    /// </summary>
    [
    Category("Appearance"),
    DefaultValue(ActivityLayoutStyle.Pretty),
    Description("The style of layout for activities in a schedule sheet row."),
    Localizable(true),
    Browsable(true)
    ]
    public ActivityLayoutStyle ActivityLayoutStyle
    {
      get
      {
        return activityLayout;
      }
      set
      {
        if (value != activityLayout)
        {
          activityLayout = value;
          ReLayoutRows();
          OnActivityLayoutStyleChanged(EventArgs.Empty);
        }
      }
    }

    /// <summary>
    /// Occurs when the ActivityLayoutStyle property is changed on the control.
    /// </summary>
    [
    Category("Property Changed"),
    Description("Occurs when the ActivityLayoutStyle property is changed on the control.")
    ]
    public event EventHandler ActivityLayoutStyleChanged
    {
      add
      {
        Events.AddHandler(EVENT_ACTIVITYLAYOUT, value);
      }
      remove
      {
        Events.RemoveHandler(EVENT_ACTIVITYLAYOUT, value);
      }
    }

    /// <summary>
    /// Called when the ActivityLayoutStyle property is changed.
    /// </summary>
    /// <param name="e">An EventArgs containing event data.</param>
    /// <remarks>
    /// Raises the ActivityLayoutStyleChanged event. 
    /// This method is invoked by the control when the ActivityLayoutStyle property is changed.
    /// <p/>This method can be overridden in subclasses to examine when the ActivityLayoutStyle property has changed.
    /// Overriding subclasses should call the base class method to ensure the event is raised for external observers.
    /// </remarks>
    protected virtual void OnActivityLayoutStyleChanged(EventArgs e)
    {
      FireEvent(EVENT_ACTIVITYLAYOUT, e);
    }

    private void FireEvent(object key, EventArgs e)
    {
      EventHandler handler = (EventHandler)Events[key];
      if (handler != null)
        handler(this, e);
    }

    [NonSerialized]
    private RowLayoutStyleEventHandler rowLayoutStyleChanged;

    private RowLayoutStyleEventArgs _rowLayoutStyleEventArgs;
    private QueryReservationZOrderEventArgs _queryZOrderArgs;
    private QueryReservationZOrderEventHandler _queryZOrder;

    /// <summary>
    /// Event fired to query the layout style that will be used to layout the reservation of a specified resource.
    /// </summary>
    [
    Category("Appearance"),
    Description("Event fired to query the layout style that will be used to layout the reservation of a specified resource.")
    ]
    public event RowLayoutStyleEventHandler RowLayoutStyle
    {
      add { rowLayoutStyleChanged += value; }
      remove { rowLayoutStyleChanged -= value; }
    }

    /// <summary>
    /// Called to query the layout style used to layout the reservations of
    /// a specified resource.
    /// </summary>
    /// <param name="resource">The resource to be queried for its style</param>
    /// <returns>the style used to layout the reservations of the resource</returns>
    /// <remarks>
    /// This method can be overridden by subclasses to decide which style is layout
    /// style will be used for a particular resource.
    /// Overriding methods should fallback to the base class method if
    /// event handlers for the <see cref="RowLayoutStyle"/> event have to be called.
    /// </remarks>
    public virtual ActivityLayoutStyle GetActivityLayoutStyle(IResource resource)
    {
      // The event arguments object is reused across calls. Its style is first set to the
      // sheet-wide style, so a handler that leaves it alone gets the default.
      if (rowLayoutStyleChanged != null)
      {
        if (_rowLayoutStyleEventArgs==null)
          _rowLayoutStyleEventArgs = new RowLayoutStyleEventArgs(resource);
        else
          _rowLayoutStyleEventArgs.SetResource(resource);
        _rowLayoutStyleEventArgs.ActivityLayoutStyle = ActivityLayoutStyle;
        rowLayoutStyleChanged(this, _rowLayoutStyleEventArgs);
        // Drops the resource reference once the handlers are done, so the reused arguments keep
        // nothing alive between queries.
        _rowLayoutStyleEventArgs.SetResource(null);
        return _rowLayoutStyleEventArgs.ActivityLayoutStyle;
      }

      return ActivityLayoutStyle;
    }

    /// <summary>
    /// Invalidates row layouts and call for re-paint.
    /// </summary>
    /// <remarks>
    /// Call this method to force rows of this sheet to recompute
    /// their reservation layout and redraw themselves.
    /// </remarks>
    public void ReLayoutRows()
    {
      int count = RowCount;
      for (int i = 0; i < count; i++)
      {
        ScheduleSheetRow row = ScheduleSheetRowAt(i);
        if(row!=null)
          row.InvalidateLayout();
      }
      InternalInvalidate();
    }

    /// <summary>
    /// Called when the Font property is changed.
    /// </summary>
    /// <param name="e">An EventArgs containing event data.</param>
    /// <remarks>
    /// Raises the FontChanged event.
    /// This method is invoked by the control when the Font property is changed.
    /// Override this method to invalidate row layouts after a font change.
    /// Overriding subclasses should call the base class method to ensure the event is raised for external observers.
    /// </remarks>
    protected override void OnFontChanged(EventArgs e)
    {
      base.OnFontChanged(e);
      ReLayoutRows();
    }

    /// <summary>
    /// Create default activity bar styles.
    /// </summary>
    protected override void CreateDefaultBarStyles()
    {
      ActivityBarStyle abs;

      abs = new ActivityBarStyle();
      abs.InsideText.Value = "Name";
      abs.Name = GanttResourceManager.GetString("ActivityStyleName");
      abs.StyleFor = "Normal";
      ActivityBarStyles.Add(abs);

      abs = new ActivityBarStyle();
      abs.Name = GanttResourceManager.GetString("SummaryStyleName");
      abs.StyleFor = "IsSummary";
      abs.Bar.Color = Color.Black;
      abs.Bar.BorderColor = Color.Black;
      abs.Bar.BottomMargin = 0.5f;
      abs.StartSymbol.Color = Color.Black;
      abs.StartSymbol.BorderColor = Color.Black;
      abs.EndSymbol.Color = Color.Black;
      abs.EndSymbol.BorderColor = Color.Black;
      abs.StartSymbol.Shape = BarSymbolShape.DownPentagon;
      abs.EndSymbol.Shape = BarSymbolShape.DownPentagon;
      ActivityBarStyles.Add(abs);

      abs = new ActivityBarStyle();
      abs.Name = GanttResourceManager.GetString("MilestoneStyleName");
      abs.ToProperty = "StartTime";
      abs.StyleFor = "Milestone";
      abs.Bar.TopMargin = 1;
      abs.StartSymbol.Color = Color.Black;
      abs.StartSymbol.BorderColor = Color.Black;
      abs.StartSymbol.Shape = BarSymbolShape.Diamond;
      ActivityBarStyles.Add(abs);
    }

    /// <summary>
    /// Called to query the z-order of a reservation
    /// </summary>
    /// <param name="reservation">The reservation to be queried</param>
    /// <returns>the z-order of the activity</returns>
    /// <remarks>
    /// Event handlers for the <see cref="QueryReservationZOrder"/> event are called to get the z-order.
    /// </remarks>
    private int GetZOrder(IReservation reservation)
    {
      // Like the layout style query, this reuses one arguments object. ZOrder is reset to 0 each
      // call so a value left by the previous reservation never carries over.
      if (_queryZOrder != null)
      {
        if (_queryZOrderArgs == null)
          _queryZOrderArgs = new QueryReservationZOrderEventArgs(reservation);
        _queryZOrderArgs.ZOrder = 0;
        _queryZOrderArgs.SetReservation(reservation);
        _queryZOrder(this, _queryZOrderArgs);
        _queryZOrderArgs.SetReservation(null);
        return _queryZOrderArgs.ZOrder;
      }
      // With no handler every reservation gets z-order 0, so paint order then depends only on the
      // level or on the start-time sort.
      return 0;
    }

    /// <summary>
    /// Occurs when a resource row needs to have all reservations re-layout.
    /// </summary>
    private void DoLayoutReservations(ScheduleSheetRow row)
    {
      // The arguments wrap the row's resource reservations. Handlers run after the built-in
      // stacking and before the final paint-order sort.
      if (_layoutReservations != null)
      {
        LayoutReservationsEventArgs a = 
          new LayoutReservationsEventArgs(row);
        _layoutReservations(this, a);
      }
    }

    /// <summary>
    /// Event fired to query the z-order of a reservation in a row.
    /// </summary>
    [
    Category("Appearance"),
    Description("Event fired to query the z-order of a reservation in a row.")
    ]
    public event QueryReservationZOrderEventHandler QueryReservationZOrder
    {
      add { _queryZOrder += value; }
      remove { _queryZOrder -= value; }
    }

    [NonSerialized]
    private LayoutReservationsEventHandler _layoutReservations;

    /// <summary>
    /// Event fired to layout reservations in a row.
    /// </summary>
    [
    Category("Appearance"),
    Description("Event fired to layout reservations in a row.")
    ]
    public event LayoutReservationsEventHandler LayoutReservations
    {
      add { _layoutReservations += value; }
      remove { _layoutReservations -= value; }
    }

    /// <summary>
    /// Raises the paint event for the control.
    /// </summary>
    /// <param name="pe">A PaintEventArgs containing event data.</param>
    /// <remarks>
    /// <para>Raises the Paint event.
    /// This method is invoked by the control when its appearance is changed.
    /// This method can be overriden in subclasses to examine the changes
    /// made to the control and to alter the appearance of the control accordingly.
    /// Overriding subclasses should call the base class method to ensure
    /// all necessary drawings are performed on the graphics context.</para>
    /// </remarks>
    protected override void OnPaint(PaintEventArgs pe)
    {
      base.OnPaint(pe);
      PaintCurrentInteraction(pe.Graphics);
    }

    private void PaintCurrentInteraction(Graphics g)
    {
      // A ghost rectangle is drawn while a reservation is being moved to another row, and also for
      // time edits that are not applied instantly.
      if (GetFlag(FlagMovingReservation) ||
        (!InstantEditing && (GetFlag(FlagMovingActivity) || 
        GetFlag(FlagInteractionStart))))
      {
        using (Pen pen = new Pen(
                 new HatchBrush(HatchStyle.Percent50, 
                                SystemColors.WindowText, 
                                Color.Transparent), 
                 2))
        {
          Rectangle rect = GetActivityGhostBounds();
          // Shrinks by one pixel so the 2-pixel pen stays inside the bounds that
          // InvalidateActivityGhost repaints.
          rect.Inflate(-1, -1);
          g.DrawRectangle(pen, rect);
        }
      }
    }

   /// <summary>
   /// Paints the specified row of this sheet.
   /// </summary>
   /// <param name="g">The graphics used for drawing.</param>
   /// <param name="rowIndex">The index of the row to paint.</param>
   /// <param name="rowBounds">The adjusted bounds of the area to draw in.</param>
   /// <param name="font">The font used to draw text in the row.</param>
   /// <param name="fore">The brush used to draw foreground elements in the row.</param>
   /// <param name="back">The brush used to draw the background of the row.</param>
   /// <param name="rightToLeft">True to layout elements from right to left.</param>
    protected internal override void PaintRow(
            Graphics g, int rowIndex,
            Rectangle rowBounds, Font font, Brush fore, Brush back,
            bool rightToLeft)
    {
      ScheduleSheetRow row = ScheduleSheetRowAt(rowIndex);
      if(row!=null)
        row.Paint(g, rowIndex, rowBounds, font, fore, back, rightToLeft);
    }

    /// <summary>
    /// Locates and returns the index of the specified instance
    /// of IResource.
    /// </summary>
    public int GetRowIndex(IResource resource)
    {
      IResourceRowController c = RowController;
      if (c == null)
        return -1;
      return c.IndexOfRow(resource);
    }

    /// <summary>
    /// Returns the resource stored at the specified row.
    /// </summary>
    public IResource GetResourceAt(int rowIndex)
    {
      IResourceRowController c = RowController;
      if (c != null)
        return c.GetResourceAt(rowIndex);
      return null;
    }

    /// <summary>
    /// Gets or sets the row controller for this schedule sheet.
    /// </summary>
    [
    DefaultValue(null)
    ,Category("Data")
    ,Description("The row controller for this schedule sheet.")
    ]
    new public IResourceRowController RowController
    {
      get
      {
        return (IResourceRowController)base.RowController;
      }
      set
      {
        base.RowController = value;
      }
    }

    /// <summary>
    /// Called before changing the row controller.
    /// </summary>
    /// <param name="rowController">The new row controller.</param>
    protected override void OnGanttRowControllerChanging(IGanttRowController rowController)
    {
      // Only IResourceRowController is accepted, because every row lookup here casts to it. Null
      // is allowed and makes GetRowIndex return -1.
      if(rowController!=null && !(rowController is IResourceRowController))
        throw new NotSupportedException("The row controller must implement IResourceRowController");
      base.OnGanttRowControllerChanging(rowController);
    }

    /// <summary>
    /// Called before replacing the <see cref="GanttSheet.GanttModel"/>.
    /// </summary>
    protected override void OnGanttModelChanging()
    {
      // Unsubscribes from the outgoing model before it is replaced, so the old model no longer
      // calls back into this sheet.
      base.OnGanttModelChanging();
      if (GanttModel != null)
      {
        GanttModel.ResourcesChanged -= new ResourcesChangeEventHandler(ResourcesChanged);
        GanttModel.ResourcesChanging -= new ResourcesChangeEventHandler(ResourcesChanging);
        GanttModel.ActivitiesChanged -= new ActivitiesChangeEventHandler(ActivitiesChanged);
        GanttModel.ActivitiesChanging -= new ActivitiesChangeEventHandler(ActivitiesChanging);
        GanttModel.ReservationsChanging -= new ReservationsChangeEventHandler(ReservationsChanging);
        GanttModel.ReservationsChanged -= new ReservationsChangeEventHandler(ReservationsChanged);
      }
    }

    /// <summary>
    /// Called after the <see cref="GanttSheet.GanttModel"/> has been set.
    /// </summary>
    protected override void OnGanttModelChanged()
    {
      base.OnGanttModelChanged();
      if (GanttModel != null)
      {
        GanttModel.ResourcesChanged += new ResourcesChangeEventHandler(ResourcesChanged);
        GanttModel.ResourcesChanging += new ResourcesChangeEventHandler(ResourcesChanging);
        GanttModel.ActivitiesChanged += new ActivitiesChangeEventHandler(ActivitiesChanged);
        GanttModel.ActivitiesChanging += new ActivitiesChangeEventHandler(ActivitiesChanging);
        GanttModel.ReservationsChanging += new ReservationsChangeEventHandler(ReservationsChanging);
        GanttModel.ReservationsChanged += new ReservationsChangeEventHandler(ReservationsChanged);
      }
    }

    /// <summary>
    /// Called when a notification event occurs for the gantt model resources
    /// </summary>
    private void ResourcesChanged(object sender, ResourcesChangeEventArgs e)
    {
      // If the reservation being dragged has left the model, the interaction is ended before
      // anything else reacts to the change.
      if(_movedReservation!=null && !_movedReservation.IsInModel)
        StopInteraction();
      switch (e.Action)
      {
        case ResourcesAction.PropertyChange:
          ResetActivityBarStyleCache(e.Resource.Reservations);
          InvalidateResource(e.Resource);
          return;
        default:
          return;
      }
    }

    /// <summary>
    /// Called before a notification event occurs for the gantt model resources
    /// </summary>
    private void ResourcesChanging(object sender, ResourcesChangeEventArgs e)
    {
    }

    // Called for all deleted or moved activites
    private void ActivitiesRemoved(IEnumerable children)
    {
      // Recurses into child activities so that reservations of a whole deleted subtree lose their
      // cached bar style.
      foreach (IActivity child in children)
      {
        ResetActivityBarStyleCache(child.Reservations);
        if (child.ChildActivities.Count != 0)
          ActivitiesRemoved(child.ChildActivities);
      }
    }

    /// <summary>
    /// Called when a notification event occurs for the gantt model activites
    /// </summary>
    private void ActivitiesChanged(object sender, ActivitiesChangeEventArgs e)
    {
      switch (e.Action)
      {
        case ActivitiesAction.Delete:
          ActivitiesRemoved(e.Children);
          return;
        // The break leads out of the switch with nothing more to do. Delete returns early because
        // its handling is already complete.
        case ActivitiesAction.PropertyChange:
          OnActivityPropertyChanged(e);
          break;
        case ActivitiesAction.Add:
          break;
        // Any other action may affect every bar, so all cached styles are dropped and the whole
        // control is repainted.
        default:
          ResetActivityBarStylesCache();
          InternalInvalidate();
          break;
      }
    }

    /// <summary>
    /// Called before every notification event occurs for the gantt model activites
    /// </summary>
    private void ActivitiesChanging(object sender, ActivitiesChangeEventArgs e)
    {
      switch (e.Action)
      {
        // Runs before the change. When bars span one style line and the change is not about time,
        // the old area is invalidated here and the new one in OnActivityPropertyChanged.
        case ActivitiesAction.PropertyChange:
          OnActivityPropertyChanging(e);
          return;
        default:
          return;
      }
    }

    /// <summary>
    /// Called when a notification event occurs for the gantt model reservations
    /// </summary>
    private void ReservationsChanging(object sender, ReservationsChangeEventArgs e)
    {
      switch (e.Action)
      {
        case ReservationsAction.Delete:
          OnReservationsDeleting(e.Reservations);
          return;
        case ReservationsAction.PropertyChange:
          // A resource change is handled after the fact, by moving the graphic between rows, so
          // the old bounds are not invalidated here.
          if(e.Property!="Resource")
            InvalidateReservation(e.Reservation);
          return;
        default:
          return;
      }
    }

    /// <summary>
    /// Called when a notification event occurs for the gantt model reservations
    /// </summary>
    private void ReservationsChanged(object sender, ReservationsChangeEventArgs e)
    {
      // Any reservation change can invalidate the object the tooltip was built for.
      _tooltipObject = null;
      switch (e.Action)
      {
        case ReservationsAction.Add:
          OnReservationsAdded(e.Reservations);
          return;
        case ReservationsAction.Delete:
          OnReservationsDeleted(e.Reservations);
          return;
        case ReservationsAction.PropertyChange:
          OnReservationPropertyChanged(e);
          return;
        case ReservationsAction.Reset:
          OnReservationsReset();
          return;
        default:
          return;
      }
    }

    /// <summary>
    /// Called when a reservation property changed.
    /// </summary>
    private void OnReservationPropertyChanged(ReservationsChangeEventArgs e)
    {
      ResetActivityBarStyleCache(e.Reservation);
      // A new resource moves the graphic to another row. Any other property only needs a repaint
      // of the bar.
      if(e.Property=="Resource")
        OnReservationResourceChanged(e.Reservation, e.Value as IResource, e.OldValue as IResource);
      else
        InvalidateReservation(e.Reservation);
    }
    /// <summary>
    /// Called when a reservation changed its resource
    /// </summary>
    private void OnReservationResourceChanged(IReservation reservation, IResource newResource, IResource oldResource)
    {
      // The graphic is removed from the old row first. AddReservation skips reservations that
      // already have a graphic, so adding first would do nothing.
      if(oldResource!=null)
      {
        int oldRow = GetRowIndex(oldResource);
        if(oldRow!=-1)
        {
          ScheduleSheetRow row = ScheduleSheetRowAt(oldRow);
          if(row!=null)
          {
            row.RemoveReservation(reservation);
            InvalidateResource(row.Resource);
          }
        }
      }
      if(newResource!=null)
      {
        int newRow = GetRowIndex(newResource);
        if(newRow!=-1)
        {
          ScheduleSheetRow row = ScheduleSheetRowAt(newRow);
          if(row!=null)
          {
            row.AddReservation(reservation);
            InvalidateResource(row.Resource);
          }
        }
      }
    }

    /// <summary>
    /// Called when activity property changed.
    /// </summary>
    private void OnActivityPropertyChanging(ActivitiesChangeEventArgs e)
    {
      if(!e.TimeEvent && ComputeStyleLines()==1)
        InvalidateActivity(e.Activity);
    }

    /// <summary>
    /// Called when activity property changed.
    /// </summary>
    private void OnActivityPropertyChanged(ActivitiesChangeEventArgs e)
    {
      ResetActivityBarStyleCache(e.Activity.Reservations);
      // A change to the reservation list itself is reported through reservation events, so nothing
      // is redrawn here.
      if(e.Property=="Reservations")
        return;
      // Time changes, or bars taller than one style line, can change stacking. Every row holding
      // one of the activity's reservations is then laid out again.
      if(e.TimeEvent || ComputeStyleLines()!=1)
      {
        // A set, so that a row holding several reservations of the activity is laid out only once.
        BaseSet rowsToInvalidate = new HashSet(2, 1.0f);
        foreach(IReservation reservation in e.Activity.Reservations)
        {
          int row = GetRowIndex(reservation.Resource);
          if(row!=-1)
          {
            ScheduleSheetRow srow = ScheduleSheetRowAt(row);
            if(srow!=null)
              rowsToInvalidate.Add(srow);
          }
        }

        foreach(ScheduleSheetRow row in rowsToInvalidate)
        {
          row.InvalidateLayout();
          InvalidateResource(row.Resource);
        }

        // During a drag the change is painted at once, instead of waiting for the next paint
        // message.
        if(GetFlag(FlagMovingActivity) && CanInvalidate)
          Update();
      }
      else
        InvalidateActivity(e.Activity);
    }

    /// <summary>
    /// Called when reservations were added to the gantt model
    /// </summary>
    private void OnReservationsAdded(IReservation[] reservations)
    {
      int count = reservations.Length;
      // Batched adds are usually grouped by resource. The last row found is kept, so consecutive
      // reservations skip the row lookup. That row was put in the set when it was first found.
      if(count > 1)
      {
        BaseSet rowsToInvalidate = new HashSet(2, 1.0f);
        ScheduleSheetRow cacheRow = null;
        for (int i = 0; i < count; ++i)
        {
          IReservation reservation = reservations[i];
          IResource resource = reservation.Resource;
          if (cacheRow != null && cacheRow.Resource == resource)
            cacheRow.AddReservation(reservation);
          else
          {
            int row = GetRowIndex(reservation.Resource);
            if(row!=-1)
            {
              ScheduleSheetRow srow = ScheduleSheetRowAt(row);
              if(srow!=null)
              {
                cacheRow = srow;
                srow.AddReservation(reservation);
                rowsToInvalidate.Add(srow);
              }
            }
          }
        }

        foreach(ScheduleSheetRow row in rowsToInvalidate)
          InvalidateResource(row.Resource);
      }
      else if(count==1)
      {
        IReservation reservation = reservations[0];
        int row = GetRowIndex(reservation.Resource);
        if(row!=-1)
        {
          ScheduleSheetRow srow = ScheduleSheetRowAt(row);
          if(srow!=null)
          {
            srow.AddReservation(reservation);
            InvalidateResource(srow.Resource);
          }
        }
      }
    }

    /// <summary>
    /// Called when the reservations were resetted.
    /// </summary>
    private void OnReservationsReset()
    {
      // A reset drops every reservation-to-graphic mapping, then rebuilds each row from its
      // resource.
      ResetActivityBarStylesCache();
      _reservations.Clear();
      int count = RowCount;
      for (int i = 0; i < count; ++i)
      {
        ScheduleSheetRow row = ScheduleSheetRowAt(i);
        if(row!=null)
          row.Reset();
      }
      InternalInvalidate();
    }

    /// <summary>
    /// Called before reservations are deleted from the gantt model.
    /// </summary>
    private void OnReservationsDeleting(IReservation[] reservations)
    {
      // Runs before removal, while the reservations still have their resource, so their rows can
      // still be found.
      int numrows = reservations.Length;
      for (int i = 0; i < numrows; ++i)
      {
        IReservation reservation = reservations[i];
        InvalidateResource(reservation.Resource);
      }
    }

    /// <summary>
    /// Called when reservations were deleted from the gantt model.
    /// </summary>
    private void OnReservationsDeleted(IReservation[] reservations)
    {
      BaseSet r = new HashSet(2, 1.0f);

      int count = reservations.Length;
      for (int i = 0; i < count; i++)
      {
        IReservation reservation = reservations[i];
        ResetActivityBarStyleCache(reservation);
        int index = GetRowIndex(reservation.Resource);
        if (index != -1)
        {
          ScheduleSheetRow row = ScheduleSheetRowAt(index);
          if (row != null)
          {
            row.RemoveReservation(reservation);
            r.Add(row);
          }
        }
        else if(GetReservationGraphic(reservation)!=null)
          RemoveReservationGraphic(reservation);

        foreach(ScheduleSheetRow row in r)
          InvalidateResource(row.Resource);
      }
    }

    private ScheduleSheetRow ScheduleSheetRowAt(int index)
    {
      return GetRow(index) as ScheduleSheetRow;
    }

    private ReservationGraphicInfo GetReservationGraphic(IReservation reservation)
    {
      // Returns null when the reservation has no graphic in any row.
      return (ReservationGraphicInfo)_reservations[reservation];
    }

    private void SetReservationGraphic(IReservation reservation, ReservationGraphicInfo info)
    {
      _reservations[reservation] = info;
    }

    private void RemoveReservationGraphic(IReservation reservation)
    {
      _reservations.Remove(reservation);
    }

    /// <summary>
    /// Invalidates the row displaying the specified resource.
    /// </summary>
    public void InvalidateResource(IResource resource)
    {
      if (CanInvalidate)
      {
        int row = GetRowIndex(resource);
        if (row != -1)
          InvalidateRow(row);
      }
    }

    /// <summary>
    /// Invalidates the area covered by the specified reservation.
    /// </summary>
    public void InvalidateReservation(IReservation reservation)
    {
      if (CanInvalidate)
      {
        // Bounds come from the cached graphic and are empty if the reservation is not shown. Only
        // the part inside the time area is invalidated.
        RectangleF bounds = GetActivityBounds(reservation);
        if (bounds.IntersectsWith(TimeRectangle))
        {
          bounds.Intersect(TimeRectangle);
          // Skips a zero-size invalidation when the bar only touches the edge of the time area.
          if (bounds.Width != 0 && bounds.Height != 0)
            Invalidate(DrawUtil.CropRectangle(bounds));
        }
      }
    }

    /// <summary>
    /// Invalidates the areas covered by all reservations of the specified activity.
    /// </summary>
    public void InvalidateActivity(IActivity activity)
    {
      if (CanInvalidate)
      {
        foreach (IReservation reservation in activity.Reservations)
          InvalidateReservation(reservation);
      }
    }

    /// <summary>
    /// Returns the bounds of the graphic displaying the specified reservation.
    /// </summary>
    public RectangleF GetActivityBounds(IReservation reservation)
    {
      using (Graphics g = CreateGraphics())
      {
        return GetActivityBounds(g, reservation);
      }
    }

    /// <summary>
    /// Returns the bounds of the graphic displaying the specified reservation.
    /// </summary>
    public RectangleF GetActivityBounds(Graphics g, IReservation reservation)
    {
      ReservationGraphicInfo info = GetReservationGraphic(reservation);
      if (info == null)
        return RectangleF.Empty;
      return info.GetBounds(g);
    }

    /// <summary>
    /// Returns the bounds of the bar and symbols displaying the specified reservation.
    /// </summary>
    public RectangleF GetActivityBarBounds(IReservation reservation)
    {
      using (Graphics g = CreateGraphics())
      {
        return GetActivityBarBounds(g, reservation);
      }
    }

    /// <summary>
    /// Returns the bounds of the bar and symbols displaying the specified reservation.
    /// </summary>
    public RectangleF GetActivityBarBounds(Graphics g, IReservation reservation)
    {
      ReservationGraphicInfo info = GetReservationGraphic(reservation);
      if (info == null)
        return RectangleF.Empty;
      return info.GetBarBounds(g);
    }

    private RectangleF GetStrictReservationBounds(IReservation reservation, ActivityBarStyle style, int row)
    {
      ReservationGraphicInfo info = GetReservationGraphic(reservation);
      if (info == null)
        return RectangleF.Empty;
      RectangleF bounds;
      using (Graphics g = CreateGraphics())
      {
        // Uses the given style alone, not the whole style collection, so the ghost covers only the
        // bar being edited.
        bounds = style.GetBarAndSymbolBounds(g, reservation, this, (int)(GetRowPosition(row) + info.Offset));
      }
      return bounds;
    }

    /// <summary>
    /// Returns information about the element located at the specified point.
    /// </summary>
    /// <param name="point">The point to test, in control coordinates.</param>
    /// <returns>The hit test information.</returns>
    public override HitTestInfo HitTest(Point point)
    {
      HitTestInfo hti = default(HitTestInfo);
      hti.type = HitTestType.None;
      hti.date = GetTime(point.X);
      // Points outside the time area give row -1, which skips the reservation test.
      hti.rowIndex = TimeRectangle.Contains(point) ? RowFromPosition(point.Y) : -1;
      if (hti.rowIndex != -1)
      {
        ScheduleSheetRow row = ScheduleSheetRowAt(hti.rowIndex);
        if (row != null)
        {
          IReservation reservation = row.GetReservation(point);
          if (reservation != null)
          {
            ActivityBarStyleCollection styles = GetActivityBarStyles(reservation);
            if (styles != null)
            {
              ReservationGraphicInfo info = GetReservationGraphic(reservation);
              if (info != null)
              {
                using (Graphics g = CreateGraphics())
                {
                  hti.styleInfo = styles.HitTest(g, reservation, this, hti.rowIndex, (int)info.Offset, point);
                }
              }
            }
            // A reservation under the point counts as hit only if one of its bar styles reports a
            // hit part.
            if (hti.styleInfo.Type != ActivityBarStyle.HitTestType.None)
            {
              hti.type = HitTestType.Reservation;
              hti.reservation = reservation;
            }
          }
        }
      }
      return hti;
    }

    /// <summary>
    /// Layout state of one reservation in its row. YLevel is the stacking level, Levels is the
    /// number of levels in its overlap cluster, and Offset is the pixel shift from the row top.
    /// </summary>
    internal sealed class ReservationGraphicInfo
    {
      private IReservation _reservation;
      private ScheduleSheet _sheet;
      private ScheduleSheetRow _row;
      private float _offset;
      private int _yLevel;
      private int _levels;
      internal int zOrder;

      public ReservationGraphicInfo(ScheduleSheetRow row, IReservation reservation)
      {
        _sheet = row.Sheet;
        _row = row;
        _reservation = reservation;
      }
      public ScheduleSheetRow Row
      {
        get { return _row;  }
      }
      public IReservation Reservation
      {
        get { return _reservation;  }
      }

      public IActivity Activity
      {
        get { return _reservation.Activity; }
      }

      public float Offset
      {
        get { return _offset; }
        set { _offset = value; }
      }

      public int YLevel
      {
        get { return _yLevel; }
        set { _yLevel = value; }
      }

      public int Levels
      {
        get { return _levels; }
        set { _levels = value; }
      }

      public ActivityBarStyleCollection GetActivityBarStyles()
      {
        return _sheet.GetActivityBarStyles(_reservation);
      }

      // Does NOT call row.Layout();
      public void Paint(
        Graphics g, int rowIndex, Rectangle rowBounds, Font font, Brush fore, Brush back, 
        object nextAboveTextBBox, object nextBelowTextBBox)
      {
        ActivityBarStyleCollection abscol = _sheet.GetActivityBarStyles(_reservation);
        if (abscol != null)
        {
          ActivityBarStyle.ActivityBarStylePaintContext ctx = 
            new ActivityBarStyle.ActivityBarStylePaintContext(
                  _sheet, rowIndex, _reservation, 
                  font, fore, back, (int)(rowBounds.Y + _offset));
          ctx.topTextClip = nextAboveTextBBox;
          ctx.bottomTextClip = nextBelowTextBBox;
          // Top text is drawn on bars at level 0, on every bar in one-item-per-line mode, or when
          // the offset leaves at least two style heights per level. Otherwise the text would fall
          // onto the bar above.
          ctx.paintTopText =
            _sheet.GetActivityLayoutStyle(_reservation.Resource) ==
            ActivityLayoutStyle.OneItemPerLine ||
            _yLevel <= 0 ||
            _offset >= _yLevel * _sheet.GetStyleHeight(2);

          abscol.Paint(g, ctx);
        }
      }

      public RectangleF GetTextBounds(Graphics g, bool top)
      {
        // Bounds read row layout state, so the layout is brought up to date first.
        if (!_row.LayoutValid)
          _row.Layout();
        ActivityBarStyleCollection abscol = _sheet.GetActivityBarStyles(_reservation);
        if (abscol == null)
          return Rectangle.Empty;
        RectangleF rect = abscol.GetTextBounds(g, _reservation, _sheet, 
                                  _sheet.Font, (int)(
                        _sheet.GetRowPosition(_sheet.GetRowIndex(_reservation.Resource)) +
                                 _offset), top);
        return rect;
      }

      public RectangleF GetBarBounds(Graphics g)
      {
        if (!_row.LayoutValid)
          _row.Layout();
        ActivityBarStyleCollection abscol = _sheet.GetActivityBarStyles(_reservation);
        if (abscol == null)
          return Rectangle.Empty;
        RectangleF rect = abscol.GetBarAndSymbolBounds(g, _reservation, _sheet,
                          (int)(_sheet.GetRowPosition(_sheet.GetRowIndex(_reservation.Resource)) + 
                                _offset));
        return rect;
      }

      // calls row.Layout() if required
      public RectangleF GetBounds(Graphics g)
      {
        if(!_row.LayoutValid)
          _row.Layout();
        ActivityBarStyleCollection abscol = _sheet.GetActivityBarStyles(_reservation);
        if (abscol == null)
          return RectangleF.Empty;
        RectangleF result = abscol.GetBounds(g, _reservation, _sheet, 
                                  _sheet.Font, (int)(
                        _sheet.GetRowPosition(_sheet.GetRowIndex(_reservation.Resource)) +
                                 _offset));
        return result;
      }

      public bool ContainsBar(Graphics g, Point point)
      {
        RectangleF barRect = GetBarBounds(g);
        return barRect.Contains(point);
      }
    }

    /// <summary>
    /// Paint order for the Pretty style: by z-order, then by level, so higher levels paint later
    /// and on top within one z-order.
    /// </summary>
    private class LevelComparer : IComparer
    {
      public int Compare(Object x, Object y)
      {
        ReservationGraphicInfo ra = (ReservationGraphicInfo)x;
        ReservationGraphicInfo rb = (ReservationGraphicInfo)y;

        int pa = ra.zOrder;
        int pb = rb.zOrder;

        if (pa == pb)
          return ra.YLevel.CompareTo(rb.YLevel);
        else if (pa < pb)
          return -1;
        return 1;
      }
    }

    /// <summary>
    /// Paint order for other styles: by z-order only. Ties keep the start-time order that comes
    /// from the earlier stable sort.
    /// </summary>
    private class ZOrderComparer : IComparer
    {
      public int Compare(Object x, Object y)
      {
        ReservationGraphicInfo ra = (ReservationGraphicInfo)x;
        ReservationGraphicInfo rb = (ReservationGraphicInfo)y;

        int pa = ra.zOrder;
        int pb = rb.zOrder;

        return pa.CompareTo(pb);
      }
    }

    /// <summary>
    /// Orders by activity start time. LayoutReservations relies on this order.
    /// </summary>
    private class StartTimeComparer : IComparer
    {
      public int Compare(Object x, Object y)
      {
        ReservationGraphicInfo ra = (ReservationGraphicInfo)x;
        ReservationGraphicInfo rb = (ReservationGraphicInfo)y;

        return ra.Activity.StartTime.CompareTo(rb.Activity.StartTime);
      }
    }

    /// <summary>
    /// One resource row. It owns the graphics of its reservations and registers each in the
    /// sheet-wide map, so a reservation has at most one graphic.
    /// </summary>
    internal class ScheduleSheetRow : GanttSheetRow
    {
      private IResource _resource;
      private ArrayList _graphics;
      private bool _layoutValid = false;
      private bool _distributionValid = false;

      public ScheduleSheetRow(ScheduleSheet sheet, int height, IResource resource)
        : base(sheet, height, resource)
      {
        _resource = resource;
        ICollection reservations = resource.Reservations;
        int count = reservations.Count;
        // AddReservation skips reservations that already have a graphic in the sheet map, for
        // example one held by another row.
        _graphics = new ArrayList(count);
        foreach (IReservation r in reservations)
          AddReservation(r);
      }

      public IResource Resource
      {
        get { return _resource; }
      }

      public ScheduleSheet Sheet
      {
        get { return (ScheduleSheet)sheet; }
      }

      public IList Graphics
      {
        get { return _graphics; }
      }

      public void AddReservations(ICollection reservations)
      {
        // Adds graphics only for reservations not yet mapped, and invalidates the layout only when
        // something was actually added.
        ArrayList added = new ArrayList(reservations.Count);
        foreach (IReservation r in reservations)
        {
          ReservationGraphicInfo info = Sheet.GetReservationGraphic(r);
          if(info==null)
          {
            info = new ReservationGraphicInfo(this, r);
            added.Add(info);
            Sheet.SetReservationGraphic(r, info);
          }
        }
        if(added.Count!=0)
        {
          _graphics.AddRange(added);
          InvalidateLayout();
        }
      }

      public void AddReservation(IReservation reservation)
      {
        ReservationGraphicInfo info = Sheet.GetReservationGraphic(reservation);
        if (info == null)
        {
          info = new ReservationGraphicInfo(this, reservation);
          _graphics.Add(info);
          Sheet.SetReservationGraphic(reservation, info);
          InvalidateLayout();
        }
      }

      /// <summary>
      /// Removes only the first match and unmaps it. A reservation that is not in this row changes
      /// nothing.
      /// </summary>
      public void RemoveReservation(IReservation reservation)
      {
        int n = _graphics.Count;
        for (int i = 0; i < n; ++i)
        {
          ReservationGraphicInfo info = _graphics[i] as ReservationGraphicInfo;
          if (info.Reservation == reservation)
          {
            _graphics.RemoveAt(i);
            Sheet.RemoveReservationGraphic(reservation);
            InvalidateLayout();
            break;
          }
        }
      }

      /// <summary>
      /// A height change keeps the levels. Only pixel offsets are recomputed, in
      /// UpdateReservationsDistribution.
      /// </summary>
      public void InvalidateLayoutDistribution()
      {
        _distributionValid = false;
      }

      public void InvalidateLayout()
      {
        _layoutValid = false;
      }

      /// <summary>
      /// A row is usable only when both its stacking and its pixel distribution are current.
      /// </summary>
      public bool LayoutValid
      {
        get { return _layoutValid && _distributionValid; }
      }

      /// <summary>
      /// A full layout also sets offsets, so the distribution pass runs only when the stacking is
      /// still valid.
      /// </summary>
      internal void Layout()
      {
        if (!_layoutValid)
          DoLayout();
        else if (!_distributionValid)
          UpdateReservationsDistribution();
        _layoutValid = true;
        _distributionValid = true;
      }

      private void DoLayout()
      {
        // An empty row needs no layout. Layout still marks it valid afterwards.
        int size = _graphics.Count;
        if (size == 0)
          return;

        for (int i = 0; i < size; ++i)
        {
          ReservationGraphicInfo info = (ReservationGraphicInfo) _graphics[i];
          // Stale levels and offsets are cleared, so OneItemPerLine rows, which skip stacking,
          // draw every bar at offset 0.
          info.Offset = 0;
          info.YLevel = 0;
          info.zOrder = Sheet.GetZOrder(info.Reservation);
        }

        // Must run before LayoutReservations, which assigns levels in a single pass over
        // start-sorted bars.
        ILOG.Views.Internal.MergeSort.Sort(_graphics, Sheet._startTimeComparer);

        ActivityLayoutStyle layoutStyle = Sheet.GetActivityLayoutStyle(Resource);
        if (layoutStyle != ActivityLayoutStyle.OneItemPerLine)
          LayoutReservations();

        // Handlers see the built-in levels and may change them before the paint-order sort.
        Sheet.DoLayoutReservations(this);

        // The final order is the paint order. Later entries paint over earlier ones, and
        // GetReservation searches from the end so the top bar is hit first.
        IComparer cmp = (layoutStyle==ActivityLayoutStyle.Pretty)
          ? (IComparer) Sheet._levelComparer
          : (IComparer) Sheet._zOrderComparer;
        ILOG.Views.Internal.MergeSort.Sort(_graphics, cmp);
      }

      protected override void OnRowHeightChanged()
      {
        InvalidateLayoutDistribution();
      }

      private float GetChannelHeight()
      {
        // Leaves a 2-pixel margin at top and bottom. A 40-pixel row gives a 36-pixel channel.
        // Heights under 4 give 0.
        return Math.Max(0, Height - 4);
      }

      /// <summary>
      /// Vertical step between levels. With a 36-pixel channel, a style height of 16 and 3 levels,
      /// the step is (36-16)/2 = 10. It is capped at GetStyleHeight(2) and floored at 0, and a
      /// single level gives 0.
      /// </summary>
      private float ComputeActivityGraphicOffset(int levels)
      {
        float step = levels <= 1
                       ? 0.0f
                       : (GetChannelHeight() - sheet.GetStyleHeight()) / (levels - 1);
        return Math.Max(0, Math.Min(step, sheet.GetStyleHeight(2)));
      }

      private void UpdateReservationsDistribution()
      {
        int n = _graphics.Count;
        for (int i = 0; i < n; ++i)
        {
          ReservationGraphicInfo info = (ReservationGraphicInfo)_graphics[i];
          float offset = ComputeActivityGraphicOffset(info.Levels);
          info.Offset = offset * info.YLevel;
        }
      }

      /// <summary>
      /// Sets offsets for a closed cluster of overlapping bars, at indices start through end
      /// inclusive, from that cluster's level count.
      /// </summary>
      private void DistributeReservations(int start, int end, int levels)
      {
        float offset = ComputeActivityGraphicOffset(levels);
        for (;start <= end; ++start)
        {
          ReservationGraphicInfo info = (ReservationGraphicInfo)_graphics[start];
          info.Offset = offset * info.YLevel;
          info.Levels = levels;
        }
      }

      /// <summary>
      /// Greedy stacking over start-sorted bars. A new cluster starts when a bar begins after the
      /// latest end seen so far. Each bar takes the first level whose last end is not after its
      /// start.
      /// </summary>
      private void LayoutReservations()
      {
        // Levels of areas containing overlapping reservations (e.g. 5 levels
        // means that there are at most 5 overlapping reservations).
        // The array contains that maximum end date of each level.
        ArrayList levels = new ArrayList(5);
        int zmax = -1;
        int count = _graphics.Count;
        int n = 0;
        DateTime maxEnd = DateTime.MinValue, lastStart = DateTime.MinValue;

        for (int i = 0; i < count; ++i)
        {
          ReservationGraphicInfo info = (ReservationGraphicInfo)_graphics[i];
          IActivity activity = info.Activity;
          DateTime start = activity.StartTime;

          // Example: A 8-10, B 9-11, C 12-13. B overlaps A and goes to level 1. C starts after 11,
          // so A and B are closed as a 2-level cluster and C starts a new one.
          if (start > maxEnd)
          {
            if (zmax >= 0)
              DistributeReservations(zmax, i - 1, levels.Count);
            n = 0;
            zmax = i;
            levels.Clear();
          }
          // For bars with the same start as the previous one, the search continues from the
          // previous level. Such bars cannot share a level, so scanning the lower ones is skipped.
          if (i == zmax || start > lastStart)
            n = 0;

          int j = n;
          int lsize = levels.Count;
          for (; j < lsize; ++j)
          {
            // Touching intervals share a level, because the test uses >= and an end equal to the
            // next start is free.
            if (start >= (DateTime)levels[j])
              break;
          }

          info.YLevel = j;
          n = j;
          lastStart = start;

          DateTime newEnd = activity.EndTime;
          if (j < lsize)
          {
            if (newEnd > (DateTime)levels[j])
              levels[j] = newEnd;
          }
          else
            levels.Add(newEnd);
          if (newEnd > maxEnd)
            maxEnd = newEnd;
        }

        // Closes the last open cluster, which the loop never reaches.
        if (zmax >= 0)
          DistributeReservations(zmax, count - 1, levels.Count);
      }

      /// <summary>
      /// Unmaps each graphic from the sheet before dropping it, so the reservations can be added to
      /// a row again.
      /// </summary>
      public void Clear()
      {
        foreach (ReservationGraphicInfo info in _graphics)
        {
          Sheet.RemoveReservationGraphic(info.Reservation);
        }
        _graphics.Clear();
        InvalidateLayout();
      }

      public void Reset()
      {
        // Clear must run first. Otherwise AddReservations finds the old mappings and adds nothing.
        Clear();
        IResource resource = _resource;
        ICollection reservations = resource.Reservations;
        int count = reservations.Count;
        _graphics = new ArrayList(count);
        AddReservations(reservations);
        InvalidateLayout();
      }

      // with dates dilated by visible time interval duration
      private DateTimeInterval GetPaintInterval()
      {
        // Pads the visible interval by its own length on each side. A visible Monday to Tuesday
        // becomes Sunday to Wednesday, so bars whose text or symbols reach into view are still
        // handled.
        DateTimeInterval interval = sheet.VisibleTimeInterval;
        TimeSpan delta = interval.Duration;
        interval.SetInterval(interval.Start.Subtract(delta), interval.End.Add(delta));
        return interval;
      }

      public IReservation GetReservation(Point p)
      {
        if (!LayoutValid)
          Layout();
        using (Graphics g = Sheet.CreateGraphics())
        {
          DateTimeInterval paintInterval = GetPaintInterval();
          // Searches from the top of the paint order, so the topmost overlapping bar wins.
          for (int i = _graphics.Count - 1; i >= 0; --i)
          {
            ReservationGraphicInfo info = (ReservationGraphicInfo)_graphics[i];
            if (info.Reservation.Activity.TimeInterval.Overlaps(paintInterval) &&
                info.ContainsBar(g, p))
              return info.Reservation;
          }
        }
        return null;
      }

      public void Paint(Graphics g, int rowIndex,
        Rectangle rowBounds, Font font, Brush fore, Brush back, 
        bool rightToLeft)
      {
        if(!LayoutValid)
          Layout();

        int topLinesCount = Sheet.ActivityBarStyles.TopLinesCount();
        int bottomLinesCount = Sheet.ActivityBarStyles.BottomLinesCount();

        DateTimeInterval paintInterval = GetPaintInterval();

        int n = _graphics.Count;
        for (int i = 0; i < n; ++i)
        {
          ReservationGraphicInfo info = (ReservationGraphicInfo)_graphics[i];

          object above = null, below = null;
          // Finds, for each bar, the next bar later in paint order on the same offset that has top
          // or bottom text. That text box is passed on as a clip limit. The search is skipped when
          // no style draws such text.
          if (topLinesCount != 0 || bottomLinesCount != 0)
          {
            int j = i + 1;
            bool aboveTextBBoxComputed = topLinesCount==0;
            bool belowTextBBoxComputed = bottomLinesCount==0;
            for (; j < n; ++j)
            {
              ReservationGraphicInfo next = (ReservationGraphicInfo)_graphics[j];
              IActivity activity = next.Activity;
              // The scan stops at the first later bar outside the padded interval.
              if (!activity.TimeInterval.Overlaps(paintInterval))
                break;
              if (next.Offset == info.Offset)
              {
                ActivityBarStyleCollection nextStyles = null;
                if(!aboveTextBBoxComputed)
                {
                  nextStyles = next.GetActivityBarStyles();
                  if (nextStyles.HasTopOrBottomText(activity, true))
                  {
                    above = next.GetTextBounds(g, true);
                    aboveTextBBoxComputed = true;
                  }
                }
                if(!belowTextBBoxComputed)
                {
                  if(nextStyles==null)
                    nextStyles = next.GetActivityBarStyles();
                  if (nextStyles.HasTopOrBottomText(activity, false))
                  {
                    below = next.GetTextBounds(g, false);
                    belowTextBBoxComputed = true;
                  }
                }
              }
              if(aboveTextBBoxComputed && belowTextBBoxComputed)
                break;
            }
          }
          // Bars outside the padded interval are not painted, although they may still have served
          // as clip neighbours above.
          if (info.Activity.TimeInterval.Overlaps(paintInterval))
            info.Paint(g, rowIndex, rowBounds, font, fore, back, above, below);
        }
      }
    }

    private readonly LevelComparer _levelComparer = new LevelComparer();
    private readonly StartTimeComparer _startTimeComparer = new StartTimeComparer();
    private readonly ZOrderComparer _zOrderComparer = new ZOrderComparer();

    /// <summary>
    /// Maps each reservation to its single graphic in any row.
    /// </summary>
    private Hashtable _reservations = new Hashtable(10, .5f);

    private class ScheduleSheetRowCollection : GanttSheetRowCollection
    {
      public ScheduleSheetRowCollection(ScheduleSheet sheet)
        : base(sheet)
      {
      }

      new public ScheduleSheetRow this[int index]
      {
        get { return List[index] as ScheduleSheetRow; }
        set { List[index] = value; }
      }

      new public ScheduleSheet Sheet
      {
        get { return (ScheduleSheet)base.Sheet; }
      }

      public override GanttSheetRow NewInstance(int height, object node)
      {
        if (node is IResource)
          return new ScheduleSheetRow(Sheet, height, (IResource)node);
        return new GanttSheetRow(Sheet, height, node);
      }

      /// <summary>
      /// When all rows are dropped at once, the sheet-wide map is emptied as well.
      /// </summary>
      protected override void OnClearComplete()
      {
        Sheet._reservations.Clear();
      }

      protected override void OnRemove(int index, object value)
      {
        // A removed row unmaps its reservations, so they can be mapped again when shown in another
        // row.
        ScheduleSheetRow row = this[index];
        if (row != null)
          row.Clear();
      }

      protected override void OnRemoveRange(int index, ICollection value)
      {
        foreach (GanttSheetRow row_ in value)
        {
          ScheduleSheetRow row = row_ as ScheduleSheetRow;
          if (row != null)
            row.Clear();
        }
      }
    }

    private int _selectionAnchor = -1;

    private ILOG.Views.Gantt.Data.IReservation _movedReservation;
    private ActivityBarStyle.HitTestInfo _movedReservationBarStyleInfo;
    private ILOG.Views.Gantt.Data.IResource _toResource;
    private Point _clickPoint;
    private DateTime _clickTime;
    private DateTimeInterval _initialTimeInterval;
    private DateTimeInterval _ghostTimeInterval;
    private float _ghostY;
    private float _ghostHeight;
    private bool _oldTimeLineAdjusting;
    private ActivityBarStyle.EditAction _activityInteractionMode;

    private Cursor _moveReservationCursor;
    private Cursor _copyReservationCursor;

    private static readonly object EVENT_ACTIVITYLAYOUT = new object();
    private static readonly object EVENT_CANMOVERESERVATION = new object();
    private static readonly object EVENT_MOVERESERVATION_CURSOR = new object();
    private static readonly object EVENT_BEFORE_MOVERESERVATION = new object();
    private static readonly object EVENT_CANCOPYRESERVATION = new object();
    private static readonly object EVENT_COPYRESERVATION_CURSOR = new object();

    /// <summary>
    /// Indicates whether reservations can have their resource changed interactively.
    /// </summary>
    [DefaultValue(true)]
    [Category("Behavior")]
    [Description("Indicates whether reservations can have their resource changed interactively.")]
    public bool CanMoveReservation
    {
      get { return GetFlag(FlagCanMoveReservation); }
      set
      {
        if(value != CanMoveReservation)
        {
          SetFlag(FlagCanMoveReservation, value);
          OnCanMoveReservationChanged(EventArgs.Empty);
        }
      }
    }
    /// <summary>
    /// Occurs when the CanMoveReservation property is changed on the control.
    /// </summary>
    [
    Category("Property Changed"),
    Description("Occurs when the CanMoveReservation property is changed on the control.")
    ]
    public event EventHandler CanMoveReservationChanged
    {
      add
      {
        Events.AddHandler(EVENT_CANMOVERESERVATION, value);
      }
      remove
      {
        Events.RemoveHandler(EVENT_CANMOVERESERVATION, value);
      }
    }
    /// <summary>
    /// Called when the CanMoveReservation property is changed.
    /// </summary>
    /// <param name="e">An EventArgs containing event data.</param>
    /// <remarks>
    /// Raises the CanMoveReservationChanged event.
    /// This method is invoked by the control when the CanMoveReservation property is changed.
    /// <p/>This method can be overridden in subclasses to examine when the CanMoveReservation property has changed.
    /// Overriding subclasses should call the base class method to ensure the event is raised for external observers.
    /// </remarks>
    protected virtual void OnCanMoveReservationChanged(EventArgs e)
    {
      FireEvent(EVENT_CANMOVERESERVATION, e);
    }

    /// <summary>
    /// Gets or sets the cursor used when moving a reservation.
    /// </summary>
    [
    Category("Appearance"),
    Description("The cursor used when changing the resource of a reservation."),
    Browsable(true)
    ]
    public Cursor MoveReservationCursor
    {
      get
      {
        return _moveReservationCursor;
      }
      set
      {
        // A null value throws here, because Equals is called on it.
        if (!value.Equals(_moveReservationCursor))
        {
          _moveReservationCursor = value;
          OnMoveReservationCursorChanged(EventArgs.Empty);
        }
      }
    }

    internal void ResetMoveReservationCursor()
    {
      _moveReservationCursor = SizeNSCursor;
    }

    internal bool ShouldSerializeMoveReservationCursor()
    {
      // Compares by reference with the default cursor, to decide whether the designer writes the
      // value out.
      return _moveReservationCursor != SizeNSCursor;
    }

    /// <summary>
    /// Occurs when the MoveReservationCursor property is changed on the control.
    /// </summary>
    [
    Category("Property Changed"),
    Description("Occurs when the MoveReservationCursor property is changed on the control.")
    ]
    public event EventHandler MoveReservationCursorChanged
    {
      add
      {
        Events.AddHandler(EVENT_MOVERESERVATION_CURSOR, value);
      }
      remove
      {
        Events.RemoveHandler(EVENT_MOVERESERVATION_CURSOR, value);
      }
    }

    /// <summary>
    ///  Called when the MoveReservationCursor property is changed.
    /// </summary>
    /// <param name="e">An EventArgs containing event data.</param>
    /// <remarks>
    /// Raises the MoveReservationCursorChanged event. 
    /// This method is invoked by the control when the MoveReservationCursor property is changed.
    /// <p/>This method can be overridden in subclasses to examine when the MoveReservationCursor property has changed.
    /// Overriding subclasses should call the base class method to ensure the event is raised for external observers.
    /// </remarks>
    protected virtual void OnMoveReservationCursorChanged(EventArgs e)
    {
      FireEvent(EVENT_MOVERESERVATION_CURSOR, e);
    }

    [NonSerialized]
    private BeforeMoveReservationEventHandler beforeMoveReservation;

    /// <summary>
    /// Event fired before a reservation is moved to another resource using 
    /// the mouse pointer.
    /// </summary>
    [
    Category("Behavior"),
    Description("Event fired before a reservation is moved to another resource using the mouse pointer.")
    ]
    public event BeforeMoveReservationEventHandler BeforeMoveReservation
    {
      add { beforeMoveReservation += value; }
      remove { beforeMoveReservation -= value; }
    }

    /// <summary>
    /// Raises the BeforeMoveReservation event.
    /// </summary>
    /// <param name="e">
    /// A <see cref="BeforeMoveReservationEventArgs"/> that contains the event data.
    /// </param>
    protected virtual void OnBeforeMoveReservation(BeforeMoveReservationEventArgs e)
    {
      if (beforeMoveReservation != null)
        beforeMoveReservation(this, e);
    }

    /// <summary>
    /// Indicates whether reservations can be copied to other resources interactively.
    /// </summary>
    [DefaultValue(true)]
    [Category("Behavior")]
    [Description("Indicates whether reservations can be copied to other resources interactively.")]
    public bool CanCopyReservation
    {
      get { return GetFlag(FlagCanCopyReservation); }
      set
      {
        if(value != CanCopyReservation)
        {
          SetFlag(FlagCanCopyReservation, value);
          OnCanCopyReservationChanged(EventArgs.Empty);
        }
      }
    }

    /// <summary>
    /// Occurs when the CanCopyReservation property is changed on the control.
    /// </summary>
    [
    Category("Property Changed"),
    Description("Occurs when the CanCopyReservation property is changed on the control.")
    ]
    public event EventHandler CanCopyReservationChanged
    {
      add
      {
        Events.AddHandler(EVENT_CANCOPYRESERVATION, value);
      }
      remove
      {
        Events.RemoveHandler(EVENT_CANCOPYRESERVATION, value);
      }
    }
    /// <summary>
    /// Called when the CanCopyReservation property is changed.
    /// </summary>
    /// <param name="e">An EventArgs containing event data.</param>
    /// <remarks>
    /// Raises the CanCopyReservationChanged event.
    /// This method is invoked by the control when the CanCopyReservation property is changed.
    /// <p/>This method can be overridden in subclasses to examine when the CanCopyReservation property has changed.
    /// Overriding subclasses should call the base class method to ensure the event is raised for external observers.
    /// </remarks>
    protected virtual void OnCanCopyReservationChanged(EventArgs e)
    {
      FireEvent(EVENT_CANCOPYRESERVATION, e);
    }

    /// <summary>
    /// Gets or sets the cursor used when copying a reservation.
    /// </summary>
    [
    Category("Appearance"),
    Description("The cursor used when copying a reservation."),
    Browsable(true)
    ]
    public Cursor CopyReservationCursor
    {
      get
      {
        return _copyReservationCursor;
      }
      set
      {
        if (!value.Equals(_copyReservationCursor))
        {
          _copyReservationCursor = value;
          OnCopyReservationCursorChanged(EventArgs.Empty);
        }
      }
    }

    internal void ResetCopyReservationCursor()
    {
      _copyReservationCursor = SizeNSPlusCursor;
    }

    internal bool ShouldSerializeCopyReservationCursor()
    {
      return _copyReservationCursor != SizeNSPlusCursor;
    }

    /// <summary>
    /// Occurs when the CopyReservationCursor property is changed on the control.
    /// </summary>
    [
    Category("Property Changed"),
    Description("Occurs when the CopyReservationCursor property is changed on the control.")
    ]
    public event EventHandler CopyReservationCursorChanged
    {
      add
      {
        Events.AddHandler(EVENT_COPYRESERVATION_CURSOR, value);
      }
      remove
      {
        Events.RemoveHandler(EVENT_COPYRESERVATION_CURSOR, value);
      }
    }

    /// <summary>
    /// Called when the CopyReservationCursor property is changed.
    /// </summary>
    /// <param name="e">An EventArgs containing event data.</param>
    /// <remarks>
    /// Raises the CopyReservationCursorChanged event.
    /// This method is invoked by the control when the CopyReservationCursor property is changed.
    /// <p/>This method can be overridden in subclasses to examine when the CopyReservationCursor property has changed.
    /// Overriding subclasses should call the base class method to ensure the event is raised for external observers.
    /// </remarks>
    protected virtual void OnCopyReservationCursorChanged(EventArgs e)
    {
      FireEvent(EVENT_COPYRESERVATION_CURSOR, e);
    }

    private void InvalidateActivityGhost()
    {
      Invalidate(GetActivityGhostBounds());
    }

    private Rectangle GetActivityGhostBounds()
    {
      RectangleF rect = GetIntervalBounds(_ghostTimeInterval);
      rect.Y = _ghostY; rect.Height = _ghostHeight;
      Rectangle brect = DrawUtil.CropRectangle(rect);
      // Very short bars are widened to about 6 pixels so the ghost stays visible. A 2-pixel bar
      // grows by 2 on each side to 6.
      if (brect.Width < 6)
        brect.Inflate(Math.Max(1, (6 - brect.Width) / 2), 0);
      return brect;
    }

    /// <summary>
    /// Gets the reservation currently edited by an interactive action.
    /// </summary>
    /// <remarks>
    /// This value is null when there is no interaction.
    /// </remarks>
    [Browsable(false)]
    public ILOG.Views.Gantt.Data.IReservation InteractiveReservation
    {
      get { return _movedReservation; }
    }

    /// <summary>
    /// Gets the bar style hit test info of the reservation currently edited by 
    /// an interactive action.
    /// </summary>
    /// <remarks>
    /// This value is null when there is no interaction.
    /// </remarks>
    [Browsable(false)]
    public ActivityBarStyle.HitTestInfo InteractiveBarStyleInfo
    {
      get { return _movedReservationBarStyleInfo; }
    }

    //  Called by OnMouseMove when the mouse hit an activity
    private void OnReservationMouseMove(MouseEventArgs e, HitTestInfo hti)
    {
      ILOG.Views.Gantt.Data.IReservation reservation = hti.Reservation;
      ILOG.Views.Gantt.Data.IActivity activity = reservation.Activity;
      ActivityBarStyle activityBarStyle = hti.StyleInfo.Style;

      if (CanEditActivities && IsActivityEditable(activity))
      {
        ActivityBarStyle.EditAction action =
          GetStyleEditAction(reservation, activityBarStyle, hti.StyleInfo.Type);

        Cursor cursor = GetStyleCursor(reservation, activityBarStyle, action);
        if (cursor != null)
          SetTemporaryCursor(cursor);
        else
          RestoreCursor();
      }
      else
        RestoreCursor();

      if (ShowTooltips)
      {
        // The tooltip is rebuilt only when the pointer moves to another style object, not on every
        // mouse move.
        if (_tooltipObject != hti.StyleInfo.style)
        {
          _tooltip.Active = false;
          string text = null;
          if(EnableStyleToolTips)
          {
            if(hti.StyleInfo.style.ShowToolTip)
              text = GetStyleToolTip(reservation, hti.StyleInfo.Style);
          }
          else
            text = GetActivityToolTip(activity);
          if (text != null && text.Length!=0)
          {
            _tooltip.SetToolTip(this, text);
            _tooltip.Active = true;
          }
          else
            _tooltip.SetToolTip(this, null);
          _tooltipObject = hti.StyleInfo.style;
        }
      }
    }

    //  Called by OnMouseDown when the mouse hit an activity
    private void OnReservationMouseDown(MouseEventArgs e, ILOG.Views.Gantt.Windows.Forms.GanttSheet.HitTestInfo hti)
    {
      bool cntlPressed = (ModifierKeys & Keys.Control) != 0;
      bool shiftPressed = (ModifierKeys & Keys.Shift) != 0;

      // Ctrl starts a copy and Shift a move to another resource, each only if allowed. Ctrl wins
      // when both are held.
      if ((cntlPressed && CanCopyReservation) || (shiftPressed && CanMoveReservation))
      {
        if(cntlPressed)
          SetTemporaryCursor(CopyReservationCursor);
        else
          SetTemporaryCursor(MoveReservationCursor);
        // Selects the row of the grabbed reservation.
        RowController.SetSelectionInterval(hti.Row, hti.Row);
        SetFlag(FlagInteractionStart, true);

        ILOG.Views.Gantt.Data.IReservation reservation = hti.Reservation;

        RectangleF barRect = GetActivityBarBounds(reservation);
        _movedReservation = reservation;
        _movedReservationBarStyleInfo = hti.StyleInfo;
        // The target starts as the current resource, so releasing without changing rows does
        // nothing.
        _toResource = reservation.Resource;
        _ghostTimeInterval = 
          _movedReservationBarStyleInfo.Style.GetTimeInterval(_movedReservation);
        _ghostY = barRect.Y;
        _ghostHeight = barRect.Height;
        _initialTimeInterval = _ghostTimeInterval;
        InvalidateActivityGhost();
      }
      else if (CanEditActivities)
      {
        ILOG.Views.Gantt.Data.IReservation reservation = hti.Reservation;

        RowController.CurrentRow = RowController.IndexOfRow(reservation.Resource);

        _activityInteractionMode = 
            GetStyleEditAction(reservation, 
                               hti.StyleInfo.Style,
                               hti.StyleInfo.Type);
        bool canEdit = IsActivityEditable(reservation.Activity) && 
          _activityInteractionMode != ActivityBarStyle.EditAction.None;

        // Nothing is recorded for bars that cannot be edited, so no interaction starts.
        if (!canEdit)
          return;

        _movedReservation = reservation;
        _movedReservationBarStyleInfo = hti.StyleInfo;

        _initialTimeInterval = 
          _movedReservationBarStyleInfo.Style.GetTimeInterval(_movedReservation);

        RectangleF strictBounds = GetStrictReservationBounds(reservation, 
                                    _movedReservationBarStyleInfo.Style, hti.Row);

        _ghostY = strictBounds.Y;
        _ghostHeight = strictBounds.Height;
        _ghostTimeInterval = _initialTimeInterval;

        if (!InstantEditing)
          InvalidateActivityGhost();

        SetFlag(FlagInteractionStart, true);

        // The time line's adjusting state is saved here and restored when the interaction stops.
        _oldTimeLineAdjusting = TimeLine.Adjusting;
        TimeLine.Adjusting = true;

        if (ShowEditingToolTips && 
            _movedReservationBarStyleInfo.Style.ShowEditingToolTip)
          EditingToolTip.ShowToolTip(
            this, _movedReservation, 
            new Point(e.X, GetRowPosition(hti.Row)), 
            _movedReservationBarStyleInfo.Style, 
            _activityInteractionMode, _initialTimeInterval);
      }
    }

    /// <summary>
    /// Method for handling the Windows messages WM_CANCELMODE and WM_CONTEXTMENU.
    /// </summary>
    protected override void WndProc(ref Message m)
    {
      const int WM_CANCELMODE = 0x001F;
      const int WM_CONTEXTMENU = 0x007B;
      switch (m.Msg)
      {
        // The system cancels mouse capture here, for example when focus moves to another window.
        // The drag ends without applying the edit.
        case WM_CANCELMODE:
          if(InInteraction())
          {
            StopInteraction(false);
            InternalInvalidate();
          }
          _cancelInteraction = true;
          break;
        case WM_CONTEXTMENU:
          // A context menu would break the drag, so the message is not passed to the base handler
          // while an interaction runs.
          if(InInteraction())
          {
            // By passing the context menu call only when
            // no interaction is currently performed.
            return;
          }
          break;
      }
      base.WndProc(ref m);
    }

    private bool _cancelInteraction;

    private bool InInteraction()
    {
      return GetFlag(FlagInteractionStart) ||
        GetFlag(FlagCopyingReservation) ||
        GetFlag(FlagMovingActivity) ||
        GetFlag(FlagMovingReservation) ||
        GetFlag(FlagSelectingRows);
    }

    /// <summary>
    /// Tests whether a reservation can be dropped on a resource.
    /// </summary>
    /// <remarks>
    /// A reservation cannot be dragged to a resource if the resource
    /// is already involved in this activity.
    /// </remarks>
    /// <param name="activity">The activity of the dragged reservation.</param>
    /// <param name="resource">The target resource.</param>
    /// <returns>true if the reservation can be dropped on the resource.</returns>
    private bool CanDropReservation(ILOG.Views.Gantt.Data.IActivity activity, 
      ILOG.Views.Gantt.Data.IResource resource)
    {
      // One activity may have at most one reservation on a resource.
      foreach (Data.IReservation reservation in resource.Reservations)
      {
        if (reservation.Activity == activity)
          return false;
      }
      return true;
    }

    private void StopInteraction()
    {
      StopInteraction(true);
    }

    /// <summary>
    /// Only one interaction branch runs. When validate is false, nothing is written to the model,
    /// but the flags and state are still cleared.
    /// </summary>
    private void StopInteraction(bool validate)
    {
      bool wasActive = false;
      try
      {
        if (GetFlag(FlagInteractionStart))
        {
          SetFlag(FlagInteractionStart, false);
          TimeLine.Adjusting = _oldTimeLineAdjusting;
          InvalidateActivityGhost();
        }
        else if (GetFlag(FlagMovingReservation))
        {
          wasActive = true;
          bool isCopy = GetFlag(FlagCopyingReservation);
          // For a copy, the copy flag clears both of its bits. For a move, only the move bit is
          // cleared.
          if(GetFlag(FlagCopyingReservation))
            SetFlag(FlagCopyingReservation, false);
          else
            SetFlag(FlagMovingReservation, false);
          InvalidateActivityGhost();

          if(validate && _toResource != null && 
            _movedReservation.Resource != _toResource)
          {
            BeforeMoveReservationEventArgs ea =
              new BeforeMoveReservationEventArgs(
                _movedReservation, _toResource, isCopy);
            OnBeforeMoveReservation(ea);
            // Handlers may cancel. A copy onto a resource already in the activity is dropped. A
            // move there removes the dragged reservation instead, so the activity never has two
            // reservations on one resource.
            if (!ea.Cancel)
            {
              bool test = CanDropReservation(_movedReservation.Activity, _toResource);
              if(isCopy)
              {
                if (test)
                {
                  IReservation reservation = GanttModel.NewReservation(_movedReservation.Activity, _toResource);
                  GanttModel.Reservations.Add(reservation);
                }
              }
              else if (test)
                _movedReservation.Resource = _toResource;
              else
                GanttModel.Reservations.Remove(_movedReservation);
            }
          }
          _movedReservation = null;
          // The state is cleared whether or not the edit was applied, so InteractiveReservation
          // becomes null.
          _movedReservationBarStyleInfo.Reset();
          _toResource = null;
        }
        else if (GetFlag(FlagMovingActivity))
        {
          wasActive = true;
          SetFlag(FlagMovingActivity, false);
          TimeLine.Adjusting = _oldTimeLineAdjusting;

          // With instant editing the model was already updated during the drag. Only the
          // activity's adjusting mode is ended here.
          if (!InstantEditing)
          {
            InvalidateActivityGhost();
            if (validate)
            {
              BeforeEditActivityEventArgs ea = 
                new BeforeEditActivityEventArgs(_movedReservation.Activity, _initialTimeInterval,
                                                _ghostTimeInterval, 
                                                _movedReservationBarStyleInfo.Style,
                                                _activityInteractionMode);
              // Handlers see the first and last intervals and may change NewTimeInterval, which is
              // the value written.
              OnBeforeEditActivity(ea);
              if (!ea.Cancel)
              {
                switch (_activityInteractionMode)
                {
                  case ActivityBarStyle.EditAction.FromAndToProperties:
                    _movedReservationBarStyleInfo.Style.SetFromAndToPropertyValue(_movedReservation, ea.NewTimeInterval);
                    break;
                  case ActivityBarStyle.EditAction.FromProperty:
                    _movedReservationBarStyleInfo.Style.SetFromPropertyValue(_movedReservation, ea.NewTimeInterval.Start);
                    break;
                  case ActivityBarStyle.EditAction.ToProperty:
                    _movedReservationBarStyleInfo.Style.SetToPropertyValue(_movedReservation, ea.NewTimeInterval.End);
                    break;
                }
              }
            }
          }
          else
            _movedReservation.Activity.Adjusting = false;

          _movedReservation = null;
          _movedReservationBarStyleInfo.Reset();
        }
        else if (GetFlag(FlagSelectingRows))
        {
          wasActive = true;
          _selectionAnchor = -1;
          SetFlag(FlagSelectingRows, false);
        }
      }
      finally
      {
        // Runs even if a handler throws, so the tooltip is hidden and EndInteraction is raised for
        // any interaction that had begun.
        EditingToolTip.HideToolTip(this);
        if (wasActive)
          OnEndInteraction(EventArgs.Empty);
      }
    }

    /// <summary>
    /// Called when the user releases a mouse button over the sheet control.
    /// </summary>
    /// <remarks>
    /// Do not call this method directly. This method is called by the
    /// Windows Forms framework.
    /// </remarks>
    /// <param name="e">The mouse event arguments.</param>
    protected override void OnMouseUp(MouseEventArgs e)
    {
      try
      {
        base.OnMouseUp(e);
        if (e.Button == MouseButtons.Left)
          StopInteraction();
      }
      catch (Exception exception)
      {
        UnhandledExceptionEventArgs ea = new UnhandledExceptionEventArgs(exception, false);
        OnInteractionException(ea);
      }
    }

    /// <summary>
    /// Called when the mouse pointer moves over the sheet control.
    /// </summary>
    /// <remarks>
    /// Do not call this method directly. This method is called by the
    /// Windows Forms framework.
    /// </remarks>
    /// <param name="e">The mouse event arguments</param>
    protected override void OnMouseMove(MouseEventArgs e)
    {
      try
      {
        base.OnMouseMove(e);
        if (GetFlag(FlagInteractionStart))
        {
          EnsureVisible(GetTime(e.X));
          int mx = Math.Abs(e.X - _clickPoint.X);
          int my = Math.Abs(e.Y - _clickPoint.Y);
          Size dragSize = SystemInformation.DragSize;
          // Nothing starts until the pointer has moved beyond the system drag size, so a plain
          // click does not edit.
          if (mx > dragSize.Width || my > dragSize.Height)
          {
            if (_movedReservation != null)
            {
              bool isEditable = IsActivityEditable(_movedReservation.Activity) && 
                _activityInteractionMode != ActivityBarStyle.EditAction.None;

              // The modifiers are read again at drag start, so the mode follows the keys held when
              // the drag begins, not when the button went down.
              bool shift = 
                (ModifierKeys & Keys.Shift) != 0;
              bool control = 
                (ModifierKeys & Keys.Control) != 0;

              SetFlag(FlagInteractionStart, false);
              if ((control && CanCopyReservation) ||
                  (shift && CanMoveReservation))
              {
                if(control)
                {
                  SetTemporaryCursor(CopyReservationCursor);
                  SetFlag(FlagCopyingReservation|FlagMovingReservation, true);
                }
                else
                {
                  SetFlag(FlagMovingReservation, true);
                  SetTemporaryCursor(MoveReservationCursor);
                }
                EditingToolTip.HideToolTip(this);
                OnBeginInteraction(EventArgs.Empty);
              }
              else if (isEditable)
              {
                if (_activityInteractionMode 
                      == ActivityBarStyle.EditAction.FromAndToProperties)
                  SetTemporaryCursor(MoveActivityCursor);

                SetFlag(FlagMovingActivity, true);
                if (InstantEditing)
                  _movedReservation.Activity.Adjusting = true;
                else
                {
                  InvalidateActivityGhost();
                  _ghostTimeInterval = _movedReservationBarStyleInfo.Style
                                            .GetTimeInterval(_movedReservation);
                  InvalidateActivityGhost();
                }
                OnBeginInteraction(EventArgs.Empty);
              }
            }
            else
            {
              // range selection here
              SetFlag(FlagInteractionStart, false);
              SetFlag(FlagSelectingRows, true);
              OnBeginInteraction(EventArgs.Empty);
            }
          }
        }
        else if (GetFlag(FlagMovingReservation))
        {
          int row = RowFromPosition(e.Y);
          // Outside any row the last target is kept.
          if (row != -1)
          {
            IResource na = GetResourceAt(row);
            bool rowChanged = (na != _toResource);
            if (rowChanged)
            {
              _toResource = na;
              InvalidateActivityGhost();
            }
            EnsureRowVisible(row);
            if (rowChanged)
            {
              // Places the ghost below the row's top text lines, after the 2-pixel margin that
              // GetChannelHeight also leaves.
              _ghostY = GetRowPosition(row) + 2 + 
                ActivityBarStyles.TopLinesCount() * GetFontHeight();
              InvalidateActivityGhost();
            }
          }
        }
        else if (GetFlag(FlagMovingActivity))
        {
          EnsureVisible(GetTime(e.X));
          // The delta is measured from the press time and applied to the initial interval, so
          // snapping does not add up over mouse moves.
          DateTime time = GetTime(e.X);
          TimeSpan delta = time.Subtract(_clickTime);
          DateTimeInterval origInter;
          if (InstantEditing)
            origInter = _movedReservationBarStyleInfo.Style.GetTimeInterval(_movedReservation);
          else
          {
            origInter = _ghostTimeInterval;
            InvalidateActivityGhost();
          }
          DateTime tmpStart;
          DateTime tmpEnd;
          switch (_activityInteractionMode)
          {
            case ActivityBarStyle.EditAction.FromAndToProperties:
              tmpStart = SnapTime(_initialTimeInterval.Start + delta, 
                _movedReservation, _movedReservationBarStyleInfo.Style, _activityInteractionMode);
              // Moving and start-dragging both keep the current duration and shift the end with
              // the start.
              tmpEnd = tmpStart.Add(origInter.Duration);
              break;
            case ActivityBarStyle.EditAction.FromProperty:
              tmpStart = SnapTime(_initialTimeInterval.Start + delta,
                _movedReservation, _movedReservationBarStyleInfo.Style, _activityInteractionMode);
              tmpEnd = tmpStart.Add(origInter.Duration);
              break;
            case ActivityBarStyle.EditAction.ToProperty:
              tmpEnd = SnapTime(_initialTimeInterval.End + delta,
                _movedReservation, _movedReservationBarStyleInfo.Style, _activityInteractionMode);
              tmpStart = origInter.Start;
              // When only the ghost is drawn, an end dragged before the start is clamped to a
              // zero-length interval.
              if (!InstantEditing && tmpEnd < tmpStart)
                tmpEnd = tmpStart;
              break;
            default:
              tmpStart = origInter.Start;
              tmpEnd = origInter.End;
              break;
          }
          DateTimeInterval newInter = new DateTimeInterval(tmpStart, tmpEnd);

          if (InstantEditing)
          {
            // With instant editing each move is a separate cancellable edit from the current to
            // the new interval.
            BeforeEditActivityEventArgs ea = 
              new BeforeEditActivityEventArgs(_movedReservation.Activity, 
                                              origInter, newInter,
                                              _movedReservationBarStyleInfo.Style,
                                              _activityInteractionMode);
            OnBeforeEditActivity(ea);
            if (!ea.Cancel)
            {
              switch (_activityInteractionMode)
              {
                case ActivityBarStyle.EditAction.FromAndToProperties:
                  _movedReservationBarStyleInfo.Style.SetFromAndToPropertyValue(_movedReservation, ea.NewTimeInterval);
                  break;
                case ActivityBarStyle.EditAction.FromProperty:
                  _movedReservationBarStyleInfo.Style.SetFromPropertyValue(_movedReservation, ea.NewTimeInterval.Start);
                  break;
                case ActivityBarStyle.EditAction.ToProperty:
                  _movedReservationBarStyleInfo.Style.SetToPropertyValue(_movedReservation, ea.NewTimeInterval.End);
                  break;
              }
            }
          }
          else
            _ghostTimeInterval = newInter;

          if (!InstantEditing)
            InvalidateActivityGhost();
          else
            newInter = _movedReservationBarStyleInfo.Style.GetTimeInterval(_movedReservation);

          EditingToolTip.Update(this, _activityInteractionMode, newInter);

          if (CanInvalidate)
            Update();
        }
        else if (GetFlag(FlagSelectingRows))
        {
          // The row index is clamped to the existing rows, so dragging past the first or last row
          // selects up to that edge.
          int index = RowIndexFromPosition(e.Y + 
                                           VerticalOffset- TimeRectangle.Y);
          if (index < 0)
            index = 0;
          else if (index >= RowCount)
            index = RowCount - 1;
          RowController.SetSelectionInterval(_selectionAnchor, index);
          bool adj = RowController.FirstVisibleRowAdjusting;
          // Adjusting mode is switched on only around the scroll and then restored.
          RowController.FirstVisibleRowAdjusting = true;
          EnsureRowVisible(index);
          RowController.FirstVisibleRowAdjusting = adj;

          if (CanInvalidate)
            Update();
        }
        else
        {
          HitTestInfo hti = HitTest(new Point(e.X, e.Y));
          switch (hti.Type)
          {
            case HitTestType.Reservation:
              OnReservationMouseMove(e, hti);
              break;
            case HitTestType.None:
              _tooltip.SetToolTip(this, null);
              _tooltipObject = null;
              RestoreCursor();
              break;
          }
        }
      }
      catch (Exception exception)
      {
        UnhandledExceptionEventArgs ea = new UnhandledExceptionEventArgs(exception, false);
        OnInteractionException(ea);
      }
    }

    /// <summary>
    /// Creates and initializes the time range that applications may use to query
    /// the start and end dates.
    /// </summary>
    /// <returns>A time range covering the reservations of the Gantt model.</returns>
    protected override ITimeRange CreateDefaultTimeRange()
    {
      return new ReservationsTimeRange(GanttModel);
    }

  } // class ScheduleSheet
} // Namespace ILOG.Views.Gantt.Windows.Forms
