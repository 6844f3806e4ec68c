/*
 * Extends the base Gantt XML serializer so that scheduling activities, resources, constraints and
 * the model itself also carry their scheduling fields and work calendars. On writing,
 * BeforeSerializing gathers calendars into _calendarsToSerialize, and each calendar's position in
 * that list is the id that activities, resources and the model write. AfterSerializing then emits
 * the Calendars block and the model-level settings, and empties the list. On reading,
 * BeforeDeserializing rebuilds the calendars into _deserializedCalendars keyed by id, so activity
 * and resource lookups resolve, and it decides whether the start date will be computed from
 * activity starts. Deserialize brackets the whole load with the model's loading flag and a final
 * Schedule call.
 */
using System;
using System.Collections;
using System.Data;
using System.Xml;

namespace ILOG.Views.Gantt.Data
{
  /// <summary>
  /// Serializes a ProjectSchedulingModel to an XML document which structure is
  /// defined by the schema ILOG.Views.Gantt.Data.GanttSchedulingModel.xsd.
  /// </summary>
  public class ProjectSchedulingModelSerializer : GanttModelXmlSerializer
  {

    /// <summary>
    /// Element and attribute names of the XML format. The writer and the reader share these
    /// constants, so changing one changes what is written and what is accepted.
    /// </summary>
    private static readonly string IDAttribute = "id";
    private static readonly string ActualStartTag = "ActualStartTime";
    private static readonly string NameAttribute = "name";
    private static readonly string DurationTag = "Duration";
    private static readonly string FreeSlackTag = "FreeSlack";
    private static readonly string TotalSlackTag = "TotalSlack";
    private static readonly string EarlyStartTag = "EarlyStart";
    private static readonly string EarlyFinishTag = "EarlyFinish";
    private static readonly string LateStartTag = "LateStart";
    private static readonly string LateFinishTag = "LateFinish";
    private static readonly string ConstraintDateTag = "ConstraintDate";
    private static readonly string ConstraintTypeTag = "ConstraintType";
    private static readonly string CriticalTag = "Critical";
    private static readonly string PriorityTag = "Priority";
    private static readonly string LevelingDelayTag = "LevelingDelay";
    private static readonly string PreleveledStartTag = "PreleveledStart";
    private static readonly string PreleveledEndTag = "PreleveledEnd";
    private static readonly string BaseLineStartTag = "BaselineStart";
    private static readonly string BaseLineEndTag = "BaselineEnd";
    private static readonly string BaseLineDurationTag = "BaselineDuration";

    /// <summary>
    /// Names the calendar-id child used by activities, resources and the root element. It holds an
    /// index into the serialized calendar list, not a calendar name.
    /// </summary>
    private static readonly string CalendarIDTag = "CalendarId";
    private static readonly string BaseCalendarIDAttribute = "baseCalendarId";

    private static readonly string TypeTag = "type";

    private static readonly string LagTag = "Lag";
    private static readonly string LagFormatTag = "LagFormat";

    private static readonly string CalendarsTag = "Calendars";
    private static readonly string CalendarTag = "Calendar";
    private static readonly string WorkingAttribute = "working";
    private static readonly string DayTypeAttribute = "dayType";
    private static readonly string WeekDayTag = "WeekDay";
    private static readonly string WeekDaysTag = "WeekDays";
    private static readonly string WorkingTimeTag = "WorkingTime";
    private static readonly string WorkingTimesTag = "WorkingTimes";
    private static readonly string FromTimeAttribute = "fromTime";
    private static readonly string ToTimeAttribute = "toTime";
    private static readonly string PeriodTag = "Period";
    private static readonly string PeriodsTag = "Periods";
    private static readonly string FromDateAttribute = "fromDate";

    private static readonly string StartDateTag = "StartDate";
    private static readonly string CriticalThresholdTag = "CriticalSlackThreshold";
    private static readonly string MultipleCriticalPathTag = "MultipleCriticalPath";
    private static readonly string ToDateAttribute = "toDate";
    private static readonly string IsBaseCalendarAttribute = "isBaseCalendar";
    private static readonly string DaysPerMonthTag = "DaysPerMonth";
    private static readonly string MinutesPerDayTag = "MinutesPerDay";
    private static readonly string MinutesPerWeekTag = "MinutesPerWeek";
    /// <summary>
    /// Every date is written and parsed with this exact pattern, with no fractional seconds and no
    /// zone. Sub-second precision is lost on a round trip, and a date text in any other layout
    /// fails to parse.
    /// </summary>
    private static readonly string dateFormat = "yyyy-MM-ddTHH:mm:ss";
    /// <summary>
    /// Set by BeforeDeserializing. When it is false, DeserializeActivity folds each activity start
    /// into _computedStartDate, and AfterDeserializing applies the result as the model start date.
    /// </summary>
    private bool _startDateSpecified = false;
    /// <summary>
    /// Seeded with DateTime.MaxValue before a computed load. If it still holds MaxValue afterwards,
    /// no activity was read and AfterDeserializing leaves the model start date alone.
    /// </summary>
    private DateTime _computedStartDate;
    /// <summary>
    /// Ordered, duplicate-free list of calendars to write. A calendar's index here is its id in the
    /// document, so the list must be filled before any activity, resource or model calendar id is
    /// written.
    /// </summary>
    private ArrayList _calendarsToSerialize = new ArrayList();
    /// <summary>
    /// Maps each id read from the document to its WorkCalendar. Indexing the Hashtable with an
    /// unknown id yields null, which the callers turn into an XmlException.
    /// </summary>
    private Hashtable _deserializedCalendars = new Hashtable();

    /// <summary>
    /// Constructs a ProjectSchedulingModelSerializer.
    /// </summary>
    public ProjectSchedulingModelSerializer()
    {

    }

    /// <summary>
    /// Deserializes an XML document to a ProjectSchedulingModel.
    /// </summary>
    /// <param name="reader">the reader from which it reads the XML document.</param>
    /// <param name="model">the ProjectSchedulingModel in which it deserializes the XML document.</param>
    public override void Deserialize(XmlReader reader, IGanttModel model)
    {
      // The try/finally ensures the loading flag is cleared and the calendar map emptied even when
      // the base load throws.
      try 
      {
        if (model != null && model is ProjectSchedulingModel)
        {
          ProjectSchedulingModel gsm = (ProjectSchedulingModel)model;
          // Marks the model as loading for the whole duration of the base deserialization.
          gsm._loading = true;
        }
        base.Deserialize(reader, model);
      }
      finally
      { 
        if (model != null && model is ProjectSchedulingModel)
        {
          ProjectSchedulingModel gsm = (ProjectSchedulingModel)model;
          gsm._loading = false;
          // Scheduling runs once, after all activities, constraints and calendars are in place.
          // Because it sits in the finally block, it also runs after a failed load.
          gsm.Schedule();
        }
        // Drops the id map so that ids from this document cannot resolve against calendars in a
        // later document.
        _deserializedCalendars.Clear();
      }
    }

