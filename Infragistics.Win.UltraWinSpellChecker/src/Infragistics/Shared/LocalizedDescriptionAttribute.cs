/*
 * Description attribute whose constructor text is a resource key; the first read of Description
 * swaps in the uncustomized resource string.
 */
using System.Globalization;
namespace Infragistics.Shared
{
	using System;
	using System.ComponentModel;
	[AttributeUsage(AttributeTargets.All)]
	internal sealed class LocalizedDescriptionAttribute : DescriptionAttribute


	{
		private bool loaded;

		public LocalizedDescriptionAttribute(string description) : base(description)
		{
		}

        public override string Description
        {
            get
            {
                // The loaded flag limits the lookup to one time, and later reads return the stored
                // string.
                if (!this.loaded)
                {
                    this.loaded = true;
                    this.DescriptionValue = Infragistics.Shared.SR.GetUncustomizedString((CultureInfo)null, base.Description);
                }
                return base.Description;
            }   
        }		
	}
}
