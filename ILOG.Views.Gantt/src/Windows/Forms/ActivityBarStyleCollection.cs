/*
 * Keeps an ordered list of activity bar styles that are layered to draw one activity row of a
 * Gantt sheet, and raises CollectionChanged after inserts, removals, replacements, clears and
 * range changes. When ListenToStylesModifications is true at the moment a style enters or leaves,
 * the collection attaches or detaches its own StyleChanged handler, so edits to a member style are
 * re-raised as CollectionChanged. The drawing, hit-test and bounds methods place each style
 * vertically by adding (largest top line count of the sheet's ActivityBarStyles minus the style's
 * own top line count) times the sheet's font height, so every style's bar lines up on one
 * baseline.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel.Design.Serialization;
using ILOG.Views.Gantt.Data;

namespace ILOG.Views.Gantt.Windows.Forms
{
  /// <exclude />
  [DesignerSerializer("ILOG.Views.Gantt.Windows.Forms.Design.ActivityBarStyleCollectionSerializer", typeof(CodeDomSerializer))]
  public class ActivityBarStyleCollection : CollectionBase
  {
    /// <summary>
    /// Always raised with EventArgs.Empty, whatever changed; it carries no index or item.
    /// </summary>
    public event EventHandler CollectionChanged;
    /// <summary>
    /// Read only when items are inserted, removed, replaced or cleared, so toggling it does not
    /// attach or detach handlers on styles already in the list.
    /// </summary>
    bool _listenToStyleModif = false;

    /// <exclude />
    public ActivityBarStyleCollection()
    {
    }

    /// <exclude />
    internal bool ListenToStylesModifications
    {
      get
      {
        return _listenToStyleModif;
      }
      set
      {
        _listenToStyleModif = value;
      }
    }

    /// <exclude />
    public ActivityBarStyle this[int index]
    {
      get
      {
        return (ActivityBarStyle)List[index];
      }
      set
      {
        // Writing through List rather than InnerList makes CollectionBase call OnSetComplete,
        // which moves the StyleChanged handler and raises CollectionChanged.
        List[index] = value;
      }
    }

    /// <exclude />
    public ActivityBarStyle this[string name]
    {
      get
      {
        // Linear scan in list order: with duplicate names the first match wins, and null comes
        // back when nothing matches.
        foreach (ActivityBarStyle style in this)
        {
          if ( style.Name == name )
            return style;
        }
        return null;
      }
    }

    void StyleHasChanged(object sender, EventArgs e)
    {
      // Style edits are reported as a whole-collection change, so subscribers react the same way
      // as to an insert or removal.
      OnCollectionChanged(EventArgs.Empty);
    }

    /// <exclude />
    protected virtual void OnCollectionChanged(EventArgs e)
    {
      if (CollectionChanged != null)
        CollectionChanged(this, e);
    }

    /// <exclude />
    public void Set(ActivityBarStyle[] collection)
    {
      // InnerList.Clear skips OnClear and OnClearComplete, so the only notification comes from the
      // following AddRange.
      InnerList.Clear();
      AddRange(collection);
    }
    /// <exclude />
    public void Set(ActivityBarStyleCollection collection)
    {
      InnerList.Clear();
      // If collection is this same instance, it is already empty after the clear, so the result is
      // an empty collection.
      AddRange(collection);
    }
    /// <exclude />
    public int Add(ActivityBarStyle value)
    {
      // Going through List triggers OnInsertComplete, which wires the handler and raises
      // CollectionChanged for this one item.
      return List.Add(value);
    }
    /// <exclude />
    public void AddRange(ActivityBarStyle[] value)
    {
      InsertRange(Count, value);
    }
    /// <exclude />
    public void AddRange(ActivityBarStyleCollection value)
    {
      // Copies into an array first so InsertRange works on a snapshot rather than on the live
      // source collection.
      ActivityBarStyle[] array = new ActivityBarStyle[value.Count];
      value.CopyTo(array, 0);
      InsertRange(Count, array);
    }
    /// <exclude />
    public bool Contains(ActivityBarStyle value)
    {
      return List.Contains(value);
    }
    /// <exclude />
    public void CopyTo(ActivityBarStyle[] array, int index)
    {
      List.CopyTo(array, index);
    }
    /// <exclude />
    public int IndexOf(ActivityBarStyle value)
    {
      return List.IndexOf(value);
    }
    /// <exclude />
    public void Insert(int index, ActivityBarStyle value)
    {
      List.Insert(index, value);
    }
    /// <exclude />
    public void Remove(ActivityBarStyle value)
    {
      List.Remove(value);
    }
    /// <exclude />
    public void RemoveRange(int index, int count)
    {
      // Removed items are copied out before removal so OnRemoveRangeComplete can still detach
      // their handlers. An index and count running past the end make this copy throw before
      // anything is removed.
      ActivityBarStyle[] values = new ActivityBarStyle[count];
      InnerList.CopyTo(index, values, 0, count);
      OnRemoveRange(index, values);
      InnerList.RemoveRange(index, count);
      OnRemoveRangeComplete(index, values);
    }
    /// <exclude />
    public void InsertRange(int index, ActivityBarStyle[] value)
    {
      // Inserting into InnerList skips the per-item hooks, so a range of three styles raises
      // CollectionChanged once, from OnInsertRangeComplete, instead of three times.
      OnInsertRange(index, value);
      InnerList.InsertRange(index, value);
      OnInsertRangeComplete(index, value);
    }

    /// <exclude />
    protected override void OnClear()
    {
      // Handlers must be detached before base.OnClear runs, while the items are still in the list
      // to enumerate.
      if ( ListenToStylesModifications )
      {
        foreach ( ActivityBarStyle style in this )
        {
          style.StyleChanged -= new EventHandler(StyleHasChanged);
        }
      }
      base.OnClear();
      // Raised here before the items are gone and again from OnClearComplete afterwards, so one
      // Clear gives subscribers two notifications.
      OnCollectionChanged(EventArgs.Empty);
    }

    /// <exclude />
    protected override void OnClearComplete()
    {
      base.OnClearComplete();
      OnCollectionChanged(EventArgs.Empty);
    }
    /// <exclude />
    protected override void OnInsertComplete(int index, object value)
    {
      base.OnInsertComplete(index, value);
      // Handlers are registered only while listening; CollectionChanged is raised always, as for
      // remove and set.
      if ( ListenToStylesModifications )
      {
        ActivityBarStyle style = (ActivityBarStyle)value;
        style.StyleChanged += new EventHandler(StyleHasChanged);
      }
      OnCollectionChanged(EventArgs.Empty);
    }
    /// <exclude />
    protected override void OnRemoveComplete(int index, object value)
    {
      if ( ListenToStylesModifications )
      {
        ActivityBarStyle style = (ActivityBarStyle)value;
        style.StyleChanged -= new EventHandler(StyleHasChanged);
      }
      base.OnRemoveComplete(index, value);
      OnCollectionChanged(EventArgs.Empty);
    }
    /// <exclude />
    protected override void OnSetComplete(int index, object oldvalue, object newvalue)
    {
      if ( ListenToStylesModifications )
      {
        // The old style loses the handler and the new one gains it, keeping exactly the current
        // members subscribed.
        ActivityBarStyle style = (ActivityBarStyle)oldvalue;
        style.StyleChanged -= new EventHandler(StyleHasChanged);
        style = (ActivityBarStyle)newvalue;
        style.StyleChanged += new EventHandler(StyleHasChanged);
      }
      base.OnSetComplete(index, oldvalue, newvalue);
      OnCollectionChanged(EventArgs.Empty);
    }
    /// <exclude />
    protected virtual void OnInsertRangeComplete(int index, ActivityBarStyle[] objects)
    {
      if ( ListenToStylesModifications )
      {
        foreach ( ActivityBarStyle style in objects )
        {
          style.StyleChanged += new EventHandler(StyleHasChanged);
        }
      }
      OnCollectionChanged(EventArgs.Empty);
    }
    /// <exclude />
    protected virtual void OnRemoveRangeComplete(int index, ActivityBarStyle[] objects)
    {
      if ( ListenToStylesModifications )
      {
        foreach ( ActivityBarStyle style in objects )
        {
          style.StyleChanged -= new EventHandler(StyleHasChanged);
        }
      }
      OnCollectionChanged(EventArgs.Empty);
    }
    /// <exclude />
    protected virtual void OnInsertRange(int index, ICollection objects)
    {
    }
    /// <exclude />
    protected virtual void OnRemoveRange(int index, ICollection objects)
    {
    }

    /// <exclude />
    internal int NumberOfLines()
    {
      // The top and bottom maxima may come from different styles: style A with 2 top and 0 bottom
      // lines plus style B with 0 top and 1 bottom line gives 1 + 2 + 1 = 4. An empty collection
      // gives 1.
      int topLines = 0;
      int bottomLines = 0;
      foreach ( ActivityBarStyle style in this )
      {
        topLines = Math.Max(style.TopLinesCount, topLines);
        bottomLines = Math.Max(style.BottomLinesCount, bottomLines);
      }
      // add one for the bar
      return 1 + topLines + bottomLines;
    }

    /// <exclude />
    internal bool HasTopOrBottomText(IActivity activity, bool top)
    {
      // True as soon as any style gives a non-null, non-empty text for the requested side; false
      // for an empty collection.
      foreach ( ActivityBarStyle style in this )
      {
        ActivityBarText text = top ? style.TopText : style.BottomText;
        string str = text.GetText(activity);
        if ( str != null && str.Length != 0 )
          return true;
      }
      return false;
    }

    /// <exclude />
    internal int TopLinesCount()
    {
      int topLines = 0;
      foreach ( ActivityBarStyle style in this )
      {
        topLines = Math.Max(style.TopLinesCount, topLines);
      }
      return topLines;
    }

    /// <exclude />
    internal int BottomLinesCount()
    {
      int bottomLines = 0;
      foreach ( ActivityBarStyle style in this )
      {
        bottomLines = Math.Max(style.BottomLinesCount, bottomLines);
      }
      return bottomLines;
    }

    /// <exclude />
    internal void Paint(Graphics g,ActivityBarStyle.ActivityBarStylePaintContext context)
    {
      // The maximum is taken from the sheet's collection, not from this one, so styles line up
      // with the sheet's layout.
      int topLines = context.sheet.ActivityBarStyles.TopLinesCount();
      int originalVerticalPos = context.verticalPos;
      bool rtl = context.sheet.IsRightToLeft();
      foreach ( ActivityBarStyle style in this )
      {
        // Example: sheet maximum 2 top lines, style with 1, font height 12, giving
        // originalVerticalPos + 12. context.verticalPos and barBounds are overwritten for each
        // style and keep the last style's values afterwards.
        context.verticalPos = originalVerticalPos + (topLines - style.TopLinesCount) * context.sheet.GetFontHeight();
        context.barBounds = style.GetNormalBarBounds(g, context.Object, context.sheet, context.verticalPos, rtl);
        if ( style.OwnerDraw )
          style.OwnerDrawPaint(g, context);
        else 
          style.Paint(g, context);
      }
    }

    /// <exclude />
    internal RectangleF GetBoundsForLinks(Graphics g, IActivity activity, GanttSheet sheet, int yPos)
    {
      int topLines = sheet.ActivityBarStyles.TopLinesCount();
      foreach ( ActivityBarStyle style in this )
      {
        // The first style in list order that allows link connection and has a non-zero width
        // supplies the rectangle. Later styles are not consulted.
        if ( style.AllowConstraintLinkConnection )
        {
          int vp = yPos + (topLines - style.TopLinesCount) * sheet.GetFontHeight();
          RectangleF r = style.GetBarAndSymbolBounds(g, activity, sheet, vp);
          if ( r.Width != 0 )
            return r;
        }
      }
      // Rectangle.Empty converts implicitly to an empty RectangleF when no style qualifies.
      return Rectangle.Empty;
    }

    /// <exclude />
    internal ActivityBarStyle.HitTestInfo HitTest(Graphics g, object obj, GanttSheet sheet, int row, int offset, Point point)
    {
      int topLines = sheet.ActivityBarStyles.TopLinesCount();
      // offset shifts the row's top position, and the per-style line offset is added on top of it.
      int yPos = sheet.GetRowPosition(row)+offset;
      // test the styles in reverse order, so that hit test info is specified
      // by the last style in the collection in case of overlapping styles
      for ( int i = Count - 1; i >= 0; i-- )
      {
        ActivityBarStyle style = this[i];
        if ( style.Interactive )
        {
          int vp = yPos + (topLines - style.TopLinesCount) * sheet.GetFontHeight();
          ActivityBarStyle.HitTestInfo info;
          if ( style.OwnerDraw )
            info = style.OwnerDrawHitTest(g, obj, sheet, row, vp, point);
          else
            info = style.HitTest(g, obj, sheet, row, vp, point);
          // Non-interactive styles and misses are skipped. The first hit found walking backwards
          // is returned.
          if ( info.Type != ActivityBarStyle.HitTestType.None )
            return info;
        }
      }
      return new ActivityBarStyle.HitTestInfo(ActivityBarStyle.HitTestType.None);
    }

    /// <exclude />
    internal RectangleF GetBarAndSymbolBounds(Graphics g, object obj, GanttSheet sheet, int yPos)
    {
      RectangleF r = RectangleF.Empty;
      int topLines = sheet.ActivityBarStyles.TopLinesCount();
      // The flag keeps the initial RectangleF.Empty, located at 0,0, out of the union; otherwise
      // the result would stretch to the origin.
      bool set = true;
      foreach ( ActivityBarStyle style in this )
      {
        int vp = yPos + (topLines - style.TopLinesCount) * sheet.GetFontHeight();
        RectangleF r2 = style.GetBarAndSymbolBounds(g, obj, sheet, vp);
        // Styles whose rectangle has zero width or height add nothing. If none qualifies the
        // result stays RectangleF.Empty.
        if ( r2.Width != 0 && r2.Height != 0 )
        {
          if ( set )
          {
            set = false;
            r = r2;
          }
          else
            r = RectangleF.Union(r, r2);
        }
      }
      return r;
    }

    /// <exclude />
    internal RectangleF GetBounds(Graphics g, object obj, GanttSheet sheet, Font font, int yPos)
    {
      RectangleF r = RectangleF.Empty;
      int topLines = sheet.ActivityBarStyles.TopLinesCount();
      bool set = true;
      foreach ( ActivityBarStyle style in this )
      {
        int vp = yPos + (topLines - style.TopLinesCount) * sheet.GetFontHeight();
        // Same union rule as GetBarAndSymbolBounds, but each style's bounds are computed with the
        // given font.
        RectangleF r2 = style.GetBounds(g, obj, sheet, font, vp);
        if ( r2.Width != 0 && r2.Height != 0 )
        {
          if ( set )
          {
            set = false;
            r = r2;
          }
          else
            r = RectangleF.Union(r, r2);
        }
      }
      return r;
    }

    /// <exclude />
    internal RectangleF GetTextBounds(Graphics g, object obj, GanttSheet sheet, Font font, int yPos, bool top)
    {
      RectangleF r = RectangleF.Empty;
      int topLines = sheet.ActivityBarStyles.TopLinesCount();
      bool set = true;
      foreach ( ActivityBarStyle style in this )
      {
        ActivityBarText text = top ? style.TopText : style.BottomText;
        string str = text.GetText(obj);
        // Only styles that produce non-empty text on the requested side contribute, so styles with
        // no text there never widen the result.
        if (str != null && str.Length != 0)
        {
          int vp = yPos + (topLines - style.TopLinesCount) * sheet.GetFontHeight();
          RectangleF r2 = style.GetBounds(g, obj, sheet, font, vp, false, text);
          if ( r2.Width != 0 && r2.Height != 0 )
          {
            if ( set )
            {
              set = false;
              r = r2;
            }
            else
              r = RectangleF.Union(r, r2);
          }
        }
      }
      return r;
    }
  }
}