    /// <summary>
    /// Serializes an activity of a model into an XmlElement.
    /// </summary>
    /// <param name="element">the element into which the content of the activity is serialized.</param>
    /// <param name="activity">the activity to serialize.</param>
    /// <param name="context">
    /// The Context which contains model and serialization tansformations 
    /// parameters.
    /// </param>
    /// <exception cref="System.Xml.XmlException">
    /// If an error occurs when serializing.
    /// </exception>
    protected override void SerializeActivity (XmlElement element,
                                   IActivity activity,
                                   Context context)
    {
      // The base writes the common activity fields first, and the scheduling children are appended
      // after them in a fixed order.
      base.SerializeActivity(element, activity, context);

      if (activity is SchedulingActivity)
      {
	SchedulingActivity schedulingActivity = (SchedulingActivity)activity;

        // TimeSpan values are written as xs:duration text. For example, two days and four hours
        // becomes "P2DT4H", which GetTimeSpanValue parses back.
        XmlElement node = element.OwnerDocument.CreateElement(DurationTag);
	node.AppendChild(
	  element.OwnerDocument.CreateTextNode(XmlConvert.ToString(schedulingActivity.Duration)));
	element.AppendChild(node);

        node = element.OwnerDocument.CreateElement(ActualStartTag);
        node.AppendChild(
	  element.OwnerDocument.CreateTextNode(XmlConvert.ToString(schedulingActivity.ActualStartTime,
							dateFormat)));
        element.AppendChild(node);

	node = element.OwnerDocument.CreateElement(FreeSlackTag);
	node.AppendChild(
	  element.OwnerDocument.CreateTextNode(XmlConvert.ToString(schedulingActivity.FreeSlack)));
	element.AppendChild(node);

	node = element.OwnerDocument.CreateElement(TotalSlackTag);
	node.AppendChild(
	  element.OwnerDocument.CreateTextNode(XmlConvert.ToString(schedulingActivity.TotalSlack)));
	element.AppendChild(node);

	node = element.OwnerDocument.CreateElement(EarlyStartTag);
	node.AppendChild(
	  element.OwnerDocument.CreateTextNode(XmlConvert.ToString(schedulingActivity.EarlyStart,
							dateFormat)));
	element.AppendChild(node);

	node = element.OwnerDocument.CreateElement(EarlyFinishTag);
	node.AppendChild(
	  element.OwnerDocument.CreateTextNode(XmlConvert.ToString(schedulingActivity.EarlyFinish,
							dateFormat)));
	element.AppendChild(node);

	node = element.OwnerDocument.CreateElement(LateStartTag);
	node.AppendChild(
	  element.OwnerDocument.CreateTextNode(XmlConvert.ToString(schedulingActivity.LateStart,
							dateFormat)));
	element.AppendChild(node);

	node = element.OwnerDocument.CreateElement(LateFinishTag);
	node.AppendChild(
	  element.OwnerDocument.CreateTextNode(XmlConvert.ToString(schedulingActivity.LateFinish,
							dateFormat)));
	element.AppendChild(node);

	// The constraint date is written only when it is set. DateTime.MinValue means unset, and the
	// reader then finds no ConstraintDate element and leaves the date untouched.
	if (schedulingActivity.ConstraintDate != DateTime.MinValue)
	{
	  node = element.OwnerDocument.CreateElement(ConstraintDateTag);
	  node.AppendChild(
	    element.OwnerDocument.CreateTextNode(XmlConvert.ToString(schedulingActivity.ConstraintDate,
							      dateFormat)));
	  element.AppendChild(node);
	}

	// Writes the constraint as its enum member name. ConvertToConstraintType accepts back only the
	// eight names it lists.
	node = element.OwnerDocument.CreateElement(ConstraintTypeTag);
	node.AppendChild(
	  element.OwnerDocument.CreateTextNode(schedulingActivity.Constraint.ToString()));
	element.AppendChild(node);

	node = element.OwnerDocument.CreateElement(CriticalTag);
	node.AppendChild(
	  element.OwnerDocument.CreateTextNode(XmlConvert.ToString(schedulingActivity.Critical)));
	element.AppendChild(node);

	node = element.OwnerDocument.CreateElement(PriorityTag);
	node.AppendChild(
	  element.OwnerDocument.CreateTextNode(XmlConvert.ToString(schedulingActivity.Priority)));
	element.AppendChild(node);
	
	// The calendar is written as its index in _calendarsToSerialize. For example, the third
	// collected calendar is written as "2".
	if (schedulingActivity.Calendar != null)
	{ 
	  node = element.OwnerDocument.CreateElement(CalendarIDTag);
	  node.AppendChild(
	    element.OwnerDocument.CreateTextNode(XmlConvert.ToString(_calendarsToSerialize.IndexOf(
                                                            schedulingActivity.Calendar))));
	  element.AppendChild(node);
	}

	node = element.OwnerDocument.CreateElement(LevelingDelayTag);
	node.AppendChild(
	  element.OwnerDocument.CreateTextNode(XmlConvert.ToString(schedulingActivity.LevelingDelay)));
	element.AppendChild(node);

	node = element.OwnerDocument.CreateElement(PreleveledStartTag);
	node.AppendChild(
	  element.OwnerDocument.CreateTextNode(XmlConvert.ToString(schedulingActivity.PreleveledStart,
								 dateFormat)));
	element.AppendChild(node);

	node = element.OwnerDocument.CreateElement(PreleveledEndTag);
	node.AppendChild(
	  element.OwnerDocument.CreateTextNode(XmlConvert.ToString(schedulingActivity.PreleveledEnd,
							     dateFormat)));
	element.AppendChild(node);

	node = element.OwnerDocument.CreateElement(BaseLineStartTag);
	node.AppendChild(
	  element.OwnerDocument.CreateTextNode(
                XmlConvert.ToString(schedulingActivity.BaselineStart,dateFormat)));
	element.AppendChild(node);

	node = element.OwnerDocument.CreateElement(BaseLineEndTag);
	node.AppendChild(
	  element.OwnerDocument.CreateTextNode(
              XmlConvert.ToString(schedulingActivity.BaselineEnd,dateFormat)));
	element.AppendChild(node);

	node = element.OwnerDocument.CreateElement(BaseLineDurationTag);
	node.AppendChild(
	  element.OwnerDocument.CreateTextNode(XmlConvert.ToString(
                                                schedulingActivity.BaselineDuration)));
	element.AppendChild(node);
      }
    }

