/*
 * Provides a grid combo editor that lists event statuses for actions, meetings and milestones, and
 * can narrow its items to the set that fits one data-model item type. The constructor builds three
 * fixed arrays of ValueListItem (five action, three meeting and two milestone statuses) and then
 * fills the list with all of them. mCurrentSelectionType records which arrays are currently in
 * Items, and FullyPopulateComboBox and PopulateComboByObjectType add or remove whole arrays
 * according to it, so Items stays consistent only if it is changed through these methods.
 * EventStatusSortComparer orders grid cells by the underlying status, whichever of the two value
 * forms the editor stored.
 */
using System.Collections;
using System;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using System.Windows.Forms;

using TalraBex.Utils.Trace;

using TalraBex.Common;
using TalraBex.ControlLib.Grid.Editors;

namespace TalraBex.ControlLib.Grid.Editors
{
	public class StatusComboEditor : UltraComboEditor, ITalraBexColumnEditor
	{
		/// <summary>
		/// These same item instances are used for every add and remove, so Items.Remove is always
		/// passed objects that were added earlier.
		/// </summary>
		ValueListItem[] mActionStatuses = null;
		ValueListItem[] mMeetingStatuses = null;
		ValueListItem[] mMilestoneStatuses = null;

		/// <summary>
		/// None is the state before the first population, All means all three arrays are in Items,
		/// and each other value means only that one array is present.
		/// </summary>
		enum eCurrentComboSelection
		{
			None = 0,

			All = 1,

			Action = 2,

			Meeting = 3,

			Milestone = 4
		}

		/// <summary>
		/// Starts as None, the enum's zero value, so the first call to FullyPopulateComboBox adds
		/// every array.
		/// </summary>
		private eCurrentComboSelection mCurrentSelectionType;


		public StatusComboEditor(bool xiUseEnum)
		{
			Trace.Write( eTraceLevel.ENTRY, "Entry: StatusComboEditor.StatusComboEditor()");

			this.DropDownListWidth = -1;

			this.MaxDropDownItems = 12;

			this.SelectionChanged += new EventHandler(StatusComboEditor_SelectionChanged);

			// Populate unique status collections // 
			mActionStatuses = new ValueListItem[5];

			mActionStatuses[0] = new ValueListItem();
			mActionStatuses[0].DisplayText = EventStatus.NotStarted.ToString();

			// When xiUseEnum is true each DataValue is the bare eStatus; otherwise it is the
			// EventStatus object. EventStatusSortComparer accepts either form.
			if( xiUseEnum)
			{
				mActionStatuses[0].DataValue = EventStatus.NotStarted.Status;
			}
			else
			{
				mActionStatuses[0].DataValue = EventStatus.NotStarted;
			}

			mActionStatuses[1] = new ValueListItem();			
			mActionStatuses[1].DisplayText = EventStatus.InProgress.ToString();

			if( xiUseEnum)
			{
				mActionStatuses[1].DataValue = EventStatus.InProgress.Status;
			}
			else
			{
				mActionStatuses[1].DataValue = EventStatus.InProgress;
			}

			mActionStatuses[2] = new ValueListItem();			
			mActionStatuses[2].DisplayText = EventStatus.Completed.ToString();

			if( xiUseEnum )
			{
				mActionStatuses[2].DataValue = EventStatus.Completed.Status;
			}
			else
			{
				mActionStatuses[2].DataValue = EventStatus.Completed;
			}

			mActionStatuses[3] = new ValueListItem();			
			mActionStatuses[3].DisplayText = EventStatus.Deferred.ToString();

			if( xiUseEnum )
			{
				mActionStatuses[3].DataValue = EventStatus.Deferred.Status;
			}
			else
			{
				mActionStatuses[3].DataValue = EventStatus.Deferred;
			}

			
			mActionStatuses[4] = new ValueListItem();			
			mActionStatuses[4].DisplayText = EventStatus.WaitingOnSomeoneElse.ToString();
			if( xiUseEnum )
			{
				mActionStatuses[4].DataValue = EventStatus.WaitingOnSomeoneElse.Status;
			}
			else
			{
				mActionStatuses[4].DataValue = EventStatus.WaitingOnSomeoneElse;
			}


			// Meetings //
			mMeetingStatuses = new ValueListItem[3];
			
			mMeetingStatuses[0] = new ValueListItem();
			mMeetingStatuses[0].DisplayText = EventStatus.Unscheduled.ToString();

			if( xiUseEnum )
			{
				mMeetingStatuses[0].DataValue = EventStatus.Unscheduled.Status;
			}
			else
			{
				mMeetingStatuses[0].DataValue = EventStatus.Unscheduled;
			}

			mMeetingStatuses[1] = new ValueListItem();
			mMeetingStatuses[1].DisplayText = EventStatus.Scheduled.ToString();

			if( xiUseEnum )
			{
				mMeetingStatuses[1].DataValue = EventStatus.Scheduled.Status;
			}
			else
			{
				mMeetingStatuses[1].DataValue = EventStatus.Scheduled;
			}
			
			mMeetingStatuses[2] = new ValueListItem();			
			mMeetingStatuses[2].DisplayText = EventStatus.CompletedAndMinuted.ToString();
			if( xiUseEnum )
			{
				mMeetingStatuses[2].DataValue = EventStatus.CompletedAndMinuted.Status;
			}
			else
			{
				mMeetingStatuses[2].DataValue = EventStatus.CompletedAndMinuted;
			}


			// Milestones //
			mMilestoneStatuses = new ValueListItem[2];
			
			mMilestoneStatuses[0] = new ValueListItem();
			mMilestoneStatuses[0].DisplayText = EventStatus.NotYetAchieved.ToString();

			if( xiUseEnum )
			{
				mMilestoneStatuses[0].DataValue = EventStatus.NotYetAchieved.Status;
			}
			else
			{
				mMilestoneStatuses[0].DataValue = EventStatus.NotYetAchieved;
			}

			mMilestoneStatuses[1] = new ValueListItem();			
			mMilestoneStatuses[1].DisplayText = EventStatus.Achieved.ToString();

			if( xiUseEnum )
			{
				mMilestoneStatuses[1].DataValue = EventStatus.Achieved.Status;
			}
			else
			{
				mMilestoneStatuses[1].DataValue = EventStatus.Achieved;
			}


			// With the state still None, all three arrays are added (ten items) and the state
			// becomes All.
			FullyPopulateComboBox();

			Trace.Write( eTraceLevel.ENTRY, "Exit: StatusComboEditor.StatusComboEditor()");
		}



