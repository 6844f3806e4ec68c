/*
 * Provides design-time support for a GanttSheet web control, on top of the time-line handling
 * inherited from TimeControlDesigner. A RowController name is kept as a data binding, resolved
 * against the design container's components and assigned to the sheet. The designer listens to the
 * resolved controller, so changes to the controller or its model redraw the design-time HTML. An
 * Edit Bar Style verb edits the activity bar styles in a reusable dialog and reports the change
 * through the component change service. The activity bar styles, time grids and date indicators
 * are shadowed on the designer and written as inner HTML, and subclasses choose the RowController
 * converter, as ActivitySheetDesigner does.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Resources;
using System.Reflection;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Web.UI;
using System.Web.UI.Design;
using ILOG.Views.Internal;
using ILOG.Views.Gantt.Windows.Forms;
using ILOG.Views.Gantt.Data;
using ILOG.Views.Gantt.Windows.Forms.Design;
using ILOG.Views.Gantt.Web.UI.Internal;

namespace ILOG.Views.Gantt.Web.UI.Design
{
    /// <summary>
    /// Each override calls the TimeControlDesigner version either first or last, so time-line
    /// resolution, its listener and its converter are handled alongside the row controller logic
    /// here.
    /// </summary>
    internal class GanttSheetDesigner : TimeControlDesigner
    {
        /// <summary>
        /// Created on the first Edit Bar Style invocation and reused afterwards, so one dialog
        /// instance serves the designer for its whole life.
        /// </summary>
        ActivityBarStylesDialog editor;

        // This method is called each time a designer verb is displayed
        // to the user.
        public override DesignerVerbCollection Verbs
        {
            get
            {
                // Built once on the first request and cached in the verbs field.
                if (verbs == null)
                {
                    verbs = new DesignerVerbCollection();
                    verbs.Add(new DesignerVerb("Edit Bar Style...", new EventHandler(OnEditBarStyle)));
                }
                return verbs;
            }
        }

        // This method is invoked when the designer verb is invoked
        // by a user.
        void OnEditBarStyle(object sender, EventArgs e)
        {
            GanttSheet component = (GanttSheet)Component;
            if (editor == null)
            {
                editor = new ActivityBarStylesDialog();
            }
            // The sheet's current collection is handed to the dialog. After OK, it is passed
            // together with the dialog's resulting Styles to GanttSheet.SetDesignTimeBarStyles.
            ActivityBarStyleCollection forBar = component.ActivityBarStyles;
            editor.Styles = forBar;
            if (editor.ShowDialog() == DialogResult.OK)
            {
                PropertyDescriptor descr = TypeDescriptor.GetProperties(component)["ActivityBarStyles"];
                // When a change service is available, it is told before and after the update, so
                // the host learns of the edit, for example for undo and saving. Without a service
                // the styles are still applied. The old and new values reported are both the
                // original collection object.
                IComponentChangeService changeService = (IComponentChangeService)GetService(typeof(IComponentChangeService));
                if (changeService != null)
                    changeService.OnComponentChanging(component, descr);
                ILOG.Views.Gantt.Windows.Forms.GanttSheet.SetDesignTimeBarStyles(component, forBar, editor.Styles);
                if (changeService != null)
                    changeService.OnComponentChanged(component, descr, forBar, forBar);
                // The new bar styles only show once the surface is redrawn.
                UpdateDesignTimeHtml();
            }
        }

        // Row controller
        [Category("Data")]
        [DefaultValue("")]
        [Description("The row controller for this chart control.")]
        [Editor("ILOG.Views.Gantt.Web.UI.Design.XmlIdEditor,ILOG.Views.Gantt.Web",
            "System.Drawing.Design.UITypeEditor,System.Drawing")]
        public string RowController
        {
            get
            {
                // The controller's component name lives in the expression of a "RowController"
                // data binding. An empty string means no controller is bound.
                DataBinding binding = DataBindings["RowController"];
                return (binding != null) ? binding.Expression : String.Empty;
            }
            set
            {
                // A null or empty name removes the binding, which makes the following check assign
                // null to the sheet.
                if (value == null || value.Length == 0)
                {
                    DataBindings.Remove("RowController");
                }
                else
                {
                    DataBinding binding = DataBindings["RowController"];
                    if (binding == null)
                        binding = new DataBinding("RowController", typeof(IGanttRowController), value);
                    else
                        binding.Expression = value;
                    DataBindings.Add(binding);
                }
                // The sheet is updated before the bindings-changed notification, so it already
                // holds the resolved controller when the change is announced.
                OnRowControllerChanged();
                OnBindingsCollectionChanged("RowController");
            }
        }

        #region RowController

        internal void OnRowControllerChanged()
        {
            CheckRowControllerReference();
        }

        /// <summary>
        /// Resolves the bound name to an IGanttRowController in the design container and installs
        /// it on the sheet, moving the RowControllerChanged and GanttModelChanged listeners off the
        /// previous controller. There is no early exit as in the gantt model check, so an empty or
        /// unresolved name assigns null whenever the sheet currently differs.
        /// </summary>
        internal void CheckRowControllerReference()
        {
            string name = RowController;
            GanttSheet sheet = Component as GanttSheet;
            IGanttRowController newController =
                (name == null || name.Length == 0) ?
                null :
                Component.Site.Container.Components[name] as IGanttRowController;

            // Example: the binding changes from rc1 to rc2. Listeners leave rc1, the sheet is
            // given rc2, and listeners attach to whatever the sheet reports as its controller
            // after the assignment. If the name does not resolve to an IGanttRowController, null
            // is assigned.
            if (sheet.RowController != newController)
            {
                // Controller changed. Remove old listeners.
                if (sheet.RowController != null)
                {
                    sheet.RowController.RowControllerChanged -= new ILOG.Views.Windows.Forms.RowControllerChangeEventHandler(RowController_RowControllerChanged);
                    sheet.RowController.GanttModelChanged -= new EventHandler(RowController_GanttModelChanged);
                }

                // Set new controller in sheet.
                sheet.RowController = newController;

                // Set new listeners if we succeeded in getting the new
                // controller, drop to default otherwise.
                if (sheet.RowController != null)
                {
                    sheet.RowController.RowControllerChanged += new ILOG.Views.Windows.Forms.RowControllerChangeEventHandler(RowController_RowControllerChanged);
                    sheet.RowController.GanttModelChanged += new EventHandler(RowController_GanttModelChanged);
                }
            }
        }

        /// <summary>
        /// Both controller events only redraw the design-time surface.
        /// </summary>
        void RowController_RowControllerChanged(object sender, ILOG.Views.Windows.Forms.RowControllerChangeEventArgs e)
        {
            UpdateDesignTimeHtml();
        }

        void RowController_GanttModelChanged(object sender, EventArgs e)
        {
            UpdateDesignTimeHtml();
        }
        #endregion

        [Category("Appearance")]
        [Ambient]
        [Browsable(false)]
        [Editor("System.Web.UI.Design.WebControls.Parameter, System.Design, Version=1.0.3300.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=1.0.3300.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [MergableProperty(false)]
        public ActivityBarStyleCollection ActivityBarStyles
        {
            get
            {
                // Forwards to the sheet's own collection; the TimeGrids and DateIndicators getters
                // below do the same.
                return ((GanttSheet)Component).ActivityBarStyles;
            }
        }

        /// <summary>
        /// These Reset and ShouldSerialize methods, and the pairs below them, are found by name
        /// through the descriptors that PreFilterProperties re-creates on this designer's type.
        /// Each reset also redraws the surface.
        /// </summary>
        public void ResetActivityBarStyles()
        {
            ((GanttSheet)Component).ResetActivityBarStyles();
            UpdateDesignTimeHtml();
        }

        public bool ShouldSerializeActivityBarStyles()
        {
            return ((GanttSheet)Component).ShouldSerializeActivityBarStyles();
        }

        // TimeGrids
        [Category("Appearance")]
        [Ambient]
        [Browsable(false)]
        [Editor("System.Web.UI.Design.WebControls.Parameter, System.Design, Version=1.0.3300.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=1.0.3300.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [MergableProperty(false)]
        public TimeGridCollection TimeGrids
        {
            get
            {
                return ((GanttSheet)Component).TimeGrids;
            }
        }

        public void ResetTimeGrids()
        {
            ((GanttSheet)Component).ResetTimeGrids();
            UpdateDesignTimeHtml();
        }

        public bool ShouldSerializeTimeGrids()
        {
            return ((GanttSheet)Component).ShouldSerializeTimeGrids();
        }

        // DateIndicators
        [Category("Appearance")]
        [Ambient]
        [Browsable(false)]
        [MergableProperty(false)]
        [Editor("System.Web.UI.Design.WebControls.Parameter, System.Design, Version=1.0.3300.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=1.0.3300.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public DateIndicatorCollection DateIndicators
        {
            get
            {
                return ((GanttSheet)Component).DateIndicators;
            }
        }

        public void ResetDateIndicators()
        {
            ((GanttSheet)Component).ResetDateIndicators();
            UpdateDesignTimeHtml();
        }

        public bool ShouldSerializeDateIndicators()
        {
            return ((GanttSheet)Component).ShouldSerializeDateIndicators();
        }

        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
            // By the time the row controller is resolved, the base call has already ended the
            // inner control's initialization and resolved the time line.
            CheckRowControllerReference();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // When disposing, listeners are detached from the sheet's current controller; the
                // base call afterwards removes the time-line listener.
                GanttSheet ctrl = Component as GanttSheet;

                // Remove the listener on the row controller.
                if (ctrl.RowController != null)
                {
                    ctrl.RowController.RowControllerChanged -= new ILOG.Views.Windows.Forms.RowControllerChangeEventHandler(RowController_RowControllerChanged);
                    ctrl.RowController.GanttModelChanged -= new EventHandler(RowController_GanttModelChanged);
                }
            }
            base.Dispose(disposing);
        }

        public override string GetPersistInnerHtml()
        {
            // Writes the three shadowed collections as inner markup, in a fixed order: activity
            // bar styles, then time grids, then date indicators.
            GanttSheet c = Component as GanttSheet;
            StringWriter sw = new StringWriter();
            HtmlTextWriter wr = new HtmlTextWriter(sw);

            // Persist properties
            PropertyDescriptorUtil.WriteCollection(wr, c, "ActivityBarStyles");
            PropertyDescriptorUtil.WriteCollection(wr, c, "TimeGrids");
            PropertyDescriptorUtil.WriteCollection(wr, c, "DateIndicators");
            return sw.ToString();
        }

        public override void OnComponentChanged(object sender, ComponentChangedEventArgs e)
        {
            if (e.Member != null)
            {
                string name = e.Member.Name;
                // No need to update design time html for model changes. This
                // is done by the listener of the model.
                if (name.Equals("RowController"))
                {
                    OnRowControllerChanged();
                }
            }
            // The base call handles a TimeLine change in the same way.
            base.OnComponentChanged(sender, e);
        }

        public override String GetDesignTimeHtml()
        {
            // Checked again before each render, so a controller added to or removed from the
            // container is picked up; the base call checks the time line too.
            CheckRowControllerReference();
            return base.GetDesignTimeHtml();
        }

        /// <summary>
        /// Lets subclasses choose the converter that PreFilterProperties attaches to RowController.
        /// The default is RowControllerConverter, which offers IGanttRowController components.
        /// </summary>
        virtual protected Type GetRowControllerConverterType()
        {
            return typeof(RowControllerConverter);
        }

        protected override void PreFilterProperties(IDictionary properties)
        {
            base.PreFilterProperties(properties);

            PropertyDescriptor prop = (PropertyDescriptor)properties["RowController"];
            // This runs after the base has added the TimeLine converter. RowController is
            // re-declared on this designer's type as a string, with the converter type from
            // GetRowControllerConverterType appended.
            if (prop != null)
            {
                System.ComponentModel.AttributeCollection attrs = prop.Attributes;
                Attribute[] newAttrs = new Attribute[attrs.Count + 1];
                attrs.CopyTo(newAttrs, 0);
                newAttrs[attrs.Count] = new TypeConverterAttribute(GetRowControllerConverterType());
                prop = TypeDescriptor.CreateProperty(
                    GetType(), "RowController", typeof(string), newAttrs);
                properties["RowController"] = prop;
            }

            // ActivityBarStyles
            prop = (PropertyDescriptor)properties["ActivityBarStyles"];
            // The three collection descriptors keep their attributes but are re-created against
            // this designer's type. Their values then come from the designer's forwarding getters,
            // and the Reset and ShouldSerialize methods above apply.
            if (prop != null)
            {
                System.ComponentModel.AttributeCollection attrs = prop.Attributes;
                Attribute[] newAttrs = new Attribute[attrs.Count];
                attrs.CopyTo(newAttrs, 0);
                prop = TypeDescriptor.CreateProperty(
                    GetType(),
                    "ActivityBarStyles",
                    typeof(ActivityBarStyleCollection),
                    newAttrs);
                properties["ActivityBarStyles"] = prop;
            }

            // TimeGrids
            prop = (PropertyDescriptor)properties["TimeGrids"];
            if (prop != null)
            {
                System.ComponentModel.AttributeCollection attrs = prop.Attributes;
                Attribute[] newAttrs = new Attribute[attrs.Count];
                attrs.CopyTo(newAttrs, 0);
                prop = TypeDescriptor.CreateProperty(
                    GetType(),
                    "TimeGrids",
                    typeof(TimeGridCollection),
                    newAttrs);
                properties["TimeGrids"] = prop;
            }

            // DateIndicators
            prop = (PropertyDescriptor)properties["DateIndicators"];
            if (prop != null)
            {
                System.ComponentModel.AttributeCollection attrs = prop.Attributes;
                Attribute[] newAttrs = new Attribute[attrs.Count];
                attrs.CopyTo(newAttrs, 0);
                prop = TypeDescriptor.CreateProperty(
                    GetType(),
                    "DateIndicators",
                    typeof(DateIndicatorCollection),
                    newAttrs);
                properties["DateIndicators"] = prop;
            }
        }
        /// <summary>
        /// Filled by the Verbs getter and null until the first request.
        /// </summary>
        DesignerVerbCollection verbs = null;
    }

    internal class ActivitySheetDesigner : GanttSheetDesigner
    {
        /// <summary>
        /// Identical to GanttSheetDesigner except that RowController gets
        /// ActivityRowControllerConverter.
        /// </summary>
        protected override Type GetRowControllerConverterType()
        {
            return typeof(ActivityRowControllerConverter);
        }
    }
}