    /// <summary>
    /// Maps the exact, case-sensitive constraint names to enum members. Any other text, including a
    /// different casing, throws XmlException.
    /// </summary>
    private ActivityConstraintType ConvertToConstraintType(string v)
    {
      switch (v)
      {
	case "AsLateAsPossible":
	  return ActivityConstraintType.AsLateAsPossible;
	case "AsSoonAsPossible":
	  return ActivityConstraintType.AsSoonAsPossible;
	case "FinishNoEarlierThan":
	  return ActivityConstraintType.FinishNoEarlierThan;
	case "FinishNoLaterThan":
	  return ActivityConstraintType.FinishNoLaterThan;
	case "FinishOn":
	  return ActivityConstraintType.FinishOn;
	case "StartNoEarlierThan":
	  return ActivityConstraintType.StartNoEarlierThan;
	case "StartNoLaterThan":
	  return ActivityConstraintType.StartNoLaterThan;
	case "StartOn":
	  return ActivityConstraintType.StartOn;
      }
      throw new XmlException("bad constraint type specification");
    }

    /// <summary>
    /// Deserializes an XmlElement to an activity.
    /// </summary>
    /// <param name="activity">the XmlElement from which the activity definition is read.</param>
    /// <param name="context">
    /// The Context which contains model and deserialization tansformations 
    /// parameters.
    /// </param>
    /// <returns>the activity definition.</returns>
    /// <exception cref="System.Xml.XmlException">
    /// If an error occurs while reading XmlElement.
    /// </exception>
    protected override IActivity DeserializeActivity(XmlElement activity,
                                                     Context context) 
    {
      // The base builds the activity and reads the common fields; this method only adds scheduling
      // fields on top.
      IActivity activ = base.DeserializeActivity(activity, context);
      // While the start date is being computed, every deserialized activity's start time is
      // combined into _computedStartDate through TimeUtil.Min, not just the scheduling activities.
      if (!_startDateSpecified)
        _computedStartDate = TimeUtil.Min(_computedStartDate, activ.StartTime);      

      if (activ is SchedulingActivity)
      {
	SchedulingActivity schedulingActivity = (SchedulingActivity)activ;

	// An explicit Duration element wins. Without one, an ordinary activity gets the work time
	// between its start and end on the standard calendar, not on its own calendar, which is only
	// assigned further below. Milestones and summaries keep their duration.
	if (HasNode(activity, DurationTag))
	   schedulingActivity.Duration = GetTimeSpanValue(activity, DurationTag);
        else if (! schedulingActivity.Milestone && ! schedulingActivity.IsSummary)
          schedulingActivity.Duration = WorkCalendar.Standard.WorkBetween(
            schedulingActivity.StartTime, schedulingActivity.EndTime);

        string calId;
        // Resolves the id against calendars rebuilt in BeforeDeserializing. An unknown id throws
        // XmlException, and non-numeric text is rejected by XmlConvert.ToInt32.
        if (HasNode(activity, CalendarIDTag))
        { 
          calId = GetNodeValue(activity, CalendarIDTag);
          if (calId != null)
          { 
            int id = XmlConvert.ToInt32(calId);
            WorkCalendar cal = (WorkCalendar)_deserializedCalendars[id];
            if (cal == null)
              throw new XmlException("Calendar id " + calId + " no found");

            schedulingActivity.Calendar = cal;
          }
        }

	// Each of the following fields is optional, and a missing element leaves the value the
	// activity already has. Slack, early and late values and the critical flag go through Set
	// methods rather than property setters.
	if (HasNode(activity, ActualStartTag))
	  schedulingActivity.ActualStartTime = GetDateValue(activity, ActualStartTag);

	if (HasNode(activity, FreeSlackTag))
	  schedulingActivity.SetFreeSlack(GetTimeSpanValue(activity, FreeSlackTag));

	if (HasNode(activity, TotalSlackTag))
	  schedulingActivity.SetTotalSlack(GetTimeSpanValue(activity, TotalSlackTag));

	if (HasNode(activity, EarlyStartTag))
	  schedulingActivity.SetEarlyStart(GetDateValue(activity, EarlyStartTag));

	if (HasNode(activity, EarlyFinishTag))
	  schedulingActivity.SetEarlyFinish(GetDateValue(activity, EarlyFinishTag));

	if (HasNode(activity, LateStartTag))
	  schedulingActivity.SetLateStart(GetDateValue(activity, LateStartTag));

	if (HasNode(activity, LateFinishTag))
	  schedulingActivity.SetLateFinish(GetDateValue(activity, LateFinishTag));

	// Presence is tested through GetNodeValue rather than HasNode. Both look only at direct child
	// elements, so the effect is the same.
	if (GetNodeValue(activity, ConstraintDateTag) != null)
	  schedulingActivity.ConstraintDate = GetDateValue(activity, ConstraintDateTag);

        // Only a present ConstraintType is converted, and an unrecognized name aborts the load
        // with XmlException.
        string str = GetNodeValue(activity, ConstraintTypeTag);
        if (str != null)
	  schedulingActivity.Constraint = ConvertToConstraintType(str);

	if (HasNode(activity, CriticalTag))
	  schedulingActivity.SetCritical(GetBooleanValue(activity, CriticalTag));

	if (HasNode(activity, PriorityTag))
	  schedulingActivity.Priority = GetInt32Value(activity, PriorityTag);

	if (HasNode(activity, LevelingDelayTag))
	  schedulingActivity.LevelingDelay = GetTimeSpanValue(activity, LevelingDelayTag);

	if (HasNode(activity, PreleveledStartTag))
	  schedulingActivity.PreleveledStart = GetDateValue(activity, PreleveledStartTag);

	if (HasNode(activity, PreleveledEndTag))
	  schedulingActivity.PreleveledEnd = GetDateValue(activity, PreleveledEndTag);

	if (HasNode(activity, BaseLineStartTag))
	  schedulingActivity.BaselineStart = GetDateValue(activity, BaseLineStartTag);

	if (HasNode(activity, BaseLineEndTag))
	  schedulingActivity.BaselineEnd = GetDateValue(activity, BaseLineEndTag);

	if (HasNode(activity, BaseLineDurationTag))
	  schedulingActivity.BaselineDuration = GetTimeSpanValue(activity, BaseLineDurationTag);
      }
      return activ;
    }

