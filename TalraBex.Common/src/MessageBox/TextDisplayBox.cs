/*
 * Shows read-only text in a modal dialog with one OK button, placed on the screen of the window
 * that was active when it opened. Each static Show builds a box, fills it with plain text or an
 * RTF stream, records the active window, shows it modally and disposes it. The Load handler uses
 * that recorded handle to place the form, and URLs in the text open when clicked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using TalraBex.Language;
using TalraBex.Utils.Trace;

namespace TalraBex.Common.MessageBox
{
	public class TextDisplayBox : Form
	{
		#region Variables
		private Button cmdOk;
		private RichTextBox txtText;
		private System.ComponentModel.Container components = null;
		#endregion

		#region Windows API
		// Get Owner Form Handle
		[DllImport("user32.dll", SetLastError=false)]
		static extern IntPtr GetActiveWindow();
		#endregion

		private IntPtr mOwnerHandle = IntPtr.Zero;

		public TextDisplayBox()
		{
			InitializeComponent();
			Initialise();
		}

		#region Public Properties
		public string TextToShow
		{
			get
			{
				// Reading returns the box's RTF markup, while setting takes plain text, so the
				// value read back differs from the string that was set.
				return txtText.Rtf;
			}
			set
			{
				txtText.Text = value;
			}
		}

		public string Title
		{
			get
			{
				return Text;
			}
			set
			{
				Text = value;
			}
		}

		public IntPtr OwnerHandle
		{
			get
			{
				return mOwnerHandle;
			}
			set
			{
				mOwnerHandle = value;
			}
		}

		#endregion

		#region Functions
		public void LoadFile(Stream xiRTF)
		{
			txtText.LoadFile(xiRTF, RichTextBoxStreamType.RichText);
		}

		// A static method to show the form
		public static DialogResult Show(string xiTextToShow, string xiTitle, string xiButtonText)
		{
			using (TextDisplayBox lDisplayBox = new TextDisplayBox())
			{
				if (((xiButtonText != null) && (xiButtonText != "")))
				{
					lDisplayBox.cmdOk.Text = xiButtonText;
				}
				lDisplayBox.TextToShow = xiTextToShow;
				lDisplayBox.Title = xiTitle;
				// Set before ShowDialog because TextDisplayBox_Load reads this handle to position
				// the form.
				lDisplayBox.OwnerHandle = GetActiveWindow();
				return lDisplayBox.ShowDialog();
			}
		}

	// A static method to show the form with lRTF
		public static DialogResult Show(Stream xiRTF, string xiTitle, string xiButtonText)
		{
			using (TextDisplayBox lDisplayBox = new TextDisplayBox())
			{
				if (((xiButtonText != null) && (xiButtonText != "")))
				{
					lDisplayBox.cmdOk.Text = xiButtonText;
				}
				lDisplayBox.LoadFile(xiRTF);
				lDisplayBox.Title = xiTitle;
				lDisplayBox.OwnerHandle = GetActiveWindow();
				return lDisplayBox.ShowDialog();
			}
		}

		private void Initialise()
		{
			// Replaces the designer's placeholder text; Show may override it afterwards with a
			// caller's text.
			cmdOk.Text			= StringCache.Instance[Strings.BUTTON_OK];
			txtText.Text		= "";
			txtText.LinkClicked += new LinkClickedEventHandler(txtText_LinkClicked);
			txtText.DetectUrls = true;
		}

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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.txtText = new System.Windows.Forms.RichTextBox();
			this.cmdOk = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// txtText
			// 
			this.txtText.BackColor = System.Drawing.SystemColors.Window;
			this.txtText.Location = new System.Drawing.Point(2, 2);
			this.txtText.Name = "txtText";
			this.txtText.ReadOnly = true;
			this.txtText.Size = new System.Drawing.Size(460, 422);
			this.txtText.TabIndex = 1;
			this.txtText.TabStop = false;
			this.txtText.Text = "txtText";
			// 
			// cmdOk
			// 
			this.cmdOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.cmdOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdOk.Location = new System.Drawing.Point(370, 428);
			this.cmdOk.Name = "cmdOk";
			this.cmdOk.Size = new System.Drawing.Size(92, 24);
			this.cmdOk.TabIndex = 0;
			this.cmdOk.Text = "cmdOk";
			// 
			// TextDisplayBox
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cmdOk;
			this.ClientSize = new System.Drawing.Size(464, 454);
			this.Controls.Add(this.cmdOk);
			this.Controls.Add(this.txtText);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TextDisplayBox";
			this.Text = "TextDisplayBox";
			this.Load += new System.EventHandler(this.TextDisplayBox_Load);
			this.ResumeLayout(false);

		}

		#endregion

		private void TextDisplayBox_Load(object sender, System.EventArgs e)
		{
			// Stays zero when OwnerHandle is never set, and the form then keeps its default
			// location.
			if (mOwnerHandle != IntPtr.Zero)
			{
				Screen lScreen = Screen.FromHandle(mOwnerHandle);
				// Centred across, slightly low: a 1080-high working area with a 480-high form
				// gives Y offset (600 * 0.534) = 320.
				Location = new System.Drawing.Point(lScreen.WorkingArea.X + (lScreen.WorkingArea.Width - this.Width) / 2,
				lScreen.WorkingArea.Y + (int)((lScreen.WorkingArea.Height - this.Height) * 0.534f));
			}
		}

		private void txtText_LinkClicked(object sender, LinkClickedEventArgs e)
		{
			// Hands the link text to the shell, which opens it with the default handler for its
			// scheme.
			System.Diagnostics.Process.Start(e.LinkText);
		}
	}
}
