/*
 * A WinForms settings page edits the text point sizes of a timeline control: a minimum/maximum
 * pair for each of three item kinds, plus one size for interlaced text. The constructor localises
 * the labels, limits every spinner to 6–36, pairs each minimum spinner with its maximum and
 * subscribes to change events. Initialise finds the target TimelineControlState and copies its
 * values into the spinners, so it must run before SaveChanges. SaveChanges builds one
 * UpdateCommand holding only the values the user changed. Each spinner change runs two handlers:
 * PageDataChanged marks the page dirty, and a designer-wired handler calls OnChanged.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using TalraBex.Commands;

using TalraBex.Language;

using TalraBex.DataModel.UIState;

using TalraBex.Utils;
using TalraBex.Utils.Trace;

namespace TalraBex.Dialogues.ControlFormat
{
	/// <summary>
	/// Format page for setting the text sizes used by a timeline control.
	/// </summary>
	public class TimelineControlFormatFontsPage : ControlFormatDialoguePageBase
	{
		#region Designer Code

		private SafeNumericUpDown nudMilestoneFontMax;
		private SafeNumericUpDown nudMilestoneFontMin;
		private System.Windows.Forms.Label lblMilestoneFontSize;
		private SafeNumericUpDown nudMeetingFontMax;
		private SafeNumericUpDown nudMeetingFontMin;
		private System.Windows.Forms.Label lblMeetingFontSize;
		private SafeNumericUpDown nudAGFontMax;
		private SafeNumericUpDown nudAGFontMin;
		private System.Windows.Forms.Label lblAGFontSize;
		private System.Windows.Forms.Label lblPt4;
		private System.Windows.Forms.Label lblPt3;
		private System.Windows.Forms.Label lblPt2;
		private System.Windows.Forms.Label lblPt1;
		private System.Windows.Forms.Label lblBetween2;
		private System.Windows.Forms.Label lblBetween1;
		private System.Windows.Forms.Label lblBetween3;
		private System.ComponentModel.IContainer components;
		private SafeNumericUpDown nudInterlacedTextFontSize;
		private System.Windows.Forms.Label lbInterlacedTextFontSize;
		private System.Windows.Forms.Label lblFontHeader;

		#endregion Designer Code

		#region  Class Scope Variables 

		/// <summary>
		/// The state the page reads and writes. It is null until Initialise runs, and stays null if
		/// the given state is neither accepted type; SaveChanges then returns null.
		/// </summary>
		protected TimelineControlState mState;
		#endregion Class Scope Variables 
		#region Constructors

		/// <summary>
		/// A constructor for the TimelineControlFormatFontsPage class. Sets up the text size
		/// ranges and hides the interlaced text size for deliverable timelines.
		/// </summary>
		/// <param name="xiControlType">The type of control being formatted.</param>
		public TimelineControlFormatFontsPage( eControlType xiControlType )
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "TimelineControlFormatFontsPage.TimelineControlFormatFontsPage");

			// Must run first, because every control used below is created inside
			// InitializeComponent.
			InitializeComponent();

			lblAGFontSize.Text = StringCache.Instance[ "T_GARROVEL_TIMELINEDIALOGUE_ACTIVITYGROUPTEXTSIZE" ];
			lblMeetingFontSize.Text = StringCache.Instance[ "T_GARROVEL_HEADINGDIALOGUE_MEETINGTEXTSIZE" ];
			lblMilestoneFontSize.Text = StringCache.Instance[ "T_GARROVEL_TIMELINEDIALOGUE_MILESTONETEXTSIZE" ];
			lblFontHeader.Text = StringCache.Instance["T_GARROVEL_CLIENTMAININITIALTODAY_FONTS"];

			FormatSubsectionLabel(lblFontHeader);

			// The 6–36 limits are set after InitializeComponent, so they govern the values
			// Initialise loads later.
			nudAGFontMin.Minimum = 6;
			nudAGFontMin.Maximum = 36;
			nudAGFontMax.Minimum = 6;
			nudAGFontMax.Maximum = 36;
			nudMeetingFontMin.Minimum = 6;
			nudMeetingFontMin.Maximum = 36;
			nudMeetingFontMax.Minimum = 6;
			nudMeetingFontMax.Maximum = 36;
			nudMilestoneFontMin.Minimum = 6;
			nudMilestoneFontMin.Maximum = 36;
			nudMilestoneFontMax.Minimum = 6;
			nudMilestoneFontMax.Maximum = 36;
			nudInterlacedTextFontSize.Minimum = 6;
			nudInterlacedTextFontSize.Maximum = 36;

			// Each pair is linked in both directions, with true passed on the minimum side and
			// false on the maximum side. The interlaced size spinner stands alone and has no
			// partner.
			nudAGFontMin.SetPairedControl(nudAGFontMax, true);
			nudAGFontMax.SetPairedControl(nudAGFontMin, false);

			nudMeetingFontMin.SetPairedControl(nudMeetingFontMax, true);
			nudMeetingFontMax.SetPairedControl(nudMeetingFontMin, false);

			nudMilestoneFontMin.SetPairedControl(nudMilestoneFontMax, true);
			nudMilestoneFontMax.SetPairedControl(nudMilestoneFontMin, false);

			// These subscriptions are added on top of the ValueChanged handlers wired in
			// InitializeComponent. Each change therefore runs the designer handler (OnChanged)
			// first and then PageDataChanged.
			nudInterlacedTextFontSize.ValueChanged += new EventHandler( PageDataChanged );
			nudMilestoneFontMax.ValueChanged += new EventHandler( PageDataChanged );
			nudMilestoneFontMin.ValueChanged += new EventHandler( PageDataChanged );
			nudMeetingFontMax.ValueChanged += new EventHandler( PageDataChanged );
			nudMeetingFontMin.ValueChanged += new EventHandler( PageDataChanged );
			nudAGFontMax.ValueChanged += new EventHandler( PageDataChanged );
			nudAGFontMin.ValueChanged += new EventHandler( PageDataChanged );

			// For deliverable timelines the whole interlaced row is hidden: its label, spinner and
			// "pt." suffix. The spinner is still loaded in Initialise and still compared in
			// SaveChanges.
			if( xiControlType == eControlType.DELIVERABLE_TIMELINE )
			{
				lbInterlacedTextFontSize.Visible = false;
				nudInterlacedTextFontSize.Visible = false;
				lblPt4.Visible = false;
			}
			Trace.Write(eTraceLevel.METHOD_EXIT, "TimelineControlFormatFontsPage.TimelineControlFormatFontsPage");
		}


		#endregion Constructors

		#region Inherited Methods

		/// <summary>
		/// Loads the page from the given control state.
		/// </summary>
		/// <param name="xiControlState">ControlState to be initialised.</param>
		public override void Initialise( ControlState xiControlState )
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "TimelineControlFormatFontsPage.Initialise");

			base.Initialise( xiControlState );

			// An ActivityGroupDetailControlState is not edited directly; its nested
			// TimelineControlState is edited instead. For any other type, the `as` cast gives null
			// unless the state is a TimelineControlState.
			if ( xiControlState is ActivityGroupDetailControlState )
			{
				mState = ( xiControlState as ActivityGroupDetailControlState ).TimelineControlState;
			}
			else                                                                                      
			{
				mState = xiControlState as TimelineControlState;
			}

			if( mState != null )
			{
				// The state stores float sizes, which are widened to decimal for the spinners.
				// When mState is null, the spinners keep their earlier values.
				nudAGFontMax.SafeValue = (decimal)mState.ActivityGroupMaxText;
				nudAGFontMin.SafeValue = (decimal)mState.ActivityGroupMinText;
				nudMeetingFontMax.SafeValue = (decimal)mState.MeetingMaxText;
				nudMeetingFontMin.SafeValue = (decimal)mState.MeetingMinText;
				nudMilestoneFontMax.SafeValue = (decimal)mState.MilestoneMaxText;
				nudMilestoneFontMin.SafeValue = (decimal)mState.MilestoneMinText;
				nudInterlacedTextFontSize.SafeValue = (decimal)mState.InterlacedBulletTextHeight;
			}

			// Loading values above may raise ValueChanged and so set Dirty through
			// PageDataChanged. Clearing Dirty last makes a freshly loaded page start clean.
			Dirty = false;
			Trace.Write(eTraceLevel.METHOD_EXIT, "TimelineControlFormatFontsPage.Initialise");
		}


		/// <summary>
		/// Over rides the save changes method to save the state of the page.
		/// </summary>
		/// <returns>Command to update state.</returns>
		public override Commands.CommandBase SaveChanges()
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "TimelineControlFormatFontsPage.SaveChanges");

			CommandBase cb = null;

			if( mState != null )
			{
				// Each key is the PropertyInfo of a TimelineControlState property, and each value
				// is the new float size. Example: if MeetingMaxText is 12 and the spinner shows
				// 14, only that one property is added, with the value 14f.
				Hashtable tbl = new Hashtable();

				// The spinner value is converted to float before the comparison, so equal sizes
				// add no entry.
				if( ( (float)nudAGFontMin.Value ) != mState.ActivityGroupMinText )
					tbl.Add(typeof(TimelineControlState).GetProperty("ActivityGroupMinText"), (float)nudAGFontMin.Value);
				if( ( (float)nudAGFontMax.Value ) != mState.ActivityGroupMaxText )
					tbl.Add(typeof(TimelineControlState).GetProperty("ActivityGroupMaxText"), (float)nudAGFontMax.Value);
				if( ( (float)nudMeetingFontMin.Value ) != mState.MeetingMinText )
					tbl.Add(typeof(TimelineControlState).GetProperty("MeetingMinText"), (float)nudMeetingFontMin.Value);
				if( ( (float)nudMeetingFontMax.Value ) != mState.MeetingMaxText )
					tbl.Add(typeof(TimelineControlState).GetProperty("MeetingMaxText"), (float)nudMeetingFontMax.Value);
				if( ( (float)nudMilestoneFontMin.Value ) != mState.MilestoneMinText )
					tbl.Add(typeof(TimelineControlState).GetProperty("MilestoneMinText"), (float)nudMilestoneFontMin.Value);
				if( ( (float)nudMilestoneFontMax.Value ) != mState.MilestoneMaxText )
					tbl.Add(typeof(TimelineControlState).GetProperty("MilestoneMaxText"), (float)nudMilestoneFontMax.Value);
				if( ( (float)nudInterlacedTextFontSize.Value ) != mState.InterlacedBulletTextHeight )
					tbl.Add(typeof(TimelineControlState).GetProperty("InterlacedBulletTextHeight"), (float)nudInterlacedTextFontSize.Value);

				// If nothing differs, cb stays null, and the caller gets no command to run.
				if( tbl.Count > 0 )
					cb = new UpdateCommand(mState, tbl);
			}

			Trace.Write(eTraceLevel.METHOD_EXIT, "TimelineControlFormatFontsPage.SaveChanges");
			return cb;
		}


		#endregion Inherited Methods
		#region Event Methods

		/// <summary>
		/// The event called when a change is made to the page.
		/// </summary>
		/// <param name="sender">The initiator.</param>
		/// <param name="e">Event parameters 'args'</param>
		private void PageDataChanged(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "TimelineControlFormatFontsPage.PageDataChanged");
			// This handler only ever sets Dirty; clearing it happens in Initialise.
			Dirty = true;
			Trace.Write(eTraceLevel.METHOD_EXIT, "TimelineControlFormatFontsPage.PageDataChanged");
		}


		#endregion
		#region Designer Generated Code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer components are disposed only on an explicit Dispose, not when called
			// from a finalizer; base.Dispose runs in both cases.
			if( disposing )
			{
				if( components != null )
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
			lblPt4 = new System.Windows.Forms.Label();
			nudInterlacedTextFontSize = new SafeNumericUpDown();
			lbInterlacedTextFontSize = new System.Windows.Forms.Label();
			lblPt3 = new System.Windows.Forms.Label();
			nudMilestoneFontMax = new SafeNumericUpDown();
			nudMilestoneFontMin = new SafeNumericUpDown();
			lblMilestoneFontSize = new System.Windows.Forms.Label();
			lblPt2 = new System.Windows.Forms.Label();
			lblBetween2 = new System.Windows.Forms.Label();
			nudMeetingFontMax = new SafeNumericUpDown();
			nudMeetingFontMin = new SafeNumericUpDown();
			lblMeetingFontSize = new System.Windows.Forms.Label();
			lblPt1 = new System.Windows.Forms.Label();
			lblBetween1 = new System.Windows.Forms.Label();
			nudAGFontMax = new SafeNumericUpDown();
			nudAGFontMin = new SafeNumericUpDown();
			lblAGFontSize = new System.Windows.Forms.Label();
			lblBetween3 = new System.Windows.Forms.Label();
			lblFontHeader = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.nudInterlacedTextFontSize)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMilestoneFontMax)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMilestoneFontMin)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMeetingFontMax)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMeetingFontMin)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudAGFontMax)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudAGFontMin)).BeginInit();
			this.SuspendLayout();
			// 
			// lblPt4
			// 
			this.lblPt4.Location = new System.Drawing.Point(344, 108);
			this.lblPt4.Name = "lblPt4";
			this.lblPt4.Size = new System.Drawing.Size(26, 20);
			this.lblPt4.TabIndex = 57;
			this.lblPt4.Text = "pt.";
			this.lblPt4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// nudInterlacedTextFontSize
			// 
			this.nudInterlacedTextFontSize.Location = new System.Drawing.Point(302, 108);
			this.nudInterlacedTextFontSize.Name = "nudInterlacedTextFontSize";
			this.nudInterlacedTextFontSize.SafeValue = new System.Decimal(new int[] {
																						0,
																						0,
																						0,
																						0});
			this.nudInterlacedTextFontSize.Size = new System.Drawing.Size(42, 20);
			this.nudInterlacedTextFontSize.TabIndex = 73;
			this.nudInterlacedTextFontSize.ValueChanged += new System.EventHandler(this.nudInterlacedTextFontSize_ValueChanged);
			// 
			// lbInterlacedTextFontSize
			// 
			this.lbInterlacedTextFontSize.Location = new System.Drawing.Point(16, 108);
			this.lbInterlacedTextFontSize.Name = "lbInterlacedTextFontSize";
			this.lbInterlacedTextFontSize.Size = new System.Drawing.Size(228, 20);
			this.lbInterlacedTextFontSize.TabIndex = 70;
			this.lbInterlacedTextFontSize.Text = "Non-Standard Activity Breakdown Text";
			this.lbInterlacedTextFontSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblPt3
			// 
			this.lblPt3.Location = new System.Drawing.Point(344, 80);
			this.lblPt3.Name = "lblPt3";
			this.lblPt3.Size = new System.Drawing.Size(26, 20);
			this.lblPt3.TabIndex = 56;
			this.lblPt3.Text = "pt.";
			this.lblPt3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// nudMilestoneFontMax
			// 
			this.nudMilestoneFontMax.Location = new System.Drawing.Point(302, 80);
			this.nudMilestoneFontMax.Name = "nudMilestoneFontMax";
			this.nudMilestoneFontMax.SafeValue = new System.Decimal(new int[] {
																				  0,
																				  0,
																				  0,
																				  0});
			this.nudMilestoneFontMax.Size = new System.Drawing.Size(42, 20);
			this.nudMilestoneFontMax.TabIndex = 69;
			this.nudMilestoneFontMax.ValueChanged += new System.EventHandler(this.nudMilestoneFontMax_ValueChanged);
			// 
			// nudMilestoneFontMin
			// 
			this.nudMilestoneFontMin.Location = new System.Drawing.Point(250, 80);
			this.nudMilestoneFontMin.Name = "nudMilestoneFontMin";
			this.nudMilestoneFontMin.SafeValue = new System.Decimal(new int[] {
																				  0,
																				  0,
																				  0,
																				  0});
			this.nudMilestoneFontMin.Size = new System.Drawing.Size(42, 20);
			this.nudMilestoneFontMin.TabIndex = 67;
			this.nudMilestoneFontMin.ValueChanged += new System.EventHandler(this.nudMilestoneFontMin_ValueChanged);
			// 
			// lblMilestoneFontSize
			// 
			this.lblMilestoneFontSize.Location = new System.Drawing.Point(16, 80);
			this.lblMilestoneFontSize.Name = "lblMilestoneFontSize";
			this.lblMilestoneFontSize.Size = new System.Drawing.Size(228, 20);
			this.lblMilestoneFontSize.TabIndex = 66;
			this.lblMilestoneFontSize.Text = "Milestone Text";
			this.lblMilestoneFontSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblPt2
			// 
			this.lblPt2.Location = new System.Drawing.Point(344, 52);
			this.lblPt2.Name = "lblPt2";
			this.lblPt2.Size = new System.Drawing.Size(26, 20);
			this.lblPt2.TabIndex = 55;
			this.lblPt2.Text = "pt.";
			this.lblPt2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblBetween2
			// 
			this.lblBetween2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblBetween2.Location = new System.Drawing.Point(292, 52);
			this.lblBetween2.Name = "lblBetween2";
			this.lblBetween2.Size = new System.Drawing.Size(10, 20);
			this.lblBetween2.TabIndex = 64;
			this.lblBetween2.Text = "-";
			this.lblBetween2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// nudMeetingFontMax
			// 
			this.nudMeetingFontMax.Location = new System.Drawing.Point(302, 52);
			this.nudMeetingFontMax.Name = "nudMeetingFontMax";
			this.nudMeetingFontMax.SafeValue = new System.Decimal(new int[] {
																				0,
																				0,
																				0,
																				0});
			this.nudMeetingFontMax.Size = new System.Drawing.Size(42, 20);
			this.nudMeetingFontMax.TabIndex = 65;
			this.nudMeetingFontMax.ValueChanged += new System.EventHandler(this.nudMeetingFontMax_ValueChanged);
			// 
			// nudMeetingFontMin
			// 
			this.nudMeetingFontMin.Location = new System.Drawing.Point(250, 52);
			this.nudMeetingFontMin.Name = "nudMeetingFontMin";
			this.nudMeetingFontMin.SafeValue = new System.Decimal(new int[] {
																				0,
																				0,
																				0,
																				0});
			this.nudMeetingFontMin.Size = new System.Drawing.Size(42, 20);
			this.nudMeetingFontMin.TabIndex = 63;
			this.nudMeetingFontMin.ValueChanged += new System.EventHandler(this.nudMeetingFontMin_ValueChanged);
			// 
			// lblMeetingFontSize
			// 
			this.lblMeetingFontSize.Location = new System.Drawing.Point(16, 52);
			this.lblMeetingFontSize.Name = "lblMeetingFontSize";
			this.lblMeetingFontSize.Size = new System.Drawing.Size(228, 20);
			this.lblMeetingFontSize.TabIndex = 62;
			this.lblMeetingFontSize.Text = "Successor Text";
			this.lblMeetingFontSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblPt1
			// 
			this.lblPt1.Location = new System.Drawing.Point(344, 24);
			this.lblPt1.Name = "lblPt1";
			this.lblPt1.Size = new System.Drawing.Size(26, 20);
			this.lblPt1.TabIndex = 54;
			this.lblPt1.Text = "pt.";
			this.lblPt1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblBetween1
			// 
			this.lblBetween1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblBetween1.Location = new System.Drawing.Point(292, 24);
			this.lblBetween1.Name = "lblBetween1";
			this.lblBetween1.Size = new System.Drawing.Size(10, 20);
			this.lblBetween1.TabIndex = 60;
			this.lblBetween1.Text = "-";
			this.lblBetween1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// nudAGFontMax
			// 
			this.nudAGFontMax.Location = new System.Drawing.Point(302, 24);
			this.nudAGFontMax.Name = "nudAGFontMax";
			this.nudAGFontMax.SafeValue = new System.Decimal(new int[] {
																		   0,
																		   0,
																		   0,
																		   0});
			this.nudAGFontMax.Size = new System.Drawing.Size(42, 20);
			this.nudAGFontMax.TabIndex = 61;
			this.nudAGFontMax.ValueChanged += new System.EventHandler(this.nudAGFontMax_ValueChanged);
			// 
			// nudAGFontMin
			// 
			this.nudAGFontMin.Location = new System.Drawing.Point(250, 24);
			this.nudAGFontMin.Name = "nudAGFontMin";
			this.nudAGFontMin.SafeValue = new System.Decimal(new int[] {
																		   0,
																		   0,
																		   0,
																		   0});
			this.nudAGFontMin.Size = new System.Drawing.Size(42, 20);
			this.nudAGFontMin.TabIndex = 59;
			this.nudAGFontMin.ValueChanged += new System.EventHandler(this.nudAGFontMin_ValueChanged);
			// 
			// lblAGFontSize
			// 
			this.lblAGFontSize.Location = new System.Drawing.Point(16, 24);
			this.lblAGFontSize.Name = "lblAGFontSize";
			this.lblAGFontSize.Size = new System.Drawing.Size(228, 20);
			this.lblAGFontSize.TabIndex = 58;
			this.lblAGFontSize.Text = "Activity Group Major Text";
			this.lblAGFontSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblBetween3
			// 
			this.lblBetween3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblBetween3.Location = new System.Drawing.Point(292, 80);
			this.lblBetween3.Name = "lblBetween3";
			this.lblBetween3.Size = new System.Drawing.Size(10, 20);
			this.lblBetween3.TabIndex = 68;
			this.lblBetween3.Text = "-";
			this.lblBetween3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblFontHeader
			// 
			this.lblFontHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblFontHeader.Location = new System.Drawing.Point(8, 0);
			this.lblFontHeader.Name = "lblFontHeader";
			this.lblFontHeader.Size = new System.Drawing.Size(546, 16);
			this.lblFontHeader.TabIndex = 74;
			// 
			// TimelineControlFormatFontsPage
			// 
			this.Controls.Add(this.lblFontHeader);
			this.Controls.Add(this.lblPt4);
			this.Controls.Add(this.nudInterlacedTextFontSize);
			this.Controls.Add(this.lbInterlacedTextFontSize);
			this.Controls.Add(this.lblPt3);
			this.Controls.Add(this.nudMilestoneFontMax);
			this.Controls.Add(this.nudMilestoneFontMin);
			this.Controls.Add(this.lblMilestoneFontSize);
			this.Controls.Add(this.lblPt2);
			this.Controls.Add(this.lblBetween2);
			this.Controls.Add(this.nudMeetingFontMax);
			this.Controls.Add(this.nudMeetingFontMin);
			this.Controls.Add(this.lblMeetingFontSize);
			this.Controls.Add(this.lblPt1);
			this.Controls.Add(this.lblBetween1);
			this.Controls.Add(this.nudAGFontMax);
			this.Controls.Add(this.nudAGFontMin);
			this.Controls.Add(this.lblAGFontSize);
			this.Controls.Add(this.lblBetween3);
			this.Name = "TimelineControlFormatFontsPage";
			this.Size = new System.Drawing.Size(560, 468);
			((System.ComponentModel.ISupportInitialize)(this.nudInterlacedTextFontSize)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMilestoneFontMax)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMilestoneFontMin)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMeetingFontMax)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMeetingFontMin)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudAGFontMax)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudAGFontMin)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#endregion Designer Generated Code

		/// <summary>
		/// Every designer-wired ValueChanged handler below does the same thing: it forwards the
		/// change to OnChanged, on top of the Dirty flag that PageDataChanged sets.
		/// </summary>
		private void nudAGFontMin_ValueChanged(object sender, EventArgs e)
		{
			OnChanged();
		}

		private void nudAGFontMax_ValueChanged(object sender, EventArgs e)
		{
			OnChanged();
		}

		private void nudMeetingFontMin_ValueChanged(object sender, EventArgs e)
		{
			OnChanged();
		}

		private void nudMeetingFontMax_ValueChanged(object sender, EventArgs e)
		{
			OnChanged();
		}

		private void nudMilestoneFontMin_ValueChanged(object sender, EventArgs e)
		{
			OnChanged();
		}

		private void nudMilestoneFontMax_ValueChanged(object sender, EventArgs e)
		{
			OnChanged();
		}

		/// <summary>
		/// This handler is still wired for deliverable timelines, where the interlaced spinner is
		/// hidden but its value can still be set by Initialise.
		/// </summary>
		private void nudInterlacedTextFontSize_ValueChanged(object sender, EventArgs e)
		{
			OnChanged();
		}

	}
}
