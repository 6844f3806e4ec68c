using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using System.Runtime.InteropServices;
using TalraBex.Language;
using TalraBex.Utils.Trace;
using TalraBex.ConfigLibrary;

namespace TalraBex.Common.MessageBox
{
	/// <summary>
	/// Modal message box that can remember a ticked answer under mMessageBoxName and return it on
	/// later calls without showing the form.
	/// </summary>
	public class SuppressibleMessageBox : System.Windows.Forms.Form
	{	
		#region Variables
		private System.Windows.Forms.Label lblCaption;
		private System.ComponentModel.Container components = null;
		private string mMessageBoxName;			// Uniquely identifies the message box, for suppression purposes
		private ArrayList mCheckBoxes;
		
		/// <summary>
		/// Stays None until a "make default" checkbox is ticked; ButtonClick persists it only when
		/// it is not None.
		/// </summary>
		private DialogResult mDefaultResult = DialogResult.None;
		private DialogResult mDefaultButton;

		/// <summary>
		/// Set while DefaultChanged unchecks the other boxes, so the CheckedChanged events it
		/// raises itself are ignored.
		/// </summary>
		private bool mUpdatingCheckBoxes = false;

		private Font mFont;
		private MessageBoxButtons mButtonsToShow;
		private DialogResult [] mCheckBoxesToShow;

		/// <summary>
		/// Captured in ShowDialog before the form is shown; OnLoad uses it to choose the screen to
		/// centre on.
		/// </summary>
		private IntPtr mOwnerHandle;

		private Icon mIcon;
		#endregion

		#region Windows API
		// Retrieve system message box font
		[DllImport("user32.dll", SetLastError=true, CharSet=CharSet.Auto)]
		static extern bool SystemParametersInfo(
			int uiAction,
			int uiParam,
			ref NONCLIENTMETRICS ncMetrics,
			int fWinIni);

		// Get Owner Form Handle
		[DllImport("user32.dll", SetLastError=false)]
		static extern IntPtr GetActiveWindow();

		// Disable Close Button
		[DllImport("user32.dll")]
		static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

		// Disable Close Button
		[DllImport("user32.dll")]
		static extern bool EnableMenuItem(IntPtr hMenu, uint uIDEnableItem, uint uEnable);
		#endregion

		public string ButtonOneText
		{
			get
			{
				return mButtonOneText;
			}
			set
			{
				mButtonOneText = value;
			}
		}

		public string ButtonTwoText
		{
			get
			{
				return mButtonTwoText;
			}
			set
			{
				mButtonTwoText = value;
			}
		}

		public string ButtonThreeText
		{
			get
			{
				return mButtonThreeText;
			}
			set
			{
				mButtonThreeText = value;
			}
		}

