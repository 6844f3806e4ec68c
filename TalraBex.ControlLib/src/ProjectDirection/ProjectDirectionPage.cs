/*
 * Shows project-direction bullets as side-by-side columns, one bullet box per bullet type with a
 * header label above it, all inside one back panel. The constructor builds every box and label
 * once. UpdateControlState then chooses the types for the current page, sizes them as fractions of
 * the page and adds them to the panel. BindData and RefreshProjectDirectionBulletsFromCache fill
 * the boxes from ProjectBulletHelper.Bullets. Edits inside a box arrive as box events and go out
 * as change, destroy and batch events that carry Bullet property values, with the caret saved and
 * restored around most of them. The search, paste and commit interfaces act on whichever box holds
 * focus, and they identify each piece of text by a Pair of owning box and bullet control.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Reflection;

using TalraBex.Language;
using TalraBex.ConfigLibrary;
using TalraBex.Commands;
using TalraBex.Common;
using TalraBex.DataModel;
using static TalraBex.DataModel.BulletHelper;
using TalraBex.DataModel.UIState;
using TalraBex.Common.MessageBox;

using TalraBex.Utils.Trace;

using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.ControlLib.BulletBox;
using TalraBex.ControlLib.Events;
using TalraBex.Controller;
using TalraBex.ResizeLib;

namespace TalraBex.ControlLib.ProjectDirection
{
	/// <summary>
	/// Page that lays out one bullet box per displayed bullet type, side by side, each with a
	/// header label above it. Both are kept in Hashtables keyed by eBulletType and are built once
	/// in the constructor. UpdateControlState later adds to the back panel only the types the
	/// current state asks for.
	/// </summary>
	public class ProjectDirectionPage : TalraBexComplexControlBase, ICommittable, IEditableTextControl, ITextPasteTarget 
	{
		#region Class attributes

        /// <summary>
        /// Set to true by UpdateColours. While it is true, every read of TitleBorderPen builds a
        /// new pen from the current outline colour.
        /// </summary>
        public bool ColourRefresh;
		/// <summary>
		/// Backing field for TitleBorderPen. It is built on first use and rebuilt while
		/// ColourRefresh is true.
		/// </summary>
		protected System.Drawing.Pen mTitleBorderPen;
		/// <summary>
		/// Backing field for TitleFormat. It is created on first read.
		/// </summary>
		protected System.Drawing.StringFormat mTitleFormat;

        /// <summary>
        /// Maps each eBulletType to its BulletBoxControl. It holds all eight types. Whether a box
        /// is shown depends only on whether UpdateControlState has added it to mBackPanel.
        /// </summary>
        protected Hashtable mBulletBoxControls = new Hashtable();		
		private System.ComponentModel.Container components;
		/// <summary>
		/// Maps the same eBulletType keys to the Label drawn above each box. UpdateColours casts
		/// each entry without a null check, so every type it lists must be present here.
		/// </summary>
		protected Hashtable mHeaderLabels = new Hashtable();
		/// <summary>
		/// Holds the displayed boxes and labels. It is the first control added to the page, which
		/// CursorTypeFromPosition relies on when it reads Controls[0].
		/// </summary>
		protected Panel mBackPanel = new Panel();
        /// <summary>
        /// The types shown on the current page, in column order. It stays null until
        /// UpdateControlState receives a ProjectDirectionControlState, and both
        /// GetContextMenuItemsFromPosition and RefreshProjectDirectionBulletsFromCache read it.
        /// </summary>
        protected eBulletType[] mBulletsToDisplay;
        /// <summary>
        /// Compared with the state's ShowBrilanixs at the end of UpdateControlState.
        /// </summary>
        protected bool mShowBrilanixs;
        protected Size mCurrentSlideSize;
        /// <summary>
        /// True from a box's Enter event until its Leave event.
        /// </summary>
        protected bool mInBulletBoxControl;
        /// <summary>
        /// Bullet types that have changed and still need a refill. ProjectBulletsChanged adds each
        /// type at most once, and RefreshProjectDirectionBulletsFromCache empties the list after it
        /// has refilled the displayed boxes.
        /// </summary>
        private ArrayList mBulletTypesToRefresh = new ArrayList();

		#endregion //Class attributes

		#region Class properties

        /// <summary>
        /// Outlines the header labels, both in Title_Paint on screen and in PrintControl when
        /// printing.
        /// </summary>
        public Pen TitleBorderPen
        {
            get
            {
                Trace.Write(eTraceLevel.ALL, "Get the property TitleBorderPen");
                // The pen is rebuilt whenever ColourRefresh is set, which UpdateColours does, so a
                // colour change is picked up on the next paint.
                if (mTitleBorderPen == null || ColourRefresh)
                {
                    // A one-pixel solid pen in the project-direction outline colour.
                    mTitleBorderPen = new Pen(CustomSettings.Colours.ProjectDirectionOutline, 1);
                    mTitleBorderPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                }

                return mTitleBorderPen;
            }
            set
            {
                Trace.Write(eTraceLevel.ALL, "Set the property TitleBorderPen");
                // A pen set here is replaced on the next read whenever ColourRefresh is true.
                mTitleBorderPen = value;
            }
        }

        /// <summary>
        /// Lays out header text centred both ways and trims it with an ellipsis at a word boundary
        /// when it is too long for the label.
        /// </summary>
        public StringFormat TitleFormat
        {
            get
            {
                Trace.Write(eTraceLevel.ALL, "Get the property TitleFormat");
                // Built once on first use and shared by the painting and printing code.
                if (mTitleFormat == null)
                {
                    mTitleFormat = new StringFormat();
                    mTitleFormat.Alignment = StringAlignment.Center;
                    mTitleFormat.LineAlignment = StringAlignment.Center;
                    mTitleFormat.Trimming = StringTrimming.EllipsisWord;
                }
                return mTitleFormat;
            }
            set
            {
                Trace.Write(eTraceLevel.INFORMATION, "Set the property TitleFormat");
                // Setting null makes the next read build the default format again.
                mTitleFormat = value;
            }
        }

		/// <summary>
		/// Supplies a single format button, which opens the project direction dialogue.
		/// </summary>
		public override ControlFormatButtonInfo[] FormatButtons
		{
			get
			{
				Trace.Write(eTraceLevel.HIGH, "Get Property ControlFormatButtonInfo");
                
                int width = -16;
                // Only the Height of the size returned by ResizeManager is used, and it becomes
                // the button height.
                int height = (int)ResizeManager.GetSize(new Size(width,width)).Height;
                int buttonsToDisplay = 1;
				
                // The click handler is ProjectDirectionFormatButton_Click.
                ControlFormatButtonInfo projectDirectionDialogue = new ControlFormatButtonInfo(new EventHandler(this.ProjectDirectionFormatButton_Click),height,buttonsToDisplay);
				
				return new ControlFormatButtonInfo[] {projectDirectionDialogue};
			}
		}

		public override eControlType ControlType
		{
			get
			{
				Trace.Write(eTraceLevel.ALL, "Get the property ControlType");
				return DataModel.UIState.eControlType.PROJECT_DIRECTION;
			}
		}
	
        /// <summary>
        /// Delegate behind the explicit add and remove accessors of OnBulletControlRightClicked.
        /// </summary>
        private EventHandler OnBulletControlRightClickedEventHandler;
        /// <summary>
        /// Relays right-clicks from any bullet box; BulletControlRightClicked passes the box's
        /// sender and arguments through unchanged.
        /// </summary>
        public event EventHandler OnBulletControlRightClicked
        {
            add
            {
                OnBulletControlRightClickedEventHandler = (EventHandler)System.Delegate.Combine(OnBulletControlRightClickedEventHandler, value);
            }
            remove
            {
                OnBulletControlRightClickedEventHandler = (EventHandler)System.Delegate.Remove(OnBulletControlRightClickedEventHandler, value);
            }
        }		
		#endregion //Class properties

		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		public ProjectDirectionPage(FormatDialogueDisplay xiFormatDialogue) : base(xiFormatDialogue)
		{
            Trace.Write(eTraceLevel.HIGH, "Entry: ProjectDirectionPage.ProjectDirectionPage()");

            InitializeComponent();

            // Changes to project bullets are queued by type in ProjectBulletsChanged.
            ProjectBulletHelper.ProjectBulletsChanged += new ProjectBulletsChangedHandler(ProjectBulletsChanged);
            // Runs after the field initialisers, so mBackPanel already exists here in the normal
            // case.
            if (mBackPanel == null)
            {
                mBackPanel = new Panel();
            }
            // A click on empty panel space goes to mBackPanel_Click, which moves focus to the
            // panel.
            mBackPanel.Click += new System.EventHandler(this.mBackPanel_Click);

            // After a project font or colour change, UpdateColours recolours the labels and
            // repaints the boxes.
            ApplicationStateManager.Instance.OnProjectFontOrColourChanged += new System.EventHandler(this.UpdateColours);

            Controls.Add(this.mBackPanel);
            mBackPanel.Location = new Point(0, 0);
            // This is the initial size only. UpdateControlState resets the location and size each
            // time it lays the page out.
            mBackPanel.Size = this.Size;
            // Creates all boxes and labels up front. Nothing is placed on the panel until
            // UpdateControlState runs.
            CreateBulletBoxes();

            Trace.Write(eTraceLevel.HIGH, "Exit: ProjectDirectionPage.ProjectDirectionPage()");
		}

        /// <summary>
        /// The boxes are disposed and the table emptied.
        /// </summary>
        public override void TidyUp()
        {
            base.TidyUp();
            if (mBulletBoxControls != null)
            {
                foreach (BulletBoxControl bbc in mBulletBoxControls.Values)
                {
                    bbc.Dispose();
                }
                mBulletBoxControls.Clear();
            }
        }


        /// <summary>
        /// Every box is emptied, then refilled from ProjectBulletHelper.Bullets by type. Bullets
        /// whose type has no box are skipped. Layout runs only after all bullets are added.
        /// </summary>
        public override void BindData(FilterableCollection xiData)
		{
			Trace.Write(eTraceLevel.HIGH, "Entry: ProjectDirectionPage.BindData()");

            // Emptying every box first means a box whose type no longer has any bullets ends up
            // empty rather than keeping old entries.
            foreach (BulletBoxControl bbc in mBulletBoxControls.Values)
            {
                bbc.ClearBulletData();
            }

            BulletBoxControl bulletBox;
            foreach (IBulletRO bullet in ProjectBulletHelper.Bullets)
            {
                // The Hashtable indexer returns null for a missing key, so bullets of a type with
                // no box are skipped here.
                bulletBox = mBulletBoxControls[bullet.Type] as BulletBoxControl;
                if (bulletBox != null)
                {
                    bulletBox.AddBulletData(bullet);
                }
            }
            // All boxes are laid out, including those not currently on the panel, so a box is
            // ready when a later state shows it.
            foreach (BulletBoxControl bbc in mBulletBoxControls.Values)
            {
                bbc.CreateLayout();
            }

            // The base class receives the same collection once the boxes are filled; xiData is not
            // used by this method otherwise.
            base.BindData(xiData);
			Trace.Write(eTraceLevel.HIGH, "Entry: ProjectDirectionPage.BindData()");
		}

        /// <summary>
        /// Left empty on purpose, because box sizes are worked out in UpdateControlState.
        /// </summary>
        public override void FitDataToSpaceAvailable()
        {
        }

		/// <summary>
		/// Reloads the header text of each label from StringCache. Only the labels change; the
		/// TitleText given to each box in NewBulletBox stays as it was.
		/// </summary>
		public void RefreshBulletBoxText()
		{
			Trace.Write(eTraceLevel.HIGH, "Entry: ProjectDirectionPage.RefreshBulletBoxText()");

			Control label = null;
            // The `as Control` plus the null test skip any type that has no label.
            label = mHeaderLabels[eBulletType.DELIVERABLES] as Control;
            if (label != null)
            {
                label.Text = StringCache.Instance.GetString("ProjectDeliverablesText");
            }

			label = mHeaderLabels[eBulletType.ISSUES] as Control;
            if (label != null)
            {
                label.Text = StringCache.Instance.GetString("ProjectIssuesText");
            }

			label = mHeaderLabels[eBulletType.OBJECTIVES] as Control;
            if (label != null)
            {
                label.Text = StringCache.Instance.GetString("ProjectObjectivesText");
            }

			label = mHeaderLabels[eBulletType.SUCCESS_CRITERIA] as Control;
            if (label != null)
            {
                label.Text = StringCache.Instance.GetString("ProjectSuccessMeticsText");
            }

			label = mHeaderLabels[eBulletType.BUDGET] as Control;
            if (label != null)
            {
                label.Text = StringCache.Instance.GetString("ProjectBudgetText");
            }

            label = mHeaderLabels[eBulletType.FREE_TYPE] as Control;
            if (label != null)
            {
                label.Text = StringCache.Instance.GetString("ProjectFreeText");
            }

            label = mHeaderLabels[eBulletType.SCOPE_IN] as Control;
            if (label != null)
            {
                label.Text = StringCache.Instance.GetString("ProjectScopeInText");
            }

            label = mHeaderLabels[eBulletType.SCOPE_OUT] as Control;
            if (label != null)
            {
                label.Text = StringCache.Instance.GetString("ProjectScopeOutText");
            }
			Trace.Write(eTraceLevel.HIGH, "Exit : ProjectDirectionPage.RefreshBulletBoxText()");
		}

        /// <summary>
        /// Redraws the displayed boxes from the bullet data they already hold, then reapplies
        /// colours without rebinding.
        /// </summary>
        public override void RefreshUIFromExistingData()
		{
			Trace.Write(eTraceLevel.HIGH, "Entry: ProjectDirectionPage.RefreshUIFromExistingData()");

            // Only boxes currently placed on a parent are refreshed; the others are not shown.
            foreach (BulletBoxControl bbc in mBulletBoxControls.Values)
            {
                if (bbc.Parent != null)
                {
                    bbc.RefreshBullets();
                }
            }
            // UpdateColours does not use its arguments, so null is passed for both.
            UpdateColours(null, null);

			Trace.Write(eTraceLevel.HIGH, "Exit: ProjectDirectionPage.RefreshUIFromExistingData()");
		}

		public override void UpdateControlState(ControlState xiState)
		{
			Trace.Write(eTraceLevel.HIGH, "Entry: ProjectDirectionPage.UpdateControlState()");

			// The base class handles the state first. The rest of this method runs only when the
			// state is a ProjectDirectionControlState.
			base.UpdateControlState(xiState);

			ProjectDirectionControlState state = xiState as ProjectDirectionControlState;
            
			if (state != null)
			{
                // The types and their order can differ from page to page. The array order sets the
                // column order from left to right.
                mBulletsToDisplay = state.BulletTypesToDisplay(PageNumber);
				// With no types to display, the current layout is left untouched, and the division
				// by dataBoxes below is never reached.
				if (mBulletsToDisplay.Length > 0)
				{
					// Every box and label is taken off the panel, including those about to be
					// added again. This way the panel ends up holding exactly the types in
					// mBulletsToDisplay.
					foreach (Control control in (IEnumerable)mBulletBoxControls.Values)
					{
						// Focus is moved to the main form before a focused box is removed, so
						// focus never stays inside a control that has left the panel.
						if (control.ContainsFocus)
						{
							ApplicationStateManager.Instance.MainForm.Focus();
						}
						// Removing a box that is not on the panel has no effect, so boxes that are
						// hidden already are harmless here.
						mBackPanel.Controls.Remove(control);
					}
					foreach (Control control in (IEnumerable)mHeaderLabels.Values)
					{
						if (control.ContainsFocus)
						{
							ApplicationStateManager.Instance.MainForm.Focus();
						}
						mBackPanel.Controls.Remove(control);
					}

                    mBackPanel.Location = new Point(0, 0);
					// The panel is resized to the page so that the fractions below measure the
					// page's current Width and Height.
					mBackPanel.Size = this.Size;

					// Margins are fractions of the page size: 5% side and top/bottom shifts, a
					// 2.5% gap between boxes, and a 7.5% header band above the boxes.
					int xShift  = (int)(Width  * 0.05f);
					int yShift  = (int)(Height * 0.05f);
					int btmShift= (int)(Height * 0.05f);
					int xMargin = (int)(Width  * 0.025f);
					int yMargin = (int)(Height * 0.075f);
					
					int dataBoxes = mBulletsToDisplay.Length;
					// Worked example: Width 1000 and 3 boxes give xShift 50 and xMargin 25, so
					// each box is (1000 - 100 - 50) / 3 = 283 wide. Height 600 gives yShift 30,
					// btmShift 30 and yMargin 45, so each box is 600 - 30 - 30 - 45 = 495 high.
					int width     = (Width - xShift*2 - xMargin * (dataBoxes-1)) / dataBoxes;
					int height    = Height - yShift -btmShift - yMargin;
					
					// Columns start at the side margin, offset by the page's own Left. With Left 0
					// and xShift 50, the first column starts at 50.
					int newX      = xShift + this.Left;
					
                    BulletBoxControl bulletBox;
                    Label titleBox;
					// Continuing the worked example with width 283 and xMargin 25, the columns
					// start at 50, 358 and 666, and the last one ends at 949.
					foreach (eBulletType bulletType in mBulletsToDisplay)
					{
                        bulletBox = mBulletBoxControls[bulletType] as BulletBoxControl;
                        if (bulletBox != null)
						{
							// Each box starts below the header band. With yShift 30 and yMargin
							// 45, its top is at 75.
							bulletBox.Location = new System.Drawing.Point(newX, yShift + yMargin);
							bulletBox.Size = new System.Drawing.Size(width, height);
							bulletBox.ShowBrilanixs = state.ShowBrilanixs;
                            // The font comes from the state for this page, and BrilanixSize is
                            // then derived from its Size.
                            bulletBox.OverrideFont = state.FontToDisplay(PageNumber);
                            bulletBox.OverrideFontColour = CustomSettings.Colours.BulletDefaultColour;
                            // The brilanix size follows the font: a 10-point font gives 17.
                            bulletBox.BrilanixSize = bulletBox.OverrideFont.Size * 1.7f;
							// The grid display type is used only when the state asks for grid
							// lines; otherwise the plain project direction display is used.
							if(state.ShowGridLines)
							{
								bulletBox.BulletDisplayType = eBulletDisplayType.ProjectDirectionGrid;
							}
							else
							{
								bulletBox.BulletDisplayType = eBulletDisplayType.ProjectDirection;
							}
                            // An empty box is laid out once with its title shown before the final
                            // layout without a title. A box that already holds bullets gets only
                            // the final layout.
                            if (bulletBox.GetBullet(0) == null)
                            {
                                bulletBox.ShowTitle = true;
                                bulletBox.CreateLayout();
                            }
                            bulletBox.ShowTitle = false;
                            bulletBox.CreateLayout();
							// A box goes on the panel only after its size, font and display type
							// are set, so it is first shown with the final layout.
							mBackPanel.Controls.Add(bulletBox);
						}

                        titleBox = mHeaderLabels[bulletType] as Label;
                        if (titleBox != null)
                        {
                            // The label fills the header band directly above its box, from yShift
                            // down to yShift + yMargin, which is 30 to 75 in the example.
                            titleBox.Location = new System.Drawing.Point(newX, yShift);
                            titleBox.Size = new System.Drawing.Size(width, yMargin);
                            // The title font from the state is passed through
                            // ResizeManager.GetFont before it is applied.
                            titleBox.Font = ResizeManager.GetFont(state.TitleFontToDisplay(PageNumber));
                            titleBox.ForeColor = CustomSettings.Colours.DefaultItemText;
                            mBackPanel.Controls.Add(titleBox);
                        }
                        
						// The next column starts one box width plus the gap further right.
						newX +=  xMargin + width;
					}
				}

                // When the flags differ, every box in the table, displayed or not, has
                // ShowBrilanixs set to true.
                if (state.ShowBrilanixs != mShowBrilanixs)
                {
                    foreach (BulletBoxControl bulletBox in mBulletBoxControls.Values)
                    {
                        bulletBox.ShowBrilanixs = true;
                    }
                }
			}
			Trace.Write(eTraceLevel.HIGH, "Exit: ProjectDirectionPage.UpdateControlState()");
		}

		protected override void SetActiveControlType()
		{
			Trace.Write(eTraceLevel.HIGH, "Entry: ProjectDirectionPage.SetActiveControlType()");

			// Marks project direction as the active control type in the shared application state.
			ApplicationStateManager.Instance.ActiveControl = eControlType.PROJECT_DIRECTION;

			Trace.Write(eTraceLevel.HIGH, "Exit: ProjectDirectionPage.SetActiveControlType()");
		}

		protected override void SetControlAccepts()
		{
			Trace.Write(eTraceLevel.HIGH, "Entry: ProjectDirectionPage.SetControlAccepts()");

			// Tells the application state that this page accepts bullet items.
			ApplicationStateManager.Instance.ControlAccepts
				= DataModel.eDataModelItemType.BULLET;

			Trace.Write(eTraceLevel.HIGH, "Exit: ProjectDirectionPage.SetControlAccepts()");
		}

		public override bool CanAcceptObject (ProjectDataObjectBase xiProjectDataObjectBase)
		{
			Trace.Write(eTraceLevel.HIGH, "Entry: ProjectDirectionPage.CanAcceptObject()");

			bool acceptObject = false;

			// Only Bullet objects, or types derived from Bullet, are accepted.
			if(xiProjectDataObjectBase is Bullet)
			{
				acceptObject = true;
			}

			Trace.Write(eTraceLevel.HIGH, "Exit: ProjectDirectionPage.CanAcceptObject()");

			return acceptObject;
		}

		/// <summary>
		/// Does nothing beyond tracing; xiStart is not used.
		/// </summary>
		public override void ReceiveFocus(bool xiStart)
		{
			Trace.Write(eTraceLevel.HIGH, "Entry: ProjectDirectionPage.ReceiveFocus()");
			Trace.Write(eTraceLevel.HIGH, "Exit: ProjectDirectionPage.ReceiveFocus()");
		}

		public override void CancelAction()
		{
			// Calls RefreshBullets on every box in the table. RefreshUIFromExistingData, by
			// contrast, refreshes only the boxes that are on a parent.
			foreach(BulletBoxControl bulletBox in mBulletBoxControls.Values)
			{
				bulletBox.RefreshBullets();
			}
		}

		/// <summary>
		/// Always returns a one-element array; that element is null when no box has focus or the
		/// box has nothing selected.
		/// </summary>
		public override IProjectDataObjectBaseRO[] CurrentSelection(bool xiForceSelection)
		{
			Trace.Write(eTraceLevel.HIGH, "Entry: ProjectDirectionPage.CurrentSelection()");

			IBulletRO currentlySelectedBullet = null;

			// xiForceSelection is not used, and the selection comes only from the focused box.
			BulletBoxControl control = CurrentBulletBox();

			if(control != null)
			{
				currentlySelectedBullet = control.GetSelectedBullet();
			}

			Trace.Write(eTraceLevel.HIGH, "Exit: ProjectDirectionPage.CurrentSelection()");

			return new IProjectDataObjectBaseRO[]{currentlySelectedBullet};
			
		}

        /// <summary>
        /// Textual paste is allowed only while focus is inside a bullet box; the Enter and Leave
        /// handlers keep this flag up to date.
        /// </summary>
        public override bool TextualPastePermitted
        {
            get
            {
                return mInBulletBoxControl;
            }
        }
	
        protected override eCursorType CursorTypeFromPosition(System.Drawing.Point xiPosition)
        {
            Trace.Write(eTraceLevel.HIGH, "Entry: HeaderBase.CursorTypeFromPosition()");

            eCursorType cursorType = eCursorType.Standard;

            // Converts the screen point to page client coordinates. Because mBackPanel sits at (0,
            // 0) and fills the page, these coordinates also match the panel's children's Bounds.
            System.Drawing.Point position = this.PointToClient(xiPosition);

            // Controls[0] is taken to be mBackPanel, the first control added in the constructor.
            foreach(Control ctrl in this.Controls[0].Controls)
            {
                if(ctrl is BulletBoxControl)
                {
                    if(ctrl.Bounds.Contains(position))
                    {
                        // The box receives the original screen position and not the converted one.
                        // If the point lies in more than one box, the last one checked decides the
                        // cursor.
                        cursorType = ((BulletBoxControl)ctrl).CursorTypeFromScreenPosition(xiPosition);
                    }
                }
            }
            Trace.Write(eTraceLevel.HIGH, "Exit : HeaderBase.CursorTypeFromPosition()"); 

            return cursorType;
        }

        public override System.Reflection.PropertyInfo GetSortOrderProperty()
		{
			// Bullets on this page are ordered by Bullet.SortOrder, which is found by reflection.
			return typeof(Bullet).GetProperty("SortOrder");
		}

		public override PropertyInfo GetHiddenProperty()
		{
			// No hidden property applies to bullets on this page.
			return null;
		}

		public override UpdateCommand ChangeToUserSort()
		{
            // Returns null, so no user-sort command is produced from this page.
            return null;
		}

        public override void ChangeItemIndent(eChangeIndent xiIndent)
        {
            BulletBoxControl bulletBox = this.CurrentBulletBox();
            // The cursor and selection are saved before the base class changes the indent and
            // restored afterwards, so the caret returns to where it was.
            int selectionStart = -1;
            int cursorPos = -1;
            if (bulletBox != null)
            {
                bulletBox.GetCursorPosition(out cursorPos, out selectionStart);
            }
            base.ChangeItemIndent(xiIndent);
            if (bulletBox != null)
            {
                bulletBox.SetCursorPosition(cursorPos, selectionStart, true);
            }
        }
		#endregion

		#region Private Methods

        /// <summary>
        /// Returns the box that contains focus, or null. If more than one matches, the last one
        /// enumerated wins.
        /// </summary>
        public BulletBoxControl CurrentBulletBox()
        {
            Trace.Write(eTraceLevel.HIGH, "Entry: ProjectDirectionPage.CurrentBulletBox()");

            BulletBoxControl selectedControl = null;
            foreach (Control control in mBulletBoxControls.Values)
            {
                // ContainsFocus is true when the box itself or any of its child controls has
                // focus.
                if (control.ContainsFocus && (control is BulletBoxControl))
                {
                    selectedControl = (BulletBoxControl)control;
                }
            }

            Trace.Write(eTraceLevel.HIGH, "Exit: ProjectDirectionPage.CurrentBulletBox()");

            return selectedControl;
        }

		public IBulletRO GetSelectedBullet()
		{
			Trace.Write(eTraceLevel.HIGH, "Entry: ProjectDirectionPage.GetSelectedBullet()");

			// Returns the selection of the first focused box in Hashtable order, whereas
			// CurrentBulletBox keeps the last match. The result is null when no box has focus.
			foreach(BulletBoxControl bulletBoxControl in mBulletBoxControls.Values)
			{
				if(bulletBoxControl.ContainsFocus)
				{
					IBulletRO bullet = bulletBoxControl.GetSelectedBullet();

					return bullet;
				}
			}

			Trace.Write(eTraceLevel.HIGH, "Exit : ProjectDirectionPage.GetSelectedBullet()");

			return null;
		}

		
		public override void DeleteSelection(bool xiShowConfirmation)
		{
			Trace.Write(eTraceLevel.HIGH, "Entry: ProjectDirectionPage.DeleteSelection");

			// CurrentSelection returns a single element, which may be null, so at most one bullet
			// is deleted.
			IProjectDataObjectBaseRO[] currentSelection 
				= CurrentSelection(false);

			bool deleteAnswer = false;
			// Deletion goes ahead only if the selection holds at least one Bullet.
			foreach(IProjectDataObjectBaseRO obj in currentSelection)
			{
				if(obj is Bullet)
				{
					deleteAnswer = true;
					break;
				}
			}

			if(deleteAnswer)
			{
				if(xiShowConfirmation)
				{
					string text = StringCache.Instance.GetString("MessageBoxConfirmDeleteTextTag");
					string caption = StringCache.Instance.GetString("MessageBoxConfirmDeleteCaptionTag");

					// Yes/No confirmation tagged "DeleteItem", using the localised confirm-delete
					// text and caption.
					SuppressibleMessageBox messageBox
						= new SuppressibleMessageBox(text, caption, 
						MessageBoxButtons.YesNo,
						new DialogResult[]{DialogResult.Yes},
						DialogResult.Yes,
						"DeleteItem");

					// Any answer other than Yes cancels the delete.
					if(messageBox.Show() != DialogResult.Yes)
					{ 
						deleteAnswer = false;
					}

				}	
			}

			if(deleteAnswer)
			{
				// Every selected bullet is destroyed inside one batch.
				this.FireOnBatchStart(this, new TalraBex.ControlLib.Events.ControlBatchEventArgs());
				foreach(IProjectDataObjectBaseRO obj in currentSelection)
				{
					if(obj is Bullet)
					{
						// Each bullet is cast to DataObjectBase for the destroy event, and the
						// event names this page as sender.
						FireOnControlDestroyed
							(this,
							new ControlDestroyedEventArgs
							((DataObjectBase)obj));
					}
				}
				this.FireOnBatchEnd(this, new TalraBex.ControlLib.Events.ControlBatchEventArgs());
			}
			Trace.Write(eTraceLevel.HIGH, "Exit:  ProjectDirectionPage.DeleteSelection");
		}

		public override void PrintControl(System.Drawing.Graphics xiGraphics, System.Drawing.Rectangle xiTarget)
		{
			Trace.Write(eTraceLevel.HIGH, "Entry: ProjectDirectionPage.PrintControl()");

			// The whole target rectangle is painted white before anything else is drawn, so the
			// output does not depend on what the Graphics held before.
			using (SolidBrush backgroundBrush = new SolidBrush(Color.White))
			{
				xiGraphics.FillRectangle(backgroundBrush, xiTarget);
			}

			// One scale factor, taken from the widths, is applied to both axes. For example, a
			// 2000-wide target for a 1000-wide page gives 2.0.
			float scaleFactor = (float)xiTarget.Width/ (float)this.Width;
			// The original transform is saved and restored at the end, so the caller's Graphics is
			// returned unscaled.
			System.Drawing.Drawing2D.Matrix originalMatrix = xiGraphics.Transform;
			// After this transform, the controls' own pixel positions and sizes are drawn scaled.
			// For example, a 283-wide box at scale 2.0 prints 566 wide.
			xiGraphics.ScaleTransform(scaleFactor, scaleFactor);

			BulletBoxControl bulletBoxControl;
			// Only controls on the back panel are printed, which means only the types that
			// UpdateControlState last displayed.
			foreach(Control ctrl in (IEnumerable)mBackPanel.Controls)
			{
				if(ctrl is BulletBoxControl)
				{
					bulletBoxControl = ctrl as BulletBoxControl;
					// The target offset is divided by the scale factor because the transform
					// multiplies it back. A Left of 100 at scale 2.0 is given as 50.
					System.Drawing.RectangleF bbcRect
						= new RectangleF(bulletBoxControl.Left + xiTarget.Left/scaleFactor, bulletBoxControl.Top+ xiTarget.Top/scaleFactor, bulletBoxControl.Bounds.Width, bulletBoxControl.Bounds.Height);
					// Each box draws itself into the given rectangle of the scaled Graphics.
					bulletBoxControl.BulletBoxToGraphics(xiGraphics, bbcRect, true, false, false); 
				}
			}

			System.Windows.Forms.Label labelCtrl;
            System.Drawing.RectangleF displayRect;
			// Labels are drawn in a second pass, after all the boxes.
			foreach (Control ctrl in (IEnumerable)mBackPanel.Controls) 
			{
				if(ctrl is System.Windows.Forms.Label)
				{
					labelCtrl = ctrl as System.Windows.Forms.Label;
					displayRect = new RectangleF(labelCtrl.Left + xiTarget.Left/scaleFactor, labelCtrl.Top + xiTarget.Top/scaleFactor, labelCtrl.Width, labelCtrl.Height);
					xiGraphics.FillRectangle(new SolidBrush(ctrl.BackColor), displayRect);
					// In print the border is a full rectangle, unlike on screen, where Title_Paint
					// leaves the bottom edge open.
					xiGraphics.DrawRectangle(TitleBorderPen, Rectangle.Round(displayRect));
					// In print the text uses the label's ForeColor directly, whereas the screen
					// derives the text colour with GetSuitableTextColour.
					xiGraphics.DrawString(labelCtrl.Text , labelCtrl.Font, new SolidBrush(labelCtrl.ForeColor), displayRect, TitleFormat);
				}
			}

			// The saved matrix is put back so later drawing by the caller is not scaled.
			xiGraphics.Transform = originalMatrix;
			Trace.Write(eTraceLevel.HIGH, "Exit: ProjectDirectionPage.PrintControl()");
		}

        /// <summary>
        /// Changed types are collected without duplicates until
        /// RefreshProjectDirectionBulletsFromCache consumes them. This handler only raises the
        /// refresh request.
        /// </summary>
        private void ProjectBulletsChanged(object sender, ProjectBulletsChangedArgs args)
        {
            foreach (eBulletType bulletType in args.TypesChanged)
            {
                if (!mBulletTypesToRefresh.Contains(bulletType))
                {
                    mBulletTypesToRefresh.Add(bulletType);
                }
            }
            // The refresh request is raised on every change notification, even when every changed
            // type was already queued.
            this.OnProjectDirectionPageRefreshRequired(new EventArgs());
        }

        /// <summary>
        /// Raised from ProjectBulletsChanged whenever bullet types are queued for refresh.
        /// </summary>
        public event System.EventHandler ProjectDirectionPageRefreshRequired;

        protected void OnProjectDirectionPageRefreshRequired(System.EventArgs e)
        {
            // With no subscriber the event does nothing, and the queued types wait until
            // RefreshProjectDirectionBulletsFromCache is next called.
            if (ProjectDirectionPageRefreshRequired != null)
            {
                ProjectDirectionPageRefreshRequired(this, e);
            }
        }
          
		protected void CreateBulletBoxes()
		{
            Trace.Write(eTraceLevel.HIGH, "Entry: ProjectDirectionPage.CreateBulletBoxes()");

            // valueFont becomes each box's TitleFont, while titleFont is used for the header
            // labels. Both take their family and sizes from CustomSettings.Font.
            Font valueFont = new System.Drawing.Font(CustomSettings.Font.DefaultFontName, CustomSettings.Font.ProjectDirectionFontSize, FontHelper.Style(CustomSettings.Font.DefaultFontName, FontStyle.Regular));
			Font titleFont = new System.Drawing.Font(CustomSettings.Font.DefaultFontName, CustomSettings.Font.ProjectDirectionHeaderFontSize, FontHelper.Style(CustomSettings.Font.DefaultFontName, FontStyle.Regular));
            Color backColour = CustomSettings.Colours.ProjectDirectionHeader;
            // The header text colour is picked to suit the header back colour. UpdateColours
            // repeats the same choice when colours change.
            Color foreColour = CustomSettings.Colours.GetSuitableTextColour(CustomSettings.Colours.ProjectDirectionHeaderText, CustomSettings.Colours.ProjectDirectionHeader);

            if (mBulletBoxControls == null)
            {
                mBulletBoxControls = new Hashtable();
            }
            if (mHeaderLabels == null)
            {
                mHeaderLabels = new Hashtable();
            }
            // Only the box table is cleared here; header labels are added to mHeaderLabels as it
            // stands.
            mBulletBoxControls.Clear();
            
            BulletBoxControl bulletBox;
            Label titleLabel;

            // Each type gets a box and a matching header label stored under the same key. The
            // Hashtable Add throws on a duplicate key.
            bulletBox = NewBulletBox(eBulletType.BUDGET, StringCache.Instance["ProjectBudgetText"], valueFont);
            mBulletBoxControls.Add(eBulletType.BUDGET, bulletBox);

			// Every header label is built the same way: header colours, title font, centred text
			// and the Title_Paint handler.
			titleLabel = new System.Windows.Forms.Label();
			titleLabel.Text = StringCache.Instance["ProjectBudgetText"];
            titleLabel.BackColor = backColour;
            titleLabel.ForeColor = foreColour;
			titleLabel.Font = titleFont;
			titleLabel.TextAlign = ContentAlignment.MiddleCenter;
			// Title_Paint runs after the label's own painting and covers it with its own fill,
			// text and border.
			titleLabel.Paint += new System.Windows.Forms.PaintEventHandler(Title_Paint);
			mHeaderLabels.Add(eBulletType.BUDGET, titleLabel);

            bulletBox = NewBulletBox(eBulletType.DELIVERABLES, StringCache.Instance.GetString("ProjectDeliverablesText"), valueFont);
			mBulletBoxControls.Add(eBulletType.DELIVERABLES, bulletBox);

			titleLabel = new System.Windows.Forms.Label();
			titleLabel.Text = StringCache.Instance["ProjectDeliverablesText"];
            titleLabel.BackColor = backColour;
            titleLabel.ForeColor = foreColour;
			titleLabel.Font = titleFont;
			titleLabel.TextAlign = ContentAlignment.MiddleCenter;
			titleLabel.Paint += new System.Windows.Forms.PaintEventHandler(Title_Paint);
			mHeaderLabels.Add(eBulletType.DELIVERABLES, titleLabel);


            bulletBox = NewBulletBox(eBulletType.FREE_TYPE, StringCache.Instance.GetString("ProjectFreeText"), valueFont);
			mBulletBoxControls.Add(eBulletType.FREE_TYPE, bulletBox);

			titleLabel = new System.Windows.Forms.Label();
			titleLabel.Text = StringCache.Instance["ProjectFreeText"];
            titleLabel.BackColor = backColour;
            titleLabel.ForeColor = foreColour;
			titleLabel.Font = titleFont;
			titleLabel.TextAlign = ContentAlignment.MiddleCenter;
			titleLabel.Paint += new System.Windows.Forms.PaintEventHandler(Title_Paint);
			mHeaderLabels.Add(eBulletType.FREE_TYPE, titleLabel);


            bulletBox = NewBulletBox(eBulletType.ISSUES, StringCache.Instance.GetString("ProjectIssuesText"), valueFont);
			mBulletBoxControls.Add(eBulletType.ISSUES, bulletBox);

			titleLabel = new System.Windows.Forms.Label();
			titleLabel.Text = StringCache.Instance["ProjectIssuesText"];
            titleLabel.BackColor = backColour;
            titleLabel.ForeColor = foreColour;
			titleLabel.Font = titleFont;
			titleLabel.TextAlign = ContentAlignment.MiddleCenter;
			titleLabel.Paint += new System.Windows.Forms.PaintEventHandler(Title_Paint);
			mHeaderLabels.Add(eBulletType.ISSUES, titleLabel);


            bulletBox = NewBulletBox(eBulletType.OBJECTIVES, StringCache.Instance.GetString("ProjectObjectivesText"), valueFont);
			mBulletBoxControls.Add(eBulletType.OBJECTIVES, bulletBox);

			titleLabel = new System.Windows.Forms.Label();
			titleLabel.Text = StringCache.Instance["ProjectObjectivesText"];
            titleLabel.BackColor = backColour;
            titleLabel.ForeColor = foreColour;
			titleLabel.Font = titleFont;
			titleLabel.TextAlign = ContentAlignment.MiddleCenter;
			titleLabel.Paint += new System.Windows.Forms.PaintEventHandler(Title_Paint);
			mHeaderLabels.Add(eBulletType.OBJECTIVES, titleLabel);


            bulletBox = NewBulletBox(eBulletType.SCOPE_IN, StringCache.Instance.GetString("ProjectScopeInText"), valueFont);
			mBulletBoxControls.Add(eBulletType.SCOPE_IN, bulletBox);

			titleLabel = new System.Windows.Forms.Label();
			titleLabel.Text = StringCache.Instance["ProjectScopeInText"];
            titleLabel.BackColor = backColour;
            titleLabel.ForeColor = foreColour;
			titleLabel.Font = titleFont;
			titleLabel.TextAlign = ContentAlignment.MiddleCenter;
			titleLabel.Paint += new System.Windows.Forms.PaintEventHandler(Title_Paint);
			mHeaderLabels.Add(eBulletType.SCOPE_IN, titleLabel);


            bulletBox = NewBulletBox(eBulletType.SCOPE_OUT, StringCache.Instance.GetString("ProjectScopeOutText"), valueFont);
			mBulletBoxControls.Add(eBulletType.SCOPE_OUT, bulletBox);

			titleLabel = new System.Windows.Forms.Label();
			titleLabel.Text = StringCache.Instance["ProjectScopeOutText"];
            titleLabel.BackColor = backColour;
            titleLabel.ForeColor = foreColour;
			titleLabel.Font = titleFont;
			titleLabel.TextAlign = ContentAlignment.MiddleCenter;
			titleLabel.Paint += new System.Windows.Forms.PaintEventHandler(Title_Paint);
			mHeaderLabels.Add(eBulletType.SCOPE_OUT, titleLabel);


            bulletBox = NewBulletBox(eBulletType.SUCCESS_CRITERIA, StringCache.Instance.GetString("ProjectSuccessMeticsText"), valueFont);
			mBulletBoxControls.Add(eBulletType.SUCCESS_CRITERIA, bulletBox);

			titleLabel = new System.Windows.Forms.Label();
			titleLabel.Text = StringCache.Instance["ProjectSuccessMeticsText"];
            titleLabel.BackColor = backColour;
            titleLabel.ForeColor = foreColour;
			titleLabel.Font = titleFont;
			titleLabel.TextAlign = ContentAlignment.MiddleCenter;
			titleLabel.Paint += new System.Windows.Forms.PaintEventHandler(Title_Paint);
			mHeaderLabels.Add(eBulletType.SUCCESS_CRITERIA, titleLabel);

            Trace.Write(eTraceLevel.HIGH, "Exit: ProjectDirectionPage.CreateBulletBoxes()");
		}

        protected BulletBoxControl NewBulletBox(eBulletType xiType, string xiTitle, Font xiFont)
        {
            Trace.Write(eTraceLevel.HIGH, "Entry: ProjectDirectionPage.NewBulletBox()");

            BulletBoxControl newBox = new BulletBoxControl();
            // The box is created in non-edit colours with its title shown and brilanixs hidden.
            // UpdateControlState later overrides the title, brilanix, display type and font
            // settings.
            newBox.ColourBulletBoxControl(CustomSettings.Colours.BulletBoxGridBackColour);
            newBox.BulletType = xiType;
            newBox.TitleText = xiTitle;
            newBox.TitleFont = xiFont;
            newBox.ShowTitle = true;
            newBox.AllowIndentedBullets = true;
            newBox.ShowBrilanixs = false;
            newBox.BulletDisplayType = eBulletDisplayType.ProjectDirection;
            newBox.BrilanixSize = 30;
            newBox.ShowBorder = true;
            newBox.DisplayRenderingPanel = true;
            newBox.EditModeBackColour = CustomSettings.Colours.HeaderBulletBoxEditModeColour;
            newBox.NonEditModeBackColour = CustomSettings.Colours.BulletBoxGridBackColour;
            // Mouse movement over the box's rendering panel goes to DisplayCursor.
            newBox.AttachMouseMoveHandlerToRenderingPanel(new MouseEventHandler(this.DisplayCursor));
            RegisterBulletEvents(newBox);
            Trace.Write(eTraceLevel.HIGH, "Exit:  ProjectDirectionPage.NewBulletBox()");
            return newBox;
        }

        /// <summary>
        /// Routes each box's edit, structure, brilanix, right-click and focus events to this page's
        /// handlers. Every box made by NewBulletBox is wired here exactly once.
        /// </summary>
        protected void RegisterBulletEvents(BulletBoxControl xiControl)
        {
            Trace.Write(eTraceLevel.HIGH, "Entry: ProjectDirectionPage.RegisterBulletEvents()");

            xiControl.OnBulletTextChanged +=new BulletBoxControl.BulletTextChanged(BulletBoxControl_OnBulletTextChanged);
            xiControl.OnMergeBullet += new BulletBoxControl.MergeBullet(BulletBoxControl_OnMergeBullet);
            xiControl.OnNewBullet +=new BulletBoxControl.NewBullet(BulletBoxControl_OnNewBullet);
            xiControl.OnSwapBullet +=new BulletBoxControl.SwapBullet(BulletBoxControl_OnSwapBullet);
            xiControl.OnBulletIndentChanged +=new BulletBoxControl.BulletIndentChanged(BulletBoxControl_OnBulletIndentChanged);
            xiControl.OnDeleteEmptyBullet +=new BulletBoxControl.DeleteBullet(BulletBoxControl_OnDeleteEmptyBullet);
            xiControl.OnBulletBrilanixClicked +=new BulletBoxControl.BulletBrilanixClicked(BulletBoxControl_OnBrilanixClicked);
            xiControl.OnBulletControlRightClicked += new EventHandler(BulletControlRightClicked);            
            // Enter and Leave keep mInBulletBoxControl and the selection state up to date for
            // paste and menu handling.
            xiControl.Enter +=new EventHandler(BulletBoxControl_Enter);
            xiControl.Leave +=new EventHandler(BulletBoxControl_Leave);

            Trace.Write(eTraceLevel.HIGH, "Exit: ProjectDirectionPage.RegisterBulletEvents()");
        }


		#endregion // private methods

		#region button handlers
		private void ProjectDirectionFormatButton_Click(object xiSender, System.EventArgs xiArgs)
		{
			Trace.Write(eTraceLevel.HIGH, "Entry: ProjectDirectionPage.ProjectDirectionFormatButton_Click()");

            // Opens the project direction format dialogue for this page number with the page's
            // current control state.
            FormatDialogue(mPageNumber, this, eDialogue.ProjectDirectionDialogue, mControlState);
			Trace.Write(eTraceLevel.HIGH, "Exit: ProjectDirectionPage.ProjectDirectionFormatButton_Click()");
		}
		#endregion
		#region bullet control events

		private void BulletBoxControl_OnBulletTextChanged(object sender, BulletTextChangedEventArgs e)
		{
			Trace.Write(eTraceLevel.HIGH, "Entry: ProjectDirectionPage.BulletBoxControl_OnBulletTextChanged()");
            BulletBoxControl ctrl = sender as BulletBoxControl;
            if(ctrl!= null)
            {
                int selectionStart = -1;
                int cursorPos = -1;
                // The caret position is saved before the change event fires and restored after it.
                ctrl.GetCursorPosition(out cursorPos, out selectionStart);
                // Changes are keyed by PropertyInfo. Here the only key is Bullet.Text, holding the
                // box's current text.
                Hashtable changes
                    = new Hashtable();
               
                PropertyInfo prop
                    = typeof(Bullet).GetProperty("Text");


                changes.Add(prop, e.CurrentBulletText);


                // The change names this page as sender and the edited bullet as its target.
                this.FireOnControlChanged (this, 
                    new ControlChangedEventArgs(e.Bullet, 
                    (IDictionary) changes));

                ctrl.SetCursorPosition(cursorPos, selectionStart, true);
            }
			Trace.Write(eTraceLevel.HIGH, "Exit: ProjectDirectionPage.BulletBoxControl_OnBulletTextChanged()");
		}

		private void BulletBoxControl_OnMergeBullet(object sender, MergeBulletEventArgs e)
		{
			Trace.Write(eTraceLevel.HIGH, "ProjectDirectionPage.BulletBoxControl_OnMergeBullet()");
            BulletBoxControl ctrl = sender as BulletBoxControl;
            if(ctrl != null)
            {
                int selectionStart = -1;
                int cursorPos = -1;
                // Same save-and-restore of the caret around the merge.
                ctrl.GetCursorPosition(out cursorPos, out selectionStart);
			    // The merge itself is done by the shared StandardOnBulletMerge of the base class.
			    base.StandardOnBulletMerge(sender, e);

                ctrl.SetCursorPosition(cursorPos, selectionStart, true);
            }
			Trace.Write(eTraceLevel.HIGH, "ProjectDirectionPage.BulletBoxControl_OnMergeBullet()");			
		}

        private void BulletBoxControl_Leave(object sender, EventArgs e)
        {
            Trace.Write(eTraceLevel.HIGH, "Entry: ProjectDirectionPage.BulletBoxControl_Leave");
            // Leaving a box clears the accepted type and the selection-changed state.
            mInBulletBoxControl = false;
            // SetControlAcceptsNull and SetSelectionChangedNull are base-class calls that undo
            // what Enter and SetControlAccepts established.
            this.SetControlAcceptsNull();
            this.SetSelectionChangedNull();
            Trace.Write(eTraceLevel.HIGH, "Exit: ProjectDirectionPage.BulletBoxControl_Leave");
        }
	
		private void BulletBoxControl_OnSwapBullet(object xiSender, TalraBex.ControlLib.Events.BulletMovedEventArgs xiArgs)
		{
			Trace.Write(eTraceLevel.HIGH, "Entry: ProjectDirectionPage.BulletBoxControl_OnSwapBullet()");

            BulletBoxControl sendingControl = xiSender as BulletBoxControl;

            // Bullet one is kept so its SortOrder can be read again once the changes have gone
            // through.
            IBulletRO bullet = xiArgs.BulletOne;
			Hashtable changesOne = new Hashtable();
			Hashtable changesTwo = new Hashtable();
			PropertyInfo sortOrderProperty = typeof(Bullet).GetProperty("SortOrder");
            PropertyInfo textProperty = typeof(Bullet).GetProperty("Text");

            if(xiArgs.BulletOneText != null)
            {
                // Text is included for a bullet only when the event carries text for it; a null
                // text leaves that bullet's Text unchanged.
                changesOne.Add(textProperty, xiArgs.BulletOneText);
            }
            if(xiArgs.BulletTwoText != null)
            {
                changesTwo.Add(textProperty, xiArgs.BulletTwoText);
            }
			// Each bullet takes the other's SortOrder. Both values are read before any change
			// event fires, so the second read is not affected by the first change.
			changesOne.Add(sortOrderProperty, sortOrderProperty.GetValue(xiArgs.BulletTwo,null));
			// Worked example: when bullet one has SortOrder 2 and bullet two has SortOrder 3,
			// changesOne sets 3 and changesTwo sets 2.
			changesTwo.Add(sortOrderProperty, sortOrderProperty.GetValue(xiArgs.BulletOne,null));

			// The two change events are wrapped in one batch start and end.
			FireOnBatchStart(xiSender, new TalraBex.ControlLib.Events.ControlBatchEventArgs());
			// Each change event names its own bullet as sender, not the page.
			FireOnControlChanged(xiArgs.BulletOne, new ControlChangedEventArgs(xiArgs.BulletOne, changesOne));
			FireOnControlChanged(xiArgs.BulletTwo, new ControlChangedEventArgs(xiArgs.BulletTwo, changesTwo));
			FireOnBatchEnd(xiSender, new TalraBex.ControlLib.Events.ControlBatchEventArgs());

            sendingControl.Focus();
            // The cursor is placed using bullet one's SortOrder read after the change events have
            // fired.
            sendingControl.SetCursorPosition(bullet.SortOrder, 0);

			Trace.Write(eTraceLevel.HIGH, "Exit: ProjectDirectionPage.BulletBoxControl_OnSwapBullet()");
		}
		
		private void BulletBoxControl_OnBulletIndentChanged(object xiSender, TalraBex.ControlLib.Events.BulletIndentChangedEventArgs xiArgs)
		{
			Trace.Write(eTraceLevel.HIGH, "Exit: ProjectDirectionPage.BulletBoxControl_OnBulletIndentChanged()");
			BulletBoxControl sendingControl = xiSender as BulletBoxControl;
			if(sendingControl != null)
			{
				Hashtable changes = new Hashtable();
                int selectionStart = -1;
                int cursorPos = -1;
                // The caret is saved before the indent change is fired and restored after
                // SetIndentChanged.
                sendingControl.GetCursorPosition(out cursorPos, out selectionStart);
				PropertyInfo indentProperty = typeof(Bullet).GetProperty("IndentLevel");
				// The new indent level is taken from the event arguments as given; this method
				// does not check its range.
				changes.Add(indentProperty, xiArgs.IndentLevel);
				// The indent change is wrapped in a batch of its own.
				FireOnBatchStart(xiSender, new TalraBex.ControlLib.Events.ControlBatchEventArgs());
				FireOnControlChanged(this,new ControlChangedEventArgs(xiArgs.Bullet, changes));
				FireOnBatchEnd(xiSender, new TalraBex.ControlLib.Events.ControlBatchEventArgs());
                // SetIndentChanged is called after the batch has closed and before the caret is
                // restored.
                SetIndentChanged();
                sendingControl.SetCursorPosition(cursorPos, selectionStart,true);
			}
            Trace.Write(eTraceLevel.HIGH, "Exit  : ProjectDirectionPage.BulletBoxControl_OnBulletIndentChanged()");
		}
		
		private void BulletBoxControl_OnNewBullet(object sender, NewBulletEventArgs e)
		{
			Trace.Write(eTraceLevel.ALL, "Entry: ProjectDirectionPage.BulletBoxControl_OnNewBullet()");

            // New bullets are created by the shared StandardOnNewBullet against the current
            // project.
            this.StandardOnNewBullet(sender, e, DataModel.Interface.Instance.CurrentProject);

			Trace.Write(eTraceLevel.ALL, "Exit: ProjectDirectionPage.BulletBoxControl_OnNewBullet()");
		}

		private void BulletBoxControl_OnDeleteEmptyBullet(object xiSender, TalraBex.ControlLib.Events.BulletDeleteEventArgs xiArgs)
		{
			Trace.Write(eTraceLevel.HIGH, "Entry: ProjectDirectionPage.BulletBoxControl_OnDeleteEmptyBullet()");
            // Deleting an empty bullet is wrapped in its own batch, with the box as sender.
            FireOnBatchStart(xiSender, new TalraBex.ControlLib.Events.ControlBatchEventArgs());
            FireOnControlDestroyed(xiSender, new ControlDestroyedEventArgs((DataObjectBase)xiArgs.Bullet));
            FireOnBatchEnd(xiSender, new TalraBex.ControlLib.Events.ControlBatchEventArgs());     
            Trace.Write(eTraceLevel.HIGH, "Exit: ProjectDirectionPage.BulletBoxControl_OnDeleteEmptyBullet()");
		}

		protected void BulletBoxControl_OnBrilanixClicked(object xiSender, TalraBex.ControlLib.Events.BulletBrilanixClickedEventArgs xiArgs)
		{
			Trace.Write(eTraceLevel.HIGH, "Entry: ProjectDirectionPage.BulletBoxControl_OnBrilanixClicked()");
			IBulletRO bullet = xiArgs.Bullet;
			if (bullet != null)
			{
				Hashtable changes = new Hashtable();
                eBrilanixStatus newStatus;

                // The status cycles through the enum in steps of one and wraps from SUB_TASK_BLOCK
                // back to NONE. This relies on the values from NONE to SUB_TASK_BLOCK being
                // consecutive.
                if (bullet.BrilanixStatus == eBrilanixStatus.Full)
                {
                    // A Full status wraps back to Empty.
                    newStatus = eBrilanixStatus.Empty;
                }
                else
                {
                    // Any other status moves to the enum value one higher.
                    newStatus = bullet.BrilanixStatus + 1;
                }

				// The new status is sent as a Bullet.BrilanixStatus change.
				changes.Add(typeof(Bullet).GetProperty("BrilanixStatus"), newStatus);
				// The status change is wrapped in a batch of its own.
				FireOnBatchStart(xiSender, new TalraBex.ControlLib.Events.ControlBatchEventArgs());
				FireOnControlChanged(xiSender,new ControlChangedEventArgs(bullet, changes));
				FireOnBatchEnd(xiSender, new TalraBex.ControlLib.Events.ControlBatchEventArgs());
			}
			Trace.Write(eTraceLevel.HIGH, "Exit: ProjectDirectionPage.BulletBoxControl_OnBrilanixClicked()");
		}

        private void BulletBoxControl_Enter(object sender, EventArgs e)
        {
            Trace.Write(eTraceLevel.HIGH, "Entry: ProjectDirectionPage.BulletBoxControl_Enter()");
            // Entering a box sets the paste flag and marks the selection as changed.
            mInBulletBoxControl = true;
            // SetSelectionChanged is a base-class call; Leave undoes it with
            // SetSelectionChangedNull.
            this.SetSelectionChanged();
            Trace.Write(eTraceLevel.HIGH, "Exit: ProjectDirectionPage.BulletBoxControl_Enter()");
        }
		/// <summary>
		/// construct a list of menu items which describe the part of the page where
		/// the user has right clicked.
		/// </summary>
		/// <param name="xiMousePosition"></param>
		public override ContextMenuItem[] GetContextMenuItemsFromPosition(System.Drawing.Point xiMousePosition)
		{
			// The items come in this order: Cut, Copy, then Copy bullets for a matching box, then
			// Paste, Delete, Move, Format body dialogue, and finally the base class items.
			ArrayList contextItemsArrayList = new ArrayList();

			contextItemsArrayList.Add(new ContextMenuItem("ContextMenuCut", eMenuEnabledType.DependsOnState));
			contextItemsArrayList.Add(new ContextMenuItem("ContextMenuCopy", eMenuEnabledType.DependsOnState));
			
			// Move starts disabled and is enabled below only when the clicked box holds a bullet.
			ContextMenuItem moveItem = new ContextMenuItem("ContextMenuMoveItem", eMenuEnabledType.False);
            
            BulletBoxControl bulletBoxControl;
			// Only displayed boxes are checked for the click position. Move is enabled only when
			// the clicked box holds at least one bullet.
			foreach(eBulletType type in mBulletsToDisplay)
			{
                bulletBoxControl = (BulletBoxControl)mBulletBoxControls[type];
                // The screen point is converted to page coordinates, which match the box Bounds
                // because the back panel sits at (0, 0).
                if(bulletBoxControl.Bounds.Contains(this.PointToClient(xiMousePosition)))
                {
                    if (bulletBoxControl.GetBullet(0) != null)
                    {
                        moveItem.MenuEnabledType = eMenuEnabledType.True;
                    }
                    // Copy bullets is created disabled and then enabled at once, so it is enabled
                    // whenever the click lands on a displayed box.
                    ContextMenuItem copyBulletsItem = new ContextMenuItem("ContextMenuCopyBullets", eMenuEnabledType.False);
                    contextItemsArrayList.Add(copyBulletsItem);

                    copyBulletsItem.MenuEnabledType = eMenuEnabledType.True;
				}
			}
			contextItemsArrayList.Add(new ContextMenuItem("ContextMenuPaste", eMenuEnabledType.DependsOnState));

			contextItemsArrayList.Add(new ContextMenuItem("ContextMenuDelete", eMenuEnabledType.DependsOnState));

			contextItemsArrayList.Add(moveItem);

			// The format dialogue item is always enabled, whatever was clicked.
			contextItemsArrayList.Add(new ContextMenuItem("ContextMenuFormatBodyDialogue", eMenuEnabledType.True));

			contextItemsArrayList.AddRange(base.GetContextMenuItemsFromPosition(xiMousePosition));
			return (ContextMenuItem[])contextItemsArrayList.ToArray(typeof(TalraBex.ControlLib.ContextMenuItem));
		}

        private void BulletControlRightClicked(object sender, EventArgs e)
        {
            Trace.Write(eTraceLevel.HIGH, "Entry: ProjectDirectionPage.BulletControlRightClicked()");
            // The right-click goes on only when something has subscribed to
            // OnBulletControlRightClicked.
            if (this.OnBulletControlRightClickedEventHandler != null)
            {
                this.OnBulletControlRightClickedEventHandler(sender, e);
            }

            Trace.Write(eTraceLevel.HIGH, "Exit: ProjectDirectionPage.BulletControlRightClicked()");
        }

        #endregion

        #region IEditableTextControl Members
        public EditableText[] GetText()
		{
			Trace.Write(eTraceLevel.HIGH, "Entry: ProjectDirectinoPage.GetText()");

			ArrayList originalItems = new ArrayList();

            EditableText[] internalItems;
            BulletBoxControl bulletBoxControl;
			// Text is gathered from every box in the table, displayed or not, in Hashtable order.
			foreach(Control ctrl in (IEnumerable)mBulletBoxControls.Values)
			{
                bulletBoxControl = ctrl as BulletBoxControl;
                if (bulletBoxControl != null)
                {
					internalItems = bulletBoxControl.GetText();
                    EditableText newText;
					foreach(EditableText item in internalItems)
					{
						// The identifier pairs the owning box with the box's own identifier.
						// SetFocusOnText, SetText and GetRectangleToClear unpack this Pair.
						newText = 
							new EditableText(item.Text, new TalraBex.Common.Pair(ctrl, item.Identifier));
						// The Pair's First item is the owning box, and its Second item is the
						// box's own identifier, which the methods below use as a BulletControl.
						originalItems.Add(newText);
					}
				}
			}

			// The list is copied into a typed array because callers expect EditableText[].
			EditableText[] returnArray = new EditableText[originalItems.Count];
			originalItems.CopyTo(returnArray);

			Trace.Write(eTraceLevel.HIGH, "Exit: ProjectDirectionPage.GetText()");

			return returnArray;
		}

		public void SetFocusOnText(EditableText xiTextToFocus)
		{
			Trace.Write(eTraceLevel.HIGH, "Entry: ProjectDirectionPage.SetFocusOnText()");
			// Selects the whole text: from 0 for its full length.
			SetFocusOnText(xiTextToFocus, 0, xiTextToFocus.Text.Length);
			Trace.Write(eTraceLevel.HIGH, "Exit: ProjectDirectionPage.SetFocusOnText()");
		}

        public void UnsetFocusOnText(EditableText xiTextToUnfocus)
        {
			Trace.Write(eTraceLevel.HIGH, "Entry: ProjectDirectionPage.UnsetFocusOnText()");
            // Identifiers that are not a Pair are ignored.
            Pair p = xiTextToUnfocus.Identifier as Pair;
            if (p != null)
            {
                (p.Second as BulletControl).DeselectText();
            }

			Trace.Write(eTraceLevel.HIGH, "Exit: ProjectDirectionPage.UnsetFocusOnText()");
        }


		/// <summary>
		/// The owning box first moves its panel to the bullet control named in the Pair, and then
		/// the given range is selected inside that control.
		/// </summary>
		public void SetFocusOnText(EditableText xiTextToFocus, int xiSelectionStart, int xiSelectionLength)
		{
			Trace.Write(eTraceLevel.HIGH, "Entry: ProjectDirectionPage.SetFocusOnText()");

			// Identifiers that are not a Pair are ignored.
			Pair identifier = xiTextToFocus.Identifier as Pair;

			if(identifier != null)
			{
				((BulletBoxControl)identifier.First).MovePanel
                    (identifier.Second as Control);
				(identifier.Second as BulletControl).SelectText(xiSelectionStart, xiSelectionLength);
			}

			Trace.Write(eTraceLevel.HIGH, "Exit: ProjectDirectionPage.SetFocusOnText()");
		}

		public void SetText(EditableText xiTextToSet)
		{
			Trace.Write(eTraceLevel.HIGH, "Entry: ProjectDirectionPage.SetText()");
			// Without the flag, each call runs as its own undoable batch.
			SetText(xiTextToSet, true);
			Trace.Write(eTraceLevel.HIGH, "Exit: ProjectDirectionPage.SetText()");
		}
		
		
		/// <summary>
		/// When xiExecuteAsBatch is false, the caller is expected to bracket the change with
		/// OpenBatch and CloseBatch.
		/// </summary>
		public void SetText(EditableText xiTextToSet, bool xiExecuteAsBatch)
		{
			Trace.Write(eTraceLevel.HIGH, "Entry: ProjectDirectionPage.SetText()");

			Pair identifier = xiTextToSet.Identifier as Pair;

			// Only identifiers whose first item is a BulletBoxControl are applied.
			if((identifier != null) && identifier.First != null)
			{
				if(identifier.First is BulletBoxControl)
				{
					// The Pair is unwrapped so that newText carries the box's inner identifier.
					EditableText newText = new EditableText(xiTextToSet.Text, identifier.Second);
                    if (xiExecuteAsBatch)
                    {
                        if (xiExecuteAsBatch)
                        {
                            // The batch is labelled with the localised "ReplaceTextUndoTag"
                            // string.
                            this.FireOnBatchStart(this, new ControlBatchEventArgs(StringCache.Instance["ReplaceTextUndoTag"]));
                        }
                    }
                    (identifier.Second as BulletControl).SetText(newText.Text);
					// The control's text is set first, and then a Text change for its bullet is
					// fired with the page as sender.
					this.FireOnControlChanged (this, 
						   new ControlChangedEventArgs((identifier.Second as BulletControl).Bullet, typeof(Bullet).GetProperty("Text"), newText.Text));
                    
                    if (xiExecuteAsBatch)
                    {
                        this.FireOnBatchEnd(this, new ControlBatchEventArgs());
                    }
				}
			}

			Trace.Write(eTraceLevel.HIGH, "Exit: ProjectDirectionPage.SetText()");
		}

		/// <summary>
		/// Opens a batch for callers that make several SetText calls with xiExecuteAsBatch false,
		/// so that they undo together.
		/// </summary>
		public void OpenBatch(string xiUndoText)
		{
			Trace.Write(eTraceLevel.HIGH, "Entry: ProjectDirectionPage.OpenBatch()");

			this.FireOnBatchStart(this, new ControlBatchEventArgs(xiUndoText));
			
			Trace.Write(eTraceLevel.HIGH, "Exit: ProjectDirectionPage.OpenBatch()");
		}
		
		public void CloseBatch()
		{
			Trace.Write(eTraceLevel.HIGH, "Entry: ProjectDirectionPage.CloseBatch()");

			// Closes the batch that OpenBatch opened.
			this.FireOnBatchEnd(this, new ControlBatchEventArgs());
			
			Trace.Write(eTraceLevel.HIGH, "Exit: ProjectDirectionPage.CloseBatch()");
		}

		public System.Drawing.Rectangle GetRectangleToClear(EditableText xiTextToClear, int xiCursorPosition, int xiSelectionLength)
		{
			Trace.Write(eTraceLevel.HIGH, "Entry: ProjectDirectionPage.GetRectangleToClear()");
	
			// xiCursorPosition and xiSelectionLength are not used, and the result is
			// Rectangle.Empty when the identifier does not lead to a box.
			Pair identifier = xiTextToClear.Identifier as Pair;
			
			Rectangle returnRectangle
				= System.Drawing.Rectangle.Empty;	
		
			if(identifier != null)
			{
				BulletBoxControl bulletControl
					= identifier.First as BulletBoxControl;

				if(bulletControl != null)
				{
					// The rectangle covers the whole owning box in screen coordinates, not just
					// the selected text.
					returnRectangle 
						= bulletControl.RectangleToScreen(new Rectangle(0,0,bulletControl.Width,bulletControl.Height));
				}
			}

			Trace.Write(eTraceLevel.HIGH, "Exit: ProjectDirectionPage.GetRectangleToClear()");

			return returnRectangle;
		}
		#endregion

        #region ICommittable Members

        public bool CommitChanges(eCutCopyPaste xiCutCopyPaste)
        {
            Trace.Write(eTraceLevel.HIGH, "Entry: ProjectDirectionPage.CommitChanges()");

            BulletBoxControl bulletBox = CurrentBulletBox();
            // Only a BulletControl that is the focused box's active control is committed.
            // xiCutCopyPaste is not passed on; NONE is passed instead.
            if (bulletBox != null && bulletBox.ActiveControl is BulletControl)
            {
                ((BulletControl)bulletBox.ActiveControl).CommitChanges(eCutCopyPaste.NONE);
            }

            Trace.Write(eTraceLevel.HIGH, "Exit: ProjectDirectionPage.CommitChanges()");

            // Always reports success, whether or not a bullet was committed.
            return true;
        }

        public void DiscardChanges()
        {
            Trace.Write(eTraceLevel.HIGH, "Entry: ProjectDirectionPage.DiscardChanges()");

            BulletBoxControl bulletBox = CurrentBulletBox();
            // Changes are discarded in the same active control that CommitChanges would commit,
            // and the method does nothing when no box has focus.
            if (bulletBox != null && bulletBox.ActiveControl is BulletControl)
            {
                ((BulletControl)bulletBox.ActiveControl).DiscardChanges();
            }

            Trace.Write(eTraceLevel.HIGH, "Exit: ProjectDirectionPage.DiscardChanges()");
        }

        #endregion

        #region Windows Form Designer generated code

		protected override void Dispose( bool disposing )
		{
			// This releases only the designer container. The bullet boxes are disposed in TidyUp.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	
		#endregion


		#region Painting Methods
		/// <summary>
		/// Draws each header label in three steps: a fill in its back colour, text in TitleFormat,
		/// then an outline with TitleBorderPen.
		/// </summary>
		private void Title_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Trace.Write(eTraceLevel.HIGH, "Entry: ProjectDirectionPage.Title_Paint()");

			System.Windows.Forms.Label label = sender as System.Windows.Forms.Label;

			if(label != null)
			{
				using(System.Drawing.Brush fillBrush 
						  = new SolidBrush(label.BackColor))
				{
					e.Graphics.FillRectangle(new SolidBrush(label.BackColor),0,0,label.Width, label.Height);
				}

                // The text colour is derived from both the fore and back colours rather than taken
                // from ForeColor alone.
                using (Brush textBrush = new SolidBrush(CustomSettings.Colours.GetSuitableTextColour(label.ForeColor,
                    label.BackColor)))
                {
				    e.Graphics.DrawString(label.Text, label.Font, textBrush,
                        new RectangleF(0, 0, label.Width, label.Height), TitleFormat);
                }

				// The border covers the left, top and right edges and leaves the bottom edge open.
				// The -1 keeps the lines inside the label's client area.
				Point[] points = new Point[4];

				points[0] = new Point(0, label.Height-1);
				points[1] = new Point(0, 0);
				points[2] = new Point(label.Width-1, 0);
				points[3] = new Point(label.Width-1, label.Height-1);

				// DrawLines joins the four points with three segments: left edge, top edge and
				// right edge.
				e.Graphics.DrawLines(TitleBorderPen, points);
			}

			Trace.Write(eTraceLevel.HIGH, "Exit: ProjectDirectionPage.Title_Paint()");
		}
		#endregion

        /// <summary>
        /// Recolours all eight header labels and forces every box and the page itself to repaint
        /// with fresh colours.
        /// </summary>
        public void UpdateColours(object o, System.EventArgs e)
        {
            // These are the same colour choices CreateBulletBoxes uses for the labels it builds.
            Color backColour = CustomSettings.Colours.ProjectDirectionHeader;
            Color foreColour = CustomSettings.Colours.GetSuitableTextColour(CustomSettings.Colours.ProjectDirectionHeaderText, CustomSettings.Colours.ProjectDirectionHeader);

            ArrayList types = new ArrayList();
            types.Add(eBulletType.BUDGET);
			types.Add(eBulletType.DELIVERABLES);
            types.Add(eBulletType.FREE_TYPE);
			types.Add(eBulletType.ISSUES);
			types.Add(eBulletType.OBJECTIVES);
            types.Add(eBulletType.SCOPE_IN);
            types.Add(eBulletType.SCOPE_OUT);
            types.Add(eBulletType.SUCCESS_CRITERIA);
            
            Label label;
            BulletBoxControl bbc;
            foreach (eBulletType type in types)
            {
                // Every type listed here must have a header label, because the cast and the
                // property sets run without a null check.
                label = (Label)mHeaderLabels[type];
                label.BackColor = backColour;
                label.ForeColor = foreColour;
                bbc = mBulletBoxControls[type] as BulletBoxControl;
                if (bbc != null)
                {
                    // Each box gets its own ColourRefresh flag set before it is repainted.
                    bbc.ColourRefresh = true;
                    bbc.Refresh();
                }
            }
            
            // Setting the page's own flag makes the next TitleBorderPen read pick up the new
            // outline colour.
            this.ColourRefresh = true;
            this.Refresh();
        }

        public void RefreshProjectDirectionBulletsFromCache()
        {
            // While the data model is updating, the refresh is deferred until OnUpdateComplete.
            // Removing the handler before adding it keeps at most one subscription however often
            // this is called.
            if (Interface.Instance.UpdatingFlag)
            {
                // The subscription stays in place after it fires, so every later OnUpdateComplete
                // also calls this method.
                DataModel.Interface.Instance.OnUpdateComplete -= new DataModel.Interface.UpdateCompleteEvent(PDR_OnUpdateComplete);
                DataModel.Interface.Instance.OnUpdateComplete += new DataModel.Interface.UpdateCompleteEvent(PDR_OnUpdateComplete);
            }
            else
            {
                // When nothing is displayed, the pending types are kept for a later call.
                if ((mBulletsToDisplay != null) && (mBulletsToDisplay.Length > 0))
                {
                    BulletBoxControl bulletBox;
                    // Worked example: with ISSUES and BUDGET pending and ISSUES and SCOPE_IN
                    // displayed, only the ISSUES box is refilled and BUDGET is dropped.
                    foreach (eBulletType bulletType in mBulletTypesToRefresh)
                    {
                        // Pending types that are not currently displayed are dropped when the list
                        // is cleared below.
                        if (Array.IndexOf(mBulletsToDisplay, bulletType) >= 0)
                        {
                            bulletBox = mBulletBoxControls[bulletType] as BulletBoxControl;
                            if (bulletBox != null)
                            {
                                // The box is refilled from the full bullet list, filtered to this
                                // type, then laid out again and its text reset.
                                bulletBox.ClearBulletData();
                                foreach (IBulletRO bullet in ProjectBulletHelper.Bullets)
                                {
                                    if (bullet.Type == bulletType)
                                    {
                                        bulletBox.AddBulletData(bullet);
                                    }
                                }
                                bulletBox.CreateLayout();
                                // SetAllBulletText is called after CreateLayout, once the refilled
                                // box has been laid out.
                                bulletBox.SetAllBulletText();
                            }
                        }
                    }
                    mBulletTypesToRefresh.Clear();
                }
            }
        }

        private void PDR_OnUpdateComplete()
        {
            // Runs the deferred refresh once the data model update has finished.
            RefreshProjectDirectionBulletsFromCache();
        }

        #region ITextPasteTarget Members

        public string SelectedText
        {
            get
            {
                BulletBoxControl bbc = this.CurrentBulletBox();
                if (bbc != null)
                {
                    return bbc.SelectedText;
                }
                // Empty when no box has focus.
                return "";
            }
        }

        public void InsertText(string xiText)
        {
            BulletBoxControl bbc = this.CurrentBulletBox();
            if(bbc != null)
            {
                // When no box has focus, the inserted text is ignored.
                bbc.InsertText(xiText);
            }
        }

        public void DeleteSelectedText()
        {
            BulletBoxControl bbc = this.CurrentBulletBox();
            if (bbc != null)
            {
                // When no box has focus, nothing is deleted.
                bbc.DeleteSelectedText();
            }
        }

        #endregion

        private void mBackPanel_Click(object sender, System.EventArgs e)
        {
            // Focus moves to the panel when empty space is clicked.
            mBackPanel.Focus();
        }
	}

}
