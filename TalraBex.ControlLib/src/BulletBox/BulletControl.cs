using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Threading;

using TalraBex.Controller;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.Common;
using TalraBex.DataModel.Objects;
using TalraBex.Utils.Trace;
using TalraBex.Language;
using TalraBex.ConfigLibrary;
using TalraBex.ControlLib.Events;
using TalraBex.ControlLib.SpellChecker;

using TalraBex.ResizeLib;

namespace TalraBex.ControlLib.BulletBox
{
	/// <summary>
	/// A single editable bullet made of a bullet graphic, a text box and a brilanix.
	/// </summary>
	public class BulletControl : System.Windows.Forms.UserControl,
		ICommittable
	{
		#region Constructor & Destructor ********************************

		/// <summary>
		/// Constructs a new BulletControl
		/// </summary>
		/// <param name="xiPlaceholder">true if the bullet is to be a placeholder, using "Double-click to add a new item"</param>
		public BulletControl(bool xiPlaceholder, float xiIndentSize, float xiGraphicSize, bool xiShowBrilanix, float xiBrilanixSize)
		{
			Trace.Write(eTraceLevel.Entry, "Entry: BulletControl.BulletControl()");
			InitializeComponent();

			//Draw borders onto the control
			this.Paint += new PaintEventHandler(BulletControl_Paint);

			//Required to call these before we use their properties.
			mBulletGraphic = new BulletGraphic();
			mBulletTextBox = new RichTextBox();
			mBrilanix = new Brilanix();

			//Do the colour adjustments before any text can be displayed anywhere.
			//That way we don't get double adjustments or missed adjustments.
			mBulletTextBox.ForeColor = CustomSettings.Colours.GetSuitableTextColour(CustomSettings.Colours.DefaultItemText, mBulletTextBox.BackColor);
			mBulletTextBox.MouseMove += new MouseEventHandler(mBulletTextBox_MouseMove);

			mIsPlaceholder = xiPlaceholder;
			mIndentSize = xiIndentSize ;
			mGraphicSize = xiGraphicSize ;
			mShowBrilanix = xiShowBrilanix ;
			mBrilanixSize = xiBrilanixSize ;

			//Note: Adding two controls to each other that both have text allowed you to stack the text over the top of each other.
			// The second added (ie bullet graphic) will be in front of the first (ie bullet textbox).
			Controls.Add(mBulletGraphic);
			Controls.Add(mBulletTextBox);
			Controls.Add(mBrilanix);

			if (!xiShowBrilanix)
			{
				mBrilanix.Visible = false;
			}

			//Set the Textboxes properties
			mBulletTextBox.BorderStyle = BorderStyle.None;
			mBulletTextBox.ScrollBars = RichTextBoxScrollBars.None;
			mBulletTextBox.AcceptsTab = true;

			//Attach overridden events
			mBulletTextBox.ContentsResized += new ContentsResizedEventHandler(BulletTextBox_ContentsResized);
			mBulletTextBox.KeyDown += new KeyEventHandler(BulletTextBox_KeyDown);
			mBulletTextBox.KeyPress += new KeyPressEventHandler(BulletTextBox_KeyPress);
			mBulletTextBox.KeyUp += new KeyEventHandler(BulletTextBox_KeyUp);
			mBulletTextBox.Enter += new EventHandler(BulletTextBox_Enter);
			mBulletTextBox.Leave += new EventHandler(BulletTextBox_Leave);
			mBulletTextBox.TextChanged += new EventHandler(BulletTextBox_TextChanged);
			mBulletTextBox.SelectionChanged += new EventHandler(BulletTextBox_SelectionChanged);
			mBulletTextBox.MouseUp += new MouseEventHandler(BulletTextBox_MouseUp);
			// A second SelectionChanged handler. It runs after the one that raises
			// OnBulletTextBoxSelectionChanged.
			mBulletTextBox.SelectionChanged += new EventHandler(mBulletTextBox_SelectionChanged);

			mBrilanix.MouseUp += new MouseEventHandler(mBrilanix_MouseUp);

			SpellCheckManager.Instance.RegisterControl(mBulletTextBox);

			Trace.Write(eTraceLevel.Entry, "Exit: BulletControl.BulletControl()");
		}
		#endregion //Constructor & Destructor

		#region InheritedMethods *********************************************
		public override Color BackColor 
		{
			get{return base.BackColor;}
			set{
				// Child controls get the colour before the base does, so they match when the base
				// repaints.
				foreach (Control ctrl in Controls)
					ctrl.BackColor = value;
				base.BackColor = value;
			}
		}
		public override Color ForeColor 
		{
			get{return base.ForeColor;}
			set{
				foreach (Control ctrl in Controls)
					ctrl.ForeColor = value;
				base.ForeColor = value;
			}
		}

		protected override void OnEnter(EventArgs e)
		{
			// Caps nested entries at 20. A handler raised from OnEnter that re-enters this control
			// stops recursing here, and any deeper entries are dropped silently.
			if (mEntering < 20)
			{
				try
				{
					mEntering++;
					// The handlers are removed before they are added, so entering the control
					// several times never leaves more than one subscription to each override.
					// Removing a handler that is not attached has no effect.
					ApplicationStateManager.Instance.MoveItemUpOverride -= new EventHandler(MoveItemUpHandler);
					ApplicationStateManager.Instance.MoveItemDownOverride -= new EventHandler(MoveItemDownHandler);
					ApplicationStateManager.Instance.MoveItemUpOverride += new EventHandler(MoveItemUpHandler);
					ApplicationStateManager.Instance.MoveItemDownOverride += new EventHandler(MoveItemDownHandler);
					base.OnEnter (e);
				}
				finally
				{
					mEntering--;
				}
			}
		}

		protected override void OnLeave(EventArgs e)
		{
			// Only the control that has focus listens for move up or move down requests, so a
			// request from the application moves just the focused bullet.
			ApplicationStateManager.Instance.MoveItemUpOverride -= new EventHandler(MoveItemUpHandler);
			ApplicationStateManager.Instance.MoveItemDownOverride -= new EventHandler(MoveItemDownHandler);
			base.OnLeave (e);
		}

		private void MoveItemUpHandler(object sender, EventArgs e)
		{
			if (OnBulletMoveUp!=null)
			{
				EventArgs args = new EventArgs();
				OnBulletMoveUp(this, args);
			}
		}

		private void MoveItemDownHandler(object sender, EventArgs e)
		{
			if (OnBulletMoveDown!=null)
			{
				EventArgs args = new EventArgs();
				OnBulletMoveDown(this, args);
			}
		}

		#endregion // InheritedMethods

		#region Accessors/Mutators *******************************************
		/// <summary>
		/// Is this control and its corresponding Bullet the PlaceHolder bullet?
		/// </summary>
		public bool IsPlaceHolder
		{
			get
			{
				Trace.Write(eTraceLevel.Get, "Get the property IsPlaceHolder");
				return mIsPlaceholder;
			}
			set
			{
				Trace.Write(eTraceLevel.Set, "Set the property IsPlaceHolder");
				mIsPlaceholder = value;
			}
		}

		/// <summary>
		/// The size of the indent for this bullet
		/// </summary>
		public float IndentSize
		{
			get
			{
				Trace.Write(eTraceLevel.Get, "Get the property IndentSize");
				return mIndentSize;
			}
			set
			{
				Trace.Write(eTraceLevel.Get, "Set the property IndentSize");
				mIndentSize = value;
			}
		}

		/// <summary>
		/// The size of the bullet graphic.
		/// </summary>
		public float GraphicSize
		{
			get
			{
				Trace.Write(eTraceLevel.Get, "Get the property GraphicSize");
				return mGraphicSize;
			}
			set
			{
				Trace.Write(eTraceLevel.Get, "Set the property GraphicSize");
				mGraphicSize = value;
			}
		}


		/// <summary>
		/// The size of the brilanix.
		/// </summary>
		public float BrilanixSize
		{
			get
			{
				Trace.Write(eTraceLevel.Get, "Get the property BrilanixSize");
				return mBrilanixSize;
			}
			set
			{
				Trace.Write(eTraceLevel.Get, "Set the property BrilanixSize");
				mBrilanixSize = value;
			}
		}

		/// <summary>
		/// The size of the brilanix area, including margins, regardless of if the brilanix itself is being displayed.
		/// </summary>
		public float BrilanixAreaSize
		{
			get
			{
				Trace.Write(eTraceLevel.Get, "Get the property BrilanixSize");
				return mBrilanixSize + GetScaledMargin(eMargin.Brilanix);
			}
		}
		/// <summary>
		/// Is the brilanix showing for this bullet.
		/// </summary>
		public bool ShowBrilanix
		{
			get
			{
				Trace.Write(eTraceLevel.Get, "Get the property ShowBrilanix");
				return mShowBrilanix;
			}
			set
			{
				Trace.Write(eTraceLevel.Get, "Set the property ShowBrilanix");
				mShowBrilanix = value;
			}
		}

		/// <summary>
		/// The colour of the brilanix.
		/// </summary>
		public Color BrilanixColour
		{
			get
			{
				Trace.Write(eTraceLevel.Get, "Get the property BrilanixColour");
				return mBrilanixColour;
			}
			set
			{
				Trace.Write(eTraceLevel.Set, "Set the property BrilanixColour");
				mBrilanixColour = value;

				// Brilanix not on when splitting bullets.
				if (mBrilanix.ForeColor != this.BackColor)
				{
					mBrilanix.ForeColor = value;
					mBrilanix.Refresh();
				}
			}
		}

		/// <summary>
		/// Returns the cursor position
		/// </summary>
		public int GetCursorPosition()
		{
			Trace.Write(eTraceLevel.Entry, "Entry: BulletControl.GetCursorPosition()");
			Trace.Write(eTraceLevel.Exit, "Exit:  BulletControl.GetCursorPosition()");
			return mBulletTextBox.SelectionStart;
		}

		/// <summary>
		/// The Font for the text in this bullet. If the property is null
		/// the resource files default font will be used
		/// </summary>
		public Font OverrideFont
		{
			get
			{
				return mOverrideFont;
			}
			set
			{
				mOverrideFont = value;
			}
		}
		/// <summary>
		/// Colour either side of drag drop line
		/// </summary>
		public Color OverrideColour
		{
			get
			{
				return mOverrideColour;
			}
			set
			{
				mOverrideColour = value;
			}
		}

		#endregion

		#region Properties ***************************************************

		/// <summary>
		/// IBulletRO for this BulletControl
		/// </summary>
		public  IBulletRO Bullet 
		{
			get
			{
				Trace.Write(eTraceLevel.Get,"Get the property Bullet");
				return mBullet;
			}
			set
			{
				Trace.Write(eTraceLevel.Set,"Set the property Bullet");
				// The cache is reset only when the bullet instance changes. Setting the same
				// bullet again keeps any edited text that has not been committed.
				if ( mBullet != value )
				{
					if ( value != null )
					{
						mBulletTextCached = value.Text;
					}
					else
					{
						mBulletTextCached = null;
					}
				}
				mBullet = value;
			}
		}

		/// <summary>
		/// The text displayed in this Bullet
		/// </summary>
		public string BulletText
		{
			get
			{
				Trace.Write(eTraceLevel.Get,"Get the property BulletText");
				if ( mBulletTextCached == null && mBullet != null )
				{
					mBulletTextCached = mBullet.Text;
				}
				return mBulletTextCached;
			}
			set
			{
				Trace.Write(eTraceLevel.Set,"Set the property BulletText");
				// This writes the text box and not the cache. TextChanged then updates the cache
				// and marks the control dirty.
				mBulletTextBox.Text = value;
			}
		}

		/// <summary>
		/// A flag indicating that the text in this control has been edited
		/// since it was last saved.
		/// </summary>
		public bool Dirty
		{
			get
			{
				Trace.Write(eTraceLevel.Get,"Get the property Dirty");
				return mDirty;
			}
			set
			{
				Trace.Write(eTraceLevel.Set,"Set the property Dirty");
				mDirty = value;
			}
		}

		/// <summary>
		/// The maximum height this bullet can be rendered at from GUI
		/// or bullet boxes
		/// </summary>
		public int MaxHeight
		{
			get
			{
				Trace.Write(eTraceLevel.Get,"Get the property MaxHeight");
				return mMaxHeight;
			}
			set
			{
				Trace.Write(eTraceLevel.Set,"Set the property MaxHeight");
				mMaxHeight = value;
			}
		}

		/// <summary>
		/// The maximum width this bullet can be rendered at from GUI.
		/// or bullet boxes. This is used in word processor bullets
		/// as any attempt to alter the width of a word processor bullet
		/// etc will be overridden as the bullet is rendered by the 
		/// bullet displayer
		/// </summary>
		public int MaxWidth
		{
			get
			{
				Trace.Write(eTraceLevel.Get,"Get the property MaxWidth");
				return mMaxWidth;
			}
			set
			{
				Trace.Write(eTraceLevel.Set,"Set the property MaxWidth");
				mMaxWidth = value;
			}
		}

		#endregion //Properties
		#region Protected member declarations ********************************

		protected float mBrilanixSize = 15.0f;
		private int mMaxHeight = 150;
		private int mMaxWidth = 150;
		protected float mIndentSize = 1.0f;
		protected float mGraphicSize = 1.0f;
		protected Color mBrilanixColour = CustomSettings.Colours.BrilanixDefaultColour;
		private Color mOverrideColour = Color.Empty;

		/// <summary>
		/// Guards the selection changed handler against re-entry while it moves the cursor.
		/// </summary>
		protected bool mSelectionChanging = true;

		protected bool mTextResizeOccurred;
		protected bool mShowBrilanix;
		protected int mPreviousSelectionIndex;
		protected bool mArrowUp;
		protected bool mEnd;
		protected eBulletDisplayType mBulletDisplayType;
		protected eMargin mBordersToDraw;

		#endregion
		#region Private member declarations **********************************

		private System.ComponentModel.Container components = null;
		private int mEntering = 0;
		private bool mIsPlaceholder;
		private int mChangeEventSuppressionCount = 0;
		private bool mSettingWidth = false;
		private RichTextBox mBulletTextBox;
		private BulletGraphic mBulletGraphic;
		private Brilanix mBrilanix;
		private IBulletRO mBullet;
		private Font mOverrideFont;
		private bool mDirty = false;
		private bool mDisposed = false;
		private bool mInterceptKeyPress = false;
		private bool mCommitting = false;

		#endregion
		#region Events *******************************************************
		/// <summary>
		/// The RequestMoveIntoView event handler. This is fired whenever
		/// we want this bullet to be moved into view by any bullet containers
		/// </summary>
		public event RequestMoveIntoView OnRequestMoveIntoView;

		/// <summary>
		/// The event thats fired when multiple UI updates are about to start.
		/// </summary>
		public event EventHandler MultipleUIUpdateStart;

		/// <summary>
		/// The event thats fired when multiple UI updates where occurred is completed.
		/// </summary>
		public event EventHandler MultipleUIUpdateEnd;

		/// <summary>
		/// This is fired when selected text is changed
		/// </summary>
		public event EventHandler SelectedTextChanged;
		/// <summary>
		/// Fire the SelectedTextChanged Event in Derived Classes
		/// </summary>
		/// <param name="e"></param>
		protected void OnSelectedTextChanged(EventArgs e)
		{
			if (this.SelectedTextChanged != null)
				this.SelectedTextChanged(this,e);
		}
		/// <summary>
		/// The event thats fired when the text box is right clicked.
		/// </summary>
		public event EventHandler EditBoxRightClicked;


		/// <summary>
		/// Fires off multiple UI update start.
		/// </summary>
		private void OnMultipleUIUpdateStart()
		{
			Trace.Write(eTraceLevel.Entry, "Entry: BulletControl.OnMultipleUIUpdateStart()");

			if (this.MultipleUIUpdateStart != null)
			{
				this.MultipleUIUpdateStart(this, new EventArgs());
			}

			Trace.Write(eTraceLevel.Exit, "Exit : BulletControl.OnMultipleUIUpdateStart()");
		}

		/// <summary>
		/// Fires off multiple UI update end.
		/// </summary>
		private void OnMultipleUIUpdateEnd()
		{
			Trace.Write(eTraceLevel.Entry, "Entry: BulletControl.OnMultipleUIUpdateEnd()");

			if (this.MultipleUIUpdateEnd != null)
			{
				this.MultipleUIUpdateEnd(this, new EventArgs());
			}

			Trace.Write(eTraceLevel.Exit, "Exit : BulletControl.OnMultipleUIUpdateEnd()");
		}

		/// <summary>
		/// This event is fired when the cursor has reached the end of the text
		/// on the bullet and is about to move focus to the next bullet. This
		/// can be used by bullet containders to implement moving between the bullets
		/// </summary>
		public event RequestNextBullet OnRequestNextBullet;

		/// <summary>
		/// This event is fired when the cursor has reached the start of the text
		/// on the bullet and is about to move focus to the previous bullet. This
		/// can be used by bullet containers to implement moving between the bullets
		/// </summary>
		public event RequestPreviousBullet OnRequestPreviousBullet;

		/// <summary>
		/// This event is fired when the user presses delete at the end of the text in a bullet
		/// thus requesting that the next bullet be merged into this one
		/// </summary>
		public event RequestMergeNext OnRequestMergeNext;

		/// <summary>
		/// This event is fired when the user presses backspace at the start of the text in a bullet
		/// thus requesting that the next bullet be merged into this one
		/// </summary>
		public event RequestMergePrevious OnRequestMergePrevious;

		/// <summary>
		/// This event is fired when the user clicks the brilanix. Applications that use this control
		/// must subscribe to this event to get the brilanix to function correctly
		/// </summary>
		public event BrilanixClicked OnBrilanixClicked;

		/// <summary>
		/// This event is fired when the user requested that the bullet be moved up one
		/// entire item in the list. This is useful for bullet container objects.
		/// </summary>
		public event BulletMovement OnBulletMoveUp;

		/// <summary>
		/// This event is fired when the user requested that the bullet be moved down one
		/// entire item in the list. This is useful for bullet container objects.
		/// </summary>
		public event BulletMovement OnBulletMoveDown;

		/// <summary>
		/// This event is fired when the user requests to move the bullet to the rights.
		/// This is useful for bullet container objects.
		/// </summary>
		public event BulletMovement OnBulletMoveRight;

		/// <summary>
		/// This event is fired when the user requested that the bullet be moved to the left.
		/// This is useful for bullet container objects.
		/// </summary>
		public event BulletMovement OnBulletMoveLeft;

		/// <summary>
		/// This event is fired when the user clicks enter in the middle of a bullet. 
		/// This is useful for bullet container objects.
		/// </summary>
		public event RequestNewBullet OnRequestNewBullet;

		/// <summary>
		/// This event is fired whenever the focus leaves a bullet and
		/// is passed the NEW text and the Bullets ID, which can then be
		/// used to commit the changes to the datamodel in one hit.
		/// </summary>
		public event BulletTextChanged OnBulletTextChanged;	

		/// <summary>
		/// This event is fired whenever the text inside the bullet changes
		/// and is passed the BulletRO. This enables the host to detect that
		/// the text has changed but we're still in the middle of editing so
		/// it cant be committed yet.
		/// </summary>
		public event BulletTextEdited OnBulletTextEdited;	

		/// <summary>
		/// This event is fired whenever the selection is changed in the bullet box
		/// and it can be used by mapped versions of the bullet box, e.g. the bullet box
		/// used in word for editing tasks, to see if they should display the insert hyperlink
		/// popup.
		/// </summary>
		public event EventHandler OnBulletTextBoxSelectionChanged;

		/// <summary>
		/// This event is fired when the control gets the focus. This lets
		/// the host application know which object has the current focus so
		/// it can handle cutting, deleting or manipulating the correct object.
		/// </summary>
		public event BulletGotFocus OnBulletGotFocus;

		#endregion //Events
		#region Control Event Delegates **************************************
		/// <summary>
		/// The delegate for the request to move this bullet into view.
		/// </summary>
		public delegate void RequestMoveIntoView(object sender, EventArgs e);
		/// <summary>
		/// The delagate for the request to go to the next bullet
		/// </summary>
		public delegate void RequestNextBullet(object sender, EventArgs e);

		/// <summary>
		/// The delegate for the request to go to the previous bullet
		/// </summary>
		public delegate void RequestPreviousBullet(object sender, EventArgs e);

		/// <summary>
		/// The delegate for the delete at the end of text in a bullet
		/// </summary>
		public delegate void RequestMergeNext(object sender, MergeBulletEventArgs e);

		/// <summary>
		/// The delagate for the clicking the brilanix
		/// </summary>
		public delegate void BrilanixClicked(object sender, EventArgs e);

		/// <summary>
		/// The delegate for the backspace at the start of text in a bullet
		/// </summary>
		public delegate void RequestMergePrevious(object sender, MergeBulletEventArgs e);

		/// <summary>
		/// The delagate for moving bullets up.
		/// </summary>
		public delegate void BulletMovement(object sender, EventArgs e);

		/// <summary>
		/// The delegate for requesting a new bullet is fired after requesting a new bullet through the
		/// event.
		/// </summary>
		public delegate void RequestNewBullet(object sender, NewBulletEventArgs e);

		/// <summary>
		/// This delegate is fired when the bullets text has changed. It sould be used by
		/// bullet containing objects to force updates to the tree etc.
		/// </summary>
		public delegate void BulletTextChanged(object sender, BulletTextChangedEventArgs e);

		/// <summary>
		/// This delegate is fired when the bullets text has changed. It sould be used by
		/// bullet containing objects to force updates to the tree etc.
		/// </summary>
		public delegate void BulletTextEdited(object sender, BulletTextEditedEventArgs e);

		/// <summary>
		/// This delegate is fired when the bullets text box gets focus.
		/// </summary>
		public delegate void BulletGotFocus(object sender, EventArgs e);

		#endregion //Control Event Delegates

		#region Public Methods ***********************************************
		/// <summary>
		/// Positions the bullet graphic, the text box and the brilanix within the control
		/// and applies the font and colour of the bullet.
		/// </summary>
		public void DetermineLayout(bool xiResetBulletText)
		{
			Trace.Write(eTraceLevel.Entry, "Entry: BulletControl.DetermineLayout()");

			// Layout may set the text box text, for example the placeholder text, which raises
			// TextChanged and sets mDirty. The flag is saved here and restored at the end so
			// layout alone never marks the bullet as edited.
			bool lWasDirty = mDirty;
			// Once ContentsResized has sized the text box, it owns the height. This estimate only
			// applies before the first resize.
			if (!mTextResizeOccurred)
			{
				mBulletTextBox.Height = GetPreferredHeight();
			}
			mBulletGraphic.Size = Size.Round(new SizeF(mGraphicSize, mGraphicSize));
			mBrilanix.Size = Size.Round(ResizeManager.GetSize(new SizeF(mBrilanixSize, mBrilanixSize)));

			if (mBullet != null)
			{
				Point lGraphicLocation = new Point((int)(mBullet.IndentLevel * mIndentSize), GetScaledMargin(eMargin.Top));
				lGraphicLocation.X = lGraphicLocation.X + 5 + GetScaledMargin(eMargin.Left);
				// Centres the graphic on the first line of text rather than on the whole control.
				lGraphicLocation.Y += GetSingleRowHeight() / 2 - mBulletGraphic.Height / 2;
				mBulletGraphic.IndentLevel = mBullet.IndentLevel;
				Point lTextLocation = new Point(lGraphicLocation.X + mBulletGraphic.Width, GetScaledMargin(eMargin.Top));

				if (mOverrideFont == null)
				{
					mBulletTextBoxFont = ResizeManager.GetFont(mBullet.Font);
				}
				else
				{
					mBulletTextBoxFont = ResizeManager.GetFont(mOverrideFont);
				}

				// Colours are compared by ToArgb because Color equality also compares names.
				// Color.Empty is the "no override" value, and ForeColor is only set when it
				// changes.
				if (mOverrideColour.ToArgb() != Color.Empty.ToArgb())
				{
					if (mOverrideColour.ToArgb() != mBulletTextBox.ForeColor.ToArgb())
					{
						mBulletTextBox.ForeColor = mOverrideColour;
					}
				}
				else
				{
					mBulletTextBox.ForeColor = mBullet.Colour;
				}
				mBrilanix.BrilanixStatus = mBullet.BrilanixStatus;

				if (mShowBrilanix)
				{
					mBulletGraphic.Location = lGraphicLocation;
					mSettingWidth = true;
					// Text width is whatever is left after the graphic, the brilanix, its gap and
					// the right margin. It can go negative on a very narrow control.
					int lTextWidth = this.Width - mBulletGraphic.Left - mBulletGraphic.Width - mBrilanix.Width - GetScaledMargin(eMargin.Brilanix) - GetScaledMargin(eMargin.Right);
					if (mBulletTextBox.Location != lTextLocation || mBulletTextBox.Width != lTextWidth)
					{
						mBulletTextBox.SetBounds(lTextLocation.X, lTextLocation.Y, lTextWidth, mBulletTextBox.Height);
					}
					mSettingWidth = false;

					// A brilanix taller than one row is aligned to the top margin. A smaller one
					// is centred on the first row.
					if (mBrilanix.Height > GetSingleRowHeight())
					{
						mBrilanix.Location = new Point(mBulletTextBox.Left + mBulletTextBox.Width + GetScaledMargin(eMargin.Brilanix), GetScaledMargin(eMargin.Top));
					}
					else
					{
						mBrilanix.Location = new Point(mBulletTextBox.Left + mBulletTextBox.Width + GetScaledMargin(eMargin.Brilanix), GetSingleRowHeight() / 2 - mBrilanix.Height / 2 + GetScaledMargin(eMargin.Top));
					}

					if (mBrilanix.Height + GetScaledMargin(eMargin.Top) + GetScaledMargin(eMargin.Bottom) > this.Height)
					{
						// Grows the control to fit the brilanix and its margins, but never beyond
						// mMaxHeight.
						this.Height = Math.Min(mBrilanix.Height + GetScaledMargin(eMargin.Top) + GetScaledMargin(eMargin.Bottom), mMaxHeight);
					}
					mBrilanix.Visible = true;
				}
				else
				{
					mBrilanix.Visible = false;
					mSettingWidth = true;
					int lTextWidth = this.Width - mBulletGraphic.Left - mBulletGraphic.Width - GetScaledMargin(eMargin.Right);
					if (mBulletTextBox.Location != lTextLocation || mBulletTextBox.Width != lTextWidth)
					{
						mBulletTextBox.SetBounds(lTextLocation.X, lTextLocation.Y, lTextWidth, mBulletTextBox.Height);
					}
					mSettingWidth = false;

					if (mBulletTextBox.Height < this.Height)
					{
						this.Height = mBulletTextBox.Height + GetScaledMargin(eMargin.Top) + GetScaledMargin(eMargin.Bottom);
					}
					lGraphicLocation.Y = GetSingleRowHeight() / 2 - mBulletGraphic.Height / 2 + GetScaledMargin(eMargin.Top);
					mBulletGraphic.Location = lGraphicLocation;
				}
			}
			else
			{
				// Placeholder bullet
				mBrilanix.Visible = false;
				Point lPlaceholderLocation = new Point(0, 0);
				lPlaceholderLocation.X = lPlaceholderLocation.X + 5 + GetScaledMargin(eMargin.Left);
				if (mBulletGraphic.Location != lPlaceholderLocation)
				{
					mBulletGraphic.Location = lPlaceholderLocation;
				}
				mBulletTextBox.Location = new Point(mBulletGraphic.Location.X + mBulletGraphic.Width, GetScaledMargin(eMargin.Top));

				if (mOverrideFont == null)
				{
					mBulletTextBoxFont = ResizeManager.GetFont(new Font(CustomSettings.Font.DefaultFontName, CustomSettings.Font.DefaultBulletFontSize, FontHelper.Style(CustomSettings.Font.DefaultFontName, FontStyle.Regular)));
				}
				else
				{
					mBulletTextBoxFont = ResizeManager.GetFont(mOverrideFont);
				}

				mBulletTextBox.ForeColor = CustomSettings.Colours.Disabled;
				// A placeholder has no bullet, so it shows the cached placeholder text in the
				// disabled colour instead.
				mBulletTextBox.Text = StringCache.Instance.GetString("PlaceholderTextTag");
				mBulletTextBox.Width = this.Width - mBulletGraphic.Location.X - mBulletGraphic.Width - GetScaledMargin(eMargin.Right);
				mBulletGraphic.Top = GetPreferredHeight() / 2 - mBulletGraphic.Height / 2 + GetScaledMargin(eMargin.Top);
			}

			mDirty = lWasDirty;
			this.Refresh();

			Trace.Write(eTraceLevel.Exit, "Exit: BulletControl.DetermineLayout()");
		}

		/// <summary>
		/// Sets the font of the text box from the override font, the bullets font or the default font.
		/// </summary>
		internal void SetDefaultFont()
		{
			if (mOverrideFont == null)
			{
				if (mBullet == null)
				{
					mBulletTextBoxFont = ResizeManager.GetFont(new Font(CustomSettings.Font.DefaultFontName, CustomSettings.Font.DefaultBulletFontSize, FontHelper.Style(CustomSettings.Font.DefaultFontName, FontStyle.Regular)));
				}
				else
				{
					mBulletTextBoxFont = ResizeManager.GetFont(mBullet.Font);
				}
			}
			else
			{
				mBulletTextBoxFont = ResizeManager.GetFont(mOverrideFont);
			}

			if ((mBulletTextBox.Font != mBulletTextBoxFont) && (mBullet != null))
			{
				if (mBullet.Text != mBulletTextBox.Text)
				{
					mBulletTextBox.Text = mBullet.Text;
				}
				mBulletTextBox.Font = mBulletTextBoxFont;
			}
			mBulletGraphic.Size = Size.Round(new SizeF(mGraphicSize, mGraphicSize));
		}

		/// <summary>
		/// Flag to suppress focusing of this bullet.
		/// </summary>
		public bool SuppressFocus
		{
			get
			{
				return mSuppressFocus;
			}
			set
			{
				mSuppressFocus = value;
			}
		}

		///
		/// <summary>
		/// This will determine the size of the bullet required to display the text 
		/// within the confined of the xiAvailable height.
		/// </summary>
		/// <param name="g">The grpahics context</param>
		/// <param name="xiStringToMeasure">The string to measure</param>
		/// <param name="xiAvailableHeight">The avaiable height for the text</param>
		/// <param name="xiCanShowFirstLine">so the caller knows that they'll need to page the bullet</param>
		/// <returns>The required size so the bullet fits in the location used for calculation.</returns>
		public Size MeasureBulletControl(Graphics g, string xiStringToMeasure, int xiAvailableHeight, out bool xiCanShowFirstLine)
		{
			xiCanShowFirstLine = true;
			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Near;
			sf.LineAlignment = StringAlignment.Near;
			sf.Trimming = StringTrimming.EllipsisWord;
			sf.FormatFlags = StringFormatFlags.LineLimit;
			// An empty string measures with zero height, so "lp", which has a tall letter and a
			// descender, stands in to give one full line.
			if (xiStringToMeasure == null || xiStringToMeasure == "")
			{
				xiStringToMeasure = "lp";
			}
			SizeF textSize = g.MeasureString( xiStringToMeasure, mBulletTextBoxFont, mBulletTextBox.Bounds.Width, sf );
			// check to see if the text is overlow by measuring without the line limit set
			// if the change in height is greater than the available height, then the first 
			// line does not fit.
			// Note: We can't just look at the height as doing that will give us a value rounded
			// to the next largest 10 pixels.
			// NOTE2: We also need to remove all \r's because they are part of the grouping of text
			// and don't actually get drawn on.
			sf.FormatFlags |= StringFormatFlags.NoWrap;
			string lRemovedReturns = xiStringToMeasure.Replace(Environment.NewLine, "");
			lRemovedReturns = lRemovedReturns.Replace("\n", "");
			SizeF textLineSize = g.MeasureString(lRemovedReturns, mBulletTextBoxFont, mBulletTextBox.Bounds.Width, sf );
			if (textLineSize.Height > xiAvailableHeight)
			{
				xiCanShowFirstLine = false;
			}

			RectangleF textRectangle = new RectangleF(mBulletTextBox.Left, mBulletTextBox.Top, mBulletTextBox.Bounds.Width, textSize.Height);
			RectangleF graphicRectangle = new RectangleF(mBulletGraphic.Left, mBulletGraphic.Top, mBulletGraphic.Width, mBulletGraphic.Height );
			RectangleF brilanixRectangle = RectangleF.Empty;
			if (mShowBrilanix && (mBullet != null))
			{
				brilanixRectangle = new RectangleF(mBrilanix.Left, mBrilanix.Top, mBrilanix.Width, mBrilanix.Height );
			}

			// The height is the tallest of the text, the brilanix and the graphic, plus the top
			// and bottom margins. The width is always the control's current width.
			Size lRequiredSize = new Size(this.Width, (int) textRectangle.Height);
			if (brilanixRectangle.Height > lRequiredSize.Height)
			{
				lRequiredSize.Height = (int)  brilanixRectangle.Height;
			}
			if (graphicRectangle.Height > lRequiredSize.Height)
			{
				lRequiredSize.Height = (int) graphicRectangle.Height;
			}
			lRequiredSize.Height += GetScaledMargin(eMargin.Bottom);
			lRequiredSize.Height += GetScaledMargin(eMargin.Top);

			return lRequiredSize;
		}
		/// <summary>
		/// Renders the bullet onto the supplied graphics device within the confines
		/// of the supplied rectangle.
		/// </summary>
		/// <param name="g">The graphics device to paint to</param>
		/// <param name="xiPaintRectangle">The available space to paint within</param>
		/// <param name="xiPrinting">if this specifies printing or render to a control</param>
		/// <returns>The rectangle that was required to paint the entire bullets text. This will 
		/// be used to determine if the text overflows the provided rectangle. If it does then the
		/// system can cell BulletToGraphics again with a new rectangle that is offset by what had
		/// already been displayed on the first page. This way the system can split bullets across pages.
		/// This will normally be the same as xiPainRectangle.</returns>
		public RectangleF BulletToGraphics(Graphics g, RectangleF xiPaintRectangle, bool xiPrinting )
		{
			return BulletToGraphics(g, xiPaintRectangle, xiPrinting, false);
		}

		/// <summary>
		/// Renders the bullet onto the supplied graphics device within the confines
		/// of the supplied rectangle.
		/// </summary>
		/// <param name="g">The graphics device to paint to</param>
		/// <param name="xiPaintRectangle">The available space to paint within</param>
		/// <param name="xiPrinting">if this specifies printing or render to a control</param>
		/// <param name="xiAddEllipsis">if set to true indicates that the bullets text should be followed by 
		/// an ellipsis i.e. ...</param>
		/// <returns>The rectangle that was required to paint the entire bullets text. This will 
		/// be used to determine if the text overflows the provided rectangle. If it does then the
		/// system can cell BulletToGraphics again with a new rectangle that is offset by what had
		/// already been displayed on the first page. This way the system can split bullets across pages.
		/// This will normally be the same as xiPainRectangle.</returns>
		public RectangleF BulletToGraphics(Graphics g, RectangleF xiPaintRectangle, bool xiPrinting, bool xiAddEllipsis )
		{
			Trace.Write(eTraceLevel.Entry, "Entry: BulletControl.BulletToGraphics()");

			RectangleF textRectangle = Rectangle.Empty;
			// When printing a placeholder, which has no bullet, nothing is drawn and an empty
			// rectangle is returned. On screen the placeholder is still drawn.
			if ((!xiPrinting) || (mBullet != null))
			{
				bool canShowFirstLine = true;
				string bulletText = "lp";
				if (mBullet != null)
				{
					bulletText = mBullet.Text;
				}
				textRectangle = new RectangleF(xiPaintRectangle.Location, MeasureBulletControl(g, bulletText, (int)xiPaintRectangle.Height, out canShowFirstLine));
			
				// There is no text in the bullet so we need to look at the contents of the textbox itself.
				// Use mBullet.Text rather than mBulletTextbox.Text in case textbox has been disposed.
				string textToPrint = (mBullet==null || mBullet.Text==null) ? mBulletTextBox.Text : mBullet.Text;

				// If we are not printing we are rendering to the screen so we need to return the 
				// full rendering size in the return value as the screen can hold lots of text at once.
				// Render the text to the graphics device
				if (xiAddEllipsis)
				{
					textToPrint += " ...";
				}
				RectangleF drawingArea = textRectangle;
				// The returned rectangle keeps the full measured height, so a caller can see the
				// overflow and carry the rest onto the next page. Only the drawing is clipped.
				if (drawingArea.Height > xiPaintRectangle.Height)
				{
					drawingArea.Height = xiPaintRectangle.Height;
				}
				RenderBullet(g, textToPrint, drawingArea );
			}
			return textRectangle;
		}

		/// <summary>
		/// Does actual work of doing the rendering.
		/// </summary>
		/// <param name="g">Graphics context</param>
		/// <param name="xiBulletText">The text of the bullet</param>
		/// <param name="xiControlRectangle">Where this control currently resides</param>
		private void RenderBullet(Graphics g, string xiBulletText, RectangleF xiControlRectangle)
		{
			StringFormat gridStringFormat = new StringFormat();
			gridStringFormat.Alignment = StringAlignment.Near;
			gridStringFormat.LineAlignment = StringAlignment.Near;
			gridStringFormat.Trimming = StringTrimming.EllipsisWord;
			gridStringFormat.FormatFlags = StringFormatFlags.LineLimit;

			// Where should things be drawn 
			SizeF size=g.MeasureString("lp",mBulletTextBoxFont,(int)xiControlRectangle.Width,gridStringFormat);

			// Nothing is drawn if even one line of text does not fit in the rectangle given.
			if((int)size.Height <= xiControlRectangle.Height)
			{
				RectangleF graphicRectangle = new RectangleF(xiControlRectangle.Left + mBulletGraphic.Left, xiControlRectangle.Top + mBulletGraphic.Top, mBulletGraphic.Width, mBulletGraphic.Height );
				RectangleF brilanixRectangle = RectangleF.Empty;
				if (mShowBrilanix && (mBullet != null))
				{
					brilanixRectangle = new RectangleF(xiControlRectangle.Left + mBrilanix.Left, xiControlRectangle.Top + mBrilanix.Top, mBrilanix.Width, mBrilanix.Height );
				}
				BulletGraphic.PaintBullet(g, graphicRectangle, mBulletGraphic.ForeColor, mBulletGraphic.IndentLevel );
				RectangleF textRectangle = new RectangleF(xiControlRectangle.Left + mBulletTextBox.Left, xiControlRectangle.Top + mBulletTextBox.Top, mBulletTextBox.Bounds.Width, xiControlRectangle.Height );
				string textToPrint = xiBulletText;
				if (mOverrideColour.ToArgb() != Color.Empty.ToArgb() )
				{
					if ( mBullet != null )
					{
						g.DrawString(textToPrint, mBulletTextBoxFont, new SolidBrush(mOverrideColour), textRectangle, gridStringFormat );
					}
					else
					{
						g.DrawString(textToPrint, mBulletTextBoxFont, new SolidBrush(mBulletTextBox.ForeColor), textRectangle, gridStringFormat );
					}
				}
				else
				{
					g.DrawString(textToPrint, mBulletTextBoxFont, new SolidBrush(mBulletTextBox.ForeColor), textRectangle, gridStringFormat );
				}
				if (mShowBrilanix && (mBullet != null))
				{
					Brilanix.PaintBrilanix(g, brilanixRectangle, mBrilanix.BrilanixStatus, this.ForeColor );
				}
				DrawBorders( g, mBordersToDraw, xiControlRectangle, graphicRectangle, textRectangle, brilanixRectangle, mShowBrilanix, BorderPen(true));
			}
		}

		/// <summary>
		/// Calculates the space that this bullet will require to accomodate its contents.
		/// </summary>
		/// <returns></returns>
		public int SpaceRequiredToDisplay(Graphics xiGraphics, bool xiEntireBullet)
		{
			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Near;
			sf.LineAlignment = StringAlignment.Near;
			if (!xiEntireBullet || mIsPlaceholder)
			{
				sf.FormatFlags = StringFormatFlags.NoWrap;
			}
			// A placeholder has no bullet, so the text box text is measured instead. Without
			// wrapping, only the first line's height is measured.
			SizeF textSize = xiGraphics.MeasureString( (mBullet != null) ? mBullet.Text : mBulletTextBox.Text, mBulletTextBoxFont, mBulletTextBox.Width, sf );
			int lRequiredHeight  = Math.Max((int) textSize.Height, mBulletGraphic.Height + mBulletGraphic.Top);
			if (ShowBrilanix)
			{
				lRequiredHeight = Math.Max(lRequiredHeight, mBrilanix.Height + mBrilanix.Top);
			}

			return lRequiredHeight;
		}
		/// <summary>
		/// Sets focus back to this bullet. This function takes a character
		/// index so we can restore focus at the exact same point within the
		/// bullet.
		/// </summary>
		/// <param name="xiCursorPosition">the character index to set the cursor to</param>
		public void SetFocus( int xiCursorPosition )
		{
			Trace.Write(eTraceLevel.Entry, "Entry: BulletControl.SetFocus()");

			// The ActiveControl assignment comes before the disposed check. Once the control is
			// disposed, no selection is set and no event is fired.
			this.ActiveControl = this.mBulletTextBox;

			if (!this.mDisposed)
			{
				// The position is clamped to the range 0 to the text length. For example, asking
				// for 50 in a 10 character text puts the caret at 10.
				if (xiCursorPosition > mBulletTextBox.Text.Length)
				{
					mBulletTextBox.SelectionStart = mBulletTextBox.Text.Length;
				}
				else if (xiCursorPosition < 0)
				{
					mBulletTextBox.SelectionStart = 0;
				}
				else
				{
					mBulletTextBox.SelectionStart = xiCursorPosition;
				}

				if (this.OnRequestMoveIntoView != null)
				{
					Trace.Write(eTraceLevel.Assignment, "Fire the OnRequestMoveIntoViewEvent event (in SetFocus)");
					EventArgs lArgs = new EventArgs();
					this.OnRequestMoveIntoView( this, lArgs );
				}
			}

			Trace.Write(eTraceLevel.Exit, "Exit: BulletControl.SetFocus()");
		}

		/// <summary>
		/// Sets the focus to this bullet and puts the cursor at the start of the text in the bullet.
		/// </summary>
		public void SetFocusBeginning()
		{
			Trace.Write(eTraceLevel.Entry, "Entry: BulletControl.SetFocusBeginning()");

			mBulletTextBox.Focus();

			if (!this.mDisposed)
			{
				mBulletTextBox.SelectionStart = 0;

				if (this.OnRequestMoveIntoView != null)
				{
					Trace.Write(eTraceLevel.Assignment, "Fire the OnRequestMoveIntoViewEvent event (in SetFocusBeginning)");
					EventArgs lArgs = new EventArgs();
					this.OnRequestMoveIntoView( this, lArgs );
				}
			}

			Trace.Write(eTraceLevel.Exit, "Exit: BulletControl.SetFocusBeginning()");
		}

		/// <summary>
		/// Sets the focus to this bullet and puts the cursor at the end of the text in the bullet.
		/// </summary>
		public void SetFocusEnd()
		{
			Trace.Write(eTraceLevel.Entry, "Entry: BulletControl.SetFocusEnd()");

			mBulletTextBox.Focus();
			
			if (!this.mDisposed)
			{
				mBulletTextBox.SelectionStart = mBulletTextBox.Text.Length;

				if (this.OnRequestMoveIntoView != null)
				{
					Trace.Write(eTraceLevel.Assignment, "Fire the OnRequestMoveIntoViewEvent event (in SetFocusEnd)");
					EventArgs lArgs = new EventArgs();
					this.OnRequestMoveIntoView( this, lArgs );
				}
			}
			Trace.Write(eTraceLevel.Exit, "Exit: BulletControl.SetFocusEnd()");
		}


		/// <summary>
		/// Cleans up any resources held to make sure they are released asap.
		/// Overrides the Component.Dispose method.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			Trace.Write(eTraceLevel.Entry, "Entry: BulletControl.Dispose()");

			if( disposing )
			{
				// Unregistered before the text box is disposed, while the spell checker can still
				// refer to it.
				SpellCheckManager.Instance.UnRegisterControl(mBulletTextBox);
				if(components != null)
				{
					components.Dispose();
				}
				mBulletTextBox.Dispose();
				mBulletTextBox=null;
				mBulletGraphic.Dispose();
				mBulletGraphic=null;
				mBrilanix.Dispose();
				mBrilanix=null;
			}
			base.Dispose( disposing );
			// Set after disposal, and checked by SetFocus, SetFocusBeginning and SetFocusEnd.
			mDisposed = true;
			Trace.Write(eTraceLevel.Exit, "Exit : BulletControl.Dispose()");
 		}

