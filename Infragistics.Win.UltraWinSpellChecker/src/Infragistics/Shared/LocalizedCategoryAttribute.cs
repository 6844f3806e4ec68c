/*
 * Category attribute whose text is a resource key, resolved through SR's uncustomized lookup; a
 * missing key yields an empty string.
 */
namespace Infragistics.Shared
{
	using System;
	using System.ComponentModel;
	using System.Globalization;

	[AttributeUsage(AttributeTargets.All)]
	internal sealed class LocalizedCategoryAttribute : CategoryAttribute


	{
		public LocalizedCategoryAttribute(string category) : base(category)
		{
		}
		protected override string GetLocalizedString(string value)
		{
            return Infragistics.Shared.SR.GetUncustomizedString((CultureInfo)null, value);
		}
	}
}
