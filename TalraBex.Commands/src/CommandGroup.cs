/*
 * Runs a fixed list of commands as one unit. Execute runs them first to last and Undo reverses
 * them last to first. Both are guarded by the inherited mExecuted flag, so neither acts twice in a
 * row. When a subcommand throws CommandRollbackException partway through, the steps already done
 * are reversed and a DISASTER-severity CommandRollbackException is thrown. Any other exception
 * becomes a CommandFailureException.
 */
using System;
using System.Collections;

using TalraBex.Common;
using TalraBex.Utils.Trace;

using UtilsTrace = TalraBex.Utils.Trace;
namespace TalraBex.Commands 
{

	#region Command Group

	/// <summary>
	/// Command that groups together a series of sub-commands.
	/// If one part of the group gives an error, the whole group should be undone/redone.
	/// </summary>
	[Serializable()]
	public class CommandGroup : CommandBase
	{
		#region Constructors + Fields

		/// <summary>
		/// Copied from the constructor list, so after a successful construction it is never empty
		/// and holds no nulls; ToString relies on this when it reads element 0.
		/// </summary>
		private readonly CommandBase[]  mCommands;

		public CommandGroup (IList xiCommands) : this (xiCommands, eUndoBehaviour.Normal) {}

		// Hack to allow different text in undoList
		private string mUndoDescription = "";

		/// <summary>
		/// Rejects a null or empty list, then copies each item with an as-cast. A null entry or any
		/// object not derived from CommandBase throws ArgumentException, and the group is not
		/// created.
		/// </summary>
		public CommandGroup (IList xiCommands, eUndoBehaviour xiUndoBehaviour) : base(xiUndoBehaviour)
		{
			UtilsTrace.Trace.Write (UtilsTrace.eTraceLevel.Low, "CG.CG");

			if (xiCommands == null)
				throw new ArgumentNullException ("xiCommands", "Argument null."); 
			if (xiCommands.Count == 0) 
				throw new ArgumentOutOfRangeException ("xiCommands", xiCommands.Count, "Received empty array."); 

			mCommands = new CommandBase[xiCommands.Count];

			for (int i = 0; i < xiCommands.Count; i++) 
			{
				mCommands[i] = xiCommands[i] as CommandBase;

				if (mCommands[i] == null) 
					throw new ArgumentException ("Array must contain only Commands.", "xiCommands"); 
			}
			UtilsTrace.Trace.Write (UtilsTrace.eTraceLevel.Low, "CG.CG.end");
		}

		#endregion Constructors + Fields

