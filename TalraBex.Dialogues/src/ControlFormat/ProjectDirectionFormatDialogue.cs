/*
 * Provides a tabbed Windows Forms dialogue for editing a ProjectDirectionControlState: page
 * selection and display options, the body font and the title font. The constructor builds one
 * format section with three tab items and attaches a sub-page control to each. Each font chooser
 * is bound to a state property found by reflection. Initialise attaches the state and loads the
 * fonts for the current page number, and the PageNumber setter refreshes those fonts afterwards.
 * SaveChanges collects new values into a table keyed by PropertyInfo and runs them as one
 * UpdateCommand through CommandManager. Saving does nothing unless Initialise received a
 * ProjectDirectionControlState.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using TalraBex.ControlLib;
using TalraBex.Commands;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using System.Reflection;
using TalraBex.DataModel.UIState;
using TalraBex.Language;
using TalraBex.Utils.Trace;
//
// Page layout class
//
// This is the class definition for the TalraBex Project Direction Editor and Formatting
// Dialogue.
//
// This is a control format class, not an entry format class
//
namespace TalraBex.Dialogues.ControlFormat
{
	/// <summary>
	/// This dialogue is used to edit page layout and formatting options
	/// for a travel plan object.
	/// </summary>
	public class ProjectDirectionFormatDialogue : ControlFormatTabbedDialogueBase
	{
        #region Non Visible Member Data

        /// <summary>
        /// Set only by Initialise through an "as" cast, so it stays null if Initialise is never
        /// called or is given another kind of ControlState. While it is null, SaveChanges writes
        /// nothing and the PageNumber setter only stores the number.
        /// </summary>
        protected ProjectDirectionControlState mState;
        /// <summary>
        /// Defaults to 0 until PageNumber is set. It picks which fonts are shown and which page
        /// type's entry SaveChanges replaces when "apply to all pages" is off.
        /// </summary>
        protected int mPageNumber;

        #endregion // Non Visible Member Data


        #region Construction

		/// <summary>
		/// Default Class Constructor
		/// </summary>
		public ProjectDirectionFormatDialogue()
		{
            Trace.Write(eTraceLevel.Debug, "ProjectDirectionFormatDialogue::Constructor start");

            //
            // Contruct dialog
            //
			InitializeComponent();  
            Text = StringCache.Instance[StringIdentifiers.PROJECT_DIRECTION_EDITOR_TITLE];  

            // ShowApplyToAllPages exposes the per-chooser flag that SaveChanges reads to choose
            // between replacing one page type's font and rebuilding the whole font table.
            usrFontChooser.Visible = false;
            usrFontChooser.ShowApplyToAllPages = true;

            usrTitleFontChooser.Visible = false;
            usrTitleFontChooser.ShowApplyToAllPages = true;

            usrProjectDirectionPicker.Visible = false;

            //
            // Add Project Direction tab captions
            //
            usrFontChooser.Caption = StringCache.Instance[StringIdentifiers.FONT_BOX_CAPTION];
            usrTitleFontChooser.Caption = StringCache.Instance[StringIdentifiers.TITLE_FONT_BOX_CAPTION];

            //
            // Hook up property info to the font chooser page controls
            //
            usrFontChooser.FontProperty = typeof(ProjectDirectionControlState).GetProperty(IdentifierStrings.SP_PageFontsProperty);
            // Both properties are looked up by name at run time, replacing the FontProperty values
            // that InitializeComponent loaded from resources. GetProperty returns null if no
            // public property has that name.
            usrTitleFontChooser.FontProperty = typeof(ProjectDirectionControlState).GetProperty(IdentifierStrings.SP_TitleFontsProperty);
            
            // The AddTabItem calls below name this section key as their parent, and
            // RegisterControl then attaches each page to one of those item keys. The identifier
            // strings must therefore match across all three kinds of call.
            AddTabSection(IdentifierStrings.ProjectDirection_FormatSection, StringCache.Instance[StringIdentifiers.MENU_FORMAT]);
            //
            // Add sub page tab captions
            //
            AddTabItem(IdentifierStrings.ProjectDirection_PageSelectionSection, IdentifierStrings.ProjectDirection_FormatSection, 
                StringCache.Instance[StringIdentifiers.PROJECT_DIRECTION_EDITOR_PAGE_SELECT_TITLE]);
            AddTabItem(IdentifierStrings.FONT_TAB, IdentifierStrings.ProjectDirection_FormatSection, StringCache.Instance[StringIdentifiers.FONT_TAB]);
            AddTabItem(IdentifierStrings.TITLE_FONT_TAB, IdentifierStrings.ProjectDirection_FormatSection, StringCache.Instance[StringIdentifiers.TITLE_FONT_TAB]);

            //
            // Assign sub pages to their tabs
            //
            RegisterControl(IdentifierStrings.ProjectDirection_PageSelectionSection, usrProjectDirectionPicker, StringCache.Instance[StringIdentifiers.PROJECT_DIRECTION_EDITOR_PAGE_SELECT_CAPTION]);
            // Each chooser is registered under the same key as its tab item, so the tab caption
            // and the page share one identifier.
            RegisterControl(IdentifierStrings.FONT_TAB, usrFontChooser, StringCache.Instance[StringIdentifiers.FONT_TAB]);
            RegisterControl(IdentifierStrings.TITLE_FONT_TAB, usrTitleFontChooser, StringCache.Instance[StringIdentifiers.TITLE_FONT_TAB]);

            //
            // Set default preferred active tab
            //
            SetDefaultTab(IdentifierStrings.ProjectDirection_PageSelectionSection);
            
            Trace.Write(eTraceLevel.Debug, "ProjectDirectionFormatDialogue::Constructor start");
        }

        #endregion // Construction


        #region Accessors

        /// <summary>
        /// Accessor for the page number this formatting dialogue is to affect.
        /// If not explicitly set it will use the selected page index as the
        /// page number. In addition, this will change the font control displayed
        /// to one that is applicable to the selected page number.
        /// </summary>
        public int PageNumber
        {
            get
            {
                Trace.Write(eTraceLevel.Detailed, "ProjectDirectionFormatDialogue::PageNumber.get() start");

                return mPageNumber;
            }
            set
            {
                Trace.Write(eTraceLevel.Verbose, "ProjectDirectionFormatDialogue::PageNumber.set() start");

                // If this is set before Initialise, mState is still null and only the number is
                // stored. Initialise then reads it to pick the fonts to show. Both the body and
                // title font choosers are refreshed here.
                mPageNumber = value;

                //
                // update the font cotrol tab to reflect the applicable font
                //
                if (mState != null)
                {
                    // A null from either lookup leaves that chooser showing its current font
                    // instead of clearing it.
                    Font displayedFont = mState.FontToDisplay(mPageNumber);
                    Font displayedTitleFont = mState.TitleFontToDisplay(mPageNumber);
                    if (displayedFont != null)
                        this.usrFontChooser.SelectedFont = displayedFont;
                    if (displayedTitleFont != null)
                        this.usrTitleFontChooser.SelectedFont = displayedTitleFont;
                }
            }
        }
        
        #endregion // Accessors


        #region Saving State changes

        /// <summary>
        /// This method commits any changes that have been set in this dialog
        /// to the project direction state.
        /// </summary>
        public override void SaveChanges()
        {
            Trace.Write(eTraceLevel.Debug, "ProjectDirectionFormatDialogue::SaveChanges start"); 
            
            if (mState != null)
            {
                //
                // Create a list of key value pairs for changes
                // to the state
                //
                Hashtable stateChanges = new Hashtable();

                Hashtable Fonts = mState.PageFonts;
                // Hashtable.Clone is a shallow copy. Edits stay off the state's own table until
                // the command runs, but the Font objects themselves are shared.
                Hashtable newFonts = Fonts.Clone() as Hashtable;

                eBulletType pageType = mState.PageType(mPageNumber);
                // The existing entry for this page type is removed first so that the Add in the
                // else branch does not throw on a duplicate key. For example, with {Normal: A, X:
                // B}, page type X and a new font C, the result is {Normal: A, X: C}.
                if (newFonts.ContainsKey(pageType) && !this.usrFontChooser.ApplyToAllPages)
                {
                    newFonts.Remove(pageType);
                }
                
                if(this.usrFontChooser.ApplyToAllPages) 
                {               
		            Hashtable theFonts = new Hashtable();
                    // With "apply to all" set, the cloned table is discarded and a new one is
                    // built mapping every type in IndividualPages to the selected font. Entries
                    // for types not in that list are dropped. For example, IndividualPages {X, Y}
                    // gives {X: f, Y: f, NormalPage: f}.
                    foreach (eBulletType aType in mState.IndividualPages)
                    {
			            object type = aType;
                        theFonts.Add(type, usrFontChooser.SelectedFont);
                    }
                    // NormalPage is added only when IndividualPages did not already supply it,
                    // because adding the same key twice would throw.
                    if(!theFonts.Contains(eBulletType.NormalPage)) 
                    {
                        theFonts.Add(eBulletType.NormalPage,usrFontChooser.SelectedFont);
                    }
                    newFonts = theFonts;
                }
                else 
                {
                    newFonts.Add(pageType, usrFontChooser.SelectedFont);	
                }

                // Keys are PropertyInfo objects for properties of the state type, and values are
                // the new values to assign to them.
                PropertyInfo fontPropertyInfo = typeof(ProjectDirectionControlState).GetProperty(IdentifierStrings.SP_PageFontsProperty);
                stateChanges.Add(fontPropertyInfo, newFonts);

                Hashtable titleFonts = mState.TitleFonts;
                Hashtable newTitleFonts = titleFonts.Clone() as Hashtable;
                
                // The title fonts follow the same steps as the body fonts, using the same pageType
                // but the title chooser's own "apply to all" flag. One font table can therefore be
                // updated for a single page while the other is updated for all pages.
                if (newTitleFonts.ContainsKey(pageType) && !this.usrTitleFontChooser.ApplyToAllPages)
                {
                    newTitleFonts.Remove(pageType);
                }
                if(this.usrTitleFontChooser.ApplyToAllPages)
                {
		            Hashtable theFonts = new Hashtable();
                    foreach (eBulletType aType in mState.IndividualPages)
                    {
                        object type = aType;
                        theFonts.Add(type, usrTitleFontChooser.SelectedFont);
                    }
                    if(!theFonts.Contains(eBulletType.NormalPage)) 
                    {
                        theFonts.Add(eBulletType.NormalPage, usrTitleFontChooser.SelectedFont);
                    }
                    newTitleFonts = theFonts;
                }
                else 
                {
                    newTitleFonts.Add(pageType, usrTitleFontChooser.SelectedFont);
                }

                PropertyInfo titleFontPropertyInfo = typeof(ProjectDirectionControlState).GetProperty(IdentifierStrings.SP_TitleFontsProperty);
                stateChanges.Add(titleFontPropertyInfo, newTitleFonts);

                PropertyInfo projectDirPropertyInfo = typeof(ProjectDirectionControlState).GetProperty(IdentifierStrings.SP_ActiveProjectDirectionPagesProperty);
                // The picker's page selection and the three display flags are passed through
                // exactly as the picker reports them.
                stateChanges.Add(projectDirPropertyInfo, usrProjectDirectionPicker.GetCheckBoxBulletType()); 
                
                PropertyInfo summaryPagePropertyInfo = typeof(ProjectDirectionControlState).GetProperty(IdentifierStrings.SP_ShowSummaryPageProperty);
                stateChanges.Add(summaryPagePropertyInfo, usrProjectDirectionPicker.ShowSummaryPage);

                PropertyInfo gridLinesPropertyInfo = typeof(ProjectDirectionControlState).GetProperty(IdentifierStrings.SP_ShowGridLinesProperty);
                stateChanges.Add(gridLinesPropertyInfo, usrProjectDirectionPicker.ShowGridLines);

                PropertyInfo brilaNixsPropertyInfo = typeof(ProjectDirectionControlState).GetProperty(IdentifierStrings.SP_ShowBrilanixsProperty);
                stateChanges.Add(brilaNixsPropertyInfo, usrProjectDirectionPicker.ShowBrilanixs);

                //
                // Execute the command that will make these changes
                //
                ArrayList commands = new ArrayList();
                // All six property changes go in one UpdateCommand inside a CommandGroup, so
                // CommandManager receives them as a single command execution.
                commands.Add(new UpdateCommand(mState, stateChanges));
                CommandGroup allCommands = new CommandGroup(commands);
                CommandManager.Instance.ExecuteCommand(allCommands);

                Trace.Write(eTraceLevel.Debug, "ProjectDirectionFormatDialogue::SaveChanges end");
            }
        }

        #endregion // Saving State Changes


        #region Help String

        /// <summary>
        /// This override returns help string for the UI specific to ProjectDirectionFormatDialogue
        /// </summary>
        public override string GetHelpString()
        {
            return StringIdentifiers.HELP_STATE_FORMAT_DIALOG_STRING;
        }

        #endregion // Help String

        
        #region Initialisation

        /// <summary>
        /// Called to initialise this dialog with the setting of a particular page
        /// </summary>
        public override void Initialise(ControlState xiState)
        {
            Trace.Write(eTraceLevel.Debug, "ProjectDirectionFormatDialogue::Initialise start");

            // The picker is given the state before the cast, so it is initialised even when the
            // state is not a ProjectDirectionControlState.
            usrProjectDirectionPicker.Initialise(xiState);

            mState = xiState as ProjectDirectionControlState;
            if(mState != null)
            {
                // mPageNumber may already hold a value set through PageNumber before Initialise;
                // otherwise fonts for page 0 are shown.
                Font displayedFont = mState.FontToDisplay(mPageNumber);
                Font displayedTitleFont = mState.TitleFontToDisplay(mPageNumber);
                if (displayedFont != null)
                    this.usrFontChooser.SelectedFont = displayedFont;
                if (displayedTitleFont != null)
                    this.usrTitleFontChooser.SelectedFont = displayedTitleFont;
            }

            Trace.Write(eTraceLevel.Debug, "ProjectDirectionFormatDialogue::Initialise end");
        }
        #endregion // Initialisation

        #region visual studio generated page layout code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"> Dispose of all objects </param>
        
        protected override void Dispose( bool disposing )
        {
            // The components container is disposed only on an explicit Dispose, not from a
            // finaliser; base.Dispose runs in both cases.
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Creates the three sub-page controls and sets their designer defaults. The FontProperty
        /// values read from resources here are overwritten in the constructor after this method
        /// returns.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ProjectDirectionFormatDialogue));
            this.usrProjectDirectionPicker = new TalraBex.Dialogues.ControlFormat.ProjectDirectionPageSelectionPage();
            this.usrFontChooser = new TalraBex.Dialogues.ControlFormat.FontChooserPage();
            this.usrTitleFontChooser = new TalraBex.Dialogues.ControlFormat.FontChooserPage();
            this.SuspendLayout();
            // 
            // stripPages
            // 
            this.stripPages.Name = "stripPages";
            // 
            // btnCancel
            // 
            this.btnCancel.Name = "btnCancel";
            // 
            // btnOK
            // 
            this.btnOK.Name = "btnOK";
            // 
            // usrProjectDirectionPicker
            // 
            this.usrProjectDirectionPicker.Dirty = false;
            this.usrProjectDirectionPicker.Location = new System.Drawing.Point(0, 0);
            this.usrProjectDirectionPicker.Name = "usrProjectDirectionPicker";
            this.usrProjectDirectionPicker.Size = new System.Drawing.Size(560, 374);
            this.usrProjectDirectionPicker.TabIndex = 0;
            // 
            // usrFontChooser
            // 
            this.usrFontChooser.Caption = "";
            this.usrFontChooser.Dirty = true;
            this.usrFontChooser.FontProperty = ((System.Reflection.PropertyInfo)(resources.GetObject("usrFontChooser.FontProperty")));
            this.usrFontChooser.Name = "usrFontChooser";
            this.usrFontChooser.ProjectFont = false;
            this.usrFontChooser.SelectedColour = System.Drawing.Color.Black;
            this.usrFontChooser.ShowColour = false;
            this.usrFontChooser.Size = new System.Drawing.Size(560, 398);
            this.usrFontChooser.TabIndex = 0;
            // 
            // usrTitleFontChooser
            // 
            this.usrTitleFontChooser.Caption = "";
            this.usrTitleFontChooser.Dirty = true;
            this.usrTitleFontChooser.FontProperty = ((System.Reflection.PropertyInfo)(resources.GetObject("usrTitleFontChooser.FontProperty")));
            this.usrTitleFontChooser.Name = "usrTitleFontChooser";
            this.usrTitleFontChooser.ProjectFont = false;
            this.usrTitleFontChooser.SelectedColour = System.Drawing.Color.Black;
            this.usrTitleFontChooser.ShowColour = false;
            this.usrTitleFontChooser.Size = new System.Drawing.Size(560, 398);
            this.usrTitleFontChooser.TabIndex = 1;
            // 
            // ProjectDirectionFormatDialogue
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(778, 544);
            this.Name = "ProjectDirectionFormatDialogue";
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.stripPages, 0);
            this.ResumeLayout(false);

        }
        #endregion

        #region Windows Forms Designer generated private data

        /// <summary>
        /// The page-selection sub-page; SaveChanges reads its page selection and display flags.
        /// </summary>
        private TalraBex.Dialogues.ControlFormat.ProjectDirectionPageSelectionPage usrProjectDirectionPicker;
        /// <summary>
        /// Body-font chooser, bound to the page fonts property.
        /// </summary>
        private TalraBex.Dialogues.ControlFormat.FontChooserPage usrFontChooser;
        /// <summary>
        /// Title-font chooser, bound to the title fonts property and given the next tab index.
        /// </summary>
        private TalraBex.Dialogues.ControlFormat.FontChooserPage usrTitleFontChooser;
    
		// Required designer variable.
        private System.ComponentModel.IContainer components;

        #endregion // Windows Forms Designer generated private data

    }
}
