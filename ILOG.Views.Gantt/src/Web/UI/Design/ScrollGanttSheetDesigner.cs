/*
 * Design-time support for the ScrollGanttSheet web control. It adds two verbs that open dialogs
 * for bar styles and auto formatting. It stores the TimeLine and RowController references as
 * string data bindings, resolved by name against the components in the site's container. The
 * Check…Reference methods run at initialization, when the component changes and before each
 * design-time render, so the sheet's live references follow the binding expressions.
 * PreFilterProperties swaps property descriptors so the property grid goes through the designer's
 * own properties, and the subclasses differ only in the RowController converter.
 */
using System;
using System.IO;
using System.Drawing.Design;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;

using System.Data;

using System.Windows.Forms;
using System.Windows.Forms.Design;

using System.Web.UI;
using System.Web.UI.Design;


using ILOG.Views.Internal;

using ILOG.Views.Windows.Forms;

using ILOG.Views.Gantt.Windows.Forms;
using ILOG.Views.Gantt.Windows.Forms.Design;

namespace ILOG.Views.Gantt.Web.UI.Design
{
	// The designer for the ScrollGanttSheet control.
	internal class ScrollGanttSheetDesigner : System.Web.UI.Design.ControlDesigner {
		/// <summary>
		/// Built on first access and reused afterwards.
		/// </summary>
		private DesignerVerbCollection verbs = null;
		/// <summary>
		/// Created once and kept, so each later opening reuses the same dialog.
		/// </summary>
		private ActivityBarStylesDialog editor;

		public override DesignerVerbCollection Verbs {
			get {
				if (verbs == null) {
					verbs = new DesignerVerbCollection();
					verbs.Add(new DesignerVerb("AutoFormat...",
								   new EventHandler(OnAutoFormat)));
					verbs.Add(new DesignerVerb("Edit Bar Style...", new EventHandler(OnEditBarStyle)));
				}
				return verbs;
			}
		}

		/// <summary>
		/// Edits the sheet's bar styles in a dialog; on OK, wraps the change in changing/changed
		/// notifications so the host records it, applies the edited styles and redraws. Cancel
		/// leaves the sheet untouched.
		/// </summary>
		private void OnEditBarStyle(object sender, EventArgs e) {
			ScrollGanttSheet sheet = (ScrollGanttSheet)Component;
			if (editor == null) {
				editor = new ActivityBarStylesDialog();
			}
			ActivityBarStyleCollection styles = sheet.ActivityBarStyles;
			editor.Styles = styles;
			if (editor.ShowDialog() == DialogResult.OK) {
				PropertyDescriptor propertySet =
				    TypeDescriptor.GetProperties(sheet)["ActivityBarStyles"];
				// When the service is absent both notifications are skipped, but the styles are
				// still applied.
				IComponentChangeService cs =
				    (IComponentChangeService)GetService(typeof(IComponentChangeService));
				if (cs != null) {
					cs.OnComponentChanging(sheet, propertySet);
				}
				ILOG.Views.Gantt.Windows.Forms.GanttSheet.SetDesignTimeBarStyles(sheet,
								  styles, editor.Styles);
				if (cs != null) {
					cs.OnComponentChanged(sheet, propertySet,
							      styles, styles);
				}
				UpdateDesignTimeHtml();
			}
		}

		/// <summary>
		/// Applies a chosen format row to the sheet: each column named after a ScrollGanttSheet
		/// property sets that property, DBNull or empty text resets it to its default, and other
		/// text is parsed by the property's converter. Columns with no matching property are
		/// ignored.
		/// </summary>
		private void OnAutoFormat(object sender, EventArgs e)
		{
			ScrollGanttSheet sheet = (ScrollGanttSheet)Component;
			ScrollGanttSheetAutoFormatDialog dialog =
			  new ScrollGanttSheetAutoFormatDialog(sheet.InnerControl, typeof(ScrollGanttSheet));
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				DataRow row = dialog.SelectedData;
				if (row != null)
				{
					PropertyDescriptorCollection sourceProperties = TypeDescriptor.GetProperties(typeof(ScrollGanttSheet));

					foreach (DataColumn column in row.Table.Columns)
					{
						object value = row[column];
						PropertyDescriptor pd = sourceProperties[column.ColumnName];
						if (pd != null)
						{
							object viewPropertyValue = pd.GetValue(sheet);
							if (Convert.IsDBNull(value) || value.ToString().Length == 0)
							{
								pd.ResetValue(sheet);
							}
							else
							{
								// A value the converter cannot parse, or a setter that throws, is
								// skipped so the remaining columns are still applied.
								try
								{
									TypeConverter tc = pd.Converter;
									Object realValue = tc.ConvertFromString(value.ToString());
									pd.SetValue(sheet, realValue);
								}
								catch (Exception)
								{  }
							}
						}
					}
				}
			}
			// Runs even when the dialog is cancelled.
			UpdateDesignTimeHtml();
		}
		