		/// <summary>
		/// Font data is copied onto both the editor and its value list so the closed editor and its
		/// drop-down look the same.
		/// </summary>
		public void RefreshAppearance( AppearanceBase xiAppearance, bool xiForceRefresh)
		{
			Trace.Write( eTraceLevel.ENTRY, "Entry: StatusComboEditor.RefreshAppearance()");

			AppearanceBase tmp;

			// Update ComboBox appearance //
			tmp = Appearance;
			GridEditorHelper.CopyAppearanceFontData( ref tmp, xiAppearance);

			// Also update the valuelist appearance so the dropdown looks the same //
			tmp = ValueList.Appearance;
			GridEditorHelper.CopyAppearanceFontData( ref tmp, xiAppearance);
			 
			Trace.Write( eTraceLevel.ENTRY, "Exit: StatusComboEditor.RefreshAppearance()");
		}


		public void SetGreyscales()
		{
			Trace.Write( eTraceLevel.ENTRY, "Entry: StatusComboEditor.SetGreyscales()");

			Trace.Write( eTraceLevel.ENTRY, "Exit: StatusComboEditor.SetGreyscales()");
		}

		public void SetColours()
		{
			Trace.Write( eTraceLevel.ENTRY, "Entry: StatusComboEditor.SetColours()");

			Trace.Write( eTraceLevel.ENTRY, "Exit: StatusComboEditor.SetColours()");
		}



		/// <summary>
		/// Only the arrays that are not already present are added. For example, from the Meeting
		/// state the five action and two milestone items are added back, giving all ten. From All
		/// nothing is added, so repeated calls do not create duplicates.
		/// </summary>
		public void FullyPopulateComboBox()
		{
			Trace.Write( eTraceLevel.ENTRY, "Entry: StatusComboEditor.PopulateComboBox()");

			// If there was no previous selection, add all types of status/state info                          //
			// If not, skip those already in the box, e.g. if just an Action was previously bound             //
			// only the meeting and milestone statuses are added back                                          //
			if( mCurrentSelectionType != eCurrentComboSelection.All )
			{
				if( mCurrentSelectionType != eCurrentComboSelection.Action  )
				{
					foreach( ValueListItem tmpItem in mActionStatuses )
					{
						Items.Add( tmpItem );
					}
				}
				if( mCurrentSelectionType != eCurrentComboSelection.Meeting  )
				{
					foreach( ValueListItem tmpItem in mMeetingStatuses )
					{
						Items.Add( tmpItem );
					}
				}
				if( mCurrentSelectionType != eCurrentComboSelection.Milestone  )
				{
					foreach( ValueListItem tmpItem in mMilestoneStatuses )
					{
						Items.Add( tmpItem );
					}
				}
			}

			mCurrentSelectionType = eCurrentComboSelection.All;

			Trace.Write( eTraceLevel.ENTRY, "Entry: StatusComboEditor.PopulateComboBox()");
		}

