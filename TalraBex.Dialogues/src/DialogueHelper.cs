/*
 * Applies the standard subsection label style to a Label: a 16-pixel height, the dialogue
 * subsection colours, a shared regular dialogue font, middle-left text, and left and right
 * anchoring added to the label's existing anchors.
 */
using System.Drawing;
using System.Windows.Forms;
using TalraBex.Utils.Trace;


namespace TalraBex.Dialogues
{
	/// <summary>
	/// Summary description for DialogueHelper.
	/// </summary>
	public class DialogueHelper
	{
		#region Class Members

		/// <summary>
		/// Static, so every label passed to FormatSubsectionLabel gets this same Font instance.
		/// </summary>
		private static Font mSubsectionLabelFont = new Font(TalraBex.Common.StaticHelpers.DialogueFontName, 
															TalraBex.Common.StaticHelpers.DialogueFontSize, 
															FontStyle.Regular);

		#endregion

		#region Constructor

		public DialogueHelper()
		{
		}
		#endregion // Constructor

		#region Static Methods

		/// <summary>
		/// This method formats the label to the standard dialogue collection label format.
		/// </summary>
		/// <param name="xiLabel"></param>
		public static void FormatSubsectionLabel(Label xiLabel)
		{
			Trace.Write(
				eTraceLevel.FUNCTION,
				global::_garrovel_EncryptedStringManager.GetString(2339));

			xiLabel.Height			= 16;
			xiLabel.BackColor		= Constants.Colour.DIALOGUE_SUBSECTION_BACKCOLOR;
			xiLabel.Font			= mSubsectionLabelFont;
			xiLabel.ForeColor		= Constants.Colour.DIALOGUE_SUBSECTION_FORECOLOR;
			xiLabel.TextAlign		= ContentAlignment.MiddleLeft;
			// OR-ing keeps any existing anchors such as Top or Bottom while adding the horizontal
			// ones, so the label stretches with its container's width.
			xiLabel.Anchor			= xiLabel.Anchor | AnchorStyles.Left | AnchorStyles.Right; 

			Trace.Write(
				eTraceLevel.FUNCTION,
				global::_garrovel_EncryptedStringManager.GetString(2340));
		}
		#endregion
	}
}
