/*
 * RunLoop never returns, so it occupies whichever thread calls it, waking every 30 seconds to
 * write out the script command list while scripting is on. RunOnce sweeps the temporary directory
 * a single time.
 */
using System;
using System.Threading;
using TalraBex.Utils.Trace;
using TalraBex.DataModel;

namespace TalraBex.GUI
{
	public class Monitor
	{
		#region Constants
		private const int mTempFileLifetime = 10;
		#endregion

		public Monitor()
		{
		}

		/// <summary>
		/// Flushes the scripting command list every 30 seconds.
		/// </summary>
		public void RunLoop()
		{
			while(true)
			{
				Thread.Sleep(30 * 1000);

				if (ScriptCommand.ScriptingEnabled)
				{
					lock (ScriptCommand.SyncRoot)
					{
						ScriptCommand.FlushList(ScriptCommand.Filename);
					}
				}
			}
		}

		public void RunOnce()
		{
			string tempDir = TalraBex.Constants.Settings.Application.TEMPDIRECTORY;
			System.IO.DirectoryInfo info = new System.IO.DirectoryInfo(tempDir);
			System.IO.FileInfo[] fileList = info.GetFiles();

			foreach(System.IO.FileInfo fileInfo in fileList)
			{
				// Files created more than 10 days before now are deleted; a file that fails to
				// delete is skipped and the sweep goes on.
				if(fileInfo.CreationTime < DateTime.Now.AddDays(-mTempFileLifetime))
				{
					try
					{
						fileInfo.Delete();
					}
					catch(System.Exception)
					{
					}
				}
			}
		}
	}
}
