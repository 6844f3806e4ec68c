using System.Collections;
using System.Linq;
using System.Resources;

namespace TalraBex.Language
{
	/// <summary>
	/// Resource set helpers that tell a key stored with an empty or null value apart from a key
	/// that is absent.
	/// </summary>
	public static class StringCacheHelper
	{
		/// <summary>
		/// Extension method for ResourceSet to return strings as empty when they're empty instead of null.
		/// </summary>
		public static string GetStringSafe(this ResourceSet xiSet, string xiKey)
		{
			// GetString returns null both for a missing key and for a null entry; ContainsKey
			// settles which one it is.
			string retStr = xiSet.GetString(xiKey);
			if (retStr == null)
			{
				if (!xiSet.ContainsKey(xiKey))
					return null;
				else
					retStr = string.Empty;
			}
			return retStr;
		}

		/// <summary>
		/// Extension method for ResourceSet to return objects as empty string when they're empty instead of null.
		/// </summary>
		public static object GetObjectSafe(this ResourceSet xiSet, string xiKey)
		{
			object retObj = xiSet.GetObject(xiKey);
			if (retObj == null)
			{
				if (!xiSet.ContainsKey(xiKey))
					return null;
				
				retObj = string.Empty;
			}
			return retObj;
		}
		
		/// <summary>
		/// Extension method for ResourceSet to check key existance
		/// </summary>
		public static bool ContainsKey(this System.Resources.ResourceSet xiSet, string xiKey)
		{
			// Walks every entry in the set, so each check is linear in the number of resources.
			return xiSet.Cast<DictionaryEntry>().Any(s => ((string)s.Key) == xiKey);
		}			
	}
}
