using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using TalraBex.Common;
using TalraBex.ConfigLibrary;
using TalraBex.Controller;
using TalraBex.ControlLib.Misc;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.UIState;
using TalraBex.Language;
using TalraBex.ResizeLib;
using TalraBex.Utils.Trace;

using TalraBex.DataModel.Comparers;
using TalraBex.ControlLib.Events;
using TalraBex.ControlLib.Grid;

namespace TalraBex.ControlLib
{
	public partial class ActionListOverTimeGrid : TalraBexComplexControlBase, IUIElementCreationFilter, IUIElementDrawFilter, ICommittable, IEditableTextControl, ITextPasteTarget
	{
		#region IUIElementCreationFilter Members

		private void DrawEditorLines(System.Drawing.Graphics xiGraphics, CellUIElement lCellElement)
		{
			if (mDetailsForm != null)
			{
				Point loc = usrGrid.PointToClient(mDetailsForm.Location);
			
				// Two lines join the cell's top corners to the details form's top corners. The
				// form position is converted from screen coordinates to grid client coordinates.
				xiGraphics.DrawLine(new Pen(CustomSettings.Colours.ALOTEditPopupLines, 2F), lCellElement.Rect.Location, loc);
				xiGraphics.DrawLine(new Pen(CustomSettings.Colours.ALOTEditPopupLines, 2F), new Point(lCellElement.Rect.Right, lCellElement.Rect.Top), usrGrid.PointToClient(new Point(mDetailsForm.Right, mDetailsForm.Top)));
			}
		}


		private void usrGrid_Resize(object sender, EventArgs e)
		{
			AdjustColumnSizes();
			if (!mPaginationMode)
			{
				foreach (UltraGridRow lRow in usrGrid.Rows)
				{
					if (mRowHeightHash.ContainsKey(lRow.Index))
					{
						// Stored row heights are fractions of the grid height, so rows keep their
						// proportion as the grid resizes; a fraction of 0.1 in a 400 pixel grid
						// gives a 40 pixel row.
						lRow.Height = (int)(usrGrid.Height * (float)mRowHeightHash[lRow.Index]);
					}
					else
					{
						// A row without a stored fraction keeps its current height, unless it is
						// an activity group row and group arrows are shown.
						if (lRow.Cells[0].Value is IActivityGroupRO && ActionListOverTimeControlState.ShowActivityGroupArrows)
						{
							// The fixed 35 pixel height follows the display scale, so a scale
							// factor of 1.5 gives 52 pixels.
							lRow.Height = (int)(35F * ResizeManager.ScaleFactor);
						}
					}
				}
			}
		}


		#endregion


		#region Event handlers
		
		private void ActionListOverTimeGrid_Activated(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.FULL, "Entry: ActionListOverTimeGrid.Activated()");
			Trace.Write(eTraceLevel.FULL, "Exit : ActionListOverTimeGrid.Activated()");
		}