		/// <summary>
		/// Buttons are built here rather than in the constructor, so button texts set after
		/// construction still appear.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			// place and create the three buttons
			int lTop = lblCaption.Bottom + mButtonSpacingTop;
			ArrayList lButtons = new ArrayList();
			// Only OK, YesNo and YesNoCancel show the "make default" checkboxes; the other sets
			// ignore mCheckBoxesToShow.
			switch (mButtonsToShow)
			{
				case MessageBoxButtons.AbortRetryIgnore:
					lButtons.Add(CreateButton(mButtonOneText, DialogResult.Abort, CalculateLeft(1, 3), lTop, DialogResult.Abort.Equals(mDefaultButton)));
					lButtons.Add(CreateButton(mButtonTwoText, DialogResult.Retry, CalculateLeft(2, 3), lTop, DialogResult.Retry.Equals(mDefaultButton)));
					lButtons.Add(CreateButton(mButtonThreeText, DialogResult.Ignore, CalculateLeft(3, 3), lTop, DialogResult.Ignore.Equals(mDefaultButton)));
					// This set has no Cancel button, so the close box is greyed and one of the
					// three answers must be picked.
					DisableCloseButton();
					break;
				
					case MessageBoxButtons.OKCancel:
					lButtons.Add(CreateButton(mButtonOneText, DialogResult.OK, CalculateLeft(1, 2), lTop, DialogResult.OK.Equals(mDefaultButton)));
					lButtons.Add(CreateButton(mButtonTwoText, DialogResult.Cancel, CalculateLeft(2, 2), lTop, DialogResult.Cancel.Equals(mDefaultButton)));
					break;
				
				case MessageBoxButtons.OK:
					// Initial Values
					foreach(DialogResult lResult in mCheckBoxesToShow)
					{
						// Each checkbox takes 12 px above, its own height and 12 px below, and the
						// buttons go under the last one. With a 24 px checkbox, two boxes push the
						// buttons down 96 px.
						lTop += 12;
						CheckBox lTemp = CreateCheckBox(lResult, 50, lTop);
						lTop += lTemp.Height;
						lTop += 12;
					}
					// The left given here is only provisional; RepositionButtons recentres by
					// actual widths.
					lButtons.Add(CreateButton(mButtonOneText, DialogResult.OK, CalculateLeft(1, 1), lTop, DialogResult.OK.Equals(mDefaultButton)));
					DisableCloseButton();
					break;
				
				case MessageBoxButtons.RetryCancel:
					lButtons.Add(CreateButton(mButtonOneText, DialogResult.Retry, CalculateLeft(1, 2), lTop, DialogResult.Retry.Equals(mDefaultButton)));
					lButtons.Add(CreateButton(mButtonTwoText, DialogResult.Cancel, CalculateLeft(2, 2), lTop, DialogResult.Cancel.Equals(mDefaultButton)));
					break;
				
				case MessageBoxButtons.YesNo:
					// Initial Values
					foreach(DialogResult lResult in mCheckBoxesToShow)
					{
						lTop += 12;
						CheckBox lTemp = CreateCheckBox(lResult, 50, lTop);
						lTop += lTemp.Height;
						lTop += 12;
					}
					lButtons.Add(CreateButton(mButtonOneText, DialogResult.Yes, CalculateLeft(1, 2), lTop, DialogResult.Yes.Equals(mDefaultButton)));
					lButtons.Add(CreateButton(mButtonTwoText, DialogResult.No, CalculateLeft(2, 2), lTop, DialogResult.No.Equals(mDefaultButton)));
					DisableCloseButton();
					break;
				
				case MessageBoxButtons.YesNoCancel:
					// Initial Values
					foreach(DialogResult lResult in mCheckBoxesToShow)
					{
						lTop += 12;
						CheckBox lTemp = CreateCheckBox(lResult, 50, lTop);
						lTop += lTemp.Height;
						lTop += 12;
					}
					// Cancel is created after No, so CreateButton leaves Cancel as the form's
					// CancelButton.
					lButtons.Add(CreateButton(mButtonOneText, DialogResult.Yes, CalculateLeft(1, 3), lTop, DialogResult.Yes.Equals(mDefaultButton)));
					lButtons.Add(CreateButton(mButtonTwoText, DialogResult.No, CalculateLeft(2, 3), lTop, DialogResult.No.Equals(mDefaultButton)));
					lButtons.Add(CreateButton(mButtonThreeText, DialogResult.Cancel, CalculateLeft(3, 3), lTop, DialogResult.Cancel.Equals(mDefaultButton)));
					break;
			}

			// center the buttons
			RepositionButtons(lButtons);

			{
				// The button height, and 12 for the bottom margin under the buttons.
				int lnHeight = lTop + mButtonHeight + 12;

				// The label shrinks by the excess and the buttons and checkboxes move up by the
				// same amount, so the end of the text is cut off.
				if (lnHeight > mMaxHeight)
				{
					// Message Too Long, Cut it off at the maximum box height
					int lnExcess = lnHeight - mMaxHeight;
					lblCaption.Height -= lnExcess;
					foreach (Control lControl in Controls)
					{
						if (lControl != lblCaption)
						{
							lControl.Top -= lnExcess;
						}
					}
					lnHeight = mMaxHeight;
				}
				// set our new client size
				ClientSize = new System.Drawing.Size(ClientSize.Width, lnHeight);
				{
					// Screen.FromHandle picks the monitor of the active window; the form is
					// centred horizontally and placed 53.4% of the way down the free vertical
					// space. With a 1080 px working area and a 200 px form, the top is (880 *
					// 0.534) = 469.
					Screen lScreen = Screen.FromHandle(mOwnerHandle);
					Location = new System.Drawing.Point(lScreen.WorkingArea.X + (lScreen.WorkingArea.Width - this.Width) / 2,
						lScreen.WorkingArea.Y + (int)((lScreen.WorkingArea.Height - this.Height) * 0.534f));
					Trace.Write(eTraceLevel.INFORMATION, "SuppressibleMessageBox::FormLoad-, Position = (" + Location.X + ", " + Location.Y + ")");
				}
			}
		}

