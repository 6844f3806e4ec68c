/*
 * Defines an exception type whose constructors pass their arguments to TalraBexException and then
 * write an ERROR trace code and the class name; it overrides the display text, the title and the
 * consequence.
 */
using System;
using TalraBex.Language;
using TalraBex.Utils.Trace;

namespace TalraBex.Common.Exceptions
{
	public class DataModelCorruptException : TalraBexException
	{
		public DataModelCorruptException(eExceptionSeverity xiSeverity): base(xiSeverity)
		{
			Trace.Write(eTraceLevel.ERROR, "T17000059");
			Trace.Write(eTraceLevel.ERROR, "DataModelCorruptException");
		}
		public DataModelCorruptException(eExceptionSeverity xiSeverity, string s): base(xiSeverity, s)
		{
			Trace.Write(eTraceLevel.ERROR, "T17000059");
			Trace.Write(eTraceLevel.ERROR, "DataModelCorruptException");
		}
		public DataModelCorruptException(eExceptionSeverity xiSeverity, string s, Exception e): base(xiSeverity, s, e)
		{
			Trace.Write(eTraceLevel.ERROR, "T17000059");
			Trace.Write(eTraceLevel.ERROR, "DataModelCorruptException");
		}
		/// <summary>
		/// UIText and UITitle are looked up by fixed keys, independent of the message string given
		/// to the constructor.
		/// </summary>
		public override string UIText
		{
			get
			{
				return StringCache.Instance["DataModelCorruptExceptionMessageText"];
			}
		}

		public override string UITitle
		{
			get
			{
				return StringCache.Instance["DataModelCorruptExceptionMessageTitle"];
			}
		}

		/// <summary>
		/// Reports Fatal, where DataModelException reports Visible; callers reading this property
		/// decide what that means.
		/// </summary>
		public override eExceptionConsequence Consequence
		{
			get
			{
				return eExceptionConsequence.Fatal;
			}
		}
	}
}