		/// <summary>
		/// Complete an event when an ActionListOverTimeAV editor detects ctrl ret or ctrl num ret
		/// and exits edit mode without saving.  Also commit the change if ret or num ret are 
		/// pressed without ctrl
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Editor_KeyDown(object sender, KeyEventArgs e)
		{
			Trace.Write(eTraceLevel.FULL, "Entry: ActionListOverTimeGrid.KeyDown()");
			if (e.Modifiers == Keys.Control)
			{
				if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Return)
				{
					EditorWithText lEditor = sender as EditorWithText;
					if (lEditor != null && lEditor.IsInEditMode)
					{
						IEventRO lEvent = lEditor.Value as IEventRO;
						CompleteEvent(lEvent);
						// The event is completed before the editor leaves edit mode.
						lEditor.ExitEditMode(true, true);
					}
				}
			}
			if (e.Modifiers == Keys.None)
			{
				if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Return)
				{
					EditorWithText lEditor = sender as EditorWithText;
					if (lEditor != null)
					{
						lEditor.ExitEditMode(true, true);
					}
				}
			}
			Trace.Write(eTraceLevel.FULL, "Exit : ActionListOverTimeGrid.KeyDown()");
		}


		private void CompleteEvent(IEventRO lEvent)
		{
			// Events that are already COMPLETED are skipped. Issues and deliverables are not
			// checked against their own closing status.
			if (lEvent != null && lEvent.Status != eStatus.COMPLETED)
			{
				// The start and end batch events wrap the status change, so it forms one undo
				// step.
				FireOnBatchStart(this, new ControlBatchEventArgs());

				ListDictionary lPropertyChanges = new ListDictionary();
				switch(lEvent.EventType)
				{
					case eEventType.TASK:
						// The completed status depends on the event type: tasks become COMPLETED,
						// issues become CLOSED and deliverables become DELIVERED. Any other type
						// adds no change, yet the change event still fires with an empty list.
						lPropertyChanges.Add(typeof(Event).GetProperty("Status"), eStatus.COMPLETED);
						break;
					case eEventType.ISSUE:
						lPropertyChanges.Add(typeof(Event).GetProperty("Status"), eStatus.CLOSED);
						break;
					case eEventType.DELIVERABLE:
						lPropertyChanges.Add(typeof(Event).GetProperty("Status"), eStatus.DELIVERED);
						break;
				}
				
				FireOnControlChanged(this, new ControlChangedEventArgs((IProjectDataObjectBaseRO)lEvent, lPropertyChanges));
				FireOnBatchEnd(this, new ControlBatchEventArgs());
			}
		}
		#endregion
		#region Public Methods

		public bool CommitChanges(eCutCopyPaste xiCutCopyPaste)
		{
			// The result is true whenever there is an active cell, whether or not anything was
			// committed.
			if(usrGrid != null && usrGrid.ActiveCell != null)
			{
				if(usrGrid.ActiveCell.EditorResolved != null)
				{
					if (usrGrid.ActiveCell.DataChanged)
					{
						// Changed data is applied as the editor leaves edit mode.
						usrGrid.ActiveCell.EditorResolved.ExitEditMode(true, true);
					}
					else 
					{
						// Unchanged cells leave edit mode without applying a value, but only when
						// no cut, copy or paste is in progress. During those operations the editor
						// stays open.
						if (usrGrid.ActiveCell.IsInEditMode && xiCutCopyPaste.Equals(eCutCopyPaste.NONE))
						{
							usrGrid.ActiveCell.EditorResolved.ExitEditMode(true,false);
						}
					}
				}
				return true;
			}
			return false;
		}


		public void DiscardChanges()
		{
			// Only a cell with changed data is taken out of edit mode, and its value is not
			// applied.
			if (usrGrid != null && usrGrid.ActiveCell != null && usrGrid.ActiveCell.DataChanged && usrGrid.ActiveCell.EditorResolved != null)
			{
				usrGrid.ActiveCell.EditorResolved.ExitEditMode(true, false);
			}
		}


		/// <summary>
		/// Generate a hashtable that contains an ordinal number for each object in the UDSO (row number) to
		/// be used by the ActionListOverTimeGrid to arrange the Activity groups in the correct order
		/// ascending or descending dependant on the sort order column in the ActionListOverTimeControlState
		/// if groupby is null or column if contacts
		/// </summary>
		/// <returns></returns>
		public static Hashtable GetSortOrderProperties(eALoTSortOrder xiSortOrder, eColumn xiGroupBy)
		{
			ArrayList lArrayList;
			IComparer lGenPropertyComparer;
			PropertyInfo lColumnProperty = null;
			bool lAscending = true;
			Hashtable lReturnTable;

			if (xiGroupBy == eColumn.ACTIVITY_GROUP)
			{	
				// Sorting a copy leaves the order of the project's own collection unchanged.
				lArrayList = new ArrayList(Interface.Instance.CurrentProject.ActivityGroups);
		
				switch (xiSortOrder)
				{
					case eALoTSortOrder.ALPHA:
						lColumnProperty = typeof(ActivityGroup).GetProperty("Title");
						break;
					case eALoTSortOrder.REVERSE_ALPHA:
						lColumnProperty = typeof(ActivityGroup).GetProperty("Title");
						lAscending = false;
						break;
					case eALoTSortOrder.NEWEST:
						// NEWEST sorts ascending by StartDate, and OLDEST sorts ascending by
						// EndDate.
						lColumnProperty = typeof(ActivityGroup).GetProperty("StartDate");
						break;
					case eALoTSortOrder.OLDEST:
						lColumnProperty = typeof(ActivityGroup).GetProperty("EndDate");
						break;
				}
	
				lGenPropertyComparer = new GenericPropertyComparer(typeof(ActivityGroup), new PropertyInfo[] {lColumnProperty}, lAscending);
			}
			else
			{
				lArrayList = new ArrayList(Interface.Instance.CurrentProject.Contacts);

				// Contacts sort by name only. Every order except REVERSE_ALPHA sorts contacts
				// ascending.
				lColumnProperty = typeof(Contact).GetProperty("Name");

				// alphabetical / reverse alphabetical sort only on a contact
				if (xiSortOrder == eALoTSortOrder.REVERSE_ALPHA)
				{
					lAscending = false;
				}

				lGenPropertyComparer = new GenericPropertyComparer(typeof(Contact), new PropertyInfo[] {lColumnProperty}, lAscending);
			}

			lArrayList.Sort(lGenPropertyComparer);

			lReturnTable = new Hashtable();
			for (int i = 0; i < lArrayList.Count; i++)
			{
				// Each object maps to its sorted position from 0 to Count - 1. Hashtable.Add
				// throws if the same object appears twice in the list.
				lReturnTable.Add(lArrayList[i], i);
			}

			return lReturnTable;
		}

		#endregion
		#region private methods

		/// <summary>
		/// Call back function from popup when user selects required column to group by
		/// </summary>
		/// <param name="xiGroupBy"></param>
		private void SetGroupBy(eColumn xiGroupBy)
		{
			// The state change fires only when the grouping actually differs.
			if (xiGroupBy != ActionListOverTimeControlState.GroupBy)
			{
				ListDictionary lAList = new ListDictionary();
				PropertyInfo lGroupByProperty = typeof(ActionListOverTimeControlState).GetProperty("GroupBy");
				lAList.Add(lGroupByProperty, xiGroupBy);
				FireOnControlStateChanged(this, new ControlStateChangedEventArgs(ActionListOverTimeControlState, lAList));
			}
		}

		private void usrGrid_BeforeSortChange(object sender, BeforeSortChangeEventArgs e)
		{
			Trace.Write(eTraceLevel.FULL, "Entry: ActionListOverTimeGrid.BeforeSortChange()");
			// The grid's own sorting is always cancelled. Clicking the first column header instead
			// opens the group-by popup, and clicks on other headers do nothing.
			e.Cancel = true;

			// The clicked column is matched to the first column by its header caption, not by the
			// column object.
			if (e.SortedColumns.Count > 0 && e.SortedColumns[0].Header.Caption.Equals(usrGrid.DisplayLayout.Bands[0].Columns[0].Header.Caption))
			{
				// SetGroupBy is the popup's callback and receives the column the user picks.
				ActionListOverTimeSortPopup lSortPopup = new ActionListOverTimeSortPopup(new ActionListOverTimeSortPopup.PopupCallBack(SetGroupBy), ActionListOverTimeControlState.GroupBy);			
				Point lLocation = this.Parent.PointToScreen(this.Location);
				
				lSortPopup.Width = e.SortedColumns[0].Width;
				lSortPopup.Location = lLocation;
				lSortPopup.Show();
			}
			Trace.Write(eTraceLevel.FULL, "Exit : ActionListOverTimeGrid.BeforeSortChange()");
		}


		#endregion private methods
		#region properties

		private int WeekendColumnIndex
		{
			get
			{
				switch (ActionListOverTimeControlState.TimeScaleType)
				{
					case eTimeScaleType.DAY:
					case eTimeScaleType.THIRTYDAY:
						// No column index equals Int32.MinValue, so the day and thirty-day scales
						// never mark a weekend column.
						return Int32.MinValue;
					case eTimeScaleType.WEEK:
					default:
						// The week scale marks the last day column; with 7 days in a week this is
						// index 6.
						return Constants.NUM_DAYS_IN_WEEK - 1;
				}
			}
		}


		public bool InFirstColumn
		{
			get
			{
				return mInFirstColumn;
			}
			set
			{
				mInFirstColumn = value;
			}
		}


		public DateTime ActiveDate
		{
			get
			{
				if(usrGrid != null && usrGrid.ActiveCell != null)
				{
					int lColumn = usrGrid.ActiveCell.Column.Header.VisiblePosition;
					if(lColumn > 0)
					{
						// Visible position 0 is the grouping column, so date columns are offset by
						// one. Visible position 3 maps to date column 2. With no active cell, or
						// with the grouping column active, the result is DateTime.MinValue.
						return GetStartDateFromColumn(lColumn - 1);
					}
				}
				return DateTime.MinValue;
			}
		}
		#endregion properties
		#region ITextPasteCallback Members

		/// <summary>
		/// does the control allow us to paste text in (we are in the middle of editing a name)
		/// </summary>
		public override bool TextualPastePermitted
		{
			get
			{
				if(usrGrid != null && usrGrid.ActiveCell != null && usrGrid.ActiveCell.IsInEditMode)
				{
					return true;
				}
				return false;
			}
		}
		#endregion
		#region IEditableTextControl Members


		/// <summary>
		/// Gets the text to check for spelling. 
		/// </summary>
		/// <returns>An array of text field objects.</returns>
		public EditableText[] GetText()
		{
			ArrayList lTextCollection = new ArrayList();
	
			foreach(UltraGridRow lRow in usrGrid.Rows)
			{
				foreach(UltraGridCell lCell in lRow.Cells)
				{
					if (lCell.Value is IEventRO)
					{
						EditableText lDescText = new EditableText(((IEventRO)lCell.Value).DescriptionText, lCell);
						lTextCollection.Add(lDescText);
					}
					else if (InFirstColumn && (lCell.Column.Index == 0))
					{
						// when selecting an entire activity group to either cut and paste or drag and drop
						// selects all rows with the same activity group.  hence we need to get the activity group 
						// name only once. if the value in this cell is the same as the value in the preceding row, then
						// do not check the name
						if ((lCell.Row.Index == 0) || (usrGrid.Rows[lCell.Row.Index - 1].Cells[0].Value != lCell.Value))
						{
							if (lCell.Value is IActivityGroupRO)
							{
								// Only plain activity groups give a title for spell-checking.
								if (((IActivityGroupRO)lCell.Value).Type == eActivityGroupType.PLAIN)
								{
									EditableText lAGName = new EditableText(((IActivityGroupRO)lCell.Value).Title, lCell);
									lTextCollection.Add(lAGName);
								}
							}
							else if (lCell.Value is IContactRO)
							{
								EditableText lContactName = new EditableText(((IContactRO)lCell.Value).Name, lCell);
								lTextCollection.Add(lContactName);
							}
						}
					}
				}
			}
			EditableText[] lTextArray = new EditableText[lTextCollection.Count];
			lTextCollection.CopyTo(lTextArray);
			return lTextArray;
		}


		/// <summary>
		/// Sets the focus to specified field object. Typically, the appropriate
		/// control sets itself to visible/selected and scrolls as necessary, so that
		/// the text object can be seen and edited.
		/// Interface method - implementation specific to type of control.
		/// </summary>
		/// <param name="xiTextToFocus">The text object to be focused.</param>
		public void SetFocusOnText(EditableText xiTextToFocus)
		{
			SetFocusOnText(xiTextToFocus, 0, 0);
		}


		/// <summary>
		/// Sets the focus to specified field object. Typically, the appropriate
		/// control sets itself to visible/selected and scrolls as necessary, so that
		/// the text object can be seen and edited.
		/// </summary>
		/// <param name="xiTextToFocus">The text object to be focused.</param>
		/// <param name="xiStartPosition">The start position within the text object.</param>
		/// <param name="xiSelectionLength">The end position within the text object.</param>
		public void SetFocusOnText(EditableText xiTextToFocus, int xiStartPosition, int xiSelectionLength)
		{
			UltraGridCell lCell = xiTextToFocus.Identifier as UltraGridCell;

			lCell.Selected = true;
			this.usrGrid.Refresh();
		}


		/// <summary>
		/// Removes the focus from a field object, but NOT the whole control.
		/// Typically, the appropriate control resets itself to non-visible/non-selected,
		/// so that other control objects can be seen.
		/// </summary>
		/// <param name="xiTextToUnfocus">The text object to be unfocused.</param>
		public void UnsetFocusOnText(EditableText xiTextToUnfocus)
		{
			UltraGridCell lCell = xiTextToUnfocus.Identifier as UltraGridCell;
			lCell.Selected = false;
			this.usrGrid.Refresh();
		}


		/// <summary>
		/// Set the text of the specified block.
		/// Interface method - method should be placed inside a batch by implementation.
		/// </summary>
		/// <param name="xiTextToSet">EditableText object whose text is to be set.</param>
		public void SetText(EditableText xiTextToSet)
		{
			SetText(xiTextToSet, true);
		}


		/// <summary>
		/// Set the text of the specified block.
		/// </summary>
		/// <param name="xiTextToSet">EditableText object whose text is to be set.</param>
		/// <param name="xiExecuteAsBatch">Flag to indicate whether to open a batch.
		/// True: Method should be placed inside a batch.
		/// False: Method is already in a batch.</param>
		public void SetText(EditableText xiTextToSet, bool xiExecuteAsBatch)
		{
			UltraGridCell lGridCell = xiTextToSet.Identifier as UltraGridCell;
			if (lGridCell != null)
			{
				Event lEvent = lGridCell.Value as Event;
				IActivityGroupRO lAG = lGridCell.Value as IActivityGroupRO;
				IContactRO lContact = lGridCell.Value as IContactRO;

				// event
				if (lEvent != null)
				{
					// Each replacement is its own undo step unless the caller has already opened a
					// batch, for example through OpenBatch.
					if (xiExecuteAsBatch)
					{
						FireOnBatchStart(this, new ControlBatchEventArgs(StringCache.Instance["ReplaceTextUndoTag"]));
					}
					// For an event, the text is set on its Description object rather than on the
					// event itself.
					FireOnControlChanged(this, new ControlChangedEventArgs(lEvent.Description, typeof(Bullet).GetProperty("Text"), xiTextToSet.Text));
					if (xiExecuteAsBatch)
					{
						FireOnBatchEnd(this, new ControlBatchEventArgs());
					}
				}
				// activity group
				else if (lAG != null)
				{
					if (xiExecuteAsBatch)
					{
						FireOnBatchStart(this, new ControlBatchEventArgs(StringCache.Instance["ReplaceTextUndoTag"]));
					}
					FireOnControlChanged(this, new ControlChangedEventArgs(lAG, typeof(ActivityGroup).GetProperty("Title"), xiTextToSet.Text));
					if (xiExecuteAsBatch)
					{
						FireOnBatchEnd(this, new ControlBatchEventArgs());
					}
				}
				// obviously a contact
				else if (lContact != null)
				{
					if (xiExecuteAsBatch)
					{
						FireOnBatchStart(this, new ControlBatchEventArgs(StringCache.Instance["ReplaceTextUndoTag"]));
					}
					FireOnControlChanged(this, new ControlChangedEventArgs(lContact, typeof(Contact).GetProperty("Name"), xiTextToSet.Text));
					if (xiExecuteAsBatch)
					{
						FireOnBatchEnd(this, new ControlBatchEventArgs());
					}
				}
			}
		}


		/// <summary>
		/// Open a new batch - for example for CtrlA CtrlC where several spelling replacements wil be made in one go.
		/// </summary>
		/// <param name="xiUndoString">The undo tag for the batch.</param>
		public void OpenBatch(string xiUndoString)
		{
			FireOnBatchStart(this, new ControlBatchEventArgs(xiUndoString));
		}


		/// <summary>
		/// Close the current batch - for example for CtrlA CtrlC where spelling is finished.
		/// </summary>
		public void CloseBatch()
		{
			FireOnBatchEnd(this, new ControlBatchEventArgs());
		}


		/// <summary>
		/// Pass it a text to clear and it will return the screen rectangle that contains it.
		/// The cursor position and the selection length are passed down for information purpouses only.
		/// </summary>
		/// <param name="xiTextToClear">The text object to get the client rectangle for.</param>
		/// <param name="xiCursorPosition">The current position of the text insertion icon\cursor.</param>
		/// <param name="xiSelectionLength">The length of the current text selection.</param>
		/// <returns>The screen-relative rectangle occupied by the text.</returns>
		public Rectangle GetRectangleToClear(EditableText xiTextToClear, int xiCursorPosition, int xiSelectionLength)
		{
			Rectangle lReturnRect = Rectangle.Empty;

			UltraGridCell lGridCell = xiTextToClear.Identifier as UltraGridCell;
			if (lGridCell != null)
			{
				UIElement lElement = lGridCell.GetUIElement();
				if (lElement != null)
				{
					// The cell element's rectangle is converted to screen coordinates. When the
					// cell has no UI element, Rectangle.Empty is returned.
					lReturnRect = this.RectangleToScreen(lElement.Rect);
				}		
			}

			return lReturnRect;
		}

		public int HeaderHeight
		{
			get
			{
				if (usrGrid != null && usrGrid.DisplayLayout.Bands.Count == 1)
				{
					return usrGrid.DisplayLayout.Bands[0].Header.Height;
				}
				// 30 is the fallback height when the grid has no single band.
				return TalraBex.Constants.Settings.ActionListOverTime.COLUMNHEADERHEIGHT;
			}
		}


		#endregion
		public string SelectedText
		{
			get
			{
				if (usrGrid!= null && usrGrid.ActiveCell != null && usrGrid.ActiveCell.IsInEditMode &&
					(usrGrid.ActiveCell.EditorResolved is EditorWithText) && usrGrid.ActiveCell.EditorResolved.SupportsSelectableText)
				{
					EditorWithText lEditor = (usrGrid.ActiveCell.EditorResolved as EditorWithText);
					return lEditor.SelectedText;
				}
				// The result is empty unless a text editor with selectable text is in edit mode.
				return "";
			}
		}


		public void InsertText(string xiText)
		{
			if (usrGrid!= null && usrGrid.ActiveCell != null && usrGrid.ActiveCell.IsInEditMode &&
				(usrGrid.ActiveCell.EditorResolved is EditorWithText) && usrGrid.ActiveCell.EditorResolved.SupportsSelectableText)
			{
				EditorWithText lEditor = (usrGrid.ActiveCell.EditorResolved as EditorWithText);
				lEditor.SelectedText = xiText;
			}		
		}


		public void DeleteSelectedText()
		{
			if (usrGrid!= null && usrGrid.ActiveCell != null && usrGrid.ActiveCell.IsInEditMode &&
				(usrGrid.ActiveCell.EditorResolved is EditorWithText) && usrGrid.ActiveCell.EditorResolved.SupportsSelectableText)
			{
				EditorWithText lEditor = (usrGrid.ActiveCell.EditorResolved as EditorWithText);
				lEditor.SelectedText = "";
			}		
		}


		public override void PrintControl(Graphics xiGraphics, Rectangle xiTarget)
		{
			Trace.Write(eTraceLevel.FULL, "Entry: ActionListOverTime.PrintControl()");

			// The target is painted white first, so areas the grid does not draw print as white.
			using (SolidBrush lSolidBrush = new SolidBrush(Color.White))
			{
				xiGraphics.FillRectangle(lSolidBrush, xiTarget);
			}

			bool lThemeState = usrGrid.SupportThemes;
			// Themes are switched off while the printed image is drawn, then restored to their
			// previous setting afterwards.
			usrGrid.SupportThemes = false;


			// Create bitmap to draw to that is the target size
			using (Bitmap lBitmap = new Bitmap(xiTarget.Width, xiTarget.Height))
			{
				// Create a new graphics object that draws to the bitmap
				using (Graphics lBitmapGraphics = Graphics.FromImage(lBitmap))
				{
					// Scale it
					lBitmapGraphics.ScaleTransform((float) xiTarget.Width / (float) Width, (float) xiTarget.Height / (float) Height);

					// Draw to the bitmap
					usrGrid.MainUIElement.Draw(lBitmapGraphics, new Rectangle(Point.Empty, usrGrid.Size), false, AlphaBlendMode.Standard);

					// Draw the bitmap to the supplied graphics
					xiGraphics.DrawImageUnscaled(lBitmap, xiTarget);
				}
			}

			usrGrid.SupportThemes = lThemeState;

			Trace.Write(eTraceLevel.FULL, "Exit : ActionListOverTime.PrintControl()");
		}


		private void usrGrid_KeyUp(object sender, KeyEventArgs e)
			// if the user presses delete then they intend to delete the selection
		{
			if (e.KeyCode == Keys.Delete)
			{
				IProjectDataObjectBaseRO[] lSelection = CurrentSelection(false);
				if (lSelection != null)
				{
					if (lSelection.Length > 0)
					{
						// Delete removes the selection only outside edit mode, so inside an editor
						// the key still deletes characters.
						if (usrGrid.ActiveCell == null || !usrGrid.ActiveCell.IsInEditMode)
						{
							DeleteSelection(true);
						}
					}
				}
			}
			else if (e.KeyCode == Keys.Return && e.Control)
			{
				IProjectDataObjectBaseRO[] lSelection = CurrentSelection(false);
				if (lSelection != null)
				{
					if (lSelection.Length > 0)
					{
						// Ctrl+Return completes every event in the selection. Items that are not
						// events are skipped.
						foreach (IProjectDataObjectBaseRO lEvent in lSelection)
						{
							if (lEvent is IEventRO)
							{
								CompleteEvent(lEvent as IEventRO);
							}
						}
					}
				}
			}
		}

		private void usrGrid_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyData == Keys.Tab)
			{
				// Tab sets mIgnoreMousePosition so that the mouse position is ignored for this
				// navigation.
				mIgnoreMousePosition = true;
			}
		}

		private void usrGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
		{
			UltraGridColumn firstCol = usrGrid.DisplayLayout.Bands[0].Columns[0] as UltraGridColumn;
			// The merge evaluator on the first column decides which adjacent rows share one merged
			// group cell.
			firstCol.MergedCellEvaluator = new ActionListOverTimeMergeEvaluator();
		}


	}


	public class ALOTFocusOnDateEventArgs : EventArgs
	{
		private readonly DateTime mDateToFocus;
		public DateTime DateToFocus
		{
			get
			{
				return mDateToFocus;
			}
		}

		public ALOTFocusOnDateEventArgs(DateTime xiDateToFocus)
		{
			mDateToFocus = xiDateToFocus;
		}
	}
}
