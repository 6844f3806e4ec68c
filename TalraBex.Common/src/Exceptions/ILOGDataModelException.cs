/*
 * Defines an exception type that forwards severity, message and inner exception to
 * TalraBexException and writes an ERROR trace code and the class name on construction, including
 * deserialization. Its display text and title are read from the string cache by fixed keys, and it
 * reports a Fatal consequence.
 */
using System;
using TalraBex.Language;
using TalraBex.Utils.Trace;
using System.Runtime.Serialization;

namespace TalraBex.Common.Exceptions
{
	public class ILOGDataModelException: TalraBexException
	{
		public ILOGDataModelException(eExceptionSeverity xiSeverity): base(xiSeverity)
		{
			Trace.Write(eTraceLevel.ERROR, "T17000061");
			Trace.Write(eTraceLevel.ERROR, "ILOGDataModelException");
		}
		public ILOGDataModelException(eExceptionSeverity xiSeverity, string s): base(xiSeverity, s)
		{
			Trace.Write(eTraceLevel.ERROR, "T17000061");
			Trace.Write(eTraceLevel.ERROR, "ILOGDataModelException");
		}
		public ILOGDataModelException(eExceptionSeverity xiSeverity, string s, Exception e): base(xiSeverity, s, e)
		{
			Trace.Write(eTraceLevel.ERROR, "T17000061");
			Trace.Write(eTraceLevel.ERROR, "ILOGDataModelException");
		}
		public ILOGDataModelException(SerializationInfo info, StreamingContext cxt): base(info, cxt)
		{
			Trace.Write(eTraceLevel.ERROR, "T17000061");
			Trace.Write(eTraceLevel.ERROR, "ILOGDataModelException");
		}
		/// <summary>
		/// The key is fixed, so the text ignores the message given to the constructor.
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
		/// Fatal for every instance, even one built with a minor severity.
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
