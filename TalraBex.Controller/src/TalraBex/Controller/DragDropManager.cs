using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using TalraBex.DataModel;
using TalraBex.Utils.Trace;
using Trace = TalraBex.Utils.Trace;

namespace TalraBex.Controller
{
	/// <summary>
	/// Summary description for DragDropManager.
	/// </summary>
	public class DragDropManager
	{
        /// <summary>
        /// Static x'tor, creates the single instance
        /// </summary>
		static DragDropManager()
		{
            // Built eagerly by the type initialiser, so Instance is never null and every view
            // shares one drag state.
            mInstance = new DragDropManager();
        }

		private static DragDropManager mInstance;
		private DataModel.IProjectDataObjectBaseRO mMainDragObject;
		private Hashtable mTimelineRowIndexData;
		private Hashtable mTimelineRowDeltaData;
		/// <summary>
		/// MinValue marks that no timeline drag is active; EndDrag restores it.
		/// </summary>
		private DateTime mTimelineDragDate = DateTime.MinValue;

        private DragDropManager()
        {
            Trace.Trace.Write(eTraceLevel.eEntrance, "private DragDropManager()");
            Trace.Trace.Write(eTraceLevel.eEntrance, "private DragDropManager()");
        }

		public static DragDropManager Instance
		{
			get
			{
                return mInstance;
			}
		}

        /// <summary>
        /// The data table as gathered from the source. Only used for being passed to the target on drop
        /// </summary>
		public Hashtable TimelineRowDeltaData
		{
			get
			{
                Trace.Trace.Write(eTraceLevel.eMethodAccessors, "public Hashtable TimelineRowDeltaData");
                return mTimelineRowDeltaData;
			}
		}

        /// <summary>
        /// The start date of the drag
        /// </summary>
		public DateTime TimelineDragDate
		{
			get
			{
                Trace.Trace.Write(eTraceLevel.eMethodAccessors, "public DateTime TimelineDragDate");
                return mTimelineDragDate;
			}
		}

        /// <summary>
        /// The row index data of the timeline fragment being dragged.   Only used for being passed to the target on drop
        /// </summary>
		public Hashtable TimelineRowIndexData
		{
			get
			{
                Trace.Trace.Write(eTraceLevel.eMethodAccessors, "public Hashtable TimelineRowIndexData");
                return mTimelineRowIndexData;
			}
		}

        /// <summary>
        /// The main timeline element being dragged
        /// </summary>
		public DataModel.IProjectDataObjectBaseRO MainDragObject
		{
			get
			{
                Trace.Trace.Write(eTraceLevel.eMethodAccessors, "public DataModel.TimelineElement MainDragObject");
                return mMainDragObject;
			}
		}

        private Control mDragSource;
		private Control mDragTarget;
		PointF mDragStartPosition;

        /// <summary>
        /// The source of the drag
        /// </summary>
		public Control DragSource
		{
			get
			{
				return mDragSource;
			}
		}

        /// <summary>
        /// The target of the drag
        /// </summary>
		public Control DragTarget
		{
			get
			{
				return mDragTarget;
			}
            set { mDragTarget = value; }
        }

        /// <summary>
        /// The start position of the drag
        /// </summary>
		public PointF DragStartPosition
		{
			get
			{
				return mDragStartPosition;
			}
		}

        public delegate void DragDropCompleteHandler(object sender, DragDropCompleteEventArgs e);

		public event DragDropCompleteHandler OnDragDropComplete;


