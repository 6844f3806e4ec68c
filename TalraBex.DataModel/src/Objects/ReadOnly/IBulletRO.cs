/*
 * Read-only view of one bullet: its text, indent level and sort order, status, font and colour
 * settings, bullet type, and the object that owns it, typed only as IProjectDataObjectBaseRO.
 */
using System.Drawing;
using TalraBex.Common;
using static TalraBex.Common.PerformanceGraphics;
using TalraBex.DataModel.Collections;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Objects;

namespace TalraBex.DataModel.Objects.ReadOnly
{
    public interface IBulletRO : IProjectDataObjectBaseRO
    {
        int Id { get; }
        string Text { get; }
        int IndentLevel { get; }
        int SortOrder { get; }
        eBrilanixStatus BrilanixStatus { get; }
        Font Font { get; }
        bool UseProjectCustomFont { get; }
        Color Colour { get; }

        eBulletType Type { get; }

        IProjectDataObjectBaseRO Parent { get; }
    }
}
