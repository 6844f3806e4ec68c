/*
 * Defines an exception type whose constructors forward to TalraBexException and then write an
 * ERROR trace code and the class name. It overrides text, title and consequence, reporting
 * Invisible.
 */
using System;
using TalraBex.Language;
using TalraBex.Utils.Trace;
using System.Runtime.Serialization;

namespace TalraBex.Common.Exceptions
{
	public class FileHasChangedException : TalraBexException
	{
		public FileHasChangedException(eExceptionSeverity xiSeverity): base(xiSeverity)
		{
			Trace.Write(eTraceLevel.ERROR, "T17000067");
			Trace.Write(eTraceLevel.ERROR, "FileHasChangedException");
		}
		public FileHasChangedException(eExceptionSeverity xiSeverity, string s): base(xiSeverity, s)
		{
			Trace.Write(eTraceLevel.ERROR, "T17000067");
			Trace.Write(eTraceLevel.ERROR, "FileHasChangedException");
		}
		public FileHasChangedException(eExceptionSeverity xiSeverity, string s, Exception e): base(xiSeverity, s, e)
		{
			Trace.Write(eTraceLevel.ERROR, "T17000067");
			Trace.Write(eTraceLevel.ERROR, "FileHasChangedException");
		}
		/// <summary>
		/// The trace code written here is the same as ControllerException's, so only the second
		/// line, the class name, tells the two apart in the trace.
		/// </summary>
		public FileHasChangedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext cxt): base(info, cxt)
		{
			Trace.Write(eTraceLevel.ERROR, "T17000067");
			Trace.Write(eTraceLevel.ERROR, "FileHasChangedException");
		}
		/// <summary>
		/// Uses the same text and title keys as ILOGDataModelException, so both show identical
		/// wording.
		/// </summary>
		public override string UIText
		{
			get
			{
				return StringCache.Instance["ILOGDataModelExceptionMessageText"];
			}
		}

		public override string UITitle
		{
			get
			{
				return StringCache.Instance["ILOGDataModelExceptionMessageTitle"];
			}
		}

		/// <summary>
		/// Invisible, where ILOGDataModelException, sharing its text, reports Fatal.
		/// </summary>
		public override eExceptionConsequence Consequence
		{
			get
			{
				return eExceptionConsequence.Invisible;
			}
		}

	}
}
