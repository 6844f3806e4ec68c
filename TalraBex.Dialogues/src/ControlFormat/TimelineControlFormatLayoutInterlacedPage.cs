/*
 * A dialogue page that edits four interlaced layout settings of a TimelineControlState through
 * sliders: maximum meeting rows, maximum milestone rows, text row height and minimum activity
 * group row height. The constructor sets the label texts and slider ranges, then wires the
 * ValueChanged handlers. Initialise copies the state's values into the sliders and clears Dirty.
 * SaveChanges compares the sliders with that same state and returns a CommandGroup holding one
 * UpdateCommand for the changed properties. Heights are shown as percentages but stored as
 * fractions, so they are multiplied by 100 on load and divided by 100 on save, and two handlers
 * keep the combined row counts at six or fewer.
 */
namespace TalraBex.Dialogues.ControlFormat
{
	using System;
	using System.Collections;
	using System.Collections.Specialized;
	using System.Drawing;
	using System.Reflection;
	using System.Windows.Forms;

	using Commands;
	using static TalraBex.Constants;
	using DataModel;
	using DataModel.UIState;
	using TalraBex.Language;
	using Utils.Trace;

	/// <summary>
	/// Summary description for TimelineControlFormatLayoutInterlacedPage.
	/// </summary>
	public class TimelineControlFormatLayoutInterlacedPage : TalraBex.Dialogues.ControlFormat.ControlFormatDialoguePageBase
	{
		private System.Windows.Forms.Label lblPercentageMinAGHeightInterlaced;
		private System.Windows.Forms.Label lblActivityGroupRowMinHeightInterlaced;
		private System.Windows.Forms.Label lblLastActivityGroupHeight;
		private System.Windows.Forms.Label lblMaxInterlacedMeetingRows;
		private System.Windows.Forms.Label lblMaxInterlacedMilestoneRows;
		private System.Windows.Forms.Label lblPercentageInterlacedBulletTextHeight;
		private System.Windows.Forms.Label lblInterlacedText;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label lblInterlacedRowsTitle;
		private System.Windows.Forms.Label lblTextRowHeightTitle;
		private System.Windows.Forms.Label lblAGRowHeightTitle;
		/// <summary>
		/// The four sliders hold values in display units: whole row counts for the two row sliders
		/// and percentages for the two height sliders.
		/// </summary>
		private TalraBex.Dialogues.ControlFormat.DialogueControls.DialogueSlider sldMaxMeetingRows;
		private TalraBex.Dialogues.ControlFormat.DialogueControls.DialogueSlider sldMaxMilestoneRows;
		private TalraBex.Dialogues.ControlFormat.DialogueControls.DialogueSlider sldInterlacedTextHeight;
		private TalraBex.Dialogues.ControlFormat.DialogueControls.DialogueSlider sldMinInterlacedAGHeight;
		/// <summary>
		/// Set by Initialise and read by SaveChanges; it stays null until Initialise runs, or if it
		/// is given a state of another type, and SaveChanges then builds nothing.
		/// </summary>
		private TimelineControlState mState = null;

