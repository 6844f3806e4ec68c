using System;
using System.Drawing;
using System.Windows.Forms;

using TalraBex.ConfigLibrary;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib
{
	/// <summary>
	/// The title bar at the top of a page: the view's title, what it is sorted by and the page
	/// number, laid out by the title format ({0} title, {1} sort by, {2} page, {3} total pages),
	/// with an optional panel of controls on its right.
	/// </summary>
	public class PageLabel : TalraBexControlBase
	{
		protected Label mTitleBar;
		protected string mTitleFormat = "";
		protected string mTitleName = "";
		protected string mSortBy = "";
		protected string mPageNumber = "";
		protected int mTotalPages = 0;

		private Panel mControlPanel;
		private bool mInitialised = false;

		public PageLabel()
		{
			Trace.Write(eTraceLevel.Entry, "Entry: PageLabel.PageLabel()");

			mTitleBar = new Label();
			mTitleBar.AutoSize = false;
			mTitleBar.TextAlign = ContentAlignment.MiddleLeft;
			mTitleBar.Dock = DockStyle.Fill;
			mTitleBar.ForeColor = CustomSettings.Colours.GridTitleText;
			mTitleBar.BackColor = CustomSettings.Colours.GridTitle;
			Controls.Add(mTitleBar);

			Trace.Write(eTraceLevel.Exit, "Exit: PageLabel.PageLabel()");
		}

		/// <summary>The format of the title bar text.</summary>
		public string TitleFormat
		{
			get { return mTitleFormat; }
			set { mTitleFormat = value; }
		}

		/// <summary>The title of the view.</summary>
		public string TitleName
		{
			get { return mTitleName; }
			set { mTitleName = value; }
		}

		/// <summary>What the view is sorted by.</summary>
		public string SortBy
		{
			get { return mSortBy; }
			set { mSortBy = value; }
		}

		/// <summary>The number of this page.</summary>
		public string PageNumber
		{
			get { return mPageNumber; }
			set { mPageNumber = value; }
		}

		/// <summary>The number of pages of the view.</summary>
		public int TotalPages
		{
			get { return mTotalPages; }
			set { mTotalPages = value; }
		}

		/// <summary>Set once the page has given the label its title.</summary>
		public bool Initialised
		{
			get { return mInitialised; }
			set { mInitialised = value; }
		}

		/// <summary>The text shown in the title bar.</summary>
		public string TitleBarText
		{
			get { return mTitleBar.Text; }
		}

		/// <summary>The panel of controls on the right of the title bar, or null.</summary>
		protected virtual Panel ControlPanel
		{
			get { return mControlPanel; }
			set { mControlPanel = value; }
		}

		/// <summary>The controls in the panel on the right of the title bar.</summary>
		public Control[] PanelControls
		{
			get
			{
				EnsureControlPanel();
				Control[] lControls = new Control[ControlPanel.Controls.Count];
				ControlPanel.Controls.CopyTo(lControls, 0);
				return lControls;
			}
		}

		/// <summary>Adds a control to the panel on the right of the title bar.</summary>
		public void AddControl(Control xiControl)
		{
			EnsureControlPanel();
			ControlPanel.Controls.Add(xiControl);
		}

		/// <summary>Lays out the title bar, with the control panel, when there is one, on its right.</summary>
		public virtual void SetUpControls()
		{
			Trace.Write(eTraceLevel.Entry, "Entry: PageLabel.SetUpControls()");
			if (!Controls.Contains(mTitleBar))
			{
				Controls.Add(mTitleBar);
			}
			mTitleBar.Dock = DockStyle.Fill;
			mTitleBar.BringToFront();
			Trace.Write(eTraceLevel.Exit, "Exit: PageLabel.SetUpControls()");
		}

		/// <summary>Writes the title, sort and page into the title bar by the title format.</summary>
		public virtual void SetupTitleBar()
		{
			Trace.Write(eTraceLevel.Entry, "Entry: PageLabel.SetupTitleBar()");
			if (mTitleFormat != null && mTitleFormat.Length > 0)
			{
				mTitleBar.Text = String.Format(mTitleFormat, mTitleName, mSortBy, mPageNumber, mTotalPages);
			}
			else
			{
				mTitleBar.Text = mTitleName;
			}
			Trace.Write(eTraceLevel.Exit, "Exit: PageLabel.SetupTitleBar()");
		}

		/// <summary>Changes the title and shows it.</summary>
		public void ChangeTitleName(string xiTitleName)
		{
			mTitleName = xiTitleName;
			SetupTitleBar();
		}

		private void EnsureControlPanel()
		{
			if (ControlPanel == null)
			{
				ControlPanel = new Panel();
				ControlPanel.BackColor = mTitleBar.BackColor;
				ControlPanel.Dock = DockStyle.Right;
				Controls.Add(ControlPanel);
				mTitleBar.BringToFront();
			}
		}
	}
}