		// Does the Font Retrieval
		private Font GetCaptionFont()
		{
			NONCLIENTMETRICS lNcMetrics = new NONCLIENTMETRICS();
			// cbSize must hold the marshalled size of this struct before the call, or
			// SystemParametersInfo fails.
			lNcMetrics.cbSize = Marshal.SizeOf(typeof(NONCLIENTMETRICS));
			bool lbSuccess = SystemParametersInfo(SPI_GETNONCLIENTMETRICS, lNcMetrics.cbSize, ref lNcMetrics, 0);
			if (lbSuccess)
			{
				// The same NONCLIENTMETRICS font; Mono's Font.FromLogFont takes only its own LOGFONT type.
				return SystemFonts.CaptionFont;
			} 
			else
			{
				Marshal.GetLastWin32Error();
			}
			// Null is returned when the system call fails.
			return null;
		}

		// Does the Font Retrieval
		private Font GetMessageBoxFont()
		{
			NONCLIENTMETRICS lNcMetrics = new NONCLIENTMETRICS();
			lNcMetrics.cbSize = Marshal.SizeOf(typeof(NONCLIENTMETRICS));
			bool lbSuccess = SystemParametersInfo(SPI_GETNONCLIENTMETRICS, lNcMetrics.cbSize, ref lNcMetrics, 0);
			if (lbSuccess)
			{
				return SystemFonts.MessageBoxFont;
			} 
			else
			{
				Marshal.GetLastWin32Error();
			}
			return null;
		}

		// Disables the close button for the popup form
		private void DisableCloseButton()
		{
			// Greys SC_CLOSE in the window's system menu, which also disables the title bar close
			// box. Reading Handle creates the window if it does not exist yet.
			EnableMenuItem(GetSystemMenu(Handle, false), SC_CLOSE, MF_GRAYED);
		}

		// This is the constructor to use if just the Title, Caption and Buttons to show are to be entered
		// Eg: "If you don't save your work you will lose all your data", "Warning",  MessageBoxButtons.YesNo
		public SuppressibleMessageBox(string xiTitle, string xiCaption, MessageBoxButtons xiButtonsToShow, DialogResult [] xiCheckBoxesToShow, DialogResult xiDefaultButton, string xiMessageBoxName)
			: this(xiTitle, xiCaption, xiButtonsToShow, MessageBoxIcon.Asterisk, xiCheckBoxesToShow, xiDefaultButton, xiMessageBoxName)
		{
		}

		private string mButtonOneText = "";
		private string mButtonTwoText = "";
		private string mButtonThreeText = "";

		/// <summary>
		/// With a 1920 px wide working area the box is 1152 px wide before the caption is measured.
		/// </summary>
		private readonly int mMaxWidth = (int)(SystemInformation.WorkingArea.Width * 0.6);
		private readonly int mMaxHeight = (int)(SystemInformation.WorkingArea.Height * 0.9);

