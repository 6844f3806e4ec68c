/*
 * Edits the name of a timeline item in place: a borderless rich text box is sized and placed over
 * the item's text rectangle, registered with the spell checker, and grows or shrinks with its
 * content between a minimum and a maximum height. Escape, Return or loss of focus ends the edit.
 * The code tidies up first and then raises OnEditCompleted with the original and the new text; for
 * Escape both are the original. While the control has a parent it saves and clears the
 * application-wide selection, publishes a text selection when text is highlighted, and restores
 * the saved selection when removed. The ICommittable and ITextPasteTarget members let cut, copy,
 * paste and commit commands act on the box.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using ILOG.Views.Gantt.Data;
using ILOG.Views.Gantt.Windows.Forms;
using ILOG.Views;
using TalraBex.Common;
using TalraBex.Utils.DrawItems;
using TalraBex.ControlLib.SpellChecker;
using TalraBex.ControlLib.Events;
using TalraBex.ControlLib.Timeline.Data;
using TalraBex.ConfigLibrary;
using TalraBex.Controller;
using TalraBex.DataModel;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Timeline
{
	public class TextInputArea : System.Windows.Forms.UserControl, ICommittable, ITextPasteTarget
	{
        #region rtb
        /// <summary>
        /// RTB with modifications to enable paste
        /// </summary>
        public class TextInputAreaRichTextBox : RichTextBox
        {
            protected override bool ProcessCmdKey(ref Message xiMsg, Keys xiKeyData)
            {
                // Only the two key message codes checked here are handled.
                if (xiMsg.Msg == 0x100 || xiMsg.Msg == 0x104)
                {
                    if (((xiKeyData & Keys.Control) == Keys.Control) && ((xiKeyData & Keys.KeyCode) == Keys.V) ||
                        ((xiKeyData & Keys.Shift) == Keys.Shift) && ((xiKeyData & Keys.KeyCode) == Keys.Insert))
                    {
                        // Returning true marks Ctrl+V or Shift+Insert as handled when the
                        // application clipboard holds one of its own objects, so the rich text box
                        // does no native paste of its own; otherwise key handling is left to the
                        // base class.
                        if (TalraBexClipboard.Instance.HasTalraBexObject)
                        {
                            return true;
                        }
                    }
                }

                return base.ProcessCmdKey(ref xiMsg, xiKeyData);
            }
        }
        #endregion

        #region Fields
		//Events
		public delegate void EditCompleted(object sender, EditItemTextEventArgs e);
		public event EditCompleted OnEditCompleted;
	
		private System.ComponentModel.Container components = null;

		//data
		protected RichTextBox							mTextBox = null;
		protected ItemDrawDetailsBase					mItemDraw;
		protected string								mOriginalText;
		protected ILOGTimelineEntry						mItem;
		protected ScheduleSheet							mSheet;

		/// <summary>
		/// True while the constructor builds the box, so that ContentsResized ignores early size
		/// changes.
		/// </summary>
		protected bool									mAlteringTextBox;
		/// <summary>
		/// Example: a text rectangle 30 high with xiMaxHeight 20 gives mMinHeight 20;
		/// ContentsResized clamps to this range.
		/// </summary>
		protected int									mMaxHeight, mMinHeight;
		/// <summary>
		/// Set only for the duration of a focus-loss commit, so other code can tell that case apart
		/// through LosingFocus.
		/// </summary>
		private bool									mLosingFocus; // = false;
		internal bool LosingFocus
		{
			get
			{
				return mLosingFocus;
			}
			set
			{
				mLosingFocus = value;
			}
		}
		/// <summary>
		/// The location given at construction; SetCursorPosition compares it with Top after
		/// ContentsResized may have moved the control up.
		/// </summary>
		private Point									mStartingPosition;

		/// <summary>
		/// Selection saved when the control gains a parent and restored when it loses it.
		/// </summary>
		eDataModelItemType								mSelectedItemType;
		Guid											mSelectedItemGuid;
		/// <summary>
		/// Displayed text
		/// </summary>
		public override string Text
		{
			get
			{
				Trace.Write(eTraceLevel.TRACE_DETAIL, "Get the property Text");
				return mTextBox.Text;
			}
		}

		public ItemDrawDetailsBase ItemDraw
		{
			get
			{
				Trace.Write(eTraceLevel.TRACE_DETAIL, "Get the property ItemDraw");
				return mItemDraw;
			}
		}

		/// <summary>
		/// Original text. To enable cancelling
		/// </summary>
		public string OriginalText
		{
			get
			{
				Trace.Write(eTraceLevel.TRACE_DETAIL, "Get the property OriginalText");
				return mOriginalText;
			}
		}
		#endregion Fields

		public TextInputArea(ItemDrawDetailsBase xiDrawItem, ILOGTimelineEntry xiItem, ScheduleSheet xiSheet, Point xiLocation, int xiMaxHeight)
		{
			Trace.Write(eTraceLevel.TRACE_FLOW, "Entry: TextInputArea.TextInputArea()");
			mAlteringTextBox = true;

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			mItem = xiItem;
			mItemDraw = xiDrawItem;
			mSheet = xiSheet;
			mMaxHeight = xiMaxHeight;
			mStartingPosition = xiLocation;

			// The draw item must hold the current name before CalculateLayout, because
			// TextRectangle is measured from it.
			mItemDraw.Text = mItem.Activity.Name;
			mOriginalText = xiItem.Activity.Name;

			mItemDraw.CalculateLayout(ApplicationStateManager.Instance.AppGraphics);
			mMinHeight = Math.Min((int)mItemDraw.TextRectangle.Height, xiMaxHeight);

			mTextBox = new TextInputAreaRichTextBox();
			mTextBox.ScrollBars = RichTextBoxScrollBars.None;
			mTextBox.BorderStyle = BorderStyle.None;
			mTextBox.Multiline = true;
			mTextBox.Font = mItemDraw.Font;
			mTextBox.ForeColor = mItemDraw.ItemTextColour;
			mTextBox.BackColor = mItemDraw.ItemTextBackColour;
			this.BackColor = mItemDraw.ItemTextBackColour;
			mTextBox.Width = (int)mItemDraw.TextRectangle.Width;
			mTextBox.SelectionAlignment = HorizontalAlignment.Center;
			SpellCheckManager.Instance.RegisterControl(mTextBox);

			this.Width = (int)mItemDraw.TextRectangle.Width; //The actual height is set by mTextBox_ContentsResized()
			this.Location = xiLocation;
			// For an empty name the heights are set here from mMinHeight, plus the spell-check
			// underline height when checking as you type is on.
			if (this.mItem.Activity.Name == null || this.mItem.Activity.Name.Equals(""))
			{
				this.mTextBox.Height = this.mMinHeight;
				if (CustomSettings.SpellCheck.AsYouTypeOn)
				{
					this.Height = this.mMinHeight + SpellCheckManager.Instance.AYTUnderlineHeight;
				}
				else
				{
					this.Height = this.mMinHeight;
				}
			}

			//Handlers
			this.mTextBox.KeyDown += new KeyEventHandler(this.TextBox_KeyDown);
			// Unhooked again in TidyUp, so a focus loss after the edit has ended does not commit
			// twice.
			this.mTextBox.LostFocus += new EventHandler(this.TextBox_LostFocus);
			this.mTextBox.AcceptsTab = true;
			mTextBox.ContentsResized	+= new ContentsResizedEventHandler(mTextBox_ContentsResized);
			mTextBox.SelectionChanged += new EventHandler(mTextBox_SelectionChanged);
			mTextBox.Top = System.Drawing.Point.Ceiling(mItemDraw.TextOffsetFromTextRectangle(ApplicationStateManager.Instance.AppGraphics)).Y;

			this.Controls.Add(mTextBox);

			//Create centralised mini RTB for this object
			if (mItemDraw is MeetingDetails || mItemDraw is MilestoneDetails)
			{
				//Centralise the text editor within the item box, in the horizontal sense
				mTextBox.Left = (System.Drawing.Point.Round(mItemDraw.TextOffsetFromTextRectangle(ApplicationStateManager.Instance.AppGraphics)).X);
				// Example: control width 100 and a horizontal offset of 10 give Left 10 and Width
				// 90, so the box stays inside the control.
				mTextBox.Width = this.Width - System.Drawing.Point.Round(mItemDraw.TextOffsetFromTextRectangle(ApplicationStateManager.Instance.AppGraphics)).X;
			}

			mTextBox.AcceptsTab = true;
			// Cleared before the text is assigned, so assigning the name fires ContentsResized and
			// sets the real height.
			mAlteringTextBox = false;
			mTextBox.Text = xiItem.Activity.Name;

			Trace.Write(eTraceLevel.TRACE_FLOW, "Exit: TextInputArea.TextInputArea");
		}

		/// <summary>
		/// Sets the text insertion point, based on event data (cursor position)
		/// </summary>
		/// <param name="xiCursorPosition"></param>
		public void SetCursorPosition(Point xiCursorPosition)
		{
			Trace.Write(eTraceLevel.TRACE_FLOW, "Entry: TextInputArea.SetCursorPosition()");
			mTextBox.SelectionStart = 0;

			// xiCursorPosition is in screen coordinates and is turned into box coordinates here.
			Point lPoint = mTextBox.PointToClient(xiCursorPosition);

			// Example: a starting Y of 200 and a current Top of 180 move the point up by 20 before
			// the character index is looked up.
			if (this.Top < mStartingPosition.Y)
			{
				//If the top of the text area is above the original top, the cursor will be on the wrong place
				lPoint.Y = lPoint.Y - (mStartingPosition.Y - this.Top);
			}
			mTextBox.SelectionStart = mTextBox.GetCharIndexFromPosition(lPoint);
			Trace.Write(eTraceLevel.TRACE_FLOW, "Exit : TextInputArea.SetCursorPosition()");
		}

		/// <summary>
		/// Selects all text
		/// </summary>
		public void SelectAllText()
		{
			Trace.Write(eTraceLevel.TRACE_FLOW, "Entry: TextInputArea.SelectAllText()");
			mTextBox.SelectAll();
			Trace.Write(eTraceLevel.TRACE_FLOW, "Exit: TextInputArea.SelectAllText()");
		}

		/// <summary>
		/// To allow tab key-downs
		/// </summary>
		/// <param name="keyData"></param>
		/// <returns></returns>
		protected override bool IsInputKey(Keys keyData)
		{
			// Claims Tab as an input key so it reaches TextBox_KeyDown and is not used for focus
			// navigation.
			if((keyData & Keys.Tab) != 0)
			{
				return true;
			}
			return base.IsInputKey (keyData);
		}

		protected override void Dispose( bool disposing )
		{
			Trace.Write(eTraceLevel.TRACE_FLOW, "Entry: TextInputArea.Dispose()");
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
			Trace.Write(eTraceLevel.TRACE_FLOW, "Exit : TextInputArea.Dispose()");
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Trace.Write(eTraceLevel.TRACE_FLOW, "Entry: TextInputArea.InitializeComponent()");
			this.components = new System.ComponentModel.Container();
			Trace.Write(eTraceLevel.TRACE_FLOW, "Exit : TextInputArea.InitializeComponent()");
		}
		#endregion

		#region Event Handlers
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
		{
			Trace.Write(eTraceLevel.TRACE_FLOW, "Entry: TextInputArea.TextBox_KeyDown()");
			if(e.KeyCode == Keys.Escape)
			{
                // Nothing happens when no handler is subscribed, not even TidyUp. Sending the
                // original text as the new text lets handlers treat Escape as no change.
                if (OnEditCompleted != null)
                {
                    EditItemTextEventArgs lArgs = new EditItemTextEventArgs();
                    lArgs.OriginalText = this.mOriginalText;
                    lArgs.NewText = this.mOriginalText;
                    // TidyUp runs before the event so that a focus change caused by a handler does
                    // not commit a second time.
                    TidyUp();
                    OnEditCompleted(this, lArgs);
                }
			}
			else if(e.KeyCode == Keys.Return)
			{
                if (OnEditCompleted != null)
                {
                    EditItemTextEventArgs lArgs = new EditItemTextEventArgs();
                    lArgs.OriginalText = this.mOriginalText;
                    lArgs.NewText = this.Text;
                    TidyUp();
                    OnEditCompleted(this, lArgs);
                }
			}
			else if(e.KeyCode == Keys.Tab)
			{
				// Moving focus away fires TextBox_LostFocus, which commits the current text.
				if(this.Parent != null)
				{
					this.Parent.Focus();
				}
				else
				{
					ApplicationStateManager.Instance.MainForm.Focus();
				}
			}
			Trace.Write(eTraceLevel.TRACE_FLOW, "Exit: TextInputArea.TextBox_KeyDown()");
		}

		private void TextBox_LostFocus(object sender, System.EventArgs e)
		{
			Trace.Write(eTraceLevel.TRACE_FLOW, "Entry: TextInputArea.TextBox_LostFocus");
			LosingFocus = true;
            CommitChanges(eCutCopyPaste.NONE);
			LosingFocus = false;
			Trace.Write(eTraceLevel.TRACE_FLOW, "Exit: TextInputArea.TextBox_LostFocus");
		}

		private void mTextBox_ContentsResized(object sender, ContentsResizedEventArgs e)
		{
			Trace.Write(eTraceLevel.TRACE_FLOW, "Entry: TextImputArea.mTextBox_ContentsResized()");
			if(!mAlteringTextBox)
			{
				// Example: content height 50 with max 40 and min 15 gives 40; with a spell-check
				// underline of 3 it becomes 43, and the checks below bring both heights back to
				// 40.
				int lNewHeight = e.NewRectangle.Height;
				lNewHeight = Math.Min(lNewHeight, mMaxHeight);
				lNewHeight = Math.Max(lNewHeight, mMinHeight);

				this.SuspendLayout();
				mTextBox.Top = System.Drawing.Point.Ceiling(mItemDraw.TextOffsetFromTextRectangle(ApplicationStateManager.Instance.AppGraphics)).Y;
				if (mTextBox.Top < 0)
				{
					mTextBox.Top = 0;
				}
				if (CustomSettings.SpellCheck.AsYouTypeOn)
				{
					lNewHeight += SpellCheckManager.Instance.AYTUnderlineHeight;
				}
				mTextBox.Height = lNewHeight;
				this.Height = mTextBox.Height;
				if(this.Height > mMaxHeight)
				{
					this.Height = mMaxHeight;
					mTextBox.Height = mMaxHeight;
				}
				// If the control's bottom is past mMaxHeight, it is moved up by the excess rather
				// than cut off.
				if(this.Bottom > mMaxHeight)
				{
					this.Top -= (this.Bottom - mMaxHeight);
				}
				this.ResumeLayout();
			}
			Trace.Write(eTraceLevel.TRACE_FLOW, "Entry: TextImputArea.mTextBox_ContentsResized()");
		}

		private void mTextBox_SelectionChanged(object sender, EventArgs e)
		{
			UpdateSelectionLength();
		}

		private void UpdateSelectionLength()
		{
			// A non-empty highlight is published as a text selection; clearing the highlight
			// resets the selection only if the current selection has the text flag, so other kinds
			// of selection are not touched.
			if(mTextBox.SelectionLength > 0)
			{
				ApplicationStateManager.Instance.SetCurrentSelection(eDataModelItemType.TEXT, Guid.Empty);
			}
			else
			{
				if((ApplicationStateManager.Instance.CurrentSelection & eDataModelItemType.TEXT) > 0)
				{
					//A selection was being maintained and has now been cleared
					ApplicationStateManager.Instance.SetCurrentSelection(eDataModelItemType.NONE, Guid.Empty);
				}
			}
		}

		protected override void OnParentChanged(EventArgs e)
		{
			if (Parent != null)
			{
				// Save the selection before clearing it, since the clear would overwrite it.
				mSelectedItemType = ApplicationStateManager.Instance.CurrentSelection;
				mSelectedItemGuid = ApplicationStateManager.Instance.CurrentSelectionGuid;
				ApplicationStateManager.Instance.SetCurrentSelection(eDataModelItemType.NONE, Guid.Empty);
				ApplicationStateManager.Instance.ControlAcceptsString = true;
			}
			else
			{
				//Restore selection
				ApplicationStateManager.Instance.SetCurrentSelection(mSelectedItemType, mSelectedItemGuid);
				ApplicationStateManager.Instance.ControlAcceptsString = false;
			}
			base.OnParentChanged(e);
		}
		#endregion

		#region ICommittable Members
		public bool CommitChanges(eCutCopyPaste xiCutCopyPaste)
		{
			Trace.Write(eTraceLevel.TRACE_FLOW, "Entry: TextInputArea.CommitChanges()");
			bool lReturn = false;

			if(OnEditCompleted != null)
			{
				EditItemTextEventArgs lArgs = new EditItemTextEventArgs();
				lArgs.OriginalText = this.mOriginalText;
				lArgs.NewText = this.Text;
				// Cut, copy and paste values return true without ending the edit; only NONE tidies
				// up and raises the event. Without a subscriber the result is false and nothing is
				// committed.
				if(xiCutCopyPaste == eCutCopyPaste.NONE)
				{
					TidyUp();
					OnEditCompleted(this, lArgs);
				}
				lReturn = true;
			}
			Trace.Write(eTraceLevel.TRACE_FLOW, "Exit : TextInputArea.CommitChanges()");
			return lReturn;
		}

		public void DiscardChanges()
		{
			// Setting the text fires ContentsResized, so the height follows the restored text.
			mTextBox.Text = mOriginalText;
		}

		public void TidyUp()
		{
			//They have finished entering so have no need to spell-check anymore
			mTextBox.LostFocus -= new System.EventHandler(this.TextBox_LostFocus);
			SpellCheckManager.Instance.UnRegisterControl(mTextBox);
			// Clearing the highlight and updating withdraws any text selection this box had
			// published.
			mTextBox.SelectionLength = 0;
			UpdateSelectionLength();
		}
		#endregion

		#region ITextPasteTarget Members

		/// <summary>
		/// Selected text in the RTB
		/// </summary>
		public string SelectedText
		{
			get
			{
				// With no box the selected text is reported as empty.
				if (mTextBox != null)
				{
					return mTextBox.SelectedText;
				}
				else
				{
					return "";
				}
			}
		}

		/// <summary>
		/// Set new seelcted text (paste)
		/// </summary>
		/// <param name="xiText"></param>
		public void InsertText(string xiText)
		{
			if (mTextBox != null)
			{
				// Replaces the current selection, or inserts at the caret when nothing is
				// highlighted.
				mTextBox.SelectedText = xiText;
			}
		}

		/// <summary>
		/// Cut command
		/// </summary>
		public void DeleteSelectedText()
		{
			if (mTextBox != null)
			{
				mTextBox.SelectedText = "";
			}
		}

		#endregion
	}
}