    /// <summary>
    /// Serializes a resource of a model into an XmlElement.
    /// </summary>
    /// <param name="element">the element into which the content of the resource is serialized.</param>
    /// <param name="resource">the resource to serialize.</param>
    /// <param name="context">
    /// The Context which contains model and serialization tansformations 
    /// parameters.
    /// </param>
    /// <exception cref="System.Xml.XmlException">
    /// If an error occurs when serializing.
    /// </exception>
    protected override void SerializeResource(XmlElement element,
                                  IResource resource,
                                  Context context) 
     {
       // The resource type is written as its enum name, for example "Work", and the calendar as
       // its collected index.
       base.SerializeResource(element, resource, context);
       if (resource is SchedulingResource)
       {
	 SchedulingResource schedulingResource = (SchedulingResource)resource;
	 XmlElement node = element.OwnerDocument.CreateElement(TypeTag);
	 node.AppendChild(
	   element.OwnerDocument.CreateTextNode(schedulingResource.Type.ToString()));
	 element.AppendChild(node);

	 // Resources without a calendar write no CalendarId, and the reader then leaves the resource
	 // calendar unset.
	 if (schedulingResource.Calendar != null)
	 { 
	   node = element.OwnerDocument.CreateElement(CalendarIDTag);
	   node.AppendChild(
	     element.OwnerDocument.CreateTextNode(XmlConvert.ToString(
                                       _calendarsToSerialize.IndexOf(schedulingResource.Calendar))));
	   element.AppendChild(node);
	 }
       }
     }

    /// <summary>
    /// Only the exact names "Work" and "Material" are accepted. Any other text throws XmlException.
    /// </summary>
    private ResourceType ConvertToResourceType(string v)
    {
      if (v == "Work") 
	return ResourceType.Work;
      if (v == "Material") 
	return ResourceType.Material;
      throw new XmlException("Wrong resource type");
    }

    /// <summary>
    /// Deserializes an XmlElement to a resource.
    /// </summary>
    /// <param name="resource">the XmlElement from which the resource definition is read.</param>
    /// <param name="context">
    /// The Context which contains model and deserialization tansformations 
    /// parameters.
    /// </param>
    /// <returns>the resource definition.</returns>
    /// <exception cref="System.Xml.XmlException">
    /// If an error occurs while reading XmlElement.
    /// </exception>
    protected override IResource DeserializeResource(XmlElement resource, 
                                                     Context context) 
     {
       IResource res = base.DeserializeResource(resource, context);
       if (res is SchedulingResource)
       {
	 SchedulingResource schedulingResource = (SchedulingResource) res;
	 // The type is converted only when the element exists, so a resource without one keeps its
	 // constructed type.
	 if (HasNode(resource, TypeTag))
	   schedulingResource.Type = ConvertToResourceType(GetNodeValue(resource, TypeTag));

	 // The calendar lookup follows the same rules as for activities: the id must be one rebuilt
	 // from this document's Calendars block.
	 if (HasNode(resource, CalendarIDTag))
	 { 
	   string calId = GetNodeValue(resource, CalendarIDTag);
           if (calId != null)
           { 
	     int id = XmlConvert.ToInt32(calId);
	     WorkCalendar cal = (WorkCalendar)_deserializedCalendars[id];
	     if (cal == null)
	       throw new XmlException("Calendar id " + calId + " no found");

	     schedulingResource.Calendar = cal;
           } 
         }
       }
       return res;
     }

    /// <summary>
    /// Serializes a constraint of a model into an XmlElement.
    /// </summary>
    /// <param name="element">the element into which the content of the constraint is serialized.</param>
    /// <param name="constraint">the constraint to serialize.</param>
    /// <param name="context">
    /// The Context which contains model and serialization tansformations 
    /// parameters.
    /// </param>
    /// <exception cref="System.Xml.XmlException">
    /// If an error occurs when serializing.
    /// </exception>
    protected override void SerializeConstraint(XmlElement element,
                                    IConstraint constraint,
                                    Context context) 
     {
       base.SerializeConstraint(element, constraint, context);
       if (constraint is SchedulingConstraint)
       {
	 SchedulingConstraint schedulingConstraint = (SchedulingConstraint)constraint;
	 // The lag text is read back with GetInt32Value, so it must round-trip as an integer. The
	 // format is written as its enum name.
	 XmlElement node = element.OwnerDocument.CreateElement(LagTag);
	 node.AppendChild(
	   element.OwnerDocument.CreateTextNode(XmlConvert.ToString(schedulingConstraint.Lag)));
	 element.AppendChild(node);

	 node = element.OwnerDocument.CreateElement(LagFormatTag);
	 node.AppendChild(
	   element.OwnerDocument.CreateTextNode(schedulingConstraint.LagFormat.ToString()));
	 element.AppendChild(node);
       }
     }

    /// <summary>
    /// Accepts the four lag format names exactly as spelled here, matching the enum member names
    /// written by SerializeConstraint. Anything else throws.
    /// </summary>
    private LagFormat ConvertToLagFormat(string v)
    {
      if (v == "Duration")
	return LagFormat.Duration;
      if (v == "EllapsedDuration")
	return LagFormat.EllapsedDuration;
      if (v == "Percentage")
	return LagFormat.Percentage;
      if (v == "EllapsedPercentage")
	return LagFormat.EllapsedPercentage;

      throw new XmlException("Wrong Lag format");
    }

