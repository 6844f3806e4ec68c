using System;
using System.Windows.Forms;
using TalraBex.Language;
using TalraBex.Common;

namespace TalraBex.DataModel.Objects
{
	/// <summary>
	/// Summary description for ProjectTitleHelper.
	/// </summary>
	public class ProjectTitleHelper
	{
		// when project title has changed
		public static event EventHandler ProjectTitleChanged;

		public ProjectTitleHelper()
		{
		}

		private static void OnProjectTitleChanged( EventArgs e )
		{
			// The event is static, so there is no sender instance; handlers always receive null as
			// the sender.
			if ( ProjectTitleChanged != null )
				ProjectTitleChanged( null, e );
		}

		/// <summary>
		/// Bind the title helper to the project events
		/// </summary>
		/// <param name="xiProject"></param>
		public static void BindToProjectEvents( Project xiProject )
		{
			if ( xiProject != null )
			{
				xiProject.OnValueChanged += new DataObjectBase.ValueChangedEventHandler( ProjectChanged );
			}
		}

		/// <summary>
		/// Unbind the title helper from the project events
		/// </summary>
		/// <param name="xiProject"></param>
		public static void UnbindProjectEvents( Project xiProject )
		{
			if ( xiProject != null )
			{
				// Removal matches on the static method, so a new delegate instance still detaches
				// a handler added by BindToProjectEvents.
				xiProject.OnValueChanged -= new DataObjectBase.ValueChangedEventHandler( ProjectChanged );
			}
		}

		// the project has changed
		private static void ProjectChanged( object xiSender, DataObjectUpdatedEventArgs xiArgs )
		{
			// Only changes raised by the Project itself count, not changes bubbling up from child
			// objects.
			if ( xiArgs.OriginatingObject is Project )
			{
				// These five fields make up the project title; any other property change is
				// ignored.
				if ( xiArgs.PropertyName == "Name" ||
					xiArgs.PropertyName == "StartDate" ||
					xiArgs.PropertyName == "EndDate" ||
					xiArgs.PropertyName == "ProjectStatus" ||
					xiArgs.PropertyName == "ReportingPeriod" )
				{
					OnProjectTitleChanged( new EventArgs() );
				}
			}
		}
	}
}
