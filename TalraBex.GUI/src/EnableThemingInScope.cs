using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using TalraBex.Utils.Trace;

namespace TalraBex.GUI
{
	/// <summary>
	/// Turns on visual styles (the version 6 common controls) for the windows created while an
	/// instance is alive, by activating the common-controls manifest that Windows Forms carries.
	/// Where there is no Windows activation context (another platform, or themes switched off)
	/// the scope does nothing and the windows keep the classic look.
	/// </summary>
	public class EnableThemingInScope : IDisposable
	{
		private IntPtr mCookie = IntPtr.Zero;

		private static readonly object sLock = new object();
		private static IntPtr sActivationContext = IntPtr.Zero;
		private static bool sContextCreated;

		public EnableThemingInScope(bool xiEnable)
		{
			Trace.Write(eTraceLevel.ENTRY, "Entry: EnableThemingInScope.EnableThemingInScope()");

			if (xiEnable && Environment.OSVersion.Platform == PlatformID.Win32NT && OSFeature.Feature.IsPresent(OSFeature.Themes))
			{
				if (EnsureActivationContextCreated())
				{
					if (!ActivateActCtx(sActivationContext, out mCookie))
					{
						mCookie = IntPtr.Zero;
					}
				}
			}

			Trace.Write(eTraceLevel.ENTRY, "Exit : EnableThemingInScope.EnableThemingInScope()");
		}

		public void Dispose()
		{
			if (mCookie != IntPtr.Zero)
			{
				if (DeactivateActCtx(0, mCookie))
				{
					mCookie = IntPtr.Zero;
				}
			}
		}

		/// <summary>
		/// Creates, once per process, the activation context from the manifest resource (id 101)
		/// of the Windows Forms assembly.
		/// </summary>
		private static bool EnsureActivationContextCreated()
		{
			lock (sLock)
			{
				if (!sContextCreated)
				{
					sContextCreated = true;

					ACTCTX lContext = new ACTCTX();
					lContext.cbSize = Marshal.SizeOf(typeof(ACTCTX));
					lContext.lpSource = typeof(Form).Assembly.Location;
					lContext.lpResourceName = (IntPtr)101;
					lContext.dwFlags = ACTCTX_FLAG_RESOURCE_NAME_VALID;

					try
					{
						IntPtr lHandle = CreateActCtx(ref lContext);
						if (lHandle != INVALID_HANDLE_VALUE)
						{
							sActivationContext = lHandle;
						}
					}
					catch (DllNotFoundException)
					{
					}
					catch (EntryPointNotFoundException)
					{
					}
				}

				return sActivationContext != IntPtr.Zero;
			}
		}

		private static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);
		private const int ACTCTX_FLAG_RESOURCE_NAME_VALID = 0x008;

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct ACTCTX
		{
			public int cbSize;
			public int dwFlags;
			public string lpSource;
			public ushort wProcessorArchitecture;
			public ushort wLangId;
			public string lpAssemblyDirectory;
			public IntPtr lpResourceName;
			public string lpApplicationName;
			public IntPtr hModule;
		}

		[DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
		private static extern IntPtr CreateActCtx(ref ACTCTX actctx);

		[DllImport("kernel32.dll")]
		private static extern bool ActivateActCtx(IntPtr hActCtx, out IntPtr lpCookie);

		[DllImport("kernel32.dll")]
		private static extern bool DeactivateActCtx(int dwFlags, IntPtr lpCookie);
	}
}