    /// <summary>
    /// Deserializes an XmlElement to a constraint.
    /// </summary>
    /// <param name="constraint">the XmlElement from which the constraint definition is read.</param>
    /// <param name="context">
    /// The Context which contains model and deserialization tansformations 
    /// parameters.
    /// </param>
    /// <returns>the constraint definition.</returns>
    /// <exception cref="System.Xml.XmlException">
    /// If an error occurs while reading XmlElement.
    /// </exception>
    protected override IConstraint DeserializeConstraint(XmlElement constraint, 
                                                         Context context)
     {
       IConstraint cons = base.DeserializeConstraint(constraint, context);
       if (cons is SchedulingConstraint)
       {
	 SchedulingConstraint schedulingConstraint = (SchedulingConstraint)cons;
	 // Lag and format are independent optional elements. A constraint without them keeps the
	 // values the base created it with.
	 if (HasNode(constraint, LagTag))
	   schedulingConstraint.Lag = GetInt32Value(constraint, LagTag);
	 if (HasNode(constraint, LagFormatTag))
  	   schedulingConstraint.LagFormat = ConvertToLagFormat(GetNodeValue(constraint, LagFormatTag)); 
       }
       return cons;
     }

    /// <summary>
    /// This function is called before serializing.
    /// </summary>
    /// <param name="document">the document that will contain the serialization.</param>
    /// <param name="context">the Context that contains model list and serializations 
    /// tranformation parameters.</param>
    protected override void BeforeSerializing(XmlDocument document, Context context) 
     {
       // Collecting calendars here means their ids are already fixed when the base later
       // serializes activities and resources.
       base.BeforeSerializing (document, context);
       if (context.GanttModel is ProjectSchedulingModel)
       {
	 ProjectSchedulingModel model = (ProjectSchedulingModel)context.GanttModel;
         GetAllCalendars(model);
       }
     }

    /// <summary>
    /// This function is called after serializing.
    /// </summary>
    /// <param name="document">the document that will contain the serialization.</param>
    /// <param name="context">the Context that contains model list and serializations 
    /// tranformation parameters.</param>
    protected override void AfterSerializing(XmlDocument document, 
                                           Context context) 
     {
       // Runs after all items are written, so the Calendars block and model settings are added to
       // an already-populated document.
       base.AfterSerializing (document, context);
       if (context.GanttModel is ProjectSchedulingModel)
       {
	 ProjectSchedulingModel model = (ProjectSchedulingModel)context.GanttModel;
         // SerializeCalendars inserts the Calendars element under the root, before the first
         // resources element. The lookup on the next line then finds that element to use as the
         // anchor.
         SerializeCalendars(document.DocumentElement, context);
         XmlNode act = document.DocumentElement.GetElementsByTagName(CalendarsTag)[0];

	 XmlElement element = document.CreateElement(StartDateTag);
	 element.AppendChild(
	    document.DocumentElement.OwnerDocument.CreateTextNode(
                 XmlConvert.ToString(model.StartDate, dateFormat)));
	 // Each model-level element is inserted directly before Calendars. They therefore appear in
	 // the order written: StartDate, CriticalSlackThreshold, MultipleCriticalPath, CalendarId,
	 // DaysPerMonth, MinutesPerDay, MinutesPerWeek.
	 document.DocumentElement.InsertBefore(element, act);

	 element = document.CreateElement(CriticalThresholdTag);
	 element.AppendChild(
	    document.DocumentElement.OwnerDocument.CreateTextNode(
                 XmlConvert.ToString(model.CriticalSlackThreshold)));
	 document.DocumentElement.InsertBefore(element, act);

	 element = document.CreateElement(MultipleCriticalPathTag);
	 element.AppendChild(
	    document.DocumentElement.OwnerDocument.CreateTextNode(
                 XmlConvert.ToString(model.MultipleCriticalPath)));
	 document.DocumentElement.InsertBefore(element, act);

	 // The model's own calendar is stored as its index, which BeforeDeserializing resolves back
	 // through the id map.
	 element = document.CreateElement(CalendarIDTag);
	 element.AppendChild(
	    document.DocumentElement.OwnerDocument.CreateTextNode(
                                  XmlConvert.ToString(_calendarsToSerialize.IndexOf(model.Calendar))));
	 document.DocumentElement.InsertBefore(element, act);

	 element = document.CreateElement(DaysPerMonthTag);
	 element.AppendChild(
	   document.DocumentElement.OwnerDocument.CreateTextNode(
                  XmlConvert.ToString(model.DaysPerMonth)));
	 document.DocumentElement.InsertBefore(element, act);

	 element = document.CreateElement(MinutesPerDayTag);
	 element.AppendChild(
	    document.DocumentElement.OwnerDocument.CreateTextNode(
                  XmlConvert.ToString(model.MinutesPerDay)));
	 document.DocumentElement.InsertBefore(element, act);

	 element = document.CreateElement(MinutesPerWeekTag);
	 element.AppendChild(
	    document.DocumentElement.OwnerDocument.CreateTextNode(
                  XmlConvert.ToString(model.MinutesPerWeek)));
	
	 document.DocumentElement.InsertBefore(element, act);

	 // Emptying the list keeps calendars from this document from shifting the ids in the next
	 // serialization.
	 _calendarsToSerialize.Clear();
       }
    }

    /// <summary>
    /// Scans direct children only, and counts only element nodes with the given name. Deeper
    /// descendants with the same name do not count.
    /// </summary>
    private bool HasNode(XmlElement parent, string tagname)
    {
      foreach (XmlNode node in parent.ChildNodes)
      {
	if (node.Name == tagname && node is XmlElement)
	  return true;
      }
      return false;
    }

    private string GetNodeValue(XmlElement parent, string tagname)
    {
      // The indexer returns the first direct child element with this name, or null. InnerText
      // joins all of its descendant text.
      XmlNode node = parent[tagname];
      if (node != null) 
	return node.InnerText;
      else return null;
    }

    /// <summary>
    /// A missing element throws XmlException. Text that does not match dateFormat exactly is
    /// rejected by the parse.
    /// </summary>
    private DateTime GetDateValue(XmlElement parent, string tagname)
    {
      string v = GetNodeValue(parent, tagname);
      if (v == null)
	throw new XmlException("Missing " + tagname + " element");
      return XmlConvert.ToDateTime(v, dateFormat);
    }

    /// <summary>
    /// Same shape as GetDateValue, but parses an XML integer.
    /// </summary>
    private int GetInt32Value(XmlElement parent, string tagname)
    {
      string v = GetNodeValue(parent, tagname);
      if (v == null)
	throw new XmlException("Missing " + tagname + " element");
      return XmlConvert.ToInt32(v);
    }

    /// <summary>
    /// Parses XML booleans, which accepts "true", "false", "1" and "0".
    /// </summary>
    private bool GetBooleanValue(XmlElement parent, string tagname)
    {
      string v = GetNodeValue(parent, tagname);
      if (v == null)
	throw new XmlException("Missing " + tagname + " element");
      return XmlConvert.ToBoolean(v);
    }

