using System;
using System.Collections;
using System.Drawing;
using System.Xml.Serialization;
using TalraBex.Utils.Trace;
using TalraBex.Common;
using TalraBex.DataModel.Objects;

namespace TalraBex.DataModel.UIState
{
	/// <summary>
	/// Summary description for ProjectDirectionControlState.
	/// </summary>
	[Serializable]
	[XmlType("ProjectDirectionControlState")]
	public class ProjectDirectionControlState : ControlState
	{
		#region member variables
		
		//overview
		protected bool mShowGridLines;

		//brilanixs
		protected bool mShowBrilanixs = true;

		//stuff on summary page
		protected bool mShowSummaryPage = true;
		/// <summary>
		/// Default summary content. These three types are also in mIndividualPages, so with the
		/// summary page shown they are removed from the regular page list and appear only on the
		/// summary page.
		/// </summary>
		protected eBulletType[] mSummaryPageContent = new eBulletType[]{eBulletType.ProjectObjective, eBulletType.Deliverable, eBulletType.SuccessMetric};

		
		//page content
		protected readonly eBulletType[] mIndividualPages = {eBulletType.ProjectObjective, eBulletType.KeyIssue, eBulletType.Deliverable, eBulletType.SuccessMetric, eBulletType.Budget, eBulletType.FreeText, eBulletType.Scope};

		//fonts
		protected Hashtable mTitleFonts = new Hashtable();
		private Hashtable mPageFonts = new Hashtable();
		#endregion

		#region constructors

		/// <summary>
		/// Constructor for ProjectDirectionControlState
		/// </summary>
		public ProjectDirectionControlState( eControlType xiControlType)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "ProjectDirectionControlState::ProjectDirectionControlState()");

			mControlType = xiControlType;

