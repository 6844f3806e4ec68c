/*
 * Base for tabbed control-format dialogues. The constructor turns on multiline tabs, relabels the
 * apply button "Apply All" and disables it, and relabels cancel "Close". The Initialise overloads
 * pass one ControlState to every ControlFormatDialoguePageBase they find.
 */
using System.Windows.Forms;

using TalraBex.Language;
using TalraBex.DataModel.UIState;
using TalraBex.Utils.Trace;

namespace TalraBex.Dialogues.ControlFormat
{
	public class ControlFormatTabbedDialogueBase : TabbedDialogueBase, IControlFormatDialogue
	{
		public ControlFormatTabbedDialogueBase()
		{
			Trace.Write( eTraceLevel._120_METHODS, "ControlFormatTabbedDialogueBase.ControlFormatTabbedDialogueBase()-->");

			InitializeComponent();

			//Activate multicolumn pages in this dialogue (because it has a lot of pages)
			stripPages.Multiline = true;

			//Blank out the Apply button and make the cancel button say "Close" instead
			cmdApply.Text = StringCache.Instance["Ap&ply All"];
			cmdApply.Enabled = false;
			btnCancel.Text = StringCache.Instance["C&lose"];

			Trace.Write( eTraceLevel._120_METHODS, "ControlFormatTabbedDialogueBase.ControlFormatTabbedDialogueBase()<--");
		}
		#region initialisation

		/// <summary>
		/// Only pages stored in mControlHash are reached; other controls in that table are skipped.
		/// </summary>
		public virtual void Initialise(ControlState xiState)
		{
			Trace.Write( eTraceLevel._120_METHODS, "ControlFormatTabbedDialogueBase.Initialise(xiState)-->");

			foreach(Control oControl in mControlHash.Values)
				if(oControl is ControlFormatDialoguePageBase)
					((ControlFormatDialoguePageBase)oControl).Initialise(xiState);

			Trace.Write( eTraceLevel._120_METHODS, "ControlFormatTabbedDialogueBase.Initialise(xiState)<--");
		}

		/// <summary>
		/// Walks the control tree depth-first. Once a ControlFormatDialoguePageBase is found, the
		/// walk does not descend into its children.
		/// </summary>
		public void Initialise(ControlState xiControlState, Control xiControl)
		{
			Trace.Write( eTraceLevel._120_METHODS, "ControlFormatTabbedDialogueBase.Initialise(xiState)-->");

			ControlFormatDialoguePageBase resizeControl = xiControl as ControlFormatDialoguePageBase;
			if (resizeControl != null)
			{
				resizeControl.Initialise(xiControlState);
			}
			else
			{
				foreach (Control control in xiControl.Controls)
				{
					Initialise(xiControlState, control);
				}
			}

			Trace.Write( eTraceLevel._120_METHODS, "ControlFormatTabbedDialogueBase.Initialise(xiState)<--");
		}

		#endregion

	}
}