		/// <summary>
		/// InitializeComponent must run first because it creates every label and slider that the
		/// lines below configure.
		/// </summary>
		public TimelineControlFormatLayoutInterlacedPage()
		{
			Trace.Write(eTraceLevel.Method, MethodBase.GetCurrentMethod().Name);
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Each label text is looked up in StringCache.Instance, indexed by the string that
			// _garrovel_EncryptedStringManager.GetString returns for the given number.
			this.lblInterlacedRowsTitle.Text = StringCache.Instance[_garrovel_EncryptedStringManager.GetString(1359)];
			this.lblTextRowHeightTitle.Text = StringCache.Instance[_garrovel_EncryptedStringManager.GetString(1360)];
			this.lblAGRowHeightTitle.Text = StringCache.Instance[_garrovel_EncryptedStringManager.GetString(1361)];

			// Only the three title labels get the subsection styling; the other labels keep their
			// designer settings.
			DialoguePageBase.FormatSubsectionLabel(this.lblInterlacedRowsTitle);
			DialoguePageBase.FormatSubsectionLabel(this.lblTextRowHeightTitle);
			DialoguePageBase.FormatSubsectionLabel(this.lblAGRowHeightTitle);

			this.lblActivityGroupRowMinHeightInterlaced.Text = StringCache.Instance[_garrovel_EncryptedStringManager.GetString(1362)];
			this.lblInterlacedText.Text = StringCache.Instance[_garrovel_EncryptedStringManager.GetString(1363)];
			this.lblMaxInterlacedMeetingRows.Text = StringCache.Instance[_garrovel_EncryptedStringManager.GetString(1364)];
			this.lblMaxInterlacedMilestoneRows.Text = StringCache.Instance[_garrovel_EncryptedStringManager.GetString(1365)];
			// Both percent-sign labels read the same key, so they always show the same text.
			this.lblPercentageMinAGHeightInterlaced.Text = StringCache.Instance[_garrovel_EncryptedStringManager.GetString(567)];
			this.lblPercentageInterlacedBulletTextHeight.Text = StringCache.Instance[_garrovel_EncryptedStringManager.GetString(567)];

			// set slider properties here
			this.sldMaxMeetingRows.Minimum = 1; //this isn't really relevant but can't set to 0 as possible for min and
							   //set is tolerated as it's lower than current max.  Then it causes an error when User subsequently sets it higher!!
			this.sldMaxMeetingRows.TickFrequency = 1;
			// InitializeComponent gave the row sliders a range of 0 to 100; these lines narrow
			// both to 1 through 5.
			this.sldMaxMeetingRows.Maximum = 5; // may cut sub-row spacing if too many
			// Together with the six-row rule, a floor of 1 on both row sliders keeps each adjusted
			// value inside its own 1 to 5 range.
			this.sldMaxMilestoneRows.Minimum = 1; //Currently Timeline Control doesn't properly support with 0 milestones so don't let user set this value lower than 1.
			this.sldMaxMilestoneRows.TickFrequency = 1;
			this.sldMaxMilestoneRows.Maximum = 5; // may cut sub-row spacing if too many
			// Text height runs from 6 to 15 percent, which the getters turn into fractions from
			// 0.06 to 0.15.
			this.sldInterlacedTextHeight.Minimum = 6;
			this.sldInterlacedTextHeight.Maximum = 15;
			// The decimal literal 2.5m sets a floor of 2.5 percent, so this slider covers 0.025 to
			// 0.08 as a fraction.
			this.sldMinInterlacedAGHeight.Minimum = 2.5m;
			// This max is so not to cut off non_channel trade groups.
			this.sldMinInterlacedAGHeight.Maximum = 8;
			this.sldMinInterlacedAGHeight.TickFrequency = 1;
			this.sldInterlacedTextHeight.TickFrequency = 1;

			// PageDataChanged is subscribed before the row-limit handlers, and multicast handlers
			// run in subscription order. On a row slider, Dirty is therefore set before the other
			// row slider is adjusted.
			this.sldInterlacedTextHeight.ValueChanged += new EventHandler(PageDataChanged);
			this.sldMaxMilestoneRows.ValueChanged += new EventHandler(PageDataChanged);
			this.sldMinInterlacedAGHeight.ValueChanged += new EventHandler(PageDataChanged);
			this.sldMaxMeetingRows.ValueChanged += new EventHandler(PageDataChanged);
			
			// must add extra handler for MaxMeetingRows and MaxMilestoneRows to ensure total rows do not exceed the allowed interlaced rows
			this.sldMaxMeetingRows.ValueChanged += new EventHandler(MaxMeetingRows_ValueChanged);
			this.sldMaxMilestoneRows.ValueChanged += new EventHandler(MaxMilestoneRows_ValueChanged);


			Trace.Write(eTraceLevel.Method, MethodBase.GetCurrentMethod().Name);
		}

		#region Properties

		/// <summary>
		/// Reads the live slider rather than mState, so it reflects edits that SaveChanges has not
		/// yet turned into a command.
		/// </summary>
		public float MinInterlacedAGHeight
		{
			get
			{
				Trace.Write(eTraceLevel.Property, "TimelineControlFormatLayoutInterlacedPage.MinInterlacedAGHeight-GET");
				// The slider holds a percentage, so 4.5 on the slider is returned as 0.045.
				return ((float)this.sldMinInterlacedAGHeight.Value) / 100f;
			}
		}

		public float InterlacedTextRowHeight
		{
			get
			{
				Trace.Write(eTraceLevel.Property, "TimelineControlFormatLayoutInterlacedPage.InterlacedBulletRowHeight-GET");
				// Same percentage-to-fraction conversion as MinInterlacedAGHeight, e.g. 10 becomes
				// 0.1.
				return ((float)this.sldInterlacedTextHeight.Value) / 100f;
			}
		}

