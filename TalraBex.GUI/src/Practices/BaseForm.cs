using System.Windows.Forms;

namespace TalraBex.GUI.Practices
{
	/// <summary>
	/// The base of the program's main window.
	/// </summary>
	public class BaseForm : Form
	{
		public BaseForm()
		{
		}
	}
}
