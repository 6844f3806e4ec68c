/*
 * Binds one read-only data item to a control on a page and turns the item's change and destroy
 * notifications into pagination events for whoever created the assignment. The constructor
 * subscribes to the item's events through a WeakCIAContainer, so the data item holds only a weak
 * link back to this object. Each notification is passed on to DataItem_Changed, which marks the
 * assignment dirty, or to DataItem_Destroyed, which raises OnRepaginationRequired. The Fire
 * methods wrap the data-model argument in RepaginationRequiredEventArgs or
 * RefreshRequiredEventArgs, which sort it into create, update or delete. Assignments sort by page
 * number and count as equal when data item, page, control type and height all match.
 */
using System;

using TalraBex.DataModel.UIState;

using TalraBex.Utils.Trace;

namespace TalraBex.Pagination
{
    /// <summary>
    /// Assigns a single data item to a control for a given page
    /// </summary>
    public class ControlItemAssignment : IComparable
    {
        #region Delegates
        public delegate void DimensionsChanged(object sender, System.EventArgs e);
        public delegate void RepaginationRequired(object sender, RepaginationRequiredEventArgs e);
        public delegate void ControlRefreshRequired(object sender, RefreshRequiredEventArgs e);
        /// <summary>
        /// Control deletion reuses RepaginationRequiredEventArgs, so subscribers get the same
        /// cause, property and object as for a repagination request.
        /// </summary>
        public delegate void ControlDeleted(object sender, RepaginationRequiredEventArgs e);
        #endregion Delegates

        #region RepaginationRequiredEventArgs
        /// <summary>
        /// Maps a data-model event argument to a cause, the changed property name (updates only)
        /// and the object concerned.
        /// </summary>
        public class RepaginationRequiredEventArgs : System.EventArgs
        {
            public enum eRepaginationCause
            {
                Create,
                Update,
                Delete
            }

            private eRepaginationCause mRepaginationCause;
            private string mUpdatedProperty;
            private TalraBex.DataModel.DataObjectBase mAffectedObject;

            /// <summary>
            /// Only the three data-model argument types are recognised; anything else leaves Cause
            /// at its default Create, with UpdatedProperty and AffectedObject null.
            /// </summary>
            public RepaginationRequiredEventArgs(System.EventArgs xiArgs)
            {
                if (xiArgs is DataModel.DataObjectUpdatedEventArgs)
                {
                    mRepaginationCause = eRepaginationCause.Update;
                    mUpdatedProperty = ((DataModel.DataObjectUpdatedEventArgs)xiArgs).PropertyName;
                    mAffectedObject = ((DataModel.DataObjectUpdatedEventArgs)xiArgs).OriginatingObject;
                }
                else if (xiArgs is DataModel.DataObjectDestroyedEventArgs)
                {
                    mRepaginationCause = eRepaginationCause.Delete;
                    // Create and delete carry no property name, so an empty string is stored
                    // instead of null.
                    mUpdatedProperty = "";
                    mAffectedObject = ((DataModel.DataObjectDestroyedEventArgs)xiArgs).DestroyedObject;
                }
                else if (xiArgs is DataModel.DataObjectCreatedEventArgs)
                {
                    mRepaginationCause = eRepaginationCause.Create;
                    mUpdatedProperty = "";
                    mAffectedObject = ((DataModel.DataObjectCreatedEventArgs)xiArgs).CreatedObject;
                }

            }

            public eRepaginationCause Cause
            {
                get
                {
                    return mRepaginationCause;
                }
            }

            public string UpdatedProperty
            {
                get
                {
                    return mUpdatedProperty;
                }
            }

            public TalraBex.DataModel.DataObjectBase AffectedObject
            {
                get
                {
                    return mAffectedObject;
                }
            }

        }
        #endregion RepaginationRequiredEventArgs

        #region RefreshRequiredEventArgs
        /// <summary>
        /// Lets requests and subscribers know what caused the repagination
        /// </summary>
        public class RefreshRequiredEventArgs : System.EventArgs
        {
            /// <summary>
            /// This enum is a separate type from RepaginationRequiredEventArgs.eRepaginationCause,
            /// so values from the two cannot be compared or assigned directly even though the names
            /// match.
            /// </summary>
            public enum eRepaginationCause
            {
                Create,
                Update,
                Delete
            }

