using System;
using System.Drawing;
using System.Windows.Forms;

using TalraBex.Language;
using TalraBex.Utils.Trace;

namespace TalraBex.GUI
{
	/// <summary>
	/// The page shown in place of the views while no project is open: a title, a caption and a
	/// list of ways to begin (new project, new project wizard, open a project, the recent
	/// files). Each entry is a link with a line of explanation below it; a click runs the entry's
	/// handler with the entry's tool as the sender, as the menu item would.
	/// </summary>
	public class LandingPage : UserControl
	{
		private Label mTitle;
		private Label mCaption;
		private Label mSubCaption;
		private FlowLayoutPanel mEntries;

		public LandingPage()
		{
			Trace.Write(eTraceLevel.ENTRY, "Entry: LandingPage.LandingPage()");

			this.BackColor = SystemColors.Window;
			this.Dock = DockStyle.Fill;

			mEntries = new FlowLayoutPanel();
			mEntries.FlowDirection = FlowDirection.TopDown;
			mEntries.WrapContents = false;
			mEntries.AutoScroll = true;
			mEntries.Dock = DockStyle.Fill;
			mEntries.Padding = new Padding(40, 10, 10, 10);

			mSubCaption = NewLabel(StringCache.Instance["LandingPageSubCaption"], 9F, FontStyle.Regular);
			mCaption = NewLabel(StringCache.Instance["LandingPageCaption"], 11F, FontStyle.Regular);
			mTitle = NewLabel(StringCache.Instance["LandingPageTitle"], 16F, FontStyle.Bold);

			// Docked controls are laid out from the last added, so the title goes in last to sit
			// at the top.
			this.Controls.Add(mEntries);
			this.Controls.Add(mSubCaption);
			this.Controls.Add(mCaption);
			this.Controls.Add(mTitle);

			Trace.Write(eTraceLevel.ENTRY, "Exit : LandingPage.LandingPage()");
		}

		private static Label NewLabel(string xiText, float xiSize, FontStyle xiStyle)
		{
			Label lLabel = new Label();
			lLabel.Text = xiText;
			lLabel.Font = new Font(SystemFonts.DefaultFont.FontFamily, xiSize, xiStyle);
			lLabel.AutoSize = false;
			lLabel.Height = (int)(xiSize * 2.5F);
			lLabel.Dock = DockStyle.Top;
			lLabel.Padding = new Padding(30, 0, 0, 0);
			lLabel.TextAlign = ContentAlignment.MiddleLeft;
			return lLabel;
		}

		/// <summary>
		/// Removes every entry, so that the list can be filled again (the recent files change
		/// between showings).
		/// </summary>
		public void ClearEntries()
		{
			mEntries.Controls.Clear();
		}

		/// <summary>
		/// Adds an entry: a link reading xiMain, the explanation xiExtra beneath it (left out
		/// when empty), and the handler run on a click with xiSender as its sender.
		/// </summary>
		public void AddEntry(string xiMain, string xiExtra, EventHandler xiHandler, object xiSender)
		{
			LinkLabel lLink = new LinkLabel();
			lLink.Text = xiMain.Replace("&", "");
			lLink.AutoSize = true;
			lLink.Font = new Font(SystemFonts.DefaultFont.FontFamily, 10F, FontStyle.Bold);
			lLink.Margin = new Padding(0, 12, 0, 0);
			lLink.LinkClicked += delegate(object sender, LinkLabelLinkClickedEventArgs e)
			{
				xiHandler(xiSender, EventArgs.Empty);
			};
			mEntries.Controls.Add(lLink);

			if (xiExtra != null && xiExtra.Length > 0)
			{
				Label lExtra = new Label();
				lExtra.Text = xiExtra;
				lExtra.AutoSize = true;
				lExtra.Margin = new Padding(12, 2, 0, 0);
				mEntries.Controls.Add(lExtra);
			}
		}
	}
}
