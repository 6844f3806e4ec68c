/*
 * Registers a project direction's bullets with the shared project bullet helper and exposes the
 * control state's page count as ViewHeight. The count is read once at construction, when the state
 * has the expected type, and again on every Paginate. Paginate returns an empty collection, so it
 * adds no layout items of its own.
 */
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;

using TalraBex.Common;
using TalraBex.Common.Exceptions;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Collections;
using TalraBex.DataModel.UIState;
using TalraBex.Utils.Trace;
using TalraBex.ResizeLib;
using TalraBex.ControlLib;
using TalraBex.ControlLib.Grid;

using ControlItemAssignment=TalraBex.Pagination.ControlItemAssignment;

namespace TalraBex.Pagination
{
	public class ProjectDirectionHelper : HelperBase
	{
		public ProjectDirectionHelper(ControlState xiControlState, eViewType xiView)
			:base(xiControlState, xiView)
		{
			Trace.Write(eTraceLevel.VERBOSE, "ProjectDirectionHelper.ProjectDirectionHelper() : Entry");

			ProjectDirectionControlState lControlState = xiControlState as ProjectDirectionControlState;

			// For any other state type, mViewHeight keeps the base default of 1.
			if (lControlState != null)
				mViewHeight = lControlState.NumberOfPages();

			Trace.Write(eTraceLevel.VERBOSE, "ProjectDirectionHelper.ProjectDirectionHelper() : Exit");
		}

		//---------------------
		// INTERFACE METHODS  |
		//---------------------
		public override FilterableCollection Paginate()
		{
			Trace.Write(eTraceLevel.VERBOSE, "ProjectDirectionHelper.ProjectDirectionHelper() : Entry");

			FilterableCollection lCIAs = new FilterableCollection();

			// Uses the first collection added through AddViewData, so AddViewData must have run
			// before this call.
			BulletHelper.ProjectBulletHelper.AddRange(mData[0] as IBulletCollectionRO);

			ProjectDirectionControlState lControlState = mControlState as ProjectDirectionControlState;
			// Unlike in the constructor, the as-cast result is dereferenced directly, so
			// mControlState must be a ProjectDirectionControlState here.
			mViewHeight = lControlState.NumberOfPages();

			Trace.Write(eTraceLevel.VERBOSE, "ProjectDirectionHelper.ProjectDirectionHelper() : Exit");
			return lCIAs;
		}
	}
}