    /// <summary>
    /// Parses xs:duration text such as "PT8H30M" into a TimeSpan.
    /// </summary>
    private TimeSpan GetTimeSpanValue(XmlElement parent, string tagname)
    {
      string v = GetNodeValue(parent, tagname);
      if (v == null)
	throw new XmlException("Missing " + tagname + " element");
      return XmlConvert.ToTimeSpan(v);
    }

    /// <summary>
    /// This function is called before deserializing.
    /// </summary>
    /// <param name="document">the document that will contain the deserialization.</param>
    /// <param name="context">the Context that contains model and deserializations 
    /// tranformation parameters.</param>
    protected override void BeforeDeserializing(XmlDocument document, 
                                                Context context) 
     {
       // Calendars, the model calendar and the start date policy must all be settled here, before
       // the base deserializes activities and resources that refer to them.
       base.BeforeDeserializing (document, context);
       if (context.GanttModel is ProjectSchedulingModel)
       {
	 ProjectSchedulingModel model = (ProjectSchedulingModel)context.GanttModel;

         // Rebuilds every calendar and fills _deserializedCalendars before any id lookup happens.
         DeserializeCalendars(document, model, context);
         // Base calendars from the file are registered with the model. Those matched to an
         // existing model calendar in DeserializeCalendars are the same instance, so Contains
         // prevents adding them twice.
         foreach (WorkCalendar cal in _deserializedCalendars.Values)
         {
           if (cal.IsBaseCalendar && ! model.BaseCalendars.Contains(cal))
             model.BaseCalendars.Add(cal);
         }

         // Reads the root's direct CalendarId child. An id not found in the rebuilt calendars
         // throws XmlException.
         string calId = GetNodeValue(document.DocumentElement, CalendarIDTag);
         if (calId != null)
         {
           int id = XmlConvert.ToInt32(calId);
	   WorkCalendar cal = (WorkCalendar)_deserializedCalendars[id];
	   if (cal == null)
	     throw new XmlException("cannot find calendar with id " + calId);
	   model.Calendar = cal;
	 }

	 // An explicit StartDate is applied only to an empty model. In either case the flag becomes
	 // true, so activities will not recompute the start.
	 if (HasNode(document.DocumentElement, StartDateTag))
         {
	   DateTime date = GetDateValue(document.DocumentElement, StartDateTag);
	   if (model.Activities.Count == 0)
	     model.StartDate = date;
	   _startDateSpecified = true;
         }
	 else
	 {
	   // Without a StartDate, the start is computed only for an empty model, seeded with MaxValue
	   // so that the activity starts decide it. A model that already has activities keeps its
	   // start date.
	   if (model.Activities.Count == 0)
           {
	     _computedStartDate = DateTime.MaxValue;
	     _startDateSpecified = false;
           }
           else
	     _startDateSpecified = true;
	 }

	 // The remaining model settings are optional, and a missing element leaves the model's current
	 // value.
	 if (HasNode(document.DocumentElement, CriticalThresholdTag))
	   model.CriticalSlackThreshold = GetTimeSpanValue(document.DocumentElement, CriticalThresholdTag);

	 if (HasNode(document.DocumentElement, MultipleCriticalPathTag))
	   model.MultipleCriticalPath = GetBooleanValue(document.DocumentElement, MultipleCriticalPathTag);

	 if (HasNode(document.DocumentElement, DaysPerMonthTag))
	   model.DaysPerMonth = GetInt32Value(document.DocumentElement, DaysPerMonthTag);

	 if (HasNode(document.DocumentElement, MinutesPerDayTag))
	   model.MinutesPerDay = GetInt32Value(document.DocumentElement, MinutesPerDayTag);

	 if (HasNode(document.DocumentElement, MinutesPerWeekTag))
	   model.MinutesPerWeek = GetInt32Value(document.DocumentElement, MinutesPerWeekTag);
       }
    }

    private void DeserializeCalendars(XmlDocument document, 
                                      ProjectSchedulingModel model, 
                                      Context context)
    { 
      // Clearing the map first means only calendars from this document can be resolved.
      _deserializedCalendars.Clear();
      // Collects Calendar elements anywhere in the document, not just under Calendars.
      XmlNodeList calendarsNodes = document.GetElementsByTagName(CalendarTag);
      // The first pass builds only base calendars, so derived calendars in the second pass can
      // find their base regardless of document order.
      foreach (XmlElement node in calendarsNodes)
      {
        string calendarName = node.GetAttribute(NameAttribute);
        int calendarID = XmlConvert.ToInt32(node.GetAttribute(IDAttribute));
        bool isBaseCalendar = XmlConvert.ToBoolean(node.GetAttribute(IsBaseCalendarAttribute));
        if (isBaseCalendar)
        {
          WorkCalendar cal = new WorkCalendar(calendarName, null);
          DeserializeCalendarContent(node, cal);
          // If the model already holds a base calendar equal to the one just read, that existing
          // instance is reused. Loaded items then share the model's calendar instead of a copy.
          foreach (WorkCalendar c in model.BaseCalendars)
          {
            if (c.Equals(cal))
            {
              cal = c;
              break;
            }
          }
          _deserializedCalendars[calendarID] = cal;
        }
      }

      // The second pass builds derived calendars. Each is stored as soon as it is built, so a
      // later derived calendar in document order may name an earlier one as its base.
      foreach (XmlElement node in calendarsNodes)
      {
        string calendarName = node.GetAttribute(NameAttribute);
        int calendarID = XmlConvert.ToInt32(node.GetAttribute(IDAttribute));
        bool isBaseCalendar = XmlConvert.ToBoolean(node.GetAttribute(IsBaseCalendarAttribute));
        if (!isBaseCalendar)
        {
          // A base id that matches nothing built so far throws XmlException.
          int baseId = XmlConvert.ToInt32(node.GetAttribute(BaseCalendarIDAttribute));
          if (_deserializedCalendars[baseId] == null)
            throw new XmlException("base calendar of id" + baseId + " not found");

          WorkCalendar baseCal = (WorkCalendar)_deserializedCalendars[baseId];
          WorkCalendar cal = new WorkCalendar(calendarName, baseCal);
          _deserializedCalendars[calendarID] = cal;
          // The derived calendar is created with its base first, and only then are its own
          // week-day and period overrides applied.
          DeserializeCalendarContent(node, cal);
        }
      }
    }

