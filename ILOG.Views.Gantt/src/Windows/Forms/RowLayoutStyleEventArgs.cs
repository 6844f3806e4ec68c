using System;
using ILOG.Views.Gantt.Data;

namespace ILOG.Views.Gantt.Windows.Forms {
    /// <summary>
    /// Represents the event data for the @ RowLayoutStyle event.
    /// </summary>
    public class RowLayoutStyleEventArgs : EventArgs {
        private IResource _resource;
        private ActivityLayoutStyle _style;

        /// <summary>
        /// ActivityLayoutStyle starts at the enum's default value until a handler assigns one.
        /// </summary>
        internal RowLayoutStyleEventArgs (IResource resource) {
            _resource = resource;
        }

        /// <summary>
        /// Get the row's resource.
        /// </summary>
        public IResource Resource {
            get {
                return _resource;
            }
        }

        /// <summary>
        /// Lets one instance be reused for several rows instead of allocating new event data per
        /// row; the style set for a previous row is not cleared here.
        /// </summary>
        internal void SetResource (IResource resource) {
            _resource = resource;
        }

        /// <summary>
        /// Set or get the ActivityLayoutStyle for the row.
        /// </summary>
        public ActivityLayoutStyle ActivityLayoutStyle {
            get {
                return _style;
            }
            set {
                _style = value;
            }
        }
    }
}
