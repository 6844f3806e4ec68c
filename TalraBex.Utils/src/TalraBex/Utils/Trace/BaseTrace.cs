using TalraBex.ConfigLibrary;
using System;

namespace TalraBex.Utils.Trace
{
	/// <summary>
	/// Base class for Trace mechanism, which defines interface for derived classes.
	/// </summary>
	internal class BaseTrace
	{
		protected eTraceLevel mInstanceTraceLevel;
		protected eTraceBehaviour mInstanceTraceBehaviour;
		/// <summary>
		/// Base trace constructor
		/// </summary>
		public BaseTrace()
		{
			// Behaviour is read once, on construction; only the level can change later.
			eTraceBehaviour defaultBehaviour = eTraceBehaviour.Static;
			int defaultBehaviourInt = (int) defaultBehaviour;
			int behaviourInt = Config.Instance.ReadInt("TraceBehaviour","", defaultBehaviourInt);
		
			if (Enum.IsDefined(typeof(eTraceBehaviour),behaviourInt)) 
  
			{ 
				mInstanceTraceBehaviour = (eTraceBehaviour)behaviourInt;
			} 
			else 
			{
				mInstanceTraceBehaviour = defaultBehaviour;				
			}
			// The level is read here so both static and dynamic behaviour start with a level set.
			RefreshDynamicConfig();
		}
		/// <summary>
		/// Virtual Close methods to close the output stream
		/// </summary>
		public virtual void Close()
		{
		}
		/// <summary>
		/// Virtual Flush method to commit changes to the output
		/// </summary>
		public virtual void Flush()
		{
		}
		/// <summary>
		/// This manages refreshing trace parameters that are allowed 
		/// to be changed while the System is running.
		/// </summary>
		protected void RefreshDynamicConfig()
		{
			eTraceLevel defaultLevel = eTraceLevel.None;
			int defualtInt = (int) defaultLevel;
			// Unset or undefined values give None, so nothing is traced by default.
			int levelInt = Config.Instance.ReadInt("TraceLevel","",defualtInt);
			if (Enum.IsDefined(typeof(eTraceLevel),levelInt)) 
  
			{ 
				mInstanceTraceLevel = (eTraceLevel)levelInt;
			} 
			else 
			{
				mInstanceTraceLevel = defaultLevel;				
			}
		}
		/// <summary>
		/// Virtual Write method 
		/// </summary>
		/// <param name="xiTraceLevel">the Level or output: Error/Breif/Minimum</param>
		/// <param name="xiText">Actual information that has to be logged</param>
		public virtual void Write(eTraceLevel xiTraceLevel, string xiText)
		{
		}
		/// <summary>
		/// Determines if the output has to be written or not. This method is called by derived classes.
		/// </summary>
		/// <param name="xiTraceLevel">Trace level of incoming message</param>
		/// <returns>boolean to write output or not</returns>
		protected bool ShouldWriteOutput(eTraceLevel xiTraceLevel)
		{
			if(mInstanceTraceBehaviour == eTraceBehaviour.Dynamic)
			{
				// In Dynamic mode the config is read again on every message, costing a config read
				// per call.
				RefreshDynamicConfig(); //Keep overriding the variables with real time values
			}
			// Higher levels are more verbose: a message goes out when its level is at or below the
			// configured level, e.g. level Brief (2) passes Error (1) and Brief but not Detailed
			// (4).
			return (mInstanceTraceLevel >= xiTraceLevel);
		}

		/// <summary>
		/// Formats the output with date and time
		/// </summary>
		/// <param name="xiText">string to be formatted</param>
		/// <returns>Formatted string</returns>
		protected string FormatOutput(string xiText)
		{
			// "G" is the general date and long time pattern of the current culture, so the stamp
			// varies by locale.
			return "["+DateTime.Now.ToString("G")+"]: " + xiText;
		}
	}
}
