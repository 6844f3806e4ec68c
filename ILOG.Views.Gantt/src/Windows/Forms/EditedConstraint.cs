/*
 * Holds an editable copy of a constraint's lag, source activity and type, along with the
 * constraint it came from. Each setter stores the new value. While the object belongs to an
 * EditedConstraintList, the setter also tells that list, so bound views get an ItemChanged
 * notification.
 */
using System;
using ILOG.Views.Gantt.Data;

namespace ILOG.Views.Gantt.Windows.Forms
{
    internal partial class EditedConstraint
    {
        private Lag _lag;
        private PrettyConstraintType _type = PrettyConstraintType.EndToStart;

        private IConstraint _constraint;
        private IActivity _activity;
        public EditedConstraintList Parent;

        /// <summary>
        /// Only a SchedulingConstraint supplies a lag; for any other constraint _lag keeps the
        /// default struct value of zero with the enum's default format.
        /// </summary>
        public EditedConstraint(IConstraint constraint)
        {
            _constraint = constraint;
            _activity = constraint.FromActivity;
            _type = PrettyConstraintType.FromConstraintType(constraint.Type);
            if (constraint is SchedulingConstraint)
                _lag = Lag.FromConstraint(constraint as SchedulingConstraint);
        }

        public LagFormat LagFormat
        {
            get
            {
                return _lag._format;
            }
        }

        public int GetLag(SchedulingConstraint c)
        {
            return _lag.GetLag(c);
        }

        public IConstraint OriginalConstraint
        {
            get
            {
                return _constraint;
            }
        }

        /// <summary>
        /// Lag is a struct, so the getter returns a copy; changing a field of that copy leaves _lag
        /// untouched and notifies nobody, so assign the whole value back through this setter.
        /// </summary>
        public Lag Lag
        {
            get
            {
                return _lag;
            }

            set
            {
                _lag = value;
                if (Parent != null)
                    Parent.EditedConstraintChanged(this);
            }
        }

        public IActivity Activity
        {
            get
            {
                return _activity;
            }

            set
            {
                _activity = value;
                if (Parent != null)
                    Parent.EditedConstraintChanged(this);
            }
        }

        public PrettyConstraintType Type
        {
            get
            {
                return _type;
            }

            set
            {
                _type = value;
                if (Parent != null)
                    Parent.EditedConstraintChanged(this);
            }
        }
    }
}
