using System;

using TalraBex.Commands;
using TalraBex.DataModel.UIState;
using TalraBex.Utils.Trace;
using TalraBex.ViewController;
using Trace = TalraBex.Utils.Trace.Trace;

namespace TalraBex.GUI
{
	public partial class DataScreen
	{
		/// <summary>
		/// Switches the screen to the view of the given type: the view controller manager makes
		/// that view's controller the active one, the screen follows the new controller's events
		/// instead of the old one's, and its pages are laid out and shown. Called by the view
		/// change commands, when they are done and undone.
		/// </summary>
		public void ChangeActiveView(eViewType xiViewType)
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen.ChangeActiveView()");

			ViewControllerBase lOldController = ViewControllerManager.Instance.ActiveViewController;
			if (lOldController != null)
			{
				lOldController.OnRepaginationOccurred -= new ViewControllerBase.RepaginationOccurred(ActiveViewController_RepaginationOccurred);
				lOldController.OnViewChangeRequired -= new ViewControllerBase.ViewChangeRequired(ActiveViewController_ViewChangeRequested);
				lOldController.OnPageMoveRequired -= new ViewControllerBase.PageMoveRequired(ActiveViewController_PageMoveRequired);
				lOldController.OnNameTokenChangeOccurred -= new EventHandler(ActiveViewController_NameTokenChangeOccurred);
				lOldController.OnAGLegendChange -= new EventHandler(ActiveViewController_AGLegendChanged);
			}

			ViewControllerManager.Instance.ChangeActiveViewController(xiViewType);

			ViewControllerBase lNewController = ViewControllerManager.Instance.ActiveViewController;
			if (lNewController != null)
			{
				lNewController.OnRepaginationOccurred += new ViewControllerBase.RepaginationOccurred(ActiveViewController_RepaginationOccurred);
				lNewController.OnViewChangeRequired += new ViewControllerBase.ViewChangeRequired(ActiveViewController_ViewChangeRequested);
				lNewController.OnPageMoveRequired += new ViewControllerBase.PageMoveRequired(ActiveViewController_PageMoveRequired);
				lNewController.OnNameTokenChangeOccurred += new EventHandler(ActiveViewController_NameTokenChangeOccurred);
				lNewController.OnAGLegendChange += new EventHandler(ActiveViewController_AGLegendChanged);

				SetupPanels();
			}

			this.SuspendLayout();
			DisplayView();
			this.ResumeLayout(true);

			if (OnActiveViewChanged != null)
			{
				OnActiveViewChanged(this, new EventArgs());
			}

			Trace.Write(eTraceLevel.DataScreen, "Exit : DataScreen.ChangeActiveView()");
		}
	}
}
