using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using TalraBex.PageControlLib;
using TalraBex.Utils.Trace;

namespace TalraBex.ViewController
{
	/// <summary>
	/// Draws the bitmap buffers of queued page controls on a background thread, the page the
	/// user is looking at first, so that the tiled page panel has them ready. The drawing itself
	/// runs on the thread that owns the dependent controls (the data screen's scroll bars).
	/// </summary>
	public class PageControlBitmapManager
	{
		private static readonly PageControlBitmapManager mInstance = new PageControlBitmapManager();

		private readonly object mSyncRoot = new object();
		private readonly List<PageControlBase> mPriorityPageControls = new List<PageControlBase>();
		private readonly List<Control> mDependentControls = new List<Control>();
		private Thread mWorker;
		private bool mStop;
		private bool mPaused;

		/// <summary>
		/// Raised whenever the number of page controls waiting to be drawn changes.
		/// </summary>
		public event EventHandler OnPriorityQueuedPageControlsChanged;

		private PageControlBitmapManager()
		{
		}

		public static PageControlBitmapManager Instance
		{
			get
			{
				return mInstance;
			}
		}

		/// <summary>
		/// The number of page controls still waiting to be drawn.
		/// </summary>
		public uint PriorityPageControlsToRender
		{
			get
			{
				lock (mSyncRoot)
				{
					return (uint)mPriorityPageControls.Count;
				}
			}
		}

		public bool IsActive()
		{
			return mWorker != null && mWorker.IsAlive;
		}

		/// <summary>
		/// Starts the background thread that draws the queued page controls.
		/// </summary>
		public void StartManagerAsync()
		{
			lock (mSyncRoot)
			{
				if (IsActive())
				{
					return;
				}

				mStop = false;
				mWorker = new Thread(new ThreadStart(DoWork));
				mWorker.IsBackground = true;
				mWorker.Name = "PageControlBitmapManager";
				mWorker.Start();
			}
		}

		/// <summary>
		/// Ends the background thread; the queue is kept.
		/// </summary>
		public void StopManager()
		{
			Thread lWorker;
			lock (mSyncRoot)
			{
				mStop = true;
				lWorker = mWorker;
				mWorker = null;
				Monitor.PulseAll(mSyncRoot);
			}

			if (lWorker != null && lWorker != Thread.CurrentThread)
			{
				lWorker.Join(1000);
			}
		}

		public void Pause()
		{
			lock (mSyncRoot)
			{
				mPaused = true;
			}
		}

		public void Resume()
		{
			lock (mSyncRoot)
			{
				mPaused = false;
				Monitor.PulseAll(mSyncRoot);
			}
		}

		/// <summary>
		/// Empties the queue.
		/// </summary>
		public void Clear()
		{
			lock (mSyncRoot)
			{
				mPriorityPageControls.Clear();
			}

			FirePriorityQueuedPageControlsChanged();
		}

		/// <summary>
		/// Puts the page control at the head of the queue, so that it is drawn next.
		/// </summary>
		public void AddPageControlHighPriority(PageControlBase xiPageControl)
		{
			if (xiPageControl == null)
			{
				return;
			}

			lock (mSyncRoot)
			{
				mPriorityPageControls.Remove(xiPageControl);
				mPriorityPageControls.Insert(0, xiPageControl);
				Monitor.PulseAll(mSyncRoot);
			}

			FirePriorityQueuedPageControlsChanged();
		}

		/// <summary>
		/// Registers a control whose thread draws the page controls.
		/// </summary>
		public void AddDependentControl(Control xiControl)
		{
			lock (mSyncRoot)
			{
				if (xiControl != null && !mDependentControls.Contains(xiControl))
				{
					mDependentControls.Add(xiControl);
				}
			}
		}

		private void DoWork()
		{
			while (true)
			{
				PageControlBase lPageControl;
				lock (mSyncRoot)
				{
					while (!mStop && (mPaused || mPriorityPageControls.Count == 0))
					{
						Monitor.Wait(mSyncRoot);
					}

					if (mStop)
					{
						return;
					}

					lPageControl = mPriorityPageControls[0];
					mPriorityPageControls.RemoveAt(0);
				}

				try
				{
					DrawPageControl(lPageControl);
				}
				catch (Exception e)
				{
					Trace.Write(eTraceLevel.Error, "PageControlBitmapManager: " + e.Message);
				}

				FirePriorityQueuedPageControlsChanged();
			}
		}

		private void DrawPageControl(PageControlBase xiPageControl)
		{
			if (xiPageControl.IsDisposed)
			{
				return;
			}

			Control lOwner = null;
			lock (mSyncRoot)
			{
				foreach (Control lControl in mDependentControls)
				{
					if (lControl.IsHandleCreated && !lControl.IsDisposed)
					{
						lOwner = lControl;
						break;
					}
				}
			}

			if (lOwner == null && xiPageControl.IsHandleCreated)
			{
				lOwner = xiPageControl;
			}

			// A page is drawn only on the thread that owns the window handles.
			if (lOwner != null)
			{
				lOwner.Invoke(new MethodInvoker(xiPageControl.CreateBitmap));
			}
		}

		private void FirePriorityQueuedPageControlsChanged()
		{
			EventHandler lHandler = OnPriorityQueuedPageControlsChanged;
			if (lHandler != null)
			{
				lHandler(this, EventArgs.Empty);
			}
		}
	}
}