		/// <summary>
		/// Set while the TimeLine setter restores the old value, so a second failure does not start
		/// another restore.
		/// </summary>
		private bool restoringTimeLine;

		/// <summary>
		/// Name of the time line component, held as the expression of the "TimeLine" binding; empty
		/// when there is no binding.
		/// </summary>
		public string TimeLine {
			get {
				DataBinding binding = DataBindings["TimeLine"];
				if (binding != null)
					return binding.Expression;
				else
					return String.Empty;
			}
			set {
				// Kept so a failed update can be rolled back.
				string oldValue = TimeLine;
				// Null or empty removes the binding, which later resolves to no time line.
				if (value == null || value.Length == 0) {
					DataBindings.Remove("TimeLine");
				} else {
					DataBinding binding = DataBindings["TimeLine"];
					if (binding == null) {
						binding = new DataBinding("TimeLine",
									  typeof(ITimeLine),
									  value);
					} else {
						binding.Expression = value;
					}
					DataBindings.Add(binding);
				}
				// If resolving the new name throws, the previous name is restored, ignoring any
				// error from that, and the original exception is rethrown.
				try {
					OnTimeLineChanged();
					OnBindingsCollectionChanged("TimeLine");
				} catch (Exception) {
					if (!restoringTimeLine) {
						restoringTimeLine = true;
						try {
							TimeLine = oldValue;
						} catch (Exception) {
						} finally {
							restoringTimeLine = false;
						}
					}
					throw;
				}
			}
		}
		
		internal void OnTimeLineChanged() {
			CheckTimeLineReference();
		}
		
		/// <summary>
		/// Looks up the bound name among the container's components and assigns the result to the
		/// sheet when it differs. An unknown name, or a component that is not an ITimeLine, gives
		/// null. When FirstVisibleTime is serialized, a null result returns early and keeps the
		/// sheet's current time line instead of clearing it.
		/// </summary>
		internal void CheckTimeLineReference() {
			string timeLineName = TimeLine;
			ScrollGanttSheet sheet = Component as ScrollGanttSheet;
			ITimeLine timeLine = (timeLineName == null || timeLineName.Length == 0) ?
				null : Component.Site.Container.Components[timeLineName] as ITimeLine;
			bool isFVTInitialized = sheet.ShouldSerializeFirstVisibleTime();
			if (isFVTInitialized && timeLine == null) {
				return;
			}
			if (sheet.TimeLine != timeLine) {
				sheet.TimeLine = timeLine;
			}
		}
		
		private void TimeLine_TimeLineChanged(object sender,TimeLineChangeEventArgs e) {
			UpdateDesignTimeHtml();
		}

		/// <summary>
		/// Same binding scheme as TimeLine, without the rollback on failure.
		/// </summary>
		public string RowController {
			get {
				DataBinding binding = DataBindings["RowController"];
				if (binding != null)
					return binding.Expression;
				else
					return String.Empty;
			}
			set {
				if (value == null || value.Length == 0) {
					DataBindings.Remove("RowController");
				} else {
					DataBinding binding = DataBindings["RowController"];
					if (binding == null) {
						binding = new DataBinding("RowController",
									  typeof(IGanttRowController),
									  value);
					} else {
						binding.Expression = value;
					}
					DataBindings.Add(binding);
				}
				OnRowControllerChanged();
				OnBindingsCollectionChanged("RowController");
			}
		}
		
		internal void OnRowControllerChanged() {
			CheckRowControllerReference();
		}
		
		/// <summary>
		/// Resolves the bound name to an IGanttRowController. When it differs from the sheet's, the
		/// two redraw handlers move from the old controller to the new one, so only the attached
		/// controller triggers redraws.
		/// </summary>
		internal void CheckRowControllerReference() {
			string rcName = RowController;
			ScrollGanttSheet sheet = Component as ScrollGanttSheet;
			IGanttRowController rc = (rcName == null || rcName.Length == 0) ?
				null : Component.Site.Container.Components[rcName] as IGanttRowController;
			if (sheet.RowController != rc) {
				// Detach first, or the replaced controller would keep calling into this designer.
				if (sheet.RowController != null) {
					sheet.RowController.RowControllerChanged -= new RowControllerChangeEventHandler(RowController_RowControllerChanged);
					sheet.RowController.GanttModelChanged -= new EventHandler(RowController_GanttModelChanged);
				}
				sheet.RowController = rc;
				if (sheet.RowController != null) {
					sheet.RowController.RowControllerChanged += new RowControllerChangeEventHandler(RowController_RowControllerChanged);
					sheet.RowController.GanttModelChanged += new EventHandler(RowController_GanttModelChanged);
				}
			}
		}
		
