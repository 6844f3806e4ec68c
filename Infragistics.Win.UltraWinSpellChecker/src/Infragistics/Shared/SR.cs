/*
 * Reads localized strings and objects from this assembly's embedded resources through one lazily
 * created shared instance. GetString asks the resource customizer first and falls back to the
 * resources, while GetUncustomizedString goes straight to the resources. Both paths meet in
 * GetStringHelper, which also applies optional format arguments. GetObject runs the same ordered
 * search for non-string resources.
 */
using System;
using System.Resources;
using System.Reflection;
using System.Globalization;

namespace Infragistics.Shared
{
	internal sealed class SR
	{
		#region loader
		private static SR loader;
		/// <summary>
		/// The first null test skips the lock once the instance exists. The second test, inside the
		/// lock, stops two threads that both saw null from each building one.
		/// </summary>
		private static SR GetLoader()
		{
			if(loader == null)
			{
				lock(typeof(SR))
				{
					if (loader == null)
						loader = new SR();
				}
			}
			return loader;
		}
		#endregion loader

		#region resources
		private ResourceManager[] resources;
		/// <summary>
		/// Splits the ';'-separated base names, skips empty entries, and creates one
		/// ResourceManager per name over this class's assembly. With the single name here, the
		/// array holds one manager.
		/// </summary>
		private SR()
		{
            string rmn = "Infragistics.Win.UltraWinSpellChecker.strings";
			string[] resourceManagerNames = rmn.Split(';');
			int realCount = 0;
			foreach(string s in resourceManagerNames)
				if (s != null && s.Length > 0)
					realCount++;
			resources = new ResourceManager[realCount];

			Assembly assembly = this.GetType().Assembly;
			int i = 0;
			foreach(string s in resourceManagerNames)
				if (s != null && s.Length > 0)
					resources[i++] = new ResourceManager(s, assembly);
		}
		#endregion resources

		#region GetString
		public static string GetString(string name)
		{
			return GetString(null, name);
		}
		public static string GetString(string name, params object[] args)
		{
			return GetString(null, name, args);
		}
		public static string GetString(CultureInfo culture, string name)
		{
			return GetString(culture, name, null);
		}

		public static string GetString(CultureInfo culture, string name, params object[] args)
		{
			return GetStringHelper(true, culture, name, args);
		}

		/// <summary>
		/// Customized text wins when allowed. A key found nowhere returns an empty string rather
		/// than null.
		/// </summary>
		private static string GetStringHelper(bool allowCustomizedStrings, CultureInfo culture, string name, params object[] args)
		{
			string s = null;

			if (allowCustomizedStrings)
				s = ResourceCustomizerLocator.Customizer.GetCustomizedString(name);

			// If we didnt find the string in the customization string table, look it up in the resources defined
			// in this class.
			if (s == null)
			{
				SR sr = GetLoader();

				if (sr == null)
					return String.Empty;

				s = sr.GetString(name, culture);

				if (s == null)
					s = string.Empty;
			}

            // Format strings take any args
            if (args != null && args.Length > 0 && s.Length > 2)
			{
				// Formatting runs only when there is at least one argument and the text is longer
				// than two characters. Any exception is swallowed, and the unformatted text is
				// returned.
				try{
					// Make sure strings that don't need args, such as \\r\\n are excluded from getting format
					s = string.Format(null, s, args);
				}
				catch{ }
			}

			return s;
		}

		/// <summary>
		/// Managers are tried in array order, and the first non-null match wins. Null means that no
		/// manager holds the key.
		/// </summary>
		private string GetString(string name, CultureInfo culture)
		{
			foreach(ResourceManager rm in resources)
			{
				string s = rm.GetString(name, culture);
				if (s != null)
					return s;
			}
			return null;
		}
		#endregion GetString

		#region GetUncustomizedString
		public static string GetUncustomizedString(string name)
		{
			return GetUncustomizedString(null, name);
		}
		public static string GetUncustomizedString(string name, params object[] args)
		{
			return GetUncustomizedString(null, name, args);
		}
		public static string GetUncustomizedString(CultureInfo culture, string name)
		{
			return GetUncustomizedString(culture, name, null);
		}

		public static string GetUncustomizedString(CultureInfo culture, string name, params object[] args)
		{
			return GetStringHelper(false, culture, name, args);
		}
		#endregion GetUncustomizedString

		#region GetObject
		public static Object GetObject(string name)
		{
			return GetObject(null, name);
		}

		public static Object GetObject(CultureInfo culture, string name)
		{
			SR sr = GetLoader();

			if (sr == null)
				return null;

			return sr.GetObject(name, culture);
		}

		private Object GetObject(string name, CultureInfo culture)
		{
			foreach(ResourceManager rm in resources)
			{
				Object o = rm.GetObject(name, culture);
				if (o != null)
					return o;
			}
			return null;
		}
		#endregion GetObject
	}}
