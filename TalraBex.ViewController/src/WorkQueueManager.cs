using System;
using DML = TalraBex.DataModel;
using DLU = TalraBex.DataModel.UIState;
using TalraBex.Utils.Trace;
using Cst = TalraBex.ConfigLibrary.CustomSettings;
using Conf = TalraBex.ConfigLibrary;
using System.Collections;
using TalraBex.DataModel.UIState;

namespace TalraBex.ViewController
{
	public class WorkQueueManager
	{
		public object SyncRoot = new object();
		private static WorkQueueManager mInstance;

		private WorkQueueManager()
		{
			Trace.Write(eTraceLevel.DEBUG, "Starting creation of WorkQueueManager instance");
			Trace.Write(eTraceLevel.DEBUG, "Created WorkQueueManager instance");
		}

		static WorkQueueManager()
		{
			Trace.Write(eTraceLevel.DEBUG, "Starting creation of WorkQueueManager instance");
			mInstance = new WorkQueueManager();
			Trace.Write(eTraceLevel.DEBUG, "Created WorkQueueManager instance");
		}

		~WorkQueueManager()
		{
			mQueueSizes = null;
		}

		/// <summary>
		/// Singleton accessor for the WorkQueueManager in the program
		/// </summary>
		public static WorkQueueManager Instance
		{
			get
			{
				Trace.Write(eTraceLevel.ALL, "Calling ViewControllerManager Instance(get)");
				return mInstance;
			}
		}

		/// <summary>
		/// Creates a new piece of page work and adds it to the queue, returns false if 
		/// we cannot create it at the current time because the queue is full.
		/// If no work is added, then the caller needs to revert back to the calling thread
		/// to create the piece of work e.g.ReadPageEntries
		/// </summary>
		/// <returns></returns>
		public bool AddPageToQueue(DML.UIState.eViewType xiView, int xiIndex)
		{
			lock (SyncRoot)
			{
				// At the limit the caller must build the page itself on its own thread.
				if (mQueueCount >= Cst.Application.PaginationQueueLimit)
				{
					return false;
				}

				// The slot is reserved inside the lock before dispatch, so concurrent callers can
				// never exceed the limit.
				mQueueCount++;
				if (mQueueSizes == null) mQueueSizes = new ArrayList();
			}
			try
			{
				ViewControllerManager.Instance.CreateVCPage(xiView, xiIndex);
				return true;
			}
			catch
			{
				// Remove from queue count
				RemovePageFromQueue();
				return false;
			}
		}

		public void RemovePageFromQueue()
		{
			lock (SyncRoot)
			{
				// Never drops below zero, so extra removals are harmless.
				if (mQueueCount > 0)
				{
					mQueueCount--;
					if (mQueueSizes == null) mQueueSizes = new ArrayList();
				}
			}
		}

		public void DumpQueueInformation()
		{
			// Only when the pagination debug level is above zero; the recorded entries are written
			// out and then discarded.
			if (Conf.Config.Instance.ReadInt(Cst.Paths.Pagination, Cst.Pagination.PaginationDebugLevel, 0) > 0)
			{
				if (mQueueSizes == null) mQueueSizes = new ArrayList();
				lock (SyncRoot)
				{
					foreach (QueueInfo lInfo in mQueueSizes)
					{
						Trace.Write(eTraceLevel.WARN, string.Format("Pagination thread count at {0}: {1}", lInfo.Time.ToLongDateString(), lInfo.Length.ToString()));
					}
					mQueueSizes.Clear();
					mQueueSizes = null;
				}
				Trace.Flush();
			}
		}

		struct QueueInfo
		{
			public QueueInfo(DateTime xiTime, int xiLength)
			{
				Time = xiTime;
				Length = xiLength;
			}
			public DateTime Time;
			public int Length;
		}

		/// <summary>
		/// The count is static while SyncRoot belongs to the instance; this is consistent only
		/// because there is a single instance.
		/// </summary>
		private static int mQueueCount = 0;
		private static ArrayList mQueueSizes = new ArrayList();
	}
}