            private eRepaginationCause mRepaginationCause;
            private string mUpdatedProperty;
            private TalraBex.DataModel.DataObjectBase mAffectedObject;


            /// <summary>
            /// Same mapping as RepaginationRequiredEventArgs: updates keep the property name, and
            /// unrecognised argument types leave the defaults.
            /// </summary>
            public RefreshRequiredEventArgs(System.EventArgs xiArgs)
            {
                if (xiArgs is DataModel.DataObjectUpdatedEventArgs)
                {
                    mRepaginationCause = eRepaginationCause.Update;
                    mUpdatedProperty = ((DataModel.DataObjectUpdatedEventArgs)xiArgs).PropertyName;
                    mAffectedObject = ((DataModel.DataObjectUpdatedEventArgs)xiArgs).OriginatingObject;
                }
                else if (xiArgs is DataModel.DataObjectDestroyedEventArgs)
                {
                    mRepaginationCause = eRepaginationCause.Delete;
                    mUpdatedProperty = "";
                    mAffectedObject = ((DataModel.DataObjectDestroyedEventArgs)xiArgs).DestroyedObject;
                }
                else if (xiArgs is DataModel.DataObjectCreatedEventArgs)
                {
                    mRepaginationCause = eRepaginationCause.Create;
                    mUpdatedProperty = "";
                    mAffectedObject = ((DataModel.DataObjectCreatedEventArgs)xiArgs).CreatedObject;
                }



            }

            public eRepaginationCause Cause
            {
                get
                {
                    return mRepaginationCause;
                }
            }

            public string UpdatedProperty
            {
                get
                {
                    return mUpdatedProperty;
                }
            }

            public TalraBex.DataModel.DataObjectBase AffectedObject
            {
                get
                {
                    return mAffectedObject;
                }
            }
        }
        #endregion RefreshRequiredEventArgs



        /// <summary>
        /// The dimensions handler is a plain EventHandler and the deleted handler is typed as
        /// RepaginationRequired; both are wrapped into this class's own delegate types before they
        /// are subscribed.
        /// </summary>
        public ControlItemAssignment(DataModel.IProjectDataObjectBaseRO xiDataItem, eViewType xiViewType, ControlState xiControlState,
            int xiPageNumber, bool xiAppliesToAllPages,
            System.EventHandler xiDimensionsChangedHandler, RepaginationRequired xiRepaginationRequiredHandler, ControlRefreshRequired xiControlRefreshRequiredHandler, RepaginationRequired xiControlDeletedHandler,
            int xiHeight)
        {
            Trace.Write(eTraceLevel.INFORMATION, "Entry: ControlItemAssignment");

            mDataItem = xiDataItem;
            mViewType = xiViewType;
            mControlState = xiControlState;
            mPageNumber = xiPageNumber;
            mAppliesToAllPages = xiAppliesToAllPages;

            mHeight = xiHeight;

            // The weak container must exist before the data item's events are hooked, because
            // those subscriptions target the container's methods and not this object.
            mWeakContainer = new WeakCIAContainer(this);

            // Subscribing through the container means the data item's event lists do not keep this
            // assignment alive.
            mDataItem.OnValueChanged += mWeakContainer.ValueChangedHandler;
            mDataItem.OnObjectDestroyed += mWeakContainer.ObjectDestroyedHandler;

            // Any handler passed as null is skipped, so the matching event stays empty until
            // someone subscribes to it later.
            if (xiDimensionsChangedHandler != null)
            {
                OnDimensionsChanged += new DimensionsChanged(xiDimensionsChangedHandler);
            }

            if (xiRepaginationRequiredHandler != null)
            {
                OnRepaginationRequired += new RepaginationRequired(xiRepaginationRequiredHandler);
            }

            if (xiControlRefreshRequiredHandler != null)
            {
                OnControlRefreshRequired += new ControlRefreshRequired(xiControlRefreshRequiredHandler);
            }

            if (xiControlDeletedHandler != null)
            {
                OnControlDeleted += new ControlDeleted(xiControlDeletedHandler);
            }

            Trace.Write(eTraceLevel.INFORMATION, "Exit:  ControlItemAssignment");
        }

