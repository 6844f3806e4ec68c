using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using TalraBex.Utils.Trace;
using TalraBex.Language;

namespace TalraBex.Dialogues
{
	/// <summary>
	/// Summary description for DialogueBase.
	/// </summary>
	public class DialogueBase : System.Windows.Forms.Form
	{
		#region Class Members
		protected System.Windows.Forms.Button btnCancel;
		protected System.Windows.Forms.Button btnOK;

		private System.ComponentModel.Container components = null;

		#endregion

		#region Constructor & Destructor

		public DialogueBase()
		{
			Trace.Write(eTraceLevel.FUNCTION, global::_garrovel_EncryptedStringManager.GetString(271));

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Keeps dialogues out of the taskbar list.
			ShowInTaskbar = false;

			// Button captions come from the string cache and replace the text set by the designer.
			btnCancel.Text = StringCache.Instance[global::_garrovel_EncryptedStringManager.GetString(272)];
			btnOK.Text = StringCache.Instance[global::_garrovel_EncryptedStringManager.GetString(273)];
			// Scale the form with its font.
			AutoScale = true;

			// Set the dialogue fonts if out of design mode.
			if(!(this.DesignMode))
			{
				SetFont();
			}

			Trace.Write(eTraceLevel.FUNCTION, global::_garrovel_EncryptedStringManager.GetString(274));
		}
		#endregion

		#region Private Methods

		protected void SetFont()
		{
			this.Font = TalraBex.Common.StaticHelpers.DialogueFont;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Virtual method, sub-dialogues should override this method to allow the help to be displayed
		///	from a key press.
		/// </summary>
		public virtual string GetHelpString()
		{
			Trace.Write(eTraceLevel.FUNCTION, global::_garrovel_EncryptedStringManager.GetString(275));

			Trace.Write(eTraceLevel.FUNCTION, global::_garrovel_EncryptedStringManager.GetString(276));

			// An empty string means this dialogue has no help entry.
			return "";
		}
		#endregion

		#region Form Methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			Trace.Write(eTraceLevel.FUNCTION, global::_garrovel_EncryptedStringManager.GetString(277));
			
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );

			Trace.Write(eTraceLevel.FUNCTION, global::_garrovel_EncryptedStringManager.GetString(278));
		}
		#endregion

		#region Private Classes

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DialogueBase));
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(324, 336);
			this.btnCancel.Name = global::_garrovel_EncryptedStringManager.GetString(33);
			this.btnCancel.Size = new System.Drawing.Size(78, 26);
			this.btnCancel.TabIndex = 0;
			this.btnCancel.Text = global::_garrovel_EncryptedStringManager.GetString(279);
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOK.Location = new System.Drawing.Point(238, 336);
			this.btnOK.Name = global::_garrovel_EncryptedStringManager.GetString(34);
			this.btnOK.Size = new System.Drawing.Size(78, 26);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = global::_garrovel_EncryptedStringManager.GetString(280);
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// DialogueBase
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(406, 372);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Font = new System.Drawing.Font(global::_garrovel_EncryptedStringManager.GetString(281), 8F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject(global::_garrovel_EncryptedStringManager.GetString(282))));
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = global::_garrovel_EncryptedStringManager.GetString(283);
			this.Text = global::_garrovel_EncryptedStringManager.GetString(283);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion

		#region Methods

		/// <summary>
		/// Virtual Method, the inheriting dialogues should override this method to save changes when a user
		///  has clicked OK to thedialogue.
		/// </summary>
		public virtual void SaveChanges()
		{
			Trace.Write(eTraceLevel.FUNCTION, global::_garrovel_EncryptedStringManager.GetString(284));

			Trace.Write(eTraceLevel.FUNCTION, global::_garrovel_EncryptedStringManager.GetString(285));
		}

		/// <summary>
		/// Virtual method, inheriting dialogues should override this method to validate the dialogue
		///  and determine if any errors would occur should the dialogue be closed. If a validation errror
		///  occurs, then a message should be presented to the user, and the dialogue should not be closed.
		/// </summary>
		public virtual bool ValidateDialogue()
		{
			Trace.Write(eTraceLevel.FUNCTION, global::_garrovel_EncryptedStringManager.GetString(286));

			Trace.Write(eTraceLevel.FUNCTION, global::_garrovel_EncryptedStringManager.GetString(286));

			return true;
		}

		/// <summary>
		/// Virtual method, inherieting dialogues should override this method to clean up open resources, and 
		/// removing event handling from child controls.
		/// </summary>
		public virtual void Close()
		{
			Trace.Write(eTraceLevel.FUNCTION, global::_garrovel_EncryptedStringManager.GetString(287));

			Trace.Write(eTraceLevel.FUNCTION, global::_garrovel_EncryptedStringManager.GetString(288));
		}

		#endregion

		#region Event Handlers
		protected void btnOK_Click(object sender, System.EventArgs e)
		{
			Trace.Write(eTraceLevel.FUNCTION, global::_garrovel_EncryptedStringManager.GetString(289));

			// Changes are saved only when validation passes; on failure the dialogue stays open.
			if(ValidateDialogue() == true)
			{
				// Save the changes, and close.
				SaveChanges();
				// This calls the virtual Close on this class, which hides Form.Close, so only the
				// override's clean up runs; the form itself closes through the button's
				// DialogResult.
				Close();
			}

			Trace.Write(eTraceLevel.FUNCTION, global::_garrovel_EncryptedStringManager.GetString(290));
		}

		protected void btnCancel_Click(object sender, System.EventArgs e)
		{

		}
		#endregion
	}
}
