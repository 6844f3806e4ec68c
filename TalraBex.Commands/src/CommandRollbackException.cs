using System;
using System.Runtime.Serialization;

namespace TalraBex.Commands
{
	/// <summary>
	/// The CommandRollbackException exception is used where the rollback process, while normally just involving undo calls for
	/// executed commands, fails, and the system enters a state where we can no longer necessarily guarantee the integrity of
	/// the current interface to disk file.
	/// </summary>
	public class CommandRollbackException : Common.TalraBexException	
	{
		/// <summary>
		/// The command which issued the exception.
		/// </summary>
		private CommandBase mCommand;

		#region Constructors
		
		/// <summary>
		/// Minimal constructor 
		/// </summary>
		public CommandRollbackException(CommandBase xiCommand, Common.eExceptionSeverity xiSeverity) : base(xiSeverity) 
		{
			Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.debug,"Enter");
			//Store the command issuing the exception...
			mCommand = xiCommand;
			Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.debug,"Exit");
		}

		/// <summary>
		/// Minimal constructor
		/// </summary>
		public CommandRollbackException(CommandBase xiCommand, Common.eExceptionSeverity xiSeverity, string s) : base(xiSeverity, s) 
		{
			Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.debug,"Enter");
			//Store the command issuing the exception...
			mCommand = xiCommand;
			Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.debug,"Exit");
		}

		/// <summary>
		/// Minimal constructor
		/// </summary>
		public CommandRollbackException(CommandBase xiCommand, Common.eExceptionSeverity xiSeverity, string s, Exception e) : base(xiSeverity, s, e) 
		{
			Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.debug,"Enter");
			//Store the command issuing the exception...
			mCommand = xiCommand;
			Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.debug,"Exit");
		}

		/// <summary>
		/// Minimal constructor - used by serialization mechanism.
		/// </summary>
		public CommandRollbackException(SerializationInfo info, StreamingContext cxt) : base(info, cxt)  
		{
			Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.debug,"Enter");
			Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.debug,"Exit");
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Public property accessor for the mCommand property.
		/// </summary>
		public CommandBase Command
		{
			get
			{
				return mCommand;
			}
		}

		/// <summary>
		/// Get generic text describing the the exception.
		/// </summary>
		public override System.String UIText	
		{
			get	
			{
				return Language.StringCache.Instance[Language.Strings.IDS_CMDEXE_ROLLBACK_EX] ;
			}
		}

		/// <summary>
		/// Get generic title describing the exception type.
		/// </summary>
		public override System.String UITitle	
		{
			get	
			{
				return Language.StringCache.Instance[Language.Strings.IDS_EXCEPTION_SERIOUS_TITLE] ;
			}
		}

		/// <summary>
		/// Get consequence of firing this exception.  In this case we do not know the consequences, so always return unknown.
		/// </summary>
		public override Common.eExceptionConsequence Consequence
		{
			get
			{
				// The state left by a failed rollback cannot be determined, so the consequence is
				// always reported as unknown.
				return Common.eExceptionConsequence.unknown;
			}
		}
		#endregion

	}
}
