/*
 * Server table control whose rows are resources. Row, selection and creation calls are forwarded
 * to a Windows Forms resource table. Each resource is mapped to its own ID string and back through
 * the Gantt model.
 */
using System.ComponentModel;
using System.Web.UI;
namespace ILOG.Views.Gantt.Web.UI
{
	[LicenseProvider(typeof(ILOGWinFormsLicenseProvider))]
	[ToolboxData("<{0}:ResourceTable runat=server></{0}:ResourceTable>")]
	public class ResourceTable : GanttTable, global::ILOG.Views.Gantt.Windows.Forms.IResourceRowController
	{
		public ResourceTable()
			: base(new global::ILOG.Views.Gantt.Windows.Forms.ResourceTable(null, false))
		{
		}
		internal new global::ILOG.Views.Gantt.Windows.Forms.ResourceTable InnerControl
		{
			get
			{
				return (global::ILOG.Views.Gantt.Windows.Forms.ResourceTable)base.InnerControl;
			}
		}
		public global::ILOG.Views.Gantt.Data.IResource GetResourceAt(int rowIndex)
		{
			return InnerControl.GetResourceAt(rowIndex);
		}
		public global::ILOG.Views.Gantt.Data.IResource[] GetSelectedResources()
		{
			return InnerControl.GetSelectedResources();
		}
		public global::ILOG.Views.Gantt.Data.IResource GetCurrentResource()
		{
			return InnerControl.GetCurrentResource();
		}
		protected override string GetIDFromValue(object o)
		{
			global::ILOG.Views.Gantt.Data.IResource resource =
				o as global::ILOG.Views.Gantt.Data.IResource;

			// Anything that is not a resource, including null, maps to a null ID.
			if (resource == null)
				return null;

			return resource.ID;
		}

		protected override object GetValueFromID(string id)
		{
			// With no model attached there is nothing to search, so every ID maps to null.
			if (GanttModel == null)
				return null;

			return GanttModel.FindResource(id);
		}

		public int NewResource(string id, string name)
		{
			// A null name is replaced by an empty string before the inner table sees it; the ID is
			// passed on unchanged.
			if (name == null)
				name = string.Empty;
			return InnerControl.NewResource(id, name);
		}

	}
}
