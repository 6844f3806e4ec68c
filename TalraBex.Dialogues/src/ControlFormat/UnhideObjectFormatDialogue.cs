/*
 * Builds one checked list for each hidden-flag property passed in, filled with the project objects
 * whose flag is currently true, and on save sets that flag to false on every checked object.
 * LoadItems must run before SaveChanges. It stores the view state and fills mListViews, tagging
 * each list with its PropertyInfo, and SaveChanges reads those tags back. In a timeline view, each
 * checked activity group also gets a timeline row chosen or created, and its update is executed at
 * once in its own command group. All other updates are gathered and executed together as one group
 * at the end. Finally the application state records whether any listed item was left unchecked.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

using TalraBex.DataModel;
using TalraBex.DataModel.UIState;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.Collections;
using TalraBex.DataModel.Collections.ReadOnly;

using Infragistics.Win;
using Infragistics.Win.UltraWinListView;

using TalraBex.Utils.Trace;
using TalraBex.Language;
using TalraBex.ControlLib.Misc;

using TalraBex.Commands;
using TalraBex.Controller;
using eTimeLineAgendaOptions = TalraBex.DataModel.UIState.eTimelineViewMode;

#endregion

namespace TalraBex.Dialogues.ControlFormat
{
	/// <summary>
	/// Dialogue listing the hidden objects so that they can be made visible again.
	/// </summary>
	public class UnhideObjectFormatDialogue : ControlFormatDialogueBase
	{
		#region Class Members
		
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Stored by LoadItems, where its view type picks the event source. In SaveChanges, whether
		/// it is a TimelineViewState decides the timeline handling, and it also supplies the
		/// timeline control state.
		/// </summary>
		private ViewState mState;
		/// <summary>
		/// Lists created by LoadItems in build order, each with its Tag holding the PropertyInfo it
		/// shows.
		/// </summary>
		private ArrayList mListViews = new ArrayList();
		#endregion

		#region Constructor

		public UnhideObjectFormatDialogue()
		{
			Trace.Write(eTraceLevel.FUNCTION, global::_garrovel_EncryptedStringManager.GetString(444));

			// Required for designer support.
			InitializeComponent();
			
			Trace.Write(eTraceLevel.FUNCTION, global::_garrovel_EncryptedStringManager.GetString(445));
		}

		#endregion // Constructor

		#region Private Methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			Trace.Write(eTraceLevel.FUNCTION, global::_garrovel_EncryptedStringManager.GetString(446));
			
			if( disposing && components != null )
			{
				components.Dispose();
			}

			base.Dispose( disposing );
			
			Trace.Write(eTraceLevel.FUNCTION, global::_garrovel_EncryptedStringManager.GetString(447));
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Trace.Write(eTraceLevel.FUNCTION, global::_garrovel_EncryptedStringManager.GetString(470));

			// 
			// Form
			//
			this.SuspendLayout();

			// 
			// btnCancel
			//
			this.btnCancel.Name = global::_garrovel_EncryptedStringManager.GetString(33);
			// 
			// btnOK
			//
			this.btnOK.Name = global::_garrovel_EncryptedStringManager.GetString(34);

			// 
			// UnhideObjectFormatDialogue
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(416, 370);
			this.Name = global::_garrovel_EncryptedStringManager.GetString(471);
			this.Text = global::_garrovel_EncryptedStringManager.GetString(472);

			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.btnOK, 0);
			this.ResumeLayout(false);

			Trace.Write(eTraceLevel.FUNCTION, global::_garrovel_EncryptedStringManager.GetString(473));
		}
		#endregion

		#endregion // Private Methods

		#region Public Methods


		/// <summary>
		/// Each property passed is expected to be a bool property, since its value is cast to bool
		/// for every object in the matching collection.
		/// </summary>
		public void LoadItems(ViewState xiState, params PropertyInfo[] xiHiddenProperties)
		{
			Trace.Write(eTraceLevel.FUNCTION, global::_garrovel_EncryptedStringManager.GetString(448));
			
			mState = xiState;
			
			// With no properties the state is still stored but no lists are built, and this return
			// also keeps the height division below from dividing by zero.
			if(xiHiddenProperties.Length == 0)
			{
				return;
			}
			this.lblBlurb.Text = StringCache.Instance[global::_garrovel_EncryptedStringManager.GetString(449)];

			// Each property gets an equal share of the panel height. For example, a 300-pixel
			// panel and two properties give 150 each, less 16, so 134-pixel lists. The count
			// includes properties that produce no list, which leaves unused space at the bottom.
			Size lSingleControlSize = new Size(this.pnlMain.Width, this.pnlMain.Height / xiHiddenProperties.Length);
			lSingleControlSize.Height -= 16;
			lSingleControlSize.Width -= 16;
			Point lControlLoc = new Point(8, 0);
			
			string lSectionName = "";

			foreach(PropertyInfo lPropertyInfo in xiHiddenProperties)
			{
				ICollection lObjects = null;
				// The collection is chosen by the name of the type that declares the property,
				// compared with strings from the string manager.
				string lTypeName = lPropertyInfo.DeclaringType.Name.ToString();

				if (lTypeName == global::_garrovel_EncryptedStringManager.GetString(450)) // ActivityGroup.
				{
					lObjects = Interface.Instance.CurrentProject.ActivityGroups;
					lSectionName = StringCache.Instance.GetString(global::_garrovel_EncryptedStringManager.GetString(454));
				}
				else if (lTypeName == global::_garrovel_EncryptedStringManager.GetString(451)) //Event.
				{
					// In the two activity group detail views the state is cast to
					// ActivityGroupDetailViewState, and only that group's events are listed. If it
					// has no group, no list is built for this property.
					if (mState.ViewType == eViewType.ACTIVITYGROUPTRANSLATIONLEVEL ||
						mState.ViewType == eViewType.ACTIVITYGROUPTIMELINE)
					{
						if (((ActivityGroupDetailViewState)mState).ActivityGroup != null)
						{
							lObjects = ((ActivityGroupDetailViewState)mState).ActivityGroup.Events;
						}
					}
					else
					{
						lObjects = Interface.Instance.CurrentProject.Events;
					}
					// The section title is joined from three cached strings with two
					// string-manager pieces between them.
					lSectionName = StringCache.Instance.GetString(global::_garrovel_EncryptedStringManager.GetString(455));
					lSectionName += global::_garrovel_EncryptedStringManager.GetString(120);
					lSectionName += StringCache.Instance.GetString(global::_garrovel_EncryptedStringManager.GetString(456));
					lSectionName += global::_garrovel_EncryptedStringManager.GetString(457);
					lSectionName += StringCache.Instance.GetString(global::_garrovel_EncryptedStringManager.GetString(458));
				}
				else if (lTypeName == global::_garrovel_EncryptedStringManager.GetString(452)) //Contact
				{
					lObjects = Interface.Instance.CurrentProject.Contacts;
					lSectionName = StringCache.Instance[global::_garrovel_EncryptedStringManager.GetString(459)];
				}
				else if (lTypeName == global::_garrovel_EncryptedStringManager.GetString(453)) //Issue
				{
					lObjects = Interface.Instance.CurrentProject.Issues;
					lSectionName = StringCache.Instance[global::_garrovel_EncryptedStringManager.GetString(460)];
				}

				// Only properties matched to a collection get a label and a list; the others are
				// skipped.
				if (lObjects != null)
				{
					UltraCheckedListView lListView = new UltraCheckedListView();
					Label lblListViewSectionName = new Label();
					lblListViewSectionName.Text = lSectionName;
					lblListViewSectionName.Size = new Size(216,16);
					lblListViewSectionName.Location = new Point(8,lControlLoc.Y);
					// The label takes 16 pixels and the list sits directly below it. The next
					// section starts right after the list.
					lControlLoc.Y += 16;

					lListView.Size = lSingleControlSize;
					lListView.Location = lControlLoc;
					lControlLoc.Y = lControlLoc.Y + lListView.Size.Height;
				
					// SaveChanges reads this tag back to know which property to set false for
					// checked items.
					lListView.Tag = lPropertyInfo;

					foreach(IProjectDataObjectBaseRO lObject in lObjects)
					{
						// Only objects whose flag is currently true are listed.
						if((bool)lPropertyInfo.GetValue(lObject, null) == true)
						{
							// Each item's key is the object's Guid string and its value is the
							// object itself, which SaveChanges updates.
							lListView.Items.Add(((DataObjectBase)lObject).Guid.ToString(), lObject);
						}
					}

					this.pnlMain.Controls.Add(lListView);
					this.pnlMain.Controls.Add(lblListViewSectionName);

					mListViews.Add(lListView);
				}
			}
			Trace.Write(eTraceLevel.FUNCTION, global::_garrovel_EncryptedStringManager.GetString(461));
		}
		#endregion // Public Methods

		#region DialogueBase Methods

		public override string GetHelpString()
		{
			return global::_garrovel_EncryptedStringManager.GetString(462);
		}

		/// <summary>
		/// Called from the OK handler in DialogueBase once validation passes.
		/// </summary>
		public override void SaveChanges()
		{
			Trace.Write(eTraceLevel.FUNCTION, global::_garrovel_EncryptedStringManager.GetString(463));
			base.SaveChanges();

			ArrayList lCommands = new ArrayList();
			// lAvailableCount totals the items over all lists and lHiddenCount the checked ones,
			// which are the ones being made visible. Together they decide HiddenItems at the end.
			int lAvailableCount = 0, lHiddenCount = 0;
			
			foreach(object lObject in mListViews)
			{
				if(lObject is UltraListView)
				{
					UltraListView lListView = (UltraListView)lObject;
					lAvailableCount += lListView.Items.Count;
					lHiddenCount += lListView.CheckedItems.Count;
					// A list without a PropertyInfo tag still counts towards the totals but
					// produces no commands.
					PropertyInfo lPropertyInfo = lListView.Tag as PropertyInfo;
					if (lPropertyInfo != null)
					{
						// This is the default ActivityGroup property that receives the chosen or
						// created row; expanded mode replaces it below.
						PropertyInfo lTimeLinePropertyInfo = typeof(ActivityGroup).GetProperty(global::_garrovel_EncryptedStringManager.GetString(464));
						// Holds the groups already placed from this list and is passed to every
						// row search, so later groups in the same list are placed with these taken
						// into account.
						ActivityGroupCollection lAddedActivityGroups = new ActivityGroupCollection();
					
						foreach(UltraListViewItem lListItem in lListView.CheckedItems)
						{
							Hashtable lPropertyValues = new Hashtable();

							// If the highest level visible amount of time is a timeline row or
							//  a subsection of a timeline row (activity group).
							if(mState is TimelineViewState && 
								lListItem.Value is IActivityGroupRO)
							{
								// Get the activity group that is associated with the timeline
								//  selected.
								IActivityGroupRO lActivityGroupToDisplay = (IActivityGroupRO)lListItem.Value;

								// Only activity groups in a TimelineViewState reach here. The
								// first collapsed row available for this group is compared with
								// its current row, and if they match and are not null, only the
								// hidden flag changes.
								ITimelineRowRO lAvailableRow = TimelineRow.FirstAvailableRow(lActivityGroupToDisplay,
																								lAddedActivityGroups,
																								eTimelineRowType.Collapsed);
						
								// Add the activity group to prevent later checking overwriting this value.
								lAddedActivityGroups.Add(lActivityGroupToDisplay);

								// Holds just this group's update, which is executed immediately as
								// its own command group rather than joining lCommands.
								ArrayList lTimelineDependentCommands = new ArrayList();

								// Needs a hidden row. 
								if(lAvailableRow != lActivityGroupToDisplay.TimelineRow || lAvailableRow == null)
								{
									// Get all timelines (collapsed rows) that are in the project.
									ArrayList lRows = new ArrayList();
									lRows.AddRange(Interface.Instance.CurrentProject.TimelineRows);
									// Sorts a copy of the project's rows by the same property that
									// receives the new row's order value below.
									lRows.Sort(new DataModel.Comparers.GenericPropertyComparer(typeof(TimelineRow), new PropertyInfo[]{typeof(TimelineRow).GetProperty(global::_garrovel_EncryptedStringManager.GetString(465))}, true));

									// With hidden position p in range, the value is the order of
									// row p minus one, and a new row later gets that plus one. For
									// example, row p at 7 gives 6, so a new row lands at 7. Out of
									// range it becomes the last row's order, so a new row follows
									// the last. With no rows it stays 0 and a new row gets 1.
									int lTimelineRowSortOrder = 0;

									// If there is an available position.
									if(lActivityGroupToDisplay.TimelineHiddenRowPosition >= 0 &&
										lActivityGroupToDisplay.TimelineHiddenRowPosition < lRows.Count)
									{										
										// Calculate the sort order from the row at that position - 1.
										lTimelineRowSortOrder = ((TimelineRow)lRows[lActivityGroupToDisplay.TimelineHiddenRowPosition]).SortOrder - 1;
									}
									else
									{
										// There are no timelines, Have to create one.
										lTimelineRowSortOrder = 0;
									}

									DateTime lStartDate = lActivityGroupToDisplay.StartDate;
									DateTime lEndDate = lActivityGroupToDisplay.EndDate;

									ITimelineRowRO lNearestTimeLineRow =null;
									// Get the position.
									// Where we are going to position the row.
									if(lActivityGroupToDisplay.TimelineHiddenRowPosition < Interface.Instance.CurrentProject.TimelineRows.Count &&
										lActivityGroupToDisplay.TimelineHiddenRowPosition >= 0)
									{
										lNearestTimeLineRow = (TimelineRow)lRows[lActivityGroupToDisplay.TimelineHiddenRowPosition];
									}
									else
									{	
										// When the hidden position is out of range the last row is
										// used as the anchor and the new row goes just after it.
										// With no timeline rows there is no anchor and the
										// sort order stays as set above.
										lNearestTimeLineRow = lRows.Count > 0 ? (TimelineRow)lRows[lRows.Count-1] : null;
										if (lNearestTimeLineRow != null) lTimelineRowSortOrder = lNearestTimeLineRow.SortOrder;
									}
									
									// Without a timeline control state, the row found earlier is
									// kept and the row type stays Collapsed.
									TimelineControlState lControlState = mState.GetControlState( eControlType.TIMELINECONTROL ) as TimelineControlState;
									eTimelineRowType lTimelineType = eTimelineRowType.Collapsed;

									// Case 8851
									if (lControlState != null)
									{
										// If the UseSelectedTimeline bit is set, an expanded row
										// is searched from the group's dates and the anchor row,
										// and the result is stored through a different
										// ActivityGroup property. Otherwise a collapsed row is
										// searched the same way.
										if ((lControlState.TimelineMode & eTimeLineAgendaOptions.UseSelectedTimeline) == eTimeLineAgendaOptions.UseSelectedTimeline)
										{
											lAvailableRow = TimelineRow.FirstAvailableRow( lStartDate, lEndDate, 
																							lNearestTimeLineRow,
																							lAddedActivityGroups,
																							null,
																							eTimelineRowType.Expanded,
																							null );
											lTimeLinePropertyInfo = typeof(ActivityGroup).GetProperty(global::_garrovel_EncryptedStringManager.GetString(466));
											lTimelineType = eTimelineRowType.Expanded;
										}
										else
										{
											lAvailableRow = TimelineRow.FirstAvailableRow( lStartDate, lEndDate, 
																							lNearestTimeLineRow,
																							lAddedActivityGroups,
																							null,
																							eTimelineRowType.Collapsed,
																							null );
										}
									}

									// When no row fits, a CreateCommand for a new row is stored as
									// the property value in place of a row. The new row has the
									// chosen type, an order one above the computed value, and the
									// current project.
									if(lAvailableRow == null)
									{
										ListDictionary lPropertiesForNewTimeline = new ListDictionary();

										lPropertiesForNewTimeline.Add(typeof(TimelineRow).GetProperty(global::_garrovel_EncryptedStringManager.GetString(467)), lTimelineType);
										lPropertiesForNewTimeline.Add(typeof(TimelineRow).GetProperty(global::_garrovel_EncryptedStringManager.GetString(465)), lTimelineRowSortOrder + 1);
										lPropertiesForNewTimeline.Add(typeof(TimelineRow).GetProperty(global::_garrovel_EncryptedStringManager.GetString(468)), Interface.Instance.CurrentProject);
										// New one needs to be generated.
										CreateCommand cc = new CreateCommand(typeof(TimelineRow), lPropertiesForNewTimeline);
										
										// Add a timeline row.
										lPropertyValues.Add(lTimeLinePropertyInfo, cc);
									}
									else
									{
										// Add the available row.
										lPropertyValues.Add(lTimeLinePropertyInfo, lAvailableRow);
									}
								}
								// The hidden flag is set false for every timeline group, whether
								// or not its row changed.
								lPropertyValues.Add(lPropertyInfo, false);
						
								lTimelineDependentCommands.Add(new UpdateCommand(lActivityGroupToDisplay, lPropertyValues));
								
								// Add a contained command group for the timeline-dependent changes.
								CommandManager.Instance.ExecuteCommand(new CommandGroup(lTimelineDependentCommands));
							}

							// Should not be the timeline row being changed, add to the list of commands.
							else
							{
								// Other objects only have their flag set false; the update is
								// queued and run with the rest at the end.
								lPropertyValues.Add(lPropertyInfo, false);
								
								lCommands.Add(new UpdateCommand(lListItem.Value, lPropertyValues));
							}
						}
					}
				}
			}

			// All queued updates run as one command group, and only when there is at least one.
			if(lCommands.Count > 0)
			{
				CommandGroup lCommandGroup = new CommandGroup(lCommands);
				CommandManager.Instance.ExecuteCommand(lCommandGroup);
			}
			
			// True when some listed item stayed unchecked. For example, 5 items with 3 checked
			// leaves it true, while all 5 checked, or no items at all, makes it false.
			if(lHiddenCount != lAvailableCount)
			{
				ApplicationStateManager.Instance.HiddenItems = true;
			}
			else
			{
				ApplicationStateManager.Instance.HiddenItems = false;
			}
			
			Trace.Write(eTraceLevel.FUNCTION, global::_garrovel_EncryptedStringManager.GetString(469));
		}

		#endregion // DialogueBase Methods
	}
}
