using System.ComponentModel;
using System.Windows.Forms;

using TalraBex.DataModel.UIState;
using TalraBex.Language;

using TalraBex.Utils.Trace;

namespace TalraBex.Dialogues.ControlFormat
{
	/// <summary>
	/// Base for pages hosted in formatting dialogues; ControlFormatTabbedDialogueBase finds pages
	/// through this type and passes each one the control state.
	/// </summary>
	public class ControlFormatDialoguePageBase : DialoguePageBase
	{
		private System.ComponentModel.Container components;

		/// <summary>
		/// Registers the page with the given container, so the container's disposal also disposes
		/// the page.
		/// </summary>
		public ControlFormatDialoguePageBase(IContainer container)
		{
			Trace.Write( eTraceLevel._120_METHODS, "ControlFormatDialoguePageBase.ControlFormatDialoguePageBase()-->");

			container.Add(this);

			// Required for Windows.Forms Class Composition Designer support
			InitializeComponent();

			Trace.Write( eTraceLevel._120_METHODS, "ControlFormatDialoguePageBase.ControlFormatDialoguePageBase()<--");
		}

		public ControlFormatDialoguePageBase()
		{
			Trace.Write( eTraceLevel._120_METHODS, "ControlFormatDialoguePageBase.ControlFormatDialoguePageBase()-->");

			// Required for Windows.Forms Class Composition Designer support
			InitializeComponent();

			Trace.Write( eTraceLevel._120_METHODS, "ControlFormatDialoguePageBase.ControlFormatDialoguePageBase()<--");
		}

		#region initialisation

		/// <summary>
		/// Does nothing here; pages override it to fill their controls from the state.
		/// </summary>
		public virtual void Initialise(ControlState xiState)
		{
			Trace.Write( eTraceLevel._120_METHODS, "ControlFormatDialoguePageBase.Initialise(xiState)-->");

			Trace.Write( eTraceLevel._120_METHODS, "ControlFormatDialoguePageBase.Initialise(xiState)<--");
		}
		#endregion

		#region destruction

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

	}
}
