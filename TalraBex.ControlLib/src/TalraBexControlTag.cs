using System.Windows.Forms;

using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.Controller;


using TalraBex.Commands;

using TalraBex.Utils.Trace;
using TalraBex.Utils;

namespace TalraBex.ControlLib
{
	/// <summary>
	/// An object for storing custom information about this control, so it can be restored.
	/// </summary>
	public class TalraBexControlTag
	{
		/// <summary>
		/// Whether this control should be printed.
		/// </summary>
		protected bool mPrintControl;

		/// <summary>
		/// Constructor.
		/// </summary>
		public TalraBexControlTag( bool xiPrintControl )
		{
			Trace.Write( eTraceLevel.TRACELEVEL_ENTRY_EXIT, "Entry: TalraBexControlTag.TalraBexControlTag()" );
            
			// The flag lives in this tag object rather than on the control, so it can be stored
			// with the control and restored later.
			mPrintControl = xiPrintControl;

			Trace.Write( eTraceLevel.TRACELEVEL_ENTRY_EXIT, "Exit: TalraBexControlTag.TalraBexControlTag()" );
		}

		/// <summary>
		/// Gets or sets whether this control should be printed.
		/// </summary>
		public bool PrintControl
		{
			get
			{
				Trace.Write(eTraceLevel.TRACELEVEL_PROPERTIES, "Get the property PrintControl" );
				return mPrintControl;
			}

			set
			{
				Trace.Write(eTraceLevel.TRACELEVEL_PROPERTIES, "Set the property PrintControl" );
				mPrintControl = value;
			}
		}
	}
}
