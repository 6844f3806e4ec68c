/*
 * Provides the shared design-time base for time controls. The control's time line is kept as the
 * expression of a "TimeLine" data binding, resolved by name among the design container's
 * components and assigned to the control. Resolution runs on initialize, on binding edits, on
 * change notifications for TimeLine and before each render. The control's TimeLineChanged event
 * triggers a redraw, and a failed binding edit is rolled back to the previous name before the
 * error is rethrown.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Resources;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Web.UI;
using System.Web.UI.Design;
using ILOG.Views.Gantt.Windows.Forms;
using ILOG.Views.Gantt.Data;
using ILOG.Views.Gantt.Windows.Forms.Design;

namespace ILOG.Views.Gantt.Web.UI.Design
{
    internal class TimeControlDesigner : ControlDesigner
    {
        /// <summary>
        /// Set while the TimeLine setter is restoring the previous name after a failure, so that a
        /// second failure during the restore does not start another restore.
        /// </summary>
        private bool restoringTimeLine;

        [Category("Data")]
        [DefaultValue("")]
        [Description("The gantt model control for this time control.")]
        [TypeConverter(typeof(TimeLineConverter))]
        [Editor("ILOG.Views.Gantt.Web.UI.Design.XmlIdEditor,ILOG.Views.Gantt.Web",
            "System.Drawing.Design.UITypeEditor,System.Drawing")]
        public string TimeLine
        {
            get
            {
                DataBinding binding = DataBindings["TimeLine"];
                return (binding != null) ? binding.Expression : String.Empty;
            }
            set
            {
                string oldValue = TimeLine;
                if (value == null || value.Length == 0)
                {
                    DataBindings.Remove("TimeLine");
                }
                else
                {
                    DataBinding binding = DataBindings["TimeLine"];
                    if (binding == null)
                    {
                        binding = new DataBinding("TimeLine", typeof(ITimeLine), value);
                    }
                    else
                    {
                        binding.Expression = value;
                    }
                    DataBindings.Add(binding);
                }
                // Example: changing tl1 to tl2 where applying tl2 throws. The setter re-enters
                // with tl1, any error from that attempt is discarded, the flag is cleared, and the
                // original exception is passed on to the caller.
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

        internal void CheckTimeLineReference()
        {
            string name = TimeLine;
            TimeControl control = Component as TimeControl;
            // An empty name, or one that does not resolve to an ITimeLine component, gives null.
            ITimeLine timeLine = (name == null || name.Length == 0) ? null : Component.Site.Container.Components[name] as ITimeLine;
            bool nodefaulttimeline = control.ShouldSerializeFirstVisibleTime();
            // When the control says FirstVisibleTime should be serialized and no named time line
            // resolves, the control's time line is left untouched. Otherwise the control takes the
            // resolved value, which may be null.
            if (nodefaulttimeline && timeLine == null)
                // Nothing to do.
                return;
            if (control.TimeLine != timeLine)
            {
                control.TimeLine = timeLine;
            }
        }

        void TimeLine_TimeLineChanged(object sender, TimeLineChangeEventArgs e)
        {
            UpdateDesignTimeHtml();    
        }
        
        public override bool DesignTimeHtmlRequiresLoadComplete
        {
            get
            {
                // Design-time HTML is built only after the page has finished loading.
                return true;
            }
        }

        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
            TimeControl control = component as TimeControl;
            // Initialization is ended before the time line is resolved. The listener is attached
            // to the control, not to the time line, so it stays in place when the time line is
            // replaced.
            if (control.InnerControl.IsInitializing)
                control.InnerControl.EndInit();
            CheckTimeLineReference();
            control.TimeLineChanged += new TimeLineChangeEventHandler(TimeLine_TimeLineChanged);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                TimeControl view = Component as TimeControl;
                // Removes the handler added in Initialize.
                view.TimeLineChanged -= new TimeLineChangeEventHandler(TimeLine_TimeLineChanged);
            }
            base.Dispose(disposing);
        }

        public override void OnComponentChanged(object sender, ComponentChangedEventArgs e)
        {
            if (e.Member != null)
            {
                string name = e.Member.Name;
                // No need to update design time html for time line changes. This
                // is done by the listener of the control.
                if (name.Equals("TimeLine"))
                {
                    OnTimeLineChanged();
                }
            }
            base.OnComponentChanged(sender, e);
        }

        public override String GetDesignTimeHtml()
        {
            CheckTimeLineReference();
            return base.GetDesignTimeHtml();
        }

        protected override void PreFilterProperties(IDictionary properties)
        {
            base.PreFilterProperties(properties);

            PropertyDescriptor prop = (PropertyDescriptor)properties["TimeLine"];
            // Re-declares TimeLine on this designer's type as a string with TimeLineConverter
            // appended, so the property grid edits the binding name through the designer's
            // property.
            if (prop != null)
            {
                System.ComponentModel.AttributeCollection attrs = prop.Attributes;
                Attribute[] newAttrs = new Attribute[attrs.Count + 1];
                attrs.CopyTo(newAttrs, 0);
                newAttrs[attrs.Count] = new TypeConverterAttribute(typeof(TimeLineConverter));
                prop = TypeDescriptor.CreateProperty(GetType(), "TimeLine", typeof(String), newAttrs);
                properties["TimeLine"] = prop;
            }
        }
    }
}
