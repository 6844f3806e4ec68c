using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Misc
{
	/// <summary>
	/// A borderless popup that closes itself as soon as it loses the focus. It carries a save
	/// picture, a close picture and a small exit button that Escape presses. Whichever way it
	/// closes, SaveChanges runs once, while it closes; derived popups decide there whether
	/// their changes are kept.
	/// </summary>
	public class AutohidePopup : System.Windows.Forms.Form
	{
		protected System.Windows.Forms.PictureBox picSave;
		protected System.Windows.Forms.PictureBox picClose;
		protected System.Windows.Forms.Button btnExit;

		private bool mChangesSaved = false;
		private bool mClosing = false;

		public AutohidePopup()
		{
			Trace.Write(eTraceLevel.Entry, "Entry: AutohidePopup.AutohidePopup()");

			picSave = new PictureBox();
			picSave.Size = new Size(16, 16);
			picSave.SizeMode = PictureBoxSizeMode.StretchImage;
			picSave.Cursor = Cursors.Hand;

			picClose = new PictureBox();
			picClose.Size = new Size(16, 16);
			picClose.Cursor = Cursors.Hand;
			picClose.Paint += new PaintEventHandler(picClose_Paint);
			picClose.Click += new EventHandler(picClose_Click);

			btnExit = new Button();
			btnExit.Size = new Size(3, 3);
			btnExit.TabStop = false;
			btnExit.Click += new EventHandler(picClose_Click);

			Controls.Add(btnExit);
			Controls.Add(picSave);
			Controls.Add(picClose);

			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			CancelButton = btnExit;

			Trace.Write(eTraceLevel.Exit, "Exit: AutohidePopup.AutohidePopup()");
		}

		/// <summary>
		/// Closes the popup.
		/// </summary>
		protected virtual void picClose_Click(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Entry, "Entry: AutohidePopup.picClose_Click()");
			if (!mClosing)
			{
				Close();
			}
		}

		/// <summary>
		/// Runs once while the popup closes. Derived popups pass their changes on here.
		/// </summary>
		protected virtual void SaveChanges()
		{
		}

		/// <summary>
		/// The popup hides, that is closes, when another window is activated.
		/// </summary>
		protected override void OnDeactivate(EventArgs e)
		{
			base.OnDeactivate(e);
			if (!mClosing && !IsDisposed)
			{
				Close();
			}
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			if (!e.Cancel)
			{
				mClosing = true;
				if (!mChangesSaved)
				{
					mChangesSaved = true;
					SaveChanges();
				}
			}
		}

		private void picClose_Paint(object sender, PaintEventArgs e)
		{
			using (Pen lPen = new Pen(ForeColor, 2.0f))
			{
				int lMargin = 4;
				e.Graphics.DrawLine(lPen, lMargin, lMargin, picClose.Width - lMargin, picClose.Height - lMargin);
				e.Graphics.DrawLine(lPen, picClose.Width - lMargin, lMargin, lMargin, picClose.Height - lMargin);
			}
		}
	}
}
