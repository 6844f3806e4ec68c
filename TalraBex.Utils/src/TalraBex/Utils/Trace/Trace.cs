using TalraBex.ConfigLibrary;
using System;

namespace TalraBex.Utils.Trace
{
	/// <summary>
	/// TalraBex trace mechanism
	/// </summary>
	public class Trace : IDisposable
	{
		#region Variable and Types

		//
		// private members
		//
		private static BaseTrace mInstanceBaseTrace;
		private static eTraceDestination mDest;
		private string mMethodName;
		/// <summary>
		/// Traces the entry to the calling method; disposing the instance traces its exit.
		/// </summary>
		public Trace()
		{
			System.Reflection.MethodBase lMethod = new System.Diagnostics.StackFrame(1).GetMethod();
			mMethodName = lMethod == null ? "" : lMethod.DeclaringType + "." + lMethod.Name;
			Write(eTraceLevel.MethodEntry, "Entry: " + mMethodName);
		}

		public void Dispose()
		{
			Write(eTraceLevel.MethodEntry, "Exit: " + mMethodName);
		}
		#endregion
		#region Static constructor
		/// <summary>
		/// This is a static constructor for Trace.
		/// It is called only Once.
		/// </summary>
		static Trace()
		{			
			// A failed config read is swallowed, leaving mDest at its default of File (value 0).
			try
			{
				// Set up the Trace destination
				eTraceDestination defaultDestination = eTraceDestination.File;
				int defaultTraceInt = (int) defaultDestination;
				int traceDestInt = Config.Instance.ReadInt("TraceDestination","",defaultTraceInt);
				// Out-of-range config values fall back to File rather than being cast into an
				// undefined enum.
				if (Enum.IsDefined(typeof(eTraceDestination),traceDestInt)) 
  
				{ 
					mDest = (eTraceDestination)traceDestInt;
				} 
				else 
				{
					mDest = defaultDestination;				
				}
			}
			catch(Exception)
			{
			}
		}
		#endregion
		#region Close method
		/// <summary>
		/// This method closes the trace
		/// </summary>
		public static void Close()
		{
			if (mInstanceBaseTrace != null) mInstanceBaseTrace.Close();
			// Clearing the instance makes the next Write build a fresh writer, which reads
			// configuration again.
			mInstanceBaseTrace = null; // Force the object to be re-created next time we want to 
			// write some information
		}
		#endregion
		#region Write method
		/// <summary>
		/// This public API method wraps calls to the BaseTrace.Write
		/// </summary>
		/// <param name="xiTraceLevel">the Level or output: Error/Breif/Minimum</param>
		/// <param name="xiInformation">Actual information that has to be logged</param>
		public static void Write(eTraceLevel xiTraceLevel, string xiInformation)
		{
			// The writer is created lazily on first Write; Close and Flush before any Write do
			// nothing.
			if (mInstanceBaseTrace == null)
			{
				// Create the appropriate instance
				if (mDest == eTraceDestination.File)
				{
					mInstanceBaseTrace = new FileTrace();
				}
				else
				{
					mInstanceBaseTrace = new ScreenTrace();
				}

			}	
			mInstanceBaseTrace.Write(xiTraceLevel,xiInformation);
		}

		/// <summary>
		/// Writes the information with the place it comes from before it.
		/// </summary>
		public static void Write(eTraceLevel xiTraceLevel, string xiWhere, string xiInformation)
		{
			Write(xiTraceLevel, xiWhere + " " + xiInformation);
		}
		#endregion
		#region Public properties
		/// <summary>
		/// This method calls the BaseTrace.Flush
		/// </summary>
		public static void Flush()
		{
			if (mInstanceBaseTrace != null) mInstanceBaseTrace.Flush(); // For getting instant information		
		}
		#endregion
	}
}
