using System.Windows.Forms;

using Microsoft.Win32;

using TalraBex.Controller;
using TalraBex.DataModel;
using TalraBex.DataModel.UIState;
using TalraBex.Utils;
using TalraBex.Utils.Trace;

namespace TalraBex.Controller
{
	/// <summary>
	/// A status code returned when activation returns a response from the server.
	/// </summary>
	public enum eActivationStatus
	{
		/// <summary>
		/// Could not establish a license number because of a network problem.
		/// </summary>
		NetworkError,
		/// <summary>
		/// The license server responded with an error.
		/// </summary>
		ServerReturnedError,
		/// <summary>
		/// The license server didn't like the license.
		/// </summary>
		ServerLicensingProblem,
		/// <summary>
		/// Found local activation problem,
		/// </summary>
		LocalError,
		/// <summary>
		/// All done and ready to use.
		/// </summary>
		Success
	}
}