		#region Virtual Methods

		
		/// <summary>
		/// Returns true only when this call ran the subcommands; a group already marked executed
		/// does nothing and returns false. The subcommands' own return values are ignored.
		/// </summary>
		protected internal override bool Execute ()
		{
			UtilsTrace.Trace.Write (UtilsTrace.eTraceLevel.Low, "CG.E");

			int  len      = mCommands.Length;
			bool executed = false;
			int  i        = 0;             // used for rollback as well

			if (!mExecuted) 
			{
				try
				{
					// OK, we'll try to execute all the subcommands
					for (; i < len; i ++) 
						mCommands[i].Execute ();
				}
				catch (CommandRollbackException cre)
				{
					// We have to rollback the entire transaction
					try 
					{
						// i is the index of the subcommand that threw, so the first decrement
						// skips it and only completed ones are undone; with three subcommands
						// failing at index 2, this undoes 1 and then 0.
						for (i--; i >= 0; i--) 
						{
							if (mCommands[i] != null) mCommands[i].Undo ();
						}
					} 
					catch (Exception rollbackE)
					{
						// Now we're in real trouble..  Throw a serious CommandFailureException
						throw new CommandFailureException (this, eExceptionSeverity.ERROR, "On rollback from rollback, invoking Undo() on subcommand[" + i.ToString () + "] failed.", rollbackE);
					}
					// Reached only after every completed subcommand was undone. Because it is
					// thrown from a catch clause, the general handler below does not catch it, so
					// it reaches the caller as a rollback.
					throw new CommandRollbackException (this, eExceptionSeverity.DISASTER, "On rollback, invoking Undo() on subcommand[" + i + "] succeeded.", cre);
				}
				catch (Exception e) 
				{
					// Any other exception is wrapped without undoing the subcommands that already
					// ran.
					throw new CommandFailureException (this, eExceptionSeverity.ERROR, "Invoking Execute() on subcommand failed.", e);
				}
				executed = true;
			}
    
			// Placed after the try, so a run that leaves by an exception keeps the group marked as
			// not executed.
			mExecuted = true;
			
			UtilsTrace.Trace.Write (UtilsTrace.eTraceLevel.Low, "CG.E.end");
			return executed;
		}

		
		/// <summary>
		/// Acts only when the group is marked executed: it undoes the subcommands in reverse order,
		/// clears the flag and returns true; otherwise it returns false.
		/// </summary>
		protected internal override bool Undo ()
		{
			UtilsTrace.Trace.Write (UtilsTrace.eTraceLevel.Low, "CG.U");

			int     len      = mCommands.Length;
			bool    undone   = false;
			int     i        = 0;             // used for rollback as well
			if (mExecuted) 
			{
				try {
					// OK, we'll try to undo all the subcommands
					for (i = len - 1; i >= 0; i--) {
						if (mCommands[i] != null) 
							mCommands[i].Undo ();
					}
				} 
				catch (CommandRollbackException cre)
				{
					// We have to rollback the entire transaction
					try 
					{
						// Re-executes the subcommands after the failing one, which were already
						// undone; with three subcommands failing at index 1, only index 2 runs
						// again.
						for (i++; i < len; i++) mCommands[i].Execute ();
					} 
					catch (Exception rollbackE) 
					{
						// Now we're in real trouble..  Throw a serious CommandFailureException
						throw new CommandFailureException (this, eExceptionSeverity.ERROR, "On rollback from rollback, invoking Execute() on subcommand[" + i.ToString () + "] failed.", rollbackE);
					}
					throw new CommandRollbackException (this, eExceptionSeverity.DISASTER, "On rollback, invoking Execute() on subcommand[" + i + "] succeeded.", cre);
				}
				catch (Exception e) {
					throw new CommandFailureException (this, eExceptionSeverity.ERROR, "On Undo, invoking Undo() on subcommand[" + i + "] failed.", e);
				}
				// Reached only if every Undo returned without throwing, so a failed undo leaves
				// the group marked executed.
				mExecuted = false;
				undone = true;
			}

			UtilsTrace.Trace.Write (UtilsTrace.eTraceLevel.Low, "CG.U.end");
			return undone;
		}

		/// <summary>
		/// Sums over all subcommands, so nested groups contribute their own totals recursively to
		/// the limit check in CommandBase.
		/// </summary>
		protected internal override int CountNewAGs () 
		{
			int countAGs = 0;
			foreach (CommandBase command in mCommands) 
				countAGs += command.CountNewAGs ();
			return countAGs;
		}

		protected internal override int CountNewEvents ()
		{
			int countEvents = 0;
			foreach (CommandBase command in mCommands) 
				countEvents += command.CountNewEvents ();
			return countEvents;
		}

		#endregion Virtual Methods

		#region Public Methods + Accessors


		public override string ToString()
		{
			UtilsTrace.Trace.Write (UtilsTrace.eTraceLevel.Low, "CG.ToString");
			UtilsTrace.Trace.Write (UtilsTrace.eTraceLevel.Low, "CG.ToString.end");
			// An empty UndoDescription falls back to the first subcommand's text; element 0 always
			// exists because the constructor rejects empty lists.
			return this.UndoDescription != "" ? this.UndoDescription : "group command: " + mCommands[0].ToString ();
		}


		public override string ToLongString()
		{
			// Builds HTML-style markup: the short text, then a bulleted list of each subcommand's
			// long text.
			string s = "Group of " + mCommands.Length + " commands: " + ToString () + ". <br>";
			s += "All subcommands: <ul>";
			foreach (CommandBase command in mCommands) 
				s += "<li> " + command.ToLongString () + "</li>";
			s += "</ul>";
			return s;
		}

		/// <summary>
		/// Change the UndoDescription for this CommandGroup.
		/// </summary>
		public string UndoDescription
		{
			get 
			{
				return mUndoDescription;
			}
			set
			{
				mUndoDescription = value;
			}
		}
		#endregion Public Methods + Accessors

	}
	#endregion Command Group
}
