using System;

using ILOG.Views.Gantt.Data;

namespace ILOG.Views.Gantt.Windows.Forms
{
    
    // 
    // Summary:
    //     The System.Windows.Forms.Gantt.QueryActivityEditableEventArgs class provides
    //     data for System.Windows.Forms.Gantt.Sheet.QueryActivityEditable event.
    public class QueryActivityEditableEventArgs : EventArgs
    {
        
        private IActivity _activity;
        private bool _editable;
        
        // 
        // Summary:
        //     Initializes a new instance of the System.Windows.Forms.Gantt.QueryActivityEditableEventArgs
        //     class.
        // 
        // Parameters:
        //   activity:
        //     The System.Windows.Forms.Gantt.Data.IActivity activity being edited.
        // 
        //   editable:
        //     The default value.
        internal QueryActivityEditableEventArgs(IActivity activity, bool editable)
        {
            _activity = activity;
            // The caller supplies the default answer. Handlers override it through
            // CanEditActivity.
            _editable = editable;
        }
        
        // 
        // Summary:
        //     Gets the activity being edited.
        // 
        // Returns:
        //     The System.Windows.Forms.Gantt.Data.Activity activity being edited,
        public IActivity Activity
        {
            get
            {
                return _activity;
            }
        }
        
        // 
        // Summary:
        //     Gets or sets a value indicating whether the activity can be edited.
        public bool CanEditActivity
        {
            get
            {
                return _editable;
            }
            set
            {
                _editable = value;
            }
        }
        
    }

}
