using System ;
using System.Runtime.Serialization ;
using System.Diagnostics ;
using System.IO ;
using System.Text ;
using TalraBex.Utils.Trace ;
using TalraBex.Language ;
namespace TalraBex.Common
{
	/// <summary>
	/// An application exception carrying a severity that decides its user message and its text in
	/// the logs.
	/// </summary>
	public class TalraBexException : System.ApplicationException
	{
		protected eExceptionSeverity mSeverity ;
		
		// TalraBexException
		// This stuff is all specifed by microsoft.
		public TalraBexException(eExceptionSeverity xiSeverity) : base()
		{
			TalraBex.Utils.Trace.Trace.Write(eTraceLevel.eTraceLevelComponentEntryExit, "Common.TalraBexException");
			mSeverity = xiSeverity ;
			TalraBex.Utils.Trace.Trace.Write(eTraceLevel.eTraceLevelComponentEntryExit, "Common.TalraBexException");
		}
		
		public TalraBexException(eExceptionSeverity xiSeverity, string s) : base(s)
		{
			TalraBex.Utils.Trace.Trace.Write(eTraceLevel.eTraceLevelComponentEntryExit, "Common.TalraBexException");
			mSeverity = xiSeverity ;
			TalraBex.Utils.Trace.Trace.Write(eTraceLevel.eTraceLevelComponentEntryExit, "Common.TalraBexException");
		}
		
		public TalraBexException(eExceptionSeverity xiSeverity, string s, Exception e) : base(s, e)
		{
			TalraBex.Utils.Trace.Trace.Write(eTraceLevel.eTraceLevelComponentEntryExit, "Common.TalraBexException");
			mSeverity = xiSeverity ;
			TalraBex.Utils.Trace.Trace.Write(eTraceLevel.eTraceLevelComponentEntryExit, "Common.TalraBexException");
		}
		
		public TalraBexException(SerializationInfo info, StreamingContext cxt) : base(info, cxt)
		{
			TalraBex.Utils.Trace.Trace.Write(eTraceLevel.eTraceLevelComponentEntryExit, "Common.TalraBexException");
			TalraBex.Utils.Trace.Trace.Write(eTraceLevel.eTraceLevelComponentEntryExit, "Common.TalraBexException");
		}
		
		// WriteException()
		// This has the ability to write itself to the event log.
		
		// From the docs:
		// EventID:
		// "In most cases, the value specified for eventId for writing Application events to the event 
		// log is the message resource identifier. This identifier indicates the description for the event
		// in the message resource file for the event source. The Event Viewer Control Panel uses the 
		// message resource and resource identifier to access the description string. If that description
		// string includes insert fields for replacement data, the replacement strings included with 
		// writeEntry() populate the description fields in the order they appear in the array."
		
		// EventCategory
		// "The eventCategory parameter can be used to categorize log entries within the event source. The
		// format and meaning of the category are defined by the application."
		
		// The default is a log to event log & file
		protected static string mErrorLogPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\ForceRecoveryErrors.log";
		public virtual void WriteException(eExceptionConsequence xiConsequence)
		{
			TalraBex.Utils.Trace.Trace.Write(eTraceLevel.eTraceLevelComponentEntryExit, "Common.TalraBexException");
			// Creating an event source needs administrative rights; if it throws here,
			// the failure is ignored and the file is still written.
			try
			{
				if (!EventLog.SourceExists("TalraBex"))
				{
					EventLog.CreateEventSource("TalraBex", "Application") ;
				}
			}
			catch(Exception){}
			EventLog lLog = new EventLog("Application") ;
			lLog.Source = "TalraBex" ;
			
			StringBuilder sb = new StringBuilder();
			StringWriter lRdr = new StringWriter(sb) ;
			try
			{
				lRdr.WriteLine(this.ToString());
				lRdr.WriteLine(TalraBexExceptionX.EventConsequence + xiConsequence.ToString());
				lRdr.WriteLine("");
				lRdr.WriteLine(TalraBexExceptionX.EventCallStack);
				// Skips this method's own frame so the recorded stack starts at the caller, with
				// file and line details where symbols exist.
				StackTrace st = new StackTrace(1, true);
				lRdr.WriteLine(st.ToString());
				lRdr.WriteLine("");
				lRdr.WriteLine(TalraBexExceptionX.EventEndOfLog);
				lRdr.WriteLine("");
			}
			catch(Exception)
			{
				// empty catch block
			}
			finally
			{
				// The event log and the file are each tried on their own, so a failure in one does
				// not stop the other, and no logging failure reaches the caller.
				try
				{
					lRdr.Close() ;
					
					lLog.WriteEntry(sb.ToString(),
						EventLogEntryType.Error,
						EventId,
						EventCategory);
					
				}
				catch(Exception){}
			
				try
				{
					// A subclass may set the path to null or empty to turn off file logging.
					if (mErrorLogPath != null && mErrorLogPath != "")
					{
						using (StreamWriter sw = new StreamWriter(mErrorLogPath, true))
						{
							sw.Write(sb.ToString());
						}
					}					
				}
				catch(Exception){}
			}
			TalraBex.Utils.Trace.Trace.Write(eTraceLevel.eTraceLevelComponentEntryExit, "Common.TalraBexException");
		}
		
		public void WriteException()
		{
			TalraBex.Utils.Trace.Trace.Write(eTraceLevel.eTraceLevelComponentEntryExit, "Common.TalraBexException");
			WriteException(eExceptionConsequence.Unknown);
			TalraBex.Utils.Trace.Trace.Write(eTraceLevel.eTraceLevelComponentEntryExit, "Common.TalraBexException");
		}
		
		/// <summary>
		/// Adds the severity after the standard exception text, so it appears in both the event log
		/// and the file.
		/// </summary>
		public override string ToString()
		{
			TalraBex.Utils.Trace.Trace.Write(eTraceLevel.eTraceLevelComponentEntryExit, "Common.TalraBexException");
			string augString = base.ToString() ;
			augString += "\nMessage severity: ";
			augString = augString + TalraBexExceptionX.EventSeverity + mSeverity ;
			
			TalraBex.Utils.Trace.Trace.Write(eTraceLevel.eTraceLevelComponentEntryExit, "Common.TalraBexException");
			return augString ;
		}

		/// <summary>
		/// Subclasses override these to give their own event id and category; the default for both
		/// is 0.
		/// </summary>
		protected virtual int EventId {
			get { return 0; }
			
		}
		protected virtual short EventCategory {
			get { return 0; }
		}

		public virtual string UIText
		{
			get
			{
				// Default response:
				if (mSeverity == eExceptionSeverity.eDatabaseSeverity)
				{
					return StringCache.Instance["UIExceptionDatabase"] ;
				}
				else 
				{
					return StringCache.Instance["UIExceptionCCF"] ;
				}
			}
		}

		public virtual string UITitle
		{
			get
			{
				// Default response:
				if (mSeverity == eExceptionSeverity.eDatabaseSeverity)
				{
					return StringCache.Instance["UIExceptionDatabaseTitle"] ;
				}
				else
				{
					return StringCache.Instance["UIExceptionCCFTitle"] ;
				}

			}
		}

		// Accessors
		public eExceptionSeverity Severity
		{
			get { return mSeverity ; }
		}

		// Accessors
		public virtual eExceptionConsequence Consequence
		{
			// Subclasses may override this; the base always reports Visible.
			get { return eExceptionConsequence.Visible ; }
		}
	}
}
