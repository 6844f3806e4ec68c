/*
 * Defines the abstract command that subclasses implement through Execute and Undo, plus the two
 * exceptions the command system throws. Each command carries an execution flag that subclasses
 * maintain and an undo behaviour fixed at construction. CheckDataModelRules compares the items a
 * command would add against configured limits, using the CountNewAGs and CountNewEvents overrides.
 * ReplaceObjectsWithGuids rewrites a property-value map so that data objects are held as their
 * Guids. Both exceptions record the failing command and supply localised UI text and a consequence
 * for the error handler.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.Serialization;

using TalraBex.ConfigLibrary;
using TalraBex.Common;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.Language;

using UtilsTrace = TalraBex.Utils.Trace;
namespace TalraBex.Commands 
{

	#region Command Base Class + Fields

	
	[Serializable()]
	public abstract class CommandBase
	{

		#region Constructors + Fields

		
		/// <summary>
		/// Protected so subclasses can read and update it; CommandGroup uses it to stop a repeated
		/// Execute or Undo from acting twice.
		/// </summary>
		protected bool   mExecuted;
		private   eUndoBehaviour mUndoBehaviour; 

		
		/// <summary>
		/// Private, so every construction goes through the public constructor, which chains here to
		/// start in the unexecuted state.
		/// </summary>
		private CommandBase () 
		{
			UtilsTrace.Trace.Write (UtilsTrace.eTraceLevel.Low, "CB.CB.inner");
			mExecuted = false;
			UtilsTrace.Trace.Write (UtilsTrace.eTraceLevel.Low, "CB.CB.inner.end");
		}

		
		public CommandBase (eUndoBehaviour xiUndoBehaviour) : this ()
		{
			mUndoBehaviour = xiUndoBehaviour;
		}

		
		/// <summary>
		/// Defaults to zero; commands that add activity groups or events override this and
		/// CountNewEvents so the limit check can see them.
		/// </summary>
		protected internal virtual int CountNewAGs () 
		{
			return 0;
		}
		
		protected internal virtual int CountNewEvents ()
		{
			return 0;
		}

		/// <summary>
		/// Returns the set of item types whose limit would be exceeded, or None. When both counts
		/// are zero, neither the project nor the settings are read. Example: with 2 new activity
		/// groups, 9 already in the project and a limit of 10, 11 exceeds 10, so ActivityGroup is
		/// set.
		/// </summary>
		protected internal eDataModelItemType CheckDataModelRules (IProjectRO xiProject)
		{
			int countAGs    = CountNewAGs ();
			int countEvents = CountNewEvents ();

			eDataModelItemType violated = eDataModelItemType.None;
			if (countAGs != 0 || countEvents != 0) {
				if (countAGs    + xiProject.ActivityGroups.Count > CustomSettings.Application.DataModelMaxActivityGroups) violated |= eDataModelItemType.ActivityGroup;
				// An event overflow marks all four event-related types, so a caller testing any
				// one of them sees the violation.
				if (countEvents + xiProject.Events.Count         > CustomSettings.Application.DataModelMaxEvents       ) violated |= (eDataModelItemType.Event | eDataModelItemType.ModeCondition | eDataModelItemType.ModeConditionTerm | eDataModelItemType.ModeRule);
			}
			return violated;
		}

		#endregion Constructors + Fields


		#region Abstract + Virtual Methods

		protected internal abstract bool Execute ();

		protected internal abstract bool Undo ();

		public abstract string ToLongString ();

		#endregion Abstract + Virtual Methods


		#region Public Methods + Accessors

		public eUndoBehaviour UndoBehaviour
		{
			get
			{
				return mUndoBehaviour;
			}
		}

		/// <summary>
		/// Each key is cast to PropertyInfo by the foreach, so any other key type throws
		/// InvalidCastException. A null dictionary is left untouched.
		/// </summary>
		protected static void ReplaceObjectsWithGuids (IDictionary xbPropertiesHashtable)
		{
			ArrayList objectProperties          = new ArrayList ();
			ArrayList objectArrayProperties     = new ArrayList ();

			// store the data in arrays to avoid "collection has changed" exceptions.
			if (xbPropertiesHashtable != null) {
				foreach (PropertyInfo p in xbPropertiesHashtable.Keys)
				{
					if (xbPropertiesHashtable[p] is DataObjectBase) 
						objectProperties.Add(p);
					else if (xbPropertiesHashtable[p] is Array) 
						objectArrayProperties.Add(p);
				}
			}

			if (xbPropertiesHashtable != null) {
				foreach (PropertyInfo p in objectProperties) 
					xbPropertiesHashtable[p] = ((DataObjectBase)xbPropertiesHashtable[p]).Guid;

				foreach (PropertyInfo p in objectArrayProperties) 
				{
					Array dataObjects = (Array) xbPropertiesHashtable[p];
					// Elements that are not DataObjectBase stay null in the new array; for
					// example, [objA, "x"] becomes [objA's Guid, null].
					object[] guids = new object[dataObjects.Length];
					bool foundOne = false;
					for (int i=0; i<dataObjects.Length; i++) 
					{
						if (dataObjects.GetValue(i) is DataObjectBase) 
						{
							foundOne=true;
							guids[i] = ((DataObjectBase)dataObjects.GetValue(i)).Guid;
						}
					}
					// Arrays holding no data objects, including one already converted to Guids,
					// are left as they are, so a second call changes nothing.
					if (foundOne) xbPropertiesHashtable[p] = guids;
				}
			}
		}
		
	
		#endregion Public Methods + Accessors



	} //Class CommandBase

	#endregion Command Base Class + Fields



} //Namespace

			
//---------------
// Internal Error
//---------------
namespace TalraBex.Commands 
{

	#region Internal Errors

	

	/// <summary>
	/// Error that is thrown when a command failure should roll back the whole workspace.
	/// </summary>
	public class CommandExecutionException : TalraBexException
	{

		#region Constructors + Fields

		/// <summary>
		/// Set by the three constructors that take a command. The serialization constructor leaves
		/// it null, so Command is null on a deserialized instance.
		/// </summary>
		private CommandBase mCommand;

		public CommandExecutionException (CommandBase xiCommand, eExceptionSeverity xiSeverity) : base (xiSeverity)
		{
			UtilsTrace.Trace.Write (UtilsTrace.eTraceLevel.Low, "CEE.CEE");
			mCommand = xiCommand;
			UtilsTrace.Trace.Write (UtilsTrace.eTraceLevel.Low, "CEE.CEE.end");
		}

		public CommandExecutionException (CommandBase xiCommand, eExceptionSeverity xiSeverity, string s) : base (xiSeverity, s)
		{
			UtilsTrace.Trace.Write (UtilsTrace.eTraceLevel.Low, "CEE.CEE");
			mCommand = xiCommand;
			UtilsTrace.Trace.Write (UtilsTrace.eTraceLevel.Low, "CEE.CEE.end");
		}

		public CommandExecutionException (CommandBase xiCommand, eExceptionSeverity xiSeverity, string s, Exception e) : base (xiSeverity, s, e)
		{
			UtilsTrace.Trace.Write (UtilsTrace.eTraceLevel.Low, "CEE.CEE");
			mCommand = xiCommand;
			UtilsTrace.Trace.Write (UtilsTrace.eTraceLevel.Low, "CEE.CEE.end");
		}
            
		public CommandExecutionException(SerializationInfo info, StreamingContext cxt) : base (info, cxt)
		{
			UtilsTrace.Trace.Write (UtilsTrace.eTraceLevel.Low, "CEE.CEE");
			UtilsTrace.Trace.Write (UtilsTrace.eTraceLevel.Low, "CEE.CEE.end");
		}

		#endregion Constructors + Fields


		#region Public Methods + Accessors

		public CommandBase Command
		{
			get 
			{
				return mCommand;
			}
		}

		public override string UIText {
			get {
				// Reads a fixed StringCache key; this property does not use the message passed to
				// the constructor.
				return StringCache.Instance [ "SE_CommandExecution_UIText" ];
			}
		}

		public override string UITitle {
			get {
				return StringCache.Instance["SE_CommandExecution_UITitle"];
			}
		}

		public override eExceptionConsequence Consequence {
			get { 
				// A command failure should disable further editing of the model
				// because the model can be in an unstable state. I.e. roll back the workspace
				return eExceptionConsequence.CONTINUE_WITH_NEXTACTION_ROLLBACK6;
			}
		}	
    
		#endregion Public Methods + Accessors
	
	} //Class CommandExecutionException
	
	/// <summary>
	/// Error that is thrown by the commands system when a command fails without polluting the model in any way.
	/// </summary>
	public class CommandFailureException : TalraBexException
	{

		#region Constructors + Fields

		/// <summary>
		/// CommandGroup passes itself here, so when a group fails this holds the group rather than
		/// the failing subcommand.
		/// </summary>
		private CommandBase mCommand;

		public CommandFailureException (CommandBase xiCommand, eExceptionSeverity xiSeverity) : base (xiSeverity)
		{
			UtilsTrace.Trace.Write (UtilsTrace.eTraceLevel.Low, "CFE.CFE");
			mCommand = xiCommand;
			UtilsTrace.Trace.Write (UtilsTrace.eTraceLevel.Low, "CFE.CFE.end");
		}

		public CommandFailureException (CommandBase xiCommand, eExceptionSeverity xiSeverity, string s) : base (xiSeverity, s)
		{
			UtilsTrace.Trace.Write (UtilsTrace.eTraceLevel.Low, "CFE.CFE");
			mCommand = xiCommand;
			UtilsTrace.Trace.Write (UtilsTrace.eTraceLevel.Low, "CFE.CFE.end");
		}

		public CommandFailureException (CommandBase xiCommand, eExceptionSeverity xiSeverity, string s, Exception e) : base (xiSeverity, s, e)
		{
			UtilsTrace.Trace.Write (UtilsTrace.eTraceLevel.Low, "CFE.CFE");
			mCommand = xiCommand;
			UtilsTrace.Trace.Write (UtilsTrace.eTraceLevel.Low, "CFE.CFE.end");
		}
            
		/// <summary>
		/// As in CommandExecutionException, the recorded command stays null after deserialization.
		/// </summary>
		public CommandFailureException(SerializationInfo info, StreamingContext cxt) : base (info, cxt)
		{
			UtilsTrace.Trace.Write (UtilsTrace.eTraceLevel.Low, "CFE.CFE");
			UtilsTrace.Trace.Write (UtilsTrace.eTraceLevel.Low, "CFE.CFE.end");
		}

		#endregion Constructors + Fields


		#region Public Methods + Accessors

		public CommandBase Command
		{
			get 
			{
				return mCommand;
			}
		}

		public override string UIText
		{
			get 
			{
				return StringCache.Instance ["SE_CommandFailureException_UIText"];
			}
		}

		public override string UITitle
		{
			get 
			{
				return StringCache.Instance[ "SE_CommandFailureException_UITitle" ];
			}
		}

		public override eExceptionConsequence Consequence {
			get { 
				// A command failure rollbacks the command, so the model is still intact.
				return eExceptionConsequence.CONTINUE_WITH_NEXTACTION_ROLLBACK5;
			}
		}	
    
		#endregion Public Methods + Accessors


	} //Class CommandFailureException

	#endregion Internal Errors



} //Namespace
