namespace TalraBex.Utils.Trace
{
	/// <summary>
	/// Where should the trace be written to as defined by user
	/// </summary>
	public enum eTraceDestination
	{
		File,
		Screen
	}
	/// <summary>
	/// Trace level dictates the verbosity of messages to be output
	/// Setting the level to Error will ensure that only error messages are written out
	/// Setting to brief will mean that all request messages are written to trace
	/// Setting to minimum will mean that all information messages are written to trace 
	/// Setting to None will indicate that no trace needs to be written out
	/// </summary>
	public enum eTraceLevel
	{
		None		= 0,
		Error		= 1,
		/// <summary>
		/// Brief and MethodEntry share the value 2, so they filter identically and converting 2
		/// back gives one of the two names.
		/// </summary>
		Brief		= 2, // Same as MethodEntry
		MethodEntry = 2, //Synonmoums with Brief
		/// <summary>
		/// Moderate and SetterEntry share 3 in the same way.
		/// </summary>
		Moderate	= 3, // Same as SetterEntry
		SetterEntry	= 3, // Synonmoums with Moderate
        Detailed	= 4
	}
	/// <summary>
	///  Trace can be configured to use the Static Trace level or a dynamic trace level. 
	/// In case of a dynamic trace, the Trace level setting is refreshed from the config file
	/// as trace messages are written. This allows the user to change the Trace level 
	/// settings anytime during the running of the application  
	/// In case of static behaviour as the name suggests the Trace is initialized 
	/// to the value stored in config file during construction and a change in the settings of the
	/// config file wont disturb a running product's trace behaviour 
	///	</summary>
	public enum eTraceBehaviour
	{
		/// <summary>
		/// Static is 0, the value used when TraceBehaviour is missing or undefined.
		/// </summary>
		Static,
		Dynamic	
	}
}
