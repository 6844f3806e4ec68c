using System;
using System.ComponentModel.Design.Serialization;
using ILOG.Views.Gantt;
namespace ILOG.Views.Gantt.Windows.Forms
{
  /// <summary>
  /// This class represents the collection of bar styles of a calendar view.
  /// </summary>
  [DesignerSerializer("ILOG.Views.Gantt.Windows.Forms.Design.CalendarStyleCollectionSerializer", typeof(CodeDomSerializer))]
  public class CalendarViewBarStyleCollection : System.Collections.CollectionBase
  {
    /// <summary>
    /// This event is raised when the collection of styles has changed. 
    /// </summary>
    /// <remarks>
    /// This event is raised when a new style is added in the collection.
    /// </remarks>
    public event EventHandler CollectionChanged;

    /// <summary>
    /// Appearance changes and layout changes are raised separately so listeners can skip re-layout
    /// when only colours change.
    /// </summary>
    internal event EventHandler StyleChanged;
    internal event EventHandler LayoutChanged;

    /// <summary>
    /// Off by default: until it is enabled no handlers are hooked, and items already in the list
    /// when it is turned on stay unhooked.
    /// </summary>
    private bool _listenToStyleModif = false;

    /// <summary>
    /// Default constructor.
    /// </summary>
    public CalendarViewBarStyleCollection()
    {}

    internal bool ListenToStylesModifications {
      get {
        return _listenToStyleModif;
      }
      set {
        _listenToStyleModif = value;
      }
    }

    //--------------------------------------------------------------------------
    /// <summary>
    /// This method provides access to a bar style in the collection.
    /// </summary>
    /// <param name="index">
    /// Position of the bar style in the collection.
    /// </param>
    /// <seealso cref="CalendarViewBarStyle"/>    
    public CalendarViewBarStyle this[int index]
    {
      get {
        return (CalendarViewBarStyle) List[index];
      }
      set {
        List[index] = value;
      }
    }


    //--------------------------------------------------------------------------
    /// <summary>
    /// Handles when a style is changed.
    /// </summary>
    private void StyleHasChanged(object sender, EventArgs e)
    {
      // The original sender is replaced; listeners see the collection, not the style that changed.
      OnStyleChanged(EventArgs.Empty);
    }

    /// <summary>
    /// Handles the modification of a style for of a layout.
    /// </summary>
    private void LayoutHasChanged(object sender, EventArgs e)
    {
      OnLayoutChanged(EventArgs.Empty);
    }

    /// <summary>
    /// Raises the CollectionChanged event.
    /// </summary>
    protected virtual void OnCollectionChanged(EventArgs e)
    {
      if (CollectionChanged != null)
        CollectionChanged(this, e);
    }

    /// <summary>
    /// Raise the styleChanged event.
    /// </summary>
    internal void OnStyleChanged(EventArgs e) {
      if (StyleChanged != null)
        StyleChanged(this, e);
    }
    
    /// <summary>
    /// Raises the LayoutChanged event.
    /// </summary>
    internal void OnLayoutChanged(EventArgs e) {
      if (LayoutChanged != null)
        LayoutChanged(this, e);
    }

    /// <summary>
    /// Removes the previous items and adds the items contained in 
    /// the array.
    /// </summary>
    /// <param name="collection">
    /// The array to be copied into the collection. This value
    /// cannot be a null reference (Nothing in Visual Basic).
    /// </param>
    public void Set(CalendarViewBarStyle[] collection) 
    {
      // InnerList.Clear bypasses the OnClear hooks, so old styles keep their handlers and no
      // change event is raised for the clear; only the following AddRange raises one.
      InnerList.Clear();
      AddRange(collection);
    }

    /// <summary>
    /// Removes the previous items and adds the items contained in 
    /// the specified CalendarViewBarStyleCollection.
    /// </summary>
    /// <param name="collection">
    /// The CalendarViewBarStyleCollection to be copied into the collection. 
    /// This value cannot be a null reference.
    /// </param>
    public void Set(CalendarViewBarStyleCollection collection) 
    {
      // Passing this same collection copies nothing, because it is cleared before its items are
      // read.
      InnerList.Clear();
      AddRange(collection);
    }

		//--------------------------------------------------------------------------
    /// <summary>
    /// Adds a CalendarViewBarStyle object to the collection.
    /// </summary>
    /// <param name="value">
    /// The CalendarViewBarStyle object to add to the collection. 
    /// </param>
    /// <returns>
    /// The position of the CalendarViewBarStyle object added.
    /// </returns>
    public int Add(CalendarViewBarStyle value) 
    {
      return List.Add(value);
    }

		//--------------------------------------------------------------------------
    /// <summary>
    /// Adds the CalendarViewBarStyle objects contained in the array to 
    /// the collection.
    /// </summary>
    /// <param name="value">
    /// The array of CalendarViewBarStyle objects to add to the collection. 
    /// This value cannot be a null reference.
    /// </param>    
    public void AddRange(CalendarViewBarStyle[] value) 
    {
      // Appends by inserting the whole array at the current end in one step.
      InsertRange(Count, value);
    }