		public int MaxNumberInterlacedMeetings
		{
			get
			{
				Trace.Write(eTraceLevel.Property, "TimelineControlFormatLayoutInterlacedPage.MaxNumberInterlacedMeetings-GET");
				return (int)this.sldMaxMeetingRows.Value;
			}
		}

		/// <summary>
		/// The cast from decimal to int drops any fractional part, so 3.0 gives 3.
		/// </summary>
		public int MaxNumberInterlacedMilestones
		{
			get
			{
				Trace.Write(eTraceLevel.Property, "TimelineControlFormatLayoutInterlacedPage.MaxNumberInterlacedMilestones-GET");
				return (int)this.sldMaxMilestoneRows.Value;
			}
		}

		#endregion

		#region Initialise implementation
		/// <summary>
		/// Loads the current values from the state into the sliders and leaves the page not dirty.
		/// </summary>
		public override void Initialise(DataModel.UIState.ControlState xiState) 
		{
			Trace.Write(eTraceLevel.Method, "TimelineControlFormatLayoutInterlacedPage.Initialise-Begin");
			//Set original values
			mState = xiState as TimelineControlState;
			// If the state is not a TimelineControlState, the sliders keep their constructor
			// defaults and SaveChanges returns null.
			if (mState != null)
			{
				// String.Format puts the state's last standard row height into the message as a
				// percentage rounded to one decimal place. For example, 0.0437 is shown as 4.4.
				string theMessage = StringCache.Instance[_garrovel_EncryptedStringManager.GetString(1367)];
				// show last standard AG Height
				this.lblLastActivityGroupHeight.Text = String.Format(theMessage, Math.Round(mState.LastStandardActivityGroupRowHeight * 100, 1));
				// Set current
				this.sldMinInterlacedAGHeight.Value = (decimal)Math.Round(mState.MinActivityGroupRowHeightInterlaced * 100, 2);
				// The decimal(1, 0, 0, false, 1) constructor means 1 scaled by one decimal place,
				// so this slider steps by 0.1.
				this.sldMinInterlacedAGHeight.Increment = new decimal(1, 0, 0, false, 1);
				// Setting these sliders fires the handlers wired in the constructor, so Dirty
				// becomes true and the six-row rule may adjust the other row slider while loading.
				this.sldMaxMeetingRows.Value = (decimal)mState.MaximumInterlacedMeetingRows;
				// The row sliders step by whole rows.
				this.sldMaxMeetingRows.Increment = 1;
				// If the state holds 4 meeting rows and 4 milestone rows, this assignment makes
				// the total 8. The meeting slider then drops to 2, and SaveChanges will see
				// meeting rows as changed.
				this.sldMaxMilestoneRows.Value = (decimal)mState.MaximumInterlacedMilestoneRows;
				this.sldMaxMilestoneRows.Increment = 1;
				// Rounding to two places turns a stored 0.1234 into 12.34 on the slider.
				this.sldInterlacedTextHeight.Value = (decimal)Math.Round(mState.BulletRowHeight * 100, 2);
				this.sldInterlacedTextHeight.Increment = new decimal(1, 0, 0, false, 1);
			}
			
			// Clears the Dirty flag that the slider assignments above set, so a freshly loaded
			// page counts as unchanged.
			Dirty = false;
			Trace.Write(eTraceLevel.Method, "TimelineControlFormatLayoutInterlacedPage.Initialise-Exit");
		}
		#endregion

