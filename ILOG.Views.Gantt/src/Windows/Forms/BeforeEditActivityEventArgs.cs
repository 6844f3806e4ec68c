using System;

using ILOG.Views.Gantt.Data;

namespace ILOG.Views.Gantt.Windows.Forms
{

    // 
    // Summary:
    //     The System.Windows.Forms.Gantt.BeforeEditActivityEventArgs provides data for
    //     System.Windows.Forms.Gantt.Sheet.BeforeEditActivity event.
    public class BeforeEditActivityEventArgs : EventArgs
    {
        
        private IActivity _activity;
        private bool _cancel;
        private ActivityBarStyle _style;
        private ActivityBarStyle.EditAction _action;
        private DateTimeInterval _oldInterval;
        private DateTimeInterval _newInterval;
        
        // 
        // Summary:
        //     Initializes a new instance of the System.Windows.Forms.Gantt.BeforeEditActivityEventArgs
        //     class.
        // 
        // Parameters:
        //   activity:
        //     The System.Windows.Forms.Gantt.Data.Activity being edited.
        // 
        //   oldInterval:
        //     The time interval before the edit operation started.
        // 
        //   newInterval:
        //     The time interval after the edit operation is finished.
        // 
        //   style:
        //     The style that is currently being edited.
        // 
        //   action:
        //     The edit action being performed.
        internal BeforeEditActivityEventArgs(IActivity activity,
            DateTimeInterval oldInterval,
            DateTimeInterval newInterval,
            ActivityBarStyle style,
            ActivityBarStyle.EditAction action)
        {
            _activity = activity;
            _oldInterval = oldInterval;
            _newInterval = newInterval;
            _style  = style;
            _action = action;
            // The new interval can be changed by handlers and Cancel can be set. Any other change
            // to the edit is read-only.
            _cancel = false;
        }
        
        // 
        // Summary:
        //     Gets the activity being edited.
        // 
        // Returns:
        //     The System.Windows.Forms.Gantt.Data.IActivity activity being edited,
        public IActivity Activity
        {
            get
            {
                return _activity;
            }
        }

        // 
        // Summary:
        //     Gets the time interval before the edit operation started.
        public DateTimeInterval OldTimeInterval
        {
            get
            {
                return _oldInterval;
            }
        }

        // 
        // Summary:
        //     Gets or sets the time interval after the edit operation is finished.
        public DateTimeInterval NewTimeInterval
        {
            get
            {
                return _newInterval;
            }
            set
            {
                // Handlers can replace the interval that will be applied when the edit is not
                // cancelled.
                _newInterval = value;
            }
        }

        // 
        // Summary:
        //     Gets the style being edited.
        public ActivityBarStyle Style
        {
            get
            {
                return _style;
            }
        }
        
        // 
        // Summary:
        //     Gets a value indicating whether the start, end or both properties are currently
        //     being edited.
        public ActivityBarStyle.EditAction Action
        {
            get
            {
                return _action;
            }
        }
        
        // 
        // Summary:
        //     Returns the name of the edited property.
        // 
        // Returns:
        //     The name of the string that is currently being edited. Possible values are
        //     "StartTime", "EndTime" or "TimeInterval".
        [Obsolete("Use the Style and EditAction properties instead.")]
        public String Property
        {
            get
            {
                // The obsolete name is derived only from the action. Any action other than
                // FromProperty or ToProperty maps to "TimeInterval".
                switch (_action)
                {
                    case ActivityBarStyle.EditAction.FromProperty:
                        return "StartTime";
                    case ActivityBarStyle.EditAction.ToProperty:
                        return "EndTime";
                    default:
                        return "TimeInterval";
                }
            }
        }
        
        // 
        // Summary:
        //     Gets or sets a value indicating the state of the edit operation.
        // 
        // Returns:
        //     true if the edit operation should not be done; otherwise, false.
        public bool Cancel
        {
            get
            {
                return _cancel;
            }
            set
            {
                _cancel = value;
            }
        }
    }
}
