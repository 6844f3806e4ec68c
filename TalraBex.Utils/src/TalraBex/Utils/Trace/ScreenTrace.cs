using System;

namespace TalraBex.Utils.Trace
{
	/// <summary>
	/// ScreenTrace is derived from BaseTrace and is used for outputting 
	/// the trace of a Product to Screen.
	/// </summary> 
	internal class ScreenTrace : BaseTrace
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public ScreenTrace():base()
		{ 
		}
		/// <summary>
		/// This method is called internally by the Trace object to write 
		/// information onto the screen
		/// </summary>
		/// <param name="xiTraceLevel">the Level or output: Error/Breif/Minimum</param>
		/// <param name="xiText">Actual information that has to be logged</param> 
		public override void Write(eTraceLevel xiTraceLevel, string xiText)
		{
			if (ShouldWriteOutput(xiTraceLevel))
			{
				string formattedText = FormatOutput(xiText);
				// Like the file writer, output is written without a trailing newline.
				Console.Write(formattedText);
			}
			else
				return;
		}
	}
}
