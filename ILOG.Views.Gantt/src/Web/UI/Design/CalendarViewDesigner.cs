/*
 * Provides design-time support for a CalendarView web control. The control's gantt model is kept
 * as a string data binding, resolved by name to an IGanttModel component in the designer's
 * container, and assigned to the control. The design-time HTML is redrawn whenever that model
 * reports changes to activities, reservations, constraints or resources. CheckGanttModelReference
 * keeps control and binding in step, and it runs on initialize, on binding edits, on change
 * notifications for GanttModel and before each render. An AutoFormat verb copies a preset row of
 * property values onto the control, and the BarStyles collection is shadowed on the designer and
 * persisted as inner HTML. Four small converters name the row controller interface types offered
 * as component references.
 */
using System;
using System.Collections;
using System.IO;
using System.Resources;
using System.Data;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Web.UI;
using System.Web.UI.Design;
using ILOG.Views.Internal;
using ILOG.Views.Gantt.Data;
using ILOG.Views.Gantt.Windows.Forms;
using ILOG.Views.Gantt.Web.UI.Internal;
using ILOG.Views.Gantt.Windows.Forms.Design;

namespace ILOG.Views.Gantt.Web.UI.Design
{
    /// <summary>
    /// Every member casts Component to CalendarView, so this designer must only be attached to that
    /// control.
    /// </summary>
    internal class CalendarViewDesigner : ControlDesigner
    {
        // This method is called each time a designer verb is displayed
        // to the user.
        public override DesignerVerbCollection Verbs
        {
            get
            {
                // The verb collection is built on the first request and cached in the verbs field,
                // so later calls return the same verb and handler.
                if (verbs == null)
                {
                    verbs = new DesignerVerbCollection();
                    verbs.Add(new DesignerVerb("AutoFormat...", new EventHandler(OnAutoFormat)));
                }
                return verbs;
            }
        }

