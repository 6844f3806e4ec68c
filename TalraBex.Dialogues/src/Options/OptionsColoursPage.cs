/*
 * Shows a page of clickable colour swatches and turns the colours the user picks into one project
 * update command. Initialise fills every swatch from CustomSettings.Colours. A click opens a
 * ColorDialog and repaints the swatch that was clicked. The reset button repaints all swatches
 * from values read through Config.Instance.ReadInt, with a hard-coded fallback for each.
 * SaveChanges then compares each swatch with its current setting and gathers the ones that differ,
 * keyed by Project property, into a single UpdateCommand. The swatch BackColor values are the only
 * state carried between these steps, so the comparison only reflects the user's edits on swatches
 * that Initialise has filled.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using static TalraBex.Constants;
using Config = TalraBex.ConfigLibrary.Config;
using TalraBex.Language;
using TalraBex.ConfigLibrary;
using TalraBex.Commands;
using TalraBex.Controller;
using TalraBex.Utils;

namespace TalraBex.Dialogues.Options
{
	/// <summary>
	/// Options page showing one clickable swatch per plan colour. A swatch's BackColor is the
	/// page's only record of the colour chosen for it, and SaveChanges reads it back from there.
	/// </summary>
	public class OptionsColoursPage : DialoguePageBase
  {
    /// <summary>
    /// Each row on the page pairs a label with a 24x24 swatch. Only their positions link a label to
    /// its swatch, so moving one in the designer means moving its partner by hand.
    /// </summary>
    private System.Windows.Forms.Label lblColourSettingsCaption;
    private System.Windows.Forms.Label lblAGColoursCaption;
    private System.Windows.Forms.Label lblTimelineScale;
    private System.Windows.Forms.Label lblMeetingRow;
    private System.Windows.Forms.Label lblActions;
    private System.Windows.Forms.Label lblTableHeaders;
    private System.Windows.Forms.Label lblViewNameRow;
    private System.Windows.Forms.Label lblMilestoneRow;
    private System.Windows.Forms.Label lblObjScopeHeader;
    private System.Windows.Forms.Label lblTimelineActivityGroupRow;
    private System.Windows.Forms.Label lblObjScopeBorders;
    private System.Windows.Forms.Label lblTimelineLegendRow;
    private System.Windows.Forms.Label lblAGBulletBoxA;
    private System.Windows.Forms.Label lblAGBulletBoxB;
    private System.Windows.Forms.Label lblFootnote;
    /// <summary>
    /// The digit in each legend swatch name must match both the index passed to
    /// CustomSettings.Colours.AGLegendColour and the suffix of the Project property AGLegendColour1
    /// to AGLegendColour8. InitColoursFromSettings and SaveChanges both depend on that three-way
    /// pairing.
    /// </summary>
    private System.Windows.Forms.PictureBox pbxAGLegendColour1;
    private System.Windows.Forms.PictureBox pbxAGLegendColour2;
    private System.Windows.Forms.PictureBox pbxAGLegendColour3;
    private System.Windows.Forms.PictureBox pbxAGLegendColour4;
    private System.Windows.Forms.PictureBox pbxAGLegendColour5;
    private System.Windows.Forms.PictureBox pbxAGLegendColour6;
    private System.Windows.Forms.PictureBox pbxAGLegendColour7;
    private System.Windows.Forms.PictureBox pbxAGLegendColour8;
    private System.Windows.Forms.PictureBox pbxActions;
    private System.Windows.Forms.PictureBox pbxTableHeaders;
    private System.Windows.Forms.PictureBox pbxTimelineScale;
    private System.Windows.Forms.PictureBox pbxMeetingRow;
    private System.Windows.Forms.PictureBox pbxViewNameRow;
    private System.Windows.Forms.PictureBox pbxTitleRow;
    private System.Windows.Forms.PictureBox pbxMilestoneRow;
    private System.Windows.Forms.PictureBox pbxObjScopeHeader;
    private System.Windows.Forms.PictureBox pbxTimelineActivityGroupRow;
    private System.Windows.Forms.PictureBox pbxObjScopeBorders;
    private System.Windows.Forms.PictureBox pbxTimelineLegendRow;
    /// <summary>
    /// Box A pairs with AGDetailBulletBoxColour and is saved as AGGroupBulletBox. Box B pairs with
    /// AGDetailAlternatingBulletBoxColour and is saved as AGGroupBulletBoxAlt.
    /// </summary>
    private System.Windows.Forms.PictureBox pbxAGBulletBoxA;
    private System.Windows.Forms.PictureBox pbxAGBulletBoxB;
		private System.Windows.Forms.Label lblInstructions;
		private System.Windows.Forms.Label lblInstructionsFootnote;
		private System.Windows.Forms.Label lblReset;
    private System.Windows.Forms.Button btnReset;
    private System.Windows.Forms.Label lblResetCaption;
    private System.Windows.Forms.Label lblTitleRow;
    /// <summary>
    /// The designer gives this swatch a black BackColor, but InitColoursFromSettings overwrites it
    /// from CustomSettings.Colours.PrintBorder, so the designer value only shows before Initialise
    /// runs.
    /// </summary>
    private System.Windows.Forms.PictureBox pbxPrintBorder;
    private System.Windows.Forms.Label lblPrintBorder;
    /// <summary>
    /// Dispose releases this container only when it is non-null.
    /// </summary>
    private System.ComponentModel.Container components;

    /// <summary>
    /// The texts are set after InitializeComponent because the labels do not exist before it runs.
    /// The designer placeholder texts are replaced by strings from StringCache.
    /// </summary>
    public OptionsColoursPage()
    {
      InitializeComponent();

      lblInstructions.Text = StringCache.Instance.GetString(StringId.IDS_COLOUR_ROW_INSTRUCTIONS);
      lblInstructionsFootnote.Text = StringCache.Instance.GetString(StringId.IDS_COLOUR_ROW_FOOTNOTE_1);
      lblFootnote.Text = StringCache.Instance.GetString(StringId.IDS_COLOUR_ROW_FOOTNOTE_2);
      lblAGColoursCaption.Text = StringCache.Instance.GetString(StringId.IDS_OPTIONS_ACTIVITYGROUP_COLOURS);
      lblColourSettingsCaption.Text = StringCache.Instance.GetString(StringId.IDS_OPTIONS_COLOUR_SETTINGS);
      lblResetCaption.Text = StringCache.Instance.GetString(StringId.IDS_OPTIONS_RESET_COLOURS_TO_DEFAULT);

      lblReset.Text = StringCache.Instance.GetString(StringId.IDS_COLOUR_RESET_INSTRUCTIONS);
      btnReset.Text = StringCache.Instance.GetString(StringId.IDS_BUTTON_RESET);

      // The row captions below are assigned in the same grouping as the swatches they sit beside.
      // Each text comes from the StringCache singleton, which is looked up again on every call.
      lblTitleRow.Text = StringCache.Instance.GetString(StringId.IDS_COLOUR_ROW_TITLE);
      lblTimelineScale.Text = StringCache.Instance.GetString(StringId.IDS_COLOUR_ROW_TIMELINE_SCALE);
      lblMeetingRow.Text = StringCache.Instance.GetString(StringId.IDS_COLOUR_ROW_MEETINGS);
      lblActions.Text = StringCache.Instance.GetString(StringId.IDS_COLOUR_ROW_ACTIONS);
      lblTableHeaders.Text = StringCache.Instance.GetString(StringId.IDS_COLOUR_ROW_TABLE_HEADERS);
      lblViewNameRow.Text = StringCache.Instance.GetString(StringId.IDS_COLOUR_ROW_VIEW_NAME);
      lblMilestoneRow.Text = StringCache.Instance.GetString(StringId.IDS_COLOUR_ROW_MILESTONES);
      lblObjScopeHeader.Text = StringCache.Instance.GetString(StringId.IDS_COLOUR_ROW_OBJ_AND_SCOPE_HEADER);
      lblObjScopeBorders.Text = StringCache.Instance.GetString(StringId.IDS_COLOUR_ROW_OBJ_AND_SCOPE_OUTLINES);
      lblTimelineActivityGroupRow.Text = StringCache.Instance.GetString(StringId.IDS_COLOUR_ROW_TIMELINE_ACTIVITY_GROUP);
      lblTimelineLegendRow.Text = StringCache.Instance.GetString(StringId.IDS_COLOUR_ROW_TIMELINE_LEGEND);
	    lblAGBulletBoxA.Text = StringCache.Instance.GetString(StringId.IDS_COLOUR_ROW_BULLET_BOX_A);
		  lblAGBulletBoxB.Text = StringCache.Instance.GetString(StringId.IDS_COLOUR_ROW_BULLET_BOX_B);

			// The three subsection captions are styled after their texts have been assigned.
			FormatSubsectionLabel(lblAGColoursCaption);
			FormatSubsectionLabel(lblColourSettingsCaption);
      FormatSubsectionLabel(lblResetCaption);
		}

    #region Overridden methods

    /// <summary>
    /// The base initialisation runs first, and then the swatches are filled from the current
    /// settings. Values the user picked earlier on this page are overwritten each time this runs.
    /// </summary>
    public override void Initialise()
    {
      base.Initialise ();
      // This reads the same CustomSettings.Colours members that SaveChanges compares against. A
      // page that is initialised and then saved without any clicks therefore adds no entries, and
      // SaveChanges returns null.
      InitColoursFromSettings();
    }

    /// <summary>
    /// Build a command that applies the changed colours to the current project.
    /// </summary>
    public override CommandBase SaveChanges()
    {
      // Stays null unless at least one swatch differs from its setting, so callers must handle a
      // null command to mean there is nothing to apply.
      CommandBase updateCommand = null;
      // Keys are PropertyInfo objects for Project, and values are packed ARGB ints. ListDictionary
      // keeps insertion order and does linear lookups, which suits the at most 22 entries this
      // method can add.
      ListDictionary properties = new ListDictionary();

      // Each colour is compared with the current setting through ToArgb, so only the packed value
      // counts. A named colour and an ARGB colour with the same bits are equal here, and an
      // unchanged swatch adds no entry.
      int redAlpha = pbxAGLegendColour1.BackColor.ToArgb();
      // ToArgb includes the alpha byte. A swatch that matches the setting in red, green and blue
      // but differs in alpha still counts as changed and adds an entry.
      if (redAlpha != CustomSettings.Colours.AGLegendColour( 1 ).ToArgb() )
      {
        // Each property name must match a property on Project exactly. Type.GetProperty returns
        // null for an unknown name, and ListDictionary.Add rejects a null key, so a renamed
        // property makes saving throw. Each key may also be added only once, because Add throws on
        // a duplicate.
        properties.Add( typeof( Project ).GetProperty( "AGLegendColour1" ), redAlpha );
      }
      // Swatches 2 to 8 repeat the same pattern. The swatch, the AGLegendColour index and the
      // property suffix must stay in step, or a colour is compared with one slot and saved into
      // another.
      int orangeAlpha = pbxAGLegendColour2.BackColor.ToArgb();
      if (orangeAlpha != CustomSettings.Colours.AGLegendColour( 2 ).ToArgb() )
      {
        properties.Add( typeof( Project ).GetProperty( "AGLegendColour2" ), orangeAlpha );
      }
      int greenAlpha = pbxAGLegendColour3.BackColor.ToArgb();
      if (greenAlpha != CustomSettings.Colours.AGLegendColour( 3 ).ToArgb() )
      {
        properties.Add( typeof( Project ).GetProperty( "AGLegendColour3" ), greenAlpha );
      }
      int blueAlpha = pbxAGLegendColour4.BackColor.ToArgb();
      if (blueAlpha != CustomSettings.Colours.AGLegendColour( 4 ).ToArgb() )
      {
        properties.Add( typeof( Project ).GetProperty( "AGLegendColour4" ), blueAlpha );
      }
      int pinkAlpha = pbxAGLegendColour5.BackColor.ToArgb();
      if (pinkAlpha != CustomSettings.Colours.AGLegendColour( 5 ).ToArgb() )
      {
        properties.Add( typeof( Project ).GetProperty( "AGLegendColour5" ), pinkAlpha );
      }
      int yellowAlpha = pbxAGLegendColour6.BackColor.ToArgb();
      if (yellowAlpha != CustomSettings.Colours.AGLegendColour( 6 ).ToArgb() )
      {
        properties.Add( typeof( Project ).GetProperty( "AGLegendColour6" ), yellowAlpha );
      }
      int blackAlpha = pbxAGLegendColour7.BackColor.ToArgb();
      if (blackAlpha != CustomSettings.Colours.AGLegendColour( 7 ).ToArgb() )
      {
        properties.Add( typeof( Project ).GetProperty( "AGLegendColour7" ), blackAlpha );
      }
      int greyAlpha = pbxAGLegendColour8.BackColor.ToArgb();
      if (greyAlpha != CustomSettings.Colours.AGLegendColour( 8 ).ToArgb() )
      {
        properties.Add( typeof( Project ).GetProperty( "AGLegendColour8" ), greyAlpha );
      }

      // From here on, each swatch is compared with a named member of CustomSettings.Colours, and
      // the Project property name often differs from that member. For example, GridTitle is saved
      // as ViewRowTitleBG and ProjectDirectionHeader as ObjAndScopeColumnHeader. Each pair must
      // match the one used in InitColoursFromSettings.
      int titleAlpha = pbxTitleRow.BackColor.ToArgb();
      if (titleAlpha != CustomSettings.Colours.Title.ToArgb() )
      {
        properties.Add( typeof( Project ).GetProperty( "TitleRowBG" ), titleAlpha );
      }
      int timelineScaleAlpha = pbxTimelineScale.BackColor.ToArgb();
      if (timelineScaleAlpha != CustomSettings.Colours.TimelineScaleBackground.ToArgb() )
      {
        properties.Add( typeof( Project ).GetProperty( "TimelineScaleBG" ), timelineScaleAlpha );
      }
      int meetingAlpha = pbxMeetingRow.BackColor.ToArgb();
      if (meetingAlpha != CustomSettings.Colours.Meeting.ToArgb() )
      {
        properties.Add( typeof( Project ).GetProperty( "MeetingColour" ), meetingAlpha );
      }
      int actionAlpha = pbxActions.BackColor.ToArgb();
      if (actionAlpha != CustomSettings.Colours.Action.ToArgb() )
      {
        properties.Add( typeof( Project ).GetProperty( "ActionColour" ), actionAlpha );
      }
      int gridHeaderAlpha = pbxTableHeaders.BackColor.ToArgb();
      if (gridHeaderAlpha != CustomSettings.Colours.GridHeader.ToArgb() )
      {
        properties.Add( typeof( Project ).GetProperty( "GridHeader" ), gridHeaderAlpha );
      }
      int gridTitleAlpha = pbxViewNameRow.BackColor.ToArgb();
      if (gridTitleAlpha != CustomSettings.Colours.GridTitle.ToArgb() )
      {
        properties.Add( typeof( Project ).GetProperty( "ViewRowTitleBG" ), gridTitleAlpha );
      }
      int milestoneAlpha = pbxMilestoneRow.BackColor.ToArgb();
      if (milestoneAlpha != CustomSettings.Colours.Milestone.ToArgb() )
      {
        properties.Add( typeof( Project ).GetProperty( "MilestoneColour" ), milestoneAlpha );
      }
      int objHeaderAlpha = pbxObjScopeHeader.BackColor.ToArgb();
      if (objHeaderAlpha != CustomSettings.Colours.ProjectDirectionHeader.ToArgb() )
      {
        properties.Add( typeof( Project ).GetProperty( "ObjAndScopeColumnHeader" ), objHeaderAlpha );
      }
      int objBordersAlpha = pbxObjScopeBorders.BackColor.ToArgb();
      if (objBordersAlpha != CustomSettings.Colours.ProjectDirectionOutline.ToArgb() )
      {
        properties.Add( typeof( Project ).GetProperty( "ObjAndScopeBorder" ), objBordersAlpha );
      }
      int timelineActivityGroupAlpha = pbxTimelineActivityGroupRow.BackColor.ToArgb();
      if (timelineActivityGroupAlpha != CustomSettings.Colours.ActivityGroup.ToArgb() )
      {
        properties.Add( typeof( Project ).GetProperty( "ActivityGroupLabelRow" ), timelineActivityGroupAlpha );
      }
      int timelineLegendAlpha = pbxTimelineLegendRow.BackColor.ToArgb();
      if (timelineLegendAlpha != CustomSettings.Colours.LegendRowHeaderBG.ToArgb() )
      {
        properties.Add( typeof( Project ).GetProperty( "LegendRowBG" ), timelineLegendAlpha );
      }
		// The two bullet-box swatches are compared with separate settings, so changing one adds
		// only its own entry.
		int timelineAGDetailBoxA = pbxAGBulletBoxA.BackColor.ToArgb();
		if (timelineAGDetailBoxA != CustomSettings.Colours.AGDetailBulletBoxColour.ToArgb() )
		{
			properties.Add( typeof( Project ).GetProperty( "AGGroupBulletBox" ), timelineAGDetailBoxA );
		}
		int timelineAGDetailBoxB = pbxAGBulletBoxB.BackColor.ToArgb();
		if (timelineAGDetailBoxB != CustomSettings.Colours.AGDetailAlternatingBulletBoxColour.ToArgb() )
		{
			properties.Add( typeof( Project ).GetProperty( "AGGroupBulletBoxAlt" ), timelineAGDetailBoxB );
		}

      // The print border is checked last. Because entries are added in this order, it comes last
      // in the dictionary the command receives.
      int printBorderAlpha = pbxPrintBorder.BackColor.ToArgb();
      if ( printBorderAlpha != CustomSettings.Colours.PrintBorder.ToArgb() )
      {
        properties.Add( typeof( Project ).GetProperty( "PrintBorderColour" ), printBorderAlpha );
      }

      // Apply the changes
      if (properties.Count > 0)
      {
        // The whole set of changed properties goes into a single UpdateCommand against the current
        // project, rather than one command per colour.
        updateCommand = new UpdateCommand( Interface.Instance.CurrentProject, (IDictionary)properties );
        // This flag is raised only when a command is actually built. A save with no differing
        // colours leaves it as it was.
        ApplicationStateManager.Instance.ProjectFontOrColourChangeRequired = true;
      }
      // Returns either null or a command that has not yet run. The project is unchanged until the
      // caller runs it.
      return updateCommand;
    }


    #endregion

    /// <summary>
    /// This is the single place where a swatch colour is set. Both loading from settings and
    /// resetting to defaults go through it.
    /// </summary>
    private void UpdateColour( PictureBox xiPictureBox, Color xiColour )
    {
      // This only assigns BackColor and does not set Dirty. Filling from settings therefore never
      // marks the page changed, and the click and reset handlers set Dirty themselves after
      // calling this.
      xiPictureBox.BackColor = xiColour;
    }

    /// <summary>
    /// Reads from Config rather than CustomSettings.Colours. After a reset, a swatch differs from
    /// its current setting whenever the stored value differs, and SaveChanges then picks it up as a
    /// change.
    /// </summary>
    private void UpdateFromRegistry( PictureBox xiPictureBox, string xiRegistryKey, uint xiDefaultColour )
    {
		// The key and the fallback go to Config.Instance.ReadInt, and the result is used as a full
		// ARGB value. The fallback is a uint so it can be written as 0xAARRGGBB. When the top bit
		// is set, the unchecked cast to int gives a negative number, and Color.FromArgb accepts
		// that as the same bit pattern.
		Color color = Color.FromArgb( Config.Instance.ReadInt( xiRegistryKey, "", (int)xiDefaultColour ));

		UpdateColour( xiPictureBox, color );
    }

    #region Component Designer generated code
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // disposing is true for an explicit Dispose call. The components container is released only
      // in that case, while base.Dispose runs either way.
      if( disposing )
      {
        if(components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.pbxAGLegendColour1 = new System.Windows.Forms.PictureBox();
      this.lblAGColoursCaption = new System.Windows.Forms.Label();
      this.pbxAGLegendColour2 = new System.Windows.Forms.PictureBox();
      this.pbxAGLegendColour3 = new System.Windows.Forms.PictureBox();
      this.pbxAGLegendColour4 = new System.Windows.Forms.PictureBox();
      this.pbxAGLegendColour5 = new System.Windows.Forms.PictureBox();
      this.pbxAGLegendColour6 = new System.Windows.Forms.PictureBox();
      this.pbxAGLegendColour7 = new System.Windows.Forms.PictureBox();
      this.pbxAGLegendColour8 = new System.Windows.Forms.PictureBox();
      this.lblColourSettingsCaption = new System.Windows.Forms.Label();
      this.pbxActions = new System.Windows.Forms.PictureBox();
      this.pbxTableHeaders = new System.Windows.Forms.PictureBox();
      this.pbxTimelineScale = new System.Windows.Forms.PictureBox();
      this.pbxMeetingRow = new System.Windows.Forms.PictureBox();
      this.pbxViewNameRow = new System.Windows.Forms.PictureBox();
      this.pbxTitleRow = new System.Windows.Forms.PictureBox();
      this.pbxMilestoneRow = new System.Windows.Forms.PictureBox();
      this.pbxObjScopeHeader = new System.Windows.Forms.PictureBox();
      this.pbxTimelineActivityGroupRow = new System.Windows.Forms.PictureBox();
      this.pbxObjScopeBorders = new System.Windows.Forms.PictureBox();
      this.lblTitleRow = new System.Windows.Forms.Label();
      this.lblTimelineScale = new System.Windows.Forms.Label();
      this.lblMeetingRow = new System.Windows.Forms.Label();
      this.lblActions = new System.Windows.Forms.Label();
      this.lblTableHeaders = new System.Windows.Forms.Label();
      this.lblViewNameRow = new System.Windows.Forms.Label();
      this.lblMilestoneRow = new System.Windows.Forms.Label();
      this.lblObjScopeHeader = new System.Windows.Forms.Label();
      this.lblTimelineActivityGroupRow = new System.Windows.Forms.Label();
      this.lblObjScopeBorders = new System.Windows.Forms.Label();
      this.lblReset = new System.Windows.Forms.Label();
      this.btnReset = new System.Windows.Forms.Button();
	    this.lblInstructions = new System.Windows.Forms.Label();
	    this.lblInstructionsFootnote = new System.Windows.Forms.Label();
      this.lblTimelineLegendRow = new System.Windows.Forms.Label();
      this.pbxTimelineLegendRow = new System.Windows.Forms.PictureBox();
      this.pbxAGBulletBoxA = new System.Windows.Forms.PictureBox();
      this.pbxAGBulletBoxB = new System.Windows.Forms.PictureBox();
      this.lblAGBulletBoxA = new System.Windows.Forms.Label();
      this.lblAGBulletBoxB = new System.Windows.Forms.Label();
      this.lblResetCaption = new System.Windows.Forms.Label();
      this.lblFootnote = new System.Windows.Forms.Label();
      this.pbxPrintBorder = new System.Windows.Forms.PictureBox();
      this.lblPrintBorder = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // pbxAGLegendColour1
      // 
      this.pbxAGLegendColour1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pbxAGLegendColour1.Cursor = System.Windows.Forms.Cursors.Hand;
      this.pbxAGLegendColour1.Location = new System.Drawing.Point(16, 279);
      this.pbxAGLegendColour1.Name = "pbxAGLegendColour1";
      this.pbxAGLegendColour1.Size = new System.Drawing.Size(24, 24);
      this.pbxAGLegendColour1.TabIndex = 0;
      this.pbxAGLegendColour1.TabStop = false;
      this.pbxAGLegendColour1.Click += new System.EventHandler(this.colourSelect_Click);
      // 
      // lblAGColoursCaption
      // 
      this.lblAGColoursCaption.Location = new System.Drawing.Point(8, 256);
      this.lblAGColoursCaption.Name = "lblAGColoursCaption";
      this.lblAGColoursCaption.Size = new System.Drawing.Size(580, 16);
      this.lblAGColoursCaption.TabIndex = 1;
      this.lblAGColoursCaption.Text = "Sub Section Title:";
      // 
      // pbxAGLegendColour2
      // 
      this.pbxAGLegendColour2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pbxAGLegendColour2.Cursor = System.Windows.Forms.Cursors.Hand;
      this.pbxAGLegendColour2.Location = new System.Drawing.Point(88, 279);
      this.pbxAGLegendColour2.Name = "pbxAGLegendColour2";
      this.pbxAGLegendColour2.Size = new System.Drawing.Size(24, 24);
      this.pbxAGLegendColour2.TabIndex = 0;
      this.pbxAGLegendColour2.TabStop = false;
      this.pbxAGLegendColour2.Click += new System.EventHandler(this.colourSelect_Click);
      // 
      // pbxAGLegendColour3
      // 
      this.pbxAGLegendColour3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pbxAGLegendColour3.Cursor = System.Windows.Forms.Cursors.Hand;
      this.pbxAGLegendColour3.Location = new System.Drawing.Point(160, 279);
      this.pbxAGLegendColour3.Name = "pbxAGLegendColour3";
      this.pbxAGLegendColour3.Size = new System.Drawing.Size(24, 24);
      this.pbxAGLegendColour3.TabIndex = 0;
      this.pbxAGLegendColour3.TabStop = false;
      this.pbxAGLegendColour3.Click += new System.EventHandler(this.colourSelect_Click);
      // 
      // pbxAGLegendColour4
      // 
      this.pbxAGLegendColour4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pbxAGLegendColour4.Cursor = System.Windows.Forms.Cursors.Hand;
      this.pbxAGLegendColour4.Location = new System.Drawing.Point(240, 279);
      this.pbxAGLegendColour4.Name = "pbxAGLegendColour4";
      this.pbxAGLegendColour4.Size = new System.Drawing.Size(24, 24);
      this.pbxAGLegendColour4.TabIndex = 0;
      this.pbxAGLegendColour4.TabStop = false;
      this.pbxAGLegendColour4.Click += new System.EventHandler(this.colourSelect_Click);
      // 
      // pbxAGLegendColour5
      // 
      this.pbxAGLegendColour5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pbxAGLegendColour5.Cursor = System.Windows.Forms.Cursors.Hand;
      this.pbxAGLegendColour5.Location = new System.Drawing.Point(312, 279);
      this.pbxAGLegendColour5.Name = "pbxAGLegendColour5";
      this.pbxAGLegendColour5.Size = new System.Drawing.Size(24, 24);
      this.pbxAGLegendColour5.TabIndex = 0;
      this.pbxAGLegendColour5.TabStop = false;
      this.pbxAGLegendColour5.Click += new System.EventHandler(this.colourSelect_Click);
      // 
      // pbxAGLegendColour6
      // 
      this.pbxAGLegendColour6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pbxAGLegendColour6.Cursor = System.Windows.Forms.Cursors.Hand;
      this.pbxAGLegendColour6.Location = new System.Drawing.Point(384, 279);
      this.pbxAGLegendColour6.Name = "pbxAGLegendColour6";
      this.pbxAGLegendColour6.Size = new System.Drawing.Size(24, 24);
      this.pbxAGLegendColour6.TabIndex = 0;
      this.pbxAGLegendColour6.TabStop = false;
      this.pbxAGLegendColour6.Click += new System.EventHandler(this.colourSelect_Click);
      // 
      // pbxAGLegendColour7
      // 
      this.pbxAGLegendColour7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pbxAGLegendColour7.Cursor = System.Windows.Forms.Cursors.Hand;
      this.pbxAGLegendColour7.Location = new System.Drawing.Point(456, 279);
      this.pbxAGLegendColour7.Name = "pbxAGLegendColour7";
      this.pbxAGLegendColour7.Size = new System.Drawing.Size(24, 24);
      this.pbxAGLegendColour7.TabIndex = 0;
      this.pbxAGLegendColour7.TabStop = false;
      this.pbxAGLegendColour7.Click += new System.EventHandler(this.colourSelect_Click);
      // 
      // pbxAGLegendColour8
      // 
      this.pbxAGLegendColour8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pbxAGLegendColour8.Cursor = System.Windows.Forms.Cursors.Hand;
      this.pbxAGLegendColour8.Location = new System.Drawing.Point(528, 279);
      this.pbxAGLegendColour8.Name = "pbxAGLegendColour8";
      this.pbxAGLegendColour8.Size = new System.Drawing.Size(24, 24);
      this.pbxAGLegendColour8.TabIndex = 0;
      this.pbxAGLegendColour8.TabStop = false;
      this.pbxAGLegendColour8.Click += new System.EventHandler(this.colourSelect_Click);
      // 
      // lblColourSettingsCaption
      // 
      this.lblColourSettingsCaption.Location = new System.Drawing.Point(2, 32);
      this.lblColourSettingsCaption.Name = "lblColourSettingsCaption";
      this.lblColourSettingsCaption.Size = new System.Drawing.Size(579, 16);
      this.lblColourSettingsCaption.TabIndex = 1;
      this.lblColourSettingsCaption.Text = "Sub Section Title:";
      // 
      // pbxActions
      // 
      this.pbxActions.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pbxActions.Cursor = System.Windows.Forms.Cursors.Hand;
      this.pbxActions.Location = new System.Drawing.Point(528, 52);
      this.pbxActions.Name = "pbxActions";
      this.pbxActions.Size = new System.Drawing.Size(24, 24);
      this.pbxActions.TabIndex = 0;
      this.pbxActions.TabStop = false;
      this.pbxActions.Click += new System.EventHandler(this.colourSelect_Click);
      // 
      // pbxTableHeaders
      // 
      this.pbxTableHeaders.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pbxTableHeaders.Cursor = System.Windows.Forms.Cursors.Hand;
      this.pbxTableHeaders.Location = new System.Drawing.Point(528, 80);
      this.pbxTableHeaders.Name = "pbxTableHeaders";
      this.pbxTableHeaders.Size = new System.Drawing.Size(24, 24);
      this.pbxTableHeaders.TabIndex = 0;
      this.pbxTableHeaders.TabStop = false;
      this.pbxTableHeaders.Click += new System.EventHandler(this.colourSelect_Click);
      // 
      // pbxTimelineScale
      // 
      this.pbxTimelineScale.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pbxTimelineScale.Cursor = System.Windows.Forms.Cursors.Hand;
      this.pbxTimelineScale.Location = new System.Drawing.Point(256, 108);
      this.pbxTimelineScale.Name = "pbxTimelineScale";
      this.pbxTimelineScale.Size = new System.Drawing.Size(24, 24);
      this.pbxTimelineScale.TabIndex = 0;
      this.pbxTimelineScale.TabStop = false;
      this.pbxTimelineScale.Click += new System.EventHandler(this.colourSelect_Click);
      // 
      // pbxMeetingRow
      // 
      this.pbxMeetingRow.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pbxMeetingRow.Cursor = System.Windows.Forms.Cursors.Hand;
      this.pbxMeetingRow.Location = new System.Drawing.Point(256, 136);
      this.pbxMeetingRow.Name = "pbxMeetingRow";
      this.pbxMeetingRow.Size = new System.Drawing.Size(24, 24);
      this.pbxMeetingRow.TabIndex = 0;
      this.pbxMeetingRow.TabStop = false;
      this.pbxMeetingRow.Click += new System.EventHandler(this.colourSelect_Click);
      // 
      // pbxViewNameRow
      // 
      this.pbxViewNameRow.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pbxViewNameRow.Cursor = System.Windows.Forms.Cursors.Hand;
      this.pbxViewNameRow.Location = new System.Drawing.Point(256, 80);
      this.pbxViewNameRow.Name = "pbxViewNameRow";
      this.pbxViewNameRow.Size = new System.Drawing.Size(24, 24);
      this.pbxViewNameRow.TabIndex = 0;
      this.pbxViewNameRow.TabStop = false;
      this.pbxViewNameRow.Click += new System.EventHandler(this.colourSelect_Click);
      // 
      // pbxTitleRow
      // 
      this.pbxTitleRow.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pbxTitleRow.Cursor = System.Windows.Forms.Cursors.Hand;
      this.pbxTitleRow.Location = new System.Drawing.Point(256, 52);
      this.pbxTitleRow.Name = "pbxTitleRow";
      this.pbxTitleRow.Size = new System.Drawing.Size(24, 24);
      this.pbxTitleRow.TabIndex = 0;
      this.pbxTitleRow.TabStop = false;
      this.pbxTitleRow.Click += new System.EventHandler(this.colourSelect_Click);
      // 
      // pbxMilestoneRow
      // 
      this.pbxMilestoneRow.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pbxMilestoneRow.Cursor = System.Windows.Forms.Cursors.Hand;
      this.pbxMilestoneRow.Location = new System.Drawing.Point(256, 164);
      this.pbxMilestoneRow.Name = "pbxMilestoneRow";
      this.pbxMilestoneRow.Size = new System.Drawing.Size(24, 24);
      this.pbxMilestoneRow.TabIndex = 0;
      this.pbxMilestoneRow.TabStop = false;
      this.pbxMilestoneRow.Click += new System.EventHandler(this.colourSelect_Click);
      // 
      // pbxObjScopeHeader
      // 
      this.pbxObjScopeHeader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pbxObjScopeHeader.Cursor = System.Windows.Forms.Cursors.Hand;
      this.pbxObjScopeHeader.Location = new System.Drawing.Point(528, 136);
      this.pbxObjScopeHeader.Name = "pbxObjScopeHeader";
      this.pbxObjScopeHeader.Size = new System.Drawing.Size(24, 24);
      this.pbxObjScopeHeader.TabIndex = 0;
      this.pbxObjScopeHeader.TabStop = false;
      this.pbxObjScopeHeader.Click += new System.EventHandler(this.colourSelect_Click);
      // 
      // pbxTimelineActivityGroupRow
      // 
      this.pbxTimelineActivityGroupRow.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pbxTimelineActivityGroupRow.Cursor = System.Windows.Forms.Cursors.Hand;
      this.pbxTimelineActivityGroupRow.Location = new System.Drawing.Point(256, 192);
      this.pbxTimelineActivityGroupRow.Name = "pbxTimelineActivityGroupRow";
      this.pbxTimelineActivityGroupRow.Size = new System.Drawing.Size(24, 24);
      this.pbxTimelineActivityGroupRow.TabIndex = 0;
      this.pbxTimelineActivityGroupRow.TabStop = false;
      this.pbxTimelineActivityGroupRow.Click += new System.EventHandler(this.colourSelect_Click);
      // 
      // pbxObjScopeBorders
      // 
      this.pbxObjScopeBorders.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pbxObjScopeBorders.Cursor = System.Windows.Forms.Cursors.Hand;
      this.pbxObjScopeBorders.Location = new System.Drawing.Point(528, 164);
      this.pbxObjScopeBorders.Name = "pbxObjScopeBorders";
      this.pbxObjScopeBorders.Size = new System.Drawing.Size(24, 24);
      this.pbxObjScopeBorders.TabIndex = 0;
      this.pbxObjScopeBorders.TabStop = false;
      this.pbxObjScopeBorders.Click += new System.EventHandler(this.colourSelect_Click);
      // 
      // lblTitleRow
      // 
      this.lblTitleRow.Location = new System.Drawing.Point(8, 56);
      this.lblTitleRow.Name = "lblTitleRow";
      this.lblTitleRow.Size = new System.Drawing.Size(224, 23);
      this.lblTitleRow.TabIndex = 3;
      this.lblTitleRow.Text = "Sub Section Title:";
      // 
      // lblTimelineScale
      // 
      this.lblTimelineScale.Location = new System.Drawing.Point(8, 112);
      this.lblTimelineScale.Name = "lblTimelineScale";
      this.lblTimelineScale.Size = new System.Drawing.Size(224, 23);
      this.lblTimelineScale.TabIndex = 3;
      this.lblTimelineScale.Text = "Sub Section Title:";
      // 
      // lblMeetingRow
      // 
      this.lblMeetingRow.Location = new System.Drawing.Point(8, 140);
      this.lblMeetingRow.Name = "lblMeetingRow";
      this.lblMeetingRow.Size = new System.Drawing.Size(224, 23);
      this.lblMeetingRow.TabIndex = 3;
      this.lblMeetingRow.Text = "Sub Section Title:";
      // 
      // lblActions
      // 
      this.lblActions.Location = new System.Drawing.Point(296, 56);
      this.lblActions.Name = "lblActions";
      this.lblActions.Size = new System.Drawing.Size(224, 23);
      this.lblActions.TabIndex = 3;
      this.lblActions.Text = "Sub Section Title:";
      // 
      // lblTableHeaders
      // 
      this.lblTableHeaders.Location = new System.Drawing.Point(296, 84);
      this.lblTableHeaders.Name = "lblTableHeaders";
      this.lblTableHeaders.Size = new System.Drawing.Size(224, 23);
      this.lblTableHeaders.TabIndex = 3;
      this.lblTableHeaders.Text = "Sub Section Title:";
      // 
      // lblViewNameRow
      // 
      this.lblViewNameRow.Location = new System.Drawing.Point(8, 84);
      this.lblViewNameRow.Name = "lblViewNameRow";
      this.lblViewNameRow.Size = new System.Drawing.Size(224, 23);
      this.lblViewNameRow.TabIndex = 3;
      this.lblViewNameRow.Text = "Sub Section Title:";
      // 
      // lblMilestoneRow
      // 
      this.lblMilestoneRow.Location = new System.Drawing.Point(8, 168);
      this.lblMilestoneRow.Name = "lblMilestoneRow";
      this.lblMilestoneRow.Size = new System.Drawing.Size(224, 23);
      this.lblMilestoneRow.TabIndex = 3;
      this.lblMilestoneRow.Text = "Sub Section Title:";
      // 
      // lblObjScopeHeader
      // 
      this.lblObjScopeHeader.Location = new System.Drawing.Point(296, 140);
      this.lblObjScopeHeader.Name = "lblObjScopeHeader";
      this.lblObjScopeHeader.Size = new System.Drawing.Size(224, 23);
      this.lblObjScopeHeader.TabIndex = 3;
      this.lblObjScopeHeader.Text = "Sub Section Title:";
      // 
      // lblTimelineActivityGroupRow
      // 
      this.lblTimelineActivityGroupRow.Location = new System.Drawing.Point(8, 196);
      this.lblTimelineActivityGroupRow.Name = "lblTimelineActivityGroupRow";
      this.lblTimelineActivityGroupRow.Size = new System.Drawing.Size(224, 23);
      this.lblTimelineActivityGroupRow.TabIndex = 3;
      this.lblTimelineActivityGroupRow.Text = "Sub Section Title:";
      // 
      // lblObjScopeBorders
      // 
      this.lblObjScopeBorders.Location = new System.Drawing.Point(296, 168);
      this.lblObjScopeBorders.Name = "lblObjScopeBorders";
      this.lblObjScopeBorders.Size = new System.Drawing.Size(224, 23);
      this.lblObjScopeBorders.TabIndex = 3;
      this.lblObjScopeBorders.Text = "Sub Section Title:";
      // 
      // lblReset
      // 
      this.lblReset.Location = new System.Drawing.Point(8, 342);
      this.lblReset.Name = "lblReset";
      this.lblReset.Size = new System.Drawing.Size(448, 16);
      this.lblReset.TabIndex = 4;
      this.lblReset.Text = "Sub Section Title:";
      // 
      // btnReset
      // 
      this.btnReset.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.btnReset.Location = new System.Drawing.Point(488, 336);
      this.btnReset.Name = "btnReset";
      this.btnReset.TabIndex = 5;
      this.btnReset.Text = "Reset";
      this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
      // 
      // lblInstructions
      // 
      this.lblInstructions.Location = new System.Drawing.Point(4, 4);
      this.lblInstructions.Name = "lblInstructions";
      this.lblInstructions.Size = new System.Drawing.Size(564, 24);
      this.lblInstructions.TabIndex = 6;
      this.lblInstructions.Text = "Sub Section Title:";
      // 
      // lblInstructionsFootnote
      // 
      this.lblInstructionsFootnote.Location = new System.Drawing.Point(8, 374);
      this.lblInstructionsFootnote.Name = "lblInstructionsFootnote";
      this.lblInstructionsFootnote.Size = new System.Drawing.Size(564, 34);
      this.lblInstructionsFootnote.TabIndex = 7;
      this.lblInstructionsFootnote.Text = "Sub Section Title:";
      // 
      // lblTimelineLegendRow
      // 
      this.lblTimelineLegendRow.Location = new System.Drawing.Point(8, 224);
      this.lblTimelineLegendRow.Name = "lblTimelineLegendRow";
      this.lblTimelineLegendRow.Size = new System.Drawing.Size(224, 23);
      this.lblTimelineLegendRow.TabIndex = 3;
      this.lblTimelineLegendRow.Text = "Sub Section Title:";
      // 
      // pbxTimelineLegendRow
      // 
      this.pbxTimelineLegendRow.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pbxTimelineLegendRow.Cursor = System.Windows.Forms.Cursors.Hand;
      this.pbxTimelineLegendRow.Location = new System.Drawing.Point(256, 220);
      this.pbxTimelineLegendRow.Name = "pbxTimelineLegendRow";
      this.pbxTimelineLegendRow.Size = new System.Drawing.Size(24, 24);
      this.pbxTimelineLegendRow.TabIndex = 0;
      this.pbxTimelineLegendRow.TabStop = false;
      this.pbxTimelineLegendRow.Click += new System.EventHandler(this.colourSelect_Click);
      // 
      // pbxAGBulletBoxA
      // 
      this.pbxAGBulletBoxA.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pbxAGBulletBoxA.Cursor = System.Windows.Forms.Cursors.Hand;
      this.pbxAGBulletBoxA.Location = new System.Drawing.Point(528, 192);
      this.pbxAGBulletBoxA.Name = "pbxAGBulletBoxA";
      this.pbxAGBulletBoxA.Size = new System.Drawing.Size(24, 24);
      this.pbxAGBulletBoxA.TabIndex = 9;
      this.pbxAGBulletBoxA.TabStop = false;
      this.pbxAGBulletBoxA.Click += new System.EventHandler(this.colourSelect_Click);
      // 
      // pbxAGBulletBoxB
      // 
      this.pbxAGBulletBoxB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pbxAGBulletBoxB.Cursor = System.Windows.Forms.Cursors.Hand;
      this.pbxAGBulletBoxB.Location = new System.Drawing.Point(528, 220);
      this.pbxAGBulletBoxB.Name = "pbxAGBulletBoxB";
      this.pbxAGBulletBoxB.Size = new System.Drawing.Size(24, 24);
      this.pbxAGBulletBoxB.TabIndex = 8;
      this.pbxAGBulletBoxB.TabStop = false;
      this.pbxAGBulletBoxB.Click += new System.EventHandler(this.colourSelect_Click);
      // 
      // lblAGBulletBoxA
      // 
      this.lblAGBulletBoxA.Location = new System.Drawing.Point(296, 196);
      this.lblAGBulletBoxA.Name = "lblAGBulletBoxA";
      this.lblAGBulletBoxA.Size = new System.Drawing.Size(224, 23);
      this.lblAGBulletBoxA.TabIndex = 11;
      this.lblAGBulletBoxA.Text = "Sub Section Title:";
      // 
      // lblAGBulletBoxB
      // 
      this.lblAGBulletBoxB.Location = new System.Drawing.Point(296, 224);
      this.lblAGBulletBoxB.Name = "lblAGBulletBoxB";
      this.lblAGBulletBoxB.Size = new System.Drawing.Size(224, 23);
      this.lblAGBulletBoxB.TabIndex = 10;
      this.lblAGBulletBoxB.Text = "Sub Section Title:";
      // 
      // lblResetCaption
      // 
      this.lblResetCaption.Location = new System.Drawing.Point(8, 311);
      this.lblResetCaption.Name = "lblResetCaption";
      this.lblResetCaption.Size = new System.Drawing.Size(580, 16);
      this.lblResetCaption.TabIndex = 12;
      this.lblResetCaption.Text = "Sub Section Title:";
      // 
      // lblFootnote
      // 
      this.lblFootnote.Location = new System.Drawing.Point(8, 404);
      this.lblFootnote.Name = "lblFootnote";
      this.lblFootnote.Size = new System.Drawing.Size(564, 42);
      this.lblFootnote.TabIndex = 13;
      this.lblFootnote.Text = "Sub Section Title:";
      // 
      // pbxPrintBorder
      // 
      this.pbxPrintBorder.BackColor = System.Drawing.Color.Black;
      this.pbxPrintBorder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pbxPrintBorder.Cursor = System.Windows.Forms.Cursors.Hand;
      this.pbxPrintBorder.Location = new System.Drawing.Point(528, 108);
      this.pbxPrintBorder.Name = "pbxPrintBorder";
      this.pbxPrintBorder.Size = new System.Drawing.Size(24, 24);
      this.pbxPrintBorder.TabIndex = 14;
      this.pbxPrintBorder.TabStop = false;
      this.pbxPrintBorder.Click += new System.EventHandler(this.colourSelect_Click);
      // 
      // lblPrintBorder
      // 
      this.lblPrintBorder.Location = new System.Drawing.Point(296, 112);
      this.lblPrintBorder.Name = "lblPrintBorder";
      this.lblPrintBorder.Size = new System.Drawing.Size(224, 23);
      this.lblPrintBorder.TabIndex = 15;
      this.lblPrintBorder.Text = "Print Border:";
      // 
      // OptionsColoursControl
      // 
      this.Controls.Add( this.pbxPrintBorder );
      this.Controls.Add( this.lblPrintBorder );
      this.Controls.Add( this.lblFootnote );
      this.Controls.Add( this.lblResetCaption );
      this.Controls.Add( this.pbxAGBulletBoxA );
      this.Controls.Add( this.pbxAGBulletBoxB );
      this.Controls.Add( this.lblAGBulletBoxA );
      this.Controls.Add( this.lblAGBulletBoxB );
      this.Controls.Add( this.lblInstructionsFootnote );
      this.Controls.Add( this.lblInstructions );
      this.Controls.Add( this.btnReset );
      this.Controls.Add( this.lblReset );
      this.Controls.Add( this.lblTitleRow );
      this.Controls.Add( this.lblAGColoursCaption );
      this.Controls.Add( this.pbxAGLegendColour1 );
      this.Controls.Add( this.pbxAGLegendColour2 );
      this.Controls.Add( this.pbxAGLegendColour3 );
      this.Controls.Add( this.pbxAGLegendColour4 );
      this.Controls.Add( this.pbxAGLegendColour5 );
      this.Controls.Add( this.pbxAGLegendColour6 );
      this.Controls.Add( this.pbxAGLegendColour7 );
      this.Controls.Add( this.pbxAGLegendColour8 );
      this.Controls.Add( this.lblColourSettingsCaption );
      this.Controls.Add( this.pbxActions );
      this.Controls.Add( this.pbxTableHeaders );
      this.Controls.Add( this.pbxTimelineScale );
      this.Controls.Add( this.pbxMeetingRow );
      this.Controls.Add( this.pbxViewNameRow );
      this.Controls.Add( this.pbxTitleRow );
      this.Controls.Add( this.pbxMilestoneRow );
      this.Controls.Add( this.pbxObjScopeHeader );
      this.Controls.Add( this.pbxTimelineActivityGroupRow );
      this.Controls.Add( this.pbxObjScopeBorders );
      this.Controls.Add( this.lblTimelineScale );
      this.Controls.Add( this.lblMeetingRow );
      this.Controls.Add( this.lblActions );
      this.Controls.Add( this.lblTableHeaders );
      this.Controls.Add( this.lblViewNameRow );
      this.Controls.Add( this.lblMilestoneRow );
      this.Controls.Add( this.lblObjScopeHeader );
      this.Controls.Add( this.lblTimelineActivityGroupRow );
      this.Controls.Add( this.lblObjScopeBorders );
      this.Controls.Add( this.lblTimelineLegendRow );
      this.Controls.Add( this.pbxTimelineLegendRow );
      this.Name = "OptionsColoursControl";
      this.Size = new System.Drawing.Size(580, 456);
      this.ResumeLayout( false );

    }
    #endregion

    #region Event Handlers

    /// <summary>
    /// This handler is shared by every swatch, and the sender is cast to PictureBox. Wiring it to
    /// any other kind of control would throw at the cast.
    /// </summary>
    private void colourSelect_Click( object sender, System.EventArgs e )
    {
      // The dialog is created and disposed on every click, so it keeps no state of its own between
      // clicks. The custom colour slots persist only through OptionsDialogue.
      using (ColorDialog registeredColorPicker = new ColorDialog())
      {
        // Loads the custom slots before the dialog is shown, so they are in place when the user
        // edits them. The slots are written back below only on acceptance.
        registeredColorPicker.CustomColors = OptionsDialogue.GetCustomColours();
        // The dialog opens on the swatch's current colour, so pressing OK without choosing
        // anything writes the same colour back.
        registeredColorPicker.Color = ((PictureBox)sender).BackColor;
        // Any result other than Cancel is taken as acceptance.
        if (registeredColorPicker.ShowDialog() != DialogResult.Cancel)
        {
          // The custom colour slots are written back only on acceptance, so edits made inside a
          // cancelled dialog are dropped.
          OptionsDialogue.SetCustomColours(registeredColorPicker.CustomColors);
          // The same cast sender is repainted, so the swatch that was clicked is the one that
          // changes. The new colour stays on the page until SaveChanges reads it back.
          UpdateColour((PictureBox)sender, registeredColorPicker.Color);
          // Dirty is set even when the chosen colour equals the old one. This is harmless, because
          // SaveChanges compares against the settings again before building a command.
          Dirty = true;
        }
      }
    }
    /// <summary>
    /// Refresh the colours from the Registry.
    /// </summary>
    private void btnReset_Click( object sender, System.EventArgs e )
    {
      // Reset only repaints the swatches and marks the page dirty. Nothing reaches the project
      // until SaveChanges turns the differences into a command.
      ResetColoursFromRegistry();
      // Dirty is set after all swatches have been repainted, and even when every value read
      // matches the current settings.
      Dirty = true;
    }

    #endregion

    /// <summary>
    /// Initialise the colours from the colour settings structure.
    /// </summary>
    private void InitColoursFromSettings()
    {
      // Fills the legend swatches with indexes 1 to 8 in the same order SaveChanges checks them.
      // Each swatch here must use the same index that SaveChanges compares it with.
      UpdateColour( pbxAGLegendColour1, CustomSettings.Colours.AGLegendColour( 1 ) );
      UpdateColour( pbxAGLegendColour2, CustomSettings.Colours.AGLegendColour( 2 ) );
      UpdateColour( pbxAGLegendColour3, CustomSettings.Colours.AGLegendColour( 3 ) );
      UpdateColour( pbxAGLegendColour4, CustomSettings.Colours.AGLegendColour( 4 ) );
      UpdateColour( pbxAGLegendColour5, CustomSettings.Colours.AGLegendColour( 5 ) );
      UpdateColour( pbxAGLegendColour6, CustomSettings.Colours.AGLegendColour( 6 ) );
      UpdateColour( pbxAGLegendColour7, CustomSettings.Colours.AGLegendColour( 7 ) );
      UpdateColour( pbxAGLegendColour8, CustomSettings.Colours.AGLegendColour( 8 ) );

      // Each swatch must be filled from the same CustomSettings.Colours member that SaveChanges
      // compares it with. If pbxTitleRow were filled from Meeting, an untouched page would still
      // differ from Title and would add a TitleRowBG entry on save.
      UpdateColour( pbxTitleRow, CustomSettings.Colours.Title );
      UpdateColour( pbxTimelineScale, CustomSettings.Colours.TimelineScaleBackground );
      UpdateColour( pbxMeetingRow, CustomSettings.Colours.Meeting );
      UpdateColour( pbxActions, CustomSettings.Colours.Action );
      UpdateColour( pbxTableHeaders, CustomSettings.Colours.GridHeader );
      UpdateColour( pbxViewNameRow, CustomSettings.Colours.GridTitle );
      UpdateColour( pbxMilestoneRow, CustomSettings.Colours.Milestone );
      UpdateColour( pbxObjScopeHeader, CustomSettings.Colours.ProjectDirectionHeader );
      UpdateColour( pbxObjScopeBorders, CustomSettings.Colours.ProjectDirectionOutline );
      UpdateColour( pbxTimelineActivityGroupRow, CustomSettings.Colours.ActivityGroup );
      UpdateColour( pbxTimelineLegendRow, CustomSettings.Colours.LegendRowHeaderBG );
		UpdateColour( pbxAGBulletBoxA, CustomSettings.Colours.AGDetailBulletBoxColour );
		UpdateColour( pbxAGBulletBoxB, CustomSettings.Colours.AGDetailAlternatingBulletBoxColour );

      // Overwrites the black BackColor the designer set for this swatch.
      UpdateColour( pbxPrintBorder, CustomSettings.Colours.PrintBorder );
    }


    /// <summary>
    /// Reset the colours to the defaults stored in the Registry.
    /// </summary>
    private void ResetColoursFromRegistry()
    {
      // The uint fallback is cast to int inside UpdateFromRegistry. For example, 0xFF000099 is
      // 4278190233 as a uint, and subtracting 4294967296 gives the int -16777063. Color.FromArgb
      // turns that back into the same bit pattern.
      UpdateFromRegistry( pbxAGLegendColour1, Commands.RegKeys.strRegKeyLegend1Colour, 0xFF000099 );
      UpdateFromRegistry( pbxAGLegendColour2, Commands.RegKeys.strRegKeyLegend2Colour, 0xFFFFCC00 );
      UpdateFromRegistry( pbxAGLegendColour3, Commands.RegKeys.strRegKeyLegend3Colour, 0xFF990000 );
      UpdateFromRegistry( pbxAGLegendColour4, Commands.RegKeys.strRegKeyLegend4Colour, 0xFF5F5F5F );
      UpdateFromRegistry( pbxAGLegendColour5, Commands.RegKeys.strRegKeyLegend5Colour, 0xFF9999FF );
      UpdateFromRegistry( pbxAGLegendColour6, Commands.RegKeys.strRegKeyLegend6Colour, 0xFFFFFF66 );
      UpdateFromRegistry( pbxAGLegendColour7, Commands.RegKeys.strRegKeyLegend7Colour, 0xFF006600 );
      UpdateFromRegistry( pbxAGLegendColour8, Commands.RegKeys.strRegKeyLegend8Colour, 0xFFBFBFBF );

      // Each call writes to a different swatch, so the order of these calls has no effect on the
      // result.
      UpdateFromRegistry( pbxTitleRow, Commands.RegKeys.strRegKeyTitleColour, 0xFFC0C0C0 );
      UpdateFromRegistry( pbxTimelineScale, Commands.RegKeys.strRegKeyTimelineScaleColour, 0xFFDDDDDD );
      UpdateFromRegistry( pbxMeetingRow, Commands.RegKeys.strRegKeyMeetingColour, 0xFF990000 );
      UpdateFromRegistry( pbxActions, Commands.RegKeys.strRegKeyActionColour, 0xFF0000FF );
      UpdateFromRegistry( pbxTableHeaders, Commands.RegKeys.strRegKeyGridHeaderColour, 0xFFDDDDDD );
      UpdateFromRegistry( pbxViewNameRow, Commands.RegKeys.strRegKeyGridTitleColour, 0xFF000099 );
      UpdateFromRegistry( pbxMilestoneRow, Commands.RegKeys.strRegKeyMilestoneColour, 0xFF008000 );
      UpdateFromRegistry( pbxObjScopeHeader, Commands.RegKeys.strRegKeyObjScopeHeaderColour, 0xFF000099 );
      UpdateFromRegistry( pbxObjScopeBorders, Commands.RegKeys.strRegKeyObjScopeBordersColour, 0xFF7F7F7F );
      // The print border is reset inside this block, unlike its last place in
      // InitColoursFromSettings and SaveChanges. That is harmless, because each call stands alone.
      UpdateFromRegistry( pbxPrintBorder, Commands.RegKeys.strRegKeyPrintBorderColour, 0xFF000000 );

      UpdateFromRegistry( pbxTimelineActivityGroupRow, Commands.RegKeys.strRegKeyTimelineActivityGroupRowColour, 0xFF000099 );
      UpdateFromRegistry( pbxTimelineLegendRow, "", 0xFF808080 );
      // Box A and box B are read from two separate keys with their own fallbacks, so resetting
      // gives them independent values.
      UpdateFromRegistry( pbxAGBulletBoxA, Commands.RegKeys.strRegKeyAGDetailBulletBoxColourColour, 0xFFCCCCFF );
	    UpdateFromRegistry( pbxAGBulletBoxB, Commands.RegKeys.strRegKeyAGDetailAlternatingBulletBoxColourColour, 0xFFFFFF99 );
    }
	}
}
