using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ILOG.Views.Util;
using ILOG.Views.Windows.Forms;

using ILOG.Views.Gantt.Data;

namespace ILOG.Views.Gantt.Windows.Forms
{
    // Summary:
    //     Provides a UI for TableColumn objects. The UI is used by a GanttTable and
    //     allows you to change the display formats for the different properties of the
    //     business objects.
    public class GanttTableColumnDialog : TableColumnDialog
    {
        
        private ILOG.Views.Gantt.Data.IGanttModel _model;
        
        private System.ComponentModel.Container components = null;
        
        // Summary:
        //     Default constructor.
        public GanttTableColumnDialog()
        {
            InitializeComponent();
            // The designer-set Name is cleared after initialization.
            this.Name = string.Empty;
        }

        // Summary:
        //     The Gantt data model for the current table that includes the TableColumn.
        //     This is used to perform queries in order to get the full list of properties
        //     before a TableRowType has been set.
        [Browsable(false)]
        public IGanttModel GanttModel
        {
            get
            {
                return _model;
            }
            set
            {
                // The property list is refreshed only when a different model is assigned.
                // Assigning the same model does nothing.
                if (_model != value)
                {
                    _model = value;
                    OnTableRowTypeChanged();
                }
            }
        }
        // Summary:
        //     Releases the components owned by this dialog.
        protected override void  Dispose( bool disposing )
        {
            if( disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        // 
        // Summary:
        //     This method is used to get the list of the properties for which the value
        //     can be displayed or hidden in the Table.
        // 
        // Returns:
        //     The list of properties that can be displayed or hidden.
        public override PropertyDescriptorCollection GetBrowsableProperties()
        {
            // Gantt-specific properties are used only when the row type has a Gantt base type. In
            // every other case the base dialog's list is used.
            Type baseType = GanttDescriptor.GetBaseType(TableRowType);
            if (baseType != null)
                return GanttDescriptor.GetBrowsableProperties(
                        baseType, TableRowType, GanttModel);
            return base.GetBrowsableProperties();
        }

        // 
        // Summary:
        //     Indicates whether the selected property is a GanttBase type.
        private bool IsABaseGanttType
        {
            get
            {
                return typeof(BaseActivity).IsAssignableFrom(TableRowType) ||
                       typeof(BaseResource).IsAssignableFrom(TableRowType) ||
                       typeof(BaseReservation).IsAssignableFrom(TableRowType) ||
                       typeof(BaseConstraint).IsAssignableFrom(TableRowType);
            }
        }

        // 
        // Summary:
        //     This method is used to get the name of each format for the selected property.
        // 
        // Parameters:
        //    pd:
        //     The selected property.
        //
        // Returns:
        //     A table of strings containing all the format names for the selected property.
        protected override string[] GetFormatDescriptions(PropertyDescriptor pd)
        {
            // Reservation, child and constraint formats apply only to row types derived from the
            // base Gantt classes.
            bool draw = IsABaseGanttType;
            // The descriptions here must match the format codes in GetFormats by position and by
            // count.
            if (pd.PropertyType == typeof(DateTimeInterval))
                return new string[] { GanttResourceManager.GetString("GanttTableColumnDialog.defaultValue"),
                                      GanttResourceManager.GetString("GanttTableColumnDialog.startTime"),
                                      GanttResourceManager.GetString("GanttTableColumnDialog.endTime") };
            else if (draw && pd.Name == "Reservations")
                return new string[] { GanttResourceManager.GetString("GanttTableColumnDialog.defaultValue"),
                                      GanttResourceManager.GetString("GanttTableColumnDialog.activityNames"),
                                      GanttResourceManager.GetString("GanttTableColumnDialog.activityIDs"),
                                      GanttResourceManager.GetString("GanttTableColumnDialog.resourceNames"),
                                      GanttResourceManager.GetString("GanttTableColumnDialog.resourceIDs") };
            else if (draw && pd.Name == "ChildActivities")
                return new string[] { GanttResourceManager.GetString("GanttTableColumnDialog.activityNames"),
                                      GanttResourceManager.GetString("GanttTableColumnDialog.activityIDs") };
            else if (draw && pd.Name == "ChildResources")
                return new string[] { GanttResourceManager.GetString("GanttTableColumnDialog.resourceNames"),
                                      GanttResourceManager.GetString("GanttTableColumnDialog.resourceIDs") };
            else if (draw && pd.Name == "FromConstraints")
                return new string[] { GanttResourceManager.GetString("GanttTableColumnDialog.defaultValue"),
                                      GanttResourceManager.GetString("GanttTableColumnDialog.toNames"),
                                      GanttResourceManager.GetString("GanttTableColumnDialog.toIDs") };
            else if (draw && pd.Name == "ToConstraints")
                return new string[] { GanttResourceManager.GetString("GanttTableColumnDialog.defaultValue"),
                                      GanttResourceManager.GetString("GanttTableColumnDialog.fromNames"),
                                      GanttResourceManager.GetString("GanttTableColumnDialog.fromIDs") };
            return base.GetFormatDescriptions(pd);
        }

        // 
        // Summary:
        //     This method is used to get the list of recognized formats for the selected
        //     property.
        // 
        // Parameters:
        //    pd:
        //     The selected property.
        // 
        // Returns:
        //     Table of strings containing all the recognized formats for the selected property.
        protected override string[] GetFormats(PropertyDescriptor pd)
        {
            bool draw = IsABaseGanttType;
            // An empty code means the default format. Each array must line up with
            // GetFormatDescriptions.
            if (pd.PropertyType == typeof(DateTimeInterval))
                return new string[] { "", "s", "e" };
            else if (draw && pd.Name == "Reservations")
                return new string[] { "", "a", "ai", "r", "ri" };
            else if (draw && (pd.Name == "ChildActivities" || pd.Name == "ChildResources"))
                return new string[] { "", "i" };
            else if (draw && pd.Name == "FromConstraints")
                return new string[] { "", "t", "ti" };
            else if (draw && pd.Name == "ToConstraints")
                return new string[] { "", "f", "fi" };
            return base.GetFormats(pd);
        }

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(GanttTableColumnDialog));
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScale = true;
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "GanttTableColumnDialog";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
        }
    }
}
