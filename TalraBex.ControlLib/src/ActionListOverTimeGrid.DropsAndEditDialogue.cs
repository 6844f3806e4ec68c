/*
 * Turns drops, add-mode clicks, double-clicks and hide requests on the action-list-over-time grid
 * into data changes and edit dialogues. Each gesture builds a ListDictionary that maps a
 * PropertyInfo to its new value and sends it through FireOnControlChanged, wrapped in
 * FireOnBatchStart and FireOnBatchEnd so the gesture forms one batch. In add mode, usrGrid_MouseUp
 * feeds DropAtPosition, which dispatches on the dropped object's type. Double-clicks lead to
 * ShowEditDialogueAtPosition, which opens a dates popup for activity groups or an
 * ActionListOverTimeEditor for events. The editor is kept in mDetailsForm until EditBarCallBack
 * fires its changes and disposes it, and Paint redraws the active-cell highlight while no drag is
 * in progress.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using Infragistics.Win.UltraWinGrid;

using TalraBex.Common;
using TalraBex.ControlLib.Events;
using TalraBex.ControlLib.Misc;
using TalraBex.Controller;
using TalraBex.DataModel;
using static TalraBex.DataModel.Interface;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.UIState;
using TalraBex.Language;
using TalraBex.Utils.Trace;
using ProjectDataObjects = TalraBex.DataModel.Interface;

namespace TalraBex.ControlLib
{
	public partial class ActionListOverTimeGrid : TalraBexComplexControlBase
		, Infragistics.Win.IUIElementCreationFilter
		, Infragistics.Win.IUIElementDrawFilter
		, ICommittable
		, IEditableTextControl
		, ITextPasteTarget
	{
		#region Private methods

		/// <summary>
		/// Decides whether a cell may start text editing and cancels through e.Cancel when it may
		/// not. ControlAcceptsString is set before any cancel path, so it ends up true even when
		/// editing is refused.
		/// </summary>
		private void Editor_BeforeEnterEditMode(object sender, System.ComponentModel.CancelEventArgs e)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: ActionListOverTimeGrid.BeforeEnterEditMode()");

			ApplicationStateManager.Instance.ControlAcceptsString = true;

			mUpdatingCell = false;

			// In add-object mode a click is meant to place an object, so editing is refused unless
			// mAllowAddEdit is set.
			if (ApplicationStateManager.Instance.CurrentMode == eApplicationMode.AddObject && !mAllowAddEdit)
			{
				e.Cancel = true;
				return;
			}

			// The cast assumes the sender is an EditorWithText; any other editor type throws here.
			Infragistics.Win.EditorWithText lEditor = (Infragistics.Win.EditorWithText)sender;
			// An editor that is not bound to an element, or whose element has no owning cell,
			// leaves nothing to edit, so the active row is cleared and editing cancelled.
			if (lEditor.ElementBeingEdited == null)
			{
				usrGrid.ActiveRow = null;
				e.Cancel = true;
				return;
			}
			UltraGridCell lCell = (UltraGridCell)lEditor.ElementBeingEdited.GetContext(typeof(UltraGridCell), true);
			if (lCell == null)
			{
				usrGrid.ActiveRow = null;
				e.Cancel = true;
				return;
			}

			// Gives the active cell the cell's own appearance, so entering edit mode does not
			// restyle it.
			usrGrid.DisplayLayout.Override.ActiveCellAppearance = lCell.Appearance;

			CellUIElement lCellElement = lCell.GetUIElement() as CellUIElement;
			if (lCellElement != null)
			{
				// Only the X coordinate of the last mouse position is tested against the
				// event-image rectangle. A hit on a non-empty cell means the click landed on the
				// image rather than the text, so editing is cancelled, unless mIgnoreMousePosition
				// is set. That flag is reset here, so it lets exactly one edit through.
				Rectangle lCellRect = GetEventImageRectangleFromCell(lCellElement);
				if (lCellRect.Left <= mMousePosition.X && lCellRect.Right >= mMousePosition.X && !(lCell.Value is DBNull))
				{
					if (!this.mIgnoreMousePosition)
					{
						e.Cancel = true;
						return;
					}
					this.mIgnoreMousePosition = false;
				}
			}
			// DBNull and event cells fall through and may be edited. Any other value may be edited
			// only as the first row of a run in column 0, where run membership is a reference
			// comparison with the row above. Even then a WithClick activity group is refused, and
			// every other case clears the active cell and row.
			if (!(lCell.Value is DBNull) && !(lCell.Value is IEventRO))
			{
				if (lCell.Column.Index == 0 && (lCell.Row.Index == 0 || usrGrid.Rows[lCell.Row.Index - 1].Cells[0].Value != lCell.Value))
				{
					if (lCell.Value is IActivityGroupRO && ((IActivityGroupRO)lCell.Value).Type == eActivityGroupType.WithClick)
					{
						e.Cancel = true;
						usrGrid.ActiveCell = null;
						usrGrid.ActiveRow = null;
					}
				}
				else
				{
					e.Cancel = true;
					usrGrid.ActiveCell = null;
					usrGrid.ActiveRow = null;
				}
			}

			Trace.Write(eTraceLevel.METHOD_EXIT, "Exit : ActionListOverTimeGrid.BeforeEnterEditMode()");
		}

		/// <summary>
		/// Objects of any other type, and activity groups dropped while not grouped by activity,
		/// are ignored. The casts need the concrete Event and ActivityGroup types.
		/// </summary>
		private void DropAtPosition(IProjectDataObjectBaseRO xiObject, Point xiPosition, bool xiOpenEditorAfterPagination)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: ActionListOverTimeGrid.DropAtPosition()");

			//
			// Handle dropping an 'event' on our grid
			//
			if (xiObject is IEventRO)
			{
				DropEventAtPosition((Event)xiObject, xiPosition, xiOpenEditorAfterPagination);
			}
			//
			// Handle Dropping an 'Activity' on our grid (only in 'ByActivity' mode)
			//
			else if (xiObject is IActivityGroupRO && ActionListOverTimeControlState.GroupBy == eColumn.Activity)
			{
				DropActivityGroupAtPosition((ActivityGroup)xiObject, xiPosition);
			}

			Trace.Write(eTraceLevel.METHOD_EXIT, "Exit: ActionListOverTimeGrid.DropAtPosition()");
		}

		/// <summary>
		/// Dropping onto an event adopts that event's grouping; dropping onto an empty or group
		/// cell adopts the group in the row's column 0. Both branches then derive a new due date
		/// from the target column and ensure a description. A point that hits no cell changes
		/// nothing.
		/// </summary>
		private void DropEventAtPosition(IEventRO xiEvent, Point xiPosition, bool xiOpenEditorAfterPagination)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: ActionListOverTimeGrid.DropEventAtPosition()");

			// ItemToEdit is set before the hit test, so it is set even when the drop misses every
			// cell.
			if (xiOpenEditorAfterPagination)
				ItemToEdit = xiEvent;

			UltraGridCell lDropOnCell = GetCellAtPoint(xiPosition);
			if (lDropOnCell != null)
			{
				IProjectDataObjectBaseRO lCellObject = lDropOnCell.Value as IProjectDataObjectBaseRO;
				IEventRO lEventAlreadyInPosition = lCellObject as IEventRO;
				if (lEventAlreadyInPosition != null)
				{
					UltraGridCell lActivityGroupCell;
					UltraGridCell lContactCell;
					GetCellsForDragPoint(xiPosition, out lActivityGroupCell, out lContactCell);

					//
					// Create and populate a dictionary of new values, then pass them to the command handler which will make all of our changes for us... :)
					//
					ListDictionary lChanges = new ListDictionary();

					//
					// Handle the grouping change...
					//
					if (ActionListOverTimeControlState.GroupBy == eColumn.Activity)
					{
						// The event joins the target event's sub-activity group when it has no
						// sub-group or belongs to a different activity group.
						if (xiEvent.SubActivityGroup == null || xiEvent.SubActivityGroup.ActivityGroup != lEventAlreadyInPosition.SubActivityGroup.ActivityGroup)
						{
							PropertyInfo lInfo = typeof(Event).GetProperty("SubActivityGroup");
							lChanges.Add(lInfo, lEventAlreadyInPosition.SubActivityGroup);
						}
					}
					else
					{
						// A contact change also gives an event with no sub-group the first
						// sub-group of the project's first activity group, so it always has one.
						if (ActionListOverTimeControlState.GroupBy == eColumn.Contact && xiEvent.ResponsibleContact != lEventAlreadyInPosition.ResponsibleContact)
						{
							PropertyInfo lInfo = typeof(Event).GetProperty("ResponsibleContact");
							lChanges.Add(lInfo, lEventAlreadyInPosition.ResponsibleContact);
							if (xiEvent.SubActivityGroup == null)
							{
								lChanges.Add(typeof(Event).GetProperty("SubActivityGroup"), ProjectDataObjects.Instance.CurrentProject.ActivityGroups[0].SubActivityGroups[0]);
							}
						}
					}

					//
					// ... and the date change
					//
					if (lDropOnCell.Column.Index != GetColumnFromDate(xiEvent.DueDate) + 1)
					{
						DateTime lNewDate;
						if (ActionListOverTimeControlState.TimeScaleType == eTimeScaleType.Weeks)
						{
							// A real date is shifted by whole weeks, which keeps its weekday, and
							// column 0 counts as column 1. Example: an event in column 3
							// (GetColumnFromDate gives 2) dropped on column 5 gives 5 - 3 = 2
							// weeks, so 14 days later.
							if (xiEvent.DueDate > DateFormat.GlobalMinDate)
							{
								int lDays = (lDropOnCell.Column.Index > 0 ? lDropOnCell.Column.Index : 1) - (GetColumnFromDate(xiEvent.DueDate) + 1);
								lDays *= 7;
								lNewDate = xiEvent.DueDate.AddDays(lDays);
							}
							else
							{
								// An event without a real date gets the target week's start plus
								// the gap from the first to the last working day. Values 1 and 5
								// give 4 days; values 6 and 4 give -2, which wraps to 5.
								int lDayDistance = (int)ProjectDataObjects.Instance.CurrentProject.LastWorkingDayInWeek - (int)ProjectDataObjects.Instance.CurrentProject.FirstDayInWorkingWeek;
								if (lDayDistance < 0)
								{
									lDayDistance += 7; // Wrap it around in a week
								}
								lNewDate = GetStartDateFromColumn(lDropOnCell.Column.Index - 1).AddDays(lDayDistance);
							}
						}
						else
						{
							// Scales other than weeks take the target column's start date as the
							// new due date.
							lNewDate = GetStartDateFromColumn(lDropOnCell.Column.Index - 1);
						}

						PropertyInfo lInfo = typeof(Event).GetProperty("DueDate");
						lChanges.Add(lInfo, lNewDate);
					}

					//
					// Make sure it has a description, too
					//
					if (xiEvent.Description == null)
					{
						PropertyInfo lTextInfo = typeof(Bullet).GetProperty("Text");
						PropertyInfo lTypeInfo = typeof(Bullet).GetProperty("Type");
						PropertyInfo lFontInfo = typeof(Bullet).GetProperty("Font");
						PropertyInfo lColourInfo = typeof(Bullet).GetProperty("Colour");

						ListDictionary lParams = new ListDictionary();
						lParams.Add(lTextInfo, "");
						lParams.Add(lTypeInfo, eBulletType.Value);
						lParams.Add(lFontInfo, ProjectDataObjects.Instance.CurrentProject.DefaultEventFont);
						lParams.Add(lColourInfo, ProjectDataObjects.Instance.CurrentProject.DefaultEventColour);

						ControlItemCreatedEventArgs lArgs = new ControlItemCreatedEventArgs(typeof(Bullet), lParams);
						PropertyInfo lInfo = typeof(Event).GetProperty("Description");
						lChanges.Add(lInfo, lArgs);
					}

					// Only a non-empty change set is fired, and it is wrapped in a batch tagged
					// MovedEventTag.
					if (lChanges.Count > 0)
					{
						ControlChangedEventArgs lEventArgs = new ControlChangedEventArgs((IProjectDataObjectBaseRO)xiEvent, lChanges);

						FireOnBatchStart(this, new ControlBatchEventArgs(StringCache.Instance.GetString("MovedEventTag")));
						FireOnControlChanged(this, lEventArgs);
						FireOnBatchEnd(this, new ControlBatchEventArgs());
					}
				}
				else
				{
					UltraGridCell lEventCell = LastFullInSubCol(lDropOnCell);

					//
					// Create and populate a dictionary of new values, then pass them to the command handler which will make all of our changes for us... :)
					//
					ListDictionary lChanges = new ListDictionary();

					//
					// Handle the date change
					//
					if (lDropOnCell.Column.Index > 0 && lDropOnCell.Value is DBNull || (GetColumnFromDate(xiEvent.DueDate) < 0 || GetColumnFromDate(xiEvent.DueDate) >= lDropOnCell.Row.Cells.Count - 1))
					{
						if (lDropOnCell.Column.Index != GetColumnFromDate(xiEvent.DueDate) + 1)
						{
							DateTime lNewDate;
							if (ActionListOverTimeControlState.TimeScaleType == eTimeScaleType.Weeks)
							{
								if (xiEvent.DueDate > DateFormat.GlobalMinDate)
								{
									int lDays = (lDropOnCell.Column.Index > 0 ? lDropOnCell.Column.Index : 1) - (GetColumnFromDate(xiEvent.DueDate) + 1);
									lDays *= 7;
									lNewDate = xiEvent.DueDate.AddDays(lDays);
								}
								else
								{
									int lDayDistance = (int)ProjectDataObjects.Instance.CurrentProject.LastWorkingDayInWeek - (int)ProjectDataObjects.Instance.CurrentProject.FirstDayInWorkingWeek;
									if (lDayDistance < 0)
									{
										lDayDistance += 7; // Wrap it around in a week
									}
									lNewDate = GetStartDateFromColumn(lDropOnCell.Column.Index - 1).AddDays(lDayDistance);
								}
							}
							else
							{
								lNewDate = GetStartDateFromColumn(lDropOnCell.Column.Index - 1);
							}

							PropertyInfo lInfo = typeof(Event).GetProperty("DueDate");
							lChanges.Add(lInfo, lNewDate);
						}
					}

					//
					// ... and the grouping (which we are assuming is empty)
					//
					IProjectDataObjectBaseRO lRowGroupOutcome = usrGrid.Rows[lDropOnCell.Row.Index].Cells[0].Value as IProjectDataObjectBaseRO;
					if (ActionListOverTimeControlState.GroupBy == eColumn.Activity)
					{
						if (xiEvent.SubActivityGroup == null || xiEvent.SubActivityGroup.ActivityGroup != lRowGroupOutcome)
						{
							PropertyInfo lInfo = typeof(Event).GetProperty("SubActivityGroup");
							lChanges.Add(lInfo, ((IActivityGroupRO)lRowGroupOutcome).SubActivityGroups[0]);
						}
					}
					else
					{
						// Same rule as the event-on-event case, but the contact comes from the
						// row's group cell.
						if (ActionListOverTimeControlState.GroupBy == eColumn.Contact && xiEvent.ResponsibleContact != lRowGroupOutcome)
						{
							PropertyInfo lInfo = typeof(Event).GetProperty("ResponsibleContact");
							lChanges.Add(lInfo, lRowGroupOutcome);
							if (xiEvent.SubActivityGroup == null)
							{
								lChanges.Add(typeof(Event).GetProperty("SubActivityGroup"), ProjectDataObjects.Instance.CurrentProject.ActivityGroups[0].SubActivityGroups[0]);
							}
						}
					}

					//
					// Make sure it has a description, too
					//
					if (xiEvent.Description == null)
					{
						PropertyInfo lTextInfo = typeof(Bullet).GetProperty("Text");
						PropertyInfo lTypeInfo = typeof(Bullet).GetProperty("Type");
						PropertyInfo lFontInfo = typeof(Bullet).GetProperty("Font");
						PropertyInfo lColourInfo = typeof(Bullet).GetProperty("Colour");

						ListDictionary lParams = new ListDictionary();
						lParams.Add(lTextInfo, "");
						lParams.Add(lTypeInfo, eBulletType.Value);
						lParams.Add(lFontInfo, ProjectDataObjects.Instance.CurrentProject.DefaultEventFont);
						lParams.Add(lColourInfo, ProjectDataObjects.Instance.CurrentProject.DefaultEventColour);

						ControlItemCreatedEventArgs lArgs = new ControlItemCreatedEventArgs(typeof(Bullet), lParams);
						PropertyInfo lInfo = typeof(Event).GetProperty("Description");
						lChanges.Add(lInfo, lArgs);
					}

					if (lChanges.Count > 0)
					{
						ControlChangedEventArgs lEventArgs = new ControlChangedEventArgs((IProjectDataObjectBaseRO)xiEvent, lChanges);

						FireOnBatchStart(this, new ControlBatchEventArgs(StringCache.Instance.GetString("MovedEventTag")));
						FireOnControlChanged(this, lEventArgs);
						FireOnBatchEnd(this, new ControlBatchEventArgs());
					}
				}
			}
			Trace.Write(eTraceLevel.METHOD_EXIT, "Exit : ActionListOverTimeGrid.DropEventAtPosition()");
		}

		/// <summary>
		/// In add mode, the mouse release places the pending add object at that point, marks it as
		/// ItemToEdit and returns to normal mode.
		/// </summary>
		private void usrGrid_MouseUp(object sender, MouseEventArgs e)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: ActionListOverTimeGrid.MouseUp()");
			if (ApplicationStateManager.Instance.CurrentMode == eApplicationMode.AddObject)
			{
				Point lWhere = new Point(e.X, e.Y);
				DropAtPosition((IProjectDataObjectBaseRO)ApplicationStateManager.Instance.CurrentAddObject, lWhere, true);
				ApplicationStateManager.Instance.ChangeToNormalMode();

				// Focus on the text box if we're waiting, and click into grid..
				if (usrGrid.ActiveCell != null && usrGrid.ActiveCell.EditorResolved is Infragistics.Win.EditorWithText && usrGrid.ActiveCell.IsInEditMode && !usrGrid.ActiveCell.EditorResolved.Focused)
				{
					// If the drop left a text cell in edit mode without focus, focusing it lets
					// the user type straight away.
					usrGrid.ActiveCell.EditorResolved.Focus();
				}
			}
			Trace.Write(eTraceLevel.METHOD_EXIT, "Exit : ActionListOverTimeGrid.MouseUp()");
		}

		/// <summary>
		/// Called back by ActionListOverTimeEditor with its collected changes. Every change goes
		/// into one batch labelled "Changed Event", and an empty array fires nothing.
		/// </summary>
		private void EditBarCallBack(ControlChangedEventArgs[] xiArgs)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: ActionListOverTimeGrid.EditBarCallBack()");
			if (xiArgs.Length > 0)
			{
				FireOnBatchStart(this, new ControlBatchEventArgs(StringCache.Instance.GetString("Changed Event")));
				foreach (ControlChangedEventArgs lArgs in xiArgs)
				{
					FireOnControlChanged(this, lArgs);
				}
				FireOnBatchEnd(this, new ControlBatchEventArgs());
			}
			// Disposes the editor held since ShowEditDialogueAtPosition. The grid is then
			// refreshed so the highlight and editor lines repaint, and the parent form is
			// reactivated to take focus back.
			if (mDetailsForm != null)
			{
				mDetailsForm.Dispose();
				mDetailsForm = null;
			}

			usrGrid.Refresh();
			ParentForm.Activate();

			Trace.Write(eTraceLevel.METHOD_EXIT, "Exit : ActionListOverTimeGrid.EditBarCallBack()");
		}

		/// <summary>
		/// Works only in weeks mode. The index is reduced by 1 because column 0 is the group column
		/// and not a date.
		/// </summary>
		private void usrGrid_DoubleClickHeader(object sender, DoubleClickHeaderEventArgs e)
		{
			//
			// Take us to the area of the plan that this column is about, as the user might be wanting to schedule
			// something in it but got an unexpected column width...
			//
			if (ActionListOverTimeControlState.TimeScaleType == eTimeScaleType.Weeks)
			{
				DateTime lTarget = GetStartDateFromColumn(e.Header.Column.Index - 1);
				OnALOTFocusOnDateRequested(new ALOTFocusOnDateEventArgs(lTarget));
			}
		}

		private void usrGrid_DoubleClickCell(object sender, DoubleClickCellEventArgs e)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: ActionListOverTimeGrid.DoubleClickCell()");
			// Reacts only when the last pressed button was the left one; an activity-group cell
			// then switches to its progress overview.
			if (mMouseDownButtons != System.Windows.Forms.MouseButtons.Left)
			{
				return;
			}

			IActivityGroupRO lActivityGroup = null;

			if (e.Cell.Value is IActivityGroupRO)
			{
				lActivityGroup = e.Cell.Value as IActivityGroupRO;
				if (lActivityGroup != null)
				{
					FireOnViewChangeRequested(this, new ViewChangeEventArgs(eViewType.ProgressOverview, lActivityGroup));
				}
			}

			Trace.Write(eTraceLevel.METHOD_EXIT, "Exit : ActionListOverTimeGrid.DoubleClickCell()");
		}

		private void usrGrid_DoubleClick(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: ActionListOverTime.usrGrid_DoubleClick()");

			if (usrGrid != null)
			{
				// The cursor position is taken in grid client coordinates. An event cell opens the
				// edit dialogue, given screen coordinates because ShowEditDialogueAtPosition
				// converts them back; otherwise an activity-group row requests the progress
				// overview.
				Point lLocationOfTableIn = usrGrid.PointToClient(Control.MousePosition);
				// Logic on if it's an AG or Cell doubleclicked
				UltraGridCell lCell = GetCellAtPoint(lLocationOfTableIn);
				// Check if it's an Event cell...
				if (lCell != null && lCell.Value is IEventRO)
				{
					ShowEditDialogueAtPosition(usrGrid.PointToScreen(lLocationOfTableIn));
				}
				else if (GetRowAtPoint(lLocationOfTableIn) != null)
				{
					// Check if it's an AG
					IActivityGroupRO lActivityGroup = GetRowDataItemAtPoint(lLocationOfTableIn) as IActivityGroupRO;
					if (lActivityGroup != null)
					{
						FireOnViewChangeRequested(this, new ViewChangeEventArgs(eViewType.ProgressOverview, lActivityGroup));
					}
				}
			}

			Trace.Write(eTraceLevel.METHOD_EXIT, "Exit: ActionListOverTime.usrGrid_DoubleClick()");
		}

		/// <summary>
		/// Expects screen coordinates. A hit cell decides what opens: an activity-group value opens
		/// a dates popup and an event opens the edit bar, while any other value opens nothing, even
		/// on an activity-group row. The row's activity group is used only when no cell is hit.
		/// </summary>
		public void ShowEditDialogueAtPosition(Point xiPosition)
		{
			// Logic on if it's an AG or Cell doubleclicked
			Point lLocationOfTableIn = usrGrid.PointToClient(xiPosition);
			UltraGridCell lCell = GetCellAtPoint(lLocationOfTableIn);
			IActivityGroupRO lActivityGroup = GetRowDataItemAtPoint(lLocationOfTableIn) as IActivityGroupRO;

			// Check if it's an Event cell...
			if (lCell != null)
			{
				object lValue = lCell.Value;
				if (lValue is IActivityGroupRO)
				{
					DataObjectDatesPopup lForm;
					// Clcik open AG edit popup
					lForm = new DataObjectDatesPopup(lValue as IActivityGroupRO, AGDatesPopupCallback);
					lForm.DialogueMode = DataObjectDatesPopup.eDialogueMode.ActivityGroup;
					lForm.Location = xiPosition;
					lForm.Show();
					lForm.Focus();
				}
				else if (lValue is IEventRO)
				{
					//
					// Open the edit bar by the cell...
					//
					Rectangle lBorders = lCell.Row.GetUIElement().Rect;
					Point lLocation = lBorders.Location;

					//
					// Adjust the grid to ensure the edit bar opens nicely
					//
					bool lRedrawSelection = false;
					// Leaves edit mode on the active cell, then looks the cell up again at the
					// same point. lRedrawSelection records that the highlight must be drawn by
					// hand once the form is shown.
					if (usrGrid != null && usrGrid.ActiveCell != null && usrGrid.ActiveCell.EditorResolved != null)
					{
						usrGrid.ActiveCell.EditorResolved.ExitEditMode(true, true);
						lRedrawSelection = true;
						lCell = GetCellAtPoint(lLocationOfTableIn);
					}

					ActionListOverTimeEditor lForm;

					// The edit bar is as wide as the parent minus EDITBARWIDTHDECREMENT and is
					// placed at the row's top-left corner.
					lForm = new ActionListOverTimeEditor(lValue as IEventRO, this.Parent.Width - TalraBex.Constants.Settings.ActionListOverTime.EDITBARWIDTHDECREMENT, EditBarCallBack);
					lForm.Location = usrGrid.PointToScreen(lLocation);
					Point lScreenLoc = lForm.Location;
					// A row below the grid point at Top + Height/2 moves the form up by a quarter
					// of the height, and any other row moves it down. Example: Height 400 gives a
					// threshold of Top + 200 and a shift of 100.
					if (lScreenLoc.Y > usrGrid.PointToScreen(new Point(0, Top + Height / 2)).Y)
					{
						lForm.Top -= Height / 4;
					}
					else
					{
						lForm.Top += Height / 4;
					}

					// Kept so that EditBarCallBack can dispose the form.
					mDetailsForm = lForm;
					lForm.Show();
					usrGrid.Invalidate();
					usrGrid.Refresh();
					lForm.Focus();

					if (lRedrawSelection)
					{
						// Draws the editor lines and highlight straight onto the grid, because the
						// redraw does not cover them after edit mode was left. The smoothing and
						// pixel modes are restored afterwards.
						using (Graphics lG = usrGrid.CreateGraphics())
						{
							//
							// Needed for solid background for the Views - floats are different sizes, so 
							// antialias seems to spill out and over
							//
							SmoothingMode lSmoothStore = lG.SmoothingMode;
							PixelOffsetMode lPixelStore = lG.PixelOffsetMode;
							lG.SmoothingMode = SmoothingMode.HighQuality;
							lG.PixelOffsetMode = PixelOffsetMode.HighQuality;

							CellUIElement lCellElement = (CellUIElement)lCell.GetUIElement();
							DrawEditorLines(lG, lCellElement);
							HighlightCell(lG, lCellElement);

							lG.SmoothingMode = lSmoothStore;
							lG.PixelOffsetMode = lPixelStore;
						}
					}
				}
			}
			//Row clicking
			else if (lActivityGroup != null)
			{
				DataObjectDatesPopup lForm;
				// Clcik open AG edit popup
				lForm = new DataObjectDatesPopup(lActivityGroup, AGDatesPopupCallback);
				lForm.DialogueMode = DataObjectDatesPopup.eDialogueMode.ActivityGroup;
				lForm.Location = xiPosition;
				lForm.Show();
				lForm.Focus();
			}
		}
		/// <summary>
		/// Gathers the selected cells, or the active cell when nothing is selected; otherwise it
		/// adds every cell of the selected rows. Each gathered value is marked
		/// ActionListOverTimeHidden inside one batch.
		/// </summary>
		public override void HideSelection()
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: ActionListOverTimeGrid.HideSelection()");

			base.HideSelection();
			Infragistics.Win.UltraWinGrid.Selected lSelected = usrGrid.Selected;
			ArrayList lItemsToHide = new ArrayList(lSelected.Cells);

			if (lItemsToHide.Count == 0 && usrGrid.ActiveCell != null)
			{
				lItemsToHide.Add(usrGrid.ActiveCell);
			}
			else if (lSelected.Rows != null)
			{
				foreach (UltraGridRow lItemInRange in lSelected.Rows)
				{
					lItemsToHide.AddRange(lItemInRange.Cells);
				}
			}

			//
			// Handle multiple selection items...
			//
			if (lItemsToHide.Count > 0)
			{
				// Activity groups and contacts are remembered so each fires once, even when it
				// fills many cells, such as a group repeated down column 0. Events fire per cell,
				// and other values are skipped.
				ArrayList lActivityGroupsAlreadyDone = new ArrayList();
				ArrayList lContactsAlreadyDone = new ArrayList();

				FireOnBatchStart(this, new ControlBatchEventArgs());
				foreach (UltraGridCell lCell in lItemsToHide)
				{
					if (lCell.Value is IEventRO)
					{
						ListDictionary lChanges = new ListDictionary();
						lChanges.Add(typeof(Event).GetProperty("ActionListOverTimeHidden"), true);
						FireOnControlChanged(this, new ControlChangedEventArgs((IProjectDataObjectBaseRO)(lCell.Value as IEventRO), lChanges));
					}
					else if (lCell.Value is IActivityGroupRO && !lActivityGroupsAlreadyDone.Contains(lCell.Value))
					{
						ListDictionary lChanges = new ListDictionary();
						lChanges.Add(typeof(ActivityGroup).GetProperty("ActionListOverTimeHidden"), true);
						FireOnControlChanged(this, new ControlChangedEventArgs((IProjectDataObjectBaseRO)(lCell.Value as IActivityGroupRO), lChanges));
						lActivityGroupsAlreadyDone.Add(lCell.Value);
					}
					else if (lCell.Value is IContactRO && !lContactsAlreadyDone.Contains(lCell.Value))
					{
						ListDictionary lChanges = new ListDictionary();
						lChanges.Add(typeof(Contact).GetProperty("ActionListOverTimeHidden"), true);
						FireOnControlChanged(this, new ControlChangedEventArgs((IProjectDataObjectBaseRO)(lCell.Value as IContactRO), lChanges));
						lContactsAlreadyDone.Add(lCell.Value);
					}
				}
				FireOnBatchEnd(this, new ControlBatchEventArgs());
			}

			Trace.Write(eTraceLevel.METHOD_EXIT, "Exit : ActionListOverTimeGrid.HideSelection()");
		}

		private void usrGrid_Paint(object sender, PaintEventArgs e)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: ActionListOverTimeGrid.Paint()");

			// Nothing is drawn while a drag is under way (mDragData set). Only event cells are
			// highlighted, and the editor lines are added only while the edit bar is active.
			if (usrGrid.ActiveCell != null && mDragData == null)
			{
				CellUIElement lCellElement = usrGrid.ActiveCell.GetUIElement() as CellUIElement;
				if (lCellElement != null)
				{
					e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
					if (usrGrid.ActiveCell.Value is IEventRO)
					{
						HighlightCell(e.Graphics, lCellElement);
					}
					if (ActionListOverTimeEditor.DetailsActive)
					{
						DrawEditorLines(e.Graphics, lCellElement);
					}
				}
			}

			Trace.Write(eTraceLevel.METHOD_EXIT, "Exit : ActionListOverTimeGrid.Paint()");
		}

		private void HighlightCell(Graphics xiGraphics, CellUIElement lCellElement)
		{
			// Alpha 128 makes this a half-transparent yellow fill inside the borders, so the
			// cell's content still shows through.
			xiGraphics.FillRectangle(new SolidBrush(Color.FromArgb(128, 255, 255, 102)), lCellElement.RectInsideBorders);
		}
		#endregion
	}
}
