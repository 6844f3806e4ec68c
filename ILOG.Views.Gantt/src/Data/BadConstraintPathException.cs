namespace ILOG.Views.Gantt.Data {
    /// <summary>Raised when setting a <code>ConstraintPath</code> with
    /// the <code>ScheduleWithReplacedConstraintPaths</code> method,
    /// or by the method ConstraintPath.SetConstraintPath(path) or
    /// one of their variants.
    /// <br>This exception is raised when the constraint path being set
    /// has no constraints or is not a valid path of constraints.
    /// <br>A ConstraintPath is valid path only if it is not empty,
    /// the first retained constraint of path
    /// (<code>ConstraintPath.GetStart(index)</code> with no index parameter)
    /// starts from the path's source activity, the last
    /// (ConstraintPath.GetEnd()) ends at the path's destination activity,
    /// and each retained constraint goes from the destination of the
    /// predecessor in path to the source of its successor in path.</summary>
    /// <see cref="ILOG.Views.Gantt.Data.ConstraintPath"/>
    /// <see cref="ILOG.Views.Gantt.Data.ConstraintPath#SetConstraints(System.Collections.ICollection)"/>
    /// <see cref="ILOG.Views.Gantt.Data.ConstraintPath#SetConstraints(System.Collections.ICollection, Boolean)"/>
    /// <see cref="ILOG.Views.Gantt.Data.IConstraintPath"/>
    /// <see cref="ILOG.Views.Gantt.Data.ConstraintPath#SetConstraintPath(ILOG.Views.Gantt.Data.IConstraintPath)"/>
    /// <see cref="ILOG.Views.Gantt.Data.ConstraintPath#SetConstraintPath(ILOG.Views.Gantt.Data.IConstraintPath, Boolean, Boolean)"/>
    /// <see cref="ILOG.Views.Gantt.Data.IConstraintPath#GetStart()"/>
    /// <see cref="ILOG.Views.Gantt.Data.IConstraintPath#GetEnd()"/>
    /// <see cref="ILOG.Views.Gantt.Data.BaseConstraintPath#ScheduleWithReplacedConstraintPaths(ILOG.Views.Gantt.Data.IConstraintPath[], ILOG.Views.Gantt.Data.IConstraintPath[], String, long)"/>
    /// <seealso cref="System.Exception"/>
    public class BadConstraintPathException : System.Exception {

        /// <summary>The constructor.</summary>
        /// <param name="str">A message describing the exception.</param>
        public BadConstraintPathException(string str) : base(str) {
        }


        /// <summary>The constructor.</summary>
        /// <param name="str">A message describing the exception.</param>
        /// <param name="innerException">An inner exception in which the exception will be wrapped.</param>
        public BadConstraintPathException(string str, System.Exception innerException) : base(str, innerException) {
        }

    }

}
