using System;
using System.Drawing;
using System.Windows.Forms;
using TalraBex.ConfigLibrary;
using TalraBex.ControlLib.Events;
using TalraBex.DataModel.UIState;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.PeriodPanel
{
	/// <summary>
	/// Row of view period buttons shown in a page label. A click on a button raises
	/// OnChangeViewPeriod with the button's period change for the panel's view.
	/// </summary>
	public class ChangePeriodPanel : Panel
	{
		public delegate void ChangeViewPeriod(object sender, ViewPeriodChangeEventArgs e);

		public event ChangeViewPeriod OnChangeViewPeriod;

		protected eViewType mView;
		protected ViewPeriodButton[] mButtons;

		/// <summary>
		/// The timeline shows all six period buttons; the other views only step back and forward.
		/// </summary>
		public ChangePeriodPanel(eViewType xiView)
		{
			Trace.Write(eTraceLevel.Debug, "Entry: ChangePeriodPanel.ChangePeriodPanel()");
			mView = xiView;
			BackColor = CustomSettings.Colours.GridTitle;

			eViewPeriodChange[] lChanges;
			if (xiView == eViewType.TIMELINE)
			{
				lChanges = new eViewPeriodChange[] { eViewPeriodChange.ExtendBackPeriod, eViewPeriodChange.ContractAtStart, eViewPeriodChange.MoveBackPeriod,
					eViewPeriodChange.MoveForwardPeriod, eViewPeriodChange.ContractAtEnd, eViewPeriodChange.ExtendForwardPeriod };
			}
			else
			{
				lChanges = new eViewPeriodChange[] { eViewPeriodChange.MoveBackPeriod, eViewPeriodChange.MoveForwardPeriod };
			}

			mButtons = new ViewPeriodButton[lChanges.Length];
			for (int i = 0; i < lChanges.Length; i++)
			{
				mButtons[i] = new ViewPeriodButton(lChanges[i]);
				mButtons[i].Click += new EventHandler(Button_Click);
				Controls.Add(mButtons[i]);
			}
			LayoutButtons();
			Trace.Write(eTraceLevel.Debug, "Exit: ChangePeriodPanel.ChangePeriodPanel()");
		}

		/// <summary>
		/// Sets the time period that every button's tool tip names.
		/// </summary>
		public void UpdateToolTips(eTimelineViewPeriodTimeChange xiViewPeriod)
		{
			foreach (ViewPeriodButton lButton in mButtons)
			{
				lButton.ViewPeriodChangeTime = xiViewPeriod;
				lButton.SetToolTip();
			}
		}

		/// <summary>
		/// Enables or disables the buttons that shorten the period at either end.
		/// </summary>
		public void SetContractButtonStatus(bool xiEnabled)
		{
			SetButtonStatus(eViewPeriodChange.ContractAtStart, xiEnabled);
			SetButtonStatus(eViewPeriodChange.ContractAtEnd, xiEnabled);
		}

		/// <summary>
		/// Enables or disables the buttons that lengthen the period at either end.
		/// </summary>
		public void SetExpandButtonStatus(bool xiEnabled)
		{
			SetButtonStatus(eViewPeriodChange.ExtendBackPeriod, xiEnabled);
			SetButtonStatus(eViewPeriodChange.ExtendForwardPeriod, xiEnabled);
		}

		private void SetButtonStatus(eViewPeriodChange xiChange, bool xiEnabled)
		{
			foreach (ViewPeriodButton lButton in mButtons)
			{
				if (lButton.ViewPeriodChange == xiChange)
				{
					lButton.Enabled = xiEnabled;
				}
			}
		}

		private void Button_Click(object sender, EventArgs e)
		{
			ViewPeriodButton lButton = (ViewPeriodButton)sender;
			if (lButton.Enabled && OnChangeViewPeriod != null)
			{
				OnChangeViewPeriod(this, new ViewPeriodChangeEventArgs(mView, lButton.ViewPeriodChange));
			}
		}

		/// <summary>
		/// The buttons' icons follow the panel's background, which the page resets on font and
		/// colour changes.
		/// </summary>
		protected override void OnBackColorChanged(EventArgs e)
		{
			base.OnBackColorChanged(e);
			if (mButtons != null)
			{
				foreach (ViewPeriodButton lButton in mButtons)
				{
					lButton.BackColor = BackColor;
					lButton.UpdateImage();
				}
			}
		}

		protected override void OnResize(EventArgs eventargs)
		{
			base.OnResize(eventargs);
			LayoutButtons();
		}

		/// <summary>
		/// Square buttons side by side, each as high as the panel.
		/// </summary>
		private void LayoutButtons()
		{
			if (mButtons == null)
			{
				return;
			}
			int lSize = Height;
			for (int i = 0; i < mButtons.Length; i++)
			{
				mButtons[i].Bounds = new Rectangle(i * lSize, 0, lSize, lSize);
			}
			if (Width != lSize * mButtons.Length)
			{
				Width = lSize * mButtons.Length;
			}
		}
	}
}
