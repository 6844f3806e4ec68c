/*
 * Defines an exception type that forwards severity, message and inner exception to
 * TalraBexException, then writes two ERROR trace lines: a fixed code and the class name. Tracing
 * happens in the constructor, so creating an instance logs even if it is never thrown, and the
 * serialization constructor logs again whenever an instance is deserialized.
 */
using System;
using System.Runtime.Serialization;
using TalraBex.Language;
using TalraBex.Utils.Trace;
namespace TalraBex.Common.Exceptions
{
	public class ControllerException : TalraBexException
	{
		public ControllerException(eExceptionSeverity xiSeverity): base(xiSeverity)
		{
			Trace.Write(eTraceLevel.ERROR, "T17000067");
			Trace.Write(eTraceLevel.ERROR, "ControllerException");
		}
		public ControllerException(eExceptionSeverity xiSeverity, string s): base(xiSeverity, s)
		{	
			Trace.Write(eTraceLevel.ERROR, "T17000067");
			Trace.Write(eTraceLevel.ERROR, "ControllerException");
		}
		public ControllerException(eExceptionSeverity xiSeverity, string s, Exception e): base(xiSeverity, s, e)
		{
			Trace.Write(eTraceLevel.ERROR, "T17000067");
			Trace.Write(eTraceLevel.ERROR, "ControllerException");
		}
		public ControllerException(SerializationInfo info, StreamingContext cxt): base(info, cxt)
		{
			Trace.Write(eTraceLevel.ERROR, "T17000067");
			Trace.Write(eTraceLevel.ERROR, "ControllerException");
		}
	}
}