		#region SaveChanges implementation
		/// <summary>
		/// Builds one update command holding only the properties the user changed, wrapped in a
		/// command group, or returns null when nothing changed.
		/// </summary>
		public override CommandBase SaveChanges()
		{
			Trace.Write(eTraceLevel.Method, "TimelineControlFormatLayoutInterlacedPage.SaveChanges-Begin");

			CommandBase toReturn = null;
			// Compare current values with any relevant previous ones on the mState
			if (mState != null)
			{
				ArrayList cmds = new ArrayList();
				ListDictionary properties = new ListDictionary();
				// Only add properties to update command if the user has changed them
				if ((float)this.sldInterlacedTextHeight.Value / 100 != mState.BulletRowHeight)
				{					
					// Keys are PropertyInfo objects found by name through reflection, so renaming
					// a TimelineControlState property also means changing the matching string
					// here.
					properties.Add(typeof(TimelineControlState).GetProperty("BulletRowHeight"),((float)this.sldInterlacedTextHeight.Value)/100 );
				}

				// Row counts are compared as integers, with no scaling.
				if (((int)this.sldMaxMeetingRows.Value) != mState.MaximumInterlacedMeetingRows)
				{
					properties.Add(typeof(TimelineControlState).GetProperty("MaximumInterlacedMeetingRows"), (int)this.sldMaxMeetingRows.Value);
				}
				if (((int)this.sldMaxMilestoneRows.Value) != mState.MaximumInterlacedMilestoneRows)
				{
					properties.Add(typeof(TimelineControlState).GetProperty("MaximumInterlacedMilestoneRows"), (int)this.sldMaxMilestoneRows.Value);
				}
				if ((float)this.sldMinInterlacedAGHeight.Value / 100 != mState.MinActivityGroupRowHeightInterlaced)
				{
					properties.Add(typeof(TimelineControlState).GetProperty("MinActivityGroupRowHeightInterlaced"),(float)this.sldMinInterlacedAGHeight.Value/100 );
				}

				// With no changed property the method returns null rather than an empty command
				// group.
				if (properties.Count > 0)
				{
					// All changed properties go into a single UpdateCommand against mState, and
					// the CommandGroup wraps a list holding just that command.
					cmds.Add(new UpdateCommand(mState, properties));
					toReturn = new CommandGroup(cmds);
				}
			}


			Trace.Write(eTraceLevel.Method, "TimelineControlFormatLayoutInterlacedPage.SaveChanges-Exit");
			return toReturn;
		}
		#endregion

