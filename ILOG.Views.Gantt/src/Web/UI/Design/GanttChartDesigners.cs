/*
 * Web Forms design-time support for the Gantt controls, where a control's model and time-line
 * links are edited as data-binding expressions that name other components on the page. Each
 * designer looks up the named component in its site's container, assigns it to the control, and
 * subscribes to the model's change events so that any model change redraws the design-time HTML.
 * This lookup runs when the designer is initialized, when the binding is set, when a change
 * notification names the property, and again before every render. PreFilterProperties replaces the
 * control's property descriptors with designer-side ones, so the grid edits the binding string
 * through a reference converter, and resetting a collection also redraws the control.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Drawing.Design;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Web.UI.Design;
using System.Web.UI;
using AttributeCollection = System.ComponentModel.AttributeCollection;

using ILOG.Views;
using ILOG.Views.Gantt.Data;
using ILOG.Views.Gantt.Web.UI;
using ILOG.Views.Gantt.Windows.Forms;
using ILOG.Views.Web.UI.Design;
using ILOG.Views.Gantt.Windows.Forms.Design;
using ILOG.Views.Internal;
using ILOG.Views.Windows.Forms;

namespace ILOG.Views.Gantt.Web.UI.Design
{
  // Design time for ScheduleSheet
  internal class ScheduleSheetDesigner: GanttSheetDesigner
  {
    /// <summary>
    /// Returns the resource-row converter type when the base designer asks for a row-controller
    /// converter; ReservationSheetDesigner below differs only in returning the reservation variant.
    /// </summary>
    protected override Type GetRowControllerConverterType()
    {
      return typeof(ResourceRowControllerConverter);
    }
  }

  // Design time for ReservationSheet
  internal class ReservationSheetDesigner: GanttSheetDesigner
  {
    protected override Type GetRowControllerConverterType()
    {
      return typeof(ReservationRowControllerConverter);
    }
  }

  /// <summary>
  /// Reference converter limited to IGanttModel components; PreFilterProperties attaches it to each
  /// designer's string GanttModel property.
  /// </summary>
  internal class GanttModelConverter: ObjectReferenceConverter
  {
    protected override Type GetComponentType()
    {
      return typeof(IGanttModel);
    }
  }

  /// <summary>
  /// Gives a GanttTable a GanttModel data binding that is resolved to a live model, and redraws the
  /// table whenever that model reports a change.
  /// </summary>
  internal class GanttTableDesigner: TreeTableDesigner
  {
    // GanttModel data binding
    public string GanttModel
    {
      // Returns the binding expression, or an empty string when no binding exists, so callers
      // never see null.
      get 
      {
	DataBinding binding = DataBindings["GanttModel"];
	if (binding != null)
	  return binding.Expression;
	return String.Empty;
      }
      set 
      {
	// A null or empty value removes the binding, which the reference check then treats as "no
	// model".
	if (value == null || value.Length == 0)
	  DataBindings.Remove("GanttModel");
	else 
	{
	  // An existing binding is updated in place rather than replaced; Add is still called so that
	  // a newly created binding gets registered.
	  DataBinding binding = DataBindings["GanttModel"];
	  if (binding == null)
	    binding = new DataBinding("GanttModel",
			  typeof(IGanttModel), value);
	  else
	    binding.Expression = value;
	  DataBindings.Add(binding);
	}
	// The control's model is resynced before the bindings-changed notification, so listeners of
	// that notification already see the new model on the table.
	OnGanttModelChanged();
	OnBindingsCollectionChanged("GanttModel");
      }
    }

    internal void OnGanttModelChanged()
    {
      CheckGanttModelReference();
    }

    /// <summary>
    /// Points the table at the component the binding names and moves the event subscriptions with
    /// it. Same-reference calls do nothing, which is why GetDesignTimeHtml can call this before
    /// every render without subscribing twice. Example: binding "model1" with table.GanttModel null
    /// gives remove true and a non-null model, so the model is assigned and hooked; clearing the
    /// binding while the table holds sited model1 gives remove false and a null model, so model1 is
    /// unhooked and the table's model is set to null.
    /// </summary>
    internal void CheckGanttModelReference()
    {
      string bindingValue = GanttModel;
      GanttTable table = Component as GanttTable;
      // The expression is used as a component name in the site's container; a missing name or a
      // component of another type gives null.
      IGanttModel model = 
	(bindingValue != null && bindingValue.Length != 0) ? 
	Component.Site.Container.Components[bindingValue] as IGanttModel : 
	null;

      // True when the current model is null, is not a component, or is an unsited component. Only
      // sited models were hooked by this designer, so only those get unhooked.
      bool remove = !(table.GanttModel is IComponent) || 
	((IComponent)table.GanttModel).Site == null;

      // With no sited model and nothing bound, a model that was set on the table by other means is
      // left alone.
      if (remove && model == null)
	return;

      if (!Object.ReferenceEquals(table.GanttModel, model))
      {
	if (!remove)
	{
	  table.GanttModel.ActivitiesChanged -= 
	    new ActivitiesChangeEventHandler(GanttModel_ActivitiesChanged);
	  table.GanttModel.ReservationsChanged -= 
	    new ReservationsChangeEventHandler(GanttModel_ReservationsChanged);
	  table.GanttModel.ConstraintsChanged -= 
	    new ConstraintsChangeEventHandler(GanttModel_ConstraintsChanged);
	  table.GanttModel.ResourcesChanged -= 
	    new ResourcesChangeEventHandler(GanttModel_ResourcesChanged);
	}
      
	// The assignment happens after the old model is unhooked and before the new one is hooked, so
	// events from only one model are handled at any time.
	table.GanttModel = model;

	if (model != null)
	{
	  table.GanttModel.ActivitiesChanged += 
	    new ActivitiesChangeEventHandler(GanttModel_ActivitiesChanged);
	  table.GanttModel.ReservationsChanged +=
	    new ReservationsChangeEventHandler(GanttModel_ReservationsChanged);
	  table.GanttModel.ConstraintsChanged +=
	    new ConstraintsChangeEventHandler(GanttModel_ConstraintsChanged);
	  table.GanttModel.ResourcesChanged +=
	    new ResourcesChangeEventHandler(GanttModel_ResourcesChanged);
	}
      }
    }

    /// <summary>
    /// Every model event handler only redraws; the event arguments are not inspected.
    /// </summary>
    void GanttModel_ActivitiesChanged(object sender, ActivitiesChangeEventArgs e)
    {
      UpdateDesignTimeHtml();
    }

    void GanttModel_ReservationsChanged(object sender, 
					ReservationsChangeEventArgs e)
    {
      UpdateDesignTimeHtml();
    }

    void GanttModel_ConstraintsChanged(object sender, 
				       ConstraintsChangeEventArgs e)
    {
      UpdateDesignTimeHtml();
    }

    void GanttModel_ResourcesChanged(object sender, ResourcesChangeEventArgs e)
    {
      UpdateDesignTimeHtml();
    }

    /// <summary>
    /// The base call must come first because it sets Component, which the reference check reads.
    /// </summary>
    public override void Initialize(IComponent component)
    {
      base.Initialize(component);
      CheckGanttModelReference();
    }

    public override void OnComponentChanged(object sender, 
					    ComponentChangedEventArgs e)
    {
      // Member is null for whole-component change notifications, so those skip the resync and only
      // reach the base.
      if (e.Member != null)
      {
	string name = e.Member.Name;
	if (name.Equals("GanttModel"))
	{
	  OnGanttModelChanged();
	}
      }
      base.OnComponentChanged(sender, e);
    }

    /// <summary>
    /// Resyncing before rendering makes the HTML use whatever component the binding names now, even
    /// if it was added or renamed after the binding was set.
    /// </summary>
    public override string GetDesignTimeHtml()
    {
      CheckGanttModelReference();
      return base.GetDesignTimeHtml();
    }

    /// <summary>
    /// Swaps the control's GanttModel descriptor for a string property declared on this designer,
    /// so the grid edits the binding expression and not the model object.
    /// </summary>
    protected override void PreFilterProperties(IDictionary properties)
    {
      base.PreFilterProperties(properties);

      {
	PropertyDescriptor prop = 
	  (PropertyDescriptor)properties["GanttModel"];
	if (prop != null)
	{
	  AttributeCollection attributes = prop.Attributes;
	  // The array gets one extra slot so that every original attribute is kept and the reference
	  // converter can be appended at the end.
	  Attribute[] attributeArray = new Attribute[attributes.Count + 1];
	  attributes.CopyTo(attributeArray, 0);
	  attributeArray[attributes.Count] = 
	    new TypeConverterAttribute(typeof(GanttModelConverter));

	  // A descriptor created on the designer type reads and writes the designer's GanttModel
	  // property above.
	  prop = TypeDescriptor.CreateProperty(GetType(), 
	    "GanttModel", typeof(string), attributeArray);
	  properties["GanttModel"] = prop;
	}
      }
    }
  }

  /// <summary>
  /// Designer for HierarchyChart. It handles GanttModel and TimeLine bindings, bar-style and
  /// auto-format verbs, and shadow collection properties whose reset also redraws the chart.
  /// </summary>
  internal class HierarchyChartDesigner: ControlDesigner
  {
    /// <summary>
    /// Created on first use and reused for later bar-style edits, so the dialog is not rebuilt each
    /// time.
    /// </summary>
    ActivityBarStylesDialog editor = null;

    public override DesignerVerbCollection Verbs 
    {
      get
      {
	// Both verbs are built once and cached in the verbs field declared further down.
	if (verbs == null)
	{
	  verbs = new DesignerVerbCollection();

	  DesignerVerb verb = new DesignerVerb("AutoFormat...",
	    new EventHandler(OnAutoFormat));
	  verbs.Add(verb);

	  verb = new DesignerVerb("Edit Bar Style...",
	    new EventHandler(OnEditBarStyle));
	  verbs.Add(verb);


	}
	return verbs;
      }
    }

    /// <summary>
    /// Lets the user edit the chart's bar styles in a dialog and, when OK is clicked, applies the
    /// result inside a changing/changed notification pair so the host records the edit.
    /// </summary>
    void OnEditBarStyle(object sender, EventArgs e)
    {
      HierarchyChart chart = (HierarchyChart)Component;
      if (editor == null)
	editor = new ActivityBarStylesDialog();
      ActivityBarStyleCollection collection = chart.ActivityBarStyles;
      // The dialog is given the chart's live collection; the edited styles are read back from
      // editor.Styles only after OK.
      editor.Styles = collection;
      if (editor.ShowDialog() == DialogResult.OK)
      {
	PropertyDescriptor propDesc = 
	  TypeDescriptor.GetProperties(chart)[
	  "ActivityBarStyles"];
	IComponentChangeService changeService =
	  (IComponentChangeService)GetService(
	  typeof(IComponentChangeService));

	// Without a change service the styles are still applied, but the host receives no
	// notification.
	if (changeService != null)
	{
	  changeService.OnComponentChanging(chart, propDesc);
	}
	// Applies the dialog's styles to the chart's collection; the same collection object is then
	// reported as both the old and the new value.
	ILOG.Views.Gantt.Windows.Forms.GanttSheet.SetDesignTimeBarStyles(chart,
	  collection, editor.Styles);
	if (changeService != null)
	{
	  changeService.OnComponentChanged(chart, 
	    propDesc, collection, 
	    collection);
	}

	// A redraw is needed because the bar styles are not a binding and do not trigger the model
	// event handlers.
	UpdateDesignTimeHtml();
      }
    }

    /// <summary>
    /// Copies the property values of a selected preset row onto the chart, matching each column by
    /// name to a HierarchyChart property.
    /// </summary>
    void OnAutoFormat(object sender, EventArgs e)
    {
      HierarchyChart chart = (HierarchyChart)Component;
      HierarchyChartAutoFormatDialog dialog = new HierarchyChartAutoFormatDialog(chart.InnerControl,
	typeof(HierarchyChart));
      if (dialog.ShowDialog() == DialogResult.OK)
      {
	// SelectedData is null when OK is clicked without a choice, in which case nothing changes.
	DataRow rowData = dialog.SelectedData;
	if (rowData != null)
	{
	  PropertyDescriptorCollection propDescs = 
	    TypeDescriptor.GetProperties(typeof(HierarchyChart));
	  PropertyDescriptor[] props = new 
	    PropertyDescriptor[propDescs.Count];
	  foreach (DataColumn column in rowData.Table.Columns)
	  {
	    object columnValue = rowData[column];
	    // Columns whose names match no property are skipped.
	    PropertyDescriptor propDesc = propDescs[column.ColumnName];
	    if (propDesc != null)
	    {
	      object oldValue = propDesc.GetValue(chart);
	      // DBNull or an empty string restores the property's default. For example, an empty
	      // BackColor cell resets the property rather than trying to parse "".
	      if (Convert.IsDBNull(columnValue) || 
		  columnValue.ToString().Length == 0)
		propDesc.ResetValue(chart);
	      else
	      {
		// Each value is parsed by the property's own TypeConverter. A conversion or assignment
		// failure is swallowed, so only that property is skipped and the remaining columns are
		// still applied.
		try
		{
		  TypeConverter converter = propDesc.Converter;
		  object propValue = 
		    converter.ConvertFromString(columnValue.ToString());
		  propDesc.SetValue(chart,
		    propValue);
		}
		catch(Exception)
		{
		}
	      }
	    }
	  }
	}
      }
    }

    // GanttModel data binding
    public string GanttModel
    {
      // Same binding storage and resync order as the GanttTableDesigner property, but applied to
      // the hierarchy chart.
      get 
      {
	DataBinding binding = DataBindings["GanttModel"];
	if (binding != null)
	  return binding.Expression;
	return String.Empty;
      }
      set 
      {
	if (value == null || value.Length == 0)
	  DataBindings.Remove("GanttModel");
	else 
	{
	  DataBinding binding = DataBindings["GanttModel"];
	  if (binding == null)
	    binding = new DataBinding("GanttModel",
			  typeof(IGanttModel), value);
	  else
	    binding.Expression = value;
	  DataBindings.Add(binding);
	}
	OnGanttModelChanged();
	OnBindingsCollectionChanged("GanttModel");
      }
    }

    internal void OnGanttModelChanged()
    {
      CheckGanttModelReference();
    }

    /// <summary>
    /// Same resolution and event rehooking as in GanttTableDesigner, applied to
    /// HierarchyChart.GanttModel and including all four model events.
    /// </summary>
    internal void CheckGanttModelReference()
    {
      string bindingValue = GanttModel;
      HierarchyChart chart = Component as HierarchyChart;
      IGanttModel model = 
	(bindingValue != null && bindingValue.Length != 0) ? 
	Component.Site.Container.Components[bindingValue] as IGanttModel : 
	null;

      bool remove = !(chart.GanttModel is IComponent) || 
	((IComponent)chart.GanttModel).Site == null;

      if (remove && model == null)
	return;

      if (!Object.ReferenceEquals(chart.GanttModel, model))
      {
	if (!remove)
	{
	  chart.GanttModel.ActivitiesChanged -= new ActivitiesChangeEventHandler(GanttModel_ActivitiesChanged);
	  chart.GanttModel.ReservationsChanged -= new ReservationsChangeEventHandler(GanttModel_ReservationsChanged);
	  chart.GanttModel.ConstraintsChanged -= new ConstraintsChangeEventHandler(GanttModel_ConstraintsChanged);
	  chart.GanttModel.ResourcesChanged -= new ResourcesChangeEventHandler(GanttModel_ResourcesChanged);
	}
      
	chart.GanttModel = model;

	if (model != null)
	{
	  chart.GanttModel.ActivitiesChanged += new ActivitiesChangeEventHandler(GanttModel_ActivitiesChanged);
	  chart.GanttModel.ReservationsChanged += new ReservationsChangeEventHandler(GanttModel_ReservationsChanged);
	  chart.GanttModel.ConstraintsChanged += new ConstraintsChangeEventHandler(GanttModel_ConstraintsChanged);
	  chart.GanttModel.ResourcesChanged += new ResourcesChangeEventHandler(GanttModel_ResourcesChanged);
	}
      }
    }

    void GanttModel_ActivitiesChanged(object sender, ActivitiesChangeEventArgs e)
    {
      UpdateDesignTimeHtml();
    }

    void GanttModel_ReservationsChanged(object sender, ReservationsChangeEventArgs e)
    {
      UpdateDesignTimeHtml();
    }

    void GanttModel_ConstraintsChanged(object sender, ConstraintsChangeEventArgs e)
    {
      UpdateDesignTimeHtml();
    }

    void GanttModel_ResourcesChanged(object sender, ResourcesChangeEventArgs e)
    {
      UpdateDesignTimeHtml();
    }

    /// <summary>
    /// Set while the TimeLine setter rolls back to the previous binding, so a failure during the
    /// rollback does not start another rollback.
    /// </summary>
    bool restoringTimeLine;

    // TimeLine data binding
    public string TimeLine
    {
      get 
      {
	DataBinding binding = DataBindings["TimeLine"];
	if (binding != null)
	  return binding.Expression;
	return String.Empty;
      }
      set 
      {
	// The previous expression is captured before the binding is changed so that a failed
	// assignment can be undone.
	string oldValue = TimeLine;
	if (value == null || value.Length == 0)
	  DataBindings.Remove("TimeLine");
	else 
	{
	  DataBinding binding = DataBindings["TimeLine"];
	  if (binding == null)
	    binding = new DataBinding("TimeLine",
			  typeof(ITimeLine), value);
	  else
	    binding.Expression = value;
	  DataBindings.Add(binding);
	}
	// If resolving or assigning the time line throws, the binding is restored and the original
	// exception is rethrown. Example: changing "tl1" to "tl2" when the assignment of tl2 throws
	// first rebinds "tl1" and resyncs the chart, then passes the tl2 error on to the caller.
	try 
	{
	  OnTimeLineChanged();
	  OnBindingsCollectionChanged("TimeLine");
	}
	catch (Exception)
	{
	  if (!restoringTimeLine)
	  {
	    restoringTimeLine = true;
	    try
	    {
	      // This re-enters the setter; errors thrown inside that nested call are swallowed here,
	      // so the rethrow below always carries the first error.
	      TimeLine = oldValue;
	    }
	    catch (Exception)
	    {
	    }
	    finally
	    {
	      restoringTimeLine = false;
	    }
	  }
	  throw;
	}
      }
    }

    internal void OnTimeLineChanged()
    {
      CheckTimeLineReference();
    }

    /// <summary>
    /// Points the chart at the ITimeLine component the binding names. Unlike the model check, it
    /// subscribes to nothing, because time-line changes reach the designer through the chart's
    /// TimeLineChanged event hooked in Initialize.
    /// </summary>
    internal void CheckTimeLineReference()
    {
      string bindingValue = TimeLine;
      HierarchyChart chart = Component as HierarchyChart;
      ITimeLine model = 
	(bindingValue != null && bindingValue.Length != 0) ? 
	Component.Site.Container.Components[bindingValue] as ITimeLine : 
	null;

      // When the chart reports that its FirstVisibleTime should be serialized and nothing is
      // bound, the chart's time line is left as it is and not cleared.
      bool remove = chart.ShouldSerializeFirstVisibleTime();

      if (remove && model == null)
	return;

      // Assigning only on a reference change avoids resetting the chart on every render.
      if (!Object.ReferenceEquals(chart.TimeLine, model))
      {
	chart.TimeLine = model;
      }
    }

    void TimeLine_TimeLineChanged(object sender, TimeLineChangeEventArgs e)
    {
      UpdateDesignTimeHtml();
    }

    // ActivityBarStyles property
    public ActivityBarStyleCollection ActivityBarStyles 
    {
      // Designer-side shadow of the chart's collection; the PreFilterProperties descriptor of the
      // same name reads it through reflection.
      get { return ((HierarchyChart)Component).ActivityBarStyles; }
    }

    /// <summary>
    /// Found by name convention by the reflection-based descriptor; it resets the chart's
    /// collection and then redraws, which a direct reset on the chart would not do.
    /// </summary>
    public void ResetActivityBarStyles() 
    {
      ((HierarchyChart)Component).ResetActivityBarStyles();
      UpdateDesignTimeHtml();
    }

    /// <summary>
    /// Delegates to the chart, so the persistence decision for the shadow property stays the same
    /// as for the chart's own property.
    /// </summary>
    public bool ShouldSerializeActivityBarStyles() 
    {
      return ((HierarchyChart)Component).ShouldSerializeActivityBarStyles();
    }

    // TimeGrids property
    public TimeGridCollection TimeGrids 
    {
      get { return ((HierarchyChart)Component).TimeGrids; }
    }

    public void ResetTimeGrids() 
    {
      ((HierarchyChart)Component).ResetTimeGrids();
      UpdateDesignTimeHtml();
    }

    public bool ShouldSerializeTimeGrids() 
    {
      return ((HierarchyChart)Component).ShouldSerializeTimeGrids();
    }
    
    // DateIndicators property
    public DateIndicatorCollection DateIndicators 
    {
      get { return ((HierarchyChart)Component).DateIndicators; }
    }

    public void ResetDateIndicators() 
    {
      ((HierarchyChart)Component).ResetDateIndicators();
      UpdateDesignTimeHtml();
    }

    public bool ShouldSerializeDateIndicators() 
    {
      return ((HierarchyChart)Component).ShouldSerializeDateIndicators();
    }

    // TableColumns property
    public TableColumnCollection TableColumns 
    {
      get { return ((HierarchyChart)Component).TableColumns; }
    }

    public void ResetTableColumns() 
    {
      ((HierarchyChart)Component).ResetTableColumns();
      UpdateDesignTimeHtml();
    }

    public bool ShouldSerializeTableColumns() 
    {
      return ((HierarchyChart)Component).ShouldSerializeTableColumns();
    }

    /// <summary>
    /// Asks the host to finish loading the page before requesting design-time HTML, so the
    /// components named by the bindings exist when they are looked up.
    /// </summary>
    public override bool DesignTimeHtmlRequiresLoadComplete
    {
      get { return true; }
    }

    public override void Initialize(IComponent component)
    {
      base.Initialize(component);
      HierarchyChart hc = component as HierarchyChart;

      // The inner control is taken out of its initializing state before references are resolved,
      // so assigning the model and the time line takes effect at once.
      if (hc.InnerControl.IsInitializing)
	hc.InnerControl.EndInit();

      CheckGanttModelReference();
      CheckTimeLineReference();

      // Only this designer subscribes here; Dispose removes the same handler.
      hc.TimeLineChanged += new 
	TimeLineChangeEventHandler(TimeLine_TimeLineChanged);
    }

    /// <summary>
    /// Removes every handler this designer added. Removing a delegate that was never added does
    /// nothing, so unhooking a model that was not sited is harmless.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
	HierarchyChart hc = Component as HierarchyChart;

	hc.TimeLineChanged -= new 
	  TimeLineChangeEventHandler(TimeLine_TimeLineChanged);
	// Unhooks from the current model, if one is set.
	if (hc.GanttModel != null)
	{
	  hc.GanttModel.ActivitiesChanged -= new ActivitiesChangeEventHandler(GanttModel_ActivitiesChanged);
	  hc.GanttModel.ReservationsChanged -= new ReservationsChangeEventHandler(GanttModel_ReservationsChanged);
	  hc.GanttModel.ConstraintsChanged -= new ConstraintsChangeEventHandler(GanttModel_ConstraintsChanged);
	  hc.GanttModel.ResourcesChanged -= new ResourcesChangeEventHandler(GanttModel_ResourcesChanged);
	}
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Cache for the Verbs property; null until it is first read.
    /// </summary>
    DesignerVerbCollection verbs = null;

    /// <summary>
    /// Persists the chart's collections as inner markup in this fixed order; changing the order
    /// changes the markup written to the page.
    /// </summary>
    public override string GetPersistInnerHtml()
    {
      HierarchyChart hierarchyChart = Component as HierarchyChart;
      StringWriter stringWriter = new StringWriter();
      HtmlTextWriter htmlWriter = new HtmlTextWriter(stringWriter);
      PropertyDescriptorUtil.WriteCollection(htmlWriter,
	hierarchyChart, "TableColumns");
      PropertyDescriptorUtil.WriteCollection(htmlWriter,
	hierarchyChart, "TimeScaleRows");
      PropertyDescriptorUtil.WriteCollection(htmlWriter,
	hierarchyChart, "ActivityBarStyles");
      PropertyDescriptorUtil.WriteCollection(htmlWriter,
	hierarchyChart, "TimeGrids");
      PropertyDescriptorUtil.WriteCollection(htmlWriter,
	hierarchyChart, "DateIndicators");
      return stringWriter.ToString();
    }

    /// <summary>
    /// Resyncs only the reference that the notification names, and does so before the base designer
    /// processes the change.
    /// </summary>
    public override void OnComponentChanged(object sender, 
					    ComponentChangedEventArgs e)
    {
      if (e.Member != null)
      {
	string name = e.Member.Name;
	if (name.Equals("GanttModel"))
	{
	  OnGanttModelChanged();
	}
	else if (name.Equals("TimeLine"))
	{
	  OnTimeLineChanged();
	}
      }
      base.OnComponentChanged(sender, e);
    }

    /// <summary>
    /// Both references are resynced so the render uses the components the bindings name now.
    /// </summary>
    public override string GetDesignTimeHtml()
    {
      CheckGanttModelReference();
      CheckTimeLineReference();
      return base.GetDesignTimeHtml();
    }

    /// <summary>
    /// Replaces GanttModel and TimeLine with string binding properties that carry reference
    /// converters, and redirects the four collection properties to the designer's shadows.
    /// </summary>
    protected override void PreFilterProperties(IDictionary properties)
    {
      base.PreFilterProperties(properties);

      {
	PropertyDescriptor prop = 
	  (PropertyDescriptor)properties["GanttModel"];
	if (prop != null)
	{
	  AttributeCollection attributes = prop.Attributes;
	  Attribute[] attributeArray = new Attribute[attributes.Count + 1];
	  attributes.CopyTo(attributeArray, 0);
	  attributeArray[attributes.Count] = 
	    new TypeConverterAttribute(typeof(GanttModelConverter));

	  prop = TypeDescriptor.CreateProperty(GetType(), 
	    "GanttModel", typeof(string), attributeArray);
	  properties["GanttModel"] = prop;
	}
      }

      {
	PropertyDescriptor prop = 
	  (PropertyDescriptor)properties["TimeLine"];
	if (prop != null)
	{
	  AttributeCollection attributes = prop.Attributes;
	  Attribute[] attributeArray = new Attribute[attributes.Count + 1];
	  attributes.CopyTo(attributeArray, 0);
	  attributeArray[attributes.Count] = 
	    new TypeConverterAttribute(typeof(TimeLineConverter));

	  prop = TypeDescriptor.CreateProperty(GetType(), 
	    "TimeLine", typeof(string), attributeArray);
	  properties["TimeLine"] = prop;
	}
      }

      {
	// The collection descriptors copy the original attributes without adding one; only the owning
	// type changes, so that the designer's Reset methods run.
	PropertyDescriptor prop = 
	  (PropertyDescriptor)properties["ActivityBarStyles"];
	if (prop != null)
	{
	  AttributeCollection attributes = prop.Attributes;
	  Attribute[] attributeArray = new Attribute[attributes.Count];
	  attributes.CopyTo(attributeArray, 0);

	  prop = TypeDescriptor.CreateProperty(GetType(), 
	    "ActivityBarStyles", typeof(ActivityBarStyleCollection), attributeArray);
	  properties["ActivityBarStyles"] = prop;
	}
      }

      {
	PropertyDescriptor prop = 
	  (PropertyDescriptor)properties["TimeGrids"];
	if (prop != null)
	{
	  AttributeCollection attributes = prop.Attributes;
	  Attribute[] attributeArray = new Attribute[attributes.Count];
	  attributes.CopyTo(attributeArray, 0);

	  prop = TypeDescriptor.CreateProperty(GetType(), 
	    "TimeGrids", typeof(TimeGridCollection), attributeArray);
	  properties["TimeGrids"] = prop;
	}
      }

      {
	PropertyDescriptor prop = 
	  (PropertyDescriptor)properties["DateIndicators"];
	if (prop != null)
	{
	  AttributeCollection attributes = prop.Attributes;
	  Attribute[] attributeArray = new Attribute[attributes.Count];
	  attributes.CopyTo(attributeArray, 0);

	  prop = TypeDescriptor.CreateProperty(GetType(), 
	    "DateIndicators", typeof(DateIndicatorCollection), attributeArray);
	  properties["DateIndicators"] = prop;
	}
      }

      {
	PropertyDescriptor prop = 
	  (PropertyDescriptor)properties["TableColumns"];
	if (prop != null)
	{
	  AttributeCollection attributes = prop.Attributes;
	  Attribute[] attributeArray = new Attribute[attributes.Count];
	  attributes.CopyTo(attributeArray, 0);

	  prop = TypeDescriptor.CreateProperty(GetType(), 
	    "TableColumns", typeof(TableColumnCollection), attributeArray);
	  properties["TableColumns"] = prop;
	}
      }

    }
  }

  // HTML design time for LoadChart
  internal class LoadChartDesigner: TimeControlDesigner
  {
    // GanttModel data binding
    public string GanttModel
    {
      // Binding expression for the load chart's model; it is empty when unbound and never null.
      get 
      {
	DataBinding binding = DataBindings["GanttModel"];
	if (binding != null)
	  return binding.Expression;
	return String.Empty;
      }
      set 
      {
	if (value == null || value.Length == 0)
	  DataBindings.Remove("GanttModel");
	else 
	{
	  DataBinding binding = DataBindings["GanttModel"];
	  if (binding == null)
	    binding = new DataBinding("GanttModel",
			  typeof(IGanttModel), value);
	  else
	    binding.Expression = value;
	  DataBindings.Add(binding);
	}
	OnGanttModelChanged();
	OnBindingsCollectionChanged("GanttModel");
      }
    }

    internal void OnGanttModelChanged()
    {
      CheckGanttModelReference();
    }

    /// <summary>
    /// Same resolution and rehooking as in the other designers, but only the activity, reservation
    /// and resource events are subscribed to and removed here.
    /// </summary>
    internal void CheckGanttModelReference()
    {
      string bindingValue = GanttModel;
      LoadChart chart = Component as LoadChart;
      IGanttModel model = 
	(bindingValue != null && bindingValue.Length != 0) ? 
	Component.Site.Container.Components[bindingValue] as IGanttModel : 
	null;

      bool remove = !(chart.GanttModel is IComponent) || 
	((IComponent)chart.GanttModel).Site == null;

      if (remove && model == null)
	return;

      if (!Object.ReferenceEquals(chart.GanttModel, model))
      {
	if (!remove)
	{
	  chart.GanttModel.ActivitiesChanged -= 
	    new ActivitiesChangeEventHandler(GanttModel_ActivitiesChanged);
	  chart.GanttModel.ReservationsChanged -= 
	    new ReservationsChangeEventHandler(GanttModel_ReservationsChanged);
	  chart.GanttModel.ResourcesChanged -= 
	    new ResourcesChangeEventHandler(GanttModel_ResourcesChanged);
	}
      
	chart.GanttModel = model;

	if (model != null)
	{
	  chart.GanttModel.ActivitiesChanged += 
	    new ActivitiesChangeEventHandler(GanttModel_ActivitiesChanged);
	  chart.GanttModel.ReservationsChanged += 
	    new ReservationsChangeEventHandler(GanttModel_ReservationsChanged);
	  chart.GanttModel.ResourcesChanged += 
	    new ResourcesChangeEventHandler(GanttModel_ResourcesChanged);
	}
      }
    }

    void GanttModel_ActivitiesChanged(object sender, ActivitiesChangeEventArgs e)
    {
      UpdateDesignTimeHtml();
    }

    void GanttModel_ReservationsChanged(object sender, 
					ReservationsChangeEventArgs e)
    {
      UpdateDesignTimeHtml();
    }

    void GanttModel_ResourcesChanged(object sender, ResourcesChangeEventArgs e)
    {
      UpdateDesignTimeHtml();
    }

    // TimeGrids property
    public TimeGridCollection TimeGrids 
    {
      get { return ((LoadChart)Component).TimeGrids; }
    }

    public void ResetTimeGrids() 
    {
      ((LoadChart)Component).ResetTimeGrids();
      UpdateDesignTimeHtml();
    }

    public bool ShouldSerializeTimeGrids() 
    {
      return ((LoadChart)Component).ShouldSerializeTimeGrids();
    }
    
    // DateIndicators property
    public DateIndicatorCollection DateIndicators 
    {
      get { return ((LoadChart)Component).DateIndicators; }
    }

    public void ResetDateIndicators() 
    {
      ((LoadChart)Component).ResetDateIndicators();
      UpdateDesignTimeHtml();
    }

    public bool ShouldSerializeDateIndicators() 
    {
      return ((LoadChart)Component).ShouldSerializeDateIndicators();
    }

    /// <summary>
    /// Only the model reference is resolved; this designer has no time-line binding.
    /// </summary>
    public override void Initialize(IComponent component)
    {
      base.Initialize(component);
      CheckGanttModelReference();
    }

    /// <summary>
    /// Persists only TimeGrids and then DateIndicators as inner markup.
    /// </summary>
    public override string GetPersistInnerHtml()
    {
      LoadChart loadChart = Component as LoadChart;
      StringWriter stringWriter = new StringWriter();
      HtmlTextWriter htmlWriter = new HtmlTextWriter(stringWriter);
      PropertyDescriptorUtil.WriteCollection(htmlWriter, loadChart, 
	"TimeGrids");
      PropertyDescriptorUtil.WriteCollection(htmlWriter, loadChart, 
	"DateIndicators");
      return stringWriter.ToString();
    }

    public override void OnComponentChanged(object sender, 
					    ComponentChangedEventArgs e)
    {
      if (e.Member != null)
      {
	string name = e.Member.Name;
	if (name.Equals("GanttModel"))
	{
	  OnGanttModelChanged();
	}
      }
      base.OnComponentChanged(sender, e);
    }

    public override string GetDesignTimeHtml()
    {
      CheckGanttModelReference();
      return base.GetDesignTimeHtml();
    }

    /// <summary>
    /// Redirects GanttModel to the designer's string binding with the model converter, and
    /// TimeGrids and DateIndicators to the designer's shadows so that resetting them also redraws
    /// the chart.
    /// </summary>
    protected override void PreFilterProperties(IDictionary properties)
    {
      base.PreFilterProperties(properties);

      {
	PropertyDescriptor prop = 
	  (PropertyDescriptor)properties["GanttModel"];
	if (prop != null)
	{
	  AttributeCollection attributes = prop.Attributes;
	  Attribute[] attributeArray = new Attribute[attributes.Count + 1];
	  attributes.CopyTo(attributeArray, 0);
	  attributeArray[attributes.Count] = 
	    new TypeConverterAttribute(typeof(GanttModelConverter));

	  prop = TypeDescriptor.CreateProperty(GetType(), 
	    "GanttModel", typeof(string), attributeArray);
	  properties["GanttModel"] = prop;
	}
      }

      {
	PropertyDescriptor prop = 
	  (PropertyDescriptor)properties["TimeGrids"];
	if (prop != null)
	{
	  AttributeCollection attributes = prop.Attributes;
	  Attribute[] attributeArray = new Attribute[attributes.Count];
	  attributes.CopyTo(attributeArray, 0);

	  prop = TypeDescriptor.CreateProperty(GetType(), 
	    "TimeGrids", typeof(TimeGridCollection), attributeArray);
	  properties["TimeGrids"] = prop;
	}
      }

      {
	PropertyDescriptor prop = 
	  (PropertyDescriptor)properties["DateIndicators"];
	if (prop != null)
	{
	  AttributeCollection attributes = prop.Attributes;
	  Attribute[] attributeArray = new Attribute[attributes.Count];
	  attributes.CopyTo(attributeArray, 0);

	  prop = TypeDescriptor.CreateProperty(GetType(), 
	    "DateIndicators", typeof(DateIndicatorCollection), attributeArray);
	  properties["DateIndicators"] = prop;
	}
      }
    }
  }

}
