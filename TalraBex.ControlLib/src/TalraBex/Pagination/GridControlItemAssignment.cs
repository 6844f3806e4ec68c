using System;
using System.Reflection;
using TalraBex.Utils.Trace;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.UIState;
using TalraBex.Common;

namespace TalraBex.Pagination
{
	/// <summary>
	/// This implementation of the TimeLineControlItemAssignment class for wrapping the unbound
	/// GridControl is needed to get the Gantt Charts to repaint when values inside the data items
	/// that affect the Gantt Chart row heights change.  This is because the Gantt Chart row heights
	/// are driven by the Event Count rather than the Control dimensions which other, bound controls have.
	/// </summary>
	public class GridControlItemAssignment : ControlItemAssignment
    {
		private int mGridHeaderHeight;
		private float mHeightRatio;

		// These are type which affect the height of the Gantt Event heights, and
		// therefore must be watched because when their values change on a Data Item, we must
		// repaginate, even though no dimensions have changed.
		private PropertyInfo[] mParentEventSources = new PropertyInfo[0];

		public GridControlItemAssignment(IProjectDataObjectBaseRO xiDataItem, eViewType xiViewType, ControlState xiControlState, int xiPageNumber, bool xiAppliesToAllPages, EventHandler xiDimensionsChangedHandler, RepaginationRequired xiRepaginationRequiredHandler, ControlRefreshRequired xiControlRefreshRequiredHandler, RepaginationRequired xiControlDeletedHandler, PropertyInfo[] xiParentEventSources, int xiHeight, int xiGridHeaderHeight, float xiHeightRatio)
			: base(xiDataItem, xiViewType, xiControlState, xiPageNumber, xiAppliesToAllPages, xiDimensionsChangedHandler, xiRepaginationRequiredHandler, xiControlRefreshRequiredHandler, xiControlDeletedHandler, xiHeight)
		{
			Trace.Write(eTraceLevel.ENTRY, "Entry: GridControlItemAssignment.GridControlItemAssignment()");
			mParentEventSources = xiParentEventSources;
			mGridHeaderHeight = xiGridHeaderHeight;
			mHeightRatio = xiHeightRatio;

			// mParentEventSources is a property path. Each property is read from the previous
			// result, so [A, B] reads item.A.B. A null part-way along throws from GetValue; only a
			// null final value is skipped. The object at the end gets value-change and destroy
			// hooks through mWeakContainer.
			if (mParentEventSources != null && mParentEventSources.Length > 0 && xiDataItem != null)
			{
				object refData = xiDataItem;
				foreach (PropertyInfo refProperty in mParentEventSources) 
				{
					refData = refProperty.GetValue(refData, null);
				}
				if (refData != null && (refData is IProjectDataObjectBaseRO || refData.GetType().IsSubclassOf(typeof(IProjectDataObjectBaseRO))))
				{
					IProjectDataObjectBaseRO refInterfaceObject = (IProjectDataObjectBaseRO)refData;
					refInterfaceObject.OnValueChanged += new DataObjectBase.ValueChangedEventHandler(mWeakContainer.ValueChangedHandler);
					IProjectDataObjectBaseRO refInterfaceObject1 = (IProjectDataObjectBaseRO)refData;
					refInterfaceObject1.OnObjectDestroyed += new DataObjectBase.ObjectDestroyedEventHandler(mWeakContainer.ObjectDestroyedHandler);
				}
			}
			Trace.Write(eTraceLevel.ENTRY, "Exit: GridControlItemAssignment.GridControlItemAssignment()");
		}

		/// <summary>
		/// The DataItem has been destroyed, update our event listeners accordingly.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void DataItem_Destroyed(object sender,DataObjectDestroyedEventArgs e) 
		{
			// Remove our event hooks from the embedded property of the original data item.
			object refData = mDataItem;
			// Walks the same path from the current item. With an empty path, the data item itself
			// is the target.
			if (mParentEventSources != null)
			{
				foreach (PropertyInfo refProperty in mParentEventSources) 
				{
					refData = refProperty.GetValue(refData, null);
				}
			}
			
			if (refData != null && (refData is IProjectDataObjectBaseRO || refData.GetType().IsSubclassOf(typeof(IProjectDataObjectBaseRO))))
			{
				IProjectDataObjectBaseRO refInterfaceObject = (IProjectDataObjectBaseRO)refData;
				refInterfaceObject.OnObjectDestroyed -= mDataItemValueDestroyedHandler;
				IProjectDataObjectBaseRO refInterfaceObject1 = (IProjectDataObjectBaseRO)refData;
				refInterfaceObject1.OnValueChanged -= mDataItemValueChangedHandler;
			}
            base.DataItem_Destroyed(sender, e);
		}

		protected override void DataItem_Changed(object sender,DataObjectUpdatedEventArgs e) 
		{
			Trace.Write(eTraceLevel.ENTRY, "Entry: GridControlItemAssignment.Changed()");
			// The base handling runs first; repagination is fired afterwards.
			base.DataItem_Changed(sender,e);
			bool refRepaginationRequired = false;

			// This is a reference comparison with the wrapped item.
			if (e.OriginatingObject == DataItem)
			{
				refRepaginationRequired = true;
			}
			else if (e.OriginatingObject is Bullet)
			{
				//
				//  This allows the grid control to listen to changes in the indirect data items.
				//	
				if (e.ObjectChain.Length > 1 && e.ObjectChain[0] == DataItem)
				{
					refRepaginationRequired = true;
				}
				// This allows the grid control to listen to changes in the sub data items.
				else if (e.ObjectChain.Length > 1 && mParentEventSources != null)
				{
					// Every step of the path is compared with ObjectChain[1]. With path [A, B], a
					// match is item.A or item.A.B.
					object refCompareData = DataItem;
					foreach (PropertyInfo refProperty in mParentEventSources) 
					{
						refCompareData = refProperty.GetValue(refCompareData, null);
						if (refCompareData == e.ObjectChain[1])
						{
							refRepaginationRequired = true;
							break;
						}
					}
				}
			}
			//
			//  This allows the grid control to listen directly to its property.
			//	
			else if (mParentEventSources != null && mParentEventSources.Length > 0)
			{
				// This matches by type, not instance. Any changed object whose type equals or
				// derives from a path property's declared type triggers repagination.
				// OriginatingObject must be non-null here.
				foreach (PropertyInfo refProperty in mParentEventSources) 
				{
					
					if (refProperty.PropertyType == e.OriginatingObject.GetType() || e.OriginatingObject.GetType().IsSubclassOf(refProperty.PropertyType))
					{
						refRepaginationRequired = true;
						break;
					}
				}
			}
			// A change fires at most one repagination request.
			if (refRepaginationRequired)
			{
				FireRepaginationRequired(e);
			}
			Trace.Write(eTraceLevel.ENTRY, "Exit : GridControlItemAssignment.Changed()");
		}

		public int GridHeaderHeight
		{
			get 
			{
				Trace.Write(eTraceLevel.METHOD_ENTRY, "Get the property GridHeaderHeight");
				return mGridHeaderHeight;
			}
			set 
			{
				Trace.Write(eTraceLevel.METHOD_ENTRY, "Set the property GridHeaderHeight");
				mGridHeaderHeight = value;
			}
		}

		/// <summary>
		/// Read-only; the value is fixed by the constructor.
		/// </summary>
		public float HeightRatio
		{
			get 
			{
				Trace.Write(eTraceLevel.METHOD_ENTRY, "Get the property HeightRatio");
				return mHeightRatio;
			}
		}				
	}
}
