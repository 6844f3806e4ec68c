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
        Detailed	= 4,
		// Names that callers across the program use for the level above.
		ERROR = Error,
		CRITICAL = Error,
		Warning = Error,
		WARN = Error,
		WARNING = Error,
		ERROR_LOW = Error,
		// Names that callers across the program use for the level above.
		METHOD_ENTRY = MethodEntry,
		METHOD_EXIT = MethodEntry,
		METHOD = MethodEntry,
		Method = MethodEntry,
		ENTRY = MethodEntry,
		Entry = MethodEntry,
		Exit = MethodEntry,
		EXIT = MethodEntry,
		FUNCTION = MethodEntry,
		Function = MethodEntry,
		FunctionCall = MethodEntry,
		TRACEFUNCTION = MethodEntry,
		ENTRYEXIT = MethodEntry,
		ENTRY_EXIT = MethodEntry,
		Entry_Exit = MethodEntry,
		ENTERLEAVE = MethodEntry,
		Entering = MethodEntry,
		Leaving = MethodEntry,
		eEntrance = MethodEntry,
		eEntry = MethodEntry,
		cMETHOD_ENTRY = MethodEntry,
		cMETHOD_EXIT = MethodEntry,
		METHOD_RETURN = MethodEntry,
		METHOD_ENTRY_EXIT = MethodEntry,
		METHODS = MethodEntry,
		CALL = MethodEntry,
		CALLTRACE = MethodEntry,
		TraceAllMethodBoundaries = MethodEntry,
		eTraceLevelComponentEntryExit = MethodEntry,
		TRACELEVEL_ENTRY_EXIT = MethodEntry,
		eAPIEntryExit = MethodEntry,
		eAPIEntry = MethodEntry,
		APIENTER = MethodEntry,
		API = MethodEntry,
		DEBUG_ENTER = MethodEntry,
		Constructor = MethodEntry,
		MF_LIFECYCLE = MethodEntry,
		_120_METHODS = MethodEntry,
		Function_and_Class = MethodEntry,
		FLOW = MethodEntry,
		flow = MethodEntry,
		TRACE_FLOW = MethodEntry,
		HEADING = MethodEntry,
		Crumb = MethodEntry,
		INFORMATION = MethodEntry,
		INFO = MethodEntry,
		Information = MethodEntry,
		INFORM = MethodEntry,
		MESSAGE_INFO = MethodEntry,
		NORMAL = MethodEntry,
		STANDARD = MethodEntry,
		Notice = MethodEntry,
		HIGH = MethodEntry,
		High = MethodEntry,
		HighLevel = MethodEntry,
		INFRA_INFO = MethodEntry,
		Progress = MethodEntry,
		FUNCTIONAL = MethodEntry,
		T1 = MethodEntry,
		TRACE = MethodEntry,
		// Names that callers across the program use for the level above.
		Set = SetterEntry,
		SET = SetterEntry,
		Get = SetterEntry,
		GET = SetterEntry,
		Property = SetterEntry,
		PROPERTY = SetterEntry,
		PROPERTIES = SetterEntry,
		PROPERTY_SET = SetterEntry,
		PROPERTY_ACCESS = SetterEntry,
		TRACEPROPERTIES = SetterEntry,
		TRACELEVEL_PROPERTIES = SetterEntry,
		Accessor = SetterEntry,
		eMethodAccessors = SetterEntry,
		Mutator = SetterEntry,
		Assignment = SetterEntry,
		DEBUG_ACCESSOR = SetterEntry,
		RECORD_PROPERTY_SETS = SetterEntry,
		RECORD_PROPERTY_GETS = SetterEntry,
		VARIABLE = SetterEntry,
		MEDIUM = SetterEntry,
		Medium = SetterEntry,
		medium = SetterEntry,
		Med = SetterEntry,
		MEDIUM_LEVEL_TRACING = SetterEntry,
		INTERMEDIATE = SetterEntry,
		LEVEL2 = SetterEntry,
		T2 = SetterEntry,
		TL3 = SetterEntry,
		_2 = SetterEntry,
		_3 = SetterEntry,
		DataScreen = SetterEntry,
		UICONTROL = SetterEntry,
		DIALOGUE = SetterEntry,
		CONTROL = SetterEntry,
		Control = SetterEntry,
		DataScreenSizing = SetterEntry,
		DataScreen_ShowStaticBitmap = SetterEntry,
		msCONTROL_STATUS = SetterEntry,
		RECORD_SECTION_NAMES = SetterEntry,
		METHOD_ENTRY_DETAILED = SetterEntry,
		METHODS_VERBOSE = SetterEntry,
		VERBOSE_FLOW = SetterEntry,
		DEBUG_MODEST = SetterEntry,
		// Names that callers across the program use for the level above.
		VERBOSE = Detailed,
		DEBUG = Detailed,
		Low = Detailed,
		T4 = Detailed,
		LOW = Detailed,
		Diagnostics = Detailed,
		LOW_LEVEL_TRACING = Detailed,
		FULL = Detailed,
		DEBUG1 = Detailed,
		Debug = Detailed,
		STACK1 = Detailed,
		low = Detailed,
		Verbose = Detailed,
		debug = Detailed,
		DEBUG_1_2 = Detailed,
		LOWEST = Detailed,
		DEBUG_DETAILED = Detailed,
		DEEP = Detailed,
		TRACE_DEBUG = Detailed,
		DUMP = Detailed,
		Finest = Detailed,
		Details = Detailed,
		DetailedInformation = Detailed,
		eDIAG = Detailed,
		Debug3 = Detailed,
		Internal = Detailed,
		DETAIL = Detailed,
		COM = Detailed,
		TRACE_DETAIL = Detailed,
		DBG_PATHS = Detailed,
		DATA = Detailed,
		LowDetail = Detailed,
		DEBUG_3 = Detailed,
		TM_VERYLOW = Detailed,
		DBG = Detailed,
		verbose = Detailed,
		ALL = Detailed,
		VERY_VERBOSE = Detailed,
		TRACE_DEBUG_2 = Detailed,
		DataDetails = Detailed,
		Internals = Detailed,
		DetailedTrace = Detailed,
		DROP_THROUGH = Detailed,
		DEBUG_4 = Detailed,
		eVerbose = Detailed,
		VERY_SPAMMY = Detailed,
		VERBOSE_MOST = Detailed,
		T5 = Detailed,
		Debug2 = Detailed,
		heavy_events = Detailed,
		eVolumetric = Detailed,
		eTraceLevelComponentDetail = Detailed,
		VERBOSE_MORE = Detailed,
		Excessive = Detailed,
		DEBUG_1_4 = Detailed,
		DEBUG_1_3 = Detailed,
		detail = Detailed,
		_4 = Detailed,
		VeryDetailedInformation = Detailed,
		EXTREME = Detailed,
		DETAILED = Detailed,
		CALCULATION = Detailed,
		BENCHMARK = Detailed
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
