/*
 * Builds the default layout for the issue log view: a page header above a grid whose columns list
 * issues followed by their action points. InitialiseEmptyControlStates fills in only the control
 * states missing from mControlStates. It uses DefaultGridControlState, which in turn calls
 * DefaultColumnLayoutData and SetDefaultGridSortOrder. The default heights split the page as 0.05
 * for the header and 0.95 for the grid. HeaderSizeUpdated keeps that split in step by giving the
 * grid whatever height the header loses, or taking what it gains.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
using TalraBex.Language;
using TalraBex.ConfigLibrary;
using TalraBex.Utils.Trace;
using TalraBex.DataModel.Objects;
using TalraBex.Common;

namespace TalraBex.DataModel.UIState
{
	/// <summary>
	/// This class hold all the state information for the Issue Log View under normal conditions.
	/// </summary>
	[XmlType("IssueLogViewState")]
	[Serializable]
	public class IssueLogViewState : ViewState
	{
		/// <summary>
		/// Public Constructor.
		/// </summary>
		public IssueLogViewState(Guid xiGuid, eViewType xiType, string xiName) : base(xiGuid, xiType, xiName) 
		{
			// The base constructor stores the guid, view type and name; this body only writes
			// entry and exit trace markers.
			Trace.Write(eTraceLevel.CALL, "> IssueLogViewState.IssueLogViewState");
			Trace.Write(eTraceLevel.CALL, "< IssueLogViewState.IssueLogViewState");
		}
		
		/// <summary>
		/// Fills in any missing control states for the output view with standard defaults.
		/// </summary>
		public override void InitialiseEmptyControlStates()
		{
			// Records whether the header was created here, so a header that already existed is
			// never resized or cleared below.
			bool lNeedsABase = false;
			if(!mControlStates.ContainsKey(eControlType.PageHeader))
			{
				AddControlState(GetStandardHeaderControlState());
				lNeedsABase = true;
			}

			if(!mControlStates.ContainsKey(eControlType.IssueLog))
			{
				// A freshly added header is shrunk to 0.05 and stripped of bullets so that, with
				// the grid's 0.95, the two controls fill the height exactly. This happens before
				// the grid exists, so any HeaderSizeUpdated call caused by it finds no grid and
				// changes nothing.
				if(lNeedsABase)
				{
					((PageHeaderControlState)mControlStates[eControlType.PageHeader]).HeightRatio=0.05f;
					((PageHeaderControlState)mControlStates[eControlType.PageHeader]).ClearBulletSelection();
				}
				// If a header already existed, the grid is still added at its default 0.95 height,
				// whatever the header's current height is.
				AddControlState(DefaultGridControlState());
			}
		}

		/// <summary>
		/// Gets a standard grid output control state.
		/// </summary>
		/// <returns></returns>
		protected override GridControlState DefaultGridControlState()
		{
			// Each call builds a new state with a new column array and a new font, so grids built
			// from these defaults do not share them.
			GridControlState lGridControlState = new GridControlState(eControlType.IssueLog);

			// Setup the column layout for the grid.
			lGridControlState.Columns = DefaultColumnLayoutData();
			// A height of 0.95 matches the 0.05 header set in InitialiseEmptyControlStates; the
			// grid spans the full width from the left edge.
			lGridControlState.HeightRatio = 0.95f;
			lGridControlState.WidthRatio = 1.0f;
			lGridControlState.LeftRatio = 0.0f;
			lGridControlState.TopRatio = 0.0f;
			lGridControlState.ColourColumns = false;
			// Alternating colour is applied by row, not by column.
			lGridControlState.ColourRows = true;

			// A column cannot be narrowed below 1% of the grid width, which is the same width the
			// spacer column gets by default.
			lGridControlState.MinColumnWidthRatio = 0.01f;

			string lControlFontFamily = CustomSettings.Font.DefaultFontName;
			float lControlFontSize = CustomSettings.Font.ActionListFontSize;
			// FontHelper.Style is given the family and Regular, and its result is used as the
			// style rather than passing Regular directly.
			lGridControlState.ControlFont = new Font(lControlFontFamily, lControlFontSize, FontHelper.Style(lControlFontFamily, FontStyle.Regular));
			lGridControlState.ControlFontColour = CustomSettings.Colours.GridTextColour;
			// Sorting is set through the virtual method, so a subclass override also changes this
			// default grid.
			SetDefaultGridSortOrder(lGridControlState);
			lGridControlState.DateFormat = DateFormat.GetDefaultFormat(eDateFormatConsumer.Grid);
			return lGridControlState;
		}

		/// <summary>
		/// Gets the default column layout data for this View Type.
		/// </summary>
		/// <returns>A one dimensional array of ColumnLayoutData.</returns>
		public override GridControlState.ColumnLayoutData[] DefaultColumnLayoutData()
		{
			GridControlState.ColumnLayoutData lColumnIssueName = new GridControlState.ColumnLayoutData();
			lColumnIssueName.ColumnName = GridControlState.eColumnName.IssueName;
			// Widths are fractions of the grid width. IssueName has DisableInColumnChooser true
			// while still being listed in the chooser, unlike Impact, Responsible and IssueStatus.
			lColumnIssueName.ColumnWidthRatio = 0.09f;
			lColumnIssueName.Visible = true;
			lColumnIssueName.DisableInColumnChooser = true;
			lColumnIssueName.ExcludeFromColumnChooser = false;
			
			GridControlState.ColumnLayoutData lColumnDateRaised = new GridControlState.ColumnLayoutData();
			lColumnDateRaised.ColumnName = GridControlState.eColumnName.DateRaised;
			// DisableInColumnChooser and SortableColumn are not set here, so they keep the
			// ColumnLayoutData defaults.
			lColumnDateRaised.ColumnWidthRatio = 0.10f;
			lColumnDateRaised.Visible = true;
			lColumnDateRaised.ExcludeFromColumnChooser = false;

			GridControlState.ColumnLayoutData lColumnIssueDescription = new GridControlState.ColumnLayoutData();
			lColumnIssueDescription.ColumnName = GridControlState.eColumnName.IssueDescription;
			lColumnIssueDescription.ColumnWidthRatio = 0.14f;
			lColumnIssueDescription.Visible = true;
			lColumnIssueDescription.ExcludeFromColumnChooser = false;
			lColumnIssueDescription.SortableColumn = false;

			GridControlState.ColumnLayoutData lColumnImpact = new GridControlState.ColumnLayoutData();
			lColumnImpact.ColumnName = GridControlState.eColumnName.Impact;
			lColumnImpact.ColumnWidthRatio = 0.06f;
			lColumnImpact.Visible = true;
			lColumnImpact.DisableInColumnChooser = false;
			lColumnImpact.ExcludeFromColumnChooser = false;

			GridControlState.ColumnLayoutData lColumnResponsible = new GridControlState.ColumnLayoutData();
			lColumnResponsible.ColumnName = GridControlState.eColumnName.Responsible;
			lColumnResponsible.ColumnWidthRatio = 0.09f;
			lColumnResponsible.Visible = true;
			lColumnResponsible.DisableInColumnChooser = false;
			lColumnResponsible.ExcludeFromColumnChooser = false;

			GridControlState.ColumnLayoutData lColumnIssueStatus = new GridControlState.ColumnLayoutData();
			lColumnIssueStatus.ColumnName = GridControlState.eColumnName.IssueStatus;
			lColumnIssueStatus.ColumnWidthRatio = 0.10f;
			lColumnIssueStatus.Visible = true;
			lColumnIssueStatus.DisableInColumnChooser = false;
			lColumnIssueStatus.ExcludeFromColumnChooser = false;

			// The spacer separates the issue columns before it from the action point columns after
			// it, and it is never offered in the column chooser.
			GridControlState.ColumnLayoutData lColumnSpacer = new GridControlState.ColumnLayoutData();
			lColumnSpacer.ColumnName = GridControlState.eColumnName.IssueLogSpacer;
			lColumnSpacer.ColumnWidthRatio = 0.01f;
			lColumnSpacer.Visible = true;
			lColumnSpacer.ExcludeFromColumnChooser = true;

			// Every action point column sets SortableColumn false, as IssueDescription does.
			GridControlState.ColumnLayoutData lColumnAPDescription = new GridControlState.ColumnLayoutData();
			lColumnAPDescription.ColumnName = GridControlState.eColumnName.ActionPointDescription;
			lColumnAPDescription.ColumnWidthRatio = 0.15f;
			lColumnAPDescription.Visible = true;
			lColumnAPDescription.DisableInColumnChooser = true;
			lColumnAPDescription.ExcludeFromColumnChooser = false;
			lColumnAPDescription.SortableColumn = false;

			GridControlState.ColumnLayoutData lColumnAPResponsible = new GridControlState.ColumnLayoutData();
			lColumnAPResponsible.ColumnName = GridControlState.eColumnName.ActionPointResponsible;
			lColumnAPResponsible.ColumnWidthRatio = 0.09f;
			lColumnAPResponsible.Visible = true;
			lColumnAPResponsible.DisableInColumnChooser = true;
			lColumnAPResponsible.ExcludeFromColumnChooser = false;
			lColumnAPResponsible.SortableColumn = false;

			GridControlState.ColumnLayoutData lColumnAPDueDate = new GridControlState.ColumnLayoutData();
			lColumnAPDueDate.ColumnName = GridControlState.eColumnName.DueDate;
			lColumnAPDueDate.ColumnWidthRatio = 0.07f;
			lColumnAPDueDate.Visible = true;
			lColumnAPDueDate.DisableInColumnChooser = true;
			lColumnAPDueDate.ExcludeFromColumnChooser = false;
			lColumnAPDueDate.SortableColumn = false;

			GridControlState.ColumnLayoutData lColumnActionStatus = new GridControlState.ColumnLayoutData();
			lColumnActionStatus.ColumnName = GridControlState.eColumnName.ActionStatus;
			lColumnActionStatus.ColumnWidthRatio = 0.10f;
			lColumnActionStatus.Visible = true;
			lColumnActionStatus.DisableInColumnChooser = true;
			lColumnActionStatus.ExcludeFromColumnChooser = false;
			lColumnActionStatus.SortableColumn = false;

			GridControlState.ColumnLayoutData lColumnPerformance = new GridControlState.ColumnLayoutData();
			lColumnPerformance.ColumnName = GridControlState.eColumnName.Performance;
			lColumnPerformance.ColumnWidthRatio = 0.04f;
			lColumnPerformance.Visible = true;
			lColumnPerformance.DisableInColumnChooser = false;
			lColumnPerformance.ExcludeFromColumnChooser = false;
			lColumnPerformance.SortableColumn = false;

			// This row is just for the grid browser.  In has no width and won't appear when the control is rendered.
			GridControlState.ColumnLayoutData lColumnIssueId = new GridControlState.ColumnLayoutData();
			lColumnIssueId.ColumnName = GridControlState.eColumnName.IssueId;
			lColumnIssueId.ColumnWidthRatio = 0.00f;
			lColumnIssueId.Visible = false;
			// Also excluded from the chooser, so the user cannot make this column visible from
			// there.
			lColumnIssueId.ExcludeFromColumnChooser = true;
			lColumnIssueId.SortableColumn = false;

			// The array order is the column order the grid is given; the hidden IssueId comes
			// last.
			return new GridControlState.ColumnLayoutData[] {
				lColumnIssueName,
				lColumnDateRaised,
				lColumnIssueDescription,
				lColumnImpact,
				lColumnResponsible,
				lColumnIssueStatus,
				lColumnSpacer,
				lColumnAPDescription,
				lColumnAPResponsible,
				lColumnAPDueDate,
				lColumnActionStatus,
				lColumnPerformance,
				lColumnIssueId};
		}

		/// <summary>
		/// Sets the default grid sort order into the supplied object.
		/// </summary>
		/// <param name="xbGridControlState">The object into which the default sort order should be set.</param>
		protected override void SetDefaultGridSortOrder(GridControlState xbGridControlState)
		{
			// Two orders are set. Here the underlying ActionPoint objects are ordered by their id
			// property through ChangeControlSortOrder, and its result replaces SortOrder.
			xbGridControlState.SortOrder = xbGridControlState.ChangeControlSortOrder(eControlType.IssueLog, typeof(ActionPoint),
				new System.Reflection.PropertyInfo[] {typeof(ActionPoint).GetProperty(ActionPoint.PROPERTY_ACTION_POINT_ID_NAME)},
				true);
			// The visible column sort is a single key, IssueName ascending.
			xbGridControlState.ColumnSortOrder = new GridControlState.ColumnSort[] {new GridControlState.ColumnSort(GridControlState.eColumnName.IssueName, GridControlState.eSortOrder.Ascending)};
		}

		/// <summary>
		/// Called when the height of the page header control state is updated, allowing the grid
		/// control state to adjust to the change.
		/// </summary>
		/// <param name="xiOldValue">The previous height ratio of the page header.</param>
		/// <param name="xiNewValue">The new height ratio of the page header.</param>
		protected override void HeaderSizeUpdated(float xiOldValue, float xiNewValue)
		{
			// The as cast yields null if the IssueLog state is missing or is not a
			// GridControlState, and in that case nothing is adjusted.
			GridControlState lGridControlState = GetControlState(eControlType.IssueLog) as GridControlState;
			if (lGridControlState != null)
			{
				// The grid absorbs the header's change so their total stays constant; for example,
				// a header going from 0.05 to 0.10 takes the grid from 0.95 to 0.90.
				lGridControlState.HeightRatio += xiOldValue - xiNewValue;
			}
		}
	}
}
