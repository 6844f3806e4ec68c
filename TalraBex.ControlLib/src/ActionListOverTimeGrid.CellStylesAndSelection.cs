/*
 * Styles the grid's cells, converts between dates and timescale column indexes, and answers the
 * host's questions about selection, context menus, deletion and accepted objects. Column 0 of
 * every row holds the row header, and the cells after it hold events. All of these methods work on
 * the same grid, `usrGrid`, and read the same shared settings: `ActionListOverTimeControlState`
 * for the timescale type, grouping and fonts, and `mPaginationMode` for scaling sizes. The
 * date/column conversions measure from `TimescaleStartDate`, so that date must be set before
 * columns are calculated. Deletion is reported as a start-of-batch event, one destroyed event per
 * deleted object, and an end-of-batch event; the objects are not removed here.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using TalraBex.ResizeLib;
using TalraBex.Common;
using TalraBex.Utils;
using TalraBex.DataModel;
using TalraBex.ControlLib.Events;
using TalraBex.Commands;
using TalraBex.Language;
using TalraBex.Utils.Trace;
using TalraBex.ConfigLibrary;
using static TalraBex.Constants;
using TalraBex.CommandLink;
using TalraBex.Common.MessageBox;
using System.Text;
using System.Collections.Generic;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.Printing;

namespace TalraBex.ControlLib
{
	public partial class ActionListOverTimeGrid : TalraBexComplexControlBase, Infragistics.Win.IUIElementCreationFilter, Infragistics.Win.IUIElementDrawFilter, ICommittable, IEditableTextControl, ITextPasteTarget
	{
		/// <summary>
		///  Set the styles for all the cells in the grid.
		/// </summary>
		private void ApplyStylesToCells()
		{
			// A control with no width has nothing to lay out, so styling is skipped entirely.
			if (Width <= 0)
			{
				return;
			}
			Trace.Write(eTraceLevel.Detailed, "Entry: ActionListOverTimeGrid.ApplyStylesToCells()");

			// A temporary font is built only to get the scaled header size for the pagination
			// mode; its name and size are copied into the header appearance, and the font is
			// disposed when the block ends.
			using (Font sizeFont = new Font(CustomSettings.Font.DefaultFontName,
				ResizeManager.GetSize(10, mPaginationMode)))
			{
				this.usrGrid.DisplayLayout.Override.HeaderAppearance.FontData.SizeInPoints = sizeFont.SizeInPoints;
				this.usrGrid.DisplayLayout.Override.HeaderAppearance.FontData.Name = sizeFont.Name;
			}


			{
				// Read once before the loops so every row header in this pass uses the same
				// colouring rule.
				bool useTimelineColours = ActionListOverTimeControlState.UseTimelineColours;

				// Step through the grid's cells and set their appearance.
				for (int r = 0; r < usrGrid.Rows.Count; r++)
				{
					for (int c = 0; c < usrGrid.Rows[r].Cells.Count; c++)
					{
						UltraGridCell cell = usrGrid.Rows[r].Cells[c];

						cell.GetUIElement();

						// Cell 0 is the hierarchy, i.e. the row header, so treat differently.
						if (c == 0)
						{
							// A header holding an activity group, with timeline colours switched
							// on, takes that group's own colour. Every other header falls back to
							// the common activity-group colour. In both cases the text colour is
							// derived from the background so it stays readable.
							if (useTimelineColours && (cell.Value != null && cell.Value is DataModel.Objects.ReadOnly.IActivityGroupRO))
							{
								DataModel.Objects.ReadOnly.IActivityGroupRO lActivityGroup =
									(DataModel.Objects.ReadOnly.IActivityGroupRO)cell.Value;

								cell.Appearance.BackColor = lActivityGroup.Colour;
								cell.Appearance.ForeColor = CustomSettings.Colours.GetSuitableTextColour(lActivityGroup.Colour);
							}
							else
							{
								cell.Appearance.BackColor = CustomSettings.Colours.ActivityGroup;
								cell.Appearance.ForeColor =
									CustomSettings.Colours.GetSuitableTextColour(CustomSettings.Colours.ActivityGroup);
							}

							// Bold and italic are set to explicit True or False rather than left
							// at their defaults, so a font change also clears a style applied by
							// an earlier pass.
							Font lFont = ResizeManager.GetFont(this.ActionListOverTimeControlState.RowHeaderFont, mPaginationMode);
							cell.Appearance.FontData.Bold = lFont.Bold ? DefaultableBoolean.True : DefaultableBoolean.False;
							cell.Appearance.FontData.Italic = lFont.Italic ? DefaultableBoolean.True : DefaultableBoolean.False;
							cell.Appearance.FontData.Name = lFont.Name;
							cell.Appearance.FontData.SizeInPoints = lFont.SizeInPoints;

						}
						else
						{
							// Only cells holding a value get the event font and grid text colour.
							// Empty cells keep whatever appearance they already had, because
							// nothing here resets them.
							if (cell.Value != null)
							{
								Font lFont = this.ActionListOverTimeControlState.EventFont;
								// The size is scaled for the pagination mode, while the name and
								// style flags are copied from the event font unchanged.
								cell.Appearance.FontData.SizeInPoints = ResizeManager.GetFontSizeInPoints(lFont, mPaginationMode);
								cell.Appearance.FontData.Name = lFont.Name;
								cell.Appearance.FontData.Bold = lFont.Bold ? DefaultableBoolean.True : DefaultableBoolean.False;
								cell.Appearance.FontData.Italic = lFont.Italic ? DefaultableBoolean.True : DefaultableBoolean.False;
								cell.Appearance.FontData.Strikeout = lFont.Strikeout ? DefaultableBoolean.True : DefaultableBoolean.False;
								cell.Appearance.ForeColor = CustomSettings.Colours.GridTextColour;
							}
						}
					}
				}

				Trace.Write(eTraceLevel.Detailed, "Exit : ActionListOverTimeGrid.ApplyStylesToCells()");
			}
		}

		/// <summary>
		/// Copy the activity groups into an array.
		/// </summary>
		/// <param name="xiGroups"></param>
		private TalraBex.DataModel.IProjectDataObjectBaseRO[] SortGroups(System.Collections.ICollection xiGroups)
		{
			Trace.Write(eTraceLevel.Detailed, "Entry: ActionListOverTimeGrid.SortGroups()");
			// The result always has exactly one slot per input item. An empty collection gives a
			// zero-length array.
			DataModel.IProjectDataObjectBaseRO[] lGroups = new DataModel.IProjectDataObjectBaseRO[xiGroups.Count];
			if (xiGroups.Count > 0)
			{
				// The items are copied in the collection's own enumeration order; no ordering is
				// applied here.
				ArrayList lSortedArray = new ArrayList(xiGroups);
				lSortedArray.CopyTo(lGroups);
			}
			Trace.Write(eTraceLevel.Detailed, "Exit : ActionListOverTimeGrid.SortGroups()");
			return lGroups;
		}

		/// <summary>
		/// Calculates the column index for a given date point.
		/// </summary>
		/// <param name="xiDate"></param>
		private int GetColumnFromDate(DateTime xiDate)
		{
			Trace.Write(eTraceLevel.Detailed, "Entry: ActionListOverTimeGrid.GetColumnFromDate()");
			int lCalculatedColumnIndex = -1;
			// In week scale, each column covers seven days, counted from the timescale start date.
			if (ActionListOverTimeControlState.TimeScaleType == TalraBex.DataModel.UIState.eTimeScaleType.Weeks)
			{
				TimeSpan lDifference = xiDate.Date - this.TimescaleStartDate;
				int lDayDifference = lDifference.Days;
				// Dividing by 7f and flooring rounds down, so dates before the start give negative
				// columns. For example, 10 days after the start gives floor(1.43) = 1, and 1 day
				// before the start gives floor(-0.14) = -1.
				lCalculatedColumnIndex = (int)Math.Floor(lDayDifference / 7f);
			}
			else if (ActionListOverTimeControlState.TimeScaleType == TalraBex.DataModel.UIState.eTimeScaleType.Days)
			{
				TimeSpan lDifference = xiDate.Date - this.TimescaleStartDate;
				int lDayDifference = lDifference.Days;
				// In day scale, the column is simply the number of days since the start, which is
				// negative for earlier dates.
				lCalculatedColumnIndex = lDayDifference;
			}
			else
			{
				// Any other scale type packs seven days into six columns. The day offset is split
				// into a week number and a day within that week.
				int lDayDifference = (xiDate.Date - this.TimescaleStartDate).Days;
				int lDayDifferenceDivSeven = (int)Math.Floor(lDayDifference / 7f);
				int lDayDifferenceModSeven = lDayDifference % 7;
				// Day positions at or after `WeekendColumnIndex` move back by one. As a result,
				// the position just before `WeekendColumnIndex` and the position at it fall into
				// the same column.
				if (lDayDifferenceModSeven >= WeekendColumnIndex)
				{
					lDayDifferenceModSeven--;
				}

				// Worked example, taking `WeekendColumnIndex` as 5 for illustration: 9 days after
				// the start gives week 1, day 2, so column 2 + 6 = 8. 13 days after the start
				// gives week 1, day 6, which moves back to 5, so column 5 + 6 = 11.
				lCalculatedColumnIndex = lDayDifferenceModSeven + (lDayDifferenceDivSeven * 6);
			}
			Trace.Write(eTraceLevel.Detailed, "Exit : ActionListOverTimeGrid.GetColumnFromDate()");
			return lCalculatedColumnIndex;
		}

		/// <summary>
		/// Calculates the start date of the column the given index is in.
		/// </summary>
		/// <param name="xiColumn"></param>
		private DateTime GetStartDateFromColumn(int xiColumn)
		{
			Trace.Write(eTraceLevel.Detailed, "Entry: ActionListOverTimeGrid.GetStartDateFromColumn()");
			DateTime lStartDate = DateFormat.GlobalMinDate;

			if (ActionListOverTimeControlState.TimeScaleType == TalraBex.DataModel.UIState.eTimeScaleType.Weeks)
			{
				// In week scale, a column index becomes a day offset seven times larger; column 3,
				// for example, starts 21 days after the timescale start.
				xiColumn *= 7;
			}
			else if (ActionListOverTimeControlState.TimeScaleType == TalraBex.DataModel.UIState.eTimeScaleType.WeekdaysOnly && xiColumn > (WeekendColumnIndex) - 1)
			{
				// How many to add for Saturday and Sunday
				int lAdditionalColumns = (int)Math.Ceiling((xiColumn - ((WeekendColumnIndex) - 1)) / 6f);
				xiColumn += lAdditionalColumns;
			}
			// In day scale, and for columns before `WeekendColumnIndex` in weekday-only scale, the
			// column index is used directly as the day offset.
			lStartDate = TimescaleStartDate.AddDays(xiColumn);
			Trace.Write(eTraceLevel.Detailed, "Exit : ActionListOverTimeGrid.GetStartDateFromColumn()");

			GetColumnFromDate(lStartDate);
			return lStartDate;
		}

		/// <summary>
		/// Return the current active cell - or if there is no active cell then return the selected row.
		/// </summary>
		/// <param name="xiForceSelection"></param>
		/// <returns></returns>
		public override DataModel.IProjectDataObjectBaseRO[] CurrentSelection(bool xiForceSelection)
		{
			Trace.Write(eTraceLevel.Detailed, "Entry: ActionListOverTimeGrid.CurrentSelection()");
			// The returned array always has one slot. That slot holds the active cell's value when
			// it is a project data object, and stays null when there is no active cell or the
			// value is of another type.
			DataModel.IProjectDataObjectBaseRO[] lSelection = new DataModel.IProjectDataObjectBaseRO[1];

			if (usrGrid.ActiveCell != null)
			{
				lSelection.SetValue(usrGrid.ActiveCell.Value as DataModel.IProjectDataObjectBaseRO, 0);
			}

			Trace.Write(eTraceLevel.Detailed, "Exit : ActionListOverTimeGrid.CurrentSelection()");
			return lSelection;
		}

		/// <summary>
		/// Refresh the display using the data that is held in the grid.
		/// </summary>
		public override void RefreshUIFromExistingData()
		{
			Trace.Write(eTraceLevel.Detailed, "Entry: ActionListOverTimeGrid.RefreshUIFromExistingData()");
			// The base refresh runs first, and the cell styles are applied before either repaint,
			// so the repaint shows the current fonts and colours.
			base.RefreshUIFromExistingData();

			ApplyStylesToCells();

			this.Refresh();
			this.usrGrid.Refresh();

			// Selection is restored only after the grid has been repainted with the refreshed
			// layout.
			SelectAfterPagination();
			Trace.Write(eTraceLevel.Detailed, "Exit: ActionListOverTimeGrid.RefreshUIFromExistingData()");
		}

		public override void DeleteSelection(bool xiShowConfirmation)
		{
			Trace.Write(eTraceLevel.Detailed, "Entry: ActionListOverTimeGrid.DeleteSelection()");
			if (this.CurrentSelection(false) != null)
			{
				bool lConfirmationDisplayed = false;

				// The start-of-batch event is raised before any object is handled, so all
				// destroyed events that follow belong to one batch. The end-of-batch event is
				// raised even when the user cancels part way through.
				this.FireOnBatchStart(this, new Events.ControlBatchEventArgs(StringCache.Instance.GetString("Deleted Event")));

				foreach (TalraBex.DataModel.IProjectDataObjectBaseRO lRO in this.CurrentSelection(false))
				{
					// A null entry casts to null here and is then skipped by the null check below.
					DataModel.DataObjectBase lDataObject = (DataModel.DataObjectBase)lRO;

					if (lDataObject is DataModel.Objects.ActivityGroup)
					{
						// The project's `PPActivityGroup` is always skipped, so it is never
						// deleted.
						if ((DataModel.Objects.ActivityGroup)lDataObject ==
							TalraBex.DataModel.Interface.Instance.CurrentProject.PPActivityGroup)
						{
							// Don't allow the PP Activity to be removed.
							continue;
						}
					}
					else if (lDataObject == null)
					{
						continue;
					}

					// The confirmation is asked at most once per call, and only when the first
					// deletable object is reached. If every entry is skipped, no dialog appears.
					if (!lConfirmationDisplayed)
					{
						if (xiShowConfirmation)
						{
							string lCaption = StringCache.Instance.GetString("MessageBoxConfirmDeleteCaptionTag");
							string lText = StringCache.Instance["MessageBoxConfirmDeleteTextTag"];

							SuppressibleMessageBox lMessageBox = new SuppressibleMessageBox(
								lText,
								lCaption,
								MessageBoxButtons.YesNo,
								new System.Windows.Forms.DialogResult[] { System.Windows.Forms.DialogResult.Yes },
								System.Windows.Forms.DialogResult.No,
								"DeleteItem");


							DialogResult lResult = lMessageBox.Show();
							lConfirmationDisplayed = true;

							// Any answer other than Yes stops the loop before anything is
							// destroyed. The end-of-batch event below still fires.
							if (lResult != DialogResult.Yes)
							{
								// User has decided not to delete anything, so break out of the loop.
								break;
							}
						}
					}

					// The object is only reported as destroyed here; the listeners of this event
					// carry out the removal.
					this.FireOnControlDestroyed(this, new ControlDestroyedEventArgs(lDataObject));
				}
				FireOnBatchEnd(this, new Events.ControlBatchEventArgs());
			}
			Trace.Write(eTraceLevel.Detailed, "Exit : ActionListOverTimeGrid.DeleteSelection()");
		}

		/// <summary>
		/// Override the method to return the extended context menu list.
		/// </summary>
		/// <param name="xiMousePosition"></param>
		/// <returns></returns>
		public override ContextMenuItem[] GetContextMenuItemsFromPosition(Point xiMousePosition)
		{
			ArrayList lAvailableMenus = new ArrayList();

			// The mouse position comes in screen coordinates and is converted to grid client
			// coordinates before the cell and row lookups.
			Point lGridPosition = usrGrid.PointToClient(xiMousePosition);

			// Get the cell at the specified point and the row (useful if there is no cell there).
			UltraGridCell lCell = GetCellAtPoint(lGridPosition);

			// Default menu items
			lAvailableMenus.Add(new ContextMenuItem("ContextMenuCut", eMenuEnabledType.DependsOnState));
			// These edit items are added in every case, and their enabled state depends on the
			// control's state.
			lAvailableMenus.Add(new ContextMenuItem("ContextMenuCopy", eMenuEnabledType.DependsOnState));
			lAvailableMenus.Add(new ContextMenuItem("ContextMenuPaste", eMenuEnabledType.DependsOnState));
			lAvailableMenus.Add(new ContextMenuItem("ContextMenuDelete", eMenuEnabledType.DependsOnState));
			lAvailableMenus.Add(new ContextMenuItem("ContextMenuHide", eMenuEnabledType.DependsOnState));
			lAvailableMenus.Add(new ContextMenuItem("ContextMenuUnhide", eMenuEnabledType.DependsOnState));

			// Making the clicked cell active means any command chosen from the menu acts on the
			// cell that was right-clicked.
			if (lCell != null)
			{
				// Make sure that the correct area of the grid has focus so that we know what is selected.
				usrGrid.Focus();
				// Also, set the active cell to be the one selected - also sets the selected row automatically.
				usrGrid.ActiveCell = lCell;

				DataModel.IProjectDataObjectBaseRO lDataObject = lCell.Value as DataModel.IProjectDataObjectBaseRO;
				if (lDataObject != null)
				{
					ContextMenuItem itemEditItemIdentifier = new ContextMenuItem("ContextMenuEditItemIdentifier", eMenuEnabledType.True);
					ContextMenuItem itemColourActivityGroup = new ContextMenuItem("ContextMenuColourActivityGroup", eMenuEnabledType.True);
					// Activity groups also get a colour item. Both the edit and colour items are
					// disabled for the project's `PPActivityGroup`.
					if (lDataObject is DataModel.Objects.ReadOnly.IActivityGroupRO)
					{
						if (lDataObject == DataModel.Interface.Instance.CurrentProject.PPActivityGroup)
						{
							// Can't edit the PP Activity Group.
							itemEditItemIdentifier.MenuEnabledType = eMenuEnabledType.False;
							itemColourActivityGroup.MenuEnabledType = eMenuEnabledType.False;
						}

						lAvailableMenus.Add(itemEditItemIdentifier);
						lAvailableMenus.Add(itemColourActivityGroup);
					}
					else
					{
						lAvailableMenus.Add(itemEditItemIdentifier);
					}
				}
				else
				{
					lAvailableMenus.Add(new ContextMenuItem("ContextMenuEditItemIdentifier", eMenuEnabledType.False));
				}

				// An empty cell or an event cell offers adding actions, meetings and milestones,
				// but not activity groups. Activity-group cells instead offer merging and group
				// export.
				if (lDataObject == null || (!(lDataObject is DataModel.Objects.ReadOnly.IActivityGroupRO)))
				{
					lAvailableMenus.Add(new ContextMenuItem("ContextMenuAddSubMenu", eMenuEnabledType.True));
					lAvailableMenus.Add(new ContextMenuItem("ContextMenuAddActivityGroup", eMenuEnabledType.False));
					lAvailableMenus.Add(new ContextMenuItem("ContextMenuAddAction", eMenuEnabledType.True));
					lAvailableMenus.Add(new ContextMenuItem("ContextMenuAddMeeting", eMenuEnabledType.True));
					lAvailableMenus.Add(new ContextMenuItem("ContextMenuAddMilestone", eMenuEnabledType.True));

					if (lDataObject is TalraBex.DataModel.Objects.ReadOnly.IEventRO)
					{
						DataModel.Objects.eEventType lDataObjectEventType = ((DataModel.Objects.ReadOnly.IEventRO)lDataObject).EventType;

						// Only meetings and actions get the export item; other event types do not.
						if (lDataObjectEventType == DataModel.Objects.eEventType.Meeting ||
							lDataObjectEventType == DataModel.Objects.eEventType.Action)
						{
							lAvailableMenus.Add(new ContextMenuItem("ContextMenuOutlookExportIdentifier", eMenuEnabledType.True));
						}
					}
				}
				else
				{
					lAvailableMenus.Add(new ContextMenuItem("ContextMenuAddSubMenu", eMenuEnabledType.False));
					lAvailableMenus.Add(new ContextMenuItem("ContextMenuMergeAGsIdentifier", eMenuEnabledType.True));
					lAvailableMenus.Add(new ContextMenuItem("ContextMenuOutlookExportAGIdentifier", eMenuEnabledType.True));
				}
			}
			else
			{
				// Set the selected cell to be none - this will get rid of the dotted line round the highlighted cell.
				usrGrid.ActiveCell = null;
				// When the click lands on no cell, the row is still looked up. The row counts as a
				// header row when its second cell (`Cells[1]`) holds an activity group.
				UltraGridRow lRow = GetRowAtPoint(lGridPosition);

				bool lOnHeaderRow = false;
				if (lRow != null)
				{
					lOnHeaderRow = lRow.Cells[1].Value is DataModel.Objects.ReadOnly.IActivityGroupRO;
				}

				// Outside a header row, only a sub-menu and a new activity group can be added,
				// because there is no group to attach events to.
				if (!lOnHeaderRow)
				{
					lAvailableMenus.Add(new ContextMenuItem("ContextMenuEditItemIdentifier", eMenuEnabledType.False));
					lAvailableMenus.Add(new ContextMenuItem("ContextMenuAddSubMenu", eMenuEnabledType.True));
					lAvailableMenus.Add(new ContextMenuItem("ContextMenuAddActivityGroup", eMenuEnabledType.True));

					lAvailableMenus.Add(new ContextMenuItem("ContextMenuAddAction", eMenuEnabledType.False));
					lAvailableMenus.Add(new ContextMenuItem("ContextMenuAddMeeting", eMenuEnabledType.False));
					lAvailableMenus.Add(new ContextMenuItem("ContextMenuAddMilestone", eMenuEnabledType.False));
				}
				else
				{
					ContextMenuItem itemEditItemIdentifier = new ContextMenuItem("ContextMenuEditItemIdentifier", eMenuEnabledType.True);
					ContextMenuItem itemColourActivityGroup = new ContextMenuItem("ContextMenuColourActivityGroup", eMenuEnabledType.True);
					// On a header row, the first cell's value decides whether this is the
					// `PPActivityGroup`, which cannot be edited or recoloured.
					if (lRow.Cells[0].Value is DataModel.Objects.ReadOnly.IActivityGroupRO &&
						lRow.Cells[0].Value == DataModel.Interface.Instance.CurrentProject.PPActivityGroup)
					{

						// Can't edit the PP Activity Group.
						itemEditItemIdentifier.MenuEnabledType = eMenuEnabledType.False;
						itemColourActivityGroup.MenuEnabledType = eMenuEnabledType.False;
					}

					lAvailableMenus.Add(itemEditItemIdentifier);
					lAvailableMenus.Add(itemColourActivityGroup);
					lAvailableMenus.Add(new ContextMenuItem("ContextMenuAddSubMenu", eMenuEnabledType.False));
					lAvailableMenus.Add(new ContextMenuItem("ContextMenuMergeAGsIdentifier", eMenuEnabledType.True));
					lAvailableMenus.Add(new ContextMenuItem("ContextMenuOutlookExportAGIdentifier", eMenuEnabledType.True));
				}

			}

			{
				// The format item is added whatever was clicked.
				lAvailableMenus.Add(new ContextMenuItem("ContextMenuFormatBodyDialogue", eMenuEnabledType.True));
			}

			// The base class's items are appended after this control's own items.
			lAvailableMenus.AddRange(base.GetContextMenuItemsFromPosition(xiMousePosition));
			return (ContextMenuItem[])lAvailableMenus.ToArray(typeof(ContextMenuItem));
		}

		public override DataModel.IProjectDataObjectBaseRO DataObjectAtPosition(Point xiMousePosition)
		{
			Point lGridPosition = usrGrid.PointToClient(xiMousePosition);
			DataModel.IProjectDataObjectBaseRO lDataObject = null;

			UltraGridCell lCell = GetCellAtPoint(lGridPosition);
			// A cell gives back its value if that value is a project data object. Without a cell,
			// only an activity group found at that point in the row is returned. In every other
			// case the result is null.
			if (lCell != null)
			{
				// Try to find out what is located at that cell.
				lDataObject = lCell.Value as DataModel.IProjectDataObjectBaseRO;
			}
			else
			{
				// Get the row.
				UltraGridRow lRow = GetRowAtPoint(lGridPosition);
				if (lRow != null)
				{
					lDataObject = GetRowDataItemAtPoint(lGridPosition) as DataModel.Objects.ReadOnly.IActivityGroupRO;
				}
			}
			return lDataObject;
		}

		public override bool CanAcceptObject(DataModel.ProjectDataObjectBase xiDataObject)
		{
			Trace.Write(eTraceLevel.Detailed, "Entry: ActionListOverTimeGrid.CanAcceptObject()");
			bool lAcceptable = false;
			// Events are always accepted, whatever the grouping.
			if (xiDataObject is TalraBex.DataModel.Objects.ReadOnly.IEventRO)
			{
				lAcceptable = true;
			}
			else
			{
				if (xiDataObject is TalraBex.DataModel.Objects.ReadOnly.IActivityGroupRO)
				{
					// Activity groups are accepted only while rows are grouped by activity group.
					// Every other kind of object is refused.
					if (ActionListOverTimeControlState.GroupBy == DataModel.UIState.eColumn.ActivityGroup)
					{
						// Only allow activity groups to be associated with the row header if the rows are grouped by activity group
						lAcceptable = true;
					}
				}
			}

			Trace.Write(eTraceLevel.Detailed, "Exit : ActionListOverTimeGrid.CanAcceptObject()");
			return lAcceptable;
		}

		public override void CancelAction()
		{
			// Cancelling applies only while the active cell is being edited and has an editor. The
			// edit is forced to end without applying the typed changes.
			if (this.usrGrid.ActiveCell != null && this.usrGrid.ActiveCell.IsInEditMode && this.usrGrid.ActiveCell.Editor != null)
			{
				this.usrGrid.ActiveCell.Editor.ExitEditMode(true, false);
			}
		}

		public override void ReceiveFocus(bool xiStart)
		{
		}

		/// <summary>
		/// This date is the origin for both date/column conversions, where column 0 begins.
		/// </summary>
		public DateTime TimescaleStartDate
		{
			get { return mTimescaleStartDate; }
			set { mTimescaleStartDate = value; }
		}

		public DateTime TimescaleEndDate
		{
			get { return mEndDate; }
			set { mEndDate = value; }
		}
		
		public UltraGridRow GetGridRow(int xiIndex)
		{
			Trace.Write(eTraceLevel.Detailed, "Entry: ActionListOverTimeGrid.GetGridRow()");
			// Returns null when the index is not less than the number of rows, for example any
			// index on an empty grid.
			if (this.usrGrid.Rows.Count > xiIndex)
			{
				return this.usrGrid.Rows[xiIndex];
			}
			Trace.Write(eTraceLevel.Detailed, "Exit : ActionListOverTimeGrid.GetGridRow()");
			return null;		
		}
	}
}