			Trace.Write(eTraceLevel.METHOD_EXIT, "ProjectDirectionControlState::ProjectDirectionControlState()");
		}
		#endregion

		#region public properties
		/// <summary>
		/// Gets and sets state of ShowBrilanixs property
		/// </summary>
		public bool ShowBrilanixs
		{
			get 
			{
				Trace.Write(eTraceLevel.DATA, "ProjectDirectionControlState::get_ShowBrilanixs()");
				return mShowBrilanixs; 
			}
			set 
			{
				Trace.Write(eTraceLevel.CONTROL, "ProjectDirectionControlState::set_ShowBrilanixs()");
				bool oldValue = mShowBrilanixs;
				mShowBrilanixs = value; 
				ChangeEventFire("ShowBrilanixs", oldValue, mShowBrilanixs);
			}
		}

		/// <summary>
		/// Gets and sets state of ShowGridLines property
		/// </summary>
		public bool ShowGridLines
		{
			get 
			{
				Trace.Write(eTraceLevel.DATA, "ProjectDirectionControlState::get_ShowGridLines()");
				return mShowGridLines; 
			}
			set
			{
				Trace.Write(eTraceLevel.CONTROL, "ProjectDirectionControlState::set_ShowGridLines()");
				bool oldValue = mShowGridLines;
				mShowGridLines = value; 
				ChangeEventFire("ShowGridLines", oldValue, mShowGridLines);
			}
		}

		/// <summary>
		/// Gets and sets state of ShowSummaryPage property
		/// </summary>
		public bool ShowSummaryPage
		{
			get 
			{
				Trace.Write(eTraceLevel.DATA, "ProjectDirectionControlState::get_ShowSummaryPage()");
				return mShowSummaryPage; 
			}
			set
			{
				Trace.Write(eTraceLevel.CONTROL, "ProjectDirectionControlState::set_ShowSummaryPage()");
				bool oldValue = mShowSummaryPage;
				mShowSummaryPage = value; 
				ChangeEventFire("ShowSummaryPage", oldValue, mShowSummaryPage);
			}
		}

		/// <summary>
		/// Gets and sets state of SummaryPageContent property
		/// </summary>
		public eBulletType[] SummaryPageContent
		{
			get 
			{
				Trace.Write(eTraceLevel.DATA, "ProjectDirectionControlState::get_SummaryPageContent()");
				
				return mSummaryPageContent; 
			}
			set
			{
				Trace.Write(eTraceLevel.CONTROL, "ProjectDirectionControlState::set_SummaryPageContent()");
				
				// Duplicates are dropped, keeping first-seen order. NumberOfPages subtracts this
				// array's length from the individual page count, so a repeated type would make the
				// page count one too low per repeat.
				ArrayList uniqueList = new ArrayList();
				for (int i=0; i<value.Length; i++)
				{
					eBulletType type = value[i];
					if (!uniqueList.Contains(type))
					{
						uniqueList.Add(type);
					}
				}

				// ArrayList.ToArray with a type yields an eBulletType[], so the "as" cast does not
				// produce null here. A null value throws on value.Length above.
				eBulletType[] newValue = (uniqueList.ToArray(typeof(eBulletType))) as eBulletType[];
				
				eBulletType[] oldValue = mSummaryPageContent; 
				mSummaryPageContent = newValue; 
				ChangeEventFire("SummaryPageContent", oldValue, mSummaryPageContent);
			}
		}
		
		/// <summary>
		/// Gets and sets state of TitleFonts property
		/// </summary>
		public Hashtable TitleFonts
		{
			get 
			{
				Trace.Write(eTraceLevel.DATA, "ProjectDirectionControlState::get_TitleFonts()");
				return mTitleFonts; 
			}
			set
			{
				Trace.Write(eTraceLevel.DATA, "ProjectDirectionControlState::set_TitleFonts()");
				Hashtable oldValue = mTitleFonts;
				mTitleFonts = value; 
				ChangeEventFire("TitleFonts", oldValue, mTitleFonts);
			}
		}

		/// <summary>
		/// Gets and sets state of PageFonts property
		/// </summary>
		public Hashtable PageFonts
		{
			get 
			{
				Trace.Write(eTraceLevel.DATA, "ProjectDirectionControlState::get_PageFonts()");
				return mPageFonts; 
			}
			set
			{
				Trace.Write(eTraceLevel.CONTROL, "ProjectDirectionControlState::set_PageFonts()");
				Hashtable oldValue = mPageFonts;
				mPageFonts = value; 
				ChangeEventFire("PageFonts", oldValue, mPageFonts);
			}
		}
		#endregion

		#region public methods

		/// <summary>
		/// returns number of pages in the control
		/// </summary>
		/// <returns>number of pages</returns>
		public int NumberOfPages()
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "ProjectDirectionControlState::NumberOfPages()");

			// Example: 7 individual pages and 3 summary types, with the summary page shown, give 7
			// - 3 + 1 = 5 pages. Without the summary page the count is 7. This holds only when
			// every summary type is also an individual page type.
			int numberOfPages = 0;

			if (mShowSummaryPage)
			{
				//subtract the page types that are contained in the summary page
				numberOfPages = mIndividualPages.Length - mSummaryPageContent.Length + 1;
			}
			else 
			{
				//all pages are shown
				numberOfPages = mIndividualPages.Length; 
			}

			Trace.Write(eTraceLevel.METHOD_EXIT, "ProjectDirectionControlState::NumberOfPages()");
			return numberOfPages;
		}

		public eBulletType[] IndividualPages
		{
			get {return mIndividualPages;}
		}

		/// <summary>
		/// gets the title font for the specified page
		/// </summary>
		/// <param name="xiPageNumber">zero based page number</param>
		public Font TitleFontToDisplay(int xiPageNumber)
		{
			// The lookup key is the page type, not the page number, so pages of the same type
			// share one font. A missing entry or page number out of range (type Null) falls back
			// to a new default header font on each call.
			Font fontToDisplay = mTitleFonts[PageType(xiPageNumber)] as Font;
			if (fontToDisplay == null)
			{
				fontToDisplay = new Font(ConfigLibrary.CustomSettings.Font.DefaultFontName, ConfigLibrary.CustomSettings.Font.ProjectDirectionHeaderFontSize, FontHelper.Style(ConfigLibrary.CustomSettings.Font.DefaultFontName, FontStyle.Regular));
			}
			return fontToDisplay;
		}

		/// <summary>
		/// gets the font for the specified page
		/// </summary>
		/// <param name="xiPageNumber">zero based page number</param>
		public Font FontToDisplay(int xiPageNumber)
		{
			// Same rule as TitleFontToDisplay, keyed by page type, but the fallback uses the body
			// font size.
			Font fontToDisplay = mPageFonts[PageType(xiPageNumber)] as Font;
			if (fontToDisplay == null)
			{
				fontToDisplay = new Font(ConfigLibrary.CustomSettings.Font.DefaultFontName, ConfigLibrary.CustomSettings.Font.ProjectDirectionFontSize, FontHelper.Style(ConfigLibrary.CustomSettings.Font.DefaultFontName, FontStyle.Regular));
			}
			return fontToDisplay;
		}

		/// <summary>
		/// returns the page type for the specified page number
		/// </summary>
		/// <param name="xiPageNumber">zero based page number</param>
		/// <returns>page type</returns>
		public eBulletType PageType(int xiPageNumber)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "ProjectDirectionControlState::PageType()");
			
			// Page 0 and any number past the last page give eBulletType.Null. So page numbers used
			// here start at 1 for the first real page, and at 0 for none.
			eBulletType pageType = eBulletType.Null;

			if (xiPageNumber > 0)
			{
				if (mShowSummaryPage &&
					xiPageNumber == 1)
				{
					pageType = eBulletType.Summary;
				}
				else if (mShowSummaryPage)
				{
					// The regular page order is mIndividualPages minus the summary types, rebuilt
					// on each call. With the summary at page 1, regular pages start at 2, which is
					// why 2 is subtracted.
					ArrayList regularPages = new ArrayList(mIndividualPages);
					foreach (eBulletType typeToRemove in mSummaryPageContent)
					{
						regularPages.Remove(typeToRemove);
					}
					int pageNumber = xiPageNumber - 2;
					if (regularPages.Count > pageNumber &&
						pageNumber >= 0)
					{
						pageType = (eBulletType) regularPages[pageNumber];
					}
				}
				else if (xiPageNumber > 0 && xiPageNumber <= mIndividualPages.Length)
				{
					// Without a summary page, page 1 maps to index 0 of mIndividualPages.
					pageType = mIndividualPages[xiPageNumber-1];
				}
			}
			
			Trace.Write(eTraceLevel.METHOD_EXIT, "ProjectDirectionControlState::PageType()");
			return pageType;
		}

		/// <summary>
		/// returns the set of bullet types to display
		/// </summary>
		/// <param name="xiPageNumber">zero based page number</param>
		/// <returns>array of bullet types</returns>
		public eBulletType[] BulletTypesToDisplay(int xiPageNumber)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "ProjectDirectionControlState::BulletTypesToDisplay()");

			// A non-summary page shows just its own type, which may be Null for an out-of-range
			// page.
			eBulletType[] bulletTypes = new eBulletType[] {PageType(xiPageNumber)};
			if (bulletTypes[0] == eBulletType.Summary)
			{
				// This returns the member array itself, so the Scope split below must build a new
				// array rather than write into this one.
				bulletTypes = mSummaryPageContent;
			}

			//if bulletTypes contains Scope, then split it into ScopeIn and ScopeOut
			int index = Array.IndexOf(bulletTypes, eBulletType.Scope);
			if (index != -1)
			{
				// Scope is replaced in place by ScopeIn followed by ScopeOut. Example: [A, Scope,
				// B] becomes [A, ScopeIn, ScopeOut, B]. Only the first Scope is split.
				eBulletType[] splitBulletTypes = new eBulletType[bulletTypes.Length + 1];
				Array.Copy(bulletTypes, 0, splitBulletTypes, 0, index);
				Array.Copy(bulletTypes, index + 1, splitBulletTypes, index + 2, bulletTypes.Length - index - 1);
				splitBulletTypes[index] = eBulletType.ScopeIn;
				splitBulletTypes[index + 1] = eBulletType.ScopeOut;
				bulletTypes = splitBulletTypes;
			}

			Trace.Write(eTraceLevel.METHOD_ENTRY, "ProjectDirectionControlState::BulletTypesToDisplay()");
			return bulletTypes;
		}

		#endregion public methods
	}
}