		#region Dispose, InitializeComponent

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are released only on an explicit dispose; the base class is called either
			// way.
			if( disposing )
			{
				if(components != null)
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
			this.lblPercentageMinAGHeightInterlaced = new System.Windows.Forms.Label();
			this.lblActivityGroupRowMinHeightInterlaced = new System.Windows.Forms.Label();
			this.lblPercentageInterlacedBulletTextHeight = new System.Windows.Forms.Label();
			this.lblInterlacedText = new System.Windows.Forms.Label();
			this.lblMaxInterlacedMilestoneRows = new System.Windows.Forms.Label();
			this.lblMaxInterlacedMeetingRows = new System.Windows.Forms.Label();
			this.lblLastActivityGroupHeight = new System.Windows.Forms.Label();
			this.lblInterlacedRowsTitle = new System.Windows.Forms.Label();
			this.lblTextRowHeightTitle = new System.Windows.Forms.Label();
			this.lblAGRowHeightTitle = new System.Windows.Forms.Label();
			this.sldMaxMeetingRows = new TalraBex.Dialogues.ControlFormat.DialogueControls.DialogueSlider();
			this.sldMaxMilestoneRows = new TalraBex.Dialogues.ControlFormat.DialogueControls.DialogueSlider();
			this.sldInterlacedTextHeight = new TalraBex.Dialogues.ControlFormat.DialogueControls.DialogueSlider();
			this.sldMinInterlacedAGHeight = new TalraBex.Dialogues.ControlFormat.DialogueControls.DialogueSlider();
			this.SuspendLayout();
			// 
			// lblPercentageMinAGHeightInterlaced
			// 
			this.lblPercentageMinAGHeightInterlaced.Location = new System.Drawing.Point(388, 212);
			this.lblPercentageMinAGHeightInterlaced.Name = "lblPercentageMinAGHeightInterlaced";
			this.lblPercentageMinAGHeightInterlaced.Size = new System.Drawing.Size(96, 20);
			this.lblPercentageMinAGHeightInterlaced.TabIndex = 3;
			this.lblPercentageMinAGHeightInterlaced.Text = "%";
			this.lblPercentageMinAGHeightInterlaced.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblActivityGroupRowMinHeightInterlaced
			// 
			this.lblActivityGroupRowMinHeightInterlaced.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblActivityGroupRowMinHeightInterlaced.Location = new System.Drawing.Point(16, 208);
			this.lblActivityGroupRowMinHeightInterlaced.Name = "lblActivityGroupRowMinHeightInterlaced";
			this.lblActivityGroupRowMinHeightInterlaced.Size = new System.Drawing.Size(202, 28);
			this.lblActivityGroupRowMinHeightInterlaced.TabIndex = 46;
			this.lblActivityGroupRowMinHeightInterlaced.Tag = "UseFieldManager";
			this.lblActivityGroupRowMinHeightInterlaced.Text = "ActivityGroup Row minimum required height";
			this.lblActivityGroupRowMinHeightInterlaced.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblPercentageInterlacedBulletTextHeight
			// 
			this.lblPercentageInterlacedBulletTextHeight.Location = new System.Drawing.Point(388, 140);
			this.lblPercentageInterlacedBulletTextHeight.Name = "lblPercentageInterlacedBulletTextHeight";
			this.lblPercentageInterlacedBulletTextHeight.Size = new System.Drawing.Size(100, 20);
			this.lblPercentageInterlacedBulletTextHeight.TabIndex = 13;
			this.lblPercentageInterlacedBulletTextHeight.Text = "%";
			this.lblPercentageInterlacedBulletTextHeight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblInterlacedText
			// 
			this.lblInterlacedText.Location = new System.Drawing.Point(16, 138);
			this.lblInterlacedText.Name = "lblInterlacedText";
			this.lblInterlacedText.Size = new System.Drawing.Size(202, 20);
			this.lblInterlacedText.TabIndex = 11;
			this.lblInterlacedText.Text = "Text row height";
			this.lblInterlacedText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblMaxInterlacedMilestoneRows
			// 
			this.lblMaxInterlacedMilestoneRows.Location = new System.Drawing.Point(16, 68);
			this.lblMaxInterlacedMilestoneRows.Name = "lblMaxInterlacedMilestoneRows";
			this.lblMaxInterlacedMilestoneRows.Size = new System.Drawing.Size(202, 28);
			this.lblMaxInterlacedMilestoneRows.TabIndex = 8;
			this.lblMaxInterlacedMilestoneRows.Text = "Maximum rows for interlaced Milestones";
			this.lblMaxInterlacedMilestoneRows.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblMaxInterlacedMeetingRows
			// 
			this.lblMaxInterlacedMeetingRows.Location = new System.Drawing.Point(16, 24);
			this.lblMaxInterlacedMeetingRows.Name = "lblMaxInterlacedMeetingRows";
			this.lblMaxInterlacedMeetingRows.Size = new System.Drawing.Size(202, 28);
			this.lblMaxInterlacedMeetingRows.TabIndex = 5;
			this.lblMaxInterlacedMeetingRows.Text = "Maximum rows for interlaced Meetings";
			this.lblMaxInterlacedMeetingRows.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblLastActivityGroupHeight
			// 
			this.lblLastActivityGroupHeight.Location = new System.Drawing.Point(24, 254);
			this.lblLastActivityGroupHeight.Name = "lblLastActivityGroupHeight";
			this.lblLastActivityGroupHeight.Size = new System.Drawing.Size(460, 78);
			this.lblLastActivityGroupHeight.TabIndex = 4;
			this.lblLastActivityGroupHeight.Text = "Interlaced ActivityGroups will have the same row height as standard ActivityGroup" +
				" rows: {0}% ";
			// 
			// lblInterlacedRowsTitle
			// 
			this.lblInterlacedRowsTitle.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.lblInterlacedRowsTitle.Location = new System.Drawing.Point(8, 0);
			this.lblInterlacedRowsTitle.Name = "lblInterlacedRowsTitle";
			this.lblInterlacedRowsTitle.Size = new System.Drawing.Size(546, 16);
			this.lblInterlacedRowsTitle.TabIndex = 49;
			// 
			// lblTextRowHeightTitle
			// 
			this.lblTextRowHeightTitle.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.lblTextRowHeightTitle.Location = new System.Drawing.Point(8, 114);
			this.lblTextRowHeightTitle.Name = "lblTextRowHeightTitle";
			this.lblTextRowHeightTitle.Size = new System.Drawing.Size(546, 16);
			this.lblTextRowHeightTitle.TabIndex = 53;
			// 
			// lblAGRowHeightTitle
			// 
			this.lblAGRowHeightTitle.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.lblAGRowHeightTitle.Location = new System.Drawing.Point(8, 182);
			this.lblAGRowHeightTitle.Name = "lblAGRowHeightTitle";
			this.lblAGRowHeightTitle.Size = new System.Drawing.Size(546, 16);
			this.lblAGRowHeightTitle.TabIndex = 54;
			// 
			// sldMaxMeetingRows
			// 
			this.sldMaxMeetingRows.DecimalPlaces = 0;
			this.sldMaxMeetingRows.Increment = new System.Decimal(new int[] {
																				1,
																				0,
																				0,
																				0});
			this.sldMaxMeetingRows.Location = new System.Drawing.Point(224, 24);
			this.sldMaxMeetingRows.Maximum = new System.Decimal(new int[] {
																			  100,
																			  0,
																			  0,
																			  0});
			this.sldMaxMeetingRows.Minimum = new System.Decimal(new int[] {
																			  0,
																			  0,
																			  0,
																			  0});
			this.sldMaxMeetingRows.Name = "sldMaxMeetingRows";
			this.sldMaxMeetingRows.Size = new System.Drawing.Size(156, 36);
			this.sldMaxMeetingRows.TabIndex = 56;
			this.sldMaxMeetingRows.TickFrequency = new System.Decimal(new int[] {
																					100000,
																					0,
																					0,
																					0});
			this.sldMaxMeetingRows.Value = new System.Decimal(new int[] {
																			0,
																			0,
																			0,
																			0});
			// 
			// sldMaxMilestoneRows
			// 
			this.sldMaxMilestoneRows.DecimalPlaces = 0;
			this.sldMaxMilestoneRows.Increment = new System.Decimal(new int[] {
																				  1,
																				  0,
																				  0,
																				  0});
			this.sldMaxMilestoneRows.Location = new System.Drawing.Point(224, 68);
			this.sldMaxMilestoneRows.Maximum = new System.Decimal(new int[] {
																				100,
																				0,
																				0,
																				0});
			this.sldMaxMilestoneRows.Minimum = new System.Decimal(new int[] {
																				0,
																				0,
																				0,
																				0});
			this.sldMaxMilestoneRows.Name = "sldMaxMilestoneRows";
			this.sldMaxMilestoneRows.Size = new System.Drawing.Size(156, 36);
			this.sldMaxMilestoneRows.TabIndex = 57;
			this.sldMaxMilestoneRows.TickFrequency = new System.Decimal(new int[] {
																					  1000000,
																					  0,
																					  0,
																					  0});
			this.sldMaxMilestoneRows.Value = new System.Decimal(new int[] {
																			  0,
																			  0,
																			  0,
																			  0});
			// 
			// sldInterlacedTextHeight
			// 
			this.sldInterlacedTextHeight.DecimalPlaces = 1;
			this.sldInterlacedTextHeight.Increment = new System.Decimal(new int[] {
																					  1,
																					  0,
																					  0,
																					  0});
			this.sldInterlacedTextHeight.Location = new System.Drawing.Point(224, 138);
			this.sldInterlacedTextHeight.Maximum = new System.Decimal(new int[] {
																					100,
																					0,
																					0,
																					0});
			this.sldInterlacedTextHeight.Minimum = new System.Decimal(new int[] {
																					0,
																					0,
																					0,
																					0});
			this.sldInterlacedTextHeight.Name = "sldInterlacedTextHeight";
			this.sldInterlacedTextHeight.Size = new System.Drawing.Size(156, 36);
			this.sldInterlacedTextHeight.TabIndex = 58;
			this.sldInterlacedTextHeight.TickFrequency = new System.Decimal(new int[] {
																						  10000000,
																						  0,
																						  0,
																						  0});
			this.sldInterlacedTextHeight.Value = new System.Decimal(new int[] {
																				  0,
																				  0,
																				  0,
																				  0});
			// 
			// sldMinInterlacedAGHeight
			// 
			this.sldMinInterlacedAGHeight.DecimalPlaces = 1;
			this.sldMinInterlacedAGHeight.Increment = new System.Decimal(new int[] {
																					   1,
																					   0,
																					   0,
																					   0});
			this.sldMinInterlacedAGHeight.Location = new System.Drawing.Point(224, 208);
			this.sldMinInterlacedAGHeight.Maximum = new System.Decimal(new int[] {
																					 100,
																					 0,
																					 0,
																					 0});
			this.sldMinInterlacedAGHeight.Minimum = new System.Decimal(new int[] {
																					 0,
																					 0,
																					 0,
																					 0});
			this.sldMinInterlacedAGHeight.Name = "sldMinInterlacedAGHeight";
			this.sldMinInterlacedAGHeight.Size = new System.Drawing.Size(156, 36);
			this.sldMinInterlacedAGHeight.TabIndex = 59;
			this.sldMinInterlacedAGHeight.TickFrequency = new System.Decimal(new int[] {
																						   10000000,
																						   0,
																						   0,
																						   0});
			this.sldMinInterlacedAGHeight.Value = new System.Decimal(new int[] {
																				   0,
																				   0,
																				   0,
																				   0});
			// 
			// TimelineControlFormatLayoutInterlacedPage
			// 
			this.Controls.Add(this.sldMinInterlacedAGHeight);
			this.Controls.Add(this.sldInterlacedTextHeight);
			this.Controls.Add(this.sldMaxMilestoneRows);
			this.Controls.Add(this.sldMaxMeetingRows);
			this.Controls.Add(this.lblAGRowHeightTitle);
			this.Controls.Add(this.lblTextRowHeightTitle);
			this.Controls.Add(this.lblInterlacedRowsTitle);
			this.Controls.Add(this.lblPercentageMinAGHeightInterlaced);
			this.Controls.Add(this.lblActivityGroupRowMinHeightInterlaced);
			this.Controls.Add(this.lblPercentageInterlacedBulletTextHeight);
			this.Controls.Add(this.lblInterlacedText);
			this.Controls.Add(this.lblMaxInterlacedMilestoneRows);
			this.Controls.Add(this.lblMaxInterlacedMeetingRows);
			this.Controls.Add(this.lblLastActivityGroupHeight);
			this.Name = "TimelineControlFormatLayoutInterlacedPage";
			this.Size = new System.Drawing.Size(560, 456);
			this.ResumeLayout(false);

		}
		#endregion

