namespace ILOG.Views.Gantt.Web.UI
{
	using ILOG.Views.Windows.Forms;
	using ILOG.Views.Gantt.Data;
	using ILOG.Views.Gantt.Windows.Forms;
	using System;
	using ILOG.Views.Gantt.Web.UI;
	using System.ComponentModel;
	using System.Web.UI;

	/// <summary>
	/// Table displaying activities from a
	/// <see cref='ILOG.Views.Gantt.Data.IActivityModel'/>.
	/// </summary>
	/// <seealso cref="T:IActivityModel"/>
	[ LicenseProvider(typeof(ILOGWinFormsLicenseProvider))]
	[ ToolboxData("<{0}:ActivityTable runat=server></{0}:ActivityTable>")]

	public class ActivityTable : GanttTable, IActivityRowController
	{
		/// <summary>
		/// Creates a new activity table.
		/// </summary>
		public ActivityTable () : base(new ILOG.Views.Gantt.Windows.Forms.ActivityTable(null, false))
		{
		}
		
		internal new ILOG.Views.Gantt.Windows.Forms.ActivityTable InnerControl
		{
			get
			{
				return (ILOG.Views.Gantt.Windows.Forms.ActivityTable)base.InnerControl;
			}
		}

		/// <summary>
		/// Gets the specified <see cref='IActivity'/>.
		/// </summary>
		/// <param name="rowIndex">The index of the wanted activity.</param>
		/// <returns>The activity at the specified row.</returns>
		/// <exception cref="T:ArgumentOutOfRangeException"/>
		public IActivity GetActivityAt(int rowIndex)
		{
			return InnerControl.GetActivityAt(rowIndex);
		}
		/// <summary>
		/// Returns the selected activities of this table.
		/// </summary>
		/// <returns>An array of the selected activities in this object.</returns>
		/// <seealso cref="M:ILOG.Views.Gantt.Web.UI.ActivityTable.GetCurrentActivity"/>
		public IActivity[] GetSelectedActivities()
		{
			return InnerControl.GetSelectedActivities();
		}
		/// <summary>
		/// Returns the current activity of this table.
		/// </summary>
		/// <returns>The current wanted activity.</returns>
		/// <seealso cref="M:ILOG.Views.Gantt.Web.UI.ActivityTable.GetSelectedActivities"/>
		public IActivity GetCurrentActivity()
		{
			return InnerControl.GetCurrentActivity();
		}

		/// <summary>
		/// Only IActivity values have an ID; any other object yields null, which makes
		/// SaveDataRelatedViewState throw if such a node is in the tree.
		/// </summary>
		protected override String GetIDFromValue(Object o)
		{
			IActivity a = o as IActivity;
			if (a == null)
			{
				return null;
			}
			return a.ID;
		}

		protected override Object GetValueFromID(String id)
		{
			// Without a model no ID can be resolved, and returning null makes the view state
			// loader skip every saved row.
			if (GanttModel == null)
			{
				return null;
			}
			return GanttModel.FindActivity(id);
		}
		/// <summary>
		/// Creates and adds a new activity to the model of this table.
		/// </summary>
		/// <param name="id">The id of the activity to create.</param>
		/// <param name="name">The name of the activity to create.</param>
		/// <param name="interval">The time interval of activity to create.</param>
		/// <returns>The index of the activity that has been inserted.</returns>
		/// <exception cref="T:ArgumentNullException"/>
		public int NewActivity(string id, string name, DateTimeInterval interval)
		{
			// A null name is replaced with an empty string before the inner control is called, so
			// only the other arguments can cause an ArgumentNullException.
			if (name == null)
			{
				name = String.Empty;
			}
			return InnerControl.NewActivity(id, name, interval);
		}
	}
}