		private void RowController_RowControllerChanged(object sender, RowControllerChangeEventArgs e) {
			UpdateDesignTimeHtml();
		}
		
		private void RowController_GanttModelChanged(object sender,EventArgs e) {
			UpdateDesignTimeHtml();
		}

		/// <summary>
		/// PreFilterProperties points the grid's ActivityBarStyles descriptor at this property, so
		/// the Reset and ShouldSerialize pair below is used for it.
		/// </summary>
		public ActivityBarStyleCollection ActivityBarStyles {
			get {
				return ((ScrollGanttSheet)Component).ActivityBarStyles;
			}
		}
		
		/// <summary>
		/// Redraw so the surface shows the reset styles.
		/// </summary>
		public void ResetActivityBarStyles() {
			((ScrollGanttSheet)Component).ResetActivityBarStyles();
			UpdateDesignTimeHtml();
		}
		
		public bool ShouldSerializeActivityBarStyles() {
			return ((ScrollGanttSheet)Component).ShouldSerializeActivityBarStyles();
		}
		
		public TimeGridCollection TimeGrids {
			get {
				return ((ScrollGanttSheet)Component).TimeGrids;
			}
		}
		
		public void ResetTimeGrids() {
			((ScrollGanttSheet)Component).ResetTimeGrids();
			UpdateDesignTimeHtml();
		}
		
		public bool ShouldSerializeTimeGrids() {
			return ((ScrollGanttSheet)Component).ShouldSerializeTimeGrids();
		}
		
		public DateIndicatorCollection DateIndicators {
			get {
				return ((ScrollGanttSheet)Component).DateIndicators;
			}
		}
		
		public void ResetDateIndicators() {
			((ScrollGanttSheet)Component).ResetDateIndicators();
			UpdateDesignTimeHtml();
		}
		
		public bool ShouldSerializeDateIndicators() {
			return ((ScrollGanttSheet)Component).ShouldSerializeDateIndicators();
		}
	
		/// <summary>
		/// Requires the design surface to finish loading before HTML is requested, so referenced
		/// components can be found.
		/// </summary>
		public override bool DesignTimeHtmlRequiresLoadComplete {
			get { return true; }
		}

		/// <summary>
		/// Writes the four collections, in this order, as the inner content persisted in the
		/// control's tag.
		/// </summary>
		public override String GetPersistInnerHtml() {
			ScrollGanttSheet sheet = Component as ScrollGanttSheet;
			StringWriter stringWriter = new StringWriter();
			HtmlTextWriter writer = new HtmlTextWriter(stringWriter);
			PropertyDescriptorUtil.WriteCollection(writer, sheet, "TimeScaleRows");
			PropertyDescriptorUtil.WriteCollection(writer, sheet, "ActivityBarStyles");
			PropertyDescriptorUtil.WriteCollection(writer, sheet, "TimeGrids");
			PropertyDescriptorUtil.WriteCollection(writer, sheet, "DateIndicators");
			return stringWriter.ToString();
		}
		
		/// <summary>
		/// Ends any pending initialization of the inner control before resolving references, then
		/// redraws whenever the sheet's time line changes.
		/// </summary>
		public override void Initialize(IComponent component) {
			base.Initialize(component);
			ScrollGanttSheet sheet = component as ScrollGanttSheet;
			if (sheet.InnerControl.IsInitializing) {
				sheet.InnerControl.EndInit();
			}
			CheckTimeLineReference();
			sheet.TimeLineChanged += new TimeLineChangeEventHandler(TimeLine_TimeLineChanged);
			CheckRowControllerReference();
		}

