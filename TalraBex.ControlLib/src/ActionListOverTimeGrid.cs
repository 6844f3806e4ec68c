/*
 * Hosts an Infragistics UltraGrid that shows an action list against a timescale, and wires the
 * grid's editing, drag and drop, mouse and keyboard events to handlers on this control. Both
 * constructors call InitializeComponent, which builds the grid, sets its appearance and attaches
 * the paint, mouse, key, double-click and sort handlers. The start-date-only constructor also
 * attaches the drag, cell activation, resize, layout and key-down handlers and subscribes to a
 * static colour-change event, which Dispose later removes. Text cells in edit mode are registered
 * with the shared spell checker and unregistered when their text box loses focus. OnLoad links the
 * control to its parent form's Activated event.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

using TalraBex.Common;
using TalraBex.ConfigLibrary;
using static TalraBex.ConfigLibrary.CustomSettings;
using static TalraBex.Constants;
using TalraBex.Controller;
using TalraBex.ControlLib.Grid;
using TalraBex.ControlLib.Misc;
using TalraBex.DataModel;
using TalraBex.DataModel.Collections;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.UIState;
using TalraBex.Language;
using TalraBex.ResizeLib;
using TalraBex.Utils.Trace;


using Trace = TalraBex.Utils.Trace.Trace;


using TalraBex.ControlLib.SpellChecker;
using Appearance = Infragistics.Win.Appearance;

namespace TalraBex.ControlLib
{
	/// <summary>
	/// Shows an action list as a flat list of columns with activity records as the
	/// rows. It shows a period of time, from TimescaleStartDate running for GridColumns
	/// size in meta. Columns from the actual action list
	/// are shown as well, and can be dragged onto to activities to create links.
	/// </summary>
	public partial class ActionListOverTimeGrid : TalraBexComplexControlBase, IUIElementCreationFilter,
	                                      IUIElementDrawFilter, ICommittable, IEditableTextControl, ITextPasteTarget
	{
		/// <summary>
		/// Container disposed in Dispose when it is not null.
		/// </summary>
		private System.ComponentModel.IContainer components;

		#region Define events

		public delegate void ALOTFocusOnDateRequestedHandler(object sender, ALOTFocusOnDateEventArgs e);

		public event ALOTFocusOnDateRequestedHandler ALOTFocusOnDateRequested;

		/// <summary>
		/// The null check lets the event be raised safely when nothing has subscribed to it.
		/// </summary>
		protected void OnALOTFocusOnDateRequested(ALOTFocusOnDateEventArgs e)
		{
			if(ALOTFocusOnDateRequested != null)
			{
				ALOTFocusOnDateRequested(this, e);
			}
		}

		#endregion

		/// <summary>
		/// Stays at DateTime.MinValue unless the constructor that takes an end date sets it.
		/// </summary>
		private DateTime mEndDate = DateTime.MinValue;
		private DataTable mObjectTable = new DataTable();

		/// <summary>
		/// Static, so every instance of this grid shares one item to edit; setting ItemToEdit on
		/// one grid changes it for all of them.
		/// </summary>
		private static IProjectDataObjectBaseRO mItemToEdit;

		/// <summary>
		/// Set to true only by the constructor that takes both a start and an end date.
		/// </summary>
		private bool mPaginationMode;

	    private Hashtable mRowHeightHash;

		/// <summary>
		/// Each grid instance creates its own ActivityGroup with a fresh Guid here.
		/// </summary>
		private IActivityGroupRO mArrowPlaceholder = new ActivityGroup(Guid.NewGuid());

		private ListDictionary mIconCache = new ListDictionary();

		protected bool mAllowAddEdit;

		private DateTime mTimescaleStartDate;

#region Access to internal constants


		/// <summary>
		/// Reads and writes the shared static mItemToEdit, with a trace call on each access.
		/// </summary>
		public virtual IProjectDataObjectBaseRO ItemToEdit
		{
			get
			{
				Trace.Write(eTraceLevel.Property, string.Format("Get the property: {0}", "ItemToEdit"));
				return mItemToEdit;
			}
			set
			{
				Trace.Write(eTraceLevel.Method, string.Format("Get the property: {0}", "ItemToEdit"));
				mItemToEdit = value;
			}
		}

		private Infragistics.Win.UltraWinGrid.UltraGrid usrGrid;
		private const int BorderWidth = 1;
		/// <summary>
		/// The days that one width of the grid shows.
		/// </summary>
		public const int NUMBER_COLUMN_DAYS = TalraBex.Constants.Settings.ActionListOverTime.MINIMUM_NUMBER_DAYS_DISPLAY;

		bool mGridInitialised;

		bool mUpdatingCell;

		Rectangle mDragRectangle = new Rectangle(0, 0, 0, 0);

		MouseButtons mMouseDownButtons;
		Point mMouseDownPosition = new Point(0, 0);
		Point mMousePosition = new Point(0, 0);
		UltraGridCell mDDCellAbove = null;
		UltraGridCell mDDCellBelow = null;
		UltraGridCell mDDCellHighlighted = null;
		UltraGridRow mHighlightRow = null;

	    ActionListOverTimeEditor mDetailsForm = null;
	    eALoTSortOrder mLastSortOrder;

		bool mInFirstColumn;

		bool mIgnoreMousePosition;
		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="xiStartDate"></param>
		/// <param name="xiDialogueDisplay"></param>
		public ActionListOverTimeGrid(DateTime xiStartDate,
		                              FormatDialogueDisplay xiDialogueDisplay) : base(xiDialogueDisplay)
		{
			Trace.Write(eTraceLevel.Constructor, "Entry: ActionListOverTimeGrid.ActionListOverTimeGrid()");

			InitializeComponent();

			// These drag events only fire because InitializeComponent sets usrGrid.AllowDrop to
			// true.
			this.usrGrid.DragOver += new DragEventHandler(DragOverHandler);
			this.usrGrid.DragDrop += new DragEventHandler(DragDropHandler);
			this.usrGrid.DragLeave += new EventHandler(DragLeaveHandler);

			this.usrGrid.AfterCellActivate += new EventHandler(usrGrid_AfterCellActivate);
			this.usrGrid.AfterEnterEditMode += new EventHandler(usrGrid_AfterEnterEditMode);
			this.usrGrid.Resize += new EventHandler(usrGrid_Resize);
			this.usrGrid.InitializeLayout += new InitializeLayoutEventHandler(usrGrid_InitializeLayout);

			this.usrGrid.KeyDown += new KeyEventHandler(usrGrid_KeyDown);

			// Stops the grid from deleting rows itself; the same row height settings are repeated
			// in the other constructor.
			this.usrGrid.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
			this.usrGrid.DisplayLayout.Override.DefaultRowHeight = -1;
			this.usrGrid.DisplayLayout.Override.MinRowHeight = 1;

			// Sets the initial header colour without checking for bands; after this, changes come
			// through the colour-change handler.
			this.usrGrid.DisplayLayout.Override.HeaderAppearance.BackColor =
				CustomSettings.Colours.TimelineScaleBackground;

			// The static event keeps a reference to this control, so Dispose removes this handler
			// to let the control be collected.
			CustomSettings.Colours.TimelineScaleBackgroundChanged += new EventHandler(Colours_OnTimelineScaleBackgroundChanged);

			TimescaleStartDate = xiStartDate;

			Trace.Write(eTraceLevel.Constructor, "Exit : ActionListOverTimeGrid.ActionListOverTimeGrid()");
		}

		void Colours_OnTimelineScaleBackgroundChanged(object sender, EventArgs e)
		{
			// Applies the new colour only after the layout has at least one band; before that, the
			// change is ignored.
			if (usrGrid.DisplayLayout.Bands != null
			    && usrGrid.DisplayLayout.Bands.Count > 0)
			{
				usrGrid.DisplayLayout.Override.HeaderAppearance.BackColor =
					CustomSettings.Colours.TimelineScaleBackground;
			}
		}

		/// <summary>
		/// The type of this control.
		/// </summary>
		public override eControlType ControlType
		{
			get
			{
				Trace.Write(eTraceLevel.Property, "Get the property ControlType");
				return eControlType.ActionListOverTimeGrid;
			}
		}

	    private void usrGrid_AfterCellActivate(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Constructor, "Entry: ActionListOverTimeGrid.usr_AfterCellActivate()");

			// Each cell activation is reported to the base class as a selection change.
			SetSelectionChanged();

			Trace.Write(eTraceLevel.Constructor, "Exit: ActionListOverTimeGrid.usr_AfterCellActivate()");
		}


		private void usrGrid_AfterEnterEditMode(object sender, EventArgs e)
		{
			if (usrGrid != null && usrGrid.ActiveCell != null)
			{
				// Only text-based editors expose a TextBox, so other editor types are left alone.
				if (usrGrid.ActiveCell.EditorResolved is EditorWithText)
				{
					EditorWithText editor_with_text = (EditorWithText) usrGrid.ActiveCell.EditorResolved;

					TextBox txt = editor_with_text.TextBox;

				    // The text box is registered while the cell is in edit mode; TextBox_LostFocus
				    // unregisters it when focus leaves.
				    SpellCheckManager.Instance.RegisterControl(editor_with_text.TextBox);

				    editor_with_text.TextBox.LostFocus += TextBox_LostFocus;
				}
			}
		}

        private void TextBox_LostFocus(object sender, EventArgs e)
        {
            // The type check ensures only TextBox senders are passed to UnRegisterControl.
            if (sender is TextBox)
            {
                TalraBex.ControlLib.SpellChecker.SpellCheckManager.Instance.UnRegisterControl((TextBox)sender);
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xiStartDate"></param>
        /// <param name="xiEndDate"></param>
        /// <param name="xiDialogueDisplay"></param>
		public ActionListOverTimeGrid(DateTime xiStartDate,
		                              DateTime xiEndDate,
		                              FormatDialogueDisplay xiDialogueDisplay) : base(xiDialogueDisplay)
		{
			Trace.Write(eTraceLevel.Constructor, "Entry: ActionListOverTimeGrid.ActionListOverTimeGrid()");

		    // Set before InitializeComponent. This constructor attaches only the handlers in
		    // InitializeComponent. It adds no drag, activation, resize, layout or key-down
		    // handlers and does not subscribe to the colour-change event.
		    mPaginationMode = true;

			InitializeComponent();

			this.usrGrid.DisplayLayout.Override.DefaultRowHeight = -1;
			this.usrGrid.DisplayLayout.Override.MinRowHeight = 1;

			TimescaleStartDate = xiStartDate;
			// Only this constructor sets an end date; the other one leaves mEndDate at MinValue.
			mEndDate = xiEndDate;

			Trace.Write(eTraceLevel.Constructor, "Exit : ActionListOverTimeGrid.ActionListOverTimeGrid()");
		}

		/// <summary>
		///
		/// </summary>
		protected override void SetActiveControlType()
		{
			Trace.Write(eTraceLevel.Constructor, "Entry: ActionListOverTime.SetActiveControlType()");

			// Records this grid type as the active control in application-wide state.
			ApplicationStateManager.Instance.ActiveControl = eControlType.ActionListOverTimeGrid;

			Trace.Write(eTraceLevel.Constructor, "Exit: ActionListOverTime.SetActiveControlType()");
		}

		protected override void SetControlAccepts()
		{
			Trace.Write(eTraceLevel.Constructor, "Entry: ActionListOverTime.SetControlAccepts()");

			// Declares that this control accepts project bundle items.
			ApplicationStateManager.Instance.ControlAccepts = eDataModelItemType.ProjectBundle;

			Trace.Write(eTraceLevel.Constructor, "Exit: ActionListOverTime.SetControlAccepts()");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			Trace.Write(eTraceLevel.Constructor, "Entry: ActionListOverTimeGrid.Dispose()");

			// Managed objects are released only when disposing is true; base.Dispose runs in both
			// cases.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				if (usrGrid != null)
				{
					usrGrid.Dispose();
				}

				// Unsubscribing is harmless even when this handler was never attached, for example
				// after the end-date constructor.
				CustomSettings.Colours.TimelineScaleBackgroundChanged -=
					Colours_OnTimelineScaleBackgroundChanged;
			}
			base.Dispose(disposing);

			Trace.Write(eTraceLevel.Constructor, "Exit : ActionListOverTimeGrid.Dispose()");
		}

		/// <summary>
		/// Tide this control out to prevent memory leaks.
		/// </summary>
		public override void TidyUp()
		{
			base.TidyUp();

			// After TidyUp, usrGrid is null, so Dispose's null check skips disposing the grid a
			// second time.
			usrGrid.Dispose();
			usrGrid = null;
		}

		#region Additional UI Elements (Buttons)

		/// <summary>
		/// Defines the Settings button
		/// </summary>
		public override ControlFormatButtonInfo[] FormatButtons
		{
			get
			{
				int iSize = -14;

				// ResizeManager scales a square of -14 by -14, and the height of the result is
				// used as the button size.
				int iformatButtonSize = (int)ResizeManager.GetSize(new SizeF(iSize, iSize)).Height;

				ControlFormatButtonInfo formatButton = new ControlFormatButtonInfo(FormatButton_Click, iformatButtonSize, 1);

				// The property builds a new single-element array each time it is read.
				return new ControlFormatButtonInfo[] {formatButton};
			}
		}

		/// <summary>
		///
		/// </summary>
		public virtual void FormatButton_Click(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Constructor, "Entry: ActionListOverTimeGrid.Click()");

			// Opens the format dialogue for this control, using the page number and control state
			// held by the base class.
			FormatDialogue(mPageNumber, this, eDialogue.ActionListOverTimeFormatDialogue, mControlState);

			Trace.Write(eTraceLevel.Constructor, "Exit : ActionListOverTimeGrid.Click()");
		}

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Trace.Write(eTraceLevel.Constructor, "Entry: ActionListOverTimeGrid.InitializeComponent()");

			Appearance appearance2 = new Appearance();

			Appearance appearance4 = new Appearance();
			Appearance appearance5 = new Appearance();
			Appearance appearance6 = new Appearance();
			Appearance appearance7 = new Appearance();
			Appearance appearance9 = new Appearance();
			Appearance appearance23 = new Appearance();
			Appearance appearance16 = new Appearance();
			Appearance appearance18 = new Appearance();
			Appearance appearance20 = new Appearance();
			Appearance appearance21 = new Appearance();
			Appearance appearance22 = new Appearance();
			Appearance appearance24 = new Appearance();

			this.usrGrid = new TalraBexUltraGrid();

			((System.ComponentModel.ISupportInitialize)(this.usrGrid)).BeginInit();
			this.SuspendLayout();

			this.usrGrid.AllowDrop = true;
			appearance2.BackColor = System.Drawing.SystemColors.Window;
			appearance2.BorderColor = System.Drawing.SystemColors.InactiveCaption;
			this.usrGrid.DisplayLayout.Appearance = appearance2;
			this.usrGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.usrGrid.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
			appearance4.BackColor = System.Drawing.SystemColors.ActiveBorder;
			appearance4.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance4.BorderColor = System.Drawing.SystemColors.Window;
			this.usrGrid.DisplayLayout.GroupByBox.Appearance = appearance4;
			appearance5.ForeColor = System.Drawing.SystemColors.GrayText;
			this.usrGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance5;
			this.usrGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance6.BackColor = System.Drawing.SystemColors.ControlLightLight;
			appearance6.BackColor2 = System.Drawing.SystemColors.Control;
			appearance6.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance6.ForeColor = System.Drawing.SystemColors.GrayText;
			this.usrGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance6;
			this.usrGrid.DisplayLayout.MaxColScrollRegions = 1;
			this.usrGrid.DisplayLayout.MaxRowScrollRegions = 1;
			appearance7.BackColor = System.Drawing.SystemColors.Window;
        	appearance7.ForeColor = System.Drawing.SystemColors.ControlText;
			this.usrGrid.DisplayLayout.Override.ActiveCellAppearance = appearance7;
			appearance9.BackColor = System.Drawing.SystemColors.Highlight;
			appearance9.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.usrGrid.DisplayLayout.Override.ActiveRowAppearance = null;
			this.usrGrid.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.None;
			this.usrGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
			this.usrGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
			this.usrGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
			this.usrGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Solid;
			this.usrGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance23.BackColor = System.Drawing.SystemColors.Window;
			this.usrGrid.DisplayLayout.Override.CardAreaAppearance = appearance23;
			appearance16.BorderColor = CustomSettings.ActionListOverTime.GridLineColour;
			appearance16.FontData.SizeInPoints = 12F;
			appearance16.TextTrimming = Infragistics.Win.TextTrimming.Word;
			this.usrGrid.DisplayLayout.Override.CellAppearance = appearance16;
			this.usrGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.CellSelect;
			this.usrGrid.DisplayLayout.Override.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
			this.usrGrid.DisplayLayout.Override.CellPadding = 0;
			this.usrGrid.DisplayLayout.Override.ColumnAutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.AllRowsInBand;
			appearance18.BackColor = System.Drawing.SystemColors.Control;
			appearance18.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance18.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance18.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance18.BorderColor = System.Drawing.SystemColors.Window;
			this.usrGrid.DisplayLayout.Override.GroupByRowAppearance = appearance18;
			appearance20.TextHAlign = Infragistics.Win.HAlign.Left;
			this.usrGrid.DisplayLayout.Override.HeaderAppearance = appearance20;
			this.usrGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
			this.usrGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.Standard;
			appearance21.BackColor = System.Drawing.SystemColors.Window;
			appearance21.BorderColor = CustomSettings.Colours.GridLine;
			appearance21.TextTrimming = Infragistics.Win.TextTrimming.None;
			this.usrGrid.DisplayLayout.Override.RowAppearance = appearance21;
			this.usrGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			appearance22.BackColor = System.Drawing.SystemColors.ControlLight;
			this.usrGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance22;
			this.usrGrid.DisplayLayout.Scrollbars = Infragistics.Win.UltraWinGrid.Scrollbars.Default;
			this.usrGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
			this.usrGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.usrGrid.Location = new System.Drawing.Point(0, 0);
			this.usrGrid.Name = "usrGrid";
			this.usrGrid.Size = new System.Drawing.Size(552, 232);
			this.usrGrid.TabIndex = 0;
			this.usrGrid.Text = "ultraGrid1";

			this.Size = new System.Drawing.Size(552, 232);
			this.usrGrid.Dock = DockStyle.Fill;
			this.usrGrid.AllowDrop = true;
			this.Controls.Add(this.usrGrid);

			this.Name = "ActionListOverTimeGrid";
			((System.ComponentModel.ISupportInitialize)(this.usrGrid)).EndInit();
			this.ResumeLayout(false);

			this.usrGrid.BeforeSortChange +=
				new BeforeSortChangeEventHandler(usrGrid_BeforeSortChange);

			this.usrGrid.DoubleClick += new EventHandler(usrGrid_DoubleClick);
			usrGrid.DoubleClickCell +=
				new DoubleClickCellEventHandler(usrGrid_DoubleClickCell);
			usrGrid.DoubleClickHeader +=
				new DoubleClickHeaderEventHandler(usrGrid_DoubleClickHeader);

			this.usrGrid.Paint += new PaintEventHandler(usrGrid_Paint);

			this.usrGrid.MouseUp += new MouseEventHandler(usrGrid_MouseUp);
			this.usrGrid.MouseDown += new MouseEventHandler(usrGrid_MouseDown);

			this.usrGrid.MouseMove += new MouseEventHandler(usrGrid_MouseMove);
			this.usrGrid.MouseMove += new MouseEventHandler(DisplayCursor);

			this.usrGrid.KeyUp += new KeyEventHandler(usrGrid_KeyUp);

			Trace.Write(eTraceLevel.Constructor, "Exit : ActionListOverTimeGrid.InitializeComponent()");
		}
		#endregion

		/// <summary>
		/// Raises the System.Windows.Forms.Control.Load event.
		/// </summary>
		/// <param name="e">An System.EventArgs that contains the event data.</param>
		protected override void OnLoad(EventArgs e)
		{
			// The base Load logic runs before the parent form is linked.
			base.OnLoad(e);

			if (ParentForm != null)
			{
				// Removing the handler before adding it keeps a single subscription on the parent
				// form even if OnLoad runs more than once.
				ParentForm.Activated -= ActionListOverTimeGrid_Activated;
				ParentForm.Activated += ActionListOverTimeGrid_Activated;
			}
		}
	}
}