        // This method is invoked when the designer verb is invoked
        // by a user.
        private void OnAutoFormat(object sender, EventArgs e)
        {
            // The auto-format dialog works on the control's inner control; nothing is changed
            // unless the user confirms with OK and a row is selected.
            CalendarView component = (CalendarView)Component;
            CalendarAutoFormatDialog dlg = new CalendarAutoFormatDialog(
                component.InnerControl, typeof(CalendarView));
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                DataRow dataRow = dlg.SelectedData;

                // The user selected an auto format in the dialog box.
                if (dataRow != null)
                {
                    PropertyDescriptorCollection props = TypeDescriptor.GetProperties(typeof(CalendarView));

                    // Each column of the selected row names a CalendarView property, and columns
                    // with no matching descriptor are ignored. For example, a column whose name
                    // matches a property and holds the text "2" is turned into that property's
                    // type by its converter and then set on the control.
                    foreach (DataColumn column in dataRow.Table.Columns)
                    {
                        object value = dataRow[column];
                        PropertyDescriptor propDesc = props[column.ColumnName];
                        if (propDesc != null)
                        {
                            propDesc.GetValue(component);

                            // A DBNull or empty cell means the preset gives no value, so the
                            // property is reset to its default instead of being set.
                            if (Convert.IsDBNull(value) || value.ToString().Length == 0)
                            {
                                propDesc.ResetValue(component);
                            }
                            else
                            {
                                // If the converter cannot parse a value or the setter rejects it,
                                // that property is skipped and keeps its current value. The
                                // remaining columns are still applied.
                                try
                                {
                                    TypeConverter tc = propDesc.Converter;
                                    object obj = tc.ConvertFromString(value.ToString());
                                    propDesc.SetValue(component, obj);
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The model's component name is stored as the expression of a "GanttModel" data binding
        /// rather than in a field, so the reference is persisted with the page's bindings. An empty
        /// string means there is no binding.
        /// </summary>
        [Category("Data")]
        [DefaultValue("")]
        [Description("The gantt model control for this chart control.")]
        [TypeConverter(typeof(GanttModelConverter))]
        [Editor("ILOG.Views.Gantt.Web.UI.Design.XmlIdEditor,ILOG.Views.Gantt.Web",
            "System.Drawing.Design.UITypeEditor,System.Drawing")]
        public string GanttModel
        {
            get
            {
                DataBinding binding = DataBindings["GanttModel"];
                return (binding != null) ? binding.Expression : String.Empty;
            }
            set
            {
                // A null or empty name removes the binding. The reference check that follows then
                // clears a sited model from the control.
                if (value == null || value.Length == 0)
                {
                    DataBindings.Remove("GanttModel");
                }
                else
                {
                    DataBinding binding = DataBindings["GanttModel"];
                    if (binding == null)
                        binding = new DataBinding("GanttModel", typeof(IGanttModel), value);
                    else
                        binding.Expression = value;
                    DataBindings.Add(binding);
                }

                // The reference check runs before the bindings-changed notification, so the
                // control already holds the resolved model when the change is announced.
                OnGanttModelChanged();
                OnBindingsCollectionChanged("GanttModel");
            }
        }

        internal void OnGanttModelChanged()
        {
            CheckGanttModelReference();
        }

        /// <summary>
        /// Resolves the bound name against the design container's components and makes the
        /// control's GanttModel match it, moving the four change listeners from the old model to
        /// the new one. A model counts as disconnected when it is not a component or has no site.
        /// Such a model is left in place when no named model resolves, and listeners are never
        /// removed from it.
        /// </summary>
        internal void CheckGanttModelReference()
        {
            string name = GanttModel;
            CalendarView view = Component as CalendarView;
            // A name that matches no component, or matches one that is not an IGanttModel, gives
            // null, just as an empty name does.
            IGanttModel model = (name == null || name.Length == 0) ? null : Component.Site.Container.Components[name] as IGanttModel;
            bool viewDisconnectedFromModel =
                !(view.GanttModel is IComponent) || ((IComponent)view.GanttModel).Site == null;
            if (viewDisconnectedFromModel && model == null)
                // Nothing to do.
                return;
            // Example: the binding changes from model1 to model2, both sited. Listeners come off
            // model1, the control gets model2, and listeners go on model2. If instead the binding
            // is cleared while model1 is sited, listeners come off model1 and the control's model
            // becomes null.
            if (view.GanttModel != model)
            {
                // Model changed
                if (!viewDisconnectedFromModel)
                {
                    // Remove the listeners.
                    view.GanttModel.ActivitiesChanged -= new ActivitiesChangeEventHandler(GanttModel_ActivitiesChanged);
                    view.GanttModel.ReservationsChanged -= new ReservationsChangeEventHandler(GanttModel_ReservationsChanged);
                    view.GanttModel.ConstraintsChanged -= new ConstraintsChangeEventHandler(GanttModel_ConstraintsChanged);
                    view.GanttModel.ResourcesChanged -= new ResourcesChangeEventHandler(GanttModel_ResourcesChanged);
                }

                // Update the control.
                view.GanttModel = model;

                // Set new listeners.
                if (model != null)
                {
                    view.GanttModel.ActivitiesChanged += new ActivitiesChangeEventHandler(GanttModel_ActivitiesChanged);
                    view.GanttModel.ReservationsChanged += new ReservationsChangeEventHandler(GanttModel_ReservationsChanged);
                    view.GanttModel.ConstraintsChanged += new ConstraintsChangeEventHandler(GanttModel_ConstraintsChanged);
                    view.GanttModel.ResourcesChanged += new ResourcesChangeEventHandler(GanttModel_ResourcesChanged);
                }
            }
        }

        /// <summary>
        /// This handler and the three below only redraw the design-time HTML, so the surface
        /// reflects edits made to the model's data.
        /// </summary>
        private void GanttModel_ActivitiesChanged(object sender, ActivitiesChangeEventArgs e)
        {
            UpdateDesignTimeHtml();
        }

        private void GanttModel_ReservationsChanged(object sender, ReservationsChangeEventArgs e)
        {
            UpdateDesignTimeHtml();
        }

        private void GanttModel_ConstraintsChanged(object sender, ConstraintsChangeEventArgs e)
        {
            UpdateDesignTimeHtml();
        }

        private void GanttModel_ResourcesChanged(object sender, ResourcesChangeEventArgs e)
        {
            UpdateDesignTimeHtml();
        }

        // BarStyles
        [Category("Appearance")]
        [Ambient]
        [Browsable(false)]
        [Editor("System.Web.UI.Design.WebControls.Parameter, System.Design, Version=1.0.3300.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=1.0.3300.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [MergableProperty(false)]
        public CalendarViewBarStyleCollection BarStyles
        {
            get
            {
                // The designer forwards to the control's own collection, so edits made through the
                // designer change the control's collection directly.
                return ((CalendarView)Component).BarStyles;
            }
        }

        /// <summary>
        /// The names ResetBarStyles and ShouldSerializeBarStyles let the descriptor that
        /// PreFilterProperties creates on this designer's type find these methods by convention.
        /// Resetting also redraws the surface.
        /// </summary>
        public void ResetBarStyles()
        {
            ((CalendarView)Component).ResetBarStyles();
            UpdateDesignTimeHtml();
        }

        public bool ShouldSerializeBarStyles()
        {
            return ((CalendarView)Component).ShouldSerializeBarStyles();
        }

        public override bool DesignTimeHtmlRequiresLoadComplete
        {
            get
            {
                // Returning true tells the design host to wait until the page has finished loading
                // before it builds the design-time HTML.
                return true;
            }
        }

        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
            CalendarView control = component as CalendarView;
            // If the inner control is still initializing, its initialization is ended before the
            // model reference is resolved, so the assignment acts on a fully initialized control.
            if (control.InnerControl.IsInitializing())
                control.InnerControl.EndInit();
            CheckGanttModelReference();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // When disposing, the listeners added by CheckGanttModelReference are detached
                // from the control's current model, so that model stops calling back into this
                // designer.
                CalendarView view = Component as CalendarView;
                // Listeners are removed only when a model is assigned to the view.
                if (view.GanttModel != null)
                {
                    view.GanttModel.ActivitiesChanged -= new ActivitiesChangeEventHandler(GanttModel_ActivitiesChanged);
                    view.GanttModel.ReservationsChanged -= new ReservationsChangeEventHandler(GanttModel_ReservationsChanged);
                    view.GanttModel.ConstraintsChanged -= new ConstraintsChangeEventHandler(GanttModel_ConstraintsChanged);
                    view.GanttModel.ResourcesChanged -= new ResourcesChangeEventHandler(GanttModel_ResourcesChanged);
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the markup persisted between the control's tags. Only the BarStyles collection is
        /// written, through PropertyDescriptorUtil, into an in-memory string.
        /// </summary>
        public override string GetPersistInnerHtml()
        {
            CalendarView c = Component as CalendarView;
            StringWriter sw = new StringWriter();
            HtmlTextWriter wr = new HtmlTextWriter(sw);

            PropertyDescriptorUtil.WriteCollection(wr, c, "BarStyles");
            return sw.ToString();
        }

        public override void OnComponentChanged(object sender, ComponentChangedEventArgs e)
        {
            // A notification without a member gives no name to test, so only the base handling
            // runs.
            if (e.Member != null)
            {
                string name = e.Member.Name;
                // No need to update design time html for model changes. This
                // is done by the listener of the model.
                if (name.Equals("GanttModel"))
                {
                    OnGanttModelChanged();
                }
            }
            base.OnComponentChanged(sender, e);
        }

        public override String GetDesignTimeHtml()
        {
            // The reference is checked again before each render, so a model added to or removed
            // from the container since the last change is picked up.
            CheckGanttModelReference();
            return base.GetDesignTimeHtml();
        }

        protected override void PreFilterProperties(IDictionary properties)
        {
            base.PreFilterProperties(properties);

            // The GanttModel descriptor is replaced by one declared on this designer's type as a
            // string, with GanttModelConverter appended. The property grid then reads and writes
            // the binding name through the designer's property instead of the control's
            // IGanttModel value.
            PropertyDescriptor prop = (PropertyDescriptor)properties["GanttModel"];
            if (prop != null)
            {
                System.ComponentModel.AttributeCollection attrs = prop.Attributes;
                Attribute[] newAttrs = new Attribute[attrs.Count + 1];
                attrs.CopyTo(newAttrs, 0);
                newAttrs[attrs.Count] = new TypeConverterAttribute(typeof(GanttModelConverter));
                prop = TypeDescriptor.CreateProperty(GetType(), "GanttModel", typeof(String), newAttrs);
                properties["GanttModel"] = prop;
            }

            // BarStyles
            prop = (PropertyDescriptor)properties["BarStyles"];
            // The BarStyles descriptor keeps its attributes but is re-created against this
            // designer's type. Its value then comes from the designer's getter, and the Reset and
            // ShouldSerialize methods defined here apply.
            if (prop != null)
            {
                System.ComponentModel.AttributeCollection attrs = prop.Attributes;
                Attribute[] newAttrs = new Attribute[attrs.Count];
                attrs.CopyTo(newAttrs, 0);
                prop = TypeDescriptor.CreateProperty(
                    GetType(),
                    "BarStyles",
                    typeof(CalendarViewBarStyleCollection),
                    newAttrs);
                properties["BarStyles"] = prop;
            }
        }

        /// <summary>
        /// Filled by the Verbs getter and null until the first request.
        /// </summary>
        DesignerVerbCollection verbs = null;
    }

    /// <summary>
    /// Names IGanttRowController as the component type for the inherited reference converter.
    /// GanttSheetDesigner uses this converter for RowController by default.
    /// </summary>
    internal class RowControllerConverter : ObjectReferenceConverter
    {
        protected override Type GetComponentType()
        {
            return typeof(IGanttRowController);
        }
    }

    /// <summary>
    /// Names IActivityRowController as the component type. ActivitySheetDesigner returns this
    /// converter for its RowController property.
    /// </summary>
    internal class ActivityRowControllerConverter : ObjectReferenceConverter
    {
        protected override Type GetComponentType()
        {
            return typeof(IActivityRowController);
        }
    }

    /// <summary>
    /// Names IResourceRowController as the component type for the inherited converter.
    /// </summary>
    internal class ResourceRowControllerConverter : ObjectReferenceConverter
    {
        protected override Type GetComponentType()
        {
            return typeof(IResourceRowController);
        }
    }

    /// <summary>
    /// Names IReservationRowController as the component type for the inherited converter.
    /// </summary>
    internal class ReservationRowControllerConverter : ObjectReferenceConverter
    {
        protected override Type GetComponentType()
        {
            return typeof(IReservationRowController);
        }
    }
}
