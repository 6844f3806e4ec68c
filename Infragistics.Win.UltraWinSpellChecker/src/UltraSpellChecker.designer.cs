namespace Infragistics.Win.UltraWinSpellChecker
{
    using Infragistics.Shared;
    using System.ComponentModel;
    using System.IO;

    public partial class UltraSpellChecker
    {
        public UltraSpellChecker()
        {
            try
            {
                this.license = LicenseManager.Validate(typeof(UltraSpellChecker), this) as UltraLicense;
            }
            catch (FileNotFoundException)
            {
            }
        }

        public UltraSpellChecker(IContainer container) : this()
        {
            if (container != null)
            {
                container.Add(this);
            }
        }
    }
}
