using System;

using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using TalraBex.ConfigLibrary;
using System.Runtime.InteropServices;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using TalraBex.Controller;
using Infragistics.Win.UltraWinSpellChecker;
using TalraBex.ControlLib.SpellChecker;
using TalraBex.Commands;
using TalraBex.DataModel;
using TalraBex.DataModel.UIState;
using TalraBex.DataModel.Objects;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Title
{
	#region TitleControlControl
    
    /// <summary>
    /// Title Control
    /// </summary>
    public class TitleControl : TitleControlBase
    {
		#region Fields 
  
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Label for the title
        /// </summary>
        protected Label             mTitleLabel;         

        /// <summary>
        /// Text Box for the title
        /// </summary>
        protected UltraTextEditor   mTitleTextBox;       

        /// <summary>
        /// Whether the text has been changed
        /// </summary>
        private bool                mTextChanged;

        /// <summary>
        /// Whether the paste command is in operation
        /// </summary>
        private bool                mIsPasteCommand;
 
        #region Events

        /// <summary>
        /// Enter was pressed
        /// </summary>
        public event System.EventHandler OnTextCommitted;

        #endregion // Events

        #endregion //Fields
 
		#region Constructors
        /// <summary>
        /// Constructor 
        /// </summary>
        public TitleControl() : base()
        {
			Trace.Write(eTraceLevel.VERBOSE, "Entry: TitleControl.TitleControl()");

            //
            // Required for designer support.
            //
            InitializeComponent();

            this.BackColor = CustomSettings.Colours.Title;

            string fontname = Interface.Instance.CurrentProject.ProjectFontName;

            float sizeInPoints = CustomSettings.Font.Header.TitleSize;
            Font newFont = ((Project)Interface.Instance.CurrentProject).ProjectTitleFont;

            // Create a new Label for the title
            mTitleLabel = new Label();
            mTitleLabel.BackColor = CustomSettings.Colours.Title;
            mTitleLabel.AutoSize = true;
            // The fonts pass through the resize manager so the title scales with the rest of the
            // UI.
            mTitleLabel.Font = ResizeLib.ResizeManager.GetFont(newFont);

            // Create a new TextBox and set the Text able to the value in the project
            mTitleTextBox = new UltraTextEditor();            
            mTitleTextBox.BorderStyle = UIElementBorderStyle.None;
            mTitleTextBox.BackColor = CustomSettings.Colours.Title;

            mTitleTextBox.ForeColor = CustomSettings.Colours.GetSuitableTextColour(mTitleTextBox.ForeColor, CustomSettings.Colours.Title);

            mTitleTextBox.Font = ResizeLib.ResizeManager.GetFont(newFont);

            mTitleTextBox.Appearance.TextTrimming = TextTrimming.EllipsisWord;
            mTitleTextBox.ShowOverflowIndicator = true;
            mTitleTextBox.UseOsThemes = DefaultableBoolean.False;

            mTitleTextBox.Enter += TitleTextBox_Enter;
            mTitleTextBox.TextChanged += TitleTextBox_TextChanged;
            mTitleTextBox.Leave += TitleTextBox_Leave;
            mTitleTextBox.KeyDown += TitleTextBox_KeyDown;
            mTitleTextBox.KeyUp += TitleTextBox_KeyUp;
            mTitleTextBox.KeyPress += TitleTextBox_KeyPress;
            mTitleTextBox.ControlAdded += TitleTextBox_ControlAdded;
            mTitleTextBox.ControlRemoved += TitleTextBox_ControlRemoved;
            // An empty context menu stands in for the default one, so the right-click menu shows
            // no items.
            mTitleTextBox.ContextMenu = new ContextMenu();

            // Respond to resize events
            this.Resize += TitleControl_Resize;

            // Add to controls
            this.Controls.Add(mTitleLabel);
            this.Controls.Add(mTitleTextBox);

            // Put the management of the spell checker in charge of this control
            //
            SpellCheckManager.Instance.RegisterControl(mTitleTextBox);

			Trace.Write(eTraceLevel.VERBOSE, "Exit: TitleControl.TitleControl()");
		}

        #endregion //Constructors
		
		#region Methods

        #region Public

        /// <summary>
        /// Refresh the control from the underlying data object.
        /// </summary>
        public override void RefreshFromData()
        {
            Trace.Write(eTraceLevel.VERBOSE, "Entry: TitleControl.RefreshFromData()");

            // Update the title text if it's not in edit mode
            //
            if (!mTitleTextBox.Focused)
            {
                // A focused box is being edited, so its text is not overwritten from the project;
                // font and colours are still refreshed.
                mTitleTextBox.Text = Interface.Instance.CurrentProject.Title;
            }

            mTitleTextBox.Font = ResizeLib.ResizeManager.GetFont(Interface.Instance.CurrentProject.ProjectTitleFont);
            // The project title colour is adjusted against the current back colour so the text
            // stays readable on the title background.
            mTitleTextBox.Appearance.ForeColor = CustomSettings.Colours.GetSuitableTextColour(Interface.Instance.CurrentProject.ProjectTitleColour, mTitleTextBox.Appearance.BackColor);
            mTitleTextBox.ForeColor = CustomSettings.Colours.GetSuitableTextColour(Interface.Instance.CurrentProject.ProjectTitleColour, mTitleTextBox.Appearance.BackColor);
            // The label follows the text box colour so both read alike.
            mTitleLabel.ForeColor =  mTitleTextBox.ForeColor;
           
            DetermineLayout();

			Trace.Write(eTraceLevel.VERBOSE, "Exit: TitleControl.RefreshFromData()");
		}

        public void RefreshColours()
        {
            mTitleLabel.BackColor = CustomSettings.Colours.Title;
            mTitleTextBox.BackColor = CustomSettings.Colours.Title;
            // The text colour is recomputed against the new title colour so a theme change cannot
            // leave unreadable text.
            mTitleTextBox.ForeColor = CustomSettings.Colours.GetSuitableTextColour(mTitleTextBox.ForeColor, CustomSettings.Colours.Title);
            mTitleLabel.ForeColor =  mTitleTextBox.ForeColor;
            this.BackColor = CustomSettings.Colours.Title;
        }
              
        /// <summary>
        /// Determine the layout of the control.
        /// </summary>
        public override void DetermineLayout()
        {
			Trace.Write(eTraceLevel.VERBOSE, "Entry: TitleControl.DetermineLayout()");

            // The label is centred vertically; for example a 40 pixel control and a 20 pixel label
            // give a margin of 10.
            int verticalMargin = (this.Height - mTitleLabel.Height)/2;
 
            // Position the label
            mTitleLabel.Location = new Point(0, verticalMargin);

            // Do we need to "pull the textbox up"
            int labelTextHeightDifference = mTitleLabel.Height - mTitleTextBox.Height;
            // The text box is centred on the label: a 20 pixel label and 16 pixel box move the box
            // down 2 pixels, to 12.
            mTitleTextBox.Location = new Point( mTitleLabel.Width, verticalMargin + labelTextHeightDifference/2);

            // Size the width of the textbox to the remaining available space
            mTitleTextBox.Width =  this.Width - mTitleLabel.Width;

			Trace.Write(eTraceLevel.VERBOSE, "Exit: TitleControl.DetermineLayout()");
		}
        #endregion //Public

        #region Private and Protected

        #region Properties

        #region Public

        /// <summary>
        /// Returns the type of the control
        /// </summary>
        public override eTitleType TitleType
        {
            get
            {
				Trace.Write(eTraceLevel.DATA, "Get the property TitleType");

                return eTitleType.eProjectTitleControl;
            }
        }

        /// <summary>
        /// Label for the title
        /// </summary>
        public Font LabelFont
        {
            get
            {
				Trace.Write(eTraceLevel.DATA, "Get the property LabelFont");

                return mTitleLabel.Font;
            }
            set
            {
				Trace.Write(eTraceLevel.INFO, "Set the property LabelFont");

                mTitleLabel.Font = ResizeLib.ResizeManager.GetFont(value);
            }
        }      
  
        /// <summary>
        /// Label for the title
        /// </summary>
        public string LabelText
        {
            get
            {
				Trace.Write(eTraceLevel.DATA, "Get the property LabelText");

                return mTitleLabel.Text;
            }
            set
            {
				Trace.Write(eTraceLevel.INFO, "Set the property LabelText");

                mTitleLabel.Text = value;
            }
        }      

        /// <summary>
        /// Text Box Font
        /// </summary>
        public Font TextBoxFont
        {
            get
            {
				Trace.Write(eTraceLevel.DATA, "Get the property TextBoxFont");

                return mTitleTextBox.Font;
            }
            set
            {
				Trace.Write(eTraceLevel.INFO, "Set the property TextBoxFont");

                mTitleTextBox.Font = ResizeLib.ResizeManager.GetFont(value);
            }
        }

        /// <summary>
        /// Text Box Colour
        /// </summary>
        public Color TextBoxColour
        {
            get
            {
                return mTitleTextBox.Appearance.ForeColor;
            }
            set
            {
                mTitleTextBox.Appearance.ForeColor = value;
            }
        }
        
        /// <summary>
        /// Text for the text box
        /// </summary>
        public string TextBoxText
        {
            get
            {
				Trace.Write(eTraceLevel.DATA, "Get the property TextBoxText");

                return mTitleTextBox.Text;
            }
            set
            {
				Trace.Write(eTraceLevel.INFO, "Set the property TextSting");

                mTitleTextBox.Text = value;
                // Setting text from code counts as unchanged, so the next leave does not raise a
                // text change for it.
                mTextChanged = false;
            }
        }

        /// <summary>
        /// Returns the selected text in the title text box
        /// </summary>
        public string SelectedText
        {
            get
            {
                return mTitleTextBox.SelectedText;
            }
            set
            {
                mTitleTextBox.SelectedText = value;
            }
        }

        /// <summary>
        /// Select all the text within the Title Text box
        /// </summary>
        public void SelectAllText()
        {
            mTitleTextBox.SelectAll();
        }

        #endregion //Public

        #region Private and Protected
 
        #endregion //Private and Protected

        #endregion //Properties

        #region Methods

        #region Public

        #endregion //Public

        #region Private and Protected

        /// <summary>
        /// Dispose of the component
        /// </summary>
        /// <param name="disposing">true if disposing (Dispose has been called), false otherwise </param>
	    protected override void Dispose(bool disposing)
		{
			Trace.Write(eTraceLevel.VERBOSE, "Entry: TitleControl.Dispose()");

			if (disposing)
			{
                // The text box is unregistered from the spell checker before disposal, pairing the
                // registration made in the constructor.
                SpellCheckManager.Instance.UnRegisterControl(mTitleTextBox);

				if(components != null)
				{
					components.Dispose();
				}
			}

            // Base Dispose needs to be called
            base.Dispose(disposing);

			Trace.Write(eTraceLevel.VERBOSE, "Exit : TitleControl.Dispose()");
		}

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Trace.Write(eTraceLevel.VERBOSE, "Entry: TitleControl.InitializeComponent()");

            this.components = new System.ComponentModel.Container();

            Trace.Write(eTraceLevel.VERBOSE, "Exit : TitleControl.InitializeComponent()");
        }

        /// <summary>
        /// Respond to text changed event on the textbox
        /// </summary>
        /// <param name="sender">Object triggering the event</param>
        /// <param name="e">Arguments</param>
        private void TitleTextBox_TextChanged(object sender, EventArgs e)
        {
			Trace.Write(eTraceLevel.VERBOSE, "Entry: TitleControl.TextChanged()");

            // Mark that the text has changed so we can update the model when we leave
            //
            mTextChanged = true;

            // Update the selected item type for this control - so that the menu items are updated correctly
            if (mTitleTextBox.IsInEditMode)
            {
                // Selection state is only refreshed while the editor is in edit mode; text set
                // from code outside edit mode still marks the text as changed.
                if (mTitleTextBox.SelectionLength > 0)
                {
                    // TEXT_SELECTED is added to the current selection flags so selection-dependent
                    // menu items enable while text in the title is highlighted.
                    ApplicationStateManager.Instance.SetCurrentSelection(ApplicationStateManager.Instance.CurrentSelection | eDataModelItemType.TEXT_SELECTED, Guid.Empty);
                }
                else
                {
                    // With no text selected the selection is masked down to PROJECT_TITLE, which
                    // removes TEXT_SELECTED and every other flag except the title flag.
                    ApplicationStateManager.Instance.SetCurrentSelection(ApplicationStateManager.Instance.CurrentSelection & eDataModelItemType.PROJECT_TITLE, Guid.Empty);
                }
            }

			Trace.Write(eTraceLevel.VERBOSE, "Exit : TitleControl.TextChanged()");
		}
  
        /// <summary>
        /// A the title text box gets the focus we will set the current selection, this will cause changes to be made within the inplace editing control to be forwarded to the 
        /// relevant project title control.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event args</param>
        private void TitleTextBox_Enter(object sender, System.EventArgs e)
        {
			Trace.Write(eTraceLevel.VERBOSE, "Entry: TitleControl.TitleTextBox_Enter()");

            // Focus entering the title makes the project title the whole current selection,
            // replacing any earlier selection.
            ApplicationStateManager.Instance.SetCurrentSelection(eDataModelItemType.PROJECT_TITLE, Guid.Empty);

			Trace.Write(eTraceLevel.VERBOSE, "Exit : TitleControl.TitleTextBox_Enter()");
		}

        /// <summary>
        /// Handler for leaving the editor and updating the model
        /// Ensure that the current selection is cleared
        /// </summary>
        /// <param name="sender">Object triggering the event</param>
        /// <param name="e">Arguments</param>
        private void TitleTextBox_Leave(object sender, System.EventArgs e)
        {
			Trace.Write(eTraceLevel.VERBOSE, "Entry: TitleControl.mTitleTextBox_Leave");

            // Only do this if change has occurred - we set the flag in the textbox textchanged event.
            //
            if (mTextChanged)
            {
                OnTextChanged( e );
                mTextChanged = false;
            }

            // The selection is cleared on every leave, changed or not, so menus stop acting on the
            // title.
            ApplicationStateManager.Instance.SetCurrentSelection(eDataModelItemType.NONE, Guid.Empty);

			Trace.Write(eTraceLevel.VERBOSE, "Exit: TitleControl.mTitleTextBox_Leave()");
        }

		#region Embedded Editor Handling - Cut and Paste

        /// <summary>
        /// Handler for key down - check for enter and commit the text, and note whether a paste is in progress
        /// </summary>
        /// <param name="sender">Object triggering the event</param>
        /// <param name="e">Arguments</param>
        private void TitleTextBox_KeyDown(object sender, KeyEventArgs e)
        {
			Trace.Write(eTraceLevel.VERBOSE, "Entry: TitleControl.TitleTextBox_KeyDown()");

            // KeyData must equal Enter exactly, so Shift+Enter or Ctrl+Enter do not commit.
            if (e.KeyData == Keys.Enter)
            {
                if (OnTextCommitted != null)
                {
                    OnTextCommitted( this, new System.EventArgs() );
                }

                // The flag is reset after the commit event, so the leave that follows the focus
                // move does not raise the text change again.
                mTextChanged = false;

                // Moving focus to the parent ends editing and fires Leave; with no parent the
                // editor keeps focus.
                if (this.Parent != null)
                {
                    this.Parent.Focus();
                }
			}

            // Recorded on each key down so the following KeyPress for Ctrl+V can be suppressed.
            mIsPasteCommand = e.Control && e.KeyCode == Keys.V;

			Trace.Write(eTraceLevel.VERBOSE, "Exit: TitleControl.TitleTextBox_KeyDown()");
		}

        /// <summary>
        /// Unhooks the same handler added in TitleTextBox_ControlAdded so removed child controls do
        /// not keep calling back into this control.
        /// </summary>
        private void TitleTextBox_ControlRemoved(object sender, ControlEventArgs e)
        {
            if (e.Control != null)
            {
                e.Control.MouseUp -= new MouseEventHandler(TitleControlEditor_MouseUp);
            }
        }

        /// <summary>
        /// The editor hosts child controls while editing; they get a mouse-up hook so mouse
        /// selection updates the selection flags as keyboard selection does.
        /// </summary>
        private void TitleTextBox_ControlAdded(object sender, ControlEventArgs e)
        {
            if (e.Control != null)
            {
                e.Control.MouseUp += new MouseEventHandler(TitleControlEditor_MouseUp);
            }
        }

        void TitleControlEditor_MouseUp(object sender, MouseEventArgs e)
        {
            if (mTitleTextBox.SelectionLength > 0)
            {
                ApplicationStateManager.Instance.SetCurrentSelection(ApplicationStateManager.Instance.CurrentSelection | eDataModelItemType.TEXT_SELECTED, Guid.Empty);
            }
            else
            {
                ApplicationStateManager.Instance.SetCurrentSelection(ApplicationStateManager.Instance.CurrentSelection & eDataModelItemType.PROJECT_TITLE, Guid.Empty);
            }
        }

        private void TitleTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (mIsPasteCommand)
            {
                // The character produced by a Ctrl+V key press is swallowed.
                e.Handled = true;
            }
        }
		#endregion // Embedded Editor Handling - Cut and Paste

        /// <summary>
        /// Check for selection changed and update the selected item type
        /// </summary>
        /// <param name="sender">Object triggering the event</param>
        /// <param name="e">Arguments</param>
        private void TitleTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Check to see if any text is selected and update the selected item type for this control 
            // - so that the menu items are responded to correctly
            //
            if (mTitleTextBox.SelectionLength > 0)
            {
                ApplicationStateManager.Instance.SetCurrentSelection(ApplicationStateManager.Instance.CurrentSelection | eDataModelItemType.TEXT_SELECTED, Guid.Empty);
            }
            else
            {
                ApplicationStateManager.Instance.SetCurrentSelection(ApplicationStateManager.Instance.CurrentSelection & eDataModelItemType.PROJECT_TITLE, Guid.Empty);
            }
        }
        
        #region Resizing

        /// <summary>
        /// Redo the layout when the control is resized.
        /// </summary>
        private void TitleControl_Resize(object sender, EventArgs e)
        {
			Trace.Write(eTraceLevel.VERBOSE, "Entry: TitleControl.TitleControl_Resize()");

            DetermineLayout();

            // Allow the textbox to be rescrolled to the correct place
            // when it is resized during editing or else the focus is not
            // visible
            //
            if (mTitleTextBox.IsInEditMode)
            {
                // In edit mode the caret is moved to the start and scrolled into view, then put
                // back and scrolled again, so the visible text realigns after the width change.
                this.SuspendLayout();
                int oldStart = mTitleTextBox.SelectionStart;
                mTitleTextBox.SelectionStart = 0;
                mTitleTextBox.ScrollToCaret();
                mTitleTextBox.Refresh();
                mTitleTextBox.SelectionStart = oldStart;
                mTitleTextBox.Refresh();
                this.ResumeLayout();
            }

			// This trace line says Entry although it marks the exit.
			Trace.Write(eTraceLevel.VERBOSE, "Entry: TitleControl.TitleControl_Resize()");
		}

        #endregion // Resizing

        #endregion //Private and Protected
        #endregion //Methods

        #endregion //Private and Protected
        #endregion //Methods
	}

    #endregion // Title Control
}
