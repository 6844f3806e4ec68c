/*
 * Defines an exception type that passes severity, message and inner exception to TalraBexException
 * and writes an ERROR trace code and the class name on every construction. Its display text and
 * title come from the string cache, and it reports a Visible consequence.
 */
using System;
using TalraBex.Language;
using TalraBex.Utils.Trace;
using System.Runtime.Serialization;

namespace TalraBex.Common.Exceptions
{
	public class DataModelException : TalraBexException
	{
		public DataModelException(eExceptionSeverity xiSeverity): base(xiSeverity)
		{
			Trace.Write(eTraceLevel.ERROR, "T17000060");
			Trace.Write(eTraceLevel.ERROR, "DataModelException");
		}
		public DataModelException(eExceptionSeverity xiSeverity, string s): base(xiSeverity, s)
		{
			Trace.Write(eTraceLevel.ERROR, "T17000060");
			Trace.Write(eTraceLevel.ERROR, "DataModelException");
		}
		public DataModelException(eExceptionSeverity xiSeverity, string s, Exception e): base(xiSeverity, s, e)
		{
			Trace.Write(eTraceLevel.ERROR, "T17000060");
			Trace.Write(eTraceLevel.ERROR, "DataModelException");
		}
		/// <summary>
		/// Runs when a serialized instance is rebuilt, so deserializing also writes the two trace
		/// lines.
		/// </summary>
		public DataModelException(SerializationInfo info, StreamingContext cxt): base(info, cxt)
		{
			Trace.Write(eTraceLevel.ERROR, "T17000060");
			Trace.Write(eTraceLevel.ERROR, "DataModelException");
		}
		public override string UIText
		{
			get
			{
				return StringCache.Instance["DataModelExceptionMessageText"];
			}
		}

		public override string UITitle
		{
			get
			{
				return StringCache.Instance["DataModelExceptionMessageTitle"];
			}
		}

		/// <summary>
		/// Fixed for every instance, whatever severity was passed to the constructor.
		/// </summary>
		public override eExceptionConsequence Consequence
		{
			get
			{
				return eExceptionConsequence.Visible;
			}
		}

	}
}