		/// <summary>
		/// Detaches the handlers added in Initialize and CheckRowControllerReference.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				ScrollGanttSheet sheet = Component as ScrollGanttSheet;
				sheet.TimeLineChanged -= new TimeLineChangeEventHandler(TimeLine_TimeLineChanged);
				if (sheet.RowController != null) {
					sheet.RowController.RowControllerChanged -= new RowControllerChangeEventHandler(RowController_RowControllerChanged);
					sheet.RowController.GanttModelChanged -= new EventHandler(RowController_GanttModelChanged);
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// A change to TimeLine or RowController re-resolves that reference before the base
		/// handling. A null Member, meaning no single property, triggers neither.
		/// </summary>
		public override void OnComponentChanged(object sender, ComponentChangedEventArgs e) {
			if (e.Member != null) {
				String name = e.Member.Name;
				if (name.Equals("TimeLine"))
					OnTimeLineChanged();
				else if (name.Equals("RowController"))
					OnRowControllerChanged();
			}
			base.OnComponentChanged(sender, e);
		}

		/// <summary>
		/// Named components may have been added, renamed or removed since the last check, so both
		/// references are resolved again before each render.
		/// </summary>
		public override String GetDesignTimeHtml() {
			CheckTimeLineReference();
			CheckRowControllerReference();
			return base.GetDesignTimeHtml();
		}

		/// <summary>
		/// Subclasses override this to attach a different converter to RowController.
		/// </summary>
		protected virtual Type GetRowControllerConverterType() {
			return typeof(RowControllerConverter);
		}

		/// <summary>
		/// Replaces five descriptors with ones declared on this designer type. TimeLine and
		/// RowController become string properties, with a converter appended to their original
		/// attributes. The three collections keep their attributes unchanged.
		/// </summary>
		protected override void PreFilterProperties(IDictionary properties) {
			base.PreFilterProperties(properties);
			PropertyDescriptor pd = (PropertyDescriptor)properties["TimeLine"];
			if (pd != null) {
				System.ComponentModel.AttributeCollection attributes = pd.Attributes;
				// One extra slot, after the copied attributes, for the converter.
				Attribute[] array = new Attribute[attributes.Count+1];
				attributes.CopyTo(array, 0);
				array[attributes.Count] = new TypeConverterAttribute(typeof(TimeLineConverter));
				pd = TypeDescriptor.CreateProperty(GetType(), "TimeLine",
								   typeof(String),
								   array);
				properties["TimeLine"] = pd;
			}
			pd = (PropertyDescriptor)properties["RowController"];
			if (pd != null) {
				System.ComponentModel.AttributeCollection attributes = pd.Attributes;
				Attribute[] array = new Attribute[attributes.Count+1];
				attributes.CopyTo(array, 0);
				array[attributes.Count] = new TypeConverterAttribute(GetRowControllerConverterType());
				pd = TypeDescriptor.CreateProperty(GetType(), "RowController",
								   typeof(String),
								   array);
				properties["RowController"] = pd;
			}
			pd = (PropertyDescriptor)properties["ActivityBarStyles"];
			if (pd != null) {
				System.ComponentModel.AttributeCollection attributes = pd.Attributes;
				Attribute[] array = new Attribute[attributes.Count];
				attributes.CopyTo(array, 0);
				pd = TypeDescriptor.CreateProperty(
					GetType(), "ActivityBarStyles",
					typeof(ActivityBarStyleCollection), array);
				properties["ActivityBarStyles"] = pd;
			}
			pd = (PropertyDescriptor)properties["TimeGrids"];
			if (pd != null) {
				System.ComponentModel.AttributeCollection attributes = pd.Attributes;
				Attribute[] array = new Attribute[attributes.Count];
				attributes.CopyTo(array, 0);
				pd = TypeDescriptor.CreateProperty(
					GetType(), "TimeGrids",
					typeof(TimeGridCollection), array);
				properties["TimeGrids"] = pd;
			}
			pd = (PropertyDescriptor)properties["DateIndicators"];
			if (pd != null) {
				System.ComponentModel.AttributeCollection attributes = pd.Attributes;
				Attribute[] array = new Attribute[attributes.Count];
				attributes.CopyTo(array, 0);
				pd = TypeDescriptor.CreateProperty(
					GetType(), "DateIndicators",
					typeof(DateIndicatorCollection), array);
				properties["DateIndicators"] = pd;
			}
		}
	}

	// A specialization of ScrollGanttSheetDesigner for ScrollActivitySheet.
	internal class ScrollActivitySheetDesigner : ScrollGanttSheetDesigner {
		protected override Type GetRowControllerConverterType() {
			return typeof(ActivityRowControllerConverter);
		}
	}

	// A specialization of ScrollGanttSheetDesigner for ScrollScheduleSheet.
	internal class ScrollScheduleSheetDesigner : ScrollGanttSheetDesigner {
		protected override Type GetRowControllerConverterType() {
			return typeof(ResourceRowControllerConverter);
		}
	}

	// A specialization of ScrollGanttSheetDesigner for ScrollReservationSheet.
	internal class ScrollReservationSheetDesigner : ScrollGanttSheetDesigner {
		protected override Type GetRowControllerConverterType() {
			return typeof(ReservationRowControllerConverter);
		}
	}

	// A converter for references to time lines.
	internal class TimeLineConverter : ObjectReferenceConverter {
		/// <summary>
		/// Gives ITimeLine as the component type the base converter works with.
		/// </summary>
		protected override Type GetComponentType() {
			return typeof(ITimeLine);
		}
	}
}
