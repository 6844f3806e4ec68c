/*
 * Defines an exception type that forwards its arguments to TalraBexException and writes two ERROR
 * trace lines on every construction, deserialization included. Display text and title come from
 * the string cache by fixed keys, and the consequence is Fatal.
 */
using System;
using TalraBex.Language;
using TalraBex.Utils.Trace;
using System.Runtime.Serialization;

namespace TalraBex.Common.Exceptions
{
	public class LicenseException : TalraBexException
	{
		public LicenseException(eExceptionSeverity xiSeverity): base(xiSeverity)
		{
			Trace.Write(eTraceLevel.ERROR, "T17000060");
			Trace.Write(eTraceLevel.ERROR, "DataModelException");
		}
		public LicenseException(eExceptionSeverity xiSeverity, string s): base(xiSeverity, s)
		{
			Trace.Write(eTraceLevel.ERROR, "T17000060");
			Trace.Write(eTraceLevel.ERROR, "DataModelException");
		}
		public LicenseException(eExceptionSeverity xiSeverity, string s, Exception e): base(xiSeverity, s, e)
		{
			Trace.Write(eTraceLevel.ERROR, "T17000060");
			Trace.Write(eTraceLevel.ERROR, "DataModelException");
		}
		public LicenseException(SerializationInfo info, StreamingContext cxt): base(info, cxt)
		{
			Trace.Write(eTraceLevel.ERROR, "T17000060");
			Trace.Write(eTraceLevel.ERROR, "DataModelException");
		}
		/// <summary>
		/// Looked up on each read, so the text follows the cache's current contents.
		/// </summary>
		public override string UIText
		{
			get
			{
				return StringCache.Instance["LicenseExceptionMessageText"];
			}
		}

		public override string UITitle
		{
			get
			{
				return StringCache.Instance["LicenseExceptionMessageTitle"];
			}
		}

		/// <summary>
		/// Fatal regardless of the severity the caller passed.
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
