// Stand-in for the ILOG Gantt design-time TimeGridCollectionEditor (missing from the partial
// source of ILOG.Views.Gantt), named by the Editor attributes of the TimeGrids properties of
// GanttSheet, ScrollGanttSheet, HierarchyChart and LoadChart (Windows Forms and Web.UI). A plain
// collection editor offering the time grid kinds of this library.
using System;
using System.ComponentModel.Design;

namespace ILOG.Views.Gantt.Windows.Forms.Design
{
    public class TimeGridCollectionEditor : CollectionEditor
    {
        public TimeGridCollectionEditor(Type type) : base(type)
        {
        }

        protected override Type CreateCollectionItemType()
        {
            return typeof(TimeGrid);
        }

        protected override Type[] CreateNewItemTypes()
        {
            return new Type[] { typeof(DefaultTimeGrid), typeof(NonWorkingTimeGrid), typeof(WorkingTimesGrid), typeof(TimeRangeGrid) };
        }
    }
}
