using System;


namespace ILOG.Views.Gantt.Data
{

    /// <summary>
    /// Event arguments used when the <see cref="ProjectSchedulingModel.ResourceLeveling" />
    /// event is fired.
    /// </summary>
    /// <remarks>
    /// <para>
    /// It contains the progress value and some other information. If you do not
    /// want your dialog <see cref="ProjectSchedulingModel.ResourceLeveling" /> to be called for
    /// the current activity, set <see cref="Skip" />  to <c>true</c>.
    /// </para>
    /// </remarks>
    /// <seealso cref="ProjectSchedulingModel.ResourceLeveling" />
    public class LevelingProgressEventArgs : System.EventArgs
    {

        /// <summary>
        /// Set internally by the leveling process; the public properties expose these values
        /// read-only.
        /// </summary>
        internal float progress;
        internal bool error;
        internal IResource resource;
        private bool skip;

        internal System.DateTime date;

        /// <summary>
        /// Only the progress is given at construction; the resource, date and error flag stay at
        /// their defaults until set internally.
        /// </summary>
        internal LevelingProgressEventArgs(float progress)
        {
            this.progress = progress;
        }

        /// <summary>
        /// If <see langword="true" />, indicates that you want the process
        /// to go to the next step without calling your event. Defaults to <see langword="false" />.
        /// </summary>
        /// <seealso cref="ProjectSchedulingModel.LevelResources()" />
        /// <seealso cref="ProjectSchedulingModel.LevelResources(DateTime)" />
        /// <seealso cref="ProjectSchedulingModel.ResourceLeveling" />
        public bool Skip
        {
            get
            {
                return skip;
            }
            // This is the only value a handler can change, and it is the way the handler answers
            // back to the leveling process.
            set
            {
                skip = value;
            }
        }

        /// <summary>
        /// The resource that is overallocated.
        /// </summary>
        /// <seealso cref="OverallocationDate" />
        /// <seealso cref="PercentComplete" />
        public IResource OverallocatedResource
        {
            // Null unless the leveling process has set it for this step.
            get
            {
                return resource;
            }
        }

        /// <summary>
        /// The date at which the resource is overallocated.
        /// </summary>
        /// <seealso cref="OverallocatedResource" />
        /// <seealso cref="PercentComplete" />
        public System.DateTime OverallocationDate
        {
            // Stays DateTime.MinValue unless set by the leveling process.
            get
            {
                return date;
            }
        }

        /// <summary>
        /// Indicates whether the leveling resources has an error.
        /// </summary>
        /// <seealso cref="ProjectSchedulingModel.LevelResources()" />
        /// <seealso cref="ProjectSchedulingModel.LevelResources(DateTime)" />
        /// <seealso cref="ProjectSchedulingModel.ResourceLeveling" />
        public bool CannotResolve
        {
            get
            {
                return error;
            }
        }

        /// <summary>
        /// The progress value.
        /// </summary>
        /// <seealso cref="OverallocatedResource" />
        /// <seealso cref="OverallocationDate" />
        public float PercentComplete
        {
            get
            {
                return progress;
            }
        }

    }
}
