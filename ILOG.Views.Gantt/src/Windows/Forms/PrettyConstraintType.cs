/*
 * Pairs each ConstraintType with a localized display name and exposes the four combinations as
 * shared instances for picker lists. Names are looked up once, in the private constructor, and
 * ToString returns that name so a combo box shows it. FromConstraintType maps a type back to its
 * shared instance, so comparing by reference against the entries of PrettyConstraintTypes works.
 */
using System;
using ILOG.Views.Gantt.Data;

namespace ILOG.Views.Gantt.Windows.Forms
{
    /* Holds a ConstraintType and its localized name,
     * for use in Combobox pickers
     */
    internal class PrettyConstraintType
    {
        public static PrettyConstraintType StartToEnd = new PrettyConstraintType(ConstraintType.StartToEnd);

        public static PrettyConstraintType StartToStart = new PrettyConstraintType(ConstraintType.StartToStart);

        public static PrettyConstraintType EndToStart = new PrettyConstraintType(ConstraintType.EndToStart);

        public static PrettyConstraintType EndToEnd = new PrettyConstraintType(ConstraintType.EndToEnd);

        /// <summary>
        /// Static fields initialise in textual order, so the four instances must stay declared
        /// above this array or it would hold nulls; the array order is the order a picker lists
        /// them.
        /// </summary>
        public static PrettyConstraintType[] PrettyConstraintTypes =
{ StartToEnd, StartToStart, EndToStart, EndToEnd };

        private ConstraintType type;
        private String name;

        private PrettyConstraintType(ConstraintType type)
        {
            this.type = type;
            this.name = GetName(type);
        }

        public static PrettyConstraintType FromConstraintType(ConstraintType type)
        {
            switch (type)
            {
                case ConstraintType.EndToEnd:
                    return EndToEnd;
                case ConstraintType.EndToStart:
                    return EndToStart;
                case ConstraintType.StartToEnd:
                    return StartToEnd;
                // Any value other than the three named types falls back to StartToStart, the same
                // default GetName uses.
                default:
                    return StartToStart;
            }
        }

        private static String GetName(ConstraintType type)
        {
            switch (type)
            {
                case ConstraintType.EndToEnd:
                    return GanttResourceManager.GetString("constraintTypeEndToEnd");
                case ConstraintType.EndToStart:
                    return GanttResourceManager.GetString("constraintTypeEndToStart");
                case ConstraintType.StartToEnd:
                    return GanttResourceManager.GetString("constraintTypeStartToEnd");
                default:
                    return GanttResourceManager.GetString("constraintTypeStartToStart");
            }
        }

        public ConstraintType Type
        {
            get
            {
                return type;
            }
        }

        public String Name
        {
            get
            {
                return name;
            }
        }

        public override string ToString()
        {
            return name;
        }
    }
}