		#endregion

		#region Page Data Change Handler
		/// <summary>
		/// Shared by all four sliders, so any value change marks the page dirty. This includes
		/// changes made by code in Initialise and in the row-limit handlers.
		/// </summary>
		private void PageDataChanged(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Method, "TimelineControlFormatLayoutInterlacedPage.PageDataChanged-Begin");
			Dirty = true;
			Trace.Write(eTraceLevel.Method, "TimelineControlFormatLayoutInterlacedPage.PageDataChanged-Exit");
		}

		/// <summary>
		/// Runs after PageDataChanged for the meeting slider because it was subscribed second.
		/// </summary>
		private void MaxMeetingRows_ValueChanged(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Method, "TimelineControlFormatLayoutInterlacedPage.MaxMeetingRows_ValueChanged-Begin");
			// Keeps meeting rows plus milestone rows at six or fewer by lowering the milestone
			// slider when meetings push the total over. Both sliders are capped at 5 and floored
			// at 1, so 6 - meetings is always between 1 and 5. Example: meetings 5 with milestones
			// 3 sets milestones to 1.
			if ((this.sldMaxMeetingRows.Value + this.sldMaxMilestoneRows.Value) > 6)
			{
				// Setting this value raises the milestone slider's ValueChanged, which runs the
				// paired handler below. The total is already 6 by then, so that handler changes
				// nothing and the chain stops.
				this.sldMaxMilestoneRows.Value = 6 - this.sldMaxMeetingRows.Value; 
			}
			Trace.Write(eTraceLevel.Method, "TimelineControlFormatLayoutInterlacedPage.MaxMeetingRows_ValueChanged-Exit");
		}

		/// <summary>
		/// Runs after PageDataChanged for the milestone slider, mirroring the meeting handler.
		/// </summary>
		private void MaxMilestoneRows_ValueChanged(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Method, "TimelineControlFormatLayoutInterlacedPage.MaxMilestoneRows_ValueChanged-Begin");
			// Same six-row rule as the meeting handler, this time lowering the meeting slider when
			// milestones push the total over. Example: milestones 4 with meetings 3 sets meetings
			// to 2.
			if ((this.sldMaxMeetingRows.Value + this.sldMaxMilestoneRows.Value) > 6)
			{
				// This assignment fires the meeting slider's handlers, PageDataChanged and
				// MaxMeetingRows_ValueChanged. The latter finds a total of exactly 6 and leaves
				// the milestone slider alone.
				this.sldMaxMeetingRows.Value = 6 - this.sldMaxMilestoneRows.Value; 				
			}
			Trace.Write(eTraceLevel.Method, "TimelineControlFormatLayoutInterlacedPage.MaxMilestoneRows_ValueChanged-Exit");
		}
		#endregion
	}
}
