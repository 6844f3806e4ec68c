/*
 * Reads and writes named settings, looking first in the Windows registry under a Software subkey
 * per category and then in the application's appSettings file. Each public reader goes through an
 * internal helper that tries the registry first and the file second, and it turns any exception
 * into the caller's default. Registry lookups pass through ReadRegistryObject, which remembers
 * every result, including misses, in a static table keyed by category, name and machine flag. Each
 * write removes that key, so the next read goes back to the registry. Writes go only to the
 * registry: booleans are stored as the integers 0 and 1, and string lists as one delimited string.
 */
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace TalraBex.ConfigLibrary
{
	/// <summary>
	/// Singleton reached through Instance; the constructor is private and both caches are static,
	/// so all callers share the same cached values.
	/// </summary>
	public class Config
	{
		private static Config mInstance = new Config();

		/// <summary>
		/// Holds appSettings values by name once they are found; entries are never removed, and
		/// ClearRegistryCache leaves them in place.
		/// </summary>
		private static Hashtable mCache = new Hashtable();

		/// <summary>
		/// Maps a composite key to the registry value or to null, so a missing value is not looked
		/// up again until that key is written or the cache is cleared.
		/// </summary>
		private static Hashtable mRegistryCache = new Hashtable();

		public static Config Instance => mInstance;

		/// <summary>
		/// The recent-file slots: value names under the RecentFiles category.
		/// </summary>
		public const string RECENT_FILE_ENTRY_1 = "RecentFile1";
		public const string RECENT_FILE_ENTRY_2 = "RecentFile2";
		public const string RECENT_FILE_ENTRY_3 = "RecentFile3";
		public const string RECENT_FILE_ENTRY_4 = "RecentFile4";
		public const string VALUE_ENTRY = TalraBex.Constants.Config.RegistryKeys.SubKeys.RECENTFILES;

		private Config()
		{
		}

		/// <summary>
		/// Any exception while reading, such as a registry value that is not numeric, yields
		/// xiDefault instead of propagating.
		/// </summary>
		public bool ReadBool(string xiName, string xiCategory, bool xiDefault)
		{
			try
			{
				if (!ReadBoolInternal(xiName, xiCategory, out var xoValue))
				{
					return xiDefault;
				}
				return xoValue;
			}
			catch
			{
				return xiDefault;
			}
		}

		public string ReadString(string xiName, string xiCategory, string xiDefault)
		{
			return ReadString(xiName, xiCategory, xiDefault, false);
		}

		public string ReadString(string xiName, string xiCategory, string xiDefault, bool xiMachine)
		{
			try
			{
				if (!ReadStringInternal(xiName, xiCategory, out var xoValue, xiMachine))
				{
					return xiDefault;
				}
				return xoValue;
			}
			catch
			{
				return xiDefault;
			}
		}

		/// <summary>
		/// A missing value returns the xiDefault list itself. Empty pieces are dropped: with
		/// delimiter "; ", the text "a; b; ; c" gives a, b and c.
		/// </summary>
		public List<string> ReadListOfStrings(string xiName, string xiCategory, List<string> xiDefault, string xiDelimiter, bool xiMachine)
		{
			string text = ReadString(xiName, xiCategory, null, xiMachine);
			if (text == null)
			{
				return xiDefault;
			}
			return text.Split(new string[1] { xiDelimiter }, StringSplitOptions.RemoveEmptyEntries).ToList();
		}

		public int ReadInt(string xiName, string xiCategory, int xiDefault)
		{
			try
			{
				if (!ReadIntInternal(xiName, xiCategory, out var xoValue))
				{
					return xiDefault;
				}
				return xoValue;
			}
			catch
			{
				return xiDefault;
			}
		}

		/// <summary>
		/// The file is consulted only when the registry has no usable value.
		/// </summary>
		private bool ReadBoolInternal(string xiName, string xiCategory, out bool xoValue)
		{
			if (!ReadRegistryBool(xiName, xiCategory, out xoValue) && !ReadFileBool(xiName, out xoValue))
			{
				xoValue = false;
				return false;
			}
			return true;
		}

		private bool ReadStringInternal(string xiName, string xiCategory, out string xoValue, bool xiMachine)
		{
			if (!ReadRegistryString(xiName, xiCategory, out xoValue, xiMachine) && !ReadFileString(xiName, out xoValue))
			{
				xoValue = string.Empty;
				return false;
			}
			return true;
		}

		private bool ReadIntInternal(string xiName, string xiCategory, out int xoValue)
		{
			if (!ReadRegistryInt(xiName, xiCategory, out xoValue) && !ReadFileInt(xiName, out xoValue))
			{
				xoValue = int.MinValue;
				return false;
			}
			return true;
		}

		public void WriteBool(string xiName, string xiCategory, bool xiValue)
		{
			WriteRegistryBool(xiName, xiCategory, xiValue);
		}

		public void WriteString(string xiName, string xiCategory, string xiValue)
		{
			WriteString(xiName, xiCategory, xiValue, false);
		}

		public void WriteString(string xiName, string xiCategory, string xiValue, bool xiMachine)
		{
			WriteRegistryString(xiName, xiCategory, xiValue, xiMachine);
		}

		/// <summary>
		/// DefaultIfEmpty turns an empty list into a single null item, so Aggregate returns null
		/// and an empty string is written. For example, a and b joined with "; " become "a; b".
		/// </summary>
		public void WriteListOfStrings(string xiName, string xiCategory, List<string> xiValue, string xiDelimiter, bool xiMachine)
		{
			string xiRegistryString = xiValue.DefaultIfEmpty().Aggregate((string current, string next) => current + xiDelimiter + next) ?? string.Empty;
			WriteRegistryString(xiName, xiCategory, xiRegistryString, xiMachine);
		}

		/// <summary>
		/// There is no duplicate check, so adding an entry that is already present stores it twice.
		/// </summary>
		public void AddToListOfStrings(string xiName, string xiCategory, string xiValue, string xiDelimiter, bool xiMachine)
		{
			AlterListOfStrings(xiName, xiCategory, xiDelimiter, delegate(List<string> l)
			{
				l.Add(xiValue);
			}, xiMachine);
		}

		/// <summary>
		/// List.Remove drops only the first matching entry; an absent value leaves the list
		/// unchanged, but the list is still written back.
		/// </summary>
		public void RemoveFromListOfStrings(string xiName, string xiCategory, string xiValue, string xiDelimiter, bool xiMachine)
		{
			AlterListOfStrings(xiName, xiCategory, xiDelimiter, delegate(List<string> l)
			{
				l.Remove(xiValue);
			}, xiMachine);
		}

		/// <summary>
		/// Reads the current list (empty if absent), lets the action change it in place, then
		/// writes the whole list back, which also drops its registry cache entry.
		/// </summary>
		private void AlterListOfStrings(string xiName, string xiCategory, string xiDelimiter, Action<List<string>> xiAction, bool xiMachine)
		{
			List<string> xiDefault = ReadListOfStrings(xiName, xiCategory, new List<string>(), xiDelimiter, xiMachine);
			xiAction(xiDefault);
			WriteListOfStrings(xiName, xiCategory, xiDefault, xiDelimiter, xiMachine);
		}

		public List<string> AutoSaveFiles => ReadListOfStrings("AutoSaveStateFilenames", "SjbmSpecpathMapper", new List<string>(), "; ", xiMachine: false);

		public void AddAutoSaveFileToRegistry(string xiFilename)
		{
			AddToListOfStrings("AutoSaveStateFilenames", "SjbmSpecpathMapper", xiFilename, "; ", xiMachine: false);
		}

		public void RemoveAutoSaveFileFromRegistry(string xiFilename)
		{
			RemoveFromListOfStrings("AutoSaveStateFilenames", "SjbmSpecpathMapper", xiFilename, "; ", xiMachine: false);
		}

		public int AutoSaveIntervalMilliseconds
		{
			get
			{
				// Falls back to 60000 ms, one minute, when no valid value is found.
				return ReadInt("AutoSaveIntervalMilliseconds", "SjbmSpecpathMapper", 60000);
			}
			set
			{
				WriteInt("AutoSaveIntervalMilliseconds", "SjbmSpecpathMapper", value);
			}
		}

		public bool AutoSaveEnabled
		{
			get
			{
				return ReadBool("AutoSaveEnabled", "SjbmSpecpathMapper", xiDefault: true);
			}
			set
			{
				WriteBool("AutoSaveEnabled", "SjbmSpecpathMapper", value);
			}
		}

		public void WriteInt(string xiName, string xiCategory, int xiValue)
		{
			WriteRegistryInt(xiName, xiCategory, xiValue);
		}

		/// <summary>
		/// Only 0 and 1 are accepted. Any other integer, such as 2, reports failure, so
		/// ReadBoolInternal falls back to the file.
		/// </summary>
		private bool ReadRegistryBool(string xiName, string xiCategory, out bool xoValue)
		{
			bool flag = ReadRegistryInt(xiName, xiCategory, out var xoValue2);
			if (flag)
			{
				if (xoValue2 == 0 || xoValue2 == 1)
				{
					xoValue = xoValue2 == 1;
					return flag;
				}
				flag = false;
			}
			xoValue = false;
			return flag;
		}

		/// <summary>
		/// The cast throws if the stored value is not a string, for example a DWORD; the public
		/// ReadString catches this and returns the default.
		/// </summary>
		private bool ReadRegistryString(string xiName, string xiCategory, out string xoValue, bool xiMachine)
		{
			object obj = ReadRegistryObject(xiName, xiCategory, xiMachine);
			if (obj != null)
			{
				xoValue = (string)obj;
				return true;
			}
			xoValue = string.Empty;
			return false;
		}

		/// <summary>
		/// Always reads without the machine flag, so integers and booleans take the
		/// current-user-then-machine path. int.Parse throws on non-numeric text, and the public
		/// readers turn that into the default.
		/// </summary>
		private bool ReadRegistryInt(string xiName, string xiCategory, out int xoValue)
		{
			object obj = ReadRegistryObject(xiName, xiCategory, xiMachine: false);
			if (obj != null)
			{
				xoValue = int.Parse(obj.ToString());
				return true;
			}
			xoValue = int.MinValue;
			return false;
		}

		private object ReadRegistryObject(string xiName, string xiCategory, bool xiMachine)
		{
			// The key joins category, name and a suffix added when xiMachine is set, so per-user
			// and machine reads of the same name are cached separately.
			string key = xiCategory + "        " + xiName + (xiMachine ? "m" : "");
			// Checked outside the lock for a quick hit, then again inside it, so only one thread
			// performs the registry read for a given key.
			if (!mRegistryCache.ContainsKey(key))
			{
				lock (mRegistryCache.SyncRoot)
				{
					if (!mRegistryCache.ContainsKey(key))
					{
						object obj = null;
						if (!xiMachine)
						{
							// The per-user read creates the Software, BrisaNo, UserData and
							// category keys if they are missing. A null result falls through to
							// the machine hive.
							obj = ReadRegistryObjectInner(Registry.CurrentUser, xiName, xiCategory, xiCreateIfNotExist: true);
						}
						if (obj == null)
						{
							obj = ReadRegistryObjectInner(Registry.LocalMachine, xiName, xiCategory, xiCreateIfNotExist: false);
						}
						// A null is stored too, which records the miss.
						mRegistryCache[key] = obj;
					}
				}
			}
			return mRegistryCache[key];
		}

		private object ReadRegistryObjectInner(RegistryKey xiRootKey, string xiName, string xiCategory, bool xiCreateIfNotExist)
		{
			object result = null;
			// The create path opens Software for writing and creates the subkeys beneath it. The
			// other path opens an existing key read-only and returns null when it is absent.
			if (xiCreateIfNotExist)
			{
				RegistryKey registryKey = xiRootKey.OpenSubKey("Software", writable: true);
				RegistryKey registryKey2 = registryKey.CreateSubKey("BrisaNo");
				RegistryKey registryKey3 = registryKey2.CreateSubKey("UserData");
				if (xiCategory.Trim() != "")
				{
					registryKey3 = registryKey3.CreateSubKey(xiCategory);
				}
				result = registryKey3.GetValue(xiName);
				registryKey3.Close();
				registryKey2.Close();
				registryKey.Close();
				xiRootKey.Close();
			}
			else
			{
				string name = "Software\\BrisaNo" + ((xiCategory != "") ? ("        " + xiCategory) : "");
				RegistryKey registryKey4 = xiRootKey.OpenSubKey(name, writable: false);
				if (registryKey4 == null)
				{
					return null;
				}
				result = registryKey4.GetValue(xiName);
			}
			return result;
		}

		private void WriteRegistryBool(string xiName, string xiCategory, bool xiRegistryBool)
		{
			WriteRegistryInt(xiName, xiCategory, xiRegistryBool ? 1 : 0);
		}

		private void WriteRegistryInt(string xiName, string xiCategory, int xiRegistryInt)
		{
			WriteRegistryObject(xiName, xiCategory, Convert.ToInt32(xiRegistryInt), xiMachine: false);
		}

		private void WriteRegistryString(string xiName, string xiCategory, string xiRegistryString, bool xiMachine)
		{
			WriteRegistryObject(xiName, xiCategory, xiRegistryString, xiMachine);
		}

		private void WriteRegistryObject(string xiName, string xiCategory, object xiRegistryObject, bool xiMachine)
		{
			// Takes the same lock used to fill the cache and removes the cached entry, so a later
			// read picks up the value written here.
			lock (mRegistryCache.SyncRoot)
			{
				string key = xiCategory + "        " + xiName + (xiMachine ? "m" : "");
				if (mRegistryCache.ContainsKey(key))
				{
					mRegistryCache.Remove(key);
				}
				RegistryKey currentUser = Registry.CurrentUser;
				RegistryKey localMachine = Registry.LocalMachine;
				RegistryKey registryKey = null;
				RegistryKey registryKey2 = null;
				RegistryKey registryKey3;
				// Per-user writes create the key path as needed, while machine writes open an
				// existing key for writing.
				if (!xiMachine)
				{
					registryKey2 = currentUser.OpenSubKey("Software", writable: true);
					registryKey = registryKey2.CreateSubKey("BrisaNo");
					registryKey3 = registryKey.CreateSubKey("UserData");
					if (xiCategory != "")
					{
						registryKey3 = registryKey3.CreateSubKey(xiCategory);
					}
				}
				else
				{
					registryKey3 = localMachine.OpenSubKey("Software\\BrisaNo        " + xiCategory, writable: true);
				}
				// Opened keys are closed after SetValue, and also before an ArgumentException is
				// rethrown to the caller.
				try
				{
					registryKey3.SetValue(xiName, xiRegistryObject);
				}
				catch (ArgumentException)
				{
					registryKey3?.Close();
					registryKey?.Close();
					registryKey2?.Close();
					throw;
				}
				registryKey3?.Close();
				registryKey?.Close();
				registryKey2?.Close();
			}
		}

		/// <summary>
		/// Applies the same 0/1 rule as ReadRegistryBool to an appSettings value.
		/// </summary>
		private bool ReadFileBool(string xiName, out bool xoValue)
		{
			if (ReadFileInt(xiName, out var xiResult))
			{
				if (xiResult == 0 || xiResult == 1)
				{
					xoValue = xiResult == 1;
					return true;
				}
				xoValue = false;
				return false;
			}
			xoValue = false;
			return false;
		}

		/// <summary>
		/// A non-numeric value (FormatException) reports failure instead of throwing. Other parse
		/// errors, such as overflow, still reach the public reader, which returns the default.
		/// </summary>
		private bool ReadFileInt(string xiName, out int xoValue)
		{
			string xoValue2 = "";
			bool result;
			if (ReadFileString(xiName, out xoValue2))
			{
				try
				{
					xoValue = int.Parse(xoValue2);
					result = true;
				}
				catch (FormatException)
				{
					xoValue = int.MinValue;
					result = false;
				}
			}
			else
			{
				xoValue = int.MinValue;
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Found values are cached by name alone, with no category. A missing setting is not cached
		/// and is looked up again on each call.
		/// </summary>
		private bool ReadFileString(string xiName, out string xoValue)
		{
			if (mCache.ContainsKey(xiName))
			{
				xoValue = mCache[xiName] as string;
				return true;
			}
			xoValue = ConfigurationSettings.AppSettings.Get(xiName);
			if (xoValue != null)
			{
				mCache.Add(xiName, xoValue);
				return true;
			}
			xoValue = string.Empty;
			return false;
		}

		/// <summary>
		/// Clears only the registry lookups; the appSettings cache keeps its entries.
		/// </summary>
		public void ClearRegistryCache()
		{
			mRegistryCache.Clear();
		}
	}
}