        /// <summary>
        /// Clearing the weak target stops forwarding at once, but the container stays subscribed
        /// until the data item next raises each event; at that point it detaches itself.
        /// </summary>
        public virtual void ClearHandlers()
        {
            mWeakContainer.Target = null;
        }

        /// <summary>
        /// Handler which is called when a contained item is changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void DataItem_Changed(object sender, TalraBex.DataModel.DataObjectUpdatedEventArgs e)
        {
            Trace.Write(eTraceLevel.INFORMATION, "Entry: ControlItemAssignment.DataItem_Changed()");

            // Any property change marks the assignment dirty; only the Dirty setter clears the
            // flag again.
            mDirty = true;

            Trace.Write(eTraceLevel.INFORMATION, "Exit: ControlItemAssignment.DataItem_Changed()");
        }

        /// <summary>
        /// Handler to call if the DataItem is destroyed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void DataItem_Destroyed(object sender, TalraBex.DataModel.DataObjectDestroyedEventArgs e)
        {
            mDataItem.OnObjectDestroyed -= mDataItemValueDestroyedHandler;
            mDataItem.OnValueChanged -= mDataItemValueChangedHandler;

            // The destroy argument is passed through, so subscribers receive a
            // RepaginationRequiredEventArgs with Cause Delete and the destroyed object.
            FireRepaginationRequired(e);
        }

        protected void FireRepaginationRequired(System.EventArgs xiArgs)
        {
            // The null check skips raising the event when no handler is subscribed, which would
            // otherwise throw.
            if (OnRepaginationRequired != null)
            {
                OnRepaginationRequired(this, new RepaginationRequiredEventArgs(xiArgs));
            }
        }

        protected void FireControlDeleted(System.EventArgs xiArgs)
        {
            if (OnControlDeleted != null)
            {
                OnControlDeleted(this, new RepaginationRequiredEventArgs(xiArgs));
            }
        }

        protected void FireDimensionsChanged()
        {
            if (OnDimensionsChanged != null)
            {
                OnDimensionsChanged(this, new EventArgs());
            }
        }

        protected void FireControlRefreshRequired(System.EventArgs xiArgs)
        {
            if (OnControlRefreshRequired != null)
            {
                OnControlRefreshRequired(this, new RefreshRequiredEventArgs(xiArgs));
            }
        }

        public int Height
        {
            set 
            {
                Trace.Write(eTraceLevel.VERBOSE, "Set the property Height");

                mHeight = value; 
            }
            get 
            {
                Trace.Write(eTraceLevel.DEBUG, "Get the property Height");

                return mHeight; 
            }
        }

        #region Properties
        public int PageNumber
        {
            get { return mPageNumber; }
        }

        public TalraBex.DataModel.UIState.eViewType ViewType
        {
            get { return mViewType; }
        }

        /// <summary>
        /// Read from the control state given to the constructor, so that state must not be null.
        /// </summary>
        public TalraBex.DataModel.UIState.eControlType ControlType
        {
            get { return mControlState.ControlType; }
        }

        public bool AppliesToAllPages
        {
            get { return mAppliesToAllPages; }
        }

        public TalraBex.DataModel.IProjectDataObjectBaseRO DataItem
        {
            get { return mDataItem; }
        }

        public bool Dirty
        {
            get
            {
                return mDirty;
            }
            set { mDirty = value; }
        }

        #endregion Properties

        #region Events
        public event DimensionsChanged OnDimensionsChanged;
        public event RepaginationRequired OnRepaginationRequired;
        public event ControlRefreshRequired OnControlRefreshRequired;
        public event ControlDeleted OnControlDeleted;
        #endregion Events

        #region IComparable Members
        /// <summary>
        /// Orders by page number only, so assignments on the same page compare as 0 whatever their
        /// data item; null or any other type throws ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is ControlItemAssignment)
            {
                ControlItemAssignment nc = (ControlItemAssignment)obj;

                return mPageNumber.CompareTo(nc.mPageNumber);
            }

            throw new ArgumentException("Object is not a ControlItemAssignment");
        }

        #endregion

