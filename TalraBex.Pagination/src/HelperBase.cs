using System;
using System.Collections;
using System.Drawing;

using TalraBex.Common;
using TalraBex.Common.Exceptions;
using TalraBex.DataModel;
using TalraBex.DataModel.UIState;
using TalraBex.ResizeLib;
using TalraBex.Utils.Trace;

namespace TalraBex.Pagination
{
	/// <summary>
	/// Base class for paginating an individual UIState
	/// </summary>
	public abstract class HelperBase
	{
		/// <summary>
		/// Layout state the helper paginates; subclasses cast it to their own control state type
		/// and fail with a null reference if it is another type.
		/// </summary>
		protected ControlState mControlState;
		protected eViewType mView;
		/// <summary>
		/// Data collections added in order; GetViewData and the subclasses only ever read the first
		/// entry.
		/// </summary>
		protected ArrayList mData;

		protected ControlItemAssignment.ControlRefreshRequired mControlRefreshRequiredHandler;
		protected EventHandler mDimensionsChangedHandler = null;
		protected ControlItemAssignment.RepaginationRequired mRepaginationRequiredHandler = null;
		protected ControlItemAssignment.RepaginationRequired mControlDeletedHandler;

		/// <summary>
		/// Both dimensions start at 1 so a helper that never paginates still reports a one-page
		/// view.
		/// </summary>
		protected int mViewWidth = 1;
		protected int mViewHeight = 1;

		public HelperBase(ControlState xiControlState, eViewType xiView)
		{
			Trace.Write(eTraceLevel.VERBOSE, "HelperBase.HelperBase() : Entry");
			mControlState = xiControlState;
			mView = xiView;
			mData = new ArrayList();
			Trace.Write(eTraceLevel.VERBOSE, "HelperBase.HelperBase() : Exit");
		}

		public abstract FilterableCollection Paginate();

		public void AddViewData(ITalraBexCollectionBaseRO xiData)
		{
			Trace.Write(eTraceLevel.VERBOSE, "HelperBase.AddViewData() : Entry");
			mData.Add(xiData);
			Trace.Write(eTraceLevel.VERBOSE, "HelperBase.AddViewData() : Exit");
		}

		public void ClearViewData()
		{
			mData.Clear();
		}

		/// <summary>
		/// Throws ArgumentOutOfRangeException when no data has been added, and returns null when
		/// the first entry is not the expected collection type.
		/// </summary>
		public ITalraBexCollectionBaseRO GetViewData()
		{
			return mData[0] as ITalraBexCollectionBaseRO;
		}

		/// <summary>
		/// Attempts to assign the given EventHandler as the one that will be hooked to
		/// the DimensionsChanged events of each child object of the current UIState.
		/// </summary>
		public EventHandler DimensionsChangedHandler
		{
			set
			{
				mDimensionsChangedHandler = value;
			}
			get 
			{
				return mDimensionsChangedHandler;
			}
		}

		/// <summary>
		/// Attempts to assign the given EventHandler as the one that will be called by repaginating a individual UIState.
		/// </summary>
		public ControlItemAssignment.RepaginationRequired RepaginationRequiredHandler
		{
			set
			{
				mRepaginationRequiredHandler = value;
			}
			get 
			{
				return mRepaginationRequiredHandler;
			}
		}

		/// <summary>
		/// Attempts to assign the given EventHandler as the one that will be called to refresh hooked-up but not repaginated sub-controls.
		/// </summary>
		public ControlItemAssignment.ControlRefreshRequired ControlRefreshRequiredHandler
		{
			set
			{
				mControlRefreshRequiredHandler = value;
			}
			get 
			{
				return mControlRefreshRequiredHandler;
			}
		}

		/// <summary>
		/// Attempts to assign the given EventHandler as the one that will be called when a control is deleted.
		/// </summary>
		public ControlItemAssignment.RepaginationRequired ControlDeletedHandler
		{
			set
			{
				mControlDeletedHandler = value;
			}
			get 
			{
				return mControlDeletedHandler;
			}
		}

		/// <summary>
		/// Returns the width of a presentation view to which the helper is about to paginate 
		/// </summary>
		public int ViewWidth
		{
			get 
			{
				return mViewWidth;
			}
		}

		/// <summary>
		/// Returns the height of a presentation view to which the helper is about to paginate 
		/// </summary>
		public int ViewHeight
		{
			get 
			{
				return mViewHeight;
			}
		}

		/// <summary>
		/// Common definition for label height
		/// </summary>
		public static int LabelHeight
		{
			// Recomputed on every read, so each call builds and disposes a Font.
			get
			{
				// Without a current project there is no font to measure, so the label takes no
				// height.
				if (Interface.Instance.CurrentProject != null)
				{
					string lProjectFontName = Interface.Instance.CurrentProject.ProjectFontName;
					float lFontSize = 12;
					using (Font f = new Font(lProjectFontName, lFontSize,
								 FontHelper.Style(lProjectFontName, FontStyle.Bold)))
					{
						// Twelve-point bold project font scaled by 1.9, e.g. a font measuring 12
						// points gives (int)22.8 = 22.
						return (int)(ResizeManager.GetFontSizeInPoints(f, true) * 1.9f);
					}
				}
				else
					return 0;
			}
		}

		
	}
}
