using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using TalraBex.DataModel.Objects;

using TalraBex.Utils.Trace;
using TalraBex.Commands;

namespace TalraBex.Dialogues
{
	/// <summary>
	/// Summary description for DialoguePageBase.
	/// </summary>
	public class DialoguePageBase : System.Windows.Forms.UserControl
	{
		
		#region Class Members

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// A single font shared by every page's subsection labels.
		/// </summary>
		private static Font mSubsectionLabelFont = new Font(TalraBex.Common.StaticHelpers.DialogueFontName, 
															TalraBex.Common.StaticHelpers.DialogueFontSize, 
															FontStyle.Regular);

		private bool mDirty;

		#endregion

		#region Constructor

		public DialoguePageBase() : base()
		{
			Trace.Write(
				eTraceLevel.FUNCTION,
				global::_garrovel_EncryptedStringManager.GetString(1926));

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			Trace.Write(
				eTraceLevel.FUNCTION,
				global::_garrovel_EncryptedStringManager.GetString(1927));
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Virtual method, inheriting dialogue pages should override this method to add event
		/// handlers.
		/// </summary>
		public virtual void Initialise()
		{

		}

		/// <summary>
		/// Virtual method, inheriting dialogue pages should override this method to save changes.
		/// </summary>
		public virtual CommandBase SaveChanges()
		{
			Trace.Write(
				eTraceLevel.FUNCTION,
				global::_garrovel_EncryptedStringManager.GetString(1928));

			Trace.Write(
				eTraceLevel.FUNCTION,
				global::_garrovel_EncryptedStringManager.GetString(1929));

			return null;
		}

		/// <summary>
		/// Virtual method, inherieting dialogue pages should override this method to validate the dialogue
		///  and determine if any errors would occur should the progression onto the next dialogue occur. If a validation errror
		///  occurs, then a message should be presented to the user, and the progression should not continue.
		/// </summary>
		public virtual bool ValidatePage()
		{
			Trace.Write(
				eTraceLevel.FUNCTION,
				global::_garrovel_EncryptedStringManager.GetString(1930));
			
			Trace.Write(
				eTraceLevel.FUNCTION,
				global::_garrovel_EncryptedStringManager.GetString(1931));
			
			return true;
		}

		#endregion

		public bool Dirty
		{
			get
			{
				Trace.Write(
					eTraceLevel.INFORMATION,
					global::_garrovel_EncryptedStringManager.GetString(1932));

				return mDirty;
			}
			// Every set raises Changed, even when the value is unchanged or set to false.
			set
			{
				Trace.Write(
					eTraceLevel.CALCULATION,
					global::_garrovel_EncryptedStringManager.GetString(1933));

				mDirty = value;

				if(Changed != null)
				{
					Changed(this, new EventArgs());
				}
			}
		}
		

		#region Definitions


		#region Windows Form Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		}
		#endregion
		#endregion

		/// <summary>
		/// Same styling as DialogueHelper.FormatSubsectionLabel, except the label height is left as
		/// it is.
		/// </summary>
		internal static void FormatSubsectionLabel(Label xiLabel)
		{
			xiLabel.BackColor		= Constants.Colour.DIALOGUE_SUBSECTION_BACKCOLOR;
			xiLabel.Font			= mSubsectionLabelFont;
			xiLabel.ForeColor		= Constants.Colour.DIALOGUE_SUBSECTION_FORECOLOR;
			xiLabel.TextAlign		= ContentAlignment.MiddleLeft;
			xiLabel.Anchor			= xiLabel.Anchor | AnchorStyles.Left | AnchorStyles.Right; 
		}

		public event EventHandler Changed;

		/// <summary>
		/// Changed is raised twice here: once by the Dirty setter and once below.
		/// </summary>
		protected virtual void OnChanged()
		{
			Dirty = true;

			if(Changed != null)
			{
				Changed(this, new EventArgs());
			}
		}

		#endregion

	}
}