		//--------------------------------------------------------------------------
    /// <summary>
    /// Adds the CalendraStylesCollection's items to 
    /// the collection.
    /// </summary>
    /// <param name="value">
    /// The CalendarViewBarStyleCollection to be appended to the collection. 
    /// </param>    
    public void AddRange(CalendarViewBarStyleCollection value) 
    {
      // The source is copied first, so AddRange with this collection itself does not loop on its
      // own growing list.
      CalendarViewBarStyle[] tmpArray = new CalendarViewBarStyle[value.Count];
      value.CopyTo( tmpArray, 0);
      InsertRange(Count, tmpArray);
    }


		//--------------------------------------------------------------------------
    /// <summary>
    /// Determines whether the collection contains the specified 
    /// CalendarViewBarStyle.
    /// </summary>
    /// <param name="value">
    /// The CalendarViewBarStyle object to search in the collection. 
    /// </param>
    /// <returns>
    /// True if the collection contains the CalendarViewBarStyle 
    /// object, otherwise false and the search is complete.
    /// </returns>
    public bool Contains(CalendarViewBarStyle value) 
    {
      return List.Contains(value);
    }

		//--------------------------------------------------------------------------
    /// <summary>
    /// Copies the entire collection to a compatible one-dimensional array, 
    /// starting at the specified index of the target array.
    /// </summary>
    /// <param name="array">
    /// The one-dimensional CalendarViewBarStyle array that is the 
    /// destination of the elements copied from the collection. This value 
    /// cannot be a null reference.
    /// </param>
    /// <param name="index">
    /// The zero-based relative index in array at which copying begins. 
    /// </param>
    /// <remarks>
    /// This method uses the CopyTo() method of the IList implementation 
    /// of the List object contained in this collection.
    /// </remarks>
    public void CopyTo(CalendarViewBarStyle[] array, int index) 
    {
      ((System.Collections.ICollection)(List)).CopyTo(array, index);
    }

		//--------------------------------------------------------------------------
    /// <summary>
    /// Returns the index in the collection of the specified CalendarViewBarStyle. 
    /// </summary>
    /// <param name="value">
    /// The CalendarViewBarStyle to locate in the collection.
    /// </param>
    /// <returns>
    /// The zero-based index of the value parameter, if value is found in the collection; 
    /// otherwise, -1.
    /// </returns>
    public int IndexOf(CalendarViewBarStyle value) 
    {
      return List.IndexOf(value);
    }

		//--------------------------------------------------------------------------
    /// <summary>
    /// Inserts the specified CalendarViewBarStyle into the collection at the 
    /// specified index position.
    /// </summary>
    /// <param name="index">
    /// The position at which to insert the value.
    /// </param>
    /// <param name="value">
    /// The CalendarViewBarStyle to insert in the collection.
    /// </param>
    public void Insert(int index, CalendarViewBarStyle value) 
    {
      List.Insert(index, value);
    }

		//--------------------------------------------------------------------------
    /// <summary>
    /// Removes the first occurrence of the specified CalendarViewBarStyle 
    /// from this collection.
    /// </summary>
    /// <param name="value">
    /// The CalendarViewBarStyle to remove.
    /// </param>
    /// <remarks>
    /// This method uses the Remove() method of the IList implementation of 
    /// the List object contained in this collection.
    /// </remarks>
    public void Remove(CalendarViewBarStyle value) 
    {
      List.Remove(value);
    }

		//--------------------------------------------------------------------------
		/// <summary>
		/// Removes a range of styles from the collection.
		/// </summary>
		/// <param name="index">
		/// The start index of the styles to remove in the collection. 
		/// </param>
		/// <param name="count">
		/// The number of styles to remove.
		/// </param>
    public void RemoveRange(int index, int count) 
    {
      // The removed styles are captured before removal so handlers can be detached from them
      // afterwards; an out-of-range index or count throws before anything changes.
      CalendarViewBarStyle[] objs = new CalendarViewBarStyle[count];
      InnerList.CopyTo(index, objs, 0, count);

      OnRemoveRange(index, objs);
      // Working on InnerList skips the per-item CollectionBase hooks; the range hooks raise one
      // CollectionChanged for the whole batch.
      InnerList.RemoveRange(index, count);
      OnRemoveRangeComplete(index, objs);
    }
		
    //--------------------------------------------------------------------------
    /// <summary>
    /// Inserts the elements of an array into the collection at the specified index.
    /// </summary>
    /// <param name="index">
    /// The zero-based index at which the new elements should be inserted.
    /// </param>
    /// <param name="value">
    /// The array of CalendarViewBarStyle elements to insert into the list. 
    /// The array itself can not be a null reference (Nothing in Visual Basic), 
    /// but it can contain elements that are null references (Nothing).
    /// </param>
    public void InsertRange(int index, CalendarViewBarStyle[] value) 
    {
      // InnerList skips per-item validation and OnInsertComplete, so each style is registered once
      // in the completion hook, not twice.
      OnInsertRange(index, value);
      InnerList.InsertRange(index, value);
      OnInsertRangeComplete(index, value);
    }

