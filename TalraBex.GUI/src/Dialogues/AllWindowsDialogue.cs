using System;
using System.Windows.Forms;

using TalraBex.Dialogues;
using TalraBex.Language;
using TalraBex.Utils.Trace;

namespace TalraBex.GUI.Dialogues
{
	/// <summary>
	/// Lists every running copy of the program by the file it has open (the Window menu shows
	/// only nine); OK brings the chosen one's window to the front.
	/// </summary>
	public class AllWindowsDialogue : SinglePageDialogueBase
	{
		private ListBox lstWindows;
		private TalraBexProcessInfo[] mWindows = new TalraBexProcessInfo[0];

		public AllWindowsDialogue()
		{
			Trace.Write(eTraceLevel.FUNCTION, "AllWindowsDialogue.AllWindowsDialogue()-->");

			lstWindows = new ListBox();
			lstWindows.Dock = DockStyle.Fill;
			lstWindows.DoubleClick += new EventHandler(lstWindows_DoubleClick);
			pnlControls.Controls.Add(lstWindows);

			this.Text = StringCache.Instance["AllWindowsDialogueTitle"];
			lblBlurb.Text = StringCache.Instance["AllWindowsDialogueCaption"];
			btnOK.Text = StringCache.Instance["AllWindowsDialogueOKCaption"];
			btnCancel.Text = StringCache.Instance["ButtonCancelCaption"];

			Trace.Write(eTraceLevel.FUNCTION, "AllWindowsDialogue.AllWindowsDialogue()<--");
		}

		/// <summary>
		/// Fills the list; an untitled window is shown under the program's title.
		/// </summary>
		public void InitialiseWindowList(TalraBexProcessInfo[] xiWindows)
		{
			mWindows = xiWindows;
			lstWindows.Items.Clear();
			foreach (TalraBexProcessInfo lWindow in xiWindows)
			{
				lstWindows.Items.Add(lWindow.FileName == "" ? StringCache.Instance.GetString("ApplicationTitle") : lWindow.FileName);
				if (lWindow.Current)
				{
					lstWindows.SelectedIndex = lstWindows.Items.Count - 1;
				}
			}
		}

		public override void SaveChanges()
		{
			if (lstWindows.SelectedIndex >= 0 && lstWindows.SelectedIndex < mWindows.Length)
			{
				WindowMenuHelper.SetActiveWindow(mWindows[lstWindows.SelectedIndex].WindowHandle);
			}
		}

		private void lstWindows_DoubleClick(object sender, EventArgs e)
		{
			btnOK.PerformClick();
		}
	}
}