    /// <summary>
    /// Accepts the English day names exactly as DayOfWeek.ToString writes them in
    /// SerializeDayOfWeek. Anything else throws.
    /// </summary>
    private DayOfWeek ToDayOfWeek(string v)
    { 
      switch(v)
      { 
        case "Monday": return DayOfWeek.Monday;
        case "Tuesday": return DayOfWeek.Tuesday;
        case "Wednesday": return DayOfWeek.Wednesday;
        case "Thursday": return DayOfWeek.Thursday;
        case "Friday": return DayOfWeek.Friday;
        case "Saturday": return DayOfWeek.Saturday;
        case "Sunday": return DayOfWeek.Sunday;
      }
      throw new XmlException("bad day of week");
    }

    private void DeserializeCalendarContent(XmlElement element, 
                                          WorkCalendar calendar) 
    {
      // Finds WeekDay elements anywhere inside this Calendar element.
      XmlNodeList weekeDayNodes = element.GetElementsByTagName(WeekDayTag);
      foreach (XmlElement node in weekeDayNodes)
      {
        DayOfWeek dayOfWeek = ToDayOfWeek(node.GetAttribute(DayTypeAttribute));
        bool isWorking = XmlConvert.ToBoolean(node.GetAttribute(WorkingAttribute));
        // A non-working day is marked with no times. A working day receives every WorkingTime
        // found inside that WeekDay element, through the WorkingTimes wrapper.
        if (!isWorking) 
          calendar.SetNonWorking(dayOfWeek);
        else 
        { 
          ArrayList times = new ArrayList();
          XmlNodeList workingTimesNodes = node.GetElementsByTagName(WorkingTimeTag);
          foreach (XmlElement wtnode in workingTimesNodes)
          {
            TimeSpan fromTime = XmlConvert.ToTimeSpan(wtnode.GetAttribute(FromTimeAttribute));
            TimeSpan toTime = XmlConvert.ToTimeSpan(wtnode.GetAttribute(ToTimeAttribute));
            WorkingTime wtime = new WorkingTime(fromTime, toTime);
            times.Add(wtime);
          }
          // Converts the untyped list into the WorkingTime array that the calendar API takes.
          calendar.SetWorkingTimes(dayOfWeek, (WorkingTime[])times.ToArray(typeof(WorkingTime)));
        } 
      }

      // Date-range periods follow the same rules as week days, and their working times are
      // searched only inside each Period element.
      XmlNodeList periodsNodes = element.GetElementsByTagName(PeriodTag);
      foreach (XmlElement node in periodsNodes)
      {
        DateTime fromDate = XmlConvert.ToDateTime(node.GetAttribute(FromDateAttribute), dateFormat);
        DateTime toDate = XmlConvert.ToDateTime(node.GetAttribute(ToDateAttribute), dateFormat);
        bool isWorking = XmlConvert.ToBoolean(node.GetAttribute(WorkingAttribute));
        if (!isWorking)
          calendar.SetNonWorking(fromDate, toDate);
        else 
        { 
          ArrayList times = new ArrayList();
          XmlNodeList workingTimesNodes = node.GetElementsByTagName(WorkingTimeTag);
          foreach (XmlElement wtnode in workingTimesNodes)
          {
            TimeSpan fromTime = XmlConvert.ToTimeSpan(wtnode.GetAttribute(FromTimeAttribute));
            TimeSpan toTime = XmlConvert.ToTimeSpan(wtnode.GetAttribute(ToTimeAttribute));
            WorkingTime wtime = new WorkingTime(fromTime, toTime);
            times.Add(wtime);
          }
          // Working periods replace the calendar's times for the whole fromDate to toDate range
          // with the listed times.
          calendar.SetWorkingTimes(fromDate, toDate, (WorkingTime[])times.ToArray(typeof(WorkingTime)));
        } 
      }
    }

    /// <summary>
    /// This function is called after deserializing.
    /// </summary>
    /// <param name="document">the document that will contain the deserialization.</param>
    /// <param name="context">the Context that contains model and deserializations 
    /// tranformation parameters.</param>
    protected override void AfterDeserializing(XmlDocument document, 
                                               Context context) 
     {
       base.AfterDeserializing (document, context);
       // The map is no longer needed once all items have resolved their calendars.
       _deserializedCalendars.Clear();
       // The computed start is applied only when it was being computed and at least one activity
       // moved it below the MaxValue seed.
       if (!_startDateSpecified && _computedStartDate != DateTime.MaxValue
         && context.GanttModel is ProjectSchedulingModel) 
         ((ProjectSchedulingModel)context.GanttModel).StartDate = _computedStartDate; 
     }

    /// <summary>
    /// Recursing into the base first places a base before any calendar derived from it. For
    /// example, base A and derived B get ids 0 and 1. Contains keeps a shared base from being
    /// listed twice, and a null calendar ends the recursion.
    /// </summary>
    private void StoreCalendar(WorkCalendar cal)
    {
      if (cal != null)
      {
        StoreCalendar(cal.BaseCalendar);
        if (!_calendarsToSerialize.Contains(cal))
          _calendarsToSerialize.Add(cal);
      } 
    }

    /// <summary>
    /// Walks the resource tree depth-first, so calendars of child resources at any depth are
    /// collected.
    /// </summary>
    private void StoreCalendar(SchedulingResource resource)
    {
      StoreCalendar(resource.Calendar);
      foreach(SchedulingResource res in resource.ChildResources)
        StoreCalendar(res);
    }
    
    /// <summary>
    /// Only the model's base calendars and resource calendars, together with their base chains, are
    /// gathered into the list. Base calendars come first.
    /// </summary>
    private void GetAllCalendars(ProjectSchedulingModel model)
    {
      _calendarsToSerialize.Clear(); 
      foreach (WorkCalendar cal in model.BaseCalendars)
        StoreCalendar(cal);

      foreach (SchedulingResource res in model.Resources)
        StoreCalendar(res);
    }

    private void SerializeCalendars(XmlElement element, Context context)
    {
      // One Calendar element is written per collected calendar, in list order, so its position
      // matches the id written for it.
      XmlElement cals = element.OwnerDocument.CreateElement(CalendarsTag);
      foreach(WorkCalendar cal in _calendarsToSerialize)
        SerializeCalendar(cals, cal, context);
      XmlNodeList resourcesNodes = element.GetElementsByTagName("resources");
      // Inserted before the root's first resources element. When none exists, the null reference
      // makes InsertBefore append at the end.
      element.InsertBefore(cals, resourcesNodes[0]);
    }

