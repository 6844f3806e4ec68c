/*
 * Event data carrying a new license key string, which is set once in the constructor and read back
 * through NewLicenseKey.
 */
using System;

namespace TalraBex.GUI.Licensing
{
	public class LicenseKeyUpdatedEventArgs : EventArgs
	{
        private string mNewLicenseKey = "";

        public LicenseKeyUpdatedEventArgs(string xiNewLicenseKey)
		{
			mNewLicenseKey = xiNewLicenseKey;
		}
        public string NewLicenseKey
        {
            get { return mNewLicenseKey; }
        }
	}
}
