// Stand-in for the spell checker component's app styling helpers, UltraSpellCheckerRole and its per-assembly StyleUtils
// (Infragistics.Win.UltraWinSpellChecker), which UltraSpellChecker uses but the partial source does not hold. No style
// library is loaded in this program, so resolution falls to the component's own settings and the defaults.
using System;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinSpellChecker
{
	public class UltraSpellCheckerRole : ComponentRole
	{
		internal const string RoleName = "UltraSpellChecker";

		public UltraSpellCheckerRole(UltraSpellChecker spellChecker) : base(spellChecker, RoleName)
		{
			this.PropertiesCacheCount = Enum.GetValues(typeof(StyleUtils.CustomProperty)).Length;
		}
	}

	internal static class StyleUtils
	{
		internal enum CustomProperty
		{
			UnderlineSpellingErrorColor = 0,
			UnderlineSpellingErrorStyle = 1,
		}

		internal static ResolutionOrderInfo GetResolutionOrder(UltraSpellChecker spellChecker)
		{
			return spellChecker.ComponentRole.GetResolutionOrderInfo();
		}

		/// <summary>
		/// The style's value of the property (resolved against the given values) from the role's cache.
		/// </summary>
		internal static object GetCachedPropertyVal(UltraSpellChecker spellChecker, CustomProperty property, object actualValue, object unresolvedDefaultValue, object ultimateDefaultValue)
		{
			ComponentRole role = spellChecker.ComponentRole;
			return role.CachePropertyValue(role.GetProperty(property.ToString()), actualValue, unresolvedDefaultValue, ultimateDefaultValue, (int)property);
		}

		internal static void DirtyCachedPropertyVals(UltraSpellChecker spellChecker)
		{
			spellChecker.ComponentRole.DirtyCachedPropertyValues();
		}
	}
}
