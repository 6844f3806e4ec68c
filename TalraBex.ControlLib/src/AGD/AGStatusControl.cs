/*
 * Shows and edits the status, percent completion and performance rating of one activity group as a
 * single horizontal strip: a caption label, a completion box with a "%" sign, a status drop-down
 * and a colour-coded performance drop-down. The constructor builds the child controls, and
 * LayoutControls measures and places them and refills both drop-downs from the current group.
 * Edits are not written back to the group; they leave only through the OnStatusChanged,
 * OnCompletionChanged and OnPerformanceChanged events. The shared mFireEvents flag keeps
 * programmatic refills of the drop-downs from raising those events.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static TalraBex.Constants;
using TalraBex.Common;
using TalraBex.ConfigLibrary;
using TalraBex.Controller;
using TalraBex.ControlLib.Events;
using TalraBex.ControlLib.Misc;
using TalraBex.ControlLib.Title;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.Language;
using TalraBex.ResizeLib;
using TalraBex.Utils.Trace;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;

using ComboBoxItem = Infragistics.Win.ValueListItem;
using TalraBex.DataModel.Objects.ReadOnly;

#endregion // Using Directives

namespace TalraBex.ControlLib.AGD
{
	/// <summary>
	/// Strip control for an activity group's status, completion and performance; it reads the group
	/// and reports user edits through its three events.
	/// </summary>
	public class AGStatusControl : TalraBexControlBase
	{
		#region Control Elements
		private System.ComponentModel.IContainer components;
		protected Panel mPanelCompletion;
		protected System.Drawing.Font mStatusLabelFont;
		protected string mStatusLabelText;
		protected NumericTextBox mCompletionTextBox;
		protected Label mCompletionLabel;
		protected Label mDescriptionLabel;
		/// <summary>
		/// Its items carry ComboBoxStatusItem objects as DataValue, and the status handler reads
		/// the status back from them.
		/// </summary>
		protected UltraComboEditor mStatusComboBox;    // Shows status description. 
		/// <summary>
		/// Its items carry ePerformance values as DataValue and show only an image and back colour,
		/// with a blank caption.
		/// </summary>
		protected UltraComboEditor mPerformanceComboBox;          // Performance colour indication.
		protected System.Windows.Forms.ToolTip mStatusToolTip;
		protected System.Windows.Forms.ToolTip mColourToolTip;
		protected System.Drawing.Font mStatusComboBoxFont;
		private System.Drawing.Size mLastSlideSize;

		#endregion //Control Elements
	
		#region Events

		/// <summary>
		/// Raised with the newly chosen eStatus when the user picks a status while mFireEvents is
		/// true.
		/// </summary>
		public delegate void StatusChanged(object sender, StatusChangedEventArgs e);

		public event StatusChanged OnStatusChanged;

		/// <summary>
		/// Raised with the committed percentage, clamped to 0..100, when it differs from the
		/// group's current Completion.
		/// </summary>
		public delegate void CompletionChanged(object sender, AGCompletionChangedEventArgs e);

		public event CompletionChanged OnCompletionChanged;

		/// <summary>
		/// Raised with the newly chosen ePerformance value when the user picks a rating while
		/// mFireEvents is true.
		/// </summary>
		public delegate void PerformanceChanged(object sender, PerformanceChangedEventArgs e);

		public event PerformanceChanged OnPerformanceChanged;

		#endregion // Events

		#region Data Members

		/// <summary>
		/// Cleared by SetStatusComboBox and SetPerformanceComboBox while they clear and reselect
		/// items, so selections made in code raise no change events; each method sets it back to
		/// true on exit.
		/// </summary>
		protected bool mFireEvents = true;
		protected eStatus mStatus;
		/// <summary>
		/// May be null; every read of it is guarded, and with no group the drop-downs have no
		/// selection and the completion box shows "0".
		/// </summary>
		protected IActivityGroupRO mActivityGroup;

		#endregion // Data Members

		#region Constructor/Destructor

		public AGStatusControl(IActivityGroupRO xiActivityGroup)
		{
			Trace.Write( eTraceLevel.FULL, "Entry: AGStatusControl.TitleStatusControl()" );

			InitializeComponent();

			// The same colour is applied again by LayoutControls, so it stays in step with the
			// settings after each resize.
			this.BackColor = CustomSettings.Colours.GridTitle;

			// Initialise comobobox with editable fields

			mActivityGroup = xiActivityGroup;

            string sFontName = Interface.Instance.CurrentProject.ProjectFontName;
            string FontTemp = Interface.Instance.CurrentProject.ProjectFontName;
			float StateSize = CustomSettings.Font.Header.StatusSize;
			// Bold here, but OnResize rebuilds this font as Regular, so the caption is bold only
			// until the first resize.
			System.Drawing.Font StatusLabelFont = new System.Drawing.Font(sFontName, Convert.ToSingle(8.5), TalraBex.Common.FontHelper.Style(sFontName, FontStyle.Bold));
			System.Drawing.Font StatsCombFont = new System.Drawing.Font(sFontName,Convert.ToSingle (8.5), TalraBex.Common.FontHelper.Style(sFontName, FontStyle.Regular));
			// Goes through the property setter, which stores a copy scaled by ResizeManager rather
			// than this font itself.
			this.StatusLabelFont = StatusLabelFont;
			StatusComboBoxFont = StatsCombFont;

			// Completion panel section

			mPanelCompletion = new Panel();
			// Only a starting height; LayoutControls sets the panel height to the control's height
			// again on every layout.
			mPanelCompletion.Height = this.Height;
			mPanelCompletion.BackColor = CustomSettings.Colours.AGDetailCompletionBackColour;
					
			mCompletionTextBox = new NumericTextBox();
			// Limits the box to 0..100; CommitCompletionChanges still clamps the read value, since
			// out-of-range or empty input can reach it.
			mCompletionTextBox.MaximumValue = 100;
			mCompletionTextBox.MinimumValue = 0;
			mCompletionTextBox.TextAlign = HorizontalAlignment.Right;
			// Starting width only; LayoutControls replaces it with the measured width of "100"
			// when application graphics are available.
			mCompletionTextBox.Width = (int)Math.Ceiling( ResizeManager.GetSize( 35f ) );
			mCompletionTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			// Leaving the box and pressing Enter both go to CommitCompletionChanges, so the value
			// is committed either way.
			mCompletionTextBox.Leave += new EventHandler( CompletionTextBox_Leave );
			mCompletionTextBox.KeyDown += new KeyEventHandler( CompletionTextBox_KeyDown );
			
			// Performance colour combobox initilialisation

			mPerformanceComboBox = new UltraComboEditor();
			mPerformanceComboBox.DropDownStyle = DropDownStyle.DropDownList;
			mPerformanceComboBox.DropDownButtonDisplayStyle = ButtonDisplayStyle.WhenNeeded;
			mPerformanceComboBox.SelectionChanged += new EventHandler(PerformanceComboBox_SelectedValueChanged);			
			mPerformanceComboBox.Width = (int)ResizeManager.GetSize( 50 );
			
			// Filled now because the group is already set; the status list is first filled later,
			// in LayoutControls or the ActivityGroup setter.
			SetPerformanceComboBox();

			// Completion label initilialisation

			mCompletionLabel = new Label();			
			mCompletionLabel.Text = "%";
			mCompletionLabel.Width = (int)Math.Ceiling(ResizeManager.GetSize(20));

			// Status floating label initilialisation

			mDescriptionLabel = new Label();	
			mDescriptionLabel.AutoSize = false;
			mDescriptionLabel.BackColor = System.Drawing.Color.White;

			// Status combobox

			mStatusComboBox = new UltraComboEditor();
			mStatusComboBox.DropDownStyle = DropDownStyle.DropDownList;
			mStatusComboBox.DropDownButtonDisplayStyle = ButtonDisplayStyle.WhenNeeded; 
			mStatusComboBox.SelectionChanged += new EventHandler(StatusComboBox_SelectedValueChanged);

			// SetColourToolTip must run first, because SetStatusToolTip attaches the status
			// drop-down's text through mColourToolTip and that field would still be null
			// otherwise.
			SetColourToolTip();
			SetStatusToolTip();

			// Add the controls to the form...

			this.Controls.Add(this.mPerformanceComboBox);			
			this.Controls.Add(this.mDescriptionLabel);
			this.Controls.Add(this.mStatusComboBox);
			this.Controls.Add(this.mPanelCompletion);
			this.mPanelCompletion.Controls.Add(this.mCompletionTextBox);
			this.mPanelCompletion.Controls.Add(this.mCompletionLabel);

			// Keeps the status drop-down drawn above any sibling it overlaps.
			this.mStatusComboBox.BringToFront();

			Trace.Write( eTraceLevel.FULL, "Exit: AGStatusControl.TitleStatusControl()" );
		}
	
		// Override to resize correctly, with correct fonts, etc.
		
		protected override void OnResize(EventArgs e)
		{
			Trace.Write( eTraceLevel.FULL, "Entry: AGStatusControl.OnResize()" );

			base.OnResize(e);
			// Recorded here, before the fonts and layout are rebuilt.
			mLastSlideSize = ResizeManager.SlideSize;

			string sFontName = Interface.Instance.CurrentProject.ProjectFontName;
			string FontTemp = Interface.Instance.CurrentProject.ProjectFontName;
			float StateSize = CustomSettings.Font.Header.StatusSize;

			// Rebuilt on each resize so the setters can rescale it through ResizeManager for the
			// new size.
			System.Drawing.Font StatusLabelFont = new System.Drawing.Font(sFontName, 8.5f, TalraBex.Common.FontHelper.Style(sFontName, FontStyle.Regular));
            System.Drawing.Font StatsCombFont = new System.Drawing.Font(sFontName, 8.5f, TalraBex.Common.FontHelper.Style(sFontName, FontStyle.Regular));

			this.StatusLabelFont = StatusLabelFont;
			StatusComboBoxFont = StatsCombFont;
			// Also refills both drop-downs and resets the completion text from the group, so any
			// typed but uncommitted completion is lost on resize.
			LayoutControls();

			Trace.Write( eTraceLevel.FULL, "Exit : AGStatusControl.OnResize()" );
		}

		#endregion // Constructor/Destructor

		#region Functions and methods

		/// <summary>
		/// Rebuilds the five status entries and selects the one equal to the group's status, with
		/// change events off so nothing is raised.
		/// </summary>
		protected void SetStatusComboBox()
		{
			Trace.Write( eTraceLevel.FULL, "Entry: TitleStatusControl.SetStatusComboBox()" );

			// Must stay false until the reselect below is done, or clearing and selecting would
			// raise OnStatusChanged as if the user had chosen.
			mFireEvents = false;
			mStatusComboBox.Items.Clear();	// Get rid of status values.

			// Re-populate the list with new values.
			ComboBoxStatusItem statusItemNotStarted = new ComboBoxStatusItem(eStatus.eNotStarted);
			ComboBoxStatusItem statusItemInProgress = new ComboBoxStatusItem(eStatus.eInProgress);
			ComboBoxStatusItem statusItemCompleted = new ComboBoxStatusItem(eStatus.eCompleted);
			ComboBoxStatusItem statusItemDeferred = new ComboBoxStatusItem(eStatus.eDeferred);
			ComboBoxStatusItem statusItemInfoOnly = new ComboBoxStatusItem(eStatus.eInfoOnly);

			// Entries show in the order added, so Info Only comes before Deferred even though they
			// are created the other way round.
			mStatusComboBox.Items.Add(statusItemNotStarted, statusItemNotStarted.StatusText);
			mStatusComboBox.Items.Add(statusItemInProgress, statusItemInProgress.StatusText);
			mStatusComboBox.Items.Add(statusItemCompleted, statusItemCompleted.StatusText);
			mStatusComboBox.Items.Add(statusItemInfoOnly, statusItemInfoOnly.StatusText);
			mStatusComboBox.Items.Add(statusItemDeferred, statusItemDeferred.StatusText);

			// If not a valid status, then whatever item was selected will be displayed
			// When updates are committed, this text will be saved as the status, which might
			// not be okay, and might cause the update to fail -- or save an invalid status.

			foreach(ComboBoxItem item in mStatusComboBox.Items)
			{
				ComboBoxStatusItem statusItem = item.DataValue as ComboBoxStatusItem; 
				// If no entry matches, or the group is null, no new selection is made here.
				if(statusItem != null && mActivityGroup != null && statusItem.Status == mActivityGroup.Status)
				{
					mStatusComboBox.SelectedItem = item;
					break;
				}
			}
			
			mFireEvents = true;
			Trace.Write( eTraceLevel.FULL, "Exit: TitleStatusControl.SetStatusComboBox()" );
		}
	
		/// <summary>
		/// Rebuilds the four performance entries and selects the one matching the group's
		/// Performance, with change events turned off.
		/// </summary>
		protected void SetPerformanceComboBox()
		{
			Trace.Write( eTraceLevel.FULL, "Entry: TitleStatusControl.SetPerformanceComboBox()" );

			mFireEvents = false;
			mPerformanceComboBox.Items.Clear();
			mPerformanceComboBox.ReadOnly = false;

			// Populate the list with new values.
			ComboBoxItem item;
			
			// The single-space caption keeps the entry blank so only its image and colour identify
			// the rating.
			item = mPerformanceComboBox.Items.Add(ePerformance.eNone, " ");
			item.Appearance.Image = TalraBex.Common.PerformanceGraphics.NoneImage; 
			item.Appearance.BackColor = TalraBex.Common.PerformanceGraphics.NoneColour;		
			item.Appearance.ImageBackgroundStyle = ImageBackgroundStyle.Stretched;

			item = mPerformanceComboBox.Items.Add(ePerformance.eGood, " ");
			item.Appearance.Image = TalraBex.Common.PerformanceGraphics.GoodImage; 
			item.Appearance.BackColor = TalraBex.Common.PerformanceGraphics.GoodColour;		
			item.Appearance.ImageBackgroundStyle = ImageBackgroundStyle.Stretched;

			item = mPerformanceComboBox.Items.Add(ePerformance.eNeutral, " ");
			item.Appearance.Image = TalraBex.Common.PerformanceGraphics.NeutralImage; 
			item.Appearance.BackColor = TalraBex.Common.PerformanceGraphics.NeutralColour;
			item.Appearance.ImageBackgroundStyle = ImageBackgroundStyle.Stretched;

			item = mPerformanceComboBox.Items.Add(ePerformance.eBad, " ");
			item.Appearance.Image = TalraBex.Common.PerformanceGraphics.BadImage; 
			item.Appearance.BackColor = TalraBex.Common.PerformanceGraphics.BadColour;	
			item.Appearance.ImageBackgroundStyle = ImageBackgroundStyle.Stretched;
			
			foreach(ComboBoxItem it in mPerformanceComboBox.Items)
			{
				object data = it.DataValue;
				// Plain cast is fine because every entry added above carries an ePerformance as
				// its DataValue.
				ePerformance p = (ePerformance)data;
				if( mActivityGroup != null && p == mActivityGroup.Performance)
				{
					// The selection handler still runs here and copies the entry's back colour
					// onto the drop-down, even though no event is raised.
					mPerformanceComboBox.SelectedItem = it;
					break;
				}
			}

			mFireEvents = true;
			Trace.Write( eTraceLevel.FULL, "Exit: TitleStatusControl.SetPerformanceComboBox()" );
		}
		
		protected void SetColourToolTip()
		{
			Trace.Write( eTraceLevel.FULL, "Entry: AGStatusControl.SetColourToolTip()" );

			mColourToolTip = new System.Windows.Forms.ToolTip();

			Trace.Write( eTraceLevel.FULL, "Exit: AGStatusControl.SetColourToolTip()" );
		}

		protected void SetStatusToolTip()
		{
			Trace.Write( eTraceLevel.FULL, "Entry: AGStatusControl.SetStatusToolTip()" );

			// The tooltip text for the status drop-down is registered on mColourToolTip below, not
			// on this new instance.
			mStatusToolTip = new System.Windows.Forms.ToolTip();

			if (mStatusComboBox != null)
			{
				// Looked up by key in the shared string cache, so the text follows the current
				// language.
				string statusToolTip = StringCache.Instance.GetString("StatusToolTip");
				mColourToolTip.SetToolTip(this.mStatusComboBox, statusToolTip);
			}

			Trace.Write( eTraceLevel.FULL, "Exit: AGStatusControl.SetStatusToolTip()" );
		}
		#endregion // Functions and methods

		#region Public Properties
		
		// To control initial layout and appearance, and recalculate control sizes if required.

		public void LayoutControls()
		{
			Trace.Write( eTraceLevel.FULL, "Entry: AGStatusControl.LayoutControls()" );
			// Layout is held until ResumeLayout at the end so the many size and position changes
			// are applied together.
			this.SuspendLayout();

			// Panel backgrounds
			
			this.BackColor = CustomSettings.Colours.GridTitle;

			// Zero and negative values both show as "0"; for example a Completion of 45 shows
			// "45", one of -3 shows "0".
			if( mActivityGroup != null && mActivityGroup.Completion > 0 )
			{
				mCompletionTextBox.Text = String.Format("{0}", mActivityGroup.Completion);
			}
			else
			{
				mCompletionTextBox.Text = "0";
			}

			// Fonts
			
			mCompletionTextBox.Font = mStatusLabelFont;
			mCompletionLabel.Font = mStatusLabelFont;

			mCompletionTextBox.BackColor = CustomSettings.Colours.AGDetailCompletionBackColour;			
			// Picks a text colour readable on the given background, starting from the default item
			// text colour.
			mCompletionLabel.ForeColor = CustomSettings.Colours.GetSuitableTextColour( CustomSettings.Colours.DefaultItemText, mCompletionLabel.BackColor );
			mCompletionTextBox.ForeColor = CustomSettings.Colours.GetSuitableTextColour( CustomSettings.Colours.DefaultItemText, mCompletionTextBox.BackColor );

			// Label for status information

			mDescriptionLabel.Text = StringCache.Instance["ActivityGroupDetailStatusHeaderText"];
			mDescriptionLabel.Font = mStatusLabelFont;
			mDescriptionLabel.ForeColor = CustomSettings.Colours.GetSuitableTextColour( CustomSettings.Colours.DefaultItemText, mDescriptionLabel.BackColor );
			
			using (System.Drawing.Graphics g = mDescriptionLabel.CreateGraphics())
			{
				StringFormat fmt = new StringFormat();
				fmt.FormatFlags = StringFormatFlags.NoWrap;
				// Sizes the caption to its measured one-line text, so its width follows the
				// language and font in use.
				mDescriptionLabel.Size = g.MeasureString(mDescriptionLabel.Text, mDescriptionLabel.Font, new PointF(0, 0), fmt).ToSize();
				
				// The two extra pixels keep the last character from being clipped, since the
				// measured size is rounded down by ToSize.
				mDescriptionLabel.Width += 2; // Avoid truncation of the text
			}
			// Make room for the floating label

			mCompletionTextBox.Top = (this.Height - mCompletionTextBox.Height) / 2;
			
			// Adjust the dimension of the comboboxes			
			mStatusComboBox.Width  = (int)ResizeManager.GetSize(100);
			mStatusComboBox.Font = mStatusComboBoxFont;
			mPerformanceComboBox.Font = mStatusComboBoxFont;
			mStatusComboBox.AutoSize = false;
			mStatusComboBox.Height = this.Height;
			mPerformanceComboBox.AutoSize = false;
			mPerformanceComboBox.Height = this.Height;
			
			// Layout the info
			SetStatusComboBox();
			SetPerformanceComboBox();
		
			// Now set the widths of all the respective controls
			Graphics appGraphics = ApplicationStateManager.Instance.AppGraphics;
			// Without application graphics the completion box and "%" label keep their constructor
			// widths.
			if (appGraphics != null)
			{
				// Completion section

				SizeF f = appGraphics.MeasureString("100", mCompletionTextBox.Font, 100);
				mCompletionTextBox.Width = (int)Math.Ceiling(f.Width);

				SizeF fsize = appGraphics.MeasureString("%", mCompletionLabel.Font, 100);
				mCompletionLabel.Width = (int)Math.Ceiling(fsize.Width);
			}

			// The panel is sized to exactly hold the box and the "%" label placed right after it.
			mPanelCompletion.Width = mCompletionTextBox.Width + mCompletionLabel.Width;
			mCompletionLabel.Left = mCompletionTextBox.Width;
			mPanelCompletion.Height = this.Height;
			mDescriptionLabel.Height = this.Height;
			mCompletionLabel.Height = this.Height;
			mDescriptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			mCompletionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

			// Position everything...

			this.mStatusComboBox.Location = new Point(this.mDescriptionLabel.Width + this.mPanelCompletion.Width, 0);
			this.mPerformanceComboBox.Location = new Point(this.mStatusComboBox.Right, 0);
			this.mDescriptionLabel.Location = new Point(0, 0);
			this.mPanelCompletion.Location = new Point(this.mDescriptionLabel.Width, 0);
			this.mCompletionLabel.Location = new Point(this.mCompletionTextBox.Width, 0);
			this.mCompletionLabel.Height = this.Height;
	
			// Whole thing based on bits

			this.Width = this.mPerformanceComboBox.Right + 6;

			this.ResumeLayout();

			Trace.Write( eTraceLevel.FULL, "Exit : AGStatusControl.Initialise()" );
		}
	
		#endregion // Public Properties
						
		#region Visual Studio generated code

		// Clean up any resources being used.

		protected override void Dispose( bool disposing )
		{
			// Only managed disposal frees the designer container; the base class then releases the
			// control itself.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Setting stores a copy scaled by ResizeManager.GetFont, so reading back gives the scaled
		/// font, not the one assigned.
		/// </summary>
		public System.Drawing.Font StatusLabelFont
		{
			get 
			{
				Trace.Write( eTraceLevel.VERBOSE,"Get the property StatusLabelFont" );
				return mStatusLabelFont; 
			}
			set 
			{
				Trace.Write( eTraceLevel.DEBUG,"Set the property StatusLabelFont" );
				mStatusLabelFont = ResizeManager.GetFont( value );
			}
		}

		/// <summary>
		/// Scaled on assignment like StatusLabelFont; LayoutControls applies it to both drop-downs.
		/// </summary>
		public System.Drawing.Font StatusComboBoxFont
		{
			get 
			{ 
				Trace.Write( eTraceLevel.VERBOSE,"Get the property StatusComboBoxFont" );
				return mStatusComboBoxFont; 
			}
			set 
			{
				Trace.Write( eTraceLevel.DEBUG,"Set the property StatusComboBoxFont" );
				mStatusComboBoxFont = ResizeManager.GetFont( value );
			}
		}		

		public IActivityGroupRO ActivityGroup
		{ 
			get 
			{
				return this.mActivityGroup;
			}
			// Refills both drop-downs with events suppressed and resets the completion text, so
			// assigning a group raises none of the change events; positions and sizes are left for
			// LayoutControls.
			set 
			{
				mActivityGroup = value;
				SetStatusComboBox();
				SetPerformanceComboBox();

				if( mActivityGroup != null && mActivityGroup.Completion > 0 )
				{
					mCompletionTextBox.Text = String.Format("{0}", mActivityGroup.Completion);
				}
				else
				{
					mCompletionTextBox.Text = "0";
				}
			}
		}

		#endregion // Properties.

		#region Event Handlers

		private void StatusComboBox_SelectedValueChanged(object sender, EventArgs e)
		{
			Trace.Write( eTraceLevel.FULL,"Entry: AGStatusControl.StatusComboBox_SelectedValueChanged()" );

			// The check comes first, so during programmatic refills the selected item is not read
			// at all.
			if( mFireEvents && OnStatusChanged != null )
			{
				ComboBoxStatusItem item = this.mStatusComboBox.SelectedItem.DataValue as ComboBoxStatusItem;
				
				// Entries not carrying a ComboBoxStatusItem are skipped without raising an event.
				if( item != null )
				{
					StatusChangedEventArgs args = new StatusChangedEventArgs( item.Status );
					this.OnStatusChanged( this, args );
				}
			}

			Trace.Write( eTraceLevel.FULL,"Exit: AGStatusControl.StatusComboBox_SelectedValueChanged()" );
		}

		private void PerformanceComboBox_SelectedValueChanged(object sender, EventArgs e)
		{
			Trace.Write( eTraceLevel.FULL,"Entry: AGStatusControl.PerformanceComboBox_SelectedValueChanged()" );

			// Event raising is gated by mFireEvents, but the colour update below runs for every
			// selection change, programmatic ones included.
			if( mFireEvents && OnPerformanceChanged != null )
			{
				ePerformance color = (ePerformance)this.mPerformanceComboBox.SelectedItem.DataValue;
				PerformanceChangedEventArgs args = new PerformanceChangedEventArgs( color );
				this.OnPerformanceChanged( this, args );
			}

			if (mPerformanceComboBox.SelectedItem != null)
			{
				// Paints the closed drop-down with the chosen rating's colour so the rating shows
				// without opening the list.
				this.mPerformanceComboBox.BackColor = this.mPerformanceComboBox.SelectedItem.Appearance.BackColor;
			}

			Trace.Write( eTraceLevel.FULL,"Exit: AGStatusControl.PerformanceComboBox_SelectedValueChanged()" );
		}

		private void CompletionTextBox_Leave(object sender, EventArgs e)
		{
			Trace.Write( eTraceLevel.FULL,"Entry: AGStatusControl.CompletionTextBox_Leave()" );

			this.CommitCompletionChanges();

			Trace.Write( eTraceLevel.FULL,"Exit : AGStatusControl.CompletionTextBox_Leave()" );
		}

		private void CompletionTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			Trace.Write( eTraceLevel.FULL,"Entry: AGStatusControl.CompletionTextBox_KeyDown()" );

			if( e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return )
			{
				this.CommitCompletionChanges();
			}

			Trace.Write( eTraceLevel.FULL,"Exit : AGStatusControl.CompletionTextBox_KeyDown()" );
		}

		/// <summary>
		/// Reads the typed percentage, corrects out-of-range or empty input in both the box and the
		/// value, and raises OnCompletionChanged only when the result differs from the group's
		/// Completion.
		/// </summary>
		private void CommitCompletionChanges()
		{
			Trace.Write( eTraceLevel.FULL,"Entry: AGStatusControl.CommitCompletionChanges()" );

			int completion = mCompletionTextBox.IntValue;

			// For example 150 is shown and reported as 100.
			if( completion > 100 )
			{
				mCompletionTextBox.Text = "100";

				completion = 100;
			}

			// Treated as no number entered, so the box is reset to "0" and 0 is reported.
			if( completion == Int32.MinValue )
			{
				mCompletionTextBox.Text = "0";

				completion = 0;
			}

			// The group is not updated here, so if the subscriber does not update it, leaving the
			// box after pressing Enter raises the event again with the same value.
			if(  mActivityGroup != null &&
				completion != mActivityGroup.Completion &&
				OnCompletionChanged != null )
			{
				AGCompletionChangedEventArgs args = new AGCompletionChangedEventArgs( completion );

				this.OnCompletionChanged( this, args );
			}

			Trace.Write( eTraceLevel.FULL,"Exit : AGStatusControl.CommitCompletionChanges()" );
		}

		#endregion // Event Handlers

		/// <summary>
		/// Only sets the control name; all child controls are built in the constructor instead.
		/// </summary>
		private void InitializeComponent()
		{
			// AGStatusControl
			this.Name = "AGStatusControl";
		}
	}
}
