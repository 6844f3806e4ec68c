using System;
using System.Reflection;
using System.Xml;
using System.Collections;

namespace TalraBex.ControlLib.SpellChecker
{
	/// <summary>
	/// Autocorrect word list loaded from an embedded XML resource; keys and values are stored in
	/// lower case.
	/// </summary>
	public class AutocorrectDictionary
	{
		// Member variables
		private Hashtable mDictionary = new Hashtable();
		
		/// <summary>
		/// Constructor for the dictionary - this will 
		/// load the xml dictionary for the first time.
		/// </summary>
		public AutocorrectDictionary()
		{
			XmlDocument doc = new XmlDocument();
			// No resolver is set, so external entities and DTDs are not fetched while loading.
			doc.XmlResolver = null;
			Assembly a = Assembly.GetExecutingAssembly();
			doc.Load(a.GetManifestResourceStream("TalraBex.ControlLib.SpellChecker.Autocorrect.xml"));

			XmlNodeReader nodeReader = new XmlNodeReader(doc.FirstChild);
			XmlNode node = doc.ReadNode(nodeReader);
			node = node.FirstChild;

			string key = node.Name;
			string val = node.Value;

			// Expects key and value elements in alternating pairs under the root; a duplicate key
			// makes the add throw.
			while(node != null)
			{
				if(node.Name == "key")
				{
					key = node.InnerText.ToLower();
					node = node.NextSibling;
				}

				if(node.Name == "value")
				{
					val = node.InnerText.ToLower();
					node = node.NextSibling;
				}

				mDictionary.Add(key, val);
			}
		}

		/// <summary>
		/// Simple method to see if a key exists in the dictionary.
		/// </summary>
		public bool ContainsError(string xiError)
		{
			return mDictionary.ContainsKey(xiError);
		}

		/// <summary>
		/// Returns the correct version of the error if the error exists - otherwise
		/// it returns the error.
		/// </summary>
		public string GetCorrection(string xiError)
		{
			if(mDictionary.ContainsKey(xiError))
			{
				return (string)mDictionary[xiError];
			}
			else
			{
				return xiError;
			}
		}
	}
}
