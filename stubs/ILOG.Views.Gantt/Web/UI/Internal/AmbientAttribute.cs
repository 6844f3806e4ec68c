// Stand-in for the ILOG Gantt Web.UI AmbientAttribute (missing from the partial source of
// ILOG.Views.Gantt), written from its callers: the Web.UI designers (GanttSheetDesigner,
// CalendarViewDesigner) mark with [Ambient] the designer properties that stand for a property
// of the designed control. A plain marker attribute.
using System;

namespace ILOG.Views.Gantt.Web.UI.Internal
{
    [AttributeUsage(AttributeTargets.Property)]
    internal sealed class AmbientAttribute : Attribute
    {
    }
}
