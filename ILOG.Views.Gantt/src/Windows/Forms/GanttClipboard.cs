/*
 * Moves Gantt data between a model and the system clipboard as XML text stored in the plain string
 * format. The Put methods serialize with the shared static serializer into a writer that reports
 * UTF-8 encoding, then replace the clipboard contents. The Get methods read the clipboard string,
 * deserialize it against a model, ignore XmlException, and always return arrays, never null. A Cut
 * puts the items on the clipboard and then removes them with GanttModelUtil. A Paste inserts the
 * items at the current row's position and selects the first pasted row.
 */
namespace ILOG.Views.Gantt.Windows.Forms
{
  using System.Windows.Forms;
  using System.IO;
  using System.Xml;
  using System.Text;

  using ILOG.Views.Gantt.Data;

  /// <summary>
  /// This class has helper methods to interact with a clipboard.
  /// It has several ways to interact with the clipboard:
  /// - Cut, Copy and Paste Gantt Resources.
  /// - Cut, Copy and Paste Gantt Activities.
  /// - Get the constraints belonging to a Gantt Model.
  /// </summary>
  public sealed class GanttClipboard
  {
    /// <summary>
    /// StringWriter normally reports UTF-16 from Encoding. Overriding it means anything that
    /// queries the writer's encoding sees UTF-8 instead.
    /// </summary>
    private class StringWriterUTF8 : StringWriter
    {
      public override Encoding Encoding
      {
        get
        {
          return Encoding.UTF8;
        }
      }
    }
    /// <summary>
    /// Every member is static, so this class is never instantiated.
    /// </summary>
    private GanttClipboard() { }
    private static string GetStringData()
    {
      // Returns null in three cases: no data object, no string-format data, or an empty string.
      // Callers therefore only need to check for null.
      IDataObject data = Clipboard.GetDataObject();
      if (data != null)
      {
        object obj = data.GetData(DataFormats.StringFormat);
        if (obj == null || obj.ToString().Length == 0)
          return null;
        else
          return obj.ToString();
      }
      else
        return null;
    }

    private static TextReader GetXmlReader()
    {
      string s = GetStringData();
      if (s == null || s.Length == 0)
        return null;
      // The reader wraps the clipboard text; each Get method closes it in its finally block.
      return new StringReader(s);
    }

    /// <summary>
    /// Shared by every put and get in the process. SetSerializer replaces it for all calls that
    /// follow.
    /// </summary>
    private static GanttModelXmlSerializer _serializer = new GanttModelXmlSerializer();

    /// <summary>
    /// Set the serializer to be used to put Gantt Resources
    /// or Gantt Activities in the clipboard.
    /// </summary>
    public static void SetSerializer(GanttModelXmlSerializer serializer)
    {
      // There is no null check: passing null makes the next put or get throw
      // NullReferenceException.
      _serializer = serializer;
    }

    /// <summary>
    /// Returns true if the clipboard does not contain any data string.
    /// </summary>
    public static bool IsEmpty()
    {
      // Also true when the clipboard holds only non-string formats or an empty string.
      return GetStringData() == null;
    }
    #region Resource editing
    private static void PutResources(IResource[] resources)
    {
      StringWriter sw = new StringWriterUTF8();
      try
      {
        // If serialization throws, SetDataObject is never reached, so the clipboard keeps its old
        // contents. The writer is still closed in finally.
        _serializer.SerializeResources(sw, resources);
        DataObject dataObject = new DataObject(DataFormats.StringFormat, sw.ToString());
        Clipboard.SetDataObject(dataObject);
      }
      finally
      {
        sw.Close();
      }
    }

    /// <include file='CGanttClipboardDoc.xml' path='//doc/members/member[@name="M:ILOG.Views.Gantt.Windows.Forms.GanttClipboard.GetResources(ILOG.Views.Gantt.Data.IGanttModel)"]/*'/>
    public static IResource[] GetResources(IGanttModel model)
    {
      TextReader reader = GetXmlReader();
      IResource[] rc = null;
      if (reader != null)
      {
        try
        {
          // Malformed XML raises XmlException, which is swallowed so the method returns an empty
          // array. Any other exception propagates after the reader is closed.
          rc = _serializer.DeserializeResources(reader, model);
        }
        catch (XmlException)
        {
        }
        finally
        {
          reader.Close();
        }
      }
      return rc == null ? new IResource[0] : rc;
    }

