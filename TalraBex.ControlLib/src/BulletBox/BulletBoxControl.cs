using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using TalraBex.Common;
using TalraBex.ConfigLibrary;
using TalraBex.Controller;
using TalraBex.ControlLib.Events;
using TalraBex.DataModel;
using TalraBex.DataModel.Collections;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.Language;
using TalraBex.ResizeLib;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.BulletBox
{
	/// <summary>
	/// A box of bullets of one type: an optional title above one BulletControl per bullet, in sort
	/// order, or a placeholder bullet when there are none. The box turns the requests of its bullet
	/// controls (split, merge, swap, indent, move between bullets) into its own events, which the
	/// hosting control turns into changes of the data model. With DisplayRenderingPanel set, the
	/// bullets are shown painted until the box is clicked or entered, and then become editable.
	/// </summary>
	public class BulletBoxControl : System.Windows.Forms.UserControl
	{
		#region Delegates and Events *****************************************

		public delegate void NewBullet(object sender, NewBulletEventArgs e);
		public delegate void MergeBullet(object sender, MergeBulletEventArgs e);
		public delegate void SwapBullet(object sender, BulletMovedEventArgs e);
		public delegate void BulletTextChanged(object sender, BulletTextChangedEventArgs e);
		public delegate void DeleteBullet(object sender, BulletDeleteEventArgs e);
		public delegate void FormatBullet(object sender, BulletFormatChangedEventArgs e);
		public delegate void BulletIndentChanged(object sender, BulletIndentChangedEventArgs e);
		public delegate void BulletBrilanixClicked(object sender, BulletBrilanixClickedEventArgs e);

		/// <summary>A bullet asks to be split at the caret, or the placeholder asks for a first bullet.</summary>
		public event NewBullet OnNewBullet;
		/// <summary>Two neighbouring bullets are to become one.</summary>
		public event MergeBullet OnMergeBullet;
		/// <summary>A bullet changes place with its neighbour.</summary>
		public event SwapBullet OnSwapBullet;
		/// <summary>The edited text of a bullet is committed.</summary>
		public event BulletTextChanged OnBulletTextChanged;
		/// <summary>An empty bullet with no neighbour to merge with is to be deleted.</summary>
		public event DeleteBullet OnDeleteEmptyBullet;
		/// <summary>A bullet is clicked while the format painter is active.</summary>
		public event FormatBullet OnFormatBullet;
		/// <summary>A bullet's indent level changes.</summary>
		public event BulletIndentChanged OnBulletIndentChanged;
		/// <summary>The brilanix of a bullet is clicked.</summary>
		public event BulletBrilanixClicked OnBulletBrilanixClicked;
		/// <summary>The text box of a bullet is right clicked.</summary>
		public event EventHandler OnBulletControlRightClicked;
		/// <summary>A bullet starts a change that updates several parts of the screen.</summary>
		public event EventHandler MultipleUIUpdateStart;
		/// <summary>A bullet ends a change that updates several parts of the screen.</summary>
		public event EventHandler MultipleUIUpdateEnd;

		/// <summary>
		/// Raised by any bullet box just before it takes the focus from outside itself.
		/// </summary>
		public static event EventHandler AboutToFocus;

		#endregion

		#region Constants and Members ****************************************

		/// <summary>Indent levels run from 0 to this level.</summary>
		public const int MaxIndentLevel = 5;

		private const float cIndentSize = 15.0f;
		private const float cGraphicSize = 12.0f;

		protected ArrayList mBulletData = new ArrayList();
		protected ArrayList mBulletControls = new ArrayList();
		protected BulletControl mPlaceholder;
		protected Panel mRenderingPanel;
		protected Label mTitle;

		protected bool mIgnoreEvents = false;
		protected bool mAllowMultipleBullets = true;
		protected bool mInEditMode = false;

		private eBulletType mBulletType;
		private bool mAllowIndentedBullets = true;
		private bool mShowBrilanixs = false;
		private float mBrilanixSize = 15.0f;
		private bool mShowTitle = false;
		private string mTitleText = String.Empty;
		private Font mTitleFont;
		private Font mOverrideFont;
		private Color mOverrideFontColour = Color.Empty;
		private Color mEditModeBackColour = Color.Empty;
		private Color mNonEditModeBackColour = Color.Empty;
		private Color mBorderColour = Color.Empty;
		private bool mShowBorder = false;
		private bool mDisplayRenderingPanel = false;
		private bool mColourRefresh = false;
		private eBulletDisplayType mBulletDisplayType = eBulletDisplayType.Normal;
		private BulletControl mSelectedControl;
		private bool mLayingOut = false;

		#endregion

		#region Constructor **************************************************

		public BulletBoxControl()
		{
			Trace.Write(eTraceLevel.Entry, "Entry: BulletBoxControl.BulletBoxControl()");

			mTitle = new Label();
			mTitle.Dock = DockStyle.Top;
			mTitle.Visible = false;
			mTitle.AutoSize = false;
			mTitle.TextAlign = ContentAlignment.MiddleLeft;

			mRenderingPanel = new Panel();
			mRenderingPanel.Visible = false;
			mRenderingPanel.Paint += new PaintEventHandler(RenderingPanel_Paint);
			mRenderingPanel.MouseUp += new MouseEventHandler(RenderingPanel_MouseUp);

			Controls.Add(mRenderingPanel);
			Controls.Add(mTitle);

			AutoScroll = true;
			Paint += new PaintEventHandler(BulletBoxControl_Paint);

			Trace.Write(eTraceLevel.Exit, "Exit: BulletBoxControl.BulletBoxControl()");
		}

		#endregion

		#region Properties ***************************************************

		/// <summary>The type of the bullets in this box.</summary>
		public eBulletType BulletType
		{
			get { return mBulletType; }
			set { mBulletType = value; }
		}

		/// <summary>Whether the bullets of this box may be indented.</summary>
		public bool AllowIndentedBullets
		{
			get { return mAllowIndentedBullets; }
			set { mAllowIndentedBullets = value; }
		}

		/// <summary>Whether the box holds more than one bullet.</summary>
		public bool AllowMultipleBullets
		{
			get { return mAllowMultipleBullets; }
			set { mAllowMultipleBullets = value; }
		}

		/// <summary>Whether the bullets show their brilanix.</summary>
		public bool ShowBrilanixs
		{
			get { return mShowBrilanixs; }
			set { mShowBrilanixs = value; }
		}

		/// <summary>The unscaled size of the brilanixs.</summary>
		public float BrilanixSize
		{
			get { return mBrilanixSize; }
			set { mBrilanixSize = value; }
		}

		/// <summary>Whether the title is shown above the bullets.</summary>
		public bool ShowTitle
		{
			get { return mShowTitle; }
			set { mShowTitle = value; }
		}

		/// <summary>The text of the title.</summary>
		public string TitleText
		{
			get { return mTitleText; }
			set { mTitleText = value; }
		}

		/// <summary>The font of the title; the box's font when null.</summary>
		public Font TitleFont
		{
			get { return mTitleFont; }
			set { mTitleFont = value; }
		}

		/// <summary>A font used for every bullet instead of the bullets' own fonts, when set.</summary>
		public Font OverrideFont
		{
			get { return mOverrideFont; }
			set { mOverrideFont = value; }
		}

		/// <summary>A colour used for every bullet's text instead of the bullets' own colours, when set.</summary>
		public Color OverrideFontColour
		{
			get { return mOverrideFontColour; }
			set { mOverrideFontColour = value; }
		}

		/// <summary>The back colour while the bullets are being edited.</summary>
		public Color EditModeBackColour
		{
			get { return mEditModeBackColour; }
			set
			{
				mEditModeBackColour = value;
				if (mInEditMode || !mDisplayRenderingPanel)
				{
					ApplyBackColour(value);
				}
			}
		}

		/// <summary>The back colour while the bullets are shown painted.</summary>
		public Color NonEditModeBackColour
		{
			get { return mNonEditModeBackColour; }
			set
			{
				mNonEditModeBackColour = value;
				if (!mInEditMode && mDisplayRenderingPanel)
				{
					ApplyBackColour(value);
				}
			}
		}

		/// <summary>The colour of the border drawn round the box when ShowBorder is set.</summary>
		public Color BorderColour
		{
			get { return mBorderColour; }
			set { mBorderColour = value; }
		}

		/// <summary>Whether a border is drawn round the box.</summary>
		public bool ShowBorder
		{
			get { return mShowBorder; }
			set { mShowBorder = value; Invalidate(); }
		}

		/// <summary>Whether the bullets are shown painted until the box is entered.</summary>
		public bool DisplayRenderingPanel
		{
			get { return mDisplayRenderingPanel; }
			set
			{
				mDisplayRenderingPanel = value;
				ShowRenderingPanel(value && !mInEditMode);
			}
		}

		/// <summary>Set to have the next paint take the colours again.</summary>
		public bool ColourRefresh
		{
			get { return mColourRefresh; }
			set { mColourRefresh = value; }
		}

		/// <summary>How the bullets are laid out and bordered.</summary>
		public eBulletDisplayType BulletDisplayType
		{
			get { return mBulletDisplayType; }
			set { mBulletDisplayType = value; }
		}

		/// <summary>Set while the layout is rebuilt by the hosting control, so bullet events are not passed on.</summary>
		public bool IgnoreEvents
		{
			get { return mIgnoreEvents; }
			set { mIgnoreEvents = value; }
		}

		/// <summary>Whether the bullets are being edited.</summary>
		public bool InEditMode
		{
			get { return mInEditMode; }
		}

		/// <summary>The number of bullets in the box.</summary>
		public int Count
		{
			get { return mBulletData.Count; }
		}

		/// <summary>The bullet controls of the box, in sort order, without the placeholder.</summary>
		public BulletControl[] BulletControls
		{
			get { return (BulletControl[])mBulletControls.ToArray(typeof(BulletControl)); }
		}

		/// <summary>The text of the selected bullet control; setting it replaces the selection.</summary>
		public string SelectedText
		{
			get
			{
				BulletControl lControl = SelectedControl();
				return lControl != null ? lControl.SelectedText : "";
			}
			set
			{
				BulletControl lControl = SelectedControl();
				if (lControl != null)
				{
					lControl.SelectedText = value;
				}
			}
		}

		/// <summary>The texts of all bullets, one a line, each indented by a tab a level.</summary>
		public string BulletsAsTextString
		{
			get
			{
				System.Text.StringBuilder lText = new System.Text.StringBuilder();
				for (int i = 0; i < mBulletData.Count; i++)
				{
					IBulletRO lBullet = (IBulletRO)mBulletData[i];
					if (i > 0)
					{
						lText.Append(Environment.NewLine);
					}
					lText.Append(new string('\t', Math.Max(0, lBullet.IndentLevel)));
					lText.Append(TextOf(i));
				}
				return lText.ToString();
			}
		}

		#endregion

		#region Bullet data **************************************************

		/// <summary>Removes all bullets from the box; CreateLayout shows the change.</summary>
		public void ClearBulletData()
		{
			Trace.Write(eTraceLevel.Entry, "Entry: BulletBoxControl.ClearBulletData()");
			mBulletData.Clear();
		}

		/// <summary>Adds a bullet to the box; CreateLayout shows the change.</summary>
		public void AddBulletData(IBulletRO xiBullet)
		{
			Trace.Write(eTraceLevel.Entry, "Entry: BulletBoxControl.AddBulletData()");
			if (xiBullet != null)
			{
				mBulletData.Add(xiBullet);
			}
		}

		/// <summary>The bullet at the index in sort order, or null.</summary>
		public IBulletRO GetBullet(int xiIndex)
		{
			if (xiIndex >= 0 && xiIndex < mBulletData.Count)
			{
				return (IBulletRO)mBulletData[xiIndex];
			}
			return null;
		}

		/// <summary>All bullets of the box, or null when there are none.</summary>
		public IBulletCollectionRO GetAllBullets()
		{
			if (mBulletData.Count == 0)
			{
				return null;
			}
			BulletCollection lBullets = new BulletCollection();
			foreach (IBulletRO lBullet in mBulletData)
			{
				lBullets.Add(lBullet);
			}
			return lBullets;
		}

		/// <summary>The bullet of the selected bullet control, or null.</summary>
		public IBulletRO GetSelectedBullet()
		{
			BulletControl lControl = SelectedControl();
			return lControl != null ? lControl.Bullet : null;
		}

		/// <summary>The index of the selected bullet control, or -1.</summary>
		public int GetSelectedIndex()
		{
			return mBulletControls.IndexOf(SelectedControl());
		}

		#endregion

		#region Layout *******************************************************

		/// <summary>
		/// Builds the bullet controls for the bullets, in sort order, reusing the controls there
		/// are; with no bullets a placeholder bullet is shown.
		/// </summary>
		public virtual void CreateLayout()
		{
			Trace.Write(eTraceLevel.Entry, "Entry: BulletBoxControl.CreateLayout()");

			mLayingOut = true;
			SuspendLayout();
			try
			{
				SortBulletData();
				float lIndentSize = ResizeManager.GetSize(new SizeF(cIndentSize, cIndentSize)).Width;
				float lGraphicSize = ResizeManager.GetSize(new SizeF(cGraphicSize, cGraphicSize)).Width;

				for (int i = 0; i < mBulletData.Count; i++)
				{
					IBulletRO lBullet = (IBulletRO)mBulletData[i];
					if (i < mBulletControls.Count)
					{
						RefreshBulletControl((BulletControl)mBulletControls[i], lBullet, lIndentSize, lGraphicSize, mShowBrilanixs, mBrilanixSize);
					}
					else
					{
						BulletControl lControl = CreateBulletControl(lBullet, lIndentSize, lGraphicSize, mShowBrilanixs, mBrilanixSize);
						RegisterBulletControlEvents(lControl);
						mBulletControls.Add(lControl);
						Controls.Add(lControl);
					}
				}
				while (mBulletControls.Count > mBulletData.Count)
				{
					RemoveBulletControl((BulletControl)mBulletControls[mBulletControls.Count - 1]);
				}

				if (mBulletData.Count == 0)
				{
					if (mPlaceholder == null)
					{
						mPlaceholder = new BulletControl(true, lIndentSize, lGraphicSize, false, mBrilanixSize);
						mPlaceholder.Width = ClientSize.Width;
						ApplySettings(mPlaceholder);
						mPlaceholder.KeyDown += new KeyEventHandler(Placeholder_KeyDown);
						mPlaceholder.EditBoxRightClicked += new EventHandler(BulletControl_EditBoxRightClicked);
						Controls.Add(mPlaceholder);
					}
					mPlaceholder.DetermineLayout(true);
				}
				else if (mPlaceholder != null)
				{
					Controls.Remove(mPlaceholder);
					mPlaceholder.Dispose();
					mPlaceholder = null;
				}

				SetUpTitle();
				MakeTitleVisible();
				PositionBulletControls();
				ShowRenderingPanel(mDisplayRenderingPanel && !mInEditMode);
			}
			finally
			{
				ResumeLayout();
				mLayingOut = false;
			}

			Trace.Write(eTraceLevel.Exit, "Exit: BulletBoxControl.CreateLayout()");
		}

		/// <summary>
		/// Makes a bullet control for a bullet.
		/// </summary>
		protected virtual BulletControl CreateBulletControl(IBulletRO xiBullet, float xiIndentSize, float xiGraphicSize, bool xiShowBrilanix, float xiBrilanixSize)
		{
			BulletControl lControl = new BulletControl(false, xiIndentSize, xiGraphicSize, xiShowBrilanix, xiBrilanixSize);
			lControl.Bullet = xiBullet;
			lControl.Width = ClientSize.Width;
			ApplySettings(lControl);
			lControl.DetermineLayout(true);
			lControl.SetBulletText(false);
			return lControl;
		}

		/// <summary>
		/// Points an existing bullet control at a bullet and lays it out again.
		/// </summary>
		protected virtual void RefreshBulletControl(BulletControl xiBulletControl, IBulletRO xiBullet, float xiIndentSize, float xiGraphicSize, bool xiShowBrilanix, float xiBrilanixSize)
		{
			xiBulletControl.Bullet = xiBullet;
			xiBulletControl.IndentSize = xiIndentSize;
			xiBulletControl.GraphicSize = xiGraphicSize;
			xiBulletControl.ShowBrilanix = xiShowBrilanix;
			xiBulletControl.BrilanixSize = xiBrilanixSize;
			xiBulletControl.MaxHeight = 150;
			xiBulletControl.Width = ClientSize.Width;
			ApplySettings(xiBulletControl);
			xiBulletControl.DetermineLayout(false);
			xiBulletControl.SetBulletText(false);
		}

		/// <summary>
		/// Listens to the requests of a bullet control.
		/// </summary>
		protected virtual void RegisterBulletControlEvents(BulletControl xiControl)
		{
			xiControl.OnRequestNextBullet += new BulletControl.RequestNextBullet(BulletControl_OnRequestNextBullet);
			xiControl.OnRequestPreviousBullet += new BulletControl.RequestPreviousBullet(BulletControl_OnRequestPreviousBullet);
			xiControl.OnRequestMergeNext += new BulletControl.RequestMergeNext(BulletControl_OnRequestMergeNext);
			xiControl.OnRequestMergePrevious += new BulletControl.RequestMergePrevious(BulletControl_OnRequestMergePrevious);
			xiControl.OnRequestNewBullet += new BulletControl.RequestNewBullet(BulletControl_OnRequestNewBullet);
			xiControl.OnBulletTextChanged += new BulletControl.BulletTextChanged(BulletControl_OnBulletTextChanged);
			xiControl.OnBrilanixClicked += new BulletControl.BrilanixClicked(BulletControl_OnBrilanixClicked);
			xiControl.OnBulletMoveUp += new BulletControl.BulletMovement(BulletControl_OnBulletMoveUp);
			xiControl.OnBulletMoveDown += new BulletControl.BulletMovement(BulletControl_OnBulletMoveDown);
			xiControl.OnBulletMoveLeft += new BulletControl.BulletMovement(BulletControl_OnBulletMoveLeft);
			xiControl.OnBulletMoveRight += new BulletControl.BulletMovement(BulletControl_OnBulletMoveRight);
			xiControl.OnBulletGotFocus += new BulletControl.BulletGotFocus(BulletControl_OnBulletGotFocus);
			xiControl.OnRequestMoveIntoView += new BulletControl.RequestMoveIntoView(BulletControl_OnRequestMoveIntoView);
			xiControl.EditBoxRightClicked += new EventHandler(BulletControl_EditBoxRightClicked);
			xiControl.MultipleUIUpdateStart += new EventHandler(BulletControl_MultipleUIUpdateStart);
			xiControl.MultipleUIUpdateEnd += new EventHandler(BulletControl_MultipleUIUpdateEnd);
			xiControl.LeaveBulletBoxRequested += new EventHandler(BulletControl_LeaveBulletBoxRequested);
			xiControl.SizeChanged += new EventHandler(BulletControl_SizeChanged);
		}

		/// <summary>Removes and disposes every bullet control, the placeholder too.</summary>
		public void ClearBulletControls()
		{
			Trace.Write(eTraceLevel.Entry, "Entry: BulletBoxControl.ClearBulletControls()");
			while (mBulletControls.Count > 0)
			{
				RemoveBulletControl((BulletControl)mBulletControls[mBulletControls.Count - 1]);
			}
			if (mPlaceholder != null)
			{
				Controls.Remove(mPlaceholder);
				mPlaceholder.Dispose();
				mPlaceholder = null;
			}
		}

		/// <summary>Shows the bullets' current texts again and lays them out.</summary>
		public void RefreshBullets()
		{
			foreach (BulletControl lControl in mBulletControls)
			{
				lControl.SetBulletText(false);
				lControl.DetermineLayout(false);
			}
			PositionBulletControls();
			Invalidate(true);
		}

		/// <summary>Puts every bullet's stored text back into its control.</summary>
		public void SetAllBulletText()
		{
			foreach (BulletControl lControl in mBulletControls)
			{
				lControl.SetBulletText(true);
			}
		}

		/// <summary>Takes the project font again for every bullet.</summary>
		public void UpdateFontsFromProjectFont()
		{
			foreach (BulletControl lControl in mBulletControls)
			{
				lControl.SetDefaultFont();
				lControl.DetermineLayout(false);
			}
			PositionBulletControls();
		}

		/// <summary>Applies the title text and font to the title.</summary>
		public void SetUpTitle()
		{
			mTitle.Text = mTitleText;
			mTitle.Font = mTitleFont != null ? ResizeManager.GetFont(mTitleFont) : Font;
			mTitle.Height = mTitle.PreferredHeight;
		}

		/// <summary>Shows the title when ShowTitle is set and hides it otherwise.</summary>
		public void MakeTitleVisible()
		{
			mTitle.Visible = mShowTitle;
			PositionBulletControls();
		}

		/// <summary>Colours the box and its bullets.</summary>
		public void ColourBulletBoxControl(Color xiColour)
		{
			ApplyBackColour(xiColour);
		}

		/// <summary>The height of the title and all bullets.</summary>
		public int TotalBulletHeight()
		{
			int lHeight = mTitle.Visible ? mTitle.Height : 0;
			foreach (BulletControl lControl in mBulletControls)
			{
				lHeight += lControl.Height;
			}
			if (mPlaceholder != null)
			{
				lHeight += mPlaceholder.Height;
			}
			return lHeight;
		}

		/// <summary>Scrolls the box so that the control, one of its bullets, is in view.</summary>
		public void MovePanel(Control xiControl)
		{
			if (xiControl != null && Controls.Contains(xiControl))
			{
				ScrollControlIntoView(xiControl);
			}
		}

		/// <summary>Has the rendering panel report its mouse moves to the handler.</summary>
		public void AttachMouseMoveHandlerToRenderingPanel(MouseEventHandler xiHandler)
		{
			mRenderingPanel.MouseMove += xiHandler;
		}

		private void PositionBulletControls()
		{
			int lTop = (mTitle.Visible ? mTitle.Height : 0) + AutoScrollPosition.Y;
			int lWidth = ClientSize.Width;
			foreach (BulletControl lControl in mBulletControls)
			{
				lControl.SetBounds(0, lTop, lWidth, lControl.Height);
				lTop += lControl.Height;
			}
			if (mPlaceholder != null)
			{
				mPlaceholder.SetBounds(0, lTop, lWidth, mPlaceholder.Height);
			}
			if (mRenderingPanel.Visible)
			{
				mRenderingPanel.SetBounds(0, 0, ClientSize.Width, ClientSize.Height);
			}
		}

		private void ApplySettings(BulletControl xiControl)
		{
			xiControl.OverrideFont = mOverrideFont;
			xiControl.OverrideColour = mOverrideFontColour;
			xiControl.BulletDisplayType = mBulletDisplayType;
			xiControl.BackColor = BackColor;
		}

		private void ApplyBackColour(Color xiColour)
		{
			if (xiColour.ToArgb() != Color.Empty.ToArgb())
			{
				BackColor = xiColour;
				mRenderingPanel.BackColor = xiColour;
				mTitle.BackColor = xiColour;
			}
		}

		private void RemoveBulletControl(BulletControl xiControl)
		{
			if (mSelectedControl == xiControl)
			{
				mSelectedControl = null;
			}
			mBulletControls.Remove(xiControl);
			Controls.Remove(xiControl);
			xiControl.Dispose();
		}

		private void SortBulletData()
		{
			// A stable insertion sort, so bullets with the same sort order keep the order they were added in.
			for (int i = 1; i < mBulletData.Count; i++)
			{
				object lBullet = mBulletData[i];
				int j = i - 1;
				while (j >= 0 && ((IBulletRO)mBulletData[j]).SortOrder > ((IBulletRO)lBullet).SortOrder)
				{
					mBulletData[j + 1] = mBulletData[j];
					j--;
				}
				mBulletData[j + 1] = lBullet;
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			if (!mLayingOut)
			{
				foreach (BulletControl lControl in mBulletControls)
				{
					lControl.Width = ClientSize.Width;
					lControl.DetermineLayout(false);
				}
				PositionBulletControls();
			}
		}

		#endregion

		#region Selection and cursor *****************************************

		/// <summary>
		/// Gets the sort order of the selected bullet and the caret position within it; both
		/// are -1 when no bullet is selected.
		/// </summary>
		public void GetCursorPosition(out int xiBullet, out int xiPosition)
		{
			xiBullet = -1;
			xiPosition = -1;
			BulletControl lControl = SelectedControl();
			if (lControl != null && lControl.Bullet != null)
			{
				xiBullet = lControl.Bullet.SortOrder;
				xiPosition = lControl.GetCursorPosition();
			}
		}

		/// <summary>
		/// Puts the caret into the bullet with the sort order, at the position.
		/// </summary>
		public void SetCursorPosition(int xiBullet, int xiPosition)
		{
			SetCursorPosition(xiBullet, xiPosition, false);
		}

		/// <summary>
		/// Puts the caret into the bullet with the sort order (or, when no bullet has it, the
		/// bullet at that index, the last one past the end), at the position; a negative sort
		/// order, as GetCursorPosition gives with no bullet selected, selects none. With xiRelayout
		/// the bullets' texts are shown again first, since the caller has just changed them.
		/// </summary>
		public void SetCursorPosition(int xiBullet, int xiPosition, bool xiRelayout)
		{
			Trace.Write(eTraceLevel.Entry, "Entry: BulletBoxControl.SetCursorPosition()");

			if (xiRelayout)
			{
				RefreshBullets();
			}
			int lIndex = IndexOfSortOrder(xiBullet);
			if (lIndex >= 0)
			{
				BulletControl lControl = (BulletControl)mBulletControls[lIndex];
				mSelectedControl = lControl;
				RaiseAboutToFocus();
				lControl.SetFocus(xiPosition);
			}

			Trace.Write(eTraceLevel.Exit, "Exit: BulletBoxControl.SetCursorPosition()");
		}

		/// <summary>
		/// Starts editing at a point in the box: the bullet under the point gets the caret.
		/// </summary>
		public void EnterEditMode(int xiX, int xiY)
		{
			Trace.Write(eTraceLevel.Entry, "Entry: BulletBoxControl.EnterEditMode()");

			RaiseAboutToFocus();
			SetEditMode(true);
			Point lPoint = new Point(xiX, xiY);
			foreach (BulletControl lControl in mBulletControls)
			{
				if (lControl.Bounds.Contains(lPoint))
				{
					mSelectedControl = lControl;
					lControl.SetFocusEnd();
					return;
				}
			}
			if (mBulletControls.Count > 0)
			{
				mSelectedControl = (BulletControl)mBulletControls[mBulletControls.Count - 1];
				mSelectedControl.SetFocusEnd();
			}
			else if (mPlaceholder != null)
			{
				mPlaceholder.Focus();
			}
		}

		/// <summary>
		/// Tells the listeners, before a box takes the focus from outside itself, so that the
		/// control holding it lets it go first.
		/// </summary>
		private void RaiseAboutToFocus()
		{
			if (AboutToFocus != null && !ContainsFocus)
			{
				AboutToFocus(this, EventArgs.Empty);
			}
		}

		/// <summary>The cursor to show at a point on the screen: text over a bullet, standard elsewhere.</summary>
		public eCursorType CursorTypeFromScreenPosition(Point xiPosition)
		{
			Point lPoint = PointToClient(xiPosition);
			foreach (BulletControl lControl in mBulletControls)
			{
				if (lControl.Bounds.Contains(lPoint))
				{
					return eCursorType.Text;
				}
			}
			return eCursorType.Standard;
		}

		/// <summary>Replaces the selected text of the selected bullet.</summary>
		public void InsertText(string xiText)
		{
			BulletControl lControl = SelectedControl();
			if (lControl != null)
			{
				lControl.SelectedText = xiText;
			}
		}

		/// <summary>Deletes the selected text of the selected bullet.</summary>
		public void DeleteSelectedText()
		{
			InsertText("");
		}

		/// <summary>The text of every bullet, each identified by its bullet control.</summary>
		public EditableText[] GetText()
		{
			EditableText[] lTexts = new EditableText[mBulletControls.Count];
			for (int i = 0; i < mBulletControls.Count; i++)
			{
				BulletControl lControl = (BulletControl)mBulletControls[i];
				lTexts[i] = new EditableText(lControl.BulletText, lControl);
			}
			return lTexts;
		}

		/// <summary>
		/// The selected bullet and the sort order it takes for the move: the first, the
		/// previous, the next or the last bullet's. The sort order is Int32.MinValue when it
		/// cannot move that way.
		/// </summary>
		public IBulletRO SortOrderMove(eMoveItem xiMove, out int xiNewSortOrder)
		{
			xiNewSortOrder = Int32.MinValue;
			int lIndex = mBulletControls.IndexOf(SelectedControl());
			if (lIndex < 0 || lIndex >= mBulletData.Count)
			{
				return null;
			}
			int lTarget = lIndex;
			switch (xiMove)
			{
				case eMoveItem.kToTop:
					lTarget = 0;
					break;
				case eMoveItem.kPromote:
					lTarget = lIndex - 1;
					break;
				case eMoveItem.kDemote:
					lTarget = lIndex + 1;
					break;
				case eMoveItem.kToBottom:
					lTarget = mBulletData.Count - 1;
					break;
			}
			if (lTarget != lIndex && lTarget >= 0 && lTarget < mBulletData.Count)
			{
				xiNewSortOrder = ((IBulletRO)mBulletData[lTarget]).SortOrder;
			}
			return (IBulletRO)mBulletData[lIndex];
		}

		/// <summary>
		/// Indents or outdents the selected bullet by one level.
		/// </summary>
		public void ChangeItemIndent(eChangeIndent xiIndent)
		{
			int lIndex = mBulletControls.IndexOf(SelectedControl());
			if (lIndex >= 0)
			{
				ChangeIndent(lIndex, xiIndent);
			}
		}

		/// <summary>
		/// The selected bullet control: the one holding the focus, else the one that last had it.
		/// </summary>
		protected BulletControl SelectedControl()
		{
			foreach (BulletControl lControl in mBulletControls)
			{
				if (lControl.ContainsFocus)
				{
					mSelectedControl = lControl;
					break;
				}
			}
			return mSelectedControl;
		}

		private int IndexOfSortOrder(int xiSortOrder)
		{
			for (int i = 0; i < mBulletControls.Count; i++)
			{
				IBulletRO lBullet = ((BulletControl)mBulletControls[i]).Bullet;
				if (lBullet != null && lBullet.SortOrder == xiSortOrder)
				{
					return i;
				}
			}
			if (mBulletControls.Count == 0 || xiSortOrder < 0)
			{
				return -1;
			}
			return Math.Min(xiSortOrder, mBulletControls.Count - 1);
		}

		#endregion

		#region Rules for bullet requests ************************************

		/// <summary>
		/// The indent level that an indent or outdent gives a bullet at the level: one more or one
		/// less, within 0 and MaxIndentLevel.
		/// </summary>
		public static int NewIndentLevel(int xiIndentLevel, eChangeIndent xiIndent)
		{
			int lLevel = xiIndentLevel;
			if (xiIndent == eChangeIndent.Indent && lLevel < MaxIndentLevel)
			{
				lLevel++;
			}
			else if (xiIndent == eChangeIndent.Outdent && lLevel > 0)
			{
				lLevel--;
			}
			return lLevel;
		}

		/// <summary>
		/// Changes the indent of the bullet at the index, telling the listeners when the level moves.
		/// </summary>
		protected void ChangeIndent(int xiIndex, eChangeIndent xiIndent)
		{
			IBulletRO lBullet = GetBullet(xiIndex);
			if (lBullet != null)
			{
				int lLevel = NewIndentLevel(lBullet.IndentLevel, xiIndent);
				if (lLevel != lBullet.IndentLevel && OnBulletIndentChanged != null)
				{
					OnBulletIndentChanged(this, new BulletIndentChangedEventArgs(lBullet, lLevel));
				}
			}
		}

		/// <summary>
		/// Fills a merge asked for by the bullet at the index with its previous bullet: the
		/// previous bullet keeps its text and takes this one's after it; this one is deleted.
		/// False when there is no previous bullet.
		/// </summary>
		protected bool PrepareMergePrevious(int xiIndex, MergeBulletEventArgs xiArgs)
		{
			if (xiIndex <= 0 || xiIndex >= mBulletData.Count)
			{
				return false;
			}
			xiArgs.BulletToDelete = (IBulletRO)mBulletData[xiIndex];
			if (xiArgs.TextToAppend == null)
			{
				xiArgs.TextToAppend = TextOf(xiIndex);
			}
			xiArgs.BulletToAppend = (IBulletRO)mBulletData[xiIndex - 1];
			xiArgs.CurrentBulletText = TextOf(xiIndex - 1);
			return true;
		}

		/// <summary>
		/// Fills a merge asked for by the bullet at the index with its next bullet: this bullet
		/// keeps its text and takes the next one's after it; the next one is deleted. False when
		/// there is no next bullet.
		/// </summary>
		protected bool PrepareMergeNext(int xiIndex, MergeBulletEventArgs xiArgs)
		{
			if (xiIndex < 0 || xiIndex + 1 >= mBulletData.Count)
			{
				return false;
			}
			xiArgs.BulletToAppend = (IBulletRO)mBulletData[xiIndex];
			if (xiArgs.CurrentBulletText == null)
			{
				xiArgs.CurrentBulletText = TextOf(xiIndex);
			}
			xiArgs.BulletToDelete = (IBulletRO)mBulletData[xiIndex + 1];
			xiArgs.TextToAppend = TextOf(xiIndex + 1);
			return true;
		}

		/// <summary>
		/// The text of the bullet at the index as shown, edits included.
		/// </summary>
		protected string TextOf(int xiIndex)
		{
			if (xiIndex < mBulletControls.Count)
			{
				string lText = ((BulletControl)mBulletControls[xiIndex]).BulletText;
				if (lText != null)
				{
					return lText;
				}
			}
			IBulletRO lBullet = GetBullet(xiIndex);
			return (lBullet != null && lBullet.Text != null) ? lBullet.Text : "";
		}

		/// <summary>
		/// Asks the listeners for a first bullet in the empty box.
		/// </summary>
		public void CreateFirstBullet()
		{
			Trace.Write(eTraceLevel.Entry, "Entry: BulletBoxControl.CreateFirstBullet()");
			if (!mIgnoreEvents && OnNewBullet != null)
			{
				NewBulletEventArgs lArgs = new NewBulletEventArgs();
				lArgs.BulletRequestingNew = null;
				lArgs.CurrentBulletText = "";
				lArgs.CursorPosition = 0;
				OnNewBullet(this, lArgs);
			}
		}

		#endregion

		#region Bullet control handlers **************************************

		protected virtual void BulletControl_OnRequestNextBullet(object sender, EventArgs e)
		{
			int lIndex = mBulletControls.IndexOf(sender);
			if (lIndex >= 0 && lIndex + 1 < mBulletControls.Count)
			{
				mSelectedControl = (BulletControl)mBulletControls[lIndex + 1];
				mSelectedControl.SetFocusBeginning();
			}
		}

		protected virtual void BulletControl_OnRequestPreviousBullet(object sender, EventArgs e)
		{
			int lIndex = mBulletControls.IndexOf(sender);
			if (lIndex > 0)
			{
				mSelectedControl = (BulletControl)mBulletControls[lIndex - 1];
				mSelectedControl.SetFocusEnd();
			}
		}

		protected virtual void BulletControl_OnRequestNewBullet(object sender, NewBulletEventArgs e)
		{
			if (!mIgnoreEvents && OnNewBullet != null)
			{
				OnNewBullet(this, e);
			}
		}

		protected virtual void BulletControl_OnRequestMergePrevious(object sender, MergeBulletEventArgs e)
		{
			int lIndex = mBulletControls.IndexOf(sender);
			if (PrepareMergePrevious(lIndex, e))
			{
				if (!mIgnoreEvents && OnMergeBullet != null)
				{
					OnMergeBullet(this, e);
				}
			}
			else
			{
				DeleteIfEmpty(lIndex);
			}
		}

		protected virtual void BulletControl_OnRequestMergeNext(object sender, MergeBulletEventArgs e)
		{
			int lIndex = mBulletControls.IndexOf(sender);
			if (PrepareMergeNext(lIndex, e))
			{
				if (!mIgnoreEvents && OnMergeBullet != null)
				{
					OnMergeBullet(this, e);
				}
			}
			else
			{
				DeleteIfEmpty(lIndex);
			}
		}

		private void DeleteIfEmpty(int xiIndex)
		{
			IBulletRO lBullet = GetBullet(xiIndex);
			if (lBullet != null && TextOf(xiIndex).Length == 0 && !mIgnoreEvents && OnDeleteEmptyBullet != null)
			{
				OnDeleteEmptyBullet(this, new BulletDeleteEventArgs(lBullet));
			}
		}

		protected virtual void BulletControl_OnBulletTextChanged(object sender, BulletTextChangedEventArgs e)
		{
			if (!mIgnoreEvents && OnBulletTextChanged != null)
			{
				OnBulletTextChanged(this, e);
			}
		}

		private void BulletControl_OnBrilanixClicked(object sender, EventArgs e)
		{
			BulletControl lControl = sender as BulletControl;
			if (lControl != null && !mIgnoreEvents && OnBulletBrilanixClicked != null)
			{
				OnBulletBrilanixClicked(this, new BulletBrilanixClickedEventArgs(lControl.Bullet));
			}
		}

		private void BulletControl_OnBulletMoveUp(object sender, EventArgs e)
		{
			SwapWithNeighbour(mBulletControls.IndexOf(sender), -1);
		}

		private void BulletControl_OnBulletMoveDown(object sender, EventArgs e)
		{
			SwapWithNeighbour(mBulletControls.IndexOf(sender), 1);
		}

		private void SwapWithNeighbour(int xiIndex, int xiStep)
		{
			int lOther = xiIndex + xiStep;
			if (xiIndex >= 0 && lOther >= 0 && lOther < mBulletData.Count && xiIndex < mBulletData.Count)
			{
				if (!mIgnoreEvents && OnSwapBullet != null)
				{
					OnSwapBullet(this, new BulletMovedEventArgs((IBulletRO)mBulletData[xiIndex], TextOf(xiIndex),
						(IBulletRO)mBulletData[lOther], TextOf(lOther)));
				}
			}
		}

		private void BulletControl_OnBulletMoveLeft(object sender, EventArgs e)
		{
			ChangeIndent(mBulletControls.IndexOf(sender), eChangeIndent.Outdent);
		}

		private void BulletControl_OnBulletMoveRight(object sender, EventArgs e)
		{
			ChangeIndent(mBulletControls.IndexOf(sender), eChangeIndent.Indent);
		}

		private void BulletControl_OnBulletGotFocus(object sender, EventArgs e)
		{
			BulletControl lControl = sender as BulletControl;
			if (lControl != null)
			{
				mSelectedControl = lControl;
				if (ApplicationStateManager.Instance.CurrentMode == eApplicationMode.FormatPainter && OnFormatBullet != null)
				{
					OnFormatBullet(this, new BulletFormatChangedEventArgs(lControl.Bullet));
				}
			}
		}

		private void BulletControl_OnRequestMoveIntoView(object sender, EventArgs e)
		{
			MovePanel(sender as Control);
		}

		private void BulletControl_EditBoxRightClicked(object sender, EventArgs e)
		{
			if (OnBulletControlRightClicked != null)
			{
				OnBulletControlRightClicked(sender, e);
			}
		}

		private void BulletControl_MultipleUIUpdateStart(object sender, EventArgs e)
		{
			if (MultipleUIUpdateStart != null)
			{
				MultipleUIUpdateStart(this, e);
			}
		}

		private void BulletControl_MultipleUIUpdateEnd(object sender, EventArgs e)
		{
			if (MultipleUIUpdateEnd != null)
			{
				MultipleUIUpdateEnd(this, e);
			}
		}

		private void BulletControl_LeaveBulletBoxRequested(object sender, EventArgs e)
		{
			SetEditMode(false);
			if (Parent != null)
			{
				Parent.Focus();
			}
		}

		private void BulletControl_SizeChanged(object sender, EventArgs e)
		{
			if (!mLayingOut)
			{
				PositionBulletControls();
			}
		}

		private void Placeholder_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				e.Handled = true;
				CreateFirstBullet();
			}
		}

		#endregion

		#region Edit mode ****************************************************

		protected override void OnEnter(EventArgs e)
		{
			SetEditMode(true);
			base.OnEnter(e);
		}

		protected override void OnLeave(EventArgs e)
		{
			SetEditMode(false);
			base.OnLeave(e);
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			if (mBulletData.Count == 0)
			{
				CreateFirstBullet();
			}
		}

		private void SetEditMode(bool xiEditing)
		{
			mInEditMode = xiEditing;
			ApplyBackColour(xiEditing || !mDisplayRenderingPanel ? mEditModeBackColour : mNonEditModeBackColour);
			ShowRenderingPanel(mDisplayRenderingPanel && !xiEditing);
		}

		private void ShowRenderingPanel(bool xiShow)
		{
			if (mRenderingPanel == null)
			{
				return;
			}
			mRenderingPanel.Visible = xiShow;
			if (xiShow)
			{
				mRenderingPanel.SetBounds(0, 0, ClientSize.Width, ClientSize.Height);
				mRenderingPanel.BringToFront();
				mRenderingPanel.Invalidate();
			}
			else
			{
				mRenderingPanel.SendToBack();
			}
		}

		private void RenderingPanel_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				EnterEditMode(e.X, e.Y);
			}
		}

		private void RenderingPanel_Paint(object sender, PaintEventArgs e)
		{
			BulletBoxToGraphics(e.Graphics, new RectangleF(0, 0, mRenderingPanel.Width, mRenderingPanel.Height), false, true, false);
		}

		private void BulletBoxControl_Paint(object sender, PaintEventArgs e)
		{
			if (mColourRefresh)
			{
				mColourRefresh = false;
				ApplyBackColour(mInEditMode || !mDisplayRenderingPanel ? mEditModeBackColour : mNonEditModeBackColour);
			}
			if (mShowBorder)
			{
				Color lColour = mBorderColour.ToArgb() != Color.Empty.ToArgb() ? mBorderColour : CustomSettings.Colours.BulletBoxGridColour;
				using (Pen lPen = new Pen(lColour))
				{
					e.Graphics.DrawRectangle(lPen, 0, 0, Width - 1, Height - 1);
				}
			}
		}

		#endregion

		#region Drawing ******************************************************

		/// <summary>
		/// Draws the title and the bullets of the box into the rectangle. An empty box shows the
		/// placeholder text when xiShowPlaceholder is set; xiPadding leaves a small margin.
		/// </summary>
		public void BulletBoxToGraphics(Graphics g, RectangleF xiBounds, bool xiPrinting, bool xiShowPlaceholder, bool xiPadding)
		{
			Trace.Write(eTraceLevel.Entry, "Entry: BulletBoxControl.BulletBoxToGraphics()");

			RectangleF lBounds = xiBounds;
			if (xiPadding)
			{
				lBounds.Inflate(-2, -2);
			}
			if (mShowTitle && mTitleText != null && mTitleText.Length > 0)
			{
				Font lTitleFont = mTitleFont != null ? mTitleFont : Font;
				SizeF lTitleSize = g.MeasureString(mTitleText, lTitleFont, (int)Math.Max(1, lBounds.Width));
				using (SolidBrush lBrush = new SolidBrush(ForeColor))
				{
					g.DrawString(mTitleText, lTitleFont, lBrush, lBounds);
				}
				lBounds.Y += lTitleSize.Height;
				lBounds.Height -= lTitleSize.Height;
			}
			if (mBulletData.Count > 0)
			{
				Color lColour = mOverrideFontColour.ToArgb() != Color.Empty.ToArgb() ? mOverrideFontColour : Color.Empty;
				DrawBulletsToGraphics(mBulletData, g, lBounds, true, mShowBrilanixs, mOverrideFont, lColour, xiPrinting);
			}
			else if (xiShowPlaceholder && !xiPrinting)
			{
				using (SolidBrush lBrush = new SolidBrush(CustomSettings.Colours.Disabled))
				{
					g.DrawString(StringCache.Instance.GetString("PlaceholderTextTag"), mOverrideFont != null ? mOverrideFont : Font, lBrush, lBounds);
				}
			}

			Trace.Write(eTraceLevel.Exit, "Exit: BulletBoxControl.BulletBoxToGraphics()");
		}

		/// <summary>
		/// Draws bullets one under the other into the rectangle, each indented by its level, with
		/// its bullet mark when xiShowGraphics is set and its brilanix when xiShowBrilanixs is set,
		/// in the font (or each bullet's own font when null) and the colour (or each bullet's own
		/// colour when empty). Drawing stops at the bottom of the rectangle.
		/// </summary>
		public static void DrawBulletsToGraphics(IEnumerable xiBullets, Graphics g, RectangleF xiBounds, bool xiShowGraphics, bool xiShowBrilanixs, Font xiFont, Color xiColour, bool xiPrinting)
		{
			Trace.Write(eTraceLevel.Entry, "Entry: BulletBoxControl.DrawBulletsToGraphics()");

			if (xiBullets == null)
			{
				return;
			}
			float lTop = xiBounds.Top;
			foreach (IBulletRO lBullet in xiBullets)
			{
				if (lBullet == null || lTop >= xiBounds.Bottom)
				{
					continue;
				}
				Font lFont = BulletFont(lBullet, xiFont);
				float lLineHeight = lFont.GetHeight(g);
				float lLeft = xiBounds.Left + Math.Max(0, lBullet.IndentLevel) * cIndentSize;
				Color lColour = xiColour.ToArgb() != Color.Empty.ToArgb() ? xiColour : lBullet.Colour;
				if (xiShowGraphics)
				{
					BulletGraphic.PaintBullet(g, new RectangleF(lLeft, lTop + (lLineHeight - cGraphicSize) / 2, cGraphicSize, cGraphicSize), lColour, lBullet.IndentLevel);
					lLeft += cGraphicSize;
				}
				float lRight = xiBounds.Right;
				if (xiShowBrilanixs)
				{
					lRight -= cGraphicSize + 4;
					Brilanix.PaintBrilanix(g, new RectangleF(lRight + 4, lTop, cGraphicSize, cGraphicSize), lBullet.BrilanixStatus, lColour);
				}
				float lWidth = Math.Max(1, lRight - lLeft);
				string lText = lBullet.Text != null ? lBullet.Text : "";
				SizeF lSize = g.MeasureString(lText, lFont, (int)lWidth);
				float lHeight = Math.Max(lLineHeight, lSize.Height);
				RectangleF lTextBounds = new RectangleF(lLeft, lTop, lWidth, Math.Min(lHeight, xiBounds.Bottom - lTop));
				using (SolidBrush lBrush = new SolidBrush(lColour))
				{
					g.DrawString(lText, lFont, lBrush, lTextBounds);
				}
				lTop += lHeight;
			}

			Trace.Write(eTraceLevel.Exit, "Exit: BulletBoxControl.DrawBulletsToGraphics()");
		}

		/// <summary>
		/// The height the bullets need when drawn across the width, in the font (or each
		/// bullet's own font when null). In pagination mode the printing fonts are used unscaled.
		/// </summary>
		public static float GetIdealSize(IEnumerable xiBullets, float xiWidth, Font xiFont, bool xiPaginationMode)
		{
			float lHeight = 0;
			if (xiBullets == null)
			{
				return lHeight;
			}
			Graphics g = ApplicationStateManager.Instance.AppGraphics;
			bool lOwnGraphics = (g == null);
			if (lOwnGraphics)
			{
				g = Graphics.FromHwnd(IntPtr.Zero);
			}
			try
			{
				foreach (IBulletRO lBullet in xiBullets)
				{
					if (lBullet == null)
					{
						continue;
					}
					Font lFont = BulletFont(lBullet, xiFont);
					if (!xiPaginationMode)
					{
						lFont = ResizeManager.GetFont(lFont);
					}
					float lWidth = Math.Max(1, xiWidth - Math.Max(0, lBullet.IndentLevel) * cIndentSize - cGraphicSize);
					SizeF lSize = g.MeasureString(lBullet.Text != null && lBullet.Text.Length > 0 ? lBullet.Text : "l", lFont, (int)lWidth);
					lHeight += Math.Max(lFont.GetHeight(g), lSize.Height);
				}
			}
			finally
			{
				if (lOwnGraphics)
				{
					g.Dispose();
				}
			}
			return lHeight;
		}

		private static Font BulletFont(IBulletRO xiBullet, Font xiFont)
		{
			if (xiFont != null)
			{
				return xiFont;
			}
			if (xiBullet.Font != null)
			{
				return xiBullet.Font;
			}
			return new Font(CustomSettings.Font.DefaultFontName, CustomSettings.Font.DefaultBulletFontSize);
		}

		#endregion
	}
}
