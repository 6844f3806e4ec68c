namespace TalraBex.Common
{
	/// <summary>
	/// Determines what should happen in the case of an exception being thrown.
	/// </summary>
	public enum eExceptionConsequence
	{
		/// <summary>
		/// Program should exit
		/// </summary>
		Fatal,
		/// <summary>
		/// Program should tell the user that something has gone wrong
		/// </summary>
		Visible,
		/// <summary>
		/// This dialogue lets the user know what is going on
		/// </summary>
		Information,
		/// <summary>
		/// Not user visible
		/// </summary>
		Invisible,
		/// <summary>
		/// Use for to populate a <@see ExceptionConsequence> object when 
		/// parsing file.
		/// </summary>
		Unknown,

		// Names the callers use for these consequences.
		unknown = Unknown,
		eExit = Fatal,
		DataLoss = Visible,
		CONTINUE_WITH_NEXTACTION_ROLLBACK6 = Visible,
		CONTINUE_WITH_NEXTACTION_ROLLBACK5 = Information
	}
}