    internal static void CutToClipboard(IResource[] resources, bool IsASelection, bool sorted)
    {
      // An empty array leaves both the clipboard and the model unchanged.
      if (resources.Length == 0)
        return;
      // The items go on the clipboard before they are removed. If serialization throws, nothing is
      // removed.
      PutResources(resources);
      GanttModelUtil.RemoveResources(resources, IsASelection, sorted);
    }

    internal static void CutToClipboard(IResourceRowController controller, bool sorted)
    {
      // Cuts the controller's current selection, passing true for IsASelection.
      CutToClipboard(controller.GetSelectedResources(), true, sorted);
    }

    /// <include file='CGanttClipboardDoc.xml' path='//doc/members/member[@name="M:ILOG.Views.Gantt.Windows.Forms.GanttClipboard.CutToClipboard(ILOG.Views.Gantt.Data.IResource[])"]/*'/>
    public static void CutToClipboard(IResource[] resources)
    {
      CutToClipboard(resources, false, false);
    }

    internal static void CopyToClipboard(IResourceRowController controller)
    {
      CopyToClipboard(controller.GetSelectedResources());
    }

    /// <include file='CGanttClipboardDoc.xml' path='//doc/members/member[@name="M:ILOG.Views.Gantt.Windows.Forms.GanttClipboard.CopyToClipboard(ILOG.Views.Gantt.Data.IResource[])"]/*'/>
    public static void CopyToClipboard(IResource[] resources)
    {
      PutResources(resources);
    }

    internal static void PasteResourcesFromClipboard(ResourceTable controller)
    {
      IGanttModel model = controller.GanttModel;
      if (model == null)
        return;
      IResource[] resources = GetResources(model);
      // Non-string, empty or unreadable clipboard contents end the paste without touching the
      // model.
      if (resources == null || resources.Length == 0)
        return;
      int from;
      IResourceCollection collection;
      if (controller.RowCount == 0)
      {
        // In an empty table, the items are inserted at the front of the model's top-level
        // resources.
        from = 0;
        collection = model.Resources;
      }
      else
      {
        IResource resource = controller.GetResourceAt(controller.CurrentRow);
        // The index of the current item among its siblings. InsertRange puts the pasted items in
        // front of it: with from = 2 and two items, they take indexes 2 and 3 and the current item
        // moves to 4.
        from = controller.GetIndexOfChild(resource.Parent, resource);
        if (controller.NeedsMapping)
        {
          // Each pasted item is placed in the view at consecutive positions starting at from: from
          // = 2 with three items gives 2, 3 and 4. Then from is reset to 0, so the model insertion
          // goes at the front of the collection.
          foreach (IResource res in resources)
            controller.TreeModelView.MoveNode(res, from++);
          from = 0;
        }
        // A current item with no parent is top-level, so the items go into model.Resources.
        // Otherwise they go into the parent's children.
        collection = (resource.Parent == null ? model.Resources
                : resource.Parent.ChildResources);
      }
      collection.InsertRange(from, resources);
      // Only the first pasted row is selected and made current; if it has no row, IndexOfRow
      // returns -1 and the selection is left as it was.
      int row = controller.IndexOfRow(resources[0]);
      if (row != -1)
      {
        controller.SetSelectionInterval(row, row);
        controller.CurrentRow = row;
      }
    }
    #endregion

    #region Activity editing
    private static void PutActivities(IActivity[] activities)
    {
      StringWriter sw = new StringWriterUTF8();
      try
      {     
        _serializer.SerializeActivities(sw, activities);
        DataObject dataObject = new DataObject(DataFormats.StringFormat, sw.ToString());
        Clipboard.SetDataObject(dataObject);
      }
      finally
      {
        sw.Close();
      }
    }

    /// <include file='CGanttClipboardDoc.xml' path='//doc/members/member[@name="M:ILOG.Views.Gantt.Windows.Forms.GanttClipboard.GetActivities(ILOG.Views.Gantt.Data.IGanttModel,ILOG.Views.Gantt.Data.IConstraint[]@)"]/*'/>
    public static IActivity[] GetActivities(IGanttModel model, out IConstraint[] constraints)
    {
      TextReader reader = GetXmlReader();
      constraints = null;
      IActivity[] rc = null;
      if (reader != null)
      {
        try
        {
          // If deserialization throws, constraints may still be null here; the check below
          // replaces it.
          rc = _serializer.DeserializeActivities(reader, model, out constraints);
        }
        catch (XmlException)
        {
        }
        finally
        {
          reader.Close();
        }
      }
      // Both outputs are always non-null arrays, even when the clipboard is empty or holds bad
      // XML.
      if (constraints == null)
        constraints = new IConstraint[0];
      return rc == null ? new IActivity[0] : rc;
    }

