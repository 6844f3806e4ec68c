using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using TalraBex.GUI.Printing;
using TalraBex.Utils.DrawItems;
using TalraBex.Utils.Trace;
using TalraBex.ViewController;

namespace TalraBex.ControlLib.Misc
{
	/// <summary>
	/// The slide chooser of the advanced print dialogue: lists every page of every view, and lets
	/// the user tick the pages to print or export, in the order listed.
	/// </summary>
	public class SlideSorter : UserControl
	{
		public event EventHandler SorterPopulationStarted;
		public event EventHandler SorterPopulationComplete;

		public SlideSorter()
		{
			mList				= new ListView();
			mList.Dock			= DockStyle.Fill;
			mList.View			= View.Details;
			mList.CheckBoxes	= true;
			mList.FullRowSelect	= true;
			mList.HeaderStyle	= ColumnHeaderStyle.None;
			mList.Columns.Add("", -2);
			Controls.Add(mList);
		}

		/// <summary>
		/// Fills the list with one ticked entry per page of each view controller.
		/// </summary>
		public void Initialise()
		{
			Trace.Write(eTraceLevel.DEBUG, "Entry: SlideSorter.Initialise()");
			if (SorterPopulationStarted != null)
			{
				SorterPopulationStarted(this, EventArgs.Empty);
			}
			mList.BeginUpdate();
			mList.Items.Clear();
			foreach (ViewControllerBase vc in ViewControllerManager.Instance.ViewControllers)
			{
				for (int i = 0; i < vc.PageCount; i++)
				{
					PageToPrint page	= new PageToPrint(vc, i);
					ListViewItem item	= new ListViewItem(page.ViewAndPageNumberText);
					item.Tag			= page;
					item.Checked		= true;
					mList.Items.Add(item);
				}
			}
			mList.EndUpdate();
			if (SorterPopulationComplete != null)
			{
				SorterPopulationComplete(this, EventArgs.Empty);
			}
			Trace.Write(eTraceLevel.DEBUG, "Exit: SlideSorter.Initialise()");
		}

		/// <summary>
		/// The ticked pages, in list order.
		/// </summary>
		public PageToPrint[] SelectedPages
		{
			get
			{
				List<PageToPrint> pages = new List<PageToPrint>();
				foreach (ListViewItem item in mList.CheckedItems)
				{
					pages.Add((PageToPrint)item.Tag);
				}
				return pages.ToArray();
			}
		}

		/// <summary>
		/// The colouration chosen for the pages; DontCare until the sorter is initialised.
		/// </summary>
		public ePrintingColouration BitmapColouration
		{
			get { return mBitmapColouration; }
			set { mBitmapColouration = value; }
		}

		private ListView mList;
		private ePrintingColouration mBitmapColouration = ePrintingColouration.DontCare;
	}
}
