/*
 * Pagination assignment for an event shown in the action-list-over-time view. It passes false as
 * the base constructor's fifth argument and carries an extra height ratio. When its data item
 * changes, it runs the base handling, then always asks for repagination. It also requests a
 * control refresh for bullet text changed during find and replace.
 */
using System;

using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.UIState;
using TalraBex.ControlLib;
using TalraBex.ControlLib.Grid;
using TalraBex.ConfigLibrary;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel;
using TalraBex.Utils.Trace;
using TalraBex.Utils.DrawItems;

namespace TalraBex.Pagination
{
	/// <summary>
	/// Summary description for ActionListOverTimeControlItemAssignment.
	/// </summary>
	public class ActionListOverTimeControlItemAssignment : ControlItemAssignment
	{
		/// <summary>
		/// Stored exactly as passed in and exposed unchanged through HeightRatio.
		/// </summary>
		private float mHeightRatio;

		/// <summary>
		/// Constructor for ActionListOverTimeControlItemAssignment.
		/// </summary>
		/// <param name="xiDataItem"></param>
		/// <param name="xiViewType"></param>
		/// <param name="xiControlState"></param>
		/// <param name="xiPageNumber"></param>
		/// <param name="xiDimensionsChangedHandler"></param>
		/// <param name="xiRepaginationRequiredHandler"></param>
		/// <param name="xiControlRefreshRequiredHandler"></param>
		public ActionListOverTimeControlItemAssignment(
			IProjectDataObjectBaseRO xiDataItem,
			eViewType xiViewType,
			ControlState xiControlState,
			int xiPageNumber,
			EventHandler xiDimensionsChangedHandler,
			RepaginationRequired xiRepaginationRequiredHandler,
			ControlRefreshRequired xiControlRefreshRequiredHandler,
			RepaginationRequired xiControlDeletedHandler,
			int xiHeight,
			float xiHeightRatio
			)
			: base( xiDataItem,
			xiViewType,
			xiControlState,
			xiPageNumber,
			false,
			xiDimensionsChangedHandler,
			xiRepaginationRequiredHandler,
			xiControlRefreshRequiredHandler,
			xiControlDeletedHandler,
			xiHeight )
		{
			Trace.Write(eTraceLevel.STACK1, "Entry: ActionListOverTimeControlItemAssignment.()" );

			mHeightRatio = xiHeightRatio;

			Trace.Write(eTraceLevel.STACK1, "Exit : ActionListOverTimeControlItemAssignment.()" );
		}

		#region Properties
		public DataModel.Objects.Event Event
		{
			get
			{
				// The "as" cast yields null when the data item is not an Event, so callers must
				// allow for null.
				return DataItem as Event;
			}
		}


		public float HeightRatio
		{
			get
			{
				return mHeightRatio;
			}
		}
		#endregion

		#region Event Handling
		protected override void DataItem_Changed( object sender, DataObjectUpdatedEventArgs e )
		{
			Trace.Write(eTraceLevel.STACK1, "Entry: ActionListOverTimeControlItemAssignment.Changed()" );

			base.DataItem_Changed( sender, e );
			// Fires for every change, whatever the property, and always after the base handler has
			// run.
			FireRepaginationRequired( e );	
		
			// All three conditions must hold: the property is "Text", the originating object is a
			// Bullet, and the global find-replace flag is set. A Text change on a bullet while the
			// flag is clear causes repagination only.
			if ( e.PropertyName == "Text" && e.OriginatingObject is DataModel.Objects.Bullet
				&& DataModel.Interface.Instance.FindReplaceFlag )
			{
				// A bullet's text was changed by find and replace,
				// so refresh this item's control.
				FireControlRefreshRequired( e );
			}

			Trace.Write(eTraceLevel.STACK1, "Exit : ActionListOverTimeControlItemAssignment.Changed()" );
		}
		#endregion
	}
}