		/// <summary>
		/// Sizes the form to the caption text and picks the icon and localised button texts; the
		/// buttons themselves are created in OnLoad.
		/// </summary>
		public SuppressibleMessageBox(string xiTitle, string xiCaption, MessageBoxButtons xiButtonsToShow, MessageBoxIcon xiIcon, DialogResult [] xiCheckBoxesToShow, DialogResult xiDefaultButton, string xiMessageBoxName)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "SuppressibleMessageBox::SuppressibleMessageBox+");

			InitializeComponent();

			// Adjust size in accordance with defaults
			Width = mMaxWidth;
			// The label starts at full width so MeasureString below wraps the caption at the
			// widest allowed line.
			lblCaption.Width = mMaxWidth;

			mDefaultButton = xiDefaultButton;
			mMessageBoxName = xiMessageBoxName;
			// Do miscellaneous settings
			mCheckBoxes = new ArrayList();
			Text = xiTitle;
			ShowInTaskbar = false;
			mDefaultButton = xiDefaultButton;
			mCheckBoxesToShow = xiCheckBoxesToShow;
			mButtonsToShow = xiButtonsToShow;
			DialogResult = DialogResult.Cancel;
			// Get the Message Box Font from the system.
			mFont = GetMessageBoxFont();
			mMessageBoxName = xiMessageBoxName;


			// calculate sizes of caption text, for sizing of the form window
			StringFormat lxStringFormat = new StringFormat();
			lxStringFormat.Alignment = StringAlignment.Near;
			lxStringFormat.LineAlignment = StringAlignment.Near;

			lblCaption.Location = new Point(mLabelSpacing, mButtonSpacingTop);
			lblCaption.Width = Width - mLabelSpacing * 2;
			mIcon = null;

			// Add the icon
			switch (xiIcon)
			{
				// Information, Error, Stop and Warning share values with Asterisk, Hand and
				// Exclamation, so they land in these cases too. None or any other value leaves
				// mIcon null and the caption is not indented.
				case MessageBoxIcon.Asterisk:
					mIcon = SystemIcons.Asterisk;
					break;
				case MessageBoxIcon.Hand:
					mIcon = SystemIcons.Error;
					break;
				case MessageBoxIcon.Exclamation:
					mIcon = SystemIcons.Exclamation;
					break;
				case MessageBoxIcon.Question:
					mIcon = SystemIcons.Question;
					break;
			}
			// The caption moves right by the icon width plus 11 px, e.g. 14 + 32 + 11 = 57 for a
			// 32 px icon.
			if (mIcon != null)
			{
				lblCaption.Width = lblCaption.Width - mIcon.Width - mIconSpacingLeft - mIconSpacingRight;
				lblCaption.Left = lblCaption.Left + mIcon.Width + mIconSpacingLeft + mIconSpacingRight;
			}
			Graphics lGraphics;
			SizeF lxSize;
			lGraphics = this.CreateGraphics();
			try
			{
				// The measured size is wrapped at the label width, so it gives the real line count
				// for the caption.
				lxSize = lGraphics.MeasureString(xiCaption, mFont, lblCaption.Width, lxStringFormat);
			}
			finally
			{
				lGraphics.Dispose();
			}
			// Extract the new Height and width from the returned Size structure
			float lMeasuredHeight = lxSize.Height;
			float lMeasuredWidth  = lxSize.Width;
			// Adjust the size of the form and the lblCaption
			lblCaption.Height = (int)lMeasuredHeight + 1;
			// Shrinks the client width by the unused part of the label, so short captions give a
			// narrow box.
			ClientSize = new Size(ClientSize.Width - lblCaption.Width + (int)lMeasuredWidth - 1, ClientSize.Height);
			// The +1 after truncating the float size keeps the last pixel of text from being
			// clipped, e.g. 47.6 becomes 48.
			lblCaption.Width = (int)lMeasuredWidth + 1;
			lblCaption.TextAlign = ContentAlignment.MiddleLeft;
			// Caption is now positioned corectly
			lblCaption.Text = xiCaption;
			lblCaption.Font = mFont;

			// Add the buttons
			switch (mButtonsToShow)
			{
				// These defaults come from the string cache; Show replaces any of them with a
				// non-empty argument.
				case MessageBoxButtons.AbortRetryIgnore:
					ButtonOneText = StringCache.Instance.GetString(Strings.STR_ABORT);
					ButtonTwoText = StringCache.Instance.GetString(Strings.STR_RETRY);
					ButtonThreeText = StringCache.Instance.GetString(Strings.STR_IGNORE);
					break;
				
				case MessageBoxButtons.OKCancel:
					ButtonOneText = StringCache.Instance.GetString(Strings.STR_OK);
					ButtonTwoText = StringCache.Instance.GetString(Strings.STR_CANCEL);
					break;
				
				case MessageBoxButtons.OK:
					ButtonOneText = StringCache.Instance.GetString(Strings.STR_OK);
					break;
				
				case MessageBoxButtons.RetryCancel:
					ButtonOneText = StringCache.Instance.GetString(Strings.STR_RETRY);
					ButtonTwoText = StringCache.Instance.GetString(Strings.STR_CANCEL);
					break;
				
				case MessageBoxButtons.YesNo:
					ButtonOneText = StringCache.Instance.GetString(Strings.STR_YES);
					ButtonTwoText = StringCache.Instance.GetString(Strings.STR_NO);
					break;
				
				case MessageBoxButtons.YesNoCancel:
					ButtonOneText = StringCache.Instance.GetString(Strings.STR_YES);
					ButtonTwoText = StringCache.Instance.GetString(Strings.STR_NO);
					ButtonThreeText = StringCache.Instance.GetString(Strings.STR_CANCEL);
					break;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);

			if (mIcon != null)
			{
				using (Graphics g = e.Graphics)
				{
					g.DrawIcon(mIcon, mIconSpacingLeft, lblCaption.Top);
				}
			}
		}

		/// <summary>
		/// An empty button text keeps the localised default for that button.
		/// </summary>
		public static DialogResult Show(string xiText, string xiTitle, MessageBoxButtons xiButtonsToShow, MessageBoxIcon xiIcon, DialogResult [] xiCheckBoxesToShow, DialogResult xiDefaultButton, string xiMessageBoxName, string xiButtonOneText, string xiButtonTwoText, string xiButtonThreeText)
		{
			using (SuppressibleMessageBox lMessageBox = new SuppressibleMessageBox(xiTitle, xiText, xiButtonsToShow, xiIcon, xiCheckBoxesToShow, xiDefaultButton, xiMessageBoxName))
			{
				if (xiButtonOneText != "")
				{
					lMessageBox.ButtonOneText = xiButtonOneText;
				}
				if (xiButtonTwoText != "")
				{
					lMessageBox.ButtonTwoText = xiButtonTwoText;
				}
				if (xiButtonThreeText != "")
				{
					lMessageBox.ButtonThreeText = xiButtonThreeText;
				}
				return lMessageBox.ShowDialog();
			}
		}

		/// <summary>
		/// This hides Form.ShowDialog with "new", so a call through a Form reference skips the
		/// stored-answer check.
		/// </summary>
		public new DialogResult ShowDialog()
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "SuppressibleMessageBox::ShowDialog+");

			// Retreive any default option
			int lnResult = Config.Instance.ReadInt(mMessageBoxName, Strings.CFG_SUPPRESS_RESULT_KEY, int.MinValue);
			// Default option exists for this message box.
			if (lnResult != int.MinValue)
			{
				// int.MinValue marks "nothing stored"; any stored value is returned as the result
				// without showing the form.
				return (DialogResult)lnResult;
			}
			// Post us to the correct place on the user's display 

			mOwnerHandle = GetActiveWindow();
			Trace.Write(eTraceLevel.INFORMATION, "ActiveWindow Handle = " + mOwnerHandle.ToString());

			// mOwnerHandle is set before this call because OnLoad reads it during display.
			return base.ShowDialog();
		}

		public DialogResult Show()
		{
			return ShowDialog();
		}

		// This is a private function to generate a button
		private Button CreateButton(string xiText, DialogResult xiResult, int xiLeft, int xiTop, bool xiDefault)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "SuppressibleMessageBox::CreateButton+");

			// create a button
			Button lButton = new Button();
			lButton.Text = xiText;
			lButton.Top = xiTop;
			lButton.Height = mButtonHeight;
			{
				// Button width is the measured text plus 10 px, clamped to 75..200. Text measuring
				// 42 px gives 52, raised to 75; text measuring 230 px is capped at 200.
				int lnButtonMinWidth = mButtonWidth;
				int lnButtonMaxWidth = 200;
				int lnHorizontalSpace = 10;
				int lnButtonWidth = 0;
				using (Graphics lGraphics = CreateGraphics())
				{
					lnButtonWidth = (int)lGraphics.MeasureString(xiText, lButton.Font, lnButtonMaxWidth).Width + lnHorizontalSpace;
					if (lnButtonWidth > lnButtonMaxWidth)
					{
						lnButtonWidth = lnButtonMaxWidth;
					}
				}
				lButton.Width = (lnButtonWidth < lnButtonMinWidth ? lnButtonMinWidth : lnButtonWidth);
				lButton.Left = xiLeft;
			}
			// Setting DialogResult makes a click close the modal form with this result;
			// ButtonClick only stores the default.
			lButton.DialogResult = xiResult;
			lButton.Click += new EventHandler(ButtonClick);
			lButton.FlatStyle = FlatStyle.System;

			// add it to the form
			Controls.Add(lButton);

			// if this is the cancel button, assign it as such
			if ((xiResult == DialogResult.Cancel) || (xiResult == DialogResult.No))
			{
				// Escape returns Cancel, or No when there is no Cancel button.
				CancelButton = lButton;
			}
			if (xiDefault)
			{
				// Tab index 0 puts the default button ahead of the buttons added after it in tab
				// order.
				lButton.TabIndex = 0;
			}

			Trace.Write(eTraceLevel.METHOD_EXIT, "SuppressibleMessageBox::CreateButton-");

			// return the button
			return lButton;
		}

		// Re-positions buttons after form load
		private void RepositionButtons(ArrayList xiButtons)
		{
			// Calculate the total width of all the buttons
			int lTotalWidth = mButtonSpacing * (xiButtons.Count - 1);
			// Total width is the sum of button widths plus 10 px between each pair. Widths 75 and
			// 90 on a 500 px form give 175, so the first left is 162 and the second 247.
			foreach (Button lButton in xiButtons)
			{
				lTotalWidth += lButton.Width;
			}
			// Distribute the buttons about the middle-point of the window
			int lLeft = (Width - lTotalWidth) / 2;
			foreach (Button lButton in xiButtons)
			{
				lButton.Left = lLeft;
				lLeft = lLeft + lButton.Width + mButtonSpacing;
			}
		}

		// This is a private function to generate a checkbox
		private CheckBox CreateCheckBox(DialogResult xiResult, int xiLeft, int xiTop)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "SuppressibleMessageBox::CreateCheckBox+");

			// create a checkbox
			CheckBox lCheckbox = new CheckBox();
			// The result name comes from DialogResult.ToString, so it is the enum name, not a
			// localised word.
			lCheckbox.Text = StringCache.Instance.GetString(Strings.STR_MAKE_DEFAULT_RESULT) + xiResult.ToString() +  StringCache.Instance.GetString(Strings.SRT_MAKE_DEFAULT_RESULT_END);
			lCheckbox.CheckedChanged += new EventHandler(DefaultChanged);
			lCheckbox.Top = xiTop;
			lCheckbox.Left = xiLeft;
			lCheckbox.Width = Width - xiLeft;
			// The tag holds the result that DefaultChanged stores when this box is ticked.
			lCheckbox.Tag = xiResult;
			// Get the correct font
			lCheckbox.Font = mFont;
			// add it to the form
			Controls.Add(lCheckbox);
			// DefaultChanged walks this list to keep at most one box ticked.
			mCheckBoxes.Add(lCheckbox);

			Trace.Write(eTraceLevel.METHOD_EXIT, "SuppressibleMessageBox::CreateCheckBox-");

			// return the checkbox
			return lCheckbox;
		}

		// This will return the left coordinate of the button number it is passed
		private int CalculateLeft(int xiButtonNo, int xiTotalButtons)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "SuppressibleMessageBox::CalculateLeft+");

			int xnMiddle = Width / 2;
			// Assumes every button is 75 px wide. On a 500 px form with three buttons: 250 - (225
			// + 20) / 2 = 128, and button two starts at 213.
			int xnLeft = xnMiddle - (xiTotalButtons * mButtonWidth + (xiTotalButtons - 1) * mButtonSpacing) / 2;

			Trace.Write(eTraceLevel.METHOD_EXIT, "SuppressibleMessageBox::CalculateLeft-");
			return xnLeft + (xiButtonNo - 1) * (mButtonWidth + mButtonSpacing);
		}

		// This method is called when a button is clicked
		private void ButtonClick(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "SuppressibleMessageBox::ButtonClick+");

			// close the form		
			Button lButton = (Button)sender;
			// Do the checkbox settings
			if ((lButton.DialogResult == DialogResult.Yes) || (lButton.DialogResult == DialogResult.No) || (lButton.DialogResult == DialogResult.OK))
			{
				// The stored value is the ticked checkbox's result, not the clicked button, and it
				// is written only for Yes, No or OK clicks.
				if (mDefaultResult != DialogResult.None)
				{
					Config.Instance.WriteInt(mMessageBoxName, Strings.CFG_SUPPRESS_RESULT_KEY, (int)mDefaultResult);
				}
			}

			Trace.Write(eTraceLevel.METHOD_EXIT, "SuppressibleMessageBox::ButtonClick-");
		}

		// This method is called when any of the default checkboxes change
		private void DefaultChanged(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "SuppressibleMessageBox::DefaultChanged+");

			// if we are updating the checkbox, then this was an event we raised by 
			//	deliberately unchecking each checkbox
			if (!mUpdatingCheckBoxes)
			{
				// We set the result which will be returned when the form is closed 
				CheckBox lCheckBoxSender = (CheckBox)sender;
				if (lCheckBoxSender.Checked)
				{
					// Unticking a box clears mDefaultResult.
					mDefaultResult = (DialogResult)lCheckBoxSender.Tag;
				}
				else
				{
					mDefaultResult = DialogResult.None;
				}
				// ok, now we need to take care of unchecking all other checkboxes
				mUpdatingCheckBoxes = true;
				// Makes the checkboxes behave like radio buttons: ticking one unticks the rest.
				foreach (CheckBox lCheckBox in mCheckBoxes)
				{
					if ((lCheckBox != lCheckBoxSender) && lCheckBox.Checked)
					{
						lCheckBox.Checked = false;
					}
				}
			}
			// Cleared here so the next user click is handled again after the nested events have
			// run.
			mUpdatingCheckBoxes = false;

			Trace.Write(eTraceLevel.METHOD_EXIT, "SuppressibleMessageBox::DefaultChanged-");
		}

		protected override void Dispose( bool disposing )
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "SuppressibleMessageBox::Dispose+");

			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );

			Trace.Write(eTraceLevel.METHOD_EXIT, "SuppressibleMessageBox::Dispose-");
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblCaption = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblCaption
			// 
			this.lblCaption.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblCaption.Location = new System.Drawing.Point(0, 2);
			this.lblCaption.Name = "lblCaption";
			this.lblCaption.Size = new System.Drawing.Size(486, 26);
			this.lblCaption.TabIndex = 0;
			this.lblCaption.Text = "";
			// 
			// SuppressibleMessageBox
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(482, 126);
			this.Controls.Add(this.lblCaption);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SuppressibleMessageBox";
			this.Text = "SuppressibleMessageBox";
			this.ResumeLayout(false);

		}
		#endregion

		#region Windows API Constants
		private const int SPI_GETNONCLIENTMETRICS = 41;
		/// <summary>
		/// Face-name length in characters; the field is marshalled as a fixed buffer of this size.
		/// </summary>
		private const Int32 LF_FACESIZE = 32;
		// Disable command constants
		private const int SC_CLOSE = 0xf060;
		private const int MF_BYCOMMAND = 0x00000000;
		private const int MF_GRAYED = 0x00000001;
		private const int MF_ENABLED = 0x00000000;
		#endregion

		#region Layout Constants
		/// <summary>
		/// Pixel values shared by the constructor, OnLoad and the positioning helpers.
		/// </summary>
		private const int mIconSpacingLeft = 10;
		private const int mIconSpacingRight = 1;
		private const int mButtonSpacingTop = 10;
		private const int mLabelSpacing = 14;
		private const int mButtonHeight = 25;
		private const int mButtonWidth = 75;
		private const int mButtonSpacing = 10;
		#endregion

		// Structure required by SYstemParametersInfo Call
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
		private struct LOGFONT 
		{ 
			/// <summary>
			/// Field order and types must match the native LOGFONT, since the struct is marshalled
			/// by layout.
			/// </summary>
			public Int32 lfHeight; 
			public Int32 lfWidth; 
			public Int32 lfEscapement; 
			public Int32 lfOrientation; 
			public Int32 lfWeight; 
			public byte  lfItalic; 
			public byte  lfUnderline; 
			public byte  lfStrikeOut; 
			public byte  lfCharSet; 
			public byte  lfOutPrecision; 
			public byte  lfClipPrecision; 
			public byte  lfQuality; 
			public byte  lfPitchAndFamily; 
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=LF_FACESIZE)] 
			public String lfFaceSize; 
		} 
	
		// Structure required by SYstemParametersInfo Call
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
		private struct NONCLIENTMETRICS 
		{ 
			/// <summary>
			/// Field order must match the native NONCLIENTMETRICS up to lfMessageFont; cbSize
			/// reports the size of this layout.
			/// </summary>
			public int   cbSize; 
			public int   iBorderWidth; 
			public int   iScrollWidth; 
			public int   iScrollHeight; 
			public int   iCaptionWidth; 
			public int   iCaptionHeight; 
			public LOGFONT lfCaptionFont; 
			public int   iSmCaptionWidth; 
			public int   iSmCaptionHeight; 
			public LOGFONT lfSmCaptionFont; 
			public int   iMenuWidth; 
			public int   iMenuHeight; 
			public LOGFONT lfMenuFont; 
			public LOGFONT lfStatusFont; 
			public LOGFONT lfMessageFont;
		} 
	}
}
