/*
 * Property-page attribute whose tab caption is a resource key, resolved through SR's uncustomized
 * lookup.
 */
using System;
using System.Globalization;

namespace Infragistics.Shared
{
	[AttributeUsage(AttributeTargets.Class,AllowMultiple=true)]
	internal sealed class LocalizedUltraPropertyPageAttribute : UltraPropertyPageAttribute
	{
		public LocalizedUltraPropertyPageAttribute(string tabCaption, System.Type ultraPropControlType) 
			: base(tabCaption, ultraPropControlType) {}

		public LocalizedUltraPropertyPageAttribute(string tabCaption, string ultraPropControlType) 
			: base(tabCaption, ultraPropControlType) {}

		public override string TabCaption
		{
			get
			{
                // The caption is not cached, so each read looks it up again under the current UI
                // culture.
                return Infragistics.Shared.SR.GetUncustomizedString((CultureInfo)null, base.TabCaption);
			}
		} 
	}
}