		/// <summary>
		/// The list is always restored to full first, so every case below runs with the state set
		/// to All and removes the two arrays that do not match. For example, MEETING removes the
		/// action and milestone items, leaving three meeting items and the state Meeting. Item
		/// types not named in the switch keep the full list and the state All.
		/// </summary>
		public void PopulateComboByObjectType( DataModel.eDataModelItemType xiItemType)
		{
			Trace.Write( eTraceLevel.ENTRY, "Entry: StatusComboEditor.PopulateComboByObjectType()");

			FullyPopulateComboBox();

			switch( xiItemType )
			{
				case DataModel.eDataModelItemType.MIND_MAP:
				case DataModel.eDataModelItemType.PROJECTIX_PLAN:
				case DataModel.eDataModelItemType.TABLE_PLAN:
					if( mCurrentSelectionType == eCurrentComboSelection.Meeting  ||
						mCurrentSelectionType == eCurrentComboSelection.All)
					{
						foreach( ValueListItem tmpItem in mMeetingStatuses )
						{
							Items.Remove( tmpItem );
						}
					}
					if( mCurrentSelectionType == eCurrentComboSelection.Milestone  ||
						mCurrentSelectionType == eCurrentComboSelection.All)
					{
						foreach( ValueListItem tmpItem in mMilestoneStatuses )
						{
							Items.Remove( tmpItem );
						}
					}

					mCurrentSelectionType = eCurrentComboSelection.Action;

					break;

				case DataModel.eDataModelItemType.MEETING:

					if( mCurrentSelectionType == eCurrentComboSelection.All  ||
						mCurrentSelectionType == eCurrentComboSelection.Action)
					{
						foreach( ValueListItem tmpItem in mActionStatuses )
						{
							Items.Remove( tmpItem );
						}
					}
					if( mCurrentSelectionType == eCurrentComboSelection.All  ||
						mCurrentSelectionType == eCurrentComboSelection.Milestone)
					{
						foreach( ValueListItem tmpItem in mMilestoneStatuses )
						{
							Items.Remove( tmpItem );
						}
					}

					mCurrentSelectionType = eCurrentComboSelection.Meeting;

					break;

				case DataModel.eDataModelItemType.MILESTONE:
					if( mCurrentSelectionType == eCurrentComboSelection.All  ||
						mCurrentSelectionType == eCurrentComboSelection.Action)
					{
						foreach( ValueListItem tmpItem in mActionStatuses )
						{
							Items.Remove( tmpItem );
						}
					}
					if( mCurrentSelectionType == eCurrentComboSelection.Meeting  ||
						mCurrentSelectionType == eCurrentComboSelection.All)
					{
						foreach( ValueListItem tmpItem in mMeetingStatuses )
						{
							Items.Remove( tmpItem );
						}
					}

					mCurrentSelectionType = eCurrentComboSelection.Milestone;

					break;
			}

			Trace.Write( eTraceLevel.ENTRY, "Exit: StatusComboEditor.PopulateComboByObjectType()");
		}





		/// <summary>
		/// The editor takes the selected item's back colour; when nothing is selected, the colour
		/// it had before stays.
		/// </summary>
		private void StatusComboEditor_SelectionChanged(object sender, EventArgs e)
		{
			Trace.Write( eTraceLevel.ENTRY, "Entry: StatusComboEditor.SelectionChanged()");

			if( SelectedItem != null )
			{
				Appearance.BackColor = SelectedItem.Appearance.BackColor;
			}

			Trace.Write( eTraceLevel.ENTRY, "Exit : StatusComboEditor.SelectionChanged()");
		}
	}







	/// <summary>
	/// Compares two UltraGridCell values by their eStatus, reading it from an EventStatus object or
	/// taking a raw eStatus, so it works with either value form the editor stores. Non-cell
	/// arguments throw ArgumentException, and a cell value of any other type, including null,
	/// throws Exception.
	/// </summary>
	public class EventStatusSortComparer : IComparer 
	{
		public EventStatusSortComparer() {}

		public int Compare(object x, object y)
		{
			if (!(x is UltraGridCell && y is UltraGridCell))
			{
				throw new ArgumentException("Object passed to StatusSortComparer which was not an UltraGridCell");
			}

			object objectX = ((UltraGridCell)x).Value;
			object objectY = ((UltraGridCell)y).Value;

			// Defaults to status zero. Each value is then either read below or the compare
			// throws.
			eStatus xAsStatus = (eStatus)0;
			eStatus yAsStatus = (eStatus)0;

			if (objectX is EventStatus || objectX is eStatus)
			{
				if( objectX is EventStatus )
				{
					EventStatus xAsEventStatus = (EventStatus)objectX;
					xAsStatus = xAsEventStatus.Status;
				}
				else
				{
					xAsStatus =  (eStatus)objectX;
				}
			}
			else
			{
				throw new Exception("EventStatusSortComparer first object neither EventStatus or eStatus");
			}

			if (objectY is EventStatus || objectY is eStatus)
			{
				if( objectY is EventStatus )
				{
					yAsStatus = ((EventStatus)objectY).Status;
				}
				else
				{
					yAsStatus =  (eStatus)objectY;
				}
			}
			else
			{
				throw new Exception("EventStatusSortComparer second object neither EventStatus or eStatus");
			}


			// The order follows the numeric values of eStatus, not the display text or the order
			// of items in the list.
			return xAsStatus.CompareTo(yAsStatus);
		}
	}
}
