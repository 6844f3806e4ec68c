/*
 * Registers the page header's bullets with the shared project bullet helper instead of producing
 * layout items. Paginate reads the first collection added through AddViewData and requires it to
 * be a bullet collection. It returns an empty collection, so that registration is the helper's
 * only effect.
 */
using TalraBex.Common;
using TalraBex.Common.Exceptions;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.UIState;
using TalraBex.Utils.Trace;
using TalraBex.ResizeLib;
using TalraBex.ControlLib;

using ControlItemAssignment=TalraBex.Pagination.ControlItemAssignment;

namespace TalraBex.Pagination
{
	/// <summary>
	/// Helper that registers the page header bullets with the project bullet helper.
	/// </summary>
	public class PageHeaderHelper : HelperBase
	{

		public PageHeaderHelper(ControlState xiControlState, eViewType xiView)
			:base(xiControlState, xiView)
		{
			Trace.Write(eTraceLevel.VERBOSE, "PageHeaderHelper.PageHeaderHelper() : Entry");
			Trace.Write(eTraceLevel.VERBOSE, "PageHeaderHelper.PageHeaderHelper() : Exit" );
		}

		public override FilterableCollection Paginate()
		{
			Trace.Write(eTraceLevel.VERBOSE, "PageHeaderHelper.Paginate() : Entry");

			FilterableCollection lControlItems = new FilterableCollection();

			// AddViewData must run first: with no view data, indexing mData[0] throws an
			// ArgumentOutOfRangeException instead of reaching the ControllerException below.
			if (mData == null || !(mData[0] is IBulletCollectionRO))
				throw new ControllerException(eExceptionSeverity.WARNING, "PageHeaderHelper.Paginate() : Control Item Assignment type mismatch");

			BulletHelper.ProjectBulletHelper.AddRange(mData[0] as IBulletCollectionRO);

			Trace.Write(eTraceLevel.VERBOSE, "PageHeaderHelper.Paginate() : Exit");
			return lControlItems;
		}
	}
}
