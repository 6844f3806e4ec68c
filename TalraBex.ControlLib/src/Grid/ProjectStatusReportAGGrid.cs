/*
 * Shows a project's activity groups as a status-report grid with a title label above it and a
 * label that replaces the grid when there is no data. GridBase drives the grid. This class
 * overrides the hooks that lock or open cells for edit, lay out column widths from saved
 * fractions, keep update-date cells inside each group's dates, and size rows for a slide.
 * Selection, sorting, creating rows and cell activation are switched off by no-op or cancelling
 * overrides. Double-clicking the title or a column header raises PSRDialogueViewRequested.
 * RefreshColumnWidths uses the mRefreshing flag to stop itself re-entering while it changes column
 * widths.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win;

using TalraBex.Utils.Trace;
using TalraBex.Common;
using TalraBex.Controller;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.UIState;
using TalraBex.Commands;
using static TalraBex.Commands.CommandBase;
using TalraBex.ConfigLibrary;
using TalraBex.ControlLib.Grid;
using TalraBex.ControlLib.Grid.Editors;
using TalraBex.Language;
using TalraBex.Pagination;
using EditableText = TalraBex.ControlLib.EditableText;
using ResizeManager = TalraBex.ResizeLib.ResizeManager;
using Interface = TalraBex.DataModel.Interface;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;

namespace TalraBex.ControlLib.Grid
{
	public class ProjectStatusReportAGGrid : GridBase
	{
		public event System.EventHandler PSRDialogueViewRequested;

		bool mUpdatingSelection;

		Label lblNoDataLabel = new Label();
		/// <summary>
		/// Static, so every instance of this grid reads and writes the same active row id through
		/// ActiveRowId.
		/// </summary>
		static int mActiveRowId;
		TalraBex.DataModel.UIState.GridControlState.eColumnName mActiveColumn =
			TalraBex.DataModel.UIState.GridControlState.eColumnName.LastUpdated;
		/// <summary>
		/// Set only while RefreshColumnWidths runs; mGrid_AfterColPosChanged checks it so width
		/// changes made there do not start another refresh.
		/// </summary>
		bool mRefreshing;

		/// <summary>
		/// Static and created lazily by ColumnHelper, so one helper is shared by all instances.
		/// </summary>
		protected static GridBaseColumnHelper mColumnHelper;  
		
		protected static bool mActivateCell=false;  

		private System.Windows.Forms.Label lblTitle;



		public ProjectStatusReportAGGrid(TalraBexComplexControlBase.FormatDialogueDisplay xiFormatDialogue,
			bool xiPaginationGrid) : base(xiFormatDialogue, xiPaginationGrid)
		{
			// The title is docked to the top and the grid is then docked to fill the remaining
			// space below it.
			mGrid.Dock = DockStyle.None;
			
			lblTitle = new Label();
			Controls.Add( lblTitle );
			lblTitle.Top = 0;
			lblTitle.Height = 20;
			lblTitle.Dock = DockStyle.Top;
			lblTitle.Text = "";
			lblTitle.TextAlign = ContentAlignment.MiddleLeft;

			mGrid.Dock = DockStyle.Fill;
			mGrid.DisplayLayout.Override.FilterUIType = FilterUIType.Default;
			
			mGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;

			mGrid.DisplayLayout.Override.AllowColMoving = AllowColMoving.NotAllowed;
			mGrid.DisplayLayout.Override.AllowColSwapping = AllowColSwapping.NotAllowed;
			mGrid.DisplayLayout.Override.AllowColSizing = AllowColSizing.None;

			mGrid.DoubleClickHeader += new DoubleClickHeaderEventHandler(mGrid_DoubleClickHeader);
			this.lblTitle.DoubleClick += new System.EventHandler(this.lblTitle_DoubleClick);

			// create the label shown when there is no data
			lblNoDataLabel.Visible = false;
			this.lblTitle.SizeChanged += new System.EventHandler(this.lblTitle_SizeChanged);
			lblNoDataLabel.Text = StringCache.Instance["StatusReportNoAGDataTag"];
			Controls.Add( lblNoDataLabel );
		}

		protected override void mGrid_BeforeSortChange(object sender, BeforeSortChangeEventArgs e)
		{
			// Every sort request is cancelled, so rows keep the order they were bound in.
			e.Cancel = true;
		}
		
		protected override void mGrid_AfterColPosChanged(object sender, AfterColPosChangedEventArgs e)
		{
			base.mGrid_AfterColPosChanged (sender, e);

			if (!this.mRefreshing && e.ColumnHeaders.Length>0 &&
				e.ColumnHeaders[0]!=null)
			{
				this.RefreshColumnWidths();
			}
		}

		public override void UpdateControlState(ControlState xiState)
		{
			base.UpdateControlState(xiState);
			
			// The title height follows the current slide height; a header ratio of 0.05 on a
			// 600-pixel slide gives a 30-pixel title.
			this.lblTitle.Height = (int)(ProjectStatusReportControlState.HeaderRatio * ResizeManager.SlideSize.Height);
			
			// Pagination grids keep whatever cell activation and colours the base class set.
			if (!mIsPaginationGrid)
			{
				// Edit state is checked before the lock-down below. When the report is in edit
				// save state, report columns are opened for edit and the early return skips the
				// loop that sets every column to NoEdit.
				if (ProjectStatusReportControlState.StatusReport.SaveState == 
					eStatusReportSaveState.edit)
				{
					if (mGrid.DisplayLayout.Bands != null)
					{
						// allow any report column (i.e. one that uses a 
						// report column editor) to be edited
						if (mGrid.DisplayLayout.Bands.Count>0)
						{
							foreach (UltraGridColumn lColumn in mGrid.DisplayLayout.Bands[0].Columns)
							{
								// A report column is one with an editor control or DisplayText
								// style; other columns keep their current activation.
								if (lColumn.EditorControl!=null || lColumn.Style==ColumnStyle.DisplayText)
								{
									lColumn.CellActivation = Activation.AllowEdit;
								}
							}
						}
					}

					// In edit state the two back colours differ, so editable cells stand apart
					// from disabled ones.
					mGrid.DisplayLayout.Override.CellAppearance.BackColor = 
						CustomSettings.Colours.StatusReportEditableBack;
					mGrid.DisplayLayout.Override.CellAppearance.BackColorDisabled = 
						CustomSettings.Colours.StatusReportNonEditableBack;

					mGrid.Refresh();

					// Returns early so the NoEdit loop below does not undo the edit activation
					// just set.
					return;
				}

				// Outside edit save state every column is set to NoEdit, and both back colours are the
				// same so no cell looks editable.
				if (mGrid.DisplayLayout.Bands != null)
				{
					// ensure that no column can be edited
					if (mGrid.DisplayLayout.Bands.Count>0)
					{
						foreach (UltraGridColumn lColumn in mGrid.DisplayLayout.Bands[0].Columns)
						{
							lColumn.CellActivation = Activation.NoEdit;
						}
					}
				}

				mGrid.DisplayLayout.Override.CellAppearance.BackColor = 
					CustomSettings.Colours.StatusReportEditableBack;

				mGrid.DisplayLayout.Override.CellAppearance.BackColorDisabled = 
					CustomSettings.Colours.StatusReportEditableBack;

				mGrid.Refresh();
			}
		}

		public override void PrintControl( Graphics xiGraphics, Rectangle xiTarget )
		{
			// Positions are scaled by the width ratio alone; a 1600-wide target for an 800-wide
			// control gives 2.0.
			float lRatio = ((float)xiTarget.Width / (float)this.Width);

			Point labelLocation = xiTarget.Location;

			labelLocation.Offset(
				(int)(this.lblTitle.Left * lRatio),
				(int)(this.lblTitle.Top * lRatio));

			Point lNoDataLabelLocation = xiTarget.Location;
			lNoDataLabelLocation.Offset(
				(int)(this.lblNoDataLabel.Left * lRatio), 
				(int)(this.lblNoDataLabel.Top * lRatio));

			// With that ratio of 2.0 and a grid top of 20, the target moves down 40 pixels and
			// loses 40 pixels of height, so the grid is printed below the title.
			int lGridTop = (int)(mGrid.Top * lRatio); 
			xiTarget.Y += lGridTop;
			xiTarget.Height -= lGridTop;
			
			// When the no-data label is showing, the grid is hidden and nothing is printed.
			if (mGrid.Visible)
			{
				base.PrintControl( xiGraphics, xiTarget );
			}
		}

		protected override int GetMaxRowId()
		{
			// Returns the highest Id among the current project's activity groups, or 0 if there
			// are none or none has an Id above 0.
			int lMaxId = 0;
			
			foreach (ActivityGroup lActivityGroup in Interface.Instance.CurrentProject.ActivityGroups)
			{
				if (lActivityGroup.Id>lMaxId)
				{
					lMaxId = lActivityGroup.Id;
				}
			}
			return lMaxId;
		}

		public override void SetText(EditableText xiTextToSet, bool xiExecuteAsBatch)
		{
			// Only text whose Identifier is a grid cell, as GetText creates, is written back;
			// other text is ignored.
			UltraGridCell lCell = xiTextToSet.Identifier as UltraGridCell;
			if (lCell!=null)
			{
				UltraGridRow lRow = lCell.Row;

				lCell.Value = xiTextToSet.Text;
			}
		}

		public override EditableText[] GetText()
		{
			// Collects every cell of every top-level row, row by row, each tagged with its cell so
			// SetText can find it again.
			ArrayList lEditableTextList = new ArrayList();

			foreach (UltraGridRow lRow in mGrid.Rows)
			{
				foreach (UltraGridCell lCell in lRow.Cells)
				{
					lEditableTextList.Add( new EditableText(lCell.Value.ToString(), lCell) );
				}
			}

			EditableText[] lEditableTextArray = new EditableText[lEditableTextList.Count];
			lEditableTextList.CopyTo(lEditableTextArray);
			return lEditableTextArray;
		}

		public override GridControlState.eColumnName ActiveColumn
		{
			get
			{
				Trace.Write(eTraceLevel.METHOD_ENTRY, "Get the property ActiveColumn");
				return mActiveColumn;				
			}
			set
			{
				Trace.Write(eTraceLevel.msCONTROL_STATUS, "Set the property ActiveColumn");
				mActiveColumn = value;				
			}
		}

		public override int ActiveRowId
		{
			get
			{
				return mActiveRowId;
			}
			set
			{
				mActiveRowId = value;
			}
		}

		protected override bool ActivateCell
		{
			get
			{
				// Cell activation is always reported as off, and the setter discards any value.
				return false;
			}
			set
			{
			}
		}

		public override System.Collections.ArrayList SelectedRows
		{
			get
			{
				// Selection is not tracked; the selection members below do nothing and
				// SelectedRows is null.
				return null;
			}
		}

		public override void AddSelectedRow(IProjectDataObjectBaseRO xiItem)
		{
		}

		public override void RemoveSelectedRow(IProjectDataObjectBaseRO xiItem)
		{
		}

		public override void ClearSelectedRows()
		{
		}

		public override void UpdateSelection(  object sender, SelectionChangedArgs e )
		{
		}

		public override void FireRowUpdateRequired(bool xiRequestScroll)
		{
		}

		public override bool UpdatingSelection
		{
			get
			{
				return mUpdatingSelection;
			}
		}

		public override GridBaseColumnHelper ColumnHelper
		{
			get
			{
				if (mColumnHelper==null)
				{
					mColumnHelper = new ProjectStatusReportAGColumnHelper();
				}

				return mColumnHelper;
			}
		}

		private ProjectStatusReportControlState ProjectStatusReportControlState
		{
			get
			{
				return mControlState as ProjectStatusReportControlState;
			}
			set
			{
				mControlState = value;
			}
		}

		public void RefreshColumnWidths()
		{
			if (!mRefreshing)
			{
				try
				{
					mRefreshing = true;

					// The grid is first set to the control's width because the fractions are taken
					// of this.Width and the total is capped at mGrid.Width.
					mGrid.Width = this.Width;

					int lLastColumnWidth = 0;

					// Each saved entry is a fraction of the control width for the column at the
					// same index; extra entries or extra columns are ignored.
					float[] lColumnWidths =
						((ProjectStatusReportControlState)mControlState).AGGridColumnWidths;

					if (lColumnWidths!=null && 
						mGrid.DisplayLayout.Bands.Count>0)
					{
						for (int i=0; i<mGrid.DisplayLayout.Bands[0].Columns.Count && 
							i<lColumnWidths.Length; ++i)
						{
							// Zero, negative or infinite fractions leave that column's width
							// unchanged and add nothing to the running total.
							if (lColumnWidths[i]>0 && !float.IsInfinity(lColumnWidths[i]))
							{				
								int lWidth = (int)(this.Width * lColumnWidths[i]);
								// With width 800 and fractions 0.5, 0.3, 0.3, the widths are 400
								// and 240; the third would give 880, so it is cut to 800 - 640 =
								// 160.
								if (lLastColumnWidth + lWidth > mGrid.Width)
								{
									// ensure that the columns fit exactly in the grid ...
									// in some situations this can cause the column width
									// to be out by a small amount
									lWidth = mGrid.Width - lLastColumnWidth;
								}

								mGrid.DisplayLayout.Bands[0].Columns[i].Width = lWidth;

								// number of pixels added so far and therefore pixels of width used
								lLastColumnWidth += lWidth;
							}
						}
					}
				}
				finally
				{
					mRefreshing = false;
				}
			}
		}

		public override eControlType ControlType
		{
			get
			{
				return eControlType.PROJECT_STATUS_AG_GRID;
			}
		}

		protected override void SetControlAccepts()
		{
			// Reports that this control accepts no data model item type.
			ApplicationStateManager.Instance.ControlAccepts = eDataModelItemType.UNKNOWN;
		}

		protected override void PerformAdd(int X, int Y)
		{
		}

		protected override void SetActiveControlType()
		{
	      ApplicationStateManager.Instance.ActiveControl = eControlType.PROJECT_STATUS_AG_GRID;
		}

		public override void BindData(FilterableCollection xiData)
		{
			base.BindData(xiData);

			// Assumes base.BindData has created band 0.
			mGrid.DisplayLayout.Bands[0].ColHeaderLines = 3;
			mGrid.DisplayLayout.Bands[0].Header.Appearance.TextHAlign = HAlign.Center;
			mGrid.DisplayLayout.Override.CellAppearance.ForeColorDisabled =
				CustomSettings.Colours.DefaultItemText;

			foreach (UltraGridColumn lColumn in mGrid.DisplayLayout.Bands[0].Columns)
			{
				lColumn.AutoSizeMode = ColumnAutoSizeMode.None;
			}

			// A single item flagged ShowNoDataLabel stands for "no data": the label is shown in
			// place of the grid.
			if (xiData.Count == 1 && 
				((ProjectStatusReportControlItemAssignment)xiData[0]).ShowNoDataLabel)
			{
				lblNoDataLabel.Visible = true;
				mGrid.Visible = false;
			}
			else
			{
				mGrid.Visible = true;
				lblNoDataLabel.Visible = false;
			}

			// add the handling for the percentage editor to the percent complete column
			mGrid.DisplayLayout.Bands[0].Columns[
				GridControlState.eColumnName.PercentComplete.ToString()].
				Editor.BeforeExitEditMode += new BeforeExitEditModeEventHandler(this.PercentageEditor_BeforeExitEditMode);
		}

		public override bool GridSupportsCreate
		{
			get
			{
				return false;
			}
		}

		public int TitleHeight
		{
			get
			{
				return this.lblTitle.Height;
			}
		}

		public string TitleText
		{
			get
			{
				return this.lblTitle.Text;
			}
			set
			{
				this.lblTitle.Text = value;
			}
		}

		public Font TitleFont
		{
			get
			{
				return this.lblTitle.Font;
			}
			set
			{
				this.lblTitle.Font = value;
				this.lblNoDataLabel.Font = value;
			}
		}

		public Color TitleBackColor
		{
			get
			{
				return this.lblTitle.BackColor;
			}
			set
			{
				lblTitle.BackColor = value;
				lblTitle.ForeColor = 
					CustomSettings.Colours.GetSuitableTextColour(
					value);
			}
		}

		#region events

		protected override void OnSizeChanged(System.EventArgs e)
		{
			base.OnSizeChanged (e);
		}

		protected override void mGrid_BeforeCellActivate(object sender, CancelableCellEventArgs e)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: ProjectStatusReportAGGridGrid.mGrid_BeforeCellActivate()");
			// The status combo is filled with activity-group statuses before the cell becomes
			// active, so its list matches this grid's rows.
			if (!e.Cancel)
			{
				StatusComboEditor lStatusEditor = e.Cell.Column.EditorControl as StatusComboEditor;
				if (lStatusEditor!=null)
				{
					lStatusEditor.PopulateComboByObjectType(eDataModelItemType.ACTIVITY_GROUP);
				}
			}

			base.mGrid_BeforeCellActivate (sender, e);
			
			Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: ProjectStatusReportAGGridGrid.mGrid_BeforeCellActivate()");
		}

		protected override void mDataSource_CellDataUpdating(object sender, CellDataUpdatingEventArgs e)
		{
			// keep the update markers within the activity group's start and end dates
			if (e.Column.Key == 
				GridControlState.eColumnName.LastUpdated.ToString())
			{
				// The row's tag holds the activity group; rows without one are not clamped.
				IReportActivityGroupRO lRActivityGroupRO =
					e.Row.Tag as IReportActivityGroupRO;

				if (lRActivityGroupRO!=null &&
					((DateTime)(e.NewValue)>lRActivityGroupRO.EndDate))
				{
					// A value later than EndDate becomes EndDate with its time dropped; if EndDate
					// is 17:00, an 18:00 value on that day becomes midnight of that day.
					e.NewValue = lRActivityGroupRO.EndDate.Date;
				}
			}
			else if (e.Column.Key == 
				GridControlState.eColumnName.FirstUpdated.ToString())
			{
				IReportActivityGroupRO lRActivityGroupRO =
					e.Row.Tag as IReportActivityGroupRO;

				if (lRActivityGroupRO!=null &&
					((DateTime)(e.NewValue)<lRActivityGroupRO.StartDate))
				{
					// Likewise a value earlier than StartDate becomes the start of StartDate's
					// day.
					e.NewValue = lRActivityGroupRO.StartDate.Date;
				}
			}

			base.mDataSource_CellDataUpdating (sender, e);
		}
		#endregion

		private void lblTitle_SizeChanged(object sender, System.EventArgs e)
		{
			// Keeps the no-data label directly below the title and the same size as it.
			lblNoDataLabel.Top = lblTitle.Bottom;
			lblNoDataLabel.Height = lblTitle.Height;
			lblNoDataLabel.Width = lblTitle.Width;
		}

		private void mGrid_DoubleClickHeader(object sender, Infragistics.Win.UltraWinGrid.DoubleClickHeaderEventArgs e)
		{
			// Double-clicking any column header asks for the status report dialogue, as
			// double-clicking the title does.
			OnPSRDialogueRequested( new System.EventArgs() );
		}

		#region static events

		/// <summary>
		/// Static, so the event is shared by all instances; TidyUp and Dispose each remove this
		/// instance's handler.
		/// </summary>
		static public event System.EventHandler StoredCellActivateRequired;

		protected override void OnStoredCellActivateRequired(System.EventArgs e)
		{
			if (ProjectStatusReportAGGrid.StoredCellActivateRequired!=null)
			{
				ProjectStatusReportAGGrid.StoredCellActivateRequired(this, e);
			}
		}

		protected void OnPSRDialogueRequested( System.EventArgs xiArgs)
		{
			if (this.PSRDialogueViewRequested!=null)
			{
				PSRDialogueViewRequested(this, xiArgs); 
			}
		}
		#endregion

		public override void TidyUp()
		{
			// Removing a new delegate works because delegates for the same method and target
			// compare equal.
			ProjectStatusReportAGGrid.StoredCellActivateRequired -=
				new System.EventHandler(this.GridBase_StoredCellActivateRequired);
			
			base.TidyUp();
		}

		protected override void ConnectCellActivateEvents(bool xiPaginationGrid)
		{
			// no activation for the status reports
		}

		public override void FitDataToSpaceAvailable()
		{
		}

		public override int MaxRowHeight
		{
			get
			{
				// Starts from 95% of the slide height, taken from the fixed slide size for
				// pagination grids and the current slide size otherwise.
				int lMaxRowHeight = 0;

				Size lSlideSize;
				if (mIsPaginationGrid)
				{
					lSlideSize = TalraBex.ResizeLib.ResizeManager.FixedSlideSize;
					lMaxRowHeight = (int)(lSlideSize.Height * 0.95F);
				}
				else
				{
					lMaxRowHeight = (int)(ResizeManager.SlideSize.Height * 0.95F);
				}

				lMaxRowHeight -= this.HeaderHeight();

				// A temporary 12-point bold project font stands for the month header row, and the
				// finally block disposes it.
				string lFontName = Interface.Instance.CurrentProject.ProjectFontName;
				float lFontSize = 12.0F;
				Font lMonthFont = new Font(lFontName, lFontSize, 
					TalraBex.Common.FontHelper.Style(lFontName, FontStyle.Bold));
				try
				{
					// The font size times 1.9 is taken off; if GetFontSizeInPoints returns 12,
					// that takes off 22 pixels.
					lMaxRowHeight -= (int)(
						TalraBex.ResizeLib.ResizeManager.GetFontSizeInPoints(
						lMonthFont, mIsPaginationGrid) * 1.9F); // empirical factor
				}
				finally
				{
					if (lMonthFont!=null) lMonthFont.Dispose();
				}

				// The rest is split over four rows with 4 pixels left per row: for a 600 slide and
				// a 50 header, 570 - 50 - 22 = 498, and 498 / 4 - 4 = 120.
				return (int)lMaxRowHeight/4 - 4;
			}
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose (disposing);

			// Unhooks after base disposal, as TidyUp does, so the shared static event no longer
			// holds this instance.
			ProjectStatusReportAGGrid.StoredCellActivateRequired -=
				new System.EventHandler(this.GridBase_StoredCellActivateRequired);
		}

		private void lblTitle_DoubleClick(object sender, System.EventArgs e)
		{
			// Same request as a header double-click.
			OnPSRDialogueRequested( new System.EventArgs() );
		}
	}
}
