#pragma warning disable 1634, 1691

using System.Windows.Forms;


using Infragistics.Win.UltraWinSpellChecker;

namespace Infragistics.Win.UltraWinSpellChecker.Design
{
	#region UltraSpellCheckerDesigner Class

	/// <summary>
	/// Designer class for an instance of an <see cref="UltraSpellChecker"/>.
	/// </summary> 
	public class UltraSpellCheckerDesigner : Infragistics.Shared.UltraComponentDesigner
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public UltraSpellCheckerDesigner() : base()
		{
		}
	}

	#endregion UltraSpellCheckerDesigner Class
}