		public void BeginDrag(Control xiDragSource, PointF xiDragStartPosition, IProjectDataObjectBaseRO[] xiDragContents)
		{
            Trace.Trace.Write(eTraceLevel.eEntrance, global::_garrovel_EncryptedStringManager.GetString(111));

            mDragSource = xiDragSource;
			mDragStartPosition = xiDragStartPosition;
			// The target starts as the source so EndDrag still repaints something if no other view
			// claims the drop.
			mInstance.DragTarget = xiDragSource;
			ApplicationStateManager.Instance.ChangeToDragMode();
			Cursor.Current = ApplicationStateManager.Instance.ActiveCursor;

			// the drags will not be straight drags to a target, they must be auto scroll enabled
			// the source will start an event timer
			mCheckScrollDragTimer = new Timer();
			// Fires every 500 ms while the drag runs so the source can scroll when the pointer
			// nears its edge.
			mCheckScrollDragTimer.Interval = 500;
			mCheckScrollDragTimer.Tick += new EventHandler(DragInProgress);
			mCheckScrollDragTimer.Start();
			// DoDragDrop blocks until the drop or cancel, so the completion event below fires only
			// after the drag has finished either way.
			xiDragSource.DoDragDrop(xiDragContents, DragDropEffects.All);


			// Raised after every drag, dropped or cancelled, and never from EndDrag.
			if (OnDragDropComplete != null)
			{
				OnDragDropComplete(this, new DragDropCompleteEventArgs());
			}
            
			Trace.Trace.Write(eTraceLevel.eEntrance, global::_garrovel_EncryptedStringManager.GetString(112));
		}

		public void BeginDragTimeline(Control xiDragSource, PointF xiDragStartPosition, IProjectDataObjectBaseRO[] xiDragContents, IProjectDataObjectBaseRO xiMainDragObject, Hashtable xiTimelineRowIndexData, Hashtable xiTimelineRowDeltaData, DateTime xiDragDate)
		{
			Trace.Trace.Write(eTraceLevel.eEntrance, global::_garrovel_EncryptedStringManager.GetString(113));

			// Timeline data must be stored before BeginDrag, because the target reads it through
			// the properties during DoDragDrop.
			mMainDragObject = xiMainDragObject;
			mTimelineRowDeltaData = xiTimelineRowDeltaData;
			mTimelineRowIndexData = xiTimelineRowIndexData;
			mTimelineDragDate = xiDragDate;
			BeginDrag(xiDragSource, xiDragStartPosition, xiDragContents);
			Trace.Trace.Write(eTraceLevel.eEntrance, global::_garrovel_EncryptedStringManager.GetString(114));
		}

        /// <summary>
        /// The source has control here for a short time to enable the continuation of scroll events.
        /// This doesn't seem ideal but I can't see a better way to do this.
        /// </summary>
		public void DragInProgress(Object sender, EventArgs e)
		{
            Trace.Trace.Write(eTraceLevel.eEntrance, global::_garrovel_EncryptedStringManager.GetString(115));
			// Raised with the timer as sender; throws NullReferenceException if no listener is
			// attached, since there is no null check.
			DragDropInProgress(sender, e);
			Trace.Trace.Write(eTraceLevel.eEntrance, global::_garrovel_EncryptedStringManager.GetString(116));
		}

        /// <summary>
        /// Ends the drag event
        /// </summary>
		public void EndDrag()
        {
            Trace.Trace.Write(eTraceLevel.eEntrance, global::_garrovel_EncryptedStringManager.GetString(117));

            // Both views are repainted before the references are cleared so drag feedback is
            // removed from each.
            if (mDragSource != null)
			{
				mDragSource.Invalidate();
			}
			if (mDragTarget != null)
			{
				mDragTarget.Invalidate();
			}
			// Reset all drag state so a later plain BeginDrag never sees stale timeline data from
			// an earlier drag.
			mDragSource = null;
			mDragTarget = null;
			mDragStartPosition = PointF.Empty;;
			mTimelineRowDeltaData = null;
			mTimelineRowIndexData = null;
			mMainDragObject = null;
			mTimelineDragDate = DateTime.MinValue;
			ApplicationStateManager.Instance.ChangeToNormalMode();
			// Stopping the timer ends the scroll ticks; the null check lets EndDrag run twice or
			// without a drag.
			if (mCheckScrollDragTimer != null)
			{
				mCheckScrollDragTimer.Stop();
				mCheckScrollDragTimer = null;
			}
			// Unlike OnDragDropComplete this has no null check, so EndDrag throws if no listener
			// is attached.
			DragDropEnded(null, null);
			Trace.Trace.Write(eTraceLevel.eEntrance, global::_garrovel_EncryptedStringManager.GetString(118));
		}

		private Timer mCheckScrollDragTimer;

		// The source of the drag will generate these events
		// They allow us to force the source to scroll when a drag event nears the edge of its boundary
		public event EventHandler DragDropInProgress;
		public event EventHandler DragDropEnded;
	}
}
