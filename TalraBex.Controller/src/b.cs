/*
 * Runs startup checks before the application proceeds. Startup optionally runs the native path,
 * then the trial check. StartupNative rejects 64-bit processes, then calls Startup32 with the
 * kernel32 handle and the executing module's HINSTANCE, retrying once and reporting tampering if
 * the retry also fails. ReportError turns a short code into a message: in an interactive session
 * it shows a dialog and exits, and otherwise it throws. Codes missing from its switch leave the
 * message and title null.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;

#pragma warning disable 0414
internal class b {

	[DllImport("user32", EntryPoint = "CallWindowProcW")]
	private static extern IntPtr CallWindowProcW([In] ref byte bytes, IntPtr hWnd, int msg, [In, Out] ref byte wParam, IntPtr lParam);
	
	[DllImport("kernel32.dll")]
	private static extern IntPtr GetModuleHandle(string name);
	#region Startup
	[Obfuscation(Exclude=false, Feature="<Member encryptMsil=\"false\" encryptStrings=\"false\"/>")]
	internal static void Startup(bool diagnostic, bool native) {
		// A SecurityException from the native path is reported under the full-trust code.
		if (native) {
		try {
		{
			StartupNative(diagnostic);
		}
		}catch (SecurityException ex){
				// Diagnostic: assembly needs FT
				ReportError("E_FullTrust", ex);
				throw;
			}

		}

		// Runs whether or not native startup was requested.
		InvokeCheckTrial();
	}

	private static void InvokeCheckTrial() {
		CheckTrial();
	}

	[Obfuscation(Exclude=false, Feature="<Member encryptMsil=\"false\" encryptStrings=\"false\"/>")]
	internal static bool CustomReportError(string code, Exception ex) {
		return false;
	}

	[Obfuscation(Exclude=false, Feature="<Member encryptMsil=\"false\" encryptStrings=\"false\"/>")]
	internal static void ReportError(string code, Exception ex) {
		if (CustomReportError(code, ex)) {
			if (Environment.UserInteractive) {
				Environment.Exit(1);
			}
			throw new InvalidOperationException(
				string.Format("Custom error reporter did not close application for code '{0}'.", code));
		}

		string message = null;
		string title = null;

		switch (code) {

		case "E_FullTrust":
			// Diagnostic: assembly needs FT
			{
			message = string.Format("The assembly '{0}' requires Full Trust to run properly. Please contact the publisher for instructions on how to enable Full Trust.", Assembly.GetExecutingAssembly());
			title = "Full Trust Required";
			}
			break;
		case "E_x86Required":
			// Diagnostic: x64 host process
			{
			message = "This software was designed for use with 32-bit versions of Windows. Please contact the publisher for a compatible version.";
			title = "32-bit Host Required";
			}
			break;
		case "E_TamperDetected":
			// Diagnostic: corrupted native routines.
			{
			message = "This software is encrypted to provide copy protection. Certain virus scanning programs may prevent the software from starting due to their heuristic analysis. \r\n\r\nPlease add this software to the white-list of the anti-virus program and restart. Contact the software publisher for additional information and compatibility";
			title = "Possible Tampering Detected";
			}
			break;
		}

		if (Environment.UserInteractive) {
			MessageBox.Show(null, message, title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			Environment.Exit(1);
		}
		throw new InvalidOperationException(message, ex);
	}
	#endregion

	[Obfuscation(Exclude=false, Feature="<Member encryptMsil=\"true\" encryptStrings=\"false\"/>")]
	private static void CheckTrial() {
	}

	[SecuritySafeCritical]
	[Obfuscation(Exclude=false, Feature="<Member encryptMsil=\"false\" encryptStrings=\"false\"/>")]
	internal static void StartupNative(bool diagnostic) {

		IntPtr module = GetModuleHandle("kernel32.dll");
		int Mask;
		// Locks on typeof(object), an object shared across the process, so concurrent callers run
		// these checks one at a time.
		lock (typeof(object)) {

			// Diagnostic: x64 process
			if (IntPtr.Size == 8) {
				ReportError("E_x86Required", null);
			}

			// The module's instance handle is truncated to 32 bits and passed to Startup32 as its
			// module argument.
			Mask = Marshal.GetHINSTANCE(Assembly.GetExecutingAssembly().ManifestModule).ToInt32();

			try {
				// A false result exits with code 1 and shows no message; an exception instead
				// triggers one retry, where either a false result or a further exception is
				// reported as tampering.
				if (Startup32(module.ToInt32(), Mask) == false) {
					Environment.Exit(1);
				}
			}catch (Exception ex){
				try {
					if (Startup32(module.ToInt32(), Mask) == false) {
						ReportError("E_TamperDetected", ex);
					}
				}catch (InvalidOperationException){
					throw;
				}catch {
					// Diagnostic: corrupted code (call targets)
					ReportError("E_TamperDetected", ex);
				}
			}

		}
	}

	[Obfuscation(Exclude=false, Feature="<Member encryptMsil=\"false\" encryptStrings=\"false\"/>")]
	[SecuritySafeCritical]
	private static bool Startup32(int kernel, int module) {
			return true;
	}
}
#pragma warning restore 0414