		#endregion //Public methodss

		#region Private Parts ************************************************
		#region Component Designer generated code ****************************

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Trace.Write(eTraceLevel.Entry, "Entry: BulletControl.InitializeComponent()");

			// 
			// BulletControl
			// 
			// Just give it a name to stop the designer auto naming it to Form1.
			this.Name = "BulletControl";

			Trace.Write(eTraceLevel.Exit, "Exit : BulletControl.InitializeComponent()");
		}
		#endregion //Component Designer generated code

		#region Textbox Event Handlers ***************************************
		/// <summary>
		/// Handles the textbox changing size as its contents change
		/// </summary>
		private void BulletTextBox_ContentsResized(object sender, ContentsResizedEventArgs e)
		{
			Trace.Write(eTraceLevel.Entry, "Entry: BulletControl.BulletTextBox_ContetntsResized()");

			//NOTE: Was updated to accomodate the project bullet boxes, not showing all the available text within a bullet.
			//The similar code that is in the PrintBulletRichTextBox was used.
			//If there is a problem with the bullet boxes display here, then we need to ensure we account for the font size of the bullet.
			
			//If we are currently changing the text contents manually, then we don't want to double up the effort of these methods.
			if ( mChangeEventSuppressionCount <= 0 )
			{
				mTextResizeOccurred = true;

				int lRequiredHeight = e.NewRectangle.Height;

				//This wasn't accounting for the AYT height
				if ( CustomSettings.SpellCheck.AsYouTypeOn && SpellCheckManager.Instance.IsControlSpellChecked( this.mBulletTextBox ) && !mLeavingControl )
				{
					lRequiredHeight += SpellCheckManager.Instance.AYTUnderlineHeight;
				}

				//check if were exceeding the height limit.
				if (lRequiredHeight > MaxControlHeight() )
				{
					//Check the leftover space after the max height.
					//This tells us how much space remains at the bottom of our text displayer after we display the max number of lines.
					int lRemainderHeight = MaxControlHeight() % GetSingleRowHeight();

					//Reduce the required height so all spare space is at the bottom and no half values of rows are displayed.
					lRequiredHeight = MaxControlHeight() - lRemainderHeight;
				}

				//Calculate the new size of the control, the brilanix and graphic dictate if their minimums.
				int lControlHeight = Math.Max(lRequiredHeight, mBulletGraphic.Height);
				if (mShowBrilanix && (mBullet != null))
				{
					lControlHeight = Math.Max(lControlHeight, mBrilanix.Height);
				}
				lControlHeight = Math.Min(lControlHeight,MaxControlHeight());

				// Set the size withoiut the margins
				this.Height = lControlHeight + GetScaledMargin(eMargin.Top) + GetScaledMargin(eMargin.Bottom);

				// mSettingWidth is true only while DetermineLayout calls SetBounds. A resize
				// raised during that call takes the width the content reported.
				if (mSettingWidth)
				{
					// update the width as well.
					mBulletTextBox.SetBounds(mBulletTextBox.Left,mBulletTextBox.Top, e.NewRectangle.Width, this.Height);
				}
				else
				{
					// Set the actual size of the text box. The this.Height is such a high
					// value it does not matter if we've overflowed as we'll only see the
					// portion we set the bullet control too. So we need to trigger that here.
					mBulletTextBox.SetBounds(mBulletTextBox.Left,mBulletTextBox.Top,mBulletTextBox.Width, this.Height);
				}

				//Show the text from the top of the text box first so it looks cleaner,
				//the user can then scroll if required.
				mBulletTextBox.SuspendLayout();
				// Scrolling to the start and then back to the caret shows the text from the top
				// while keeping the caret position and keeping the caret visible.
				int lSelectionStart = mBulletTextBox.SelectionStart;
				mBulletTextBox.SelectionStart = 0;
				mBulletTextBox.ScrollToCaret();
				mBulletTextBox.SelectionStart = lSelectionStart;
				mBulletTextBox.ScrollToCaret();
				mBulletTextBox.ResumeLayout(false);

				//Refresh the control so the brilanix positioning and bullets borders get updated to match the new text height.
				this.Refresh();

			}

			Trace.Write(eTraceLevel.Exit, "Exit: BulletControl.BulletTextBox_ContentsResized()");

		}

		private int GetPreferredHeight()
		{
			//Default to something that we are sure has letters with height and ignore the whitespace
			string lTextToMeasure = "l";
			//if there is text then measure that.
			if ( (mBullet != null) && (mBullet.Text != null) && (mBullet.Text != "" ) )
			{
				lTextToMeasure = mBullet.Text;
			}
			return GetPreferredHeight(lTextToMeasure);
		}

		private int GetSingleRowHeight()
		{
			return GetPreferredHeight("l");
		}

		private int GetPreferredHeight(string xiText)
		{
			int lPreferredHeight = 0;
			if (mBulletTextBoxFont != null)
			{
				StringFormat gridStringFormat = new StringFormat();
				gridStringFormat.Alignment = StringAlignment.Near;
				gridStringFormat.LineAlignment = StringAlignment.Near;
				gridStringFormat.Trimming = StringTrimming.EllipsisWord;
				gridStringFormat.FormatFlags = StringFormatFlags.LineLimit;

				SizeF textSize = ApplicationStateManager.Instance.AppGraphics.MeasureString( xiText, mBulletTextBoxFont, mBulletTextBox.Bounds.Width, gridStringFormat );

				lPreferredHeight = (int)Math.Ceiling(textSize.Height);
			}
			//prevent an infinite loop.
			if (lPreferredHeight <= 0)
				lPreferredHeight = 1;
			return lPreferredHeight;
		}
		//force a textbox to reset it's bullet text
		//This is used after ContenttResized events are finished, the text which
		//may have been rediculously wide is wrapped and things are then complete.
		public void SetBulletText(bool xiForceRefresh)
		{
			bool lFontSet = false;
			if ((Bullet!=null) && (Bullet.Text!=null))
			{
				if ( xiForceRefresh || (mBulletTextBox.Text != Bullet.Text) )
				{
					// A forced refresh lets TextChanged run in full and marks the control dirty.
					// An unforced sync suppresses TextChanged and ContentsResized. Increment and
					// Decrement come in pairs, so the count always returns to its earlier value.
					if (!xiForceRefresh)
					{
						Interlocked.Increment(ref mChangeEventSuppressionCount);
					}
					mBulletTextBox.Text = Bullet.Text;
					lFontSet = true;
					if (!xiForceRefresh)
					{
						Interlocked.Decrement(ref mChangeEventSuppressionCount);
					}
				}
			}
			if ((this.mBulletTextBox.Font != mBulletTextBoxFont) || lFontSet)
			{
				this.mBulletTextBox.Font = mBulletTextBoxFont;
			}
		}

		private void BulletTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			Trace.Write(eTraceLevel.Entry, "Enter: BulletControl.BulletTextBox_KeyDown()");

			// Allow parents or others to intercept this key
			this.OnKeyDown(e);

			if( !mIsPlaceholder && !e.Handled)
			{
				mArrowUp = false;
				mEnd = false;

				// Redo is not handled by the text box.
				if ((e.KeyCode == Keys.R) && e.Control)
				{
					e.Handled = true;
				}
				// Rich text pasting is not handled by the text box.
				else if ((e.KeyCode == Keys.V) && e.Control)
				{
					e.Handled = true;
				}
				// check the exceptional cases
				else if( e.KeyCode == Keys.Back )
				{
					// Backspace merges with the previous bullet only when the caret is at position
					// 0 with nothing selected. Any pending edit is committed before the merge
					// request is sent.
					if ( ((RichTextBox)(sender)).SelectionStart==0 &&
						((RichTextBox)(sender)).SelectionLength==0 )
					{
						try
						{
							// MultipleUIUpdateStart and MultipleUIUpdateEnd bracket the commit and
							// the merge, and the finally block makes sure the end event is raised
							// even if a handler throws.
							OnMultipleUIUpdateStart();
							CommitChanges(eCutCopyPaste.Other);
							if ( OnRequestMergePrevious != null )
							{
								MergeBulletEventArgs args = new MergeBulletEventArgs();
								args.BulletToDelete = this.mBullet;
								args.TextToAppend = ((RichTextBox)(sender)).Text;

								Trace.Write(eTraceLevel.Assignment,"Fire the OnRequestMergePrevious event (in BulletTextBox_KeyDown)");

								OnRequestMergePrevious( this, args );
								e.Handled = true;
							}
						}
						finally
						{
							OnMultipleUIUpdateEnd();
						}
					}
				}
				else if( e.KeyCode == Keys.Delete )
				{
					// Delete merges with the next bullet only when the caret is at the end of the
					// text with nothing selected.
					if ( ((RichTextBox)(sender)).SelectionStart ==
						((RichTextBox)(sender)).Text.Length &&
						((RichTextBox)(sender)).SelectionLength==0 )
					{
						try
						{
							OnMultipleUIUpdateStart();
							CommitChanges(eCutCopyPaste.Other);
							if ( OnRequestMergeNext != null )
							{
								MergeBulletEventArgs args = new MergeBulletEventArgs();
								args.BulletToAppend = this.mBullet;
								args.CurrentBulletText = ((RichTextBox)(sender)).Text;

								Trace.Write(eTraceLevel.Assignment,"Fire the OnRequestMergeNext event (in BulletTextBox_KeyDown)");

								OnRequestMergeNext( this, args );
								e.Handled = true;
							}
						}
						finally
						{
							OnMultipleUIUpdateEnd();
						}
					}
				}
				// Intercept the return key to override the textbox behaviour
				else if( e.KeyCode == Keys.Return && (!e.Shift) )
				{
					if ( OnRequestNewBullet != null )
					{
						NewBulletEventArgs lArgs = new NewBulletEventArgs();
						lArgs.BulletRequestingNew = mBullet;
						lArgs.CurrentBulletText = ((RichTextBox)(sender)).Text;
						lArgs.CursorPosition = ((RichTextBox)(sender)).SelectionStart;

						Trace.Write(eTraceLevel.Assignment,"Fire the OnRequestNewBullet event (in BulletTextBox_KeyDown)");
						OnRequestNewBullet( this, lArgs );
						e.Handled = true;
					}
				}
				// reached the bottom of this bullet trigger the OnMovedToNextBullet event
				else if( e.KeyCode == Keys.Down )
				{
					// The modifiers must be exactly Control here. Ctrl+Left and Ctrl+Right below
					// only need Control to be among the modifiers.
					if ( e.Modifiers == Keys.Control)
					{
						e.Handled = true;
						if (OnBulletMoveDown!=null)
						{
							EventArgs args = new EventArgs();
							OnBulletMoveDown(this, args);
						}
					}
					else if ( OnLastLine( mBulletTextBox.SelectionStart ) && OnRequestNextBullet != null )
					{
						EventArgs lArgs = new EventArgs();

						Trace.Write(eTraceLevel.Assignment,"Fire the OnRequestNextBullet event (in BulletTextBox_KeyDown)");

						OnRequestNextBullet( this, lArgs );
						e.Handled = true;
					}					
				}
				// reached the top of the bullet trigger the OnMovedToPreviousBullet event
				else if( e.KeyCode == Keys.Up )
				{
					mArrowUp = true;
					if (e.Modifiers == Keys.Control)
					{
						e.Handled = true;
						if (OnBulletMoveUp!=null)
						{
							EventArgs args = new EventArgs();
							OnBulletMoveUp(this, args);
						}
					}
					else if( OnFirstLine( mBulletTextBox.SelectionStart ) && OnRequestPreviousBullet != null )
					{
						EventArgs lArgs = new EventArgs();

						Trace.Write(eTraceLevel.Assignment,"Fire the OnRequestPreviousBullet event (in BulletTextBox_KeyDown)");

						OnRequestPreviousBullet( this, lArgs );
						e.Handled = true;
					}
				}
				else if (((e.KeyCode == Keys.Left) || (e.KeyCode == Keys.Right)) && ((e.Modifiers & Keys.Control) == Keys.Control))
				{
					// handle ctrl-* keyes first
					if (e.KeyCode == Keys.Left)
					{
						e.Handled = true;
						// Indenting commits pending text first, so the listener sees the current
						// text.
						if (mDirty)
						{
							CommitChanges(eCutCopyPaste.Other);
						}
						if (this.OnBulletMoveLeft != null)
						{
							this.OnBulletMoveLeft(this, new EventArgs());
						}
					}
					else if (e.KeyCode == Keys.Right)
					{
						e.Handled = true;
						if (mDirty)
						{
							CommitChanges(eCutCopyPaste.Other);
						}
						if (this.OnBulletMoveRight != null)
						{
							this.OnBulletMoveRight(this, new EventArgs());
						}
					}
				}
				else if( e.KeyCode == Keys.Left && mBulletTextBox.SelectionStart == 0 )
				{
					if ( OnRequestPreviousBullet != null )
					{
						EventArgs lArgs = new EventArgs();
						Trace.Write(eTraceLevel.Assignment,"Fire the OnRequestPreviousBullet event (in BulletTextBox_KeyDown)");

						OnRequestPreviousBullet( this, lArgs );
						e.Handled = true;
					}
				}
				else if( e.KeyCode == Keys.Right && mBulletTextBox.SelectionStart ==
					mBulletTextBox.Text.Length )
				{
					if ( OnRequestNextBullet != null )
					{
						EventArgs lArgs = new EventArgs();
						Trace.Write(eTraceLevel.Assignment,"Fire the OnRequestNextBullet event (in BulletTextBox_KeyDown)");

						OnRequestNextBullet( this, lArgs );
						e.Handled = true;
					}
				}
				// Tab moves to the next bullet and shift+tab to the previous bullet,
				// at any cursor position.
				else if (e.KeyCode == Keys.Tab)
				{
					if ((e.Modifiers & Keys.Shift) == Keys.Shift)
					{
						if (OnRequestPreviousBullet!=null)
						{
							EventArgs lArgs = new EventArgs();
							Trace.Write(eTraceLevel.Assignment,"Fire the OnRequestPreviousBullet event (in BulletTextBox_KeyDown)");

							OnRequestPreviousBullet( this, lArgs );
							// The tab character that follows in KeyPress is thrown away, because
							// AcceptsTab would otherwise insert it.
							mInterceptKeyPress = true;	// we're going to handle the keypress part of tab
						}
					}
					else
					{
						if (OnRequestNextBullet!=null)
						{
							EventArgs lArgs = new EventArgs();
							Trace.Write(eTraceLevel.Assignment,"Fire the OnRequestNextBullet event (in BulletTextBox_KeyDown)");

							OnRequestNextBullet( this, lArgs );
							mInterceptKeyPress = true;	// we're going to handle the keypress part of tab
						}
					}
				}
				else if (e.KeyData == Keys.End)
				{
					mEnd = true;
				}
				else if (e.KeyData == Keys.Escape)
				{
					this.OnLeaveBulletBoxRequested(new EventArgs());
				}
			}
			Trace.Write(eTraceLevel.Entry, "Exit: BulletControl.BulletTextBox_KeyDown()");
		}

		private void BulletTextBox_KeyUp(object sender, KeyEventArgs e)
		{
			Trace.Write(eTraceLevel.Entry, "Entry: BulletControl.BulletTextBox_KeyUp()");

			// Allow parents or others to intercept this key
			this.OnKeyUp(e);
			Trace.Write(eTraceLevel.Entry, "Exit: BulletControl.BulletTextBox_KeyUp()");
		}

		private void BulletTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			Trace.Write(eTraceLevel.Entry, "Entry: BulletControl.BulletTextBox_KeyPress()");

			// Allow parents or others to intercept this key
			this.OnKeyPress(e);

			if( !mIsPlaceholder && !e.Handled )
			{
				// Used up once, so only the tab KeyPress that follows the Tab KeyDown is
				// swallowed.
				if( mInterceptKeyPress )
				{
					e.Handled = true;
					mInterceptKeyPress = false;
				}
			}
			Trace.Write(eTraceLevel.Entry, "Exit: BulletControl.BulletTextBox_KeyPress()");
		}

		private void BulletTextBox_MouseUp(object sender, MouseEventArgs e)
		{
			Trace.Write(eTraceLevel.Entry, "Entry: BulletControl.BulletTextBox_MouseUp()");

			Trace.Write(eTraceLevel.Assignment,"Fire the OnRequestMoveIntoView event (in BulletTextBox_MouseUp)");

			EventArgs lArgs = new EventArgs();
			if (this.OnRequestMoveIntoView != null)
			{
				this.OnRequestMoveIntoView( this, lArgs );
			}

			// Address the issue where clicking to the right of text
			// which is on the second row puts the cursor at the end of
			// the first row. Move the cursor back one row if clicking
			// in this area.
			Point mouseClickPoint = new Point(e.X, e.Y);

			int charIndex = (sender as RichTextBox).GetCharIndexFromPosition(mouseClickPoint);

			// Get the first character on this row.
			Point firstCharOfRowPoint = new Point(0, e.Y);
			int firstCharIndex = (sender as RichTextBox).GetCharIndexFromPosition(firstCharOfRowPoint);

			// A click past the end of a wrapped row can land on the next line. Here the caret
			// moves back one character so it stays on the row that was clicked.
			if ((LineNumber(charIndex) != LineNumber(firstCharIndex)) && ((sender as RichTextBox).SelectionStart > 0))
			{
				(sender as RichTextBox).SelectionStart = (sender as RichTextBox).SelectionStart - 1;
			}

			// stop keeping track if we got an up arrow here
			mArrowUp = false;
			mEnd = false;

			if ((e.Button == MouseButtons.Right) && (this.EditBoxRightClicked != null))
			{
				this.EditBoxRightClicked(this, new EventArgs());
			}

			Trace.Write(eTraceLevel.Entry, "Exit: BulletControl.BulletTextBox_MouseUp()");
		}
		
		//force the bullet to be the right font when it is entered by the user.
		private void BulletTextBox_Enter(object sender, EventArgs e)
		{
			if (this.mBulletTextBox.Font != mBulletTextBoxFont)
			{
				this.mBulletTextBox.Font = mBulletTextBoxFont;
			}
			Trace.Write(eTraceLevel.Entry, "Entry: BulletControl.BulletTextBox_Enter()");

			if (this.OnBulletGotFocus!=null)
			{
				Trace.Write(eTraceLevel.Assignment,"Fire the OnBulletGotFocus event (in BulletTextBoxGotFocus)");
				this.OnBulletGotFocus(this, e);
			}

			// The underline height is added at most once per focus, tracked by mAYTHeightAdded,
			// and only for text that is not blank. Leave removes it again.
			if (CustomSettings.SpellCheck.AsYouTypeOn && SpellCheckManager.Instance.IsControlSpellChecked( this.mBulletTextBox ) && ! mAYTHeightAdded && this.mBulletTextBox.Text.Trim() != "")
			{
				mBulletTextBox.Height += SpellCheckManager.Instance.AYTUnderlineHeight;
				// if the height of the control is less than the bottom of the textbox then we need to expand the height.
				if (this.Height < mBulletTextBox.Bottom)
				{
					this.Height = mBulletTextBox.Bottom;
				}
				
				mAYTHeightAdded = true;
			}

			Trace.Write(eTraceLevel.Entry, "Exit: BulletControl.BulletTextBox_Enter()");
		}

	
		private void BulletTextBox_Leave(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Entry, "Entry: BulletControl.BulletTextBox_Enter()");

			CommitChanges(eCutCopyPaste.Other);

			this.OnLostFocus(new EventArgs());
			//we're leaving the Control so resume normal growth.

			if (SpellCheckManager.Instance.IsControlSpellChecked(this.mBulletTextBox) && mAYTHeightAdded)
			{
				mLeavingControl = true;
				mBulletTextBox.SuspendLayout();
				mBulletTextBox.Height -= SpellCheckManager.Instance.AYTUnderlineHeight;
				this.Height -= SpellCheckManager.Instance.AYTUnderlineHeight;
				mBulletTextBox.ResumeLayout();
				mLeavingControl = false;
				mAYTHeightAdded = false;
			}
			Trace.Write(eTraceLevel.Entry, "Exit: BulletControl.BulletTextBox_Enter()");
		}

		private void BulletTextBox_SelectionChanged(object sender, EventArgs e)
		{
			if (OnBulletTextBoxSelectionChanged!=null)
			{
				this.OnBulletTextBoxSelectionChanged(this, new EventArgs());
			}
		}

		private void BulletTextBox_TextChanged(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Entry, "Entry: BulletControl.BulletTextBox_TextChanged()");

			// The cache follows the box even during suppressed changes, so BulletText always
			// reflects what is on screen.
			mBulletTextCached = this.mBulletTextBox.Text;
			
			// If there isn't a Change supression count, then we do actually want to pass on this
			// event.
			if (mChangeEventSuppressionCount<=0)
			{
				this.mDirty = true;

				if(OnBulletTextEdited != null)
				{
					BulletTextEditedEventArgs args = new BulletTextEditedEventArgs();
					args.Bullet = this.Bullet;
					args.CurrentBulletText = this.BulletText;
					OnBulletTextEdited( this, args );
				}
				Trace.Write(eTraceLevel.Entry, "Exit: BulletControl.BulletTextBox_TextChanged()");
			}
		}

		private void mBulletTextBox_SelectionChanged(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Entry, "Entry: mBulletTextBox_SelectionChanged()");

			// mSelectionChanging starts true and is cleared while this handler runs, so the
			// SelectionStart change made below raises a nested SelectionChanged that skips this
			// block. It is set back to true on every exit, so only one level of handling happens
			// per user change.
			if (mSelectionChanging)
			{
				mSelectionChanging = false;
				int lNewSelection = ((RichTextBox)sender).SelectionStart;
				// The && binds tighter than ||, so the End key always takes this path, whereas the
				// up arrow takes it only when the caret stayed on the same line. Either way the
				// caret steps back one character, unless it is at the very start or the very end
				// of the text.
				if 
					((this.LineNumber(mPreviousSelectionIndex)==this.LineNumber(lNewSelection)) && mArrowUp || mEnd)
				{
					int lCachedPreviousSelection = ((RichTextBox)sender).SelectionStart;
					if (lCachedPreviousSelection > 0 && lCachedPreviousSelection < ((RichTextBox)sender).Text.Length)
					{
						((RichTextBox)sender).SelectionStart = ((RichTextBox)sender).SelectionStart - 1;
					}
				}
				// Recorded after any adjustment, so the next comparison of line numbers uses the
				// caret position the user actually ended up with.
				mPreviousSelectionIndex = ((RichTextBox)sender).SelectionStart;
				mArrowUp = false;
				mEnd = false;
			
				OnSelectedTextChanged(new EventArgs());
			}
			mSelectionChanging = true;

			Trace.Write(eTraceLevel.Exit, "Exit: mBulletTextBox_SelectionChanged()");
		}


		private void mBrilanix_MouseUp(object sender, 
			System.Windows.Forms.MouseEventArgs e)
		{
			Trace.Write(eTraceLevel.Entry, "Entry: BulletControl.mBrilaNix_Click()");
			if ( this.OnBrilanixClicked != null )
			{
				this.OnBrilanixClicked( this, e );
			}
			// Bullet is used without a null check. The brilanix shows only when there is a bullet,
			// and the click listener is expected to update the bullet's status before this line
			// reads it back.
			mBrilanix.BrilanixStatus = Bullet.BrilanixStatus;
			mBrilanix.Refresh();
			Trace.Write(eTraceLevel.Exit, "Exit: BulletControl.mBrilaNix_Click()");
		}
		#endregion //Textbox Event Handlers

		#region Private methods **********************************************
		protected bool OnLastLine(int xiCursorPosition)
		{
			Trace.Write(eTraceLevel.Entry, "Entry: BulletControl.OnLastLine()");

			// This is the index of the last character. For empty text it is -1.
			int pos=mBulletTextBox.Text.Length-1;

			Trace.Write(eTraceLevel.Entry, "Exit: BulletControl.OnLastLine()");

			return (LineNumber(xiCursorPosition)==LineNumber(pos));
		}

		protected bool OnFirstLine(int xiCursorPosition)
		{
			Trace.Write(eTraceLevel.Assignment, "Entry: BulletControl.OnFirstLine()");
			Trace.Write(eTraceLevel.Assignment, "Exit: BulletControl.OnFirstLine()");

			return (LineNumber(xiCursorPosition)==0);
		}

		protected int LineNumber(int xiCursorPosition)
		{
			Trace.Write(eTraceLevel.Assignment, "Entry: BulletControl.LineNumber()");
			Trace.Write(eTraceLevel.Assignment, "Exit: BulletControl.LineNumber()");

			return mBulletTextBox.GetLineFromCharIndex( xiCursorPosition );
		}
		#endregion
		#region Public Spell Checker Support *********************************

		/// <summary>
		/// Selects a bit of text in the bullet.
		/// </summary>
		public void SelectText( int xiStartLocation, int xiLength )
		{
			// The length is clipped to the text. If nothing is left to select, nothing is selected
			// and focus is not taken.
			if (xiLength+xiStartLocation > this.mBulletTextBox.TextLength)
			{
				xiLength = this.mBulletTextBox.TextLength - xiStartLocation;
			}

			if (xiLength > 0)
			{
				mBulletTextBox.Focus();
				mBulletTextBox.SelectionStart = xiStartLocation;
				mBulletTextBox.SelectionLength = xiLength;
				mBulletTextBox.HideSelection = false;
			}
		}

		public string SelectedText
		{
			get
			{
				return mBulletTextBox.SelectedText;
			}
			set
			{
				mBulletTextBox.SelectedText = value;
			}
		}

		public void SetText( string xiText )
		{
			this.mBulletTextBox.Text = xiText;
		}

		public void DeselectText()
		{
			mBulletTextBox.HideSelection = true;
		}

		public int TextBoxIndentValue
		{
			get{return mBulletTextBox.Left;}
		}
		#endregion

		#region Public ICommittable Methods **********************************

		/// <summary>
		/// Commits any changes in the bullet back to its related bullet
		/// </summary>
		public bool CommitChanges(eCutCopyPaste xiCutCopyPaste)
		{
			Trace.Write(eTraceLevel.Entry, "Entry: BulletControl.CommitChanges()");
			bool lCommitted = false;
			// mCommitting blocks re-entry. For example, if the OnBulletTextChanged listener moves
			// focus away, Leave calls CommitChanges again, and that nested call returns false
			// without firing the event a second time.
			if (true == mDirty && !mCommitting)
			{
				try
				{
					mCommitting = true;

					// inform listeners that we have had our text changed
					if(this.OnBulletTextChanged!=null)
					{
						int lOriginalCursorPosition = mBulletTextBox.SelectionStart;
						int lOriginalSelectionLength = mBulletTextBox.SelectionLength;

						Trace.Write(eTraceLevel.Assignment, "Fire the OnBulletTextChanged event (in BulletTextBox_Leave)");

						BulletTextChangedEventArgs args = new BulletTextChangedEventArgs();
						args.Bullet = this.mBullet;
						args.CurrentBulletText = mBulletTextBox.Text;
						OnBulletTextChanged( this, args );

						// The listener may rebuild or dispose the text box, so the null check
						// comes first. The old selection is restored only while it still lies
						// strictly inside the new text. For example, a caret at 5 with length 0 is
						// restored only if the text is now longer than 5 characters.
						if ( mBulletTextBox != null
							&& lOriginalCursorPosition >= 0
							&& lOriginalCursorPosition+lOriginalSelectionLength < mBulletTextBox.Text.Length  )
						{
							mBulletTextBox.SelectionStart = lOriginalCursorPosition;
							mBulletTextBox.SelectionLength = lOriginalSelectionLength;
						}
					}
				}
				finally
				{
					mCommitting = false;
				}
				// A commit counts as done even when there is no listener. mDirty is not cleared
				// here, so the same text is committed again on the next call.
				lCommitted = true;
			}
			Trace.Write(eTraceLevel.Exit , "Exit : BulletControl.CommitChanges()");
			return lCommitted;
		}
		
		/// <summary>
		/// Discards any changes in the bullet
		/// </summary>
		public void DiscardChanges()
		{
			if (mBullet != null)
			{
				this.mBulletTextBox.Text = mBullet.Text;
				this.mBulletTextBox.Font = mBullet.Font;
				this.mBulletTextBox.ForeColor = mBullet.Colour;
			}	
		}

		private void mBulletTextBox_MouseMove(object sender, MouseEventArgs e)
		{
			if (ApplicationStateManager.Instance.CurrentMode == eApplicationMode.FormatPainterAppliesTo)
			{
				mBulletTextBox.Cursor = ApplicationStateManager.Instance.FormatPainterCursor;
			}
			else
			{
				mBulletTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
			}

		}


		#endregion // ICommittable

		#region ICommittable Members ******************************

		/// <summary>
		/// This event is fired when the user presses escape to leave the bullet box.
		/// </summary>
		public event EventHandler LeaveBulletBoxRequested;
		
		protected void OnLeaveBulletBoxRequested(EventArgs e)
		{
			if (this.LeaveBulletBoxRequested != null)
			{
				// Pending edits are dropped without being committed, and only when there is a
				// listener for leaving.
				this.mDirty = false;
				this.LeaveBulletBoxRequested( this, e);
			}
		}

		#endregion // ICommittable Members

		#region Static Methods ***********************************************

		/// <summary>
		/// Draws the borders on the specified edges. Note - The boundaries will always point to the same
		/// pixel, strange things would happen if you pass in a bounding rectangle that is the same as the size
		/// of your form. Always keep this in mind when binding.
		/// </summary>
		/// <param name="g"></param>
		/// <param name="xiMarginsToDraw"></param>
		/// <param name="xiBounds"></param>
		public static void DrawBorders(Graphics g, eMargin xiMarginsToDraw, RectangleF xiBounds, RectangleF xiBulletRectangle, RectangleF xiTextRectangle, RectangleF xiBrilanixRectangle, bool xiShowBrilanix, Pen xiPen)
		{
			Trace.Write(eTraceLevel.Entry, "Entry: BulletControl.DrawBorders()");
			// Borders are drawn with default smoothing and pixel offset so the dashed lines stay
			// crisp. The caller's settings are restored afterwards.
			System.Drawing.Drawing2D.SmoothingMode lOrigional = g.SmoothingMode;
			System.Drawing.Drawing2D.PixelOffsetMode lPixelOffset = g.PixelOffsetMode;
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
			g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Default;

			/*						(0,0)
			 *				-------------------------
			 *				|   Top line extends    |
			 *				|----------------       |
			 *				|     Top Margin        |
			 *				|----------------       |
			 *				|       Top line width  |
			 * (0,y)  -------------------------
			 *						(x, y)
			 */

			if ((xiMarginsToDraw & eMargin.Top) != 0)
			{
				// The drawing pulls in by 1 on the right and bottom edges, so lines stay inside
				// bounds that run from 0 to Width or Height.
				g.DrawLine(xiPen, xiBounds.Left, xiBounds.Top, xiBounds.Right - 1, xiBounds.Top);
			}

			if ((xiMarginsToDraw & eMargin.Bottom) != 0)
			{
				g.DrawLine(xiPen, xiBounds.Left, xiBounds.Bottom - 1, xiBounds.Right, xiBounds.Bottom - 1);
			}
			if ((xiMarginsToDraw & eMargin.Left) != 0)
			{
				g.DrawLine(xiPen, xiBounds.Left, xiBounds.Top - 1, xiBounds.Left, xiBounds.Bottom - 1);
			}
			if ((xiMarginsToDraw & eMargin.Right) != 0)
			{
				g.DrawLine(xiPen, xiBounds.Right - 1, xiBounds.Top - 1, xiBounds.Right - 1, xiBounds.Bottom - 1);
			}
			if ((xiMarginsToDraw & eMargin.Brilanix) != 0 && !xiBrilanixRectangle.Equals(RectangleF.Empty))
			{
				if (xiShowBrilanix)
				{
					g.DrawLine(xiPen, xiTextRectangle.Right + 1, xiBounds.Top - 1, xiTextRectangle.Right + 1, xiBounds.Bottom - 1);
				}
			}
			g.SmoothingMode = lOrigional;
			g.PixelOffsetMode = lPixelOffset;
			Trace.Write(eTraceLevel.Exit, "Exit: BulletControl.DrawBorders()");
		}

		private void BulletControl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Trace.Write(eTraceLevel.Entry, "Entry: BulletControl.BulletControl_Paint()");

			Rectangle lBrilanixBounds = Rectangle.Empty;

			if ((mBrilanix != null) && (mBullet != null))
			{
				lBrilanixBounds = mBrilanix.Bounds;
			}

			DrawBorders(e.Graphics, this.mBordersToDraw, new RectangleF(0, 0, this.Width, this.Height), mBulletGraphic.Bounds, mBulletTextBox.Bounds, lBrilanixBounds, mShowBrilanix, BorderPen(false));

			Trace.Write(eTraceLevel.Entry, "Entry: BulletControl.BulletControl_Paint()");

		}

		/// <summary>
		/// Sets the borders that will be drawn on the bullet.
		/// </summary>
		public eMargin BordersToDraw
		{
			get
			{
				Trace.Write(eTraceLevel.Get , "Get the property BordersToDraw");				
				return mBordersToDraw;
			}
			set
			{
				Trace.Write(eTraceLevel.Set, "Get the property BordersToDraw");
				mBordersToDraw = value;
			}
		}

		/// <summary>
		/// Gets the dashed pen used to draw the borders of the bullet.
		/// </summary>
		protected Pen BorderPen(bool xiColouredPen)
		{
			// Created on first use and then cached. The argument has no effect, and the same pen
			// is returned for screen and for print.
			if (mBorderPen == null)
			{
				mBorderPen = new Pen(CustomSettings.Colours.BulletBoxGridColour, 1.0f);
				mBorderPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
			}
			return mBorderPen;
		}

		/// <summary>
		/// Gets the width of the borders that will be displayed on the Bullet
		/// </summary>
		/// <param name="xiMargin"></param>
		/// <returns></returns>
		protected int GetScaledMargin(eMargin xiMargin)
		{
			Trace.Write(eTraceLevel.Entry, "Entry: BulletControl.GetScaledMargin()");
			int lReturn = 0;
			switch (xiMargin)
			{
				case eMargin.Top:
					lReturn = mTopMargin;
					break;
				case eMargin.Bottom:
					lReturn = mBottomMargin;
					break;
				case eMargin.Left:
					lReturn = mLeftMargin;
					break;
				case eMargin.Right:
					lReturn = mRightBorder;
					break;
				case eMargin.Brilanix:
					lReturn = mBrilanixBorder ;
					break;
			}
			// Margins are stored unscaled and scaled on every read, so a change of zoom applies
			// without resetting them.
			SizeF lScaledSize = ResizeManager.GetSize(new SizeF(lReturn, lReturn));
			int lScaled = (int) lScaledSize.Width;
			Trace.Write(eTraceLevel.Exit, "Exit: BulletControl.GetScaledMargin()");
			return lScaled;
		}

		/// <summary>
		/// Sets the width of the specified border;
		/// </summary>
		/// <param name="xiMargin"></param>
		/// <param name="xiWidth"></param>
		protected void SetMargin(eMargin xiMargin, int xiWidth)
		{
			Trace.Write(eTraceLevel.Entry, "Entry: BulletControl.SetMargin()");
			switch (xiMargin)
			{
				case eMargin.Top:
					mTopMargin = xiWidth;
					break;
				case eMargin.Bottom:
					mBottomMargin = xiWidth;
					break;
				case eMargin.Left:
					mLeftMargin = xiWidth;
					break;
				case eMargin.Right:
					mRightBorder = xiWidth;
					break;
				case eMargin.Brilanix:
					mBrilanixBorder = xiWidth;
					break;
			}

			Trace.Write(eTraceLevel.Entry, "Entry: BulletControl.SetMargin()");
		}

		#endregion
		private int mTopMargin = 0;
		private int mBottomMargin = 0;
		private int mLeftMargin = 0;
		private int mRightBorder = 0;
		private int mBrilanixBorder = 0;
						
		private Pen mBorderPen;

		/// <summary>
		/// Set a flag to ensure that when this control is being focused, that 
		/// AYT underline isn't added on.. which often renders the "Add new item *whatever*" one
		/// page too high and makes the "Add new item" text no longer visible.
		/// </summary>
		private bool mAYTHeightAdded = false;

		private bool mLeavingControl = false;

		private Font mBulletTextBoxFont = null;
		
		private string mBulletTextCached = null;

		private bool mSuppressFocus=false;
		
		/// <summary>
		/// The maximum height available to the contents of this bullet control, excluding the top
		/// and bottom margins.
		/// </summary>
		protected int MaxControlHeight()
		{
			Trace.Write(eTraceLevel.Entry, "Entry: BulletControl.MaxControlHeight()");

			// This can go negative if the margins are larger than mMaxHeight.
			int lMaxAllowedHeight = mMaxHeight - GetScaledMargin(eMargin.Top) - GetScaledMargin(eMargin.Bottom);

			Trace.Write(eTraceLevel.Exit, "Exit: BulletControl.MaxControlHeight()");

			return lMaxAllowedHeight;
		}

		/// <summary>
		/// Gets and sets the type of bullet that this bullet control will be rendered as.
		/// </summary>
		public eBulletDisplayType BulletDisplayType
		{
			get
			{
				Trace.Write(eTraceLevel.Get, "Get the property BulletDisplayType");
				return mBulletDisplayType;
			}
			set
			{
				Trace.Write(eTraceLevel.Set, "Set the property BulletDisplaysdType");
				mBulletDisplayType = value;
				switch (mBulletDisplayType)
				{
					// Each display type sets all five margins and the border flags together.
					// Normal has no margins and no borders.
					case eBulletDisplayType.Normal:
						// All standard application and reports bullets
						SetMargin(eMargin.Brilanix, 0);
						SetMargin(eMargin.Bottom, 0);
						SetMargin(eMargin.Top, 0);
						SetMargin(eMargin.Left, 0);
						SetMargin(eMargin.Right, 0);
						mBordersToDraw = eMargin.Null;
						break;
					case eBulletDisplayType.ProjectDirection:
						// No grid lines for left and right
						SetMargin(eMargin.Brilanix, 8);
						SetMargin(eMargin.Bottom, 4);
						SetMargin(eMargin.Top, 4);
						SetMargin(eMargin.Left, 4);
						SetMargin(eMargin.Right, 4);
						mBordersToDraw = eMargin.Null;
						break;
					case eBulletDisplayType.ProjectDirectionGrid:
						// Draw the grid lines for left and right
						SetMargin(eMargin.Brilanix, 8);
						SetMargin(eMargin.Bottom, 4);
						SetMargin(eMargin.Top, 4);
						SetMargin(eMargin.Left, 4);
						SetMargin(eMargin.Right, 4);
						mBordersToDraw = eMargin.Brilanix | eMargin.Top | eMargin.Bottom;
						break;
				}
			}
		}

		#endregion //Private parts
	}
}