		//--------------------------------------------------------------------------
    /// <summary>
    /// Unregisters the styles and raises the CollectionChanged event.
    /// </summary>
    protected override void OnClear() 
    {
      // Handlers are removed before the base clear while the items are still enumerable.
      if (ListenToStylesModifications == true) {
        foreach(CalendarViewBarStyle s in (System.Collections.IEnumerable)this)
          UnRegisterEvent(s);
      }

      base.OnClear();
      // A single Clear raises CollectionChanged twice: here and again in OnClearComplete.
      OnCollectionChanged(EventArgs.Empty);

    }

		//--------------------------------------------------------------------------
    /// <summary>
    /// Raises OnClear complete event.
    /// </summary>
    protected override void OnClearComplete() 
    {      
      base.OnClearComplete();

      OnCollectionChanged(EventArgs.Empty);
    }

    /// <summary>
    /// Raises OnInsert complete event.
    /// </summary>
    protected override void OnInsertComplete(int index, object value) 
    {
      base.OnInsertComplete(index, value);

      // Handlers are registered only while listening; CollectionChanged is raised always, as for
      // removal and replacement.
      if (ListenToStylesModifications == true) {
        CalendarViewBarStyle s = (CalendarViewBarStyle) value;

        RegisterEvent(s);
      }

      OnCollectionChanged(EventArgs.Empty);
    }

    /// <summary>
    /// Raises OnRemove complete event.
    /// </summary>
    protected override void OnRemoveComplete(int index, object value) 
    {
      if (ListenToStylesModifications == true) {
        CalendarViewBarStyle s = (CalendarViewBarStyle) value;

        UnRegisterEvent(s);
      }

      base.OnRemoveComplete(index, value);

      OnCollectionChanged(EventArgs.Empty);
    }

		//--------------------------------------------------------------------------
    /// <summary>
    /// Raises OnSet complete event.
    /// </summary>
    protected override void OnSetComplete(int index, object oldvalue, object newvalue) 
    {
      if (ListenToStylesModifications == true) {
        // Both casts throw when either value is null, which only happens while listening.
        CalendarViewBarStyle s1 = (CalendarViewBarStyle) oldvalue;
        UnRegisterEvent(s1);

        CalendarViewBarStyle s = (CalendarViewBarStyle) newvalue;
        RegisterEvent(s);
      }

      base.OnSetComplete(index, oldvalue, newvalue);

      OnCollectionChanged(EventArgs.Empty);    
    }

		//--------------------------------------------------------------------------
    /// <summary>
    /// Raises OnInsertRange complete event.
    /// </summary>
    protected virtual void OnInsertRangeComplete(int index, CalendarViewBarStyle[] objects) 
    {
      if (ListenToStylesModifications == true) {
        // Null elements in the array are allowed and have no events to register.
        foreach (CalendarViewBarStyle s in objects) 
          if (s != null)
            RegisterEvent(s);
      }

      OnCollectionChanged(EventArgs.Empty);
    }

		//--------------------------------------------------------------------------
    /// <summary>
    /// Registers events for a style.
    /// </summary>
    private void RegisterEvent(CalendarViewBarStyle s) 
    {
      // Style-for and rounding changes both route to LayoutChanged, since they change which bars
      // appear and where.
      s.StyleChanged += new EventHandler(StyleHasChanged);
      s.StyleForChanged += new EventHandler(LayoutHasChanged);
      s.BarRoundingChanged += new EventHandler(LayoutHasChanged);
    }

		//--------------------------------------------------------------------------
    /// <summary>
    /// Unregisters events for a style.
    /// </summary>
    private void UnRegisterEvent(CalendarViewBarStyle s)
    {
      // Removal works with new delegates because delegates to the same method on the same instance
      // compare equal.
      s.StyleChanged -= new EventHandler(StyleHasChanged);
      s.StyleForChanged -= new EventHandler(LayoutHasChanged);
      s.BarRoundingChanged -= new EventHandler(LayoutHasChanged);
    }
   
    /// <summary>
    /// Raises OnRemoveRange complete event.
    /// </summary>
    protected virtual void OnRemoveRangeComplete(int index, CalendarViewBarStyle[] objects)
    {
      if (ListenToStylesModifications == true) {
        foreach (CalendarViewBarStyle s in objects)
          UnRegisterEvent(s);
      }

      OnCollectionChanged(EventArgs.Empty);
    }

		//--------------------------------------------------------------------------
    /// <summary>
    /// Raises the InsertRange event.
    /// </summary>
    protected virtual void OnInsertRange(int index, System.Collections.ICollection objects) {}
		//--------------------------------------------------------------------------
    /// <summary>
    /// Raises the RemoveRange event.
    /// </summary>
    protected virtual void OnRemoveRange(int index, System.Collections.ICollection objects) {}
  }
}
