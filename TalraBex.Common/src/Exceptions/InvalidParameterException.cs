/*
 * Defines an exception type that only forwards its arguments to TalraBexException and writes an
 * ERROR trace code and the class name from each constructor. It overrides nothing, so text, title
 * and consequence all come from the base class.
 */
using System;
using System.Runtime.Serialization;
using TalraBex.Utils.Trace;
using TalraBex.Language;
namespace TalraBex.Common.Exceptions
{
	public class InvalidParameterException: TalraBexException
	{
		public InvalidParameterException(eExceptionSeverity xiSeverity): base(xiSeverity)
		{
			Trace.Write(eTraceLevel.ERROR, "T17000068");
			Trace.Write(eTraceLevel.ERROR, "InvalidParameterException");
		}
		public InvalidParameterException(eExceptionSeverity xiSeverity, string s): base(xiSeverity, s)
		{
			Trace.Write(eTraceLevel.ERROR, "T17000068");
			Trace.Write(eTraceLevel.ERROR, "InvalidParameterException");
		}
		public InvalidParameterException(eExceptionSeverity xiSeverity, string s, Exception e): base(xiSeverity, s, e)
		{
			Trace.Write(eTraceLevel.ERROR, "T17000068");
			Trace.Write(eTraceLevel.ERROR, "InvalidParameterException");
		}
		/// <summary>
		/// Deserialization constructor; it also writes both trace lines, so a deserialized instance
		/// is logged again.
		/// </summary>
		public InvalidParameterException(SerializationInfo info, StreamingContext cxt): base(info, cxt)
		{
			Trace.Write(eTraceLevel.ERROR, "T17000068");
			Trace.Write(eTraceLevel.ERROR, "InvalidParameterException");
		}
	}
}
