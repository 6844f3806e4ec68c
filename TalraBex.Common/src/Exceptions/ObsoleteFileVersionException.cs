/*
 * Defines an exception type whose four constructors forward to TalraBexException and then write an
 * ERROR trace code and the class name. It overrides only the consequence, leaving display text and
 * title to the base class.
 */
using System;
using TalraBex.Language;
using TalraBex.Utils.Trace;
using System.Runtime.Serialization;

namespace TalraBex.Common.Exceptions
{
	public class ObsoleteFileVersionException: TalraBexException
	{
		public ObsoleteFileVersionException(eExceptionSeverity xiSeverity): base(xiSeverity)
		{
			Trace.Write(eTraceLevel.ERROR, "T17000066");
			Trace.Write(eTraceLevel.ERROR, "ObsoleteFileVersionException");
		}
		public ObsoleteFileVersionException(eExceptionSeverity xiSeverity, string s): base(xiSeverity, s)
		{
			Trace.Write(eTraceLevel.ERROR, "T17000066");
			Trace.Write(eTraceLevel.ERROR, "ObsoleteFileVersionException");
		}
		public ObsoleteFileVersionException(eExceptionSeverity xiSeverity, string s, Exception e): base(xiSeverity, s, e)
		{
			Trace.Write(eTraceLevel.ERROR, "T17000066");
			Trace.Write(eTraceLevel.ERROR, "ObsoleteFileVersionException");
		}
		public ObsoleteFileVersionException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext cxt): base(info, cxt)
		{
			Trace.Write(eTraceLevel.ERROR, "T17000066");
			Trace.Write(eTraceLevel.ERROR, "ObsoleteFileVersionException");
		}
		/// <summary>
		/// Information for every instance, independent of the severity chosen at construction.
		/// </summary>
		public override eExceptionConsequence Consequence
		{
			get
			{
				return eExceptionConsequence.Information;
			}
		}
	}
}