    private void SerializeCalendar(XmlElement element, 
                                   WorkCalendar calendar, 
                                   Context context)
    {
      XmlElement calendarNode = element.OwnerDocument.CreateElement(CalendarTag);
      // The id attribute repeats the list index that activities and resources refer to, and
      // derived calendars also record the index of their base.
      calendarNode.SetAttribute(NameAttribute, calendar.CalendarName);
      calendarNode.SetAttribute(IDAttribute, XmlConvert.ToString(_calendarsToSerialize.IndexOf(calendar)));
      calendarNode.SetAttribute(IsBaseCalendarAttribute, XmlConvert.ToString(calendar.IsBaseCalendar));
      if (!calendar.IsBaseCalendar)
        calendarNode.SetAttribute(BaseCalendarIDAttribute,
                                 XmlConvert.ToString(_calendarsToSerialize.IndexOf(calendar.BaseCalendar)));

      // Base calendars always write a WeekDays block. A derived calendar writes one only when at
      // least one weekday differs from its default.
      if (calendar.IsBaseCalendar
        || ! calendar.IsDefaultDayOfWeek(DayOfWeek.Monday)
        || ! calendar.IsDefaultDayOfWeek(DayOfWeek.Tuesday)
        || ! calendar.IsDefaultDayOfWeek(DayOfWeek.Wednesday)
        || ! calendar.IsDefaultDayOfWeek(DayOfWeek.Thursday)
        || ! calendar.IsDefaultDayOfWeek(DayOfWeek.Friday)
        || ! calendar.IsDefaultDayOfWeek(DayOfWeek.Saturday)
        || ! calendar.IsDefaultDayOfWeek(DayOfWeek.Sunday))
      {
        XmlElement weekDaysNode = element.OwnerDocument.CreateElement(WeekDaysTag);
        calendarNode.AppendChild(weekDaysNode);         
        // Each day is filtered again by SerializeDayOfWeek, so a derived calendar writes only the
        // days it overrides.
        SerializeDayOfWeek(weekDaysNode, DayOfWeek.Monday, calendar, context);
        SerializeDayOfWeek(weekDaysNode, DayOfWeek.Tuesday, calendar, context);
        SerializeDayOfWeek(weekDaysNode, DayOfWeek.Wednesday, calendar, context);
        SerializeDayOfWeek(weekDaysNode, DayOfWeek.Thursday, calendar, context);
        SerializeDayOfWeek(weekDaysNode, DayOfWeek.Friday, calendar, context);
        SerializeDayOfWeek(weekDaysNode, DayOfWeek.Saturday, calendar, context);
        SerializeDayOfWeek(weekDaysNode, DayOfWeek.Sunday, calendar, context);
      }
      SerializePeriods(calendarNode, calendar, context);
      element.AppendChild(calendarNode);
    }

    /// <summary>
    /// Writes a Periods element only when the calendar has at least one period. A missing block
    /// simply means no periods on reading.
    /// </summary>
    private void SerializePeriods(XmlElement element, 
                                   WorkCalendar calendar, 
                                   Context context)
    {
      WorkingPeriod[] periods = calendar.GetPeriods();
      if (periods.Length > 0)
      {
        XmlElement periodsNode = element.OwnerDocument.CreateElement(PeriodsTag);
        foreach (WorkingPeriod period in periods)
          SerializePeriod(periodsNode, period, context);
        element.AppendChild(periodsNode);
      }
    }

    private void SerializePeriod(XmlElement element, 
                                 WorkingPeriod period, 
                                 Context context)
    {
      XmlElement periodNode = element.OwnerDocument.CreateElement(PeriodTag);
      // Period bounds use the shared dateFormat, so they parse back with the same exact pattern.
      periodNode.SetAttribute(FromDateAttribute, XmlConvert.ToString(period.StartDate, dateFormat));
      periodNode.SetAttribute(ToDateAttribute, XmlConvert.ToString(period.EndDate, dateFormat));
      periodNode.SetAttribute(WorkingAttribute, XmlConvert.ToString(period.IsWorking));
      element.AppendChild(periodNode);
      // Working times are written only for working periods. This matches the reader, which looks
      // for them only when working is true.
      if (period.IsWorking)
        SerializeWorkingTimes(periodNode, period.GetWorkingTimes(), context);
    }

    private void SerializeDayOfWeek(XmlElement element, 
                                    DayOfWeek dow, 
                                    WorkCalendar calendar, 
                                    Context context) 
    {
      // A base calendar writes all seven days. A derived calendar writes only days whose working
      // state differs from its default, and the others are left to the base on reading.
      if (calendar.IsBaseCalendar || !calendar.IsDefaultWorkingDay(dow))
      {
        XmlElement dayOfWeek = element.OwnerDocument.CreateElement(WeekDayTag);
        // dow.ToString yields the English day name that ToDayOfWeek parses back.
        dayOfWeek.SetAttribute(DayTypeAttribute, dow.ToString());
        dayOfWeek.SetAttribute(WorkingAttribute, XmlConvert.ToString(calendar.IsWorkingDay(dow)));
        if (calendar.IsWorkingDay(dow))
          SerializeWorkingTimes(dayOfWeek,  calendar.GetWorkingTimes(dow),context);
        element.AppendChild(dayOfWeek);
      }
    }

    private void SerializeWorkingTimes(XmlElement element, 
                                       WorkingTime[] times, 
                                       Context context)
     {
       // Wraps the times in WorkingTimes. The reader ignores the wrapper and searches WorkingTime
       // descendants directly.
       XmlElement workingTimes = element.OwnerDocument.CreateElement(WorkingTimesTag);
       foreach (WorkingTime time in times)
         SerializeWorkingTime(workingTimes, time, context);
       element.AppendChild(workingTimes);
     }
     
    private void SerializeWorkingTime(XmlElement element, 
                                      WorkingTime time, 
                                      Context context)
     {
       XmlElement workingTime = element.OwnerDocument.CreateElement(WorkingTimeTag);
       // Times of day are written as durations. For example, 8:30 becomes "PT8H30M", which
       // XmlConvert.ToTimeSpan reads back.
       workingTime.SetAttribute(FromTimeAttribute, XmlConvert.ToString(time.StartTime));
       workingTime.SetAttribute(ToTimeAttribute, XmlConvert.ToString(time.EndTime));
       element.AppendChild(workingTime);
     }
   }
}
