/*
 * Defines an exception type, built only from a severity and a message, that writes an ERROR trace
 * code and the class name when created.
 */
using TalraBex.Language;
using TalraBex.Utils.Trace;

namespace TalraBex.Common.Exceptions
{
	public class PaginationException : TalraBexException
	{
		public PaginationException(eExceptionSeverity xiExceptionSeverity, string xiMessage) : 
			base(xiExceptionSeverity, xiMessage)
		{
			Trace.Write(eTraceLevel.ERROR, "T17000057");
			Trace.Write(eTraceLevel.ERROR, "PaginationException");
		}
	}
}