        #region Protected atts
        protected DataModel.IProjectDataObjectBaseRO mDataItem;
        protected eViewType mViewType;
        protected ControlState mControlState;
        protected int mPageNumber;
        protected bool mAppliesToAllPages;
        protected int mHeight;
        protected bool mDirty;

        protected DataModel.DataObjectBase.ValueChangedEventHandler mDataItemValueChangedHandler;
        protected DataModel.DataObjectBase.ObjectDestroyedEventHandler mDataItemValueDestroyedHandler;

        protected WeakCIAContainer mWeakContainer;
        #endregion Protected atts

        #region Overrides
        /// <summary>
        /// The runtime types must match exactly, so a derived assignment never equals a base one.
        /// The data item is compared by reference, and height is part of equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool blnEq = false;

            if (obj != null && obj.GetType() == this.GetType())
            {
                ControlItemAssignment nc = obj as ControlItemAssignment;

                if (nc != null && nc.mDataItem == mDataItem && nc.PageNumber == this.PageNumber 
                    && nc.ControlType == this.ControlType && nc.Height == this.Height)
                {
                    blnEq = true;
                }
            }

            return blnEq;
        }

        public override int GetHashCode()
        {
            // Shift binds tighter than XOR, so this is pageHash ^ (itemHash << 1); for example,
            // page 2 with item hash 3 gives 2 ^ 6 = 4. Height and control type are left out, which
            // keeps equal objects on equal hashes.
            return mPageNumber.GetHashCode() ^ mDataItem.GetHashCode() << 1;
        }

        public override string ToString()
        {
            return mPageNumber.ToString() + " : " + mDataItem.ToString();
        }
        #endregion

        #region WeakContainer
        /// <summary>
        /// Holds the assignment through a WeakReference and is the object actually subscribed to
        /// the data item's events, forwarding them while the target is alive.
        /// </summary>
        protected class WeakCIAContainer : WeakReference
        {
            public WeakCIAContainer(ControlItemAssignment xiTarget)
                : base(xiTarget)
            {
            }
            
            public void ValueChangedHandler(object sender, TalraBex.DataModel.DataObjectUpdatedEventArgs e)
            {
                Trace.Write(eTraceLevel.INFORMATION, "Entry: WeakCIAContainer.ValueChangedHandler");
                
                // Target is null once the assignment has been collected or ClearHandlers has run.
                ControlItemAssignment cia = this.Target as ControlItemAssignment;

                if (cia != null)
                {
                    cia.DataItem_Changed(sender, e);
                }
                else
                {
                    // With no live target, the handler removes itself from the sender; this only
                    // works when the sender is a DataObjectBase.
                    TalraBex.DataModel.DataObjectBase dbase = sender as TalraBex.DataModel.DataObjectBase;

                    if (dbase != null)
                    {
                        // A new delegate on the same instance and method compares equal to the
                        // subscribed one, so this removes the existing subscription.
                        dbase.OnValueChanged -= new DataModel.DataObjectBase.ValueChangedEventHandler(ValueChangedHandler);

                        Trace.Write(eTraceLevel.VERBOSE, "Removed dead Changed handler in WeakCIAContainer");
                    }
                }
            }

            public void ObjectDestroyedHandler(object sender, TalraBex.DataModel.DataObjectDestroyedEventArgs e)
            {
                Trace.Write(eTraceLevel.INFORMATION, "Entry: WeakCIAContainer.ObjectDestroyedHandler");
                
                ControlItemAssignment cia = this.Target as ControlItemAssignment;

                if (cia != null)
                {
                    // Forwarding goes to the protected virtual handler, so a subclass override of
                    // DataItem_Destroyed is what runs.
                    cia.DataItem_Destroyed(sender, e);
                }
                else
                {
                    TalraBex.DataModel.DataObjectBase dbase = sender as TalraBex.DataModel.DataObjectBase;

                    if (dbase != null)
                    {
                        // Detaches in the same way as the change handler, so a dead container
                        // stops receiving destroy events from this sender.
                        dbase.OnObjectDestroyed -= new DataModel.DataObjectBase.ObjectDestroyedEventHandler(ObjectDestroyedHandler);

                        Trace.Write(eTraceLevel.VERBOSE, "Removed dead Destroy handler in WeakCIAContainer");
                    }
                }

            }

        }
        #endregion WeakContainer

    }

}
