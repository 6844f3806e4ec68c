using System;
using System.Security.Permissions;
using System.Windows.Forms;

using ILOG.Views.Gantt.Data;

namespace ILOG.Views.Gantt.Windows.Forms
{
    /// <summary>
    /// Event arguments of <see cref="ActivitySheet.BeforeCreateConstraint">ActivitySheet.BeforeCreateConstraint</see> event.
    /// Can be used by applications to cancel the creation of new constraints in the chart.
    /// </summary>
    public class BeforeCreateConstraintEventArgs
        : EventArgs
    {
        private IActivity      _fromActivity;
        private IActivity      _toActivity;
        private ConstraintType _constraintType;
        private bool           _cancel;

        internal BeforeCreateConstraintEventArgs(IActivity from, IActivity to, ConstraintType type)
        {
            // Neither activity is checked, so either one may be null.
            _fromActivity = from;
            _toActivity   = to;
            _constraintType = type;
            // Creation goes ahead unless a handler sets Cancel to true.
            _cancel = false;
        }

        /// <summary>
        /// Returns the <see cref="IActivity">IActivity</see>, if any, that
        /// created the link.
        /// </summary>
        public IActivity FromActivity
        {
            get => _fromActivity;
        }

        /// <summary>
        /// Returns the <see cref="IActivity">IActivity</see>, if any, that
        /// will own the link.
        /// </summary>
        public IActivity ToActivity
        {
            get => _toActivity;
        }

        /// <summary>
        /// Returns the constraint type for the new link.  Applications can change this type.
        /// </summary>
        public ConstraintType ConstraintType
        {
            get => _constraintType;
            // Handlers share this instance, so the type read after dispatch is whatever the last
            // handler set.
            set => _constraintType = value;
        }

        /// <summary>
        /// Returns or sets a value indicating whether the creation of the link should be canceled.
        /// </summary>
        public bool Cancel
        {
            get => _cancel;
            // Any handler can set this flag, and a later handler can clear it again.
            set => _cancel = value;
        }
    }
}
