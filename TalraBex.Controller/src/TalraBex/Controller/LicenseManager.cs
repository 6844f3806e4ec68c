using System;
using System.Globalization;
using Microsoft.Win32;
using TalraBex.ConfigLibrary;
using TalraBex.DataModel.UIState;
using TalraBex.Utils.Trace;

namespace TalraBex.Controller
{
	/// <summary>
	/// The program's licence. A new installation runs as a trial of TRIAL_DAYS days counted from
	/// its first start, which is kept with the program's other settings. The program holds no key
	/// check and no activation client, so no licence key is ever accepted, and a licence can only
	/// be transferred through the transfer server, which refuses.
	/// </summary>
	public class LicenseManager
	{
		/// <summary>
		/// The deactivation results that the transfer dialogues handle.
		/// </summary>
		public enum eDeactivationStatus
		{
			SUCCEEDED,
			FAILED,
			OTHER_ERROR,
			TOO_MANY_ACTIVATIONS,
			KEY_NOT_FOUND,
			UnknownError,
			UnlicensedComputer,
			InvalidChallenge
		}

		/// <summary>
		/// The length of the trial in days.
		/// </summary>
		public const int TRIAL_DAYS = 30;

		private const string TRIAL_START = "TrialStart";
		private const string LAST_USED = "LastUsed";
		/// <summary>
		/// The per-user key under which Config keeps its categories.
		/// </summary>
		private const string USER_SETTINGS_KEY = @"Software\BrisaNo\UserData\";

		private static readonly LicenseManager mInstance = new LicenseManager();

		private bool mTrialModeCached;
		private bool mTrialModeIsCached;

		private LicenseManager()
		{
		}

		public static LicenseManager Instance
		{
			get { return mInstance; }
		}

		/// <summary>
		/// True while no licence is active, so the program runs as a trial.
		/// </summary>
		public bool TrialMode()
		{
			return !LicenseActive();
		}

		/// <summary>
		/// TrialMode as first asked in this run, for the dialogues.
		/// </summary>
		public bool TrialModeCached()
		{
			if (!mTrialModeIsCached)
			{
				mTrialModeCached = TrialMode();
				mTrialModeIsCached = true;
			}
			return mTrialModeCached;
		}

		/// <summary>
		/// True while a licence is active or the trial has not expired.
		/// </summary>
		public bool LicenseValid()
		{
			return LicenseActive() || TrialDaysLeft() > 0;
		}

		/// <summary>
		/// Whole days left in the trial; 0 once it has expired.
		/// </summary>
		public int TrialDaysLeft()
		{
			DateTime start = TrialStart();
			DateTime now = Now();
			// A start later than the latest known time is not one this installation recorded.
			if (start > now)
			{
				return 0;
			}
			double left = TRIAL_DAYS - (now - start).TotalDays;
			return left > 0 ? (int)Math.Ceiling(left) : 0;
		}

		/// <summary>
		/// The licence key as entered, for display; never null.
		/// </summary>
		public string LicenseKeyText
		{
			get
			{
				return Config.Instance.ReadString(Constants.Config.ValueNames.Licensing.LICENSE_KEY, Constants.Config.RegistryKeys.SubKeys.LICENSING, "", false) ?? "";
			}
		}

		/// <summary>
		/// A number that stays the same for this computer.
		/// </summary>
		public int GetComputerCode()
		{
			string machine = Environment.MachineName.ToUpperInvariant();
			int code = 17;
			foreach (char c in machine)
			{
				code = unchecked(code * 31 + c);
			}
			return code & 0x7FFFFFFF;
		}

		/// <summary>
		/// Records the time of use, so that setting the clock back does not give back trial days.
		/// </summary>
		public void UpdateLastUsedTime()
		{
			DateTime now = Now();
			Config.Instance.WriteString(LAST_USED, Constants.Config.RegistryKeys.SubKeys.LICENSING, now.ToString("o", CultureInfo.InvariantCulture), false);
		}

		/// <summary>
		/// Whether the licence allows the given view.
		/// </summary>
		public bool CheckViewType(eViewType xiViewType)
		{
			return LicenseValid();
		}

		/// <summary>
		/// Gives this computer's licence back through the transfer server.
		/// </summary>
		public eDeactivationStatus Deactivate()
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "LicenseManager.Deactivate()");
			try
			{
				ChallengeData challenge = new TransferService().StartDeactivation(LicenseNumber(), GetComputerCode());
				// Without an active licence there is no key to answer the server's challenge with.
				if (challenge == null || !LicenseActive())
				{
					return eDeactivationStatus.KEY_NOT_FOUND;
				}
				return eDeactivationStatus.FAILED;
			}
			catch (System.Net.WebException)
			{
				return eDeactivationStatus.FAILED;
			}
			catch (Exception)
			{
				return eDeactivationStatus.OTHER_ERROR;
			}
		}

		/// <summary>
		/// The telephone transfer: answers the challenge that support reads out with the response
		/// code. Throws a DeactivationException when that cannot be done.
		/// </summary>
		public string DeactivateManually(string xiChallenge)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "LicenseManager.DeactivateManually()");
			if (xiChallenge == null || xiChallenge.Trim().Length == 0)
			{
				throw new DeactivationException(eDeactivationStatus.InvalidChallenge, "No challenge was given.");
			}
			// There is no active licence on this computer to give back.
			throw new DeactivationException(eDeactivationStatus.UnlicensedComputer, "This computer holds no active licence.");
		}

		/// <summary>
		/// No key check or activation client exists, so no licence is ever active.
		/// </summary>
		private bool LicenseActive()
		{
			return false;
		}

		private int LicenseNumber()
		{
			return 0;
		}

		/// <summary>
		/// The first start of this installation, recorded on first asking.
		/// </summary>
		private DateTime TrialStart()
		{
			string stored = ReadUserValue(TRIAL_START);
			DateTime start;
			if (string.IsNullOrEmpty(stored))
			{
				start = DateTime.UtcNow;
				Config.Instance.WriteString(TRIAL_START, Constants.Config.RegistryKeys.SubKeys.LICENSING, start.ToString("o", CultureInfo.InvariantCulture), false);
				return start;
			}
			if (!DateTime.TryParse(stored, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out start))
			{
				// A start that cannot be read counts as long past.
				return DateTime.MinValue;
			}
			return start.ToUniversalTime();
		}

		/// <summary>
		/// Reads a licensing value from the user's own settings store, where Config writes it.
		/// Config's own readers also fall back to machine-wide and file settings, which must not
		/// set the trial's dates.
		/// </summary>
		private string ReadUserValue(string xiName)
		{
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(USER_SETTINGS_KEY + Constants.Config.RegistryKeys.SubKeys.LICENSING))
			{
				return key == null ? null : key.GetValue(xiName) as string;
			}
		}

		/// <summary>
		/// The later of the clock and the last recorded use.
		/// </summary>
		private DateTime Now()
		{
			DateTime now = DateTime.UtcNow;
			string stored = ReadUserValue(LAST_USED);
			DateTime lastUsed;
			if (!string.IsNullOrEmpty(stored) && DateTime.TryParse(stored, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out lastUsed) && lastUsed.ToUniversalTime() > now)
			{
				return lastUsed.ToUniversalTime();
			}
			return now;
		}
	}
}