    internal static void CutToClipboard(IActivity[] activities, bool IsASelection, bool sorted)
    {
      if (activities.Length == 0)
        return;
      PutActivities(activities);
      // The activities are already on the clipboard by this point, so a failure in
      // RemoveActivities does not lose what was copied.
      GanttModelUtil.RemoveActivities(activities, IsASelection, sorted);
    }

    internal static void CutToClipboard(IActivityRowController controller, bool sorted)
    {
      CutToClipboard(controller.GetSelectedActivities(), true, sorted);
    }

    /// <include file='CGanttClipboardDoc.xml' path='//doc/members/member[@name="M:ILOG.Views.Gantt.Windows.Forms.GanttClipboard.CutToClipboard(ILOG.Views.Gantt.Data.IActivity[])"]/*'/>
    public static void CutToClipboard(IActivity[] activities)
    {
      CutToClipboard(activities, false, false);
    }

    internal static void CopyToClipboard(IActivityRowController controller)
    {
      CopyToClipboard(controller.GetSelectedActivities());
    }

    /// <include file='CGanttClipboardDoc.xml' path='//doc/members/member[@name="M:ILOG.Views.Gantt.Windows.Forms.GanttClipboard.CopyToClipboard(ILOG.Views.Gantt.Data.IActivity[])"]/*'/>
    public static void CopyToClipboard(IActivity[] activities)
    {
      PutActivities(activities);
    }

    internal static void PasteActivitiesFromClipboard(ActivityTable controller)
    {
      IGanttModel model = controller.GanttModel;
      if (model == null)
        return;
      IConstraint[] constraints;
      IActivity[] activities = GetActivities(model, out constraints);
      if (activities == null || activities.Length == 0)
        return;
      int from;
      IActivityCollection collection;
      if (controller.RowCount == 0)
      {
        from = 0;
        collection = model.Activities;
      }
      else
      {
        IActivity activity = controller.GetActivityAt(controller.CurrentRow);
        from = controller.GetIndexOfChild(activity.Parent, activity);
        if (controller.NeedsMapping)
        {
          foreach (IActivity act in activities)
            controller.TreeModelView.MoveNode(act, from++);
          from = 0;
        }
        collection = (activity.Parent == null ? model.Activities
                : activity.Parent.ChildActivities);
      }
      collection.InsertRange(from, activities);
      int row = controller.IndexOfRow(activities[0]);
      if (row != -1)
      {
        controller.SetSelectionInterval(row, row);
        controller.CurrentRow = row;
      }
      // Constraints from the clipboard are added only after the activities are inserted, and only
      // when there are any.
      if (constraints.Length > 0)
        model.Constraints.AddRange(constraints);
    }
    #endregion

    #region Constraint editing
    /// <include file='CGanttClipboardDoc.xml' path='//doc/members/member[@name="M:ILOG.Views.Gantt.Windows.Forms.GanttClipboard.GetConstraints(ILOG.Views.Gantt.Data.IGanttModel)"]/*'/>
    public static IConstraint[] GetConstraints(IGanttModel model)
    {
      TextReader reader = GetXmlReader();
      IConstraint[] rc = null;
      if (reader != null)
      {
        try
        {
          // Same pattern as GetResources: an XmlException gives an empty array, and the reader is
          // always closed.
          rc = _serializer.DeserializeConstraints(reader, model);
        }
        catch (XmlException)
        {
        }
        finally
        {
          reader.Close();
        }
      }
      return rc == null ? new IConstraint[0] : rc;
    }
    #endregion
    #region Reservation editing
    /// <include file='CGanttClipboardDoc.xml' path='//doc/members/member[@name="M:ILOG.Views.Gantt.Windows.Forms.GanttClipboard.GetReservations(ILOG.Views.Gantt.Data.IGanttModel)"]/*'/>
    public static IReservation[] GetReservations(IGanttModel model)
    {
      TextReader reader = GetXmlReader();
      IReservation[] rc = null;
      if (reader != null)
      {
        try
        {
          // Reservations follow the same read, deserialize and close steps; an empty or unreadable
          // clipboard gives an empty array.
          rc = _serializer.DeserializeReservations(reader, model);
        }
        catch (XmlException)
        {
        }
        finally
        {
          reader.Close();
        }
      }
      return rc == null ? new IReservation[0] : rc;
    }
    #endregion
  }
}
