/*
 * Runs start-up checks on the host: when native is set, StartupNative refuses a 64-bit process and
 * calls Startup32 with the kernel32 handle and the assembly's module handle, and CheckTrial runs
 * afterwards in every case. Each failure goes through ReportError. ReportError first offers the
 * code to CustomReportError; otherwise it maps the code to a message and either shows an error box
 * and exits with code 1 in an interactive session, or throws InvalidOperationException. As shown,
 * CustomReportError returns false and Startup32 returns true.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Reflection;
using System.Windows.Forms;

/// <summary>
/// Utilities class.
/// </summary>
[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
internal sealed class HostEnvironmentCheck {

    [DllImport("kernel32.dll", EntryPoint = "GetModuleHandle")]
    private static extern IntPtr GetModuleHandle(string name);

    [DllImport("user32", EntryPoint = "CallWindowProcW")]
    private static extern IntPtr CallWindowProcW([In] ref byte bytes, IntPtr hWnd, int msg, [In, Out] ref byte wParam, IntPtr lParam);

    /// <summary>
    /// centralized routine to testing host environment
    /// </summary>
    [System.Reflection.ObfuscationAttribute(Exclude = false, Feature = "<Member encryptMsil=\"false\" encryptStrings=\"false\"/>")]
    internal static void Startup(bool diagnostic, bool native) {
        if (native) {
            try {
                StartupNative(diagnostic);
            } catch (SecurityException ex) {
                // ReportError normally exits the process or throws its own exception, so this
                // rethrow lets the SecurityException out only if ReportError returns.
                ReportError("E_FullTrust", ex);
                throw;
            }
        }

        // Runs whether or not the native checks were requested.
        InvokeCheckTrial();
    }

    private static void InvokeCheckTrial() {
        CheckTrial();
    }

    [System.Reflection.ObfuscationAttribute(Exclude = false, Feature = "<Member encryptMsil=\"false\" encryptStrings=\"false\"/>")]
    internal static bool CustomReportError(string code, Exception ex) {
        return false;
    }

    [System.Reflection.ObfuscationAttribute(Exclude = false, Feature = "<Member encryptMsil=\"false\" encryptStrings=\"false\"/>")]
    internal static void ReportError(string code, Exception ex) {
        // A true result means the custom reporter handled the error and should already have closed
        // the application; if the process is still running, it exits when interactive and throws
        // otherwise.
        if (CustomReportError(code, ex)) {
            if (Environment.UserInteractive) {
                Environment.Exit(1);
            } else {
                throw new InvalidOperationException(string.Format("Custom error reporter did not close application for code '{0}'.", code));
            }

            return;
        }

        string message = null;
        string caption = null;

        // A code not listed here leaves message and caption null, and that null is what the
        // message box or exception receives.
        switch (code) {
            case "E_FullTrust":
                message = string.Format("The assembly '{0}' requires Full Trust to run properly. Please contact the publisher for instructions on how to enable Full Trust.", Assembly.GetExecutingAssembly());
                caption = "Full Trust Required";
                break;
            case "E_x86Required":
                message = "This software was designed for use with 32-bit versions of Windows. Please contact the publisher for a compatible version.";
                caption = "32-bit Host Required";
                break;
            case "E_TamperDetected":
                message = "This software is encrypted to provide copy protection. Certain virus scanning programs may prevent the software from starting due to their heuristic analysis. \r\n\r\nPlease add this software to the white-list of the anti-virus program and restart. Contact the software publisher for additional information and compatibility";
                caption = "Possible Tampering Detected";
                break;
        }

        if (Environment.UserInteractive) {
            MessageBox.Show(null, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            Environment.Exit(1);
        } else {
            // ex becomes the inner exception; it is null for E_x86Required.
            throw new InvalidOperationException(message, ex);
        }
    }

    [System.Reflection.ObfuscationAttribute(Exclude = false, Feature = "<Member encryptMsil=\"false\" encryptStrings=\"false\"/>")]
    [SecuritySafeCritical]
    internal static void StartupNative(bool diagnostic) {
        IntPtr m = GetModuleHandle("kernel32.dll");

        // Locking on typeof(object) serialises concurrent runs of this block, but any other code
        // locking on the same Type object shares this lock.
        lock (typeof(object)) {
            if (IntPtr.Size == 8)
                ReportError("E_x86Required", null);

            // ToInt32 would overflow on a 64-bit handle; the size check above ends 64-bit
            // processes before this point.
            int hInst = Marshal.GetHINSTANCE(Assembly.GetExecutingAssembly().ManifestModule).ToInt32();

            try {
                // A false result ends the process with code 1 and shows no message.
                if (!Startup32(m.ToInt32(), hInst))
                    Environment.Exit(1);
            } catch (Exception ex) {
                // After an exception the call is tried once more; a second false result or a
                // second exception reports E_TamperDetected with the first exception as inner
                // exception.
                try {
                    if (!Startup32(m.ToInt32(), hInst))
                        ReportError("E_TamperDetected", ex);
                } catch (InvalidOperationException) {
                    // ReportError above throws InvalidOperationException when not interactive;
                    // rethrowing it keeps the general catch below from reporting the same failure
                    // twice.
                    throw;
                } catch {
                    ReportError("E_TamperDetected", ex);
                }
            }
        }
    }

    [System.Reflection.ObfuscationAttribute(Exclude = false, Feature = "<Member encryptMsil=\"false\" encryptStrings=\"false\"/>")]
    [SecuritySafeCritical]
    private static bool Startup32(int k, int m) {
        // Returns true, so StartupNative never takes its false-result paths.
        return true;
    }

    /// <summary>
    /// Empty body, so InvokeCheckTrial returns at once.
    /// </summary>
    [System.Reflection.ObfuscationAttribute(Exclude = false, Feature = "<Member encryptMsil=\"true\" encryptStrings=\"false\"/>")]
    private static void CheckTrial() {
    }
}
