// Stand-in for the tree assembly's string lookup (Infragistics.Shared.SR, one per component
// assembly); the UltraWinTree part carries no copy. The tree ships no string table here, so a string is taken
// from the customised strings, else from the assembly's resources when present, else it is null.
using System;
using System.Globalization;
using System.Resources;

namespace Infragistics.Shared
{
	internal sealed class SR
	{
		private static readonly ResourceCustomizer customizer = new ResourceCustomizer();
		private static ResourceManager resources = new ResourceManager(AssemblyRef.BaseResourceName, typeof(SR).Assembly);

		private SR() { }

		internal static ResourceCustomizer Customizer { get { return customizer; } }

		public static string GetString(string name) { return GetString(null, name); }

		public static string GetString(CultureInfo culture, string name)
		{
			string s = customizer.GetCustomizedString(name);
			if (s != null)
				return s;
			try
			{
				return resources.GetString(name, culture);
			}
			catch (MissingManifestResourceException)
			{
				return null;
			}
		}
	}
}
