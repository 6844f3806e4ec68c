/*
 * Maps a view type to a newly built controller through one shared factory object. The constructor
 * is private, so callers reach the factory only through Instance. CreateController switches on the
 * requested view type, builds the matching controller, asks Interface to fire a background
 * repagination request, and returns the controller. View types with no case in the switch get null
 * back, but the repagination request still fires.
 */
using TalraBex.ViewController;
using TalraBex.Utils.Trace;
using TalraBex.DataModel;
using TalraBex.DataModel.UIState;

namespace TalraBex.ViewController
{
	/// <summary>
	/// Factory class responsible for creating each of the view controllers.
	/// </summary>
	public class ViewControllerFactory
	{
		/// <summary>
		/// Constructor for the ViewControllerFactory class.
		/// </summary>
		private ViewControllerFactory()
		{
			Trace.Write(eTraceLevel.DEBUG, "Starting creation of ViewControllerFactory instance");

			Trace.Write(eTraceLevel.DEBUG, "Created ViewControllerFactory instance");
		}

		/// <summary>
		/// Built once, during the class's static initialisation; its constructor only writes trace
		/// lines, so sharing one instance costs nothing.
		/// </summary>
		private static readonly ViewControllerFactory mInstance = new ViewControllerFactory();

		/// <summary>
		/// Accessor for the singleton instance of ViewControllerFactory. 
		/// </summary>
		public static ViewControllerFactory Instance
		{
			get
			{
				return mInstance;
			}
		}

		/// <summary>
		/// Create view controllers.
		/// </summary>
		/// <param name="xiType">The type of the view to create. Used to determine the type of
		/// view controller to return</param>
		public ViewControllerBase CreateController(eViewType xiType)
		{
			Trace.Write(eTraceLevel.DEBUG, "Creating new ViewController");
			// Stays null when xiType matches no case, for example eViewType.None, and that null is
			// what the caller receives.
			ViewControllerBase lViewControler = null;

			switch(xiType)
			{
				case eViewType.Timeline:
					Trace.Write(eTraceLevel.INFO, "Creating new TimelineViewController instance");
				    lViewControler = new TimelineViewController();
					break;

				case eViewType.ActionList:
					Trace.Write(eTraceLevel.INFO, "Creating new ActionListViewController instance");
					lViewControler = new ActionListViewController();
					break;
                
				case eViewType.ActionListOverTime:
					Trace.Write(eTraceLevel.INFO, "Creating new ActionListOverTimeViewController instance");
					lViewControler = new ActionListOverTimeViewController();
					break;

				// The view type and the controller class have different names here:
				// ActionListByAssignee gets the detail controller and ActionListByActivityGroup
				// gets the summary controller. The trace text names the class that is built.
				case eViewType.ActionListByAssignee:
					Trace.Write(eTraceLevel.INFO, "Creating new ActivityGroupDetailViewController instance");
					lViewControler = new ActivityGroupDetailViewController();
					break;

				case eViewType.ActionListByActivityGroup:
					Trace.Write(eTraceLevel.INFO, "Creating new ActivityGroupSummaryViewController instance");
					lViewControler = new ActivityGroupSummaryViewController();
					break;

				case eViewType.ProjectStatusReport:
					Trace.Write(eTraceLevel.INFO, "Creating new ProjectStatusReportViewController instance");
					lViewControler = new ProjectStatusReportViewController();
					break;

				case eViewType.ProjectDirection:
					Trace.Write(eTraceLevel.INFO, "Creating new ProjectDirectionViewController instance");
					lViewControler = new ProjectDirectionViewController();
					break;

				case eViewType.Contacts:
					Trace.Write(eTraceLevel.INFO, "Creating new ContactListViewController instance");
					lViewControler = new ContactListViewController();
					break;

				case eViewType.IssueLog:
					Trace.Write(eTraceLevel.INFO, "Creating new IssueLogViewController instance");
					lViewControler = new IssueLogViewController();
					break;
			}

			// Runs after every call, including ones that return null, so each controller creation
			// asks for background repagination.
			Interface.Instance.FireBackgroundRepaginateRequired();

			Trace.Write(eTraceLevel.DEBUG, "Created new ViewController");

			return lViewControler;
		}
	}
}
