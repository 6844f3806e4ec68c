/*
 * Defines an exception type that passes its arguments to TalraBexException and writes an ERROR
 * trace code and the class name from each constructor, the deserializing one included. It
 * overrides only the consequence, so its display text and title are those the base class provides.
 */
using System;
using System.Runtime.Serialization;
using TalraBex.Language;
using TalraBex.Utils.Trace;


namespace TalraBex.Common.Exceptions.Email
{
	public class ConnectionFailedException : TalraBexException
	{
		public ConnectionFailedException(eExceptionSeverity xiSeverity): base(xiSeverity)
		{
			Trace.Write(eTraceLevel.ERROR, "T17000063");
			Trace.Write(eTraceLevel.ERROR, "ConnectionFailedException");
		}
		public ConnectionFailedException(eExceptionSeverity xiSeverity, string s): base(xiSeverity, s)
		{
			Trace.Write(eTraceLevel.ERROR, "T17000063");
			Trace.Write(eTraceLevel.ERROR, "ConnectionFailedException");
		}
		public ConnectionFailedException(eExceptionSeverity xiSeverity, string s, Exception e): base(xiSeverity, s, e)
		{
			Trace.Write(eTraceLevel.ERROR, "T17000063");
			Trace.Write(eTraceLevel.ERROR, "ConnectionFailedException");
		}
		public ConnectionFailedException(SerializationInfo info, StreamingContext cxt): base(info, cxt)
		{
			Trace.Write(eTraceLevel.ERROR, "T17000063");
			Trace.Write(eTraceLevel.ERROR, "ConnectionFailedException");
		}
		/// <summary>
		/// Information is returned regardless of the severity supplied, so severity and consequence
		/// vary independently.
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
