// Stand-in for the ILOG Gantt design-time DateIndicatorCollectionEditor (missing from the
// partial source of ILOG.Views.Gantt), named by the Editor attributes of the DateIndicators
// properties of GanttSheet, ScrollGanttSheet, HierarchyChart and LoadChart (Windows Forms and
// Web.UI). A plain collection editor offering the two indicator kinds.
using System;
using System.ComponentModel.Design;

namespace ILOG.Views.Gantt.Windows.Forms.Design
{
    public class DateIndicatorCollectionEditor : CollectionEditor
    {
        public DateIndicatorCollectionEditor(Type type) : base(type)
        {
        }

        protected override Type CreateCollectionItemType()
        {
            return typeof(DateIndicator);
        }

        protected override Type[] CreateNewItemTypes()
        {
            return new Type[] { typeof(DateIndicator), typeof(CurrentDateIndicator) };
        }
    }
}
