using TalraBex.ConfigLibrary;
using System;
using System.IO;

namespace TalraBex.Utils.Trace
{	
	/// <summary>
	/// FileTrace is derived from base trace and is used for outputting trace of
	/// a software product to a file.
	/// </summary>
	internal class FileTrace : BaseTrace
	{
		#region Variables
		//
		// Private variables
		//
		private StreamWriter mStreamWriter;
		private string mFilePath;
		/// <summary>
		/// Starts true; it turns false for good once opening or writing the file fails.
		/// </summary>
		private bool mOutputToFile = true; 
		#endregion

		#region Constructor - Destructor
		/// <summary>
		/// Default tracefile constructor
		/// </summary>
		public FileTrace():base()
		{ 
			// Get the name of the file used for Trace, from Config, with an 
			// empty BaseName (inidcating no specific section)
			mFilePath = Config.Instance.ReadString("TraceFile","", @"C:\Program Files\TalraBex\TalraBexTrace.txt",false);
			
			try
			{	// Only set up the file if we need to trace
				// At level None no file is opened, and mStreamWriter stays null.
				if (mInstanceTraceLevel > eTraceLevel.None)
				{	
					SetUpFile(mFilePath);
				}
			}
			catch(Exception)
			{
				// We cannot set up the file, so output to console
				mOutputToFile = false;
				// We also will not log this error.
			}
		}
		/// <summary>
		/// Cleanup and close the streams
		/// </summary>
		~FileTrace()
		{
		
			try	
			{
				// The finalizer may run after Close, so it checks the stream before flushing; any
				// failure is ignored.
				if ((mStreamWriter != null) && (mStreamWriter.BaseStream  != null))
				{	
				
					mStreamWriter.Flush();
					mStreamWriter.Close();
				}
			}
			catch (Exception)
			{		
			}
		}
		#endregion

		#region Close methods
		/// <summary>
		/// Close trace file stream. Stream once closed cannot be used unless re-opened.
		/// </summary>
		public override void Close()
		{
			if (mStreamWriter != null)
			{
				mStreamWriter.Flush();		
				mStreamWriter.Close();		
			}
			base.Close();
		}
		/// <summary>
		/// Flush buffered text to file.
		/// </summary>
		public override void Flush()
		{
			if (mStreamWriter != null)
			{
				mStreamWriter.Flush();
			}
			
			base.Flush();
		}
		#endregion

		#region SetUpFile method
		/// <summary>
		/// Set up the file stream to output data to the file. This can also handle outputting to
		/// file names with date and time stamps
		/// </summary>
		/// <param name="xiFilename">The file name to be used</param>
		private void SetUpFile(string xiFilename)
		{
			FileInfo fileInfo = new FileInfo(xiFilename);
			DirectoryInfo directoryInfo = fileInfo.Directory;

			// The folder is created only when the file is missing too; if creation fails the
			// constructor falls back to the console.
			if ((!fileInfo.Exists)&&(!directoryInfo.Exists))
				directoryInfo.Create();
	
			try
			{ 
				// FileShare.None locks the file, so a second process opening the same path falls
				// into the catch.
				FileStream fileStream = new FileStream (xiFilename,
					FileMode.Append,FileAccess.Write,FileShare.None); 
				mStreamWriter = new StreamWriter(fileStream);
			}
			catch
			{
				// The file we tried to open was probably in use, or
				// the file could have been left open
				FileStream fileStream = new FileStream (
					Path.Combine(fileInfo.DirectoryName, DateTime.Now.ToString("yyyyMMdd_HHmmss")+"_"+
					fileInfo.Name), 
					FileMode.Append,FileAccess.Write,FileShare.None); 
				// The fallback name prefixes a timestamp, e.g. 20240101_093000_TalraBexTrace.txt
				// style, in the same folder.
				mStreamWriter = new StreamWriter(fileStream);
			}
		}
		#endregion

		#region Write Method
		/// <summary>
		/// Writes information of different levels to the Trace output file.
		/// </summary>
		/// <param name="xiTraceLevel">the Level or output: Error/Breif/Minimum</param>
		/// <param name="xiText">Actual information that has to be logged</param>
		public override void Write(eTraceLevel xiTraceLevel, string xiText)
		{
			if (ShouldWriteOutput(xiTraceLevel))
			{
				string formattedText = FormatOutput(xiText);

				if (mOutputToFile)
				{
					try // to write to the trace logfile
					{
						// No newline is added, so messages run together unless the caller supplies
						// one.
						if (mStreamWriter == null)
						{
							SetUpFile(mFilePath);
						}
						mStreamWriter.Write(formattedText);
						// SingleStepTrace is read from config on every message; when true, each
						// message is flushed at once.
						if (Config.Instance.ReadBool("SingleStepTrace","",false))
						{
							mStreamWriter.Flush();
						}
					}
					catch(Exception)
					{	// We cannot write to the file. Let's see if the following works.
						// After one failed write all later output goes to the console for the life
						// of this instance.
						mOutputToFile = false;
						Console.Write(formattedText);
						// We also will not log this error.
					}
				}
				else // write to console
				{
					Console.Write(formattedText);
				}
			}
			else
				return;
		}
		#endregion

	}
}
