/*
 * Wraps another exception at Minor severity with an Invisible consequence, writing an ERROR trace
 * code and the class name on construction.
 */
using System;
using TalraBex.Utils.Trace;

namespace TalraBex.Common.Exceptions
{
	public class TalraBexHandledException : TalraBexException
	{
		/// <summary>
		/// xiInner must not be null: its Message is read before the base constructor runs, and that
		/// message becomes this one's.
		/// </summary>
		public TalraBexHandledException(Exception xiInner) : base(eExceptionSeverity.Minor, xiInner.Message, xiInner)
		{
			Trace.Write(eTraceLevel.ERROR, "T17000062");
			Trace.Write(eTraceLevel.ERROR, "TalraBexHandledException");
		}
		public TalraBexHandledException(Exception xiInner, string xiMessage) : base(eExceptionSeverity.Minor, xiMessage, xiInner)
		{
			Trace.Write(eTraceLevel.ERROR, "T17000062");
			Trace.Write(eTraceLevel.ERROR, "TalraBexHandledException");
		}
		public override eExceptionConsequence Consequence
		{
			get
			{
				return eExceptionConsequence.Invisible;
			}
		}
	}
}
